namespace Dralalio.UACommonDlg
{
    partial class DlgCheckInOut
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCheckInOut));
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            this._LockList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnCheckOut = new System.Windows.Forms.Button();
            this.CheckInOut_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnCheckIn = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbLockOptions = new System.Windows.Forms.GroupBox();
            this.cbVersions = new System.Windows.Forms.ComboBox();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cbLockType = new System.Windows.Forms.ComboBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.gbAction = new System.Windows.Forms.GroupBox();
            this.rbNoAction = new System.Windows.Forms.RadioButton();
            this.rbFolderOpen = new System.Windows.Forms.RadioButton();
            this.rbFileOpen = new System.Windows.Forms.RadioButton();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this._LockList)).BeginInit();
            this.CheckInOut_Fill_Panel.ClientArea.SuspendLayout();
            this.CheckInOut_Fill_Panel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbLockOptions.SuspendLayout();
            this.gbAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // _LockList
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._LockList.DisplayLayout.AddNewBox.Appearance = appearance1;
            this._LockList.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._LockList.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            this._LockList.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._LockList.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance3.BackColor = System.Drawing.Color.White;
            this._LockList.DisplayLayout.Appearance = appearance3;
            appearance4.BackColor = System.Drawing.Color.Black;
            appearance4.FontData.Name = "Trebuchet MS";
            appearance4.FontData.SizeInPoints = 9F;
            appearance4.ForeColor = System.Drawing.Color.White;
            appearance4.TextHAlignAsString = "Center";
            this._LockList.DisplayLayout.CaptionAppearance = appearance4;
            this._LockList.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_LockList.DisplayLayout.FixedHeaderOffImage")));
            this._LockList.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_LockList.DisplayLayout.FixedHeaderOnImage")));
            this._LockList.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_LockList.DisplayLayout.FixedRowOffImage")));
            this._LockList.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_LockList.DisplayLayout.FixedRowOnImage")));
            appearance5.FontData.BoldAsString = "True";
            appearance5.FontData.Name = "Trebuchet MS";
            appearance5.FontData.SizeInPoints = 10F;
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance5.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance5.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance5.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._LockList.DisplayLayout.GroupByBox.Appearance = appearance5;
            this._LockList.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._LockList.DisplayLayout.MaxColScrollRegions = 1;
            this._LockList.DisplayLayout.MaxRowScrollRegions = 1;
            this._LockList.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._LockList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._LockList.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._LockList.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._LockList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._LockList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._LockList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._LockList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this._LockList.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Transparent;
            appearance7.FontData.Name = "Verdana";
            this._LockList.DisplayLayout.Override.CellAppearance = appearance7;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._LockList.DisplayLayout.Override.CellButtonAppearance = appearance8;
            this._LockList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._LockList.DisplayLayout.Override.FilterCellAppearance = appearance9;
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance10.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance10.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._LockList.DisplayLayout.Override.FilterClearButtonAppearance = appearance10;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance11.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this._LockList.DisplayLayout.Override.FilterRowPromptAppearance = appearance11;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance12.FontData.BoldAsString = "True";
            appearance12.FontData.Name = "Trebuchet MS";
            appearance12.FontData.SizeInPoints = 10F;
            appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance12.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance12.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance12.TextHAlignAsString = "Left";
            appearance12.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._LockList.DisplayLayout.Override.HeaderAppearance = appearance12;
            this._LockList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._LockList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BorderColor = System.Drawing.Color.Transparent;
            this._LockList.DisplayLayout.Override.RowAppearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.White;
            this._LockList.DisplayLayout.Override.RowSelectorAppearance = appearance14;
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.Black;
            this._LockList.DisplayLayout.Override.SelectedCellAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance16.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._LockList.DisplayLayout.Override.SelectedRowAppearance = appearance16;
            this._LockList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance17.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance17.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance17;
            appearance18.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance18;
            appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance19.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance19.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance19;
            appearance20.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance20.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance20;
            appearance21.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance21.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance21.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance21;
            this._LockList.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this._LockList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._LockList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._LockList.Dock = System.Windows.Forms.DockStyle.Top;
            this._LockList.Location = new System.Drawing.Point(0, 0);
            this._LockList.Name = "_LockList";
            this._LockList.Size = new System.Drawing.Size(490, 302);
            this._LockList.TabIndex = 11;
            this._LockList.Text = "Heftung";
            this._LockList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._LockList_InitializeLayout);
            this._LockList.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this._LockList_AfterSelectChange);
            this._LockList.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this._LockList_DoubleClickRow);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(355, 487);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(112, 21);
            this.btnExit.TabIndex = 14;
            this.btnExit.Text = "Beenden";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnCheckOut
            // 
            this.btnCheckOut.Enabled = false;
            this.btnCheckOut.Location = new System.Drawing.Point(343, 20);
            this.btnCheckOut.Name = "btnCheckOut";
            this.btnCheckOut.Size = new System.Drawing.Size(112, 22);
            this.btnCheckOut.TabIndex = 12;
            this.btnCheckOut.Text = "Auschecken";
            this.btnCheckOut.UseVisualStyleBackColor = true;
            this.btnCheckOut.Click += new System.EventHandler(this.btnCheckInOut_Click);
            // 
            // CheckInOut_Fill_Panel
            // 
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.groupBox1);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.gbLockOptions);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.gbAction);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this.btnExit);
            this.CheckInOut_Fill_Panel.ClientArea.Controls.Add(this._LockList);
            this.CheckInOut_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CheckInOut_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckInOut_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.CheckInOut_Fill_Panel.Name = "CheckInOut_Fill_Panel";
            this.CheckInOut_Fill_Panel.Size = new System.Drawing.Size(490, 536);
            this.CheckInOut_Fill_Panel.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnCheckIn);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Location = new System.Drawing.Point(12, 463);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(279, 63);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ausstehende Heftungsänderungen";
            // 
            // btnCheckIn
            // 
            this.btnCheckIn.Location = new System.Drawing.Point(14, 24);
            this.btnCheckIn.Name = "btnCheckIn";
            this.btnCheckIn.Size = new System.Drawing.Size(116, 21);
            this.btnCheckIn.TabIndex = 25;
            this.btnCheckIn.Text = "Einchecken";
            this.btnCheckIn.UseVisualStyleBackColor = true;
            this.btnCheckIn.Click += new System.EventHandler(this.btnCheckIn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(149, 24);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 21);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = "Verwerfen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbLockOptions
            // 
            this.gbLockOptions.Controls.Add(this.cbVersions);
            this.gbLockOptions.Controls.Add(this.ultraLabel2);
            this.gbLockOptions.Controls.Add(this.cbLockType);
            this.gbLockOptions.Controls.Add(this.ultraLabel1);
            this.gbLockOptions.Location = new System.Drawing.Point(12, 308);
            this.gbLockOptions.Name = "gbLockOptions";
            this.gbLockOptions.Size = new System.Drawing.Size(461, 79);
            this.gbLockOptions.TabIndex = 24;
            this.gbLockOptions.TabStop = false;
            this.gbLockOptions.Text = "Sperroptionen";
            // 
            // cbVersions
            // 
            this.cbVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersions.FormattingEnabled = true;
            this.cbVersions.Items.AddRange(new object[] {
            "Alle",
            "Aktuelle"});
            this.cbVersions.Location = new System.Drawing.Point(76, 43);
            this.cbVersions.Name = "cbVersions";
            this.cbVersions.Size = new System.Drawing.Size(74, 21);
            this.cbVersions.TabIndex = 23;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(9, 46);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(61, 23);
            this.ultraLabel2.TabIndex = 22;
            this.ultraLabel2.Text = "Versionen:";
            // 
            // cbLockType
            // 
            this.cbLockType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLockType.FormattingEnabled = true;
            this.cbLockType.Location = new System.Drawing.Point(76, 16);
            this.cbLockType.Name = "cbLockType";
            this.cbLockType.Size = new System.Drawing.Size(379, 21);
            this.cbLockType.TabIndex = 21;
            this.cbLockType.SelectedIndexChanged += new System.EventHandler(this.cbLockType_SelectedIndexChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(9, 19);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(61, 23);
            this.ultraLabel1.TabIndex = 20;
            this.ultraLabel1.Text = "Typ:";
            // 
            // gbAction
            // 
            this.gbAction.Controls.Add(this.rbNoAction);
            this.gbAction.Controls.Add(this.rbFolderOpen);
            this.gbAction.Controls.Add(this.rbFileOpen);
            this.gbAction.Controls.Add(this.btnCheckOut);
            this.gbAction.Location = new System.Drawing.Point(12, 392);
            this.gbAction.Name = "gbAction";
            this.gbAction.Size = new System.Drawing.Size(461, 57);
            this.gbAction.TabIndex = 23;
            this.gbAction.TabStop = false;
            this.gbAction.Text = "Seite auschecken zum Bearbeiten";
            // 
            // rbNoAction
            // 
            this.rbNoAction.AutoSize = true;
            this.rbNoAction.Location = new System.Drawing.Point(194, 23);
            this.rbNoAction.Name = "rbNoAction";
            this.rbNoAction.Size = new System.Drawing.Size(85, 17);
            this.rbNoAction.TabIndex = 2;
            this.rbNoAction.Text = "Keine Aktion";
            this.rbNoAction.UseVisualStyleBackColor = true;
            // 
            // rbFolderOpen
            // 
            this.rbFolderOpen.AutoSize = true;
            this.rbFolderOpen.Location = new System.Drawing.Point(101, 23);
            this.rbFolderOpen.Name = "rbFolderOpen";
            this.rbFolderOpen.Size = new System.Drawing.Size(90, 17);
            this.rbFolderOpen.TabIndex = 1;
            this.rbFolderOpen.Text = "Ordner öffnen";
            this.rbFolderOpen.UseVisualStyleBackColor = true;
            // 
            // rbFileOpen
            // 
            this.rbFileOpen.AutoSize = true;
            this.rbFileOpen.Checked = true;
            this.rbFileOpen.Location = new System.Drawing.Point(14, 23);
            this.rbFileOpen.Name = "rbFileOpen";
            this.rbFileOpen.Size = new System.Drawing.Size(83, 17);
            this.rbFileOpen.TabIndex = 0;
            this.rbFileOpen.TabStop = true;
            this.rbFileOpen.Text = "Datei öffnen";
            this.rbFileOpen.UseVisualStyleBackColor = true;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Left
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Left";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 536);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Right
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(498, 32);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Right";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 536);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Top
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Top";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(506, 32);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgCheckInOut_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 568);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Name = "_DlgCheckInOut_UltraFormManager_Dock_Area_Bottom";
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(506, 8);
            this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgCheckInOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(506, 576);
            this.Controls.Add(this.CheckInOut_Fill_Panel);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgCheckInOut_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCheckInOut";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dokument extern bearbeiten";
            ((System.ComponentModel.ISupportInitialize)(this._LockList)).EndInit();
            this.CheckInOut_Fill_Panel.ClientArea.ResumeLayout(false);
            this.CheckInOut_Fill_Panel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gbLockOptions.ResumeLayout(false);
            this.gbAction.ResumeLayout(false);
            this.gbAction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.UltraWinGrid.UltraGrid _LockList;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnCheckOut;
        private Infragistics.Win.Misc.UltraPanel CheckInOut_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgCheckInOut_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.GroupBox gbAction;
        private System.Windows.Forms.RadioButton rbNoAction;
        private System.Windows.Forms.RadioButton rbFolderOpen;
        private System.Windows.Forms.RadioButton rbFileOpen;
        private System.Windows.Forms.GroupBox gbLockOptions;
        private System.Windows.Forms.ComboBox cbVersions;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private System.Windows.Forms.ComboBox cbLockType;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.Button btnCheckIn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnCancel;
    }
}
