namespace Dralalio.UACommonDlg
{
    partial class DlgMandBankKonten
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtKontoname = new System.Windows.Forms.TextBox();
            this.txtIBAN = new System.Windows.Forms.TextBox();
            this.lblIBAN = new System.Windows.Forms.Label();
            this.txtBIC = new System.Windows.Forms.TextBox();
            this.lblBIC = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSelectBIC = new System.Windows.Forms.Button();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgMandBankKonten_Fill_Panel = new System.Windows.Forms.Panel();
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgMandBankKonten_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // lblName
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(3, 13);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(76, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Kontoinhaber :";
            // txtKontoname
            this.txtKontoname.Location = new System.Drawing.Point(6, 30);
            this.txtKontoname.Name = "txtKontoname";
            this.txtKontoname.Size = new System.Drawing.Size(202, 20);
            this.txtKontoname.TabIndex = 0;
            // txtIBAN
            this.txtIBAN.Location = new System.Drawing.Point(6, 70);
            this.txtIBAN.Name = "txtIBAN";
            this.txtIBAN.Size = new System.Drawing.Size(202, 20);
            this.txtIBAN.TabIndex = 1;
            // lblIBAN
            this.lblIBAN.AutoSize = true;
            this.lblIBAN.Location = new System.Drawing.Point(3, 54);
            this.lblIBAN.Name = "lblIBAN";
            this.lblIBAN.Size = new System.Drawing.Size(38, 13);
            this.lblIBAN.TabIndex = 2;
            this.lblIBAN.Text = "IBAN :";
            // txtBIC
            this.txtBIC.Location = new System.Drawing.Point(6, 110);
            this.txtBIC.Name = "txtBIC";
            this.txtBIC.Size = new System.Drawing.Size(174, 20);
            this.txtBIC.TabIndex = 2;
            // lblBIC
            this.lblBIC.AutoSize = true;
            this.lblBIC.Location = new System.Drawing.Point(3, 94);
            this.lblBIC.Name = "lblBIC";
            this.lblBIC.Size = new System.Drawing.Size(30, 13);
            this.lblBIC.TabIndex = 4;
            this.lblBIC.Text = "BIC :";
            // btnOK
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(16, 167);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "Hinzufügen";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // btnCancel
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(129, 167);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // btnSelectBIC
            this.btnSelectBIC.Location = new System.Drawing.Point(181, 109);
            this.btnSelectBIC.Name = "btnSelectBIC";
            this.btnSelectBIC.Size = new System.Drawing.Size(27, 23);
            this.btnSelectBIC.TabIndex = 3;
            this.btnSelectBIC.Text = "...";
            this.btnSelectBIC.UseVisualStyleBackColor = true;
            this.btnSelectBIC.Click += new System.EventHandler(this.btnSelectBIC_Click);
            // uaFormManager1
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // DlgMandBankKonten_Fill_Panel
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.btnSelectBIC);
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.txtBIC);
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.lblBIC);
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.txtIBAN);
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.lblIBAN);
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.txtKontoname);
            this.DlgMandBankKonten_Fill_Panel.Controls.Add(this.lblName);
            this.DlgMandBankKonten_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgMandBankKonten_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgMandBankKonten_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.DlgMandBankKonten_Fill_Panel.Name = "DlgMandBankKonten_Fill_Panel";
            this.DlgMandBankKonten_Fill_Panel.Size = new System.Drawing.Size(219, 212);
            this.DlgMandBankKonten_Fill_Panel.TabIndex = 0;
            // _DlgMandBankKonten_UltraFormManager_Dock_Area_Left
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.Name = "_DlgMandBankKonten_UltraFormManager_Dock_Area_Left";
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 212);
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // _DlgMandBankKonten_UltraFormManager_Dock_Area_Right
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(223, 28);
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.Name = "_DlgMandBankKonten_UltraFormManager_Dock_Area_Right";
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 212);
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // _DlgMandBankKonten_UltraFormManager_Dock_Area_Top
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.Name = "_DlgMandBankKonten_UltraFormManager_Dock_Area_Top";
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(227, 28);
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // _DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 240);
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.Name = "_DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom";
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(227, 4);
            this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // DlgMandBankKonten
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(227, 244);
            this.Controls.Add(this.DlgMandBankKonten_Fill_Panel);
            this.Controls.Add(this._DlgMandBankKonten_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgMandBankKonten_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgMandBankKonten_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMandBankKonten";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mandantenkonten";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgMandBankKonten_Fill_Panel.ResumeLayout(false);
            this.DlgMandBankKonten_Fill_Panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtKontoname;
        private System.Windows.Forms.TextBox txtIBAN;
        private System.Windows.Forms.Label lblIBAN;
        private System.Windows.Forms.TextBox txtBIC;
        private System.Windows.Forms.Label lblBIC;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelectBIC;
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgMandBankKonten_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgMandBankKonten_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgMandBankKonten_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgMandBankKonten_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgMandBankKonten_UltraFormManager_Dock_Area_Bottom;
    }
}
