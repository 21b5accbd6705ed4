using System;
using System.IO;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;

namespace Dralalio.Context
{
    /// <summary>
    /// Context für die Verzeichnisse im Dralalio-System
    /// </summary>
    public partial class Dirs : UAManagement.Context.CBaseContext
    {
        #region Fields

        private string _sUnidesIniPath = string.Empty;

        private string _sSNIniPath = string.Empty;

        private string _sDEF_DATA = string.Empty;
        private bool _bUserDefinedStamps = false;

        private string _sDEF_MEF = string.Empty;

        // PATHS für Büroklammer
        private string _P2TB_DATA = string.Empty;
        private string _P2TC_DATA_B = string.Empty;
        private string _P2TC_DATA_F = string.Empty;
        private string _P2TD_DATA = string.Empty;

        /// <summary>Haupt-Verzeichnis</summary>
        private string _sDEF_ROOT = string.Empty;

        /// <summary>Verzeichnis für Masken-Dateien</summary>
        private string _sDEF_INI = string.Empty;

        /// <summary>Verzeichnis für Protokoll-Dateien</summary>
        private string _sDEF_PROT = string.Empty;

        /// <summary>Verzeichnis für temporäre Dateien</summary>
        private string _sDEF_TMP = string.Empty;

        /// <summary>Verzeichnis für Arcdoc-Dateien</summary>
        private string _sDEF_ARC = string.Empty;

        /// <summary>Verzeichnis für Dokument-Management-System-Dateien</summary>
        private string _sDEF_DMS = string.Empty;

        /// <summary>Verzeichnis für Hilfs-Dateien</summary>
        private string _sDEF_HILFE = string.Empty;

        /// <summary>Verzeichnis in dem die Sync-Exe liegt (Programmverzeichnis)</summary>
        private string _sDEF_PGM_PATH = string.Empty;

        /// <summary>Verzeichnis in dem die Programm-Dateien liegen (bin Verzeichnis)</summary>
        private string _sBIN = string.Empty;

        /// <summary>Pfad für das externe DMS</summary>
        private string _sExtDMSPath = string.Empty;

        /// <summary>Sync-Verzeichnis</summary>
        private string _sDEF_SYNC = string.Empty;

        /// <summary> Exes-Context </summary>
        private Exes _Exe; 
        #endregion

        #region Properties

        /// <summary>
        /// Pfad zur dralalio.ini
        /// </summary>
        public string UnidesIniPath
        {
            get { return _sUnidesIniPath; }
        }

        /// <summary>
        /// Pfad zur sn.ini
        /// </summary>
        public string SNIniPath
        {
            get { return _sSNIniPath; }
        }

        public Exes Exe
        {
            get { return _Exe; }
        }

        /// <remarks>
        /// Kontrollierter Zugriff über ein Property
        /// </remarks>
        public string DEF_SYNC
        {
            get { return _sDEF_SYNC; }
        }

        /// <remarks>
        /// Kontrollierter Zugriff über ein Property
        /// </remarks>
        public string DEF_DATA
        {
            // Throws when DATA was never set, which is always the case after
            // InitializeWithDocServer, where the field is null.
            get 
            {
                if(string.IsNullOrWhiteSpace(_sDEF_DATA))
                    throw new Exception("DEF_DATA is null");
                
                return _sDEF_DATA; 
            }
        }

        /// <remarks>
        /// Kontrollierter Zugriff über ein Property
        /// </remarks>
        public string DEF_MEF
        {
            get { return _sDEF_MEF; }
        }

        /// <summary>
        /// Haupt-Verzeichnis Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_ROOT
        {
            get { return _sDEF_ROOT; }
        }

        /// <summary>
        /// Masken-Verzeichnis Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_INI
        {
            get { return _sDEF_INI; }
        }

        /// <summary>
        /// Protokoll-Verzeichnis Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_PROT
        {
            get { return _sDEF_PROT; }
        }

        /// <summary>
        /// Temporäres Verzeichnis Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_TMP
        {
            get { return _sDEF_TMP; }
        }

