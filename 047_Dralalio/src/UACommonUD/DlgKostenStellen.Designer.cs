namespace Dralalio.UACommonUD
{
	partial class DlgKostenStellen
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel DlgSachkonten_Fill_Panel;
		public Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		private Infragistics.Win.Misc.UltraButton btnApply;
		private Infragistics.Win.Misc.UltraButton btnHelp;
		private Infragistics.Win.Misc.UltraButton btnImport;
		private Infragistics.Win.Misc.UltraButton btnDelete;
		private Infragistics.Win.Misc.UltraButton btnEdit;
		private Infragistics.Win.Misc.UltraButton btnAdd;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilter1;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private common_cs.UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Bottom;
		private Infragistics.Win.Misc.UltraButton btnExport;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraButton ubtnSchlagwoerter;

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
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.btnExport = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.txtFilter1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnApply = new Infragistics.Win.Misc.UltraButton();
			this.btnHelp = new Infragistics.Win.Misc.UltraButton();
			this.btnImport = new Infragistics.Win.Misc.UltraButton();
			this.ubtnSchlagwoerter = new Infragistics.Win.Misc.UltraButton();
			this.btnDelete = new Infragistics.Win.Misc.UltraButton();
			this.btnEdit = new Infragistics.Win.Misc.UltraButton();
			this.btnAdd = new Infragistics.Win.Misc.UltraButton();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgSachkonten_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFilter1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgSachkonten_Fill_Panel
			// 
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.ultraLabel1);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnExport);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnCancel);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.txtFilter1);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.ultraGrid1);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnApply);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnHelp);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnImport);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.ubtnSchlagwoerter);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnDelete);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnEdit);
			this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnAdd);
			this.DlgSachkonten_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgSachkonten_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgSachkonten_Fill_Panel.Location = new System.Drawing.Point(4, 27);
			this.DlgSachkonten_Fill_Panel.Name = "DlgSachkonten_Fill_Panel";
			this.DlgSachkonten_Fill_Panel.Size = new System.Drawing.Size(531, 510);
			this.DlgSachkonten_Fill_Panel.TabIndex = 0;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.ultraLabel1.Location = new System.Drawing.Point(418, 12);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(68, 12);
			this.ultraLabel1.TabIndex = 9;
			this.ultraLabel1.Text = "Filtern";
			// 
			// btnExport
			// 
			this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnExport.Location = new System.Drawing.Point(418, 223);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(91, 23);
			this.btnExport.TabIndex = 10;
			this.btnExport.Text = "Exportieren";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(418, 474);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(91, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Abbrechen";
			// 
			// txtFilter1
			// 
			this.txtFilter1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.txtFilter1.Location = new System.Drawing.Point(418, 27);
			this.txtFilter1.Name = "txtFilter1";
			this.txtFilter1.Size = new System.Drawing.Size(91, 21);
			this.txtFilter1.TabIndex = 0;
			this.txtFilter1.TextChanged += new System.EventHandler(this.ultraTextEditor1_TextChanged);
			this.txtFilter1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilter1_KeyDown);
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
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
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
			this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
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
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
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
			this.ultraGrid1.Location = new System.Drawing.Point(8, 27);
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.Size = new System.Drawing.Size(400, 473);
			this.ultraGrid1.TabIndex = 1;
			this.ultraGrid1.Text = "ultraGrid1";
			this.ultraGrid1.BeforePerformAction += new Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventHandler(this.ultraGrid1_BeforePerformAction);
			this.ultraGrid1.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
			this.ultraGrid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGrid1_KeyDown);
			// 
			// btnApply
			// 
			this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnApply.Location = new System.Drawing.Point(418, 445);
			this.btnApply.Name = "btnApplySachkonto";
			this.btnApply.Size = new System.Drawing.Size(91, 23);
			this.btnApply.TabIndex = 7;
			this.btnApply.Text = "Übernehmen";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnHelp.Location = new System.Drawing.Point(418, 416);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(91, 23);
			this.btnHelp.TabIndex = 8;
			this.btnHelp.Text = "Hilfe";
			this.btnHelp.Visible = false;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnImport
			// 
			this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnImport.Location = new System.Drawing.Point(418, 194);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(91, 23);
			this.btnImport.TabIndex = 6;
			this.btnImport.Text = "Importieren";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// ubtnSchlagwoerter
			// 
			this.ubtnSchlagwoerter.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.ubtnSchlagwoerter.Location = new System.Drawing.Point(418, 155);
			this.ubtnSchlagwoerter.Name = "ubtnSchlagwoerter";
			this.ubtnSchlagwoerter.Size = new System.Drawing.Size(91, 23);
			this.ubtnSchlagwoerter.TabIndex = 5;
			this.ubtnSchlagwoerter.Text = "Schlagwörter";
			this.ubtnSchlagwoerter.Click += new System.EventHandler(this.ubtnSchlagwoerter_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnDelete.Location = new System.Drawing.Point(418, 112);
			this.btnDelete.Name = "btnDeleteSachkonto";
			this.btnDelete.Size = new System.Drawing.Size(91, 23);
			this.btnDelete.TabIndex = 5;
			this.btnDelete.Text = "Löschen";
			this.btnDelete.Click += new System.EventHandler(this.btnDeleteKostenstelle_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnEdit.Location = new System.Drawing.Point(418, 83);
			this.btnEdit.Name = "btnEditSachkonto";
			this.btnEdit.Size = new System.Drawing.Size(91, 23);
			this.btnEdit.TabIndex = 4;
			this.btnEdit.Text = "Ändern";
			this.btnEdit.Click += new System.EventHandler(this.btnEditKostenstelle_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnAdd.Location = new System.Drawing.Point(418, 54);
			this.btnAdd.Name = "btnAddSachkonto";
			this.btnAdd.Size = new System.Drawing.Size(91, 23);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Hinzufügen";
			this.btnAdd.Click += new System.EventHandler(this.btnAddKostenstelle_Click);
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Enabled = false;
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.uaFormManager1.Visible = false;
			// 
			// _DlgSachkonten_UltraFormManager_Dock_Area_Left
			// 
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Left";
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 510);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgSachkonten_UltraFormManager_Dock_Area_Right
			// 
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(535, 27);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Right";
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 510);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgSachkonten_UltraFormManager_Dock_Area_Top
			// 
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Top";
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(539, 27);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgSachkonten_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 537);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Bottom";
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(539, 4);
			this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgKostenStellen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(539, 541);
			this.Controls.Add(this.DlgSachkonten_Fill_Panel);
			this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgKostenStellen";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DlgKostenstellen";
			this.DlgSachkonten_Fill_Panel.ResumeLayout(false);
			this.DlgSachkonten_Fill_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFilter1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
