/*
 * Finds workflow instances that a user may act on and manages postponing (postback) of those
 * instances. Both queries build a visibility condition with the same cases: the user was invited
 * directly, is the editor, belongs to the invited group, or is an active deputy of an invited
 * user, group or group member. Because ODBC uses positional "?" markers, each method adds its
 * parameters in exactly the order the markers appear in the SQL text. PostBackWorkflow writes the
 * postback columns through DBJobStore, unlocks the invitation and records a history entry.
 * GetInvitedPostBackJobsWithFilter lists the postponed invitations and fills in names, client data
 * and Info1 on the same open connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;


using UAManagement.Helpers;
using UAManagement;
using Dralalio;

namespace ApproveService
{
    public partial class ApproveService
    {
        /// <summary>
        /// Returns the ID of each invited instance the user may see whose creation date lies
        /// between sValidFrom and sValidTo, optionally limited by a full-text match on VOLLTEXT.
        /// The date and full-text condition is inserted at {0}, which comes before "MODUL = ?", so
        /// its parameters are added before the module and user parameters. The dates are bound as
        /// the strings passed in.
        /// </summary>
        private FulltextSearchResult[] GetInvitedWorkflowsIdsByFulltext(string sKuerzel, int nModul, string sSearchText, string sValidFrom, string sValidTo)
        {
           
            var retarray = new List<FulltextSearchResult>();
            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                using (var dbCmd = new OdbcCommand(""))
                {
                    dbCmd.Connection = conn;
                    string FulltextWhere = "";
                    // A blank or whitespace search text only filters by date and binds two
                    // parameters. Otherwise CONTAINS comes first, so the search text is bound
                    // before the two dates, giving three parameters.
                    if (string.IsNullOrWhiteSpace(sSearchText))
                    {
                        FulltextWhere = " (SYS_DMS_JOBS.Erstellt >= ? and SYS_DMS_JOBS.Erstellt <= ?)  ";
                        dbCmd.Parameters.AddWithValue("", sValidFrom);
                        dbCmd.Parameters.AddWithValue("", sValidTo);
                    }
                    else
                    {

                        FulltextWhere = " CONTAINS(VOLLTEXT,?) and   (SYS_DMS_JOBS.Erstellt >= ? and SYS_DMS_JOBS.Erstellt <= ?)   "; 
                        dbCmd.Parameters.AddWithValue("",  sSearchText);
                        dbCmd.Parameters.AddWithValue("", sValidFrom);
                        dbCmd.Parameters.AddWithValue("", sValidTo);
                    }
                    // {1} is replaced with the current-time expression for the configured database
                    // type, as SQL text and not as a parameter, so deputy periods are checked
                    // against the database clock. The group case strips the "G:" prefix from
                    // WFINVITEDUSER.KUERZEL to match GRPBEN.GRPNAME. Cases 3 to 5 only count while
                    // BEGINDATE <= now <= ENDDATE.
                    dbCmd.CommandText = String.Format(@"SELECT distinct SYS_DMS_JOBS.ID,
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

/*--left join GRPBEN as GRUPPE_VERTRETENDER*/
/*--on (GRUPPE_VERTRETENDER.BENKUERZEL=STELLVERTRETER_BENUTZER.KUERZEL)*/

left join GRPBEN as STELLVERTRETER_GRUPPE
on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)

left join GRPBEN as GRUPPE_DIREKT
on (GRUPPE_DIREKT.GRPNAME=REPLACE(WFINVITEDUSER.KUERZEL, 'G:', '')) 

left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER
ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)

left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE
on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)


where 

  {0} and (MODUL = ? or EDITOR =?)
