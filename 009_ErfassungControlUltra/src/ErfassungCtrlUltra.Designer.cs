namespace ErfassungControlUltra
{
    partial class ErfassungCtrlUltra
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Kostenstelle");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Betrag");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Kürzel");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.uteHistory = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ulvCostCenters = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.fixPanel = new System.Windows.Forms.Panel();
            this.ubtnSelectAro = new Infragistics.Win.Misc.UltraButton();
            this.ucmbeFolders = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.dinamicPanel = new System.Windows.Forms.Panel();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panelAppendedFields = new System.Windows.Forms.Panel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ulR7 = new Infragistics.Win.Misc.UltraLabel();
            this.ulR6 = new Infragistics.Win.Misc.UltraLabel();
            this.ulR5 = new Infragistics.Win.Misc.UltraLabel();
            this.ulR4 = new Infragistics.Win.Misc.UltraLabel();
            this.ulR3 = new Infragistics.Win.Misc.UltraLabel();
            this.ulR2 = new Infragistics.Win.Misc.UltraLabel();
            this.ulR1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.uteProjectMapping = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulProjectMappping = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.uaDocumentHistorieCtrl1 = new Dralalio.UaDocumentHistorieCtrl();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteHistory)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ulvCostCenters)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.fixPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbeFolders)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).BeginInit();
            this.ultraTabControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteProjectMapping)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.uteHistory);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(1, 24);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(260, 150);
            // 
            // uteHistory
            // 
            this.uteHistory.AcceptsReturn = true;
            this.uteHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uteHistory.Location = new System.Drawing.Point(0, 0);
            this.uteHistory.Multiline = true;
            this.uteHistory.Name = "uteHistory";
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.None;
            this.uteHistory.NullTextAppearance = appearance1;
            this.uteHistory.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.uteHistory.Size = new System.Drawing.Size(260, 150);
            this.uteHistory.TabIndex = 0;
            this.uteHistory.WordWrap = false;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ulvCostCenters);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(260, 150);
            // 
            // ulvCostCenters
            // 
            this.ulvCostCenters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ulvCostCenters.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.None;
            this.ulvCostCenters.Location = new System.Drawing.Point(0, 0);
            this.ulvCostCenters.MainColumn.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            this.ulvCostCenters.MainColumn.AllowSizing = Infragistics.Win.DefaultableBoolean.True;
            this.ulvCostCenters.MainColumn.Key = "MainCol";
            this.ulvCostCenters.MainColumn.Text = "Kostenart";
            this.ulvCostCenters.Name = "ulvCostCenters";
            this.ulvCostCenters.Size = new System.Drawing.Size(260, 150);
            ultraListViewSubItemColumn1.Key = "Kostenstelle";
            ultraListViewSubItemColumn2.Key = "Betrag";
            ultraListViewSubItemColumn3.Key = "Kürzel";
            this.ulvCostCenters.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2,
            ultraListViewSubItemColumn3});
            this.ulvCostCenters.TabIndex = 0;
            this.ulvCostCenters.Text = "ulvCostCenters";
            this.ulvCostCenters.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ulvCostCenters.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeThenFillSpace;
            this.ulvCostCenters.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.tableLayoutPanel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(270, 438);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 267F));
            this.tableLayoutPanel1.Controls.Add(this.fixPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dinamicPanel, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(270, 438);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // fixPanel
            // 
            this.fixPanel.Controls.Add(this.ubtnSelectAro);
            this.fixPanel.Controls.Add(this.ucmbeFolders);
            this.fixPanel.Controls.Add(this.ultraLabel2);
            this.fixPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixPanel.Location = new System.Drawing.Point(3, 3);
            this.fixPanel.Name = "fixPanel";
            this.fixPanel.Size = new System.Drawing.Size(264, 51);
            this.fixPanel.TabIndex = 7;
            // 
            // ubtnSelectAro
            // 
            this.ubtnSelectAro.Location = new System.Drawing.Point(232, 21);
            this.ubtnSelectAro.Name = "ubtnSelectAro";
            this.ubtnSelectAro.Size = new System.Drawing.Size(24, 23);
            this.ubtnSelectAro.TabIndex = 7;
            this.ubtnSelectAro.Text = "...";
            this.ubtnSelectAro.Click += new System.EventHandler(this.ubtnSelectAro_Click);
            // 
            // ucmbeFolders
            // 
            this.ucmbeFolders.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.ucmbeFolders.Location = new System.Drawing.Point(10, 21);
            this.ucmbeFolders.Name = "ucmbeFolders";
            this.ucmbeFolders.NullText = "Auswahl...";
            this.ucmbeFolders.ShowOverflowIndicator = true;
            this.ucmbeFolders.Size = new System.Drawing.Size(220, 24);
            this.ucmbeFolders.TabIndex = 6;
            this.ucmbeFolders.Text = "Auswahl...";
            this.ucmbeFolders.SelectionChangeCommitted += new System.EventHandler(this.ucmbeFolders_SelectionChangeCommitted);
            this.ucmbeFolders.SelectionChanged += new System.EventHandler(this.ucmbeFolders_SelectionChanged);
            this.ucmbeFolders.ValueChanged += new System.EventHandler(this.ucmbeFolders_ValueChanged);
            this.ucmbeFolders.TextChanged += new System.EventHandler(this.ucmbeFolders_TextChanged);
            this.ucmbeFolders.Validating += new System.ComponentModel.CancelEventHandler(this.ucmbeFolders_Validating);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(10, 5);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 13);
            this.ultraLabel2.TabIndex = 5;
            this.ultraLabel2.Text = "Archivordner";
            this.ultraLabel2.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            // 
            // dinamicPanel
            // 
            this.dinamicPanel.AutoScroll = true;
            this.dinamicPanel.AutoSize = true;
            this.dinamicPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dinamicPanel.Location = new System.Drawing.Point(3, 60);
            this.dinamicPanel.Name = "dinamicPanel";
            this.dinamicPanel.Size = new System.Drawing.Size(264, 375);
            this.dinamicPanel.TabIndex = 0;
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this._panelAppendedFields);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(270, 438);
            // 
            // _panelAppendedFields
            // 
            this._panelAppendedFields.AutoScroll = true;
            this._panelAppendedFields.BackColor = System.Drawing.SystemColors.Window;
            this._panelAppendedFields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panelAppendedFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelAppendedFields.Location = new System.Drawing.Point(0, 0);
            this._panelAppendedFields.Name = "_panelAppendedFields";
            this._panelAppendedFields.Size = new System.Drawing.Size(270, 438);
            this._panelAppendedFields.TabIndex = 10;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ultraGroupBox1);
            this.ultraTabPageControl2.Controls.Add(this.ultraTabControl2);
            this.ultraTabPageControl2.Controls.Add(this.uteProjectMapping);
            this.ultraTabPageControl2.Controls.Add(this.ulProjectMappping);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(270, 438);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.ulR7);
            this.ultraGroupBox1.Controls.Add(this.ulR6);
            this.ultraGroupBox1.Controls.Add(this.ulR5);
            this.ultraGroupBox1.Controls.Add(this.ulR4);
            this.ultraGroupBox1.Controls.Add(this.ulR3);
            this.ultraGroupBox1.Controls.Add(this.ulR2);
            this.ultraGroupBox1.Controls.Add(this.ulR1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(5, 244);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(262, 192);
            this.ultraGroupBox1.TabIndex = 3;
            this.ultraGroupBox1.Text = "Prüfungen/Genehmigungen";
            // 
            // ulR7
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ulR7.Appearance = appearance2;
            this.ulR7.Location = new System.Drawing.Point(6, 163);
            this.ulR7.Name = "ulR7";
            this.ulR7.Size = new System.Drawing.Size(250, 18);
            this.ulR7.TabIndex = 0;
            // 
            // ulR6
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ulR6.Appearance = appearance3;
            this.ulR6.Location = new System.Drawing.Point(6, 139);
            this.ulR6.Name = "ulR6";
            this.ulR6.Size = new System.Drawing.Size(250, 18);
            this.ulR6.TabIndex = 0;
            // 
            // ulR5
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ulR5.Appearance = appearance4;
            this.ulR5.Location = new System.Drawing.Point(6, 115);
            this.ulR5.Name = "ulR5";
            this.ulR5.Size = new System.Drawing.Size(250, 18);
            this.ulR5.TabIndex = 0;
            // 
            // ulR4
            // 
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Middle";
            this.ulR4.Appearance = appearance5;
            this.ulR4.Location = new System.Drawing.Point(6, 91);
            this.ulR4.Name = "ulR4";
            this.ulR4.Size = new System.Drawing.Size(250, 18);
            this.ulR4.TabIndex = 0;
            // 
            // ulR3
            // 
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Middle";
            this.ulR3.Appearance = appearance6;
            this.ulR3.Location = new System.Drawing.Point(6, 67);
            this.ulR3.Name = "ulR3";
            this.ulR3.Size = new System.Drawing.Size(250, 18);
            this.ulR3.TabIndex = 0;
            // 
            // ulR2
            // 
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Middle";
            this.ulR2.Appearance = appearance7;
            this.ulR2.Location = new System.Drawing.Point(6, 43);
            this.ulR2.Name = "ulR2";
            this.ulR2.Size = new System.Drawing.Size(250, 18);
            this.ulR2.TabIndex = 0;
            // 
            // ulR1
            // 
            appearance8.TextHAlignAsString = "Left";
            appearance8.TextVAlignAsString = "Middle";
            this.ulR1.Appearance = appearance8;
            this.ulR1.Location = new System.Drawing.Point(6, 19);
            this.ulR1.Name = "ulR1";
            this.ulR1.Size = new System.Drawing.Size(250, 18);
            this.ulR1.TabIndex = 0;
            // 
            // ultraTabControl2
            // 
            this.ultraTabControl2.Controls.Add(this.ultraTabSharedControlsPage2);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl2.Location = new System.Drawing.Point(3, 61);
            this.ultraTabControl2.Name = "ultraTabControl2";
            this.ultraTabControl2.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.ultraTabControl2.Size = new System.Drawing.Size(264, 177);
            this.ultraTabControl2.TabIndex = 2;
            ultraTab1.Key = "TabHistory";
            ultraTab1.TabPage = this.ultraTabPageControl3;
            ultraTab1.Text = "Historie";
            ultraTab2.Key = "TabCostCenters";
            ultraTab2.TabPage = this.ultraTabPageControl4;
            ultraTab2.Text = "Kostenstellen";
            this.ultraTabControl2.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(260, 150);
            // 
            // uteProjectMapping
            // 
            this.uteProjectMapping.AcceptsReturn = true;
            this.uteProjectMapping.Location = new System.Drawing.Point(13, 24);
            this.uteProjectMapping.Name = "uteProjectMapping";
            this.uteProjectMapping.Size = new System.Drawing.Size(245, 24);
            this.uteProjectMapping.TabIndex = 1;
            // 
            // ulProjectMappping
            // 
            this.ulProjectMappping.Location = new System.Drawing.Point(13, 8);
            this.ulProjectMappping.Name = "ulProjectMappping";
            this.ulProjectMappping.Size = new System.Drawing.Size(100, 13);
            this.ulProjectMappping.TabIndex = 0;
            this.ulProjectMappping.Text = "Projektzuordnung";
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.uaDocumentHistorieCtrl1);
            this.ultraTabPageControl5.Controls.Add(this.ultraLabel1);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(1, 24);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(270, 438);
            // 
            // ultraLabel1
            // 
            appearance9.TextHAlignAsString = "Left";
            this.ultraLabel1.Appearance = appearance9;
            this.ultraLabel1.Location = new System.Drawing.Point(-69, 105);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(10, 15);
            this.ultraLabel1.TabIndex = 11;
            this.ultraLabel1.Text = "Historie :";
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl5);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl6);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(274, 465);
            this.ultraTabControl1.TabIndex = 7;
            ultraTab3.Key = "TabIndex";
            ultraTab3.TabPage = this.ultraTabPageControl1;
            ultraTab3.Text = "Index";
            ultraTab4.Key = "AppendedFields";
            ultraTab4.TabPage = this.ultraTabPageControl6;
            ultraTab4.Text = "Zusatzfelder";
            ultraTab4.Visible = false;
            ultraTab5.Key = "TabInfo";
            ultraTab5.TabPage = this.ultraTabPageControl2;
            ultraTab5.Text = "Info";
            ultraTab6.Key = "TabHistorie";
            ultraTab6.TabPage = this.ultraTabPageControl5;
            ultraTab6.Text = "Historie";
            ultraTab6.Visible = false;
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(270, 438);
            // 
            // uaDocumentHistorieCtrl1
            // 
            this.uaDocumentHistorieCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uaDocumentHistorieCtrl1.Location = new System.Drawing.Point(0, 0);
            this.uaDocumentHistorieCtrl1.Name = "uaDocumentHistorieCtrl1";
            this.uaDocumentHistorieCtrl1.Size = new System.Drawing.Size(270, 438);
            this.uaDocumentHistorieCtrl1.TabIndex = 12;
            // 
            // ErfassungCtrlUltra
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.ultraTabControl1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ErfassungCtrlUltra";
            this.Size = new System.Drawing.Size(274, 465);
            this.Load += new System.EventHandler(this.ErfassungCtrlUlta_Load);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteHistory)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ulvCostCenters)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.fixPanel.ResumeLayout(false);
            this.fixPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbeFolders)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).EndInit();
            this.ultraTabControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uteProjectMapping)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel fixPanel;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ucmbeFolders;
        private Infragistics.Win.Misc.UltraButton ubtnSelectAro;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteProjectMapping;
        private Infragistics.Win.Misc.UltraLabel ulProjectMappping;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteHistory;
        private Infragistics.Win.Misc.UltraLabel ulR1;
        private Infragistics.Win.Misc.UltraLabel ulR7;
        private Infragistics.Win.Misc.UltraLabel ulR6;
        private Infragistics.Win.Misc.UltraLabel ulR5;
        private Infragistics.Win.Misc.UltraLabel ulR4;
        private Infragistics.Win.Misc.UltraLabel ulR3;
        private Infragistics.Win.Misc.UltraLabel ulR2;
        private Infragistics.Win.UltraWinListView.UltraListView ulvCostCenters;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.Panel dinamicPanel;
        private System.Windows.Forms.Panel _panelAppendedFields;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Dralalio.UaDocumentHistorieCtrl uaDocumentHistorieCtrl1;
    }
}
