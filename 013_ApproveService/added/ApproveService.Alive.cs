// Added: the approval server's sign of life. Clients use an approval server only while the
// LAST_RESPONSE of its SYS_SERVER row is younger than ten minutes (WorkflowManager
// .CheckLastResponse); the hosts (ApproveServCon, ApproveServer) write it when they open and then
// every minute while they run, with the database's time, as the job server does for its row.
using System;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Helpers;

namespace ApproveService
{
    public partial class ApproveService
    {
        public static void ReportAlive(string sServerId, string sConnStrUD, DBType dbType)
        {
            using (OdbcConnection con = new OdbcConnection(sConnStrUD))
            {
                con.Open();
                DateTime? dbTime = CDbFunctions.GetDBTime(dbType, con);
                if (dbTime.HasValue)
                    UAManagement.Server.Server.SetLastResponse(sServerId, dbTime.Value, con);
            }
        }

        /// <summary>Reports at once and then every minute until the returned timer is
        /// disposed; a failed report is logged and tried again a minute later.</summary>
        public static System.Timers.Timer StartReportingAlive(string sServerId, string sConnStrUD, DBType dbType)
        {
            System.Timers.ElapsedEventHandler report = (sender, e) =>
            {
                try
                {
                    ReportAlive(sServerId, sConnStrUD, dbType);
                }
                catch (Exception ex)
                {
                    UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.UAApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.eWarning, "Fehler beim Melden der Erreichbarkeit : " + ex.Message);
                }
            };
            var timer = new System.Timers.Timer(60000);
            timer.Elapsed += report;
            report(null, null);
            timer.Start();
            return timer;
        }
    }
}
