/*
 * Static helpers that read and write job-archive data over a caller-supplied ODBC connection. The
 * data forms a tree: SYS_JOBS rows, activity rows in SYS_JOBS_ARCHIV_ACTIVITY linked by JOB_ID,
 * and heft rows in SYS_JOBS_ARCHIV_ACTIVITY_HEFT linked by ACTIVITY_ID. The heft rows point to
 * SYS_SUCHTAB entries through ARCHIV_ID. Writers insert an activity, attach heft rows to it and
 * can later rewrite its END_TIME. Readers rebuild the job > activity > heft tree, either from one
 * joined query filtered by user rights (GetByUserId) or from one query per level (GetById).
 * Methods report failure differently: through a BoolResult carrying a CManageError, by returning
 * null, or with an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Helpers;

namespace UAManagement.Jobs
{
    /// <summary>
    /// Every member is static, and the public constructor creates an object with no state; each
    /// method works only on the OdbcConnection it receives.
    /// </summary>
    public class JobArchiv
    {
        public JobArchiv()
        {
        }

        /// <summary>
        /// Inserts one activity row for a job with its start and end time. Result is true when the
        /// insert affects a row, and zero affected rows give Result false with an error. Any
        /// exception returns null instead of a BoolResult, so callers must check for null before
        /// reading Result.
        /// </summary>
        public static BoolResult CreateActivityItem(String sACTIVITY_ID, string sJOB_ID, DateTime dtSTART_TIME, DateTime dtEND_TIME, String sDescription, OdbcConnection con)
        {
            var returnValue = new BoolResult(false, null);
            try
            {
                // ODBC placeholders are positional '?', so parameter names stay empty and the
                // AddWithValue order must match the column list exactly.
                var cmd = new OdbcCommand("", con);
                cmd.CommandText = "insert into SYS_JOBS_ARCHIV_ACTIVITY(ACTIVITY_ID, JOB_ID, START_TIME, END_TIME, DESCRIPTION) values (?,?,?,?,?)";
                cmd.Parameters.AddWithValue("", sACTIVITY_ID);
                cmd.Parameters.AddWithValue("", sJOB_ID);
                cmd.Parameters.AddWithValue("", dtSTART_TIME);
                cmd.Parameters.AddWithValue("", dtEND_TIME);
                cmd.Parameters.AddWithValue("", sDescription);
                if (cmd.ExecuteNonQuery() == 0)
                {
                    returnValue.Error = new CManageError("Fehler beim Hinzufügen des JobArchiv Eintrags in die Datenbank.");
                }
                else
                {
                    returnValue.Result = true;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return returnValue;
        }


        /// <summary>
        /// Overwrites END_TIME of the activity with the given ID. An unknown ID updates zero rows
        /// and yields Result false with an error. An exception also yields Result false, with the
        /// exception text appended to the message, so unlike CreateActivityItem this method never
        /// returns null.
        /// </summary>
        public static BoolResult UpdateActivityItemEndTime(String sACTIVITY_ID, DateTime dtEND_TIME, OdbcConnection con)
        {
            var returnValue = new BoolResult(false, null);

            try
            {
                var cmd = new OdbcCommand("", con);
                cmd.CommandText = "update SYS_JOBS_ARCHIV_ACTIVITY set END_TIME=? where ACTIVITY_ID=?";
                // Values follow the order of the placeholders: END_TIME from the set clause first,
                // then ACTIVITY_ID from the where clause.
                cmd.Parameters.AddWithValue("", dtEND_TIME);
                cmd.Parameters.AddWithValue("", sACTIVITY_ID);
                if (cmd.ExecuteNonQuery() == 0)
                {
                    returnValue.Error = new CManageError("Fehler beim Aktualisieren des Eintrags.");
                    return returnValue;
                }
                else { returnValue.Result = true; }
            }
            catch (Exception er)
            {
                returnValue.Error = new CManageError("Fehler beim Aktualisieren des Eintrags." + er.ToString());
                return returnValue;
            }
            return returnValue;
        }

        /// <summary>
        /// Inserts one heft row linked to an activity through ACTIVITY_ID. nPOS is stored as POS,
        /// which both readers use to order hefts within an activity. Failures are handled as in
        /// CreateActivityItem: zero affected rows give an error, and an exception returns null.
        /// </summary>
        public static BoolResult CreateJobArchivHeftItem(String sACTIVITY_ID, string sHEFT_ID, string sARCHIV_ID, string sHEFT_NAME, int nPOS, OdbcConnection con)
        {
            var returnValue = new BoolResult(false, null);
            try
            {
                var cmd = new OdbcCommand("", con);
                cmd.CommandText = "insert into SYS_JOBS_ARCHIV_ACTIVITY_HEFT(ID, ACTIVITY_ID, HEFT_ID, ARCHIV_ID, HEFT_NAME, POS) values (?,?,?,?,?,?)";
                // The row key is a fresh GUID with hyphens removed and upper-cased, turning the
                // 36-character 8-4-4-4-12 form into 32 uppercase hex characters.
                cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString().Replace("-", "").ToUpper());
                cmd.Parameters.AddWithValue("", sACTIVITY_ID);
                cmd.Parameters.AddWithValue("", sHEFT_ID);
                cmd.Parameters.AddWithValue("", sARCHIV_ID);
                cmd.Parameters.AddWithValue("", sHEFT_NAME);
                cmd.Parameters.AddWithValue("", nPOS);
                if (cmd.ExecuteNonQuery() == 0)
                {
                    returnValue.Error = new CManageError("Fehler beim Hinzufügen des JobArchivHeftItem Eintrags in die Datenbank.");
                }
                else
                {
                    returnValue.Result = true;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return returnValue;
        }

        /// <summary>
        /// Removes all job-tracking data for the given nMandNr and nKanzlei, deleting heft rows,
        /// then activity rows, then SYS_JOBS rows. Result starts true and turns false with an error
        /// only on an exception, so deleting zero rows still counts as success.
        /// </summary>
        public static BoolResult DeleteByMandantFromArc(int nMandNr, int nKanzlei,Dralalio.Context.FIBU fibu, OdbcConnection con)
        {
            // This method is the only one here that opens the connection itself; the other methods
            // run their commands on the connection as they receive it.
            UAManagement.Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            
            BoolResult returnValue = new BoolResult(true,null);
            int nCount = 0;
            try
            {
                var cmd = new OdbcCommand("", con);
                // Child rows go first because both child deletes find their rows through SYS_JOBS.
                // If the SYS_JOBS rows were removed earlier, these subqueries would match nothing
                // and the child rows would remain.
                cmd.CommandText = @"delete from SYS_JOBS_ARCHIV_ACTIVITY_HEFT where 
ACTIVITY_ID in (
	select ACTIVITY_ID  from SYS_JOBS_ARCHIV_ACTIVITY where 
		JOB_ID in (
				select ID from SYS_JOBS where MandNr=? and Kanzlei=?
				)
)";
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                // Affected row counts are only written to the console and do not change the
                // result.
                nCount = cmd.ExecuteNonQuery();
                Console.WriteLine("Rows : {0}", nCount);
                
                var cmd2 = new OdbcCommand("", con);
                cmd2.CommandText = @"delete from SYS_JOBS_ARCHIV_ACTIVITY where 
JOB_ID in (
	select ID from SYS_JOBS where MandNr=? and Kanzlei=? 
)";
                cmd2.Parameters.AddWithValue("", nMandNr);
                cmd2.Parameters.AddWithValue("", nKanzlei);
                nCount = cmd2.ExecuteNonQuery();
                Console.WriteLine("Rows : {0}", nCount);
                
                var cmd3 = new OdbcCommand("", con);
                // The three statements run without a transaction. If this one throws, the heft and
                // activity rows already deleted stay deleted while Result reports false.
                cmd3.CommandText = "delete from SYS_JOBS where MandNr=? and Kanzlei=? ";
                cmd3.Parameters.AddWithValue("", nMandNr);
                cmd3.Parameters.AddWithValue("", nKanzlei);
                nCount = cmd3.ExecuteNonQuery();
                Console.WriteLine("Rows : {0}", nCount);
            }
            catch (Exception err)
            {
                returnValue.Result = false;
                returnValue.Error = new CManageError("Fehler beim Löschen der Mandantenbezogenen Job-Tracking-Daten.\nDetails: " + err.ToString());
            }
            return returnValue;

        }

        #region JobViewer

        /// <summary>
        /// Holds a few SYS_SUCHTAB columns of an archived-job entry: the entry's own UID_THIS, its
        /// UID_HEFT and A_NAME.
        /// </summary>
        public class HeftViewerBaseInfo
        {
            public string UID_THIS { get; set; }
            public string UID_HEFT { get; set; }
            public string A_NAME { get; set; }
        }

        /// <summary>
        /// Looks up a SYS_SUCHTAB row by UID_THIS, restricted to ARO SYSTEM:JOBS:ARCHIVIERT, and
        /// maps the first match. Returns null both when no row matches and when any exception
        /// occurs, so a null result does not tell absence from failure.
        /// </summary>
        public static HeftViewerBaseInfo GetHeftViewerBaseInfo(string sUID_THIS, OdbcConnection con)
        {
            HeftViewerBaseInfo r = null;

            try
            {
                var cmd = new OdbcCommand(@"select UID_THIS, A_NAME, UID_HEFT from SYS_SUCHTAB where UID_THIS=? and ARO=?", con);
                cmd.Parameters.AddWithValue("", sUID_THIS);
                cmd.Parameters.AddWithValue("", "SYSTEM:JOBS:ARCHIVIERT");
                using (var rdr = cmd.ExecuteReader())
                    if (rdr.Read())
                    {
                        r = new HeftViewerBaseInfo();
                        // UID_THIS is copied from the argument, which the where clause matched,
                        // and is not read back from the reader.
                        r.UID_THIS = sUID_THIS;
                        r.UID_HEFT = rdr["UID_HEFT"].ToString();
                        r.A_NAME = rdr["A_NAME"].ToString();
                    }
            }
            catch (Exception)
            {
                r = null;
            }
            return r;
        }

        /// <summary>
        /// Returns true only if a SYS_SUCHTAB row with this UID_THIS carries the ARO
        /// SYSTEM:JOBS:ARCHIVIERT. Both "no match" and any exception give false.
        /// </summary>
        public static bool IsUIDFromJobArchivARO(string sUID_THIS, OdbcConnection con)
        {
            bool bReturn = false;
            try
            {
                var cmd = new OdbcCommand(@"select ARO from SYS_SUCHTAB where UID_THIS=? and ARO=?", con);
                cmd.Parameters.AddWithValue("", sUID_THIS);
                cmd.Parameters.AddWithValue("", "SYSTEM:JOBS:ARCHIVIERT");
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        bReturn = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return bReturn;
        }


        /// <summary>
        /// Returns the jobs created between validFrom and validTo, both bounds inclusive, each with
        /// its archive activities and their hefts. Non-administrators see only jobs addressed to
        /// their short name or to one of their groups, or created by them. Administrators see every
        /// job in the range. A non-blank sFulltextSearch adds a full-text filter on
        /// SYS_SUCHTAB.VOLLTEXT. Any exception discards everything read so far and yields an empty
        /// array.
        /// </summary>
        public static JSJobArcInfo[] GetByUserId(
            String sKuerzel,
            FIBU fibu,
            DateTime validFrom, DateTime validTo,
            DBType dbtype,
            string sFulltextSearch,
            OdbcConnection con
        )
        {
            var result = new List<JSJobArcInfo> { };

            String sWhere = string.Empty;
            var cmd = new OdbcCommand("", con);
            // Administrator membership decides the shape of the where clause below, and with it
            // the number and order of the positional parameters.
            var isAdminGroupsOfUser = FENSAREX.Gruppe.IsUserInGroup(sKuerzel, "Administratoren", con);

            string sParameterInsert = "";
            // The date bounds are spliced into the SQL as text instead of being bound as
            // parameters. For MSSQL they become convert(datetime,'yyyy-MM-dd HH:mm:ss',20), where
            // style 20 is the ODBC canonical format. For every other dbtype they become a quoted
            // literal in the same format.
            if (dbtype == DBType.MSSQL)
            {
                sParameterInsert = "convert(datetime,'{0}',20)";
            }
            else
            {
                sParameterInsert = "'{0}'";
            }
            string sParameterFrom = String.Format(sParameterInsert, validFrom.ToString("yyyy-MM-dd HH:mm:ss"));
            string sParameterTo = String.Format(sParameterInsert, validTo.ToString("yyyy-MM-dd HH:mm:ss"));


            // Die Jobs  
            if (isAdminGroupsOfUser.Result == false) /// Kein Administrator -> nur eigene Jobs und Jobs an die eigenen Gruppen
            {
                // Collects the recipient conditions: one AN = ? for the user's own short name plus
                // one per group name. Each condition's value is added in the same order as the
                // condition itself.
                var sAndN = new List<string>();
                // This parenthesis is not closed here. The final where wrapper supplies its
                // closing ')', and the extra ')' after the date range closes the wrapper's opening
                // '('. The net clause is (date range) [and full-text] and (AN = ? or ... or UserId
                // = ?).
                sWhere = "(";

                cmd.Parameters.AddWithValue("", sKuerzel);
                sAndN.Add("AN = ?");
                var groups = FENSAREX.Gruppe.GetByUser(sKuerzel, false, con);
                // If the group lookup returns null or has no Result, only the user's own AN
                // condition and the UserId condition remain.
                if (groups != null && groups.Result != null)
                {
                    foreach (var group in groups.Result)
                    {
                        sAndN.Add("AN = ?");
                        cmd.Parameters.AddWithValue("", group.NAME);
                    }
                }
                sWhere += string.Join(" or ", sAndN.ToArray());
                sWhere += " or UserId=?";

                // UserId = ? also admits jobs the user created. Its value is the last parameter in
                // this branch.
                cmd.Parameters.AddWithValue("", sKuerzel);
                if (string.IsNullOrWhiteSpace(sFulltextSearch))
                {
                    sWhere = String.Format(" (SYS_JOBS.Erstellt >= {0} and SYS_JOBS.Erstellt <= {1})) and {2}", sParameterFrom, sParameterTo, sWhere);
                }
                else
                {
                    // The full-text placeholder comes before the recipient placeholders in the SQL
                    // text, so its value is inserted at index 0 instead of being appended. With
                    // two groups the order becomes: search text, kuerzel, group 1, group 2,
                    // kuerzel.
                    cmd.Parameters.Insert(0, new OdbcParameter("", sFulltextSearch));
                    // This branch uses the CONTAINS(column, ?) form for every dbtype, unlike the
                    // administrator branch below.
                    sWhere = String.Format("  (SYS_JOBS.Erstellt >= {0} and SYS_JOBS.Erstellt <= {1})) and  CONTAINS(SYS_SUCHTAB.VOLLTEXT,?) and {2}", sParameterFrom, sParameterTo, sWhere);
                }
            }
            else
            {
                // Wenn Adminstrators -> Alle Jobs 
                if (string.IsNullOrWhiteSpace(sFulltextSearch))
                {
                    // Administrators get only the date range, with no recipient conditions.
                    sWhere = String.Format("  (SYS_JOBS.Erstellt >= {0} and SYS_JOBS.Erstellt <= {1})", sParameterFrom, sParameterTo);
                }
                else
                {
                    // This branch has just one placeholder in the where clause, so appending the
                    // value is enough.
                    cmd.Parameters.AddWithValue("", sFulltextSearch);
                    // Full-text syntax differs by database. MySQL uses MATCH ... AGAINST in
                    // boolean mode. Oracle's CONTAINS returns a score, so it is compared with > 0.
                    // Every other dbtype uses the predicate form CONTAINS(column, ?).
                    if (dbtype == DBType.MYSQL)
                    {
                        sWhere = String.Format("  (SYS_JOBS.Erstellt >= {0} and SYS_JOBS.Erstellt <= {1}) and  MATCH SYS_SUCHTAB.VOLLTEXT AGAINST (? IN BOOLEAN MODE)", sParameterFrom, sParameterTo);
                    }
                    else
                    {
                        if (dbtype == DBType.ORACLE)
                        {
                            sWhere = String.Format("  (SYS_JOBS.Erstellt >= {0} and SYS_JOBS.Erstellt <= {1}) and  CONTAINS (SYS_SUCHTAB.VOLLTEXT,?)>0", sParameterFrom, sParameterTo);
                        }
                        else
                        {
                            sWhere = String.Format("  (SYS_JOBS.Erstellt >= {0} and SYS_JOBS.Erstellt <= {1}) and  CONTAINS(SYS_SUCHTAB.VOLLTEXT,?)", sParameterFrom, sParameterTo);
                        }
                    }
                }
            }


            // where muss so angehag sein wegen :MANDANTENRECHTE.MANDANT is not NULL
            // only JOBS which MANDANT are the logged in USER is WFMODUL any other is JOB is shown without any access
            sWhere = String.Format(" where  ({0}) and ((MANDANTENRECHTE.MANDANT is not NULL and SYS_JOBS.WfModul=0) or SYS_JOBS.WfModul=1)", sWhere);


            // Holds the job currently being filled while rows are read. Activities are attached to
            // whichever job was created last.
            var jobArchivInfo = new JSJobArcInfo();

            try
            {
                // FIBU is inserted twice as an integer literal through {0} and {1}, and {2} is the
                // where clause. The left joins keep jobs with no activity, heft or search entry,
                // leaving NULLs in those columns. The final filter keeps WfModul 0 jobs only when
                // a MANDANTENRECHTE row for this user joined, keeps WfModul 1 jobs always, and
                // drops every other WfModul. The ordering keeps each job's rows together so the
                // loop can detect changes of ID.
                string sSQL = string.Format(@"select SYS_JOBS.ID as JOB_ID,
SYS_JOBS.MandNr,
SYS_JOBS.Kanzlei,
SYS_JOBS.BetriebNr,
SYS_JOBS.FolderID,
SYS_JOBS.CompanyId,
SYS_JOBS.WfModul,
SYS_JOBS.ZielARO,
SYS_JOBS.Status,
SYS_JOBS.Info,
SYS_JOBS.UserId,
SYS_JOBS.An,
SYS_JOBS.EmpfaengerArt, 
SYS_JOBS.Erstellt,
SYS_JOBS.Betreff,
SYS_JOBS.SECURITYTOKEN,
SYS_JOBS.EXTMETADATA,
SYS_JOBS.NEXTWORKFLOW,
SYS_JOBS.SERVERTYP,
SYS_JOBS.WFCOMPLETEDSTATUS,
SYS_JOBS.WF_ID,
SYS_JOBS.SOURCEMODUL,
SYS_JOBS.SERVER_ID,
SYS_JOBS.StatusMessage,
SYS_SUCHTAB.VOLLTEXT as VOLLTEXT,
SYS_JOBS.Beendet,
SYS_SUCHTAB.A_NAME,
SYS_SUCHTAB.A_ZEIT,
SYS_SUCHTAB.A_DATUM,
SYS_JOBS_ARCHIV_ACTIVITY.ACTIVITY_ID as SYS_JOBS_ARCHIV_ACTIVITY_ACTIVITY_ID,
SYS_JOBS_ARCHIV_ACTIVITY.JOB_ID,
SYS_JOBS_ARCHIV_ACTIVITY.START_TIME,
SYS_JOBS_ARCHIV_ACTIVITY.END_TIME,
SYS_JOBS_ARCHIV_ACTIVITY.DESCRIPTION,
SYS_JOBS_ARCHIV_ACTIVITY_HEFT.ID as JOBS_ARCHIV_ACTIVITY_HEFT_ID,
SYS_JOBS_ARCHIV_ACTIVITY_HEFT.ACTIVITY_ID as SYS_JOBS_ARCHIV_ACTIVITY_HEFT_ACTIVITY_ID,
SYS_JOBS_ARCHIV_ACTIVITY_HEFT.HEFT_ID,
SYS_JOBS_ARCHIV_ACTIVITY_HEFT.ARCHIV_ID,
SYS_JOBS_ARCHIV_ACTIVITY_HEFT.HEFT_NAME,
SYS_JOBS_ARCHIV_ACTIVITY_HEFT.POS,
BEN_FULLNAME.FULLNAME as EMPFAENGER_FULLNAME,
BEN_FULL.FULLNAME as ABSENDER_FULLNAME,
MANDANTEN.BESCHR  as Mandantenname
from SYS_JOBS
left join SYS_JOBS_ARCHIV_ACTIVITY on SYS_JOBS.ID = SYS_JOBS_ARCHIV_ACTIVITY.JOB_ID
left join SYS_JOBS_ARCHIV_ACTIVITY_HEFT on SYS_JOBS_ARCHIV_ACTIVITY_HEFT.ACTIVITY_ID = SYS_JOBS_ARCHIV_ACTIVITY.ACTIVITY_ID
left join SYS_SUCHTAB on SYS_JOBS_ARCHIV_ACTIVITY_HEFT.ARCHIV_ID = SYS_SUCHTAB.UID_THIS
left join BEN_FULLNAME on An = BEN_FULLNAME.KUERZEL
left join BEN_FULLNAME as BEN_FULL on UserId = BEN_FULL.KUERZEL
left join MANDANTEN on (MANDANTENNR = SYS_JOBS.MandNr and MANDANTEN.KANZLEI=SYS_JOBS.KANZLEI and FIBU={0})
left join MANDANTENRECHTE on (MANDANTENRECHTE.MANDANT = SYS_JOBS.MandNr and MANDANTENRECHTE.KANZLEI=SYS_JOBS.KANZLEI and MANDANTENRECHTE.KUERZEL=? and MANDANTENRECHTE.FIBU={1} )
{2}
order by SYS_JOBS.Erstellt desc, SYS_JOBS.ID, START_TIME, SYS_JOBS_ARCHIV_ACTIVITY_ACTIVITY_ID,POS", (int)fibu, (int)fibu, sWhere);

                // The MANDANTENRECHTE.KUERZEL placeholder sits in the join, before every where
                // placeholder, so its value goes to index 0. The final order for a
                // non-administrator search is: kuerzel, search text, kuerzel, group names,
                // kuerzel.
                cmd.Parameters.Insert(0, new OdbcParameter("", sKuerzel));
                cmd.CommandText = sSQL;

                // These hold the IDs from the previous row. Comparing each row's IDs against them
                // turns the flat joined rows into the job > activity > heft tree.
                string tmp_job_id = "";
                string tmp_activity_id = "";
                string tmp_heft_id = "";
                JobArchivActivityInfo jobArchivActivityInfo = null;
                JobArchivHeftInfo jobArchivHeftInfo = null;

                using (var rdr = cmd.ExecuteReader())
                    while (rdr.Read())
                    {
                        /// New Job  
                        if ((tmp_job_id != rdr["JOB_ID"].ToString()) &&
                            !String.IsNullOrEmpty(rdr["JOB_ID"].ToString())
                           )
                        {
                            // A row starts a new job when its JOB_ID differs from the previous
                            // row's. Ordering by Erstellt and then ID keeps all rows of one job
                            // adjacent, so each job is added once.
                            jobArchivInfo = new JSJobArcInfo();
                            jobArchivInfo.An = rdr["An"].ToString();
                            jobArchivInfo.Betreff = rdr["Betreff"].ToString();
                            // Direct casts throw on NULL or on a provider type that does not
                            // match. The outer catch then makes the whole call return an empty
                            // array.
                            jobArchivInfo.BetriebNr = (int)rdr["BetriebNr"];
                            jobArchivInfo.CompanyId = rdr["CompanyId"].ToString();
                            jobArchivInfo.EmpfaengerArt = (int)rdr["EmpfaengerArt"];
                            jobArchivInfo.Erstellt = (DateTime)rdr["Erstellt"];
                            jobArchivInfo.EXTMETADATA = rdr["EXTMETADATA"].ToString();
                            jobArchivInfo.FolderID = rdr["FolderID"].ToString();
                            jobArchivInfo.ID = rdr["JOB_ID"].ToString();
                            jobArchivInfo.WF_ID = rdr["WF_ID"].ToString();
                            jobArchivInfo.Info = rdr["Info"].ToString();
                            jobArchivInfo.Kanzlei = (int)rdr["Kanzlei"];
                            jobArchivInfo.MandNr = (int)rdr["MandNr"];
                            jobArchivInfo.NEXTWORKFLOW = rdr["NEXTWORKFLOW"].ToString();
                            jobArchivInfo.SECURITYTOKEN = rdr["SECURITYTOKEN"].ToString();
                            jobArchivInfo.SERVERTYP = (UAManagement.Server.WCFServerType)rdr["SERVERTYP"];
                            jobArchivInfo.Status = (int)rdr["Status"];
                            jobArchivInfo.UserId = rdr["UserId"].ToString();
                            jobArchivInfo.SERVER_ID = rdr["SERVER_ID"].ToString();
                            jobArchivInfo.StatusMessage = rdr["StatusMessage"].ToString();
                            // For WCFJobServer jobs, SOURCEMODUL is taken from the WfModul column;
                            // every other server type reads the SOURCEMODUL column.
                            if (jobArchivInfo.SERVERTYP == UAManagement.Server.WCFServerType.WCFJobServer)
                            {
                                jobArchivInfo.SOURCEMODUL = (int)rdr["WfModul"];
                            }
                            else
                            {
                                jobArchivInfo.SOURCEMODUL = (int)rdr["SOURCEMODUL"];
                            }
                            try
                            {
                                // A NULL completion status becomes an empty string. An exception
                                // here is swallowed and leaves the property as it was.
                                if (rdr["WFCOMPLETEDSTATUS"] == System.DBNull.Value)
                                {
                                    jobArchivInfo.WFCOMPLETEDSTATUS = string.Empty;
                                }
                                else
                                {
                                    jobArchivInfo.WFCOMPLETEDSTATUS = rdr["WFCOMPLETEDSTATUS"].ToString();
                                }
                            }
                            catch (Exception)
                            {

                            }
                            jobArchivInfo.WfModul = (int)rdr["WfModul"];
                            jobArchivInfo.ZielARO = rdr["ZielARO"].ToString();
                            // Beendet is read through its string form and TryParse, so a NULL
                            // value (an empty string) or an unparsable one does not throw.
                            DateTime dtBeendet = new DateTime(1900, 01, 01);
                            DateTime.TryParse(rdr["Beendet"].ToString(), out dtBeendet);
                            jobArchivInfo.Beendet = dtBeendet;
                            
                            string sEmpfaengerFullname = rdr["EMPFAENGER_FULLNAME"].ToString();
                            if (string.IsNullOrWhiteSpace(sEmpfaengerFullname))
                            {
                                // When BEN_FULLNAME has no full name for the recipient, the short
                                // name An is shown instead. The sender falls back to UserId in the
                                // same way.
                                jobArchivInfo.EmpfaengerFullName = jobArchivInfo.An;
                            }
                            else
                            {
                                jobArchivInfo.EmpfaengerFullName = sEmpfaengerFullname;
                            }

                            if (!string.IsNullOrWhiteSpace(rdr["ABSENDER_FULLNAME"].ToString()))
                            {
                                jobArchivInfo.AbsenderFullName = rdr["ABSENDER_FULLNAME"].ToString();
                            }
                            else
                            {
                                jobArchivInfo.AbsenderFullName = jobArchivInfo.UserId;
                            }
                            jobArchivInfo.Mandantenname = rdr["Mandantenname"].ToString();
                            
                            result.Add(jobArchivInfo);
                            // Clearing the last activity ID guarantees that the first activity row
                            // of this job is taken as new.
                            tmp_activity_id = "";
                        }

                        tmp_job_id = rdr["JOB_ID"].ToString();
                        /// New Activity 
                        if ((tmp_activity_id != rdr["SYS_JOBS_ARCHIV_ACTIVITY_ACTIVITY_ID"].ToString()) &&
                            !String.IsNullOrEmpty(rdr["SYS_JOBS_ARCHIV_ACTIVITY_ACTIVITY_ID"].ToString())
                           )
                        {
                            // A non-empty activity ID that differs from the previous row's starts
                            // a new activity. A job without activities yields an empty ID through
                            // the left join and adds none. The list is created on first use.
                            jobArchivActivityInfo = new JobArchivActivityInfo();

                            DateTime dtSTART_TIME = new DateTime(1900, 01, 01);
                            DateTime dtEND_TIME = new DateTime(1900, 01, 01);
                            DateTime.TryParse(rdr["START_TIME"].ToString(), out dtSTART_TIME);
                            DateTime.TryParse(rdr["END_TIME"].ToString(), out dtEND_TIME);


                            jobArchivActivityInfo.ACTIVITY_ID = rdr["SYS_JOBS_ARCHIV_ACTIVITY_ACTIVITY_ID"].ToString();
                            jobArchivActivityInfo.END_TIME = dtEND_TIME;
                            jobArchivActivityInfo.JOB_ID = rdr["JOB_ID"].ToString();
                            jobArchivActivityInfo.START_TIME = dtSTART_TIME;
                            jobArchivActivityInfo.DESCRIPTION = rdr["DESCRIPTION"].ToString();

                            if (jobArchivInfo.JobArchivActivityInfos == null)
                            {
                                jobArchivInfo.JobArchivActivityInfos = new List<JobArchivActivityInfo>();
                            }
                            jobArchivInfo.JobArchivActivityInfos.Add(jobArchivActivityInfo);
                        }

                        tmp_activity_id = rdr["SYS_JOBS_ARCHIV_ACTIVITY_ACTIVITY_ID"].ToString();

                        /// New Heft  
                        if ((tmp_heft_id != rdr["JOBS_ARCHIV_ACTIVITY_HEFT_ID"].ToString()) &&
                            !String.IsNullOrEmpty(rdr["JOBS_ARCHIV_ACTIVITY_HEFT_ID"].ToString())
                           )
                        {

                            // A_DATUM and A_ZEIT are joined with a space and parsed together into
                            // one timestamp. A heft without a SYS_SUCHTAB match gives empty
                            // strings, and the parse fails without throwing.
                            DateTime dtA_ZEITPUNKT = new DateTime(1900, 01, 01);
                            DateTime.TryParse(rdr["A_DATUM"].ToString() + " " + rdr["A_ZEIT"].ToString(), out dtA_ZEITPUNKT);

                            jobArchivHeftInfo = new JobArchivHeftInfo();
                            jobArchivHeftInfo.ACTIVITY_ID = rdr["SYS_JOBS_ARCHIV_ACTIVITY_HEFT_ACTIVITY_ID"].ToString();
                            jobArchivHeftInfo.ARCHIV_ID = rdr["ARCHIV_ID"].ToString();
                            jobArchivHeftInfo.HEFT_ID = rdr["HEFT_ID"].ToString();
                            jobArchivHeftInfo.HEFT_NAME = rdr["HEFT_NAME"].ToString();
                            jobArchivHeftInfo.ID = rdr["JOBS_ARCHIV_ACTIVITY_HEFT_ID"].ToString();
                            jobArchivHeftInfo.A_DATUM = rdr["A_DATUM"].ToString();
                            jobArchivHeftInfo.A_ZEIT = rdr["A_ZEIT"].ToString();
                            jobArchivHeftInfo.A_ZEITPUNKT = dtA_ZEITPUNKT;
                            jobArchivHeftInfo.A_NAME = rdr["A_NAME"].ToString();
                            // The heft is attached to the activity read most recently. Because of
                            // the sort order, that is the activity from the same joined row.
                            if (jobArchivActivityInfo.JobArchivHeftInfos == null)
                            {
                                jobArchivActivityInfo.JobArchivHeftInfos = new List<JobArchivHeftInfo>();
                            }
                            jobArchivActivityInfo.JobArchivHeftInfos.Add(jobArchivHeftInfo);
                        }
                        tmp_heft_id = rdr["JOBS_ARCHIV_ACTIVITY_HEFT_ID"].ToString();
                    }
            }
            catch (Exception)
            {
                // Any failure, including a cast error in a single row, drops all jobs read so far.
                result = new List<JSJobArcInfo>();
            }

            return result.ToArray();
        }


        /// <summary>
        /// Loads one job and its tree with separate queries: one for SYS_JOBS, one for its
        /// activities ordered by START_TIME, then one per activity for its hefts ordered by POS.
        /// There is no catch, so database and cast errors reach the caller. If no job has this ID,
        /// an empty JSJobArcInfo is returned and the follow-up queries run with that empty object's
        /// ID.
        /// </summary>
        public static JSJobArcInfo GetById(
            String sJOB_ID,
            OdbcConnection con
        )
        {
            var r = new JSJobArcInfo();


            using (var cmd = new OdbcCommand("", con))
            {
                cmd.CommandText = @"select * from SYS_JOBS where ID=? order by erstellt";
                cmd.Parameters.AddWithValue("", sJOB_ID);
                using (var rdr = cmd.ExecuteReader())
                    if (rdr.Read())
                    {
                        r = new JSJobArcInfo();
                        r.An = rdr["An"].ToString();
                        r.Betreff = rdr["Betreff"].ToString();
                        r.BetriebNr = (int)rdr["BetriebNr"];
                        r.CompanyId = rdr["CompanyId"].ToString();
                        r.EmpfaengerArt = (int)rdr["EmpfaengerArt"];
                        r.Erstellt = (DateTime)rdr["Erstellt"];
                        r.EXTMETADATA = rdr["EXTMETADATA"].ToString();
                        r.FolderID = rdr["FolderID"].ToString();
                        r.ID = rdr["ID"].ToString();
                        r.WF_ID = rdr["WF_ID"].ToString();
                        r.Info = rdr["Info"].ToString();
                        r.Kanzlei = (int)rdr["Kanzlei"];
                        r.MandNr = (int)rdr["MandNr"];
                        r.NEXTWORKFLOW = rdr["NEXTWORKFLOW"].ToString();
                        r.SECURITYTOKEN = rdr["SECURITYTOKEN"].ToString();
                        r.SERVERTYP = (UAManagement.Server.WCFServerType)rdr["SERVERTYP"];
                        r.Status = (int)rdr["Status"];
                        r.StatusMessage = rdr["StatusMessage"].ToString();
                        r.UserId = rdr["UserId"].ToString();
                        r.SERVER_ID = rdr["SERVER_ID"].ToString();
                        // SOURCEMODUL follows the same rule as in GetByUserId.
                        if (r.SERVERTYP == UAManagement.Server.WCFServerType.WCFJobServer)
                        {
                            r.SOURCEMODUL = (int)rdr["WfModul"];
                        }
                        else
                        {
                            r.SOURCEMODUL = (int)rdr["SOURCEMODUL"];
                        }
                        try
                        {
                            if (rdr["WFCOMPLETEDSTATUS"] == System.DBNull.Value)
                            {
                                r.WFCOMPLETEDSTATUS = string.Empty;
                            }
                            else
                            {
                                r.WFCOMPLETEDSTATUS = rdr["WFCOMPLETEDSTATUS"].ToString();
                            }
                        }
                        catch (Exception)
                        {

                        }
                        r.WfModul = (int)rdr["WfModul"];
                        r.ZielARO = rdr["ZielARO"].ToString();
                        DateTime dtBeendet = new DateTime(1900, 01, 01);
                        DateTime.TryParse(rdr["Beendet"].ToString(), out dtBeendet);
                        r.Beendet = dtBeendet;
                    }
            }

            List<JobArchivActivityInfo> activityInfos = new List<JobArchivActivityInfo>();

            using (var cmd = new OdbcCommand("", con))
            {
                cmd.CommandText = @"select * from SYS_JOBS_ARCHIV_ACTIVITY where JOB_ID=? order by START_TIME";
                // The query filters by the ID read from the row, while each activity's JOB_ID is
                // set from the argument.
                cmd.Parameters.AddWithValue("", r.ID);
                using (var rdr = cmd.ExecuteReader())
                    while (rdr.Read())
                    {
                        String ACTIVITY_ID = rdr["ACTIVITY_ID"].ToString();

                        DateTime dtSTART_TIME = new DateTime(1900, 01, 01);
                        DateTime dtEND_TIME = new DateTime(1900, 01, 01);
                        DateTime.TryParse(rdr["START_TIME"].ToString(), out dtSTART_TIME);
                        DateTime.TryParse(rdr["END_TIME"].ToString(), out dtEND_TIME);

                        // Only IDs and times are mapped here: DESCRIPTION stays unset, and each
                        // activity starts with an empty heft list.
                        activityInfos.Add(new JobArchivActivityInfo
                        {
                            ACTIVITY_ID = ACTIVITY_ID,
                            JOB_ID = sJOB_ID,
                            START_TIME = dtSTART_TIME,
                            END_TIME = dtEND_TIME,
                            JobArchivHeftInfos = new List<JobArchivHeftInfo>()
                        });
                    }
            }

            r.JobArchivActivityInfos = activityInfos;

            // Runs one heft query per activity, so n activities cost n + 2 database round trips in
            // total.
            for (int i = 0; i < activityInfos.Count; i++)
            {
                List<JobArchivHeftInfo> heftInfos = new List<JobArchivHeftInfo>();

                var activity = activityInfos[i];

                using (var cmd = new OdbcCommand("", con))
                {
                    cmd.CommandText = @"select * from SYS_JOBS_ARCHIV_ACTIVITY_HEFT where ACTIVITY_ID=? order by POS";
                    cmd.Parameters.AddWithValue("", activity.ACTIVITY_ID);
                    using (var rdr = cmd.ExecuteReader())
                        while (rdr.Read())
                        {
                            // Heft entries get IDs and HEFT_NAME only. POS and the SYS_SUCHTAB
                            // fields that GetByUserId fills are not read here.
                            heftInfos.Add(new JobArchivHeftInfo
                                {
                                    ACTIVITY_ID = activity.ACTIVITY_ID,
                                    ARCHIV_ID = rdr["ARCHIV_ID"].ToString(),
                                    HEFT_ID = rdr["HEFT_ID"].ToString(),
                                    HEFT_NAME = rdr["HEFT_NAME"].ToString(),
                                    ID = rdr["ID"].ToString()
                                });
                        }
                    // Replaces the empty list created with the activity. The activity object is
                    // the one held in r.JobArchivActivityInfos, so r sees this change.
                    activity.JobArchivHeftInfos = heftInfos;
                }
            }

            return r;
        }

        #endregion


        #region Job

        /// <summary>
        /// Writes a job's Status and StatusMessage. Result stays true when a row was updated. Zero
        /// rows (an unknown ID) or an exception set it false with an error, and the method never
        /// returns null.
        /// </summary>
        public static BoolResult SetSysJobStatusAndMessage(string sJobId, int jobStatus, string sMessage, OdbcConnection con)
        {
            var result = new BoolResult(true, null);
            var cmd = new OdbcCommand("", con);
            cmd.CommandText = "update SYS_JOBS set Status=?, StatusMessage=? where ID=?";
            cmd.Parameters.AddWithValue("", jobStatus);
            cmd.Parameters.AddWithValue("", sMessage);
            cmd.Parameters.AddWithValue("", sJobId);
            try
            {
                if (cmd.ExecuteNonQuery() == 0)
                {
                    result.Result = false;
                    result.Error = new CManageError("Fehler bei der Aktualisierung des Datensatzes.");
                }
            }
            catch (Exception er)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler bei der Aktualisierung des Datensatzes.\nDetails:{0}" + er.ToString());
            }
            return result;
        }

        /// <summary>
        /// Works like the other overload but also writes FolderID. Parameter values follow the
        /// placeholders: Status, StatusMessage, FolderID, then the ID from the where clause.
        /// </summary>
        public static BoolResult SetSysJobStatusAndMessage(string sJobId, int jobStatus, string sMessage,  string sFolderIDDestination, OdbcConnection con)
        {
            var result = new BoolResult(true, null);
            var cmd = new OdbcCommand("", con);
            cmd.CommandText = "update SYS_JOBS set Status=?, StatusMessage=?, FolderID=? where ID=?";
            cmd.Parameters.AddWithValue("", jobStatus);
            cmd.Parameters.AddWithValue("", sMessage);
            cmd.Parameters.AddWithValue("", sFolderIDDestination);
            cmd.Parameters.AddWithValue("", sJobId);
            try
            {
                if (cmd.ExecuteNonQuery() == 0)
                {
                    result.Result = false;
                    result.Error = new CManageError("Fehler bei der Aktualisierung des Datensatzes.");
                }
            }
            catch (Exception er)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler bei der Aktualisierung des Datensatzes.\nDetails:{0}" + er.ToString());
            }
            return result;
        }

        #endregion
    }
}
