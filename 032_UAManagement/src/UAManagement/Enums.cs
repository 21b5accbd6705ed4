using System;
using System.Drawing.Printing;
using System.Drawing;
using UAManagement;
using System.Diagnostics.Eventing.Reader;
using System.ComponentModel;

namespace UAManagement
{
    /// <summary>
    /// A bit set where NONE is 0, so AUTH_LOGIN | OAUTH2 gives 3 and means both methods.
    /// </summary>
    [Flags]
    public enum AUTH_TYPE {
        NONE = 0x0,
        AUTH_LOGIN = 1 << 0,
        OAUTH2 = 1 << 1,
    } 

    /// <summary>
    /// There is no zero member, so a value with no bits set has no name.
    /// </summary>
    [Flags]
    public enum ApplicationType
    {
        Scanstation = 1 << 0,
        JobCharger = 1 << 1,
        UDScanClient = 1 << 2
    }   

    public enum ClientError
    {
        NONE,
        NOT_RUNNING,
        VERSION_MISMATCH,
        ISSHUTTINGDOWN,
        TRY_GETCLIENT_FAILED,
        GET_SERVERID_FAILED,
        UNDEFINED,
    }

    public enum ArcContainerType
    {
        /// <summary>
        /// These values match DOK_ART 0 to 3 by number, so casting between the two enums keeps the
        /// meaning only for these four.
        /// </summary>
        _OCRIN = 0,
        _OCROUT = 1,
        //RDATA bevorzugt, PDF oder TXT aus
        RDATA = 2,
        // Sig enthält QR_B64 
        THMB = 3
    } ;

    /// <summary>
    /// Flags may be combined, e.g. DMS | JOB gives 6, so test membership with HasFlag or a mask,
    /// not with equality.
    /// </summary>
    [Flags]
    public enum FolderTypes
    {
        NORMAL = 1 << 0,
        DMS = 1 << 1,
        JOB = 1 << 2,
        APPROVE_REJECT = 1 << 3,
        READ_ONLY = 1 << 4,
        JOB_WORKING = 1 << 5,
        // Added for callers that use these names (only read, never written by the code).
        DROP = 131,
        Eingangsmappe = 134,
        RedepotAssistant = 135,
        ft_korb_AbandonedStuff = 136,
        Invoicing = 137,
        Contract = 138,
        SCAN_MAPPE = 144,
        ZUORD_MAPPE = 145,
        NATURALCOPIE = 149,
        OriginPages = 151
    }

    /// <summary>
    /// Ergänzung WaWi
    /// </summary>
    public enum WaWiTriggerType {
        None = 0,
        TimeElapsed = 1,                // Zeitgesteuert
        OrderArrived = 2,               // Nach Bestellung
        User = 3                        // Benutzer
    }

    public enum WaWiPostBackType {
        None = 0,
        General = 1,                        // keine Bestellung
        Wait4Order = 2,                     // Warte auf Bestellung
        Custom = 3                          // Spezielle Aktivität

    }

    /// <summary>
    /// INTERNAL is a bit and P2TA is 0, so testing for P2TA needs equality, since HasFlag(P2TA) is
    /// always true.
    /// </summary>
    public enum JobServerOCRMode
    {
        P2TA =          0,
        INTERNAL =      1<< 0,
        P2TB =          1<< 1
    }

    /// <summary>
    /// Plain values, not flags; UNDEFINED is set apart at 99 so new modes can be added below it.
    /// </summary>
    public enum OCR_Mode
    {
        P2TA = 0,
        INTERNAL_P2TA = 1,
        INTERNAL_P2TB = 2,
        P2TB = 3,
        INTERNAL_P2TC = 4,
        P2TC = 5,
        P2TD = 6,
        INTERNAL_P2TD = 7,
        UNDEFINED = 99
    }
    public enum PFExtReturnCodes
    {
        OK = 0,
        ARGUMENT_ERROR = -1,
        ARGUMENT_FILE_NOT_SET = -2,
        ARGUMENT_TMPDIR_NOT_SET = -3,
        DECRYPTION_FAILED = -4,
        PWD_SET_FAILED = -5,
        EMBEDDEDFILE_EXTRACTION_FAILED = -6,
        NO_PDF_PORTFOLIO = 10,
        IS_PDF_PORTFOLIO = 11,
        PDF_PORTFOLIO_WITH_EMBEDDED_PDF_PORTFOLIO = 12,
        /// <summary>
        /// Takes the next implicit value, 13, so inserting a member above it would shift its
        /// number.
        /// </summary>
        PDF_PORTFOLIO_EMBEDDED_FILE_DECRYPTION_FAILED
    }

