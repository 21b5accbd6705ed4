// Own code that the tree lacks: the choice of the target folder of a DATEV XML export, called by
// the thumbnail control of 037 (new DlgExportAsDatevXml(mandantContext), ShowDialog(), ExportDir);
// the caller then writes the export of the current booking period into ExportDir.
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;

namespace UACommonDlg
{
    public class DlgExportAsDatevXml : Form
    {
        private readonly TextBox _txtDir = new TextBox();
        private readonly Button _butOk = new Button();

        public DlgExportAsDatevXml(CMandantContext mandantContext)
        {
            Text = "Export als DATEV-XML - Mandant " + mandantContext.Data.MandantNr;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 100);

            var label = new Label { Text = "Exportverzeichnis:", Location = new Point(12, 18), AutoSize = true };
            _txtDir.Location = new Point(120, 15);
            _txtDir.Width = 290;
            _txtDir.TextChanged += (s, e) => _butOk.Enabled = _txtDir.Text.Trim().Length > 0;
            var butBrowse = new Button { Text = "...", Location = new Point(416, 14), Width = 32 };
            butBrowse.Click += (s, e) =>
            {
                using (var fbd = new FolderBrowserDialog { SelectedPath = _txtDir.Text })
                {
                    if (fbd.ShowDialog(this) == DialogResult.OK)
                        _txtDir.Text = fbd.SelectedPath;
                }
            };

            _butOk.Text = "OK";
            _butOk.DialogResult = DialogResult.OK;
            _butOk.Location = new Point(292, 62);
            _butOk.Enabled = false;
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(373, 62) };

            Controls.AddRange(new Control[] { label, _txtDir, butBrowse, _butOk, butCancel });
            AcceptButton = _butOk;
            CancelButton = butCancel;
        }

        /// <summary>The folder the export is written to.</summary>
        public string ExportDir
        {
            get { return _txtDir.Text.Trim(); }
        }
    }
}
