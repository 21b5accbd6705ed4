/*
 * Handles the invited-jobs side of the approval service. It finds workflow instances a user may
 * act on: directly, through group membership, or as an active deputy. It hands these out through
 * one-shot keys. The list methods store each CJobInfo under a fresh random key in a per-user map,
 * either _PufferInvited or _PufferInvitedPostBacks, and return only the keys. The matching
 * Get...JobInfo methods redeem those keys and remove each entry as it is read, so a list call must
 * come first. GetInvitedJobRange and GetInvitedJobCount share one eligibility query, with
 * GetSingleJobInfo building each full CJobInfo, while the post-back methods check and clear the
 * POSTBACK columns of SYS_DMS_JOBS and log a history entry.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.ServiceModel;
using System.Diagnostics;
using Dralalio;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Helpers;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, WELTADOR.ServiceBase.IUniarchServiceBase, IDisposable
    {
        #region Interface Functions

        /// <summary>
        /// Replaces the caller's cached post-back list with a fresh one and returns only opaque
        /// keys into it. For example, three matching jobs yield three 32-character hex keys,
        /// because Guid format "N" has no hyphens. A later GetInvitedPostBackJobInfo call with one
        /// of them returns that job and removes it. UnFilteredCount passes through the number the
        /// filter helper reports in its out parameter.
        /// </summary>
        public WorkflowSearchResult GetInvitedPostBackJobsListWithFilter(string sKuerzel, int nModul, string sFilter)
        {
            PrintInfo(new StackTrace());

            var count = 0;
            var dt  = GetInvitedPostBackJobsWithFilter(sKuerzel, nModul, sFilter,out count);

            string s = sKuerzel;
            // Any earlier list for this user is dropped, so keys from a previous call stop
            // resolving once this runs.
            if (_PufferInvitedPostBacks.ContainsKey(s))
                _PufferInvitedPostBacks.Remove(s);
            System.Collections.Generic.Dictionary<string, CJobInfo> ret_id_ji = new System.Collections.Generic.Dictionary<string, CJobInfo>();
            foreach (CJobInfo ji in dt)
            {
                // Keys are new random GUIDs on every call, not job IDs, so the same job gets a
                // different key each time the list is built.
                var key = Guid.NewGuid().ToString("N");
                ret_id_ji.Add(key, ji);
            }
            _PufferInvitedPostBacks.Add(s, ret_id_ji);

            return new WorkflowSearchResult
                {
                    FilteredWorkflowIds =
                        ret_id_ji.Keys.ToArray(),
                    UnFilteredCount = count
                };
        }

        /// <summary>
        /// Same flow as the post-back variant, but it fills _PufferInvited, which
        /// GetInvitedJobsList also writes. Whichever of the two ran last for a user decides which
        /// keys GetInvitedJobInfo can redeem.
        /// </summary>
        public WorkflowSearchResult GetInvitedJobsListWithFilter(string sKuerzel, int nModul, string sFilter)
        {
            PrintInfo(new StackTrace());

            var count = 0;
            var dt = GetInvitedJobsWithFilter(sKuerzel, nModul, sFilter, out count);

            string s = sKuerzel;
            if (_PufferInvited.ContainsKey(s))
                _PufferInvited.Remove(s);
            System.Collections.Generic.Dictionary<string, CJobInfo> ret_id_ji = new System.Collections.Generic.Dictionary<string, CJobInfo>();
            foreach (CJobInfo ji in dt)
            {
                var key = Guid.NewGuid().ToString("N");
                ret_id_ji.Add(key, ji);
            }

            // With no matches the result carries an empty array rather than null.
            var retIds = new string[0];
            if (ret_id_ji.Count > 0)
                retIds = ret_id_ji.Keys.ToArray();

            

            // The map is stored even when empty. An entry only leaves the cache when its last key
            // is redeemed or the next list call replaces it.
            _PufferInvited.Add(s, ret_id_ji);

            return new WorkflowSearchResult
            {
                FilteredWorkflowIds = retIds,
                UnFilteredCount = count
            }; ;
        }
        /// <summary>
        /// Loads the document index for sDocId and returns the KONTO value of its main row as
        /// nKreditor. The instance ID is only echoed back in the result and takes no part in the
        /// lookup.
        /// </summary>
        public HasKreditorResult HasKreditor(string sWFInstanceID, string sDocId)
        {
            PrintInfo(new StackTrace());

            var result = new HasKreditorResult {WFInstanceId = sWFInstanceID};

            var rolex = new Dralalio.Common.UDDocIndex(_sysContext);
            rolex.LoadFromDB(sDocId);

            result.nKreditor = rolex.Sys_bu_MainRow.KONTO;

            return result;
        }

        /// <summary>
        /// True only when SYS_DMS_JOBS has a row with this ID whose POSTBACKTYPE is set. A missing
        /// row and an unset type both give false.
        /// </summary>
        public BoolResult IsPostBack(string sWFInstanceID)
        {
            PrintInfo(new StackTrace());

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                OdbcCommand cmd = new OdbcCommand("", con);

                cmd.CommandText = "select ID from SYS_DMS_JOBS where ID=? and POSTBACKTYPE IS NOT NULL";

                // ODBC binds ? placeholders by position, so an empty parameter name is enough.
                cmd.Parameters.AddWithValue("", sWFInstanceID);

                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                        return new BoolResult(true);
                    else
                        return new BoolResult(false);
                }
            }
        }

        /// <summary>
        /// Lifts a post-back on an already open connection. It clears the timestamp, type and
        /// trigger key, stores the reason and trigger type, then writes a DMS history entry. The
        /// history entry is written only after the job update reports OK. On failure the result
        /// carries an empty ID plus an error text instead of sWFInstanceID.
        /// </summary>
        public StringResult DeletePostBack(string sWFInstanceID, string sKuerzel, string sReason,WaWiTriggerType triggerTyp, System.Data.Odbc.OdbcConnection con)
        {
            var result = new StringResult(sWFInstanceID);

            common_cs.WFJobManagment.DBJobStore store = new common_cs.WFJobManagment.DBJobStore(_sysContext);

            Dictionary<string, object> dict = new Dictionary<string, object>();

            dict.Add("POSTBACK_TIMESTAMP", DBNull.Value);
            dict.Add("POSTBACKTYPE", DBNull.Value);
            dict.Add("POSTBACK_REASON", sReason);
            dict.Add("POSTBACK_TIGGERKEY", DBNull.Value);
            // The trigger type is stored as its integer enum value.
            dict.Add("POSTBACK_TRIGGERTYPE", (int)triggerTyp);

            if (store.UpdateJob(sWFInstanceID, dict) != common_cs.WFJobManagment.JobStoreResult.OK)
            {
                return new StringResult(string.Empty, "Fehler beim Aktualisieren der Zurückstellungsdaten.");
            }

            // A non-blank abbreviation means a user lifted the post-back. A blank one is logged as
            // expiry under the abbreviation "SU".
            if (!String.IsNullOrWhiteSpace(sKuerzel))
            {
                var info = User.GetById(sKuerzel, con);
                //fall, dass letzte workflowsynch ohne ospw war wird die $-kennung verwendet.
                string userName = sKuerzel;

                // If the user lookup fails, the history text keeps the raw abbreviation instead of
                // aborting the call.
                if(info.Error == null)
                    userName = info.CombinedUserString;

                Types.CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceID, String.Format("Die Zurückstellung wurde von {0} aufgehoben.", userName), sKuerzel, WFHistoryEntryType.WorkflowInfo, con);
            }
            else
            {
                Types.CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceID, String.Format("Die Zurückstellung ist abgelaufen."), "SU", WFHistoryEntryType.WorkflowInfo, con);
            }


            return result;
        }
        
        /// <summary>
        /// Overload that opens its own connection for the duration of the call and delegates to the
        /// connection-taking version, returning its result unchanged.
        /// </summary>
        public StringResult DeletePostBack(string sWFInstanceID, string sKuerzel, string sReason, WaWiTriggerType triggerTyp)
        {
            var result = new StringResult(sWFInstanceID);

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                result = DeletePostBack(sWFInstanceID, sKuerzel, sReason, triggerTyp, con);
            }

            return result;
        }

        /// <summary>
        /// Unfiltered counterpart of GetInvitedJobsListWithFilter. It fetches the invited jobs,
        /// replaces the user's _PufferInvited entry with freshly keyed jobs, and returns the keys
        /// only.
        /// </summary>
        public string[] GetInvitedJobsList(string sKuerzel, int nModul)
        {
            var list = GetInvitedJobs(sKuerzel, nModul);
            
            string s = sKuerzel;
            if (_PufferInvited.ContainsKey(s))
                _PufferInvited.Remove(s);
            System.Collections.Generic.Dictionary<string, CJobInfo> ret_id_ji = new System.Collections.Generic.Dictionary<string, CJobInfo>();
            foreach(CJobInfo ji in list) 
            {
                var key = Guid.NewGuid().ToString("N");
                ret_id_ji.Add(key, ji);
            }
            _PufferInvited.Add(s, ret_id_ji);
            return ret_id_ji.Keys.ToArray();
        }

        /// <summary>
        /// Redeems one key from the post-back cache. The job is returned once and removed, so a
        /// second call with the same key yields null. An unknown user or unknown key also gives
        /// null.
        /// </summary>
        public CJobInfo GetInvitedPostBackJobInfo(string sID, string sKuerzel, OdbcConnection con)
        {
            CJobInfo ji = null;
            Dictionary<string, CJobInfo> dict = null;
            if(_PufferInvitedPostBacks.TryGetValue(sKuerzel, out dict))
            {
                if(dict.TryGetValue(sID, out ji))
                {
                    dict.Remove(sID);
                    // When the user's last key has been taken, the user entry itself is removed,
                    // so the next lookup for this user finds no map at all.
                    if (dict.Count == 0)
                        _PufferInvitedPostBacks.Remove(sKuerzel);
                }
                else
                    ji = null;
            }
            return ji;
        }

        /// <summary>
        /// Same one-shot redemption as the post-back version, but against _PufferInvited. The order
        /// is lookup, remove key, then drop the user entry if it is now empty.
        /// </summary>
        public CJobInfo GetInvitedJobInfo(string sID, string sKuerzel, OdbcConnection con)
        {
            CJobInfo ji = null;
            Dictionary<string, CJobInfo> dict = null;
            if (_PufferInvited.TryGetValue(sKuerzel, out dict))
            {
                if (dict.TryGetValue(sID, out ji))
                {
                    dict.Remove(sID);
                    if (dict.Count == 0)
                        _PufferInvited.Remove(sKuerzel);
                }
                else
                    ji = null;
            }
            return ji;
        }

        /// <summary>
        /// Resolves several keys in input order. The array has one slot per key, holding null where
        /// a key was unknown or already redeemed, so positions line up with sID.
        /// </summary>
        public CJobInfo[] GetInvitedPostBackJobInfo(String[] sID, string sKuerzel)
        {
            var cji = new List<CJobInfo>();
            using (OdbcConnection con = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                foreach (var s in sID)
                {
                    cji.Add(GetInvitedPostBackJobInfo(s, sKuerzel, con));
                }
            }
            return cji.ToArray();
        }
        /// <summary>
        /// Batch form of GetInvitedJobInfo, with the same positional, null-for-missing result.
        /// </summary>
        public CJobInfo[] GetInvitedJobInfo(String[] sID, string sKuerzel)
        {
            var cji = new List<CJobInfo>();
            using (OdbcConnection con = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                foreach (var s in sID)
                {
                    cji.Add(GetInvitedJobInfo(s, sKuerzel, con));
                }
            }
            return cji.ToArray();
        }

        /// <summary>
        /// Returns up to top jobs the user can act on, oldest invitation first. The query yields
        /// instance IDs, and duplicates are dropped while reading. Each remaining ID is expanded by
        /// GetSingleJobInfo on the same connection, and instances for which that returns null are
        /// left out.
        /// </summary>
        public CJobInfo[] GetInvitedJobRange(int top, string sKuerzel, int nModul)
        {
            PrintInfo(new StackTrace());

            var wfids = new List<string>();

            var infos = new List<CJobInfo>();

            using (OdbcConnection con = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                OdbcCommand cmd = new OdbcCommand("", con);

                #region SQL
                // top and the database's current-time expression are placed into the text with
                // string.Format, while user values go in as ? parameters. DISTINCT also covers
                // TIME_STAMP, so one instance can appear on several rows, and TOP counts rows.
                // This means fewer than top distinct jobs may come back.
                cmd.CommandText = string.Format(@"SELECT distinct top {0}  WFINVITEDUSER.WF_INSTANCEID,WFINVITEDUSER.TIME_STAMP            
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

(MODUL = ? or EDITOR =?)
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
    /* Fall 2 ENDE*/