    public enum FileConverterReturnCodes
    {
        OK = 0,
        ARGUMENT_ERROR = -1,
        ARGUMENT_ERROR_FILENAME_EMPTY = -2,
        ARGUMENT_ERROR_TMPDIR_EMPTY = -3,
        PDF_CANT_DECRYPT = -4,
        PDF_SET_PASSWD_FAILED = -5,
        PDF_IS_PORTFOLIO = -6,
        PDF_CANT_SAVE_OUTPUTFILENAME = -7,
        PDF_PAGE_SIZE_0 = -8,
        // Added for callers that use these names: the encryption check's code for a PDF that
        // opens only with a valid user password.
        _Err_Enc_Only_Valid_PW = 1
    }

    public enum PADA_EXT_ACTION
    {
        BARCODE_READ = 1,
        QRCODE_READ = 2,
        QR_AND_BAR_CODE = 3,
        // Added for callers that use these names.
        DoOCR = 4
    }

    public enum PADA_EXT_RESULT
    {
        EXTRACTED,
        UNKNOW_ERROR,
        PAGE_UID_NOT_SET,
        ACTION_NOT_SET,
        ACTION_NOT_VALID,
        PAGE_NOT_FOUND,
        FILE_FORMAT_NOT_SUPPORTED,
        SERIALIZATION_ERROR,
        PAGE_NOT_UPDATED,
        NO_CODE_FOUND,
        LOAD_IMAGE_ERROR,
        INITIALIZE_ENV_ERROR,
        PADA_EXE_NOT_FOUND,
        // Added for callers that use these names.
        ExtractOk_NoProcess = 13
    }

    [Flags]
    public enum GroupTypes
    {
        Normal = 1 << 0,
        SystemGroup = 1 << 1,
        // Added for callers that use these names.
        Customer = 16
    }


    public enum UniarchModulInternal
    {
         /// <summary>
         /// Members without a set number take ordinal positions, so reordering or inserting changes
         /// stored numbers; only DOC_SRV is pinned at 99.
         /// </summary>
         [Description("Unides.")]
        UD,

         [Description("Unicapture.")]
        UC,

         [Description("UAView.")]
        UA,

         [Description("Archiv-Manager.")]
        AM,

         [Description("Benutzer-Manager.")]
        BM,

         [Description("Exportieren.")]
        DATA_EXP,

         [Description("Drucken.")]
        DATA_DRUCKEN,

         [Description("Bearbeiten.")]
        DATA_REWRITE,

         [Description("Import Dorrinex.")]
        IMP_DORRINEX,

         [Description("Kein Modul.")]
        NONE,

         [Description("JobCharger.")]
        JC,

         [Description("HVExtern.")]
        HVE,

         [Description("DocuCharger.")]
        DC,

         [Description("ScanStation500.")]
        SS500,
        /// <summary>
        /// JSRVM has no Description and is hidden from property grids through Browsable(false).
        /// </summary>
        [Browsable(false)]
        JSRVM,

         [Description("Outlook.")]
        OL_MAIL,

         [Description("Web.")]
        WEB,

         [Description("Mandanten-Manager.")]
        MM,

         [Description("JobChargerServer.")]
        JC_SRV,

         [Description("WorkflowServer.")]
        WF_SRV,

         [Description("JobServer.")]
        JOB_SRV,

         [Description("ArchivServer.")]
        ARC_SRV,

         [Description("EskalationsServer.")]
        ESC_SRV,

         [Description("Mail mit Anhang.")]
        MAIL,

         [Description("UniWeb DeepLink.")]
        DEEP_LINK,

         [Description("JobManager.")]
        JobManager,

         [Description("WorkflowManager.")]
        WorkflowManager,
        
         [Description("Dralalio MailConnector")]
        UMC,
        [Description("Dralalio Workflow-Client")]
        WF_CLIENT,

