namespace Dralalio.UACommonDlg
{
    partial class KVKEinstellungDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkKopie = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.butCancel = new Infragistics.Win.Misc.UltraButton();
            this.butOk = new Infragistics.Win.Misc.UltraButton();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.KVKEinstellungDlg_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.edCounter = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkClipScan = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.butResetCounter = new Infragistics.Win.Misc.UltraButton();
            this.butDir2 = new Infragistics.Win.Misc.UltraButton();
            this.butDir1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.edDir2 = new System.Windows.Forms.TextBox();
            this.edDir1 = new System.Windows.Forms.TextBox();
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.chkKopie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.SuspendLayout();
            this.KVKEinstellungDlg_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCounter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClipScan)).BeginInit();
            this.SuspendLayout();
            // 
            // chkKopie
            // 
            this.chkKopie.Location = new System.Drawing.Point(8, 90);
            this.chkKopie.Name = "chkKopie";
            this.chkKopie.Size = new System.Drawing.Size(219, 16);
            this.chkKopie.TabIndex = 6;
            this.chkKopie.Text = "Kopie erstellen";
            this.chkKopie.CheckedChanged += new System.EventHandler(this.chkKopie_CheckedChanged);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(220, 248);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 9;
            this.butCancel.Text = "Abbrechen";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butOk
            // 
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Location = new System.Drawing.Point(130, 248);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 8;
            this.butOk.Text = "OK";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // KVKEinstellungDlg_Fill_Panel
            // 
            // 
            // KVKEinstellungDlg_Fill_Panel.ClientArea
            // 
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.edCounter);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.chkClipScan);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.butResetCounter);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.butDir2);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.butDir1);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel2);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel1);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.edDir2);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.edDir1);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.chkKopie);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.butCancel);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.Controls.Add(this.butOk);
            this.KVKEinstellungDlg_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.KVKEinstellungDlg_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KVKEinstellungDlg_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.KVKEinstellungDlg_Fill_Panel.Name = "KVKEinstellungDlg_Fill_Panel";
            this.KVKEinstellungDlg_Fill_Panel.Size = new System.Drawing.Size(423, 291);
            this.KVKEinstellungDlg_Fill_Panel.TabIndex = 0;
            // 
            // edCounter
            // 
            this.edCounter.Location = new System.Drawing.Point(9, 168);
            this.edCounter.Name = "edCounter";
            this.edCounter.Size = new System.Drawing.Size(90, 21);
            this.edCounter.TabIndex = 5;
            // 
            // chkClipScan
            // 
            this.chkClipScan.Location = new System.Drawing.Point(8, 208);
            this.chkClipScan.Name = "chkClipScan";
            this.chkClipScan.Size = new System.Drawing.Size(219, 16);
            this.chkClipScan.TabIndex = 7;
            this.chkClipScan.Text = "Nur Teilbereich gescannt";
            // 
            // butResetCounter
            // 
            this.butResetCounter.Location = new System.Drawing.Point(105, 168);
            this.butResetCounter.Name = "butResetCounter";
            this.butResetCounter.Size = new System.Drawing.Size(114, 23);
            this.butResetCounter.TabIndex = 6;
            this.butResetCounter.Text = "Zurücksetzen";
            this.butResetCounter.Click += new System.EventHandler(this.butResetCounter_Click);
            // 
            // butDir2
            // 
            this.butDir2.Location = new System.Drawing.Point(377, 106);
            this.butDir2.Name = "butDir2";
            this.butDir2.Size = new System.Drawing.Size(29, 23);
            this.butDir2.TabIndex = 4;
            this.butDir2.Text = "...";
            this.butDir2.Click += new System.EventHandler(this.butDir2_Click);
            // 
            // butDir1
            // 
            this.butDir1.Location = new System.Drawing.Point(377, 42);
            this.butDir1.Name = "butDir1";
            this.butDir1.Size = new System.Drawing.Size(29, 23);
            this.butDir1.TabIndex = 2;
            this.butDir1.Text = "...";
            this.butDir1.Click += new System.EventHandler(this.butDir1_Click);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(8, 152);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(91, 14);
            this.ultraLabel2.TabIndex = 8;
            this.ultraLabel2.Text = "Zähler";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 29);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(241, 14);
            this.ultraLabel1.TabIndex = 8;
            this.ultraLabel1.Text = "Austauschverzeichnis";
            // 
            // edDir2
            // 
            this.edDir2.Enabled = false;
            this.edDir2.Location = new System.Drawing.Point(6, 109);
            this.edDir2.Name = "edDir2";
            this.edDir2.Size = new System.Drawing.Size(362, 20);
            this.edDir2.TabIndex = 3;
            this.edDir2.Validating += new System.ComponentModel.CancelEventHandler(this.edDir2_Validating);
            // 
            // edDir1
            // 
            this.edDir1.Location = new System.Drawing.Point(8, 45);
            this.edDir1.Name = "edDir1";
            this.edDir1.Size = new System.Drawing.Size(362, 20);
            this.edDir1.TabIndex = 1;
            this.edDir1.Validating += new System.ComponentModel.CancelEventHandler(this.edDir1_Validating);
            // 
            // _KVKEinstellungDlg_UltraFormManager_Dock_Area_Left
            // 
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.Name = "_KVKEinstellungDlg_UltraFormManager_Dock_Area_Left";
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 291);
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _KVKEinstellungDlg_UltraFormManager_Dock_Area_Right
            // 
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(427, 28);
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.Name = "_KVKEinstellungDlg_UltraFormManager_Dock_Area_Right";
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 291);
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _KVKEinstellungDlg_UltraFormManager_Dock_Area_Top
            // 
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.Name = "_KVKEinstellungDlg_UltraFormManager_Dock_Area_Top";
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(431, 28);
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom
            // 
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 319);
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.Name = "_KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom";
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(431, 4);
            this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // KVKEinstellungDlg
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(431, 323);
            this.Controls.Add(this.KVKEinstellungDlg_Fill_Panel);
            this.Controls.Add(this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KVKEinstellungDlg";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "KVK-Einstellung";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.KVKEinstellungDlg_FormClosing);
            this.Load += new System.EventHandler(this.KVKEinstellungDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chkKopie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.ResumeLayout(false);
            this.KVKEinstellungDlg_Fill_Panel.ClientArea.PerformLayout();
            this.KVKEinstellungDlg_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCounter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClipScan)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Dralalio.Context.CSystemContext _SystemContext = null;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkKopie;
        private Infragistics.Win.Misc.UltraButton butCancel;
        private Infragistics.Win.Misc.UltraButton butOk;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.Misc.UltraPanel KVKEinstellungDlg_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _KVKEinstellungDlg_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _KVKEinstellungDlg_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _KVKEinstellungDlg_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _KVKEinstellungDlg_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox edDir1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton butDir2;
        private Infragistics.Win.Misc.UltraButton butDir1;
        private System.Windows.Forms.TextBox edDir2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkClipScan;
        private Infragistics.Win.Misc.UltraButton butResetCounter;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor edCounter;
    }
}
