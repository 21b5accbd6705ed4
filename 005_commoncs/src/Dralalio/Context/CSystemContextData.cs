/*
 * Holds system-wide settings of the system context as properties. Each value is read from and
 * written to shared settings dictionaries or cache helpers, comes straight from the database over
 * ODBC, or is a plain in-memory field. Many flags and the two file-conversion enums use DicInt and
 * DicChar side by side: the getter starts from a hard-coded default, takes the integer entry if
 * present, and then lets a text entry under the same key override it. Their setters call
 * RemoveDicEntry, write the integer form, and hand it to SetProperty under the key without its
 * SYSTEM_ prefix. Other settings go through the Get/SetSystem*CacheProperty helpers with a
 * default, or delegate to the embedded CBaseSystemContext, and a few lookups are loaded on first
 * access and then kept.
 */
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using UAManagement.Server;
using System.Collections.Generic;
using common_cs.Classification;
using System.Threading.Tasks;
using UAManagement.FENSAREX;
using common_cs.Context;
using UAManagement.Helpers;
using UAManagement.Archiv;
using System;
using System.Security;
using UADocSrv;
using UAManagement.Context;
using UAManagement.WorkflowManagment;
using System.Runtime.InteropServices;
using UAManagement;

namespace Dralalio.Context {
    public partial class CSystemContextData : CBaseContext {

        /// <summary>
        /// Cache behind LKZInfos; it stays null until the first read of that property fills it from
        /// the database.
        /// </summary>
        private CLKZ.LKZInfo[] _lkzInfos = null;

        #region testdata settings
        /// <summary>
        /// Backs SetNextDocActivOnSendWorkflow; it is held only in memory and starts false, so each
        /// new context instance begins with the flag off.
        /// </summary>
        private bool _SetNextDocActivOnSendWorkflow = false;

        #endregion

        #region registrierung settings

        /// <remarks>
        /// Kann ggf. nach UAManagement.WorkflowManagment.WFSettings verschoben werden, 
        /// da in Vorgangsliste die globale Einstellung genutzt wird 
        /// (warum überhaupt globale Einstellung, welche über den Mandanten verwaltet wird? => Es sollte, 
        /// bevor man diese Property von hier an eine andere Stelle legt, erst analysiert werden! Hier ist das ok)
        /// </remarks>
        private bool? _EnableInvoicePositionForInstance = null;

        //kann/darf man überhaupt UKNR nutzen?
        private bool _bUKNr_InUse = false; //initialisieren, wenn aus der Datenbank tatsächlich gelesen wird

        /// <summary>
        /// Gibt an ob der aktuelle Context Data vom Windows-Service angereift wird, 
        /// oder nicht sondern von einem normalen Aufruf
        /// </summary>
        private bool _IsRunningAsService = false;

        /// <summary>
        /// Backs the read-only HasServerEntrys property and starts false.
        /// </summary>
        private bool _HasServerEntrys = false;

        /// <summary>
        /// Created on the first read of CurrentCultureInfo and reused afterwards.
        /// </summary>
        private CultureInfo _ci = null;

        #endregion

        //kann ggf. irgendwann entfallen
        private CDBContext _dbContext;

        private Dirs _directoryContext;

        private CLOContext _loContext = null; //will not be initialized, if this DBs CAN never be used

        private CDorrinexContext _addsionContext = null;

        private CAdataContext _adataContext = null;

        private CWacContext _wacContext = null;

        private CDatevContext _datevContext = null;

        private CSimbaContext _simbaContext = null;

        private CIntegraContext _integraContext = null;

        private bool _bEnableFieldValidation = false;

        private STACK_TRANSFER_RIGHTS _StackTransferUser = STACK_TRANSFER_RIGHTS.MYSTACK_ONLY;

        /// <summary>
        /// flag to check if CSystemContextData->InitializeBaseVars() method has already been called -- needed to prevent recursion issue
        /// causing memory exceptions
        /// </summary>
        private bool _bInitializeBaseVarsHasRun = false;

        //info for SU
        private UAManagement.FENSAREX.UserInfo _usrInfoSU = new UAManagement.FENSAREX.UserInfo();

        #region remoting data

        private UAManagement.Server.SMTPSettingsInfo _smtpSettingsInfo = null;

        private StdWorkflowInfo _StdWorkflowUD;

        /// <summary>
        /// Starts at WF_RIGHTS_MODE_NOT_INITIALIZED, an enum value distinct from the modes a real
        /// setting would carry, despite the b prefix of a boolean in its name.
        /// </summary>
        private WF_RIGHTS_MODE bWorkFlowGroupRightsActiveFlag = WF_RIGHTS_MODE.WF_RIGHTS_MODE_NOT_INITIALIZED;    //flag to indicate if WorkflowGroupRights workflow mode has been activated

        private StdWorkflowInfo _StdWorkflowUC;

        #endregion

        /// <summary>
        /// System Context Data initialisieren
        /// Wird aufgrund der InitializeBaseVars-Abhängigkeit bewusst nicht im Konstruktor ausgeführt. Da der Konstruktor (und ggf. InitializeBaseVars) ggf.
        /// mittels new .. aufgerufen wird, kann im Konstruktor auch keine Referenz von ScanClient.exe.config
        /// geholt werden. 
        /// </summary>
        private Task _initializingTask;

        private bool _bIsCplusplusInitialized;

        private string _sMachineName;

        private string _sApplicationName;

        #region UADocSrv

        private ServerInfo _DocSrvInfo;

        /// <summary>
        /// Docservice-Schnittstelle
        /// </summary>
        private DocServerManager _DocSrvManager;

        #endregion

        // we need to access to the functablity of the Dralalio.Context.CBaseSystemContext
        // (so we use _bsc.SetProperty() and _bsc.GetSystemIntCacheProperty() rather dicInt[...])
        // and BaseSystemContext is located in UAManagement.dll
        private CBaseSystemContext _bsc = new CBaseSystemContext();

        #region UName specific temp dirs for pdf-prints

        /// <summary>
        /// Created together with the context, so every context instance owns its own CPrnTmpDirs
        /// object.
        /// </summary>
        private CPrnTmpDirs _PrnTmpDir = new CPrnTmpDirs();
        #endregion

