using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A general ledger account (Sachkonto) of a client's fiscal year.
    /// </summary>
    [DataContract]
    public class GeneralLedgerAccount
    {
        /// <summary>
        /// ID of the general ledger account
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Account number
        /// </summary>
        [DataMember(Name="account_number", EmitDefaultValue=false)]
        public int? AccountNumber { get; set; }

        /// <summary>
        /// Caption of the account
        /// </summary>
        [DataMember(Name="caption", EmitDefaultValue=false)]
        public string Caption { get; set; }
    }
}
