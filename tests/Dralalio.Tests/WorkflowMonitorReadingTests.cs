using System;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;
using Xunit;

namespace Dralalio.Tests
{
    // The workflow monitor's reading of an archived workflow and of several finished jobs, and the
    // fetch of a job into a stack. Runs on this machine's database with rows of its own, removed
    // afterwards.
    public sealed class WorkflowMonitorReadingTests : IDisposable
    {
        readonly CSystemContext _sc = new CSystemContext(false);
        readonly string _id = "WMON" + Guid.NewGuid().ToString("N").Substring(0, 20);

        internal static int Exec(OdbcConnection con, string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                return cmd.ExecuteNonQuery();
            }
        }

        OdbcConnection Open()
        {
            var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD);
            con.Open();
            return con;
        }

        // An archived workflow with one history entry: the entry belongs to the instance, not to
        // the workflow pool.
        [Fact]
        public void ArchivedHistoryEntryBelongsToTheInstance()
        {
            using (var con = Open())
            {
                Exec(con, "insert into SYS_WF_ARC (ID, WF_INSTANCEID, MANDNR, KANZLEI, BETRIEBNR, WFMODUL, EXECUTIONSTATE, ABSENDER, AN, EMPFAENGERART, ERSTELLT, SERVERTYP, WF_ID, SOURCEMODUL) values (?, ?, 0, 0, 0, 0, 0, 'SU', 'SU', 0, now(), 4, ?, 0)", _id + "A", _id, _id + "P");
                Exec(con, "insert into SYS_WF_ARC_HISTORY (ID, SYS_WF_ARC_ID, KUERZEL, ERSTELLT, ANMERKUNG) values (?, ?, 'SU', now(), 'freigegeben')", _id + "H", _id + "A");
            }

            var entry = Assert.Single(new WorkflowManagerBase(_sc.Data.GetBaseSystemContext()).GetWFInstanceInfo(_id).History);

            Assert.Equal(_id, entry.WF_INSTANCE_ID);
        }

        // Two finished jobs sent to SU: each carries the recipient's name, not only the last.
        [Fact]
        public void EveryCompletedJobCarriesTheRecipientsName()
        {
            using (var con = Open())
            {
                foreach (string id in new[] { _id + "1", _id + "2" })
                    Exec(con, "insert into SYS_DMS_JOBS (ID, WF_ID, AN, EMPFAENGERART, FOLDERID, MANDNR, KANZLEI, BETRIEBNR, WFMODUL, USERID, SERVERTYP, ERSTELLT, STATUS) values (?, '', 'SU', 0, '', 0, 0, 0, 0, 'SU', 4, now(), 0)", id);

                var jobs = new WorkflowManager(_sc).GetCompletedWorkflowInfoFromIds(new[] { _id + "1", _id + "2" }, con);

                Assert.Equal(2, jobs.Length);
                Assert.All(jobs, j => Assert.False(string.IsNullOrEmpty(j.Fullname)));
            }
        }

        // Of two finished jobs the second has no creation time: reading them fails instead of
        // listing the first alone.
        [Fact]
        public void CompletedJobThatCannotBeReadFailsTheList()
        {
            using (var con = Open())
            {
                Exec(con, "insert into SYS_DMS_JOBS (ID, WF_ID, AN, EMPFAENGERART, FOLDERID, MANDNR, KANZLEI, BETRIEBNR, WFMODUL, USERID, SERVERTYP, ERSTELLT, STATUS) values (?, '', 'SU', 0, '', 0, 0, 0, 0, 'SU', 4, now(), 0)", _id + "1");
                Exec(con, "insert into SYS_DMS_JOBS (ID, WF_ID, AN, EMPFAENGERART, FOLDERID, MANDNR, KANZLEI, BETRIEBNR, WFMODUL, USERID, SERVERTYP, STATUS) values (?, '', 'SU', 0, '', 0, 0, 0, 0, 'SU', 4, 0)", _id + "2");

                Assert.ThrowsAny<InvalidCastException>(() => new WorkflowManager(_sc).GetCompletedWorkflowInfoFromIds(new[] { _id + "1", _id + "2" }, con));
            }
        }

        // A workflow job without creation time cannot be read for its archiving: the fetch into a
        // stack is refused with an error.
        [Fact]
        public void FetchOfAJobThatCannotBeReadIsRefused()
        {
            using (var con = Open())
            {
                Exec(con, "insert into SYS_DMS_JOBS (ID, WF_ID, AN, EMPFAENGERART, FOLDERID, MANDNR, KANZLEI, BETRIEBNR, WFMODUL, USERID, SERVERTYP, STATUS) values (?, '', 'SU', 0, ?, 0, 0, 0, 0, 'SU', 4, 0)", _id + "1", _id + "F");

                var res = new WorkflowManager(_sc).InsertToStack(_id + "1", _id + "S", null, "SU", con);

                Assert.False(res.Result);
                Assert.NotNull(res.Error);
            }
        }

        public void Dispose()
        {
            using (var con = Open())
            {
                Exec(con, "delete from SYS_WF_ARC_HISTORY where ID = ?", _id + "H");
                Exec(con, "delete from SYS_WF_ARC where ID = ?", _id + "A");
                Exec(con, "delete from SYS_DMS_JOBS where ID like ?", _id + "%");
            }
        }
    }
}
