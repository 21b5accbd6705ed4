namespace Dralalio.ApproveService {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WFPoolItemInfo", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.ApproveService.WFPoolItemInfoExt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.ApproveService.WFPoolItemInfoExtV2))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.ApproveService.WorkflowStatistikInfos))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.ApproveService.WorkflowStatistikInfosSimple))]
    public partial class WFPoolItemInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAManagement.CManageError ErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool INACTIVField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RUNNING_INSTANCESField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SYSTEM_WORKFLOWField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SYS_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TEMPLATE_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TEMPLATE_NAMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool WEPruefungField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WFNAMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XAMLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WFTYPEField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WFTYPE {
            get {
                return this.WFTYPEField;
            }
            set {
                if ((this.WFTYPEField.Equals(value) != true)) {
                    this.WFTYPEField = value;
                    this.RaisePropertyChanged("WFTYPE");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool INACTIV {
            get {
                return this.INACTIVField;
            }
            set {
                if ((this.INACTIVField.Equals(value) != true)) {
                    this.INACTIVField = value;
                    this.RaisePropertyChanged("INACTIV");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RUNNING_INSTANCES {
            get {
                return this.RUNNING_INSTANCESField;
            }
            set {
                if ((this.RUNNING_INSTANCESField.Equals(value) != true)) {
                    this.RUNNING_INSTANCESField = value;
                    this.RaisePropertyChanged("RUNNING_INSTANCES");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SYSTEM_WORKFLOW {
            get {
                return this.SYSTEM_WORKFLOWField;
            }
            set {
                if ((this.SYSTEM_WORKFLOWField.Equals(value) != true)) {
                    this.SYSTEM_WORKFLOWField = value;
                    this.RaisePropertyChanged("SYSTEM_WORKFLOW");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SYS_ID {
            get {
                return this.SYS_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.SYS_IDField, value) != true)) {
                    this.SYS_IDField = value;
                    this.RaisePropertyChanged("SYS_ID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TEMPLATE_ID {
            get {
                return this.TEMPLATE_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.TEMPLATE_IDField, value) != true)) {
                    this.TEMPLATE_IDField = value;
                    this.RaisePropertyChanged("TEMPLATE_ID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TEMPLATE_NAME {
            get {
                return this.TEMPLATE_NAMEField;
            }
            set {
                if ((object.ReferenceEquals(this.TEMPLATE_NAMEField, value) != true)) {
                    this.TEMPLATE_NAMEField = value;
                    this.RaisePropertyChanged("TEMPLATE_NAME");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WEPruefung {
            get {
                return this.WEPruefungField;
            }
            set {
                if ((this.WEPruefungField.Equals(value) != true)) {
                    this.WEPruefungField = value;
                    this.RaisePropertyChanged("WEPruefung");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WFNAME {
            get {
                return this.WFNAMEField;
            }
            set {
                if ((object.ReferenceEquals(this.WFNAMEField, value) != true)) {
                    this.WFNAMEField = value;
                    this.RaisePropertyChanged("WFNAME");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XAML {
            get {
                return this.XAMLField;
            }
            set {
                if ((object.ReferenceEquals(this.XAMLField, value) != true)) {
                    this.XAMLField = value;
                    this.RaisePropertyChanged("XAML");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WFPoolItemInfoExt", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.ApproveService.WFPoolItemInfoExtV2))]
    public partial class WFPoolItemInfoExt : Dralalio.ApproveService.WFPoolItemInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BASE_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int REVISIONField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WFTypeField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public new int WFTYPE {
            get {
                return base.WFTYPE;
            }
            set {
                this.WFTypeField = value;
                base.WFTYPE = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BASE_ID {
            get {
                return this.BASE_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.BASE_IDField, value) != true)) {
                    this.BASE_IDField = value;
                    this.RaisePropertyChanged("BASE_ID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int REVISION {
            get {
                return this.REVISIONField;
            }
            set {
                if ((this.REVISIONField.Equals(value) != true)) {
                    this.REVISIONField = value;
                    this.RaisePropertyChanged("REVISION");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WFPoolItemInfoExtV2", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public partial class WFPoolItemInfoExtV2 : Dralalio.ApproveService.WFPoolItemInfoExt {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IS_LAST_VERSIONField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IS_LAST_VERSION {
            get {
                return this.IS_LAST_VERSIONField;
            }
            set {
                if ((this.IS_LAST_VERSIONField.Equals(value) != true)) {
                    this.IS_LAST_VERSIONField = value;
                    this.RaisePropertyChanged("IS_LAST_VERSION");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkflowStatistikInfos", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public partial class WorkflowStatistikInfos : UAManagement.CManageError, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.WorkflowInstanceInfo[] CompletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.WorkflowInstanceInfo[] ErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.WorkflowInstanceInfo[] InteruptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.WorkflowInstanceInfo[] RunningsField;
        
        /// <remarks/>
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.WorkflowInstanceInfo[] Completed {
            get {
                return this.CompletedField;
            }
            set {
                if ((object.ReferenceEquals(this.CompletedField, value) != true)) {
                    this.CompletedField = value;
                    this.RaisePropertyChanged("Completed");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.WorkflowInstanceInfo[] Error {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.WorkflowInstanceInfo[] Interupted {
            get {
                return this.InteruptedField;
            }
            set {
                if ((object.ReferenceEquals(this.InteruptedField, value) != true)) {
                    this.InteruptedField = value;
                    this.RaisePropertyChanged("Interupted");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.WorkflowInstanceInfo[] Runnings {
            get {
                return this.RunningsField;
            }
            set {
                if ((object.ReferenceEquals(this.RunningsField, value) != true)) {
                    this.RunningsField = value;
                    this.RaisePropertyChanged("Runnings");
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
