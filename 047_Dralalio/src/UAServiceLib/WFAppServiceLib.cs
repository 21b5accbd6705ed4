using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using common_cs;
using UAManagement;

namespace Dralalio.UAServiceLib
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="LoadBalancing", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    [SerializableAttribute()]
    public class LoadBalancing : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalFieldAttribute()]
        private int JobsField;

        [OptionalFieldAttribute()]
        private int PagesField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public int Jobs
        {
            get
            {
                return this.JobsField;
            }
            set
            {
                if ((this.JobsField.Equals(value) != true))
                {
                    this.JobsField = value;
                    this.RaisePropertyChanged("Jobs");
                }
            }
        }

        [DataMemberAttribute()]
        public int Pages
        {
            get
            {
                return this.PagesField;
            }
            set
            {
                if ((this.PagesField.Equals(value) != true))
                {
                    this.PagesField = value;
                    this.RaisePropertyChanged("Pages");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    //Jobstatistik
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobStatistikInfos", Namespace="http://schemas.datacontract.org/2004/07/Dralalio"), System.SerializableAttribute()]
    public class JobStatistikInfos : UAManagement.CManageError, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobInstanceInfo[] CompletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobInstanceInfo[] ErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobInstanceInfo[] InteruptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JobInstanceInfo[] RunningsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobInstanceInfo[] Completed
        {
            get
            {
                return this.CompletedField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CompletedField, value) != true))
                {
                    this.CompletedField = value;
                    this.RaisePropertyChanged("Completed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobInstanceInfo[] Error
        {
            get
            {
                return this.ErrorField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ErrorField, value) != true))
                {
                    this.ErrorField = value;
                    this.RaisePropertyChanged("Error");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobInstanceInfo[] Interupted
        {
            get
            {
                return this.InteruptedField;
            }
            set
            {
                if ((object.ReferenceEquals(this.InteruptedField, value) != true))
                {
                    this.InteruptedField = value;
                    this.RaisePropertyChanged("Interupted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobInstanceInfo[] Runnings
        {
            get
            {
                return this.RunningsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RunningsField, value) != true))
                {
                    this.RunningsField = value;
                    this.RaisePropertyChanged("Runnings");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "JobInstanceInfo", Namespace = "http://schemas.datacontract.org/2004/07/Dralalio")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.UAServiceLib.JobStatistikInfos))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.UAServiceLib.JobStatistikInfosSimple))]
    [System.SerializableAttribute()]
    public class JobInstanceInfo : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ANField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AbsenderField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BetreffField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BetriebNrField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompanyIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EXTMETADATAField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EmpfaengerArtField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAManagement.CManageError ErrorField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ErstelltField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FolderIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InfoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InstanceIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KanzleiField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MandNrField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SECURITYTOKENField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServerIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private common_cs.JobStatus StatusField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private common_cs.WF_MODUL WfModulField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AN
        {
            get
            {
                return this.ANField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ANField, value) != true))
                {
                    this.ANField = value;
                    this.RaisePropertyChanged("AN");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Absender
        {
            get
            {
                return this.AbsenderField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AbsenderField, value) != true))
                {
                    this.AbsenderField = value;
                    this.RaisePropertyChanged("Absender");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Betreff
        {
            get
            {
                return this.BetreffField;
            }
            set
            {
                if ((object.ReferenceEquals(this.BetreffField, value) != true))
                {
                    this.BetreffField = value;
                    this.RaisePropertyChanged("Betreff");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BetriebNr
        {
            get
            {
                return this.BetriebNrField;
            }
            set
            {
                if ((this.BetriebNrField.Equals(value) != true))
                {
                    this.BetriebNrField = value;
                    this.RaisePropertyChanged("BetriebNr");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyId
        {
            get
            {
                return this.CompanyIdField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CompanyIdField, value) != true))
                {
                    this.CompanyIdField = value;
                    this.RaisePropertyChanged("CompanyId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EXTMETADATA
        {
            get
            {
                return this.EXTMETADATAField;
            }
            set
            {
                if ((object.ReferenceEquals(this.EXTMETADATAField, value) != true))
                {
                    this.EXTMETADATAField = value;
                    this.RaisePropertyChanged("EXTMETADATA");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EmpfaengerArt
        {
            get
            {
                return this.EmpfaengerArtField;
            }
            set
            {
                if ((this.EmpfaengerArtField.Equals(value) != true))
                {
                    this.EmpfaengerArtField = value;
                    this.RaisePropertyChanged("EmpfaengerArt");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public UAManagement.CManageError Error
        {
            get
            {
                return this.ErrorField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ErrorField, value) != true))
                {
                    this.ErrorField = value;
                    this.RaisePropertyChanged("Error");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Erstellt
        {
            get
            {
                return this.ErstelltField;
            }
            set
            {
                if ((this.ErstelltField.Equals(value) != true))
                {
                    this.ErstelltField = value;
                    this.RaisePropertyChanged("Erstellt");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FolderID
        {
            get
            {
                return this.FolderIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FolderIDField, value) != true))
                {
                    this.FolderIDField = value;
                    this.RaisePropertyChanged("FolderID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Info
        {
            get
            {
                return this.InfoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.InfoField, value) != true))
                {
                    this.InfoField = value;
                    this.RaisePropertyChanged("Info");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstanceID
        {
            get
            {
                return this.InstanceIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.InstanceIDField, value) != true))
                {
                    this.InstanceIDField = value;
                    this.RaisePropertyChanged("InstanceID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Job
        {
            get
            {
                return this.JobField;
            }
            set
            {
                if ((object.ReferenceEquals(this.JobField, value) != true))
                {
                    this.JobField = value;
                    this.RaisePropertyChanged("Job");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Kanzlei
        {
            get
            {
                return this.KanzleiField;
            }
            set
            {
                if ((this.KanzleiField.Equals(value) != true))
                {
                    this.KanzleiField = value;
                    this.RaisePropertyChanged("Kanzlei");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MandNr
        {
            get
            {
                return this.MandNrField;
            }
            set
            {
                if ((this.MandNrField.Equals(value) != true))
                {
                    this.MandNrField = value;
                    this.RaisePropertyChanged("MandNr");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SECURITYTOKEN
        {
            get
            {
                return this.SECURITYTOKENField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SECURITYTOKENField, value) != true))
                {
                    this.SECURITYTOKENField = value;
                    this.RaisePropertyChanged("SECURITYTOKEN");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServerId
        {
            get
            {
                return this.ServerIdField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ServerIdField, value) != true))
                {
                    this.ServerIdField = value;
                    this.RaisePropertyChanged("ServerId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public common_cs.JobStatus Status
        {
            get
            {
                return this.StatusField;
            }
            set
            {
                if ((this.StatusField.Equals(value) != true))
                {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public common_cs.WF_MODUL WfModul
        {
            get
            {
                return this.WfModulField;
            }
            set
            {
                if ((this.WfModulField.Equals(value) != true))
                {
                    this.WfModulField = value;
                    this.RaisePropertyChanged("WfModul");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobStatistikInfosSimple", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    [System.SerializableAttribute()]
    public class JobStatistikInfosSimple : UAManagement.CManageError, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CompletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int InteruptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RunningsField;
        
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
        public int Completed {
            get {
                return this.CompletedField;
            }
            set {
                if ((this.CompletedField.Equals(value) != true)) {
                    this.CompletedField = value;
                    this.RaisePropertyChanged("Completed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Error {
            get {
                return this.ErrorField;
            }
            set {
                if ((this.ErrorField.Equals(value) != true)) {
                    this.ErrorField = value;
                    this.RaisePropertyChanged("Error");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Interupted {
            get {
                return this.InteruptedField;
            }
            set {
                if ((this.InteruptedField.Equals(value) != true)) {
                    this.InteruptedField = value;
                    this.RaisePropertyChanged("Interupted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Runnings {
            get {
                return this.RunningsField;
            }
            set {
                if ((this.RunningsField.Equals(value) != true)) {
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
