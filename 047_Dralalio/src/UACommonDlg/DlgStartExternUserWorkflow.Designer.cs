namespace Dralalio.UACommonDlg {
    partial class DlgStartExternUserWorkflow {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent() {
            DlgStartExternUserWorkflow_Fill_Panel = new System.Windows.Forms.Panel();
            cbWorkflows = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            cbExternUser = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            btnBrowseExternUser = new Infragistics.Win.Misc.UltraButton();
            btnCancel = new Infragistics.Win.Misc.UltraButton();
            btnOK = new Infragistics.Win.Misc.UltraButton();
            ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            txtAnmerkung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            uaFormManager1 = new common_cs.UAFormManager();
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            DlgStartExternUserWorkflow_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cbWorkflows).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbExternUser).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtAnmerkung).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).BeginInit();
            SuspendLayout();
            // 
            // DlgStartExternUserWorkflow_Fill_Panel
            // 
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(cbWorkflows);
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(cbExternUser);
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(btnBrowseExternUser);
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(btnCancel);
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(btnOK);
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(ultraLabel3);
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(ultraLabel2);
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(ultraLabel1);
            DlgStartExternUserWorkflow_Fill_Panel.Controls.Add(txtAnmerkung);
            DlgStartExternUserWorkflow_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            DlgStartExternUserWorkflow_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            DlgStartExternUserWorkflow_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            DlgStartExternUserWorkflow_Fill_Panel.Name = "DlgStartExternUserWorkflow_Fill_Panel";
            DlgStartExternUserWorkflow_Fill_Panel.Size = new System.Drawing.Size(327, 265);
            DlgStartExternUserWorkflow_Fill_Panel.TabIndex = 0;
            // 
            // cbWorkflows
            // 
            cbWorkflows.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbWorkflows.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            cbWorkflows.Location = new System.Drawing.Point(26, 90);
            cbWorkflows.Name = "cbWorkflows";
            cbWorkflows.Size = new System.Drawing.Size(265, 21);
            cbWorkflows.TabIndex = 2;
            // 
            // cbExternUser
            // 
            cbExternUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbExternUser.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            cbExternUser.Location = new System.Drawing.Point(26, 36);
            cbExternUser.Name = "cbExternUser";
            cbExternUser.Size = new System.Drawing.Size(265, 21);
            cbExternUser.TabIndex = 0;
            // 
            // btnBrowseExternUser
            // 
            btnBrowseExternUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnBrowseExternUser.Location = new System.Drawing.Point(292, 35);
            btnBrowseExternUser.Name = "btnBrowseExternUser";
            btnBrowseExternUser.Size = new System.Drawing.Size(24, 23);
            btnBrowseExternUser.TabIndex = 1;
            btnBrowseExternUser.Text = "...";
            btnBrowseExternUser.Click += new System.EventHandler(btnBrowseExternUser_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(195, 222);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Abbrechen";
            // 
            // btnOK
            // 
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(54, 222);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 4;
            btnOK.Text = "OK";
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // ultraLabel3
            // 
            ultraLabel3.Location = new System.Drawing.Point(26, 18);
            ultraLabel3.Name = "ultraLabel3";
            ultraLabel3.Size = new System.Drawing.Size(138, 16);
            ultraLabel3.TabIndex = 16;
            ultraLabel3.Text = "Externer Benutzer :";
            // 
            // ultraLabel2
            // 
            ultraLabel2.Location = new System.Drawing.Point(26, 74);
            ultraLabel2.Name = "ultraLabel2";
            ultraLabel2.Size = new System.Drawing.Size(100, 16);
            ultraLabel2.TabIndex = 14;
            ultraLabel2.Text = "Workflow :";
            // 
            // ultraLabel1
            // 
            ultraLabel1.Location = new System.Drawing.Point(26, 125);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new System.Drawing.Size(100, 16);
            ultraLabel1.TabIndex = 12;
            ultraLabel1.Text = "Anmerkung :";
            // 
            // txtAnmerkung
            // 
            txtAnmerkung.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtAnmerkung.Location = new System.Drawing.Point(26, 143);
            txtAnmerkung.Multiline = true;
            txtAnmerkung.Name = "txtAnmerkung";
            txtAnmerkung.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            txtAnmerkung.Size = new System.Drawing.Size(265, 62);
            txtAnmerkung.TabIndex = 3;
            // 
            // _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left
            // 
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.FormManager = uaFormManager1;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.Name = "_DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left";
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 265);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            uaFormManager1.Form = this;
            uaFormManager1.UseAppStyling = false;
            uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right
            // 
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.FormManager = uaFormManager1;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(331, 27);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.Name = "_DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right";
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 265);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top
            // 
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.FormManager = uaFormManager1;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.Name = "_DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top";
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(335, 27);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom
            // 
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.FormManager = uaFormManager1;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 292);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.Name = "_DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom";
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(335, 4);
            _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgStartExternUserWorkflow
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(335, 296);
            ControlBox = false;
            Controls.Add(DlgStartExternUserWorkflow_Fill_Panel);
            Controls.Add(_DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left);
            Controls.Add(_DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right);
            Controls.Add(_DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top);
            Controls.Add(_DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "DlgStartExternUserWorkflow";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Start Workflow mit externem Benutzer";
            DlgStartExternUserWorkflow_Fill_Panel.ResumeLayout(false);
            DlgStartExternUserWorkflow_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)cbWorkflows).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbExternUser).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtAnmerkung).EndInit();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).EndInit();
            ResumeLayout(false);
        }

        private System.Windows.Forms.Panel DlgStartExternUserWorkflow_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAnmerkung;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStartExternUserWorkflow_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton btnBrowseExternUser;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbWorkflows;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbExternUser;
    }
}
