namespace Dorrinex.App.ReWe.BescheinigungUSt1TG
{
    partial class Main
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.editGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.cmbZeitraum = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textEditGueltigkeit = new DevExpress.XtraEditors.DateEdit();
            this.simpleButtonKontoSuchDialog = new DevExpress.XtraEditors.SimpleButton();
            this.resourceImageCollectionBescheinigung16 = new Dorrinex.Resources.ImageCollections.ResourceImageCollection();
            this.simpleButtonDateiverk = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAbbrechen = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlGueltig = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSaveRow = new DevExpress.XtraEditors.SimpleButton();
            this.textEditDateiverk = new DevExpress.XtraEditors.TextEdit();
            this.barManagerBescheinigung = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barSubItemMenu = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonNew = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonPrintDirectly = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonExport = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonSaveRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemNew = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrintDirectly = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExport = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.resourceImageCollectionBescheinigung = new Dorrinex.Resources.ImageCollections.ResourceImageCollection();
            this.textEditUStID = new DevExpress.XtraEditors.TextEdit();
            this.textEditSteuernummer = new DevExpress.XtraEditors.TextEdit();
            this.textEditName = new DevExpress.XtraEditors.TextEdit();
            this.textEditKNr = new DevExpress.XtraEditors.TextEdit();
            this.labelControlLink = new DevExpress.XtraEditors.LabelControl();
            this.labelControlUStID = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSteuernummer = new DevExpress.XtraEditors.LabelControl();
            this.labelControlKurzBez = new DevExpress.XtraEditors.LabelControl();
            this.labelControlKNr = new DevExpress.XtraEditors.LabelControl();
            this.checkEditBauleistungen = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditGebaeudereinigungsleistungen = new DevExpress.XtraEditors.CheckEdit();
            this.dataTableBescheinigungBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dataSetBescheinigung = new DataSetBescheinigung();
            this.gridGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.BescheinigungGridControl = new DevExpress.XtraGrid.GridControl();
            this.dataTableBescheinigungBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.BescheinigungGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKontonummer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBauleistungen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGebaeudereinigungsleistung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSteuernummer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUStID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGueltig = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateiverknüpfung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dataTableBescheinigungBindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.pdfHelpProvider1 = new Dorrinex.Framework.Windows.MFCUIBase.PDFHelpProvider();
            this.gridProfileControllerBescheinigungen = new Dorrinex.Windows.DX.GridProfileController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.editGroupControl)).BeginInit();
            this.editGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditGueltigkeit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditGueltigkeit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollectionBescheinigung16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDateiverk.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerBescheinigung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollectionBescheinigung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUStID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSteuernummer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKNr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBauleistungen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGebaeudereinigungsleistungen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableBescheinigungBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetBescheinigung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupControl)).BeginInit();
            this.gridGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BescheinigungGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableBescheinigungBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BescheinigungGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableBescheinigungBindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbZeitraum.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // editGroupControl
            // 
            this.editGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.editGroupControl.Controls.Add(this.labelControl1);
            this.editGroupControl.Controls.Add(this.cmbZeitraum);
            this.editGroupControl.Controls.Add(this.textEditGueltigkeit);
            this.editGroupControl.Controls.Add(this.simpleButtonKontoSuchDialog);
            this.editGroupControl.Controls.Add(this.simpleButtonDateiverk);
            this.editGroupControl.Controls.Add(this.simpleButtonAbbrechen);
            this.editGroupControl.Controls.Add(this.labelControlGueltig);
            this.editGroupControl.Controls.Add(this.simpleButtonSaveRow);
            this.editGroupControl.Controls.Add(this.textEditDateiverk);
            this.editGroupControl.Controls.Add(this.textEditUStID);
            this.editGroupControl.Controls.Add(this.textEditSteuernummer);
            this.editGroupControl.Controls.Add(this.textEditName);
            this.editGroupControl.Controls.Add(this.textEditKNr);
            this.editGroupControl.Controls.Add(this.labelControlLink);
            this.editGroupControl.Controls.Add(this.labelControlUStID);
            this.editGroupControl.Controls.Add(this.labelControlSteuernummer);
            this.editGroupControl.Controls.Add(this.labelControlKurzBez);
            this.editGroupControl.Controls.Add(this.labelControlKNr);
            this.editGroupControl.Controls.Add(this.checkEditBauleistungen);
            this.editGroupControl.Controls.Add(this.checkEditGebaeudereinigungsleistungen);
            this.editGroupControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.editGroupControl.Location = new System.Drawing.Point(0, 442);
            this.editGroupControl.Name = "editGroupControl";
            this.editGroupControl.Size = new System.Drawing.Size(914, 128);
            this.editGroupControl.TabIndex = 0;
            // 
            // cmbZeitraum
            // 
            this.cmbZeitraum.EditValue = "Folgemonat";
            this.cmbZeitraum.Location = new System.Drawing.Point(334, 97);
            this.cmbZeitraum.MenuManager = this.barManagerBescheinigung;
            this.cmbZeitraum.Name = "cmbZeitraum";
            this.cmbZeitraum.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbZeitraum.Properties.DropDownRows = 3;
            this.cmbZeitraum.Properties.Items.AddRange(new object[] {
            "Folgemonat",
            "2 Monate",
            "3 Monate"});
            this.cmbZeitraum.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbZeitraum.Size = new System.Drawing.Size(137, 20);
            this.cmbZeitraum.TabIndex = 14;
            this.cmbZeitraum.SelectedIndexChanged += new System.EventHandler(this.cmbZeitraum_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(20, 104);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(285, 13);
            this.labelControl1.TabIndex = 15;
            this.labelControl1.Text = "Zeitraum für Prüffall \"Ablauf der USt 1 TG Bescheinigungen\"";
            // 
            // textEditGueltigkeit
            // 
            this.textEditGueltigkeit.EditValue = null;
            this.textEditGueltigkeit.EnterMoveNextControl = true;
            this.textEditGueltigkeit.Location = new System.Drawing.Point(529, 41);
            this.textEditGueltigkeit.Name = "textEditGueltigkeit";
            this.textEditGueltigkeit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.textEditGueltigkeit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.textEditGueltigkeit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.textEditGueltigkeit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.textEditGueltigkeit.Size = new System.Drawing.Size(97, 20);
            this.textEditGueltigkeit.TabIndex = 4;
            // 
            // simpleButtonKontoSuchDialog
            // 
            this.simpleButtonKontoSuchDialog.ImageOptions.ImageIndex = 60;
            this.simpleButtonKontoSuchDialog.ImageOptions.ImageList = this.resourceImageCollectionBescheinigung16;
            this.simpleButtonKontoSuchDialog.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonKontoSuchDialog.Location = new System.Drawing.Point(130, 41);
            this.simpleButtonKontoSuchDialog.Name = "simpleButtonKontoSuchDialog";
            this.simpleButtonKontoSuchDialog.Size = new System.Drawing.Size(20, 20);
            this.simpleButtonKontoSuchDialog.TabIndex = 10;
            this.simpleButtonKontoSuchDialog.Click += new System.EventHandler(this.simpleButtonKontoSuchDialog_Click);
            // 
            // resourceImageCollectionBescheinigung16
            // 
            this.resourceImageCollectionBescheinigung16.ImageSize = new System.Drawing.Size(16, 16);
            this.resourceImageCollectionBescheinigung16.ImageStream = null;
            this.resourceImageCollectionBescheinigung16.IsDpiAware = DevExpress.Utils.DefaultBoolean.True;
            this.resourceImageCollectionBescheinigung16.ListKey = "Images16";
            // 
            // simpleButtonDateiverk
            // 
            this.simpleButtonDateiverk.Location = new System.Drawing.Point(794, 41);
            this.simpleButtonDateiverk.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.simpleButtonDateiverk.Name = "simpleButtonDateiverk";
            this.simpleButtonDateiverk.Size = new System.Drawing.Size(20, 20);
            this.simpleButtonDateiverk.TabIndex = 11;
            this.simpleButtonDateiverk.Text = "...";
            this.simpleButtonDateiverk.Click += new System.EventHandler(this.simpleButtonDateiverk_Click);
            // 
            // simpleButtonAbbrechen
            // 
            this.simpleButtonAbbrechen.Location = new System.Drawing.Point(836, 66);
            this.simpleButtonAbbrechen.Name = "simpleButtonAbbrechen";
            this.simpleButtonAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonAbbrechen.TabIndex = 9;
            this.simpleButtonAbbrechen.Text = "Abbrechen";
            this.simpleButtonAbbrechen.Visible = false;
            this.simpleButtonAbbrechen.Click += new System.EventHandler(this.simpleButtonAbbrechen_Click);
            // 
            // labelControlGueltig
            // 
            this.labelControlGueltig.Location = new System.Drawing.Point(529, 22);
            this.labelControlGueltig.Name = "labelControlGueltig";
            this.labelControlGueltig.Size = new System.Drawing.Size(44, 13);
            this.labelControlGueltig.TabIndex = 13;
            this.labelControlGueltig.Text = "Gültigkeit";
            // 
            // simpleButtonSaveRow
            // 
            this.simpleButtonSaveRow.Location = new System.Drawing.Point(836, 41);
            this.simpleButtonSaveRow.Name = "simpleButtonSaveRow";
            this.simpleButtonSaveRow.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonSaveRow.TabIndex = 8;
            this.simpleButtonSaveRow.Text = "Ändern";
            this.simpleButtonSaveRow.Click += new System.EventHandler(this.simpleButtonSaveRow_Click);
            // 
            // textEditDateiverk
            // 
            this.textEditDateiverk.EnterMoveNextControl = true;
            this.textEditDateiverk.Location = new System.Drawing.Point(632, 41);
            this.textEditDateiverk.MenuManager = this.barManagerBescheinigung;
            this.textEditDateiverk.Name = "textEditDateiverk";
            this.textEditDateiverk.Size = new System.Drawing.Size(161, 20);
            this.textEditDateiverk.TabIndex = 5;
            this.textEditDateiverk.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.textEditDateiverk_CustomDisplayText);
            // 
            // barManagerBescheinigung
            // 
            this.barManagerBescheinigung.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManagerBescheinigung.DockControls.Add(this.barDockControlTop);
            this.barManagerBescheinigung.DockControls.Add(this.barDockControlBottom);
            this.barManagerBescheinigung.DockControls.Add(this.barDockControlLeft);
            this.barManagerBescheinigung.DockControls.Add(this.barDockControlRight);
            this.barManagerBescheinigung.Form = this;
            this.barManagerBescheinigung.Images = this.resourceImageCollectionBescheinigung;
            this.barManagerBescheinigung.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemSave,
            this.barButtonItemNew,
            this.barButtonItemDelete,
            this.barButtonItemPrint,
            this.barButtonItemPrintDirectly,
            this.barButtonItemPreview,
            this.barButtonItemExport,
            this.barButtonItemRefresh,
            this.barButtonItemHelp,
            this.barSubItemMenu,
            this.barSubItemButtonSave,
            this.barSubItemButtonNew,
            this.barSubItemButtonDelete,
            this.barSubItemButtonPrint,
            this.barSubItemButtonPrintDirectly,
            this.barSubItemButtonPreview,
            this.barSubItemButtonExport,
            this.barSubItemButtonSaveRefresh,
            this.barSubItemButtonHelp});
            this.barManagerBescheinigung.MainMenu = this.bar2;
            this.barManagerBescheinigung.MaxItemId = 20;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrintDirectly),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPreview),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHelp)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.RotateWhenVertical = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barSubItemMenu
            // 
            this.barSubItemMenu.Caption = "Menü";
            this.barSubItemMenu.Id = 10;
            this.barSubItemMenu.ImageOptions.ImageIndex = 54;
            this.barSubItemMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonPrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonPrintDirectly),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonPreview),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonSaveRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonHelp)});
            this.barSubItemMenu.Name = "barSubItemMenu";
            this.barSubItemMenu.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barSubItemButtonSave
            // 
            this.barSubItemButtonSave.Caption = "Speichern";
            this.barSubItemButtonSave.Id = 11;
            this.barSubItemButtonSave.ImageOptions.ImageIndex = 24;
            this.barSubItemButtonSave.Name = "barSubItemButtonSave";
            this.barSubItemButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonSave_ItemClick);
            // 
            // barSubItemButtonNew
            // 
            this.barSubItemButtonNew.Caption = "Neu";
            this.barSubItemButtonNew.Id = 12;
            this.barSubItemButtonNew.ImageOptions.ImageIndex = 53;
            this.barSubItemButtonNew.Name = "barSubItemButtonNew";
            this.barSubItemButtonNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonNew_ItemClick);
            // 
            // barSubItemButtonDelete
            // 
            this.barSubItemButtonDelete.Caption = "Löschen";
            this.barSubItemButtonDelete.Id = 13;
            this.barSubItemButtonDelete.ImageOptions.ImageIndex = 59;
            this.barSubItemButtonDelete.Name = "barSubItemButtonDelete";
            this.barSubItemButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonDelete_ItemClick);
            // 
            // barSubItemButtonPrint
            // 
            this.barSubItemButtonPrint.Caption = "Drucken auf Standardausgabe";
            this.barSubItemButtonPrint.Id = 14;
            this.barSubItemButtonPrint.ImageOptions.ImageIndex = 89;
            this.barSubItemButtonPrint.Name = "barSubItemButtonPrint";
            this.barSubItemButtonPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonPrint_ItemClick);
            // 
            // barSubItemButtonPrintDirectly
            // 
            this.barSubItemButtonPrintDirectly.Caption = "Direkt drucken";
            this.barSubItemButtonPrintDirectly.Id = 15;
            this.barSubItemButtonPrintDirectly.ImageOptions.ImageIndex = 88;
            this.barSubItemButtonPrintDirectly.Name = "barSubItemButtonPrintDirectly";
            this.barSubItemButtonPrintDirectly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonPrintDirectly_ItemClick);
            // 
            // barSubItemButtonPreview
            // 
            this.barSubItemButtonPreview.Caption = "Druckvorschau";
            this.barSubItemButtonPreview.Id = 16;
            this.barSubItemButtonPreview.ImageOptions.ImageIndex = 87;
            this.barSubItemButtonPreview.Name = "barSubItemButtonPreview";
            this.barSubItemButtonPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonPreview_ItemClick);
            // 
            // barSubItemButtonExport
            // 
            this.barSubItemButtonExport.Caption = "Auswertung exportieren";
            this.barSubItemButtonExport.Id = 17;
            this.barSubItemButtonExport.ImageOptions.ImageIndex = 77;
            this.barSubItemButtonExport.Name = "barSubItemButtonExport";
            this.barSubItemButtonExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonExport_ItemClick);
            // 
            // barSubItemButtonSaveRefresh
            // 
            this.barSubItemButtonSaveRefresh.Caption = "Aktualisieren";
            this.barSubItemButtonSaveRefresh.Id = 18;
            this.barSubItemButtonSaveRefresh.ImageOptions.ImageIndex = 37;
            this.barSubItemButtonSaveRefresh.Name = "barSubItemButtonSaveRefresh";
            this.barSubItemButtonSaveRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonSaveRefresh_ItemClick);
            // 
            // barSubItemButtonHelp
            // 
            this.barSubItemButtonHelp.Caption = "Hilfe";
            this.barSubItemButtonHelp.Id = 19;
            this.barSubItemButtonHelp.ImageOptions.ImageIndex = 70;
            this.barSubItemButtonHelp.Name = "barSubItemButtonHelp";
            this.barSubItemButtonHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonHelp_ItemClick);
            // 
            // barButtonItemSave
            // 
            this.barButtonItemSave.Caption = "Speichern";
            this.barButtonItemSave.Id = 0;
            this.barButtonItemSave.ImageOptions.ImageIndex = 24;
            this.barButtonItemSave.Name = "barButtonItemSave";
            this.barButtonItemSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSave_ItemClick);
            // 
            // barButtonItemNew
            // 
            this.barButtonItemNew.Caption = "Neu";
            this.barButtonItemNew.Id = 1;
            this.barButtonItemNew.ImageOptions.ImageIndex = 53;
            this.barButtonItemNew.Name = "barButtonItemNew";
            this.barButtonItemNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemNew_ItemClick);
            // 
            // barButtonItemDelete
            // 
            this.barButtonItemDelete.Caption = "Löschen";
            this.barButtonItemDelete.Id = 2;
            this.barButtonItemDelete.ImageOptions.ImageIndex = 59;
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
            // 
            // barButtonItemPrint
            // 
            this.barButtonItemPrint.Caption = "Drucken auf Standardausgabe";
            this.barButtonItemPrint.Id = 3;
            this.barButtonItemPrint.ImageOptions.ImageIndex = 89;
            this.barButtonItemPrint.Name = "barButtonItemPrint";
            this.barButtonItemPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPrint_ItemClick);
            // 
            // barButtonItemPrintDirectly
            // 
            this.barButtonItemPrintDirectly.Caption = "Direkt drucken";
            this.barButtonItemPrintDirectly.Id = 4;
            this.barButtonItemPrintDirectly.ImageOptions.ImageIndex = 88;
            this.barButtonItemPrintDirectly.Name = "barButtonItemPrintDirectly";
            this.barButtonItemPrintDirectly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPrintDirectly_ItemClick);
            // 
            // barButtonItemPreview
            // 
            this.barButtonItemPreview.Caption = "Vorschau";
            this.barButtonItemPreview.Id = 5;
            this.barButtonItemPreview.ImageOptions.ImageIndex = 87;
            this.barButtonItemPreview.Name = "barButtonItemPreview";
            this.barButtonItemPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPreview_ItemClick);
            // 
            // barButtonItemExport
            // 
            this.barButtonItemExport.Caption = "Auswertung exportieren";
            this.barButtonItemExport.Id = 6;
            this.barButtonItemExport.ImageOptions.ImageIndex = 77;
            this.barButtonItemExport.Name = "barButtonItemExport";
            this.barButtonItemExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExport_ItemClick);
            // 
            // barButtonItemRefresh
            // 
            this.barButtonItemRefresh.Caption = "Aktualisieren";
            this.barButtonItemRefresh.Id = 7;
            this.barButtonItemRefresh.ImageOptions.ImageIndex = 37;
            this.barButtonItemRefresh.Name = "barButtonItemRefresh";
            this.barButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRefresh_ItemClick);
            // 
            // barButtonItemHelp
            // 
            this.barButtonItemHelp.Caption = "Hilfe";
            this.barButtonItemHelp.Id = 8;
            this.barButtonItemHelp.ImageOptions.ImageIndex = 70;
            this.barButtonItemHelp.Name = "barButtonItemHelp";
            this.barButtonItemHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelp_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManagerBescheinigung;
            this.barDockControlTop.Size = new System.Drawing.Size(914, 32);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 570);
            this.barDockControlBottom.Manager = this.barManagerBescheinigung;
            this.barDockControlBottom.Size = new System.Drawing.Size(914, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 32);
            this.barDockControlLeft.Manager = this.barManagerBescheinigung;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 538);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(914, 32);
            this.barDockControlRight.Manager = this.barManagerBescheinigung;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 538);
            // 
            // resourceImageCollectionBescheinigung
            // 
            this.resourceImageCollectionBescheinigung.ImageSize = new System.Drawing.Size(24, 24);
            this.resourceImageCollectionBescheinigung.ImageStream = null;
            this.resourceImageCollectionBescheinigung.IsDpiAware = DevExpress.Utils.DefaultBoolean.True;
            this.resourceImageCollectionBescheinigung.ListKey = "Images24";
            // 
            // textEditUStID
            // 
            this.textEditUStID.EditValue = "";
            this.textEditUStID.EnterMoveNextControl = true;
            this.textEditUStID.Location = new System.Drawing.Point(440, 41);
            this.textEditUStID.MenuManager = this.barManagerBescheinigung;
            this.textEditUStID.Name = "textEditUStID";
            this.textEditUStID.Size = new System.Drawing.Size(83, 20);
            this.textEditUStID.TabIndex = 3;
            // 
            // textEditSteuernummer
            // 
            this.textEditSteuernummer.EnterMoveNextControl = true;
            this.textEditSteuernummer.Location = new System.Drawing.Point(334, 41);
            this.textEditSteuernummer.MenuManager = this.barManagerBescheinigung;
            this.textEditSteuernummer.Name = "textEditSteuernummer";
            this.textEditSteuernummer.Size = new System.Drawing.Size(100, 20);
            this.textEditSteuernummer.TabIndex = 2;
            this.textEditSteuernummer.EditValueChanged += new System.EventHandler(this.textEditSteuernummer_EditValueChanged);
            // 
            // textEditName
            // 
            this.textEditName.EnterMoveNextControl = true;
            this.textEditName.Location = new System.Drawing.Point(160, 41);
            this.textEditName.MenuManager = this.barManagerBescheinigung;
            this.textEditName.Name = "textEditName";
            this.textEditName.Size = new System.Drawing.Size(168, 20);
            this.textEditName.TabIndex = 1;
            // 
            // textEditKNr
            // 
            this.textEditKNr.EditValue = "";
            this.textEditKNr.EnterMoveNextControl = true;
            this.textEditKNr.Location = new System.Drawing.Point(20, 41);
            this.textEditKNr.MenuManager = this.barManagerBescheinigung;
            this.textEditKNr.Name = "textEditKNr";
            this.textEditKNr.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.textEditKNr.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditKNr.Properties.EditValueChangedDelay = 3000;
            this.textEditKNr.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.textEditKNr.Properties.Mask.EditMask = "###############";
            this.textEditKNr.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEditKNr.Size = new System.Drawing.Size(109, 20);
            this.textEditKNr.TabIndex = 0;
            this.textEditKNr.EditValueChanged += new System.EventHandler(this.textEditKNr_Edited);
            this.textEditKNr.Validating += new System.ComponentModel.CancelEventHandler(this.textEditKNr_Leave);
            // 
            // labelControlLink
            // 
            this.labelControlLink.Location = new System.Drawing.Point(632, 22);
            this.labelControlLink.Name = "labelControlLink";
            this.labelControlLink.Size = new System.Drawing.Size(86, 13);
            this.labelControlLink.TabIndex = 5;
            this.labelControlLink.Text = "Dateiverknüpfung";
            // 
            // labelControlUStID
            // 
            this.labelControlUStID.Location = new System.Drawing.Point(440, 22);
            this.labelControlUStID.Name = "labelControlUStID";
            this.labelControlUStID.Size = new System.Drawing.Size(31, 13);
            this.labelControlUStID.TabIndex = 4;
            this.labelControlUStID.Text = "USt ID";
            // 
            // labelControlSteuernummer
            // 
            this.labelControlSteuernummer.Location = new System.Drawing.Point(334, 22);
            this.labelControlSteuernummer.Name = "labelControlSteuernummer";
            this.labelControlSteuernummer.Size = new System.Drawing.Size(70, 13);
            this.labelControlSteuernummer.TabIndex = 4;
            this.labelControlSteuernummer.Text = "Steuernummer";
            // 
            // labelControlKurzBez
            // 
            this.labelControlKurzBez.Location = new System.Drawing.Point(160, 22);
            this.labelControlKurzBez.Name = "labelControlKurzBez";
            this.labelControlKurzBez.Size = new System.Drawing.Size(27, 13);
            this.labelControlKurzBez.TabIndex = 1;
            this.labelControlKurzBez.Text = "Name";
            // 
            // labelControlKNr
            // 
            this.labelControlKNr.Location = new System.Drawing.Point(20, 22);
            this.labelControlKNr.Name = "labelControlKNr";
            this.labelControlKNr.Size = new System.Drawing.Size(43, 13);
            this.labelControlKNr.TabIndex = 0;
            this.labelControlKNr.Text = "KontoNr.";
            // 
            // checkEditBauleistungen
            // 
            this.checkEditBauleistungen.EditValue = null;
            this.checkEditBauleistungen.Location = new System.Drawing.Point(18, 70);
            this.checkEditBauleistungen.MenuManager = this.barManagerBescheinigung;
            this.checkEditBauleistungen.Name = "checkEditBauleistungen";
            this.checkEditBauleistungen.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.checkEditBauleistungen.Properties.Caption = "Bauleistungen";
            this.checkEditBauleistungen.Size = new System.Drawing.Size(97, 19);
            this.checkEditBauleistungen.TabIndex = 6;
            this.checkEditBauleistungen.CheckedChanged += new System.EventHandler(this.dateEditVon_CheckedChanged);
            // 
            // checkEditGebaeudereinigungsleistungen
            // 
            this.checkEditGebaeudereinigungsleistungen.EditValue = null;
            this.checkEditGebaeudereinigungsleistungen.Location = new System.Drawing.Point(158, 70);
            this.checkEditGebaeudereinigungsleistungen.MenuManager = this.barManagerBescheinigung;
            this.checkEditGebaeudereinigungsleistungen.Name = "checkEditGebaeudereinigungsleistungen";
            this.checkEditGebaeudereinigungsleistungen.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.checkEditGebaeudereinigungsleistungen.Properties.Caption = "Gebäudereinigungsleistungen";
            this.checkEditGebaeudereinigungsleistungen.Size = new System.Drawing.Size(170, 19);
            this.checkEditGebaeudereinigungsleistungen.TabIndex = 7;
            // 
            // dataTableBescheinigungBindingSource1
            // 
            this.dataTableBescheinigungBindingSource1.DataMember = "DataTableBescheinigung";
            this.dataTableBescheinigungBindingSource1.DataSource = this.dataSetBescheinigung;
            // 
            // dataSetBescheinigung
            // 
            this.dataSetBescheinigung.DataSetName = "DataSetBescheinigung";
            this.dataSetBescheinigung.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridGroupControl
            // 
            this.gridGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridGroupControl.Controls.Add(this.BescheinigungGridControl);
            this.gridGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGroupControl.Location = new System.Drawing.Point(0, 32);
            this.gridGroupControl.Name = "gridGroupControl";
            this.gridGroupControl.Size = new System.Drawing.Size(914, 410);
            this.gridGroupControl.TabIndex = 1;
            this.gridGroupControl.Text = "groupControl2";
            // 
            // BescheinigungGridControl
            // 
            this.BescheinigungGridControl.DataSource = this.dataTableBescheinigungBindingSource;
            this.BescheinigungGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProfileControllerBescheinigungen.SetEnableProfiles(this.BescheinigungGridControl, true);
            this.gridProfileControllerBescheinigungen.SetGlobaleAnsichten_Recht_Projekt(this.BescheinigungGridControl, "");
            this.gridProfileControllerBescheinigungen.SetGlobaleAnsichten_Recht_Rechtname(this.BescheinigungGridControl, "");
            this.BescheinigungGridControl.Location = new System.Drawing.Point(0, 0);
            this.BescheinigungGridControl.MainView = this.BescheinigungGridView;
            this.BescheinigungGridControl.Name = "BescheinigungGridControl";
            this.gridProfileControllerBescheinigungen.SetShowExtendedFiltering(this.BescheinigungGridControl, true);
            this.BescheinigungGridControl.Size = new System.Drawing.Size(914, 410);
            this.BescheinigungGridControl.TabIndex = 0;
            this.BescheinigungGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.BescheinigungGridView});
            this.BescheinigungGridControl.Click += new System.EventHandler(this.BescheinigungGridControl_Click);
            // 
            // dataTableBescheinigungBindingSource
            // 
            this.dataTableBescheinigungBindingSource.DataMember = "DataTableBescheinigung";
            this.dataTableBescheinigungBindingSource.DataSource = this.dataSetBescheinigung;
            // 
            // BescheinigungGridView
            // 
            this.BescheinigungGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKontonummer,
            this.colName,
            this.colBauleistungen,
            this.colGebaeudereinigungsleistung,
            this.colSteuernummer,
            this.colUStID,
            this.colGueltig,
            this.colDateiverknüpfung,
            this.colID});
            this.BescheinigungGridView.GridControl = this.BescheinigungGridControl;
            this.BescheinigungGridView.Name = "BescheinigungGridView";
            this.BescheinigungGridView.OptionsBehavior.Editable = false;
            this.BescheinigungGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.BescheinigungGridView_CustomColumnDisplayText);
            this.BescheinigungGridView.DoubleClick += new System.EventHandler(this.BescheinigungGridView_DoubleClick);
            // 
            // colKontonummer
            // 
            this.colKontonummer.FieldName = "Kontonummer";
            this.colKontonummer.Name = "colKontonummer";
            this.colKontonummer.Visible = true;
            this.colKontonummer.VisibleIndex = 0;
            this.colKontonummer.Width = 123;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 123;
            // 
            // colBauleistungen
            // 
            this.colBauleistungen.Caption = "Bauleistungen im Sinne des §13b Abs. 2 Nr. 4 UStG";
            this.colBauleistungen.FieldName = "Bauleistungen";
            this.colBauleistungen.Name = "colBauleistungen";
            this.colBauleistungen.Visible = true;
            this.colBauleistungen.VisibleIndex = 2;
            this.colBauleistungen.Width = 123;
            // 
            // colGebaeudereinigungsleistung
            // 
            this.colGebaeudereinigungsleistung.Caption = "Gebäudereinigungsleistungen im Sinne des § 13b Abs. 2 Nr. 8 UStG";
            this.colGebaeudereinigungsleistung.FieldName = "Gebäudereinigungsleistungen";
            this.colGebaeudereinigungsleistung.Name = "colGebaeudereinigungsleistung";
            this.colGebaeudereinigungsleistung.Visible = true;
            this.colGebaeudereinigungsleistung.VisibleIndex = 3;
            this.colGebaeudereinigungsleistung.Width = 123;
            // 
            // colSteuernummer
            // 
            this.colSteuernummer.FieldName = "Steuernummer";
            this.colSteuernummer.Name = "colSteuernummer";
            this.colSteuernummer.Visible = true;
            this.colSteuernummer.VisibleIndex = 4;
            this.colSteuernummer.Width = 123;
            // 
            // colUStID
            // 
            this.colUStID.Caption = "USt ID";
            this.colUStID.FieldName = "UStID";
            this.colUStID.Name = "colUStID";
            this.colUStID.Visible = true;
            this.colUStID.VisibleIndex = 5;
            this.colUStID.Width = 123;
            // 
            // colGueltig
            // 
            this.colGueltig.Caption = "Gültigkeit";
            this.colGueltig.DisplayFormat.FormatString = "d";
            this.colGueltig.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colGueltig.FieldName = "Gültigkeit";
            this.colGueltig.Name = "colGueltig";
            this.colGueltig.Visible = true;
            this.colGueltig.VisibleIndex = 6;
            this.colGueltig.Width = 123;
            // 
            // colDateiverknüpfung
            // 
            this.colDateiverknüpfung.FieldName = "Dateiverknüpfung";
            this.colDateiverknüpfung.Name = "colDateiverknüpfung";
            this.colDateiverknüpfung.Visible = true;
            this.colDateiverknüpfung.VisibleIndex = 7;
            this.colDateiverknüpfung.Width = 177;
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            this.colID.OptionsColumn.AllowShowHide = false;
            this.colID.OptionsColumn.ShowCaption = false;
            this.colID.OptionsColumn.ShowInCustomizationForm = false;
            this.colID.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // dataTableBescheinigungBindingSource2
            // 
            this.dataTableBescheinigungBindingSource2.DataMember = "DataTableBescheinigung";
            this.dataTableBescheinigungBindingSource2.DataSource = this.dataSetBescheinigung;
            // 
            // pdfHelpProvider1
            // 
            this.pdfHelpProvider1.DefaultHelpString = "HID_FINANZBUCHHALTUNG_STAMMDAT_KreditorFreistellungen";
            this.pdfHelpProvider1.HelpNamespaceXml = "Finanzbuchhaltung.xml";
            // 
            // gridProfileControllerBescheinigungen
            // 
            this.gridProfileControllerBescheinigungen.CustomExportDataLocation = "";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridGroupControl);
            this.Controls.Add(this.editGroupControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Main";
            this.Size = new System.Drawing.Size(914, 570);
            ((System.ComponentModel.ISupportInitialize)(this.editGroupControl)).EndInit();
            this.editGroupControl.ResumeLayout(false);
            this.editGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditGueltigkeit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditGueltigkeit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollectionBescheinigung16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDateiverk.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerBescheinigung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollectionBescheinigung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUStID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSteuernummer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKNr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBauleistungen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGebaeudereinigungsleistungen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableBescheinigungBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetBescheinigung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupControl)).EndInit();
            this.gridGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BescheinigungGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableBescheinigungBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BescheinigungGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableBescheinigungBindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbZeitraum.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl editGroupControl;
        private DevExpress.XtraEditors.GroupControl gridGroupControl;
        private DevExpress.XtraBars.BarManager barManagerBescheinigung;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSave;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNew;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPrint;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPrintDirectly;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPreview;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExport;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRefresh;
        private DevExpress.XtraBars.BarButtonItem barButtonItemHelp;
        private DevExpress.XtraBars.BarSubItem barSubItemMenu;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonSave;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonNew;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonDelete;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonPrint;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonPrintDirectly;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonPreview;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonExport;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonSaveRefresh;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonHelp;
        private System.Windows.Forms.BindingSource dataTableBescheinigungBindingSource;
        private DataSetBescheinigung dataSetBescheinigung;
        private System.Windows.Forms.BindingSource dataTableBescheinigungBindingSource1;
        private Dorrinex.Framework.Windows.MFCUIBase.PDFHelpProvider pdfHelpProvider1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSaveRow;
        private DevExpress.XtraEditors.TextEdit textEditDateiverk;
        private DevExpress.XtraEditors.TextEdit textEditUStID;
        private DevExpress.XtraEditors.TextEdit textEditSteuernummer;
        private DevExpress.XtraEditors.TextEdit textEditName;
        private DevExpress.XtraEditors.TextEdit textEditKNr;
        private DevExpress.XtraEditors.LabelControl labelControlLink;
        private DevExpress.XtraEditors.LabelControl labelControlUStID;
        private DevExpress.XtraEditors.LabelControl labelControlSteuernummer;
        private DevExpress.XtraEditors.LabelControl labelControlKurzBez;
        private DevExpress.XtraEditors.LabelControl labelControlKNr;
        private DevExpress.XtraEditors.LabelControl labelControlGueltig;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAbbrechen;
        private Dorrinex.Resources.ImageCollections.ResourceImageCollection resourceImageCollectionBescheinigung;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDateiverk;
        private System.Windows.Forms.BindingSource dataTableBescheinigungBindingSource2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonKontoSuchDialog;
        private Dorrinex.Resources.ImageCollections.ResourceImageCollection resourceImageCollectionBescheinigung16;
        private Dorrinex.Windows.DX.GridProfileController gridProfileControllerBescheinigungen;
        private DevExpress.XtraGrid.GridControl BescheinigungGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView BescheinigungGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colKontonummer;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colBauleistungen;
        private DevExpress.XtraGrid.Columns.GridColumn colGueltig;
        private DevExpress.XtraGrid.Columns.GridColumn colGebaeudereinigungsleistung;
        private DevExpress.XtraGrid.Columns.GridColumn colSteuernummer;
        private DevExpress.XtraGrid.Columns.GridColumn colUStID;
        private DevExpress.XtraGrid.Columns.GridColumn colDateiverknüpfung;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraEditors.CheckEdit checkEditBauleistungen;
        private DevExpress.XtraEditors.CheckEdit checkEditGebaeudereinigungsleistungen;
        private DevExpress.XtraEditors.DateEdit textEditGueltigkeit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbZeitraum;
    }
}