        private Dictionary<string, int> _dicAlphNumMonth;

        //Classifiers
        private ClassifierIndex _UDAnalyseTIndex = null;  // loaded on first use (UDAROClassifier)

        private bool _UDAROClassifierDEF = false; // false, für Klassifikationssuche = true;

        private CClassifierSettings _ClassifierSettings = new CClassifierSettings();

        private bool _bJobSrvAccessible;

        private bool _bWFSrvAccessible;

        private bool _bDocSelectionBySetAktiv = false;

        #region WORKFLOW-Mail-Settings

        /// <summary>
        /// Public constant message text; being const, its value is compiled into any assembly that
        /// references it, so changing it needs those callers rebuilt.
        /// </summary>
        public const string INVALID_DBREVISION_MSG = "Die Archivdatenbank ist nicht auf dem neuesten Stand.";

        #region SETTINGS fuer (spaetere) WORKFLOW-SAMMELMAIL (generischer Bestandteil)

        private CWFSammelEMailInterval _WFSAMMEL_MAIL_INTERVAL = null;

        #endregion

        #region SETTINGS Get My Invoice Workflow Feature

        private WFGetMyInvoiceAbfrageInterval _WFGMI_QUERY_INTERVAL = null;

        #endregion SETTINGS Get My Invoice Workflow Feature

        #endregion WORKFLOW-Mail-Settings

        // *.med-Vorlagen, Wird (noch) nirgends genutzt!
        private string[] _UDMED_Vorlagen = null; // @ ... default ... mandantenabhängig!

        // statische Properties, Dictionaries
        /// <summary>
        /// cached Dictionary of strings to store index to DB-column-name relation of current classifier configuration in 
        /// order to speed up things when datasets are mapped up @ e.g. extract data source process
        /// </summary>
        private Dictionary<string, string> _dicDBColIndexZuordnungMain;

        /// <summary>
        /// cached Dictionary of strings to store DB-column-name to index relation of current classifier configuration in 
        /// order to speed up things when datasets are mapped up @ e.g. extract data source process
        /// </summary>
        private Dictionary<string, string> _dicIndexDBColZuordnungMain;

        /// <summary>
        /// cached Dictionary of strings to store DB-column-name to index relation of current classifier configuration in 
        /// order to speed up things when datasets are mapped up @ e.g. extract data source process
        /// </summary>
        private Dictionary<string, string> _dicDBColIndexZuordnungSplit;

        /// <summary>
        /// cached Dictionary of strings to store DB-column-name to index relation of current classifier configuration in 
        /// order to speed up things when datasets are mapped up @ e.g. extract data source process
        /// </summary>
        private Dictionary<string, string> _dicIndexDBColZuordnungSplit;

        private FieldInputMaskConfig _CustomStaticMaskConfigObject;

        private FieldInputMaskConfig _CustomStaticWebMaskConfigObject;

        #region [ SysPara - related (LOCAL) context data: Some are copied/cached from SYSPARA_ ...]

        #region [ BuMapping ]

        /// <summary>
        /// Mit der BuMapping wird unnötigerweise der Userinstanz suffix untermauert.<br/>
        /// Um die Buchungsbuchstabe feldweit nutzen zu können, an Stellen wo der entwickler
        /// es ansetzt Profile übergreifend nutzen zu können wird die BuMapping
        /// hier unterbunden.
        /// </summary>
        private bool bBuMappingActive = false;

        #endregion

        #region [Compat Settings (ehm. pbReload2UADIR)]

        #region [ Kanzleiimport -> OnlyNewUADir ]

        /// <summary>
        /// Key for property <see cref="AutoKIFlagForNewMandantBySU"/> ...
        /// </summary>
        public const string KeyName_AutoKIFlagForNewMandantBySU = "AutoKIFlagForNewMandantBySU";
        /// <summary>
        /// Default for <see cref="AutoKIFlagForNewMandantBySU"/> ...
        /// </summary>
        public const bool DefaultValue_AutoKIFlagForNewMandantBySU = false;
        #endregion

        #region [ Setup.TEMP.AutoAddNewMandantToSU ]

        /// <summary>
        /// Key for property <see cref="AutoAddNewMandantToSU_Enabled"/> ...
        /// </summary>
        public const string KeyName_AutoAddNewMandantToSU_Enabled = "AutoAddNewMandantToSU";
        /// <summary>
        /// Default for <see cref="AutoAddNewMandantToSU_Enabled"/> ...
        /// </summary>
        public const bool DefaultValue_AutoAddNewMandantToSU_Enabled = false;
        #endregion


        #endregion [Compat Settings (ehm. pbReload2UADIR)]
        
        /// <summary>
        /// Tri-state: null until a value is assigned, then true or false.
        /// </summary>
        private bool? _WFServExist = null;

        private bool _ScanClientModusUD_On = false; //initialisieren, wenn aus der Datenbank tatsächlich gelesen wird

        #endregion

        /// <summary>
        /// Tri-state like _WFServExist: null until a value is assigned.
        /// </summary>
        private bool? _bDTV_HasLeistDatumField = null;
        #region [DLL-Imports]

        /// <summary>
        /// Native entry point in commonVALLERA.DLL; with no CharSet given, the string arguments are
        /// marshalled with the default ANSI setting and the int result is handed back unchanged.
        /// </summary>
        [DllImport("commonVALLERA.DLL")]
        private static extern int SetAddLoginData(string _AddSysUser, string _AddSysPwd);

        /// <summary>
        /// All twelve directory paths are matched purely by position, so callers must pass them in
        /// the declared order from _DEF_ROOT to _DEF_ARC; swapping two strings compiles fine but
        /// hands the native side the wrong folders.
        /// </summary>
        [DllImport("commonVALLERA.DLL")]
        private static extern void SetCommDirs(string _DEF_ROOT, string _DEF_TMP, string _DEF_MAKRO,
        string _DEF_INI, string _DEF_PROT, string _DEF_OCRIN,
        string _DEF_OCROUT, string _DEF_RDATA, string _DEF_DATA,
        string _DEF_THMB, string _DEF_IDX, string _DEF_ARC);

