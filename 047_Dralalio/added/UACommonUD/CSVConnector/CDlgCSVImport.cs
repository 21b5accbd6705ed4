// Own code that the tree lacks: the CSV import dialog of the CSV bookkeeping connector
// (031 UDInstance.ImportSachkontenCSV / ImportPerskontenCSV), the counterpart of CDlgCSVExport.
// The user picks the import file (preset with the profile's CSVFileName), sees the file as the
// importer reads it (CSVImporter.BuildSourceTable with the profile's CSV format) and starts the
// import (CSVImporter.Import, which maps the columns and writes the accounts). A changed file
// name is kept in the profile. User and client only label the window; the importer carries its
// own connection, so the connection string is not needed.
using System;
using System.Data;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonUD.CSVConnector
{
    public class CDlgCSVImport : Form
    {
        private readonly CSVImporter _importer;
        private readonly TextBox txtFile = new TextBox();
        private readonly DataGridView grid = new DataGridView();
        private readonly Label lblInfo = new Label { AutoSize = true, Left = 8, Top = 15 };

        public CDlgCSVImport(string sKuerzel, CMandantContext mandantContext, CSVImporter importer, string sConnStrUD)
        {
            _importer = importer;
            Text = string.Format("CSV-Import ({0}, Mandant {1})", sKuerzel, mandantContext != null ? mandantContext.Data.MandantNr.ToString() : "");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(760, 480);
            MinimizeBox = false;

            var top = new Panel { Dock = DockStyle.Top, Height = 40 };
            var lbl = new Label { Text = "Importdatei:", Left = 8, Top = 12, Width = 85 };
            txtFile.SetBounds(95, 9, 520, 21);
            txtFile.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            txtFile.Text = importer.Settings != null ? importer.Settings.CSVFileName ?? "" : "";
            var btnBrowse = new Button { Text = "...", Left = 620, Top = 8, Width = 34, Height = 23, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnBrowse.Click += (s, e) =>
            {
                using (var ofd = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv|Text (*.txt)|*.txt|Alle Dateien (*.*)|*.*", FileName = txtFile.Text })
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                    {
                        txtFile.Text = ofd.FileName;
                        LoadPreview();
                    }
            };
            var btnPreview = new Button { Text = "Vorschau", Left = 660, Top = 8, Width = 90, Height = 23, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnPreview.Click += (s, e) => LoadPreview();
            top.Controls.AddRange(new Control[] { lbl, txtFile, btnBrowse, btnPreview });

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            var btnImport = new Button { Text = "Importieren", Width = 95, Height = 26, Top = 9, Left = 560, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var btnClose = new Button { Text = "Schließen", Width = 95, Height = 26, Top = 9, Left = 660, Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            btnImport.Click += btnImport_Click;
            bottom.Controls.AddRange(new Control[] { lblInfo, btnImport, btnClose });
            CancelButton = btnClose;

            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;

            Controls.Add(grid);
            Controls.Add(top);
            Controls.Add(bottom);

            if (txtFile.Text.Length > 0 && System.IO.File.Exists(txtFile.Text))
                Load += (s, e) => LoadPreview();
        }

        private void LoadPreview()
        {
            string sFile = txtFile.Text.Trim();
            grid.DataSource = null;
            lblInfo.Text = "";
            if (!System.IO.File.Exists(sFile))
            {
                MessageBox.Show(this, "Die Importdatei wurde nicht gefunden.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                // BuildSourceTable reports format errors itself and returns null.
                DataTable dt = _importer.BuildSourceTable(sFile);
                grid.DataSource = dt;
                if (dt != null)
                    lblInfo.Text = string.Format("{0} Datensätze", dt.Rows.Count);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            string sFile = txtFile.Text.Trim();
            if (!System.IO.File.Exists(sFile))
            {
                MessageBox.Show(this, "Bitte geben Sie eine vorhandene Importdatei an.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Cursor = Cursors.WaitCursor;
            bool bOk;
            try
            {
                bOk = _importer.Import(sFile);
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
                MessageBox.Show(this, "Der Import ist fehlgeschlagen oder wurde abgebrochen.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            CSVImportSettings settings = _importer.Settings;
            if (settings != null && !string.Equals(settings.CSVFileName, sFile, StringComparison.OrdinalIgnoreCase))
            {
                settings.CSVFileName = sFile;
                try { settings.SaveToDB(); } catch (Exception) { /* the accounts are imported; the profile keeps its old name */ }
            }
            MessageBox.Show(this, "Der Import ist abgeschlossen.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
