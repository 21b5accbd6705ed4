using System;
using System.Drawing;

namespace Dralalio.Common.Dlg
{
	partial class BlzIban
	{
		private void InitializeComponent() {
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BLZ_DATEN", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ_Zahlungsdienstleister");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PLZ");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn53 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Ort");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kurzbezeichnung");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn55 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InstitutsNr_PAN");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn56 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BIC");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn57 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PRUEF_METHODE");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr_Datensatz");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn59 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Aenderungskennzeichen");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn60 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LOESCH_FLAG");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn61 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nachfolge_BLZ");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN_REGEL");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
			this.gridBLZ = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.butOK = new Infragistics.Win.Misc.UltraButton();
			this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.BlzIban_Fill_Panel = new System.Windows.Forms.Panel();
			this._BlzIban_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._BlzIban_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._BlzIban_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._BlzIban_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			((System.ComponentModel.ISupportInitialize)(this.gridBLZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFilter)).BeginInit();
			this.BlzIban_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridBLZ
			// 
			this.gridBLZ.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			appearance26.BackColor = System.Drawing.SystemColors.Window;
			appearance26.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.gridBLZ.DisplayLayout.Appearance = appearance26;
			ultraGridColumn49.Header.Editor = null;
			ultraGridColumn49.Header.VisiblePosition = 0;
			ultraGridColumn50.Header.Editor = null;
			ultraGridColumn50.Header.VisiblePosition = 1;
			ultraGridColumn50.Hidden = true;
			ultraGridColumn51.Header.Editor = null;
			ultraGridColumn51.Header.VisiblePosition = 2;
			ultraGridColumn51.Width = 263;
			ultraGridColumn52.Header.Editor = null;
			ultraGridColumn52.Header.VisiblePosition = 3;
			ultraGridColumn53.Header.Editor = null;
			ultraGridColumn53.Header.VisiblePosition = 4;
			ultraGridColumn53.Width = 154;
			ultraGridColumn54.Header.Editor = null;
			ultraGridColumn54.Header.VisiblePosition = 5;
			ultraGridColumn54.Hidden = true;
			ultraGridColumn55.Header.Editor = null;
			ultraGridColumn55.Header.VisiblePosition = 6;
			ultraGridColumn55.Hidden = true;
			ultraGridColumn56.Header.Editor = null;
			ultraGridColumn56.Header.VisiblePosition = 7;
			ultraGridColumn57.Header.Editor = null;
			ultraGridColumn57.Header.VisiblePosition = 8;
			ultraGridColumn57.Hidden = true;
			ultraGridColumn58.Header.Editor = null;
			ultraGridColumn58.Header.VisiblePosition = 9;
			ultraGridColumn58.Hidden = true;
			ultraGridColumn59.Header.Editor = null;
			ultraGridColumn59.Header.VisiblePosition = 10;
			ultraGridColumn59.Hidden = true;
			ultraGridColumn60.Header.Editor = null;
			ultraGridColumn60.Header.VisiblePosition = 11;
			ultraGridColumn60.Hidden = true;
			ultraGridColumn61.Header.Editor = null;
			ultraGridColumn61.Header.VisiblePosition = 12;
			ultraGridColumn61.Hidden = true;
			ultraGridColumn62.Header.Editor = null;
			ultraGridColumn62.Header.VisiblePosition = 13;
			ultraGridColumn62.Hidden = true;
			ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn49,
            ultraGridColumn50,
            ultraGridColumn51,
            ultraGridColumn52,
            ultraGridColumn53,
            ultraGridColumn54,
            ultraGridColumn55,
            ultraGridColumn56,
            ultraGridColumn57,
            ultraGridColumn58,
            ultraGridColumn59,
            ultraGridColumn60,
            ultraGridColumn61,
            ultraGridColumn62});
			this.gridBLZ.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
			this.gridBLZ.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridBLZ.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance27.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance27.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance27.BorderColor = System.Drawing.SystemColors.Window;
			this.gridBLZ.DisplayLayout.GroupByBox.Appearance = appearance27;
			appearance28.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridBLZ.DisplayLayout.GroupByBox.BandLabelAppearance = appearance28;
			this.gridBLZ.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance29.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance29.BackColor2 = System.Drawing.SystemColors.Control;
			appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance29.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridBLZ.DisplayLayout.GroupByBox.PromptAppearance = appearance29;
			this.gridBLZ.DisplayLayout.MaxColScrollRegions = 1;
			this.gridBLZ.DisplayLayout.MaxRowScrollRegions = 1;
			appearance30.BackColor = System.Drawing.SystemColors.Window;
			appearance30.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gridBLZ.DisplayLayout.Override.ActiveCellAppearance = appearance30;
			appearance31.BackColor = System.Drawing.SystemColors.Highlight;
			appearance31.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.gridBLZ.DisplayLayout.Override.ActiveRowAppearance = appearance31;
			this.gridBLZ.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			this.gridBLZ.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.gridBLZ.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance32.BackColor = System.Drawing.SystemColors.Window;
			this.gridBLZ.DisplayLayout.Override.CardAreaAppearance = appearance32;
			appearance33.BorderColor = System.Drawing.Color.Silver;
			appearance33.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.gridBLZ.DisplayLayout.Override.CellAppearance = appearance33;
			this.gridBLZ.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
			this.gridBLZ.DisplayLayout.Override.CellPadding = 0;
			this.gridBLZ.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
			this.gridBLZ.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
			appearance34.BackColor = System.Drawing.SystemColors.Control;
			appearance34.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance34.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance34.BorderColor = System.Drawing.SystemColors.Window;
			this.gridBLZ.DisplayLayout.Override.GroupByRowAppearance = appearance34;
			appearance35.TextHAlignAsString = "Left";
			this.gridBLZ.DisplayLayout.Override.HeaderAppearance = appearance35;
			this.gridBLZ.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.gridBLZ.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance39.BackColor = System.Drawing.SystemColors.Window;
			appearance39.BorderColor = System.Drawing.Color.Silver;
			this.gridBLZ.DisplayLayout.Override.RowAppearance = appearance39;
			this.gridBLZ.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gridBLZ.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.gridBLZ.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.gridBLZ.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance47.BackColor = System.Drawing.SystemColors.ControlLight;
			this.gridBLZ.DisplayLayout.Override.TemplateAddRowAppearance = appearance47;
			this.gridBLZ.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.gridBLZ.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.gridBLZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridBLZ.Location = new System.Drawing.Point(9, 30);
			this.gridBLZ.Name = "gridBLZ";
			this.gridBLZ.Size = new System.Drawing.Size(724, 388);
			this.gridBLZ.TabIndex = 2;
			this.gridBLZ.Text = "ultraGrid1";
			this.gridBLZ.DoubleClick += new System.EventHandler(this.gridBLZ_DoubleClick);
			this.gridBLZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridBLZ_KeyDown);
			// 
			// butOK
			// 
			this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Location = new System.Drawing.Point(738, 367);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(104, 23);
			this.butOK.TabIndex = 3;
			this.butOK.Text = "Übernehmen";
			this.butOK.Click += new System.EventHandler(this.ultraButton1_Click);
			// 
			// ultraButton2
			// 
			this.ultraButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ultraButton2.Location = new System.Drawing.Point(738, 396);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.Size = new System.Drawing.Size(104, 23);
			this.ultraButton2.TabIndex = 4;
			this.ultraButton2.Text = "Abbruch";
			this.ultraButton2.Click += new System.EventHandler(this.ultraButton1_Click);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraLabel1.Location = new System.Drawing.Point(738, 12);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(68, 12);
			this.ultraLabel1.TabIndex = 10;
			this.ultraLabel1.Text = "Filtern";
			// 
			// txtFilter
			// 
			this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtFilter.Location = new System.Drawing.Point(738, 30);
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size(104, 21);
			this.txtFilter.TabIndex = 1;
			this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
			this.txtFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyDown);
			// 
			// BlzIban_Fill_Panel
			// 
			this.BlzIban_Fill_Panel.Controls.Add(this.ultraLabel1);
			this.BlzIban_Fill_Panel.Controls.Add(this.txtFilter);
			this.BlzIban_Fill_Panel.Controls.Add(this.ultraButton2);
			this.BlzIban_Fill_Panel.Controls.Add(this.butOK);
			this.BlzIban_Fill_Panel.Controls.Add(this.gridBLZ);
			this.BlzIban_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.BlzIban_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BlzIban_Fill_Panel.Location = new System.Drawing.Point(8, 32);
			this.BlzIban_Fill_Panel.Name = "BlzIban_Fill_Panel";
			this.BlzIban_Fill_Panel.Size = new System.Drawing.Size(850, 428);
			this.BlzIban_Fill_Panel.TabIndex = 0;
			// 
			// _BlzIban_UltraFormManager_Dock_Area_Left
			// 
			this._BlzIban_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BlzIban_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BlzIban_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._BlzIban_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._BlzIban_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._BlzIban_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._BlzIban_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
			this._BlzIban_UltraFormManager_Dock_Area_Left.Name = "_BlzIban_UltraFormManager_Dock_Area_Left";
			this._BlzIban_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 428);
			this._BlzIban_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// _BlzIban_UltraFormManager_Dock_Area_Right
			// 
			this._BlzIban_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BlzIban_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BlzIban_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._BlzIban_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._BlzIban_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._BlzIban_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._BlzIban_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(858, 32);
			this._BlzIban_UltraFormManager_Dock_Area_Right.Name = "_BlzIban_UltraFormManager_Dock_Area_Right";
			this._BlzIban_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 428);
			this._BlzIban_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _BlzIban_UltraFormManager_Dock_Area_Top
			// 
			this._BlzIban_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BlzIban_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BlzIban_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._BlzIban_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._BlzIban_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._BlzIban_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._BlzIban_UltraFormManager_Dock_Area_Top.Name = "_BlzIban_UltraFormManager_Dock_Area_Top";
			this._BlzIban_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(866, 32);
			this._BlzIban_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _BlzIban_UltraFormManager_Dock_Area_Bottom
			// 
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 460);
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.Name = "_BlzIban_UltraFormManager_Dock_Area_Bottom";
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(866, 8);
			this._BlzIban_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// BlzIban
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(866, 468);
			this.Controls.Add(this.BlzIban_Fill_Panel);
			this.Controls.Add(this._BlzIban_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._BlzIban_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._BlzIban_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._BlzIban_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BlzIban";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Bankleitzahl";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BlzIban_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.gridBLZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFilter)).EndInit();
			this.BlzIban_Fill_Panel.ResumeLayout(false);
			this.BlzIban_Fill_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
