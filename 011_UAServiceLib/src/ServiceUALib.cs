/*
 * Reports job-server load, synchronizes workflow definitions and reacts to workflow runtime events
 * for a class that is split across several files. The completion, termination and abort handlers
 * write the final job status to _jobStore. They then remove the instance from the shared
 * dictionaries _dicRunningWorkflows, _dicTotalPages and _dicCriticalRunningWorkflows while holding
 * SemaLock, and release _semaphore slots in the cases that call for it. GetBalancing reads those
 * same dictionaries to report how busy the server is. The remaining helpers turn job rows into
 * JobData, recreate workflows for jobs still in progress, and create folder and document rows over
 * ODBC with positional parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;
using common_cs;
using common_cs.WFJobManagment;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Helpers;
using UAManagement.Jobs;
using UAManagement.Logging;
using UAService.Properties;
using UAServiceDS;
using UAServiceLib.Extensions;
using System.Data;
using System.Data.Odbc;
using Dralalio;
using Dralalio.Context;
using Dralalio.Database;
using Dralalio.System_Settings;
using WorkflowHelper.WorkflowTracking;
using UAManagement.Import;
using UAManagement.Import.Enum;
using System.ServiceModel.Description;
using System.Workflow.Activities;
using System.ServiceModel.Channels;
using WorkflowHelper.WorkflowTracking.WorkflowTrackingRecords;
using System.Collections.Concurrent;
using System.Workflow.ComponentModel;

namespace UAServiceLib
{
    /// <summary>
    /// Der BririvanAppHost führt den Dralalio_WF1 aus und übergibt ihm dazu die nötigen Nutzdaten des Jobs
    /// Wird der OCR-OutOfBound eingerichtet kann der Host den Workflow nachstarten, nachdem Daten zurück kommen
    /// </summary>
    public partial class ServiceUA : IServiceUA
    {
        #region IServiceUA Member

        /// <summary>
        /// Jobs counts every entry in _dicRunningWorkflows, whether or not it is marked as running,
        /// and Pages is the sum of all values in _dicTotalPages. For example, two tracked workflows
        /// with 3 and 5 pages give Jobs 2 and Pages 8, which are also printed as an aligned
        /// two-line console table.
        /// </summary>
        public LoadBalancing GetBalancing()
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            LoadBalancing lb = new LoadBalancing();
            lb.Jobs = _dicRunningWorkflows.Count;
            var pages = 0;
            foreach (var page in _dicTotalPages)
            {
                pages += page.Value;
            }
            lb.Pages = pages;
            Console.Write("{0,-30}", "Jobs");
            Console.WriteLine("{0, 5}", lb.Jobs);
            Console.Write("{0,-30}", "Pages");
            Console.WriteLine("{0,5}", lb.Pages);
            return lb;
        }

        /// <summary>
        /// Returns true only when Synchronize completes. Any exception, whether an access error or
        /// something else, goes to ReportCriticalError, prints "Failed" and yields false.
        /// </summary>
        private bool SyncWorkflows()
        {
            PrintInfo(new System.Diagnostics.StackTrace(), "");
            //
            // Synchronisiere Workflow
            //

            SyncWorkflows syncWF = new SyncWorkflows();
            // Each StatusInfo event raised during synchronization is echoed by sync_StatusInfo as
            // one tab-indented console line.
            syncWF.StatusInfo += new EventHandler<StatusInfoEventArgs>(sync_StatusInfo);

            try
            {
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.WriteLine("{0, -30}", "Synchronisiere Workflows");
                // The job pool provider is built from the current system context and the target
                // directory comes from serverConfig, so both must be loaded before this runs.
                var pp = CHelpers.CreateJobPoolProvider(this._SystemContext);
                syncWF.Synchronize(pp, serverConfig.Data.WorkflowDirectory);
            }
            catch (UnauthorizedAccessException e1)
            {
                ReportCriticalError(e1.Message);
                Console.WriteLine("{0, 5}", "Failed");
                // Service wird aktuell nicht gestartet wenn ein Schreibzugriff verweigert wird.
                return false;
            }
            catch (Exception e2)
            {
                ReportCriticalError(e2.Message);
                Console.WriteLine("{0, 5}", "Failed");
                return false;
            }
            finally
            {
                // Restores the console colour on both the success and the failure path, after any
                // "Failed" line has been written in yellow.
                Console.ForegroundColor = ConsoleColor.Gray;
            }

            return true;
        }



        private void sync_StatusInfo(object sender, StatusInfoEventArgs e)
        {
            Console.WriteLine("\tWorkflow : {0}", e.Info);
        }

        /// <summary>
        /// Reads the version through GetValueFromBririvanIni from the ini file located by
        /// GetBririvanIniPath, passing "VER", "JOB_SRV" and "0.0.0". Unlike GetInternalVersion, the
        /// result depends on the installed ini file rather than on a value built into the server.
        /// </summary>
        public string GetVersion()
        {
            PrintInfo(new System.Diagnostics.StackTrace(), "GetVersion");
            String bririvanInit = CHelpFunctions.GetBririvanIniPath();
            return CHelpFunctions.GetValueFromBririvanIni("VER", "JOB_SRV", "0.0.0", bririvanInit);
        }

        public Version GetInternalVersion()
        {
            return InternalServerVersions.JobServerVersion;
        }

        #endregion

        #region Workflow_Events

        // OnWorkflowStarted

        /// <summary>
        /// Occurs when a workflow instance is started. Do not make synchronous calls in this class. Doing so could lead to deadlock conditions.
        /// </summary>
        private void wfr_WorkflowStarted(object sender, WorkflowEventArgs e)
        {
            // The job is looked up among this server's pending jobs in the job store, whose
            // WFInstanceID is the job ID, the instance ID in the "D" format.
            string sInstanceID = e.WorkflowInstance.InstanceId.ToString("D");
            // Both queries write the same out variable, so res ends up holding the result of the
            // second one. Only the first matching row supplies the sender, addressee and addressee
            // type for the log.
            JobStoreResult res;
            JobDB.JobsRow[] r1 = _jobStore.GetUncompletedJobs(serverConfig.Data.EndPoint.ServerId, out res)
                .Concat(_jobStore.GetJobsWithTimeLine(serverConfig.Data.EndPoint.ServerId, out res))
                .Where(j => j.WFInstanceID == sInstanceID).ToArray();

            // When no uncompleted or timeline job matches the instance, no start log entry is
            // written.
            if (r1.Length > 0)
            {
                String strUADB = _SystemContext.Data.DBContext.ConnStrUADMS;
                CWorkflowInstanceExtension.AddLog(e.WorkflowInstance, DateTime.Now, r1[0].Absender, r1[0].Adressat, r1[0].AdressatArt, strUADB);
            }
        }


        /// <summary>
        /// Sets the status to Interupted before taking SemaLock, then clears the instance's
        /// tracking entries. For an instance tracked as running, slots go back to _semaphore: the
        /// gap to _maximumParalellOCR is released at once when fewer workflows are running, and
        /// otherwise one slot is released. An untracked instance only loses its critical and page
        /// entries and is reported as "Non OCR".
        /// </summary>
        private void wfr_WorkflowAborted(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine(e.WorkflowInstance.InstanceId + " Workflow Aborted");
            string strInstanceID = e.WorkflowInstance.InstanceId.ToString("D");
            _jobStore.UpdateJobStatus(strInstanceID, JobStatus.Interupted);
            try
            {
                lock (SemaLock)
                {
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    if (_dicRunningWorkflows.ContainsKey(strInstanceID))
                    {
                        _dicRunningWorkflows.Remove(strInstanceID);
                        if (_dicTotalPages.ContainsKey(strInstanceID))
                        {
                            _dicTotalPages.Remove(strInstanceID);
                        }
                        try
                        {
                            int iRet = 0;
                            // Counted after the aborted instance has been removed, so it is not
                            // part of this number.
                            var arun = _dicRunningWorkflows.Where(c => c.Value.IsRunning == true);
                            if (arun != null)
                            {
                                Console.WriteLine("Running Workflows :  {0}", arun.Count());
                            }
                            if (arun != null && arun.Count() < _maximumParalellOCR)
                            {
                                // Example: with _maximumParalellOCR at 4 and one workflow still
                                // marked running, iSpareValues is 3 and three slots are released
                                // in a single call.
                                int iSpareValues = _maximumParalellOCR - arun.Count();
                                iRet = _semaphore.Release(iSpareValues);
                            }
                            else
                            {
                                iRet = _semaphore.Release();
                            }

                            Console.WriteLine("Anzahl freie Plätze {0} ", iRet + 1);

                            if (_dicCriticalRunningWorkflows.ContainsKey(strInstanceID))
                            {
                                _dicCriticalRunningWorkflows.Remove(strInstanceID);
                            }
                        }
                        catch (Exception ex)
                        {
                            // If Release throws, the critical-entry removal above is skipped and
                            // only this log entry is written.
                            LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.Error, "Release : " + ex.ToString());
                        }
                        finally
                        {
                            Console.ForegroundColor = ConsoleColor.Gray;
                        }
                    }
                    else
                    {
                        if (_dicCriticalRunningWorkflows.ContainsKey(strInstanceID))
                        {
                            _dicCriticalRunningWorkflows.Remove(strInstanceID);
                        }
                        if (_dicTotalPages.ContainsKey(strInstanceID))
                        {
                            _dicTotalPages.Remove(strInstanceID);
                        }
                        Console.WriteLine("Non OCR");
                        Console.ForegroundColor = ConsoleColor.Gray;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.Error, "Exception wfr_WorkflowTerminated : " + ex.ToString());
            }

        }

        // OnWorkflowSuspended
        private void wfr_WorkflowSuspended(object sender, WorkflowSuspendedEventArgs e)
        {
            Console.WriteLine(e.WorkflowInstance.InstanceId + " Workflow Suspended");
        }

        private void wfr_WorkflowResumed(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine(e.WorkflowInstance.InstanceId + " Workflow Resumed");
        }

        private void wfr_WorkflowUnloaded(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine(e.WorkflowInstance.InstanceId + " Workflow Unloaded");
        }

        private void wfr_WorkflowPersisted(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine(e.WorkflowInstance.InstanceId + " Workflow Persisted");
        }

        /// <summary>
        /// Occurs when a workflow instance is created. Do not make synchronous calls in this class. Doing so could lead to deadlock conditions.
        /// </summary>
        private void wfr_WorkflowCreated(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine(e.WorkflowInstance.InstanceId + " Workflow Created");
        }

        /// <summary>
        /// Occurs when a workflow instance is loaded. This does not indicate that it is loaded when the resume method has been called. Do not make synchronous calls in this class. Doing so could lead to deadlock conditions.
        /// </summary>
        private void wfr_WorkflowLoaded(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine(e.WorkflowInstance.InstanceId + " Workflow Loaded");
        }


        /// <summary>
        /// Runs the invalid-file check, then sets a status from the exception type, each in its own
        /// try so that a failure in one does not stop the other. FinishJob runs in finally in every
        /// case, so the instance's tracking entries are cleared even when the database calls fail.
        /// </summary>
        private void wfr_WorkflowTerminated(object sender, WorkflowTerminatedEventArgs e)
        {
            Console.WriteLine("WorkFlowTerminated :" + String.Format("reason: '{0}'.", e.Exception.Message));
            string strInstanceID = e.WorkflowInstance.InstanceId.ToString("D");

            try
            {
                CheckJobForIllegalFilesAndTagInfoJobRow(strInstanceID);
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobServerWorkflow).WriteLogEntry(LogEntryType.Warning,
                    $"Fehler bei der Überprüfung auf nicht kompatible Dateiendungen.\nDetails:{ex.ToString()}");
            }

            try
            {
                // Fehler und Abbruch können immer auftreten, egal von welchem Typ der Job ist.
                // Der Task wird ja from Null Job gestartet und Lebt von da aus weiter.
                // Wenn Dokumente als Stack kommen, müssen sie im Workflow aufgesplittet werden zu den Stacks.
                // Dann sind die Task bereits vorhanden und können aus dem Nulljob heraus gestartet werden.
                // Also muss der Status dann dementsprechend verändert werden.
                if (e.Exception is common_cs.TORDALIO_Exceptions.TORDALIOJobCanceldException)
                {
                    // A canceled job counts as Aborted. A TORDALIO job exception maps to Error,
                    // and any other exception also maps to Aborted.
                    _jobStore.UpdateJobStatus(strInstanceID, JobStatus.Interupted);
                }
                else if (e.Exception is common_cs.TORDALIO_Exceptions.TORDALIOJobException)
                {
                    _jobStore.UpdateJobStatus(strInstanceID, JobStatus.Error);

                }
                else
                {
                    // Wenn die Exception  vom Task TaskOut abgefeuert wurde stehen wir bereits im Status 
                    // "Abgelegt in UniDocs"
                    _jobStore.UpdateJobStatus(strInstanceID, JobStatus.Interupted);
                }
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobServerWorkflow).WriteLogEntry(LogEntryType.Warning,
                    $"Fehler bei der Aktualisierung von dem Jobstatus.\nDetails:{ex.ToString()}");
            }
            finally
            {
                // The prefix labels errors from FinishJob's outer catch as coming from the
                // termination path.
                FinishJob(strInstanceID, "Exception wfr_WorkflowTerminated : ");
            }
        }

        /// <summary>
        /// Mirrors the termination handler. The invalid file check comes first, then the status is
        /// set to Completed, and FinishJob in finally always releases the tracking entries.
        /// </summary>
        private void wfr_WorkflowCompleted(object sender, WorkflowCompletedEventArgs e)
        {
            string strInstanceID = e.WorkflowInstance.InstanceId.ToString("D");

            try
            {
                CheckJobForIllegalFilesAndTagInfoJobRow(strInstanceID);
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobServerWorkflow).WriteLogEntry(LogEntryType.Warning, 
                    $"Fehler bei der Überprüfung auf nicht kompatible Dateiendungen.\nDetails:{ex.ToString()}");
            }

            try
            {
                // Completed is written whether or not invalid files were found; the check above
                // only changes the job's Info text.
                _jobStore.UpdateJobStatus(strInstanceID, JobStatus.Completed);
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobServerWorkflow).WriteLogEntry(LogEntryType.Warning, 
                    $"Fehler bei der Aktualisierung von dem Jobstatus.\nDetails:{ex.ToString()}");
            }
            finally
            {
                // The prefix labels errors from FinishJob's outer catch as coming from the
                // completion path.
                FinishJob(strInstanceID, "Exception wfr_WorkflowCompleted : ");
            }
        }

        /// <summary>
        /// Returns at once when the job store has no row for ID. Only jobs with WfModul 0 are
        /// checked. The query follows the job's folder to its documents, pages and doc entries and
        /// looks for a doc row with ART 0 whose extension is not 'tif'. The casts to DBJobStore
        /// throw for any other store type; callers catch that and log it as a warning.
        /// </summary>
        private void CheckJobForIllegalFilesAndTagInfoJobRow(string ID)
        {
            // Dateien mit ungültigen Dateindungen rausfiltern
            var tmpJobRow = ((DBJobStore)_jobStore).GetJobInfo(ID);
            bool invalidFilesExist = false;
            if (tmpJobRow == null)
            {
                return;
            }
            if (tmpJobRow.WfModul == 0) 
            {
                //Erstmal nur im Scanning aktiv.
                using (var connTmp = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                {
                    connTmp.Open();
                    OdbcCommand cmdTmp = new OdbcCommand("", connTmp);
                    cmdTmp.CommandText =
                        "select SYS_DMS_JOBS.ID, SYS_DMS_JOBS.WFMODUL, SYS_DMS_DOC.* from SYS_DMS_JOBS\r\n" +
                        "left join SYS_DMS_HEFT on SYS_DMS_HEFT.MAPPEN_ID = SYS_DMS_JOBS.FOLDERID\r\n" +
                        "left join SYS_DMS_PAGES on SYS_DMS_PAGES.HEFT_ID = SYS_DMS_HEFT.ID\r\n" +
                        "left join SYS_DMS_DOC on SYS_DMS_DOC.PAGE_ID = SYS_DMS_PAGES.SYS_ID\r\n" +
                        "where  SYS_DMS_JOBS.ID=? and SYS_DMS_DOC.ART = 0 and EXTENSION <> 'tif' and SYS_DMS_JOBS.WFMODUL=0";

                    // ODBC binds the single ? by position, so the empty parameter name has no
                    // effect.
                    cmdTmp.Parameters.AddWithValue("", ID);

                    using (var orTmp = cmdTmp.ExecuteReader())
                    {
                        // One row is enough to mark the job. The reader is disposed before
                        // UpdateJob reuses the same open connection.
                        if (orTmp.Read())
                        {
                            invalidFilesExist = true;
                        }
                    }
                    if (invalidFilesExist)
                    {
                        // Example: Info "Mandant 12" becomes "Ungültige Dateien Mandant 12". Every
                        // run that finds invalid files adds the prefix in front again.
                        tmpJobRow.Info = "Ungültige Dateien " + tmpJobRow.Info;

                        ((DBJobStore)_jobStore).UpdateJob(tmpJobRow, connTmp);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when ID is not in _dicRunningWorkflows. Otherwise, while holding SemaLock,
        /// it removes the instance from the running, page and critical dictionaries. It releases
        /// exactly one _semaphore slot, and only when the instance was critical or its CanStart
        /// flag was false; other instances release nothing here. sMsgPrefix labels errors caught by
        /// the outer handler.
        /// </summary>
        private void FinishJob(string ID, string sMsgPrefix = "")
        {
            try
            {
                lock (SemaLock)
                {
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    if (_dicRunningWorkflows.ContainsKey(ID))
                    {
                        bool canStart = true;
                        // CanStart has to be read here because the entry is removed further down
                        // and cannot be consulted afterwards.
                        if( !_dicRunningWorkflows[ID].CanStart)
                            {
                            canStart = false;
                        }
                        try
                        {

                            int iRet = 0;
                            // The query is evaluated by Count() before the Remove below, so the
                            // printed number still includes the finishing workflow when it is
                            // marked running.
                            var arun = _dicRunningWorkflows.Where(c => c.Value.IsRunning == true);
                            if (arun != null)
                            {
                                Console.WriteLine("Running Workflows :  {0}", arun.Count());
                            }
                            Console.WriteLine("Release :  {0}", ID);

                            _dicRunningWorkflows.Remove(ID);
                            if (_dicTotalPages.ContainsKey(ID))
                            {
                                _dicTotalPages.Remove(ID);
                            }

                            // Membership in the critical dictionary is checked and cleared
                            // together. useHighPriority keeps the answer for the release decision
                            // after the entry is gone.
                            bool useHighPriority = false;
                            if (_dicCriticalRunningWorkflows.ContainsKey(ID))
                            {
                                _dicCriticalRunningWorkflows.Remove(ID);
                                useHighPriority = true;
                            }

                            if (useHighPriority || !canStart)
                            {
                                iRet = _semaphore.Release();
                                Console.WriteLine("Anzahl freie Plätze {0} ", iRet + 1);
                            }

                            Console.WriteLine("Anzahl Critical {0} ", _dicCriticalRunningWorkflows.Count);
                            //Zeige alle kritischen WF an
                            if (Environment.UserInteractive)
                            {
                                // This breakdown of critical instances into waiting and running is
                                // printed only in an interactive session, and any error while
                                // building it is ignored.
                                try
                                {
                                    var acritWF = _dicCriticalRunningWorkflows.Where(c => c.Value.IsRunning == false).ToArray();
                                    var acritRunWF = _dicCriticalRunningWorkflows.Where(c => c.Value.IsRunning == true).ToArray();
                                    Console.WriteLine("Waiting Critical-Instances {0} ", acritWF.Length);
                                    Console.WriteLine("Running Critical-Instances {0} ", acritRunWF.Length);
                                }
                                catch (Exception)
                                {
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.Error, "Release : " + ex.ToString());
                        }
                        finally
                        {
                            Console.ForegroundColor = ConsoleColor.Gray;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.Error, sMsgPrefix + ex.ToString());
            }
        }

        // OnWorkflowIdled
        private void wfr_WorkflowIdled(object sender, WorkflowEventArgs e)
        {
            // The stored status becomes Idle on every idle event; a later completion or
            // termination overwrites it with its own status.
            Console.WriteLine(e.WorkflowInstance.InstanceId + " WorkFlowIdled.");
            _jobStore.UpdateJobStatus(e.WorkflowInstance.InstanceId.ToString("D"), JobStatus.Idle);
        }

        #endregion

        private void wfr_Stopped(object sender, WorkflowRuntimeEventArgs e)
        {

        }



        /// <summary>
        /// Frame 0 of a StackTrace created in the caller is the caller's own method, so the line
        /// names the calling method followed by the extra strings joined with spaces. For example,
        /// GetVersion prints "Function : GetVersion GetVersion".
        /// </summary>
        private void PrintInfo(System.Diagnostics.StackTrace stack, params string[] list)
        {
            string strChain = string.Join(" ", list);
            Console.WriteLine(string.Format("\nFunction : {0} {1}\n----------", stack.GetFrame(0).GetMethod().Name.ToString(), strChain));
        }

        /// <summary>
        /// Creates a document row (SYS_DMS_HEFT) inside a folder, creating the folder first if it
        /// is missing. Returns null when a document with sHeftId already exists or the folder
        /// cannot be created, an empty string when the insert fails, and otherwise the given or
        /// newly generated ID. A closed connection is opened first, and a failure to open it
        /// becomes an exception with a German message.
        /// </summary>
        private string BuildFolderDoc(string strSYSTEM_STACKGuid, string sFolderGuid, JobData m_JobData, OdbcConnection con, string sHeftId = "")
        {
            if (con.State == ConnectionState.Closed)
            {
                try
                {
                    con.Open();

                }
                catch (System.Exception)
                {
                    throw new Exception("BuildFolderDoc : \n\nKonnte die Verbindung zur Datenbank nicht herstellen.");
                }
            }

            if (Document.GetById(sHeftId, con) != null)
            {
                Console.WriteLine(String.Format("(BuildFolderDoc) MappenId : {0} - Heftung : {1} - Fehler : {2}", sFolderGuid, sHeftId, "Heftung existiert bereits"));
                return null;
            }


            // A missing folder is created as a JOB folder from the job's description, the sender
            // and strSYSTEM_STACKGuid; an existing folder is used as it is.
            FolderInfo fi = Folder.GetById(sFolderGuid, con);

            if (fi == null)
            {
                string sFolderName = string.Empty;
                // With a blank description, the name is "Job " followed by the workflow file name
                // without extension, truncated to 63 characters; StrNextWorkFlow
                // "\flows\Invoice.dll" gives "Job Invoice". Otherwise the description itself is
                // truncated to 63 characters.
                if (string.IsNullOrWhiteSpace(m_JobData.StrBeschreibung))
                {
                    sFolderName = "Job " + CHelpFunctions.TruncateString(sFolderName = Path.GetFileNameWithoutExtension(m_JobData.StrNextWorkFlow), 63);
                }
                else
                {
                    sFolderName = CHelpFunctions.TruncateString(m_JobData.StrBeschreibung, 63);
                }

                fi = Folder.Create(
                    sFolderGuid
                    , sFolderName
                    , CHelpFunctions.TruncateString(m_JobData.StrAbsender, 63)
                    , FolderTypes.JOB
                    , ""
                    , strSYSTEM_STACKGuid
                    , ""
                    , ""
                    , con
                    );
                // A creation error is printed and reported as critical, and the method returns
                // null without inserting a document.
                if (fi.Error != null)
                {
                    Console.WriteLine(String.Format("(BuildFolderDoc) MappenId : {0} -  Fehler : {1}", sFolderGuid, fi.Error.ErrorMsg));
                    ReportCriticalError(String.Format("(BuildFolderDoc) MappenId : {0} -  Fehler : {1}", sFolderGuid, fi.Error.ErrorMsg));

                    return null;
                }
            }

            OdbcCommand ocm = new OdbcCommand("", con);

            ocm.Parameters.Clear();
            if (string.IsNullOrWhiteSpace(sHeftId))
            {
                // A generated ID is 32 upper-case hexadecimal digits without hyphens, produced by
                // the "N" Guid format.
                sHeftId = Guid.NewGuid().ToString("N").ToUpper();
            }
            // The 17 columns match 17 placeholders and 17 AddWithValue calls, ending with ZIELARO.
            // ODBC binds them by position, so a new column needs its value added at the matching
            // place in this sequence.
            ocm.CommandText = "INSERT INTO " +
             "SYS_DMS_HEFT(ID,STAPEL_ID,MAPPEN_ID,NAME,POS,STAT_ARC,STAT_EXP_FIBU,STAT_EXP_DMS,STAT_GESP,FROM_MULTITIFF,HAS_ALL_DATA,ERSTELLT,ERSTELLER,ERROR_FLAG,SIGNAL_STATE,ARCHIVID, ZIELARO)" +
             " VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
            ocm.Parameters.AddWithValue("", sHeftId);
            ocm.Parameters.AddWithValue("", "");
            ocm.Parameters.AddWithValue("", sFolderGuid);
            ocm.Parameters.AddWithValue("", "Beleg");
            // POS is the folder's highest existing POS plus one, read by GetDocumentPos over its
            // own separate connection.
            ocm.Parameters.AddWithValue("", this.GetDocumentPos(sFolderGuid));
            ocm.Parameters.AddWithValue("", 0);
            ocm.Parameters.AddWithValue("", 0);
            ocm.Parameters.AddWithValue("", 0);
            ocm.Parameters.AddWithValue("", 0);
            ocm.Parameters.AddWithValue("", 0);
            ocm.Parameters.AddWithValue("", 0);
            // ERSTELLT takes the local time from DateTime.Now.
            ocm.Parameters.AddWithValue("", System.DateTime.Now);
            ocm.Parameters.AddWithValue("", CHelpFunctions.TruncateString(m_JobData.StrAbsender, 63));
            ocm.Parameters.AddWithValue("", 0);
            ocm.Parameters.AddWithValue("", 1);
            ocm.Parameters.AddWithValue("", "");
            string sZielARO = string.Empty;
            // Only WFModul 1 gets a target; every other module stores an empty ZIELARO. A Kanzlei
            // above 0 takes precedence, so Kanzlei 42 gives "KANZLEI:00000042:RECHNUNGEN".
            // Otherwise StrMandant "7" gives "MANDANTEN:00000007:RECHNUNGEN", and a value that
            // does not parse falls back to 0, giving "MANDANTEN:00000000:RECHNUNGEN".
            if (m_JobData.WFModul == 1)
            {
                int iMandant = 0;
                Int32.TryParse(m_JobData.StrMandant, out iMandant);
                if (m_JobData.Kanzlei > 0)
                {
                    sZielARO = "KANZLEI:" + m_JobData.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
                }
                else
                {
                    sZielARO = "MANDANTEN:" + iMandant.ToString("00000000") + ":RECHNUNGEN";
                }

            }

            ocm.Parameters.AddWithValue("", sZielARO);

            try
            {
                ocm.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                // The insert error is not rethrown; callers see it only as an empty return value,
                // distinct from the null returned above.
                sHeftId = "";
            }

            return sHeftId;
        }

        /// <summary>
        /// Recreates workflow instances for jobs still marked as in progress and queues them. The
        /// workflow type UA.Dralalio_WF1 is loaded from the file NextWorkFlow, resolved against
        /// the directory part of strDirPoolName.
        /// </summary>
        private void FillQueueFromJobXML()
        {
            // The filter matches the German status text exactly, and job.Status is set to that
            // same text. Each selected row gets a JobData passed to the workflow under the key
            // "Jobby". The created instance is put into _jobQueue rather than started here.
            foreach (JobDB.JobsRow job in m_dsJobDB.Jobs.Select("Status='In Bearbeitung...'"))
            {
                Dictionary<string, object> htmParameters = new Dictionary<string, object>();

                job.Status = "In Bearbeitung...";
                JobData jJBy = new JobData();
                this.BuildJobbyFromJobRow(job, jJBy);
                jJBy.SystemContext = _SystemContext;
                htmParameters.Add("Jobby", jJBy);

                // The path is strDirPoolName cut before its last backslash, with NextWorkFlow
                // appended directly. For example, "C:\pool\jobs" and "\wf\A.dll" give
                // "C:\pool\wf\A.dll". This line is outside the try, so a load failure ends the
                // whole loop.
                Type tWorkflowType = Assembly.LoadFile(strDirPoolName.Substring(0, strDirPoolName.LastIndexOf('\\')) + job.NextWorkFlow).GetType("UA.Dralalio_WF1");

                // If CreateWorkflow throws, the row keeps its old instance ID, nothing is queued
                // for it, and the loop moves on.
                try
                {
                    WorkflowInstance wfi = wfr.CreateWorkflow(tWorkflowType, htmParameters);
                    // The default Guid ToString uses the "D" format, the same one the event
                    // handlers use when they look jobs up.
                    job.WFInstanceID = wfi.InstanceId.ToString();
                    jJBy.InstanceID = wfi.InstanceId.ToString();
                    _jobQueue.Enqueue(wfi);
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// When GetAdressat returns null, an empty UA_Adressat is used instead. In both cases
        /// strName is then set to the row's raw Adressat text. Both connection strings come from
        /// the current system context.
        /// </summary>
        private void BuildJobbyFromJobRow(JobDB.JobsRow row, JobData jobby)
        {
            UA_Adressat adr = new UA_Adressat();

            adr = this.GetAdressat(row) ?? adr;
            adr.strName = row.Adressat;
            jobby.Adressat = adr;
            jobby.StrMandant = row.MandantNr;
            jobby.StrDirPoolName = serverConfig.Data.PoolDir;
            jobby.StrAbsender = row.Absender;
            jobby.StrNextWorkFlow = row.NextWorkFlow;
            jobby.StrBeschreibung = "Mandant " + row.MandantNr;
            jobby.StrUsername = row.Absender;
            jobby.InstanceID = row.WFInstanceID;
            String[] sEMPFAENGER = row.Adressat.Split(' ');
            sEMPFAENGER[0] = sEMPFAENGER[0].Replace("[", "");
            sEMPFAENGER[0] = sEMPFAENGER[0].Replace("]", "");
            jobby.StrEmfaenger = row.Adressat;

            // The stored module number is mapped. -1 becomes 2 when MandantNr is "-1" and 1
            // otherwise, 0 becomes 1, 1 becomes 2, and any other value is kept unchanged.
            if (row.WFModul == -1)
            {
                if (row.MandantNr.Equals("-1"))
                {
                    jobby.WFModul = 2;
                }
                else
                {
                    jobby.WFModul = 1;
                }
            }
            else if (row.WFModul == 0)
            {
                jobby.WFModul = 1;
            }
            else if (row.WFModul == 1)
            {
                jobby.WFModul = 2;
            }
            else
            {
                jobby.WFModul = row.WFModul;
            }
            jobby.StrFolderGuid = row.FolderGuid;

            jobby.StrDSN = _SystemContext.Data.DBContext.ConnStrUD;
            jobby.StrDSNUADMS = _SystemContext.Data.DBContext.ConnStrUADMS;
        }

        /// <summary>
        /// The addressee type comes from the stored job info, read through DBJobStore's overload
        /// that reuses the open connection when that store type is in use. A group addressee is
        /// returned whether or not its GRUPPE row exists, with HandleGroupNotExists called first
        /// when it does not. A person addressee is returned only when BENUTZER has a matching
        /// KUERZEL. Every other case returns null. Opening the connection and reading the job info
        /// happen outside the try, so their errors reach the caller. Later errors return ret as it
        /// stands, and finally closes the reader and connection even after the early returns.
        /// </summary>
        private UA_Adressat GetAdressat(JobDB.JobsRow row)
        {
            UA_Adressat ret = null;

            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            OdbcDataReader dr = null;
            JSJobInfo myJobInfo = null;
            if (_jobStore as DBJobStore != null)
            {
                myJobInfo = (_jobStore as DBJobStore).GetJobInfo(row.WFInstanceID, con);
            }
            else
            {
                myJobInfo = _jobStore.GetJobInfo(row.WFInstanceID);
            }
            try
            {
                OdbcCommand cmd = new OdbcCommand("", con);

                if (myJobInfo != null && myJobInfo.EmpfaengerArt == (int)ADRESSAT_ART.Gruppe)
                {
                    cmd.CommandText = "select NAME from GRUPPE where NAME=?";
                    cmd.Parameters.AddWithValue("", row.Adressat);
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        ret = new UA_Adressat();
                        ret.Name = row.Adressat;
                        ret.Art = ADRESSAT_ART.Gruppe;
                        return ret;
                    }
                    HandleGroupNotExists(row.Adressat, row.NextWorkFlow, row.ErstelltAm, row.Absender, con);
                    ret = new UA_Adressat();
                    ret.Name = row.Adressat;
                    ret.Art = ADRESSAT_ART.Gruppe;
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }
                }
                else if (myJobInfo != null && myJobInfo.EmpfaengerArt == (int)ADRESSAT_ART.Person)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select NAME from BENUTZER where KUERZEL=?";
                    cmd.Parameters.AddWithValue("", row.Adressat);
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        ret = new UA_Adressat();
                        ret.Name = row.Adressat;
                        ret.Art = ADRESSAT_ART.Person;
                        return ret;
                    }
                }
            }
            catch (Exception)
            {
                return ret;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the next position for a document in the folder: the highest POS plus one, or 1
        /// when the folder has no documents, so an existing POS of 5 gives 6. A null GUID is sent
        /// as an empty string. Each call opens and closes its own connection.
        /// </summary>
        private int GetDocumentPos(string sMappenGuid)
        {
            string strCMD = "select * from SYS_DMS_HEFT where MAPPEN_ID=? ORDER by POS DESC";
            OdbcConnection odc = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                odc.Open();
            }
            catch (System.Exception)
            {
                throw new Exception("GetLOIDPathFromFolderGuid : \n\nKonnte Verbindung zur Datenbank nicht herstellen.");
            }
            OdbcCommand ocmd = new OdbcCommand(strCMD, odc);
            ocmd.Parameters.AddWithValue("", sMappenGuid ?? "");
            OdbcDataReader odr = ocmd.ExecuteReader();
            Int32 iPos = 0;
            if (odr.Read())
            {
                iPos = (Int32)odr["POS"];
            }
            odr.Close();
            odc.Close();

            return iPos + 1;
        }

        /// <summary>
        /// Works like GetDocumentPos for folders within a stack, reading SYS_MAPPEN by STAPEL_ID;
        /// for example, a highest POS of 2 gives 3.
        /// </summary>
        private int GetMappenPos(string sStapelGuid)
        {
            string strCMD = "select * from SYS_MAPPEN where STAPEL_ID=? ORDER by POS DESC";
            OdbcConnection odc = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                odc.Open();
            }
            catch (System.Exception)
            {
                throw new Exception("GetLOIDPathFromFolderGuid : \n\nKonnte Verbindung zur Datenbank nicht herstellen.");
            }
            OdbcCommand ocmd = new OdbcCommand(strCMD, odc);
            ocmd.Parameters.AddWithValue("", sStapelGuid ?? "");
            OdbcDataReader odr = ocmd.ExecuteReader();
            Int32 iPos = 0;
            if (odr.Read())
            {
                iPos = (Int32)odr["POS"];
            }
            odr.Close();
            odc.Close();

            return iPos + 1;
        }


        /// <summary>
        /// Takes no argument. Returns PATH from the first row joining SYS_LAGERORTE to SYS_LO_ART
        /// for the storage location whose LO_ID is 200000, or an empty string when no row matches.
        /// A connection failure becomes an exception with a German message.
        /// </summary>
        private string GetLOIDPathFromFolderGuid()
        {
            string strCMD = String.Format(@"SELECT SYS_LO_ART.PATH FROM SYS_LAGERORTE
                                JOIN SYS_LO_ART ON SYS_LAGERORTE.LO_ART_ID = SYS_LO_ART.SYS_ID
                                WHERE SYS_LAGERORTE.LO_ID=200000 ");
            OdbcConnection odc = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                odc.Open();
            }
            catch (System.Exception)
            {
                throw new Exception("GetLOIDPathFromFolderGuid : \n\nKonnte Verbindung zur Datenbank nicht herstellen.");
            }
            OdbcCommand ocmd = new OdbcCommand(strCMD, odc);
            OdbcDataReader odr = ocmd.ExecuteReader();
            String sPath = string.Empty;
            if (odr.Read())
            {
                sPath = odr["PATH"].ToString();
            }
            odr.Close();
            odc.Close();

            return sPath;
        }
    }
}
