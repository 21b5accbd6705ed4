/*
 * Builds the system context at startup and exposes settings that live in the database. The
 * constructor runs the initialization routine, and InitializeBaseVars loads INI values, system
 * parameters and a long list of property defaults. It then creates the sub-context that matches
 * the configured FIBU value, hands directories and connection data to the lower layer, sets the
 * German culture and checks how decimals are parsed. The properties for SMTP settings, the
 * standard workflows for the UD and UC modules and the workflow rights mode each open a
 * short-lived ODBC connection on every access. The session manager is created lazily under a lock,
 * and machine and application names are resolved once and cached.
 */
using System;

using System.Collections.Generic;

using System.IO;




using System.Data.Odbc;

using System.Data;


using System.Windows.Forms;


using System.Threading;

using UAManagement;

using UAManagement.FENSAREX;

using UAManagement.Context;

using UAManagement.Helpers;

using UAManagement.WorkflowManagment;

using common_cs;





namespace Dralalio.Context

{
    public partial class CSystemContextData : CBaseContext

    {

        #region constructor

        /// <summary>

        /// Initializes a new instance of the <see cref="CSystemContextData"/> class.

        /// </summary>

        /// <param name="resources">The resources.</param>

        public CSystemContextData(CSystemContextResources resources)

        {

            // If initialization throws, the exception is rethrown as a new plain Exception that
            // carries only the original message, so callers see the text but not the original
            // exception type.
            try

            {

                Initialize();

            }

            catch (Exception ex)

            {

                throw new Exception(ex.Message);

            }

        }

        /// <summary>
        /// Runs the startup steps in a fixed order: the base Initialize call, INI and property
        /// loading, database parameters, the FIBU-specific context, directory and DSN hand-off,
        /// culture setup and the decimal check. _bInitializeBaseVarsHasRun is set only after every
        /// step has passed without an exception escaping.
        /// </summary>
        private void InitializeBaseVars()

