namespace Dralalio.UACommonDlg
{
    partial class KVKVorlageDlg
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KVKVorlageDlg));
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.KVKVorlageDlg_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.cmbVorlage = new System.Windows.Forms.ComboBox();
            this.dateVorschlag = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.chkDatumsvurschlage = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.butCancel = new Infragistics.Win.Misc.UltraButton();
            this.butOk = new Infragistics.Win.Misc.UltraButton();
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.KVKVorlageDlg_Fill_Panel.ClientArea.SuspendLayout();
            this.KVKVorlageDlg_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateVorschlag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDatumsvurschlage)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // KVKVorlageDlg_Fill_Panel
            // 
            // 
            // KVKVorlageDlg_Fill_Panel.ClientArea
            // 
            this.KVKVorlageDlg_Fill_Panel.ClientArea.Controls.Add(this.cmbVorlage);
            this.KVKVorlageDlg_Fill_Panel.ClientArea.Controls.Add(this.dateVorschlag);
            this.KVKVorlageDlg_Fill_Panel.ClientArea.Controls.Add(this.chkDatumsvurschlage);
            this.KVKVorlageDlg_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel1);
            this.KVKVorlageDlg_Fill_Panel.ClientArea.Controls.Add(this.butCancel);
            this.KVKVorlageDlg_Fill_Panel.ClientArea.Controls.Add(this.butOk);
            this.KVKVorlageDlg_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.KVKVorlageDlg_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KVKVorlageDlg_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.KVKVorlageDlg_Fill_Panel.Name = "KVKVorlageDlg_Fill_Panel";
            this.KVKVorlageDlg_Fill_Panel.Size = new System.Drawing.Size(408, 188);
            this.KVKVorlageDlg_Fill_Panel.TabIndex = 0;
            // 
            // cmbVorlage
            // 
            this.cmbVorlage.FormattingEnabled = true;
            this.cmbVorlage.Location = new System.Drawing.Point(39, 42);
            this.cmbVorlage.Name = "cmbVorlage";
            this.cmbVorlage.Size = new System.Drawing.Size(322, 21);
            this.cmbVorlage.TabIndex = 5;
            // 
            // dateVorschlag
            // 
            this.dateVorschlag.Location = new System.Drawing.Point(264, 86);
            this.dateVorschlag.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateVorschlag.Name = "dateVorschlag";
            this.dateVorschlag.Size = new System.Drawing.Size(97, 21);
            this.dateVorschlag.TabIndex = 4;
            // 
            // chkDatumsvurschlage
            // 
            this.chkDatumsvurschlage.Location = new System.Drawing.Point(39, 86);
            this.chkDatumsvurschlage.Name = "chkDatumsvurschlage";
            this.chkDatumsvurschlage.Size = new System.Drawing.Size(219, 20);
            this.chkDatumsvurschlage.TabIndex = 3;
            this.chkDatumsvurschlage.Text = "fehlende Datumseinträge ergänzen mit";
            this.chkDatumsvurschlage.CheckedChanged += new System.EventHandler(this.chkDatumsvurschlage_CheckedChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(39, 25);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel1.TabIndex = 2;
            this.ultraLabel1.Text = "Formular-Vorlage";
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(212, 137);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 0;
            this.butCancel.Text = "Abbrechen";
            // 
            // butOk
            // 
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Location = new System.Drawing.Point(122, 137);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 0;
            this.butOk.Text = "OK";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // _KVKVorlageDlg_UltraFormManager_Dock_Area_Left
            // 
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.Name = "_KVKVorlageDlg_UltraFormManager_Dock_Area_Left";
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 188);
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _KVKVorlageDlg_UltraFormManager_Dock_Area_Right
            // 
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(412, 28);
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.Name = "_KVKVorlageDlg_UltraFormManager_Dock_Area_Right";
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 188);
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _KVKVorlageDlg_UltraFormManager_Dock_Area_Top
            // 
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.Name = "_KVKVorlageDlg_UltraFormManager_Dock_Area_Top";
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(416, 28);
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom
            // 
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 216);
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.Name = "_KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom";
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(416, 4);
            this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // KVKVorlageDlg
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(416, 220);
            this.Controls.Add(this.KVKVorlageDlg_Fill_Panel);
            this.Controls.Add(this._KVKVorlageDlg_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._KVKVorlageDlg_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._KVKVorlageDlg_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "KVKVorlageDlg";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Spezifikationen";
            this.Load += new System.EventHandler(this.KVKVorlageDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.KVKVorlageDlg_Fill_Panel.ClientArea.ResumeLayout(false);
            this.KVKVorlageDlg_Fill_Panel.ClientArea.PerformLayout();
            this.KVKVorlageDlg_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dateVorschlag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDatumsvurschlage)).EndInit();
            this.ResumeLayout(false);

        }

        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.Misc.UltraPanel KVKVorlageDlg_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _KVKVorlageDlg_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _KVKVorlageDlg_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _KVKVorlageDlg_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _KVKVorlageDlg_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton butOk;
        private Infragistics.Win.Misc.UltraButton butCancel;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateVorschlag;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDatumsvurschlage;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.ComboBox cmbVorlage;
    }
}
