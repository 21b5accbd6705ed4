/*
 * Holds everything one session needs about the selected Mandant (or Kanzlei). The constructor
 * checks the user and system contexts and fixes the Mandant, Kanzlei and Betrieb numbers. It then
 * hands those numbers to a native library on a background task and points the session lock at
 * them. Next it loads settings from SYS_MAND_PREF and SYS_USERMAND_PREF into one dictionary cache,
 * and loads the Mandant master record and the DMS export settings. Setting properties read through
 * GetPrefKeyValue, which checks the cache first and the database on a miss, and write through
 * SaveMandSetting or SaveUserMandSetting, which update the cache before the database. Master-data
 * properties delegate to the loaded MandantInfo, and Dispose releases the session lock only if it
 * still matches this context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Runtime.InteropServices;
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Archiv;
using UAManagement.Helpers;
using System.Threading.Tasks;
using UAManagement.Context;
using UAManagement.SystemClasses;
using common_cs;
using common_cs.Classification;
using common_cs.Adata;


namespace Dralalio.Context
{
    /// <summary>
    /// Every instance method and property relies on Init having completed: Initialize creates the
    /// settings dictionary and loads the master record, so a failed construction leaves no usable
    /// object.
    /// </summary>
    public class CMandantContextData
    {   
        
        /// <summary>
        /// Native setters, each taking a single int. In this class they are only called from the
        /// background task started in Init, in the order Mandant, Betrieb, Kanzlei.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        private static extern void SetBetriebNr(int nBetriebNr);
        [DllImport("commonVALLERA.dll")]
        private static extern void SetCommMandNr(int csMandNr);
        [DllImport("commonVALLERA.dll")]
        private static extern void SetCommKanzlei(int nKanzleiNr);

        /// <summary>
        /// Supplies the Fibu type, the ConnStrUD connection string, the session manager and the
        /// Adata context that almost every member reads.
        /// </summary>
        private CSystemContext _sysContext;
		public CSystemContext SystemContext
		{
			get { return _sysContext; } //benötigtwerden um in Syscontent zugreifen zu können aber nicht umgekehrt
			set { _sysContext = value; }
		}
        /// <summary>
        /// Supplies the session UID for the lock, the user abbreviation (StrKuerzel) that keys
        /// per-user settings, and fallback values such as LEERDOK.
        /// </summary>
        private CUserContext _userContext;
        public CUserContext UserContext
        {
            get { return _userContext; }
            set { _userContext = value; }
        }


        /// <summary>
        /// -1 is the login value: the native calls run only for numbers &gt;= 0, and the session
        /// lock and Dispose act only for numbers &gt; 0 (or Kanzlei &gt; 0).
        /// </summary>
        private int _nMandantNr = -1;
		/// <summary>
		/// Filled through the ref argument of CheckAdataMandantenDSN in Init, and only when Fibu is
		/// ADATA and the global DSN is not active; otherwise it stays empty.
		/// </summary>
		private string _sAdataDSNConnStr = string.Empty;
		// --- ---- Konstruktoren ----- ----
		public CMandantContextData(CSystemContext sysContext, CUserContext userContext, int nMandantNr, int nKanzleiNr, int nBetriebsNr)
        {
			// Passing null as the connection makes Init open its own connection from ConnStrUD.
			Init(sysContext, userContext, nMandantNr, nKanzleiNr, nBetriebsNr, null);
        }
        /// <summary>
        /// Lets a caller reuse an existing connection; Init opens it when it is not open and hands
        /// it to both CUDFeldContext instances.
        /// </summary>
        public CMandantContextData(CSystemContext sysContext, CUserContext userContext, int nMandantNr, int nKanzleiNr, int nBetriebsNr, OdbcConnection con)
		{
			Init(sysContext, userContext, nMandantNr, nKanzleiNr, nBetriebsNr, con);
		}


		/// <summary>
		/// The order of steps matters: validate, store the numbers, adjust Betrieb and Kanzlei,
		/// start the native task, set the session lock, build the field contexts, then Initialize,
		/// and finally the ADATA decoupling check, which needs the master record that Initialize
		/// loads.
		/// </summary>
		private void Init(CSystemContext sysContext, CUserContext userContext, int nMandantNr, int nKanzleiNr, int nBetriebsNr, OdbcConnection con)
		{
			// Both context objects are dereferenced throughout the class, so a missing one fails
			// here with a clear message and not later with a null reference.
			if (sysContext == null) throw new Exception("Das CSystemContext Objekt nicht initialisiert.");
			if (userContext == null) throw new Exception("Das CUserContext Objekt nicht initialisiert.");
			// The user data counts as faulty when Data or UsrInfo is missing or when UsrInfo
			// carries an Error.
			if (userContext.Data == null || userContext.Data.UsrInfo == null || (userContext.Data.UsrInfo != null && userContext.Data.UsrInfo.Error != null))
				throw new Exception("Das CUserContext Objekt ist fehlerhaft.");

			// A user tied to a Mandant (MBF > 0) may only open that Mandant when no Kanzlei is
			// given. Example: MBF = 12, nMandantNr = 15, nKanzleiNr = 0 throws; nMandantNr = 12 or
			// -1 passes, and any nKanzleiNr > 0 skips the check.
			if (nKanzleiNr == 0 && nMandantNr != -1 && userContext.Data.UsrInfo.MBF > 0 && userContext.Data.UsrInfo.MBF != nMandantNr) //ACHTUNG:Für Login ist nMandantenNr == -1
			{
				throw new Exception("Die Regelung 'Benutzer ist Mandant' ist verletzt.");
			}

			// The raw numbers are stored first; the branches below may still overwrite _nKanzlei
			// and _nGlbBetriebNr.
			_sysContext = sysContext;
			_userContext = userContext;
			_nMandantNr = nMandantNr;
			_nKanzlei = nKanzleiNr;
            // Betrieb

			if(sysContext.Data.Fibu == FIBU.ADATA
				&& nBetriebsNr < 1 && nMandantNr > 0)
			{ // grundsätzlich, es sollte immer ein Betreib vorhanden sein. Die Ausnahme wird abgefangen
				// Under ADATA a real Mandant without a Betrieb number is given Betrieb 1. Example:
				// nMandantNr = 5 with nBetriebsNr = 0 becomes Betrieb 1; with nMandantNr = -1 the
				// 0 is kept.
				_nGlbBetriebNr=1;
			}
			else
			{
				_nGlbBetriebNr = nBetriebsNr;
			}
            

			// The connection is needed only by the two CUDFeldContext instances; Initialize and
			// the other loaders open their own connections.
			if (con == null)
			{
				con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
				con.Open();
			}
			// A connection passed in by the caller may be closed, so it is opened here before use.
			if (con.State != System.Data.ConnectionState.Open) con.Open();

			// In WINLINE_MANDANTENWAHL with a Kanzlei, the context switches to Kanzlei mode and
			// _nKanzlei takes the Mandant number. Example: nMandantNr = 7, nKanzleiNr = 3 gives
			// _nKanzlei = 7. This runs before the native task and the session lock, so both see
			// the replaced value.
			if(nKanzleiNr > 0 && sysContext.Data.Fibu == FIBU.WINLINE_MANDANTENWAHL)
			{
				_bKanzleiModus = true;
				_nKanzlei = nMandantNr;
			}

			// DATANORM never uses a Kanzlei, so the value is forced to 0 whatever the caller
			// passed.
			if(sysContext.Data.Fibu == FIBU.DATANORM)
				_nKanzlei = 0;


			// The lambda reads the fields, not the parameters, so it sends the final values after
			// all the adjustments above. Any exception thrown by a native call stays inside the
			// task and does not reach the constructor.
			_initializeTask = Task.Factory.StartNew(() =>
			{
				if(_nMandantNr >= 0)
				{
					SetCommMandNr(_nMandantNr);
					SetBetriebNr(_nGlbBetriebNr);
					SetCommKanzlei(_nKanzlei);
				}
			});


			// Session-Sperre anlegen falls noch nicht vorhanden 
			try
			{
				// Only a real Mandant or Kanzlei takes a lock. The lock is rewritten only when the
				// stored session differs in Mandant, Kanzlei, Betrieb or Fibu, so reopening the
				// same context leaves it alone. Every failure in this block is swallowed, so
				// locking problems never stop construction.
				if (_nMandantNr > 0 || _nKanzlei > 0)
				{
					SessionInfo sessionInfo;
					if(sysContext.Data.SessionMng.OpenExistSession(userContext.Data.SessionUID, out sessionInfo).Result == SESSION_RES.OK)
					{
                        // 1.UD-Sperre für ungeeignete (schlefe User_GUID) Session entfernen
                        // 2.Sessionsperre der Datenbank für den aktuellen Mandant zufüugen

                        if(sessionInfo.MandNr != _nMandantNr ||
                            sessionInfo.Kanzlei != _nKanzlei ||
                            sessionInfo.Betrieb != _nGlbBetriebNr ||
                            sessionInfo.Fibu != sysContext.Data.Fibu)
                        {
                            // An old lock is released only if it referred to a real Mandant or
                            // Kanzlei, before the new one is added with LOCK_TYPE.NONE.
                            if(sessionInfo.MandNr > 0 || sessionInfo.Kanzlei > 0 )
								sysContext.Data.SessionMng.ReleaseMandLockFromSessionTSafe(userContext.Data.SessionUID); // 1

							sysContext.Data.SessionMng.AddMandLockToSession(userContext.Data.SessionUID, LOCK_TYPE.NONE, _nMandantNr, _nKanzlei, _nGlbBetriebNr, 
                                sysContext.Data.Fibu); // 2

                        }
                    }
				}
			}
			catch(Exception)
			{
			}


			// Pflicht- und Aktivfelder sch muessen einen AROFieldLoader haben
			var msaccessAro = _sysContext.Data.GetBaseSystemContext();

            // Keys with the prefixes UDPFLICHT_ and UDAKTIV_ are handled by these two field
            // contexts; Initialize leaves those keys out of the general settings cache. Their
            // change events are forwarded by the handlers below.
            _pflichtFelder = new CUDFeldContext("UDPFLICHT_", _nMandantNr, _nKanzlei, msaccessAro, con);
            _pflichtFelder.ContextChanged += this.OnPflichtFelder_ContextChanged;
            _activFelder = new CUDFeldContext("UDAKTIV_", _nMandantNr, _nKanzlei, msaccessAro, con);
            // Under ADATA, RNR1 is the inverse of the user's ADATA_AUTOBELEG flag (automatic
            // number true gives RNR1 false). For any other Fibu, RNR1 keeps the value
            // CUDFeldContext gave it.
            if(_sysContext.Data.Fibu == FIBU.ADATA && userContext.Data.ADATA_AUTOBELEG == true)
            {
                _activFelder.RNR1 = false;
            }
            else if(_sysContext.Data.Fibu == FIBU.ADATA && userContext.Data.ADATA_AUTOBELEG == false)
            {
                _activFelder.RNR1 = true;

            }
            _activFelder.ContextChanged += this.OnActivFelder_ContextChanged;

			// Loads the settings cache and the master record. The ADATA block below reads
			// _MandantInfo, so this call must come before it.
			Initialize();

			// Adata entkoppeln (wenn erforderlich)
			if(sysContext.Data.Fibu == FIBU.ADATA)
			{
				// Only this ADATA path creates the list, so BetriebNummern returns null for any
				// other Fibu.
				_lstBetriebNr = new List<int>();
				// Starting at OK means a missing master record never marks the context as
				// decoupled.
				CAdata_Func.Status stateGetBetriebe = CAdata_Func.Status.OK;
				if(_MandantInfo != null)
				{
					if(_sysContext.Data.AdataContext.GlobalDSN_IsActiv == false)
					{
						// When running as a service with the DSN check switched off, the Mandant
						// DSN is not probed and the context is treated as decoupled.
						if(_sysContext.Data.AdataContext.CheckAdataDSN == false && _sysContext.Data.IsRunningAsService)
						{
							stateGetBetriebe = CAdata_Func.Status.NOT_OK;
						}
						else
							stateGetBetriebe = CAdata_Func.CheckAdataMandantenDSN(_MandantInfo.DSN, _MandantInfo.PWD, ref _sAdataDSNConnStr, true);
					}

					else
					{
						string globalDSN;
						// With a global DSN, the DSN is fetched first and the Mandant's existence
						// in it is checked only if that fetch succeeded.
						stateGetBetriebe = CAdata_Func.GetAdataGlobalDSN(_sysContext.Data.DBContext.ConnStrUD, true, out globalDSN, true);
						if(stateGetBetriebe == CAdata_Func.Status.OK)
							stateGetBetriebe = CAdata_Func.MandantExistInGlobal(globalDSN, _MandantInfo.MANDANTENNR);
					}
				}
				// Only these three statuses mark Adata as decoupled. After that, GetAdataBetriebe
				// no longer queries Adata and reports the single Betrieb 1.
				if(stateGetBetriebe == CAdata_Func.Status.NOT_OK || stateGetBetriebe == CAdata_Func.Status.OP_OBJH_OP_INDX2
				    || stateGetBetriebe == CAdata_Func.Status.MODUS_OBJH)
				{
					AdataEntkoppelt = true;
				}
			}
			

		}
		
        /// <summary>
        /// The finalizer runs the same lock release as Dispose; the _bDispose flag keeps a second
        /// run from doing anything.
        /// </summary>
        ~CMandantContextData()
        {
            Dispose();
        }
        
        /// <summary>
        /// Set after the first Dispose call, even if the release inside it failed.
        /// </summary>
        bool _bDispose = false;
        /// <summary>
        /// Releases the session lock only if it still points at exactly this Mandant, Kanzlei,
        /// Betrieb and Fibu. If the session has meanwhile been switched to another Mandant by a
        /// newer context, that lock is left untouched. Errors are swallowed.
        /// </summary>
        public void Dispose()
		{
            if (_bDispose == false)
            {
                try
                {
                    if (_nMandantNr > 0 || _nKanzlei > 0)
                    {
                        SessionInfo sessionInfo;
                        if (_sysContext.Data.SessionMng.OpenExistSession(_userContext.Data.SessionUID, out sessionInfo).Result == SESSION_RES.OK)
                        {
                            if (sessionInfo.MandNr == _nMandantNr &&
                                sessionInfo.Kanzlei == _nKanzlei &&
                                sessionInfo.Betrieb == _nGlbBetriebNr &&
                                sessionInfo.Fibu == _sysContext.Data.Fibu)
                            {
                                _sysContext.Data.SessionMng.ReleaseMandLockFromSessionTSafe(_userContext.Data.SessionUID);
                            }
                        }
                    }
                }
                catch { }
            }

            _bDispose = true;
        }
        
        #region Events
        /// <summary>
        /// Re-raised with this context as sender whenever the required-field context reports a
        /// change.
        /// </summary>
        internal event EventHandler<EventArgs> PflichtFelderChanged;
        private void OnPflichtFelder_ContextChanged(object sender, EventArgs e)
		{
			if(PflichtFelderChanged != null)
				PflichtFelderChanged(this, new EventArgs());
		}

		/// <summary>
		/// Same forwarding as above, for the active-field context.
		/// </summary>
		internal event EventHandler<EventArgs> ActivFelderChanged;
		private void OnActivFelder_ContextChanged(object sender, EventArgs e)
		{
			if(ActivFelderChanged != null)
				ActivFelderChanged(this, new EventArgs());
		}

        /// <summary>
        /// Raised by UpdateManddantenInfo after the master record and DMS settings have been
        /// reloaded from the database.
        /// </summary>
        internal event EventHandler<EventArgs> MandantNoPrefDataUpdated;
        private void FireMandantNoPrefDataUpdated()
        {
            if (MandantNoPrefDataUpdated != null)
                MandantNoPrefDataUpdated(this, new EventArgs());
        }
        #endregion Events


        /// <summary>
        /// Deletes the SYS_USERMAND_PREF rows of every user for the given Mandant, Kanzlei and
        /// Fibu, because the statement has no KUERZEL filter. The connection is opened if closed
        /// and left open. Any exception is returned as a false BoolResult with the details in the
        /// message and is not rethrown.
        /// </summary>
        public static BoolResult DeletePersistedData(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
		{
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
			try
			{
				OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_USERMAND_PREF where MANDNR=? and KANZLEI=? and FIBU=?", con);
				cmd.Parameters.AddWithValue("", nMandNr);
				cmd.Parameters.AddWithValue("", nKanzlei);
				cmd.Parameters.AddWithValue("", (int)fibu);
				cmd.ExecuteNonQuery();
			}
			catch(Exception exp)
			{
				return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Einstellungen (SYS_USERMAND_PREF).\nDetails: " + exp.ToString());
			}
			return new BoolResult(true);
		}

		#region Mandanten Einstellungen

		/// <summary>
		/// Combines the system-wide export path with this context through
		/// SpecialPathBuilder.ParseString on every read; nothing is cached.
		/// </summary>
		public string UnternehmenOnlineExportPath
		{
			get { return SpecialPathBuilder.ParseString(_sysContext.Data.UnternehmenOnlineExportPath, this); }
		}
        //  --- AdataDSNConnStr
        public string AdataDSNConnStr
        {
            get { return _sAdataDSNConnStr; }
        }

		public bool HasLeerdok { get { return _bHasLeerdok; } }
		public bool IsInUpdate {  get { return _bIsInUpdate; } }

        /// <summary>
        /// -2 is a sentinel that cannot be confused with a stored value: when the key is absent,
        /// the user context's value is returned. The setter stores the value per user through
        /// SaveUserMandSetting, while the getter reads the merged cache.
        /// </summary>
        public int DocManShowMaxVisibleStacks
        {
            get
            {
				int iRes = GetPrefKeyIntValue("DocManShowMaxVisibleStacks", -2);
				if (iRes == -2)
					iRes = _userContext.Data.DocManShowMaxVisibleStacks;
				return iRes;
            }

            set { SaveUserMandSetting("DocManShowMaxVisibleStacks", value.ToString()); }

        }
        /// <summary>
        /// Booleans in the preference tables are stored as "1" or "0"; GetPrefKeyBoolValue treats
        /// only "1" as true.
        /// </summary>
        public bool IgnoreSignallightStateOnXMLExport
        {
            get { return GetPrefKeyBoolValue("IgnoreSignallightStateOnXMLExport", false); }
            set { SaveMandSetting("IgnoreSignallightStateOnXMLExport", value ? "1" : "0"); }
        }


		/// <summary>
		/// May differ from the constructor argument: Init replaces it with the Mandant number in
		/// Kanzlei mode and forces 0 under DATANORM.
		/// </summary>
		private int _nKanzlei;
		public int Kanzlei { get { return _nKanzlei; } }

        /// <summary>
        /// Set by Init only for WINLINE_MANDANTENWAHL with a Kanzlei; the public setter can change
        /// it later without touching _nKanzlei.
        /// </summary>
        private bool _bKanzleiModus;
        public bool KanzleiModus { get { return _bKanzleiModus; } set { _bKanzleiModus = value; } }

		public int MandantNr { get { return _nMandantNr; } }
		
        /// <summary>
        /// The Betrieb used for the native call, the session lock and the code-list lookup; it can
        /// be 1 under ADATA even when 0 was passed.
        /// </summary>
        private int _nGlbBetriebNr;
		public int GlbBetriebNr { get { return _nGlbBetriebNr; } }


        /// <summary>
        /// StandardBankKonto returns this object only when its ID equals the current
        /// StandardKontoID.
        /// </summary>
        private MandBankKontenInfo _standardkonto = null;

        /// <summary>
        /// Reading has a side effect: _bHasLeerdok records whether the value came from the Mandant
        /// settings. HasLeerdok is therefore only meaningful after LEERDOK has been read.
        /// </summary>
        public int LEERDOK
        {
            get
            {
                int nLeerdok = GetPrefKeyIntValue("LEERDOK", -1);
                //Wenn nicht in DMS-Mandanten vorhanden, Default-Wert = -1 zurück geben, dann muss der Wert aus Session geholt werden
                if (nLeerdok == -1)
                {
                    nLeerdok = this._userContext.Data.LEERDOK;
                    _bHasLeerdok = false;
                }
                else
                    _bHasLeerdok = true;

                return nLeerdok;
            }
            set
            {
                SaveMandSetting("LEERDOK", value.ToString());
            }
        }

        public bool UD_FILTER_BEIM_EINLADEN
        {
            get { return GetPrefKeyBoolValue("UD_FILTER_BEIM_EINLADEN", false); }
			// In scan-client mode (ScanClientModusUD) only the cache is updated, so the value
			// lasts for this instance and is never written to SYS_MAND_PREF.
			set { SaveMandSetting("UD_FILTER_BEIM_EINLADEN", value ? "1" : "0", !_sysContext.Data.ScanClientModusUD); }
		}
 
			
        /// <summary>
        /// This is the only DTVBD export flag that defaults to true when no value is stored.
        /// </summary>
        public bool DTVBD_EXP_PRO
        {
            get { return GetPrefKeyBoolValue("DTVBD_EXP_PRO", true); }
            set { SaveMandSetting("DTVBD_EXP_PRO", value ? "1" : "0"); }
        }

		public bool DTVBD_EXP_DIMP_BELEG
		{
			get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_BELEG", false); }
			set { SaveMandSetting("DTVBD_EXP_DIMP_BELEG", value ? "1" : "0"); }
		}

		public bool DTVBD_EXP_DIMP_ARCHIV
		{
			get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_ARCHIV", false); }
			set { SaveMandSetting("DTVBD_EXP_DIMP_ARCHIV", value ? "1" : "0"); }
		}

		public bool DTVBD_EXP_DIMP_ANNOBRENDING
		{
			get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_ANNOBRENDING", false); }
			set { SaveMandSetting("DTVBD_EXP_DIMP_ANNOBRENDING", value ? "1" : "0"); }
		}

		public bool DTVBD_EXP_CONNECT
		{
			get { return GetPrefKeyBoolValue("DTVBD_EXP_CONNECT", false); } //ACHTUNG: Verwechungsgefahr mit: DTVBD_EXP_DIMP_CONNECT
            set { SaveMandSetting("DTVBD_EXP_CONNECT", value ? "1" : "0"); }
		}

        /// <summary>
        /// An empty string means no standard account is set; StandardBankKonto then returns null
        /// without querying the database.
        /// </summary>
        public string StandardKontoID
        {
            get  { return GetPrefKeyValue("STANDARD_KONTO_ID", ""); }
            set  { SaveMandSetting("STANDARD_KONTO_ID", value); }
        }

		/// <summary>
		/// Looks the account up with MandBankKonten.GetByID on a new connection, unless the cached
		/// _standardkonto matches. Returns null for a blank ID, for an ID that is not found, and on
		/// any exception.
		/// </summary>
		public MandBankKontenInfo StandardBankKonto
		{
			get
			{
				if(String.IsNullOrWhiteSpace(StandardKontoID))
					return null;
                if (_standardkonto != null && StandardKontoID == _standardkonto.ID)
                    return _standardkonto;
				// Standardkonto aus DB holen

                try
                {
                    using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        var standardbankkonto = MandBankKonten.GetByID(StandardKontoID, conn );
                        if (standardbankkonto != null)
                        {
                            return standardbankkonto;
                        }
                    }
                }
                catch(Exception)
                {
                    return null;
                }
				return null;
			}
		}


        /// <summary>
        /// Both text settings fall back to "K" and "0" when no value is stored; the UC variants
        /// below use the same defaults.
        /// </summary>
        public string UDTEXT_ART
        {
            get { return GetPrefKeyValue("UDTEXT_ART", "K"); }
            set {  SaveMandSetting("UDTEXT_ART", value); }
        }
        public string UDTEXT_AUSWAHL
        {
            get { return GetPrefKeyValue("UDTEXT_AUSWAHL", "0"); }
            set {  SaveMandSetting("UDTEXT_AUSWAHL", value); }
        }

        /// <summary>
        /// Stored as the enum's integer text. Enum.TryParse also accepts numeric strings for values
        /// that have no named member, so "1" gives (ImportColorTypes)1; only text that cannot be
        /// parsed falls back to Color.
        /// </summary>
        public ImportColorTypes ImportColorType
        {
            get {
				if(Enum.TryParse(GetPrefKeyValue("ImportColorType", ((int)ImportColorTypes.Color).ToString()), out ImportColorTypes importColorType))
                    return importColorType;
				else
					return ImportColorTypes.Color;
            }
            set { SaveMandSetting("ImportColorType", ((int)value).ToString()); }
        }

        public string UDTEXT_EINTRAG
        {
            get { return GetPrefKeyValue("UDTEXT_EINTRAG", ""); }
            set { SaveMandSetting("UDTEXT_EINTRAG", value); }
        }

        public string UCTEXT_ART
        {
            get { return GetPrefKeyValue("UCTEXT_ART", "K"); }
            set { SaveMandSetting("UCTEXT_ART", value); }
        }
        public string UCTEXT_AUSWAHL
        {
            get { return GetPrefKeyValue("UCTEXT_AUSWAHL", "0"); }
            set { SaveMandSetting("UCTEXT_AUSWAHL", value); }
        }
        public string UCTEXT_EINTRAG
        {
            get { return GetPrefKeyValue("UCTEXT_EINTRAG", ""); }
            set { SaveMandSetting("UCTEXT_EINTRAG", value); }
        }


        /// <summary>
        /// Integer settings return the default both when the key is missing and when the stored
        /// text is not a number.
        /// </summary>
        public int BeraterNr
        {
            get { return GetPrefKeyIntValue("BeraterNr", 0); }
            set { SaveMandSetting("BeraterNr", value.ToString()); }
        }
        public int DTV_ABR
        {
			get { return GetPrefKeyIntValue("DTV_ABR", 0); }
			set { SaveMandSetting("DTV_ABR", value.ToString()); }
		}
        public int DTV_IDENTNR_BD
        {
            get { return GetPrefKeyIntValue("DTV_IDENTNR_BD", 0); }
            set { SaveMandSetting("DTV_IDENTNR_BD", value.ToString()); }
        }
        public int DTV_IDENTNR_PK
        {
            get { return GetPrefKeyIntValue("DTV_IDENTNR_PK", 0); }
            set { SaveMandSetting("DTV_IDENTNR_PK", value.ToString()); }
        }
        public int DTV_IDENTNR_SK
        {
            get { return GetPrefKeyIntValue("DTV_IDENTNR_SK", 0); }
            set { SaveMandSetting("DTV_IDENTNR_SK", value.ToString()); }
        }

        public string DTV_IMPORTFILE_PK
        {
            get { return GetPrefKeyValue("DTV_IMPORTFILE_PK", ""); }
            set { SaveMandSetting("DTV_IMPORTFILE_PK", value.ToString()); }
        }
        public string DTV_IMPORTFILE_SK
        {
            get { return GetPrefKeyValue("DTV_IMPORTFILE_SK", ""); }
            set { SaveMandSetting("DTV_IMPORTFILE_SK", value.ToString()); }
        }

        public string DTV_TARGETDIR
        {
            get { return GetPrefKeyValue("DTV_TARGETDIR", ""); }
            set { SaveMandSetting("DTV_TARGETDIR", value.ToString()); }
        }

        // --------------------------
        public string KRExportPath
        {
            get { return GetPrefKeyValue("KRExportPath", ""); }
            set { SaveMandSetting("KRExportPath", value.ToString()); }
        }

        public string KRExportPathWeb
        {
            get { return GetPrefKeyValue("KRExportPathWeb", ""); }
            set { SaveMandSetting("KRExportPathWeb", value.ToString()); }
        }


        /// <summary>
        /// The defaults are display names, returned when no custom name is stored.
        /// </summary>
        public string DTV_KOST1_KOSTsystem
        {
            get { return GetPrefKeyValue("DTV_KOST1_KOSTsystem", "KOST-System 1"); }
            set { SaveMandSetting("DTV_KOST1_KOSTsystem", value.ToString()); }
        }
        public string DTV_KOST2_KOSTsystem
        {
            get { return GetPrefKeyValue("DTV_KOST2_KOSTsystem", "KOST-System 2"); }
            set { SaveMandSetting("DTV_KOST2_KOSTsystem", value.ToString()); }
        }


		public bool DirektImportWeb
		{
			get { return GetPrefKeyBoolValue("DirektImportWeb", false); }
			set { SaveMandSetting("DirektImportWeb", value ? "1" : "0"); }
		}


		/// <summary>
		/// With FIBU.NOFIBU and no direct import, the getter always reports false and the setter
		/// writes nothing. The same rule guards the Debitoren and Kreditoren properties. The stored
		/// keys carry the prefix UD_.
		/// </summary>
		public bool AutoKontenImportSachkonten
		{
			get
			{
				if(_sysContext.Data.Fibu == FIBU.NOFIBU  && UserContext.Data.DirektImport==false)
					return false;
				return GetPrefKeyBoolValue("UD_KontenImportSachkonten", false);
			}
			set
			{
                if(_sysContext.Data.Fibu != FIBU.NOFIBU || UserContext.Data.DirektImport == true)
                    SaveMandSetting("UD_KontenImportSachkonten", value ? "1" : "0");
			}
		}
		public bool AutoKontenImportDebitoren
		{
			get
			{
				if(_sysContext.Data.Fibu == FIBU.NOFIBU && UserContext.Data.DirektImport == false)
					return false;
				return GetPrefKeyBoolValue("UD_KontenImportDebitoren", false);
			}
			set
			{
                if(_sysContext.Data.Fibu != FIBU.NOFIBU || UserContext.Data.DirektImport == true)
                    SaveMandSetting("UD_KontenImportDebitoren", value ? "1" : "0");
			}
		}
        public bool AutoKontenImportKreditoren
		{
			get
			{
				if(_sysContext.Data.Fibu == FIBU.NOFIBU && UserContext.Data.DirektImport == false)
					return false;
				// For WINLINE_MANDANTENWAHL and DATANORM, importing Kreditoren defaults to on;
				// every other Fibu defaults to off.
				if(_sysContext.Data.Fibu == FIBU.WINLINE_MANDANTENWAHL || _sysContext.Data.Fibu == FIBU.DATANORM)
					return GetPrefKeyBoolValue("UD_KontenImportKreditoren", true);
				else
					return GetPrefKeyBoolValue("UD_KontenImportKreditoren", false);
			}
			set
			{
                if(_sysContext.Data.Fibu != FIBU.NOFIBU || UserContext.Data.DirektImport == true)
                    SaveMandSetting("UD_KontenImportKreditoren", value ? "1" : "0");
			}
		}
		public bool AutoKostenstellenImport
		{
			get { return GetPrefKeyBoolValue("UD_KostenstellenImport", false); }
			set { SaveMandSetting("UD_KostenstellenImport", value ? "1" : "0"); }
		}
		
		bool _bAdataEntkoppelt;
		/// <summary>
		/// Set by Init for ADATA when the DSN check fails; GetAdataBetriebe reads it to decide
		/// whether to query Adata at all.
		/// </summary>
		public bool AdataEntkoppelt
		{
			get { return _bAdataEntkoppelt; }
			set { _bAdataEntkoppelt = value; }
		}

		/// <summary>
		/// Pflichtfelder des Mandanten
		/// </summary>
		CUDFeldContext _pflichtFelder;
		public CUDFeldContext PflichtFelder { get { return _pflichtFelder; } }

		/// <summary>
		/// Aktive Felder des Mandanten
		/// </summary>
		CUDFeldContext _activFelder;
		public CUDFeldContext ActivFelder { get { return _activFelder; } }

		/// <summary>
		/// The master-data properties below all read the loaded MandantInfo and return an empty
		/// string or 0 when no record is loaded. They do not reload, so they show the state of the
		/// last InitMandantenInfo.
		/// </summary>
		public string BESCHR
		{
			get
			{
				if(_MandantInfo != null) return _MandantInfo.BESCHR;
				return "";
			}
		}
		public string ASSFRM
		{
			get
			{
                if (_MandantInfo != null) return _MandantInfo.ASSFRM;
				return "";
			}
		}

        /// <summary>
        /// Treats a missing master record as disabled.
        /// </summary>
        public bool KI_Disabled_Global
		{
            get { return _MandantInfo == null || _MandantInfo.KI_DISABLED;}
		}
        /// <summary>
        /// The setter changes the flag only when a master record is loaded, then writes the whole
        /// record back through SaveMandInfo.
        /// </summary>
        public bool KI_Disabled_Override
        {
            get { return _MandantInfo == null || _MandantInfo.KI_DISABLED; }
            set
            {
                if (_MandantInfo != null)
                {
                    _MandantInfo.KI_DISABLED = value;
                    SaveMandInfo();
                }
            }
        }


        public string DSN
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.DSN;
                return "";
            }
        }
        public string PWD
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.PWD;
                return "";
            }
        }

        public string STEUERNR
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.STEUERNR;
                return "";
            }
        }

        public string USTID
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.USTID;
                return "";
            }
        }

        public string BANKKONTO
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.BANKKONTO;
                return "";
            }
        }
        public string BANKKONTO2
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.BANKKONTO2;
                return "";
            }
        }

        public string BLZ
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.BLZ;
                return "";
            }
        }
        public string BLZ2
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.BLZ2;
                return "";
            }
        }
        public string IBAN
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.IBAN;
                return "";
            }
        }
        public string IBAN2
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.IBAN2;
                return "";
            }
        }

        public string FIRMENBEZ
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.FIRMENBEZ;
                return "";
            }
        }
  
        public string STRASSE
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.STRASSE;
                return "";
            }
        }

        public string ORT
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.ORT;
                return "";
            }
        }

        public string LAND
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.LAND;
                return "";
            }
        }

        public string TEL1
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.TEL1;
                return "";
            }
        }
        public string TEL2
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.TEL2;
                return "";
            }
        }
        public string FAX
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.FAX;
                return "";
            }
        }

        public string EMAIL
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.EMAIL;
                return "";
            }
        }
        public string WEB
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.WEB;
                return "";
            }
        }
        public string POSTFACH
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.POSTFACH;
                return "";
            }
        }
       
        public string FTPSERV
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.FTPSERV;
                return "";
            }
        }
        public string FTPPASSWD
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.FTPPASSWD;
                return "";
            }
        }
        public string FTPUSER
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.FTPUSER;
                return "";
            }
        }
        public int SKTOLEN
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.SKTOLEN;
                return 0;
            }
        }
        /// <summary>
        /// As with the other writable master fields, a set writes the complete MandantInfo through
        /// Mandant.Update, not just this column.
        /// </summary>
        public string DATEV_CLIENT_ID
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.DATEV_CLIENT_ID;
                return "";
            }
            set
            {
                if (_MandantInfo != null)
                {
                    _MandantInfo.DATEV_CLIENT_ID = value;
                    SaveMandInfo();
                }
            }
        }
        public int DATEV_INTERN_MANDNR
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.DATEV_INTERN_MANDNR;
                return 0;
            }
            set
            {
                if (_MandantInfo != null)
                {
                    _MandantInfo.DATEV_INTERN_MANDNR = value;
                    SaveMandInfo();
                }
            }
        }
        /// <summary>
        /// Without a Fibu, the personal account length is one longer than the account length.
        /// Example: SKTOLEN 4 gives PKTOLEN 5 under NOFIBU and 4 otherwise; with no record it gives
        /// 1 under NOFIBU and 0 otherwise.
        /// </summary>
        public int PKTOLEN
        {
            get
            {
                if (_sysContext.Data.Fibu == FIBU.NOFIBU)
                    return SKTOLEN + 1;
                else
                    return SKTOLEN;
            }
        }
        /// <summary>
        /// The account ranges hold the values after InitMandantenInfo has filled gaps through
        /// MandKontenKreise.CompleteWithDefaultValues.
        /// </summary>
        public long DEBIVON
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.DEBIVON;
                return 0;
            }
        }
        public long DEBIBIS
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.DEBIBIS;
                return 0;
            }
        }

		public long KREDIVON
		{
			get
			{
				if (_MandantInfo != null) return _MandantInfo.KREDIVON;
				return 0;
			}
		}
		public long KREDIBIS
		{
			get
			{
				if (_MandantInfo != null) return _MandantInfo.KREDIBIS;
				return 0;
			}
		}
		public int WIRT_JAHR
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.WIRT_JAHR;
                return 0;
            }
        }
        public int BUCHUNGSMONAT
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.BUCHUNGSMONAT;
                return 0;
            }
        }
        /// <summary>
        /// The raw postcode text; the int PLZ below converts the same text through
        /// CHelpFunctions.CovertStrPLZ.
        /// </summary>
        public string PLZ_AN
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.PLZ;
                return "";
            }
        }
        public int PLZ
        {
            get
            {
                if (_MandantInfo != null) return CHelpFunctions.CovertStrPLZ(_MandantInfo.PLZ);
				return 0;
            }
		}
        /// <summary>
        /// Der Landeskennzeichen des Mandanten
        /// </summary>
        public string LKZ
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.LKZ;
                return "";
            }
        }

        /// <summary>
        /// Die Belegnummer des Mandanten.
        /// </summary>
        public int BELEGNUMMER
        {
            // Each read first refreshes the number from MANDANTEN through RefreshBelegNummer; 1 is
            // returned when no record is loaded. The setter writes only the BELEGNUMMER column
            // through Save2DbBelegNummer, not the whole master record.
            get
            {
                RefreshBelegNummer();
                if (_MandantInfo != null) return _MandantInfo.BELEGNUMMER;
                return 1;
            }
            set
            {
                if (_MandantInfo != null)
                {
					_MandantInfo.BELEGNUMMER = value;
					Save2DbBelegNummer(_MandantInfo.BELEGNUMMER);
                }
            }
        }


		/// <summary>
		/// Diese Eigenschaft liest und schreibt den Propertys LFR_NR_EQ_KTO_NR des aktuellen Datanbankmanagementsystems. Sie gibt an,
		/// welche Nummer des Kreditors für die Festschreibung (UEiD) zu verwenden ist
		/// Wenn der Wert 1 ist, dann kann die vorhandene Kreditoren-Nummer verwendet werden.
		/// Wenn der Wert 0 ist, dann erscheint die Kreditoren-Nummer hier nicht  da man die Kreditoren-Nummer ignorieren und mit frei mit einer Konten-Nummer belegt	
		/// </summary>
		public int LFR_NR_EQ_KTO_NR
		{
			get
			{
                // Every read reloads the master record and the DMS settings and raises
                // MandantNoPrefDataUpdated, so reading this in a loop costs a database round trip
                // each time.
                UpdateManddantenInfo();
				if (_MandantInfo != null) return _MandantInfo.LFR_NR_EQ_KTO_NR;
				// The default 1 applies when no master record is loaded.
				return 1;

			}
			set
			{
				if (_MandantInfo != null)  
				{
					_MandantInfo.LFR_NR_EQ_KTO_NR = value;
					SaveMandInfo();
				}
					

			}
		}


        /// <summary>
        /// Exportschnittstellen überschreiben
        /// </summary>
        public bool AdataCanExport
        {
            // The stored value is a time stamp that blocks export for five minutes. The cache
            // entry is removed first, so each read goes to SYS_MAND_PREF again. Export is allowed
            // when no value can be parsed, when the value is the 1900-01-01 marker, or when it is
            // more than five minutes old. Example: stored 10:00, read at 10:03 gives false, read
            // at 10:06 gives true.
            get 
            {
				DateTime DatVal = new DateTime(1900, 1, 1);
				if(_dicProps.ContainsKey("CAN_EXPORT_ADATA"))
					_dicProps.Remove("CAN_EXPORT_ADATA");
                // A failed parse leaves DatVal at DateTime.MinValue; the time stamp is written and
                // parsed with the current culture's DateTime text format.
                DateTime.TryParse(GetPrefKeyValue("CAN_EXPORT_ADATA", ""), out DatVal);

                if (DatVal == DateTime.MinValue)
                    _bAdataCanExport = true;
                if (DateTime.Now > DatVal.AddMinutes(5) || DatVal == new DateTime(1900, 1, 1))
                { 
                    _bAdataCanExport = true;
                }
                else
                {
                    _bAdataCanExport = false;
                }
                return _bAdataCanExport;
            }
            set 
            {
                _bAdataCanExport = value;
                // The lock is static, so writes from all instances in the process are serialized.
                // True stores the 1900-01-01 marker and false stores the current time.
                lock (locker)
                {
                    if (value)
                        SaveMandSetting("CAN_EXPORT_ADATA", new DateTime(1900, 1, 1).ToString());
                    else
                    {
                        //AUF DB DATETIME SPEICHERN
                        SaveMandSetting("CAN_EXPORT_ADATA", DateTime.Now.ToString());
                    }
                }

            }
        }
        /// <summary>
        /// Holds the result of the last read or the last assigned value.
        /// </summary>
        bool _bAdataCanExport;

        /// <summary>
        /// Reads and writes the same BELEGNUMMER as the BELEGNUMMER property, with the same
        /// refresh-before-read and column-only write.
        /// </summary>
        public int AdataBelegnummer
        {
            get
            {
				RefreshBelegNummer();
				if(_MandantInfo != null) return _MandantInfo.BELEGNUMMER;
				return 1;
            }
            set
            {
				if(_MandantInfo != null)
				{
					_MandantInfo.BELEGNUMMER = value;
					Save2DbBelegNummer(_MandantInfo.BELEGNUMMER);
				}
            }
        }

        /// <summary>
        /// For ADATA, filled by GetAdataBetriebe; null for every other Fibu.
        /// </summary>
        List<int> _lstBetriebNr;
        public List<int> BetriebNummern
        {
            get { return _lstBetriebNr; }
        }

        /// <summary>
        /// Hintergroundthread um sicherzustellen, dass die Konstruktion nicht blockiert wird.
        /// </summary>
        Task _initializeTask;

        /// <summary>
        /// Built lazily on the first read of UDKreditorClassifyIndex.
        /// </summary>
        ClassifierIndex _UDKreditorKlassifikation;


        /// <summary>
        /// Wird verwendet um Kreditoren im UD zu identifizieren.
        /// </summary>
        public ClassifierIndex UDKreditorClassifyIndex
        {
            get
            {
                // Created from Fibu and MandantNr on first access. Assigning null through the
                // setter makes the next read create a fresh index.
                if (_UDKreditorKlassifikation == null)
                {
                    _UDKreditorKlassifikation = KreditorClassifier.CreateMandantenDomain(SystemContext.Data.Fibu, MandantNr);
                }
                return _UDKreditorKlassifikation;
            }
            set
            {
                _UDKreditorKlassifikation = value;
            }
        }


        public UAManagement.Fibu.MandantenDmsSettingsInfo DmsSettings
        {
            get
            {
                // A new object is built from the cache on every read, so changing it has no effect
                // until it is assigned back.
                var ret = new UAManagement.Fibu.MandantenDmsSettingsInfo();

                // OutFileFormat is -1 when the key has never been loaded and 0 when the stored
                // text is not a number; other keys use GetPrefKeyValue and may fall back to a
                // SYS_MAND_PREF query.
                int nFileFormat = -1;
                if (_dicProps.ContainsKey("DMS_OutFileFormat"))
                {
                    if (!int.TryParse(_dicProps["DMS_OutFileFormat"], out nFileFormat))
                    {
                        nFileFormat = 0;
                    }
                }

                ret.AllowOverwriteGlobalSettings = GetPrefKeyBoolValue("DMS_AllowOverwrite", false);
                ret.AllowExport = GetPrefKeyBoolValue("DMS_AllowExport", false);
                ret.ExportFolder = GetPrefKeyValue("DMS_ExportFolder", "");
                ret.OutFileFormat = nFileFormat;
                ret.WithAnnoBranding = GetPrefKeyBoolValue("DMS_WITHANNOBRANDING", false);
                ret.WithOrigins = GetPrefKeyBoolValue("DMS_WITHORIGINS", false);
                ret.XmlOnly = GetPrefKeyBoolValue("DMS_XML_ONLY", false);

                ret.DMSPostExecutingInfo = new PostExecutingInfo();
                ret.DMSPostExecutingInfo.AllowStartApplication = GetPrefKeyBoolValue("DMS_AllowPostExecuting", false);
                ret.DMSPostExecutingInfo.ApplicationPath = GetPrefKeyValue("DMS_PostExecutingAppPath", "");

                return ret;
            }
            set
            {
                var tempFormat = this.DmsSettings;
                using (var con = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();

                    // The cache is updated only when MandantenDmsSettings.Set reports success
                    // without an error; on failure the previous cached values stay. The
                    // post-execution keys are touched only when the assigned value has
                    // post-execution info.
                    var result = MandantenDmsSettings.Set(MandantNr, Kanzlei, (int)this.SystemContext.Data.Fibu, value, con);
                    if (result.Error == null && result.Result == true)
				    {
					    _dicProps["DMS_AllowOverwrite"] = value.AllowOverwriteGlobalSettings ? "1" : "0";
					    _dicProps["DMS_AllowExport"] = value.AllowExport ? "1" : "0";
					    _dicProps["DMS_ExportFolder"] = value.ExportFolder;
					    _dicProps["DMS_OutFileFormat"] = value.OutFileFormat.ToString();
					    _dicProps["DMS_WITHANNOBRANDING"] = value.WithAnnoBranding ? "1" : "0";
					    _dicProps["DMS_WITHORIGINS"] = value.WithOrigins ? "1" : "0";
					    _dicProps["DMS_XML_ONLY"] = value.XmlOnly ? "1" : "0";

                        if (value.DMSPostExecutingInfo != null)
                        {
					        _dicProps["DMS_AllowPostExecuting"] = value.DMSPostExecutingInfo.AllowStartApplication ? "1" : "0";
					        _dicProps["DMS_PostExecutingAppPath"] = value.DMSPostExecutingInfo.ApplicationPath;
                        }
				    }
                }
            }
        }
        

		/// <summary>
		/// Einstellung laden (für Dms-Export)
		/// </summary>
		private void InitDmsExport(OdbcConnection conn)
		{


            // Reads through a fresh connection from ConnStrUD. The cache keys are written only
            // when a result without an error comes back; otherwise the earlier values stay.
            using (var con = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                var mdmsSett = MandantenDmsSettings.Get(MandantNr, Kanzlei, (int)this.SystemContext.Data.Fibu, con);
                if(mdmsSett != null && mdmsSett.Error == null)
                {
                    _dicProps["DMS_AllowOverwrite"] = mdmsSett.AllowOverwriteGlobalSettings ? "1" : "0";
				    _dicProps["DMS_AllowExport"] = mdmsSett.AllowExport ? "1" : "0";
				    _dicProps["DMS_ExportFolder"] = mdmsSett.ExportFolder;
				    _dicProps["DMS_OutFileFormat"] = mdmsSett.OutFileFormat.ToString();
				    _dicProps["DMS_WITHANNOBRANDING"] = mdmsSett.WithAnnoBranding ? "1" : "0";
				    _dicProps["DMS_WITHORIGINS"] = mdmsSett.WithOrigins ? "1" : "0";
				    _dicProps["DMS_XML_ONLY"] = mdmsSett.XmlOnly ? "1" : "0";

                    if (mdmsSett.DMSPostExecutingInfo != null)
                    {
					    _dicProps["DMS_AllowPostExecuting"] = mdmsSett.DMSPostExecutingInfo.AllowStartApplication ? "1" : "0";
					    _dicProps["DMS_PostExecutingAppPath"] = mdmsSett.DMSPostExecutingInfo.ApplicationPath;
                    }
			    }
            }

		}

		private void InitMandantenInfo(OdbcConnection conn)
        {
			// Loads only when nothing is loaded or the loaded record belongs to another Mandant
			// number; UpdateManddantenInfo clears _MandantInfo first to force a reload.
			if(_MandantInfo == null || _MandantInfo.MANDANTENNR != _nMandantNr)
			{
                _MandantInfo = Mandant.GetById(_nMandantNr, Kanzlei, (int)this._sysContext.Data.Fibu, conn);

                // A record with an Error stays assigned, but its account ranges are not completed.
                if (_MandantInfo != null && _MandantInfo.Error == null)
                {
                    var kreise = new MandKontenKreise();
                    int nSktoLen = _MandantInfo.SKTOLEN;
                    kreise.DebiVon = _MandantInfo.DEBIVON;
                    kreise.DebiBis = _MandantInfo.DEBIBIS;
                    kreise.KrediVon = _MandantInfo.KREDIVON;
                    kreise.KrediBis = _MandantInfo.KREDIBIS;
                    // Gaps in the Debitor and Kreditor ranges are filled with Fibu-specific
                    // defaults that depend on the account length, and the result is copied back
                    // into the record.
                    MandKontenKreise.CompleteWithDefaultValues(this._sysContext.Data.Fibu, nSktoLen, kreise);

                    _MandantInfo.DEBIVON = kreise.DebiVon;
                    _MandantInfo.DEBIBIS = kreise.DebiBis;
                    _MandantInfo.KREDIVON = kreise.KrediVon;
                    _MandantInfo.KREDIBIS = kreise.KrediBis;
                }
            }
		}

		/// <summary>
		/// Liefert einen Einstellungswert aus dem Cache oder aus SYS_MAND_PREF
		/// </summary>
		private string GetPrefKeyValue(string sKey, string sDefaultValue)
		{
			// A cache hit returns at once. On a miss, only SYS_MAND_PREF is queried, not the
			// per-user table, and only a found value is cached. A missing key is therefore queried
			// again on every call.
			if(_dicProps.ContainsKey(sKey))
				return _dicProps[sKey];

			// Comparing the count before and after the query tells whether a row was found.
			int nCount = _dicProps.Count;
			OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
			try
			{
				conn.Open();
				OdbcCommand cmd = new OdbcCommand(
					"SELECT  WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? AND SCHLUESSEL = ?;", conn);
				cmd.Parameters.AddWithValue("", _nMandantNr);
				cmd.Parameters.AddWithValue("", _nKanzlei);
				cmd.Parameters.AddWithValue("", sKey);
				OdbcDataReader reader = cmd.ExecuteReader();
				// If several rows match, the second Add throws; the catch swallows it and the
				// first value stays cached.
				while(reader.Read())
					_dicProps.Add(sKey, reader["WERT"].ToString());
				reader.Close();
			}
			catch(Exception)
			{
			}
			conn.Close();

			if(nCount != _dicProps.Count)
				return _dicProps[sKey];
			return sDefaultValue;
		}

		/// <summary>
		/// The default travels as text through GetPrefKeyValue, so a miss parses back to the
		/// default; stored text that is not a number also yields the default. Example: "abc" with
		/// default 0 gives 0.
		/// </summary>
		private int GetPrefKeyIntValue(string sKey, int nDefaultValue)
		{
			int nValue = 0;
			if(int.TryParse(GetPrefKeyValue(sKey, nDefaultValue.ToString()), out nValue))
				return nValue;
			return nDefaultValue;
		}

		/// <summary>
		/// Only the exact text "1" is true; "true", "2" or an empty stored value give false, and a
		/// missing key gives the default.
		/// </summary>
		private bool GetPrefKeyBoolValue(string sKey, bool bDefaultValue)
		{
			string sDefault = bDefaultValue ? "1" : "0";
			return String.Equals(GetPrefKeyValue(sKey, sDefault), "1");
		}
        
		/// <summary>
		/// Initialisiert den Mandart auf Mandanten basis
		/// </summary>
		private void Initialize()
		{
			string connstr = _sysContext.Data.DBContext.ConnStrUD;
			// A new dictionary is created, so any previously cached value is dropped.
			_dicProps = new Dictionary<string, string>();

			OdbcConnection conn = new OdbcConnection(connstr);
			OdbcCommand cmd = null;
			OdbcDataReader reader = null;
			try
			{
				conn.Open();
				//  --- Mandanteneinstellungen laden ---
				cmd = new OdbcCommand(String.Format(
						"SELECT SCHLUESSEL, WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = '{0}' AND KANZLEI={1} ;", 
						_nMandantNr, _nKanzlei), conn);
				reader = cmd.ExecuteReader();
				while(reader.Read())
				{
					string sKey = reader["SCHLUESSEL"].ToString();
					// Field-context keys are left out, so their values come only from the two
					// CUDFeldContext instances.
					if(!sKey.Contains("UDPFLICHT_") && !sKey.Contains("UDAKTIV_"))
						_dicProps.Add(sKey, reader["WERT"].ToString());
				}
				reader.Close();
				reader = null;
				if(conn.State == System.Data.ConnectionState.Closed) conn.Open();

				//  --- Benutzereinstellungen laden  ---
				cmd = new OdbcCommand(
						"SELECT SCHLUESSEL, WERT FROM SYS_USERMAND_PREF WHERE MANDNR = ? AND KUERZEL = ? AND KANZLEI=? AND FIBU = ?;", conn);
				cmd.Parameters.AddWithValue("", _nMandantNr);
				cmd.Parameters.AddWithValue("", _userContext.Data.StrKuerzel ?? "");
				cmd.Parameters.AddWithValue("", _nKanzlei);
				cmd.Parameters.AddWithValue("", (int)_sysContext.Data.Fibu);
				reader = cmd.ExecuteReader();
				// User rows are added to the same dictionary as the Mandant rows. A key present in
				// both tables makes Add throw, and initialization then fails with the exception
				// below.
				while(reader.Read())
				{
					string sKey = reader["SCHLUESSEL"].ToString();
					if(!sKey.Contains("UDPFLICHT_") && !sKey.Contains("UDAKTIV_"))
						_dicProps.Add(sKey, reader["WERT"].ToString());
				}
				// The master record and the DMS settings load after both preference tables.
				reader.Close();
				reader = null;

				//  --- Mandantenstamm und Spezialbereiche Laden
				InitMandantenInfo(conn);
			
				//Export Dms
				InitDmsExport(conn);

			}
			catch(Exception exp)
			{
				exp.ToString();
				// Any failure, including a duplicate key, becomes one exception with the original
				// as inner exception and ends the constructor.
				throw new Exception("Initialisierung von CMandantContext schlug fehl.", exp);
			}
			finally
			{
				// The cleanup runs on success and failure alike; the reader was set to null after
				// each normal close, so it is closed here only when an exception interrupted
				// reading.
				if(reader != null)
				{
					reader.Close();
					reader.Dispose();
				}
				if(cmd != null)
				{
					cmd.Cancel();
					cmd.Dispose();
				}
				if(conn != null)
				{
					conn.Close();
					conn.Dispose();
				}
			}
		}
		/// <summary>
		/// Speichert einen Eintrag benutzer- und mandantenbezogen in der fibU-Datenbak
		/// </summary>
		/// <param name="sKey"></param>
		/// <param name="sValue"></param>
		private void SaveUserMandSetting(string sKey, string sValue)
		{
			// The cache is updated before the database, so a failed write still leaves the new
			// value visible for this instance. The row is replaced by delete-then-insert, keyed by
			// Mandant, user abbreviation, Kanzlei, Fibu and key. Errors are shown in a warning box
			// and not rethrown.
			if(_dicProps.ContainsKey(sKey))
				_dicProps[sKey] = sValue;
			else
				_dicProps.Add(sKey, sValue);

			try
			{
                string sSQL = "DELETE FROM SYS_USERMAND_PREF WHERE MANDNR = ? AND KUERZEL = ? AND  KANZLEI=? AND FIBU =? AND SCHLUESSEL = ?;";
                OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
                OdbcCommand cmd = new OdbcCommand(sSQL, conn);
                cmd.Parameters.AddWithValue("", _nMandantNr);
                cmd.Parameters.AddWithValue("", _userContext.Data.StrKuerzel ?? "");
                cmd.Parameters.AddWithValue("", _nKanzlei);
                cmd.Parameters.AddWithValue("", (int)_sysContext.Data.Fibu);
                cmd.Parameters.AddWithValue("", sKey);

                cmd.Connection.Open();
				cmd.ExecuteNonQuery();

				sSQL = "INSERT INTO SYS_USERMAND_PREF (MANDNR,KUERZEL,KANZLEI,FIBU,SCHLUESSEL,WERT) VALUES (?,?,?,?,?,?);";
				OdbcCommand cmd1 = new OdbcCommand(sSQL, conn);
				cmd1.Parameters.AddWithValue("", _nMandantNr);
				cmd1.Parameters.AddWithValue("", _userContext.Data.StrKuerzel);
				cmd1.Parameters.AddWithValue("", _nKanzlei);
				cmd1.Parameters.AddWithValue("", (int)_sysContext.Data.Fibu);
				cmd1.Parameters.AddWithValue("", sKey);
				cmd1.Parameters.AddWithValue("", sValue);
				cmd1.ExecuteNonQuery();
				cmd1.Connection.Close();
			}
			catch(Exception exp)
			{
                MessageBox.Show(String.Format("CMandantContextData.SaveUserMandSetting({0},{1}-{2}-{3}\"{4}\",\"{5}\")", this._nMandantNr,
                    _userContext.Data.StrKuerzel, _nKanzlei, (int)_sysContext.Data.Fibu, sKey, sValue) + "\r\n\r\n" + exp.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Replaces one SYS_MAND_PREF entry by delete-then-insert. The caller must pass an open
		/// connection, and exceptions reach the caller. There is no Fibu column, so the value
		/// applies to the Mandant and Kanzlei across Fibu types.
		/// </summary>
		public static void SaveMandSetting(int nMandNr, int nKanzlei, string sKey, string sValue, OdbcConnection con)
		{
			string sSQL = "DELETE FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? AND SCHLUESSEL = ?;";
			OdbcCommand cmdDelete = new OdbcCommand(sSQL, con);
			cmdDelete.Parameters.AddWithValue("", nMandNr);
			cmdDelete.Parameters.AddWithValue("", nKanzlei);
			cmdDelete.Parameters.AddWithValue("", sKey ?? "");
			cmdDelete.ExecuteNonQuery();

			sSQL = "INSERT INTO SYS_MAND_PREF (MANDANT,SCHLUESSEL,WERT, KANZLEI) VALUES (?,?,?,?);";
			OdbcCommand cmd = new OdbcCommand(sSQL, con);
			cmd.Parameters.AddWithValue("", nMandNr);
			cmd.Parameters.AddWithValue("", sKey);
			cmd.Parameters.AddWithValue("", sValue);
			cmd.Parameters.AddWithValue("", nKanzlei);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Speichert einen Mandanteneintrag in der fibU-Datenbak
		/// </summary>
		/// <param name="sKey">Key des Eintrages</param>
		/// <param name="sValue">Value des Eintrages</param>
		/// <param name="bSaveToDB"></param>
		private void SaveMandSetting(string sKey, string sValue, bool bSaveToDB = true)
		{
			// bSaveToDB = false keeps the value in the cache only. Database errors are shown in a
			// warning box while the cache keeps the new value.
			if(_dicProps.ContainsKey(sKey))
				_dicProps[sKey] = sValue;
			else
				_dicProps.Add(sKey, sValue);

			try
			{
                if(bSaveToDB)
                {
                    using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        con.Open();
                        SaveMandSetting(_nMandantNr, _nKanzlei, sKey, sValue, con);
                    }
                }
			}
			catch (Exception exp)
			{
				MessageBox.Show("CMandantContextData.SaveMandSetting(" + _nMandantNr + ",\"" + sKey + "\",\"" + sValue + "\")" + "\r\n\r\n" + exp.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

        
        /// <summary>
        /// Refills BetriebNummern. A decoupled context gets the single Betrieb 1 but still returns
        /// NOT_OK, because stat is never changed on that path. With the global DSN active, its
        /// decrypted connection string replaces the Mandant DSN. Exceptions are swallowed and also
        /// leave NOT_OK.
        /// </summary>
        public CAdata_Func.Status GetAdataBetriebe()
        {
            CAdata_Func.Status stat = CAdata_Func.Status.NOT_OK;
            this._lstBetriebNr.Clear();
            if(_bAdataEntkoppelt == false)
            { 
                try
                {
                    var dsn = this.AdataDSNConnStr;
					if(this.SystemContext.Data.AdataContext.GlobalDSN_IsActiv)
						dsn = CAdataContext.GetStringFromSecureString(this.SystemContext.Data.AdataContext.GetConnStr());
                    stat = CAdata_Func.GetAdataBetriebe(dsn, this._nMandantNr, this._sysContext.Data.AdataContext.GlobalDSN_IsActiv, ref this._lstBetriebNr);
                }
                catch(Exception){ }
            }
            else
            { // Wenn Adata entkoppelt ist, dann gibt es einen Betrieb
                this._lstBetriebNr.Add(1);
            }
            return stat;
        }

		/// <summary>
		/// Returns "" when no row matches; with several rows the last one read wins. The connection
		/// must already be open. The cache is not consulted or updated.
		/// </summary>
		public static string LoadMandSetting(int nMandNr, int nKanzlei, string sKey, OdbcConnection con)
		{
			string sRetVal = "";

			string sSQL = "SELECT WERT FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? AND SCHLUESSEL = ?;";
			OdbcCommand cmd = new OdbcCommand(sSQL, con);
			cmd.Parameters.AddWithValue("", nMandNr);
			cmd.Parameters.AddWithValue("", nKanzlei);
			cmd.Parameters.AddWithValue("", sKey ?? "");
			OdbcDataReader reader = cmd.ExecuteReader();

			while(reader.Read())
				sRetVal = reader["WERT"].ToString();

			reader.Close();

			return sRetVal;
		}

		/// <summary>
		/// Opens its own connection; on error it shows a warning box and returns "".
		/// </summary>
		private string LoadMandSetting(string sKey)
		{
			string sRetVal = "";
			try
			{
                OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
				conn.Open();
				sRetVal = LoadMandSetting(MandantNr, Kanzlei, sKey, conn);
				conn.Close();

			}
			catch (Exception exp)
			{
				MessageBox.Show("CMandantContextData.LoadMandSetting(" + _nMandantNr + ",\"" + sKey + "\")" + "\r\n\r\n" + exp.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return sRetVal;
		}


		/// <summary>
		/// The merged cache of SYS_MAND_PREF and per-user SYS_USERMAND_PREF values, keyed by
		/// SCHLUESSEL, without field-context keys.
		/// </summary>
		private Dictionary<string, string> _dicProps;

		/// <summary>
		/// The Mandant master record; null when loading returned nothing, in which case the
		/// pass-through properties return their defaults.
		/// </summary>
		private MandantInfo _MandantInfo;

		/// <summary>
		/// Speichert die Mandanten-Informationen in der Datenbank.
		/// </summary>
		/// <returns></returns>
		private bool SaveMandInfo()
		{
            // Writes the whole record through Mandant.Update, which receives it by ref. Returns
            // false when the record carries an Error afterwards or when an exception occurs.
            bool bRetVal = true;
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    Mandant.Update(ref _MandantInfo, conn);
                    if(_MandantInfo != null && _MandantInfo.Error != null)
                       return false;
                }
            }
            catch (Exception)
            {
                bRetVal = false;
            }
            return bRetVal;
		}
		private bool _bHasLeerdok = false;
		private bool _bIsInUpdate = false;
        public int DTV_InternalDatevMandNr
        {
            get { return GetPrefKeyIntValue("DTV_InternalDatevMandNr", 0); }
            set { SaveMandSetting("DTV_InternalDatevMandNr", value.ToString()); }
        }
		#endregion



		/// <summary>
		/// ZielAro wird aus HZiel auf Zieltabelle umgemappt
		/// </summary>
		public static string GetZielAroString(int nMandNr, int nKanzlei, FIBU fibu, int? nSA = null)
		{
			// Builds the archive path for the Mandant's documents. Examples: ADATA, 42, nSA null
			// or 2 gives "MANDANTEN:00000042:EINGANGSRECHNUNGEN", nSA 1 gives AUSGANGSRECHNUNGEN,
			// and any other nSA gives "". NOFIBU with Kanzlei 3 gives
			// "KANZLEI:00000003:RECHNUNGEN". An unlisted Fibu, or the login case of -1 with
			// Kanzlei 0, gives "".
			string strRet = String.Empty;
			if(nMandNr == -1 && nKanzlei == 0)//ACHTUNG:Für Login ist nMandantenNr == -1
				return strRet;


			switch(fibu)
			{
				case FIBU.ADATA:
					if(nSA == null)
						strRet = String.Format("MANDANTEN:{0}:EINGANGSRECHNUNGEN", nMandNr.ToString("00000000"));
					else if(nSA.Value == 1)
						strRet = String.Format("MANDANTEN:{0}:AUSGANGSRECHNUNGEN", nMandNr.ToString("00000000"));
					else if(nSA.Value == 2)
						strRet = String.Format("MANDANTEN:{0}:EINGANGSRECHNUNGEN", nMandNr.ToString("00000000"));
					break;
				case FIBU.NOFIBU:
				case FIBU.DATANORM:
				case FIBU.WINLINE_MANDANTENWAHL:
					if(nKanzlei > 0)//eine nicht 0 Kanzlei ist immer anders zu behandeln als ein Mandant
						strRet = "KANZLEI:" + nKanzlei.ToString("00000000") + ":RECHNUNGEN";
					else
						strRet = "MANDANTEN:" + nMandNr.ToString("00000000") + ":RECHNUNGEN";
					break;
				default:
					return String.Empty;
			}
			return strRet;
		}
        /// <summary>
        /// Lazily loaded field descriptions of the Mandant's archive path.
        /// </summary>
        List<Feldbeschreibung> _AppendedFields;
        /// <summary>
        /// Returns clones, so callers can change the list and its items without touching the cache;
        /// the result is empty when nothing was loaded.
        /// </summary>
        public List<Feldbeschreibung> GetAppendFields()
        {
            InitAppendedFields();
            var ret = new List<Feldbeschreibung>();
            if (_AppendedFields != null)
            {
                foreach (var item in _AppendedFields)
                {
                    ret.Add((Feldbeschreibung)item.Clone());
                }
            }
            return ret;
        }
        private void InitAppendedFields()
        {
            // Loads once per instance; if the loader returns null, the next call tries again.
            if (_AppendedFields == null)
            {
                string klasseFolder = CMandantContextData.GetZielAroString(MandantNr, Kanzlei, this._sysContext.Data.Fibu, null);
                using (OdbcConnection conn = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    _AppendedFields = UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.GetFildsDescriptionListSorted(klasseFolder, conn);
                }
            }
        }
        public bool HasAppendedFields
        {
            get
            {
                InitAppendedFields();
                if(_AppendedFields != null && _AppendedFields.Count > 0)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// -1 means no conversion mode is stored. The value is written per user but read from the
        /// merged cache.
        /// </summary>
        public int CSVImp_KontoNrConvertMode
        {
            get
            {
                return GetPrefKeyIntValue("CSV_KontoNrConvertMode", -1);
            }
            set 
            {
                SaveUserMandSetting("CSV_KontoNrConvertMode", value.ToString());
            }
        }
        public bool DTVBD_EXP_DIMP_BELEG_STATUS
        {
            get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_BELEG_STATUS", false); }
            set { SaveMandSetting("DTVBD_EXP_DIMP_BELEG_STATUS", value ? "1" : "0"); }
        }

        public bool DTVBD_EXP_DIMP_DOKU_STATUS
        {
            get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_DOKU_STATUS", false); }
            set { SaveMandSetting("DTVBD_EXP_DIMP_DOKU_STATUS", value ? "1" : "0"); }
        }
        public bool DTVBD_EXP_DIMP_BELEG_KANNFELDER
        {
            get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_BELEG_KANNFELDER", false); }
            set { SaveMandSetting("DTVBD_EXP_DIMP_BELEG_KANNFELDER", value ? "1" : "0"); }
        }
        public bool DTVBD_EXP_DIMP_ARCHIV_KANNFELDER
        {
            get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_ARCHIV_KANNFELDER", false); }
            set { SaveMandSetting("DTVBD_EXP_DIMP_ARCHIV_KANNFELDER", value ? "1" : "0"); }
        }

		public bool DTVBD_EXP_DIMP_BELEG_ORIGINS
		{
			get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_BELEG_ORIGINS", false); }
			set { SaveMandSetting("DTVBD_EXP_DIMP_BELEG_ORIGINS", value ? "1" : "0"); }
		}

		public bool DTVBD_EXP_DIMP_ARCHIV_ORIGINS
		{
			get { return GetPrefKeyBoolValue("DTVBD_EXP_DIMP_ARCHIV_ORIGINS", false); }
			set { SaveMandSetting("DTVBD_EXP_DIMP_ARCHIV_ORIGINS", value ? "1" : "0"); }
		}


        /// <summary>
        /// The stored key carries the suffix _ON and does not match the property name.
        /// </summary>
        public bool DTV_XML_ONLINE_PF
        {
            get { return GetPrefKeyBoolValue("DTV_XML_ONLINE_PF_ON", false); }
            set { SaveMandSetting("DTV_XML_ONLINE_PF_ON", value ? "1" : "0"); }
        }

        /// <summary>
        /// The stored key is DTVBD_EXP_REWEPRO_FESTSCHREIBUNG, not the property name.
        /// </summary>
        public bool DTVBD_EXP_PRO_FESTSCHREIBUNG
        {
            get { return GetPrefKeyBoolValue("DTVBD_EXP_REWEPRO_FESTSCHREIBUNG", false); }
            set { SaveMandSetting("DTVBD_EXP_REWEPRO_FESTSCHREIBUNG", value ? "1" : "0"); }
        }

      
        /// <summary>
        /// Does nothing and returns false when no record was loaded yet. Otherwise it clears the
        /// record, reloads it together with the DMS settings, and raises MandantNoPrefDataUpdated.
        /// Any exception returns false and skips the event.
        /// </summary>
        public bool UpdateManddantenInfo()
        {
            if (_MandantInfo != null)
            {
                bool bRetVal = true;
                try
                {
                    using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        this._MandantInfo = null;
                        this.InitMandantenInfo(conn);
                        this.InitDmsExport(conn);
                        FireMandantNoPrefDataUpdated();
                    }
                }
                catch (Exception)
                {
                    bRetVal = false;
                }
                return bRetVal;
            }
            else
                return false;
		}
		/// <summary>
		/// Reads BELEGNUMMER from MANDANTEN for this Mandant, Kanzlei and Fibu on a new connection
		/// and stores it in the master record. Returns false when no row matches or the value is
		/// not an integer, and leaves the stored number unchanged in that case.
		/// </summary>
		public bool RefreshBelegNummer()//holt den neuen Mögliche Belegnummer aus der DB
		{
			using(var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
			{ 
				conn.Open();
				using(var cmd = new OdbcCommand("select BELEGNUMMER from MANDANTEN where MANDANTENNR=? and KANZLEI=? and FIBU=?", conn))
				{
					cmd.Parameters.AddWithValue("",_nMandantNr);
					cmd.Parameters.AddWithValue("", _nKanzlei);
					cmd.Parameters.AddWithValue("",(int)_sysContext.Data.Fibu);


					using(var rd = cmd.ExecuteReader())
					{
						if(rd.Read() && int.TryParse(rd["BELEGNUMMER"].ToString(), out int nBelegNr))
						{ _MandantInfo.BELEGNUMMER = nBelegNr;
							return true;
						}
						else
							return false;
							
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when exactly one MANDANTEN row was updated; no matching row, or
		/// several, give false.
		/// </summary>
		public bool Save2DbBelegNummer(int newValue)//newValue ist das neu zu setzende
		{
			using(var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
			{
				conn.Open();
				using(var cmd = new OdbcCommand("update MANDANTEN set BELEGNUMMER =?  where MANDANTENNR=? and KANZLEI=? and FIBU=?", conn))
				{
					cmd.Parameters.AddWithValue("",newValue);	
					cmd.Parameters.AddWithValue("",_nMandantNr);
					cmd.Parameters.AddWithValue("",_nKanzlei);
					cmd.Parameters.AddWithValue("",(int)_sysContext.Data.Fibu);

                    if (cmd.ExecuteNonQuery() == 1)
					{ 
						return true;
					}
					else
						return false;

				}
			}
		}

        /// <summary>
        /// The key is the enum member's name plus "_PATH". A missing key returns null, not an empty
        /// string.
        /// </summary>
        public string GetMandExportPath(CSystemContextData.ExportType ExportArt)
        {
            return GetPrefKeyValue(ExportArt.ToString() + "_PATH", null);
        }

		/// <summary>
		/// Static, so it is shared by all instances; in this class only the AdataCanExport setter
		/// takes it.
		/// </summary>
		static readonly object locker = new object();

        /// <summary>
        /// -1 means no business year has been recorded yet.
        /// </summary>
        public int DTV_LAST_WJ
        {
            get { return GetPrefKeyIntValue("DTV_LAST_WJ", -1); }
            set { SaveMandSetting("DTV_LAST_WJ", value.ToString()); }
        }

        /// <summary>
        /// Written per user through SaveUserMandSetting and read from the merged cache.
        /// </summary>
        public bool KI_Enabled
        {
            get { return GetPrefKeyBoolValue("KI_ENABLED", false); }
            set { SaveUserMandSetting("KI_ENABLED", value ? "1" : "0"); }
        }

        public int DATEV_UO_INTERN_MANDNR
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.DATEV_UO_INTERN_MANDNR;
                return 0;
            }
        }

        public string GMI_API_KEY
        {
            get
            {
                if (_MandantInfo != null) return _MandantInfo.GMI_API_KEY;
                return "";
            }
        }

        public bool DTVBD_EXP_PRO_BELEGLINK_TORDALIO1
        {
            get { return GetPrefKeyBoolValue("DTVBD_EXP_PRO_BELEGLINK_TORDALIO1", false); }
            set { SaveMandSetting("DTVBD_EXP_PRO_BELEGLINK_TORDALIO1", value ? "1" : "0"); }            
        }
        public bool DTVBD_EXP_PRO_BELEGLINK_TORDALIO1_WEB
        {
            get { return GetPrefKeyBoolValue("DTVBD_EXP_PRO_BELEGLINK_TORDALIO1_WEB", false); }
            set { SaveMandSetting("DTVBD_EXP_PRO_BELEGLINK_TORDALIO1_WEB", value ? "1" : "0"); }
        }

        /// <summary>
        /// Held in memory only and never written to the preference tables.
        /// </summary>
        public string DTV_KrExpoort92_Params { get; set; }

        /// <summary>
        /// The map is built on first use for MandantNr and GlbBetriebNr and kept for the life of
        /// the instance. An unknown code returns 1.
        /// </summary>
        public int GetCorrelationXR_CODELIST1001_TO_BKZ(int nXRCodeKey)
        {
            if (this._dicXR_CODELIST1001_TO_BKZ == null)
                this._dicXR_CODELIST1001_TO_BKZ = Init_DicXR_CODELIST1001_TO_BKZ(this.MandantNr, this.GlbBetriebNr, this.SystemContext.Data.DBContext.ConnStrUD);

            if (this._dicXR_CODELIST1001_TO_BKZ.ContainsKey(nXRCodeKey))
                return this._dicXR_CODELIST1001_TO_BKZ[nXRCodeKey];
            else
                return 1;
        }

        public Dictionary<int,int> GetDicXR_CODELIST1001_TO_BKZ()
        {
            if (this._dicXR_CODELIST1001_TO_BKZ == null)
                this._dicXR_CODELIST1001_TO_BKZ = Init_DicXR_CODELIST1001_TO_BKZ(this.MandantNr, this.GlbBetriebNr, this.SystemContext.Data.DBContext.ConnStrUD);
            return this._dicXR_CODELIST1001_TO_BKZ;
        }


        Dictionary<int, int> _dicXR_CODELIST1001_TO_BKZ;
        /// <summary>
        /// Reads the code-to-BKZ rows of the given Mandant and Betrieb, skipping rows without a
        /// BKZ_KEY. Both columns are cast straight to int, and a CODEKEY that appears twice makes
        /// Add throw.
        /// </summary>
        public static Dictionary<int,int> Init_DicXR_CODELIST1001_TO_BKZ(int nMandNr, int nBetriebNr, string sConnString)
        {
            var dic = new Dictionary<int, int>();
            using (OdbcConnection conn = new OdbcConnection(sConnString))
            {
                conn.Open();
                using (OdbcCommand cmd = new OdbcCommand("select CODEKEY, BKZ_KEY from  SYS_XR_CODELIST1001_TO_BKZ where MANDNR = ? and  BETRIEBNR = ? and BKZ_KEY is not null", conn))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            dic.Add((int)rd["CODEKEY"], (int)rd["BKZ_KEY"]);
                        }

                    }
                    // If the Mandant has no rows of its own, the standard set stored under Mandant
                    // -1 and Betrieb 0 is loaded instead.
                    if (dic.Count == 0)
                    { // Wir probieren es einmla mit dem Standard
                        // The parameters are positional, so after clearing they must be added
                        // again in the same order as the placeholders: Mandant, then Betrieb.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("", -1);
                        cmd.Parameters.AddWithValue("", 0);

                        using (OdbcDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                dic.Add((int)rd["CODEKEY"], (int)rd["BKZ_KEY"]);
                            }
                        }
                    }
                }
            }
            return dic;
        }

    }
}
