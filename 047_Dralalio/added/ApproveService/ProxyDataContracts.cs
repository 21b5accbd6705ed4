// Client-side data and message contracts of the approval service proxy (Dralalio.ApproveService),
// the part of the service reference that is missing from src/ApproveService. Each type mirrors its
// server twin (013_ApproveService namespace ApproveService, 028_Types namespaces Types and
// Types.Escalation) with the same contract names, namespaces and member names, so that client and
// server understand each other on the wire. 047 cannot reference 013/028 (they depend on 047).
namespace Dralalio.ApproveService
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    internal static class ContractNs
    {
        public const string ApproveService = "http://schemas.datacontract.org/2004/07/ApproveService";
        public const string Types = "http://schemas.datacontract.org/2004/07/Types";
        public const string Escalation = "http://schemas.datacontract.org/2004/07/Types.Escalation";
        public const string Dralalio = "http://schemas.datacontract.org/2004/07/Dralalio";
    }

    #region data contracts (server: namespace ApproveService)

    [DataContract(Name = "HasKreditorResult", Namespace = ContractNs.ApproveService)]
    public partial class HasKreditorResult : IExtensibleDataObject
    {
        [DataMember] public long nKreditor;
        [DataMember] public string WFInstanceId;
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>Result of HasInquiryActiv. No caller reads a member; unknown members the server
    /// sends are kept in ExtensionData.</summary>
    [DataContract(Name = "HasInquiryResult", Namespace = ContractNs.ApproveService)]
    public partial class HasInquiryResult : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "WFSubmit", Namespace = ContractNs.ApproveService)]
    public partial class WFSubmit : IExtensibleDataObject
    {
        [DataMember] public Guid InstanceId { get; set; }
        [DataMember] public string VendorId { get; set; }
        [DataMember] public bool Value { get; set; }
        [DataMember] public bool IsGroup { get; set; }
        [DataMember] public string Kuerzel { get; set; }
        [DataMember] public WFDecisionType WfDecisionTyp { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>Server: nested enum FullTextSearch.SearchTypes (Runnings, Archiv). The client
    /// names are the ones its callers use; the wire values are the server's.</summary>
    [DataContract(Name = "FullTextSearch.SearchTypes", Namespace = ContractNs.ApproveService)]
    public enum FullTextSearchSearchTypes : int
    {
        [EnumMember(Value = "Runnings")] Workflows = 0,
        [EnumMember(Value = "Archiv")] Archived = 1,
    }

    [DataContract(Name = "WorkflowSearchResult", Namespace = ContractNs.ApproveService)]
    public partial class WorkflowSearchResult : IExtensibleDataObject
    {
        [DataMember] public int UnFilteredCount;
        [DataMember] public string[] FilteredWorkflowIds;
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "FulltextSearchResult", Namespace = ContractNs.ApproveService)]
    public partial class FulltextSearchResult : IExtensibleDataObject
    {
        [DataMember] public string InstanceId { get; set; }
        [DataMember] public int Status { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "ActionResult", Namespace = ContractNs.ApproveService)]
    public enum ActionResult : int
    {
        [EnumMember] OK = 1,
        [EnumMember] Existiert = 2,
        [EnumMember] Fehlgeschlagen = 4,
        [EnumMember] Fehlend = 8,
        [EnumMember] Information = 16,
        [EnumMember] Archivfeld_Unterschied = 32,
    }

    [DataContract(Name = "EntryType", Namespace = ContractNs.ApproveService)]
    public enum EntryType : int
    {
        [EnumMember] Info = 1,
        [EnumMember] Error = 2,
        [EnumMember] Success = 4,
    }

    [DataContract(Name = "ExportPackageInfoError", Namespace = ContractNs.ApproveService)]
    public enum ExportPackageInfoError : int
    {
        [EnumMember] NONE = 1,
        [EnumMember] COPY_TEMPLATE = 2,
        [EnumMember] COPY_WORKFLOW = 4,
        [EnumMember] CREATE_TMDIR = 8,
        [EnumMember] NO_GROUPS = 16,
        [EnumMember] NOT_SUPPORTED = 32,
        [EnumMember] CREATE_EXPORT_XML = 64,
        [EnumMember] PACKAGE_CREATION = 128,
        [EnumMember] TEMPLATE_DATA = 256,
        [EnumMember] NO_FIELDS = 512,
        [EnumMember] PACKAGE_TOO_BIG = 1024,
    }

    [DataContract(Name = "ProcessedAction", Namespace = ContractNs.ApproveService)]
    public partial class ProcessedAction : IExtensibleDataObject
    {
        [DataMember] public string Action;
        [DataMember] public string ErrorMessage;
        [DataMember] public ActionResult Result;
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "StartWorkflowResult", Namespace = ContractNs.ApproveService)]
    public partial class StartWorkflowResult : IExtensibleDataObject
    {
        [DataMember] public WorkflowError Error { get; set; } = WorkflowError.NONE;
        [DataMember] public Guid WFID { get; set; }
        [DataMember] public string DocId { get; set; } = string.Empty;
        public ExtensionDataObject ExtensionData { get; set; }

        [DataContract(Name = "StartWorkflowResult.WorkflowError", Namespace = ContractNs.ApproveService)]
        public enum WorkflowError : int
        {
            [EnumMember] DB_OPEN = -1,
            [EnumMember] TEMPLATE_ERROR = 0,
            [EnumMember] NONE = 1,
            [EnumMember] LOAD_INDEX,
            [EnumMember] LOAD_XAML,
            [EnumMember] INSERT_SPLITS,
            [EnumMember] PERSIST,
            [EnumMember] CANCELD,
            [EnumMember] JOBSTORE,
            [EnumMember] KONTO_NOT_ASSIGNED,
            [EnumMember] WORKFLOW_NOT_ASSIGNED,
            [EnumMember] DOCUMENT_DATA_,
            [EnumMember] UNKNOWN_ERROR,
            [EnumMember] LOAD_WORKFLOW,
            [EnumMember] BUILD_WORKFLOW_CONTAINER,
            [EnumMember] UPDATE_DOC_CONTAINER,
            [EnumMember] SHUTDOWN_PROGRESS,
            [EnumMember] SERVER_NOT_AVAILABLE,
            [EnumMember] EXTERN_USER_NOT_DEFINED,
            [EnumMember] SERVICE_TIMEOUT_EXCEPTION,
            [EnumMember] EXTERN_USER_NOT_ENABLED,
            [EnumMember] TEMPLATE_DEFINITION_ERROR,
            [EnumMember] EXTERN_USER_ARGUMENT,
            // Set by the client itself (WorkflowManager) before or instead of a service call; the
            // service never sends them.
            [EnumMember] DEACTIVATED,
            [EnumMember] CONTAINS_NOT_COMPATIBLE_FILES,
            [EnumMember] GROUP_BASED_GROUP_NOT_SET,
            [EnumMember] GROUP_BASED_DIFFERENT_MULTISELECT,
            [EnumMember] CLIENT_SERVER_VERSION_MISMATCH,
            // Compared against by CStack (start of a workflow); nothing here or in the service sets it.
            [EnumMember] ADDIN_ERROR,
        }
    }

    [DataContract(Name = "LockedResult", Namespace = ContractNs.ApproveService)]
    public partial class LockedResult : IExtensibleDataObject
    {
        [DataMember] public string WFInstanceId { get; set; } = string.Empty;
        [DataMember] public string Header { get; set; } = string.Empty;
        [DataMember] public LockStates LockState { get; set; } = LockStates.OK;
        [DataMember] public UAManagement.CManageError Error { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }

        [Flags]
        [DataContract(Name = "LockedResult.LockStates", Namespace = ContractNs.ApproveService)]
        public enum LockStates : int
        {
            [EnumMember] OK = 1,
            [EnumMember] DATA_MISMATCH = 2,
            [EnumMember] ALLREADYLOCKED = 4,
            [EnumMember] SERVER_NOT_AVAILABLE = 8,
        }
    }

    [DataContract(Name = "DralalioTrackingRecord", Namespace = ContractNs.ApproveService)]
    public partial class DralalioTrackingRecord : IExtensibleDataObject
    {
        [DataMember] public string SYS_ID;
        [DataMember] public string InstanceId;
        [DataMember] public string ActivityId;
        [DataMember] public int RecordNumber;
        [DataMember] public string ActivityName;
        [DataMember] public DateTime Erstellt;
        [DataMember] public TrackingRecordValue[] Values;
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "TrackingRecordValue", Namespace = ContractNs.ApproveService)]
    public partial class TrackingRecordValue : IExtensibleDataObject
    {
        [DataMember] public string VAR_NAME;
        [DataMember] public string VAR_VALUE;
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "CWorkflowInfo", Namespace = ContractNs.ApproveService)]
    public partial class CWorkflowInfo : IExtensibleDataObject
    {
        [DataMember] public string SYS_ID;
        [DataMember] public string WorkflowName;
        [DataMember] public string[] Message;
        [DataMember] public EntryType EntryTyp;
        [DataMember] public ExportPackageInfoError? PackageInfoError;
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "PacketInfo", Namespace = ContractNs.ApproveService)]
    public partial class PacketInfo : IExtensibleDataObject
    {
        [DataMember] public string ErrorMessage;
        [DataMember] public ExportPackageInfoError? PackageInfoError;
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "Chunk", Namespace = ContractNs.ApproveService)]
    public partial class Chunk : IExtensibleDataObject
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public string MD5 { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>Sort order handed to the paged job lists. No caller sets a member; what the
    /// server sends is kept in ExtensionData.</summary>
    [DataContract(Name = "SortCondition", Namespace = ContractNs.ApproveService)]
    public partial class SortCondition : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>Fields a SortCondition can name. No caller uses a value.</summary>
    [DataContract(Name = "SortFields", Namespace = ContractNs.ApproveService)]
    public enum SortFields : int
    {
    }

    /// <summary>One column of the workflow view layout (see WorkflowManager.GetViewManagerFieldsFromString).</summary>
    [DataContract(Name = "WFD_FieldInfo", Namespace = ContractNs.ApproveService)]
    public partial class WFD_FieldInfo : IExtensibleDataObject
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Label { get; set; }
        [DataMember] public bool HideValue { get; set; }
        [DataMember] public bool ReadOnly { get; set; }
        [DataMember] public int EXT_ART { get; set; }
        [DataMember] public bool ShowDialog { get; set; }
        [DataMember] public bool ShowAdd { get; set; }
        [DataMember] public bool ShowEdit { get; set; }
        [DataMember] public bool ShowDel { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>Index data of a workflow document (GetIndexFieldDataByHeftId). Callers only pass
    /// the array on; members the server sends are kept in ExtensionData.</summary>
    [DataContract(Name = "WFIndexInfo", Namespace = ContractNs.ApproveService)]
    public partial class WFIndexInfo : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>Also read from WorkflowExportData.xml with XmlSerializer (public members).</summary>
    [DataContract(Name = "WorkflowDataTemplate", Namespace = ContractNs.ApproveService)]
    public partial class WorkflowDataTemplate : IExtensibleDataObject
    {
        [DataMember] public string Guid { get; set; }
        [DataMember] public string Name { get; set; } = string.Empty;
        [DataMember] public string Description { get; set; } = string.Empty;
        [DataMember] public string XAML { get; set; } = string.Empty;
        [DataMember] public WorkflowDataField[] DataFields { get; set; }
        [DataMember] public bool FieldsLoaded { get; set; }
        [DataMember] public bool IsUsedByWorkflow { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public ExtensionDataObject ExtensionData { get; set; }
    }

    public partial class TemplateContainer
    {
        public WorkflowDataTemplate DataTemplate { get; set; }
        public WorkflowContainer[] Workflows { get; set; }
        public UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo[] PflichtFelder { get; set; }
    }

    [DataContract(Name = "WorkflowContainer", Namespace = ContractNs.ApproveService)]
    public partial class WorkflowContainer
    {
        [DataMember] public WFPoolItemInfo PoolItemInfo { get; set; }
        [DataMember] public GroupInfos[] Groups { get; set; }
    }

    [DataContract(Name = "GroupInfos", Namespace = ContractNs.ApproveService)]
    public partial class GroupInfos
    {
        [DataMember] public string Name;
        [DataMember] public string Description;
    }

    #endregion

    #region message contracts (server: namespace ApproveService)

    [MessageContract]
    public partial class WorkflowUploadResultExt
    {
        [MessageHeader(MustUnderstand = true)] public int ResultValue;
    }

    [MessageContract]
    public partial class WorkflowUploadResult
    {
        [MessageHeader(MustUnderstand = true)] public bool Result;
    }

    [MessageContract]
    public partial class UploadBoolResult
    {
        [MessageHeader(MustUnderstand = true)] public UAManagement.BoolResult Res;
    }

    [MessageContract]
    public partial class UploadResult
    {
        [MessageHeader(MustUnderstand = true)] public bool Result;
        [MessageHeader(MustUnderstand = true)] public string PageId;
    }

    [MessageContract]
    public partial class DownloadRequest
    {
        [MessageBodyMember] public string FileName;
    }

    [MessageContract]
    public partial class UploadFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;
        [MessageHeader(MustUnderstand = true)] public string WorkflowId;
        [MessageHeader(MustUnderstand = true)] public string DocId;
        [MessageHeader(MustUnderstand = true)] public string Kuerzel;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    [MessageContract]
    public partial class UploadModulFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;
        [MessageHeader(MustUnderstand = true)] public string WorkflowId;
        [MessageHeader(MustUnderstand = true)] public string DocId;
        [MessageHeader(MustUnderstand = true)] public string Kuerzel;
        [MessageHeader(MustUnderstand = true)] public int SourceModul;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    [MessageContract]
    public partial class WorkflowFileInfoExt : IDisposable
    {
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;
        [MessageHeader(MustUnderstand = true)] public WFPoolItemInfoExt PoolItem;
        [MessageHeader(MustUnderstand = true)] public WFPoolItemInfoExt BaseItem;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    [MessageContract]
    public partial class WorkflowFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;
        [MessageHeader(MustUnderstand = true)] public string TemplateId;
        [MessageHeader(MustUnderstand = true)] public string WorkflowId;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    [MessageContract]
    public partial class TemplateFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    [MessageContract]
    public partial class ImportWorkflowResult
    {
        [MessageHeader(MustUnderstand = true)] public string ErrorMessage = "";
        [MessageHeader(MustUnderstand = true)] public ProcessedAction[] ProcessedActions;
        [MessageHeader(MustUnderstand = true)] public CWorkflowInfo[] Infos = new CWorkflowInfo[0];
        [MessageHeader(MustUnderstand = true)] public bool Result;
        [MessageHeader(MustUnderstand = true)] public ImportWorkflowPackageError? ErrorFlag;
    }

    [MessageContract]
    public partial class ImportWorkflowPackageInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;
        [MessageHeader(MustUnderstand = true)] public CWorkflowInfo[] WorkflowInfo;
        [MessageHeader(MustUnderstand = true)] public string[] WorkflowsToImport;
        [MessageHeader(MustUnderstand = true)] public ImportWorkflowTemplateOption? ImportTemplateOption;
        [MessageHeader(MustUnderstand = true)] public PacketInfo Error;
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    [MessageContract]
    public partial class WorkflowPackageInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;
        [MessageHeader(MustUnderstand = true)] public CWorkflowInfo[] WorkflowInfo;
        [MessageHeader(MustUnderstand = true)] public PacketInfo Error;
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    [MessageContract]
    public partial class TemplatePackageInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public int WorkflowCount;
        [MessageHeader(MustUnderstand = true)] public int WorkflowErrorCount;
        [MessageHeader(MustUnderstand = true)] public string FileName;
        [MessageHeader(MustUnderstand = true)] public CWorkflowInfo[] WorkflowInfo;
        [MessageHeader(MustUnderstand = true)] public PacketInfo Error;
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    [MessageContract]
    public partial class ExportWorkflowPackageRequest
    {
        [MessageBodyMember] public WFPoolItemInfo PoolItem { get; set; }
        [MessageBodyMember] public bool bIgnoreErrors { get; set; }
    }

    [MessageContract]
    public partial class ExportTemplatePackageRequest
    {
        [MessageBodyMember] public WorkflowDataTemplate DataTemplate { get; set; }
        [MessageBodyMember] public bool bIgnoreErrors { get; set; }
    }

    #endregion

    #region data templates and fields (server: namespace Types)

    [DataContract(Name = "CWFDataFieldCollection", Namespace = ContractNs.Types)]
    public partial class CWFDataFieldCollection : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataContract(Name = "CWFDataFieldCollection.Result", Namespace = ContractNs.Types)]
        public enum Result : int
        {
            [EnumMember] FIELD_ALREADY_EXISTS = 0x01,
            [EnumMember] ARCFIELD_ALREADY_EXISTS = 0x02,
            [EnumMember] TEMPLATE_EXIST = 0x04,
            [EnumMember] REMOVE_ERROR = 0x10,
            [EnumMember] CONNECTION_ERROR = 0x20,
            [EnumMember] DELETE_FIELD_ERROR = 0x40,
            [EnumMember] DELETE_TEMPLATE_ERROR = 0x80,
            [EnumMember] INSERT_FIELD_ERROR = 0x100,
            [EnumMember] OK = 0x200,
        }
    }

    /// <summary>Server: nested enum CWFDataTemplateCollection.Result.</summary>
    [DataContract(Name = "CWFDataTemplateCollection.Result", Namespace = ContractNs.Types)]
    public enum CWFDataTemplateCollectionResult : int
    {
        [EnumMember] TEMPLATE_ALREADY_EXISTS = 0,
        [EnumMember] DB_CONNECTION_ERROR = 1,
        [EnumMember] DB_UPDATE_ERROR = 2,
        [EnumMember] OK = 3,
    }

    [DataContract(Name = "ExecutionType", Namespace = ContractNs.Types)]
    public enum ExecutionType : int
    {
        [EnumMember] Bearbeitungsfeld = 0,
        [EnumMember] Informationsfeld = 1,
    }

    #endregion

    #region escalation (server: namespace Types.Escalation)

    [DataContract(Name = "EscalationTypes", Namespace = ContractNs.Escalation)]
    public enum EscalationTypes : int
    {
        [EnumMember] NONE = 0,
        [EnumMember] NOTIFY = 1,
        [EnumMember] FETCHBACK = 2,
    }

    /// <summary>Server: nested enum EmailAdressingFormat.AdressingTypes. Only the values the
    /// callers use.</summary>
    [DataContract(Name = "EmailAdressingFormat.AdressingTypes", Namespace = ContractNs.Escalation)]
    public enum EmailAdressingFormatAdressingTypes : int
    {
        [EnumMember] Forward = 0,
        [EnumMember] Copy = 1,
        [EnumMember] Redirect = 2,
    }

    [DataContract(Name = "EscalationAction", Namespace = ContractNs.Escalation)]
    [KnownType(typeof(NotifyEscalationAction))]
    [KnownType(typeof(FetchBackEscalationAction))]
    public partial class EscalationAction : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        private EscalationTypes _escalationType;
        private string _description = string.Empty;
        private bool _includePostBackWorkflows;
        private bool _executeOnFinishedState;
        private bool _isUsed;
        private string _id = string.Empty;
        private string _workflowId = string.Empty;

        [DataMember] public EscalationTypes EscalationType { get { return _escalationType; } set { _escalationType = value; RaisePropertyChanged("EscalationType"); } }
        [DataMember] public string Description { get { return _description; } set { _description = value; RaisePropertyChanged("Description"); } }
        [DataMember] public bool IncludePostBackWorkflows { get { return _includePostBackWorkflows; } set { _includePostBackWorkflows = value; RaisePropertyChanged("IncludePostBackWorkflows"); } }
        [DataMember] public bool ExecuteOnFinishedState { get { return _executeOnFinishedState; } set { _executeOnFinishedState = value; RaisePropertyChanged("ExecuteOnFinishedState"); } }
        [DataMember] public bool IsUsed { get { return _isUsed; } set { _isUsed = value; RaisePropertyChanged("IsUsed"); } }
        [DataMember] public string ID { get { return _id; } set { _id = value; RaisePropertyChanged("ID"); } }
        [DataMember] public string WorkflowID { get { return _workflowId; } set { _workflowId = value; RaisePropertyChanged("WorkflowID"); } }
        [DataMember] public UAManagement.CManageError Error { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [DataContract(Name = "NotifyEscalationData", Namespace = ContractNs.Escalation)]
    public partial class NotifyEscalationData : IExtensibleDataObject
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public string Subject { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public UAManagement.Helpers.ReceiverType CCReceiveTyp { get; set; }
        [DataMember] public string CC { get; set; }
        [DataMember] public UAManagement.Helpers.ReceiverTypeSimple FromReceiveTyp { get; set; }
        [DataMember] public string From { get; set; }
        [DataMember] public UAManagement.Helpers.ReceiverType ToReceiveTyp { get; set; }
        [DataMember] public string To { get; set; }
        [DataMember] public bool UseStandardSMTP { get; set; }
        [DataMember] public UAManagement.Server.SMTPSettingsInfo SMTPSettingInfo { get; set; }
        [DataMember] public bool IncludeWFData { get; set; }
        [DataMember] public bool ExecuteAsSammelMail { get; set; }
        [DataMember] public EmailAdressingFormatAdressingTypes TO_AdressingType { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "NotifyEscalationAction", Namespace = ContractNs.Escalation)]
    public partial class NotifyEscalationAction : EscalationAction
    {
        private NotifyEscalationData _data;

        [DataMember] public NotifyEscalationData Data { get { return _data; } set { _data = value; RaisePropertyChanged("Data"); } }
    }

    [DataContract(Name = "FetchBackEscalationData", Namespace = ContractNs.Escalation)]
    public partial class FetchBackEscalationData : IExtensibleDataObject
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public int ReceiveTyp { get; set; }
        [DataMember] public string Receiver { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "FetchBackEscalationAction", Namespace = ContractNs.Escalation)]
    public partial class FetchBackEscalationAction : EscalationAction
    {
        private FetchBackEscalationData _data;

        [DataMember] public FetchBackEscalationData Data { get { return _data; } set { _data = value; RaisePropertyChanged("Data"); } }
    }

    [DataContract(Name = "EscalationlevelData", Namespace = ContractNs.Escalation)]
    public partial class EscalationlevelData : IExtensibleDataObject
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public string WFID { get; set; }
        [DataMember] public string DESCRIPTION { get; set; }
        [DataMember] public int ESCALATIONLEVEL { get; set; }
        [DataMember] public long ESCALATIONTICKS { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "Escalationlevel", Namespace = ContractNs.Escalation)]
    public partial class Escalationlevel : IExtensibleDataObject
    {
        [DataMember] public EscalationlevelData Data { get; set; }
        [DataMember] public EscalationAction[] AssignedCollection { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "EscalationLevelCollection", Namespace = ContractNs.Escalation)]
    public partial class EscalationLevelCollection : IExtensibleDataObject
    {
        [DataMember] public Escalationlevel[] Escalationlevels { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    #endregion

    #region fault detail (svcutil names for System.ServiceModel.FaultException's members)

    [DataContract(Name = "FaultException.FaultCodeData", Namespace = "http://schemas.datacontract.org/2004/07/System.ServiceModel")]
    public partial class FaultExceptionFaultCodeData : IExtensibleDataObject
    {
        [DataMember] public string name { get; set; }
        [DataMember] public string ns { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "FaultException.FaultReasonData", Namespace = "http://schemas.datacontract.org/2004/07/System.ServiceModel")]
    public partial class FaultExceptionFaultReasonData : IExtensibleDataObject
    {
        [DataMember] public string text { get; set; }
        [DataMember] public string xmlLang { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    #endregion

    #region types whose server twin is in 047 itself (namespace Dralalio)

    [DataContract(Name = "ActivityExpireInfo", Namespace = ContractNs.Dralalio)]
    public partial class ActivityExpireInfo : IExtensibleDataObject
    {
        [DataMember] public string Kuerzel { get; set; }
        [DataMember] public DateTime ExpireDate { get; set; }
        [DataMember] public string BOOKMARK { get; set; }
        [DataMember] public long Ticks { get; set; }
        [DataMember] public string ACTIVITYINSTANCEID { get; set; }
        [DataMember] public DateTime Erstellt { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "WorkflowStatistikInfosSimple", Namespace = ContractNs.Dralalio)]
    [Serializable]
    public partial class WorkflowStatistikInfosSimple : UAManagement.CManageError, IExtensibleDataObject
    {
        [DataMember] public int Completed { get; set; }
        [DataMember] public int Runnings { get; set; }
        [DataMember] public int Error { get; set; }
        [DataMember] public int Interupted { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "WorkflowProcessType", Namespace = ContractNs.Dralalio)]
    public enum WorkflowProcessType : int
    {
        [EnumMember] None = 0x0000000,
        [EnumMember] Approved = 0x00000001,
        [EnumMember] Reject = 0x00000002,
        [EnumMember] Perusal = 0x00000004,
        [EnumMember] AddFile = 0x00000008,
        [EnumMember] DeleteFile = 0x00000010,
        [EnumMember] Redirect = 0x00000020,
        [EnumMember] Postback = 0x00000040,
        [EnumMember] UserNote = 0x00000080,
        [EnumMember] WFStarted = 0x00000100,
        [EnumMember] WFFetched = 0x00000200,
        [EnumMember] SystemNote = 0x00000400,
        [EnumMember] Custom = 0x00000800,
        [EnumMember] Inquiry = 0x00001000,
    }

    [DataContract(Name = "CWFHistoryEntry", Namespace = ContractNs.Dralalio)]
    public partial struct CWFHistoryEntry : IExtensibleDataObject
    {
        [DataMember] public string GUID { get; set; }
        [DataMember] public string DOC_ID { get; set; }
        [DataMember] public string KUERZEL { get; set; }
        [DataMember] public string Fullname { get; set; }
        [DataMember] public WFHistoryEntryType EntryType { get; set; }
        [DataMember] public WorkflowProcessType WF_ProcessType { get; set; }
        [DataMember] public string UserInfo { get; set; }
        [DataMember] public DateTime TIME_STAMP { get; set; }
        [DataMember] public string TEXT { get; set; }
        [DataMember] public string WF_INSTANCE_ID { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    #endregion

    #region full-text search parameters (server twin: UAWebCommon.Models)

    [DataContract(Name = "FullTextSearchQueryParams", Namespace = "http://schemas.datacontract.org/2004/07/UAWebCommon.Models")]
    public partial class FullTextSearchQueryParams : IExtensibleDataObject
    {
        [DataMember] public bool IsFulltextSearch { get; set; }
        [DataMember] public string FullTextSearchString { get; set; }
        [DataMember] public FullTextSearchParam[] FullTextSearchParams { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "FullTextSearchParam", Namespace = "http://schemas.datacontract.org/2004/07/UAWebCommon.Models")]
    public partial class FullTextSearchParam : IExtensibleDataObject
    {
        [DataMember] public string IndexField { get; set; }
        [DataMember] public string IndexFieldValue { get; set; }
        [DataMember] public int IndexFieldArt { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    #endregion
}
