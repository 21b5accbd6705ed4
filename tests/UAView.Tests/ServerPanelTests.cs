using System;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using Approval.Tests;
using common_cs;
using Dralalio;
using Dralalio.ApproveService;
using Dralalio.Viewer.Controls.SearchDialogCtrl;
using Infragistics.Win.UltraWinGrid;
using Services.Tests;
using UAManagement.Jobs;
using Xunit;

namespace UAView.Tests
{
    // UAView's job list, opened by its ribbon tool in the window UAViewTests builds, while a job
    // server runs (JobServerFixture).
    public sealed class UAViewJobListTests : IClassFixture<JobServerFixture>
    {
        readonly JobServerFixture js;

        public UAViewJobListTests(JobServerFixture js)
        {
            this.js = js;
        }

        // "Jobliste" (for members of the group "Archivierte Jobs"): the job the job server's store
        // entered is listed.
        [Fact]
        public void JobListShowsTheJobServersJob()
        {
            string job = js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.Idle);
            js.Exec("insert ignore into GRPBEN (GRPNAME, BENKUERZEL) values ('Archivierte Jobs', 'SU')");
            try
            {
                using (var view = new UAViewTests())
                {
                    view.Click("JobArchivCtrlKey");
                    view._uc.Data.UAShowJobArchivCtrl = false;
                    var grid = UAViewTests.Get<UltraGrid>(view._mv.MdiChildren.OfType<JobArchivViewWnd>().Single().JobArchivCtrl1, "ultraGrid1");
                    Assert.Contains(grid.Rows, r => ((JSJobArcInfo)r.ListObject).ID == job);
                    Assert.Empty(view._errors);
                }
            }
            finally
            {
                js.Exec("delete from GRPBEN where GRPNAME = 'Archivierte Jobs' and BENKUERZEL = 'SU'");
            }
        }
    }

    // UAView's workflow monitor panel, opened by its ribbon tool in the window UAViewTests builds,
    // while the approval server runs (ApprovalServer).
    public sealed class UAViewWorkflowMonitorTests : IClassFixture<ApprovalServer>
    {
        readonly ApprovalServer approval;
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public UAViewWorkflowMonitorTests(ApprovalServer approval)
        {
            this.approval = approval;
        }

        // "WorkflowMonitor": its panel, searched from the "Workflow" tab of the search area (running
        // workflows), lists a workflow SU started (as Approval.Tests start one, for a capture
        // document of a stack of its own).
        [Fact]
        public void WorkflowMonitorPanelListsTheRunningWorkflow()
        {
            approval.StartWorkflow(tag, "SU", "A" + tag.Substring(0, 6).ToUpperInvariant());
            string name = "Freigabe " + tag;
            // the setting which running workflows are shown (shipped: those to pick up) includes those the user sent
            UAManagement.WorlflowMonitorViewTypes views = approval.Context.Data.WorkflowMonitorRunningViewType;
            approval.Context.Data.WorkflowMonitorRunningViewType = views | UAManagement.WorlflowMonitorViewTypes.Sended;
            try
            {
                using (var view = new UAViewTests())
                {
                    view.Click("WorkflowMonitorKey");
                    view._uc.Data.UAShowWorkflowMonitor = false;
                    var search = UAViewTests.Get<UaSearchClassicAndMaskCtrl>(view._mv, "searchDialogCtrl");
                    UAViewTests.Get<TabPage>(search, "_tabWorkflow").Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single().PerformClick();
                    UAViewTests.Pump();

                    var monitor = view._mv.MdiChildren.OfType<WorkflowMonitorWnd>().Single().WorkflowMonitor;
                    Assert.Contains(UAViewTests.Get<UltraGrid>(monitor, "gridWorkflows").Rows,
                        r => (string)r.ListObject.GetType().GetProperty("Workflowname").GetValue(r.ListObject) == name);
                    Assert.Empty(view._errors);
                }
            }
            finally
            {
                approval.Context.Data.WorkflowMonitorRunningViewType = views;
            }
        }
    }
}
