/*
 * Emails the system user SU, at most once per calendar day, when jobs finished more than a
 * configured number of days ago. Run reads two SYSPARA_ rows. The first,
 * JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS, switches the check off when its INT_WERT is
 * 0. The second, the _INTERVAL row, holds the age in days in INT_WERT and the last run date in
 * CHAR_WERT. Once the day after that date has come, GetJobs counts the matching jobs and a mail is
 * sent if any exist. SetLastExecuteTime then writes today's date back. The connection opened in
 * Run is passed to both helpers.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using UAManagement;
using UAManagement.Context;
using UAManagement.FENSAREX;
using UAManagement.Logging;
using Dralalio.Context;
using UAManagement.Email;
using UAManagement.Helpers;

namespace Dralalio.UACommon.ArchivServiceActions
{
	/// <summary>
	/// Dieser AutomaticAction sucht nach dem hinterlegten Intervall nach JOBs, die seit der hinterlegten Anzahl Tagen fertiggestellt in der Ablage liegen
	/// Der Systembenutzer wird per E-Mail benachrichtigt 
	/// </summary>
	public class JobAdminNotifierAction : IArchivServiceAction
	{
		bool _Canceled = false;
		ArchivServiceContainer _Container;
		CSystemContext _sysContext = null;
		private string _sID = Guid.NewGuid().ToString("N");
		public JobAdminNotifierAction(CSystemContext sysContext)
		{
			this._sysContext = sysContext;
		}
		public bool Canceled
		{
			get
			{
				return this._Canceled;
			}
			set
			{
				CHelpFunctions.LogIfNotRunAsService(this.GetType().Name + " Cancel is set", ConsoleColor.Gray);
				this._Canceled = value;
			}
		}
		public string ID
		{
			get
			{
				return this._sID;
			}
		}
		public bool AllowMultipleInstances
		{
			get { return false; }
		}
		public ArchivServiceContainer Container
		{
			get
			{
				return _Container;
			}
			set
			{
				_Container = value;
			}
		}
		public void Initialize()
		{
		}
		public void Run()
		{
			CHelpFunctions.LogIfNotRunAsService(string.Format("{0} started : {1}", this.GetType().Name, DateTime.Now), ConsoleColor.DarkGray);
			using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
			{
				con.Open();
				int? parameterValue = 7;
				string parameterCharValue = "";
				string executionLogCharValue = "";
				CBaseContext.LoadSysPara("JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS", ref parameterValue, ref parameterCharValue, ref executionLogCharValue, con);
				// Only an explicit 0 disables the check; a null value lets it continue.
				if (parameterValue.HasValue && parameterValue.Value == 0)
				{
					return;
				}

				// INT_WERT is the age in days of finished jobs; CHAR_WERT holds the last run date
				// as dd.MM.yyyy and is parsed back in that exact format.
				CBaseContext.LoadSysPara("JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS_INTERVAL", ref parameterValue, ref parameterCharValue, ref executionLogCharValue, con);
				DateTime dtLastExecute = DateTime.Now;
				// A missing age falls back to 7 days.
				if (!parameterValue.HasValue)
				{
					CHelpFunctions.LogIfNotRunAsService("JobAdminNotifierAction : Interval not set! Set Default 7 Days.", ConsoleColor.DarkGray);
					parameterValue = 7;
				}
				// The stored date is tried as dd.MM.yyyy first, then with the current culture's
				// rules. When both fail it becomes midnight yesterday and is saved, which makes
				// the check below due on this same run.
				if (!DateTime.TryParseExact(parameterCharValue, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtLastExecute) && !DateTime.TryParse(parameterCharValue, out dtLastExecute))
				{
					dtLastExecute = DateTime.Now.AddDays(-1);
					CHelpFunctions.LogIfNotRunAsService("JobAdminNotifierAction : LastExecute not set! Set LastExecute Now.", ConsoleColor.DarkGray);
					dtLastExecute = new DateTime(dtLastExecute.Year, dtLastExecute.Month, dtLastExecute.Day, 0, 0, 0);
					SetLastExecuteTime(dtLastExecute, con);
				}
				// The check is due one day after the stored date, whatever the age parameter says.
				DateTime dtExecute = dtLastExecute.AddDays(1); // Jeden Tag einmal max

				CHelpFunctions.LogIfNotRunAsService("JobAdminNotifierAction : LastExecute: " + dtLastExecute.ToString("dd.MM.yyyy") + " => Execute: " + dtExecute.ToString("dd.MM.yyyy"), ConsoleColor.Green);

				// Comparing whole dates means a stored day D makes the check due on any call on
				// day D+1 or later, at any time of day.
				DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

				if (now >= dtExecute)
				{

					UserInfo adminInfo = UAManagement.FENSAREX.User.GetById("SU", con);
					// A lookup error or a missing e-mail address is only logged. The run still
					// counts jobs and attempts the send.
					if (adminInfo.Error != null)
					{
						LogPool.Get(ProductName.JOB_SERVER, "").WriteLogEntry(LogEntryType.ERROR, "JobAdminNotifierAction : Fehler beim Ermitteln der Benutzerinformationen des Systembenutzers (Admin (SU). Details: " + adminInfo.Error?.ErrorMsg, null);
					}
					if (string.IsNullOrWhiteSpace(adminInfo.EMAIL))
					{
						LogPool.Get(ProductName.JOB_SERVER, "").WriteLogEntry(LogEntryType.ERROR, "JobAdminNotifierAction : Beim Systembenutzer Admin (SU) ist keine E-Mail hinterlegt.", null);
					}

					// GetJobs counts against the current time minus this many days.
					int jobsInBox = GetJobs(_sysContext.Data.DBContext.DbType, parameterValue.Value, con);

					CHelpFunctions.LogIfNotRunAsService(string.Format("{0} : Jobs: {1}", this.GetType().Name, jobsInBox), ConsoleColor.Green);

					if (jobsInBox > 0)
					{
						// Cancellation is checked only here, after counting and before sending. A
						// cancelled run returns without updating the stored date, so it becomes
						// due again on the next call.
						if (this.Canceled) return;

						string subject = "Admin-Benachrichtigung: Es befinden sich fertiggestellte Jobs in der Ablage";
						string body = string.Format("Es befinden sich {0} Jobs in der Ablage, die seit {1} Tagen den Status fertiggestellt aufweisen.\r\nBitte überprüfen Sie die Job-Ablagen.", jobsInBox, parameterValue);
						BoolResult boolResult =  StandardSMTPMail.Send(adminInfo.EMAIL, subject, body, _sysContext.Data.DBContext.ConnStrUD, true);

						Console.Write("{0, -30}", "JobAdminNotifierAction : EMail wird an (" + adminInfo.KUERZEL + ") => " + adminInfo.EMAIL + " gesendet");
						if (!boolResult.Result)
						{
							Console.WriteLine("{0, 5}", "Failure" + boolResult.Error?.ToString() ?? "Not Set");
							LogPool.Get(ProductName.JOB_SERVER, "").WriteLogEntry(LogEntryType.WARNING, "JobAdminNotifierAction : Fehler beim Senden der E-Mail Benachrichtigung. Details:" + boolResult.Error?.ToString() ?? "", null);
						}
						else
						{
							Console.WriteLine("{0, 5}", "OK");
						}
					}
					// The date is stored even when no jobs were found or the mail failed. Only its
					// date part survives, because SetLastExecuteTime writes dd.MM.yyyy.
					SetLastExecuteTime(DateTime.Now, con);
				}
			}
			CHelpFunctions.LogIfNotRunAsService(string.Format("{0} is finished : {1}", this.GetType().Name, DateTime.Now), ConsoleColor.DarkGray);
		}
		/// <summary>
		/// Looks up the interval row, then either updates its CHAR_WERT or inserts it with an age
		/// of 7 days. One command is reused for this, and the date parameter is added only after
		/// the SELECT has run.
		/// </summary>
		private void SetLastExecuteTime(DateTime dtLastExecute, OdbcConnection con)
		{
			bool exists = false;
			OdbcCommand cmd = new OdbcCommand("", con);
			cmd.CommandText = "select * from SYSPARA_ where Name='JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS_INTERVAL'";
			using (OdbcDataReader dr = cmd.ExecuteReader())
			{
				if (dr.Read())
				{
					exists = true;
				}
			}
			if (exists)
			{
				cmd.CommandText = "update SYSPARA_ set  CHAR_WERT=? where Name='JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS_INTERVAL' ";
				cmd.Parameters.AddWithValue("", dtLastExecute.ToString("dd.MM.yyyy"));
				cmd.ExecuteNonQuery();
			}
			else
			{
				cmd.CommandText = "insert into  SYSPARA_(NAME, INT_WERT, CHAR_WERT) VALUES ('JOBSERVER_EMAIL_NOTIFICATION_4_ADMIN_FINISHED_JOBS_INTERVAL', 7, ?) ";
				cmd.Parameters.AddWithValue("", dtLastExecute.ToString("dd.MM.yyyy"));
				cmd.ExecuteNonQuery();
			}
		}
		private int GetJobs(DBType dbtype, int nAelterAls, OdbcConnection con)
		{
			string sTimeComp;
			DateTime now = DateTime.Now.AddDays(-nAelterAls);
			// For DBType.ORACLE the cutoff is wrapped in convert(datetime, ..., 20); other
			// databases get a plain quoted yyyy-MM-dd HH:mm:ss literal.
			if (dbtype == DBType.ORACLE)
				sTimeComp = "convert(datetime,'" + now.ToString("yyyy-MM-dd HH:mm:ss") + "',20)";
			else
				sTimeComp = "'" + now.ToString("yyyy-MM-dd HH:mm:ss") + "'";

			int jobCount = 0;
			OdbcCommand cmd = new OdbcCommand("", con);
			// The WHERE on SYS_JOBS.Beendet drops rows without a matching SYS_JOBS entry. The left
			// join therefore counts only SERVERTYP 1 jobs that ended before the cutoff, for
			// example 7 days before now.
			cmd.CommandText = "select Count(*) as ANZAHL from SYS_DMS_JOBS\r\nleft join SYS_JOBS on SYS_DMS_JOBS.ID = SYS_JOBS.ID\r\nwhere SYS_DMS_JOBS.SERVERTYP=1  and SYS_JOBS.Beendet < " + sTimeComp;
			using (OdbcDataReader dr = cmd.ExecuteReader())
			{
				if (dr.Read())
				{
					jobCount = (int)dr["ANZAHL"];
				}
			}
			return jobCount;
		}
	}
}
