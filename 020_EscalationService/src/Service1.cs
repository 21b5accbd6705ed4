/*
 * Runs as a Windows service that periodically looks for escalations due on running workflow jobs
 * and executes them. OnStart builds a UAEscalationService and runs its StartServer on a dedicated
 * thread. StartServer prepares the system context, records the module version in the database,
 * runs one escalation pass and then starts a timer that repeats the pass. Each pass reads the
 * jobs, loads each workflow's escalation levels and executes those due by the database server's
 * clock, logging failures to the event log. OnStop and the worker share the WantStop and
 * Processing flags and an AutoResetEvent, so a pass in progress can notice the stop request and
 * signal before shutdown continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Timers;
using System.Diagnostics;

using UAManagement.Context;

namespace EscalationService
{
    public partial class EscalationService : ServiceBase
    {
        /// <summary>
        /// Created in OnStart; OnStop returns immediately while this is still null, for example
        /// when construction failed.
        /// </summary>
        private UAEscalationService _es;
        /// <summary>
        /// Handed to the worker, which sets it at the end of a pass once WantStop is true; OnStop
        /// blocks on it while a pass is running.
        /// </summary>
        private static AutoResetEvent _waitHandler;

        /// <summary>
        /// Runs UAEscalationService.StartServer, so OnStart can return to the service control
        /// manager without waiting for the database setup and the first pass.
        /// </summary>
        private Thread dateServerThread;

        public EscalationService()
        {
            InitializeComponent();

            // With AutoLog enabled, ServiceBase writes start, stop and failure notices to the
            // Application event log on its own.
            this.AutoLog = true;
        }

        /// <summary>
        /// Construction failure stops the service with a fixed exit code; otherwise the worker
        /// thread is started and OnStart returns.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // Asks the service control manager for 30000 ms (30 s) more before it treats the start
            // as hung.
            RequestAdditionalTime(30000);

            // Created unsignaled, so a later WaitOne in OnStop blocks until the worker calls Set.
            _waitHandler = new AutoResetEvent(false);

            try
            {
                // The constructor also installs the process-wide file logger; an exception here is
                // handled by stopping the service instead of throwing from OnStart.
                _es = new UAEscalationService(_waitHandler);
                _es.ErrorHandler += new UAEscalationService.ErrorEventHandler(_es_ErrorHandler);

            }
            catch (Exception ex)
            {    //Abort!!!
                // The name must match the ServiceName set in InitializeComponent, or the
                // controller addresses a different service.
                ServiceController controller = new ServiceController("TORDALIOEskalationsServer", "localhost");

                // ExitCode is set before Stop, so the control manager gets this nonzero code for
                // the stop instead of 0.
                ExitCode = 13816;
                controller.Stop();

                return;
            }

            try
            {
                dateServerThread = new Thread(new ThreadStart(_es.StartServer));
                dateServerThread.Start();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Raised by OnError from StartServer, which runs on the worker thread, so the stop request
        /// is issued from that thread.
        /// </summary>
        void _es_ErrorHandler(object sender, string sErrorMessage)
        {
            //Abort!!!
            ServiceController controller = new ServiceController("TORDALIOEskalationsServer", "localhost");
            
            ExitCode = 13816;
            controller.Stop();
        }

        /// <summary>
        /// Asks the worker to stop, waits for a running pass to signal, then stops the timer and
        /// aborts the worker thread.
        /// </summary>
        protected override void OnStop()
        {
            RequestAdditionalTime(30000);

            if (_es == null)
                return;

            // Read by CheckEscalations between workflows and before each escalation, so a pass
            // ends early instead of finishing every job.
            _es.WantStop = true;

            // When no pass is running, no one will call Set on the event, so waiting is skipped.
            if (_es.Processing)
            {
                _waitHandler.WaitOne();
            }

            // Stopping the timer prevents new passes from being started after this point.
            _es.StopServer();
            dateServerThread.Abort();
        }

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "TORDALIOEskalationsServer";
        }

        #endregion
    }

    /// <summary>
    /// Holds the escalation logic: start-up of the database context, the timer-driven passes and
    /// the error reporting to the event log.
    /// </summary>
    public class UAEscalationService : WELTADOR.Dralalio.IUniarchModulVersion
    {
        //Timer-Element zum Starten des Dienstes
        System.Timers.Timer _timer;
        
        AutoResetEvent _waithandler;
        /// <summary>
        /// 2 × 60 × 1000 = 120000 ms, so a new pass is attempted every two minutes after the first
        /// one.
        /// </summary>
        double _timerIntervall = 2 * 60 * 1000; //2 Min.

        public delegate void ErrorEventHandler(object sender, string sErrorMessage);
        public event ErrorEventHandler ErrorHandler;

        /// <summary>
        /// Public fields written by the service thread (WantStop) and by the pass (Processing) and
        /// read across threads.
        /// </summary>
        public bool WantStop = false;
        public bool Processing = false;

        private UAManagement.Context.CBaseSystemContext _baseSystemContext;

        /// <summary>
        /// Guards timer callbacks only, so that two timer-driven passes never run at the same time.
        /// </summary>
        private readonly object _passLock = new object();


        /// <summary>
        /// Keeps the event handle that is signaled when a pass ends after a stop request, and sets
        /// the global file logger used by ToLog.
        /// </summary>
        public UAEscalationService(AutoResetEvent waithandler)
        {
            _waithandler = waithandler;
            // Registers the file logger through a static setter, so it applies to every later
            // CLogger call in the process, not only this instance.
            UAManagement.Logging.CLogger.SetLogger(new UAManagement.Logging.FileLogger("EskalationsService"));
        }

        /// <summary>
        /// Without a subscriber the message is dropped; with one, the service-level handler stops
        /// the service.
        /// </summary>
        protected void OnError(object sender, string sErrorMessage)
        {
            if (ErrorHandler != null)
                ErrorHandler(this, sErrorMessage);
        }

        /// <summary>
        /// The order matters: context first, version record second, one pass, then the timer, so
        /// the first pass runs before any timer pass can start.
        /// </summary>
        public void StartServer()
        {
            try
            {
                // If the constructor throws, the method logs, raises OnError and returns without
                // starting the timer.
                _baseSystemContext = new CBaseSystemContext();
            }
            catch (Exception e)
            {
                var msg = string.Format("Fehler bei der Initialisierung des Objekts CBaseSystemContext {0}", e.ToString());

                ToEventLog(new Exception(msg), EventLogEntryType.Error);
                OnError(this, msg);
                return;
            }

            // A context that reports an error is logged and reported through OnError, and
            // execution then continues into the version update and the first pass.
            if (_baseSystemContext.Error != null)
            {
                var msg = string.Format("Fehler bei der Initialisierung des Objekts CBaseSystemContext : {0}",
                                        _baseSystemContext.Error.ErrorMsg);

                ToEventLog(new Exception(msg), EventLogEntryType.Error);
                OnError(this, msg);
            }

            //Versionsinformationen in die Tabelle SYS_UA_MODULVERSION schreiben
            try
            {
                // A separate connection used only for the version record; the using block closes
                // it before the first pass opens its own.
                using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(_baseSystemContext.ConContext.UnidesConnectionString))
                {
                    conn.Open();

                    Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

                    // Stores the executing assembly's version for this module; a reported error or
                    // an exception is only written to the log pool and does not stop start-up.
                    var ret = UAManagement.SystemClasses.SysModulVersion.InsertOrUpdate(
                        UAManagement.UniarchModulInternal.ESC_SRV, 
                        ver,
                        _baseSystemContext.ConContext.DbType,
                        conn);

                    if (ret.Error != null)
                        UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.TORDALIO_Eskalations_Server).WriteLogEntry(UAManagement.Logging.LogEntryType.LogError, "Fehler beim Aktualisieren des Modulversion-Strings in der Datenbank.");
                }
            }
            catch (Exception ex)
            {
                UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.TORDALIO_Eskalations_Server).WriteLogEntry(UAManagement.Logging.LogEntryType.LogError, "Fehler beim Aktualisieren des Modulversion-Strings in der Datenbank.");
            }

            // The first pass runs synchronously on the worker thread without taking _passLock; the
            // timer does not exist yet, so nothing can overlap it.
            CheckEscalations();

            //Timer konfigurieren
            _timer = new System.Timers.Timer(_timerIntervall);
            // System.Timers.Timer raises Elapsed on a thread-pool thread and repeats by default,
            // so each callback may overlap a previous one.
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);

            _timer.Start();
        }

        /// <summary>
        /// One row of the SYS_DMS_JOBS query, kept in memory so the reader can be closed before the
        /// per-workflow commands run on the same connection.
        /// </summary>
        private class WFData
        {
            public int MandNr { get; set; }
            public int Kanzlei { get; set; }
            public int BetriebNr { get; set; }
            public common_cs.JobStatus Status { get; set; }
            public string ID { get; set; }
            public string WFID { get; set; }
            public DateTime Erstellt { get; set; }
            /// <summary>
            /// False when the column is DBNull or not parseable; true only when its text parses to
            /// exactly 1.
            /// </summary>
            public bool ISPOSTBACKWF { set; get; }
        }

        /// <summary>
        /// Context for one failure, passed to GetErrorMessage; the constructor guarantees a
        /// non-null Escalations list unless a caller replaces it.
        /// </summary>
        private class ProblemData
        {

            public ProblemData()
            {
                Escalations = new List<Types.Escalation.EscalationAction>();
            }

            public WFData WfData { get; set; }
            public Types.Escalation.EscalationlevelData LevelData { get; set; }
            public List<Types.Escalation.EscalationAction> Escalations { get; set; }
        }


        /// <summary>
        /// Skips the tick entirely when another timer pass still holds the lock, instead of queuing
        /// behind it.
        /// </summary>
        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // TryEnter with no timeout returns false at once if the lock is held.
            if (!Monitor.TryEnter(_passLock))
                return;
            try
            {
                CheckEscalations();
            }
            finally
            {
                Monitor.Exit(_passLock);
            }
        }

        /// <summary>
        /// Only stops the timer; a pass already running is not interrupted here.
        /// </summary>
        public void StopServer()
        {
            if (_timer != null)
                _timer.Stop();
        }

        /// <summary>
        /// One escalation pass over all approve-server jobs; errors are caught inside, so callers
        /// never see an exception and Processing is always reset.
        /// </summary>
        public void CheckEscalations()
        {
            // OnStop reads this flag to decide whether to wait for the event handle.
            Processing = true;

            System.Data.Odbc.OdbcConnection conn = null;

            try
            {
                // A context that failed before is rebuilt on each pass, so a transient start-up
                // failure can recover on a later timer tick.
                if (_baseSystemContext.Error != null)
                {
                    _baseSystemContext = new CBaseSystemContext();
                }

                conn = new System.Data.Odbc.OdbcConnection(_baseSystemContext.ConContext.UnidesConnectionString);

                //DSN
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    string eMsg = ex.Message;
                    // Prefers the inner exception's text when it has one, since that usually
                    // carries the driver's message; the wrapped exception reaches the outer catch
                    // and the event log.
                    if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
                        eMsg = ex.InnerException.Message;

                    throw new Exception(string.Format("Problem beim öffnen der Datenbankverbindung : DSN = {0}\n\nDetails : {1}", _baseSystemContext.ConContext.UnidesDSN, eMsg));
                }

                //Alles in Bearbeitung befindlichen Aufträge untersuchen
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("", conn);
                // ODBC uses positional ? markers, so the parameter name passed below is ignored
                // and only its position counts.
                cmd.CommandText = "select ID, MANDNR, KANZLEI, BETRIEBNR, STATUS, WF_ID, ERSTELLT,ISPOSTBACKWF  from SYS_DMS_JOBS where SERVERTYP=?";
                // Restricts the pass to jobs whose SERVERTYP equals the approve-server value of
                // WCFServerType.
                cmd.Parameters.AddWithValue("", (int)UAManagement.Server.WCFServerType.WCFApproveServer);


                System.Data.Odbc.OdbcDataReader datarecord = null;
                var wfList = new List<WFData>();

                try
                {
                    // The casts that follow throw if a column is DBNull or of a different type;
                    // any such row aborts the whole read through the catch below.
                    datarecord = cmd.ExecuteReader();
                    while (datarecord.Read())
                    {
                        WFData wfData = new WFData()
                        {
                            ID = datarecord["ID"].ToString(),
                            MandNr = (int)datarecord["MANDNR"],
                            Kanzlei = (int)datarecord["KANZLEI"],
                            BetriebNr = (int)datarecord["BETRIEBNR"],
                            Status = (common_cs.JobStatus)datarecord["STATUS"],
                            WFID = datarecord["WF_ID"].ToString(),
                            Erstellt = (DateTime)datarecord["ERSTELLT"]
                        };
                        // Example: DBNull gives false, "1" gives true, "0" or "abc" give false
                        // because TryParse leaves ispb at 0.
                        if (datarecord["ISPOSTBACKWF"] == DBNull.Value)
                            wfData.ISPOSTBACKWF = false;
                        else
                        {
                            int ispb;
                            int.TryParse(datarecord["ISPOSTBACKWF"].ToString(), out ispb);
                            wfData.ISPOSTBACKWF = (ispb == 1 ? true : false);
                        }

                        wfList.Add(wfData);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("Laufende Workflows konnten nicht abgefragt werden : DSN = {0}", _baseSystemContext.ConContext.UnidesDSN));
                }
                finally
                {
                    // The reader is closed before GetDBTime and the escalation commands reuse the
                    // same connection.
                    if (datarecord != null)
                        if (!datarecord.IsClosed)
                            datarecord.Close();
                }

                //Timestamp von der DB holen
                DateTime? dbTime = null;
                try
                {
                    // The database server's clock is used instead of the local clock, so due times
                    // are measured on the same clock as the stored creation times.
                    dbTime = UAManagement.Helpers.CDbFunctions.GetDBTime(_baseSystemContext.ConContext.DbType, conn);
                }
                catch (Exception ex)
                {
                    ToEventLog(new Exception("Datenbank-Server Zeit konnte nicht abgefragt werden."), EventLogEntryType.Error);
                    return;
                }
                // Returning here still runs the finally block, which signals a waiting stop,
                // closes the connection and clears Processing.
                if (!dbTime.HasValue)
                {
                    ToEventLog(new Exception("Datenbank-Server Zeit ist nicht gesetzt."), EventLogEntryType.Error);
                    return;
                }

                // One collection instance is reused, with Load called again for every workflow ID.
                Types.Escalation.EscalationLevelCollection escaInfo = new Types.Escalation.EscalationLevelCollection();

                foreach (var wf in wfList)
                {
                    // Checked before each workflow, so a stop request ends the pass after the
                    // current workflow.
                    if (WantStop)
                        break;

                    try
                    {
                        // A failed load with no error object is skipped silently; one with an
                        // error is logged and the workflow is skipped.
                        var ret = escaInfo.Load(wf.WFID, conn);

                        if (!ret.Result && ret.Error != null)
                        {
                            ToEventLog(new Exception(ret.Error.ErrorMsg), EventLogEntryType.Error);
                        }
                        if (ret.Result)
                        {
                            foreach (var level in escaInfo.Escalationlevels)
                            {
                                // GetExecutableEscalations receives the job ID, its creation time
                                // and the database time, and yields the escalations due for this
                                // level.
                                foreach (Types.Escalation.EscalationAction escalation in level.GetExecutableEscalations(wf.ID, wf.Erstellt, (DateTime)dbTime, conn))
                                {
                                    try
                                    {
                                        // Returning from inside the loops still runs the outer
                                        // finally, so the event handle is set for OnStop.
                                        if (WantStop)
                                            return;

                                        // A postback workflow skips an escalation that does not
                                        // include postback workflows, but it is still marked
                                        // executed and a history entry records the suppression.
                                        if (wf.ISPOSTBACKWF && !escalation.IncludePostBackWorkflows)
                                        {
                                            var msg = string.Format("Eskalation {0} ist eingetreten wurde wegen der Rückstellung unterdrückt.",
                                                escalation.Description);
                                            level.SetAsExecuted(escalation, wf.ID, wf.WFID, false, conn);
                                            Types.CWFDataHelper.WriteDmsHistoryEntry(wf.ID, msg, Dralalio.ApproveService.WFHistoryEntryType.System, conn);
                                            continue;
                                        }


                                        // A false result is turned into an exception so success
                                        // and failure share one place where the escalation is
                                        // marked.
                                        ret = escalation.Execute(wf.ID, conn);
                                        if (ret.Result)
                                            level.SetAsExecuted(escalation, wf.ID, wf.WFID, false, conn);
                                        else
                                            throw new Exception();
                                    }
                                    catch (Exception ex)
                                    {
                                        //Problem bei der Ausführung aufzeichnen
                                        ProblemData failedItem = new ProblemData();
                                        // The failure record carries the workflow, this single
                                        // escalation and the level data, so the message names
                                        // exactly what failed.
                                        failedItem.WfData = wf;
                                        failedItem.Escalations.Add(escalation);
                                        failedItem.LevelData = level.Data;

                                        LogError(wf.ID, failedItem);
                                        // Marked with the fourth argument true on failure, in
                                        // contrast to false on success and on suppression.
                                        level.SetAsExecuted(escalation, wf.ID, wf.WFID, true, conn);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        //Problem bei der Ausführung aufzeichnen
                        ProblemData failedItem = new ProblemData();
                        failedItem.WfData = wf;
                        // Failures outside a single escalation, such as loading levels, have no
                        // level or escalation, so GetErrorMessage prints only the workflow fields.
                        failedItem.Escalations = null;
                        failedItem.LevelData = null;

                        LogError(wf.ID, failedItem);
                        // One failed workflow does not stop the pass; the loop continues with the
                        // next one.
                        continue;
                    }
                }

            }
            catch (Exception ex)
            {
                ToEventLog(ex, EventLogEntryType.Error);
            }
            finally
            {
                // Set only on a stop request, matching OnStop, which waits only after setting
                // WantStop.
                if (WantStop)
                    _waithandler.Set();

                if (conn != null)
                    if (conn.State == System.Data.ConnectionState.Open)
                        conn.Close();

                Processing = false;
            }

        }

        /// <summary>
        /// Builds the message first, then tries the event log; if that throws, the same text goes
        /// to the file logger instead.
        /// </summary>
        private void LogError(string sInstanceId, ProblemData failedItem)
        {
            var sErrorMessage = GetErrorMessage(sInstanceId, failedItem);
            try
            {
                ToEventLog(new Exception(sErrorMessage), EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                // Reached when ToEventLog rethrows, for example when the event source cannot be
                // created.
                ToLog(sErrorMessage);
            }
        }

        private void ToLog(string sErrorMessage)
        {
            UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrorMessage);
        }

        /// <summary>
        /// Builds a multi-line German text; with a null failedItem only the header and instance ID
        /// appear, and level and escalation blocks appear only when their data is non-null.
        /// </summary>
        private string GetErrorMessage(string sInstanceId, ProblemData failedItem)
        {
            var msg = "\nFehler bei der Ausführung :";

            msg += string.Format("\n\nInstanzId : {0}", sInstanceId);
            
            // WfData is dereferenced without a check, so any ProblemData passed here must have
            // WfData set.
            if (failedItem != null)
            {
                msg += string.Format("\nWorkflow Erstellungsdatum : {0}", failedItem.WfData.Erstellt);
                msg += string.Format("\nWorkflowId : {0}", failedItem.WfData.WFID);

                var status = GetJobStatus(failedItem.WfData.Status);
                msg += string.Format("\nStatus des Workflows : {0}", status);

                msg += string.Format("\nMandantennummer : {0}", failedItem.WfData.MandNr);
                msg += string.Format("\nKanzlei : {0}", failedItem.WfData.Kanzlei);
                msg += string.Format("\nBetriebnummer : {0}", failedItem.WfData.BetriebNr);

                if (failedItem.LevelData != null)
                {
                    msg += string.Format("\nEskalationsstufe : {0}", failedItem.LevelData.ESCALATIONLEVEL);
                    msg += string.Format("\nBeschreibung : {0}", failedItem.LevelData.DESCRIPTION);
                    // ESCALATIONTICKS is turned into readable text by the converter; an empty
                    // result leaves the period line out.
                    var eintritt = (new Types.Escalation.EscalationElapsedTimeConverter()).Convert(failedItem.LevelData.ESCALATIONTICKS, typeof(Int64), null, null).ToString();
                    if (!string.IsNullOrEmpty(eintritt))
                        msg += string.Format("\nEintrittszeitraum : {0} ", eintritt);
                }

                if (failedItem.Escalations != null)
                {
                    foreach (Types.Escalation.EscalationAction action in failedItem.Escalations)
                    {
                        msg += string.Format("\nEskalations-Beschreibung : {0}", action.Description);
                        // Falls back to the enum's own name when the converter returns an empty
                        // string.
                        var eType = new Types.Escalation.EscalationTypeConverter().Convert(action.EscalationType, typeof(Types.Escalation.EscalationTypes), null, null).ToString();
                        if (!string.IsNullOrEmpty(eType))
                            msg += string.Format("\nEskalationstyp : {0}", eType);
                        else
                            msg += string.Format("\nEskalationstyp : {0}", action.EscalationType.ToString());

                        if (action.Error != null)
                            msg += string.Format("\nFehler der Eskalation : {0}", action.Error.ErrorMsg);
                    }
                }
            }

            return msg;
        }


        /// <summary>
        /// Maps job states to German display text; any value without a case returns an empty
        /// string.
        /// </summary>
        private string GetJobStatus(common_cs.JobStatus jobStatus)
        {
            string retValue = string.Empty;

            switch (jobStatus)
            {
                case common_cs.JobStatus.InProgess:
                    retValue = "Wird Ausgeführt";
                    break;
                case common_cs.JobStatus.Finished:
                    retValue = "Fertiggestellt";
                    break;
                case common_cs.JobStatus.ReInitialize:
                    retValue = "Reinitialisiert";
                    break;
                case common_cs.JobStatus.Idle:
                    retValue = "Wartend";
                    break;
                case common_cs.JobStatus.Interupted:
                    retValue = "Abgebrochen";
                    break;
                case common_cs.JobStatus.Error:
                    retValue = "Fehler";
                    break;
            }
            return retValue;
        }

        //Eventlog
        private void ToEventLog(Exception e, EventLogEntryType type)
        {
            // Source name under which entries appear; it is created in the Application log the
            // first time it is missing.
            string source = "TORDALIO EskalationsServer";

            try
            {
                // SourceExists and CreateEventSource can throw without sufficient rights; such an
                // exception is rethrown to the caller.
                if (!EventLog.SourceExists(source))
                {
                    EventLog.CreateEventSource(source, "Application");
                }

                EventLog myLog = new EventLog();
                myLog.Source = source;

                string msg = string.Format("Exception : {0}\n: {1}Inner \n\nStack: {2}", e.Message, e.InnerException, e.StackTrace);

                myLog.WriteEntry(msg, type);

            }
            catch (Exception ex)
            {
                // Rethrown so LogError can fall back to the file logger; StartServer and
                // CheckEscalations do not catch it at their call sites.
                throw;
            }
        }

        #region IUniarchModulVersion Members

        /// <summary>
        /// Reads the version text through the helper for the located ini path and parses it with
        /// the Version constructor, which throws on a malformed string.
        /// </summary>
        public Version GetVersion()
        {
            string s = UAManagement.Helpers.CHelpFunctions.GetUnidesIniPath();

            return new Version(UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("VER", "ESC_SRV", "0.0.0.0", s));
        }

        #endregion
    }//Klasse
}
