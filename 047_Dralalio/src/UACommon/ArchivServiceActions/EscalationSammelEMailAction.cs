/*
 * Sends collected escalation e-mails, grouped per recipient, from the workflow data. Each Run
 * first resends entries flagged with an error and then loads the pending collective mail entries.
 * Inside a time window that starts at the configured send time and lasts one action interval, it
 * sends one mail per recipient. It then sends, in one batch, escalation entries that have waited
 * longer than the configured day interval plus the action interval. Send failures go to the
 * Windows event log, or to the logger if that write throws, and all database work shares the ODBC
 * connection opened in Run.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;
using Dralalio.UACommon.ArchivServiceActions;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.WorkflowManagment;

namespace Dralalio.UACommon.ArchivServiceActions
{
    public class EscalationSammelEMailAction : IArchivServiceAction
    {
        bool _Canceled = false;
        public bool Canceled
        {
            get { return _Canceled; }
            set
            {
                UAManagement.Helpers.CHelpFunctions.LogIfNotRunAsService(this.GetType().Name + " Cancel is set", System.ConsoleColor.Gray);
                _Canceled = value;
            }
        }
        private string _sID = System.Guid.NewGuid().ToString("N");
        public string ID
        {
            get { return _sID; }
        }
        public bool AllowMultipleInstances
        {
            get
            {
                return false;
            }
        }
        public ArchivServiceContainer Container
        {
            get => _Container;
            set => _Container = value;
        }

        private CSystemContext _sysContext = null;
        private double _nMinutes = 0;
        ArchivServiceContainer _Container;
        public EscalationSammelEMailAction(CSystemContext sysContext, double interval)
        {
            _sysContext = sysContext;
            // The interval is in milliseconds and becomes whole minutes, rounded up; 300000 ms
            // gives 5. This width sets both the send window and the extra wait for overdue mails.
            _nMinutes = Math.Ceiling(((((interval / 1000) / 60))));
        }

        public void Initialize()
        {

        }

        public void Run()
        {
            CLoggerInst logger = LogPool.Get(ProductName.UAEscalationServer);
            UAManagement.Helpers.CHelpFunctions.LogIfNotRunAsService(string.Format("EscalationSammelEMailAction.Run started : {0}", DateTime.Now), System.ConsoleColor.Gray);
            DateTime dtSammelMailTime = DateTime.Now;
            // A time-only setting such as "07:30" parses to today at that time. On failure
            // TryParse leaves DateTime.MinValue, so neither the window test nor the overdue filter
            // below can match, and only the error-flag resend takes place.
            if (!DateTime.TryParse(_sysContext.Data.WFSAMMEL_MAIL_INTERVAL.TimeOfDay, out dtSammelMailTime))
            { 
            }

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                DateTime now = DateTime.Now;
                // Seconds are dropped so that the equality test below can hit the send time
                // exactly.
                DateTime nowWithoutSeconds = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);

                // Runs on every call, before the cancel check and whatever the send window.
                HandleErrorFlagEscalationMails(con);

                CSammelEMailInfo[] info = CSammelEMail.GetSammelEscalationEMailInfos(con);

                // Groups entries by the recipient address AN, so each recipient gets one mail
                // carrying all of its parts.
                var emails = info.GroupBy(c => c.AN).Select(g => new { AN = g.Key, DATA = g });

                // Cancel is honoured only here: it skips both sends below but not the error-flag
                // resend done above.
                if (_Canceled)
                    return;

                TimeSpan diff = (nowWithoutSeconds - dtSammelMailTime);
                TimeSpan interval = new TimeSpan(0, (int)_nMinutes, 0);

                Console.WriteLine("---------------------------------");
                Console.WriteLine("Aktuelle Uhrzeit  : {0} ",nowWithoutSeconds);
                UAManagement.Helpers.CHelpFunctions.LogIfNotRunAsService(String.Format("Sende Uhrzeit : {0}", dtSammelMailTime.ToString()), ConsoleColor.Gray);
                Console.WriteLine("---------------------------------");
                // With send time 07:30 and an interval of 5 minutes, runs from 07:30 to 07:34
                // send. At 07:35 diff is 5, which is not below 5, and a run before 07:30 fails the
                // greater-than test.
                if (nowWithoutSeconds == dtSammelMailTime || ((diff < interval && nowWithoutSeconds > dtSammelMailTime) ))           
                {
                    Console.WriteLine("\t <== Sende ==>");
                    foreach (var data in emails)
                    {
                        CSammelEMailInfo[] csInfo = data.DATA.ToArray();
                        BoolResult bRes = CSammelEMail.Send(csInfo, true, con);
                        if (!bRes.Result)
                        {
                            // If writing the error to the event log throws, the send error and the
                            // exception text go to the UAEscalationServer logger instead.
                            try
                            {
                                common_cs.CHelpers.ToEventLog("TORDALIOArchivService", new Exception((bRes.Error.ErrorMsg) ?? "Fehler beim Senden der Eskalations-Sammel-EMail"), System.Diagnostics.EventLogEntryType.Error);
                            }
                            catch(Exception ex)
                            {
                                logger.WriteLogEntry(LogEntryType.Error, String.Format("Fehler : {0} - {1}", bRes.Error.ErrorMsg ?? "Fehler beim Senden der Eskalations-Sammel-EMail",ex.Message));
                            }
                            
                        }
                        else
                            Console.WriteLine("# An : {0} Anzahl Parts : {1}",data.AN ,csInfo.Count());
                    }
                }

                // Overdue entries are escalation mails created before dtSammelMailTime whose
                // creation time, plus DayInterval days and _nMinutes minutes, has already passed.
                // For example, a mail created yesterday at 08:00, with DayInterval 1 and 5
                // minutes, is due after today 08:05. The query is evaluated again at each Count,
                // ToArray and First call.
                var spezialEMail = info.Cast<CSammelEMailInfo>().Where(c => (c.IS_ESCALATION_MAIL == 1) && (c.ERSTELLT < dtSammelMailTime && (c.ERSTELLT.AddDays(_sysContext.Data.WFSAMMEL_MAIL_INTERVAL.DayInterval).AddMinutes(_nMinutes) < nowWithoutSeconds)));

                if (spezialEMail != null && spezialEMail.Count() > 0)
                {
                    // All overdue entries go into a single Send call whatever their recipients,
                    // and the console line shows only the first recipient.
                    BoolResult bRes = CSammelEMail.Send(spezialEMail.ToArray(), true, con);
                    if (!bRes.Result)
                    {
                        try
                        {
                            common_cs.CHelpers.ToEventLog("TORDALIOArchivService", new Exception((bRes.Error.ErrorMsg) ?? "Fehler beim Senden der Eskalations-Sammel-EMail"), System.Diagnostics.EventLogEntryType.Error);
                        }
                        catch (Exception ex)
                        {
                            logger.WriteLogEntry(LogEntryType.Error, String.Format("Fehler : {0} - {1}", bRes.Error.ErrorMsg ?? "Fehler beim Senden der Eskalations-Sammel-EMail", ex.Message));
                        }

                    }
                    else
                        Console.WriteLine("# Überfällige :\n\tAn : {0} Anzahl Parts : {1}", spezialEMail.First().AN, spezialEMail.Count());
                }
                spezialEMail = null;
                info = null;
                emails = null;
            }      
            UAManagement.Helpers.CHelpFunctions.LogIfNotRunAsService(string.Format("EscalationSammelEMailAction.Run is finished : {0}", DateTime.Now), System.ConsoleColor.Gray);
        }

        /// <summary>
        /// Resends every entry marked with the error flag, grouped by recipient like the regular
        /// send. A failure gets the same event-log write, with the logger as fallback.
        /// </summary>
        private void HandleErrorFlagEscalationMails(OdbcConnection con)
        {
            CSammelEMailInfo[] infoWithErrorFlag = CSammelEMail.GetEscalationSammelEMailInfosWithErrorFlag(con);
            var emePir = infoWithErrorFlag.GroupBy(c => c.AN).Select(g => new { AN = g.Key, DATA = g });       
            foreach (var data in emePir)
            {
                CSammelEMailInfo[] csInfo = data.DATA.ToArray();
                BoolResult bRes = CSammelEMail.Send(csInfo, true, con);
                if (!bRes.Result)
                {
                    try
                    {
                        common_cs.CHelpers.ToEventLog("TORDALIOArchivService", new Exception((bRes.Error.ErrorMsg) ?? "Fehler beim Senden der Eskalations-Sammel-EMail"), System.Diagnostics.EventLogEntryType.Error);
                    }
                    catch (Exception ex)
                    {
                        CLoggerInst logger = LogPool.Get(ProductName.UAEscalationServer);
                        logger.WriteLogEntry(LogEntryType.Error, String.Format("Fehler : {0} - {1}", bRes.Error.ErrorMsg ?? "Fehler beim Senden der Eskalations-Sammel-EMail", ex.Message));
                    }
                }
                else
                    Console.WriteLine("# An (ErrorFlag=1) : {0} Anzahl Parts : {1}",data.AN,csInfo.Count());
            }
        }
    }
}
