using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Flags telling how a communication entry is used.
    /// </summary>
    [DataContract]
    public class DatevCommunicationUsageType
    {
        /// <summary>
        /// Main entry of its communication type
        /// </summary>
        [DataMember(Name="is_main_communication_usage_type", EmitDefaultValue=false)]
        public bool? IsMainCommunicationUsageType { get; set; }

        /// <summary>
        /// Main management phone
        /// </summary>
        [DataMember(Name="is_main_management_phone", EmitDefaultValue=false)]
        public bool? IsMainManagementPhone { get; set; }
    }
}
