/*
 * Logging vocabulary: activity ids, log entry flags, log step ids, protocol action kinds, product
 * ids and two interfaces that take log entries. LogEntryType is a flag set whose bits can be
 * combined, while the other enums are plain numbers. PROT_ART, ProductName and LogEntryType put a
 * DescriptionAttribute on most members, which reflection can read as display text. Many members
 * are aliases. For an aliased value Enum.ToString returns one of its names without a fixed choice,
 * so a description looked up through the returned name may come from any alias of that value.
 */
using System;
using System.ComponentModel;

namespace UAManagement.Logging
{
    /// <summary>
    /// LOGIN 49 and LOGOUT 50 equal PROT_ART.USER_LOGIN and USER_LOGOUT, so a cast through int
    /// moves between the two enums with the same meaning of the number.
    /// </summary>
    public enum ACTIVITY
    {
        LOGIN = 49,
        LOGOUT = 50
    }

    /// <summary>
    /// A connection string opens the connection, each WriteDBLogEntry call passes one CDBLogEntry,
    /// and CloseConnection ends it. The interface itself enforces no order among these calls.
    /// </summary>
    public interface IDBLogger
    {
        void InitNewConnectionAndOpen(string sConnString);
        void WriteDBLogEntry(CDBLogEntry dble);
        void CloseConnection();
    }
    /// <summary>
    /// ProductName here is a string property. Inside a class that implements ILogger, the simple
    /// name ProductName binds to this property, so the enum of the same name must be written with
    /// its namespace there.
    /// </summary>
    public interface ILogger 
    {
        void WriteLogEntry(LogEntry le);

        string ProductName { get;}
        
    }

    /// <summary>
    /// Each base member is a single bit, so values combine: ERROR | LogToDBWithUserInfo is 2 + 128
    /// = 130, and HasFlag(ERROR) on it is true.
    /// </summary>
    [Flags]
    public enum LogEntryType
    {
        [Description("Success")]
        SUCCESS = 0x01,
        [Description("Error")]
        ERROR = 0x02,
        [Description("Warning")]
        WARNING = 0x04,
        [Description("Info")]
        INFO = 0x08,
        /// <summary>
        /// NONE is bit 16, not zero, so a value of 0 has no name and ERROR.HasFlag(NONE) is false.
        /// </summary>
        [Description("None")]
        NONE = 0x10,
        // Added for callers that use these names.
        [Description("DEBUG")] DEBUG = 32,
        /// <summary>
        /// Job and LogToDBWithUserInfo sit above the severity bits, so they can be OR-ed onto any
        /// severity without changing it.
        /// </summary>
        [Description("Job")] Job = 64,
        [Description("LogToDBWithUserInfo")] LogToDBWithUserInfo = 128,
        /// <summary>
        /// Every alias below reuses a base bit, so Fatal, CRITICAL and Failed all equal ERROR (2)
        /// and cannot be told apart. Enum.Parse of "Fehler, Hinweis" yields 2 | 8 = 10, and
        /// ToString of 10 gives two names, each of which may be any alias of 2 or 8.
        /// </summary>
        [Description("Error")] Error = ERROR,
        [Description("Error")] FEHLER = ERROR,
        [Description("Error")] cError = ERROR,
        [Description("Error")] ErrorMessage = ERROR,
        [Description("Error")] LOGENTTYPE_ERROR = ERROR,
        [Description("Error")] Fehler = ERROR,
        [Description("Error")] ERROR_MESSAGE = ERROR,
        [Description("Error")] eError = ERROR,
        [Description("Error")] ERR = ERROR,
        [Description("Error")] LogError = ERROR,
        [Description("Error")] Fail = ERROR,
        [Description("Error")] Failure = ERROR,
        [Description("Error")] Failed = ERROR,
        [Description("Error")] ExceptionCatch = ERROR,
        [Description("Error")] Fatal = ERROR,
        [Description("Error")] CRITICAL = ERROR,
        [Description("Error")] Critical = ERROR,
        [Description("Error")] FatalError = ERROR,
        [Description("Warning")] Warning = WARNING,
        [Description("Warning")] WARN = WARNING,
        [Description("Warning")] WARNUNG = WARNING,
        [Description("Warning")] eWarning = WARNING,
        [Description("Warning")] WarningMessage = WARNING,
        [Description("Info")] INFORMATION = INFO,
        [Description("Info")] Information = INFO,
        [Description("Info")] Hinweis = INFO,
        [Description("Success")] Ok = SUCCESS,
        /// <summary>
        /// Debug and DIAG carry no DescriptionAttribute, unlike DEBUG, so a description lookup
        /// through either field name finds none.
        /// </summary>
        Debug = DEBUG,
        DIAG = DEBUG
    }

