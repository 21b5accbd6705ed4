namespace Dralalio.UACommonDlg
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinListView;
	using Infragistics.Win.UltraWinToolbars;
	using System.Runtime.CompilerServices;
	using Infragistics.Win.Misc;
	using UAManagement.Wawi;
	using Infragistics.Win.UltraWinEditors;
	using Dralalio.UACommonDlg.Wawi.BuWkMng;
	using Common;
	using Dralalio.UACommonDlg.WaWiOrders;
	using System.Linq;
	using common_cs;
	using Dralalio.Properties;

	public class BuWkViewAll : UVComponent, IBuWkGrid
	{
		private DateTimePicker dtpShowTo;
		private DateTimePicker dtpShowFrom;

		public DateTimePicker StartDatePicker => dtpShowFrom;
		public DateTimePicker EndDatePicker => dtpShowTo;

		private IContainer components = null;
		private OrderGrid orderGrid1;
		private long lnKreditor;
		private string sSelectedDocId;
		public UltraComboEditor CmbOwner => cmbOwner;
		public long Kreditor { get => lnKreditor; set => lnKreditor = value; }
		public string SelectedDocID { get => sSelectedDocId; set => sSelectedDocId = value; }

		private UltraToolbarsManager ultraToolbarsManager1;
		private UltraToolbarsDockArea _BuWkViewAll_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _BuWkViewAll_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _BuWkViewAll_Toolbars_Dock_Area_Bottom;
		private UltraToolbarsDockArea _BuWkViewAll_Toolbars_Dock_Area_Top;
		private UltraComboEditor cmbOwner;

		public BuWkViewAll()
			: base(new List<LicenseModel> { LicenseModel.REMOTE, LicenseModel.SAP_MM })
		{
			InitializeComponent();
			this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

			orderGrid1.SelectionChanged += OrderGrid1_SelectionChanged;
			orderGrid1.EntrySplitted += OrderGrid1_EntrySplitted;
			orderGrid1.SplitResetted += OrderGrid1_SplitResetted;
			orderGrid1.ArchivView += OrderGrid1_ArchivView;
		}

		private void OrderGrid1_ArchivView(object sender, ArchivSearchEventArgs e)
		{
			orderGrid1.ShowArchivView(Context.UserContext, e._ArchivId);
		}

        public event EventHandler<FilterArgs> UpdateDataRequested;
        public event EventHandler<AutoLinkArgs> AutoDocLinkRequested;
        public event EventHandler<SelectedWKArgs> LinkDataRequested;
		public event EventHandler<SelectedWKArgs> UnlinkDataRequested;
		public event EventHandler<SelectedWKArgs> SelectionChanged;
		public event EventHandler<EventArgs> LinkDataCompleted;
		public event EventHandler<ImageMarkModusArgs> MarkModusChanged;
		public event EventHandler<NavigationArgs> MarkNavigationChanged;
		public event EventHandler<EventArgs> CreateBU_Split;

		private void orderGrid1_Load(object sender, EventArgs e)
		{
			cmbOwner.ValueMember = "Key";
			cmbOwner.DataSource = new KeyValuePair<WK_TYPE, string>[] {
				new KeyValuePair<WK_TYPE, string>(WK_TYPE.ALL_DATA, "Alle"),
				new KeyValuePair<WK_TYPE, string>(WK_TYPE.ALL_DATA, "Alle akt. Lieferant"),
				new KeyValuePair<WK_TYPE, string>(WK_TYPE.ONLY_UNLINKED, "Offen akt. Lieferant")};
			cmbOwner.DisplayMember = "Value";
			cmbOwner.SelectedIndex = 2;

			dtpShowFrom.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddYears(-1);
			dtpShowTo.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddDays(1).AddTicks(-1);
		}

		public void Clear()
		{
			lnKreditor = -1;
			SelectedDocID = string.Empty;
		}

		protected override void Start()
		{
			var configFileName = string.Format("{0}_WEAll_{1}.config", Context.UserContext.Data.StrKuerzel, Context.Modul.ToString());
			orderGrid1.SetConfigProvider(CHelpers.CreateConfigFileProvider(Context.SystemContext, configFileName));
			RefreshData();
		}

		public void SelectRowsForDocLink(BuWkModel[] linkedModels)
		{
		}

		private void btnLink_Click(object sender, EventArgs e)
		{
		}

		private void btnAutoMerge_Click(object sender, EventArgs e)
		{
		}
		private void OrderGrid1_SelectionChanged(object sender, SelectedBuWkModelChangedEventArgs e)
		{
			var eventArg = new SelectedWKArgs();
			var selectedInfoRows = e.BuWKInfos;

			if (selectedInfoRows == null || selectedInfoRows.Length == 0)
				return;

			eventArg.Selected_WK_UIDs = selectedInfoRows.Select(s => s.EXT_WE_ID).ToArray();
			if (SelectionChanged != null)
				SelectionChanged(sender, eventArg);
		}

		public void Update(BuWkInfo[] data)
		{
			orderGrid1.LoadData(data);
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
		}

		public void RefreshData()
		{
			if (UpdateDataRequested != null)
			{

				var owner = WK_TYPE.ALL_DATA;
				if (cmbOwner.SelectedItem != null)
					owner = (WK_TYPE)cmbOwner.Value;
				if (cmbOwner.Text == "Alle")
				{
					var eventArg = new FilterArgs()
					{
						FROM = dtpShowFrom.Value,
						TO = dtpShowTo.Value,
						REQUEST_TYPE = owner,
						KREDITOR = -1
					};
					UpdateDataRequested(this, eventArg);
				}
				else
				{
					var eventArg = new FilterArgs()
					{
						FROM = dtpShowFrom.Value,
						TO = dtpShowTo.Value,
						REQUEST_TYPE = owner,
						KREDITOR = lnKreditor
					};
					UpdateDataRequested(this, eventArg);
				}
			}
		}

		private void OrderGrid1_SplitResetted(object sender, EventArgs e)
		{
			RefreshData();
		}

		private void OrderGrid1_EntrySplitted(object sender, EventArgs e)
		{
			RefreshData();
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (keyData == Keys.F5)
			{
				RefreshData();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void cmbOwner_SelectionChanged(object sender, EventArgs e)
		{
			RefreshData();
		}

		private void dtpShowFrom_ValueChanged(object sender, EventArgs e)
		{
			RefreshData();
		}

		private void dtpShowTo_ValueChanged(object sender, EventArgs e)
		{
			RefreshData();
		}

        public void SelectRow(string[] wkUIDs)
        {
			orderGrid1.SelectRow(wkUIDs);
		}

        private void btnMatchAndLink_Click(object sender, EventArgs e)
		{
		}
		private void btnPrevious_Click(object sender, EventArgs e)
		{
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
		}

		private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "btnRefresh":
					RefreshData();
					break;
				case "btnLink":
					var eventArg = new SelectedWKArgs();
					var selectedInfoRows = orderGrid1.GetSelectedRows();
					if (selectedInfoRows == null || selectedInfoRows.Length == 0)
						return;
					if (string.IsNullOrEmpty(sSelectedDocId))
					{
						return;
					}
					eventArg.Selected_WK_UIDs = selectedInfoRows.Select(s => s.EXT_WE_ID).ToArray();
					if (LinkDataRequested != null)
						LinkDataRequested(sender, eventArg);

					if (LinkDataCompleted != null)
						LinkDataCompleted(sender, e);
					break;
				case "btnFind":
					if (string.IsNullOrEmpty(sSelectedDocId))
					{
						return;
					}

					using (BusyIndicator.ShowCursorWait(this))
					{
						var dlgArgs = new AutoLinkArgs();

						if (AutoDocLinkRequested != null)
							AutoDocLinkRequested(sender, dlgArgs);
					}
					break;
				case "btnAutoLink":
					if (string.IsNullOrEmpty(sSelectedDocId))
					{
						return;
					}

					using (BusyIndicator.ShowCursorWait(this))
					{
						if (AutoDocLinkRequested != null)
							AutoDocLinkRequested(sender, new AutoLinkArgs() { OnlyMark = false });

						if (LinkDataCompleted != null)
							LinkDataCompleted(sender, e);
					}
					break;
				case "btnPrevious":
					if (MarkNavigationChanged != null)
						MarkNavigationChanged(this, new NavigationArgs() { NaviAction = NAVIGATION_TYPE.BACKWARD });
					break;
				case "btnForward":
					if (MarkNavigationChanged != null)
						MarkNavigationChanged(this, new NavigationArgs() { NaviAction = NAVIGATION_TYPE.FORWARD });
					break;
			}
		}

		private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
		{
			// Hide the tool list by using the Cancel flag of the event args.
			e.Cancel = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			UltraToolbar ultraToolbar1 = new UltraToolbar("UltraToolbar1");
			ControlContainerTool ccOwner = new ControlContainerTool("ControlContainerTool1");
			ControlContainerTool ccStart = new ControlContainerTool("ccStart");
			ControlContainerTool ccEnd = new ControlContainerTool("ccEnd");
			UltraToolbar utbActions = new UltraToolbar("utbActions");
			ButtonTool btnRefresh = new ButtonTool("btnRefresh");
			ButtonTool btnLink = new ButtonTool("btnLink");
			ButtonTool ButtonTool3 = new ButtonTool("btnFind");
			ButtonTool btnAutoLink = new ButtonTool("btnAutoLink");
			ButtonTool btnPrevious = new ButtonTool("btnPrevious");
			ButtonTool btnForward = new ButtonTool("btnForward");
			ControlContainerTool ControlContainerTool1 = new ControlContainerTool("ControlContainerTool1");
			ControlContainerTool ccStart1 = new ControlContainerTool("ccStart");
			ControlContainerTool ccEnd1 = new ControlContainerTool("ccEnd");
			ButtonTool ButtonTool2 = new ButtonTool("btnRefresh");
			Infragistics.Win.Appearance refreshAppearance = new Infragistics.Win.Appearance();
			ButtonTool ButtonTool8 = new ButtonTool("btnLink");
			Infragistics.Win.Appearance ApplyAppearanceBase = new Infragistics.Win.Appearance();
			ButtonTool ButtonTool1 = new ButtonTool("btnFind");
			Infragistics.Win.Appearance selectXmlFilesApplyAppearanceBase = new Infragistics.Win.Appearance();
			ButtonTool ButtonTool5 = new ButtonTool("btnAutoLink");
			Infragistics.Win.Appearance BeforeDropDownDownloadApplyAppearanceBase = new Infragistics.Win.Appearance();
			ButtonTool ButtonTool9 = new ButtonTool("btnPrevious");
			Infragistics.Win.Appearance previousApplyAppearanceBase = new Infragistics.Win.Appearance();
			ButtonTool ButtonTool11 = new ButtonTool("btnForward");
			Infragistics.Win.Appearance nextApplyAppearanceBase = new Infragistics.Win.Appearance();
			ValueListItem valueListItem1 = new ValueListItem();
			ValueListItem valueListItem2 = new ValueListItem();
			cmbOwner = new UltraComboEditor();
			this.dtpShowTo = new System.Windows.Forms.DateTimePicker();
			this.dtpShowFrom = new System.Windows.Forms.DateTimePicker();
			this.ultraToolbarsManager1 = new UltraToolbarsManager(this.components);
			this._BuWkViewAll_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			this._BuWkViewAll_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			this._BuWkViewAll_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			this.orderGrid1 = new OrderGrid();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cmbOwner)).BeginInit();
			this.SuspendLayout();
			// 
			// dtpShowTo
			// 
			this.dtpShowTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpShowTo.Location = new System.Drawing.Point(1208, 2);
			this.dtpShowTo.Name = "dtpShowTo";
			this.dtpShowTo.Size = new System.Drawing.Size(78, 20);
			this.dtpShowTo.TabIndex = 28;
			this.dtpShowTo.Visible = false;
			this.dtpShowTo.ValueChanged += new System.EventHandler(this.dtpShowTo_ValueChanged);
			// 
			// dtpShowFrom
			// 
			this.dtpShowFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpShowFrom.Location = new System.Drawing.Point(1124, 2);
			this.dtpShowFrom.Name = "dtpShowFrom";
			this.dtpShowFrom.Size = new System.Drawing.Size(78, 20);
			this.dtpShowFrom.TabIndex = 26;
			this.dtpShowFrom.Visible = false;
			this.dtpShowFrom.ValueChanged += new System.EventHandler(this.dtpShowFrom_ValueChanged);
			// 
			// _BuWkViewAll_Toolbars_Dock_Area_Left
			// 
			this._BuWkViewAll_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BuWkViewAll_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._BuWkViewAll_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._BuWkViewAll_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._BuWkViewAll_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._BuWkViewAll_Toolbars_Dock_Area_Left.Name = "_BuWkViewAll_Toolbars_Dock_Area_Left";
			this._BuWkViewAll_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 604);
			this._BuWkViewAll_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraToolbarsManager1
			// 
			this.ultraToolbarsManager1.DesignerFlags = 1;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
			ccOwner.ControlName = "cmbOwner";
			ccStart.ControlName = "dtpShowFrom";
			ccStart.InstanceProps.MinWidth = 100;
			ccEnd.ControlName = "dtpShowTo";
			ccEnd.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ccEnd.InstanceProps.MinWidth = 100;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ccOwner, ccStart,ccEnd
			});
			ccOwner.InstanceProps.MinWidth = 100;
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Text = "UltraToolbar1";
			utbActions.DockedColumn = 1;
			utbActions.DockedRow = 0;
			utbActions.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			btnRefresh,
			btnLink,
			ButtonTool3,
			btnAutoLink,
			btnPrevious,
			btnForward});
			utbActions.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			utbActions.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			utbActions.Text = "utbActions";
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1, utbActions});
			this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ControlContainerTool1.ControlName = "cmbOwner";
			ControlContainerTool1.SharedPropsInternal.Caption = "ControlContainerTool1";
			ccStart1.ControlName = "dtpShowFrom";
			ccStart1.SharedPropsInternal.Caption = "Erstellt von:";
			ccStart1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			ccEnd1.ControlName = "dtpShowTo";
			ccEnd1.SharedPropsInternal.Caption = "bis:";
			ccEnd1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			refreshAppearance.Image = Dralalio.Properties.Resources.Refresh_Green16;
			ButtonTool2.SharedPropsInternal.AppearancesSmall.Appearance = refreshAppearance;
			ButtonTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			ButtonTool2.SharedPropsInternal.ToolTipText = "Aktualisieren [F5]";
			ApplyAppearanceBase.Image = Dralalio.Properties.Resources.Link;
			ButtonTool8.SharedPropsInternal.AppearancesSmall.Appearance = ApplyAppearanceBase;
			ButtonTool8.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			ButtonTool8.SharedPropsInternal.ToolTipText = "Zuordnen";
			selectXmlFilesApplyAppearanceBase.Image = Dralalio.Properties.Resources.SychronizeListHS;
			ButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = selectXmlFilesApplyAppearanceBase;
			ButtonTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			ButtonTool1.SharedPropsInternal.ToolTipText = "Abgleichen";
			BeforeDropDownDownloadApplyAppearanceBase.Image = Dralalio.Properties.Resources.SychronizeListHS_Linked16x16;
			ButtonTool5.SharedPropsInternal.AppearancesSmall.Appearance = BeforeDropDownDownloadApplyAppearanceBase;
			ButtonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			ButtonTool5.SharedPropsInternal.ToolTipText = "Abgleichen und zuordnen";
			previousApplyAppearanceBase.Image = Dralalio.Properties.Resources.Move_Previous__Arrow__Green32;
			ButtonTool9.SharedPropsInternal.AppearancesSmall.Appearance = previousApplyAppearanceBase;
			ButtonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			ButtonTool9.SharedPropsInternal.ToolTipText = "vorherige Markierung";
			nextApplyAppearanceBase.Image = Dralalio.Properties.Resources.Move_Next__Arrow__Green32;
			ButtonTool11.SharedPropsInternal.AppearancesSmall.Appearance = nextApplyAppearanceBase;
			ButtonTool11.SharedPropsInternal.ToolTipText = "nächste Markierung";
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ControlContainerTool1, ccStart1, ccEnd1,ButtonTool2,ButtonTool8, ButtonTool1, ButtonTool5, ButtonTool9, ButtonTool11});
			this.ultraToolbarsManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolbarListDropdown);
			this.ultraToolbarsManager1.ToolClick += new ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// _BuWkViewAll_Toolbars_Dock_Area_Right
			// 
			this._BuWkViewAll_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BuWkViewAll_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._BuWkViewAll_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._BuWkViewAll_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._BuWkViewAll_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1286, 27);
			this._BuWkViewAll_Toolbars_Dock_Area_Right.Name = "_BuWkViewAll_Toolbars_Dock_Area_Right";
			this._BuWkViewAll_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 604);
			this._BuWkViewAll_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _BuWkViewAll_Toolbars_Dock_Area_Top
			// 
			this._BuWkViewAll_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BuWkViewAll_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._BuWkViewAll_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._BuWkViewAll_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._BuWkViewAll_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._BuWkViewAll_Toolbars_Dock_Area_Top.Name = "_BuWkViewAll_Toolbars_Dock_Area_Top";
			this._BuWkViewAll_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1286, 27);
			this._BuWkViewAll_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _BuWkViewAll_Toolbars_Dock_Area_Bottom
			// 
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 631);
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom.Name = "_BuWkViewAll_Toolbars_Dock_Area_Bottom";
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1286, 0);
			this._BuWkViewAll_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// cmbOwner
			// 
			cmbOwner.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			
			valueListItem1.DataValue = "Offen ";
			valueListItem2.DataValue = "Zugeordnet";
			cmbOwner.Items.AddRange(new Infragistics.Win.ValueListItem[] {valueListItem1, valueListItem2 });
			cmbOwner.Location = new System.Drawing.Point(958, 1);
			cmbOwner.Name = "cmbOwner";
			cmbOwner.Size = new System.Drawing.Size(160, 21);
			cmbOwner.TabIndex = 24;
			cmbOwner.Visible = false;
			cmbOwner.SelectionChanged += new System.EventHandler(this.cmbOwner_SelectionChanged);
			// 
			// orderGrid1
			// 
			this.orderGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.orderGrid1.Location = new System.Drawing.Point(0, 27);
			this.orderGrid1.Name = "orderGrid1";
			this.orderGrid1.Size = new System.Drawing.Size(1286, 604);
			this.orderGrid1.TabIndex = 0;
			this.orderGrid1.Load += new System.EventHandler(this.orderGrid1_Load);
			// 
			// BuWkViewAll
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.dtpShowTo);
			this.Controls.Add(this.dtpShowFrom);
			this.Controls.Add(cmbOwner);
			this.Controls.Add(this.orderGrid1);
			this.Controls.Add(this._BuWkViewAll_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._BuWkViewAll_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._BuWkViewAll_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._BuWkViewAll_Toolbars_Dock_Area_Top);
			this.Name = "BuWkViewAll";
			this.Size = new System.Drawing.Size(1286, 631);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cmbOwner)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
