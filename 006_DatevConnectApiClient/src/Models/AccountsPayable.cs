/*
 * Holds one accounts-payable record as a mutable set of nullable properties that Newtonsoft.Json
 * maps to snake_case keys through their DataMember names, with three nested enums that travel as
 * their EnumMember strings. The constructor only copies its arguments; no range is checked until
 * IValidatableObject.Validate is enumerated, and only a few fields are tested there. ToString
 * gives a readable dump using C# names, while ToJson gives the wire form and leaves out null
 * properties. Equals and GetHashCode both walk every property, so they stay consistent only while
 * each new property is added to both of them.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// AccountsPayable
    /// </summary>
    [DataContract]
        public class AccountsPayable :  IEquatable<AccountsPayable>, IValidatableObject
    {
        /// <summary>
        /// Defines DebitCreditIdentifier
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum DebitCreditIdentifierEnum
        {
            /// <summary>
            /// Enum S for value: S
            /// </summary>
            [EnumMember(Value = "S")]
            S = 1,
            
            /// <summary>
            /// Enum H for value: H
            /// </summary>
            [EnumMember(Value = "H")]
            H = 2
        }
        /// <summary>
        /// Gets or Sets DebitCreditIdentifier
        /// </summary>
        [DataMember(Name="debit_credit_identifier", EmitDefaultValue=false)]
        public DebitCreditIdentifierEnum? DebitCreditIdentifier { get; set; }
        /// <summary>
        /// Defines EvidenceType
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum EvidenceTypeEnum
        {
            /// <summary>
            /// Enum Invoice for value: invoice
            /// </summary>
            [EnumMember(Value = "invoice")]
            Invoice = 1,
            
            /// <summary>
            /// Enum Creditnote for value: credit_note
            /// </summary>
            [EnumMember(Value = "credit_note")]
            Creditnote = 2,
            
            /// <summary>
            /// Enum Creditnotebyrevocation for value: credit_note_by_revocation
            /// </summary>
            [EnumMember(Value = "credit_note_by_revocation")]
            Creditnotebyrevocation = 3,
            
            /// <summary>
            /// Enum Deposit for value: deposit
            /// </summary>
            [EnumMember(Value = "deposit")]
            Deposit = 4,
            
            /// <summary>
            /// Enum Payment for value: payment
            /// </summary>
            [EnumMember(Value = "payment")]
            Payment = 5,
            
            /// <summary>
            /// Enum Cashdiscount for value: cash_discount
            /// </summary>
            [EnumMember(Value = "cash_discount")]
            Cashdiscount = 6
        }
        /// <summary>
        /// Gets or Sets EvidenceType
        /// </summary>
        [DataMember(Name="evidence_type", EmitDefaultValue=false)]
        public EvidenceTypeEnum? EvidenceType { get; set; }
        /// <summary>
        /// Defines PaymentMethod
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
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
            Payment = 4
        }
        /// <summary>
        /// Gets or Sets PaymentMethod
        /// </summary>
        [DataMember(Name="payment_method", EmitDefaultValue=false)]
        public PaymentMethodEnum? PaymentMethod { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayable" /> class.
        /// </summary>
        /// <param name="Id">Id (readonly).</param>
        /// <param name="AccountingSequenceId">AccountingSequenceId (readonly).</param>
        /// <param name="AccountNumber">AccountNumber (required).</param>
        /// <param name="AmountDebit">AmountDebit (required).</param>
        /// <param name="AmountCredit">AmountCredit (required).</param>
        /// <param name="AmountEntered">AmountEntered (required).</param>
        /// <param name="AssessmentYear">AssessmentYear (required).</param>
        /// <param name="AssignedDueDate">AssignedDueDate.</param>
        /// <param name="BusinessPartnerBankPosition">BusinessPartnerBankPosition.</param>
        /// <param name="CircumstanceType">CircumstanceType.</param>
        /// <param name="ClientBankPosition">ClientBankPosition.</param>
        /// <param name="ContraAccountNumber">ContraAccountNumber (required).</param>
        /// <param name="CurrencyCode">CurrencyCode.</param>
        /// <param name="Date">Date (required).</param>
        /// <param name="DebitCreditIdentifier">DebitCreditIdentifier (required).</param>
        /// <param name="DocumentField1">DocumentField1 (required).</param>
        /// <param name="DocumentField2">DocumentField2 (required).</param>
        /// <param name="DocumentLink">DocumentLink (required).</param>
        /// <param name="DueDate">DueDate.</param>
        /// <param name="DueDays">DueDays.</param>
        /// <param name="EnforcementDate">EnforcementDate.</param>
        /// <param name="EvidenceType">EvidenceType (required).</param>
        /// <param name="ExchangeRate">ExchangeRate.</param>
        /// <param name="HasDunningBlock">HasDunningBlock.</param>
        /// <param name="HasInterestBlock">HasInterestBlock.</param>
        /// <param name="IsCleared">IsCleared.</param>
        /// <param name="IsCondensed">IsCondensed.</param>
        /// <param name="Kost1CostCenterId">Kost1CostCenterId (readonly).</param>
        /// <param name="Kost2CostCenterId">Kost2CostCenterId (readonly).</param>
        /// <param name="KostQuantity">KostQuantity.</param>
        /// <param name="MinorDifference">MinorDifference.</param>
        /// <param name="OpenBalanceOfItem">OpenBalanceOfItem.</param>
        /// <param name="OpenItemIndicator">OpenItemIndicator.</param>
        /// <param name="OpenItemNumber">OpenItemNumber.</param>
        /// <param name="PaymentIndicator">PaymentIndicator (readonly).</param>
        /// <param name="PaymentMethod">PaymentMethod (required).</param>
        /// <param name="PostingDescription">PostingDescription (required).</param>
        /// <param name="PostingRecordNumber">PostingRecordNumber.</param>
        /// <param name="ReceivablesTypeId">ReceivablesTypeId.</param>
        /// <param name="SepaMandateReference">SepaMandateReference.</param>
        /// <param name="TaxRate">TaxRate.</param>
        /// <param name="TempDunningBlock">TempDunningBlock.</param>
        /// <param name="TermOfPaymentId">TermOfPaymentId.</param>
        /// <param name="VariousAddressId">VariousAddressId.</param>
        public AccountsPayable(string Id = null, string AccountingSequenceId = null, int? AccountNumber = null, decimal? AmountDebit = null, decimal? AmountCredit = null, decimal? AmountEntered = null, int? AssessmentYear = null, DateTime? AssignedDueDate = null, int? BusinessPartnerBankPosition = null, int? CircumstanceType = null, int? ClientBankPosition = null, int? ContraAccountNumber = null, string CurrencyCode = null, DateTime? Date = null, DebitCreditIdentifierEnum? DebitCreditIdentifier = null, string DocumentField1 = null, string DocumentField2 = null, string DocumentLink = null, DateTime? DueDate = null, int? DueDays = null, DateTime? EnforcementDate = null, EvidenceTypeEnum? EvidenceType = null, decimal? ExchangeRate = null, bool? HasDunningBlock = null, bool? HasInterestBlock = null, bool? IsCleared = null, bool? IsCondensed = null, string Kost1CostCenterId = null, string Kost2CostCenterId = null, decimal? KostQuantity = null, string MinorDifference = null, decimal? OpenBalanceOfItem = null, string OpenItemIndicator = null, string OpenItemNumber = null, string PaymentIndicator = null, PaymentMethodEnum? PaymentMethod = null, string PostingDescription = null, int? PostingRecordNumber = null, string ReceivablesTypeId = null, string SepaMandateReference = null, decimal? TaxRate = null, DateTime? TempDunningBlock = null, int? TermOfPaymentId = null, string VariousAddressId = null)
        {
            // Each argument is copied straight into the property of the same name. The `this.`
            // prefix is what tells the property apart from the parameter: without it, each line
            // would assign the parameter to itself and leave the property null. No argument is
            // checked or converted, and every parameter defaults to null, so `new
            // AccountsPayable()` gives an instance whose properties are all null and whose ToJson
            // output is an empty object.
            this.Id = Id;
            this.AccountingSequenceId = AccountingSequenceId;
            this.AccountNumber = AccountNumber;
            // The three amounts are stored independently. Nothing in this class ties AmountDebit,
            // AmountCredit and AmountEntered to each other or to DebitCreditIdentifier, so any
            // consistency between them is not enforced here.
            this.AmountDebit = AmountDebit;
            this.AmountCredit = AmountCredit;
            this.AmountEntered = AmountEntered;
            this.AssessmentYear = AssessmentYear;
            this.AssignedDueDate = AssignedDueDate;
            // BusinessPartnerBankPosition is accepted here at any value, including 0 or 1000. Only
            // IValidatableObject.Validate reports values outside 1 to 999, and only when something
            // enumerates its results.
            this.BusinessPartnerBankPosition = BusinessPartnerBankPosition;
            this.CircumstanceType = CircumstanceType;
            // ClientBankPosition is also stored unchecked. The validator tests it only against the
            // upper bound of 999, so 0 or -5 produce no validation result while 1000 does.
            this.ClientBankPosition = ClientBankPosition;
            this.ContraAccountNumber = ContraAccountNumber;
            // A CurrencyCode longer than three characters is stored as given; its length test runs
            // only in Validate.
            this.CurrencyCode = CurrencyCode;
            this.Date = Date;
            // The three enum-typed properties are nullable, and each enum starts numbering at 1,
            // so an unset value is null rather than an unnamed 0. A null value is left out of the
            // JSON, while a set value is written as its EnumMember string, for example S as "S".
            this.DebitCreditIdentifier = DebitCreditIdentifier;
            this.DocumentField1 = DocumentField1;
            this.DocumentField2 = DocumentField2;
            this.DocumentLink = DocumentLink;
            // DueDate, DueDays and AssignedDueDate are kept separately. This class never derives
            // one from another, so setting DueDays leaves DueDate unchanged.
            this.DueDate = DueDate;
            this.DueDays = DueDays;
            this.EnforcementDate = EnforcementDate;
            // EvidenceType Creditnotebyrevocation serializes as "credit_note_by_revocation".
            // StringEnumConverter honours EnumMember when reading too, so the same string maps
            // back to this member when JSON is deserialized.
            this.EvidenceType = EvidenceType;
            // ExchangeRate is stored as given; the range from 0.000001 to 99999.999999 is checked
            // only in Validate.
            this.ExchangeRate = ExchangeRate;
            this.HasDunningBlock = HasDunningBlock;
            this.HasInterestBlock = HasInterestBlock;
            this.IsCleared = IsCleared;
            this.IsCondensed = IsCondensed;
            this.Kost1CostCenterId = Kost1CostCenterId;
            this.Kost2CostCenterId = Kost2CostCenterId;
            this.KostQuantity = KostQuantity;
            this.MinorDifference = MinorDifference;
            this.OpenBalanceOfItem = OpenBalanceOfItem;
            this.OpenItemIndicator = OpenItemIndicator;
            this.OpenItemNumber = OpenItemNumber;
            this.PaymentIndicator = PaymentIndicator;
            // PaymentMethodEnum and EvidenceTypeEnum both have a member named Payment, and both
            // serialize it as "payment". They are still distinct nested types, so one cannot be
            // assigned to a property of the other without a cast.
            this.PaymentMethod = PaymentMethod;
            this.PostingDescription = PostingDescription;
            this.PostingRecordNumber = PostingRecordNumber;
            this.ReceivablesTypeId = ReceivablesTypeId;
            this.SepaMandateReference = SepaMandateReference;
            this.TaxRate = TaxRate;
            // TempDunningBlock holds a DateTime? while HasDunningBlock holds a bool?. The two are
            // set, printed and compared independently; setting one does not change the other.
            this.TempDunningBlock = TempDunningBlock;
            this.TermOfPaymentId = TermOfPaymentId;
            // Any property added to the class has to be added here, to ToString, to Equals and to
            // GetHashCode. If it is left out of one of these, the constructor drops the value, or
            // two instances that differ only in that property compare as equal.
            this.VariousAddressId = VariousAddressId;
        }
        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets AccountingSequenceId
        /// </summary>
        [DataMember(Name="accounting_sequence_id", EmitDefaultValue=false)]
        public string AccountingSequenceId { get; set; }

        /// <summary>
        /// Gets or Sets AccountNumber
        /// </summary>
        [DataMember(Name="account_number", EmitDefaultValue=false)]
        public int? AccountNumber { get; set; }

        /// <summary>
        /// Gets or Sets AmountDebit
        /// </summary>
        [DataMember(Name="amount_debit", EmitDefaultValue=false)]
        public decimal? AmountDebit { get; set; }

        /// <summary>
        /// Gets or Sets AmountCredit
        /// </summary>
        [DataMember(Name="amount_credit", EmitDefaultValue=false)]
        public decimal? AmountCredit { get; set; }

        /// <summary>
        /// Gets or Sets AmountEntered
        /// </summary>
        [DataMember(Name="amount_entered", EmitDefaultValue=false)]
        public decimal? AmountEntered { get; set; }

        /// <summary>
        /// Gets or Sets AssessmentYear
        /// </summary>
        [DataMember(Name="assessment_year", EmitDefaultValue=false)]
        public int? AssessmentYear { get; set; }

        /// <summary>
        /// Gets or Sets AssignedDueDate
        /// </summary>
        [DataMember(Name="assigned_due_date", EmitDefaultValue=false)]
        public DateTime? AssignedDueDate { get; set; }

        /// <summary>
        /// Gets or Sets BusinessPartnerBankPosition
        /// </summary>
        [DataMember(Name="business_partner_bank_position", EmitDefaultValue=false)]
        public int? BusinessPartnerBankPosition { get; set; }

        /// <summary>
        /// Gets or Sets CircumstanceType
        /// </summary>
        [DataMember(Name="circumstance_type", EmitDefaultValue=false)]
        public int? CircumstanceType { get; set; }

        /// <summary>
        /// Gets or Sets ClientBankPosition
        /// </summary>
        [DataMember(Name="client_bank_position", EmitDefaultValue=false)]
        public int? ClientBankPosition { get; set; }

        /// <summary>
        /// Gets or Sets ContraAccountNumber
        /// </summary>
        [DataMember(Name="contra_account_number", EmitDefaultValue=false)]
        public int? ContraAccountNumber { get; set; }

        /// <summary>
        /// Gets or Sets CurrencyCode
        /// </summary>
        [DataMember(Name="currency_code", EmitDefaultValue=false)]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name="date", EmitDefaultValue=false)]
        public DateTime? Date { get; set; }

        /// <summary>
        /// Gets or Sets DocumentField1
        /// </summary>
        [DataMember(Name="document_field1", EmitDefaultValue=false)]
        public string DocumentField1 { get; set; }

        /// <summary>
        /// Gets or Sets DocumentField2
        /// </summary>
        [DataMember(Name="document_field2", EmitDefaultValue=false)]
        public string DocumentField2 { get; set; }

        /// <summary>
        /// Gets or Sets DocumentLink
        /// </summary>
        [DataMember(Name="document_link", EmitDefaultValue=false)]
        public string DocumentLink { get; set; }

        /// <summary>
        /// Gets or Sets DueDate
        /// </summary>
        [DataMember(Name="due_date", EmitDefaultValue=false)]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Gets or Sets DueDays
        /// </summary>
        [DataMember(Name="due_days", EmitDefaultValue=false)]
        public int? DueDays { get; set; }

        /// <summary>
        /// Gets or Sets EnforcementDate
        /// </summary>
        [DataMember(Name="enforcement_date", EmitDefaultValue=false)]
        public DateTime? EnforcementDate { get; set; }

        /// <summary>
        /// Gets or Sets ExchangeRate
        /// </summary>
        [DataMember(Name="exchange_rate", EmitDefaultValue=false)]
        public decimal? ExchangeRate { get; set; }

        /// <summary>
        /// Gets or Sets HasDunningBlock
        /// </summary>
        [DataMember(Name="has_dunning_block", EmitDefaultValue=false)]
        public bool? HasDunningBlock { get; set; }

        /// <summary>
        /// Gets or Sets HasInterestBlock
        /// </summary>
        [DataMember(Name="has_interest_block", EmitDefaultValue=false)]
        public bool? HasInterestBlock { get; set; }

        /// <summary>
        /// Gets or Sets IsCleared
        /// </summary>
        [DataMember(Name="is_cleared", EmitDefaultValue=false)]
        public bool? IsCleared { get; set; }

        /// <summary>
        /// Gets or Sets IsCondensed
        /// </summary>
        [DataMember(Name="is_condensed", EmitDefaultValue=false)]
        public bool? IsCondensed { get; set; }

        /// <summary>
        /// Gets or Sets Kost1CostCenterId
        /// </summary>
        [DataMember(Name="kost1_cost_center_id", EmitDefaultValue=false)]
        public string Kost1CostCenterId { get; set; }

        /// <summary>
        /// Gets or Sets Kost2CostCenterId
        /// </summary>
        [DataMember(Name="kost2_cost_center_id", EmitDefaultValue=false)]
        public string Kost2CostCenterId { get; set; }

        /// <summary>
        /// Gets or Sets KostQuantity
        /// </summary>
        [DataMember(Name="kost_quantity", EmitDefaultValue=false)]
        public decimal? KostQuantity { get; set; }

        /// <summary>
        /// Gets or Sets MinorDifference
        /// </summary>
        [DataMember(Name="minor_difference", EmitDefaultValue=false)]
        public string MinorDifference { get; set; }

        /// <summary>
        /// Gets or Sets OpenBalanceOfItem
        /// </summary>
        [DataMember(Name="open_balance_of_item", EmitDefaultValue=false)]
        public decimal? OpenBalanceOfItem { get; set; }

        /// <summary>
        /// Gets or Sets OpenItemIndicator
        /// </summary>
        [DataMember(Name="open_item_indicator", EmitDefaultValue=false)]
        public string OpenItemIndicator { get; set; }

        /// <summary>
        /// Gets or Sets OpenItemNumber
        /// </summary>
        [DataMember(Name="open_item_number", EmitDefaultValue=false)]
        public string OpenItemNumber { get; set; }

        /// <summary>
        /// Gets or Sets PaymentIndicator
        /// </summary>
        [DataMember(Name="payment_indicator", EmitDefaultValue=false)]
        public string PaymentIndicator { get; set; }

        /// <summary>
        /// Gets or Sets PostingDescription
        /// </summary>
        [DataMember(Name="posting_description", EmitDefaultValue=false)]
        public string PostingDescription { get; set; }

        /// <summary>
        /// Gets or Sets PostingRecordNumber
        /// </summary>
        [DataMember(Name="posting_record_number", EmitDefaultValue=false)]
        public int? PostingRecordNumber { get; set; }

        /// <summary>
        /// Gets or Sets ReceivablesTypeId
        /// </summary>
        [DataMember(Name="receivables_type_id", EmitDefaultValue=false)]
        public string ReceivablesTypeId { get; set; }

        /// <summary>
        /// Gets or Sets SepaMandateReference
        /// </summary>
        [DataMember(Name="sepa_mandate_reference", EmitDefaultValue=false)]
        public string SepaMandateReference { get; set; }

        /// <summary>
        /// Gets or Sets TaxRate
        /// </summary>
        [DataMember(Name="tax_rate", EmitDefaultValue=false)]
        public decimal? TaxRate { get; set; }

        /// <summary>
        /// Gets or Sets TempDunningBlock
        /// </summary>
        [DataMember(Name="temp_dunning_block", EmitDefaultValue=false)]
        public DateTime? TempDunningBlock { get; set; }

        /// <summary>
        /// Gets or Sets TermOfPaymentId
        /// </summary>
        [DataMember(Name="term_of_payment_id", EmitDefaultValue=false)]
        public int? TermOfPaymentId { get; set; }

        /// <summary>
        /// Gets or Sets VariousAddressId
        /// </summary>
        [DataMember(Name="various_address_id", EmitDefaultValue=false)]
        public string VariousAddressId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line, readable dump with one "  Name: value" line per property,
            // enclosed by a class header and a closing brace. Lines always end in \n, whatever the
            // platform. The output is meant for logs and debugging, because the property names
            // here are the C# names, not the JSON keys.
            var sb = new StringBuilder();
            sb.Append("class AccountsPayable {\n");
            // StringBuilder.Append with a null string adds nothing, so an unset Id prints as "
            // Id: " with an empty value. The same holds for every string property below, so null
            // and an empty string look identical in this output.
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  AccountingSequenceId: ").Append(AccountingSequenceId).Append("\n");
            // Nullable value types go through Append(object). A null value appends nothing, and a
            // set value appends its ToString, so an AccountNumber of 1200 prints as "
            // AccountNumber: 1200".
            sb.Append("  AccountNumber: ").Append(AccountNumber).Append("\n");
            // Boxed decimals are formatted with the thread's current culture, so 12.50m can appear
            // as 12.50 or 12,50. This text is not a stable format to parse.
            sb.Append("  AmountDebit: ").Append(AmountDebit).Append("\n");
            sb.Append("  AmountCredit: ").Append(AmountCredit).Append("\n");
            sb.Append("  AmountEntered: ").Append(AmountEntered).Append("\n");
            sb.Append("  AssessmentYear: ").Append(AssessmentYear).Append("\n");
            // Dates use the current culture's default format, which includes the time of day. A
            // value holding only a date therefore still prints with a midnight time part.
            sb.Append("  AssignedDueDate: ").Append(AssignedDueDate).Append("\n");
            sb.Append("  BusinessPartnerBankPosition: ").Append(BusinessPartnerBankPosition).Append("\n");
            sb.Append("  CircumstanceType: ").Append(CircumstanceType).Append("\n");
            sb.Append("  ClientBankPosition: ").Append(ClientBankPosition).Append("\n");
            sb.Append("  ContraAccountNumber: ").Append(ContraAccountNumber).Append("\n");
            sb.Append("  CurrencyCode: ").Append(CurrencyCode).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  DebitCreditIdentifier: ").Append(DebitCreditIdentifier).Append("\n");
            sb.Append("  DocumentField1: ").Append(DocumentField1).Append("\n");
            sb.Append("  DocumentField2: ").Append(DocumentField2).Append("\n");
            sb.Append("  DocumentLink: ").Append(DocumentLink).Append("\n");
            sb.Append("  DueDate: ").Append(DueDate).Append("\n");
            sb.Append("  DueDays: ").Append(DueDays).Append("\n");
            sb.Append("  EnforcementDate: ").Append(EnforcementDate).Append("\n");
            // Enums print as their C# member names, not as the EnumMember strings used in JSON. An
            // EvidenceType of Creditnote shows as "Creditnote" here but as "credit_note" in
            // ToJson.
            sb.Append("  EvidenceType: ").Append(EvidenceType).Append("\n");
            sb.Append("  ExchangeRate: ").Append(ExchangeRate).Append("\n");
            // Set booleans print as "True" or "False", and an unset one prints as an empty value,
            // so all three states stay distinguishable.
            sb.Append("  HasDunningBlock: ").Append(HasDunningBlock).Append("\n");
            sb.Append("  HasInterestBlock: ").Append(HasInterestBlock).Append("\n");
            sb.Append("  IsCleared: ").Append(IsCleared).Append("\n");
            sb.Append("  IsCondensed: ").Append(IsCondensed).Append("\n");
            sb.Append("  Kost1CostCenterId: ").Append(Kost1CostCenterId).Append("\n");
            sb.Append("  Kost2CostCenterId: ").Append(Kost2CostCenterId).Append("\n");
            sb.Append("  KostQuantity: ").Append(KostQuantity).Append("\n");
            sb.Append("  MinorDifference: ").Append(MinorDifference).Append("\n");
            sb.Append("  OpenBalanceOfItem: ").Append(OpenBalanceOfItem).Append("\n");
            sb.Append("  OpenItemIndicator: ").Append(OpenItemIndicator).Append("\n");
            sb.Append("  OpenItemNumber: ").Append(OpenItemNumber).Append("\n");
            sb.Append("  PaymentIndicator: ").Append(PaymentIndicator).Append("\n");
            sb.Append("  PaymentMethod: ").Append(PaymentMethod).Append("\n");
            sb.Append("  PostingDescription: ").Append(PostingDescription).Append("\n");
            sb.Append("  PostingRecordNumber: ").Append(PostingRecordNumber).Append("\n");
            sb.Append("  ReceivablesTypeId: ").Append(ReceivablesTypeId).Append("\n");
            sb.Append("  SepaMandateReference: ").Append(SepaMandateReference).Append("\n");
            sb.Append("  TaxRate: ").Append(TaxRate).Append("\n");
            sb.Append("  TempDunningBlock: ").Append(TempDunningBlock).Append("\n");
            sb.Append("  TermOfPaymentId: ").Append(TermOfPaymentId).Append("\n");
            sb.Append("  VariousAddressId: ").Append(VariousAddressId).Append("\n");
            // The closing brace line also ends in \n, so the returned text always ends with a
            // newline.
            sb.Append("}\n");
            // A new string is built on every call and nothing is cached, so the text always
            // reflects the current property values.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Serializes this instance with Newtonsoft.Json using indentation. Because the class
            // carries [DataContract], only [DataMember] properties are written, each under its
            // snake_case name such as "account_number". EmitDefaultValue=false drops every null
            // property, and enums pass through StringEnumConverter to become their EnumMember
            // strings. An instance with only AccountNumber set to 1200 therefore yields an object
            // with the single key "account_number".
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // `as` yields null both for a null argument and for any object that is not an
            // AccountsPayable. Both cases reach the null check in the typed overload and return
            // false instead of throwing.
            return this.Equals(input as AccountsPayable);
        }

        /// <summary>
        /// Returns true if AccountsPayable instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayable to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayable input)
        {
            // A null input is never equal. The reverse case cannot arise, because this method
            // always runs on an existing instance.
            if (input == null)
                return false;

            // Compares every property in turn and stops at the first mismatch. The == test handles
            // two nulls (true) and equal contents for strings and nullable values. The second
            // clause calls Equals only when this side is non-null, so a null on one side and a
            // value on the other gives false. Strings compare ordinally and case-sensitively, so
            // "EUR" and "eur" differ. Id and AccountingSequenceId are included, so two records
            // with identical data but different Id values are unequal.
            return 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.AccountingSequenceId == input.AccountingSequenceId ||
                    (this.AccountingSequenceId != null &&
                    this.AccountingSequenceId.Equals(input.AccountingSequenceId))
                ) && 
                (
                    this.AccountNumber == input.AccountNumber ||
                    (this.AccountNumber != null &&
                    this.AccountNumber.Equals(input.AccountNumber))
                ) && 
                (
                    this.AmountDebit == input.AmountDebit ||
                    (this.AmountDebit != null &&
                    this.AmountDebit.Equals(input.AmountDebit))
                ) && 
                (
                    this.AmountCredit == input.AmountCredit ||
                    (this.AmountCredit != null &&
                    this.AmountCredit.Equals(input.AmountCredit))
                ) && 
                (
                    this.AmountEntered == input.AmountEntered ||
                    (this.AmountEntered != null &&
                    this.AmountEntered.Equals(input.AmountEntered))
                ) && 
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
                    this.ClientBankPosition == input.ClientBankPosition ||
                    (this.ClientBankPosition != null &&
                    this.ClientBankPosition.Equals(input.ClientBankPosition))
                ) && 
                (
                    this.ContraAccountNumber == input.ContraAccountNumber ||
                    (this.ContraAccountNumber != null &&
                    this.ContraAccountNumber.Equals(input.ContraAccountNumber))
                ) && 
                (
                    this.CurrencyCode == input.CurrencyCode ||
                    (this.CurrencyCode != null &&
                    this.CurrencyCode.Equals(input.CurrencyCode))
                ) && 
                (
                    this.Date == input.Date ||
                    (this.Date != null &&
                    this.Date.Equals(input.Date))
                ) && 
                (
                    this.DebitCreditIdentifier == input.DebitCreditIdentifier ||
                    (this.DebitCreditIdentifier != null &&
                    this.DebitCreditIdentifier.Equals(input.DebitCreditIdentifier))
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
                    this.DocumentLink == input.DocumentLink ||
                    (this.DocumentLink != null &&
                    this.DocumentLink.Equals(input.DocumentLink))
                ) && 
                (
                    this.DueDate == input.DueDate ||
                    (this.DueDate != null &&
                    this.DueDate.Equals(input.DueDate))
                ) && 
                (
                    this.DueDays == input.DueDays ||
                    (this.DueDays != null &&
                    this.DueDays.Equals(input.DueDays))
                ) && 
                (
                    this.EnforcementDate == input.EnforcementDate ||
                    (this.EnforcementDate != null &&
                    this.EnforcementDate.Equals(input.EnforcementDate))
                ) && 
                (
                    this.EvidenceType == input.EvidenceType ||
                    (this.EvidenceType != null &&
                    this.EvidenceType.Equals(input.EvidenceType))
                ) && 
                (
                    this.ExchangeRate == input.ExchangeRate ||
                    (this.ExchangeRate != null &&
                    this.ExchangeRate.Equals(input.ExchangeRate))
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
                    this.IsCleared == input.IsCleared ||
                    (this.IsCleared != null &&
                    this.IsCleared.Equals(input.IsCleared))
                ) && 
                (
                    this.IsCondensed == input.IsCondensed ||
                    (this.IsCondensed != null &&
                    this.IsCondensed.Equals(input.IsCondensed))
                ) && 
                (
                    this.Kost1CostCenterId == input.Kost1CostCenterId ||
                    (this.Kost1CostCenterId != null &&
                    this.Kost1CostCenterId.Equals(input.Kost1CostCenterId))
                ) && 
                (
                    this.Kost2CostCenterId == input.Kost2CostCenterId ||
                    (this.Kost2CostCenterId != null &&
                    this.Kost2CostCenterId.Equals(input.Kost2CostCenterId))
                ) && 
                (
                    this.KostQuantity == input.KostQuantity ||
                    (this.KostQuantity != null &&
                    this.KostQuantity.Equals(input.KostQuantity))
                ) && 
                (
                    this.MinorDifference == input.MinorDifference ||
                    (this.MinorDifference != null &&
                    this.MinorDifference.Equals(input.MinorDifference))
                ) && 
                (
                    this.OpenBalanceOfItem == input.OpenBalanceOfItem ||
                    (this.OpenBalanceOfItem != null &&
                    this.OpenBalanceOfItem.Equals(input.OpenBalanceOfItem))
                ) && 
                (
                    this.OpenItemIndicator == input.OpenItemIndicator ||
                    (this.OpenItemIndicator != null &&
                    this.OpenItemIndicator.Equals(input.OpenItemIndicator))
                ) && 
                (
                    this.OpenItemNumber == input.OpenItemNumber ||
                    (this.OpenItemNumber != null &&
                    this.OpenItemNumber.Equals(input.OpenItemNumber))
                ) && 
                (
                    this.PaymentIndicator == input.PaymentIndicator ||
                    (this.PaymentIndicator != null &&
                    this.PaymentIndicator.Equals(input.PaymentIndicator))
                ) && 
                (
                    this.PaymentMethod == input.PaymentMethod ||
                    (this.PaymentMethod != null &&
                    this.PaymentMethod.Equals(input.PaymentMethod))
                ) && 
                (
                    this.PostingDescription == input.PostingDescription ||
                    (this.PostingDescription != null &&
                    this.PostingDescription.Equals(input.PostingDescription))
                ) && 
                (
                    this.PostingRecordNumber == input.PostingRecordNumber ||
                    (this.PostingRecordNumber != null &&
                    this.PostingRecordNumber.Equals(input.PostingRecordNumber))
                ) && 
                (
                    this.ReceivablesTypeId == input.ReceivablesTypeId ||
                    (this.ReceivablesTypeId != null &&
                    this.ReceivablesTypeId.Equals(input.ReceivablesTypeId))
                ) && 
                (
                    this.SepaMandateReference == input.SepaMandateReference ||
                    (this.SepaMandateReference != null &&
                    this.SepaMandateReference.Equals(input.SepaMandateReference))
                ) && 
                (
                    this.TaxRate == input.TaxRate ||
                    (this.TaxRate != null &&
                    this.TaxRate.Equals(input.TaxRate))
                ) && 
                (
                    this.TempDunningBlock == input.TempDunningBlock ||
                    (this.TempDunningBlock != null &&
                    this.TempDunningBlock.Equals(input.TempDunningBlock))
                ) && 
                (
                    this.TermOfPaymentId == input.TermOfPaymentId ||
                    (this.TermOfPaymentId != null &&
                    this.TermOfPaymentId.Equals(input.TermOfPaymentId))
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
            // Combines the hashes of all non-null properties, covering the same set that Equals
            // compares, so instances that compare equal always produce equal hash codes. Every
            // property is mutable, so changing one after the instance has been put into a HashSet,
            // or used as a Dictionary key, changes its hash and the entry can no longer be found.
            // Unchecked keeps the arithmetic wrapping even in builds compiled with overflow
            // checking.
            unchecked // Overflow is fine, just wrap
            {
                // 41 is the seed, and 59 multiplies the running value before each property's hash
                // is added. Each step depends on the value before it, so the order of the
                // statements below is part of the result, and reordering them changes every hash
                // code produced.
                int hashCode = 41;
                // A null property is skipped entirely rather than mixed in as a fixed value, so it
                // leaves the running hash untouched.
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.AccountingSequenceId != null)
                    hashCode = hashCode * 59 + this.AccountingSequenceId.GetHashCode();
                // Worked example: with Id and AccountingSequenceId null and AccountNumber set to
                // 5, the running value becomes 41 * 59 + 5 = 2424, because an int hashes to
                // itself. If every later property is also null, 2424 is returned.
                if (this.AccountNumber != null)
                    hashCode = hashCode * 59 + this.AccountNumber.GetHashCode();
                // Decimal values that compare equal, such as 2.5m and 2.50m, also hash the same.
                // This keeps the amounts consistent with Equals, which compares them numerically.
                if (this.AmountDebit != null)
                    hashCode = hashCode * 59 + this.AmountDebit.GetHashCode();
                if (this.AmountCredit != null)
                    hashCode = hashCode * 59 + this.AmountCredit.GetHashCode();
                if (this.AmountEntered != null)
                    hashCode = hashCode * 59 + this.AmountEntered.GetHashCode();
                if (this.AssessmentYear != null)
                    hashCode = hashCode * 59 + this.AssessmentYear.GetHashCode();
                if (this.AssignedDueDate != null)
                    hashCode = hashCode * 59 + this.AssignedDueDate.GetHashCode();
                if (this.BusinessPartnerBankPosition != null)
                    hashCode = hashCode * 59 + this.BusinessPartnerBankPosition.GetHashCode();
                if (this.CircumstanceType != null)
                    hashCode = hashCode * 59 + this.CircumstanceType.GetHashCode();
                if (this.ClientBankPosition != null)
                    hashCode = hashCode * 59 + this.ClientBankPosition.GetHashCode();
                if (this.ContraAccountNumber != null)
                    hashCode = hashCode * 59 + this.ContraAccountNumber.GetHashCode();
                // String hashes are computed from the exact characters, so they match the
                // case-sensitive ordinal comparison used in Equals.
                if (this.CurrencyCode != null)
                    hashCode = hashCode * 59 + this.CurrencyCode.GetHashCode();
                if (this.Date != null)
                    hashCode = hashCode * 59 + this.Date.GetHashCode();
                // A nullable enum hashes through its underlying integer value, so a
                // DebitCreditIdentifier of H adds the hash of 2.
                if (this.DebitCreditIdentifier != null)
                    hashCode = hashCode * 59 + this.DebitCreditIdentifier.GetHashCode();
                if (this.DocumentField1 != null)
                    hashCode = hashCode * 59 + this.DocumentField1.GetHashCode();
                if (this.DocumentField2 != null)
                    hashCode = hashCode * 59 + this.DocumentField2.GetHashCode();
                if (this.DocumentLink != null)
                    hashCode = hashCode * 59 + this.DocumentLink.GetHashCode();
                if (this.DueDate != null)
                    hashCode = hashCode * 59 + this.DueDate.GetHashCode();
                if (this.DueDays != null)
                    hashCode = hashCode * 59 + this.DueDays.GetHashCode();
                if (this.EnforcementDate != null)
                    hashCode = hashCode * 59 + this.EnforcementDate.GetHashCode();
                if (this.EvidenceType != null)
                    hashCode = hashCode * 59 + this.EvidenceType.GetHashCode();
                if (this.ExchangeRate != null)
                    hashCode = hashCode * 59 + this.ExchangeRate.GetHashCode();
                // A bool hashes to 1 for true and 0 for false. A false HasDunningBlock still
                // multiplies the running value by 59 before adding 0, so it gives a different hash
                // than a null value, which is skipped.
                if (this.HasDunningBlock != null)
                    hashCode = hashCode * 59 + this.HasDunningBlock.GetHashCode();
                if (this.HasInterestBlock != null)
                    hashCode = hashCode * 59 + this.HasInterestBlock.GetHashCode();
                if (this.IsCleared != null)
                    hashCode = hashCode * 59 + this.IsCleared.GetHashCode();
                if (this.IsCondensed != null)
                    hashCode = hashCode * 59 + this.IsCondensed.GetHashCode();
                if (this.Kost1CostCenterId != null)
                    hashCode = hashCode * 59 + this.Kost1CostCenterId.GetHashCode();
                if (this.Kost2CostCenterId != null)
                    hashCode = hashCode * 59 + this.Kost2CostCenterId.GetHashCode();
                if (this.KostQuantity != null)
                    hashCode = hashCode * 59 + this.KostQuantity.GetHashCode();
                if (this.MinorDifference != null)
                    hashCode = hashCode * 59 + this.MinorDifference.GetHashCode();
                if (this.OpenBalanceOfItem != null)
                    hashCode = hashCode * 59 + this.OpenBalanceOfItem.GetHashCode();
                if (this.OpenItemIndicator != null)
                    hashCode = hashCode * 59 + this.OpenItemIndicator.GetHashCode();
                if (this.OpenItemNumber != null)
                    hashCode = hashCode * 59 + this.OpenItemNumber.GetHashCode();
                if (this.PaymentIndicator != null)
                    hashCode = hashCode * 59 + this.PaymentIndicator.GetHashCode();
                if (this.PaymentMethod != null)
                    hashCode = hashCode * 59 + this.PaymentMethod.GetHashCode();
                if (this.PostingDescription != null)
                    hashCode = hashCode * 59 + this.PostingDescription.GetHashCode();
                if (this.PostingRecordNumber != null)
                    hashCode = hashCode * 59 + this.PostingRecordNumber.GetHashCode();
                if (this.ReceivablesTypeId != null)
                    hashCode = hashCode * 59 + this.ReceivablesTypeId.GetHashCode();
                if (this.SepaMandateReference != null)
                    hashCode = hashCode * 59 + this.SepaMandateReference.GetHashCode();
                if (this.TaxRate != null)
                    hashCode = hashCode * 59 + this.TaxRate.GetHashCode();
                if (this.TempDunningBlock != null)
                    hashCode = hashCode * 59 + this.TempDunningBlock.GetHashCode();
                if (this.TermOfPaymentId != null)
                    hashCode = hashCode * 59 + this.TermOfPaymentId.GetHashCode();
                if (this.VariousAddressId != null)
                    hashCode = hashCode * 59 + this.VariousAddressId.GetHashCode();
                // Different instances can share a hash code, so hashed collections still rely on
                // Equals to tell them apart.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {

            // BusinessPartnerBankPosition (int?) maximum
            if(this.BusinessPartnerBankPosition > (int?)999)
            {
                // Validate is an iterator, so none of these checks runs until the returned
                // sequence is enumerated, for example by Validator.TryValidateObject. Each failure
                // yields one result naming the offending member. A comparison with a null nullable
                // is false, so an unset value never produces a result here. A value of 1000 fails
                // this check and yields this message.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for BusinessPartnerBankPosition, must be a value less than or equal to 999.", new [] { "BusinessPartnerBankPosition" });
            }

            // BusinessPartnerBankPosition (int?) minimum
            if(this.BusinessPartnerBankPosition < (int?)1)
            {
                // The minimum check is separate from the maximum check, so a value can fail at
                // most one of them. A value of 0 yields only this message, while 1 and 999 both
                // pass.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for BusinessPartnerBankPosition, must be a value greater than or equal to 1.", new [] { "BusinessPartnerBankPosition" });
            }

            // ClientBankPosition (int?) maximum
            if(this.ClientBankPosition > (int?)999)
            {
                // A value of 1000 yields this result. Null, 0 and negative values yield nothing
                // for ClientBankPosition from this method.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for ClientBankPosition, must be a value less than or equal to 999.", new [] { "ClientBankPosition" });
            }

            // CurrencyCode (string) maxLength
            if(this.CurrencyCode != null && this.CurrencyCode.Length > 3)
            {
                // The null test comes first because reading Length on a null string would throw,
                // so a null code passes. The test is Length > 3, so "EUR" passes and "EURO" yields
                // this result.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for CurrencyCode, length must be less than 3.", new [] { "CurrencyCode" });
            }

            // ExchangeRate (decimal?) maximum
            if(this.ExchangeRate > (decimal?)99999.999999m)
            {
                // Decimal comparison is exact and numeric, so 99999.999999m passes, 100000m fails,
                // and trailing zeros make no difference.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for ExchangeRate, must be a value less than or equal to 99999.999999.", new [] { "ExchangeRate" });
            }

            // ExchangeRate (decimal?) minimum
            if(this.ExchangeRate < (decimal?)0.000001m)
            {
                // The lower bound excludes zero and negative values: 0m and -1m each yield this
                // result, while 0.000001m passes. As with the other fields, a null ExchangeRate
                // yields nothing, so an absent rate is never reported here.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for ExchangeRate, must be a value greater than or equal to 0.0000010.", new [] { "ExchangeRate" });
            }

        }

    }
}
