using System;
using System.Data.Odbc;
using System.Linq;
using common_cs;
using common_cs.WFItemManager;
using common_cs.WFJobManagment;
using Dralalio.Context;
using Tests.Shared;
using UAManagement;
using UAManagement.Server;
using Xunit;

namespace Services.Tests
{
    // The job store's list of jobs due now (DBJobStore, common_cs) beside the timed start options.
    public class JobStoreDueJobsTests
    {
        static void Exec(OdbcConnection con, string sql, params object[] values)
        {
            var cmd = new OdbcCommand(sql, con);
            foreach (object v in values)
                cmd.Parameters.AddWithValue("", v);
            cmd.ExecuteNonQuery();
        }

        // A workflow timed only in another module: the job of this module is due now.
        [Fact]
        public void JobIsDueWhenItsWorkflowIsTimedOnlyInAnotherModule()
        {
            CSystemContext sys = BehindTheGate.SystemContext();
            string serverId = "TIMED-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var info = new UAManagement.Jobs.JSJobInfo
            {
                ID = Guid.NewGuid().ToString("D"), UserId = "SU", An = "SU", EmpfaengerArt = 0, MandNr = 1, WfModul = (int)WF_MODUL.Rechungswesen,
                Status = (int)JobStatus.Idle, FolderID = Guid.NewGuid().ToString("N"), NEXTWORKFLOW = "\\Rechnungswesen\\Flow" + serverId + ".dll",
                Betreff = "Job", SERVER_ID = serverId, Erstellt = DateTime.Now
            };
            string display = new WFItem(info.NEXTWORKFLOW, (WF_MODUL)(info.WfModul + 1)).WFDisplayName;
            using (var con = new OdbcConnection(sys.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    Assert.Equal(JobStoreResult.OK, new DBJobStore(sys).AddJob(info, WCFServerType.WCFJobServer));
                    Exec(con, "INSERT INTO SYS_JOB_START_OPTION (JOBDISPLAYNAME, MODUL, STARTOPTION) VALUES (?, ?, ?)",
                        display, info.WfModul + 1, (int)UAManagement.Jobs.JobStartOption.TimeLineTable);

                    JobStoreResult res;
                    var due = new DBJobStore(sys).GetUncompletedJobs(serverId, out res);
                    Assert.Equal(JobStoreResult.OK, res);
                    Assert.Equal(new[] { info.ID }, due.Select(r => r.WFInstanceID).ToArray());
                }
                finally
                {
                    Exec(con, "DELETE FROM SYS_JOB_START_OPTION WHERE JOBDISPLAYNAME = ?", display);
                    Exec(con, "DELETE FROM SYS_DMS_JOBS WHERE ID = ?", info.ID);
                    Exec(con, "DELETE FROM SYS_JOBS WHERE ID = ?", info.ID);
                }
            }
        }
    }
}
