// Missing xsd-generated classes: src/ZUGFeRD.cs holds part of
// the classes generated from the ZUGFeRD 1.0 (UN/CEFACT cross-industry invoice) schema, in the
// global namespace; the types it names for its fields are written here. The unqualified data types
// (udt) carry their text value and the attributes of the schema; the trade aggregates carry no elements,
// since no code reads or fills them (nothing in the project uses the classes of ZUGFeRD.cs yet).
using System;
using System.Xml.Serialization;

internal static class ZUGFeRDNs
{
    public const string Udt = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:15";
    public const string Ram = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12";
}

/// <summary>Amount with its currency code (e.g. EUR).</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Udt)]
public class AmountType
{
    [XmlAttribute(DataType = "token")]
    public string currencyID { get; set; }

    [XmlText]
    public decimal Value { get; set; }
}

/// <summary>Identifier with the scheme it belongs to.</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Udt)]
public class IDType
{
    [XmlAttribute(DataType = "token")]
    public string schemeID { get; set; }

    [XmlText(DataType = "token")]
    public string Value { get; set; }
}

/// <summary>Date/time, written as a string in the format given by its format code (e.g. 102 = yyyyMMdd).</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Udt)]
public class DateTimeType
{
    public DateTimeTypeDateTimeString DateTimeString { get; set; }
}

[Serializable]
[XmlType(AnonymousType = true, Namespace = ZUGFeRDNs.Udt)]
public class DateTimeTypeDateTimeString
{
    [XmlAttribute]
    public string format { get; set; }

    [XmlText]
    public string Value { get; set; }
}

/// <summary>Free text with an optional language.</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Udt)]
public class TextType
{
    [XmlAttribute(DataType = "token")]
    public string languageID { get; set; }

    [XmlText]
    public string Value { get; set; }
}

/// <summary>Document type code (e.g. 380 = invoice).</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Udt)]
public class DocumentCodeType
{
    [XmlText(DataType = "token")]
    public string Value { get; set; }
}

/// <summary>Percentage.</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Udt)]
public class PercentType
{
    [XmlText]
    public decimal Value { get; set; }
}

/// <summary>Measure with its unit code.</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Udt)]
public class MeasureType
{
    [XmlAttribute(DataType = "token")]
    public string unitCode { get; set; }

    [XmlText]
    public decimal Value { get; set; }
}

/// <summary>Yes/no flag.</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Udt)]
public class IndicatorType
{
    public bool Indicator { get; set; }
}

/// <summary>Note of a document: its text lines.</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Ram)]
public class NoteType
{
    [XmlElement("Content")]
    public TextType[] Content { get; set; }
}

/// <summary>Period from/to.</summary>
[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Ram)]
public class SpecifiedPeriodType
{
    public DateTimeType StartDateTime { get; set; }

    public DateTimeType EndDateTime { get; set; }
}

// The trade aggregates below are named by SupplyChainTradeTransactionType; no code reads or fills
// their content, so they carry no elements.

[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Ram)]
public class SupplyChainTradeAgreementType
{
}

[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Ram)]
public class SupplyChainTradeDeliveryType
{
}

[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Ram)]
public class SupplyChainTradeSettlementType
{
}

[Serializable]
[XmlType(Namespace = ZUGFeRDNs.Ram)]
public class SupplyChainTradeLineItemType
{
}
