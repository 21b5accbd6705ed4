namespace Dralalio.UACommonDlg
{
    partial class DlgCheckOutOverview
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCheckOutOverview));
            this.CheckInOut_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.btnOptions = new System.Windows.Forms.Button();
            this.btn = new System.Windows.Forms.Button();
            this.searchReportCheckedOut1 = new SearchReportCtrl.SearchReportCheckedOut();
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
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.btnOptions);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.btn);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.searchReportCheckedOut1);
            this.CheckInOut_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CheckInOut_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckInOut_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.CheckInOut_Fill_Panel.Name = "CheckInOut_Fill_Panel";
            this.CheckInOut_Fill_Panel.Size = new System.Drawing.Size(610, 496);
            this.CheckInOut_Fill_Panel.TabIndex = 0;
            // 
            // btnOptions
            // 
            this.btnOptions.Location = new System.Drawing.Point(527, 12);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(75, 23);
            this.btnOptions.TabIndex = 19;
            this.btnOptions.Text = "Optionen";
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btn
            // 
            this.btn.Location = new System.Drawing.Point(527, 41);
            this.btn.Name = "btn";
            this.btn.Size = new System.Drawing.Size(75, 23);
            this.btn.TabIndex = 18;
            this.btn.Text = "Beenden";
            this.btn.UseVisualStyleBackColor = true;
            this.btn.Click += new System.EventHandler(this.btn_Click);
            // 
            // searchReportCheckedOut1
            // 
            this.searchReportCheckedOut1.AllowDeleteDocument = false;
            this.searchReportCheckedOut1.CustomMaskName = null;
            this.searchReportCheckedOut1.CustomMaskOwner = null;
            this.searchReportCheckedOut1.CustomVisibleFieldNames = ((System.Collections.Generic.List<string>)(resources.GetObject("searchReportCheckedOut1.CustomVisibleFieldNames")));
            this.searchReportCheckedOut1.Dock = System.Windows.Forms.DockStyle.Left;
            this.searchReportCheckedOut1.EnableContextMenu = true;
            this.searchReportCheckedOut1.EnableVersionReport = true;
            this.searchReportCheckedOut1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchReportCheckedOut1.Location = new System.Drawing.Point(0, 0);
            this.searchReportCheckedOut1.Modul = common_cs.UniarchModul.CHECKED_OUT;
            this.searchReportCheckedOut1.Name = "searchReportCheckedOut1";
            this.searchReportCheckedOut1.PojectDependence = false;
            this.searchReportCheckedOut1.SBAContext = false;
            this.searchReportCheckedOut1.SearchLastRevisionDocs = true;
            this.searchReportCheckedOut1.SearchMode = Dralalio.Viewer.Controls.SearchReportCtrl.SearchReport.SEARCH_MODE.CLASSIC;
            this.searchReportCheckedOut1.SelectedFieldNames = ((System.Collections.Generic.List<string>)(resources.GetObject("searchReportCheckedOut1.SelectedFieldNames")));
            this.searchReportCheckedOut1.SelectedFieldValues = ((System.Collections.Generic.List<string>)(resources.GetObject("searchReportCheckedOut1.SelectedFieldValues")));
            this.searchReportCheckedOut1.SelectedFolderNamesExtern = ((System.Collections.Generic.List<string>)(resources.GetObject("searchReportCheckedOut1.SelectedFolderNamesExtern")));
            this.searchReportCheckedOut1.SelectedFolderNamesIntern = ((System.Collections.Generic.List<string>)(resources.GetObject("searchReportCheckedOut1.SelectedFolderNamesIntern")));
            this.searchReportCheckedOut1.ShowSystemFields = true;
            this.searchReportCheckedOut1.Size = new System.Drawing.Size(521, 496);
            this.searchReportCheckedOut1.TabIndex = 16;
            this.searchReportCheckedOut1.VisualizeRevisionDataRow = true;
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
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Left";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 496);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Right
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(618, 32);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Right";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 496);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Top
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Top";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(626, 32);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 528);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Bottom";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(626, 8);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgCheckOutOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(626, 536);
            this.Controls.Add(this.CheckInOut_Fill_Panel);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCheckOutOverview";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ausgecheckte Heftungen";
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
        private SearchReportCtrl.SearchReportCheckedOut searchReportCheckedOut1;
        private System.Windows.Forms.Button btn;
        private System.Windows.Forms.Button btnOptions;
    }
}