        /// <summary>
        /// Passes one integer to the native library; the call returns nothing, so no status comes
        /// back through it.
        /// </summary>
        [DllImport("commonVALLERA.DLL")]
        private static extern void SetFibu(int nFibu);

        /// <summary>
        /// Passes one string to the native library, marshalled as ANSI like the other string
        /// imports here, with no status returned.
        /// </summary>
        [DllImport("commonVALLERA.DLL")]
        private static extern void SetDSN(string sDSN);

        /// <summary>
        /// Passes one integer to the native library, with no status returned.
        /// </summary>
        [DllImport("commonVALLERA.DLL")]
        private static extern void SetDBType(int nDBType);

        /// <summary>
        /// Passes one integer to the native library, with no status returned.
        /// </summary>
        [DllImport("commonVALLERA.DLL")]
        private static extern void SetBetriebNr(int nBetriebNr);

        /// <summary>
        /// Passes one string to the native library, with no status returned.
        /// </summary>
        [DllImport("commonVALLERA.DLL")]
        private static extern void SetWagoDSN(string sWagoDSN);
        #endregion

        /// <summary>
        /// Lazily filled list: a zero-length cached array triggers a fresh read from
        /// DirectoryContext.DEF_SYNC. If that read also returns nothing, the array stays empty and
        /// the next call reads again.
        /// </summary>
        public string[] MWST_LIST {
            get {
                if (_mwstArray.Length == 0)
                    _mwstArray = CHelpFunctions.GetMWST_List(DirectoryContext.DEF_SYNC).ToArray();

                return _mwstArray;
            }
        }


        /// <summary>
        /// Same lazy pattern as MWST_LIST, filled from GetSTSL13b_List on the same DEF_SYNC
        /// directory; an empty result is re-read on every call.
        /// </summary>
        public string[] STSL13b_LIST {
            get {
                if (_STSL13bArray.Length == 0)
                    _STSL13bArray = CHelpFunctions.GetSTSL13b_List(DirectoryContext.DEF_SYNC).ToArray();

                return _STSL13bArray;
            }
        }



#region readonly attributes from DB

        /// <summary>
        /// Verwendetes FileConvert-Lib
        /// </summary>
        public FileConvertMethodType PDFFileCreateMethod {
            get {
                // GDP11 is the result only when neither dictionary holds the key.
                FileConvertMethodType enumPDFFileCreateMethod = FileConvertMethodType.GDP11;
                if (DicInt.ContainsKey("SYSTEM_PDFFileCreateMethod")) {
                    enumPDFFileCreateMethod = (FileConvertMethodType)DicInt["SYSTEM_PDFFileCreateMethod"];
                }
                // A text entry wins over the integer one. Enum.TryParse accepts a member name or a
                // numeric string; if the text matches neither, it sets the out value to the enum's
                // zero value, discarding both GDP11 and any integer entry read just before.
                if (DicChar.ContainsKey("SYSTEM_PDFFileCreateMethod")) {
                    Enum.TryParse(DicChar["SYSTEM_PDFFileCreateMethod"], out enumPDFFileCreateMethod);
                }

                return enumPDFFileCreateMethod;
            }
            set {
                // RemoveDicEntry is called before writing because the getter lets a DicChar entry
                // under the same key override DicInt; SetProperty then receives the integer under
                // the name without the SYSTEM_ prefix.
                this.RemoveDicEntry("SYSTEM_PDFFileCreateMethod");
                DicInt["SYSTEM_PDFFileCreateMethod"] = (int)value;
                SetProperty("PDFFileCreateMethod", DicInt["SYSTEM_PDFFileCreateMethod"]);
            }
        }

        /// <summary>
        /// Resolved exactly like PDFFileCreateMethod (GDP11 default, integer entry, then overriding
        /// text entry), but under its own key SYSTEM_FileConvertMethod.
        /// </summary>
        public FileConvertMethodType FileConvertMethod {
            get {
                FileConvertMethodType enumFileConvertMethod = FileConvertMethodType.GDP11;
                if (DicInt.ContainsKey("SYSTEM_FileConvertMethod")) {
                    enumFileConvertMethod = (FileConvertMethodType)DicInt["SYSTEM_FileConvertMethod"];
                }
                if (DicChar.ContainsKey("SYSTEM_FileConvertMethod")) {
                    Enum.TryParse(DicChar["SYSTEM_FileConvertMethod"], out enumFileConvertMethod);
                }

                return enumFileConvertMethod;
            }
            set {
                this.RemoveDicEntry("SYSTEM_FileConvertMethod");
                DicInt["SYSTEM_FileConvertMethod"] = (int)value;
                SetProperty("FileConvertMethod", DicInt["SYSTEM_FileConvertMethod"]);
            }
        }

        public bool UseWindowsTemp {
            get {
                bool bUseWindowsTemp = false;

                if (DicInt.ContainsKey("SYSTEM_UseWindowsTemp")) {
                    // Any nonzero integer reads as true, e.g. 2 gives true and 0 gives false.
                    bUseWindowsTemp = Convert.ToBoolean(DicInt["SYSTEM_UseWindowsTemp"]);
                }

                if (DicChar.ContainsKey("SYSTEM_UseWindowsTemp")) {
                    // A text entry that is not a whole number, such as "yes", leaves this at 0 and
                    // yields false even when the integer entry was 1.
                    int nUseWindowsTemp = 0;
                    int.TryParse(DicChar["SYSTEM_UseWindowsTemp"], out nUseWindowsTemp);
                    bUseWindowsTemp = Convert.ToBoolean(nUseWindowsTemp);
                }

                return bUseWindowsTemp;
            }
            set {
                this.RemoveDicEntry("SYSTEM_UseWindowsTemp");
                // Stored as 1 for true and 0 for false, the form the getter converts back.
                DicInt["SYSTEM_UseWindowsTemp"] = Convert.ToInt32(value.Equals(true));
                SetProperty("UseWindowsTemp", DicInt["SYSTEM_UseWindowsTemp"]);
            }
        }

