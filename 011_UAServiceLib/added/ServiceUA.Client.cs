// Added for the clients: the operations of the clients' job server contract (047
// Dralalio.UAServiceLib.IServiceUA) that the server contract lacked, so that the clients' calls
// ended in ActionNotSupported. Written from what the clients send and expect (047 UAWCF, JobManager,
// UAServerManagementCtrl, DlgJobOverview, CStack, CUABenStatistics, JCService) and the tables the
// other operations use: the jobs (SYS_DMS_JOBS through the job store, of the job server type),
// the job archive (SYS_JOBS, JobArchiv), folders and documents of the capture (SYS_MAPPEN,
// SYS_DMS_HEFT), the server's configuration (JobServer.config) and the downloads of the users
// (SYS_DOWNLOADABLE_CONTENTS with their folders on this machine, DownloadableContentLib). The
// parameter names are those of the client contract, which the messages carry.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using common_cs;
using common_cs.WFItemManager;
using common_cs.WFJobManagment;
using Dralalio;
using Dralalio.Context;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.Capture;
using UAManagement.DownloadableContent;
using UAManagement.Jobs;
using UAManagement.Logging;
using UAManagement.Server;
using UAManagment.MandantStatistics;
using UAManagment.UserStatistics;

namespace UAServiceLib
{
    public partial interface IServiceUA
    {
        [OperationContract]
        int GetTempPathLength();

        [OperationContract]
        JobOverviewInfos GetJobOverview();

        [OperationContract]
        JobStatistikInfos GetJobStatistics(int MandNr, int nKanzlei, int nBetriebNr);

        [OperationContract]
        JobStatistikInfosSimple GetJobStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr);

