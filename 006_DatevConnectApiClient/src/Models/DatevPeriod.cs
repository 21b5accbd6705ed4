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
    /// Definition of accountings period.
    /// </summary>
    [DataContract]
    public class DatevPeriod :  IEquatable<DatevPeriod>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatevPeriod" /> class.
        /// </summary>
        [JsonConstructor]
        protected DatevPeriod() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatevPeriod" /> class.
        /// </summary>
        /// <param name="InvoiceDayOfMonth">Day of the month, at which the invoice date shall be set (required).</param>
        /// <param name="DueDateNet">DueDateNet.</param>
        /// <param name="DueDateCashDiscount1">DueDateCashDiscount1.</param>
        /// <param name="DueDateCashDiscount2">DueDateCashDiscount2.</param>
        public DatevPeriod(int? InvoiceDayOfMonth = default(int?), DatevDueDate DueDateNet = default(DatevDueDate), DatevDueDate DueDateCashDiscount1 = default(DatevDueDate), DatevDueDate DueDateCashDiscount2 = default(DatevDueDate))
        {
            // to ensure "InvoiceDayOfMonth" is required (not null)
            if (InvoiceDayOfMonth == null)
            {
                // Required fields are checked in this order, so with both missing the exception
                // names InvoiceDayOfMonth. Only null is rejected: a day such as 0 or 32 is
                // accepted here and reported only by Validate. The protected JsonConstructor skips
                // these checks, so deserialized instances may still hold nulls.
                throw new InvalidDataException("InvoiceDayOfMonth is a required property for DatevPeriod and cannot be null");
            }
            else
            {
                this.InvoiceDayOfMonth = InvoiceDayOfMonth;
            }
            // to ensure "DueDateNet" is required (not null)
            if (DueDateNet == null)
            {
                throw new InvalidDataException("DueDateNet is a required property for DatevPeriod and cannot be null");
            }
            else
            {
                this.DueDateNet = DueDateNet;
            }
            // Both cash-discount due dates are optional and stored as given, including null.
            this.DueDateCashDiscount1 = DueDateCashDiscount1;
            this.DueDateCashDiscount2 = DueDateCashDiscount2;
        }
        
        /// <summary>
        /// Day of the month, at which the invoice date shall be set
        /// </summary>
        /// <value>Day of the month, at which the invoice date shall be set</value>
        [DataMember(Name = "invoice_day_of_month", EmitDefaultValue = false)]
        public int? InvoiceDayOfMonth { get; set; }

        /// <summary>
        /// Gets or Sets DueDateNet
        /// </summary>
        [DataMember(Name = "due_date_net", EmitDefaultValue = false)]
        public DatevDueDate DueDateNet { get; set; }

        /// <summary>
        /// Gets or Sets DueDateCashDiscount1
        /// </summary>
        [DataMember(Name = "due_date_cash_discount1", EmitDefaultValue = false)]
        public DatevDueDate DueDateCashDiscount1 { get; set; }

        /// <summary>
        /// Gets or Sets DueDateCashDiscount2
        /// </summary>
        [DataMember(Name = "due_date_cash_discount2", EmitDefaultValue = false)]
        public DatevDueDate DueDateCashDiscount2 { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null fields print as empty, and nested due dates print through their own ToString.
            var sb = new StringBuilder();
            sb.Append("class DatevPeriod {\n");
            sb.Append("  InvoiceDayOfMonth: ").Append(InvoiceDayOfMonth).Append("\n");
            sb.Append("  DueDateNet: ").Append(DueDateNet).Append("\n");
            sb.Append("  DueDateCashDiscount1: ").Append(DueDateCashDiscount1).Append("\n");
            sb.Append("  DueDateCashDiscount2: ").Append(DueDateCashDiscount2).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as DatevPeriod);
        }

        /// <summary>
        /// Returns true if DatevPeriod instances are equal
        /// </summary>
        /// <param name="input">Instance of DatevPeriod to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DatevPeriod input)
        {
            if (input == null)
                return false;

            // Due dates compare through DatevDueDate's own Equals, so equality here is only as
            // deep as that type's.
            return 
                (
                    this.InvoiceDayOfMonth == input.InvoiceDayOfMonth ||
                    (this.InvoiceDayOfMonth != null &&
                    this.InvoiceDayOfMonth.Equals(input.InvoiceDayOfMonth))
                ) && 
                (
                    this.DueDateNet == input.DueDateNet ||
                    (this.DueDateNet != null &&
                    this.DueDateNet.Equals(input.DueDateNet))
                ) && 
                (
                    this.DueDateCashDiscount1 == input.DueDateCashDiscount1 ||
                    (this.DueDateCashDiscount1 != null &&
                    this.DueDateCashDiscount1.Equals(input.DueDateCashDiscount1))
                ) && 
                (
                    this.DueDateCashDiscount2 == input.DueDateCashDiscount2 ||
                    (this.DueDateCashDiscount2 != null &&
                    this.DueDateCashDiscount2.Equals(input.DueDateCashDiscount2))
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
                // With only InvoiceDayOfMonth = 15 set, the hash is 41*59 + 15 = 2434. Due dates
                // add their own GetHashCode values.
                int hashCode = 41;
                if (this.InvoiceDayOfMonth != null)
                    hashCode = hashCode * 59 + this.InvoiceDayOfMonth.GetHashCode();
                if (this.DueDateNet != null)
                    hashCode = hashCode * 59 + this.DueDateNet.GetHashCode();
                if (this.DueDateCashDiscount1 != null)
                    hashCode = hashCode * 59 + this.DueDateCashDiscount1.GetHashCode();
                if (this.DueDateCashDiscount2 != null)
                    hashCode = hashCode * 59 + this.DueDateCashDiscount2.GetHashCode();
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
            // InvoiceDayOfMonth (int?) maximum
            if(this.InvoiceDayOfMonth > (int?)31)
            {
                // Null skips both bounds, since lifted comparisons with null are false, so a
                // missing InvoiceDayOfMonth is not reported here. The range 1 to 31 applies to
                // every month, with no check against the month's length.
                yield return new ValidationResult("Invalid value for InvoiceDayOfMonth, must be a value less than or equal to 31.", new [] { "InvoiceDayOfMonth" });
            }

            // InvoiceDayOfMonth (int?) minimum
            if(this.InvoiceDayOfMonth < (int?)1)
            {
                yield return new ValidationResult("Invalid value for InvoiceDayOfMonth, must be a value greater than or equal to 1.", new [] { "InvoiceDayOfMonth" });
            }

            // An empty sequence means the period is valid.
            yield break;
        }
    }
}
