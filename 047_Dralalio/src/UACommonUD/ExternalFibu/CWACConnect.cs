/*
 * Connects this program's client and account records with an external accounting system over ODBC.
 * Lazily opened connections read the legacy views behind WACConnection, and the main database
 * supplies the user, client and country data. The import methods read clients, nominal accounts
 * and debtor or creditor accounts. They match each row against existing records through Konten or
 * Mandant, then either update or add it, and collect failures into LastErrorMessage. Export writes
 * one person account to a text exchange file and, when the user ini asks for it, starts an import
 * executable with the client number, file path and stored login. The constructor must run first,
 * because it loads that login and builds the shared dataset that the imports fill.
 */
namespace Dralalio.UACommonUD.ExternalFibu {
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Data.Odbc;
	using System.Data.SqlClient;
	using System.Text;
	using System.Collections.Generic;
	using Dralalio.Context;
	using Dralalio.UACommonUD;
	using Dralalio.UACommonUD.Konten;
	using UAManagement;
	using UAManagement.Fibu;
	using Dralalio.UACommonUD.FibuSettingsCtrl;
	using Dralalio.UACommonUD.IdxFieldValidation;
	using Dralalio.DB;
	using Dralalio.DB.WACViews;
	using KontoTyp = UAManagement.CAbgleich.KontoTyp;
	using Mandant = UAManagement.Fibu.Mandant;

	/// <summary>
	/// CWACConnect is a implementation of the external FIBU-TORDALIOConnect. It does the connection
	/// to 10it Busyness administration. To use CWACConnect a 10it Busyness administration must 
	/// be installed. 
	/// </summary>
	/// <remarks>
	/// The attributes _BDVconnection and _WACconnection represent the connections to the 10it 
	/// busyness administration. _BDVconnection holds the connection to the 10-it databases. 
	/// _WACconnection holds the connection to the 10-it legacy databases.  
	/// </remarks>
	public class CWACConnect : IExternFibu {

		/// <summary>
		/// Created in the constructor with this instance passed in; the ValidatorManager property
		/// can replace it afterwards.
		/// </summary>
		CFibuValidatorManager _ValidatorManager = null;
		/// <summary>
		/// Built in the constructor from the system and user data; the SettingsProvider property
		/// exposes it and can swap it.
		/// </summary>
		CFibuSettingsViewBuilder _SettingsProvider = null;

		#region propertys
		/// <summary>
		/// The Connection to the 10it busyness administration legacy database. 
		/// </summary>
		/// <remarks>
		/// This property impliments a lazy initilization. At the first time a needs to 
		/// access the connection, it is opened. 
		/// </remarks>
		public OdbcConnection WACConnection {
			// Creates the connection object once from the WacContext connection string and caches
			// it; a closed connection is reopened on the next access. If opening throws, the
			// getter returns null instead of raising, while the unopened object stays cached, so
			// every caller has to treat null as a failed connection.
			get {
				if (_WACconnection == null) {
					_WACconnection = new OdbcConnection(_SystemContext.Data.WacContext.ConnStr);
				}

				if (_WACconnection.State == ConnectionState.Closed) {
					try {
						_WACconnection.Open();
					} catch (Exception) {
						return null;
					}

					return _WACconnection;
				} else
					return _WACconnection;
			}
		}

		/// <summary>
		/// The Connection to the 10it busyness administration database.  
		/// </summary>
		/// <remarks>
		/// This property impliments a lazy initilization. At the first time a needs to 
		/// access the connection, it is opened. 
		/// </remarks>
		public OdbcConnection TORDALIOConnection {
			// Same lazy pattern as WACConnection but built from the DBContext ConnStrUD string.
			// Several methods below open their own short-lived connections from that same string
			// instead of using this cached one.
			get {
				if (_BDVconnection == null) {
					_BDVconnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
				}

				if (_BDVconnection.State == ConnectionState.Closed) {
					try {
						_BDVconnection.Open();
					} catch (Exception) {
						return null;
					}

					return _BDVconnection;
				} else
					return _BDVconnection;
			}
		}

		/// <summary>
		/// Validation Verwaltung für die vom RMS verwendeteten Bildschirm-Indexfelder.
		/// </summary>
		public CFibuValidatorManager ValidatorManager {

			get { return _ValidatorManager; }
			set { _ValidatorManager = value; }
		}
		#endregion

		/// <summary>
		/// Constructor 
		/// </summary>
		public CWACConnect(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext) {
			
			_konten = new CKonten(systemContext, mandantenContext);
			_MandantenContext = mandantenContext;
			_SystemContext = systemContext;
			_UserContext = userContext;
            _SettingsProvider = new CDorrinexSettingsViewBuilder(_SystemContext.Data, userContext.Data);
            // Needs _SystemContext and _UserContext, assigned above, to look up this user's stored
            // accounting login, so this call cannot move earlier in the constructor.
            GetWACUsrPwd();
			_dsWAC = new DsWAC();
			// Created last and handed this instance, so it sees a connector whose contexts,
			// credentials and dataset are already set.
			_ValidatorManager = new CFibuValidatorManager(this);
		}

		/// <summary>
		/// Loads the accounting login of the current user from the BENUTZER table, matched by the
		/// user abbreviation, into _strWACUser and _strWACPwd. Only the first matching row is used;
		/// with no row, both fields keep their empty defaults from the field initializers.
		/// </summary>
		void GetWACUsrPwd()
		{
			 DsBenutzer dsBenutzer			= new DsBenutzer();
			 DsBenutzerTableAdapters.BENUTZERTableAdapter taBENUTZER	= new DsBenutzerTableAdapters.BENUTZERTableAdapter();

			// The adapter gets a fresh connection built from ConnStrUD rather than the cached
			// TORDALIOConnection.
			taBENUTZER.Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
			taBENUTZER.FillByKuerzel(dsBenutzer.BENUTZER, _UserContext.Data.StrKuerzel);
			if(dsBenutzer.BENUTZER.Rows.Count > 0)
			{
				DsBenutzer.BENUTZERRow benutzerRow = (DsBenutzer.BENUTZERRow)dsBenutzer.BENUTZER.Rows[0] as DsBenutzer.BENUTZERRow;
				_strWACUser = benutzerRow.FIBUUSER;
				_strWACPwd = benutzerRow.FIBUPWD;

				// The password is decrypted only when a user name is present and the stored
				// password is non-empty; otherwise the stored value stays as read.
				if(!string.IsNullOrEmpty(_strWACUser))
				{
					UAManagement.Helpers.Blowfish oBlowfish = new UAManagement.Helpers.Blowfish("BLOWFISH_KEY_PLACEHOLDER");
					string strOut = string.Empty;
						
					if(!string.IsNullOrEmpty(_strWACPwd))
					{
						// DecryptStr receives the user abbreviation and the stored value and
						// writes its result into strOut, which then replaces the stored form in
						// _strWACPwd.
						oBlowfish.DecryptStr(_UserContext.Data.StrKuerzel, _strWACPwd, ref strOut);
						_strWACPwd = strOut;
					}
				}
			}
		}

		#region propertys
		/// <summary>
		/// Gets the konten. returns the CKonten manager class. 
		/// </summary>
		/// <value>The konten.</value>
		public CKonten Konten {
			get { return _konten; }
			set { _konten = value; }
		}

		public CFibuSettingsViewBuilder SettingsProvider
		{
			get { return _SettingsProvider; }
			set { _SettingsProvider = value; }
		}
		#endregion

		/// <summary>
		/// Ignores bu and reports 1 for every input.
		/// </summary>
		public int ValidateBUField(int bu)
		{
			return 1;
		}