    /// <summary>
    /// Through 17 each START id is even and its END the next odd number, for example
    /// LOG_ID_ARC_KI_START 6 and LOG_ID_ARC_KI_END 7. The hexadecimal run stops at 0xD (13), and
    /// the added ids go on in decimal from 14 with no gap.
    /// </summary>
    public enum LOG_ID
    {
        LOG_ID_ARC_START = 0x0,

        LOG_ID_ARC_END = 0x1,

        LOG_ID_SAVE_CAP_INDEX_START = 0x2,

        LOG_ID_SAVE_CAP_INDEX_END = 0x3,

        LOG_ID_TRANSFER_TO_ARCHIVE_START = 0x4,

        LOG_ID_TRANSFER_TO_ARCHIVE_END = 0x5,

        LOG_ID_ARC_KI_START = 0x6,

        LOG_ID_ARC_KI_END = 0x7,

        LOG_ID_ARC_NEW_DOC_NAT_START = 0x8,

        LOG_ID_ARC_NEW_DOC_NAT_END = 0x9,

        LOG_ID_ARC_NEW_DOC_UNMANAGED_START = 0xA,

        LOG_ID_ARC_NEW_DOC_UNMANAGED_END = 0xB,

        LOG_ID_ARC_NEW_DOC_V_BENUTZERRECHTE_START = 0xC,

        LOG_ID_ARC_NEW_DOC_V_BENUTZERRECHTE_END = 0xD,
        // Added for callers that use these names.
        LOG_MEASURE_TO_IDX_ARCH_TRANS_START = 14,
        LOG_MEASURE_TO_IDX_ARCH_TRANS_END = 15,
        /// <summary>
        /// ARCHIVE 16 and ARCHIVE_END 17 keep the even start and odd end pairing of the ids above.
        /// </summary>
        ARCHIVE = 16,
        ARCHIVE_END = 17,
        /// <summary>
        /// Ids 18 to 23 run from Archive_EintragErstellen_Start through four intermediate steps to
        /// EintragErstellen_Ende; they are no start and end pair but a sequence of six.
        /// </summary>
        Archive_EintragErstellen_Start = 18,
        EintragErstellen_Berechtigungspruefung = 19,
        EintragErstellen_Pagehandling = 20,
        EintragErstellen_SchreibeArchiv = 21,
        EintragErstellen_EnvPostArchivSchreiben = 22,
        EintragErstellen_Ende = 23,
        // Added for callers (Archive: start/end of the serial check report).
        REPORT_USE_OF_SERIAL_CHECK_METHODS = 24,
        REPORT_USE_OF_SERIAL_CHECK_METHODS_FINISHED = 25
    }

    /// <summary>
    /// UNDEFINED is -1 and OLD is 0, so default(PROT_ART) is OLD, not UNDEFINED.
    /// </summary>
    public enum PROT_ART
    {
        [Description("Undefiniert")]
        UNDEFINED = -1,
        [Description("Alt")]
        OLD = 0,

        [Description("Dokument wurde archiviert.")]
        ARCHIV_ADDDOK = 1,

