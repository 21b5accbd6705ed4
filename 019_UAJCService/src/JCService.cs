/*
 * Watches configured directories, waits until each new file has reached a minimum age, copies it
 * into a working folder under the temp directory and hands it to a job server as a document. Files
 * reach the job queue from the directory watcher, from the startup scan in Initialize and from
 * retries. The queue's handler calls Process, which resolves the directory entry and mandant
 * number and then calls DoJob for conversion, indexing, submission and cleanup. The constructor
 * must finish loading the configuration and composing the importers before Initialize runs on its
 * own thread and creates the watcher. The config object, the edit-mode list, the waiting-file
 * counter and the mail-suppression collections are shared by all these paths.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using common_cs;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Email;
using UAManagement.Fibu;
using UAManagement.Helpers;

using UAManagement.Logging;
using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon;
using Dralalio.UAServiceLib;

namespace UAJCService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public partial class JCService : WELTADOR.Services.IJCService, WELTADOR.ServiceBase.IUniarchServiceBase
    {
        /// <summary>
        /// Service configuration loaded once in the constructor. It holds the watched directory
        /// entries (DataEntrys), ManagerInfo, ConvertOnServer, MinimumAgeForFiles,
        /// DelayBetweenExclusivAccess and InternalBufferSize. Every setter method below changes one
        /// value and calls Save straight away, so a change reaches disk before the WCF call
        /// returns.
        /// </summary>
        private WELTADOR.Services.JCData _jcdata;
        /// <summary>
        /// Created in the constructor and read everywhere else. It supplies the DEF_BIN and DEF_TMP
        /// directories, the ODBC connection string used for mail, user and mandant lookups, the
        /// ServiceMode flag and the file conversion settings.
        /// </summary>
        private CSystemContext _SystemContext;
        /// <summary>
        /// Every job path funnels into this queue: delayed enqueues, requeues when a file is still
        /// locked or the job server is down, and reinitialized retries. The handler attached in the
        /// constructor receives each job and decides whether to process, cancel or requeue it.
        /// </summary>
        private SequenceProcessQuee<JobTask> _jobQueue;
        /// <summary>
        /// Stays null until Initialize creates it on the background thread. Service methods that
        /// call DeleteWatcher or AddDir therefore depend on Initialize having got that far.
        /// </summary>
        private UADirWatcher _watcher;
        /// <summary>
        /// Set by PrepareShutDown. Once set, Process returns before DoJob, so files that are
        /// dequeued later stay where they are.
        /// </summary>
        private bool _bPrepareShutdown;

        /// <summary>
        /// Pool provider keyed by entry ID. AddDir copies an entry's key file into it, DoJob reads
        /// job data from it, and deleting an entry removes that ID's data.
        /// </summary>
        private common_cs.IUAKPoolManager _provider;

        /// <summary>
        /// Filled through MEF by InitMetadataImportAssembly with every exported importer found in
        /// DEF_BIN\Custom. Entries pick their importer by comparing the importer's runtime type
        /// name with JCDataEntry.MetaDataImporter.
        /// </summary>
        [System.ComponentModel.Composition.ImportMany(typeof(WELTADOR.Services.IMetaDataImport))]
        private WELTADOR.Services.IMetaDataImport[] _metaDataImport;

        /// <summary>
        /// Name of a folder inside DEF_TMP\&lt;entry ID&gt;. HandleUnfinished skips it when
        /// resubmitting old work, and DoJob deletes the matching container inside it after a retry
        /// succeeds.
        /// </summary>
        private string sSKippedDir = "AbortedJobs";
        /// <summary>
        /// Compared with the TryCount value of a container folder. While the value differs from 3,
        /// a failed job is requeued. When a failure finds exactly 3, the working folder is deleted
        /// and a final mail and event-log entry are written.
        /// </summary>
        int MAX_JOB_RETRYS = 3;
        /// <summary>
        /// Keyed by watched directory. After the first index-error mail for a directory, later
        /// index errors there are only logged for the life of the process.
        /// </summary>
        Dictionary<string, bool> _dicSendEMailOnIndexError = new Dictionary<string, bool>();
        /// <summary>
        /// Keyed by watched directory, like the index-error dictionary. It limits the
        /// unsupported-format mail to one per directory for the life of the process.
        /// </summary>
        Dictionary<string, bool> _dicSendEMailOnExtensionNotSupported = new Dictionary<string, bool>();
        /// <summary>
        /// Holds entry ID plus a subdirectory name or mandant number. The parse-error,
        /// missing-mandant, no-rights and wrong-level checks share this bag, so the same key
        /// suppresses any later mail for the same number.
        /// </summary>
        ConcurrentBag<string> _bagSendEmailOnSubDirParseError = new ConcurrentBag<string>();

        /// <summary>
        /// Name of an empty probe file. BuildTestFile creates it in DEF_TMP and Initialize copies
        /// it into each watched directory to test write access. The watcher and queue handlers
        /// recognise this name and never process it.
        /// </summary>
        private string sExampleFile = @"FF22A2CBB3FB4F51BC1687459D30A42B.tif";
        string sExampleFileFullPath = string.Empty;
        /// <summary>
        /// Remembers whether the last connection test succeeded. This way the error-log entry for a
        /// failed test is written once per outage, and a recovery entry is written on the first
        /// success afterwards.
        /// </summary>
        bool _bJobServerAvailable = true;

        /// <summary>
        /// Tracks files that are detected but not yet queued, for example while they wait to reach
        /// the minimum age. GetJobCountFromPath adds these to the queue count.
        /// </summary>
        WaitingFilesCounter _waitingFiles = new WaitingFilesCounter();
        /// <summary>
        /// Directories currently being edited by a client. BeginEdit adds one and
        /// IniDataEditChanged removes one. While a directory is listed, its files are dropped
        /// before enqueueing or cancelled at dequeue.
        /// </summary>
        DataEntryEditMode _DataEntryInEditMode = new DataEntryEditMode();

        /// <summary>
        /// Startup happens in a fixed order, and any failure throws so the service instance is
        /// never created. The steps are: load the config, create the context and key pool provider,
        /// require the current database revision, create the queue with its handler, require
        /// DEF_BIN, and compose the importers from DEF_BIN\Custom. If composition fails, the
        /// manager is mailed (when enabled) and the exception is thrown anyway. Last, the probe
        /// path is set and Initialize starts.
        /// </summary>
        public JCService()
        {
            try {
                _jcdata = WELTADOR.Services.JCData.Load();
            }
            catch (Exception) {
      
                // The original exception is dropped. Only this fixed message goes to the log and
                // into the new exception.
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, "Fehler beim laden der JCService.config");
                throw new Exception("Fehler beim laden der JCService.config");
            }

            _SystemContext = new CSystemContext(false);
            _provider = common_cs.CHelpers.CreateUAKPoolProvider(_SystemContext);

            // The service refuses to start against an archive database that fails the revision
            // check, because later code relies on the current schema.
            if (!_SystemContext.Data.CheckDBRevisionLevel())
            {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, "Die Archivdatenbank ist nicht auf dem neuesten Stand.");
                throw new Exception("Die Archivdatenbank ist nicht auf dem neuesten Stand.");
            }

            CHelpFunctions.LogIfNotRunAsService("(JCService) Fibu : " + _SystemContext.Data.Fibu, ConsoleColor.White);
            CHelpFunctions.LogIfNotRunAsService("(JCService) TerminalServer : " + _SystemContext.Data.IsTermServ, ConsoleColor.White);
            CHelpFunctions.LogIfNotRunAsService("(JCService) OEM : " + _SystemContext.Data.OEM, ConsoleColor.White);
            CHelpFunctions.LogIfNotRunAsService("(JCService) Datenbank-Typ : " + _SystemContext.Data.DBContext.DbType, ConsoleColor.White);

            _jobQueue = new SequenceProcessQuee<JobTask>();
            // The handler has to be attached before Initialize starts enqueueing existing files,
            // otherwise those jobs would have no processor.
            _jobQueue.ProcessingJob += new EventHandler<JobProcessingEventArgs<JobTask>>(_jobQueue_ProcessingJob);

            try {
                // DEF_BIN must be set because the importer folder is built from it on the next
                // lines. An empty value stops the constructor with this exception.
                if (String.IsNullOrEmpty(_SystemContext.Data.DirectoryContext.DEF_BIN)) {
                    throw new Exception("(JCService) Dralalio Bin Verzeichnis ist nicht gesetzt");
                }
            }
            catch (Exception) {

                throw;
            }
            string sCustomPath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Custom");

            // Loads the importer assemblies from DEF_BIN\Custom into _metaDataImport. A missing
            // folder, a composition error or zero importers all come back as Result false.
            BoolResult resMetaDataImport = InitMetadataImportAssembly(sCustomPath);

            if (!resMetaDataImport.Result)
            {
                // Fehler Mail
                if (_jcdata.ManagerInfo.Enabled)
                {
                    // The connection is opened only to hand it to StandardSMTPMail.Send. A send
                    // failure is logged as a warning and does not replace the exception thrown
                    // after this block.
                    using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        con.Open();
                        string sBody = string.Format("{0}", resMetaDataImport.Error.ErrorMsg);
                        BoolResult resMail = StandardSMTPMail.Send(_jcdata.ManagerInfo.EMail, "TORDALIO JobChargerService Information", sBody, con);
                        if (!resMail.Result && resMail.Error != null)
                        {
                            LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.WARNUNG, string.Format("Fehler beim Senden der Benachrichtigungs-E-Mail an {0}\n\nMeldung : {1}", _jcdata.ManagerInfo.EMail, resMail.Error.ErrorMsg));
                        }
                    }
                }

                throw new Exception(resMetaDataImport.Error.ErrorMsg);
            }

            // Must be set before the Initialize thread starts, because BuildTestFile and the probe
            // copies read this path.
            sExampleFileFullPath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, sExampleFile);

            // Initialize runs on its own thread, so the constructor returns before any directory
            // is scanned or watched.
            System.Threading.Thread t = new Thread(Initialize);
            t.Start();
        }

        

        /// <summary>
        /// Runs for each job the queue hands over. The file is opened exclusively up to three
        /// times, and the handler then checks whether its directory or parent is in edit mode; if
        /// so, it sets e.Cancel. A file still locked after the three tries is put back in the queue
        /// unless an incoming job for it already exists. An unlocked file goes to Process, except
        /// the probe file. A file that no longer exists is silently dropped.
        /// </summary>
        void _jobQueue_ProcessingJob(object sender, JobProcessingEventArgs<JobTask> e)
        {
            if (e.Job == null)
            {
                LogOnlyInServiceMode(string.Format("e.Job is null"));
            }
            else
            {
                LogOnlyInServiceMode(string.Format("e.Job.Filename : {0}", e.Job.Filename));
            }

            if (File.Exists(e.Job.Filename))
            {
                bool bAccesd = false;
                int nTry = 0;
                // nTry runs 0, 1, 2, which gives three attempts with a sleep of
                // DelayBetweenExclusivAccess after each failure. The using block closes the handle
                // before break, so Process later finds the file free. For example, with a 1000 ms
                // delay, a file locked by its writer costs about three seconds before it is
                // requeued.
                while (nTry <= 2)
                {
                    try
                    {
                        using (File.Open(e.Job.Filename, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            bAccesd = true;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(_jcdata.DelayBetweenExclusivAccess);
                        nTry++;
                    }
                }

                // A file in a mandant subdirectory has no entry under its own folder, so
                // GetDataEntryFromPath falls back to the parent folder. For a working copy, the
                // JobData.config next to it supplies the entry.
                WELTADOR.Services.JCDataEntry entry = GetDataEntryFromPath(Path.GetDirectoryName(e.Job.Filename));

                bool bParentInEditMode = false;
                if (entry != null && entry.SubDirsAsMandant)
                {
                    // In subdirectory mode the edit list holds the watched root. For
                    // C:\In\1001\a.tif, the parent C:\In is therefore looked up rather than
                    // C:\In\1001.
                    bParentInEditMode = _DataEntryInEditMode.FindIndex(new DirectoryInfo(Path.GetDirectoryName(e.Job.Filename)).Parent.FullName) != -1;
                }

                if (_DataEntryInEditMode.FindIndex(Path.GetDirectoryName(e.Job.Filename)) != -1 || bParentInEditMode)
                {
                    // The job is not processed in this call. Nothing here requeues it, so the file
                    // waits until the entry is re-added and existing files are picked up again.
                    e.Cancel = true;
                    Console.WriteLine(" => Cancel Reason is in EditMode....");
                    return;
                }

                if (!bAccesd)
                {
                    // Compares against a snapshot of IncommingJobs so that repeated lock failures
                    // do not stack several jobs for the same file.
                    if (!_jobQueue.IncommingJobs.ToList().Exists(j => j.Filename == e.Job.Filename))
                    {
                        
                        _jobQueue.EnqueueJob(new JobTask(e.Job.Filename, false));
                        
                    }
                }
                else
                {
                    // The probe file can pass the lock test, but it is only logged and never
                    // turned into a job.
                    if (Path.GetFileName(e.Job.Filename) != sExampleFile)
                    {
                        Process(e.Job);
                        return;
                    }
                    LogOnlyInServiceMode(string.Format("e.Job.Filename is ExampleFile"));
                }
            }
        }

        

        public WELTADOR.Services.ManagerInfo GetServerManagerInfo()
        {
            PrintInfo(new StackTrace());

            return _jcdata.ManagerInfo;
        }


        public bool GetConvertOnServer()
        {
            PrintInfo(new StackTrace());

            return _jcdata.ConvertOnServer;
        }

        /// <summary>
        /// Replaces the whole ManagerInfo and saves it. A failure while saving is returned as
        /// Result false with the full exception text, instead of being thrown to the WCF caller.
        /// </summary>
        public BoolResult SetServerManagerInfo(WELTADOR.Services.ManagerInfo info)
        {
            PrintInfo(new StackTrace(), "ManagerInfo : \n\tEnabled : " + info.Enabled, "\n\tE-Mail : " + info.EMail);

            BoolResult result = new BoolResult(true);

            try
            {
                _jcdata.ManagerInfo = info;
                _jcdata.Save();
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }
       
            return result;
        }

        /// <summary>
        /// ConvertOnServer decides in DoJob whether PDFs and multi-page TIFFs are split and TIFFs
        /// normalised here, or passed on whole. The new value applies to jobs that start after the
        /// save.
        /// </summary>
        public BoolResult SetConvertOnServer(bool bConvertOnServer)
        {
            PrintInfo(new StackTrace(), "ConvertOnServer : " + bConvertOnServer);
            BoolResult result = new BoolResult(true);

            try
            {
                _jcdata.ConvertOnServer = bConvertOnServer;
                _jcdata.Save();
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }

            return result;

        }

        /// <summary>
        /// The value is in seconds and is added to a file's last write time in EnqueueDelayedFile,
        /// GetDelayForFile and WaitForLastWriteTime. With 0, a file qualifies as soon as its write
        /// time lies in the past. Files already waiting pick up the new value on their next check.
        /// </summary>
        public BoolResult SetMinimumAgeForFiles(int nSeconds)
        {
            PrintInfo(new StackTrace(), "MinimumAgeForFiles : " + nSeconds);

            BoolResult result = new BoolResult(true);
            try {

                _jcdata.MinimumAgeForFiles = nSeconds;
                _jcdata.Save();
            }catch (Exception ex) {
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }
            return result;
        }

        public int GetMinimumAgeForFiles()
        {
            PrintInfo(new StackTrace());

            return _jcdata.MinimumAgeForFiles;
        }

        /// <summary>
        /// Applies a finished edit. The watcher for the old directory is removed, the entry is
        /// deleted by ID, the edited directory is taken out of edit mode, and AddDir then runs on
        /// the calling thread before the config is saved. If Delete fails, the method returns false
        /// and the edit-mode mark stays in place, so the directory remains blocked.
        /// </summary>
        public BoolResult IniDataEditChanged(WELTADOR.Services.JCDataEntry dataEntry, string oldDir)
        {
            PrintInfo(new StackTrace());

            BoolResult retRes = new BoolResult();


            if (dataEntry != null)
            {
                _watcher.DeleteWatcher(oldDir);
            }

            if (!_jcdata.Delete(dataEntry.ID))
            {
                retRes.Result = false;
                retRes.Error = new CManageError("Fehler beim Löschen des Eintrags");

                return retRes;
            }
            _DataEntryInEditMode.Remove(dataEntry.UsedDirectory);

            // This runs synchronously, unlike the add action in IniDataChanged, so the new watcher
            // and the scan of existing files are done before the result is returned.
            AddDir(dataEntry);

            _jcdata.Save();

            

            retRes.Result = true;

            return retRes;
        }

        /// <summary>
        /// For add, AddDir runs on a new thread and the method returns true immediately, so
        /// failures there only appear in the log. For delete, the watcher and the config entry are
        /// removed, and the entry's pool data is removed when it has a key file. Any other action
        /// just returns true.
        /// </summary>
        public BoolResult IniDataChanged(WELTADOR.Services.JCDataEntry dataEntry, WELTADOR.Services.DataAction action)
        {
            PrintInfo(new StackTrace(), "DataAction : " + action);

            BoolResult retRes = new BoolResult();

            switch (action)
            {
                case WELTADOR.Services.DataAction.add:
                    {
                        Thread t = new System.Threading.Thread(() => { AddDir(dataEntry); });
                        t.Start();
                        break;
                    }
                case WELTADOR.Services.DataAction.delete:
                    {
                        if (dataEntry != null)
                        {
                            _watcher.DeleteWatcher(dataEntry.UsedDirectory);
                        }

                        if (!_jcdata.Delete(dataEntry.ID))
                        {
                            retRes.Result = false;
                            retRes.Error = new CManageError("Fehler beim Löschen des Eintrags");

                            return retRes;
                        }

                        if (dataEntry.UAK != null)
                        {
                            _provider.Delete(dataEntry.ID);

                        }
                        break;
                    }
            }
            retRes.Result = true;
            return retRes;
        }

        /// <summary>
        /// Registers one entry at run time. A key file is copied into the pool under the entry ID
        /// and the path is rewritten relative to UAKPOOL. The watcher is then started with the
        /// importer's extension filter, or the default filter when no importer matches. Finally the
        /// entry is added to the config and files already present are queued. Exceptions are logged
        /// rather than thrown, so callers cannot see a failed add.
        /// </summary>
        private void AddDir(WELTADOR.Services.JCDataEntry dataEntry) {
            try
            {
                if (dataEntry.UAK != null)
                {

                    _provider.CopyUAK(dataEntry.ID, dataEntry.UAK.Path.Trim());

                    // The path is trimmed before use. For example, ID "E1" with key path "
                    // D:\keys\a.uak " becomes UAKPOOL\E1\a.uak, so later code reads the pool copy
                    // instead of the original location.
                    dataEntry.UAK = new UAKInfo(Path.Combine(@"UAKPOOL", dataEntry.ID, Path.GetFileName(dataEntry.UAK.Path.Trim())));
                }

                // Matching is by exact runtime type name. A blank or unknown MetaDataImporter
                // gives null, and the entry then watches with the default filter.
                WELTADOR.Services.IMetaDataImport contextImporter = _metaDataImport.Where(c => c.GetType().Name.Equals(dataEntry.MetaDataImporter)).FirstOrDefault();

                if (contextImporter != null)
                {
                    CHelpFunctions.LogIfNotRunAsService(string.Format("(JCService) Importer : {0} - {1}", contextImporter.GetType().Name, contextImporter.SupportedModule), ConsoleColor.Gray);
                }

                if (contextImporter != null)
                {
                    _watcher.AddDir(dataEntry.UsedDirectory, "", dataEntry.Fibu, dataEntry.MandNr,
                        dataEntry.Kanzlei, dataEntry.BetriebNr, "SU", contextImporter.Extension, dataEntry.SubDirsAsMandant);
                }
                else
                {
                    _watcher.AddDir(dataEntry.UsedDirectory, "", dataEntry.Fibu, dataEntry.MandNr,
                       dataEntry.Kanzlei, dataEntry.BetriebNr, "SU", false, dataEntry.SubDirsAsMandant);
                }

                _jcdata.Add(dataEntry);
                // Calls the overload with the subdirectory flag, so in subdirectory mode the files
                // in each mandant folder are read directly.
                ProcessExistingFiles(dataEntry.UsedDirectory, dataEntry.SubDirsAsMandant);
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("(AddDir) Fehler : {0}", ex.Message));
                CHelpFunctions.LogIfNotRunAsService(string.Format("(AddDir) Fehler : {0}", ex.Message), ConsoleColor.Red);
            }
        }

        /// <summary>
        /// Always answers true. Clients use a successful call to see that the service is reachable.
        /// </summary>
        public bool Ping()
        {
            return true;
        }

        /// <summary>
        /// Lists each loaded importer with its description, type name, extension and module. Two
        /// importer types are listed only when their definition XML exists in DEF_BIN\Custom; all
        /// other types are always listed. For example, without SRGDefines.xml the
        /// SRGMetaDataImporter is left out.
        /// </summary>
        public WELTADOR.Services.MetaDataInfo[] GetAvailableImporter()
        {
            PrintInfo(new StackTrace(), "");

            List<WELTADOR.Services.MetaDataInfo> retVal = new List<WELTADOR.Services.MetaDataInfo>();
            string sCustomDir = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Custom");

            string sFileToCheck = string.Empty;

            for (int i = 0; i < _metaDataImport.Length; i++)
            {

                WELTADOR.Services.IMetaDataImport importer = _metaDataImport[i];

                sFileToCheck = string.Empty;
                switch (importer.GetType().Name)
                {
                    case "SRGMetaDataImporter":
                        {
                            sFileToCheck = Path.Combine(sCustomDir, "SRGDefines.xml");
                            break;
                        }
                    case "NScaleMetaDataImport":
                        {
                            sFileToCheck = Path.Combine(sCustomDir, "nscaleDefines.xml");
                            break;
                        }
                }

                if (string.IsNullOrEmpty(sFileToCheck) || File.Exists(sFileToCheck))
                {
                    retVal.Add(new WELTADOR.Services.MetaDataInfo() { Description = importer.Description, TypeString = importer.GetType().Name, Extension = importer.Extension, SupportedModule = (int)importer.SupportedModule });
                }
            }

            return retVal.ToArray();
        }

        /// <summary>
        /// Startup work on the background thread. It creates the probe file and snapshots the
        /// entries. For each entry it resubmits unfinished work and tests write access by copying
        /// the probe in and deleting it. Only then are the watcher events attached, each directory
        /// watched and its existing files queued. Any exception outside the per-entry try blocks
        /// ends the method with a log entry, which can leave the remaining directories unwatched.
        /// </summary>
        private void Initialize()
        {

            try {


                BuildTestFile();

                // Completed jobs are recorded by the queue only while startup enqueues run; the
                // list is switched off and cleared at the end of this method.
                _jobQueue.SaveCompletedJobs = true;

                WELTADOR.Services.JCDataEntry[] arrEntrys = null;

                // Copies the entries under a lock so the first pass works on a fixed array even if
                // an add runs at the same time.
                lock (_jcdata.DataEntrys)
                {
                    arrEntrys = _jcdata.DataEntrys.ToArray();
                }

                // The watcher is constructed without directories; each one is added in the second
                // loop with its own filter and subdirectory flag.
                _watcher = new UADirWatcher(UniarchModul.JobCharger, null, null, null, false, _jcdata.InternalBufferSize);

                foreach (WELTADOR.Services.JCDataEntry dataEntry in arrEntrys)
                {
                    
                    CHelpFunctions.LogIfNotRunAsService("(JCService) Check Directory : " + dataEntry.UsedDirectory, System.ConsoleColor.White);
                    try
                    {
                        // Runs before anything new is watched, so retries of interrupted work from
                        // an earlier run are queued ahead of newly detected files.
                        HandleUnfinished(dataEntry);
                        //Make test
                        int nCFiles = Directory.GetFiles(dataEntry.UsedDirectory).Length;

                        string sCFile = string.Empty;

                        // Only runs when BuildTestFile managed to create the probe. A failed copy
                        // means the service cannot write to the watched directory; it is logged,
                        // and startup still moves on to the next entry.
                        if (File.Exists(sExampleFileFullPath))
                        {
                            sCFile = Path.Combine(dataEntry.UsedDirectory, sExampleFile);

                            try
                            {

                                LogOnlyInServiceMode(string.Format("Copy Source :  {0} - Destination : {1}", sExampleFileFullPath, sCFile));

                                File.Copy(sExampleFileFullPath, sCFile);
                                CHelpFunctions.LogIfNotRunAsService("\tSuccess", System.ConsoleColor.White);
                            }
                            catch (UnauthorizedAccessException ex)
                            {
                                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Überwachungs-Fehler : {0}", ex.ToString()));
                                CHelpFunctions.LogIfNotRunAsService("\tFailed", System.ConsoleColor.Red);
                            }
                            catch (Exception ex)
                            {
                                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Überwachungs-Fehler : {0}", ex.ToString()));
                                CHelpFunctions.LogIfNotRunAsService("\tFailed", System.ConsoleColor.Red);
                            }
                        }

                        // sCFile is still empty when no copy was tried, and File.Exists returns
                        // false for it, so nothing is deleted in that case.
                        if (File.Exists(sCFile))
                        {
                            try
                            {
                                File.Delete(sCFile);
                            }
                            catch (Exception ex)
                            {
                                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Delete TestFile : {0}", ex.Message));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.WARNUNG, string.Format("Pfad Fehler : {0} {1}", dataEntry.UsedDirectory, ex.Message));
                        CHelpFunctions.LogIfNotRunAsService("Failed " + ex.Message, System.ConsoleColor.Red);
                    }
                }

                // The handlers are attached after the probe pass and before any directory is
                // watched, so the probe copies raise no events here and every file created after
                // watching starts reaches the handler.
                _watcher.FileCreated += _watcher_FileCreated;
                _watcher.Error += _watcher_Error;
                _watcher.Info += _watcher_Info;


                foreach (WELTADOR.Services.JCDataEntry dataEntry in _jcdata.DataEntrys)
                {
                    LogOnlyInServiceMode(string.Format("(Watcher create) Path : {0}", dataEntry.UsedDirectory));

                    try
                    {
                        WELTADOR.Services.IMetaDataImport contextImporter = GetDataImporterFromPath(dataEntry.UsedDirectory);
                        
                        LogOnlyInServiceMode(string.Format("(Watcher before AddDir) Path : {0}", dataEntry.UsedDirectory));

                        if (contextImporter == null)
                        {
                            _watcher.AddDir(dataEntry.UsedDirectory, "", dataEntry.Fibu, dataEntry.MandNr,
                            dataEntry.Kanzlei, dataEntry.BetriebNr, "SU", false, dataEntry.SubDirsAsMandant);
                        }
                        else
                        {
                            _watcher.AddDir(dataEntry.UsedDirectory, "", dataEntry.Fibu, dataEntry.MandNr,
                            dataEntry.Kanzlei, dataEntry.BetriebNr, "SU", contextImporter.Extension, dataEntry.SubDirsAsMandant);
                        }

                        LogOnlyInServiceMode(string.Format("(Watcher after AddDir) Path : {0}", dataEntry.UsedDirectory));

                        if (contextImporter != null)
                        {
                            CHelpFunctions.LogIfNotRunAsService(string.Format("(JCService) Importer : {0} - {1}\n", contextImporter.GetType().Name, contextImporter.SupportedModule.ToString("F")), ConsoleColor.Gray);
                        }
                        // In subdirectory mode, the overload with the flag reads the files of each
                        // mandant folder directly. Otherwise the one-argument overload is chosen,
                        // since C# prefers the overload that needs no optional argument, and that
                        // overload uses the watcher's own file list.
                        if (dataEntry.SubDirsAsMandant)
                        {
                            ProcessExistingFiles(dataEntry.UsedDirectory, dataEntry.SubDirsAsMandant);
                        }
                        else
                        {
                            ProcessExistingFiles(dataEntry.UsedDirectory);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Fehler bei dem hinzufügen der Überwachung : {0} {1}", dataEntry.UsedDirectory, ex.Message));
                    }
                }


                // Startup enqueues are done, so the completed-job list is switched off and
                // emptied.
                _jobQueue.SaveCompletedJobs = false;
                _jobQueue.CompletedJobs.Clear();
            }
            catch(Exception ex) {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("(Initialize) Fehler : {0} ", ex.Message));
                CHelpFunctions.LogIfNotRunAsService(string.Format("(JCService Initialize) Fehler : {0} ", ex.Message), ConsoleColor.Red);
            }
        }

        

        /// <summary>
        /// Watcher notices go to the log pool in service mode and to the console otherwise.
        /// </summary>
        private void _watcher_Info(object sender, InfoEventArgs e)
        {
            LogOnlyInServiceMode(string.Format("Info : {0}", e.Info));

            CHelpFunctions.LogIfNotRunAsService(string.Format("Watcher_Info : {0}", e.Info), ConsoleColor.Gray);
        
        }

        /// <summary>
        /// In console mode this writes nothing. Messages routed here never appear outside service
        /// mode.
        /// </summary>
        private void LogOnlyInServiceMode(string sMsg)
        {
            if(_SystemContext.Data.ServiceMode)
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.INFORMATION, sMsg);

        }

        /// <summary>
        /// Creates or truncates the zero-length probe in DEF_TMP. A failure is logged only.
        /// Initialize then finds no probe and skips the write-access copies.
        /// </summary>
        private void BuildTestFile()
        {
            try
            {
                using (FileStream fs = new FileStream(sExampleFileFullPath, System.IO.FileMode.Create))
                {
                }
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.INFORMATION, string.Format("TestFile created : {0}", sExampleFileFullPath));
            }
            catch (UnauthorizedAccessException uaex)
            {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Überwachungs-Fehler : {0}", uaex.Message));
                CHelpFunctions.LogIfNotRunAsService(string.Format("Überwachungs-Fehler : {0}", uaex.Message), ConsoleColor.Gray);
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Überwachungs-Fehler : {0}", ex.ToString()));
                CHelpFunctions.LogIfNotRunAsService(string.Format("Überwachungs-Fehler : {0}", ex.Message), ConsoleColor.Gray);
            }

        }

        /// <summary>
        /// Logs each watcher error and, when the manager is enabled, mails it. Every exception from
        /// the connection or mail code is swallowed so the error event itself cannot throw.
        /// </summary>
        private void _watcher_Error(object sender, ErrorEventArgs e)
        {
            LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Überwachungs-Fehler : {0}", e.GetException().ToString()));

            CHelpFunctions.LogIfNotRunAsService(string.Format("Watcher_Error : {0}", e.GetException().ToString()), ConsoleColor.Red);
            
            try
            {
                // Fehler Mail
                if (_jcdata.ManagerInfo.Enabled)
                {
                    using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        con.Open();
                        string sBody = string.Format("Überwachungs-Fehler : {0}", e.GetException().ToString());
                        BoolResult result = StandardSMTPMail.Send(_jcdata.ManagerInfo.EMail, "TORDALIO JobChargerService Information", sBody, con);
                        if (!result.Result && result.Error != null)
                        {
                            LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.WARNUNG, string.Format("Fehler beim Senden der Benachrichtigungs-E-Mail an {0}\n\nMeldung : {1}", _jcdata.ManagerInfo.EMail, result.Error.ErrorMsg));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Queues every path the watcher has listed for sDir as a new, non-reinitialized job, then
        /// clears that list so a second call does not queue them again. If the watcher has no key
        /// for sDir, for example because adding it failed, only a monitoring error is logged.
        /// </summary>
        private void ProcessExistingFiles(string sDir)
        {

            LogOnlyInServiceMode(string.Format("ProcessExistingFiles : {0}", sDir));
            Console.WriteLine("Directory : {0} ", sDir);

            if (_watcher.DicWatchFiles.ContainsKey(sDir))
            {

                LogOnlyInServiceMode(string.Format("_watcher.DicWatchFiles[sDir] : {0}", _watcher.DicWatchFiles[sDir].Count));

                foreach (string f in _watcher.DicWatchFiles[sDir])
                {
                    LogOnlyInServiceMode(string.Format("Enqueue : {0}", f));
                    CHelpFunctions.LogIfNotRunAsService(string.Format("Enqueue : {0}", f), ConsoleColor.Gray);

                    EnqueueDelayedFile(f, false);
                }
                _watcher.DicWatchFiles[sDir].Clear();
            }
            else
            {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Überwachungs-Fehler : {0}", sDir));

                CHelpFunctions.LogIfNotRunAsService(string.Format("Überwachungs-Fehler : {0}", sDir), ConsoleColor.Gray);
            }
        }

        /// <summary>
        /// With the flag set, the files of each immediate subdirectory are read directly:
        /// C:\In\1001\a.pdf and C:\In\1002\b.pdf are queued, while C:\In\c.pdf and deeper levels
        /// are not. Without the flag it queues the watcher's list. Either way the watcher must have
        /// a key for sDir, and that list is cleared afterwards.
        /// </summary>
        private void ProcessExistingFiles(string sDir, bool bSubDirAsMandNr = false)
        {
            LogOnlyInServiceMode(string.Format("ProcessExistingFiles : {0}", sDir));

            Console.WriteLine("Directory : {0} ", sDir);

            if (_watcher.DicWatchFiles.ContainsKey(sDir))
            {

                LogOnlyInServiceMode(string.Format("_watcher.DicWatchFiles[sDir] : {0}", _watcher.DicWatchFiles[sDir].Count));

                if (bSubDirAsMandNr)
                {
                    string[] subDirs = Directory.GetDirectories(sDir);

                    foreach (string sub in subDirs)
                    {
                        string[] sFiles = Directory.GetFiles(sub);
                        foreach (string f in sFiles)
                        {
                            LogOnlyInServiceMode(string.Format("Enqueue : {0}", f));
                            CHelpFunctions.LogIfNotRunAsService(string.Format("Enqueue : {0}", f), ConsoleColor.Gray);
 
                            EnqueueDelayedFile(f, false);
                        }
                    }
                }
                else
                {
                    foreach (string f in _watcher.DicWatchFiles[sDir])
                    {
                        LogOnlyInServiceMode(string.Format("Enqueue : {0}", f));
                        CHelpFunctions.LogIfNotRunAsService(string.Format("Enqueue : {0}", f), ConsoleColor.Gray);

                        EnqueueDelayedFile(f, false);
                    }
                }
                _watcher.DicWatchFiles[sDir].Clear();
            }
            else
            {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Überwachungs-Fehler : {0}", sDir));

                CHelpFunctions.LogIfNotRunAsService(string.Format("Überwachungs-Fehler : {0}", sDir), ConsoleColor.Gray);
            }
        }

        /// <summary>
        /// Shutdown is allowed only while the queue reports no job in progress.
        /// </summary>
        public bool CanShutDown()
        {
            return !_jobQueue.IsProcessing;
        }

        /// <summary>
        /// Only sets the flag. Jobs already queued stay queued, but Process returns early for each
        /// one from now on.
        /// </summary>
        public bool PrepareShutDown()
        {
            PrintInfo(new StackTrace());

            _bPrepareShutdown = true;

            return _bPrepareShutdown;
        }

        public bool IsShuttingDown()
        {
            return _bPrepareShutdown;
        }

        /// <summary>
        /// Resumes work left in DEF_TMP\&lt;entry ID&gt; by an earlier run. Each container folder
        /// except AbortedJobs goes to ProcessExistingDir. The extension filter comes from the
        /// entry's importer, or from the watcher's module filter when there is none. For example,
        /// DEF_TMP\E1\&lt;guid&gt;\scan.tif is queued again as a reinitialized job.
        /// </summary>
        private void HandleUnfinished(WELTADOR.Services.JCDataEntry dataEntry)
        {
            string sTemp = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, dataEntry.ID);
            if (!Directory.Exists(sTemp))
            {
                return;
            }
            string[] subDirs = Directory.GetDirectories(sTemp);

            string sKippedDir = Path.Combine(sTemp, sSKippedDir);

            WELTADOR.Services.IMetaDataImport contextImporter = GetDataImporterFromPath(dataEntry.UsedDirectory);

            string sExtensions = string.Empty;
            if (contextImporter == null)
            {
                sExtensions = _watcher.ModulFilter;
            }
            else
            {
                sExtensions = contextImporter.Extension;
            }

            foreach (string sUsedDir in subDirs)
            {

                if (sUsedDir.Equals(sKippedDir))
                {
                    continue;
                }

                ProcessExistingDir(sUsedDir, sExtensions, dataEntry.SubDirsAsMandant);
            }
        }

        private List<string> MoveFromToDir(string sUsedDir, string sToDir)
        {
            List<string> sRetVal = new List<string>();

            if (!Directory.Exists(sUsedDir)) {
                return sRetVal;
            }

            string[] subDirs = Directory.GetDirectories(sUsedDir);

            if (!Directory.Exists(sToDir))
            {
                Directory.CreateDirectory(sToDir);
            }

            foreach (string sub in subDirs)
            {
                DirectoryInfo di = new DirectoryInfo(sub);
                WELTADOR.Services.JCService.TryCount tc = new WELTADOR.Services.JCService.TryCount(sub);

                if (tc.Exists)
                {
                    if (tc.Count < 3)
                    {
                        if (!sub.Equals(sToDir))
                        {
                            string sTo = Path.Combine(sToDir, di.Name);
                            Directory.Move(sub, sTo);
                            sRetVal.Add(sTo);
                        }
                    }
                }
            }
            return sRetVal;
        }

        /// <summary>
        /// Queues only the first file matching the extension filter in each container, or in each
        /// mandant folder of a container in subdirectory mode. The job is marked reinitialized, so
        /// DoJob reuses the working copy instead of copying from the watched directory. A container
        /// with no matching file is skipped.
        /// </summary>
        private void ProcessExistingDir(string entry, string sExtensions, bool bSubDirIsMandant = false)
        {
            DirectoryInfo di = new DirectoryInfo(entry);
            CHelpFunctions.LogIfNotRunAsService(string.Format("ProcessExistingDir : {0}", di.Name), ConsoleColor.Gray);

            if (!bSubDirIsMandant)
            {
                FileInfo[] fiMandant = GetFiles(di, sExtensions);

                if (fiMandant.Length > 0)
                {
                    CHelpFunctions.LogIfNotRunAsService(string.Format("Enqueue : {0}", fiMandant[0].FullName), ConsoleColor.Gray);
                    EnqueueDelayedFile(fiMandant[0].FullName, true);
                }
            }
            else {
                string[] subEntryDirs = Directory.GetDirectories(entry);

                foreach (string subEntry in subEntryDirs) {
                    FileInfo[] fiMandant = GetFiles(new DirectoryInfo(subEntry), sExtensions); 
                    if (fiMandant.Length > 0)
                    {
                        CHelpFunctions.LogIfNotRunAsService(string.Format("Enqueue : {0}", fiMandant[0].FullName), ConsoleColor.Gray);
                        EnqueueDelayedFile(fiMandant[0].FullName, true);
                    }
                }
            }
        }

        /// <summary>
        /// The filter is split on ';' and each part is searched as "*.&lt;ext&gt;". Results are
        /// concatenated in filter order, so "tif;pdf" lists TIFF files before PDFs, and a file
        /// matching two parts appears twice.
        /// </summary>
        private static FileInfo[] GetFiles(DirectoryInfo di, string sExtensions)
        {
            List<FileInfo> liFileInfos = new List<FileInfo>();

            string[] sSplitExtensions = sExtensions.Split(';');
            foreach (string sExtension in sSplitExtensions)
            {
                liFileInfos.AddRange(di.GetFiles("*." + sExtension));
            }

            return liFileInfos.ToArray();
        }

        /// <summary>
        /// Submits one file for an entry and returns -2 when the job server is unreachable and the
        /// job was requeued. It returns -3 when TIFF normalisation failed, -1 when nothing usable
        /// was produced, and 0 in every other case, including failures handled inside. First runs
        /// move the source into a working folder. Reinitialized runs reuse that folder. On success
        /// the folder is removed. Failures are requeued until TryCount reaches MAX_JOB_RETRYS, with
        /// a backup of the first failed attempt.
        /// </summary>
        private int DoJob(WELTADOR.Services.JCDataEntry entry, int? nSubDirAsMandNr, Part part, string sContainerID, bool bReInitialized)
        {
            JobManager jobManager = null;

            int mandnr = entry.MandNr;

            // In subdirectory mode the number parsed from the mandant folder name replaces the
            // entry's own MandNr for this job.
            if (nSubDirAsMandNr != null)
            {
                mandnr = (int)nSubDirAsMandNr;
            }

            try
            {
                CryptIni.KEY_DATA_SS500 ackData = null;

                // With a key file, the job manager is built from the pool data of that file, and
                // ackData is later needed for the workflow name and user id. Without one, it uses
                // the database context and ackData stays null.
                if (entry.UAK != null)
                {
                    ackData = _provider.GetData(entry.UAK.Path);
                    jobManager = new JobManager(ackData);
                }
                else
                {
                    jobManager = new JobManager(_SystemContext.Data.DBContext);
                }



                WELTADOR.Services.IMetaDataImport contextImporter = GetDataImporterFromPath(entry.UsedDirectory);

                try
                {
                    // Tested before anything is copied, so the source file is untouched when the
                    // server is down. The job is requeued with its original reinitialized flag and
                    // -2 is returned. The error-log entry is written only on the first failure of
                    // an outage, while the console line repeats each time.
                    if (!jobManager.IsAlive)
                    {
                        if (_bJobServerAvailable)
                        {
                            CHelpFunctions.LogIfNotRunAsService(string.Format("JobServer Verbindungstest schlug fehl : {0}", DateTime.Now), ConsoleColor.Gray);
                            LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("JobServer Verbindungstest schlug fehl : {0}", DateTime.Now));
                        }
                        CHelpFunctions.LogIfNotRunAsService(string.Format("JobServer Verbindungstest schlug fehl : {0}", DateTime.Now), ConsoleColor.Gray);

                        CHelpFunctions.LogIfNotRunAsService(string.Format("Enqueue : {0}", part.File), ConsoleColor.Gray);
                        _jobQueue.EnqueueJob(new JobTask(part.File, bReInitialized));
                        _bJobServerAvailable = false;
                        return -2; // Enqueue !!
                    }
                }
                catch (Exception ex)
                {
                    if (_bJobServerAvailable)
                    {
                        CHelpFunctions.LogIfNotRunAsService(string.Format("JobServer Verbindungstest schlug fehl : {0}", DateTime.Now), ConsoleColor.Gray);
                        LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("JobServer Verbindungstest schlug fehl : {0}", DateTime.Now));
                    }
                    CHelpFunctions.LogIfNotRunAsService(string.Format("Enqueue : {0}", part.File), ConsoleColor.Gray);
                    _jobQueue.EnqueueJob(new JobTask(part.File, bReInitialized));
                    _bJobServerAvailable = false;
                    return -2; // Enqueue !!
                }

                // The first successful test after an outage writes a recovery entry and resets the
                // flag.
                if (!_bJobServerAvailable)
                {
                    LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Verbindung zum JobServer wieder hergestellt : {0}", DateTime.Now));
                    CHelpFunctions.LogIfNotRunAsService(string.Format("Verbindung zum JobServer wieder hergestellt : {0}", DateTime.Now), ConsoleColor.Yellow);
                }
                _bJobServerAvailable = true;

                // p describes the working copy that is submitted; part keeps the original source
                // paths.
                Part p = new Part();
                string sTemp = "";
                // Every working folder lives under DEF_TMP\<entry ID>. HandleUnfinished scans
                // exactly this folder on the next start.
                sTemp = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, entry.ID);
                if (!Directory.Exists(sTemp))
                {
                    Directory.CreateDirectory(sTemp);
                }

                string sTempJob = "";

                // In subdirectory mode the mandant folder name is added below the container, for
                // example DEF_TMP\E1\<guid>\1001. Process later reads the container name from the
                // parent folder for such files.
                if (entry.SubDirsAsMandant)
                {
                    DirectoryInfo diSubDirAsMand = new DirectoryInfo(Path.GetDirectoryName(part.File));
                    string sSubDirAsMand = "";
                    sSubDirAsMand = diSubDirAsMand.Name;
                    sTempJob = Path.Combine(sTemp, sContainerID, sSubDirAsMand);
                }
                else
                {
                    sTempJob = Path.Combine(sTemp, sContainerID);
                }

                if (!Directory.Exists(sTempJob))
                    Directory.CreateDirectory(sTempJob);

                LogOnlyInServiceMode(string.Format("Arbeitsverzeichnis  : {0}", sTempJob));

                CHelpFunctions.LogIfNotRunAsService(string.Format("Arbeitsverzeichnis  : {0}", sTempJob), ConsoleColor.White);

                // First run: the entry is serialised as JobData.config so a retry can rebuild it
                // from the working folder alone. The source is then made writable and copied with
                // overwrite. The source is deleted afterwards, so from this point the file exists
                // only in the working folder.
                if (!bReInitialized)
                {

                    LogOnlyInServiceMode(string.Format("Reinitialized  : {0}", bReInitialized));

                    UAManagement.Serializer.CXmlSerializer.Serialize<WELTADOR.Services.JCDataEntry>(entry, Path.Combine(sTempJob, "JobData.config"));

                    CHelpers.SetFileAttribute(part.File, FileAttributes.Normal);
                    string sTempJobFile = Path.Combine(sTempJob, Path.GetFileName(part.File));
                    File.Copy(part.File, sTempJobFile, true);

                    //Bereinige Dateiendung falls nicht tif

                    try
                    {
                        // Any extension containing DWTIF, or exactly .TIFF, is renamed to .tif:
                        // scan.dwtiff becomes scan.tif. If the rename fails, the error goes to the
                        // job log and the copy keeps its name.
                        if (Path.GetExtension(sTempJobFile).ToUpper().Contains("DWTIF") || Path.GetExtension(sTempJobFile).ToUpper().Equals(".TIFF"))
                        {
                            LogWriter.Write(sTempJob, string.Format("Extension {0} wird wird auf .tif gewechselt", Path.GetExtension(sTempJobFile)));
                            CHelpFunctions.LogIfNotRunAsService(string.Format("Extension {0} wird wird auf .tif gewechselt", Path.GetExtension(sTempJobFile)), ConsoleColor.Gray);

                            string sNewFile = Path.ChangeExtension(sTempJobFile, "tif");
                            File.Move(sTempJobFile, sNewFile);

                            sTempJobFile = sNewFile;

                            LogWriter.WriteLine(sTempJob, "\t\tOK");
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteLine(sTempJob, string.Format("\t\tFailed - {0}", ex.Message));

                        CHelpFunctions.LogIfNotRunAsService(string.Format("Fehler Extension {0}  - {1}", Path.GetExtension(sTempJobFile), ex.ToString()), ConsoleColor.Gray);
                    }

                    p.File = sTempJobFile;

                    LogWriter.Write(sTempJob, "Verschiebe Orginaldateien");
                    // This delete is not inside a try block. If it fails, the outer catch logs the
                    // error and mails it, and the working copy is left in place.
                    File.Delete(part.File);

                    if (!string.IsNullOrEmpty(part.DataFile))
                    {
                        try
                        {
                            File.Delete(part.DataFile);
                            LogWriter.WriteLine(sTempJob, "\t\tOK");
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("\t\tFailed - {0}", ex.Message));
                        }
                    }
                }
                else {
                    LogOnlyInServiceMode(string.Format("Reinitialized  : {0}", bReInitialized));
                    string sTempJobFile = Path.Combine(sTempJob, Path.GetFileName(part.File));
                    p.File = sTempJobFile;
                    if (!string.IsNullOrEmpty(part.DataFile))
                    {
                        string sTempJobDataFile = Path.Combine(sTempJob, Path.GetFileName(part.DataFile));
                        CHelpers.SetFileAttribute(part.DataFile, FileAttributes.Normal);
                        p.DataFile = sTempJobDataFile;
                    }
                    
                }

                LogWriter.WriteLine(sTempJob, "Initialisiere Jobdaten");
                UA_Adressat adressat = new UA_Adressat();
                // ReceiverType 1 and 2 address a person and 3 a group. Any other value leaves the
                // addressee at its defaults.
                switch (entry.ReceiverType)
                {
                    case 1:     // Benutzer
                    case 2:     // Standardbenutzer
                        adressat.Art = ADRESSAT_ART.Person;
                        adressat.strName = entry.Receiver;
                        LogWriter.WriteLine(sTempJob, string.Format("\tAdressat : {0} - {1}", "Benutzer", entry.Receiver));
                        break;

                    case 3:     // Gruppe
                        adressat.Art = ADRESSAT_ART.Gruppe;
                        adressat.strName = entry.Receiver;
                        LogWriter.WriteLine(sTempJob, string.Format("\tAdressat : {0} - {1}", "Gruppe", entry.Receiver));
                        break;
                }
                LogWriter.WriteLine(sTempJob, "Job : " + entry.Job);
                LogWriter.WriteLine(sTempJob, string.Format("\tFolderID : {0}", sContainerID));

                string sTempOutputDirectory = null;

                List<string> lsFiles = null;

                string sDoc_Schluesselbegriff = string.Empty;

                string sFileName = Path.GetFileName(p.File);

                // Without an importer, or with a single-document importer, a page file list is
                // built here. A multi-document importer skips conversion and only gets a key term
                // naming the office or the mandant.
                if (contextImporter == null || contextImporter is WELTADOR.Services.IMetaDataImportSingle)
                {
                    // A fresh folder named by a new GUID receives converter output. It is deleted
                    // once all pages have been added.
                    sTempOutputDirectory = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, Guid.NewGuid().ToString("N"));
                    // PDFs are split only when ConvertOnServer is on and the entry's module asks
                    // for it. The converter comes from FileConvertMethod, and the external one is
                    // given its own timeout. Other modules get the PDF as a single page. With
                    // ConvertOnServer off, a PDF falls through to the last branch and is added
                    // whole.
                    if ((ImageHelper.IsPDF(p.File) && _jcdata.ConvertOnServer))
                    {
                        if (entry.Modul == UniarchModul.UniDocs)
                        {
                            LogWriter.Write(sTempJob, string.Format("PDF Datei wird verarbeitet : {0}", Path.GetFileName(p.File)));
                            FileConverterReturnCodes convertCode = FileConverterReturnCodes.OK;
                            if (_SystemContext.Data.FileConvertMethod == CSystemContextData.FileConvertMethodType.UathConv2)
                            {
                                lsFiles = ImageHelper.ConvertPDF(sTempOutputDirectory, p.File, _SystemContext.Data.DirectoryContext.Exe.UAFILECONVERTER, _SystemContext.Data.PDF_MULTITIF2TIF_V2_Timeout, ref convertCode, AdjustColorType.Invert);
                            }
                            else
                            {
                                lsFiles = ImageHelper.ConvertPDF(sTempOutputDirectory, p.File, (string)null, ref convertCode, false, AdjustColorType.Invert);
                            }

                            LogWriter.WriteLine(sTempJob, string.Format("\t\tOK\n\r\tExtrahierte Dateien : {0} - Passwort geschützt: " + PdfPasswd.IsEncrypted(p.File), lsFiles.Count));
                        }
                        else
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("PDF Datei wird hinzugefügt : {0}", Path.GetFileName(p.File)));

                            lsFiles = new List<string>();
                            lsFiles.Add(p.File);
                        }
                    }
                    else if ((ImageHelper.IsMultiTIFF(p.File) && _jcdata.ConvertOnServer))
                    {
                        LogWriter.Write(sTempJob, string.Format("Multitiff Datei wird verarbeitet : {0}", Path.GetFileName(p.File)));

                        // Splits a multi-page TIFF into single monochrome pages. An empty result
                        // leaves lsFiles empty, which ends in the unsupported-file path below.
                        lsFiles = ImageHelper.ConvertMultiTiff(sTempOutputDirectory, p.File, AdjustColorType.Monochrome);

                        if (lsFiles.Count > 0)
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("\t\tOK\n\r\tExtrahierte Dateien : {0}", lsFiles.Count));
                        }
                        else
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("\t\tFehler - Keine Dateien extrahiert"));
                        }
                    }
                    else
                    {
                        // TIFF extensions are normalised to CCITT group 4 only when
                        // ConvertOnServer is on. A result of 0 counts as failure: the working
                        // folder is moved to <UsedDirectory>\Failed and a mail is sent, without
                        // the per-directory limit, before returning -3.
                        if (MustConvert(p.File) && _jcdata.ConvertOnServer)
                        {
                            if (CHelpers.Tiff2CCIT4(p.File) == 0)
                            {
                                LogWriter.WriteLine(sTempJob, string.Format("\t\tFehler - Datei konnte nicht normiert werden : {0}", p.File));

                                BoolResult res = MoveToFailedDir(entry, sTempJob);
                                if (res.Result)
                                {
                                    DirectoryInfo dif = new DirectoryInfo(sTempJob);
                                    TrySendInfoEmail(entry, p, string.Format("Datei konnte nicht normiert werden : {0} wird nicht unterstützt.\nDie Datei wurde in den Ordner {1} im Unterverzeichnis {2} verschoben.\n", p.File, Path.Combine(entry.UsedDirectory, "Failed"), dif.Name));
                                }
                                else
                                {
                                    LogWriter.WriteLine(sTempJob, string.Format("\n\t\tFehler - Datei konnte nicht in den Failed Ordner verschoben werden : {0} - {1}", p.File, res.Error.ErrorMsg));
                                    TrySendInfoEmail(entry, p, string.Format("Datei konnte nicht in den Failed Ordner verschoben werden {0} ", p.File));
                                }
                                return -3;
                            }
                        }

                        // Kein PDF oder normale Image Datei
                        bool bMustAddFile = false;

                        // Both module values checked here add the file as a single page. Any other
                        // module gets a warning and an empty list, which leads to the unsupported
                        // path.
                        if (entry.Modul == UniarchModul.Dralalio)
                        {
                            bMustAddFile = true;
                        }
                        else if (entry.Modul == UniarchModul.UniDocs)
                        {
                            bMustAddFile = true;
                            if (!_jcdata.ConvertOnServer)
                            {
                                LogWriter.WriteLine(sTempJob, string.Format("\n\t\tInfo - (ConvertOnServer) Datei soll auf dem JobServer zerlegt werden : {0}", p.File));
                            }
                        }

                        if (bMustAddFile)
                        {
                            lsFiles = new List<string>();
                            lsFiles.Add(p.File);
                        }
                        else
                        {
                            LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.WARNUNG, string.Format("Modul : {0}\n\tDatei : {1}\n\tDateiformat : {2}\n\tNicht unterstützt", entry.Modul.ToString(), p.File, Path.GetExtension(p.File).Replace(".", "")), null);

                            CHelpFunctions.LogIfNotRunAsService(string.Format("Modul : {0}\n\tDatei : {1}\n\tDateiformat : {2}\n\tNicht unterstützt", entry.Modul.ToString(), p.File, Path.GetExtension(p.File).Replace(".", "")), ConsoleColor.Gray);
                        }
                    }

                    // Without pages, the working folder is moved to
                    // <UsedDirectory>\Failed\<container> and -1 is returned. The mail is sent only
                    // once per watched directory, whether or not the move succeeded.
                    if (lsFiles == null || lsFiles.Count == 0)
                    {
                        LogWriter.WriteLine(sTempJob, string.Format("Datei : {0}\n\tDateiformat : {1}\n\tNicht unterstützt", p.File, Path.GetExtension(p.File).Replace(".", "")));
                        LogOnlyInServiceMode(string.Format("Datei : {0}\n\tDateiformat : {1}\n\tNicht unterstützt", p.File, Path.GetExtension(p.File).Replace(".", "")));

                        // Datei ins Failed Verzeichnis verschieben
                        string failedDir = Path.Combine(entry.UsedDirectory, "Failed");

                        BoolResult res = MoveToFailedDir(entry, sTempJob);

                        if (res.Result)
                        {
                            if (!_dicSendEMailOnExtensionNotSupported.ContainsKey(entry.UsedDirectory))
                            {
                                DirectoryInfo dif = new DirectoryInfo(sTempJob);
                                TrySendInfoEmail(entry, p, string.Format("Dateiformat : {0} wird nicht unterstützt.\nDie Datei wurde in den Ordner {1} im Unterverzeichnis {2} verschoben.\nBitte Überprüfen Sie den Ordner \"{1}\" auf weitere nicht unterstützte Dateiformate.", Path.GetExtension(p.File).Replace(".", ""), failedDir, dif.Name));
                                _dicSendEMailOnExtensionNotSupported.Add(entry.UsedDirectory, true);
                            }
                        }
                        else
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("\n\t\tFehler - Datei konnte nicht in den Failed Ordner verschoben werden : {0} - {1}", p.File, res.Error.ErrorMsg));
                            if (!_dicSendEMailOnExtensionNotSupported.ContainsKey(entry.UsedDirectory))
                            {
                                TrySendInfoEmail(entry, p, string.Format("Datei konnte nicht in den Failed Ordner verschoben werden {0} ", p.File));
                                _dicSendEMailOnExtensionNotSupported.Add(entry.UsedDirectory, true);
                            }
                        }
                        return -1;
                    }

                    // The key term is a name plus the current time in the de-DE short date and
                    // time pattern. The name is the workflow file name when a key file is used,
                    // falling back to the bare file name if GetFilename throws, and the entry's
                    // Job otherwise.
                    if (entry.UAK != null)
                    {
                        string sWfName = "";
                        try
                        {
                            sWfName = common_cs.WFItemManager.WFItem.GetFilename(Path.GetFileName(ackData.sWorkflow));
                        }
                        catch (Exception ex)
                        {
                            sWfName = Path.GetFileName(ackData.sWorkflow);
                        }

                        sDoc_Schluesselbegriff = string.Format("{0} {1}", sWfName, DateTime.Now.ToString("g", CultureInfo.CreateSpecificCulture("de-DE")));
                    }
                    else
                    {
                        sDoc_Schluesselbegriff = string.Format("{0} {1}", entry.Job, DateTime.Now.ToString("g", CultureInfo.CreateSpecificCulture("de-DE")));
                    }
                }
                else
                {
                    if (entry.Kanzlei > 0)
                    {
                        sDoc_Schluesselbegriff = "Kanzlei " + entry.Kanzlei;
                    }
                    else
                    {
                        sDoc_Schluesselbegriff = "Mandant " + mandnr;
                    }
                }

                Dralalio.UAServiceLib.JobData rd = null;
                bool bIsOk = true;
                try
                {
                    // Jobs use the path "SU" unless a key file supplies its own user id.
                    string sDWPath = "SU";

                    if(entry.UAK != null){
                        sDWPath = ackData.sUserId;
                    }
                    string sRequestGuid = Guid.NewGuid().ToString("N");

                    // The request GUID is new for every call, so a retry gets a new job data
                    // object even though it reuses the same container.
                    rd = JobManager.GetJobDataObject(mandnr, entry.Kanzlei, entry.BetriebNr, sDWPath,
                                                        adressat, sRequestGuid, entry.Job,
                                                        sDoc_Schluesselbegriff, _SystemContext, entry.Modul);

                    Dictionary<string, string> DocMetaData = null;
                    // Single-document path: a document container is created first, and an empty id
                    // aborts the job. The index comes from the importer or starts empty.
                    // SYS_JOB_BESCHREIBUNG overrides the description, and SYS_SOURCEFILE defaults
                    // to the file name. An index error is logged and mailed once per directory,
                    // but the pages are still added and the job is still sent.
                    if (contextImporter is WELTADOR.Services.IMetaDataImportSingle || contextImporter == null)
                    {
                        LogWriter.Write(sTempJob, string.Format("Erstelle Dokumenten-Container"));
                        string docID = jobManager.BuildDocumentContainer(rd);

                        if (string.IsNullOrEmpty(docID))
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("\t\tFailed"));

                            throw new Exception("DokumentenId konnte nicht erstellt werden.");
                        }

                        LogWriter.WriteLine(sTempJob, string.Format("\t\tOK\n\tDocument-ContainerId : {0}", docID));

                        try
                        {
                            WELTADOR.Services.IMetaDataImportSingle contextImporterSingle = null;

                            if (contextImporter != null)
                            {
                                contextImporterSingle = (WELTADOR.Services.IMetaDataImportSingle)contextImporter;
                                DocMetaData = contextImporterSingle.GetIndexforSingleDocument(p.File, entry);

                                if (DocMetaData.ContainsKey("SYS_JOB_BESCHREIBUNG"))
                                {
                                    rd.StrBeschreibung = DocMetaData["SYS_JOB_BESCHREIBUNG"];
                                }
                                if (!DocMetaData.ContainsKey("SYS_SOURCEFILE"))
                                {
                                    DocMetaData["SYS_SOURCEFILE"] = sFileName;
                                }

                                LogWriter.WriteLine(sTempJob, string.Format("Verwende MetaDataImporter : {0}", contextImporterSingle.GetType().Name));
                            }
                            else
                            {
                                DocMetaData = new Dictionary<string, string>();
                                if (!DocMetaData.ContainsKey("SYS_SOURCEFILE"))
                                {
                                    DocMetaData["SYS_SOURCEFILE"] = sFileName;
                                }
                                // Without an importer, this setting lets the source file name
                                // serve as the job description.
                                if (_SystemContext.Data.SysSourcefileAsJobName)
                                {
                                    rd.StrBeschreibung = sFileName;
                                }
                            }

                            if (contextImporterSingle != null && contextImporterSingle.GetType().Name == "NScaleMetaDataImport")
                            {
                                // fix bei nscaleimport und überlangen indexfeldern
                                jobManager.SetDocFixFlag(docID, true);
                            }

                            if (DocMetaData != null)
                            {
                                LogWriter.WriteLine(sTempJob, string.Format("Resultierende Index-Felder : {0}", DocMetaData.Count()));

                                LogWriter.Write(sTempJob, string.Format("Index-Felder setzen"));
                                // Falls Metadatenfind geschehen, hier setzen
                                if (entry.Modul == UniarchModul.Dralalio)
                                {
                                    // Dralalio needs SYS_ARO to set the index. Without it only a
                                    // log line is written and the index stays unset.
                                    if (DocMetaData.ContainsKey("SYS_ARO"))
                                    {
                                        jobManager.SetDocMetaDataUC(docID, DocMetaData["SYS_ARO"], DocMetaData);
                                        LogWriter.WriteLine(sTempJob, string.Format("\t\tOK"));
                                    }
                                    else
                                    {
                                        LogWriter.WriteLine(sTempJob, string.Format("Pfad : {0}\n\tMetaDataImporter : {1} Job : {2}\n\tDatendatei : {3}\n\tDatei : {4}\n\tSYS_ARO nicht vorhanden", entry.UsedDirectory, entry.MetaDataImporter, entry.Job, part.DataFile, part.File));
                                    }
                                }
                                else if (entry.Modul == UniarchModul.UniDocs)
                                {
                                    jobManager.SetDocMetaDataUD(docID, mandnr, entry.Kanzlei, DocMetaData);
                                    LogWriter.WriteLine(sTempJob, string.Format("\t\tOK"));
                                }
                            }
                        }
                        catch (Exception mde)
                        {
                            LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Index Failed : DocId: {0}  \nException : {1}", docID, mde.ToString()));
                            LogWriter.WriteLine(sTempJob, string.Format("Fehler bei der Indexverarbeitung : {0}", mde.Message));

                            if (!_dicSendEMailOnIndexError.ContainsKey(entry.UsedDirectory))
                            {
                                TrySendInfoEmail(entry, p, string.Format("Fehler bei der Indexverarbeitung : {0}\nÜberwachungsverzeichnis : {1}\nBitte Überprüfen Sie den eingestellten MetaDataImporter mit den zu verarbeitenden Dateien.", mde.Message, entry.UsedDirectory));
                                _dicSendEMailOnIndexError.Add(entry.UsedDirectory, true);
                            }
                        }

                        // Pages are numbered from 1 in lsFiles order, one image item per page, so
                        // three extracted files become pages 1, 2 and 3. Any failed page rethrows,
                        // and the whole job is treated as failed.
                        int nSeitenSchnellNr = 1;
                        LogWriter.WriteLine(sTempJob, string.Format("Erstelle Seiten Container in Dokument : {0}", docID));
                        foreach (string f in lsFiles)
                        {
                            try
                            {
                                string sPageId = jobManager.AddPage(docID, nSeitenSchnellNr);
                                LogWriter.Write(sTempJob, string.Format("\tSeiten-Container : {0} - Id : {1}", nSeitenSchnellNr.ToString(), sPageId));
                                nSeitenSchnellNr++;
                                LogWriter.WriteLine(sTempJob, string.Format("\t\tOK"));

                                string fName = Path.GetFileName(f);

                                LogWriter.Write(sTempJob, string.Format("\tFüge Eintrag {0} für Seiten-Container {1} hinzu", fName, sPageId));
                                LogOnlyInServiceMode(string.Format("Folder AddItem : {0} - FolderID : {1}", f, rd.StrFolderGuid));

                                if (!jobManager.AddFileItem(sPageId, DOK_ART.Image, new System.IO.FileInfo(f), fName, rd.StrAbsender).Result)
                                {
                                    LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("AddFileItem Failed : DocId: {0}  PageId : {1}", docID, sPageId));
                                    LogWriter.WriteLine(sTempJob, string.Format("\t\tFehler bei Seiten-Container : {0} - Position : {1}", sPageId, nSeitenSchnellNr.ToString()));

                                    throw new Exception("Fehler beim Übertragen der Heftungsseite!");
                                }
                                else
                                {
                                    LogWriter.WriteLine(sTempJob, string.Format("\t\tOK"));
                                }
                            }
                            catch (Exception e)
                            {
                                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("AddFileItem Failed : DocId: {0}\nException : {1}", docID, e.ToString()));
                                LogWriter.WriteLine(sTempJob, string.Format("\t\tFehler bei dem Seiten-Container : {0} ", nSeitenSchnellNr.ToString()));
                                throw;
                            }

                        }
                        //Temp Verzeichnis löschen !!
                        if (Directory.Exists(sTempOutputDirectory))
                        {
                            try
                            {

                                LogWriter.Write(sTempJob, string.Format("Lösche Temp : {0}", sTempOutputDirectory));
                                Directory.Delete(sTempOutputDirectory, true);
                                LogWriter.WriteLine(sTempJob, string.Format("\t\tOK"));
                            }
                            catch (Exception ex)
                            {
                                LogWriter.WriteLine(sTempJob, string.Format("\t\tFehler : {0}", ex.Message));
                            }
                        }
                    }
                    else if (contextImporter is WELTADOR.Services.IMetaDataImportMulti)
                    {

                        // Multi-document path: the importer splits the file into documents and
                        // each one is added on its own. The first refusal throws and fails the
                        // job.
                        foreach (UDDocument doc in ((WELTADOR.Services.IMetaDataImportMulti)contextImporter).GetDocuments(p.File, entry))
                        {
                            string sMessage;
                            if (!jobManager.AddUDDocument(mandnr, entry.Kanzlei, entry.BetriebNr, entry.Modul, doc, rd, out sMessage))
                            {
                                LogWriter.WriteLine(sTempJob, "Fehler beim Übertragen der Heftung zum JobServer!");
                                throw new Exception("Fehler beim Übertragen der Heftung zum JobServer!");
                            }
                        }
                    }
                    string sInstanceID = string.Empty;
                    // Before sending, the server must not be shutting down and must still answer.
                    // For one module the mandant also needs a job server license: Result false
                    // with no error means no license, and with an error its message is used. An
                    // empty instance id counts as a failed send. Every exception here is rethrown
                    // with the instance id in its message.
                    try
                    {
                        if (jobManager.IsShutDown)
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("JobServer wird momentan heruntergefahren"));
                            throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                        }

                        if (!jobManager.IsAlive)
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("JobServer nicht erreichbar"));
                            throw new Exception("JobServer nicht erreichbar");
                        }

                        if (entry.Modul == UniarchModul.UniDocs)
                        {
                            // Nur zu UniDocs machen
                            BoolResult res = jobManager.CanMandantSendJobs(mandnr, entry.Kanzlei);

                            if (!res.Result && res.Error == null)
                            {
                                throw new Exception("Für diesen Mandanten ist keine JobServer Lizenz zugeordnet.");
                            }
                            else if (!res.Result && res.Error != null)
                            {
                                throw new Exception(res.Error.ErrorMsg);
                            }
                        }

                        sInstanceID = jobManager.DoJob(rd);
                        rd.InstanceID = sInstanceID;

                        if (string.IsNullOrEmpty(sInstanceID))
                        {
                            LogWriter.WriteLine(sTempJob, string.Format("Fehler beim Senden des Jobs"));
                            throw new Exception("Fehler beim Senden des Jobs");
                        }
                        else
                        {
                            LogWriter.WriteLine(sTempJob, "Die Dateien wurden erfolgreich an den JobServer weitergeleitet.");
                        }
                    }
                    catch (Exception ex)
                    {
                        string sMessage = string.Format("Fehler bei der Übermittlung des Jobs : {0} - {1}", sInstanceID, ex.Message);
                        LogWriter.WriteLine(sTempJob, sMessage);
                        throw new Exception(sMessage);
                    }
                }
                catch (Exception ex)
                {
                    bIsOk = false;
                    LogWriter.Write(sTempJob, string.Format("Fehler bei der Übermittlung, Kennzeichnung des übertragenen Jobs als fehlerhaft."));
                    LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Fehler bei der Übermittlung, Kennzeichnung des übertragenen Jobs als fehlerhaft.  InstanzId: {0} - FolderId: {1}", rd.InstanceID, rd.StrFolderGuid));

                    bool bAlive = jobManager.IsAlive;

                    if (!bAlive)
                    {
                        LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("(JobServer) Kennzeichnung Failed : InstanzId: {0} - FolderId: {1}\nReason : {2}", rd.InstanceID, rd.StrFolderGuid, "Kein connect zum JobServer"));
                        LogWriter.WriteLine(sTempJob, string.Format("\t\tFehler : {0}", "Keine Verbindung zum JobServer"));
                    }

                    if (bAlive)
                    {
                        jobManager.SetErrorAndAddInfo(rd.InstanceID, rd.StrFolderGuid, "Der Client meldete einen unspezifizierten Fehler.");
                    }
                    TrySendInfoEmail(entry, p, string.Format("Fehler bei der Verarbeitung : {0}\n", ex.ToString()));
                }

                if (bIsOk)
                {
                    LogOnlyInServiceMode(string.Format("Job erfolgreich"));
                    CHelpFunctions.LogIfNotRunAsService("Job erfolgreich", ConsoleColor.White);
                }
                else {
                    // The count belongs to the container folder DEF_TMP\<entry ID>\<container>.
                    // Reading it before it is updated further down means a retry is queued while
                    // the stored count is not yet MAX_JOB_RETRYS.
                    LogOnlyInServiceMode(string.Format("Job fehlgeschlagen"));
                    WELTADOR.Services.JCService.TryCount tc = new WELTADOR.Services.JCService.TryCount(Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, entry.ID, sContainerID));

                    if (tc.Count != MAX_JOB_RETRYS)
                    {
                        _jobQueue.EnqueueJob(new JobTask(p.File, true));
                        CHelpFunctions.LogIfNotRunAsService(string.Format("Job fehlgeschlagen - Enqueue : {0}", p.File), ConsoleColor.Red);
                    }
                    else {
                        CHelpFunctions.LogIfNotRunAsService(string.Format("Job fehlgeschlagen Datei {0} - TryCount : {1}", p.File, tc.Count), ConsoleColor.Red);
                    }
                }

                bool bSuccessFalseToFirstTime = !bIsOk && !bReInitialized;
                bool bSuccessTrueToSecondTime = bIsOk && bReInitialized;

                if (bSuccessFalseToFirstTime || bSuccessTrueToSecondTime) {

                    if (Directory.Exists(Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, entry.ID, sContainerID)))
                    {

                        string sTempDirName = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, entry.ID, sContainerID);

                        string sFailedBackupDir = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, @"uajcserver_failed_backup", entry.Modul.ToString(), (entry.Kanzlei.ToString() + mandnr.ToString("00000000")), sContainerID);
                        if (Directory.Exists(sFailedBackupDir))
                        {
                            if (bSuccessTrueToSecondTime)
                            {
                                Directory.Delete(sFailedBackupDir, true);
                            }
                        }
                        else {
                            if (bSuccessFalseToFirstTime)
                            {
                                DirectoryCopy(sTempDirName, sFailedBackupDir, true);
                            }
                        }
                    }
                }

                // Cleanup runs only when the job succeeded. In subdirectory mode the container
                // folder is the parent of the mandant folder. The Guid constructor must accept the
                // folder name; if it throws, the outer catch logs and mails the error.
                if (bIsOk || (bIsOk == true && bReInitialized == false))
                {
                    // Cleanup
                    DirectoryInfo tmpJobDir;
                    if (entry.SubDirsAsMandant)
                    {
                        DirectoryInfo di = new DirectoryInfo(sTempJob);
                        tmpJobDir = di.Parent;
                    }
                    else
                    {
                        tmpJobDir = new DirectoryInfo(sTempJob);
                    }

                    if (Directory.Exists(tmpJobDir.FullName) && new Guid(tmpJobDir.Name) != Guid.Empty)
                    {

                        try
                        {
                            Directory.Delete(tmpJobDir.FullName, true);
                        }
                        catch (Exception ex)
                        {
                            LogOnlyInServiceMode(string.Format("Error Delete Dir : {0} Details : {1}", sTempJob, ex.Message));
                        }
                    }

                    // After a successful retry, both the AbortedJobs copy and the container folder
                    // for this id are removed. Delete failures are only logged.
                    if (bReInitialized && bIsOk)
                    {
                        string sTempSkipDir = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, entry.ID, sSKippedDir, sContainerID);

                        if (Directory.Exists(sTempSkipDir))
                        {
                            try
                            {
                                Directory.Delete(sTempSkipDir, true);
                            }
                            catch (Exception ex)
                            {
                                LogOnlyInServiceMode(string.Format("Skipped Error Delete Dir : {0} Details : {1}", sTempJob, ex.Message));
                            }
                        }

                        sTempSkipDir = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, entry.ID, sContainerID);
                        if (Directory.Exists(sTempSkipDir))
                        {
                            try
                            {
                                Directory.Delete(sTempSkipDir, true);
                            }
                            catch (Exception ex)
                            {
                                LogOnlyInServiceMode(string.Format("Skipped Error Delete Dir : {0} Details : {1}", sTempJob, ex.Message));
                            }
                        }
                    }
                }
                else
                {

                    // On a failure where TryCount already equals MAX_JOB_RETRYS, the TryCount file
                    // is copied into the backup folder and the working folder is deleted. The
                    // manager is then mailed and an event-log entry is written, both naming the
                    // backup location. Below the limit, the count is started at 1 or increased by
                    // one. Three failed tries therefore write 1, 2 and 3, and the next failure
                    // stops requeueing.
                    WELTADOR.Services.JCService.TryCount tc = new WELTADOR.Services.JCService.TryCount(Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, entry.ID, sContainerID));

                    if (tc.Count == MAX_JOB_RETRYS)
                    {
                        if (Directory.Exists(sTempJob))
                        {
                            try
                            {

                                string sTryCountFileBackup = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, @"uajcserver_failed_backup", entry.Modul.ToString(), (entry.Kanzlei.ToString() + mandnr.ToString("00000000")), sContainerID, "TryCount");
                                try
                                {
                                    string sTempJobDir = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, entry.ID, sContainerID);
                                    string sTryCountFile = Path.Combine(sTempJobDir, "TryCount");
                                    if (File.Exists(sTryCountFile))
                                    {
                                        File.Copy(sTryCountFile, sTryCountFileBackup);
                                    }
                                }
                                catch (Exception) { }

                                Directory.Delete(sTempJob, true);
                            }
                            catch (Exception ex)
                            {
                                LogOnlyInServiceMode(string.Format("Error Delete Dir : {0} Details : {1}", sTempJob, ex.Message));
                            }
                        }

                        TrySendInfoEmail(entry, p, string.Format("Bei der Verarbeitung des Überwachungsverzeichnisses {0} ist ein Fehler aufgetreten.\nDer Prozess kann die Datei {1} nicht abarbeiten.\nDie Orginal-Dateien befinden sich in dem Backup-Ordner \"{2}\" ", entry.UsedDirectory, p.File, Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, @"uajcserver_failed_backup", entry.Modul.ToString(), (entry.Kanzlei.ToString() + mandnr.ToString("00000000")), sContainerID)));

                        CHelpers.ToEventLog("TORDALIO JobChargerService", new Exception(string.Format("Bei der Verarbeitung des Überwachungsverzeichnisses {0} ist ein Fehler aufgetreten.\nDer Prozess kann die Datei {1} nicht abarbeiten.\nDie Orginal-Dateien befinden sich in dem Backup-Ordner \"{2}\" ", entry.UsedDirectory, p.File, Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, @"uajcserver_failed_backup", sContainerID))), EventLogEntryType.Error);

                    }
                    else
                    {
                        if (tc.Exists)
                        {
                            tc.Count += 1;
                        }
                        else
                        {
                            tc.Count = 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("(DoJob) Error (Global) : {0}", ex));

                CHelpFunctions.LogIfNotRunAsService(string.Format("(JCService DoJob) Error (Global) : {0}", ex), ConsoleColor.Red);
                TrySendInfoEmail(entry, part, string.Format("Fehler bei der Verarbeitung : {0}\n", ex.ToString()));
            }
            finally
            {
                if (jobManager != null)
                    jobManager.Disconnect();
            }
            return 0;
        }

        private static BoolResult MoveFileToFailedDir(WELTADOR.Services.JCDataEntry entry, FileInfo fi)
        {
            BoolResult res = new BoolResult(true);
            try
            {
                string sFailedDir = Path.Combine(entry.UsedDirectory, "Failed");
                if (!Directory.Exists(sFailedDir))
                {
                    Directory.CreateDirectory(sFailedDir);
                }

                if (Directory.Exists(sFailedDir))
                {
                    File.Copy(fi.FullName, Path.Combine(sFailedDir, fi.Name));
                    File.Delete(fi.FullName);
                }
            }
            catch (Exception ex)
            {
                res.Result = false;
                res.Error = new CManageError(ex.ToString());
            }
            return res;
        }

        /// <summary>
        /// Moves a whole working folder to &lt;UsedDirectory&gt;\Failed\&lt;folder name&gt; by
        /// copying it and then deleting the source. The copy refuses to overwrite files. If a file
        /// with the same name already exists at the target, Result is false with the exception text
        /// and the source stays where it is.
        /// </summary>
        private static BoolResult MoveToFailedDir(WELTADOR.Services.JCDataEntry entry, string sTempDir)
        {
            BoolResult res = new BoolResult(true);
            try
            {
                string sFailedDir = Path.Combine(entry.UsedDirectory, "Failed");
                if (!Directory.Exists(sFailedDir))
                {
                    Directory.CreateDirectory(sFailedDir);
                }

                if (Directory.Exists(sFailedDir))
                {
                    DirectoryInfo di = new DirectoryInfo(sTempDir);

                    string sTempDestDir = Path.Combine(sFailedDir, di.Name);

                    if (Directory.Exists(sTempDestDir))
                    {
                        Directory.CreateDirectory(sTempDestDir);
                    }
                    DirectoryCopy(sTempDir, sTempDestDir, true);

                    if (Directory.Exists(sTempDir))
                    {
                        Directory.Delete(sTempDir, true);
                    }
                }
            }
            catch (Exception ex)
            {
                res.Result = false;
                res.Error = new CManageError(ex.ToString());
            }
            return res;
        }

        /// <summary>
        /// Does nothing when no manager is configured or mailing is disabled. The connection is
        /// opened outside the try block, so a database error reaches the caller. In subdirectory
        /// mode, unless told to ignore it, the mandant number comes from the file's folder name.
        /// C:\In\1001\a.tif gives 1001, and a name that does not parse gives 0 because TryParse
        /// sets 0 on failure.
        /// </summary>
        private void TrySendInfoEmail(WELTADOR.Services.JCDataEntry entry, Part temp, string sActionMessage, bool bIgnoreSubDirAsMandant = false)
        {

            if (_jcdata.ManagerInfo == null)
            {
                return;
            }
            if (!_jcdata.ManagerInfo.Enabled)
            {
                return;
            }

            BoolResult res = new BoolResult(true);

            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                string sFullName = GetFullNameFromReceiver(entry);

                string sBody = sActionMessage;

                int nMandNr = entry.MandNr;
                if (!bIgnoreSubDirAsMandant)
                {
                    if (entry.SubDirsAsMandant)
                    {
                        int.TryParse(new DirectoryInfo(Path.GetDirectoryName(temp.File)).Name, out nMandNr);
                    }
                }

                sBody += GetEMailMessage(entry, nMandNr, temp, sFullName);

                try
                {
                    // A blank address is not sent to. The full message goes to the log as a
                    // warning instead, asking for an address to be set.
                    if (String.IsNullOrWhiteSpace(_jcdata.ManagerInfo.EMail)) {
                        LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.WARNUNG, string.Format("Fehler beim Senden der Benachrichtigungs-E-Mail.\nBitte öffnen Sie den BenutzerManager und hinterlegen eine E-Mail Adresse für den JobChargerService.\n\nMeldung : {0}", sBody));
                    }
                    else
                    {
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        Console.WriteLine("==> Send E-Mail : " + _jcdata.ManagerInfo.EMail);
                        Console.ForegroundColor = ConsoleColor.Gray;

                        res = StandardSMTPMail.Send(_jcdata.ManagerInfo.EMail, "TORDALIO JobChargerService Information", sBody, con);
                        if (!res.Result && res.Error != null)
                        {
                            LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.WARNUNG, string.Format("Fehler beim Senden der Benachrichtigungs-E-Mail an {0}\n\nMeldung : {1}", _jcdata.ManagerInfo.EMail, res.Error.ErrorMsg));
                        }
                    }
                    return;
                }
                catch (Exception ex)
                {
                    LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.WARNUNG, string.Format("Fehler beim Senden der Benachrichtigungs-E-Mail an {0}\n\nNachrichtentext : {1}\n\nDetails : {2}", "", sBody, ex.ToString()));
                }
            }
        }

        /// <summary>
        /// Appends the detail block to every mail: mandant number, receiver, watched path, file
        /// name, importer ("Kein Importer" when blank), job, and whether subdirectories are mandant
        /// numbers (Ja/Nein).
        /// </summary>
        private static string GetEMailMessage(WELTADOR.Services.JCDataEntry entry, int nMandNr, Part temp, string sReceiver)
        {
            return string.Format("\nMandantennummer : {0}\nEmpfänger : {1}\nÜberwachungpfad : {2}\nDateiname : {3}\nImporter : {4}\nJob : {5}\nUnterverzeichnisse sind Mandantennummern: {6}", nMandNr, sReceiver, entry.UsedDirectory, Path.GetFileName(temp.File), string.IsNullOrWhiteSpace(entry.MetaDataImporter) ? "Kein Importer" : entry.MetaDataImporter, entry.Job, entry.SubDirsAsMandant ? "Ja" : "Nein");
        }

        /// <summary>
        /// Same detail block, but the receiver is first resolved to a full name through the
        /// database.
        /// </summary>
        private string GetDataEntryMessageDetails(WELTADOR.Services.JCDataEntry entry, int nMandNr, Part temp)
        {
            string sFullName = GetFullNameFromReceiver(entry);
            string msg = GetEMailMessage(entry, nMandNr, temp, sFullName);
            return msg;
        }

        /// <summary>
        /// The StackTrace is created inside the calling method, so frame 0 names that caller.
        /// SetConvertOnServer(true) prints "Function : SetConvertOnServer ConvertOnServer : True".
        /// </summary>
        private void PrintInfo(StackTrace stack, params string[] list)
        {
            string sLine = string.Join(" ", list);

            Console.WriteLine(string.Format("\nFunction : {0} {1}\n----------", stack.GetFrame(0).GetMethod().Name.ToString(), sLine));
        }

        /// <summary>
        /// Copies all files from the source to the destination without overwriting, so an existing
        /// file of the same name throws. Subdirectories are copied recursively when copySubDirs is
        /// set. The destination folder is created if missing.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// The test ignores case because the extension is lowercased. Only .tif, .tiff, .dwtif and
        /// .dwtiff count, so a PDF or JPEG is never normalised.
        /// </summary>
        private bool MustConvert(string sFile)
        {
            if ((Path.GetExtension(sFile).ToLower().Equals(".tif")
                || Path.GetExtension(sFile).ToLower().Equals(".tiff")
                || Path.GetExtension(sFile).ToLower().Equals(".dwtif")
                || Path.GetExtension(sFile).ToLower().Equals(".dwtiff"))) return true;

            return false;
        }

        /// <summary>
        /// Every new file except the probe starts the age check as a new job.
        /// </summary>
        private void _watcher_FileCreated(object sender, FileSystemEventArgs e)
        {
            if (Path.GetFileName(e.FullPath) != sExampleFile)
            {
                EnqueueDelayedFile(e.FullPath, false);
            }
        }

        /// <summary>
        /// Puts a directory into edit mode and removes its queued jobs. In subdirectory mode, jobs
        /// are matched by the parent of their folder. Files that become ready afterwards are
        /// dropped until IniDataEditChanged ends the edit.
        /// </summary>
        public bool BeginEdit(WELTADOR.Services.JCDataEntry entry)
        {
            _DataEntryInEditMode.Add(entry.UsedDirectory);

            if (entry.SubDirsAsMandant)
            {
                _jobQueue.RemoveJobsFromMatch(delegate (JobTask d)
                {
                    return (new DirectoryInfo(Path.GetDirectoryName(d.Filename))).Parent.FullName == entry.UsedDirectory;
                });
            }
            else
            {
                _jobQueue.RemoveJobsFromMatch(delegate (JobTask d)
                {
                    return Path.GetDirectoryName(d.Filename) == entry.UsedDirectory;
                });
            }

            return true;
        }

        /// <summary>
        /// Registers the file as waiting and compares now with its last write time plus
        /// MinimumAgeForFiles. A write time in the future is clamped to now. An old enough file is
        /// queued at once, unless its directory is being edited. A younger file is handed to a
        /// background task that sleeps and rechecks until WaitForLastWriteTime reports done. For
        /// example, with 30 seconds set and a file written 10 seconds ago, the first wait is about
        /// 20.1 seconds.
        /// </summary>
        private void EnqueueDelayedFile(string sFile, bool bReinitialisiert)
        {

            
            _waitingFiles.AddFile(sFile);

            DateTime dateTime = DateTime.Now;

            FileInfo fi = new FileInfo(sFile);

            fi.Refresh();

            Console.WriteLine("==> fi.LastWriteTime: " + fi.LastWriteTime);

            DateTime lastWriteTime = fi.LastWriteTime;

            if (fi.LastWriteTime > DateTime.Now)
            {
                lastWriteTime = DateTime.Now;
            }

            DateTime lastWriteTimeAndMinimumAge = lastWriteTime.AddSeconds(_jcdata.MinimumAgeForFiles);

            JobTask job = new JobTask(sFile, bReinitialisiert);
            if (dateTime > lastWriteTimeAndMinimumAge)
            {
                _waitingFiles.AddFile(sFile);

                WELTADOR.Services.JCDataEntry entry = GetDataEntryFromPath(Path.GetDirectoryName(sFile));

                if (_DataEntryInEditMode.FindIndex(entry.UsedDirectory) != -1)
                {
                    _waitingFiles.RemoveFile(sFile);
                    return;
                }


                // The predicate matches an existing job for the same path while the file still
                // exists; the queue uses it to handle duplicates of the same file.
                _jobQueue.EnqueueJob(job, delegate (JobTask existJob)
                {
                    bool bExists = existJob.Filename == job.Filename && File.Exists(job.Filename);
                    return bExists;
                });
                _waitingFiles.RemoveFile(sFile);
            }
            else
            {
                Task.Factory.StartNew(() =>
                {
                    double milliSeconds2Wait = 0;

                    do
                    {
                        milliSeconds2Wait = GetDelayForFile(sFile);
                        if (milliSeconds2Wait < 0)
                        {
                            milliSeconds2Wait = 0;
                        }
                        Console.WriteLine(string.Format("==> Wait4LastWriteTime : {0}", milliSeconds2Wait / 1000));
                    } while (!WaitForLastWriteTime(sFile, bReinitialisiert, milliSeconds2Wait));
                }
                );
            }
        }

        /// <summary>
        /// Returns the milliseconds left until the file reaches its minimum age, plus a 100 ms
        /// margin. A write time in the future gives 0, and an age already reached gives a negative
        /// value that the caller clamps to 0. Written 10 seconds ago with 30 seconds required, this
        /// gives about 20100.
        /// </summary>
        private double GetDelayForFile(string sFile)
        {
            DateTime dtForDelay2Wait = DateTime.Now;

            FileInfo fi = new FileInfo(sFile);
            fi.Refresh();

            DateTime lastWriteTime = fi.LastWriteTime;

            if (fi.LastWriteTime > DateTime.Now)
            {
                return 0;
            }

            DateTime lastWriteTimeAndMinimumAge = lastWriteTime.AddSeconds(_jcdata.MinimumAgeForFiles);
            return (lastWriteTimeAndMinimumAge - dtForDelay2Wait).TotalMilliseconds  + 100;
        }

        /// <summary>
        /// Sleeps for the given time, then reads the write time again. If the file was written to
        /// meanwhile, it is still too young, false is returned and the caller computes a new wait.
        /// A write time in the future is logged and the file is queued at once. True means the file
        /// was either queued or dropped because its directory is being edited.
        /// </summary>
        public bool WaitForLastWriteTime(string fullPath, bool bReinitialisiert, double milliSeconds2Wait)
        {
            Thread.Sleep((int)milliSeconds2Wait);

            DateTime dateTime = DateTime.Now;

            FileInfo fi = new FileInfo(fullPath);
            fi.Refresh();

            DateTime lastWriteTime = fi.LastWriteTime;

            bool bIsInFuture = false;

            DateTime lastWriteTimeAndMinimumAge = lastWriteTime.AddSeconds(_jcdata.MinimumAgeForFiles);

            if (fi.LastWriteTime > DateTime.Now)
            {
                bIsInFuture = true;
                string sMessage = string.Format("Letzter Zugriff auf die Datei {0} liegt in der Zukunft. Letzter Zugriff: {1}. Datei wird sofort verarbeitet!", fi.FullName, fi.LastWriteTime);
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, sMessage);
                CHelpFunctions.LogIfNotRunAsService(sMessage, ConsoleColor.Red);
            }

            if (dateTime > lastWriteTimeAndMinimumAge || bIsInFuture)
            {

                WELTADOR.Services.JCDataEntry entry = GetDataEntryFromPath(Path.GetDirectoryName(fullPath));

                if (_DataEntryInEditMode.FindIndex(entry.UsedDirectory) != -1)
                {
                    _waitingFiles.RemoveFile(fullPath);
                    return true;
                }


                JobTask job = new JobTask(fullPath, bReinitialisiert);
                _waitingFiles.RemoveFile(fullPath);
                _jobQueue.EnqueueJob(job, delegate (JobTask existJob)
                {
                    return existJob.Filename == job.Filename && File.Exists(job.Filename);
                });

                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts files still to be done for a watched path: jobs in the queue whose folder equals
        /// sPath, plus files still waiting for their age. In subdirectory mode it sums both numbers
        /// over every immediate subdirectory, so two files in C:\In\1001 and one in C:\In\1002 give
        /// 3.
        /// </summary>
        public int GetJobCountFromPath(string sPath, bool bSubDirIsMandant)
        {
            int retVal = 0;

            if (!bSubDirIsMandant)
            {
                retVal = _jobQueue.GetJobsFromMatch(delegate (JobTask r)
                {
                    return (Path.GetDirectoryName(r.Filename) == sPath);
                });

                retVal += _waitingFiles.GetCountFromPath(sPath);
            }
            else
            {

                string[] subDirs = Directory.GetDirectories(sPath);
                for (int i = 0; i < subDirs.Length; i++)
                {
                    string subDir = subDirs[i];
                    retVal += _jobQueue.GetJobsFromMatch(delegate (JobTask r)
                    {
                        return (Path.GetDirectoryName(r.Filename) == Path.Combine(sPath, subDir));
                    });
                    retVal += _waitingFiles.GetCountFromPath(Path.Combine(sPath, subDir));
                }
                Console.WriteLine(string.Format("CountFiles in SubDirs: {0}", retVal));
            }

            return retVal;
        }

        private void HandleSubDirAsMandantParseError(WELTADOR.Services.JCDataEntry entry, DirectoryInfo di, Part p, string sGuidFolderDir)
        {
            LogOnlyInServiceMode("(Process) Parse Error SubDirAsMandNr (SubDirAsMandNr) : " + di.Name);

            LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, "(Process) Parse Error SubDirAsMandNr (SubDirAsMandNr) : " + di.Name);

            string sFailedBackupDir = Path.Combine(new string[] { _SystemContext.Data.DirectoryContext.DEF_TMP, @"uajcserver_failed_backup", @"SubDirAsMandant", entry.Modul.ToString(), di.Name, sGuidFolderDir });

            string sSource = Path.Combine(di.FullName, sFailedBackupDir);
            if (!Directory.Exists(sSource)) { 
                Directory.CreateDirectory(sSource);
            }

            if (File.Exists(p.File))
            {
                File.Move(p.File, Path.Combine(sSource, Path.GetFileName(p.File)));

                string detailMsg = "Unterverzeichnis konnte nicht als Mandant interpretiert werden : " + Path.GetFileName(p.File) + "\r\nDatei wird nach " + sFailedBackupDir + " verschoben.\r\nVerzeichnis als Mandant: " + di.Name;
                LogWriter.Write(sFailedBackupDir, detailMsg);

                if (!_bagSendEmailOnSubDirParseError.Contains(entry.ID + di.Name))
                {
                    _bagSendEmailOnSubDirParseError.Add(entry.ID + di.Name);
                    TrySendInfoEmail(entry, p, detailMsg, false);
                }
            }
        }

        /// <summary>
        /// For receiver types 1 and 2 the stored short name is turned into the user's combined
        /// display string. If the lookup reports an error, or the receiver is a group, the stored
        /// value is returned unchanged.
        /// </summary>
        private string GetFullNameFromReceiver(WELTADOR.Services.JCDataEntry entry)
        {
            string sReceiver = entry.Receiver;

            if (entry.ReceiverType == 1 || entry.ReceiverType == 2)
            {

                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();

                    UserInfo userInfo = User.GetById(entry.Receiver, con);

                    if (userInfo.Error == null)
                    {
                        sReceiver = userInfo.CombinedUserString;
                    }
                }
            }

            return sReceiver;
        }


        /// <summary>
        /// Checks whether the receiver may see jobs for this mandant. One module always passes
        /// without a query. For users, the query lists active users who have rights for this
        /// mandant, office and accounting system, and the receiver's short name must be among them.
        /// For groups, an active group of type 1 must contain an active member with those rights.
        /// Modules not handled here return false.
        /// </summary>
        private bool CheckSubDirAsMandantMandantRightsForReceiver(WELTADOR.Services.JCDataEntry entry, int nMandNr)
        {
            if(entry.Modul == UniarchModul.Dralalio){
                return true;
            }

            bool bSubDirAsMandantHasRight = false;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                if (entry.Modul == UniarchModul.UniDocs)
                {
                    if (entry.ReceiverType == 1 || entry.ReceiverType == 2)
                    {
                        OdbcCommand cmd = new OdbcCommand(string.Format
                        (@"SELECT  BENUTZER.KUERZEL, BENUTZER.NAME FROM BENUTZER 
inner join MANDANTENRECHTE 
on (MANDANTENRECHTE.KUERZEL = BENUTZER.KUERZEL and MANDANTENRECHTE.MANDANT = ?  and MANDANTENRECHTE.KANZLEI = ? and MANDANTENRECHTE.FIBU = ?)
where (BENUTZER.INAKTIV = 0) 
ORDER BY BENUTZER.KUERZEL"), con);

                        // ODBC parameters are positional, so these three must be added in the same
                        // order as the question marks: mandant, office, accounting system.
                        cmd.Parameters.AddWithValue("", nMandNr);
                        cmd.Parameters.AddWithValue("", entry.Kanzlei);
                        cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);

                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                if (dr["KUERZEL"].ToString() == entry.Receiver)
                                {
                                    bSubDirAsMandantHasRight = true;
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        OdbcCommand cmd = new OdbcCommand(@"SELECT GRUPPE.NAME as GRPNAMEVIEW FROM GRUPPE 
join GRPBEN on GRUPPE.NAME = GRPBEN.GRPNAME 
join BENUTZER on (BENUTZER.KUERZEL = GRPBEN.BENKUERZEL and BENUTZER.INAKTIV = 0) 
join MANDANTENRECHTE on MANDANTENRECHTE.KUERZEL = GRPBEN.BENKUERZEL 
where MANDANTENRECHTE.MANDANT = ? and MANDANTENRECHTE.KANZLEI = ? and MANDANTENRECHTE.FIBU = ? and GRUPPE.INAKTIV = 0 and GRUPPE.GROUPTYPE=1  group by GRUPPE.NAME", con);

                        cmd.Parameters.AddWithValue("", nMandNr);
                        cmd.Parameters.AddWithValue("", entry.Kanzlei);
                        cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);

                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {

                            while (dr.Read())
                            {
                                if (dr["GRPNAMEVIEW"].ToString() == entry.Receiver)
                                {
                                    bSubDirAsMandantHasRight = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return bSubDirAsMandantHasRight;
        }

        /// <summary>
        /// Returns false when the mandant for this number does not exist in the current accounting
        /// system, or when its lookup reports an error. The log entry and mail are written once per
        /// entry and number, using the same bag key as the rights check in Process.
        /// </summary>
        private bool CheckMandantExistsAndLogIfNeccessary(WELTADOR.Services.JCDataEntry entry, int nMandNr, Part p)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetById(nMandNr, entry.Kanzlei, (int)_SystemContext.Data.Fibu, con);
                if (mandInfo == null || mandInfo.Error != null)
                {
                    // Directory ist nicht als Mandant erkennbar
                    if (!_bagSendEmailOnSubDirParseError.Contains(entry.ID + nMandNr.ToString()))
                    {
                        string sNoMandMessage = string.Format("Der Mandant {0} existiert nicht im System.\r\nDie Datei: {1} wird ignoriert.", nMandNr, Path.GetFileName(p.File));
                        _bagSendEmailOnSubDirParseError.Add(entry.ID + nMandNr.ToString());
                        LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.FEHLER, string.Format(sNoMandMessage + "\n" + GetDataEntryMessageDetails(entry, nMandNr, p)), null);
                        
                        TrySendInfoEmail(entry, p, sNoMandMessage);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prepares one dequeued file for DoJob and catches everything. A new file gets its entry
        /// from its folder. A retry gets it from the JobData.config in its working folder. XML
        /// files are skipped for importers other than multi-document ones. Empty files go to
        /// Failed. A shutdown in progress stops here. In subdirectory mode the mandant number is
        /// parsed from the folder name and, without a key file, checked for existence and receiver
        /// rights before DoJob runs.
        /// </summary>
        private void Process(JobTask task)
        {
            try
            {
                if (task == null) {
                    LogOnlyInServiceMode("(Process) Task is null");
                }

                WELTADOR.Services.JCDataEntry entry = null;

                if (!task.Reinitialized)
                {
                    entry = GetDataEntryFromPath(Path.GetDirectoryName(task.Filename));

                    // A file lying directly in a watched root whose subdirectories are mandants
                    // has no mandant number. It is logged and ignored, with one mail per entry.
                    if (entry.SubDirsAsMandant)
                    {
                        DirectoryInfo diSourceFileDir = new DirectoryInfo(Path.GetDirectoryName(task.Filename));
                        DirectoryInfo diMonitorDir = new DirectoryInfo(entry.UsedDirectory);
                        if (diSourceFileDir.Name == diMonitorDir.Name)
                        {
                            Part p = new Part();

                            p.File = task.Filename;
                            string sFileInfoMsg = "Datei wurde in einem Überwachungspfad abgestellt, in dem die Unterverzeichnisse als Mandantennummern konfiguriert sind und wird ignoriert.";
                            LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.WARNUNG, GetEMailMessage(entry, 0, p, entry.Receiver) + "\n" + sFileInfoMsg);
                            if (!_bagSendEmailOnSubDirParseError.Contains(entry.ID + diMonitorDir.Name))
                            {
                                _bagSendEmailOnSubDirParseError.Add(entry.ID + diMonitorDir.Name);
                                TrySendInfoEmail(entry, p, sFileInfoMsg, true);
                            }
                            return;
                        }
                    }

                }
                else
                {

                    // A retry must find the JobData.config that DoJob wrote into the working
                    // folder. Without it, the reason is written to that folder's log and the file
                    // is not processed.
                    string sFileJobDataConfig = Path.Combine(Path.GetDirectoryName(task.Filename), "JobData.config");
                    if (File.Exists(sFileJobDataConfig))
                    {
                        entry = UAManagement.Serializer.CXmlSerializer.Deserialize<WELTADOR.Services.JCDataEntry>(sFileJobDataConfig);
                    }
                    else
                    {
                        try
                        {
                            
                            LogWriter.WriteLine(Path.GetDirectoryName(task.Filename), string.Format("JobData.config wurde nicht gefunden"));
                            CHelpFunctions.LogIfNotRunAsService(string.Format("JobData.config wurde nicht gefunden"), ConsoleColor.Red);
                        }
                        catch (Exception) {
                        }

                        return;
                    }

                }

                

                if (entry == null)
                {
                    LogOnlyInServiceMode("(Process)  JCDataEntry is null");
                    CHelpFunctions.LogIfNotRunAsService(string.Format("(JCService Process) JCDataEntry is null"), ConsoleColor.Red);
                }

                WELTADOR.Services.IMetaDataImport contextImporter = GetDataImporterFromPath(entry.UsedDirectory);

                // With a single-document importer, an XML file in the watched directory is not
                // submitted. Only multi-document importers receive XML files as jobs.
                if ( Path.GetExtension(task.Filename).Replace(".","").ToUpper() == "XML" && contextImporter != null &&
                    !(contextImporter is WELTADOR.Services.IMetaDataImportMulti))
                {
                    return;
                }


                FileInfo fi = new FileInfo(task.Filename);

                // An empty file is moved to <UsedDirectory>\Failed\<new GUID> together with the
                // entry's JobData.config. An importer that works with data files is asked to fetch
                // the matching data file, and a timeout is logged. The manager is then mailed and
                // the job ends without reaching DoJob.
                if (fi.Length == 0)
                {
                    CHelpFunctions.LogIfNotRunAsService(string.Format("Datei {0} hat {1} bytes.", task.Filename, fi.Length), ConsoleColor.Red);
                    string sFailedDir = Path.Combine(entry.UsedDirectory, "Failed");
                    if (!Directory.Exists(sFailedDir))
                    {
                        Directory.CreateDirectory(sFailedDir);
                    }

                    string sTempJob = Path.Combine(sFailedDir, Guid.NewGuid().ToString("N"));

                    if (contextImporter != null)
                    {
                        LogWriter.WriteLine(sTempJob, "Verwende MetaDataImporter : " + contextImporter.GetType().Name);
                    }
                    else
                    {
                        LogWriter.WriteLine(sTempJob, "Verwende MetaDataImporter : Kein Importer");
                    }


                    if (!Directory.Exists(sTempJob))
                    {
                        Directory.CreateDirectory(sTempJob);
                    }

                    string sFileInFailedDir = Path.Combine(sTempJob, Path.GetFileName(task.Filename));

                    try
                    {
                        File.Copy(task.Filename, sFileInFailedDir);
                        File.Delete(task.Filename);
                    }
                    catch (Exception ex)
                    {
                        if (_SystemContext.Data.ServiceMode)
                        {
                            LogOnlyInServiceMode(string.Format("(Process)  Exception File.Length == 0 Filename: {0} -  Details: {1}", task.Filename, ex));

                        }
                    }

                    UAManagement.Serializer.CXmlSerializer.Serialize<WELTADOR.Services.JCDataEntry>(entry, Path.Combine(sTempJob, "JobData.config"));
                    Part p = new Part();
                    p.File = sFileInFailedDir;

                    if (contextImporter != null)
                    {

                        LogWriter.WriteLine(sTempJob, "Verwende MetaDataImporter : " + contextImporter.GetType().Name);
                        LogWriter.WriteLine(sTempJob, string.Format("Support MetaDataFile: ${0}", contextImporter is WELTADOR.Services.IMetaDataImportDataFile));
                    }

                    LogWriter.WriteLine(sTempJob, "Fehler beim Verarbeiten der Datei :" + Path.GetFileName(p.File) + " im Verzeichnis: " + Path.GetDirectoryName(p.File) + " mit der Größe 0 Bytes.");

                    if (contextImporter != null && (contextImporter as WELTADOR.Services.IMetaDataImportDataFile) != null)
                    {

                        
                        LogWriter.Write(sTempJob, "Warte auf MetaDataFile........");
                        WELTADOR.Services.IMetaDataImportDataFile contextImporterDataFile = (contextImporter as WELTADOR.Services.IMetaDataImportDataFile);

                        p.DataFile = contextImporterDataFile.TryGetAndCopyDataFile(sFileInFailedDir, entry);

                        if (string.IsNullOrWhiteSpace(p.DataFile))
                        {
                            LogWriter.Write(sTempJob, "Timeout");
                        } else
                        {
                            LogWriter.Write(sTempJob, "OK");
                        }
                    }

                    TrySendInfoEmail(entry, p, "Fehler beim Verarbeiten der Datei :" + Path.GetFileName(p.File) + " mit der Größe 0 Bytes wird in das Verzeichnis: " + sTempJob + " verschoben.");
                    return;
                }


                if (_SystemContext.Data.ServiceMode && contextImporter == null)
                {
                    LogOnlyInServiceMode("(Process)  Importer is null");
                }

                Part part = new Part();
                part.File = task.Filename;

                // Checked after the empty-file handling and before any copy, so files dequeued
                // during shutdown stay untouched in their folder.
                if (_bPrepareShutdown)
                    return;

                string sFolderGuid = "";


                // A retry keeps its container id from its working folder name, which in
                // subdirectory mode is the parent of the mandant folder. A new file gets a new
                // GUID without dashes.
                if (task.Reinitialized)
                {
                    DirectoryInfo diReinitalized = new DirectoryInfo(Path.GetDirectoryName(task.Filename));

                    if (entry.SubDirsAsMandant)
                    {
                        LogOnlyInServiceMode(string.Format("(Process) FolderID : {0}", diReinitalized.Parent.Name));

                        CHelpFunctions.LogIfNotRunAsService(string.Format("(JCService Process) FolderID : {0}", diReinitalized.Parent.Name), ConsoleColor.Gray);
                        sFolderGuid = diReinitalized.Parent.Name;
                    }
                    else
                    {
                        LogOnlyInServiceMode(string.Format("(Process) FolderID : {0}", diReinitalized.Name));

                        CHelpFunctions.LogIfNotRunAsService(string.Format("(JCService Process) FolderID : {0}", diReinitalized.Name), ConsoleColor.Gray);
                        sFolderGuid = diReinitalized.Name;
                    }
                }
                else
                {
                    sFolderGuid = Guid.NewGuid().ToString("N");
                }

                if (entry != null)
                {
                    int? nSubDirAsMandNr = null;

                    if (entry.SubDirsAsMandant)
                    {
                        DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(part.File));
                        int nTempSubDirAsMandNr;

                        if (!(int.TryParse(di.Name, out nTempSubDirAsMandNr)))
                        {
                            HandleSubDirAsMandantParseError(entry, di, part, sFolderGuid);
                            return;
                        }

                        // The existence and rights checks use the database and run only when the
                        // entry has no key file. With a key file, the parsed number is used as it
                        // is.
                        if (entry.UAK == null )
                        {
                            if (!CheckMandantExistsAndLogIfNeccessary(entry, nTempSubDirAsMandNr, part))
                            {
                                return;
                            }

                            if (!CheckSubDirAsMandantMandantRightsForReceiver(entry, nTempSubDirAsMandNr))
                            {
                                if (!_bagSendEmailOnSubDirParseError.Contains(entry.ID + nTempSubDirAsMandNr))
                                {
                                    string sFullname = GetFullNameFromReceiver(entry);

                                    string sMandNotAllowedMsg = string.Format("Für den Empfänger {0} sind keine Rechte für den Mandanten {1} vergeben und der Job könnte nicht abgeholt werden.\r\nDie Datei: {2} wird ignoriert.\r\nUm die Verarbeitung zu ermöglichen, vergeben Sie für den Emfänger Rechte im MandantenManager oder fügen Sie der Gruppe Benutzer hinzu.", sFullname, nTempSubDirAsMandNr, System.IO.Path.GetFileName(part.File));
                                    _bagSendEmailOnSubDirParseError.Add(entry.ID + nTempSubDirAsMandNr);
                                    LogPool.Get(ProductName.JobServer).WriteLogEntry(LogEntryType.FEHLER, string.Format(sMandNotAllowedMsg + "\n" + GetDataEntryMessageDetails(entry, nTempSubDirAsMandNr, part)), null);
                                    TrySendInfoEmail(entry, part, sMandNotAllowedMsg);
                                }
                                return;
                            }
                        }
                        nSubDirAsMandNr = nTempSubDirAsMandNr;
                    }

                    DoJob(entry, nSubDirAsMandNr, part, sFolderGuid, task.Reinitialized);
                }

            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.JobChargerService).WriteLogEntry(LogEntryType.FEHLER, string.Format("Exception Process : {0}", ex.ToString()));

                CHelpFunctions.LogIfNotRunAsService(string.Format("Exception Process : {0}", ex.ToString()), ConsoleColor.Red);
            }
        }

        /// <summary>
        /// Looks in three places in order. First a JobData.config in the folder itself, which is
        /// how working copies in DEF_TMP resolve. Then an entry whose UsedDirectory equals the path
        /// exactly. Then an entry for the parent folder, which covers mandant subdirectories.
        /// String.Equals is ordinal and case-sensitive, so "c:\in" does not match "C:\In". Returns
        /// null when nothing matches.
        /// </summary>
        private WELTADOR.Services.JCDataEntry GetDataEntryFromPath(string sPath)
        {
            string sName = sPath;
            WELTADOR.Services.JCDataEntry entry = null;

            string sEntryFile = Path.Combine(sPath, "JobData.config");
            if (File.Exists(sEntryFile))
            {
                entry = UAManagement.Serializer.CXmlSerializer.Deserialize<WELTADOR.Services.JCDataEntry>(sEntryFile);
            }


            if (entry == null)
            {
                entry = _jcdata.DataEntrys.Where(c => c.UsedDirectory.Equals(sName)).FirstOrDefault();

                if (entry == null)
                {
                    DirectoryInfo di = new DirectoryInfo(sPath);
                    if (di.Parent != null)
                    {
                        entry = _jcdata.DataEntrys.Where(c => c.UsedDirectory.Equals(di.Parent.FullName)).FirstOrDefault();
                    }
                }
            }

            return entry;
        }

        /// <summary>
        /// Uses the same lookups as GetDataEntryFromPath but in a different order. Configured
        /// entries come first, and JobData.config is read only when neither the path nor its parent
        /// matches. The importer is then chosen by exact type name, and the result is null when
        /// there is no entry or no match.
        /// </summary>
        private WELTADOR.Services.IMetaDataImport GetDataImporterFromPath(string sPath)
        {

            string sName = sPath;
            WELTADOR.Services.JCDataEntry entry = _jcdata.DataEntrys.Where(c => c.UsedDirectory.Equals(sName)).FirstOrDefault();
            if (entry == null)
            {
                DirectoryInfo di = new DirectoryInfo(sPath);
                if (di.Parent != null)
                {
                    entry = _jcdata.DataEntrys.Where(c => c.UsedDirectory.Equals(di.Parent.FullName)).FirstOrDefault();
                }
            }

            WELTADOR.Services.IMetaDataImport contextImporter = null;

            string sEntryFile = Path.Combine(sPath, "JobData.config");

            if (entry == null && File.Exists(sEntryFile))
            {
                entry = UAManagement.Serializer.CXmlSerializer.Deserialize<WELTADOR.Services.JCDataEntry>(sEntryFile);
            }

            if (entry != null)
            {
                contextImporter = _metaDataImport.Where(c => c.GetType().Name.Equals(entry.MetaDataImporter)).FirstOrDefault();
            }

            return contextImporter;
        }

        /// <summary>
        /// A missing folder, a composition exception or zero exports all return Result false with a
        /// message, and the constructor treats every one of these as fatal. On success, each loaded
        /// importer's full type name is printed.
        /// </summary>
        private BoolResult InitMetadataImportAssembly(string sDir)
        {
            BoolResult res = new BoolResult();
            if (!Directory.Exists(sDir))
            {
                return new BoolResult(false, string.Format("Das Importer-Verzeichnis {0} konnte nicht gefunden werden.", sDir));
            }
            CHelpFunctions.LogIfNotRunAsService(string.Format("(JCService) Use Directory (MetaDataImportAssembly) : {0}", sDir), ConsoleColor.Gray);
            CompositionContainer container = new CompositionContainer(new DirectoryCatalog(sDir));

            try
            {
                // Fills the ImportMany field with every exported importer found in the assemblies
                // of sDir.
                container.ComposeParts(this);
            }
            catch (Exception ex)
            {
                res.Error = new CManageError(string.Format("Fehler bei der Initialisierung des MetaDataImportAssembly.\n\nDetails : {0}", ex.ToString()));
                res.Result = false;
                return res;
            }

            if (_metaDataImport.Length > 0)
            {
                res.Result = true;
                foreach (WELTADOR.Services.IMetaDataImport meta in _metaDataImport)
                {
                    CHelpFunctions.LogIfNotRunAsService(string.Format("\tName : {0}", meta.GetType().FullName), ConsoleColor.Gray);
                }
            }
            else
            {
                res.Error = new CManageError("IMetaDataImport implementierung konnte nicht Initialisiert werden");
                res.Result = false;
            }

            return res;
        }

        public string GetVersion()
        {
            PrintInfo(new StackTrace(), "GetVersion");

            string sDir = CHelpFunctions.GetUnidesIniPath();
            return CHelpFunctions.GetValueFromUnidesIni("VER", "JC_SRV", "0.0.0.0", sDir);
        }

        public Version GetInternalVersion()
        {
            return UAManagement.InternalServerVersions.JobChargerServiceVersion;
        }

        /// <summary>
        /// Pairs a document file with an optional data file. DoJob keeps one instance for the
        /// source and one for the working copy.
        /// </summary>
        private class Part
        {
            public string File { get; set; }
            public string DataFile { get; set; }

            public Part() { }
        }

        

    }
}
