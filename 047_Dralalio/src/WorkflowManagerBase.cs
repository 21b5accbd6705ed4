/*
 * Serves workflow data to client code from two sources: ODBC queries against the job, archive,
 * pool and tracking tables, and WCF calls to the workflow approve service. Every service-backed
 * method builds a fresh channel with GetApproveService, first probes it with IsAlive, makes one
 * call and then releases the channel through Disconnect. The database-backed methods either open a
 * short-lived connection from the context's ConnStrUD or work on a connection the caller passes in
 * and keeps owning. ReadWFInstanceInfo is the central reader. It combines the running-job query,
 * the short field summary from GetJobInfo1, the service history and, once a job row is gone, the
 * archive tables. InsertToStack strings many of these steps into one pick-up operation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Timers;
using System.Windows.Forms;
using Dralalio.ApproveService;
using Dralalio.UACommonUD;
using Dralalio.Context;

using UAManagement.FENSAREX;
using UAManagement.Helpers;
using UAManagement.Server;
using UAManagement.Capture;
using UAManagement.Fibu;
using UAManagement.Logging;
using UAManagement.Archiv;
using UAManagement.Context;
using UAManagment.UserStatistics;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using common_cs;
using UAManagement;
using Mandant = UAManagement.Fibu.Mandant;

namespace Dralalio
{
    /// <summary>
    /// Holds no per-request state apart from the context and the last created channel, so one
    /// instance can serve several calls in a row. Most public methods report failure through null,
    /// a BoolResult or IntResult carrying an error, or an empty collection, rather than by
    /// throwing.
    /// </summary>
    public class WorkflowManagerBase
    {
        /// <summary>
        /// Overwritten by each call to the instance GetApproveService(out). The methods below work
        /// only with their own local channel variable, so this field just holds whichever channel
        /// was created last.
        /// </summary>
        IApproveService _ApproveService = null;

        /// <summary>
        /// Supplies both connection strings (ConnStrUD and ConnStrUADMS), the database type used
        /// for the server lookup, the configured FIBU kind and the culture used for date
        /// formatting.
        /// </summary>
        private CBaseSystemContext _baseSystemContext = null;

        /// <summary>
        /// Returns one row per invited user of the instance, ordered by invite time. The left joins
        /// keep the job row even when it has no pool entry, no invited user or no expiry record,
        /// and in that case the joined columns are DBNull. The single placeholder takes the
        /// instance ID.
        /// </summary>
        private const string WFInstanceInfoQuery = "select WFPOOL.NAME,\t\t \r\n\t\t SYS_DMS_JOBS.WF_ID,\r\n         SYS_DMS_JOBS.ID as InstanceID,\r\n\t\t SYS_DMS_JOBS.FolderID,\r\n\t\t SYS_DMS_JOBS.Status as ExecutionState,\r\n\t\t SYS_DMS_JOBS.SERVERTYP,\r\n\t\t SYS_DMS_JOBS.An as Empfaenger,\r\n\t\t SYS_DMS_JOBS.EmpfaengerArt,\r\n\t\t SYS_DMS_JOBS.MandNr,\r\n\t\t SYS_DMS_JOBS.Kanzlei,\r\n\t\t SYS_DMS_JOBS.BetriebNr,\r\n         SYS_DMS_JOBS.Erstellt,\r\n         SYS_DMS_JOBS.Betreff,\r\n         SYS_DMS_JOBS.UserId,\r\n         SYS_DMS_JOBS.SOURCEMODUL,\r\n\t\t SYS_DMS_JOBS.WfModul as AblageTyp,\r\n\t\t SYS_DMS_JOBS.WFCOMPLETEDSTATUS as Status,\r\n         SYS_DMS_JOBS.VOLLTEXT,\r\n         SYS_DMS_JOBS.WF_BEGIN_ARCHIVID,\r\n         SYS_DMS_JOBS.WF_BASE_ID,\r\n         SYS_DMS_JOBS.WF_END_ARCHIVID,\r\n         SYS_DMS_JOBS.ISPOSTBACKWF,\r\n         SYS_DMS_JOBS.POSTBACK_TIMESTAMP,\r\n\t\t WFINVITEDUSER.KUERZEL as KUERZEL,\r\n\t\t WFINVITEDUSER.WF_ID as WF_ID,\r\n        WFINVITEDUSER.DOCID as WF_DOCID,\r\n\t\t WFINVITEDUSER.TIME_STAMP as TIME_STAMP,\r\n        ACTIVITY_CAN_EXPIRE.Erstellt as CanExpireErstellt,\r\n        ACTIVITY_CAN_EXPIRE.ESCALATIONTICKS as CanExpireTicks,\r\n        ACTIVITY_CAN_EXPIRE.BOOKMARK as CanExpireBookMark\r\nfrom SYS_DMS_JOBS\r\nleft join WFPOOL on SYS_DMS_JOBS.WF_ID=WFPOOL.SYS_ID\r\nleft join WFINVITEDUSER on SYS_DMS_JOBS.ID=WFINVITEDUSER.WF_INSTANCEID\r\nleft join ACTIVITY_CAN_EXPIRE on SYS_DMS_JOBS.ID=ACTIVITY_CAN_EXPIRE.WF_INSTANCEID and WFINVITEDUSER.ACTIVITY_INSTANCE_ID = ACTIVITY_CAN_EXPIRE.ACTIVITY_INSTANCE_ID\r\nwhere SYS_DMS_JOBS.ID=? order by WFINVITEDUSER.TIME_STAMP";

        public WorkflowManagerBase(CBaseSystemContext baseSystemContext)
        {
            _baseSystemContext = baseSystemContext;
        }

        /// <summary>
        /// Returns false only when the field is listed in mainViewFields and marked HideValue. An
        /// empty list, or a field that is absent from the list, lets the value through.
        /// </summary>
        private bool CanAddInfo(WFD_FieldInfo[] mainViewFields, string sFieldName)
        {
            // An empty array is treated as no restriction at all, so every value is shown.
            if (mainViewFields.Length == 0) return true;

            // Only the stored name is upper-cased, not sFieldName, so callers must pass the name
            // already in upper case, as GetJobInfo1 does with "KONTO" or "BELEGFELD 1". A Name
            // that is null makes ToUpper throw.
            WFD_FieldInfo fieldInfo = mainViewFields.Where(c => c.Name.ToUpper() == sFieldName).FirstOrDefault();
            if (fieldInfo == null || !fieldInfo.HideValue) return true;

            return false;
        }

        /// <summary>
        /// Fetches a workflow definition from the service and copies the fields it needs into the
        /// local CWFInfo type. Returns null on any failure.
        /// </summary>
        public CWFInfo GetWorkflow(string sWF_ID)
        {
            CWFInfo workflow = null;
            IApproveService approveService = null;

            try
            {
                approveService = GetApproveService();

                try
                {
                    // When GetApproveService returned null, this call throws a
                    // NullReferenceException. That exception is wrapped like a real outage and
                    // then turned into null by the outer catch.
                    approveService.IsAlive();
                }
                catch (Exception _e)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", _e);
                }

                ApproveService.CWFInfo cwfinfo = approveService.GetWorkflow(sWF_ID);
                workflow = new CWFInfo()
                {
                    Name = cwfinfo.Name,
                    ContainsUnides = cwfinfo.ContainsUnides,
                    ContainsUnicapture = cwfinfo.ContainsUnicapture,
                    ContainsREB = cwfinfo.ContainsREB,
                    WF_ID = cwfinfo.WF_ID,
                    XAMLName = cwfinfo.XAMLName,
                    ContainsExternUser = cwfinfo.ContainsExternUser,
                    Inactiv = cwfinfo.Inactiv,
                    WFTYPE = cwfinfo.WFTYPE
                };
            }
            catch (Exception)
            {
                // A missing service, a version conflict and an unknown ID all end up here as the
                // same null result.
                return null;
            }
            finally
            {
                // Runs on every path, including the early null return. Disconnect returns at once
                // for a null channel.
                Disconnect(approveService);
            }

            return workflow;
        }

        /// <summary>
        /// Resolves a document to its workflow instance in two steps: the document row gives
        /// MAPPEN_ID, and the job whose FolderID equals that folder gives the instance ID. Returns
        /// an empty string when either lookup finds nothing.
        /// </summary>
        public string GetWorkflowIdFromDocId(string docUID,CBaseSystemContext baseContext)
        {
            string mappenId = string.Empty;
            string sInstanceId = string.Empty;

            using (OdbcConnection odbCon = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                OdbcCommand cmd = new OdbcCommand("", odbCon);
                cmd.CommandText = "select MAPPEN_ID from SYS_DMS_HEFT where ID=?";
                // ODBC binds parameters by position to the ? placeholders and ignores the empty
                // parameter name. The order of the AddWithValue calls must therefore match the
                // order of the placeholders.
                cmd.Parameters.AddWithValue("", docUID);

                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        mappenId = reader["MAPPEN_ID"].ToString();
                    }
                }

                // Skips the job query when the document is unknown or has no folder, which leaves
                // the empty result in place.
                if (!string.IsNullOrEmpty(mappenId))
                {
                    cmd = new OdbcCommand("", odbCon);
                    cmd.CommandText = "select ID from SYS_DMS_JOBS where FolderID=?";
                    cmd.Parameters.AddWithValue("", mappenId);

                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        // If several jobs share the folder, only the first row the driver returns
                        // is used.
                        if (reader.Read())
                        {
                            sInstanceId =  reader["ID"].ToString();
                        }
                    }
                }
            }

            return sInstanceId;
        }

        /// <summary>
        /// Returns the raw Status column of the job row, or -1 when no row matches.
        /// </summary>
        public int GetWorkflowStatus(string sInstanceId, CBaseSystemContext baseContext)
        {
            int workflowStatus = -1;

            using (OdbcConnection odbCon = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                OdbcCommand cmd = new OdbcCommand("", odbCon);
                cmd.CommandText = "select Status from SYS_DMS_JOBS where ID=?";
                cmd.Parameters.AddWithValue("", sInstanceId);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // The unboxing cast needs an int column. A DBNull or a wider numeric type
                        // throws InvalidCastException, which is not caught here and reaches the
                        // caller.
                        workflowStatus = (int)reader["Status"];
                    }
                }
            }

            return workflowStatus;
        }

        /// <summary>
        /// Reports whether a usable workflow server exists. All four conditions must hold: a server
        /// of the approve type is registered, no version error was reported, a channel was created,
        /// and IsAlive answers.
        /// </summary>
        public bool CheckWorkflowService()
        {
            IApproveService approveService = null;
            try
            {
                using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
                {
                    odbCon.Open();
                    // Returns false straight away when no approve server is registered, without
                    // trying to contact anything.
                    ServerInfo[] servInfo = Server.GetAllByType(WCFServerType.WCFApproveServer, odbCon);
                    if (servInfo.Length == 0) return false;
                }
                string sError = null;
                approveService = GetApproveService(out sError);
                // sError is non-blank only for version-conflict paths. A server that is
                // unreachable leaves it empty and returns a null channel instead.
                if (!string.IsNullOrWhiteSpace(sError)) return false;
            }
            catch
            {

            }
            // An exception in the block above is swallowed. approveService then stays null, and
            // the null check below returns false.
            try
            {
                if (approveService == null) return false;
                approveService.IsAlive();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (approveService != null)
                {
                    WorkflowManager.Disconnect(approveService);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the service's history entries for a document. When the service is unavailable or
        /// the call throws, an empty array is returned instead.
        /// </summary>
        public ApproveService.CWFHistoryEntry[] GetWFHistoryEntrysFromDocId(string docUID)
        {
            List<ApproveService.CWFHistoryEntry> registredUsers = new List<ApproveService.CWFHistoryEntry>();

            IApproveService approveService = null;

            try
            {
                string sError = null;
                approveService = GetApproveService(out sError);
                try
                {
                    if (approveService != null)
                    {
                        approveService.IsAlive();
                        // Throws before AddRange when IsAlive fails. The inner catch swallows that
                        // exception, so the list stays empty.
                        registredUsers.AddRange(approveService.GetWFHistoryEntrysFromDocId(docUID));
                    }
                }
                catch (Exception)
                {
                    // schlucken..
                }

                Disconnect(approveService);
            }
            catch (Exception)
            {
                return new ApproveService.CWFHistoryEntry[] { };
            }
            finally
            {
                if (approveService != null)
                    WorkflowManager.Disconnect(approveService);
            }

            return registredUsers.ToArray();
        }

        /// <summary>
        /// Result is true only when the job row exists and its POSTBACKTYPE column is not DBNull,
        /// whatever that value is.
        /// </summary>
        public BoolResult IsWorkflowPostedBack(string instanceId)
        {
            BoolResult bResult = new BoolResult(false, null);
            try
            {
                using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
                {
                    odbCon.Open();
                    OdbcCommand cmd = new OdbcCommand("", odbCon);
                    cmd.CommandText = "select POSTBACKTYPE from SYS_DMS_JOBS where ID=?";
                    cmd.Parameters.AddWithValue("", instanceId);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            if (reader["POSTBACKTYPE"] != DBNull.Value)
                            {
                                bResult.Result = true;
                                return bResult;
                            }
                        }
                    }
                }
            }
            catch (Exception _E)
            {
                // Result stays false and Error carries the full exception text, including the
                // stack trace.
                bResult.Error = new CManageError(_E.ToString());
            }
            return bResult;
        }

        /// <summary>
        /// Asks the service for the newest history entry of a document, limited to the given
        /// process types. It never returns null for failures: a failed IsAlive yields a fresh empty
        /// entry, and any later exception yields the entry as it stood before the call.
        /// </summary>
        public ApproveService.CWFHistoryEntry GetLastWFHistoryEntryFromDocId(string sDocUID, ApproveService.WorkflowProcessType[] processTypes)
        {
            IApproveService approveService = null;
            ApproveService.CWFHistoryEntry lastEntry = new ApproveService.CWFHistoryEntry();

            try
            {
                string sError = null;
                approveService = GetApproveService(out sError);

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    return new ApproveService.CWFHistoryEntry();
                }

                lastEntry = approveService.GetLastWFHistoryEntryFromDocId(sDocUID, processTypes);
                WorkflowManager.Disconnect(approveService);
            }
            catch (Exception)
            {
                return lastEntry;
            }
            finally
            {
                if (approveService != null)
                    WorkflowManager.Disconnect(approveService);
            }

            return lastEntry;
        }

        //Checkt ob ein Benutzer in der Historie vorhanden ist
        public BoolResult HasUserActionTakenFromInstanceId(string sKuerzel, string sWfInstanceId)
        {
            // Opens its own connection even when it is called from HasUserActionTaken with a
            // caller-supplied one.
            using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                // The subquery keeps only the decisions made by sKuerzel. The right join and the
                // WHERE clause then require an archive row for the same instance. Any resulting
                // row means the user decided on this archived instance. The parameters are bound
                // in order: user short name first, then instance ID.
                OdbcCommand cmd = new OdbcCommand(string.Format("SELECT * FROM SYS_WF_ARC \r\nright join\r\n(\r\n    select * from SYS_WF_DECISIONS  where SYS_WF_DECISIONS.KUERZEL = ?\r\n) as WF_DECISION on WF_DECISION.WF_INSTANCEID = SYS_WF_ARC.WF_INSTANCEID  where WF_DECISION.WF_INSTANCEID is not null and SYS_WF_ARC.WF_INSTANCEID=?"), odbCon);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sWfInstanceId);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return new BoolResult(true, null);
                    }
                }

                return new BoolResult(false, null);
            }
        }

        /// <summary>
        /// Result is true when any job row has this ID. The error is set to an empty string, not
        /// null.
        /// </summary>
        public BoolResult CheckWorkflowIdExists(string sWfInstanceId)
        {
            BoolResult bResult = new BoolResult(false, "");
            using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                OdbcCommand cmd = new OdbcCommand("", odbCon);
                cmd.CommandText = "select * from SYS_DMS_JOBS where ID=?";
                cmd.Parameters.AddWithValue("", sWfInstanceId);


                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        bResult.Result = true;
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Result is true when the document's folder is the FolderID of at least one job.
        /// </summary>
        public BoolResult CheckWorkflowIdExistsFromDocId(string sDocId)
        {
            BoolResult bResult = new BoolResult(false, "");
            using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                OdbcCommand cmd = new OdbcCommand("", odbCon);
                cmd.CommandText = "select * from SYS_DMS_JOBS \r\njoin SYS_DMS_HEFT on SYS_DMS_JOBS.FolderID = SYS_DMS_HEFT.MAPPEN_ID\r\nwhere SYS_DMS_HEFT.ID = ? ";
                cmd.Parameters.AddWithValue("", sDocId);
                


                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        bResult.Result = true;
                    }
                }
            }

            return bResult;
        }

        //Checkt ob ein Benutzer in der Historie vorhanden ist
        public BoolResult HasUserActionTaken(string sKuerzel, string docUID, OdbcConnection con)
        {
            // Takes only the first archive row for the document and uses the caller's connection
            // for that. An unarchived document returns false with an empty-string error and skips
            // the decision check.
            OdbcCommand cmd = new OdbcCommand("select WF_INSTANCEID from SYS_WF_ARC where DOC_ARCHIVID=?", con);
            cmd.Parameters.AddWithValue("", docUID);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read()) return HasUserActionTakenFromInstanceId(sKuerzel, reader["WF_INSTANCEID"].ToString());
                else return new BoolResult(false, "");
            }
        }

        //Checkt die Rolle Archivrecherce sowie die Aktionsbeteiligung
        public bool HasWorkflowArchivRechercheAccess(string sKuerzel, string docUID, OdbcConnection con)
        {
            // Access needs two things in this order: membership in the group named by the literal,
            // then a recorded decision on the archived instance. A failed group check skips the
            // database lookup.
            BoolResult result = Gruppe.IsUserInGroup(sKuerzel, "WF-Archivrecherche", con);
            if (!result.Result) return false;

            result = HasUserActionTaken(sKuerzel, docUID, con);
            //Es wurde keine Aktion durch den Benutzer getaetigt
            if (!result.Result) return false;
            return true;
        }


        /// <summary>
        /// Returns the service's per-client statistics. On failure it still returns an object with
        /// ErrorMsg set instead of throwing.
        /// </summary>
        public ApproveService.WorkflowStatistikInfos GetWorkflowStatistics(int MandNr, int nKanzlei, int nBetriebNr)
        {
            IApproveService approveService = null;
            ApproveService.WorkflowStatistikInfos infos = null;

            try
            {
                string sError = null;
                approveService = GetApproveService(out sError);
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    // Empty arrays let callers iterate all four lists without null checks when the
                    // service is down.
                    infos = new ApproveService.WorkflowStatistikInfos();
                    infos.Completed = new ApproveService.WorkflowInstanceInfo[] { };
                    infos.Runnings = new ApproveService.WorkflowInstanceInfo[] { };
                    infos.Error = new ApproveService.WorkflowInstanceInfo[] { };
                    infos.Interupted = new ApproveService.WorkflowInstanceInfo[] { };
                    infos.ErrorMsg = "Workflow-Service steht nicht zur Verfügung.";
                    return infos;
                }

                infos = approveService.GetWorkflowStatistics(MandNr, nKanzlei, nBetriebNr);

                Disconnect(approveService);
            }
            catch (Exception yy)
            {
                // Here only ErrorMsg is set with the full exception text. The four lists keep
                // whatever the type's constructor gives them.
                infos = new ApproveService.WorkflowStatistikInfos();
                infos.ErrorMsg = yy.ToString();
                return infos;
            }
            finally
            {
                if (approveService != null)
                    WorkflowManager.Disconnect(approveService);
            }

            return infos;
        }

        /// <summary>
        /// The same as GetWorkflowStatistics but with counts. An unavailable service reports 0 for
        /// all four counts.
        /// </summary>
        public ApproveService.WorkflowStatistikInfosSimple GetWorkflowStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr)
        {
            IApproveService approveService = null;
            ApproveService.WorkflowStatistikInfosSimple infos = null;

            try
            {
                string sError = null;
                approveService = GetApproveService(out sError);
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    infos = new ApproveService.WorkflowStatistikInfosSimple();
                    infos.Completed = 0;
                    infos.Runnings = 0;
                    infos.Error = 0;
                    infos.Interupted = 0;
                    infos.ErrorMsg = "Workflow-Service steht nicht zur Verfügung.";
                    return infos;
                }

                infos = approveService.GetWorkflowStatisticsSimple(MandNr, nKanzlei, nBetriebNr);

                Disconnect(approveService);
            }
            catch (Exception yy)
            {
                infos = new ApproveService.WorkflowStatistikInfosSimple();
                infos.ErrorMsg = yy.ToString();
                return infos;
            }
            finally
            {
                if (approveService != null)
                    WorkflowManager.Disconnect(approveService);
            }

            return infos;
        }

        /// <summary>
        /// Returns null when sError reports a version conflict. A null channel with an empty sError
        /// reaches the try block, where the call throws and the catch returns -3 with the
        /// unavailability message.
        /// </summary>
        public IntResult GetAvailableErrorForWFInstance(string sWFInstanceID)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError)) return null;

            try
            {
                return approveService.GetAvailableErrorForWFInstance(sWFInstanceID);
            }
            catch (Exception)
            {
                return new IntResult(-3, "Workflow-Service steht nicht zur Verfügung.");
            }
            finally
            {
                Disconnect(approveService);
            }
        }

        /// <summary>
        /// Returns null both for a version conflict and for any exception, including the one a null
        /// channel causes.
        /// </summary>
        public CBenStatistic GetWorkflowStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError)) return null;

            try
            {
                return approveService.GetWorkflowStatisticsByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }
        }

        /// <summary>
        /// Forwards the note to the service's history. Every failure, including a null channel,
        /// comes back as null rather than as a BoolResult with an error.
        /// </summary>
        public BoolResult SaveHistoryEntry(string sWFInstanceId, string sKuerzel, string sAnmerkung)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError)) return null;

            try
            {
                return approveService.SaveHistoryEntry(sWFInstanceId, sKuerzel, sAnmerkung);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }
        }

        /// <summary>
        /// This and the three following methods differ only in which service call they forward to.
        /// Each returns null on a version conflict or on any exception from the call.
        /// </summary>
        public ApproveService.CWFCompletedInfo[] GetSendedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError)) return null;

            try
            {
                return approveService.GetSendedWorkflowInfoFromIds(sWFInstanceIds);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }
        }

        public ApproveService.CWFCompletedInfo[] GetWaitForActionWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError)) return null;

            try
            {
                return approveService.GetWaitForActionWorkflowInfoFromIds(sWFInstanceIds);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }
        }

        public ApproveService.CWFCompletedInfo[] GetWaitForPickUpWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError)) return null;

            try
            {
                return approveService.GetWaitForPickUpWorkflowInfoFromIds(sWFInstanceIds);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }
        }

        public ApproveService.CWFCompletedInfo[] GetCompletedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError)) return null;

            try
            {
                return approveService.GetCompletedWorkflowInfoFromIds(sWFInstanceIds);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }
        }

        /// <summary>
        /// Unlike most methods here, this throws: a null or unreachable channel becomes an
        /// exception with the unavailability message and the original as inner exception.
        /// </summary>
        public string[] GetFields()
        {
            List<string> fields = new List<string>();

            IApproveService approveService = GetApproveService();
            try
            {
                approveService.IsAlive();
            }
            catch (Exception _e)
            {
                throw new Exception("Workflow-Service steht nicht zur Verfügung.", _e);
            }

            fields.AddRange(approveService.GetFields());
            // Disconnect is not reached when the GetFields call itself throws, because no finally
            // block surrounds it.
            Disconnect(approveService);

            return fields.ToArray();
        }

        /// <summary>
        /// This method and the five setters and getters after it share one pattern: build the
        /// channel, turn a null channel without an error into the unavailability message, return
        /// that message as the BoolResult error, and otherwise forward the call.
        /// </summary>
        public BoolResult GetRejectWithNotice()
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            // Needed because GetApproveService returns null with an empty sError when the server
            // is unregistered or does not answer IsAlive. Without this line the method would go on
            // to call through a null channel.
            if (approveService == null && string.IsNullOrWhiteSpace(sError)) sError = "Workflow-Service steht nicht zur Verfügung.";
            BoolResult bResult = new BoolResult(false, null);
            if (!string.IsNullOrWhiteSpace(sError))
            {
                bResult.Error = new CManageError(sError);
                return bResult;
            }

            // Exceptions from the service call are not caught here. They propagate, and the
            // channel is then not disconnected.
            bResult = approveService.GetRejectWithNotice();
            Disconnect(approveService);
            return bResult;
        }

        public BoolResult GetSubmitWithNotice()
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (approveService == null && string.IsNullOrWhiteSpace(sError)) sError = "Workflow-Service steht nicht zur Verfügung.";
            BoolResult bResult = new BoolResult(false, null);
            if (!string.IsNullOrWhiteSpace(sError))
            {
                bResult.Error = new CManageError(sError);
                return bResult;
            }

            bResult = approveService.GetSubmitWithNotice();
            Disconnect(approveService);
            return bResult;
        }

        public BoolResult GetInquiryWithNotice()
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (approveService == null && string.IsNullOrWhiteSpace(sError)) sError = "Workflow-Service steht nicht zur Verfügung.";
            BoolResult bResult = new BoolResult(false, null);
            if (!string.IsNullOrWhiteSpace(sError))
            {
                bResult.Error = new CManageError(sError);
                return bResult;
            }

            bResult = approveService.GetInquiryWithNotice();
            Disconnect(approveService);
            return bResult;
        }

        /// <summary>
        /// Stores the reject-with-notice setting on the server, following the same error pattern as
        /// GetRejectWithNotice.
        /// </summary>
        public BoolResult SetRejectWithNotice(bool data)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (approveService == null && string.IsNullOrWhiteSpace(sError)) sError = "Workflow-Service steht nicht zur Verfügung.";
            BoolResult bResult = new BoolResult(false, null);
            if (!string.IsNullOrWhiteSpace(sError))
            {
                bResult.Error = new CManageError(sError);
                return bResult;
            }

            bResult = approveService.SetRejectWithNotice(data);
            Disconnect(approveService);
            return bResult;
        }

        public BoolResult SetInquiryWithNotice(bool data)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (approveService == null && string.IsNullOrWhiteSpace(sError)) sError = "Workflow-Service steht nicht zur Verfügung.";
            BoolResult bResult = new BoolResult(false, null);
            if (!string.IsNullOrWhiteSpace(sError))
            {
                bResult.Error = new CManageError(sError);
                return bResult;
            }

            bResult = approveService.SetInquiryWithNotice(data);
            Disconnect(approveService);
            return bResult;
        }

        public BoolResult SetSubmitWithNotice(bool data)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (approveService == null && string.IsNullOrWhiteSpace(sError)) sError = "Workflow-Service steht nicht zur Verfügung.";
            BoolResult bResult = new BoolResult(false, null);
            if (!string.IsNullOrWhiteSpace(sError))
            {
                bResult.Error = new CManageError(sError);
                return bResult;
            }

            bResult = approveService.SetSubmitWithNotice(data);
            Disconnect(approveService);
            return bResult;
        }

        /// <summary>
        /// Reads the redirect-only-groups setting from the server, following the same pattern as
        /// the notice getters.
        /// </summary>
        public BoolResult GetRedirectOnlyGroups()
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (approveService == null && string.IsNullOrWhiteSpace(sError)) sError = "Workflow-Service steht nicht zur Verfügung.";
            BoolResult bResult = new BoolResult(false, null);
            if (!string.IsNullOrWhiteSpace(sError))
            {
                bResult.Error = new CManageError(sError);
                return bResult;
            }

            bResult = approveService.GetRedirectOnlyGroups();
            Disconnect(approveService);
            return bResult;
        }

        public BoolResult SetRedirectOnlyGroups(bool data)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (approveService == null && string.IsNullOrWhiteSpace(sError)) sError = "Workflow-Service steht nicht zur Verfügung.";
            BoolResult bResult = new BoolResult(false, null);
            if (!string.IsNullOrWhiteSpace(sError))
            {
                bResult.Error = new CManageError(sError);
                return bResult;
            }

            bResult = approveService.SetRedirectOnlyGroups(data);
            Disconnect(approveService);
            return bResult;
        }

        /// <summary>
        /// Opens a connection just for this call and closes it when the using block ends, after the
        /// array has been fully built.
        /// </summary>
        public CWFArchivInstanceInfo[] GetWaitForActionArchivedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                return GetWaitForActionArchivedWorkflowInfoFromIds(sWFInstanceIds, odbCon);
            }
        }

        /// <summary>
        /// Returns null on a version conflict or when the call throws, including the throw a null
        /// channel causes.
        /// </summary>
        public BoolResult CheckWorkflowRueckfrageIsCompleted(string sWF_ID)
        {
            string sError;
            IApproveService approveService = GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError)) return null;

            try
            {
                return approveService.CheckWorkflowRueckfrageIsCompleted(sWF_ID);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }
        }

        /// <summary>
        /// Every row found is reported as WaitingForAction, whatever EXECUTIONSTATE is stored.
        /// </summary>
        public CWFArchivInstanceInfo[] GetWaitForActionArchivedWorkflowInfoFromIds(string[] sWFInstanceIds, OdbcConnection con)
        {
            return GetArchivedWFInstanceInfosFromIdsFromState(sWFInstanceIds, JobStatus.WaitingForAction, con);
        }

        public CWFArchivInstanceInfo[] GetWaitForPickUpArchivedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                return GetWaitForPickUpArchivedWorkflowInfoFromIds(sWFInstanceIds, odbCon);
            }
        }

        /// <summary>
        /// Forces WaitingForPickUp as the reported state for every archived row found.
        /// </summary>
        public CWFArchivInstanceInfo[] GetWaitForPickUpArchivedWorkflowInfoFromIds(string[] sWFInstanceIds, OdbcConnection con)
        {
            return GetArchivedWFInstanceInfosFromIdsFromState(sWFInstanceIds, JobStatus.WaitingForPickUp, con);
        }

        public CWFArchivInstanceInfo[] GetSendedArchivedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                return GetSendedArchivedWorkflowInfoFromIds(sWFInstanceIds, odbCon);
            }
        }

        /// <summary>
        /// Forces Sended as the reported state for every archived row found.
        /// </summary>
        public CWFArchivInstanceInfo[] GetSendedArchivedWorkflowInfoFromIds(string[] sWFInstanceIds, OdbcConnection con)
        {
            return GetArchivedWFInstanceInfosFromIdsFromState(sWFInstanceIds, JobStatus.Sended, con);
        }

        public CWFArchivInstanceInfo[] GetArchivedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                return GetArchivedWorkflowInfoFromIds(sWFInstanceIds, odbCon);
            }
        }

        public CWFArchivInstanceInfo[] GetArchivedWorkflowInfoFromIds(string[] sWFInstanceIds, OdbcConnection con)
        {
            // Passing null keeps the EXECUTIONSTATE stored in each archive row.
            return GetArchivedWFInstanceInfosFromIdsFromState(sWFInstanceIds, null, con);
        }

        /// <summary>
        /// Liest die archivierten Workflow-Instanzen. Ist kein Status angegeben, wird der gespeicherte Ausführungsstatus verwendet.
        /// </summary>
        private CWFArchivInstanceInfo[] GetArchivedWFInstanceInfosFromIdsFromState(string[] sWFInstanceIds, JobStatus? state, OdbcConnection con)
        {
            // Guards the SQL below, which would otherwise end in a bare WHERE with no condition.
            if (sWFInstanceIds.Length == 0) return new CWFArchivInstanceInfo[] { };

            // Builds one placeholder per ID. For three IDs the result is " WF_INSTANCEID=? OR
            // WF_INSTANCEID=? OR WF_INSTANCEID=?".
            string sWhere = " WF_INSTANCEID=?" + string.Concat(sWFInstanceIds.Skip(1).Select(i => " OR WF_INSTANCEID=?"));
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_WF_ARC WHERE " + sWhere, con);
            foreach (string sWFInstanceId in sWFInstanceIds)
            {
                // Binds the IDs in the same order as the placeholders. A null ID is sent as an
                // empty string.
                cmd.Parameters.AddWithValue("", sWFInstanceId ?? string.Empty);
            }

            List<CWFArchivInstanceInfo> archivInfos = new List<CWFArchivInstanceInfo>();
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    CWFArchivInstanceInfo archivInfo = new CWFArchivInstanceInfo();
                    archivInfo.AblageStatus = reader["WFCOMPLETEDSTATUS"].ToString();
                    archivInfo.AN = reader["AN"].ToString();
                    archivInfo.Absender = reader["ABSENDER"].ToString();
                    // These casts need non-null int columns. A DBNull throws InvalidCastException,
                    // which this method does not catch.
                    archivInfo.BetriebNr = (int)reader["BETRIEBNR"];
                    archivInfo.EmpfaengerArt = (int)reader["EmpfaengerArt"];
                    // The forced state wins over the stored one. SetExecutionStateString below
                    // then derives the display text from whichever value was chosen.
                    archivInfo.ExecutionState = state.HasValue ? state.Value : (JobStatus)reader["EXECUTIONSTATE"];
                    archivInfo.DOC_ID = reader["DOC_ID"].ToString();
                    archivInfo.DOC_ARCHIVID = reader["DOC_ARCHIVID"].ToString();
                    archivInfo.WF_BEGIN_ARCHIVID = reader["WF_BEGIN_ARCHIVID"].ToString();
                    archivInfo.WF_END_ARCHIVID = reader["WF_END_ARCHIVID"].ToString();
                    archivInfo.Kanzlei = (int)reader["KANZLEI"];
                    archivInfo.MandNr = (int)reader["MANDNR"];
                    archivInfo.Modul = (int)reader["WFMODUL"];
                    archivInfo.ServerTyp = (WCFServerType)reader["SERVERTYP"];
                    archivInfo.WF_ID = reader["WF_INSTANCEID"].ToString();
                    archivInfo.WFPOOL_ID = reader["WF_ID"].ToString();

                    int nSourceModul = 0;
                    // Read leniently: DBNull or non-numeric text leaves the value at 0 instead of
                    // throwing.
                    int.TryParse(reader["SOURCEMODUL"].ToString(), out nSourceModul);
                    archivInfo.SOURCEMODUL = nSourceModul;

                    archivInfo.Erstellt = (DateTime)reader["Erstellt"];
                    archivInfo.Abholer = reader["ABHOLER"].ToString();

                    DateTime dtAbgeholtAm = new DateTime(1900, 1, 1);
                    // On failure TryParse overwrites the 1900 start value with DateTime.MinValue.
                    // An empty ABGEHOLT_AM is therefore formatted as "01.01.0001 00:00:00", not as
                    // a 1900 date.
                    DateTime.TryParse(reader["ABGEHOLT_AM"].ToString(), out dtAbgeholtAm);
                    archivInfo.ABGEHOLT_AM = dtAbgeholtAm;
                    archivInfo.ABGEHOLT_AMString = archivInfo.ABGEHOLT_AM.ToString("dd.MM.yyyy HH:mm:ss");
                    archivInfo.ErstelltString = ((DateTime)reader["Erstellt"]).ToString("dd.MM.yyyy HH:mm:ss");

                    SetExecutionStateString(archivInfo);

                    // 0 means a single user. Every other value is shown as a group.
                    archivInfo.EmpfaengerArtString = archivInfo.EmpfaengerArt == 0 ? "Benutzer" : "Gruppe";
                    archivInfos.Add(archivInfo);
                }
            }

            // Runs only after the first reader has been disposed, because the same connection and
            // command object are reused for the lookups that follow.
            foreach (CWFArchivInstanceInfo archivInfo in archivInfos)
            {
                if (!string.IsNullOrEmpty(archivInfo.WFPOOL_ID))
                {
                    // The parameters are cleared because the command text changes and now has one
                    // placeholder instead of one per ID.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select NAME,HAS_EXTERNUSER from WFPOOL where SYS_ID = ?";
                    cmd.Parameters.AddWithValue("", archivInfo.WFPOOL_ID);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            archivInfo.Workflowname = reader["NAME"].ToString();
                            // Only the literal "0" counts as no external users. A DBNull column
                            // turns into "" and is therefore shown as "Ja".
                            if (reader["HAS_EXTERNUSER"].ToString() == "0")
                            {
                                archivInfo.ContainsExternUser = 0;
                                archivInfo.ContainsExternUserString = "Nein";
                            }
                            else
                            {
                                archivInfo.ContainsExternUser = 1;
                                archivInfo.ContainsExternUserString = "Ja";
                            }
                        }
                    }
                }

                // Each archived row costs further lookups on the same connection: sender, client,
                // recipient when it is a user, and picker.
                UserInfo absender = UAManagement.FENSAREX.User.GetById(archivInfo.Absender, con);
                if (absender.Error == null) archivInfo.AbsenderFullname = absender.CombinedUserString;

                MandantInfo mandant = Mandant.GetById(archivInfo.MandNr, archivInfo.Kanzlei, (int)_baseSystemContext.ConContext.Fibu, con);
                // When the client lookup fails, the description is cleared only if a forced state
                // was given. Otherwise the property keeps its default.
                if (mandant != null && mandant.Error == null)
                    archivInfo.MandDescription = mandant.BESCHR;
                else if (state.HasValue)
                    archivInfo.MandDescription = "";

                // For a user recipient the full name is looked up. For a group, the AN value
                // itself is shown.
                if (archivInfo.EmpfaengerArt == 0)
                {
                    UserInfo empfaenger = UAManagement.FENSAREX.User.GetById(archivInfo.AN, con);
                    if (empfaenger.Error == null) archivInfo.Fullname = empfaenger.CombinedUserString;
                }
                else
                    archivInfo.Fullname = archivInfo.AN;

                UserInfo abholer = UAManagement.FENSAREX.User.GetById(archivInfo.Abholer, con);
                if (abholer.Error == null) archivInfo.AbholerFullName = abholer.CombinedUserString;
            }

            return archivInfos.ToArray();
        }

        /// <summary>
        /// Maps a state to its German display text. A JobStatus without a case here leaves
        /// ExecutionStateString unchanged.
        /// </summary>
        private static void SetExecutionStateString(CWFArchivInstanceInfo archivInfo)
        {
            switch (archivInfo.ExecutionState)
            {
                case JobStatus.InProgess:
                    archivInfo.ExecutionStateString = "In Bearbeitung";
                    break;
                // Completed and Finished share the same display text.
                case JobStatus.Completed:
                case JobStatus.Finished:
                    archivInfo.ExecutionStateString = "Fertig";
                    break;
                case JobStatus.Interupted:
                    archivInfo.ExecutionStateString = "Abgebrochen";
                    break;
                case JobStatus.Idle:
                    archivInfo.ExecutionStateString = "Wartend";
                    break;
                case JobStatus.ReInitialize:
                    archivInfo.ExecutionStateString = "Reinitialisiert";
                    break;
                case JobStatus.Error:
                    archivInfo.ExecutionStateString = "Fehler";
                    break;
                case JobStatus.Sended:
                    archivInfo.ExecutionStateString = "Gesendet";
                    break;
                case JobStatus.WaitingForAction:
                    archivInfo.ExecutionStateString = "Aktion getätigt";
                    break;
                case JobStatus.WaitingForPickUp:
                    archivInfo.ExecutionStateString = "Abgeholt";
                    break;
            }
        }

        /// <summary>
        /// Throws when the channel is null or unreachable. Otherwise it returns the server's
        /// archive field definitions for the user.
        /// </summary>
        public FeldInfo[] GetArcFieldInfos(string sKuerzel)
        {
            List<FeldInfo> feldInfos = new List<FeldInfo>();

            IApproveService approveService = GetApproveService();
            try
            {
                approveService.IsAlive();
            }
            catch (Exception _e)
            {
                throw new Exception("Der WorkflowServer steht nicht zur Verfügung.", _e);
            }

            // The channel is not disconnected when this service call throws.
            feldInfos.AddRange(approveService.GetArcFieldInfos(sKuerzel));
            WorkflowManager.Disconnect(approveService);

            return feldInfos.ToArray();
        }

        /// <summary>
        /// Forwards to the service operation SearchFulltextExt2 with the same arguments and copies
        /// the result into a new array. It throws when the server is unreachable.
        /// </summary>
        public FulltextSearchResult[] SearchFulltextExt(FullTextSearchQueryParams fullTextParams, string sKuerzel, FullTextSearchSearchTypes type, DateTime validFrom, DateTime validTo)
        {
            List<FulltextSearchResult> results = new List<FulltextSearchResult>();

            IApproveService approveService = GetApproveService();
            try
            {
                approveService.IsAlive();
            }
            catch (Exception _e)
            {
                throw new Exception("Der WorkflowServer steht nicht zur Verfügung.", _e);
            }

            results.AddRange(approveService.SearchFulltextExt2(fullTextParams, sKuerzel, type, validFrom, validTo));
            WorkflowManager.Disconnect(approveService);

            return results.ToArray();
        }

        /// <summary>
        /// Closes a channel cast to IClientChannel and then disposes it. On a timeout or
        /// communication failure it aborts the channel instead. Other exception types are not
        /// caught.
        /// </summary>
        public static void Disconnect(IApproveService uas)
        {
            if (uas == null) return;

            try
            {
                ((IClientChannel)uas).Close();
                ((IDisposable)uas).Dispose();
                // Forces a full garbage collection and waits for pending finalizers after every
                // disconnect, so each call pays that cost on the calling thread.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (TimeoutException)
            {
                ((IClientChannel)uas).Abort();
            }
            catch (CommunicationException)
            {
                ((IClientChannel)uas).Abort();
            }
        }

        /// <summary>
        /// Follows document, folder, job and pool in turn to reach TEMPLATE_ID. Returns an empty
        /// string when any link is missing.
        /// </summary>
        public string GetTemplateIdFromDocId(string sDocUID)
        {
            using (OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                odbCon.Open();
                string sWfId = "";

                OdbcCommand cmd = new OdbcCommand("", odbCon);
                cmd.CommandText = " select WF_ID from SYS_DMS_JOBS\r\njoin SYS_MAPPEN on SYS_MAPPEN.ID = SYS_DMS_JOBS.FolderID\r\njoin SYS_DMS_HEFT on SYS_DMS_HEFT.MAPPEN_ID  = SYS_MAPPEN.ID\r\n where SYS_DMS_HEFT.ID= ?";
                cmd.Parameters.AddWithValue("", sDocUID);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read()) sWfId = reader["WF_ID"].ToString();
                }

                cmd = new OdbcCommand("", odbCon);
                cmd.CommandText = " select TEMPLATE_ID from WFPOOL where WFPOOL.SYS_ID = ?";
                // When no job was found, sWfId is still "" and the pool query runs with an empty
                // key, which normally matches nothing.
                cmd.Parameters.AddWithValue("", sWfId);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read()) return reader["TEMPLATE_ID"].ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Completes a workflow by moving its documents into a capture stack. The steps run in
        /// order: validate the job, write a fetched history entry, archive the instance, move the
        /// folder or its documents, complete index defaults, delete the job row, and move the
        /// tracking records into the archive tables. An error result returned part way through
        /// leaves the effects of earlier steps in place.
        /// </summary>
        public BoolResult InsertToStack(string sWfInstanceId, string sStackId, string sFolderId, string sKuerzel, OdbcConnection odbcCon)
        {
            BoolResult bResult = new BoolResult();
            bResult.Error = null;
            bResult.Result = true;

            // The caller's connection is opened only if needed. It is never closed here, so the
            // caller keeps ownership of it.
            if (odbcCon.State != ConnectionState.Open) odbcCon.Open();

            string sJobFolderId = string.Empty;
            try
            {
                OdbcCommand cmd = new OdbcCommand("SELECT FOLDERID, SERVERTYP FROM SYS_DMS_JOBS WHERE ID=?", odbcCon);
                cmd.Parameters.AddWithValue("", sWfInstanceId);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // A NULL folder becomes an empty string so that the blank check below also
                        // catches it.
                        sJobFolderId = reader["FOLDERID"] == DBNull.Value ? string.Empty : reader["FOLDERID"].ToString();
                        WCFServerType serverTyp = (WCFServerType)reader["SERVERTYP"];
                        if (string.IsNullOrWhiteSpace(sJobFolderId))
                        {
                            bResult.Error = new CManageError("Für die Instance-ID '" + sWfInstanceId + "' konnte keine passende Mappen-ID gefunden werden!");
                            bResult.Result = false;
                            return bResult;
                        }
                        // Only entries created by the approve server count as workflows. Other
                        // server types stored in the same job table are rejected.
                        if (serverTyp != WCFServerType.WCFApproveServer)
                        {
                            bResult.Error = new CManageError("Bei dem Eintrag für die Instance-ID '" + sWfInstanceId + "' handelt es sich nicht um einen Workflow!");
                            bResult.Result = false;
                            return bResult;
                        }
                    }
                    else
                    {
                        bResult.Error = new CManageError("Für die Instance-ID '" + sWfInstanceId + "' konnten keine Informationen gefunden werden!");
                        bResult.Result = false;
                        return bResult;
                    }
                }

                string sUserName = sKuerzel;
                UserInfo userInfo = UAManagement.FENSAREX.User.GetById(sKuerzel, odbcCon);
                if (userInfo != null && userInfo.Error == null) sUserName = userInfo.CombinedUserString;
                // The user's display name falls back to the short name when the lookup fails.
                WorkflowManager.WriteDmsHistoryEntry(sWfInstanceId, string.Format("Workflow wurde von Benutzer {0} abgeholt", sUserName), sKuerzel, WorkflowProcessType.WFFetched, odbcCon);

                // Loads the instance including its service history. If this returns null, the next
                // line throws and the outer catch reports a pick-up error.
                CWFInstanceInfo wfInstanceInfo = GetWFInstanceInfo(sWfInstanceId, odbcCon, false);
                BoolResult archivResult = wfInstanceInfo.Archivieren(sKuerzel, odbcCon, true);
                if (archivResult.Error != null) return archivResult;

                // Keeps the job folder whole when no target folder is given or the target is the
                // job folder itself. Otherwise the documents move to sFolderId and the job folder
                // is deleted.
                bool bKeepFolder = string.IsNullOrWhiteSpace(sFolderId) || sFolderId == sJobFolderId;
                if (bKeepFolder)
                {
                    // die komplette Mappe wird in den Stapel verschoben
                    FolderInfo folderInfo = UAManagement.Capture.Folder.GetById(sJobFolderId, odbcCon);
                    if (folderInfo == null)
                    {
                        bResult.Error = new CManageError("Fehler beim Ermitteln der Mappen-Informationen für die ID'" + sJobFolderId + "'");
                        bResult.Result = false;
                        return bResult;
                    }

                    // The folder is moved before its index is completed. An index failure
                    // therefore returns an error with the folder already in the target stack.
                    UAManagement.Capture.Folder.Move(folderInfo, sStackId, odbcCon);
                    try
                    {
                        // The folder is a workflow folder, so index defaults are filled in using
                        // the Workflow module.
                        CCapUDDocument.CompleteIndexFieldsWithDefaults(sJobFolderId, _baseSystemContext, UniarchModul.Workflow);
                    }
                    catch (Exception ex)
                    {
                        bResult.Error = new CManageError("Fehler beim Vervollständigen des Index: " + ex.Message);
                        bResult.Result = false;
                        return bResult;
                    }
                }
                else
                {
                    // die Dokumente werden in die Zielmappe verschoben und die Workflow-Mappe gelöscht
                    CDocumentData[] documents = UAManagement.Capture.Document.GetAllByFolderID(sJobFolderId, odbcCon);
                    try
                    {
                        StapelInfo stapelInfo = UAManagement.Capture.Stapel.GetById(sStackId, odbcCon);
                        // Index defaults follow the module of the target stack here, and they are
                        // applied while the documents are still in the job folder.
                        CCapUDDocument.CompleteIndexFieldsWithDefaults(sJobFolderId, _baseSystemContext, (UniarchModul)stapelInfo.MODUL);
                    }
                    catch (Exception ex)
                    {
                        bResult.Error = new CManageError("Fehler beim Vervollständigen des Index: " + ex.Message);
                        bResult.Result = false;
                        return bResult;
                    }

                    if (documents != null && documents.Length != 0)
                    {
                        foreach (CDocumentData document in documents)
                        {
                            // Each document is moved to the target folder. A null or empty list
                            // skips the loop, and the job folder is deleted regardless.
                            UAManagement.Capture.Document.Move(document, sFolderId, odbcCon);
                        }
                    }

                    FolderInfo jobFolder = UAManagement.Capture.Folder.GetById(sJobFolderId, odbcCon);
                    UAManagement.Capture.Folder.Delete(jobFolder, odbcCon, true);
                }

                // The job row is removed only after archiving and moving have succeeded. A delete
                // failure returns an error, but the moves already made stay in place.
                OdbcCommand deleteCmd = new OdbcCommand("DELETE FROM SYS_DMS_JOBS WHERE ID = ?", odbcCon);
                deleteCmd.Parameters.AddWithValue("", sWfInstanceId);
                try
                {
                    deleteCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    bResult.Error = new CManageError("Fehler beim Löschen des Eintrags aus der Datenbank: " + ex.Message);
                    bResult.Result = false;
                    return bResult;
                }

                // The DOC_ID of the archived tracking records becomes the folder that now holds
                // the documents.
                string sTargetFolderId = bKeepFolder ? sJobFolderId : sFolderId;

                // Tracking-Daten archivieren
                using (OdbcConnection dmsCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUADMS))
                {
                    // The tracking tables live behind the separate ConnStrUADMS connection string,
                    // not on the caller's connection.
                    dmsCon.Open();
                    OdbcCommand trackingCmd = new OdbcCommand("", dmsCon);
                    // An INSERT…SELECT copies every tracking record of the instance, with the
                    // target folder ID bound to the first placeholder as DOC_ID and the instance
                    // ID bound to the second.
                    trackingCmd.CommandText = "insert into SYS_ARC_TRACKING_RECORDS(WF_INSTANCE_ID, ACTIVITY_ID, RECORD_NUMBER, ACTIVITY_NAME, ERSTELLT, WF_ID, DOC_ID)\r\n                                        (\r\n                                        \tselect WF_INSTANCE_ID, ACTIVITY_ID, RECORD_NUMBER, ACTIVITY_NAME, ERSTELLT, WF_ID, ? from SYS_TRACKING_RECORDS\r\n                                        \twhere WF_INSTANCE_ID =?\r\n                                        )";
                    trackingCmd.Parameters.AddWithValue("", sTargetFolderId);
                    trackingCmd.Parameters.AddWithValue("", sWfInstanceId);
                    trackingCmd.ExecuteNonQuery();

                    trackingCmd = new OdbcCommand("", dmsCon);
                    trackingCmd.CommandText = "insert into SYS_ARC_TRACKING_RECORD_VALUES(WF_INSTANCE_ID, DOC_ID, ACTIVITY_ID, RECORD_NUMBER, ACTIVITY_NAME, ERSTELLT, VAR_NAME, VAR_VALUE)\r\n                                        (\r\n                                        \tselect WF_INSTANCE_ID, ?, ACTIVITY_ID, RECORD_NUMBER, ACTIVITY_NAME, ERSTELLT, VAR_NAME, VAR_VALUE   from SYS_TRACKING_RECORD_VALUES\r\n                                        \twhere WF_INSTANCE_ID =?\t\r\n                                        )";
                    trackingCmd.Parameters.AddWithValue("", sTargetFolderId);
                    trackingCmd.Parameters.AddWithValue("", sWfInstanceId);
                    trackingCmd.ExecuteNonQuery();

                    trackingCmd = new OdbcCommand("", dmsCon);
                    // The live tracking rows are deleted only after both copies have run. A failed
                    // insert throws before this point and leaves them in place.
                    trackingCmd.CommandText = "delete from SYS_TRACKING_RECORDS where WF_INSTANCE_ID=?";
                    trackingCmd.Parameters.AddWithValue("", sWfInstanceId);
                    trackingCmd.ExecuteNonQuery();

                    trackingCmd = new OdbcCommand("", dmsCon);
                    trackingCmd.CommandText = "delete from SYS_TRACKING_RECORD_VALUES where WF_INSTANCE_ID=?";
                    trackingCmd.Parameters.AddWithValue("", sWfInstanceId);
                    trackingCmd.ExecuteNonQuery();
                }

                return bResult;
            }
            catch (Exception ex)
            {
                // Any exception not handled above ends here, including database errors from the
                // tracking copy.
                bResult.Error = new CManageError("Feher beim Abholen des Workflows: " + ex.Message);
                bResult.Result = false;
                return bResult;
            }
        }

        /// <summary>
        /// Throws when no channel could be created. Otherwise it returns the service's running
        /// workflows for the given sender.
        /// </summary>
        public ApproveService.CWFCompletedInfo[] GetRunningWorkflows(string sAbsender)
        {
            List<ApproveService.CWFCompletedInfo> runningWorkflows = new List<ApproveService.CWFCompletedInfo>();
            IApproveService approveService = GetApproveService();

            CheckServiceIsNull(approveService);
            runningWorkflows.AddRange(approveService.GetRunningWorkflows(sAbsender));
            Disconnect(approveService);

            return runningWorkflows.ToArray();
        }

        /// <summary>
        /// Used instead of an IsAlive probe. A null channel covers an unregistered, unreachable or
        /// version-mismatched server.
        /// </summary>
        protected static void CheckServiceIsNull(IApproveService service)
        {
            if (service == null) throw new Exception("Der WorkflowServer steht nicht zur Verfügung oder hat die falsche Version.");
        }

        /// <summary>
        /// Convenience overload that drops the error text. Callers only see a null channel.
        /// </summary>
        public IApproveService GetApproveService()
        {
            string sError = string.Empty;
            return GetApproveService(out sError);
        }

        /// <summary>
        /// Looks up the registered approve server through the context's connection string and
        /// database type, then builds and checks a channel for it. The result is also stored in
        /// _ApproveService.
        /// </summary>
        public IApproveService GetApproveService(out string sError)
        {
            OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD);
            odbCon.Open();
            ServerInfo servInfo = UAWCF.GetServerInfo(_baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFApproveServer, _baseSystemContext.ConContext.DbType);
            odbCon.Close();

            sError = string.Empty;
            _ApproveService = GetApproveService(servInfo, out sError);
            return _ApproveService;
        }

        public static IApproveService GetApproveService(ServerInfo servInfo)
        {
            string sError = string.Empty;
            return GetApproveService(servInfo, out sError);
        }

        /// <summary>
        /// Builds a WSHttp channel to the server, checks that it is reachable and checks that its
        /// version is not older than the client's. Returns null when the server info is missing or
        /// has an error, when IsAlive fails, or when the version check fails. Only the version
        /// paths set sError.
        /// </summary>
        public static IApproveService GetApproveService(ServerInfo servInfo, out string sError)
        {
            sError = "";
            // Returns with sError "" in this case, which is why several callers add their own
            // unavailability message when the channel is null.
            if (servInfo == null || servInfo.Error != null) return null;

            WSHttpBinding binding = new WSHttpBinding();
            ChannelFactory<IApproveService> factory = null;
            EndpointAddress address = null;

            if (!servInfo.SECURITY)
            {
                address = new EndpointAddress(new Uri("http://" + servInfo.HOST + ":" + servInfo.PORT.ToString() + "/ApproveService/approve"));
                // MTOM encoding is used unless the Mono runtime type is present, in which case
                // plain text encoding is used. The secured branch below leaves the binding's
                // default encoding.
                binding.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                binding.Security.Mode = SecurityMode.None;
                // 2147483647 is int.MaxValue, so response size is effectively limited only by the
                // reader quotas that follow.
                binding.MaxReceivedMessageSize = 2147483647L;
                binding.ReaderQuotas.MaxArrayLength = 150000000;
                binding.ReaderQuotas.MaxBytesPerRead = 150000000;
                binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
                binding.ReaderQuotas.MaxStringContentLength = 150000000;
                binding.MaxBufferPoolSize = 150000000L;
                factory = new ChannelFactory<IApproveService>(binding, address);
            }
            else
            {
                // Message security with user name credentials. The expected service identity is a
                // DNS identity built from the server's stored FINGERABDRUCK value.
                address = new EndpointAddress(new Uri("http://" + servInfo.HOST + ":" + servInfo.PORT.ToString() + "/ApproveService/approve"), EndpointIdentity.CreateDnsIdentity(servInfo.FINGERABDRUCK));
                binding.Security.Mode = SecurityMode.Message;
                binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                binding.MaxReceivedMessageSize = 2147483647L;
                binding.ReaderQuotas.MaxArrayLength = 150000000;
                binding.ReaderQuotas.MaxBytesPerRead = 150000000;
                binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
                binding.ReaderQuotas.MaxStringContentLength = 150000000;
                factory = new ChannelFactory<IApproveService>(binding, address);
                // The service certificate is accepted if it is trusted directly as a peer or
                // through a chain.
                factory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
                factory.Credentials.UserName.UserName = "dralalio";
                factory.Credentials.UserName.Password = "<PASSWORD>";
            }

            // Creating the channel does not contact the server. The first real round trip is the
            // IsAlive call below.
            IApproveService approveService = factory.CreateChannel();
            try
            {
                Console.WriteLine("WorkflowServer Version: {0}", InternalServerVersions.WorkflowServerVersion);
                try
                {
                    // An unreachable server returns null with sError still empty.
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    return null;
                }

                try
                {
                    Version serverVersion = approveService.GetInternalVersion();
                    // Rejects only a client newer than the server. With client 2.1 and server 2.0
                    // the check fails, while equal versions or an older client pass.
                    if (InternalServerVersions.WorkflowServerVersion > serverVersion)
                    {
                        sError = "Client/Server Versionskonflikt";
                        LogPool.Get(ProductName.Workflow, "").WriteLogEntry(LogEntryType.Error, string.Format("Client-Version ist größer als die WorkflowServer Version.\n\tClient-Version: {0} - Server-Version: {1}\nBitte überprüfen Sie die Version des installierten WorkflowServers.", InternalServerVersions.WorkflowServerVersion, serverVersion), null);
                        return null;
                    }
                }
                catch (Exception)
                {
                    sError = "Client/Server Versionskonflikt";
                    LogPool.Get(ProductName.Workflow, "").WriteLogEntry(LogEntryType.Error, string.Format("Bitte überprüfen Sie die Version des installierten WorkflowServers.\nInternalVersion: {0}", InternalServerVersions.WorkflowServerVersion), null);
                    return null;
                }
            }
            catch (Exception)
            {
                // Reached only when something outside the inner handlers throws, for example the
                // console write.
                sError = "Bitte überprüfen Sie die Version des installierten WorkflowServers";
                LogPool.Get(ProductName.Workflow, "").WriteLogEntry(LogEntryType.Error, "Bitte überprüfen Sie die Version des installierten WorkflowServers.", null);
                return null;
            }

            return approveService;
        }

        /// <summary>
        /// Asks the service to move the instance back for the user. Every failure comes back as
        /// Result false with the full exception text.
        /// </summary>
        public BoolResult GetBackTo(string sWFInstanceID, string sKuerzel)
        {
            IApproveService approveService = null;
            BoolResult bResult = new BoolResult();
            bResult.Result = true;

            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception _e)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", _e);
                }

                // The service's BoolResult replaces the local one entirely, including its Result.
                bResult = approveService.GetBackTo(sWFInstanceID, sKuerzel);
                Disconnect(approveService);
            }
            catch (Exception _E)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(_E.ToString());
            }

            return bResult;
        }

        /// <summary>
        /// Liefert die Kurzinformationen (Rechnungsdaten bzw. Archivfelder) zu einer Workflow-Instanz.
        /// </summary>
        public Dictionary<string, string> GetJobInfo1(string sWFInstanceId, OdbcConnection con, WFD_FieldInfo[] mainViewFields = null)
        {
            // Builds the short summary shown for an instance: invoice data for Fibu jobs, archive
            // fields for Archiv jobs, and an empty dictionary for other modules. It returns null
            // when a Fibu job has no folder or document, and it returns the entries gathered so
            // far when an exception occurs.
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
            }
            catch (Exception)
            {
                // A connection that cannot be opened gives an empty summary instead of an
                // exception.
                return new Dictionary<string, string>();
            }

            // If the job row is missing, the module stays Fibu. The Fibu branch then finds no
            // folder and returns null.
            UniarchModul sourceModul = UniarchModul.Fibu;
            Dictionary<string, string> jobInfo = new Dictionary<string, string>();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select SOURCEMODUL from SYS_DMS_JOBS where ID=?";
            cmd.Parameters.AddWithValue("", sWFInstanceId);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    // The double cast unboxes the int column and then converts it to the enum. A
                    // DBNull here throws, because this part sits outside the try block.
                    sourceModul = (UniarchModul)(int)reader["SOURCEMODUL"];
                }
            }

            try
            {
                if (sourceModul == UniarchModul.Fibu)
                {
                    cmd = new OdbcCommand("", con);
                    cmd.CommandText = "select MANDNR, KANZLEI, BETRIEBNR, FOLDERID from SYS_DMS_JOBS where ID=?";
                    cmd.Parameters.AddWithValue("", sWFInstanceId);

                    int nMandNr = 0;
                    int nKanzlei = 0;
                    int nBetriebNr = 0;
                    string sFolderId = string.Empty;
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            nMandNr = (int)reader["MANDNR"];
                            nKanzlei = (int)reader["KANZLEI"];
                            nBetriebNr = (int)reader["BETRIEBNR"];
                            sFolderId = reader["FOLDERID"].ToString();
                        }
                    }
                    // Returns null, not an empty dictionary. ReadWFInstanceInfo stores that null
                    // directly in Info1.
                    if (string.IsNullOrEmpty(sFolderId)) return null;

                    string sDocId = string.Empty;
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID=?";
                    cmd.Parameters.AddWithValue("", sFolderId);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read()) sDocId = reader["ID"].ToString();
                    }
                    // Only the first document of the folder is used for the index.
                    if (string.IsNullOrEmpty(sDocId)) return null;

                    CapIndexCollection indexCollection = new CapIndexCollection(_baseSystemContext, sDocId, false, false, false, false, false, true, true, false, false, false, false, false, false, false);
                    indexCollection.Load();
                    StringKeyValuePaarInfo[] indexInfos = indexCollection.DocIndex.GetInfoData();

                    // Lieferant
                    if (indexCollection.FibuMainIndex.Data.KONTO > 0L)
                    {
                        // The supplier name is looked up by client, office, plant, FIBU kind and
                        // account number, bound in that order. An unknown account leaves the name
                        // empty but still adds the entry.
                        string sLieferant = string.Empty;
                        cmd.Parameters.Clear();
                        cmd.CommandText = "select BEZEICHNUNG from LIEFERANTEN where MANDNR=? AND KANZLEI=? AND BETRIEBNR=? AND FIBU=? AND NR=?";
                        cmd.Parameters.AddWithValue("", nMandNr);
                        cmd.Parameters.AddWithValue("", nKanzlei);
                        cmd.Parameters.AddWithValue("", nBetriebNr);
                        cmd.Parameters.AddWithValue("", (int)_baseSystemContext.ConContext.Fibu);
                        cmd.Parameters.AddWithValue("", indexCollection.FibuMainIndex.Data.KONTO);
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                sLieferant = reader["BEZEICHNUNG"].ToString();
                            }
                        }

                        // A null mainViewFields means no filtering at all. Otherwise the field
                        // name checked is KONTO.
                        if (mainViewFields == null || CanAddInfo(mainViewFields, "KONTO"))
                            jobInfo.Add("Lieferant", sLieferant + " (" + indexCollection.FibuMainIndex.Data.KONTO.ToString() + ")");
                    }

                    // Betrag
                    switch (_baseSystemContext.ConContext.Fibu)
                    {
                        // These five FIBU kinds read the amount from UMSATZ and the currency from
                        // WÄHRUNG.
                        case FIBU.Datev:
                        case FIBU.DatevPro:
                        case FIBU.DatevConnect:
                        case FIBU.DatevUnternehmenOnline:
                        case FIBU.DatevPilot:
                            {
                                StringKeyValuePaarInfo umsatz = indexInfos.Where(c => c.DicKey.ToUpper() == "UMSATZ").FirstOrDefault();
                                if (umsatz != null)
                                {
                                    string sBetrag = umsatz.DicValue;
                                    double dBetrag = 0d;
                                    if (!string.IsNullOrEmpty(sBetrag))
                                    {
                                        // A value that parses as negative loses its first
                                        // character, so "-12,50" becomes "12,50". Parsing uses the
                                        // current thread culture.
                                        if (double.TryParse(sBetrag, out dBetrag) && dBetrag < 0d)
                                        {
                                            sBetrag = sBetrag.Substring(1);
                                        }
                                        if (mainViewFields == null || CanAddInfo(mainViewFields, "UMSATZ"))
                                            jobInfo.Add("Betrag", sBetrag);

                                        StringKeyValuePaarInfo waehrung = indexInfos.Where(c => c.DicKey.ToUpper() == "WÄHRUNG").FirstOrDefault();
                                        if (waehrung != null)
                                        {
                                            // The same visibility check is repeated so that the
                                            // currency is appended only when the "Betrag" key was
                                            // actually added. Without it, the indexer would throw
                                            // KeyNotFoundException.
                                            if (mainViewFields == null || CanAddInfo(mainViewFields, "UMSATZ"))
                                                jobInfo["Betrag"] = jobInfo["Betrag"] + " " + waehrung.DicValue;
                                        }
                                    }
                                }
                                break;
                            }
                        // This FIBU kind takes the amount from BRUTTO and the currency from WKZ,
                        // with the same sign handling as above.
                        case FIBU.Dorrinex:
                            {
                                StringKeyValuePaarInfo brutto = indexInfos.Where(c => c.DicKey.ToUpper() == "BRUTTO").FirstOrDefault();
                                if (brutto != null)
                                {
                                    string sBetrag = brutto.DicValue;
                                    double dBetrag = 0d;
                                    if (!string.IsNullOrEmpty(sBetrag))
                                    {
                                        if (double.TryParse(sBetrag, out dBetrag) && dBetrag < 0d)
                                        {
                                            sBetrag = sBetrag.Substring(1);
                                        }
                                        if (mainViewFields == null || CanAddInfo(mainViewFields, "BRUTTO"))
                                            jobInfo.Add("Betrag", sBetrag);

                                        StringKeyValuePaarInfo waehrung = indexInfos.Where(c => c.DicKey.ToUpper() == "WKZ").FirstOrDefault();
                                        if (waehrung != null)
                                        {
                                            if (mainViewFields == null || CanAddInfo(mainViewFields, "BRUTTO"))
                                                jobInfo["Betrag"] = jobInfo["Betrag"] + " " + waehrung.DicValue;
                                        }
                                    }
                                }
                                break;
                            }
                    }

                    // Rechnungsdatum
                    StringKeyValuePaarInfo datum = indexInfos.Where(c => c.DicKey.ToUpper() == "DATUM").FirstOrDefault();
                    if (datum != null)
                    {
                        string sDatum = datum.DicValue;
                        if (!string.IsNullOrEmpty(sDatum))
                        {
                            // When parsing fails, TryParse overwrites the start value with
                            // DateTime.MinValue, which is shown as "01.01.01".
                            DateTime dtDatum = new DateTime(1900, 1, 1);
                            DateTime.TryParse(sDatum, out dtDatum);

                            string sDatumField = "DATUM";
                            // Dorrinex decides visibility by BELEGDATUM, but the value is still
                            // read from the DATUM index key.
                            if (_baseSystemContext.ConContext.Fibu == FIBU.Dorrinex) sDatumField = "BELEGDATUM";

                            if (mainViewFields == null || CanAddInfo(mainViewFields, sDatumField))
                                jobInfo.Add("Rechnungsdatum", dtDatum.ToString("dd.MM.yy", _baseSystemContext.CurrentCultureInfo));
                        }
                    }

                    // Rechnungsnummer
                    switch (_baseSystemContext.ConContext.Fibu)
                    {
                        // For these five FIBU kinds the invoice number comes from "BELEGFELD 1".
                        // An empty value is skipped.
                        case FIBU.Datev:
                        case FIBU.DatevPro:
                        case FIBU.DatevConnect:
                        case FIBU.DatevUnternehmenOnline:
                        case FIBU.DatevPilot:
                            {
                                StringKeyValuePaarInfo belegfeld = indexInfos.Where(c => c.DicKey.ToUpper() == "BELEGFELD 1").FirstOrDefault();
                                if (belegfeld != null && !string.IsNullOrEmpty(belegfeld.DicValue))
                                {
                                    if (mainViewFields == null || CanAddInfo(mainViewFields, "BELEGFELD 1"))
                                        jobInfo.Add("Rechnungsnummer", belegfeld.DicValue);
                                }
                                break;
                            }
                        case FIBU.Dorrinex:
                            {
                                // For the other FIBU kind the invoice number comes from "BELEG/2".
                                StringKeyValuePaarInfo beleg = indexInfos.Where(c => c.DicKey.ToUpper() == "BELEG/2").FirstOrDefault();
                                if (beleg != null && !string.IsNullOrEmpty(beleg.DicValue))
                                {
                                    if (mainViewFields == null || CanAddInfo(mainViewFields, "BELEG/2"))
                                        jobInfo.Add("Rechnungsnummer", beleg.DicValue);
                                }
                                break;
                            }
                    }

                    // Kostenstellen
                    StringKeyValuePaarInfo kost1 = indexInfos.Where(c => c.DicKey.ToUpper() == "KOST 1").FirstOrDefault();
                    // Cost centres are added only when they are present and not empty, each
                    // checked against its own field name.
                    if (kost1 != null && !string.IsNullOrEmpty(kost1.DicValue))
                    {
                        if (mainViewFields == null || CanAddInfo(mainViewFields, "KOST 1"))
                            jobInfo.Add("Kost 1", kost1.DicValue);
                    }

                    StringKeyValuePaarInfo kost2 = indexInfos.Where(c => c.DicKey.ToUpper() == "KOST 2").FirstOrDefault();
                    if (kost2 != null && !string.IsNullOrEmpty(kost2.DicValue))
                    {
                        if (mainViewFields == null || CanAddInfo(mainViewFields, "KOST 2"))
                            jobInfo.Add("Kost 2", kost2.DicValue);
                    }

                    return jobInfo;
                }

                // The Archiv branch reads the target archive folder and the document from the
                // job's folder, then lists that folder's field values.
                if (sourceModul == UniarchModul.Archiv)
                {
                    string sZielAro = string.Empty;
                    string sDocId = string.Empty;

                    cmd = new OdbcCommand("", con);
                    // Only the first document of the job's folder is used. When there is no such
                    // row, sZielAro and sDocId stay empty.
                    cmd.CommandText = "select SYS_DMS_HEFT.ID, SYS_DMS_HEFT.ZIELARO from SYS_DMS_JOBS \r\njoin SYS_DMS_HEFT on SYS_DMS_JOBS.FolderID = sys_dms_heft.MAPPEN_ID\r\nwhere SYS_DMS_JOBS.ID =?";
                    cmd.Parameters.AddWithValue("", sWFInstanceId);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            sZielAro = reader["ZIELARO"].ToString();
                            sDocId = reader["ID"].ToString();
                        }
                    }

                    FeldInfo[] felder = Feld.GetByOrdner(sZielAro, con, true, true);
                    // No field definitions means the summary stays empty, apart from nothing
                    // having been added yet.
                    if (felder == null) return jobInfo;

                    // The fields are added in ascending YA order, then by XA.
                    felder = felder.OrderBy(c => c.YA).ThenBy(c => c.XA).ToArray();

                    CapIndexCollection indexCollection = new CapIndexCollection(_baseSystemContext, sDocId, false, false, false, false, false, true, false, false, false, false, false, false, false, false);
                    indexCollection.Load();
                    StringKeyValuePaarInfo[] indexInfos = indexCollection.DocIndex.GetInfoData();

                    using (OdbcConnection archivCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
                    {
                        archivCon.Open();

                        // Unlike the Fibu branch, the keys here are matched case-sensitively and
                        // without ToUpper.
                        StringKeyValuePaarInfo aro = indexInfos.Where(c => c.DicKey == "SYS_ARO").FirstOrDefault();
                        if (aro != null && !string.IsNullOrWhiteSpace(aro.DicValue))
                        {
                            jobInfo.Add("Ordner", CHelpers.GetARODescriptionFromInterARO(aro.DicValue, archivCon));
                        }

                        StringKeyValuePaarInfo projekt = indexInfos.Where(c => c.DicKey == "SYS_PRUEF_PRJ_NAME").FirstOrDefault();
                        if (projekt != null)
                        {
                            jobInfo.Add("Projektzuordnung", projekt.DicValue);
                        }

                        foreach (FeldInfo feld in felder)
                        {
                            // Fields with no matching index value are skipped. Add throws on a
                            // repeated key, for example a field named "Ordner", and the outer
                            // catch then returns the partial dictionary.
                            StringKeyValuePaarInfo feldWert = indexInfos.Where(c => c.DicKey == feld.Name).FirstOrDefault();
                            if (feldWert == null) continue;

                            // Fields with ART 14 are treated as dates and shown as dd.MM.yyyy.
                            if (feld != null && feld.ART == 14)
                            {
                                DateTime dtValue = new DateTime(1900, 1, 1);
                                DateTime dtEmpty = new DateTime(1900, 1, 1);
                                DateTime.TryParse(feldWert.DicValue, out dtValue);
                                // Both empty markers are excluded: the 1900 start value and the
                                // DateTime.MinValue that a failed TryParse writes.
                                if (dtValue != dtEmpty && dtValue != DateTime.MinValue)
                                {
                                    jobInfo.Add(feldWert.DicKey, dtValue.ToString("dd.MM.yyyy", _baseSystemContext.CurrentCultureInfo));
                                }
                            }
                            else if (!string.IsNullOrWhiteSpace(feldWert.DicValue)
                                && feldWert.DicKey.ToUpper() != "ARCHIVID"
                                && feldWert.DicKey.ToUpper() != "A_NAME"
                                && feldWert.DicKey.ToUpper() != "HEFTNAME"
                                && feldWert.DicKey.ToUpper() != "SH")
                            {
                                // Non-date values are shown unless they are blank or belong to the
                                // four excluded keys, which are compared in upper case.
                                jobInfo.Add(feldWert.DicKey, feldWert.DicValue);
                            }
                        }

                        return jobInfo;
                    }
                }
            }
            catch (Exception)
            {
                return jobInfo;
            }

            return jobInfo;
        }

        /// <summary>
        /// Opens its own connection for the lookup. An open failure returns an empty
        /// CWFInstanceInfo rather than null, and the connection is closed afterwards only when it
        /// is still open.
        /// </summary>
        public CWFInstanceInfo GetWFInstanceInfo(string sWFInstanceID, bool notRunningHistory = false)
        {
            CWFInstanceInfo wfInstanceInfo = new CWFInstanceInfo();
            OdbcConnection odbCon = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD);
            try
            {
                odbCon.Open();
            }
            catch
            {
                return wfInstanceInfo;
            }

            wfInstanceInfo = GetWFInstanceInfo(sWFInstanceID, odbCon, notRunningHistory);
            if (odbCon.State == ConnectionState.Open) odbCon.Close();
            return wfInstanceInfo;
        }

        /// <summary>
        /// Reads without field filtering and without resolving external users in the archived
        /// history.
        /// </summary>
        public CWFInstanceInfo GetWFInstanceInfo(string sWFInstanceID, OdbcConnection con, bool notRunningHistory = false)
        {
            return ReadWFInstanceInfo(sWFInstanceID, con, null, notRunningHistory, false);
        }

        /// <summary>
        /// Applies the mainViewFields filter to the summary and resolves external users by GUID
        /// when the archived history is read.
        /// </summary>
        public CWFInstanceInfo GetWFInstanceInfoFromFieldValueString(string sWFInstanceID, OdbcConnection con, WFD_FieldInfo[] mainViewFields, bool notRunningHistory = false)
        {
            return ReadWFInstanceInfo(sWFInstanceID, con, mainViewFields, notRunningHistory, true);
        }

        /// <summary>
        /// Liest die Informationen einer laufenden Workflow-Instanz bzw. aus dem Workflow-Archiv.
        /// </summary>
        private CWFInstanceInfo ReadWFInstanceInfo(string sWFInstanceID, OdbcConnection con, WFD_FieldInfo[] mainViewFields, bool notRunningHistory, bool bResolveExternUser)
        {
            // Tries the running-job tables first and falls back to the archive when no job row
            // exists. Returns null when neither source yields an instance ID, or when the first
            // phase throws.
            CWFInstanceInfo wfInstanceInfo = new CWFInstanceInfo();
            OdbcCommand cmd = new OdbcCommand(WFInstanceInfoQuery, con);
            cmd.Parameters.AddWithValue("", sWFInstanceID);

            OdbcDataReader reader = null;
            List<CWFHistoryEntry> historyEntries = new List<CWFHistoryEntry>();

            try
            {
                reader = cmd.ExecuteReader();
                List<CWFInvitedUser> invitedUsers = new List<CWFInvitedUser>();
                while (reader.Read())
                {
                    // The job columns are copied from the first row whose WF_ID is still empty.
                    // Later rows repeat the same job data and add only their invited user.
                    if (string.IsNullOrEmpty(wfInstanceInfo.WFInfo.WF_ID))
                    {
                        wfInstanceInfo.WFInfo.WF_ID = reader["WF_ID"].ToString();
                        wfInstanceInfo.WFInfo.Name = reader["NAME"].ToString();
                        wfInstanceInfo.InstanceID = reader["InstanceID"].ToString();
                        wfInstanceInfo.FolderID = reader["FOLDERID"].ToString();
                        wfInstanceInfo.DocID = reader["WF_DOCID"].ToString();
                        wfInstanceInfo.WF_BEGIN_ARCHIVID = reader["WF_BEGIN_ARCHIVID"].ToString();
                        wfInstanceInfo.WF_END_ARCHIVID = reader["WF_END_ARCHIVID"].ToString();
                        wfInstanceInfo.ExecutionState = (JobStatus)reader["ExecutionState"];
                        wfInstanceInfo.ServerTyp = (WCFServerType)reader["SERVERTYP"];
                        wfInstanceInfo.Erstellt = (DateTime)reader["ERSTELLT"];
                        wfInstanceInfo.Betreff = reader["Betreff"].ToString();
                        wfInstanceInfo.Ersteller = reader["UserId"].ToString();
                        wfInstanceInfo.SourceModul = (int)reader["SOURCEMODUL"];
                        wfInstanceInfo.Endablage.EmpfaengerArt = (int)reader["EmpfaengerArt"];
                        wfInstanceInfo.Endablage.sEmpfaenger = reader["Empfaenger"].ToString();
                        wfInstanceInfo.Endablage.MandNr = (int)reader["MANDNR"];
                        wfInstanceInfo.Endablage.Kanzlei = (int)reader["KANZLEI"];
                        wfInstanceInfo.Endablage.BetriebNr = (int)reader["BETRIEBNR"];
                        wfInstanceInfo.Endablage.Typ = (int)reader["AblageTyp"];
                        wfInstanceInfo.Endablage.Status = reader["Status"].ToString();
                        wfInstanceInfo.FullText = reader["VOLLTEXT"].ToString();
                        wfInstanceInfo.IsPostBackWF = reader["ISPOSTBACKWF"].ToString() == "1";
                        // Any non-empty POSTBACK_TIMESTAMP counts as posted back.
                        wfInstanceInfo.IsWorkflowPostedBack = !string.IsNullOrEmpty(reader["POSTBACK_TIMESTAMP"].ToString());
                        wfInstanceInfo.WF_BASE_ID = reader["WF_BASE_ID"].ToString();
                    }

                    object kuerzel = reader["KUERZEL"];
                    // A DBNull KUERZEL gives "" from ToString, so a job without invited users adds
                    // no entry.
                    if (kuerzel != null && !string.IsNullOrEmpty(kuerzel.ToString()))
                    {
                        CWFInvitedUser invitedUser = new CWFInvitedUser();
                        invitedUser.User = kuerzel.ToString();
                        invitedUser.Invite_Date = (DateTime)reader["TIME_STAMP"];
                        if (reader["CanExpireErstellt"] != DBNull.Value && reader["CanExpireTicks"] != DBNull.Value)
                        {
                            ActivityExpireInfo expireInfo = new ActivityExpireInfo();
                            expireInfo.Erstellt = (DateTime)reader["CanExpireErstellt"];
                            // The expiry date is the expiry record's creation time plus the stored
                            // ticks. With 864000000000 ticks that is one day later.
                            expireInfo.ExpireDate = expireInfo.Erstellt.AddTicks((long)reader["CanExpireTicks"]);
                            expireInfo.Kuerzel = invitedUser.User;
                            expireInfo.BOOKMARK = reader["CanExpireBookMark"].ToString();
                            invitedUser.ExpireInfo = expireInfo;
                        }
                        invitedUsers.Add(invitedUser);
                    }
                }
                wfInstanceInfo.InvitedUsers = invitedUsers.ToArray();
                // The reader must be closed before GetJobInfo1 and the name lookups run further
                // commands on the same connection.
                reader.Close();

                // Skipped when no job row was found, which leaves Info1 unset for the archive
                // path.
                if (!string.IsNullOrWhiteSpace(wfInstanceInfo.InstanceID))
                    wfInstanceInfo.Info1 = GetJobInfo1(wfInstanceInfo.InstanceID, con, mainViewFields);

                for (int i = 0; i < wfInstanceInfo.InvitedUsers.Length; i++)
                {
                    CWFInvitedUser invitedUser = wfInstanceInfo.InvitedUsers[i];
                    // The prefix decides the lookup: "G:" is a group, "E:" is an external user,
                    // and anything else is an internal user. Unknown groups and users get
                    // placeholder names.
                    if (invitedUser.User.StartsWith("G:"))
                    {
                        GruppenInfo gruppe = Gruppe.GetByName(invitedUser.User.Replace("G:", ""), con, false);
                        if (gruppe != null && gruppe.Error == null) invitedUser.Fullname = gruppe.NAME;
                        else invitedUser.Fullname = "Unbekannte Gruppe";
                    }
                    else if (invitedUser.User.StartsWith("E:"))
                    {
                        WorkflowExternUserInfo externUser = WorkflowExternUser.GetById(invitedUser.User.Replace("E:", ""), con);
                        invitedUser.Fullname = externUser.EXT_USERNAME;
                    }
                    else
                    {
                        UserInfo user = UAManagement.FENSAREX.User.GetById(invitedUser.User, con);
                        if (user.Error == null) invitedUser.Fullname = user.CombinedUserString;
                        else invitedUser.Fullname = "Unbekannter Benutzer";
                    }
                    wfInstanceInfo.InvitedUsers[i] = invitedUser;
                }

                // For a user recipient the full name is looked up, and it becomes empty when the
                // lookup fails. A group recipient shows its raw name.
                if (wfInstanceInfo.Endablage.EmpfaengerArt == 0)
                {
                    if (!string.IsNullOrEmpty(wfInstanceInfo.Endablage.sEmpfaenger))
                    {
                        UserInfo empfaenger = UAManagement.FENSAREX.User.GetById(wfInstanceInfo.Endablage.sEmpfaenger, con);
                        if (empfaenger.Error == null) wfInstanceInfo.Endablage.Fullname = empfaenger.CombinedUserString;
                        else wfInstanceInfo.Endablage.Fullname = "";
                    }
                    else
                        wfInstanceInfo.Endablage.Fullname = "";
                }
                else
                    wfInstanceInfo.Endablage.Fullname = wfInstanceInfo.Endablage.sEmpfaenger;

                // Live history comes from the service, found through the document in the job's
                // folder. Passing true skips that service round trip.
                if (!notRunningHistory)
                {
                    string sDocId = GetDocIdFromWFInstanceId(sWFInstanceID, con);
                    foreach (ApproveService.CWFHistoryEntry serviceEntry in GetWFHistoryEntrysFromDocId(sDocId))
                    {
                        CWFHistoryEntry historyEntry = new CWFHistoryEntry();
                        historyEntry.GUID = serviceEntry.GUID;
                        historyEntry.DOC_ID = serviceEntry.DOC_ID;
                        historyEntry.KUERZEL = serviceEntry.KUERZEL;
                        historyEntry.TIME_STAMP = serviceEntry.TIME_STAMP;
                        historyEntry.TEXT = serviceEntry.TEXT;
                        historyEntry.EntryType = (WFHistoryEntryType)serviceEntry.EntryType;
                        historyEntry.UserInfo = serviceEntry.UserInfo;
                        historyEntry.WF_INSTANCE_ID = sWFInstanceID;
                        historyEntries.Add(historyEntry);
                    }
                    wfInstanceInfo.History = historyEntries.ToArray();
                }

                // Uses the service-supplied UserInfo as the display name, falling back to
                // "Unbekannter Benutzer".
                for (int i = 0; i < wfInstanceInfo.History.Length; i++)
                {
                    CWFHistoryEntry historyEntry = wfInstanceInfo.History[i];
                    if (string.IsNullOrWhiteSpace(historyEntry.UserInfo)) historyEntry.Fullname = "Unbekannter Benutzer";
                    else historyEntry.Fullname = historyEntry.UserInfo;
                    wfInstanceInfo.History[i] = historyEntry;
                }
            }
            catch (Exception)
            {
                // Any failure in the running-job phase returns null. Exceptions in the archive
                // phase below are not caught and reach the caller.
                return null;
            }
            finally
            {
                if (reader != null && !reader.IsClosed) reader.Close();
            }

            string sArcId = string.Empty;
            string sArcDocId = string.Empty;

            // Workflow läuft nicht mehr, Daten aus dem Archiv lesen
            if (wfInstanceInfo.History.Length == 0 && string.IsNullOrEmpty(wfInstanceInfo.WFInfo.WF_ID))
            {
                // This runs only when no job row matched and no service history came back. The
                // command object is reused with new text and parameters.
                cmd.Parameters.Clear();
                cmd.CommandText = "select * from SYS_WF_ARC where WF_INSTANCEID=?";
                cmd.Parameters.AddWithValue("", sWFInstanceID);
                // The archive row supplies the header and the archive ID that links to its
                // history.
                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    sArcId = reader["ID"].ToString();
                    sArcDocId = reader["DOC_ID"].ToString();
                    wfInstanceInfo.Betreff = reader["BETREFF"].ToString();
                    wfInstanceInfo.Endablage.EmpfaengerArt = (int)reader["EMPFAENGERART"];
                    wfInstanceInfo.Endablage.sEmpfaenger = reader["AN"].ToString();
                    wfInstanceInfo.Endablage.MandNr = (int)reader["MANDNR"];
                    wfInstanceInfo.Endablage.Kanzlei = (int)reader["KANZLEI"];
                    wfInstanceInfo.Endablage.BetriebNr = (int)reader["BETRIEBNR"];
                    wfInstanceInfo.Endablage.Typ = (int)reader["WFMODUL"];
                    wfInstanceInfo.Endablage.Status = reader["WFCOMPLETEDSTATUS"].ToString();
                    wfInstanceInfo.Ersteller = reader["ABSENDER"].ToString();
                    wfInstanceInfo.Erstellt = (DateTime)reader["ERSTELLT"];
                    wfInstanceInfo.ExecutionState = (JobStatus)reader["EXECUTIONSTATE"];
                    wfInstanceInfo.FolderID = "";
                    wfInstanceInfo.DocID = reader["DOC_ID"].ToString();
                    wfInstanceInfo.InstanceID = reader["WF_INSTANCEID"].ToString();
                    // Archived instances have no folder and no invited-user list.
                    wfInstanceInfo.InvitedUsers = null;
                    wfInstanceInfo.ServerTyp = (WCFServerType)reader["SERVERTYP"];
                    wfInstanceInfo.SourceModul = (int)reader["SOURCEMODUL"];
                    wfInstanceInfo.WFInfo.WF_ID = reader["WF_ID"].ToString();
                    wfInstanceInfo.Abholer = reader["ABHOLER"].ToString();
                    wfInstanceInfo.WF_BASE_ID = reader["WF_BASE_ID"].ToString();
                }
                if (!reader.IsClosed) reader.Close();

                // The workflow name is read separately because the archive row stores only the
                // pool ID.
                if (!string.IsNullOrEmpty(wfInstanceInfo.WFInfo.WF_ID))
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select NAME from WFPOOL where SYS_ID=?";
                    cmd.Parameters.AddWithValue("", wfInstanceInfo.WFInfo.WF_ID);
                    reader = cmd.ExecuteReader();
                    if (reader.Read()) wfInstanceInfo.WFInfo.Name = reader["NAME"].ToString();
                }
                if (!reader.IsClosed) reader.Close();

                cmd.Parameters.Clear();
                // The history is read in creation order. When the instance is not archived, sArcId
                // is "" and no rows match.
                cmd.CommandText = "select * from SYS_WF_ARC_HISTORY where SYS_WF_ARC_ID=? order by ERSTELLT";
                cmd.Parameters.AddWithValue("", sArcId);
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    CWFHistoryEntry historyEntry = new CWFHistoryEntry();
                    historyEntry.GUID = reader["ID"].ToString();
                    historyEntry.DOC_ID = sArcDocId;
                    historyEntry.KUERZEL = reader["KUERZEL"].ToString();
                    historyEntry.TIME_STAMP = (DateTime)reader["ERSTELLT"];
                    historyEntry.TEXT = reader["ANMERKUNG"].ToString();
                    historyEntry.EntryType = (WFHistoryEntryType)reader["ENTRYTYPE"];
                    historyEntry.UserInfo = reader["USERINFO"].ToString();
                    historyEntry.WF_INSTANCE_ID = wfInstanceInfo.InstanceID;
                    historyEntries.Add(historyEntry);
                }
                reader.Close();
                wfInstanceInfo.History = historyEntries.ToArray();

                for (int i = 0; i < wfInstanceInfo.History.Length; i++)
                {
                    CWFHistoryEntry historyEntry = wfInstanceInfo.History[i];
                    // With external resolution on, an internal user is tried first, then a KUERZEL
                    // that parses as a GUID is looked up as an external user. A GUID whose lookup
                    // fails leaves Fullname unset.
                    if (bResolveExternUser)
                    {
                        UserInfo user = UAManagement.FENSAREX.User.GetById(historyEntry.KUERZEL, con);
                        Guid externId = Guid.Empty;
                        if (user.Error == null)
                        {
                            historyEntry.Fullname = user.CombinedUserString;
                        }
                        else if (Guid.TryParse(historyEntry.KUERZEL, out externId))
                        {
                            WorkflowExternUserInfo externUser = WorkflowExternUser.GetById(historyEntry.KUERZEL, con);
                            if (externUser != null && externUser.Error == null) historyEntry.Fullname = externUser.EXT_USERNAME + " (Ext. Benutzer)";
                        }
                        else
                            historyEntry.Fullname = "Unbekannter Benutzer";
                    }
                    else if (string.IsNullOrWhiteSpace(historyEntry.UserInfo))
                    {
                        UserInfo user = UAManagement.FENSAREX.User.GetById(historyEntry.KUERZEL, con);
                        if (user.Error == null) historyEntry.Fullname = user.CombinedUserString;
                        else historyEntry.Fullname = "Unbekannter Benutzer";
                    }
                    else
                        historyEntry.Fullname = historyEntry.UserInfo;

                    wfInstanceInfo.History[i] = historyEntry;
                }
                if (!reader.IsClosed) reader.Close();
            }

            // An instance found in neither table gives null rather than an empty object.
            if (string.IsNullOrWhiteSpace(wfInstanceInfo.InstanceID)) return null;
            return wfInstanceInfo;
        }

        /// <summary>
        /// Returns the first document in the job's folder, or "" when the job or its folder has no
        /// document.
        /// </summary>
        private string GetDocIdFromWFInstanceId(string WFInstanceId, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select  SYS_DMS_HEFT.ID as DocId from SYS_DMS_JOBS\r\njoin SYS_DMS_HEFT on SYS_DMS_JOBS.FolderID = SYS_DMS_HEFT.MAPPEN_ID\r\nwhere sys_dms_jobs.ID = ?";
            cmd.Parameters.AddWithValue("", WFInstanceId);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read()) return reader["DocId"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Lists the group names of a user. A query failure returns the names read before the
        /// error, possibly none.
        /// </summary>
        protected List<string> GetGroupsFromKuerzel(string sKuerzel, OdbcConnection con)
        {
            List<string> groups = new List<string>();
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "Select GRPNAME from GRPBEN where BENKUERZEL=?";
            cmd.Parameters.AddWithValue("", sKuerzel);

            OdbcDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    groups.Add(reader["GRPNAME"].ToString());
                }
            }
            catch (Exception)
            {
                return groups;
            }
            finally
            {
                if (reader != null && !reader.IsClosed) reader.Close();
            }
            return groups;
        }

        /// <summary>
        /// Asks the service to delete a page from the workflow. A version conflict returns its
        /// message as the error, and any exception from the call is reported with a fixed message.
        /// </summary>
        public BoolResult DeleteFile(string sKuerzel, string sWorkflowId, string sPageID)
        {
            IApproveService approveService = null;
            BoolResult bResult = new BoolResult(false, "");
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    bResult.Result = false;
                    bResult.Error = new CManageError(sError);
                    return bResult;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    bResult.Error = new CManageError("Der WorkflowServer steht nicht zur Verfügung");
                }

                // The service's result replaces bResult entirely, including any error set just
                // above.
                bResult = approveService.DeleteFile(sKuerzel, sWorkflowId, sPageID);
                Disconnect(approveService);
            }
            catch (Exception)
            {
                bResult.Error = new CManageError("Fehler beim Verarbeiten der Aktion: DeleteFile");
            }

            return bResult;
        }
    }
}
