// Own code that the tree lacks: Dralalio.Common.Dlg.DlgDmsExpIni, the dialog of the external DMS
// export (UDInstance.ExternDMS, UCInstance.ExternDMS). It edits the global settings the stack
// export reads (CStack.ArchivierenExtern): export folder (DirectoryContext.ExtDMSPath, which is
// also written to the ini, / ExtDMSPathUC), "nur XML" (ExtDmsExportXmlOnly / ..UC), for UD the file
// format (ExtDmsUDOutFileFormat), originals and annotation branding, and the program started
// after the export (DmsExportPostExecutingUD / ..UC). Saved after OK; without the user right
// CanChangeDmsSettings the settings are shown read-only. In UD a client whose own DMS settings
// override the global ones (MandantContext.Data.DmsSettings) gets a hint.
using System;
using System.Drawing;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using UAManagement.SystemClasses;

namespace Dralalio.Common.Dlg
{
    public class DlgDmsExpIni : Form
    {
        private readonly UniarchModul _modul;
        private readonly CSystemContext _SystemContext;
        private readonly CUserContext _UserContext;
        private readonly TextBox txtPath = new TextBox();
        private readonly ComboBox cbFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkXmlOnly = new CheckBox { Text = "Nur XML-Datei erzeugen", AutoSize = true };
        private readonly CheckBox chkOrigins = new CheckBox { Text = "Originaldateien mit exportieren", AutoSize = true };
        private readonly CheckBox chkBranding = new CheckBox { Text = "Annotationen einbrennen", AutoSize = true };
        private readonly CheckBox chkPostExec = new CheckBox { Text = "Nach dem Export Programm starten:", AutoSize = true };
        private readonly TextBox txtPostExec = new TextBox();

        public DlgDmsExpIni(UniarchModul modul, CSystemContext systemContext, CUserContext userContext)
            : this(modul, systemContext, userContext, null)
        {
        }

        public DlgDmsExpIni(UniarchModul modul, CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext)
        {
            _modul = modul;
            _SystemContext = systemContext;
            _UserContext = userContext;
            bool bUD = modul != UniarchModul.UC;
            SettingsDialogLayout.InitForm(this, "Externes DMS", 470, 290);

            int y = 12;
            SettingsDialogLayout.AddLabel(this, "Exportverzeichnis:", 12, y);
            txtPath.SetBounds(130, y, 290, 21);
            var btnPath = new Button { Text = "...", Location = new Point(425, y - 1), Size = new Size(33, 23) };
            btnPath.Click += (s, e) =>
            {
                using (var fbd = new FolderBrowserDialog { SelectedPath = txtPath.Text })
                    if (fbd.ShowDialog(this) == DialogResult.OK)
                        txtPath.Text = fbd.SelectedPath;
            };
            Controls.Add(txtPath);
            Controls.Add(btnPath);

            y += 32;
            SettingsDialogLayout.AddLabel(this, "Dateiformat:", 12, y);
            cbFormat.SetBounds(130, y, 150, 21);
            cbFormat.Items.AddRange(new object[] { "Standard", "Multi-TIFF", "PDF" });
            Controls.Add(cbFormat);

            y += 32;
            chkXmlOnly.Location = new Point(14, y);
            chkOrigins.Location = new Point(14, y + 24);
            chkBranding.Location = new Point(14, y + 48);
            chkPostExec.Location = new Point(14, y + 80);
            txtPostExec.SetBounds(32, y + 104, 426, 21);
            Controls.AddRange(new Control[] { chkXmlOnly, chkOrigins, chkBranding, chkPostExec, txtPostExec });
            chkPostExec.CheckedChanged += (s, e) => txtPostExec.Enabled = chkPostExec.Checked && chkPostExec.Enabled;

            // Load
            PostExecutingInfo post;
            if (bUD)
            {
                txtPath.Text = systemContext.Data.DirectoryContext.ExtDMSPath;
                int nFormat = (int)systemContext.Data.ExtDmsUDOutFileFormat;
                cbFormat.SelectedIndex = nFormat >= 0 && nFormat < cbFormat.Items.Count ? nFormat : 0;
                chkXmlOnly.Checked = systemContext.Data.ExtDmsExportXmlOnly;
                chkOrigins.Checked = systemContext.Data.ExtDMSExportWithOrigins;
                chkBranding.Checked = systemContext.Data.ExtDmsExportWithAnnoBranding;
                post = systemContext.Data.DmsExportPostExecutingUD;
            }
            else
            {
                txtPath.Text = systemContext.Data.DirectoryContext.ExtDMSPathUC;
                cbFormat.SelectedIndex = 0;
                chkXmlOnly.Checked = systemContext.Data.ExtDmsExportXmlOnlyUC;
                post = systemContext.Data.DmsExportPostExecutingUC;
            }
            // UC always exports in the default format without originals or branding.
            cbFormat.Enabled = chkOrigins.Enabled = chkBranding.Enabled = bUD;
            if (post != null)
            {
                chkPostExec.Checked = post.AllowStartApplication;
                txtPostExec.Text = post.ApplicationPath;
            }
            txtPostExec.Enabled = chkPostExec.Checked;

            if (bUD && mandantContext != null && mandantContext.Data.DmsSettings != null && mandantContext.Data.DmsSettings.AllowOverwriteGlobalSettings)
            {
                var lblHint = new Label { Text = "Hinweis: Für den aktuellen Mandanten gelten eigene DMS-Einstellungen.", ForeColor = Color.DarkRed, AutoSize = true, Location = new Point(12, 214) };
                Controls.Add(lblHint);
            }

            Button btnOk = SettingsDialogLayout.AddOkCancel(this);
            if (!userContext.Data.CanChangeDmsSettings)
            {
                // Without the right the settings are only shown.
                foreach (Control c in Controls)
                    if (c != btnOk && !(c is Label) && c != CancelButton)
                        c.Enabled = false;
                btnOk.Enabled = false;
            }
            btnOk.Click += (s, e) => Save(bUD);
        }

        private void Save(bool bUD)
        {
            string sPath = txtPath.Text.Trim();
            var post = new PostExecutingInfo { AllowStartApplication = chkPostExec.Checked, ApplicationPath = txtPostExec.Text.Trim() };
            if (post.AllowStartApplication && !System.IO.File.Exists(post.ApplicationPath))
            {
                MessageBox.Show(this, "Das Programm, das nach dem Export gestartet werden soll, wurde nicht gefunden.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            if (bUD)
            {
                _SystemContext.Data.DirectoryContext.ExtDMSPath = sPath;
                _SystemContext.Data.ExtDmsUDOutFileFormat = (ExtDmsOutFileType)Math.Max(0, cbFormat.SelectedIndex);
                _SystemContext.Data.ExtDmsExportXmlOnly = chkXmlOnly.Checked;
                _SystemContext.Data.ExtDMSExportWithOrigins = chkOrigins.Checked;
                _SystemContext.Data.ExtDmsExportWithAnnoBranding = chkBranding.Checked;
                _SystemContext.Data.DmsExportPostExecutingUD = post;
            }
            else
            {
                _SystemContext.Data.DirectoryContext.ExtDMSPathUC = sPath;
                _SystemContext.Data.ExtDmsExportXmlOnlyUC = chkXmlOnly.Checked;
                _SystemContext.Data.DmsExportPostExecutingUC = post;
            }
        }
    }
}
