#pragma warning disable 1591

namespace Dralalio.ApproveService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportWorkflowPackageError", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public enum ImportWorkflowPackageError : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FIELD_MISMATCH = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FIELD_ADD = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CREATE_TEMPLATE = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CREATE_DATA_OBJECT = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CREATE_DATAFIELD = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CREATE_ARC_FIELD = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CREATE_GROUP = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DB_INSERT_WF = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DB_TEMPLATE_DATAFIELDS = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UPDATE_TEMPLATE = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        COPY_WORKFLOW = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FILE_TOO_BIG = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WRITING_STREAM = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNZIP_PACKAGE = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DB_TEMPLATE_PFLICHTFELDER = 15,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportWorkflowTemplateOption", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public enum ImportWorkflowTemplateOption : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BUILD_NEW = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APPEND = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KillRunningInstanceResult", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public enum KillRunningInstanceResult : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNKNOWN = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OK = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OPEN_DB_ERROR = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_WORKFLOW_ID = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GET_JOBINFO_ERROR = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WORKFLOWSERVER_NOT_ACCESSABLE = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ERROR_TERMINATE_INSTANCE = 64,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WFDecisionType", Namespace="http://schemas.datacontract.org/2004/07/ApproveService")]
    public enum WFDecisionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Genehmigung = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kenntnisnahme = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WFHistoryEntryType", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    public enum WFHistoryEntryType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        System = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        User = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Custom = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WorkflowInfo = 8,
    }
}

namespace Dralalio.Common {
    
    public enum AnnotationBarStyles : int {
        
        ONE_COLUMN = 48,
        
        TWO_COLUMNS = 62,
        
        THREE_COLUMNS = 90,
    }
    
    public enum Bitonal : int {
        
        NORMAL = 1,
        
        BLACK = 2,
        
        GRAYSCALE = 3,
    }
    
    public struct CHECKED_OUT_FILE {
        public int SEITE;

        public System.IO.FileInfo FILE_INFO;
    }
    
    public enum CONTAINER_ACTION : int {
        CREATED = 0,
        
        DELETED = 1,
        
        RENAMED = 2,
        
        DRAG = 3,
        
        DROP = 4,
        
        CONTENT_CHANGED = 5,
        
        RETRANSFER = 6,
        
        INDEX_CHANGED = 7,
        
        UNDELETE = 8,
    }
    
    public delegate void DocClickedEventHandler(object sender, DocClickedEventArgs args);
    
    public enum EXPORT_TYPE : int {
        
        PDF = 1,
        
        HTML = 2,
        
        RTF = 4,
        
        MULTITIFF = 8,
        
        NONE = 16,
        
        // Added for callers (document sent as e-mail in its original format): own bit, not an alias.
        ORG = 32,
    }
    
    public interface IEventNode {
        string DBUId { get; set; }

        string NodeName { get; }

        int ChildCount { get; }

        UAContainerType EventNodeType { get; }
    }
    
    public interface IOcrTransmitter {
        void OnOcrTextReceived(object sender, OcrTextReceivedEventArgs args);

        void OnTextBitmapReceived(object sender, OcrTextReceivedEventArgs args);

        event System.EventHandler<ActivationStateChangedEventArgs> ActivationStateChanged;
        
        event System.EventHandler<OcrTextSelectedEventArgs> OcrTextSelected;
    }
    
    public interface IOcrTransmitterExt : Dralalio.Common.IOcrTransmitter {
        
        event System.EventHandler<System.EventArgs> FindFirstTextPressed;

        event System.EventHandler<System.EventArgs> FindNextTextPressed;

        event System.EventHandler<System.EventArgs> FindPreviousTextPressed;
    }
    
    public interface IPageInfo {
        string PageThmbUId { get; set; }

        string PageImageUId { get; set; }

        string PageTxtUId { get; set; }

        string PageAnnUId { get; set; }

        int PageNumber { get; set; }
    }
    
    public enum MODE : int {
        ADD = 0,
        
        EDIT = 1,
        
        DELETE = 2,
        
        MOVE = 3,
        
        INSERT = 4,
        
        OPEN = 5,
    }
    
    public enum PAGE_ACTION : int {
        SIGNALLIGHT_CHANGED = 0,
        
        FULLTEXT_ADDED = 1,
        
        FULLTEXT_CHANGED = 2,
        
        FULLTEXT_DELETED = 3,
        
        ANNOTATION_ADDED = 4,
        
        ANNOTATION_CHANGED = 5,
        
        ANNOTATION_DELETED = 6,
        
        IMAGE_CHANGED = 7,
        
        PAGE_ADDED = 8,
        
