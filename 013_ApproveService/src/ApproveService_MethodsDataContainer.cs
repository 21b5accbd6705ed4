/*
 * Reads approval-workflow jobs over ODBC and turns them into CJobInfo objects and search results
 * for the service. The invited-job methods work in two passes. First they read WFINVITEDUSER rows,
 * joined with SYS_DMS_JOBS and WFPOOL, and merge rows that belong to the same workflow instance.
 * Then, on the still-open connection, they add user display names, workflow flags, client numbers
 * and summary info to each job. GetJobInfo1 builds a similar summary from a document's index
 * fields. GetFields and GetSendedWorkflowsFromRunnings are plain single-query readers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Data;
using System.Data.Odbc;
using Dralalio;
using Dralalio.OCRCreate;
using Dralalio.JournalHandling;
using Dralalio.Common;
using Dralalio.DocEntries;
using Dralalio.Entities;
using Dralalio.Entities.DocEntry;
using Dralalio.Entities.Labels;
using Dralalio.Entities.Naming;
using Dralalio.Entities.OCR;
using Dralalio.Entities.Taxonomy;
using Dralalio.Filter;
using Dralalio.JobManagement;
using Dralalio.Naming;
using Dralalio.Roles;
using Dralalio.Server;
using Dralalio.Server.Log;
using Dralalio.Server.PostArchiveProperty;
using Dralalio.Taxonomy;
using System.Collections;
using UAServiceDS;
using Dralalio.Documents.Fulltext;
using System.Activities.Statements;
using System.ServiceModel.Activities;
using FulltextSearch;
using System.Activities;
using System.ServiceModel.Description;
using Dralalio.Context;
using UAManagement;
using Dralalio.OCRCreate.OCR;
using WELTADOR.ServiceBase;
using UAManagement.FENSAREX;
using UAManagement.FENSAREX.OrgData.Entities;
using Dralalio.OCRCreate.OCR.Interfaces;
using System.Data.Linq;
using Dralalio.Utils;
using Dralalio.DB;
using Dralalio.DB.DataContext;
using Dralalio.OCRCreate.OCRCreator;
using Dralalio.Documents.FulltextSearch;
using UAManagement.Helpers;
using System.Reflection.Emit;
using Dralalio.DB.Contracts;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
        /// <summary>
        /// Builds one CJobInfo for a single workflow instance id, using the same merge and
        /// enrichment steps as GetInvitedJobsWithFilter but without any user, module or postback
        /// filter. If the connection cannot be opened or any step throws, it returns whatever
        /// jobInfo holds at that point, which may be the freshly constructed empty object.
        /// </summary>
        private CJobInfo GetInvitedJobsInfoFromId(string sWFInstanceId)
        {
            PrintInfo(new StackTrace(), new string[] { "WFInstanceId: " + sWFInstanceId });
            CJobInfo jobInfo = new CJobInfo();
            // Create Database Objects
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            // Opening is tried separately so that a failed connection returns the empty jobInfo at
            // once, before any command is built.
            try
            {
                con.Open();
            }
            catch (Exception e)
            {
                return jobInfo;
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            // Every invited user of the instance gives its own row, so one instance can produce
            // several rows that differ only in KUERZEL. The LEFT JOINs keep invitation rows even
            // when no job or pool entry matches, and the matching columns then come back as
            // DBNull.
            cmd.CommandText =
                "SELECT distinct WFINVITEDUSER.WF_INSTANCEID, WFINVITEDUSER.KUERZEL, WFINVITEDUSER.WF_ID, WFINVITEDUSER.TIME_STAMP, WFINVITEDUSER.MODUL, \r\n"+
                "       WFPOOL.NAME, WFINVITEDUSER.VON, WFINVITEDUSER.DOCID,WFINVITEDUSER.HEADER , WFINVITEDUSER.LOCKED, WFINVITEDUSER.EDITOR, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.SOURCEMODUL\r\n"+       
                "       \r\n"+
                "      \r\n"+
                "FROM WFINVITEDUSER\r\n"+
                "\r\n"
                + "LEFT JOIN SYS_DMS_JOBS ON SYS_DMS_JOBS.ID = WFINVITEDUSER.WF_INSTANCEID\r\n"+
                "\r\n"+
                "LEFT JOIN WFPOOL\r\n"+
                "ON WFINVITEDUSER.WF_ID = WFPOOL.SYS_ID\r\n"+
                "\r\n"+
                "where WF_INSTANCEID=?\r\n"+
                "\r\n"+
                ""  // Postback darf nicht herausgefiltert werden
                ;
            // ODBC binds parameters by position, so the empty name does not matter. This value
            // fills the single ? in the WHERE clause.
            cmd.Parameters.AddWithValue("", sWFInstanceId);
            WorkflowManager wfManager = new WorkflowManager(_sysContext);
            OdbcDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                // Rows are folded into one jobInfo. A row with the same instance id and the same
                // HEADER adds its KUERZEL to the list, and a row with another instance id replaces
                // jobInfo completely.
                while (dr.Read())
                {
                    if (jobInfo.WF_INSTANCEID == dr["WF_INSTANCEID"].ToString())
                    {
                        // Rows with a different HEADER for the same instance are skipped, so their
                        // invited user is not added.
                        if (jobInfo.Header.Equals(dr["HEADER"].ToString()))
                        {
                            // This is a substring test on the joined string. For example, with
                            // Kuerzel "ABC" a later row with "AB" is not appended, while "XY"
                            // turns it into "ABC,XY".
                            if (!jobInfo.Kuerzel.Contains(dr["KUERZEL"].ToString()))
                            {
                                jobInfo.Kuerzel = jobInfo.Kuerzel + "," + dr["KUERZEL"].ToString();
                            }
                            // A "G:" prefix in KUERZEL marks an invited group. Once any merged
                            // entry has it, IsGruppe stays true.
                            if (jobInfo.Kuerzel.Contains("G:"))
                            {
                                jobInfo.IsGruppe = true;
                            }
                        }
                    }
                    else
                    {
                        // TryParse always writes its out value, so an empty or unparsable ERSTELLT
                        // leaves DateTime.MinValue here, not the 1900 value.
                        DateTime erstellt = new DateTime(1900, 1, 1);
                        DateTime.TryParse(dr["ERSTELLT"].ToString(), out erstellt);
                        // The direct (int) casts on MODUL, LOCKED and SOURCEMODUL throw on DBNull,
                        // for example when no SYS_DMS_JOBS row matches. The catch below then
                        // returns the previous jobInfo. Time_Stamp takes the job's creation time,
                        // not the invitation's TIME_STAMP.
                        jobInfo = new CJobInfo
                        {
                            WF_INSTANCEID = dr["WF_INSTANCEID"].ToString(),
                            WF_ID = dr["WF_ID"].ToString(),
                            Kuerzel = dr["KUERZEL"].ToString(),
                            Modul = (int)dr["MODUL"],
                            Time_Stamp = erstellt,
                            Name = dr["NAME"].ToString(),
                            ABSENDER = dr["VON"].ToString(),
                            DocID = dr["DOCID"].ToString(),
                            Header = dr["HEADER"].ToString(),
                            IsGruppe = (dr["KUERZEL"].ToString().Contains("G:")),
                            IsLocked = (int)dr["LOCKED"] == 0 ? false : true,
                            Bearbeiter = dr["EDITOR"].ToString(),
                            SourceModul = (int)dr["SOURCEMODUL"]
                        };
                    }
                }
                // The reader is closed here so that the same command and connection can run the
                // lookups that follow.
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
                if (jobInfo != null)
                {
                    // Kuerzel may hold a comma-joined list after merging, and it is passed to the
                    // user lookup exactly as it is.
                    UserInfo userKuerzel = UAManagement.FENSAREX.User.GetById(jobInfo.Kuerzel, con);
                    UserInfo userAbsender = UAManagement.FENSAREX.User.GetById(jobInfo.ABSENDER, con);

                    // A lookup that reports an Error gets the fixed fallback label, so the display
                    // name is always set.
                    if (userKuerzel.Error != null)
                    {
                        jobInfo.Kuerzelname = "Unbekannter Benutzer";
                    }
                    else
                    {
                        jobInfo.Kuerzelname = userKuerzel.CombinedUserString;
                    }

                    if (userAbsender.Error != null)
                    {
                        jobInfo.Absendername = "Unbekannter Benutzer";
                    }
                    else
                    {
                        jobInfo.Absendername = userAbsender.CombinedUserString;
                    }
                    // The editor name is only looked up when an editor is recorded, so
                    // BearbeiterName stays untouched for jobs that are not checked out.
                    if (!string.IsNullOrEmpty(jobInfo.Bearbeiter))
                    {
                        UserInfo userBearbeiter = UAManagement.FENSAREX.User.GetById(jobInfo.Bearbeiter, con);
                        if (userBearbeiter.Error != null)
                        {
                            jobInfo.BearbeiterName = "Unbekannter Benutzer";
                        }
                        else
                        {
                            jobInfo.BearbeiterName = userBearbeiter.CombinedUserString;
                        }
                    }

                    // MandNr Abfragen
                    CWFInfo workflowInfo = GetWorkflow(jobInfo.WF_ID);
                    jobInfo.ContainsUnides = workflowInfo.ContainsUnides;

                    // The command is reused. Its parameters are cleared first so that the old
                    // instance-id binding does not stay in front of the new one.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select MANDNR, KANZLEI, BETRIEBNR from SYS_DMS_JOBS where ID=?";
                    cmd.Parameters.AddWithValue("", jobInfo.WF_INSTANCEID);
                    // -1 marks "no SYS_DMS_JOBS row found". If the query returns nothing, all
                    // three stay at -1 until the branch below.
                    int nMandNr = -1;
                    int nKanzlei = -1;
                    int nBetriebNr = -1;
                    // If any of the three columns is DBNull, the (int) cast throws and control
                    // goes to the catch, which returns jobInfo without Info1.
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        nMandNr = (int)dr["MANDNR"];
                        nKanzlei = (int)dr["KANZLEI"];
                        nBetriebNr = (int)dr["BETRIEBNR"];
                    }
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }
                    jobInfo.MandNr = nMandNr;
                    jobInfo.Kanzlei = nKanzlei;
                    jobInfo.BetriebNr = nBetriebNr;
                    // Info1 is only computed for jobs that have a client number. Without a row,
                    // Kanzlei and BetriebNr are set to 0 while MandNr stays -1.
                    if (nMandNr != -1)
                    {
                        jobInfo.Info1 = wfManager.GetJobInfo1(jobInfo, con);
                    }
                    else
                    {
                        jobInfo.MandNr = -1;
                        jobInfo.Kanzlei = 0;
                        jobInfo.BetriebNr = 0;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure during reading or enrichment returns the partly filled jobInfo. The
                // finally block still closes the reader and the connection.
                return jobInfo;
            }
            finally
            {
                // This runs on every path, including the early return in the catch. The reader is
                // closed before the connection.
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }

            return jobInfo;
        }

        /// <summary>
        /// Lists the running jobs that sKuerzel may work on in module nModul, optionally narrowed
        /// by sFilter. The SQL selects the candidate rows, the loop merges rows per instance and
        /// applies the filter to each new instance, and a second loop enriches the kept jobs the
        /// same way GetInvitedJobsInfoFromId does. UnfilteredCount counts rows that started a new
        /// instance, whether or not the filter kept them.
        /// </summary>
        private CJobInfo[] GetInvitedJobsWithFilter(string sKuerzel, int nModul, string sFilter, out int UnfilteredCount)
        {
            // An out parameter must be assigned before the early return below, so it starts at 0
            // and stays 0 if the connection fails.
            UnfilteredCount = 0;
            PrintInfo(new StackTrace(), new string[] { "Kuerzel: " + sKuerzel, "Modul: " + nModul });
            List<CJobInfo> returnJobs = new List<CJobInfo>();

            // Create Database Objects
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            try
            {
                con.Open();
            }
            catch (Exception e)
            {
                // A connection failure yields an empty array, not an exception.
                return returnJobs.ToArray();
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText =
                "SELECT distinct WFINVITEDUSER.WF_INSTANCEID, WFINVITEDUSER.KUERZEL, WFINVITEDUSER.WF_ID, WFINVITEDUSER.TIME_STAMP, WFINVITEDUSER.MODUL, \r\n"+
                "       WFPOOL.NAME,WFPOOL.WE_PRUEFUNG, WFINVITEDUSER.VON, WFINVITEDUSER.DOCID,WFINVITEDUSER.HEADER , WFINVITEDUSER.LOCKED, WFINVITEDUSER.EDITOR, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.SOURCEMODUL,\r\n"+
                "SYS_DMS_JOBS.POSTBACK_TIMESTAMP, SYS_DMS_JOBS.POSTBACKTYPE, SYS_DMS_JOBS.POSTBACK_REASON, SYS_DMS_JOBS.POSTBACK_TRIGGERTYPE,\r\nSYS_DMS_JOBS.POSTBACK_TIGGERKEY, SYS_DMS_JOBS.MandNr, SYS_DMS_JOBS.kanzlei, SYS_DMS_JOBS.BetriebNr\r\n"+
                "       \r\n"+
                "      \r\n"+
                "FROM WFINVITEDUSER\r\n"+
                "\r\n"
                + "LEFT JOIN SYS_DMS_JOBS ON SYS_DMS_JOBS.ID = WFINVITEDUSER.WF_INSTANCEID\r\n"+
                "\r\n"+
                "LEFT JOIN WFPOOL\r\n"+
                "ON WFINVITEDUSER.WF_ID = WFPOOL.SYS_ID\r\n"+
                "\r\n"+
                "left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER\r\n"+
                "ON (STELLVERTRETER_BENUTZER.KUERZEL = WFINVITEDUSER.KUERZEL )\r\n"+
                "\r\n"+
                "/*left join GRPBEN as GRUPPE_VERTRETENDER*/\r\n"+
                "/*on (GRUPPE_VERTRETENDER.BENKUERZEL=STELLVERTRETER_BENUTZER.KUERZEL)*/\r\n"+
                "\r\n"+
                "left join GRPBEN as STELLVERTRETER_GRUPPE\r\n"+
                "on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)\r\n"+
                "\r\n"+
                "left join GRPBEN as GRUPPE_DIREKT\r\n"+
                "on (GRUPPE_DIREKT.GRPNAME=REPLACE(WFINVITEDUSER.KUERZEL, 'G:', '')) \r\n"+
                "\r\n"+
                "left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER\r\n"+
                "ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)\r\n"+
                "\r\n"+
                "left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE\r\n"+
                "on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)\r\n"+
                "\r\n"+
                "\r\n"+
                "where \r\n"+
                "\r\n"+
                "(MODUL = ? or EDITOR =?) and SYS_DMS_JOBS.POSTBACKTYPE IS NULL\r\n"+
                "and\r\n"+
                "(\r\n"+
                "      /* Fall 1 : Benutzer direkt eingeladen */\r\n"+
                "WFINVITEDUSER.KUERZEL=?\r\n"+
                "    /* Fall 1 ENDE */\r\n"+
                "or \r\n"+
                "\t/* Fall 1.2 Ausgecheckt durch vertretenden Benutzer  */\r\n"+
                "WFINVITEDUSER.EDITOR=?\r\n"+
                "\t/* Fall 1.2 ENDE */\r\n"+
                "or\r\n"+
                "    /* Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe */\r\n"+
                "GRUPPE_DIREKT.BENKUERZEL=?\r\n"+
                "    /* Fall 2 ENDE */\r\n"+
                "or  \r\n"+
                "    /* Fall Vertretung von Benutzern */\r\n"+
                "(\r\n"+
                "(\r\n"+
                "    /* Fall 3 : Eingeladen durch Benutzerstellvertretung */\r\n"+
                "STELLVERTRETER_BENUTZER.NAME=?\r\n"+
                "    /* Fall 3 ENDE */\r\n"+
                "or\r\n"+
                "    /* Fall 4 : Eingeladen durch Gruppenvertretung  */\r\n"+
                "STELLVERTRETER_GRUPPE.BENKUERZEL=?\r\n"+
                "    /* Fall 4 ENDE */\r\n"+
                ")\r\n"+
                "    /* Fall 3 oder 4 ENDE */\r\n"+
                "and\r\n"+
                "    /* Stellvertreterzeitraum für Fall 3 oder 4 */\r\n"+
                "(STELLVERTRETER_BENUTZER.BEGINDATE <= " + CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType) + " and STELLVERTRETER_BENUTZER.ENDDATE >= " + CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType) + ")\r\n"+
                "    /* Stellvertreterzeitraum für Fall 3 oder 4 ENDE */\r\n"+
                ")\r\n"+
                "\r\n"+
                "or\r\n"+
                "    /* Fall 5: Stellvertreter des direkt in der eingeladenen Gruppe enthaltenen Benutzers. (Stellvertreter von Fall 1) */\r\n"+
                "(\r\n"+
                "      (\r\n"+
                "      GRUPPE_DIREKT_STELLVERTRETER.NAME=?\r\n"+
                "      or\r\n"+
                "      GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?\r\n"+
                "      )\r\n"+
                "\r\n"+
                "      and \r\n"+
                "        /* Stellvertreterzeitraum für Fall 5 */\r\n"+
                "      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= " + CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType) + " and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= " + CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType) + ")\r\n"+
                ")\r\n"+
                "    /*Fall 5 ENDE*/\r\n"+
                ")\r\n"+
                "ORDER BY WFINVITEDUSER.TIME_STAMP asc";
            // Nine positional parameters fill the nine ? markers in order: nModul for MODUL, then
            // sKuerzel for EDITOR and for each of the seven case predicates. Adding or moving a ?
            // in the SQL means changing this list to match.
            cmd.Parameters.AddWithValue("", nModul);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", sKuerzel);
            WorkflowManager wfManager = new WorkflowManager(_sysContext);
            OdbcDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    // Schon vorhanden ?
                    IEnumerable<CJobInfo> matchingJobs;
                    // This is a linear search over the jobs collected so far. The lambda reads dr
                    // lazily, so it sees the current row when Count runs just below.
                    matchingJobs = returnJobs.Where<CJobInfo>(c => c.WF_INSTANCEID.Equals(dr["WF_INSTANCEID"].ToString()));

                    // A row for an instance already in the list is only merged into it. The filter
                    // and UnfilteredCount apply only to rows that start a new entry.
                    if (matchingJobs.Count<CJobInfo>() > 0)
                    {
                        CJobInfo currentJob = matchingJobs.First<CJobInfo>();
                        // As in GetInvitedJobsInfoFromId, only rows with the same HEADER add their
                        // KUERZEL, and the containment check is a substring test on the
                        // comma-joined list.
                        if (currentJob.Header.Equals(dr["HEADER"].ToString()))
                        {
                            if (!currentJob.Kuerzel.Contains(dr["KUERZEL"].ToString()))
                            {
                                currentJob.Kuerzel = currentJob.Kuerzel + "," + dr["KUERZEL"].ToString();
                            }
                            if (currentJob.Kuerzel.Contains("G:"))
                            {
                                currentJob.IsGruppe = true;
                            }
                        }
                    }
                    else
                    {
                        // Filtern :

                        bool matchesFilter = true;
                        // An empty or whitespace filter keeps every new instance. GetInvitedJobs
                        // relies on this by passing string.Empty.
                        if (!String.IsNullOrWhiteSpace(sFilter))
                        {

                            // Columns from SYS_DMS_JOBS may be DBNull because of the LEFT JOIN.
                            // The as int? casts turn them into defaults: 0 for SOURCEMODUL,
                            // Kanzlei and BetriebNr, and -1 for MandNr.
                            BoolResult result = MatchIndexToFilter(dr["WF_INSTANCEID"].ToString(),
                                (dr["SOURCEMODUL"] as int?) ?? 0, (dr["MandNr"] as int?) ?? -1, (dr["Kanzlei"] as int?) ?? 0, (dr["BetriebNr"] as int?) ?? 0,
                                dr["DOCID"].ToString(),
                                sFilter);

                            // If the index match reports an Error, matchesFilter keeps its
                            // starting value true, so the row is kept rather than dropped.
                            if (result.Error == null)
                            {

                                matchesFilter = result.Result;

                            }
                            // If the index match fails, the workflow name is tried as a
                            // case-insensitive substring. For example, filter "rech" matches NAME
                            // "Rechnung".
                            if (matchesFilter == false && dr["NAME"].ToString().ToUpper().Contains(sFilter.ToUpper()))
                            {
                                matchesFilter = true;
                            }

                        }

                        if (matchesFilter)
                        {

                            // The job is filled field by field. Unlike GetInvitedJobsInfoFromId,
                            // SOURCEMODUL and WE_PRUEFUNG here accept DBNull, while MODUL and
                            // LOCKED still use direct (int) casts.
                            CJobInfo jobInfo = new CJobInfo();
                            jobInfo.WF_INSTANCEID = dr["WF_INSTANCEID"].ToString();
                            jobInfo.WF_ID = dr["WF_ID"].ToString();
                            jobInfo.Kuerzel = dr["KUERZEL"].ToString();
                            jobInfo.Modul = (int)dr["MODUL"];
                            DateTime erstellt = new DateTime(1900, 1, 1);
                            DateTime.TryParse(dr["ERSTELLT"].ToString(), out erstellt);
                            jobInfo.Time_Stamp = erstellt;
                            jobInfo.Name = dr["NAME"].ToString();
                            jobInfo.ABSENDER = dr["VON"].ToString();
                            jobInfo.DocID = dr["DOCID"].ToString();
                            jobInfo.Header = dr["HEADER"].ToString();
                            jobInfo.IsGruppe = (dr["KUERZEL"].ToString().Contains("G:"));
                            jobInfo.IsLocked = (int)dr["LOCKED"] == 0 ? false : true;
                            // A missing WE_PRUEFUNG counts as 0 and gives false. Any non-zero
                            // value gives true.
                            jobInfo.WEPruefung = ((dr["WE_PRUEFUNG"] as int?) ?? 0) == 0 ? false : true;
                            jobInfo.Bearbeiter = dr["EDITOR"].ToString();
                            jobInfo.SourceModul = (dr["SOURCEMODUL"] as int?) ?? 0;
                            returnJobs.Add(jobInfo);
                        }
                        // This counts inside the new-instance branch. An instance the filter
                        // rejected is not in returnJobs, so a later row with the same id comes
                        // back here and is counted again.
                        UnfilteredCount++;
                    }
                }
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }

                // Enrichment runs only after the reader is closed, because every job issues
                // further queries on the same connection. The steps are user names, workflow
                // flags, then client numbers and Info1.
                foreach (CJobInfo jobInfo in returnJobs)
                {

                    UserInfo userKuerzel = UAManagement.FENSAREX.User.GetById(jobInfo.Kuerzel, con);
                    UserInfo userAbsender = UAManagement.FENSAREX.User.GetById(jobInfo.ABSENDER, con);

                    if (userKuerzel.Error != null)
                    {
                        jobInfo.Kuerzelname = "Unbekannter Benutzer";
                    }
                    else
                    {
                        jobInfo.Kuerzelname = userKuerzel.CombinedUserString;
                    }

                    if (userAbsender.Error != null)
                    {
                        jobInfo.Absendername = "Unbekannter Benutzer";
                    }
                    else
                    {
                        jobInfo.Absendername = userAbsender.CombinedUserString;
                    }

                    if (!string.IsNullOrEmpty(jobInfo.Bearbeiter))
                    {
                        UserInfo userBearbeiter = UAManagement.FENSAREX.User.GetById(jobInfo.Bearbeiter, con);
                        if (userBearbeiter.Error != null)
                        {
                            jobInfo.BearbeiterName = "Unbekannter Benutzer";
                        }
                        else
                        {
                            jobInfo.BearbeiterName = userBearbeiter.CombinedUserString;
                        }
                    }
                    // MandNr Abfragen
                    CWFInfo workflowInfo = GetWorkflow(jobInfo.WF_ID);
                    jobInfo.ContainsUnides = workflowInfo.ContainsUnides;

                    // The reused command gets its parameters cleared before the new
                    // single-parameter query, otherwise the nine old bindings would stay in front
                    // of the new one.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select MANDNR, KANZLEI, BETRIEBNR from SYS_DMS_JOBS where ID=?";
                    cmd.Parameters.AddWithValue("", jobInfo.WF_INSTANCEID);
                    int nMandNr = -1;
                    int nKanzlei = -1;
                    int nBetriebNr = -1;
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        nMandNr = (int)dr["MANDNR"];
                        nKanzlei = (int)dr["KANZLEI"];
                        nBetriebNr = (int)dr["BETRIEBNR"];
                    }
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }
                    jobInfo.MandNr = nMandNr;
                    jobInfo.Kanzlei = nKanzlei;
                    jobInfo.BetriebNr = nBetriebNr;
                    // A -1 MandNr means no job row was found. Such a job gets Kanzlei and
                    // BetriebNr set to 0 and no Info1, while jobs with a row get Info1 from
                    // WorkflowManager.
                    if (nMandNr != -1)
                    {
                        jobInfo.Info1 = wfManager.GetJobInfo1(jobInfo, con);
                    }
                    else
                    {
                        jobInfo.MandNr = -1;
                        jobInfo.Kanzlei = 0;
                        jobInfo.BetriebNr = 0;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception at any point returns the jobs collected so far, including ones that
                // were only partly enriched.
                return returnJobs.ToArray();
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }

            return returnJobs.ToArray();
        }

        /// <summary>
        /// This is the unfiltered variant. It passes an empty filter so that every matching
        /// instance is returned, and it drops the count.
        /// </summary>
        public CJobInfo[] GetInvitedJobs(string sKuerzel, int nModul)
        {
            PrintInfo(new StackTrace(), new string[] { "Kuerzel: " + sKuerzel, "Modul: " + nModul });
            List<CJobInfo> returnJobs = new List<CJobInfo>();
            int unfilteredCount = 0;

            // The out count has to be received into a local variable, but it is not used further.
            returnJobs.AddRange(GetInvitedJobsWithFilter(sKuerzel, nModul, string.Empty, out unfilteredCount)); // leeren filter

            return returnJobs.ToArray();
        }

        /// <summary>
        /// Returns the names of all groups that contain the given user, using a connection the
        /// caller has already opened and still owns. The connection is not closed here. If the
        /// query fails, the groups read so far are returned.
        /// </summary>
        private List<string> GetGroupsFromKuerzel(string sKuerzel, OdbcConnection con)
        {
            List<string> retList = new List<string>();
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText =
                "Select GRPNAME from GRPBEN where BENKUERZEL=?";
            cmd.Parameters.AddWithValue("", sKuerzel);
            OdbcDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    retList.Add(dr["GRPNAME"].ToString());
                }
            }
            catch (Exception e)
            {
                return retList;
            }
            finally
            {
                // Only the reader is released here. The connection stays open for the caller.
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
            }
            return retList;
        }
        /// <summary>
        /// Fills jobInfo.Info1 with display values (supplier, amount, invoice date, invoice number)
        /// taken from the index of the job's document. Each entry is added only if its index field
        /// exists and is not empty. InfoExt is reset to an empty dictionary. The connection must
        /// already be open, and each Info1 key is added at most once per call, so Add does not see
        /// duplicate keys.
        /// </summary>
        private void GetJobInfo1(CJobInfo jobInfo, OdbcConnection con)
        {
            // The document index is read through the given connection. Everything below depends on
            // its IndexFields dictionary.
            UDDocIndex docIndex = new UDDocIndex(_sysContext);
            docIndex.LoadFromDB(_sysContext, jobInfo.DocID, con);
            jobInfo.Info1 = new Dictionary<string, string>();
            jobInfo.InfoExt = new Dictionary<string, string>();

            // Kontoangabe erfassen
            if (docIndex.IndexFields.ContainsKey("Konto"))
            {
                string sKonto = string.Empty;
                docIndex.IndexFields.TryGetValue("Konto", out sKonto);
                // The supplier lookup needs the job's client numbers, so SYS_DMS_JOBS is read
                // first, and the three numbers are also stored on jobInfo.
                if (!string.IsNullOrEmpty(sKonto))
                {
                    // Kontobezeichnung holen
                    OdbcCommand cmd = new OdbcCommand("", con);
                    // If this query returns no row, the description stays empty, the job's client
                    // numbers are left unchanged, and the entry is still written below with the
                    // account number alone.
                    cmd.CommandText = "select MANDNR, KANZLEI, BETRIEBNR from SYS_DMS_JOBS where ID=?";
                    cmd.Parameters.AddWithValue("", jobInfo.WF_INSTANCEID);
                    OdbcDataReader dr = cmd.ExecuteReader();
                    string sKontoBezeichnung = string.Empty;

                    if (dr.Read())
                    {
                        int nMandNr = (int)dr["MANDNR"];
                        int nKanzlei = (int)dr["KANZLEI"];
                        int nBetriebNr = (int)dr["BETRIEBNR"];
                        jobInfo.MandNr = nMandNr;
                        jobInfo.Kanzlei = nKanzlei;
                        jobInfo.BetriebNr = nBetriebNr;

                        if (!dr.IsClosed)
                        {
                            dr.Close();
                        }

                        cmd.Parameters.Clear();
                        // The supplier is matched on the job's client numbers, the configured
                        // accounting system taken as an integer, and the account number from the
                        // index.
                        cmd.CommandText = "select BEZEICHNUNG from LIEFERANTEN where MANDNR=? AND KANZLEI=? AND BETRIEBNR=? AND FIBU=? AND NR=?";
                        cmd.Parameters.AddWithValue("", nMandNr);
                        cmd.Parameters.AddWithValue("", nKanzlei);
                        cmd.Parameters.AddWithValue("", nBetriebNr);
                        cmd.Parameters.AddWithValue("", (int)_sysContext.Data.Fibu);
                        cmd.Parameters.AddWithValue("", sKonto);

                        dr = cmd.ExecuteReader();
                        if (dr.Read())
                        {
                            sKontoBezeichnung = dr["BEZEICHNUNG"].ToString();
                        }
                        if (!dr.IsClosed)
                        {
                            dr.Close();
                        }
                    }

                    // For example, description "Bürobedarf" and account "70001" give "Bürobedarf
                    // (70001)". A missing description gives " (70001)".
                    jobInfo.Info1.Add("Lieferant", sKontoBezeichnung + " (" + sKonto + ")");
                }
            }

            // Umsatz erfassen
            if (docIndex.IndexFields.ContainsKey("Umsatz"))
            {
                string sBetrag = string.Empty;
                docIndex.IndexFields.TryGetValue("Umsatz", out sBetrag);
                double dBetrag = 0;
                // The raw index text is what gets shown. Parsing is used only to detect a negative
                // value.
                if (!string.IsNullOrEmpty(sBetrag))
                {
                    if (double.TryParse(sBetrag, out dBetrag))
                    {
                        // A negative amount loses its first character, which drops the minus sign.
                        // For example, "-12,50" becomes "12,50". The double parse follows the
                        // thread's current culture.
                        if (dBetrag < 0)
                        {
                            sBetrag = sBetrag.Substring(1);
                        }
                    }
                    jobInfo.Info1.Add("Betrag", sBetrag);
                    if (docIndex.IndexFields.ContainsKey("Währung"))
                    {
                        string sWaehrung = string.Empty;
                        docIndex.IndexFields.TryGetValue("Währung", out sWaehrung);
                        // The currency is appended to the already stored amount. For example,
                        // "12,50" with currency "EUR" becomes "12,50 EUR".
                        jobInfo.Info1["Betrag"] = jobInfo.Info1["Betrag"] + " " + sWaehrung;
                    }
                }
            }
            if (docIndex.IndexFields.ContainsKey("Datum"))
            {
                string sDatum = String.Empty;
                docIndex.IndexFields.TryGetValue("Datum", out sDatum);
                if (!string.IsNullOrEmpty(sDatum))
                {
                    DateTime Datum = DateTime.MinValue;
                    // If the date cannot be parsed, TryParse leaves DateTime.MinValue, which the
                    // dd.MM.yy format shows as "01.01.01".
                    DateTime.TryParse(sDatum, out Datum);
                    jobInfo.Info1.Add("Rechnungsdatum", Datum.ToString("dd.MM.yy", _sysContext.Data.CurrentCultureInfo));
                }
            }

            // The index field that holds the invoice number depends on the configured accounting
            // system. Values not listed in this switch add no invoice number.
            switch (_sysContext.Data.Fibu)
            {
                case FIBU.Alle:
                case FIBU.Buchhaltung:
                case FIBU.Loga:
                case FIBU.orgaMEX:
                case FIBU.PS_Office:
                    // falls vorhanden in Belegfeld 1
                    if (docIndex.IndexFields.ContainsKey("Belegfeld 1"))
                    {
                        string sRechnungsNr = string.Empty;
                        docIndex.IndexFields.TryGetValue("Belegfeld 1", out sRechnungsNr);
                        if (!string.IsNullOrEmpty(sRechnungsNr))
                        {
                            jobInfo.Info1.Add("Rechnungsnummer", sRechnungsNr);
                        }
                    }
                    break;
                // For DATEV the invoice number is read from "Beleg/2" instead of "Belegfeld 1".
                case FIBU.DATEV:
                    if (docIndex.IndexFields.ContainsKey("Beleg/2"))
                    {
                        string sRechnungsNr = string.Empty;
                        docIndex.IndexFields.TryGetValue("Beleg/2", out sRechnungsNr);
                        if (!string.IsNullOrEmpty(sRechnungsNr))
                        {
                            jobInfo.Info1.Add("Rechnungsnummer", sRechnungsNr);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns every distinct field name from FELDER in sorted order. This method has no catch,
        /// so connection or query errors reach the caller, and the using blocks still close the
        /// reader and the connection.
        /// </summary>
        public string[] GetFields()
        {
            List<string> kuerzelList = new List<string>();
            // Create Database Objects
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText =
                    "SELECT distinct NAME FROM FELDER order by NAME";
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {

                    while (dr.Read())
                    {
                        kuerzelList.Add(dr["NAME"].ToString());
                    }
                }
            }
            return kuerzelList.ToArray();
        }
        /// <summary>
        /// Lists the jobs with SERVERTYP 4 that were sent by sAbsender and created between the two
        /// bounds. When sSearchText is not blank, the list is narrowed to jobs whose full text
        /// matches it. Each hit becomes a FulltextSearchResult that carries only the job id. The
        /// connection must already be open and is not closed here.
        /// </summary>
        private FulltextSearchResult[] GetSendedWorkflowsFromRunnings(
            string sAbsender, string sSearchText, string sValidFrom, string sValidTo,
            OdbcConnection con)
        {
            List<FulltextSearchResult> returnList = new List<FulltextSearchResult>();

            OdbcCommand cmd = new OdbcCommand("", con);

            // Blank search text skips the CONTAINS predicate, so the date range and the sender
            // alone decide the result.
            if (string.IsNullOrWhiteSpace(sSearchText))
            {
                // sValidFrom and sValidTo are inserted into the SQL text as they are, not bound as
                // parameters. Callers must therefore pass expressions the database accepts
                // directly, such as quoted date literals or function calls.
                cmd.CommandText = string.Format(
                    "select * from SYS_DMS_JOBS where " +
                       "UserId=? and SERVERTYP=4 and (SYS_DMS_JOBS.Erstellt >= {0} and SYS_DMS_JOBS.Erstellt <= {1})", sValidFrom, sValidTo);

                cmd.Parameters.AddWithValue("", sAbsender);

            }
            else
            {
                // CONTAINS is the database's full-text predicate on VOLLTEXT. The two ? markers
                // are bound in order: sender first, then search text.
                cmd.CommandText =
                    string.Format(
                    "select * from SYS_DMS_JOBS where " +
                       "UserId=? and SERVERTYP=4 and CONTAINS(VOLLTEXT,?)" +
                        " and (SYS_DMS_JOBS.Erstellt >= {0} and SYS_DMS_JOBS.Erstellt <= {1})", sValidFrom, sValidTo);
                cmd.Parameters.AddWithValue("", sAbsender);
                cmd.Parameters.AddWithValue("", sSearchText);
            }

            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // Each hit gets the fixed status 4096. Only the job id is taken from the row,
                    // even though the query reads every column.
                    returnList.Add(new FulltextSearchResult()
                    {
                        InstanceId = dr["ID"].ToString(),
                        Status = 4096,
                    });
                }
            }
            return returnList.ToArray();
        }
    }
}
