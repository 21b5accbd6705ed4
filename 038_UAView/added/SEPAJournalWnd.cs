// Own window that the first commit lacks (MainView.SearchAndContainerWindows SEPAJournalContainerOn, MainView.DockAndTabEvents,
// ViewWindows.HeftViewWnd): the MDI window of UAView that hosts the SEPA payment journal
// (Dralalio.UACommonDlg.SEPA.UVSEPAJournal of 047), built like its neighbour JournalWnd; MainView
// sets the control's context and listens to its DocSelected.
using System.Windows.Forms;

namespace UAView
{
    public class SEPAJournalWnd : Form
    {
        private System.ComponentModel.IContainer components;

        public Dralalio.UACommonDlg.SEPA.UVSEPAJournal _uvSEPAJournalCtrl1;

        public SEPAJournalWnd()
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
            this._uvSEPAJournalCtrl1 = new Dralalio.UACommonDlg.SEPA.UVSEPAJournal();
            this.SuspendLayout();
            this._uvSEPAJournalCtrl1.Dock = DockStyle.Fill;
            this._uvSEPAJournalCtrl1.Location = new System.Drawing.Point(0, 0);
            this._uvSEPAJournalCtrl1.Name = "_uvSEPAJournalCtrl1";
            this._uvSEPAJournalCtrl1.Size = new System.Drawing.Size(770, 394);
            this._uvSEPAJournalCtrl1.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 394);
            this.Controls.Add(this._uvSEPAJournalCtrl1);
            this.Name = "SEPAJournalWnd";
            this.Text = "Zahlungsjournal";
            this.ResumeLayout(false);
        }
    }
}
