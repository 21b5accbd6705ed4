using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// The members debitors and creditors share; they differ only in their accounting information.
    /// </summary>
    [DataContract]
    public abstract class DatevBusinessPartner<TAccountingInformation>
    {
        /// <summary>
        /// ID of the business partner (account id)
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Account number
        /// </summary>
        [DataMember(Name="account_number", EmitDefaultValue=false)]
        public int? AccountNumber { get; set; }

        /// <summary>
        /// Customer/supplier number of the business partner
        /// </summary>
        [DataMember(Name="business_partner_number", EmitDefaultValue=false)]
        public string BusinessPartnerNumber { get; set; }

        /// <summary>
        /// Short name
        /// </summary>
        [DataMember(Name="short_name", EmitDefaultValue=false)]
        public string ShortName { get; set; }

        /// <summary>
        /// Caption
        /// </summary>
        [DataMember(Name="caption", EmitDefaultValue=false)]
        public string Caption { get; set; }

        /// <summary>
        /// Business partner is active
        /// </summary>
        [DataMember(Name="is_business_partner_active", EmitDefaultValue=false)]
        public bool? IsBusinessPartnerActive { get; set; }

        /// <summary>
        /// Kind of legal entity, e.g. "legal_person"
        /// </summary>
        [DataMember(Name="legal_entity_type", EmitDefaultValue=false)]
        public string LegalEntityType { get; set; }

        /// <summary>
        /// Legal person data
        /// </summary>
        [DataMember(Name="legal_person", EmitDefaultValue=false)]
        public DatevLegalPerson LegalPerson { get; set; }

        /// <summary>
        /// Country code of the EU VAT id
        /// </summary>
        [DataMember(Name="eu_vat_id_country_code", EmitDefaultValue=false)]
        public string EuVatIdCountryCode { get; set; }

        /// <summary>
        /// Number of the EU VAT id
        /// </summary>
        [DataMember(Name="eu_vat_id_number", EmitDefaultValue=false)]
        public string EuVatIdNumber { get; set; }

        /// <summary>
        /// Accounting information
        /// </summary>
        [DataMember(Name="accounting_information", EmitDefaultValue=false)]
        public TAccountingInformation AccountingInformation { get; set; }

        /// <summary>
        /// Addresses
        /// </summary>
        [DataMember(Name="addresses", EmitDefaultValue=false)]
        public List<DatevAddress> Addresses { get; set; }

        /// <summary>
        /// Communication entries
        /// </summary>
        [DataMember(Name="communications", EmitDefaultValue=false)]
        public List<DatevCommunication> Communications { get; set; }

        /// <summary>
        /// Bank accounts
        /// </summary>
        [DataMember(Name="banks", EmitDefaultValue=false)]
        public List<DatevBank> Banks { get; set; }
    }
}