        PAGE_DELETED = 9,
        
        PAGE_RENAMED = 10,
        
        NONE = 11,
        
        OCR_REQ = 12,
        
        INDEXIERT = 13,
        
        URMAKULIEREN = 14,
        
        DEINDEXIEREN = 15,
        
        MAKULIEREN = 16,
        
        DECODED_BARCODE_CORRECTED = 17,
        
        PAGE_UNDELETED = 18,
    }
    
    public enum PrintingModus : int {
        NONE = 0,
        
        INDEX = 1,
        
        DMS = 2,
        
        ANNOTATIONS = 4,
        
        NO_DOCUMENT = 8,
    }
    
    public enum ScanColorFormat : int {
        MONOCHROME = 0,
        
        GRAYSCALE = 1,
        
        COLOR = 2,
    }
    
    public struct ScanResult {

        public Dralalio.Common.ScanStatus ScanStatus;

        public GdPicture.TwainResultCode? TwainResult;

        public GdPicture.TwainConditionCode? TwainCondition;

        public GdPicture.TwainStatus? TwainStatus;
    }
    
    public enum ScanStatus : int {
        SCANPATH = 0,
        
        HANDLE_NOT_SET = 1,
        
        SCANNER_NOT_FOUND = 2,
        
        OK = 3,
        
        CANCELD = 4,
    }
    
    public enum StandardView : int {
        NORMAL = 1,
        
        FITWIDTH = 2,
        
        FITHEIGHT = 3,
        
        FITIFLARGER = 4,
        
        STRETCH = 5,
    }
    
    public enum StateStapling : int {
        ReadyToArchiv = 0,
        
        StaplingWithModifedContent = 1,
        
        NotReady = 2,
    }
    
    public enum Tool : int {
        NONE = 0,
        
        ZOOM = 1,
        
        ZOOMTO = 2,
        
        IMAGESLIDE = 3,
        
        MAGNIFYGLASS = 4,
        
        SCALE = 5,
    }
    
    public enum UAContainerType : int {
        NONE = 0,

        Stack = 1,

        Folder = 2,

        Document = 3,

        Page = 4,
    }
    
    public delegate void UANodeEventHandler(object sender, ThmbNodeEventArgs args);
    
    public enum UAThumbModus : int {
        NOTHUMB = 0,
        
        SMALLTHUMB = 1,
        
        BIGTHUMB = 2,
    }
    
    [System.FlagsAttribute()]
    public enum VorgangView : int {
        Sended = 1,
        
        ToReceive = 2,
    }
    
    public enum WCF_BINDING : int {
        BasicHttpBinding = 1,

        NetTcpBinding = 2,

        NetPeerTcpBinding = 3,

        NetNamedPipeBinding = 4,

        WSHttpBinding = 5,

        WSFederationBinding = 6,

        WSDualHttpBinding = 7,

        NetMsmqBinding = 8,

        MsmqIntegrationBinding = 9,
    }
}

namespace Dralalio.Felder.Interfaces {
    
    public struct ArcFieldInfo {
        public string Name;

        public UAManagement.Helpers.enumMaskenElemente ArcType;
    }
    
    public abstract class FieldDrawable<T> : Dralalio.Felder.Interfaces.FieldBaseGUI<T>, Dralalio.Felder.Interfaces.IDrawable {
        
        public abstract System.Windows.Forms.DialogResult ShowPropertyDesigner();

        public abstract System.Windows.Forms.ToolStripMenuItem[] GetMenue();
    }
    
    public enum HighlightSetting : int {
        ONLY_HIGHLIGHT = 0,

        ONLY_OCR = 1,

        FULL = 2,
    }
    
    public interface IDrawable {
        System.Windows.Forms.DialogResult ShowPropertyDesigner();

        System.Windows.Forms.ToolStripMenuItem[] GetMenue();
    }
    
    public interface IFieldBase {
        string Name { get; }

        string Description { get; }

        bool IsDirty { get; }

        int FieldType { get; }

        System.Drawing.Rectangle Rect { get; }

        System.Collections.Generic.Dictionary<string, string> GetIndex();

        bool SetIndex(System.Collections.Generic.Dictionary<string, string> index);

        Dralalio.UACommonUD.IExternFibu ExternFibu { get; }

        Dralalio.Context.CMandantContext MandContext { get; }
    }
    
    public interface IFieldBaseGUI : Dralalio.Felder.Interfaces.IFieldBase {
        event System.EventHandler SetFocusByNextAktiv;

        System.Windows.Forms.Control Ctrl { get; }
    }
    
    public interface IFieldConvertable<T> {
        T Data { get; set; }

