namespace Dralalio.UACommonDlg {
    partial class DlgExternEditOptions {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.CheckInOut_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.appSettingsCtrl1 = new common_cs.AppSettings.AppSettingsCtrl();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.CheckInOut_Fill_Panel.ClientArea.SuspendLayout();
            this.CheckInOut_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // CheckInOut_Fill_Panel
            // 
            // 
            // CheckInOut_Fill_Panel.ClientArea
            // 
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.btnCancel);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.btnOK);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.appSettingsCtrl1);
            this.CheckInOut_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CheckInOut_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckInOut_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.CheckInOut_Fill_Panel.Name = "CheckInOut_Fill_Panel";
            this.CheckInOut_Fill_Panel.Size = new System.Drawing.Size(353, 286);
            this.CheckInOut_Fill_Panel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(171, 206);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(90, 206);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // appSettingsCtrl1
            // 
            this.appSettingsCtrl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.appSettingsCtrl1.Location = new System.Drawing.Point(0, 0);
            this.appSettingsCtrl1.Name = "appSettingsCtrl1";
            this.appSettingsCtrl1.PropertyViewBuilder = null;
            this.appSettingsCtrl1.Size = new System.Drawing.Size(353, 200);
            this.appSettingsCtrl1.TabIndex = 0;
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
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(0, 286);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Right
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(353, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Right";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(0, 286);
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
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(353, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 286);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Bottom";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(353, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgExternEditOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(353, 286);
            this.Controls.Add(this.CheckInOut_Fill_Panel);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgExternEditOptions";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Optionen";
            this.CheckInOut_Fill_Panel.ClientArea.ResumeLayout(false);
            this.CheckInOut_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraPanel CheckInOut_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private common_cs.AppSettings.AppSettingsCtrl appSettingsCtrl1;
    }
}
