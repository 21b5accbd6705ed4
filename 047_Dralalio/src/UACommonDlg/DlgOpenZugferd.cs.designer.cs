namespace Dralalio.UACommonDlg
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public partial class DlgOpenZugferd : System.Windows.Forms.Form
    {
        
        private System.Windows.Forms.FolderBrowserDialog fbDialog;
        
        private common_cs.UAFormManager uaFormManager1;
        
        private System.Windows.Forms.Panel DlgOpenZugferd_Fill_Panel;
        
        private Infragistics.Win.Misc.UltraButton btnCancel;
        
        private Infragistics.Win.Misc.UltraButton btnOK;
        
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSelectedFolder;
        
        private Infragistics.Win.Misc.UltraButton btnBrowse;
        
        private System.Windows.Forms.GroupBox gbZugferdComform;
        
        private System.Windows.Forms.ListView lvZUGFerd;
        
        private System.Windows.Forms.ColumnHeader colName;
        
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgOpenZugferd_UltraFormManager_Dock_Area_Left;
        
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgOpenZugferd_UltraFormManager_Dock_Area_Right;
        
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgOpenZugferd_UltraFormManager_Dock_Area_Top;
        
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom;
        
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        
        private Infragistics.Win.Misc.UltraButton btnRefresh;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
			this.fbDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this.DlgOpenZugferd_Fill_Panel = new System.Windows.Forms.Panel();
			this.btnRefresh = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.txtSelectedFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnBrowse = new Infragistics.Win.Misc.UltraButton();
			this.gbZugferdComform = new System.Windows.Forms.GroupBox();
			this.lvZUGFerd = new System.Windows.Forms.ListView();
			this.colName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.DlgOpenZugferd_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSelectedFolder)).BeginInit();
			this.gbZugferdComform.SuspendLayout();
			this.SuspendLayout();
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Enabled = false;
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.uaFormManager1.Visible = false;
			// 
			// DlgOpenZugferd_Fill_Panel
			// 
			this.DlgOpenZugferd_Fill_Panel.Controls.Add(this.btnRefresh);
			this.DlgOpenZugferd_Fill_Panel.Controls.Add(this.ultraLabel1);
			this.DlgOpenZugferd_Fill_Panel.Controls.Add(this.btnCancel);
			this.DlgOpenZugferd_Fill_Panel.Controls.Add(this.btnOK);
			this.DlgOpenZugferd_Fill_Panel.Controls.Add(this.txtSelectedFolder);
			this.DlgOpenZugferd_Fill_Panel.Controls.Add(this.btnBrowse);
			this.DlgOpenZugferd_Fill_Panel.Controls.Add(this.gbZugferdComform);
			this.DlgOpenZugferd_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgOpenZugferd_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgOpenZugferd_Fill_Panel.Location = new System.Drawing.Point(4, 28);
			this.DlgOpenZugferd_Fill_Panel.Name = "DlgOpenZugferd_Fill_Panel";
			this.DlgOpenZugferd_Fill_Panel.Size = new System.Drawing.Size(369, 568);
			this.DlgOpenZugferd_Fill_Panel.TabIndex = 0;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.Enabled = false;
			this.btnRefresh.Location = new System.Drawing.Point(250, 461);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(86, 23);
			this.btnRefresh.TabIndex = 7;
			this.btnRefresh.Text = "Aktualisieren";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(32, 19);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(183, 16);
			this.ultraLabel1.TabIndex = 6;
			this.ultraLabel1.Text = "Verzeichnis : ";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(261, 518);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Abbrechen";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(29, 518);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// txtSelectedFolder
			// 
			this.txtSelectedFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSelectedFolder.Location = new System.Drawing.Point(32, 38);
			this.txtSelectedFolder.Name = "txtSelectedFolder";
			this.txtSelectedFolder.ReadOnly = true;
			this.txtSelectedFolder.ShowOverflowIndicator = true;
			this.txtSelectedFolder.Size = new System.Drawing.Size(212, 21);
			this.txtSelectedFolder.TabIndex = 3;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowse.Location = new System.Drawing.Point(247, 37);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(89, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Durchsuchen";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// gbZugferdComform
			// 
			this.gbZugferdComform.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbZugferdComform.Controls.Add(this.lvZUGFerd);
			this.gbZugferdComform.Location = new System.Drawing.Point(20, 101);
			this.gbZugferdComform.Name = "gbZugferdComform";
			this.gbZugferdComform.Size = new System.Drawing.Size(326, 354);
			this.gbZugferdComform.TabIndex = 1;
			this.gbZugferdComform.TabStop = false;
			this.gbZugferdComform.Text = "ZUGFeRD kompatible";
			// 
			// lvZUGFerd
			// 
			this.lvZUGFerd.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvZUGFerd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName});
			this.lvZUGFerd.Location = new System.Drawing.Point(12, 27);
			this.lvZUGFerd.Name = "lvZUGFerd";
			this.lvZUGFerd.Size = new System.Drawing.Size(304, 311);
			this.lvZUGFerd.TabIndex = 0;
			this.lvZUGFerd.UseCompatibleStateImageBehavior = false;
			this.lvZUGFerd.View = System.Windows.Forms.View.Details;
			this.lvZUGFerd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvZUGFerd_KeyDown);
			this.lvZUGFerd.Resize += new System.EventHandler(this.lvZUGFerd_Resize);
			// 
			// colName
			// 
			this.colName.Text = "Name";
			this.colName.Width = 290;
			// 
			// _DlgOpenZugferd_UltraFormManager_Dock_Area_Left
			// 
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.Name = "_DlgOpenZugferd_UltraFormManager_Dock_Area_Left";
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 568);
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgOpenZugferd_UltraFormManager_Dock_Area_Right
			// 
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(373, 28);
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.Name = "_DlgOpenZugferd_UltraFormManager_Dock_Area_Right";
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 568);
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgOpenZugferd_UltraFormManager_Dock_Area_Top
			// 
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.Name = "_DlgOpenZugferd_UltraFormManager_Dock_Area_Top";
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(377, 28);
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 596);
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.Name = "_DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom";
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(377, 4);
			this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgOpenZugferd
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(377, 600);
			this.Controls.Add(this.DlgOpenZugferd_Fill_Panel);
			this.Controls.Add(this._DlgOpenZugferd_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgOpenZugferd_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgOpenZugferd_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgOpenZugferd_UltraFormManager_Dock_Area_Bottom);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(377, 600);
			this.Name = "DlgOpenZugferd";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ZUGFeRD Dateien auswählen";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgOpenZugferd_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgOpenZugferd_Fill_Panel.ResumeLayout(false);
            this.DlgOpenZugferd_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSelectedFolder)).EndInit();
            this.gbZugferdComform.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
