// Added for the build: the core booking data of an e-invoice (XRechnung/ZUGFeRD header), base of
// SysXRechPositionHeaderInfo and filled by the XRechnung extractor; not in the snapshot. Names and
// types are those its callers read and write (SysXRechPositionHeader.cs, XRechnungIdxExtractorBase).
using System;

namespace UAManagement.Fibu
{
    [Serializable]
    public class CoreBookingDataViewModel
    {
        public string InvoiceTypeCode { get; set; }
        public string BuyerReference { get; set; }
        public string InvoiceNumber { get; set; }
        public string PrecedingInvoiceReference { get; set; }
        public DateTime InvoiceIssueDate { get; set; }
        public string InvoiceCurrencyCode { get; set; }
        public string PurchaseOrderReference { get; set; }
        public DateTime PaymentDueDate { get; set; }
        public string SellerName { get; set; }
        public string BuyerName { get; set; }
        public decimal SumNetAmountAllLines { get; set; }
        public decimal Sum_of_allowances_on_document_level { get; set; }
        public decimal Sum_of_charges_on_document_level { get; set; }
        public decimal TotalAmountWithoutVAT { get; set; }
        public decimal Invoice_total_VAT_amount { get; set; }
        public decimal Invoice_total_VAT_amount_in_accounting_currency { get; set; }
        public decimal TotalAmountWithVAT { get; set; }
        public decimal Paid_amount { get; set; }
        public decimal Rounding_amount { get; set; }
        public decimal AmountDueForPayment { get; set; }
        public bool HasThirdPartyPayment { get; set; }
        public string SellerVATIdentifier { get; set; }
        public string SellerTaxRegistrationIdentifier { get; set; }
        public DateTime? ActualDeliveryDate { get; set; }
    }
}
