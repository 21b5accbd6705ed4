// Added: the operations on the tasks and running instances that the clients call: the paged task
// lists of the web client (043 WorkflowServiceController), the redirect with a note, the access of
// a user to a workflow document (041 WFIndexAccessor, WFPageUnionAccessor), the submits of the web
// client and of the job server's system jobs (047 SystemJobExecuteActions), the abort, the fetch
// back by an escalation (028 FetchBackEscalationAction) and the upload of a file to a workflow
// document with its conversion into pages. Written on the lists, submits and fetch-backs the
// server already has.
using System;
using System.Activities;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.DurableInstancing;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using common_cs;
using Dralalio;
using Dralalio.Common;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.Server;
using Types;

namespace ApproveService
{
    public partial class ApproveService
    {
        #region task lists of the web client

        /// <summary>The user's tasks that match the filter, from index start up to (not
        /// including) index end, in the order of the invitations.</summary>
        public CJobInfo_ANG2[] GetInvitedJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end, SortCondition sortCondition)
        {
            PrintInfo(new StackTrace(), "Kuerzel : " + sKuerzel, "Modul : " + nModul, "Von : " + start, "Bis : " + end);
            int nUnfiltered;
            return ToRange(GetInvitedJobsWithFilter(sKuerzel, nModul, sFilter, out nUnfiltered), start, end);
        }

        public int GetInvitedJobsCountFromFilter(string sKuerzel, int nModul, string sFilter)
        {
            int nUnfiltered;
            return GetInvitedJobsWithFilter(sKuerzel, nModul, sFilter, out nUnfiltered).Length;
        }

        /// <summary>A sign of the task list that changes when a task comes, goes, is redirected
        /// or checked out, so that the web client knows when to load the list again.</summary>
        public string GetInvitedJobsCountCheckSum(string sKuerzel, int nModul, string sFilter)
        {
            int nUnfiltered;
            return CheckSum(GetInvitedJobsWithFilter(sKuerzel, nModul, sFilter, out nUnfiltered));
        }

