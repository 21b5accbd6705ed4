/*
 * Starts the approval service and keeps its durable workflow instances running. The constructor
 * sets the culture, checks the license, reads the server configuration and persistence connection
 * string, converts workflow XAML once, and records the module version. It then starts one
 * background loop per workflow definition with running jobs, plus a one-minute timer that lifts
 * postbacks whose time has passed. Each loop blocks on the SQL workflow instance store until an
 * instance is runnable, then ReloadWorkflow loads and runs it until it unloads or aborts. Service
 * operations clear postbacks by trigger key, and AddFile2Workflow stores an uploaded file as a
 * page of a document.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Timers;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Activation;

using ActivityLib.Extensions;
using System.Activities.DurableInstancing;
using System.Activities;
using System.Runtime.DurableInstancing;
using UAManagement;
using System.Data.Odbc;

using System.Xml.Linq;

using Dralalio.DB.Repositories;

using Types;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, WELTADOR.ServiceBase.IUniarchServiceBase, System.IDisposable
    {
        /// <summary>
        /// Persistence-store connection string set by the constructor. Every wait loop builds its
        /// SqlWorkflowInstanceStore from it, so it must be set before AddWaitForEventsTask is first
        /// called; the constructor keeps that order.
        /// </summary>
        private string connectionString = string.Empty;
        /// <summary>
        /// Serializes timer callbacks. System.Timers.Timer raises Elapsed on pool threads, so a
        /// check that runs longer than the interval would otherwise overlap with the next tick.
        /// </summary>
        private readonly object _timerLock = new object();

        /// <summary>
        /// Maps a workflow definition id to its wait loop. AddWaitForEventsTask checks this key, so
        /// each definition gets at most one loop.
        /// </summary>
        private Dictionary<string, Task> _waitForEventsTasks = new Dictionary<string, Task>();

        private readonly object _writerLock = new object();

        /// <summary>
        /// The whole startup runs here. A missing license, a license error or a failure to build
        /// the connection string throws, so no service instance is created in those cases.
        /// </summary>
        public ApproveService()
        {
            // de-DE becomes the default for new threads as well as the current one. Timer
            // callbacks and the wait loops therefore format and parse text, including the postback
            // timestamps read with DateTime.TryParse, the same way as this thread.
            System.Globalization.CultureInfo defaultCultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = defaultCultureInfo;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = defaultCultureInfo;
            System.Threading.Thread.CurrentThread.CurrentCulture = defaultCultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = defaultCultureInfo;

            _sysContext = new Dralalio.Context.CSystemContext(false);
            // Used only in the error messages below when the connection string cannot be built.
            string sIniFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\UAService.config";

            var sLicenseSS500 = "<LICENSE_KEY>";

            // NO_LIZENZ and ERROR throw; OK only logs. Any other enum value falls through the
            // switch and startup goes on.
            var licMan = new common_cs.LicMan(_sysContext, sLicenseSS500);
            var auth_result = licMan.AuthorizeSubject(common_cs.LicenseModel.eServices, null, common_cs.LicenseType.eWorkflowApproveService, out _licKey);
            switch (auth_result)
            {
                case common_cs.LicMan.AUTHORIZE_RESULT.NO_LIZENZ:
                    throw new Exception("Keine Lizenz vorhanden.");
                case common_cs.LicMan.AUTHORIZE_RESULT.ERROR:
                    throw new Exception("Es ein Fehler bei der Lizenzprüfung aufgetreten.");
                case common_cs.LicMan.AUTHORIZE_RESULT.OK:
                    Console.WriteLine("Lizenzprüfung :  OK");
                    break;
            }

            // Server data for the approve-server type. It supplies WorkflowDir, under which every
            // XAML path is resolved, and the source of the persistence connection string.
            _serverConfig = new common_cs.DBWCFJobServerData(UAManagement.Server.WCFServerType.WCFApproveServer);
            try
            {
                connectionString = CWFDataHelper.GetPersistenceConnStr(_serverConfig);
            }
            catch(Exception AllEx)
            {
                Console.WriteLine("Fehler beim bilden des ConnectionStrings aus der Ini : {0}", sIniFile);
                throw new Exception(string.Format("Fehler beim bilden des ConnectionStrings aus der Ini : {0}", sIniFile), AllEx);
            }
            dataContext = new System.Data.Linq.DataContext(connectionString);

            // One-time conversion guarded by a stored flag. Each XAML name in WFPOOL is converted
            // as a path under WorkflowDir. The flag is set only after the whole loop finishes; if
            // any step throws, it stays unset and the conversion runs again at the next start.
            if (!_sysContext.Data.WorkflowServerWfConverted)
            {
                Console.WriteLine("Convert WF");
                try
                {
                    using (OdbcConnection conUnides = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        conUnides.Open();
                        OdbcCommand cmd = new OdbcCommand("", conUnides);
                        cmd.CommandText = "select XAML from WFPOOL";
                        using (var rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                                WFConverter.Convert(System.IO.Path.Combine(_serverConfig.WorkflowDir, rd["XAML"].ToString()));
                        }
                    }
                    _sysContext.Data.WorkflowServerWfConverted = true;
                }
                catch (Exception ex)
                {
                }
            }

            #region Write SystemModVersion to DB
            // A failed version write, whether reported in res.Error or thrown, is only logged as a
            // warning and startup continues.
            try
            {
                using (OdbcConnection connDb = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    connDb.Open();
                    var version = Assembly.GetExecutingAssembly().GetName().Version;
                    var res = UAManagement.SystemClasses.SysModulVersion.InsertOrUpdate(UAManagement.UniarchModulInternal.WF_SRV, version, _sysContext.Data.DBContext.DbType, connDb);
                    if (res.Error != null)
                        UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.UAInfoService).WriteLogEntry(UAManagement.Logging.LogEntryType.eWarning, string.Format("Fehler beim Aktualisieren des Modulversion-Strings in der Datenbank."));
                }
            }
            catch (Exception ex)
            {
                UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.UAInfoService).WriteLogEntry(UAManagement.Logging.LogEntryType.eWarning, string.Format("Fehler beim Aktualisieren des Modulversion-Strings in der Datenbank."));
            }
            #endregion

            // One wait loop per definition id that has running jobs. connectionString is already
            // set at this point, which the loops rely on.
            foreach (var wfId in GetAllRunningWorkflowDefinitions())
            {
                AddWaitForEventsTask(wfId);
            }

            // Fires every 60 × 1000 = 60000 ms. Setting Enabled to true already starts the timer,
            // and Start sets the same state.
            _timer = new System.Timers.Timer();
            _timer.Interval = 60 * 1000;
            _timer.Elapsed += _zurueckstellungstimer_Elapsed;
            _timer.Enabled = true;
            _timer.Start();
        }

        private void _zurueckstellungstimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A tick that arrives while the previous check still runs waits here instead of
            // running in parallel.
            lock (_timerLock)
            {
                // Überwachung der Zurückstellungsvorgänge
                Check4PostBackWorkflowsAndDeletePostBackIfTimeElapsed(_sysContext);                
            }
        }

        #region IApproveService members

        /// <summary>
        /// Lösche Zurückstellung von einem Workflow, welcher mit einem bestimmten Trigger und Mandanten verknüpft ist.
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="sTriggerKey"></param>
        /// <param name="_TriggerType"></param>
        /// <returns></returns>
        public UAManagement.BoolResult DeletePostBackByTriggerAndMand(int nMandNr, int nKanzlei, int nBetriebNr, string sTriggerKey, WaWiPostBackType _TriggerType)
        {
            // Starts as success and turns false only on an exception. If no job matches the key,
            // type and mandant, the call still returns true.
            UAManagement.BoolResult result = new UAManagement.BoolResult(true, null);
            List<string> profilWfIdList = new List<string>();

            try
            {
                using (OdbcConnection conUnides = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conUnides.Open();
                    // This select filters on trigger key and postback type only. The update below
                    // also filters on MandNr, BetriebNr and Kanzlei, so the two sets of rows can
                    // differ.
                    OdbcCommand getJobId2RemovePostBack = new OdbcCommand("", conUnides)
                    {
                        CommandText = "select ID from SYS_DMS_JOBS where POSTBACK_TIGGERKEY=? and POSTBACKTYPE = ? "
                    };

                    // ODBC binds the ? placeholders by position. The names stay empty, and the
                    // order of AddWithValue calls must match the order of the placeholders.
                    getJobId2RemovePostBack.Parameters.AddWithValue("", sTriggerKey);
                    getJobId2RemovePostBack.Parameters.AddWithValue("", (int)_TriggerType);

                    using (OdbcDataReader reader = getJobId2RemovePostBack.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            profilWfIdList.Add(reader["ID"].ToString());
                        }
                    }

                    // Clears timestamp, postback type and trigger key to NULL, and records the
                    // reason and OrderArrived as trigger type. The IDs were read first because,
                    // after this update, the rows no longer carry the key and cannot be found by
                    // it.
                    OdbcCommand removePostback = new OdbcCommand("", conUnides)
                    {
                        CommandText = "update SYS_DMS_JOBS set POSTBACK_TIMESTAMP = ?, POSTBACKTYPE=?, POSTBACK_REASON=?, POSTBACK_TIGGERKEY=?, POSTBACK_TRIGGERTYPE=? where POSTBACK_TIGGERKEY=? and POSTBACKTYPE = ? AND MandNr = ? AND BetriebNr = ? AND Kanzlei = ?"
                    };
                    // Five values for the SET clause come first, then the five WHERE values,
                    // matching the ? order in the statement.
                    removePostback.Parameters.AddWithValue("", DBNull.Value);
                    removePostback.Parameters.AddWithValue("", DBNull.Value);
                    removePostback.Parameters.AddWithValue("", "Wareneingang erfolgt");
                    removePostback.Parameters.AddWithValue("", DBNull.Value);
                    removePostback.Parameters.AddWithValue("", (int)WaWiTriggerType.OrderArrived);
                    removePostback.Parameters.AddWithValue("", sTriggerKey);
                    removePostback.Parameters.AddWithValue("", (int)_TriggerType);
                    removePostback.Parameters.AddWithValue("", nMandNr);
                    removePostback.Parameters.AddWithValue("", nBetriebNr);
                    removePostback.Parameters.AddWithValue("", nKanzlei);
                    removePostback.ExecuteNonQuery();

                    //DMS_HISTORY-Eintrag schreiben
                    foreach (var profilWfId in profilWfIdList)
                    {
                        // One history entry per ID collected before the update, written on the
                        // same open connection.
                        CWFDataHelper.WriteDmsHistoryEntry(profilWfId, string.Format("Die Zurückstellung wurde vom Wareneingang aufgehoben."), "SU", WFHistoryEntryType.WorkflowInfo, conUnides);
                    }
                }
            }
            catch (Exception e)
            {
                result.Result = false;
                // The message carries the full exception text, including the stack trace, back to
                // the caller.
                result.Error = new UAManagement.CManageError("Fehler bei der Aktualisierung der Rückstellung.\nDetails: " + e.ToString());
            }

            return result;
        }

        /// <summary>
        /// Same sequence as DeletePostBackByTriggerAndMand, but both the select and the update
        /// match every job with this trigger key and postback type, regardless of mandant.
        /// </summary>
        public UAManagement.BoolResult DeletePostBackBy(string sTriggerKey, WaWiPostBackType triggerTyp)
        {
            UAManagement.BoolResult result = new UAManagement.BoolResult(true, null);
            List<string> profilWfIdList = new List<string>();
            try
            {               
                using (OdbcConnection conUnides = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conUnides.Open();
                    OdbcCommand getJobId2RemovePostBack = new OdbcCommand("", conUnides)
                    {
                        CommandText = "select ID from SYS_DMS_JOBS where POSTBACK_TIGGERKEY=? and POSTBACKTYPE = ? "
                    };

                    getJobId2RemovePostBack.Parameters.AddWithValue("", sTriggerKey);
                    getJobId2RemovePostBack.Parameters.AddWithValue("", (int)triggerTyp);

                    using (OdbcDataReader reader = getJobId2RemovePostBack.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            profilWfIdList.Add(reader["ID"].ToString());
                        }
                    }
                   
                    OdbcCommand removePostback = new OdbcCommand("", conUnides)
                    {
                        CommandText = "update SYS_DMS_JOBS set POSTBACK_TIMESTAMP = ?, POSTBACKTYPE=?, POSTBACK_REASON=?, POSTBACK_TIGGERKEY=?, POSTBACK_TRIGGERTYPE=? where POSTBACK_TIGGERKEY=? and POSTBACKTYPE = ?"
                    };
                    removePostback.Parameters.AddWithValue("", DBNull.Value);
                    removePostback.Parameters.AddWithValue("", DBNull.Value);
                    removePostback.Parameters.AddWithValue("", "Wareneingang erfolgt");
                    removePostback.Parameters.AddWithValue("", DBNull.Value);
                    removePostback.Parameters.AddWithValue("", (int)WaWiTriggerType.OrderArrived);
                    removePostback.Parameters.AddWithValue("", sTriggerKey);
                    removePostback.Parameters.AddWithValue("", (int)triggerTyp);
                    // The update has seven placeholders: five SET values followed by key and type.
                    removePostback.ExecuteNonQuery();
                    
                    //DMS_HISTORY-Eintrag schreiben
                    foreach (var profilWfId in profilWfIdList)
                    {                        
                        CWFDataHelper.WriteDmsHistoryEntry(profilWfId, string.Format("Die Zurückstellung wurde vom Wareneingang aufgehoben."), "SU", WFHistoryEntryType.WorkflowInfo, conUnides);
                    }
                }
            }
            catch (Exception e)
            {
                result.Result = false;
                result.Error = new UAManagement.CManageError("Fehler bei der Aktualisierung der Rückstellung.\nDetails: " + e.ToString());
            }

            return result;
        }

        #endregion


        /// <summary>
        /// Copies the incoming stream completely into a temp file, then reopens that file for
        /// document.AddFile. Afterwards it writes a history entry and looks up the page created for
        /// the new file. Any exception returns Result false with an empty PageId.
        /// </summary>
        public UploadResult AddFile2Workflow(UploadFileInfo fileInfo)
        {
            PrintInfo(new System.Diagnostics.StackTrace(), string.Format("\n\tfileInfo.Filename  :  {0}", Path.GetFileName(fileInfo.FileName)));
            UploadResult result = new UploadResult();
            string sysid = string.Empty;

            try
            {
                // GetTempFileName creates an empty file, so opening it with Append writes from
                // offset 0.
                var filePath = Path.GetTempFileName();
                System.IO.Stream stream = fileInfo.FileByteStream;
                Console.Write("{0, -30}", "Creating/Writing Stream");
                using (FileStream fs = File.Open(filePath, FileMode.Append))
                {
                    // 60 × 1024 = 61440-byte chunks. Each write uses the byte count actually read,
                    // so a last chunk of, for example, 10000 bytes writes only those 10000. The
                    // loop ends when Read returns 0.
                    int BUFFER_SIZE = 60 * 1024;
                    byte[] buffer = new byte[BUFFER_SIZE];

                    int count;
                    while ((count = stream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        fs.Write(buffer, 0, count);
                    }
                }
                Console.WriteLine("{0, 5}", "OK");

                //Get UniHybrid-Stack
                Dralalio.UACommonUD.CSystemStackManager sManager = new Dralalio.UACommonUD.CSystemStackManager(_sysContext, "<STACK_LICENSE_KEY>", common_cs.UniarchModul.eWebClient);
                // Reload comes before the lookup so a document that was just added can be found.
                // If the id is not found, no file is added and sysid stays empty, but the history
                // entry is still written and Result still becomes true.
                Dralalio.UACommonUD.CStack stack = sManager.GetWebSystemStack(_sysContext, "TORDALIO");
                stack.Reload();
                Dralalio.UACommonUD.CDocument document = stack.GetDocumentFromID(fileInfo.DocId);

                //*Write File
                if (document != null)
                {
                    using (FileStream fsSource = new FileStream(filePath, FileMode.Open))
                    {
                        sysid = document.AddFile(fileInfo.FileName, fsSource);
                    }
                }

                // Delete failures are ignored, so leftover temp files do not change the upload
                // result.
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception ex)
                    {
                    }
                }

                using (OdbcConnection conUnides = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conUnides.Open();
                    // The raw short name is used unless the user lookup succeeds without error, in
                    // which case the combined user string replaces it in the message.
                    var kuerzel = fileInfo.Kuerzel;
                    var userInfo = UAManagement.FENSAREX.User.GetById(fileInfo.Kuerzel, conUnides);
                    if (userInfo != null && userInfo.Error == null)
                        kuerzel = userInfo.CombinedUserString;

                    //DMS_HISTORY-Eintrag schreiben
                    var msg = String.Format("{0} wurde von {1} hinzugefügt", fileInfo.FileName, kuerzel);
                    CWFDataHelper.WriteDmsHistoryEntry(fileInfo.WorkflowId, msg, WFHistoryEntryType.System, conUnides);
                }

                // Searches the pages for the one whose file id equals the id returned by AddFile.
                // PageId stays unset when no page matches.
                if (!string.IsNullOrWhiteSpace(sysid))
                {
                    foreach (var item in document.ItemCollection)
                    {
                        Dralalio.UACommonUD.CPage page = (Dralalio.UACommonUD.CPage)item;
                        if (page.DocFile.Data.SYS_ID == sysid)
                        {
                            result.PageId = page.Data.SYS_ID;
                            break;
                        }
                    }
                }

                result.Result = true;
            }
            catch (Exception e)
            {
                result.PageId = string.Empty;
                result.Result = false;
                return result;
            }

            return result;
        }

        #region private Funktionen

        /// <summary>
        /// Finds postbacks whose time has come and clears each through DeletePostBack. All due IDs
        /// are collected first, so the reader is closed before any update runs on the same
        /// connection.
        /// </summary>
        private void Check4PostBackWorkflowsAndDeletePostBackIfTimeElapsed(Dralalio.Context.CSystemContext sysContext)
        {
            new common_cs.WFJobManagment.DBJobStore(_sysContext);
            List<string> jobIdList = new List<string>();
            using (OdbcConnection conUnides = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                conUnides.Open();
                // The database clock, not the local clock, decides whether a postback is due.
                DateTime? dbTime = UAManagement.Helpers.CDbFunctions.GetDBTime(sysContext.Data.DBContext.DbType, conUnides);
                DateTime defaultTime = new DateTime(1900, 1, 1);

                OdbcCommand cmd = new OdbcCommand("", conUnides);
                // Reads every job of server type 4 that has a postback type set. Rows whose
                // timestamp is empty are skipped below.
                cmd.CommandText = "select * from SYS_DMS_JOBS where SERVERTYP=4 and POSTBACKTYPE IS NOT NULL";
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string sPostBackTimestamp = reader["POSTBACK_TIMESTAMP"].ToString();
                        if (!string.IsNullOrWhiteSpace(sPostBackTimestamp))
                        {
                            DateTime postBackTime = new DateTime(1900, 1, 1);
                            DateTime.TryParse(sPostBackTimestamp, out postBackTime);
                            // A row is due when its parsed time is not 1900-01-01 and is not later
                            // than the database time. For example, a postback at 10:00 with
                            // database time 10:01 is due; with database time 09:59 it is not.
                            if (postBackTime != defaultTime && dbTime.Value >= postBackTime)
                            {
                                jobIdList.Add(reader["ID"].ToString());
                            }
                        }
                    }
                }

                foreach (string jobId in jobIdList)
                {
                    // Each due job is cleared with the reason text and the TimeElapsed trigger
                    // type. A failure is only printed, and the loop goes on with the next ID.
                    UAManagement.StringResult deleteResult = DeletePostBack(jobId, null, "Rückstellungszeitraum abgelaufen", WaWiTriggerType.TimeElapsed, conUnides);
                    if (deleteResult.Error != null)
                        Console.WriteLine(string.Format("Fehler beim Löschen der Rückstellung.\nDetails : InstanzId : {0} - Fehler : {1}", jobId, deleteResult.Error.ErrorMsg));
                    else
                        Console.WriteLine(string.Format("Rückstellung beendet => InstanzId : {0}", jobId));
                }
            }
        }

        #region private helper functions

        /// <summary>
        /// Error path for an extern job. The workflow is first marked as failed, then the waiting
        /// bookmark is resumed with false so the instance can continue, and finally the job folder
        /// is deleted through the job manager.
        /// </summary>
        void ClearOnError(ExternJobEventArgs e, Dralalio.WorkflowManager wm, OdbcConnection conUnides, common_cs.CryptIni.KEY_DATA_SS500 keydata, 
            Dralalio.JobManager jobMan, UAManagement.Jobs.JSJobInfo jobInfo, Dralalio.UACommonUD.CFolder folder, string sMessage)
        {
            SetErrorOnWorkflow(e.WF_InstanceId, keydata, jobInfo.UserId, e.nModul, conUnides, wm, sMessage);

            ResumeBookmark(e, false);

            jobMan.Delete(folder.Guid, (common_cs.WF_MODUL)jobInfo.WfModul);
        }


        /// <summary>
        /// Loads the persisted instance by id, using the XAML path stored for it in SYS_DMS_JOBS,
        /// resumes the bookmark with the given status and unloads it. The calling thread blocks on
        /// the event handed to LoadInstance before the store and owner handle are freed.
        /// </summary>
        void ResumeBookmark(ExternJobEventArgs e, bool bStatus)
        {
            InstanceHandle hostHandle;
            var resetEvent = new System.Threading.AutoResetEvent(false);
            string xamlPath = GetXAMLFromInstanceIdFromSysDmsJobs(new Guid(e.WF_InstanceId));
            var triggerInstance = LoadInstance(new Guid(e.WF_InstanceId), System.IO.Path.Combine(_serverConfig.WorkflowDir, xamlPath), resetEvent, out hostHandle);

            triggerInstance.ResumeBookmark(e.BookMarkId, bStatus);
            triggerInstance.Unload();

            // Freeing the store only after this wait keeps the store alive while the unload is
            // still in progress.
            resetEvent.WaitOne();
            FreeStore(triggerInstance.InstanceStore, hostHandle);
        }


        /// <summary>
        /// Logs the failure as an error, sets the job status to Error, assigns it back to the
        /// sender through the "An" entry, and writes the same text as a system history entry. The
        /// text contains the workflow file name from keydata and the given details.
        /// </summary>
        static void SetErrorOnWorkflow(string sWorkflowId, common_cs.CryptIni.KEY_DATA_SS500 keydata, string sAbsender, int nModul, OdbcConnection con, Dralalio.WorkflowManager wm, string sDetails)
        {
            string sInfo = string.Format("Fehler beim Starten des Jobs : {0}.\n{1}", System.IO.Path.GetFileName(keydata.sWorkflow), sDetails);
            UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.UAInfoService).WriteLogEntry(UAManagement.Logging.LogEntryType.eError, sInfo);

            // Workflow updaten
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter.Add("Status", (int)common_cs.JobStatus.Error);
            parameter.Add("An", sAbsender);
            parameter.Add("WfModul", nModul);
            parameter.Add("Info", sInfo);

            wm.UpdateJob(sWorkflowId, parameter);

            // DMS_HISTORY-Eintrag schreiben
            
            CWFDataHelper.WriteDmsHistoryEntry(sWorkflowId, sInfo, WFHistoryEntryType.System, con);
        }

        /// <summary>
        /// Writes the file item to the temp directory and attaches it to the page. Returns false
        /// only when AddFileItem reports a false result; exceptions are passed on to the caller.
        /// </summary>
        bool TransferFile(string sPageId, Dralalio.UACommonUD.CFileItem fileItem, UAManagement.DOK_ART docArt, string sAbsender, Dralalio.JobManager jobMan)
        {
            string name = fileItem.Data.DATEINAME;
            FileInfo info = fileItem.GetFile(Path.GetTempPath());
            if (jobMan.AddFileItem(sPageId, docArt, info, name, sAbsender).Result == false)
                return false;

            return true;
        }

        /// <summary>
        /// Distinct definition ids of server-type-4 jobs with status 1 whose WFPOOL entry has
        /// HAS_EXTERNUSER set. With no such rows the array is empty and no wait loop is started.
        /// </summary>
        private string[] GetAllRunningWorkflowDefinitions()
        {
            List<string> wfs = new List<string>();
            using (OdbcConnection conUnides = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conUnides.Open();
                OdbcCommand cmd = new OdbcCommand("", conUnides);
                cmd.CommandText = @"select  distinct WF_ID from SYS_DMS_JOBS
join WFPOOL on WFPOOL.SYS_ID=SYS_DMS_JOBS.WF_ID
where SERVERTYP=4 and STATUS=1 and WFPOOL.HAS_EXTERNUSER=1";
                using (var rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        wfs.Add(rd["WF_ID"].ToString());
                    }
                }
            }

            return wfs.ToArray();
        }

        

        private void AddWaitForEventsTask(string sWorkflowDefinitionId)
        {
            // A definition id that already has a loop is ignored, so calling this twice for the
            // same id starts only one task.
            if (!_waitForEventsTasks.ContainsKey(sWorkflowDefinitionId))
            {
                var task = Task.Factory.StartNew(() =>
                {
                    // The loop never ends. Each pass registers a new store owner, waits for a
                    // runnable instance, reloads it and then pauses.
                    while (true)
                    {
                        // Blocking wait for an unlock
                        var store = new SqlWorkflowInstanceStore(connectionString);
                        var ownerHandle = store.CreateInstanceHandle();
                        // The host type name is built from the definition id, so each task's store
                        // owner only sees runnable instances of that one workflow definition; the
                        // owner uses this task's own value, and ReloadWorkflow builds the same name
                        // from the definition id.
                        var hostTypeName = XName.Get("Dralalio_Worklow_" + sWorkflowDefinitionId, typeof(DynamicActivity).FullName);
                        wfHostTypeName = hostTypeName;
                        var owner = new CreateWorkflowOwnerCommand();
                        owner.InstanceOwnerMetadata.Add(WorkflowHostTypePropertyName, new InstanceValue(hostTypeName));
                        // The owner registration must finish within 30 seconds; the returned owner
                        // becomes the store's default owner for the wait below.
                        store.DefaultInstanceOwner = store.Execute(ownerHandle, owner, TimeSpan.FromSeconds(30)).InstanceOwner;

                        // Blocks this task's thread until the store reports persistence events for
                        // this owner.
                        WaitForRunnableInstance(store, ownerHandle);
                        Console.WriteLine("=> RunnableInstance available..." + sWorkflowDefinitionId);
                        // The reload runs inside the scope returned by TryEnter, which is disposed
                        // right after the reload or its error handling.
                        using (var criticalSection = _shutDownCriticalSections.TryEnter())
                        {
                            try
                            {
                                ReloadWorkflow(sWorkflowDefinitionId);
                            }
                            catch (Exception Exc)
                            {
                                UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.UAApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.eError, string.Format("Fehler beim Aufwecken der Instance : {0}\nDetails : {1}", sWorkflowDefinitionId, Exc.ToString()));                                
                                // After a failed reload, runnable-table rows without an instance
                                // row are removed from the store.
                                PruefeStoreKonsistenz(sWorkflowDefinitionId);
                            }
                        }
                        // Pauses 3 seconds before registering a new owner and waiting again.
                        System.Threading.Thread.Sleep(3000);
                    }
                });
                _waitForEventsTasks.Add(sWorkflowDefinitionId, task);
            }
        }
        
        /// <summary>
        /// Looks for rows in RunnableInstancesTable whose SurrogateInstanceId has no row in
        /// InstancesTable, and deletes each one after logging it. Errors are only logged.
        /// </summary>
        private void PruefeStoreKonsistenz(string sWorkflowDefinitionId)
        {
            try
            {
                // The lock is shared by all wait loops, so only one cleanup runs at a time even
                // when several definitions fail together.
                lock (Lock_PruefeStoreKonsistenz)
                {
                    using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(CWFDataHelper.GetPersistenceConnStr(_serverConfig)))
                    {
                        con.Open();
                        System.Data.SqlClient.SqlCommand test = new System.Data.SqlClient.SqlCommand("", con);
                        // The NOT IN subquery returns the runnable rows whose surrogate id no
                        // longer exists among the instances.
                        test.CommandText = @"select runnables.[SurrogateInstanceId]

    from [System.Activities.DurableInstancing].[RunnableInstancesTable] as runnables
where runnables.[SurrogateInstanceId]
        not in
(
	select[System.Activities.DurableInstancing].[InstancesTable].SurrogateInstanceId from [System.Activities.DurableInstancing].[InstancesTable]
)";
                        List<string> surrogateIdsOhneInstance = new List<string>();
                        using (var rd = test.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                surrogateIdsOhneInstance.Add(rd["SurrogateInstanceId"].ToString());
                            }
                        }

                        // Deletes are issued one by one with a bound @SurrogateInstanceId; each
                        // log entry carries the definition id that triggered the check.
                        foreach (var item in surrogateIdsOhneInstance)
                        {
                            UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.UAApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.eError, string.Format("Instance : {0}\n\tInkonsistente SurrogateInstanceId wird gelöscht {1}", sWorkflowDefinitionId, item));
                            Console.WriteLine("Inkonsistente SurrogateInstanceId: " + item);
                            System.Data.SqlClient.SqlCommand cmdKonsistenteSurrogateIdLoeschen = new System.Data.SqlClient.SqlCommand("", con);
                            cmdKonsistenteSurrogateIdLoeschen.CommandText = "delete from [System.Activities.DurableInstancing].[RunnableInstancesTable] where [System.Activities.DurableInstancing].[RunnableInstancesTable].[SurrogateInstanceId] = @SurrogateInstanceId";
                            cmdKonsistenteSurrogateIdLoeschen.Parameters.AddWithValue("@SurrogateInstanceId", item);
                            cmdKonsistenteSurrogateIdLoeschen.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception exInner)
            {
                UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.UAApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.eError, string.Format("Fehler beim prüfen der SqlInstanceStore auf konsistenz. Bei dem WorkflowHostType {0}\nDetails: {1}", sWorkflowDefinitionId, exInner.ToString()));
            }
        }

        /// <summary>
        /// Reads the definition's WFPOOL row and loads its XAML. It then binds a
        /// WorkflowApplication to a store owned under this definition's host type, loads the next
        /// runnable instance and runs it. The calling thread blocks until the instance unloads or
        /// aborts, then frees the store.
        /// </summary>
        private void ReloadWorkflow(string sWorkflowDefinitionId)
        {
            var resetEvent = new System.Threading.AutoResetEvent(false);

            String sTemplate_ID = String.Empty;
            String sXAML = String.Empty;
            String strSYS_ID_UserLess = String.Empty;
            String sWorkflowName = String.Empty;

            Activity workflowDefinition = null;

            using (OdbcConnection conUnides = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conUnides.Open();

                OdbcCommand cmd = new OdbcCommand("", conUnides);
                cmd.CommandText = "SELECT * FROM WFPOOL WHERE SYS_ID = ?";
                cmd.Parameters.AddWithValue("", sWorkflowDefinitionId);

                OdbcDataReader dr = cmd.ExecuteReader();

                // When no row matches, all four values stay empty and the XAML path becomes
                // WorkflowDir itself.
                if (dr.Read())
                {
                    sTemplate_ID = dr["TEMPLATE_ID"].ToString();
                    sXAML = dr["XAML"].ToString();
                    strSYS_ID_UserLess = dr["SYS_ID"].ToString();
                    sWorkflowName = dr["NAME"].ToString();
                }

                // The reader is closed before the connection, and both are closed before the XAML
                // is loaded.
                if (!dr.IsClosed)
                    dr.Close();

                if (conUnides.State == System.Data.ConnectionState.Open)
                    conUnides.Close();

                var xamlPath = Path.Combine(_serverConfig.WorkflowDir, sXAML);
                workflowDefinition = null;
                try
                {
                    workflowDefinition = LoadXAML(xamlPath);
                }
                catch (Exception Ex)
                {
                }
            }

            WorkflowApplication wrapper = new WorkflowApplication(workflowDefinition);

            // The store owner and the instance values use this definition's host type, so the
            // runnable instance loaded below belongs to this definition.
            XName hostTypeName = XName.Get("Dralalio_Worklow_" + sWorkflowDefinitionId, typeof(DynamicActivity).FullName);
            InstanceHandle handle = null;
            // SetStore returns the store and its owner handle; the handle is freed at the end
            // through FreeStore.
            wrapper.InstanceStore = SetStore(out handle, hostTypeName);

            // The host type is also stored with the instance, so it stays tied to this
            // definition's owner when it is persisted again.
            var initialValues = new Dictionary<XName, object>
			{
				{WorkflowHostTypePropertyName, hostTypeName}
			};

            // The tracking participant and the extern-job extension must be added before Run so
            // the running instance can use them.
            var participant = BuildTrackingParticipant();
            wrapper.Extensions.Add(participant);

            var eventExtensionTrigger = new WFExternJobEventExtension();
            // Extern job requests raised by activities in the instance go to
            // WfEventExtension_ExternJobData.
            eventExtensionTrigger.ExternJobData += WfEventExtension_ExternJobData;
            wrapper.Extensions.Add(eventExtensionTrigger);

            wrapper.AddInitialInstanceValues(initialValues);
            // These handlers are set before Run, so an instance that goes idle or unloads very
            // quickly cannot raise its events before the handlers are attached.
            wrapper.PersistableIdle = (e) =>
            {
                Console.WriteLine("PersistableIdle    ....." + e.InstanceId);
                // Unloading on persistable idle writes the instance back to the store. That raises
                // Unloaded, which releases the wait below.
                return PersistableIdleAction.Unload;
            };
            // The workflow runtime raises Unloaded after Completed, so a finished instance also
            // reaches the Unloaded handler that sets the event.
            wrapper.Completed = (e) => {
                Console.WriteLine("Unloaded+Completed    ....." + e.InstanceId);
            };
            // Sets the event on abort as well, so the waiting task thread is not blocked forever.
            wrapper.Aborted = delegate (WorkflowApplicationAbortedEventArgs e)
            {
                resetEvent.Set();
            };

            // Set up a delegate for the Idle handler.
            wrapper.Idle = delegate (WorkflowApplicationIdleEventArgs e)
            {
            };

            // Set up a delegate for the Unloaded handler.
            wrapper.Unloaded = delegate (WorkflowApplicationEventArgs e)
            {
                // Either this handler or Aborted ends the wait on resetEvent.
                Console.WriteLine("Unloaded....." + e.InstanceId);
                resetEvent.Set();
            };

            // Picks the next runnable instance that belongs to this store's owner, then starts it
            // running.
            wrapper.LoadRunnableInstance();
            wrapper.Run();

            var id = wrapper.Id;

            // Blocks until Unloaded or Aborted fires; only after that is the store freed.
            resetEvent.WaitOne();
            FreeStore(wrapper.InstanceStore, handle);
        }
        #endregion
        #endregion

        /// <summary>
        /// Blocks with TimeSpan.MaxValue, that is, with no time limit. It returns as soon as
        /// HasRunnableWorkflowEvent appears among the events. If the returned events do not include
        /// it, the method also returns after the loop, so the caller goes on to reload in either
        /// case.
        /// </summary>
        private static void WaitForRunnableInstance(InstanceStore store, InstanceHandle ownerHandle)
        {
            IEnumerable<InstancePersistenceEvent> events = store.WaitForEvents(ownerHandle, TimeSpan.MaxValue);

            // Handle events
            foreach (InstancePersistenceEvent evt in events)
            {
                if (evt.Equals(HasRunnableWorkflowEvent.Value))
                {
                    return;
                }
            }
        }
    }
}
