// JobManager: the client-side access to the job server that the callers use (Dralalio.JobManager).
// The source uses it but does not declare it. It is the job-server client UAWCF plus what only the
// callers of JobManager use: building JobData objects, creating/starting job instances from the
// server's workflow list, the WF item manager and the downloadable-content calls. Written from its
// callers (CStack*, UACommonUD.JobInstanceData, Mandant, JobAccess, ArcSearchController, StartJob,
// ApproveService, JCService, UDInstance, UDManager, WorkflowMonitor, UAServerManagementCtrl).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using common_cs;
using common_cs.WFItemManager;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UAServiceLib;
using UAManagement;
using UAManagement.DownloadableContent;
using UAManagement.Server;
using UAManagement.Context;

namespace Dralalio
{
    public class JobManager : UAWCF
    {
        private readonly ServerInfo _serverInfo;

        public JobManager(ServerInfo srvInfo) : base(srvInfo)
        {
            _serverInfo = srvInfo;
        }

        /// <summary>The least loaded job server registered in the system database of dbContext.</summary>
        public JobManager(CDBContext dbContext) : this(dbContext.ConnStrUD, dbContext.DbType)
        {
        }

        public JobManager(string sConnStrUD, DBType dbType) : this(GetServerInfo(sConnStrUD, WCFServerType.WCFJobServer, dbType))
        {
        }

        /// <summary>The job server named in the key data (UAK file).</summary>
        public JobManager(CryptIni.KEY_DATA_SS500 keyData) : this(GetServerInfo(keyData))
        {
        }

        public ServerInfo ServerInfo
        {
            get { return _serverInfo; }
        }

        #region JobData

        public static JobData GetJobDataObject(int nMandNr, string sAbsender, UA_Adressat adrEmpfaenger, string sVTDesc, string sBeschreibung, CSystemContext context, UniarchModul modul)
        {
            return GetJobDataObject(nMandNr, 0, 0, sAbsender, adrEmpfaenger, null, sVTDesc, sBeschreibung, context, modul);
        }

        public static JobData GetJobDataObject(int nMandNr, int nKanzlei, string sAbsender, UA_Adressat adrEmpfaenger, string sVTDesc, string sBeschreibung, CSystemContext context, UniarchModul modul)
        {
            return GetJobDataObject(nMandNr, nKanzlei, 0, sAbsender, adrEmpfaenger, null, sVTDesc, sBeschreibung, context, modul);
        }

        /// <summary>
        /// The job data for a job of the sender to the addressee: sFolderId is the folder the job works
        /// on, sNextWorkflow the workflow to run (name or path below the workflow directory).
        /// </summary>
        public static JobData GetJobDataObject(int nMandNr, int nKanzlei, int nBetriebNr, string sAbsender, UA_Adressat adrEmpfaenger, string sFolderId,
            string sNextWorkflow, string sBeschreibung, CSystemContext context, UniarchModul modul)
        {
            JobData data = new JobData();
            data.StrMandant = nMandNr.ToString();
            data.Kanzlei = nKanzlei;
            data.BetriebNr = nBetriebNr;
            data.StrAbsender = sAbsender;
            data.Adressat = adrEmpfaenger;
            data.StrEmfaenger = adrEmpfaenger != null ? adrEmpfaenger.strName : null;
            data.StrFolderGuid = sFolderId;
            data.StrNextWorkFlow = sNextWorkflow;
            data.StrBeschreibung = sBeschreibung;
            data.SystemContext = context;
            data.WFModul = (int)modul;
            return data;
        }

        #endregion

        #region Job instances

