namespace Dralalio.UACommonUD.FileConnectors.UnternehmenOnline {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
    public partial class invoice_item_list {
        
        private price_line_amount[] price_line_amountField;
        
        private accounting_info[] accounting_infoField;
        
        private string deliverynote_idField;
        
        private System.DateTime delivery_dateField;
        
        private bool delivery_dateFieldSpecified;
        
        private string product_idField;
        
        private string description_shortField;
        
        private string quantityField;
        
        private string order_unitField;
        
        private string net_product_priceField;
        
        private string gross_product_priceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("price_line_amount")]
        public price_line_amount[] price_line_amount {
            get {
                return this.price_line_amountField;
            }
            set {
                this.price_line_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("accounting_info")]
        public accounting_info[] accounting_info {
            get {
                return this.accounting_infoField;
            }
            set {
                this.accounting_infoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deliverynote_id {
            get {
                return this.deliverynote_idField;
            }
            set {
                this.deliverynote_idField = value;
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool delivery_dateSpecified {
            get {
                return this.delivery_dateFieldSpecified;
            }
            set {
                this.delivery_dateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string product_id {
            get {
                return this.product_idField;
            }
            set {
                this.product_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description_short {
            get {
                return this.description_shortField;
            }
            set {
                this.description_shortField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string order_unit {
            get {
                return this.order_unitField;
            }
            set {
                this.order_unitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string net_product_price {
            get {
                return this.net_product_priceField;
            }
            set {
                this.net_product_priceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string gross_product_price {
            get {
                return this.gross_product_priceField;
            }
            set {
                this.gross_product_priceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
    public partial class price_line_amount {
        
        private string net_price_line_amountField;
        
        private string gross_price_line_amountField;
        
        private string tax_amountField;
        
        private decimal taxField;
        
        private string currencyField;
        
        private string cause_of_tax_exemptionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string net_price_line_amount {
            get {
                return this.net_price_line_amountField;
            }
            set {
                this.net_price_line_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string gross_price_line_amount {
            get {
                return this.gross_price_line_amountField;
            }
            set {
                this.gross_price_line_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tax_amount {
            get {
                return this.tax_amountField;
            }
            set {
                this.tax_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal tax {
            get {
                return this.taxField;
            }
            set {
                this.taxField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cause_of_tax_exemption {
            get {
                return this.cause_of_tax_exemptionField;
            }
            set {
                this.cause_of_tax_exemptionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
    public partial class total_amount {
        
        private tax_line[] tax_lineField;
        
        private string net_total_amountField;
        
        private string total_amount_deductionsField;
        
        private string total_amount_additionsField;
        
        private string total_shipment_costsField;
        
        private string total_gross_amount_excluding_thirdparty_collectionField;
        
        private string total_gross_amount_including_thirdparty_collectionField;
        
        private string currencyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tax_line")]
        public tax_line[] tax_line {
            get {
                return this.tax_lineField;
            }
            set {
                this.tax_lineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string net_total_amount {
            get {
                return this.net_total_amountField;
            }
            set {
                this.net_total_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string total_amount_deductions {
            get {
                return this.total_amount_deductionsField;
            }
            set {
                this.total_amount_deductionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string total_amount_additions {
            get {
                return this.total_amount_additionsField;
            }
            set {
                this.total_amount_additionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string total_shipment_costs {
            get {
                return this.total_shipment_costsField;
            }
            set {
                this.total_shipment_costsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("total_gross_amount_excluding_third-party_collection")]
        public string total_gross_amount_excluding_thirdparty_collection {
            get {
                return this.total_gross_amount_excluding_thirdparty_collectionField;
            }
            set {
                this.total_gross_amount_excluding_thirdparty_collectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("total_gross_amount_including_third-party_collection")]
        public string total_gross_amount_including_thirdparty_collection {
            get {
                return this.total_gross_amount_including_thirdparty_collectionField;
            }
            set {
                this.total_gross_amount_including_thirdparty_collectionField = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
    public partial class tax_line {
        
        private string net_price_line_amountField;
        
        private string gross_price_line_amountField;
        
        private decimal taxField;
        
        private string tax_amountField;
        
        private string currencyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string net_price_line_amount {
            get {
                return this.net_price_line_amountField;
            }
            set {
                this.net_price_line_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string gross_price_line_amount {
            get {
                return this.gross_price_line_amountField;
            }
            set {
                this.gross_price_line_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal tax {
            get {
                return this.taxField;
            }
            set {
                this.taxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tax_amount {
            get {
                return this.tax_amountField;
            }
            set {
                this.tax_amountField = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.datev.de/bedi/tps/invoice/v01")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.datev.de/bedi/tps/invoice/v01", IsNullable=false)]
    public partial class additional_info_footer {
        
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