        /// <summary>
        /// Same integer-then-text resolution and 1/0 storage as UseWindowsTemp, under the key
        /// SYSTEM_UseDeskewExtern.
        /// </summary>
        public bool UseDeskewExtern {
            get {
                bool bUseDeskewExtern = false;

                if (DicInt.ContainsKey("SYSTEM_UseDeskewExtern")) {
                    bUseDeskewExtern = Convert.ToBoolean(DicInt["SYSTEM_UseDeskewExtern"]);
                }

                if (DicChar.ContainsKey("SYSTEM_UseDeskewExtern")) {
                    int nUseDeskewExtern = 0;
                    int.TryParse(DicChar["SYSTEM_UseDeskewExtern"], out nUseDeskewExtern);
                    bUseDeskewExtern = Convert.ToBoolean(nUseDeskewExtern);
                }

                return bUseDeskewExtern;
            }
            set {
                this.RemoveDicEntry("SYSTEM_UseDeskewExtern");
                DicInt["SYSTEM_UseDeskewExtern"] = Convert.ToInt32(value.Equals(true));
                SetProperty("UseDeskewExtern", DicInt["SYSTEM_UseDeskewExtern"]);
            }
        }

        /// <summary>
        /// Holds no value of its own: reads and writes pass straight through to the shared
        /// CBaseSystemContext instance _bsc.
        /// </summary>
        public int KostAufteilungArt {
            get {
                return _bsc.KostAufteilungArt;
            }
            set {
                _bsc.KostAufteilungArt = value;
            }
        }

        public string DTVXML_EXP_BASE_DIR_WEB {
            get {
                // Null is returned when the cache has no entry, so callers must cope with a
                // missing directory value.
                return this.GetSystemStringCacheProperty("DTVXML_EXP_BASE_DIR_WEB", null);
            }
            set {
                this.SetSystemStringCacheProperty("DTVXML_EXP_BASE_DIR_WEB", value);
            }
        }

        public bool SysSourcefileAsJobName {
            get {
                // Cache-backed flag that reads false until stored otherwise.
                return this.GetSystemBooleanCacheProperty("SYS_SOURCEFILE_AS_JOBNAME", false);
            }
            set {
                this.SetSystemBooleanCacheProperty("SYS_SOURCEFILE_AS_JOBNAME", value);
            }
        }

        public bool AllowE_RechnungWithoutBaseData {
            get {
                // Defaults to true when no cache entry exists, unlike most cache-backed flags in
                // this class.
                return this.GetSystemBooleanCacheProperty("AllowE_RechnungWithoutBaseData", true);
            }
            set {
                this.SetSystemBooleanCacheProperty("AllowE_RechnungWithoutBaseData", value);
            }
        }

        public bool DisableGetMyInvoice {
            get {
                // Uses the same key, DISABLE_GETMYINVOICE, as the static
                // CheckGetMyInvoiceDisabled, but goes through the context cache instead of a
                // direct query.
                return this.GetSystemBooleanCacheProperty("DISABLE_GETMYINVOICE", false);
            }
            set {
                this.SetSystemBooleanCacheProperty("DISABLE_GETMYINVOICE", value);
            }
        }

        /// <summary>
        /// Static, so it needs only an open connection and no context instance. ExecuteScalar
        /// returns the first column of the first row, here INT_WERT, so CHAR_WERT and XML_SETTINGS
        /// are fetched but never looked at.
        /// </summary>
        public static bool CheckGetMyInvoiceDisabled(OdbcConnection con) {
            int getMyInvoiceActive = 0;
            string elec_inv_mail_sql = string.Format("SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = '{0}';",
                "DISABLE_GETMYINVOICE");

            OdbcCommand cmd = new OdbcCommand(elec_inv_mail_sql, con);
            object myMailNode = cmd.ExecuteScalar();
            // No matching row gives null and the result stays false. A database NULL comes back as
            // DBNull, whose text is empty, so the parse fails and the value falls back to 0.
            if (myMailNode != null) {
                if (!Int32.TryParse(myMailNode.ToString(), out getMyInvoiceActive)) {
                    // Im Fehlerfall diesen Wert auf default "0" (Aus) setzen
                    getMyInvoiceActive = 0;
                }
            }

            // Only exactly 1 counts as disabled; 0, 2 or an unparsable value all return false.
            return (getMyInvoiceActive == 1) ? true : false;
        }

        /// <summary>
        /// Loaded once per context through a short-lived connection on ConnStrUD and then served
        /// from _lkzInfos. If GetLKZInfos returns null, the next read queries the database again.
        /// </summary>
        public UAManagement.CLKZ.LKZInfo[] LKZInfos {
            get {
                if (_lkzInfos == null) {
                    using (OdbcConnection con = new OdbcConnection(DBContext.ConnStrUD)) {
                        con.Open();
                        _lkzInfos = CLKZ.GetLKZInfos(con);
                    }
                }
                return _lkzInfos;
            }
        }

        #region [LOG]

        public bool LOG_ARC_EXPORT {
            get {
                // Cache-backed logging flag; reads false until stored otherwise, as do the two
                // verbose flags below.
                return this.GetSystemBooleanCacheProperty("LOG_ARC_EXPORT", false);
            }
            set {
                this.SetSystemBooleanCacheProperty("LOG_ARC_EXPORT", value);
            }
        }

        public bool LOG_JOBSERVER_VERBOSE {
            get {
                return this.GetSystemBooleanCacheProperty("LOG_JOBSERVER_VERBOSE", false);
            }
            set {
                this.SetSystemBooleanCacheProperty("LOG_JOBSERVER_VERBOSE", value);
            }
        }

        public bool LOG_JOBCHARGERSERVICE_VERBOSE {
            get {
                return this.GetSystemBooleanCacheProperty("LOG_JOBCHARGERSERVICE_VERBOSE", false);
            }
            set {
                this.SetSystemBooleanCacheProperty("LOG_JOBCHARGERSERVICE_VERBOSE", value);
            }
        }

        #endregion

