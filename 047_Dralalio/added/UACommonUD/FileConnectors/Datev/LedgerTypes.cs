// Classes of the DATEV ledger XML schemas (Buchungsdatenservice, versions 5.0 and 6.0) that DataTypes.cs and
// Business_Transactions_XML60.cs refer to but do not contain, written after the public DATEV ledger schema
// for XmlSerializer in the style of the generated classes.
using System;
using System.Xml.Serialization;

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML50.Ledger
{
    /// <summary>Fields shared by the accounts receivable and payable ledger entries.</summary>
    [XmlType(Namespace = "http://xml.datev.de/bedi/tps/ledger/v050")]
    [XmlInclude(typeof(accountsReceivableLedger))]
    [XmlInclude(typeof(accountsPayableLedger))]
    public class base1 : @base
    {
        public string currencyCode { get; set; }

        public string invoiceId { get; set; }

        public string bookingText { get; set; }

        public string typeOfReceivable { get; set; }

        public string ownVatId { get; set; }

        public string shipFromCountry { get; set; }

        public string partyId { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime paidAt { get; set; }

        [XmlIgnore]
        public bool paidAtSpecified { get; set; }

        public string internalInvoiceId { get; set; }

        public string vatId { get; set; }

        public string shipToCountry { get; set; }

        public decimal exchangeRate { get; set; }

        [XmlIgnore]
        public bool exchangeRateSpecified { get; set; }

        public string bankCode { get; set; }

        public string bankAccount { get; set; }

        public string bankCountry { get; set; }

        public string iban { get; set; }

        public string swiftCode { get; set; }

        public string accountName { get; set; }

        public short paymentConditionsId { get; set; }

        [XmlIgnore]
        public bool paymentConditionsIdSpecified { get; set; }

        public bool paymentOrder { get; set; }

        [XmlIgnore]
        public bool paymentOrderSpecified { get; set; }

        public decimal discountPercentage { get; set; }

        [XmlIgnore]
        public bool discountPercentageSpecified { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime discountPaymentDate { get; set; }

        [XmlIgnore]
        public bool discountPaymentDateSpecified { get; set; }

        public decimal discountAmount2 { get; set; }

        [XmlIgnore]
        public bool discountAmount2Specified { get; set; }

        public decimal discountPercentage2 { get; set; }

        [XmlIgnore]
        public bool discountPercentage2Specified { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime discountPaymentDate2 { get; set; }

        [XmlIgnore]
        public bool discountPaymentDate2Specified { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime dueDate { get; set; }

        [XmlIgnore]
        public bool dueDateSpecified { get; set; }

        public uint bpAccountNo { get; set; }

        [XmlIgnore]
        public bool bpAccountNoSpecified { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime deliveryDate { get; set; }

        [XmlIgnore]
        public bool deliveryDateSpecified { get; set; }

        public string orderId { get; set; }

    }

    /// <summary>An entry of the accounts payable ledger (incoming invoice of a supplier).</summary>
    [XmlType(Namespace = "http://xml.datev.de/bedi/tps/ledger/v050")]
    public class accountsPayableLedger : base1
    {
        public string supplierName { get; set; }

        public string supplierCity { get; set; }
    }

}

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML60.Ledger
{
    /// <summary>An entry of the accounts payable ledger (incoming invoice of a supplier).</summary>
    [XmlType(Namespace = "http://xml.datev.de/bedi/tps/ledger/v060")]
    public class accountsPayableLedger : base1
    {
        public string supplierName { get; set; }

        public string supplierCity { get; set; }
    }

}
