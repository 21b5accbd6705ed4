/*
 * Data contracts exchanged with the approval service through the DataContractSerializer: workflow
 * field definitions with their selectable entries, archive users and groups, a configurable e-mail
 * text and a set of workflow summary flags. Every class keeps each value in a private backing
 * field behind a property marked DataMember, so the property name becomes the element name on the
 * wire. Most classes implement INotifyPropertyChanged and raise PropertyChanged from a setter only
 * after the backing field has changed, while WorkflowConfigurableEMail raises nothing.
 * WorkflowDataField nests an array of FieldData and uses the FieldTypes enum nested in
 * CWFDataField. ArchivGroup and ArchivUser extend UAMember and report their changes through its
 * protected raiser, and all state is held per instance.
 */
namespace Dralalio.ApproveService {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="WorkflowDataField", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public partial class WorkflowDataField : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds elements from an incoming message that match no DataMember and writes them back
        /// when this same object is serialized again, so members a newer service adds are not lost
        /// on a round trip. NonSerialized keeps it out of formatter-based serialization; only the
        /// data-contract path carries it.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField matters only to formatter-based ([Serializable]) deserialization: a stream
        /// that lacks this field still loads and leaves it at its default, null here. The
        /// data-contract path ignores these attributes and works from the DataMember properties
        /// below.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AliasField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ArcFieldField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.FieldData[] DataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAManagement.Helpers.enumMaskenElemente FieldArtField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FieldLabelField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.CWFDataField.FieldTypes FieldTypesEnumField;
        
        /// <summary>
        /// A string, not System.Guid: nothing here parses it or checks its format, so any text, or
        /// null, is stored as given.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GuidField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasAppendedFieldField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasPflichtFeldField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string INFOField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        /// <summary>
        /// Defaults to 0 when the element is absent; the setter accepts any int, including a
        /// negative one.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TABField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TemplateGuidField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypField;
        
