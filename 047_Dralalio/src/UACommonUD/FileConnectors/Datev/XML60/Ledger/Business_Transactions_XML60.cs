namespace Dralalio.UACommonUD.FileConnectors.Datev.XML60.Ledger {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.datev.de/bedi/tps/ledger/v060")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(base1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(cashLedger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accountsReceivableLedger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accountsPayableLedger))]
    public class @base {
        private static System.Globalization.CultureInfo _enCultureInfo = System.Globalization.CultureInfo.GetCultureInfo("en");

        private System.DateTime dateField;
        
        private string amountField;

        private decimal discountAmountField;
        
        private bool discountAmountFieldSpecified;
        
        private uint accountNoField;
        
        private bool accountNoFieldSpecified;
        
        private ushort buCodeField;
        
        private bool buCodeFieldSpecified;
        
        private decimal costAmountField;
        
        private bool costAmountFieldSpecified;
        
        private string costCategoryIdField;
        
        private string costCategoryId2Field;
        
        private decimal taxField;
        
        private bool taxFieldSpecified;
        
        private string informationField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }

        public string amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }

        public decimal discountAmount {
            get {
                return this.discountAmountField;
            }
            set {
                this.discountAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountAmountSpecified {
            get {
                return this.discountAmountFieldSpecified;
            }
            set {
                this.discountAmountFieldSpecified = value;
            }
        }
        
        public uint accountNo {
            get {
                return this.accountNoField;
            }
            set {
                this.accountNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool accountNoSpecified {
            get {
                return this.accountNoFieldSpecified;
            }
            set {
                this.accountNoFieldSpecified = value;
            }
        }
        
        public ushort buCode {
            get {
                return this.buCodeField;
            }
            set {
                this.buCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool buCodeSpecified {
            get {
                return this.buCodeFieldSpecified;
            }
            set {
                this.buCodeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public decimal costAmountInternal {
            get { return costAmountField; }
            set { costAmountField = value; }
            }
            
        public string costAmount {
            get {
                return this.costAmountField.ToString("F04", _enCultureInfo);
            }
            set {
                decimal result;
                if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, _enCultureInfo, out result))
                    costAmountField = result;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool costAmountSpecified {
            get {
                return this.costAmountFieldSpecified;
            }
            set {
                this.costAmountFieldSpecified = value;
            }
        }
        
        public string costCategoryId {
            get {
                return this.costCategoryIdField;
            }
            set {
                this.costCategoryIdField = value;
            }
        }
        
        public string costCategoryId2 {
            get {
                return this.costCategoryId2Field;
            }
            set {
                this.costCategoryId2Field = value;
            }
        }
        
        public string tax {
            get {
                return this.taxField.ToString("F2", _enCultureInfo);
            }
            set {
                decimal result;
                if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, _enCultureInfo, out result))
                    taxField = result;
                }
            }
            
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal taxInternal
        {
            get { return taxField; }
            set { taxField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool taxSpecified {
            get {
                return this.taxFieldSpecified;
            }
            set {
                this.taxFieldSpecified = value;
            }
        }
        
        public string information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
            }
        }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.datev.de/bedi/tps/ledger/v060")]
        public class cashLedger : @base {
            
            private string currencyCodeField;
            
            private string invoiceIdField;
            
            private string bookingTextField;
            
            public cashLedger() {
                this.currencyCodeField = "EUR";
            }
            
            public string currencyCode {
                get {
                    return this.currencyCodeField;
                    }
                    set {
                        this.currencyCodeField = value;
                        }
                    }
                    
            public string invoiceId {
                get {
                    return this.invoiceIdField;
                    }
                    set {
                        this.invoiceIdField = value;
                        }
                    }
                    
            public string bookingText {
                get {
                    return this.bookingTextField;
                    }
                    set {
                        this.bookingTextField = value;
                        }
                    }
                    }
                    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.datev.de/bedi/tps/ledger/v060")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accountsReceivableLedger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accountsPayableLedger))]
    public class base1 : @base {
        private string currencyCodeField;

        private string invoiceIdField;

        private string bookingTextField;

        private string typeOfReceivableField;

        private string ownVatIdField;

        private string shipFromCountryField;

        private string partyIdField;

        private System.DateTime paidAtField;

        private bool paidAtFieldSpecified;

        private string internalInvoiceIdField;

        private string vatIdField;

        private string shipToCountryField;

        private decimal exchangeRateField;

        private bool exchangeRateFieldSpecified;

        private string bankCodeField;

        private string bankAccountField;

        private string bankCountryField;

        private string ibanField;

        private string swiftCodeField;

        private string accountNameField;

        private short paymentConditionsIdField;

        private bool paymentConditionsIdFieldSpecified;

        private bool paymentOrderField;

        private bool paymentOrderFieldSpecified;

        private decimal discountPercentageField;

        private bool discountPercentageFieldSpecified;

        private System.DateTime discountPaymentDateField;

        private bool discountPaymentDateFieldSpecified;

        private decimal discountAmount2Field;

        private bool discountAmount2FieldSpecified;

        private decimal discountPercentage2Field;

        private bool discountPercentage2FieldSpecified;

        private System.DateTime discountPaymentDate2Field;

        private bool discountPaymentDate2FieldSpecified;

        private System.DateTime dueDateField;

        private bool dueDateFieldSpecified;

        private uint bpAccountNoField;

        private bool bpAccountNoFieldSpecified;

        private System.DateTime deliveryDateField;

        private bool deliveryDateFieldSpecified;

        private string orderIdField;

        public string currencyCode {
            get {
                return this.currencyCodeField;
            }
            set {
                this.currencyCodeField = value;
            }
        }

        public string invoiceId {
            get {
                return this.invoiceIdField;
            }
            set {
                this.invoiceIdField = value;
            }
        }

        public string bookingText {
            get {
                return this.bookingTextField;
            }
            set {
                this.bookingTextField = value;
            }
        }

        public string typeOfReceivable {
            get {
                return this.typeOfReceivableField;
            }
            set {
                this.typeOfReceivableField = value;
            }
        }

        public string ownVatId {
            get {
                return this.ownVatIdField;
            }
            set {
                this.ownVatIdField = value;
            }
        }

        public string shipFromCountry {
            get {
                return this.shipFromCountryField;
            }
            set {
                this.shipFromCountryField = value;
            }
        }

        public string partyId {
            get {
                return this.partyIdField;
            }
            set {
                this.partyIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime paidAt {
            get {
                return this.paidAtField;
            }
            set {
                this.paidAtField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paidAtSpecified {
            get {
                return this.paidAtFieldSpecified;
            }
            set {
                this.paidAtFieldSpecified = value;
            }
        }

        public string internalInvoiceId {
            get {
                return this.internalInvoiceIdField;
            }
            set {
                this.internalInvoiceIdField = value;
            }
        }

        public string vatId {
            get {
                return this.vatIdField;
            }
            set {
                this.vatIdField = value;
            }
        }

        public string shipToCountry {
            get {
                return this.shipToCountryField;
            }
            set {
                this.shipToCountryField = value;
            }
        }

        public decimal exchangeRate {
            get {
                return this.exchangeRateField;
            }
            set {
                this.exchangeRateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool exchangeRateSpecified {
            get {
                return this.exchangeRateFieldSpecified;
            }
            set {
                this.exchangeRateFieldSpecified = value;
            }
        }

        public string bankCode {
            get {
                return this.bankCodeField;
            }
            set {
                this.bankCodeField = value;
            }
        }

        public string bankAccount {
            get {
                return this.bankAccountField;
            }
            set {
                this.bankAccountField = value;
            }
        }

        public string bankCountry {
            get {
                return this.bankCountryField;
            }
            set {
                this.bankCountryField = value;
            }
        }

        public string iban {
            get {
                return this.ibanField;
            }
            set {
                this.ibanField = value;
            }
        }

        public string swiftCode {
            get {
                return this.swiftCodeField;
            }
            set {
                this.swiftCodeField = value;
            }
        }

        public string accountName {
            get {
                return this.accountNameField;
            }
            set {
                this.accountNameField = value;
            }
        }

        public short paymentConditionsId {
            get {
                return this.paymentConditionsIdField;
            }
            set {
                this.paymentConditionsIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentConditionsIdSpecified {
            get {
                return this.paymentConditionsIdFieldSpecified;
            }
            set {
                this.paymentConditionsIdFieldSpecified = value;
            }
        }

        public bool paymentOrder {
            get {
                return this.paymentOrderField;
            }
            set {
                this.paymentOrderField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentOrderSpecified {
            get {
                return this.paymentOrderFieldSpecified;
            }
            set {
                this.paymentOrderFieldSpecified = value;
            }
        }

        public decimal discountPercentage {
            get {
                return this.discountPercentageField;
            }
            set {
                this.discountPercentageField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountPercentageSpecified {
            get {
                return this.discountPercentageFieldSpecified;
            }
            set {
                this.discountPercentageFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime discountPaymentDate {
            get {
                return this.discountPaymentDateField;
            }
            set {
                this.discountPaymentDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountPaymentDateSpecified {
            get {
                return this.discountPaymentDateFieldSpecified;
            }
            set {
                this.discountPaymentDateFieldSpecified = value;
            }
        }

        public decimal discountAmount2 {
            get {
                return this.discountAmount2Field;
            }
            set {
                this.discountAmount2Field = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountAmount2Specified {
            get {
                return this.discountAmount2FieldSpecified;
            }
            set {
                this.discountAmount2FieldSpecified = value;
            }
        }

        public decimal discountPercentage2 {
            get {
                return this.discountPercentage2Field;
            }
            set {
                this.discountPercentage2Field = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountPercentage2Specified {
            get {
                return this.discountPercentage2FieldSpecified;
            }
            set {
                this.discountPercentage2FieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime discountPaymentDate2 {
            get {
                return this.discountPaymentDate2Field;
            }
            set {
                this.discountPaymentDate2Field = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountPaymentDate2Specified {
            get {
                return this.discountPaymentDate2FieldSpecified;
            }
            set {
                this.discountPaymentDate2FieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime dueDate {
            get {
                return this.dueDateField;
            }
            set {
                this.dueDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dueDateSpecified {
            get {
                return this.dueDateFieldSpecified;
            }
            set {
                this.dueDateFieldSpecified = value;
            }
        }

        public uint bpAccountNo {
            get {
                return this.bpAccountNoField;
            }
            set {
                this.bpAccountNoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bpAccountNoSpecified {
            get {
                return this.bpAccountNoFieldSpecified;
            }
            set {
                this.bpAccountNoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime deliveryDate {
            get {
                return this.deliveryDateField;
            }
            set {
                this.deliveryDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deliveryDateSpecified {
            get {
                return this.deliveryDateFieldSpecified;
            }
            set {
                this.deliveryDateFieldSpecified = value;
            }
        }

        public string orderId {
            get {
                return this.orderIdField;
            }
            set {
                this.orderIdField = value;
            }
        }
    }
}

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML60.Ledger {
    using System;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.datev.de/bedi/tps/ledger/v060")]
    public class accountsReceivableLedger : base1 {
        
        private string customerNameField;
        
        private string customerCityField;
        
        public string customerName {
            get {
                return this.customerNameField;
            }
            set {
                this.customerNameField = value;
            }
        }
        
        public string customerCity {
            get {
                return this.customerCityField;
            }
            set {
                this.customerCityField = value;
            }
        }
    }
}
