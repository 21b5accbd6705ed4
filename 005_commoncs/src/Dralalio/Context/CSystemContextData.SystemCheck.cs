using common_cs;
using common_cs.Classification;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Text;
using UAManagement.Context;
using UAManagement.Helpers;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Dralalio.L1;
using System.Data.SqlClient;
using UAManagement.Server;
using UAManagement;
using UAManagement.Exceptions;
using System.Net.Mail;
using System.Net.Sockets;
using System.ServiceModel;

namespace Dralalio.Context
{
	/// <summary>
	/// Die Klasse <UC>CSystemContextData</UC> liefert den aktuellen Systemkontext.<br />
	/// </summary>
	public partial class CSystemContextData : UAManagement.Context.CBaseContext
	{
		#region Erzeugung und initialisierung

		public UAManagement.Context.CBaseSystemContext GetBaseSystemContext()
		{
			return _bsc;
		}

        /// <summary>
        /// Die Funktion initialisiert den Systemkontext
        /// </summary>
        public void Initialize()
		{

			// The base context is created first because the directory and connection contexts
			// below are taken from it.
			_bsc = new CBaseSystemContext(null, null);

			_directoryContext = _bsc.Dirs;											// Den Verzeichnisscontext von den Basisdaten setzen
			// The directories must be initialised before the DB context, since the temp folder
			// check further down and the INI paths rely on them.
			_directoryContext.Initialize();											// Die Verzeichnisse initialisieren
			_dbContext = new CDBContext();
			_dbContext.Initialize(_bsc.ConContext);									// Den Datenbankkontext initialisieren

			UAManagement.Status result = _bsc.DbStatus;
			// OK is the only status treated as success; every other status ends
			// initialisation with an exception, and the two INI cases get their own exception
			// types so callers can tell them apart.
			switch (result)
			{
                case UAManagement.Status.SN_INI_NOT_FOUND:
                    throw new UAManagement.Exceptions.SNIniNotFoundException(string.Format("Fehler bei der Initialisierung des DBContextes : {0}", _bsc.DbStatus.ToString()));
                case UAManagement.Status.UNIDES_INI_NOT_FOUND:
                    throw new UAManagement.Exceptions.UnidesIniNotFoundException(string.Format("Fehler bei der Initialisierung des DBContextes : {0}", _bsc.DbStatus.ToString()));
				case UAManagement.Status.OK:						// OK

					// Die notwendigen Basis-Variablen der Klasse initialisieren
					InitializeBaseVars();

					// Das Tempverzeichnis erzeugen, falls es nicht existiert
					if (!SBA && !Directory.Exists(_directoryContext.DEF_TMP))
					{
						// The temp folder is only created when SBA is false.
						Directory.CreateDirectory(_directoryContext.DEF_TMP);
					}

					return;

				default:
					throw new Exception(string.Format("Fehler bei der Initialisierung des DBContextes : {0}", _bsc.DbStatus.ToString()));
			}
        }

        /// <summary>
        /// Gets the dictionary that contains char properties
        /// </summary>
        private Dictionary<string, string> DicChar { get { return _dicFibuCharProperties; } }

		/// <summary>
		/// Gets the dictionary that contains int properties
		/// </summary>
		private Dictionary<string, int> DicInt { get { return _dicFibuIntProperties; } }

		/// <summary>
		/// Die Funktion überprüft ob die Initialisierung komplett ist.
		/// </summary>
		private bool InitializationCompleted()
		{
			return true;
		}

