/*
 * Builds the workflow job lists that the workflow manager shows, and checks the approval service.
 * It can list the jobs a user was invited to, the jobs a user sent, the jobs reached through
 * deputy rules, and completed or archived instances looked up by ID. Each list method first reads
 * rows from SYS_DMS_JOBS or SYS_WF_ARC into info objects and closes that reader. A second pass
 * then fills each item with the recipient's display name from User.GetById and with the workflow
 * name and external-user flag from WFPOOL, reusing the same connection. The service methods get a
 * proxy from GetApproveService, treat a non-blank addr as failure, and call Disconnect when done.
 */
using common_cs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using System.IO;
using Microsoft.Win32;
using System.Management;
using FENSAREX = UAManagement.FENSAREX;
using UAManagement.Server;
using ApproveSvc = Dralalio.ApproveService;
using Dralalio.Context;
using UAServiceDS;

namespace Dralalio
{
    public partial class WorkflowManager
    {

        /// <summary>
        /// Liste der WF's mit Infos
        /// </summary>
        /// <param name="sKuerzel">Kürzel des einzuladenden Benutzers</param>
        /// <param name="nModul"> FIBU 0, UNICAPTURE 1, REB 2</param>
        /// <returns></returns>
        private CWFCompletedInfo[] GetInvitedWorkflows(string sKuerzel, int nModul)
        {
            // Collects the invitations that reach sKuerzel, either directly or through a group or
            // a deputy rule. Items come back in ascending invitation TIME_STAMP order, one item
            // for each distinct result row.
            List<CWFCompletedInfo> WfsCompletedInfolist = new List<CWFCompletedInfo>();

            // The connection stays open for the whole method, because the user and WFPOOL lookups
            // in the second loop run on it too.
            String ConnectionString = _sysContext.Data.DBContext.ConnStrUD;
            using (OdbcConnection Connection = new OdbcConnection(ConnectionString))
            {
                Connection.Open();

                OdbcCommand DB_Command = new OdbcCommand("", Connection);

                #region Command

                // The left joins can reach one job along several paths, and distinct folds those
                // duplicates together. TIME_STAMP is among the selected columns, so one job
                // invited twice at different times still yields two rows. A group invitation
                // stores KUERZEL as "G:" plus the group name, and REPLACE strips it so "G:Team"
                // matches GRPBEN.GRPNAME "Team". The deputy cases count only while GETDATE() lies
                // between BEGINDATE and ENDDATE of the matching SYS_BENUTZER_STELLVERTRETER row.
                DB_Command.CommandText =
@"SELECT distinct SYS_DMS_JOBS.ID,
SYS_DMS_JOBS.MandNr,
SYS_DMS_JOBS.Kanzlei,
SYS_DMS_JOBS.BetriebNr,
SYS_DMS_JOBS.FolderID,
SYS_DMS_JOBS.CompanyId,
SYS_DMS_JOBS.WfModul,
SYS_DMS_JOBS.ZielARO,
SYS_DMS_JOBS.Status,
SYS_DMS_JOBS.Info,
SYS_DMS_JOBS.UserId,
SYS_DMS_JOBS.An,
SYS_DMS_JOBS.EmpfaengerArt,
SYS_DMS_JOBS.Erstellt,
SYS_DMS_JOBS.Betreff,
SYS_DMS_JOBS.NEXTWORKFLOW,
SYS_DMS_JOBS.SERVERTYP,
SYS_DMS_JOBS.WFCOMPLETEDSTATUS,
SYS_DMS_JOBS.WF_ID,
SYS_DMS_JOBS.SOURCEMODUL,
SYS_DMS_JOBS.SERVER_ID,
SYS_DMS_JOBS.WF_BEGIN_ARCHIVID,
SYS_DMS_JOBS.WF_END_ARCHIVID,
WFINVITEDUSER.TIME_STAMP       
      
FROM WFINVITEDUSER

LEFT JOIN SYS_DMS_JOBS ON SYS_DMS_JOBS.ID = WFINVITEDUSER.WF_INSTANCEID

LEFT JOIN WFPOOL
ON WFINVITEDUSER.WF_ID = WFPOOL.SYS_ID

left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER
ON (STELLVERTRETER_BENUTZER.KUERZEL = WFINVITEDUSER.KUERZEL )

--left join GRPBEN as GRUPPE_VERTRETENDER
--on (GRUPPE_VERTRETENDER.BENKUERZEL=STELLVERTRETER_BENUTZER.KUERZEL)

left join GRPBEN as STELLVERTRETER_GRUPPE
on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)

left join GRPBEN as GRUPPE_DIREKT
on (GRUPPE_DIREKT.GRPNAME=REPLACE(WFINVITEDUSER.KUERZEL, 'G:', '')) 

left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER
ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)

left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE
on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)


where 

(MODUL = ? or EDITOR =?)
and
(
      -- Fall 1 : Benutzer direkt eingeladen --
WFINVITEDUSER.KUERZEL=?
    -- Fall 1 ENDE
or 
	-- Fall 1.2 Ausgecheckt durch vertretenden Benutzer 
WFINVITEDUSER.EDITOR=?
	-- Fall 1.2 ENDE
or
    -- Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe --
GRUPPE_DIREKT.BENKUERZEL=?
    -- Fall 2 ENDE
or  
    -- Fall Vertretung von Benutzern
(
(
    -- Fall 3 : Eingeladen durch Benutzerstellvertretung 
STELLVERTRETER_BENUTZER.NAME=?
    -- Fall 3 ENDE
or
    -- Fall 4 : Eingeladen durch Gruppenvertretung 
STELLVERTRETER_GRUPPE.BENKUERZEL=?
    -- Fall 4 ENDE
)
    -- Fall 3 oder 4 ENDE
and
    -- Stellvertreterzeitraum für Fall 3 oder 4
(STELLVERTRETER_BENUTZER.BEGINDATE <= GETDATE() and STELLVERTRETER_BENUTZER.ENDDATE >= GETDATE())
    -- Stellvertreterzeitraum für Fall 3 oder 4 ENDE
)

or
    -- Fall 5: Stellvertreter des direkt in der eingeladenen Gruppe enthaltenen Benutzers. (Stellvertreter von Fall 1)
(
      (
      GRUPPE_DIREKT_STELLVERTRETER.NAME=?
      or
      GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?
      )

      and 
        -- Stellvertreterzeitraum für Fall 5
      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= GETDATE() and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= GETDATE())
)
    --Fall 5 ENDE
)
ORDER BY WFINVITEDUSER.TIME_STAMP asc";
                #endregion

                // ODBC binds the ? markers by position, and the query has nine of them. The first
                // is MODUL, which gets nModul. The remaining eight get sKuerzel, so the opening
                // filter reads (MODUL = nModul or EDITOR = sKuerzel). Adding or moving a marker in
                // the query needs the same change in this list.
                DB_Command.Parameters.AddWithValue("", nModul);
                DB_Command.Parameters.AddWithValue("", sKuerzel);
                DB_Command.Parameters.AddWithValue("", sKuerzel);
                DB_Command.Parameters.AddWithValue("", sKuerzel);
                DB_Command.Parameters.AddWithValue("", sKuerzel);
                DB_Command.Parameters.AddWithValue("", sKuerzel);
                DB_Command.Parameters.AddWithValue("", sKuerzel);
                DB_Command.Parameters.AddWithValue("", sKuerzel);
                DB_Command.Parameters.AddWithValue("", sKuerzel);

                // The (int) and (DateTime) casts unbox the column values directly. A DBNull in
                // BETRIEBNR, EmpfaengerArt, KANZLEI, MANDNR, WFMODUL or Erstellt throws
                // InvalidCastException and ends the whole call.
                using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
                {
                    while (DB_Reader.Read())
                    {
                        CWFCompletedInfo CWFCompletedInfo = new CWFCompletedInfo();
                        CWFCompletedInfo.AblageStatus = DB_Reader["WFCOMPLETEDSTATUS"].ToString();
                        CWFCompletedInfo.AN = DB_Reader["AN"].ToString();
                        CWFCompletedInfo.Absender = DB_Reader["USERID"].ToString();
                        CWFCompletedInfo.BetriebNr = (int)DB_Reader["BETRIEBNR"];
                        CWFCompletedInfo.EmpfaengerArt = (int)DB_Reader["EmpfaengerArt"];
                        // Invitations are always reported as Idle ("Wartend"); the job's Status column is
                        // not read here.
                        CWFCompletedInfo.ExecutionState = JobStatus.Idle;
                        CWFCompletedInfo.FolderID = DB_Reader["FOLDERID"].ToString();
                        CWFCompletedInfo.Kanzlei = (int)DB_Reader["KANZLEI"];
                        CWFCompletedInfo.MandNr = (int)DB_Reader["MANDNR"];
                        CWFCompletedInfo.Modul = (int)DB_Reader["WFMODUL"];
                        CWFCompletedInfo.ServerTyp = (WCFServerType)DB_Reader["SERVERTYP"];
                        CWFCompletedInfo.WF_ID = DB_Reader["ID"].ToString();
                        CWFCompletedInfo.WFPOOL_ID = DB_Reader["WF_ID"].ToString();
                        int sourcemodul = 0;
                        // TryParse sets the out value to 0 when it fails, so a null or non-numeric
                        // SOURCEMODUL becomes 0.
                        Int32.TryParse(DB_Reader["SOURCEMODUL"].ToString(), out sourcemodul);
                        CWFCompletedInfo.SOURCEMODUL = sourcemodul;
                        CWFCompletedInfo.Erstellt = (DateTime)DB_Reader["Erstellt"];

                        // NEXTWORKFLOW gives a fallback name made from the file name without path
                        // or extension, for example "C:\wf\Freigabe.xaml" becomes "Freigabe". A
                        // matching WFPOOL row found later replaces it.
                        if (!string.IsNullOrEmpty(DB_Reader["NEXTWORKFLOW"].ToString()))
                        {
                            CWFCompletedInfo.Workflowname = DB_Reader["NEXTWORKFLOW"].ToString();
                            CWFCompletedInfo.Workflowname = System.IO.Path.GetFileNameWithoutExtension(CWFCompletedInfo.Workflowname);
                        }

                        WfsCompletedInfolist.Add(CWFCompletedInfo);
                    }
                }

                // This pass starts only after the job reader has been disposed, because the same
                // command and connection now run further queries.
                foreach (var item in WfsCompletedInfolist)
                {
                    // Fullname bestimmen
                    if (item.EmpfaengerArt == (int)WELTADOREmpfaengerArt.SENDTYPE_BENUTZER)
                    {
                        // For user recipients the display name comes from CombinedUserString. An
                        // empty AN or a lookup error leaves it as "". For any other recipient
                        // kind, AN is shown unchanged.
                        if (!String.IsNullOrEmpty(item.AN))
                        {
                            var userinfo = UAManagement.FENSAREX.User.GetById(item.AN, Connection);
                            if (userinfo.Error == null)
                                item.Fullname = userinfo.CombinedUserString;
                            else
                                item.Fullname = "";
                        }
                        else
                            item.Fullname = "";
                    }
                    else
                        item.Fullname = item.AN;

                    // The WFPOOL name overrides the NEXTWORKFLOW name. Without a matching row, the
                    // fallback name and the default ContainsExternUser stay as they are.
                    if (!string.IsNullOrEmpty(item.WFPOOL_ID))
                    {
                        // Clear is needed here because the command still carries the nine
                        // parameters of the main query, and this statement has only one marker.
                        DB_Command.Parameters.Clear();
                        DB_Command.CommandText = "select NAME,HAS_EXTERNUSER from WFPOOL where SYS_ID = ?";
                        DB_Command.Parameters.AddWithValue("", item.WFPOOL_ID);


                        using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
                        {
                            if (DB_Reader.Read())
                            {
                                item.Workflowname = DB_Reader["NAME"].ToString();
                                // HAS_EXTERNUSER is unboxed as int here, so a DBNull value throws.
                                // The archive and completed-ID methods compare it as text instead.
                                item.ContainsExternUser = (int)DB_Reader["HAS_EXTERNUSER"];
                            }
                        }
                    }
                }
            }

            return WfsCompletedInfolist.ToArray();
        }

        public CWFInfo GetWorkflowInfoFromName(string sWFName)
        {
            CWFInfo customWfInfo = null;
            // A null, empty or whitespace name returns null before any service call is made.
            if (string.IsNullOrWhiteSpace(sWFName))
                return null;

            string addr;
            // A non-blank addr from GetApproveService marks a failure, and the method returns null
            // without using the proxy.
            var ApproveService = GetApproveService(out addr);
            if (!string.IsNullOrWhiteSpace(addr))
            {
                return null;
            }

            try
            {
                // Resolves the name to its latest revision ID first, then loads that revision's
                // info. The service type is copied field by field into the local CWFInfo type.
                string WFRevisionId = ApproveService.GetLastRevisionIdFromName(sWFName);
                ApproveSvc.CWFInfo wfi = ApproveService.GetWorkflowInfoFromID(WFRevisionId);

                customWfInfo = new CWFInfo()
                {
                    Name = wfi.Name,
                    ContainsUnides = wfi.ContainsUnides,
                    ContainsUnicapture = wfi.ContainsUnicapture,
                    ContainsREB = wfi.ContainsREB,
                    WF_ID = wfi.WF_ID,
                    XAMLName = wfi.XAMLName,
                    ContainsExternUser = wfi.ContainsExternUser,
                    ContainsUndefined = wfi.ContainsUndefined,
                    WFTYPE = wfi.WFTYPE
                };

                // Disconnect is reached only when both service calls and the copy succeed.
                Disconnect(ApproveService);
            }
            catch (Exception ex)
            {
                // Any exception becomes null, the same result as a blank name or an unavailable
                // service.
                return null;
            }
            return customWfInfo;
        }

        public ApproveSvc.CWFCompletedInfo[] GetCompletedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            string addr;
            // Passes the IDs to the approval service and returns its array unchanged. The result
            // is null when addr is non-blank or the call throws. The finally block disconnects
            // after the return value has been computed.
            var ApproveService = GetApproveService(out addr);
            if (!string.IsNullOrWhiteSpace(addr))
                return null;
            try
            {
                return ApproveService.GetCompletedWorkflowInfoFromIds(sWFInstanceIds);
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                Disconnect(ApproveService);
            }
        }

        public CWFArchivInstanceInfo[] GetArchivedWorkflowInfoFromIds(string[] sWFInstanceIds)
        {
            // Opens a connection only for this call. The array is fully built before the using
            // block disposes the connection.
            using (OdbcConnection DB_Connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                DB_Connection.Open();
                return GetArchivedWorkflowInfoFromIds(sWFInstanceIds, DB_Connection);

            }
        }


        /// <summary>
        /// Builds one equality test per ID, joined with OR. For three IDs the filter is "
        /// WF_INSTANCEID=? OR WF_INSTANCEID=? OR WF_INSTANCEID=?", with the IDs bound in order. An
        /// empty array returns an empty result without querying. A null entry is bound as "".
        /// </summary>
        public CWFArchivInstanceInfo[] GetArchivedWorkflowInfoFromIds(string[] sWFInstanceIds, OdbcConnection con)
        {
            string Tmpstr = "";
            if (sWFInstanceIds.Length == 0)
                return new CWFArchivInstanceInfo[0];
            else
            {
                Tmpstr = " WF_INSTANCEID=?";
                Tmpstr += string.Concat(sWFInstanceIds.Skip(1).Select(i => " OR WF_INSTANCEID=?"));
            }
            OdbcCommand DB_Command = new OdbcCommand("", con);
            DB_Command = new OdbcCommand("SELECT * FROM SYS_WF_ARC WHERE " + Tmpstr, con);
            foreach (string id in sWFInstanceIds)
                DB_Command.Parameters.AddWithValue("", id ?? "");
            List<CWFArchivInstanceInfo> WfsInfoList = new List<CWFArchivInstanceInfo>();
            CWFArchivInstanceInfo WfInfo = new CWFArchivInstanceInfo();
            using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
            {
                // Unlike the invitation list, ExecutionState here comes from the stored
                // EXECUTIONSTATE column, and the document and begin/end archive IDs are copied as
                // well.
                while (DB_Reader.Read())
                {
                    WfInfo = new CWFArchivInstanceInfo();
                    WfInfo.AblageStatus = DB_Reader["WFCOMPLETEDSTATUS"].ToString();
                    WfInfo.AN = DB_Reader["AN"].ToString();
                    WfInfo.Absender = DB_Reader["ABSENDER"].ToString();
                    WfInfo.BetriebNr = (int)DB_Reader["BETRIEBNR"];
                    WfInfo.EmpfaengerArt = (int)DB_Reader["EmpfaengerArt"];
                    WfInfo.ExecutionState = (JobStatus)DB_Reader["EXECUTIONSTATE"];
                    WfInfo.DOC_ID = DB_Reader["DOC_ID"].ToString();
                    WfInfo.DOC_ARCHIVID = DB_Reader["DOC_ARCHIVID"].ToString();
                    WfInfo.WF_BEGIN_ARCHIVID = DB_Reader["WF_BEGIN_ARCHIVID"].ToString();
                    WfInfo.WF_END_ARCHIVID = DB_Reader["WF_END_ARCHIVID"].ToString();
                    WfInfo.Kanzlei = (int)DB_Reader["KANZLEI"];
                    WfInfo.MandNr = (int)DB_Reader["MANDNR"];
                    WfInfo.Modul = (int)DB_Reader["WFMODUL"];
                    WfInfo.ServerTyp = (WCFServerType)DB_Reader["SERVERTYP"];
                    WfInfo.WF_ID = DB_Reader["WF_INSTANCEID"].ToString();
                    WfInfo.WFPOOL_ID = DB_Reader["WF_ID"].ToString();
                    int sourcemodul = 0;
                    Int32.TryParse(DB_Reader["SOURCEMODUL"].ToString(), out sourcemodul);
                    WfInfo.SOURCEMODUL = sourcemodul;
                    WfInfo.Erstellt = (DateTime)DB_Reader["Erstellt"];
                    WfInfo.Abholer = DB_Reader["ABHOLER"].ToString();
                    DateTime abgeholtAm = new DateTime((int)1900, (int)1, (int)1);
                    // ABGEHOLT_AM is parsed from its text form, so a DBNull value, which gives an
                    // empty string, does not throw the way a direct cast would.
                    DateTime.TryParse(DB_Reader["ABGEHOLT_AM"].ToString(), out abgeholtAm);
                    WfInfo.ABGEHOLT_AM = abgeholtAm;

                    WfsInfoList.Add(WfInfo);
                }
            }


            // Runs after the first reader is closed and reuses its command. Parameters.Clear drops
            // the per-ID parameters before the single SYS_ID marker is bound.
            for (int i = 0; i < WfsInfoList.Count; i++)
            {
                CWFArchivInstanceInfo wfc = WfsInfoList[i];
                if (!string.IsNullOrEmpty(wfc.WFPOOL_ID))
                {
                    DB_Command.Parameters.Clear();
                    DB_Command.CommandText = "select NAME,HAS_EXTERNUSER from WFPOOL where SYS_ID = ?";
                    DB_Command.Parameters.AddWithValue("", wfc.WFPOOL_ID);

                    using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
                    {
                        while (DB_Reader.Read())
                        {
                            wfc.Workflowname = DB_Reader["NAME"].ToString();
                            // HAS_EXTERNUSER is compared as text. "0" gives 0, and any other
                            // value, including an empty string from DBNull, gives 1. If several
                            // rows match, the last one wins.
                            if (DB_Reader["HAS_EXTERNUSER"].ToString() == "0")
                                wfc.ContainsExternUser = 0;
                            else
                                wfc.ContainsExternUser = 1;
                        }
                    }
                }

            }

            return WfsInfoList.ToArray();
        }

        /// <summary>
        /// Loads jobs from SYS_DMS_JOBS by ID, using the same OR-joined filter as the archive
        /// method; for example, two IDs give " ID=? OR ID=?". Each job is then enriched with its
        /// WFPOOL data and its invited users, and finally user-recipient names are resolved on con.
        /// </summary>
        public CWFCompletedInfo[] GetCompletedWorkflowInfoFromIds(string[] sWFInstanceIds, OdbcConnection con)
        {
            string sFilterIds = "";
            if (sWFInstanceIds.Length == 0)
                return new CWFCompletedInfo[0];
            else
            {
                sFilterIds = " ID=?";
                sFilterIds += string.Concat(sWFInstanceIds.Skip(1).Select(i => " OR ID=?"));
            }
            OdbcCommand DB_Command = new OdbcCommand("SELECT * FROM SYS_DMS_JOBS  WHERE " + sFilterIds, con);
            foreach (string id in sWFInstanceIds)
                DB_Command.Parameters.AddWithValue("", id ?? "");
            List<CWFCompletedInfo> WfsCompletedInfolist = new List<CWFCompletedInfo>();
            CWFCompletedInfo WFCompletedInfo = new CWFCompletedInfo();
            // An exception from here on reaches the caller, so a failed read does not pass as a
            // short or empty list.
            try
            {
                using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
                {
                    while (DB_Reader.Read())
                    {
                        WFCompletedInfo = new CWFCompletedInfo();
                        WFCompletedInfo.WF_ID = DB_Reader["ID"].ToString();
                        WFCompletedInfo.WFPOOL_ID = DB_Reader["WF_ID"].ToString();
                        if (!string.IsNullOrEmpty(DB_Reader["NEXTWORKFLOW"].ToString()))
                        {
                            WFCompletedInfo.Workflowname = DB_Reader["NEXTWORKFLOW"].ToString();
                            WFCompletedInfo.Workflowname = System.IO.Path.GetFileNameWithoutExtension(WFCompletedInfo.Workflowname);
                        }
                        WFCompletedInfo.AN = DB_Reader["AN"].ToString();
                        WFCompletedInfo.EmpfaengerArt = (int)DB_Reader["EmpfaengerArt"];
                        WFCompletedInfo.FolderID = DB_Reader["FOLDERID"].ToString();
                        WFCompletedInfo.MandNr = (int)DB_Reader["MANDNR"];
                        WFCompletedInfo.Kanzlei = (int)DB_Reader["KANZLEI"];
                        WFCompletedInfo.BetriebNr = (int)DB_Reader["BETRIEBNR"];
                        WFCompletedInfo.Modul = (int)DB_Reader["WFMODUL"];
                        WFCompletedInfo.Absender = DB_Reader["USERID"].ToString();
                        WFCompletedInfo.ServerTyp = (WCFServerType)DB_Reader["SERVERTYP"];
                        WFCompletedInfo.AblageStatus = DB_Reader["WFCOMPLETEDSTATUS"].ToString();
                        WFCompletedInfo.Erstellt = (DateTime)DB_Reader["Erstellt"];
                        // Status is unboxed as int and then converted to JobStatus, so the stored
                        // state is kept rather than replaced by a fixed value.
                        WFCompletedInfo.ExecutionState = (JobStatus)(int)DB_Reader["Status"];

                        WfsCompletedInfolist.Add(WFCompletedInfo);
                    }
                }

                for (int i = 0; i < WfsCompletedInfolist.Count; i++)
                {
                    CWFCompletedInfo wfc = WfsCompletedInfolist[i];
                    // Both the WFPOOL lookup and the loading of invited users run only for jobs
                    // with a non-empty WFPOOL_ID. Jobs without one never have InvitedUsers
                    // assigned by this method.
                    if (!string.IsNullOrEmpty(wfc.WFPOOL_ID))
                    {
                        DB_Command.Parameters.Clear();
                        DB_Command.CommandText = "select NAME, HAS_EXTERNUSER from WFPOOL where SYS_ID = ?";
                        DB_Command.Parameters.AddWithValue("", wfc.WFPOOL_ID);

                        using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
                        {
                            while (DB_Reader.Read())
                            {
                                wfc.Workflowname = DB_Reader["NAME"].ToString();
                                if (DB_Reader["HAS_EXTERNUSER"].ToString() == "0")
                                    wfc.ContainsExternUser = 0;
                                else
                                    wfc.ContainsExternUser = 1;
                            }
                        }


                        DB_Command.Parameters.Clear();
                        // Reuses the same command for the invitations of this job instance, keyed
                        // by its ID from SYS_DMS_JOBS.
                        DB_Command.CommandText = "SELECT * from  WFINVITEDUSER where WF_INSTANCEID = ?";
                        DB_Command.Parameters.AddWithValue("", wfc.WF_ID);


                        wfc.InvitedUsers = new CWFInvitedUser[0];
                        List<CWFInvitedUser> Users = new List<CWFInvitedUser>();

                        // A second connection serves the user lookups, so they do not run on con
                        // while DB_Reader is still reading from it.
                        using (OdbcConnection nameConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                        {
                            nameConn.Open();

                            using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
                            {

                                while (DB_Reader.Read())
                                {
                                    CWFInvitedUser user = new CWFInvitedUser();
                                    user.User = DB_Reader["KUERZEL"].ToString();

                                    // A "G:" prefix marks a group invitation, and the group name
                                    // with the prefix removed becomes the display name ("G:Team"
                                    // gives "Team"). For a user, a failed lookup falls back to the
                                    // short code itself, not to "".
                                    if (user.User.StartsWith("G:"))
                                        user.Fullname = user.User.Replace("G:", "");
                                    else
                                    {
                                        var userinfo = UAManagement.FENSAREX.User.GetById(user.User, nameConn);
                                        if (userinfo.Error == null)
                                            user.Fullname = userinfo.CombinedUserString;
                                        else
                                            user.Fullname = user.User;
                                    }

                                    // TIME_STAMP is unboxed directly, so an invitation row without
                                    // a timestamp throws and ends the call.
                                    user.Invite_Date = (DateTime)DB_Reader["TIME_STAMP"];

                                    Users.Add(user);
                                }
                            }
                        }
                        wfc.InvitedUsers = Users.ToArray();
                    }

                }
            }
            catch
            {
                throw;
            }

            // Runs after every reader on con is closed. Only user recipients get a Fullname here;
            // other recipient kinds keep whatever the object holds by default.
            foreach (CWFCompletedInfo job in WfsCompletedInfolist)
            {
                if (job.EmpfaengerArt == (int)WELTADOREmpfaengerArt.SENDTYPE_BENUTZER)
                {
                    if (!String.IsNullOrEmpty(job.AN))
                    {
                        var userinfo = UAManagement.FENSAREX.User.GetById(job.AN, con);
                        if (userinfo.Error == null)
                            job.Fullname = userinfo.CombinedUserString;
                        else
                            job.Fullname = "";
                    }
                    else
                        job.Fullname = "";
                }
            }

            return WfsCompletedInfolist.ToArray();
        }




        private CWFCompletedInfo[] GetSendedWorkflows(string sAbsender, OdbcConnection con)
        {
            // Lists the jobs whose UserId is sAbsender and whose SERVERTYP is 4. They are then
            // enriched with recipient names and WFPOOL data on the same connection.
            List<CWFCompletedInfo> WfsCompletedInfolist = new List<CWFCompletedInfo>();

            OdbcCommand DB_Command = new OdbcCommand("", con);

            DB_Command.CommandText = "select * from SYS_DMS_JOBS where UserId=? and SERVERTYP=4"; //Alle hinzu sind nur SERVERTYP=4
            DB_Command.Parameters.AddWithValue("", sAbsender);

            using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
            {
                while (DB_Reader.Read())
                {
                    CWFCompletedInfo WFCompletedInfo = new CWFCompletedInfo();
                    WFCompletedInfo.AN = DB_Reader["An"].ToString();
                    WFCompletedInfo.Absender = DB_Reader["UserId"].ToString();
                    WFCompletedInfo.BetriebNr = (int)DB_Reader["BetriebNr"];
                    WFCompletedInfo.EmpfaengerArt = (int)DB_Reader["EmpfaengerArt"];
                    // Sent jobs are always reported as Sended, whatever their Status column
                    // holds.
                    WFCompletedInfo.ExecutionState = JobStatus.Sended;
                    WFCompletedInfo.FolderID = DB_Reader["FolderID"].ToString();
                    WFCompletedInfo.Kanzlei = (int)DB_Reader["Kanzlei"];
                    WFCompletedInfo.MandNr = (int)DB_Reader["MandNr"];
                    WFCompletedInfo.Modul = (int)DB_Reader["WfModul"];
                    // SERVERTYP is unboxed as int first and then converted to the enum.
                    WFCompletedInfo.ServerTyp = (WCFServerType)(int)DB_Reader["SERVERTYP"];
                    WFCompletedInfo.WF_ID = DB_Reader["ID"].ToString();
                    WFCompletedInfo.WFPOOL_ID = DB_Reader["WF_ID"].ToString();
                    int sourcemodul = 0;
                    Int32.TryParse(DB_Reader["SOURCEMODUL"].ToString(), out sourcemodul);
                    WFCompletedInfo.SOURCEMODUL = sourcemodul;

                    DateTime Erstellt = new DateTime((int)1900, (int)1, (int)1);
                    // Erstellt is parsed from text here, while the other list methods unbox it
                    // directly, so a null value does not throw in this method.
                    DateTime.TryParse(DB_Reader["Erstellt"].ToString(), out Erstellt);
                    WFCompletedInfo.Erstellt = Erstellt;


                    if (!string.IsNullOrEmpty(DB_Reader["NEXTWORKFLOW"].ToString()))
                    {
                        WFCompletedInfo.Workflowname = DB_Reader["NEXTWORKFLOW"].ToString();
                        WFCompletedInfo.Workflowname = System.IO.Path.GetFileNameWithoutExtension(WFCompletedInfo.Workflowname);
                    }
                    WfsCompletedInfolist.Add(WFCompletedInfo);
                }
            }

            foreach (var item in WfsCompletedInfolist)
            {
                // Fullname bestimmen
                if (item.EmpfaengerArt == (int)WELTADOREmpfaengerArt.SENDTYPE_BENUTZER)
                {
                    if (!String.IsNullOrEmpty(item.AN))
                    {
                        var userinfo = UAManagement.FENSAREX.User.GetById(item.AN, con);
                        if (userinfo.Error == null)
                            item.Fullname = userinfo.CombinedUserString;
                        else
                            item.Fullname = "";
                    }
                    else
                        item.Fullname = "";
                }
                else
                    item.Fullname = item.AN;

                if (!string.IsNullOrEmpty(item.WFPOOL_ID))
                {
                    // A fresh command is built for each item, so no parameters are left over from
                    // the job query.
                    DB_Command = new OdbcCommand("", con);
                    DB_Command.CommandText = "select NAME,HAS_EXTERNUSER from WFPOOL where SYS_ID = ?";
                    DB_Command.Parameters.AddWithValue("", item.WFPOOL_ID);


                    using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
                    {
                        if (DB_Reader.Read())
                        {
                            item.Workflowname = DB_Reader["NAME"].ToString();
                            item.ContainsExternUser = (int)DB_Reader["HAS_EXTERNUSER"];
                        }
                    }
                }
            }

            return WfsCompletedInfolist.ToArray();
        }

        /// <summary>
        /// Liste der WF's mit Infos für Stellvertreterfunktion
        /// </summary>
        /// <param name="UserKuerzel">Kürzel des Benutzers, für den die Stellvertreter geprüft werden</param>
        /// <param name="ablageTypen">AblageTyp Unides (FIBU)=0, Unicapture=1, Rechnungseingangsbuch (REB)=2</param>
        /// <returns></returns>
        public CWFCompletedInfo[] GetWorkflowsWithStellvertreter(string UserKuerzel, AblageTyp[] ablageTypen, FIBU fibu)
        {
            // Opens a connection for this call only and passes it on. The returned array is
            // complete before the connection is disposed.
            using (OdbcConnection DB_Connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                DB_Connection.Open();
                return GetWorkflowsWithStellvertreter(UserKuerzel, ablageTypen, fibu, DB_Connection);

            }

        }

        public CWFCompletedInfo[] GetWorkflowsWithStellvertreter(string UserKuerzel, AblageTyp[] ablageTypen, FIBU fibu, OdbcConnection con)
        {
            // DS initialisieren
            String ConnectionString = _sysContext.Data.DBContext.ConnStrUD;
            // The jobs are read through the typed table adapter on its own connection. con is used
            // only for the later user and WFPOOL lookups.
            DsJobs dsJobs = new DsJobs();

            var ta_jobs = new UAServiceDS.DsJobsTableAdapters.SYS_DMS_JOBSTableAdapter();
            ta_jobs.Connection = new OdbcConnection(ConnectionString);

            DsJobs dsJobsTemp = new DsJobs();
            DataView dview = null;

            // The deputy periods are checked against the database server's time. dbTime.Value
            // throws InvalidOperationException if GetDBTime returns null.
            DateTime? dbTime = UAManagement.Helpers.CDbFunctions.GetDBTime(_sysContext.Data.DBContext.DbType, ta_jobs.Connection);
            #region Fülle das AblageTypkorrespondierende DataTable in das Dataview
            // Every entry in ablageTypen must be Unides, Unicapture or Rechnungseingangsbuch. Any other value leaves
            // dview as it was after the previous pass, or null on the first pass. The adapter
            // arguments are positional, and the literal 4 is the SERVERTYP passed to the query.
            // The row filter keeps only SERVERTYP 4 rows before they are merged into dsJobsTemp.
            foreach (AblageTyp item in ablageTypen)
            {
                switch (item)
                {
                    case AblageTyp.Unides:
                        ta_jobs.FillByStellvertreterResultModulUD(dsJobs.SYS_DMS_JOBS, (int)fibu, UserKuerzel, UserKuerzel, 4, UserKuerzel, UserKuerzel, UserKuerzel, UserKuerzel, dbTime.Value, dbTime.Value, UserKuerzel, UserKuerzel, dbTime.Value, dbTime.Value);
                        dview = new DataView(dsJobs.SYS_DMS_JOBS);
                        dview.RowFilter = "SERVERTYP=4";
                        break;
                    case AblageTyp.Unicapture:
                        ta_jobs.FillByStellvertreterModulUC(dsJobs.SYS_DMS_JOBS, 4, UserKuerzel, UserKuerzel, UserKuerzel, UserKuerzel, dbTime.Value, dbTime.Value, UserKuerzel, UserKuerzel, dbTime.Value, dbTime.Value);
                        dview = new DataView(dsJobs.SYS_DMS_JOBS);
                        dview.RowFilter = "SERVERTYP=4";
                        break;
                    case AblageTyp.Rechnungseingangsbuch:
                        ta_jobs.FillByStellvertreterModulREB(dsJobs.SYS_DMS_JOBS, (int)fibu, UserKuerzel, UserKuerzel, 4, UserKuerzel, UserKuerzel, UserKuerzel, UserKuerzel, dbTime.Value, dbTime.Value, UserKuerzel, UserKuerzel, dbTime.Value, dbTime.Value);
                        dview = new DataView(dsJobs.SYS_DMS_JOBS);
                        dview.RowFilter = "SERVERTYP=4";
                        break;
                }
                // Each pass copies the rows that pass the filter into dsJobsTemp. If ablageTypen
                // is empty, nothing is merged and the result is an empty array. Merge combines
                // rows from several passes into one only when the table defines a primary key.
                dsJobsTemp.Merge(dview.ToTable());
            }
            #endregion

            #region Brauchbare Daten extrahieren aus dem DataTable
            List<CWFCompletedInfo> WfsCompletedInfolist = new List<CWFCompletedInfo>();

            // These are typed row properties. On the standard typed-dataset pattern, reading a
            // column that holds DBNull throws StrongTypingException, so each mapped column must be
            // filled.
            foreach (DsJobs.SYS_DMS_JOBSRow row in dsJobsTemp.SYS_DMS_JOBS.Rows)
            {
                CWFCompletedInfo WFCompletedInfo = new CWFCompletedInfo();
                WFCompletedInfo.AN = row.An.ToString();
                WFCompletedInfo.Absender = row.UserId.ToString();
                WFCompletedInfo.BetriebNr = row.BetriebNr;
                WFCompletedInfo.EmpfaengerArt = row.EmpfaengerArt;
                // Every job found this way is marked STELLVERTRETER, whatever state is stored in
                // the row.
                WFCompletedInfo.ExecutionState = JobStatus.STELLVERTRETER;
                WFCompletedInfo.FolderID = row.FolderID.ToString();
                WFCompletedInfo.Kanzlei = row.Kanzlei;
                WFCompletedInfo.MandNr = row.MandNr;
                WFCompletedInfo.Modul = row.WfModul;
                WFCompletedInfo.ServerTyp = (WCFServerType)row.SERVERTYP;
                WFCompletedInfo.WF_ID = row.ID;
                WFCompletedInfo.WFPOOL_ID = row.WF_ID.ToString();
                int sourcemodul = 0;
                Int32.TryParse(row.SOURCEMODUL.ToString(), out sourcemodul);
                WFCompletedInfo.SOURCEMODUL = sourcemodul;
                WFCompletedInfo.Erstellt = row.Erstellt;
                 
                if (!string.IsNullOrEmpty(row.NEXTWORKFLOW.ToString()))
                {
                    WFCompletedInfo.Workflowname = row.NEXTWORKFLOW.ToString();
                    WFCompletedInfo.Workflowname = System.IO.Path.GetFileNameWithoutExtension(WFCompletedInfo.Workflowname);
                }
                WfsCompletedInfolist.Add(WFCompletedInfo);
            }
            #endregion

            #region Anhand der Infos Name, Workflowname und Externer User bestimmen
            // Resolves the recipient name and the WFPOOL name and flag, using the same rules as
            // the invitation and sent lists. A fresh command per item avoids leftover parameters.
            foreach (var item in WfsCompletedInfolist)
            {
                if (item.EmpfaengerArt == (int)WELTADOREmpfaengerArt.SENDTYPE_BENUTZER)
                {
                    if (!String.IsNullOrEmpty(item.AN))
                    {
                        var userinfo = UAManagement.FENSAREX.User.GetById(item.AN, con);
                        if (userinfo.Error == null)
                            item.Fullname = userinfo.CombinedUserString;
                        else
                            item.Fullname = "";
                    }
                    else
                        item.Fullname = "";
                }
                else
                    item.Fullname = item.AN;

                if (!string.IsNullOrEmpty(item.WFPOOL_ID))
                {
                    OdbcCommand DB_Command = new OdbcCommand("", con);
                    DB_Command.CommandText = "select NAME,HAS_EXTERNUSER from WFPOOL where SYS_ID = ?";
                    DB_Command.Parameters.AddWithValue("", item.WFPOOL_ID);


                    using (OdbcDataReader DB_Reader = DB_Command.ExecuteReader())
                    {
                        if (DB_Reader.Read())
                        {
                            item.Workflowname = DB_Reader["NAME"].ToString();
                            item.ContainsExternUser = (int)DB_Reader["HAS_EXTERNUSER"];
                        }
                    }
                }
            }
            #endregion
            return WfsCompletedInfolist.ToArray();
        }

        public bool CheckWorkflowService()
        {

            // Returns true only if at least one WCFApproveServer is registered, a proxy comes back
            // with a blank addr, and IsAlive does not throw.
            ApproveSvc.IApproveService ApproveService = null;
            try
            {
                // The registration check uses a connection of its own, opened and closed only for
                // this lookup.
                using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    var asi = UAManagement.Server.Server.GetAllByType(WCFServerType.WCFApproveServer, conn);
                    // With no registered approval server, the method returns false without asking
                    // for a proxy.
                    if (asi.Length == 0)
                        return false;
                }
                string addr;
                ApproveService = GetApproveService(out addr);
                if (!string.IsNullOrWhiteSpace(addr))
                    return false;
            }
            catch (Exception ex)
            {
            }

            // Exceptions from the first block are swallowed, so a failed setup ends up here with a
            // null proxy and the method returns false.
            try
            {
                if (ApproveService != null)
                    ApproveService.IsAlive();
                if (ApproveService == null)
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                // The proxy is disconnected after the liveness check, whether that check succeeds
                // or throws.
                if (ApproveService != null)
                {
                    Disconnect(ApproveService);
                }
            }
            return true;
        }

        public Version GetServerVersion()
        {
            string strver = string.Empty;
            ApproveSvc.IApproveService ApproveService = null;
            try
            {
                string addr;
                ApproveService = GetApproveService(out addr);
                if (!string.IsNullOrWhiteSpace(addr))
                    return null;
            }
            catch (Exception ex)
            {
            }
            try
            {
                // Any exception from this call, including one caused by a proxy that was never
                // created, returns null.
                strver = ApproveService.GetVersion();
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                Disconnect(ApproveService);
            }

            // The Version constructor runs outside both try blocks, so a version string it cannot
            // parse throws to the caller.
            return new Version(strver);
        }

        public static bool CheckWorkflowService(ServerInfo si)
        {

            // Checks one given server directly, with no lookup of registered servers in the
            // database.
            ApproveSvc.IApproveService ApproveService = null;
            try
            {
                string addr;
                ApproveService = GetApproveService(si, out addr);

                // A null proxy returns false before addr is tested. A non-blank addr also returns
                // false, and the finally block below never runs in either case.
                if (ApproveService == null)
                    return false;

                if (!string.IsNullOrWhiteSpace(addr))
                    return false;
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Any exception from IsAlive returns false, and the finally block still
                // disconnects the proxy.
                ApproveService.IsAlive();
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                Disconnect(ApproveService);
            }
            return true;
        }
    }
}
