namespace Dralalio.UACommonDlg
{
    partial class DlgLockDocument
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
            this.btnExit = new System.Windows.Forms.Button();
            this.btnCheckOut = new System.Windows.Forms.Button();
            this.CheckInOut_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.gbLockOptions = new System.Windows.Forms.GroupBox();
            this.cbVersions = new System.Windows.Forms.ComboBox();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cbLockType = new System.Windows.Forms.ComboBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.CheckInOut_Fill_Panel.ClientArea.SuspendLayout();
            this.CheckInOut_Fill_Panel.SuspendLayout();
            this.gbLockOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(361, 107);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(112, 21);
            this.btnExit.TabIndex = 14;
            this.btnExit.Text = "Abbrechen";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnCheckOut
            // 
            this.btnCheckOut.Enabled = false;
            this.btnCheckOut.Location = new System.Drawing.Point(243, 106);
            this.btnCheckOut.Name = "btnCheckOut";
            this.btnCheckOut.Size = new System.Drawing.Size(112, 22);
            this.btnCheckOut.TabIndex = 12;
            this.btnCheckOut.Text = "Bearbeiten";
            this.btnCheckOut.UseVisualStyleBackColor = true;
            this.btnCheckOut.Click += new System.EventHandler(this.btnCheckOut_Click);
            // 
            // CheckInOut_Fill_Panel
            // 
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.gbLockOptions);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.btnCheckOut);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.btnExit);
            this.CheckInOut_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CheckInOut_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckInOut_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.CheckInOut_Fill_Panel.Name = "CheckInOut_Fill_Panel";
            this.CheckInOut_Fill_Panel.Size = new System.Drawing.Size(523, 177);
            this.CheckInOut_Fill_Panel.TabIndex = 0;
            // 
            // gbLockOptions
            // 
            this.gbLockOptions.Controls.Add(this.cbVersions);
            this.gbLockOptions.Controls.Add(this.ultraLabel2);
            this.gbLockOptions.Controls.Add(this.cbLockType);
            this.gbLockOptions.Controls.Add(this.ultraLabel1);
            this.gbLockOptions.Location = new System.Drawing.Point(12, 12);
            this.gbLockOptions.Name = "gbLockOptions";
            this.gbLockOptions.Size = new System.Drawing.Size(461, 79);
            this.gbLockOptions.TabIndex = 24;
            this.gbLockOptions.TabStop = false;
            this.gbLockOptions.Text = "Sperroptionen";
            // 
            // cbVersions
            // 
            this.cbVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersions.FormattingEnabled = true;
            this.cbVersions.Items.AddRange(new object[] {
            sVersionAllText,
            sVersionThisText});
            this.cbVersions.Location = new System.Drawing.Point(76, 43);
            this.cbVersions.Name = "cbVersions";
            this.cbVersions.Size = new System.Drawing.Size(74, 21);
            this.cbVersions.TabIndex = 23;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(9, 46);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(61, 23);
            this.ultraLabel2.TabIndex = 22;
            this.ultraLabel2.Text = "Versionen:";
            // 
            // cbLockType
            // 
            this.cbLockType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLockType.FormattingEnabled = true;
            this.cbLockType.Location = new System.Drawing.Point(76, 16);
            this.cbLockType.Name = "cbLockType";
            this.cbLockType.Size = new System.Drawing.Size(379, 21);
            this.cbLockType.TabIndex = 21;
            this.cbLockType.SelectedIndexChanged += new System.EventHandler(this.cbLockType_SelectedIndexChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(9, 19);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(61, 23);
            this.ultraLabel1.TabIndex = 20;
            this.ultraLabel1.Text = "Typ:";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Left
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Left";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(0, 177);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Right
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(523, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Right";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(0, 177);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Top
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Top";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(523, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 177);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Bottom";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(523, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgLockDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(523, 177);
            this.Controls.Add(this.CheckInOut_Fill_Panel);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLockDocument";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Heftung bearbeiten";
            this.CheckInOut_Fill_Panel.ClientArea.ResumeLayout(false);
            this.CheckInOut_Fill_Panel.ResumeLayout(false);
            this.gbLockOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnCheckOut;
        private Infragistics.Win.Misc.UltraPanel CheckInOut_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.GroupBox gbLockOptions;
        private System.Windows.Forms.ComboBox cbVersions;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private System.Windows.Forms.ComboBox cbLockType;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    }
}
