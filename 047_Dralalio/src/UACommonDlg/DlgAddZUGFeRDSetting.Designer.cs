namespace Dralalio.UACommonDlg
{
    partial class DlgAddZUGFeRDSetting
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

        private void InitializeComponent()
        {
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgAddZUGFeRDSetting_Fill_Panel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.cbMWST = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblKost2_Desc = new System.Windows.Forms.Label();
            this.lblKost1_Desc = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnSelectKost2 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtKost2 = new System.Windows.Forms.TextBox();
            this.btnSelectKost1 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtKost1 = new System.Windows.Forms.TextBox();
            this.txtSL_BU = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblGKontoDescription = new System.Windows.Forms.Label();
            this.btnSelectGKonto = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtGKonto = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbSTEUERKATEGORIE = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.cbSTEUERART = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgAddZUGFeRDSetting_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMWST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSTEUERKATEGORIE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSTEUERART)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top
            // 
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.Name = "_DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top";
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(245, 32);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 430);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.Name = "_DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom";
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(245, 8);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // _DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left
            // 
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.Name = "_DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left";
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 398);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right
            // 
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(237, 32);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.Name = "_DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right";
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 398);
            this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // DlgAddZUGFeRDSetting_Fill_Panel
            // 
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.label7);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.cbMWST);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.lblKost2_Desc);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.lblKost1_Desc);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.btnSelectKost2);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.label6);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.txtKost2);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.btnSelectKost1);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.label5);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.txtKost1);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.txtSL_BU);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.label4);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.lblGKontoDescription);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.btnSelectGKonto);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.label3);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.txtGKonto);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.label2);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.cbSTEUERKATEGORIE);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.label1);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Controls.Add(this.cbSTEUERART);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgAddZUGFeRDSetting_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgAddZUGFeRDSetting_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgAddZUGFeRDSetting_Fill_Panel.Name = "DlgAddZUGFeRDSetting_Fill_Panel";
            this.DlgAddZUGFeRDSetting_Fill_Panel.Size = new System.Drawing.Size(229, 398);
            this.DlgAddZUGFeRDSetting_Fill_Panel.TabIndex = 8;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 96);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Mw.Steuer";
            // 
            // cbMWST
            // 
            this.cbMWST.Location = new System.Drawing.Point(18, 113);
            this.cbMWST.Name = "cbMWST";
            this.cbMWST.Size = new System.Drawing.Size(196, 21);
            this.cbMWST.TabIndex = 20;
            // 
            // lblKost2_Desc
            // 
            this.lblKost2_Desc.Location = new System.Drawing.Point(120, 312);
            this.lblKost2_Desc.Name = "lblKost2_Desc";
            this.lblKost2_Desc.Size = new System.Drawing.Size(89, 23);
            this.lblKost2_Desc.TabIndex = 19;
            this.lblKost2_Desc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblKost1_Desc
            // 
            this.lblKost1_Desc.Location = new System.Drawing.Point(21, 312);
            this.lblKost1_Desc.Name = "lblKost1_Desc";
            this.lblKost1_Desc.Size = new System.Drawing.Size(89, 23);
            this.lblKost1_Desc.TabIndex = 18;
            this.lblKost1_Desc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(142, 353);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(21, 353);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "Speichern";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnSelectKost2
            // 
            this.btnSelectKost2.Location = new System.Drawing.Point(190, 288);
            this.btnSelectKost2.Name = "btnSelectKost2";
            this.btnSelectKost2.Size = new System.Drawing.Size(24, 21);
            this.btnSelectKost2.TabIndex = 15;
            this.btnSelectKost2.Text = "...";
            this.btnSelectKost2.UseVisualStyleBackColor = true;
            this.btnSelectKost2.Click += new System.EventHandler(this.btnSelectKost2_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(120, 271);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Kost 2";
            // 
            // txtKost2
            // 
            this.txtKost2.Location = new System.Drawing.Point(120, 288);
            this.txtKost2.Name = "txtKost2";
            this.txtKost2.Size = new System.Drawing.Size(69, 20);
            this.txtKost2.TabIndex = 13;
            this.txtKost2.Leave += new System.EventHandler(this.txtKost2_Leave);
            // 
            // btnSelectKost1
            // 
            this.btnSelectKost1.Location = new System.Drawing.Point(86, 288);
            this.btnSelectKost1.Name = "btnSelectKost1";
            this.btnSelectKost1.Size = new System.Drawing.Size(24, 21);
            this.btnSelectKost1.TabIndex = 12;
            this.btnSelectKost1.Text = "...";
            this.btnSelectKost1.UseVisualStyleBackColor = true;
            this.btnSelectKost1.Click += new System.EventHandler(this.btnSelectKost1_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 271);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Kost 1";
            // 
            // txtKost1
            // 
            this.txtKost1.Location = new System.Drawing.Point(18, 288);
            this.txtKost1.Name = "txtKost1";
            this.txtKost1.Size = new System.Drawing.Size(67, 20);
            this.txtKost1.TabIndex = 10;
            this.txtKost1.Leave += new System.EventHandler(this.txtKost1_Leave);
            // 
            // txtSL_BU
            // 
            this.txtSL_BU.Location = new System.Drawing.Point(18, 241);
            this.txtSL_BU.Name = "txtSL_BU";
            this.txtSL_BU.Size = new System.Drawing.Size(44, 20);
            this.txtSL_BU.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 224);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "SL/BU ";
            // 
            // lblGKontoDescription
            // 
            this.lblGKontoDescription.Location = new System.Drawing.Point(21, 179);
            this.lblGKontoDescription.Name = "lblGKontoDescription";
            this.lblGKontoDescription.Size = new System.Drawing.Size(168, 23);
            this.lblGKontoDescription.TabIndex = 7;
            this.lblGKontoDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSelectGKonto
            // 
            this.btnSelectGKonto.Location = new System.Drawing.Point(190, 155);
            this.btnSelectGKonto.Name = "btnSelectGKonto";
            this.btnSelectGKonto.Size = new System.Drawing.Size(24, 21);
            this.btnSelectGKonto.TabIndex = 6;
            this.btnSelectGKonto.Text = "...";
            this.btnSelectGKonto.UseVisualStyleBackColor = true;
            this.btnSelectGKonto.Click += new System.EventHandler(this.btnSelectGKonto_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Gegenkonto ";
            // 
            // txtGKonto
            // 
            this.txtGKonto.Location = new System.Drawing.Point(18, 156);
            this.txtGKonto.Name = "txtGKonto";
            this.txtGKonto.Size = new System.Drawing.Size(171, 20);
            this.txtGKonto.TabIndex = 4;
            this.txtGKonto.Leave += new System.EventHandler(this.txtGKonto_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Steuerkategorie ";
            // 
            // cbSTEUERKATEGORIE
            // 
            this.cbSTEUERKATEGORIE.Location = new System.Drawing.Point(18, 70);
            this.cbSTEUERKATEGORIE.Name = "cbSTEUERKATEGORIE";
            this.cbSTEUERKATEGORIE.ShowOverflowIndicator = true;
            this.cbSTEUERKATEGORIE.Size = new System.Drawing.Size(196, 21);
            this.cbSTEUERKATEGORIE.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Steuerart ";
            // 
            // cbSTEUERART
            // 
            this.cbSTEUERART.Location = new System.Drawing.Point(18, 27);
            this.cbSTEUERART.Name = "cbSTEUERART";
            this.cbSTEUERART.ShowOverflowIndicator = true;
            this.cbSTEUERART.Size = new System.Drawing.Size(196, 21);
            this.cbSTEUERART.TabIndex = 0;
            // 
            // DlgAddZUGFeRDSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(245, 438);
            this.Controls.Add(this.DlgAddZUGFeRDSetting_Fill_Panel);
            this.Controls.Add(this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddZUGFeRDSetting";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Eintrag hinzufügen";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgAddZUGFeRDSetting_Fill_Panel.ResumeLayout(false);
            this.DlgAddZUGFeRDSetting_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMWST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSTEUERKATEGORIE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSTEUERART)).EndInit();
            this.ResumeLayout(false);

        }

        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgAddZUGFeRDSetting_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgZUGFeRDSettings_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbSTEUERART;
        private System.Windows.Forms.Label lblGKontoDescription;
        private System.Windows.Forms.Button btnSelectGKonto;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtGKonto;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbSTEUERKATEGORIE;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSelectKost2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtKost2;
        private System.Windows.Forms.Button btnSelectKost1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtKost1;
        private System.Windows.Forms.TextBox txtSL_BU;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblKost2_Desc;
        private System.Windows.Forms.Label lblKost1_Desc;
        private System.Windows.Forms.Label label7;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbMWST;
    }
}
