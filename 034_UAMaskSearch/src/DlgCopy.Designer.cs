namespace UAMaskSearch
{
    partial class DlgCopy
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose (disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.ulName = new Infragistics.Win.Misc.UltraLabel();
            this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.uteNewName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.DlgCopy_Fill_Panel = new System.Windows.Forms.Panel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgCopy_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCopy_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCopy_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uteNewName)).BeginInit();
            this.DlgCopy_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ulName
            // 
            this.ulName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulName.Location = new System.Drawing.Point(14, 18);
            this.ulName.Name = "ulName";
            this.ulName.Size = new System.Drawing.Size(241, 16);
            this.ulName.TabIndex = 0;
            this.ulName.Text = "Name";
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnOk.Location = new System.Drawing.Point(51, 74);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(75, 23);
            this.ubtnOk.TabIndex = 2;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.Click += new System.EventHandler(this.ubtnOk_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(146, 74);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this.ubtnCancel.TabIndex = 3;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // uteNewName
            // 
            this.uteNewName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uteNewName.Location = new System.Drawing.Point(14, 38);
            this.uteNewName.Name = "uteNewName";
            this.uteNewName.Size = new System.Drawing.Size(241, 21);
            this.uteNewName.TabIndex = 1;
            this.uteNewName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uteNewName_KeyPress);
            // 
            // DlgCopy_Fill_Panel
            // 
            this.DlgCopy_Fill_Panel.Controls.Add(this.uteNewName);
            this.DlgCopy_Fill_Panel.Controls.Add(this.ubtnCancel);
            this.DlgCopy_Fill_Panel.Controls.Add(this.ubtnOk);
            this.DlgCopy_Fill_Panel.Controls.Add(this.ulName);
            this.DlgCopy_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgCopy_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgCopy_Fill_Panel.Location = new System.Drawing.Point(4, 26);
            this.DlgCopy_Fill_Panel.Name = "DlgCopy_Fill_Panel";
            this.DlgCopy_Fill_Panel.Size = new System.Drawing.Size(272, 112);
            this.DlgCopy_Fill_Panel.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgCopy_UltraFormManager_Dock_Area_Left
            // 
            this._DlgCopy_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCopy_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCopy_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgCopy_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCopy_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgCopy_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgCopy_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 26);
            this._DlgCopy_UltraFormManager_Dock_Area_Left.Name = "_DlgCopy_UltraFormManager_Dock_Area_Left";
            this._DlgCopy_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 112);
            this._DlgCopy_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgCopy_UltraFormManager_Dock_Area_Right
            // 
            this._DlgCopy_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCopy_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCopy_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgCopy_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCopy_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgCopy_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgCopy_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(276, 26);
            this._DlgCopy_UltraFormManager_Dock_Area_Right.Name = "_DlgCopy_UltraFormManager_Dock_Area_Right";
            this._DlgCopy_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 112);
            this._DlgCopy_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgCopy_UltraFormManager_Dock_Area_Top
            // 
            this._DlgCopy_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCopy_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCopy_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgCopy_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCopy_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgCopy_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgCopy_UltraFormManager_Dock_Area_Top.Name = "_DlgCopy_UltraFormManager_Dock_Area_Top";
            this._DlgCopy_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(280, 26);
            this._DlgCopy_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgCopy_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 138);
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.Name = "_DlgCopy_UltraFormManager_Dock_Area_Bottom";
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(280, 4);
            this._DlgCopy_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgCopy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 142);
            this.ControlBox = false;
            this.Controls.Add(this.DlgCopy_Fill_Panel);
            this.Controls.Add(this._DlgCopy_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgCopy_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgCopy_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgCopy_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCopy";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Suchmaske kopieren";
            this.Load += new System.EventHandler(this.DlgCopy_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uteNewName)).EndInit();
            this.DlgCopy_Fill_Panel.ResumeLayout(false);
            this.DlgCopy_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ulName;
        private Infragistics.Win.Misc.UltraButton ubtnOk;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteNewName;
        private System.Windows.Forms.Panel DlgCopy_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCopy_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCopy_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCopy_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCopy_UltraFormManager_Dock_Area_Bottom;
    }
}