		#region "Importkontoren"
		/// <summary>
		/// Importieren der Kontendaten aus der 10it Busyness Administration.
		/// </summary>
		/// <remarks>
		/// Das Importieren der Daten aus der 10it R/F Busyness Administration kann nur 
		/// nach Mandant geschehen. Unten gezeigt ist der SQL-Code, mit dem der Mandant, 
		/// der in der Funktion selektiert ist, importiert wird.
		/// <code>
		///		INSERT INTO *.Konten
		///	(
		///		StammDatenID,
		///		BeschreibungKonto, 
		///		BankKontoNr, 
		///		BLZ, 
		///		Tel1, 
		///		Fax, 
		///		EMail, 
		///		USTID, 
		///		FirmenBeschreibung, 
		///		MandNr
		///	) - VALUES
		///	(
		///		*.Mandanten.ID,
		///		*.WACMandanten.Bezeichnung , 
		///		*.WACMandanten.Bankkonto , 
		///		*.WACMandanten.BLZ,
		///		*.WACMandanten.Telefon, 
		///		*.WACMandanten.Fax, 
		///		*.WACMandanten.EMail, 
		///		*.WACMandanten.UStIdNr,  
		///		*.WACMandanten.Kurzname,  
		///		*.Mandanten.MandantNr and Kanzlei=*.Mandanten.Kanzlei
		///	)
		/// </code>
		/// </remarks>
		private void ImportStammkonten(string strBUPeriode)
		{
			// Reads the person master accounts of the current client and fiscal year, drops those
			// listed in the PERSONENKONTEN skip setting, and for each row either updates the
			// matching debtor or creditor account or creates a new one. Each failed Edit or Add,
			// whether by non-zero result or exception, adds 'Nr : number - name' to a list. That
			// list becomes _sLastErrorMessage, and the import carries on with the next row.
			try
			{
				Konten.SupressMessage = false;
				_sLastErrorMessage = "";
				List<string> errorList = new List<string>();
				// An empty ini value yields an empty filter, which lets Select below return every
				// row; '70000;10000' gives '[KontoNr]<>70000 AND [KontoNr]<>10000'.
				string strFilter = GetSkippedPersonenkontenString();

				_taWACStammkonten = new DsWACTableAdapters.vTORDALIO_StammkontenTableAdapter();
				_taWACStammkonten.Connection = this.WACConnection;

				// GetFormatedWJ turns the booking period into a fiscal-year date; the string
				// comparisons below detect the default DateTime value it can return.
				DateTime wjDatetimeFormat = common_cs.CHelpers.GetFormatedWJ(strBUPeriode);

				// DateTime im WAC-Format : 0 1 0 1 0 1 0 0 : 1 1: 0 0:  0 0 
				// wird ein solches Datum nicht übergeben, und das RJ als "YYYY1231" zusammengeschrieben
				if (string.Equals(wjDatetimeFormat.ToString(), "01.01.0001 00:00:00"))
				{
					// Fallback is January 1 of the previous calendar year at midnight, built as a
					// yyyyMMdd string and parsed back with ParseExact.
					string strWJ = (DateTime.Now.Year - 1).ToString() + "0101 00:00:00";
					wjDatetimeFormat = DateTime.ParseExact(strWJ, "yyyyMMdd HH:mm:ss", null);
				}

				if (!string.Equals(wjDatetimeFormat.ToString(), "01.01.0001 00:00:00"))
				{
					// The fiscal-year date goes into both date parameters of the fill. Kanzlei is
					// narrowed with Convert.ToInt16, which throws an OverflowException for values
					// outside the Int16 range.
					_taWACStammkonten.FillByKrediDebi_KanzleiManNrWJ(_dsWAC.vTORDALIO_Stammkonten, Convert.ToInt16(_MandantenContext.Data.Kanzlei), _MandantenContext.Data.MandantNr, wjDatetimeFormat, wjDatetimeFormat);

					// The skip filter is applied in memory on the filled table through Select, not
					// in the query itself.
					DsWAC.vTORDALIO_StammkontenRow[] foundRows = (DsWAC.vTORDALIO_StammkontenRow[])_dsWAC.vTORDALIO_Stammkonten.Select(strFilter);

					foreach (DsWAC.vTORDALIO_StammkontenRow StammKontenRow in foundRows)
					{
						CPersonenkonto pk = null;

						//wenn nicht aus dem Kontenrahmen gelöscht werden soll.
						if (StammKontenRow.Kontoart[0] == 'S')
						{
							continue;
						}

						// 'K' maps to debtor and 'L' to creditor; any other first letter leaves pk
						// null and falls through to the creation branch.
						if (StammKontenRow.Kontoart[0] == 'K')
						{
							pk = this.Konten.GetPersonenkonto((long)StammKontenRow.KontoNr, KontoTyp.Debitor); ;
						}
						else if (StammKontenRow.Kontoart[0] == 'L') 
						{
							pk = this.Konten.GetPersonenkonto((long)StammKontenRow.KontoNr, KontoTyp.Kreditor);
						}

						if (pk != null)
						{
							pk.Bezeichung = StammKontenRow.Bezeichnung;
							pk.FirmenBez = StammKontenRow.Kurzbezeichnung;
							// Without a short name, the long name stands in, cut to 50 characters:
							// a 60-character name keeps its first 50.
							if (string.IsNullOrEmpty(StammKontenRow.Kurzbezeichnung))
							{
								pk.FirmenBez = (StammKontenRow.Bezeichnung.Length > 50) ? StammKontenRow.Bezeichnung.Substring(0, 50) : StammKontenRow.Bezeichnung;
							}
							pk.BetriebsNr = _MandantenContext.Data.GlbBetriebNr;
							pk.BANKKONTO = StammKontenRow.Bankkonto;
							pk.BLZ = StammKontenRow.BLZ;
							pk.IBAN = StammKontenRow.IBAN;
							pk.Kontakt.Tel1 = StammKontenRow.Telefon;
							pk.Kontakt.Fax = StammKontenRow.Fax;
							pk.Kontakt.EMail = StammKontenRow.EMail;
							pk.U_ST_ID = StammKontenRow.UStIdNr;
							//REP: Hier pruefen ob es sich bei Postfach um eine nummer oder Strasse handelt. 
							//     Dementsprechend Strasse oder Postfach fuellen
							bool AllCharIsNumber = true;
							// Decides where the postal field goes: a value of only digits and
							// spaces, such as '12 34', counts as a post box number, and anything
							// else, such as a street with house number, fills Strasse. An empty
							// value sets neither field.
							string Postanscrift_Postfach = StammKontenRow.Postanschrift_Postfach;
							for (int i = 0; i < Postanscrift_Postfach.Length; i++)
							{
								if (Char.IsNumber(Postanscrift_Postfach[i]) == false && !(Postanscrift_Postfach[i] == ' '))
								{
									AllCharIsNumber = false;
									break;
								}
							}
							if (Postanscrift_Postfach.Length > 0)
							{
								if (AllCharIsNumber)
									pk.Kontakt.Postfach = Postanscrift_Postfach;
								else
									pk.Kontakt.Strasse = Postanscrift_Postfach;
							}

							pk.Kontakt.Ort = StammKontenRow.Hausanschrift_Ort;
							pk.Kontakt.Land = StammKontenRow.Hausanschrift_Land;

							// Only debtor accounts take the customer number, and only when the
							// view supplies one, so an existing value is not cleared by a blank.
							if ((pk.SA == KontoTyp.Debitor) && (!string.IsNullOrEmpty(StammKontenRow.KdNr_bei_Lieferant)))
							{
								pk.KundenNr = StammKontenRow.KdNr_bei_Lieferant;
							}

							try
							{
								// A non-zero result from Edit counts as failure just like an
								// exception; both record the account and move on to the next row.
								if (Konten.Edit(pk) != 0)
								{
									errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
								}
							}
							catch (Exception ex)
							{
								errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
							}
						}
						else
						{
							// Any account kind other than 'K' is created as a creditor here.
							int type = 0;

							if (StammKontenRow.Kontoart[0] == 'K')
								type = (int)KontoTyp.Debitor;
							else
								type = (int)KontoTyp.Kreditor;

							// New accounts carry the current client number, Kanzlei and business
							// number, and are tagged with Context.FIBU.wac.
							pk = new CPersonenkonto(
								(long)StammKontenRow.KontoNr,
								(KontoTyp)type,
								_MandantenContext.Data.MandantNr,
								_MandantenContext.Data.Kanzlei,
								_MandantenContext.Data.GlbBetriebNr,
								Context.FIBU.wac
								);

							pk.Bezeichung = StammKontenRow.Bezeichnung;
							pk.FirmenBez = StammKontenRow.Kurzbezeichnung;
							if (string.IsNullOrEmpty(StammKontenRow.Kurzbezeichnung))
							{
								pk.FirmenBez = (StammKontenRow.Bezeichnung.Length > 50) ? StammKontenRow.Bezeichnung.Substring(0, 50) : StammKontenRow.Bezeichnung;
							}
							pk.BANKKONTO = StammKontenRow.Bankkonto;
							pk.BLZ = StammKontenRow.BLZ;
							pk.IBAN = StammKontenRow.IBAN;
							pk.Kontakt.Tel1 = StammKontenRow.Telefon;
							pk.Kontakt.Fax = StammKontenRow.Fax;
							pk.Kontakt.EMail = StammKontenRow.EMail;
							pk.U_ST_ID = StammKontenRow.UStIdNr;
							//REP: Hier pruefen ob es sich bei Postfach um eine nummer oder Strasse handelt. 
							//     Dementsprechend Strasse oder Postfach fuellen
							bool AllCharIsNumber = true;
							string Postanscrift_Postfach = StammKontenRow.Postanschrift_Postfach;
							for (int i = 0; i < Postanscrift_Postfach.Length; i++)
							{
								if (Char.IsNumber(Postanscrift_Postfach[i]) == false && !(Postanscrift_Postfach[i] == ' '))
								{
									AllCharIsNumber = false;
									break;
								}
							}
							if (Postanscrift_Postfach.Length > 0)
							{
								if (AllCharIsNumber)
									pk.Kontakt.Postfach = Postanscrift_Postfach;
								else
									pk.Kontakt.Strasse = Postanscrift_Postfach;
							}
							pk.Kontakt.Ort = StammKontenRow.Hausanschrift_Ort;
							// Unlike the update branch, the postcode is copied here, and only when
							// non-empty.
							if (StammKontenRow.Hausanschrift_PLZ.Length > 0)
								pk.Kontakt.PLZ_AN = StammKontenRow.Hausanschrift_PLZ;
							pk.Kontakt.Land = StammKontenRow.Hausanschrift_Land;

							// New accounts take the customer number unconditionally, whatever
							// their kind.
							pk.KundenNr = StammKontenRow.KdNr_bei_Lieferant;
							
							try
							{
								if (Konten.Add(pk) != 0)
								{
									errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
								}
							}
							catch (Exception ex)
							{
								errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
							}
						}
					}
				}

				if (errorList.Count > 0)
				{
					// All failures are joined with commas into a single message.
					_sLastErrorMessage = string.Format("Fehler bei folgenden Stammkonten  : {0}", string.Join(",", errorList));
				}
			}
			finally
			{
				// The suppression flag is reset even when an exception leaves the import early.
				Konten.SupressMessage = false;
			}
		}


		/// <summary>
		/// Importiert die Debitoren aus 10it busyness administration R/F. wird an die externen Fibucontroller mit Life connect ( und ungeschützt für Fibucontroller ) und ohne Life Connect vergeben ( Mandantenliste im Aufsperrmandant -> Fibuauswahl ) 
		/// </summary>
		/// <remarks>
		/// Das Importieren der Debitoren aus der 10it R/FBusyness Administration kann nur 
		/// nach Mandant geschehen. Unten gezeigt ist der SQL-Code, mit dem der Mandant, 
		/// der in der Funktion selektiert ist, importiert wird.
		/// <code>
		///	INSERT INTO *.Konten
		///	(
		///		StammDatenID, 
		///		BeschreibungKonto, 
		///		BankKontoNr, 
		///		BLZ, 
		///		Tel1, 
		///		Fax, 
		///		EMail, 
		///		USTID, 
		///		FirmenBeschreibung, 
		///		MandNr, 
		///		SollHabenKz
		///	)	VALUES 
		///	(
		///		*.WACMandanten.ManNr, 
		///		*.WACDebitoren.Bezeichnung, 
		///		*.WACDebitoren.Bankkonto, 
		///		*.WACDebitoren.BLZ, 
		///		*.WACDebitoren.Telefon, 
		///		*.WACDebitoren.Fax, 
		///		*.WACDebitoren.EMail, 
		///		*.WACDebitoren.UStIdNr, 
		///		*.WACDebitoren.Kurzname, 
		///		*.WACMandanten.ManNr  and Kanzlei=*.Mandanten.Kanzlei,  
		///		'S'
		///	)
		///	UPDATE *.Personenkonten SET
		///		Postfach = [#] parsewert aus *.RulesById for (SELECT KundenPostfachANSCHRIFT1 Or KundenPostfachANSCHRIFT2 From *.[WACDebitoren] WHERE KundenDebitorenKUNDE=[nPersonenKontoNr])#
		///		Strasse = [#] parsewert aus *.RulesById for (SELECT KundenANSCHRIFT1 Or KundenANSCHRIFT2 From *.[WACDebitoren] WHERE KundenDebitorenKUNDE=[nPersonenKontoNr])#
		///	WHERE 
		///		StammDatenID = [nMandantenID] AND MandNr = [nMandantenNr] AND Kanzlei = [bKanzlei]
		///	
		/// </code>
		/// </remarks>

