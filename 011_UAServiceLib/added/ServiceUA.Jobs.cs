// Added for the build: the operations of the job server contract IServiceUA that no part of
// ServiceUA in the snapshot implements — job lists, job lookup/delete/recipient change, the jobs
// of a mandant, instance infos, resume, the approve/reject and cancel messages to running
// workflows, the server's client credentials and the mandant licence queries. Written from the
// contract, its clients (047 UAWCF/ServiceUAClient, JobManager, WorkflowMonitor, the JobCharger
// service) and the approval server's equivalents (013 ApproveService.JobsAndWorkflowInfo.cs). Jobs of this server
// are the SYS_DMS_JOBS rows of type WCFJobServer (see AddJob).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using common_cs;
using common_cs.WFFaults;
using common_cs.WFJobManagment;
using Dralalio.Context;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Jobs;
using UAManagement.Logging;
using UAManagement.Server;
using UAServiceDS;
using UAServiceLib.Services;

namespace UAServiceLib
{
    public partial class ServiceUA
    {
        #region jobs of a mandant

        public bool HasJobs(int nMandNr, int nKanzlei)
        {
            PrintInfo(new StackTrace(), "MandNr : " + nMandNr, "Kanzlei : " + nKanzlei);
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return GetJobIdsByMandant(nMandNr, nKanzlei, con).Count > 0;
            }
        }

