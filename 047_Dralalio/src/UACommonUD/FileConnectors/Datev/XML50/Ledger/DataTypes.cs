using System;
using System.Xml.Serialization;

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML50.Ledger
{
    // Dieser Quellcode wurde automatisch generiert von xsd, Version=4.8.3928.0.


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xml.datev.de/bedi/tps/ledger/v050")]
    [System.Xml.Serialization.XmlInclude(typeof(cashLedger))]
    [System.Xml.Serialization.XmlInclude(typeof(base1))]
    [System.Xml.Serialization.XmlInclude(typeof(accountsReceivableLedger))]
    [System.Xml.Serialization.XmlInclude(typeof(accountsPayableLedger))]
    public class @base
    {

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

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        public string amount
        {
            get
            {
                return this.amountField;
            }
            set
            {
                this.amountField = value;
            }
        }

        public decimal discountAmount
        {
            get
            {
                return this.discountAmountField;
            }
            set
            {
                this.discountAmountField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountAmountSpecified
        {
            get
            {
                return this.discountAmountFieldSpecified;
            }
            set
            {
                this.discountAmountFieldSpecified = value;
            }
        }

        public uint accountNo
        {
            get
            {
                return this.accountNoField;
            }
            set
            {
                this.accountNoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool accountNoSpecified
        {
            get
            {
                return this.accountNoFieldSpecified;
            }
            set
            {
                this.accountNoFieldSpecified = value;
            }
        }

        public ushort buCode
        {
            get
            {
                return this.buCodeField;
            }
            set
            {
                this.buCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool buCodeSpecified
        {
            get
            {
                return this.buCodeFieldSpecified;
            }
            set
            {
                this.buCodeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal costAmountInternal
        {
            get
            {
                return this.costAmountField;
            }
            set
            {
                this.costAmountField = value;
            }
        }

        public string costAmount
        {
            get
            {
                // NumberDecimalSeparator richtig setzen, ansonsten wird als Dezimaltrennzeichen
                // standardmäßig der User-NumberDecimalSeperator verwendet und das kann ein Dezimalkomma sein, gemäß "de-DE"-Kultur.
                return this.costAmountField.ToString("F04", _enCultureInfo);
            }
            set
            {
                decimal lDecimalTemp;
                lDecimalTemp = default(decimal);

                if (Decimal.TryParse(value, System.Globalization.NumberStyles.Number, _enCultureInfo, out lDecimalTemp))
                    this.costAmountField = lDecimalTemp;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool costAmountSpecified
        {
            get
            {
                return this.costAmountFieldSpecified;
            }
            set
            {
                this.costAmountFieldSpecified = value;
            }
        }

        public string costCategoryId
        {
            get
            {
                return this.costCategoryIdField;
            }
            set
            {
                this.costCategoryIdField = value;
            }
        }

        public string costCategoryId2
        {
            get
            {
                return this.costCategoryId2Field;
            }
            set
            {
                this.costCategoryId2Field = value;
            }
        }

        public string tax
        {
            get
            {
                return this.taxField.ToString("F2", _enCultureInfo);
            }
            set
            {
                decimal lDecimalTemp;
                lDecimalTemp = default(decimal);

                if (Decimal.TryParse(value, System.Globalization.NumberStyles.Number, _enCultureInfo, out lDecimalTemp))
                    this.taxField = lDecimalTemp;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal taxInternal
        {
            get
            {
                return this.taxField;
            }
            set
            {
                this.taxField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool taxSpecified
        {
            get
            {
                return this.taxFieldSpecified;
            }
            set
            {
                this.taxFieldSpecified = value;
            }
        }

        public string information
        {
            get
            {
                return this.informationField;
            }
            set
            {
                this.informationField = value;
            }
        }


        private static System.Globalization.CultureInfo _enCultureInfo = System.Globalization.CultureInfo.GetCultureInfo("en");
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xml.datev.de/bedi/tps/ledger/v050")]
    public class cashLedger : @base
    {

        private string currencyCodeField;

        private string invoiceIdField;

        private string bookingTextField;

        public cashLedger()
        {
            this.currencyCodeField = "EUR";
        }

        public string currencyCode
        {
            get
            {
                return this.currencyCodeField;
            }
            set
            {
                this.currencyCodeField = value;
            }
        }

        public string invoiceId
        {
            get
            {
                return this.invoiceIdField;
            }
            set
            {
                this.invoiceIdField = value;
            }
        }

        public string bookingText
        {
            get
            {
                return this.bookingTextField;
            }
            set
            {
                this.bookingTextField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xml.datev.de/bedi/tps/ledger/v050")]
    public class accountsReceivableLedger : base1
    {

        private string customerNameField;

        private string customerCityField;

        public string customerName
        {
            get
            {
                return this.customerNameField;
            }
            set
            {
                this.customerNameField = value;
            }
        }

        public string customerCity
        {
            get
            {
                return this.customerCityField;
            }
            set
            {
                this.customerCityField = value;
            }
        }
    }

}
