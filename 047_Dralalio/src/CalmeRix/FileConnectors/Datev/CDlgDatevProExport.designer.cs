namespace Dralalio.CalmeRix.FileConnectors.Datev
{
  partial class CDlgDatevProExport
  {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private common_cs.AppSettings.AppSettingsCtrl propDatev;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private Infragistics.Win.Misc.UltraButton butCancel;
    private Infragistics.Win.Misc.UltraButton butExport;
    private System.Windows.Forms.BindingSource datevBDDataTableBindingSource;
    private Infragistics.Win.UltraWinGrid.UltraGrid gridPrev;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private common_cs.UAFormManager uaFormManager1;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgDatevExport_UltraFormManager_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgDatevExport_UltraFormManager_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgDatevExport_UltraFormManager_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgDatevExport_UltraFormManager_Dock_Area_Bottom;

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

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      common_cs.AppSettings.CPropertiesViewBuilder cPropertiesViewBuilder1 = new common_cs.AppSettings.CPropertiesViewBuilder();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DatevBD", -1);
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Umsatz");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BU");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Datum", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Gegenkonto");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Belegfeld 1");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Text");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Belegfeld 2");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("USt-ID");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WKZ");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 1");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 2");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kostmenge");
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      this.propDatev = new common_cs.AppSettings.AppSettingsCtrl();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.gridPrev = new Infragistics.Win.UltraWinGrid.UltraGrid();
      this.datevBDDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.butExport = new Infragistics.Win.Misc.UltraButton();
      this.butCancel = new Infragistics.Win.Misc.UltraButton();
      this.uaFormManager1 = new common_cs.UAFormManager();
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridPrev)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.datevBDDataTableBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
      this.SuspendLayout();
      // 
      // propDatev
      // 
      this.propDatev.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propDatev.Location = new System.Drawing.Point(0, 0);
      this.propDatev.Name = "propDatev";
      cPropertiesViewBuilder1.CompoundName = null;
      cPropertiesViewBuilder1.SaveAsSingle = false;
      cPropertiesViewBuilder1.StorageType = common_cs.AppSettings.StorageType.NO_STORAGE;
      cPropertiesViewBuilder1.SuspendChangeEvent = false;
      this.propDatev.PropertyViewBuilder = cPropertiesViewBuilder1;
      this.propDatev.Size = new System.Drawing.Size(245, 461);
      this.propDatev.TabIndex = 0;
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(4, 27);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.gridPrev);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
      this.splitContainer1.Size = new System.Drawing.Size(787, 508);
      this.splitContainer1.SplitterDistance = 538;
      this.splitContainer1.TabIndex = 1;
      // 
      // gridPrev
      // 
      this.gridPrev.DataSource = this.datevBDDataTableBindingSource;
      appearance9.BackColor = System.Drawing.SystemColors.Window;
      appearance9.BorderColor = System.Drawing.SystemColors.InactiveCaption;
      this.gridPrev.DisplayLayout.Appearance = appearance9;
      ultraGridColumn1.Header.VisiblePosition = 2;
      ultraGridColumn2.Header.VisiblePosition = 3;
      ultraGridColumn3.Header.VisiblePosition = 0;
      ultraGridColumn4.Header.VisiblePosition = 4;
      ultraGridColumn5.Header.VisiblePosition = 5;
      ultraGridColumn6.Header.VisiblePosition = 6;
      ultraGridColumn7.Header.VisiblePosition = 8;
      ultraGridColumn8.Header.VisiblePosition = 7;
      ultraGridColumn9.Header.VisiblePosition = 12;
      ultraGridColumn10.Header.VisiblePosition = 1;
      ultraGridColumn11.Header.VisiblePosition = 9;
      ultraGridColumn12.Header.VisiblePosition = 10;
      ultraGridColumn13.Header.VisiblePosition = 11;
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
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13});
      this.gridPrev.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
      this.gridPrev.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.gridPrev.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance6.BorderColor = System.Drawing.SystemColors.Window;
      this.gridPrev.DisplayLayout.GroupByBox.Appearance = appearance6;
      appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
      this.gridPrev.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
      this.gridPrev.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance8.BackColor2 = System.Drawing.SystemColors.Control;
      appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
      this.gridPrev.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
      this.gridPrev.DisplayLayout.MaxColScrollRegions = 1;
      this.gridPrev.DisplayLayout.MaxRowScrollRegions = 1;
      appearance1.BackColor = System.Drawing.SystemColors.Window;
      appearance1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.gridPrev.DisplayLayout.Override.ActiveCellAppearance = appearance1;
      appearance2.BackColor = System.Drawing.SystemColors.Highlight;
      appearance2.ForeColor = System.Drawing.SystemColors.HighlightText;
      this.gridPrev.DisplayLayout.Override.ActiveRowAppearance = appearance2;
      this.gridPrev.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.gridPrev.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance3.BackColor = System.Drawing.SystemColors.Window;
      this.gridPrev.DisplayLayout.Override.CardAreaAppearance = appearance3;
      appearance4.BorderColor = System.Drawing.Color.Silver;
      appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.gridPrev.DisplayLayout.Override.CellAppearance = appearance4;
      this.gridPrev.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
      this.gridPrev.DisplayLayout.Override.CellPadding = 0;
      appearance10.BackColor = System.Drawing.SystemColors.Control;
      appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance10.BorderColor = System.Drawing.SystemColors.Window;
      this.gridPrev.DisplayLayout.Override.GroupByRowAppearance = appearance10;
      appearance11.TextHAlignAsString = "Left";
      this.gridPrev.DisplayLayout.Override.HeaderAppearance = appearance11;
      this.gridPrev.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.gridPrev.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
      appearance12.BackColor = System.Drawing.SystemColors.Window;
      appearance12.BorderColor = System.Drawing.Color.Silver;
      this.gridPrev.DisplayLayout.Override.RowAppearance = appearance12;
      this.gridPrev.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      appearance5.BackColor = System.Drawing.SystemColors.ControlLight;
      this.gridPrev.DisplayLayout.Override.TemplateAddRowAppearance = appearance5;
      this.gridPrev.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.gridPrev.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.gridPrev.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
      this.gridPrev.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
      this.gridPrev.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.gridPrev.Location = new System.Drawing.Point(0, 0);
      this.gridPrev.Name = "gridPrev";
      this.gridPrev.Size = new System.Drawing.Size(538, 508);
      this.gridPrev.TabIndex = 0;
      this.gridPrev.Text = "ultraGrid1";
      // 
      // datevBDDataTableBindingSource
      // 
      this.datevBDDataTableBindingSource.DataSource = typeof(Dralalio.DB.DsDatev.DatevBDDataTable);
      // 
      // splitContainer2
      // 
      this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer2.Location = new System.Drawing.Point(0, 0);
      this.splitContainer2.Name = "splitContainer2";
      this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer2.Panel1
      // 
      this.splitContainer2.Panel1.Controls.Add(this.propDatev);
      // 
      // splitContainer2.Panel2
      // 
      this.splitContainer2.Panel2.Controls.Add(this.butExport);
      this.splitContainer2.Panel2.Controls.Add(this.butCancel);
      this.splitContainer2.Size = new System.Drawing.Size(245, 508);
      this.splitContainer2.SplitterDistance = 461;
      this.splitContainer2.TabIndex = 2;
      // 
      // butExport
      // 
      this.butExport.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.butExport.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.butExport.Location = new System.Drawing.Point(128, 8);
      this.butExport.Name = "butExport";
      this.butExport.Size = new System.Drawing.Size(75, 23);
      this.butExport.TabIndex = 1;
      this.butExport.Text = "Exportieren";
      this.butExport.Click += new System.EventHandler(this.butExport_Click);
      // 
      // butCancel
      // 
      this.butCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Location = new System.Drawing.Point(47, 8);
      this.butCancel.Name = "butCancel";
      this.butCancel.Size = new System.Drawing.Size(75, 23);
      this.butCancel.TabIndex = 1;
      this.butCancel.Text = "Abbrechen";
      // 
      // uaFormManager1
      // 
      this.uaFormManager1.Form = this;
      this.uaFormManager1.UseAppStyling = false;
      this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;

      // 
      // _CDlgDatevExport_UltraFormManager_Dock_Area_Left
      // 
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.Name = "_CDlgDatevExport_UltraFormManager_Dock_Area_Left";
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 508);
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
      // 
      // _CDlgDatevExport_UltraFormManager_Dock_Area_Right
      // 
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(791, 27);
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.Name = "_CDlgDatevExport_UltraFormManager_Dock_Area_Right";
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 508);
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
      // 
      // _CDlgDatevExport_UltraFormManager_Dock_Area_Top
      // 
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.Name = "_CDlgDatevExport_UltraFormManager_Dock_Area_Top";
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(795, 27);
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
      // 
      // _CDlgDatevExport_UltraFormManager_Dock_Area_Bottom
      // 
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 535);
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.Name = "_CDlgDatevExport_UltraFormManager_Dock_Area_Bottom";
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(795, 4);
      this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
      // 
      // CDlgDatevProExport
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(795, 539);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this._CDlgDatevExport_UltraFormManager_Dock_Area_Left);
      this.Controls.Add(this._CDlgDatevExport_UltraFormManager_Dock_Area_Right);
      this.Controls.Add(this._CDlgDatevExport_UltraFormManager_Dock_Area_Top);
      this.Controls.Add(this._CDlgDatevExport_UltraFormManager_Dock_Area_Bottom);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(795, 539);
      this.Name = "CDlgDatevProExport";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "DATEV Rechnungswesen pro - Export Bewegungsdaten";
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridPrev)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.datevBDDataTableBindingSource)).EndInit();
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
      this.splitContainer2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