        {

            // Hands the two INI paths and the UD connection string to the three-argument
            // Initialize. It runs before any of the reads below.
            Initialize(_directoryContext.UnidesIniPath,

                _directoryContext.SNIniPath,

                _dbContext.ConnStrUD);



            _fibu = GetFibu();

            _sFibuExtension = GetFibuExtension();

            _sServiceMode =GetServiceMode();

            // This value is read from the INI at the start-info path, not from
            // _directoryContext.UnidesIniPath as the later INI reads are, and it falls back to "1"
            // when the entry is missing.
            string sOCR_PARALLEL = CHelpFunctions.GetValueFromUnidesIni("OCR", "OCR_PARALLEL", "1", CHelpFunctions.GetStartInfoPath());

            int u = 0;

            // TryParse sets u to 0 on failure. A missing entry yields the default "1" and
            // therefore 1, while a non-numeric entry such as "abc" yields 0 rather than the
            // default.
            bool conversionSuccess = int.TryParse(sOCR_PARALLEL, out u);

            _nOCR_PARALLEL = u;



            // Each entry gives a section, a key and a fallback string, and GetPropertys further
            // down loads the whole set. The UnternehmenOnlineExportPath default is the user
            // profile folder combined with the literal segment "%MandNr%", which is not expanded
            // here.
            List<PropertyItem> propertys = new List<PropertyItem>

            {

                new PropertyItem("SYSTEM", "ARCVER", ""),

                new PropertyItem("SYSTEM", "FR", "0"),

                new PropertyItem("SYSTEM", "SBA", "0"),

                new PropertyItem("SYSTEM", "OEM", "0"),

                new PropertyItem("MODUS", "ARCHIVE_INT", "1"),

                new PropertyItem("MODUS", "ARCHIVE_INT_UC", "1"),

                new PropertyItem("SYSTEM", "ShowLicDaysMsg", "1"),

                new PropertyItem("SYSTEM", "SystemUID", ""),

                new PropertyItem("SYSTEM", "EMPTY_GKONTO_FILL", ""),

                new PropertyItem("SYSTEM", "EMPTY_KONTO_FILL", ""),

                new PropertyItem("SYSTEM", "FELD_MND_NAME", ""),

                new PropertyItem("SYSTEM", "FELD_MND_NR", ""),

                new PropertyItem("SYSTEM", "ANNO_FIXED", "0"),

                new PropertyItem("SYSTEM", "MANDRECHTE", ""),

                new PropertyItem("SYSTEM", "PROJEKTNUMMER", ""),

                new PropertyItem("SYSTEM", "StaticCustomMask", ""),

                new PropertyItem("SYSTEM", "StaticCustomWebMask", ""),

                new PropertyItem("SYSTEM", "UA_SHOWSPLASHSCREEN", "1"),

                new PropertyItem("SYSTEM", "UD_MandantImport", ""),

                new PropertyItem("SYSTEM", "GlobalRuleB1", "0"),

                new PropertyItem("SYSTEM", "GlobalRuleB2", "0"),

                new PropertyItem("SYSTEM", "SplitRuleMaxCount", "100"),

                new PropertyItem("SYSTEM", "MandRuleB1", "0"),

                new PropertyItem("SYSTEM", "MandRuleB2", "0"),

                new PropertyItem("MODUS", "VSTYLES", "0"),

                new PropertyItem("INSTALL", "INSTTYP", ""),

                new PropertyItem("LOGIN", "TERMSERV", "0"),

                new PropertyItem("VER", "UA", ""),

                new PropertyItem("VER", "UC", ""),

                new PropertyItem("VER", "UD", ""),

                new PropertyItem("VER", "AM", ""),

                new PropertyItem("VER", "BM", ""),

                new PropertyItem("KVK", "KOPIE", "0"),

                new PropertyItem("KVK", "EXPKVK", ""),

                new PropertyItem("KVK", "EXPKVK2", ""),

                new PropertyItem("LOGIN", "USER", ""),

                new PropertyItem("SYSTEM", "MaskV4", "0"),

                new PropertyItem("SYSTEM", "DBRevisionLevel", "0"),

                new PropertyItem("SYSTEM", "ALLOW_JOURNAL_EDIT", "0"),

                new PropertyItem("SYSTEM", "JOBSERVER_CONVERTED_FROM_XML", "0"),

                new PropertyItem("SYSTEM", "WORKFLOWSERVER_WFCONVERTED", "0"),

                new PropertyItem("SYSTEM", "EXT_DMS_UD_OUTFILE_FORMAT", "0"),

                new PropertyItem("SYSTEM", "LOG_FIRST_CHANCE_EXCEPTIONS", "0"),

                new PropertyItem("SYSTEM", "DELETE_ONLY_AFTER_EXPORT_MODE", "0"),

                new PropertyItem("SYSTEM", "DELETE_ONLY_AFTER_EXPORT_DMS_TYPE", "1"),

                new PropertyItem("SYSTEM", "SBA_FIX", "0"),

                new PropertyItem("SYSTEM", "SBA_EXTERN", "0"),

                new PropertyItem("SYSTEM", "AUTO_ARC_OCR", "0"),

                new PropertyItem("SYSTEM", "Allow_Wiedervorlage", "0"),

                new PropertyItem("SYSTEM", "AutoStoreOriginUD", "2"),

                new PropertyItem("SYSTEM", "AutoStoreOriginUC", "0"),

                new PropertyItem("SYSTEM", "AutoStoreOriginOther", "0"),

                new PropertyItem("SYSTEM", "Show_SendWF", "1"),

                new PropertyItem("SYSTEM", "NoKontoKosStDescription", "0"),

                new PropertyItem("SYSTEM", "KostenstellenDlgReadonly", "0"),

                new PropertyItem("SYSTEM", "UDDInmportRevisionFree", "0"),

                new PropertyItem("SYSTEM", "WFAutoSplit", "0"),

                new PropertyItem("SYSTEM", "ARCHIVE_ON_SEND_WORKFLOW", "1"),

                new PropertyItem("SYSTEM", "ARCHIVE_ONWORKFLOWJOB_SYSTEMSTART", "1"),

                new PropertyItem("SYSTEM", "JOBCONTROL_REB_VISIBILITY", "0"),

                new PropertyItem("SYSTEM", "UA_VIEW_LAST_YEAR_LIMIT", "0"),

                new PropertyItem("SYSTEM", "WORKFLOWMANAGER_USER_AKTIVITY_VISIBILITY", "0"),

                new PropertyItem("SYSTEM", "JCSERVICE_INFO_EMAIL", ""),

                new PropertyItem("SYSTEM", "AlwaysShow_SendWF", "0"),

                new PropertyItem("SYSTEM", "AllowWebUnidesActivation", "0"),

                new PropertyItem("SYSTEM", "FBASCExport", "0"),

                new PropertyItem("SYSTEM", "EXTDMS_ORIGINS", "0"),

                new PropertyItem("SYSTEM", "XMLExportVersion", "0"),

                new PropertyItem("SYSTEM", "HTML5CountOfWorkflowsToDisplay", "1000"),

                new PropertyItem("SYSTEM", "EXTDMS_ANNOBRANDING", "0"),

                new PropertyItem("SYSTEM", "EXTDMS_XML_ONLY", "0"),

                new PropertyItem("SYSTEM", "EXTDMS_XML_ONLY_UC", "0"),

                new PropertyItem("SYSTEM", "FileConvertMethod", "2"),

                new PropertyItem("SYSTEM", "UA_WEB_HOST_URI", ""),

                new PropertyItem("SYSTEM", "ApendedFieldsInMask", "0"),

                new PropertyItem("SYSTEM", "MBS_Flag", "0"),

                new PropertyItem("SYSTEM", "DOC_POSITION", "0"),

                new PropertyItem("SYSTEM", "WORKFLOW_WITH_EXTERNUSER", "0"),

                new PropertyItem("SYSTEM", "PDFFileCreateMethod", "1"),

                new PropertyItem("SYSTEM", "FIELD_VALIDATION_MODE", "0"),

                new PropertyItem("SYSTEM", "UV_SEARCH_LIKE_HINT", "0"),

                new PropertyItem("SYSTEM", "ARCHIVE_ON_FETCH_WORKFLOW", "0"),

                new PropertyItem("SYSTEM", "WORKFLOW_MONITOR_ADMINVIEW", "1"),

                new PropertyItem("SYSTEM", "SHOW_WORKFLOW_TAB_UD", "-1"),

                new PropertyItem("SYSTEN", "DTV_XML_ONLINE_FIBUFLAG", "0"),

                new PropertyItem("SYSTEN", "DTV_XML_ONLINE_DMSFLAG", "1"),

                new PropertyItem("SYSTEM", "VALLERA", "0"),

                new PropertyItem("SYSTEM", "PDF_MULTITIF2TIF_V2_Timeout", "5"),

                new PropertyItem("SYSTEM", "TIF2PDF_V2_Timeout", "60"),

                new PropertyItem("SYSTEM", "SYS_SOURCEFILE_AS_JOBNAME", "0"),

                new PropertyItem("SYSTEM", "UnternehmenOnlineExportPath", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "%MandNr%")),

                new PropertyItem("SYSTEM", "EXTDMS_FLAG_UC", "0"),

                new PropertyItem("SYSTEM", "WORKFLOWMANAGER_NEW_MASK_ACTIVITY_VISIBILITY", "0"),

                new PropertyItem("SYSTEM", "WF_RejectWithNotice", "0"),

                new PropertyItem("SYSTEM", "LOG_ARC_EXPORT", "0"),

                new PropertyItem("SYSTEM", "LOG_JOBSERVER_VERBOSE", "0"),

                new PropertyItem("SYSTEM", "EDITING_WORKFLOW_REDIRECT_RIGHTS", "0"),

                new PropertyItem("SYSTEM", "ZUGFeRD_Extractor_Timeout", "5"),

                new PropertyItem("SYSTEM", "WF_SubmitWithNotice", "0"),

                new PropertyItem("SYSTEM", "WF_InquiryWithNotice", "0"),

                new PropertyItem("SYSTEM", "WF_RedirectOnlyGroups", "0"),

                new PropertyItem("SYSTEM", "INTERN_PDV_VIEWER", "0"),

                new PropertyItem("SYSTEM", "WF_PREPARE_FULLTEXT_COUNT", "-1"),

                new PropertyItem("SYSTEM", "DISABLE_GETMYINVOICE", "0"),

                new PropertyItem("SYSTEM", "WFFIELD_MAP_BRUTTO_NETTO_TO_UMSATZ_EXT_ART", "1"),

                new PropertyItem("SYSTEM", "WORKFLOW_INQUIRY_ACTIVATED", "1"),

                new PropertyItem("SYSTEM", "WORKFLOW_SET_ACTIV_ON_ACTION", "1"),

                new PropertyItem("SYSTEM", "OCR_SELECTION", "0"),

                new PropertyItem("SYSTEM", "UseWindowsTemp", "1"),

                new PropertyItem("SYSTEM", "UseDeskewExtern", "1"),

                new PropertyItem("SYSTEM", "AllowAdataSwift", "0"),

                new PropertyItem("SYSTEM", "WORKFLOW_SHOW_HISTORIE_FIRST", "0"),

                new PropertyItem("SYSTEM", "WORKFLOW_FULL_HISTORY_VIEW", "0"),

                new PropertyItem("SYSTEM", "JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR", "1"),

                new PropertyItem("SYSTEM", "JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR_INTERVAL", "7"),

                new PropertyItem("SYSTEM", "AllowE_RechnungWithoutBaseData", "1"),



            };

