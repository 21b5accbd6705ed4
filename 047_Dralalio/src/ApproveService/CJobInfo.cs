namespace Dralalio.ApproveService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CJobInfo", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CJobInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ABSENDERField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AbsendernameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BearbeiterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BearbeiterNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BetriebNrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsREBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsUndefinedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsUnicaptureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsUnidesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DocIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ISPOSTBACKWFField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> Info1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> InfoExtField;
        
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
        private int MandNrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MandantNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ModulField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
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
        private int SourceModulField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StackIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime Time_StampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool WEPruefungField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WF_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WF_INSTANCEIDField;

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
        public bool ContainsREB {
            get {
                return this.ContainsREBField;
            }
            set {
                if ((this.ContainsREBField.Equals(value) != true)) {
                    this.ContainsREBField = value;
                    this.RaisePropertyChanged("ContainsREB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ContainsUndefined {
            get {
                return this.ContainsUndefinedField;
            }
            set {
                if ((this.ContainsUndefinedField.Equals(value) != true)) {
                    this.ContainsUndefinedField = value;
                    this.RaisePropertyChanged("ContainsUndefined");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ContainsUnicapture {
            get {
                return this.ContainsUnicaptureField;
            }
            set {
                if ((this.ContainsUnicaptureField.Equals(value) != true)) {
                    this.ContainsUnicaptureField = value;
                    this.RaisePropertyChanged("ContainsUnicapture");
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
        public System.Collections.Generic.Dictionary<string, string> Info1 {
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
        public System.Collections.Generic.Dictionary<string, string> InfoExt {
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
