/*
 * Accepts jobs and files through the service interface and turns them into workflow runs.
 * DoJobJCharger and DoJobSS500 look up the system stack, build a folder document and attach each
 * listed page's files from the load-ID path. They then call DoJob, which resolves and loads the
 * workflow assembly, creates an instance under _jobCreatorLock and queues its start on either the
 * non-critical or the critical queue, depending on the activities the workflow contains.
 * StoreOrigin archives each page's original file and reports failures as numeric codes, which
 * ProcessOriginResult turns into exceptions. PrepareShutDown sets bPrepareShutDown, which makes
 * the job entry points return early, and CanShutDown reports whether critical workflows are still
 * running.
 */
using common_cs;
using common_cs.WFItemManager;
using common_cs.WFJobManagment;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using static Dralalio.Common.Archive;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Helpers;
using UAManagement.Jobs;
using UAManagement.Logging;
using UAManagement.Server;

namespace UAServiceLib
{
    public partial class ServiceUA : IServiceUA
    {
        /// <summary>
        /// Writes the supplied bytes to a temporary file, attaches that file to the page with the
        /// given document kind and creator, and reports the outcome in a BoolResult. The temporary
        /// folder is removed in every case, including the early returns.
        /// </summary>
        public BoolResult AddFileItemEx(string sPageId, DOK_ART dokArt, byte[] DataBytes, string sFullFilename, string sErsteller)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            BoolResult _Result = new BoolResult();
            string sTempDirFolder = "";
            try
            {
                // DoJob holds the same lock while it creates a workflow instance, so adding a file
                // item and creating a job never interleave.
                lock (_jobCreatorLock)
                {
                    //H0244
                    CPage capPage = CPage.GetFromId(_SystemContext.Data.GetBaseSystemContext(), sPageId);
                    // At this point sTempDirFolder is still empty, so the finally block finds no
                    // folder to delete.
                    if (capPage == null)
                    {
                        _Result.Result = false;
                        _Result.Error = new CManageError(String.Format("Fehler beim Bilden der Page : {0}", sPageId));
                        return _Result;
                    }
                    // The file name is cleaned before it becomes part of the temporary path below.
                    sFullFilename = CHelpFunctions.GetSafeFilename(sFullFilename);

                    string sTempDir = Path.Combine(Path.GetTempPath(), "JobServer");
                    if (!Directory.Exists(sTempDir))
                    {
                        Directory.CreateDirectory(sTempDir);
                    }
                    // Each call gets its own GUID-named folder under %TEMP%\JobServer, so the
                    // CreateNew open below does not collide with files from other calls.
                    string sTmpDirGuid = Guid.NewGuid().ToString("N");
                    sTempDirFolder = Path.Combine(sTempDir, sTmpDirGuid);
                    if (!Directory.Exists(sTempDirFolder))
                    {
                        Directory.CreateDirectory(sTempDirFolder);
                    }

                    string sTempFullFileName = Path.Combine(sTempDirFolder, sFullFilename);

                    try
                    {
                        // FileMode.CreateNew throws if the file already exists. The encoding
                        // passed to BinaryWriter only affects string writes, so the byte array is
                        // written unchanged.
                        BinaryWriter writer = new BinaryWriter(File.Open(sTempFullFileName, FileMode.CreateNew), Encoding.Default);
                        writer.Write(DataBytes);
                        writer.Close();
                    }
                    catch (Exception e)
                    {
                        LogServiceLog(String.Format("Fehler beim Datei-Zugriff auf : {0} - Details : {1}", sTempFullFileName, e.ToString()), LogEntryType.Error);
                        _Result.Result = false;
                        _Result.Error = new CManageError(String.Format("Fehler beim Datei-Zugriff auf : {0}", sTempFullFileName));
                        return _Result;
                    }
                    var fi = new FileInfo(sTempFullFileName);
                    // The page's AddFileItem result becomes the call's result directly. The file
                    // must still exist on disk at this point, which is why it is deleted only
                    // afterwards.
                    _Result.Result = capPage.AddFileItem(fi, dokArt, sErsteller);
                    if (!_Result.Result)
                    {
                        LogServiceLog(String.Format("Fehler beim Erstellen des FileItem-Objektes: '{0}'", sTempFullFileName), LogEntryType.Error);
                        _Result.Error = new CManageError(String.Format("Fehler beim Erstellen des FileItem-Objektes: '{0}'", sTempFullFileName));
                        return _Result;
                    }
                    // Only the file is removed here. The surrounding GUID folder is removed by the
                    // finally block.
                    if (File.Exists(sTempFullFileName))
                    {
                        File.Delete(sTempFullFileName);
                    }
                    //H0244
                }
            }
            catch (Exception ex)
            {
                LogServiceLog(String.Format("Fehler in der AddFileItemEx-Methode: '{0}'", ex.ToString()), LogEntryType.Error);
                ReportCriticalError(string.Format("Fehler in der AddFileItemEx-Methode: '{0}'", ex.ToString()));
                _Result.Error = new CManageError(String.Format("Fehler in der AddFileItemEx-Methode: '{0}'", ex.ToString()));
                return _Result;
            }
            finally
            {
                // Runs after every return path above, deleting the per-call folder recursively
                // with anything still left in it, for example after a failed AddFileItem.
                if (Directory.Exists(sTempDirFolder))
                {
                    Directory.Delete(sTempDirFolder, true);
                }
            }

