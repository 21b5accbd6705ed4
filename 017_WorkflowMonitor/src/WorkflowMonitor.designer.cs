namespace WorkflowMonitor
{
    partial class WorkflowMonitor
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("JobInstanceInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AN");

            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Absender");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Betreff");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BetriebNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CompanyId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EXTMETADATA");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EmpfaengerArt");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Error");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Erstellt");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FolderID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Info");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InstanceID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Job");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kanzlei");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MandNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SECURITYTOKEN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ServerId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WfModul");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundStatus", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundServername", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundMandNr", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundAbsender", 3);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundEmpfaengerArt", 4);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundAn", 5);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundMandantenname", 6);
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
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowMonitor));
            this.tabInnerJobOverview = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.gridJobOverview = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.jobInstanceInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabWorkflows = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnRefreshWorflows = new System.Windows.Forms.Button();
            this.tabJobs = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnJobRefresh = new System.Windows.Forms.Button();
            this.tabInnerJobs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.tabViews = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ctrlWorkflowMonitor1 = new WorkflowMonitorCtrl.CtrlFullWorkflowMonitorView();
            this.jobInstanceInfoBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.tabInnerJobOverview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridJobOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobInstanceInfoBindingSource)).BeginInit();
            this.tabWorkflows.SuspendLayout();
            this.tabJobs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabInnerJobs)).BeginInit();
            this.tabInnerJobs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabViews)).BeginInit();
            this.tabViews.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jobInstanceInfoBindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabInnerJobOverview
            // 
            this.tabInnerJobOverview.Controls.Add(this.gridJobOverview);
            this.tabInnerJobOverview.Location = new System.Drawing.Point(1, 23);
            this.tabInnerJobOverview.Name = "tabInnerJobOverview";
            this.tabInnerJobOverview.Size = new System.Drawing.Size(1155, 592);
            // 
            // gridJobOverview
            // 
            this.gridJobOverview.DataSource = this.jobInstanceInfoBindingSource;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridJobOverview.DisplayLayout.Appearance = appearance10;
            ultraGridColumn1.Header.Caption = "An";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn9.Header.Caption = "Beschreibung";
            ultraGridColumn9.Header.VisiblePosition = 2;
            ultraGridColumn3.Header.VisiblePosition = 3;
            ultraGridColumn4.Header.VisiblePosition = 4;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn7.Header.VisiblePosition = 5;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn15.Header.VisiblePosition = 6;
            ultraGridColumn15.Hidden = true;
            ultraGridColumn5.Header.VisiblePosition = 7;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn18.Header.Caption = "Erstellt am";
            ultraGridColumn18.Header.VisiblePosition = 8;
            ultraGridColumn30.Header.VisiblePosition = 9;
            ultraGridColumn30.Hidden = true;
            ultraGridColumn8.Header.VisiblePosition = 10;
            ultraGridColumn13.Header.VisiblePosition = 11;
            ultraGridColumn13.Hidden = true;
            ultraGridColumn2.Header.VisiblePosition = 12;
            ultraGridColumn10.Header.VisiblePosition = 13;
            ultraGridColumn11.Header.Caption = "Mandant";
            ultraGridColumn11.Header.VisiblePosition = 14;
            ultraGridColumn11.Hidden = true;
            ultraGridColumn14.Header.VisiblePosition = 15;
            ultraGridColumn14.Hidden = true;
            ultraGridColumn14.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn16.Header.VisiblePosition = 16;
            ultraGridColumn16.Hidden = true;
            ultraGridColumn12.Header.VisiblePosition = 17;
            ultraGridColumn12.Hidden = true;
            ultraGridColumn17.Header.VisiblePosition = 18;
            ultraGridColumn17.Hidden = true;
            ultraGridColumn19.Header.Caption = "Status";
            ultraGridColumn19.Header.VisiblePosition = 19;
            ultraGridColumn20.Header.Caption = "Servername";
            ultraGridColumn20.Header.VisiblePosition = 20;
            ultraGridColumn21.Header.Caption = "Mandant";
            ultraGridColumn21.Header.VisiblePosition = 21;
            ultraGridColumn22.Header.Caption = "Absender";
            ultraGridColumn22.Header.VisiblePosition = 22;
            ultraGridColumn23.Header.Caption = "AdressatArt";
            ultraGridColumn23.Header.VisiblePosition = 23;
            ultraGridColumn24.Header.Caption = "Adressat";
            ultraGridColumn24.Header.VisiblePosition = 24;
            ultraGridColumn25.Header.Caption = "Mandantenname";
            ultraGridColumn25.Header.VisiblePosition = 25;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn6,
            ultraGridColumn9,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn7,
            ultraGridColumn15,
            ultraGridColumn5,
            ultraGridColumn18,
            ultraGridColumn30,
            ultraGridColumn8,
            ultraGridColumn13,
            ultraGridColumn2,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn14,
            ultraGridColumn16,
            ultraGridColumn12,
            ultraGridColumn17,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25});
            ultraGridBand1.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            ultraGridBand1.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand1.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridJobOverview.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridJobOverview.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridJobOverview.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridJobOverview.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridJobOverview.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridJobOverview.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridJobOverview.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridJobOverview.DisplayLayout.MaxColScrollRegions = 1;
            this.gridJobOverview.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridJobOverview.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridJobOverview.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridJobOverview.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridJobOverview.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridJobOverview.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.gridJobOverview.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridJobOverview.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridJobOverview.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridJobOverview.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridJobOverview.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridJobOverview.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridJobOverview.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridJobOverview.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance1.TextHAlignAsString = "Left";
            this.gridJobOverview.DisplayLayout.Override.HeaderAppearance = appearance1;
            this.gridJobOverview.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridJobOverview.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridJobOverview.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridJobOverview.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridJobOverview.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridJobOverview.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridJobOverview.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridJobOverview.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridJobOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridJobOverview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridJobOverview.Location = new System.Drawing.Point(0, 0);
            this.gridJobOverview.Name = "gridJobOverview";
            this.gridJobOverview.Size = new System.Drawing.Size(1155, 592);
            this.gridJobOverview.TabIndex = 0;
            this.gridJobOverview.Text = "ultraGrid1";
            // 
            // jobInstanceInfoBindingSource
            // 
            this.jobInstanceInfoBindingSource.DataSource = typeof(Dralalio.UAServiceLib.JobInstanceInfo);
            // 
            // tabWorkflows
            // 
            this.tabWorkflows.Controls.Add(this.ctrlWorkflowMonitor1);
            this.tabWorkflows.Controls.Add(this.btnRefreshWorflows);
            this.tabWorkflows.Location = new System.Drawing.Point(1, 23);
            this.tabWorkflows.Name = "tabWorkflows";
            this.tabWorkflows.Size = new System.Drawing.Size(1159, 654);
            // 
            // btnRefreshWorflows
            // 
            this.btnRefreshWorflows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshWorflows.Location = new System.Drawing.Point(1048, 627);
            this.btnRefreshWorflows.Name = "btnRefreshWorflows";
            this.btnRefreshWorflows.Size = new System.Drawing.Size(107, 26);
            this.btnRefreshWorflows.TabIndex = 5;
            this.btnRefreshWorflows.Text = "Aktualisieren [F5]";
            this.btnRefreshWorflows.UseVisualStyleBackColor = true;
            this.btnRefreshWorflows.Click += new System.EventHandler(this.btnRefreshWorflows_Click_1);
            // 
            // tabJobs
            // 
            this.tabJobs.Controls.Add(this.btnJobRefresh);
            this.tabJobs.Controls.Add(this.tabInnerJobs);
            this.tabJobs.Location = new System.Drawing.Point(-10000, -10000);
            this.tabJobs.Name = "tabJobs";
            this.tabJobs.Size = new System.Drawing.Size(1159, 654);
            // 
            // btnJobRefresh
            // 
            this.btnJobRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnJobRefresh.Location = new System.Drawing.Point(1048, 627);
            this.btnJobRefresh.Name = "btnJobRefresh";
            this.btnJobRefresh.Size = new System.Drawing.Size(107, 26);
            this.btnJobRefresh.TabIndex = 6;
            this.btnJobRefresh.Text = "Aktualisieren [F5]";
            this.btnJobRefresh.UseVisualStyleBackColor = true;
            this.btnJobRefresh.Click += new System.EventHandler(this.btnJobRefresh_Click);
            // 
            // tabInnerJobs
            // 
            this.tabInnerJobs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabInnerJobs.Controls.Add(this.ultraTabSharedControlsPage2);
            this.tabInnerJobs.Controls.Add(this.tabInnerJobOverview);
            this.tabInnerJobs.Location = new System.Drawing.Point(0, 1);
            this.tabInnerJobs.Name = "tabInnerJobs";
            this.tabInnerJobs.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.tabInnerJobs.Size = new System.Drawing.Size(1159, 618);
            this.tabInnerJobs.TabIndex = 0;
            ultraTab1.TabPage = this.tabInnerJobOverview;
            ultraTab1.Text = "Job-Übersicht";
            this.tabInnerJobs.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(1155, 592);
            // 
            // tabViews
            // 
            this.tabViews.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabViews.Controls.Add(this.tabWorkflows);
            this.tabViews.Controls.Add(this.tabJobs);
            this.tabViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabViews.Location = new System.Drawing.Point(0, 0);
            this.tabViews.Name = "tabViews";
            this.tabViews.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabViews.Size = new System.Drawing.Size(1163, 680);
            this.tabViews.TabIndex = 1;
            ultraTab2.TabPage = this.tabWorkflows;
            ultraTab2.Tag = 4;
            ultraTab2.Text = "Workflows";
            ultraTab3.TabPage = this.tabJobs;
            ultraTab3.Tag = 1;
            ultraTab3.Text = "Jobs";
            this.tabViews.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab3});
            this.tabViews.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabViews_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(1159, 654);
            // 
            // ctrlWorkflowMonitor1
            // 
            this.ctrlWorkflowMonitor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlWorkflowMonitor1.IsWorkflowMonitorViewEnabled = false;
            this.ctrlWorkflowMonitor1.Location = new System.Drawing.Point(2, -1);
            this.ctrlWorkflowMonitor1.Name = "ctrlWorkflowMonitor1";
            this.ctrlWorkflowMonitor1.Size = new System.Drawing.Size(1157, 622);
            this.ctrlWorkflowMonitor1.TabIndex = 6;
            // 
            // jobInstanceInfoBindingSource1
            // 
            this.jobInstanceInfoBindingSource1.DataSource = typeof(Dralalio.UAServiceLib.JobInstanceInfo);
            // 
            // WorkflowMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1163, 680);
            this.Controls.Add(this.tabViews);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WorkflowMonitor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WorkflowMonitor";
            this.tabInnerJobOverview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridJobOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobInstanceInfoBindingSource)).EndInit();
            this.tabWorkflows.ResumeLayout(false);
            this.tabJobs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabInnerJobs)).EndInit();
            this.tabInnerJobs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabViews)).EndInit();
            this.tabViews.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jobInstanceInfoBindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabViews;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabWorkflows;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabJobs;

        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabInnerJobs;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabInnerJobOverview;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridJobOverview;
        private System.Windows.Forms.BindingSource jobInstanceInfoBindingSource;
        private System.Windows.Forms.BindingSource jobInstanceInfoBindingSource1;
        private System.Windows.Forms.Button btnRefreshWorflows;
        private System.Windows.Forms.Button btnJobRefresh;
        private WorkflowMonitorCtrl.CtrlFullWorkflowMonitorView ctrlWorkflowMonitor1;


    }
}
