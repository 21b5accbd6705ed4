/*
 * Runs two independent timers over the order profiles of the Fibu in the system context. The
 * watcher timer fires every iIntervalTimer milliseconds. It loads all profiles from SQL and starts
 * one CSV2OrderFilehandler per profile, and it pauses itself while that pass runs. The second
 * timer fires every INTERVAL_WE_POSTBACK_WF seconds. It reads goods-receipt entries not yet
 * processed by the workflow server, clears their Wait4Order postbacks per supplier through the
 * approve service, and flags the entries. Both passes get their profiles from getProfilesFromSQL,
 * which reuses the connection opened in the constructor and closes it after each query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Timers;
using UAManagement;
using UAManagement.Logging;
using UAManagement.Server;
using UAManagement.Wawi;

namespace Dralalio.Wawi.CSV2Order
{
    /// <summary>
    /// Klasse zum Überwachen der Eingangsordner sowie Erstellung von Aufträgen in Wawi und Pro-Archiv + Ablage im Ausgangsordner
    /// </summary>
    /// <remarks>erstellt: 11.10.2016</remarks>
    public class CSV2OrderWatcher
    {

        #region <Properties>
        
        /// <summary>
        /// When set, the next watcher tick returns without restarting WatcherTimer, so file
        /// handling stops for good; the goods-receipt timer keeps running.
        /// </summary>
        private bool _wantStop;
        public bool WantStop
        {
            get { return _wantStop; }
            set { _wantStop = value; }
        }

        private bool _processing;
        private bool _processingOrder2Workflow = false;
        public bool Processing
        {
            // True only while a watcher pass and a goods-receipt pass run at the same moment;
            // either one alone yields false.
            get { return (_processing && _processingOrder2Workflow); }
        }

        /// <summary>
        /// The constructor reads this once for WatcherTimer.Interval; setting it later changes only
        /// the field, not the running timer.
        /// </summary>
        public int IntervalTimer
        {
            get { return iIntervalTimer; }
            set { iIntervalTimer = value; }
        }
        public bool ServiceFlag
        {
            get { return bServiceFlag; }
            set { bServiceFlag = value; }
        }

        #endregion

        #region <Private Members>
        private UAManagement.Wawi.CSV2OrderProfilesMandantInfo[] allProfileModels = new UAManagement.Wawi.CSV2OrderProfilesMandantInfo[0];
        private List<CSV2OrderFilehandler> _listAllFileHandler = null;
        private System.Timers.Timer WatcherTimer = new System.Timers.Timer();
        private UAManagement.Server.ServerInfo _srvInfo = null;
        private System.Timers.Timer _timer = null;
        private Dralalio.Context.CSystemContext _ActSystemContext = null;
        /// <summary>
        /// Shared connection: opened in the constructor, then reopened and closed by
        /// getProfilesFromSQL on each call.
        /// </summary>
        private OdbcConnection odbcCon;
        #endregion

        #region <Constructor>
        private int iIntervalTimer = 10000;
        private bool bServiceFlag = false;

        /// <summary>
        /// Überwachung ob Profil geändert wurde (Timerintervall einstellbar - Standard = 10s)
        /// </summary>
        /// <param name="ServiceFlag">Läuft als Dienst (Protokollierung ins Log statt Konsole)</param>
        /// <param name="usedSysContext">Verwendeter Systemkontext</param>
        /// <remarks>erstellt: 7.11.2016</remarks>
        public CSV2OrderWatcher(bool ServiceFlag, Dralalio.Context.CSystemContext usedSysContext)
        {
            bServiceFlag = ServiceFlag;
            odbcCon = CSV2OrderFilehandler.CreateOdbcConnection();
            _ActSystemContext = usedSysContext;
            odbcCon.Open();
            // Needs the connection opened just above; the goods-receipt timer later reaches the
            // approve service through this server info.
            _srvInfo = Server.GetByType(WCFServerType.WCFApproveServer, odbcCon);

            WatcherTimer.Elapsed += WatcherTimer_Elapsed;
            WatcherTimer.Interval = this.iIntervalTimer;
            WatcherTimer.Enabled = true;
            WatcherTimer.Start();

            //Schreiben der Wareneingangsbelege an WF 
            this._timer = new System.Timers.Timer(_ActSystemContext.Data.INTERVAL_WE_POSTBACK_WF * 1000);
            // The setting is in seconds and the timer takes milliseconds, so a value of 60 gives a
            // tick every 60000 ms.
            this._timer.Elapsed += new System.Timers.ElapsedEventHandler(_timer_WareneingangElapsed);
            this._timer.Enabled = true;
            this._timer.Start();
        }

        /// <summary>
        /// Zeitinterval zum Schreiben der Wareneingangsbelege an WF
        /// </summary>
        /// <remarks>erstellt: 24.04.2017</remarks>
        private void _timer_WareneingangElapsed(object sender, ElapsedEventArgs e)
        {
            System.Console.WriteLine("[BEGIN] Wareneingangs_Timer");
            // The finally block clears this on every exit, including the early return below.
            _processingOrder2Workflow = true;
            Dralalio.ApproveService.IApproveService approveServiceProxy = null;
            try
            {
                approveServiceProxy = WorkflowManager.GetApproveService(_srvInfo);
                if (approveServiceProxy == null)
                {
                    // Without an approve service nothing is processed; the finally block still
                    // runs, but the END line is skipped.
                    return;
                }
                // This local connection shadows the field and serves the per-entry queries, while
                // getProfilesFromSQL still uses the field connection.
                var odbcCon = CSV2OrderFilehandler.CreateOdbcConnection();
                using (odbcCon)
                {
                    odbcCon.Open();
                    //neu 15.08.2018 nur nach zu triggernden Aufträgen suchen
                    foreach (var mandant in this.getProfilesFromSQL())
                    {
                        List<SysExtWeInfo> allNotProcessed = SysExtWe.GetAllNotProcessedByWorkflowServer(mandant.MANDANTENNR, 0, mandant.KANZLEI, mandant.FIBU, odbcCon);
                        // Holds the last supplier handled within this Mandant, so consecutive
                        // entries with the same INT_LIEFERANT trigger one call; it restarts at 0
                        // for each Mandant.
                        long check = 0;
                        foreach (var info in allNotProcessed)
                        {
                            Console.WriteLine("info.INT_LIEFERANT : " + info.INT_LIEFERANT);
                            // Example: suppliers 5, 5, 7 give calls for 5 and 7, and only the
                            // first entry of each run is marked processed, so the second 5 stays
                            // unprocessed. Supplier 0 is skipped and leaves check unchanged.
                            if (check != info.INT_LIEFERANT)
                            {
                                if (info.INT_LIEFERANT != 0)
                                {
                                    Console.WriteLine("DeletePostBackBy info.INT_LIEFERANT : " + info.INT_LIEFERANT);
                                    //eigentlicher Aufruf
                                    approveServiceProxy.DeletePostBackByTriggerAndMand(info.MANDNR, info.KANZLEI, info.BETRIEBNR, info.INT_LIEFERANT.ToString(), WaWiPostBackType.Wait4Order);
                                    // Marking follows the service call, so if the call throws, the
                                    // entry stays unprocessed for a later tick.
                                    SysExtWe.SetProcessedByWorkflowServer(info.EXT_WE_ID, true, odbcCon);
                                    check = info.INT_LIEFERANT;
                                }
                            }
                        }
                    }
                }                
            }
            finally
            {
                WorkflowManager.Disconnect(approveServiceProxy);
                _processingOrder2Workflow = false;
            }
            {
                // This block follows try/finally and runs only when the try body finished without
                // return or exception.
                System.Console.WriteLine("[END] Wareneingangs_Timer");
            }
        }

        /// <summary>
        /// Wird aufgerufen wenn Watcher-Timer abgearbeitet wurde
        /// überprüft die die Eingangs- und Ausgangsordner anhand der entsprechenden Profiles aus SQL
        /// </summary>
        /// <param name="sender">Ereignis</param>
        /// <param name="e">-</param>
        /// <remarks>erstellt: 7.11.2016</remarks>
        private void WatcherTimer_Elapsed(object sender,ElapsedEventArgs e)
        {
            // Stopping first keeps ticks from overlapping while a pass runs; only the finally
            // block restarts the timer.
            WatcherTimer.Stop();

            if (_processing)
            {
                // These exits come before the try, so WatcherTimer is not restarted and no further
                // ticks follow.
                return;
            }
            if (_wantStop)
            {
                return;
            }

            try
            {
                _processing = true;
                _listAllFileHandler = new List<CSV2OrderFilehandler>();
                //Profiles aus SQL holen:
                foreach (UAManagement.Wawi.CSV2OrderProfilesMandantInfo profile in this.getProfilesFromSQL())
                {
                    _listAllFileHandler.Add(new CSV2OrderFilehandler(profile, this.bServiceFlag, true));
                }
                //jede Profile in eigenem Thread starten

                foreach (var fileHandler in _listAllFileHandler)
                {
                    // Handlers are created fresh each pass; earlier ones are no longer held by the
                    // list.
                    if (!fileHandler.IsRunning)
                    {
                        fileHandler.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                if (bServiceFlag)
                {
                    // As a service the error goes to the product log, otherwise to the console;
                    // the pass ends and the next tick retries.
                    LogPool.Get(ProductName.Pro_AU_CSV2Order, "").WriteLogEntry(LogEntryType.Error, "Unerwarteter Fehler: " + ex.ToString(), null);
                }
                else
                {
                    Console.WriteLine("Unerwarteter Fehler: " + ex.ToString());
                }
            }
            finally
            {
                WatcherTimer.Start();
                _processing = false;
            }  
        }

        #endregion
        #region <SQL>
        /// <summary>
        /// Profilliste nach neusten ProfildId aus SQL holen
        /// </summary>
        /// <remarks>erstellt: 7.11.2016</remarks>
        private List<UAManagement.Wawi.CSV2OrderProfilesMandantInfo> getProfilesFromSQL()
        {
            List<UAManagement.Wawi.CSV2OrderProfilesMandantInfo> allMandantProfiles = new List<UAManagement.Wawi.CSV2OrderProfilesMandantInfo>();
            try
            {
                // Each call closes the connection at its end, so later calls reopen it here; both
                // timers call this method.
                if (odbcCon.State != ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                allMandantProfiles = UAManagement.Wawi.CSV2OrderProfilesMandant.GetAllByFibu((int)this._ActSystemContext.Data.Fibu, odbcCon);
                odbcCon.Close();
            }
            catch (Exception)
            {
                // Rethrows unchanged, so the empty list is never returned on error.
                throw;
            }
            return allMandantProfiles;
        }
        #endregion
   }
}
