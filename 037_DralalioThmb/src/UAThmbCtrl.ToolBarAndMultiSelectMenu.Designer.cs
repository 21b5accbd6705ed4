namespace Dralalio.Thmb
{
    partial class UAThmbCtrl
    {
  
        private void InitializeComponentPart2()
        {
            // 
            // tsbExpandAll
            // 
            this.tsbExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExpandAll.Name = "tsbExpandAll";
            this.tsbExpandAll.Size = new System.Drawing.Size(23, 22);
            this.tsbExpandAll.Text = "Ausklappen";
            this.tsbExpandAll.Click += new System.EventHandler(this.tsbExpandAll_Click);
            // 
            // tsddb_ThumbSelect
            // 
            this.tsddb_ThumbSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddb_ThumbSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_Without_Thmb,
            this.tsmi_WhithSmallThumb,
            this.tsmi_WithBigThumb,
            this.tsmi_Without_Thmb_Without_Tooltip,
            this.tsmiTootipZoomFactor});
            this.tsddb_ThumbSelect.Image = global::Dralalio.Thmb.Properties.Resources.ansicht_blau1;
            this.tsddb_ThumbSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddb_ThumbSelect.Name = "tsddb_ThumbSelect";
            this.tsddb_ThumbSelect.Size = new System.Drawing.Size(29, 22);
            this.tsddb_ThumbSelect.Text = "Ansicht";
            this.tsddb_ThumbSelect.ToolTipText = "Ansicht";
            // 
            // tsmi_Without_Thmb
            // 
            this.tsmi_Without_Thmb.Name = "tsmi_Without_Thmb";
            this.tsmi_Without_Thmb.Size = new System.Drawing.Size(237, 22);
            this.tsmi_Without_Thmb.Text = "Ohne Vorschaubild";
            this.tsmi_Without_Thmb.Click += new System.EventHandler(this.tsmi_Without_Thmb_Click);
            // 
            // tsmi_WhithSmallThumb
            // 
            this.tsmi_WhithSmallThumb.Name = "tsmi_WhithSmallThumb";
            this.tsmi_WhithSmallThumb.Size = new System.Drawing.Size(237, 22);
            this.tsmi_WhithSmallThumb.Text = "Kleines Vorschaubild";
            this.tsmi_WhithSmallThumb.Click += new System.EventHandler(this.tsmi_WhithSmallThumb_Click);
            // 
            // tsmi_WithBigThumb
            // 
            this.tsmi_WithBigThumb.Name = "tsmi_WithBigThumb";
            this.tsmi_WithBigThumb.Size = new System.Drawing.Size(237, 22);
            this.tsmi_WithBigThumb.Text = "Großes Vorschaubild";
            this.tsmi_WithBigThumb.Visible = false;
            this.tsmi_WithBigThumb.Click += new System.EventHandler(this.tsmi_WithBigThumb_Click);
            // 
            // tsmi_Without_Thmb_Without_Tooltip
            // 
            this.tsmi_Without_Thmb_Without_Tooltip.Name = "tsmi_Without_Thmb_Without_Tooltip";
            this.tsmi_Without_Thmb_Without_Tooltip.Size = new System.Drawing.Size(237, 22);
            this.tsmi_Without_Thmb_Without_Tooltip.Text = "Ohne Vorschaubild und Tooltip";
            this.tsmi_Without_Thmb_Without_Tooltip.Click += new System.EventHandler(this.tsmi_Without_Thmb_Without_Tooltip_Click);
            // 
            // tsmiTootipZoomFactor
            // 
            this.tsmiTootipZoomFactor.Name = "tsmiTootipZoomFactor";
            this.tsmiTootipZoomFactor.Size = new System.Drawing.Size(237, 22);
            this.tsmiTootipZoomFactor.Text = "Tooltip Vergrößerungsfaktor...";
            this.tsmiTootipZoomFactor.Click += new System.EventHandler(this.tsmiTootipZoomFactor_Click);
            // 
            // tsbFilter
            // 
            this.tsbFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_FilterStateRed,
            this.tsmi_FilterStateYellow,
            this.tsmi_FilterStateGreen,
            this.toolStripSeparator3,
            this.tsmi_FilterLocked,
            this.tsmi_FilterExportedFibu,
            this.tsmi_FilterExportedDMS,
            this.tsmi_FilterArchived,
            this.tsmi_FilterFixiert,
            this.toolStripSeparator4,
            this.tsmi_FilterZUGFeRD,
            this.tsmi_FilterXRechnung,
            this.toolStripSeparator16,
            this.tsmi_FilterReadOnly,
            this.tsmi_FilterNoFilter,
            this.toolStripSeparator17,
            this.tsmi_ShowCustomFilter});
            this.tsbFilter.Image = global::Dralalio.Thmb.Properties.Resources.Trichter3;
            this.tsbFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFilter.Name = "tsbFilter";
            this.tsbFilter.Size = new System.Drawing.Size(29, 22);
            this.tsbFilter.Text = "Filter";
            // 
            // tsmi_FilterStateRed
            // 
            this.tsmi_FilterStateRed.CheckOnClick = true;
            this.tsmi_FilterStateRed.Name = "tsmi_FilterStateRed";
            this.tsmi_FilterStateRed.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterStateRed.Text = "Rot";
            this.tsmi_FilterStateRed.Click += new System.EventHandler(this.tsmi_FilterStateRed_Click);
            // 
            // tsmi_FilterStateYellow
            // 
            this.tsmi_FilterStateYellow.CheckOnClick = true;
            this.tsmi_FilterStateYellow.Name = "tsmi_FilterStateYellow";
            this.tsmi_FilterStateYellow.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterStateYellow.Text = "Gelb";
            this.tsmi_FilterStateYellow.Click += new System.EventHandler(this.tsmi_FilterStateYellow_Click);
            // 
            // tsmi_FilterStateGreen
            // 
            this.tsmi_FilterStateGreen.CheckOnClick = true;
            this.tsmi_FilterStateGreen.Name = "tsmi_FilterStateGreen";
            this.tsmi_FilterStateGreen.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterStateGreen.Text = "Grün";
            this.tsmi_FilterStateGreen.Click += new System.EventHandler(this.tsmi_FilterStateGreen_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(181, 6);
            // 
            // tsmi_FilterLocked
            // 
            this.tsmi_FilterLocked.CheckOnClick = true;
            this.tsmi_FilterLocked.Name = "tsmi_FilterLocked";
            this.tsmi_FilterLocked.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterLocked.Text = "Gesperrt";
            this.tsmi_FilterLocked.Click += new System.EventHandler(this.tsmi_FilterLocked_Click);
            // 
            // tsmi_FilterExportedFibu
            // 
            this.tsmi_FilterExportedFibu.CheckOnClick = true;
            this.tsmi_FilterExportedFibu.Name = "tsmi_FilterExportedFibu";
            this.tsmi_FilterExportedFibu.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterExportedFibu.Text = "Exportiert FiBu";
            this.tsmi_FilterExportedFibu.Click += new System.EventHandler(this.tsmi_FilterExportedFibu_Click);
            // 
            // tsmi_FilterExportedDMS
            // 
            this.tsmi_FilterExportedDMS.CheckOnClick = true;
            this.tsmi_FilterExportedDMS.Name = "tsmi_FilterExportedDMS";
            this.tsmi_FilterExportedDMS.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterExportedDMS.Text = "Exportiert DMS";
            this.tsmi_FilterExportedDMS.Click += new System.EventHandler(this.tsmi_FilterExportedDMS_Click);
            // 
            // tsmi_FilterArchived
            // 
            this.tsmi_FilterArchived.CheckOnClick = true;
            this.tsmi_FilterArchived.Name = "tsmi_FilterArchived";
            this.tsmi_FilterArchived.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterArchived.Text = "Archiviert";
            this.tsmi_FilterArchived.Click += new System.EventHandler(this.tsmi_FilterArchived_Click);
            // 
            // tsmi_FilterFixiert
            // 
            this.tsmi_FilterFixiert.CheckOnClick = true;
            this.tsmi_FilterFixiert.Name = "tsmi_FilterFixiert";
            this.tsmi_FilterFixiert.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterFixiert.Text = "Fixiert";
            this.tsmi_FilterFixiert.Click += new System.EventHandler(this.tsmi_FilterFixiert_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(181, 6);
            // 
            // tsmi_FilterReadOnly
            // 
            this.tsmi_FilterReadOnly.CheckOnClick = true;
            this.tsmi_FilterReadOnly.Name = "tsmi_FilterReadOnly";
            this.tsmi_FilterReadOnly.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterReadOnly.Text = "Schreibgeschützt";
            this.tsmi_FilterReadOnly.Visible = false;
            this.tsmi_FilterReadOnly.Click += new System.EventHandler(this.tsmiFilterReadOnly_Click);
            // 
            // tsmi_FilterNoFilter
            // 
            this.tsmi_FilterNoFilter.CheckOnClick = true;
            this.tsmi_FilterNoFilter.Name = "tsmi_FilterNoFilter";
            this.tsmi_FilterNoFilter.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterNoFilter.Text = "Alles zeigen";
            this.tsmi_FilterNoFilter.Click += new System.EventHandler(this.tsmiFilterNoFilter_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(181, 6);
            // 
            // tsmi_ShowCustomFilter
            // 
            this.tsmi_ShowCustomFilter.CheckOnClick = true;
            this.tsmi_ShowCustomFilter.Name = "tsmi_ShowCustomFilter";
            this.tsmi_ShowCustomFilter.Size = new System.Drawing.Size(184, 22);
            this.tsmi_ShowCustomFilter.Text = "Index-Filter anzeigen";
            this.tsmi_ShowCustomFilter.Click += new System.EventHandler(this.tsmi_ShowCustomFilter_Click);
            // 
            // tsbWatcher
            // 
            this.tsbWatcher.AutoToolTip = false;
            this.tsbWatcher.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbWatcher.Image = global::Dralalio.Thmb.Properties.Resources.ueberwachungsstapel;
            this.tsbWatcher.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbWatcher.Name = "tsbWatcher";
            this.tsbWatcher.Size = new System.Drawing.Size(23, 22);
            this.tsbWatcher.Text = "Überwachungspfade";
            this.tsbWatcher.ToolTipText = "Überwachungspfade";
            this.tsbWatcher.Visible = false;
            this.tsbWatcher.Click += new System.EventHandler(this.tsbWatcher_Click);
            // 
            // tsbdJumpto
            // 
            this.tsbdJumpto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbdJumpto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tcmiFirstPageSack,
            this.tsmiLastPageStack,
            this.toolStripSeparator12,
            this.tsmiFirstPegeFolder,
            this.tsmiLastPageFolder,
            this.toolStripSeparator14,
            this.tsmiFirstPageDoc,
            this.tsmiLastPageDoc});
            this.tsbdJumpto.Image = global::Dralalio.Thmb.Properties.Resources.JumpTo_Blue16x16;
            this.tsbdJumpto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbdJumpto.Name = "tsbdJumpto";
            this.tsbdJumpto.Size = new System.Drawing.Size(29, 22);
            this.tsbdJumpto.Text = "toolStripDropDownButton1";
            this.tsbdJumpto.ToolTipText = "Springen auf";
            // 
            // tcmiFirstPageSack
            // 
            this.tcmiFirstPageSack.Name = "tcmiFirstPageSack";
            this.tcmiFirstPageSack.Size = new System.Drawing.Size(232, 22);
            this.tcmiFirstPageSack.Text = "Erste Seite im Stapel";
            this.tcmiFirstPageSack.Click += new System.EventHandler(this.tcmiFirstPageSack_Click);
            // 
            // tsmiLastPageStack
            // 
            this.tsmiLastPageStack.Name = "tsmiLastPageStack";
            this.tsmiLastPageStack.Size = new System.Drawing.Size(232, 22);
            this.tsmiLastPageStack.Text = "Letzte Seite im Stapel";
            this.tsmiLastPageStack.Click += new System.EventHandler(this.tsmiLastPageStack_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(229, 6);
            // 
            // tsmiFirstPegeFolder
            // 
            this.tsmiFirstPegeFolder.Name = "tsmiFirstPegeFolder";
            this.tsmiFirstPegeFolder.Size = new System.Drawing.Size(232, 22);
            this.tsmiFirstPegeFolder.Text = "Erste Seite in der Mappe";
            this.tsmiFirstPegeFolder.Click += new System.EventHandler(this.tsmiFirstPegeFolder_Click);
            // 
            // tsmiLastPageFolder
            // 
            this.tsmiLastPageFolder.Name = "tsmiLastPageFolder";
            this.tsmiLastPageFolder.Size = new System.Drawing.Size(232, 22);
            this.tsmiLastPageFolder.Text = "Letzte Seite in der Mappe";
            this.tsmiLastPageFolder.Click += new System.EventHandler(this.tsmiLastPageFolder_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(229, 6);
            // 
            // tsmiFirstPageDoc
            // 
            this.tsmiFirstPageDoc.Name = "tsmiFirstPageDoc";
            this.tsmiFirstPageDoc.Size = new System.Drawing.Size(232, 22);
            this.tsmiFirstPageDoc.Text = "Erste Seite in dem Dokument";
            this.tsmiFirstPageDoc.Click += new System.EventHandler(this.tsmiFirstPageDokument_Click);
            // 
            // tsmiLastPageDoc
            // 
            this.tsmiLastPageDoc.Name = "tsmiLastPageDoc";
            this.tsmiLastPageDoc.Size = new System.Drawing.Size(232, 22);
            this.tsmiLastPageDoc.Text = "Letzte Seite in dem Dokument";
            this.tsmiLastPageDoc.Click += new System.EventHandler(this.tsmiLastPageDoc_Click);
            // 
            // tsbAppendSelectedToPreviousDoc
            // 
            this.tsbAppendSelectedToPreviousDoc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAppendSelectedToPreviousDoc.Enabled = false;
            this.tsbAppendSelectedToPreviousDoc.Image = global::Dralalio.Thmb.Properties.Resources.AppendPages16;
            this.tsbAppendSelectedToPreviousDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAppendSelectedToPreviousDoc.Name = "tsbAppendSelectedToPreviousDoc";
            this.tsbAppendSelectedToPreviousDoc.Size = new System.Drawing.Size(23, 22);
            this.tsbAppendSelectedToPreviousDoc.Text = "An vorhergehende Heftung anhängen";
            this.tsbAppendSelectedToPreviousDoc.Click += new System.EventHandler(this.tsbAppendSelectedToPreviousDoc_Click);
            // 
            // tsbtnStackTransfer
            // 
            this.tsbtnStackTransfer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnStackTransfer.Image = global::Dralalio.Thmb.Properties.Resources.StackTransfer16;
            this.tsbtnStackTransfer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnStackTransfer.Name = "tsbtnStackTransfer";
            this.tsbtnStackTransfer.Size = new System.Drawing.Size(23, 22);
            this.tsbtnStackTransfer.Text = "Stapeltransfer";
            this.tsbtnStackTransfer.Click += new System.EventHandler(this.tsbtnStackTransfer_Click);
            // 
            // ultraPrintPreviewControl1
            // 
            this.ultraPrintPreviewControl1.BackColorInternal = System.Drawing.SystemColors.ControlDark;
            this.ultraPrintPreviewControl1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ultraPrintPreviewControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraPrintPreviewControl1.Name = "ultraPrintPreviewControl1";
            this.ultraPrintPreviewControl1.Size = new System.Drawing.Size(100, 100);
            this.ultraPrintPreviewControl1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolStripCustomFilter, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ThmbTree, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(229, 193);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // toolStripCustomFilter
            // 
            this.toolStripCustomFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripCustomFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxCustomFilter,
            this.toolStripTextBoxCustomFilter,
            this.toolStripButtonClearCustomFilter});
            this.toolStripCustomFilter.Location = new System.Drawing.Point(0, 25);
            this.toolStripCustomFilter.Name = "toolStripCustomFilter";
            this.toolStripCustomFilter.Size = new System.Drawing.Size(320, 25);
            this.toolStripCustomFilter.TabIndex = 2;
            this.toolStripCustomFilter.Text = "toolStrip2";
            this.toolStripCustomFilter.Visible = false;
            // 
            // toolStripComboBoxCustomFilter
            // 
            this.toolStripComboBoxCustomFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxCustomFilter.Name = "toolStripComboBoxCustomFilter";
            this.toolStripComboBoxCustomFilter.Size = new System.Drawing.Size(130, 25);
            this.toolStripComboBoxCustomFilter.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxCustomFilter_SelectedIndexChanged);
            // 
            // toolStripTextBoxCustomFilter
            // 
            this.toolStripTextBoxCustomFilter.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStripTextBoxCustomFilter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(30)))), ((int)(((byte)(0)))));
            this.toolStripTextBoxCustomFilter.MaxLength = 50;
            this.toolStripTextBoxCustomFilter.Name = "toolStripTextBoxCustomFilter";
            this.toolStripTextBoxCustomFilter.Size = new System.Drawing.Size(120, 25);
            this.toolStripTextBoxCustomFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxCustomFilter_KeyUp);
            // 
            // toolStripButtonClearCustomFilter
            // 
            this.toolStripButtonClearCustomFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClearCustomFilter.Image = global::Dralalio.Thmb.Properties.Resources.ResetFilterAll;
            this.toolStripButtonClearCustomFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonClearCustomFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearCustomFilter.Name = "toolStripButtonClearCustomFilter";
            this.toolStripButtonClearCustomFilter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonClearCustomFilter.Text = "Filtertext löschen";
            this.toolStripButtonClearCustomFilter.Click += new System.EventHandler(this.toolStripButtonClearCustomFilter_Click);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.AutoPopDelay = 2500;
            this.ultraToolTipManager1.ContainingControl = this;
            this.ultraToolTipManager1.InitialDelay = 12000;
            // 
            // cmsMultiSelect
            // 
            this.cmsMultiSelect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFoulders,
            this.tsmiDocuments,
            this.tsmiPages,
            this.toolStripSeparator13,
            this.tsmiSelectAll_Mult,
            this.tsmiRefreshTree_Mult});
            this.cmsMultiSelect.Name = "cmsMultiSelect";
            this.cmsMultiSelect.Size = new System.Drawing.Size(194, 120);
            // 
            // tsmiFoulders
            // 
            this.tsmiFoulders.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDel_Folder_Mult,
            this.tsmiMerge_Folder_Mult,
            this.tsmiEditPages_Folder_Mult,
            this.tss01_Folder_Mult,
            this.tsmiValidateXRKosit_Folder_Mult,
            this.tsmiDoOCR_Folder_Mult,
            this.tsmiDelOcr_Folder_Mult,
            this.tsmiToCategorize_Folder_Mult,
            this.tsmiToAnalyze_Folder_Mult,
            this.tsmiDoArchive_Folder_Mult,
            this.tss02_Folder_Mult,
            this.tsmiPrint_Folder_Mult,
            this.tsmiSaveAs_Folder_Mult,
            this.tsmiSendAs_Folder_Mult,
            this.tsmiExportAs_Folder_Mult,
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Folder,
            this.tsmiSEPATransfer_Folder_Mult});
            this.tsmiFoulders.Name = "tsmiFoulders";
            this.tsmiFoulders.Size = new System.Drawing.Size(193, 22);
            this.tsmiFoulders.Text = "Mappen";
            this.tsmiFoulders.DropDownOpening += new System.EventHandler(this.tsmiFoulders_DropDownOpening);
            this.tsmiFoulders.EnabledChanged += new System.EventHandler(this.tsmiFoulders_EnabledChanged);
            // 
            // tsmiDel_Folder_Mult
            // 
            this.tsmiDel_Folder_Mult.Name = "tsmiDel_Folder_Mult";
            this.tsmiDel_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiDel_Folder_Mult.Text = "Löschen";
            this.tsmiDel_Folder_Mult.Click += new System.EventHandler(this.tsmiDel_Folder_Mult_Click);
            // 
            // tsmiMerge_Folder_Mult
            // 
            this.tsmiMerge_Folder_Mult.Name = "tsmiMerge_Folder_Mult";
            this.tsmiMerge_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiMerge_Folder_Mult.Text = "Zusammenführen";
            this.tsmiMerge_Folder_Mult.Click += new System.EventHandler(this.tsmiMerge_Folder_Mult_Click);
            // 
            // tsmiEditPages_Folder_Mult
            // 
            this.tsmiEditPages_Folder_Mult.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDelEptyPages_Folder_Mult,
            this.tsmiErectAndSaveAllPages_Folder_Mult,
            this.tsmiRotateAndSaveRight_Folder_Mult,
            this.tsmiRotateAndSaveLeft_Folder_Mult});
            this.tsmiEditPages_Folder_Mult.Name = "tsmiEditPages_Folder_Mult";
            this.tsmiEditPages_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiEditPages_Folder_Mult.Text = "Seiten bearbeiten";
            this.tsmiEditPages_Folder_Mult.DropDownOpening += new System.EventHandler(this.tsmiEditPages_Folder_Mult_DropDownOpening);
            this.tsmiEditPages_Folder_Mult.EnabledChanged += new System.EventHandler(this.tsmiEditPages_Folder_Mult_EnabledChanged);
            // 
            // tsmiDelEptyPages_Folder_Mult
            // 
            this.tsmiDelEptyPages_Folder_Mult.Name = "tsmiDelEptyPages_Folder_Mult";
            this.tsmiDelEptyPages_Folder_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiDelEptyPages_Folder_Mult.Text = "Leerseiten entfernen";
            this.tsmiDelEptyPages_Folder_Mult.Click += new System.EventHandler(this.tsmiDelEptyPages_Folder_Click);
            // 
            // tsmiErectAndSaveAllPages_Folder_Mult
            // 
            this.tsmiErectAndSaveAllPages_Folder_Mult.Name = "tsmiErectAndSaveAllPages_Folder_Mult";
            this.tsmiErectAndSaveAllPages_Folder_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiErectAndSaveAllPages_Folder_Mult.Text = "Aufrichten und speichern";
            this.tsmiErectAndSaveAllPages_Folder_Mult.Click += new System.EventHandler(this.tsmiErectAndSaveAllPages_Folder_Click);
            // 
            // tsmiRotateAndSaveRight_Folder_Mult
            // 
            this.tsmiRotateAndSaveRight_Folder_Mult.Name = "tsmiRotateAndSaveRight_Folder_Mult";
            this.tsmiRotateAndSaveRight_Folder_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveRight_Folder_Mult.Text = "Rechts drehen und speichern";
            this.tsmiRotateAndSaveRight_Folder_Mult.Click += new System.EventHandler(this.tsmiRotateAndSaveRight_Folder_Click);
            // 
            // tsmiRotateAndSaveLeft_Folder_Mult
            // 
            this.tsmiRotateAndSaveLeft_Folder_Mult.Name = "tsmiRotateAndSaveLeft_Folder_Mult";
            this.tsmiRotateAndSaveLeft_Folder_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveLeft_Folder_Mult.Text = "Links drehen und speichern";
            this.tsmiRotateAndSaveLeft_Folder_Mult.Click += new System.EventHandler(this.tsmiRotateAndSaveLeft_Folder_Click);
            // 
            // tss01_Folder_Mult
            // 
            this.tss01_Folder_Mult.Name = "tss01_Folder_Mult";
            this.tss01_Folder_Mult.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiValidateXRKosit_Folder_Mult
            // 
            this.tsmiValidateXRKosit_Folder_Mult.Name = "tsmiValidateXRKosit_Folder_Mult";
            this.tsmiValidateXRKosit_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiValidateXRKosit_Folder_Mult.Text = "Validieren (E-Rechnung)";
            this.tsmiValidateXRKosit_Folder_Mult.Click += new System.EventHandler(this.tsmiValidateXRKosit_Folder_Mult_Click);
            // 
            // tsmiDoOCR_Folder_Mult
            // 
            this.tsmiDoOCR_Folder_Mult.Name = "tsmiDoOCR_Folder_Mult";
            this.tsmiDoOCR_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiDoOCR_Folder_Mult.Text = "Texte erkennen";
            this.tsmiDoOCR_Folder_Mult.Click += new System.EventHandler(this.tsmiDoOCR_Folder_Mult_Click);
            // 
            // tsmiDelOcr_Folder_Mult
            // 
            this.tsmiDelOcr_Folder_Mult.Name = "tsmiDelOcr_Folder_Mult";
            this.tsmiDelOcr_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiDelOcr_Folder_Mult.Text = "Erkannte Texte löschen";
            this.tsmiDelOcr_Folder_Mult.Click += new System.EventHandler(this.tsmiDelOcr_Folder_Click);
            // 
            // tsmiToCategorize_Folder_Mult
            // 
            this.tsmiToCategorize_Folder_Mult.Name = "tsmiToCategorize_Folder_Mult";
            this.tsmiToCategorize_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiToCategorize_Folder_Mult.Text = "Klassifizieren";
            this.tsmiToCategorize_Folder_Mult.Click += new System.EventHandler(this.tsmiToCategorize_Folder_Mult_Click);
            // 
            // tsmiToAnalyze_Folder_Mult
            // 
            this.tsmiToAnalyze_Folder_Mult.Name = "tsmiToAnalyze_Folder_Mult";
            this.tsmiToAnalyze_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiToAnalyze_Folder_Mult.Text = "Analysieren";
            this.tsmiToAnalyze_Folder_Mult.Click += new System.EventHandler(this.tsmiToAnalyze_Folder_Click);
            // 
            // tsmiDoArchive_Folder_Mult
            // 
            this.tsmiDoArchive_Folder_Mult.Name = "tsmiDoArchive_Folder_Mult";
            this.tsmiDoArchive_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiDoArchive_Folder_Mult.Text = "Archivieren";
            this.tsmiDoArchive_Folder_Mult.Click += new System.EventHandler(this.tsmiDoArchive_Folder_Click);
            // 
            // tss02_Folder_Mult
            // 
            this.tss02_Folder_Mult.Name = "tss02_Folder_Mult";
            this.tss02_Folder_Mult.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiPrint_Folder_Mult
            // 
            this.tsmiPrint_Folder_Mult.Name = "tsmiPrint_Folder_Mult";
            this.tsmiPrint_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiPrint_Folder_Mult.Text = "Drucken...";
            this.tsmiPrint_Folder_Mult.Click += new System.EventHandler(this.tsmiPrint_Folder_Mult_Click);
            // 
            // tsmiSaveAs_Folder_Mult
            // 
            this.tsmiSaveAs_Folder_Mult.Name = "tsmiSaveAs_Folder_Mult";
            this.tsmiSaveAs_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiSaveAs_Folder_Mult.Text = "Speichern unter...";
            this.tsmiSaveAs_Folder_Mult.Click += new System.EventHandler(this.tsmiSaveAs_Folder_Mult_Click);
            // 
            // tsmiSendAs_Folder_Mult
            // 
            this.tsmiSendAs_Folder_Mult.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDmsVorgangErstellen_Folder_Mult,
            this.tsmiSendAsJob_Folder_Mult,
            this.TssBeforeWorkFlow_Folder_Mult,
            this.tsmi_StandardWorkflow_Folder_Mult,
            this.tsmi_KreditorWorkflow_Folder_Mult,
            this.tsmi_workflowMitExternemBenutzer_Folder_Mult,
            this.tsmiWorkflowServer_Folder_Mult,
            this.tsmiUCOrdnerWF_Folder_Mult,
            this.tssBeforeEMail_Folder_Mult,
            this.tsmiSendAsEMail_Folder_Mult});
            this.tsmiSendAs_Folder_Mult.Name = "tsmiSendAs_Folder_Mult";
            this.tsmiSendAs_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiSendAs_Folder_Mult.Text = "Senden als";
            this.tsmiSendAs_Folder_Mult.EnabledChanged += new System.EventHandler(this.tsmiSendAs_Folder_Mult_EnabledChanged);
            // 
            // tsmiDmsVorgangErstellen_Folder_Mult
            // 
            this.tsmiDmsVorgangErstellen_Folder_Mult.Name = "tsmiDmsVorgangErstellen_Folder_Mult";
            this.tsmiDmsVorgangErstellen_Folder_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiDmsVorgangErstellen_Folder_Mult.Text = "Vorgang...";
            this.tsmiDmsVorgangErstellen_Folder_Mult.Click += new System.EventHandler(this.tsmiDmsVorgangErstellen_Folder_Mult_Click);
            // 
            // tsmiSendAsJob_Folder_Mult
            // 
            this.tsmiSendAsJob_Folder_Mult.Name = "tsmiSendAsJob_Folder_Mult";
            this.tsmiSendAsJob_Folder_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsJob_Folder_Mult.Text = "Jobs...";
            this.tsmiSendAsJob_Folder_Mult.Click += new System.EventHandler(this.tsmiSendAsJob_Folder_Mult_Click);
            // 
            // TssBeforeWorkFlow_Folder_Mult
            // 
            this.TssBeforeWorkFlow_Folder_Mult.Name = "TssBeforeWorkFlow_Folder_Mult";
            this.TssBeforeWorkFlow_Folder_Mult.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmi_StandardWorkflow_Folder_Mult
            // 
            this.tsmi_StandardWorkflow_Folder_Mult.Name = "tsmi_StandardWorkflow_Folder_Mult";
            this.tsmi_StandardWorkflow_Folder_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmi_StandardWorkflow_Folder_Mult.Text = "Standardworkflow";
            this.tsmi_StandardWorkflow_Folder_Mult.Click += new System.EventHandler(this.tsmi_StandardWorkflow_Folder_Mult_Click);
            // 
            // tsmi_KreditorWorkflow_Folder_Mult
            // 
            this.tsmi_KreditorWorkflow_Folder_Mult.Name = "tsmi_KreditorWorkflow_Folder_Mult";
            this.tsmi_KreditorWorkflow_Folder_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmi_KreditorWorkflow_Folder_Mult.Text = "kontoabhängiger Workflow";
            this.tsmi_KreditorWorkflow_Folder_Mult.Click += new System.EventHandler(this.tsmi_KreditorWorkflow_Folder_Mult_Click);
            // 
            // tsmi_workflowMitExternemBenutzer_Folder_Mult
            // 
            this.tsmi_workflowMitExternemBenutzer_Folder_Mult.Name = "tsmi_workflowMitExternemBenutzer_Folder_Mult";
            this.tsmi_workflowMitExternemBenutzer_Folder_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmi_workflowMitExternemBenutzer_Folder_Mult.Text = "Workflow mit externem Benutzer...";
            this.tsmi_workflowMitExternemBenutzer_Folder_Mult.Click += new System.EventHandler(this.tsmi_workflowMitExternemBenutzer_Folder_Mult_Click);
            // 
            // tsmiWorkflowServer_Folder_Mult
            // 
            this.tsmiWorkflowServer_Folder_Mult.Name = "tsmiWorkflowServer_Folder_Mult";
            this.tsmiWorkflowServer_Folder_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiWorkflowServer_Folder_Mult.Text = "Workflow...";
            this.tsmiWorkflowServer_Folder_Mult.Click += new System.EventHandler(this.tsmiWorkflowServer_Folder_Mult_Click);
            // 
            // tsmiUCOrdnerWF_Folder_Mult
            // 
            this.tsmiUCOrdnerWF_Folder_Mult.Name = "tsmiUCOrdnerWF_Folder_Mult";
            this.tsmiUCOrdnerWF_Folder_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiUCOrdnerWF_Folder_Mult.Text = "ordnerabhängige Workflows";
            this.tsmiUCOrdnerWF_Folder_Mult.Click += new System.EventHandler(this.tsmiUCOrdnerWF_Folder_Mult_Click);
            // 
            // tssBeforeEMail_Folder_Mult
            // 
            this.tssBeforeEMail_Folder_Mult.Name = "tssBeforeEMail_Folder_Mult";
            this.tssBeforeEMail_Folder_Mult.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmiSendAsEMail_Folder_Mult
            // 
            this.tsmiSendAsEMail_Folder_Mult.Name = "tsmiSendAsEMail_Folder_Mult";
            this.tsmiSendAsEMail_Folder_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsEMail_Folder_Mult.Text = "E-Mail...";
            this.tsmiSendAsEMail_Folder_Mult.Click += new System.EventHandler(this.tsmiSendAsEMail_Folder_Mult_Click);
            // 
            // tsmiExportAs_Folder_Mult
            // 
            this.tsmiExportAs_Folder_Mult.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExportAsXML_Folder_Mult,
            this.tsmiExporAsUDD2_Folder_Mult,
            this.tsmiKVK_MULTI_Folder,
            this.tsmiExportAsCSV_Folder_Mult,
            this.tsmiExportAsDatevXML_Folder_Mult,
            this.tsmiExportAsSapCSV_Folder_Mult,
            this.tsmiExportAsKathagoCSV_Folder_Mult,
            this.tsmiWareneingangCSV_Folder_Mult,
            this.tsmiDatevRechnungswesenPro_Folder_Mult,
            this.tsmiExportAsDatevConnect_Folder_Mult,
            this.tsmiExportAsGetMyInvoice_Folder_Mult});
            this.tsmiExportAs_Folder_Mult.Name = "tsmiExportAs_Folder_Mult";
            this.tsmiExportAs_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiExportAs_Folder_Mult.Text = "Export";
            this.tsmiExportAs_Folder_Mult.EnabledChanged += new System.EventHandler(this.tsmiExportAs_Folder_Mult_EnabledChanged);
            // 
            // tsmiExportAsXML_Folder_Mult
            // 
            this.tsmiExportAsXML_Folder_Mult.Name = "tsmiExportAsXML_Folder_Mult";
            this.tsmiExportAsXML_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsXML_Folder_Mult.Text = "XML";
            this.tsmiExportAsXML_Folder_Mult.Click += new System.EventHandler(this.tsmiExportAsXML_Folder_Mult_Click);
            // 
            // tsmiExporAsUDD2_Folder_Mult
            // 
            this.tsmiExporAsUDD2_Folder_Mult.Name = "tsmiExporAsUDD2_Folder_Mult";
            this.tsmiExporAsUDD2_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExporAsUDD2_Folder_Mult.Text = "Austauschdatei";
            this.tsmiExporAsUDD2_Folder_Mult.Click += new System.EventHandler(this.tsmiExportAsUDD2_Folder_Mult_Click);
            // 
            // tsmiKVK_MULTI_Folder
            // 
            this.tsmiKVK_MULTI_Folder.Name = "tsmiKVK_MULTI_Folder";
            this.tsmiKVK_MULTI_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiKVK_MULTI_Folder.Text = "KVK";
            this.tsmiKVK_MULTI_Folder.Visible = false;
            this.tsmiKVK_MULTI_Folder.Click += new System.EventHandler(this.tsmiKVK_MULTI_Folder_Click);
            // 
            // tsmiExportAsCSV_Folder_Mult
            // 
            this.tsmiExportAsCSV_Folder_Mult.Name = "tsmiExportAsCSV_Folder_Mult";
            this.tsmiExportAsCSV_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsCSV_Folder_Mult.Text = "CSV";
            this.tsmiExportAsCSV_Folder_Mult.Click += new System.EventHandler(this.tsmiExportAsCSV_Folder_Mult_Click);
            // 
            // tsmiExportAsDatevXML_Folder_Mult
            // 
            this.tsmiExportAsDatevXML_Folder_Mult.AutoToolTip = true;
            this.tsmiExportAsDatevXML_Folder_Mult.Name = "tsmiExportAsDatevXML_Folder_Mult";
            this.tsmiExportAsDatevXML_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevXML_Folder_Mult.Text = "DATEV Unternehmen online";
            this.tsmiExportAsDatevXML_Folder_Mult.ToolTipText = "Früher: \"DATEV XML online \"";
            this.tsmiExportAsDatevXML_Folder_Mult.Click += new System.EventHandler(this.tsmiExportAsDatevXML_Folder_Mult_Click);
            // 
            // tsmiExportAsSapCSV_Folder_Mult
            // 
            this.tsmiExportAsSapCSV_Folder_Mult.Name = "tsmiExportAsSapCSV_Folder_Mult";
            this.tsmiExportAsSapCSV_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsSapCSV_Folder_Mult.Text = "SAP-CSV";
            this.tsmiExportAsSapCSV_Folder_Mult.Click += new System.EventHandler(this.tsmiExportAsSapCSV_Folder_Mult_Click_1);
            // 
            // tsmiExportAsKathagoCSV_Folder_Mult
            // 
            this.tsmiExportAsKathagoCSV_Folder_Mult.Name = "tsmiExportAsKathagoCSV_Folder_Mult";
            this.tsmiExportAsKathagoCSV_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsKathagoCSV_Folder_Mult.Text = "Karthago-CSV";
            this.tsmiExportAsKathagoCSV_Folder_Mult.Click += new System.EventHandler(this.tsmiExportAsKathagoCSV_Folder_Mult_Click);
            // 
            // tsmiWareneingangCSV_Folder_Mult
            // 
            this.tsmiWareneingangCSV_Folder_Mult.Name = "tsmiWareneingangCSV_Folder_Mult";
            this.tsmiWareneingangCSV_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiWareneingangCSV_Folder_Mult.Text = "Wareneingang-CSV";
            this.tsmiWareneingangCSV_Folder_Mult.Click += new System.EventHandler(this.tsmiWareneingangCSV_Folder_Mult_Click);
            // 
            // tsmiDatevRechnungswesenPro_Folder_Mult
            // 
            this.tsmiDatevRechnungswesenPro_Folder_Mult.Name = "tsmiDatevRechnungswesenPro_Folder_Mult";
            this.tsmiDatevRechnungswesenPro_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiDatevRechnungswesenPro_Folder_Mult.Text = "DATEV Rechnungswesen pro";
            this.tsmiDatevRechnungswesenPro_Folder_Mult.Click += new System.EventHandler(this.tsmiDatevRechnungswesenPro_Folder_Mult_Click);
            // 
            // tsmiExportAsDatevConnect_Folder_Mult
            // 
            this.tsmiExportAsDatevConnect_Folder_Mult.Name = "tsmiExportAsDatevConnect_Folder_Mult";
            this.tsmiExportAsDatevConnect_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevConnect_Folder_Mult.Text = "DATEVconnect";
            this.tsmiExportAsDatevConnect_Folder_Mult.Click += new System.EventHandler(this.tsmiExportAsDatevConnect_Folder_Mult_Click);
            // 
            // tsmiExportAsGetMyInvoice_Folder_Mult
            // 
            this.tsmiExportAsGetMyInvoice_Folder_Mult.Name = "tsmiExportAsGetMyInvoice_Folder_Mult";
            this.tsmiExportAsGetMyInvoice_Folder_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsGetMyInvoice_Folder_Mult.Text = "GetMyInvoices";
            this.tsmiExportAsGetMyInvoice_Folder_Mult.Click += new System.EventHandler(this.tsmiExportAsGetMyInvoice_Folder_Mult_Click);
            // 
            // tsmi_SaveAsPDFPortfolioMultiSelect_Folder
            // 
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Folder.Name = "tsmi_SaveAsPDFPortfolioMultiSelect_Folder";
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Folder.Text = "Als PDF-Portfolio speichern...";
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Folder.Click += new System.EventHandler(this.tsmi_SaveAsPDFPortfolioMultiSelect_Folder_Click);
            // 
            // tsmiSEPATransfer_Folder_Mult
            // 
            this.tsmiSEPATransfer_Folder_Mult.Name = "tsmiSEPATransfer_Folder_Mult";
            this.tsmiSEPATransfer_Folder_Mult.Size = new System.Drawing.Size(228, 22);
            this.tsmiSEPATransfer_Folder_Mult.Text = "SEPA-Transfer";
            this.tsmiSEPATransfer_Folder_Mult.Click += new System.EventHandler(this.tsmiSEPATransfer_Folder_Mult_Click);
            // 
            // tsmiDocuments
            // 
            this.tsmiDocuments.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDel_Doc_Mult,
            this.tsmiEditPages_Doc_Mult,
            this.toolStripSeparator11,
            this.tsmiSetArchive_Doc_Mult,
            this.tss01_Doc_Mult,
            this.tsmiAnhang_Doc_Mult,
            this.tss08_Doc_Mult,
            this.tsmiInserInToNewDocument_Doc_Mult,
            this.tsmiSplitDokument_Doc_Mult,
            this.tss02_Doc_Mult,
            this.tsmiValidateXRKosit_Doc_Mult,
            this.tsmiDoOCR_Doc_Mult,
            this.tsmiDelOcr_Doc_Mult,
            this.tsmiToCategorize_Doc_Mult,
            this.tsmiToAnalyze_Doc_Mult,
            this.tsmiDoArchive_Doc_Mult,
            this.tss03_Doc_Mult,
            this.tsmiEditState_Doc_Mult,
            this.tss07_Doc_Mult,
            this.tsmiPrint_Doc_Mult,
            this.tsmiSaveAs_Doc_Mult,
            this.tsmiSendAs_Doc_Mult,
            this.tsmiExportAs_Doc_Mult,
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Docs,
            this.tsmiSEPATransfer_Doc_Mult,
            this.toolStripSeparator2,
            this.tsmi_RechnungsprüfungToolStripMenuItem});
            this.tsmiDocuments.Name = "tsmiDocuments";
            this.tsmiDocuments.Size = new System.Drawing.Size(193, 22);
            this.tsmiDocuments.Text = "Heftungen";
            this.tsmiDocuments.DropDownOpening += new System.EventHandler(this.tsmiDocuments_DropDownOpening);
            this.tsmiDocuments.EnabledChanged += new System.EventHandler(this.tsmiDocuments_EnabledChanged);
            // 
            // tsmiDel_Doc_Mult
            // 
            this.tsmiDel_Doc_Mult.Name = "tsmiDel_Doc_Mult";
            this.tsmiDel_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiDel_Doc_Mult.Text = "Löschen";
            this.tsmiDel_Doc_Mult.Click += new System.EventHandler(this.tsmiDel_Doc_Mult_Click);
            // 
            // tsmiEditPages_Doc_Mult
            // 
            this.tsmiEditPages_Doc_Mult.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDelEptyPages_Doc_Mult,
            this.tsmiErectAndSaveAllPages_Doc_Mult,
            this.tsmiRotateAndSaveRight_Doc_Mult,
            this.tsmiRotateAndSaveLeft_Doc_Mult});
            this.tsmiEditPages_Doc_Mult.Name = "tsmiEditPages_Doc_Mult";
            this.tsmiEditPages_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiEditPages_Doc_Mult.Text = "Seiten bearbeiten";
            this.tsmiEditPages_Doc_Mult.DropDownOpening += new System.EventHandler(this.tsmiEditPages_Doc_Mult_DropDownOpening);
            this.tsmiEditPages_Doc_Mult.EnabledChanged += new System.EventHandler(this.tsmiEditPages_Doc_Mult_EnabledChanged);
            // 
            // tsmiDelEptyPages_Doc_Mult
            // 
            this.tsmiDelEptyPages_Doc_Mult.Name = "tsmiDelEptyPages_Doc_Mult";
            this.tsmiDelEptyPages_Doc_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiDelEptyPages_Doc_Mult.Text = "Leerseiten entfernen";
            this.tsmiDelEptyPages_Doc_Mult.Click += new System.EventHandler(this.tsmiDelEptyPages_Doc_Click);
            // 
            // tsmiErectAndSaveAllPages_Doc_Mult
            // 
            this.tsmiErectAndSaveAllPages_Doc_Mult.Name = "tsmiErectAndSaveAllPages_Doc_Mult";
            this.tsmiErectAndSaveAllPages_Doc_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiErectAndSaveAllPages_Doc_Mult.Text = "Aufrichten und speichern";
            this.tsmiErectAndSaveAllPages_Doc_Mult.Click += new System.EventHandler(this.tsmiErectAndSaveAllPages_Doc_Click);
            // 
            // tsmiRotateAndSaveRight_Doc_Mult
            // 
            this.tsmiRotateAndSaveRight_Doc_Mult.Name = "tsmiRotateAndSaveRight_Doc_Mult";
            this.tsmiRotateAndSaveRight_Doc_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveRight_Doc_Mult.Text = "Rechts drehen und speichern";
            this.tsmiRotateAndSaveRight_Doc_Mult.Click += new System.EventHandler(this.tsmiRotateAndSaveRight_Doc_Click);
            // 
            // tsmiRotateAndSaveLeft_Doc_Mult
            // 
            this.tsmiRotateAndSaveLeft_Doc_Mult.Name = "tsmiRotateAndSaveLeft_Doc_Mult";
            this.tsmiRotateAndSaveLeft_Doc_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveLeft_Doc_Mult.Text = "Links drehen und speichern";
            this.tsmiRotateAndSaveLeft_Doc_Mult.Click += new System.EventHandler(this.tsmiRotateAndSaveLeft_Doc_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiSetArchive_Doc_Mult
            // 
            this.tsmiSetArchive_Doc_Mult.Name = "tsmiSetArchive_Doc_Mult";
            this.tsmiSetArchive_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiSetArchive_Doc_Mult.Text = "Archiv setzen ...";
            this.tsmiSetArchive_Doc_Mult.Click += new System.EventHandler(this.tsmiSetArchive_Doc_Mult_Click);
            // 
            // tss01_Doc_Mult
            // 
            this.tss01_Doc_Mult.Name = "tss01_Doc_Mult";
            this.tss01_Doc_Mult.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiAnhang_Doc_Mult
            // 
            this.tsmiAnhang_Doc_Mult.Name = "tsmiAnhang_Doc_Mult";
            this.tsmiAnhang_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiAnhang_Doc_Mult.Text = "Anhang...";
            this.tsmiAnhang_Doc_Mult.Click += new System.EventHandler(this.tsmiAnhang_Doc_Mult_Click);
            // 
            // tss08_Doc_Mult
            // 
            this.tss08_Doc_Mult.Name = "tss08_Doc_Mult";
            this.tss08_Doc_Mult.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiInserInToNewDocument_Doc_Mult
            // 
            this.tsmiInserInToNewDocument_Doc_Mult.Name = "tsmiInserInToNewDocument_Doc_Mult";
            this.tsmiInserInToNewDocument_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiInserInToNewDocument_Doc_Mult.Text = "In neue Heftung zusammenführen";
            this.tsmiInserInToNewDocument_Doc_Mult.Click += new System.EventHandler(this.tsmiInserInToNewDocument_Doc_Mult_Click);
            // 
            // tsmiSplitDokument_Doc_Mult
            // 
            this.tsmiSplitDokument_Doc_Mult.Name = "tsmiSplitDokument_Doc_Mult";
            this.tsmiSplitDokument_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiSplitDokument_Doc_Mult.Text = "Heftungen aufheben";
            this.tsmiSplitDokument_Doc_Mult.Click += new System.EventHandler(this.tsmiSplitDokument_Doc_Mult_Click);
            // 
            // tss02_Doc_Mult
            // 
            this.tss02_Doc_Mult.Name = "tss02_Doc_Mult";
            this.tss02_Doc_Mult.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiValidateXRKosit_Doc_Mult
            // 
            this.tsmiValidateXRKosit_Doc_Mult.Name = "tsmiValidateXRKosit_Doc_Mult";
            this.tsmiValidateXRKosit_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiValidateXRKosit_Doc_Mult.Text = "Validieren (E-Rechnung)";
            this.tsmiValidateXRKosit_Doc_Mult.Click += new System.EventHandler(this.tsmiValidateXRKosit_Doc_Mult_Click);
            // 
            // tsmiDoOCR_Doc_Mult
            // 
            this.tsmiDoOCR_Doc_Mult.Name = "tsmiDoOCR_Doc_Mult";
            this.tsmiDoOCR_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiDoOCR_Doc_Mult.Text = "Texte erkennen";
            this.tsmiDoOCR_Doc_Mult.Click += new System.EventHandler(this.tsmiDoOCR_Doc_Mult_Click);
            // 
            // tsmiDelOcr_Doc_Mult
            // 
            this.tsmiDelOcr_Doc_Mult.Name = "tsmiDelOcr_Doc_Mult";
            this.tsmiDelOcr_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiDelOcr_Doc_Mult.Text = "Erkannte Texte löschen";
            this.tsmiDelOcr_Doc_Mult.Click += new System.EventHandler(this.tsmiDelOcr_Doc_Click);
            // 
            // tsmiToCategorize_Doc_Mult
            // 
            this.tsmiToCategorize_Doc_Mult.Name = "tsmiToCategorize_Doc_Mult";
            this.tsmiToCategorize_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiToCategorize_Doc_Mult.Text = "Klassifizieren";
            this.tsmiToCategorize_Doc_Mult.Click += new System.EventHandler(this.tsmiToCategorize_Doc_Mult_Click);
            // 
            // tsmiToAnalyze_Doc_Mult
            // 
            this.tsmiToAnalyze_Doc_Mult.Name = "tsmiToAnalyze_Doc_Mult";
            this.tsmiToAnalyze_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiToAnalyze_Doc_Mult.Text = "Datenextraktion";
            this.tsmiToAnalyze_Doc_Mult.Click += new System.EventHandler(this.tsmiToAnalyze_Doc_Click);
            // 
            // tsmiDoArchive_Doc_Mult
            // 
            this.tsmiDoArchive_Doc_Mult.Name = "tsmiDoArchive_Doc_Mult";
            this.tsmiDoArchive_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiDoArchive_Doc_Mult.Text = "Archivieren";
            this.tsmiDoArchive_Doc_Mult.Click += new System.EventHandler(this.tsmiDoArchive_Doc_Click);
            // 
            // tss03_Doc_Mult
            // 
            this.tss03_Doc_Mult.Name = "tss03_Doc_Mult";
            this.tss03_Doc_Mult.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiEditState_Doc_Mult
            // 
            this.tsmiEditState_Doc_Mult.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetLockDoc_Mult,
            this.tsmiSetUnlockDoc_Mult,
            this.tss04_Doc_Mult,
            this.tsmiSetExportedFibuDoc_Mult,
            this.tsmiSetUnexportedFibuDoc_Mult,
            this.tss05_Doc_Mult,
            this.tsmiSetExportedDmsDoc_Mult,
            this.tsmiSetUnexportedDmsDoc_Mult,
            this.tss06_Doc_Mult,
            this.tsmiSetArchivedDoc_Mult,
            this.tsmiSetUnarchivedDoc_Mult});
            this.tsmiEditState_Doc_Mult.Name = "tsmiEditState_Doc_Mult";
            this.tsmiEditState_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiEditState_Doc_Mult.Text = "Status ändern";
            this.tsmiEditState_Doc_Mult.DropDownOpening += new System.EventHandler(this.tsmiEditState_Doc_Mult_DropDownOpening);
            this.tsmiEditState_Doc_Mult.EnabledChanged += new System.EventHandler(this.tsmiEditState_Doc_Mult_EnabledChanged);
            // 
            // tsmiSetLockDoc_Mult
            // 
            this.tsmiSetLockDoc_Mult.Name = "tsmiSetLockDoc_Mult";
            this.tsmiSetLockDoc_Mult.Size = new System.Drawing.Size(254, 22);
            this.tsmiSetLockDoc_Mult.Text = "Sperren";
            this.tsmiSetLockDoc_Mult.Click += new System.EventHandler(this.tsmiSetLockDoc_Mult_Click);
            // 
            // tsmiSetUnlockDoc_Mult
            // 
            this.tsmiSetUnlockDoc_Mult.Name = "tsmiSetUnlockDoc_Mult";
            this.tsmiSetUnlockDoc_Mult.Size = new System.Drawing.Size(254, 22);
            this.tsmiSetUnlockDoc_Mult.Text = "Sperrung aufheben";
            this.tsmiSetUnlockDoc_Mult.Click += new System.EventHandler(this.tsmiSetUnlockDoc_Mult_Click);
            // 
            // tss04_Doc_Mult
            // 
            this.tss04_Doc_Mult.Name = "tss04_Doc_Mult";
            this.tss04_Doc_Mult.Size = new System.Drawing.Size(251, 6);
            // 
            // tsmiSetExportedFibuDoc_Mult
            // 
            this.tsmiSetExportedFibuDoc_Mult.Name = "tsmiSetExportedFibuDoc_Mult";
            this.tsmiSetExportedFibuDoc_Mult.Size = new System.Drawing.Size(254, 22);
            this.tsmiSetExportedFibuDoc_Mult.Text = "Exportkennung FiBu setzen";
            this.tsmiSetExportedFibuDoc_Mult.Visible = false;
            this.tsmiSetExportedFibuDoc_Mult.Click += new System.EventHandler(this.tsmiSetExportedFibuDoc_Mult_Click);
            // 
            // tsmiSetUnexportedFibuDoc_Mult
            // 
            this.tsmiSetUnexportedFibuDoc_Mult.Name = "tsmiSetUnexportedFibuDoc_Mult";
            this.tsmiSetUnexportedFibuDoc_Mult.Size = new System.Drawing.Size(254, 22);
            this.tsmiSetUnexportedFibuDoc_Mult.Text = "Exportkennung FiBu zurücksetzen";
            this.tsmiSetUnexportedFibuDoc_Mult.Click += new System.EventHandler(this.tsmiSetUnexportedFibuDoc_Mult_Click);
            // 
            // tss05_Doc_Mult
            // 
            this.tss05_Doc_Mult.Name = "tss05_Doc_Mult";
            this.tss05_Doc_Mult.Size = new System.Drawing.Size(251, 6);
            // 
            // tsmiSetExportedDmsDoc_Mult
            // 
            this.tsmiSetExportedDmsDoc_Mult.Name = "tsmiSetExportedDmsDoc_Mult";
            this.tsmiSetExportedDmsDoc_Mult.Size = new System.Drawing.Size(254, 22);
            this.tsmiSetExportedDmsDoc_Mult.Text = "Exportkennung DMS setzen";
            this.tsmiSetExportedDmsDoc_Mult.Visible = false;
            this.tsmiSetExportedDmsDoc_Mult.Click += new System.EventHandler(this.tsmiSetExportedDmsDoc_Mult_Click);
            // 
            // tsmiSetUnexportedDmsDoc_Mult
            // 
            this.tsmiSetUnexportedDmsDoc_Mult.Name = "tsmiSetUnexportedDmsDoc_Mult";
            this.tsmiSetUnexportedDmsDoc_Mult.Size = new System.Drawing.Size(254, 22);
            this.tsmiSetUnexportedDmsDoc_Mult.Text = "Exportkennung DMS zurücksetzen";
            this.tsmiSetUnexportedDmsDoc_Mult.Click += new System.EventHandler(this.tsmiSetUnexportedDmsDoc_Mult_Click);
            // 
            // tss06_Doc_Mult
            // 
            this.tss06_Doc_Mult.Name = "tss06_Doc_Mult";
            this.tss06_Doc_Mult.Size = new System.Drawing.Size(251, 6);
            // 
            // tsmiSetArchivedDoc_Mult
            // 
            this.tsmiSetArchivedDoc_Mult.Name = "tsmiSetArchivedDoc_Mult";
            this.tsmiSetArchivedDoc_Mult.Size = new System.Drawing.Size(254, 22);
            this.tsmiSetArchivedDoc_Mult.Text = "Archivkennung setzen";
            this.tsmiSetArchivedDoc_Mult.Visible = false;
            this.tsmiSetArchivedDoc_Mult.Click += new System.EventHandler(this.tsmiSetArchivedDoc_Mult_Click);
            // 
            // tsmiSetUnarchivedDoc_Mult
            // 
            this.tsmiSetUnarchivedDoc_Mult.Name = "tsmiSetUnarchivedDoc_Mult";
            this.tsmiSetUnarchivedDoc_Mult.Size = new System.Drawing.Size(254, 22);
            this.tsmiSetUnarchivedDoc_Mult.Text = "Archivkennung zurücksetzen";
            this.tsmiSetUnarchivedDoc_Mult.Click += new System.EventHandler(this.tsmiSetUnarchivedDoc_Mult_Click);
            // 
            // tss07_Doc_Mult
            // 
            this.tss07_Doc_Mult.Name = "tss07_Doc_Mult";
            this.tss07_Doc_Mult.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiPrint_Doc_Mult
            // 
            this.tsmiPrint_Doc_Mult.Name = "tsmiPrint_Doc_Mult";
            this.tsmiPrint_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiPrint_Doc_Mult.Text = "Drucken...";
            this.tsmiPrint_Doc_Mult.Click += new System.EventHandler(this.tsmiPrint_Doc_Mult_Click);
            // 
            // tsmiSaveAs_Doc_Mult
            // 
            this.tsmiSaveAs_Doc_Mult.Name = "tsmiSaveAs_Doc_Mult";
            this.tsmiSaveAs_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiSaveAs_Doc_Mult.Text = "Speichern unter...";
            this.tsmiSaveAs_Doc_Mult.Click += new System.EventHandler(this.tsmiSaveAs_Doc_Click);
            // 
            // tsmiSendAs_Doc_Mult
            // 
            this.tsmiSendAs_Doc_Mult.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDmsVorgangErstellen_Doc_Mult,
            this.tsmiSendAsJob_Doc_Mult,
            this.tsmi_Separator_AfterJobMulti,
            this.tsmi_StandardWorkflow_Doc_Mult,
            this.tsmi_Kreditorworkflow_Doc_Mult,
            this.tsmi_workflowMitExternemBenutzerMulti,
            this.tsmiWorkflowServer_Doc_Mult,
            this.tsmiUCOrdnerWF_Doc_Mult,
            this.tsmi_Separator_BeforeEMailMulti,
            this.tsmiSendAsEMail_Doc_Mult});
            this.tsmiSendAs_Doc_Mult.Name = "tsmiSendAs_Doc_Mult";
            this.tsmiSendAs_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiSendAs_Doc_Mult.Text = "Senden als";
            this.tsmiSendAs_Doc_Mult.DropDownOpening += new System.EventHandler(this.tsmiSendAs_Doc_Mult_DropDownOpening);
            this.tsmiSendAs_Doc_Mult.EnabledChanged += new System.EventHandler(this.tsmiSendAs_Doc_Mult_EnabledChanged);
            // 
            // tsmiDmsVorgangErstellen_Doc_Mult
            // 
            this.tsmiDmsVorgangErstellen_Doc_Mult.Name = "tsmiDmsVorgangErstellen_Doc_Mult";
            this.tsmiDmsVorgangErstellen_Doc_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiDmsVorgangErstellen_Doc_Mult.Text = "Vorgang...";
            this.tsmiDmsVorgangErstellen_Doc_Mult.Click += new System.EventHandler(this.tsmiDmsVorgangErstellen_Doc_Click);
            // 
            // tsmiSendAsJob_Doc_Mult
            // 
            this.tsmiSendAsJob_Doc_Mult.Name = "tsmiSendAsJob_Doc_Mult";
            this.tsmiSendAsJob_Doc_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsJob_Doc_Mult.Text = "Job...";
            this.tsmiSendAsJob_Doc_Mult.Click += new System.EventHandler(this.tsmiSendAsJob_Doc_Click);
            // 
            // tsmi_Separator_AfterJobMulti
            // 
            this.tsmi_Separator_AfterJobMulti.Name = "tsmi_Separator_AfterJobMulti";
            this.tsmi_Separator_AfterJobMulti.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmi_StandardWorkflow_Doc_Mult
            // 
            this.tsmi_StandardWorkflow_Doc_Mult.Name = "tsmi_StandardWorkflow_Doc_Mult";
            this.tsmi_StandardWorkflow_Doc_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmi_StandardWorkflow_Doc_Mult.Text = "Standardworkflow";
            this.tsmi_StandardWorkflow_Doc_Mult.Click += new System.EventHandler(this.tsmi_StandardWorkflow_Doc_Mult_Click);
            // 
            // tsmi_Kreditorworkflow_Doc_Mult
            // 
            this.tsmi_Kreditorworkflow_Doc_Mult.Name = "tsmi_Kreditorworkflow_Doc_Mult";
            this.tsmi_Kreditorworkflow_Doc_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmi_Kreditorworkflow_Doc_Mult.Text = "kontoabhängiger Workflow";
            this.tsmi_Kreditorworkflow_Doc_Mult.Click += new System.EventHandler(this.tsmi_Kreditorworkflow_Doc_Mult_Click);
            // 
            // tsmi_workflowMitExternemBenutzerMulti
            // 
            this.tsmi_workflowMitExternemBenutzerMulti.Name = "tsmi_workflowMitExternemBenutzerMulti";
            this.tsmi_workflowMitExternemBenutzerMulti.Size = new System.Drawing.Size(257, 22);
            this.tsmi_workflowMitExternemBenutzerMulti.Text = "Workflow mit externem Benutzer...";
            this.tsmi_workflowMitExternemBenutzerMulti.Click += new System.EventHandler(this.Tsmi_workflowMitExternemBenutzerMulti_Click);
            // 
            // tsmiWorkflowServer_Doc_Mult
            // 
            this.tsmiWorkflowServer_Doc_Mult.Name = "tsmiWorkflowServer_Doc_Mult";
            this.tsmiWorkflowServer_Doc_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiWorkflowServer_Doc_Mult.Text = "Workflow...";
            this.tsmiWorkflowServer_Doc_Mult.DropDownOpening += new System.EventHandler(this.tsmi_Workflow_Send_Multi_DropDownOpening);
            this.tsmiWorkflowServer_Doc_Mult.Click += new System.EventHandler(this.tsmiWorkflowServer_Doc_Mult_Click);
            // 
            // tsmiUCOrdnerWF_Doc_Mult
            // 
            this.tsmiUCOrdnerWF_Doc_Mult.Name = "tsmiUCOrdnerWF_Doc_Mult";
            this.tsmiUCOrdnerWF_Doc_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiUCOrdnerWF_Doc_Mult.Text = "ordnerabhängige Workflows";
            this.tsmiUCOrdnerWF_Doc_Mult.Click += new System.EventHandler(this.tsmiUCOrdnerWF_Doc_Mult_Click);
            // 
            // tsmi_Separator_BeforeEMailMulti
            // 
            this.tsmi_Separator_BeforeEMailMulti.Name = "tsmi_Separator_BeforeEMailMulti";
            this.tsmi_Separator_BeforeEMailMulti.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmiSendAsEMail_Doc_Mult
            // 
            this.tsmiSendAsEMail_Doc_Mult.Name = "tsmiSendAsEMail_Doc_Mult";
            this.tsmiSendAsEMail_Doc_Mult.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsEMail_Doc_Mult.Text = "E-Mail...";
            this.tsmiSendAsEMail_Doc_Mult.Click += new System.EventHandler(this.tsmiSendAsEMail_Doc_Mult_Click);
            // 
            // tsmiExportAs_Doc_Mult
            // 
            this.tsmiExportAs_Doc_Mult.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExportAsXML_Doc_Mult,
            this.tsmiExporAsUDD2_Doc_Mult,
            this.tsmikVK_Multi,
            this.tsmiExportAsCSV_Doc_Mult,
            this.tsmiExportAsDatevXML_Doc_Mult,
            this.tsmiExportAsSapCSV_Doc_Mult,
            this.tsmiExportAsKathagoCSV_Doc_Mult,
            this.tsmiWareneingangCSV_Doc_Mult,
            this.tsmiDatevRechnungswesenPro_Doc_Mult,
            this.tsmiExportAsDatevConnect_Doc_Mult,
            this.tsmiExportAsGetMyInvoice_Doc_Mult});
            this.tsmiExportAs_Doc_Mult.Name = "tsmiExportAs_Doc_Mult";
            this.tsmiExportAs_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiExportAs_Doc_Mult.Text = "Export";
            this.tsmiExportAs_Doc_Mult.EnabledChanged += new System.EventHandler(this.tsmiExportAs_Doc_Mult_EnabledChanged);
            // 
            // tsmiExportAsXML_Doc_Mult
            // 
            this.tsmiExportAsXML_Doc_Mult.Name = "tsmiExportAsXML_Doc_Mult";
            this.tsmiExportAsXML_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsXML_Doc_Mult.Text = "XML";
            this.tsmiExportAsXML_Doc_Mult.Click += new System.EventHandler(this.tsmiExportAsXML_Doc_Mult_Click);
            // 
            // tsmiExporAsUDD2_Doc_Mult
            // 
            this.tsmiExporAsUDD2_Doc_Mult.Name = "tsmiExporAsUDD2_Doc_Mult";
            this.tsmiExporAsUDD2_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExporAsUDD2_Doc_Mult.Text = "Austauschdatei";
            this.tsmiExporAsUDD2_Doc_Mult.Click += new System.EventHandler(this.tsmiExportAsUDD2_Doc_Mult_Click);
            // 
            // tsmikVK_Multi
            // 
            this.tsmikVK_Multi.Name = "tsmikVK_Multi";
            this.tsmikVK_Multi.Size = new System.Drawing.Size(224, 22);
            this.tsmikVK_Multi.Text = "KVK";
            this.tsmikVK_Multi.Visible = false;
            this.tsmikVK_Multi.Click += new System.EventHandler(this.tsmikVK_Multi_Click);
            // 
            // tsmiExportAsCSV_Doc_Mult
            // 
            this.tsmiExportAsCSV_Doc_Mult.Name = "tsmiExportAsCSV_Doc_Mult";
            this.tsmiExportAsCSV_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsCSV_Doc_Mult.Text = "CSV";
            this.tsmiExportAsCSV_Doc_Mult.Click += new System.EventHandler(this.tsmiExportAsCSV_Doc_Mult_Click);
            // 
            // tsmiExportAsDatevXML_Doc_Mult
            // 
            this.tsmiExportAsDatevXML_Doc_Mult.AutoToolTip = true;
            this.tsmiExportAsDatevXML_Doc_Mult.Name = "tsmiExportAsDatevXML_Doc_Mult";
            this.tsmiExportAsDatevXML_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevXML_Doc_Mult.Text = "DATEV Unternehmen online";
            this.tsmiExportAsDatevXML_Doc_Mult.ToolTipText = "Früher:   \"DATEV XML online \"";
            this.tsmiExportAsDatevXML_Doc_Mult.Click += new System.EventHandler(this.tsmiExportAsDatevXML_Doc_Mult_Click);
            // 
            // tsmiExportAsSapCSV_Doc_Mult
            // 
            this.tsmiExportAsSapCSV_Doc_Mult.Name = "tsmiExportAsSapCSV_Doc_Mult";
            this.tsmiExportAsSapCSV_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsSapCSV_Doc_Mult.Text = "SAP-CSV";
            this.tsmiExportAsSapCSV_Doc_Mult.Click += new System.EventHandler(this.tsmiExportAsSapCSV_Doc_Mult_Click_1);
            // 
            // tsmiExportAsKathagoCSV_Doc_Mult
            // 
            this.tsmiExportAsKathagoCSV_Doc_Mult.Name = "tsmiExportAsKathagoCSV_Doc_Mult";
            this.tsmiExportAsKathagoCSV_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsKathagoCSV_Doc_Mult.Text = "Karthago-CSV";
            this.tsmiExportAsKathagoCSV_Doc_Mult.Click += new System.EventHandler(this.tsmiExportAsKathagoCSV_Doc_Mult_Click);
            // 
            // tsmiWareneingangCSV_Doc_Mult
            // 
            this.tsmiWareneingangCSV_Doc_Mult.Name = "tsmiWareneingangCSV_Doc_Mult";
            this.tsmiWareneingangCSV_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiWareneingangCSV_Doc_Mult.Text = "Wareneingang-CSV";
            this.tsmiWareneingangCSV_Doc_Mult.Click += new System.EventHandler(this.tsmiWareneingangCSV_Doc_Mult_Click);
            // 
            // tsmiDatevRechnungswesenPro_Doc_Mult
            // 
            this.tsmiDatevRechnungswesenPro_Doc_Mult.Name = "tsmiDatevRechnungswesenPro_Doc_Mult";
            this.tsmiDatevRechnungswesenPro_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiDatevRechnungswesenPro_Doc_Mult.Text = "DATEV Rechnungswesen pro";
            this.tsmiDatevRechnungswesenPro_Doc_Mult.Click += new System.EventHandler(this.tsmiDatevRechnungswesenPro_Doc_Mult_Click);
            // 
            // tsmiExportAsDatevConnect_Doc_Mult
            // 
            this.tsmiExportAsDatevConnect_Doc_Mult.Name = "tsmiExportAsDatevConnect_Doc_Mult";
            this.tsmiExportAsDatevConnect_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevConnect_Doc_Mult.Text = "DATEVconnect";
            this.tsmiExportAsDatevConnect_Doc_Mult.Click += new System.EventHandler(this.tsmiExportAsDatevConnect_Doc_Mult_Click);
            // 
            // tsmiExportAsGetMyInvoice_Doc_Mult
            // 
            this.tsmiExportAsGetMyInvoice_Doc_Mult.Name = "tsmiExportAsGetMyInvoice_Doc_Mult";
            this.tsmiExportAsGetMyInvoice_Doc_Mult.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsGetMyInvoice_Doc_Mult.Text = "GetMyInvoices";
            this.tsmiExportAsGetMyInvoice_Doc_Mult.Click += new System.EventHandler(this.TsmiExportAsGetMyInvoices_Doc_Mult_Click);
            // 
            // tsmi_SaveAsPDFPortfolioMultiSelect_Docs
            // 
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Docs.Name = "tsmi_SaveAsPDFPortfolioMultiSelect_Docs";
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Docs.Size = new System.Drawing.Size(256, 22);
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Docs.Text = "Als PDF-Portfolio speichern...";
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Docs.Click += new System.EventHandler(this.tsmi_SaveAsPDFPortfolioMultiSelect_Docs_Click);
            // 
            // tsmiSEPATransfer_Doc_Mult
            // 
            this.tsmiSEPATransfer_Doc_Mult.Name = "tsmiSEPATransfer_Doc_Mult";
            this.tsmiSEPATransfer_Doc_Mult.Size = new System.Drawing.Size(256, 22);
            this.tsmiSEPATransfer_Doc_Mult.Text = "SEPA-Transfer";
            this.tsmiSEPATransfer_Doc_Mult.Click += new System.EventHandler(this.tsmiSEPATransfer_Doc_Mult_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmi_RechnungsprüfungToolStripMenuItem
            // 
            this.tsmi_RechnungsprüfungToolStripMenuItem.Name = "tsmi_RechnungsprüfungToolStripMenuItem";
            this.tsmi_RechnungsprüfungToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.tsmi_RechnungsprüfungToolStripMenuItem.Text = "Rechnungsprüfung...";
            this.tsmi_RechnungsprüfungToolStripMenuItem.Click += new System.EventHandler(this.rechnungsprüfungToolStripMenuItem_Click);
        }
    }
}