        [Description("Dokument wurde aus dem Archiv gelöscht.")]
        ARCHIV_DELDOK = 2,

        [Description("Archivstruktur wurde hinzugefügt.")]
        ARC_STRUKTUR_ADD = 3,


        [Description("Archivstruktur wurde gelöscht.")]
        ARC_STRUKTUR_DEL = 4,


        [Description("Archivstruktur wurde geändert.")]
        ARC_STRUKTUR_MOD = 5,


        [Description("Lizenz")]
        LIZENZ = 6,


        [Description("DMS Vorgang erstellt.")]
        DMS_NEW = 7,

        [Description("DMS Vorgang weitergeleitet.")]
        DMS_WEITER = 8,

        [Description("DMS Vorgang beendet.")]
        DMS_END = 9,

        [Description("Benutzer wurde erstellt.")]
        BEN_ADD = 10,

        [Description("Benutzer wurde gelöscht.")]
        BEN_DEL = 11,

        [Description("Gruppe wurde erstellt.")]
        GRP_ADD = 12,


        [Description("Gruppe wurde gelöscht.")]
        GRP_DEL = 13,


        [Description("Dokument vom Scanner aufgenommen.")]
        DOK_SCAN = 14,


        [Description("Dokument von der Datei aufgenommen.")]
        DOK_ADD = 15,


        [Description("Dokument wurde geändert.")]
        DOK_MOD = 16,


        [Description("Dokument wurde gelöscht.")]
        DOK_DEL = 17,


        [Description("Annotation wurde hinzugefügt.")]
        ANN_ADD = 18,


        [Description("Annotation wurde geändert.")]
        ANN_MOD = 19,


        [Description("Annotation wurde gelöscht.")]
        ANN_DEL = 20,


        [Description("Konto wurde hinzugefügt.")]
        KONTO_ADD = 21,


        [Description("Konto wurde geändert.")]
        KONTO_MOD = 22,


        [Description("Konto wurde gelöscht.")]
        KONTO_DEL = 23,


        /// <summary>
        /// KONT_IMP and SACHKONT_IMP are spelled without the O that KONTO_ADD and SACHKONTO_ADD
        /// keep, so code that matches members by name must use these exact spellings.
        /// </summary>
        [Description("Konto wurde importiert.")]
        KONT_IMP = 24,


        [Description("Sachkonto wurde hinzugefügt.")]
        SACHKONTO_ADD = 25,

        [Description("Sachkonto wurde geändert.")]
        SACHKONTO_MOD = 26,


        [Description("Sachkonto wurde gelöscht.")]
        SACHKONTO_DEL = 27,


        [Description("Sachkonto wurde importiert.")]
        SACHKONT_IMP = 28,


        [Description("Mandant wurde hinzugefügt.")]
        MAND_ADD = 29,

        [Description("Mandant wurde geändert.")]
        MAND_MOD = 30,


        [Description("Mandant wurde gelöscht.")]
        MAND_DEL = 31,

        [Description("Index wurde gelöscht.")]
        IDX_DEL = 32,

        [Description("Index wurde geändert.")]
        IDX_MOD = 33,


        [Description("Ordnerstruktur wurde hinzugefügt.")]
        ORDNER_STRUKTUR_ADD = 34,


        [Description("Ordnerstruktur wurde geändert.")]
        ORDNER_STRUKTUR_MOD = 35,


        [Description("Ordnerstruktur wurde gelöscht.")]
        ORDNER_STRUKTUR_DEL = 36,


        /// <summary>
        /// MASK_ADD, MASK_MOD and MASK_DEL carry the same description texts as ORDNER_STRUKTUR_ADD,
        /// _MOD and _DEL (34 to 36). A reader that shows only the text cannot tell them apart; the
        /// numbers 37 to 39 can.
        /// </summary>
        [Description("Ordnerstruktur wurde hinzugefügt.")]
        MASK_ADD = 37,