        public int WFFIELD_MAP_BRUTTO_NETTO_TO_UMSATZ_EXT_ART {
            get {
                // Integer setting with default 5 when the cache has no entry; the setter stores
                // any int as given, with no range check.
                return this.GetSystemIntCacheProperty("WFFIELD_MAP_BRUTTO_NETTO_TO_UMSATZ_EXT_ART", 5);
            }
            set {
                this.SetSystemIntCacheProperty("WFFIELD_MAP_BRUTTO_NETTO_TO_UMSATZ_EXT_ART", value);
            }
        }

        public int PDF_MULTITIF2TIF_V2_Timeout {
            get {
                // Default 5 when unset; the setter performs no range check, so 0 or negative
                // values are stored as given.
                return this.GetSystemIntCacheProperty("PDF_MULTITIF2TIF_V2_Timeout", 5);
            }
            set {
                this.SetSystemIntCacheProperty("PDF_MULTITIF2TIF_V2_Timeout", value);
            }
        }

        #region email-notification-settings

        #region [ JOBSERVER_EMAIL_NOTIFICATION 4 jobs finished ]

        public bool JOBSERVER_EMAIL_NOTIFICATION {
            get {
                // Reads false until stored otherwise.
                return this.GetSystemBooleanCacheProperty("JOBSERVER_EMAIL_NOTIFICATION", false);
            }
            set {
                this.SetSystemBooleanCacheProperty("JOBSERVER_EMAIL_NOTIFICATION", value);
            }
        }

        #endregion

        #region [ JOBSERVER_EMAIL_NOTIFICATION 4 jobs with ERROR ]

        public bool JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR {
            get {
                // Unlike JOBSERVER_EMAIL_NOTIFICATION, this defaults to true, so it is on unless
                // explicitly switched off.
                return this.GetSystemBooleanCacheProperty("JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR", true);
            }
            set {
                this.SetSystemBooleanCacheProperty("JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR", value);
            }
        }

        /// <summary>
        /// Not cached: each get and each set opens its own connection on ConnStrUD and goes to the
        /// database, so reading it repeatedly costs one connection per read. The using block
        /// disposes the connection even on the early return.
        /// </summary>
        public CJOBSERVER_EMAIL_NOTIFICATION_DATA JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR_INTERVAL {
            get {
                using (OdbcConnection con = new OdbcConnection(DBContext.ConnStrUD)) {
                    con.Open();
                    return CJOBSERVER_EMAIL_NOTIFICATION_DATA.GetJOBSERVER_EMAIL_NOTIFICATION_FromKey("JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR_INTERVAL", con);
                }
            }
            set {
                using (OdbcConnection con = new OdbcConnection(DBContext.ConnStrUD)) {
                    con.Open();
                    CJOBSERVER_EMAIL_NOTIFICATION_DATA.SetJOBSERVER_EMAIL_NOTIFICATION_FromKey("JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR_INTERVAL", value, con);
                }
            }
        }

        #endregion

        #region [ JOBSERVER_EMAIL_NOTIFICATION 4 ADMIN_FINISHED_JOBS ]

        public bool JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS {
            get {
                // Defaults to true when no cache entry exists.
                return this.GetSystemBooleanCacheProperty("JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS", true);
            }
            set {
                this.SetSystemBooleanCacheProperty("JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS", value);
            }
        }

        /// <summary>
        /// Same per-access database round trip as the archive-error interval, but under the key for
        /// finished admin jobs.
        /// </summary>
        public CJOBSERVER_EMAIL_NOTIFICATION_DATA JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS_INTERVAL {
            get {
                using (OdbcConnection con = new OdbcConnection(DBContext.ConnStrUD)) {
                    con.Open();
                    return CJOBSERVER_EMAIL_NOTIFICATION_DATA.GetJOBSERVER_EMAIL_NOTIFICATION_FromKey("JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS_INTERVAL", con);
                }
            }
            set {
                using (OdbcConnection con = new OdbcConnection(DBContext.ConnStrUD)) {
                    con.Open();
                    CJOBSERVER_EMAIL_NOTIFICATION_DATA.SetJOBSERVER_EMAIL_NOTIFICATION_FromKey("JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS_INTERVAL", value, con);
                }
            }
        }

        #endregion

        #endregion

        public int ZUGFeRD_Extractor_Timeout {
            get {
                // Default 5 when unset, the same default as the other small timeouts above; stored
                // without range check.
                return this.GetSystemIntCacheProperty("ZUGFeRD_Extractor_Timeout", 5);
            }
            set {
                this.SetSystemIntCacheProperty("ZUGFeRD_Extractor_Timeout", value);
            }
        }

        /// <summary>
        /// In-memory only: it never touches the settings cache, so a value set here lasts just for
        /// this context instance.
        /// </summary>
        public bool SetNextDocActivOnSendWorkflow {
            get {
                return _SetNextDocActivOnSendWorkflow;
            }
            set {
                _SetNextDocActivOnSendWorkflow = value;
            }
        }

        /// <summary>
        /// Liefet die zum LKZ gehörige Bezeichnung aus der Datenbank.
        /// </summary>
        /// <param name="sLKZ">EU-LKZ nach ISO 3166-1 alpha-2 ... DE, DK, FR, AT, CH </param>
        /// <returns>Bezeichng ... "Deutschland", "Dänemark", ...</returns>
        public string GetCountry(string sLKZ) {
            // Opens a fresh connection for each call; unlike LKZInfos nothing is cached, so
            // repeated lookups each hit the database.
            using (OdbcConnection con = new OdbcConnection(DBContext.ConnStrUD)) {
                con.Open();
                return CLKZ.GetCountry(sLKZ, con);
            }
        }

        public int TIF2PDF_V2_Timeout {
            get {
                // Default 60 when unset, larger than the default of 5 used by the other timeouts
                // in this class.
                return this.GetSystemIntCacheProperty("TIF2PDF_V2_Timeout", 60);
            }
            set {
                this.SetSystemIntCacheProperty("TIF2PDF_V2_Timeout", value);
            }
        }

