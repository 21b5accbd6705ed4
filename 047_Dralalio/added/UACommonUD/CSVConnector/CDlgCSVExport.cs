// Added for the build: the CSV export dialog of the CSV bookkeeping connector (031 UDInstance
// ExportCSV/ExportPkAsCSV/ExportSkAsCSV, 037 UAThmbCtrl.SepaCsvDatevXmlExport CSVExport). It shows a preview of the
// exporter's table (GetSourceTable(true)), lets the user pick the output file (preset with the
// profile's OutCSVFileName) and writes it with the exporter; a changed file name is kept in the
// profile. User, client and office only label the window; the connection string is not needed.
using System;
using System.Windows.Forms;

namespace Dralalio.UACommonUD.CSVConnector
{
    public class CDlgCSVExport : Form
    {
        private readonly CSVExporter _exporter;
        private readonly TextBox txtFile = new TextBox();
        private readonly DataGridView grid = new DataGridView();

        public CDlgCSVExport(string sKuerzel, int nMandNr, int nKanzlei, CSVExporter exporter, string sConnStrUD)
        {
            _exporter = exporter;
            Text = string.Format("CSV-Export ({0}, Mandant {1}{2})", sKuerzel, nMandNr, nKanzlei > 0 ? ", Kanzlei " + nKanzlei : "");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(760, 480);
            MinimizeBox = false;

            var top = new Panel { Dock = DockStyle.Top, Height = 40 };
            var lbl = new Label { Text = "Ausgabedatei:", Left = 8, Top = 12, Width = 85 };
            txtFile.SetBounds(95, 9, 560, 21);
            txtFile.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            txtFile.Text = exporter.Settings != null ? exporter.Settings.OutCSVFileName ?? "" : "";
            var btnBrowse = new Button { Text = "...", Left = 660, Top = 8, Width = 34, Height = 23, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnBrowse.Click += (s, e) =>
            {
                using (var sfd = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv|Text (*.txt)|*.txt", FileName = txtFile.Text })
                    if (sfd.ShowDialog(this) == DialogResult.OK)
                        txtFile.Text = sfd.FileName;
            };
            top.Controls.AddRange(new Control[] { lbl, txtFile, btnBrowse });

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            var btnExport = new Button { Text = "Exportieren", Width = 95, Height = 26, Top = 9, Left = 560, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var btnClose = new Button { Text = "Schließen", Width = 95, Height = 26, Top = 9, Left = 660, Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            btnExport.Click += btnExport_Click;
            bottom.Controls.AddRange(new Control[] { btnExport, btnClose });
            CancelButton = btnClose;

            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.DataSource = exporter.GetSourceTable(true);

            Controls.Add(grid);
            Controls.Add(top);
            Controls.Add(bottom);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string sFile = txtFile.Text.Trim();
            if (sFile.Length == 0)
            {
                MessageBox.Show(this, "Bitte geben Sie eine Ausgabedatei an.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Cursor = Cursors.WaitCursor;
            bool bOk;
            try
            {
                bOk = _exporter.Export(sFile);
            }
            catch (Exception ex)
            {
                bOk = false;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            if (!bOk)
            {
                MessageBox.Show(this, "Der Export ist fehlgeschlagen.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            CSVExportSettings settings = _exporter.Settings;
            if (settings != null && !string.Equals(settings.OutCSVFileName, sFile, StringComparison.OrdinalIgnoreCase))
            {
                settings.OutCSVFileName = sFile;
                try { settings.SaveToDB(); } catch (Exception) { /* the file is written; the profile keeps its old name */ }
            }
            MessageBox.Show(this, "Der Export ist abgeschlossen.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
