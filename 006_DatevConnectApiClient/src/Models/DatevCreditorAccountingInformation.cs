using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Accounting information of a creditor.
    /// </summary>
    [DataContract]
    public class DatevCreditorAccountingInformation
    {
        /// <summary>
        /// Tax number
        /// </summary>
        [DataMember(Name="tax_number", EmitDefaultValue=false)]
        public string TaxNumber { get; set; }
    }
}