		private void ImportDebitoren()
		{
			// Reads every debtor row of the current client from vTORDALIO_Debitoren with a
			// forward-only reader, then updates the matching debtor account or adds a new one.
			// Konten messages are suppressed during the run and re-enabled in finally. Per-account
			// failures are collected into _sLastErrorMessage, while a connection failure becomes
			// an exception for the caller; ImportPK catches it and shows it.
			try
			{
				Konten.SupressMessage = true;
				_sLastErrorMessage = "";
				List<string> errorList = new List<string>();

				OdbcCommand odbcCommand;

				try
				{
					// If the WACConnection getter fails, it returns null and reading State then
					// throws. The catch below wraps that case and any failed Open in a message
					// pointing at the connection settings.
					if (WACConnection.State != ConnectionState.Open)
						WACConnection.Open();
				}
				catch (Exception ex)
				{
					throw new Exception("Fehler beim Öffnen der 10it Datenbank.\n\nBitte Überprüfen Sie die Verbindungseinstellungen im Benutzermananger unter Datei -> Einstellungen.", ex);
				}

				odbcCommand = new OdbcCommand("", WACConnection);
				// ODBC uses positional '?' markers, so the parameters must be added in this order:
				// client number first, then the Kanzlei value. The empty parameter names carry no
				// meaning.
				odbcCommand.CommandText = "select * from vTORDALIO_Debitoren where ManNr=? and Kanzlei=?";
				odbcCommand.Parameters.AddWithValue("", _MandantenContext.Data.MandantNr);

				//-1: Mandant ist unter einer Kanzlei anglegt und somit auch für die aufrufende Kanzlei sichtbar.
				// 0: Mandant wurde in der Fibu als eigenständiger Mandant angelegt.
				int kanzlei = 0;
				// Worked values: Kanzlei 3 sends -1, Kanzlei 0 sends 0, and a negative Kanzlei
				// such as -2 is sent as 2.
				if (_MandantenContext.Data.Kanzlei > 0)
				{
					kanzlei = -1;
				}
				else
				{
					kanzlei = -_MandantenContext.Data.Kanzlei;
				}
				odbcCommand.Parameters.AddWithValue("", kanzlei);

				using (OdbcDataReader rdr = odbcCommand.ExecuteReader())
				{
					while (rdr.Read())
					{

						long loKontoNr = 0;
						// A KontoNr that does not parse leaves 0, which is then looked up like any
						// other number and, if absent, created as account 0.
						long.TryParse(rdr["KontoNr"].ToString(), out loKontoNr);

						CPersonenkonto pk = this.Konten.GetPersonenkonto(loKontoNr, KontoTyp.Debitor);
						if (pk != null)
						{
							pk.Bezeichung = rdr["Bezeichnung"].ToString();
							pk.FirmenBez = rdr["Kurzbezeichnung"].ToString();
							if (string.IsNullOrEmpty(pk.FirmenBez))
							{
								pk.FirmenBez = (pk.Bezeichung.Length > 50) ? pk.Bezeichung.Substring(0, 50) : pk.Bezeichung;
							}
							pk.BANKKONTO = rdr["Bankkonto"].ToString();
							pk.BLZ = rdr["BLZ"].ToString();
							pk.IBAN = rdr["IBAN"].ToString();
							pk.Kontakt.Tel1 = rdr["Telefon"].ToString();
							pk.Kontakt.Fax = rdr["Fax"].ToString();
							pk.Kontakt.EMail = rdr["EMail"].ToString();
							pk.U_ST_ID = rdr["UStIdNr"].ToString();

							// BIC is read only when the view has that column, so the import also
							// works against views without it.
							if (common_cs.CHelpers.ColumnExists(rdr, "BIC"))
							{
								pk.BIC1 = rdr["BIC"].ToString();
							}

							string Postanscrift_Postfach = rdr["Postanschrift_Postfach"].ToString();
							// In the update branch the address columns are copied as they come, so
							// empty source values overwrite what the account held.
							pk.Kontakt.Ort = rdr["Hausanschrift_Ort"].ToString();
							pk.Kontakt.Land = rdr["Hausanschrift_Land"].ToString();
							pk.Kontakt.Strasse = rdr["Hausanschrift_Strasse"].ToString();
							pk.Kontakt.PLZ_AN = rdr["Hausanschrift_PLZ"].ToString();

							// The country name is turned into a country code through a lookup on a
							// fresh main-database connection, opened once per account; with no
							// match, LKZ keeps its previous value.
							if (!string.IsNullOrWhiteSpace(pk.Kontakt.Land))
							{
								using (OdbcConnection conKernel = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
								{
									conKernel.Open();
									UAManagement.CLKZ.LKZInfo lkzinfo = UAManagement.CLKZ.GetFromCountry(pk.Kontakt.Land, conKernel);

									if (lkzinfo != null)
										pk.LKZ = lkzinfo.LKZ;
								}
							}

							try
							{
								if (Konten.Edit(pk) != 0)
								{
									errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
								}
							}
							catch(Exception ex)
							{
								errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
							}
						}
						else
						{
							pk = new CPersonenkonto(
								loKontoNr,
								KontoTyp.Debitor,
								_MandantenContext.Data.MandantNr,
								_MandantenContext.Data.Kanzlei,
								_MandantenContext.Data.GlbBetriebNr,
								Context.FIBU.wac
							);

							pk.Bezeichung = rdr["Bezeichnung"].ToString();
							// In the creation branch the short name is taken as is, without the
							// fallback to the long name used for updates.
							pk.FirmenBez = rdr["Kurzbezeichnung"].ToString();
							pk.BANKKONTO = rdr["Bankkonto"].ToString();
							pk.BLZ = rdr["BLZ"].ToString();
							pk.IBAN = rdr["IBAN"].ToString();
							pk.Kontakt.Tel1 = rdr["Telefon"].ToString();
							pk.Kontakt.Fax = rdr["Fax"].ToString();
							pk.Kontakt.EMail = rdr["EMail"].ToString();
							pk.U_ST_ID = rdr["UStIdNr"].ToString();

							if (common_cs.CHelpers.ColumnExists(rdr, "BIC"))
							{
								pk.BIC1 = rdr["BIC"].ToString();
							}

							string Postanscrift_Postfach = rdr["Postanschrift_Postfach"].ToString();
							//REP: Hier pruefen ob es sich bei Postfach um eine nummer oder Strasse handelt. 
							//     Dementsprechend Strasse oder Postfach fuellen
							bool AllCharIsNumber = true;
							for (int i = 0; i < Postanscrift_Postfach.Length; i++)
							{
								if (Char.IsNumber(Postanscrift_Postfach[i]) == false && !(Postanscrift_Postfach[i] == ' '))
								{
									AllCharIsNumber = false;
									break;
								}
							}
							if (Postanscrift_Postfach.Length > 0)
							{
								if (AllCharIsNumber)
									pk.Kontakt.Postfach = Postanscrift_Postfach;
								else
									pk.Kontakt.Strasse = Postanscrift_Postfach;
							}
							// The variable is reused for each address column, and each column is
							// copied only when non-empty.
							Postanscrift_Postfach = rdr["Hausanschrift_Ort"].ToString();
							if (Postanscrift_Postfach.Length > 0)
								pk.Kontakt.Ort = Postanscrift_Postfach;

							Postanscrift_Postfach = rdr["Hausanschrift_PLZ"].ToString();
							if (Postanscrift_Postfach.Length > 0)
							{
								pk.Kontakt.PLZ_AN = Postanscrift_Postfach;
							}

							Postanscrift_Postfach = rdr["Hausanschrift_Land"].ToString();
							if (Postanscrift_Postfach.Length > 0)
								pk.Kontakt.Land = Postanscrift_Postfach;
							// The address street is applied after the postal field, so a non-empty
							// Hausanschrift_Strasse replaces a street taken from the postal field.
							Postanscrift_Postfach = rdr["Hausanschrift_Strasse"].ToString();
							if (Postanscrift_Postfach.Length > 0)
								pk.Kontakt.Strasse = Postanscrift_Postfach;

							if (!string.IsNullOrWhiteSpace(pk.Kontakt.Land))
							{
								using (OdbcConnection conKernel = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
								{
									conKernel.Open();
									UAManagement.CLKZ.LKZInfo lkzinfo = UAManagement.CLKZ.GetFromCountry(pk.Kontakt.Land, conKernel);

									if (lkzinfo != null)
										pk.LKZ = lkzinfo.LKZ;
								}
							}

							try
							{
								if (Konten.Add(pk) != 0)
								{
									errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
								}
							}
							catch (Exception ex)
							{
								errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
							}
						}
					}
				}

				if (errorList.Count > 0)
				{
					_sLastErrorMessage = string.Format("Fehler bei folgenden Debitoren  : {0}", string.Join(",", errorList));
				}
			}
			finally
			{
				Konten.SupressMessage = false;
			}
		}

		/// <summary>
		/// Importiert die Kreditoren aus der  10it busyness administration. wird an die externen Fibucontroller mit Life connect ( und ungeschützt für Fibucontroller ) und ohne Life Connect vergeben ( Mandantenliste im Aufsperrmandant -> Fibuauswahl ) 
		/// </summary>
		/// <remarks>
		/// Das Importieren der Kreditoren aus der 10it R/F Busyness Administration kann nur 
		/// nach Mandant geschehen. unten gezeigt ist der SQL-Code mit dem der Mandant, der 
		/// in der Funktion selektiert ist, importiert wird.
		/// <code>
		///	INSERT INTO *.Konten
		///	(
		///		StammDatenID, 
		///		BeschreibungKonto, 
		///		BankKontoNr, 
		///		BLZ, 
		///		Tel1, 
		///		Fax, 
		///		EMail, 
		///		USTID, 
		///		FirmenBeschreibung, 
		///		MandNr, 
		///		SollHabenKz
		///	)	VALUES 
		///	(
		///		*.WACMandanten.ManNr, 
		///		*.WACKreditoren.Bezeichnung, 
		///		*.WACKreditoren.Bankkonto, 
		///		*.WACKreditoren.BLZ, 
		///		*.WACKreditoren.Telefon, 
		///		*.WACKreditoren.Fax, 
		///		*.WACKreditoren.EMail, 
		///		*.WACKreditoren.UStIdNr, 
		///		*.WACKreditoren.Kurzname, 
		///		*.WACMandanten.ManNr and Kanzlei=*.Mandanten.Kanzlei 
		///		'H'
		///	)
		///	UPDATE *.Personenkonten SET
		///		Postfach = [#] parsewert aus *.RulesById for (SELECT KundenPostfachANSCHRIFT1 Or KundenPostfachANSCHRIFT2 FROM *.WACKreditoren WHERE KundenKreditorenKUNDE=[nPersonenKontoNr])#
		///		Strasse = [#] parsewert aus *.RulesById for (SELECT KundenANSCHRIFT1 Or KundenANSCHRIFT2 FROM *.WACKreditoren WHERE KundenKreditorenKUNDE=[nPersonenKontoNr])#
		///		
		///	WHERE
		///		StammDatenID = [nMandantenID] AND MandNr = [nMandantenNr] AND Kanzlei = [bKanzlei]
		///	
		/// </code>
		/// </remarks>
		private void ImportKreditoren() {
			// Mirrors the debtor import against vTORDALIO_Kreditoren with KontoTyp.Kreditor, using
			// the same Kanzlei mapping, error collection and message suppression. It also copies
			// the customer number held at the supplier into KundenNr in both branches.
			try {
				Konten.SupressMessage = true;
				_sLastErrorMessage = "";
				List<string> errorList = new List<string>();

				OdbcCommand odbcCommand;

				try {
					if (WACConnection.State != ConnectionState.Open)
						WACConnection.Open();

				} catch(Exception ex) {
					throw new Exception("Fehler beim Öffnen der 10it Datenbank.\n\nBitte Überprüfen Sie die Verbindungseinstellungen im Benutzermananger unter Datei -> Einstellungen.", ex);
				}

				odbcCommand = new OdbcCommand("", WACConnection);
				odbcCommand.CommandText = "select * from vTORDALIO_Kreditoren where ManNr=? and Kanzlei=?";
				odbcCommand.Parameters.AddWithValue("", _MandantenContext.Data.MandantNr);
				//-1: Mandant ist unter einer Kanzlei anglegt und somit auch für die aufrufende Kanzlei sichtbar.
				// 0: Mandant wurde in der Fibu als eigenständiger Mandant angelegt.
				int kanzlei = 0;

				if (_MandantenContext.Data.Kanzlei > 0) {
					kanzlei = -1;
				} else {
					kanzlei = -_MandantenContext.Data.Kanzlei;
				}

				odbcCommand.Parameters.AddWithValue("", kanzlei);

				using (OdbcDataReader rdr = odbcCommand.ExecuteReader()) {
					while (rdr.Read()) {
						long loKontoNr = 0;
						long.TryParse(rdr["KontoNr"].ToString(), out loKontoNr);

						CPersonenkonto pk = this.Konten.GetPersonenkonto(loKontoNr, KontoTyp.Kreditor);
						if (pk != null) {
							pk.Bezeichung = rdr["Bezeichnung"].ToString();
							pk.FirmenBez = rdr["Kurzbezeichnung"].ToString();
							if (string.IsNullOrEmpty(pk.FirmenBez))
							{
								pk.FirmenBez = (pk.Bezeichung.Length > 50) ? pk.Bezeichung.Substring(0, 50) : pk.Bezeichung;
							}
							pk.BANKKONTO = rdr["Bankkonto"].ToString();
							pk.BLZ = rdr["BLZ"].ToString();
							pk.IBAN = rdr["IBAN"].ToString();
							pk.Kontakt.Tel1 = rdr["Telefon"].ToString();
							pk.Kontakt.Fax = rdr["Fax"].ToString();
							pk.Kontakt.EMail = rdr["EMail"].ToString();
							pk.U_ST_ID = rdr["UStIdNr"].ToString();
							string Postanscrift_Postfach = rdr["Postanschrift_Postfach"].ToString();

							// As with debtors, the update branch copies the address columns
							// directly, empty values included.
							pk.Kontakt.PLZ_AN = rdr["Hausanschrift_PLZ"].ToString(); ;
							pk.Kontakt.Ort = rdr["Hausanschrift_Ort"].ToString();
							pk.Kontakt.Land = rdr["Hausanschrift_Land"].ToString();
							pk.Kontakt.Strasse = rdr["Hausanschrift_Strasse"].ToString();
							pk.KundenNr = rdr["KdNr_bei_Lieferant"].ToString();

							if (common_cs.CHelpers.ColumnExists(rdr, "BIC"))
							{
								pk.BIC1 = rdr["BIC"].ToString();
							}

							if (!string.IsNullOrWhiteSpace(pk.Kontakt.Land))
							{
								using (OdbcConnection conKernel = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
								{
									conKernel.Open();
									UAManagement.CLKZ.LKZInfo lkzinfo = UAManagement.CLKZ.GetFromCountry(pk.Kontakt.Land, conKernel);

									if (lkzinfo != null)
										pk.LKZ = lkzinfo.LKZ;
								}
							}

							try {
								if (Konten.Edit(pk) != 0) {
									errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
								}
							} catch (Exception ex) {
								errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
							}
						} else {
							pk = new CPersonenkonto(
								loKontoNr,
								KontoTyp.Kreditor, 
								_MandantenContext.Data.MandantNr,
								_MandantenContext.Data.Kanzlei,
								_MandantenContext.Data.GlbBetriebNr,
								Context.FIBU.wac);

							pk.Bezeichung = rdr["Bezeichnung"].ToString();
							pk.FirmenBez = rdr["Kurzbezeichnung"].ToString();
							if (string.IsNullOrEmpty(pk.FirmenBez))
							{
								pk.FirmenBez = (pk.Bezeichung.Length > 50) ? pk.Bezeichung.Substring(0, 50) : pk.Bezeichung;
							}
							pk.BANKKONTO = rdr["Bankkonto"].ToString();
							pk.BLZ = rdr["BLZ"].ToString();
							pk.IBAN = rdr["IBAN"].ToString();
							pk.Kontakt.Tel1 = rdr["Telefon"].ToString();
							pk.Kontakt.Fax = rdr["Fax"].ToString();
							pk.Kontakt.EMail = rdr["EMail"].ToString();
							pk.U_ST_ID = rdr["UStIdNr"].ToString();

							if (common_cs.CHelpers.ColumnExists(rdr, "BIC"))
							{
								pk.BIC1 = rdr["BIC"].ToString();
							}

							string Postanscrift_Postfach = rdr["Postanschrift_Postfach"].ToString();
							//REP: Hier pruefen ob es sich bei Postfach um eine nummer oder Strasse handelt. 
							//     Dementsprechend Strasse oder Postfach fuellen
							bool AllCharIsNumber = true;
							// This digit test treats a space as a non-digit, so '12 34' goes to
							// Strasse here, whereas the other imports would file it as a post box.
							for (int i = 0; i < Postanscrift_Postfach.Length; i++)
							{
								if (Char.IsNumber(Postanscrift_Postfach[i]) == false || Postanscrift_Postfach[i] == ' ')
								{
									AllCharIsNumber = false;
									break;
								}
							}
							if (Postanscrift_Postfach.Length > 0)
							{
								if (AllCharIsNumber) 
									pk.Kontakt.Postfach = Postanscrift_Postfach;
								else
									pk.Kontakt.Strasse = Postanscrift_Postfach;
							}
							pk.Kontakt.Ort = rdr["Hausanschrift_Ort"].ToString();

							if (!string.IsNullOrEmpty(rdr["Hausanschrift_PLZ"].ToString())) 
							{
								pk.Kontakt.PLZ_AN = rdr["Hausanschrift_PLZ"].ToString(); ;
							}

							pk.Kontakt.Land = rdr["Hausanschrift_Land"].ToString();

							// Hausanschrift_Strasse is assigned unconditionally afterwards, so it
							// replaces any street taken from the postal field, even with an empty
							// value.
							pk.Kontakt.Strasse = rdr["Hausanschrift_Strasse"].ToString();

							pk.KundenNr = rdr["KdNr_bei_Lieferant"].ToString();

							if (!string.IsNullOrWhiteSpace(pk.Kontakt.Land))
							{
								using (OdbcConnection conKernel = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
								{
									conKernel.Open();
									UAManagement.CLKZ.LKZInfo lkzinfo = UAManagement.CLKZ.GetFromCountry(pk.Kontakt.Land, conKernel);

									if (lkzinfo != null)
										pk.LKZ = lkzinfo.LKZ;
								}
							}

							try {
								if (Konten.Add(pk) != 0) {
									errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
								}
							} catch (Exception ex) {
								errorList.Add(string.Format("Nr : {0} - {1}", pk.Nr, pk.Bezeichung));
							}
						}
					}
				}

				if (errorList.Count > 0)
				{
					_sLastErrorMessage = string.Format("Fehler bei folgenden Kreditorenn  : {0}", string.Join(",", errorList));
				}
			}
			finally {
				Konten.SupressMessage = false;
			}
		}

		/// <summary>
		/// holt den String aus der wac_cfg.ini, der SKIP_SK vorhanden hat und für die KontenNR steht. Im Debitoren/Kreditornmodus ist damit der Stammkontenamanger gemeint. 
		/// SKIP_SK bedeutet : "skip sachkonten bzw. personkonten". Mit anderen Worten wird in der ini - Datei in den entsprechenden Sektionen - 
		/// die Nummern angegeben, die beim Import ignoriert werden. 
		/// </summary>
		/// <remarks>
		/// ich muss das im 5.1 Update aufnehmen, denn somit kann man sicherstellen, dass bestimmte Stammkonten nicht in UniDes importiert werden müssen.
		/// bsp: wac_cfg.ini
		/// 
		/// [PERSONENKONTEN]
		/// SKIP_SK=70000;10000
		/// Trennung durch Strichpunkt. Danach erzeugt diese Funktion einen String zum trefferqueren für das System. In diesem Fall z.b ersetzt das System die Stammkonten mit den Nummern 70000 und 10000.
		/// Dç bei 10it im Stammkonten min+max. nummernkreis in WAC hinterlegt ist, ist dieses Feature meines erachtens nach überflüssig. Aber ich erachte denoch, dass
		/// dieses Feature wieder eingeführt werden sollte ( war bereits im 3er UniDes vorhanden ).
		/// 
		/// Solange die ini nicht angetastet wird, wird dieses Feature nicht benutzt.
		/// </remarks>
		/// <returns></returns>
		private string GetSkippedPersonenkontenString() {
			// Builds a DataTable.Select filter from the SKIP_SK key in the PERSONENKONTEN section
			// of wac_cfg.ini under the DEF_SYNC directory. The value is read into a 255-character
			// buffer, so longer lists are cut off. A missing key yields an empty string, which
			// leaves every row selected.
			string strIniPath = string.Format(@"{0}\wac_cfg.ini", _SystemContext.Data.DirectoryContext.DEF_SYNC);

			StringBuilder strbuf = new StringBuilder(255);

			common_cs.CHelpers.GetPrivateProfileString(@"PERSONENKONTEN", "SKIP_SK", "", strbuf, 255, strIniPath);
			string strReturn = string.Empty;

			if (!string.IsNullOrEmpty(strbuf.ToString()))
			{
				string[] strSkipValues = strbuf.ToString().Split(new[] { ';' });

				int i = 0;
				foreach (string strSkipValue in strSkipValues)
				{
					// The first term has no leading AND and every later term has one: '1;2;3'
					// becomes '[KontoNr]<>1 AND [KontoNr]<>2 AND [KontoNr]<>3'.
					if (i != 0)
						strReturn += " AND [KontoNr]<>" + strSkipValue;
					else
						strReturn += "[KontoNr]<>" + strSkipValue;

					++i;
				}
			}

			return strReturn;
		}

		/// <summary>
		/// Same filter construction for the SACHKONTEN section, with strDefaultValue used when the
		/// key is absent: a default of '10000;70000' gives '[KontoNr]&lt;&gt;10000 AND
		/// [KontoNr]&lt;&gt;70000'.
		/// </summary>
		private string GetSkippedSachkontenString(string strDefaultValue)
		{
			string strIniPath = string.Format(@"{0}\wac_cfg.ini", _SystemContext.Data.DirectoryContext.DEF_SYNC);

			StringBuilder strbuf = new StringBuilder(255);

			common_cs.CHelpers.GetPrivateProfileString(@"SACHKONTEN", "SKIP_SK", strDefaultValue, strbuf, 255, strIniPath);
			string strReturn = string.Empty;

			if (!string.IsNullOrEmpty(strbuf.ToString()))
			{
				string[] strSkipValues = strbuf.ToString().Split(new[] { ';' });

				int i = 0;
				foreach (string strSkipValue in strSkipValues)
				{
					if (i != 0)
						strReturn += " AND [KontoNr]<>" + strSkipValue;
					else
						strReturn += "[KontoNr]<>" + strSkipValue;

					++i;
				}
			}

			return strReturn;
		}
		#endregion
		#region "Mandantenimport"
		/// <summary>
		/// Fills the client view for the current client number, hands the rows to MandToDB, then
		/// refreshes the client info in the context. Returns 0 on success and -1 on any exception.
		/// Problems inside MandToDB that do not throw surface only through LastErrorMessage.
		/// </summary>
		public int ImportMandant() {
			try {
				DsWACTableAdapters.vTORDALIO_MandantenTableAdapter taWACMandanten = new DsWACTableAdapters.vTORDALIO_MandantenTableAdapter();
				taWACMandanten.Connection = this.WACConnection;
				int kanzlei = 0;

				// Here any positive Kanzlei becomes -1 and every other value 0, unlike the person
				// imports, which negate negative values.
				if (_MandantenContext.Data.Kanzlei > 0)
					kanzlei = -1;
				else
					kanzlei = 0;

				taWACMandanten.FillByManNrKanzlei(_dsWAC.vTORDALIO_Mandanten, _MandantenContext.Data.MandantNr, Convert.ToInt16(kanzlei));
				MandToDB(_dsWAC.vTORDALIO_Mandanten, kanzlei);

				// Import-Infos aktualisieren. 
				_MandantenContext.Data.UpdateManddantenInfo();
			} catch (Exception) {
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Opens its own main-database connection and, for each client row, updates the existing
		/// client or creates one. In the Kanzlei case the client number fills both id parts of the
		/// lookup. Once a client has been created there, nKanzlei holds that number and stays
		/// non-zero for the rows that follow.
		/// </summary>
		private void MandToDB(DsWAC.vTORDALIO_MandantenDataTable WACMandantenTable, int nKanzlei) {
			using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD)) {
				con.Open();

				MandantInfo minfo = null;

				foreach (DsWAC.vTORDALIO_MandantenRow WACMandRow in WACMandantenTable.Rows) {
					if (nKanzlei == 0) {
						minfo = Mandant.GetById(WACMandRow.ManNr, 0, (int)_SystemContext.Data.Fibu, con);
					} else {
						minfo = Mandant.GetById(WACMandRow.ManNr, WACMandRow.ManNr, (int)_SystemContext.Data.Fibu, con);
					}

						if (minfo != null) {
						Console.WriteLine("WAC-Mandant : {0} - Kanzlei : {1} - Bezeichnung : {2}\nTORDALIO-Mandant : {3} - Kanzlei : {4} - Bezeichung : {5}",
							WACMandRow.ManNr, WACMandRow.Kanzlei, WACMandRow.Bezeichnung, minfo.MANDANTENNR, minfo.KANZLEI, minfo.BESCHR);

						// Existing clients are updated field by field, and only where the source
						// value is non-empty, so blanks never erase stored data.
						if (!string.IsNullOrEmpty(WACMandRow.Kurzname)) minfo.BESCHR = WACMandRow.Kurzname;
						if (!string.IsNullOrEmpty(WACMandRow.Bankkonto)) minfo.BANKKONTO = WACMandRow.Bankkonto;
						if (!string.IsNullOrEmpty(WACMandRow.BLZ)) minfo.BLZ = WACMandRow.BLZ;
						if (!string.IsNullOrEmpty(WACMandRow.Telefon)) minfo.TEL1 = WACMandRow.Telefon;
						if (!string.IsNullOrEmpty(WACMandRow.Fax)) minfo.FAX = WACMandRow.Fax;
						if (!string.IsNullOrEmpty(WACMandRow.EMail)) minfo.EMAIL = WACMandRow.EMail;
						if (!string.IsNullOrEmpty(WACMandRow.IBAN)) minfo.IBAN = WACMandRow.IBAN;
						if (!string.IsNullOrEmpty(WACMandRow.Steuernummer)) minfo.STEUERNR = WACMandRow.Steuernummer;
						if (!string.IsNullOrEmpty(WACMandRow.UStID)) minfo.USTID = WACMandRow.UStID;
						if (!string.IsNullOrEmpty(WACMandRow.Bezeichnung)) minfo.FIRMENBEZ = WACMandRow.Bezeichnung;
						SetAdresse(WACMandRow, minfo);

						// Update failures are recorded in _sLastErrorMessage; a later failure
						// overwrites an earlier one rather than adding to it.
						if (!Mandant.Update(ref minfo, con)) {
							_sLastErrorMessage = string.Format("Fehler beim aktualisieren des Mandanten : {0} - {1}", minfo.MANDANTENNR, minfo.Error.ErrorMsg);
						}
					} else {
						Console.WriteLine("TORDALIO-Mandant nicht vorhanden");
						if (nKanzlei != 0) nKanzlei = WACMandRow.ManNr;

						// A null result, or one carrying an Error, counts as failure and skips
						// filling the fields.
						MandantInfo mb = Mandant.Create(WACMandRow.ManNr, nKanzlei, (int)_SystemContext.Data.Fibu, false, con, -1);

						if (mb == null || mb.Error != null) {
							_sLastErrorMessage = string.Format("Fehler beim anlegen des Mandanten : {0} - {1}", WACMandRow.ManNr, mb != null ? mb.Error.ErrorMsg : string.Empty);
						} else {
							// New clients get SKTOLEN 4 and zeroed debtor and creditor number
							// ranges; unlike updates, every field is copied even when empty.
							mb.SKTOLEN = 4;
							mb.BESCHR = WACMandRow.Kurzname;
							mb.BANKKONTO = WACMandRow.Bankkonto;
							mb.BLZ = WACMandRow.BLZ;
							mb.TEL1 = WACMandRow.Telefon;
							mb.FAX = WACMandRow.Fax;
							mb.EMAIL = WACMandRow.EMail;
							mb.IBAN = WACMandRow.IBAN;
							mb.STEUERNR = WACMandRow.Steuernummer;
							mb.USTID = WACMandRow.UStID;
							mb.FIRMENBEZ = WACMandRow.Bezeichnung;
							mb.DEBIVON = 0;
							mb.DEBIBIS = 0;
							mb.KREDIVON = 0;
							mb.KREDIBIS = 0;
							SetAdresse(WACMandRow, mb);
							if (!Mandant.Update(ref mb, con)) {
								if (mb.Error != null)
									_sLastErrorMessage = string.Format("Fehler beim anlegen des Mandanten : {0} - {1}", WACMandRow.ManNr, mb.Error.ErrorMsg);
								else
									_sLastErrorMessage = string.Format("Fehler beim anlegen des Mandanten : {0}", WACMandRow.ManNr);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies street, place and postcode only when non-empty, and maps a non-blank country name
		/// to a country code through a lookup on a fresh connection.
		/// </summary>
		private void SetAdresse(DsWAC.vTORDALIO_MandantenRow WACMandRow, MandantInfo minfo) {
			if (!String.IsNullOrEmpty(WACMandRow.Adresse_Strasse)) minfo.STRASSE = WACMandRow.Adresse_Strasse;
			if (!String.IsNullOrEmpty(WACMandRow.Adresse_Ort)) minfo.ORT = WACMandRow.Adresse_Ort;
			if (!String.IsNullOrEmpty(WACMandRow.Adresse_PLZ)) {
				minfo.PLZ = WACMandRow.Adresse_PLZ;
			}

			if (!string.IsNullOrWhiteSpace(WACMandRow.Adresse_Land))
			{
				using (OdbcConnection conKernel = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					conKernel.Open();
					UAManagement.CLKZ.LKZInfo lkzinfo = UAManagement.CLKZ.GetFromCountry(WACMandRow.Adresse_Land, conKernel);

					if (lkzinfo != null)
						minfo.LKZ = lkzinfo.LKZ;
				}
			}
		}
		#endregion
		#region "Sachkonten"
#pragma warning disable 1591
		/// <summary>
		/// Imports nominal accounts for the current client and fiscal year in two passes: first
		/// from vTORDALIO_Rahmenkonten, then from vTORDALIO_Stammkonten. Both passes are filtered
		/// in memory by the SACHKONTEN skip setting. An existing account is edited only when its
		/// description differs, and then with BetriebsNr reset to 0; a missing one is added with
		/// the client's numbers. Failures are collected in errorList, and the method returns true
		/// whenever it completes.
		/// </summary>
		public bool ImportSK(string strBUPeriode) {
			_sLastErrorMessage = "";
			List<string> errorList = new List<string>();
			string strFilter = GetSkippedSachkontenString("10000;70000");
			// The second call replaces the first result, so only the ini value, with no default,
			// decides the filter used below.
			strFilter = GetSkippedSachkontenString("");
			_taWACRahmenkonten = new DsWACTableAdapters.vTORDALIO_RahmenkontenTableAdapter();
			_taWACRahmenkonten.Connection = this.WACConnection;
			_taWACStammkonten = new DsWACTableAdapters.vTORDALIO_StammkontenTableAdapter();
			_taWACStammkonten.Connection = this.WACConnection;

			DateTime wjDatetimeFormat = common_cs.CHelpers.GetFormatedWJ(strBUPeriode);

			// DateTime im WAC-Format : 0 1 0 1 0 1 0 0 : 1 1: 0 0:  0 0 
			// wird ein solches Datum nicht übergeben, und das RJ als "YYYY1231" zusammengeschrieben
			if (string.Equals(wjDatetimeFormat.ToString(), "01.01.0001 00:00:00")) {
				string strWJ = (DateTime.Now.Year - 1).ToString() + "0101 00:00:00";
				wjDatetimeFormat = DateTime.ParseExact(strWJ, "yyyyMMdd HH:mm:ss", null);
			}

			if (!string.Equals(wjDatetimeFormat.ToString(), "01.01.0001 00:00:00")) {
				_taWACRahmenkonten.ClearBeforeFill = true;

				// Kanzlei 0 is passed as 0 and any other value, negatives included, as -1; the
				// Stammkonten pass below splits differently, turning only positive values into -1.
				if (_MandantenContext.Data.Kanzlei == 0)
					_taWACRahmenkonten.FillByKanzleiManNr(_dsWAC.vTORDALIO_Rahmenkonten, Convert.ToInt16(_MandantenContext.Data.Kanzlei), _MandantenContext.Data.MandantNr, wjDatetimeFormat, wjDatetimeFormat);
				else
					_taWACRahmenkonten.FillByKanzleiManNr(_dsWAC.vTORDALIO_Rahmenkonten, -1, _MandantenContext.Data.MandantNr, wjDatetimeFormat, wjDatetimeFormat);

				DsWAC.vTORDALIO_RahmenkontenRow[] rahmenRows = (DsWAC.vTORDALIO_RahmenkontenRow[])_dsWAC.vTORDALIO_Rahmenkonten.Select(strFilter);
				CSachkonto sk = null;
				// Für den Fall, dass eine Sachkonto mehrfach in der Sicht vTORDALIO_Rahmenkonten auftaucht: den Vorgänger statisch merken
				decimal decOldSK = 0;

				foreach (DsWAC.vTORDALIO_RahmenkontenRow rahmenRow in rahmenRows) {

					// Only a repeat directly after the same number is skipped. Because decOldSK
					// starts at 0, a first row with KontoNr 0 is skipped as well.
					if (decOldSK == (decimal)rahmenRow.KontoNr)
						continue;

					decOldSK = (decimal)rahmenRow.KontoNr;
					sk = Konten.GetSachkonto((int)rahmenRow.KontoNr);
					
					if (sk != null) {
						if (sk.StrBeschreibung != rahmenRow.Bezeichnung) {
							sk.StrBeschreibung = rahmenRow.Bezeichnung;
							sk.BetriebsNr = 0;
							try {
								if (Konten.Edit(sk, false) != 0) {
									errorList.Add(string.Format("SachkontoNr : {0} - {1}", sk.Nr, sk.StrBeschreibung));
								}
							} catch (Exception ex) {
								errorList.Add(string.Format("SachkontoNr : {0} - {1}", sk.Nr, sk.StrBeschreibung));
							}
						}
					} else {
						// New nominal accounts take the system FIBU id, the client number, Kanzlei
						// and business number from the contexts.
						sk = new CSachkonto();
						sk.Nr = (int)rahmenRow.KontoNr;
						sk.StrBeschreibung = rahmenRow.Bezeichnung;
						sk.Fibu = (int)_SystemContext.Data.Fibu;
						sk.MandNr = _MandantenContext.Data.MandantNr;
						sk.Kanzlei = _MandantenContext.Data.Kanzlei;
						sk.BetriebsNr = _MandantenContext.Data.GlbBetriebNr;

						try {
							if (Konten.Add(sk) != 0) {
								errorList.Add(string.Format("SachkontoNr : {0} - {1}", sk.Nr, sk.StrBeschreibung));
							}
						} catch (Exception ex) {
							errorList.Add(string.Format("SachkontoNr : {0} - {1}", sk.Nr, sk.StrBeschreibung));
						}
					}
				}

				_taWACStammkonten.ClearBeforeFill = true;

				if (this._MandantenContext.Data.Kanzlei > 0)
					_taWACStammkonten.FillByKonten_KanzleiMandNr(_dsWAC.vTORDALIO_Stammkonten, -1, _MandantenContext.Data.MandantNr, wjDatetimeFormat, wjDatetimeFormat);
				else
					_taWACStammkonten.FillByKonten_KanzleiMandNr(_dsWAC.vTORDALIO_Stammkonten, Convert.ToInt16(_MandantenContext.Data.Kanzlei), _MandantenContext.Data.MandantNr, wjDatetimeFormat, wjDatetimeFormat);

				DsWAC.vTORDALIO_StammkontenRow[] stammRows = (DsWAC.vTORDALIO_StammkontenRow[])_dsWAC.vTORDALIO_Stammkonten.Select(strFilter);
				sk = null;

				// This pass has no duplicate check, so a number already handled in the first pass
				// is looked up again and edited if the names differ.
				foreach (DsWAC.vTORDALIO_StammkontenRow stammRow in stammRows) {
					sk = Konten.GetSachkonto((int)stammRow.KontoNr);
					
					if (sk != null) {
						if (sk.StrBeschreibung != stammRow.Bezeichnung) {
							sk.StrBeschreibung = stammRow.Bezeichnung;
							sk.BetriebsNr = 0;
							try {
								if (Konten.Edit(sk, false) != 0) {
									errorList.Add(string.Format("SachkontoNr : {0} - {1}", sk.Nr, sk.StrBeschreibung));
								}
							} catch (Exception ex) {
								errorList.Add(string.Format("SachkontoNr : {0} - {1}", sk.Nr, sk.StrBeschreibung));
							}
						}
					} else {
						sk = new CSachkonto();
						sk.Nr = (int)stammRow.KontoNr;
						sk.StrBeschreibung = stammRow.Bezeichnung;
						sk.Fibu = (int)_SystemContext.Data.Fibu;
						sk.MandNr = _MandantenContext.Data.MandantNr;
						sk.Kanzlei = _MandantenContext.Data.Kanzlei;
						sk.BetriebsNr = _MandantenContext.Data.GlbBetriebNr;

						try {
							if (Konten.Add(sk) != 0) {
								errorList.Add(string.Format("SachkontoNr : {0} - {1}", sk.Nr, sk.StrBeschreibung));
							}
						} catch (Exception ex) {
							errorList.Add(string.Format("SachkontoNr : {0} - {1}", sk.Nr, sk.StrBeschreibung));
						}
					}
				}
			}
			return true;
		}
#pragma warning restore 1591
		#endregion

#pragma warning disable 1591
		/// <summary>
		/// Does nothing for nominal accounts and reports success.
		/// </summary>
		public bool ExportSingle(CSachkonto sk) {
			return true;
		}

		/// <summary>
		/// Routes debtors to the customer exchange file and creditors to the supplier file,
		/// returning true for both whatever the write result; nominal and finance accounts return
		/// false.
		/// </summary>
		public bool ExportSingle(CPersonenkonto pk) {
			int nDirektExport = GetDirektExportKonten();

			switch (pk.SA) {
				case KontoTyp.Sachkonto:
					//Hier kommen wir nicht hin. Sachkonten exportieren wir gar nicht mit diesem Interface.
					return false;
				case KontoTyp.Debitor:
					Console.WriteLine(@"Debitor : Kunde.mta");
					WriteKundeMTA(pk);
					break;
				case KontoTyp.Kreditor:
					Console.WriteLine(@"Kreditor : Lieferant.mta");
					WriteLieferantMTA(pk);
					break;
				case KontoTyp.Finanzbuchhaltungskonto:
					//Hier kommen wir nicht hin. Finanzkonten exportieren wir gar nicht mit diesem Interface.
					return false;
			}

			return true;
		}

		/// <summary>
		/// Gibt zurück, ob direkt (mit KUlIImport.exe) übertragen (1) oder die Konten nur geschrieben  (0) werden sollen.
		/// Wert aus der Datei user-ini wird herangezogen.
		/// </summary>
		/// <returns></returns>
		private int GetDirektExportKonten()
		{
			//Gibt an, ob direkt (mit KUlIImport.exe) übertragen (1) oder die Konten nur geschrieben  (0) werden sollen
			int nDirektExport = common_cs.CHelpers.GetPrivateProfileInt("WAC", "DIREKTEXPORT_KONTEN", 1, _UserContext.Data.StrUserIni);
			// Reads DIREKTEXPORT_KONTEN from the WAC section of the user ini, defaulting to 1 when
			// absent: 0 means write the file only, and 1 means also start the import executable.
			return nDirektExport;
		}

		/// <summary>
		/// Der Austauschpfad wo die zu erstellende Datei gespeichert werden soll. 
		/// </summary>
		/// <returns></returns>
		private string GetAustauschPfad()
		{
			// Returns the exchange directory: the user's WAC_DIR_AUSTAUSCHPFAD when it is set and
			// exists, otherwise DEF_TMP plus '\WAC', which is then saved back into the user
			// context. The directory is created if missing, so callers can write into it directly.
			string strIniPath = @"";

			StringBuilder strbuf = new StringBuilder(256);
			string strValue = "";

			strIniPath = common_cs.CHelpers.CleanPath(_UserContext.Data.DEF_TMP);

			strIniPath += @"\WAC";
			strValue = _UserContext.Data.WAC_DIR_AUSTAUSCHPFAD;
			if (String.IsNullOrEmpty(strValue) || !System.IO.Directory.Exists(strValue))
			{
				_UserContext.Data.WAC_DIR_AUSTAUSCHPFAD = strIniPath;
				strValue = strIniPath.ToString();
			}

			if (!System.IO.Directory.Exists(strValue))
				System.IO.Directory.CreateDirectory(strValue);

			return strValue;
		}

		/// <summary>
		/// Writes one creditor account as Lieferant.mta in the exchange directory in a nested block
		/// format: each [name] section is closed by [END], and the file ends with '&lt;END&gt;' and
		/// END_OF_FILE. Depending on DIREKTEXPORT_KONTEN it then either shows a message or starts
		/// the import executable with the /LI switch.
		/// </summary>
		private bool WriteLieferantMTA(CPersonenkonto pk)
		{
			string strIniPath = GetAustauschPfad();
			strIniPath += @"\Lieferant.mta";

			// The writer overwrites any earlier Lieferant.mta and encodes with the Windows-1250
			// code page.
			System.IO.TextWriter twMTA = new System.IO.StreamWriter(strIniPath, false, System.Text.Encoding.GetEncoding("windows-1250"));

			twMTA.WriteLine("ExportedSystem=\"Unides\"\r\nLangVer=\"3.00\"\r\nWorkstationID=\"0\"\r\nCodePage=\"ANSI\"\r\nComment=\"Export von Lieferantenkonten\"");

			DateTime ct = System.DateTime.Now;
			// The block stamp uses the current local time, with day, month and time parts not
			// zero-padded.
			twMTA.WriteLine(@"<Block," + ct.Day + @"." + ct.Month + @"." + ct.Year + " " + ct.Hour + ":" + ct.Minute + ":" + ct.Second + ">");

			twMTA.WriteLine(string.Format("[Lieferant]\r\n  plLILiefNr={0}\r\n  [METATEXT, psBezeichnung]\r\n{1}\r\n[END]", pk.Nr, pk.Bezeichung));

			// The client short name is fetched from the main database for the account's client
			// number and Kanzlei.
			twMTA.WriteLine(string.Format("  [plMandantID]\r\n    plManNr={0}\r\n    psKurzname={1}\r\n  [END]", pk.MandNr, GetMandBeschreibung(pk.MandNr, pk.Kanzlei)));

			// The customer number held at the supplier is written only when it is not blank.
			if (!string.IsNullOrWhiteSpace(pk.KundenNr))twMTA.WriteLine(string.Format(@"pdNummerBeiLief={0}", pk.KundenNr));

			twMTA.WriteLine(string.Format("  [METATEXT, psKurzname]\r\n{0}\r\n  [END]\r\n  pbyVorzugswaehrung=1",
			pk.FirmenBez));

			if (pk.U_ST_ID != null)
				if (pk.U_ST_ID.Length > 0)
				{
					twMTA.WriteLine(string.Format(@"  psUSTIdFK={0}", pk.U_ST_ID));
				}

			string Strasse = "";

			// Strasse falls back to the post box only when the street is an empty string; a null
			// street leaves it empty.
			if (pk.Kontakt.Strasse != null)
				if (pk.Kontakt.Strasse.Length > 0)
					Strasse = pk.Kontakt.Strasse;
				else if (pk.Kontakt.Postfach.Length > 0)
					Strasse = pk.Kontakt.Postfach;

			twMTA.WriteLine("  [poAnschrift]\r\n    plAdrTyp=1");

      // A postcode is written only when it is not '0', not blank and shorter than six characters:
      // '12345' passes, '123456' is left out.
      if(pk.Kontakt.PLZ_AN != "0" && !string.IsNullOrWhiteSpace(pk.Kontakt.PLZ_AN))
			if(!string.IsNullOrWhiteSpace(pk.Kontakt.PLZ_AN) &&	pk.Kontakt.PLZ_AN.Length < 6)
				{
					twMTA.WriteLine(string.Format(@"    psPLZ={0}", pk.Kontakt.PLZ_AN));
				}
			
			if (Strasse != null)
				if (Strasse.Length > 0)
				{
					twMTA.WriteLine(string.Format(@"    psStrasse={0}", Strasse));
				}

			if (pk.Kontakt.Ort != null)
				if (pk.Kontakt.Ort.Length > 0)
				{
					twMTA.WriteLine(string.Format(@"    psOrt={0}", pk.Kontakt.Ort));
				}

			if (!string.IsNullOrWhiteSpace(pk.LKZ))
			{
				using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					con.Open();

					UAManagement.CLKZ.LKZInfo lkzinfo = CLKZ.GetLKZInfo(pk.LKZ, con);
					if (lkzinfo != null)
					{
						// The poLand header carries the length of the country name, so a
						// seven-letter name gives [poLand,7].
						twMTA.WriteLine(string.Format(@"    [poLand,{0}]", lkzinfo.Country.Length));
						twMTA.WriteLine(@"        psIsoCode=" + pk.LKZ);
						twMTA.WriteLine(@"        psBezeichnung=" + lkzinfo.Country);
						twMTA.WriteLine(@"    [END]");
					}
				}
			}

			twMTA.WriteLine(@"  [END]");

			// A post box gets its own postal-address section, written as its street value.
			if (!String.IsNullOrEmpty(pk.Kontakt.Postfach))
			{
				twMTA.WriteLine(@"  [poPostAnschrift]" + "\r\n");
				twMTA.WriteLine(string.Format(@"    psStrasse={0}" + "\r\n", pk.Kontakt.Postfach));
				twMTA.WriteLine(@"  [END]");
			}

			if (pk.Kontakt.Tel1 != null)
				if (pk.Kontakt.Tel1.Length > 0)
				{
					// Telephone, fax and e-mail each become a communication section with type
					// codes 1, 2 and 3; the second phone number is written without the main flag.
					twMTA.WriteLine(string.Format("  [poKommunikation]\r\n    psNummer={0}\r\n    pbHauptflag=True\r\n    [poKommunikationTyp]\r\n      plKomMittTyp=1\r\n      psBezeichnung=Telefon\r\n    [END]\r\n  [END]", pk.Kontakt.Tel1));
				}

			if (pk.Kontakt.Tel2 != null)
				if (pk.Kontakt.Tel2.Length > 0)
				{
					twMTA.WriteLine(string.Format("  [poKommunikation]\r\n    psNummer={0}\r\n    [poKommunikationTyp]\r\n      plKomMittTyp=1\r\n      psBezeichnung=Telefon\r\n    [END]\r\n  [END]", pk.Kontakt.Tel2));
				}

			if (pk.Kontakt.Fax != null)
				if (pk.Kontakt.Fax.Length > 0)
				{
					twMTA.WriteLine(string.Format("  [poKommunikation]\r\n    psNummer={0}\r\n    pbHauptflag=True\r\n    [poKommunikationTyp]\r\n      plKomMittTyp=2\r\n      psBezeichnung=Fax\r\n    [END]\r\n  [END]", pk.Kontakt.Fax));
				}

			if (pk.Kontakt.EMail != null)
				if (pk.Kontakt.EMail.Length > 0)
				{
					twMTA.WriteLine(string.Format("  [poKommunikation]\r\n    psNummer={0}\r\n    pbHauptflag=True\r\n    [poKommunikationTyp]\r\n      plKomMittTyp=3\r\n      psBezeichnung=E-Mail\r\n    [END]\r\n  [END]", pk.Kontakt.EMail));
				}

			if ((pk.BANKKONTO != null) && (pk.BANKKONTO.Length > 0))
			{
				// With an account number, the full bank section is written with spaces removed
				// from number, IBAN, BLZ and BIC; with only an IBAN, a short section is written.
				// The second bank account follows the same rule.
				twMTA.WriteLine(string.Format("  [poBankkonto]\r\n    psKontonummer={0}\r\n    psIBAN={1}\r\n    [poBank]\r\n      psBLZ={2}\r\n      psSWIFTCode={3}\r\n    [END]\r\n  [END]", pk.BANKKONTO.Replace(" ", ""), pk.IBAN.Replace(" ", ""), pk.BLZ.Replace(" ", ""), pk.BIC1.Replace(" ", "")));
			}
			else if ((pk.IBAN != null) && (pk.IBAN.Length > 0))
			{
				twMTA.WriteLine(string.Format("  [poBankkonto]\r\n    psIBAN={0}\r\n  [END]", pk.IBAN.Replace(" ", "")));
			}

			if ((pk.BANKKONTO2 != null) && (pk.BANKKONTO2.Length > 0))
			{
				twMTA.WriteLine(string.Format("  [poBankkonto]\r\n    psKontonummer={0}\r\n    psIBAN={1}\r\n    [poBank]\r\n      psBLZ={2}\r\n      psSWIFTCode={3}\r\n    [END]\r\n  [END]", pk.BANKKONTO2.Replace(" ", ""), pk.IBAN2.Replace(" ", ""), pk.BLZ2.Replace(" ", ""), pk.BIC2.Replace(" ", "")));
			}
			else if ((pk.IBAN2 != null) && (pk.IBAN2.Length > 0))
			{
				twMTA.WriteLine(string.Format("  [poBankkonto]\r\n    psIBAN={0}\r\n  [END]", pk.IBAN2.Replace(" ", "")));
			}
			twMTA.WriteLine(@"[END]");
			twMTA.WriteLine("<END>\r\nEND_OF_FILE");

			// The file is flushed and closed before any external process is started, so that
			// process reads the complete file.
			twMTA.Flush();
			twMTA.Close();

			int nDirektExport = GetDirektExportKonten();
			string strParams = string.Empty;

			switch (nDirektExport)
			{
				case 0:
					Console.WriteLine(@"Kein Direkt-Import");
					MessageBox.Show(string.Format("Die Austauschdatei : \n{0} \n wurde erfolgreich geschrieben.", strIniPath), "Austauschdatei", MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case 1:
					Console.WriteLine(@"Direkt-Import");
					//Kanzleimandant ?
					if (this._MandantenContext.Data.Kanzlei > 0)
					{
						// Kanzlei clients use /K and others /M before the client number; login and
						// password are appended only when a user name was loaded in the
						// constructor. Example: client 12 without a login gives '/M12 /LI /D'
						// followed by the file path.
						if (_strWACUser.Length > 0)
							strParams = string.Format(@"/K{0} /LI /D{1} /login:{2} /pwd:{3}", pk.MandNr, strIniPath, _strWACUser, _strWACPwd); //DW36863: Aufruf von KuliImport angepasst!
						else
							strParams = string.Format(@"/K{0} /LI /D{1}", pk.MandNr, strIniPath); //DW36863: Aufruf von KuliImport angepasst!
					}
					else
					{
						if (_strWACUser.Length > 0)
							strParams = string.Format(@"/M{0} /LI /D{1} /login:{2} /pwd:{3}", pk.MandNr, strIniPath, _strWACUser, _strWACPwd); //DW36863: Aufruf von KuliImport angepasst!
						else
							strParams = string.Format(@"/M{0} /LI /D{1}", pk.MandNr, strIniPath); //DW36863: Aufruf von KuliImport angepasst!
					}
					break;
			}

			if (nDirektExport == 0)
				return true;

			StringBuilder strbuf = new StringBuilder(256);
			// The install path comes from INSTALLPATH in the WAC section of the main ini; the
			// executable is looked for there first, then in its BIN subfolder.
			common_cs.CHelpers.GetPrivateProfileString(@"WAC", "INSTALLPATH", "", strbuf, 255, _SystemContext.Data.DirectoryContext.UnidesIniPath);
			string strFile = System.IO.Path.Combine(strbuf.ToString(), "KuliImport.exe");
			if (!System.IO.File.Exists(strFile))
			{
				strFile = System.IO.Path.Combine(strbuf.ToString(), @"BIN\KuliImport.exe");
			}
			if (!System.IO.File.Exists(strFile))
			{

				// If the executable is not found in either place, the user is told where the file
				// was written, and the method returns false.
				MessageBox.Show(string.Format("Der direkte Personenexport ist fehlgeschlagen.\nKuLiImport.exe wurde nicht gefunden!\nDie Konten wurden nach\n{0} exportiert", strIniPath), "DirektExport", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Every DIREKTEXPORT_KONTEN value other than 0 reaches this point; for values other
			// than 1, the argument string stays empty.
			common_cs.CHelpers.StartProcess(strFile, strParams, true);
			return true;
		}

		/// <summary>
		/// Looks up the client by number, Kanzlei and FIBU id on a fresh connection and returns its
		/// BESCHR, or an empty string when the result carries an error.
		/// </summary>
		private object GetMandBeschreibung(int nMandNr, int nKanzlei)
		{
			MandantInfo rec = null;
			string strReturn = string.Empty;

			using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD)) {

				con.Open();
				rec = Mandant.GetById(nMandNr, nKanzlei, (int)_SystemContext.Data.Fibu, con);

				if (rec.Error == null)
					strReturn = rec.BESCHR;
			}

			return strReturn;
		}

		/// <summary>
		/// Debtor counterpart of WriteLieferantMTA: it writes Kunde.mta with a [Kunde] section and
		/// uses the /KU switch. Unlike the supplier file, it writes no supplier customer number,
		/// and it writes any non-blank postcode shorter than six characters, '0' included.
		/// </summary>
		private bool WriteKundeMTA(CPersonenkonto pk)
		{
			string strIniPath = GetAustauschPfad();
			strIniPath += @"\Kunde.mta";

			System.IO.TextWriter twMTA = new System.IO.StreamWriter(strIniPath, false, System.Text.Encoding.GetEncoding("windows-1250"));

			twMTA.WriteLine("ExportedSystem=\"Unides\"\r\nLangVer=\"3.00\"\r\nWorkstationID=\"0\"\r\nCodePage=\"ANSI\"\r\nComment=\"Export von Kundenkonto\"");

			DateTime ct = System.DateTime.Now;
			twMTA.WriteLine(@"<Block," + ct.Day + @"." + ct.Month + @"." + ct.Year + " " + ct.Hour + ":" + ct.Minute + ":" + ct.Second + ">");

			twMTA.WriteLine(string.Format("[Kunde]\r\n  plKundeNr={0}\r\n  [METATEXT, psBezeichnung]\r\n{1}\r\n[END]", pk.Nr, pk.Bezeichung));

			twMTA.WriteLine(string.Format("  [plMandantID]\r\n    plManNr={0}\r\n    psKurzname={1}\r\n  [END]", pk.MandNr, GetMandBeschreibung(pk.MandNr, pk.Kanzlei)));

			twMTA.WriteLine(string.Format("  [METATEXT, psKurzname]\r\n{0}\r\n  [END]\r\n  pbyVorzugswaehrung=1",
			pk.FirmenBez));

			if (pk.U_ST_ID != null)
				if (pk.U_ST_ID.Length > 0)
				{
					twMTA.WriteLine(string.Format(@"  psUSTIdFK={0}", pk.U_ST_ID));
				}

			string Strasse = "";
			if (pk.Kontakt.Strasse != null)
				if (pk.Kontakt.Strasse.Length > 0)
					Strasse = pk.Kontakt.Strasse;
				else if (pk.Kontakt.Postfach.Length > 0)
					Strasse = pk.Kontakt.Postfach;

			twMTA.WriteLine("  [poAnschrift]\r\n   plAdrTyp=1");

			if(!string.IsNullOrWhiteSpace(pk.Kontakt.PLZ_AN) &&	pk.Kontakt.PLZ_AN.Length < 6)
			{
				twMTA.WriteLine(string.Format(@"    psPLZ={0}", pk.Kontakt.PLZ_AN));
			}

			// Strasse starts as an empty string, so its length can be read without a null check.
			if (Strasse.Length > 0)
				twMTA.WriteLine(string.Format(@"    psStrasse={0}", Strasse));

			if (pk.Kontakt.Ort != null)
				if (pk.Kontakt.Ort.Length > 0)
					twMTA.WriteLine(string.Format(@"    psOrt={0}", pk.Kontakt.Ort));

			if (!string.IsNullOrWhiteSpace(pk.LKZ))
			{
				using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					con.Open();

					UAManagement.CLKZ.LKZInfo lkzinfo = CLKZ.GetLKZInfo(pk.LKZ, con);
					if (lkzinfo != null)
					{
						twMTA.WriteLine(string.Format(@"    [poLand,{0}]", lkzinfo.Country.Length));
						twMTA.WriteLine(@"        psIsoCode=" + pk.LKZ);
						twMTA.WriteLine(@"        psBezeichnung=" + lkzinfo.Country);
						twMTA.WriteLine(@"    [END]");
					}
				}
			}

			twMTA.WriteLine(@"  [END]");

			if (!String.IsNullOrEmpty(pk.Kontakt.Postfach))
			{
				twMTA.WriteLine(@"  [poPostAnschrift]" + "\r\n");
				twMTA.WriteLine(string.Format(@"    psStrasse={0}" + "\r\n", pk.Kontakt.Postfach));
				twMTA.WriteLine(@"  [END]");
			}

			if (pk.Kontakt.Tel1 != null)
				if (pk.Kontakt.Tel1.Length > 0)
				{
					twMTA.WriteLine(string.Format("  [poKommunikation]\r\n    psNummer={0}\r\n    pbHauptflag=True\r\n    [poKommunikationTyp]\r\n      plKomMittTyp=1\r\n      psBezeichnung=Telefon\r\n    [END]\r\n  [END]", pk.Kontakt.Tel1));
				}

			if (pk.Kontakt.Tel2 != null)
				if (pk.Kontakt.Tel2.Length > 0)
				{
					twMTA.WriteLine(string.Format("  [poKommunikation]\r\n    psNummer={0}\r\n    [poKommunikationTyp]\r\n      plKomMittTyp=1\r\n      psBezeichnung=Telefon\r\n    [END]\r\n  [END]", pk.Kontakt.Tel2));
				}

			if (pk.Kontakt.Fax != null)
				if (pk.Kontakt.Fax.Length > 0)
				{
					twMTA.WriteLine(string.Format("  [poKommunikation]\r\n    psNummer={0}\r\n     pbHauptflag=True\r\n       [poKommunikationTyp]\r\n      plKomMittTyp=2\r\n      psBezeichnung=Fax\r\n    [END]\r\n  [END]", pk.Kontakt.Fax));
				}

			if (pk.Kontakt.EMail != null)
				if (pk.Kontakt.EMail.Length > 0)
				{
					twMTA.WriteLine(string.Format("  [poKommunikation]\r\n    psNummer={0}\r\n     pbHauptflag=True\r\n     [poKommunikationTyp]\r\n      plKomMittTyp=3\r\n      psBezeichnung=E-Mail\r\n    [END]\r\n" + "\r" +
					@"  [END]", pk.Kontakt.EMail));
				}

			if ((pk.BANKKONTO != null) && (pk.BANKKONTO.Length > 0))
			{
				twMTA.WriteLine(string.Format("  [poBankkonto]\r\n    psKontonummer={0}\r\n    psIBAN={1}\r\n    [poBank]\r\n      psBLZ={2}\r\n    psSWIFTCode={3}\r\n    [END]\r\n  [END]", pk.BANKKONTO.Replace(" ", ""), pk.IBAN.Replace(" ", ""), pk.BLZ.Replace(" ", ""), pk.BIC1.Replace(" ", "")));
			}
			else if ((pk.IBAN != null) && (pk.IBAN.Length > 0))
			{
				twMTA.WriteLine(string.Format("  [poBankkonto]\r\n    psIBAN={0}\r\n  [END]", pk.IBAN.Replace(" ", "")));
			}

			if ((pk.BANKKONTO2 != null) && (pk.BANKKONTO2.Length > 0))
			{
				twMTA.WriteLine(string.Format("  [poBankkonto]\r\n    psKontonummer={0}\r\n    psIBAN={1}\r\n    [poBank]\r\n      psBLZ={2}\r\n    psSWIFTCode={3}\r\n    [END]\r\n  [END]", pk.BANKKONTO2.Replace(" ", ""), pk.IBAN2.Replace(" ", ""), pk.BLZ2.Replace(" ", ""), pk.BIC2.Replace(" ", "")));
			}
			else if ((pk.IBAN2 != null) && (pk.IBAN2.Length > 0))
			{
				twMTA.WriteLine(string.Format("  [poBankkonto]\r\n    psIBAN={0}\r\n  [END]", pk.IBAN2.Replace(" ", "")));
			}
			twMTA.WriteLine(@"[END]");
			twMTA.WriteLine("<END>\r\nEND_OF_FILE");

			twMTA.Flush();
			twMTA.Close();

			int nDirektExport = GetDirektExportKonten();
			string strParams = string.Empty;

			switch (nDirektExport)
			{
				case 0:
					Console.WriteLine(@"Kein Direkt-Import");
					MessageBox.Show(string.Format("Die Austauschdatei : \n{0} \n wurde erfolgreich geschrieben.", strIniPath), "Austauschdatei", MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case 1:
					Console.WriteLine(@"Direkt-Import");
					//Kanzleimandant ?
					if (this._MandantenContext.Data.Kanzlei > 0)
					{
						if (_strWACUser.Length > 0)
							strParams = string.Format(@"/K{0} /KU /D{1} /login:{2} /pwd:{3}", pk.MandNr, strIniPath, _strWACUser, _strWACPwd);
						else
							strParams = string.Format(@"/K{0} /KU /D{1}", pk.MandNr, strIniPath);
					}
					else
					{
						if (_strWACUser.Length > 0)
							strParams = string.Format(@"/M{0} /KU /D{1} /login:{2} /pwd:{3}", pk.MandNr, strIniPath, _strWACUser, _strWACPwd);
						else
							strParams = string.Format(@"/M{0} /KU /D{1}", pk.MandNr, strIniPath);
					}
					break;
			}

			if (nDirektExport == 0)
				return true;

			StringBuilder strbuf = new StringBuilder(256);

			common_cs.CHelpers.GetPrivateProfileString(@"WAC", "INSTALLPATH", "", strbuf, 255, _SystemContext.Data.DirectoryContext.UnidesIniPath);
			string strFile = System.IO.Path.Combine(strbuf.ToString(), "KuliImport.exe");
			if (!System.IO.File.Exists(strFile))
			{
				strFile = System.IO.Path.Combine(strbuf.ToString(), @"BIN\KuliImport.exe");
			}
			if (!System.IO.File.Exists(strFile))
			{
				//KuLiImport.exe nicht vorhanden!
				MessageBox.Show(string.Format("Der direkte Personenexport ist fehlgeschlagen.\nKuLiImport.exe wurde nicht gefunden!\nDie Konten wurden nach\n{0} exportiert", strIniPath), "DirektExport", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;
			}

			// The import executable is started with the built arguments; the method then reports
			// success.
			common_cs.CHelpers.StartProcess(strFile, strParams, true);
			return true;
		}

		#region "Connection"
		/// <summary>
		/// Gets the last error message.
		/// </summary>
		/// <value>The last error message.</value>
		public string LastErrorMessage {
			get { return _sLastErrorMessage; }
		}

		/// <summary>
		/// Closes the Connection
		/// </summary>
		/// <remarks>
		/// Using this function before, the connectios to the 10it busyness administration ( life 
		/// controller interface ) has been closed. 
		/// </remarks>
		public bool Close() {
			// Closes whichever connections are open but keeps the objects, so the properties
			// reopen them on the next access; returns true in every case.
			if (_WACconnection != null) {
				if (_WACconnection.State == ConnectionState.Open)
					_WACconnection.Close();
			}

			if (_BDVconnection != null) {
				if (_BDVconnection.State == ConnectionState.Open)
					_BDVconnection.Close();
			}
			return true;
		}

#pragma warning restore 1591
		#endregion

		#region "BU-Periode setzen"
		/// <summary>
		/// Setzt die vorgegebene Bu-Periode im Controller und ihn somit für die Umsätze im Ordnerimport.
		/// <para>Gebraucht u.a. vom Abgleichdialog</para>
		/// </summary>
		/// <param name="nMandNr">Der Mandant, für den die BU-Periode gesetzt werden soll.</param>
		/// <param name="strBuPeriode">Die zu setzende BU-Periode</param>
		public bool SetBuPeriode(int nMandNr, string strBuPeriode) {
			// Only stores the period, whatever nMandNr is; the value is read back through
			// BUPeriode.
			_strBuPeriode = strBuPeriode;
			return true;
		}

		/// <summary>
		/// Liefert den gesetzen BU-Perioden-Qualifier.
		/// </summary>
		public string BUPeriode {
			get { return _strBuPeriode; }
		}
		#endregion

		#region "Datenexport zur FIBU"
		/// <summary>
		/// Legt fest, ob der automatische Datenexport unterstützt wird
		/// <para>Falls nicht, dürfen alle Funktionen aus 'Datenexport zur FIBU' nicht aufgerufen werden. Das würde jedoch eine Exception auslösen.</para>
		/// </summary>
		public bool AutoExport
		{
			// Defaults to true through the field initializer; the CanExport properties below
			// mirror it.
			get { return _bAutoExport; }
			set { _bAutoExport = value; }
		}
		#endregion

		#region "BW-Export"

#pragma warning disable 1591
		/// <summary>
		/// The booking-data export overloads have empty bodies and return without doing anything.
		/// </summary>
		public void ExportBW(CCapUDDocument doc, string sBUPeriode, int iMandNr, string sKuerzel, string sDir) { }
		public void ExportBW(CFolder folder, string sBUPeriode, int iMandNr, string sKuerzel, string sDir) { }
		public void ExportBW(CStack stack, string sBUPeriode, int iMandNr, string sKuerzel, string sDir) { }
		#endregion

		#region Validierung

		#region AlleFelderValidieren
		/// <summary>
		/// Accepts every input as valid.
		/// </summary>
		public bool ValidateAllFields(Dictionary<string, string> PruefData) {
			return true;
		}
		#endregion

		#endregion

		/// <summary>
		/// Methode wird aufgerufen, sobald der Mandant gewechselt wird (Aufsperren oder ändern).
		/// Die Methode OnMandantChanged muss dabei von allen externen Fibucontrollern implementiert werden.
		/// </summary>
		public void OnMandantChanged()
		{
		}

		//KOSTENSTELLEN
#pragma warning disable 1591
		public bool CanExportKostenstellen {
			get {
				return false;
			}
		}

		public bool CanImportKostenstellen {
			get {
				return false;
			}
		}

		/// <summary>
		/// Cost centres are neither imported nor exported by this connector; all of these members
		/// report false.
		/// </summary>
		public bool ImportKostenstellen() {
			return false;
		}

		public bool ExportSingle(UDKostenStelleInfo kostenstelle)
		{
			return false;
		}
#pragma warning restore 1591
		//KOSTENSTELLEN ENDE

		public bool SupportStammImportV3 {
			get { return false; }
		}

		public bool SupportStammExportV3 {
			get { return false; }
		}

		/// <summary>
		/// Each CanExport flag simply reflects _bAutoExport.
		/// </summary>
		public bool CanExportSinglePK { get { return _bAutoExport ? true : false; } }

		public bool CanExportSingleSK { get { return _bAutoExport ? true : false; } }

		public bool CanExportAllSK { get { return _bAutoExport ? true : false; } }

		public bool CanExportAllPK { get { return _bAutoExport ? true : false; } }

		/// <summary>
		/// Dispatches to the debtor or creditor import and shows any exception as an error message
		/// instead of passing it on; nominal and finance kinds do nothing. Returns true in all
		/// cases, so failures show only through LastErrorMessage or the message box.
		/// </summary>
		public bool ImportPK(string strBuPeriode, KontoTyp kontotyp) {
			switch (kontotyp) {
				case KontoTyp.Sachkonto:
					break;
				case KontoTyp.Debitor:
					try {
						ImportDebitoren();
					} catch (Exception ex) {
						_SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "Fehler");
					}
					break;
				case KontoTyp.Kreditor:
					try {
						ImportKreditoren();
					} catch (Exception ex) {
						_SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "Fehler");
					}
					break;
				case KontoTyp.Finanzbuchhaltungskonto:
					break;
			}

			return true;
		}

		/// <summary>
		/// Created in the constructor and reused by every import as the target of the view fills.
		/// </summary>
		private DsWAC _dsWAC = null;
		/// <summary>
		/// Replaced with a new adapter on each Stammkonten or nominal import and bound to
		/// WACConnection at that point.
		/// </summary>
		private DsWACTableAdapters.vTORDALIO_StammkontenTableAdapter _taWACStammkonten = null;
		private DsWACTableAdapters.vTORDALIO_RahmenkontenTableAdapter _taWACRahmenkonten = null;
		/// <summary>
		/// Cached connections behind WACConnection and TORDALIOConnection; Close closes them
		/// without discarding them.
		/// </summary>
		private OdbcConnection _WACconnection = null;
		private OdbcConnection _BDVconnection = null;
		private CKonten _konten = null;
		private CMandantContext _MandantenContext = null;
		/// <summary>
		/// Accounting login loaded by GetWACUsrPwd; after construction the password field holds the
		/// decrypted text, and both are added to the import executable's arguments when the user
		/// name is non-empty.
		/// </summary>
		private string _strWACUser = string.Empty;
		private string _strWACPwd = string.Empty;
		private CSystemContext _SystemContext = null;
		private CUserContext _UserContext = null;
		/// <summary>
		/// Reset to empty at the start of each person and nominal import; MandToDB only sets it on
		/// failure, so after a client import it can still hold text from an earlier call.
		/// </summary>
		private string _sLastErrorMessage = string.Empty;
		private string _strBuPeriode = string.Empty;
		private bool _bAutoExport = true;					//gibt an, ob der automatische Datenexport zur Fibu möglich ist oder nicht
	}
}
