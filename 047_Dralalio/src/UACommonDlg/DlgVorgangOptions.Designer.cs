namespace UACommonDlg {
    partial class DlgVorgangOptions {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.uceVorgaengeOnStart = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceVorgaengeOnStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(148, 71);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(87, 18);
            this.ultraLabel2.TabIndex = 10;
            this.ultraLabel2.Text = "Minute(n)";
            // 
            // ultraComboEditor1
            // 
            this.ultraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.ultraComboEditor1.Location = new System.Drawing.Point(27, 68);
            this.ultraComboEditor1.Name = "ultraComboEditor1";
            this.ultraComboEditor1.Size = new System.Drawing.Size(114, 21);
            this.ultraComboEditor1.TabIndex = 0;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(27, 44);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(131, 17);
            this.ultraLabel1.TabIndex = 8;
            this.ultraLabel1.Text = "Aktualisierungs-Intervall :";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(140, 152);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbrechen";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(27, 152);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // uceVorgaengeOnStart
            // 
            this.uceVorgaengeOnStart.Location = new System.Drawing.Point(27, 108);
            this.uceVorgaengeOnStart.Name = "uceVorgaengeOnStart";
            this.uceVorgaengeOnStart.Size = new System.Drawing.Size(188, 20);
            this.uceVorgaengeOnStart.TabIndex = 1;
            this.uceVorgaengeOnStart.Text = "Vorgänge beim Start anzeigen";
            this.uceVorgaengeOnStart.CheckedChanged += new System.EventHandler(this.uceVorgaengeOnStart_CheckedChanged);
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgVorgangOptions_UltraFormManager_Dock_Area_Left
            // 
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.Name = "_DlgVorgangOptions_UltraFormManager_Dock_Area_Left";
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 170);
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgVorgangOptions_UltraFormManager_Dock_Area_Right
            // 
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(249, 28);
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.Name = "_DlgVorgangOptions_UltraFormManager_Dock_Area_Right";
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 170);
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgVorgangOptions_UltraFormManager_Dock_Area_Top
            // 
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.Name = "_DlgVorgangOptions_UltraFormManager_Dock_Area_Top";
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(253, 28);
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 198);
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.Name = "_DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom";
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(253, 4);
            this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgVorgangOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(253, 202);
            this.Controls.Add(this.uceVorgaengeOnStart);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraComboEditor1);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgVorgangOptions";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vorgangsoptionen";
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceVorgaengeOnStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceVorgaengeOnStart;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangOptions_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangOptions_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangOptions_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom;
    }
}