            return _Result;
        }


        /// <summary>
        /// Builds a folder from a page list in which each entry may name up to four files, then
        /// starts the job through DoJob. For example, StrPages "a.png:a_t.png:a.xml;b.png" gives
        /// page 1 with an original, a thumbnail and a full-text file, and page 2 with only an
        /// original. The result is the workflow instance id, "NOK" on any failure, or whatever
        /// DoJob returns.
        /// </summary>
        public string DoJobJCharger(JobData jobby)
        {
            // Unlike DoJob, which returns an empty string during shutdown, this entry point
            // returns "NOK".
            if (bPrepareShutDown) return "NOK";

            string sFolderId = string.Empty;
            string sJobId = string.Empty;
            try
            {
                OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                try
                {
                    con.Open();
                }
                catch (Exception)
                {

                    // The original exception is replaced by a generic one. The outer catch turns
                    // it into "NOK".
                    throw new Exception("Verbindung zur Datenbank kann nicht hergestellt werden.");
                }

                // The system stack id must be known first, because BuildFolderDoc places the new
                // folder on that stack.
                string sSystemStack = GetSystemStackFromJobby(jobby, con);

                sFolderId = BuildFolderDoc(sSystemStack, jobby.StrFolderGuid, jobby, con);
                string sPath = GetLOIDPathFromFolderGuid();
                // Pages are separated by ';' and empty entries are skipped, so a trailing ';' is
                // harmless.
                string[] sPageList = jobby.StrPages.Split(';');
                int nCount = 1;
                foreach (string strPage in sPageList)
                {
                    if (!string.IsNullOrEmpty(strPage))
                    {
                        // nCount only advances for non-empty entries, so "a;;b" still yields page
                        // numbers 1 and 2.
                        CPage page = CPage.AddNew(_SystemContext.Data.GetBaseSystemContext(), sFolderId, nCount, con);
                        string[] sPngAndXml = strPage.Split(':');
                        foreach (string sPart in sPngAndXml)
                        {
                            // Every non-empty part is resolved and checked against the _ocrin
                            // directory before any file of the page is added. A part containing
                            // "..\" that leaves that directory aborts the whole job.
                            if (!string.IsNullOrEmpty(sPart) && !IsPathInsideDirectory(sPath + "\\_ocrin", sPath + "\\_ocrin\\" + sPart))
                            {
                                throw new Exception("Ungültiger Dateiname in der Seitenliste.");
                            }
                        }
                        // The first part is always taken as the original image from _ocrin. The
                        // later positions are optional and map to fixed folders: thumbnail in
                        // thmb, full text in _ocrout, RDATA in RDATA.
                        FileInfo orgininPath = new FileInfo(sPath + "\\_ocrin\\" + sPngAndXml[0]);
                        page.AddFileItem(orgininPath, DOK_ART.ORIGINAL, jobby.StrAbsender, con);
                        if (sPngAndXml.Length > 1 && !string.IsNullOrEmpty(sPngAndXml[1]))
                        {
                            FileInfo thumbnail = new FileInfo(sPath + "\\thmb\\" + sPngAndXml[1]);
                            page.AddFileItem(thumbnail, DOK_ART.THUMBNAIL, jobby.StrAbsender, con);
                        }
                        if (sPngAndXml.Length > 2 && !string.IsNullOrEmpty(sPngAndXml[2]))
                        {
                            FileInfo xml = new FileInfo(sPath + "\\_ocrout\\" + sPngAndXml[2]);
                            page.AddFileItem(xml, DOK_ART.FULLTEXT, jobby.StrAbsender, con);
                        }
                        if (sPngAndXml.Length > 3 && !string.IsNullOrEmpty(sPngAndXml[3]))
                        {
                            FileInfo text = new FileInfo(sPath + "\\RDATA\\" + sPngAndXml[3]);
                            page.AddFileItem(text, DOK_ART.RDATA, jobby.StrAbsender, con);
                        }
                        nCount++;
                    }
                }
                // The connection is closed before DoJob, which opens its own connections.
                con.Close();
                sJobId = DoJob(jobby);
            }
            catch (Exception)
            {
                // Any failure above, including one from DoJob, marks the job "NOK" and removes the
                // folder created for it from the database.
                sJobId = "NOK";
                DeleteFolderFromDB(jobby);
            }
            return sJobId;
        }


