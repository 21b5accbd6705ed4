using System;
using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A fiscal year of an accounting client; its Id is the fiscalYearId of the master-data calls.
    /// </summary>
    [DataContract]
    public class FiscalYear
    {
        /// <summary>
        /// ID of the fiscal year
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// First day of the fiscal year
        /// </summary>
        [DataMember(Name="begin", EmitDefaultValue=false)]
        public DateTime? Begin { get; set; }

        /// <summary>
        /// Client number the fiscal year belongs to
        /// </summary>
        [DataMember(Name="client_number", EmitDefaultValue=false)]
        public int? ClientNumber { get; set; }

        /// <summary>
        /// Length of the general ledger account numbers
        /// </summary>
        [DataMember(Name="account_length", EmitDefaultValue=false)]
        public int? AccountLength { get; set; }
    }
}