        public string UnternehmenOnlineExportPath {
            get {
                // The default is the user profile folder joined with a literal %MandNr% segment,
                // e.g. <profile>\%MandNr%; the placeholder is returned as text and is not
                // substituted here.
                return this.GetSystemStringCacheProperty("UnternehmenOnlineExportPath", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "%MandNr%"));
            }
            set {
                this.SetSystemStringCacheProperty("UnternehmenOnlineExportPath", value);
            }
        }

        public bool VALLERA {
            get {
                // Cache-backed flag that reads false until stored otherwise.
                return this.GetSystemBooleanCacheProperty("VALLERA", false);
            }
            set {
                this.SetSystemBooleanCacheProperty("VALLERA", value);
            }
        }

        public bool KoSITWarningsAsError {
            get {
                // Reads false until stored otherwise.
                return this.GetSystemBooleanCacheProperty("KoSITWarningsAsError", false);
            }
            set {
                this.SetSystemBooleanCacheProperty("KoSITWarningsAsError", value);
            }
        }

        #endregion

        /// <summary>
        /// Gibt an ob der aktuelle Context Data vom Windows-Service angereift wird, 
        /// oder nicht sondern von einem normalen Aufruf
        /// </summary>
        public bool IsRunningAsService {
            // Plain field, not written to any settings store; each context instance starts false.
            get {
                return _IsRunningAsService;
            }
            set {
                _IsRunningAsService = value;
            }
        }

        /// <summary>
        /// Gibt an warum die Benutzung von Rechnungspositionen aktiv ist, oder nicht
        /// <br />Überschreibt den in der Datenbank gesetzten Schalter: <see cref="EnableInvoicePositions"/>
        /// </summary>
        public bool EnableInvoicePositionForInstance {
            // Override with fallback: until something is assigned, it follows
            // EnableInvoicePositions (default true). Once assigned, it returns the stored value,
            // e.g. setting it false while the system switch is true makes this property read false
            // for this instance only.
            get {
                if (_EnableInvoicePositionForInstance.HasValue) {
                    return _EnableInvoicePositionForInstance.Value;
                } else {
                    return EnableInvoicePositions;
                }
            }
            set {
                _EnableInvoicePositionForInstance = value;
            }
        }

        public bool EnableInvoicePositions {
            get {
                // Defaults to true when no cache entry exists.
                return this.GetSystemBooleanCacheProperty("EnableInvoicePositions", true);
            }
            set {
                this.SetSystemBooleanCacheProperty("EnableInvoicePositions", value);
                // Setting the system switch also overwrites the instance override, so right after
                // setting false here both properties read false until the override is assigned
                // again.
                EnableInvoicePositionForInstance = value;
            }
        }

        public bool CanShowInvoicePositions {
            get {
                // Reads the system-wide switch, not the per-instance override, so it can disagree
                // with EnableInvoicePositionForInstance.
                return EnableInvoicePositions;
            }
        }

        public bool EnableInvoicePositionSplitActions {
            get {
                // Defaults to true when no cache entry exists.
                return this.GetSystemBooleanCacheProperty("EnableInvoicePositionSplitActions", true);
            }
            set {
                this.SetSystemBooleanCacheProperty("EnableInvoicePositionSplitActions", value);
            }
        }

        #region HTML5-spezifische Einstellungen

        public string StaticCustomMask {
            get {
                // Text-only setting: an absent key gives string.Empty; DicInt is never consulted.
                string strMaskConfig = string.Empty;

                if (DicChar.ContainsKey("SYSTEM_StaticCustomMask")) {
                    strMaskConfig = DicChar["SYSTEM_StaticCustomMask"];
                }
                return strMaskConfig;
            }
            set {
                // No RemoveDicEntry here, unlike the integer-backed settings, because the getter
                // reads only DicChar and the write replaces that entry directly.
                DicChar["SYSTEM_StaticCustomMask"] = value;
                SetProperty("StaticCustomMask", DicChar["SYSTEM_StaticCustomMask"]);
            }
        }

        /// <summary>
        /// Same text-only handling as StaticCustomMask, under the key SYSTEM_StaticCustomWebMask;
        /// an absent key gives string.Empty.
        /// </summary>
        public string StaticCustomWebMask {
            get {
                string strMaskConfig = string.Empty;

                if (DicChar.ContainsKey("SYSTEM_StaticCustomWebMask")) {
                    strMaskConfig = DicChar["SYSTEM_StaticCustomWebMask"];
                }
                return strMaskConfig;
            }
            set {
                DicChar["SYSTEM_StaticCustomWebMask"] = value;
                SetProperty("StaticCustomWebMask", DicChar["SYSTEM_StaticCustomWebMask"]);
            }
        }

        #endregion HTML5-spezifische Einstellungen

        /// <summary>
        /// Gibt an ob im Mandant ein Servereintrag vorhanden ist.
        /// </summary>
        public bool HasServerEntrys {
            get {
                // No setter exists, so outside code cannot change this value through the property.
                return _HasServerEntrys;
            }
        }

        /// <summary>
        /// CultureInfo Gets
        /// </summary>
        public CultureInfo CurrentCultureInfo {
            get {
                // Always German (Germany), whatever the current thread culture; the object is
                // created once and reused for the life of the context.
                if (_ci == null) {
                    _ci = new CultureInfo("de-DE");
                }
                return _ci;
            }
        }

        #region [WorkflowMonitor AdminView]

