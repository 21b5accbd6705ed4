/*
 * Emails the system user SU when jobs are found whose Info text reports a failed automatic
 * archiving, checking every configured number of days. Run reads
 * JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR, which switches the check off when its INT_WERT is
 * 0. It also reads the _INTERVAL row, whose INT_WERT is the interval in days and whose CHAR_WERT
 * holds the date the schedule counts from. Once that date plus the interval has passed,
 * GetJobWithArchiveError counts the jobs and a mail goes out if any exist. SetLastExecuteTime then
 * stores the due date that was reached. One connection opened in Run is shared with both helpers.
 */
using System;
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
	/// Dieser AutomaticAction sucht nach dem hinterlegten Intervall nach JOBs, bei denen das automatisierte Archivieren fehlgeschlagen ist
	/// Der Systembenutzer wird per E-Mail benachrichtigt 
	/// </summary>
	public class JobArchiveErrorNotifierAction : IArchivServiceAction
	{
		bool _Canceled = false;
		ArchivServiceContainer _Container;
		CSystemContext _sysContext = null;
		/// <summary>
		/// Holds the text searched for in SYS_DMS_JOBS.Info; it is placed into the SQL exactly as
		/// written.
		/// </summary>
		const string g_sErrorInfo = "Fehler beim automatisierten Archivieren"; 
		private string _sID = Guid.NewGuid().ToString("N");
		public JobArchiveErrorNotifierAction(CSystemContext sysContext)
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
			CHelpFunctions.LogIfNotRunAsService(string.Format("{0} started : {1}", nameof(JobArchiveErrorNotifierAction), DateTime.Now), ConsoleColor.Gray);
			using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
			{
				con.Open();
				int? parameterValue = 7;
				string parameterCharValue = "";
				string executionLogCharValue = "";
				CBaseContext.LoadSysPara("JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR", ref parameterValue, ref parameterCharValue, ref executionLogCharValue, con);
				// Only an explicit 0 disables the check; a null value lets it continue.
				if (parameterValue.HasValue && parameterValue.Value == 0)
				{
					return;
				}

				CBaseContext.LoadSysPara("JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR_INTERVAL", ref parameterValue, ref parameterCharValue, ref executionLogCharValue, con);
				DateTime dtLastExecute = DateTime.Now;
				// A missing interval falls back to 7 days.
				if (!parameterValue.HasValue)
				{
					CHelpFunctions.LogIfNotRunAsService("JobArchiveErrorNotifierAction : Interval not set! Set Default 7 Days.", ConsoleColor.Gray);
					parameterValue = 7;
				}
				// Without a readable stored date the schedule starts now and is saved as today's
				// date. The first mail therefore comes only after a full interval.
				if (!DateTime.TryParseExact(parameterCharValue, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtLastExecute) && !DateTime.TryParse(parameterCharValue, out dtLastExecute))
				{
					dtLastExecute = DateTime.Now;
					CHelpFunctions.LogIfNotRunAsService("JobArchiveErrorNotifierAction : LastExecute not set! Set LastExecute Now.", ConsoleColor.Gray);
					SetLastExecuteTime(dtLastExecute, con);
				}
				// A stored day D parses as midnight, so an interval of 7 makes the check due just
				// after midnight on day D+7.
				DateTime dtExecute = dtLastExecute.AddDays(parameterValue.Value);

				CHelpFunctions.LogIfNotRunAsService("JobArchiveErrorNotifierAction : LastExecute: " + dtLastExecute.ToString("dd.MM.yyyy") + " => Execute: " + dtExecute.ToString("dd.MM.yyyy"), ConsoleColor.Green);
				// This compares the full current time, not just the date as JobAdminNotifierAction
				// does.
				if (DateTime.Now > dtExecute)
				{

					UserInfo adminInfo = UAManagement.FENSAREX.User.GetById("SU", con);
					// A lookup error or a missing e-mail address is only logged. The run still
					// counts jobs and attempts the send.
					if (adminInfo.Error != null)
					{
						LogPool.Get(ProductName.JOB_SERVER, "").WriteLogEntry(LogEntryType.ERROR, "JobArchiveErrorNotifierAction : Fehler beim Ermitteln der Benutzerinformationen des Systembenutzers (Admin (SU). Details: " + adminInfo.Error?.ErrorMsg, null);
					}
					if (string.IsNullOrWhiteSpace(adminInfo.EMAIL))
					{
						LogPool.Get(ProductName.JOB_SERVER, "").WriteLogEntry(LogEntryType.ERROR, "JobArchiveErrorNotifierAction : Beim Systembenutzer Admin (SU) ist keine E-Mail hinterlegt.", null);
					}

					int jobsWithError = GetJobWithArchiveError(con);

					CHelpFunctions.LogIfNotRunAsService(string.Format("{0} : JobsWithError: {1}", nameof(JobArchiveErrorNotifierAction), jobsWithError), ConsoleColor.Green);

					if (jobsWithError > 0)
					{
						// A cancelled run returns before the date is stored, so it becomes due
						// again on the next call.
						if (this.Canceled) return;

						string subject = "Es befinden sich Jobs mit Fehlerstatus in der Ablage: Fehler beim automatischen Archivieren";
						string body = string.Format("Es befinden sich {0} Jobs in der Ablage, die einen Fehler beim automatischen Archivieren aufweisen.\r\nBitte überprüfen Sie die Job-Ablagen.", jobsWithError);
						BoolResult boolResult = StandardSMTPMail.Send(adminInfo.EMAIL, subject, body, _sysContext.Data.DBContext.ConnStrUD, true);

						Console.Write("{0, -30}", "JobArchiveErrorNotifierAction : EMail wird an (" + adminInfo.KUERZEL + ") => " + adminInfo.EMAIL + " gesendet");
						if (!boolResult.Result)
						{
							Console.WriteLine("{0, 5}", "Failure" + (boolResult.Error != null ? boolResult.Error.ErrorMsg : "Not Set"));
							LogPool.Get(ProductName.JOB_SERVER, "").WriteLogEntry(LogEntryType.WARNING, "JobArchiveErrorNotifierAction : Fehler beim Senden der E-Mail Benachrichtigung. Details:" + (boolResult.Error != null ? boolResult.Error.ErrorMsg : ""), null);
						}
						else
						{
							Console.WriteLine("{0, 5}", "OK");
						}
					}
					// Stores the due date rather than now, so the schedule advances in fixed
					// steps. After a long pause, each following run finds the next step already
					// past and fires again until the stored date catches up. For example, with
					// stored day D, an interval of 7 and now D+30, runs store D+7, then D+14, and
					// so on.
					SetLastExecuteTime(dtExecute, con);
				}
			}
			CHelpFunctions.LogIfNotRunAsService(string.Format("{0} is finished : {1}", nameof(JobArchiveErrorNotifierAction), DateTime.Now), ConsoleColor.Gray);
		}
		/// <summary>
		/// Looks up the interval row, then either updates its CHAR_WERT or inserts it with an
		/// interval of 7 days. One command is reused for this, and the date parameter is added only
		/// after the SELECT has run.
		/// </summary>
		private void SetLastExecuteTime(DateTime dtLastExecute, OdbcConnection con)
		{
			bool exists = false;
			OdbcCommand cmd = new OdbcCommand("", con);
			cmd.CommandText = "select * from SYSPARA_ where Name='JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR_INTERVAL'";
			using (OdbcDataReader dr = cmd.ExecuteReader())
			{
				if (dr.Read())
				{
					exists = true;
				}
			}
			if (exists)
			{
				cmd.CommandText = "update SYSPARA_ set  CHAR_WERT=? where Name='JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR_INTERVAL' ";
				cmd.Parameters.AddWithValue("", dtLastExecute.ToString("dd.MM.yyyy"));
				cmd.ExecuteNonQuery();
			}
			else
			{
				cmd.CommandText = "insert into  SYSPARA_(NAME, INT_WERT, CHAR_WERT) VALUES ('JOBSERVER_EMAIL_NOTIFICATION_ON_ARCHIVE_ERROR_INTERVAL', 7, ?) ";
				cmd.Parameters.AddWithValue("", dtLastExecute.ToString("dd.MM.yyyy"));
				cmd.ExecuteNonQuery();
			}
		}
		private int GetJobWithArchiveError(OdbcConnection con)
		{
			int jobCount = 0;
			OdbcCommand cmd = new OdbcCommand("", con);
			// Counts jobs whose Info contains the error text, except those waiting for pickup (Abholung).
			// The text is put into LIKE directly and must not contain quotes or wildcards.
			cmd.CommandText = "select Count(*) as ANZAHL from SYS_DMS_JOBS where SERVERTYP=1 and Info like '%" + JobArchiveErrorNotifierAction.g_sErrorInfo + "%' and Status <> ?";
			// The status is passed as its integer value, excluding jobs in WaitingForPickUp.
			cmd.Parameters.AddWithValue("", (int)common_cs.JobStatus.WaitingForPickUp);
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
