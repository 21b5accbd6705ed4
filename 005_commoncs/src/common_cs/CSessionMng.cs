/*
 * Keeps the SYS_SESSIONS table and an in-memory cache of SessionInfo objects in step for the
 * running process. Sessions are inserted, loaded, pinged, locked to a module, mandant or license,
 * and deleted again. Most public operations take _Lock and open their own ODBC connection. Many
 * first purge rows whose LAST_PING is older than MaxLifeTime, then run a conditional UPDATE and
 * copy a successful change into the cached SessionInfo. A System.Timers.Timer periodically calls
 * MakeAlivePing for all cached sessions or a chosen subset. That ping reads state and license back
 * from the database and raises SessionStateChanged, posted to a captured WinForms context when one
 * exists. Lock conflicts are found with NOT EXISTS subqueries, and a blocking session whose
 * process no longer holds its named client mutex is closed before the lock is retried.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Logging;
using Dralalio.Context;
using Timer = System.Timers.Timer;
using WDialog = System.Windows.Forms.DialogResult;
using WMsgBox = System.Windows.Forms.MessageBox;
using WMsgBoxButtons = System.Windows.Forms.MessageBoxButtons;
using WMsgBoxIcon = System.Windows.Forms.MessageBoxIcon;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Reflection;

namespace common_cs
{
    public class CSessionMng : IDisposable
    {
        #region Variablen

        /// <summary>
        /// _Lock guards _Sessions, the timer, the client mutex and the database updates. Monitor is
        /// re-entrant, so a method holding it can call other locking methods on the same thread
        /// without deadlocking, for example DisposeExpiredSessions inside AddUserModulLock.
        /// </summary>
        private object _Lock = new object();

        private string _sConn;
        /// <summary>
        /// These identity values of this process are filled by the constructor and written to every
        /// new row. ExistCientMutext compares them with session rows, and the client mutex name is
        /// built from them; they stay empty if reading them throws.
        /// </summary>
        private string _Machine = "";
        private string _AppName = "";
        private string _WinUserName = "";
        private string _AssemblyVersion = "";
        /// <summary>
        /// Selects the SQL dialect for time differences: MS_SQL uses DATEDIFF with GetDate(), every
        /// other type uses TIMESTAMPDIFF with now().
        /// </summary>
        private DBType _dbType;

        /// <summary>
        /// When false, or when the process is not interactive, TryCaptureWFSyncContext clears
        /// _syncContext. SessionStateChanged is then raised on whatever thread runs the ping,
        /// normally a timer thread.
        /// </summary>
        public bool UseWFThreadSyncContext = true;

        /// <summary>
        /// Cache keyed by SESSION_UID. OpenNewSession and the Open...Exist methods add entries;
        /// CloseSession removes them, and UpdateAllSessions drops those whose rows have vanished.
        /// </summary>
        private Dictionary<string, SessionInfo> _Sessions = new Dictionary<string, SessionInfo>();
        private Timer _AlivePing;
        /// <summary>
        /// A session that has not been pinged for this many minutes counts as dead: MakeAlivePing
        /// closes it and DisposeExpiredSessions deletes its row.
        /// </summary>
        public const int MaxLifeTime = 6; //Min
        public int PingIntevalFC = 1;//Min
        /// <summary>
        /// The timer interval is this value times 60000 ms, so the default 4 gives 240000 ms.
        /// Changing the field alone does not retime a running timer; UpdatePingInterval does.
        /// </summary>
        public int PingInterval;//Min
        public int PingIntevalDefault = 4;//Min
        /// <summary>
        /// The TSafe methods pass this value to Monitor.TryEnter as milliseconds, after randomising
        /// it into the range from half the value to just below the full value. Dispose sets it to 0
        /// so that they try the lock only once.
        /// </summary>
        public int DefaultReleaseWaitTimeout = 3000;//Sek

        /// <summary>
        /// Context captured by TryCaptureWFSyncContext. Events are posted to it so that handlers
        /// run on the thread that owns it.
        /// </summary>
        private SynchronizationContext _syncContext = null;

        /// <summary>
        /// Named mutex that this process holds after its first successful module lock. Other
        /// processes on the same machine probe it in ExistCientMutext to tell a live lock holder
        /// from a dead one.
        /// </summary>
        private Mutex _SessionMutex = null;
        private int _processID;

        /// <summary>
        /// Session UIDs pinged by the timer while _AutoPingOnlySubsetMode is true. MakeAlivePing
        /// answers UIDs that are not in the cache with SESSION_NOT_EXIST, and they are otherwise
        /// ignored.
        /// </summary>
        private List<string> _AutoPingSessions = new List<string>();
        private bool _AutoPingOnlySubsetMode = false;

        /// <summary>
        /// Set in Dispose's finally block, so repeated Dispose calls, including the one from the
        /// finalizer, do nothing.
        /// </summary>
        private bool _Disposed = false;

        #endregion

        /// <summary>
        /// Raised after a ping finds a state or license change worth reporting. A handler that sets
        /// Handled suppresses the default reactions in FireStateChangeEventOnThread.
        /// </summary>
        public event EventHandler<SessionStateChangedArgs> SessionStateChanged;

        /// <summary>
        /// Returns the dictionary itself, not a copy, so readers see live changes, and anything
        /// done through it bypasses _Lock.
        /// </summary>
        public Dictionary<string, SessionInfo> Sessions { get { return _Sessions; } }

        #region Public Methods
        /// <summary>
        /// Records the process identity and captures the sync context of the constructing thread.
        /// With autoPing it starts the timer at once. In a WinForms program built on the UI thread,
        /// events later posted from the timer therefore reach that UI thread.
        /// </summary>
        public CSessionMng(string sConn, DBType dbType, bool autoPing = false)
        {
            _sConn = sConn;
            _dbType = dbType;

            // CreateAndStartAutoPingTimer reads PingInterval when it creates the timer, so with
            // autoPing the first interval is PingIntevalDefault minutes.
            PingInterval = PingIntevalDefault;

            TryCaptureWFSyncContext();

            try
            {
                _Machine = Environment.MachineName;
                _WinUserName = Environment.UserName;
                Process pr = Process.GetCurrentProcess();
                if (pr != null)
                {
                    _AppName = pr.ProcessName;
                    _processID = pr.Id;
                }

                // GetExecutingAssembly returns the assembly that holds this class, so AS_VERSION
                // records that assembly's version, not the host program's.
                Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                _AssemblyVersion = ver.ToString();
            }
            catch
            {
                // Failures leave the empty strings and a process ID of 0. Those values then go
                // into new rows and into the client mutex name.
                ;
            }


            if (autoPing)
            {
                CreateAndStartAutoPingTimer();
            }
        }

        //beim EnableAutoPingSessionSubset - Mode werden die definierten Sessions zur Liste hinzugefügt. Ohne diese Funktion
        //werden beim normalen Mode immer alle Sessions in der Ping-Methode berücksichtigt.
        //Diese Funktion kann u.a. beim Archivserver genutzt werden, um Sessions zu entfernen, für die der Server nicht zuständig ist.
        public void EnableAutoPingSessionSubset(string[] autoPingSessionsUIDs)
        {
            // Replaces any earlier subset instead of extending it. Nothing in this class sets the
            // subset flag back to false, so subset mode stays on once enabled. The timer is
            // started under the same lock as the list change.
            lock (_Lock)
            {
                _AutoPingOnlySubsetMode = true;
                _AutoPingSessions.Clear();
                _AutoPingSessions.AddRange(autoPingSessionsUIDs);

                if (_AlivePing == null)
                {
                    CreateAndStartAutoPingTimer();
                }
            }
        }

        /// <summary>
        /// Creates the timer only once per instance; later calls do nothing, so the interval can
        /// only be changed through UpdatePingInterval. AutoReset keeps its default, so Elapsed
        /// fires repeatedly on thread-pool threads until Dispose stops the timer.
        /// </summary>
        private void CreateAndStartAutoPingTimer()
        {
            lock (_Lock)
            {
                if (_AlivePing == null)
                {
                    _AlivePing = new Timer();
                    _AlivePing.Interval = PingInterval * 60000;
                    _AlivePing.Elapsed += _AlivePing_Elapsed;
                    _AlivePing.Start();
                }
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread. Failures of the database work are caught in MakeAlivePing
        /// and in the array overload of PingAllSessions.
        /// </summary>
        private void _AlivePing_Elapsed(object sender, ElapsedEventArgs e)
        {
            PingAllSessions();
        }

        /// <summary>
        /// Chooses the UIDs to ping: either the fixed subset, or every cached UID copied into an
        /// array so that sessions closed during the ping loop don't disturb it. A null pingInterval
        /// makes each ping use the current PingInterval.
        /// </summary>
        private void PingAllSessions(bool bForceRefreshPingStamp = false, int? pingInterval = null)
        {
            if (_AutoPingOnlySubsetMode)
            {
                PingAllSessions(_AutoPingSessions.ToArray(), bForceRefreshPingStamp, pingInterval);
            }
            else
            {
                PingAllSessions(_Sessions.Values.Select(s => s.SessionUID).ToArray(), bForceRefreshPingStamp, pingInterval);
            }
        }

        /// <summary>
        /// Führt einen AlivePing durch. 
        /// Wenn das letzte Lebenszeichen länger als MaxLifeTime in der Vergangenheit war, wird die Sitzung als CLOSED gemeldet.
        /// Um andere Sitzungen nicht länger als erforderlich zu blockieren, wird nach Ablauf der halben MaxLifeTime das Timestamp für solche Sitzungen aktualisiert.
        /// Zu diesem Zweck wird der Zeitstempel in der Datenbank aktualisiert und mit pingInterval der zukünftig erwartete Zeitpunkt des nächsten Ping registriert.
        /// Der nächste Ping beginnt mit dem Vergleich, ob dieser erwartete Zeitpunkt überschritten wurde. Ausnahme: wenn bForceRefreshPingStamp auf true
        /// gesetzt wird, so wird bei jedem Ping der Zeitstempel aktualisiert. Diese Flag wird im Batch-Client eingesetzt.
        /// 
        /// Der Interval kann bei Bedarf auch zwecks Kompatibilität auf die kleinere FC Variante eingestellt werden
        /// </summary>
        /// <param name="sessionUID">Sitzung die gepingt werden soll</param>
        /// <param name="dtDBNow">Optionaler DB-Timestamp. Sollte, falls vorhanden, damit die Sitzungen in schleifenablaufen durchgegangen werden kein DB Roundtrip
        /// innerhalb der Schleife nötig ist.</param>
        /// <param name="pingInterval">wenn nicht gesetzt wird der PingInterval der jeweiligen Sitzung verwendet.</param>
        /// <returns></returns>
        public ResultAt<SESSION_RES> MakeAlivePing(string sessionUID, DateTime? dtDBNow = null, bool bForceRefreshPingStamp = false, int? pingInterval = null)
        {
            // Opens a connection for this single ping. Loops should use the overload that takes a
            // connection and a shared database time.
            using (OdbcConnection conn = new OdbcConnection(_sConn))
            {
                // A failed Open throws to the caller here. Only failures inside the other overload
                // are turned into an ERROR result.
                conn.Open();
                return MakeAlivePing(sessionUID, conn, dtDBNow, bForceRefreshPingStamp, pingInterval);
            }
        }

        /// <summary>
        /// Reads the row's LAST_PING, SESSION_STATE and license fields and decides whether the
        /// session is dead, due for a stamp refresh, or fine. A dead or missing row closes the
        /// session. A due row gets LAST_PING and PING_INTERVAL rewritten. State or license changes
        /// raise SessionStateChanged. Any exception becomes an ERROR result that carries the
        /// message.
        /// </summary>
        public ResultAt<SESSION_RES> MakeAlivePing(string sessionUID, OdbcConnection conn, DateTime? dtDBNow = null, bool bForceRefreshPingStamp = false, int? pingInterval = null)
        {
            try
            {
                lock (_Lock)
                {
                    // The effective interval for this call. It decides when the stamp is refreshed
                    // and is the value stored in PING_INTERVAL.
                    if (pingInterval == null)
                    {
                        pingInterval = this.PingInterval;
                    }

                    SessionInfo si;

                    // A UID that is not in the cache is reported as SESSION_NOT_EXIST without any
                    // database access, so sessions known only to other processes are never pinged
                    // here.
                    if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                        return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                    // PingAllSessions passes one database time for its whole loop, so only a
                    // standalone call asks the database for its clock.
                    if (!dtDBNow.HasValue)
                    {
                        dtDBNow = CDbFunctions.GetDBTime(this._dbType, conn);
                    }


                    DateTime? dtLastPing = null;
                    string lsn = "";
                    LicenseType licType = LicenseType.CONCURENT;
                    SESSION_STATE sessionState = SESSION_STATE.OPEN_RUNNING;
                    bool dataExist = false;

                    bool hasLicSess = false;

                    // The left join fills LIC_AKT_SN only when the session has a non-empty SN, its
                    // LICENSE_TYPE is concurrent, and LICAKT holds a row with that SN for the
                    // session's USER_ID. For a concurrent key, an empty LIC_AKT_SN is therefore
                    // treated below as a missing license. The license type value is formatted into
                    // the text; the UID is passed as a parameter.
                    OdbcCommand cmd = new OdbcCommand(string.Format("select SYS_SESSIONS.LAST_PING, SESSION_STATE, " +
                                                                     "SYS_SESSIONS.SN, SYS_SESSIONS.LICENSE_TYPE, LICAKT.SN as LIC_AKT_SN " +
                                                                     " from SYS_SESSIONS left join LICAKT " +
                                                                     "on (SYS_SESSIONS.SN is not null and SYS_SESSIONS.SN <> '' and SYS_SESSIONS.LICENSE_TYPE={0} and SYS_SESSIONS.SN=LICAKT.SN and " +
                                                                     "SYS_SESSIONS.USER_ID=LICAKT.KENNUNG) where SESSION_UID=?",
                                                                     (int)LicenseType.CONCURENT), conn);
                    cmd.Parameters.AddWithValue("", sessionUID);

                    using (OdbcDataReader dr = cmd.ExecuteReader())
                    {
                        // letzten Ping erfragen
                        if (dr.Read())
                        {
                            // A NULL LAST_PING is read as DateTime.MinValue, so the difference
                            // computed below is huge and the session counts as expired.
                            dataExist = true;
                            // Nachlesen, wann letzter Ping war.
                            dtLastPing = dr.ConvertDBValueSafe<DateTime>("LAST_PING", DateTime.MinValue);

                            lsn = dr["SN"]?.ToString();
                            licType = dr.ConvertDBValueSafe<LicenseType>("LICENSE_TYPE", LicenseType.CONCURENT);
                            sessionState = dr.ConvertDBValueSafe<SESSION_STATE>("SESSION_STATE", SESSION_STATE.OPEN_RUNNING);
                            hasLicSess = !string.IsNullOrEmpty(dr["LIC_AKT_SN"]?.ToString());
                        }
                    }

                    bool hasNotPingTooLong;

                    // When no row exists, dataExist stays false and the session goes into the
                    // close branch, just as an expired one does.
                    if (dataExist)
                    {
                        // Example: a database time of 10:07 and a LAST_PING of 10:00 give 7
                        // minutes, more than MaxLifeTime of 6, so the session is closed. At 10:06
                        // the difference equals 6, is not greater, and the session stays open.
                        hasNotPingTooLong = ((dtDBNow - dtLastPing) > TimeSpan.FromMinutes(MaxLifeTime));
                    }
                    else
                    {
                        hasNotPingTooLong = false;
                    }

                    if (dataExist && !hasNotPingTooLong)
                    {
                        // diff is the age the stamp would have when the next ping is due. Example
                        // with pingInterval 4: a stamp 2 minutes old gives 6, which is more than
                        // 5, so it is rewritten now. A stamp 1 minute old gives 5, which is not
                        // more than 5, so the write is skipped. At the next ping that stamp is 5
                        // minutes old and is rewritten, so the stored stamp never passes
                        // MaxLifeTime between pings.
                        var diff = dtDBNow - dtLastPing + TimeSpan.FromMinutes((double)pingInterval);

                        // bForceRefreshPingStamp writes the stamp regardless of age.
                        // UpdatePingInterval uses it so that every row picks up the new
                        // PING_INTERVAL at once.
                        bool refreshPingStamp = (diff > TimeSpan.FromMinutes(MaxLifeTime - 1)) || bForceRefreshPingStamp;

                        if (refreshPingStamp)
                        {
                            // Das LAST_PING und damit die vbergänge von einem Status in einen anderen
                            // dürfen nicht bei jedem Ping geschehen. das kann in clusterumgebung bzw. für
                            // UAServCon nicht funktionieren. Wenn der UAService durch einen anderen Server abgelöst wird
                            // wird von diesem Server der Closed Status gesetzt wenn auch nur ganz kurz die Synchronisierung
                            // der Mauer-Server nicht stimmt.

                            // update
                            OdbcCommand cmd4 = new OdbcCommand("update SYS_SESSIONS set LAST_PING=?, PING_INTERVAL=? where SESSION_UID=?", conn);
                            // ODBC parameters are positional, so their order must match the
                            // question marks: LAST_PING, PING_INTERVAL, SESSION_UID.
                            cmd4.Parameters.AddWithValue("", dtDBNow);
                            cmd4.Parameters.AddWithValue("", pingInterval.Value);
                            cmd4.Parameters.AddWithValue("", sessionUID);
                            int rowCount = cmd4.ExecuteNonQuery();
                            // evtl. wird doppelt MakeAlivePing aufgerufen. Deshalb prüfung rowCount = 1 unterlassen.


                            si.PingInterval = pingInterval.Value;
                            // The cache is updated only after a write, so between refreshes
                            // si.LastPing holds the last written stamp, not the time of the last
                            // ping.
                            si.LastPing = dtDBNow;
                        }


                        bool hasNotFoundError = false;

                        //Key Sitzung
                        if (!string.IsNullOrEmpty(lsn))
                        {
                            // Only concurrent keys are checked against LICAKT. A session with a
                            // named key or no SN skips this block, and hasNotFoundError stays
                            // false.
                            if (licType == LicenseType.CONCURENT)
                            {
                                if (hasLicSess)
                                {
                                    //wir schreiben den Ping für die Lizenz nur, wenn dies nötig ist also nicht bei jedem Ping.
                                    if (refreshPingStamp)
                                    {
                                        // The license ping runs only on calls that also rewrite
                                        // the session stamp, with the same database time. It uses
                                        // the cached SN and UserID, not the values just read from
                                        // the row.
                                        LicMan.MakeAlivePing(si.SN, si.UserID, conn, _dbType, dtDBNow.Value);   
                                    }
                                }
                                else
                                {
                                    //hierüber wissen wir, dass die SN nicht mehr existiert und die Lizenz durch
                                    //eine andere Sitzung gestohlen wurde.
                                    hasNotFoundError = true;

                                    // The missing license is logged only once per SessionInfo.
                                    // Nothing in this class sets the flag back to false, so later
                                    // pings with the same problem write no further log entries.
                                    if (!si.NO_LIC_EXIST_ERR_LOGGED)
                                    {
                                        CLogger.WriteDBLogEntry(LogEntryType.DIAG,
                                                                    null,
                                                                    si.UserID, si.UserID, PROT_ART.WARNING,
                                                                    "Keine CU-Lizenz für die laufende Sitzung gefunden.");

                                        si.NO_LIC_EXIST_ERR_LOGGED = true;
                                    }
                                }
                            }
                        }

                        // The cache takes the database state on every ping. In this method
                        // LAST_SESSION_STATE, the value last reported, changes only when an event
                        // is raised.
                        si.SessionState = sessionState;

                        // The first group requires something abnormal; the second requires a
                        // change since the last report. Example: the row goes from OPEN_RUNNING to
                        // OPEN_DEACTIVATION_REQUESTED; the state is not running and differs from
                        // LAST_SESSION_STATE, so the event fires once, and the next ping with the
                        // same state stays quiet. Because NO_LIC_EXIST_ERR_LOGGED is set just
                        // above when the license is missing, the flag comparison is false in that
                        // case, and only a state difference triggers the event.
                        if ((hasNotFoundError || sessionState != SESSION_STATE.OPEN_RUNNING || si.LAST_SESSION_STATE != SESSION_STATE.OPEN_RUNNING) &&
                            ((si.NO_LIC_EXIST_ERR_LOGGED != hasNotFoundError) || (si.LAST_SESSION_STATE != sessionState)))
                        {
                            //nur wenn ein Änderung vorliegt ungleich OPEN_RUNNING oder
                            //der LastStatus noch nicht OPEN_RUNNING ist
                            si.LAST_SESSION_STATE = sessionState;
                            // This runs while _Lock is held. With a captured context the handlers
                            // are queued to that context's thread and run asynchronously. Without
                            // one they run right here, on this thread, inside the lock.
                            FireStateChangedEvent(si, sessionState, hasNotFoundError, false);
                        }
                    }
                    else
                    {
                        //all die Sitzungen, welche länger als 
                        //MaxLifeTime, d.h. 6 Min nicht gepingt wurden, 
                        //werden als CLOSED gemeldet.
                        //auf eine Tabellenbereinigung wird hier verzichtet!
                        // sonst kann es vorkommen, dass die eigentlich aktive Sitzung sich löscht.
                        CloseSessionTSafe(si.SessionUID);
                        // CloseSessionTSafe above re-enters the lock at once, deletes the row (and
                        // possibly the concurrent key) and drops the cache entry. The CLOSED event
                        // then carries the removed SessionInfo, so the default handler's own close
                        // finds no cache entry and returns SESSION_NOT_EXIST.
                        FireStateChangedEvent(si, SESSION_STATE.CLOSED, false, true);
                        return new ResultAt<SESSION_RES>(SESSION_RES.CLOSED, "");
                    }
                }
                return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Re-captures the sync context before each event. On a thread whose current context is a
        /// WinForms context, that context replaces a stored non-WinForms one; from a timer thread
        /// none is current and the stored one is kept. All exceptions, including those from Post,
        /// are swallowed, so callers never see handler errors.
        /// </summary>
        public void FireStateChangedEvent(SessionInfo si, SESSION_STATE sessionState, bool licIsStealed, bool sessionWasClosed)
        {
            try
            {
                TryCaptureWFSyncContext();

                if (_syncContext == null)
                {
                    FireStateChangeEventOnThread(si, sessionState, licIsStealed, sessionWasClosed);
                }
                else
                {
                    // Post returns immediately. The lambda captures si, so the handler sees the
                    // SessionInfo as it is when the handler runs, not as it was when the event was
                    // posted.
                    _syncContext.Post((o) =>
                    {
                        FireStateChangeEventOnThread(si, sessionState, licIsStealed, sessionWasClosed);
                    }, null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Raises the event, then applies the default reaction unless a handler set Handled.
        /// Refresh and activation requests are answered with OPEN_RUNNING and a deactivation
        /// request with DEACTIVATED. Each answer is written to the row through the static
        /// UpdateSessionState and copied into both cached state fields. CLOSED closes the session
        /// again. Every exception, including those from handlers, is swallowed.
        /// </summary>
        private void FireStateChangeEventOnThread(SessionInfo si,
                                                    SESSION_STATE sessionState, bool licIsStealed, bool sessionWasClosed)
        {
            try
            {
                SessionStateChangedArgs ssca = new SessionStateChangedArgs(sessionState, licIsStealed, sessionWasClosed, si);

                if (this.SessionStateChanged != null)
                {
                    this.SessionStateChanged(this, ssca);
                }

                if (!ssca.Handled)
                {
                    if (sessionState == SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED)
                    {
                        //wenn der Server eine Anfrage zurückgibt, 
                        //dass der Client sich die Einstellungen neu laden soll,
                        //wird dies erledigt und die eigene Sitzung als laufend gemeldet
                        //empty handler -> Client benutzt da standardmäliglich diesen event

                        UpdateSessionState(si.SessionUID, SESSION_STATE.OPEN_RUNNING, this._sConn);

                        // Setting LAST_SESSION_STATE as well keeps the next ping from reporting
                        // the state just written as a new change: it reads OPEN_RUNNING, the first
                        // group of the event condition is false, and nothing is raised.
                        si.SessionState = SESSION_STATE.OPEN_RUNNING;
                        si.LAST_SESSION_STATE = SESSION_STATE.OPEN_RUNNING;
                    }
                    else if (sessionState == SESSION_STATE.OPEN_DEACTIVATION_REQUESTED)
                    {
                        //Sitzung wird in einen deaktivierten Zustand versetzt
                        UpdateSessionState(si.SessionUID, SESSION_STATE.DEACTIVATED, this._sConn);

                        // With LAST_SESSION_STATE at DEACTIVATED, the next ping reads DEACTIVATED
                        // and finds no difference. It raises nothing, although the state is not
                        // running.
                        si.SessionState = SESSION_STATE.DEACTIVATED;
                        si.LAST_SESSION_STATE = SESSION_STATE.DEACTIVATED;
                    }
                    else if (sessionState == SESSION_STATE.DEACTIVATED_ACTIVATION_REQUESTED)
                    {
                        //Button um deaktivierte Sitzung zu aktivieren wird in der uaService_main im Form CCloseSessionCause verwendet
                        UpdateSessionState(si.SessionUID, SESSION_STATE.OPEN_RUNNING, this._sConn);

                        si.SessionState = SESSION_STATE.OPEN_RUNNING;
                        si.LAST_SESSION_STATE = SESSION_STATE.OPEN_RUNNING;
                    }

                    // When MakeAlivePing raised CLOSED, the cache entry is already gone, so this
                    // call finds nothing and returns SESSION_NOT_EXIST. For a CLOSED event raised
                    // from elsewhere, this is where the row is deleted.
                    if (sessionState == SESSION_STATE.CLOSED)
                    {
                        CloseSessionTSafe(si.SessionUID);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores SynchronizationContext.Current when nothing is stored yet, or when it is a
        /// WinForms context and the stored one is not. Once a WinForms context is stored, it is
        /// never replaced by another one. Outside interactive sessions, or with
        /// UseWFThreadSyncContext false, the field is cleared so that events are raised directly.
        /// </summary>
        private void TryCaptureWFSyncContext()
        {

            if (UseWFThreadSyncContext && Environment.UserInteractive)
            {
                //wenn der SyncContext nicht vorhanden ist oder der vorhandene kein WindowsFormsSynchronizationContext hat, speichern wir ihn
                if (this._syncContext == null || ((!(this._syncContext is WindowsFormsSynchronizationContext)) && (SynchronizationContext.Current is WindowsFormsSynchronizationContext)))
                {
                    this._syncContext = SynchronizationContext.Current;
                }
            }
            else
            {
                _syncContext = null;
            }
        }

        /// <summary>
        /// Alle Sessions, die schon zu lange nicht gepingt wurden, von der DB löschen.
        /// 
        /// Achtung: Diese Methode steht in Konflikt mit dem Thread des Sitzungsmanagements 
        /// und sollte deshalb nur explizit aufgerufen werden, wenn der Thread nicht aktiv ist
        /// sonst kann nicht garantiert werden, dass der Sitzungscache mit der Datenbank übereinstimmt.
        /// Deshalb sollte diese Methode nur in den Programmen UAServ und UAJCServer aufgerufen werden.
        /// Im Client dürfen die Sitzungen nicht vorzeitig geschlossen werden.
        /// </summary>
        /// <returns></returns>
        public bool DisposeExpiredSessions()
        {
            // Opens its own connection and uses MaxLifeTime and the instance's database type.
            using (OdbcConnection conn = new OdbcConnection(_sConn))
            {
                // A failed Open throws to the caller, because only the overload below catches
                // exceptions.
                conn.Open();
                return DisposeExpiredSessions(MaxLifeTime, _dbType, conn);
            }
        }

        /// <summary>
        /// Deletes every row, of any process, whose LAST_PING is more than iSessionTimeout minutes
        /// behind the database clock; the timeout is formatted into the SQL as an integer. Only
        /// when rows were deleted does it rebuild the cache and purge expired license keys with the
        /// same timeout. Returns false on any exception and true otherwise, whether or not rows
        /// were deleted.
        /// </summary>
        public bool DisposeExpiredSessions(int iSessionTimeout, DBType type, OdbcConnection conn)
        {
            try
            {
                lock (_Lock)
                {
                    string sqlCommand = "delete from SYS_SESSIONS where ";
                    // The type parameter, not _dbType, chooses the dialect. With a timeout of 6, a
                    // row last pinged 7 minutes ago is deleted.
                    if (type == DBType.MS_SQL)
                    {
                        sqlCommand += string.Format("DATEDIFF(minute,LAST_PING,GetDate())>{0}", iSessionTimeout);
                    }
                    else
                    {
                        sqlCommand += string.Format("TIMESTAMPDIFF(minute,LAST_PING,now())>{0}", iSessionTimeout);
                    }

                    OdbcCommand cmd = new OdbcCommand(sqlCommand, conn);

                    // The cache rebuild re-enters the same lock, so a caller that looks up its
                    // session right after this call sees whether the row survived. Its own session
                    // may then answer SESSION_NOT_EXIST.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        //auch den Cache aktualisieren
                        UpdateAllSessions();
                        //Lizenzen müssen danach auch gelöscht werden
                        LicMan.DisposeExpiredLicenseKeys(iSessionTimeout, type, conn);
                    }

                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Always returns MULTIPLE; the module argument is not consulted.
        /// </summary>
        public static LOCK_TYPE GetStdUserModulLockType(UniarchModul modul)
        {
            return LOCK_TYPE.MULTIPLE;
        }

        /// <summary>
        /// ARC_SRV and MAIL get EXCLUSIVE; every other module gets MULTIPLE.
        /// </summary>
        public static LOCK_TYPE GetStdSingleModulLockType(UniarchModul modul)
        {
            switch (modul)
            {
                // ARC_SRV und MAIL müssen immer exklusiv an der Sitzung angemeldet werden. Ansonsten ist klar, dass man keinerlei
                // Daten für diese Module anlegen können dürfte, weil sonst Inkonsistenzen entstehen. (derzeit hardcoded) 
                case UniarchModul.ARC_SRV:
                case UniarchModul.MAIL:
                    return LOCK_TYPE.EXCLUSIVE;
                default:
                    return LOCK_TYPE.MULTIPLE;
            }
        }

        /// <summary>
        /// CCS and FIBU get an EXCLUSIVE mandant lock; every other module gets MULTIPLE.
        /// </summary>
        public static LOCK_TYPE GetStdUserMandLockType(UniarchModul modul)
        {
            switch (modul)
            {
                case UniarchModul.CCS:
                case UniarchModul.FIBU:
                    return LOCK_TYPE.EXCLUSIVE;
                default:
                    return LOCK_TYPE.MULTIPLE;
            }
        }

        /// <summary>
        /// Shows which other session of the same user holds a conflicting module lock. Nothing
        /// happens when the session is not cached, no message box is given, the process is not
        /// interactive, or no other conflicting session exists; the last case includes
        /// LOCK_TYPE.NONE, for which no query is built. No lock is taken, and the finder opens its
        /// own connection.
        /// </summary>
        public void ShowModalBlockedModulMsg(string sessionUID, UniarchModul modul, LOCK_TYPE lockTyp, IUAMessageBox uaMsgBox)
        {
            SessionInfo curSi;

            //Event-Handler außerhalb des Lock Bereichs bearbeiten
            if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out curSi) ||
                (uaMsgBox == null) || !Environment.UserInteractive)
            {
                return;
            }

            SessionInfo si = new SessionInfo();

            // The finder fills si in place with the first conflicting row; its query excludes
            // sessionUID itself.
            if (!FindBlockedSessionByUserModul(sessionUID, curSi.UserID, lockTyp, modul, ref si).Result)
            {
                return;
            }

            // The login time is formatted as day.month.year with 24-hour time. A null LoginTime
            // leaves lt null, and the concatenation below renders it as an empty string.
            string lt = si.LoginTime == null ? null : ((DateTime)si.LoginTime).ToString("dd.MM.yyyy HH:mm:ss");

            uaMsgBox.Show(
                "\r\n" +
                "Sie sind bereits in einer anderen Sitzung an dem Modul angemeldet. " +
                "\r\n\r\n" +
                si.MachineName + " (Computername)" +
                "\r\n" +
                si.WinUserName + " (Win-Konto)" +
                "\r\n" +
                lt + " (Anmeldezeit)" +
                "\r\n\r\n" +
                "Bitte beenden Sie zuerst die oben genannte Sitzung und wiederholen Sie den Vorgang!" +
                "\r\n",
                "Sitzung",
                WMsgBoxButtons.OK, WMsgBoxIcon.Warning
                );
        }

        /// <summary>
        /// Text variant for single-module locks, which ignore the user. Returns an empty string
        /// when the session is unknown or nothing blocks. Otherwise it returns a message with the
        /// blocking session's application, module name, machine, account and login time, so callers
        /// can test for the empty string to decide whether to show anything.
        /// </summary>
        public string BuildBlockedSingleModulMsg(string sessionUID, UniarchModul modul, LOCK_TYPE lockTyp)
        {
            if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out _))
            {
                return "";
            }

            SessionInfo si = new SessionInfo();

            if (!FindBlockedSessionBySingleModul(sessionUID, lockTyp, modul, ref si).Result)
            {
                return "";
            }

            string lt = si.LoginTime == null ? null : ((DateTime)si.LoginTime).ToString("dd.MM.yyyy HH:mm:ss");

            return
                "\r\n" +
                "Das Modul " +
                si.AppName +
                " (" +
                modul.ToString() +
                ") wurde bereits gestartet! " +
                "\r\n\r\n" + si.MachineName + " (Computername)" +
                "\r\n" + si.WinUserName + " (Win-Konto)" +
                "\r\n" + lt + " (Anmeldezeit)" +
                "\r\n\r\n" +
                "Bitte beenden Sie zuerst die oben genannte Sitzung und wiederholen Sie den Vorgang!" +
                "\r\n";
        }

        /// <summary>
        /// Makes the same checks as ShowModalBlockedModulMsg but looks for another session of
        /// userID on the same module, mandant, kanzlei, betrieb and fibu. userID comes from the
        /// caller, not from the cached session.
        /// </summary>
        public void ShowModalBlockedMandantMsg(string sessionUID, string userID,
                                            LOCK_TYPE lockTyp, UniarchModul modul,
                                            int mandNr, int kanzlei, int betrieb, FIBU fibu,
                                            IUAMessageBox uaMsgBox)
        {
            SessionInfo curSi;

            //Event-Handler außerhalb des Lock Bereichs bearbeiten
            if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out curSi) ||
                (uaMsgBox == null) || !Environment.UserInteractive)
            {
                return;
            }

            SessionInfo si = new SessionInfo();

            if (!FindBlockedSessionByMandant(sessionUID, userID, lockTyp, modul,
                                        mandNr, kanzlei, betrieb, fibu, ref si).Result)
            {
                return;
            }

            string lt = si.LoginTime == null ? null : ((DateTime)si.LoginTime).ToString("dd.MM.yyyy HH:mm:ss");

            uaMsgBox.Show(
                "\r\n" +
                "Sie sind bereits in einer anderen Sitzung bei diesem Mandanten angemeldet. " +
                "\r\n\r\n" +
                si.MachineName + " (Computername)" +
                "\r\n" +
                si.WinUserName + " (Win-Konto)" +
                "\r\n" +
                lt + " (Anmeldezeit)" +
                "\r\n\r\n" +
                "Bitte beenden Sie zuerst die oben genannte Sitzung und wiederholen Sie den Vorgang!" +
                "\r\n",
                "Sitzung",
                WMsgBoxButtons.OK, WMsgBoxIcon.Warning
                );
        }

        /// <summary>
        /// Diese Methode setzt die Module-Sperre, loggt sie in die Datenbank  
        /// und zeigt einen Hinweis an, falls bereits eine Sperre in nicht kompatiblem Typ vorliegt.
        /// </summary>
        /// <param name="sessionUID">ID der Sitzung für das Sperre gesetzt werden soll</param>
        /// <param name="modul">Modul für welches ein Lock angelegt werden soll</param>
        /// <param name="clientType">Unterart des Moduls, für welches eine Sperre angelegt wird</param>
        /// <param name="modulLockTyp">Sperrtyp, der für das Modul angelegt werden soll: MULTIPLE oder EXCLUSIVE</param>
        public ResultAt<SESSION_RES> AddUserModulLock(string sessionUID, UniarchModul modul, DralalioModulClient clientType, LOCK_TYPE modulLockTyp)
        {
            try
            {
                // Everything, including the recovery and the recursive retry, runs inside _Lock,
                // which the recursion re-enters.
                lock (_Lock)
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        // Purging first removes the rows of processes whose pings stopped, so
                        // their stale locks don't block the update below. The purge result is
                        // ignored.
                        DisposeExpiredSessions(MaxLifeTime, _dbType, conn);

                        SessionInfo si;

                        if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                            return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                        // LOCK_TYPE.NONE yields an empty subquery, so the update then succeeds
                        // whenever the row exists.
                        string sqlNotLockedSQL = BuildBlockedUserModulSessionsSQLQuery(modulLockTyp);

                        if (!string.IsNullOrEmpty(sqlNotLockedSQL))
                        {
                            sqlNotLockedSQL = " and not exists(" + sqlNotLockedSQL + ")";
                        }

                        // The lock is taken in one statement: the row is updated only if no row
                        // with the same USER_ID and MODUL holds a conflicting MODUL_LOCK, so
                        // exactly one changed row means success. The subquery reads SYS_SESSIONS
                        // through a derived table instead of referring directly to the table being
                        // updated, which some databases reject.
                        OdbcCommand cmd = new OdbcCommand($"update SYS_SESSIONS set " +
                                                            "USER_ID=?, MODUL=?, MODUL_EXT=?, MODUL_LOCK=? " +
                                                            $"where SESSION_UID=? {sqlNotLockedSQL}", conn);

                        // Parameters are positional: first the five for SET and WHERE, then, only
                        // when the subquery exists, USER_ID and MODUL in the order of its question
                        // marks.
                        cmd.Parameters.AddWithValue("", si.UserID);
                        cmd.Parameters.AddWithValue("", modul);
                        cmd.Parameters.AddWithValue("", clientType);
                        cmd.Parameters.AddWithValue("", (int)modulLockTyp);
                        cmd.Parameters.AddWithValue("", si.SessionUID);

                        if (!String.IsNullOrEmpty(sqlNotLockedSQL))
                        {
                            //BuildBlockedModulSessionsSQLQuery
                            cmd.Parameters.AddWithValue("", si.UserID);
                            cmd.Parameters.AddWithValue("", modul);
                        }

                        // Zero rows means a conflict, or a row deleted in the meantime. Example:
                        // another process of the same user holds MODUL_LOCK 2 on the module and
                        // MULTIPLE is requested; the update matches nothing, and the recovery
                        // below examines that holder.
                        if (cmd.ExecuteNonQuery() != 1)
                        {
                            //Lock wird in einigen Fällen gehoben und in der eigenen Sitzung gesetzt: bei Deadlock, bei verwaister Sitzungen
                            try
                            {
                                SessionInfo siTmp = new SessionInfo();

                                // The blocker is closed only when ExistCientMutext reports no live
                                // owner. That probe returns true, protecting the blocker, for any
                                // session on another machine, account or application, or with this
                                // process's ID.
                                if (FindBlockedSessionByUserModul(sessionUID, si.UserID, modulLockTyp, modul, ref siTmp).Result &&
                                    !ExistCientMutext(siTmp.MachineName, siTmp.WinUserName, siTmp.AppName, siTmp.ProcessID))
                                {
                                
                                    // The connection is closed before CloseSession and the retry,
                                    // which open connections of their own.
                                    conn.Close();
                                    // Only the static CloseSession returns CLOSED on success. The
                                    // retry runs the whole method again; it can close another
                                    // stale holder in turn and ends when the update succeeds or no
                                    // closable holder is left, because each round deletes a row.
                                    if (CloseSession(siTmp, this._sConn, this._dbType)?.Result == SESSION_RES.CLOSED)
                                    {
                                        return AddUserModulLock(sessionUID, modul, clientType, modulLockTyp);
                                    }
                                }
                            }
                            catch
                            {
                                ;
                            }

                            return new ResultAt<SESSION_RES>(SESSION_RES.LOCKED, "");
                        }

                        //die Client Sitzung wird markiert mit einem ExklusivenZugriff, damit der ServerManager weiß,
                        //dass bei dieser Sitzung nur ein Prozessname (nur eine Session) angelegt sein darf
                        AddClientMutex();

                        // The cache changes only after the database update succeeded and the
                        // client mutex was requested. A LOCKED or ERROR result leaves the cached
                        // module fields unchanged.
                        si.Modul = modul;
                        si.ClientType = clientType;
                        si.ModulLockTyp = modulLockTyp;

                        return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                    }
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Follows the same sequence as AddUserModulLock, but the conflict check matches sessions
        /// of any user on the module, and USER_ID is left untouched.
        /// </summary>
        public ResultAt<SESSION_RES> AddSingleModulLock(string sessionUID, UniarchModul modul, DralalioModulClient clientType, LOCK_TYPE modulLockTyp)
        {
            try
            {
                lock (_Lock)
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        DisposeExpiredSessions(MaxLifeTime, _dbType, conn);

                        SessionInfo si;

                        if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                            return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                        // For EXCLUSIVE, any session on the module whose lock is not NONE blocks;
                        // for MULTIPLE, only rows whose MODUL_LOCK is 2 block.
                        string sqlNotLockedSQL = BuildBlockedSingleModulSessionsSQLQuery(modulLockTyp);

                        if (!string.IsNullOrEmpty(sqlNotLockedSQL))
                        {
                            sqlNotLockedSQL = " and not exists(" + sqlNotLockedSQL + ")";
                        }

                        OdbcCommand cmd = new OdbcCommand($"update SYS_SESSIONS set " +
                                                                "MODUL=?, MODUL_EXT=?, MODUL_LOCK=? " +
                                                                $"where SESSION_UID=? {sqlNotLockedSQL}", conn);

                        cmd.Parameters.AddWithValue("", modul);
                        cmd.Parameters.AddWithValue("", clientType);
                        cmd.Parameters.AddWithValue("", (int)modulLockTyp);
                        cmd.Parameters.AddWithValue("", si.SessionUID);

                        // Only one extra parameter is needed, MODUL, because the single-module
                        // subquery has no USER_ID condition.
                        if (!String.IsNullOrEmpty(sqlNotLockedSQL))
                        {
                            //BuildBlockedModulSessionsSQLQuery
                            cmd.Parameters.AddWithValue("", modul);
                        }

                        if (cmd.ExecuteNonQuery() != 1)
                        {
                            //Lock wird in einigen Fällen gehoben und in der eigenen Sitzung gesetzt: bei Deadlock, bei verwaister Sitzungen
                            try
                            {
                                SessionInfo siTmp = new SessionInfo();

                                // FindBlockedSessionBySingleModul excludes this session's UID, so
                                // the session cannot close itself here.
                                if (FindBlockedSessionBySingleModul(sessionUID, modulLockTyp, modul, ref siTmp).Result &&
                                    !ExistCientMutext(siTmp.MachineName, siTmp.WinUserName, siTmp.AppName, siTmp.ProcessID))
                                {
                                    conn.Close();
                                    if (CloseSession(siTmp, this._sConn, this._dbType)?.Result == SESSION_RES.CLOSED)
                                    {
                                        return AddSingleModulLock(sessionUID, modul, clientType, modulLockTyp);
                                    }
                                }
                            }
                            catch
                            {
                                ;
                            }
                            return new ResultAt<SESSION_RES>(SESSION_RES.LOCKED, "");
                        }

                        //die Client Sitzung wird markiert mit einem ExklusivenZugriff, damit der ServerManager weiß,
                        //dass bei dieser Sitzung nur ein Prozessname (nur eine Session) angelegt sein darf
                        AddClientMutex();

                        si.Modul = modul;
                        si.ClientType = clientType;
                        si.ModulLockTyp = modulLockTyp;

                        return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                    }
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }


        /// <summary>
        /// Assigns userID to a cached session after purging expired rows, which may rebuild the
        /// cache before the lookup. The cache takes the new user only when the update succeeded.
        /// </summary>
        public ResultAt<SESSION_RES> AddUserToSession(string sessionUID, string userID)
        {
            try
            {
                lock (_Lock)
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        // Captures the current thread's context, so a login that runs on the UI
                        // thread fixes the context that later events are posted to.
                        TryCaptureWFSyncContext();

                        // The purge can rebuild the cache, so the lookup that follows reflects
                        // rows that were deleted for age.
                        DisposeExpiredSessions(MaxLifeTime, _dbType, conn);

                        SessionInfo si;

                        if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                            return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                        OdbcCommand cmd = new OdbcCommand("update SYS_SESSIONS set USER_ID=? " +
                                                            "where SESSION_UID=? and USER_ID<>?", conn);
                        cmd.Parameters.AddWithValue("", userID);
                        cmd.Parameters.AddWithValue("", si.SessionUID);
                        cmd.Parameters.AddWithValue("", userID);

                        // The USER_ID<>? guard makes the update touch zero rows when the row
                        // already holds this user or is gone, and both cases return LOCKED.
                        // Example: the session holds user A, and calling again with A updates
                        // nothing and yields LOCKED, not OK.
                        if (cmd.ExecuteNonQuery() != 1)
                            return new ResultAt<SESSION_RES>(SESSION_RES.LOCKED, "");

                        // die gecachte Sitzung updaten
                        si.UserID = userID;

                        return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                    }
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Returns the body of the NOT EXISTS subquery with two placeholders, USER_ID and MODUL, or
        /// an empty string for NONE. EXCLUSIVE is blocked by any row whose MODUL_LOCK is not NONE,
        /// MULTIPLE only by rows whose MODUL_LOCK is 2; any other lock type gets no MODUL_LOCK
        /// filter. The lock updates use the subquery as it is, while the finders append
        /// SESSION_UID&lt;&gt;?.
        /// </summary>
        private static string BuildBlockedUserModulSessionsSQLQuery(LOCK_TYPE lockTyp)
        {
            string sqlNotLockedSQL = "";
            if (lockTyp != LOCK_TYPE.NONE)
            {
                //bestimmen wo wir suchen sollen. Wenn lockTyp MULTIPLE, suchen wir nach
                //allen sitzungen, die auf EXCLUSIVE gesetzt sind, wenn lockTyp hingegen EXCLUSIVE
                //ist nach den sitzungen, die auf MULTIPLE oder EXCLUSIVE gesetzt sind

                string sqlModulLockTypLike = "";
                if (lockTyp == LOCK_TYPE.MULTIPLE)
                {
                    sqlModulLockTypLike = " and MODUL_LOCK=2";
                }
                else if (lockTyp == LOCK_TYPE.EXCLUSIVE)
                {
                    sqlModulLockTypLike = $" and MODUL_LOCK<>{(int)LOCK_TYPE.NONE}";
                }

                sqlNotLockedSQL = " select * from (select * from SYS_SESSIONS) " +
                        " as tmpSessionTab where USER_ID=? and MODUL=? " + sqlModulLockTypLike;
            }
            return sqlNotLockedSQL;
        }

        /// <summary>
        /// Same as the user variant, but MODUL is the only placeholder, so locks are checked across
        /// all users.
        /// </summary>
        private static string BuildBlockedSingleModulSessionsSQLQuery(LOCK_TYPE lockTyp)
        {
            string sqlNotLockedSQL = "";
            if (lockTyp != LOCK_TYPE.NONE)
            {
                //bestimmen wo wir suchen sollen. Wenn lockTyp MULTIPLE, suchen wir nach
                //allen sitzungen, die auf EXCLUSIVE gesetzt sind, wenn lockTyp hingegen EXCLUSIVE
                //ist nach den sitzungen, die auf MULTIPLE oder EXCLUSIVE gesetzt sind

                string sqlModulLockTypLike = "";
                if (lockTyp == LOCK_TYPE.MULTIPLE)
                {
                    sqlModulLockTypLike = " and MODUL_LOCK=2";
                }
                else if (lockTyp == LOCK_TYPE.EXCLUSIVE)
                {
                    sqlModulLockTypLike = $" and MODUL_LOCK<>{(int)LOCK_TYPE.NONE}";
                }

                sqlNotLockedSQL = " select * from (select * from SYS_SESSIONS) " +
                        " as tmpSessionTab where MODUL=? " + sqlModulLockTypLike;
            }
            return sqlNotLockedSQL;
        }

        //Markiert diese Client Session auf exklusives Lesen zum Verhindern das sobald das Modul eine bestimmte Sitzung
        //auf exklusiv setzt. Erst nachdem alle anderen Sitzungen geschlossen wurden.

        //Probleme: mehrere Archivserver gleichzeitig auf dem Rechner?
        //Kombination mit anderen Modulen?

        private void AddClientMutex()
        {
            try
            {
                lock (_Lock)
                {
                    // The mutex is created once per instance, on the first successful module lock,
                    // and later locks reuse it. The access rule grants Everyone full control, so
                    // any account can open the name.
                    if (_SessionMutex == null)
                    {
                        SecurityIdentifier sidEveryone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                        MutexSecurity mutexSecurity = new MutexSecurity();
                        MutexAccessRule mutexAccessRule = new MutexAccessRule(sidEveryone, MutexRights.FullControl, AccessControlType.Allow);
                        mutexSecurity.AddAccessRule(mutexAccessRule);

                        // The name combines machine, Windows account and process ID.
                        // ExistCientMutext rebuilds the same name from a session row to probe that
                        // process.
                        string m = "UA_CLIENT_SESSION_" + _Machine + "_" + _WinUserName + "_" + this._processID.ToString();
                        bool gotOwnership;
                        _SessionMutex = new Mutex(false, m, out gotOwnership, mutexSecurity);
                        // WaitOne(0) takes ownership without waiting. Ownership belongs to the
                        // calling thread: if that thread ends while the handle is open, probes
                        // elsewhere get AbandonedMutexException, which ExistCientMutext treats as
                        // no live owner.
                        _SessionMutex.WaitOne(0, false);
                    }
                }
            }
            catch
            {
                // On any failure the field is cleared, the lock operation that called this method
                // still reports success, and the next lock call tries again.
                this._SessionMutex = null;
            }
        }

        /// <summary>
        /// Mutex im gesicherten Codeblock freigeben
        /// </summary>
        private void ReleaseClientMutextTSafe()
        {
            int _ReleaseWaitTimeout = this.DefaultReleaseWaitTimeout;

            if (this.DefaultReleaseWaitTimeout > 0)
            {
                // Example: with the default 3000, Random.Next gives a wait from 1500 to 2999 ms.
                // With 0, as set by Dispose, this step is skipped and TryEnter tries once. If the
                // lock is not obtained, the mutex is released anyway, without the lock.
                _ReleaseWaitTimeout = new Random().Next(_ReleaseWaitTimeout / 2, _ReleaseWaitTimeout);
            }

            if (Monitor.TryEnter(_Lock, _ReleaseWaitTimeout))
            {
                try
                {
                    ReleaseClientMutext();
                }
                finally
                {
                    Monitor.Exit(_Lock);
                }
            }
            else
            {
                ReleaseClientMutext();
            }

        }

        /// <summary>
        /// Mutex freigeben im ungesicherten Codeblock
        /// </summary>
        private void ReleaseClientMutext()
        {
            try
            {
                if (this._SessionMutex != null)
                {
                    // Disposing closes this process's handle. The field is cleared even if Dispose
                    // throws.
                    this._SessionMutex.Dispose();
                    this._SessionMutex = null;
                }
            }
            catch
            {
                this._SessionMutex = null;
            }
        }

        /// <summary>
        /// Tells whether the process behind a session row still holds its client mutex. Only a row
        /// from this machine, account and application with a different process ID is probed; every
        /// other row returns true, so callers never close sessions of other machines or of this
        /// process. The probe opens or creates the named mutex and tries to own it without waiting.
        /// Success means nobody holds it and returns false.
        /// </summary>
        public bool ExistCientMutext(string machineName, string accountName, string appName, int processID)
        {
            lock (_Lock)
            {

                //Das Ausführungsmodul der aktven Sitzung kann nicht existieren, da die Sitzung
                //selbst benutzt wird. Um Abfragen zu minimieren, lassen wir den Systemaufruf ins leere laufen.
                //In diesem Fall kann die Sitzung nicht geschlossen sein. Zur Freigabe der Benutzerkennung muss
                //in der Methode CleanupUser die Sitzungen abgefragt werden.
                if ((machineName != this._Machine) || (accountName != this._WinUserName) ||
                    (appName != this._AppName) || (processID == this._processID))
                {
                    return true;
                }

                try
                {

                    SecurityIdentifier sidEveryone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    MutexSecurity mutexSecurity = new MutexSecurity();
                    MutexAccessRule mutexAccessRule = new MutexAccessRule(sidEveryone, MutexRights.FullControl, AccessControlType.Allow);
                    mutexSecurity.AddAccessRule(mutexAccessRule);

                    string mutexName = "UA_CLIENT_SESSION_" + machineName + "_" + accountName + "_" + processID.ToString();

                    // The out flag reports whether the mutex was newly created; the decision below
                    // rests only on the result of the wait.
                    using (Mutex mt = new Mutex(false, mutexName, out bool notHold, mutexSecurity))
                    {
                        bool hasNoOpenMutex = mt.WaitOne(0, false);

                        //Die Var-Zuweisung ist hilfreich bei der Analyse, welche AbandonedMutex geloggt werden. Derzeit tritt die
                        //Exception durch Sitzungen auf, die einen AKT beinhalten!!
                        if (hasNoOpenMutex)
                        {
                            //es konnte ein Schreibzugriff auf den Mutex erfolgen, d.h. es besteht keine Sperre, d.h. alle Sitzungen wurden beendet.
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                catch (AbandonedMutexException)
                {
                    // An abandoned mutex means its owning thread ended without releasing it, so
                    // the session is treated as orphaned and the caller may close it.
                    return false;
                }
                catch
                {
                    // Any other failure counts as a live owner, so the caller closes nothing.
                    return true;
                }
            }
        }

        /// <summary>
        /// Clears the module fields in the row without any conflict check and resets the cached
        /// values. Returns ERROR when the row is missing. The client mutex stays held.
        /// </summary>
        public ResultAt<SESSION_RES> ReleaseUserModulLockFromSession(string sessionUID)
        {
            try
            {
                lock (_Lock)
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        SessionInfo si;

                        if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                            return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                        // The columns are written as literal zeros; the cache gets
                        // UniarchModul.UD, DralalioModulClient.NONE and LOCK_TYPE.NONE.
                        OdbcCommand cmd = new OdbcCommand("update SYS_SESSIONS set MODUL=0, " +
                                    "MODUL_EXT=0, MODUL_LOCK=0 WHERE SESSION_UID=?", conn);

                        cmd.Parameters.AddWithValue("", si.SessionUID);

                        if (cmd.ExecuteNonQuery() != 1)
                            return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                        si.Modul = UniarchModul.UD;
                        si.ClientType = DralalioModulClient.NONE;
                        si.ModulLockTyp = LOCK_TYPE.NONE;

                        return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                    }
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// der wiederholte Aufruf löst den erneuten TryEnter (lock) aus. Wenn die Sitzung aber bereits unauffindbar ist,
        /// wird dadurch kein Exception sondern ein statusabhängiger Rückgabewert gemeldet.
        /// </summary>
        /// <param name="sessionUID"></param>
        /// <returns></returns>
        public ResultAt<SESSION_RES> ReleaseUserFromSessionTSafe(string sessionUID)
        {
            try
            {
                int _ReleaseWaitTimeout = this.DefaultReleaseWaitTimeout;

                if (this.DefaultReleaseWaitTimeout > 0)
                {
                    _ReleaseWaitTimeout = new Random().Next(this.DefaultReleaseWaitTimeout / 2, this.DefaultReleaseWaitTimeout);
                }

                // TryEnter is re-entrant, so a thread that already holds _Lock gets it at once. If
                // another thread holds it, this waits up to the randomised timeout, then runs the
                // release without the lock.
                if (Monitor.TryEnter(_Lock, _ReleaseWaitTimeout))
                {
                    try
                    {
                        return ReleaseUserFromSession(sessionUID);
                    }
                    finally
                    {
                        Monitor.Exit(_Lock);
                    }
                }
                else
                {
                    return ReleaseUserFromSession(sessionUID);
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Core without locking: releases the license first, then clears USER_ID in the row and the
        /// cache. If a mandant or kanzlei is set, it returns the result of releasing the mandant
        /// lock instead of OK.
        /// </summary>
        public ResultAt<SESSION_RES> ReleaseUserFromSession(string sessionUID)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sConn))
                {
                    conn.Open();

                    SessionInfo si;

                    if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                        return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                    // Runs before USER_ID is cleared, because the license release counts and
                    // disposes keys by SN together with the session's current user ID. Its result
                    // does not stop the user from being cleared.
                    ReleaseLicLockFromSessionTSafe(si.SessionUID);

                    OdbcCommand cmd = new OdbcCommand("update SYS_SESSIONS set USER_ID='' WHERE SESSION_UID=?", conn);

                    cmd.Parameters.AddWithValue("", si.SessionUID);

                    if (cmd.ExecuteNonQuery() != 1)
                        return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                    // From here the result depends on the mandant fields. With MandNr 0 but
                    // Kanzlei above 0, ReleaseMandLockFromSession returns LOC_NOT_EXIST, which is
                    // passed on as this call's result.
                    si.UserID = "";

                    //Mandant wird abgemeldet, auch die Mandantensperre muss freigegeben werden.
                    if ((si.MandNr > 0) || (si.Kanzlei > 0))
                        return ReleaseMandLockFromSessionTSafe(sessionUID);

                    return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }


        /// <summary>
        /// Öffentliche Methode. Öffnet die Sitzung oder verzichtet auf Prüfung. Extern entfällt die schnelle Aufruffunktion.
        /// Wenn die Session bereits im Cache (bzw. anwendungsweit (parent Session)] im Cache), wird nichts geöffnet.
        /// Wenn die Session, die gewünscht wird, nicht im Cache existiert, wird der Anforderung nachgegangen.
        /// Außerdem wird der Zeitstempel nachgeschlagen.
        /// </summary>
        /// <param name="parentSessionUID"></param>
        /// <param name="pingInterval"></param>
        /// <param name="customSessionUID"> Ermöglicht die Anwendung einer fest vorgegebenen ID für die Datenbank, da sonst beim Timeout die ID nicht mehr gefunden wird.
        /// In diesem Fall muss die Prüfung (schnelles Prüfen) entfallen, so dass auf dem Login auch tatsächlich ein neuer Login-Datensatz geschrieben wird.
        /// Beispiel: Create Login Workspace Context. Dort wird die customSessionUID benutzt</param>
        /// <returns></returns>
        public ResultAt<SESSION_RES> OpenNewSession(out SessionInfo si, string parentSessionUID = "", int? pingInterval = null, string customSessionUID = "")
        {
            try
            {
                lock (_Lock)
                {
                    // A given customSessionUID that is already cached is returned as it is,
                    // without touching the database or the interval.
                    if (!string.IsNullOrEmpty(customSessionUID))
                    {
                        if (_Sessions.TryGetValue(customSessionUID, out SessionInfo curSessInfo))
                        {
                            si = curSessInfo;

                            return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                        }
                    }

                    if (pingInterval == null)
                    {
                        pingInterval = this.PingInterval;
                    }

                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        // LAST_PING and LOGIN_TIME both take the database clock, the same clock
                        // that DisposeExpiredSessions and the pings compare against.
                        DateTime? now = CDbFunctions.GetDBTime(this._dbType, conn);

                        string sessionUID;
                        if (string.IsNullOrEmpty(customSessionUID))
                        {
                            sessionUID = Guid.NewGuid().ToString();
                        }
                        else
                        {
                            sessionUID = customSessionUID;
                        }

                        // A session without a parent becomes its own parent. Rows whose
                        // SESSION_UID equals PARENT_SESSION are the base sessions that
                        // OpenExistBaseSessionByClientAppName looks for.
                        if (string.IsNullOrEmpty(parentSessionUID))
                        {
                            parentSessionUID = sessionUID;
                        }

                        // UserID starts empty and the module and both locks start at NONE.
                        // Machine, account, process and version come from the constructor.
                        si = new SessionInfo(sessionUID, parentSessionUID, "", UniarchModul.NONE, DralalioModulClient.NONE, LOCK_TYPE.NONE, now)
                        {
                            MachineName = this._Machine,
                            WinUserName = this._WinUserName,
                            AssemblyVersion = this._AssemblyVersion,
                            ProcessID = this._processID,
                            AppName = this._AppName
                        };



                        // Fifteen positional parameters, added below in column order. MAND_LOCK is
                        // always written as NONE.
                        OdbcCommand cmd = new OdbcCommand("insert into SYS_SESSIONS" +
                                                            "(SESSION_UID,PARENT_SESSION,USER_ID,MODUL,MODUL_EXT,MODUL_LOCK,MAND_LOCK,LAST_PING, LOGIN_TIME, MACHINE_NAME,ACCOUNT_NAME, " +
                                                            "APP_NAME,PROCESS_ID,PING_INTERVAL,AS_VERSION) " +
                                                            "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", conn);
                        cmd.Parameters.AddWithValue("", si.SessionUID);
                        cmd.Parameters.AddWithValue("", si.ParentSessionUID);
                        cmd.Parameters.AddWithValue("", si.UserID);
                        cmd.Parameters.AddWithValue("", (int)si.Modul);
                        cmd.Parameters.AddWithValue("", (int)si.ClientType);
                        cmd.Parameters.AddWithValue("", (int)si.ModulLockTyp);
                        cmd.Parameters.AddWithValue("", (int)LOCK_TYPE.NONE);
                        cmd.Parameters.AddWithValue("", now.Value);
                        cmd.Parameters.AddWithValue("", now.Value);
                        cmd.Parameters.AddWithValue("", this._Machine);
                        cmd.Parameters.AddWithValue("", this._WinUserName);
                        cmd.Parameters.AddWithValue("", this._AppName);
                        cmd.Parameters.AddWithValue("", this._processID);
                        cmd.Parameters.AddWithValue("", pingInterval.Value);
                        cmd.Parameters.AddWithValue("", this._AssemblyVersion);

                        // When the insert fails, the out value is reset to null and nothing is
                        // cached. An exception during the insert ends in the catch with the same
                        // null out value.
                        if (cmd.ExecuteNonQuery() != 1)
                        {
                            si = null;
                            return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");
                        }

                        // Dictionary.Add throws if the UID is already cached. A generated GUID is
                        // practically unique, and for customSessionUID the cache check above has
                        // already ruled this out.
                        _Sessions.Add(si.SessionUID, si);

                        return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                    }
                }
            }
            catch (Exception ee)
            {
                si = null;
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Acts only while the timer exists; otherwise neither PingInterval nor the rows change.
        /// The timer is stopped while every session is pinged with a forced refresh, which writes
        /// the new interval to PING_INTERVAL and to the cache. Restarting the timer means the next
        /// tick comes one full new interval after this call.
        /// </summary>
        public void UpdatePingInterval(int minutes)
        {
            lock (_Lock)
            {
                if (this._AlivePing != null)
                {
                    this._AlivePing.Stop();
                    this.PingInterval = minutes;
                    this._AlivePing.Interval = this.PingInterval * 60000; //(alle PingInterval Minuten)

                    //auch den PingInterval aktualisieren bei allen Sitzungen
                    PingAllSessions(true);

                    this._AlivePing.Start();
                }
            }
        }

        /// <summary>
        /// Shortcut that lets LicMan choose through AuthorizeUser and discards the key and the
        /// authorization result.
        /// </summary>
        public ResultAt<SESSION_RES> AddLicLockToSession(string sessionUID, LicenseModel licModel)
        {
            return AddLicLockToSession(sessionUID, licModel, out _, null, out _);
        }

        /// <summary>
        /// Authorizes a license for the session's user and records the key in the row and the
        /// cache. authResult starts at ERROR, so early exits such as an unknown session also report
        /// ERROR there. A non-OK authorization returns a plain ERROR result, and the detail is left
        /// only in authResult.
        /// </summary>
        public ResultAt<SESSION_RES> AddLicLockToSession(string sessionUID, LicenseModel licModel, out DBLicKey retKey, LicenseType? licType, out LicMan.AUTHORIZE_RESULT authResult)
        {
            authResult = LicMan.AUTHORIZE_RESULT.ERROR;
            retKey = null;
            try
            {
                lock (_Lock)
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        DisposeExpiredSessions(MaxLifeTime, _dbType, conn);

                        SessionInfo si;

                        if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                            return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                        //entsprechenend mit der LICMan.AuthorizeUser Methode verfahren.
                        //bei einer NAMED Lizenz keinen mit der Sitzung verbundenen User verlangen, obwohl in der Sitzung ein User festgelegt wurde.
                        LicMan licMan = new LicMan(_sConn, _dbType, LicMan.DEFAULT_USR_BINDING_SECRET);

                        // An empty cached UserID is passed to LicMan as null, not as an empty
                        // string.
                        string usrKennung = null;

                        if (!string.IsNullOrEmpty(si.UserID))
                        {
                            usrKennung = si.UserID;
                        }

                        // With an explicit licType, AuthorizeSubject requests a key of that type;
                        // otherwise AuthorizeUser decides.
                        if (licType != null)
                        {
                            authResult = licMan.AuthorizeSubject(licModel, usrKennung, licType.Value, out retKey, conn);
                        }
                        else
                        {
                            authResult = licMan.AuthorizeUser(licModel, usrKennung, out retKey, conn);
                        }


                        if (authResult != LicMan.AUTHORIZE_RESULT.OK)
                        {
                            return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");
                        }

                        OdbcCommand cmd = new OdbcCommand("UPDATE SYS_SESSIONS set SN = ?, LICENSE_MODEL = ?, LICENSE_TYPE=? WHERE SESSION_UID=?", conn);

                        // The stored license type comes from the returned key, not from the
                        // licType argument.
                        cmd.Parameters.AddWithValue("", retKey.SN);
                        cmd.Parameters.AddWithValue("", (int)licModel);
                        cmd.Parameters.AddWithValue("", (int)retKey.KeyData.LicType);
                        cmd.Parameters.AddWithValue("", si.SessionUID);

                        if (cmd.ExecuteNonQuery() != 1)
                            return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                        si.SN = retKey.SN;
                        si.LicModel = licModel;
                        si.LicType = retKey.KeyData.LicType;

                        return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                    }
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// der wiederholte Aufruf löst den erneuten TryEnter (lock) aus. Wenn die Sitzung aber bereits unauffindbar ist,
        /// wird dadurch kein Exception sondern ein statusabhängiger Rückgabewert gemeldet.
        /// </summary>
        /// <param name="sessionUID"></param>
        /// <returns></returns>
        public ResultAt<SESSION_RES> ReleaseLicLockFromSessionTSafe(string sessionUID)
        {
            try
            {
                int _ReleaseWaitTimeout = this.DefaultReleaseWaitTimeout;

                if (this.DefaultReleaseWaitTimeout > 0)
                {
                    _ReleaseWaitTimeout = new Random().Next(_ReleaseWaitTimeout / 2, _ReleaseWaitTimeout);
                }

                // Same randomised lock attempt as the other TSafe methods. ReleaseUserFromSession
                // calls this while its own caller may already hold _Lock, which Monitor then
                // re-enters at once.
                if (Monitor.TryEnter(_Lock, _ReleaseWaitTimeout))
                {
                    try
                    {
                        return ReleaseLicLockFromSession(sessionUID);
                    }
                    finally
                    {
                        Monitor.Exit(_Lock);
                    }
                }
                else
                {
                    return ReleaseLicLockFromSession(sessionUID);
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Core without locking. A session without SN yields LOC_NOT_EXIST. For a concurrent key,
        /// the key is disposed through LicMan only when no other session of the user still uses the
        /// SN, and a failure there returns ERROR before the row is touched. Finally SN and
        /// LICENSE_MODEL are cleared in the row and the cache.
        /// </summary>
        public ResultAt<SESSION_RES> ReleaseLicLockFromSession(string sessionUID)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sConn))
                {
                    conn.Open();

                    SessionInfo si;

                    if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                        return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                    if (string.IsNullOrEmpty(si.SN))
                        return new ResultAt<SESSION_RES>(SESSION_RES.LOC_NOT_EXIST, "");

                    // CU-Lizenz wird nur gelöscht wenn Benutzer abgemeldet wird (siehe GET_SN) und (siehe KCU)
                    if (si.LicType == LicenseType.CONCURENT)
                    {
                        // The purge runs on its own connection, through the overload without
                        // parameters, before the count, so rows of expired sessions don't keep the
                        // key alive.
                        DisposeExpiredSessions();

                        //Die CU-Lizenz wird nur freigegeben, wenn keine weitere Sitzung dieses Benutzers die SN verwendet.
                        OdbcCommand cmd4 = new OdbcCommand("select count(*) from SYS_SESSIONS where SN = ? and USER_ID=?", conn);
                        cmd4.Parameters.AddWithValue("", si.SN);
                        cmd4.Parameters.AddWithValue("", si.UserID);

                        // Example: two sessions of the same user share one concurrent SN. The
                        // count is 2, so the key stays active for the other session and only this
                        // row's SN is cleared.
                        int anzSessionsSN = cmd4.ExecuteScalar().ConvertDBValueSafe(0);

                        // A count of zero also leads to disposal; that happens when this session's
                        // own row was removed by the purge just above.
                        if (anzSessionsSN <= 1)
                        {
                            LicMan licMan = new LicMan(this._sConn, this._dbType, LicMan.DEFAULT_USR_BINDING_SECRET);
                            if (!licMan.DisposeLicenseKeyFromSubject(si.SN, si.UserID, conn))
                                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, ""); ;
                        }
                    }

                    // LICENSE_TYPE in the row is left as it was, while the cache below falls back
                    // to NAMED with no SN.
                    OdbcCommand cmd = new OdbcCommand("UPDATE SYS_SESSIONS set SN = '', LICENSE_MODEL = 0 WHERE SESSION_UID=?", conn);

                    cmd.Parameters.AddWithValue("", si.SessionUID);

                    if (cmd.ExecuteNonQuery() != 1)
                        return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                    si.SN = null;
                    si.LicModel = LicenseModel.NOT_SET;
                    si.LicType = LicenseType.NAMED;

                    return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }


        /// <summary>
        /// Requires a user on the session. Otherwise it applies the same one-statement NOT EXISTS
        /// update and stale-holder recovery as the module locks, matched on user, module, mandant,
        /// kanzlei, betrieb and fibu.
        /// </summary>
        public ResultAt<SESSION_RES> AddMandLockToSession(string sessionUID, LOCK_TYPE mandLockType, int mandNr, int kanzlei, int betrieb, FIBU fibu)
        {
            try
            {
                lock (_Lock)
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        DisposeExpiredSessions(MaxLifeTime, _dbType, conn);

                        SessionInfo si;

                        if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                            return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                        if (string.IsNullOrEmpty(si.UserID))
                        {
                            return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Sie müssen zuerst einen Benutzer zuordnen");
                        }

                        // A request identical to the cached mandant lock returns OK at once,
                        // without a database write or conflict check. The recursive retry also
                        // passes through this check.
                        if ((si.MandLockTyp == mandLockType) && (si.MandNr == mandNr) && (si.Kanzlei == kanzlei) && (si.Betrieb == betrieb) && (si.Fibu == fibu))
                        {
                            return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                        }


                        string sqlNotLockedSQL = BuildBlockedMandSessionsSQLQuery(mandLockType);

                        if (!string.IsNullOrEmpty(sqlNotLockedSQL))
                        {
                            sqlNotLockedSQL = " and not exists(" + sqlNotLockedSQL + ")";
                        }

                        OdbcCommand cmd = new OdbcCommand("update SYS_SESSIONS set MAND_LOCK=?, MANDANT=?, KANZLEI=?, BETRIEB=?, FIBU=? " +
                                                        $"where SESSION_UID=? {sqlNotLockedSQL}", conn);

                        // Six parameters for SET and WHERE, then six for the subquery in its
                        // placeholder order. The module comes from the cache, so the conflict
                        // scope follows the session's current module.
                        cmd.Parameters.AddWithValue("", (int)mandLockType);
                        cmd.Parameters.AddWithValue("", mandNr);
                        cmd.Parameters.AddWithValue("", kanzlei);
                        cmd.Parameters.AddWithValue("", betrieb);
                        cmd.Parameters.AddWithValue("", fibu);
                        cmd.Parameters.AddWithValue("", si.SessionUID);

                        if (!String.IsNullOrEmpty(sqlNotLockedSQL))
                        {
                            //BuildBlockedMandSessionsSQLQuery
                            cmd.Parameters.AddWithValue("", si.UserID);
                            cmd.Parameters.AddWithValue("", si.Modul);
                            cmd.Parameters.AddWithValue("", mandNr);
                            cmd.Parameters.AddWithValue("", kanzlei);
                            cmd.Parameters.AddWithValue("", betrieb);
                            cmd.Parameters.AddWithValue("", fibu);
                        }


                        if (cmd.ExecuteNonQuery() != 1)
                        {
                            try
                            {
                                //Lock wird in einigen Fällen gehoben und in der eigenen Sitzung gesetzt: bei Deadlock, bei verwaister Sitzungen
                                SessionInfo siTmp = new SessionInfo();

                                // The recovery search uses the same scope and excludes this
                                // session's UID.
                                if (FindBlockedSessionByMandant(sessionUID, si.UserID, mandLockType, si.Modul,
                                                                mandNr, kanzlei, betrieb, fibu, ref siTmp).Result &&
                                    !ExistCientMutext(siTmp.MachineName, siTmp.WinUserName, siTmp.AppName, siTmp.ProcessID))
                                {
                                    conn.Close();
                                    if (CloseSession(siTmp, this._sConn, this._dbType)?.Result == SESSION_RES.CLOSED)
                                    {
                                        return AddMandLockToSession(sessionUID, mandLockType, mandNr, kanzlei, betrieb, fibu);
                                    }
                                }
                            }
                            catch
                            {
                                ;
                            }

                            return new ResultAt<SESSION_RES>(SESSION_RES.LOCKED, "");
                        }


                        si.MandLockTyp = mandLockType;
                        si.MandNr = mandNr;
                        si.Kanzlei = kanzlei;
                        si.Betrieb = betrieb;
                        si.Fibu = fibu;

                        return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                    }
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Returns the subquery with six placeholders: USER_ID, MODUL, MANDANT, KANZLEI, BETRIEB
        /// and FIBU. EXCLUSIVE is blocked by any MAND_LOCK other than NONE, MULTIPLE only by
        /// MAND_LOCK 2. The MULTIPLE filter has no leading space, but the base text ends with one,
        /// so the SQL still joins correctly.
        /// </summary>
        private static string BuildBlockedMandSessionsSQLQuery(LOCK_TYPE mandLockType)
        {
            string sqlNotLockedSQL = "";
            if (mandLockType != LOCK_TYPE.NONE)
            {
                //bestimmen wo wir suchen sollen. Wenn lockTyp MULTIPLE, suchen wir nach
                //allen sitzungen, die auf EXCLUSIVE gesetzt sind, wenn lockTyp hingegen EXCLUSIVE
                //ist nach den sitzungen, die auf MULTIPLE oder EXCLUSIVE gesetzt sind
                string sqlModulLockTypLike = "";
                if (mandLockType == LOCK_TYPE.MULTIPLE)
                {
                    sqlModulLockTypLike = "and MAND_LOCK=2";
                }
                else if (mandLockType == LOCK_TYPE.EXCLUSIVE)
                {
                    sqlModulLockTypLike = $" and MAND_LOCK<>{(int)LOCK_TYPE.NONE}";
                }

                sqlNotLockedSQL = " select * from (select * from SYS_SESSIONS) " +
                    " as tmpSessionTab where USER_ID=? and MODUL=? and MANDANT=? and KANZLEI=? and BETRIEB=? and FIBU=? " + sqlModulLockTypLike;
            }
            return sqlNotLockedSQL;
        }

        /// <summary>
        /// der wiederholte Aufruf löst den erneuten TryEnter (lock) aus. Wenn die Sitzung aber bereits unauffindbar ist,
        /// wird dadurch kein Exception sondern ein statusabhängiger Rückgabewert gemeldet.
        /// </summary>
        /// <param name="sessionUID"></param>
        /// <returns></returns>
        public ResultAt<SESSION_RES> ReleaseMandLockFromSessionTSafe(string sessionUID)
        {
            try
            {
                int _ReleaseWaitTimeout = this.DefaultReleaseWaitTimeout;

                if (this.DefaultReleaseWaitTimeout > 0)
                {
                    _ReleaseWaitTimeout = new Random().Next(_ReleaseWaitTimeout / 2, _ReleaseWaitTimeout);
                }

                // Same wrapper as the other TSafe methods: a randomised wait for _Lock, and the
                // release runs anyway if the wait expires.
                if (Monitor.TryEnter(_Lock, _ReleaseWaitTimeout))
                {
                    try
                    {
                        return ReleaseMandLockFromSession(sessionUID);
                    }
                    finally
                    {
                        Monitor.Exit(_Lock);
                    }
                }
                else
                {
                    return ReleaseMandLockFromSession(sessionUID);
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Core without locking. When a lock exists, MANDANT, KANZLEI, BETRIEB and FIBU are zeroed
        /// and MAND_LOCK is set to NONE in the row, and the cached mandant, kanzlei, betrieb and
        /// lock type are reset.
        /// </summary>
        public ResultAt<SESSION_RES> ReleaseMandLockFromSession(string sessionUID)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sConn))
                {
                    conn.Open();

                    SessionInfo si;

                    if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                        return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                    // Only MandNr decides whether a lock exists: with MandNr 0 the method returns
                    // LOC_NOT_EXIST even when Kanzlei is set.
                    if (si.MandNr <= 0)
                        return new ResultAt<SESSION_RES>(SESSION_RES.LOC_NOT_EXIST, "");

                    OdbcCommand cmd = new OdbcCommand("update SYS_SESSIONS set MAND_LOCK=" + (int)LOCK_TYPE.NONE + ", MANDANT=0, " +
                                "KANZLEI=0, BETRIEB=0, FIBU=0 WHERE SESSION_UID=?", conn);

                    cmd.Parameters.AddWithValue("", si.SessionUID);

                    if (cmd.ExecuteNonQuery() != 1)
                        return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                    si.MandNr = 0;
                    si.Betrieb = 0;
                    si.Kanzlei = 0;
                    si.MandLockTyp = LOCK_TYPE.NONE;

                    return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Writes the state, then pings the session at once, so the state is read back and raises
        /// SessionStateChanged if it is a change worth reporting. The result of the write is
        /// ignored; the ping's result is returned.
        /// </summary>
        public ResultAt<SESSION_RES> UpdateSessionState(string sessionUID, SESSION_STATE state)
        {
            try
            {
                UpdateSessionState(sessionUID, state, _sConn);

                return MakeAlivePing(sessionUID);
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Writes through its own connection and can be used without an instance. It neither locks
        /// nor touches any cache, and returns ERROR unless exactly one row changed.
        /// </summary>
        public static ResultAt<SESSION_RES> UpdateSessionState(string sessionUID, SESSION_STATE state, string sConn)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConn))
                {
                    conn.Open();

                    OdbcCommand cmd = new OdbcCommand("update SYS_SESSIONS set SESSION_STATE=?  WHERE SESSION_UID=?", conn);

                    cmd.Parameters.AddWithValue("", (int)state);
                    cmd.Parameters.AddWithValue("", sessionUID);

                    if (cmd.ExecuteNonQuery() != 1)
                        return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                    return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Stores free text in INFO; null is written as an empty string.
        /// </summary>
        public static ResultAt<SESSION_RES> UpdateSessionInfo(string sessionUID, string info, string sConn)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConn))
                {
                    conn.Open();

                    OdbcCommand cmd = new OdbcCommand("update SYS_SESSIONS set INFO=? WHERE SESSION_UID=?", conn);

                    cmd.Parameters.AddWithValue("", info ?? "");
                    cmd.Parameters.AddWithValue("", sessionUID);

                    if (cmd.ExecuteNonQuery() != 1)
                        return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                    return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Changes only MAND_LOCK in the row. A cached SessionInfo keeps its old MandLockTyp until
        /// it is reloaded.
        /// </summary>
        public static ResultAt<SESSION_RES> UpdateSessionMandLockType(string sessionUID, LOCK_TYPE mandLockType, string sConn)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConn))
                {
                    conn.Open();

                    OdbcCommand cmd = new OdbcCommand("update SYS_SESSIONS set MAND_LOCK=? WHERE SESSION_UID=?", conn);

                    cmd.Parameters.AddWithValue("", (int)mandLockType);
                    cmd.Parameters.AddWithValue("", sessionUID);

                    if (cmd.ExecuteNonQuery() != 1)
                        return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                    return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Reuses the session from the cache or the database. If no row exists (CLOSED) or the UID
        /// is empty (SESSION_NOT_EXIST), it purges expired rows and inserts a new session under the
        /// same UID, or under a fresh GUID when the UID was empty. An ERROR from the lookup is
        /// passed back without creating anything.
        /// </summary>
        public ResultAt<SESSION_RES> OpenExistOrCreateNewSession(string sessionUID, out SessionInfo si)
        {
            lock (_Lock)
            {
                var resExistSess = OpenExistSession(sessionUID, out si);

                if ((resExistSess?.Result == SESSION_RES.CLOSED) || (resExistSess?.Result == SESSION_RES.SESSION_NOT_EXIST))
                {
                    DisposeExpiredSessions();

                    ResultAt<SESSION_RES> result = OpenNewSession(out si, customSessionUID: sessionUID);

                    return result;
                }

                return resExistSess;
            }
        }

        /// <summary>
        /// Bei Bedarf neue Sitzung erstellen, am User anmelden und den Client -Namen vorgeben. Bei Erfolg wird das Ergebnis zur Sitzung mitgeliefert, 
        /// die die neu erstellte Sitzung oder der letzten relevante Aufruf einer unbelegten Sitzung ist.
        /// </summary>
        /// <param name="si"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public ResultAt<SESSION_RES> AddUserToFreeSession(string systemSessionUID, string userID, out SessionInfo si)
        {
            // An empty user ID fails before any lock or database work.
            if (string.IsNullOrEmpty(userID))
            {
                si = null;
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");
            }

            ResultAt<SESSION_RES> result;

            lock (_Lock)
            {
                result = OpenExistOrCreateNewSession(systemSessionUID, out si);

                if (result.Result == SESSION_RES.OK)
                {

                    // A base session that already has a user is left alone; a new child session
                    // under systemSessionUID takes the user instead.
                    if (!string.IsNullOrEmpty(si.UserID))
                    {
                        //wenn die bestehende Sitzung für eine andere Anwendung verwendet wird, muss eine neue erzeugt werden.
                        OpenNewSession(out si, parentSessionUID: systemSessionUID);

                        //neue Sitzung auf eindeutige Kennung setzen
                        result = AddUserToSession(si.SessionUID, userID);
                    }
                    else
                    {
                        //hier wird die unbelegte Sitzung neu verwendet.

                        result = AddUserToSession(systemSessionUID, userID);

                        //es ist wichtig, hier im Falle eines Fehlers gegen die selbst erzeugte ID noch einen erneuten Versuch zu starten.
                        //Beispiel: Im AKT kann der Benutzer ohne Schnellstart-Parameter aufrufen. Der Administrator stellt die Prozess -
                        //Start-Funktion als AKT (ohne das Prozess-Symbol zur Verfügung). Die Umschaltung des AS ist im Batch, weshalb auf die
                        //Kennwort-Prüfung in den Einstellungen des AKT verzichtet wird. Der AKT startet nun in einem Thread den Anmeldevorgang.
                        //Während des Anmeldevorgangs wird die bestehende App oder der AKT geschlossen. Damit verschwindet auch die Sitzung.
                        //Da kein Datenbankdsatz mehr existiert, muss eine neue, selbst untersuchte ID erstellt werden.
                        if ((result.Result != SESSION_RES.OK) && string.IsNullOrEmpty(si.UserID))
                        {
                            // Reached when the free session could not take the user, for example
                            // because its row was deleted in the meantime and the update found
                            // nothing. Even with the row gone, the instance CloseSession drops the
                            // cache entry, and OpenNewSession then inserts a fresh row under the
                            // same UID before the user is assigned again.
                            CloseSession(systemSessionUID);

                            OpenNewSession(out si, customSessionUID: systemSessionUID);

                            result = AddUserToSession(si.SessionUID, userID);
                        }
                    }
                }
                else
                {
                    si = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Diese Methode sucht erst im Cache nach einer SessionInfo, prüft noch einmal die DB, wenn der Cache keinen Erfolg erzielt hat,
        /// sucht aber nicht nach von anderen Prozessen erstellten Sitzungen.
        /// Deshalb noch einmal versuchen: OpenAllExistChildSessions bzw. ohne Alive Ping - prüfung: OpenAllExistChildSessionsThreadSafe
        /// </summary>
        /// <param name="sessionUID"></param>
        /// <param name="si"></param>
        /// <returns></returns>
        public ResultAt<SESSION_RES> OpenExistSession(string sessionUID, out SessionInfo si)
        {
            // The placeholder object is replaced by the cached instance on a cache hit, filled in
            // place on a database hit, and set to null when nothing is found or an error occurs.
            si = new SessionInfo();
            return OpenExistSessionInternal(sessionUID, ref si);
        }

        /// <summary>
        /// Looks in the cache first, then reads one row from the database and adds it to the cache.
        /// A UID unknown to both gives CLOSED; an empty UID gives SESSION_NOT_EXIST.
        /// UpdateAllSessions passes an existing SessionInfo by ref and gets it refilled in place.
        /// </summary>
        private ResultAt<SESSION_RES> OpenExistSessionInternal(string sessionUID, ref SessionInfo si)
        {
            try
            {
                lock (_Lock)
                {
                    if (string.IsNullOrEmpty(sessionUID))
                        return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

                    if (_Sessions.TryGetValue(sessionUID, out SessionInfo curSessInfo))
                    {
                        si = curSessInfo;

                        return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                    }

                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        OdbcCommand cmd = new OdbcCommand("select * from SYS_SESSIONS where SESSION_UID=?", conn);

                        cmd.Parameters.AddWithValue("", sessionUID);

                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            if (ReadSessionInfo(dr, ref si))
                            {
                                // Only reached after a cache miss under _Lock, so Add cannot meet
                                // a duplicate key here.
                                _Sessions.Add(si.SessionUID, si);
                                return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                            }
                        }

                        si = null;

                        return new ResultAt<SESSION_RES>(SESSION_RES.CLOSED, "");
                    }
                }
            }
            catch (Exception ee)
            {
                si = null;
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }


        /// <summary>
        /// Gibt die Sitzung zurück, die die erste einer Anwendung ist. Thread-Safe.
        /// Nur relevant für Anwendungen wie AS und AJC, die nach der Anmeldung weitere Threads öffnen, die den Thread-Eigenen Datenbankkontext benötigt werden um
        /// Das Sitzungskonzept für alle Datenbanksitzungen aufrecht zu erhalten.
        /// </summary>
        /// <returns></returns>
        public ResultAt<SESSION_RES> OpenExistBaseSessionByClientAppName(out SessionInfo si)
        {
            // After purging expired rows, finds a base session (one that is its own parent) of
            // this machine, account and application. Only the first row the database returns is
            // read and added to the cache. If that UID is already cached, Dictionary.Add throws
            // and the method returns ERROR.
            try
            {
                lock (_Lock)
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        DisposeExpiredSessions(MaxLifeTime, _dbType, conn);

                        OdbcCommand cmd = new OdbcCommand("select * from SYS_SESSIONS where SESSION_UID=PARENT_SESSION and MACHINE_NAME=? and " +
                                                            "ACCOUNT_NAME=? and APP_NAME=?", conn);
                        cmd.Parameters.AddWithValue("", this._Machine); //machine
                        cmd.Parameters.AddWithValue("", this._WinUserName); //win user
                        cmd.Parameters.AddWithValue("", this._AppName); //process/app name

                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            si = new SessionInfo();

                            if (ReadSessionInfo(dr, ref si))
                            {
                                _Sessions.Add(si.SessionUID, si);
                                return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                            }
                        }

                        si = null;

                        return new ResultAt<SESSION_RES>(SESSION_RES.CLOSED, "");
                    }
                }
            }
            catch (Exception ee)
            {
                si = null;
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Validiert die parrentSessionUID und lädt die Sitzungsinformationen aller korrespondierenden Sitzungen in den m_Sessions Cache.
        /// Stateless.
        /// Generiert keine Fehlermeldung beim Öffnen einer niemals dagewesenen Sitzung
        /// </summary>
        /// <param name="parenSessionUID"></param>
        /// <returns></returns>
        public ResultAt<SESSION_RES> OpenAllExistChildSessions(string parenSessionUID, bool disposeExpiredSessions)
        {
            // After purging expired rows, loads every row whose PARENT_SESSION is the given UID,
            // including the base session itself, since it is its own parent. Returns OK when at
            // least one row was read and CLOSED when none was. A row already in the cache makes
            // Add throw, which ends the loop with ERROR and keeps the entries added before it.
            try
            {
                lock (_Lock)
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConn))
                    {
                        conn.Open();

                        DisposeExpiredSessions(MaxLifeTime, _dbType, conn);

                        OdbcCommand cmd = new OdbcCommand("select * from SYS_SESSIONS where PARENT_SESSION=?", conn);

                        cmd.Parameters.AddWithValue("", parenSessionUID);

                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            int iSessNr = 0;

                            SessionInfo si = new SessionInfo();

                            while (ReadSessionInfo(dr, ref si))
                            {
                                _Sessions.Add(si.SessionUID, si);

                                iSessNr += 1;

                                // Each row needs a new object because each one is stored in the
                                // cache; reusing si would overwrite the entry just added.
                                si = new SessionInfo();
                            }

                            if (iSessNr > 0)
                            {
                                return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                            }
                        }

                        return new ResultAt<SESSION_RES>(SESSION_RES.CLOSED, "");
                    }
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Reads every row into new SessionInfo objects without touching any cache or purging
        /// expired rows. The out array is empty, never null, when there are no rows or an error
        /// occurs.
        /// </summary>
        public static ResultAt<SESSION_RES> GetAllSessions(out SessionInfo[] sessions, string sConn)
        {
            sessions = new SessionInfo[0];

            try
            {
                List<SessionInfo> sessionList = new List<SessionInfo>();

                using (OdbcConnection conn = new OdbcConnection(sConn))
                {
                    conn.Open();

                    OdbcCommand cmd = new OdbcCommand("select * from SYS_SESSIONS", conn);

                    using (OdbcDataReader dr = cmd.ExecuteReader())
                    {
                        int iSessNr = 0;

                        SessionInfo si = new SessionInfo();

                        while (ReadSessionInfo(dr, ref si))
                        {
                            sessionList.Add(si);

                            iSessNr += 1;

                            si = new SessionInfo();
                        }

                        if (iSessNr > 0)
                        {
                            sessions = sessionList.ToArray();
                        }
                    }

                    return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Looks for another session that blocks lockTyp on the module for this user. It uses the
        /// same subquery as the lock update, plus SESSION_UID&lt;&gt;? to skip curSession. On a
        /// hit, si is filled in place with the first matching row. Otherwise, including for
        /// LOCK_TYPE.NONE, si becomes null and Result is false; errors also give false, with the
        /// message attached.
        /// </summary>
        public ResultAt<bool> FindBlockedSessionByUserModul(string curSession, string userID, LOCK_TYPE lockTyp, UniarchModul modul, ref SessionInfo si)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sConn))
                {
                    conn.Open();

                    string sqlBlocked = BuildBlockedUserModulSessionsSQLQuery(lockTyp);

                    if (!string.IsNullOrEmpty(sqlBlocked))
                    {
                        OdbcCommand cmd = new OdbcCommand(sqlBlocked + " and SESSION_UID<>? ", conn);
                        cmd.Parameters.AddWithValue("", userID);
                        cmd.Parameters.AddWithValue("", modul);
                        cmd.Parameters.AddWithValue("", curSession);

                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            if (ReadSessionInfo(dr, ref si))
                                return new ResultAt<bool>(true, "");
                        }
                    }

                    si = null;
                    return new ResultAt<bool>(false, "");
                }
            }
            catch (Exception ee)
            {
                si = null;
                return new ResultAt<bool>(false, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Single-module counterpart: matches the session of any user on the module, with MODUL and
        /// then curSession as parameters.
        /// </summary>
        public ResultAt<bool> FindBlockedSessionBySingleModul(string curSession, LOCK_TYPE lockTyp, UniarchModul modul, ref SessionInfo si)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sConn))
                {
                    conn.Open();

                    string sqlBlocked = BuildBlockedSingleModulSessionsSQLQuery(lockTyp);

                    if (!string.IsNullOrEmpty(sqlBlocked))
                    {
                        OdbcCommand cmd = new OdbcCommand(sqlBlocked + " and SESSION_UID<>? ", conn);
                        cmd.Parameters.AddWithValue("", modul);
                        cmd.Parameters.AddWithValue("", curSession);

                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            if (ReadSessionInfo(dr, ref si))
                                return new ResultAt<bool>(true, "");
                        }
                    }

                    si = null;
                    return new ResultAt<bool>(false, "");
                }
            }
            catch (Exception ee)
            {
                si = null;
                return new ResultAt<bool>(false, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Mandant counterpart. The parameters follow the six subquery placeholders, then
        /// curSession.
        /// </summary>
        public ResultAt<bool> FindBlockedSessionByMandant(string curSession, string userID, LOCK_TYPE lockTyp, UniarchModul modul,
                                                          int mandNr, int kanzlei, int betrieb, FIBU fibu, ref SessionInfo si)
        {
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sConn))
                {
                    conn.Open();

                    string sqlBlocked = BuildBlockedMandSessionsSQLQuery(lockTyp);

                    if (!string.IsNullOrEmpty(sqlBlocked))
                    {
                        OdbcCommand cmd = new OdbcCommand(sqlBlocked + " and SESSION_UID<>? ", conn);
                        cmd.Parameters.AddWithValue("", userID);
                        cmd.Parameters.AddWithValue("", modul);
                        cmd.Parameters.AddWithValue("", mandNr);
                        cmd.Parameters.AddWithValue("", kanzlei);
                        cmd.Parameters.AddWithValue("", betrieb);
                        cmd.Parameters.AddWithValue("", fibu);
                        cmd.Parameters.AddWithValue("", curSession);

                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            if (ReadSessionInfo(dr, ref si))
                                return new ResultAt<bool>(true, "");
                        }
                    }

                    si = null;
                    return new ResultAt<bool>(false, "");
                }
            }
            catch (Exception ee)
            {
                si = null;
                return new ResultAt<bool>(false, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Diese Methode legt das SessionInfo-Objekt begutachtet den DataReader und befüllt das SessionInfo-Objekt wenn Archiv-Informationen in der Datenbank vorhanden sind.
        /// Wenn nach der Initialisierung des SessionInfo-Objekts keine Daten im Reader verblieben sind, liefert sie false zurück, ansonsten true
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="si"></param>
        /// <returns></returns>
        public static bool ReadSessionInfo(OdbcDataReader dr, ref SessionInfo si)
        {
            // Advances the reader by one row and fills the given object. Returns false when no row
            // is left, leaving si untouched. NULL columns fall back to defaults, among them
            // EXCLUSIVE for MODUL_LOCK, MULTIPLE for MAND_LOCK, NAMED for LICENSE_TYPE and 4 for
            // PING_INTERVAL.
            if (dr.Read())
            {
                si.SetBaseInfo(dr["SESSION_UID"].ToString(),
                               dr["PARENT_SESSION"].ToString(),
                               dr["USER_ID"].ToString(),
                               dr.ConvertDBValueSafe<UniarchModul>("MODUL", UniarchModul.UD),
                               dr.ConvertDBValueSafe<DralalioModulClient>("MODUL_EXT", DralalioModulClient.NONE),
                               dr.ConvertDBValueSafe<LOCK_TYPE>("MODUL_LOCK", LOCK_TYPE.EXCLUSIVE),
                               dr.ConvertDBValueSafe<DateTime>("LOGIN_TIME", DateTime.MinValue));

                si.LicModel = dr.ConvertDBValueSafe<LicenseModel>("LICENSE_MODEL", LicenseModel.CAP);
                si.LicType = dr.ConvertDBValueSafe<LicenseType>("LICENSE_TYPE", LicenseType.NAMED);
                si.SN = dr["SN"]?.ToString();
                si.Info = dr["INFO"]?.ToString();
                si.MandLockTyp = dr.ConvertDBValueSafe<LOCK_TYPE>("MAND_LOCK", LOCK_TYPE.MULTIPLE);
                si.MandNr = dr.ConvertDBValueSafe<int>("MANDANT", 0);
                si.Kanzlei = dr.ConvertDBValueSafe<int>("KANZLEI", 0);
                si.Betrieb = dr.ConvertDBValueSafe<int>("BETRIEB", 0);
                si.Fibu = dr.ConvertDBValueSafe<FIBU>("FIBU", (FIBU)0);

                si.MachineName = dr["MACHINE_NAME"]?.ToString();
                si.WinUserName = dr["ACCOUNT_NAME"]?.ToString();
                si.ProcessID = dr.ConvertDBValueSafe<int>("PROCESS_ID", 0);
                si.AppName = dr["APP_NAME"]?.ToString();
                si.AssemblyVersion = dr["AS_VERSION"]?.ToString();
                si.SessionState = dr.ConvertDBValueSafe<SESSION_STATE>("SESSION_STATE", SESSION_STATE.OPEN_RUNNING);
                si.PingInterval = dr.ConvertDBValueSafe<int>("PING_INTERVAL", 4);
                si.LastPing = dr.ConvertDBValueSafe<DateTime>("LAST_PING", DateTime.MinValue);

                // LAST_SESSION_STATE starts at the loaded state, so a session loaded as
                // DEACTIVATED raises no event on its first ping; only a later change does.
                si.LAST_SESSION_STATE = si.SessionState;

                return true;
            }

            return false;
        }


        /// <summary>
        /// After purging expired rows, collects two UID lists from sessions whose APP_NAME is in a
        /// fixed list of application names: one UID per machine, and every matching UID for a
        /// longer list. It holds no lock and leaves the cache unchanged. A failing Open or query
        /// throws to the caller.
        /// </summary>
        public void GetSelectedSrvForUpdate(out string[] allSrv4Updates, out string[] allSrvSessions)
        {
            List<string> updSrv = new List<string>();

            using (OdbcConnection conn = new OdbcConnection(this._sConn))
            {
                conn.Open();

                this.DisposeExpiredSessions(MaxLifeTime, _dbType, conn);

                OdbcCommand cmd = new OdbcCommand("", conn);

                // Grouping by machine gives each machine one UID, the greatest SESSION_UID by the
                // database's string comparison, even when the machine runs several of the listed
                // applications.
                cmd.CommandText = "select MACHINE_NAME, MAX(SESSION_UID) as SESSION_UID from SYS_SESSIONS where APP_NAME in\r\n" +
                    "(\r\n" +
                    "'UAServCon',\r\n" +
                    "'ApproveServer',\r\n" +
                    "'UAService',\r\n" +
                    "'UAJCServer',\r\n" +
                    "'UAServCon',\r\n" +
                    "'UAJCServiceCon',\r\n" +
                    "'UAMailConnectorService',\r\n" +
                    "'CSV2OrderService',\r\n" +
                    "'WiaDokService',\r\n" +
                    "'ApproveServCon',\r\n" +
                    "'CSV2OrderCon'\r\n" +
                    "\r\n" +
                    ") group by MACHINE_NAME";

                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        updSrv.Add(dr["SESSION_UID"].ToString());
                    }
                }

                allSrv4Updates = updSrv.ToArray();

                List<string> allSrvSessionsLst = new List<string>();

                OdbcCommand cmd2 = new OdbcCommand("", conn);

                cmd2.CommandText = "select SESSION_UID from SYS_SESSIONS where APP_NAME in\r\n" +
                    "(\r\n" +
                    "'UAServCon',\r\n" +
                    "'ApproveServer',\r\n" +
                    "'UAService',\r\n" +
                    "'UAJCServer',\r\n" +
                    "'UAServCon',\r\n" +
                    "'UAJCServiceCon',                \r\n" +
                    "'UAMailConnectorService',\r\n" +
                    "'CSV2OrderService',\r\n" +
                    "'WiaDokService',\r\n" +
                    "'ApproveServCon',\r\n" +
                    "'CSV2OrderCon',\r\n" +
                    "'ArchivService',\r\n" +
                    "'ArchivServiceCon'\r\n" +
                    ")";

                using (OdbcDataReader dr2 = cmd2.ExecuteReader())
                {
                    while (dr2.Read())
                    {
                        allSrvSessionsLst.Add(dr2["SESSION_UID"].ToString());
                    }
                }

                allSrvSessions = allSrvSessionsLst.ToArray();
            }
        }

        /// <summary>
        /// Randomised lock attempt around CloseSession. MakeAlivePing calls this while already
        /// holding _Lock, and TryEnter re-enters it at once.
        /// </summary>
        public ResultAt<SESSION_RES> CloseSessionTSafe(string sessionUID)
        {
            int _ReleaseWaitTimeout = this.DefaultReleaseWaitTimeout;

            if (this.DefaultReleaseWaitTimeout > 0)
            {
                _ReleaseWaitTimeout = new Random().Next(_ReleaseWaitTimeout / 2, _ReleaseWaitTimeout);
            }

            if (Monitor.TryEnter(_Lock, _ReleaseWaitTimeout))
            {
                try
                {
                    return CloseSession(sessionUID);
                }
                finally
                {
                    Monitor.Exit(_Lock);
                }
            }
            else
            {
                return CloseSession(sessionUID);
            }
        }

        /// <summary>
        /// Core for cached sessions, without locking. The row is deleted through the static
        /// overload, and the cache entry is removed whatever that overload returns; this method
        /// then reports OK. Callers that test for CLOSED must use the static overload.
        /// </summary>
        public ResultAt<SESSION_RES> CloseSession(string sessionUID)
        {
            SessionInfo si;

            if (string.IsNullOrEmpty(sessionUID) || !_Sessions.TryGetValue(sessionUID, out si))
                return new ResultAt<SESSION_RES>(SESSION_RES.SESSION_NOT_EXIST, "");

            CloseSession(si, _sConn, _dbType);

            _Sessions.Remove(si.SessionUID);

            return new ResultAt<SESSION_RES>(SESSION_RES.OK, "");
        }

        /// <summary>
        /// Statische Methode zur Nutzung als Event-Aufruf.
        /// </summary>
        /// <param name="si"></param>
        /// <param name="sConn"></param>
        /// <param name="dbType"></param>
        /// <returns></returns>
        public static ResultAt<SESSION_RES> CloseSession(SessionInfo si, string sConn, DBType dbType)
        {
            // Can be used without an instance and touches no cache. For a concurrent key it counts
            // the user's sessions with the same SN that pinged within MaxLifeTime, this one
            // included if its stamp is still fresh. At one or none the key is disposed, and a
            // failure there returns ERROR before the row is deleted. The delete must hit exactly
            // one row for the result to be CLOSED.
            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConn))
                {
                    conn.Open();

                    if (!string.IsNullOrEmpty(si.SN) && (si.LicType == LicenseType.CONCURENT))
                    {
                        //bei CUs weiß man nicht, ob überhaupt die Lizenz vorhanden ist. nach den Verstreichen der Ping-Zeit von weiteren Instanzen
                        //kann es sein, dass die Lizenz nicht für alle Sitzungen besteht.
                        string sqlPing = "";
                        if (dbType == DBType.MS_SQL)
                        {
                            sqlPing += $"DATEDIFF(minute,LAST_PING,GetDate())<={MaxLifeTime}";
                        }
                        else
                        {
                            sqlPing += $"TIMESTAMPDIFF(minute,LAST_PING,now())<={MaxLifeTime}";
                        }

                        OdbcCommand cmd4 = new OdbcCommand("select count(*) from SYS_SESSIONS where SN = ? and USER_ID=? and " + sqlPing, conn);

                        cmd4.Parameters.AddWithValue("", si.SN);
                        cmd4.Parameters.AddWithValue("", si.UserID);

                        // Example: a session closed by MakeAlivePing after 8 minutes without a
                        // ping no longer counts itself. With no other fresh session sharing the
                        // SN, the count is 0 and the key is disposed.
                        int anzSessionsSN = cmd4.ExecuteScalar().ConvertDBValueSafe(0);

                        if (anzSessionsSN <= 1)
                        {
                            //wenn es noch eine andere Sitzung ist, die den Key noch verwendet, reicht es die Sitzung zu löschen.
                            //nur wenn es die letzte Sitzung ist, muss gesondert der Schlüsselwert gelöscht werden.
                            LicMan licMan = new LicMan(sConn, dbType, LicMan.DEFAULT_USR_BINDING_SECRET);
                            if (!licMan.DisposeLicenseKeyFromSubject(si.SN, si.UserID, conn))
                            {
                                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");
                            }
                        }
                    }

                    OdbcCommand cmd = new OdbcCommand("delete from SYS_SESSIONS WHERE SESSION_UID=?", conn);

                    cmd.Parameters.AddWithValue("", si.SessionUID);

                    if (cmd.ExecuteNonQuery() != 1)
                        return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "");

                    return new ResultAt<SESSION_RES>(SESSION_RES.CLOSED, "");
                }
            }
            catch (Exception ee)
            {
                return new ResultAt<SESSION_RES>(SESSION_RES.ERROR, "Fehler: " + ee.Message);
            }
        }

        /// <summary>
        /// Same randomised lock attempt as the other TSafe methods. Dispose reaches this with a
        /// timeout of 0.
        /// </summary>
        public bool CloseAllSessionsTSafe()
        {
            int _ReleaseWaitTimeout = this.DefaultReleaseWaitTimeout;

            if (this.DefaultReleaseWaitTimeout > 0)
            {
                _ReleaseWaitTimeout = new Random().Next(_ReleaseWaitTimeout / 2, _ReleaseWaitTimeout);
            }

            if (Monitor.TryEnter(_Lock, _ReleaseWaitTimeout))
            {
                try
                {
                    return CloseAllSessions();
                }
                finally
                {
                    Monitor.Exit(_Lock);
                }
            }
            else
            {
                return CloseAllSessions();
            }
        }

        /// <summary>
        /// Closes every cached session through the instance CloseSession, which removes each entry.
        /// The array copy lets the loop continue while the dictionary shrinks; enumerating Values
        /// directly would throw after the first removal. Returns false only when an exception
        /// escapes, which stops the loop at that session.
        /// </summary>
        public bool CloseAllSessions()
        {
            try
            {
                SessionInfo[] sis = new SessionInfo[_Sessions.Count];

                _Sessions.Values.CopyTo(sis, 0);

                foreach (SessionInfo si in sis)
                {
                    CloseSession(si.SessionUID);
                }

            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the cache from the database: the dictionary is emptied and every former entry
        /// is reloaded by UID. ReadSessionInfo refills the old SessionInfo objects in place, so
        /// references held elsewhere stay current. Sessions whose rows are gone are not re-added.
        /// </summary>
        public bool UpdateAllSessions()
        {
            try
            {
                lock (_Lock)
                {
                    SessionInfo[] sis = new SessionInfo[_Sessions.Count];

                    _Sessions.Values.CopyTo(sis, 0);

                    _Sessions.Clear();

                    for (int i = 0; i < sis.Length; i++)
                    {
                        SessionInfo si = sis[i];
                        // The cache is empty at this point, so the lookup always goes to the
                        // database.
                        OpenExistSessionInternal(si.SessionUID, ref si);
                    }
                }

            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Pings the given UIDs over one connection with one database timestamp, holding _Lock for
        /// the whole loop. The individual results are ignored, and true means only that no
        /// exception escaped. A null or empty array returns true without opening a connection.
        /// </summary>
        public bool PingAllSessions(string[] sourceSessions, bool bForceRefreshPingStamp = false, int? pingInterval = null)
        {


            lock (_Lock)
            {
                try
                {
                    if ((sourceSessions != null) && (sourceSessions.Length > 0))
                    {
                        using (OdbcConnection conn = new OdbcConnection(_sConn))
                        {
                            conn.Open();

                            // One database time for all pings keeps the age checks of this batch
                            // consistent and saves a round trip per session.
                            DateTime? now = CDbFunctions.GetDBTime(this._dbType, conn);

                            // The array is a snapshot, so sessions that a ping closes inside the
                            // loop don't disturb the iteration.
                            foreach (string key in sourceSessions)
                            {
                                MakeAlivePing(key, conn, now, bForceRefreshPingStamp, pingInterval);
                            }
                        }
                    }
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Calls Dispose on the finalizer thread. If Dispose has not run yet, this stops the timer
        /// and deletes the rows of sessions still in the cache. All exceptions are swallowed.
        /// </summary>
        ~CSessionMng()
        {
            try
            {
                this.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Die Methode wird auch aus dem Destructor aufgerufen
        /// Je nach dem welche Anwendung die Schließung vornimmt (client, serverantwort)
        /// </summary>
        public void Dispose()
        {
            // Stops and detaches the timer, releases the client mutex, and closes every cached
            // session. Closing deletes their rows and may dispose concurrent keys. _Disposed is
            // set in finally, so even a failure part-way through makes later calls do nothing.
            if (!_Disposed)
            {
                try
                {
                    if (_AlivePing != null)
                    {
                        try
                        {
                            _AlivePing.Stop();
                            _AlivePing.Close();
                        }
                        catch
                        {
                            ;
                        }
                        _AlivePing.Elapsed -= _AlivePing_Elapsed;
                        _AlivePing = null;
                    }



                    // With 0, the TSafe methods skip the random range and call TryEnter without
                    // waiting. A lock held by a running ping cannot delay shutdown, and the work
                    // then runs without the lock.
                    this.DefaultReleaseWaitTimeout = 0;
                    this.ReleaseClientMutextTSafe();

                    if (_Sessions?.Count > 0)
                    {
                        this.CloseAllSessionsTSafe();
                    }
                }
                catch { }
                finally
                {
                    _Disposed = true;
                }
            }
        }

        #endregion
    }
}
