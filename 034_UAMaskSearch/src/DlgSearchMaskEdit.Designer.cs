namespace UAMaskSearch
{
    /// <summary>
    /// Dialogblatt für die Suchmaske
    /// </summary>
    partial class DlgSearchMaskEdit
    {
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSearchMaskEdit));
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnEditValue = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.feldnameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LabelDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.posDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.istDatumDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.istComboBoxDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.lbSysFelder = new System.Windows.Forms.ListBox();
            this.btnPosUp = new System.Windows.Forms.Button();
            this.lFilter = new Infragistics.Win.Misc.UltraLabel();
            this.lFelder = new Infragistics.Win.Misc.UltraLabel();
            this.btnPosDown = new System.Windows.Forms.Button();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.btn2Mask = new System.Windows.Forms.Button();
            this.btn2List = new System.Windows.Forms.Button();
            this.btnAll2List = new System.Windows.Forms.Button();
            this.btnAll2Mask = new System.Windows.Forms.Button();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cbAllColumnsWithData = new System.Windows.Forms.CheckBox();
            this.lbMaske = new System.Windows.Forms.ListBox();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgSearchMaskEdit_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.edMaskName = new System.Windows.Forms.TextBox();
            this.lMaskenname = new Infragistics.Win.Misc.UltraLabel();
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgSearchMaskEdit_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.btnEditValue);
            this.ultraTabPageControl1.Controls.Add(this.dataGridView1);
            this.ultraTabPageControl1.Controls.Add(this.lbSysFelder);
            this.ultraTabPageControl1.Controls.Add(this.btnPosUp);
            this.ultraTabPageControl1.Controls.Add(this.lFilter);
            this.ultraTabPageControl1.Controls.Add(this.lFelder);
            this.ultraTabPageControl1.Controls.Add(this.btnPosDown);
            this.ultraTabPageControl1.Controls.Add(this.tbFilter);
            this.ultraTabPageControl1.Controls.Add(this.btn2Mask);
            this.ultraTabPageControl1.Controls.Add(this.btn2List);
            this.ultraTabPageControl1.Controls.Add(this.btnAll2List);
            this.ultraTabPageControl1.Controls.Add(this.btnAll2Mask);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(700, 404);
            // 
            // btnEditValue
            // 
            this.btnEditValue.Location = new System.Drawing.Point(327, 368);
            this.btnEditValue.Name = "btnEditValue";
            this.btnEditValue.Size = new System.Drawing.Size(163, 23);
            this.btnEditValue.TabIndex = 12;
            this.btnEditValue.Text = "Vordefinierten Text setzen ...";
            this.btnEditValue.UseVisualStyleBackColor = true;
            this.btnEditValue.Click += new System.EventHandler(this.btnEditValue_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.feldnameDataGridViewTextBoxColumn,
            this.LabelDataGridViewTextBoxColumn,
            this.valueDataGridViewTextBoxColumn,
            this.posDataGridViewTextBoxColumn,
            this.istDatumDataGridViewCheckBoxColumn,
            this.istComboBoxDataGridViewCheckBoxColumn});
            this.dataGridView1.DataSource = this.bindingSource1;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.Location = new System.Drawing.Point(327, 37);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(333, 329);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDoubleClick);
            // 
            // feldnameDataGridViewTextBoxColumn
            // 
            this.feldnameDataGridViewTextBoxColumn.DataPropertyName = "Feldname";
            this.feldnameDataGridViewTextBoxColumn.HeaderText = "Feldname";
            this.feldnameDataGridViewTextBoxColumn.Name = "feldnameDataGridViewTextBoxColumn";
            this.feldnameDataGridViewTextBoxColumn.ReadOnly = true;
            this.feldnameDataGridViewTextBoxColumn.Visible = false;
            this.feldnameDataGridViewTextBoxColumn.Width = 165;
            // 
            // LabelDataGridViewTextBoxColumn
            // 
            this.LabelDataGridViewTextBoxColumn.DataPropertyName = "Label";
            this.LabelDataGridViewTextBoxColumn.HeaderText = "Label";
            this.LabelDataGridViewTextBoxColumn.Name = "LabelDataGridViewTextBoxColumn";
            this.LabelDataGridViewTextBoxColumn.ReadOnly = true;
            this.LabelDataGridViewTextBoxColumn.Width = 165;
            // 
            // valueDataGridViewTextBoxColumn
            // 
            this.valueDataGridViewTextBoxColumn.DataPropertyName = "Value";
            this.valueDataGridViewTextBoxColumn.HeaderText = "Value";
            this.valueDataGridViewTextBoxColumn.Name = "valueDataGridViewTextBoxColumn";
            this.valueDataGridViewTextBoxColumn.ReadOnly = true;
            this.valueDataGridViewTextBoxColumn.Width = 165;
            // 
            // posDataGridViewTextBoxColumn
            // 
            this.posDataGridViewTextBoxColumn.DataPropertyName = "Pos";
            this.posDataGridViewTextBoxColumn.HeaderText = "Pos";
            this.posDataGridViewTextBoxColumn.Name = "posDataGridViewTextBoxColumn";
            this.posDataGridViewTextBoxColumn.Visible = false;
            // 
            // istDatumDataGridViewCheckBoxColumn
            // 
            this.istDatumDataGridViewCheckBoxColumn.DataPropertyName = "IstDatum";
            this.istDatumDataGridViewCheckBoxColumn.HeaderText = "IstDatum";
            this.istDatumDataGridViewCheckBoxColumn.Name = "istDatumDataGridViewCheckBoxColumn";
            this.istDatumDataGridViewCheckBoxColumn.Visible = false;
            // 
            // istComboBoxDataGridViewCheckBoxColumn
            // 
            this.istComboBoxDataGridViewCheckBoxColumn.DataPropertyName = "IstComboBox";
            this.istComboBoxDataGridViewCheckBoxColumn.HeaderText = "IstComboBox";
            this.istComboBoxDataGridViewCheckBoxColumn.Name = "istComboBoxDataGridViewCheckBoxColumn";
            this.istComboBoxDataGridViewCheckBoxColumn.Visible = false;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(UAMaskSearch.SEARCH_FIELD);
            // 
            // lbSysFelder
            // 
            this.lbSysFelder.FormattingEnabled = true;
            this.lbSysFelder.Location = new System.Drawing.Point(18, 37);
            this.lbSysFelder.Name = "lbSysFelder";
            this.lbSysFelder.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSysFelder.Size = new System.Drawing.Size(222, 329);
            this.lbSysFelder.TabIndex = 0;
            this.lbSysFelder.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbSysFelder_MouseDoubleClick);
            // 
            // btnPosUp
            // 
            this.btnPosUp.Location = new System.Drawing.Point(667, 163);
            this.btnPosUp.Name = "btnPosUp";
            this.btnPosUp.Size = new System.Drawing.Size(23, 23);
            this.btnPosUp.TabIndex = 8;
            this.btnPosUp.Text = "˄";
            this.btnPosUp.UseVisualStyleBackColor = true;
            this.btnPosUp.Click += new System.EventHandler(this.btnPosUp_Click);
            // 
            // lFilter
            // 
            this.lFilter.AutoSize = true;
            this.lFilter.Location = new System.Drawing.Point(18, 373);
            this.lFilter.Name = "lFilter";
            this.lFilter.Size = new System.Drawing.Size(29, 14);
            this.lFilter.TabIndex = 11;
            this.lFilter.Text = "Filter";
            // 
            // lFelder
            // 
            this.lFelder.AutoSize = true;
            this.lFelder.Location = new System.Drawing.Point(15, 20);
            this.lFelder.Name = "lFelder";
            this.lFelder.Size = new System.Drawing.Size(36, 14);
            this.lFelder.TabIndex = 10;
            this.lFelder.Text = "Felder";
            // 
            // btnPosDown
            // 
            this.btnPosDown.Location = new System.Drawing.Point(667, 192);
            this.btnPosDown.Name = "btnPosDown";
            this.btnPosDown.Size = new System.Drawing.Size(23, 23);
            this.btnPosDown.TabIndex = 9;
            this.btnPosDown.Text = "˅";
            this.btnPosDown.UseVisualStyleBackColor = true;
            this.btnPosDown.Click += new System.EventHandler(this.btnPosDown_Click);
            // 
            // tbFilter
            // 
            this.tbFilter.Location = new System.Drawing.Point(53, 370);
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new System.Drawing.Size(187, 20);
            this.tbFilter.TabIndex = 1;
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            // 
            // btn2Mask
            // 
            this.btn2Mask.Location = new System.Drawing.Point(246, 163);
            this.btn2Mask.Name = "btn2Mask";
            this.btn2Mask.Size = new System.Drawing.Size(75, 23);
            this.btn2Mask.TabIndex = 2;
            this.btn2Mask.Text = ">";
            this.btn2Mask.UseVisualStyleBackColor = true;
            this.btn2Mask.Click += new System.EventHandler(this.btn2Mask_Click);
            // 
            // btn2List
            // 
            this.btn2List.Location = new System.Drawing.Point(246, 192);
            this.btn2List.Name = "btn2List";
            this.btn2List.Size = new System.Drawing.Size(75, 23);
            this.btn2List.TabIndex = 3;
            this.btn2List.Text = "<";
            this.btn2List.UseVisualStyleBackColor = true;
            this.btn2List.Click += new System.EventHandler(this.btn2List_Click);
            // 
            // btnAll2List
            // 
            this.btnAll2List.Location = new System.Drawing.Point(246, 221);
            this.btnAll2List.Name = "btnAll2List";
            this.btnAll2List.Size = new System.Drawing.Size(75, 23);
            this.btnAll2List.TabIndex = 14;
            this.btnAll2List.Text = "<<";
            this.btnAll2List.UseVisualStyleBackColor = true;
            this.btnAll2List.Click += new System.EventHandler(this.btnAll2List_Click);
            // 
            // btnAll2Mask
            // 
            this.btnAll2Mask.Location = new System.Drawing.Point(246, 134);
            this.btnAll2Mask.Name = "btnAll2Mask";
            this.btnAll2Mask.Size = new System.Drawing.Size(75, 23);
            this.btnAll2Mask.TabIndex = 13;
            this.btnAll2Mask.Text = ">>";
            this.btnAll2Mask.UseVisualStyleBackColor = true;
            this.btnAll2Mask.Click += new System.EventHandler(this.btnAll2Mask_Click);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.cbAllColumnsWithData);
            this.ultraTabPageControl2.Controls.Add(this.lbMaske);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(700, 404);
            // 
            // cbAllColumnsWithData
            // 
            this.cbAllColumnsWithData.AutoCheck = false;
            this.cbAllColumnsWithData.AutoSize = true;
            this.cbAllColumnsWithData.BackColor = System.Drawing.Color.Transparent;
            this.cbAllColumnsWithData.Location = new System.Drawing.Point(327, 375);
            this.cbAllColumnsWithData.Name = "cbAllColumnsWithData";
            this.cbAllColumnsWithData.Size = new System.Drawing.Size(176, 17);
            this.cbAllColumnsWithData.TabIndex = 14;
            this.cbAllColumnsWithData.Text = "Alle Spalten mit Daten anzeigen";
            this.cbAllColumnsWithData.UseVisualStyleBackColor = false;
            this.cbAllColumnsWithData.CheckedChanged += new System.EventHandler(this.cbAllColumnsWithData_CheckedChanged);
            this.cbAllColumnsWithData.Click += new System.EventHandler(this.cbAllColumnsWithData_Click);
            // 
            // lbMaske
            // 
            this.lbMaske.FormattingEnabled = true;
            this.lbMaske.Location = new System.Drawing.Point(327, 37);
            this.lbMaske.Name = "lbMaske";
            this.lbMaske.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbMaske.Size = new System.Drawing.Size(333, 329);
            this.lbMaske.TabIndex = 0;
            this.lbMaske.SelectedIndexChanged += new System.EventHandler(this.lbMaske_SelectedIndexChanged);
            this.lbMaske.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbMaske_MouseDoubleClick);
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // DlgSearchMaskEdit_Fill_Panel
            // 
            this.DlgSearchMaskEdit_Fill_Panel.Controls.Add(this.ultraTabControl1);
            this.DlgSearchMaskEdit_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgSearchMaskEdit_Fill_Panel.Controls.Add(this.btnSave);
            this.DlgSearchMaskEdit_Fill_Panel.Controls.Add(this.edMaskName);
            this.DlgSearchMaskEdit_Fill_Panel.Controls.Add(this.lMaskenname);
            this.DlgSearchMaskEdit_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgSearchMaskEdit_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgSearchMaskEdit_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgSearchMaskEdit_Fill_Panel.Name = "DlgSearchMaskEdit_Fill_Panel";
            this.DlgSearchMaskEdit_Fill_Panel.Size = new System.Drawing.Size(713, 505);
            this.DlgSearchMaskEdit_Fill_Panel.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Location = new System.Drawing.Point(8, 17);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.lbSysFelder,
            this.btnPosUp,
            this.lFilter,
            this.lFelder,
            this.btnPosDown,
            this.tbFilter,
            this.btn2Mask,
            this.btn2List,
            this.btnAll2List,
            this.btnAll2Mask});
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(704, 430);
            this.ultraTabControl1.TabIndex = 14;
            ultraTab1.Key = "Suchmaske";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Suchmaske";
            ultraTab2.Key = "Anzeige";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Anzeige";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.ActiveTabChanged += new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(this.ultraTabControl1_ActiveTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.lbSysFelder);
            this.ultraTabSharedControlsPage1.Controls.Add(this.btnPosUp);
            this.ultraTabSharedControlsPage1.Controls.Add(this.lFilter);
            this.ultraTabSharedControlsPage1.Controls.Add(this.lFelder);
            this.ultraTabSharedControlsPage1.Controls.Add(this.btnPosDown);
            this.ultraTabSharedControlsPage1.Controls.Add(this.tbFilter);
            this.ultraTabSharedControlsPage1.Controls.Add(this.btn2Mask);
            this.ultraTabSharedControlsPage1.Controls.Add(this.btn2List);
            this.ultraTabSharedControlsPage1.Controls.Add(this.btnAll2List);
            this.ultraTabSharedControlsPage1.Controls.Add(this.btnAll2Mask);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(700, 404);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(505, 476);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(424, 476);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Speichern";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // edMaskName
            // 
            this.edMaskName.Location = new System.Drawing.Point(20, 479);
            this.edMaskName.Name = "edMaskName";
            this.edMaskName.Size = new System.Drawing.Size(261, 20);
            this.edMaskName.TabIndex = 5;
            this.edMaskName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edMaskName_KeyDown);
            // 
            // lMaskenname
            // 
            this.lMaskenname.AutoSize = true;
            this.lMaskenname.Location = new System.Drawing.Point(17, 460);
            this.lMaskenname.Name = "lMaskenname";
            this.lMaskenname.Size = new System.Drawing.Size(72, 14);
            this.lMaskenname.TabIndex = 12;
            this.lMaskenname.Text = "Maskenname";
            // 
            // _DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left
            // 
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.Name = "_DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left";
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 505);
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right
            // 
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(721, 32);
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.Name = "_DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right";
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 505);
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top
            // 
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.Name = "_DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top";
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(729, 32);
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 537);
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom";
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(729, 8);
            this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgSearchMaskEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 545);
            this.Controls.Add(this.DlgSearchMaskEdit_Fill_Panel);
            this.Controls.Add(this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSearchMaskEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Suchmaske editieren";
            this.Load += new System.EventHandler(this.DlgSearchMaskEdit_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgSearchMaskEdit_Fill_Panel.ResumeLayout(false);
            this.DlgSearchMaskEdit_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Member
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgSearchMaskEdit_Fill_Panel;

        private System.Windows.Forms.Button btn2List;
        private System.Windows.Forms.Button btn2Mask;
        private System.Windows.Forms.TextBox edMaskName;

        private Infragistics.Win.Misc.UltraLabel lMaskenname;
        private Infragistics.Win.Misc.UltraLabel lFelder;
        private System.Windows.Forms.ListBox lbSysFelder;


        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchMaskEdit_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchMaskEdit_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchMaskEdit_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchMaskEdit_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.Button btnPosUp;
        private System.Windows.Forms.Button btnPosDown;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnSave;

        #endregion Member

        private System.Windows.Forms.ListBox lbMaske;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn feldnameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn LabelDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn valueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn posDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn istDatumDataGridViewCheckBoxColumn;
        private Infragistics.Win.Misc.UltraLabel lFilter;
        private System.Windows.Forms.TextBox tbFilter;
        private System.Windows.Forms.DataGridViewCheckBoxColumn istComboBoxDataGridViewCheckBoxColumn;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.CheckBox cbAllColumnsWithData;
        private System.Windows.Forms.Button btnEditValue;
        private System.Windows.Forms.Button btnAll2List;
        private System.Windows.Forms.Button btnAll2Mask;
    }
}