        T ConvertFromIndex(System.Collections.Generic.Dictionary<string, string> index);

        System.Collections.Generic.Dictionary<string, string> ConvertToIndex(T data);
    }
    
    public interface IFieldCreator {
        int Type { get; }

        Dralalio.Felder.Interfaces.IFieldBaseGUI BuildField(UAManagement.Archiv.FeldInfo feldInfo, Dralalio.UACommonUD.IExternFibu ExternFibu , Dralalio.Context.CMandantContext mandContext);
    }
    
    public interface IFieldValidCheckable {
        bool IsInputValid();
    }
    
    public interface IGuiOCRTransmitterSupportable {
        void SetActiveCtrlBorder(bool bActive);

        System.Windows.Forms.Control GetToolTipCtrl();
    }
    
    public interface IIndexAlias {
        Dralalio.Felder.Interfaces.ArcFieldInfo[] IndexAlias { get; }
    }
    
    public interface IMultiInputProcessing {
        void ContentChanged(System.Collections.Generic.Dictionary<string, string> index);
    }
    
    public interface IOCRText2Ctrl {
        void Text2Ctrl(object o, string sText);

        string Ctrl2Text(object transmitter);
    }
    
    public interface ITransmitterSupport {
        Dralalio.Felder.Interfaces.TransmitterCtrl[] GetOcrTransmitterCtrls();
    }
}

namespace Dralalio.IO.Csv {
    
    public enum MissingFieldAction : int {
        
        ParseError = 0,

        ReplaceByEmpty = 1,

        ReplaceByNull = 2,
    }
    
    public enum ParseErrorAction {
        
        RaiseEvent = 0,

        AdvanceToNextLine = 1,

        ThrowException = 2,
    }
}

namespace Dralalio.UACommon {
    
    public enum DOC_SOURCE : int {
        CAPTURE = 0,
        
        ARCHIVE = 1,
    }
    
    public enum DayOffsetDirection : int {
        BEFORE = 0,
        
        AFTER = 1,
    }
    
    public enum StdDateMode : int {
        EMPTY = 0,
        
        NOW = 1,
        
        FILE_CREATION = 2,
    }
}

namespace Dralalio.UACommon.ExtendedDocIndex {
    
    public interface IArchiveTransfer {
        bool TransferToArchive(string archiveDocUID);
        
        bool TransferFromArchive(string archiveDocUID);
    }
    
    public interface IDictionaryDocIndex<T> {
        T GetIndexField(string fieldName);
        
        void SetIndexField(string fieldName, T fieldValue);
    }

    internal interface IInfoData<T> {
        T GetInfoData();
        
        void SetInfoData(T infoData);
    }

    public interface ITableDocIndex<T> {
        void ClearRows();
        
        T GetRow(int rowIdx);
        
        void AddRow(T row);
        
        void InsertRow(T row, int rowIdx);
        
        void DeleteRow(int rowIdx);
        
        void EditRow(T row, int rowIdx);
        
        T[] GetRows();
        
        void SetRows(T[] rows);
    }
}

namespace Dralalio.UACommonDlg {
    
    public enum OptionsStringStart : int {
        
        Farbe = 0,
        
        Dpi = 2,
        
        Filter = 4,
        
        AutoHelligkeit = 6,
        
        Laser = 7,
        
        Licht = 8,
        
        AutoZuschnitt = 9,
        
        AutoWeissabgleich = 10,
        
        Voransicht = 11,
        
        Kontrast = 12,
    }
    
    public enum ScanDestination : int {
        Document = 0,
        
        Page = 1,
    }
}

namespace Dralalio.UACommonDlg.Wawi.BuWkMng {
    
    public enum ERP_FIELD_TYPE : int {
        CUSTOM = 0,
        
        ARTIKEL_NUMMER = 1,
        
        ARTIKEL_BEZEICHNUNG = 2,
        
        BRUTTO = 3,
        
        BRUTTO_GESAMT = 4,
        
        NETTO = 5,
        
        NETTO_GESAMT = 6,
        
        PZN = 7,
        
        MENGE = 8,
        
        MWST = 9,
        
        WE_SCHEIN_NR = 10,
    }
    
    public interface IBuWkDocManager {
        string[] GetAllPages(string docUID);

        void ShowPage(string docUID, string pageUID);

        Dralalio.UACommonDlg.Wawi.BuWkMng.PageFulltextInfo[] GetAllFulltextPages(string docUID, string sTmpDir);

        Dralalio.UACommonDlg.Wawi.BuWkMng.PageFulltextInfo GetFulltextPage(string pageUID);

