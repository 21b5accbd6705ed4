using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A bank account of a business partner.
    /// </summary>
    [DataContract]
    public class DatevBank
    {
        /// <summary>
        /// ID of the bank account
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Bank account number
        /// </summary>
        [DataMember(Name="bank_account_number", EmitDefaultValue=false)]
        public string BankAccountNumber { get; set; }

        /// <summary>
        /// Bank code
        /// </summary>
        [DataMember(Name="bank_code", EmitDefaultValue=false)]
        public string BankCode { get; set; }

        /// <summary>
        /// IBAN
        /// </summary>
        [DataMember(Name="iban", EmitDefaultValue=false)]
        public string Iban { get; set; }

        /// <summary>
        /// BIC
        /// </summary>
        [DataMember(Name="bic", EmitDefaultValue=false)]
        public string Bic { get; set; }

        /// <summary>
        /// Country code of the bank
        /// </summary>
        [DataMember(Name="country_code", EmitDefaultValue=false)]
        public string CountryCode { get; set; }

        /// <summary>
        /// Main bank account of the business partner
        /// </summary>
        [DataMember(Name="is_business_partner_bank", EmitDefaultValue=false)]
        public bool? IsBusinessPartnerBank { get; set; }

        /// <summary>
        /// Position of the bank account at the business partner
        /// </summary>
        [DataMember(Name="business_partner_bank_position", EmitDefaultValue=false)]
        public int? BusinessPartnerBankPosition { get; set; }
    }
}