        /// <summary>
        /// XmlIgnore stops an XmlSerializer from trying to write the extension store, and
        /// Browsable(false) hides it from property grids. Unlike the other properties, assigning it
        /// raises no PropertyChanged. Of the classes here, only this one puts XmlIgnore on
        /// ExtensionData.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// The guard compares references, not text. If the property holds "A" and is set to a
        /// different string instance that also reads "A", such as one built at run time, the setter
        /// stores it again and raises PropertyChanged a second time. Reassigning the very same
        /// instance raises nothing. The notifying string setters in these classes all follow this
        /// rule.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Alias {
            get {
                return this.AliasField;
            }
            set {
                if ((object.ReferenceEquals(this.AliasField, value) != true)) {
                    this.AliasField = value;
                    this.RaisePropertyChanged("Alias");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ArcField {
            get {
                return this.ArcFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ArcFieldField, value) != true)) {
                    this.ArcFieldField = value;
                    this.RaisePropertyChanged("ArcField");
                }
            }
        }
        
        /// <summary>
        /// Only the array reference is compared. Writing into an element, as in Data[0] =
        /// otherEntry, raises nothing, while assigning a new array raises PropertyChanged("Data")
        /// even when it holds the same entries.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.FieldData[] Data {
            get {
                return this.DataField;
            }
            set {
                if ((object.ReferenceEquals(this.DataField, value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        /// <summary>
        /// Compared with Equals, so reassigning the value already held raises nothing; only a
        /// different value updates the field and notifies.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public UAManagement.Helpers.enumMaskenElemente FieldArt {
            get {
                return this.FieldArtField;
            }
            set {
                if ((this.FieldArtField.Equals(value) != true)) {
                    this.FieldArtField = value;
                    this.RaisePropertyChanged("FieldArt");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldLabel {
            get {
                return this.FieldLabelField;
            }
            set {
                if ((object.ReferenceEquals(this.FieldLabelField, value) != true)) {
                    this.FieldLabelField = value;
                    this.RaisePropertyChanged("FieldLabel");
                }
            }
        }
        
        /// <summary>
        /// The enum is nested in CWFDataField, so its contract name is CWFDataField.FieldTypes in
        /// the Types namespace, although WorkflowDataField itself is in the ApproveService
        /// namespace. Moving or renaming the enum changes what the serializer expects to read.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.CWFDataField.FieldTypes FieldTypesEnum {
            get {
                return this.FieldTypesEnumField;
            }
            set {
                if ((this.FieldTypesEnumField.Equals(value) != true)) {
                    this.FieldTypesEnumField = value;
                    this.RaisePropertyChanged("FieldTypesEnum");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// Like every bool setter here, assigning the value already held raises nothing. Only a
        /// flip from false to true, or back, stores the value and notifies.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasAppendedField {
            get {
                return this.HasAppendedFieldField;
            }
            set {
                if ((this.HasAppendedFieldField.Equals(value) != true)) {
                    this.HasAppendedFieldField = value;
                    this.RaisePropertyChanged("HasAppendedField");
                }
            }
        }
        
        /// <summary>
        /// Reads as false when the message omits the element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasPflichtFeld {
            get {
                return this.HasPflichtFeldField;
            }
            set {
                if ((this.HasPflichtFeldField.Equals(value) != true)) {
                    this.HasPflichtFeldField = value;
                    this.RaisePropertyChanged("HasPflichtFeld");
                }
            }
        }
        
        /// <summary>
        /// WorkflowDataField has INFO, Alias, TAB and the Data entries, which CWFDataField lacks,
        /// while CWFDataField has GroupRole, which this class lacks.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string INFO {
            get {
                return this.INFOField;
            }
            set {
                if ((object.ReferenceEquals(this.INFOField, value) != true)) {
                    this.INFOField = value;
                    this.RaisePropertyChanged("INFO");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// An int compared by value: setting TAB to 3 when it already holds 3 raises nothing, while
        /// going from 3 to 4 stores the value and notifies once.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int TAB {
            get {
                return this.TABField;
            }
            set {
                if ((this.TABField.Equals(value) != true)) {
                    this.TABField = value;
                    this.RaisePropertyChanged("TAB");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TemplateGuid {
            get {
                return this.TemplateGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.TemplateGuidField, value) != true)) {
                    this.TemplateGuidField = value;
                    this.RaisePropertyChanged("TemplateGuid");
                }
            }
        }
        
        /// <summary>
        /// A plain string here, whereas CWFDataField.Typ is a System.Type, so copying a value
        /// between the two classes needs an explicit conversion in either direction.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Typ {
            get {
                return this.TypField;
            }
            set {
                if ((object.ReferenceEquals(this.TypField, value) != true)) {
                    this.TypField = value;
                    this.RaisePropertyChanged("Typ");
                }
            }
        }
        
        /// <summary>
        /// Raised only through RaisePropertyChanged from the setters, after the backing field holds
        /// the new value, so a handler that reads the property sees the update.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the delegate into a local before the null test, so a handler removed on another
        /// thread between the test and the call cannot leave a null to invoke. Handlers run
        /// synchronously on the setter's thread, and an exception thrown by one escapes the setter
        /// after the field has already changed.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="FieldData", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public partial class FieldData : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Keeps any FieldData elements the contract does not know, so they survive being read and
        /// then written back; formatter-based serialization skips this field.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Nothing here requires both strings to be set; either stays null when its element is
        /// missing from the message.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ENTRYField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ENTRY_DESCRIPTIONField;
        
        /// <summary>
        /// Has no XmlIgnore, unlike WorkflowDataField.ExtensionData, and raises no notification
        /// when it is replaced.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// The property name, including its capitals and underscores, is the element name on the
        /// wire. Renaming the property without a matching DataMember Name would stop the element
        /// from matching, and the value would stay null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ENTRY {
            get {
                return this.ENTRYField;
            }
            set {
                if ((object.ReferenceEquals(this.ENTRYField, value) != true)) {
                    this.ENTRYField = value;
                    this.RaisePropertyChanged("ENTRY");
                }
            }
        }
        
        /// <summary>
        /// Same rule as ENTRY: an equal string held in a different instance still counts as a
        /// change and notifies.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ENTRY_DESCRIPTION {
            get {
                return this.ENTRY_DESCRIPTIONField;
            }
            set {
                if ((object.ReferenceEquals(this.ENTRY_DESCRIPTIONField, value) != true)) {
                    this.ENTRY_DESCRIPTIONField = value;
                    this.RaisePropertyChanged("ENTRY_DESCRIPTION");
                }
            }
        }
        
        /// <summary>
        /// Each instance notifies only its own subscribers; a change to one FieldData says nothing
        /// to the WorkflowDataField that holds it in its Data array.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Uses the same copy-then-invoke pattern as the other raisers and is called only after a
        /// backing field has been updated.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CWFDataField", Namespace="http://schemas.datacontract.org/2004/07/Types")]
    public partial class CWFDataField : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Extension store for this contract, which lives in the Types namespace. Unknown elements
        /// are kept per instance and written back the next time that same object is serialized.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// ArcField has the same name and type as the matching member of WorkflowDataField, so its
        /// value copies over directly; Typ is the shared member whose type differs.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ArcFieldField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAManagement.Helpers.enumMaskenElemente FieldArtField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FieldLabelField;
        
        /// <summary>
        /// Starts at 0, outside the nested enum's members; see FieldTypes below for what that means
        /// when writing.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dralalio.ApproveService.CWFDataField.FieldTypes FieldTypesEnumField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GuidField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasAppendedFieldField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasPflichtFeldField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TemplateGuidField;
        
        /// <summary>
        /// Holds a System.Type object rather than a type name, unlike WorkflowDataField.Typ.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Type TypField;
        
        /// <summary>
        /// Declared last but exposed first. DataMembers without an Order are written
        /// alphabetically, so neither position affects the message.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroupRoleField;
        
        /// <summary>
        /// On the wire GroupRole is written after FieldTypesEnum and before Guid, whatever its
        /// place in the source.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GroupRole {
            get {
                return this.GroupRoleField;
            }
            set {
                if ((object.ReferenceEquals(this.GroupRoleField, value) != true)) {
                    this.GroupRoleField = value;
                    this.RaisePropertyChanged("GroupRole");
                }
            }
        }
        
        /// <summary>
        /// Has no XmlIgnore; Browsable(false) only hides it from property grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Compared by reference like the other strings. Assigning null when the field already
        /// holds null raises nothing, because two nulls count as the same reference.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ArcField {
            get {
                return this.ArcFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ArcFieldField, value) != true)) {
                    this.ArcFieldField = value;
                    this.RaisePropertyChanged("ArcField");
                }
            }
        }
        
        /// <summary>
        /// Compared by value with Equals, so assigning the same value twice gives a single
        /// notification.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public UAManagement.Helpers.enumMaskenElemente FieldArt {
            get {
                return this.FieldArtField;
            }
            set {
                if ((this.FieldArtField.Equals(value) != true)) {
                    this.FieldArtField = value;
                    this.RaisePropertyChanged("FieldArt");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldLabel {
            get {
                return this.FieldLabelField;
            }
            set {
                if ((object.ReferenceEquals(this.FieldLabelField, value) != true)) {
                    this.FieldLabelField = value;
                    this.RaisePropertyChanged("FieldLabel");
                }
            }
        }
        
        /// <summary>
        /// Uses the enum nested in this class. WorkflowDataField refers to the same type, so both
        /// classes share one set of allowed values.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Dralalio.ApproveService.CWFDataField.FieldTypes FieldTypesEnum {
            get {
                return this.FieldTypesEnumField;
            }
            set {
                if ((this.FieldTypesEnumField.Equals(value) != true)) {
                    this.FieldTypesEnumField = value;
                    this.RaisePropertyChanged("FieldTypesEnum");
                }
            }
        }
        
        /// <summary>
        /// Free text, like WorkflowDataField.Guid; nothing checks that it parses as a GUID.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// Reads as false when the element is absent; only a real change of value notifies.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasAppendedField {
            get {
                return this.HasAppendedFieldField;
            }
            set {
                if ((this.HasAppendedFieldField.Equals(value) != true)) {
                    this.HasAppendedFieldField = value;
                    this.RaisePropertyChanged("HasAppendedField");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasPflichtFeld {
            get {
                return this.HasPflichtFeldField;
            }
            set {
                if ((this.HasPflichtFeldField.Equals(value) != true)) {
                    this.HasPflichtFeldField = value;
                    this.RaisePropertyChanged("HasPflichtFeld");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TemplateGuid {
            get {
                return this.TemplateGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.TemplateGuidField, value) != true)) {
                    this.TemplateGuidField = value;
                    this.RaisePropertyChanged("TemplateGuid");
                }
            }
        }
        
        /// <summary>
        /// Compared by reference. At run time one type maps to one Type object, so assigning
        /// typeof(string) twice gives one notification, and switching to a different type notifies
        /// again.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Type Typ {
            get {
                return this.TypField;
            }
            set {
                if ((object.ReferenceEquals(this.TypField, value) != true)) {
                    this.TypField = value;
                    this.RaisePropertyChanged("Typ");
                }
            }
        }
        
        /// <summary>
        /// Declared separately in each class, so subscribers to a WorkflowDataField hear nothing
        /// when a CWFDataField changes.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same copy-then-invoke pattern as the other raisers, called after each backing field
        /// update.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// The serializer matches the dotted contract name CWFDataField.FieldTypes in the Types
        /// namespace. Each member below has an EnumMember without a Value, so it is written as its
        /// name, not as its number.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="CWFDataField.FieldTypes", Namespace="http://schemas.datacontract.org/2004/07/Types")]
        public enum FieldTypes {
            
            /// <summary>
            /// Versteckt is 1, not 0, so no member covers the default value of a fresh field.
            /// </summary>
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Versteckt = 1,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Bearbeiten = 2,
            
            /// <summary>
            /// The values 1, 2 and 4 are powers of two, but the enum has no Flags attribute. A
            /// combination such as 3 (Versteckt | Bearbeiten) has no member, and the
            /// DataContractSerializer rejects it when writing, so a field may hold only one of the
            /// three values at a time.
            /// </summary>
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Information = 4,
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UAMember", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.ApproveService.ArchivGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Dralalio.ApproveService.ArchivUser))]
    public partial class UAMember : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Base contract for archive users and groups. The KnownType attributes let an ArchivGroup
        /// or ArchivUser travel where a UAMember is declared. A further subclass needs its own
        /// KnownType entry, or the serializer rejects instances of it. This contract's namespace
        /// ends in Dralalio, while both subclasses use ApproveService. Each must match what the
        /// service declares.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Checked, IsInfo and TypeToGenerate read as false, false and 0 when the message omits
        /// them.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CheckedField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsInfoField;
        
        /// <summary>
        /// A bare int: the setter stores any value and checks it against no list of allowed
        /// numbers.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TypeToGenerateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FullnameField;
        
        /// <summary>
        /// Defaults to 0, which sets neither ICON_TYPE bit.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAMember.ICON_TYPE IconTypeField;
        
        /// <summary>
        /// Identity and Name are separate strings; nothing here derives one from the other or keeps
        /// them in step.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentityField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        /// <summary>
        /// One extension store per instance, inherited by ArchivGroup and ArchivUser, so unknown
        /// elements in a subclass message land here too.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Checked {
            get {
                return this.CheckedField;
            }
            set {
                if ((this.CheckedField.Equals(value) != true)) {
                    this.CheckedField = value;
                    this.RaisePropertyChanged("Checked");
                }
            }
        }
        
        /// <summary>
        /// Declared between Checked and IsInfo, but in alphabetical wire order it is written last
        /// of UAMember's members.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int TypeToGenerate {
            get {
                return this.TypeToGenerateField;
            }
            set {
                if ((this.TypeToGenerateField.Equals(value) != true)) {
                    this.TypeToGenerateField = value;
                    this.RaisePropertyChanged("TypeToGenerate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsInfo {
            get {
                return this.IsInfoField;
            }
            set {
                if ((this.IsInfoField.Equals(value) != true)) {
                    this.IsInfoField = value;
                    this.RaisePropertyChanged("IsInfo");
                }
            }
        }
        
        /// <summary>
        /// Compared by reference: replacing one null with another raises nothing, while a new
        /// instance with the same text notifies.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Fullname {
            get {
                return this.FullnameField;
            }
            set {
                if ((object.ReferenceEquals(this.FullnameField, value) != true)) {
                    this.FullnameField = value;
                    this.RaisePropertyChanged("Fullname");
                }
            }
        }
        
        /// <summary>
        /// Compared by value. Going from BENUTZER (1) to BENUTZER | GRUPPE (3) counts as a change
        /// and notifies, while setting 1 again does not.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public UAMember.ICON_TYPE IconType {
            get {
                return this.IconTypeField;
            }
            set {
                if ((this.IconTypeField.Equals(value) != true)) {
                    this.IconTypeField = value;
                    this.RaisePropertyChanged("IconType");
                }
            }
        }
        
        /// <summary>
        /// The guard skips only an identical reference, so a new string with the same identity text
        /// still raises PropertyChanged("Identity").
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Identity {
            get {
                return this.IdentityField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentityField, value) != true)) {
                    this.IdentityField = value;
                    this.RaisePropertyChanged("Identity");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// The one event for the whole hierarchy. The subclasses declare no event of their own, so
        /// subscribers here are also told about Beschreibung, EMail and Kuerzel.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Protected so that ArchivGroup and ArchivUser can notify through the base event, because
        /// a derived class cannot invoke an inherited field-like event directly.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Flags lets a value combine members: 3 is BENUTZER | GRUPPE. The serializer writes such a
        /// value as a list of member names rather than as a number.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [global::System.FlagsAttribute()]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="UAMember.ICON_TYPE", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
        public enum ICON_TYPE {
            
            /// <summary>
            /// BENUTZER and GRUPPE occupy different bits, 1 and 2, so a mask test for one is not
            /// affected by the other.
            /// </summary>
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            BENUTZER = 1,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            GRUPPE = 2,
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ArchivGroup", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public partial class ArchivGroup : Dralalio.ApproveService.UAMember {
        
        /// <summary>
        /// Adds one member to the inherited ones; the serializer writes UAMember's members first
        /// and Beschreibung after them.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BeschreibungField;
        
        /// <summary>
        /// Notifies through the inherited protected raiser, so UAMember's PropertyChanged reports
        /// "Beschreibung".
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Beschreibung {
            get {
                return this.BeschreibungField;
            }
            set {
                if ((object.ReferenceEquals(this.BeschreibungField, value) != true)) {
                    this.BeschreibungField = value;
                    this.RaisePropertyChanged("Beschreibung");
                }
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="WorkflowConfigurableEMail", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public partial class WorkflowConfigurableEMail : object {
        
        /// <summary>
        /// This class implements neither INotifyPropertyChanged nor IExtensibleDataObject. Its
        /// setters store values silently, and elements the contract does not know are dropped when
        /// a message is read.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubjectField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        /// <summary>
        /// Held by reference; the Error setter skips only a reassignment of the same instance.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAManagement.CManageError ErrorField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsStandardTextField;
        
        /// <summary>
        /// The guard only avoids rewriting the same reference, and no event is raised, so any
        /// assignment ends with the new value stored.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Subject {
            get {
                return this.SubjectField;
            }
            set {
                if ((object.ReferenceEquals(this.SubjectField, value) != true)) {
                    this.SubjectField = value;
                }
            }
        }
        
        /// <summary>
        /// Stays null when the message has no Message element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public UAManagement.CManageError Error {
            get {
                return this.ErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorField, value) != true)) {
                    this.ErrorField = value;
                }
            }
        }
        
        /// <summary>
        /// Reads as false when the element is absent from the message.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsStandardText {
            get {
                return this.IsStandardTextField;
            }
            set {
                if ((object.ReferenceEquals(this.IsStandardTextField, value) != true)) {
                    this.IsStandardTextField = value;
                }
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ArchivUser", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public partial class ArchivUser : Dralalio.ApproveService.UAMember {
        
        /// <summary>
        /// Adds EMail and Kuerzel to the inherited members; the serializer writes UAMember's
        /// members first, then EMail, then Kuerzel.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EMailField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KuerzelField;
        
        /// <summary>
        /// Stored as given; nothing here checks that the text is a well-formed address.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string EMail {
            get {
                return this.EMailField;
            }
            set {
                if ((object.ReferenceEquals(this.EMailField, value) != true)) {
                    this.EMailField = value;
                    this.RaisePropertyChanged("EMail");
                }
            }
        }
        
        /// <summary>
        /// Notifies through UAMember's protected raiser with the name "Kuerzel".
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CWFInfo", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public partial class CWFInfo : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Keeps unknown CWFInfo elements per instance and writes them back when the same object is
        /// serialized again.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Nine of the thirteen members are bool flags that read as false when absent; Name, WF_ID
        /// and XAMLName are strings and WFTYPE is an int.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsExternUserField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsREBField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsUndefinedField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsUnicaptureField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContainsUnidesField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HAS_EXPIRE_ACTIVITYField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool InactivField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SystemWorkflowField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool WEPruefungField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WF_IDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XAMLNameField;
        
        /// <summary>
        /// Declared last among the fields but first among the properties; neither position changes
        /// the message.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WFTYPEField;
        
        /// <summary>
        /// Members are written in alphabetical order, not source order, so WFTYPE comes after
        /// WEPruefung on the wire even though it is declared first here. An int compared by value,
        /// so the same number twice notifies once.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// Replacing the extension store raises no PropertyChanged, unlike the DataMember
        /// properties.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// The five Contains flags are independent booleans. Nothing here keeps them mutually
        /// exclusive, so any number of them may be true at once.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool ContainsExternUser {
            get {
                return this.ContainsExternUserField;
            }
            set {
                if ((this.ContainsExternUserField.Equals(value) != true)) {
                    this.ContainsExternUserField = value;
                    this.RaisePropertyChanged("ContainsExternUser");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// The capitals and underscores are part of the element name, so the property must keep
        /// this exact spelling to match the message.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HAS_EXPIRE_ACTIVITY {
            get {
                return this.HAS_EXPIRE_ACTIVITYField;
            }
            set {
                if ((this.HAS_EXPIRE_ACTIVITYField.Equals(value) != true)) {
                    this.HAS_EXPIRE_ACTIVITYField = value;
                    this.RaisePropertyChanged("HAS_EXPIRE_ACTIVITY");
                }
            }
        }
        
        /// <summary>
        /// The property name is the element name, so renaming Inactiv would stop the value from
        /// being read and leave it false.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Inactiv {
            get {
                return this.InactivField;
            }
            set {
                if ((this.InactivField.Equals(value) != true)) {
                    this.InactivField = value;
                    this.RaisePropertyChanged("Inactiv");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool SystemWorkflow {
            get {
                return this.SystemWorkflowField;
            }
            set {
                if ((this.SystemWorkflowField.Equals(value) != true)) {
                    this.SystemWorkflowField = value;
                    this.RaisePropertyChanged("SystemWorkflow");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// Stored as given; nothing here checks its format, and a new instance with the same text
        /// still notifies.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// Reference-compared like the other strings; null when the message has no XAMLName
        /// element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string XAMLName {
            get {
                return this.XAMLNameField;
            }
            set {
                if ((object.ReferenceEquals(this.XAMLNameField, value) != true)) {
                    this.XAMLNameField = value;
                    this.RaisePropertyChanged("XAMLName");
                }
            }
        }
        
        /// <summary>
        /// Subscribers are told only after a setter has stored a changed value; ExtensionData
        /// changes never reach them.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same copy-then-invoke pattern as the other raisers: a handler removed between the null
        /// test and the call cannot cause a null invocation, and handlers run on the setter's
        /// thread.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
