using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    partial class DlgWiedervorlageAdd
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
            this.DlgWiedervorlageAdd_Fill_Panel = new System.Windows.Forms.Panel();
            this.edAnz = new System.Windows.Forms.NumericUpDown();
            this.cmbPeriode = new System.Windows.Forms.ComboBox();
            this.uceMin = new System.Windows.Forms.ComboBox();
            this.uceUhr = new System.Windows.Forms.ComboBox();
            this.uccAm = new System.Windows.Forms.DateTimePicker();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ubtnOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgWiedervorlageAdd_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edAnz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgWiedervorlageAdd_Fill_Panel
            // 
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.edAnz);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.cmbPeriode);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.uceMin);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.uceUhr);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.uccAm);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.ultraLabel8);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.ultraButton2);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.ubtnOK);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.ultraLabel3);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.ultraLabel4);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.ultraLabel5);
            this.DlgWiedervorlageAdd_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.DlgWiedervorlageAdd_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgWiedervorlageAdd_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgWiedervorlageAdd_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgWiedervorlageAdd_Fill_Panel.Name = "DlgWiedervorlageAdd_Fill_Panel";
            this.DlgWiedervorlageAdd_Fill_Panel.Size = new System.Drawing.Size(407, 119);
            this.DlgWiedervorlageAdd_Fill_Panel.TabIndex = 0;
            this.DlgWiedervorlageAdd_Fill_Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.DlgWiedervorlageAdd_Fill_Panel_Paint);
            // 
            // edAnz
            // 
            this.edAnz.Location = new System.Drawing.Point(74, 45);
            this.edAnz.Name = "edAnz";
            this.edAnz.Size = new System.Drawing.Size(43, 20);
            this.edAnz.TabIndex = 68;
            // 
            // cmbPeriode
            // 
            this.cmbPeriode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPeriode.FormattingEnabled = true;
            this.cmbPeriode.Location = new System.Drawing.Point(140, 45);
            this.cmbPeriode.Name = "cmbPeriode";
            this.cmbPeriode.Size = new System.Drawing.Size(81, 21);
            this.cmbPeriode.TabIndex = 67;
            // 
            // uceMin
            // 
            this.uceMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uceMin.FormattingEnabled = true;
            this.uceMin.Location = new System.Drawing.Point(347, 14);
            this.uceMin.Name = "uceMin";
            this.uceMin.Size = new System.Drawing.Size(41, 21);
            this.uceMin.TabIndex = 66;
            // 
            // uceUhr
            // 
            this.uceUhr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uceUhr.FormattingEnabled = true;
            this.uceUhr.Location = new System.Drawing.Point(289, 14);
            this.uceUhr.Name = "uceUhr";
            this.uceUhr.Size = new System.Drawing.Size(41, 21);
            this.uceUhr.TabIndex = 65;
            // 
            // uccAm
            // 
            this.uccAm.CausesValidation = false;
            this.uccAm.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.uccAm.Location = new System.Drawing.Point(154, 14);
            this.uccAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.uccAm.Name = "uccAm";
            this.uccAm.Size = new System.Drawing.Size(94, 20);
            this.uccAm.TabIndex = 64;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(331, 16);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(12, 17);
            this.ultraLabel1.TabIndex = 63;
            this.ultraLabel1.Text = " :";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(255, 16);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(28, 17);
            this.ultraLabel8.TabIndex = 61;
            this.ultraLabel8.Text = "um :";
            // 
            // ultraButton2
            // 
            this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton2.Location = new System.Drawing.Point(227, 87);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(75, 23);
            this.ultraButton2.TabIndex = 6;
            this.ultraButton2.Text = "Abbrechen";
            // 
            // ubtnOK
            // 
            this.ubtnOK.Location = new System.Drawing.Point(123, 87);
            this.ubtnOK.Name = "ubtnOK";
            this.ubtnOK.Size = new System.Drawing.Size(75, 23);
            this.ubtnOK.TabIndex = 5;
            this.ubtnOK.Text = "OK";
            this.ubtnOK.Click += new System.EventHandler(this.ubtnOk_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(227, 49);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(59, 14);
            this.ultraLabel3.TabIndex = 7;
            this.ultraLabel3.Text = "wiederholt.";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(21, 49);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel4.TabIndex = 7;
            this.ultraLabel4.Text = "und wird ";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(123, 49);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(10, 14);
            this.ultraLabel5.TabIndex = 7;
            this.ultraLabel5.Text = "x";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(18, 16);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel2.TabIndex = 7;
            this.ultraLabel2.Text = "Wiedervorlage startet am:";
            // 
            // _DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left
            // 
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.Name = "_DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left";
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 119);
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right
            // 
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(415, 32);
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.Name = "_DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right";
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 119);
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top
            // 
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.Name = "_DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top";
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(423, 32);
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 151);
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.Name = "_DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom";
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(423, 8);
            this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgWiedervorlageAdd
            // 
            this.AcceptButton = this.ubtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.ultraButton2;
            this.ClientSize = new System.Drawing.Size(423, 159);
            this.Controls.Add(this.DlgWiedervorlageAdd_Fill_Panel);
            this.Controls.Add(this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgWiedervorlageAdd";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wiedervorlage hinzufügen";
            this.DlgWiedervorlageAdd_Fill_Panel.ResumeLayout(false);
            this.DlgWiedervorlageAdd_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edAnz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
