using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Error body the service sends with a failed call.
    /// </summary>
    [DataContract]
    public class ErrorMessage
    {
        /// <summary>
        /// Description of the error
        /// </summary>
        [DataMember(Name="error_description", EmitDefaultValue=false)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Further messages
        /// </summary>
        [DataMember(Name="additional_messages", EmitDefaultValue=false)]
        public List<ErrorMessageAdditionalMessage> AdditionalMessages { get; set; }
    }
}
