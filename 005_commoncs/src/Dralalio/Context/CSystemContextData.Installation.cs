/*
 * Exposes installation and runtime settings of the system context as properties, and builds the
 * context either from local configuration files or through a document server. Most enum and flag
 * properties read a key from DicInt or DicChar, write back into DicInt and pass the value on to
 * base.SetProperty. Other properties read and write ini files directly on each access. The
 * constructor picks an initialization path, synchronizes sync files and then attaches a database
 * logger, so DBContext must be ready by the end of either path. CheckClientSystem is a static,
 * stepwise check that returns the first failing CLIENT_STATE with a message instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

using System.Data.Odbc;

using Microsoft.Win32;

using UAManagement.Logging;
using UAManagement.Helpers;

using UAManagement;
using common_cs;

namespace Dralalio.Context
{
    public partial class CSystemContextData : UAManagement.Context.CBaseContext
    {
        /// <summary>
        /// The value is kept under the key SYSTEM_AutoStoreOriginUD, either as an integer in DicInt
        /// or as text in DicChar.
        /// </summary>
        public KeepOrigin AutoStoreOriginUD
        {
            get
            {
                KeepOrigin ret = KeepOrigin.NONE;
                string strTmp = "";
                // DicInt wins when both dictionaries hold the key. The integer is turned into its
                // decimal text so that both sources go through the same TryParse.
                if (DicInt.ContainsKey("SYSTEM_AutoStoreOriginUD"))
                    strTmp = (DicInt["SYSTEM_AutoStoreOriginUD"]).ToString();
                else if (DicChar.ContainsKey("SYSTEM_AutoStoreOriginUD"))
                    strTmp = DicChar["SYSTEM_AutoStoreOriginUD"];

                if (!string.IsNullOrEmpty(strTmp)) {
                    // Enum.TryParse accepts a member name or a numeric string, so a stored 2
                    // becomes "2" and parses to the value 2 even if no member is defined for it. A
                    // missing or empty entry leaves NONE.
                    if (Enum.TryParse<KeepOrigin>(strTmp, out ret) == false)
                        ret = KeepOrigin.NONE;
                }
                return ret;
            }
            set
            {
                // RemoveDicEntry is called on the key before the enum is stored as its integer in
                // DicInt. The same integer is then reported to the base class under the property
                // name without the SYSTEM_ prefix.
                RemoveDicEntry("SYSTEM_AutoStoreOriginUD");
                DicInt["SYSTEM_AutoStoreOriginUD"] = (int)value;
                base.SetProperty("AutoStoreOriginUD", DicInt["SYSTEM_AutoStoreOriginUD"]);
            }
        }

        /// <summary>
        /// Uses the same lookup and write pattern as AutoStoreOriginUD, with the key
        /// SYSTEM_AutoStoreOriginUC.
        /// </summary>
        public KeepOrigin AutoStoreOriginUC
        {
            get
            {
                KeepOrigin ret = KeepOrigin.NONE;
                string strTmp = "";
                if (DicInt.ContainsKey("SYSTEM_AutoStoreOriginUC"))
                    strTmp = (DicInt["SYSTEM_AutoStoreOriginUC"]).ToString();
                else if (DicChar.ContainsKey("SYSTEM_AutoStoreOriginUC"))
                    strTmp = DicChar["SYSTEM_AutoStoreOriginUC"];

                if (!string.IsNullOrEmpty(strTmp)) {
                    if (Enum.TryParse<KeepOrigin>(strTmp, out ret) == false)
                        ret = KeepOrigin.NONE;
                }
                return ret;
            }
            set
            {
                RemoveDicEntry("SYSTEM_AutoStoreOriginUC");
                DicInt["SYSTEM_AutoStoreOriginUC"] = (int)value;
                base.SetProperty("AutoStoreOriginUC", DicInt["SYSTEM_AutoStoreOriginUC"]);
            }
        }
        /// <summary>
        /// Uses the same lookup and write pattern as AutoStoreOriginUD, with the key
        /// SYSTEM_AutoStoreOriginOther.
        /// </summary>
        public KeepOrigin AutoStoreOriginOther
        {
            get
            {
                KeepOrigin ret = KeepOrigin.NONE;
                string strTmp = "";
                if (DicInt.ContainsKey("SYSTEM_AutoStoreOriginOther"))
                    strTmp = (DicInt["SYSTEM_AutoStoreOriginOther"]).ToString();
                else if (DicChar.ContainsKey("SYSTEM_AutoStoreOriginOther"))
                    strTmp = DicChar["SYSTEM_AutoStoreOriginOther"];

                if (!string.IsNullOrEmpty(strTmp)) {
                    if (Enum.TryParse<KeepOrigin>(strTmp, out ret) == false)
                        ret = KeepOrigin.NONE;
                }
                return ret;
            }
            set
            {
                RemoveDicEntry("SYSTEM_AutoStoreOriginOther");
                DicInt["SYSTEM_AutoStoreOriginOther"] = (int)value;
                base.SetProperty("AutoStoreOriginOther", DicInt["SYSTEM_AutoStoreOriginOther"]);
            }
        }

        /// <summary>
        /// This flag is stored as an integer under SYSTEM_MaskV4 and read back as a Boolean.
        /// </summary>
        public Boolean MaskV4
        {
            get
            {
                Boolean bRet = false;
                if (DicInt.ContainsKey("SYSTEM_MaskV4"))
                    bRet = Convert.ToBoolean(DicInt["SYSTEM_MaskV4"]);

                // Unlike the enum getters, DicChar is checked after DicInt, so a text entry
                // overrides an integer entry under the same key. Text that is not an integer, such
                // as "yes", leaves nTmp at 0 and gives false. Any nonzero integer, such as "2",
                // gives true.
                if (DicChar.ContainsKey("SYSTEM_MaskV4")) {
                    int nTmp = 0;
                    int.TryParse(DicChar["SYSTEM_MaskV4"], out nTmp);
                    bRet = Convert.ToBoolean(nTmp);
                }
                return bRet;
            }
            set
            {
                RemoveDicEntry("SYSTEM_MaskV4");
                // value.Equals(true) converts to 1 for true and 0 for false, so DicInt only
                // receives 0 or 1 from this setter.
                DicInt["SYSTEM_MaskV4"] = Convert.ToInt32(value.Equals(true));
                base.SetProperty("MaskV4", DicInt["SYSTEM_MaskV4"]);
            }
        }

        /// <summary>
        /// Uses the same flag pattern as MaskV4 under the key MODUS_VSTYLES, and reports to the
        /// base class as VSTYLES.
        /// </summary>
        public Boolean VSTYLES
        {
            get
            {
                Boolean bRet = false;
                if (DicInt.ContainsKey("MODUS_VSTYLES"))
                    bRet = Convert.ToBoolean(DicInt["MODUS_VSTYLES"]);

                if (DicChar.ContainsKey("MODUS_VSTYLES")) {
                    int nTmp = 0;
                    int.TryParse(DicChar["MODUS_VSTYLES"], out nTmp);
                    bRet = Convert.ToBoolean(nTmp);
                }
                return bRet;
            }
            set
            {
                RemoveDicEntry("MODUS_VSTYLES");
                DicInt["MODUS_VSTYLES"] = Convert.ToInt32(value.Equals(true));
                base.SetProperty("VSTYLES", DicInt["MODUS_VSTYLES"]);
            }
        }

        /// <summary>
        /// This property is read-only and gives NOT_SET when INSTALL_INSTTYP is absent or empty.
        /// </summary>
        public INSTTYP InstallType
        {
            get
            {
                INSTTYP ret = INSTTYP.NOT_SET;
                if (DicChar.ContainsKey("INSTALL_INSTTYP")) {
                    if (!string.IsNullOrEmpty(DicChar["INSTALL_INSTTYP"].ToString())) {
                        // Enum.Parse has no fallback here, so text that matches no INSTTYP name or
                        // number throws ArgumentException to the caller instead of returning
                        // NOT_SET.
                        ret = (INSTTYP)Enum.Parse(typeof(INSTTYP), DicChar["INSTALL_INSTTYP"]);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// This read-only flag uses the same DicInt-then-DicChar precedence as MaskV4, under
        /// LOGIN_TERMSERV.
        /// </summary>
        public Boolean IsTermServ
        {
            get
            {
                Boolean bRet = false;
                if (DicInt.ContainsKey("LOGIN_TERMSERV"))
                    bRet = Convert.ToBoolean(DicInt["LOGIN_TERMSERV"]);

                if (DicChar.ContainsKey("LOGIN_TERMSERV")) {
                    int nTmp = 0;
                    int.TryParse(DicChar["LOGIN_TERMSERV"], out nTmp);
                    bRet = Convert.ToBoolean(nTmp);
                }
                return bRet;
            }
        }

        /// <summary>
        /// Returns the VER_UA text from DicChar, or an empty string when the key is absent. The
        /// version properties that follow work the same way with their own keys.
        /// </summary>
        public string UAVersion
        {
            get
            {
                string str = string.Empty;

                if (DicChar.ContainsKey("VER_UA"))
                    str = DicChar["VER_UA"];

                return str;
            }
        }
        public string UCVersion
        {
            get
            {
                string str = string.Empty;

                if (DicChar.ContainsKey("VER_UC"))
                    str = DicChar["VER_UC"];

                return str;
            }
        }
        public string UDVersion
        {
            get
            {
                string str = string.Empty;

                if (DicChar.ContainsKey("VER_UD"))
                    str = DicChar["VER_UD"];

                return str;
            }
        }

        public string AMVersion
        {
            get
            {
                string str = string.Empty;

                if (DicChar.ContainsKey("VER_AM"))
                    str = DicChar["VER_AM"];

                return str;
            }
        }

        public string BMVersion
        {
            get
            {
                string str = string.Empty;

                if (DicChar.ContainsKey("VER_BM"))
                    str = DicChar["VER_BM"];

                return str;
            }
        }


        /// <summary>
        /// Wraps _nOCR_PARALLEL, which starts at 1. No range check is applied on set.
        /// </summary>
        public int OCR_PARALLEL
        {
            get
            {
                return this._nOCR_PARALLEL;
            }
            set
            {
                this._nOCR_PARALLEL = value;
            }
        }

        /// <summary>
        /// This value is not held in the dictionaries: each get reads the KVK section of the
        /// unides.ini file at _directoryContext.UnidesIniPath.
        /// </summary>
        public Boolean KVK_KOPIE
        {
            get
            {
                // Only the exact text "0", which is also the fallback when the key is missing,
                // gives false. Any other text, including an empty value or "2", gives true.
                if (CHelpFunctions.GetValueFromUnidesIni("KVK", "KVK_KOPIE", "0", _directoryContext.UnidesIniPath) == "0")
                    return false;
                else
                    return true;
            }
            set
            {
                // Writes "1" or "0" through SetValueUnidesIni, which is called here without an
                // explicit path.
                if (value == true)
                    CHelpFunctions.SetValueUnidesIni("KVK", "KVK_KOPIE", "1");
                else
                    CHelpFunctions.SetValueUnidesIni("KVK", "KVK_KOPIE", "0");
            }
        }

        /// <summary>
        /// Reads KVK_COUNT from the same ini section. A missing key gives "0", and non-numeric text
        /// leaves int.TryParse at 0.
        /// </summary>
        public int KVK_COUNT
        {
            get
            {
                string tmp = CHelpFunctions.GetValueFromUnidesIni("KVK", "KVK_COUNT", "0", _directoryContext.UnidesIniPath);
                int nTmp = 0;
                int.TryParse(tmp, out nTmp);
                return nTmp;
            }
            set
            {
                CHelpFunctions.SetValueUnidesIni("KVK", "KVK_COUNT", value.ToString());
            }
        }

        private string[] _mwstArray = new string[0];

        private string[] _STSL13bArray = new string[0];


        private WorlflowMonitorViewTypes _workflowMonitorViewType_Runnings = WorlflowMonitorViewTypes.TabFolder;
        private WorlflowMonitorViewTypes _workflowMonitorViewType_Archived = WorlflowMonitorViewTypes.TabFolder;

        private WorkflowRedirectTypes _workflowRedirect = WorkflowRedirectTypes.Nothing;




        private int _nDBRevisionLevelSoll = 24;

        private FIBU _fibu = FIBU.NOT_SET;
        private string _sFibuExtension = "";

        private string _sServiceMode = "";


        private string _sUAVIEWUpdateVersion = string.Empty;
        private string _sUnidesUpdateVersion = string.Empty;
        private string _sUnicaptureUpdateVersion = string.Empty;
        private string _sBMUpdateVersion = string.Empty;
        private string _sAMUpdateVersion = string.Empty;



        private string _sLastMandBeschr = string.Empty;

        private int _nOCR_PARALLEL = 1;


        private UserData _LastUserData = new UserData();
        private MandantData _LastMandantData = new MandantData();


        /// <summary>
        /// This nullable flag starts at false rather than null.
        /// </summary>
        private bool? _bUADocSrvAccessible = false;

        /// <summary>
        /// The LOGIN section of the ini file from GetStartInfoPath is reread on every get. The
        /// _LastUserData field written by the setter is not used by this getter.
        /// </summary>
        public UserData LastUserData
        {
            get
            {
                CSystemContextData.UserData ret = new UserData();
                // One 255-character buffer is reused for both reads. Each GetPrivateProfileString
                // call overwrites it, and its size limits how long a returned value can be.
                StringBuilder str = new StringBuilder(255);
                String iniPath = CHelpFunctions.GetStartInfoPath();

                CHelpers.GetPrivateProfileString("LOGIN", "KUERZEL", "", str, 255, iniPath);
                ret.Kuerzel = str.ToString();
                CHelpers.GetPrivateProfileString("LOGIN", "BESCHREIBUNG", "", str, 255, iniPath);
                ret.Beschreibung = str.ToString();

                return ret;
            }
            set
            {
                String iniPath = CHelpFunctions.GetStartInfoPath();
                // Persists both values to the start info ini, then keeps the object in
                // _LastUserData.
                CHelpers.WritePrivateProfileString("LOGIN", "KUERZEL", value.Kuerzel, iniPath);
                CHelpers.WritePrivateProfileString("LOGIN", "BESCHREIBUNG", value.Beschreibung, iniPath);

                _LastUserData = value;
            }
        }

        public MandantData LastMandantData
        {
            get
            {
                CSystemContextData.MandantData ret = new MandantData();
                StringBuilder str = new StringBuilder(255);
                String iniPath = CHelpFunctions.GetStartInfoPath();

                // MANDNR falls back to -1 when the key is missing from the LOGIN section.
                ret.MandantenNr = CHelpers.GetPrivateProfileInt("LOGIN", "MANDNR", -1, iniPath);
                CHelpers.GetPrivateProfileString("LOGIN", "MANDBESCHREIBUNG", "", str, 255, iniPath);
                ret.Beschreibung = str.ToString();

                return ret;
            }
            set
            {
                String iniPath = CHelpFunctions.GetStartInfoPath();
                CHelpers.WritePrivateProfileString("LOGIN", "MANDNR", value.MandantenNr.ToString(), iniPath);
                CHelpers.WritePrivateProfileString("LOGIN", "MANDBESCHREIBUNG", value.Beschreibung, iniPath);

                _LastMandantData = value;
            }
        }

        /// <summary>
        /// Post-export settings are kept in the DMSEXP_POSTEXECUTING_UC section of the start info
        /// ini and reread on each get.
        /// </summary>
        public UAManagement.SystemClasses.PostExecutingInfo DmsExportPostExecutingUC
        {
            get
            {
                UAManagement.SystemClasses.PostExecutingInfo ret = new UAManagement.SystemClasses.PostExecutingInfo();
                StringBuilder str = new StringBuilder(255);
                String iniPath = CHelpFunctions.GetStartInfoPath();

                CHelpers.GetPrivateProfileString("DMSEXP_POSTEXECUTING_UC", "ALLOW", "", str, 255, iniPath);
                // Only the exact text "1" enables the start; an empty or missing value gives
                // false.
                ret.AllowStartApplication = str.ToString() == "1";
                CHelpers.GetPrivateProfileString("DMSEXP_POSTEXECUTING_UC", "APPLICATIONPATH", "", str, 255, iniPath);
                ret.ApplicationPath = str.ToString();

                return ret;
            }
            set
            {
                String iniPath = CHelpFunctions.GetStartInfoPath();
                // The flag is stored as "1" or "0", which matches the getter's comparison with
                // "1".
                CHelpers.WritePrivateProfileString("DMSEXP_POSTEXECUTING_UC", "ALLOW", value.AllowStartApplication ? "1" : "0", iniPath);
                CHelpers.WritePrivateProfileString("DMSEXP_POSTEXECUTING_UC", "APPLICATIONPATH", value.ApplicationPath, iniPath);
            }
        }

        /// <summary>
        /// Works the same way as DmsExportPostExecutingUC, but uses the DMSEXP_POSTEXECUTING_UD
        /// section.
        /// </summary>
        public UAManagement.SystemClasses.PostExecutingInfo DmsExportPostExecutingUD
        {
            get
            {
                UAManagement.SystemClasses.PostExecutingInfo ret = new UAManagement.SystemClasses.PostExecutingInfo();
                StringBuilder str = new StringBuilder(255);
                String iniPath = CHelpFunctions.GetStartInfoPath();

                CHelpers.GetPrivateProfileString("DMSEXP_POSTEXECUTING_UD", "ALLOW", "", str, 255, iniPath);
                ret.AllowStartApplication = str.ToString() == "1";
                CHelpers.GetPrivateProfileString("DMSEXP_POSTEXECUTING_UD", "APPLICATIONPATH", "", str, 255, iniPath);
                ret.ApplicationPath = str.ToString();

                return ret;
            }
            set
            {
                String iniPath = CHelpFunctions.GetStartInfoPath();
                CHelpers.WritePrivateProfileString("DMSEXP_POSTEXECUTING_UD", "ALLOW", value.AllowStartApplication ? "1" : "0", iniPath);
                CHelpers.WritePrivateProfileString("DMSEXP_POSTEXECUTING_UD", "APPLICATIONPATH", value.ApplicationPath, iniPath);
            }
        }

        /// <summary>
        /// Returns a backing field that starts as an empty string. The other update version
        /// properties below follow the same pattern.
        /// </summary>
        public string UAUpdateVersion
        {
            get
            {
                return _sUAVIEWUpdateVersion;
            }
        }

        public string UCUpdateVersion
        {
            get
            {
                return _sUnicaptureUpdateVersion;
            }
        }

        public string UDUpdateVersion
        {
            get
            {
                return _sUnidesUpdateVersion;
            }
        }

        public string AMUpdateVersion
        {
            get
            {
                return _sAMUpdateVersion;
            }
        }

        public string BMUpdateVersion
        {
            get
            {
                return _sBMUpdateVersion;
            }
        }

        private int _DeepLinkDays = -1;
        private int _DeepLinkModeByExport = -1;
        /// <summary>
        /// The setup path depends on TryGetDocSrvServerInfo. Without document server info, the
        /// constructor works from local configuration and copies sync files from the data folder.
        /// With it, the directory and database contexts come from the document server. Either path
        /// must leave DBContext initialized, because the logger is attached from it at the end.
        /// </summary>
        public CSystemContextData()
        {
            try
            {
                var docSrvInfo = common_cs.CHelpers.TryGetDocSrvServerInfo();

                if (docSrvInfo == null)
                {                 
                    // A blank sn.ini path stops construction with SNIniNotFoundException before
                    // anything is initialized.
                    String sznisPath = common_cs.CHelpers.GetSNIniPath() ;
                    if (!string.IsNullOrWhiteSpace(sznisPath))
                    {
                        // Initialize must run first, because the sync paths below are read from
                        // _directoryContext.
                        Initialize();
                        UADocSrv.SyncFileInfo[] uaInfoSyncInfos = UADocSrv.DocServerManager.GetSyncInfos(_directoryContext.DEF_SYNC, _directoryContext.DEF_SYNC);
                        // Server copies live under a SYNC folder of DEF_DATA, and local copies
                        // live under DEF_SYNC. If either listing is null, no files are copied.
                        UADocSrv.SyncFileInfo[] uaInfoSyncInfosServer = UADocSrv.DocServerManager.GetSyncInfos(System.IO.Path.Combine(_directoryContext.DEF_DATA,"SYNC"), System.IO.Path.Combine(_directoryContext.DEF_DATA, "SYNC"));
                        if (uaInfoSyncInfosServer != null && uaInfoSyncInfos != null)
                        {
                            foreach (var syncInfo in uaInfoSyncInfosServer)
                            {
                                // File names are matched case-insensitively by upper-casing both
                                // sides. When several entries match, the first one is used.
                                var syncClient = uaInfoSyncInfos.Where(c => c.FileName.ToUpper() == syncInfo.FileName.ToUpper()).FirstOrDefault();
                                // A server file is copied when there is no local entry, when the
                                // sizes differ, or when the local copy is older. For example,
                                // server 1200 bytes at 10:05 against local 1200 bytes at 09:50
                                // gives a copy, while local 1200 bytes at 10:10 gives none.
                                if (syncClient == null || syncClient.Length != syncInfo.Length || syncClient.LastWriteTime < syncInfo.LastWriteTime)
                                {
                                    // The target subfolder is created first, because File.Copy
                                    // does not create directories.
                                    if (!System.IO.Directory.Exists(System.IO.Path.Combine(_directoryContext.DEF_SYNC, syncInfo.SubDir)))
                                        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_directoryContext.DEF_SYNC, syncInfo.SubDir));
                                    string localSyncInfoFile = System.IO.Path.Combine(_directoryContext.DEF_SYNC, System.IO.Path.Combine(syncInfo.SubDir, syncInfo.FileName));
                                    // The source path uses only the file-name part of
                                    // syncInfo.FileName, while the target combines SubDir with the
                                    // full FileName. The final true lets the copy overwrite an
                                    // existing local file.
                                    System.IO.File.Copy(System.IO.Path.Combine(_directoryContext.DEF_DATA,"SYNC",syncInfo.SubDir,System.IO.Path.GetFileName(syncInfo.FileName)), localSyncInfoFile, true);
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new UAManagement.Exceptions.SNIniNotFoundException("Die Datei sn.ini konnte nicht gefunden werden.");
                    }
                }
                else
                {
                    // The server info is stored first, and InitializeContextWithDocServer then
                    // reads DocSrvManager from this instance.
                    _DocSrvInfo = docSrvInfo;
                    InitializeContextWithDocServer(this);

                    // Only the local listing is gathered here; comparison and transfer are left to
                    // TransferCommonSyncFiles.
                    var uaInfoSyncInfos = UADocSrv.DocServerManager.GetSyncInfos(_directoryContext.DEF_SYNC, _directoryContext.DEF_SYNC);

                    this.DocSrvManager.TransferCommonSyncFiles(uaInfoSyncInfos, _directoryContext.DEF_SYNC);
                }
                // Runs after both paths, so it relies on DBContext having been set up by
                // Initialize or by InitializeContextWithDocServer.
                CLogger.SetDbLogger(new UAManagement.Logging.CDBEventLogger(this.DBContext.ConnStrUD));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the directory context before the database context, both from the document server
        /// manager of the given instance. The constructor passes itself, so the fields assigned
        /// here belong to the same object.
        /// </summary>
        private void InitializeContextWithDocServer(CSystemContextData sysContextData) {
            _directoryContext = new Dirs();
            _directoryContext.InitializeWithDocServer(sysContextData.DocSrvManager);

            _dbContext = new CDBContext();
            var status = _dbContext.InitializeWithDocServer(sysContextData.DocSrvManager);

            // Only OK continues to InitializeBaseVars. The two missing-ini statuses get their own
            // exception types, and any other status becomes a general Exception carrying the
            // status name.
            switch (status)
            {
                case UAManagement.Status.SN_INI_NOT_FOUND:
                    throw new UAManagement.Exceptions.SNIniNotFoundException(String.Format("Fehler bei der Initialisierung des DBContextes : {0}", status.ToString()));
                case UAManagement.Status.UNIDES_INI_NOT_FOUND:
                    throw new UAManagement.Exceptions.UnidesIniNotFoundException(String.Format("Fehler bei der Initialisierung des DBContextes : {0}", status.ToString()));
                case UAManagement.Status.OK:
                    this.InitializeBaseVars();
                    break;
                default:
                    throw new Exception(String.Format("Fehler bei der Initialisierung des DBContextes : {0}", status.ToString()));
            }
        }


        private int _WV_Needs_Mail = -1;

        /// <summary>
        /// Runs the client checks in a fixed order and returns at the first failure with its
        /// CLIENT_STATE and message. Exceptions inside a step become results instead of being
        /// propagated. Later steps depend on objects built by earlier ones, namely tmpContext and
        /// tmpSysContext.
        /// </summary>
        public static UAManagement.ResultAt<CLIENT_STATE> CheckClientSystem(common_cs.UniarchModul[] modulVersionToCheck = null)
        {
            String uanvHome;

            try
            {
                uanvHome = common_cs.CHelpers.GetValueFromUnidesIni("DIR", "ROOT", "c:\\Dralalio");

                // An empty result is treated as an unreadable unides.ini and reported as
                // FAIL_UNIDES_INI_ACCESS.
                if (String.IsNullOrEmpty(uanvHome))
                {
                    throw new Exception("Die Konfigurationsdatei 'unides.ini' konnte nicht ausgelesen werden! Überprüfen Sie bitte die Client-Installation!");
                }
            }
            catch (Exception ex)
            {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_UNIDES_INI_ACCESS, ex.Message);
            }

            try
            {
                // This step only checks that the root folder exists; write access is tested
                // further down.
                if (!Directory.Exists(uanvHome))
                {
                    throw new Exception("Der Basisordner 'Dralalio' wurde nicht gefunden! Überprüfen Sie bitte die Unides-Client-Installation!");
                }
            }
            catch (Exception ex)
            {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_DRALALIO_DIR_ACCESS, ex.Message + " Pfad: " + uanvHome);
            }

            try
            {
                if (String.IsNullOrEmpty(CHelpFunctions.GetSNIniPath()))
                {
                    throw new Exception("Die Konfigurationsdatei 'sn.ini' wurde nicht gefunden! Überprüfen Sie bitte die Unides-Client-Installation!");
                }
            }
            catch (Exception ex)
            {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_SN_INI_ACCESS, ex.Message);
            }

            // CHECK DB-Verbindung
            try {
                // A throwaway Dirs is initialized to probe the database. Only an OdbcException
                // ends the check here; any other exception is swallowed, so the later steps still
                // run.
                Dirs testDir = new Dirs();
                testDir.Initialize();
            } catch (OdbcException ex) {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_DB_CONNECTION, "Fehler bei der Datenbankverbindung! Überprüfen Sie bitte die ODBC-Systemeinstellungen! Fehler:" + ex.Message);
            } catch {}


            // UAContexte holen
            UAManagement.Context.CBaseSystemContext tmpContext = null;

            try
            {
                // Both constructor arguments are null. Any directory status other than OK is
                // reported as FAIL_BASE_DIR_VALIDATION.
                tmpContext = new UAManagement.Context.CBaseSystemContext(null, null);
                if (tmpContext.Dirs.Initialize() != DirectoryContextStatus.OK)
                    throw new Exception("Fehler bei beim Validieren der Programmverzeichnisse! Überprüfen Sie bitte die Unides-Client-Installation!");
            }
            catch (Exception ex)
            {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_BASE_DIR_VALIDATION, ex.Message);
            }


            //Schreibzugriff unter "C:\Dralalio"

            try {
                // A random file name avoids clashing with existing files in DEF_ROOT.
                String filePath = Path.Combine(tmpContext.Dirs.DEF_ROOT, Path.GetRandomFileName());

                // DeleteOnClose removes the probe file when the stream is disposed, so the test
                // leaves no file behind. A permission problem surfaces as an exception from
                // File.Create and becomes FAIL_DRALALIO_WRITE_ACCESS.
                using (FileStream fs = File.Create(filePath, 1, FileOptions.DeleteOnClose))
                {
                  
                    if (!File.Exists(filePath))
                        throw new FileNotFoundException();
                    }

            } catch (Exception ex) {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_DRALALIO_WRITE_ACCESS, "Fehler beim Schreib-Zugriff auf das Dralalioverzeichnis! Bitte überprüfen Sie die Dateisystemberechtigung! " + ex.Message);
            }


            // The status starts as INTERNAL_ERROR, so if Initialize throws before assigning it,
            // the message still carries a status code.
            UAManagement.Status status = UAManagement.Status.INTERNAL_ERROR;

            // DatenbankContext         
            try
            {
                status = new CDBContext().Initialize(tmpContext.ConContext);

                if (status != UAManagement.Status.OK)
                {
                    throw new Exception("Fehler bei der Datenbankverbindung! Überprüfen Sie bitte die ODBC-Systemeinstellungen!");
                }
            }
            catch (Exception ex)
            {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_DB_CONNECTION, ex.Message + " Fehlercode:" + status.ToString());
            }

            CSystemContext tmpSysContext;
            
            try
            {
                // A failure here returns before tmpSysContext is used, so the steps below always
                // have a built context.
                tmpSysContext = new CSystemContext(false);
            }
            catch (Exception ex)
            {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_BUILD_SYSTEM_CONTEXT, "Fehler beim Instanzieren der CSystemContext-Klasse. Fehler:" + ex.Message);
            }
  

            // The null-conditional operator makes a null array compare as false, so both version
            // checks run only for a non-empty module list.
            if (modulVersionToCheck?.Length > 0)
            {
                //alter DbLevel                
                try
                {
                    if (!tmpSysContext.Data.CheckDBRevisionLevel())
                    {
                        throw new Exception("Der Programmstand der Dralalio-Serverinstallation ist nicht aktuell!");
                    }
                }
                catch (Exception ex)
                {
                    return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_SERVER_VERSION_CHECK, ex.Message);
                }

                // falsche Version
                try
                {
                    // VerifyServerClientVersion returns true when updates are needed, so true is
                    // the failure case here.
                    if (tmpSysContext.Data.VerifyServerClientVersion(modulVersionToCheck))
                    {
                        throw new Exception("Der Programmstand der Dralalio-Clientinstallation ist nicht aktuell!");
                    }
                }
                catch (Exception ex)
                {
                    return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_CLIENT_VERSION_CHECK, ex.Message);
                }
            }

            //Testen, ob das Archiv-Schreibverzeichniss geöffnet werden kann            
            try
            {
                using (OdbcConnection tmpDBConnection = new OdbcConnection(tmpSysContext.Data.DBContext.ConnStrUD))
                {                    
                    tmpDBConnection.Open();
                    // The archive write directory comes from the SYSPARA_ entry SYSAKTLOPATH. A
                    // null or empty value skips the write test, and the check still passes.
                    String sDirWriteTest = new OdbcCommand("select CHAR_WERT from SYSPARA_ where SYSPARA_.NAME='SYSAKTLOPATH'", tmpDBConnection).ExecuteScalar()?.ToString();
                    if (!string.IsNullOrEmpty(sDirWriteTest))
                    {
                        String filePath = Path.Combine(sDirWriteTest, Path.GetRandomFileName());

                        // Uses the same self-deleting probe as for DEF_ROOT, this time in the
                        // archive directory.
                        using (FileStream fs = File.Create(filePath, 1, FileOptions.DeleteOnClose))
                        {
                           
                            if (!File.Exists(filePath))
                                throw new FileNotFoundException();
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.FAIL_ARC_WRITE_ACCESS, ex.Message);
            }


            // Reaching this point means every step passed, and OK is returned with an empty
            // message.
            return new UAManagement.ResultAt<CLIENT_STATE>(CLIENT_STATE.OK, "");
        }

        /// <summary>
        /// Returns true when at least one of the given modules needs an update.
        /// </summary>
        public bool VerifyServerClientVersion(common_cs.UniarchModul[] moduls)
        {
            // Module names come from each value's ToString. A null array throws from Select.
            var clientModNames = moduls.Select(m => m.ToString()).ToArray();

            // Client versions are read from the unides.ini file for the named modules, and
            // reference versions from the file at SNIniPath. GetVersionInfoToUpdate compares the
            // two sets, and any entry it returns counts as a needed update.
            UAManagement.VersionInfoHelper.VersionInfo[] clientVersionInfos = UAManagement.VersionInfoHelper.VersionUpdateHelper.GetUnidesIniVersionInfos(this.DirectoryContext.UnidesIniPath, clientModNames);
            var needUpdates = UAManagement.VersionInfoHelper.VersionUpdateHelper.GetVersionInfoToUpdate(UAManagement.VersionInfoHelper.VersionUpdateHelper.GetVersionIniVersionInfos(this.DirectoryContext.SNIniPath, clientModNames), clientVersionInfos);

            return needUpdates.Length > 0;

        }


        public common_cs.CSessionMng SessionMng
        {
            get
            {
                return _SessionMng;
            }
            set
            {
                _SessionMng = value;
            }
        }

        public string SessionUID
        {
            get
            {
                return _SessionUID;
            }
            set
            {
                _SessionUID = value;
            }
        }
    }
}