        /// <summary>
        /// Die Funktion überprüft, ob der Index für die Volltextsuche in der neusten Version vorliegt (Fitnessnesse Test Case 1204-Workbench)
        /// </summary>
        private void CheckFulltextIndexUpdate()
        {
            // The check runs only against MS SQL because it reads sys.fulltext_indexes, which
            // other database types do not have.
            if (_dbContext.DbType == DBType.MsSql)
            { // Only set up for MSSql DB
                try
                {
                    using (OdbcConnection con = new OdbcConnection(_sBririvanConnStr))
                    {
                        con.Open();
                        // If SYS_SUCHTAB has no full-text index, ExecuteScalar returns null and
                        // nothing is changed.
                        OdbcCommand cmd = new OdbcCommand("SELECT change_tracking_state FROM sys.fulltext_indexes WHERE object_name(object_id) = 'SYS_SUCHTAB'", con);
                        var result = cmd.ExecuteScalar();
                        // "A" is the state reported for automatic change tracking; any other state
                        // is switched to AUTO.
                        if (result != null && !result.ToString().Equals("A"))
                        {
                            cmd.CommandText = "ALTER FULLTEXT INDEX ON SYS_SUCHTAB SET CHANGE_TRACKING AUTO";
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Check if system stapel for modul exists and if not create system stapel for it
        /// </summary>
        private void CheckAddSystemStapel()
        {
            // One connection is shared for all three modules, so each module check runs on the
            // same open connection.
            using (OdbcConnection con = new OdbcConnection(_sBririvanConnStr))
            {
                con.Open();
                CheckAddSystemModulStapel(UniarchModul.UD, con);
                CheckAddSystemModulStapel(UniarchModul.UC, con);
                CheckAddSystemModulStapel(UniarchModul.WEB, con);
            }
        }

        /// <summary>
        /// A module's system batch is the SYS_STAPEL row with ART=2 for that MODUL. The row is
        /// inserted only when none exists, so repeated calls never add a second one.
        /// </summary>
        private void CheckAddSystemModulStapel(UniarchModul modul, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("SELECT ID FROM SYS_STAPEL WHERE ART=2 AND MODUL = ?", con);
            // ODBC parameters are positional, so the empty names do not matter; only their order
            // does.
            cmd.Parameters.AddWithValue("", (int)modul);
            OdbcDataReader r = cmd.ExecuteReader();
            string id = string.Empty;

            if (r.Read())
            {
                id = r["ID"].ToString();
            }
            // The reader must be closed before the same command and connection are reused for the
            // INSERT.
            r.Close();

            // An empty id means no row was found and a new batch has to be created.
            if (id == "")
            {
                // The format "N" gives 32 hex digits without dashes.
                id = System.Guid.NewGuid().ToString("N");
                // The SELECT parameter is removed so that only the 16 INSERT values remain, in
                // column order.
                cmd.Parameters.Clear();
                cmd.CommandText = "INSERT INTO SYS_STAPEL(ID, NAME, USER_ID,BESCHREIBUNG,MODUL, LO_ID,MANDNR, ART, BUPERIODE, ZUS_INFO1, ZUS_INFO2, ZUS_INFO3, ERSTELLT, ERSTELLER, KANZLEI, BETRIEBNR) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                // The values below must stay in the same order as the column list above, starting
                // with ID. ART is written as 2, the same marker the SELECT filters on.
                cmd.Parameters.AddWithValue("", id);
                cmd.Parameters.AddWithValue("", "SYSTEM");
                cmd.Parameters.AddWithValue("", "SU");
                cmd.Parameters.AddWithValue("", "SYSTEM_STAPEL_" + modul.ToString());
                cmd.Parameters.AddWithValue("", (int)modul);
                cmd.Parameters.AddWithValue("", 200000);
                cmd.Parameters.AddWithValue("", -1);
                cmd.Parameters.AddWithValue("", 2);
                cmd.Parameters.AddWithValue("", 0);
                cmd.Parameters.AddWithValue("", "");
                cmd.Parameters.AddWithValue("", "");
                cmd.Parameters.AddWithValue("", "");
                cmd.Parameters.AddWithValue("", DateTime.Now);
                cmd.Parameters.AddWithValue("", "SU");
                cmd.Parameters.AddWithValue("", 0);
                cmd.Parameters.AddWithValue("", 0);
                cmd.ExecuteNonQuery();
            }
        }
        #endregion Erzeugung und initialisierung

        #region System Check

        /// <summary>
        /// Prints-TMP Directories for PrintServerService
        /// </summary>
        public CSystemContextData.CPrnTmpDirs PrnTmpDir
        {
            get { return _PrnTmpDir; }
        }

        /// <summary>
        /// Prüft das System auf Aktualität vor dem start.
        /// </summary>
        /// <returns></returns>
        public CSystemContextData.SystemState CheckSystem(UniarchModul modul)
		{
			// A pending software update takes precedence, and in that case the database state is
			// not checked at all.
			if (CheckSoftwareUpdate(modul))
				return SystemState.UPDATE;

			bool bDBUpToDate = false;

			OdbcConnection con = new OdbcConnection(DBContext.ConnStrUD);
			con.Open();
			bDBUpToDate = CL1_UID_Updater.IsDBUpdateInLastVersion(con);
			con.Close();

			// The database counts as invalid if either its revision level is below the required
			// level or the updater reports that the latest update is missing.
			if ((DBRevisionLevel < _nDBRevisionLevelSoll) || !bDBUpToDate)
				return SystemState.INVALID_DBREVISION;

			return SystemState.OK;
		}

		/// <summary>
		/// Prüft die Datenbank auf die richtige DB-System Revision
		/// </summary>
		/// <returns>true, wenn die DB auf der neusten Version ist, ansonsten false</returns>
		public bool CheckDBRevisionLevel()
		{
			bool bDBUpToDate = false;

			OdbcConnection con = new OdbcConnection(DBContext.ConnStrUD);
			con.Open();
			bDBUpToDate = CL1_UID_Updater.IsDBUpdateInLastVersion(con);
			con.Close();
			// Both conditions must hold, and both are evaluated because IsDBUpdateInLastVersion
			// has already been called.
			return ((DBRevisionLevel >= _nDBRevisionLevelSoll) & bDBUpToDate);
		}

        /// <summary>
        /// Liefert den Update Setupnamen
        /// </summary>
        /// <returns></returns>
        public string GetUpdSetup()
		{
			StringBuilder strb = new StringBuilder(255);
			string fn = "";
			fn = DirectoryContext.SNIniPath;
			// Returns an empty string if the UPD section has no CLIENTSETUP entry.
			CHelpers.GetPrivateProfileString("UPD", "CLIENTSETUP", "", strb, 255, fn);
			return strb.ToString();
		}

		/// <summary>
		/// Prüft ob für das angegebene Modul ein Online Update vorliegt
		/// Liefert true wenn ein Update vorliegt
		/// </summary>
		/// <param name="EnumModul"></param>
		/// <returns></returns>
		public bool CheckSoftwareUpdate(UniarchModul EnumModul)
		{
			bool OnlineUpdateVorlie = false;

			// Modules above AM in the enum never report an update.
			if (EnumModul <= UniarchModul.AM)
			{
				//Testen ob eine Terminalsession besteht
				bool bTerm = IsTermServ;
				StringBuilder strbMyVersion = new StringBuilder(255);
				StringBuilder strbUpdVersion = new StringBuilder(255);
				StringBuilder strb = new StringBuilder(255);
				string fn = "";
				fn = DirectoryContext.SNIniPath;

				switch (EnumModul)
				{
					case UniarchModul.UD:
						strbMyVersion.Append(UDVersion);
						strbUpdVersion.Append(UDUpdateVersion);
						break;
					case UniarchModul.UC:
						strbMyVersion.Append(UCVersion);
						strbUpdVersion.Append(UCUpdateVersion);
						break;
					case UniarchModul.UA:
						strbMyVersion.Append(UAVersion);
						strbUpdVersion.Append(UAUpdateVersion);
						break;
					case UniarchModul.AM:
						strbMyVersion.Append(AMVersion);
						strbUpdVersion.Append(AMUpdateVersion);
						break;
					case UniarchModul.BM:
						strbMyVersion.Append(BMVersion);
						strbUpdVersion.Append(BMUpdateVersion);
						break;
				}


				// Bestimmen ob ein Update vorhanden ist
				ulong myVersion = CHelpers.BuildLongVers(strbMyVersion.ToString());
				ulong UpdVersion = CHelpers.BuildLongVers(strbUpdVersion.ToString());

				// No update is offered inside a terminal session, and none when the installed
				// version is equal or newer. Versions are compared as the numbers built by
				// BuildLongVers.
				if (myVersion < UpdVersion && !bTerm)
				{
					CHelpers.GetPrivateProfileString("UPD", "CLIENTSETUP", "", strb, 255, fn);
				}

				// An update also needs a CLIENTSETUP entry in the INI; a newer version without a
				// setup name still yields false.
				if (strb.Length != 0)
				{
					OnlineUpdateVorlie = true;
				}
			}

			return OnlineUpdateVorlie;
		}

		#endregion

		#region LoadSysPara
		/// <summary>
		/// Lädt die Werte zum zu einem Parameternamen aus der Datenbank
		/// </summary>
		/// <param name="NameIn"></param>
		/// <param name="IntWertOut"></param>
		/// <param name="CharWertOut"></param>
		/// <param name="textValue"></param>
		/// <returns></returns>
		internal bool LoadSysPara(string NameIn, ref int? IntWertOut, ref string CharWertOut, ref string textValue)
        {
            bool bRet = true;

            OdbcConnection ConS = new OdbcConnection(_dbContext.ConnStrUD);
            try
            {
                ConS.Open();
            }
            catch (Exception)
            {
                bRet = false;
            }


            // The returned flag reflects only whether the connection could be opened; the load is
            // attempted in either case.
            CBaseContext.LoadSysPara(NameIn, ref IntWertOut, ref CharWertOut, ref textValue, ConS);

            ConS.Close();

            return bRet;
        }

        /// <summary>
        /// Lädt die Werte zum zu einem Parameternamen aus der Datenbank
        /// </summary>
        /// <param name="NameIn"></param>
        /// <param name="IntWertOut"></param>
        /// <param name="CharWertOut"></param>
        /// <returns></returns>
        internal bool LoadSysPara(string NameIn, ref int? IntWertOut, ref string CharWertOut)
		{
			string TextWert = "";
			// The text value is read but discarded by this overload.
			return LoadSysPara(NameIn, ref IntWertOut, ref CharWertOut, ref TextWert);
		}

		#endregion LoadSysPara

		/// <summary>
		/// Speichert die Werte zum zu einer Kategorie und Typ
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="IntWert"></param>
		/// <param name="CharWert"></param>
		/// <param name="textWert"></param>
		/// <returns></returns>
		internal bool SaveSysPara(string Name, int? IntWert, string CharWert, string textWert)
		{
			bool bRet = true;

			OdbcConnection ConS = new OdbcConnection(_dbContext.ConnStrUD);
			try
			{
				ConS.Open();
			}
			catch (Exception)
			{
				bRet = false;
			}

			// Die Datenbank Basisimplementation verwenden
			base.SaveSysPara(Name, IntWert, CharWert, textWert, ConS);

			ConS.Close();

			return bRet;
		}

		/// <summary>
		/// Speichert die Werte zum zu einer Kategorie und Typ
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="IntWert"></param>
		/// <param name="CharWert"></param>
		/// <returns></returns>
		internal bool SaveSysPara(string Name, int? IntWert, string CharWert)
		{
			// Passing null for the text value leaves handling of the text column to the base
			// implementation.
			return SaveSysPara(Name, IntWert, CharWert, null);
		}

		/// <summary>
		/// Removes a dictionary entry from property dictionaries
		/// </summary>
		/// <param name="sEntry"></param>
		private void RemoveDicEntry(string sEntry)
		{
			// Both dictionaries are cleared so that a setter leaves a single, integer-typed entry
			// behind.
			if (_dicFibuIntProperties.ContainsKey(sEntry)) _dicFibuIntProperties.Remove(sEntry);
			if (_dicFibuCharProperties.ContainsKey(sEntry)) _dicFibuCharProperties.Remove(sEntry);
		}

		/// <summary>
		/// Gets the fibu from the unides.ini file or the registry
		/// </summary>
		/// <returns></returns>
		private FIBU GetFibu()
		{
			// If the MODUS/FIBU key is missing, "DATEV" is used as the default.
			string text = (string)UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni ( "MODUS", "FIBU", "DATEV", _directoryContext.UnidesIniPath );

			// Den Wert des Eintrages zurückliefern
			FIBU fibuTyp = FIBU.FIBU_DATEV_DEFAULT;
			try
			{
				// Enum.Parse here is case sensitive; any text that is not an exact FIBU name ends
				// in the exception below. Only FIBU_DATEV turns on the UKNr usage.
				fibuTyp = (FIBU)System.Enum.Parse(typeof(FIBU), text);
				if (fibuTyp == FIBU.FIBU_DATEV)
				{
					_bUKNr_InUse = true;
				}
				else
				{
					_bUKNr_InUse = false;
				}
			}
			catch (Exception)
			{
				throw new Exception("FIBU Typ konnte nicht konvertiert werden.");
			}

			return fibuTyp;
		}

		/// <summary>
		/// Gets the fibu extension from the unides.ini file or the registry
		/// </summary>
		/// <returns></returns>
		private string GetFibuExtension()
		{
			return UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni ( "MODUS", "FIBUEXTENSION", "", _directoryContext.UnidesIniPath );
		}
		#region ServiceMode
		/// <summary>
		/// Gets the Unidesservicemode.
		/// </summary>
		/// <returns></returns>
		private string GetServiceMode()
		{
			return UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni ( "MODUS", "SERVICEMODE", "", _directoryContext.UnidesIniPath );
		}
        #endregion

		/// <summary>
		/// Gets the fibuart name
		/// </summary>
		/// <returns></returns>
		private string GetFibuName()
		{
			// Returns null if Fibu holds a value that has no name in the enum.
			return Enum.GetName(Fibu.GetType(), Fibu);
		}

		#region GlobalRuleBeleg1Active
		/// <summary>
		/// Gibt an ob Regel B1 aktiv ist (Globale Regel: HandBuchungsbeleg ist eindeutig) 
		/// </summary>
		public bool GlobalRuleBeleg1Active
		{
			get
			{
				bool bRet = false;

				// For this flag a char entry overrides an int entry with the same key. A char
				// value that is not numeric counts as 0, that is false.
				if (DicInt.ContainsKey("SYSTEM_GlobalRuleB1"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_GlobalRuleB1"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_GlobalRuleB1"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_GlobalRuleB1"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_GlobalRuleB1");

				// Update entries in dicionaries
				DicInt["SYSTEM_GlobalRuleB1"] = Convert.ToInt32(value.Equals(true));
				SetProperty("GlobalRuleB1", DicInt["SYSTEM_GlobalRuleB1"]);

			}
		}
		#endregion

		#region GlobalRuleBeleg2Active
		/// <summary>
		/// Gibt an ob Regel B2 aktiv ist (Globale Regel: HandBuchungsbeleg ist eindeutig) 
		/// </summary>
		public bool GlobalRuleBeleg2Active
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_GlobalRuleB2"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_GlobalRuleB2"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_GlobalRuleB2"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_GlobalRuleB2"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_GlobalRuleB2");

				// Update entries in dicionaries
				DicInt["SYSTEM_GlobalRuleB2"] = Convert.ToInt32(value.Equals(true));
				SetProperty("GlobalRuleB2", DicInt["SYSTEM_GlobalRuleB2"]);

			}
		}
		#endregion

		#region MandRuleBeleg1Active
		/// <summary>
		/// Gibt an ob Regel B1 aktiv ist (Mandantenregel: Mandantenbeleg unter Mandantenpfad ist eindeutig) 
		/// </summary>
		public bool MandRuleBeleg1Active
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_MandRuleB1"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_MandRuleB1"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_MandRuleB1"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_MandRuleB1"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_MandRuleB1");

				// Update entries in dicionaries
				DicInt["SYSTEM_MandRuleB1"] = Convert.ToInt32(value.Equals(true));
				SetProperty("MandRuleB1", DicInt["SYSTEM_MandRuleB1"]);

			}
		}
		#endregion

		#region MandRuleBeleg2Active
		/// <summary>
		/// Gibt an ob Regel B2 aktiv ist (Mandantenregel: Mandantenbeleg unter Mandantenpfad ist eindeutig) 
		/// </summary>
		public bool MandRuleBeleg2Active
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_MandRuleB2"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_MandRuleB2"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_MandRuleB2"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_MandRuleB2"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_MandRuleB2");

				// Update entries in dicionaries
				DicInt["SYSTEM_MandRuleB2"] = Convert.ToInt32(value.Equals(true));
				SetProperty("MandRuleB2", DicInt["SYSTEM_MandRuleB2"]);

			}
		}
		#endregion

