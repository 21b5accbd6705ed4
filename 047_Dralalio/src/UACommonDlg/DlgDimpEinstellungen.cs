/*
 * Edits two DIMP settings held in the shared system context: the DIMP mode, either classic or XML,
 * and the export directory. Load copies the current values into the radio buttons and the text
 * editor. Apply writes them back only if the directory exists, and only then closes the dialog
 * with OK. Cancel leaves the context untouched.
 */
using Infragistics.Win;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
    public class DlgDimpEinstellungen : Form
    {
        /// <summary>
        /// Its Data object is read on load and changed directly on apply, and nothing in this form
        /// persists it further.
        /// </summary>
        private CSystemContext _SystemContext;

        private RadioButton rbDmsXML;

        private RadioButton rbDmsClassic;

        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteDIMP_ExpDir;

        private Button btnDIMP_ExpDirSelect;

        private GroupBox groupBox1;

        private GroupBox groupBox2;

        private Infragistics.Win.Misc.UltraButton btnApply;

        private Infragistics.Win.Misc.UltraButton ubtnCancel;

        private System.ComponentModel.IContainer components = null;

        public DlgDimpEinstellungen(CSystemContext systemContext)
        {
            this._SystemContext = systemContext;
            this.InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        private void DlgDimpEinstellungen_Load(object sender, EventArgs e)
        {
            // Version 0 maps to classic and 1 to XML, and any other value falls back to classic,
            // so one radio button is always checked.
            switch (this._SystemContext.Data.DIMP_Version)
            {
                case 0:
                    rbDmsClassic.Checked = true;
                    break;
                case 1:
                    rbDmsXML.Checked = true;
                    break;
                default:
                    rbDmsClassic.Checked = true;
                    break;
            }
            this.uteDIMP_ExpDir.Text = this._SystemContext.Data.DTV_DIMP_EXP_DIR;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            bool directoryExists;
            string message = "";

            // Any exception during the check counts as a missing directory, and its message is
            // appended to the notice shown.
            try
            {
                directoryExists = System.IO.Directory.Exists(this.uteDIMP_ExpDir.Text);
            }
            catch (Exception ex)
            {
                message = ex.Message;
                directoryExists = false;
            }

            // An empty path also lands here, because Directory.Exists returns false for an empty
            // string.
            if (directoryExists == false)
            {
                string caption = "Export-Verzeichnis für DIMP-Schnittstelle";

                MessageBox.Show("Der Pfad '" + this.uteDIMP_ExpDir.Text + "' existiert nicht oder ist nicht erreichbar.\n" + message + " ", caption);
            }
            else
            {
                // Both settings are written only together with a valid directory, so the context
                // never gets a mode change without a valid path.
                if (rbDmsClassic.Checked) this._SystemContext.Data.DIMP_Version = 0;
                else if (rbDmsXML.Checked) this._SystemContext.Data.DIMP_Version = 1;
                this._SystemContext.Data.DTV_DIMP_EXP_DIR = this.uteDIMP_ExpDir.Text;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnDIMP_ExpDirSelect_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // With an empty field the browser starts at the desktop, otherwise it preselects the
            // current path.
            if (string.IsNullOrEmpty(uteDIMP_ExpDir.Text) == true)
            {
                dlg.RootFolder = Environment.SpecialFolder.Desktop;
            }
            else
            {
                dlg.SelectedPath = uteDIMP_ExpDir.Text;
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                uteDIMP_ExpDir.Text = dlg.SelectedPath;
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
            this.rbDmsXML = new System.Windows.Forms.RadioButton();
            this.rbDmsClassic = new System.Windows.Forms.RadioButton();
            this.uteDIMP_ExpDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnDIMP_ExpDirSelect = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnApply = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.uteDIMP_ExpDir)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbDmsXML
            // 
            this.rbDmsXML.AutoSize = true;
            this.rbDmsXML.Location = new System.Drawing.Point(104, 26);
            this.rbDmsXML.Name = "rbDmsXML";
            this.rbDmsXML.Size = new System.Drawing.Size(80, 17);
            this.rbDmsXML.TabIndex = 15;
            this.rbDmsXML.TabStop = true;
            this.rbDmsXML.Text = "DMS (XML)";
            this.rbDmsXML.UseVisualStyleBackColor = true;
            // 
            // rbDmsClassic
            // 
            this.rbDmsClassic.AutoSize = true;
            this.rbDmsClassic.Location = new System.Drawing.Point(11, 26);
            this.rbDmsClassic.Name = "rbDmsClassic";
            this.rbDmsClassic.Size = new System.Drawing.Size(84, 17);
            this.rbDmsClassic.TabIndex = 16;
            this.rbDmsClassic.Text = "DMS classic";
            this.rbDmsClassic.UseVisualStyleBackColor = true;
            // 
            // uteDIMP_ExpDir
            // 
            this.uteDIMP_ExpDir.Location = new System.Drawing.Point(11, 24);
            this.uteDIMP_ExpDir.Name = "uteDIMP_ExpDir";
            this.uteDIMP_ExpDir.ShowOverflowIndicator = true;
            this.uteDIMP_ExpDir.Size = new System.Drawing.Size(244, 21);
            this.uteDIMP_ExpDir.TabIndex = 19;
            // 
            // btnDIMP_ExpDirSelect
            // 
            this.btnDIMP_ExpDirSelect.Location = new System.Drawing.Point(257, 23);
            this.btnDIMP_ExpDirSelect.Name = "btnDIMP_ExpDirSelect";
            this.btnDIMP_ExpDirSelect.Size = new System.Drawing.Size(25, 23);
            this.btnDIMP_ExpDirSelect.TabIndex = 18;
            this.btnDIMP_ExpDirSelect.Text = "...";
            this.btnDIMP_ExpDirSelect.UseVisualStyleBackColor = true;
            this.btnDIMP_ExpDirSelect.Click += new System.EventHandler(this.btnDIMP_ExpDirSelect_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDmsClassic);
            this.groupBox1.Controls.Add(this.rbDmsXML);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(293, 58);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "DIMP-Modus";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.uteDIMP_ExpDir);
            this.groupBox2.Controls.Add(this.btnDIMP_ExpDirSelect);
            this.groupBox2.Location = new System.Drawing.Point(12, 76);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(293, 59);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "DIMP-Export-Verzeichnis";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(69, 150);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 23);
            this.btnApply.TabIndex = 23;
            this.btnApply.Text = "Übernehmen";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(161, 150);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(86, 23);
            this.ubtnCancel.TabIndex = 22;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // DlgDimpEinstellungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(317, 187);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.ubtnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DlgDimpEinstellungen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DIMP-Einstellungen";
            this.Load += new System.EventHandler(this.DlgDimpEinstellungen_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uteDIMP_ExpDir)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
