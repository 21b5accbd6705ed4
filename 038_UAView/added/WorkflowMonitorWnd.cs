// Own window that the first commit lacks (MainView.SearchAndContainerWindows WorkflowMonitorContainerOn, MainView.DockAndTabEvents): the
// MDI window "WorkflowMonitor" of UAView that hosts the workflow monitor (CtrlWorkflowMonitor of
// 049); MainView initialises the control through the property WorkflowMonitor and listens to its
// WorkflowSelected and RefreshView.
using System.Windows.Forms;

namespace UAView
{
    public class WorkflowMonitorWnd : Form
    {
        private System.ComponentModel.IContainer components;

        private global::WorkflowMonitorCtrl.CtrlWorkflowMonitor _workflowMonitor;

        public WorkflowMonitorWnd()
        {
            InitializeComponent();
        }

        public global::WorkflowMonitorCtrl.CtrlWorkflowMonitor WorkflowMonitor
        {
            get { return _workflowMonitor; }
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
            this._workflowMonitor = new global::WorkflowMonitorCtrl.CtrlWorkflowMonitor();
            this.SuspendLayout();
            this._workflowMonitor.Dock = DockStyle.Fill;
            this._workflowMonitor.Location = new System.Drawing.Point(0, 0);
            this._workflowMonitor.Name = "_workflowMonitor";
            this._workflowMonitor.Size = new System.Drawing.Size(770, 394);
            this._workflowMonitor.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 394);
            this.Controls.Add(this._workflowMonitor);
            this.Name = "WorkflowMonitorWnd";
            this.Text = "WorkflowMonitor";
            this.ResumeLayout(false);
        }
    }
}
