namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
  public partial class SearchReport : common_cs.UVComponent
  {
    #region Private methods

    #region initalisiernug

		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchReport));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            this.TrefferListe = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportTrefferlisteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markierteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.selektierteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.markierteAnsehenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markierteDruckenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nachrichtSendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.unicaptureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verfolgenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projektzugehörigkeitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemfelderAnzeigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.ausscheckenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.heftungBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOrginale = new System.Windows.Forms.ToolStripMenuItem();
            this.dateiHinzufügenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_workflowAnsicht = new System.Windows.Forms.ToolStripMenuItem();
            this.veröffentlichenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wiedervorlageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alsVorgangToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alsMailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alsDeepLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speichernUnterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyAsLincToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_VerlinkungAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowChainDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.sendenAlsEMailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SendAsWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.sendenAlsExterneDMSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter(this.components);
            this.ultraGridPrintDocument1 = new Infragistics.Win.UltraWinGrid.UltraGridPrintDocument(this.components);
            this.ultraGridDocumentExporter1 = new Infragistics.Win.UltraWinGrid.DocumentExport.UltraGridDocumentExporter(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.versionReport = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.TrefferListe)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.versionReport)).BeginInit();
            this.SuspendLayout();
            // 
            // TrefferListe
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.TrefferListe.DisplayLayout.AddNewBox.Appearance = appearance2;
            this.TrefferListe.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance3.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.TrefferListe.DisplayLayout.AddNewBox.ButtonAppearance = appearance3;
            this.TrefferListe.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.TrefferListe.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance4.BackColor = System.Drawing.Color.White;
            this.TrefferListe.DisplayLayout.Appearance = appearance4;
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance5.FontData.Name = "Trebuchet MS";
            appearance5.FontData.SizeInPoints = 9F;
            appearance5.ForeColor = System.Drawing.Color.White;
            appearance5.TextHAlignAsString = "Right";
            this.TrefferListe.DisplayLayout.CaptionAppearance = appearance5;
            this.TrefferListe.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("TrefferListe.DisplayLayout.FixedHeaderOffImage")));
            this.TrefferListe.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("TrefferListe.DisplayLayout.FixedHeaderOnImage")));
            this.TrefferListe.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("TrefferListe.DisplayLayout.FixedRowOffImage")));
            this.TrefferListe.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("TrefferListe.DisplayLayout.FixedRowOnImage")));
            appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance6.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance6.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance6.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.TrefferListe.DisplayLayout.GroupByBox.Appearance = appearance6;
            this.TrefferListe.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.TrefferListe.DisplayLayout.MaxColScrollRegions = 1;
            this.TrefferListe.DisplayLayout.MaxRowScrollRegions = 1;
            this.TrefferListe.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.TrefferListe.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.TrefferListe.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.TrefferListe.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.TrefferListe.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.TrefferListe.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.TrefferListe.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.TrefferListe.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.TrefferListe.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance7.BackColor = System.Drawing.Color.Transparent;
            this.TrefferListe.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Transparent;
            appearance8.FontData.Name = "Verdana";
            appearance8.TextHAlignAsString = "Right";
            this.TrefferListe.DisplayLayout.Override.CellAppearance = appearance8;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance9.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance9.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance9.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.TrefferListe.DisplayLayout.Override.CellButtonAppearance = appearance9;
            this.TrefferListe.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.TrefferListe.DisplayLayout.Override.FilterCellAppearance = appearance10;
            appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance11.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this.TrefferListe.DisplayLayout.Override.FilterClearButtonAppearance = appearance11;
            appearance12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance12.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this.TrefferListe.DisplayLayout.Override.FilterRowPromptAppearance = appearance12;
            this.TrefferListe.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance13.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance13.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance13.TextHAlignAsString = "Left";
            appearance13.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.TrefferListe.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.TrefferListe.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.TrefferListe.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BorderColor = System.Drawing.Color.Transparent;
            this.TrefferListe.DisplayLayout.Override.RowAppearance = appearance14;
            appearance15.BackColor = System.Drawing.Color.White;
            this.TrefferListe.DisplayLayout.Override.RowSelectorAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.Black;
            this.TrefferListe.DisplayLayout.Override.SelectedCellAppearance = appearance16;
            appearance17.BorderColor = System.Drawing.Color.Transparent;
            appearance17.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance17.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance17.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance17.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.TrefferListe.DisplayLayout.Override.SelectedRowAppearance = appearance17;
            this.TrefferListe.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance18.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance18;
            appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance19.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance19;
            appearance20.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance20.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance20.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance20;
            appearance21.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance21.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance21;
            appearance22.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance22.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance22.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance22;
            this.TrefferListe.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.TrefferListe.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.TrefferListe.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.TrefferListe.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.TrefferListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrefferListe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TrefferListe.Location = new System.Drawing.Point(0, 0);
            this.TrefferListe.Name = "TrefferListe";
            this.TrefferListe.Size = new System.Drawing.Size(605, 285);
            this.TrefferListe.TabIndex = 0;
            this.TrefferListe.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.TrefferListe.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.Trefferliste_InitializeLayout);
            this.TrefferListe.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.InitializeRow);
            this.TrefferListe.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.TrefferListe_AfterSelectChange);
            this.TrefferListe.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.TrefferListe_BeforeCellUpdate);
            this.TrefferListe.AfterRowLayoutItemResized += new Infragistics.Win.UltraWinGrid.AfterRowLayoutItemResizedEventHandler(this.ultraGrid1_AfterRowLayoutItemResized);
            this.TrefferListe.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.UltraGrid_DoubleClickRow);
            this.TrefferListe.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.ultraGrid1_AfterColPosChanged);
            this.TrefferListe.BeforeBandHiddenChanged += new Infragistics.Win.UltraWinGrid.BeforeBandHiddenChangedEventHandler(this.TrefferListe_BeforeBandHiddenChanged);
            this.TrefferListe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UltraGrid_KeyPress);
            this.TrefferListe.MouseDown += new System.Windows.Forms.MouseEventHandler(ultraGrid_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportTrefferlisteToolStripMenuItem,
            this.cToolStripMenuItem,
            this.markierteAnsehenToolStripMenuItem,
            this.markierteDruckenToolStripMenuItem,
            this.nachrichtSendenToolStripMenuItem,
            this.tToolStripMenuItem,
            this.unicaptureToolStripMenuItem,
            this.verfolgenToolStripMenuItem,
            this.projektzugehörigkeitToolStripMenuItem,
            this.systemfelderAnzeigenToolStripMenuItem,
            this.dToolStripMenuItem,
            this.ausscheckenToolStripMenuItem,
            this.heftungBearbeitenToolStripMenuItem,
            this.tsmiOrginale,
            this.dateiHinzufügenToolStripMenuItem,
            this.tsmi_workflowAnsicht,
            this.veröffentlichenToolStripMenuItem,
            this.wiedervorlageToolStripMenuItem,
            this.speichernUnterToolStripMenuItem,
            this.tsmiCopyAsLincToClipboard,
            this.tsmi_VerlinkungAdd,
            this.tsmiShowChainDocs,
            this.toolStripSeparator1,
            this.sendenAlsEMailToolStripMenuItem,
            this.tsmi_SendAsWorkflow,
            this.sendenAlsExterneDMSToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(285, 512);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // exportTrefferlisteToolStripMenuItem
            // 
            this.exportTrefferlisteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelToolStripMenuItem,
            this.pDFToolStripMenuItem});
            this.exportTrefferlisteToolStripMenuItem.Name = "exportTrefferlisteToolStripMenuItem";
            this.exportTrefferlisteToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.exportTrefferlisteToolStripMenuItem.Text = "Export Trefferliste";
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alleToolStripMenuItem,
            this.markierteToolStripMenuItem});
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            this.excelToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.excelToolStripMenuItem.Text = "Excel";
            // 
            // alleToolStripMenuItem
            // 
            this.alleToolStripMenuItem.Name = "alleToolStripMenuItem";
            this.alleToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.alleToolStripMenuItem.Text = "Alle";
            this.alleToolStripMenuItem.Click += new System.EventHandler(this.excelAlleToolStripMenuItem_Click);
            // 
            // markierteToolStripMenuItem
            // 
            this.markierteToolStripMenuItem.Name = "markierteToolStripMenuItem";
            this.markierteToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.markierteToolStripMenuItem.Text = "Selektierte";
            this.markierteToolStripMenuItem.Click += new System.EventHandler(this.excelMarkierteToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alleToolStripMenuItem1,
            this.selektierteToolStripMenuItem});
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.pDFToolStripMenuItem.Text = "PDF";
            // 
            // alleToolStripMenuItem1
            // 
            this.alleToolStripMenuItem1.Name = "alleToolStripMenuItem1";
            this.alleToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.alleToolStripMenuItem1.Text = "Alle";
            this.alleToolStripMenuItem1.Click += new System.EventHandler(this.alleToolStripMenuItem1_Click);
            // 
            // selektierteToolStripMenuItem
            // 
            this.selektierteToolStripMenuItem.Name = "selektierteToolStripMenuItem";
            this.selektierteToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.selektierteToolStripMenuItem.Text = "Selektierte";
            this.selektierteToolStripMenuItem.Click += new System.EventHandler(this.selektierteToolStripMenuItem_Click);
            // 
            // cToolStripMenuItem
            // 
            this.cToolStripMenuItem.Name = "cToolStripMenuItem";
            this.cToolStripMenuItem.Size = new System.Drawing.Size(281, 6);
            // 
            // markierteAnsehenToolStripMenuItem
            // 
            this.markierteAnsehenToolStripMenuItem.Name = "markierteAnsehenToolStripMenuItem";
            this.markierteAnsehenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.markierteAnsehenToolStripMenuItem.Text = "Markierte ansehen";
            this.markierteAnsehenToolStripMenuItem.Click += new System.EventHandler(this.markierteAnsehenToolStripMenuItem_Click);
            // 
            // markierteDruckenToolStripMenuItem
            // 
            this.markierteDruckenToolStripMenuItem.Name = "markierteDruckenToolStripMenuItem";
            this.markierteDruckenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.markierteDruckenToolStripMenuItem.Text = "Markierte drucken";
            this.markierteDruckenToolStripMenuItem.Click += new System.EventHandler(this.markierteDruckenToolStripMenuItem_Click);
            // 
            // nachrichtSendenToolStripMenuItem
            // 
            this.nachrichtSendenToolStripMenuItem.Name = "nachrichtSendenToolStripMenuItem";
            this.nachrichtSendenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.nachrichtSendenToolStripMenuItem.Text = "Nachricht senden";
            this.nachrichtSendenToolStripMenuItem.Click += new System.EventHandler(this.nachrichtSendenToolStripMenuItem_Click);
            // 
            // tToolStripMenuItem
            // 
            this.tToolStripMenuItem.Name = "tToolStripMenuItem";
            this.tToolStripMenuItem.Size = new System.Drawing.Size(281, 6);
            // 
            // unicaptureToolStripMenuItem
            // 
            this.unicaptureToolStripMenuItem.Name = "unicaptureToolStripMenuItem";
            this.unicaptureToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.unicaptureToolStripMenuItem.Text = "Unicapture";
            this.unicaptureToolStripMenuItem.Visible = false;
            this.unicaptureToolStripMenuItem.Click += new System.EventHandler(this.unicaptureToolStripMenuItem_Click);
            // 
            // verfolgenToolStripMenuItem
            // 
            this.verfolgenToolStripMenuItem.Name = "verfolgenToolStripMenuItem";
            this.verfolgenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.verfolgenToolStripMenuItem.Text = "Verfolgen";
            this.verfolgenToolStripMenuItem.Click += new System.EventHandler(this.verfolgenToolStripMenuItem_Click);
            this.verfolgenToolStripMenuItem.MouseLeave += new System.EventHandler(this.verfolgenToolStripMenuItem_MouseLeave);
            this.verfolgenToolStripMenuItem.MouseHover += new System.EventHandler(this.verfolgenToolStripMenuItem_MouseHover);
            // 
            // projektzugehörigkeitToolStripMenuItem
            // 
            this.projektzugehörigkeitToolStripMenuItem.Name = "projektzugehörigkeitToolStripMenuItem";
            this.projektzugehörigkeitToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.projektzugehörigkeitToolStripMenuItem.Text = "Projektzugehörigkeit";
            this.projektzugehörigkeitToolStripMenuItem.Click += new System.EventHandler(this.projektzugehörigkeitToolStripMenuItem_Click);
            // 
            // systemfelderAnzeigenToolStripMenuItem
            // 
            this.systemfelderAnzeigenToolStripMenuItem.Checked = true;
            this.systemfelderAnzeigenToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.systemfelderAnzeigenToolStripMenuItem.Name = "systemfelderAnzeigenToolStripMenuItem";
            this.systemfelderAnzeigenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.systemfelderAnzeigenToolStripMenuItem.Text = "Systemfelder anzeigen";
            this.systemfelderAnzeigenToolStripMenuItem.Click += new System.EventHandler(this.systemfelderAnzeigenToolStripMenuItem_Click);
            // 
            // dToolStripMenuItem
            // 
            this.dToolStripMenuItem.Name = "dToolStripMenuItem";
            this.dToolStripMenuItem.Size = new System.Drawing.Size(281, 6);
            // 
            // ausscheckenToolStripMenuItem
            // 
            this.ausscheckenToolStripMenuItem.Name = "ausscheckenToolStripMenuItem";
            this.ausscheckenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.ausscheckenToolStripMenuItem.Text = "Dokument extern bearbeiten";
            this.ausscheckenToolStripMenuItem.Click += new System.EventHandler(this.ausscheckenToolStripMenuItem_Click);
            // 
            // heftungBearbeitenToolStripMenuItem
            // 
            this.heftungBearbeitenToolStripMenuItem.Name = "heftungBearbeitenToolStripMenuItem";
            this.heftungBearbeitenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.heftungBearbeitenToolStripMenuItem.Text = "Heftung bearbeiten";
            this.heftungBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.heftungBearbeitenToolStripMenuItem_Click);
            // 
            // tsmiOrginale
            // 
            this.tsmiOrginale.Name = "tsmiOrginale";
            this.tsmiOrginale.Size = new System.Drawing.Size(284, 22);
            this.tsmiOrginale.Text = "Original";
            this.tsmiOrginale.Click += new System.EventHandler(this.tsmiOrginale_Click);
            // 
            // dateiHinzufügenToolStripMenuItem
            // 
            this.dateiHinzufügenToolStripMenuItem.Name = "dateiHinzufügenToolStripMenuItem";
            this.dateiHinzufügenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.dateiHinzufügenToolStripMenuItem.Text = "Datei hinzufügen";
            this.dateiHinzufügenToolStripMenuItem.Visible = false;
            this.dateiHinzufügenToolStripMenuItem.Click += new System.EventHandler(this.dateiHinzufügenToolStripMenuItem_Click);
            // 
            // tsmi_workflowAnsicht
            // 
            this.tsmi_workflowAnsicht.Name = "tsmi_workflowAnsicht";
            this.tsmi_workflowAnsicht.Size = new System.Drawing.Size(284, 22);
            this.tsmi_workflowAnsicht.Text = "Track Workflow";
            this.tsmi_workflowAnsicht.Click += new System.EventHandler(this.tsmi_workflowAnsicht_Click);
            // 
            // veröffentlichenToolStripMenuItem
            // 
            this.veröffentlichenToolStripMenuItem.Name = "veröffentlichenToolStripMenuItem";
            this.veröffentlichenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.veröffentlichenToolStripMenuItem.Text = "Veröffentlichen";
            this.veröffentlichenToolStripMenuItem.Click += new System.EventHandler(this.veröffentlichenToolStripMenuItem_Click);
            // 
            // wiedervorlageToolStripMenuItem
            // 
            this.wiedervorlageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alsVorgangToolStripMenuItem,
            this.alsMailToolStripMenuItem,
            this.alsDeepLinkToolStripMenuItem});
            this.wiedervorlageToolStripMenuItem.Name = "wiedervorlageToolStripMenuItem";
            this.wiedervorlageToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.wiedervorlageToolStripMenuItem.Text = "Wiedervorlage";
            // 
            // alsVorgangToolStripMenuItem
            // 
            this.alsVorgangToolStripMenuItem.Name = "alsVorgangToolStripMenuItem";
            this.alsVorgangToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.alsVorgangToolStripMenuItem.Text = "Als Vorgang";
            this.alsVorgangToolStripMenuItem.Click += new System.EventHandler(this.alsVorgangToolStripMenuItem_Click);
            // 
            // alsMailToolStripMenuItem
            // 
            this.alsMailToolStripMenuItem.Name = "alsMailToolStripMenuItem";
            this.alsMailToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.alsMailToolStripMenuItem.Text = "Als Mail";
            this.alsMailToolStripMenuItem.Click += new System.EventHandler(this.alsMailToolStripMenuItem_Click);
            // 
            // alsDeepLinkToolStripMenuItem
            // 
            this.alsDeepLinkToolStripMenuItem.Name = "alsDeepLinkToolStripMenuItem";
            this.alsDeepLinkToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.alsDeepLinkToolStripMenuItem.Text = "Als DeepLink";
            this.alsDeepLinkToolStripMenuItem.Click += new System.EventHandler(this.alsDeepLinkToolStripMenuItem_Click);
            // 
            // speichernUnterToolStripMenuItem
            // 
            this.speichernUnterToolStripMenuItem.Name = "speichernUnterToolStripMenuItem";
            this.speichernUnterToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.speichernUnterToolStripMenuItem.Text = "Speichern unter ...";
            this.speichernUnterToolStripMenuItem.Click += new System.EventHandler(this.speichernUnterToolStripMenuItem_Click);
            // 
            // tsmiCopyAsLincToClipboard
            // 
            this.tsmiCopyAsLincToClipboard.Name = "tsmiCopyAsLincToClipboard";
            this.tsmiCopyAsLincToClipboard.Size = new System.Drawing.Size(284, 22);
            this.tsmiCopyAsLincToClipboard.Text = "Als Link in die Zwischenablage kopieren";
            this.tsmiCopyAsLincToClipboard.Click += new System.EventHandler(this.TsmiCopyAsLincToClipboard_Click);
            // 
            // tsmi_VerlinkungAdd
            // 
            this.tsmi_VerlinkungAdd.Name = "tsmi_VerlinkungAdd";
            this.tsmi_VerlinkungAdd.Size = new System.Drawing.Size(284, 22);
            this.tsmi_VerlinkungAdd.Text = "Verlinkung hinzufügen...";
            this.tsmi_VerlinkungAdd.Click += new System.EventHandler(this.tsmi_VerlinkungAdd_Click);
            // 
            // tsmiShowChainDocs
            // 
            this.tsmiShowChainDocs.Name = "tsmiShowChainDocs";
            this.tsmiShowChainDocs.Size = new System.Drawing.Size(284, 22);
            this.tsmiShowChainDocs.Text = "Verlinkte Dokumente...";
            this.tsmiShowChainDocs.Click += new System.EventHandler(this.TsmiShowChainDocs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(281, 6);
            // 
            // sendenAlsEMailToolStripMenuItem
            // 
            this.sendenAlsEMailToolStripMenuItem.Name = "sendenAlsEMailToolStripMenuItem";
            this.sendenAlsEMailToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.sendenAlsEMailToolStripMenuItem.Text = "Senden als E-Mail ...";
            this.sendenAlsEMailToolStripMenuItem.Click += new System.EventHandler(this.sendenAlsEMailToolStripMenuItem_Click);
            // 
            // tsmi_SendAsWorkflow
            // 
            this.tsmi_SendAsWorkflow.Name = "tsmi_SendAsWorkflow";
            this.tsmi_SendAsWorkflow.Size = new System.Drawing.Size(284, 22);
            this.tsmi_SendAsWorkflow.Text = "Senden als Workflow...";
            this.tsmi_SendAsWorkflow.Click += new System.EventHandler(this.tsmi_SendAsWorkflow_Click);
            // 
            // sendenAlsExterneDMSToolStripMenuItem
            // 
            this.sendenAlsExterneDMSToolStripMenuItem.Name = "sendenAlsExterneDMSToolStripMenuItem";
            this.sendenAlsExterneDMSToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.sendenAlsExterneDMSToolStripMenuItem.Text = "Senden an externes DMS";
            this.sendenAlsExterneDMSToolStripMenuItem.Click += new System.EventHandler(this.sendenAlsExterneDMSToolStripMenuItem_Click);
            // 
            // ultraGridExcelExporter1
            // 
            this.ultraGridExcelExporter1.RowExporting += new Infragistics.Win.UltraWinGrid.ExcelExport.RowExportingEventHandler(this.ultraGridExcelExporter1_RowExporting);
            // 
            // ultraGridDocumentExporter1
            // 
            this.ultraGridDocumentExporter1.RowExporting += new System.EventHandler<Infragistics.Win.UltraWinGrid.DocumentExport.RowExportingEventArgs>(this.ultraGridDocumentExporter1_RowExporting);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.TrefferListe);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.versionReport);
            this.splitContainer1.Size = new System.Drawing.Size(605, 344);
            this.splitContainer1.SplitterDistance = 285;
            this.splitContainer1.TabIndex = 1;
            // 
            // versionReport
            // 
            appearance23.BackColor = System.Drawing.Color.White;
            appearance23.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance23.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.versionReport.DisplayLayout.AddNewBox.Appearance = appearance23;
            this.versionReport.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance24.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance24.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance24.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance24.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.versionReport.DisplayLayout.AddNewBox.ButtonAppearance = appearance24;
            this.versionReport.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.versionReport.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance25.BackColor = System.Drawing.Color.White;
            this.versionReport.DisplayLayout.Appearance = appearance25;
            appearance26.BackColor = System.Drawing.Color.Black;
            appearance26.FontData.Name = "Trebuchet MS";
            appearance26.FontData.SizeInPoints = 9F;
            appearance26.ForeColor = System.Drawing.Color.White;
            appearance26.TextHAlignAsString = "Center";
            this.versionReport.DisplayLayout.CaptionAppearance = appearance26;
            this.versionReport.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("versionReport.DisplayLayout.FixedHeaderOffImage")));
            this.versionReport.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("versionReport.DisplayLayout.FixedHeaderOnImage")));
            this.versionReport.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("versionReport.DisplayLayout.FixedRowOffImage")));
            this.versionReport.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("versionReport.DisplayLayout.FixedRowOnImage")));
            appearance27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance27.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
            appearance27.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance27.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.versionReport.DisplayLayout.GroupByBox.Appearance = appearance27;
            this.versionReport.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.versionReport.DisplayLayout.MaxColScrollRegions = 1;
            this.versionReport.DisplayLayout.MaxRowScrollRegions = 1;
            this.versionReport.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.versionReport.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.versionReport.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.versionReport.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.versionReport.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.versionReport.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.versionReport.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.versionReport.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance28.BackColor = System.Drawing.Color.Transparent;
            this.versionReport.DisplayLayout.Override.CardAreaAppearance = appearance28;
            appearance29.BorderColor = System.Drawing.Color.Transparent;
            appearance29.FontData.Name = "Verdana";
            this.versionReport.DisplayLayout.Override.CellAppearance = appearance29;
            appearance30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance30.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance29.ImageBackground")));
            appearance30.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance30.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.versionReport.DisplayLayout.Override.CellButtonAppearance = appearance30;
            this.versionReport.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance31.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.versionReport.DisplayLayout.Override.FilterCellAppearance = appearance31;
            appearance32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance32.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance31.ImageBackground")));
            appearance32.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this.versionReport.DisplayLayout.Override.FilterClearButtonAppearance = appearance32;
            appearance33.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance33.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this.versionReport.DisplayLayout.Override.FilterRowPromptAppearance = appearance33;
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance34.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance34.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance33.ImageBackground")));
            appearance34.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance34.TextHAlignAsString = "Left";
            appearance34.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.versionReport.DisplayLayout.Override.HeaderAppearance = appearance34;
            this.versionReport.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.versionReport.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance35.BorderColor = System.Drawing.Color.Transparent;
            this.versionReport.DisplayLayout.Override.RowAppearance = appearance35;
            appearance36.BackColor = System.Drawing.Color.White;
            this.versionReport.DisplayLayout.Override.RowSelectorAppearance = appearance36;
            appearance37.BorderColor = System.Drawing.Color.Transparent;
            appearance37.ForeColor = System.Drawing.Color.Black;
            this.versionReport.DisplayLayout.Override.SelectedCellAppearance = appearance37;
            appearance38.BorderColor = System.Drawing.Color.Transparent;
            appearance38.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance38.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance37.ImageBackground")));
            appearance38.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance38.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.versionReport.DisplayLayout.Override.SelectedRowAppearance = appearance38;
            this.versionReport.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance39.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance39.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.Appearance = appearance39;
            appearance40.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance39.ImageBackground")));
            appearance40.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook2.AppearanceHorizontal = appearance40;
            appearance41.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance40.ImageBackground")));
            appearance41.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance41.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.AppearanceVertical = appearance41;
            appearance42.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance41.ImageBackground")));
            appearance42.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook2.TrackAppearanceHorizontal = appearance42;
            appearance43.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance42.ImageBackground")));
            appearance43.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance43.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.TrackAppearanceVertical = appearance43;
            this.versionReport.DisplayLayout.ScrollBarLook = scrollBarLook2;
            this.versionReport.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.versionReport.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.versionReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.versionReport.Location = new System.Drawing.Point(0, 0);
            this.versionReport.Name = "versionReport";
            this.versionReport.Size = new System.Drawing.Size(605, 55);
            this.versionReport.TabIndex = 1;
            this.versionReport.Text = "Revision";
            this.versionReport.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.versionReport.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.versionReport_InitializeLayout);
            this.versionReport.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.InitializeRow);
            this.versionReport.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.UltraGrid_DoubleClickRow);
            this.versionReport.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UltraGrid_KeyPress);
            this.versionReport.MouseDown += new System.Windows.Forms.MouseEventHandler(ultraGrid_MouseDown);
            // 
            // SearchReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SearchReport";
            this.Size = new System.Drawing.Size(605, 344);
            ((System.ComponentModel.ISupportInitialize)(this.TrefferListe)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.versionReport)).EndInit();
            this.ResumeLayout(false);
    }  
    #endregion
    #endregion
  }
}