        [Description("Ordnerstruktur wurde geändert.")]
        MASK_MOD = 38,


        [Description("Ordnerstruktur wurde gelöscht.")]
        MASK_DEL = 39,


        [Description("Benutzerdeaktivierung.")]
        BEN_DEAKTIVATING = 40,


        [Description("Benutzeraktivierung.")]
        BEN_AKTIVATING = 41,


        [Description("Gruppendeaktivierung.")]
        GRP_DEAKTIVATING = 42,


        [Description("Gruppenaktivierung.")]
        GRP_AKTIVATING = 43,


        [Description("Änderung von Benutzerdaten.")]
        BEN_EDIT = 44,


        [Description("Job wurde vom Benutzer gelöscht.")]
        JOB_DELETED = 45,


        [Description("Stapel Transfer.")]
        STACK_TRANSFER = 46,


        [Description("Workflow wurde gelöscht.")]
        WORKFLOW_DELETED = 47,


        [Description("Workflow-Instanz wurde gelöscht.")]
        WORKFLOW_INSTANZ_DELETED = 48,


        [Description("Benutzer angemeldet.")]
        USER_LOGIN = 49,


        [Description("Benutzer abgemeldet.")]
        USER_LOGOUT = 50,


        [Description("Kreditor Workflow entfernt.")]
        KREDITOR_WORKFLOW_REMOVED = 51,


        [Description("Standard Workflow entfernt.")]
        STANDARD_WORKFLOW_REMOVED = 52,


        [Description("Stellvertreter gelöscht")]
        STELLVERTRETER_DELETED = 53,
        // Added for callers that use these names.
        [Description("MODIFY")] MODIFY = 54,
        /// <summary>
        /// From MODIFY (54) on, each description text equals the member's own name.
        /// PROT_ART.WARNING is 55 and unrelated to LogEntryType.WARNING, which is 4: the two enums
        /// share the name but not the value.
        /// </summary>
        [Description("WARNING")] WARNING = 55,
        /// <summary>
        /// Löschen has a non-ASCII letter in its identifier, which C# accepts; name lookups must
        /// use that same character.
        /// </summary>
        [Description("Löschen")] Löschen = 56,
        [Description("EXCEPT")] EXCEPT = 57,
        [Description("FIBU_EXPORT")] FIBU_EXPORT = 58,
        [Description("UDMODULE")] UDMODULE = 59,
        [Description("EVENT_WF_DELETE")] EVENT_WF_DELETE = 60
    }

    public enum ProductName
    {
        [Description("Unides")]
        Unides=0,

        /// <summary>
        /// Unides and FIX_Unides are both 0 but carry different description texts, so the text a
        /// lookup yields depends on which of the two names Enum.ToString returns for 0, and
        /// default(ProductName) is that same value.
        /// </summary>
        [Description("Unides (fix)")]
        FIX_Unides=0,
        
        /// <summary>
        /// From Unicapture up to UADocSrv each product takes an odd value and its FIX_ twin the
        /// next even one, for example JobServer 3 and FIX_JobServer 4, up to UADocSrv 35 and
        /// FIX_UADocSrv 36.
        /// </summary>
        [Description("Unicapture")]
        Unicapture = 1,
        
        [Description("Unicapture (fix)")]
        FIX_Unicapture = 2,
        
        [Description("JobServer")]
        JobServer = 3, 
        
        [Description("JobServer (fix)")]
        FIX_JobServer = 4, 
        
        [Description("JobChargerService (JCService.exe)")]
        JCService = 5,
        
        [Description("JobChargerService (fix) (JCService.exe)")]
        FIX_JCService = 6,
        
        [Description("JobCharger")]
        JobCharger = 7,
        
        [Description("JobCharger (fix)")]
        FIX_JobCharger = 8,
        
        [Description("HVExtern")]
        HVExtern = 9,
        
        [Description("HVExtern (fix)")]
        FIX_HVExtern = 10,
        