        /// <summary>
        /// Archiv-Verzeichnis Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_ARC
        {
            get { return _sDEF_ARC; }
        }

        /// <summary>
        /// Verzeichnis für das Dokumenten-Management-Systems Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_DMS
        {
            get { return _sDEF_DMS; }
        }

        /// <summary>
        /// Verzeichnis für Hilfedateien Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_HILFE
        {
            get { return _sDEF_HILFE; }
        }

        /// <summary>
        /// Verzeichnis in dem die Syncs liegen Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_PGM_PATH
        {
            get { return _sDEF_PGM_PATH; }
        }

        /// <summary>
        /// Verzeichnis in dem die Programm-Dateien liegen (bin) Kontrollierter Zugriff über ein Property
        /// </summary>
        public string DEF_BIN
        {
            get { return _sBIN; }
        }

        /// <summary>
        /// Verzeichnis für OCR-Eingangsdateien
        /// </summary>
        /// <remarks>
        /// Kontrollierter Zugriff über ein Property
        /// Wir nehmen das DEF_ROOT-Verzeichnis + Untererzeichnis _ocrin
        /// </remarks>
        public string DEF_OCRIN
        {
            // Derived from DEF_ROOT without a trailing separator check; with ROOT "C:\Dralalio"
            // this gives "C:\Dralalio\_ocrin", with ROOT "C:\Dralalio\" a doubled backslash.
            get 
            {
                string sDir = _sDEF_ROOT + "\\_ocrin";

                return sDir;
            }
        }

        /// <summary>
        /// Verzeichnis für OCR-Ausgangsdateien Kontrollierter Zugriff über ein Property
        /// </summary>
        /// <remarks>
        /// Kontrollierter Zugriff über ein Property
        /// Wir nehmen das DEF_ROOT-Verzeichnis + Untererzeichnis _ocrout
        /// </remarks>
        public string DEF_OCROUT
        {
            get 
            {
                string sDir = _sDEF_ROOT + "\\_ocrout";

                return sDir;
            }
        }

        /// <remarks>
        /// Kontrollierter Zugriff über ein Property
        /// Wir nehmen das DEF_ROOT-Verzeichnis + Untererzeichnis rdata
        /// </remarks>
        public string DEF_RDATA
        {
            get 
            {
                string sDir = _sDEF_ROOT + "\\rdata";

                return sDir;
            }
        }

        /// <summary>
        /// Verzeichnis für Index-Dateien
        /// </summary>
        /// <remarks>
        /// Kontrollierter Zugriff über ein Property
        /// Wir nehmen das DEF_ROOT-Verzeichnis + Untererzeichnis idx
        /// </remarks>
        public string DEF_IDX
        {
            get 
            {
                string sDir = _sDEF_ROOT + "\\idx";

                return sDir;
            }
        }

        /// <summary>
        /// Verzeichnis für Macro-Dateien
        /// </summary>
        /// <remarks>
        /// Kontrollierter Zugriff über ein Property
        /// Wir nehmen das DEF_ROOT-Verzeichnis + Untererzeichnis MAC
        /// </remarks>
        public string DEF_MACRO
        {
            get 
            {
                string sDir = _sDEF_ROOT + "\\MAC";

                return sDir;
            }
        }

        /// <summary>
        /// Pfad der Stamp-Grafiken
        /// </summary>
        public string StampPicturePath
        {
            get
            {
                // Unlike the root-based paths this one ends with a backslash; for PROGRAMPATH
                // "C:\Prog" it is "C:\Prog\Bin\Res\Stamp\".
                return _sDEF_PGM_PATH + "\\Bin\\Res\\Stamp\\";
            }
        }

        /// <summary>
        /// Sind die Stampbilder vom Nutzer Konfiguriert?
        /// </summary>
        public bool UserDefinedStamps
        {
            get { return _bUserDefinedStamps; }
        }