            // charProps refers to the same list object as propertys, not to a copy.
            List<PropertyItem> charProps = propertys;



            //SYSTEM.EXTDMS_FLAG - DB wird bevorzugt!!! > INI

            int? nExternFlagFromDB = -1;

            // nExternFlagFromDB, sdescription and swert serve as shared ref buffers for every
            // LoadSysPara call in this method. Each call overwrites what the previous one left, so
            // each value has to be used before the next load.
            string sdescription = String.Empty;

            string swert = String.Empty;



            // This first connection reads EXTDMS_FLAG and checks whether any server entries exist.
            // It is disposed before the property list is loaded.
            using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

            {

                conn.Open();

                LoadSysPara("EXTDMS_FLAG", ref nExternFlagFromDB, ref sdescription, ref swert, conn);



                // _HasServerEntrys is set to true only when the list is non-null and has at least
                // one entry. In any other case the field keeps the value it had.
                UAManagement.Server.ServerInfos colServer =  UAManagement.Server.Server.GetAll(conn);

                if (colServer != null && colServer.Count > 0)

                    _HasServerEntrys = true;

            }



            // If LoadSysPara leaves a null, the INI fallback is used. Any non-null value is stored
            // as its string form, and that includes the initial -1 if the call did not change the
            // buffer.
            if (nExternFlagFromDB.HasValue)