or  
    /* Fall Vertretung von Benutzern*/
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
    /* Fall 3 oder 4 ENDE*/
and
    /* Stellvertreterzeitraum für Fall 3 oder 4*/
(STELLVERTRETER_BENUTZER.BEGINDATE <= {1} and STELLVERTRETER_BENUTZER.ENDDATE >= {1})
    /* Stellvertreterzeitraum für Fall 3 oder 4 */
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
      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= {1} and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= {1})
)
    /*Fall 5 ENDE*/
)
ORDER BY WFINVITEDUSER.TIME_STAMP asc", top, CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType));
                #endregion

                // Nine placeholders, bound by position: the module first, then the abbreviation
                // eight times. That includes the EDITOR test in the module clause, so a job the
                // user has checked out matches in any module. Adding or moving a ? in the SQL
                // needs the same change in this list.
                cmd.Parameters.AddWithValue("", nModul);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                OdbcDataReader reader = null;
                try
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // The linear duplicate check keeps the first occurrence of each instance.
                        // Because rows arrive sorted by TIME_STAMP, the list stays in ascending
                        // invitation order.
                        if (wfids.Where(c => c.Equals(reader["WF_INSTANCEID"].ToString())).Count() <= 0)
                            wfids.Add(reader["WF_INSTANCEID"].ToString());
                    }
                }
                catch (Exception e)
                {
                    throw;
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }

                // Details are loaded after the reader has been closed, so GetSingleJobInfo's
                // commands on this connection run with no reader still open on it.
                foreach (var wfid in wfids)
                {
                    var currentInfo = GetSingleJobInfo(wfid, con);
                    if(currentInfo != null)
                        infos.Add(currentInfo);          
                }
            }
            return infos.ToArray();
        }

        /// <summary>
        /// Builds one CJobInfo for an instance. It reads the invitation row joined with job and
        /// pool, resolves display names for invitee, sender and editor, and copies ContainsUnides
        /// from the workflow. It then reads client numbers from SYS_DMS_JOBS and, when a row exists
        /// there, asks WorkflowManager for Info1. Exceptions end the method early: with no
        /// invitation row it returns null, otherwise whatever was filled before the failure.
        /// </summary>
        private CJobInfo GetSingleJobInfo(string sWFInstanceId, OdbcConnection con)
    {
                CJobInfo currentInfo = null;
            OdbcCommand command = new OdbcCommand("", con);

            #region SQL
            command.CommandText = @"SELECT distinct WFINVITEDUSER.WF_INSTANCEID, WFINVITEDUSER.KUERZEL, WFINVITEDUSER.WF_ID, WFINVITEDUSER.TIME_STAMP, WFINVITEDUSER.MODUL, 
       WFPOOL.NAME, WFINVITEDUSER.VON, WFINVITEDUSER.DOCID,WFINVITEDUSER.HEADER , WFINVITEDUSER.LOCKED, WFINVITEDUSER.EDITOR, SYS_DMS_JOBS.Erstellt
FROM WFINVITEDUSER
LEFT JOIN SYS_DMS_JOBS ON SYS_DMS_JOBS.ID = WFINVITEDUSER.WF_INSTANCEID
LEFT JOIN WFPOOL
ON WFINVITEDUSER.WF_ID = WFPOOL.SYS_ID
where WFINVITEDUSER.WF_INSTANCEID=?";
            #endregion

            command.Parameters.AddWithValue("", sWFInstanceId);

            try
            {
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    // When several invitation rows exist for one instance, for example one per
                    // invited user or group, the loop keeps the values of the last row read.
                    while (reader.Read())
                    {
                        // Time_Stamp comes from SYS_DMS_JOBS.Erstellt, not from the invitation
                        // TIME_STAMP used for sorting. IsGruppe is set when KUERZEL contains "G:",
                        // the same prefix the list queries strip to match group names. Any
                        // non-zero LOCKED counts as locked.
                        currentInfo = new CJobInfo
                        {
                            WF_INSTANCEID = reader["WF_INSTANCEID"].ToString(),
                            WF_ID = reader["WF_ID"].ToString(),
                            Kuerzel = reader["KUERZEL"].ToString(),
                            Modul = (int)reader["MODUL"],
                            Time_Stamp = (DateTime)reader["ERSTELLT"],
                            Name = reader["NAME"].ToString(),
                            ABSENDER = reader["VON"].ToString(),
                            DocID = reader["DOCID"].ToString(),
                            Header = reader["HEADER"].ToString(),
                            IsGruppe = reader["KUERZEL"].ToString().Contains("G:") ? true : false,
                            IsLocked = ((int)reader["LOCKED"] == 0) ? false : true,
                            Bearbeiter = reader["EDITOR"].ToString()
                        };
                    }
                }

                WorkflowManager workflowmanager = new WorkflowManager(_sysContext);

                var userInfo = User.GetById(currentInfo.Kuerzel, con);
                var absenderInfo = User.GetById(currentInfo.ABSENDER, con);

                // Unresolvable invitees or senders get the placeholder name "Unbekannter Benutzer"
                // instead of failing the whole job.
                if (userInfo.Error != null)
                    currentInfo.Kuerzelname = "Unbekannter Benutzer";
                else
                    currentInfo.Kuerzelname = userInfo.CombinedUserString;

                if (absenderInfo.Error != null)
                    currentInfo.Absendername = "Unbekannter Benutzer";
                else
                    currentInfo.Absendername = absenderInfo.CombinedUserString;

                // The editor name is looked up only when an editor is recorded; otherwise
                // BearbeiterName is left unset here.
                if (!String.IsNullOrEmpty(currentInfo.Bearbeiter))
                {
                    var bearbeiterInfo = User.GetById(currentInfo.Bearbeiter, con);
                    if (bearbeiterInfo.Error != null)
                        currentInfo.BearbeiterName = "Unbekannter Benutzer";
                    else
                        currentInfo.BearbeiterName = bearbeiterInfo.CombinedUserString;
                }

                var wi = GetWorkflow(currentInfo.WF_ID);

                currentInfo.ContainsUnides = wi.ContainsUnides;

                // The command is reused for a second query, so its old instance-ID parameter is
                // cleared before the new one is bound.
                command.Parameters.Clear();
                command.CommandText = "select MANDNR, KANZLEI, BETRIEBNR from SYS_DMS_JOBS where ID=?";
                command.Parameters.AddWithValue("", currentInfo.WF_INSTANCEID);

                // -1 marks "no SYS_DMS_JOBS row". For example, a missing row ends with MandNr -1,
                // Kanzlei 0, BetriebNr 0 and no Info1, because the else branch below resets the
                // latter two.
                var mandnr = -1;
                var kanzlei = -1;
                var beftriebnr = -1;
                using (var reader1 = command.ExecuteReader())
                {
                    if (reader1.Read())
                    {
                        mandnr = (int)reader1["MANDNR"];
                        kanzlei = (int)reader1["KANZLEI"];
                        beftriebnr = (int)reader1["BETRIEBNR"];
                    }
                }
                
                currentInfo.MandNr = mandnr;
                currentInfo.Kanzlei = kanzlei;
                currentInfo.BetriebNr = beftriebnr;

                // Info1 is computed only when a client-number row was found. GetJobInfo1 receives
                // the already populated CJobInfo, including MandNr, Kanzlei and BetriebNr.
                if (mandnr != -1)
                {
                    currentInfo.Info1 = workflowmanager.GetJobInfo1(currentInfo, con);
                }
                else
                {
                    currentInfo.MandNr = -1;
                    currentInfo.Kanzlei = 0;
                    currentInfo.BetriebNr = 0;
                }

            }
            catch (Exception e)
            {
            }
            return currentInfo;
        }

        /// <summary>
        /// Counts the distinct instances the user can act on, using the same eligibility query as
        /// GetInvitedJobRange without TOP. IDs are deduplicated in memory, so an instance matched
        /// by several cases or rows counts once.
        /// </summary>
        public int GetInvitedJobCount(string sKuerzel, int nModul)
        {
            var wfids = new List<string>();
            using (OdbcConnection con = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                OdbcCommand cmd = new OdbcCommand("", con);

                #region SQL
                // Only the time expression is inserted here, as {0}. The deputy date windows
                // therefore compare against the database's current time, not the service's clock.
                cmd.CommandText = string.Format(@"SELECT distinct WFINVITEDUSER.WF_INSTANCEID,WFINVITEDUSER.TIME_STAMP            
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

(MODUL = ? or EDITOR =?)
and
(
      /* Fall 1 : Benutzer direkt eingeladen */
WFINVITEDUSER.KUERZEL=?
    /* Fall 1 ENDE*/
or 
	/* Fall 1.2 Ausgecheckt durch vertretenden Benutzer */
WFINVITEDUSER.EDITOR=?
	/* Fall 1.2 ENDE*/
or
    /* Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe */
GRUPPE_DIREKT.BENKUERZEL=?
    /* Fall 2 ENDE*/
or  
    /* Fall Vertretung von Benutzern*/
(
(
    /* Fall 3 : Eingeladen durch Benutzerstellvertretung */
STELLVERTRETER_BENUTZER.NAME=?
    /* Fall 3 ENDE*/
or
    /* Fall 4 : Eingeladen durch Gruppenvertretung */
STELLVERTRETER_GRUPPE.BENKUERZEL=?
    /* Fall 4 ENDE*/
)
    /* Fall 3 oder 4 ENDE*/
and
    /* Stellvertreterzeitraum für Fall 3 oder 4*/
(STELLVERTRETER_BENUTZER.BEGINDATE <= {0} and STELLVERTRETER_BENUTZER.ENDDATE >= {0})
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
      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= {0} and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= {0})
)
    /* Fall 5 ENDE*/
)
ORDER BY WFINVITEDUSER.TIME_STAMP asc", CDbFunctions.GetDBTimeFunctionAsString(_sysContext.Data.DBContext.DbType));
                #endregion

                // Same positional binding as GetInvitedJobRange: module first, then the
                // abbreviation eight times. The two queries must be changed together to keep
                // counts and lists consistent.
                cmd.Parameters.AddWithValue("", nModul);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                OdbcDataReader reader = null;
                try
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        if(wfids.Where(c => c.Equals(reader["WF_INSTANCEID"].ToString())).Count() <= 0)
                            wfids.Add(reader["WF_INSTANCEID"].ToString());
                    }
                }
                catch(Exception e)
                {
                    throw;
                }
            }
            // Returns zero when nothing matches; the collected IDs themselves are not passed on.
            return wfids.Count;
        }

        #endregion
    }
}
