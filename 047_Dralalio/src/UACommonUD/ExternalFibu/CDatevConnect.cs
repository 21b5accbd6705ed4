/*
 * Imports personal accounts (debtors and creditors) and general ledger accounts into the local
 * account store from an external accounting system. When the system's FibuExtension is TIMELINE,
 * rows are read over ODBC from vTORDALIO_ views and each account is edited or added through
 * CKonten. For any other value, the export program krexport is started with command-line
 * parameters. It writes a semicolon-separated file into a new temp directory, and a CSV importer
 * then loads that file. _BackendMode switches failures from message boxes to exceptions and takes
 * the program path from the mandant context. The stored business period supplies the year passed
 * to the program, and a successful personal-account import records it for CheckWJMessageByImport.
 */
using common_cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UACommonUD.CSVConnector;
using Dralalio.UACommonUD.FibuSettingsCtrl;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.UACommonUD.Konten;
using UAManagement;
using UAManagement.CAbgleich;
using static UAManagement.CLKZ;
using UAManagement.Helpers;

namespace Dralalio.UACommonUD.ExternalFibu
{
	/// <summary>
	/// The contexts are fixed at construction and OnMandantChanged does nothing, so an instance
	/// keeps working on the mandant it was built for. State shared between calls is the business
	/// period, the cached WAC connection and the three wait limits.
	/// </summary>
	public class CDatevConnect : IExternFibu
	{
		/// <summary>
		/// Caption of the message boxes shown by the private getDifferencePKs overload.
		/// </summary>
		public const string PK_IMP_Difference_Titel = "Zusatzkonten";

		/// <summary>
		/// Created in Initialise from the system and mandant contexts and replaceable through
		/// Konten. Every import path writes accounts through it.
		/// </summary>
		protected CKonten _konten = null;

		protected CSystemContext _SystemContext = null;

		protected CMandantContext _MandantenContext = null;

		protected CFibuValidatorManager _ValidatorManager;

		protected CFibuSettingsViewBuilder _SettingsProvider;

		/// <summary>
		/// Wait limits handed to CHelpers.StartProcess for the ledger, debtor and creditor export
		/// runs. 180000 is the default, and Initialise replaces each one with a positive INT_WERT
		/// from SYSPARA_.
		/// </summary>
		protected int _nLimitWaitForExit_SK = 180000;
		protected int _nLimitWaitForExit_DEB = 180000;
		protected int _nLimitWaitForExit_KRED = 180000;

		/// <summary>
		/// When true, failures are thrown instead of shown, the program path comes from
		/// KRExportPathWeb, and ImportPK uses the extended personal-account importer.
		/// </summary>
		protected bool _BackendMode = false;

		/// <summary>
		/// Taken from DTV_KrExport92ParameterModeOn in Initialise. When true, ImportPK picks
		/// CSVImportPKDatevProExtended even outside backend mode.
		/// </summary>
		protected bool _bKrExport92ParamMode = false;//Parameter-Schnittstelle wird benutzt
		protected bool _bAutoExport = false;
        /// <summary>
        /// Written by SetBuPeriode and by the non-TIMELINE paths of ImportPK, ImportSK and
        /// getDifferencePKs. Its year becomes the -j parameter and the year CheckWJMessageByImport
        /// compares.
        /// </summary>
        protected string _strBuPeriode = string.Empty;

        public CDatevConnect(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext, bool backendMode = false)
		{
            _BackendMode = backendMode;
            Initialise(systemContext, userContext, mandantenContext);
            // Initialise has to run first, because it assigns _SystemContext, which this builder
            // call reads.
            _SettingsProvider = new CDatevSettingsViewBuilder(_SystemContext.Data, userContext.Data, mandantenContext);
        }