            {

                this._dicFibuCharProperties["EXTDMS_FLAG"] = nExternFlagFromDB.ToString();

            }

            else

            {

                // The INI fallback reads MODUS/EXT_DMS with an empty default, so a missing entry
                // stores "" under EXTDMS_FLAG.
                string sExtFlagINI = UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("MODUS", "EXT_DMS", "", this._directoryContext.UnidesIniPath);

                this._dicFibuCharProperties["EXTDMS_FLAG"] = sExtFlagINI;

            }

            // The property list is loaded only after the EXTDMS_FLAG entry has been placed in
            // _dicFibuCharProperties.
            GetPropertys(charProps.ToArray());

            // Any exception in this block is caught and startup continues. The SMTP settings, the
            // SU user and the mail interval then keep whatever they held before.
            try

            {

                using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

                {

                    conn.Open();

                    // The cached SMTP settings are what the SmtpSettingsInfo getter returns. Its
                    // setter uses them to choose between Update and Create.
                    _smtpSettingsInfo = UAManagement.Server.SMTPSettings.GetInfo(conn);



                    // Loads the user with id "SU". SU_UsrInfo returns the result.
                    _usrInfoSU = UAManagement.FENSAREX.User.GetById("SU", conn);

                    // The shared buffers are reused here. The integer result becomes the day
                    // interval and the description text becomes the time of day.
                    LoadSysPara("WFSAMMEL_MAIL_INTERVAL", ref nExternFlagFromDB, ref sdescription, ref swert, conn);

                }

                if (nExternFlagFromDB.HasValue)

                {

                    // Example: a stored integer 3 with the description "08:30" gives DayInterval 3
                    // and TimeOfDay "08:30". A null result gives the fixed fallback of 1 day at
                    // "16:00".
                    this._WFSAMMEL_MAIL_INTERVAL = new CWFSammelEMailInterval()

                    {

                        DayInterval = nExternFlagFromDB.Value,

                        TimeOfDay = sdescription

                    };

                }

                else

                {

                    this._WFSAMMEL_MAIL_INTERVAL = new CWFSammelEMailInterval()

                    {

                        DayInterval = 1,

                        TimeOfDay = "16:00"

                    };

                }

            }

            catch(Exception ex)

            {



            }

            // This registration sits after the try block, so it runs even when the SMTP, user or
            // interval loading failed.
            UAManagement.Logging.FirstChanceExceptionLogger.RegisterToCurrentDomain(DirectoryContext.DEF_DATA, DBContext.ConnStrUD);



            using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

            {

                conn.Open();



                // The third read reuses the same buffer for the SBA parameter.
                LoadSysPara("SBA", ref nExternFlagFromDB, ref sdescription, ref swert, conn);

            }

            // Comparing the nullable int with the enum value gives false when the result is null.
            // A missing SBA value therefore leaves the custom UA style enabled.
            bool bIsSBAExtern = nExternFlagFromDB == (int)SBAEXTERN.FORCE_EXTERN;

            _EnableUACustomStyle = !bIsSBAExtern;



            //DralaLio Update Versionen

            _sUAVIEWUpdateVersion = UAManagement.Helpers.CHelpFunctions.GetValueFromSNIni("VER", "UA","", _directoryContext.SNIniPath);

            // The update version strings come from the VER section of the SN INI, and each
            // defaults to "".
            _sUnicaptureUpdateVersion = UAManagement.Helpers.CHelpFunctions.GetValueFromSNIni("VER", "UC", "", _directoryContext.SNIniPath); 

            _sUnidesUpdateVersion = UAManagement.Helpers.CHelpFunctions.GetValueFromSNIni("VER", "UD", "", _directoryContext.SNIniPath);

            _sAMUpdateVersion = UAManagement.Helpers.CHelpFunctions.GetValueFromSNIni("VER", "AM", "", _directoryContext.SNIniPath);

            _sBMUpdateVersion = UAManagement.Helpers.CHelpFunctions.GetValueFromSNIni("VER", "BM", "", _directoryContext.SNIniPath);

            // Both mask-field initializers run after GetPropertys has loaded the property list.
            InitStaticCustomMaskFields();

            InitStaticCustomWebMaskFields();



            // At most one sub-context is created, the one that matches _fibu, and each receives
            // the same two INI paths and UD connection string. Any other FIBU value creates none
            // of them.
            switch (_fibu)

