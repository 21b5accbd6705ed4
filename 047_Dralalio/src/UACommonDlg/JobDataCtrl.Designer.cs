namespace Dralalio.UACommonDlg
{
    partial class JobDataCtrl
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.JobStartDlg_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraGroupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButKanzlei = new System.Windows.Forms.RadioButton();
            this.radioButMandant = new System.Windows.Forms.RadioButton();
            this.cmbBetriebNr = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblBetrieb = new Infragistics.Win.Misc.UltraLabel();
            this.ctrlSelectionMandant1 = new Dralalio.Controls.CtrlSelectionMandant();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboJob = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.radioButRechnungswesen = new System.Windows.Forms.RadioButton();
            this.radioButAllgemein = new System.Windows.Forms.RadioButton();
            this.ultraGroupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButAblegenGruppe = new System.Windows.Forms.RadioButton();
            this.radioButAblegenBenutzer = new System.Windows.Forms.RadioButton();
            this.radioButAblegenSelber = new System.Windows.Forms.RadioButton();
            this.ctrlSelectionGroup1 = new Dralalio.Controls.CtrlSelectionGroup();
            this.ctrlSelectionEmpfaengerKuerzel = new Dralalio.Controls.CtrlSelectionUser();
            this.ultraGroupBox1 = new System.Windows.Forms.GroupBox();
            this.ctrlSelectionAbsenderKuerzel = new Dralalio.Controls.CtrlSelectionUser();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this._JobStartDlg_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._JobStartDlg_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._JobStartDlg_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.JobStartDlg_Fill_Panel.SuspendLayout();
            this.ultraGroupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBetriebNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboJob)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // JobStartDlg_Fill_Panel
            // 
            this.JobStartDlg_Fill_Panel.Controls.Add(this.ultraGroupBox3);
            this.JobStartDlg_Fill_Panel.Controls.Add(this.ultraGroupBox2);
            this.JobStartDlg_Fill_Panel.Controls.Add(this.ultraGroupBox1);
            this.JobStartDlg_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.JobStartDlg_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.JobStartDlg_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.JobStartDlg_Fill_Panel.Name = "JobStartDlg_Fill_Panel";
            this.JobStartDlg_Fill_Panel.Size = new System.Drawing.Size(334, 431);
            this.JobStartDlg_Fill_Panel.TabIndex = 5;
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Controls.Add(this.panel1);
            this.ultraGroupBox3.Controls.Add(this.cmbBetriebNr);
            this.ultraGroupBox3.Controls.Add(this.lblBetrieb);
            this.ultraGroupBox3.Controls.Add(this.ctrlSelectionMandant1);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox3.Controls.Add(this.ultraComboJob);
            this.ultraGroupBox3.Controls.Add(this.radioButRechnungswesen);
            this.ultraGroupBox3.Controls.Add(this.radioButAllgemein);
            this.ultraGroupBox3.Location = new System.Drawing.Point(3, 252);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(327, 165);
            this.ultraGroupBox3.TabIndex = 6;
            this.ultraGroupBox3.TabStop = false;
            this.ultraGroupBox3.Text = "Jobspezifikation";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButKanzlei);
            this.panel1.Controls.Add(this.radioButMandant);
            this.panel1.Location = new System.Drawing.Point(23, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(148, 25);
            this.panel1.TabIndex = 7;
            // 
            // radioButKanzlei
            // 
            this.radioButKanzlei.AutoSize = true;
            this.radioButKanzlei.Location = new System.Drawing.Point(76, 3);
            this.radioButKanzlei.Name = "radioButKanzlei";
            this.radioButKanzlei.Size = new System.Drawing.Size(59, 17);
            this.radioButKanzlei.TabIndex = 1;
            this.radioButKanzlei.Text = "Kanzlei";
            this.radioButKanzlei.UseVisualStyleBackColor = true;
            this.radioButKanzlei.Visible = false;
            this.radioButKanzlei.CheckedChanged += new System.EventHandler(this.radioButMandantKanzlei_CheckedChanged);
            // 
            // radioButMandant
            // 
            this.radioButMandant.AutoSize = true;
            this.radioButMandant.Checked = true;
            this.radioButMandant.Location = new System.Drawing.Point(3, 3);
            this.radioButMandant.Name = "radioButMandant";
            this.radioButMandant.Size = new System.Drawing.Size(67, 17);
            this.radioButMandant.TabIndex = 0;
            this.radioButMandant.TabStop = true;
            this.radioButMandant.Text = "Mandant";
            this.radioButMandant.UseVisualStyleBackColor = true;
            this.radioButMandant.CheckedChanged += new System.EventHandler(this.radioButMandantKanzlei_CheckedChanged);
            // 
            // cmbBetriebNr
            // 
            this.cmbBetriebNr.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbBetriebNr.Location = new System.Drawing.Point(261, 93);
            this.cmbBetriebNr.Name = "cmbBetriebNr";
            this.cmbBetriebNr.Size = new System.Drawing.Size(59, 21);
            this.cmbBetriebNr.TabIndex = 6;
            // 
            // lblBetrieb
            // 
            appearance1.TextVAlignAsString = "Middle";
            this.lblBetrieb.Appearance = appearance1;
            this.lblBetrieb.Location = new System.Drawing.Point(261, 77);
            this.lblBetrieb.Name = "lblBetrieb";
            this.lblBetrieb.Size = new System.Drawing.Size(59, 15);
            this.lblBetrieb.TabIndex = 5;
            this.lblBetrieb.Text = "Betrieb-Nr.";
            // 
            // ctrlSelectionMandant1
            // 
            this.ctrlSelectionMandant1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlSelectionMandant1.BackColor = System.Drawing.Color.Transparent;
            this.ctrlSelectionMandant1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSelectionMandant1.Location = new System.Drawing.Point(23, 92);
            this.ctrlSelectionMandant1.Name = "ctrlSelectionMandant1";
            this.ctrlSelectionMandant1.Size = new System.Drawing.Size(232, 22);
            this.ctrlSelectionMandant1.TabIndex = 4;
            this.ctrlSelectionMandant1.MandantSelected += new System.EventHandler<Dralalio.Controls.MandantSelectedEventArgs>(this.ctrlSelectionMandant1_MandantSelected);
            // 
            // ultraLabel3
            // 
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabel3.Appearance = appearance2;
            this.ultraLabel3.Location = new System.Drawing.Point(6, 120);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(29, 14);
            this.ultraLabel3.TabIndex = 1;
            this.ultraLabel3.Text = "Job";
            // 
            // ultraComboJob
            // 
            this.ultraComboJob.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.ultraComboJob.Location = new System.Drawing.Point(6, 134);
            this.ultraComboJob.Name = "ultraComboJob";
            this.ultraComboJob.Size = new System.Drawing.Size(314, 21);
            this.ultraComboJob.TabIndex = 3;
            // 
            // radioButRechnungswesen
            // 
            this.radioButRechnungswesen.AutoSize = true;
            this.radioButRechnungswesen.Location = new System.Drawing.Point(6, 43);
            this.radioButRechnungswesen.Name = "radioButRechnungswesen";
            this.radioButRechnungswesen.Size = new System.Drawing.Size(111, 17);
            this.radioButRechnungswesen.TabIndex = 0;
            this.radioButRechnungswesen.TabStop = true;
            this.radioButRechnungswesen.Text = "Rechnungswesen";
            this.radioButRechnungswesen.UseVisualStyleBackColor = true;
            this.radioButRechnungswesen.CheckedChanged += new System.EventHandler(this.radioButRechnungswesen_CheckedChanged);
            // 
            // radioButAllgemein
            // 
            this.radioButAllgemein.AutoSize = true;
            this.radioButAllgemein.Location = new System.Drawing.Point(6, 20);
            this.radioButAllgemein.Name = "radioButAllgemein";
            this.radioButAllgemein.Size = new System.Drawing.Size(70, 17);
            this.radioButAllgemein.TabIndex = 0;
            this.radioButAllgemein.TabStop = true;
            this.radioButAllgemein.Text = "Allgemein";
            this.radioButAllgemein.UseVisualStyleBackColor = true;
            this.radioButAllgemein.CheckedChanged += new System.EventHandler(this.radioButAllgemein_CheckedChanged);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.radioButAblegenGruppe);
            this.ultraGroupBox2.Controls.Add(this.radioButAblegenBenutzer);
            this.ultraGroupBox2.Controls.Add(this.radioButAblegenSelber);
            this.ultraGroupBox2.Controls.Add(this.ctrlSelectionGroup1);
            this.ultraGroupBox2.Controls.Add(this.ctrlSelectionEmpfaengerKuerzel);
            this.ultraGroupBox2.Location = new System.Drawing.Point(3, 80);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(327, 169);
            this.ultraGroupBox2.TabIndex = 6;
            this.ultraGroupBox2.TabStop = false;
            this.ultraGroupBox2.Text = "Ablegen bei";
            // 
            // radioButAblegenGruppe
            // 
            this.radioButAblegenGruppe.AutoSize = true;
            this.radioButAblegenGruppe.Location = new System.Drawing.Point(6, 99);
            this.radioButAblegenGruppe.Name = "radioButAblegenGruppe";
            this.radioButAblegenGruppe.Size = new System.Drawing.Size(60, 17);
            this.radioButAblegenGruppe.TabIndex = 5;
            this.radioButAblegenGruppe.TabStop = true;
            this.radioButAblegenGruppe.Text = "Gruppe";
            this.radioButAblegenGruppe.UseVisualStyleBackColor = true;
            this.radioButAblegenGruppe.CheckedChanged += new System.EventHandler(this.radioButGruppe_CheckedChanged);
            // 
            // radioButAblegenBenutzer
            // 
            this.radioButAblegenBenutzer.AutoSize = true;
            this.radioButAblegenBenutzer.Location = new System.Drawing.Point(6, 42);
            this.radioButAblegenBenutzer.Name = "radioButAblegenBenutzer";
            this.radioButAblegenBenutzer.Size = new System.Drawing.Size(67, 17);
            this.radioButAblegenBenutzer.TabIndex = 5;
            this.radioButAblegenBenutzer.TabStop = true;
            this.radioButAblegenBenutzer.Text = "Benutzer";
            this.radioButAblegenBenutzer.UseVisualStyleBackColor = true;
            this.radioButAblegenBenutzer.CheckedChanged += new System.EventHandler(this.radioButAblegenBenutzer_CheckedChanged);
            // 
            // radioButAblegenSelber
            // 
            this.radioButAblegenSelber.AutoSize = true;
            this.radioButAblegenSelber.Location = new System.Drawing.Point(6, 19);
            this.radioButAblegenSelber.Name = "radioButAblegenSelber";
            this.radioButAblegenSelber.Size = new System.Drawing.Size(70, 17);
            this.radioButAblegenSelber.TabIndex = 5;
            this.radioButAblegenSelber.TabStop = true;
            this.radioButAblegenSelber.Text = "Absender";
            this.radioButAblegenSelber.UseVisualStyleBackColor = true;
            this.radioButAblegenSelber.CheckedChanged += new System.EventHandler(this.radioButAblegenSelber_CheckedChanged);
            // 
            // ctrlSelectionGroup1
            // 
            this.ctrlSelectionGroup1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlSelectionGroup1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSelectionGroup1.Location = new System.Drawing.Point(6, 123);
            this.ctrlSelectionGroup1.Name = "ctrlSelectionGroup1";
            this.ctrlSelectionGroup1.ShowAutoGroups = true;
            this.ctrlSelectionGroup1.Size = new System.Drawing.Size(314, 24);
            this.ctrlSelectionGroup1.TabIndex = 4;
            // 
            // ctrlSelectionEmpfaengerKuerzel
            // 
            this.ctrlSelectionEmpfaengerKuerzel.Location = new System.Drawing.Point(6, 60);
            this.ctrlSelectionEmpfaengerKuerzel.Name = "ctrlSelectionEmpfaengerKuerzel";
            this.ctrlSelectionEmpfaengerKuerzel.Size = new System.Drawing.Size(314, 38);
            this.ctrlSelectionEmpfaengerKuerzel.TabIndex = 2;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.ctrlSelectionAbsenderKuerzel);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(327, 73);
            this.ultraGroupBox1.TabIndex = 6;
            this.ultraGroupBox1.TabStop = false;
            this.ultraGroupBox1.Text = "Absenden als";
            // 
            // ctrlSelectionAbsenderKuerzel
            // 
            this.ctrlSelectionAbsenderKuerzel.Location = new System.Drawing.Point(6, 35);
            this.ctrlSelectionAbsenderKuerzel.Name = "ctrlSelectionAbsenderKuerzel";
            this.ctrlSelectionAbsenderKuerzel.Size = new System.Drawing.Size(314, 35);
            this.ctrlSelectionAbsenderKuerzel.TabIndex = 2;
            // 
            // ultraLabel1
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance3;
            this.ultraLabel1.Location = new System.Drawing.Point(6, 19);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(148, 14);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Benutzer";
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // _JobStartDlg_UltraFormManager_Dock_Area_Top
            // 
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.Name = "_JobStartDlg_UltraFormManager_Dock_Area_Top";
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(334, 0);
            this._JobStartDlg_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _JobStartDlg_UltraFormManager_Dock_Area_Bottom
            // 
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 431);
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.Name = "_JobStartDlg_UltraFormManager_Dock_Area_Bottom";
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(334, 0);
            this._JobStartDlg_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // _JobStartDlg_UltraFormManager_Dock_Area_Left
            // 
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.Name = "_JobStartDlg_UltraFormManager_Dock_Area_Left";
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(0, 431);
            this._JobStartDlg_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _JobStartDlg_UltraFormManager_Dock_Area_Right
            // 
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(334, 0);
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.Name = "_JobStartDlg_UltraFormManager_Dock_Area_Right";
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(0, 431);
            this._JobStartDlg_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // JobDataCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.JobStartDlg_Fill_Panel);
            this.Controls.Add(this._JobStartDlg_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._JobStartDlg_UltraFormManager_Dock_Area_Bottom);
            this.Controls.Add(this._JobStartDlg_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._JobStartDlg_UltraFormManager_Dock_Area_Right);
            this.Name = "JobDataCtrl";
            this.Size = new System.Drawing.Size(334, 431);
            this.Load += new System.EventHandler(this.JobDataCtrl_Load);
            this.JobStartDlg_Fill_Panel.ResumeLayout(false);
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBetriebNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboJob)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel JobStartDlg_Fill_Panel;
        private System.Windows.Forms.GroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboJob;
        private System.Windows.Forms.RadioButton radioButRechnungswesen;
        private System.Windows.Forms.RadioButton radioButAllgemein;
        private System.Windows.Forms.GroupBox ultraGroupBox2;
        private System.Windows.Forms.GroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _JobStartDlg_UltraFormManager_Dock_Area_Top;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _JobStartDlg_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _JobStartDlg_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _JobStartDlg_UltraFormManager_Dock_Area_Right;
        private Dralalio.Controls.CtrlSelectionMandant ctrlSelectionMandant1;
        private Dralalio.Controls.CtrlSelectionGroup ctrlSelectionGroup1;
        private Dralalio.Controls.CtrlSelectionUser ctrlSelectionEmpfaengerKuerzel;
        private Dralalio.Controls.CtrlSelectionUser ctrlSelectionAbsenderKuerzel;
        private System.Windows.Forms.RadioButton radioButAblegenGruppe;
        private System.Windows.Forms.RadioButton radioButAblegenBenutzer;
        private System.Windows.Forms.RadioButton radioButAblegenSelber;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbBetriebNr;
        private Infragistics.Win.Misc.UltraLabel lblBetrieb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButKanzlei;
        private System.Windows.Forms.RadioButton radioButMandant;
    }
}
