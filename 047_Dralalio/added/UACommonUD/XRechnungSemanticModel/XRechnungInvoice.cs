// Classes of the XRechnung semantic model (KoSIT xrechnung-1 "xr" format: the root invoice, its element
// groups and the value types) that XRechnungSemanticModel.cs refers to but does not contain; written after the
// public XRechnung semantic data model for XmlSerializer (properties named like the xr elements).
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Dralalio.UACommonUD.XRechnungSemanticModel
{
    /// <summary>A value of the model ("text"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class text
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("identifier"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class identifier
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string scheme_identifier { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string scheme_version_identifier { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("code"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class code
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string code_list_identifier { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("date"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class date
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string format { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("document_reference"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class document_reference
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string scheme_identifier { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("amount"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class amount
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string currency_identifier { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("percentage"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class percentage
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("quantity"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class quantity
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string unit_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("unit_price_amount"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class unit_price_amount
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>A value of the model ("binary_object"); the value is the element text.</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class binary_object
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string mime_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified)]
        public string filename { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class BUYER_POSTAL_ADDRESSType
    {
        public text Buyer_address_line_1 { get; set; }

        public text Buyer_address_line_2 { get; set; }

        public text Buyer_address_line_3 { get; set; }

        public text Buyer_city { get; set; }

        public text Buyer_post_code { get; set; }

        public text Buyer_country_subdivision { get; set; }

        public code Buyer_country_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class BUYER_CONTACTType
    {
        public text Buyer_contact_point { get; set; }

        public text Buyer_contact_telephone_number { get; set; }

        public text Buyer_contact_email_address { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class PAYEEType
    {
        public text Payee_name { get; set; }

        public identifier Payee_identifier { get; set; }

        public identifier Payee_legal_registration_identifier { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class SELLER_TAX_REPRESENTATIVE_POSTAL_ADDRESSType
    {
        public text Tax_representative_address_line_1 { get; set; }

        public text Tax_representative_address_line_2 { get; set; }

        public text Tax_representative_address_line_3 { get; set; }

        public text Tax_representative_city { get; set; }

        public text Tax_representative_post_code { get; set; }

        public text Tax_representative_country_subdivision { get; set; }

        public code Tax_representative_country_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class SELLER_TAX_REPRESENTATIVE_PARTYType
    {
        public text Seller_tax_representative_name { get; set; }

        public identifier Seller_tax_representative_VAT_identifier { get; set; }

        public SELLER_TAX_REPRESENTATIVE_POSTAL_ADDRESSType SELLER_TAX_REPRESENTATIVE_POSTAL_ADDRESS { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class INVOICING_PERIODType
    {
        public date Invoicing_period_start_date { get; set; }

        public date Invoicing_period_end_date { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class DELIVER_TO_ADDRESSType
    {
        public text Deliver_to_address_line_1 { get; set; }

        public text Deliver_to_address_line_2 { get; set; }

        public text Deliver_to_address_line_3 { get; set; }

        public text Deliver_to_city { get; set; }

        public text Deliver_to_post_code { get; set; }

        public text Deliver_to_country_subdivision { get; set; }

        public code Deliver_to_country_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class DELIVERY_INFORMATIONType
    {
        public text Deliver_to_party_name { get; set; }

        public identifier Deliver_to_location_identifier { get; set; }

        public date Actual_delivery_date { get; set; }

        public INVOICING_PERIODType INVOICING_PERIOD { get; set; }

        public DELIVER_TO_ADDRESSType DELIVER_TO_ADDRESS { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class CREDIT_TRANSFERType
    {
        public identifier Payment_account_identifier { get; set; }

        public text Payment_account_name { get; set; }

        public identifier Payment_service_provider_identifier { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class PAYMENT_CARD_INFORMATIONType
    {
        public text Payment_card_primary_account_number { get; set; }

        public text Payment_card_holder_name { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class DIRECT_DEBITType
    {
        public identifier Mandate_reference_identifier { get; set; }

        public identifier Bank_assigned_creditor_identifier { get; set; }

        public identifier Debited_account_identifier { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class PAYMENT_INSTRUCTIONSType
    {
        public code Payment_means_type_code { get; set; }

        public text Payment_means_text { get; set; }

        public text Remittance_information { get; set; }

        [XmlElement("CREDIT_TRANSFER")]
        public CREDIT_TRANSFERType[] CREDIT_TRANSFER { get; set; }

        public PAYMENT_CARD_INFORMATIONType PAYMENT_CARD_INFORMATION { get; set; }

        public DIRECT_DEBITType DIRECT_DEBIT { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class DOCUMENT_LEVEL_ALLOWANCESType
    {
        public amount Document_level_allowance_amount { get; set; }

        public amount Document_level_allowance_base_amount { get; set; }

        public percentage Document_level_allowance_percentage { get; set; }

        public code Document_level_allowance_VAT_category_code { get; set; }

        public percentage Document_level_allowance_VAT_rate { get; set; }

        public text Document_level_allowance_reason { get; set; }

        public code Document_level_allowance_reason_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class DOCUMENT_LEVEL_CHARGESType
    {
        public amount Document_level_charge_amount { get; set; }

        public amount Document_level_charge_base_amount { get; set; }

        public percentage Document_level_charge_percentage { get; set; }

        public code Document_level_charge_VAT_category_code { get; set; }

        public percentage Document_level_charge_VAT_rate { get; set; }

        public text Document_level_charge_reason { get; set; }

        public code Document_level_charge_reason_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class DOCUMENT_TOTALSType
    {
        public amount Sum_of_Invoice_line_net_amount { get; set; }

        public amount Sum_of_allowances_on_document_level { get; set; }

        public amount Sum_of_charges_on_document_level { get; set; }

        public amount Invoice_total_amount_without_VAT { get; set; }

        public amount Invoice_total_VAT_amount { get; set; }

        public amount Invoice_total_VAT_amount_in_accounting_currency { get; set; }

        public amount Invoice_total_amount_with_VAT { get; set; }

        public amount Paid_amount { get; set; }

        public amount Rounding_amount { get; set; }

        public amount Amount_due_for_payment { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class VAT_BREAKDOWNType
    {
        public amount VAT_category_taxable_amount { get; set; }

        public amount VAT_category_tax_amount { get; set; }

        public code VAT_category_code { get; set; }

        public percentage VAT_category_rate { get; set; }

        public text VAT_exemption_reason_text { get; set; }

        public code VAT_exemption_reason_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class ADDITIONAL_SUPPORTING_DOCUMENTSType
    {
        public document_reference Supporting_document_reference { get; set; }

        public text Supporting_document_description { get; set; }

        public text External_document_location { get; set; }

        public binary_object Attached_document { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class INVOICE_LINE_PERIODType
    {
        public date Invoice_line_period_start_date { get; set; }

        public date Invoice_line_period_end_date { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class INVOICE_LINE_ALLOWANCESType
    {
        public amount Invoice_line_allowance_amount { get; set; }

        public amount Invoice_line_allowance_base_amount { get; set; }

        public percentage Invoice_line_allowance_percentage { get; set; }

        public text Invoice_line_allowance_reason { get; set; }

        public code Invoice_line_allowance_reason_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class INVOICE_LINE_CHARGESType
    {
        public amount Invoice_line_charge_amount { get; set; }

        public amount Invoice_line_charge_base_amount { get; set; }

        public percentage Invoice_line_charge_percentage { get; set; }

        public text Invoice_line_charge_reason { get; set; }

        public code Invoice_line_charge_reason_code { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class PRICE_DETAILSType
    {
        public unit_price_amount Item_net_price { get; set; }

        public unit_price_amount Item_price_discount { get; set; }

        public unit_price_amount Item_gross_price { get; set; }

        public quantity Item_price_base_quantity { get; set; }

        public code Item_price_base_quantity_unit_of_measure { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class LINE_VAT_INFORMATIONType
    {
        public code Invoiced_item_VAT_category_code { get; set; }

        public percentage Invoiced_item_VAT_rate { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class ITEM_ATTRIBUTESType
    {
        public text Item_attribute_name { get; set; }

        public text Item_attribute_value { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class ITEM_INFORMATIONType
    {
        public text Item_name { get; set; }

        public text Item_description { get; set; }

        public identifier Item_Sellers_identifier { get; set; }

        public identifier Item_Buyers_identifier { get; set; }

        public identifier Item_standard_identifier { get; set; }

        public identifier Item_classification_identifier { get; set; }

        public code Item_country_of_origin { get; set; }

        [XmlElement("ITEM_ATTRIBUTES")]
        public ITEM_ATTRIBUTESType[] ITEM_ATTRIBUTES { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class INVOICE_LINEType
    {
        public identifier Invoice_line_identifier { get; set; }

        public text Invoice_line_note { get; set; }

        public identifier Invoice_line_object_identifier { get; set; }

        public quantity Invoiced_quantity { get; set; }

        public code Invoiced_quantity_unit_of_measure_code { get; set; }

        public amount Invoice_line_net_amount { get; set; }

        public document_reference Referenced_purchase_order_line_reference { get; set; }

        public text Invoice_line_Buyer_accounting_reference { get; set; }

        public INVOICE_LINE_PERIODType INVOICE_LINE_PERIOD { get; set; }

        [XmlElement("INVOICE_LINE_ALLOWANCES")]
        public INVOICE_LINE_ALLOWANCESType[] INVOICE_LINE_ALLOWANCES { get; set; }

        [XmlElement("INVOICE_LINE_CHARGES")]
        public INVOICE_LINE_CHARGESType[] INVOICE_LINE_CHARGES { get; set; }

        public PRICE_DETAILSType PRICE_DETAILS { get; set; }

        [XmlElement("LINE_VAT_INFORMATION")]
        public LINE_VAT_INFORMATIONType[] LINE_VAT_INFORMATION { get; set; }

        public ITEM_INFORMATIONType ITEM_INFORMATION { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class THIRD_PARTY_PAYMENTType
    {
        public text Third_party_payment_type { get; set; }

        public amount Third_party_payment_amount { get; set; }

        public text Third_party_payment_description { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

    /// <summary>The invoice in the XRechnung semantic model (root element xr:invoice).</summary>
    [XmlType(Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    [XmlRoot("invoice", Namespace = "urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1", IsNullable = false)]
    public class invoice
    {
        public identifier Invoice_number { get; set; }

        public date Invoice_issue_date { get; set; }

        public code Invoice_type_code { get; set; }

        public code Invoice_currency_code { get; set; }

        public code VAT_accounting_currency_code { get; set; }

        public date Value_added_tax_point_date { get; set; }

        public code Value_added_tax_point_date_code { get; set; }

        public date Payment_due_date { get; set; }

        public text Buyer_reference { get; set; }

        public document_reference Project_reference { get; set; }

        public document_reference Contract_reference { get; set; }

        public document_reference Purchase_order_reference { get; set; }

        public document_reference Sales_order_reference { get; set; }

        public document_reference Receiving_advice_reference { get; set; }

        public document_reference Despatch_advice_reference { get; set; }

        public document_reference Tender_or_lot_reference { get; set; }

        public identifier Invoiced_object_identifier { get; set; }

        public text Buyer_accounting_reference { get; set; }

        public text Payment_terms { get; set; }

        [XmlElement("INVOICE_NOTE")]
        public INVOICE_NOTEType[] INVOICE_NOTE { get; set; }

        public PROCESS_CONTROLType PROCESS_CONTROL { get; set; }

        [XmlElement("PRECEDING_INVOICE_REFERENCE")]
        public PRECEDING_INVOICE_REFERENCEType[] PRECEDING_INVOICE_REFERENCE { get; set; }

        public SELLERType SELLER { get; set; }

        public BUYERType BUYER { get; set; }

        public PAYEEType PAYEE { get; set; }

        public SELLER_TAX_REPRESENTATIVE_PARTYType SELLER_TAX_REPRESENTATIVE_PARTY { get; set; }

        public DELIVERY_INFORMATIONType DELIVERY_INFORMATION { get; set; }

        public PAYMENT_INSTRUCTIONSType PAYMENT_INSTRUCTIONS { get; set; }

        [XmlElement("DOCUMENT_LEVEL_ALLOWANCES")]
        public DOCUMENT_LEVEL_ALLOWANCESType[] DOCUMENT_LEVEL_ALLOWANCES { get; set; }

        [XmlElement("DOCUMENT_LEVEL_CHARGES")]
        public DOCUMENT_LEVEL_CHARGESType[] DOCUMENT_LEVEL_CHARGES { get; set; }

        public DOCUMENT_TOTALSType DOCUMENT_TOTALS { get; set; }

        [XmlElement("VAT_BREAKDOWN")]
        public VAT_BREAKDOWNType[] VAT_BREAKDOWN { get; set; }

        [XmlElement("ADDITIONAL_SUPPORTING_DOCUMENTS")]
        public ADDITIONAL_SUPPORTING_DOCUMENTSType[] ADDITIONAL_SUPPORTING_DOCUMENTS { get; set; }

        [XmlElement("INVOICE_LINE")]
        public INVOICE_LINEType[] INVOICE_LINE { get; set; }

        [XmlElement("THIRD_PARTY_PAYMENT")]
        public THIRD_PARTY_PAYMENTType[] THIRD_PARTY_PAYMENT { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string id { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "token")]
        public string src { get; set; }
    }

}