and
(
      /* Fall 1 : Benutzer direkt eingeladen */
WFINVITEDUSER.KUERZEL=?
    /* Fall 1 ENDE */
or 
	/* Fall 1.2 Ausgecheckt durch vertretenden Benutzer */
WFINVITEDUSER.EDITOR=?
	/* Fall 1.2 ENDE */
or
    /* Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe */
GRUPPE_DIREKT.BENKUERZEL=?
    /* Fall 2 ENDE */
or  
    /* Fall Vertretung von Benutzern */
(
(
    /* Fall 3 : Eingeladen durch Benutzerstellvertretung  */
STELLVERTRETER_BENUTZER.NAME=?
    /* Fall 3 ENDE */
or
    /* Fall 4 : Eingeladen durch Gruppenvertretung */
STELLVERTRETER_GRUPPE.BENKUERZEL=?
    /* Fall 4 ENDE */
)
    /* Fall 3 oder 4 ENDE*/
and
    /* Stellvertreterzeitraum für Fall 3 oder 4*/
(STELLVERTRETER_BENUTZER.BEGINDATE <= {1} and STELLVERTRETER_BENUTZER.ENDDATE >= {1})
    /* Stellvertreterzeitraum für Fall 3 oder 4 ENDE*/
)

or
    /* Fall 5: Stellvertreter des direkt in der eingeladenen Gruppe enthaltenen Benutzers. (Stellvertreter von Fall 1)*/
(
      (
      GRUPPE_DIREKT_STELLVERTRETER.NAME=?
      or
      GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?
      )

      and 
        /* Stellvertreterzeitraum für Fall 5*/
      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= {1} and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= {1})
)
    /*Fall 5 ENDE*/
)
ORDER BY WFINVITEDUSER.TIME_STAMP asc", FulltextWhere, CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType));


                    // One module value followed by eight copies of sKuerzel: EDITOR in the module
                    // clause, then KUERZEL, EDITOR, group member, user deputy, deputy group,
                    // group-member deputy and that deputy's group. Adding or removing a "?" in the
                    // SQL means changing this list at the same position.
                    dbCmd.Parameters.AddWithValue("", nModul);
                    dbCmd.Parameters.AddWithValue("", sKuerzel);
                    dbCmd.Parameters.AddWithValue("", sKuerzel);
                    dbCmd.Parameters.AddWithValue("", sKuerzel);
                    dbCmd.Parameters.AddWithValue("", sKuerzel);
                    dbCmd.Parameters.AddWithValue("", sKuerzel);
                    dbCmd.Parameters.AddWithValue("", sKuerzel);
                    dbCmd.Parameters.AddWithValue("", sKuerzel);
                    dbCmd.Parameters.AddWithValue("", sKuerzel);

                    using (var dbReader = dbCmd.ExecuteReader())
                    {
                        while (dbReader.Read())
                        {
                            // Only the ID column is read, and every result gets the fixed status
                            // 8192. The other selected columns are not used here.
                            retarray.Add(new FulltextSearchResult() { InstanceId = dbReader["ID"].ToString(), Status = 8192 });
                        }
                    }
                    // Returning inside the using blocks disposes the reader, the command and the
                    // connection.
                    return retarray.ToArray();
                }
            }
        }

        #region Publics

        /// <summary>
        /// Zurückstellen eines Workflows  
        /// </summary>
        /// <param name="sWFInstanceId">WorkflowInstanza-ID</param>
        /// <param name="sKuerzel">Kürzel des zurückstellenden Benutzers</param>
        /// <param name="postbackType">Postbacktypen</param>
        /// <param name="dt">Zeitpunkt auf den der Postback des Workflows festgelegt wird</param>
        /// <param name="sReason">Anmerkung zur Zurückstellung</param>
        /// <param name="sTriggerKey">optionaler Schlüssel</param>
        public StringResult PostBackWorkflow(string sWFInstanceId, string sKuerzel, WaWiPostBackType postbackType, DateTime dt, string sReason, string sTriggerKey)
        {
            // Logs the calling method together with the instance ID.
            PrintInfo(new StackTrace(), "InstanzId : " + sWFInstanceId);

            // On success the result carries the instance ID and no error. The unlock below does
            // not change it.
            var retval = new StringResult(sWFInstanceId, null);

            using (var odbccon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                odbccon.Open();
                var store = new common_cs.WFJobManagment.DBJobStore(_sysContext);

                // Keys are SYS_DMS_JOBS column names passed to UpdateJob. "POSTBACK_TIGGERKEY" is
                // spelled as in the column list that GetInvitedPostBackJobsWithFilter selects.
                // ISPOSTBACKWF = 1 marks the job as postponed, and the enum is stored as its
                // integer value.
                var d = new Dictionary<string, object>();
                d.Add("POSTBACK_TIMESTAMP", dt);
                d.Add("POSTBACKTYPE", (int)postbackType);
                d.Add("POSTBACK_REASON", sReason);
                d.Add("POSTBACK_TIGGERKEY", sTriggerKey);
                d.Add("ISPOSTBACKWF", 1);

                // If the update fails, the method returns an empty ID with an error text. Nothing
                // is unlocked and no history entry is written.
                if (store.UpdateJob(sWFInstanceId, d) != common_cs.WFJobManagment.JobStoreResult.OK)
                    return new StringResult(string.Empty, "Fehler beim Aktualisieren der Zurückstellungsdaten.");

                // Resolves a display name for the history text. If the lookup reports an error,
                // the plain user code is used instead.
                UAManagement.FENSAREX.UserInfo _userinfo = UAManagement.FENSAREX.User.GetById(sKuerzel, odbccon);

                string bn = sKuerzel;

                if (_userinfo.Error == null)
                    bn = _userinfo.CombinedUserString;

                // If no invitation is found for the instance, the unlock step is skipped, but the
                // history entry is still written.
                var retjob = GetInvitedJobsInfoFromId(sWFInstanceId);
                if (retjob != null)
                {
                    // Passes false as the lock state for the invitation, acting as sKuerzel. A
                    // failure is only written to the Approve log and does not change the returned
                    // result.
                    LockedResult lr = SetLockedState(retjob.WF_INSTANCEID, retjob.Kuerzel, retjob.Header, sKuerzel, false);
                    if (lr.LockState != LockedResult.LockStates.OK)
                        UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.Approve).WriteLogEntry(UAManagement.Logging.LogEntryType.ExceptionCatch, string.Format("InstanzId : {0}\n\nFehler beim Entsperren der Workflowinstanz. \n\nDetails : {1} - {2}", sWFInstanceId, lr.LockState.ToString(), (lr.Error == null ? "Fehler undefiniert" : lr.Error.ErrorMsg)));
                }

                // The history entry uses the display name resolved above and the given reason, and
                // is written on the same connection.
                Types.CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceId, string.Format("Der Workflow wurde von {0} zurückgestellt.\nAnmerkung: {1}", bn, sReason), sKuerzel, WFHistoryEntryType.WorkflowInfo, odbccon);
            }

            return retval;
        }

        /// <summary>
        /// Lists invitations the user may see that have a POSTBACKTYPE, earliest postback first.
        /// UnfilteredCount counts each distinct instance read, whether or not it passed sFilter. If
        /// the connection cannot be opened, the method returns an empty array with a count of 0.
        /// Any later exception returns the jobs collected so far.
        /// </summary>
        private CJobInfo[] GetInvitedPostBackJobsWithFilter(string sKuerzel, int nModul, string sFilter, out int UnfilteredCount)
        {
            UnfilteredCount = 0;
            PrintInfo(new StackTrace(), "Kuerzel: " + sKuerzel, "Modul: " + nModul.ToString());

            List<CJobInfo> CJobList = new List<CJobInfo>();

            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();
            }
            catch (Exception)
            {
                return CJobList.ToArray();
            }
            OdbcCommand dbCmd = new OdbcCommand("", conn);

            // Uses the same visibility cases as the full-text query, without a date or text
            // clause, and additionally requires SYS_DMS_JOBS.POSTBACKTYPE IS NOT NULL. The
            // current-time expression is concatenated directly into the deputy period checks.
            dbCmd.CommandText = @"SELECT distinct WFINVITEDUSER.WF_INSTANCEID, WFINVITEDUSER.KUERZEL, WFINVITEDUSER.WF_ID, WFINVITEDUSER.TIME_STAMP, WFINVITEDUSER.MODUL, 
       WFPOOL.NAME, WFINVITEDUSER.VON, WFINVITEDUSER.DOCID,WFINVITEDUSER.HEADER , WFINVITEDUSER.LOCKED, WFINVITEDUSER.EDITOR, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.SOURCEMODUL,
