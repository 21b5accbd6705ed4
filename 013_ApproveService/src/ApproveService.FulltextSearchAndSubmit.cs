/*
 * Searches running workflow jobs (SYS_DMS_JOBS) and archived workflows (SYS_WF_ARC) by full text
 * and by date range. It also holds the service's shutdown gate and the approval submission that
 * resumes a persisted workflow instance at a user's bookmark. SearchFulltextExt opens one ODBC
 * connection, chooses between an admin view and per-flag views from the system context, and merges
 * the results of several queries. One of those queries,
 * GetRunningWorkflowsWithStellvertreterByFulltextSearch, finds jobs the user reaches directly,
 * through a group or as a substitute. SubmitApproval and Shutdown share _shutDownCriticalSections:
 * each submission runs inside an entered section, and Shutdown blocks new entries and waits for
 * running ones to leave. All queries use positional ODBC '?' placeholders, so parameters must be
 * added in the order their placeholders appear in the final SQL text.
 */
using UAManagement.Logging;
using ActivityLib;
using ActivityLib.Helper;
using System;
using System.Activities;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using UAManagement;
using UAServiceDS;

using Dralalio;
using Dralalio.Context;
using UAServiceDSTableAdapters;
using Dralalio.DB;
using Types;
using UAManagement.Helpers;
using UAManagement.Helpers.Workflow;

using System.Security.Cryptography;
using System.Threading;
using System.Linq;
using Ionic.Zip;
using common_cs;
using common_cs.WCFStorageService;
using UAManagement.Jobs;
using UAManagement.SystemClasses;
using common_cs.WCFJobManagment;
using System.ServiceModel;
using System.Runtime.DurableInstancing;

using UAManagement.Helpers.Cryptography;
using UAManagement.WorkflowManagment;
using WELTADOR.ServiceBase;