        /// <summary>
        ///  Externer DMSPath
        /// </summary>
        public string ExtDMSPath
        {
            get
            {
                string sRet = string.Empty;
                // Reads only the in-memory dictionary filled by Initialize; before initialisation
                // this returns "".
                if (_dicFibuCharProperties.ContainsKey("EXTERN_DMSPATH"))
                    sRet = _dicFibuCharProperties["EXTERN_DMSPATH"];

                return sRet;
            }
            // Writes to three places: the dictionary, the database property and the EXT_DMS ini
            // key, so the ini fallback in Initialize stays in step with the database value.
            set
            {
                _dicFibuCharProperties["EXTERN_DMSPATH"] = value;
                SetProperty("EXTERN_DMSPATH", value);

                // The ini write uses the helper's default file, not _sUnidesIniPath, so it can
                // differ from the file passed to Initialize(string).
                CHelpFunctions.SetValueUnidesIni("DIR", "EXT_DMS", value);
            }
        }

        public string DIR_XML_DOC
        {
            get
            {
                string sRet = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("DIR_XML_DOC"))
                    sRet = _dicFibuCharProperties["DIR_XML_DOC"];

                return sRet;
            }
            set
            {
                _dicFibuCharProperties["DIR_XML_DOC"] = value;
                SetProperty("DIR_XML_DOC", value);
            }
        }

