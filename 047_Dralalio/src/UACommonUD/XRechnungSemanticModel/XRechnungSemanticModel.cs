namespace Dralalio.UACommonUD.XRechnungSemanticModel {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class BUYERType {
        
        private text buyer_nameField;
        
        private text buyer_trading_nameField;
        
        private identifier buyer_identifierField;
        
        private identifier buyer_legal_registration_identifierField;
        
        private identifier buyer_VAT_identifierField;
        
        private identifier buyer_electronic_addressField;
        
        private BUYER_POSTAL_ADDRESSType bUYER_POSTAL_ADDRESSField;
        
        private BUYER_CONTACTType bUYER_CONTACTField;
        
        private string idField;
        
        private string srcField;
        
        /// <remarks/>
        public text Buyer_name {
            get {
                return this.buyer_nameField;
            }
            set {
                this.buyer_nameField = value;
            }
        }
        
        /// <remarks/>
        public text Buyer_trading_name {
            get {
                return this.buyer_trading_nameField;
            }
            set {
                this.buyer_trading_nameField = value;
            }
        }
        
        /// <remarks/>
        public identifier Buyer_identifier {
            get {
                return this.buyer_identifierField;
            }
            set {
                this.buyer_identifierField = value;
            }
        }
        
        /// <remarks/>
        public identifier Buyer_legal_registration_identifier {
            get {
                return this.buyer_legal_registration_identifierField;
            }
            set {
                this.buyer_legal_registration_identifierField = value;
            }
        }
        
        /// <remarks/>
        public identifier Buyer_VAT_identifier {
            get {
                return this.buyer_VAT_identifierField;
            }
            set {
                this.buyer_VAT_identifierField = value;
            }
        }
        
        /// <remarks/>
        public identifier Buyer_electronic_address {
            get {
                return this.buyer_electronic_addressField;
            }
            set {
                this.buyer_electronic_addressField = value;
            }
        }
        
        /// <remarks/>
        public BUYER_POSTAL_ADDRESSType BUYER_POSTAL_ADDRESS {
            get {
                return this.bUYER_POSTAL_ADDRESSField;
            }
            set {
                this.bUYER_POSTAL_ADDRESSField = value;
            }
        }
        
        /// <remarks/>
        public BUYER_CONTACTType BUYER_CONTACT {
            get {
                return this.bUYER_CONTACTField;
            }
            set {
                this.bUYER_CONTACTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class SELLER_CONTACTType {
        
        private text seller_contact_pointField;
        
        private text seller_contact_telephone_numberField;
        
        private text seller_contact_email_addressField;
        
        private string idField;
        
        private string srcField;
        
        /// <remarks/>
        public text Seller_contact_point {
            get {
                return this.seller_contact_pointField;
            }
            set {
                this.seller_contact_pointField = value;
            }
        }
        
        /// <remarks/>
        public text Seller_contact_telephone_number {
            get {
                return this.seller_contact_telephone_numberField;
            }
            set {
                this.seller_contact_telephone_numberField = value;
            }
        }
        
        /// <remarks/>
        public text Seller_contact_email_address {
            get {
                return this.seller_contact_email_addressField;
            }
            set {
                this.seller_contact_email_addressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class SELLER_POSTAL_ADDRESSType {
        
        private text seller_address_line_1Field;
        
        private text seller_address_line_2Field;
        
        private text seller_address_line_3Field;
        
        private text seller_cityField;
        
        private text seller_post_codeField;
        
        private text seller_country_subdivisionField;
        
        private code seller_country_codeField;
        
        private string idField;
        
        private string srcField;
        
        /// <remarks/>
        public text Seller_address_line_1 {
            get {
                return this.seller_address_line_1Field;
            }
            set {
                this.seller_address_line_1Field = value;
            }
        }
        
        /// <remarks/>
        public text Seller_address_line_2 {
            get {
                return this.seller_address_line_2Field;
            }
            set {
                this.seller_address_line_2Field = value;
            }
        }
        
        /// <remarks/>
        public text Seller_address_line_3 {
            get {
                return this.seller_address_line_3Field;
            }
            set {
                this.seller_address_line_3Field = value;
            }
        }
        
        /// <remarks/>
        public text Seller_city {
            get {
                return this.seller_cityField;
            }
            set {
                this.seller_cityField = value;
            }
        }
        
        /// <remarks/>
        public text Seller_post_code {
            get {
                return this.seller_post_codeField;
            }
            set {
                this.seller_post_codeField = value;
            }
        }
        
        /// <remarks/>
        public text Seller_country_subdivision {
            get {
                return this.seller_country_subdivisionField;
            }
            set {
                this.seller_country_subdivisionField = value;
            }
        }
        
        /// <remarks/>
        public code Seller_country_code {
            get {
                return this.seller_country_codeField;
            }
            set {
                this.seller_country_codeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class SELLERType {
        
        private text seller_nameField;
        
        private text seller_trading_nameField;
        
        private identifier[] seller_identifierField;
        
        private identifier seller_legal_registration_identifierField;
        
        private identifier seller_VAT_identifierField;
        
        private identifier seller_tax_registration_identifierField;
        
        private text seller_additional_legal_informationField;
        
        private identifier seller_electronic_addressField;
        
        private SELLER_POSTAL_ADDRESSType sELLER_POSTAL_ADDRESSField;
        
        private SELLER_CONTACTType sELLER_CONTACTField;
        
        private string idField;
        
        private string srcField;
        
        /// <remarks/>
        public text Seller_name {
            get {
                return this.seller_nameField;
            }
            set {
                this.seller_nameField = value;
            }
        }
        
        /// <remarks/>
        public text Seller_trading_name {
            get {
                return this.seller_trading_nameField;
            }
            set {
                this.seller_trading_nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Seller_identifier")]
        public identifier[] Seller_identifier {
            get {
                return this.seller_identifierField;
            }
            set {
                this.seller_identifierField = value;
            }
        }
        
        /// <remarks/>
        public identifier Seller_legal_registration_identifier {
            get {
                return this.seller_legal_registration_identifierField;
            }
            set {
                this.seller_legal_registration_identifierField = value;
            }
        }
        
        /// <remarks/>
        public identifier Seller_VAT_identifier {
            get {
                return this.seller_VAT_identifierField;
            }
            set {
                this.seller_VAT_identifierField = value;
            }
        }
        
        /// <remarks/>
        public identifier Seller_tax_registration_identifier {
            get {
                return this.seller_tax_registration_identifierField;
            }
            set {
                this.seller_tax_registration_identifierField = value;
            }
        }
        
        /// <remarks/>
        public text Seller_additional_legal_information {
            get {
                return this.seller_additional_legal_informationField;
            }
            set {
                this.seller_additional_legal_informationField = value;
            }
        }
        
        /// <remarks/>
        public identifier Seller_electronic_address {
            get {
                return this.seller_electronic_addressField;
            }
            set {
                this.seller_electronic_addressField = value;
            }
        }
        
        /// <remarks/>
        public SELLER_POSTAL_ADDRESSType SELLER_POSTAL_ADDRESS {
            get {
                return this.sELLER_POSTAL_ADDRESSField;
            }
            set {
                this.sELLER_POSTAL_ADDRESSField = value;
            }
        }
        
        /// <remarks/>
        public SELLER_CONTACTType SELLER_CONTACT {
            get {
                return this.sELLER_CONTACTField;
            }
            set {
                this.sELLER_CONTACTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class PRECEDING_INVOICE_REFERENCEType {
        
        private Dralalio.UACommonUD.XRechnungSemanticModel.document_reference preceding_Invoice_referenceField;
        
        private Dralalio.UACommonUD.XRechnungSemanticModel.date preceding_Invoice_issue_dateField;
        
        private string idField;
        
        private string srcField;
        
        /// <remarks/>
        public Dralalio.UACommonUD.XRechnungSemanticModel.document_reference Preceding_Invoice_reference {
            get {
                return this.preceding_Invoice_referenceField;
            }
            set {
                this.preceding_Invoice_referenceField = value;
            }
        }
        
        /// <remarks/>
        public Dralalio.UACommonUD.XRechnungSemanticModel.date Preceding_Invoice_issue_date {
            get {
                return this.preceding_Invoice_issue_dateField;
            }
            set {
                this.preceding_Invoice_issue_dateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class PROCESS_CONTROLType {
        
        private text business_process_type_identifierField;
        
        private identifier specification_identifierField;
        
        private string idField;
        
        private string srcField;
        
        /// <remarks/>
        public text Business_process_type_identifier {
            get {
                return this.business_process_type_identifierField;
            }
            set {
                this.business_process_type_identifierField = value;
            }
        }
        
        /// <remarks/>
        public identifier Specification_identifier {
            get {
                return this.specification_identifierField;
            }
            set {
                this.specification_identifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1")]
    public class INVOICE_NOTEType {
        
        private Dralalio.UACommonUD.XRechnungSemanticModel.code invoice_note_subject_codeField;
        
        private Dralalio.UACommonUD.XRechnungSemanticModel.text invoice_noteField;
        
        private string idField;
        
        private string srcField;
        
        /// <remarks/>
        public Dralalio.UACommonUD.XRechnungSemanticModel.code Invoice_note_subject_code {
            get {
                return this.invoice_note_subject_codeField;
            }
            set {
                this.invoice_note_subject_codeField = value;
            }
        }
        
        /// <remarks/>
        public Dralalio.UACommonUD.XRechnungSemanticModel.text Invoice_note {
            get {
                return this.invoice_noteField;
            }
            set {
                this.invoice_noteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="token")]
        public string src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
    }
}
