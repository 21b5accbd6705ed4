namespace UACommonDlg
{
    partial class DlgNewName
    {
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgNewName2_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgNewName2_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgNewName2_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgNewName2_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgNewName2_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteNewName;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.Misc.UltraButton ubtnOk;
        private Infragistics.Win.Misc.UltraLabel ulName;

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
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgNewName2_Fill_Panel = new System.Windows.Forms.Panel();
            this._DlgNewName2_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgNewName2_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgNewName2_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uteNewName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
            this.ulName = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteNewName)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgNewName2_Fill_Panel
            // 
            this.DlgNewName2_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgNewName2_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgNewName2_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgNewName2_Fill_Panel.Name = "DlgNewName2_Fill_Panel";
            this.DlgNewName2_Fill_Panel.Size = new System.Drawing.Size(205, 118);
            this.DlgNewName2_Fill_Panel.TabIndex = 0;
            // 
            // _DlgNewName2_UltraFormManager_Dock_Area_Left
            // 
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.Name = "_DlgNewName2_UltraFormManager_Dock_Area_Left";
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 118);
            this._DlgNewName2_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgNewName2_UltraFormManager_Dock_Area_Right
            // 
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(213, 32);
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.Name = "_DlgNewName2_UltraFormManager_Dock_Area_Right";
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 118);
            this._DlgNewName2_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgNewName2_UltraFormManager_Dock_Area_Top
            // 
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.Name = "_DlgNewName2_UltraFormManager_Dock_Area_Top";
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(221, 32);
            this._DlgNewName2_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgNewName2_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 150);
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.Name = "_DlgNewName2_UltraFormManager_Dock_Area_Bottom";
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(221, 8);
            this._DlgNewName2_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // uteNewName
            // 
            this.uteNewName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.uteNewName.Location = new System.Drawing.Point(25, 60);
            this.uteNewName.Name = "uteNewName";
            this.uteNewName.Size = new System.Drawing.Size(168, 21);
            this.uteNewName.TabIndex = 6;
            this.uteNewName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uteNewName_KeyPress);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(120, 107);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this.ubtnCancel.TabIndex = 8;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnOk.Location = new System.Drawing.Point(25, 107);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(75, 23);
            this.ubtnOk.TabIndex = 7;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.Click += new System.EventHandler(this.ubtnOk_Click);
            // 
            // ulName
            // 
            this.ulName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ulName.Location = new System.Drawing.Point(25, 40);
            this.ulName.Name = "ulName";
            this.ulName.Size = new System.Drawing.Size(168, 16);
            this.ulName.TabIndex = 5;
            this.ulName.Text = "Name";
            // 
            // DlgNewName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(221, 158);
            this.Controls.Add(this.uteNewName);
            this.Controls.Add(this.ubtnCancel);
            this.Controls.Add(this.ubtnOk);
            this.Controls.Add(this.ulName);
            this.Controls.Add(this.DlgNewName2_Fill_Panel);
            this.Controls.Add(this._DlgNewName2_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgNewName2_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgNewName2_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgNewName2_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgNewName2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DlgNewName2";
            this.Load += new System.EventHandler(this.DlgRename_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteNewName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
