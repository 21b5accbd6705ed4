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
    /// A tax rate together with its validity range. Both ValidFrom and ValidTo are optional, and
    /// the shown code does not check that ValidFrom comes before ValidTo.
    /// </summary>
    [DataContract]
    public class DatevGeneralLedgerAccountTaxRates {
        /// <summary>
        /// Gets or Sets TaxRate
        /// </summary>
        [DataMember(Name="tax_rate", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "tax_rate")]
        public decimal? TaxRate { get; set; }

        /// <summary>
        /// Gets or Sets ValidFrom
        /// </summary>
        [DataMember(Name="valid_from", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "valid_from")]
        public DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Gets or Sets ValidTo
        /// </summary>
        [DataMember(Name="valid_to", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "valid_to")]
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // The rate and dates are formatted with the current culture. For example, 19.0 may
            // print as "19,0".
            var sb = new StringBuilder();
            sb.Append("class DatevGeneralLedgerAccountTaxRates {\n");
            sb.Append("  TaxRate: ").Append(TaxRate).Append("\n");
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Dates are written in Newtonsoft's default ISO 8601 format. Null members appear as
            // null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

    }
}