        [Description("Client-Wartung")]
        UA_CLIENT_MAINTENANCE,
        [Description("DokumentenServer.")]
        DOC_SRV = 99,
        // Added for callers that use these names.
        [Description("UMIDocsOfWork")] UMIDocsOfWork = 101,
        [Description("INVALID")] INVALID = 103,
        [Description("DocViewer")] DocViewer = 104,
        [Description("Capture")] Capture = 105,
        [Description("DocMgmt")] DocMgmt = 106,
        [Description("ERFASSUNG")] ERFASSUNG = 107,
        [Description("FibuExport")] FibuExport = 109,
        [Description("Dralalio")] Dralalio = 110,
        [Description("SU_Config")] SU_Config = 113
    }

    /// <summary>
    /// Darstellung im UD
    /// </summary>
    public enum VIEW_STYLE_JOBCTRL
    {
        SPLIT = 0x00,
        SINGLE = 0x01,
    }

    /// <summary>
    /// Powers of two like a flags enum, but without [Flags], so combined values have no name in
    /// ToString.
    /// </summary>
    public enum ImportColorTypes
    {
        Undefined = 0,
        Color = 1 << 0,
        Grayscale = 1 << 1,
        Monochrome = 1 << 2,
        UserDefined =1 << 3
    }
    public enum NDCodeType
    {
        BARCODE_1D = 1,
        QRCODE_2D = 2
    }

    /// <summary>
    /// None is bit 0 (value 1), not zero, so None is a real flag that can be combined with the
    /// others.
    /// </summary>
    [Flags]
    public enum AdjustColorType
    {
        None = 1 << 0,
        Grayscale = 1 << 1,
        Monochrome = 1 << 2,
        // Added for callers that use these names.
        Auto = 16,
        K4 = 4096,
        USE_NEW = 131072,
        NOT_DEFINED = 262144,
        Invert = 524288
    }
    public enum OEM_TYPE {
        NONE = 0,
        SBA = 1,
        STD = 2,
        // Added for callers that use these names.
        RALTAVIA = 3,
        DRALALIO = 4,
        ADEN = 5,
        FT = 6,
        UA_PROJEKT = 7,
        AO_ValdaLia = 8,
        NOVA = 9,
        OEM1 = 10,
        OEM2 = 11,
        OEM_IMAKTIV = 12,
        KNOENGINE = 13,
        CAY_ = 14,
        REB = 15,
        SYVALIN = 16,
        OSK = 17,
        DATEV = 18,
        GLOBAL = 19,
        _OEM_DEU = 20,
        PROZESSORDNER = 21,
        OEM_NONE = NONE,
        UNDEFINED = NONE,
        Standard = STD,
        Normal = STD,
        StandardOEM = STD
    }

