// Own window that the first commit lacks (MainView.SearchAndContainerWindows WorkflowMonitor_WorkflowSelected,
// MainView.DockAndTabEvents): the MDI window "Workflow Heftung" of UAView that shows the document of a workflow
// chosen in the workflow monitor, hosting CtrlWorkflowHeftViewer of 049 (property Viewer). It is
// created with the monitor window and the tab manager of the main window, which it keeps.
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;

namespace UAView
{
    public class WorkflowHeftViewWnd : Form
    {
        private System.ComponentModel.IContainer components;

        private global::WorkflowMonitorCtrl.CtrlWorkflowHeftViewer _viewer;
        private readonly WorkflowMonitorWnd _monitorWnd;
        private readonly UltraTabbedMdiManager _tabbedMdiManager;

        public WorkflowHeftViewWnd(WorkflowMonitorWnd monitorWnd, UltraTabbedMdiManager tabbedMdiManager)
        {
            _monitorWnd = monitorWnd;
            _tabbedMdiManager = tabbedMdiManager;
            InitializeComponent();
        }

        public global::WorkflowMonitorCtrl.CtrlWorkflowHeftViewer Viewer
        {
            get { return _viewer; }
        }

        public WorkflowMonitorWnd MonitorWnd
        {
            get { return _monitorWnd; }
        }

        public UltraTabbedMdiManager TabbedMdiManager
        {
            get { return _tabbedMdiManager; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._viewer = new global::WorkflowMonitorCtrl.CtrlWorkflowHeftViewer();
            this.SuspendLayout();
            this._viewer.Dock = DockStyle.Fill;
            this._viewer.Location = new System.Drawing.Point(0, 0);
            this._viewer.Name = "_viewer";
            this._viewer.Size = new System.Drawing.Size(770, 394);
            this._viewer.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 394);
            this.Controls.Add(this._viewer);
            this.Name = "WorkflowHeftViewWnd";
            this.Text = "Workflow Heftung";
            this.ResumeLayout(false);
        }
    }
}
