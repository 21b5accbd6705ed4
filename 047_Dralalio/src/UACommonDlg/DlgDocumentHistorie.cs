/*
 * Shows one document's name, id and creator together with the combined history of all its workflow
 * instances. Everything is loaded once in the constructor over an ODBC connection that is opened
 * and closed there. The clipboard button later copies the history control's text form.
 */
using Infragistics.Win.Misc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using UAManagement.Capture;
using Dralalio.Context;
using Dralalio.UACommonUD;

namespace Dralalio.UACommonDlg
{
    public partial class DlgDocumentHistorie : Form
    {
        private CSystemContext _systemContext = null;
        public DlgDocumentHistorie(CSystemContext systemContext, string sDocId)
        {
            _systemContext = systemContext;
            InitializeComponent();
            // Set after InitializeComponent so it replaces the font the designer code applied.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo info = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Historie in die Zwischenablage kopieren", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.ultraToolTipManager1.SetUltraToolTip(this.utbCopyHistorieToClipboard, info);

            OdbcConnection odbcConByUD = new OdbcConnection(_systemContext.Data.DBContext.ConnStrUD);
            try
            {
                odbcConByUD.Open();
            }
            catch (Exception ex)
            {
                // On failure the dialog still opens, but the state check below skips loading, so
                // the labels and the history stay empty.
                MessageBox.Show(string.Format("Fehler beim Öffnen der Datenbank : {0}", ex.ToString()), "Historie Einträge", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            if (odbcConByUD.State == ConnectionState.Open)
            {
                // Historie und sonstge Daten für Dialog Ueber das Dokument holen:
                CDocumentData doc = Document.GetDocumentData(sDocId, odbcConByUD);
                // A null result leaves the three labels blank, but the history is still loaded.
                if (doc != null)
                {
                    this.lbHeftname.Text = doc.NAME;
                    this.lbHeftungsId.Text = doc.ID;
                    this.lbErsteller.Text = doc.Erstellername;
                }

                Dralalio.CWFInstanceInfo[] instanzen = Dralalio.UACommonUD.CDocument.GetDocumentHistoryData(this._systemContext, sDocId, odbcConByUD);

                List<CWFHistoryEntry> allHistorys = new List<CWFHistoryEntry>();
                // Entries are appended instance by instance in the order returned, without
                // sorting, so an instance with two entries followed by one with three gives five
                // entries in that order.
                foreach (Dralalio.CWFInstanceInfo instanz in instanzen)
                {
                    allHistorys.AddRange(instanz.History.ToArray());
                }

                // The control gets the connection string, not this connection, which is closed
                // right after.
                this.uaDocumentHistorieCtrl1.LoadData(allHistorys.ToArray(), systemContext.Data.DBContext.ConnStrUD);

            }

            if (odbcConByUD.State == ConnectionState.Open) odbcConByUD.Close(); odbcConByUD = null;

        }

        /// <summary>
        /// The dialog closes through the button's DialogResult.OK set in the designer, so this
        /// handler has nothing to do.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
        }

        private void panel1_MouseEnter(object sender, EventArgs e)
        {
        }

        private void tblHistorie_MouseEnter(object sender, EventArgs e)
        {

        }

        private void utbCopyHistorieToClipboard_Click(object sender, EventArgs e)
        {
            string clip = this.uaDocumentHistorieCtrl1.GetHistorieText();
            // Empty or whitespace text leaves the clipboard unchanged.
            if (!string.IsNullOrWhiteSpace(clip))
                Clipboard.SetText(clip);
        }
    }
}