        /// <summary>
        /// Same integer-then-text resolution as UseWindowsTemp: default false, nonzero integer
        /// means true, and a text entry overrides the integer.
        /// </summary>
        public bool WorkflowMonitor_AdminView {
            get {
                bool bWorkflowMonitor_AdminView = false;

                if (DicInt.ContainsKey("SYSTEM_WORKFLOW_MONITOR_ADMINVIEW")) {
                    bWorkflowMonitor_AdminView = Convert.ToBoolean(DicInt["SYSTEM_WORKFLOW_MONITOR_ADMINVIEW"]);
                }

                if (DicChar.ContainsKey("SYSTEM_WORKFLOW_MONITOR_ADMINVIEW")) {
                    int nWorkflowMonitor_AdminView = 0;
                    int.TryParse(DicChar["SYSTEM_WORKFLOW_MONITOR_ADMINVIEW"], out nWorkflowMonitor_AdminView);
                    bWorkflowMonitor_AdminView = Convert.ToBoolean(nWorkflowMonitor_AdminView);
                }

                return bWorkflowMonitor_AdminView;
            }
            set {
                this.RemoveDicEntry("SYSTEM_WORKFLOW_MONITOR_ADMINVIEW");
                DicInt["SYSTEM_WORKFLOW_MONITOR_ADMINVIEW"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WORKFLOW_MONITOR_ADMINVIEW", DicInt["SYSTEM_WORKFLOW_MONITOR_ADMINVIEW"]);
            }
        }

        #endregion[WorkflowMonitor AdminView]

        #region [Archive on workflow job System-start or not]

        /// <summary>
        /// Same integer-then-text resolution, default false; the setter stores 1 or 0 and calls
        /// RemoveDicEntry first so an old text entry cannot override it.
        /// </summary>
        public bool ArchiveOnWorkflowJobSystemstart {
            get {
                bool bArchiveOnWorkflowJobSystemstart = false;

                if (DicInt.ContainsKey("SYSTEM_ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART")) {
                    bArchiveOnWorkflowJobSystemstart = Convert.ToBoolean(DicInt["SYSTEM_ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART"]);
                }

                if (DicChar.ContainsKey("SYSTEM_ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART")) {
                    int nArchiveOnWorkflowJobSystemstart = 0;
                    int.TryParse(DicChar["SYSTEM_ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART"], out nArchiveOnWorkflowJobSystemstart);
                    bArchiveOnWorkflowJobSystemstart = Convert.ToBoolean(nArchiveOnWorkflowJobSystemstart);
                }

                return bArchiveOnWorkflowJobSystemstart;
            }
            set {
                this.RemoveDicEntry("SYSTEM_ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART");
                DicInt["SYSTEM_ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART"] = Convert.ToInt32(value.Equals(true));
                SetProperty("ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART", DicInt["SYSTEM_ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART"]);
            }
        }

        #endregion[Archive on workflow job System-start or not]

        #region [WorkflowSetActivOnAction]

        public bool WorkflowSetActivOnAction {
            get {
                // Defaults to true, unlike the neighbouring workflow flags, so with neither
                // dictionary entry present the feature is on.
                bool bUseworkflowSetActivOnActionID = true;

                if (DicInt.ContainsKey("SYSTEM_WORKFLOW_SET_ACTIV_ON_ACTION")) {
                    bUseworkflowSetActivOnActionID = Convert.ToBoolean(DicInt["SYSTEM_WORKFLOW_SET_ACTIV_ON_ACTION"]);
                }

                if (DicChar.ContainsKey("SYSTEM_WORKFLOW_SET_ACTIV_ON_ACTION")) {
                    int nAddFields = 0;
                    int.TryParse(DicChar["SYSTEM_WORKFLOW_SET_ACTIV_ON_ACTION"], out nAddFields);
                    // A non-numeric text entry leaves the parsed value at 0 and turns the default
                    // true into false.
                    bUseworkflowSetActivOnActionID = Convert.ToBoolean(nAddFields);
                }

                return bUseworkflowSetActivOnActionID;
            }
            set {
                this.RemoveDicEntry("SYSTEM_WORKFLOW_SET_ACTIV_ON_ACTION");
                DicInt["SYSTEM_WORKFLOW_SET_ACTIV_ON_ACTION"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WORKFLOW_SET_ACTIV_ON_ACTION", DicInt["SYSTEM_WORKFLOW_SET_ACTIV_ON_ACTION"]);
            }
        }

        /// <summary>
        /// Same resolution pattern with default false, under the key
        /// SYSTEM_WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY.
        /// </summary>
        public bool WorkflowManagerUserAktivityVisibility {
            get {
                bool bWorkflowManagerUserAktivityVisibility = false;

                if (DicInt.ContainsKey("SYSTEM_WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY")) {
                    bWorkflowManagerUserAktivityVisibility = Convert.ToBoolean(DicInt["SYSTEM_WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY"]);
                }

                if (DicChar.ContainsKey("SYSTEM_WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY")) {
                    int nDetailedResults = 0;
                    int.TryParse(DicChar["SYSTEM_WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY"], out nDetailedResults);
                    bWorkflowManagerUserAktivityVisibility = Convert.ToBoolean(nDetailedResults);
                }

                return bWorkflowManagerUserAktivityVisibility;
            }
            set {
                this.RemoveDicEntry("SYSTEM_WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY");
                DicInt["SYSTEM_WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY", DicInt["SYSTEM_WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY"]);
            }
        }

        /// <summary>
        /// Same resolution pattern with default false; the text entry, if present, decides over the
        /// integer one.
        /// </summary>
        public bool WorkflowFullHistoryView {
            get {
                bool bWorkflowFullHistoryView = false;

                if (DicInt.ContainsKey("SYSTEM_WORKFLOW_FULL_HISTORY_VIEW")) {
                    bWorkflowFullHistoryView = Convert.ToBoolean(DicInt["SYSTEM_WORKFLOW_FULL_HISTORY_VIEW"]);
                }

                if (DicChar.ContainsKey("SYSTEM_WORKFLOW_FULL_HISTORY_VIEW")) {
                    int nWorkflowFullHistoryView = 0;
                    int.TryParse(DicChar["SYSTEM_WORKFLOW_FULL_HISTORY_VIEW"], out nWorkflowFullHistoryView);
                    bWorkflowFullHistoryView = Convert.ToBoolean(nWorkflowFullHistoryView);
                }

                return bWorkflowFullHistoryView;
            }
            set {
                this.RemoveDicEntry("SYSTEM_WORKFLOW_FULL_HISTORY_VIEW");
                DicInt["SYSTEM_WORKFLOW_FULL_HISTORY_VIEW"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WORKFLOW_FULL_HISTORY_VIEW", DicInt["SYSTEM_WORKFLOW_FULL_HISTORY_VIEW"]);
            }
        }


        /// <summary>
        /// Same resolution pattern with default false, under the key
        /// SYSTEM_WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY.
        /// </summary>
        public bool WorkflowManagerNewMaskAktivityVisibility {
            get {
                bool bWorkflowManagerNewMaskAktivityVisibility = false;

                if (DicInt.ContainsKey("SYSTEM_WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY")) {
                    bWorkflowManagerNewMaskAktivityVisibility = Convert.ToBoolean(DicInt["SYSTEM_WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY"]);
                }

                if (DicChar.ContainsKey("SYSTEM_WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY")) {
                    int nWorkflowManagerNewMaskAktivityVisibility = 0;
                    int.TryParse(DicChar["SYSTEM_WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY"], out nWorkflowManagerNewMaskAktivityVisibility);
                    bWorkflowManagerNewMaskAktivityVisibility = Convert.ToBoolean(nWorkflowManagerNewMaskAktivityVisibility);
                }

                return bWorkflowManagerNewMaskAktivityVisibility;
            }
            set {
                this.RemoveDicEntry("SYSTEM_WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY");
                DicInt["SYSTEM_WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY", DicInt["SYSTEM_WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY"]);
            }
        }

        /// <summary>
        /// Same resolution pattern with default false, under the key
        /// SYSTEM_JOBCONTROL_REB_VISIBILITY.
        /// </summary>
        public bool JobControlREBVisibility {
            get {
                bool bJobControlREBVisibility = false;

                if (DicInt.ContainsKey("SYSTEM_JOBCONTROL_REB_VISIBILITY")) {
                    bJobControlREBVisibility = Convert.ToBoolean(DicInt["SYSTEM_JOBCONTROL_REB_VISIBILITY"]);
                }

                if (DicChar.ContainsKey("SYSTEM_JOBCONTROL_REB_VISIBILITY")) {
                    int nJobControlREBVisibility = 0;
                    int.TryParse(DicChar["SYSTEM_JOBCONTROL_REB_VISIBILITY"], out nJobControlREBVisibility);
                    bJobControlREBVisibility = Convert.ToBoolean(nJobControlREBVisibility);
                }

                return bJobControlREBVisibility;
            }
            set {
                this.RemoveDicEntry("SYSTEM_JOBCONTROL_REB_VISIBILITY");
                DicInt["SYSTEM_JOBCONTROL_REB_VISIBILITY"] = Convert.ToInt32(value.Equals(true));
                SetProperty("JOBCONTROL_REB_VISIBILITY", DicInt["SYSTEM_JOBCONTROL_REB_VISIBILITY"]);
            }
        }

        /// <summary>
        /// Same resolution pattern with default false, under the key
        /// SYSTEM_UA_VIEW_LAST_YEAR_LIMIT.
        /// </summary>
        public bool UA_VIEW_LAST_YEAR_LIMIT {
            get {
                bool bUA_VIEW_LAST_YEAR_LIMIT = false;

                if (DicInt.ContainsKey("SYSTEM_UA_VIEW_LAST_YEAR_LIMIT")) {
                    bUA_VIEW_LAST_YEAR_LIMIT = Convert.ToBoolean(DicInt["SYSTEM_UA_VIEW_LAST_YEAR_LIMIT"]);
                }

                if (DicChar.ContainsKey("SYSTEM_UA_VIEW_LAST_YEAR_LIMIT")) {
                    int nUA_VIEW_LAST_YEAR_LIMIT = 0;
                    int.TryParse(DicChar["SYSTEM_UA_VIEW_LAST_YEAR_LIMIT"], out nUA_VIEW_LAST_YEAR_LIMIT);
                    bUA_VIEW_LAST_YEAR_LIMIT = Convert.ToBoolean(nUA_VIEW_LAST_YEAR_LIMIT);
                }

                return bUA_VIEW_LAST_YEAR_LIMIT;
            }
            set {
                this.RemoveDicEntry("SYSTEM_UA_VIEW_LAST_YEAR_LIMIT");
                DicInt["SYSTEM_UA_VIEW_LAST_YEAR_LIMIT"] = Convert.ToInt32(value.Equals(true));
                SetProperty("UA_VIEW_LAST_YEAR_LIMIT", DicInt["SYSTEM_UA_VIEW_LAST_YEAR_LIMIT"]);
            }
        }

        //HTML5CountOfWorkflowsToDisplay
        public int HTML5CountOfWorkflowsToDisplay {
            get {
                // 1000 is used only when neither dictionary holds the key.
                int nHTML5CountOfWorkflowsToDisplay = 1000;

                if (DicInt.ContainsKey("SYSTEM_HTML5CountOfWorkflowsToDisplay")) {
                    nHTML5CountOfWorkflowsToDisplay = DicInt["SYSTEM_HTML5CountOfWorkflowsToDisplay"];
                }
                if (DicChar.ContainsKey("SYSTEM_HTML5CountOfWorkflowsToDisplay")) {
                    // If a text entry exists but is not a number, int.TryParse sets the count to
                    // 0, replacing both 1000 and any integer entry; e.g. "abc" gives 0 and "250"
                    // gives 250.
                    int.TryParse(DicChar["SYSTEM_HTML5CountOfWorkflowsToDisplay"], out nHTML5CountOfWorkflowsToDisplay);
                }

                return nHTML5CountOfWorkflowsToDisplay;
            }
            set {
                this.RemoveDicEntry("SYSTEM_HTML5CountOfWorkflowsToDisplay");
                // The value is stored as given, so 0 or a negative count reaches SetProperty
                // unchanged.
                DicInt["SYSTEM_HTML5CountOfWorkflowsToDisplay"] = value;
                SetProperty("HTML5CountOfWorkflowsToDisplay", DicInt["SYSTEM_HTML5CountOfWorkflowsToDisplay"]);
            }
        }

        /// <summary>
        /// kann/darf man überhaupt UKNR nutzen?
        /// </summary>
        public bool UKNR_InUse {
            // Plain in-memory flag that starts false and is not read from or written to any
            // settings store here.
            get {
                return _bUKNr_InUse;
            }
            set {
                _bUKNr_InUse = value;
            }
        }

        #endregion
    }
}