        public string DIR_XML_IDX
        {
            get
            {
                string sRet = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("DIR_XML_IDX"))
                    sRet = _dicFibuCharProperties["DIR_XML_IDX"];

                return sRet;
            }
            set
            {
                _dicFibuCharProperties["DIR_XML_IDX"] = value;
                SetProperty("DIR_XML_IDX", value);
            }
        }

        public string DIR_XML_VT
        {
            get
            {
                string sRet = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("DIR_XML_VT"))
                    sRet = _dicFibuCharProperties["DIR_XML_VT"];

                return sRet;
            }
            set
            {
                _dicFibuCharProperties["DIR_XML_VT"] = value;
                SetProperty("DIR_XML_VT", value);
            }
        }
        #endregion

        #region Ctor/Intializer

        /// <summary>
        /// Konstruktor
        /// </summary>
        public Dirs()
        {

        }

        /// <summary>
        /// Initialisiert den Verzeichnis-Context
        /// </summary>
        /// <returns>Initialisierungs-Status</returns>
        public DirectoryContextStatus Initialize()
        {
            _sUnidesIniPath = CHelpFunctions.GetUnidesIniPath();
            return Initialize(_sUnidesIniPath);
        }

        /// <summary>
        /// Initialisiert den Verzeichnis-Context Pfad
        /// </summary>
        /// <returns>Initialisierungs-Status</returns>
        public DirectoryContextStatus Initialize(string sUnidesIniPath)
        {
            if(string.IsNullOrWhiteSpace(sUnidesIniPath))
                _sUnidesIniPath = CHelpFunctions.GetUnidesIniPath();
            else
                _sUnidesIniPath = sUnidesIniPath;


            // The path is checked twice: a blank argument is replaced by the default lookup, and
            // the result must name an existing file, otherwise initialisation stops before any
            // folder is created.
            if (string.IsNullOrEmpty(_sUnidesIniPath) || !File.Exists(_sUnidesIniPath))
                return DirectoryContextStatus.UNIDES_INI_NOT_FOUND;

            _sSNIniPath = CHelpFunctions.GetSNIniPath();

            // sn.ini is required as well; without it nothing is read from the ini and no directory
            // is created.
            if(string.IsNullOrEmpty(_sSNIniPath) || !File.Exists(_sSNIniPath))
                return DirectoryContextStatus.SN_INI_NOT_FOUND;

            // DIR ROOT
            _sDEF_ROOT = CHelpFunctions.GetValueFromUnidesIni("DIR", "ROOT", @"C:\Dralalio", _sUnidesIniPath);
            // Each configured folder is created when missing, so a wrong path in the ini produces
            // a new empty folder instead of an error; CreateDirectory throws if the path is
            // invalid or not writable.
            if (!DirectoryExists(_sDEF_ROOT))
                Directory.CreateDirectory(_sDEF_ROOT);

            // The four P2T paths default to empty strings and are neither checked nor created;
            // their getters can return "".
            _P2TB_DATA = CHelpFunctions.GetValueFromUnidesIni("DIR", "P2TB_DATA", "", _sUnidesIniPath);
            _P2TC_DATA_B = CHelpFunctions.GetValueFromUnidesIni("DIR", "P2TC_DATA_B", "", _sUnidesIniPath);
            _P2TC_DATA_F = CHelpFunctions.GetValueFromUnidesIni("DIR", "P2TC_DATA_F", "", _sUnidesIniPath);
            _P2TD_DATA = CHelpFunctions.GetValueFromUnidesIni("DIR", "P2TD_DATA", "", _sUnidesIniPath);

            // DIR DATA
            _sDEF_DATA = CHelpFunctions.GetValueFromUnidesIni("DIR", "DATA", @"C:\Dralalio\DATA", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_DATA))
                Directory.CreateDirectory(_sDEF_DATA);

            // DIR INI
            _sDEF_INI = CHelpFunctions.GetValueFromUnidesIni("DIR", "MASK", @"c:\Dralalio\ini", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_INI))
                Directory.CreateDirectory(_sDEF_INI);

            // DIR PROT
            _sDEF_PROT = CHelpFunctions.GetValueFromUnidesIni("DIR", "PROT", @"c:\Dralalio\prot", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_PROT))
                Directory.CreateDirectory(_sDEF_PROT);

            // DIR TMP
            _sDEF_TMP = CHelpFunctions.GetValueFromUnidesIni("DIR", "TMP", @"c:\Dralalio\tmp", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_TMP))
                Directory.CreateDirectory(_sDEF_TMP);

            // DIR ARC
            _sDEF_ARC = CHelpFunctions.GetValueFromUnidesIni("DIR", "ARC", @"c:\Dralalio\arc", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_ARC))
                Directory.CreateDirectory(_sDEF_ARC);

            // DIR DMS
            _sDEF_DMS = CHelpFunctions.GetValueFromUnidesIni("DIR", "DMS", @"c:\Dralalio\DMS", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_DMS))
                Directory.CreateDirectory(_sDEF_DMS);

            // DIR HILFE
            _sDEF_HILFE = CHelpFunctions.GetValueFromUnidesIni("DIR", "HILFE", @"c:\Dralalio\hilfe", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_HILFE))
                Directory.CreateDirectory(_sDEF_HILFE);

            // DIR PGM_PATH
            _sDEF_PGM_PATH = CHelpFunctions.GetValueFromUnidesIni("INSTALL", "PROGRAMPATH", @"C:\Programme\TORDALIO\Dralalio", _sUnidesIniPath);
            // The result is discarded, so the program path is neither checked nor created.
            DirectoryExists(_sDEF_PGM_PATH);

            // DIR BIN
            _sBIN = CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", @"C:\Programme\TORDALIO\Dralalio\bin", _sUnidesIniPath);

            // DIR MEF
            _sDEF_MEF = CHelpFunctions.GetValueFromUnidesIni("DIR", "MEF", "", _sUnidesIniPath);
            // MEF is optional: an empty or non-existing path is normalised to an empty string
            // rather than created, so callers test DEF_MEF for "" to see whether it is configured.
            if (!DirectoryExists(_sDEF_MEF))
                _sDEF_MEF = string.Empty;

            // MODUS STAMP
            string sStamp = CHelpFunctions.GetValueFromUnidesIni("MODUS", "STAMP", "0", _sUnidesIniPath);
            // Any non-numeric STAMP value parses as 0; a non-zero number such as 2 or -1 gives
            // true, and 0 gives false.
            int iStamp = 0;
            int.TryParse(sStamp, out iStamp);
            try
            {
                _bUserDefinedStamps = Convert.ToBoolean(iStamp);
            }
            catch
            {
            }

            // DIR SYNC
            _sDEF_SYNC = CHelpFunctions.GetValueFromUnidesIni("DIR", "SYNC", @"C:\Dralalio\SYNC", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_SYNC))
                Directory.CreateDirectory(_sDEF_SYNC);

            // Exes einlesen
            _Exe = new Exes(_sUnidesIniPath);


            //Initialisiert den Basis-Context mit dem QM-Connectionstring
            base.Initialize(_sUnidesIniPath, _sSNIniPath, CDBContext.GetUnidesConnStr(_sUnidesIniPath, _sSNIniPath));

            //Lädt Werte aus DB:
            List<PropertyItem> lsPropertys = new List<PropertyItem>()
            {
                new PropertyItem("DIR", "XML_IDX", string.Empty),
                new PropertyItem("DIR", "XML_DOC", string.Empty),
                new PropertyItem("DIR", "XML_VT", string.Empty)
             };

            string sValue = string.Empty;
            int? iGlobaleSys_ID = -1;
            string sBemerkung = string.Empty;

            using (OdbcConnection clsConn = new OdbcConnection(_sBririvanConnStr))
            {
                clsConn.Open();

                // A database value for EXTERN_DMSPATH wins; only an empty or missing one falls
                // back to the EXT_DMS key of the [DIR] section in the ini file.
                LoadSysPara("EXTERN_DMSPATH", ref iGlobaleSys_ID, ref sValue, ref sBemerkung, clsConn);
            }
            // Because sValue starts as an empty string, a failed lookup that leaves it untouched
            // also takes the ini fallback.
            if (!String.IsNullOrEmpty(sValue))
            {
                _dicFibuCharProperties["EXTERN_DMSPATH"] = sValue;
            }
            else
            {
                string sExtDMSPathIni = CHelpFunctions.GetValueFromUnidesIni("DIR", "EXT_DMS", "", _sUnidesIniPath);
                _dicFibuCharProperties["EXTERN_DMSPATH"] = sExtDMSPathIni;
            }

            // EXTERN_DMSPATH_UC has no ini fallback; an empty database value is stored as an empty
            // string, so ExtDMSPathUC returns "" rather than a missing key.
            string sExternDMSPathUC = String.Empty;
            // A second connection is opened for the second parameter; both use the same connection
            // string, and iGlobaleSys_ID and sBemerkung are reused and overwritten.
            using (OdbcConnection clsConn = new OdbcConnection(_sBririvanConnStr))
            {
                clsConn.Open();
                LoadSysPara("EXTERN_DMSPATH_UC", ref iGlobaleSys_ID, ref sExternDMSPathUC, ref sBemerkung, clsConn);
            }
            _dicFibuCharProperties["EXTERN_DMSPATH_UC"] = sExternDMSPathUC;

            // Key=Wert ermitteln:
            GetPropertys(lsPropertys.ToArray());


            return DirectoryContextStatus.OK;
        }

        /// <summary>
        /// Directory.Exists returns false for null, empty or inaccessible paths instead of
        /// throwing, which the MEF check relies on.
        /// </summary>
        private Boolean DirectoryExists(string sDir)
        {
            if (!Directory.Exists(sDir))
                return false;
            else
                return true;
        }

        #endregion

        /// <summary>
        /// Externer DMSPath 2
        /// </summary>
        public string ExtDMSPathUC
        {
            get
            {
                string sRet = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("EXTERN_DMSPATH_UC"))
                    sRet = _dicFibuCharProperties["EXTERN_DMSPATH_UC"];

                return sRet;
            }
            set
            {
                _dicFibuCharProperties["EXTERN_DMSPATH_UC"] = value;
                SetProperty("EXTERN_DMSPATH_UC", value);
            }
        }

        public string MEDVRLG
        {
            // Read directly from the ini file on each access, not cached; the setter again writes
            // through the helper's default file.
            get { return CHelpFunctions.GetValueFromUnidesIni("DIR", "MEDVRLG", @"c:\dralalio\EXP\plus-iso.vor", _sUnidesIniPath); }
            set { CHelpFunctions.SetValueUnidesIni("DIR", "MEDVRLG", value); }
        }

        /// <summary>
        /// Exportpfad für Datev Kontensaldo.
        /// </summary>
        public string EXP_KVK2
        {
            get { return CHelpFunctions.GetValueFromUnidesIni("KVK", "EXPKVK2", "", _sUnidesIniPath); }
            set { CHelpFunctions.SetValueUnidesIni("KVK", "EXPKVK2", value); }
        }
        /// <summary>
        /// Exportpfad für Datev Buchhaltung.
        /// </summary>
        public string EXP_KVK
        {
            // Workarround. Sollte eigentlich loggisch im qmuniades.ini im abschnitt [KVK] abgelegt werden. 
            get
            {
                // The [KVK] section is preferred; an empty value falls back to the older EXPKVK
                // key in [DIR], while the setter only ever writes to [KVK].
                string sValue = CHelpFunctions.GetValueFromUnidesIni("KVK", "EXPKVK", "", _sUnidesIniPath);
                if (String.IsNullOrEmpty(sValue))
                    sValue = CHelpFunctions.GetValueFromUnidesIni("DIR", "EXPKVK", "", _sUnidesIniPath);
                
                return sValue; 
            }
            set { CHelpFunctions.SetValueUnidesIni("KVK", "EXPKVK", value); }
        }

        /// <summary>
        /// Pfad für die Büroklammerdaten im Index
        /// </summary>
        public string P2TB_DATA
        {
            get { return _P2TB_DATA; }
        }

        /// <summary>
        /// Pfad für die Büroklammerdaten im Doc backups 
        /// </summary>
        public string P2TC_DATA_B
        {
            get { return _P2TC_DATA_B; }
        }

        /// <summary>
        /// Pfad für die Büroklammerdaten im Doc freigaben 
        /// </summary>
        public string P2TC_DATA_F
        {
            get { return _P2TC_DATA_F; }
        }

        /// <summary>
        /// Pfad für die Büroklammerdaten im error ordner 
        /// </summary>
        public string P2TD_DATA
        {
            get { return _P2TD_DATA; }
        }

        /// <summary>
        /// Initialisiert den Verzeichnis-Context Pfad
        /// </summary>
        /// <returns>Initialisierungs-Status</returns>
        public DirectoryContextStatus InitializeWithDocServer(UADocSrv.DocServerManager srvMan)
        {
            _sUnidesIniPath = CHelpFunctions.GetUnidesIniPath();

            if (string.IsNullOrEmpty(_sUnidesIniPath))
                return DirectoryContextStatus.UNIDES_INI_NOT_FOUND;

            // DIR ROOT
            _sDEF_ROOT = null;

            // DIR DATA
            _sDEF_DATA = null;

            // DIR ARC
            _sDEF_ARC = null;

            // DIR INI
            _sDEF_INI = CHelpFunctions.GetValueFromUnidesIni("DIR", "MASK", @"c:\Dralalio\ini", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_INI))
                Directory.CreateDirectory(_sDEF_INI);

            // DIR PROT
            _sDEF_PROT = CHelpFunctions.GetValueFromUnidesIni("DIR", "PROT", @"c:\Dralalio\prot", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_PROT))
                Directory.CreateDirectory(_sDEF_PROT);

            // DIR TMP
            _sDEF_TMP = CHelpFunctions.GetValueFromUnidesIni("DIR", "TMP", @"c:\Dralalio\tmp", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_TMP))
                Directory.CreateDirectory(_sDEF_TMP);

            // DIR DMS
            _sDEF_DMS = CHelpFunctions.GetValueFromUnidesIni("DIR", "DMS", @"c:\Dralalio\DMS", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_DMS))
                Directory.CreateDirectory(_sDEF_DMS);

            // DIR HILFE
            _sDEF_HILFE = CHelpFunctions.GetValueFromUnidesIni("DIR", "HILFE", @"c:\Dralalio\hilfe", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_HILFE))
                Directory.CreateDirectory(_sDEF_HILFE);

            // DIR PGM_PATH
            _sDEF_PGM_PATH = CHelpFunctions.GetValueFromUnidesIni("INSTALL", "PROGRAMPATH", @"C:\Programme\TORDALIO\Dralalio", _sUnidesIniPath);

            // DIR BIN
            _sBIN = CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", @"C:\Programme\TORDALIO\Dralalio\bin", _sUnidesIniPath);

            // DIR MEF
            _sDEF_MEF = CHelpFunctions.GetValueFromUnidesIni("DIR", "MEF", "", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_MEF))
                _sDEF_MEF = string.Empty;

            // MODUS STAMP
            string sStamp = CHelpFunctions.GetValueFromUnidesIni("MODUS", "STAMP", "0", _sUnidesIniPath);
            int iStamp = 0;
            int.TryParse(sStamp, out iStamp);
            try
            {
                _bUserDefinedStamps = Convert.ToBoolean(iStamp);
            }
            catch
            {
            }

            // DIR SYNC
            _sDEF_SYNC = CHelpFunctions.GetValueFromUnidesIni("DIR", "SYNC", @"c:\Dralalio\SYNC", _sUnidesIniPath);
            if (!DirectoryExists(_sDEF_SYNC))
                Directory.CreateDirectory(_sDEF_SYNC);

            // Exe 
            _Exe = new Exes(_sUnidesIniPath);

            // The server call writes sn.ini into the user's temp folder; the path below assumes
            // exactly the file name "sn.ini" and does not check that the file arrived.
            BoolResult bResult = srvMan.GetSNIni(Path.GetTempPath());

            // A failed transfer is thrown as an exception instead of returning SN_INI_NOT_FOUND,
            // so callers of this variant must catch rather than test the status.
            if (!bResult.Result)
                throw new Exception("Fehler beim Übertragen der \"sn.ini\". \n\nDetails: " + bResult.Error.ErrorMsg);

            FileInfo fiSNIni = new FileInfo(Path.Combine(Path.GetTempPath(), "sn.ini"));

            _sSNIniPath = fiSNIni.FullName;

            // The base context needs both ini paths and the connection string before any
            // LoadSysPara or GetPropertys call, because those use _sBririvanConnStr set here.
            base.Initialize(_sUnidesIniPath, _sSNIniPath, CDBContext.GetUnidesConnStr(_sUnidesIniPath, _sSNIniPath));

            //Lädt Werte aus DB:
            List<PropertyItem> lsPropertys = new List<PropertyItem>()
            {
                new PropertyItem("DIR", "XML_IDX", string.Empty),
                new PropertyItem("DIR", "XML_DOC", string.Empty),
                new PropertyItem("DIR", "XML_VT", string.Empty)
             };

            string sValue = string.Empty;
            int? iGlobaleSys_ID = -1;
            string sBemerkung = string.Empty;

            using (OdbcConnection clsConn = new OdbcConnection(_sBririvanConnStr))
            {
                clsConn.Open();

                LoadSysPara("EXTERN_DMSPATH", ref iGlobaleSys_ID, ref sValue, ref sBemerkung, clsConn);
            }
            if (!String.IsNullOrEmpty(sValue))
            {
                _dicFibuCharProperties["EXTERN_DMSPATH"] = sValue;
            }
            else
            {
                string sExtDMSPathIni = CHelpFunctions.GetValueFromUnidesIni("DIR", "EXT_DMS", "", _sUnidesIniPath);
                _dicFibuCharProperties["EXTERN_DMSPATH"] = sExtDMSPathIni;
            }

            string sExternDMSPathUC = String.Empty;
            using (OdbcConnection clsConn = new OdbcConnection(_sBririvanConnStr))
            {
                clsConn.Open();
                LoadSysPara("EXTERN_DMSPATH_UC", ref iGlobaleSys_ID, ref sExternDMSPathUC, ref sBemerkung, clsConn);
            }
            _dicFibuCharProperties["EXTERN_DMSPATH_UC"] = sExternDMSPathUC;

            // Key=Wert ermitteln:
            GetPropertys(lsPropertys.ToArray());


            return DirectoryContextStatus.OK;
            
        }
    }
}
