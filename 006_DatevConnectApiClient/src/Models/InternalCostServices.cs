using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using DatevConnectApiClient.Client;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// One internal cost allocation: Amount moved from CostCenterFrom to CostCenterTo for Month.
    /// The public constructor requires CostCenterFrom, CostCenterTo and Month, and all other fields
    /// are optional.
    /// </summary>
    [DataContract]
    public class InternalCostServices :  IEquatable<InternalCostServices>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalCostServices" /> class.
        /// </summary>
        [JsonConstructor]
        protected InternalCostServices() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalCostServices" /> class.
        /// </summary>
        /// <param name="Amount">Amount.</param>
        /// <param name="CostCenterFrom">The starting point of the cost transfer, for example a plan number or job number (required).</param>
        /// <param name="CostCenterTo">The destination point for cost allocation, for example a plan number or job number (required).</param>
        /// <param name="DocumentField1">Document field 1..</param>
        /// <param name="DocumentField2">Document field 2..</param>
        /// <param name="IBLZNumber">Additional criterion for allocation, 6 characters..</param>
        /// <param name="Date">Date: TTMMJJ.</param>
        /// <param name="KostQuantity">KOST (amount/unit).</param>
        /// <param name="Month">Start of month: TTMMJJ (required).</param>
        /// <param name="Text">Booking text of the post  IMPORTANT: If the manual cost accounting booking text at the client is to be read in a diagram / report as a variable in the booking data, the values for the booking text have to be vocalized in pairs.  We therefore recommend you enter your text with an even number of characters.  e.g. wrong: text with 33 characters, correctly: text with 34 characters.</param>
        public InternalCostServices(decimal? Amount = default(decimal?), string CostCenterFrom = default(string), string CostCenterTo = default(string), string DocumentField1 = default(string), string DocumentField2 = default(string), int? IBLZNumber = default(int?), DateTime? Date = default(DateTime?), decimal? KostQuantity = default(decimal?), DateTime? Month = default(DateTime?), string Text = default(string))
        {
            // to ensure "CostCenterFrom" is required (not null)
            if (CostCenterFrom == null)
            {
                // Required fields are checked in the order CostCenterFrom, CostCenterTo, Month, so
                // the first null found is the one named. Only null is rejected: an empty
                // cost-centre string passes here and in Validate. The protected JsonConstructor
                // bypasses these checks, so deserialized instances can still lack these fields.
                throw new InvalidDataException("CostCenterFrom is a required property for InternalCostServices and cannot be null");
            }
            else
            {
                this.CostCenterFrom = CostCenterFrom;
            }
            // to ensure "CostCenterTo" is required (not null)
            if (CostCenterTo == null)
            {
                throw new InvalidDataException("CostCenterTo is a required property for InternalCostServices and cannot be null");
            }
            else
            {
                this.CostCenterTo = CostCenterTo;
            }
            // to ensure "Month" is required (not null)
            if (Month == null)
            {
                throw new InvalidDataException("Month is a required property for InternalCostServices and cannot be null");
            }
            else
            {
                this.Month = Month;
            }
            // Optional fields are stored unchecked, and amounts and lengths are tested only when
            // Validate runs.
            this.Amount = Amount;
            this.DocumentField1 = DocumentField1;
            this.DocumentField2 = DocumentField2;
            this.IBLZNumber = IBLZNumber;
            this.Date = Date;
            this.KostQuantity = KostQuantity;
            this.Text = Text;
        }
        
        /// <summary>
        /// Amount
        /// </summary>
        /// <value>Amount</value>
        [DataMember(Name = "amount", EmitDefaultValue = false)]
        public decimal? Amount { get; set; }

        /// <summary>
        /// The starting point of the cost transfer, for example a plan number or job number
        /// </summary>
        /// <value>The starting point of the cost transfer, for example a plan number or job number</value>
        [DataMember(Name = "cost_center_from", EmitDefaultValue = false)]
        public string CostCenterFrom { get; set; }

        /// <summary>
        /// The destination point for cost allocation, for example a plan number or job number
        /// </summary>
        /// <value>The destination point for cost allocation, for example a plan number or job number</value>
        [DataMember(Name = "cost_center_to", EmitDefaultValue = false)]
        public string CostCenterTo { get; set; }

        /// <summary>
        /// Document field 1.
        /// </summary>
        /// <value>Document field 1.</value>
        [DataMember(Name = "document_field1", EmitDefaultValue = false)]
        public string DocumentField1 { get; set; }

        /// <summary>
        /// Document field 2.
        /// </summary>
        /// <value>Document field 2.</value>
        [DataMember(Name = "document_field2", EmitDefaultValue = false)]
        public string DocumentField2 { get; set; }

        /// <summary>
        /// Additional criterion for allocation, 6 characters.
        /// </summary>
        /// <value>Additional criterion for allocation, 6 characters.</value>
        [DataMember(Name = "IBLZ_number", EmitDefaultValue = false)]
        public int? IBLZNumber { get; set; }

        /// <summary>
        /// Date: TTMMJJ
        /// </summary>
        /// <value>Date: TTMMJJ</value>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public DateTime? Date { get; set; }

        /// <summary>
        /// KOST (amount/unit)
        /// </summary>
        /// <value>KOST (amount/unit)</value>
        [DataMember(Name = "kost_quantity", EmitDefaultValue = false)]
        public decimal? KostQuantity { get; set; }

        /// <summary>
        /// Start of month: TTMMJJ
        /// </summary>
        /// <value>Start of month: TTMMJJ</value>
        [DataMember(Name = "month", EmitDefaultValue = false)]
        public DateTime? Month { get; set; }

        /// <summary>
        /// Booking text of the post  IMPORTANT: If the manual cost accounting booking text at the client is to be read in a diagram / report as a variable in the booking data, the values for the booking text have to be vocalized in pairs.  We therefore recommend you enter your text with an even number of characters.  e.g. wrong: text with 33 characters, correctly: text with 34 characters
        /// </summary>
        /// <value>Booking text of the post  IMPORTANT: If the manual cost accounting booking text at the client is to be read in a diagram / report as a variable in the booking data, the values for the booking text have to be vocalized in pairs.  We therefore recommend you enter your text with an even number of characters.  e.g. wrong: text with 33 characters, correctly: text with 34 characters</value>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Decimals and dates print with the current culture, so 1.5 may appear as "1,5". Null
            // fields print as empty.
            var sb = new StringBuilder();
            sb.Append("class InternalCostServices {\n");
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  CostCenterFrom: ").Append(CostCenterFrom).Append("\n");
            sb.Append("  CostCenterTo: ").Append(CostCenterTo).Append("\n");
            sb.Append("  DocumentField1: ").Append(DocumentField1).Append("\n");
            sb.Append("  DocumentField2: ").Append(DocumentField2).Append("\n");
            sb.Append("  IBLZNumber: ").Append(IBLZNumber).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  KostQuantity: ").Append(KostQuantity).Append("\n");
            sb.Append("  Month: ").Append(Month).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Keys come from the DataMember names, e.g. "IBLZ_number" and "cost_center_from", and
            // null fields are left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as InternalCostServices);
        }

        /// <summary>
        /// Returns true if InternalCostServices instances are equal
        /// </summary>
        /// <param name="input">Instance of InternalCostServices to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InternalCostServices input)
        {
            if (input == null)
                return false;

            // Decimal equality is by value, so an Amount of 1.0 equals 1.00. Strings compare
            // ordinally and case-sensitively.
            return 
                (
                    this.Amount == input.Amount ||
                    (this.Amount != null &&
                    this.Amount.Equals(input.Amount))
                ) && 
                (
                    this.CostCenterFrom == input.CostCenterFrom ||
                    (this.CostCenterFrom != null &&
                    this.CostCenterFrom.Equals(input.CostCenterFrom))
                ) && 
                (
                    this.CostCenterTo == input.CostCenterTo ||
                    (this.CostCenterTo != null &&
                    this.CostCenterTo.Equals(input.CostCenterTo))
                ) && 
                (
                    this.DocumentField1 == input.DocumentField1 ||
                    (this.DocumentField1 != null &&
                    this.DocumentField1.Equals(input.DocumentField1))
                ) && 
                (
                    this.DocumentField2 == input.DocumentField2 ||
                    (this.DocumentField2 != null &&
                    this.DocumentField2.Equals(input.DocumentField2))
                ) && 
                (
                    this.IBLZNumber == input.IBLZNumber ||
                    (this.IBLZNumber != null &&
                    this.IBLZNumber.Equals(input.IBLZNumber))
                ) && 
                (
                    this.Date == input.Date ||
                    (this.Date != null &&
                    this.Date.Equals(input.Date))
                ) && 
                (
                    this.KostQuantity == input.KostQuantity ||
                    (this.KostQuantity != null &&
                    this.KostQuantity.Equals(input.KostQuantity))
                ) && 
                (
                    this.Month == input.Month ||
                    (this.Month != null &&
                    this.Month.Equals(input.Month))
                ) && 
                (
                    this.Text == input.Text ||
                    (this.Text != null &&
                    this.Text.Equals(input.Text))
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
                // Only non-null fields contribute. With IBLZNumber = 123456 alone, the hash is
                // 41*59 + 123456 = 125875.
                int hashCode = 41;
                if (this.Amount != null)
                    hashCode = hashCode * 59 + this.Amount.GetHashCode();
                if (this.CostCenterFrom != null)
                    hashCode = hashCode * 59 + this.CostCenterFrom.GetHashCode();
                if (this.CostCenterTo != null)
                    hashCode = hashCode * 59 + this.CostCenterTo.GetHashCode();
                if (this.DocumentField1 != null)
                    hashCode = hashCode * 59 + this.DocumentField1.GetHashCode();
                if (this.DocumentField2 != null)
                    hashCode = hashCode * 59 + this.DocumentField2.GetHashCode();
                if (this.IBLZNumber != null)
                    hashCode = hashCode * 59 + this.IBLZNumber.GetHashCode();
                if (this.Date != null)
                    hashCode = hashCode * 59 + this.Date.GetHashCode();
                if (this.KostQuantity != null)
                    hashCode = hashCode * 59 + this.KostQuantity.GetHashCode();
                if (this.Month != null)
                    hashCode = hashCode * 59 + this.Month.GetHashCode();
                if (this.Text != null)
                    hashCode = hashCode * 59 + this.Text.GetHashCode();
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
            // Amount (decimal?) maximum
            if(this.Amount > (decimal?)9999999999.99)
            {
                // A null Amount passes both checks. The bounds limit magnitude only, with ten
                // integer digits and two decimals. A value with more decimal places, e.g. 1.005,
                // is not rejected.
                yield return new ValidationResult("Invalid value for Amount, must be a value less than or equal to 9999999999.99.", new [] { "Amount" });
            }

            // Amount (decimal?) minimum
            if(this.Amount < (decimal?)-9999999999.99)
            {
                yield return new ValidationResult("Invalid value for Amount, must be a value greater than or equal to -9999999999.99.", new [] { "Amount" });
            }

            // CostCenterFrom (string) maxLength
            if(this.CostCenterFrom != null && this.CostCenterFrom.Length > 36)
            {
                // Length counts UTF-16 code units, so up to 36 are accepted, and a character
                // outside the Basic Multilingual Plane uses two. A null value skips the check.
                yield return new ValidationResult("Invalid value for CostCenterFrom, length must be less than 36.", new [] { "CostCenterFrom" });
            }

            // CostCenterTo (string) maxLength
            if(this.CostCenterTo != null && this.CostCenterTo.Length > 36)
            {
                yield return new ValidationResult("Invalid value for CostCenterTo, length must be less than 36.", new [] { "CostCenterTo" });
            }

            // DocumentField1 (string) maxLength
            if(this.DocumentField1 != null && this.DocumentField1.Length > 36)
            {
                yield return new ValidationResult("Invalid value for DocumentField1, length must be less than 36.", new [] { "DocumentField1" });
            }

            // DocumentField2 (string) maxLength
            if(this.DocumentField2 != null && this.DocumentField2.Length > 12)
            {
                // DocumentField2 has the tighter limit of 12 code units, while DocumentField1
                // allows 36.
                yield return new ValidationResult("Invalid value for DocumentField2, length must be less than 12.", new [] { "DocumentField2" });
            }

            // KostQuantity (decimal?) maximum
            if(this.KostQuantity > (decimal?)999999999999.9999)
            {
                // A null KostQuantity skips both bounds.
                yield return new ValidationResult("Invalid value for KostQuantity, must be a value less than or equal to 999999999999.9999.", new [] { "KostQuantity" });
            }

            // KostQuantity (decimal?) minimum
            if(this.KostQuantity < (decimal?)-999999999999.9999)
            {
                yield return new ValidationResult("Invalid value for KostQuantity, must be a value greater than or equal to -999999999999.9999.", new [] { "KostQuantity" });
            }

            // Text (string) maxLength
            if(this.Text != null && this.Text.Length > 60)
            {
                // Text is limited to 60 code units, and the advice to use an even number of
                // characters is not enforced.
                yield return new ValidationResult("Invalid value for Text, length must be less than 60.", new [] { "Text" });
            }

            // Several results can come back at once, one per failing rule, and an empty sequence
            // means valid.
            yield break;
        }
    }
}
