using System;
using System.Data.Odbc;
using System.Linq;
using Dralalio;
using Dralalio.ApproveService;
using UAManagement.Server;
using CJobInfo_ANG2 = Dralalio.ApproveService.CJobInfo_ANG2;
using CWFCompletedInfo = Dralalio.ApproveService.CWFCompletedInfo;
using Xunit;

namespace Approval.Tests
{
    // The operations the clients call beyond starting and submitting, against the approval server
    // of ApprovalServer, through the clients' own code: the workflow monitor's lists (047
    // WorkflowManagerBase, as 049 CtrlWorkflowMonitor and the web monitor use it), the web
    // client's submit and task list (as 043 WorkflowServiceController calls the service) and the
    // document access of the web parts (041 through WorkflowManager).
    public sealed class ApprovalClientOpsTests : IClassFixture<ApprovalServer>, IDisposable
    {
        const string Sender = "SU";

        readonly ApprovalServer server;
        readonly WorkflowManager client;
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        string document;

        public ApprovalClientOpsTests(ApprovalServer server)
        {
            this.server = server;
            client = new WorkflowManager(server.Context);
            // Each test class has a server of its own, and with it a SQL Server stand-in: the
            // connections the pool still holds to another class's stand-in, gone with it, would
            // fail the persistence store. So the pool is emptied before and after each test.
            System.Data.SqlClient.SqlConnection.ClearAllPools();
        }

        public void Dispose()
        {
            System.Data.SqlClient.SqlConnection.ClearAllPools();
        }

        string Approver { get { return "B" + tag.Substring(0, 6).ToUpperInvariant(); } }

        // A workflow "one approver, then file to the sender" for a capture document of a stack of
        // its own; it waits for the approver.
        string Start()
        {
            document = "do" + tag;
            return server.StartWorkflow(tag, Sender, Approver).ToString();
        }

        // The service as the web client reaches it: by the approval server's SYS_SERVER row.
        IApproveService Service()
        {
            string sError;
            using (OdbcConnection con = server.Open())
            {
                IApproveService service = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                Assert.True(service != null, sError);
                return service;
            }
        }

        [Fact]
        public void MonitorListsTheSentWorkflowAndItsInfosInTheStateOfTheView()
        {
            string id = Start();
            var monitor = new WorkflowManagerBase(server.Context.Data.GetBaseSystemContext());

            CWFCompletedInfo sent = Assert.Single(monitor.GetRunningWorkflows(Sender), w => w.WF_ID == id);
            Assert.Equal("Freigabe " + tag, sent.Workflowname);
            Assert.Equal(common_cs.JobStatus.Sended, sent.ExecutionState);
            Assert.Equal(Sender, sent.Absender);
            Assert.Equal(Approver, Assert.Single(sent.InvitedUsers).User);
            Assert.DoesNotContain(monitor.GetRunningWorkflows(Approver), w => w.WF_ID == id);

            // the monitor hands each group of hits to its lookup, empty groups too
            CWFCompletedInfo waiting = Assert.Single(monitor.GetWaitForActionWorkflowInfoFromIds(new[] { id, Guid.NewGuid().ToString() }));
            Assert.Equal(id, waiting.WF_ID);
            Assert.Equal(common_cs.JobStatus.WaitingForAction, waiting.ExecutionState);
            Assert.Equal(common_cs.JobStatus.InProgess, Assert.Single(monitor.GetCompletedWorkflowInfoFromIds(new[] { id })).ExecutionState);
            Assert.Empty(monitor.GetSendedWorkflowInfoFromIds(new string[0]));
        }

        [Fact]
        public void WebSubmitOfARejectionFilesTheWorkflowAsRejectedWithTheDecision()
        {
            string id = Start();

            UAManagement.BoolResult result = Service().SubmitApprovalExt2(new WFSubmit { InstanceId = new Guid(id), VendorId = Approver, Kuerzel = Approver, Value = false, WfDecisionTyp = WFDecisionType.Genehmigung });

            Assert.True(result.Result, result.Error == null ? "" : result.Error.ErrorMsg);
            using (OdbcConnection con = server.Open())
            {
                Assert.Equal(4, Convert.ToInt32(ApprovalServer.Scalar(con, "select STATUS from SYS_DMS_JOBS where ID=?", id)));
                Assert.Equal("Abgelehnt", ApprovalServer.Scalar(con, "select WFCOMPLETEDSTATUS from SYS_DMS_JOBS where ID=?", id));
                Assert.Equal(8, Convert.ToInt32(ApprovalServer.Scalar(con, "select WF_ACTION from SYS_WF_DECISIONS where WF_INSTANCEID=? and KUERZEL=?", id, Approver)));
            }
        }

        [Fact]
        public void WebTaskListPagesTheApproversTaskAndItsChecksumChangesWhenTheTaskIsDone()
        {
            string id = Start();
            IApproveService service = Service();

            CJobInfo_ANG2 task = Assert.Single(service.GetInvitedJobsWithFilterFromTo(Approver, 16, "", 0, 10, null));
            Assert.Equal(id, task.WF_INSTANCEID);
            Assert.Equal(Sender, task.ABSENDER);
            Assert.Empty(service.GetInvitedJobsWithFilterFromTo(Approver, 16, "", 1, 10, null));
            Assert.Equal(1, service.GetInvitedJobsCountFromFilter(Approver, 16, ""));
            string before = service.GetInvitedJobsCountCheckSum(Approver, 16, "");
            Assert.Equal(before, service.GetInvitedJobsCountCheckSum(Approver, 16, ""));

            Assert.True(service.SubmitApprovalExt2(new WFSubmit { InstanceId = new Guid(id), VendorId = Approver, Kuerzel = Approver, Value = true, WfDecisionTyp = WFDecisionType.Genehmigung }).Result);

            Assert.Equal(0, service.GetInvitedJobsCountFromFilter(Approver, 16, ""));
            Assert.NotEqual(before, service.GetInvitedJobsCountCheckSum(Approver, 16, ""));
        }