        [OperationContract]
        CBenStatistic GetJobStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel);

        [OperationContract]
        OCRConfigSettings GetConfigParallel();

        [OperationContract]
        BoolResult EditConfig(int nParallelOCR);

        [OperationContract]
        BoolResult SetErrorAndAddInfo(string sInstanzId, string sFolderId, string sMessage);

        [OperationContract]
        BoolResult BuildFolderContainer(JobData jobby, string sFolderName, string sInfo);

        [OperationContract]
        Dralalio.JobInstanceInfos GetJobInstanceInfoByFolderId(string sFolderId);

        [OperationContract]
        FibuInfo GetFibuInfo();

        [OperationContract]
        JSJobArcInfo GetJobArchivInfo(string sJobId);

        [OperationContract]
        BoolResult AbortJobInstanceExt(string sJobInstance, string sKuerzel);

        [OperationContract]
        StringResult AddZUGFeRDFile(JobData jobby, string sZUGFeRDFile);

        [OperationContract]
        string GetJobsListWithStellvertreterWithFilter(string UserKuerzel, AblageTyp[] ablageTypen, FIBU fibu, string sIndexKey, string sIndexWert);

        [OperationContract]
        CWFItemManager GetWFItemManagerByModulExt(WF_MODUL modul, bool IgnoreGuiVisibility);

        [OperationContract]
        void GetWorkflowsByModulExt(WF_MODUL modul, string strArt, bool IgnoreGuiVisibility, out string UAWorkflowList);

        [OperationContract]
        BoolResult ResetUnseenFlagsForUser(string sUserKuerzel);

        [OperationContract]
        BoolResult CreateDownloadableContentDatabaseEntry(DownloadableContentInfo downloadableContentInfo);

        [OperationContract]
        StringResult CreateDownloadableContentFolder();

        [OperationContract]
        int GetAmountDownloadableContentEntriesForUser(string sUserKuerzel);

        [OperationContract]
        int GetAmountUnseenDownloadableContentEntriesForUser(string sUserKuerzel);

        [OperationContract]
        DownloadableContentInfos GetDownloadableContentEntriesForUser(string sUserKuerzel);

        [OperationContract]
        DownloadableContentInfo FindDownloadableContentByJobID(string sWorkingJobID);

        [OperationContract]
        Stream GetDownloadableContent(DownloadableContentFileRequestInfo requestInfo);

        [OperationContract]
        BoolResult DeleteDownloadableContentEntry(DownloadableContentInfo downloadableContentInfo);
    }

    /// <summary>The number of OCR runs side by side (JobServer.config) and the most the dialog offers.</summary>
    [DataContract]
    public class OCRConfigSettings
    {
        [DataMember]
        public int MaxValueParallel { get; set; }

        [DataMember]
        public int Parallel { get; set; }
    }

    /// <summary>The accounting system of the server's installation and whether it is an SBA one.</summary>
    [DataContract]
    public class FibuInfo
    {
        [DataMember]
        public int Fibu { get; set; }

        [DataMember]
        public bool IsSba { get; set; }
    }

    public partial class ServiceUA
    {
        #region server

        /// <summary>
        /// Length of the folder path an incoming file is written into before it is stored
        /// (AddFileItemEx: temp folder\JobServer\32 hex digits\), which the clients leave room for.
        /// </summary>
        public int GetTempPathLength()
        {
            return Path.Combine(Path.GetTempPath(), "JobServer", Guid.NewGuid().ToString("N")).Length + 1;
        }

        public FibuInfo GetFibuInfo()
        {
            return new FibuInfo { Fibu = (int)_SystemContext.Data.Fibu, IsSba = _SystemContext.Data.SBA };
        }

        /// <summary>The OCR runs side by side as configured; the most offered is the processor count (or more when configured so).</summary>
        public OCRConfigSettings GetConfigParallel()
        {
            PrintInfo(new StackTrace());
            int nParallel = serverConfig.Data.OCR_PARALLEL != null ? serverConfig.Data.OCR_PARALLEL.Parallel : 1;
            return new OCRConfigSettings { Parallel = nParallel, MaxValueParallel = Math.Max(Environment.ProcessorCount, nParallel) };
        }

        /// <summary>Stores the number of OCR runs side by side in JobServer.config; it applies from the next start.</summary>
        public BoolResult EditConfig(int nParallelOCR)
        {
            PrintInfo(new StackTrace(), "Parallel : " + nParallelOCR);
            if (serverConfig.Data.OCR_PARALLEL == null)
                serverConfig.Data.OCR_PARALLEL = new OCRConfigEntry();
            serverConfig.Data.OCR_PARALLEL.Parallel = nParallelOCR;
            return serverConfig.Save() ? new BoolResult(true) : new BoolResult(false, "Die Konfiguration des JobServers konnte nicht gespeichert werden.");
        }

        #endregion

        #region jobs

        /// <summary>
        /// All jobs of the job servers with the full names of sender and recipient, the server's
        /// and the client's name and the module (0 Rechnungswesen, 1 Allgemein, as stored).
        /// </summary>
        public JobOverviewInfos GetJobOverview()
        {
            PrintInfo(new StackTrace());
            JobOverviewInfos ret = new JobOverviewInfos();
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    List<JobInstanceInfoExt> list = new List<JobInstanceInfoExt>();
                    foreach (JSJobInfo info in ReadJobs("SELECT ID FROM SYS_DMS_JOBS WHERE SERVERTYP = ? ORDER BY ERSTELLT", con, (int)WCFServerType.WCFJobServer))
                    {
                        JobInstanceInfoExt ext = FillJobInstanceInfo(new JobInstanceInfoExt(), info);
                        ext.Modul = info.WfModul;
                        ext.AN_BEN_FULLNAME = FullName(info.An, con);
                        ext.FROM_FULLNAME = FullName(info.UserId, con);
                        ServerInfo server = string.IsNullOrEmpty(info.SERVER_ID) ? null : Server.GetById(info.SERVER_ID, con);
                        ext.SERVER_NAME = server != null && server.Error == null ? server.NAME : "";
                        UAManagement.Fibu.MandantInfo mand = UAManagement.Fibu.Mandant.GetById(info.MandNr, info.Kanzlei, (int)_SystemContext.Data.Fibu, con);
                        ext.MAND_NAME = mand != null && mand.Error == null ? mand.BESCHR : "";
                        list.Add(ext);
                    }
                    ret.Result = list.ToArray();
                }
            }
            catch (Exception ex)
            {
                ret.ErrorMsg = "Fehler beim Lesen der Jobs.\nDetails : " + ex.Message;
            }
            return ret;
        }

        private static string FullName(string sKuerzel, OdbcConnection con)
        {
            if (string.IsNullOrEmpty(sKuerzel))
                return "";
            UAManagement.FENSAREX.UserInfo user = UAManagement.FENSAREX.User.GetById(sKuerzel, con);
            return user != null && user.Error == null ? user.CombinedUserString : sKuerzel;
        }

        /// <summary>The jobs (of the job store) whose IDs the query returns.</summary>
        private List<JSJobInfo> ReadJobs(string sSql, OdbcConnection con, params object[] values)
        {
            List<string> ids = new List<string>();
            using (OdbcCommand cmd = new OdbcCommand(sSql, con))
            {
                foreach (object value in values)
                    cmd.Parameters.AddWithValue("", value);
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                        ids.Add(dr["ID"].ToString());
                }
            }
            return ids.Select(id => _jobStore.GetJobInfo(id, con)).Where(i => i != null).ToList();
        }

        /// <summary>The job server's jobs of a client, by state: completed, running (in progress, reinitialised, idle), failed, interrupted.</summary>
        public JobStatistikInfos GetJobStatistics(int MandNr, int nKanzlei, int nBetriebNr)
        {
            PrintInfo(new StackTrace(), "MandNr : " + MandNr, "Kanzlei : " + nKanzlei, "BetriebNr : " + nBetriebNr);
            JobStatistikInfos ret = new JobStatistikInfos();
            try
            {
                List<Dralalio.JobInstanceInfo>[] groups = GroupJobsOfMandant(MandNr, nKanzlei, nBetriebNr);
                ret.Completed = groups[0].ToArray();
                ret.Runnings = groups[1].ToArray();
                ret.Error = groups[2].ToArray();
                ret.Interupted = groups[3].ToArray();
            }
            catch (Exception ex)
            {
                ret.ErrorMsg = "Fehler beim Lesen der Jobs des Mandanten.\nDetails : " + ex.Message;
            }
            return ret;
        }

        public JobStatistikInfosSimple GetJobStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr)
        {
            PrintInfo(new StackTrace(), "MandNr : " + MandNr, "Kanzlei : " + nKanzlei, "BetriebNr : " + nBetriebNr);
            JobStatistikInfosSimple ret = new JobStatistikInfosSimple();
            try
            {
                List<Dralalio.JobInstanceInfo>[] groups = GroupJobsOfMandant(MandNr, nKanzlei, nBetriebNr);
                ret.Completed = groups[0].Count;
                ret.Runnings = groups[1].Count;
                ret.Error = groups[2].Count;
                ret.Interupted = groups[3].Count;
            }
            catch (Exception ex)
            {
                ret.ErrorMsg = "Fehler beim Lesen der Jobs des Mandanten.\nDetails : " + ex.Message;
            }
            return ret;
        }

        private List<Dralalio.JobInstanceInfo>[] GroupJobsOfMandant(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            var groups = new[] { new List<Dralalio.JobInstanceInfo>(), new List<Dralalio.JobInstanceInfo>(), new List<Dralalio.JobInstanceInfo>(), new List<Dralalio.JobInstanceInfo>() };
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (JSJobInfo info in ReadJobs("SELECT ID FROM SYS_DMS_JOBS WHERE MANDNR = ? AND KANZLEI = ? AND BETRIEBNR = ? AND SERVERTYP = ?",
                    con, nMandNr, nKanzlei, nBetriebNr, (int)WCFServerType.WCFJobServer))
                {
                    switch ((JobStatus)info.Status)
                    {
                        case JobStatus.Completed:
                            groups[0].Add(ToJobInstanceInfo(info));
                            break;
                        case JobStatus.InProgess:
                        case JobStatus.ReInitialize:
                        case JobStatus.Idle:
                            groups[1].Add(ToJobInstanceInfo(info));
                            break;
                        case JobStatus.Error:
                            groups[2].Add(ToJobInstanceInfo(info));
                            break;
                        case JobStatus.Interupted:
                            groups[3].Add(ToJobInstanceInfo(info));
                            break;
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// The job server's jobs addressed to the user or a group of his, in the clients he has
        /// rights for: all (nMandNr -1) or the one given; counted in total and per client, as the
        /// processes are (UAManagement.Vorgang.VorgangStatistics).
        /// </summary>
        public CBenStatistic GetJobStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel)
        {
            PrintInfo(new StackTrace(), "Kuerzel : " + sKuerzel, "MandNr : " + nMandNr);
            CBenStatistic ret = new CBenStatistic { Kuerzel = sKuerzel, MandStats = new CMandStatistic[0] };
            int nFibu = (int)_SystemContext.Data.Fibu;
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    OdbcCommand cmd = new OdbcCommand("SELECT J.MANDNR, J.KANZLEI, J.BETRIEBNR, M.BESCHR FROM SYS_DMS_JOBS J" +
                        " INNER JOIN MANDANTENRECHTE MR ON J.MANDNR = MR.MANDANT AND J.KANZLEI = MR.KANZLEI AND MR.FIBU = ? AND MR.KUERZEL = ?" +
                        " LEFT JOIN MANDANTEN M ON M.MANDANTENNR = J.MANDNR AND M.KANZLEI = J.KANZLEI AND M.FIBU = ?" +
                        " WHERE J.SERVERTYP = ? AND (J.AN = ? OR J.AN IN (SELECT GRPNAME FROM GRPBEN WHERE BENKUERZEL = ?))" +
                        (nMandNr != -1 ? " AND J.MANDNR = ? AND J.KANZLEI = ? AND J.BETRIEBNR = ?" : ""), con);
                    foreach (object value in new object[] { nFibu, sKuerzel, nFibu, (int)WCFServerType.WCFJobServer, sKuerzel, sKuerzel })
                        cmd.Parameters.AddWithValue("", value);
                    if (nMandNr != -1)
                    {
                        cmd.Parameters.AddWithValue("", nMandNr);
                        cmd.Parameters.AddWithValue("", nKanzlei);
                        cmd.Parameters.AddWithValue("", nBetriebNr);
                    }
                    List<CMandStatistic> stats = new List<CMandStatistic>();
                    using (OdbcDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            int nMand = Convert.ToInt32(dr["MANDNR"]), nKanz = Convert.ToInt32(dr["KANZLEI"]), nBetrieb = dr["BETRIEBNR"] == DBNull.Value ? 0 : Convert.ToInt32(dr["BETRIEBNR"]);
                            CMandStatistic stat = stats.FirstOrDefault(s => s.nMandNr == nMand && s.nKanzlei == nKanz && s.nBetriebNr == nBetrieb);
                            if (stat == null)
                            {
                                stat = new CMandStatistic { nMandNr = nMand, nKanzlei = nKanz, nBetriebNr = nBetrieb, nFibu = nFibu, sDescription = dr["BESCHR"].ToString() };
                                stats.Add(stat);
                            }
                            stat.Count++;
                            ret.Count++;
                        }
                    }
                    ret.MandStats = stats.ToArray();
                }
            }
            catch (Exception ex)
            {
                ret.Error = new CManageError("Fehler beim Lesen der Jobs des Benutzers.\nDetails : " + ex.Message);
            }
            return ret;
        }

        public Dralalio.JobInstanceInfos GetJobInstanceInfoByFolderId(string sFolderId)
        {
            PrintInfo(new StackTrace(), "FolderId : " + sFolderId);
            Dralalio.JobInstanceInfos infos = new Dralalio.JobInstanceInfos { Instances = new Dralalio.JobInstanceInfo[0] };
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    infos.Instances = ReadJobs("SELECT ID FROM SYS_DMS_JOBS WHERE FOLDERID = ?", con, sFolderId ?? "")
                        .Select(ToJobInstanceInfo).ToArray();
                }
            }
            catch (Exception ex)
            {
                infos.Error = new CManageError(ex.ToString());
            }
            return infos;
        }

        /// <summary>
        /// Marks the job as failed with the message added to its info (as DoJob does with a job
        /// that cannot run) and the job's folder as failed (ERROR_FLAG).
        /// </summary>
        public BoolResult SetErrorAndAddInfo(string sInstanzId, string sFolderId, string sMessage)
        {
            PrintInfo(new StackTrace(), "InstanzId : " + sInstanzId, "FolderId : " + sFolderId);
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    JSJobInfo job = string.IsNullOrEmpty(sInstanzId) ? null : _jobStore.GetJobInfo(sInstanzId, con);
                    if (job != null)
                    {
                        job.Info += sMessage;
                        job.Status = (int)JobStatus.Error;
                        _jobStore.UpdateJob(job, con);
                    }
                    FolderInfo folder = string.IsNullOrEmpty(sFolderId) ? null : Folder.GetById(sFolderId, con);
                    if (folder != null && folder.Error == null)
                    {
                        BoolResult res = Folder.SetERROR_FLAG_ByMappenID(sFolderId, 1, con, false);
                        if (!res.Result)
                            return res;
                    }
                    else if (job == null)
                    {
                        return new BoolResult(false, string.Format("Weder der Job {0} noch die Mappe {1} ist vorhanden.", sInstanzId, sFolderId));
                    }
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Kennzeichnen des Jobs.\nDetails : " + ex.Message);
            }
            return new BoolResult(true);
        }

        /// <summary>The job's entry in the job archive (SYS_JOBS with its activities); null when there is none.</summary>
        public JSJobArcInfo GetJobArchivInfo(string sJobId)
        {
            PrintInfo(new StackTrace(), "JobId : " + sJobId);
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    JSJobArcInfo info = JobArchiv.GetById(sJobId, con);
                    return info.ID == null ? null : info;
                }
            }
            catch (Exception ex)
            {
                JSJobArcInfo info = new JSJobArcInfo();
                ((JSJobInfo)info).Error = new CManageError("Fehler beim Lesen des Jobarchivs.\nDetails : " + ex.Message);
                return info;
            }
        }

        /// <summary>
        /// As AbortJobInstance, with the reason when it does not take: a job this server does not
        /// have (the clients then look into the job archive) or one already marked.
        /// </summary>
        public BoolResult AbortJobInstanceExt(string sJobInstance, string sKuerzel)
        {
            if (_jobStore.GetJobInfo(sJobInstance) == null)
                return new BoolResult(false, UAWCF.NO_JOB_WITH_ID + " " + sJobInstance + " ist am laufen.");
            if (!AbortJobInstance(sJobInstance, sKuerzel))
                return new BoolResult(false, string.Format("Der Job {0} ist bereits zum Abbruch vorgemerkt.", sJobInstance));
            return new BoolResult(true);
        }

        #endregion

        #region folders and documents

        /// <summary>The job's folder (a job folder of the system stack) with name and info, unless it is there already.</summary>
        public BoolResult BuildFolderContainer(JobData jobby, string sFolderName, string sInfo)
        {
            PrintInfo(new StackTrace(), "FolderId : " + jobby.StrFolderGuid);
            lock (_jobCreatorLock)
            {
                try
                {
                    using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        con.Open();
                        string sStack = GetSystemStackFromJobby(jobby, con);
                        FolderInfo fi = Folder.CreateFolderIfNotExits(jobby.StrFolderGuid, sFolderName, jobby.StrAbsender, sStack, FolderTypes.JOB, sInfo, con);
                        if (fi == null || fi.Error != null)
                            return new BoolResult(false, fi == null ? "Die Mappe konnte nicht erstellt werden." : fi.Error.ErrorMsg);
                    }
                }
                catch (Exception ex)
                {
                    return new BoolResult(false, ex.Message);
                }
            }
            return new BoolResult(true);
        }

        /// <summary>
        /// A document container of the job for an e-invoice: the ZUGFeRD file (a path on this
        /// server, as UAGuidDataInPool gives it) is read into the document's index and booking
        /// data. The result is the document's ID.
        /// </summary>
        public StringResult AddZUGFeRDFile(JobData jobby, string sZUGFeRDFile)
        {
            string sDocId = BuildDocumentContainer(jobby);
            if (string.IsNullOrEmpty(sDocId))
                return new StringResult("", "Der Dokumenten-Container konnte nicht erstellt werden.");
            try
            {
                int nMandNr;
                int.TryParse(jobby.StrMandant, out nMandNr);
                BoolResult res;
                CapIndexCollection.CreateFromZUGFeRD_XML(_SystemContext.Data.GetBaseSystemContext(), sDocId, sZUGFeRDFile, nMandNr, jobby.Kanzlei, jobby.BetriebNr, out res);
                if (!res.Result)
                    return new StringResult(sDocId, res.Error != null ? res.Error.ErrorMsg : "Die ZUGFeRD-Datei konnte nicht übernommen werden.");
            }
            catch (Exception ex)
            {
                return new StringResult(sDocId, ex.Message);
            }
            return new StringResult(sDocId, null);
        }

        #endregion

        #region workflows

        /// <summary>As GetWFItemManagerByModul; IgnoreGuiVisibility false lists the workflows hidden in the programs too.</summary>
        public CWFItemManager GetWFItemManagerByModulExt(WF_MODUL modul, bool IgnoreGuiVisibility)
        {
            PrintInfo(new StackTrace(), "Modul : " + modul);
            this.SyncWorkflows();
            CWFItemManager wfManager = new CWFItemManager(CHelpers.CleanPath(serverConfig.Data.WorkflowDirectory), _SystemContext);
            wfManager.GetWorkflows(modul, IgnoreGuiVisibility);
            return wfManager;
        }

        public void GetWorkflowsByModulExt(WF_MODUL modul, string strArt, bool IgnoreGuiVisibility, out string UAWorkflowList)
        {
            PrintInfo(new StackTrace(), "Modul : " + modul);
            UAWorkflowList = "";
            foreach (WFItem item in GetWFItemManagerByModulExt(modul, IgnoreGuiVisibility).Workflows ?? new List<WFItem>())
                UAWorkflowList += item.WFFullName + ";";
        }

        #endregion

        #region downloads

        // The downloads a job of this server writes lie in folders on this machine; their entries
        // carry this server's ID (JOB_SERVER_ID), those without one belong to the programs.

        private string ServerId
        {
            get { return serverConfig.Data.EndPoint.ServerId; }
        }

        /// <summary>A new download folder on this machine; the result is its reference ID.</summary>
        public StringResult CreateDownloadableContentFolder()
        {
            string sRefId;
            string sPath = DownloadableContentLib.CreateDownloadableContentFolder(out sRefId);
            return sPath == null ? new StringResult("", "Der Download-Ordner konnte nicht erstellt werden.") : new StringResult(sRefId, null);
        }

        public BoolResult CreateDownloadableContentDatabaseEntry(DownloadableContentInfo downloadableContentInfo)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                return DownloadableContentLib.WriteEntry(downloadableContentInfo, con);
        }

        public BoolResult ResetUnseenFlagsForUser(string sUserKuerzel)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return DownloadableContentLib.ResetUnseenFlagsForUser(sUserKuerzel, con);
            }
        }

        public int GetAmountDownloadableContentEntriesForUser(string sUserKuerzel)
        {
            return CountDownloads("SELECT COUNT(FOLDER_REFERENCE_ID) FROM SYS_DOWNLOADABLE_CONTENTS WHERE RECEIVER_ID = ? AND JOB_SERVER_ID = ?", sUserKuerzel);
        }

        public int GetAmountUnseenDownloadableContentEntriesForUser(string sUserKuerzel)
        {
            return CountDownloads("SELECT COUNT(FOLDER_REFERENCE_ID) FROM SYS_DOWNLOADABLE_CONTENTS WHERE RECEIVER_ID = ? AND JOB_SERVER_ID = ? AND UNSEEN_BY_USER = 1", sUserKuerzel);
        }

        private int CountDownloads(string sSql, string sKuerzel)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, con);
                cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                cmd.Parameters.AddWithValue("", ServerId ?? "");
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        public DownloadableContentInfos GetDownloadableContentEntriesForUser(string sUserKuerzel)
        {
            DownloadableContentInfos ret = new DownloadableContentInfos();
            List<DownloadableContentInfo> list;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                BoolResult res = DownloadableContentLib.GetAllForReceiver(sUserKuerzel, out list, con);
                ret.ERROR = res.Error;
            }
            ret.ENTRY_LIST = list.Where(i => i.JOB_SERVER_ID == ServerId).ToList();
            return ret;
        }

        /// <summary>The download entry of the working job when it is one of this server's, else null.</summary>
        public DownloadableContentInfo FindDownloadableContentByJobID(string sWorkingJobID)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                DownloadableContentInfo info = DownloadableContentLib.GetEntryByWorkingJobID(sWorkingJobID, con);
                return info != null && info.JOB_SERVER_ID == ServerId ? info : null;
            }
        }

        /// <summary>
        /// The content of a download folder: the file of the requested name, else the folder's
        /// only file, else all its files in one zip file.
        /// </summary>
        public Stream GetDownloadableContent(DownloadableContentFileRequestInfo requestInfo)
        {
            PrintInfo(new StackTrace(), "Download : " + requestInfo.FolderReferenceID);
            string sFolder = DownloadableContentLib.GetDownloadableContentFolderPath(requestInfo.FolderReferenceID);
            if (sFolder == null)
                throw new FaultException(string.Format("Der Download {0} ist nicht vorhanden.", requestInfo.FolderReferenceID));
            string[] files = Directory.GetFiles(sFolder);
            string sFile = files.FirstOrDefault(f => Path.GetFileName(f) == requestInfo.FileName) ?? (files.Length == 1 ? files[0] : null);
            if (sFile != null)
                return new MemoryStream(File.ReadAllBytes(sFile));

            MemoryStream ms = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (string f in files)
                {
                    using (Stream es = zip.CreateEntry(Path.GetFileName(f)).Open())
                    using (FileStream fs = File.OpenRead(f))
                        fs.CopyTo(es);
                }
            }
            ms.Position = 0;
            return ms;
        }

        /// <summary>Removes the download folder on this machine and its entry.</summary>
        public BoolResult DeleteDownloadableContentEntry(DownloadableContentInfo downloadableContentInfo)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                return DownloadableContentLib.DeleteFullEntry(downloadableContentInfo, downloadableContentInfo.RECEIVER_ID, con);
        }

        #endregion
    }
}
