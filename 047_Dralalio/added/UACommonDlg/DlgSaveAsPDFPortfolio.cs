// Added for the build: the dialog of the thumbnail control's "save as PDF portfolio" (037
// UAThmbCtrl.PdfPortfolio): the target folder (preset with the last one used) and whether annotations are
// burnt into the pages.
using System;
using System.IO;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public class DlgSaveAsPDFPortfolio : Form
    {
        private readonly TextBox txtPath = new TextBox();
        private readonly CheckBox chkAnno = new CheckBox();

        public DlgSaveAsPDFPortfolio(string sLastPath)
        {
            Text = "Als PDF-Portfolio speichern";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(440, 120);

            var lbl = new Label { Text = "Zielverzeichnis:", Left = 10, Top = 14, Width = 95 };
            txtPath.SetBounds(110, 11, 280, 21);
            txtPath.Text = sLastPath ?? string.Empty;
            var btnBrowse = new Button { Text = "...", Left = 396, Top = 10, Width = 34, Height = 23 };
            btnBrowse.Click += (s, e) =>
            {
                using (var fbd = new FolderBrowserDialog { SelectedPath = txtPath.Text })
                    if (fbd.ShowDialog(this) == DialogResult.OK)
                        txtPath.Text = fbd.SelectedPath;
            };
            chkAnno.SetBounds(110, 42, 300, 20);
            chkAnno.Text = "Anmerkungen einbrennen";

            var btnOK = new Button { Text = "OK", Left = 250, Top = 84, Width = 85, Height = 26 };
            var btnCancel = new Button { Text = "Abbrechen", Left = 345, Top = 84, Width = 85, Height = 26, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lbl, txtPath, btnBrowse, chkAnno, btnOK, btnCancel });
        }

        /// <summary>The chosen target folder.</summary>
        public string OutputPath { get; private set; } = string.Empty;

        /// <summary>Annotations are burnt into the exported pages.</summary>
        public bool WithAnnoBranding { get { return chkAnno.Checked; } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string sPath = txtPath.Text.Trim();
            if (sPath.Length == 0 || !Directory.Exists(sPath))
            {
                MessageBox.Show(this, "Bitte wählen Sie ein vorhandenes Verzeichnis.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            OutputPath = sPath;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