    /// <summary>
    /// These numbers are fixed and shared with ArcContainerType for 0 to 3; keep them stable.
    /// </summary>
    public enum DOK_ART
    {
        DOC = 0,
        FULLTEXT = 1,
        RDATA = 2,
        THMB = 3,
        ANNO = 4,
        DOC_VIEW = 5,
        DOC_ANN_BRANDING_VIEW = 6,
        THUMB_VIEW = 7,
        ORIGIN = 8,
        // Added for callers that use these names.
        NOTES = ANNO,
        RDATAIDX = 14,
        DOC_PROTOCOL = 15,
        DOC_FILE_DEBUG = 16,
        DOC_TEMPORARY = 17,
        DOC_CMIX_FILE = 18,
        DOC_THUMB_ANN = 19,
        DOC_ERG_VIEW = 20,
        DOC_THMB_VIEW_CLICK = 21,
        DOC_ELECTRONIC_VIEW = 22,
        DOC_PRINT = 23,
        DOC_THUMBNAIL_24 = 24,
        DOC_THUMBNAIL_96 = 25,
        FAM = 26,
        DMS_NOTE = 27,
        DOK_IN_SEP = FULLTEXT,
        DOK_KLASSIFIZIERUNG = RDATA,
        DOK_VORSCHAU = ANNO,
        THUMB_TEXT = 32,
        DOC_ANN_THUMB_VIEW = 33,
        DOC_INTERN = 34,
        DOC_CAPTURE = 35,
        THUMB_800x1200 = 36,
        ORIGINAL = DOC,
        Original = DOC,
        ORGINAL = DOC,
        DOC_FILE = DOC,
        ART_DOC_FILE = DOC,
        DOCUMENTS = DOC,
        Document = DOC,
        DOKUMENT = DOC,
        FILE = DOC,
        Image = DOC,
        Scan = DOC,
        THUMBS_Normal = DOC,
        DOK_SCAN_TIFF = THMB,
        DOK_IN = DOC,
        OCRIN = FULLTEXT,
        OCR_TEXT = FULLTEXT,
        OCR_Text = FULLTEXT,
        ART_OCR_TEXT = FULLTEXT,
        VOLLTEXT = FULLTEXT,
        DOC_FULLTEXT = FULLTEXT,
        DOK_ART_TEXT = FULLTEXT,
        TXT = FULLTEXT,
        DOC_TEXT = FULLTEXT,
        SVR_TXT = FULLTEXT,
        DOK_ART_RDATA = RDATA,
        ART_R_DATA = RDATA,
        THUMB = THMB,
        THUMBNAIL = THMB,
        DOC_THUMB = THMB,
        DOK_ART_THUMBNAIL = THMB,
        ART_THUMB = THMB,
        SVR_THU = THMB,
        DOC_THUMB_FILE = THMB,
        THUMB_INTERN = 40,
        RDATAANNO = ANNO,
        ANNOTATION = ANNO,
        Annotation = ANNO,
        ANNOTATIONS = ANNO,
        ANNOTATIONEN = ANNO,
        DOK_ART_ANNOTATION = ANNO,
        DOC_ANN = ANNO,
        DMS_ANNOTATION = ANNO,
        ART_ANNO = ANNO,
        DOC_THMB_VIEW = THUMB_VIEW,
        ORIG = ORIGIN,
        OORG = ORIGIN,
        DOC_ORG = ORIGIN,
        DMS_ORIGIN = ORIGIN,
        DOC_ELECTRONIC_ORIGIN = ORIGIN
    }

    /// <summary>
    /// Several names share one value, e.g. DORRINEX, SIMBA, ADATA, WAC, INTEGRA and UNKNOW are all
    /// 9, so converting 9 back to a name gives only one of them.
    /// </summary>
    public enum STANDARD_SKTOLEN
    {
        DORRINEX = 9,
        SIMBA = DORRINEX,
        ADATA = DORRINEX,
        DATEV = 4,
        WAC = 9,
        INTEGRA = 9,
        DORRINEX_VALLERA = 15,
        UNKNOW = 9
    }

    /// <summary>
    /// Errors are negative and OK is 0, so a check for value &lt; 0 catches every failure.
    /// </summary>
    public enum Status
    {
        UNIDES_INI_NOT_FOUND = -1,
        SN_INI_NOT_FOUND = -2,
        DB_CONNECTION_ERROR = -3,
        DBTYPE_SN_INI_INITIALIZE_ERROR = -4,
        DB_BASETABLE_CREATION_ERROR = -5,
        UNIDES_INI_FIBU_ERROR = -6,
        SN_INI_DBTYP_ERROR = -7,
        OK = 0,
        // Added for callers that use these names: the start value before an initialisation has
        // given a status.
        INTERNAL_ERROR = -8
    }

    /// <summary>
    /// Bezeichnung für Konsolenausgaben
    /// </summary>
    public enum FileOperationResult
    {
        OK = 0,
        BAD_EXTENSION = 1,
        // Added for callers that use these names.
        Addingfiles = 2
    }
    public enum FileValidationResult
    {
        None = 0,
        OK = 1,
        Encrypted = 2,
        OpenFailed = 3,
        NoFileSize = 4,
        XMLNoXRechnung = 5,
        MaxFileNameCharsExceeds = 6,
        ExtensionNotSupported = 7
    }


    public enum CreatePDFPortfolioRetCodes
    {
        OK = 0,
        OUTPUT_FILENAME_NO_SET = -1,
        OUTPUTPATH_NOT_SET = -2,
        NO_INPUT_FILES = -3,
        PDF_CREATION_FAILED = -4,
        ADD_EMBEDDED_FILE_FAILED = -5,
        PDF_PORTFOLIO_SAVE_FAILED = -6
    }

