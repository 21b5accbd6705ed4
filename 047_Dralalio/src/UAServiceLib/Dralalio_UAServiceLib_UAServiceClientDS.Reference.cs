#pragma warning disable 1591

namespace Dralalio.UAServiceLib {
    
    
    /// <summary>
    /// Contains the configuration for OCR
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="OCRConfigSettings", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    public class OCRConfigSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaxValueParallelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ParallelField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxValueParallel {
            get {
                return this.MaxValueParallelField;
            }
            set {
                if ((this.MaxValueParallelField.Equals(value) != true)) {
                    this.MaxValueParallelField = value;
                    this.RaisePropertyChanged("MaxValueParallel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Parallel {
            get {
                return this.ParallelField;
            }
            set {
                if ((this.ParallelField.Equals(value) != true)) {
                    this.ParallelField = value;
                    this.RaisePropertyChanged("Parallel");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Map of Job data
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobData", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    public class JobData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private common_cs.UA_Adressat AdressatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AutoJobMarkerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAServiceLib.AutoJobOptions AutoJobOptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BetriebNrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsXRechnungField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExtMetaDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InstanceIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KanzleiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PK_NRField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> RemoveBlankPagesSmallerThanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrAbsenderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrBeschreibungField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrDirPoolNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrEmfaengerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrFolderGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrMandantField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrNextWorkFlowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrPagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StrUsernameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.Context.CSystemContext SystemContextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SystemJobTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UAKProfileIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.Context.CUserContext UserContextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WFModulField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int nPrioritaetField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public common_cs.UA_Adressat Adressat {
            get {
                return this.AdressatField;
            }
            set {
                if ((object.ReferenceEquals(this.AdressatField, value) != true)) {
                    this.AdressatField = value;
                    this.RaisePropertyChanged("Adressat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AutoJobMarker {
            get {
                return this.AutoJobMarkerField;
            }
            set {
                if ((object.ReferenceEquals(this.AutoJobMarkerField, value) != true)) {
                    this.AutoJobMarkerField = value;
                    this.RaisePropertyChanged("AutoJobMarker");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UAServiceLib.AutoJobOptions AutoJobOption {
            get {
                return this.AutoJobOptionField;
            }
            set {
                if ((object.ReferenceEquals(this.AutoJobOptionField, value) != true)) {
                    this.AutoJobOptionField = value;
                    this.RaisePropertyChanged("AutoJobOption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BetriebNr {
            get {
                return this.BetriebNrField;
            }
            set {
                if ((this.BetriebNrField.Equals(value) != true)) {
                    this.BetriebNrField = value;
                    this.RaisePropertyChanged("BetriebNr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ContainsXRechnung {
            get {
                return this.ContainsXRechnungField;
            }
            set {
                if ((this.ContainsXRechnungField.Equals(value) != true)) {
                    this.ContainsXRechnungField = value;
                    this.RaisePropertyChanged("ContainsXRechnung");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExtMetaData {
            get {
                return this.ExtMetaDataField;
            }
            set {
                if ((object.ReferenceEquals(this.ExtMetaDataField, value) != true)) {
                    this.ExtMetaDataField = value;
                    this.RaisePropertyChanged("ExtMetaData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstanceID {
            get {
                return this.InstanceIDField;
            }
            set {
                if ((object.ReferenceEquals(this.InstanceIDField, value) != true)) {
                    this.InstanceIDField = value;
                    this.RaisePropertyChanged("InstanceID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobID {
            get {
                return this.JobIDField;
            }
            set {
                if ((object.ReferenceEquals(this.JobIDField, value) != true)) {
                    this.JobIDField = value;
                    this.RaisePropertyChanged("JobID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Kanzlei {
            get {
                return this.KanzleiField;
            }
            set {
                if ((this.KanzleiField.Equals(value) != true)) {
                    this.KanzleiField = value;
                    this.RaisePropertyChanged("Kanzlei");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PK_NR {
            get {
                return this.PK_NRField;
            }
            set {
                if ((this.PK_NRField.Equals(value) != true)) {
                    this.PK_NRField = value;
                    this.RaisePropertyChanged("PK_NR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> RemoveBlankPagesSmallerThan {
            get {
                return this.RemoveBlankPagesSmallerThanField;
            }
            set {
                if ((this.RemoveBlankPagesSmallerThanField.Equals(value) != true)) {
                    this.RemoveBlankPagesSmallerThanField = value;
                    this.RaisePropertyChanged("RemoveBlankPagesSmallerThan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrAbsender {
            get {
                return this.StrAbsenderField;
            }
            set {
                if ((object.ReferenceEquals(this.StrAbsenderField, value) != true)) {
                    this.StrAbsenderField = value;
                    this.RaisePropertyChanged("StrAbsender");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrBeschreibung {
            get {
                return this.StrBeschreibungField;
            }
            set {
                if ((object.ReferenceEquals(this.StrBeschreibungField, value) != true)) {
                    this.StrBeschreibungField = value;
                    this.RaisePropertyChanged("StrBeschreibung");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrDirPoolName {
            get {
                return this.StrDirPoolNameField;
            }
            set {
                if ((object.ReferenceEquals(this.StrDirPoolNameField, value) != true)) {
                    this.StrDirPoolNameField = value;
                    this.RaisePropertyChanged("StrDirPoolName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrEmfaenger {
            get {
                return this.StrEmfaengerField;
            }
            set {
                if ((object.ReferenceEquals(this.StrEmfaengerField, value) != true)) {
                    this.StrEmfaengerField = value;
                    this.RaisePropertyChanged("StrEmfaenger");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrFolderGuid {
            get {
                return this.StrFolderGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.StrFolderGuidField, value) != true)) {
                    this.StrFolderGuidField = value;
                    this.RaisePropertyChanged("StrFolderGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrID {
            get {
                return this.StrIDField;
            }
            set {
                if ((object.ReferenceEquals(this.StrIDField, value) != true)) {
                    this.StrIDField = value;
                    this.RaisePropertyChanged("StrID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrMandant {
            get {
                return this.StrMandantField;
            }
            set {
                if ((object.ReferenceEquals(this.StrMandantField, value) != true)) {
                    this.StrMandantField = value;
                    this.RaisePropertyChanged("StrMandant");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrNextWorkFlow {
            get {
                return this.StrNextWorkFlowField;
            }
            set {
                if ((object.ReferenceEquals(this.StrNextWorkFlowField, value) != true)) {
                    this.StrNextWorkFlowField = value;
                    this.RaisePropertyChanged("StrNextWorkFlow");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrPages {
            get {
                return this.StrPagesField;
            }
            set {
                if ((object.ReferenceEquals(this.StrPagesField, value) != true)) {
                    this.StrPagesField = value;
                    this.RaisePropertyChanged("StrPages");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrStatus {
            get {
                return this.StrStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StrStatusField, value) != true)) {
                    this.StrStatusField = value;
                    this.RaisePropertyChanged("StrStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrUsername {
            get {
                return this.StrUsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.StrUsernameField, value) != true)) {
                    this.StrUsernameField = value;
                    this.RaisePropertyChanged("StrUsername");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.Context.CSystemContext SystemContext {
            get {
                return this.SystemContextField;
            }
            set {
                if ((object.ReferenceEquals(this.SystemContextField, value) != true)) {
                    this.SystemContextField = value;
                    this.RaisePropertyChanged("SystemContext");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SystemJobType {
            get {
                return this.SystemJobTypeField;
            }
            set {
                if ((this.SystemJobTypeField.Equals(value) != true)) {
                    this.SystemJobTypeField = value;
                    this.RaisePropertyChanged("SystemJobType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UAKProfileID {
            get {
                return this.UAKProfileIDField;
            }
            set {
                if ((object.ReferenceEquals(this.UAKProfileIDField, value) != true)) {
                    this.UAKProfileIDField = value;
                    this.RaisePropertyChanged("UAKProfileID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.Context.CUserContext UserContext {
            get {
                return this.UserContextField;
            }
            set {
                if ((object.ReferenceEquals(this.UserContextField, value) != true)) {
                    this.UserContextField = value;
                    this.RaisePropertyChanged("UserContext");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WFModul {
            get {
                return this.WFModulField;
            }
            set {
                if ((this.WFModulField.Equals(value) != true)) {
                    this.WFModulField = value;
                    this.RaisePropertyChanged("WFModul");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int nPrioritaet {
            get {
                return this.nPrioritaetField;
            }
            set {
                if ((this.nPrioritaetField.Equals(value) != true)) {
                    this.nPrioritaetField = value;
                    this.RaisePropertyChanged("nPrioritaet");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Parameter for AutomaticJob
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AutoJobOptions", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    public class AutoJobOptions : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AutoJobContainerTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AutoJobTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AutoJobContainerType {
            get {
                return this.AutoJobContainerTypeField;
            }
            set {
                if ((this.AutoJobContainerTypeField.Equals(value) != true)) {
                    this.AutoJobContainerTypeField = value;
                    this.RaisePropertyChanged("AutoJobContainerType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AutoJobType {
            get {
                return this.AutoJobTypeField;
            }
            set {
                if ((this.AutoJobTypeField.Equals(value) != true)) {
                    this.AutoJobTypeField = value;
                    this.RaisePropertyChanged("AutoJobType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// JobInstancelist
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobInstanceInfos", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.UAServiceLib.JobStatistikInfos))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.UAServiceLib.JobStatistikInfosSimple))]
    public class JobInstanceInfos : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAManagement.CManageError ErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAServiceLib.JobInstanceInfo[] InstancesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UAManagement.CManageError Error {
            get {
                return this.ErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorField, value) != true)) {
                    this.ErrorField = value;
                    this.RaisePropertyChanged("Error");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UAServiceLib.JobInstanceInfo[] Instances {
            get {
                return this.InstancesField;
            }
            set {
                if ((object.ReferenceEquals(this.InstancesField, value) != true)) {
                    this.InstancesField = value;
                    this.RaisePropertyChanged("Instances");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Fibu Information
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FibuInfo", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    public class FibuInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FibuField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSbaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Fibu {
            get {
                return this.FibuField;
            }
            set {
                if ((this.FibuField.Equals(value) != true)) {
                    this.FibuField = value;
                    this.RaisePropertyChanged("Fibu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSba {
            get {
                return this.IsSbaField;
            }
            set {
                if ((this.IsSbaField.Equals(value) != true)) {
                    this.IsSbaField = value;
                    this.RaisePropertyChanged("IsSba");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Indexdaten
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UDIndexData", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public class UDIndexData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> MainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAServiceLib.SplitData[] SplitEntrysField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Main {
            get {
                return this.MainField;
            }
            set {
                if ((object.ReferenceEquals(this.MainField, value) != true)) {
                    this.MainField = value;
                    this.RaisePropertyChanged("Main");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UAServiceLib.SplitData[] SplitEntrys {
            get {
                return this.SplitEntrysField;
            }
            set {
                if ((object.ReferenceEquals(this.SplitEntrysField, value) != true)) {
                    this.SplitEntrysField = value;
                    this.RaisePropertyChanged("SplitEntrys");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Split- Indexdaten
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SplitData", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public class SplitData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BELEGFELD2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double BRUTTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BUCHFLAGField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BUTEXTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int GKONTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HEFT_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KOST1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KOST2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KOSTMENGEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double MWSTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double NETTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SL_BUField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SPLITNRField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BELEGFELD2 {
            get {
                return this.BELEGFELD2Field;
            }
            set {
                if ((object.ReferenceEquals(this.BELEGFELD2Field, value) != true)) {
                    this.BELEGFELD2Field = value;
                    this.RaisePropertyChanged("BELEGFELD2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double BRUTTO {
            get {
                return this.BRUTTOField;
            }
            set {
                if ((this.BRUTTOField.Equals(value) != true)) {
                    this.BRUTTOField = value;
                    this.RaisePropertyChanged("BRUTTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BUCHFLAG {
            get {
                return this.BUCHFLAGField;
            }
            set {
                if ((this.BUCHFLAGField.Equals(value) != true)) {
                    this.BUCHFLAGField = value;
                    this.RaisePropertyChanged("BUCHFLAG");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BUTEXT {
            get {
                return this.BUTEXTField;
            }
            set {
                if ((object.ReferenceEquals(this.BUTEXTField, value) != true)) {
                    this.BUTEXTField = value;
                    this.RaisePropertyChanged("BUTEXT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int GKONTO {
            get {
                return this.GKONTOField;
            }
            set {
                if ((this.GKONTOField.Equals(value) != true)) {
                    this.GKONTOField = value;
                    this.RaisePropertyChanged("GKONTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HEFT_ID {
            get {
                return this.HEFT_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.HEFT_IDField, value) != true)) {
                    this.HEFT_IDField = value;
                    this.RaisePropertyChanged("HEFT_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOST1 {
            get {
                return this.KOST1Field;
            }
            set {
                if ((object.ReferenceEquals(this.KOST1Field, value) != true)) {
                    this.KOST1Field = value;
                    this.RaisePropertyChanged("KOST1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOST2 {
            get {
                return this.KOST2Field;
            }
            set {
                if ((object.ReferenceEquals(this.KOST2Field, value) != true)) {
                    this.KOST2Field = value;
                    this.RaisePropertyChanged("KOST2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOSTMENGE {
            get {
                return this.KOSTMENGEField;
            }
            set {
                if ((object.ReferenceEquals(this.KOSTMENGEField, value) != true)) {
                    this.KOSTMENGEField = value;
                    this.RaisePropertyChanged("KOSTMENGE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MWST {
            get {
                return this.MWSTField;
            }
            set {
                if ((this.MWSTField.Equals(value) != true)) {
                    this.MWSTField = value;
                    this.RaisePropertyChanged("MWST");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double NETTO {
            get {
                return this.NETTOField;
            }
            set {
                if ((this.NETTOField.Equals(value) != true)) {
                    this.NETTOField = value;
                    this.RaisePropertyChanged("NETTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SL_BU {
            get {
                return this.SL_BUField;
            }
            set {
                if ((object.ReferenceEquals(this.SL_BUField, value) != true)) {
                    this.SL_BUField = value;
                    this.RaisePropertyChanged("SL_BU");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SPLITNR {
            get {
                return this.SPLITNRField;
            }
            set {
                if ((this.SPLITNRField.Equals(value) != true)) {
                    this.SPLITNRField = value;
                    this.RaisePropertyChanged("SPLITNR");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Indexdaten
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UDIndexData_VALLERA", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    public class UDIndexData_VALLERA : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> MainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAServiceLib.SplitData_VALLERA[] SplitEntrysField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Main {
            get {
                return this.MainField;
            }
            set {
                if ((object.ReferenceEquals(this.MainField, value) != true)) {
                    this.MainField = value;
                    this.RaisePropertyChanged("Main");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UAServiceLib.SplitData_VALLERA[] SplitEntrys {
            get {
                return this.SplitEntrysField;
            }
            set {
                if ((object.ReferenceEquals(this.SplitEntrysField, value) != true)) {
                    this.SplitEntrysField = value;
                    this.RaisePropertyChanged("SplitEntrys");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