        [Description("MandantenManager (MandMan.exe)")]
        MandMan = 11, 
        
        [Description("MandantenManager (fix) (MandMan.exe)")]
        FIX_MandMan = 12,
        
        [Description("Benutzermanager (BenMan.exe)")]
        BenMan = 13, 
        
        [Description("Benutzermanager (fix) (BenMan.exe)")]
        FIX_BenMan = 14,
        
        [Description("WorkflowServer (ApproveServer.exe)")]
        ApproveServer = 15, 
        
        [Description("WorkflowServer (fix) (ApproveServer.exe)")]
        FIX_ApproveServer = 16,
        
        [Description("WorkflowManager")]
        WorkflowManager = 17, 
        
        [Description("WorkflowManager (fix)")]
        FIX_WorkflowManager = 18,
        
        [Description("JobManager")]
        JobManager = 19,
        
        [Description("JobManager (fix)")]
        FIX_JobManager = 20, 
        
        [Description("ArchivManager (IniArc.exe)")]
        IniArc = 21,
        
        [Description("ArchivManager (fix) (IniArc.exe)")]
        FIX_IniArc = 22, 
        
        [Description("Datenbank Wartung (DlgL1.exe)")]
        DlgL1 = 23,
        
        [Description("Datenbank Wartung Fixed(DlgL1.exe)")]
        FIX_DlgL1 = 24,
        
        [Description("UDD2_VorgImp")]
        UDD2_VorgImp = 25,
        
        [Description("UDD2_VorgImp (fix)")]
        FIX_UDD2_VorgImp = 26, 
        
        [Description("UAView")]
        UAView = 27,
        
        [Description("UAView (fix)")]
        FIX_UAView = 28,
        
        [Description("ArchivService")]
        ArchivService = 29,
        
        [Description("ArchivService Fi(fix)xed")]
        FIX_ArchivService = 30,
        
        [Description("UniWeb")]
        UniWeb = 31, 
        
        [Description("UniWeb (fix)")]
        FIX_UniWeb = 32,
        
        [Description("EscalationService")]
        EscalationService = 33,
        
        [Description("EscalationService (fix)")]
        FIX_EscalationService = 34,
        
        [Description("Dokumenten-Server (UADocSrv.exe)")]
        UADocSrv = 35, 
        
        [Description("Dokumenten-Server (fix) (UADocSrv.exe)")]
        FIX_UADocSrv = 36,
        
        /// <summary>
        /// CSV2Order at 37 has no FIX_ twin. 38 to 40 are FIX_ members with no plain counterpart,
        /// and from 41 on every id is a plain one.
        /// </summary>
        [Description("CSV Wareneingang Import (CSV2Order.exe)")]
        CSV2Order = 37,
        
        [Description("Ausführ. Protokoll")]
        FIX_UA_FirstChanceExceptions = 38,
        
        [Description("Ereignisse")]
        FIX_UA_EVENTS = 39,
        [Description("GarlaTix (fix)")]
        FIX_GarlaTix = 40,

        [Description("ArchivExport")]
        ArchivExport = 41,

        [Description("GMI_ExpImp")]
        GMI_ExpImp = 42,

        [Description("ADATA-Synchonisierung (ADATAUpd.exe)")]
        ADATAUpd = 43,

        [Description("Export ins externe DMS (AD2EDE.exe)")]
        AD2EDE = 44,

        [Description("UAMailConnector (Client)")]
        UAMailConnector = 45,

        [Description("TORDALIOMailConnectorService")]
        TORDALIOMailConnectorService = 46,

        [Description("Scan Station Pro")]
        UDSC = 47,

        [Description("BDVDMSUpdaterService")]
        BDVDMSUpdaterService = 48,
        
        [Description("UpdateNotifier")]
        UpdateNotifier = 49,

