using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using DatevConnectApiClient.Client;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Der Servicering erwartet für seine Konfiguration Daten im OPOS-Format, wie es von den Standard-Skripten für die Auswertung von OPOS-Posten erzeugt wird.In diesem Format wird ein Debitoren- oder Kreditorenstamm angelegt.Die minimalen Angaben sind:  Ziffernfolge 10„10000“, unbedingt erforderliche Pflichtangabe  Satzart 1'1', unbedingt erforderliche Pflichtangabe  WKZ WKZ, vierstelliger Code, z.B. 'EUR'  Zugelassene Steuer Zugelassene Steuer der OP-Zeile, z.B. 'S1'   Ziffernfolge 14„55555“, wenn Sachkonto nicht bereits vorhanden, bzw. in DATEV manuell angelegt wurde  Satzart 21'1', wenn die Ziffernfolge 14 angegeben wurdeAuch nicht angegebene Felder sind vorhanden, um die Anzahl der Datenrohfelder im gesamten OPOS-Block korrekt zu halten.Das Hinzufügen von Hinweisdaten, wie Mahncodes, Zinscodes, SEPA-Mandate, Wiedervorlagedaten, sind im Servicering optional.
    /// </summary>
    [DataContract]
    public class DatevOpenItem :  IEquatable<DatevOpenItem>, IValidatableObject
    {
        /// <summary>
        /// Models the method of payment.  (null) Not specified.  (1) \\&quot;not_specified\\&quot;  (1) Direct debit.  (2) \\&quot;direct_debit\\&quot;  (2) Payment reminder, i.e., customer should be reminded to pay.  (3) \\&quot;payment_reminder\\&quot;  (3) No further paying required(e.g.for gifts).  (4) \\&quot;payment\\&quot;
        /// </summary>
        /// <value>Models the method of payment.  (null) Not specified.  (1) \\&quot;not_specified\\&quot;  (1) Direct debit.  (2) \\&quot;direct_debit\\&quot;  (2) Payment reminder, i.e., customer should be reminded to pay.  (3) \\&quot;payment_reminder\\&quot;  (3) No further paying required(e.g.for gifts).  (4) \\&quot;payment\\&quot;</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum PaymentMethodEnum
        {
            /// <summary>
            /// Enum Notspecified for value: not_specified
            /// </summary>
            [EnumMember(Value = "not_specified")]
            Notspecified = 1,
            
            /// <summary>
            /// Enum Directdebit for value: direct_debit
            /// </summary>
            [EnumMember(Value = "direct_debit")]
            Directdebit = 2,
            
            /// <summary>
            /// Enum Paymentreminder for value: payment_reminder
            /// </summary>
            [EnumMember(Value = "payment_reminder")]
            Paymentreminder = 3,
            
            /// <summary>
            /// Enum Payment for value: payment
            /// </summary>
            [EnumMember(Value = "payment")]
            Payment = 4        }

        /// <summary>
        /// Models the method of payment.  (null) Not specified.  (1) \\&quot;not_specified\\&quot;  (1) Direct debit.  (2) \\&quot;direct_debit\\&quot;  (2) Payment reminder, i.e., customer should be reminded to pay.  (3) \\&quot;payment_reminder\\&quot;  (3) No further paying required(e.g.for gifts).  (4) \\&quot;payment\\&quot;
        /// </summary>
        /// <value>Models the method of payment.  (null) Not specified.  (1) \\&quot;not_specified\\&quot;  (1) Direct debit.  (2) \\&quot;direct_debit\\&quot;  (2) Payment reminder, i.e., customer should be reminded to pay.  (3) \\&quot;payment_reminder\\&quot;  (3) No further paying required(e.g.for gifts).  (4) \\&quot;payment\\&quot;</value>
        [DataMember(Name = "payment_method", EmitDefaultValue = false)]
        public PaymentMethodEnum? PaymentMethod { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatevOpenItem" /> class.
        /// </summary>
        /// <param name="AssessmentYear">Assessment year for insurance.</param>
        /// <param name="AssignedDueDate">assigned_due_date.</param>
        /// <param name="BusinessPartnerBankPosition">Only for the use of Bank Usage  1  Main account.  2-999  Second and subsequent accounts..</param>
        /// <param name="CircumstanceType">Selects for statistical purposes about the ongoing / final situation and the employment of workers with the following values:   0 No evaluation   1 Development.   2 final situation   3 Employment   (default: 0) Business Partner Bank Position.</param>
        /// <param name="HasDunningBlock">Flag stating, whether dunning block is activated..</param>
        /// <param name="HasInterestBlock">Flag stating, whether interest lock is activated..</param>
        /// <param name="PaymentMethod">Models the method of payment.  (null) Not specified.  (1) \\&quot;not_specified\\&quot;  (1) Direct debit.  (2) \\&quot;direct_debit\\&quot;  (2) Payment reminder, i.e., customer should be reminded to pay.  (3) \\&quot;payment_reminder\\&quot;  (3) No further paying required(e.g.for gifts).  (4) \\&quot;payment\\&quot;.</param>
        /// <param name="ReceivableTypeId">Receivable type identifier.  e.g. 2-Gu.  ,e.g.s2 max.length: 2 </param>
        /// <param name="SepaMandateReference">Sepa mandate reference..</param>
        /// <param name="VariousAddressId">Various address identifier.  e.g. 1.  ,e.g.s1.</param>
        public DatevOpenItem(int? AssessmentYear = default(int?), DateTime? AssignedDueDate = default(DateTime?), int? BusinessPartnerBankPosition = default(int?), int? CircumstanceType = default(int?), bool? HasDunningBlock = default(bool?), bool? HasInterestBlock = default(bool?), PaymentMethodEnum? PaymentMethod = default(PaymentMethodEnum?), string ReceivableTypeId = default(string), string SepaMandateReference = default(string), string VariousAddressId = default(string))
        {
            // No property is required, so every field may stay null. Arguments are stored as
            // given, and the range rule is checked only when validation is invoked, never here.
            this.AssessmentYear = AssessmentYear;
            this.AssignedDueDate = AssignedDueDate;
            this.BusinessPartnerBankPosition = BusinessPartnerBankPosition;
            this.CircumstanceType = CircumstanceType;
            // The flags are bool?, whose default is null, so an explicit false is still
            // serialized. Only null drops the key.
            this.HasDunningBlock = HasDunningBlock;
            this.HasInterestBlock = HasInterestBlock;
            // Null means no payment method, and EmitDefaultValue false then leaves the key out of
            // the JSON. A set value is written as its EnumMember name, e.g. Directdebit as
            // "direct_debit".
            this.PaymentMethod = PaymentMethod;
            this.ReceivableTypeId = ReceivableTypeId;
            this.SepaMandateReference = SepaMandateReference;
            this.VariousAddressId = VariousAddressId;
        }
        
        /// <summary>
        /// Assessment year for insurance
        /// </summary>
        /// <value>Assessment year for insurance</value>
        [DataMember(Name = "assessment_year", EmitDefaultValue = false)]
        public int? AssessmentYear { get; set; }

        /// <summary>
        /// Gets or Sets AssignedDueDate
        /// </summary>
        [DataMember(Name = "assigned_due_date", EmitDefaultValue = false)]
        [JsonConverter(typeof(SwaggerDateConverter))]
        public DateTime? AssignedDueDate { get; set; }

        /// <summary>
        /// Only for the use of Bank Usage  1  Main account.  2-999  Second and subsequent accounts.
        /// </summary>
        /// <value>Only for the use of Bank Usage  1  Main account.  2-999  Second and subsequent accounts.</value>
        [DataMember(Name = "business_partner_bank_position", EmitDefaultValue = false)]
        public int? BusinessPartnerBankPosition { get; set; }

        /// <summary>
        /// Selects for statistical purposes about the ongoing / final situation and the employment of workers with the following values:   0 No evaluation   1 Development.   2 final situation   3 Employment   (default: 0) Business Partner Bank Position
        /// </summary>
        /// <value>Selects for statistical purposes about the ongoing / final situation and the employment of workers with the following values:   0 No evaluation   1 Development.   2 final situation   3 Employment   (default: 0) Business Partner Bank Position</value>
        [DataMember(Name = "circumstance_type", EmitDefaultValue = false)]
        public int? CircumstanceType { get; set; }

        /// <summary>
        /// Flag stating, whether dunning block is activated.
        /// </summary>
        /// <value>Flag stating, whether dunning block is activated.</value>
        [DataMember(Name = "has_dunning_block", EmitDefaultValue = false)]
        public bool? HasDunningBlock { get; set; }

        /// <summary>
        /// Flag stating, whether interest lock is activated.
        /// </summary>
        /// <value>Flag stating, whether interest lock is activated.</value>
        [DataMember(Name = "has_interest_block", EmitDefaultValue = false)]
        public bool? HasInterestBlock { get; set; }

        /// <summary>
        /// Receivable type identifier.  e.g. 2-Gu
        /// </summary>
        /// <value>Receivable type identifier.  e.g. 2-Gu</value>
        [DataMember(Name = "receivable_type_id", EmitDefaultValue = false)]
        public string ReceivableTypeId { get; set; }

        /// <summary>
        /// Sepa mandate reference.
        /// </summary>
        /// <value>Sepa mandate reference.</value>
        [DataMember(Name = "sepa_mandate_reference", EmitDefaultValue = false)]
        public string SepaMandateReference { get; set; }

        /// <summary>
        /// Various address identifier.  e.g. 1
        /// </summary>
        /// <value>Various address identifier.  e.g. 1</value>
        [DataMember(Name = "various_address_id", EmitDefaultValue = false)]
        public string VariousAddressId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Append on a null nullable or null string adds nothing, so null and empty print
            // alike. Dates print in the current culture, and PaymentMethod prints the C# member
            // name, not the wire name.
            var sb = new StringBuilder();
            sb.Append("class DatevOpenItem {\n");
            sb.Append("  AssessmentYear: ").Append(AssessmentYear).Append("\n");
            sb.Append("  AssignedDueDate: ").Append(AssignedDueDate).Append("\n");
            sb.Append("  BusinessPartnerBankPosition: ").Append(BusinessPartnerBankPosition).Append("\n");
            sb.Append("  CircumstanceType: ").Append(CircumstanceType).Append("\n");
            sb.Append("  HasDunningBlock: ").Append(HasDunningBlock).Append("\n");
            sb.Append("  HasInterestBlock: ").Append(HasInterestBlock).Append("\n");
            sb.Append("  PaymentMethod: ").Append(PaymentMethod).Append("\n");
            sb.Append("  ReceivableTypeId: ").Append(ReceivableTypeId).Append("\n");
            sb.Append("  SepaMandateReference: ").Append(SepaMandateReference).Append("\n");
            sb.Append("  VariousAddressId: ").Append(VariousAddressId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Keys come from the DataMember names, e.g. "payment_method", and null members are
            // omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null argument or an object of another type becomes null through the cast and so
            // compares unequal.
            return this.Equals(input as DatevOpenItem);
        }

        /// <summary>
        /// Returns true if DatevOpenItem instances are equal
        /// </summary>
        /// <param name="input">Instance of DatevOpenItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DatevOpenItem input)
        {
            if (input == null)
                return false;

            // The first operand covers the both-null and same-reference cases. Strings then
            // compare ordinally and case-sensitively, so "ab" and "AB" differ. One side null with
            // the other set is unequal.
            return 
                (
                    this.AssessmentYear == input.AssessmentYear ||
                    (this.AssessmentYear != null &&
                    this.AssessmentYear.Equals(input.AssessmentYear))
                ) && 
                (
                    this.AssignedDueDate == input.AssignedDueDate ||
                    (this.AssignedDueDate != null &&
                    this.AssignedDueDate.Equals(input.AssignedDueDate))
                ) && 
                (
                    this.BusinessPartnerBankPosition == input.BusinessPartnerBankPosition ||
                    (this.BusinessPartnerBankPosition != null &&
                    this.BusinessPartnerBankPosition.Equals(input.BusinessPartnerBankPosition))
                ) && 
                (
                    this.CircumstanceType == input.CircumstanceType ||
                    (this.CircumstanceType != null &&
                    this.CircumstanceType.Equals(input.CircumstanceType))
                ) && 
                (
                    this.HasDunningBlock == input.HasDunningBlock ||
                    (this.HasDunningBlock != null &&
                    this.HasDunningBlock.Equals(input.HasDunningBlock))
                ) && 
                (
                    this.HasInterestBlock == input.HasInterestBlock ||
                    (this.HasInterestBlock != null &&
                    this.HasInterestBlock.Equals(input.HasInterestBlock))
                ) && 
                (
                    this.PaymentMethod == input.PaymentMethod ||
                    (this.PaymentMethod != null &&
                    this.PaymentMethod.Equals(input.PaymentMethod))
                ) && 
                (
                    this.ReceivableTypeId == input.ReceivableTypeId ||
                    (this.ReceivableTypeId != null &&
                    this.ReceivableTypeId.Equals(input.ReceivableTypeId))
                ) && 
                (
                    this.SepaMandateReference == input.SepaMandateReference ||
                    (this.SepaMandateReference != null &&
                    this.SepaMandateReference.Equals(input.SepaMandateReference))
                ) && 
                (
                    this.VariousAddressId == input.VariousAddressId ||
                    (this.VariousAddressId != null &&
                    this.VariousAddressId.Equals(input.VariousAddressId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked keeps the multiplications wrapping instead of throwing OverflowException
            // when the project compiles with overflow checking on.
            unchecked // Overflow is fine, just wrap
            {
                // Each non-null field folds in as hash*59 + fieldHash, and null fields are
                // skipped. With only AssessmentYear = 2020 set, the hash is 41*59 + 2020 = 4439.
                int hashCode = 41;
                // Any field added here must also be compared in Equals, or equal instances could
                // hash differently. All properties are settable, so an instance used as a
                // dictionary or set key must not change afterwards.
                if (this.AssessmentYear != null)
                    hashCode = hashCode * 59 + this.AssessmentYear.GetHashCode();
                if (this.AssignedDueDate != null)
                    hashCode = hashCode * 59 + this.AssignedDueDate.GetHashCode();
                if (this.BusinessPartnerBankPosition != null)
                    hashCode = hashCode * 59 + this.BusinessPartnerBankPosition.GetHashCode();
                if (this.CircumstanceType != null)
                    hashCode = hashCode * 59 + this.CircumstanceType.GetHashCode();
                if (this.HasDunningBlock != null)
                    hashCode = hashCode * 59 + this.HasDunningBlock.GetHashCode();
                if (this.HasInterestBlock != null)
                    hashCode = hashCode * 59 + this.HasInterestBlock.GetHashCode();
                if (this.PaymentMethod != null)
                    hashCode = hashCode * 59 + this.PaymentMethod.GetHashCode();
                if (this.ReceivableTypeId != null)
                    hashCode = hashCode * 59 + this.ReceivableTypeId.GetHashCode();
                if (this.SepaMandateReference != null)
                    hashCode = hashCode * 59 + this.SepaMandateReference.GetHashCode();
                if (this.VariousAddressId != null)
                    hashCode = hashCode * 59 + this.VariousAddressId.GetHashCode();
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
            // BusinessPartnerBankPosition (int?) maximum
            if(this.BusinessPartnerBankPosition > (int?)999)
            {
                // A lifted comparison with null is false, so a null position passes both checks.
                // The accepted range is 1 to 999.
                yield return new ValidationResult("Invalid value for BusinessPartnerBankPosition, must be a value less than or equal to 999.", new [] { "BusinessPartnerBankPosition" });
            }

            // BusinessPartnerBankPosition (int?) minimum
            if(this.BusinessPartnerBankPosition < (int?)1)
            {
                // Below 1 and above 999 exclude each other, so at most one result comes back for
                // this field.
                yield return new ValidationResult("Invalid value for BusinessPartnerBankPosition, must be a value greater than or equal to 1.", new [] { "BusinessPartnerBankPosition" });
            }

            // This is an iterator, so nothing runs until the caller enumerates, and an empty
            // sequence means the item is valid. As an explicit interface implementation it is
            // reachable only through IValidatableObject, e.g. from Validator.
            yield break;
        }
    }
}
