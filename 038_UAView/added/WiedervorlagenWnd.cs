// Own window that the first commit lacks (MainView.SearchAndContainerWindows WiedervorlagenContainerOn, MainView.DockAndTabEvents,
// ViewWindows.HeftViewWnd): the MDI window of UAView that hosts the follow-up list
// (SearchReportCtrl.WiedervorlagenCtrl of 026), built like its neighbour JournalWnd; MainView sets
// the control's context and listens to its DocSelected.
using System.Windows.Forms;

namespace UAView
{
    public class WiedervorlagenWnd : Form
    {
        private System.ComponentModel.IContainer components;

        public SearchReportCtrl.WiedervorlagenCtrl wiedervorlagenCtrl1;

        public WiedervorlagenWnd()
        {
            InitializeComponent();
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
            this.wiedervorlagenCtrl1 = new SearchReportCtrl.WiedervorlagenCtrl();
            this.SuspendLayout();
            this.wiedervorlagenCtrl1.Dock = DockStyle.Fill;
            this.wiedervorlagenCtrl1.Location = new System.Drawing.Point(0, 0);
            this.wiedervorlagenCtrl1.Name = "wiedervorlagenCtrl1";
            this.wiedervorlagenCtrl1.Size = new System.Drawing.Size(770, 394);
            this.wiedervorlagenCtrl1.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 394);
            this.Controls.Add(this.wiedervorlagenCtrl1);
            this.Name = "WiedervorlagenWnd";
            this.Text = "Wiedervorlagen";
            this.ResumeLayout(false);
        }
    }
}
