using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Booking informationen for Accounts Receivable
    /// </summary>
    [DataContract]
    public class AccountsReceivable : IEquatable<AccountsReceivable>, IValidatableObject
    {

        /// <summary>
        /// Posting indicator, values are 'S' (Soll/Debit) or 'H' (Haben/Credit)
        /// </summary>
        /// <value>Posting indicator, values are 'S' (Soll/Debit) or 'H' (Haben/Credit)</value>
        [JsonConverter(typeof(StringEnumConverter))]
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
        /// Evidence type, values are 'invoice' or 'credit_note' or 'credit_note_by_revocation' or 'deposit' or 'payment' or 'cash_discount'
        /// </summary>
        /// <value>Evidence type, values are 'invoice' or 'credit_note' or 'credit_note_by_revocation' or 'deposit' or 'payment' or 'cash_discount'</value>
        [JsonConverter(typeof(StringEnumConverter))]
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
        /// Posting indicator, values are 'S' (Soll/Debit) or 'H' (Haben/Credit)
        /// </summary>
        /// <value>Posting indicator, values are 'S' (Soll/Debit) or 'H' (Haben/Credit)</value>
        [DataMember(Name = "debit_credit_identifier", EmitDefaultValue = false)]
        public DebitCreditIdentifierEnum? DebitCreditIdentifier { get; set; }
        /// <summary>
        /// Evidence type, values are 'invoice' or 'credit_note' or 'credit_note_by_revocation' or 'deposit' or 'payment' or 'cash_discount'
        /// </summary>
        /// <value>Evidence type, values are 'invoice' or 'credit_note' or 'credit_note_by_revocation' or 'deposit' or 'payment' or 'cash_discount'</value>
        [DataMember(Name = "evidence_type", EmitDefaultValue = false)]
        public EvidenceTypeEnum? EvidenceType { get; set; }
        /// <summary>
        /// Payment method, values are 'not_specified' or 'direct_debit' or 'payment_reminder' or 'payment'
        /// </summary>
        /// <value>Payment method, values are 'not_specified' or 'direct_debit' or 'payment_reminder' or 'payment'</value>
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
            Payment = 4
        }
        /// <summary>
        /// Payment method, values are 'not_specified' or 'direct_debit' or 'payment_reminder' or 'payment'
        /// </summary>
        /// <value>Payment method, values are 'not_specified' or 'direct_debit' or 'payment_reminder' or 'payment'</value>
        [DataMember(Name = "payment_method", EmitDefaultValue = false)]
        public PaymentMethodEnum? PaymentMethod { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsReceivable" /> class.
        /// </summary>
        /// <param name="Id">Account receivable/use transfer row-ID.</param>
        /// <param name="AccountingSequenceId">Account receivable/use accounting sequence row-ID.</param>
        /// <param name="AccountNumber">Account number.</param>
        /// <param name="AmountDebit">Amount for debit.</param>
        /// <param name="AmountCredit">Amount for credit.</param>
        /// <param name="AmountEntered">Amount.</param>
        /// <param name="AssessmentYear">Assessment year.</param>
        /// <param name="AssignedDueDate">Assigned due date.</param>
        /// <param name="BusinessPartnerBankPosition">Bank account of the client.</param>
        /// <param name="CircumstanceType">Circumstance type.</param>
        /// <param name="ClientBankPosition">Bank account of the client.</param>
        /// <param name="ContraAccountNumber">Account number of contra-account.</param>
        /// <param name="CurrencyCode">Currency code.</param>
        /// <param name="Date">Posting date.</param>
        /// <param name="DebitCreditIdentifier">Posting indicator, values are &#39;S&#39; (Soll/Debit) or &#39;H&#39; (Haben/Credit).</param>
        /// <param name="DocumentField1">1st document field.</param>
        /// <param name="DocumentField2">2nd document field.</param>
        /// <param name="DocumentLink">Document link declaration.</param>
        /// <param name="DueDate">Due date.</param>
        /// <param name="DueDays">Due days.</param>
        /// <param name="DunningLevel">Dunning level.</param>
        /// <param name="DunningDate1">Dunningdate 1st dunning notice.</param>
        /// <param name="DunningDate2">Dunningdate 2nd dunning notice.</param>
        /// <param name="DunningDate3">Dunningdate 3rd dunning notice.</param>
        /// <param name="EnforcementDate">Enforcement date.</param>
        /// <param name="EvidenceType">Evidence type, values are &#39;invoice&#39; or &#39;credit_note&#39; or &#39;credit_note_by_revocation&#39; or &#39;deposit&#39; or &#39;payment&#39; or &#39;cash_discount&#39;.</param>
        /// <param name="ExchangeRate">Exchange rate.</param>
        /// <param name="HasDunningBlock">Has dunning block.</param>
        /// <param name="HasInterestBlock">Has interest block.</param>
        /// <param name="IsCleared">IsCleared.</param>
        /// <param name="IsCondensed">Summated posting.</param>
        /// <param name="Kost1CostCenterId">Kost cost center row ID.</param>
        /// <param name="Kost2CostCenterId">Kost cost center row ID.</param>
        /// <param name="KostQuantity">Kost quantity.</param>
        /// <param name="MinorDifference">Minor difference.</param>
        /// <param name="OpenBalanceOfItem">Open balance of item.</param>
        /// <param name="OpenItemIndicator">Open item indicator.</param>
        /// <param name="OpenItemNumber">Open item number.</param>
        /// <param name="PaymentIndicator">Payment indicator.</param>
        /// <param name="PaymentMethod">Payment method, values are &#39;not_specified&#39; or &#39;direct_debit&#39; or &#39;payment_reminder&#39; or &#39;payment&#39;.</param>
        /// <param name="PostingDescription">Posting description.</param>
        /// <param name="PostingRecordNumber">Posting record number.</param>
        /// <param name="ReceivablesTypeId">Receivables type by id.</param>
        /// <param name="SepaMandateReference">SEPA mandate reference.</param>
        /// <param name="TaxRate">Tax rate.</param>
        /// <param name="TempDunningBlock">Temporary dunning block.</param>
        /// <param name="TermOfPaymentId">Term of payment by id.</param>
        /// <param name="VariousAddressId">Various address by row-ID.</param>
        public AccountsReceivable(string Id = null, string AccountingSequenceId = null, int? AccountNumber = null, decimal? AmountDebit = null, decimal? AmountCredit = null, decimal? AmountEntered = null, int? AssessmentYear = null, DateTime? AssignedDueDate = null, int? BusinessPartnerBankPosition = null, int? CircumstanceType = null, int? ClientBankPosition = null, int? ContraAccountNumber = null, string CurrencyCode = null, DateTime? Date = null, DebitCreditIdentifierEnum? DebitCreditIdentifier = null, string DocumentField1 = null, string DocumentField2 = null, string DocumentLink = null, DateTime? DueDate = null, int? DueDays = null, string DunningLevel = null, DateTime? DunningDate1 = null, DateTime? DunningDate2 = null, DateTime? DunningDate3 = null, DateTime? EnforcementDate = null, EvidenceTypeEnum? EvidenceType = null, decimal? ExchangeRate = null, bool? HasDunningBlock = null, bool? HasInterestBlock = null, bool? IsCleared = null, bool? IsCondensed = null, string Kost1CostCenterId = null, string Kost2CostCenterId = null, decimal? KostQuantity = null, string MinorDifference = null, decimal? OpenBalanceOfItem = null, string OpenItemIndicator = null, string OpenItemNumber = null, string PaymentIndicator = null, PaymentMethodEnum? PaymentMethod = null, string PostingDescription = null, int? PostingRecordNumber = null, string ReceivablesTypeId = null, string SepaMandateReference = null, decimal? TaxRate = null, DateTime? TempDunningBlock = null, int? TermOfPaymentId = null, string VariousAddressId = null)
        {
            // Every argument is optional and stored as given, with no checks. Range and length
            // rules apply only in Validate, so a bank position of 0 or a four-letter currency code
            // is accepted here. The properties stay settable afterwards, so values can also change
            // after construction.
            this.Id = Id;
            this.AccountingSequenceId = AccountingSequenceId;
            this.AccountNumber = AccountNumber;
            this.AmountDebit = AmountDebit;
            this.AmountCredit = AmountCredit;
            this.AmountEntered = AmountEntered;
            this.AssessmentYear = AssessmentYear;
            this.AssignedDueDate = AssignedDueDate;
            this.BusinessPartnerBankPosition = BusinessPartnerBankPosition;
            this.CircumstanceType = CircumstanceType;
            this.ClientBankPosition = ClientBankPosition;
            this.ContraAccountNumber = ContraAccountNumber;
            this.CurrencyCode = CurrencyCode;
            this.Date = Date;
            // A null here leaves the indicator unset, and it is then left out of the JSON. The
            // enum members start at 1, so 0 names no member.
            this.DebitCreditIdentifier = DebitCreditIdentifier;
            this.DocumentField1 = DocumentField1;
            this.DocumentField2 = DocumentField2;
            this.DocumentLink = DocumentLink;
            this.DueDate = DueDate;
            this.DueDays = DueDays;
            this.DunningLevel = DunningLevel;
            this.DunningDate1 = DunningDate1;
            this.DunningDate2 = DunningDate2;
            this.DunningDate3 = DunningDate3;
            this.EnforcementDate = EnforcementDate;
            this.EvidenceType = EvidenceType;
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
            this.PaymentMethod = PaymentMethod;
            this.PostingDescription = PostingDescription;
            this.PostingRecordNumber = PostingRecordNumber;
            this.ReceivablesTypeId = ReceivablesTypeId;
            this.SepaMandateReference = SepaMandateReference;
            this.TaxRate = TaxRate;
            this.TempDunningBlock = TempDunningBlock;
            this.TermOfPaymentId = TermOfPaymentId;
            // The assignments follow the same property order as ToString, Equals and GetHashCode.
            // A new property needs a parameter here and an entry in each of those methods.
            this.VariousAddressId = VariousAddressId;
        }

        /// <summary>
        /// Account receivable/use transfer row-ID
        /// </summary>
        /// <value>Account receivable/use transfer row-ID</value>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Account receivable/use accounting sequence row-ID
        /// </summary>
        /// <value>Account receivable/use accounting sequence row-ID</value>
        [DataMember(Name = "accounting_sequence_id", EmitDefaultValue = false)]
        public string AccountingSequenceId { get; set; }

        /// <summary>
        /// Account number
        /// </summary>
        /// <value>Account number</value>
        [DataMember(Name = "account_number", EmitDefaultValue = false)]
        public int? AccountNumber { get; set; }

        /// <summary>
        /// Amount for debit
        /// </summary>
        /// <value>Amount for debit</value>
        [DataMember(Name = "amount_debit", EmitDefaultValue = false)]
        public decimal? AmountDebit { get; set; }

        /// <summary>
        /// Amount for credit
        /// </summary>
        /// <value>Amount for credit</value>
        [DataMember(Name = "amount_credit", EmitDefaultValue = false)]
        public decimal? AmountCredit { get; set; }

        /// <summary>
        /// Amount
        /// </summary>
        /// <value>Amount</value>
        [DataMember(Name = "amount_entered", EmitDefaultValue = false)]
        public decimal? AmountEntered { get; set; }

        /// <summary>
        /// Assessment year
        /// </summary>
        /// <value>Assessment year</value>
        [DataMember(Name = "assessment_year", EmitDefaultValue = false)]
        public int? AssessmentYear { get; set; }

        /// <summary>
        /// Assigned due date
        /// </summary>
        /// <value>Assigned due date</value>
        [DataMember(Name = "assigned_due_date", EmitDefaultValue = false)]
        public DateTime? AssignedDueDate { get; set; }

        /// <summary>
        /// Bank account of the client
        /// </summary>
        /// <value>Bank account of the client</value>
        [DataMember(Name = "business_partner_bank_position", EmitDefaultValue = false)]
        public int? BusinessPartnerBankPosition { get; set; }

        /// <summary>
        /// Circumstance type
        /// </summary>
        /// <value>Circumstance type</value>
        [DataMember(Name = "circumstance_type", EmitDefaultValue = false)]
        public int? CircumstanceType { get; set; }

        /// <summary>
        /// Bank account of the client
        /// </summary>
        /// <value>Bank account of the client</value>
        [DataMember(Name = "client_bank_position", EmitDefaultValue = false)]
        public int? ClientBankPosition { get; set; }

        /// <summary>
        /// Account number of contra-account
        /// </summary>
        /// <value>Account number of contra-account</value>
        [DataMember(Name = "contra_account_number", EmitDefaultValue = false)]
        public int? ContraAccountNumber { get; set; }

        /// <summary>
        /// Currency code
        /// </summary>
        /// <value>Currency code</value>
        [DataMember(Name = "currency_code", EmitDefaultValue = false)]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Posting date
        /// </summary>
        /// <value>Posting date</value>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public DateTime? Date { get; set; }

        /// <summary>
        /// 1st document field
        /// </summary>
        /// <value>1st document field</value>
        [DataMember(Name = "document_field1", EmitDefaultValue = false)]
        public string DocumentField1 { get; set; }

        /// <summary>
        /// 2nd document field
        /// </summary>
        /// <value>2nd document field</value>
        [DataMember(Name = "document_field2", EmitDefaultValue = false)]
        public string DocumentField2 { get; set; }

        /// <summary>
        /// Document link declaration
        /// </summary>
        /// <value>Document link declaration</value>
        [DataMember(Name = "document_link", EmitDefaultValue = false)]
        public string DocumentLink { get; set; }

        /// <summary>
        /// Due date
        /// </summary>
        /// <value>Due date</value>
        [DataMember(Name = "due_date", EmitDefaultValue = false)]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Due days
        /// </summary>
        /// <value>Due days</value>
        [DataMember(Name = "due_days", EmitDefaultValue = false)]
        public int? DueDays { get; set; }

        /// <summary>
        /// Dunning level
        /// </summary>
        /// <value>Dunning level</value>
        [DataMember(Name = "dunning_level", EmitDefaultValue = false)]
        public string DunningLevel { get; set; }

        /// <summary>
        /// Dunningdate 1st dunning notice
        /// </summary>
        /// <value>Dunningdate 1st dunning notice</value>
        [DataMember(Name = "dunning_date1", EmitDefaultValue = false)]
        public DateTime? DunningDate1 { get; set; }

        /// <summary>
        /// Dunningdate 2nd dunning notice
        /// </summary>
        /// <value>Dunningdate 2nd dunning notice</value>
        [DataMember(Name = "dunning_date2", EmitDefaultValue = false)]
        public DateTime? DunningDate2 { get; set; }

        /// <summary>
        /// Dunningdate 3rd dunning notice
        /// </summary>
        /// <value>Dunningdate 3rd dunning notice</value>
        [DataMember(Name = "dunning_date3", EmitDefaultValue = false)]
        public DateTime? DunningDate3 { get; set; }

        /// <summary>
        /// Enforcement date
        /// </summary>
        /// <value>Enforcement date</value>
        [DataMember(Name = "enforcement_date", EmitDefaultValue = false)]
        public DateTime? EnforcementDate { get; set; }

        /// <summary>
        /// Exchange rate
        /// </summary>
        /// <value>Exchange rate</value>
        [DataMember(Name = "exchange_rate", EmitDefaultValue = false)]
        public decimal? ExchangeRate { get; set; }

        /// <summary>
        /// Has dunning block
        /// </summary>
        /// <value>Has dunning block</value>
        [DataMember(Name = "has_dunning_block", EmitDefaultValue = false)]
        public bool? HasDunningBlock { get; set; }

        /// <summary>
        /// Has interest block
        /// </summary>
        /// <value>Has interest block</value>
        [DataMember(Name = "has_interest_block", EmitDefaultValue = false)]
        public bool? HasInterestBlock { get; set; }

        /// <summary>
        /// IsCleared
        /// </summary>
        /// <value>IsCleared</value>
        [DataMember(Name = "is_cleared", EmitDefaultValue = false)]
        public bool? IsCleared { get; set; }

        /// <summary>
        /// Summated posting
        /// </summary>
        /// <value>Summated posting</value>
        [DataMember(Name = "is_condensed", EmitDefaultValue = false)]
        public bool? IsCondensed { get; set; }

        /// <summary>
        /// Kost cost center row ID
        /// </summary>
        /// <value>Kost cost center row ID</value>
        [DataMember(Name = "kost1_cost_center_id", EmitDefaultValue = false)]
        public string Kost1CostCenterId { get; set; }

        /// <summary>
        /// Kost cost center row ID
        /// </summary>
        /// <value>Kost cost center row ID</value>
        [DataMember(Name = "kost2_cost_center_id", EmitDefaultValue = false)]
        public string Kost2CostCenterId { get; set; }

        /// <summary>
        /// Kost quantity
        /// </summary>
        /// <value>Kost quantity</value>
        [DataMember(Name = "kost_quantity", EmitDefaultValue = false)]
        public decimal? KostQuantity { get; set; }

        /// <summary>
        /// Minor difference
        /// </summary>
        /// <value>Minor difference</value>
        [DataMember(Name = "minor_difference", EmitDefaultValue = false)]
        public string MinorDifference { get; set; }

        /// <summary>
        /// Open balance of item
        /// </summary>
        /// <value>Open balance of item</value>
        [DataMember(Name = "open_balance_of_item", EmitDefaultValue = false)]
        public decimal? OpenBalanceOfItem { get; set; }

        /// <summary>
        /// Open item indicator
        /// </summary>
        /// <value>Open item indicator</value>
        [DataMember(Name = "open_item_indicator", EmitDefaultValue = false)]
        public string OpenItemIndicator { get; set; }

        /// <summary>
        /// Open item number
        /// </summary>
        /// <value>Open item number</value>
        [DataMember(Name = "open_item_number", EmitDefaultValue = false)]
        public string OpenItemNumber { get; set; }

        /// <summary>
        /// Payment indicator
        /// </summary>
        /// <value>Payment indicator</value>
        [DataMember(Name = "payment_indicator", EmitDefaultValue = false)]
        public string PaymentIndicator { get; set; }

        /// <summary>
        /// Posting description
        /// </summary>
        /// <value>Posting description</value>
        [DataMember(Name = "posting_description", EmitDefaultValue = false)]
        public string PostingDescription { get; set; }

        /// <summary>
        /// Posting record number
        /// </summary>
        /// <value>Posting record number</value>
        [DataMember(Name = "posting_record_number", EmitDefaultValue = false)]
        public int? PostingRecordNumber { get; set; }

        /// <summary>
        /// Receivables type by id
        /// </summary>
        /// <value>Receivables type by id</value>
        [DataMember(Name = "receivables_type_id", EmitDefaultValue = false)]
        public string ReceivablesTypeId { get; set; }

        /// <summary>
        /// SEPA mandate reference
        /// </summary>
        /// <value>SEPA mandate reference</value>
        [DataMember(Name = "sepa_mandate_reference", EmitDefaultValue = false)]
        public string SepaMandateReference { get; set; }

        /// <summary>
        /// Tax rate
        /// </summary>
        /// <value>Tax rate</value>
        [DataMember(Name = "tax_rate", EmitDefaultValue = false)]
        public decimal? TaxRate { get; set; }

        /// <summary>
        /// Temporary dunning block
        /// </summary>
        /// <value>Temporary dunning block</value>
        [DataMember(Name = "temp_dunning_block", EmitDefaultValue = false)]
        public DateTime? TempDunningBlock { get; set; }

        /// <summary>
        /// Term of payment by id
        /// </summary>
        /// <value>Term of payment by id</value>
        [DataMember(Name = "term_of_payment_id", EmitDefaultValue = false)]
        public int? TermOfPaymentId { get; set; }

        /// <summary>
        /// Various address by row-ID
        /// </summary>
        /// <value>Various address by row-ID</value>
        [DataMember(Name = "various_address_id", EmitDefaultValue = false)]
        public string VariousAddressId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The text is for reading, not parsing. Each property goes on its own line ending in
            // "\n" on every platform. A null value prints as nothing after the colon, because
            // StringBuilder.Append adds nothing for a null object.
            var sb = new StringBuilder();
            sb.Append("class AccountsReceivable {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  AccountingSequenceId: ").Append(AccountingSequenceId).Append("\n");
            sb.Append("  AccountNumber: ").Append(AccountNumber).Append("\n");
            // Decimals are formatted with the current culture, so the same amount can print as
            // "1.5" or "1,5" depending on the thread's culture.
            sb.Append("  AmountDebit: ").Append(AmountDebit).Append("\n");
            sb.Append("  AmountCredit: ").Append(AmountCredit).Append("\n");
            sb.Append("  AmountEntered: ").Append(AmountEntered).Append("\n");
            sb.Append("  AssessmentYear: ").Append(AssessmentYear).Append("\n");
            // Dates print with the current culture's date and time pattern, time included, so the
            // output differs between machines.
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
            sb.Append("  DunningLevel: ").Append(DunningLevel).Append("\n");
            sb.Append("  DunningDate1: ").Append(DunningDate1).Append("\n");
            sb.Append("  DunningDate2: ").Append(DunningDate2).Append("\n");
            sb.Append("  DunningDate3: ").Append(DunningDate3).Append("\n");
            sb.Append("  EnforcementDate: ").Append(EnforcementDate).Append("\n");
            // Enums print their member name, such as "Creditnote", not the EnumMember value
            // "credit_note" used in JSON.
            sb.Append("  EvidenceType: ").Append(EvidenceType).Append("\n");
            sb.Append("  ExchangeRate: ").Append(ExchangeRate).Append("\n");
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
            // A new property must be appended here as well, or ToString omits a field that Equals
            // still compares.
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
            // Because the class carries [DataContract], Json.NET writes only the [DataMember]
            // properties, under their snake_case names such as "amount_debit". EmitDefaultValue =
            // false leaves out null properties. Zero, false and other non-null values are still
            // written, because the default of a nullable type is null. Enum properties are written
            // as their EnumMember strings through the StringEnumConverter on each enum type, for
            // example EvidenceType.Creditnote as "credit_note".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for null and for any object that is not an
            // AccountsReceivable, and the typed overload then returns false. An instance of a
            // derived type is accepted and compared on these fields only.
            return this.Equals(input as AccountsReceivable);
        }

        /// <summary>
        /// Returns true if AccountsReceivable instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsReceivable to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsReceivable input)
        {
            // Without this check, the first clause would dereference input and throw
            // NullReferenceException. A null argument counts as not equal.
            if (input == null)
                return false;

            // Each clause treats two nulls as equal and a null against a value as unequal. Strings
            // compare ordinally and case-sensitively, so "eur" and "EUR" differ. DateTime values
            // compare by ticks only, so two dates with the same ticks but a different Kind are
            // equal. Decimals compare by value, so 1.0 and 1.00 match. Evaluation stops at the
            // first field that differs.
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
                    this.DunningLevel == input.DunningLevel ||
                    (this.DunningLevel != null &&
                    this.DunningLevel.Equals(input.DunningLevel))
                ) && 
                (
                    this.DunningDate1 == input.DunningDate1 ||
                    (this.DunningDate1 != null &&
                    this.DunningDate1.Equals(input.DunningDate1))
                ) && 
                (
                    this.DunningDate2 == input.DunningDate2 ||
                    (this.DunningDate2 != null &&
                    this.DunningDate2.Equals(input.DunningDate2))
                ) && 
                (
                    this.DunningDate3 == input.DunningDate3 ||
                    (this.DunningDate3 != null &&
                    this.DunningDate3.Equals(input.DunningDate3))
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
            // With 48 fields, the product leaves the int range after a few steps. Without
            // unchecked, a build with checked arithmetic turned on would throw OverflowException
            // from GetHashCode instead of wrapping.
            unchecked // Overflow is fine, just wrap
            {
                // For example, with only Id set and its hash h, the result is 41*59 + h = 2419 +
                // h. With Id (h1) and AccountNumber (h2) set, it is (2419 + h1)*59 + h2, wrapped
                // to 32 bits.
                int hashCode = 41;
                // A null field is skipped, not mixed in as zero, so it leaves the running value
                // unchanged. Equal instances have the same fields null and the same values, so
                // they get the same hash. Unequal ones may collide, and Equals settles those. The
                // hash depends on every settable property, so changing a property after the
                // instance is added to a HashSet or used as a Dictionary key makes it unfindable
                // there.
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.AccountingSequenceId != null)
                    hashCode = hashCode * 59 + this.AccountingSequenceId.GetHashCode();
                if (this.AccountNumber != null)
                    hashCode = hashCode * 59 + this.AccountNumber.GetHashCode();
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
                if (this.CurrencyCode != null)
                    hashCode = hashCode * 59 + this.CurrencyCode.GetHashCode();
                if (this.Date != null)
                    hashCode = hashCode * 59 + this.Date.GetHashCode();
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
                if (this.DunningLevel != null)
                    hashCode = hashCode * 59 + this.DunningLevel.GetHashCode();
                if (this.DunningDate1 != null)
                    hashCode = hashCode * 59 + this.DunningDate1.GetHashCode();
                if (this.DunningDate2 != null)
                    hashCode = hashCode * 59 + this.DunningDate2.GetHashCode();
                if (this.DunningDate3 != null)
                    hashCode = hashCode * 59 + this.DunningDate3.GetHashCode();
                if (this.EnforcementDate != null)
                    hashCode = hashCode * 59 + this.EnforcementDate.GetHashCode();
                if (this.EvidenceType != null)
                    hashCode = hashCode * 59 + this.EvidenceType.GetHashCode();
                if (this.ExchangeRate != null)
                    hashCode = hashCode * 59 + this.ExchangeRate.GetHashCode();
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
                // A new property must be hashed here and compared in Equals. A property that is
                // hashed but not compared breaks the rule that equal instances have equal hashes.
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
            if (this.BusinessPartnerBankPosition > (int?)999)
            {
                // Validation only runs when the caller enumerates the result, and the checks run
                // in the order written. An unset position passes both bound checks, because a
                // lifted comparison with null is always false. Accepted positions are 1 to 999
                // inclusive, so 1000 yields this result and 0 yields the next one. A value can
                // fail at most one of the two checks.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for BusinessPartnerBankPosition, must be a value less than or equal to 999.", new [] { "BusinessPartnerBankPosition" });
            }

            // BusinessPartnerBankPosition (int?) minimum
            if (this.BusinessPartnerBankPosition < (int?)1)
            {
                // Zero and negative positions land here, for example 0 or -3.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for BusinessPartnerBankPosition, must be a value greater than or equal to 1.", new [] { "BusinessPartnerBankPosition" });
            }

            // CurrencyCode (string) maxLength
            if(this.CurrencyCode != null && this.CurrencyCode.Length > 3)
            {
                // Only codes of four or more characters yield a result, so a three-letter code
                // such as "EUR" passes, and so does null. The characters themselves are not
                // checked, so any three characters pass.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for CurrencyCode, length must be less than 3.", new [] { "CurrencyCode" });
            }

            // ExchangeRate (decimal?) maximum
            if (this.ExchangeRate > (decimal?)99999.999999)
            {
                // Accepted rates run from 0.000001 to 99999.999999 inclusive, so 99999.999999
                // passes and 100000 fails. A null rate passes both checks, since comparing a null
                // decimal? with > or < gives false.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for ExchangeRate, must be a value less than or equal to 99999.999999.", new [] { "ExchangeRate" });
            }

            // ExchangeRate (decimal?) minimum
            if (this.ExchangeRate < (decimal?)0.000001)
            {
                // This lower bound rejects zero and every negative rate, so a rate of 0 or -1.5
                // yields this result. The double literal becomes decimal with its six decimal
                // places intact, so 0.000001 itself passes and 0.0000009 fails.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for ExchangeRate, must be a value greater than or equal to 0.0000010.", new [] { "ExchangeRate" });
            }

            // A fully valid instance produces an empty sequence, not null. This is an explicit
            // interface implementation, so callers reach it through an IValidatableObject
            // reference, for example from Validator, and not through an AccountsReceivable
            // variable.
            yield break;
        }
    }

}