        /// <summary>The workflows of the module on this job server (null when it can't be reached).</summary>
        public CWFItemManager GetWFItemManager(WF_MODUL modul, bool bIgnoreGuiVisibility = true)
        {
            try
            {
                return GetWFItemManagerByModul(modul, bIgnoreGuiVisibility);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The instance of the workflow sJobName of the module with the data, or null when the job server
        /// has no such workflow.
        /// </summary>
        public JobInstance CreateJobInstance(WF_MODUL modul, string sJobName, JobInstanceData instanceData)
        {
            if (instanceData == null || string.IsNullOrWhiteSpace(sJobName))
                return null;

            CWFItemManager manager = GetWFItemManager(modul, false);
            if (manager == null || manager.Workflows == null)
                return null;

            string sName = Path.GetFileNameWithoutExtension(WFItem.GetFilename(sJobName.Trim()));
            WFItem item = manager.Workflows.FirstOrDefault(wf => string.Equals(wf.WFDisplayName, sJobName.Trim(), StringComparison.OrdinalIgnoreCase))
                       ?? manager.Workflows.FirstOrDefault(wf => string.Equals(Path.GetFileName(wf.WFWithoutRevision), sName, StringComparison.OrdinalIgnoreCase));
            if (item == null)
                return null;

            if (instanceData.Data != null)
                instanceData.Data.WFModul = (int)modul;
            return new JobInstance(item, instanceData);
        }

        /// <summary>
        /// Starts the job instance: its files go into one new document container (one page each), then
        /// the job runs its workflow. The result holds the ID of the running job, or the error.
        /// </summary>
        public StartJobResult StartJobInstance(JobInstance jobInstance)
        {
            if (jobInstance == null || jobInstance.InstanceData == null || jobInstance.InstanceData.Data == null)
                return new StartJobResult(FileValidationResult.None, "Keine Jobdaten.", "");

            JobData data = jobInstance.InstanceData.Data;
            data.StrNextWorkFlow = jobInstance.WfItem.TypeWFPath;

            string[] files = jobInstance.InstanceData.Files ?? new string[0];
            foreach (string sFile in files)
            {
                FileInfo fi = new FileInfo(sFile);
                if (!fi.Exists)
                    return new StartJobResult(FileValidationResult.OpenFailed, string.Format("Die Datei '{0}' existiert nicht.", sFile), "");
                if (fi.Length == 0)
                    return new StartJobResult(FileValidationResult.NoFileSize, string.Format("Die Datei '{0}' ist leer.", sFile), "");
            }

            try
            {
                if (files.Length > 0)
                {
                    string sError;
                    string sDocId = BuildDocumentContainer(data, out sError);
                    if (string.IsNullOrWhiteSpace(sDocId))
                        return new StartJobResult(FileValidationResult.None, string.IsNullOrWhiteSpace(sError) ? "Der Dokumenten-Container konnte nicht erstellt werden." : sError, "");

                    int nPos = 1;
                    foreach (string sFile in files)
                    {
                        string sPageId = AddPage(sDocId, nPos++);
                        if (string.IsNullOrWhiteSpace(sPageId))
                            return new StartJobResult(FileValidationResult.None, string.Format("Für die Datei '{0}' konnte keine Seite angelegt werden.", sFile), "");

                        FileInfo fi = new FileInfo(sFile);
                        BoolResult res = AddFileItem(sPageId, DOK_ART.Original, fi, fi.Name, data.StrAbsender);
                        if (res == null || !res.Result)
                            return new StartJobResult(FileValidationResult.None, res != null && res.Error != null ? res.Error.ErrorMsg : string.Format("Die Datei '{0}' konnte nicht übertragen werden.", sFile), "");
                    }
                }

                string sJobId = DoJob(data);
                if (string.IsNullOrWhiteSpace(sJobId))
                    return new StartJobResult(FileValidationResult.OK, "Der Job konnte nicht gestartet werden.", "");
                return new StartJobResult(FileValidationResult.OK, null, sJobId);
            }
            catch (Exception ex)
            {
                return new StartJobResult(FileValidationResult.None, ex.Message, "");
            }
        }

        /// <summary>
        /// Sends one document of a multi-document import to the job server as a document container of
        /// the job: its index (the target ARO for Dralalio, the UD index data else) and its page files.
        /// </summary>
        public bool AddUDDocument(int nMandNr, int nKanzlei, int nBetriebNr, UniarchModul modul, Dralalio.Common.UDDocument doc, JobData rd, out string sMessage)
        {
            sMessage = "";
            string sError;
            string sDocId = BuildDocumentContainer(rd, out sError);
            if (string.IsNullOrEmpty(sDocId))
            {
                sMessage = string.IsNullOrEmpty(sError) ? "DokumentenId konnte nicht erstellt werden." : sError;
                return false;
            }

            Dictionary<string, string> fields = doc.GetDocIndex().IndexFields ?? new Dictionary<string, string>();
            BoolResult res = null;
            if (modul == UniarchModul.Dralalio)
            {
                if (fields.ContainsKey("SYS_ARO"))
                    res = SetDocMetaDataUC(sDocId, fields["SYS_ARO"], fields);
            }
            else
            {
                res = SetDocMetaDataUD(sDocId, nMandNr, nKanzlei, fields);
            }
            if (res != null && !res.Result)
            {
                sMessage = res.Error != null ? res.Error.ErrorMsg : "Die Indexdaten konnten nicht übertragen werden.";
                return false;
            }

            int nPos = 1;
            foreach (PAGE_UNION page in doc.DocPages)
            {
                string sFile = page.fDocFile.strPath;
                if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile))
                    continue;
                string sPageId = AddPage(sDocId, nPos++);
                BoolResult fileRes = AddFileItem(sPageId, DOK_ART.Image, new FileInfo(sFile), Path.GetFileName(sFile), rd.StrAbsender);
                if (fileRes == null || !fileRes.Result)
                {
                    sMessage = fileRes != null && fileRes.Error != null ? fileRes.Error.ErrorMsg : string.Format("Die Datei '{0}' konnte nicht übertragen werden.", sFile);
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Results the callers take as BoolResult / the shared types

        public new BoolResult JobDelete(string strJobID)
        {
            string sError;
            bool bRes = base.JobDelete(strJobID, out sError);
            return new BoolResult(bRes, sError);
        }

        public new BoolResult HasJobs(int nMandNr, int nKanzlei)
        {
            string sError;
            bool bRes = base.HasJobs(nMandNr, nKanzlei, out sError);
            return new BoolResult(bRes, sError);
        }

        public BoolResult Delete(string sFolderID, WF_MODUL modul)
        {
            return Delete(sFolderID, (UniarchModul)(int)modul);
        }

        public new Dralalio.JobInstanceInfo GetJobInstanceInfo(string sJobId)
        {
            return ToInfo(base.GetJobInstanceInfo(sJobId));
        }

        private static Dralalio.JobInstanceInfo ToInfo(UAServiceLib.JobInstanceInfo src)
        {
            if (src == null)
                return null;
            return new Dralalio.JobInstanceInfo
            {
                InstanceID = src.InstanceID,
                MandNr = src.MandNr,
                Kanzlei = src.Kanzlei,
                BetriebNr = src.BetriebNr,
                FolderID = src.FolderID,
                CompanyId = src.CompanyId,
                WfModul = src.WfModul,
                Status = src.Status,
                Info = src.Info,
                Absender = src.Absender,
                AN = src.AN,
                EmpfaengerArt = src.EmpfaengerArt,
                Erstellt = src.Erstellt,
                Betreff = src.Betreff,
                SECURITYTOKEN = src.SECURITYTOKEN,
                EXTMETADATA = src.EXTMETADATA,
                Job = src.Job,
                ServerId = src.ServerId,
                Error = src.Error
            };
        }

        private static Dralalio.JobInstanceInfo[] ToInfos(UAServiceLib.JobInstanceInfo[] src)
        {
            return src == null ? new Dralalio.JobInstanceInfo[0] : src.Select(ToInfo).ToArray();
        }

        #endregion

        #region Statistics (job server of the system database)

        private static ServerInfo GetSystemJobServer()
        {
            CConnectionContext ctx = new CConnectionContext();
            ctx.Init(null, null);
            return GetServerInfo(ctx.ConnStrUD, WCFServerType.WCFJobServer, ctx.DbType);
        }

        public static Dralalio.JobStatistikInfos GetJobStatistics(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            Dralalio.JobStatistikInfos ret = new Dralalio.JobStatistikInfos();
            string sInfo = null;
            ServerInfo info = GetSystemJobServer();
            IServiceUA uas = info == null ? null : GetJobServerClient(info, out sInfo);
            if (uas == null)
            {
                ret.ErrorMsg = "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo;
                return ret;
            }
            try
            {
                UAServiceLib.JobStatistikInfos st = uas.GetJobStatistics(nMandNr, nKanzlei, nBetriebNr);
                if (st != null)
                {
                    ret.Completed = ToInfos(st.Completed);
                    ret.Runnings = ToInfos(st.Runnings);
                    ret.Error = ToInfos(st.Error);
                    ret.Interupted = ToInfos(st.Interupted);
                    ret.ErrorMsg = st.ErrorMsg;
                }
            }
            finally
            {
                Disconnect(uas);
            }
            return ret;
        }

        public static Dralalio.JobStatistikInfosSimple GetJobStatisticsSimple(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            Dralalio.JobStatistikInfosSimple ret = new Dralalio.JobStatistikInfosSimple();
            string sInfo = null;
            ServerInfo info = GetSystemJobServer();
            IServiceUA uas = info == null ? null : GetJobServerClient(info, out sInfo);
            if (uas == null)
            {
                ret.ErrorMsg = "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo;
                return ret;
            }
            try
            {
                UAServiceLib.JobStatistikInfosSimple st = uas.GetJobStatisticsSimple(nMandNr, nKanzlei, nBetriebNr);
                if (st != null)
                {
                    ret.Completed = st.Completed;
                    ret.Runnings = st.Runnings;
                    ret.Error = st.Error;
                    ret.Interupted = st.Interupted;
                    ret.ErrorMsg = st.ErrorMsg;
                }
            }
            finally
            {
                Disconnect(uas);
            }
            return ret;
        }

        #endregion

        #region Downloadable content

        private static T OnServer<T>(ServerInfo server, Func<IServiceUA, T> call, Func<string, T> onError)
        {
            if (server == null)
                return onError("Kein JobServer angegeben.");
            string sInfo;
            IServiceUA uas = GetJobServerClient(server, out sInfo);
            if (uas == null || !string.IsNullOrWhiteSpace(sInfo))
            {
                Disconnect(uas);
                return onError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
            }
            try
            {
                return call(uas);
            }
            catch (Exception ex)
            {
                return onError(string.Format("Fehler beim Zugriff auf den JobServer '{0}': {1}", server.NAME, ex.Message));
            }
            finally
            {
                Disconnect(uas);
            }
        }

        /// <summary>The job servers (WCFJobServer) registered in the system database.</summary>
        private static ServerInfo[] GetJobServers(CBaseSystemContext baseContext)
        {
            using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                con.Open();
                return UAManagement.Server.Server.GetAllByType(WCFServerType.WCFJobServer, con) ?? new ServerInfo[0];
            }
        }

        private static ServerInfo GetServerOfEntry(DownloadableContentInfo info, CBaseSystemContext baseContext)
        {
            if (info == null || string.IsNullOrWhiteSpace(info.JOB_SERVER_ID))
                return null;
            using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                con.Open();
                return GetServerInfo(info.JOB_SERVER_ID, con);
            }
        }

        /// <summary>A new download folder on the job server; Result is its reference ID.</summary>
        public static StringResult CreateDownloadableContentFolder(ServerInfo server, CBaseSystemContext baseContext)
        {
            return OnServer(server, uas => uas.CreateDownloadableContentFolder(), s => new StringResult("", s));
        }

        public static BoolResult CreateDownloadableContentDatabaseEntry(DownloadableContentInfo info, ServerInfo server, CBaseSystemContext baseContext)
        {
            return OnServer(server, uas => uas.CreateDownloadableContentDatabaseEntry(info), s => new BoolResult(false, s));
        }

        /// <summary>Marks all downloads of the user as seen: the local ones and those of every job server.</summary>
        public static BoolResult ResetUnseenFlagsForUser(string sKuerzel, CBaseSystemContext baseContext)
        {
            BoolResult ret;
            using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                con.Open();
                ret = DownloadableContentLib.ResetUnseenFlagsForUser(sKuerzel, con);
            }
            foreach (ServerInfo server in GetJobServers(baseContext))
            {
                BoolResult res = OnServer(server, uas => uas.ResetUnseenFlagsForUser(sKuerzel), s => new BoolResult(false, s));
                if (res != null && !res.Result && ret.Result)
                    ret = res;
            }
            return ret;
        }

