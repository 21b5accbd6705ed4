// Added: the operations of the workflow monitor (049 CtrlWorkflowMonitor, 043 workflow monitor
// endpoints, 031 UDInstance statistics, 040/041 document history): the running workflows and
// their infos from SYS_DMS_JOBS, the running counterpart of what the client reads itself from the
// workflow archive (047 WorkflowManagerBase.GetArchivedWFInstanceInfosFromIdsFromState), the
// statistics per client and user, the search with index values and the history of a document.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using common_cs;
using common_cs.WFJobManagment;
using Dralalio;
using Dralalio.Common;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Fibu;
using UAManagement.Jobs;
using UAManagement.Server;
using UAManagment.MandantStatistics;
using UAManagment.UserStatistics;
using Types;

namespace ApproveService
{
    public partial class ApproveService
    {
        #region running workflows and their infos

        /// <summary>The running workflows the user sent, each as Sended.</summary>
        public CWFCompletedInfo[] GetRunningWorkflows(string sAbsender)
        {
            PrintInfo(new StackTrace(), "Absender : " + sAbsender);
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return ReadRunningInfos<CWFCompletedInfo>("USERID=?", new object[] { sAbsender }, JobStatus.Sended, con).ToArray();
            }
        }

        /// <summary>Running workflows by instance id with their stored state.</summary>
        public CWFCompletedInfo[] GetCompletedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            return GetRunningInfosFromIds(sWFInstanceIds, null);
        }

        public CWFCompletedInfo[] GetWaitForActionWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            return GetRunningInfosFromIds(sWFInstanceIds, JobStatus.WaitingForAction);
        }

        public CWFCompletedInfo[] GetWaitForPickUpWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            return GetRunningInfosFromIds(sWFInstanceIds, JobStatus.WaitingForPickUp);
        }

        public CWFCompletedInfo[] GetSendedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            return GetRunningInfosFromIds(sWFInstanceIds, JobStatus.Sended);
        }

        private CWFCompletedInfo[] GetRunningInfosFromIds(string[] sWFInstanceIds, JobStatus? state)
        {
            PrintInfo(new StackTrace(), "Anzahl : " + (sWFInstanceIds == null ? 0 : sWFInstanceIds.Length));
            if (sWFInstanceIds == null || sWFInstanceIds.Length == 0)
                return new CWFCompletedInfo[0];

            string sWhere = "ID=?" + string.Concat(sWFInstanceIds.Skip(1).Select(i => " OR ID=?"));
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return ReadRunningInfos<CWFCompletedInfo>(sWhere, sWFInstanceIds.Select(i => (object)(i ?? string.Empty)).ToArray(), state, con).ToArray();
            }
        }

        /// <summary>
        /// The running workflows (SYS_DMS_JOBS rows of the approval server) that match sWhere, with
        /// their workflow, invited users and display texts. An explicit state replaces the stored
        /// one, as the monitor groups its hits by the view that found them.
        /// </summary>
        private List<T> ReadRunningInfos<T>(string sWhere, object[] values, JobStatus? state, OdbcConnection con) where T : CWFCompletedInfo, new()
        {
            List<T> infos = new List<T>();
            OdbcCommand cmd = new OdbcCommand("select * from SYS_DMS_JOBS where SERVERTYP=? and (" + sWhere + ") order by ERSTELLT", con);
            cmd.Parameters.AddWithValue("", (int)WCFServerType.WCFApproveServer);
            foreach (object value in values)
                cmd.Parameters.AddWithValue("", value);

            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    T info = new T();
                    info.WF_ID = dr["ID"].ToString();
                    info.WFPOOL_ID = dr["WF_ID"].ToString();
                    if (!string.IsNullOrEmpty(dr["NEXTWORKFLOW"].ToString()))
                        info.Workflowname = System.IO.Path.GetFileNameWithoutExtension(dr["NEXTWORKFLOW"].ToString());
                    info.AN = dr["AN"].ToString();
                    info.EmpfaengerArt = ToInt(dr["EMPFAENGERART"]);
                    info.FolderID = dr["FOLDERID"].ToString();
                    info.MandNr = ToInt(dr["MANDNR"]);
                    info.Kanzlei = ToInt(dr["KANZLEI"]);
                    info.BetriebNr = ToInt(dr["BETRIEBNR"]);
                    info.Modul = ToInt(dr["WFMODUL"]);
                    info.SOURCEMODUL = ToInt(dr["SOURCEMODUL"]);
                    info.Absender = dr["USERID"].ToString();
                    info.ServerTyp = (WCFServerType)ToInt(dr["SERVERTYP"]);
                    info.AblageStatus = dr["WFCOMPLETEDSTATUS"].ToString();
                    info.Erstellt = dr["ERSTELLT"] == DBNull.Value ? new DateTime(1900, 1, 1) : (DateTime)dr["ERSTELLT"];
                    info.ExecutionState = state.HasValue ? state.Value : (JobStatus)ToInt(dr["STATUS"]);
                    infos.Add(info);
                }
            }

            // the lookups run on the same connection once the reader is closed
            foreach (T info in infos)
            {
                if (!string.IsNullOrEmpty(info.WFPOOL_ID))
                {
                    OdbcCommand pool = new OdbcCommand("select NAME, HAS_EXTERNUSER from WFPOOL where SYS_ID=?", con);
                    pool.Parameters.AddWithValue("", info.WFPOOL_ID);
                    using (OdbcDataReader dr = pool.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            info.Workflowname = dr["NAME"].ToString();
                            info.ContainsExternUser = dr["HAS_EXTERNUSER"].ToString() == "0" ? 0 : 1;
                        }
                    }
                }
                info.ContainsExternUserString = info.ContainsExternUser == 0 ? "Nein" : "Ja";

                List<CWFInvitedUser> invited = new List<CWFInvitedUser>();
                OdbcCommand users = new OdbcCommand("select KUERZEL, TIME_STAMP from WFINVITEDUSER where WF_INSTANCEID=? order by TIME_STAMP", con);
                users.Parameters.AddWithValue("", info.WF_ID);
                using (OdbcDataReader dr = users.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        CWFInvitedUser user = new CWFInvitedUser();
                        user.User = dr["KUERZEL"].ToString();
                        user.Invite_Date = dr["TIME_STAMP"] == DBNull.Value ? new DateTime(1900, 1, 1) : (DateTime)dr["TIME_STAMP"];
                        invited.Add(user);
                    }
                }
                for (int i = 0; i < invited.Count; i++)
                {
                    CWFInvitedUser user = invited[i];
                    if (user.User.StartsWith("G:"))
                        user.Fullname = user.User.Replace("G:", "");
                    else
                    {
                        UserInfo userInfo = User.GetById(user.User, con);
                        user.Fullname = userInfo.Error == null ? userInfo.CombinedUserString : user.User;
                    }
                    invited[i] = user;
                }
                info.InvitedUsers = invited.ToArray();
                info.InvitedUserString = string.Join(", ", invited.Select(u => u.Fullname));

                if (info.EmpfaengerArt == 0)
                {
                    UserInfo empfaenger = string.IsNullOrEmpty(info.AN) ? null : User.GetById(info.AN, con);
                    info.Fullname = empfaenger != null && empfaenger.Error == null ? empfaenger.CombinedUserString : "";
                }
                else
                    info.Fullname = info.AN;
                info.EmpfaengerArtString = info.EmpfaengerArt == 0 ? "Benutzer" : "Gruppe";

                UserInfo absender = User.GetById(info.Absender, con);
                if (absender.Error == null)
                    info.AbsenderFullname = absender.CombinedUserString;

                MandantInfo mandant = Mandant.GetById(info.MandNr, info.Kanzlei, (int)_sysContext.Data.Fibu, con);
                if (mandant != null && mandant.Error == null)
                    info.MandDescription = mandant.BESCHR;

                info.ErstelltString = info.Erstellt.ToString("dd.MM.yyyy HH:mm:ss");
                info.ExecutionStateString = GetExecutionStateString(info.ExecutionState);
            }
            return infos;
        }

        /// <summary>The German state texts of the workflow monitor (as for archived workflows).</summary>
        private static string GetExecutionStateString(JobStatus state)
        {
            switch (state)
            {
                case JobStatus.InProgess: return "In Bearbeitung";
                case JobStatus.Completed:
                case JobStatus.Finished: return "Fertig";
                case JobStatus.Interupted: return "Abgebrochen";
                case JobStatus.Idle: return "Wartend";
                case JobStatus.ReInitialize: return "Reinitialisiert";
                case JobStatus.Error: return "Fehler";
                case JobStatus.Sended: return "Gesendet";
                case JobStatus.WaitingForAction: return "Aktion getätigt";
                case JobStatus.WaitingForPickUp: return "Abgeholt";
            }
            return string.Empty;
        }

        private static int ToInt(object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        #endregion

        #region search

        /// <summary>
        /// The search of SearchFulltextExt (full text only when the query asks for it), narrowed
        /// to the hits whose document has every given index value (contained, case ignored).
        /// </summary>
        public FulltextSearchResult[] SearchFulltextExt2(FullTextSearchQueryParams fulltextSearchQueryParams, string sKuerzel, FullTextSearch.SearchTypes type, DateTime validFrom, DateTime validTo)
        {
            string sSearchString = fulltextSearchQueryParams != null && fulltextSearchQueryParams.IsFulltextSearch ? fulltextSearchQueryParams.FullTextSearchString : string.Empty;
            FulltextSearchResult[] results = SearchFulltextExt(sSearchString, sKuerzel, type, validFrom, validTo);

            FullTextSearchParam[] indexParams = fulltextSearchQueryParams == null || fulltextSearchQueryParams.FullTextSearchParams == null
                ? new FullTextSearchParam[0]
                : fulltextSearchQueryParams.FullTextSearchParams.Where(p => !string.IsNullOrWhiteSpace(p.IndexField) && !string.IsNullOrWhiteSpace(p.IndexFieldValue)).ToArray();
            if (indexParams.Length == 0)
                return results;

            List<FulltextSearchResult> hits = new List<FulltextSearchResult>();
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (FulltextSearchResult result in results)
                {
                    string sDocId = type == FullTextSearch.SearchTypes.Archiv
                        ? ScalarString(con, "select DOC_ID from SYS_WF_ARC where WF_INSTANCEID=?", result.InstanceId)
                        : ScalarString(con, "select SYS_DMS_HEFT.ID from SYS_DMS_JOBS join SYS_DMS_HEFT on SYS_DMS_JOBS.FOLDERID = SYS_DMS_HEFT.MAPPEN_ID where SYS_DMS_JOBS.ID=?", result.InstanceId);
                    if (string.IsNullOrEmpty(sDocId))
                        continue;

                    UDDocIndex docIndex = new UDDocIndex(_sysContext);
                    docIndex.LoadFromDB(_sysContext, sDocId, con);
                    bool bMatch = indexParams.All(p => docIndex.IndexFields.Any(f =>
                        string.Equals(f.Key, p.IndexField, StringComparison.OrdinalIgnoreCase)
                        && f.Value != null && f.Value.IndexOf(p.IndexFieldValue, StringComparison.OrdinalIgnoreCase) >= 0));
                    if (bMatch)
                        hits.Add(result);
                }
            }
            return hits.ToArray();
        }

        private static string ScalarString(OdbcConnection con, string sql, params object[] values)
        {
            OdbcCommand cmd = new OdbcCommand(sql, con);
            foreach (object value in values)
                cmd.Parameters.AddWithValue("", value ?? string.Empty);
            object o = cmd.ExecuteScalar();
            return o == null || o == DBNull.Value ? string.Empty : o.ToString();
        }

        #endregion

        #region statistics

        /// <summary>The workflows of a client by state: completed, running (in progress,
        /// reinitialised, idle), failed, interrupted.</summary>
        public WorkflowStatistikInfos GetWorkflowStatistics(int MandNr, int nKanzlei, int nBetriebNr)
        {
            PrintInfo(new StackTrace(), "MandNr : " + MandNr, "Kanzlei : " + nKanzlei, "BetriebNr : " + nBetriebNr);
            WorkflowStatistikInfos ret = new WorkflowStatistikInfos();
            try
            {
                List<WorkflowInstanceInfo>[] groups = GroupWorkflowsOfMandant(MandNr, nKanzlei, nBetriebNr);
                ret.Completed = groups[0].ToArray();
                ret.Runnings = groups[1].ToArray();
                ret.Error = groups[2].ToArray();
                ret.Interupted = groups[3].ToArray();
            }
            catch (Exception ex)
            {
                ret.ErrorMsg = "Fehler beim Lesen der Workflows des Mandanten.\nDetails : " + ex.Message;
            }
            return ret;
        }

        public WorkflowStatistikInfosSimple GetWorkflowStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr)
        {
            PrintInfo(new StackTrace(), "MandNr : " + MandNr, "Kanzlei : " + nKanzlei, "BetriebNr : " + nBetriebNr);
            WorkflowStatistikInfosSimple ret = new WorkflowStatistikInfosSimple();
            try
            {
                List<WorkflowInstanceInfo>[] groups = GroupWorkflowsOfMandant(MandNr, nKanzlei, nBetriebNr);
                ret.Completed = groups[0].Count;
                ret.Runnings = groups[1].Count;
                ret.Error = groups[2].Count;
                ret.Interupted = groups[3].Count;
            }
            catch (Exception ex)
            {
                ret.ErrorMsg = "Fehler beim Lesen der Workflows des Mandanten.\nDetails : " + ex.Message;
            }
            return ret;
        }

        private List<WorkflowInstanceInfo>[] GroupWorkflowsOfMandant(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            var groups = new[] { new List<WorkflowInstanceInfo>(), new List<WorkflowInstanceInfo>(), new List<WorkflowInstanceInfo>(), new List<WorkflowInstanceInfo>() };
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (WorkflowInstanceInfo info in ReadRunningInfos<WorkflowInstanceInfo>("MANDNR=? and KANZLEI=? and BETRIEBNR=?", new object[] { nMandNr, nKanzlei, nBetriebNr }, null, con))
                {
                    switch (info.ExecutionState)
                    {
                        case JobStatus.Completed:
                            groups[0].Add(info);
                            break;
                        case JobStatus.InProgess:
                        case JobStatus.ReInitialize:
                        case JobStatus.Idle:
                            groups[1].Add(info);
                            break;
                        case JobStatus.Error:
                            groups[2].Add(info);
                            break;
                        case JobStatus.Interupted:
                            groups[3].Add(info);
                            break;
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// The running workflows that wait for the user, invited himself or through a group of
        /// his, in the clients he has rights for: all (nMandNr -1) or the one given; counted in
        /// total and per client, as the processes are (UAManagement.Vorgang.VorgangStatistics).
        /// </summary>
        public CBenStatistic GetWorkflowStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel)
        {
            PrintInfo(new StackTrace(), "Kuerzel : " + sKuerzel, "MandNr : " + nMandNr);
            CBenStatistic ret = new CBenStatistic { Kuerzel = sKuerzel, MandStats = new CMandStatistic[0] };
            int nFibu = (int)_sysContext.Data.Fibu;
            try
            {
                using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    OdbcCommand cmd = new OdbcCommand("SELECT DISTINCT I.WF_INSTANCEID, J.MANDNR, J.KANZLEI, J.BETRIEBNR, M.BESCHR FROM WFINVITEDUSER I" +
                        " INNER JOIN SYS_DMS_JOBS J ON J.ID = I.WF_INSTANCEID" +
                        " INNER JOIN MANDANTENRECHTE MR ON J.MANDNR = MR.MANDANT AND J.KANZLEI = MR.KANZLEI AND MR.FIBU = ? AND MR.KUERZEL = ?" +
                        " LEFT JOIN MANDANTEN M ON M.MANDANTENNR = J.MANDNR AND M.KANZLEI = J.KANZLEI AND M.FIBU = ?" +
                        " WHERE J.SERVERTYP = ? AND (I.KUERZEL = ? OR (I.KUERZEL LIKE 'G:%' AND REPLACE(I.KUERZEL, 'G:', '') IN (SELECT GRPNAME FROM GRPBEN WHERE BENKUERZEL = ?)))" +
                        (nMandNr != -1 ? " AND J.MANDNR = ? AND J.KANZLEI = ? AND J.BETRIEBNR = ?" : ""), con);
                    foreach (object value in new object[] { nFibu, sKuerzel, nFibu, (int)WCFServerType.WCFApproveServer, sKuerzel, sKuerzel })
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
                            int nMand = ToInt(dr["MANDNR"]), nKanz = ToInt(dr["KANZLEI"]), nBetrieb = ToInt(dr["BETRIEBNR"]);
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
                ret.Error = new CManageError("Fehler beim Lesen der Workflows des Benutzers.\nDetails : " + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// The error state a workflow instance ended in: Error or Interupted (its job state), 0
        /// while it has none; -1 with a message when no such instance exists.
        /// </summary>
        public IntResult GetAvailableErrorForWFInstance(string sWFInstanceID)
        {
            PrintInfo(new StackTrace(), "ID : " + sWFInstanceID);
            JSJobInfo info = new DBJobStore(_sysContext).GetJobInfo(sWFInstanceID);
            if (info == null)
                return new IntResult(-1, string.Format("Es ist keine Workflow-Instanz mit der InstanzId : {0} vorhanden.", sWFInstanceID));
            if (info.Status == (int)JobStatus.Error || info.Status == (int)JobStatus.Interupted)
                return new IntResult(info.Status, null);
            return new IntResult(0, null);
        }

        #endregion

        #region history

        /// <summary>The history of one document (its workflows' entries), oldest first.</summary>
        public CWFHistoryEntry[] GetWFHistoryEntrysFromDocId(string sDocID)
        {
            PrintInfo(new StackTrace(), "DocId : " + sDocID);
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return ReadDocumentHistory(sDocID, con).ToArray();
            }
        }

        /// <summary>
        /// The newest entry of the document whose process type is one of the given; when there is
        /// none, an entry with the GUID "EMPTY_HISTORY_ENTRIES" (which the web client checks for).
        /// </summary>
        public CWFHistoryEntry GetLastWFHistoryEntryFromDocId(string sDocID, WorkflowProcessType[] processType)
        {
            PrintInfo(new StackTrace(), "DocId : " + sDocID);
            List<CWFHistoryEntry> entries;
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                entries = ReadDocumentHistory(sDocID, con);
            }
            WorkflowProcessType[] types = processType ?? new WorkflowProcessType[0];
            List<CWFHistoryEntry> matching = entries.Where(e => types.Contains(e.WF_ProcessType)).ToList();
            if (matching.Count == 0)
                return new CWFHistoryEntry { GUID = "EMPTY_HISTORY_ENTRIES", DOC_ID = sDocID, EntryType = WFHistoryEntryType.System, TIME_STAMP = new DateTime(1900, 1, 1) };
            return matching[matching.Count - 1];
        }

        private static List<CWFHistoryEntry> ReadDocumentHistory(string sDocID, OdbcConnection con)
        {
            List<CWFHistoryEntry> history = new List<CWFHistoryEntry>();
            if (string.IsNullOrEmpty(sDocID))
                return history;

            OdbcCommand cmd = new OdbcCommand("select GUID, WF_ID, KUERZEL, DOC_ID, TIME_STEMP, ANMERKUNG, ENTRYTYPE, USERINFO, WF_PROCESSTYPE from SYS_DMS_HISTORY where DOC_ID=? order by TIME_STEMP", con);
            cmd.Parameters.AddWithValue("", sDocID);
            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    CWFHistoryEntry entry = new CWFHistoryEntry();
                    entry.GUID = dr["GUID"].ToString();
                    entry.WF_INSTANCE_ID = dr["WF_ID"].ToString();
                    entry.KUERZEL = dr["KUERZEL"].ToString();
                    entry.DOC_ID = dr["DOC_ID"].ToString();
                    entry.TEXT = dr["ANMERKUNG"].ToString();
                    entry.UserInfo = dr["USERINFO"].ToString();
                    entry.EntryType = dr["ENTRYTYPE"] == DBNull.Value ? WFHistoryEntryType.System : (WFHistoryEntryType)ToInt(dr["ENTRYTYPE"]);
                    entry.WF_ProcessType = (WorkflowProcessType)ToInt(dr["WF_PROCESSTYPE"]);
                    entry.TIME_STAMP = dr["TIME_STEMP"] == DBNull.Value ? new DateTime(1900, 1, 1) : (DateTime)dr["TIME_STEMP"];
                    history.Add(entry);
                }
            }
            for (int i = 0; i < history.Count; i++)
            {
                CWFHistoryEntry entry = history[i];
                UserInfo user = User.GetById(entry.KUERZEL, con);
                entry.Fullname = user.Error == null ? user.CombinedUserString : entry.UserInfo;
                history[i] = entry;
            }
            return history;
        }

        /// <summary>A note of the user in the history of a running workflow.</summary>
        public BoolResult SaveHistoryEntry(string sWFInstanceId, string sKuerzel, string sAnmerkung)
        {
            PrintInfo(new StackTrace(), "ID : " + sWFInstanceId, "Kuerzel : " + sKuerzel);
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                if (string.IsNullOrEmpty(ScalarString(con, "select SYS_DMS_HEFT.ID from SYS_DMS_JOBS join SYS_DMS_HEFT on SYS_DMS_JOBS.FOLDERID = SYS_DMS_HEFT.MAPPEN_ID where SYS_DMS_JOBS.ID=?", sWFInstanceId)))
                    return new BoolResult(false, string.Format("Es ist keine Workflow-Instanz mit der InstanzId : {0} vorhanden.", sWFInstanceId));
                CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceId, sAnmerkung, sKuerzel, WFHistoryEntryType.User, WorkflowProcessType.UserNote, con);
            }
            return new BoolResult(true);
        }

        #endregion
    }
}
