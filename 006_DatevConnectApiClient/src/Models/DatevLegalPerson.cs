using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using DatevConnectApiClient.Client;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Describes a legal entity by its name, legal form and enterprise purpose. All three values
    /// are optional strings with no validation.
    /// </summary>
    [DataContract]
    public class DatevLegalPerson {
        /// <summary>
        /// Gets or Sets EnterprisePurpose
        /// </summary>
        [DataMember(Name="enterprise_purpose", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "enterprise_purpose")]
        public string EnterprisePurpose { get; set; }

        /// <summary>
        /// Gets or Sets LegalForm
        /// </summary>
        [DataMember(Name="legal_form", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "legal_form")]
        public string LegalForm { get; set; }

        /// <summary>
        /// Gets or Sets LegalName
        /// </summary>
        [DataMember(Name="legal_name", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "legal_name")]
        public string LegalName { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Null strings append nothing, so an unset LegalName prints as "  LegalName: ".
            var sb = new StringBuilder();
            sb.Append("class DatevLegalPerson {\n");
            sb.Append("  EnterprisePurpose: ").Append(EnterprisePurpose).Append("\n");
            sb.Append("  LegalForm: ").Append(LegalForm).Append("\n");
            sb.Append("  LegalName: ").Append(LegalName).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Property keys follow the JsonProperty names, for example "legal_name".
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

    }
}
