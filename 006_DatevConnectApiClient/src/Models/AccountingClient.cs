using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// An accounting client (Mandant) as the service lists it; its Id is the clientId the other calls take.
    /// </summary>
    [DataContract]
    public class AccountingClient
    {
        /// <summary>
        /// ID of the client
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Name of the client
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Number of the client (company number)
        /// </summary>
        [DataMember(Name="number", EmitDefaultValue=false)]
        public int? Number { get; set; }
    }
}