        public BoolResult DeleteJobsByMandant(int nMandNr, int nKanzlei)
        {
            PrintInfo(new StackTrace(), "MandNr : " + nMandNr, "Kanzlei : " + nKanzlei);
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    foreach (string sId in GetJobIdsByMandant(nMandNr, nKanzlei, con))
                    {
                        if (_jobStore.DeleteJob(sId, con) != JobStoreResult.OK)
                            return new BoolResult(false, string.Format("Der Job {0} des Mandanten konnte nicht gelöscht werden.", sId));
                    }
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Löschen der Jobs des Mandanten.\nDetails : " + ex);
            }
            return new BoolResult(true);
        }

        private List<string> GetJobIdsByMandant(int nMandNr, int nKanzlei, OdbcConnection con)
        {
            List<string> ids = new List<string>();
            OdbcCommand cmd = new OdbcCommand("SELECT ID FROM SYS_DMS_JOBS WHERE MANDNR = ? AND KANZLEI = ? AND SERVERTYP = ?", con);
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", (int)WCFServerType.WCFJobServer);
            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                    ids.Add(dr["ID"].ToString());
            }
            return ids;
        }

        #endregion

        #region licence of the mandants

        // The job server licences per mandant are kept with the licence data, of which the
        // snapshot holds no job server part: no mandant counts as licensed, the limit is 0 and no
        // mandant may send jobs (the clients then report that no licence is assigned).

        public UAManagement.Fibu.MandatBasisInfos GetMandantenByJobSrvLic(FIBU fibu)
        {
            PrintInfo(new StackTrace(), "FIBU : " + fibu);
            return new UAManagement.Fibu.MandatBasisInfos { Result = new UAManagement.Fibu.MandatBasisInfo[0] };
        }

        public IntResult GetJobSrvLicMandLimit()
        {
            PrintInfo(new StackTrace());
            return new IntResult { Result = 0 };
        }

        public BoolResult CanMandantSendJobs(int nMandNr, int nKanzlei)
        {
            PrintInfo(new StackTrace(), "MandNr : " + nMandNr, "Kanzlei : " + nKanzlei);
            return new BoolResult(false);
        }

        #endregion

        #region server

        public BoolResult SetServerClientCredentials(string sPasswd, bool bValidateCert)
        {
            PrintInfo(new StackTrace());
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    ServerInfo info = Server.SetServerClientCredentials(serverConfig.Data.EndPoint.ServerId, sPasswd, bValidateCert, con);
                    if (info == null)
                        return new BoolResult(false, "Der Server ist nicht eingetragen.");
                    if (info.Error != null)
                        return new BoolResult(false, info.Error.ErrorMsg);
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Setzen der Zugangsdaten.\nDetails : " + ex);
            }
            return new BoolResult(true);
        }

        public string GetServerId()
        {
            return serverConfig.Data.EndPoint.ServerId;
        }

        #endregion

        #region metadata with splits

        public BoolResult SetDocMetaDataUDExt_VALLERA(string sHeftID, int nMandNr, UDIndexData_VALLERA index)
        {
            // Kanzlei 0 lets the folder follow the mandant, as in SetDocMetaDataUD.
            return SetDocMetaDataUDExt3_VALLERA(sHeftID, nMandNr, 0, index);
        }

        public BoolResult SetDocMetaDataUDExt4_VALLERA(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA_Ext index)
        {
            BoolResult result = SetDocMetaDataUDExt2(sHeftID, nMandNr, nKanzlei, index.Main);
            if (!result.Result || index.SplitEntrys == null)
                return result;

            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    foreach (UAManagement.Fibu.SysBuSplitInfo split in index.SplitEntrys)
                    {
                        UAManagement.Fibu.SysBuSplitInfo added = UAManagement.Fibu.SysBuSplit.Add(sHeftID, split, con);
                        if (added.Error != null)
                            return new BoolResult(false, "Fehler beim hinzufügen der Splitdaten.\nDetails : " + added.Error.ErrorMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim hinzufügen der Splitdaten.\nDetails : " + ex);
            }
            return result;
        }

        #endregion

        #region job lists

        public string GetJobsList(string UserKuerzel)
        {
            PrintInfo(new StackTrace(), "Kuerzel : " + UserKuerzel);
            return ReadJobsXml("SELECT * FROM SYS_DMS_JOBS WHERE SERVERTYP = ? AND (USERID = ? OR AN = ?)",
                (int)WCFServerType.WCFJobServer, UserKuerzel, UserKuerzel);
        }

        public string GetJobsList2()
        {
            PrintInfo(new StackTrace());
            return ReadJobsXml("SELECT * FROM SYS_DMS_JOBS WHERE SERVER_ID = ?", serverConfig.Data.EndPoint.ServerId);
        }

        private string ReadJobsXml(string sSql, params object[] values)
        {
            try
            {
                DsJobs ds = new DsJobs();
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    OdbcCommand cmd = new OdbcCommand(sSql, con);
                    foreach (object value in values)
                        cmd.Parameters.AddWithValue("", value ?? DBNull.Value);
                    using (OdbcDataAdapter da = new OdbcDataAdapter(cmd))
                        da.Fill(ds.SYS_DMS_JOBS);
                }
                return ds.GetXml();
            }
            catch (Exception ex)
            {
                throw new FaultException<XMLFault>(new XMLFault("Jobliste lesen.", ex.Message, ex.ToString()));
            }
        }

        /// <summary>The job list of a user with his deputies for one module (UD or UC).</summary>
        public string GetJobsListWithSV(string UserKuerzel, UniarchModul modul, FIBU fibu)
        {
            PrintInfo(new StackTrace(), "Modul : " + modul, "Kuerzel : " + UserKuerzel, "FIBU : " + fibu);
            DsJobs ds = new DsJobs();
            if (modul == UniarchModul.UNIDES)
                ds.Merge(ReadJobsWithDeputies(AblageTyp.Unides, UserKuerzel, fibu));
            else if (modul == UniarchModul.UNICAPTURE)
                ds.Merge(ReadJobsWithDeputies(AblageTyp.Unicapture, UserKuerzel, fibu));
            return ds.GetXml();
        }

        public string GetJobsListWithStellvertreter(string UserKuerzel, AblageTyp[] ablageTypen, FIBU fibu)
        {
            PrintInfo(new StackTrace(), "AblageTypen : " + string.Join(" | ", ablageTypen.Select(a => a.ToString())), "Kuerzel : " + UserKuerzel, "FIBU : " + fibu);
            return ReadJobsWithDeputies(ablageTypen, UserKuerzel, fibu).GetXml();
        }

        /// <summary>
        /// As GetJobsListWithStellvertreter, the jobs limited to those whose folder holds a
        /// document with the value sIndexWert in its index field sIndexKey.
        /// </summary>
        public string GetJobsListWithStellvertreterWithFilter(string UserKuerzel, AblageTyp[] ablageTypen, FIBU fibu, string sIndexKey, string sIndexWert)
        {
            PrintInfo(new StackTrace(), "Kuerzel : " + UserKuerzel, "Index : " + sIndexKey + " = " + sIndexWert);
            DsJobs ds = ReadJobsWithDeputies(ablageTypen, UserKuerzel, fibu);
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (DataRow row in ds.SYS_DMS_JOBS.Rows.Cast<DataRow>().ToArray())
                {
                    if (!FolderHasIndexValue(row["FolderID"] as string, sIndexKey, sIndexWert, con))
                        ds.SYS_DMS_JOBS.Rows.Remove(row);
                }
            }
            return ds.GetXml();
        }

        private bool FolderHasIndexValue(string sFolderId, string sIndexKey, string sIndexWert, OdbcConnection con)
        {
            List<string> docs = new List<string>();
            OdbcCommand cmd = new OdbcCommand("SELECT ID FROM SYS_DMS_HEFT WHERE MAPPEN_ID = ?", con);
            cmd.Parameters.AddWithValue("", sFolderId ?? "");
            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                    docs.Add(dr["ID"].ToString());
            }
            foreach (string sDocId in docs)
            {
                Dralalio.Common.UDDocIndex index = new Dralalio.Common.UDDocIndex(_SystemContext);
                index.LoadFromDB(_SystemContext, sDocId, con);
                string sValue;
                if (index.IndexFields != null && index.IndexFields.TryGetValue(sIndexKey, out sValue) && sValue == sIndexWert)
                    return true;
            }
            return false;
        }

        private DsJobs ReadJobsWithDeputies(AblageTyp[] ablageTypen, string sKuerzel, FIBU fibu)
        {
            DsJobs ds = new DsJobs();
            foreach (AblageTyp a in ablageTypen)
            {
                DataTable jobs = ReadJobsWithDeputies(a, sKuerzel, fibu);
                if (jobs != null)
                    ds.Merge(jobs);
            }
            return ds;
        }

        /// <summary>
        /// This server's jobs of the module the storage type belongs to (the job-list query's
        /// WFMODUL: UD 0 and UC 1, as the job store writes Rechnungswesen and Allgemein; the invoice
        /// book 2) addressed to the user, his groups or those he deputises for; null for other
        /// storage types.
        /// </summary>
        private DataTable ReadJobsWithDeputies(AblageTyp ablageTyp, string sKuerzel, FIBU fibu)
        {
            DsJobs dsTmp = new DsJobs();
            UAServiceDS.DsJobsTableAdapters.SYS_DMS_JOBSTableAdapter daTmp = new UAServiceDS.DsJobsTableAdapters.SYS_DMS_JOBSTableAdapter();
            using (daTmp.Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                DateTime now = CDbFunctions.GetDBTime(_SystemContext.Data.DBContext.DbType, daTmp.Connection) ?? DateTime.Now;
                switch (ablageTyp)
                {
                    case AblageTyp.Unides:
                        daTmp.FillByStellvertreterResultModulUD(dsTmp.SYS_DMS_JOBS, (int)fibu, sKuerzel, sKuerzel, (int)WCFServerType.WCFJobServer,
                            sKuerzel, sKuerzel, sKuerzel, sKuerzel, now, now, sKuerzel, sKuerzel, now, now);
                        break;
                    case AblageTyp.Rechnungseingangsbuch:
                        daTmp.FillByStellvertreterModulREB(dsTmp.SYS_DMS_JOBS, (int)fibu, sKuerzel, sKuerzel, (int)WCFServerType.WCFJobServer,
                            sKuerzel, sKuerzel, sKuerzel, sKuerzel, now, now, sKuerzel, sKuerzel, now, now);
                        break;
                    case AblageTyp.Unicapture:
                        daTmp.FillByStellvertreterModulUC(dsTmp.SYS_DMS_JOBS, (int)WCFServerType.WCFJobServer,
                            sKuerzel, sKuerzel, sKuerzel, sKuerzel, now, now, sKuerzel, sKuerzel, now, now);
                        break;
                    default:
                        return null;
                }
            }
            DataView dv = new DataView(dsTmp.SYS_DMS_JOBS);
            dv.RowFilter = "SERVERTYP=" + (int)WCFServerType.WCFJobServer;
            return dv.ToTable();
        }

        #endregion

        #region single jobs

        public bool JobDelete(string strJobID)
        {
            PrintInfo(new StackTrace(), "JobId : " + strJobID);
            return _jobStore.DeleteJob(strJobID) == JobStoreResult.OK;
        }

        public bool JobExists(string sJobID)
        {
            PrintInfo(new StackTrace(), "JobId : " + sJobID);
            return _jobStore.GetJobInfo(sJobID) != null;
        }

        public Dictionary<string, JobStoreResult> JobDeleteMulti(string[] sJobIDs)
        {
            Dictionary<string, JobStoreResult> lRes = new Dictionary<string, JobStoreResult>();
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (string sId in sJobIDs)
                {
                    PrintInfo(new StackTrace(), "JobId : " + sId);
                    lRes[sId] = _jobStore.DeleteJob(sId, con);
                }
            }
            return lRes;
        }

        /// <summary>Removes the job from the running jobs (SYS_DMS_JOBS) and from the job archive (SYS_JOBS).</summary>
        public bool JobDeleteAll(string sJobID)
        {
            PrintInfo(new StackTrace(), "JobId : " + sJobID);
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    if (_jobStore.DeleteJob(sJobID, con) != JobStoreResult.OK)
                        return false;
                    OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_JOBS WHERE ID = ?", con);
                    cmd.Parameters.AddWithValue("", sJobID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new FaultException<DatabaseFault>(new DatabaseFault("Job löschen.", ex.Message, ex.ToString()));
            }
            return true;
        }

        /// <summary>
        /// Gives the job a new recipient: a user when sGroupOrUser is a user's Kuerzel, else the
        /// group of that name. Returns the number of jobs changed (0 for an unknown job).
        /// </summary>
        public int ChangeRecipient(string sJobId, string sGroupOrUser)
        {
            PrintInfo(new StackTrace(), "JobId : " + sJobId, "An : " + sGroupOrUser);
            JobStoreResult res;
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    if (_jobStore.GetJobInfo(sJobId, con) == null)
                        return 0;
                    UAManagement.FENSAREX.UserInfo user = UAManagement.FENSAREX.User.GetById(sGroupOrUser, con);
                    ADRESSAT_ART art = user != null && user.Error == null ? ADRESSAT_ART.Person : ADRESSAT_ART.Gruppe;
                    res = _jobStore.UpdateJob(sJobId, new Dictionary<string, object> { { "An", sGroupOrUser }, { "EmpfaengerArt", (int)art } }, con);
                }
            }
            catch (Exception ex)
            {
                throw new FaultException<XMLFault>(new XMLFault("Empfänger ändern.", ex.Message, ex.ToString()));
            }
            if (res != JobStoreResult.OK)
                throw new FaultException<XMLFault>(new XMLFault("Empfänger ändern.", res.ToString(), "Der Job " + sJobId + " konnte nicht geändert werden."));
            return 1;
        }

        #endregion

        #region instances

        public Dralalio.JobInstanceInfo GetJobInstanceInfo(string sJobId)
        {
            PrintInfo(new StackTrace(), "JobId : " + sJobId);
            try
            {
                UAManagement.Jobs.JSJobInfo info = _jobStore.GetJobInfo(sJobId);
                if (info == null)
                    return new Dralalio.JobInstanceInfo { InstanceID = sJobId, Error = new CManageError("Der Job " + sJobId + " ist nicht vorhanden.") };
                return ToJobInstanceInfo(info);
            }
            catch (Exception ex)
            {
                return new Dralalio.JobInstanceInfo { InstanceID = sJobId, Error = new CManageError(ex.ToString()) };
            }
        }

        /// <summary>The jobs this server has not completed yet.</summary>
        public Dralalio.JobInstanceInfos GetJobInstanceInfos()
        {
            PrintInfo(new StackTrace());
            Dralalio.JobInstanceInfos infos = new Dralalio.JobInstanceInfos { Instances = new Dralalio.JobInstanceInfo[0] };
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    JobStoreResult res;
                    JobDB.JobsRow[] rows = _jobStore.GetUncompletedJobs(serverConfig.Data.EndPoint.ServerId, out res, con);
                    if (res != JobStoreResult.OK)
                    {
                        infos.Error = new CManageError("Die Jobs des Servers konnten nicht gelesen werden (" + res + ").");
                        return infos;
                    }
                    infos.Instances = rows.Select(r => _jobStore.GetJobInfo(r.WFInstanceID, con))
                                          .Where(i => i != null)
                                          .Select(ToJobInstanceInfo)
                                          .ToArray();
                }
            }
            catch (Exception ex)
            {
                infos.Error = new CManageError(ex.ToString());
            }
            return infos;
        }

        private static Dralalio.JobInstanceInfo ToJobInstanceInfo(UAManagement.Jobs.JSJobInfo info)
        {
            return FillJobInstanceInfo(new Dralalio.JobInstanceInfo(), info);
        }

        private static T FillJobInstanceInfo<T>(T target, UAManagement.Jobs.JSJobInfo info) where T : Dralalio.JobInstanceInfo
        {
            target.InstanceID = info.ID;
            target.MandNr = info.MandNr;
            target.Kanzlei = info.Kanzlei;
            target.BetriebNr = info.BetriebNr;
            target.FolderID = info.FolderID;
            target.CompanyId = info.CompanyId;
            target.WfModul = (WF_MODUL)info.WfModul;
            target.Status = (JobStatus)info.Status;
            target.Info = info.Info;
            target.Absender = info.UserId;
            target.AN = info.An;
            target.EmpfaengerArt = info.EmpfaengerArt;
            target.Erstellt = info.Erstellt;
            target.Betreff = info.Betreff;
            target.SECURITYTOKEN = info.SECURITYTOKEN;
            target.EXTMETADATA = info.EXTMETADATA;
            target.Job = info.NEXTWORKFLOW;
            target.ServerId = info.SERVER_ID;
            target.Error = info.Error;
            return target;
        }

        /// <summary>
        /// Resumes the workflow instances of the jobs this server has not completed (they are
        /// loaded from the persistence service when they are not in memory). False when a job
        /// could not be resumed or the jobs could not be read.
        /// </summary>
        public bool ResumeJobs()
        {
            PrintInfo(new StackTrace());
            JobStoreResult res;
            JobDB.JobsRow[] rows = _jobStore.GetUncompletedJobs(serverConfig.Data.EndPoint.ServerId, out res);
            if (res != JobStoreResult.OK)
                return false;

            bool bAll = true;
            foreach (JobDB.JobsRow row in rows)
            {
                try
                {
                    WorkflowInstance instance = wfr.GetWorkflow(new Guid(row.WFInstanceID));
                    instance.Resume();
                }
                catch (Exception ex)
                {
                    bAll = false;
                    LogServiceLog(string.Format("Job {0} konnte nicht fortgesetzt werden : {1}", row.WFInstanceID, ex.Message), LogEntryType.Warning);
                }
            }
            return bAll;
        }

        #endregion

        #region messages to running workflows

        /// <summary>Approves (true) or rejects (false) the waiting decision of the instance.</summary>
        public bool SetTrueFalse(string sInstanceID, bool bValue)
        {
            PrintInfo(new StackTrace(), "InstanceId : " + sInstanceID, "Wert : " + bValue);
            TrueFalseServiceImpl service = GetLocalService<TrueFalseServiceImpl>();
            Guid id;
            if (service == null || !Guid.TryParse(sInstanceID, out id))
                return false;
            try
            {
                if (bValue)
                    service.Approve(id);
                else
                    service.Reject(id);
            }
            catch (Exception ex)
            {
                LogServiceLog(string.Format("SetTrueFalse {0} : {1}", sInstanceID, ex.Message), LogEntryType.Error);
                return false;
            }
            return true;
        }

        /// <summary>Marks the instance as cancelled by sKuerzel; its activities end the job. False when already marked.</summary>
        public bool AbortJobInstance(string sJobInstance, string sKuerzel)
        {
            PrintInfo(new StackTrace(), "InstanceId : " + sJobInstance, "Kuerzel : " + sKuerzel);
            CancelService service = GetLocalService<CancelService>();
            if (service == null)
                return false;
            lock (service)
            {
                return service.Add(sJobInstance, sKuerzel);
            }
        }

        public bool IsJobInstanceCanceld(string sJobInstance)
        {
            CancelService service = GetLocalService<CancelService>();
            if (service == null)
                return false;
            lock (service)
            {
                return service.CancelDic.ContainsKey(sJobInstance);
            }
        }

        /// <summary>A local service the workflow runtime's data exchange service holds (see WorkflowFactory).</summary>
        private T GetLocalService<T>() where T : class
        {
            ExternalDataExchangeService es = wfr.GetService<ExternalDataExchangeService>();
            return es == null ? null : es.GetService(typeof(T)) as T;
        }

        #endregion
    }
}