        void FireIndexChenged(string docUID, bool bUpdateInputMask);
    }
    
    public interface IBuWkDocViewer {
        void Update(Dralalio.UACommonDlg.WaWiOrders.BuWkViewerModel data);

        event System.EventHandler<System.EventArgs> InvalidView;
        
        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.SplitAreaMarkedArgs> SplitAreaMarked;
    }
    
    public interface IBuWkGrid {
        void Update(UAManagement.Wawi.BuWkInfo[] data);

        void SelectRow(string[] wkUID);

        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.FilterArgs> UpdateDataRequested;
        
        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.AutoLinkArgs> AutoDocLinkRequested;
        
        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.SelectedWKArgs> LinkDataRequested;
        
        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.SelectedWKArgs> UnlinkDataRequested;
        
        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.SelectedWKArgs> SelectionChanged;
        
        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.ImageMarkModusArgs> MarkModusChanged;
        
        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.NavigationArgs> MarkNavigationChanged;
        
        event System.EventHandler<System.EventArgs> CreateBU_Split;
    }
    
    public interface IGridController {
        UAManagement.Wawi.BuWkInfo[] GetData(Dralalio.UACommonDlg.Wawi.BuWkMng.FilterArgs args);

        bool LinkWKToDoc(string[] selectedWKUIDs);

        string[] AutoLinkWKToDoc();

        event System.EventHandler<Dralalio.UACommonDlg.Wawi.BuWkMng.SelectedWKArgs> UnlinkDataRequested;
    }
    
    public enum MARK_MODUS_TYPE : int {
        SELECT = 0,
        
        ADD = 1,
        
        DELETE = 2,
    }
    
    public enum NAVIGATION_TYPE : int {
        FORWARD = 0,
        
        BACKWARD = 1,
    }
    
    public enum SEARCH_FIELD_TYPE : int {
        NUMMER = 0,
        
        BETRAG = 1,
        
        MWST = 2,
        
        SONSTIGES = 3,
    }
    
    public enum WK_TYPE : int {
        ALL_DATA = 0,
        
        ONLY_LINKED = 1,
        
        ONLY_UNLINKED = 2,
    }
}

namespace Dralalio.UACommonUD {
    
    public enum ArchivingState : int {
        NONE = -1,
        
        NOT_ARCHIVED = 0,
        
        ARCHIVED = 1,
    }
    
    public enum BetragTyp : int {
        NONE = 0,
        
        BRUTTO = 1,
        
        NETTO = 2,
        
        STEUER = 3,
    }
    
    public struct CCustomKonto {
        public long nNr;
        public string sBeschreibung;
    }
    
    public enum CONTAINER_FILE_FORMAT : int {
        MULTI_TIF = 0,
        
        PDF = 1,
    }
    
    public delegate void DocumentCreatedEventHandler(object sender, string strDocUID);

    public delegate void DocumentDeletedEventHandler(object sender, string strDocumentID);

    public delegate void DocumentSelectedEventHandler(object sender, Dralalio.UACommonUD.DocumentSelectedEventArgs args);
    
    public struct EXPORT_FILE_INFO {
        public UAManagement.DOK_ART ART;
        public string DATEINAME;
        public string MD5;
        public string EXTENSION;
        public System.DateTime ERSTELLT;
        public long FILESIZE;
        public string PATH;
    }
    
    public enum EditingState : int {
        NONE = -1,
        
        UNLOCKED = 0,
        
        LOCKED = 1,
        
        READONLY = 2,
    }
    
    public enum ExportingState : int {
        NONE = -1,
        
        NOT_EXPORTED = 0,
        
        FIBU_EXPORTED = 1,
        
        DMS_EXPORTED = 2,
        
        DMS_FIBU_EXPORTED = 3,
    }
    
    public interface IBewegungsDatenImport {
        void ImportBW(Dralalio.DB.DSCustom_BW dsBewegungsdaten);
    }
    
    public interface ICustomFibu {
        Dralalio.UACommonUD.IStammDatenExport StammdatenExport { get; }

        Dralalio.UACommonUD.IBewegungsDatenImport BewegungsdatenImport { get; }

        Dralalio.UACommonUD.IStammDatenImport StammdatenImport { get; }

        Dralalio.UACommonUD.IMandantExport MandantExport { get; }
    }
    
    public interface IDocumentIDsSelectable {
        event System.EventHandler<Dralalio.UACommonUD.DocumentsSelectedEventArgs> DocumentsSelected;

        void MarkDocumentsAsSelected(object sender, string[] documentIDs, bool bAddToCurrentSelection);
    }
}

#pragma warning restore 1591
