/*
 * Sends collected e-mail parts from the database as digest mails. Run opens one ODBC connection
 * and passes it through every step. First, parts with an error flag are resent at once. Then all
 * pending parts are loaded and grouped by receiver, and those groups are sent only when the
 * current minute falls inside a window. The window starts at the configured time of day and lasts
 * as many whole minutes as the constructor's interval. Overdue parts are sent afterwards
 * regardless of that window, and failed sends go to the event log, or to the product log if that
 * write throws.
 */
namespace Dralalio.UACommon.ArchivServiceActions
{
	using System;
	using System.Linq;
	using UAManagement;
	using Dralalio.Context;
	using UAManagement.Logging;
	using UAManagement.WorkflowManagment;
    using System.Data;

    public class SammelMailAction : IArchivServiceAction
    {
        public bool Canceled
        {
            get
            {
                return _Canceled;
            } set
            {
                // Setting the flag only logs and stores it. Run checks it once, after the
                // error-flag sends and the loading of parts but before any grouped send, so a
                // later cancel has no effect on the current run.
                UAManagement.Helpers.CHelpFunctions.LogIfNotRunAsService(this.GetType().Name + " Cancel is set", ConsoleColor.Gray);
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

        /// <summary>
        /// A new GUID per instance, formatted as 32 hex digits without hyphens.
        /// </summary>
        private string _sID = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Ob mehrere Instanze des ArchivServices ausgeführt werden dürfen
        /// </summary>
        public bool AllowMultipleInstances
        {
            get
            {
                return (false);
            }
        }

        ArchivServiceContainer _Container;
        public ArchivServiceContainer Container { get => _Container; set => _Container = value; }

		private bool _Canceled;

		private CSystemContext _sysContext = null;
		/// <summary>
		/// Length of the send window and of the overdue grace period, in minutes. It is always a
		/// whole number because the constructor rounds up.
		/// </summary>
		private double _nMinutes = 0.0;

		public SammelMailAction(CSystemContext sysContext, double interval)
		{
			this._sysContext = sysContext;
			// Example: 90000 ms gives 1.5 and rounds up to 2, and 30000 ms gives 0.5 and rounds up
			// to 1. A zero interval gives 0, which leaves only an exact-minute match in the send
			// check.
			this._nMinutes =  ((Math.Ceiling(interval/1000/60))); // Milli Sekunden -> Sekunden -> Minuten
		}

		public void Initialize()
		{
		}

		public void Run()
		{
			CLoggerInst log = LogPool.Get(ProductName.UACommon, "");
            UAManagement.Helpers.CHelpFunctions.LogIfNotRunAsService($"SammelMailAction.Run started : {DateTime.Now}", ConsoleColor.Gray);
           
            DateTime dtSammelMailTime = DateTime.Now;


			//Aus String erzeugen
			if (!DateTime.TryParse(this._sysContext.Data.WFSAMMEL_MAIL_INTERVAL.TimeOfDay, out dtSammelMailTime))
			{
				log.WriteLogEntry(LogEntryType.Error,
					string.Format("Sende-Uhrzeit der Sammel-EMail kann nicht gelesen werden : '{0}'", this._sysContext.Data.WFSAMMEL_MAIL_INTERVAL.TimeOfDay),
					null);
			}

            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
			{
				con.Open();
                // keine Sekunden!
                DateTime now = DateTime.Now;
                // Seconds and ticks are dropped so the equality test below compares whole minutes.
                DateTime nowWithoutSeconds = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                /***************   ErrorFlag !!! *************************/
                HandleErrorFlagMails(con);

                CSammelEMailInfo[] myMails = CSammelEMail.GetSammelEMailInfos(con);
				// Deferred query; the grouping is evaluated only when the send loop enumerates it.
				var grps = from c in myMails
							group c by c.AN into g
							select new {AN = g.Key, Data = g};
				if (this._Canceled) return;
                TimeSpan Zeitspanne = (nowWithoutSeconds) - (dtSammelMailTime);
				TimeSpan _nMinutes_TimeSpan = new TimeSpan(0, (int)this._nMinutes, 0);

                
                Console.WriteLine($"---------------------------------");
                
                Console.WriteLine($"Aktuelle Uhrzeit  : {nowWithoutSeconds} ");
                UAManagement.Helpers.CHelpFunctions.LogIfNotRunAsService($"Sende Uhrzeit : {dtSammelMailTime.ToString()}", ConsoleColor.Gray);

                Console.WriteLine($"---------------------------------");


                // Example with send time 08:00 and a 2-minute window: 08:00 and 08:01 send. 08:02
                // does not, because the span is not less than the window, and 07:59 does not,
                // because it is before the send time.
                if (nowWithoutSeconds == dtSammelMailTime || (Zeitspanne < _nMinutes_TimeSpan && nowWithoutSeconds > dtSammelMailTime)) // aktuelle Zeit send mit Send-Zeit 
                {
                    Console.WriteLine("\t <== Sende ==>");
					// Es wird gesammelt versendet
					foreach(var s in grps)
					{
						CSammelEMailInfo[] datas = s.Data.ToArray();
						// One Send call per receiver, carrying all of that receiver's parts.
						BoolResult br = CSammelEMail.Send(datas, false, con);
						if (!br.Result)
						{
							// If writing to the event log throws, the send error and the event-log
							// error are written together to the product log. The loop then goes on
							// with the next receiver.
							try
							{
								common_cs.CHelpers.ToEventLog("TORDALIOArchivService", 
									new Exception((br.Error.ErrorMsg != null) ? br.Error.ErrorMsg : "Fehler beim senden der Sammel-EMail"),
									System.Diagnostics.EventLogEntryType.Error);
							}
							catch (Exception ex)
							{
								LogPool.Get(ProductName.UACommon, "")
									.WriteLogEntry(
										LogEntryType.Error,
                                        string.Format("Fehler : {0} - {1}", (br.Error.ErrorMsg != null) ? br.Error.ErrorMsg : "Fehler beim senden der Sammel-EMail", ex.Message),
										null);
							} // try catch
						} // If br
						else
						{
							Console.WriteLine("# An : {0} Anzahl Parts : {1}", s.AN, datas.Count());
						} // if br.Result
					} // foreach s in grps
				} // if

                // Overdue parts are those created before today's send time and older than
                // DayInterval days plus the window. Example: with DayInterval 1 and a 2-minute
                // window, a part created yesterday at 07:00 qualifies once the minute is past
                // today 07:02. The query is deferred, so Count, ToArray and First each evaluate it
                // again.
                var query = myMails.Cast<CSammelEMailInfo>()
                 .Where(c => (c.ERSTELLT < dtSammelMailTime) &&
                      (c.ERSTELLT.AddDays(this._sysContext.Data.WFSAMMEL_MAIL_INTERVAL.DayInterval).AddMinutes(this._nMinutes) < nowWithoutSeconds));

                if (query != null && (query.Count()) > 0)
				{
					// All overdue parts go out in a single Send call, not grouped by receiver.
					BoolResult br = CSammelEMail.Send(query.ToArray(), false, con);
					if (!br.Result)
					{
							try
							{
								common_cs.CHelpers.ToEventLog("TORDALIOArchivService", 
									new Exception((br.Error.ErrorMsg != null) ? br.Error.ErrorMsg : "Fehler beim senden der Sammel-EMail"),
									System.Diagnostics.EventLogEntryType.Error);
							}
							catch (Exception ex)
							{
								LogPool.Get(ProductName.UACommon, "").WriteLogEntry(LogEntryType.Error,
									 String.Format("Fehler : {0} - {1}", (br.Error.ErrorMsg != null) ? br.Error.ErrorMsg : "Fehler beim senden der Sammel-EMail", ex.Message),
									null);
							} // try catch
					} else
                    {
                    // Names only the receiver of the first overdue part, while the count covers
                    // every overdue part.
                    Console.WriteLine("# Überfällige :\n\tAn : {0} Anzahl Parts : {1}",
                                 query.First().AN, query.Count());
                    } // if br.Result
				} // if (query != null..

				query = null;
				myMails = null;
				grps = null;
			} // using (System.Data.Odbc.OdbcConnection con...
            UAManagement.Helpers.CHelpFunctions.LogIfNotRunAsService($"SammelMailAction.Run is finished : {DateTime.Now}", ConsoleColor.Gray);
           
        } // Run


        /// <summary>
        /// Gets all WFSAMMEL Parts with error flag 
        /// and immediately tries to send them, grouped by receiver.
        /// </summary>
        /// <param name="con">Database connection</param>
        private void HandleErrorFlagMails(System.Data.Odbc.OdbcConnection con)
        {
            CSammelEMailInfo[] errorParts = CSammelEMail.GetSammelEMailInfosWithErrorFlag(con);
            // Same per-receiver send and failure logging as the grouped path in Run, but with no
            // time check.
            var groupedByMail = errorParts.GroupBy(x => x.AN).Select(g => new { AN = g.Key, Data = g });
            foreach (var group in groupedByMail)
            {
                CSammelEMailInfo[] datas = group.Data.ToArray();
                BoolResult br = CSammelEMail.Send(datas, false, con);
                if (!br.Result)
                {
                    try
                    {
                        common_cs.CHelpers.ToEventLog("TORDALIOArchivService",
                            new Exception((br.Error.ErrorMsg != null) ? br.Error.ErrorMsg : "Fehler beim Senden der Sammel-EMail"),
                            System.Diagnostics.EventLogEntryType.Error);
                    }
                    catch (Exception ex)
                    {
                        LogPool.Get(ProductName.UACommon, "")
                            .WriteLogEntry(
                                LogEntryType.Error,
                                 String.Format("Fehler : {0} - {1}", (br.Error.ErrorMsg != null) ? br.Error.ErrorMsg : "Fehler beim Senden der Sammel-EMail", ex.Message),
                                null);
                    } // try catch
                }
                else
                {
                    Console.WriteLine("# An (ErrorFlag=1) : {0} Anzahl Parts : {1}", group.AN, datas.Count());
                }
            }
        }
    } // class SammelMailAction
} // ns
