namespace UACommonDlg
{
    partial class DlgLOArt_LocalGlobal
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.DlgLO_AddLocal_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnBrowse = new Infragistics.Win.Misc.UltraButton();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgLO_AddLocal_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgLO_AddLocal_Fill_Panel
            // 
            this.DlgLO_AddLocal_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.DlgLO_AddLocal_Fill_Panel.Controls.Add(this.txtPath);
            this.DlgLO_AddLocal_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.DlgLO_AddLocal_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgLO_AddLocal_Fill_Panel.Controls.Add(this.txtName);
            this.DlgLO_AddLocal_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgLO_AddLocal_Fill_Panel.Controls.Add(this.btnBrowse);
            this.DlgLO_AddLocal_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgLO_AddLocal_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgLO_AddLocal_Fill_Panel.Location = new System.Drawing.Point(8, 30);
            this.DlgLO_AddLocal_Fill_Panel.Name = "DlgLO_AddLocal_Fill_Panel";
            this.DlgLO_AddLocal_Fill_Panel.Size = new System.Drawing.Size(461, 137);
            this.DlgLO_AddLocal_Fill_Panel.TabIndex = 0;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(9, 56);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(111, 13);
            this.ultraLabel2.TabIndex = 14;
            this.ultraLabel2.Text = "Pfad zum Lagerort : ";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(8, 71);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(357, 21);
            this.txtPath.TabIndex = 4;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 8);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 13);
            this.ultraLabel1.TabIndex = 12;
            this.ultraLabel1.Text = "Lagerortname : ";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(277, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbrechen";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(7, 23);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(135, 21);
            this.txtName.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(371, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(88, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Hinzufügen";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(371, 71);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(89, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Durchsuchen";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            // 
            // _DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left
            // 
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 30);
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.Name = "_DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left";
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 137);
            // 
            // _DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right
            // 
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(469, 30);
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.Name = "_DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right";
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 137);
            // 
            // _DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top
            // 
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top.Name = "_DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top";
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(477, 30);
            // 
            // _DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 167);
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.Name = "_DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom";
            this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(477, 8);
            // 
            // DlgLOArt_LocalGlobal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(477, 175);
            this.ControlBox = false;
            this.Controls.Add(this.DlgLO_AddLocal_Fill_Panel);
            this.Controls.Add(this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DlgLOArt_LocalGlobal";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lokalen Lagerort hinzufügen";
            this.DlgLO_AddLocal_Fill_Panel.ResumeLayout(false);
            this.DlgLO_AddLocal_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel DlgLO_AddLocal_Fill_Panel;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPath;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnBrowse;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_LocalGlobal_UltraFormManager_Dock_Area_Bottom;
    }
}
