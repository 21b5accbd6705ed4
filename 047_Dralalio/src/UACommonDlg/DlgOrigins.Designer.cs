namespace Dralalio.UACommonDlg
{
    partial class DlgOrigins
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.uaFormManager1 = new common_cs.UAFormManager();
            DlgOrigins_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.pForButtons = new Infragistics.Win.Misc.UltraPanel();
            this._DlgOrigins_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgOrigins_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgOrigins_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            DlgOrigins_Fill_Panel.SuspendLayout();
            this.pForButtons.SuspendLayout();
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
            // DlgOrigins_Fill_Panel
            // 
            DlgOrigins_Fill_Panel.Controls.Add(this.btnOK);
            DlgOrigins_Fill_Panel.Controls.Add(this.pForButtons);
            DlgOrigins_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            DlgOrigins_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            DlgOrigins_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            DlgOrigins_Fill_Panel.Name = "DlgOrigins_Fill_Panel";
            DlgOrigins_Fill_Panel.Size = new System.Drawing.Size(348, 239);
            DlgOrigins_Fill_Panel.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(135, 195);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // pForButtons
            // 
            this.pForButtons.AutoScroll = true;
            this.pForButtons.Location = new System.Drawing.Point(16, 7);
            this.pForButtons.Name = "pForButtons";
            this.pForButtons.Size = new System.Drawing.Size(324, 165);
            this.pForButtons.TabIndex = 0;
            // 
            // _DlgOrigins_UltraFormManager_Dock_Area_Left
            // 
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.Name = "_DlgOrigins_UltraFormManager_Dock_Area_Left";
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 239);
            this._DlgOrigins_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgOrigins_UltraFormManager_Dock_Area_Right
            // 
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(352, 28);
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.Name = "_DlgOrigins_UltraFormManager_Dock_Area_Right";
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 239);
            this._DlgOrigins_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgOrigins_UltraFormManager_Dock_Area_Top
            // 
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.Name = "_DlgOrigins_UltraFormManager_Dock_Area_Top";
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(356, 28);
            this._DlgOrigins_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgOrigins_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 267);
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.Name = "_DlgOrigins_UltraFormManager_Dock_Area_Bottom";
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(356, 4);
            this._DlgOrigins_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgOrigins
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(356, 271);
            this.Controls.Add(DlgOrigins_Fill_Panel);
            this.Controls.Add(this._DlgOrigins_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgOrigins_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgOrigins_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgOrigins_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 250);
            this.Name = "DlgOrigins";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Originale";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            DlgOrigins_Fill_Panel.ResumeLayout(false);
            this.pForButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgOrigins_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgOrigins_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgOrigins_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgOrigins_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgOrigins_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraPanel pForButtons;
    }
}
