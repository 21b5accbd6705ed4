using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Defines NextAvailable
    /// </summary>
    [DataContract]
    public class NextAvailable :  IEquatable<NextAvailable>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NextAvailable" /> class.
        /// </summary>
        /// <param name="Id">Identifier of the client. Format is based on GUID..</param>
        /// <param name="AccountNumber">AccountNumber.</param>
        public NextAvailable(string Id = default(string), int? AccountNumber = default(int?))
        {
            // Both fields are optional and carry no rules, and no argument is checked here.
            this.Id = Id;
            this.AccountNumber = AccountNumber;
        }
        
        /// <summary>
        /// Identifier of the client. Format is based on GUID.
        /// </summary>
        /// <value>Identifier of the client. Format is based on GUID.</value>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets AccountNumber
        /// </summary>
        [DataMember(Name = "account_number", EmitDefaultValue = false)]
        public int? AccountNumber { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class NextAvailable {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  AccountNumber: ").Append(AccountNumber).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Keys are "id" and "account_number", and a null field is left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as NextAvailable);
        }

        /// <summary>
        /// Returns true if NextAvailable instances are equal
        /// </summary>
        /// <param name="input">Instance of NextAvailable to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(NextAvailable input)
        {
            if (input == null)
                return false;

            // Id compares ordinally and case-sensitively, so the same GUID written in upper and in
            // lower case is unequal.
            return 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.AccountNumber == input.AccountNumber ||
                    (this.AccountNumber != null &&
                    this.AccountNumber.Equals(input.AccountNumber))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // With only AccountNumber = 1000 set, the hash is 41*59 + 1000 = 3419.
                int hashCode = 41;
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.AccountNumber != null)
                    hashCode = hashCode * 59 + this.AccountNumber.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules exist for this type, so validation always yields an empty sequence.
            yield break;
        }
    }
}