        /// <summary>
        /// Shared by both constructors. It stores the contexts, then builds the validator manager
        /// (which receives this connector) and the account store, then reads optional wait limits
        /// from SYSPARA_.
        /// </summary>
        private void Initialise(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext)
        {
            _SystemContext = systemContext;
            _MandantenContext = mandantenContext;

            _ValidatorManager = new CFibuValidatorManager(this);
            _konten = new CKonten(_SystemContext, _MandantenContext);
            // Read once here, so a later change of the system setting only affects new instances.
            _bKrExport92ParamMode = systemContext.Data.DTV_KrExport92ParameterModeOn;

			// Any failure while reading SYSPARA_ is swallowed, such as an unreachable database or
			// a missing table, so the 180000 defaults stay in force.
			try
			{
                using (OdbcConnection outerConnection = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                {
                    outerConnection.Open();
                    // ODBC fills the three ? placeholders by position, so the order of the
                    // AddWithValue calls below must match. The empty parameter names play no part.
                    string sql = "select NAME, INT_WERT from SYSPARA_ where (NAME = ? or NAME = ? or NAME =?) and INT_WERT is NOT NULL";
                    using (OdbcCommand comm = new OdbcCommand(sql, outerConnection))
                    {
                        comm.Parameters.AddWithValue("", "DTV_KREXP_LIM_DEB");
                        comm.Parameters.AddWithValue("", "DTV_KREXP_LIM_KRED");
                        comm.Parameters.AddWithValue("", "DTV_KREXP_LIM_SK");

                        using (OdbcDataReader rdr = comm.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                int num = 0;
                                switch (rdr["NAME"].ToString())
                                {
                                    case "DTV_KREXP_LIM_DEB":
                                        // A value is used only if it parses as int and is above
                                        // zero. For example, INT_WERT 600000 sets the debtor limit
                                        // to 600000, while 0 or -5 keeps 180000.
                                        if (int.TryParse(rdr["INT_WERT"].ToString(), out num) && num > 0) _nLimitWaitForExit_DEB = num;
                                        break;
                                    case "DTV_KREXP_LIM_KRED":
                                        if (int.TryParse(rdr["INT_WERT"].ToString(), out num) && num > 0) _nLimitWaitForExit_KRED = num;
                                        break;
                                    case "DTV_KREXP_LIM_SK":
                                        if (int.TryParse(rdr["INT_WERT"].ToString(), out num) && num > 0) _nLimitWaitForExit_SK = num;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
			{
				//!ignore
			}
		}
        /// <summary>
        /// Same as the first constructor, but the caller supplies the settings provider. The
        /// non-TIMELINE import paths cast it to CDatevSettingsViewBuilder, so that is the type they
        /// expect.
        /// </summary>
        public CDatevConnect(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext, CFibuSettingsViewBuilder settingsProvider, bool backendMode = false)
        {
            _BackendMode = backendMode;
            Initialise(systemContext, userContext, mandantenContext);
            _SettingsProvider = settingsProvider;
        }

        public CKonten Konten
		{
			get { return _konten; }
			set { _konten = value; }
		}

        public bool AutoExport
        {
            get { return _bAutoExport; }
            // The setter ignores its argument and always stores false, so AutoExport always reads
            // false.
            set { _bAutoExport = false;/*DTVE0 verweigert CA zu export*/ }
        }

        /// <summary>
        /// Only stores the period for later imports and for CheckWJMessageByImport. It always
        /// returns true.
        /// </summary>
        public bool SetBuPeriode(int nMandNr, string strBuPeriode)
        {
            _strBuPeriode = strBuPeriode;
            return true;
        }

        public string BUPeriode
        {
            get { return _strBuPeriode; }
        }

        /// <summary>
        /// Fixed capability answers that depend on no state: single-account export is refused, and
        /// the all-accounts flags report true.
        /// </summary>
        public bool CanExportSinglePK
        {
            get { return false; }
        }

        public bool CanExportSingleSK
        {
            get { return false; }
        }

        public bool CanExportAllSK
        {
            get { return true; }
        }

        public bool CanExportAllPK
        {
            get { return true; }
        }
      
        /// <summary>
        /// Returns CHAR_WERT of the SYSPARA_ row named NameIn, read over the caller's already open
        /// connection. If there is no row or the value is NULL, the result is an empty string.
        /// </summary>
        private string GetFromSysPara(string NameIn,OdbcConnection con)
        {
            int? valueInt = null;
            string valueString = string.Empty;
            string sql = "SELECT  CHAR_WERT FROM SYSPARA_ WHERE NAME = ?;";
            OdbcCommand comm = new OdbcCommand(sql, con);
            comm.Parameters.AddWithValue("", NameIn);
            OdbcDataReader rdr = comm.ExecuteReader();


            if (rdr.Read())
            {
                // The NULL check uses ordinal 0, which is CHAR_WERT, the only selected column.
                if (rdr.IsDBNull(0)) valueString = ""; else valueString = rdr["CHAR_WERT"].ToString();
              
                rdr.Close();
            }

            return valueString;
        }
        private OdbcConnection _WACconnection = null;
        /// <summary>
        /// The connection is built once and cached. The DSN comes from the Bririvan ini, and the
        /// user and password come from the SN ini. A closed connection is reopened on each access.
        /// If opening fails, the property returns null instead of throwing.
        /// </summary>
        private OdbcConnection WACConnection
        {
            get
            {
                // Built only on first access, so later changes to the ini files or to SYSPARA_ are
                // not seen by this instance.
                if (_WACconnection == null)
                {
                    string sDsn = CHelpFunctions.GetValueFromBririvanIni("WAC", "DSN", "TSENITBDV", _SystemContext.Data.DirectoryContext.BririvanIniPath);

                    string sUid = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UIDWAC", "", _SystemContext.Data.DirectoryContext.SNIniPath);
                    string sPwd = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWDWAC", "", _SystemContext.Data.DirectoryContext.SNIniPath);
                    // If either ini value is blank, both user and password are read again from
                    // SYSPARA_ (UIDWAC, PWDWAC) through a short-lived connection to the UD
                    // database.
                    if (string.IsNullOrWhiteSpace(sUid) || string.IsNullOrWhiteSpace(sPwd))
                    {
                        using (OdbcConnection odbcCon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                        {
                            odbcCon.Open();
                            sUid = GetFromSysPara("UIDWAC", odbcCon);
                            sPwd = GetFromSysPara("PWDWAC", odbcCon);
                        }
                    }

                    // For example, DSN X, user U and password P give "DSN=X;UID=U;PWD=P".
                    string ConnString = string.Format("DSN={0};UID={1};PWD={2}", sDsn, sUid, sPwd);
                    _WACconnection = new OdbcConnection(ConnString);
                }

                // Only a Closed state leads to Open. A connection in any other state is returned
                // as it is.
                if (_WACconnection.State == ConnectionState.Closed)
                {
                    try
                    {
                        _WACconnection.Open();
                    }
                    catch (Exception)
                    {
                        // Failures to open come back as null rather than as an exception, so
                        // callers must cope with a null connection.
                        return null;
                    }
                    return _WACconnection;
                }
                else
                    return _WACconnection;
            }
        }
        /// <summary>
        /// Reads vTORDALIO_Debitoren for the current MandantNr. Each row updates the matching customer
        /// account or adds a new one. A failing row is recorded and the loop goes on. Message
        /// suppression is switched off again in finally, even when the import throws.
        /// </summary>
        private void ImportTimeLineDebitoren()
        {
            try
            {
                // Set before the connection check, so the finally block resets it even when
                // opening fails.
                Konten.SupressMessage = true;
                List<string> l_ErrorList = new List<string>();

                OdbcCommand comPk = null;

                try
                {
                    // If WACConnection returned null, reading State throws. This catch wraps that
                    // in the Timeline database message and keeps the original as the inner
                    // exception.
                    if (WACConnection.State != System.Data.ConnectionState.Open)
                        WACConnection.Open();
                }
                catch (Exception ex)
                {
                    throw (new Exception("Fehler beim Öffnen der Timeline Datenbank.\n\nBitte Überprüfen Sie die Verbindungseinstellungen im Benutzermananger unter Datei -> Einstellungen.", ex));
                }

                comPk = new OdbcCommand("", WACConnection);
                comPk.CommandText = "select * from vTORDALIO_Debitoren where ManNr=?";
                // Only rows of the current mandant are read. Columns are read by name, so every
                // named column must exist in the view except BIC, which is checked first.
                comPk.Parameters.AddWithValue("", _MandantenContext.Data.MandantNr);
                using (OdbcDataReader r = comPk.ExecuteReader())
                {
                    while (r.Read())
                    {
                        Int64 nr = 0;
                        // A KontoNr that does not parse leaves nr at 0, so that row is matched
                        // against, or added as, account 0.
                        Int64.TryParse(r["KontoNr"].ToString(), out nr);
                        CPersonenkonto Debitor = Konten.GetPersonenkonto(nr, KontoTyp.Debitor);
  
                        // The update path assigns every mapped field, including empty strings, so
                        // blank view columns clear data that was stored before.
                        if (Debitor != null)//update
                        {
                            Debitor.Bezeichung = r["Bezeichnung"].ToString();
                            Debitor.FirmenBez = r["Kurzbezeichnung"].ToString();
                            Debitor.IBAN = r["IBAN"].ToString();
                            Debitor.Kontakt.Tel1 = r["Telefon"].ToString();
                            Debitor.Kontakt.Fax = r["Fax"].ToString();
                            Debitor.Kontakt.EMail = r["EMail"].ToString();
                            Debitor.U_ST_ID = r["UStIdNr"].ToString();
                            // BIC is optional in the view. Without that column, the stored BIC1 is
                            // left unchanged.
                            if (CHelpers.ColumnExists(r, "BIC"))
                            {
                                Debitor.BIC1 = r["BIC"].ToString();
                            }
                            Debitor.Kontakt.Postfach = r["Postanschrift_Postfach"].ToString();
                            Debitor.Kontakt.Ort = r["Hausanschrift_Ort"].ToString();
                            Debitor.Kontakt.Land = r["Hausanschrift_Land"].ToString();
                            Debitor.Kontakt.Strasse = r["Hausanschrift_Strasse"].ToString();
                            Debitor.Kontakt.PLZ_AN = r["Hausanschrift_PLZ"].ToString();

                            // The country text is mapped to a country code through CLKZ, on a
                            // fresh UD connection for each row. If nothing matches, the previous
                            // LKZ stays.
                            if (!string.IsNullOrWhiteSpace(Debitor.Kontakt.Land))
                            {
                                using (OdbcConnection conLKZ = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    conLKZ.Open();
                                    LKZInfo lkzinfo = CLKZ.GetFromCountry(Debitor.Kontakt.Land, conLKZ);
                                    if (lkzinfo != null)
                                        Debitor.LKZ = lkzinfo.LKZ;
                                }
                            }

                            try
                            {
                                if (Konten.Edit(Debitor) != 0)
                                {
                                    l_ErrorList.Add(string.Format("Nr : {0} - {1}", Debitor.Nr, Debitor.Bezeichung));
                                }
                            }
                            catch (Exception)
                            {
                                l_ErrorList.Add(string.Format("Nr : {0} - {1}", Debitor.Nr, Debitor.Bezeichung));
                            }
                        }
                        else//insert
                        {
                            // A new account takes mandant number, Kanzlei, Betrieb number and Fibu
                            // from the contexts.
                            Debitor = new CPersonenkonto(nr, KontoTyp.Debitor, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _SystemContext.Data.Fibu);

                            Debitor.Bezeichung = r["Bezeichnung"].ToString();
                            Debitor.FirmenBez = r["Kurzbezeichnung"].ToString();
                            Debitor.IBAN = r["IBAN"].ToString();
                            Debitor.Kontakt.Tel1 = r["Telefon"].ToString();
                            Debitor.Kontakt.Fax = r["Fax"].ToString();
                            Debitor.Kontakt.EMail = r["EMail"].ToString();
                            Debitor.U_ST_ID = r["UStIdNr"].ToString();
                            if (CHelpers.ColumnExists(r, "BIC"))
                            {
                                Debitor.BIC1 = r["BIC"].ToString();
                            }
                            // On insert, address fields are set only when the view value is
                            // non-empty, so blank columns leave whatever the constructor put
                            // there.
                            string s = r["Postanschrift_Postfach"].ToString();
                            if (s.Length > 0)
                                Debitor.Kontakt.Postfach = s;

                            s = r["Hausanschrift_Ort"].ToString();
                            if (s.Length > 0)
                                Debitor.Kontakt.Ort = s;

                            s = r["Hausanschrift_PLZ"].ToString();
                            if (s.Length > 0)
                            {
                                Debitor.Kontakt.PLZ_AN = s;
                            }

                            s = r["Hausanschrift_Land"].ToString();
                            if (s.Length > 0)
                                Debitor.Kontakt.Land = s;

                            s = r["Hausanschrift_Strasse"].ToString();
                            if (s.Length > 0)
                                Debitor.Kontakt.Strasse = s;

                            

                            if (!string.IsNullOrWhiteSpace(Debitor.Kontakt.Land))
                            {
                                using (OdbcConnection conLKZ = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    conLKZ.Open();
                                    LKZInfo lkzinfo = CLKZ.GetFromCountry(Debitor.Kontakt.Land, conLKZ);
                                    if (lkzinfo != null)
                                        Debitor.LKZ = lkzinfo.LKZ;
                                }
                            }


                            try
                            {
                                if (Konten.Add(Debitor) != 0)//i.e. sachbearbeiter bereits teilweise eingefügt - polen dto.
                                {
                                    l_ErrorList.Add(string.Format("Nr : {0} - {1}", Debitor.Nr, Debitor.Bezeichung));
                                }
                            }
                            catch (Exception)
                            {
                                l_ErrorList.Add(string.Format("Nr : {0} - {1}", Debitor.Nr, Debitor.Bezeichung));
                            }
                        }
                    }//while ~ DS lesen
                }//using cmdr
            }
            finally
            {
                Konten.SupressMessage = false;
            }
        }

        /// <summary>
        /// Same flow as ImportTimeLineDebitoren but for vTORDALIO_Kreditoren. It also sets KundenNr from
        /// KdNr_bei_Lieferant. The variable named Debitor holds a supplier account here.
        /// </summary>
        private void ImportTimeLineKreditoren()
        {
            try
            {
                // Reset in finally, so later callers of Konten get messages again even if this
                // import throws.
                Konten.SupressMessage = true;
                List<string> l_ErrorList = new List<string>();

                OdbcCommand comPk = null;

                try
                {
                    // A null connection makes this check throw, and the catch turns that into the
                    // Timeline database message.
                    if (WACConnection.State != System.Data.ConnectionState.Open)
                        WACConnection.Open();
                }
                catch (Exception ex)
                {
                    throw (new Exception("Fehler beim Öffnen der Timeline Datenbank.\n\nBitte Überprüfen Sie die Verbindungseinstellungen im Benutzermananger unter Datei -> Einstellungen.", ex));
                }

                comPk = new OdbcCommand("", WACConnection);
                comPk.CommandText = "select * from vTORDALIO_Kreditoren where ManNr=?";
                comPk.Parameters.AddWithValue("", _MandantenContext.Data.MandantNr);
                using (OdbcDataReader r = comPk.ExecuteReader())
                {
                    while (r.Read())
                    {
                        Int64 nr = 0;
                        Int64.TryParse(r["KontoNr"].ToString(), out nr);
  
                        CPersonenkonto Debitor = Konten.GetPersonenkonto(nr, KontoTyp.Kreditor);

                        if (Debitor != null)//update
                        {
                            Debitor.Bezeichung = r["Bezeichnung"].ToString();
                            Debitor.FirmenBez = r["Kurzbezeichnung"].ToString();
                            Debitor.IBAN = r["IBAN"].ToString();
                            Debitor.Kontakt.Tel1 = r["Telefon"].ToString();
                            Debitor.Kontakt.Fax = r["Fax"].ToString();
                            Debitor.Kontakt.EMail = r["EMail"].ToString();
                            Debitor.U_ST_ID = r["UStIdNr"].ToString();
                            
                            Debitor.Kontakt.Postfach = r["Postanschrift_Postfach"].ToString();
                            Debitor.Kontakt.PLZ_AN = r["Hausanschrift_PLZ"].ToString();
                            Debitor.Kontakt.Ort = r["Hausanschrift_Ort"].ToString();
                            Debitor.Kontakt.Land = r["Hausanschrift_Land"].ToString();
                            Debitor.Kontakt.Strasse = r["Hausanschrift_Strasse"].ToString();
                            // KdNr_bei_Lieferant must exist in this view. It fills KundenNr on
                            // both update and insert.
                            Debitor.KundenNr = r["KdNr_bei_Lieferant"].ToString();
                            if (CHelpers.ColumnExists(r, "BIC"))
                            {
                                Debitor.BIC1 = r["BIC"].ToString();
                            }

                            if (!string.IsNullOrWhiteSpace(Debitor.Kontakt.Land))
                            {
                                using (OdbcConnection conLKZ = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    conLKZ.Open();
                                    LKZInfo lkzinfo = CLKZ.GetFromCountry(Debitor.Kontakt.Land, conLKZ);
                                    if (lkzinfo != null)
                                        Debitor.LKZ = lkzinfo.LKZ;
                                }
                            }
                            
                            try
                            {
                                if (Konten.Edit(Debitor) != 0)
                                {
                                    l_ErrorList.Add(string.Format("Nr : {0} - {1}", Debitor.Nr, Debitor.Bezeichung));
                                }
                            }
                            catch (Exception)
                            {
                                l_ErrorList.Add(string.Format("Nr : {0} - {1}", Debitor.Nr, Debitor.Bezeichung));
                            }
                        }
                        else//insert
                        {
                            Debitor = new CPersonenkonto(nr, KontoTyp.Kreditor, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _SystemContext.Data.Fibu);
                            
                            Debitor.Bezeichung = r["Bezeichnung"].ToString();
                            Debitor.FirmenBez = r["Kurzbezeichnung"].ToString();
                            Debitor.IBAN = r["IBAN"].ToString();
                            Debitor.Kontakt.Tel1 = r["Telefon"].ToString();
                            Debitor.Kontakt.Fax = r["Fax"].ToString();
                            Debitor.Kontakt.EMail = r["EMail"].ToString();
                            Debitor.U_ST_ID = r["UStIdNr"].ToString();
                            if (CHelpers.ColumnExists(r, "BIC"))
                            {
                                Debitor.BIC1 = r["BIC"].ToString();
                            }
                            // Unlike the debtor insert, only Postfach and PLZ are guarded against
                            // empty values here. Ort, Land and Strasse are always assigned.
                            string s = r["Postanschrift_Postfach"].ToString();
                            if (s.Length > 0)
                                Debitor.Kontakt.Postfach = s;


                            Debitor.Kontakt.Ort = r["Hausanschrift_Ort"].ToString();

                            if (!string.IsNullOrEmpty(r["Hausanschrift_PLZ"].ToString()))
                            {
                                Debitor.Kontakt.PLZ_AN = r["Hausanschrift_PLZ"].ToString();
                            }

                            Debitor.Kontakt.Land = r["Hausanschrift_Land"].ToString();
                            Debitor.Kontakt.Strasse = r["Hausanschrift_Strasse"].ToString();
                            Debitor.KundenNr = r["KdNr_bei_Lieferant"].ToString();
                            
                            if (!string.IsNullOrWhiteSpace(Debitor.Kontakt.Land))
                            {
                                using (OdbcConnection conLKZ = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    conLKZ.Open();
                                    LKZInfo lkzinfo = CLKZ.GetFromCountry(Debitor.Kontakt.Land, conLKZ);
                                    if (lkzinfo != null)
                                        Debitor.LKZ = lkzinfo.LKZ;
                                }
                            }


                            try
                            {
                                if (Konten.Add(Debitor) != 0)//i.e. sachbearbeiter bereits teilweise eingefügt - polen dto.
                                {
                                    l_ErrorList.Add(string.Format("Nr : {0} - {1}", Debitor.Nr, Debitor.Bezeichung));
                                }
                            }
                            catch (Exception)
                            {
                                l_ErrorList.Add(string.Format("Nr : {0} - {1}", Debitor.Nr, Debitor.Bezeichung));
                            }
                        }
                    }//while ~ DS lesen
                }//using cmdr
            }
            finally
            {
                Konten.SupressMessage = false;
            }
        }
        /// <summary>
        /// Reads vTORDALIO_Sachkonten for the current mandant. An existing account is only edited when
        /// its description differs; missing accounts are added. The method always returns true.
        /// Exceptions from the query propagate, and ImportSK turns them into false. strBUPeriode is
        /// not used.
        /// </summary>
        private bool ImportTimelineSK(string strBUPeriode)
        {
            List<string> l_ErrorList = new List<string>();

            // There is no open check here as in the personal-account imports. If the getter
            // returned null, ExecuteReader fails and ImportSK returns false.
            OdbcCommand comSk = new OdbcCommand("", WACConnection);
            comSk.CommandText = "select * from vTORDALIO_Sachkonten where ManNr=?";
            comSk.Parameters.AddWithValue("", _MandantenContext.Data.MandantNr);
            CSachkonto SachkontenAlt = null;

            decimal skNr = 0;
            using (OdbcDataReader SK_Reader = comSk.ExecuteReader())
            {
                while (SK_Reader.Read())
                {
                    // The (int) cast unboxes the column value, so KontoNr must arrive as Int32.
                    // Any other provider type throws InvalidCastException, which ends the whole
                    // import.
                    skNr = (int)SK_Reader["KontoNr"];
                    SachkontenAlt = Konten.GetSachkonto((int)SK_Reader["KontoNr"]);
                    if (SachkontenAlt != null)
                    {
                        // The comparison is exact and case-sensitive. An account whose description
                        // is unchanged is not written at all.
                        if (SachkontenAlt.StrBeschreibung != SK_Reader["Bezeichnung"].ToString())
                        {
                            SachkontenAlt.StrBeschreibung = SK_Reader["Bezeichnung"].ToString();
                            // A changed account is saved with BetriebsNr 0, while a new account
                            // below gets the mandant's GlbBetriebNr.
                            SachkontenAlt.BetriebsNr = 0;

                            try
                            {
                                if (Konten.Edit(SachkontenAlt, false) != 0)
                                {
                                    l_ErrorList.Add(string.Format("SachkontoNr : {0} - {1}", SachkontenAlt.Nr, SachkontenAlt.StrBeschreibung));
                                }
                            }
                            catch (Exception)
                            {
                                l_ErrorList.Add(string.Format("SachkontoNr : {0} - {1}", SachkontenAlt.Nr, SachkontenAlt.StrBeschreibung));
                            }
                        }
                    }
                    else
                    {
                        SachkontenAlt = new CSachkonto();
                        SachkontenAlt.Nr = (int)SK_Reader["KontoNr"];
                        SachkontenAlt.StrBeschreibung = SK_Reader["Bezeichnung"].ToString();
                        SachkontenAlt.Fibu = (int)_SystemContext.Data.Fibu;
                        SachkontenAlt.MandNr = _MandantenContext.Data.MandantNr;
                        SachkontenAlt.Kanzlei = _MandantenContext.Data.Kanzlei;
                        SachkontenAlt.BetriebsNr = _MandantenContext.Data.GlbBetriebNr;

                        
                        try
                        {
                            if (Konten.Add(SachkontenAlt) != 0)
                            {
                                l_ErrorList.Add(string.Format("SachkontoNr : {0} - {1}", SachkontenAlt.Nr, SachkontenAlt.StrBeschreibung));
                            }
                        }
                        catch (Exception)
                        {
                            l_ErrorList.Add(string.Format("SachkontoNr : {0} - {1}", SachkontenAlt.Nr, SachkontenAlt.StrBeschreibung));
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// FibuExtension is compared case-insensitively through ToUpper. TIMELINE reads the WAC
        /// views. Any other value runs the export program and imports the file it writes. The
        /// result says whether the import succeeded.
        /// </summary>
        public virtual bool ImportPK(string strBuPeriode, KontoTyp kontotyp)
        {
			if (_SystemContext.Data.FibuExtension.ToUpper() == "TIMELINE")
            {
				try
				{
					// Undefined and any other KontoTyp do nothing, and the method returns true.
					switch (kontotyp)
					{
						case KontoTyp.Undefined:
							break;
						case KontoTyp.Debitor:
							try
							{
								ImportTimeLineDebitoren();
							}
							catch(Exception ex)
							{
								// In backend mode this rethrow is caught by the outer catch, so
								// the caller gets false. Outside backend mode the error is shown
								// and the method still returns true.
								if (_BackendMode)
								{
									throw;
								}
								_SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "Fehler");
								
							}
							break;
						case KontoTyp.Kreditor:
							try
							{
								ImportTimeLineKreditoren();
							}
							catch (Exception ex)
							{
                                if (_BackendMode)
                                {
                                    throw;
                                }
                                _SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "Fehler");
                                
                            }
							break;
				
					}
				}
				catch (Exception)
				{
					return false;
				}
				return true;
			}
			else 
			{
				// Stored before the type check, so BUPeriode reflects this request even when the
				// check throws.
				_strBuPeriode = strBuPeriode;
                if (kontotyp != KontoTyp.Debitor && kontotyp != KontoTyp.Kreditor) throw new Exception("CDatevConnect:ImportPK falscher KontoTyp-Parameter");

                // Needed for DTV_Berater in both modes, and for KRExportPath outside backend mode.
                CDatevSettingsViewBuilder settings = _SettingsProvider as CDatevSettingsViewBuilder;
				
				string sDatevProgram;
                if (_BackendMode)
				{
                    sDatevProgram = _MandantenContext.Data.KRExportPathWeb;
				}
				else
				{
                    sDatevProgram = settings.KRExportPath;
                }

                // A non-empty path and an existing file are both required. Otherwise the failure
                // is shown, or thrown in backend mode.
                if (!string.IsNullOrEmpty(sDatevProgram) && File.Exists(sDatevProgram))
				{
					// A new directory for each call: the user abbreviation followed by a 32-digit
					// uppercase hex GUID under DEF_TMP. For example, abbreviation AB gives
					// DEF_TMP\AB plus 32 hex digits, so parallel runs never share debkred.txt.
					string sAustaucshDir = Path.Combine(_MandantenContext.Data.UserContext.Data.DEF_TMP, _MandantenContext.Data.UserContext.Data.StrKuerzel + Guid.NewGuid().ToString("N").ToUpper());
					if (!Directory.Exists(sAustaucshDir))
					{
						try
						{
							Directory.CreateDirectory(sAustaucshDir);
						}
						catch (Exception)
						{
							if (_BackendMode)
							{
								throw new Exception(string.Format("Das temporäre Verzeichnis '{0}' konnte nicht angelegt werden.", sAustaucshDir));
							}
							_SystemContext.Resources.MessageBox.Show(string.Format("Das temporäre Verzeichnis '{0}' konnte nicht angelegt werden.", sAustaucshDir), "Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}

					int nYear = 0;
					DateTime dt = _strBuPeriode.GetFormatedWJ(_SystemContext.Data.CurrentCultureInfo);//nicht im Period Format '201701' sondern '01122017' oder '02032016' mit führender Null
					// The year comes from the formatted business-year date. If it does not parse,
					// nYear stays 0 and is passed as -j0.
					int.TryParse(dt.ToString("yyyy"), out nYear);

					string sAustauschDateiName = "debkred.txt";
					int nDTVBerater = settings.DTV_Berater;
            
					string sParam = GetParametrPK(kontotyp, sAustaucshDir, nYear, sAustauschDateiName, nDTVBerater);

					// Creditor runs wait up to the creditor limit, and debtor runs up to the
					// debtor limit.
					int nMaxWaitForExit = (kontotyp == KontoTyp.Kreditor) ? _nLimitWaitForExit_KRED : _nLimitWaitForExit_DEB;

					// The program is expected to write debkred.txt into the temp directory.
					// Whether that file exists afterwards decides between import and error
					// handling.
					CHelpers.StartProcess(sDatevProgram, sParam, nMaxWaitForExit, _BackendMode);

					string sDatevExportFile = string.Format("{0}\\{1}", sAustaucshDir, sAustauschDateiName);
					
					bool bRemoveTempDirFinally = true;

					bool bImportResult = false;

					if (File.Exists(sDatevExportFile))
					{
						CSVImportSettings settings1 = new CSVImportSettings();
						SetImportPersonenkontenSettings(settings1);
                        // Parameter mode or backend mode selects the extended importer. Both
                        // importers receive the same column settings and the current
                        // personal-account table.
                        if (_bKrExport92ParamMode || _BackendMode)
                        {
                            CSVImportPKDatevProExtended csvImportPK = new CSVImportPKDatevProExtended(settings1, Konten.BuildPersonenkontenOldPkDataTable(), _MandantenContext, _BackendMode);
                            bImportResult = csvImportPK.Import(sDatevExportFile);
                        }
                        else
                        {
                            CSVImportPKDatev csvImportPK = new CSVImportPKDatev(settings1, Konten.BuildPersonenkontenOldPkDataTable(), _MandantenContext, _BackendMode);
                            bImportResult = csvImportPK.Import(sDatevExportFile);
                        }
					}
					else
					{
						string sProtColFile = string.Empty;
						string sMessage = string.Format("Die Datei: '{0}' wurde nicht erstellt.", sDatevExportFile);

						// If several protocol files exist, the last one GetFiles returns is used.
						string[] files = Directory.GetFiles(sAustaucshDir, "KRExportProtokoll_*");
						foreach (string file in files)
						{
							sProtColFile = file;
						}

						// A protocol file means the program reported a problem. The directory is
						// kept so the protocol can be read, backend mode throws with the protocol
						// text, and interactive mode returns false without a message.
						if (!string.IsNullOrEmpty(sProtColFile))
						{
							bRemoveTempDirFinally = false;

							if (_BackendMode)
							{
								throw new Exception("Es gab ein Problem beim Aufruf von KRExport.\n" + File.ReadAllText(sProtColFile));
							}
						}
						else
						{
							// Without a protocol file the directory is removed, in backend mode
							// before the exception is thrown.
							if (_BackendMode)
							{
								DeleteTempDir(sAustaucshDir);
								throw new Exception(string.Format("{0} Keine Protokolldatei gefunden. ", sMessage));
							}
							_SystemContext.Resources.MessageBox.Show(string.Format("{0} Keine Protokolldatei gefunden. ", sMessage), "Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						bImportResult = false;
					}

					if (bRemoveTempDirFinally)
						DeleteTempDir(sAustaucshDir);

					// Only a successful import records the year, and CheckWJMessageByImport
					// compares later requests against it.
					if (bImportResult)
					{
						_MandantenContext.Data.DTV_LAST_WJ = nYear;
					}

					return bImportResult;
				}
				else
				{
					if (_BackendMode)
					{
						throw new Exception("Die Fibu-Einstellung für 'Pfad zur krexport.exe' ist ungültig oder nicht erreichbar.");
					}
					_SystemContext.Resources.MessageBox.Show("Die Fibu-Einstellung für 'Pfad zur krexport.exe' ist ungültig oder nicht erreichbar.", "Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
		}
        /// <summary>
        /// Asks before importing a business year older than the last one imported successfully. For
        /// example, DTV_LAST_WJ 2019 and a period in 2018 bring up a Yes/No question, and any
        /// answer but Yes sets bUserCancel. If DTV_LAST_WJ is -1, or the requested year is equal or
        /// later, nothing is asked.
        /// </summary>
        public void CheckWJMessageByImport(out bool bUserCancel)
        {
            bUserCancel = false;
            int nJWDatev = 0;//aktuell per ImportCommandType gerundetes WJ
            string sBuPeriode = BUPeriode;
            //nicht im Period Format '201701' sondern '01122017' oder '02032016' mit führender Null
            int.TryParse(sBuPeriode.GetFormatedWJ(_SystemContext.Data.CurrentCultureInfo).ToString("yyyy"), out nJWDatev);

            int nLastImportedWJ = _MandantenContext.Data.DTV_LAST_WJ;

            bool bIsKanzlei = _MandantenContext.Data.Kanzlei > 0;

            // A Kanzlei number above 0 takes precedence over the mandant number. {0:00000} pads it
            // to five digits: Kanzlei 42 with BESCHR "Nord" gives "00042 - Nord".
            string sFolderNr = string.Format("{0:00000} - {1}", bIsKanzlei ? _MandantenContext.Data.Kanzlei : _MandantenContext.Data.MandantNr, _MandantenContext.Data.BESCHR);

            string sMessageSufix = (bIsKanzlei) ?
                string.Format("bei der Kanzlei '{0}'", sFolderNr) :
                string.Format("bei dem Mandant '{0}'", sFolderNr);

            if (nLastImportedWJ > nJWDatev && nLastImportedWJ != -1)
            {
                DialogResult result = _SystemContext.Resources.MessageBox.Show(string.Format("Das  Wirtschaftsjahr der zuletzt erfolgreich importierten Daten ist '{0}'.\r\nDas  Wirtschaftsjahr der angefordeten Daten ist '{1}'.\r\n\r\nWollen Sie mit dem Vorgang fortfahren?\r\n", nLastImportedWJ.ToString(), nJWDatev.ToString(), sMessageSufix), "Import Personenkonten", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result != DialogResult.Yes)
                {
                    bUserCancel = true;
                }
            }
        }

		/// <summary>
		/// Deletes the directory recursively if it exists. A null, empty or missing path does
		/// nothing, and delete errors such as locked files are ignored so cleanup never fails an
		/// import.
		/// </summary>
		protected void DeleteTempDir(string sTempDir)
		{
			if (!string.IsNullOrEmpty(sTempDir))
			{
				if (Directory.Exists(sTempDir))
				{
					try
					{
						Directory.Delete(sTempDir, true);
					}
					catch
					{
						//!ignore
					}
				}
			}
		}

		/// <summary>
		/// Builds the command line for the personal-account export. -kv/-kb take DEBIVON/DEBIBIS
		/// for debtors and KREDIVON/KREDIBIS for creditors. For example, Berater 1234, mandant 5,
		/// year 2017, range 10000–69999 and file debkred.txt give -xDEBKRED2 -b1234 -m5 -j2017
		/// -kv10000 -kb69999 -o"&lt;dir&gt;" -fdebkred.txt -a.
		/// </summary>
		protected virtual string GetParametrPK(KontoTyp kontotyp, string sAustaucshDir, int nJahr, string sAustauschDateiName, int nDTVBerater)
		{
			//dtve nimmt nur BerNr. od MandNr. und Bernr 00
			string sParam = "-xDEBKRED2 -b{0} -m{1} -j{2} -kv{3} -kb{4} -o\"{5}\" -f{6} -a";
            string sParamRet = "";
            // Any other KontoTyp leaves the string empty. Both callers reject such types before
            // getting here.
            if (kontotyp == KontoTyp.Debitor)
                sParamRet = string.Format(sParam, 
                    nDTVBerater, 
                    _MandantenContext.Data.MandantNr, 
                    nJahr.ToString(), 
                    _MandantenContext.Data.DEBIVON.ToString(), 
                    _MandantenContext.Data.DEBIBIS.ToString(), 
                    sAustaucshDir, 
                    sAustauschDateiName);
            else if (kontotyp == KontoTyp.Kreditor)
                sParamRet = string.Format(sParam, 
                    nDTVBerater, 
                    _MandantenContext.Data.MandantNr, 
                    nJahr.ToString(), 
                    _MandantenContext.Data.KREDIVON.ToString(), 
                    _MandantenContext.Data.KREDIBIS.ToString(), 
                    sAustaucshDir, 
                    sAustauschDateiName);

            // SKTOLEN above 4 appends -qk, so SKTOLEN 5 adds it and SKTOLEN 4 does not.
            if (_MandantenContext.Data.SKTOLEN > 4) sParamRet = string.Format("{0} -qk", sParamRet);

            return sParamRet;
		}

		/// <summary>
		/// Describes the export file for the personal-account importers: semicolon separator,
		/// header row and no group character. It then adds an SA column with the debtor and
		/// creditor number ranges, plus one ColumnSetting per CSV column mapped to a system column.
		/// Virtual, so derived connectors can change the mapping.
		/// </summary>
		protected virtual void SetImportPersonenkontenSettings(CSVImportSettings settings)
		{
			settings.SeparateChar = ";";
			settings.ExportTabHeader = true;
			settings.GroupChar = "[Kein]";
			settings.CompleteByDefaultValues();

			SAColumnSetting colSA = new SAColumnSetting();
		
			// The default range applies only when both bounds are 0. With DEBIVON 0 and DEBIBIS
			// 50000, the mandant range 0–50000 is used as it stands.
			if (_MandantenContext.Data.DEBIVON == 0 && _MandantenContext.Data.DEBIBIS == 0)
			{
				colSA.Debitor.Von = 10000;
				colSA.Debitor.Bis = 69999;
			}
			else
			{
				colSA.Debitor.Von = _MandantenContext.Data.DEBIVON;
				colSA.Debitor.Bis = _MandantenContext.Data.DEBIBIS;
			}

			// Creditors default to 70000–99999 under the same rule that both bounds must be 0.
			if (_MandantenContext.Data.KREDIVON == 0 && _MandantenContext.Data.KREDIBIS == 0)
			{
				colSA.Kreditor.Von = 70000;
				colSA.Kreditor.Bis = 99999;
			}
			else
			{
				colSA.Kreditor.Von = _MandantenContext.Data.KREDIVON;
				colSA.Kreditor.Bis = _MandantenContext.Data.KREDIBIS;

            }

            colSA.SystemColumnName = "SA";
			settings.ColumnSettings.Add(colSA);


			// The account number is numeric, with a length of up to 9.
			ColumnSetting colNr = new ColumnSetting();	
			colNr.CSVColumnName = "KtoNr";
			colNr.SystemColumnName = "NR";
            colNr.SystemColumnCaption = "NR";
            colNr.IsNumeric = true;
			colNr.ColumnLength = 9;
			settings.ColumnSettings.Add(colNr);

			// CSV Kurzbez fills BEZEICHNUNG, and CSV Name below fills FIRMENBEZ.
			ColumnSetting colFirma = new ColumnSetting();
			colFirma.CSVColumnName = "Kurzbez";
			colFirma.SystemColumnName = "BEZEICHNUNG";
			colFirma.SystemColumnCaption = "Bezeichnung";
			colFirma.IsNumeric = false;
			colFirma.ColumnLength = 255;
			settings.ColumnSettings.Add(colFirma);

			ColumnSetting colBezeichnung = new ColumnSetting();
			colBezeichnung.CSVColumnName = "Name";
			colBezeichnung.SystemColumnName = "FIRMENBEZ";
            colBezeichnung.SystemColumnCaption = "Firma";
            colBezeichnung.IsNumeric = false;
			colBezeichnung.ColumnLength = 255;
			settings.ColumnSettings.Add(colBezeichnung);

			ColumnSetting colStrasse = new ColumnSetting();
			colStrasse.CSVColumnName = "Strasse";
			colStrasse.SystemColumnName = "STRASSE";
			colStrasse.SystemColumnCaption = "Strasse";
			colStrasse.IsNumeric = false;
			colStrasse.ColumnLength = 255;
			settings.ColumnSettings.Add(colStrasse);

			ColumnSetting colPLZ = new ColumnSetting();
			colPLZ.CSVColumnName = "PLZ";
			colPLZ.SystemColumnName = "PLZ";
			colPLZ.SystemColumnCaption = "PLZ";
			colPLZ.IsNumeric = false;
			colPLZ.ColumnLength = 64;
			settings.ColumnSettings.Add(colPLZ);

			ColumnSetting colOrt = new ColumnSetting();
			colOrt.CSVColumnName = "Ort";
			colOrt.SystemColumnName = "ORT";
			colOrt.SystemColumnCaption = "Ort";
			colOrt.IsNumeric = false;
			colOrt.ColumnLength = 64;
			settings.ColumnSettings.Add(colOrt);

			ColumnSetting colKundenNr = new ColumnSetting();
			colKundenNr.CSVColumnName = "KdNr";
			colKundenNr.SystemColumnName = "KUNDENNR";
			colKundenNr.SystemColumnCaption = "KundenNr";
			colKundenNr.IsNumeric = false;
			colKundenNr.ColumnLength = 64;
			settings.ColumnSettings.Add(colKundenNr);

			ColumnSetting colBankKonto1 = new ColumnSetting();
			colBankKonto1.CSVColumnName = "BankKonto1";
			colBankKonto1.SystemColumnName = "BANKKONTO";
			colBankKonto1.SystemColumnCaption = "Bankkonto1";
			colBankKonto1.IsNumeric = false;
			colBankKonto1.ColumnLength = 64;
			settings.ColumnSettings.Add(colBankKonto1);

			ColumnSetting colBLZ1 = new ColumnSetting();
			colBLZ1.CSVColumnName = "BLZ1";
			colBLZ1.SystemColumnName = "BLZ";
			colBLZ1.SystemColumnCaption = "BLZ1";
			colBLZ1.IsNumeric = false;
			colBLZ1.ColumnLength = 64;
			settings.ColumnSettings.Add(colBLZ1);

			ColumnSetting colEGLand = new ColumnSetting();
			colEGLand.CSVColumnName = "EGLand";
			colEGLand.SystemColumnName = "EGLand";
			colEGLand.SystemColumnCaption = "EGLand";
			colEGLand.IsNumeric = false;
			colEGLand.ColumnLength = 4;
			settings.ColumnSettings.Add(colEGLand);

			ColumnSetting colEGUstID = new ColumnSetting();
			colEGUstID.CSVColumnName = "EGUstID";
			colEGUstID.SystemColumnName = "U_ST_ID";
			colEGUstID.SystemColumnCaption = "USt-ID";
			colEGUstID.IsNumeric = false;
			colEGUstID.ColumnLength = 64;
			settings.ColumnSettings.Add(colEGUstID);

			ColumnSetting colPostfach = new ColumnSetting();
			colPostfach.CSVColumnName = "Postfach";
			colPostfach.SystemColumnName = "POSTFACH";
			colPostfach.SystemColumnCaption = "Postfach";
			colPostfach.IsNumeric = false;
			colPostfach.ColumnLength = 64;
			settings.ColumnSettings.Add(colPostfach);

			ColumnSetting colTel1 = new ColumnSetting();
			colTel1.CSVColumnName = "TelNr";
			colTel1.SystemColumnName = "TEL1";
			colTel1.SystemColumnCaption = "Tel1";

			colTel1.IsNumeric = false;
			colTel1.ColumnLength = 255;
			settings.ColumnSettings.Add(colTel1);

			ColumnSetting colFax = new ColumnSetting();
			colFax.CSVColumnName = "Fax";
			colFax.SystemColumnName = "Fax";
			colFax.SystemColumnCaption = "Fax";
			colFax.IsNumeric = false;
			colFax.ColumnLength = 255;
			settings.ColumnSettings.Add(colFax);

			ColumnSetting colEmail = new ColumnSetting();
			colEmail.CSVColumnName = "Email";
			colEmail.SystemColumnName = "EMAIL";
			colEmail.SystemColumnCaption = "e-Mail";
			colEmail.IsNumeric = false;
			colEmail.ColumnLength = 255;
			settings.ColumnSettings.Add(colEmail);

			// The mobile number goes into TEL2, the second phone field.
			ColumnSetting colMobiltelefon = new ColumnSetting();
			colMobiltelefon.CSVColumnName = "Mobiltelefon";
			colMobiltelefon.SystemColumnName = "TEL2";
			colMobiltelefon.SystemColumnCaption = "Tel2";
			colMobiltelefon.IsNumeric = false;
			colMobiltelefon.ColumnLength = 255;
			settings.ColumnSettings.Add(colMobiltelefon);

			ColumnSetting colIban = new ColumnSetting();
			colIban.CSVColumnName = "IBAN1";
			colIban.SystemColumnName = "IBAN";
			colIban.SystemColumnCaption = "IBAN1";
			colIban.IsNumeric = false;
			colIban.ColumnLength = 64;
			settings.ColumnSettings.Add(colIban);

			// The first bank block maps to BANKKONTO, BLZ and IBAN, and this second block to
			// BANKKONTO2, BLZ2 and IBAN2.
			ColumnSetting colBankKonto2 = new ColumnSetting();
			colBankKonto2.CSVColumnName = "BankKonto2";
			colBankKonto2.SystemColumnName = "BANKKONTO2";
			colBankKonto2.SystemColumnCaption = "BankKonto2";
			colBankKonto2.IsNumeric = false;
			colBankKonto2.ColumnLength = 255;
			settings.ColumnSettings.Add(colBankKonto2);

			ColumnSetting colBlz2 = new ColumnSetting();
			colBlz2.CSVColumnName = "BLZ2";
			colBlz2.SystemColumnName = "BLZ2";
			colBlz2.SystemColumnCaption = "BLZ2";
			colBlz2.IsNumeric = false;
			colBlz2.ColumnLength = 64;
			settings.ColumnSettings.Add(colBlz2);

			ColumnSetting colIban2 = new ColumnSetting();
			colIban2.CSVColumnName = "IBAN2";
			colIban2.SystemColumnName = "IBAN2";
			colIban2.SystemColumnCaption = "IBAN2";
			colIban2.IsNumeric = false;
			colIban2.ColumnLength = 64;
			settings.ColumnSettings.Add(colIban2);
		}

		/// <summary>
		/// On TIMELINE, false comes only from an exception in the ledger import. Otherwise the flow
		/// is the same as ImportPK, but with -xktski, konten.txt, the SK wait limit and
		/// ImportSKKRExportDatev.
		/// </summary>
		public virtual bool ImportSK(string strBUPeriode)
		{
			if (_SystemContext.Data.FibuExtension.ToUpper() == "TIMELINE")
			{
				try
				{
					// The returned bool is not checked, so success here means no exception.
					ImportTimelineSK(strBUPeriode);
				}
				catch (Exception)
				{
					return false;
				}
				return true;
			}
			else
			{
                // Stored for BUPeriode and for the year calculation below.
                _strBuPeriode = strBUPeriode;

                CDatevSettingsViewBuilder settings = _SettingsProvider as CDatevSettingsViewBuilder;

				string sDatevProgram;
				if(_BackendMode)
				{
					sDatevProgram = _MandantenContext.Data.KRExportPathWeb;
				}
				else
				{
					sDatevProgram = settings.KRExportPath;
				}

                // An empty or missing program path returns false without a message or exception,
                // even in backend mode.
                if (!string.IsNullOrEmpty(sDatevProgram) && File.Exists(sDatevProgram))
				{
					string sAustaucshDir = Path.Combine(_MandantenContext.Data.UserContext.Data.DEF_TMP, _MandantenContext.Data.UserContext.Data.StrKuerzel + Guid.NewGuid().ToString("N").ToUpper());

					if (!Directory.Exists(sAustaucshDir))
					{
						try
						{
							Directory.CreateDirectory(sAustaucshDir);
						}
						catch (Exception)
						{
							if (_BackendMode)
							{
								throw new Exception(string.Format("Das temporäre Verzeichnis '{0}' konnte nicht angelegt werden.", sAustaucshDir));
							}
							_SystemContext.Resources.MessageBox.Show(
								string.Format("Das temporäre Verzeichnis '{0}' konnte nicht angelegt werden.", sAustaucshDir),
								"Import Sachkonten",
								MessageBoxButtons.OK,
								MessageBoxIcon.Error
								);
							return false;
						}
					}

					int nYear = 0;
					DateTime dt = _strBuPeriode.GetFormatedWJ(_SystemContext.Data.CurrentCultureInfo);//nicht im Period Format '201701' sondern '01122017' oder '02032016' mit führender Null
					int.TryParse(dt.ToString("yyyy"), out nYear);

					// The -kb bound is one below the first debtor number. DEBIVON 10000 gives
					// -kb9999, and DEBIVON 0 gives -1.
					int nBuKennz = (int)_MandantenContext.Data.DEBIVON - 1;
					string sAustauschDateiName = "konten.txt";
					string sParam = string.Format("-xktski -b{0} -m{1} -j{2} -kb{3} -o\"{4}\" -f{5} -a",
							settings.DTV_Berater, 
							_MandantenContext.Data.MandantNr, 
							nYear.ToString(), 
							nBuKennz.ToString(), 
							sAustaucshDir, 
							sAustauschDateiName
							);
                    if (_MandantenContext.Data.SKTOLEN > 4) sParam = string.Format("{0} -qk", sParam);

                    CHelpers.StartProcess(sDatevProgram, sParam, _nLimitWaitForExit_SK, _BackendMode);

					string sDatevExportFile = string.Format("{0}\\{1}", sAustaucshDir, sAustauschDateiName);

					bool bRemoveTempDirFinally = true;

					bool bImportResult = false;

					if (File.Exists(sDatevExportFile))
					{
						// No column settings are added here. The ledger importer gets only
						// separator, header flag and defaults, together with the current ledger
						// table.
						CSVImportSettings cSVImportSettings = new CSVImportSettings();
						cSVImportSettings.SeparateChar = ";";
						cSVImportSettings.ExportTabHeader = true;
						cSVImportSettings.CompleteByDefaultValues();
						ImportSKKRExportDatev importSk = new ImportSKKRExportDatev(cSVImportSettings, Konten.BuildSachkontenDataTable(), _MandantenContext, _BackendMode);
						bImportResult = importSk.Import(sDatevExportFile);
					}
					else
					{
						string sProtColFile = string.Empty;
						string sMessage = string.Format("Die Datei: '{0}' wurde nicht erstellt.", sDatevExportFile);

						string[] files = Directory.GetFiles(sAustaucshDir, "KRExportProtokoll_*");
						foreach (string file in files)
						{
							sProtColFile = file;
						}

						if (!string.IsNullOrEmpty(sProtColFile))
						{
							bRemoveTempDirFinally = false;

							if (_BackendMode)
							{
								throw new Exception("Es gab ein Problem beim Aufruf von KRExport.\n" + File.ReadAllText(sProtColFile));
							}
						}
						else
						{
							if (_BackendMode)
							{
								DeleteTempDir(sAustaucshDir);
								throw new Exception(string.Format("{0} Keine Protokolldatei gefunden. ", sMessage));
							}
							_SystemContext.Resources.MessageBox.Show(string.Format("{0} Keine Protokolldatei gefunden. ", sMessage), "Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						bImportResult = false;
					}

					if (bRemoveTempDirFinally)
						DeleteTempDir(sAustaucshDir);

					// Unlike ImportPK, a successful ledger import leaves DTV_LAST_WJ unchanged.
					return bImportResult;
				}
				else
				{
					return false;
				}
			}
		}
		/// <summary>
		/// Mandant import is not offered, and -1 is the fixed answer.
		/// </summary>
		public int ImportMandant()
		{
			return -1;
		}
		public bool ExportSingle(CSachkonto sk)
		{
			return false;
		}
		/// <summary>
		/// Replaceable after construction; Initialise supplies the first instance.
		/// </summary>
		public CFibuValidatorManager ValidatorManager
		{
			get { return _ValidatorManager; }
			set { _ValidatorManager = value; }
		}
		/// <summary>
		/// Replacing it changes where KRExportPath and DTV_Berater come from on the next
		/// non-TIMELINE import.
		/// </summary>
		public CFibuSettingsViewBuilder SettingsProvider
		{
			get { return _SettingsProvider; }
			set { _SettingsProvider = value; }
		}
		/// <summary>
		/// Accepts 0 to 99 with 1 and anything else with -1, so 100 gives -1. Virtual, so derived
		/// connectors can allow another range.
		/// </summary>
		public virtual int ValidateBUField(int bu)
		{
			if (bu < 0 || bu > 99) return -1;

			return 1;
		}
		/// <summary>
		/// Returns false whatever PruefData holds.
		/// </summary>
		public bool ValidateAllFields(Dictionary<string, string> PruefData)
		{
			return false;
		}
		public bool ExportSingle(CPersonenkonto pk)
		{
			return false;
		}

        #region PK_Difference

        /// <summary>
        /// Runs the personal-account export like ImportPK, but collects the differences against the
        /// current table into difArr instead of importing. It is always interactive: KRExportPath
        /// comes from the settings, false is passed as backend mode, and errors go to message
        /// boxes. difArr is null on every failure path.
        /// </summary>
        private bool getDifferencePKs(string strBuPeriode, KontoTyp kontotyp, out PK_MinInfo[] difArr)
        {
            _strBuPeriode = strBuPeriode;
            if (kontotyp != KontoTyp.Debitor && kontotyp != KontoTyp.Kreditor) throw new Exception("CDatevConnect:ImportPK falscher KontoTyp-Parameter");

            CDatevSettingsViewBuilder settings = _SettingsProvider as CDatevSettingsViewBuilder;

            string sDatevProgram = settings.KRExportPath;
            if (!string.IsNullOrEmpty(sDatevProgram) && File.Exists(sDatevProgram))
            {
                string sAustaucshDir = Path.Combine(_MandantenContext.Data.UserContext.Data.DEF_TMP, _MandantenContext.Data.UserContext.Data.StrKuerzel + Guid.NewGuid().ToString("N").ToUpper());
                if (!Directory.Exists(sAustaucshDir))
                {
                    try
                    {
                        Directory.CreateDirectory(sAustaucshDir);
                    }
                    catch (Exception)
                    {
                        _SystemContext.Resources.MessageBox.Show(string.Format("Das temporäre Verzeichnis '{0}' konnte nicht angelegt werden.", sAustaucshDir), PK_IMP_Difference_Titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        difArr = null;
                        return false;

                    }
                }
                int nYear = 0;
                DateTime dt = _strBuPeriode.GetFormatedWJ(_SystemContext.Data.CurrentCultureInfo);//nicht im Period Format '201701' sondern '01122017' oder '02032016' mit führender Null
                int.TryParse(dt.ToString("yyyy"), out nYear);

                string sAustauschDateiName = "debkred.txt";
                int nDTVBerater = settings.DTV_Berater;

                string sParam = GetParametrPK(kontotyp, sAustaucshDir, nYear, sAustauschDateiName, nDTVBerater);

                int nMaxWaitForExit = (kontotyp == KontoTyp.Kreditor) ? _nLimitWaitForExit_KRED : _nLimitWaitForExit_DEB;

                CHelpers.StartProcess(sDatevProgram, sParam, nMaxWaitForExit, false);

                string sDatevExportFile = string.Format("{0}\\{1}", sAustaucshDir, sAustauschDateiName);

                bool bRemoveTempDirFinally = true;

                bool bImportResult = false;

                if (File.Exists(sDatevExportFile))
                {
                    CSVImportSettings cSVImportSettings = new CSVImportSettings();
                    SetImportPersonenkontenSettings(cSVImportSettings);
                    // Always uses CSVImportPKDatev, even when parameter mode is on.
                    CSVImportPKDatev csvImportPK = new CSVImportPKDatev(cSVImportSettings, Konten.BuildPersonenkontenOldPkDataTable(), _MandantenContext, false);
                    bImportResult = csvImportPK.getDifferencePKs(sDatevExportFile, out difArr);
                    
                }
                else
                {
                    string sProtColFile = string.Empty;
                    string sMessage = string.Format("Die Datei: '{0}' wurde nicht erstellt.", sDatevExportFile);
                    foreach (string file in Directory.GetFiles(sAustaucshDir, "KRExportProtokoll_*"))
                    {
                        sProtColFile = file;
                    }

                    // With a protocol file the directory is kept and no message is shown. Without
                    // one, an error box appears.
                    if (!string.IsNullOrEmpty(sProtColFile))
                    {
                        bRemoveTempDirFinally = false;
					}
                    else
                    {
                        _SystemContext.Resources.MessageBox.Show(string.Format("{0} Keine Protokolldatei gefunden. ", sMessage), PK_IMP_Difference_Titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    difArr = null;
                    bImportResult = false;
                }

                if (bRemoveTempDirFinally)
                    DeleteTempDir(sAustaucshDir);

                return bImportResult;
            }
            else
            {
                _SystemContext.Resources.MessageBox.Show("Die Fibu-Einstellung für 'Pfad zur krexport.exe' ist ungültig oder nicht erreichbar.", PK_IMP_Difference_Titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
                difArr = null;
                return false;
            }
        }

        /// <summary>
        /// Combines creditor differences first, then debtor differences. If any requested run
        /// fails, the result is an empty array even when the other run succeeded: 3 creditor
        /// entries with a failed debtor run give 0 entries. With neither flag set, the result is
        /// empty.
        /// </summary>
        internal PK_MinInfo[] getDifferencePKs(string strBuPeriode, bool bKreditor, bool bDebitor)
        {
            PK_MinInfo[] retArr = new PK_MinInfo[0];
            List<PK_MinInfo> retList = new List<PK_MinInfo>();
            bool? bKredNotFail = null;
            PK_MinInfo[] Arr = null;
            if (bKreditor)
            {
                bKredNotFail = getDifferencePKs(strBuPeriode, KontoTyp.Kreditor, out Arr);
                if (bKredNotFail.Value && Arr.Length > 0)
                {
                    retList.AddRange(Arr);
                }
            }

            bool? bDebNotFail = null;
            if (bDebitor)
            {
                bDebNotFail = getDifferencePKs(strBuPeriode, KontoTyp.Debitor, out Arr);
                if (bDebNotFail.Value && Arr.Length > 0)
                {
                    retList.AddRange(Arr);
                }
            }

            // A null flag means that type was not requested, and it counts as success.
            if (((bKredNotFail.HasValue) ? bKredNotFail.Value : true) &&
                ((bDebNotFail.HasValue) ? bDebNotFail.Value : true))
                retArr = retList.ToArray();

            return retArr;
        }

        /// <summary>
        /// Returns true and leaves the cached WAC connection as it is.
        /// </summary>
        public bool Close()
        {
            return true;
        }
        #endregion

        #region BW Export leer
        /// <summary>
        /// Document export is not offered; the three ExportBW overloads do nothing.
        /// </summary>
        public void ExportBW(CCapUDDocument doc, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
        {

        }
        public void ExportBW(CFolder folder, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
        {

        }
        public void ExportBW(CStack stack, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
        {

        }
        #endregion

        #region Aktion bei Change des Mandanten
        /// <summary>
        /// Nothing is reset on a mandant change; the contexts stay those given to the constructor.
        /// </summary>
        public void OnMandantChanged()
        {
        }
        #endregion

        #region CA-KostenstellenExport
        /// <summary>
        /// Cost-centre import and export are not offered, and these members return false.
        /// </summary>
        public bool CanExportKostenstellen
        {
            get { return false; }
        }

        public bool CanImportKostenstellen
        {
            get { return false; }
        }

        public bool ImportKostenstellen()
        {
            return false;
        }

        public bool ExportSingle(UDKostenStelleInfo kostenstelle)
        {
            return false;
        }

        #endregion

        #region StammdatenExport V3
        /// <summary>
        /// V3 master-data import and export are reported as unsupported.
        /// </summary>
        public bool SupportStammImportV3
        {
            get { return false; }
        }
        public bool SupportStammExportV3
        {
            get { return false; }
        }
        #endregion
    };
}