    /// <summary>
    /// Auswahl der anzuzeigenden Tasks bzw. Cases
    /// Sended.... entspricht Exited bedingung .. InstanceID ist von mir, Status unbekannt aber oft Requested?!
    /// Action besagt, dass ein Task von mir bearbeitet werden kann, da ein Token auf mich wartet, entspricht der Bedingung StepID IN Tokens & Status = Requested
    /// PickUp .. Task ist im Workflow Bearbeitungsschritt (Executed)
    /// </summary>
    [Flags]
    public enum WorlflowMonitorViewTypes
    {
        /// <summary>
        /// Flags, so a view can ask for Sended | Action, giving 3.
        /// </summary>
        None                    = 0x00,
        Sended                  = 0x01,
        Action                  = 0x02,
        PickUp                  = 0x04,
        // Added for callers that use these names.
        ShowArchivedRECH = 8,
        TabFolder = 16,
        SeeAroAccessedByWorkflowMember = 32,
        ViewArchived = 512,
        Workflow_Archiv_Template_Recherche = 1024,
        ShowArchivedOnlyAllowed = 2048
    }


    public interface IManageInfo
    {
        CManageError Error
        {
            get; 
            set;
        }
    }
    
    #region Enumeration
    #region Arc
    namespace Archiv {
 

        /// <summary>
        /// FOLDER_TYPE legt die Art der möglichen Einträge von OrdnerInfo fest.
        /// Es gibt folgende Ordner-Typen:
        /// 1. STANDARD
        /// 2. BASIS_RECHNUNGS_ORDNER (Nur Administratoren können eintreten)
        /// 3. MANDANT_RECHNUNGS_ORDNER (Configuration.BASE_FIBU_MANDANT plus Administratoren)
        /// 4. MANDANT_BASIS_ORBNER (Configuration.BASE_FIBU_MANDANT plus Administratoren)
        /// 5. MANDANT_ORDNER (beliebige FIBU_MANDANTEN sowie Administratoren)
        /// Alle (anderen leeren JSRVMMODUL) OrdnerInfo bleiben bei der Bearbeitung außen vor.  
        /// </summary>

        public enum FOLDER_TYPE
        {
            STANDARD,
            BASIS_RECHNUNGS_ORDNER,
            MANDANT_RECHNUNGS_ORDNER,
            MANDANT_BASIS_ORDNER,
            MANDANT_ORDNER,
            ORIGINALE_ORDNER,
            UNIDES_ERFASSUNG_ORDNER,
            BASIS_ORDNER,
            WORKFLOW_ORDNER,
            BASIS_MAND_UC_ORDNER,
            ORDNER_SICHT,
            ORDNER_SICHT_STATIC_MASK
        }



        // Ist Bits zuordnbar
        /// <summary>
        /// Diese Enumeration dient zur Kennzeichnung von
        /// vom Benutzer nicht steuerbaren Systemfeldern für die
        /// Ordnersicht/den LuceneIndex/SQL-Queries
        /// </summary>
        [Flags]
        public enum UV_SYSFIELDS
        {
            NONE = 0x0,
            // Dateiname
            A_NAME = 0x01,
            // Datum
            A_DATUM = 0x02,
            // Zeit
            A_ZEIT = 0x04,
            // Datum und Zeit
            FULLNAME = 0x08,
            // LOCK_MODE 0=Unbearbeitet 1=Bearbeitet
            LOCK_MODE = 0x10,
            // AROEXT, der Dateiname im Archiv-Format
            // [RNAME]_[ONAME]_[ART:HEX].[EXT]
            AROEXT = 0x20,
            // Verlinkung der Originaldatei
            SYS_ORIGINALE = 0x40,
            /// <summary>
            /// Has no comment of its own; it is the next free bit after SYS_ORIGINALE.
            /// </summary>
            SYS_STATUS = 0x80,
            // Verlinkungsstatus
            DOC_LINK = 0x100,
            // Added for callers that use these names.
            // All nine system fields of the result list.
            All = A_NAME | A_DATUM | A_ZEIT | FULLNAME | LOCK_MODE | AROEXT | SYS_ORIGINALE | SYS_STATUS | DOC_LINK,
            INDEXPATHINFO = 1024,
            UDIncludeRevisionNumber = 4096,
            mDocmanUID = 8192,
            mDocmanGUID = 16384,
            UV_SYSFIELD_CHAINED_DOQ = 32768
        }
    }
    #endregion Archiv