        /// <summary>
        /// Chooses the system stack by module and returns its id. StrMandant "-1" selects module 1;
        /// any other value, including text that does not parse (TryParse leaves 0), selects module
        /// 0.
        /// </summary>
        private string GetSystemStackFromJobby(JobData jobby, OdbcConnection con)
        {
            int retValue = 0;
            int.TryParse(jobby.StrMandant, out retValue);
            int iStapelArt = 0;

            if (retValue != -1)
            {
                iStapelArt = 0;
            }
            else
            {
                iStapelArt = 1;
            }

            // For the DUPLO accounting mode the business number is forced to 1 on the job itself,
            // so the value carries on into BuildFolderDoc and DoJob.
            if(_SystemContext.Data.Fibu == FIBU.DUPLO)
            {
                jobby.BetriebNr = 1;
            }

            // Reads only the first row of SYS_STAPEL with ART=2 and the chosen MODUL. Any further
            // matching rows are ignored.
            OdbcCommand cmd = new OdbcCommand(string.Format("SELECT ID FROM SYS_STAPEL WHERE ART=2 AND MODUL={0}", iStapelArt), con);
            OdbcDataReader reader = cmd.ExecuteReader();
            string sSystemStack = string.Empty;
            if (reader.Read())
            {
                sSystemStack = reader["ID"].ToString();
            }
            reader.Close();

            // No matching row means no stack id. The exception reaches the caller's catch and
            // turns the job into "NOK".
            if (string.IsNullOrEmpty(sSystemStack))
            {
                throw new Exception("SYSTEM-Stapel konnte nicht Initialisiert werden.");
            }

            return sSystemStack;
        }

        /// <summary>
        /// Like DoJobJCharger, but each page-list entry is a single image file in _ocrin that
        /// AddPage turns into a page. It also picks a default workflow when none was given.
        /// </summary>
        public string DoJobSS500(JobData jobby)
        {
            if (bPrepareShutDown) return "NOK";

            string sFolderId = string.Empty;
            string sJobId = string.Empty;
            try
            {
                OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                try
                {
                    con.Open();
                }
                catch (Exception)
                {

                    throw new Exception("Verbindung zur Datenbank kann nicht hergestellt werden.");
                }


                string sSystemStack = GetSystemStackFromJobby(jobby, con);
                if (string.IsNullOrEmpty(sSystemStack))
                {
                    throw new Exception("SYSTEM-Stapel konnte nicht Initialisiert werden.");
                }
                int retValue = 0;
                int.TryParse(jobby.StrMandant, out retValue);
		// The default is chosen only if StrNextWorkFlow is empty. Example: StrMandant "abc"
		// (parses to 0) with Kanzlei 0 selects \Allgemein\ocrSS500.dll, while StrMandant "12" or
		// any Kanzlei above 0 selects \Rechnungswesen\ocrSS500.dll.
		if(retValue <= 0 && jobby.Kanzlei <= 0){
			if (string.IsNullOrEmpty(jobby.StrNextWorkFlow))
			{
			    jobby.StrNextWorkFlow = "\\Allgemein\\ocrSS500.dll";
			}
		}else{
		    if (string.IsNullOrEmpty(jobby.StrNextWorkFlow))
		       {
		           jobby.StrNextWorkFlow = "\\Rechnungswesen\\ocrSS500.dll";
		       }
		}

    
                sFolderId = BuildFolderDoc(sSystemStack, jobby.StrFolderGuid, jobby, con);
                string sPath = GetLOIDPathFromFolderGuid();
                string[] sPageList = jobby.StrPages.Split(';');
                int nCount = 1;
                foreach (string page in sPageList)
                {
                    if (!string.IsNullOrEmpty(page))
                    {
                        // Here the whole entry is the file name, so a single traversal check
                        // covers it.
                        string sPngOrJpg = sPath + "\\_ocrin\\" + page;
                        if (!IsPathInsideDirectory(sPath + "\\_ocrin", sPngOrJpg))
                        {
                            throw new Exception("Ungültiger Dateiname in der Seitenliste.");
                        }
                            AddPage(sFolderId, sPngOrJpg, nCount, sPath, jobby);
                        nCount++;
                    }
                }
                con.Close();
                sJobId = DoJob(jobby);
            }
            catch (Exception)
            {
                sJobId = "NOK";
                DeleteFolderFromDB(jobby);
            }
            return sJobId;
        }

