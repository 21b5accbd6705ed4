/*
 * Builds and holds connection settings for two ODBC data sources, one named by the unides DSN and
 * one by the UADMS DSN, together with directory paths, a Fibu type and database types. All three
 * Init methods follow the same path: locate unides.ini, take the DSNs from the arguments or from
 * its LOGIN section, read and decrypt user and password from an sn.ini, compose both connection
 * strings, test them with CHelpFunctions.CheckDSN, then parse DBTYP and the FIBU mode. They differ
 * in where sn.ini comes from and where DEF_ROOT and DEF_DATA are taken from. Each returns a Status
 * at the first failed step and leaves the fields set so far in place, so CheckDBConnectivity and
 * the read-only properties only make sense after an Init has returned Status.OK.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.Odbc;
using System.IO;
using UAManagement.Helpers;
using System.ServiceModel;

namespace UAManagement
{
    public partial class CConnectionContext
    {
        /// <summary>
        /// These native setters are called only by InitDocumentServer, so the other two Init
        /// methods never pass DSN, Fibu or DB type to commonVALLERA.dll.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        extern static void SetFibu(int nFibu);
        [DllImport("commonVALLERA.dll")]
        extern static void SetDSN(String sDSN);
        [DllImport("commonVALLERA.dll")]
        extern static void SetDBType(int nDBType);

        /// <summary>
        /// Full path of unides.ini from CHelpFunctions.GetUnidesIniPath; every Init method
        /// refreshes it first and returns UNIDES_INI_NOT_FOUND when it is empty or the file does
        /// not exist.
        /// </summary>
        private string _sUnidesIniPath = string.Empty;
        public string UnidesIniPath
        {
            get { return _sUnidesIniPath; }
            private set { _sUnidesIniPath = value; }
        }

        /// <summary>
        /// DSN for the main connection; it may already start with "ODBC;DSN=", which the Init
        /// methods keep instead of adding "DSN=".
        /// </summary>
        private string _sUnidesDSN = string.Empty;
        public string UnidesDSN
        {
            get { return _sUnidesDSN; }
            private set { _sUnidesDSN = value;  }
        }


		/// <summary>
		/// Composed from the DSN, UID and PWD; ConnStrUD below returns this same field.
		/// </summary>
		private string _sUnidesConnectionString = string.Empty;
        public string UnidesConnectionString 
        {
			get { return _sUnidesConnectionString; }
			private set {  _sUnidesConnectionString = value; ; }
        }

		public string ConnStrUD
        {
			get { return _sUnidesConnectionString; }
        }


		/// <summary>
		/// Connection string for the UADMS source, built like the unides one from the DSNDMS value
		/// and the UIDDMS and PWDDMS credentials; ConnStrUADMS and UADMSConnectionString both
		/// return it.
		/// </summary>
		private string _sUADMSConnectionString = string.Empty;
		public string ConnStrUADMS
		{
			get { return _sUADMSConnectionString; }
			
		}

		public string UADMSConnectionString
		{
			get { return _sUADMSConnectionString; }
			private set { _sUADMSConnectionString = value; ; }
		}


		private string _sUADMSDSN = string.Empty;
		public string UADMSDSN
		{
			get { return _sUADMSDSN; }
			private set { _sUADMSDSN = value; }
		}

		/// <summary>
		/// Set by Init and InitClientWithDocServer; InitDocumentServer reads sn.ini from its
		/// sDEF_ROOT argument and does not change this path.
		/// </summary>
		private string _sSNIniPath = string.Empty;
        public string SNIniPath
        {
            get { return _sSNIniPath; }
            private set { _sSNIniPath = value; }
        }


        /// <summary>
        /// DEF_ROOT, DEF_BIN, DEF_DATA and FibuExtension have no setters; only the Init methods
        /// write their backing fields.
        /// </summary>
        private string _sDEF_ROOT = string.Empty;
        public string DEF_ROOT
        {
            get { return _sDEF_ROOT; }
        }

        private string _sDEF_BIN = string.Empty;
        public string DEF_BIN
        {
            get { return _sDEF_BIN; }
        }


        private string _sDEF_DATA = string.Empty;
        public string DEF_DATA
        {
            get { return _sDEF_DATA; }
        }

        /// <summary>
        /// Stays UNKNOW until an Init reaches the FIBU step of unides.ini.
        /// </summary>
        private Dralalio.Context.FIBU _Fibu = Dralalio.Context.FIBU.UNKNOW;
        public Dralalio.Context.FIBU Fibu
        {
            get { return _Fibu; }
            private set { _Fibu = value; }
        }
        private string _sFibuExtension = string.Empty;
        public string FibuExtension
        {
            get { return _sFibuExtension; }
        }

        /// <summary>
        /// NONE until an Init parses DBTYP; it is reset to NONE when that value does not parse or
        /// is not a defined DBType.
        /// </summary>
        private Dralalio.Context.DBType _DbType = Dralalio.Context.DBType.NONE;
        public Dralalio.Context.DBType DbType
        {
            get { return _DbType; }
            private set { _DbType = value; }
        }

		/// <summary>
		/// Only InitDocumentServer reads DBDMSTYP, so the other Init methods leave this value as it
		/// was.
		/// </summary>
		private Dralalio.Context.DBType _DbDMSType = Dralalio.Context.DBType.NONE;
		public Dralalio.Context.DBType DbDMSType
		{
			get { return _DbDMSType; }
			private set { _DbDMSType = value; }
		}
		/// <summary>
		/// Decrypted credentials read from sn.ini; UID, PWD, UIDUADMS and PWDUADMS expose them, and
		/// the string NULL is passed as the default for each key.
		/// </summary>
		private string sDSNName = string.Empty;
		private string sUID = string.Empty;
		private string sPWD = string.Empty;
		private string sUIDUADMS = string.Empty;
		private string sPWDUADMS = string.Empty;

		public string UID { get { return sUID; } }
		public string PWD { get { return sPWD; } }
		
		
		public string UIDUADMS { get { return sUIDUADMS; } }
		public string PWDUADMS { get { return sPWDUADMS; } }


		/// <summary>
		/// Server-side setup: sn.ini must lie in sDEF_ROOT, while the DSNs, BIN directory and Fibu
		/// come from unides.ini.
		/// </summary>
		public Status InitDocumentServer(string sDEF_DATA, string sDEF_ROOT)
		{
			
			this._sUnidesIniPath = CHelpFunctions.GetUnidesIniPath();
			if (string.IsNullOrEmpty(_sUnidesIniPath) || !File.Exists(_sUnidesIniPath))
				return Status.UNIDES_INI_NOT_FOUND;

			// The DSNs are read only while still empty, so values left by an earlier call on this
			// instance are kept.
			if (string.IsNullOrEmpty(_sUnidesDSN) )
				this._sUnidesDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSN", "unides", _sUnidesIniPath);
			if (string.IsNullOrEmpty(this._sUADMSDSN))
				this._sUADMSDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSNDMS", "unides", _sUnidesIniPath);


			// A missing sn.ini throws SNIniNotFoundException here instead of returning a Status.
			String sIniLocation = System.IO.Path.Combine(sDEF_ROOT, "sn.ini");
			if (!File.Exists(sIniLocation))
				throw new Exceptions.SNIniNotFoundException();

			sUID = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UID", "NULL", sIniLocation);
			sPWD = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWD", "NULL", sIniLocation);
			sDSNName = this._sUnidesDSN;

			sUIDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UIDDMS", "NULL", sIniLocation);
			sPWDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWDDMS", "NULL", sIniLocation);

			// A DSN that already starts with "ODBC;DSN=" is used as the prefix unchanged:
			// "ODBC;DSN=unides" gives "ODBC;DSN=unides;UID=u;PWD=p", while "unides" gives
			// "DSN=unides;UID=u;PWD=p".
			if (this._sUnidesDSN.StartsWith("ODBC;DSN="))
			{
				_sUnidesConnectionString = String.Format("{0};UID={1};PWD={2}", this._sUnidesDSN, sUID, sPWD);
			}
			else
			{
				_sUnidesConnectionString = String.Format("DSN={0};UID={1};PWD={2}", this._sUnidesDSN, sUID, sPWD);
			}

			if (this._sUADMSDSN.StartsWith("ODBC;DSN="))
			{
				this._sUADMSConnectionString = String.Format("{0};UID={1};PWD={2}", this._sUADMSDSN, sUIDUADMS, sPWDUADMS);
			}
			else
			{
				this._sUADMSConnectionString = String.Format("DSN={0};UID={1};PWD={2}", this._sUADMSDSN, sUIDUADMS, sPWDUADMS);
			}


			// Any exception from CheckDSN becomes DB_CONNECTION_ERROR; the connection strings stay
			// set, but DbType, the paths and Fibu keep their earlier values.
			try
			{
				CHelpFunctions.CheckDSN(_sUnidesConnectionString);

			}
			catch (Exception)
			{
				return Status.DB_CONNECTION_ERROR;
			}

			try
			{
				CHelpFunctions.CheckDSN(_sUADMSConnectionString);
			}
			catch (Exception)
			{
				return Status.DB_CONNECTION_ERROR;
			}


			// With the default "-1", a missing DBTYP key parses as the number -1 and then fails
			// the IsDefined test unless the enum defines -1. Enum.Parse accepts names or numbers,
			// and IsDefined rejects numbers that parse but match no member.
			String sType = CHelpFunctions.GetValueFromSNIni("LOGIN", "DBTYP", "-1", sIniLocation);
			try
			{
				_DbType = (Dralalio.Context.DBType)Enum.Parse(typeof(Dralalio.Context.DBType), sType);
				if (!Enum.IsDefined(typeof(Dralalio.Context.DBType), _DbType))
					throw new Exception("Nicht Unterstützt : " + sType);
			}
			catch (Exception)
			{
				_DbType = Dralalio.Context.DBType.NONE;
				return Status.SN_INI_DBTYP_ERROR;
			}


			// Same parsing rule for the UADMS database type; this is the only Init method that
			// sets DbDMSType.
			String sDBDMSType = CHelpFunctions.GetValueFromSNIni("LOGIN", "DBDMSTYP", "-1", sIniLocation);
			try
			{
				this._DbDMSType = (Dralalio.Context.DBType)Enum.Parse(typeof(Dralalio.Context.DBType), sDBDMSType);
				if (!Enum.IsDefined(typeof(Dralalio.Context.DBType), this._DbDMSType))
					throw new Exception("Nicht Unterstützt : " + sDBDMSType);
			}
			catch (Exception)
			{
				this._DbDMSType = Dralalio.Context.DBType.NONE;
				return Status.SN_INI_DBTYP_ERROR;
			}


			// Root and data paths come from the caller here, while BIN still comes from unides.ini
			// with a fixed default.
			_sDEF_ROOT = sDEF_ROOT;
			_sDEF_DATA = sDEF_DATA;
			_sDEF_BIN = CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", @"C:\Programme\TORDALIO\Dralalio\Bin", _sUnidesIniPath);

			// IsDefined is given the string, so it checks member names: a numeric value such as
			// "1" parses but fails this test, and only a member name passes.
			String sFibu = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBU", "DATEV", _sUnidesIniPath);
			try
			{
				Fibu = (Dralalio.Context.FIBU)Enum.Parse(typeof(Dralalio.Context.FIBU), sFibu);
				if (!Enum.IsDefined(typeof(Dralalio.Context.FIBU), sFibu))
					throw new Exception("Fibutyp nicht Unterstützt : " + sFibu);
			}
			catch (Exception)
			{
				return Status.UNIDES_INI_FIBU_ERROR;
			}

			_sFibuExtension = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBUEXTENSION", "", _sUnidesIniPath);

			// The native library receives the whole unides connection string, including UID and
			// PWD, not only the DSN; the enum values are passed as integers.
			SetDSN(_sUnidesConnectionString);
			SetFibu((int)_Fibu);
			SetDBType((int)_DbType);

			return Status.OK;
		}


		/// <summary>
		/// Client-side setup where sn.ini is held by the document server: srvMan.GetSNIni copies it
		/// into the temp folder, and a failed transfer throws with the server's error message. DSN
		/// arguments that are not empty take precedence over unides.ini.
		/// </summary>
		public Status InitClientWithDocServer(string sUnidesDSN, string sUADMSDSN, UADocSrv.DocServerManager srvMan)
		{ 
			this._sUnidesDSN = sUnidesDSN;
			this._sUADMSDSN = sUADMSDSN;

			_sUnidesIniPath = CHelpFunctions.GetUnidesIniPath();
			if (string.IsNullOrEmpty(_sUnidesIniPath) || !File.Exists(_sUnidesIniPath))
				return Status.UNIDES_INI_NOT_FOUND;

			if (string.IsNullOrEmpty(_sUnidesDSN))
				_sUnidesDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSN", "unides", _sUnidesIniPath);



			if (string.IsNullOrEmpty(this._sUADMSDSN))
				this._sUADMSDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSNDMS", "unides", _sUnidesIniPath);

			BoolResult boolRes = srvMan.GetSNIni(System.IO.Path.GetTempPath());

			if (!boolRes.Result)
			{
				throw new Exception("Fehler beim Übertragen der \"sn.ini\". \n\nDetails: " + boolRes.Error.ErrorMsg);
			}


			// Credentials and DBTYP are then read from this temp copy by its explicit path.
			FileInfo fileInfo = new FileInfo(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sn.ini"));


			_sSNIniPath = fileInfo.FullName;
			if (string.IsNullOrEmpty(_sSNIniPath))
				return Status.SN_INI_NOT_FOUND;
			sUID = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UID", "NULL", _sSNIniPath);
			sPWD = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWD", "NULL", _sSNIniPath);
			sDSNName = _sUnidesDSN;
			if (_sUnidesDSN.StartsWith("ODBC;DSN="))
			{
				_sUnidesConnectionString = String.Format("{0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
			}
			else
			{
				_sUnidesConnectionString = String.Format("DSN={0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
			}

			sUIDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UIDDMS", "NULL", _sSNIniPath);
			sPWDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWDDMS", "NULL", _sSNIniPath);


			if (this._sUADMSDSN.StartsWith("ODBC;DSN="))
			{
				this._sUADMSConnectionString = String.Format("{0};UID={1};PWD={2}", this._sUADMSDSN, sUIDUADMS, sPWDUADMS);
			}
			else
			{
				this._sUADMSConnectionString = String.Format("DSN={0};UID={1};PWD={2}", this._sUADMSDSN, sUIDUADMS, sPWDUADMS);
			}

			try
			{
				CHelpFunctions.CheckDSN(_sUnidesConnectionString);

			}
			catch (Exception)
			{
				return Status.DB_CONNECTION_ERROR;
			}

			try
			{
				CHelpFunctions.CheckDSN(_sUADMSConnectionString);
			}
			catch (Exception)
			{
				return Status.DB_CONNECTION_ERROR;
			}


			// Same DBTYP rule as in InitDocumentServer; DBDMSTYP is not read here.
			String sType = CHelpFunctions.GetValueFromSNIni("LOGIN", "DBTYP", "-1", _sSNIniPath);
			try
			{
				_DbType = (Dralalio.Context.DBType)Enum.Parse(typeof(Dralalio.Context.DBType), sType);
				if (!Enum.IsDefined(typeof(Dralalio.Context.DBType), _DbType))
					throw new Exception("Nicht Unterstützt : " + sType);
			}
			catch (Exception)
			{
				_DbType = Dralalio.Context.DBType.NONE;
				return Status.SN_INI_DBTYP_ERROR;
			}

			// Unlike InitDocumentServer, ROOT and DATA come from the DIR section of unides.ini,
			// with fixed defaults when the keys are absent.
			_sDEF_ROOT = CHelpFunctions.GetValueFromUnidesIni("DIR", "ROOT", @"C:\Dralalio", _sUnidesIniPath);
			_sDEF_DATA = CHelpFunctions.GetValueFromUnidesIni("DIR", "DATA", @"C:\Dralalio\DATA", _sUnidesIniPath);
			_sDEF_BIN = CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", @"C:\Programme\TORDALIO\Dralalio\Bin", _sUnidesIniPath);

			String sFibu = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBU", "DATEV", _sUnidesIniPath);
			try
			{
				Fibu = (Dralalio.Context.FIBU)Enum.Parse(typeof(Dralalio.Context.FIBU), sFibu);
				if (!Enum.IsDefined(typeof(Dralalio.Context.FIBU), sFibu))
					throw new Exception("Fibutyp nicht Unterstützt : " + sFibu);
			}
			catch (Exception)
			{
				return Status.UNIDES_INI_FIBU_ERROR;
			}

			_sFibuExtension = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBUEXTENSION", "", _sUnidesIniPath);


			return Status.OK;
		}
		

		/// <summary>
		/// Setup for a machine that reaches sn.ini itself: CHelpFunctions.GetSNIniPath locates it,
		/// and an empty result gives SN_INI_NOT_FOUND. DSN arguments that are not empty take
		/// precedence over unides.ini.
		/// </summary>
		public Status Init(string sUnidesDSN, string sUADMSDSN)
		{
			this._sUnidesDSN = sUnidesDSN;
			this._sUADMSDSN = sUADMSDSN;
			
			_sUnidesIniPath = CHelpFunctions.GetUnidesIniPath();
			if (string.IsNullOrEmpty(_sUnidesIniPath) || !File.Exists(_sUnidesIniPath))
				return Status.UNIDES_INI_NOT_FOUND;

			if (string.IsNullOrEmpty(_sUnidesDSN))
				_sUnidesDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSN", "unides", _sUnidesIniPath);

			
			
			if (string.IsNullOrEmpty(this._sUADMSDSN))
				this._sUADMSDSN = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSNDMS", "unides", _sUnidesIniPath);

			_sSNIniPath = CHelpFunctions.GetSNIniPath();
			if (string.IsNullOrEmpty(_sSNIniPath))
				return Status.SN_INI_NOT_FOUND;
			// These overloads take no path; _sSNIniPath is only tested for emptiness above and is
			// not passed on.
			sUID = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UID", "NULL");
			sPWD = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWD", "NULL");
			sDSNName = _sUnidesDSN;
			if (_sUnidesDSN.StartsWith("ODBC;DSN="))
			{
				_sUnidesConnectionString = String.Format("{0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
			}
			else
			{
				_sUnidesConnectionString = String.Format("DSN={0};UID={1};PWD={2}", _sUnidesDSN, sUID, sPWD);
			}

			sUIDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UIDDMS", "NULL");
			sPWDUADMS = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWDDMS", "NULL");


			if (this._sUADMSDSN.StartsWith("ODBC;DSN="))
			{
				this._sUADMSConnectionString = String.Format("{0};UID={1};PWD={2}", this._sUADMSDSN, sUIDUADMS, sPWDUADMS);
			}
			else
			{
				this._sUADMSConnectionString = String.Format("DSN={0};UID={1};PWD={2}", this._sUADMSDSN, sUIDUADMS, sPWDUADMS);
			}
			try
			{
				CHelpFunctions.CheckDSN(_sUnidesConnectionString);
				
			}
			catch (Exception)
			{
				return Status.DB_CONNECTION_ERROR;
			}

			try
			{
				CHelpFunctions.CheckDSN(_sUADMSConnectionString);
			}
			catch (Exception)
			{
				return Status.DB_CONNECTION_ERROR;
			}
			
		
			String sType = CHelpFunctions.GetValueFromSNIni("LOGIN", "DBTYP", "-1");
			try
			{
				_DbType = (Dralalio.Context.DBType)Enum.Parse(typeof(Dralalio.Context.DBType), sType);
				if (! Enum.IsDefined(typeof(Dralalio.Context.DBType), _DbType))
					throw new Exception("Nicht Unterstützt : " + sType);
			}
			catch (Exception)
			{
				_DbType = Dralalio.Context.DBType.NONE;
				return Status.SN_INI_DBTYP_ERROR;
			}

            _sDEF_ROOT = CHelpFunctions.GetValueFromUnidesIni("DIR", "ROOT", @"C:\Dralalio", _sUnidesIniPath);
            _sDEF_DATA = CHelpFunctions.GetValueFromUnidesIni("DIR", "DATA", @"C:\Dralalio\DATA", _sUnidesIniPath);
			_sDEF_BIN = CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", @"C:\Programme\TORDALIO\Dralalio\Bin", _sUnidesIniPath);
			
			String sFibu = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBU", "DATEV", _sUnidesIniPath);
			try
			{
				Fibu =  (Dralalio.Context.FIBU)Enum.Parse(typeof(Dralalio.Context.FIBU),sFibu);
				if (!Enum.IsDefined(typeof(Dralalio.Context.FIBU), sFibu) )
					throw new Exception("Fibutyp nicht Unterstützt : " + sFibu);
			}
			catch (Exception)
			{
				return Status.UNIDES_INI_FIBU_ERROR;
			}

			_sFibuExtension = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBUEXTENSION", "", _sUnidesIniPath);
		
			return Status.OK;
		}

		/// <summary>
		/// Retests both stored connection strings, unides first, and returns DB_CONNECTION_ERROR at
		/// the first one that fails; it reads no ini file and relies on an earlier Init having
		/// built the strings.
		/// </summary>
		public Status CheckDBConnectivity()
		{

		
			try
			{
				CHelpFunctions.CheckDSN(this._sUnidesConnectionString);
			}
			catch (Exception)
			{
				return Status.DB_CONNECTION_ERROR;
			}

			try
			{
				CHelpFunctions.CheckDSN(this._sUADMSConnectionString);
			}
			catch (Exception)
			{
				return Status.DB_CONNECTION_ERROR;
			}

			return Status.OK;
		}

    }
}