namespace ApproveService {
    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable {

        #region IUniarchServiceBase

        /// <summary>
        /// Returns one result per distinct job row the user may act on, with Status set to 16384
        /// for every row. sValidFrom and sValidTo are pasted into the SQL text as they are, so they
        /// must already be SQL date expressions, as SearchFulltextExt builds them.
        /// </summary>
        public FulltextSearchResult[] GetRunningWorkflowsWithStellvertreterByFulltextSearch(string UserKuerzel, AblageTyp[] ablageTypen, FIBU fibu, string sSearchText, string sValidFrom, string sValidTo, OdbcConnection con) {
            List<FulltextSearchResult> myList = new List<FulltextSearchResult>();

            OdbcCommand cmdGetupdatableBoxes = null;

            // Database server time, used for the four substitution-period comparisons below, so
            // the periods are judged on the server's clock rather than the service host's; its
            // Value is read without a check.
            DateTime? dbTime = CDbFunctions.GetDBTime(_sysContext.Data.DBContext.DbType, con);

            string whereSearchValue = "";
            cmdGetupdatableBoxes = new OdbcCommand("", con);

            // Without search text the CONTAINS clause is left out, and with it its placeholder;
            // the parameter list below adds the search value only in the same case, which keeps
            // every later position aligned.
            if (string.IsNullOrWhiteSpace(sSearchText)) {
                whereSearchValue = string.Format(" (SYS_DMS_JOBS.Erstellt >= {0} and SYS_DMS_JOBS.Erstellt <= {1}) and ", sValidFrom, sValidTo);
            } else {
                whereSearchValue = string.Format(" CONTAINS(VOLLTEXT, ?) and (SYS_DMS_JOBS.Erstellt >= {0} and SYS_DMS_JOBS.Erstellt <= {1}) and ", sValidFrom, sValidTo);
            }


            //der direkty workflow hat vorrang ! nur diese einladung für den benutzer wird angezeigt!
            //die dublette kann rausgefiltert werden
            cmdGetupdatableBoxes.CommandText = string.Format(@"SELECT  distinct  SYS_DMS_JOBS.ID, SYS_DMS_JOBS.MandNr, SYS_DMS_JOBS.Kanzlei, SYS_DMS_JOBS.BetriebNr,
SYS_DMS_JOBS.FolderID, SYS_DMS_JOBS.CompanyId, SYS_DMS_JOBS.WfModul, SYS_DMS_JOBS.ZielARO, SYS_DMS_JOBS.Status,
Info, SYS_DMS_JOBS.UserId, SYS_DMS_JOBS.An, SYS_DMS_JOBS.EmpfaengerArt, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.Betreff, 
SYS_DMS_JOBS.SECURITYTOKEN,SYS_DMS_JOBS.NEXTWORKFLOW, SYS_DMS_JOBS.SERVERTYP, SYS_DMS_JOBS.WFCOMPLETEDSTATUS, SYS_DMS_JOBS.WF_ID, SYS_DMS_JOBS.SOURCEMODUL,
SYS_DMS_JOBS.SERVER_ID


FROM SYS_DMS_JOBS 

INNER JOIN MANDANTENRECHTE 
ON (SYS_DMS_JOBS.MandNr = MANDANTENRECHTE.MANDANT and SYS_DMS_JOBS.KANZLEI=MANDANTENRECHTE.KANZLEI)  and (MANDANTENRECHTE.FIBU=? and MANDANTENRECHTE.KUERZEL =?)

left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER
ON (STELLVERTRETER_BENUTZER.KUERZEL = SYS_DMS_JOBS.An )

left join GRPBEN as STELLVERTRETER_GRUPPE
on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)

left join GRPBEN as GRUPPE_DIREKT
on (GRUPPE_DIREKT.GRPNAME=SYS_DMS_JOBS.An) 

left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER
ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)

left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE
on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)




where {0} MANDANTENRECHTE.KUERZEL =? and (SYS_DMS_JOBS.WfModul=0 or SYS_DMS_JOBS.WfModul=1  or SYS_DMS_JOBS.WfModul=2)  and SYS_DMS_JOBS.SERVERTYP=4
and 
(
-- Fall 1 : Benutzer direkt eingeladen --
SYS_DMS_JOBS.An=?
-- Fall 1 ENDE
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
(STELLVERTRETER_BENUTZER.BEGINDATE <= ? and STELLVERTRETER_BENUTZER.ENDDATE >= ?)
-- Stellvertreterzeitraum für Fall 3 oder 4 ENDE
)
or
-- Fall 5 Vertretung von Benutzern der Zielgruppe
(
(
      GRUPPE_DIREKT_STELLVERTRETER.NAME=?
      or
      GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?
      
    )  
      and 
      -- Stellvertreterzeitraum für Fall 5
      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= ? and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= ?)
)
-- Fall 5 ENDE
)", whereSearchValue);
            // Placeholder order in the final text is FIBU and KUERZEL in the MANDANTENRECHTE join,
            // then the optional CONTAINS value, then five user codes, two times for the invited
            // user's substitution period, two user codes for case 5 and two times for its period.
            // That makes 14 parameters with search text and 13 without.
            cmdGetupdatableBoxes.Parameters.AddWithValue("", (int)_sysContext.Data.Fibu);

            // This join parameter limits jobs to mandant and office pairs for which the user has a
            // MANDANTENRECHTE row under the given FIBU.
            cmdGetupdatableBoxes.Parameters.AddWithValue("", UserKuerzel);
            if (!string.IsNullOrWhiteSpace(sSearchText)) {
                cmdGetupdatableBoxes.Parameters.AddWithValue("", sSearchText);
            }
            // Five user codes in a row: the WHERE clause's own KUERZEL filter, then case 1
            // (invited directly), case 2 (member of the invited group), case 3 (named as
            // substitute of the invited user) and case 4 (member of the group named as that
            // substitute).
            cmdGetupdatableBoxes.Parameters.AddWithValue("", UserKuerzel);
            cmdGetupdatableBoxes.Parameters.AddWithValue("", UserKuerzel);
            cmdGetupdatableBoxes.Parameters.AddWithValue("", UserKuerzel);
            cmdGetupdatableBoxes.Parameters.AddWithValue("", UserKuerzel);

            cmdGetupdatableBoxes.Parameters.AddWithValue("", UserKuerzel);

            // Cases 3 and 4 only count while dbTime lies between BEGINDATE and ENDDATE of the
            // invited user's substitution row; both bounds are inclusive.
            cmdGetupdatableBoxes.Parameters.AddWithValue("", dbTime.Value);
            cmdGetupdatableBoxes.Parameters.AddWithValue("", dbTime.Value);

            // Case 5: the user is the substitute, or a member of the substitute group, of someone
            // who belongs to the directly invited group.
            cmdGetupdatableBoxes.Parameters.AddWithValue("", UserKuerzel);

            cmdGetupdatableBoxes.Parameters.AddWithValue("", UserKuerzel);

            // Period check for case 5, made against the group member's substitution row rather
            // than the invited user's.
            cmdGetupdatableBoxes.Parameters.AddWithValue("", dbTime.Value);

            cmdGetupdatableBoxes.Parameters.AddWithValue("", dbTime.Value);


            // DISTINCT collapses the identical rows the left joins produce when one job is reached
            // through several paths, for example through two group members with the same
            // substitute. Any exception while executing or reading is caught, and the rows read so
            // far are returned.
            try {
                using (OdbcDataReader dr = cmdGetupdatableBoxes.ExecuteReader()) {
                    while (dr.Read()) {
                        // Only the job ID is taken from the row; the reported status is the fixed
                        // constant 16384, not the job's Status column.
                        myList.Add(new FulltextSearchResult { InstanceId = dr["ID"].ToString(), Status = 16384 });
                    }
                }
            } catch (Exception) {
            }

            // Empty when nothing matched or when the query failed before the first row.
            return myList.ToArray();
        }

        /// <summary>
        /// Builds the list of workflow IDs shown for a search, limited to rows whose Erstellt value
        /// lies between validFrom and validTo inclusive. Results from different sources are
        /// appended without removing duplicates, so one instance can appear more than once with
        /// different Status values. A type other than Runnings or Archiv gives an empty array.
        /// </summary>
        public FulltextSearchResult[] SearchFulltextExt(string sSearchString, string sKuerzel, FullTextSearch.SearchTypes type, DateTime validFrom, DateTime validTo) {
            PrintInfo(new StackTrace(), "Searchstring : " + sSearchString, " FullTextSearch.SearchType : " + type.ToString());

            var myList = new List<FulltextSearchResult>();

            string sDateHelper;
            // The date bounds are spliced into the SQL text, not passed as parameters. On MSSQL
            // they are wrapped in convert(datetime, ..., 20), whose style 20 reads the yyyy-MM-dd
            // HH:mm:ss text built below; other databases get a plain quoted literal.
            if (_sysContext.Data.DBContext.DbType == DBType.MSSQL) {
                sDateHelper = "convert(datetime,'{0}',20)";
            } else {
                sDateHelper = "'{0}'";
            }

            // The time part is kept to the second, so a bound's hours, minutes and seconds take
            // part in the inclusive range checks.
            string textValidFrom = string.Format(sDateHelper, validFrom.ToString("yyyy-MM-dd HH:mm:ss"));
            string textValidTo = string.Format(sDateHelper, validTo.ToString("yyyy-MM-dd HH:mm:ss"));

            // One connection serves the admin and archive queries and is passed to the helpers
            // that accept one.
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD)) {
                con.Open();

                OdbcCommand runningWorkflowsCmd = null;

                // Keeps only the group name Administratoren. The admin view applies only when this
                // is non-empty and WorkflowMonitor_AdminView is set in the system context.
                IEnumerable<string> groups = GetGroupsFromKuerzel(sKuerzel, con).Where(c => c.Equals("Administratoren"));
                if (type == FullTextSearch.SearchTypes.Runnings) {
                    if (_sysContext.Data.WorkflowMonitor_AdminView && groups.Count() > 0) {
                        //-------------------------
                        //  RUNNING FOR ADMINS
                        //-------------------------

                        runningWorkflowsCmd = new OdbcCommand("", con);

                        if (string.IsNullOrWhiteSpace(sSearchString)) {
                            // Admins see every job with SERVERTYP 4 in the date range, with the
                            // job's own Status column instead of a fixed constant.
                            runningWorkflowsCmd.CommandText = string.Format("SELECT ID,Status FROM SYS_DMS_JOBS where SERVERTYP=4 and  (SYS_DMS_JOBS.Erstellt >= {0} and SYS_DMS_JOBS.Erstellt <= {1})", textValidFrom, textValidTo);
                        } else {
                            runningWorkflowsCmd.CommandText = string.Format("SELECT ID,Status FROM SYS_DMS_JOBS where SERVERTYP=4 and CONTAINS(VOLLTEXT, ?) and  (SYS_DMS_JOBS.Erstellt >= {0} and SYS_DMS_JOBS.Erstellt <= {1})", textValidFrom, textValidTo);
                            runningWorkflowsCmd.Parameters.AddWithValue("", sSearchString);
                        }

                        using (OdbcDataReader dr = runningWorkflowsCmd.ExecuteReader()) {
                            while (dr.Read()) {
                                myList.Add(new FulltextSearchResult { InstanceId = dr["ID"].ToString(), Status = (int)dr["Status"] });
                            }
                        }
                    } else {

                        // If none of the Sended, Action and PickUp flags is set, nothing is
                        // queried and an empty array is returned at once.
                        if (!_sysContext.Data.WorkflowMonitorRunningViewType.IsFlagIncluded(WorlflowMonitorViewTypes.Sended) &&
                            !_sysContext.Data.WorkflowMonitorRunningViewType.IsFlagIncluded(WorlflowMonitorViewTypes.Action) &&
                            !_sysContext.Data.WorkflowMonitorRunningViewType.IsFlagIncluded(WorlflowMonitorViewTypes.PickUp)
                            ) {

                            return new FulltextSearchResult[0];
                        }

                        // Each enabled flag adds its own source, in the order PickUp, Action,
                        // Sended.
                        if (_sysContext.Data.WorkflowMonitorRunningViewType.IsFlagIncluded(WorlflowMonitorViewTypes.PickUp)) {

                            // The same pre-built date expressions are passed on, so this helper's
                            // SQL gets the same database-specific date syntax.
                            FulltextSearchResult[] runningWorkflowStellvertreter = GetRunningWorkflowsWithStellvertreterByFulltextSearch(sKuerzel, new AblageTyp[] { AblageTyp.Rechnungseingangsbuch, AblageTyp.Unides, AblageTyp.Unicapture }, _sysContext.Data.Fibu,
                                sSearchString,
                                textValidFrom,
                                textValidTo,
                                    con);
                            if (runningWorkflowStellvertreter.Length > 0) {
                                myList.AddRange(runningWorkflowStellvertreter);
                            }
                        }

                        if (_sysContext.Data.WorkflowMonitorRunningViewType.IsFlagIncluded(WorlflowMonitorViewTypes.Action)) {
                            // Unlike the other two helpers, this one receives no connection
                            // argument.
                            FulltextSearchResult[] invitedWorkflows = GetInvitedWorkflowsIdsByFulltext(sKuerzel, 16, 
                                sSearchString,
                                 textValidFrom,
                                 textValidTo);

                            if (invitedWorkflows.Length > 0) {
                                myList.AddRange(invitedWorkflows);
                            }
                        }


                        if (_sysContext.Data.WorkflowMonitorRunningViewType.IsFlagIncluded(WorlflowMonitorViewTypes.Sended)) {

                            // Jobs the user sent, matched by the same search text and date range
                            // on the shared connection.
                            var sendedWorkflows = GetSendedWorkflowsFromRunnings(sKuerzel, 
                                sSearchString,
                                  textValidFrom,
                                 textValidTo, con);
                            
                            if (sendedWorkflows.Length > 0) {
                                myList.AddRange(sendedWorkflows);
                            }
                        }
                    }
                }

                // Archive searches read SYS_WF_ARC and report WF_INSTANCEID instead of a job ID.
                if (type == FullTextSearch.SearchTypes.Archiv) {
                    string whereSearchValue = "";
                    if (_sysContext.Data.WorkflowMonitor_AdminView && groups.Count() > 0) {
                        //-------------------
                        //   ARCHIVED FOR ADMINS
                        //-------------------

                        if (string.IsNullOrWhiteSpace(sSearchString)) {
                            // Admins get all archived rows in the date range with Status 1. The
                            // method returns right after reading them, so the flag-based archive
                            // queries below never run for admins.
                            runningWorkflowsCmd = new OdbcCommand(string.Format("SELECT * FROM SYS_WF_ARC where (SYS_WF_ARC.Erstellt >= {0} and SYS_WF_ARC.Erstellt <= {1})",
                                  textValidFrom,
                                  textValidTo)
                                , con);
                        } else {
                            runningWorkflowsCmd = new OdbcCommand(string.Format("SELECT * FROM SYS_WF_ARC where CONTAINS(VOLLTEXT, ?) and (SYS_WF_ARC.Erstellt >= {0} and SYS_WF_ARC.Erstellt <= {1})",
                                 textValidFrom,
                                 textValidTo)
                                , con);
                            runningWorkflowsCmd.Parameters.AddWithValue("", sSearchString);
                        }


                        using (OdbcDataReader dr = runningWorkflowsCmd.ExecuteReader()) {
                            while (dr.Read()) {
                                myList.Add(new FulltextSearchResult { InstanceId = dr["WF_INSTANCEID"].ToString(), Status = 1 });
                            }

                            // Returning inside the using still disposes the reader and, through
                            // the outer using, the connection.
                            return myList.ToArray();
                        }

                    }
                    // Sended: archive rows whose ABSENDER is the user, reported with Status 4096.
                    if (_sysContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(WorlflowMonitorViewTypes.Sended)) {

                        runningWorkflowsCmd = new OdbcCommand("SELECT * FROM SYS_WF_ARC where ", con);

                        if (string.IsNullOrWhiteSpace(sSearchString)) {
                            whereSearchValue = string.Format("ABSENDER =? and (SYS_WF_ARC.Erstellt >= {0} and SYS_WF_ARC.Erstellt <= {1})",
                                  textValidFrom,
                                  textValidTo
) ;
                        } else {
                            whereSearchValue = string.Format("CONTAINS(VOLLTEXT,?) and ABSENDER = ? and(SYS_WF_ARC.Erstellt >= {0} and SYS_WF_ARC.Erstellt <= {1})",
                                  textValidFrom,
                                  textValidTo
) ;
                            // The CONTAINS placeholder comes before ABSENDER in the text, so the
                            // search string must be added before the user code.
                            runningWorkflowsCmd.Parameters.AddWithValue("", sSearchString);
                        }
                        runningWorkflowsCmd.Parameters.AddWithValue("", sKuerzel);
                        // The WHERE condition is appended only after the parameters are set. ODBC
                        // binds by position in the final text, not by the moment the text was
                        // added.
                        runningWorkflowsCmd.CommandText += whereSearchValue;

                        using (OdbcDataReader dr = runningWorkflowsCmd.ExecuteReader()) {
                            while (dr.Read()) {
                                myList.Add(new FulltextSearchResult { InstanceId = dr["WF_INSTANCEID"].ToString(), Status = 4096 });
                            }
                        }
                    }

                    if (_sysContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(WorlflowMonitorViewTypes.Action)) {
                        // Action: archived workflows where the user recorded a decision in
                        // SYS_WF_DECISIONS. The subquery's placeholder comes first in the text, so
                        // the user code is added before the optional search string. The date
                        // filter on SYS_WF_ARC.Erstellt excludes decisions that have no archive
                        // row.
                        runningWorkflowsCmd = new OdbcCommand(@"SELECT * FROM SYS_WF_ARC 
right join
(
    select * from SYS_WF_DECISIONS  where SYS_WF_DECISIONS.KUERZEL = ?
) as WF_DECISION on WF_DECISION.WF_INSTANCEID = SYS_WF_ARC.WF_INSTANCEID   where ", con);
                        runningWorkflowsCmd.Parameters.AddWithValue("", sKuerzel);

                        if (string.IsNullOrWhiteSpace(sSearchString)) {
                            whereSearchValue = string.Format("WF_DECISION.WF_INSTANCEID is not null and (SYS_WF_ARC.Erstellt >= {0} and SYS_WF_ARC.Erstellt <= {1})",
                                  textValidFrom,
                                  textValidTo) ;
                        } else {
                            whereSearchValue = string.Format("CONTAINS(VOLLTEXT, ?) and WF_DECISION.WF_INSTANCEID is not null and(SYS_WF_ARC.Erstellt >= {0} and SYS_WF_ARC.Erstellt <= {1})",
                                 textValidFrom,
                                 textValidTo);
                            runningWorkflowsCmd.Parameters.AddWithValue("", sSearchString);
                        }
                        runningWorkflowsCmd.CommandText += whereSearchValue;


                        using (OdbcDataReader dr = runningWorkflowsCmd.ExecuteReader()) {
                            while (dr.Read()) {
                                // Rows from this decision source are reported with Status 8192.
                                myList.Add(new FulltextSearchResult { InstanceId = dr["WF_INSTANCEID"].ToString(), Status = 8192 });
                            }
                        }
                    }

                    // PickUp: archive rows whose ABHOLER is the user, reported with Status 16384,
                    // with the same parameter order as the Sended query.
                    if (_sysContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(WorlflowMonitorViewTypes.PickUp)) {

                        runningWorkflowsCmd = new OdbcCommand("SELECT * FROM SYS_WF_ARC where ", con);
                        if (string.IsNullOrWhiteSpace(sSearchString)) {
                            whereSearchValue = string.Format("ABHOLER =? and (SYS_WF_ARC.Erstellt >= {0} and SYS_WF_ARC.Erstellt <= {1})",
                                  textValidFrom,
                                  textValidTo
);
                        } else {
                            whereSearchValue = string.Format("CONTAINS(VOLLTEXT, ?) and ABHOLER =? and(SYS_WF_ARC.Erstellt >= {0} and SYS_WF_ARC.Erstellt <= {1})",
                                  textValidFrom,
                                  textValidTo
) ;

                            runningWorkflowsCmd.Parameters.AddWithValue("", sSearchString);
                        }
                        runningWorkflowsCmd.Parameters.AddWithValue("", sKuerzel);


                        runningWorkflowsCmd.CommandText += whereSearchValue;


                        using (OdbcDataReader dr = runningWorkflowsCmd.ExecuteReader()) {
                            while (dr.Read()) {
                                myList.Add(new FulltextSearchResult { InstanceId = dr["WF_INSTANCEID"].ToString(), Status = 16384 });
                            }
                        }
                    }
                }
            }

            return myList.ToArray();
        }

        /// <summary>
        /// Returns only the IDs whose VOLLTEXT matches, with no date range, user or permission
        /// filter. Any database error is rethrown as a FaultException carrying the full exception
        /// text, so it reaches the service caller. Types other than Runnings and Archiv give an
        /// empty array.
        /// </summary>
        public string[] SearchFulltext(string sSearchString, FullTextSearch.SearchTypes type) {
            PrintInfo(new StackTrace(), "Searchstring : " + sSearchString, " FullTextSearch.SearchType : " + type.ToString());


            var myList = new List<string>();
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD)) {
                con.Open();

                if (type == FullTextSearch.SearchTypes.Runnings) {
                    OdbcCommand runningWorkflowsCmd = new OdbcCommand("", con);
                    runningWorkflowsCmd.CommandText = "SELECT ID FROM SYS_DMS_JOBS WHERE CONTAINS(VOLLTEXT,?)";
                    runningWorkflowsCmd.Parameters.AddWithValue("", sSearchString);
                    try {
                        using (OdbcDataReader dr = runningWorkflowsCmd.ExecuteReader()) {
                            while (dr.Read()) {
                                myList.Add(dr["ID"].ToString());
                            }
                        }
                    } catch (Exception ex) {
                        throw new FaultException(ex.ToString());
                    }
                } else if (type == FullTextSearch.SearchTypes.Archiv) {

                    OdbcCommand runningWorkflowsCmd = new OdbcCommand("", con);
                    runningWorkflowsCmd.CommandText = "SELECT WF_INSTANCEID FROM SYS_WF_ARC WHERE CONTAINS(VOLLTEXT,?)";
                    runningWorkflowsCmd.Parameters.AddWithValue("", sSearchString);
                    try {
                        using (OdbcDataReader dr = runningWorkflowsCmd.ExecuteReader()) {
                            while (dr.Read()) {
                                myList.Add(dr["WF_INSTANCEID"].ToString());
                            }
                        }
                    } catch (Exception ex) {
                        throw new FaultException(ex.ToString());
                    }
                }
            }

            return myList.ToArray();
        }

        /// <summary>
        /// Blocks new entries into the shutdown critical sections and waits until every section
        /// already entered, such as a running SubmitApproval, has left; from then on SubmitApproval
        /// returns its shutdown error.
        /// </summary>
        public void Shutdown() {
            PrintInfo(new StackTrace());
            _shutDownCriticalSections.DenyEnterAndWaitForLeaveAll();
        }

        #endregion IUniarchServiceBase

        #region Approval
        /// <summary>
        /// Resumes the waiting workflow instance for each entry returned by GetSubmitter, passes
        /// wfSubmit.Value into the bookmark, and reports the outcome in a BoolResult. Result ends
        /// true only if at least one bookmark resumed, no later entry failed, and the job
        /// afterwards is neither Interupted nor Error. With no entries nothing is resumed and
        /// Result stays false. Exceptions are not thrown to the caller; they are logged and
        /// returned as Error.
        /// </summary>
        public BoolResult SubmitApproval(WFSubmit wfSubmit) {
            PrintInfo(new StackTrace(), "ID: " + wfSubmit.InstanceId, "VendorId: " + wfSubmit.VendorId);

            var retVal = new BoolResult();
            retVal.Result = false;

            // TryEnter yields null once Shutdown has started. The using releases the entered
            // section on every exit path, including the early returns.
            using (var criticalSection = _shutDownCriticalSections.TryEnter()) {
                if (criticalSection == null) {

                    retVal.Error = new CManageError("Der WorkfowServer wird momentan Heruntergefahren.");
                    retVal.Result = false;
                    return retVal;
                }

                // Inactive instances are rejected before any validation, XAML lookup or database
                // work.
                if (!IsRunningInstance(wfSubmit.InstanceId.ToString())) {
                    retVal.Error = new CManageError("Die Workflowinstanz ist nicht aktiv!");
                    retVal.Result = false;
                    return retVal;
                }

                // The LOCK BEGIN and END console lines bracket the work; the early return after
                // the persistence check skips the END line.
                Console.WriteLine("====> LOCK BEGIN " + wfSubmit.InstanceId.ToString());
                try {
                    if (wfSubmit.InstanceId == Guid.Empty)
                        throw new Exception("InstanceId darf nicht Guid.Empty sein.");
                    if (String.IsNullOrEmpty(wfSubmit.VendorId))
                        throw new Exception("Kennung darf nicht null oder leer sein.");

                    // The XAML file name is combined with _serverConfig.WorkflowDir each time an
                    // instance is loaded in the loop.
                    String xamlName = GetXAMLFromInstanceId(wfSubmit.InstanceId);
                    if (String.IsNullOrEmpty(xamlName))
                        throw new Exception("Zugehörige Workflow-XAML konnte nicht geladen werden.");
                    // Handed to LoadInstance and waited on after each resume. It starts
                    // non-signaled, so each wait blocks until it is set, and being auto-reset it
                    // is armed again for the next entry.
                    var readyToProceed = new AutoResetEvent(false);
                    var submitter = GetSubmitter(wfSubmit);
                    // The persistence store is checked before any WFSTEPS update or instance load,
                    // so a failure here leaves those tables untouched. The log entry points to the
                    // service's config file under the common application data folder.
                    if (!CWFDataHelper.CheckInstanceStoreConnectivity()) {
                        LogPool.Get((ProductName)16).WriteLogEntry(LogEntryType.Error, string.Format("InstanzId : {0}\n\nFehler beim Zugriff auf den persistenten Speicher. \n\nDetails : \nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".", wfSubmit.InstanceId.ToString(), Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\ApproveService.config"));

                        retVal.Result = false;
                        retVal.Error = new CManageError(string.Format("Fehler beim Zugriff auf die Persistenz-Datenbank.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.", wfSubmit.InstanceId.ToString(), wfSubmit.Value));
                        return retVal;
                    }



                    JSJobInfo jobInfo;
                    using (var odbcConnection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD)) {
                        odbcConnection.Open();

                        // Each entry carries a G: or E: prefix. Only the prefix matching IsGroup
                        // is removed before the alias lookup, while the WFINVITEDUSER delete below
                        // uses the entry with its prefix.
                        foreach (var kuerzel in submitter) {
                            string alias = string.Empty;

                            if (wfSubmit.IsGroup) {
                                alias = kuerzel.Replace("G:", "");
                            } else {
                                alias = kuerzel.Replace("E:", "");
                            }

                            // get invited Alias
                            alias = CWFInvitedAlias.GetSelectedAlias(alias, wfSubmit.InstanceId.ToString(), odbcConnection);

                            bool modifyWfStepTable = false;
                            // With no alias, the original entry (prefix included) is used and
                            // WFSTEPS is left as it is. With an alias, the step row recorded for
                            // VendorId is renamed to the alias before resuming, and
                            // modifyWfStepTable remembers this so the failure path can rename it
                            // back.
                            if (String.IsNullOrEmpty(alias))
                                alias = kuerzel;
                            else {
                                modifyWfStepTable = true;

                                //update WFSTEP ---  AS=1 KUERZEL=kuerzel AS=alias AS=0
                                //WFSTEP steht normal erst im ASK=0 block
                                OdbcCommand odbcCommand = new OdbcCommand("", odbcConnection);
                                odbcCommand.CommandText = "update WFSTEPS set KUERZEL=? where WF_ID=? and KUERZEL=?";
                                odbcCommand.Parameters.AddWithValue("", alias);
                                odbcCommand.Parameters.AddWithValue("", wfSubmit.InstanceId.ToString());
                                odbcCommand.Parameters.AddWithValue("", wfSubmit.VendorId);
                                odbcCommand.ExecuteNonQuery();
                            }

                            InstanceHandle instanceHandle;

                            // The instance is loaded again for each entry, and its store handle is
                            // freed at the end of that iteration.
                            WorkflowApplication workfowInstance = this.LoadInstance(wfSubmit.InstanceId, Path.Combine(_serverConfig.WorkflowDir, xamlName), readyToProceed, out instanceHandle);

                            // The bookmark name strips both prefixes: the entry G:ABC with no
                            // alias resumes approveWaitFor_ABC.
                            if (workfowInstance.ResumeBookmark("approveWaitFor_" + alias.Replace("G:", "").Replace("E:", ""), wfSubmit.Value) == BookmarkResumptionResult.Success) {
                                //<!-- in InvitedAlias die verwendeten einträge löschen --> 
                                if (!String.IsNullOrEmpty(alias)) {
                                    // Removes the alias entry that was used, matched by the alias
                                    // and by the entry without its G: prefix.
                                    CWFInvitedAlias.DeleteAlias(alias, kuerzel.Replace("G:", ""), wfSubmit.InstanceId.ToString(), odbcConnection);
                                }

                                // The invitation row is deleted only after a successful resume. A
                                // failure here becomes an exception with its own message, which
                                // the outer handler turns into the returned error.
                                OdbcCommand cmd = new OdbcCommand("", odbcConnection);
                                cmd.CommandText = "DELETE FROM WFINVITEDUSER WHERE WF_INSTANCEID = ? AND KUERZEL = ?";
                                cmd.Parameters.AddWithValue("", wfSubmit.InstanceId);
                                cmd.Parameters.AddWithValue("", kuerzel);
                                try {
                                    cmd.ExecuteNonQuery();
                                } catch (Exception) {
                                    throw new Exception("Fehler beim Löschen des eingeladenen Benutzers. (WFINVITEDUSER)");
                                }

                                // Result is set before the wait. The wait has no timeout, so the
                                // call blocks until readyToProceed is set.
                                retVal.Result = true;
                                // Warten auf Idle-Event, will say das der Workflow komplett durchgelaufen ist.
                                readyToProceed.WaitOne();
                            } else {
                                // Resume failed: the step row is restored so that the step can be
                                // asked again.
                                LogPool.Get(ProductName.ApproveService).WriteLogEntry(LogEntryType.Warning, String.Format("ResumeBookmark : {0}  -  InstanzId : {1} failed", alias.Replace("G:", ""), wfSubmit.InstanceId.ToString()));


                                // Undoes the alias rename by putting VendorId back and resetting
                                // ASK to 0; without an alias only ASK is reset.
                                if (modifyWfStepTable) {
                                    OdbcCommand odbcCommand = new OdbcCommand("", odbcConnection);
                                    odbcCommand.CommandText = "update WFSTEPS set KUERZEL=?, ASK=0 where WF_ID=? and KUERZEL=?";
                                    odbcCommand.Parameters.AddWithValue("", wfSubmit.VendorId);
                                    odbcCommand.Parameters.AddWithValue("", wfSubmit.InstanceId.ToString());
                                    odbcCommand.Parameters.AddWithValue("", alias);
                                    odbcCommand.ExecuteNonQuery();
                                } else {
                                    OdbcCommand odbcCommand = new OdbcCommand("", odbcConnection);
                                    odbcCommand.CommandText = "update WFSTEPS set  ASK=0 where WF_ID=? and KUERZEL=?";
                                    odbcCommand.Parameters.AddWithValue("", wfSubmit.InstanceId.ToString());
                                    odbcCommand.Parameters.AddWithValue("", alias);
                                    odbcCommand.ExecuteNonQuery();
                                }

                                // Overrides any success from earlier entries, and the break below
                                // stops the loop, so later entries are not tried.
                                retVal.Result = false;
                                retVal.Error = new CManageError(string.Format("Fehler bei der Wiederaufnahme des Lesezeichens.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.", workfowInstance.Id.ToString(), wfSubmit.VendorId));
                                Console.WriteLine("====> RESUME FAILED => Wait 55 Seconds  for " + wfSubmit.InstanceId.ToString());
                                // Waits at most 55 seconds for the signal, then releases the store
                                // handle.
                                readyToProceed.WaitOne((new TimeSpan(0, 0, 55)));
                                FreeStore(workfowInstance.InstanceStore, instanceHandle);
                                break;
                            }
                            // Reached only after a successful resume, because the failure path
                            // frees the handle itself before breaking.
                            FreeStore(workfowInstance.InstanceStore, instanceHandle);
                        }
                    }

                    // Status abfragen, ob der Workflow ASKABORT ist. Andernfalls würde bei einem Fehler ChangeInstanceStatus erzeugt, was den Fehler wieder überschreibt.
                    jobInfo = new common_cs.WFJobManagment.DBJobStore(_sysContext).GetJobInfo(wfSubmit.InstanceId.ToString());

                    // A job that ended Interupted or in Error overrides a successful resume, so
                    // Result becomes false even after a successful ResumeBookmark.
                    if (jobInfo != null && (jobInfo.Status == (int)common_cs.JobStatus.Interupted || jobInfo.Status == (int)common_cs.JobStatus.Error)) {
                        retVal.Result = false;
                        retVal.Error = new CManageError(string.Format("Fehler bei der Ausführung des Workflows (SubmitApproval).\nDer Workflow wurde abgebrochen.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.", wfSubmit.InstanceId.ToString(), wfSubmit.VendorId));
                        LogPool.Get(ProductName.ApproveService).WriteLogEntry(LogEntryType.Error, retVal.Error.ErrorMsg);
                        Console.WriteLine(retVal.Error.ErrorMsg);
                    }
                } catch (Exception ex) {
                    // Any exception from validation, the database or the workflow runtime ends
                    // here; the full exception text becomes the returned error message.
                    LogPool.Get(ProductName.ApproveService).WriteLogEntry(LogEntryType.Error, string.Format("Fehler bei der Instanz : {0}  (SubmitApproval) Beschreibung:{1} ", wfSubmit.InstanceId, ex.ToString()));

                    retVal.Result = false;
                    retVal.Error = new CManageError(ex.ToString());
                }
                Console.WriteLine("====> LOCK END  " + wfSubmit.InstanceId.ToString());


            }

            return retVal;
        }
        #endregion
    }
}