            {

                case FIBU.DA__DATEV:

                    _datevContext = new CDatevContext(_directoryContext.UnidesIniPath,

                        _directoryContext.SNIniPath,

                        _dbContext.ConnStrUD);

                    break;

                case FIBU.DGT__DORRINEX:

                    _addsionContext = new CDorrinexContext(_directoryContext.UnidesIniPath,

                        _directoryContext.SNIniPath,

                        _dbContext.ConnStrUD);



                    // Hands the Dorrinex credentials on right after the context has read them. This
                    // must follow the context construction.
                    SetAddLoginData(_addsionContext.User, _addsionContext.Passwd);

                    break;

                case FIBU.NAV_ADATA:

                    _adataContext = new CAdataContext(_directoryContext.UnidesIniPath,

                        _directoryContext.SNIniPath,

                        _dbContext.ConnStrUD);

                    break;

                case FIBU.BARCODE:

                    _simbaContext = new CSimbaContext(_directoryContext.UnidesIniPath,

                        _directoryContext.SNIniPath,

                        _dbContext.ConnStrUD);

                    break;

                case FIBU.WAC:

                    _wacContext = new CWacContext(_directoryContext.UnidesIniPath,

                        _directoryContext.SNIniPath,

                        _dbContext.ConnStrUD);



                    // Passes the connection string of the new WAC context on right after
                    // construction, which requires the context to exist.
                    SetWagoDSN(_wacContext.ConnStr);

                    break;

                case FIBU.INTEGRA:

                    _integraContext = new CIntegraContext(_directoryContext.UnidesIniPath,

                        _directoryContext.SNIniPath,

                        _dbContext.ConnStrUD);

                    break;

            }

            // Takes the LO context from _bsc after the FIBU-specific setup is done.
            _loContext = _bsc.LOContext;



            // Without document-server info, every local directory from the directory context is
            // passed on. With it, only the temp, macro and protocol directories are passed and the
            // rest are empty strings. In both cases the temp directory is the system temp path
            // plus "UA".
            if (_DocSrvInfo == null)

            {

                SetCommDirs(_directoryContext.DEF_ROOT,

                System.IO.Path.Combine(Path.GetTempPath(), "UA"),

                _directoryContext.DEF_MACRO,

                _directoryContext.DEF_INI,

                _directoryContext.DEF_PROT,

                _directoryContext.DEF_OCRIN,

                _directoryContext.DEF_OCROUT,

                _directoryContext.DEF_RDATA,

                _directoryContext.DEF_DATA,

                string.Empty,

                _directoryContext.DEF_IDX,

                _directoryContext.DEF_ARC);

            }

            else 

            {

                SetCommDirs(string.Empty,

                    System.IO.Path.Combine(Path.GetTempPath(), "UA"),

                    _directoryContext.DEF_MACRO,

                    string.Empty,

                    _directoryContext.DEF_PROT,

                    string.Empty,

                    string.Empty,

                    string.Empty,

                    string.Empty,

                    string.Empty,

                    string.Empty,

                    string.Empty

                    );     

            }



            //Verzeichnis / Datenbankinformation m. Fibu-Verzeichnissen absenden

            SetFibu((int)Fibu);

            // SetFibu, SetDSN and SetDBType pass the FIBU value, the UD connection string and the
            // database type to the lower layer. They run after the directories have been set.
            SetDSN(_dbContext.ConnStrUD);

            SetDBType((int)DBContext.DbType);

            // The existing temp print directory is deleted before a new CPrnTmpDirs instance is
            // created, and the new instance is kept in _PrnTmpDir.
            CPrnTmpDirs.DeleteTmpDir();

            _PrnTmpDir = new CPrnTmpDirs();





            // Set only after the directory and DSN calls above have returned.
            // IsCplusplusInitialized exposes this flag.
            _bIsCplusplusInitialized = true;



            // Builds the assignment dictionaries for the FIBU value selected earlier in this
            // method.
            initZuordnungDictionarys(_fibu);



            _ClassifierSettings = null; //nachladen



            CheckAddSystemStapel();



            CheckFulltextIndexUpdate();



            // Passes the DB context with ignoreAutoStartFlag left false. A session manager is
            // therefore created here only when AutoStartSessionMng is true.
            InitializeSessionMng(_dbContext);



            // If CreateSpecificCulture throws, culture stays null. The assignments below each sit
            // in their own try block so that one failure does not skip the others.
            System.Globalization.CultureInfo culture = null;

            try

            {

                culture = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");

            }

            catch

            {

            }

            try

            {

                // Sets the default culture for threads created from now on. In .NET, assigning
                // null here restores the system default.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;

                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;

            }

            catch

            {

            }

            try

            {

                // Sets the culture of the calling thread. .NET rejects null for these properties
                // with ArgumentNullException, which the empty catch absorbs.
                Thread.CurrentThread.CurrentCulture = culture;

                Thread.CurrentThread.CurrentUICulture = culture;

            }

            catch

            {

            }



            // The check runs after the culture has been set. On failure the first-chance tracer is
            // updated and startup throws, so _bInitializeBaseVarsHasRun stays false.
            if (!CheckRegionSchemaFloatConventions())