        [Description("CapDiag")]
        CapDiag=50,
        // Added for callers that use these names.
        [Description("DRALALIO")] DRALALIO = 51,
        /// <summary>
        /// The added products run from 51 to 85 one apart, with no gaps and no repeats among them.
        /// </summary>
        [Description("ManagementCtrl")] ManagementCtrl = 52,
        [Description("UAClientService")] UAClientService = 53,
        [Description("Workflow")] Workflow = 54,
        [Description("DOC_PS")] DOC_PS = 55,
        [Description("WFConsole")] WFConsole = 56,
        [Description("ActivityLib")] ActivityLib = 57,
        [Description("Client")] Client = 58,
        [Description("UniView")] UniView = 59,
        [Description("AntragTORDALIO")] AntragTORDALIO = 60,
        [Description("Activity")] Activity = 61,
        [Description("W6UASRV")] W6UASRV = 62,
        [Description("JobServerWorkflow")] JobServerWorkflow = 63,
        [Description("UA_NG")] UA_NG = 64,
        [Description("DralaLioWorkflow")] DralaLioWorkflow = 65,
        [Description("ControlService")] ControlService = 66,
        [Description("Activity_UA")] Activity_UA = 67,
        [Description("UACommon")] UACommon = 68,
        [Description("UAServer")] UAServer = 69,
        [Description("ClientServerService")] ClientServerService = 70,
        [Description("ENLIGHTEN")] ENLIGHTEN = 71,
        [Description("UniTERMINE")] UniTERMINE = 72,
        [Description("UAIndexer")] UAIndexer = 73,
        [Description("UATool")] UATool = 74,
        [Description("DLL")] DLL = 75,
        [Description("Server")] Server = 76,
        [Description("USI_DMS_ARCHIV")] USI_DMS_ARCHIV = 77,
        [Description("JobScheduler")] JobScheduler = 78,
        [Description("UAArchive")] UAArchive = 79,
        [Description("UAInfoService")] UAInfoService = 80,
        [Description("UAS")] UAS = 81,
        [Description("SERVICE_LIB")] SERVICE_LIB = 82,
        [Description("UAManagementError")] UAManagementError = 83,
        [Description("UAService")] UAService = 84,
        [Description("UaManWindows")] UaManWindows = 85,
        /// <summary>
        /// Each alias from here repeats its target's description text, so the text is the same
        /// whichever name Enum.ToString picks. Only the last alias, Dralalio, has no
        /// DescriptionAttribute, unlike DRALALIO.
        /// </summary>
        [Description("JobChargerService (JCService.exe)")] JobChargerService = JCService,
        [Description("WorkflowServer (ApproveServer.exe)")] ApproveService = ApproveServer,
        [Description("WorkflowServer (ApproveServer.exe)")] UAApproveService = ApproveServer,
        [Description("WorkflowServer (ApproveServer.exe)")] Approve = ApproveServer,
        /// <summary>
        /// WorkflowServer and WorkflowService equal ApproveServer (15), not WorkflowManager (17).
        /// </summary>
        [Description("WorkflowServer (ApproveServer.exe)")] WorkflowServer = ApproveServer,
        [Description("WorkflowServer (ApproveServer.exe)")] WorkflowService = ApproveServer,
        [Description("WorkflowServer (ApproveServer.exe)")] WFService = ApproveServer,
        [Description("WorkflowServer (ApproveServer.exe)")] ApproveServiceHost = ApproveServer,
        [Description("JobServer")] JOB_SERVER = JobServer,
        [Description("JobServer")] UAJobServer = JobServer,
        [Description("EscalationService")] UAEscalationServer = EscalationService,
        [Description("EscalationService")] TORDALIO_Eskalations_Server = EscalationService,
        [Description("CSV Wareneingang Import (CSV2Order.exe)")] Pro_AU_CSV2Order = CSV2Order,
        [Description("Unicapture")] UniCAPTURE = Unicapture,
        [Description("ArchivService")] ARCHIV_SERVICE = ArchivService,
        Dralalio = DRALALIO
    }
}
