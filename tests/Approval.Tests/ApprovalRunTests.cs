using System;
using System.Data.Odbc;
using Dralalio;
using Dralalio.ApproveService;
using Xunit;

namespace Approval.Tests
{
    // Approval runs through the product's client (Dralalio.WorkflowManager) against the approval
    // server of ApprovalServer: a workflow is built from the seeded blank template for one
    // approver, started for a capture document, waits for the approver, and is resumed by the
    // approver's submit.
    public sealed class ApprovalRunTests : IClassFixture<ApprovalServer>
    {
        const string Sender = "SU";

        readonly ApprovalServer server;
        readonly WorkflowManager client;
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public ApprovalRunTests(ApprovalServer server)
        {
            this.server = server;
            client = new WorkflowManager(server.Context);
        }

        string Approver { get { return "A" + tag.Substring(0, 6).ToUpperInvariant(); } }

        Guid Start()
        {
            return server.StartWorkflow(tag, Sender, Approver);
        }

        WFSubmit Submit(Guid instance, string user, bool value)
        {
            return new WFSubmit { InstanceId = instance, VendorId = user, Kuerzel = user, Value = value, WfDecisionTyp = WFDecisionType.Genehmigung };
        }

        static void Ok(UAManagement.BoolResult result)
        {
            Assert.True(result.Result, result.Error == null ? "" : result.Error.ErrorMsg);
        }

        [Fact]
        public void ApprovedWorkflowWaitsForItsApproverAndCompletesWithItsHistory()
        {
            Guid instance = Start();
            string id = instance.ToString();

            Ok(client.CanSubmitApprovalToInstanceGuid(Submit(instance, Approver, true)));
            using (OdbcConnection con = server.Open())
            {
                Assert.Equal(Approver, ApprovalServer.Scalar(con, "select KUERZEL from WFINVITEDUSER where WF_INSTANCEID=?", id));
                Assert.Equal(1, Convert.ToInt32(ApprovalServer.Scalar(con, "select STATUS from SYS_DMS_JOBS where ID=?", id)));
            }

            Ok(client.SubmitApproval(Submit(instance, Approver, true)));

            using (OdbcConnection con = server.Open())
            {
                Assert.Equal(4, Convert.ToInt32(ApprovalServer.Scalar(con, "select STATUS from SYS_DMS_JOBS where ID=?", id)));
                Assert.Equal("Genehmigt", ApprovalServer.Scalar(con, "select WFCOMPLETEDSTATUS from SYS_DMS_JOBS where ID=?", id));
                Assert.Equal(Sender, ApprovalServer.Scalar(con, "select AN from SYS_DMS_JOBS where ID=?", id));
                Assert.Equal(0, Convert.ToInt32(ApprovalServer.Scalar(con, "select count(*) from WFINVITEDUSER where WF_INSTANCEID=?", id)));
                Assert.Equal(1, Convert.ToInt32(ApprovalServer.Scalar(con, "select count(*) from SYS_DMS_HISTORY where WF_ID=?", id)));
                Assert.Equal(1, Convert.ToInt32(ApprovalServer.Scalar(con, "select count(*) from SYS_WF_DECISIONS where WF_INSTANCEID=? and KUERZEL=?", id, Approver)));
            }
            DralalioTrackingRecord[] history = client.GetApproveService().GetTrackingRecords(instance);
            Assert.Contains(history, r => r.ActivityName == "Genehmigung " + Approver);
            Assert.Contains(history, r => r.ActivityName == "BenutzerAblage");
            Assert.Contains(history, r => Array.Exists(r.Values, v => v.VAR_NAME == "Result" && v.VAR_VALUE == "True"));
        }

        [Fact]
        public void SubmitOfAnotherUserIsRefusedAndTheInstanceKeepsWaiting()
        {
            Guid instance = Start();

            UAManagement.BoolResult refused = client.SubmitApproval(Submit(instance, "XX" + tag.Substring(0, 4), true));

            Assert.False(refused.Result);
            Assert.Contains("Fehler bei der Wiederaufnahme des Lesezeichens", refused.Error.ErrorMsg);
            Ok(client.CanSubmitApprovalToInstanceGuid(Submit(instance, Approver, true)));
            using (OdbcConnection con = server.Open())
                Assert.Equal(1, Convert.ToInt32(ApprovalServer.Scalar(con, "select STATUS from SYS_DMS_JOBS where ID=?", instance.ToString())));
        }
    }
}