            {

                UAManagement.Logging.FirstChanceExceptionLogger.UpdateFCTracer(1, _dbContext.ConnStrUD, true);

                throw new Exception("Die Konventionen für das Regionsschema bei Fließkommazahlen sind mit der Anwendung inkompatibel! Bitte stellen Sie das Gebietsschema auf Deutschland um!");

            }



            // FIELD_VALIDATION_MODE defaults to false when no value is cached.
            EnableFieldValidation = GetSystemBooleanCacheProperty("FIELD_VALIDATION_MODE", false);

            _bInitializeBaseVarsHasRun = true;

        }



        /// <summary>
        /// double.Parse uses the current culture. Under de-DE, "999,99" parses to 999.99, the
        /// difference is 0 and the method returns true. Under en-US the comma is a group separator,
        /// the text parses to 99999 and the method returns false.
        /// </summary>
        bool CheckRegionSchemaFloatConventions()

        {

            return Math.Abs(double.Parse("999,99") - 999.99) < 0.01;

        }



        /// <summary>
        /// Uses the DBContext property as the connection source.
        /// </summary>
        public void InitializeSessionMng(bool ignoreAutoStartFlag = false)

        {

            InitializeSessionMng(DBContext, ignoreAutoStartFlag);

        }



        public void InitializeSessionMng(CDBContext dbCtx, bool ignoreAutoStartFlag = false)

        {

            // The lock together with the null check means concurrent callers keep at most one live
            // session manager. A manager that already exists makes every later call return at
            // once.
            lock (_LockObj)

            {

                if (_SessionMng != null)

                    return;

                // Unless the caller forces a start, nothing happens while AutoStartSessionMng is
                // false, and a later call can still create the manager.
                if (ignoreAutoStartFlag == false && AutoStartSessionMng == false)

                {

                    return;

                }

                try

                {

                    _SessionMng = new CSessionMng(dbCtx.ConnStrUD, dbCtx.DbType, true);



                    SessionInfo sInfo;

                    // _SessionUID is assigned only when opening the session returns
                    // SESSION_RES.OK. On any other result the manager is kept and _SessionUID
                    // keeps its previous value.
                    if (_SessionMng.OpenNewSession(out sInfo).Result == SESSION_RES.OK)

                    {

                        _SessionUID = sInfo.SessionUID;

                    }

                }

                catch

                {

                    // Any exception discards the manager. Because _SessionMng is null again, a
                    // later call will try once more.
                    _SessionMng = null;

                }

            }

        }

        public int WF_PREPARE_FULLTEXT_COUNT

        {

            get

            {

                // Returns -1 when no cached value exists.
                return base.GetSystemIntCacheProperty("WF_PREPARE_FULLTEXT_COUNT", -1);     

            }

            set { SetSystemIntCacheProperty("WF_PREPARE_FULLTEXT_COUNT", value); }

        }

        #endregion

        #region public properties

        /// <summary>
        /// Returns the user that was loaded during startup and does not query the database again.
        /// </summary>
        public UAManagement.FENSAREX.UserInfo SU_UsrInfo

        {

            get

            {

                return _usrInfoSU;

            }

        }



        /// <summary>
        /// The getter returns the cached settings. The setter writes them to the database and
        /// caches whatever the write returns.
        /// </summary>
        public UAManagement.Server.SMTPSettingsInfo SmtpSettingsInfo

        {

            get

            {

                return _smtpSettingsInfo;

            }

            set

            {

                try

                {

                    using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

                    {

                        conn.Open();

                        // Update or Create is chosen by whether settings are already cached, not
                        // by what the database currently holds. A null value leads to an exception
                        // at the first member access, and the catch block handles it.
                        if (_smtpSettingsInfo != null)

                        {

                            _smtpSettingsInfo = UAManagement.Server.SMTPSettings.Update(value.SMTPHOST,

                                value.SMTPPORT,

                                value.SMTPUSERNAME,

                                value.SMTPPASSWD,

                                value.OAUTH_SMTP_CLIENT_ID,

                                value.OAUTH_SMTP_TENANT_ID,

                                value.OAUTH_SMTP_MSALV3_TOKEN,

                                value.OAUTH_SMTP_REDIRECT_URI,

                                value.OAUTH_SMTP_MAIL_SCOPE,

                                value.OAUTH_REDIRECT_URI,

                                value.OAUTH_MAIL_SCOPE,

                                value.SMTPEMAILFROM,

                                value.AuthType,

                                value.SSLEnabled,

                                conn);

                        }

                        else

                        {



                            _smtpSettingsInfo = UAManagement.Server.SMTPSettings.Create(value.SMTPHOST,

                                 value.SMTPPORT,

                                 value.SMTPUSERNAME,

                                 value.SMTPPASSWD,

                                 value.OAUTH_SMTP_CLIENT_ID,

                                 value.OAUTH_SMTP_TENANT_ID,

                                 value.OAUTH_SMTP_MSALV3_TOKEN,

                                 value.OAUTH_SMTP_REDIRECT_URI,

                                 value.OAUTH_SMTP_MAIL_SCOPE,

                                 value.OAUTH_REDIRECT_URI,

                                 value.OAUTH_MAIL_SCOPE,

                                 value.SMTPEMAILFROM,

                                 value.AuthType,

                                 value.SSLEnabled,

                                 conn);



                        }

                    }

                }

                catch (Exception ex)

                {

                    // The error is recorded only when settings were loaded before the failed call.
                    if (_smtpSettingsInfo != null)
                        _smtpSettingsInfo.Error = new UAManagement.CManageError("Fehler beim Update der SMTPInfo Eigenschaft");

                }

            }

        }