		#region Datum Extraction
		/// <summary>
		/// Liest die Datumswerte aus einer Zeichenfolge und liefert erstes Ergebnis zurück
		/// </summary>
		/// <param name="sValue">Die Zeichenfolge auf die die Datumsprüfung angewendet wird</param>
		/// <param name="dtExtractedDate">Referenz auf die Variable, die das Ergebnis als DateTime aufnimmt oder DateTime.MinDate</param>
		/// <returns>True, wenn ein passendes Datumsmuster gefunden wurde, sonst False</returns>
		public bool TryExtractDate(string sValue, out DateTime dtExtractedDate)
		{
			// Construct dictionary for text months once if structure does not exist
			if (_dicAlphNumMonth == null)
			{

				// Each line of datums.txt is expected to hold a two-digit month number followed by
				// the month text, for example "03MÄRZ" becomes MÄRZ -> 3. The dictionary is built
				// once and kept for all later calls.
				StreamReader odbReader = new StreamReader(DirectoryContext.DEF_SYNC + "\\datums.txt", System.Text.Encoding.Default);
				_dicAlphNumMonth = new Dictionary<string, int>();

				string Line;
				// Read the file line by line.
				while ((Line = odbReader.ReadLine()) != null)
				{
					try
					{
						// Keys are trimmed and upper-cased to match the upper-cased month group
						// below. A line shorter than two characters or with a non-numeric prefix
						// is skipped by the catch.
						KeyValuePair<string, int> keyVal = new KeyValuePair<string, int>(Line.Substring(2).ToUpper().Trim(), Convert.ToInt16(Line.Substring(0, 2)));
						// When a month text appears more than once, the first line wins.
						if (!_dicAlphNumMonth.ContainsKey(keyVal.Key))
						{
							_dicAlphNumMonth.Add(keyVal.Key, keyVal.Value);
						}
					}
					catch (Exception)
					{
						// Falls das Zahlen erzeugen nicht klappt, darf man keinen Crash kriegen. Nur die betreffende Zeile nicht hinzufügen
					}
				}
			}

			// Initialize output ref variable
			dtExtractedDate = DateTime.MinValue;

			// Prepare match expressions
			string sSep = @"[_,./\- ]{1,2}";
			// Numeric dates are tried first. The separator allows one or two of _ , . / - or
			// space, so "01.02.2020" and "01. 02 2020" both match.
			MatchCollection matches = CHelpers.ParseDates(sValue, true, sSep);

			// Check match collection
			if (matches.Count > 0)
			{
				// Only the first numeric match is used; if it is not a valid date, the method
				// returns false without trying the textual patterns.
				Match match = matches[0];

				// Try to create datetime
				try
				{
					dtExtractedDate = new DateTime(
						CHelpers.NormalizeYear(Convert.ToInt16(match.Groups["year"].Value)),
						Convert.ToInt16(match.Groups["month"].Value),
						Convert.ToInt16(match.Groups["day"].Value)
					);
				}
				catch
				{
					return false;
				}
				
			}
			else
			{
				// DD-MON-YYYY
				string sMatch1 = string.Format(@"(?<day>\d{{1,2}}){0}(?<month>(\w)*?){0}(?<year>\d{{4}})", sSep);

				// MON-DD-YYYY
				string sMatch2 = string.Format(@"(?<month>(\w)*?){0}(?<day>\d{{1,2}})(th)?{0}(?<year>\d{{4}})", sSep);

				// YYYY-MON-DD
				string sMatch3 = string.Format(@"(?<year>\d{{4}}){0}(?<month>(\w)*?){0}(?<day>\d{{1,2}})", sSep);

				// Create and fetch match collection
				matches = Regex.Matches(sValue, string.Format(@"({0})|({1})|({2})", sMatch1, sMatch2, sMatch3));

				// Iterate through matches
				foreach (Match m in matches)
				{
					// Check for alphanumeric month
					string sMonth = m.Groups["month"].Value.ToUpper();
					// A pattern hit counts only when its month text is in the datums.txt
					// dictionary; other hits are skipped.
					if (_dicAlphNumMonth.ContainsKey(sMonth))
					{
						// Try to create datetime
						try
						{
							// The year here is not normalised, so the text patterns only accept
							// four-digit years, which their \d{4} already enforces.
							dtExtractedDate = new DateTime(
								Convert.ToInt16(m.Groups["year"].Value),
								_dicAlphNumMonth[sMonth],
								Convert.ToInt16(m.Groups["day"].Value)
							);

							// We have found a valid datetime --> return
							break;
						}
						catch
						{
							// The first known month that gives an impossible date, such as day 31
							// in a 30-day month, ends the search with false instead of trying
							// later matches.
							return false;
						}
					}
				}
			}

			// Return found state
			return (dtExtractedDate != DateTime.MinValue);
		}
		#endregion