        public static int GetAmountDownloadableContentEntriesFromAllServers(string sKuerzel, CBaseSystemContext baseContext)
        {
            int nAmount;
            using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                nAmount = DownloadableContentLib.GetAmountDownloadablesWihtoutJobServer(sKuerzel, con);
            }
            foreach (ServerInfo server in GetJobServers(baseContext))
                nAmount += OnServer(server, uas => uas.GetAmountDownloadableContentEntriesForUser(sKuerzel), s => 0);
            return nAmount;
        }

        public static int GetAmountUnseenDownloadableContentEntriesFromAllServers(string sKuerzel, CBaseSystemContext baseContext)
        {
            int nAmount;
            using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                nAmount = DownloadableContentLib.GetAmountUnseenDownloadablesWithoutJobServer(sKuerzel, con);
            }
            foreach (ServerInfo server in GetJobServers(baseContext))
                nAmount += OnServer(server, uas => uas.GetAmountUnseenDownloadableContentEntriesForUser(sKuerzel), s => 0);
            return nAmount;
        }

        /// <summary>The downloads of the user: the local ones and those of every job server (first error kept).</summary>
        public static DownloadableContentInfos GetDownloadableContentEntriesFromAllServers(string sKuerzel, CBaseSystemContext baseContext)
        {
            DownloadableContentInfos ret = new DownloadableContentInfos { ENTRY_LIST = new List<DownloadableContentInfo>() };
            List<DownloadableContentInfo> local;
            using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                BoolResult res = DownloadableContentLib.GetAllForReceiverWithoutJobServer(sKuerzel, out local, con);
                if (res.Error != null)
                    ret.ERROR = res.Error;
            }
            if (local != null)
                ret.ENTRY_LIST.AddRange(local);

            foreach (ServerInfo server in GetJobServers(baseContext))
            {
                DownloadableContentInfos infos = OnServer(server, uas => uas.GetDownloadableContentEntriesForUser(sKuerzel),
                    s => new DownloadableContentInfos { ERROR = new CManageError(s) });
                if (infos == null)
                    continue;
                if (infos.ENTRY_LIST != null)
                    ret.ENTRY_LIST.AddRange(infos.ENTRY_LIST);
                if (infos.ERROR != null && ret.ERROR == null)
                    ret.ERROR = infos.ERROR;
            }
            return ret;
        }

        /// <summary>The download entry of the working job, looked up locally, else on every job server; null if none.</summary>
        public static DownloadableContentInfo FindDownloadableContentOnServerByJobID(string sWorkingJobID, CBaseSystemContext baseContext)
        {
            using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                con.Open();
                DownloadableContentInfo local = DownloadableContentLib.GetEntryByWorkingJobID(sWorkingJobID, con);
                if (local != null && string.IsNullOrWhiteSpace(local.JOB_SERVER_ID))
                    return local;
            }
            foreach (ServerInfo server in GetJobServers(baseContext))
            {
                DownloadableContentInfo info = OnServer(server, uas => uas.FindDownloadableContentByJobID(sWorkingJobID), s => null);
                if (info != null)
                    return info;
            }
            return null;
        }

        public static BoolResult DeleteDownloadableContentEntryFromServer(DownloadableContentInfo info, CBaseSystemContext baseContext)
        {
            ServerInfo server = GetServerOfEntry(info, baseContext);
            if (server == null)
            {
                using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
                {
                    return DownloadableContentLib.DeleteFullEntry(info, info.RECEIVER_ID, con);
                }
            }
            return OnServer(server, uas => uas.DeleteDownloadableContentEntry(info), s => new BoolResult(false, s));
        }

        /// <summary>
        /// The files of the downloads as one stream: a single download as its file, several as one zip
        /// file with a folder per download.
        /// </summary>
        public static DownloadFileInfo GetDownloadableContentFilesFromServer(DownloadableContentInfo[] infos, CBaseSystemContext baseContext)
        {
            DownloadFileInfo ret = new DownloadFileInfo();
            if (infos == null || infos.Length == 0)
            {
                ret.Error = new CManageError("Keine Downloads angegeben.");
                return ret;
            }

            string sTempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sTempDir);
            try
            {
                List<string> files = new List<string>();
                foreach (DownloadableContentInfo info in infos)
                {
                    string sTarget = Path.Combine(sTempDir, info.FOLDER_REFERENCE_ID);
                    Directory.CreateDirectory(sTarget);
                    ServerInfo server = GetServerOfEntry(info, baseContext);
                    if (server == null)
                    {
                        string sSource = DownloadableContentLib.GetDownloadableContentFolderPath(info.FOLDER_REFERENCE_ID);
                        if (Directory.Exists(sSource))
                        {
                            foreach (string f in Directory.GetFiles(sSource))
                                File.Copy(f, Path.Combine(sTarget, Path.GetFileName(f)), true);
                        }
                    }
                    else
                    {
                        var request = new UAServiceLib.DownloadableContentFileRequestInfo { FolderReferenceID = info.FOLDER_REFERENCE_ID, FileName = info.DOWNLOAD_NAME };
                        string sFile = Path.Combine(sTarget, string.Concat((string.IsNullOrWhiteSpace(info.DOWNLOAD_NAME) ? info.FOLDER_REFERENCE_ID : info.DOWNLOAD_NAME).Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c)));
                        CManageError err = OnServer(server, uas =>
                        {
                            using (Stream s = uas.GetDownloadableContent(request))
                            using (FileStream fs = File.Create(sFile))
                            {
                                s.CopyTo(fs);
                            }
                            return (CManageError)null;
                        }, s => new CManageError(s));
                        if (err != null)
                        {
                            ret.Error = err;
                            return ret;
                        }
                    }
                    files.AddRange(Directory.GetFiles(sTarget));
                }

                if (files.Count == 1)
                {
                    ret.FileName = Path.GetFileName(files[0]);
                    ret.FileByteStream = new MemoryStream(File.ReadAllBytes(files[0]));
                }
                else
                {
                    MemoryStream ms = new MemoryStream();
                    using (var zip = new System.IO.Compression.ZipArchive(ms, System.IO.Compression.ZipArchiveMode.Create, true))
                    {
                        foreach (string f in files)
                        {
                            string sEntry = f.Substring(sTempDir.Length + 1).Replace('\\', '/');
                            using (Stream es = zip.CreateEntry(sEntry).Open())
                            using (FileStream fs = File.OpenRead(f))
                                fs.CopyTo(es);
                        }
                    }
                    ms.Position = 0;
                    ret.FileName = "Downloads.zip";
                    ret.FileByteStream = ms;
                }
            }
            catch (Exception ex)
            {
                ret.Error = new CManageError("Fehler beim Abrufen der Downloads: " + ex.Message);
            }
            finally
            {
                try { Directory.Delete(sTempDir, true); } catch (Exception) { }
            }
            return ret;
        }

        #endregion
    }
}