SYS_DMS_JOBS.POSTBACK_TIMESTAMP, SYS_DMS_JOBS.POSTBACKTYPE, SYS_DMS_JOBS.POSTBACK_REASON, SYS_DMS_JOBS.POSTBACK_TRIGGERTYPE,
SYS_DMS_JOBS.POSTBACK_TIGGERKEY, SYS_DMS_JOBS.MandNr, SYS_DMS_JOBS.kanzlei, SYS_DMS_JOBS.BetriebNr, SYS_DMS_JOBS.ISPOSTBACKWF
       
      
FROM WFINVITEDUSER

LEFT JOIN SYS_DMS_JOBS ON SYS_DMS_JOBS.ID = WFINVITEDUSER.WF_INSTANCEID

LEFT JOIN WFPOOL
ON WFINVITEDUSER.WF_ID = WFPOOL.SYS_ID

left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER
ON (STELLVERTRETER_BENUTZER.KUERZEL = WFINVITEDUSER.KUERZEL )

/*left join GRPBEN as GRUPPE_VERTRETENDER*/
/*on (GRUPPE_VERTRETENDER.BENKUERZEL=STELLVERTRETER_BENUTZER.KUERZEL)*/

left join GRPBEN as STELLVERTRETER_GRUPPE
on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)