        /// <summary>

        /// Gets or sets the standard workflow ud.

        /// </summary>

        /// <value>The standard workflow ud.</value>

        public StdWorkflowInfo StdWorkflowUD

        {

            // Each read queries the database again and overwrites _StdWorkflowUD, so the getter
            // always reflects the stored record.
            get

            {

                using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

                {

                    conn.Open();

                    _StdWorkflowUD = StdWorkflow.GetByModul(UniarchModulInternal.UD, conn);

                }

                return _StdWorkflowUD;

            }

            set

            {

                _StdWorkflowUD = value;

                using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

                {

                    conn.Open();

                    // A null value deletes the stored UD standard workflow.
                    if (value == null)

                    {

                        StdWorkflow.Delete(UniarchModulInternal.UD, conn);

                    }

                    else

                    {

                        //Nur StdWorkflow-Objekte mit dem Modul-Eigenschaft = UD akzeptieren

                        if (value.Modul != UniarchModulInternal.UD)

                        {

                            return;

                        }

                        

                        //Ist ein Datensatz vorhanden dann Update ansonsten Create

                        StdWorkflowInfo defInfo = StdWorkflow.GetByModul(UniarchModulInternal.UD, conn);



                        // An existing record without an error is updated from the full value.
                        // Otherwise a new record is created from only the module, EnableNotes and
                        // WorkflowName.
                        if (defInfo != null && defInfo.Error == null)

                        {

                            StdWorkflow.Update(value, conn);

                        }

                        else

                        {

                            StdWorkflow.Create(UniarchModulInternal.UD, value.EnableNotes, value.WorkflowName, conn);

                        }

                    }

                }

            }

        }



        /// <summary>
        /// The getter reads WORKFLOW_RIGHTS_MODE through DBContext.ConnStrUD and caches the result
        /// in bWorkFlowGroupRightsActiveFlag before returning it. The setter writes through
        /// _sBririvanConnStr instead.
        /// </summary>
        public WF_RIGHTS_MODE WorkflowRightsActiveMode

        {

            get

            {

                try

                {

                    string sSQL = "SELECT INT_WERT FROM SYSPARA_ WHERE NAME = 'WORKFLOW_RIGHTS_MODE'";

                    using (OdbcConnection conn = new OdbcConnection(DBContext.ConnStrUD))

                    {

                        conn.Open();

                        OdbcCommand odbcCommand = new OdbcCommand(sSQL, conn);

                        object result = odbcCommand.ExecuteScalar();



                        // When no row exists, ExecuteScalar returns null and the mode becomes
                        // NONE. A DBNull value turns into an empty string, fails int
                        // parsing, and is read as 0.
                        if (result != null)

                        {

                            // Example: a stored INT_WERT of 2 gives storedValue 2, which then
                            // passes through the enum checks below.
                            int storedValue = 0;

                            if (!int.TryParse(result.ToString(), out storedValue))

                            {

                                storedValue = 0;

                            }

                            WF_RIGHTS_MODE _mode;

                            // Enum.TryParse accepts any number, so IsDefined is what rejects
                            // values outside the enum. Example: a stored 99 parses but falls back
                            // to NONE.
                            if (System.Enum.TryParse(storedValue.ToString(), out _mode))

                            {

                                if (System.Enum.IsDefined(typeof(WF_RIGHTS_MODE), _mode) == false)

                                    _mode = WF_RIGHTS_MODE.NONE;

                              

                            }

                            else

                            {

                                _mode = WF_RIGHTS_MODE.NONE;

                            }

                            bWorkFlowGroupRightsActiveFlag = _mode;

                        }

                        else

                        {

                            bWorkFlowGroupRightsActiveFlag = WF_RIGHTS_MODE.NONE;

                        }

                    }

                    // Any database exception propagates to the caller after the catch rethrows it.
                    return bWorkFlowGroupRightsActiveFlag;

                }

                catch(Exception ex)

                {

                    throw;

                }

            }

            set

            {

                try

                {

                    // The cached flag takes the new value before the database write, so it holds
                    // that value even if the write throws.
                    bWorkFlowGroupRightsActiveFlag = value;

                    // The setter updates first and inserts only when no row was affected. The ODBC
                    // '?' placeholders are bound by position, so the order in which parameters are
                    // added must match the SQL.
                    string sSQLUpdate = "UPDATE SYSPARA_ SET INT_WERT = ? WHERE NAME = 'WORKFLOW_RIGHTS_MODE'";

                    string sSQLInsert = "INSERT INTO SYSPARA_ (NAME,INT_WERT) VALUES (?,?)";

                    using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

                    {

                        conn.Open();

                        OdbcCommand odbcCommand = new OdbcCommand(sSQLUpdate, conn);

                        odbcCommand.Parameters.AddWithValue("", (int)bWorkFlowGroupRightsActiveFlag);

                        //bei Update === > 0 ist anum nothing was updated, update wieder auf 1/True

                        //in diesem Fall gab es noch keinen Eintrag in der SYSPARA-Tabelle

                        if (odbcCommand.ExecuteNonQuery() == 0)

                        {



                            OdbcCommand odbcInsert = new OdbcCommand(sSQLInsert, conn);

                            // The insert binds NAME first and INT_WERT second, which matches the
                            // column order in the INSERT text.
                            odbcInsert.Parameters.AddWithValue("", "WORKFLOW_RIGHTS_MODE");

                            odbcInsert.Parameters.AddWithValue("", (int)bWorkFlowGroupRightsActiveFlag);

                            odbcInsert.ExecuteNonQuery();

                        }

                    }

                }

                catch(Exception ex)

                {

                    throw;

                }

            }

        }