		#region UDAROClassifier
		public common_cs.Classification.ClassifierIndex UDAROClassifier
		{
			get
			{
				// The index is loaded from the database once. If it does not exist yet it is
				// created, and the result is cached for this context.
				if (_UDAnalyseTIndex == null)
				{
					string stopWordsTxtPath = DirectoryContext.DEF_BIN + "\\res\\data\\stopWords.txt";
					string indexName = "CAP_ANALYSE";

					ClassifierStorageDB storageStrategy = new ClassifierStorageDB(DBContext.ConnStrUD);
					_UDAnalyseTIndex = ClassifierIndex.LoadClassifierIndex(storageStrategy, indexName, stopWordsTxtPath);
					if (_UDAnalyseTIndex == null)
					{
						_UDAnalyseTIndex = ClassifierIndex.CreateClassifierIndex(storageStrategy, indexName, stopWordsTxtPath);
					}
				}
				return _UDAnalyseTIndex;
			}
		}

		/// <summary>
		/// Shows whether UC CapAnalyse uses the default samples or the ones from the db
		/// </summary>
		public bool UCAROClassifierDEF
		{
			get { return _UDAROClassifierDEF; }
			set { _UDAROClassifierDEF = value; }
		}
		#endregion

		/// <summary>
		/// Gibt an, ob das Anno von unten kommen soll
		/// </summary>
		public bool AnnoFixed
		{
			get
			{
				bool bRet = false;

				// As with the rule flags, a char entry wins over an int entry. The property is
				// stored under the full SYSTEM_ANNO_FIXED name, unlike the other flags.
				if (DicInt.ContainsKey("SYSTEM_ANNO_FIXED"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_ANNO_FIXED"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_ANNO_FIXED"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_ANNO_FIXED"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_ANNO_FIXED");

				// Update entries in dicionaries
				DicInt["SYSTEM_ANNO_FIXED"] = Convert.ToInt32(value.Equals(true));
				SetProperty("SYSTEM_ANNO_FIXED", DicInt["SYSTEM_ANNO_FIXED"]);

			}
		}

		/// <summary>
		/// Gets the ClassifierSetting
		/// </summary>
		public common_cs.Classification.CClassifierSettings ClassifierSettings
		{
			get
			{
				if (_ClassifierSettings == null)
				{
					// When loading fails, null is returned and the field stays null, so the next
					// access tries again.
					try
					{
						_ClassifierSettings = new CClassifierSettings(this);
						_ClassifierSettings.LoadFromDB();
					}
					catch
					{
						// Damit im UC (LayoutOrganizer Ordner zuordnung) und UD es nicht kracht...
						// bisher wird das auch nicht mehr aufgerufen, Systeme müssen AKTUALISIERT werden (mindestens auf 20.6)
						return null;
					}
				}
				return _ClassifierSettings;
			}
			set
			{
				_ClassifierSettings = value;
			}
		}

		#region GUI_Settings

		/// <summary>\
		/// Gets Or Sets the flag that determines whether Buero Station will archive in intern or extern archive
		/// </summary>
		public bool ArchiveExternUC
		{
			get
			{
				bool bRet = false;

				// Here the int entry takes priority and the char entry is only a fallback (else
				// if); the rule flags above do it the other way round.
				if (DicInt.ContainsKey("SYSTEM_EXTDMS_FLAG_UC"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_EXTDMS_FLAG_UC"]); // Convert int entry to bool
				}
				else if (DicChar.ContainsKey("SYSTEM_EXTDMS_FLAG_UC"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_EXTDMS_FLAG_UC"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_EXTDMS_FLAG_UC");

				// Update entries in dicionaries
				DicInt["SYSTEM_EXTDMS_FLAG_UC"] = Convert.ToInt32(value.Equals(true));
				SetProperty("EXTDMS_FLAG_UC", DicInt["SYSTEM_EXTDMS_FLAG_UC"]);
			}
		}

		/// <summary>\
		/// Gets Or Sets the flag that determines whether Buero Station will archive in intern or extern archive
		/// </summary>
		public bool ArchiveInternUC
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("MODUS_ARCHIVE_INT_UC"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["MODUS_ARCHIVE_INT_UC"]); // Convert int entry to bool
				}
				else if (DicChar.ContainsKey("MODUS_ARCHIVE_INT_UC"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["MODUS_ARCHIVE_INT_UC"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("MODUS_ARCHIVE_INT_UC");

				// Update entries in dicionaries
				DicInt["MODUS_ARCHIVE_INT_UC"] = Convert.ToInt32(value.Equals(true));
				SetProperty("ARCHIVE_INT_UC", DicInt["MODUS_ARCHIVE_INT_UC"]);
			}
		}

		/// <summary>\
		/// Gets Or Sets the flag that determines if editing the journal is allowed
		/// </summary>
		public bool AllowJournalEdit
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_ALLOW_JOURNAL_EDIT"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_ALLOW_JOURNAL_EDIT"]); // Convert int entry to bool
				}
				else if (DicChar.ContainsKey("SYSTEM_ALLOW_JOURNAL_EDIT"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_ALLOW_JOURNAL_EDIT"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_ALLOW_JOURNAL_EDIT");

				// Update entries in dicionaries
				DicInt["SYSTEM_ALLOW_JOURNAL_EDIT"] = Convert.ToInt32(value.Equals(true));
				SetProperty("ALLOW_JOURNAL_EDIT", DicInt["SYSTEM_ALLOW_JOURNAL_EDIT"]);
			}
		}