        [Fact]
        public void DocumentOfARunningWorkflowOpensForItsApproverAndForItsSenderOnlyWhenSendersCount()
        {
            Start();

            Assert.True(client.GetDocAccessFromDocId(Approver, document).Result);
            Assert.False(client.GetDocAccessFromDocId("XX" + tag.Substring(0, 4), document).Result);
            Assert.False(client.GetDocAccessFromDocId(Sender, document).Result);
            Assert.True(client.GetDocAccessFromDocId(Sender, document, true).Result);
        }
        [Fact]
        public void WebRedirectHandsTheCheckedOutTaskToTheChosenUserWithTheNote()
        {
            string id = Start();
            string other = "R" + tag.Substring(0, 6).ToUpperInvariant();
            IApproveService service = Service();
            Assert.Equal(LockedResult.LockStates.OK, service.SetLockedState(id, Approver, "Genehmigung", Approver, true, false, false).LockState);

            Assert.Equal(0, service.CreateInvitedUserAliasFromId(id, Approver, new ArchivUser { Identity = other, Kuerzel = other }, "Bitte übernehmen"));

            using (OdbcConnection con = server.Open())
                Assert.Equal(other, ApprovalServer.Scalar(con, "select KUERZEL from WFINVITEDUSER where WF_INSTANCEID=?", id));
            Assert.Contains(service.GetWFHistoryEntrysFromDocId(document), h => h.TEXT == "Bitte übernehmen" && h.KUERZEL == Approver);
        }

        [Fact]
        public void WebUploadAddsTheFileAsPageOfTheWorkflowDocumentAndNotesIt()
        {
            string id = Start();
            var png = new System.IO.MemoryStream();
            using (var bitmap = new System.Drawing.Bitmap(20, 20))
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            png.Position = 0;

            UploadBoolResult uploaded = Service().AddFile2WorkflowWithConvert(new UploadModulFileInfo { FileName = "Lieferschein.png", DocId = document, WorkflowId = id, Kuerzel = Sender, SourceModul = 1, FileByteStream = png });

            Assert.True(uploaded.Res.Result, uploaded.Res.Error == null ? "" : uploaded.Res.Error.ErrorMsg);
            using (OdbcConnection con = server.Open())
                Assert.Equal(1, Convert.ToInt32(ApprovalServer.Scalar(con, "select count(*) from SYS_DMS_PAGES where HEFT_ID=?", document)));
            Assert.StartsWith("Lieferschein.png wurde von", Service().GetLastWFHistoryEntryFromDocId(document, new[] { Dralalio.ApproveService.WorkflowProcessType.AddFile }).TEXT);
        }

        // The workflow designer's archive fields of a data field's type (016 AddWFDataIdxField):
        // its filter of field kinds lists the fields of those kinds; a condition that is no such
        // filter lists nothing.
        [Fact]
        public void ArchiveFieldsOfADataFieldsTypeFollowTheDesignersFilterOfFieldKindsOnly()
        {
            IApproveService service = Service();

            string[] fields = service.WFD_ArcFields_Get("System.String", "ART = 4 OR ART = 11 OR ART = 14 OR ART=9 OR ART=10");
            Assert.Contains("Belegnummer", fields);
            Assert.Contains("Belegdatum", fields);
            Assert.DoesNotContain("Betrag", fields);
            Assert.Contains("Betrag", service.WFD_ArcFields_Get("System.Single", "ART = 5"));
            Assert.ThrowsAny<System.ServiceModel.FaultException>(() => service.WFD_ArcFields_Get("System.Single", "NAME = 'Lieferant'"));
        }

        // The escalation service's check (020, as its start runs it once) finds the running
        // workflow's escalation level due at once and fetches the workflow back to its sender
        // through the approval server.
        [Fact]
        public void EscalationServiceFetchesTheDueWorkflowBackToItsSender()
        {
            string id = Start();
            using (OdbcConnection con = server.Open())
            {
                string workflow = (string)ApprovalServer.Scalar(con, "select WF_ID from SYS_DMS_JOBS where ID=?", id);
                var fetchBack = Types.Escalation.FetchBackEscalationAction.Create("Liegt zu lange", false, false, new Types.Escalation.FetchBackEscalationData { ReceiveTyp = 1 }, con);
                new Types.Escalation.EscalationLevelCollection().AddNew(new Types.Escalation.EscalationlevelData { ID = Guid.NewGuid().ToString("N"), WFID = workflow, DESCRIPTION = "Stufe 1", ESCALATIONLEVEL = 1, ESCALATIONTICKS = 0 }, new Types.Escalation.EscalationAction[] { fetchBack }, con);
            }

            var escalations = new EscalationService.UAEscalationService(new System.Threading.AutoResetEvent(false));
            escalations.StartServer();
            escalations.StopServer();

            using (OdbcConnection con = server.Open())
            {
                Assert.Equal(0, Convert.ToInt32(ApprovalServer.Scalar(con, "select WITHERROR from WFEXECUTED_ESCALATIONS where WFINSTANCEID=?", id)));
                Assert.Equal(0, Convert.ToInt32(ApprovalServer.Scalar(con, "select count(*) from WFINVITEDUSER where WF_INSTANCEID=?", id)));
            }
            Assert.Contains(Service().GetWFHistoryEntrysFromDocId(document), h => h.TEXT == "Workflow durch die Eskalation \"Liegt zu lange\" zurückgeholt.");
        }
    }
}
