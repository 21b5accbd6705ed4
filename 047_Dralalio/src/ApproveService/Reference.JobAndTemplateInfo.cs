namespace Dralalio.ApproveService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CJobInfo_ANG2", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public class CJobInfo_ANG2 : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ABSENDERField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ACTIVITY_INSTANCE_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AbsendernameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BearbeiterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BearbeiterNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BetriebNrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsUnidesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DocIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.ActivityExpireInfo[] ExpireInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ISPOSTBACKWFField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IS_RUECKFRAGEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IS_RUECKFRAGE_CANCELDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.WorkflowExtraInfo[] Info1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.WorkflowExtraInfo[] InfoExtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsGruppeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsLockedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KanzleiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KuerzelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KuerzelnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Label1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Label2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MandNrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MandantNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ModulField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.CNextExpireInfo NextExpireInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int POSTBACKTYPEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string POSTBACK_REASONField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime POSTBACK_TIMESTAMPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string POSTBACK_TRIGGERKEYField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int POSTBACK_TRIGGERTYPEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RUECKFRAGE_CANCELED_FROMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RUECKFRAGE_COMPLETED_FROMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RUECKFRAGE_COMPLETED_FROM_FULLNAMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RUECKFRAGE_FROMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RUECKFRAGE_FROM_FULLNAMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SourceModulField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StackIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TS_RUECKFRAGE_BEGINField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TS_RUECKFRAGE_COMPLETEDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TS_RUECKFRAGE_ELAPSEDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime Time_StampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool WEPruefungField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WF_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WF_INSTANCEIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime dtExpireField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sPOSTBACK_CUSTOM_STRINGField;
        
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
        public string ABSENDER {
            get {
                return this.ABSENDERField;
            }
            set {
                if ((object.ReferenceEquals(this.ABSENDERField, value) != true)) {
                    this.ABSENDERField = value;
                    this.RaisePropertyChanged("ABSENDER");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ACTIVITY_INSTANCE_ID {
            get {
                return this.ACTIVITY_INSTANCE_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.ACTIVITY_INSTANCE_IDField, value) != true)) {
                    this.ACTIVITY_INSTANCE_IDField = value;
                    this.RaisePropertyChanged("ACTIVITY_INSTANCE_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Absendername {
            get {
                return this.AbsendernameField;
            }
            set {
                if ((object.ReferenceEquals(this.AbsendernameField, value) != true)) {
                    this.AbsendernameField = value;
                    this.RaisePropertyChanged("Absendername");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Bearbeiter {
            get {
                return this.BearbeiterField;
            }
            set {
                if ((object.ReferenceEquals(this.BearbeiterField, value) != true)) {
                    this.BearbeiterField = value;
                    this.RaisePropertyChanged("Bearbeiter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BearbeiterName {
            get {
                return this.BearbeiterNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BearbeiterNameField, value) != true)) {
                    this.BearbeiterNameField = value;
                    this.RaisePropertyChanged("BearbeiterName");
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
        public bool ContainsUnides {
            get {
                return this.ContainsUnidesField;
            }
            set {
                if ((this.ContainsUnidesField.Equals(value) != true)) {
                    this.ContainsUnidesField = value;
                    this.RaisePropertyChanged("ContainsUnides");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocID {
            get {
                return this.DocIDField;
            }
            set {
                if ((object.ReferenceEquals(this.DocIDField, value) != true)) {
                    this.DocIDField = value;
                    this.RaisePropertyChanged("DocID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.ActivityExpireInfo[] ExpireInfo {
            get {
                return this.ExpireInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpireInfoField, value) != true)) {
                    this.ExpireInfoField = value;
                    this.RaisePropertyChanged("ExpireInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Header {
            get {
                return this.HeaderField;
            }
            set {
                if ((object.ReferenceEquals(this.HeaderField, value) != true)) {
                    this.HeaderField = value;
                    this.RaisePropertyChanged("Header");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ISPOSTBACKWF {
            get {
                return this.ISPOSTBACKWFField;
            }
            set {
                if ((this.ISPOSTBACKWFField.Equals(value) != true)) {
                    this.ISPOSTBACKWFField = value;
                    this.RaisePropertyChanged("ISPOSTBACKWF");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IS_RUECKFRAGE {
            get {
                return this.IS_RUECKFRAGEField;
            }
            set {
                if ((this.IS_RUECKFRAGEField.Equals(value) != true)) {
                    this.IS_RUECKFRAGEField = value;
                    this.RaisePropertyChanged("IS_RUECKFRAGE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IS_RUECKFRAGE_CANCELD {
            get {
                return this.IS_RUECKFRAGE_CANCELDField;
            }
            set {
                if ((this.IS_RUECKFRAGE_CANCELDField.Equals(value) != true)) {
                    this.IS_RUECKFRAGE_CANCELDField = value;
                    this.RaisePropertyChanged("IS_RUECKFRAGE_CANCELD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.WorkflowExtraInfo[] Info1 {
            get {
                return this.Info1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Info1Field, value) != true)) {
                    this.Info1Field = value;
                    this.RaisePropertyChanged("Info1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.WorkflowExtraInfo[] InfoExt {
            get {
                return this.InfoExtField;
            }
            set {
                if ((object.ReferenceEquals(this.InfoExtField, value) != true)) {
                    this.InfoExtField = value;
                    this.RaisePropertyChanged("InfoExt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGruppe {
            get {
                return this.IsGruppeField;
            }
            set {
                if ((this.IsGruppeField.Equals(value) != true)) {
                    this.IsGruppeField = value;
                    this.RaisePropertyChanged("IsGruppe");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsLocked {
            get {
                return this.IsLockedField;
            }
            set {
                if ((this.IsLockedField.Equals(value) != true)) {
                    this.IsLockedField = value;
                    this.RaisePropertyChanged("IsLocked");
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
        public string Kuerzel {
            get {
                return this.KuerzelField;
            }
            set {
                if ((object.ReferenceEquals(this.KuerzelField, value) != true)) {
                    this.KuerzelField = value;
                    this.RaisePropertyChanged("Kuerzel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Kuerzelname {
            get {
                return this.KuerzelnameField;
            }
            set {
                if ((object.ReferenceEquals(this.KuerzelnameField, value) != true)) {
                    this.KuerzelnameField = value;
                    this.RaisePropertyChanged("Kuerzelname");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Label1 {
            get {
                return this.Label1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Label1Field, value) != true)) {
                    this.Label1Field = value;
                    this.RaisePropertyChanged("Label1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Label2 {
            get {
                return this.Label2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Label2Field, value) != true)) {
                    this.Label2Field = value;
                    this.RaisePropertyChanged("Label2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MandNr {
            get {
                return this.MandNrField;
            }
            set {
                if ((this.MandNrField.Equals(value) != true)) {
                    this.MandNrField = value;
                    this.RaisePropertyChanged("MandNr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MandantName {
            get {
                return this.MandantNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MandantNameField, value) != true)) {
                    this.MandantNameField = value;
                    this.RaisePropertyChanged("MandantName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Modul {
            get {
                return this.ModulField;
            }
            set {
                if ((this.ModulField.Equals(value) != true)) {
                    this.ModulField = value;
                    this.RaisePropertyChanged("Modul");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.CNextExpireInfo NextExpireInfo {
            get {
                return this.NextExpireInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.NextExpireInfoField, value) != true)) {
                    this.NextExpireInfoField = value;
                    this.RaisePropertyChanged("NextExpireInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int POSTBACKTYPE {
            get {
                return this.POSTBACKTYPEField;
            }
            set {
                if ((this.POSTBACKTYPEField.Equals(value) != true)) {
                    this.POSTBACKTYPEField = value;
                    this.RaisePropertyChanged("POSTBACKTYPE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string POSTBACK_REASON {
            get {
                return this.POSTBACK_REASONField;
            }
            set {
                if ((object.ReferenceEquals(this.POSTBACK_REASONField, value) != true)) {
                    this.POSTBACK_REASONField = value;
                    this.RaisePropertyChanged("POSTBACK_REASON");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime POSTBACK_TIMESTAMP {
            get {
                return this.POSTBACK_TIMESTAMPField;
            }
            set {
                if ((this.POSTBACK_TIMESTAMPField.Equals(value) != true)) {
                    this.POSTBACK_TIMESTAMPField = value;
                    this.RaisePropertyChanged("POSTBACK_TIMESTAMP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string POSTBACK_TRIGGERKEY {
            get {
                return this.POSTBACK_TRIGGERKEYField;
            }
            set {
                if ((object.ReferenceEquals(this.POSTBACK_TRIGGERKEYField, value) != true)) {
                    this.POSTBACK_TRIGGERKEYField = value;
                    this.RaisePropertyChanged("POSTBACK_TRIGGERKEY");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int POSTBACK_TRIGGERTYPE {
            get {
                return this.POSTBACK_TRIGGERTYPEField;
            }
            set {
                if ((this.POSTBACK_TRIGGERTYPEField.Equals(value) != true)) {
                    this.POSTBACK_TRIGGERTYPEField = value;
                    this.RaisePropertyChanged("POSTBACK_TRIGGERTYPE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RUECKFRAGE_CANCELED_FROM {
            get {
                return this.RUECKFRAGE_CANCELED_FROMField;
            }
            set {
                if ((object.ReferenceEquals(this.RUECKFRAGE_CANCELED_FROMField, value) != true)) {
                    this.RUECKFRAGE_CANCELED_FROMField = value;
                    this.RaisePropertyChanged("RUECKFRAGE_CANCELED_FROM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RUECKFRAGE_COMPLETED_FROM {
            get {
                return this.RUECKFRAGE_COMPLETED_FROMField;
            }
            set {
                if ((object.ReferenceEquals(this.RUECKFRAGE_COMPLETED_FROMField, value) != true)) {
                    this.RUECKFRAGE_COMPLETED_FROMField = value;
                    this.RaisePropertyChanged("RUECKFRAGE_COMPLETED_FROM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RUECKFRAGE_COMPLETED_FROM_FULLNAME {
            get {
                return this.RUECKFRAGE_COMPLETED_FROM_FULLNAMEField;
            }
            set {
                if ((object.ReferenceEquals(this.RUECKFRAGE_COMPLETED_FROM_FULLNAMEField, value) != true)) {
                    this.RUECKFRAGE_COMPLETED_FROM_FULLNAMEField = value;
                    this.RaisePropertyChanged("RUECKFRAGE_COMPLETED_FROM_FULLNAME");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RUECKFRAGE_FROM {
            get {
                return this.RUECKFRAGE_FROMField;
            }
            set {
                if ((object.ReferenceEquals(this.RUECKFRAGE_FROMField, value) != true)) {
                    this.RUECKFRAGE_FROMField = value;
                    this.RaisePropertyChanged("RUECKFRAGE_FROM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RUECKFRAGE_FROM_FULLNAME {
            get {
                return this.RUECKFRAGE_FROM_FULLNAMEField;
            }
            set {
                if ((object.ReferenceEquals(this.RUECKFRAGE_FROM_FULLNAMEField, value) != true)) {
                    this.RUECKFRAGE_FROM_FULLNAMEField = value;
                    this.RaisePropertyChanged("RUECKFRAGE_FROM_FULLNAME");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SourceModul {
            get {
                return this.SourceModulField;
            }
            set {
                if ((this.SourceModulField.Equals(value) != true)) {
                    this.SourceModulField = value;
                    this.RaisePropertyChanged("SourceModul");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StackId {
            get {
                return this.StackIdField;
            }
            set {
                if ((object.ReferenceEquals(this.StackIdField, value) != true)) {
                    this.StackIdField = value;
                    this.RaisePropertyChanged("StackId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TS_RUECKFRAGE_BEGIN {
            get {
                return this.TS_RUECKFRAGE_BEGINField;
            }
            set {
                if ((this.TS_RUECKFRAGE_BEGINField.Equals(value) != true)) {
                    this.TS_RUECKFRAGE_BEGINField = value;
                    this.RaisePropertyChanged("TS_RUECKFRAGE_BEGIN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TS_RUECKFRAGE_COMPLETED {
            get {
                return this.TS_RUECKFRAGE_COMPLETEDField;
            }
            set {
                if ((this.TS_RUECKFRAGE_COMPLETEDField.Equals(value) != true)) {
                    this.TS_RUECKFRAGE_COMPLETEDField = value;
                    this.RaisePropertyChanged("TS_RUECKFRAGE_COMPLETED");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TS_RUECKFRAGE_ELAPSED {
            get {
                return this.TS_RUECKFRAGE_ELAPSEDField;
            }
            set {
                if ((this.TS_RUECKFRAGE_ELAPSEDField.Equals(value) != true)) {
                    this.TS_RUECKFRAGE_ELAPSEDField = value;
                    this.RaisePropertyChanged("TS_RUECKFRAGE_ELAPSED");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Time_Stamp {
            get {
                return this.Time_StampField;
            }
            set {
                if ((this.Time_StampField.Equals(value) != true)) {
                    this.Time_StampField = value;
                    this.RaisePropertyChanged("Time_Stamp");
                }
            }
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WF_ID {
            get {
                return this.WF_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.WF_IDField, value) != true)) {
                    this.WF_IDField = value;
                    this.RaisePropertyChanged("WF_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WF_INSTANCEID {
            get {
                return this.WF_INSTANCEIDField;
            }
            set {
                if ((object.ReferenceEquals(this.WF_INSTANCEIDField, value) != true)) {
                    this.WF_INSTANCEIDField = value;
                    this.RaisePropertyChanged("WF_INSTANCEID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime dtExpire {
            get {
                return this.dtExpireField;
            }
            set {
                if ((this.dtExpireField.Equals(value) != true)) {
                    this.dtExpireField = value;
                    this.RaisePropertyChanged("dtExpire");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sPOSTBACK_CUSTOM_STRING {
            get {
                return this.sPOSTBACK_CUSTOM_STRINGField;
            }
            set {
                if ((object.ReferenceEquals(this.sPOSTBACK_CUSTOM_STRINGField, value) != true)) {
                    this.sPOSTBACK_CUSTOM_STRINGField = value;
                    this.RaisePropertyChanged("sPOSTBACK_CUSTOM_STRING");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CNextExpireInfo", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public class CNextExpireInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ExpireDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludePostBackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsGlobalField;
        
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
        public System.DateTime ExpireDate {
            get {
                return this.ExpireDateField;
            }
            set {
                if ((this.ExpireDateField.Equals(value) != true)) {
                    this.ExpireDateField = value;
                    this.RaisePropertyChanged("ExpireDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludePostBack {
            get {
                return this.IncludePostBackField;
            }
            set {
                if ((this.IncludePostBackField.Equals(value) != true)) {
                    this.IncludePostBackField = value;
                    this.RaisePropertyChanged("IncludePostBack");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGlobal {
            get {
                return this.IsGlobalField;
            }
            set {
                if ((this.IsGlobalField.Equals(value) != true)) {
                    this.IsGlobalField = value;
                    this.RaisePropertyChanged("IsGlobal");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkflowExtraInfo", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public class WorkflowExtraInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueField;
        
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
        public string Key {
            get {
                return this.KeyField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyField, value) != true)) {
                    this.KeyField = value;
                    this.RaisePropertyChanged("Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueField, value) != true)) {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CWFDataTemplate", Namespace="http://schemas.datacontract.org/2004/07/Types")]
    public class CWFDataTemplate : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.CWFDataField[] DataFieldsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsUsedByWorkflowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XAMLField;
        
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
        public Dralalio.ApproveService.CWFDataField[] DataFields {
            get {
                return this.DataFieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.DataFieldsField, value) != true)) {
                    this.DataFieldsField = value;
                    this.RaisePropertyChanged("DataFields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Guid {
            get {
                return this.GuidField;
            }
            set {
                if ((object.ReferenceEquals(this.GuidField, value) != true)) {
                    this.GuidField = value;
                    this.RaisePropertyChanged("Guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUsedByWorkflow {
            get {
                return this.IsUsedByWorkflowField;
            }
            set {
                if ((this.IsUsedByWorkflowField.Equals(value) != true)) {
                    this.IsUsedByWorkflowField = value;
                    this.RaisePropertyChanged("IsUsedByWorkflow");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="CWFDataTemplate.Result", Namespace="http://schemas.datacontract.org/2004/07/Types")]
        public enum Result : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FIELD_ALREADY_EXISTS = 1,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            ARCFIELD_ALREADY_EXISTS = 2,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            TEMPLATE_EXIST = 4,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            KEY_NOT_EXISTS = 8,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            REMOVE_ERROR = 16,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            CONNECTION_ERROR = 32,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            DELETE_FIELD_ERROR = 64,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            DELETE_TEMPLATE_ERROR = 128,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            INSERT_FIELD_ERROR = 256,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            OK = 512,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            NO_FIELDS = 1024,
        }
    }
}
