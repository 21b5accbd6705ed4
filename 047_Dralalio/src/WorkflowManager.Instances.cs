/*
 * Gathers workflow instance information for the partial WorkflowManager class by combining calls
 * to an approve service, obtained through GetApproveService and handed back through Disconnect,
 * with ODBC queries against the live job tables (SYS_DMS_JOBS, SYS_DMS_HISTORY) and the archive
 * tables (SYS_WF_ARC, SYS_WF_ARC_HISTORY). Most public methods first collect instance IDs from one
 * or more sources (service job lists, job rows, archive rows, history rows) and then turn each ID
 * into a CWFInstanceInfo through GetWFInstanceInfo. The connection-taking GetWFInstanceInfo reads
 * the live tables first and falls back to the archive tables when those know nothing of the ID.
 * Failures are mostly absorbed and reported as empty arrays, null entries, negative codes or an
 * error object instead of exceptions, so callers must check for these.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using Dralalio.ApproveService;
using Dralalio.Context;
using UAServiceDS;
using UAManagement.FENSAREX;
using System.Windows.Forms;
using UAManagement.Helpers;
using UAManagement.Server;
using UAManagement.Fibu;
using common_cs;

namespace Dralalio
{
    public partial class WorkflowManager
    {
        /// <summary>
        /// Testet ob der WF verbunden ist
        /// </summary>
        /// <returns></returns>
        public static bool CheckWorkflowService(ServerInfo si, out string sError)
        {
            // sError is assigned before anything can fail, because an out parameter must be set on
            // every path, including the early returns.
            sError = string.Empty;
            IApproveService wf = null;
            try
            {
                // A null service means it could not be reached; the error text written by
                // GetApproveService stays in sError for the caller.
                wf = GetApproveService(si, out sError);

                if (wf == null)
                {
                    return false;
                }
            }
            catch (Exception)
            {
            }

            // The liveness probe is done in its own try, so any exception from it is reported as
            // false rather than reaching the caller.
            try
            {
                // IsAlive is the real check; creating the proxy alone does not prove the server
                // answers.
                wf.IsAlive();
            }
            catch (Exception)
            {

                return false;
            }
            finally
            {
                // The finally block hands the service to Disconnect whether the probe succeeded or
                // threw.
                Disconnect(wf);
            }

            return true;
        }

        /// <summary>
        /// Holt die aktiven Workflows anhand eines Empfängerkürzels
        /// </summary>
        /// <param name="sKuerzel"></param>
        /// <param name="ablageTyp"></param>
        /// <param name="bAddRunnigWorkflows"></param>
        /// <returns></returns>
        public CWFInstanceInfo[] GetWFInstancesInfoByReceiver(string sKuerzel, AblageTyp[] ablageTyp, bool bAddRunnigWorkflows)
        {
            // The list is returned as an array on every exit, so an early failure yields an empty
            // array rather than null, and callers cannot tell a failure from a receiver with no
            // instances.
            List<CWFInstanceInfo> list = new List<CWFInstanceInfo>();


            // The using block disposes the connection on every return path, including the early
            // ones inside it.
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {

                    // A connection that cannot be opened ends the method before the service is
                    // contacted.
                    return list.ToArray();
                }

                // IDs are collected in a fixed order, invited running jobs first and then the
                // service's job list; duplicates are not removed, so an ID found in both sources
                // produces two entries in the result.
                List<string> idsOfFieldInstances = new List<string>();///Hier werden die InstanzenIDs gesammelt

                // Running workflows the receiver is invited to are only added when the caller asks
                // for them.
                if (bAddRunnigWorkflows)
                {
                    ApproveService.CJobInfo[] jobInfos = GetInvitedJobs(sKuerzel, 16);

                    foreach (ApproveService.CJobInfo jobInfo in jobInfos)
                    {
                        idsOfFieldInstances.Add(jobInfo.WF_INSTANCEID);
                    }

                }


                string aracString = "";
                string sError;
                // GetApproveService reports failure through sError; any non-blank text ends the
                // method with the still-empty list.
                IApproveService wf = this.GetApproveService(out sError);

                if (!string.IsNullOrWhiteSpace(sError))
                {
                    return list.ToArray();
                }

                try
                {
                    // The service returns the job list, including deputies, as an XML string; the
                    // receiver, the AblageTyp filter and the Fibu value from the context are
                    // passed through unchanged.
                    aracString = wf.GetJobsListWithStellvertreter(sKuerzel, ablageTyp, _sysContext.Data.Fibu);
                    Disconnect(wf);
                }
                catch (Exception)
                {

                    // A failing service call also yields an empty array; IDs already collected
                    // from invited jobs are discarded because the list itself is only filled at
                    // the end.
                    return list.ToArray();
                }


                TextReader sr = new StringReader(aracString);

                DsJobs jobsDs = new DsJobs();
                // ReadXml is skipped for a blank string, so an empty answer from the service
                // leaves the table empty instead of failing to parse.
                if (!string.IsNullOrWhiteSpace(aracString))
                    jobsDs.SYS_DMS_JOBS.ReadXml(sr);

                foreach (DsJobs.SYS_DMS_JOBSRow jr in jobsDs.SYS_DMS_JOBS)
                {
                    // Each row's ID is appended after the invited-job IDs.
                    idsOfFieldInstances.Add(jr.ID);
                }

                //hier werden jetz die InstannenInfos gesammelt
                foreach (string sId in idsOfFieldInstances)
                {
                    // Each collected ID is resolved to its full instance information by the
                    // one-argument GetWFInstanceInfo.
                    list.Add(GetWFInstanceInfo(sId));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Hollt aktive Workflows
        /// </summary>
        /// <returns></returns>
        public CWFInstanceInfo[] GetActiveWorkflows()
        {
            // Like the receiver lookup, every exit returns an array built from this list, never
            // null.
            List<CWFInstanceInfo> list = new List<CWFInstanceInfo>();

            // This connection is not wrapped in using; it is closed explicitly at the end of the
            // method.
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {

                return list.ToArray();
            }

            // Only job rows with SERVERTYP 4 are listed.
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_DMS_JOBS where SERVERTYP=4", con);
            OdbcDataReader reader = null;

            try
            {

                // Any exception while reading is swallowed, so the list keeps the instances read
                // before the failure.
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    list.Add(GetWFInstanceInfo(reader["ID"].ToString()));
                }
            }
            catch { /*ex abfangen falls spalte nicht existiert*/}

            // The reader is closed before the connection so the result set is released first.
            if (reader != null)
                reader.Close();

            // The connection is only closed if it is still open, which avoids closing it twice.
            if (con.State == System.Data.ConnectionState.Open)
                con.Close();

            return list.ToArray();
        }

        /// <summary>
        /// Hollt aktive Workflows eines typs
        /// </summary>
        /// <param name="typ"></param>
        /// <returns></returns>
        public CWFInstanceInfo[] GetActiveWorkflows(AblageTyp typ)
        {
            // Same flow as the parameterless overload, narrowed to one AblageTyp.
            List<CWFInstanceInfo> list = new List<CWFInstanceInfo>();

            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {

                return list.ToArray();
            }


            // Both conditions must hold: the module must match the requested type and SERVERTYP
            // must be 4.
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_DMS_JOBS where (WFMODUL=? and SERVERTYP=4)", con);
            // ODBC binds ? placeholders by position, so the parameter name is irrelevant; the enum
            // is passed as its integer value to match the WFMODUL column.
            cmd.Parameters.AddWithValue("", (int)typ);
            OdbcDataReader reader = null;
            try
            {

                // Exceptions from executing or reading are swallowed like in the other overload,
                // and the partial list is returned.
                reader = cmd.ExecuteReader();


                while (reader.Read())
                {
                    list.Add(GetWFInstanceInfo(reader["ID"].ToString()));
                }
            }
            catch { /*ex abfangen falls spalte nicht existiert*/}

            if (reader != null)
                reader.Close();

            if (con.State == System.Data.ConnectionState.Open)
                con.Close();

            return list.ToArray();
        }

        /// <summary>
        /// Holt Workflow-Instanz-Info anhand der Instanz-ID
        /// </summary>
        /// <param name="sWFInstanceID"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public CWFInstanceInfo GetWFInstanceInfo(string sWFInstanceID, OdbcConnection con)
        {
            // The caller must pass an already open connection; this method never opens or closes
            // it and runs several commands on it in sequence.
            CWFInstanceInfo cWfInstanceInfo = new CWFInstanceInfo();


            // The left joins yield one row per invited user, each repeating the job columns, and a
            // single row with null user columns when nobody is invited; ordering by TIME_STAMP
            // keeps invited users in the order they were invited.
            OdbcCommand cmd = new OdbcCommand(@"select WFPOOL.NAME,		 
		 SYS_DMS_JOBS.WF_ID,
         SYS_DMS_JOBS.ID as InstanceID,
		 SYS_DMS_JOBS.FolderID,
		 SYS_DMS_JOBS.Status as ExecutionState,
		 SYS_DMS_JOBS.SERVERTYP,
		 SYS_DMS_JOBS.An as Empfaenger,
		 SYS_DMS_JOBS.EmpfaengerArt,
		 SYS_DMS_JOBS.MandNr,
		 SYS_DMS_JOBS.Kanzlei,
		 SYS_DMS_JOBS.BetriebNr,
         SYS_DMS_JOBS.Erstellt,
         SYS_DMS_JOBS.Betreff,
         SYS_DMS_JOBS.UserId,
         SYS_DMS_JOBS.SOURCEMODUL,
		 SYS_DMS_JOBS.WfModul as AblageTyp,
		 SYS_DMS_JOBS.WFCOMPLETEDSTATUS as Status,
         SYS_DMS_JOBS.VOLLTEXT,
         SYS_DMS_JOBS.WF_BEGIN_ARCHIVID,
         SYS_DMS_JOBS.WF_BASE_ID,
         SYS_DMS_JOBS.WF_END_ARCHIVID,
		 WFINVITEDUSER.KUERZEL as KUERZEL,
		 WFINVITEDUSER.WF_ID as WF_ID,
         WFINVITEDUSER.DOCID as WF_DOCID,
		 WFINVITEDUSER.TIME_STAMP as TIME_STAMP,
        ACTIVITY_CAN_EXPIRE.Erstellt as CanExpireErstellt,
        ACTIVITY_CAN_EXPIRE.ESCALATIONTICKS as CanExpireTicks,
        ACTIVITY_CAN_EXPIRE.BOOKMARK as CanExpireBookMark
from SYS_DMS_JOBS
left join WFPOOL on SYS_DMS_JOBS.WF_ID=WFPOOL.SYS_ID
left join WFINVITEDUSER on SYS_DMS_JOBS.ID=WFINVITEDUSER.WF_INSTANCEID
left join ACTIVITY_CAN_EXPIRE on SYS_DMS_JOBS.ID=ACTIVITY_CAN_EXPIRE.WF_INSTANCEID and WFINVITEDUSER.ACTIVITY_INSTANCE_ID = ACTIVITY_CAN_EXPIRE.ACTIVITY_INSTANCE_ID
where SYS_DMS_JOBS.ID=? order by WFINVITEDUSER.TIME_STAMP", con);

            cmd.Parameters.AddWithValue("", sWFInstanceID);
            OdbcDataReader reader = null;

            // The history list is declared outside the try because the archive fallback further
            // down reuses the variable.
            List<CWFHistoryEntry> listHisEntrys = new List<CWFHistoryEntry>();

            try
            {
                // All work on the live tables sits in one try; any exception there, such as a
                // DBNull in a column that is cast directly, makes the method return null.
                reader = cmd.ExecuteReader();



                // Invited users are accumulated across all rows, while the job header is filled
                // only once.
                List<CWFInvitedUser> lstInvitedUsers = new List<CWFInvitedUser>();

                while (reader.Read())
                {
                    // The header is taken from the first row only, since every row repeats the
                    // same job columns; an empty WF_ID is the marker that nothing has been set
                    // yet.
                    if (string.IsNullOrEmpty(cWfInstanceInfo.WFInfo.WF_ID))//Werte werden nur einmalig gesetzt
                    {
                        cWfInstanceInfo.WFInfo.WF_ID = reader["WF_ID"].ToString();
                        cWfInstanceInfo.WFInfo.Name = reader["NAME"].ToString();

                        cWfInstanceInfo.InstanceID = reader["InstanceID"].ToString();
                        cWfInstanceInfo.FolderID = reader["FOLDERID"].ToString();
                        cWfInstanceInfo.DocID = reader["WF_DOCID"].ToString();
                        cWfInstanceInfo.WF_BEGIN_ARCHIVID = reader["WF_BEGIN_ARCHIVID"].ToString();
                        cWfInstanceInfo.WF_END_ARCHIVID = reader["WF_END_ARCHIVID"].ToString();
                        // These direct casts need non-null values of the exact types; a DBNull
                        // here throws InvalidCastException and leads to the null return below.
                        cWfInstanceInfo.ExecutionState = (JobStatus)reader["ExecutionState"];
                        cWfInstanceInfo.ServerTyp = (WCFServerType)reader["SERVERTYP"];
                        cWfInstanceInfo.Erstellt = (DateTime)reader["ERSTELLT"];
                        cWfInstanceInfo.Betreff = reader["Betreff"].ToString();
                        cWfInstanceInfo.Ersteller = reader["UserId"].ToString();
                        cWfInstanceInfo.SourceModul = (int)reader["SOURCEMODUL"];

                        // Endablage holds the final filing target of the instance: recipient kind,
                        // recipient, client, office, company number, type and status.
                        cWfInstanceInfo.Endablage.EmpfaengerArt = (int)reader["EmpfaengerArt"];
                        cWfInstanceInfo.Endablage.sEmpfaenger = reader["Empfaenger"].ToString();
                        cWfInstanceInfo.Endablage.MandNr = (int)reader["MANDNR"];
                        cWfInstanceInfo.Endablage.Kanzlei = (int)reader["KANZLEI"];
                        cWfInstanceInfo.Endablage.BetriebNr = (int)reader["BETRIEBNR"];
                        cWfInstanceInfo.Endablage.Typ = (int)reader["AblageTyp"];
                        cWfInstanceInfo.Endablage.Status = reader["Status"].ToString();
                        cWfInstanceInfo.FullText = reader["VOLLTEXT"].ToString();

                        cWfInstanceInfo.WF_BASE_ID = reader["WF_BASE_ID"].ToString();
                    }


                    CWFInvitedUser wfInvitedUser;

                    // For a job without invited users the left join delivers DBNull, whose
                    // ToString is empty, so that row adds no user.
                    object invitedUser = reader["KUERZEL"];
                    if (invitedUser != null && !string.IsNullOrEmpty(invitedUser.ToString()))
                    {
                        wfInvitedUser = new CWFInvitedUser();
                        wfInvitedUser.User = invitedUser.ToString();
                        wfInvitedUser.Invite_Date = (DateTime)reader["TIME_STAMP"];

                        //ExpireBlock
                        if (reader["CanExpireErstellt"] != DBNull.Value && reader["CanExpireTicks"] != DBNull.Value)
                        {

                            ActivityExpireInfo expireInfo = new ActivityExpireInfo();
                            expireInfo.Erstellt = (DateTime)reader["CanExpireErstellt"];
                            // The expiry date is the start plus the stored tick count;
                            // 864000000000 ticks are one day, so a start of 08:00 with that value
                            // expires at 08:00 the next day.
                            expireInfo.ExpireDate = expireInfo.Erstellt.AddTicks((long)reader["CanExpireTicks"]);
                            expireInfo.Kuerzel = wfInvitedUser.User;
                            expireInfo.BOOKMARK = reader["CanExpireBookMark"].ToString();

                            wfInvitedUser.ExpireInfo = expireInfo;
                        }

                        lstInvitedUsers.Add(wfInvitedUser);
                    }


                }
                // The array is assigned even when empty, so the loops below can rely on
                // InvitedUsers not being null.
                cWfInstanceInfo.InvitedUsers = lstInvitedUsers.ToArray();

                // The reader is closed before the connection is reused by the lookups that follow.
                reader.Close();

                //Hollt die extra Info's
                if (!string.IsNullOrWhiteSpace(cWfInstanceInfo.InstanceID))
                {
                    WorkflowExtraInfo[] ewi = GetJobInfo1_ANG2(cWfInstanceInfo.InstanceID, con);
                    foreach (WorkflowExtraInfo ei in ewi)
                    {
                        // Entries with a blank key are skipped and never reach Info1.
                        if (!string.IsNullOrWhiteSpace(ei.Key))
                            cWfInstanceInfo.Info1.Add(ei.Key, ei.Value);
                    }
                }


                // Each invited user gets a display name chosen by prefix: "G:" is resolved as a
                // group by name, "E:" as an external user by ID, anything else as an internal
                // user.
                for (int i = 0; i < cWfInstanceInfo.InvitedUsers.Length; i++)
                {
                    CWFInvitedUser user = cWfInstanceInfo.InvitedUsers[i];

                    if (cWfInstanceInfo.InvitedUsers[i].User.StartsWith("G:"))
                    {
                        // Replace removes every "G:" occurrence, not only the prefix; for
                        // "G:Buchhaltung" the group looked up is "Buchhaltung".
                        var gruppe = UAManagement.FENSAREX.Gruppe.GetByName(cWfInstanceInfo.InvitedUsers[i].User.Replace("G:", ""), con, false);

                        // A missing group or a lookup error shows the fixed text "Unbekannte
                        // Gruppe" instead of failing.
                        if (gruppe != null && gruppe.Error == null)
                            user.Fullname = gruppe.NAME;
                        else
                            user.Fullname = "Unbekannte Gruppe";

                    }
                    else if (cWfInstanceInfo.InvitedUsers[i].User.StartsWith("E:"))
                    {
                        var extBen = cWfInstanceInfo.InvitedUsers[i].User.Replace("E:", "");
                        WorkflowExternUserInfo workflowExternUserInfo = UAManagement.Fibu.WorkflowExternUser.GetById(extBen, con);
                        // The external user's name is taken as returned; unlike the group and user
                        // branches this one has no fallback text.
                        user.Fullname = workflowExternUserInfo.EXT_USERNAME;
                    }
                    else
                    {
                        var ben = UAManagement.FENSAREX.User.GetById(cWfInstanceInfo.InvitedUsers[i].User, con);

                        // A lookup error on an internal user yields the text "Unbekannter
                        // Benutzer".
                        if (ben.Error == null)
                            user.Fullname = ben.CombinedUserString;
                        else
                            user.Fullname = "Unbekannter Benutzer";
                    }



                    // The element is written back so the array holds the updated value even if
                    // CWFInvitedUser is a value type.
                    cWfInstanceInfo.InvitedUsers[i] = user;

                }


                // Only a recipient of kind user is resolved to a full name; for any other kind the
                // stored recipient text itself is shown.
                if (cWfInstanceInfo.Endablage.EmpfaengerArt == (int)EmpfaengerArt.user)
                {
                    if (!string.IsNullOrEmpty(cWfInstanceInfo.Endablage.sEmpfaenger))
                    {
                        // A failed user lookup gives an empty name rather than a placeholder.
                        var user = UAManagement.FENSAREX.User.GetById(cWfInstanceInfo.Endablage.sEmpfaenger, con);

                        if (user.Error == null)
                            cWfInstanceInfo.Endablage.Fullname = user.CombinedUserString;
                        else
                            cWfInstanceInfo.Endablage.Fullname = "";
                    }
                    else
                        cWfInstanceInfo.Endablage.Fullname = "";
                }
                else
                    cWfInstanceInfo.Endablage.Fullname = cWfInstanceInfo.Endablage.sEmpfaenger;


                //Holt History
                cmd = new OdbcCommand("SELECT GUID, DOC_ID, KUERZEL, TIME_STEMP, ANMERKUNG,ENTRYTYPE,USERINFO, WF_PROCESSTYPE, SYS_DMS_HISTORY.WF_ID FROM SYS_DMS_JOBS INNER JOIN SYS_DMS_HISTORY on SYS_DMS_JOBS.ID=SYS_DMS_HISTORY.WF_ID where SYS_DMS_JOBS.ID=? order by TIME_STEMP", con);

                cmd.Parameters.AddWithValue("", sWFInstanceID);
                reader = null;

                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    CWFHistoryEntry hisEntry;
                    hisEntry = new CWFHistoryEntry();
                    hisEntry.GUID = reader["GUID"].ToString();
                    hisEntry.DOC_ID = reader["DOC_ID"].ToString();
                    hisEntry.KUERZEL = reader["KUERZEL"].ToString();
                    hisEntry.TIME_STAMP = (DateTime)reader["TIME_STEMP"];
                    hisEntry.TEXT = reader["ANMERKUNG"].ToString();
                    // ENTRYTYPE is cast straight to the enum, while WF_PROCESSTYPE below goes
                    // through int first; both need non-null values or the method returns null.
                    hisEntry.EntryType = (WFHistoryEntryType)reader["ENTRYTYPE"];
                    hisEntry.UserInfo = reader["USERINFO"].ToString();
                    hisEntry.WF_ProcessType = (WorkflowProcessType)(int)reader["WF_PROCESSTYPE"];
                    hisEntry.WF_INSTANCE_ID = reader["WF_ID"].ToString();
                    listHisEntrys.Add(hisEntry);
                }
                // History is always assigned inside the try, so the fallback check after it can
                // read History.Length safely.
                cWfInstanceInfo.History = listHisEntrys.ToArray();
                reader.Close();


                // The display name of each history entry comes from its stored UserInfo text; only
                // a blank UserInfo falls back to "Unbekannter Benutzer".
                for (int i = 0; i < cWfInstanceInfo.History.Length; i++)
                {

                    var user = UAManagement.FENSAREX.User.GetById(cWfInstanceInfo.History[i].KUERZEL, con);

                    CWFHistoryEntry temp = cWfInstanceInfo.History[i];

                    if (string.IsNullOrWhiteSpace(temp.UserInfo))
                        temp.Fullname = "Unbekannter Benutzer";
                    else
                        temp.Fullname = temp.UserInfo;


                    // As with invited users, the modified entry is stored back into the array.
                    cWfInstanceInfo.History[i] = temp;
                }
            }
            catch (Exception)
            {
                // Every failure on the live tables, including casts of null columns, collapses
                // into a null result.
                return null;
            }
            finally
            {
                // The finally block closes a reader left open by an exception; on the normal path
                // it is already closed.
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }




            string tempId = string.Empty;
            string sDocId = string.Empty;

            // When the live tables gave neither history nor a job row for the ID, the archive
            // tables are read instead; a live job row without any history does not trigger this.
            // Exceptions in this block are not caught inside the method and reach the caller.
            if (cWfInstanceInfo.History.Length == 0 && string.IsNullOrEmpty(cWfInstanceInfo.WFInfo.WF_ID))
            {
                //neues schema  
                cmd.Parameters.Clear();
                // The command object is reused, so its parameters are cleared before each new
                // text, otherwise the old values would be bound to the new placeholder.
                cmd.CommandText = @"select * from SYS_WF_ARC where WF_INSTANCEID=?";
                cmd.Parameters.AddWithValue("", sWFInstanceID);

                reader = cmd.ExecuteReader();
                // Only the first archive row for the instance is used.
                if (reader.Read())
                {
                    // The archive row's own ID is kept to look up its history, and its document ID
                    // to stamp onto every history entry.
                    tempId = reader["ID"].ToString();
                    sDocId = reader["DOC_ID"].ToString();

                    cWfInstanceInfo.Betreff = reader["BETREFF"].ToString();
                    cWfInstanceInfo.Endablage.EmpfaengerArt = (int)reader["EMPFAENGERART"];
                    cWfInstanceInfo.Endablage.sEmpfaenger = reader["AN"].ToString();
                    cWfInstanceInfo.Endablage.MandNr = (int)reader["MANDNR"];
                    cWfInstanceInfo.Endablage.Kanzlei = (int)reader["KANZLEI"];
                    cWfInstanceInfo.Endablage.BetriebNr = (int)reader["BETRIEBNR"];
                    cWfInstanceInfo.Endablage.Typ = (int)reader["WFMODUL"];
                    cWfInstanceInfo.Endablage.Status = reader["WFCOMPLETEDSTATUS"].ToString();
                    cWfInstanceInfo.Ersteller = reader["ABSENDER"].ToString();
                    cWfInstanceInfo.Erstellt = (DateTime)reader["ERSTELLT"];
                    cWfInstanceInfo.ExecutionState = (JobStatus)reader["EXECUTIONSTATE"];
                    cWfInstanceInfo.FolderID = "";
                    cWfInstanceInfo.DocID = reader["DOC_ID"].ToString();
                    cWfInstanceInfo.InstanceID = reader["WF_INSTANCEID"].ToString();
                    // Archived instances carry no invited users; InvitedUsers is null here, unlike
                    // the live path where it is at least an empty array.
                    cWfInstanceInfo.InvitedUsers = null;
                    cWfInstanceInfo.ServerTyp = (WCFServerType)reader["SERVERTYP"];
                    cWfInstanceInfo.SourceModul = (int)reader["SOURCEMODUL"];
                    cWfInstanceInfo.WFInfo.WF_ID = reader["WF_ID"].ToString();
                    cWfInstanceInfo.Abholer = reader["ABHOLER"].ToString();

                    cWfInstanceInfo.WF_BASE_ID = reader["WF_BASE_ID"].ToString();

                }
                if (reader != null && !reader.IsClosed)
                    reader.Close();

                // The workflow name is not stored in the archive row and is looked up in WFPOOL by
                // the archived WF_ID.
                if (!string.IsNullOrEmpty(cWfInstanceInfo.WFInfo.WF_ID))
                {
                    //namen holen
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select NAME from WFPOOL where SYS_ID=?";
                    cmd.Parameters.AddWithValue("", cWfInstanceInfo.WFInfo.WF_ID);

                    reader = cmd.ExecuteReader();
                    if (reader.Read())
                        cWfInstanceInfo.WFInfo.Name = reader["NAME"].ToString();
                }

                if (reader != null && !reader.IsClosed)
                    reader.Close();


                //holt den Verlauf              
                cmd.Parameters.Clear();
                // When no archive row was found, tempId stays empty and is bound as the parameter
                // of this query.
                cmd.CommandText = @"select * from SYS_WF_ARC_HISTORY where SYS_WF_ARC_ID=? order by ERSTELLT";
                cmd.Parameters.AddWithValue("", tempId);

                // A fresh list replaces the empty live history.
                listHisEntrys = new List<CWFHistoryEntry>();
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    CWFHistoryEntry hisEntry;
                    hisEntry = new CWFHistoryEntry();
                    hisEntry.GUID = reader["ID"].ToString();
                    // Archive history rows take the document ID from the archive header, not from
                    // a column of their own.
                    hisEntry.DOC_ID = sDocId;
                    hisEntry.KUERZEL = reader["KUERZEL"].ToString();
                    hisEntry.TIME_STAMP = (DateTime)reader["ERSTELLT"];
                    hisEntry.TEXT = reader["ANMERKUNG"].ToString();
                    hisEntry.EntryType = (WFHistoryEntryType)reader["ENTRYTYPE"];
                    hisEntry.UserInfo = reader["USERINFO"].ToString();
                    // The instance ID comes from the archive header as well.
                    hisEntry.WF_INSTANCE_ID = cWfInstanceInfo.InstanceID;
                    listHisEntrys.Add(hisEntry);
                }
                cWfInstanceInfo.History = listHisEntrys.ToArray();
                reader.Close();

                // Names in archived history are resolved in three steps: internal user first, then
                // an external user when the stored KUERZEL parses as a GUID, otherwise the
                // "Unbekannter Benutzer" placeholder.
                for (int i = 0; i < cWfInstanceInfo.History.Length; i++)
                {
                    var user = UAManagement.FENSAREX.User.GetById(cWfInstanceInfo.History[i].KUERZEL, con);
                    CWFHistoryEntry temp = cWfInstanceInfo.History[i];

                    Guid userGuid = Guid.Empty;

                    if (user.Error == null)
                    {
                        temp.Fullname = user.CombinedUserString;
                    }
                    else if (Guid.TryParse(cWfInstanceInfo.History[i].KUERZEL, out userGuid))
                    {
                        var extBen = UAManagement.Fibu.WorkflowExternUser.GetById(cWfInstanceInfo.History[i].KUERZEL, con);
                        // A failed external lookup leaves Fullname as it was; the external name
                        // gets the suffix " (Ext. Benutzer)".
                        if (extBen != null && extBen.Error == null)
                            temp.Fullname = extBen.EXT_USERNAME + " (Ext. Benutzer)";
                    }
                    else
                    {
                        temp.Fullname = "Unbekannter Benutzer";
                    }

                    cWfInstanceInfo.History[i] = temp;
                }
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }


            // An empty InstanceID means neither the live nor the archive tables knew the ID, and
            // the method returns null.
            if (string.IsNullOrWhiteSpace(cWfInstanceInfo.InstanceID))
                return null;

            return cWfInstanceInfo;
        }

        /// <summary>
        /// Hollt die Instanz-ids des gleichen wf basis. 
        /// </summary>
        /// <param name="sInstanceId"></param>
        /// <returns></returns>
        public string[] GetWFInstanceFollower(string sInstanceId)
        {
            // Opens a dedicated connection that the using block disposes once the IDs are read.
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return GetWFInstanceFollower(sInstanceId, con);
            }
        }

        /// <summary>
        /// Works with a caller-supplied connection and opens it only when it is closed.
        /// </summary>
        public string[] GetWFInstanceFollower(string sInstanceId, OdbcConnection con)
        {
            var ids = new List<string>();
            UAManagement.Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            OdbcCommand cmd = new OdbcCommand("", con);

            // Live jobs that share the given base ID are returned first.
            cmd.CommandText = @"select ID from SYS_DMS_JOBS where WF_BASE_ID=?";
            cmd.Parameters.AddWithValue("", sInstanceId);
            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    ids.Add(dr["ID"].ToString());
                }
            }


            // The archive is only searched when the live table has none, so the result never mixes
            // live and archived IDs.
            if (ids.Count == 0)
            {

                //archiv
                cmd = new OdbcCommand("", con);

                cmd.CommandText = @"select * from SYS_WF_ARC where WF_BASE_ID=?";
                cmd.Parameters.AddWithValue("", sInstanceId);
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Archive rows contribute their instance ID column, not their own row ID.
                        ids.Add(dr["WF_INSTANCEID"].ToString());
                    }
                }

            }

            return ids.ToArray();

        }

        /// <summary>
        /// Holt die History-Entries anhand der doc_uid
        /// </summary>
        /// <param name="docUID"></param>
        /// <returns></returns>
        public static CWFHistoryEntry[] GetWFHistoryEntrysFromDocId(string docUID, OdbcConnection con)
        {
            // Static, and like the connection-taking GetWFInstanceInfo it expects an open
            // connection.
            List<CWFHistoryEntry> listHisEntrys = new List<CWFHistoryEntry>();

            // The inner join on BENUTZER drops history entries whose KUERZEL has no user row; the
            // display name is built in SQL as name followed by the abbreviation in parentheses.
            OdbcCommand cmd = new OdbcCommand(@"select SYS_WF_ARC.ID, DOC_ID, SYS_WF_ARC_HISTORY.KUERZEL, SYS_WF_ARC_HISTORY.ERSTELLT, ANMERKUNG, ENTRYTYPE, USERINFO,
            (BENUTZER.NAME+ ' ('+ BENUTZER.KUERZEL + ')') as FULLNAME  from SYS_WF_ARC_HISTORY
            join SYS_WF_ARC on SYS_WF_ARC.ID=SYS_WF_ARC_HISTORY.SYS_WF_ARC_ID
            join BENUTZER on SYS_WF_ARC_HISTORY.KUERZEL = BENUTZER.KUERZEL
             where SYS_WF_ARC.DOC_ID=? order by SYS_WF_ARC_HISTORY.ERSTELLT", con);

            cmd.Parameters.AddWithValue("", docUID);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {

                while (reader.Read())
                {
                    CWFHistoryEntry hisEntry;
                    hisEntry = new CWFHistoryEntry();
                    // GUID receives the ID of the archive record, so all entries of one archived
                    // workflow share the same value.
                    hisEntry.GUID = reader["ID"].ToString();
                    hisEntry.DOC_ID = reader["DOC_ID"].ToString();
                    hisEntry.KUERZEL = reader["KUERZEL"].ToString();
                    hisEntry.TIME_STAMP = (DateTime)reader["ERSTELLT"];
                    hisEntry.TEXT = reader["ANMERKUNG"].ToString();
                    hisEntry.EntryType = (WFHistoryEntryType)reader["ENTRYTYPE"];
                    hisEntry.UserInfo = reader["USERINFO"].ToString();
                    hisEntry.Fullname = reader["FULLNAME"].ToString();

                    listHisEntrys.Add(hisEntry);
                }
            }

            return listHisEntrys.ToArray();
        }


        /// <summary>
        /// Holt Instanzinformationen anhand der Dokumenten-ID
        /// </summary>
        /// <param name="sDocID"></param>
        /// <returns></returns>
        public CWFInstanceInfo[] GetWFInstanceInfoFromDocID(string sDocID)
        {
            // Returns an array in every case; an unopenable connection gives an empty one.
            List<CWFInstanceInfo> list = new List<CWFInstanceInfo>();

            // The connection is closed explicitly at the end, not through a using block.
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch
            {

                return list.ToArray();
            }
            OdbcDataReader reader = null;

            // Archived instances for the document come first, oldest first.
            OdbcCommand cmd = new OdbcCommand("SELECT WF_INSTANCEID FROM SYS_WF_ARC WHERE DOC_ID=? order by ERSTELLT", con);
            cmd.Parameters.AddWithValue("", sDocID);

            reader = cmd.ExecuteReader();


            List<string> cmdBuff = new List<string>();


            while (reader.Read())
            {
                cmdBuff.Add(reader["WF_INSTANCEID"].ToString());
            }
            if (reader != null)
                reader.Close();


            // Then live instances are added through the distinct workflow IDs in the document's
            // history; an ID present in both sources appears twice.
            cmd = new OdbcCommand("SELECT distinct WF_ID FROM SYS_DMS_HISTORY WHERE DOC_ID=?", con);
            cmd.Parameters.AddWithValue("", sDocID);

            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    cmdBuff.Add(dr["WF_ID"].ToString());
                }
            }

            foreach (string id in cmdBuff)
            {
                // The same open connection is passed to every lookup; an ID that resolves to
                // nothing adds a null entry to the result.
                list.Add(GetWFInstanceInfo(id, con));
            }

            if (con.State == System.Data.ConnectionState.Open)
                con.Close();


            return list.ToArray();
        }

        /// <summary>
        /// Returns all WF-Instances of a User
        /// </summary>
        /// <param name="sKuerzel">The Username</param>
        /// <param name="ablageTyp">The resultfilter</param>
        /// <param name="bIncludeRunningWorkflows">Add ActiveWorkflows</param>
        /// <returns>Error or results</returns>
        public CWFInstancesInfoResult GetWFInstancesInfoByReceiver(string sKuerzel, AblageTyp ablageTyp, bool bIncludeRunningWorkflows)
        {
            // Results and errors travel in one object: Error is set on each failure path, Result
            // only on success.
            CWFInstancesInfoResult resultInstance = new CWFInstancesInfoResult();
            List<CWFInstanceInfo> list = new List<CWFInstanceInfo>();

            //first test is workflowserver online
            if (!CheckWorkflowService())
            {
                resultInstance.Error = new UAManagement.CManageError("WorkflowServer nicht erreichbar.");
                return resultInstance;
            }

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    con.Open();
                }
                catch (Exception ex)
                {
                    resultInstance.Error = new UAManagement.CManageError("Fehler beim Öffnen der Datenbank.", ex);
                    return resultInstance;
                }

                // IDs from invited running jobs come first, followed by those from the service's
                // job list.
                List<string> idsOfFieldInstances = new List<string>();///here the InstanzenIDs stored

                //get the running workflows
                if (bIncludeRunningWorkflows)
                {
                    // Running jobs are only included on request, as in the array overload.
                    ApproveService.CJobInfo[] jobInfos = GetInvitedJobs(sKuerzel, 16);

                    foreach (ApproveService.CJobInfo jobInfo in jobInfos)
                    {
                        idsOfFieldInstances.Add(jobInfo.WF_INSTANCEID);
                    }
                }

                string aracString = "";

                //here we have to check the source type of the extern wf-message. 
                //the result of GetJobsListWithStellvertreter() is depended on Soruce_Type in [WFPOOL_INSTANCE]

                string sError;
                // A non-blank sError from GetApproveService is copied into the result's error.
                IApproveService wf = this.GetApproveService(out sError);

                if (!string.IsNullOrWhiteSpace(sError))
                {
                    resultInstance.Error = new UAManagement.CManageError(sError);
                    return resultInstance;
                }

                try
                {
                    // The single flag value is translated into the list of types the service is
                    // asked for.
                    List<AblageTyp> lstAblageTyps = new List<AblageTyp>();

                    // AblageMitherledigung is only requested when ExternInWF is not part of the
                    // filter.
                    if (!ablageTyp.HasFlag(AblageTyp.ExternInWF))
                    {
                        if (ablageTyp.HasFlag(AblageTyp.AblageMitherledigung))
                            lstAblageTyps.Add(AblageTyp.AblageMitherledigung);
                    }

                    if (ablageTyp.HasFlag(AblageTyp.ExternOutWF))
                        lstAblageTyps.Add(AblageTyp.ExternOutWF);

                    if (ablageTyp.HasFlag(AblageTyp.Ablage))
                        lstAblageTyps.Add(AblageTyp.Ablage);

                    // An exact ExternInWF filter makes the service list Ablage jobs; the matching
                    // rows are picked out below.
                    if (ablageTyp == AblageTyp.ExternInWF) //auswählden empfänger
                        lstAblageTyps.Add(AblageTyp.Ablage);

                    aracString = wf.GetJobsListWithStellvertreter(sKuerzel, lstAblageTyps.ToArray(), _sysContext.Data.Fibu);
                    Disconnect(wf);

                }
                catch (Exception ex)
                {
                    resultInstance.Error = new UAManagement.CManageError("Fehler beim Abfragen der Instanz-Informationen vom WorkflowServer.", ex);
                    return resultInstance;
                }


                if (!string.IsNullOrWhiteSpace(aracString))
                {
                    TextReader sr = new StringReader(aracString);

                    DsJobs jobsDs = new DsJobs();
                    jobsDs.SYS_DMS_JOBS.ReadXml(sr);

                    foreach (DsJobs.SYS_DMS_JOBSRow jr in jobsDs.SYS_DMS_JOBS)
                    {

                        //external workflow are shown on the outbox part. 
                        AblageTyp resultAblageType = (AblageTyp)jr.WfModul;

                        // Rows are only dropped when the filter is exactly ExternOutWF and the
                        // row's module is something else; with ExternInWF or any other filter
                        // every returned row is kept, for example an Ablage row under an
                        // ExternInWF filter passes.
                        if (ablageTyp == AblageTyp.ExternOutWF && resultAblageType == ablageTyp)
                        { }
                        else if (ablageTyp == AblageTyp.ExternInWF && resultAblageType == AblageTyp.Ablage)
                        { }
                        else if (ablageTyp != AblageTyp.ExternOutWF)
                        { }
                        else
                        {
                            continue;
                        }

                        idsOfFieldInstances.Add(jr.ID);
                    }
                }


                //hier werden jetz die InstannenInfos gesammelt
                foreach (string sId in idsOfFieldInstances)
                {
                    // As in the array overload, each ID is resolved by the one-argument
                    // GetWFInstanceInfo, in collection order.
                    list.Add(GetWFInstanceInfo(sId));
                }
            }

            // Result is only set here; the early returns above leave it unset and carry an Error
            // instead.
            resultInstance.Result = list.ToArray();
            return resultInstance;
        }

        /// <summary>
        /// Holt Instanzinformationen anhand der Archiv-ID
        /// </summary>
        /// <param name="sArchivID"></param>
        /// <returns></returns>
        public CWFInstanceInfo[] GetWFInstanceInfoFromArchivId(string sArchivID)
        {
            // Same flow as the document lookup, but keyed by archive ID and reading only the
            // archive table.
            List<CWFInstanceInfo> list = new List<CWFInstanceInfo>();

            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch
            {

                return list.ToArray();
            }
            OdbcDataReader reader = null;

            // Matches on the archive ID column, oldest first.
            OdbcCommand cmd = new OdbcCommand("SELECT WF_INSTANCEID FROM SYS_WF_ARC WHERE DOC_ARCHIVID=? order by ERSTELLT", con);
            cmd.Parameters.AddWithValue("", sArchivID);

            reader = cmd.ExecuteReader();


            List<string> cmdBuff = new List<string>();


            while (reader.Read())
            {
                cmdBuff.Add(reader["WF_INSTANCEID"].ToString());
            }
            if (reader != null)
                reader.Close();

            foreach (string id in cmdBuff)
            {
                // IDs that resolve to nothing add null entries, as in the document lookup.
                list.Add(GetWFInstanceInfo(id, con));
            }

            if (con.State == System.Data.ConnectionState.Open)
                con.Close();


            return list.ToArray();
        }

        #region alias invited user
        /// <summary>
        /// Erstellt einen Alias eingeladener Benutzer im Workflow.
        /// </summary>
        /// <param name="jobInfo">Job in welchem der Benutzer im originalzustand aktiv ist.</param>
        /// <param name="sKuerzel">User Kuerzel</param>
        /// <param name="seletedMember">UserObjekt</param>
        /// <returns></returns>
        public int CreateInvitedUserAlias(ApproveService.CJobInfo jobInfo, string sKuerzel, ApproveService.UAMember seletedMember)
        {
            // Returns -10 when the service cannot be obtained, -11 when the call itself throws,
            // and otherwise the service's own result.
            IApproveService wf = null;
            try
            {
                string sError;
                wf = this.GetApproveService(out sError);

                if (!string.IsNullOrWhiteSpace(sError))
                {
                    return -10;
                }
            }
            catch (Exception)
            {
                // An exception while obtaining the service gives the same -10 as a reported error.
                return -10;
            }


            int iResult = 0;
            try
            {
                // The service is only disconnected after a successful call.
                iResult = wf.CreateInvitedUserAlias(jobInfo, sKuerzel, seletedMember);
                Disconnect(wf);
            }
            catch (Exception)
            {
                return -11;
            }

            return iResult;
        }

        /// <summary>
        /// Hollt die Benutzer außhalb des Workflows.
        /// </summary>
        /// <param name="sWFInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<ArchivUser> GetAvailableAliasArchivUser(string sWFInstanceId)
        {
            // Every failure, whether obtaining the service or calling it, ends in an empty array
            // instead of an exception.
            List<ArchivUser> result = new List<ArchivUser>();

            IApproveService wf = null;
            try
            {
                string sError;
                wf = this.GetApproveService(out sError);

                if (!string.IsNullOrWhiteSpace(sError))
                {
                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                return result.ToArray();
            }


            try
            {
                // The users come from the service as is; only a successful call fills the result.
                result.AddRange(wf.GetAvailableAliasArchivUser(sWFInstanceId));
                Disconnect(wf);
            }
            catch (Exception)
            {
                return result.ToArray();
            }

            return result.ToArray();
        }
        #endregion

    }
}
