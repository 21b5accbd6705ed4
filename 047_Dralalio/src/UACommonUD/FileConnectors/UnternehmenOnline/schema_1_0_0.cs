namespace Dralalio.UACommonUD.FileConnectors.UnternehmenOnline {
/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class invoice {
    
    private invoice_info invoice_infoField;
    
    private accounting_info accounting_infoField;
    
    private delivery_period delivery_periodField;
    
    private invoice_issuer invoice_partyField;
    
    private invoice_participant invoice_recipientField;
    
    private invoice_participant delivery_partyField;

    private invoice_participant delivery_recipientField;
    
    private invoice_issuer supplier_partyField;
    
    private invoice_participant supplier_issuerField;
    
    private payment_conditions[] payment_conditionsField;
    
    private additional_info_header[] additional_info_headerField;
    
    private invoice_item_list[] invoice_item_listField;
    
    private total_amount[] total_amountField;
    
    private additional_info_footer[] additional_info_footerField;
    
    private string descriptionField;
    
    private string versionField;
    
    private string generator_infoField;
    
    private string generating_systemField;
    
    public invoice() {
        this.descriptionField = "DATEV Import invoices";
        this.versionField = "1.1";
    }
    
    /// <remarks/>
    public invoice_info invoice_info {
        get {
            return this.invoice_infoField;
        }
        set {
            this.invoice_infoField = value;
        }
    }
    
    /// <remarks/>
    public accounting_info accounting_info {
        get {
            return this.accounting_infoField;
        }
        set {
            this.accounting_infoField = value;
        }
    }
    
    /// <remarks/>
    public delivery_period delivery_period {
        get {
            return this.delivery_periodField;
        }
        set {
            this.delivery_periodField = value;
        }
    }
    
    /// <remarks/>
    public invoice_issuer invoice_party {
        get {
            return this.invoice_partyField;
        }
        set {
            this.invoice_partyField = value;
        }
    }
    
    /// <remarks/>
    public invoice_participant invoice_recipient {
        get {
            return this.invoice_recipientField;
        }
        set {
            this.invoice_recipientField = value;
        }
    }
    
    /// <remarks/>
    public invoice_participant delivery_party {
        get {
            return this.delivery_partyField;
        }
        set {
            this.delivery_partyField = value;
        }
    }

    /// <remarks/>
    public invoice_participant delivery_recipient {
        get {
            return this.delivery_recipientField;
        }
        set {
            this.delivery_recipientField = value;
        }
    }

    /// <remarks/>
    public invoice_issuer supplier_party {
        get {
            return this.supplier_partyField;
        }
        set {
            this.supplier_partyField = value;
        }
    }
    
    /// <remarks/>
    public invoice_participant supplier_issuer {
        get {
            return this.supplier_issuerField;
        }
        set {
            this.supplier_issuerField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("payment_conditions")]
    public payment_conditions[] payment_conditions {
        get {
            return this.payment_conditionsField;
        }
        set {
            this.payment_conditionsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("additional_info_header")]
    public additional_info_header[] additional_info_header {
        get {
            return this.additional_info_headerField;
        }
        set {
            this.additional_info_headerField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("invoice_item_list")]
    public invoice_item_list[] invoice_item_list {
        get {
            return this.invoice_item_listField;
        }
        set {
            this.invoice_item_listField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("total_amount")]
    public total_amount[] total_amount {
        get {
            return this.total_amountField;
        }
        set {
            this.total_amountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("additional_info_footer")]
    public additional_info_footer[] additional_info_footer {
        get {
            return this.additional_info_footerField;
        }
        set {
            this.additional_info_footerField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string generator_info {
        get {
            return this.generator_infoField;
        }
        set {
            this.generator_infoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string generating_system {
        get {
            return this.generating_systemField;
        }
        set {
            this.generating_systemField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class invoice_info {
    
    private System.DateTime invoice_dateField;
    
    private string invoice_typeField;
    
    private System.DateTime delivery_dateField;
    
    private string invoice_idField;
    
    private string drawee_noField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime invoice_date {
        get {
            return this.invoice_dateField;
        }
        set {
            this.invoice_dateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string invoice_type {
        get {
            return this.invoice_typeField;
        }
        set {
            this.invoice_typeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime delivery_date {
        get {
            return this.delivery_dateField;
        }
        set {
            this.delivery_dateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string invoice_id {
        get {
            return this.invoice_idField;
        }
        set {
            this.invoice_idField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string drawee_no {
        get {
            return this.drawee_noField;
        }
        set {
            this.drawee_noField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class accounting_info {
    
    private string cost_category_idField;
    
    private string cost_category_id2Field;
    
    private decimal cost_amountField;

    private bool cost_amountFieldSpecified;

    private uint account_noField;

    private bool account_noFieldSpecified;

    private decimal exchange_rateField;

    private bool exchange_rateFieldSpecified;

    private decimal eu_tax_rateField;

    private bool eu_tax_rateFieldSpecified;

    private byte bu_codeField;

    private bool bu_codeFieldSpecified;

    private string booking_textField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string cost_category_id {
        get {
            return this.cost_category_idField;
        }
        set {
            this.cost_category_idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string cost_category_id2 {
        get {
            return this.cost_category_id2Field;
        }
        set {
            this.cost_category_id2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal cost_amount {
        get {
            return this.cost_amountField;
        }
        set {
            this.cost_amountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool cost_amountSpecified {
        get {
            return this.cost_amountFieldSpecified;
        }
        set {
            this.cost_amountFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public uint account_no {
        get {
            return this.account_noField;
        }
        set {
            this.account_noField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool account_noSpecified {
        get {
            return this.account_noFieldSpecified;
        }
        set {
            this.account_noFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal exchange_rate {
        get {
            return this.exchange_rateField;
        }
        set {
            this.exchange_rateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool exchange_rateSpecified {
        get {
            return this.exchange_rateFieldSpecified;
        }
        set {
            this.exchange_rateFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal eu_tax_rate {
        get {
            return this.eu_tax_rateField;
        }
        set {
            this.eu_tax_rateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool eu_tax_rateSpecified {
        get {
            return this.eu_tax_rateFieldSpecified;
        }
        set {
            this.eu_tax_rateFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public byte bu_code {
        get {
            return this.bu_codeField;
        }
        set {
            this.bu_codeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool bu_codeSpecified {
        get {
            return this.bu_codeFieldSpecified;
        }
        set {
            this.bu_codeFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string booking_text {
        get {
            return this.booking_textField;
        }
        set {
            this.booking_textField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class delivery_period {
    
    private System.DateTime delivery_date_startField;
    
    private System.DateTime delivery_date_endField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime delivery_date_start {
        get {
            return this.delivery_date_startField;
        }
        set {
            this.delivery_date_startField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime delivery_date_end {
        get {
            return this.delivery_date_endField;
        }
        set {
            this.delivery_date_endField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute("invoice_party", Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class invoice_issuer : invoice_participant {
    
    private booking_info_bp booking_info_bpField;
    
    /// <remarks/>
    public booking_info_bp booking_info_bp {
        get {
            return this.booking_info_bpField;
        }
        set {
            this.booking_info_bpField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class booking_info_bp {
    
    private uint bp_account_noField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public uint bp_account_no {
        get {
            return this.bp_account_noField;
        }
        set {
            this.bp_account_noField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(invoice_issuer))]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute("invoice_recipient", Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class invoice_participant {
    
    private address addressField;
    
    private account[] accountField;
    
    private string vat_idField;
    
    private string tax_noField;
    
    /// <remarks/>
    public address address {
        get {
            return this.addressField;
        }
        set {
            this.addressField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("account")]
    public account[] account {
        get {
            return this.accountField;
        }
        set {
            this.accountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string vat_id {
        get {
            return this.vat_idField;
        }
        set {
            this.vat_idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string tax_no {
        get {
            return this.tax_noField;
        }
        set {
            this.tax_noField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class address {
    
    private string nameField;
    
    private string streetField;
    
    private string boxnoField;
    
    private string zipField;
    
    private string cityField;
    
    private string countryField;
    
    private string phoneField;
    
    private string faxField;
    
    private string emailField;
    
    private long glnField;

    private bool glnFieldSpecified;

    private string party_idField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string street {
        get {
            return this.streetField;
        }
        set {
            this.streetField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string boxno {
        get {
            return this.boxnoField;
        }
        set {
            this.boxnoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string zip {
        get {
            return this.zipField;
        }
        set {
            this.zipField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string city {
        get {
            return this.cityField;
        }
        set {
            this.cityField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string country {
        get {
            return this.countryField;
        }
        set {
            this.countryField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string phone {
        get {
            return this.phoneField;
        }
        set {
            this.phoneField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string fax {
        get {
            return this.faxField;
        }
        set {
            this.faxField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string email {
        get {
            return this.emailField;
        }
        set {
            this.emailField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public long gln {
        get {
            return this.glnField;
        }
        set {
            this.glnField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool glnSpecified {
        get {
            return this.glnFieldSpecified;
        }
        set {
            this.glnFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string party_id {
        get {
            return this.party_idField;
        }
        set {
            this.party_idField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class account {
    
    private string bank_accountField;
    
    private string bank_codeField;
    
    private string bank_nameField;
    
    private string bank_countryField;
    
    private string ibanField;

    private string swiftcodeField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string bank_account {
        get {
            return this.bank_accountField;
        }
        set {
            this.bank_accountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string bank_code {
        get {
            return this.bank_codeField;
        }
        set {
            this.bank_codeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string bank_name {
        get {
            return this.bank_nameField;
        }
        set {
            this.bank_nameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string bank_country {
        get {
            return this.bank_countryField;
        }
        set {
            this.bank_countryField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string iban {
        get {
            return this.ibanField;
        }
        set {
            this.ibanField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string swiftcode {
        get {
            return this.swiftcodeField;
        }
        set {
            this.swiftcodeField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class payment_conditions {
    
    private bonus[] bonusField;
    
    private discount[] discountField;
    
    private rebate[] rebateField;
    
    private System.DateTime due_dateField;

    private bool due_dateFieldSpecified;

    private string payment_conditions_textField;
    
    private System.DateTime time_of_paymentField;

    private bool time_of_paymentFieldSpecified;

    private string amount_of_paymentField;
    
    private System.DateTime time_of_part_paymentField;

    private bool time_of_part_paymentFieldSpecified;

    private string amount_of_part_paymentField;

    private string currencyField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("bonus")]
    public bonus[] bonus {
        get {
            return this.bonusField;
        }
        set {
            this.bonusField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("discount")]
    public discount[] discount {
        get {
            return this.discountField;
        }
        set {
            this.discountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("rebate")]
    public rebate[] rebate {
        get {
            return this.rebateField;
        }
        set {
            this.rebateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime due_date {
        get {
            return this.due_dateField;
        }
        set {
            this.due_dateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool due_dateSpecified {
        get {
            return this.due_dateFieldSpecified;
        }
        set {
            this.due_dateFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string payment_conditions_text {
        get {
            return this.payment_conditions_textField;
        }
        set {
            this.payment_conditions_textField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime time_of_payment {
        get {
            return this.time_of_paymentField;
        }
        set {
            this.time_of_paymentField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool time_of_paymentSpecified {
        get {
            return this.time_of_paymentFieldSpecified;
        }
        set {
            this.time_of_paymentFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string amount_of_payment {
        get {
            return this.amount_of_paymentField;
        }
        set {
            this.amount_of_paymentField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime time_of_part_payment {
        get {
            return this.time_of_part_paymentField;
        }
        set {
            this.time_of_part_paymentField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool time_of_part_paymentSpecified {
        get {
            return this.time_of_part_paymentFieldSpecified;
        }
        set {
            this.time_of_part_paymentFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string amount_of_part_payment {
        get {
            return this.amount_of_part_paymentField;
        }
        set {
            this.amount_of_part_paymentField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string currency {
        get {
            return this.currencyField;
        }
        set {
            this.currencyField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class bonus {
    
    private System.DateTime payment_dateField;

    private bool payment_dateFieldSpecified;

    private decimal bonus_percentageField;

    private bool bonus_percentageFieldSpecified;

    private string bonus_base_amountField;
    
    private decimal bonus_taxField;
    
    private string bonus_tax_amountField;
    
    private string bonus_amountField;

    private string currencyField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime payment_date {
        get {
            return this.payment_dateField;
        }
        set {
            this.payment_dateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool payment_dateSpecified {
        get {
            return this.payment_dateFieldSpecified;
        }
        set {
            this.payment_dateFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal bonus_percentage {
        get {
            return this.bonus_percentageField;
        }
        set {
            this.bonus_percentageField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool bonus_percentageSpecified {
        get {
            return this.bonus_percentageFieldSpecified;
        }
        set {
            this.bonus_percentageFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string bonus_base_amount {
        get {
            return this.bonus_base_amountField;
        }
        set {
            this.bonus_base_amountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal bonus_tax {
        get {
            return this.bonus_taxField;
        }
        set {
            this.bonus_taxField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string bonus_tax_amount {
        get {
            return this.bonus_tax_amountField;
        }
        set {
            this.bonus_tax_amountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string bonus_amount {
        get {
            return this.bonus_amountField;
        }
        set {
            this.bonus_amountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string currency {
        get {
            return this.currencyField;
        }
        set {
            this.currencyField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class discount {
    
    private System.DateTime payment_dateField;
    
    private bool payment_dateFieldSpecified;
    
    private decimal discount_percentageField;
    
    private bool discount_percentageFieldSpecified;
    
    private string discount_base_amountField;
    
    private decimal discount_taxField;
    
    private string discount_tax_amountField;
    
    private string discount_amountField;

    private string currencyField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime payment_date {
        get {
            return this.payment_dateField;
        }
        set {
            this.payment_dateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool payment_dateSpecified {
        get {
            return this.payment_dateFieldSpecified;
        }
        set {
            this.payment_dateFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal discount_percentage {
        get {
            return this.discount_percentageField;
        }
        set {
            this.discount_percentageField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool discount_percentageSpecified {
        get {
            return this.discount_percentageFieldSpecified;
        }
        set {
            this.discount_percentageFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string discount_base_amount {
        get {
            return this.discount_base_amountField;
        }
        set {
            this.discount_base_amountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal discount_tax {
        get {
            return this.discount_taxField;
        }
        set {
            this.discount_taxField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string discount_tax_amount {
        get {
            return this.discount_tax_amountField;
        }
        set {
            this.discount_tax_amountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string discount_amount {
        get {
            return this.discount_amountField;
        }
        set {
            this.discount_amountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string currency {
        get {
            return this.currencyField;
        }
        set {
            this.currencyField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class rebate {
    
    private System.DateTime payment_dateField;
    
    private bool payment_dateFieldSpecified;
    
    private decimal rebate_percentageField;
    
    private bool rebate_percentageFieldSpecified;
    
    private string rebate_base_amountField;
    
    private decimal rebate_taxField;
    
    private string rebate_tax_amountField;
    
    private string rebate_amountField;

    private string currencyField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime payment_date {
        get {
            return this.payment_dateField;
        }
        set {
            this.payment_dateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool payment_dateSpecified {
        get {
            return this.payment_dateFieldSpecified;
        }
        set {
            this.payment_dateFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal rebate_percentage {
        get {
            return this.rebate_percentageField;
        }
        set {
            this.rebate_percentageField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool rebate_percentageSpecified {
        get {
            return this.rebate_percentageFieldSpecified;
        }
        set {
            this.rebate_percentageFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string rebate_base_amount {
        get {
            return this.rebate_base_amountField;
        }
        set {
            this.rebate_base_amountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal rebate_tax {
        get {
            return this.rebate_taxField;
        }
        set {
            this.rebate_taxField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string rebate_tax_amount {
        get {
            return this.rebate_tax_amountField;
        }
        set {
            this.rebate_tax_amountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string rebate_amount {
        get {
            return this.rebate_amountField;
        }
        set {
            this.rebate_amountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string currency {
        get {
            return this.currencyField;
        }
        set {
            this.currencyField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
public partial class additional_info_header {
    
    private string typeField;
    
    private string contentField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string content {
        get {
            return this.contentField;
        }
        set {
            this.contentField = value;
        }
    }
}
}
