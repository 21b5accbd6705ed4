using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// One further message in an error body.
    /// </summary>
    [DataContract]
    public class ErrorMessageAdditionalMessage
    {
        /// <summary>
        /// Text of the message
        /// </summary>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }
    }
}
