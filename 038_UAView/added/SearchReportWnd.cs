// Own window that the first commit lacks (MainView.ConstructorAndLoad/.SearchAndContainerWindows/.JournalContainer/.DockAndTabEvents, ViewWindows.HeftViewWnd): the MDI
// window "Trefferliste" of UAView that hosts the hit list (Dralalio.Viewer.Controls.SearchReportCtrl
// .SearchReport of 026); MainView reaches the hit list through the public field searchReport, sets
// its context and listens to its events.
using System.Windows.Forms;

namespace UAView
{
    public class SearchReportWnd : Form
    {
        private System.ComponentModel.IContainer components;

        public Dralalio.Viewer.Controls.SearchReportCtrl.SearchReport searchReport;

        public SearchReportWnd()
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
            this.searchReport = new Dralalio.Viewer.Controls.SearchReportCtrl.SearchReport();
            this.SuspendLayout();
            this.searchReport.Dock = DockStyle.Fill;
            this.searchReport.Location = new System.Drawing.Point(0, 0);
            this.searchReport.Name = "searchReport";
            this.searchReport.Size = new System.Drawing.Size(770, 394);
            this.searchReport.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 394);
            this.Controls.Add(this.searchReport);
            this.Name = "SearchReportWnd";
            this.Text = "Trefferliste";
            this.ResumeLayout(false);
        }
    }
}