        public CJobInfo_ANG2[] GetInvitedPostBackJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end)
        {
            PrintInfo(new StackTrace(), "Kuerzel : " + sKuerzel, "Modul : " + nModul, "Von : " + start, "Bis : " + end);
            int nUnfiltered;
            return ToRange(GetInvitedPostBackJobsWithFilter(sKuerzel, nModul, sFilter, out nUnfiltered), start, end);
        }

        public int GetInvitedPostBackJobsCountWithFilter(string sKuerzel, int nModul, string sFilter)
        {
            int nUnfiltered;
            return GetInvitedPostBackJobsWithFilter(sKuerzel, nModul, sFilter, out nUnfiltered).Length;
        }

        public string GetInvitedPostBacksCountCheckSum(string sKuerzel, int nModul, string sFilter)
        {
            int nUnfiltered;
            return CheckSum(GetInvitedPostBackJobsWithFilter(sKuerzel, nModul, sFilter, out nUnfiltered));
        }

        private CJobInfo_ANG2[] ToRange(CJobInfo[] jobs, int start, int end)
        {
            int nFrom = Math.Max(0, start);
            return jobs.Skip(nFrom).Take(Math.Max(0, end - nFrom)).Select(ToANG2).ToArray();
        }

        private static CJobInfo_ANG2 ToANG2(CJobInfo job)
        {
            return new CJobInfo_ANG2
            {
                WF_INSTANCEID = job.WF_INSTANCEID,
                Kuerzel = job.Kuerzel,
                Kuerzelname = job.Kuerzelname,
                WF_ID = job.WF_ID,
                Time_Stamp = job.Time_Stamp,
                Modul = job.Modul,
                StackId = job.StackId,
                IsGruppe = job.IsGruppe,
                IsLocked = job.IsLocked,
                Bearbeiter = job.Bearbeiter,
                BearbeiterName = job.BearbeiterName,
                Name = job.Name,
                ABSENDER = job.ABSENDER,
                Absendername = job.Absendername,
                DocID = job.DocID,
                Header = job.Header,
                MandNr = job.MandNr,
                MandantName = job.MandantName,
                Kanzlei = job.Kanzlei,
                BetriebNr = job.BetriebNr,
                Info1 = ToExtraInfos(job.Info1),
                InfoExt = ToExtraInfos(job.InfoExt),
                ContainsUnides = job.ContainsUnides,
                SourceModul = job.SourceModul,
                POSTBACK_TIMESTAMP = job.POSTBACK_TIMESTAMP,
                POSTBACKTYPE = job.POSTBACKTYPE,
                POSTBACK_REASON = job.POSTBACK_REASON,
                POSTBACK_TRIGGERTYPE = job.POSTBACK_TRIGGERTYPE,
                POSTBACK_TRIGGERKEY = job.POSTBACK_TRIGGERKEY,
                ISPOSTBACKWF = job.ISPOSTBACKWF,
                WEPruefung = job.WEPruefung,
            };
        }

        private static WorkflowExtraInfo[] ToExtraInfos(Dictionary<string, string> infos)
        {
            return infos == null ? null : infos.Select(i => new WorkflowExtraInfo { Key = i.Key, Value = i.Value }).ToArray();
        }

        private static string CheckSum(CJobInfo[] jobs)
        {
            string sList = string.Join("\n", jobs.Select(j => string.Join("|", j.WF_INSTANCEID, j.Kuerzel, j.Bearbeiter, j.IsLocked)));
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(sList))).Replace("-", "");
        }

        /// <summary>
        /// Redirects the task of the instance that the user checked out to the member, as
        /// CreateInvitedUserAlias does for the task the desktop client hands; the user's note goes
        /// into the history of the workflow.
        /// </summary>
        public int CreateInvitedUserAliasFromId(string sInstanceId, string sKuerzel, UAMember selectedMember, string sAnmerkung)
        {
            PrintInfo(new StackTrace(), "ID : " + sInstanceId, "Kuerzel : " + sKuerzel);
            CJobInfo jobInfo = GetInvitedJobsInfoFromId(sInstanceId);
            if (string.IsNullOrEmpty(jobInfo.WF_INSTANCEID))
                return -2;

            int nResult = CreateInvitedUserAlias(jobInfo, sKuerzel, selectedMember);
            if (nResult == 0 && !string.IsNullOrWhiteSpace(sAnmerkung))
            {
                using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    CWFDataHelper.WriteDmsHistoryEntry(sInstanceId, sAnmerkung, sKuerzel, WFHistoryEntryType.User, WorkflowProcessType.Redirect, con);
                }
            }
            return nResult;
        }

        /// <summary>
        /// Whether the user may open the document of a running workflow: it waits for him
        /// (invited himself, through a group of his, as deputy, or checked out by him); with
        /// bCheck4SendedOrAdmin also when he sent it or is an administrator. Inquiries
        /// (bCheck4SendedAnfragen) are kept nowhere, so they grant nothing.
        /// </summary>
        public bool GetDocAccessFromDocId(string sKuerzel, string sDocId, bool bCheck4SendedOrAdmin, bool bCheck4SendedAnfragen)
        {
            PrintInfo(new StackTrace(), "Kuerzel : " + sKuerzel, "DocId : " + sDocId);
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                List<KeyValuePair<string, string>> instances = new List<KeyValuePair<string, string>>();
                OdbcCommand cmd = new OdbcCommand("select SYS_DMS_JOBS.ID, SYS_DMS_JOBS.USERID from SYS_DMS_JOBS join SYS_DMS_HEFT on SYS_DMS_JOBS.FOLDERID = SYS_DMS_HEFT.MAPPEN_ID where SYS_DMS_HEFT.ID=? and SYS_DMS_JOBS.SERVERTYP=?", con);
                cmd.Parameters.AddWithValue("", sDocId ?? string.Empty);
                cmd.Parameters.AddWithValue("", (int)WCFServerType.WCFApproveServer);
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                        instances.Add(new KeyValuePair<string, string>(dr["ID"].ToString(), dr["USERID"].ToString()));
                }

                if (bCheck4SendedOrAdmin && instances.Count > 0)
                {
                    if (instances.Any(i => string.Equals(i.Value, sKuerzel, StringComparison.OrdinalIgnoreCase))
                        || GetGroupsFromKuerzel(sKuerzel, con).Contains("Administratoren"))
                        return true;
                }

                string sNow = CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType);
                foreach (var instance in instances)
                {
                    OdbcCommand invited = new OdbcCommand("select count(*) from WFINVITEDUSER" +
                        " left join SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER on STELLVERTRETER_BENUTZER.KUERZEL = WFINVITEDUSER.KUERZEL" +
                        " left join GRPBEN as STELLVERTRETER_GRUPPE on STELLVERTRETER_GRUPPE.GRPNAME = STELLVERTRETER_BENUTZER.NAME" +
                        " left join GRPBEN as GRUPPE_DIREKT on GRUPPE_DIREKT.GRPNAME = REPLACE(WFINVITEDUSER.KUERZEL, 'G:', '')" +
                        " left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER on GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL" +
                        " left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE on GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME = GRUPPE_DIREKT_STELLVERTRETER.NAME" +
                        " where WFINVITEDUSER.WF_INSTANCEID = ? and (WFINVITEDUSER.KUERZEL = ? or WFINVITEDUSER.EDITOR = ? or GRUPPE_DIREKT.BENKUERZEL = ?" +
                        " or ((STELLVERTRETER_BENUTZER.NAME = ? or STELLVERTRETER_GRUPPE.BENKUERZEL = ?) and STELLVERTRETER_BENUTZER.BEGINDATE <= " + sNow + " and STELLVERTRETER_BENUTZER.ENDDATE >= " + sNow + ")" +
                        " or ((GRUPPE_DIREKT_STELLVERTRETER.NAME = ? or GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL = ?) and GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= " + sNow + " and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= " + sNow + "))", con);
                    invited.Parameters.AddWithValue("", instance.Key);
                    for (int i = 0; i < 7; i++)
                        invited.Parameters.AddWithValue("", sKuerzel ?? string.Empty);
                    if (Convert.ToInt32(invited.ExecuteScalar()) > 0)
                        return true;
                }
            }
            return false;
        }

        #endregion

        #region running instances

        /// <summary>The submit of the web client: the decision of a user (or a group of his) on
        /// the step waiting for him, with its decision row, as the desktop's SubmitApprovalExt.</summary>
        public BoolResult SubmitApprovalExt2(WFSubmit wfSubmit)
        {
            return SubmitApprovalExt(wfSubmit);
        }

        /// <summary>
        /// Resumes the instance at the bookmark a system job of the job server waits on (VendorId)
        /// with the job's outcome (Value), and waits until the instance is idle or done again.
        /// </summary>
        public BoolResult SubmitSystemJob(WFSubmit wfSubmit)
        {
            PrintInfo(new StackTrace(), "ID: " + wfSubmit.InstanceId, "VendorId: " + wfSubmit.VendorId);
            using (var ticket = _shutDownCriticalSections.TryEnter())
            {
                if (ticket == null)
                    return new BoolResult(false, "Der WorkfowServer wird momentan Heruntergefahren.");
                if (wfSubmit.InstanceId == Guid.Empty || string.IsNullOrEmpty(wfSubmit.VendorId))
                    return new BoolResult(false, "InstanzId und Lesezeichen dürfen nicht leer sein.");

                lock (GetDataForInstance(wfSubmit.InstanceId.ToString()))
                {
                    string sXaml = GetXAMLFromInstanceIdFromSysDmsJobs(wfSubmit.InstanceId);
                    if (string.IsNullOrEmpty(sXaml))
                        return new BoolResult(false, "Zugehörige Workflow-XAML konnte nicht geladen werden.");

                    AutoResetEvent unloaded = new AutoResetEvent(false);
                    InstanceHandle handle;
                    WorkflowApplication instance = LoadInstance(wfSubmit.InstanceId, Path.Combine(_serverConfig.WorkflowDir, sXaml), unloaded, out handle);
                    if (instance == null)
                        return new BoolResult(false, string.Format("Die Workflow-Instanz {0} konnte nicht geladen werden.", wfSubmit.InstanceId));

                    if (instance.ResumeBookmark(wfSubmit.VendorId, wfSubmit.Value) != BookmarkResumptionResult.Success)
                    {
                        instance.Unload();
                        unloaded.WaitOne();
                        FreeStore(instance.InstanceStore, handle);
                        return new BoolResult(false, string.Format("Fehler bei der Wiederaufnahme des Lesezeichens {0}.\nInstanzId : {1}", wfSubmit.VendorId, wfSubmit.InstanceId));
                    }
                    unloaded.WaitOne();
                    FreeStore(instance.InstanceStore, handle);
                }
            }
            return new BoolResult(true);
        }

        /// <summary>
        /// Ends a running instance with the reason as its error: the server's completion then
        /// clears its invitations and steps, marks the job as failed and notes the reason in the
        /// history of its document.
        /// </summary>
        public BoolResult AbortInstance(string sInstanceId, string sTerminateReason)
        {
            PrintInfo(new StackTrace(), "ID: " + sInstanceId, "Grund: " + sTerminateReason);
            Guid id;
            if (!Guid.TryParse(sInstanceId, out id))
                return new BoolResult(false, string.Format("Ungültige InstanzId : {0}", sInstanceId));

            lock (GetDataForInstance(sInstanceId))
            {
                string sXaml = GetXAMLFromInstanceIdFromSysDmsJobs(id);
                if (string.IsNullOrEmpty(sXaml))
                    return new BoolResult(false, string.Format("Es ist keine Workflow-Instanz mit der InstanzId : {0} vorhanden.", sInstanceId));

                AutoResetEvent unloaded = new AutoResetEvent(false);
                InstanceHandle handle;
                WorkflowApplication instance = LoadInstance(id, Path.Combine(_serverConfig.WorkflowDir, sXaml), unloaded, out handle);
                if (instance == null)
                    return new BoolResult(false, string.Format("Die Workflow-Instanz {0} konnte nicht geladen werden.", sInstanceId));
                try
                {
                    instance.Terminate(new Exception(sTerminateReason));
                }
                catch (Exception ex)
                {
                    return new BoolResult(false, ex.Message);
                }
                unloaded.WaitOne(new TimeSpan(0, 0, 55));
                FreeStore(instance.InstanceStore, handle);
            }
            return new BoolResult(true);
        }

        public BoolResult GetBackToSenderExt(string sWFInstanceID, bool bIsEscalation, string sEscalationDescription)
        {
            return NoteEscalation(sWFInstanceID, GetBackToSender(sWFInstanceID), bIsEscalation, sEscalationDescription);
        }

        public BoolResult GetBackToGroupExt(string sWFInstanceID, string sGroupName, bool bIsEscalation, string sEscalationDescription)
        {
            return NoteEscalation(sWFInstanceID, GetBackToGroup(sWFInstanceID, sGroupName), bIsEscalation, sEscalationDescription);
        }

        public BoolResult GetBackToExt(string sWFInstanceID, string sKuerzel, bool bIsEscalation, string sEscalationDescription)
        {
            return NoteEscalation(sWFInstanceID, GetBackTo(sWFInstanceID, sKuerzel), bIsEscalation, sEscalationDescription);
        }

        /// <summary>A fetch-back that an escalation made is noted with the escalation's
        /// description in the history of the workflow.</summary>
        private BoolResult NoteEscalation(string sWFInstanceID, BoolResult result, bool bIsEscalation, string sEscalationDescription)
        {
            if (bIsEscalation && result != null && result.Result)
            {
                using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceID, string.Format("Workflow durch die Eskalation \"{0}\" zurückgeholt.", sEscalationDescription), WFHistoryEntryType.System, WorkflowProcessType.WFFetched, con);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the uploaded file to the workflow document as AddFile2Workflow does, converted into
        /// pages as the capture adds files (a PDF or multi-page TIFF page by page).
        /// </summary>
        public UploadBoolResult AddFile2WorkflowWithConvert(UploadModulFileInfo request)
        {
            PrintInfo(new StackTrace(), "Datei : " + Path.GetFileName(request.FileName), "Modul : " + request.SourceModul);
            UploadBoolResult result = new UploadBoolResult();
            string sTempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(sTempDir);
                string sFile = Path.Combine(sTempDir, Path.GetFileName(request.FileName));
                using (FileStream fs = File.Create(sFile))
                    request.FileByteStream.CopyTo(fs);

                // the workflow's folder, loaded from the web system stack with the client of the workflow
                string sFolderId = string.Empty;
                int nMandNr = 0, nKanzlei = 0, nBetriebNr = 0;
                using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    OdbcCommand cmd = new OdbcCommand("select FOLDERID, MANDNR, KANZLEI, BETRIEBNR from SYS_DMS_JOBS where ID=?", con);
                    cmd.Parameters.AddWithValue("", request.WorkflowId ?? string.Empty);
                    using (OdbcDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            sFolderId = dr["FOLDERID"].ToString();
                            nMandNr = ToInt(dr["MANDNR"]);
                            nKanzlei = ToInt(dr["KANZLEI"]);
                            nBetriebNr = ToInt(dr["BETRIEBNR"]);
                        }
                    }
                }
                var manager = new Dralalio.UACommonUD.CSystemStackManager(_sysContext, "5973916284575656", (UniarchModul)request.SourceModul);
                var mandant = new Dralalio.Context.CMandantContext();
                mandant.BuildDataContext(_sysContext, manager.UserContext, nMandNr, nKanzlei, nBetriebNr);
                Dralalio.UACommonUD.CStack stack = manager.GetSystemStack(_sysContext, manager.UserContext, mandant, "TORDALIO", (UniarchModul)request.SourceModul);
                Dralalio.UACommonUD.CFolder folder = string.IsNullOrEmpty(sFolderId) || stack == null ? null : stack.ReloadFolderFromDB(sFolderId);
                var document = folder == null ? null : folder.ItemCollection.OfType<Dralalio.UACommonUD.CCapUDDocument>().FirstOrDefault(d => d.Guid == request.DocId);
                if (document == null)
                {
                    result.Res = new BoolResult(false, string.Format("Das Dokument {0} des Workflows {1} wurde nicht gefunden.", request.DocId, request.WorkflowId));
                    return result;
                }

                List<string> lstErrors = new List<string>();
                if (!document.AddFile(new List<string> { sFile }, false, ref lstErrors, null))
                {
                    result.Res = new BoolResult(false, string.Join("\n", lstErrors));
                    return result;
                }

                using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    string sUser = request.Kuerzel;
                    UserInfo userInfo = User.GetById(request.Kuerzel, con);
                    if (userInfo != null && userInfo.Error == null)
                        sUser = userInfo.CombinedUserString;
                    CWFDataHelper.WriteDmsHistoryEntry(request.WorkflowId, string.Format("{0} wurde von {1} hinzugefügt", request.FileName, sUser), request.Kuerzel, WFHistoryEntryType.System, WorkflowProcessType.AddFile, con);
                }
                result.Res = new BoolResult(true);
            }
            catch (Exception ex)
            {
                result.Res = new BoolResult(false, ex.Message);
            }
            finally
            {
                try
                {
                    if (Directory.Exists(sTempDir))
                        Directory.Delete(sTempDir, true);
                }
                catch (IOException)
                {
                }
            }
            return result;
        }

        /// <summary>The running workflow of a document (SYS_DMS_HEFT id).</summary>
        public StringResult GetWorkflowInstanceIdFromDocId(string docUID)
        {
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                string sId = ScalarString(con, "select SYS_DMS_JOBS.ID from SYS_DMS_JOBS join SYS_DMS_HEFT on SYS_DMS_JOBS.FOLDERID = SYS_DMS_HEFT.MAPPEN_ID where SYS_DMS_HEFT.ID=?", docUID);
                return string.IsNullOrEmpty(sId)
                    ? new StringResult(null, string.Format("Zum Dokument {0} läuft kein Workflow.", docUID))
                    : new StringResult(sId);
            }
        }

        /// <summary>Whether the workflow of the instance is a group-based one (WFPOOL.WFTYPE 1,
        /// whose start asks for a group).</summary>
        public BoolResult IsWorkflowMarkedAsGroupBased(string sWFInstanceId)
        {
            return IsGroupBased("SYS_DMS_JOBS.ID=?", sWFInstanceId);
        }

        public BoolResult IsWorkflowMarkedAsGroupBasedFromDocId(string sDocId)
        {
            return IsGroupBased("SYS_DMS_JOBS.FOLDERID = (select MAPPEN_ID from SYS_DMS_HEFT where ID=?)", sDocId);
        }

        private BoolResult IsGroupBased(string sWhere, string sValue)
        {
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                string sType = ScalarString(con, "select WFPOOL.WFTYPE from SYS_DMS_JOBS join WFPOOL on WFPOOL.SYS_ID = SYS_DMS_JOBS.WF_ID where " + sWhere, sValue);
                if (string.IsNullOrEmpty(sType))
                    return new BoolResult(false, "Es wurde kein laufender Workflow gefunden.");
                return new BoolResult(sType == "1");
            }
        }

        /// <summary>The index values of a workflow document (SYS_DMS_HEFT id).</summary>
        public WFIndexInfo[] GetIndexFieldDataByHeftId(int nMandNr, int nKanzlei, int nBetriebNr, string sDocUID, string sKennung)
        {
            PrintInfo(new StackTrace(), "DocId : " + sDocUID);
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                UDDocIndex docIndex = new UDDocIndex(_sysContext);
                docIndex.LoadFromDB(_sysContext, sDocUID, con);
                return docIndex.IndexFields.Select(f => new WFIndexInfo { Name = f.Key, Value = f.Value }).ToArray();
            }
        }

        /// <summary>
        /// Whether the question the workflow put to someone is answered: no one is invited to the
        /// instance any more. An inquiry has no record of its own in the tree; it waits as an
        /// invitation like every step.
        /// </summary>
        public BoolResult CheckWorkflowRueckfrageIsCompleted(string sWF_ID)
        {
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return new BoolResult(string.IsNullOrEmpty(ScalarString(con, "select KUERZEL from WFINVITEDUSER where WF_INSTANCEID=?", sWF_ID)));
            }
        }

        #endregion
    }
}
