/*
 * Defines the serialized shape of an invoice line, with JSON-style member names set through
 * DataContract attributes, plus two derived types that add server-side fields.
 * InvoicePositionDataViewModelInfo copies a line into itself, ties it to a document UID and holds
 * annotations, from which it computes its own AnnoExist. InvoicePositionDataViewModelInfos bundles
 * an array of such infos with an error. LineVATInfo keeps a VAT code and a rate stored as text,
 * and formats them for display.
 */
using System;
using System.Runtime.Serialization;

namespace UAManagement.Fibu { 
public class InvoicePositionDataViewModelInfos : InvoicePositionDataViewModel, IManageInfo
{
    public InvoicePositionDataViewModelInfo[] Results { get; set; }
    public CManageError Error { get; set; }
}

public class InvoicePositionDataViewModelInfo : InvoicePositionDataViewModel, IManageInfo
{
    public InvoicePositionDataViewModelInfo()
    {

    }

    /// <summary>
    /// Copies every data member of item except UID and AnnoExist. UID is taken from DocId instead
    /// of item.UID.
    /// </summary>
    public InvoicePositionDataViewModelInfo(string DocId, InvoicePositionDataViewModel item)
    {
        this.ID = item.ID;
        this.UID = DocId;
        this.InvoicedItemVATInfo = item.InvoicedItemVATInfo;
        this.InvoicedQuantity = item.InvoicedQuantity;
        this.InvoicedQuantityUnitOfMeasureCode = item.InvoicedQuantityUnitOfMeasureCode;
        this.InvoiceLineBuyerAccountingReference = item.InvoiceLineBuyerAccountingReference;
        this.InvoiceLineIdentifier = item.InvoiceLineIdentifier;
        this.InvoiceLineNetAmount = item.InvoiceLineNetAmount;
        this.ItemBuyersIdentifier = item.ItemBuyersIdentifier;
        this.ItemDescription = item.ItemDescription;
        this.ItemName = item.ItemName;
        this.ItemNetPreis = item.ItemNetPreis;
        this.ItemSellersIdentifier = item.ItemSellersIdentifier;
        this.ReferencedPurchaseOrderLineReference = item.ReferencedPurchaseOrderLineReference;
        
    }

    /// <summary>
    /// This property hides the base AnnoExist. Code holding the derived type gets true only when
    /// Annotations has at least one entry. Code holding the base type sees the base's stored flag,
    /// which the copy constructor leaves false.
    /// </summary>
    public bool AnnoExist
    {
        get { return Annotations != null && Annotations.Length > 0; }
    }

    public CManageError Error
    {
        get;
        set;
    }

    public SysXRechAnnoInfo[] Annotations
    {
        get;
        set;
    }
    
    public string SYSBUSPLIT_ID
    {
        get;
        set;
    }
}

[DataContract]
public class InvoicePositionDataViewModel
{
    [DataMember(Name = "id")]
    public string ID { get; set; }

    [DataMember(Name = "docUID")]
    public string UID { get; set; }

    [DataMember(Name = "hasNotes", EmitDefaultValue = true)]
    public bool AnnoExist { get; set; }

    [DataMember(Name = "posId")]
    public string InvoiceLineIdentifier { get; set; }

    [DataMember(Name = "sellersIdentifier")]
    public string ItemSellersIdentifier { get; set; }

    [DataMember(Name = "name")]
    public string ItemName { get; set; }

    [DataMember(Name = "quantity")]
    public string InvoicedQuantity { get; set; }

    [DataMember(Name = "unitCode")]
    public string InvoicedQuantityUnitOfMeasureCode { get; set; }

    [DataMember(Name = "netPrice")]
    public double ItemNetPreis { get; set; }

    [DataMember(Name = "netAmount")]
    public double InvoiceLineNetAmount { get; set; }

    [DataMember(Name = "vatInfo")]
    public LineVATInfo InvoicedItemVATInfo { get; set; }

    [DataMember(Name = "description")]
    public string ItemDescription { get; set; }

    [DataMember(Name = "buyerAccountingReference")]
    public string InvoiceLineBuyerAccountingReference { get; set; }

    [DataMember(Name = "referencedPurchaseOrderLine")]
    public string ReferencedPurchaseOrderLineReference { get; set; }

    [DataMember(Name = "buyersIdentifier")]
    public string ItemBuyersIdentifier { get; set; }
}



[DataContract]
public class LineVATInfo
{
    [DataMember(Name = "vatCode")]
    public string VATCode { get; set; }

    [DataMember(Name = "vatRate")]
    public string VATPercent { get; set; }

    public override string ToString()
    {
        double nPerc;
        // Dots become commas before parsing with the current culture, and the result is formatted
        // with two decimals in that culture. For example, under a culture with a comma decimal
        // separator, rate "19.00" and code "S" give "19,00 (S)". If parsing fails, nPerc stays 0
        // and the output is "0,00 (S)" in that culture.
        double.TryParse(VATPercent.Replace(".", ","), out nPerc);
        return nPerc.ToString("F02") + " (" + VATCode + ")";
    }
}



}
