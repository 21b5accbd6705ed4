using System;
using System.Data.Odbc;
using System.Linq;
using Approval.Tests;
using common_cs;
using Dralalio;
using Dralalio.ApproveService;
using Dralalio.Context;
using Infragistics.Win.UltraWinGrid;
using Services.Tests;
using Tests.Shared;
using Xunit;

namespace Screens.Tests
{
    // The workflow monitor (017) behind the licence gate, for SU (an administrator), while the
    // approval server (ApprovalServer) and a job server (JobServerFixture) run: it lists the
    // running workflows and, on its jobs tab, the job server's jobs.
    public sealed class WorkflowMonitorTests : IClassFixture<ApprovalServer>, IClassFixture<JobServerFixture>
    {
        readonly ApprovalServer approval;
        readonly JobServerFixture js;
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public WorkflowMonitorTests(ApprovalServer approval, JobServerFixture js)
        {
            this.approval = approval;
            this.js = js;
        }

        [Fact]
        public void MonitorListsTheRunningWorkflowAndTheJobServersJobs()
        {
            approval.StartWorkflow(tag, "SU", "A" + tag.Substring(0, 6).ToUpperInvariant());
            string workflow = "Freigabe " + tag;
            string job = js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.Idle);
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.VIEWER);
            // the monitor's setting which running workflows it shows (shipped: those to pick up)
            // includes those the user sent
            UAManagement.WorlflowMonitorViewTypes views = sc.Data.WorkflowMonitorRunningViewType;
            sc.Data.WorkflowMonitorRunningViewType = views | UAManagement.WorlflowMonitorViewTypes.Sended;
            try
            {
                WorkflowMonitor.WorkflowMonitor form = null;
                // the test's document has no pages: selecting its workflow may say so, nothing else is shown
                Assert.All(Screen.Do(() => { form = new WorkflowMonitor.WorkflowMonitor(sc, uc); form.Show(); }), m => Assert.StartsWith("Heftung", m));
                using (form)
                {
                    Screen.Shot(form, "WorkflowMonitor");
                    var view = Screen.Field<WorkflowMonitorCtrl.CtrlFullWorkflowMonitorView>(form, "ctrlWorkflowMonitor1");
                    UltraGrid workflows = Screen.Field<UltraGrid>(Screen.Field<WorkflowMonitorCtrl.CtrlWorkflowMonitor>(view, "_monitor"), "gridWorkflows");
                    Assert.Contains(workflows.Rows, r => (string)r.ListObject.GetType().GetProperty("Workflowname").GetValue(r.ListObject) == workflow);
                    Assert.Contains(Screen.Field<UltraGrid>(form, "gridJobOverview").Rows, r => r.Cells["InstanceID"].Text == job);
                    form.Close();
                }
            }
            finally
            {
                sc.Data.WorkflowMonitorRunningViewType = views;
            }
        }
    }
}