		/// <summary>\
		/// Gets Or Sets the flag that determines if the job server
		/// parameter have been converted from XML to DB.
		/// </summary>
		public bool JobServerConvertedFromXML
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_JOBSERVER_CONVERTED_FROM_XML"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_JOBSERVER_CONVERTED_FROM_XML"]); // Convert int entry to bool
				}
				else if (DicChar.ContainsKey("SYSTEM_JOBSERVER_CONVERTED_FROM_XML"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_JOBSERVER_CONVERTED_FROM_XML"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_JOBSERVER_CONVERTED_FROM_XML");

				// Update entries in dicionaries
				DicInt["SYSTEM_JOBSERVER_CONVERTED_FROM_XML"] = Convert.ToInt32(value.Equals(true));
				SetProperty("JOBSERVER_CONVERTED_FROM_XML", DicInt["SYSTEM_JOBSERVER_CONVERTED_FROM_XML"]);
			}
		}

		/// <summary>\
		/// Gets Or Sets the flag that determines if the workflow server
		/// workflows have been converted.
		/// </summary>
		public bool WorkflowServerWfConverted
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_WORKFLOWSERVER_WFCONVERTED"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_WORKFLOWSERVER_WFCONVERTED"]); // Convert int entry to bool
				}
				else if (DicChar.ContainsKey("SYSTEM_WORKFLOWSERVER_WFCONVERTED"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_WORKFLOWSERVER_WFCONVERTED"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_WORKFLOWSERVER_WFCONVERTED");

				// Update entries in dicionaries
				DicInt["SYSTEM_WORKFLOWSERVER_WFCONVERTED"] = Convert.ToInt32(value.Equals(true));
				SetProperty("WORKFLOWSERVER_WFCONVERTED", DicInt["SYSTEM_WORKFLOWSERVER_WFCONVERTED"]);
			}
		}

		#endregion


		internal event EventHandler<EventArgs> JobSrvAccessChangedData;
		/// <summary>
		/// Gibt an, ob der JobSrv Zugriff möglich ist
		/// </summary>
		public bool JobSrvAccessible
		{ 
			get { return _bJobSrvAccessible; } 
			set 
			{
				// The event fires only when the value actually changes.
				var before = _bJobSrvAccessible;
				_bJobSrvAccessible = value;
				if (before != _bJobSrvAccessible)
				{
					JobSrvAccessChangedData?.Invoke(this, new EventArgs());
				}
			} 
		}

		internal event EventHandler<EventArgs> WFSrvAccessChangedData;
		/// <summary>
		/// Gibt an, ob der WorkflowSrv Zugriff möglich ist
		/// </summary>
		public bool WFSrvAccessible
		{
			get { return _bWFSrvAccessible; }
			set
			{
				var before = _bWFSrvAccessible;
				_bWFSrvAccessible = value;
				if (before != _bWFSrvAccessible)
				{
					WFSrvAccessChangedData?.Invoke(this, new EventArgs());
				}
			}
		}

		internal event EventHandler<EventArgs> UADocSrvAccessChangedData;
		/// <summary>
		/// Gibt an, ob der UADocSrv Zugriff möglich ist
		/// </summary>
		public bool? UADocSrvAccessible
		{
			get { return _bUADocSrvAccessible; }
			set
			{
				// Unlike the two flags above, this event fires on every assignment, even when the
				// value is unchanged.
				_bUADocSrvAccessible = value;
				UADocSrvAccessChangedData?.Invoke(this, new EventArgs());
			}
		}

		/// <summary>
		/// MTCUR-1127
		/// Gibt an, ob Dokumente MIT ATTRIBUTEN selektiert werden dürfen
		/// </summary>
		public bool DocSelectionBySetAktiv
		{
			get { return _bDocSelectionBySetAktiv; }
			set { this._bDocSelectionBySetAktiv = value; }
		}


		public static bool? EnableUACustomStyle { get { return _EnableUACustomStyle; } }

		public UADocSrv.DocServerManager DocSrvManager
		{
			get
			{
				// Created on first access with the doc server info current at that moment; later
				// changes to that info do not reach an existing manager.
				if (_DocSrvManager == null)
				{
					_DocSrvManager = new UADocSrv.DocServerManager(_DocSrvInfo);
				}
				return _DocSrvManager;
			}
		}

		/// <summary>
		/// Das ausgehende Format (BMP/TIFF) bei der Kommunikation mit einer externen DMS nutzen.
		/// </summary>
		public ExtDmsOutFileType ExtDmsUDOutFileFormat
		{
			get
			{
				ExtDmsOutFileType bRet = ExtDmsOutFileType.DEFAULT;
				string value = "";

				// The int entry wins over the char entry. Enum.TryParse accepts both member names
				// and numeric strings, and a numeric string is accepted even if it matches no
				// member.
				if (DicInt.ContainsKey("SYSTEM_EXT_DMS_UD_OUTFILE_FORMAT"))
				{ // Check if entry exists in int dic
					value = DicInt["SYSTEM_EXT_DMS_UD_OUTFILE_FORMAT"].ToString(); // Convert int entry to string
				}
				else if (DicChar.ContainsKey("SYSTEM_EXT_DMS_UD_OUTFILE_FORMAT"))
				{   // Check if entry exists in char dic
					value = DicChar["SYSTEM_EXT_DMS_UD_OUTFILE_FORMAT"];    // Take char entry
				}

				if (string.IsNullOrEmpty(value) || !Enum.TryParse<ExtDmsOutFileType>(value, out bRet))
				{ // If somehow the value is wrong or missing for what ever reason, set config to
					bRet = ExtDmsOutFileType.DEFAULT;   // Default
				}

				return bRet; // Return setting
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_EXT_DMS_UD_OUTFILE_FORMAT");

				// Update entries in dicionaries
				DicInt["SYSTEM_EXT_DMS_UD_OUTFILE_FORMAT"] = (int)value;
				SetProperty("EXT_DMS_UD_OUTFILE_FORMAT", DicInt["SYSTEM_EXT_DMS_UD_OUTFILE_FORMAT"]);
			}
		}

		/// <summary>
		/// Gets Or Sets the flag that determines if the UC Wiedervorlage-Funktionalität is available
		/// </summary>
		public bool Allow_Wiedervorlage
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_Allow_Wiedervorlage"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_Allow_Wiedervorlage"]); // Convert int entry to bool
				}

				// The char entry overrides the int entry here as well, since there is no else.
				if (DicChar.ContainsKey("SYSTEM_Allow_Wiedervorlage"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_Allow_Wiedervorlage"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_Allow_Wiedervorlage");

				// Update entries in dicionaries
				DicInt["SYSTEM_Allow_Wiedervorlage"] = Convert.ToInt32(value.Equals(true));
				SetProperty("Allow_Wiedervorlage", DicInt["SYSTEM_Allow_Wiedervorlage"]);

			}
		}

		/// <summary>\
		/// Gets Or Sets the flag that determines whether UC will use the SendWF dialog depending on the workflow task settings
		/// </summary>
		public bool Show_SendWF
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_Show_SendWF"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_Show_SendWF"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_Show_SendWF"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_Show_SendWF"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_Show_SendWF");

				// Update entries in dicionaries
				DicInt["SYSTEM_Show_SendWF"] = Convert.ToInt32(value.Equals(true));
				SetProperty("Show_SendWF", DicInt["SYSTEM_Show_SendWF"]);

			}
		}

		/// <summary>\
		/// Gets Or Sets the flag that determines whether UC will always use the SendWF dialog
		/// </summary>
		public bool AlwaysShow_SendWF
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_AlwaysShow_SendWF"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_AlwaysShow_SendWF"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_AlwaysShow_SendWF"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_AlwaysShow_SendWF"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_AlwaysShow_SendWF");

				// Update entries in dicionaries
				DicInt["SYSTEM_AlwaysShow_SendWF"] = Convert.ToInt32(value.Equals(true));
				SetProperty("AlwaysShow_SendWF", DicInt["SYSTEM_AlwaysShow_SendWF"]);
			}
		}

		/// <summary>\
		/// Gets Or Sets the flag that determines whether the web client is allowed to start from UniDes central
		/// </summary>
		public bool AllowWebUnidesActivation
		{
			get
			{
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_AllowWebUnidesActivation"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_AllowWebUnidesActivation"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_AllowWebUnidesActivation"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_AllowWebUnidesActivation"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
			{
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_AllowWebUnidesActivation");

				// Update entries in dicionaries
				DicInt["SYSTEM_AllowWebUnidesActivation"] = Convert.ToInt32(value.Equals(true));
				SetProperty("AllowWebUnidesActivation", DicInt["SYSTEM_AllowWebUnidesActivation"]);
			}
		}

        /// <summary>
        /// Normalerweise ist der Wert 'false'.
        /// wird der Wert 'true', dann werden Word-/Excel-Dokumente, die beim Versand in UC-Mobile zum anzeigen umgewandelt wurden,
        /// automatisch In UC-Mobile abgeglichen.
        /// </summary>
        public bool WFAutoSplit
        {
			get
            {
				bool bRet = false;

				if (DicInt.ContainsKey("SYSTEM_WFAutoSplit"))	// Check if entry exists in int dic
				{
					bRet = Convert.ToBoolean(DicInt["SYSTEM_WFAutoSplit"]); // Convert int entry to bool
				}

				if (DicChar.ContainsKey("SYSTEM_WFAutoSplit"))	// Check if entry exists in char dic
				{
					int iVal = 0;
					int.TryParse(DicChar["SYSTEM_WFAutoSplit"], out iVal);	// Convert char entry to int
					bRet = Convert.ToBoolean(iVal);	// Convert int to bool
				}

				return bRet;	// Return flag
			}
			set
            {
				// Remove entries from dictionaries
				RemoveDicEntry("SYSTEM_WFAutoSplit");

				// Update entries in dicionaries
				DicInt["SYSTEM_WFAutoSplit"] = Convert.ToInt32(value.Equals(true));
				SetProperty("WFAutoSplit", DicInt["SYSTEM_WFAutoSplit"]);

			}
        }

    }
}
