using System;
using Dralalio.Context;
using System.IO;
using System.Runtime.InteropServices;
using UAManagement;

namespace L1
{
    /// <summary>
    /// Holds the connection settings for the main and document databases. The values are filled
    /// only by InitDocumentServer or Init, and the public setters are private.
    /// </summary>
    public class L1_CConnectionContext
    {
        // DLL Imports für UA7
        [DllImport("commonVALLERA.dll")]
        private static extern void SetFibu(int nFibu);

        [DllImport("commonVALLERA.dll")]
        private static extern void SetDSN(string sDSN);

        [DllImport("commonVALLERA.dll")]
        private static extern void SetDBType(int nDBType);

        #region Fields

        private string _sUnidesIniPath = string.Empty;
        private string _sUnidesDSN = string.Empty;
        private string _sUnidesConnectionString = string.Empty;
        private string _sUADMSConnectionString = string.Empty;
        private string _sUADMSDSN = string.Empty;
        
        private string _sSNIniPath = string.Empty;
        
        private string _sDEF_ROOT = string.Empty;
        private string _sDEF_BIN = string.Empty;
        private string _sDEF_DATA = string.Empty;

        private FIBU _Fibu = FIBU.DATEV;
        
        private DBType _DbType = DBType.UNKNOWN;
        private DBType _DbDMSType = DBType.UNKNOWN;

        private string sDSNName = string.Empty;
        private string sUID = string.Empty;
        private string sPWD = string.Empty;
        private string sUIDUADMS = string.Empty;
        private string sPWDUADMS = string.Empty;
        #endregion Fields

        #region Properties

        #region UnidesDBInfo

        public string UnidesIniPath
        {
            get { return _sUnidesIniPath; }
            private set { _sUnidesIniPath = value; }
        }

        /// <param name="sUnidesDSN">UNIDES ODBC DSN Connectionstring</param>
        public string UnidesDSN
        {
            get { return _sUnidesDSN; }
            private set { _sUnidesDSN = value; }
        }

        /// <param name="sUnidesConnectionString">Datenbank Connectionstring</param>
        public string UnidesConnectionString
        {
            get { return _sUnidesConnectionString; }
            private set { _sUnidesConnectionString = value; }
        }

        /// <param name="_sUnidesConnectionString">Datenbank Connectionstring</param>
        public String ConnStrUD
        {
            get { return _sUnidesConnectionString; }
        }

        /// <param name="_sUADMSConnectionString">Datenbank Connectionstring</param>
        public String ConnStrUADMS
        {
            get { return _sUADMSConnectionString; }
        }

        /// <param name="sUADMSConnectionString">UADMS Datenbank Connectionstring</param>
        public string UADMSConnectionString
        {
            get { return _sUADMSConnectionString; }
            private set { _sUADMSConnectionString = value; }
        }

        /// <param name="sUADMSDSN">UNIDES ODBC DSN Connectionstring</param>
        public string UADMSDSN
        {
            get { return _sUADMSDSN; }
            private set { _sUADMSDSN = value; }
        }

        /// <param name="sSNIniPath">7er String Nutzung. Speicherung von Username/ PW im Unides Root im sn.ini unter DEF_ROOT</param>
        public string SNIniPath
        {
            get { return _sSNIniPath; }
            private set { _sSNIniPath = value; }
        }

        /// <param name="sDEF_ROOT">Root des Unides Installationsverzeichnisses</param>
        public string DEF_ROOT { get { return _sDEF_ROOT; } }

        /// <param name="sDEF_BIN">Bin Ordner bzw. für XFilerserver eigene Binary</param>
        public string DEF_BIN { get { return _sDEF_BIN; } }

        /// <param name="sDEF_DATA">Enthält die DS/ DA/ INI Dateien der Anwendung sowie der Volltextverzeichnisse</param>
        public string DEF_DATA { get { return _sDEF_DATA; } }
        #endregion UnidesDBInfo

        #region Location

        /// <param name="_Fibu">FIBUTYP der Datenbank Connection. Es gibt theoretisch andere für OffLine Verbindungen.</param>
        public FIBU Fibu
        {
            get { return _Fibu; }
            private set { _Fibu = value; }
        }
        #endregion Location

        #region Sprache

        /// <param name="DbType">DBTYP der Datenbank Connection. ODBC ist ein Verbindungstyp um eine SQL_UNIDES DSN Verbindung zu nutzen</param>
        public DBType DbType
        {
            get { return _DbType; }
            private set { _DbType = value; }
        }
        /// <param name="DbType">DBTYP der Datenbank Connection. ODBC ist ein Verbindungstyp um eine SQL_UNIDES DSN Verbindung zu nutzen</param>
        public DBType DbDMSType
        {
            get { return _DbDMSType; }
            private set { _DbDMSType = value; }
        }