        /// <summary>
        /// Resolves the workflow named by StrNextWorkFlow, loads its assembly, creates an instance
        /// under _jobCreatorLock and queues its start. Returns the instance id. It returns an empty
        /// string when shutting down or when the assembly cannot be loaded, and also when creation
        /// fails.
        /// </summary>
        public string DoJob(JobData jobby)
        {
            if (bPrepareShutDown) return String.Empty;

            string sJobId = "";
            try
            {
                // Failures while syncing workflows are ignored, so the job still runs against
                // whatever workflow files are already present.
                this.SyncWorkflows();
            }
            catch (Exception)
            {


            }
            // Same DUPLO rule as GetSystemStackFromJobby, but applied only when no business number
            // was set.
            if (_SystemContext.Data.Fibu == FIBU.DUPLO && jobby.BetriebNr == 0)
            {
                jobby.BetriebNr = 1;
            }

            try
            {
                Dictionary<String, Object> dic = new Dictionary<string, object>();
                Type WFType = null;
                bool bCanStart = false;
                WorkflowInstance instance = null;
                // Only the preparation and instance creation are serialized. Starting the instance
                // happens on a queue after the lock is released.
                lock (_jobCreatorLock)
                {
                    LogIncomingJobs(jobby);
                    PrintInfo(new System.Diagnostics.StackTrace());
                    Console.WriteLine("Selected Workflow: " + jobby.StrNextWorkFlow);
                    Assembly SampleAssembly = null;

                    try
                    {
                        using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                        {
                            con.Open();
                            // The folder is marked with type 4 and renamed to the job description.
                            // A missing folder or a database error is swallowed and does not stop
                            // the job.
                            FolderInfo fi = Folder.GetById(jobby.StrFolderGuid, con);
                            if (fi.Error == null)
                            {
                                fi.FolderType = 4; //Manual (ClassFactory.cs)
                                fi.NAME = jobby.StrBeschreibung;
                                Folder.Modify(fi, con);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    jobby.StrDirPoolName = common_cs.CHelpers.CleanPath(serverConfig.Data.WorkflowDirectory);

                    jobby.StrStatus = "In Bearbeitung...";
                    jobby.SystemContext = _SystemContext;
                    // The job object is handed to the workflow through this dictionary under the
                    // key "Jobby".
                    dic.Add("Jobby", jobby);
                    String strUniRootDir = "c:\\Dralalio\\WF";

                    strUniRootDir = common_cs.CHelpers.CleanPath(serverConfig.Data.WorkflowDirectory);

                    // Loads the known workflows of the job's module. They are used below to map
                    // the requested workflow to its registered type path by display name.
                    CWFItemManager wfItemManager = new CWFItemManager(strUniRootDir, _SystemContext);
                    wfItemManager.GetWorkflows((common_cs.WF_MODUL)jobby.WFModul);
                    string confWorkflowPath = string.Empty;
                    Console.Write("{0, -30}", "Search for Alias");
                    DirectoryInfo di = new DirectoryInfo(jobby.StrNextWorkFlow);
                    // Example: with root C:\WF and StrNextWorkFlow "\Allgemein\ocrSS500.dll",
                    // sWFSearched is C:\WF\Allgemein\ocrSS500.dll, and di.Parent.Name is
                    // "Allgemein".
                    var sWFSearched = Path.Combine(strUniRootDir, jobby.StrNextWorkFlow.TrimStart('/', '\\'));
                    WorkflowAliasEntry wfAliasEntry = null;
                    if (serverConfig.Data.WorkflowAlias != null)
                    {
                        // An alias applies only if both its Modul/Workflow combination equals the
                        // requested path and its Modul equals the requested file's parent folder
                        // name. The first match wins.
                        wfAliasEntry = serverConfig.Data.WorkflowAlias.Where(c => Path.Combine(strUniRootDir, c.Modul, c.Workflow).Equals(sWFSearched) && di.Parent.Name.Equals(c.Modul)).FirstOrDefault();
                    }

                    if (wfAliasEntry == null)
                    {
                        Console.WriteLine("{0, 5}", "Not Found");
                        confWorkflowPath = Path.Combine(strUniRootDir, jobby.StrNextWorkFlow);
                    }
                    else
                    {
                        Console.WriteLine("{0, 5}", $"Found {wfAliasEntry.Modul} - {wfAliasEntry.Alias}");
                        confWorkflowPath = Path.Combine(strUniRootDir, wfAliasEntry.Modul, wfAliasEntry.Alias);
                        // If the alias target file is missing, the originally requested workflow
                        // is used instead.
                        if (!File.Exists(confWorkflowPath))
                        {
                            confWorkflowPath = Path.Combine(strUniRootDir, jobby.StrNextWorkFlow);
                        }
                    }


                    var wf = new WFItem(confWorkflowPath, (common_cs.WF_MODUL)jobby.WFModul);

                    // The first registered workflow with the same display name replaces
                    // StrNextWorkFlow with its type path. Without a match the requested path is
                    // kept.
                    foreach (var item in wfItemManager.Workflows)
                    {
                        if (wf.WFDisplayName.Equals(item.WFDisplayName))
                        {
                            jobby.StrNextWorkFlow = item.TypeWFPath;
                            break;
                        }
                    }

                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine("Running Workflow : " + strUniRootDir + jobby.StrNextWorkFlow);
                    Console.ForegroundColor = ConsoleColor.Gray;

                    try
                    {
                        // The root and the workflow path are concatenated, not combined, and the
                        // result must resolve inside the workflow directory before any assembly is
                        // loaded.
                        if (!IsPathInsideDirectory(strUniRootDir, strUniRootDir + jobby.StrNextWorkFlow))
                        {
                            throw new Exception("Der Workflow liegt nicht im Workflow-Verzeichnis.");
                        }
                        SampleAssembly =
                            Assembly.LoadFile(strUniRootDir + jobby.StrNextWorkFlow);

                        // The workflow class is looked up by this fixed type name. GetType returns
                        // null if the assembly has no such type.
                        WFType = SampleAssembly.GetType("UA.Dralalio_WF1");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                        // A load failure is reported and the method returns an empty id without
                        // creating or queuing anything.
                        sJobId = string.Empty;
                        ReportCriticalError(String.Format("Job : {0} konnte nicht geladen werden.\nDetails : {1}\n\nStellen Sie sicher das die benötigten Versionen der Assemblys auf der Maschine vorhanden sind mit dem der Job erstellt wurde.", strUniRootDir + jobby.StrNextWorkFlow, ex.Message));
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.WriteLine("Error loading Workflow : " + strUniRootDir + jobby.StrNextWorkFlow);
                        Console.ForegroundColor = ConsoleColor.Gray;
                        return sJobId;
                    }
                    // Workflows containing OCR, analysis, extraction, PDF or archiving activities
                    // go to the critical queue. All others may start on the non-critical queue.
                    bCanStart = CanStartWorkflowDirectly(WFType);


                    instance = CreateWorkflowInstance(null, dic, jobby, WFType);
                }

                // The id is known as soon as the instance exists, so it can be returned before the
                // queued start has run.
                sJobId = instance.InstanceId.ToString();

                #region "Critical Flow"
                if (bCanStart)
                {
                    this.Add2NoneCriticalQueue(() =>
                                    {
                                        StartJobInstance(instance, dic, jobby, WFType, bCanStart);
                                    });
                }
                else
                {
                    _criticalJobProcessQueue.EnqueueJob(() =>
                    {
                        StartJobInstance(instance, dic, jobby, WFType, bCanStart);
                    });
                }
                #endregion


            }
            catch (Exception ex)
            {

                // Creation failures are reported, and the job's store entry gets status 64 plus
                // the error text. A failure while updating that entry is only logged.
                ReportCriticalError(String.Format("Job : {0} konnte nicht erstellt werden\n\tMappenId : {1}\n\tAdressat : {2}\n\tMandant : {3}\n\tBetriebNr : {4}\nDetails : {5}", jobby.StrNextWorkFlow, jobby.StrFolderGuid, jobby.Adressat.Name, jobby.StrMandant, jobby.BetriebNr, ex.Message));
                try
                {
                    using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        con.Open();
                        JSJobInfo infoJob = (_jobStore as DBJobStore).GetJobInfo(jobby.InstanceID, con);
                        infoJob.Info += String.Format("Job kann nicht verarbeitet werden.\nJobname : {0} Details:{1}.", jobby.StrNextWorkFlow, ex.ToString());
                        infoJob.Status = 64;
                        (_jobStore as DBJobStore).UpdateJob(infoJob, con);
                    }
                }
                catch (Exception e)
                {
                    LogServiceLog(string.Format("Fehler beim Starten des Jobs {0} Details: {1}", jobby.StrNextWorkFlow,e.ToString()), LogEntryType.Error);
                }

            }
            return sJobId;
        }



        /// <summary>
        /// Both paths are normalized with GetFullPath, which resolves "..", and the base gets
        /// exactly one trailing separator. So C:\WF\x.dll is inside C:\WF, C:\WF\..\x.dll and
        /// C:\WF2\x.dll are not, and C:\WF itself is not. The comparison ignores case.
        /// </summary>
        private static bool IsPathInsideDirectory(string sBaseDir, string sPath)
        {
            string sBase = Path.GetFullPath(sBaseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(sPath).StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Opens its own job store and writes the status if the job is found without error. A true
        /// result only means no exception occurred, not that a row was changed.
        /// </summary>
        public bool SetJobStatus(string sJobId, JobStatus status)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    DBJobStore jobStore = new DBJobStore(_SystemContext);
                    JSJobInfo job = jobStore.GetJobInfo(sJobId, con);
                    // An unknown id or a lookup error leaves the store untouched and still returns
                    // true.
                    if (job != null && job.Error == null)
                    {
                        job.Status = (int)status;
                        jobStore.UpdateJob(job, con);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Auswertung eines Ergebnisses
        /// </summary>
        /// <param name="nRetValue"></param>
        /// <returns></returns>
        private Exception ProcessOriginResult(string sFolderId, int nRetValue)
        {
            // Maps StoreOrigin's return codes to exceptions carrying the folder id. 0 and any code
            // outside -1 to -5 yield null.
            if (nRetValue == 0) return null;
            Exception exc = null;
            switch (nRetValue)
            {
                case -1:
                    exc = new Exception(String.Format("Automatisches Speichern der Daten.\nFehler beim Verarbeiten der Mappendaten.\nMappenId : {0}\n", sFolderId));
                    break;
                case -2:
                    exc = new Exception(String.Format("Automatisches Speichern der Daten.\nFehler beim öffnen der Datenbank.\nMappenId : {0}\n", sFolderId));
                    break;
                case -3:
                    exc = new Exception(String.Format("Automatisches Speichern der Daten.\nFehler beim Archivieren der Mappendaten.\nMappenId : {0}\n", sFolderId));
                    break;
                case -4:
                    exc = new Exception(String.Format("Automatisches Speichern der Daten.\nAllgemeiner Fehler.\nMappenId : {0}\n", sFolderId));
                    break;
                case -5:
                    exc = new Exception(String.Format("Automatisches Speichern der Daten.\nFehler bei page.DocFile.GetFile().\nMappenId : {0}\n", sFolderId));
                    break;
                default:
                    break;
            }
            return exc;
        }
        /// <summary>
        /// Funktion zum Automatischen Speichern der Original-Auftraggeber Datei.
        /// </summary>
        /// <param name="sFolderId">Die Mappen-Id zum direkten Laden aus dem SystemStapel</param>
        /// <param name="Modul">Das Modul (Nutzdokumente oder Rechnungswesen)</param>
        /// <returns>
        /// 0 = Verarbeitung abgeschlossen
        /// -1 = Fehler beim Verarbeiten der Mappendaten.
        /// -2 = Fehler beim öffnen der Datenbank.
        /// -3 = Fehler beim Archivieren der Mappendaten.
        /// -4 = Allgemeiner Fehler
        /// -5 = Fehler bei page.DocFile.GetFile()
        /// </returns>
        private int StoreOrigin(string sFolderId, int Modul, bool bIsCritical)
        {
            // Codes other than NUTZERDOKUMENTE and Rechungswesen keep the default NutzerDokumente.
            UniarchModul unarchModul = UniarchModul.NutzerDokumente;
            WF_MODUL wFModule = (WF_MODUL)Modul;
            switch (wFModule)
            {
                case WF_MODUL.NUTZERDOKUMENTE:
                    unarchModul = UniarchModul.NutzerDokumente;
                    break;
                case WF_MODUL.Rechungswesen:
                    unarchModul = UniarchModul.Rechnungswesen;
                    break;
                default:
                    break;
            }
            // The module's keep-origin policy decides, per file, whether an original is archived
            // at all.
            KeepOrigin orignPolicy = CSysOrigin.GetOrigin(unarchModul, _SystemContext);
            Console.Write("{0, -30}", String.Format("Property AutoStoreOrigin {0}", unarchModul));
            Console.WriteLine("{0, 5}", orignPolicy.ToString());
            // Returns -1 if the folder cannot be reloaded. GetFolder throws instead when the
            // system stack itself is missing, and that exception reaches the caller of
            // StoreOrigin.
            CFolder folder = GetFolder(sFolderId, unarchModul);
            if (folder == null)
            {
                string sInfo = String.Format("(StoreOrigin) GetFolderFromId : {0} failed", sFolderId);
                Console.WriteLine(sInfo);
                LogPool.Get(ProductName.W6UASRV).WriteLogEntry(LogEntryType.Error, sInfo);

                return -1;
            }
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {

                    con.Open();
                }
                catch (Exception)
                {
                    string sInfo = String.Format("(StoreOrigin) Error open Database");
                    Console.WriteLine(sInfo);
                    LogPool.Get(ProductName.W6UASRV).WriteLogEntry(LogEntryType.Error, sInfo);

                    return -2;
                }

                Console.WriteLine("AutoStoreOrigin");
                // A fresh GUID-named temporary folder receives the page files extracted from the
                // archive.
                string sTempDirFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                if (!Directory.Exists(sTempDirFolder))
                {
                    Directory.CreateDirectory(sTempDirFolder);
                }

                foreach (CCapUDDocument doku in folder.ItemCollection)
                {
                    foreach (CPage page in doku.ItemCollection)
                    {
                        // During shutdown the method stops between pages and reports 0, as if
                        // processing had finished.
                        if(bPrepareShutDown) return 0;
                        Console.Write("{0, -50}", String.Format("  Page {0}", page.Data.SYS_ID));
                        // A page that already references an original is skipped, so repeated calls
                        // do not archive it twice.
                        if (!string.IsNullOrEmpty(page.Data.ORGINAL)) //Falls bereits ein Original DAD vorhanden ist
                        {
                            Console.WriteLine("{0, 5}", "Already Stored");
                            continue;
                        }
                        // A page whose file cannot be extracted stops the whole run with -5.
                        FileInfo fi = page.DocFile.GetFile(sTempDirFolder);
                        if (fi == null)
                        {

                            return -5;
                        }
                        if (CSysOrigin.MustKeepOrigin(unarchModul, fi.FullName, orignPolicy) && string.IsNullOrEmpty(page.Data.ORGINAL))
                        {
                            //Datei nach DATEINAME umbenennen
                            string sTmpPath = Path.Combine(fi.DirectoryName, CHelpFunctions.GetSafeFilename(page.DocFile.Data.DATEINAME));
                            // The extracted file is renamed to the page's cleaned DATEINAME, so
                            // the archived original carries the recorded file name.
                            File.Move(fi.FullName, sTmpPath);
                            try
                            {
                                CSysOrigin.StoreOriginResult result = CSysOrigin.Store(_SystemContext, unarchModul, new FileInfo(sTmpPath), page.DocFile.Data.ERSTELLER, con);
                                // An archive result other than OK removes the temporary folder and
                                // returns -3. Pages processed earlier keep their stored origin.
                                if (result.ArchiveResult != ArchiveNewDocumentResult.OK)
                                {
                                    Console.WriteLine("{0, 5}", "Failure");
                                    LogPool.Get(ProductName.W6UASRV).WriteLogEntry(LogEntryType.Error, String.Format("Fehler beim Archivieren der Origin : {0} - PageId : {1}", result.ArchiveResult, page.Data.SYS_ID));
                                    try
                                    {
                                        if (Directory.Exists(sTempDirFolder))
                                        {
                                            Directory.Delete(sTempDirFolder, true);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    return -3;
                                }

                                Console.WriteLine("{0, 5}", "OK");
                                if (!string.IsNullOrEmpty(result.OriginId))
                                {
                                    // The page row is updated only when the archive returned an
                                    // origin id. The returned data replaces the page's cached
                                    // data.
                                    page.Data = page.UpdateOrigin(result.OriginId, con);
                                }
                                if (File.Exists(sTmpPath))
                                    try
                                    {
                                        File.Delete(sTmpPath);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine("Error delete TmpFile : {0} - {1} ", sTmpPath, ex.Message);
                                    }
                            }
                            catch (Exception ex)
                            {
                                // Any exception while storing or updating yields -4 after the
                                // temporary folder is removed.
                                string sInfo = String.Format("(StoreOrigin) Store : {0} failed", ex.Message);
                                Console.WriteLine(sInfo);
                                LogPool.Get(ProductName.W6UASRV).WriteLogEntry(LogEntryType.Error, sInfo);
                                if (Directory.Exists(sTempDirFolder))
                                {
                                    Directory.Delete(sTempDirFolder, true);
                                }
                                return -4;
                            }
                        }
                        else
                        {
                            Console.WriteLine("{0, 5}", "Already Stored");
                        }
                    }
                }

                // Cleanup failures at the end are ignored, so a leftover temporary folder does not
                // change the result 0.
                try
                {
                    if (Directory.Exists(sTempDirFolder))
                    {
                        Directory.Delete(sTempDirFolder, true);
                    }
                }
                catch (Exception)
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// Gets the module's system stack, registers it as the loaded and active stack, and reloads
        /// the folder by id from the database. The stack must be registered and active before
        /// ReloadFolderFromDB is called. A missing stack throws.
        /// </summary>
        private CFolder GetFolder(string sFolderId, UniarchModul modul)
        {
            CSystemStackManager _StackManager = new CSystemStackManager(_SystemContext, "5973916284575656", modul);
            Console.Write("{0, -30}", String.Format("GetSystemStack", sFolderId));
            CStack stack = _StackManager.GetSystemStack();
            if (stack == null)
            {
                Console.WriteLine("{0, 5}", "Failed");
                throw new Exception("SystemStack nicht Initialisiert.");
            }
            else
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            _StackManager.Add(stack, true);
            stack.IsStructLoaded = true;
            _StackManager.ActiveStackUid = stack.Guid;
            return stack.ReloadFolderFromDB(sFolderId);

        }

        /// <summary>
        /// Creates an instance of the workflow type and inspects the activities one level inside
        /// each top-level activity. The type counts as critical if any of these has a type name
        /// containing one of the listed fragments.
        /// </summary>
        private bool IsCriticalWorkflow(Type WFType)
        {
            bool bIsCritical = false;
            try
            {
                SequenceActivity wfsa = (SequenceActivity)Activator.CreateInstance(WFType);


                bool bHelpFlag = false;
                foreach (Activity td in wfsa.Activities)
                {
                    // Each top-level activity is cast to SequenceActivity. Any other kind throws
                    // here, and the catch then treats the workflow as critical.
                    foreach (Activity ta in ((SequenceActivity)td).Activities)
                    {
                        if (ta.GetType().ToString().Contains("ConvertToTiff") ||
                            ta.GetType().ToString().Contains("Analyse") ||
                            ta.GetType().ToString().Contains("PDFActivity") ||
                            ta.GetType().ToString().Contains("ArchivFolderActivity"))
                        {
                            bIsCritical = true;
                            bHelpFlag = true;
                            // This break leaves only the inner loop. The outer loop keeps
                            // scanning, but bIsCritical stays true.
                            break;
                        }

                        if (bHelpFlag)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.W6UASRV).WriteLogEntry(LogEntryType.Debug, "CanStartWorkflowDirectly Fehler : " + ex.ToString());
                // A workflow that cannot be inspected is treated as critical.
                return true;
            }
            return bIsCritical;
        }

        /// <summary>
        /// Sets the shutdown flag first, so the job entry points and StoreOrigin stop taking work.
        /// It then stops the alive timer and resets this server's last-response entry in the
        /// database. A database error is thrown after the flag and timer have already changed.
        /// </summary>
        public bool PrepareShutDown()
        {
            bPrepareShutDown = true;

            _aliveTimer.Stop();
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Server.ResetLastResponse(serverConfig.Data.EndPoint.ServerId, con);
            }
            return true;
        }

        public bool IsShuttingDown()
        {
            return bPrepareShutDown;
        }

        /// <summary>
        /// Checked under SemaLock. Shutdown is allowed only when no critical workflows are running.
        /// Non-critical running workflows are only counted on the console and do not block it.
        /// </summary>
        public bool CanShutDown()
        {
            lock (SemaLock)
            {
                if (_dicCriticalRunningWorkflows.Count == 0)
                {
                    try
                    {
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        Console.WriteLine("Count  : {0}", _dicRunningWorkflows.Count);
                        Console.ForegroundColor = ConsoleColor.Gray;
                    }
                    catch (Exception ex)
                    {
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.WriteLine("Exception Semaphore.Release(MAX) : {0}", ex.Message);
                        Console.ForegroundColor = ConsoleColor.Gray;
                    }
                    return true;
                }
                else
                {
                    // When critical workflows are still running, their keys are printed and the
                    // method returns false.
                    foreach (var item in _dicCriticalRunningWorkflows)
                    {
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        Console.WriteLine("Critical Instance : {0}", item.Key.ToString());
                        Console.ForegroundColor = ConsoleColor.Gray;

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false if any activity one level inside the workflow's top-level sequences has a
        /// type name containing one of the listed fragments. DoJob then uses the critical queue
        /// instead of the non-critical one.
        /// </summary>
        private bool CanStartWorkflowDirectly(Type WFType)
        {
            // This call runs outside the try, so a null WFType throws here and ends in DoJob's
            // outer catch.
            PropertyInfo prop = WFType.GetProperty("Modul");
            bool bStart = true;
            try
            {
                SequenceActivity wfsa =
                    (SequenceActivity)Activator.CreateInstance(WFType);

                bool bHelpFlag = false;
                foreach (Activity td in wfsa.Activities)
                {
                    foreach (Activity ta in ((SequenceActivity)td).Activities)
                    {
                        Console.WriteLine("Activity in {0}", ta.GetType().ToString());

                        // Matching is by substring of the full type name. For example, any
                        // activity type whose name contains "Analyse" counts, whatever its
                        // namespace.
                        if (ta.GetType().ToString().Contains("OcrFolderActivity") ||
                            ta.GetType().ToString().Contains("Analyse") ||
                            ta.GetType().ToString().Contains("DataExtraction") ||
                            ta.GetType().ToString().Contains("PDFActivity") ||
                            ta.GetType().ToString().Contains("ArchivFolder"))
                        {
                            bStart = false;
                            bHelpFlag = true;
                            break;
                        }

                        if (bHelpFlag)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.W6UASRV).WriteLogEntry(LogEntryType.Debug, "CanStartWorkflowDirectly Fehler : " + ex.ToString());
                // Unlike IsCriticalWorkflow, inspection errors are logged and rethrown, so DoJob
                // fails to create the job.
                throw;
            }
            return bStart;
        }

        /// <summary>
        /// Syncs the workflow files first, then returns a manager over the cleaned workflow
        /// directory, filled with the workflows of the requested module.
        /// </summary>
        public common_cs.WFItemManager.CWFItemManager GetWFItemManagerByModul(common_cs.WF_MODUL modul)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            Console.WriteLine("Get Worflows for Modul : " + modul);
            //H0006

            this.SyncWorkflows();

            CWFItemManager wfManager = new CWFItemManager(CHelpers.CleanPath(serverConfig.Data.WorkflowDirectory), _SystemContext);
            wfManager.GetWorkflows(modul);
            return wfManager;
        }
    }
}
