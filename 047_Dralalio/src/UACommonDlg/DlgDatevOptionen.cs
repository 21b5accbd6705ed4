/*
 * Shows and saves the DATEV options of one client: an internal client number, a switch for direct
 * web import, the path to krexport.exe, and which account kinds are imported automatically. On
 * load, the number comes from the passed MandantInfo, and the other settings are read as
 * per-client preferences over one ODBC connection. Apply validates the input, writes the number
 * into the MANDANTEN table, and stores the preferences. The direct-import checkbox enables or
 * disables both groups, and a disabled group's preferences are not written on apply.
 */
using Infragistics.Win;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
    public class DlgDatevOptionen : Form
    {
        private CSystemContext _SystemContext;

        /// <summary>
        /// Its MANDANTENNR, KANZLEI and FIBU select the database rows and preferences that are read
        /// and written, and Apply writes the new internal number back into it.
        /// </summary>
        private UAManagement.Fibu.MandantInfo _Info;

        private System.Windows.Forms.CheckBox chkDirekterImportWeb;

        private System.Windows.Forms.CheckBox chkSachkonten;

        private System.Windows.Forms.CheckBox chkDebitoren;

        private System.Windows.Forms.CheckBox chkKreditoren;

        private System.Windows.Forms.GroupBox grpAutoKontenimport;

        private Infragistics.Win.Misc.UltraButton btnApply;

        private Infragistics.Win.Misc.UltraButton ubtnCancel;

        private GroupBox grpKRExport;

        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteKRExportPath;

        private Button btnKRExportDirSelect;

        private System.ComponentModel.IContainer components = null;

        private Label label1;

        private TextBox textBoxInternMandnr;

        public DlgDatevOptionen(CSystemContext systemContext, UAManagement.Fibu.MandantInfo info)
        {
            this._SystemContext = systemContext;
            this._Info = info;
            this.InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        private void DlgDatevOptionen_Load(object sender, EventArgs e)
        {
            textBoxInternMandnr.Text = _Info.DATEV_INTERN_MANDNR.ToString();

            // One connection serves all preference reads and is closed when the using block ends.
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                chkDirekterImportWeb.Checked = UAManagement.Fibu.MandPref.GetPrefKeyBoolValueByMandant(conn, "DirektImportWeb", this._Info.MANDANTENNR, this._Info.KANZLEI, false);
                // Set explicitly because CheckedChanged only fires when the value actually
                // changes, and the groups start out enabled.
                this.grpKRExport.Enabled = this.chkDirekterImportWeb.Checked;
                this.grpAutoKontenimport.Enabled = this.chkDirekterImportWeb.Checked;
                // Falls back to an empty path when no preference is stored.
                this.uteKRExportPath.Text = UAManagement.Fibu.MandPref.GetPrefKeyValueByMandant(conn, "KRExportPathWeb", this._Info.MANDANTENNR, this._Info.KANZLEI, "");
                this.chkSachkonten.Checked = UAManagement.Fibu.MandPref.GetPrefKeyBoolValueByMandant(conn, "UD_KontenImportSachkonten", this._Info.MANDANTENNR, this._Info.KANZLEI, false);
                this.chkDebitoren.Checked = UAManagement.Fibu.MandPref.GetPrefKeyBoolValueByMandant(conn, "UD_KontenImportDebitoren", this._Info.MANDANTENNR, this._Info.KANZLEI, false);
                this.chkKreditoren.Checked = UAManagement.Fibu.MandPref.GetPrefKeyBoolValueByMandant(conn, "UD_KontenImportKreditoren", this._Info.MANDANTENNR, this._Info.KANZLEI, false);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            int internMandnr = 0;

            // An empty field is accepted and saves 0, since internMandnr keeps its initial value.
            // For example, "" saves 0, "123" saves 123, and "12a" shows the message without saving
            // anything.
            if (!string.IsNullOrEmpty(textBoxInternMandnr.Text) && !int.TryParse(textBoxInternMandnr.Text, out internMandnr))
            {
                MessageBox.Show("Bitte tragen Sie eine gültige Zahl ein.", "Datev-Interne Mandantennummer");
            }
            else if (chkDirekterImportWeb.Checked && !(chkSachkonten.Checked || chkDebitoren.Checked || chkKreditoren.Checked))
            {
                MessageBox.Show("Bitte für den direkten Import min. ein Konto auswählen.", "Direkter Import");
            }
            else
            {
                using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    this._Info.DATEV_INTERN_MANDNR = internMandnr;
                    // ODBC binds ? placeholders by position, so the four AddWithValue calls must
                    // stay in the same order as the placeholders, whatever the names.
                    using (OdbcCommand cmd = new OdbcCommand("UPDATE MANDANTEN SET DATEV_INTERN_MANDNR=? WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=?", conn))
                    {
                        cmd.Parameters.AddWithValue("", internMandnr);
                        cmd.Parameters.AddWithValue("", this._Info.MANDANTENNR);
                        cmd.Parameters.AddWithValue("", this._Info.KANZLEI);
                        cmd.Parameters.AddWithValue("", this._Info.FIBU);
                        cmd.ExecuteNonQuery();
                    }

                    // Boolean preferences are stored as "1" or "0", the form the load reads back
                    // as booleans.
                    UAManagement.Fibu.MandPref.SetMandPrefValue(_Info.MANDANTENNR, _Info.KANZLEI, "DirektImportWeb", chkDirekterImportWeb.Checked ? "1" : "0", conn);
                    // When direct import is off, this group is disabled, so its stored path keeps
                    // its previous value.
                    if (this.grpKRExport.Enabled == true)
                    {
                        string krFullPath = this.uteKRExportPath.Text;
                        // A non-empty path that fails the check is saved as empty, after
                        // CheckKRExport has shown its message, and the save continues.
                        if (!string.IsNullOrEmpty(krFullPath) && !CheckKRExport(krFullPath))
                        {
                            krFullPath = "";
                        }
                        UAManagement.Fibu.MandPref.SetMandPrefValue(_Info.MANDANTENNR, _Info.KANZLEI, "KRExportPathWeb", krFullPath, conn);
                    }
                    if (this.grpAutoKontenimport.Enabled == true)
                    {
                        UAManagement.Fibu.MandPref.SetMandPrefValue(_Info.MANDANTENNR, _Info.KANZLEI, "UD_KontenImportSachkonten", chkSachkonten.Checked ? "1" : "0", conn);
                        UAManagement.Fibu.MandPref.SetMandPrefValue(_Info.MANDANTENNR, _Info.KANZLEI, "UD_KontenImportDebitoren", chkDebitoren.Checked ? "1" : "0", conn);
                        UAManagement.Fibu.MandPref.SetMandPrefValue(_Info.MANDANTENNR, _Info.KANZLEI, "UD_KontenImportKreditoren", chkKreditoren.Checked ? "1" : "0", conn);
                    }
                }
                // Only set after a successful save, so a validation message leaves the dialog
                // open.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void chkDirekterImportWeb_CheckedChanged(object sender, EventArgs e)
        {
            this.grpKRExport.Enabled = this.chkDirekterImportWeb.Checked;
            this.grpAutoKontenimport.Enabled = this.chkDirekterImportWeb.Checked;
        }

        private void btnKRExportDirSelect_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = "Anwendungen (*.exe)|*.exe";
            if (string.IsNullOrEmpty(uteKRExportPath.Text) == false)
            {
                dlg.FileName = uteKRExportPath.Text;
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A file that fails the check leaves the previous path in the editor.
                if (CheckKRExport(dlg.FileName) == true)
                {
                    uteKRExportPath.Text = dlg.FileName;
                }
            }
        }

        private bool CheckKRExport(string fileName)
        {
            // The test is a case-insensitive substring match on the full path, so
            // "C:\Tools\KREXPORT.EXE" passes if the file exists.
            if (!string.IsNullOrEmpty(fileName) && System.IO.File.Exists(fileName) && fileName.ToUpper().Contains("\\krexport.exe".ToUpper()))
            {
                return true;
            }
            else
            {
                // Reports the failure itself, so callers only act on the returned bool.
                MessageBox.Show("Der ausgewählte Pfad enthält keine existierende Datei krexport.exe\n" + fileName, "krexport.exe Pfad");
                return false;
            }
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
            this.chkDirekterImportWeb = new System.Windows.Forms.CheckBox();
            this.chkSachkonten = new System.Windows.Forms.CheckBox();
            this.chkDebitoren = new System.Windows.Forms.CheckBox();
            this.chkKreditoren = new System.Windows.Forms.CheckBox();
            this.grpAutoKontenimport = new System.Windows.Forms.GroupBox();
            this.btnApply = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.grpKRExport = new System.Windows.Forms.GroupBox();
            this.uteKRExportPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnKRExportDirSelect = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxInternMandnr = new System.Windows.Forms.TextBox();
            this.grpAutoKontenimport.SuspendLayout();
            this.grpKRExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteKRExportPath)).BeginInit();
            this.SuspendLayout();
            // 
            // chkDirekterImportWeb
            // 
            this.chkDirekterImportWeb.AutoSize = true;
            this.chkDirekterImportWeb.Location = new System.Drawing.Point(21, 66);
            this.chkDirekterImportWeb.Name = "chkDirekterImportWeb";
            this.chkDirekterImportWeb.Size = new System.Drawing.Size(134, 17);
            this.chkDirekterImportWeb.TabIndex = 0;
            this.chkDirekterImportWeb.Text = "Direkter Import im Web";
            this.chkDirekterImportWeb.UseVisualStyleBackColor = true;
            this.chkDirekterImportWeb.CheckedChanged += new System.EventHandler(this.chkDirekterImportWeb_CheckedChanged);
            // 
            // chkSachkonten
            // 
            this.chkSachkonten.AutoSize = true;
            this.chkSachkonten.Location = new System.Drawing.Point(24, 30);
            this.chkSachkonten.Name = "chkSachkonten";
            this.chkSachkonten.Size = new System.Drawing.Size(84, 17);
            this.chkSachkonten.TabIndex = 1;
            this.chkSachkonten.Text = "Sachkonten";
            this.chkSachkonten.UseVisualStyleBackColor = true;
            // 
            // chkDebitoren
            // 
            this.chkDebitoren.AutoSize = true;
            this.chkDebitoren.Location = new System.Drawing.Point(24, 53);
            this.chkDebitoren.Name = "chkDebitoren";
            this.chkDebitoren.Size = new System.Drawing.Size(72, 17);
            this.chkDebitoren.TabIndex = 2;
            this.chkDebitoren.Text = "Debitoren";
            this.chkDebitoren.UseVisualStyleBackColor = true;
            // 
            // chkKreditoren
            // 
            this.chkKreditoren.AutoSize = true;
            this.chkKreditoren.Location = new System.Drawing.Point(24, 76);
            this.chkKreditoren.Name = "chkKreditoren";
            this.chkKreditoren.Size = new System.Drawing.Size(74, 17);
            this.chkKreditoren.TabIndex = 3;
            this.chkKreditoren.Text = "Kreditoren";
            this.chkKreditoren.UseVisualStyleBackColor = true;
            // 
            // grpAutoKontenimport
            // 
            this.grpAutoKontenimport.Controls.Add(this.chkSachkonten);
            this.grpAutoKontenimport.Controls.Add(this.chkKreditoren);
            this.grpAutoKontenimport.Controls.Add(this.chkDebitoren);
            this.grpAutoKontenimport.Location = new System.Drawing.Point(21, 170);
            this.grpAutoKontenimport.Name = "grpAutoKontenimport";
            this.grpAutoKontenimport.Size = new System.Drawing.Size(292, 107);
            this.grpAutoKontenimport.TabIndex = 4;
            this.grpAutoKontenimport.TabStop = false;
            this.grpAutoKontenimport.Text = "Automatischer Kontenimport";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(77, 294);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 23);
            this.btnApply.TabIndex = 25;
            this.btnApply.Text = "Übernehmen";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(169, 294);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(86, 23);
            this.ubtnCancel.TabIndex = 24;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // grpKRExport
            // 
            this.grpKRExport.Controls.Add(this.uteKRExportPath);
            this.grpKRExport.Controls.Add(this.btnKRExportDirSelect);
            this.grpKRExport.Location = new System.Drawing.Point(21, 96);
            this.grpKRExport.Name = "grpKRExport";
            this.grpKRExport.Size = new System.Drawing.Size(292, 59);
            this.grpKRExport.TabIndex = 26;
            this.grpKRExport.TabStop = false;
            this.grpKRExport.Text = "Pfad zu \"krexport.exe\" Web";
            // 
            // uteKRExportPath
            // 
            this.uteKRExportPath.Location = new System.Drawing.Point(11, 24);
            this.uteKRExportPath.Name = "uteKRExportPath";
            this.uteKRExportPath.ShowOverflowIndicator = true;
            this.uteKRExportPath.Size = new System.Drawing.Size(244, 21);
            this.uteKRExportPath.TabIndex = 19;
            // 
            // btnKRExportDirSelect
            // 
            this.btnKRExportDirSelect.Location = new System.Drawing.Point(257, 23);
            this.btnKRExportDirSelect.Name = "btnKRExportDirSelect";
            this.btnKRExportDirSelect.Size = new System.Drawing.Size(25, 23);
            this.btnKRExportDirSelect.TabIndex = 18;
            this.btnKRExportDirSelect.Text = "...";
            this.btnKRExportDirSelect.UseVisualStyleBackColor = true;
            this.btnKRExportDirSelect.Click += new System.EventHandler(this.btnKRExportDirSelect_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "Datev-Interne Mandantennummer";
            // 
            // textBoxInternMandnr
            // 
            this.textBoxInternMandnr.Location = new System.Drawing.Point(21, 32);
            this.textBoxInternMandnr.Name = "textBoxInternMandnr";
            this.textBoxInternMandnr.Size = new System.Drawing.Size(163, 20);
            this.textBoxInternMandnr.TabIndex = 28;
            // 
            // DlgDatevOptionen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(333, 329);
            this.Controls.Add(this.textBoxInternMandnr);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grpKRExport);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.ubtnCancel);
            this.Controls.Add(this.grpAutoKontenimport);
            this.Controls.Add(this.chkDirekterImportWeb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DlgDatevOptionen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DATEV Optionen";
            this.Load += new System.EventHandler(this.DlgDatevOptionen_Load);
            this.grpAutoKontenimport.ResumeLayout(false);
            this.grpAutoKontenimport.PerformLayout();
            this.grpKRExport.ResumeLayout(false);
            this.grpKRExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteKRExportPath)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
