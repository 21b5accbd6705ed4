namespace Dralalio.UACommonDlg
{
    partial class DlgWorkflowExternUser
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("WorkflowExternUserInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MANDNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KANZLEI");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BETRIEBNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FIBU");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KUERZEL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EXT_USERNAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EXT_EMAIL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EXT_SCOPE_TYPE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Error");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundScopeType", 0, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.None, false);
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
            this.DlgAddEditWorkflowExternUser_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnApply = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.grSachkonto = new System.Windows.Forms.GroupBox();
            this.gridWorkflowExternUser = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.workflowExternUserInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnAdd = new Infragistics.Win.Misc.UltraButton();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.txtFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnEdit = new Infragistics.Win.Misc.UltraButton();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgAddEditWorkflowExternUser_Fill_Panel.SuspendLayout();
            this.grSachkonto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkflowExternUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.workflowExternUserInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgAddEditWorkflowExternUser_Fill_Panel
            // 
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.btnApply);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.grSachkonto);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Name = "DlgAddEditWorkflowExternUser_Fill_Panel";
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Size = new System.Drawing.Size(746, 500);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.TabIndex = 0;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApply.Location = new System.Drawing.Point(282, 470);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(88, 24);
            this.btnApply.TabIndex = 11;
            this.btnApply.Text = "Übernehmen";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(376, 470);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 24);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Abbrechen";
            // 
            // grSachkonto
            // 
            this.grSachkonto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grSachkonto.Controls.Add(this.gridWorkflowExternUser);
            this.grSachkonto.Controls.Add(this.btnAdd);
            this.grSachkonto.Controls.Add(this.btnDelete);
            this.grSachkonto.Controls.Add(this.txtFilter);
            this.grSachkonto.Controls.Add(this.btnEdit);
            this.grSachkonto.Location = new System.Drawing.Point(8, 6);
            this.grSachkonto.Name = "grSachkonto";
            this.grSachkonto.Size = new System.Drawing.Size(730, 456);
            this.grSachkonto.TabIndex = 10;
            this.grSachkonto.TabStop = false;
            this.grSachkonto.Text = "Externe Workflow Benutzer";
            // 
            // gridWorkflowExternUser
            // 
            this.gridWorkflowExternUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridWorkflowExternUser.DataSource = this.workflowExternUserInfoBindingSource;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridWorkflowExternUser.DisplayLayout.Appearance = appearance1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn7.Header.Caption = "Name";
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Width = 173;
            ultraGridColumn8.Header.Caption = "EMail";
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Width = 177;
            ultraGridColumn9.Header.Caption = "Typ";
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn9.Width = 80;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn10.Hidden = true;
            ultraGridColumn11.Header.Caption = "Typ";
            ultraGridColumn11.Header.VisiblePosition = 10;
            ultraGridColumn11.Width = 242;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11});
            this.gridWorkflowExternUser.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridWorkflowExternUser.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridWorkflowExternUser.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridWorkflowExternUser.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridWorkflowExternUser.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridWorkflowExternUser.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridWorkflowExternUser.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridWorkflowExternUser.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridWorkflowExternUser.DisplayLayout.MaxColScrollRegions = 1;
            this.gridWorkflowExternUser.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridWorkflowExternUser.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridWorkflowExternUser.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridWorkflowExternUser.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridWorkflowExternUser.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridWorkflowExternUser.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridWorkflowExternUser.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridWorkflowExternUser.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridWorkflowExternUser.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridWorkflowExternUser.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridWorkflowExternUser.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridWorkflowExternUser.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridWorkflowExternUser.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridWorkflowExternUser.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.gridWorkflowExternUser.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridWorkflowExternUser.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridWorkflowExternUser.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridWorkflowExternUser.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridWorkflowExternUser.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridWorkflowExternUser.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridWorkflowExternUser.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridWorkflowExternUser.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridWorkflowExternUser.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridWorkflowExternUser.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridWorkflowExternUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridWorkflowExternUser.Location = new System.Drawing.Point(5, 19);
            this.gridWorkflowExternUser.Name = "gridWorkflowExternUser";
            this.gridWorkflowExternUser.Size = new System.Drawing.Size(616, 431);
            this.gridWorkflowExternUser.TabIndex = 1;
            this.gridWorkflowExternUser.Text = "ultraGrid1";
            this.gridWorkflowExternUser.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gridWorkflowExternUser_InitializeLayout);
            this.gridWorkflowExternUser.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridWorkflowExternUser_InitializeRow);
            this.gridWorkflowExternUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridWorkflowExternUser_KeyDown);
            // 
            // workflowExternUserInfoBindingSource
            // 
            this.workflowExternUserInfoBindingSource.DataSource = typeof(UAManagement.Fibu.WorkflowExternUserInfo);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(630, 49);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(91, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Hinzufügen";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(630, 107);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(91, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Löschen";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Location = new System.Drawing.Point(630, 22);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(91, 21);
            this.txtFilter.TabIndex = 0;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Location = new System.Drawing.Point(630, 78);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(91, 23);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "Ändern";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left
            // 
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.Name = "_DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left";
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 500);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right
            // 
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(754, 32);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.Name = "_DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right";
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 500);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top
            // 
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.Name = "_DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top";
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(762, 32);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 532);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom";
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(762, 8);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgWorkflowExternUser
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(762, 540);
            this.Controls.Add(this.DlgAddEditWorkflowExternUser_Fill_Panel);
            this.Controls.Add(this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgWorkflowExternUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Externe Workflow Benutzer";
            this.DlgAddEditWorkflowExternUser_Fill_Panel.ResumeLayout(false);
            this.grSachkonto.ResumeLayout(false);
            this.grSachkonto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkflowExternUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.workflowExternUserInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgAddEditWorkflowExternUser_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton btnApply;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private System.Windows.Forms.GroupBox grSachkonto;
        public Infragistics.Win.UltraWinGrid.UltraGrid gridWorkflowExternUser;
        private Infragistics.Win.Misc.UltraButton btnAdd;
        private Infragistics.Win.Misc.UltraButton btnDelete;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilter;
        private Infragistics.Win.Misc.UltraButton btnEdit;
        private System.Windows.Forms.BindingSource workflowExternUserInfoBindingSource;
    }
}
