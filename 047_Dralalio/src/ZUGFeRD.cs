using System;
using System.Xml;
using System.Xml.Serialization;

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class TradePaymentPenaltyTermsType {

    private DateTimeType basisDateTimeField;

    private MeasureType basisPeriodMeasureField;

    private AmountType[] basisAmountField;

    private PercentType calculationPercentField;

    private AmountType[] actualPenaltyAmountField;

    /// <remarks/>
    public DateTimeType BasisDateTime {
        get {
            return this.basisDateTimeField;
        }
        set {
            this.basisDateTimeField = value;
        }
    }

    /// <remarks/>
    public MeasureType BasisPeriodMeasure {
        get {
            return this.basisPeriodMeasureField;
        }
        set {
            this.basisPeriodMeasureField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BasisAmount")]
    public AmountType[] BasisAmount {
        get {
            return this.basisAmountField;
        }
        set {
            this.basisAmountField = value;
        }
    }

    /// <remarks/>
    public PercentType CalculationPercent {
        get {
            return this.calculationPercentField;
        }
        set {
            this.calculationPercentField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ActualPenaltyAmount")]
    public AmountType[] ActualPenaltyAmount {
        get {
            return this.actualPenaltyAmountField;
        }
        set {
            this.actualPenaltyAmountField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class TradePaymentDiscountTermsType {

    private DateTimeType basisDateTimeField;

    private MeasureType basisPeriodMeasureField;

    private AmountType[] basisAmountField;

    private PercentType calculationPercentField;

    private AmountType[] actualDiscountAmountField;

    /// <remarks/>
    public DateTimeType BasisDateTime {
        get {
            return this.basisDateTimeField;
        }
        set {
            this.basisDateTimeField = value;
        }
    }

    /// <remarks/>
    public MeasureType BasisPeriodMeasure {
        get {
            return this.basisPeriodMeasureField;
        }
        set {
            this.basisPeriodMeasureField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BasisAmount")]
    public AmountType[] BasisAmount {
        get {
            return this.basisAmountField;
        }
        set {
            this.basisAmountField = value;
        }
    }

    /// <remarks/>
    public PercentType CalculationPercent {
        get {
            return this.calculationPercentField;
        }
        set {
            this.calculationPercentField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ActualDiscountAmount")]
    public AmountType[] ActualDiscountAmount {
        get {
            return this.actualDiscountAmountField;
        }
        set {
            this.actualDiscountAmountField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class TradeAccountingAccountType {

    private IDType idField;

    /// <remarks/>
    public IDType ID {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class TradeSettlementMonetarySummationType {

    private AmountType[] lineTotalAmountField;

    private AmountType[] chargeTotalAmountField;

    private AmountType[] allowanceTotalAmountField;

    private AmountType[] taxBasisTotalAmountField;

    private AmountType[] taxTotalAmountField;

    private AmountType[] grandTotalAmountField;

    private AmountType[] totalPrepaidAmountField;

    private AmountType[] totalAllowanceChargeAmountField;

    private AmountType[] duePayableAmountField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("LineTotalAmount")]
    public AmountType[] LineTotalAmount {
        get {
            return this.lineTotalAmountField;
        }
        set {
            this.lineTotalAmountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ChargeTotalAmount")]
    public AmountType[] ChargeTotalAmount {
        get {
            return this.chargeTotalAmountField;
        }
        set {
            this.chargeTotalAmountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AllowanceTotalAmount")]
    public AmountType[] AllowanceTotalAmount {
        get {
            return this.allowanceTotalAmountField;
        }
        set {
            this.allowanceTotalAmountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TaxBasisTotalAmount")]
    public AmountType[] TaxBasisTotalAmount {
        get {
            return this.taxBasisTotalAmountField;
        }
        set {
            this.taxBasisTotalAmountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TaxTotalAmount")]
    public AmountType[] TaxTotalAmount {
        get {
            return this.taxTotalAmountField;
        }
        set {
            this.taxTotalAmountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("GrandTotalAmount")]
    public AmountType[] GrandTotalAmount {
        get {
            return this.grandTotalAmountField;
        }
        set {
            this.grandTotalAmountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TotalPrepaidAmount")]
    public AmountType[] TotalPrepaidAmount {
        get {
            return this.totalPrepaidAmountField;
        }
        set {
            this.totalPrepaidAmountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TotalAllowanceChargeAmount")]
    public AmountType[] TotalAllowanceChargeAmount {
        get {
            return this.totalAllowanceChargeAmountField;
        }
        set {
            this.totalAllowanceChargeAmountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DuePayableAmount")]
    public AmountType[] DuePayableAmount {
        get {
            return this.duePayableAmountField;
        }
        set {
            this.duePayableAmountField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class SupplyChainTradeTransactionType {

    private SupplyChainTradeAgreementType[] applicableSupplyChainTradeAgreementField;

    private SupplyChainTradeDeliveryType applicableSupplyChainTradeDeliveryField;

    private SupplyChainTradeSettlementType applicableSupplyChainTradeSettlementField;

    private SupplyChainTradeLineItemType[] includedSupplyChainTradeLineItemField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ApplicableSupplyChainTradeAgreement")]
    public SupplyChainTradeAgreementType[] ApplicableSupplyChainTradeAgreement {
        get {
            return this.applicableSupplyChainTradeAgreementField;
        }
        set {
            this.applicableSupplyChainTradeAgreementField = value;
        }
    }

    /// <remarks/>
    public SupplyChainTradeDeliveryType ApplicableSupplyChainTradeDelivery {
        get {
            return this.applicableSupplyChainTradeDeliveryField;
        }
        set {
            this.applicableSupplyChainTradeDeliveryField = value;
        }
    }

    /// <remarks/>
    public SupplyChainTradeSettlementType ApplicableSupplyChainTradeSettlement {
        get {
            return this.applicableSupplyChainTradeSettlementField;
        }
        set {
            this.applicableSupplyChainTradeSettlementField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("IncludedSupplyChainTradeLineItem")]
    public SupplyChainTradeLineItemType[] IncludedSupplyChainTradeLineItem {
        get {
            return this.includedSupplyChainTradeLineItemField;
        }
        set {
            this.includedSupplyChainTradeLineItemField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ExchangedDocumentType {

    private IDType idField;

    private TextType[] nameField;

    private DocumentCodeType typeCodeField;

    private DateTimeType issueDateTimeField;

    private IndicatorType copyIndicatorField;

    private IDType[] languageIDField;

    private NoteType[] includedNoteField;

    private SpecifiedPeriodType effectiveSpecifiedPeriodField;

    /// <remarks/>
    public IDType ID {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Name")]
    public TextType[] Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }

    /// <remarks/>
    public DocumentCodeType TypeCode {
        get {
            return this.typeCodeField;
        }
        set {
            this.typeCodeField = value;
        }
    }

    /// <remarks/>
    public DateTimeType IssueDateTime {
        get {
            return this.issueDateTimeField;
        }
        set {
            this.issueDateTimeField = value;
        }
    }

    /// <remarks/>
    public IndicatorType CopyIndicator {
        get {
            return this.copyIndicatorField;
        }
        set {
            this.copyIndicatorField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("LanguageID")]
    public IDType[] LanguageID {
        get {
            return this.languageIDField;
        }
        set {
            this.languageIDField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("IncludedNote")]
    public NoteType[] IncludedNote {
        get {
            return this.includedNoteField;
        }
        set {
            this.includedNoteField = value;
        }
    }

    /// <remarks/>
    public SpecifiedPeriodType EffectiveSpecifiedPeriod {
        get {
            return this.effectiveSpecifiedPeriodField;
        }
        set {
            this.effectiveSpecifiedPeriodField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class DocumentContextParameterType {

    private IDType idField;

    /// <remarks/>
    public IDType ID {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}