    #region CAbgleich
    namespace CAbgleich
    {
        /// <summary>
        /// Name des Bitweisen Operanden OPERATION
        /// </summary>
        public enum OPERATION
        {
            //Wert 0 wird beim Deserialisieren im LookupTable verlangt!!	UAc.XMLTableToDataTable
            INSERT_OR_UPDATE = 0,
            //INSERT
            INSERT = 1,
            //UPDATE
            UPDATE = 2,
            //DELETE
            DELETE = 3
        }
        /// <summary>
        /// Typ der abzugleichenden Angelegenheit
        /// </summary>
        public enum KontoTyp
        {
            Undefined = 0,
            Debitor = 1,
            Kreditor = 2,
            Sachkonto = 3,
            // Added for callers that use these names.
            Override = 4,
            Automatikkonto = 5,
            Finanzbuchhaltungskonto = 6
        }
    }
    #endregion
    #region ADATAUpd
    namespace ADATAUpd
    {
        [Flags]
        public enum ADATAUpdMode
        {
            NONE        = 0,
            KREDITOR    = 1,
            DEBITOR     = 2,
            SACHKONTEN  = 4,
            BETRIEBE    = 8,
            KST_KTR     = 16,
            MWST        = 32,
            /// <summary>
            /// ALL combines the six bits, giving 63; a new mode has to be added here too.
            /// </summary>
            ALL         = KREDITOR | DEBITOR | SACHKONTEN | BETRIEBE | KST_KTR | MWST
        }

        /// <summary>
        /// Marked Flags but holds negative error codes, which are not separate bits, so compare
        /// with equality.
        /// </summary>
        [Flags]
        public enum ADATAUpdResultCodes
        {
            OK                          = 0,
            MODE_PARSE_FAILED           = -1,
            MANDNR_PARSE_FAILED         = -2,
            BETRIEBNR_PARSE_FAILED      = -3,
            PARSING_FAILED              = -4,
            ADATADB_CONNECT_ERROR       = -5,
            ADATADB_QUERY_ERROR         = -6,
            ADATADB_DSN_NOT_SET         = -7
        }
    }
    #endregion
    #region FENSAREX
    namespace FENSAREX
    {
        /// <summary>
        /// Welche Art von Mandanten-/Gruppenrechte sind im WF berücksichtigt
        /// Wenn NONE werden alle Workflows der Gruppe entnommen, wenn Benutzer in Gruppe enthalten
        /// Wenn GROUP_RIGHTS werden nur die Workflows der Gruppe entnommen, bei denen Benutzer in der Gruppe aufgeführt ist
        /// Wenn MANDANT_RIGHTS werden nur die Workflows der Gruppe entnommen, bei denen Benutzer in der Gruppe aufgäuhrt ist und er im selben Mandanten wie der aktuelle Workflowtask ist
        /// </summary>
        public enum WF_RIGHTS_MODE
        {
            NONE,
            GROUP_RIGHTS,
            MANDANT_RIGHTS,
            // Added for callers that use these names: the start value before the mode is read.
            WF_RIGHTS_MODE_NOT_INITIALIZED = 3
        }
        public enum StellvertreterTypes
        {
            /// <summary>
            /// NONE is -1 so that 0 can be BENUTZER; there is no member for 1.
            /// </summary>
            NONE = -1,
            BENUTZER = 0,
            GRUPPE = 2
        }

        /// <summary>
        /// Die Aktionen, die der Engine und der UI bekannt sind.
        /// </summary>
        public enum WorkflowAction
        {
            /// <summary>
            /// Separate bits, so a task may allow several actions, e.g. CheckOut | PostBack gives
            /// 5.
            /// </summary>
            CheckOut            = 1 << 0,   //1
            Redirect            = 1 << 1,   //2
            PostBack            = 1 << 2,   //4
            Inquiry             = 1 << 3    //8
        }

    }
    #endregion
    #endregion
}
