namespace Dralalio.UACommonUD
{
  partial class DlgSachkonten
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private System.Windows.Forms.Panel DlgSachkonten_Fill_Panel;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      this.DlgSachkonten_Fill_Panel = new System.Windows.Forms.Panel();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.grSachkonto = new System.Windows.Forms.GroupBox();
      this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
      this.btnImportSachkonten = new Infragistics.Win.Misc.UltraButton();
      this.btnAddSachkonto = new Infragistics.Win.Misc.UltraButton();
      this.ubtnSchlagwoerter = new Infragistics.Win.Misc.UltraButton();
      this.btnDeleteSachkonto = new Infragistics.Win.Misc.UltraButton();
      this.txtFilter1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.btnEditSachkonto = new Infragistics.Win.Misc.UltraButton();
      this.grUnterkonto = new System.Windows.Forms.GroupBox();
      this.ctrlUKNr1 = new Dralalio.Controls.CtrlUKNr();
      this.btnApplySachkonto = new Infragistics.Win.Misc.UltraButton();
      this.btnHelp = new Infragistics.Win.Misc.UltraButton();
      this.btnCancel = new Infragistics.Win.Misc.UltraButton();
      this.uaFormManager1 = new common_cs.UAFormManager();
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this.DlgSachkonten_Fill_Panel.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.grSachkonto.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtFilter1)).BeginInit();
      this.grUnterkonto.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
      this.SuspendLayout();
      // 
      // DlgSachkonten_Fill_Panel
      // 
      this.DlgSachkonten_Fill_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.DlgSachkonten_Fill_Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.DlgSachkonten_Fill_Panel.Controls.Add(this.tableLayoutPanel1);
      this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnApplySachkonto);
      this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnHelp);
      this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnCancel);
      this.DlgSachkonten_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      this.DlgSachkonten_Fill_Panel.Location = new System.Drawing.Point(10, 33);
      this.DlgSachkonten_Fill_Panel.Name = "DlgSachkonten_Fill_Panel";
      this.DlgSachkonten_Fill_Panel.Size = new System.Drawing.Size(619, 501);
      this.DlgSachkonten_Fill_Panel.TabIndex = 0;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.grUnterkonto, 0, 1);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(599, 453);
      this.tableLayoutPanel1.TabIndex = 11;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.grSachkonto);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(3, 3);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(593, 322);
      this.panel1.TabIndex = 0;
      // 
      // grSachkonto
      // 
      this.grSachkonto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grSachkonto.Controls.Add(this.ultraGrid1);
      this.grSachkonto.Controls.Add(this.btnImportSachkonten);
      this.grSachkonto.Controls.Add(this.btnAddSachkonto);
      this.grSachkonto.Controls.Add(this.ubtnSchlagwoerter);
      this.grSachkonto.Controls.Add(this.btnDeleteSachkonto);
      this.grSachkonto.Controls.Add(this.txtFilter1);
      this.grSachkonto.Controls.Add(this.btnEditSachkonto);
      this.grSachkonto.Location = new System.Drawing.Point(4, 4);
      this.grSachkonto.Name = "grSachkonto";
      this.grSachkonto.Size = new System.Drawing.Size(586, 315);
      this.grSachkonto.TabIndex = 0;
      this.grSachkonto.TabStop = false;
      this.grSachkonto.Text = "Sachkonten";
      // 
      // ultraGrid1
      // 
      this.ultraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      appearance1.BackColor = System.Drawing.SystemColors.Window;
      appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
      this.ultraGrid1.DisplayLayout.Appearance = appearance1;
      this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance2.BorderColor = System.Drawing.SystemColors.Window;
      this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance2;
      appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
      this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
      appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance4.BackColor2 = System.Drawing.SystemColors.Control;
      appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
      this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
      this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
      appearance5.BackColor = System.Drawing.SystemColors.Window;
      appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance5;
      appearance6.BackColor = System.Drawing.SystemColors.Highlight;
      appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
      this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance6;
      this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
      this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance7.BackColor = System.Drawing.SystemColors.Window;
      this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance7;
      appearance8.BorderColor = System.Drawing.Color.Silver;
      appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance8;
      this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
      this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
      appearance9.BackColor = System.Drawing.SystemColors.Control;
      appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance9.BorderColor = System.Drawing.SystemColors.Window;
      this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance9;
      appearance10.TextHAlignAsString = "Left";
      this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance10;
      this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
      appearance11.BackColor = System.Drawing.SystemColors.Window;
      appearance11.BorderColor = System.Drawing.Color.Silver;
      this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance11;
      this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
      this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
      this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
      this.ultraGrid1.Location = new System.Drawing.Point(5, 19);
      this.ultraGrid1.Name = "ultraGrid1";
      this.ultraGrid1.Size = new System.Drawing.Size(472, 290);
      this.ultraGrid1.TabIndex = 1;
      this.ultraGrid1.Text = "ultraGrid1";
      this.ultraGrid1.AfterRowActivate += new System.EventHandler(this.ultraGrid1_AfterRowActivate);
      this.ultraGrid1.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid1_AfterSelectChange);
      this.ultraGrid1.BeforePerformAction += new Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventHandler(this.ultraGrid1_BeforePerformAction);
      this.ultraGrid1.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
      this.ultraGrid1.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(this.ultraGrid1_AfterRowFilterChanged);
      this.ultraGrid1.Click += new System.EventHandler(this.ultraGrid1_Click);
      this.ultraGrid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGrid1_KeyDown);
      this.ultraGrid1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ultraGrid1_MouseClick);
      this.ultraGrid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraGrid1_MouseUp);
      // 
      // btnImportSachkonten
      // 
      this.btnImportSachkonten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnImportSachkonten.Location = new System.Drawing.Point(486, 165);
      this.btnImportSachkonten.Name = "btnImportSachkonten";
      this.btnImportSachkonten.Size = new System.Drawing.Size(91, 24);
      this.btnImportSachkonten.TabIndex = 6;
      this.btnImportSachkonten.Text = "Importieren";
      this.btnImportSachkonten.Click += new System.EventHandler(this.btnImportSachkonten_Click);
      // 
      // btnAddSachkonto
      // 
      this.btnAddSachkonto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnAddSachkonto.Location = new System.Drawing.Point(486, 49);
      this.btnAddSachkonto.Name = "btnAddSachkonto";
      this.btnAddSachkonto.Size = new System.Drawing.Size(91, 23);
      this.btnAddSachkonto.TabIndex = 3;
      this.btnAddSachkonto.Text = "Hinzufügen";
      this.btnAddSachkonto.Click += new System.EventHandler(this.btnAddSachkonto_Click);
      // 
      // ubtnSchlagwoerter
      // 
      this.ubtnSchlagwoerter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ubtnSchlagwoerter.Location = new System.Drawing.Point(486, 136);
      this.ubtnSchlagwoerter.Name = "ubtnSchlagwoerter";
      this.ubtnSchlagwoerter.Size = new System.Drawing.Size(91, 23);
      this.ubtnSchlagwoerter.TabIndex = 6;
      this.ubtnSchlagwoerter.Text = "Schlagwörter";
      this.ubtnSchlagwoerter.Click += new System.EventHandler(this.ubtnSchlagwoerter_Click);
      // 
      // btnDeleteSachkonto
      // 
      this.btnDeleteSachkonto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeleteSachkonto.Location = new System.Drawing.Point(486, 107);
      this.btnDeleteSachkonto.Name = "btnDeleteSachkonto";
      this.btnDeleteSachkonto.Size = new System.Drawing.Size(91, 23);
      this.btnDeleteSachkonto.TabIndex = 5;
      this.btnDeleteSachkonto.Text = "Löschen";
      this.btnDeleteSachkonto.Click += new System.EventHandler(this.btnDeleteSachkonto_Click);
      // 
      // txtFilter1
      // 
      this.txtFilter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.txtFilter1.Location = new System.Drawing.Point(486, 22);
      this.txtFilter1.Name = "txtFilter1";
      this.txtFilter1.Size = new System.Drawing.Size(91, 21);
      this.txtFilter1.TabIndex = 0;
      this.txtFilter1.TextChanged += new System.EventHandler(this.ultraTextEditor1_TextChanged);
      this.txtFilter1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilter1_KeyDown);
      // 
      // btnEditSachkonto
      // 
      this.btnEditSachkonto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnEditSachkonto.Location = new System.Drawing.Point(486, 78);
      this.btnEditSachkonto.Name = "btnEditSachkonto";
      this.btnEditSachkonto.Size = new System.Drawing.Size(91, 23);
      this.btnEditSachkonto.TabIndex = 4;
      this.btnEditSachkonto.Text = "Ändern";
      this.btnEditSachkonto.Click += new System.EventHandler(this.btnEditSachkonto_Click);
      // 
      // grUnterkonto
      // 
      this.grUnterkonto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grUnterkonto.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.grUnterkonto.Controls.Add(this.ctrlUKNr1);
      this.grUnterkonto.Location = new System.Drawing.Point(3, 331);
      this.grUnterkonto.Name = "grUnterkonto";
      this.grUnterkonto.Size = new System.Drawing.Size(593, 119);
      this.grUnterkonto.TabIndex = 2;
      this.grUnterkonto.TabStop = false;
      this.grUnterkonto.Text = "Unterkonten";
      // 
      // ctrlUKNr1
      // 
      this.ctrlUKNr1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.ctrlUKNr1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ctrlUKNr1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlUKNr1.Location = new System.Drawing.Point(3, 16);
      this.ctrlUKNr1.Name = "ctrlUKNr1";
      this.ctrlUKNr1.Size = new System.Drawing.Size(587, 100);
      this.ctrlUKNr1.TabIndex = 1;
      // 
      // btnApplySachkonto
      // 
      this.btnApplySachkonto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnApplySachkonto.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnApplySachkonto.Location = new System.Drawing.Point(506, 462);
      this.btnApplySachkonto.Name = "btnApplySachkonto";
      this.btnApplySachkonto.Size = new System.Drawing.Size(88, 24);
      this.btnApplySachkonto.TabIndex = 7;
      this.btnApplySachkonto.Text = "Übernehmen";
      this.btnApplySachkonto.Click += new System.EventHandler(this.btnApply_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnHelp.Location = new System.Drawing.Point(11, 462);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(88, 24);
      this.btnHelp.TabIndex = 8;
      this.btnHelp.Text = "Hilfe";
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(405, 462);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(88, 24);
      this.btnCancel.TabIndex = 9;
      this.btnCancel.Text = "Abbrechen";
      // 
      // uaFormManager1
      // 
      this.uaFormManager1.Form = this;
      this.uaFormManager1.UseAppStyling = false;
      this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // _DlgSachkonten_UltraFormManager_Dock_Area_Left
      // 
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Left";
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 504);
      this._DlgSachkonten_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
      // 
      // _DlgSachkonten_UltraFormManager_Dock_Area_Right
      // 
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(628, 32);
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Right";
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 504);
      this._DlgSachkonten_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
      // 
      // _DlgSachkonten_UltraFormManager_Dock_Area_Top
      // 
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Top";
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(636, 32);
      this._DlgSachkonten_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
      // 
      // _DlgSachkonten_UltraFormManager_Dock_Area_Bottom
      // 
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 536);
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Bottom";
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(636, 8);
      this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
      // 
      // DlgSachkonten
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(636, 544);
      this.Controls.Add(this.DlgSachkonten_Fill_Panel);
      this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Left);
      this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Right);
      this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Top);
      this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgSachkonten";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "DlgSachkonten";
      this.DlgSachkonten_Fill_Panel.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.grSachkonto.ResumeLayout(false);
      this.grSachkonto.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtFilter1)).EndInit();
      this.grUnterkonto.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    public Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
    private Infragistics.Win.Misc.UltraButton btnApplySachkonto;
    private Infragistics.Win.Misc.UltraButton btnHelp;
    private Infragistics.Win.Misc.UltraButton btnImportSachkonten;
    private Infragistics.Win.Misc.UltraButton btnDeleteSachkonto;
    private Infragistics.Win.Misc.UltraButton btnEditSachkonto;
    private Infragistics.Win.Misc.UltraButton btnAddSachkonto;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilter1;
    private Infragistics.Win.Misc.UltraButton btnCancel;
    private common_cs.UAFormManager uaFormManager1;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Bottom;
    private Infragistics.Win.Misc.UltraButton ubtnSchlagwoerter;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private Dralalio.Controls.CtrlUKNr ctrlUKNr1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.GroupBox grSachkonto;
    private System.Windows.Forms.GroupBox grUnterkonto;
  }
}
