using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A communication entry (phone, fax, e-mail ...) of a business partner.
    /// </summary>
    [DataContract]
    public class DatevCommunication
    {
        /// <summary>
        /// ID of the communication entry
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Type of the communication, e.g. "phone", "fax", "email"
        /// </summary>
        [DataMember(Name="communication_type", EmitDefaultValue=false)]
        public string CommunicationType { get; set; }

        /// <summary>
        /// The number or address
        /// </summary>
        [DataMember(Name="communication_data_content", EmitDefaultValue=false)]
        public string CommunicationDataContent { get; set; }

        /// <summary>
        /// How the entry is used
        /// </summary>
        [DataMember(Name="communication_usage_type", EmitDefaultValue=false)]
        public DatevCommunicationUsageType CommunicationUsageType { get; set; }
    }
}
