/*
 * Imports DATEV files into the archive from two folders, one for "Belege" and one for "Dokumente".
 * Each group has a path box filled by a folder browser, an Auto OCR checkbox and an Import button.
 * The button runs the matching Archive import with that path and checkbox state behind a wait
 * indicator, then shows the returned report. LastPathBeleg and LastPathDoc work both ways: set
 * them before the form loads to prefill the boxes, and read them afterwards to get the folders
 * last imported.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinForm;

using Dralalio.Common;
using Dralalio.Context;

using common_cs.GUIControls;
using common_cs;


namespace Dralalio.UACommonDlg
{
    public class DlgDatevDocImport : Form
    {
        CUserContext _userContext = null;
        /// <summary>
        /// When true, the import buttons leave the dialog open instead of closing it with OK, so
        /// several imports can run in one session.
        /// </summary>
        bool _sStartAsExe = false;

        private IContainer components = null;
        private Panel DlgDatevDocImport_Fill_Panel;
        private GroupBox gbBel;
        private UAFormManager uaFormManager1;
        private UltraFormDockArea _DlgDatevDocImport_UltraFormManager_Dock_Area_Left;
        private UltraFormDockArea _DlgDatevDocImport_UltraFormManager_Dock_Area_Right;
        private UltraFormDockArea _DlgDatevDocImport_UltraFormManager_Dock_Area_Top;
        private UltraFormDockArea _DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom;
        private Button btnDirSelBel;
        private TextBox tbI_BELEGPath;
        private Button btnBelImport;
        private Label lBelImp;
        private CheckBox chbBelOCR;
        private GroupBox gbDoc;
        private CheckBox checkBox1;
        private Button btnDocImport;
        private Label lDocImp;
        private Button btnDirSelDoc;
        private TextBox tbI_DOCPath;

        /// <summary>
        /// Set before showing to prefill the Belege path on load; overwritten with the text box
        /// value each time a Belege import call returns.
        /// </summary>
        public string LastPathBeleg { get;set; }
        public string LastPathDoc { get;set; }

        public DlgDatevDocImport()
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                   System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// The user context is handed to every Archive the import methods create; the parameterless
        /// constructor leaves it null and _sStartAsExe false.
        /// </summary>
        public DlgDatevDocImport(CUserContext userContext, bool sStartAsExe = false)
        {
            _sStartAsExe = sStartAsExe;
            _userContext = userContext;
            InitializeComponent();
            // Replaces the font assigned inside InitializeComponent, so it has to run after that
            // call.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                   System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        private void DlgDatevDocImport_Load(object sender, EventArgs e)
        {
            // A stored path is used only if the folder still exists; otherwise the text box keeps
            // its designer value.
            if (! string.IsNullOrEmpty (LastPathBeleg) && System.IO.Directory.Exists(LastPathBeleg))
            {
                tbI_BELEGPath.Text = LastPathBeleg;
            }

            if (!string.IsNullOrEmpty (LastPathDoc) && System.IO.Directory.Exists(LastPathDoc))
            {
                tbI_DOCPath.Text = LastPathDoc;
            }
        }

        private void btnDirSelBel_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            // Only existing folders can be picked; cancelling leaves the current text unchanged.
            fd.ShowNewFolderButton = false;
            if (fd.ShowDialog(this) == DialogResult.OK)
                this.tbI_BELEGPath.Text = fd.SelectedPath;
        }

        private void btnDirSelDoc_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.ShowNewFolderButton = false;
            if (fd.ShowDialog(this) == DialogResult.OK)
                this.tbI_DOCPath.Text = fd.SelectedPath;
        }

        private void btnBelImport_Click(object sender, EventArgs e)
        {
            string sReport = "";

            // The lambda writes its out value into the captured sReport, which the message box
            // reads afterwards; it stays empty if the import never assigns it.
            BusyIndicator.ShowDlgFuzzyWait(() => DtvInvoiceImp(out sReport), "Datev Import");
            DetailMessageBox.Show("Importprotokoll", "DATEV Import 'Belege'",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
                true, sReport, true, true);

            // Setting DialogResult on a modal form closes it; in exe mode the form stays open.
            if(!_sStartAsExe) this.DialogResult = DialogResult.OK;
        }

        private void btnDocImport_Click(object sender, EventArgs e)
        {
            string sReport = "";

            BusyIndicator.ShowDlgFuzzyWait(() => DtvDocImp(out sReport), "Datev Import");
            DetailMessageBox.Show("Importprotokoll", "DATEV Import 'Dokumente'",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
                true, sReport, true, true);

            if (!_sStartAsExe) this.DialogResult = DialogResult.OK;

        }

        private void DtvDocImp(out string sMessage)
        {
            Archive archive = new Archive(_userContext);
            // checkBox1 is the Auto OCR box of the Dokument group, so its state goes in as the
            // second argument.
            Archive.DatevImportResult importResult = archive.ImportDatevDokumente(tbI_DOCPath.Text, checkBox1.Checked);

            // Stored only after the import returns, so an exception from the import keeps the
            // previous path.
            LastPathDoc = tbI_DOCPath.Text;

            sMessage = importResult.Report;
        }

        private void DtvInvoiceImp(out string sMessage)
        {
            Archive archive = new Archive(_userContext);
            Archive.DatevImportResult importResult = archive.ImportDatevBelege(tbI_BELEGPath.Text, chbBelOCR.Checked);

            LastPathBeleg = tbI_BELEGPath.Text;

            sMessage = importResult.Report;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the Belege group above the Dokument group in a fill panel framed by four form
        /// manager dock areas; the form is a fixed tool window centered on screen.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgDatevDocImport));
            this.DlgDatevDocImport_Fill_Panel = new Panel();
            this.gbDoc = new GroupBox();
            this.checkBox1 = new CheckBox();
            this.btnDocImport = new Button();
            this.lDocImp = new Label();
            this.btnDirSelDoc = new Button();
            this.tbI_DOCPath = new TextBox();
            this.gbBel = new GroupBox();
            this.chbBelOCR = new CheckBox();
            this.btnBelImport = new Button();
            this.lBelImp = new Label();
            this.btnDirSelBel = new Button();
            this.tbI_BELEGPath = new TextBox();
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left = new UltraFormDockArea();
            this.uaFormManager1 = new UAFormManager();
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right = new UltraFormDockArea();
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top = new UltraFormDockArea();
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom = new UltraFormDockArea();
            this.DlgDatevDocImport_Fill_Panel.SuspendLayout();
            this.gbDoc.SuspendLayout();
            this.gbBel.SuspendLayout();
            ((ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgDatevDocImport_Fill_Panel
            // 
            this.DlgDatevDocImport_Fill_Panel.Controls.Add(this.gbDoc);
            this.DlgDatevDocImport_Fill_Panel.Controls.Add(this.gbBel);
            this.DlgDatevDocImport_Fill_Panel.Cursor = Cursors.Default;
            this.DlgDatevDocImport_Fill_Panel.Dock = DockStyle.Fill;
            this.DlgDatevDocImport_Fill_Panel.Location = new Point(8, 32);
            this.DlgDatevDocImport_Fill_Panel.Name = "DlgDatevDocImport_Fill_Panel";
            this.DlgDatevDocImport_Fill_Panel.Size = new Size(437, 204);
            this.DlgDatevDocImport_Fill_Panel.TabIndex = 0;
            // 
            // gbDoc
            // 
            this.gbDoc.Controls.Add(this.checkBox1);
            this.gbDoc.Controls.Add(this.btnDocImport);
            this.gbDoc.Controls.Add(this.lDocImp);
            this.gbDoc.Controls.Add(this.btnDirSelDoc);
            this.gbDoc.Controls.Add(this.tbI_DOCPath);
            this.gbDoc.Location = new Point(6, 103);
            this.gbDoc.Name = "gbDoc";
            this.gbDoc.Size = new Size(425, 90);
            this.gbDoc.TabIndex = 5;
            this.gbDoc.TabStop = false;
            this.gbDoc.Text = "Dokument";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(95, 61);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(74, 17);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "Auto OCR";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // btnDocImport
            // 
            this.btnDocImport.Location = new Point(356, 30);
            this.btnDocImport.Name = "btnDocImport";
            this.btnDocImport.Size = new Size(56, 23);
            this.btnDocImport.TabIndex = 3;
            this.btnDocImport.Text = "Import";
            this.btnDocImport.UseVisualStyleBackColor = true;
            this.btnDocImport.Click += new EventHandler(this.btnDocImport_Click);
            // 
            // lDocImp
            // 
            this.lDocImp.AutoSize = true;
            this.lDocImp.Location = new Point(11, 35);
            this.lDocImp.Name = "lDocImp";
            this.lDocImp.Size = new Size(83, 13);
            this.lDocImp.TabIndex = 2;
            this.lDocImp.Text = "I_ARCHIV Verz.";
            // 
            // btnDirSelDoc
            // 
            this.btnDirSelDoc.Location = new Point(326, 30);
            this.btnDirSelDoc.Name = "btnDirSelDoc";
            this.btnDirSelDoc.Size = new Size(24, 23);
            this.btnDirSelDoc.TabIndex = 1;
            this.btnDirSelDoc.Text = "...";
            this.btnDirSelDoc.UseVisualStyleBackColor = true;
            this.btnDirSelDoc.Click += new EventHandler(this.btnDirSelDoc_Click);
            // 
            // tbI_DOCPath
            // 
            this.tbI_DOCPath.Location = new Point(95, 32);
            this.tbI_DOCPath.Name = "tbI_DOCPath";
            this.tbI_DOCPath.Size = new Size(225, 20);
            this.tbI_DOCPath.TabIndex = 0;
            // 
            // gbBel
            // 
            this.gbBel.Controls.Add(this.chbBelOCR);
            this.gbBel.Controls.Add(this.btnBelImport);
            this.gbBel.Controls.Add(this.lBelImp);
            this.gbBel.Controls.Add(this.btnDirSelBel);
            this.gbBel.Controls.Add(this.tbI_BELEGPath);
            this.gbBel.Location = new Point(6, 7);
            this.gbBel.Name = "gbBel";
            this.gbBel.Size = new Size(425, 90);
            this.gbBel.TabIndex = 1;
            this.gbBel.TabStop = false;
            this.gbBel.Text = "Belege";
            // 
            // chbBelOCR
            // 
            this.chbBelOCR.AutoSize = true;
            this.chbBelOCR.Location = new Point(95, 61);
            this.chbBelOCR.Name = "chbBelOCR";
            this.chbBelOCR.Size = new Size(74, 17);
            this.chbBelOCR.TabIndex = 4;
            this.chbBelOCR.Text = "Auto OCR";
            this.chbBelOCR.UseVisualStyleBackColor = true;
            // 
            // btnBelImport
            // 
            this.btnBelImport.Location = new Point(356, 30);
            this.btnBelImport.Name = "btnBelImport";
            this.btnBelImport.Size = new Size(56, 23);
            this.btnBelImport.TabIndex = 3;
            this.btnBelImport.Text = "Import";
            this.btnBelImport.UseVisualStyleBackColor = true;
            this.btnBelImport.Click += new EventHandler(this.btnBelImport_Click);
            // 
            // lBelImp
            // 
            this.lBelImp.AutoSize = true;
            this.lBelImp.Location = new Point(11, 35);
            this.lBelImp.Name = "lBelImp";
            this.lBelImp.Size = new Size(78, 13);
            this.lBelImp.TabIndex = 2;
            this.lBelImp.Text = "I_BELEG Verz.";
            // 
            // btnDirSelBel
            // 
            this.btnDirSelBel.Location = new Point(326, 30);
            this.btnDirSelBel.Name = "btnDirSelBel";
            this.btnDirSelBel.Size = new Size(24, 23);
            this.btnDirSelBel.TabIndex = 1;
            this.btnDirSelBel.Text = "...";
            this.btnDirSelBel.UseVisualStyleBackColor = true;
            this.btnDirSelBel.Click += new EventHandler(this.btnDirSelBel_Click);
            // 
            // tbI_BELEGPath
            // 
            this.tbI_BELEGPath.Location = new Point(95, 32);
            this.tbI_BELEGPath.Name = "tbI_BELEGPath";
            this.tbI_BELEGPath.Size = new Size(225, 20);
            this.tbI_BELEGPath.TabIndex = 0;
            // 
            // _DlgDatevDocImport_UltraFormManager_Dock_Area_Left
            // 
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.Location = new Point(0, 32);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.Name = "_DlgDatevDocImport_UltraFormManager_Dock_Area_Left";
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.Size = new Size(8, 204);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = DefaultableBoolean.True;
            // 
            // _DlgDatevDocImport_UltraFormManager_Dock_Area_Right
            // 
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.Location = new Point(445, 32);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.Name = "_DlgDatevDocImport_UltraFormManager_Dock_Area_Right";
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.Size = new Size(8, 204);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgDatevDocImport_UltraFormManager_Dock_Area_Top
            // 
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.Location = new Point(0, 0);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.Name = "_DlgDatevDocImport_UltraFormManager_Dock_Area_Top";
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.Size = new Size(453, 32);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.Location = new Point(0, 236);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.Name = "_DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom";
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.Size = new Size(453, 8);
            this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgDatevDocImport
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(453, 244);
            this.Controls.Add(this.DlgDatevDocImport_Fill_Panel);
            this.Controls.Add(this._DlgDatevDocImport_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgDatevDocImport_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgDatevDocImport_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgDatevDocImport_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDatevDocImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Datev Dokumentenimport";
            this.Load += new EventHandler(this.DlgDatevDocImport_Load);
            this.DlgDatevDocImport_Fill_Panel.ResumeLayout(false);
            this.gbDoc.ResumeLayout(false);
            this.gbDoc.PerformLayout();
            this.gbBel.ResumeLayout(false);
            this.gbBel.PerformLayout();
            ((ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
