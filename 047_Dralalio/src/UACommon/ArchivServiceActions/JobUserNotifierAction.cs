/*
 * Counts, for each user, the jobs that finished at least that user's chosen number of days ago,
 * and e-mails each user their count, at most once per calendar day. Run reads a last-run day from
 * SYSPARA_ and carries on only once a later day has begun. It then loads the jobs and resolves
 * each job's recipient, which is either one user or every member of a group, into per-user
 * settings. It counts the due jobs per user and sends the mails. Settings come from SYS_USER_PREF
 * and BENUTZER and are cached for the whole run, so counts add up across jobs. The current day is
 * written back at the end, unless Canceled made Run return first.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using Dralalio.Context;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;
using UAManagement.Logging;

namespace Dralalio.UACommon.ArchivServiceActions
{
    /// <summary>
    /// One action run by the archive service; Run holds the whole job and opens and disposes its
    /// own ODBC connection on each call.
    /// </summary>
    public class JobUserNotifierAction : IArchivServiceAction
    {
        /// <summary>
        /// Checked between jobs and between users inside Run, so a cancel takes effect at the next
        /// check rather than at once.
        /// </summary>
        bool _Canceled = false;
        public bool Canceled
        {
            get { return _Canceled; }
            set
            {
                // Every set is logged, including setting it back to false.
                CHelpFunctions.LogIfNotRunAsService(this.GetType().Name + " Cancel is set", ConsoleColor.Gray);
                _Canceled = value;
            }
        }

        ArchivServiceContainer _Container;
        public ArchivServiceContainer Container
        {
            get => _Container;
            set => _Container = value;
        }

        /// <summary>
        /// A fresh 32-hex-digit GUID (format "N", no hyphens) per instance, so two instances never
        /// share an ID.
        /// </summary>
        private string _sID = Guid.NewGuid().ToString("N");
        public string ID
        {
            get { return _sID; }
        }

        /// <summary>
        /// Always reports false.
        /// </summary>
        public bool AllowMultipleInstances
        {
            get
            {
                return false;
            }
        }

        private Dralalio.Context.CSystemContext _sysContext = null;
        public JobUserNotifierAction(CSystemContext sysContext)
        {
            _sysContext = sysContext;
        }

        public void Initialize()
        {

        }

        public void Run()
        {
            CHelpFunctions.LogIfNotRunAsService(String.Format("{0} started : {1}", "JobUserNotifierAction", DateTime.Now), ConsoleColor.Gray);
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                int? nIntWert = 7;
                string sCharWert = "";
                string sTextWert = "";
                // Fills the three ref values from the named system parameter; only sCharWert is
                // read afterward. If it stays empty or holds no date, both parses below fail.
                CBaseContext.LoadSysPara("JOBSERVER_EMAIL_NOTIFICATION_USER_FINISHED_JOBS_LASTRUN", ref nIntWert, ref sCharWert, ref sTextWert, con);
                DateTime dtLastExecute = DateTime.Now;
                // The exact "dd.MM.yyyy" form matches what SetLastExecuteTime writes; the
                // culture-dependent TryParse is a fallback for values stored in other formats.
                if (!DateTime.TryParseExact(sCharWert, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtLastExecute) && !DateTime.TryParse(sCharWert, out dtLastExecute))
                {
                    // Backdating to yesterday's midnight makes dtNextExecute equal today, so a
                    // first run with no stored day still sends mail right away.
                    dtLastExecute = DateTime.Now.AddDays(-1);
                    CHelpFunctions.LogIfNotRunAsService("JobAdminNotifierAction : LastExecute not set! Set LastExecute Now.", ConsoleColor.Gray);
                    dtLastExecute = new DateTime(dtLastExecute.Year, dtLastExecute.Month, dtLastExecute.Day, 0, 0, 0);
                    SetLastExecuteTime(dtLastExecute, con);
                }
                CHelpFunctions.LogIfNotRunAsService("JobUserNotifierAction : Last executed " + dtLastExecute.ToString(), ConsoleColor.Gray);
                // The stored value is date-only ("dd.MM.yyyy"), so the next run is due at the
                // following midnight. Parsing it back uses that exact format.
                DateTime dtNextExecute = dtLastExecute.AddDays(1);
                // Today's midnight is used, so the check is per day. If the stored day is D, the
                // run goes ahead on any call from midnight of D+1 onward.
                DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                if (today >= dtNextExecute)
                {
                    // Cache of user settings keyed by user short name, shared by all jobs, so each
                    // user's preferences are queried once and JobCount accumulates over every job.
                    Dictionary<string, JobNotifierUserData> users = new Dictionary<string, JobNotifierUserData>();
                    JobDataUserNotifier[] jobs = GetJobData(_sysContext.Data.DBContext.DbType, con);
                    foreach (JobDataUserNotifier job in jobs)
                    {
                        // The users this one job counts toward, rebuilt per job; the entries are
                        // the same objects as in users.
                        Dictionary<string, JobNotifierUserData> jobUsers = new Dictionary<string, JobNotifierUserData>();
                        if (Canceled)
                            return;
                        // EmpfaengerArt is read as an ADRESSAT_ART; values other than Person and
                        // Gruppe leave jobUsers empty and the job counts for no one.
                        common_cs.ADRESSAT_ART art = (common_cs.ADRESSAT_ART)job.EmpfaengerArt;
                        if (art == common_cs.ADRESSAT_ART.Person)
                        {
                            if (!users.ContainsKey(job.An))
                            {
                                JobNotifierUserData userData = GetUserDataObject(job.An, con, null);
                                users.Add(job.An, userData);
                                jobUsers.Add(job.An, userData);
                            }
                            else
                            {
                                jobUsers.Add(job.An, users[job.An]);
                            }
                        }
                        else if (art == common_cs.ADRESSAT_ART.Gruppe)
                        {
                            // For a group, the group member data already carries the e-mail
                            // address, which is passed on so GetUserDataObject skips the BENUTZER
                            // lookup.
                            UAManagement.FENSAREX.UserInfos groupUsers = UAManagement.FENSAREX.User.GetInGroup(job.An, con);
                            foreach (UAManagement.FENSAREX.UserInfo user in groupUsers.Result)
                            {
                                if (!users.ContainsKey(user.KUERZEL))
                                {
                                    JobNotifierUserData userData = GetUserDataObject(user.KUERZEL, con, user.EMAIL);
                                    users.Add(user.KUERZEL, userData);
                                    jobUsers.Add(user.KUERZEL, userData);
                                }
                                else
                                {
                                    jobUsers.Add(user.KUERZEL, users[user.KUERZEL]);
                                }
                            }
                        }
                        foreach (KeyValuePair<string, JobNotifierUserData> entry in jobUsers)
                        {
                            if (Canceled)
                                return;
                            JobNotifierUserData userData = jobUsers[entry.Value.Kuerzel];
                            if (userData.NotifierEnabled && userData.HasEMail)
                            {
                                // The due day is the finish day's midnight plus the user's
                                // interval. A job that finished at 14:30 on day D with interval 7
                                // is due from midnight of D+7. An empty or unparsable Beendet
                                // leaves dtFinished at DateTime.MinValue, which makes the job due
                                // at once.
                                DateTime dtDue = new DateTime(job.dtFinished.Year, job.dtFinished.Month, job.dtFinished.Day, 0, 0, 0);
                                dtDue = dtDue.AddDays(userData.Interval);
                                if (today >= dtDue)
                                {
                                    // Incrementing through users changes the shared object, so a
                                    // user named on several jobs, directly or through groups, gets
                                    // one combined count.
                                    if (users.ContainsKey(entry.Value.Kuerzel))
                                        users[entry.Value.Kuerzel].JobCount++;
                                }
                            }
                        }
                    }
                    foreach (KeyValuePair<string, JobNotifierUserData> entry in users)
                    {
                        // Users with nothing due get no mail and no log line.
                        if (entry.Value.JobCount == 0)
                            continue;
                        if (entry.Value.NotifierEnabled && entry.Value.HasEMail && entry.Value.JobCount > 0)
                        {
                            CHelpFunctions.LogIfNotRunAsService(String.Format("Sende EMail an {0} - Count: {1} ", entry.Value.EMail, entry.Value.JobCount), ConsoleColor.Gray);
                            string sSubject = "Benutzerbenachrichtigung: Es befinden sich fertiggestellte Jobs in der Ablage";
                            string sBody = String.Format("Es befinden sich {0} Jobs in der Ablage, die seit {1} Tagen den Status fertiggestellt aufweisen.\r\nBitte überprüfen Sie die Job-Ablagen.", entry.Value.JobCount, entry.Value.Interval);
                            // Sent one at a time; a failed send is logged and the loop carries on
                            // to the next user.
                            BoolResult bRes = UAManagement.Email.StandardSMTPMail.Send(entry.Value.EMail, sSubject, sBody, _sysContext.Data.DBContext.ConnStrUD, true);
                            CHelpFunctions.LogIfNotRunAsService("JobUserNotifierAction : EMail wird an (" + entry.Value.Kuerzel + ") => " + entry.Value.EMail + " gesendet", ConsoleColor.Gray);
                            if (!bRes.Result)
                            {
                                Console.WriteLine("{0, 5}", "Failure" + (bRes.Error != null ? bRes.Error.ErrorMsg : "Not Set"));
                                LogPool.Get(ProductName.UAJobServer).WriteLogEntry(LogEntryType.Fatal, "JobUserNotifierAction : Fehler beim Senden der E-Mail Benachrichtigung. Details:" + (bRes.Error != null ? bRes.Error.ErrorMsg : ""));
                            }
                            else
                                Console.WriteLine("{0, 5}", "OK");
                        }
                        else
                        {
                            CHelpFunctions.LogIfNotRunAsService(String.Format("Benutzer {0} Notifier: {1} - EMail: {2} - JobCount: {3}", entry.Value.Kuerzel, entry.Value.NotifierEnabled, entry.Value.EMail, entry.Value.JobCount), ConsoleColor.Gray);
                        }
                    }
                    // Reached only when no cancel occurred. It is stored as day only, so a
                    // repeated Run later today stops at the gate above. A cancelled run leaves the
                    // old day in place and the whole pass repeats on the next call.
                    SetLastExecuteTime(DateTime.Now, con);
                }
            }
            CHelpFunctions.LogIfNotRunAsService(String.Format("{0} is finished : {1}", "JobUserNotifierAction", DateTime.Now), ConsoleColor.Gray);
        }

        /// <summary>
        /// The left join keeps jobs with no SYS_JOBS row; their Beendet is DBNull, which becomes an
        /// empty string here.
        /// </summary>
        private JobDataUserNotifier[] GetJobData(Dralalio.Context.DBType dbtype, OdbcConnection con)
        {
            List<JobDataUserNotifier> jobs = new List<JobDataUserNotifier>();
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select SYS_DMS_JOBS.AN, SYS_DMS_JOBS.EmpfaengerArt, SYS_JOBS.Beendet from SYS_DMS_JOBS\r\nleft join SYS_JOBS on SYS_DMS_JOBS.ID = SYS_JOBS.ID\r\nwhere SYS_DMS_JOBS.SERVERTYP=1 and SYS_DMS_JOBS.Status <> 1";
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // The (int) cast unboxes, so EmpfaengerArt must come back from the driver as a
                    // 32-bit integer or the read throws.
                    jobs.Add(new JobDataUserNotifier(reader["AN"].ToString(), (int)reader["EmpfaengerArt"], reader["Beendet"].ToString()));
                }
            }
            return jobs.ToArray();
        }

        /// <summary>
        /// Writes the day as "dd.MM.yyyy" to the same parameter Run reads. It updates the row if it
        /// exists, otherwise inserts one with INT_WERT 0.
        /// </summary>
        private void SetLastExecuteTime(DateTime dtLastExecute, OdbcConnection con)
        {
            bool bExists = false;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYSPARA_ where Name='JOBSERVER_EMAIL_NOTIFICATION_USER_FINISHED_JOBS_LASTRUN'";
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                    bExists = true;
            }
            if (bExists)
            {
                cmd.CommandText = "update SYSPARA_ set  CHAR_WERT=? where Name='JOBSERVER_EMAIL_NOTIFICATION_USER_FINISHED_JOBS_LASTRUN' ";
                // ODBC binds "?" by position, so the empty parameter name does not matter; only
                // the order does.
                cmd.Parameters.AddWithValue("", dtLastExecute.ToString("dd.MM.yyyy"));
                cmd.ExecuteNonQuery();
            }
            else
            {
                cmd.CommandText = "insert into  SYSPARA_(NAME, INT_WERT, CHAR_WERT) VALUES ('JOBSERVER_EMAIL_NOTIFICATION_USER_FINISHED_JOBS_LASTRUN', 0, ?) ";
                cmd.Parameters.AddWithValue("", dtLastExecute.ToString("dd.MM.yyyy"));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Opt-out rule: with no preference row the user counts as enabled; with a row, only the
        /// exact value "1" enables.
        /// </summary>
        private bool IsUserNotifierEnabled(string sKuerzel, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select WERT from SYS_USER_PREF where SCHLUESSEL='JOBSERVER_EMAIL_NOTIFICATION_FINISHED_JOBS' and KUERZEL=?";
            cmd.Parameters.AddWithValue("", sKuerzel);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                    return reader["WERT"].ToString() == "1";
            }
            return true;
        }

        /// <summary>
        /// An empty string when no BENUTZER row matches, which makes HasEMail false, so that user
        /// is skipped.
        /// </summary>
        private string GetEMailFromKuerzel(string sKuerzel, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select EMAIL from BENUTZER where  KUERZEL=?";
            cmd.Parameters.AddWithValue("", sKuerzel);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                    return reader["EMAIL"].ToString();
            }
            return "";
        }

        /// <summary>
        /// 7 days when the user has no interval preference. An unparsable WERT returns 0 because
        /// TryParse sets the out value to 0, making jobs due from their finish day.
        /// </summary>
        private int GetNotifierIntervalFromKuerzel(string sKuerzel, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select WERT from SYS_USER_PREF where  KUERZEL=? and SCHLUESSEL='JOBSERVER_EMAIL_NOTIFICATION_FINISHED_JOBS_INTERVAL'";
            cmd.Parameters.AddWithValue("", sKuerzel);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    int nInterval;
                    int.TryParse(reader["WERT"].ToString(), out nInterval);
                    return nInterval;
                }
            }
            return 7;
        }

        /// <summary>
        /// For a disabled user only the short name is set; EMail stays null and Interval 0. Passing
        /// sEMail avoids a lookup, while null triggers the BENUTZER query.
        /// </summary>
        private JobNotifierUserData GetUserDataObject(string sKuerzel, OdbcConnection con, string sEMail = null)
        {
            JobNotifierUserData data = new JobNotifierUserData();
            if (IsUserNotifierEnabled(sKuerzel, con))
            {
                data.NotifierEnabled = true;
                if (sEMail == null)
                    data.EMail = GetEMailFromKuerzel(sKuerzel, con);
                else
                    data.EMail = sEMail;
                data.Interval = GetNotifierIntervalFromKuerzel(sKuerzel, con);
            }
            else
            {
                data.NotifierEnabled = false;
            }
            data.Kuerzel = sKuerzel;
            return data;
        }
    }

    /// <summary>
    /// One row of the job query: recipient name, recipient kind and finish time.
    /// </summary>
    internal class JobDataUserNotifier
    {
        public int EmpfaengerArt;
        public string An;
        public DateTime dtFinished;

        public JobDataUserNotifier(string sAn, int nEmpfaengerArt, string sFinished)
        {
            EmpfaengerArt = nEmpfaengerArt;
            An = sAn;
            // Parsed with the current culture; on failure dtFinished is DateTime.MinValue.
            DateTime.TryParse(sFinished, out dtFinished);
        }
    }

    /// <summary>
    /// Per-user settings plus the number of due jobs counted for that user during one Run.
    /// </summary>
    internal class JobNotifierUserData
    {
        public string Kuerzel;
        public string EMail;
        public bool NotifierEnabled;
        public int Interval;
        public bool HasEMail
        {
            // Null, empty and whitespace-only addresses all count as no address.
            get { return !string.IsNullOrWhiteSpace(EMail); }
        }
        public int JobCount = 0;

        public JobNotifierUserData()
        {
        }
    }
}