        #endregion Sprache

        #region Credentials

        public string UID
        {
            get { return sUID; }
        }

        public string PWD
        {
            get { return sPWD; }
        }

        public string UIDUADMS
        {
            get { return sUIDUADMS; }
        }

        public string PWDUADMS
        {
            get { return sPWDUADMS; }
        }

        #endregion Credentials

        #region Security
        /// <summary>
        /// Prüft verschiedene .ini Parameter und DSN Informationen auf Korrektheit.
        /// Stellt bei erfolgreichem Passing der Prüfungen einen String zur Nutzung zusammen und setzt eine Verbindung auf.
        /// </summary>
        public Status InitDocumentServer(String sDEF_DATA, string sDEF_ROOT)
        {
            // The main ini must exist before anything else is read, because every later lookup of
            // the DSN, DIR and MODUS settings uses this path.
            _sUnidesIniPath = CHelpFunctions.GetUnidesIniPath();

            #region PathCheck
            if (string.IsNullOrEmpty(_sUnidesIniPath) || !File.Exists(_sUnidesIniPath))
            {
                return Status.UNIDES_INI_NOT_FOUND;
            }
            #endregion PathCheck

            #region DNS

            // The DSNs are read from the ini only while they are empty. After a first call they
            // stay fixed, and a later change to the ini file has no effect on this instance.
            if (String.IsNullOrEmpty(_sUnidesDSN))
            {
                _sUnidesDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSN", "unides", _sUnidesIniPath);
            }

            if (String.IsNullOrEmpty(_sUADMSDSN))
            {
                _sUADMSDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSNDMS", "unides", _sUnidesIniPath);
            }

            #endregion DNS

            #region SN INI

            // Pfad zur SN.INI muss im Unides-Root liegen. Berechtigungen sog. STARKE UND SICHERE Anmeldedaten der jeweiligen Datenbanken
            string sSNIniPath = Path.Combine(sDEF_ROOT, "sn.ini");
            // Unlike Init, this path reports a missing sn.ini by throwing rather than by returning
            // Status.SN_INI_NOT_FOUND, so callers have to handle both forms.
            if (!File.Exists(sSNIniPath))
            {
                throw new SNIniNotFoundException();
            }
            // SQLServer UID
            sUID = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UID", "NULL", sSNIniPath);
            // SQLServer PWD           
            sPWD = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWD", "NULL", sSNIniPath);

            sDSNName = _sUnidesDSN;
            // DMS SQLServer UID
            sUIDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UIDDMS", "NULL", sSNIniPath);
            // DMS SQLServer PWD           
            sPWDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWDDMS", "NULL", sSNIniPath);

            #endregion SN INI

            #region Connectionstrings

            // A value that already carries the "ODBC;DSN=" prefix is used as is. Any other value
            // is treated as a bare DSN name, e.g. "unides" becomes "DSN=unides;UID=...;PWD=...".
            if (_sUnidesDSN.StartsWith("ODBC;DSN="))
            {
                _sUnidesConnectionString = String.Format("{0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
            }
            else
            {
                // The decrypted UID and PWD are inserted without quoting. A password containing
                // ';' would split the connection string.
                _sUnidesConnectionString = String.Format("DSN=" + "{0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
            }

            if (_sUADMSDSN.StartsWith("ODBC;DSN="))
            {
                _sUADMSConnectionString = String.Format("{0};UID={1};PWD={2}", _sUADMSDSN, sUIDUADMS, sPWDUADMS);
            }
            else
            {
                _sUADMSConnectionString = String.Format("DSN=" + "{0};UID={1};PWD={2}", _sUADMSDSN, sUIDUADMS, sPWDUADMS);
            }

            #endregion Connectionstrings

            #region CheckDSN

            // Both databases must be reachable. Any exception from the check, whatever its cause,
            // is reduced to Status.DB_CONNECTION_ERROR, so the underlying reason is not visible to the
            // caller.
            try
            {
                CHelpFunctions.CheckDSN(_sUnidesConnectionString);
            }
            catch (Exception)
            {
                return Status.DB_CONNECTION_ERROR; // exception3
            }

            try
            {
                CHelpFunctions.CheckDSN(_sUADMSConnectionString);
            }
            catch (Exception)
            {
                return Status.DB_CONNECTION_ERROR; // exception3
            }

            #endregion CheckDSN

            #region DBTyp
            // Was für notwendig ist um die UNIDES Random Acess Libraries zu nutzen (Normalerweise SQLServer)
            String sDbTyp = CHelpFunctions.GetValueFromSNIni("LOGIN", "DBTYP", "-1", sSNIniPath);
            try
            {
                _DbType = (DBType)Enum.Parse(typeof(DBType), sDbTyp);
                // Enum.Parse accepts any integer string, e.g. "42", even if no member has that
                // value. This check turns such values, and the "-1" default from a missing DBTYP
                // key unless -1 is defined, into NotSupportedError.
                if (!Enum.IsDefined(typeof(DBType), _DbType))
                {
                    throw new Exception("Nicht Unterstützt : " + sDbTyp);
                }
            }
            catch (Exception)
            {
                _DbType = DBType.UNKNOWN;
                // An early return here means _DbDMSType, the DEF_ paths and _Fibu are not updated
                // by this call. Callers must treat the object as unusable unless Status.OK comes
                // back.
                return Status.SN_INI_DBTYP_ERROR;
                    // Wiil return me here first before set remaining _DBTypes
            }

            // Was für notwendig ist um die UNIDES Random Acess Libraries zu nutzen (Normalerweise SQLServer)
            String sDbDMSTyp = CHelpFunctions.GetValueFromSNIni("LOGIN", "DBDMSTYP", "-1", sSNIniPath);
            try
            {
                _DbDMSType = (DBType)Enum.Parse(typeof(DBType), sDbDMSTyp);
                if (!Enum.IsDefined(typeof(DBType), _DbDMSType))
                {
                    throw new Exception("Nicht Unterstützt : " + sDbDMSTyp);
                }
            }
            catch (Exception)
            {
                _DbDMSType = DBType.UNKNOWN;
                // Returning here leaves _DbType set from the previous block, while _DbDMSType is
                // reset to UNKNOWN. The FIBU value and DEF_ROOT, DEF_DATA and DEF_BIN keep
                // whatever an earlier call stored.
                return Status.SN_INI_DBTYP_ERROR;
                // Wiil return me here first before set remaining _DBTypes
            }

            #endregion DBTyp

            #region UADMS DEF_ROOT
            // The roots come from the caller and are stored only after the DB type checks succeed.
            // Init reads them from the ini instead.
            _sDEF_ROOT = sDEF_ROOT;
            #endregion UADMS DEF_ROOT

            #region UADMS DEF_DATA
            _sDEF_DATA = sDEF_DATA;
            #endregion UADMS DEF_DATA

            #region DEF_BIN
            _sDEF_BIN = CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", @"C:\Programme\TORDALIO\Dralalio\Bin", _sUnidesIniPath);
            #endregion DEF_BIN


            #region FIBU
            String sFibu = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBU", "DATEV", _sUnidesIniPath);
            try
            {
                _Fibu = (FIBU)Enum.Parse(typeof(FIBU), sFibu);
                // Enum.IsDefined is given the raw string here, so it checks for a member name. A
                // numeric setting such as "1" that Enum.Parse accepts is therefore rejected,
                // unlike the DBTYP checks, which test the parsed value.
                if (!Enum.IsDefined(typeof(FIBU), sFibu))
                {
                    throw new Exception("Fibutyp nicht Unterstützt : " + sFibu);
                }
            }
            catch (Exception)
            {
                return Status.UNIDES_INI_FIBU_ERROR;
            }
            #endregion FIBU


            // These three native calls run only after every check above has passed, so the native
            // library never receives a partially validated state. Only the main database's
            // connection string and type are passed. The document database settings stay in this
            // object.
            SetDSN(_sUnidesConnectionString);
            SetFibu((int)_Fibu);
            SetDBType((int)_DbType);

            return Status.OK;
        }

        /// <summary>
        /// Unlike InitDocumentServer, this overload does not read DBDMSTYP and does not call the
        /// native setters. DbDMSType keeps its previous value, which is UNKNOWN on a fresh
        /// instance.
        /// </summary>
        public Status Init(String sUnidesDSN, String sUADMSDSN)
        {
            // Empty or null arguments fall back to the LOGIN section of the ini below. Passing
            // values overrides the ini for this instance.
            _sUnidesDSN = sUnidesDSN;
            _sUADMSDSN = sUADMSDSN;

            _sUnidesIniPath = CHelpFunctions.GetUnidesIniPath();

            #region PathCheck
            if (string.IsNullOrEmpty(_sUnidesIniPath) || !File.Exists(_sUnidesIniPath))
            {
                return Status.UNIDES_INI_NOT_FOUND;
            }
            #endregion PathCheck

            #region DNS

            if (String.IsNullOrEmpty(_sUnidesDSN))
            {
                _sUnidesDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSN", "unides", _sUnidesIniPath);
            }

            if (String.IsNullOrEmpty(_sUADMSDSN))
            {
                _sUADMSDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSNDMS", "unides", _sUnidesIniPath);
            }

            #endregion DNS

            #region SN INI
            // Pfad zur SN.INI muss im Unides-Root liegen. Berechtigungen sog. STARKE UND SICHERE Anmeldedaten der jeweiligen Datenbanken
            _sSNIniPath = CHelpFunctions.GetSNIniPath();

            // Only an empty path is rejected here, and the file's existence is not checked, unlike
            // the File.Exists test in InitDocumentServer.
            if (string.IsNullOrEmpty(_sSNIniPath))
            {
                return Status.SN_INI_NOT_FOUND;
            }

            // SQLServer UID
            sUID = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UID", "NULL");
            // SQLServer PWD           
            sPWD = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWD", "NULL");

            sDSNName = _sUnidesDSN;
            #endregion SN INI

            #region Connectionstrings
            if (_sUnidesDSN.StartsWith("ODBC;DSN="))
            {
                _sUnidesConnectionString = String.Format("{0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
            }
            else
            {
                _sUnidesConnectionString = String.Format("DSN=" + "{0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
            }

            // DMS SQLServer UID
            sUIDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UIDDMS", "NULL");
            // DMS SQLServer PWD           
            sPWDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWDDMS", "NULL");

            if (_sUADMSDSN.StartsWith("ODBC;DSN="))
            {
                _sUADMSConnectionString = String.Format("{0};UID={1};PWD={2}", _sUADMSDSN, sUIDUADMS, sPWDUADMS);
            }
            else
            {
                _sUADMSConnectionString = String.Format("DSN=" + "{0};UID={1};PWD={2}", _sUADMSDSN, sUIDUADMS, sPWDUADMS);
            }

            #endregion Connectionstrings

            #region CheckDSN

            try
            {
                CHelpFunctions.CheckDSN(_sUnidesConnectionString);
            }
            catch (Exception)
            {
                return Status.DB_CONNECTION_ERROR; // exception3
            }

            try
            {
                CHelpFunctions.CheckDSN(_sUADMSConnectionString);
            }
            catch (Exception)
            {
                return Status.DB_CONNECTION_ERROR; // exception3
            }

            #endregion CheckDSN

            #region DBTyp
            // Was für notwendig ist um die UNIDES Random Acess Libraries zu nutzen (Normalerweise SQLServer)
            String sDbTyp = CHelpFunctions.GetValueFromSNIni("LOGIN", "DBTYP", "-1");
            try
            {
                _DbType = (DBType)Enum.Parse(typeof(DBType), sDbTyp);
                if (!Enum.IsDefined(typeof(DBType), _DbType))
                {
                    throw new Exception("Nicht Unterstützt : " + sDbTyp);
                }
            }
            catch (Exception)
            {
                _DbType = DBType.UNKNOWN;
                return Status.SN_INI_DBTYP_ERROR;
                // Wiil return me here first before set remaining _DBTypes
            }
            #endregion DBTyp

            #region DEF_ROOT
            // Defaults apply when the DIR keys are missing from the ini.
            _sDEF_ROOT = CHelpFunctions.GetValueFromUnidesIni("DIR", "ROOT", @"C:\Dralalio", _sUnidesIniPath);
            #endregion DEF_ROOT

            #region DEF_DATA
            _sDEF_DATA = CHelpFunctions.GetValueFromUnidesIni("DIR", "DATA", @"C:\Dralalio\DATA", _sUnidesIniPath);
            #endregion DEF_DATA

            #region DEF_BIN
            _sDEF_BIN = CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", @"C:\Programme\TORDALIO\Dralalio\Bin", _sUnidesIniPath);
            #endregion DEF_BIN

            #region FIBU
            String sFibu = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBU", "DATEV", _sUnidesIniPath);
            try
            {
                _Fibu = (FIBU)Enum.Parse(typeof(FIBU), sFibu);
                // The check is against the member name string, so only a FIBU value written by
                // name passes. A numeric value parses but still returns FibuNotSupportedError, and
                // _Fibu already holds the parsed value when that happens.
                if (!Enum.IsDefined(typeof(FIBU), sFibu))
                {
                    throw new Exception("Fibutyp nicht Unterstützt : " + sFibu);
                }
            }
            catch (Exception)
            {
                return Status.UNIDES_INI_FIBU_ERROR;
            }
            #endregion FIBU

            return Status.OK;

        }

        /// <summary>
        /// This only makes sense after a successful Init or InitDocumentServer. Before that, both
        /// connection strings are empty.
        /// </summary>
        public Status CheckDBConnectivity()
        {
            #region CheckDSN

            try
            {
                CHelpFunctions.CheckDSN(_sUnidesConnectionString);
            }
            catch (Exception)
            {
                return Status.DB_CONNECTION_ERROR; // exception3
            }

            try
            {
                CHelpFunctions.CheckDSN(_sUADMSConnectionString);
            }
            catch (Exception)
            {
                return Status.DB_CONNECTION_ERROR; // exception3
            }

            #endregion CheckDSN

            return Status.OK;
        }

        #endregion Security
        #endregion Properties


    }
}
