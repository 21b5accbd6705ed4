// Added for the build: the part of the job server's service class ServiceUA that the snapshot
// lacks — its state (configuration, system context, job store, workflow runtime, the running /
// critical / page bookkeeping the workflow events keep, the OCR slot semaphore, the start queues,
// the alive ping) and the helpers the other parts call (logging, error report, workflow instance
// creation and start, folder clean-up, SS500 page import). Written from those callers
// (ServiceUA.cs, ServiceUA.DoJobAndShutdown.cs, ServiceUA.AddJobAndFilePool.cs, ServiceUALib.cs, Class1.cs). Under Mono the WF3
// runtime is the stand-in of stubs/System.Workflow.* (README).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Workflow.Runtime;
using common_cs;
using common_cs.WFJobManagment;
using Dralalio.Context;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.Server;

namespace UAServiceLib
{
    /// <summary>
    /// One service object serves all calls (the host's singleton constructor), since the running
    /// workflows, the OCR slots and the queues are shared; calls run side by side and lock where
    /// they touch that state.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class ServiceUA
    {
        private const string EventLogSource = "TORDALIO JobServer";

        /// <summary>State of one workflow instance the server has taken on.</summary>
        private class RunningWorkflow
        {
            /// <summary>False for workflows with OCR/analysis/PDF/archive steps: they need an OCR slot.</summary>
            public bool CanStart;
            /// <summary>True once the instance has been started (it may wait for a slot before).</summary>
            public bool IsRunning;
        }

        private readonly JobServerConfigManager serverConfig;
        private readonly CSystemContext _SystemContext;
        private readonly DBJobStoreBase _jobStore;
        private readonly WorkflowRuntime wfr;

        private readonly object _jobCreatorLock = new object();
        private readonly object SemaLock = new object();
        private readonly int _maximumParalellOCR;
        private readonly Semaphore _semaphore;

        private readonly Dictionary<string, RunningWorkflow> _dicRunningWorkflows = new Dictionary<string, RunningWorkflow>();
        private readonly Dictionary<string, RunningWorkflow> _dicCriticalRunningWorkflows = new Dictionary<string, RunningWorkflow>();
        private readonly Dictionary<string, int> _dicTotalPages = new Dictionary<string, int>();

        private readonly Queue<WorkflowInstance> _jobQueue = new Queue<WorkflowInstance>();
        /// <summary>Workflows that need an OCR slot start one after the other from here.</summary>
        private readonly SequenceProcessQuee<System.Action> _criticalJobProcessQueue = new SequenceProcessQuee<System.Action>();

        private readonly System.Timers.Timer _aliveTimer;
        private volatile bool bPrepareShutDown = false;

        /// <summary>Pool directory of files sent with UADataInPool.</summary>
        private readonly string strDirPoolName;
        private WF_MODUL wfModul;

        public ServiceUA()
        {
            serverConfig = new JobServerConfigManager();
            _SystemContext = new CSystemContext(false);
            _jobStore = new DBJobStore(_SystemContext);
            strDirPoolName = CHelpers.CleanPath(serverConfig.Data.PoolDir);

            _maximumParalellOCR = Math.Max(1, serverConfig.Data.OCR_PARALLEL != null ? serverConfig.Data.OCR_PARALLEL.Parallel : 1);
            _semaphore = new Semaphore(_maximumParalellOCR, _maximumParalellOCR);

            _criticalJobProcessQueue.AllowDuplicateJobs = true;
            _criticalJobProcessQueue.ProcessingJob += (sender, e) => e.Job();

            wfr = WorkflowFactory.GetWorkFlowRuntime(string.Empty, string.Empty, false, false);
            wfr.WorkflowCreated += wfr_WorkflowCreated;
            wfr.WorkflowStarted += wfr_WorkflowStarted;
            wfr.WorkflowIdled += wfr_WorkflowIdled;
            wfr.WorkflowCompleted += wfr_WorkflowCompleted;
            wfr.WorkflowTerminated += wfr_WorkflowTerminated;
            wfr.WorkflowAborted += wfr_WorkflowAborted;
            wfr.WorkflowSuspended += wfr_WorkflowSuspended;
            wfr.WorkflowResumed += wfr_WorkflowResumed;
            wfr.WorkflowPersisted += wfr_WorkflowPersisted;
            wfr.WorkflowUnloaded += wfr_WorkflowUnloaded;
            wfr.WorkflowLoaded += wfr_WorkflowLoaded;
            wfr.Stopped += wfr_Stopped;

            // The clients take a job server as down when its LAST_RESPONSE is older than ten
            // minutes; PrepareShutDown stops the ping and resets the entry. The first ping goes
            // at once, so that a restarted server is found before the first minute is over.
            _aliveTimer = new System.Timers.Timer(60000);
            _aliveTimer.Elapsed += (sender, e) => SendAlive();
            _aliveTimer.Start();
            SendAlive();
        }

        private void SendAlive()
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    DateTime? dbTime = CDbFunctions.GetDBTime(_SystemContext.Data.DBContext.DbType, con);
                    if (dbTime.HasValue)
                        Server.SetLastResponse(serverConfig.Data.EndPoint.ServerId, dbTime.Value, con);
                }
            }
            catch (Exception ex)
            {
                LogServiceLog("Fehler beim Melden der Erreichbarkeit : " + ex.Message, LogEntryType.Warning);
            }
        }

        #region logging

        private void LogServiceLog(string sMessage, LogEntryType type)
        {
            Console.WriteLine(sMessage);
            LogPool.Get(ProductName.JobServer).WriteLogEntry(type, sMessage);
        }

        /// <summary>Critical errors go to the Windows event log (and to the job server log if that fails).</summary>
        private void ReportCriticalError(string sError)
        {
            try
            {
                CHelpers.ToEventLog(EventLogSource, new Exception(sError), EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.Error, $"Fehler beim Report des Fehlers {sError} in den Eventlog. \nDetails : {ex}");
            }
        }

        private void WriteDebugToConsole(string sText, ConsoleColor color)
        {
            Console.ForegroundColor = color;
            Console.WriteLine(sText);
            Console.ForegroundColor = ConsoleColor.Gray;
        }

        /// <summary>Writes each incoming job to the job server log when LOG_JOBSERVER_VERBOSE is set.</summary>
        private void LogIncomingJobs(JobData jobby)
        {
            if (!_SystemContext.Data.LOG_JOBSERVER_VERBOSE)
                return;
            LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.INFO,
                string.Format("Eingehender Job : {0}\n\tMappenId : {1}\n\tAbsender : {2}\n\tAdressat : {3}\n\tMandant : {4}\n\tKanzlei : {5}\n\tBetriebNr : {6}\n\tModul : {7}",
                    jobby.StrNextWorkFlow, jobby.StrFolderGuid, jobby.StrAbsender, jobby.Adressat != null ? jobby.Adressat.Name : "",
                    jobby.StrMandant, jobby.Kanzlei, jobby.BetriebNr, jobby.WFModul));
        }

        #endregion

        #region workflow instances

        /// <summary>
        /// Creates the instance of the workflow type with the job data (a given instance id is
        /// kept) and enters the job into the job store under the instance id.
        /// </summary>
        private WorkflowInstance CreateWorkflowInstance(string sInstanceId, Dictionary<string, object> dic, JobData jobby, Type WFType)
        {
            WorkflowInstance instance = string.IsNullOrEmpty(sInstanceId)
                ? wfr.CreateWorkflow(WFType, dic)
                : wfr.CreateWorkflow(WFType, dic, new Guid(sInstanceId));
            jobby.InstanceID = instance.InstanceId.ToString("D");
            AddJob(jobby, jobby.InstanceID);
            return instance;
        }

        /// <summary>Workflows that need no OCR slot start at once on a pool thread.</summary>
        private void Add2NoneCriticalQueue(System.Action job)
        {
            ThreadPool.QueueUserWorkItem(state => job());
        }

        /// <summary>
        /// Registers the instance with its page count, takes an OCR slot when the workflow needs
        /// one (FinishJob gives it back: critical or not directly startable), stores the origin
        /// files of critical workflows first and starts the instance.
        /// </summary>
        private void StartJobInstance(WorkflowInstance instance, Dictionary<string, object> dic, JobData jobby, Type WFType, bool bCanStart)
        {
            string sId = instance.InstanceId.ToString("D");
            bool bCritical = IsCriticalWorkflow(WFType);
            RunningWorkflow entry = new RunningWorkflow { CanStart = bCanStart };
            lock (SemaLock)
            {
                _dicRunningWorkflows[sId] = entry;
                _dicTotalPages[sId] = GetFolderPageCount(jobby.StrFolderGuid);
                if (bCritical)
                    _dicCriticalRunningWorkflows[sId] = entry;
            }

            try
            {
                if (bCritical || !bCanStart)
                    _semaphore.WaitOne();

                if (bCritical)
                {
                    Exception exc = ProcessOriginResult(jobby.StrFolderGuid, StoreOrigin(jobby.StrFolderGuid, jobby.WFModul, bCritical));
                    if (exc != null)
                    {
                        ReportCriticalError(exc.Message);
                        instance.Terminate(exc.Message);
                        return;
                    }
                }

                entry.IsRunning = true;
                instance.Start();
            }
            catch (Exception ex)
            {
                ReportCriticalError(String.Format("Job : {0} konnte nicht gestartet werden.\nDetails : {1}", jobby.StrNextWorkFlow, ex.Message));
                _jobStore.UpdateJobStatus(sId, JobStatus.Error);
                FinishJob(sId, "StartJobInstance : ");
            }
        }

        private int GetFolderPageCount(string sFolderId)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) FROM SYS_DMS_PAGES INNER JOIN SYS_DMS_HEFT ON SYS_DMS_PAGES.HEFT_ID = SYS_DMS_HEFT.ID WHERE SYS_DMS_HEFT.MAPPEN_ID = ?", con);
                    cmd.Parameters.AddWithValue("", sFolderId ?? string.Empty);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion

        #region folders

        /// <summary>Removes the folder a failed SS500/JobCharger job was built in.</summary>
        private void DeleteFolderFromDB(JobData jobby)
        {
            try
            {
                UniarchModul modul = (WF_MODUL)jobby.WFModul == WF_MODUL.Rechungswesen ? UniarchModul.Rechnungswesen : UniarchModul.NutzerDokumente;
                BoolResult res = Delete(jobby.StrFolderGuid, modul);
                if (res.Error != null)
                    LogServiceLog(string.Format("Mappe {0} konnte nicht entfernt werden : {1}", jobby.StrFolderGuid, res.Error.ErrorMsg), LogEntryType.Error);
            }
            catch (Exception ex)
            {
                LogServiceLog(string.Format("Mappe {0} konnte nicht entfernt werden : {1}", jobby.StrFolderGuid, ex), LogEntryType.Error);
            }
        }

        /// <summary>Adds a page at nPos to the document and stores the scanned image as its original.</summary>
        private void AddPage(string sDocId, string sImageFile, int nPos, string sPath, JobData jobby)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Dralalio.UACommonUD.CPage page = Dralalio.UACommonUD.CPage.AddNew(_SystemContext.Data.GetBaseSystemContext(), sDocId, nPos, con);
                page.AddFileItem(new FileInfo(sImageFile), DOK_ART.ORIGINAL, jobby.StrAbsender, con);
            }
        }

        #endregion
    }
}