        /// <summary>

        /// Gets or sets the standard workflow uc.

        /// </summary>

        /// <value>The standard workflow uc.</value>

        public StdWorkflowInfo StdWorkflowUC

        {

            // Works like StdWorkflowUD but for the UC module: every read reloads the record, and
            // the setter deletes, updates or creates it.
            get

            {

                using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

                {

                    conn.Open();

                    _StdWorkflowUC = StdWorkflow.GetByModul(UniarchModulInternal.UC, conn);

                }

                return _StdWorkflowUC;

            }

            set

            {

                _StdWorkflowUC = value;

                using (OdbcConnection conn = new OdbcConnection(_sBririvanConnStr))

                {

                    conn.Open();

                    // A null value deletes the stored UC standard workflow.
                    if (value == null)

                    {

                        StdWorkflow.Delete(UniarchModulInternal.UC, conn);

                    }

                    else

                    {

                        //Nur StdWorkflow-Objekte mit dem Modul-Eigenschaft = UC akzeptieren

                        if (value.Modul != UniarchModulInternal.UC)

                        {

                            return;

                        }



                        //Ist ein Datensatz vorhanden dann Update ansonsten Create

                        StdWorkflowInfo defInfo = StdWorkflow.GetByModul(UniarchModulInternal.UC, conn);



                        // An existing record without an error is updated from the full value.
                        // Otherwise a new record is created from only the module, EnableNotes and
                        // WorkflowName.
                        if (defInfo != null && defInfo.Error == null)

                        {

                            StdWorkflow.Update(value, conn);

                        }

                        else

                        {

                            StdWorkflow.Create(UniarchModulInternal.UC, value.EnableNotes, value.WorkflowName, conn);

                        }

                    }

                }

            }

        }

        /// <summary>

        /// Gets the name of the machine.

        /// </summary>

        /// <value>The name of the machine.</value>

        public string MachineName

        {

            // The name is resolved on first access and the cached value is returned after that.
            get

            {

                InitMachineName();

                return _sMachineName;

            }

        }

        private void InitMachineName()

        {

            // Resolves the name only while the field is null. A failure caches "", so later calls
            // do not try again.
            if (_sMachineName == null)

            {

                try

                {

                    _sMachineName = System.Environment.MachineName;

                }

                catch (Exception ex)

                {

                    _sMachineName = "";

                }

            }

        }

        public string ApplicationName

        {

            get {

                InitApplicationName();

                return _sApplicationName; 

            }

        }

        private void InitApplicationName()

        {

            // Runs only while the field is null. A failure caches "", so the name is resolved at
            // most once.
            if (_sApplicationName == null)

            {

                try

                {

                    // The first command-line argument is the program path, and only its file name
                    // is kept, as in "C:\apps\tool.exe" giving "tool.exe".
                    _sApplicationName = System.IO.Path.GetFileName(Environment.GetCommandLineArgs()[0]);

                }

                catch (Exception ex)

                {

                    _sApplicationName = "";

                }

            }

        }



        public bool IsCplusplusInitialized

        {

            get { return _bIsCplusplusInitialized; }

        }

        /// <summary>
        /// Whether this is null decides which set of directories InitializeBaseVars passes to
        /// SetCommDirs.
        /// </summary>
        public UAManagement.Server.ServerInfo DocSrvInfo

        {

            get { return _DocSrvInfo; }

        }

        #endregion

       

    }

}