left join GRPBEN as GRUPPE_DIREKT
on (GRUPPE_DIREKT.GRPNAME=REPLACE(WFINVITEDUSER.KUERZEL, 'G:', '')) 

left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER
ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)

left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE
on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)


where 

(MODUL = ? or EDITOR =?) and SYS_DMS_JOBS.POSTBACKTYPE IS NOT NULL
and
(
      /* Fall 1 : Benutzer direkt eingeladen */
WFINVITEDUSER.KUERZEL=?
    /* Fall 1 ENDE */
or 
	/* Fall 1.2 Ausgecheckt durch vertretenden Benutzer  */
WFINVITEDUSER.EDITOR=?
	/* Fall 1.2 ENDE */
or
	/* Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe */
GRUPPE_DIREKT.BENKUERZEL=?
	/* Fall 2 ENDE */
or  
    /* Fall Vertretung von Benutzern */
(
(
	/* Fall 3 : Eingeladen durch Benutzerstellvertretung  */
STELLVERTRETER_BENUTZER.NAME=?
	/* Fall 3 ENDE */
or
	/* Fall 4 : Eingeladen durch Gruppenvertretung  */
STELLVERTRETER_GRUPPE.BENKUERZEL=?
	/* Fall 4 ENDE */
)
	/* Fall 3 oder 4 ENDE */
and
	/* Stellvertreterzeitraum für Fall 3 oder 4 */
(STELLVERTRETER_BENUTZER.BEGINDATE <= "+ CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType) + @" and STELLVERTRETER_BENUTZER.ENDDATE >= "+ CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType) + @")
	/* Stellvertreterzeitraum für Fall 3 oder 4 ENDE */
)

or
    /* Fall 5: Stellvertreter des direkt in der eingeladenen Gruppe enthaltenen Benutzers. (Stellvertreter von Fall 1) */
(
      (
      GRUPPE_DIREKT_STELLVERTRETER.NAME=?
      or
      GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?
      )

      and 
        /* Stellvertreterzeitraum für Fall 5 */
      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= "+ CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType) + @" and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= "+ CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType) + @")
)
    /*Fall 5 ENDE */
)
ORDER BY SYS_DMS_JOBS.POSTBACK_TIMESTAMP asc";


            // Same positional order as the full-text query: the module, then sKuerzel eight times
            // for the eight user "?" markers.
            dbCmd.Parameters.AddWithValue("", nModul);
            dbCmd.Parameters.AddWithValue("", sKuerzel);
            dbCmd.Parameters.AddWithValue("", sKuerzel);
            dbCmd.Parameters.AddWithValue("", sKuerzel);
            dbCmd.Parameters.AddWithValue("", sKuerzel);
            dbCmd.Parameters.AddWithValue("", sKuerzel);
            dbCmd.Parameters.AddWithValue("", sKuerzel);
            dbCmd.Parameters.AddWithValue("", sKuerzel);
            dbCmd.Parameters.AddWithValue("", sKuerzel);

            // Used after reading to fetch Info1 for jobs whose client data was found.
            WorkflowManager wfmgr = new WorkflowManager(_sysContext);
            OdbcDataReader dbReader = null;
            try
            {
                dbReader = dbCmd.ExecuteReader();
                while (dbReader.Read())
                {
                    // Left joins can return several rows per instance, so a linear search over the
                    // list built so far merges them. The first row for an instance, which is the
                    // earliest by POSTBACK_TIMESTAMP, creates the entry.
                    IEnumerable<CJobInfo> qfind = CJobList.Where(c => c.WF_INSTANCEID.Equals(dbReader["WF_INSTANCEID"].ToString()));
                    if (qfind.Count() > 0)
                    {
                        CJobInfo cji = qfind.First();
                        // A later row is only merged if its HEADER matches the first one;
                        // otherwise it is ignored. Its KUERZEL is appended with a comma unless a
                        // substring test finds it already in the joined string.
                        if (cji.Header.Equals(dbReader["HEADER"].ToString()))
                        {
                            if (!cji.Kuerzel.Contains(dbReader["KUERZEL"].ToString()))
                                cji.Kuerzel += "," + dbReader["KUERZEL"].ToString();
                            // Once any merged code carries the "G:" prefix, the entry counts as a
                            // group invitation.
                            if (cji.Kuerzel.Contains("G:"))
                                cji.IsGruppe = true;
                        }
                    }
                    else
                    {
                        // With no filter every new instance is kept. If MatchIndexToFilter reports
                        // an error, bvalid stays true, so the instance is kept.
                        bool bvalid = true;
                        if (!string.IsNullOrWhiteSpace(sFilter))
                        {
                            // The (int) casts throw if a column is DBNull. The outer catch then
                            // ends the read and returns the jobs collected so far.
                            var matchresult = MatchIndexToFilter(dbReader["WF_INSTANCEID"].ToString(),
                                (int)dbReader["SOURCEMODUL"],
                                (int)dbReader["MandNr"],
                                (int)dbReader["Kanzlei"],
                                (int)dbReader["BetriebNr"],
                                dbReader["DOCID"].ToString(),
                                sFilter);
                            if (matchresult.Error == null)
                                bvalid = matchresult.Result;

                            // Falls back to a case-insensitive substring match of the filter on
                            // the workflow name, for example a filter "rechnung" matches the name
                            // "Rechnung Eingang".
                            if (!bvalid && dbReader["NAME"].ToString().ToUpper().Contains(sFilter.ToUpper()))
                                bvalid = true;
                        }

                        if (bvalid == true)
                        {
                            CJobInfo cji = new CJobInfo();
                            cji.WF_INSTANCEID = dbReader["WF_INSTANCEID"].ToString();
                            cji.WF_ID = dbReader["WF_ID"].ToString();
                            cji.Kuerzel = dbReader["KUERZEL"].ToString();
                            cji.Modul = (int)dbReader["MODUL"];
                            // TryParse overwrites dt even when parsing fails, so an unreadable
                            // ERSTELLT gives DateTime.MinValue and not 1900-01-01. Time_Stamp
                            // comes from the job's creation date, not from the invitation
                            // TIME_STAMP.
                            DateTime dt = new DateTime(1900, 1, 1);
                            DateTime.TryParse(dbReader["ERSTELLT"].ToString(), out dt);
                            cji.Time_Stamp = dt;
                            cji.Name = dbReader["NAME"].ToString();
                            cji.ABSENDER = dbReader["VON"].ToString();
                            cji.DocID = dbReader["DOCID"].ToString();
                            cji.Header = dbReader["HEADER"].ToString();
                            cji.IsGruppe = dbReader["KUERZEL"].ToString().Contains("G:");
                            cji.IsLocked = (int)dbReader["LOCKED"] == 0 ? false : true;
                            cji.Bearbeiter = dbReader["EDITOR"].ToString();
                            cji.SourceModul = (int)dbReader["SOURCEMODUL"];

                            // dt is reused here, so a DBNull postback timestamp, which converts to
                            // an empty string, also becomes DateTime.MinValue.
                            DateTime.TryParse(dbReader["POSTBACK_TIMESTAMP"].ToString(), out dt);
                            cji.POSTBACK_TIMESTAMP = dt;
                            // Missing numeric postback values become -1 and missing texts become
                            // "", so callers can tell them apart from real values.
                            if (dbReader["POSTBACKTYPE"] == DBNull.Value)
                                cji.POSTBACKTYPE = -1;
                            else
                                cji.POSTBACKTYPE = (int)dbReader["POSTBACKTYPE"];
                            if (dbReader["POSTBACK_REASON"] == DBNull.Value)
                                cji.POSTBACK_REASON = "";
                            else
                                cji.POSTBACK_REASON = dbReader["POSTBACK_REASON"].ToString();
                            if (dbReader["POSTBACK_TRIGGERTYPE"] == DBNull.Value)
                                cji.POSTBACK_TRIGGERTYPE = -1;
                            else
                                cji.POSTBACK_TRIGGERTYPE = (int)dbReader["POSTBACK_TRIGGERTYPE"];
                            if (dbReader["POSTBACK_TIGGERKEY"] == DBNull.Value)
                                cji.POSTBACK_TRIGGERKEY = "";
                            else
                                cji.POSTBACK_TRIGGERKEY = dbReader["POSTBACK_TIGGERKEY"].ToString();
                            // Any non-null value, including 0, sets the flag to 1.
                            if (dbReader["ISPOSTBACKWF"] == DBNull.Value)
                                cji.ISPOSTBACKWF = 0;
                            else
                                cji.ISPOSTBACKWF = 1;

                            CJobList.Add(cji);
                        }
                        // Counted for every newly seen instance, including those the filter
                        // rejected. Merged duplicate rows are not counted.
                        UnfilteredCount++;
                    }
                }

                // Closed here so the same command and connection can run the per-job queries
                // below.
                if (dbReader != null && !dbReader.IsClosed)
                {
                    dbReader.Close();
                }



                // Fills in display names for each kept job. Kuerzel may hold a comma-joined list
                // after merging and is passed to the lookup as it is. Failed lookups show
                // "Unbekannter Benutzer".
                foreach (CJobInfo cji in CJobList)
                {
                    var fensarex_ident = UAManagement.FENSAREX.User.GetById(cji.Kuerzel, conn);
                    var fensarex_abs = UAManagement.FENSAREX.User.GetById(cji.ABSENDER, conn);
                    if (fensarex_ident.Error != null)
                        cji.Kuerzelname = "Unbekannter Benutzer";
                    else
                        cji.Kuerzelname = fensarex_ident.CombinedUserString;
                    if (fensarex_abs.Error != null)
                        cji.Absendername = "Unbekannter Benutzer";
                    else
                        cji.Absendername = fensarex_abs.CombinedUserString;

                    // The editor name is only looked up when an editor is set, so BearbeiterName
                    // keeps its default value otherwise.
                    if (!string.IsNullOrEmpty(cji.Bearbeiter))
                    {
                        var fensarex_edi = UAManagement.FENSAREX.User.GetById(cji.Bearbeiter, conn);
                        if (fensarex_edi.Error != null)
                            cji.BearbeiterName = "Unbekannter Benutzer";
                        else
                            cji.BearbeiterName = fensarex_edi.CombinedUserString;
                    }

                    // Looks up the workflow definition to copy its ContainsUnides flag.
                    CWFInfo wfinfo = GetWorkflow(cji.WF_ID);
                    cji.ContainsUnides = wfinfo.ContainsUnides;

                    // The command is reused, so the previous parameters must be cleared before the
                    // new ones are bound.
                    dbCmd.Parameters.Clear();
                    // The MANDANTEN.FIBU condition in the WHERE clause means a row only comes back
                    // if a client record exists for the current Fibu.
                    dbCmd.CommandText = String.Format(@"select SYS_DMS_JOBS.MANDNR, SYS_DMS_JOBS.KANZLEI, SYS_DMS_JOBS.BETRIEBNR, MANDANTEN.BESCHR from SYS_DMS_JOBS 
left join MANDANTEN on SYS_DMS_JOBS.MandNr = MANDANTEN.MANDANTENNR and SYS_DMS_JOBS.Kanzlei = MANDANTEN.KANZLEI
where ID = ? and MANDANTEN.FIBU = ?");

                    dbCmd.Parameters.AddWithValue("", cji.WF_INSTANCEID);
                    dbCmd.Parameters.AddWithValue("", (int)_sysContext.Data.Fibu);

                    // These -1 defaults remain when no row comes back.
                    int nmnr = -1;
                    int nkzl = -1;
                    int nbn = -1;

                    dbReader = dbCmd.ExecuteReader();
                    if (dbReader.Read())
                    {
                        nmnr = (int)dbReader["MANDNR"];
                        nkzl = (int)dbReader["KANZLEI"];
                        nbn = (int)dbReader["BETRIEBNR"];
                        // A description is only built for a positive client number, for example
                        // BESCHR "Muster" with 1234 gives "Muster (1234)".
                        if (nmnr > 0)
                            cji.MandantName = String.Format("{0} ({1})", dbReader["BESCHR"].ToString(), nmnr);
                    }
                    if (dbReader != null && !dbReader.IsClosed)
                    {
                        dbReader.Close();
                    }
                    cji.MandNr = nmnr;
                    cji.Kanzlei = nkzl;
                    cji.BetriebNr = nbn;

                    // Info1 is only fetched when client data was found. Otherwise MandNr stays -1
                    // and Kanzlei and BetriebNr are reset to 0.
                    if (nmnr != -1)
                        cji.Info1 = wfmgr.GetJobInfo1(cji, conn);
                    else
                    {
                        cji.MandNr = -1;
                        cji.Kanzlei = 0;
                        cji.BetriebNr = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure during reading or enrichment returns the jobs collected so far, some
                // of which may be only partly filled.
                return CJobList.ToArray();
            }
            finally
            {
                // Runs on every path, including the early return in the catch, and closes the
                // reader and the connection. The connection is created without a using block, so
                // this is where it is closed.
                if (dbReader != null && !dbReader.IsClosed)
                {
                    dbReader.Close();
                }
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            return CJobList.ToArray();
        }

        #endregion
    }


}
