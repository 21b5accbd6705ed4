/*
 * Holds one debtor accounting record for JSON and data-contract serialization, and renders it as
 * text for inspection. Every property is either a nullable value type or a reference, so an unset
 * field stays null and can be told apart from a zero, false or empty value. The record nests
 * DatevDunningText objects and a list of DatevIndividualField entries. ToJson serializes both as
 * nested JSON, while ToString expands only the dunning texts. The class has no logic and no shared
 * state, so properties can be filled in any order before the object is serialized or printed.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using DatevConnectApiClient.Client;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// The DataMember and JsonProperty attributes carry the same snake_case key for each property,
    /// so both must change together if a key is renamed; the C# property name itself never reaches
    /// the wire. The default of a nullable is null, so DataContractSerializer with
    /// EmitDefaultValue=false leaves out only unset members. A CreditLimit of 0 or an IsInsolvent
    /// of false is still a value and is written.
    /// </summary>
    [DataContract]
    public class DatevDebitorAccountingInformation {
        /// <summary>
        /// Gets or Sets AccountStatement
        /// </summary>
        [DataMember(Name="account_statement", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "account_statement")]
        public string AccountStatement { get; set; }

        /// <summary>
        /// Gets or Sets AccountStatementText
        /// </summary>
        [DataMember(Name="account_statement_text", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "account_statement_text")]
        public string AccountStatementText { get; set; }

        /// <summary>
        /// Gets or Sets AlternativeContactPerson
        /// </summary>
        [DataMember(Name="alternative_contact_person", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "alternative_contact_person")]
        public string AlternativeContactPerson { get; set; }

        /// <summary>
        /// Gets or Sets Clerk
        /// </summary>
        [DataMember(Name="clerk", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "clerk")]
        public string Clerk { get; set; }

        /// <summary>
        /// Gets or Sets ClientBankPosition
        /// </summary>
        [DataMember(Name="client_bank_position", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "client_bank_position")]
        public int? ClientBankPosition { get; set; }

        /// <summary>
        /// Gets or Sets ContactPerson
        /// </summary>
        [DataMember(Name="contact_person", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "contact_person")]
        public string ContactPerson { get; set; }

        /// <summary>
        /// Gets or Sets CreditLimit
        /// </summary>
        [DataMember(Name="credit_limit", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "credit_limit")]
        public long? CreditLimit { get; set; }

        /// <summary>
        /// Gets or Sets CurrencyManagement
        /// </summary>
        [DataMember(Name="currency_management", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "currency_management")]
        public string CurrencyManagement { get; set; }

        /// <summary>
        /// Gets or Sets DirectDebit
        /// </summary>
        [DataMember(Name="direct_debit", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "direct_debit")]
        public string DirectDebit { get; set; }

        /// <summary>
        /// Gets or Sets DirectDebitProcedure
        /// </summary>
        [DataMember(Name="direct_debit_procedure", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "direct_debit_procedure")]
        public string DirectDebitProcedure { get; set; }

        /// <summary>
        /// Gets or Sets DunningFinalDeadline
        /// </summary>
        [DataMember(Name="dunning_final_deadline", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_final_deadline")]
        public int? DunningFinalDeadline { get; set; }

        /// <summary>
        /// Gets or Sets DunningInterestRate1
        /// </summary>
        [DataMember(Name="dunning_interest_rate1", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_interest_rate1")]
        public decimal? DunningInterestRate1 { get; set; }

        /// <summary>
        /// Gets or Sets DunningInterestRate2
        /// </summary>
        [DataMember(Name="dunning_interest_rate2", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_interest_rate2")]
        public decimal? DunningInterestRate2 { get; set; }

        /// <summary>
        /// Gets or Sets DunningInterestRate3
        /// </summary>
        [DataMember(Name="dunning_interest_rate3", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_interest_rate3")]
        public decimal? DunningInterestRate3 { get; set; }

        /// <summary>
        /// Gets or Sets DunningLimitAmount
        /// </summary>
        [DataMember(Name="dunning_limit_amount", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_limit_amount")]
        public decimal? DunningLimitAmount { get; set; }

        /// <summary>
        /// Gets or Sets DunningLimitPercent
        /// </summary>
        [DataMember(Name="dunning_limit_percent", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_limit_percent")]
        public decimal? DunningLimitPercent { get; set; }

        /// <summary>
        /// Gets or Sets DunningPeriod1
        /// </summary>
        [DataMember(Name="dunning_period1", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_period1")]
        public int? DunningPeriod1 { get; set; }

        /// <summary>
        /// Gets or Sets DunningPeriod2
        /// </summary>
        [DataMember(Name="dunning_period2", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_period2")]
        public int? DunningPeriod2 { get; set; }

        /// <summary>
        /// Gets or Sets DunningPeriod3
        /// </summary>
        [DataMember(Name="dunning_period3", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_period3")]
        public int? DunningPeriod3 { get; set; }

        /// <summary>
        /// Gets or Sets DunningPeriodCalculation
        /// </summary>
        [DataMember(Name="dunning_period_calculation", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_period_calculation")]
        public string DunningPeriodCalculation { get; set; }

        /// <summary>
        /// Gets or Sets DunningProcedure
        /// </summary>
        [DataMember(Name="dunning_procedure", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_procedure")]
        public string DunningProcedure { get; set; }

        /// <summary>
        /// Gets or Sets DunningText1
        /// </summary>
        [DataMember(Name="dunning_text1", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_text1")]
        public DatevDunningText DunningText1 { get; set; }

        /// <summary>
        /// Gets or Sets DunningText2
        /// </summary>
        [DataMember(Name="dunning_text2", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_text2")]
        public DatevDunningText DunningText2 { get; set; }

        /// <summary>
        /// Gets or Sets DunningText3
        /// </summary>
        [DataMember(Name="dunning_text3", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "dunning_text3")]
        public DatevDunningText DunningText3 { get; set; }

        /// <summary>
        /// Gets or Sets HasEnforcementBlock
        /// </summary>
        [DataMember(Name="has_enforcement_block", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "has_enforcement_block")]
        public bool? HasEnforcementBlock { get; set; }

        /// <summary>
        /// Gets or Sets InterestCalculation
        /// </summary>
        [DataMember(Name="interest_calculation", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "interest_calculation")]
        public string InterestCalculation { get; set; }

        /// <summary>
        /// Gets or Sets IsInsolvent
        /// </summary>
        [DataMember(Name="is_insolvent", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "is_insolvent")]
        public bool? IsInsolvent { get; set; }

        /// <summary>
        /// Gets or Sets IsVariousAccount
        /// </summary>
        [DataMember(Name="is_various_account", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "is_various_account")]
        public bool? IsVariousAccount { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name="language", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        /// <summary>
        /// Gets or Sets OutputDestination
        /// </summary>
        [DataMember(Name="output_destination", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "output_destination")]
        public string OutputDestination { get; set; }

        /// <summary>
        /// Gets or Sets TaxNumber
        /// </summary>
        [DataMember(Name="tax_number", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "tax_number")]
        public string TaxNumber { get; set; }

        /// <summary>
        /// Gets or Sets TempDirectDebitBlock
        /// </summary>
        [DataMember(Name="temp_direct_debit_block", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "temp_direct_debit_block")]
        public DateTime? TempDirectDebitBlock { get; set; }

        /// <summary>
        /// Gets or Sets TempDunningBlock
        /// </summary>
        [DataMember(Name="temp_dunning_block", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "temp_dunning_block")]
        public DateTime? TempDunningBlock { get; set; }

        /// <summary>
        /// Gets or Sets TempEnforcementBlock
        /// </summary>
        [DataMember(Name="temp_enforcement_block", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "temp_enforcement_block")]
        public DateTime? TempEnforcementBlock { get; set; }

        /// <summary>
        /// Gets or Sets TermOfPaymentId
        /// </summary>
        [DataMember(Name="term_of_payment_id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "term_of_payment_id")]
        public int? TermOfPaymentId { get; set; }

        /// <summary>
        /// Gets or Sets IndividualFields
        /// </summary>
        [DataMember(Name="individual_fields", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "individual_fields")]
        public List<DatevIndividualField> IndividualFields { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Builds a multi-line dump by plain appends: one two-space-indented "Name: value" line
            // per member, with no quoting or escaping of the values.
            var sb = new StringBuilder();
            // The header is fixed text, so renaming the class leaves this line unchanged unless it
            // is edited too.
            sb.Append("class DatevDebitorAccountingInformation {\n");
            // StringBuilder.Append with a null string appends nothing, so an unset text field
            // shows as "AccountStatement: " with an empty value rather than the word null.
            sb.Append("  AccountStatement: ").Append(AccountStatement).Append("\n");
            sb.Append("  AccountStatementText: ").Append(AccountStatementText).Append("\n");
            sb.Append("  AlternativeContactPerson: ").Append(AlternativeContactPerson).Append("\n");
            sb.Append("  Clerk: ").Append(Clerk).Append("\n");
            // The nullable int is boxed to object here. With no value the box is null and nothing
            // is appended; with 3 the line reads "ClientBankPosition: 3".
            sb.Append("  ClientBankPosition: ").Append(ClientBankPosition).Append("\n");
            sb.Append("  ContactPerson: ").Append(ContactPerson).Append("\n");
            // CreditLimit is a whole-number long, so a limit of 5000 prints as "5000" with no
            // decimal places and no currency sign.
            sb.Append("  CreditLimit: ").Append(CreditLimit).Append("\n");
            sb.Append("  CurrencyManagement: ").Append(CurrencyManagement).Append("\n");
            sb.Append("  DirectDebit: ").Append(DirectDebit).Append("\n");
            sb.Append("  DirectDebitProcedure: ").Append(DirectDebitProcedure).Append("\n");
            sb.Append("  DunningFinalDeadline: ").Append(DunningFinalDeadline).Append("\n");
            // Decimals use the current culture, so a rate of 8.5 prints as "8,5" under a culture
            // with a decimal comma; the dump should not be parsed back as numbers.
            sb.Append("  DunningInterestRate1: ").Append(DunningInterestRate1).Append("\n");
            sb.Append("  DunningInterestRate2: ").Append(DunningInterestRate2).Append("\n");
            sb.Append("  DunningInterestRate3: ").Append(DunningInterestRate3).Append("\n");
            // DunningLimitAmount and DunningLimitPercent are independent decimals with no check
            // between them here, so both, one or neither may be set.
            sb.Append("  DunningLimitAmount: ").Append(DunningLimitAmount).Append("\n");
            sb.Append("  DunningLimitPercent: ").Append(DunningLimitPercent).Append("\n");
            // The three numbered dunning periods, rates and texts each get their own line in order
            // 1, 2, 3. Nothing in this class ties a period to the rate or text with the same
            // number.
            sb.Append("  DunningPeriod1: ").Append(DunningPeriod1).Append("\n");
            sb.Append("  DunningPeriod2: ").Append(DunningPeriod2).Append("\n");
            sb.Append("  DunningPeriod3: ").Append(DunningPeriod3).Append("\n");
            sb.Append("  DunningPeriodCalculation: ").Append(DunningPeriodCalculation).Append("\n");
            sb.Append("  DunningProcedure: ").Append(DunningProcedure).Append("\n");
            // The nested text is rendered by DatevDunningText.ToString, which emits "class
            // DatevDunningText {" and "}" on two lines. This entry therefore spans several lines
            // and is followed by a blank line, while a null text leaves the value empty.
            sb.Append("  DunningText1: ").Append(DunningText1).Append("\n");
            sb.Append("  DunningText2: ").Append(DunningText2).Append("\n");
            sb.Append("  DunningText3: ").Append(DunningText3).Append("\n");
            // Booleans print as "True" or "False" and an unset flag prints nothing, so all three
            // states of HasEnforcementBlock stay distinguishable.
            sb.Append("  HasEnforcementBlock: ").Append(HasEnforcementBlock).Append("\n");
            sb.Append("  InterestCalculation: ").Append(InterestCalculation).Append("\n");
            sb.Append("  IsInsolvent: ").Append(IsInsolvent).Append("\n");
            sb.Append("  IsVariousAccount: ").Append(IsVariousAccount).Append("\n");
            sb.Append("  Language: ").Append(Language).Append("\n");
            sb.Append("  OutputDestination: ").Append(OutputDestination).Append("\n");
            sb.Append("  TaxNumber: ").Append(TaxNumber).Append("\n");
            // Dates follow the current culture's general format, which includes a time part; a
            // null block date prints nothing.
            sb.Append("  TempDirectDebitBlock: ").Append(TempDirectDebitBlock).Append("\n");
            sb.Append("  TempDunningBlock: ").Append(TempDunningBlock).Append("\n");
            sb.Append("  TempEnforcementBlock: ").Append(TempEnforcementBlock).Append("\n");
            sb.Append("  TermOfPaymentId: ").Append(TermOfPaymentId).Append("\n");
            // List<T> does not override ToString, so this line shows the list's type name rather
            // than its entries. An empty list and a filled one look the same, and only null leaves
            // the value blank; ToJson shows the individual fields themselves.
            sb.Append("  IndividualFields: ").Append(IndividualFields).Append("\n");
            sb.Append("}\n");
            // The text always starts with the header line and ends with "}" and a newline, even
            // when every member is null.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Json.NET writes keys under their JsonProperty names in snake_case, indented over
            // several lines. Nested dunning texts become objects and IndividualFields becomes an
            // array. A DatevDunningText has no members, so it is written as an empty object {}.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

    }
}
