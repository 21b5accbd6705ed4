/*
 * Resolves the connection settings for two ODBC data sources from two ini files: the Unides one
 * and the UADMS one. It also reads directory paths, the database type and the FIBU mode. Init must
 * run before the properties are read; until then they hold empty strings and the enum defaults.
 * Init works in a fixed order and returns a Status at the first failure, so fields assigned after
 * that point keep their earlier values. Credentials come decrypted from the SN ini, are embedded
 * in both connection strings, and each string is tested through CheckDSN.
 */
using System;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement
{
    /// <summary>
    /// Every setter is private or absent, so the values change only through Init; calling Init
    /// again overwrites each field it reaches before returning.
    /// </summary>
    public class CConnectionContext
    {
        private string _sUnidesIniPath =  string.Empty;
        private string _sUnidesDSN = string.Empty;
        private string _sUnidesConnectionString = string.Empty;
        private string _sUnidesDBUser = string.Empty;

        public string UnidesIniPath
        {
            get { return _sUnidesIniPath; }
            private set { _sUnidesIniPath = value; }
        }

        public string UnidesDSN
        {
            get { return _sUnidesDSN; }
            private set { _sUnidesDSN = value; }
        }

        public string UnidesConnectionString
        {
            get { return _sUnidesConnectionString; }
            private set { _sUnidesConnectionString = value; }
        }

        private string _sUADMSConnectionString = string.Empty;
        private string _sUADMSDSN = string.Empty;

        public string UADMSConnectionString
        {
            get { return _sUADMSConnectionString; }
            private set { _sUADMSConnectionString = value; }
        }

        public string UADMSDSN
        {
            get { return _sUADMSDSN; }
            private set { _sUADMSDSN = value; }
        }

        private string _sSNIniPath = string.Empty;

        public string SNIniPath
        {
            get { return _sSNIniPath; }
            private set { _sSNIniPath = value; }
        }

        private string _sDEF_ROOT = string.Empty;
        private string _sDEF_BIN = string.Empty;
        private string _sDEF_DATA = string.Empty;

        public string DEF_ROOT
        {
            get { return _sDEF_ROOT; }
        }

        public string DEF_BIN
        {
            get { return _sDEF_BIN; }
        }

        public string DEF_DATA
        {
            get { return _sDEF_DATA; }
        }

        private Dralalio.Context.FIBU _Fibu = Dralalio.Context.FIBU.UNKNOW;

        public Dralalio.Context.FIBU Fibu
        {
            get { return _Fibu; }
            private set { _Fibu = value; }
        }

        private Dralalio.Context.DBType _DbType = Dralalio.Context.DBType.NONE;

        public Dralalio.Context.DBType DbType
        {
            get { return _DbType; }
            private set { _DbType = value; }
        }

        private string sDSNName = string.Empty;
        private string sUID = string.Empty;
        private string sPWD = string.Empty;
        private string sUIDUADMS = string.Empty;
        private string sPWDUADMS = string.Empty;

        public string UID
        {
            get
            {
                return sUID;
            }
        }

        public string PWD
        {
            get
            {
                return sPWD;
            }
        }


        public string UIDUADMS
        {
            get
            {
                return sUIDUADMS;
            }
        }

        public string PWDUADMS
        {
            get
            {
                return sPWDUADMS;
            }
        }

        /// <summary>
        /// Returns Status.OK only when every step succeeds. An early return leaves earlier
        /// assignments in place: for example, a missing SN ini returns SN_INI_NOT_FOUND with both
        /// DSNs stored, but the connection strings keep their previous values.
        /// </summary>
        public Status Init(string sUnidesDSN, string sUADMSDSN)
        {
            _sUnidesDSN = sUnidesDSN;
            _sUADMSDSN = sUADMSDSN;

            _sUnidesIniPath = UAManagement.Helpers.CHelpFunctions.GetUnidesIniPath();
            if (string.IsNullOrEmpty(_sUnidesIniPath))
            {
                return Status.UNIDES_INI_NOT_FOUND;
            }

            // An empty argument falls back to the LOGIN section of the Unides ini, with defaults
            // "unides" for both the archive DSN and the DMS DSN.
            if (string.IsNullOrEmpty(_sUnidesDSN))
            {
                _sUnidesDSN = UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSN", "unides");
            }

            if (string.IsNullOrEmpty(_sUADMSDSN))
            {
                _sUADMSDSN = UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSNDMS", "unides");
            }

            _sSNIniPath = UAManagement.Helpers.CHelpFunctions.GetSNIniPath();
            if (string.IsNullOrEmpty(_sSNIniPath))
            {
                return Status.SN_INI_NOT_FOUND;
            }

            // The literal "NULL" is the fallback handed to the helper when the key is absent from
            // the LOGIN section.
            sUID = UAManagement.Helpers.CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UID", "NULL");
            sPWD = UAManagement.Helpers.CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWD", "NULL");

            sDSNName = _sUnidesDSN;

            // If the DSN already starts with "ODBC;DSN=", it is used as given and only the
            // credentials are appended.
            if (_sUnidesDSN.StartsWith("ODBC;DSN="))
            {
                // For example, "ODBC;DSN=arch" with UID u and PWD p becomes
                // "ODBC;DSN=arch;UID=u;PWD=p", while a plain "unides" becomes
                // "DSN=unides;UID=u;PWD=p".
                _sUnidesConnectionString = string.Format("{0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
            }
            else
            {
                _sUnidesConnectionString = string.Format("DSN={0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
            }
            
            sUIDUADMS = UAManagement.Helpers.CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UIDDMS", "NULL");
            sPWDUADMS = UAManagement.Helpers.CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWDDMS", "NULL");

            // Follows the same prefix rule as the Unides string, but uses the UIDDMS and PWDDMS
            // credentials.
            if (_sUADMSDSN.StartsWith("ODBC;DSN="))
            {
                _sUADMSConnectionString = string.Format("{0};UID={1};PWD={2}", _sUADMSDSN, sUIDUADMS, sPWDUADMS);
            }
            else
            {
                _sUADMSConnectionString = string.Format("DSN={0};UID={1};PWD={2}", _sUADMSDSN, sUIDUADMS, sPWDUADMS);
            }

            // Any exception from CheckDSN becomes DB_CONNECTION_ERROR. The Unides source is
            // checked first, so if it fails, the UADMS source is never tested.
            try
            {
                UAManagement.Helpers.CHelpFunctions.CheckDSN(_sUnidesConnectionString);
            }
            catch (Exception)
            {
                return Status.DB_CONNECTION_ERROR;
            }

            try
            {
                UAManagement.Helpers.CHelpFunctions.CheckDSN(_sUADMSConnectionString);
            }
            catch (Exception)
            {
                return Status.DB_CONNECTION_ERROR;
            }

            // Enum.Parse accepts a member name or a numeric string. A number with no matching
            // member parses without error, which is why IsDefined checks the result. The "-1"
            // fallback therefore gives SN_INI_DBTYP_ERROR unless -1 is a defined DBType value.
            string sDBTYP = UAManagement.Helpers.CHelpFunctions.GetValueFromSNIni("LOGIN", "DBTYP", "-1");
            try
            {
                _DbType = (Dralalio.Context.DBType)Enum.Parse(typeof(Dralalio.Context.DBType), sDBTYP);
                if (!Enum.IsDefined(typeof(Dralalio.Context.DBType), _DbType))
                    throw new Exception("Nicht Unterstützt : " + sDBTYP);
            }
            catch (Exception)
            {
                // The type is reset to NONE on failure, so a caller never sees a partly validated
                // database type.
                _DbType = Dralalio.Context.DBType.NONE;
                return Status.SN_INI_DBTYP_ERROR;
            }

            // These defaults apply per key, so an ini that sets only ROOT still gets the default
            // DATA and BIN paths.
            _sDEF_ROOT = UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("DIR", "ROOT", @"C:\Dralalio");
            _sDEF_DATA = UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("DIR", "DATA", @"C:\Dralalio\DATA");
            _sDEF_BIN = UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", @"C:\Programme\TORDALIO\Dralalio\Bin");

            string sFIBU = UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBU", @"DATEV");

            try
            {
                // IsDefined is given the raw string here, so only an exact member name passes; a
                // numeric value such as "2" parses but is rejected. Parse is case-sensitive, so
                // "datev" throws. On failure, _Fibu keeps whatever value it held when the
                // exception occurred.
                _Fibu = (Dralalio.Context.FIBU)Enum.Parse(typeof(Dralalio.Context.FIBU), sFIBU);
                if (!Enum.IsDefined(typeof(Dralalio.Context.FIBU), sFIBU))
                    throw new Exception("Fibutyp nicht Unterstützt : " + sFIBU);
            }
            catch (Exception)
            {
                return Status.UNIDES_INI_FIBU_ERROR;
            }

            // Reached only after both connection checks, the database type and the FIBU mode have
            // all been accepted.
            return Status.OK;
        }
    }
}
