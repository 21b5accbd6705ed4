namespace Dralalio.UACommonDlg {
  partial class DlgExtJobFunctionsSettings {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      this.uaFormManager1 = new common_cs.UAFormManager();
      this.DlgJobFunctionsSettings_Fill_Panel = new System.Windows.Forms.Panel();
      this.gbUD = new System.Windows.Forms.GroupBox();
      this.lblSaveAsUD = new System.Windows.Forms.Label();
      this.cmbSaveAsUD = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.lblXmlExportUD = new System.Windows.Forms.Label();
      this.cmbXmlExportUD = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.lAddFileUD = new System.Windows.Forms.Label();
      this.cmbAddFileUD = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.lDatenextraktionUD = new System.Windows.Forms.Label();
      this.cmbDatenextraktionUD = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.lAnalyseUD = new System.Windows.Forms.Label();
      this.lArchivUD = new System.Windows.Forms.Label();
      this.cmbAnalyseUD = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.lOcrUD = new System.Windows.Forms.Label();
      this.cmbOcrUD = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.cmbArchivUD = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.gbUC = new System.Windows.Forms.GroupBox();
      this.lblXmlExportUC = new System.Windows.Forms.Label();
      this.cmbXmlExportUC = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.lAnalyseUC = new System.Windows.Forms.Label();
      this.lArchivUC = new System.Windows.Forms.Label();
      this.cmbAnalyseUC = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.lOcrUC = new System.Windows.Forms.Label();
      this.cmbOcrUC = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.cmbArchivUC = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.btnCancel = new Infragistics.Win.Misc.UltraButton();
      this.btnOk = new Infragistics.Win.Misc.UltraButton();
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
      this.DlgJobFunctionsSettings_Fill_Panel.SuspendLayout();
      this.gbUD.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cmbSaveAsUD)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbXmlExportUD)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbAddFileUD)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbDatenextraktionUD)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbAnalyseUD)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbOcrUD)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbArchivUD)).BeginInit();
      this.gbUC.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cmbXmlExportUC)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbAnalyseUC)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbOcrUC)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbArchivUC)).BeginInit();
      this.SuspendLayout();
      // 
      // uaFormManager1
      // 
      this.uaFormManager1.Form = this;
      this.uaFormManager1.UseAppStyling = false;
      this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // DlgJobFunctionsSettings_Fill_Panel
      // 
      this.DlgJobFunctionsSettings_Fill_Panel.Controls.Add(this.gbUD);
      this.DlgJobFunctionsSettings_Fill_Panel.Controls.Add(this.gbUC);
      this.DlgJobFunctionsSettings_Fill_Panel.Controls.Add(this.btnCancel);
      this.DlgJobFunctionsSettings_Fill_Panel.Controls.Add(this.btnOk);
      this.DlgJobFunctionsSettings_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      this.DlgJobFunctionsSettings_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DlgJobFunctionsSettings_Fill_Panel.Location = new System.Drawing.Point(8, 32);
      this.DlgJobFunctionsSettings_Fill_Panel.Name = "DlgJobFunctionsSettings_Fill_Panel";
      this.DlgJobFunctionsSettings_Fill_Panel.Size = new System.Drawing.Size(290, 575);
      this.DlgJobFunctionsSettings_Fill_Panel.TabIndex = 0;
      // 
      // gbUD
      // 
      this.gbUD.Controls.Add(this.lblSaveAsUD);
      this.gbUD.Controls.Add(this.cmbSaveAsUD);
      this.gbUD.Controls.Add(this.lblXmlExportUD);
      this.gbUD.Controls.Add(this.cmbXmlExportUD);
      this.gbUD.Controls.Add(this.lAddFileUD);
      this.gbUD.Controls.Add(this.cmbAddFileUD);
      this.gbUD.Controls.Add(this.lDatenextraktionUD);
      this.gbUD.Controls.Add(this.cmbDatenextraktionUD);
      this.gbUD.Controls.Add(this.lAnalyseUD);
      this.gbUD.Controls.Add(this.lArchivUD);
      this.gbUD.Controls.Add(this.cmbAnalyseUD);
      this.gbUD.Controls.Add(this.lOcrUD);
      this.gbUD.Controls.Add(this.cmbOcrUD);
      this.gbUD.Controls.Add(this.cmbArchivUD);
      this.gbUD.Location = new System.Drawing.Point(8, 6);
      this.gbUD.Name = "gbUD";
      this.gbUD.Size = new System.Drawing.Size(280, 323);
      this.gbUD.TabIndex = 7;
      this.gbUD.TabStop = false;
      this.gbUD.Text = "Unides";
      // 
      // lblSaveAsUD
      // 
      this.lblSaveAsUD.AutoSize = true;
      this.lblSaveAsUD.Location = new System.Drawing.Point(9, 275);
      this.lblSaveAsUD.Name = "lblSaveAsUD";
      this.lblSaveAsUD.Size = new System.Drawing.Size(131, 13);
      this.lblSaveAsUD.TabIndex = 13;
      this.lblSaveAsUD.Text = "Als Download bereitstellen";
      // 
      // cmbSaveAsUD
      // 
      this.cmbSaveAsUD.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbSaveAsUD.Location = new System.Drawing.Point(8, 292);
      this.cmbSaveAsUD.Name = "cmbSaveAsUD";
      this.cmbSaveAsUD.Size = new System.Drawing.Size(261, 21);
      this.cmbSaveAsUD.TabIndex = 12;
      // 
      // lblXmlExportUD
      // 
      this.lblXmlExportUD.AutoSize = true;
      this.lblXmlExportUD.Location = new System.Drawing.Point(9, 234);
      this.lblXmlExportUD.Name = "lblXmlExportUD";
      this.lblXmlExportUD.Size = new System.Drawing.Size(62, 13);
      this.lblXmlExportUD.TabIndex = 11;
      this.lblXmlExportUD.Text = "XML-Export";
      // 
      // cmbXmlExportUD
      // 
      this.cmbXmlExportUD.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbXmlExportUD.Location = new System.Drawing.Point(8, 251);
      this.cmbXmlExportUD.Name = "cmbXmlExportUD";
      this.cmbXmlExportUD.Size = new System.Drawing.Size(261, 21);
      this.cmbXmlExportUD.TabIndex = 10;
      // 
      // lAddFileUD
      // 
      this.lAddFileUD.AutoSize = true;
      this.lAddFileUD.Location = new System.Drawing.Point(9, 191);
      this.lAddFileUD.Name = "lAddFileUD";
      this.lAddFileUD.Size = new System.Drawing.Size(86, 13);
      this.lAddFileUD.TabIndex = 9;
      this.lAddFileUD.Text = "Datei hinzuladen";
      // 
      // cmbAddFileUD
      // 
      this.cmbAddFileUD.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbAddFileUD.Location = new System.Drawing.Point(8, 208);
      this.cmbAddFileUD.Name = "cmbAddFileUD";
      this.cmbAddFileUD.Size = new System.Drawing.Size(261, 21);
      this.cmbAddFileUD.TabIndex = 8;
      // 
      // lDatenextraktionUD
      // 
      this.lDatenextraktionUD.AutoSize = true;
      this.lDatenextraktionUD.Location = new System.Drawing.Point(9, 149);
      this.lDatenextraktionUD.Name = "lDatenextraktionUD";
      this.lDatenextraktionUD.Size = new System.Drawing.Size(82, 13);
      this.lDatenextraktionUD.TabIndex = 7;
      this.lDatenextraktionUD.Text = "Datenextraktion";
      // 
      // cmbDatenextraktionUD
      // 
      this.cmbDatenextraktionUD.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbDatenextraktionUD.Location = new System.Drawing.Point(8, 166);
      this.cmbDatenextraktionUD.Name = "cmbDatenextraktionUD";
      this.cmbDatenextraktionUD.Size = new System.Drawing.Size(261, 21);
      this.cmbDatenextraktionUD.TabIndex = 6;
      // 
      // lAnalyseUD
      // 
      this.lAnalyseUD.AutoSize = true;
      this.lAnalyseUD.Location = new System.Drawing.Point(6, 17);
      this.lAnalyseUD.Name = "lAnalyseUD";
      this.lAnalyseUD.Size = new System.Drawing.Size(44, 13);
      this.lAnalyseUD.TabIndex = 5;
      this.lAnalyseUD.Text = "Analyse";
      // 
      // lArchivUD
      // 
      this.lArchivUD.AutoSize = true;
      this.lArchivUD.Location = new System.Drawing.Point(7, 106);
      this.lArchivUD.Name = "lArchivUD";
      this.lArchivUD.Size = new System.Drawing.Size(60, 13);
      this.lArchivUD.TabIndex = 5;
      this.lArchivUD.Text = "Archivieren";
      // 
      // cmbAnalyseUD
      // 
      this.cmbAnalyseUD.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbAnalyseUD.Location = new System.Drawing.Point(8, 34);
      this.cmbAnalyseUD.Name = "cmbAnalyseUD";
      this.cmbAnalyseUD.Size = new System.Drawing.Size(261, 21);
      this.cmbAnalyseUD.TabIndex = 2;
      // 
      // lOcrUD
      // 
      this.lOcrUD.AutoSize = true;
      this.lOcrUD.Location = new System.Drawing.Point(5, 62);
      this.lOcrUD.Name = "lOcrUD";
      this.lOcrUD.Size = new System.Drawing.Size(82, 13);
      this.lOcrUD.TabIndex = 5;
      this.lOcrUD.Text = "Texte erkennen";
      // 
      // cmbOcrUD
      // 
      this.cmbOcrUD.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbOcrUD.Location = new System.Drawing.Point(8, 79);
      this.cmbOcrUD.Name = "cmbOcrUD";
      this.cmbOcrUD.Size = new System.Drawing.Size(261, 21);
      this.cmbOcrUD.TabIndex = 3;
      // 
      // cmbArchivUD
      // 
      this.cmbArchivUD.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbArchivUD.Location = new System.Drawing.Point(8, 123);
      this.cmbArchivUD.Name = "cmbArchivUD";
      this.cmbArchivUD.Size = new System.Drawing.Size(261, 21);
      this.cmbArchivUD.TabIndex = 4;
      // 
      // gbUC
      // 
      this.gbUC.Controls.Add(this.lblXmlExportUC);
      this.gbUC.Controls.Add(this.cmbXmlExportUC);
      this.gbUC.Controls.Add(this.lAnalyseUC);
      this.gbUC.Controls.Add(this.lArchivUC);
      this.gbUC.Controls.Add(this.cmbAnalyseUC);
      this.gbUC.Controls.Add(this.lOcrUC);
      this.gbUC.Controls.Add(this.cmbOcrUC);
      this.gbUC.Controls.Add(this.cmbArchivUC);
      this.gbUC.Location = new System.Drawing.Point(8, 335);
      this.gbUC.Name = "gbUC";
      this.gbUC.Size = new System.Drawing.Size(280, 201);
      this.gbUC.TabIndex = 6;
      this.gbUC.TabStop = false;
      this.gbUC.Text = "Unicapture";
      // 
      // lblXmlExportUC
      // 
      this.lblXmlExportUC.AutoSize = true;
      this.lblXmlExportUC.Location = new System.Drawing.Point(9, 152);
      this.lblXmlExportUC.Name = "lblXmlExportUC";
      this.lblXmlExportUC.Size = new System.Drawing.Size(62, 13);
      this.lblXmlExportUC.TabIndex = 13;
      this.lblXmlExportUC.Text = "XML-Export";
      // 
      // cmbXmlExportUC
      // 
      this.cmbXmlExportUC.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbXmlExportUC.Location = new System.Drawing.Point(8, 169);
      this.cmbXmlExportUC.Name = "cmbXmlExportUC";
      this.cmbXmlExportUC.Size = new System.Drawing.Size(261, 21);
      this.cmbXmlExportUC.TabIndex = 12;
      // 
      // lAnalyseUC
      // 
      this.lAnalyseUC.AutoSize = true;
      this.lAnalyseUC.Location = new System.Drawing.Point(9, 17);
      this.lAnalyseUC.Name = "lAnalyseUC";
      this.lAnalyseUC.Size = new System.Drawing.Size(44, 13);
      this.lAnalyseUC.TabIndex = 5;
      this.lAnalyseUC.Text = "Analyse";
      // 
      // lArchivUC
      // 
      this.lArchivUC.AutoSize = true;
      this.lArchivUC.Location = new System.Drawing.Point(9, 107);
      this.lArchivUC.Name = "lArchivUC";
      this.lArchivUC.Size = new System.Drawing.Size(60, 13);
      this.lArchivUC.TabIndex = 5;
      this.lArchivUC.Text = "Archivieren";
      // 
      // cmbAnalyseUC
      // 
      this.cmbAnalyseUC.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbAnalyseUC.Location = new System.Drawing.Point(8, 34);
      this.cmbAnalyseUC.Name = "cmbAnalyseUC";
      this.cmbAnalyseUC.Size = new System.Drawing.Size(261, 21);
      this.cmbAnalyseUC.TabIndex = 2;
      // 
      // lOcrUC
      // 
      this.lOcrUC.AutoSize = true;
      this.lOcrUC.Location = new System.Drawing.Point(7, 65);
      this.lOcrUC.Name = "lOcrUC";
      this.lOcrUC.Size = new System.Drawing.Size(82, 13);
      this.lOcrUC.TabIndex = 5;
      this.lOcrUC.Text = "Texte erkennen";
      this.lOcrUC.Click += new System.EventHandler(this.LOcrUC_Click);
      // 
      // cmbOcrUC
      // 
      this.cmbOcrUC.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbOcrUC.Location = new System.Drawing.Point(8, 82);
      this.cmbOcrUC.Name = "cmbOcrUC";
      this.cmbOcrUC.Size = new System.Drawing.Size(261, 21);
      this.cmbOcrUC.TabIndex = 3;
      // 
      // cmbArchivUC
      // 
      this.cmbArchivUC.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.cmbArchivUC.Location = new System.Drawing.Point(8, 124);
      this.cmbArchivUC.Name = "cmbArchivUC";
      this.cmbArchivUC.Size = new System.Drawing.Size(261, 21);
      this.cmbArchivUC.TabIndex = 4;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(147, 544);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(88, 23);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "Abbrechen";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(53, 544);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(88, 23);
      this.btnOk.TabIndex = 0;
      this.btnOk.Text = "Übernehmen";
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // _DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left
      // 
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.Name = "_DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left";
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 575);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
      // 
      // _DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right
      // 
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(298, 32);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.Name = "_DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right";
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 575);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
      // 
      // _DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top
      // 
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.Name = "_DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top";
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(306, 32);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
      // 
      // _DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom
      // 
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 607);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.Name = "_DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom";
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(306, 8);
      this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
      // 
      // DlgExtJobFunctionsSettings
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(306, 615);
      this.Controls.Add(this.DlgJobFunctionsSettings_Fill_Panel);
      this.Controls.Add(this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left);
      this.Controls.Add(this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right);
      this.Controls.Add(this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top);
      this.Controls.Add(this._DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgExtJobFunctionsSettings";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "System-Job Einstellungen";
      this.Load += new System.EventHandler(this.DlgExtJobFunctionsSettings_Load);
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
      this.DlgJobFunctionsSettings_Fill_Panel.ResumeLayout(false);
      this.gbUD.ResumeLayout(false);
      this.gbUD.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cmbSaveAsUD)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbXmlExportUD)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbAddFileUD)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbDatenextraktionUD)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbAnalyseUD)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbOcrUD)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbArchivUD)).EndInit();
      this.gbUC.ResumeLayout(false);
      this.gbUC.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cmbXmlExportUC)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbAnalyseUC)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbOcrUC)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbArchivUC)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private common_cs.UAFormManager uaFormManager1;
    private System.Windows.Forms.Panel DlgJobFunctionsSettings_Fill_Panel;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgJobFunctionsSettings_UltraFormManager_Dock_Area_Bottom;
    private System.Windows.Forms.Label lArchivUC;
    private System.Windows.Forms.Label lOcrUC;
    private System.Windows.Forms.Label lAnalyseUC;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbArchivUC;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbOcrUC;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbAnalyseUC;
    private Infragistics.Win.Misc.UltraButton btnCancel;
    private Infragistics.Win.Misc.UltraButton btnOk;
    private System.Windows.Forms.GroupBox gbUC;
    private System.Windows.Forms.GroupBox gbUD;
    private System.Windows.Forms.Label lAnalyseUD;
    private System.Windows.Forms.Label lArchivUD;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbAnalyseUD;
    private System.Windows.Forms.Label lOcrUD;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbOcrUD;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbArchivUD;
    private System.Windows.Forms.Label lDatenextraktionUD;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbDatenextraktionUD;
    private System.Windows.Forms.Label lAddFileUD;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbAddFileUD;
    private System.Windows.Forms.Label lblXmlExportUD;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbXmlExportUD;
    private System.Windows.Forms.Label lblXmlExportUC;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbXmlExportUC;
    private System.Windows.Forms.Label lblSaveAsUD;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbSaveAsUD;
  }
}
