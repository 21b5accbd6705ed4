/*
 * Shows the SEPA journal entries for a chosen Mandant in a grid, with an entry control in a
 * collapsible side panel. The constructor wires the grid events. Start builds a per-user layout
 * store and restores the saved grid layout. Load sets up the Mandant selector and the toolbar
 * images. Choosing a Mandant stores it, fills the grid through LoadData and enables Refresh and
 * Export. F5 and Refresh reload for the stored Mandant, and double-click or Enter raises
 * DocSelected with the row's ARCHIVID.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;
using common_cs;
using UAManagement;
using UAManagement.Interfaces;
using UAManagement.Fibu;
using Dralalio.Controls;
using Infragistics.Win.UltraWinGrid;
using System.IO;

namespace Dralalio.UACommonDlg.SEPA
{
    public class UVSEPAJournal : UVComponent
    {
        /// <summary>
        /// Set in Start from the user's StrKuerzel plus "_ZVuv.config", so each user keeps a
        /// separate grid layout.
        /// </summary>
        private string _sConfigFile = String.Empty;
        /// <summary>
        /// Created in Start; LoadConfigFile and SaveConfigFile both dereference it, so they need
        /// Start to have run first.
        /// </summary>
        private IUserConfigProvider _componentConfig = null;
        /// <summary>
        /// The last Mandant picked in the selector; while it is null, F5, Refresh and Export do
        /// nothing.
        /// </summary>
        private MandantInfo _curMandantInfo = null;
        private System.ComponentModel.IContainer components = null;
        
        #region New Event DocSelected
        private System.Windows.Forms.SplitContainer splitContainer1;
        private CtrlSEPAErfassung ctrlSEPAErfassung1;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridZV;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Dralalio.Controls.CtrlSelectionMandant ctrlSelectionMandant1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UVSEPAJournal_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UVSEPAJournal_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UVSEPAJournal_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UVSEPAJournal_Toolbars_Dock_Area_Top;
        private BindingSource zVARCInfoBindingSource;
        private BindingSource zVARCInfoBindingSource1;
        /// <summary>
        /// Raised from both the double-click and the Enter handlers with the row's ARCHIVID and
        /// false, and only when the ARCHIVID is non-empty.
        /// </summary>
        public event EventHandler<SEPAJournalDocSelectedEventArgs> DocSelected;
        #endregion

        /// <summary>
        /// Reads and sets the inverse of Panel2Collapsed, so false hides the entry control and the
        /// grid takes the whole width.
        /// </summary>
        public bool IsEditEntryVisible
        {
            get { return !this.splitContainer1.Panel2Collapsed; }
            set { this.splitContainer1.Panel2Collapsed = !value; }
        }        
        /// <summary>
        /// An empty byte array skips loading and keeps the designer layout; otherwise the stored
        /// XML overrides every layout property category.
        /// </summary>
        private void LoadConfigFile()
        {
            byte[] data = _componentConfig.Load();
            if (data.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    this.gridZV.DisplayLayout.LoadFromXml(ms, PropertyCategories.All);
                }
            }
        }
        /// <summary>
        /// Serializes the complete current layout as XML into a memory stream and passes the stream
        /// to the provider, the counterpart of LoadConfigFile.
        /// </summary>
        private void SaveConfigFile()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                gridZV.DisplayLayout.SaveAsXml(ms, PropertyCategories.All);
                _componentConfig.Save(ms);
            }
        }
        protected override void Start()
        {
            base.Start();
            // Konfiguration laden
            _sConfigFile = String.Format("{0}_ZVuv.config", _Context.UserContext.Data.StrKuerzel);
            _componentConfig = CHelpers.CreateConfigFileProvider(_Context.SystemContext, _sConfigFile);
            LoadConfigFile();
        }
        /// <summary>
        /// Passes the Finanzbuchhaltung module as the license list the base control receives.
        /// </summary>
        public UVSEPAJournal() : base(new List<LicenseModel>{LicenseModel.Modul_Finanzbuchhaltung})
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Replaces the designer's BindingSource with an empty ZV_ARCInfo array, so the grid
            // shows no rows until LoadData succeeds.
            gridZV.DataSource = new ZV_ARCInfo[] { };
            this.gridZV.InitializeLayout += new InitializeLayoutEventHandler(gridZV_InitializeLayout);
            this.gridZV.InitializeRow += new InitializeRowEventHandler(gridZV_InitializeRow);
            this.gridZV.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(gridZV_AfterColPosChanged);
            this.Load += new EventHandler(UVSEPAJournal_Load);

            this.gridZV.DoubleClickRow += new DoubleClickRowEventHandler(gridZV_DoubleClickRow);
            CHelpers.SetInfragisticsCtrlGermanLanguage();

        }
        /// <summary>
        /// Handles F5 at the control level and returns true whether or not a Mandant is selected,
        /// which marks the key as handled; other keys go to the base implementation.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                if (_curMandantInfo != null)
                    this.LoadData(_curMandantInfo.MANDANTENNR, _curMandantInfo.KANZLEI, 0, _curMandantInfo.FIBU);
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Every column move writes the layout at once, so the order survives the next Start.
        /// </summary>
        private void gridZV_AfterColPosChanged(object sender, Infragistics.Win.UltraWinGrid.AfterColPosChangedEventArgs e)
        {
            SaveConfigFile();
        }
        /// <summary>
        /// Rewrites the four amount cells as absolute values in text form, e.g. "-125.50" becomes
        /// "125.50". TryParse sets value to 0 on failure, so unparseable text shows as "0".
        /// BeginUpdate and EndUpdate wrap the four writes.
        /// </summary>
        private void gridZV_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            this.gridZV.BeginUpdate();

            decimal value = 0;
            decimal.TryParse(e.Row.Cells["ZAHLUNGSBETRAG"].Value.ToString(), out value);
            e.Row.Cells["ZAHLUNGSBETRAG"].Value = (Math.Abs(value)).ToString();
            decimal.TryParse(e.Row.Cells["RECHNUNGSBETRAG"].Value.ToString(), out value);
            e.Row.Cells["RECHNUNGSBETRAG"].Value = (Math.Abs(value)).ToString();
            decimal.TryParse(e.Row.Cells["RESTBETRAG"].Value.ToString(), out value);
            e.Row.Cells["RESTBETRAG"].Value = (Math.Abs(value)).ToString();
            decimal.TryParse(e.Row.Cells["SKONTO_BETRAG"].Value.ToString(), out value);
            e.Row.Cells["SKONTO_BETRAG"].Value = (Math.Abs(value)).ToString();

            this.gridZV.EndUpdate();
        }
        private void gridZV_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
        }

        private void UVSEPAJournal_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, where _Context is not used.
            if (!this.DesignMode)
            {
                // The last two arguments are passed as false.
                this.ctrlSelectionMandant1.InitializeControl(_Context.SystemContext.Data.DBContext.ConnStrUD, _Context.SystemContext.Data.DirectoryContext.Exe.UNIMM, this._Context.UserContext.Data.StrKuerzel, _Context.SystemContext.Data.Fibu, _Context.SystemContext.Data.OEM, _Context.SystemContext.Data.DirectoryContext.UnidesIniPath, false, false);
                this.ctrlSelectionMandant1.MandantSelected += new EventHandler<Dralalio.Controls.MandantSelectedEventArgs>(ctrlSelectionMandant1_MandantSelected);

                Infragistics.Win.Appearance appBtnRefresh = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appBtnExport = new Infragistics.Win.Appearance();
                appBtnRefresh.Image = Dralalio.Properties.Resources.Refresh_Green24;
                appBtnExport.Image = Dralalio.Properties.Resources.SpreadsheetNumbers24;
                Infragistics.Win.UltraWinToolbars.ButtonTool btRefresh = ultraToolbarsManager1.Tools["Refresh"] as Infragistics.Win.UltraWinToolbars.ButtonTool;
                Infragistics.Win.UltraWinToolbars.ButtonTool btExport = ultraToolbarsManager1.Tools["ExcelExport"] as Infragistics.Win.UltraWinToolbars.ButtonTool;
                btRefresh.SharedProps.AppearancesSmall.Appearance = appBtnRefresh;
                btExport.SharedProps.AppearancesSmall.Appearance = appBtnExport;
                float scaleFactor = CDPI_AwareHelper.GetDPIFactor(this);
                // The base 16-pixel icon size is scaled by the DPI factor, e.g. 1.5 gives 24 x 24.
                ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size((int)Math.Round(16f * scaleFactor), (int)Math.Round(16f * scaleFactor));
            }
        }
        private void ctrlSelectionMandant1_MandantSelected(object sender, Dralalio.Controls.MandantSelectedEventArgs e)
        {
            // Stored before loading, so later F5, Refresh and Export calls use this Mandant.
            _curMandantInfo = e.MandantInfo;
            // Data laden
            this.LoadData(e.MandantInfo.MANDANTENNR, e.MandantInfo.KANZLEI, 0, e.MandantInfo.FIBU);
            // Toolbar button enable            
            (ultraToolbarsManager1.Toolbars[0].Tools["Refresh"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = true;
            (ultraToolbarsManager1.Toolbars[0].Tools["ExcelExport"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = true;
        }
        /// <summary>
        /// The grid's BeforeExitEditMode event is switched off for the duration of the handler and
        /// switched back on at the end.
        /// </summary>
        private void gridZV_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            String strArchivID = "";
            (sender as UltraGrid).EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.BeforeExitEditMode, false);

            if ((e.Row != null) && (e.Row.Cells != null))
            {
                strArchivID = e.Row.Cells["ARCHIVID"].Value.ToString();
                // Rows without an ARCHIVID raise no event.
                if (!String.IsNullOrEmpty(strArchivID))
                {
                    if (DocSelected != null)
                    {
                        this.DocSelected(this, new SEPAJournalDocSelectedEventArgs(strArchivID, false));
                    }
                }
            }
            (sender as UltraGrid).EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.BeforeExitEditMode, true);
        }

        #region Helper
        /// <summary>
        /// Initalisieren der Daten
        /// </summary>
        public bool LoadData(int nMandNr, int nKanzlei, int nBetriebNr, int nFIBU)
        {
            // Opens a new connection on ConnStrUD for each call and closes it at the end of the
            // using block. The method returns true only when rows were loaded without an error
            // text.
            using (OdbcConnection dbConn = new OdbcConnection(this._Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                dbConn.Open();
                String strError;

                // SEPA Journal Einträge laden
                ZV_ARCInfo[] zvs = ZV_ARC.GetByMandNr(nMandNr, nKanzlei, 0, nFIBU, out strError, dbConn);
                // On a null result or an error text the grid is emptied, a message is shown and
                // the method returns false.
                if ((zvs != null) && (strError == null))
                {
                    this.gridZV.DataSource = zvs;

                    // Commits pending grid changes after binding the new array.
                    this.gridZV.UpdateData();
                }
                else
                {
                    this.gridZV.DataSource = new ZV_ARCInfo[] { };
                    // Any existing grid rows are cleared before the message, so a failed reload
                    // leaves an empty grid.
                    MessageBox.Show("Fehler beim Laden des Journals:\n\n" + strError, "Journal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Events
        /// <summary>
        /// Dispatches on the tool key; Refresh and ExcelExport do nothing until a Mandant has been
        /// selected.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick_1(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Refresh":
                    // Data laden
                    {
                        if (_curMandantInfo != null)
                            this.LoadData(_curMandantInfo.MANDANTENNR, _curMandantInfo.KANZLEI, 0, _curMandantInfo.FIBU);
                        return;
                    }
                case "ExcelExport":
                    // Export
                    {
                        if (_curMandantInfo != null)
                        {                            
                            // The permission check runs before the exporter is created, so users
                            // without CanExport never reach the file dialog step.
                            if (_Context.UserContext.Data.CanExport == false)
                            {
                                MessageBox.Show("Der aktuelle Benutzer besitzt keine Berechtigungen zum Exportieren!",
                                    "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            Dralalio.UACommonUD.CExportUltraGridCSV exUG = new Dralalio.UACommonUD.CExportUltraGridCSV();

                            // Passes the grid, the Mandant number and the last export path; a
                            // non-empty result is stored as the new path for the next export.
                            StringResult strResult = exUG.ExportUltraGrid(this.gridZV, _curMandantInfo.MANDANTENNR, this._Context.UserContext.Data.LastJournalExportPath);
                            if (String.IsNullOrEmpty(strResult.Result) == false)
                            {
                                this._Context.UserContext.Data.LastJournalExportPath = strResult.Result;

                                MessageBox.Show("Das Journal wurde erfolgreich exportiert!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                // An error of "NO_PATH" ends the export with no message,
                                // "NO_EXPORT" shows the permission message, and any other text is
                                // shown as an export error.
                                if (strResult.Error.ErrorMsg != "NO_PATH")
                                {
                                    if (strResult.Error.ErrorMsg == "NO_EXPORT")
                                    {
                                        MessageBox.Show("Der aktuelle Benutzer besitzt keine Berechtigungen zum Exportieren!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        MessageBox.Show("Fehler beim Export des Journals:\n\n" + strResult.Error.ErrorMsg.ToString(), "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                        }                        
                        return;
                    }
            }
        }

        #endregion

        #region Datapresentation

        /// <summary>
        /// Sucht in der Journalliste nach der übergebenen Doc UID
        /// </summary>
        /// <param name="strDocUID"></param>
        /// <returns>Zeilenindex (beginnt mit 0)</returns>
        public int ActivateSelectedUID(string strDocUID)
        {          
            // --- Daten schon geladen
            if (gridZV.DisplayLayout != null)
            {
                // Compares the ARCHIVID cell text of each row in order; the first match is
                // activated and its index returned.
                for (int i = 0; i < gridZV.Rows.Count; i++)
                {
                    if (gridZV.Rows[i].Cells != null)
                        if (strDocUID.Equals(gridZV.Rows[i].Cells["ARCHIVID"].Text))
                        {
                            gridZV.Rows[i].Activated = true;
                            return i;
                        }
                }
            }
            // --- Einträge deselektieren 
            gridZV.ActiveRow = null;
            return -1;
        }

        public void ClearSelected()
        {
            this.gridZV.Selected.Rows.Clear();
        }

        /// <summary>
        /// i indexes gridZV.Rows; nothing is added while the control is disposing.
        /// </summary>
        public void AddSelectedRow(int i)
        {
            if (!this.Disposing)
                this.gridZV.Selected.Rows.Add(this.gridZV.Rows[i]);
        }

        #endregion

        private void gridZV_KeyDown(object sender, KeyEventArgs e)
        {
            // --- press enter
            if (e.KeyData == Keys.Return)
            {                
                // nur 1 Zeile selektiert 
                if (this.gridZV.Selected.Rows.Count == 1 && this.gridZV.Selected.Rows[0].IsFilterRow == false && this.gridZV.Selected.Rows[0].IsGroupByRow == false && this.gridZV.Selected.Rows[0].IsSummaryRow == false)
                {
                    String strArchivID = this.gridZV.Selected.Rows[0].Cells["ARCHIVID"].Value.ToString();
                    if (!String.IsNullOrEmpty(strArchivID))
                    {
                        if (DocSelected != null)
                        {
                            this.DocSelected(this, new SEPAJournalDocSelectedEventArgs(strArchivID, false));
                        }
                    }
                }
            }

            // Reloads for the stored Mandant, the same call as the F5 branch of ProcessCmdKey.
            if (e.KeyData == Keys.F5)
            {
                // Data laden
                if (_curMandantInfo != null)
                    this.LoadData(_curMandantInfo.MANDANTENNR, _curMandantInfo.KANZLEI, 0, _curMandantInfo.FIBU);
            }
        }
        #region Designer
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // components holds the binding sources and the toolbars manager, so disposing it
            // releases them before the base control is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UVSEPAJournal));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ZV_ARCInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ARCHIVID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MANDNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KANZLEI");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BETRIEBNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FIBU");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BEZAHLT_AM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FAELLIGKEIT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLBAR_AM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KREDITOR_NR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_KONTOINHABER");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_STRASSE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_IBAN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_BIC");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_ORT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BELEGDATUM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BELEGNR1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BELEGNR2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RECHNUNGSBETRAG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLUNGSBETRAG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RESTBETRAG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SKONTO_BETRAG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SKONTO_PRZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SKONTO_BIS");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TEXT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TEXT2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMPFAENGER_NAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMPFAENGER_BIC");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMPFAENGER_IBAN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SEPA_STATE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ERR_STATE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ERR_MSG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Error");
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
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("ControlContainerMandantSelection");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExcelExport");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("ControlContainerMandantSelection");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExcelExport");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridZV = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.zVARCInfoBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.ctrlSEPAErfassung1 = new Dralalio.UACommonDlg.SEPA.CtrlSEPAErfassung();
            this.zVARCInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._UVSEPAJournal_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._UVSEPAJournal_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UVSEPAJournal_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ctrlSelectionMandant1 = new Dralalio.Controls.CtrlSelectionMandant();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridZV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zVARCInfoBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zVARCInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 35);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridZV);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.ctrlSEPAErfassung1);
            this.splitContainer1.Size = new System.Drawing.Size(781, 586);
            this.splitContainer1.SplitterDistance = 417;
            this.splitContainer1.TabIndex = 0;
            // 
            // gridZV
            // 
            this.gridZV.DataSource = this.zVARCInfoBindingSource1;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.gridZV.DisplayLayout.AddNewBox.Appearance = appearance2;
            this.gridZV.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance24.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance24.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance24.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance24.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridZV.DisplayLayout.AddNewBox.ButtonAppearance = appearance24;
            this.gridZV.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.gridZV.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance1.BackColor = System.Drawing.Color.White;
            this.gridZV.DisplayLayout.Appearance = appearance1;
            ultraGridColumn1.Header.VisiblePosition = 3;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.VisiblePosition = 5;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn5.Header.VisiblePosition = 2;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.Header.VisiblePosition = 6;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn7.Header.VisiblePosition = 7;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn8.Header.Caption = "Bezahlt am";
            ultraGridColumn8.Header.VisiblePosition = 8;
            ultraGridColumn9.Header.Caption = "Fälligkeit";
            ultraGridColumn9.Header.VisiblePosition = 9;
            ultraGridColumn10.Header.Caption = "Zahlbar am";
            ultraGridColumn10.Header.VisiblePosition = 10;
            ultraGridColumn11.Header.Caption = "Kreditornummer";
            ultraGridColumn11.Header.VisiblePosition = 11;
            ultraGridColumn12.Header.Caption = "Kontoinhaber";
            ultraGridColumn12.Header.VisiblePosition = 12;
            ultraGridColumn13.Header.Caption = "Strasse";
            ultraGridColumn13.Header.VisiblePosition = 13;
            ultraGridColumn14.Header.Caption = "Zahler IBAN";
            ultraGridColumn14.Header.VisiblePosition = 14;
            ultraGridColumn15.Header.Caption = "Zahler BIC";
            ultraGridColumn15.Header.VisiblePosition = 15;
            ultraGridColumn16.Header.Caption = "Zahler Ort";
            ultraGridColumn16.Header.VisiblePosition = 16;
            ultraGridColumn17.Header.Caption = "Belegdatum";
            ultraGridColumn17.Header.VisiblePosition = 17;
            ultraGridColumn18.Header.Caption = "Belegnummer";
            ultraGridColumn18.Header.VisiblePosition = 18;
            ultraGridColumn19.Header.Caption = "Belegnummer2";
            ultraGridColumn19.Header.VisiblePosition = 19;
            ultraGridColumn20.Header.Caption = "Rechnungsbetrag";
            ultraGridColumn20.Header.VisiblePosition = 20;
            ultraGridColumn21.Header.Caption = "Zahlungsbetrag";
            ultraGridColumn21.Header.VisiblePosition = 21;
            ultraGridColumn22.Header.Caption = "Restbetrag";
            ultraGridColumn22.Header.VisiblePosition = 22;
            ultraGridColumn23.Header.Caption = "Skontobetrag";
            ultraGridColumn23.Header.VisiblePosition = 23;
            ultraGridColumn24.Header.Caption = "Skontoprozent";
            ultraGridColumn24.Header.VisiblePosition = 24;
            ultraGridColumn25.Header.VisiblePosition = 25;
            ultraGridColumn25.Hidden = true;
            ultraGridColumn26.Header.Caption = "Verwendungszweck";
            ultraGridColumn26.Header.VisiblePosition = 26;
            ultraGridColumn27.Header.Caption = "Verwendungszweck2";
            ultraGridColumn27.Header.VisiblePosition = 27;
            ultraGridColumn28.Header.Caption = "Empfängername";
            ultraGridColumn28.Header.VisiblePosition = 28;
            ultraGridColumn29.Header.Caption = "Empfänger BIC";
            ultraGridColumn29.Header.VisiblePosition = 29;
            ultraGridColumn30.Header.Caption = "Empfänger IBAN";
            ultraGridColumn30.Header.VisiblePosition = 30;
            ultraGridColumn31.Header.VisiblePosition = 31;
            ultraGridColumn31.Hidden = true;
            ultraGridColumn32.Header.VisiblePosition = 32;
            ultraGridColumn32.Hidden = true;
            ultraGridColumn33.Header.VisiblePosition = 33;
            ultraGridColumn33.Hidden = true;
            ultraGridColumn34.Header.VisiblePosition = 4;
            ultraGridColumn34.Hidden = true;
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
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34});
            this.gridZV.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance3.FontData.Name = "Arial";
            appearance3.ForeColor = System.Drawing.Color.White;
            appearance3.TextHAlignAsString = "Right";
            this.gridZV.DisplayLayout.CaptionAppearance = appearance3;
            this.gridZV.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("gridZV.DisplayLayout.FixedHeaderOffImage")));
            this.gridZV.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("gridZV.DisplayLayout.FixedHeaderOnImage")));
            this.gridZV.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("gridZV.DisplayLayout.FixedRowOffImage")));
            this.gridZV.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("gridZV.DisplayLayout.FixedRowOnImage")));
            appearance4.FontData.Name = "Trebuchet MS";
            appearance4.FontData.SizeInPoints = 10F;
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance4.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance4.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance4.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridZV.DisplayLayout.GroupByBox.Appearance = appearance4;
            this.gridZV.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gridZV.DisplayLayout.MaxColScrollRegions = 1;
            this.gridZV.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridZV.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridZV.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridZV.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.gridZV.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.gridZV.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridZV.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.gridZV.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.gridZV.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.gridZV.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.gridZV.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Transparent;
            appearance6.FontData.Name = "Verdana";
            this.gridZV.DisplayLayout.Override.CellAppearance = appearance6;
            appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance7.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance7.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance7.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridZV.DisplayLayout.Override.CellButtonAppearance = appearance7;
            this.gridZV.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.gridZV.DisplayLayout.Override.FilterCellAppearance = appearance8;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance9.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance9.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this.gridZV.DisplayLayout.Override.FilterClearButtonAppearance = appearance9;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance10.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this.gridZV.DisplayLayout.Override.FilterRowPromptAppearance = appearance10;
            this.gridZV.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance11.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance11.TextHAlignAsString = "Left";
            appearance11.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.gridZV.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.gridZV.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.gridZV.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BorderColor = System.Drawing.Color.Transparent;
            this.gridZV.DisplayLayout.Override.RowAppearance = appearance12;
            appearance13.BackColor = System.Drawing.Color.White;
            this.gridZV.DisplayLayout.Override.RowSelectorAppearance = appearance13;
            appearance14.BorderColor = System.Drawing.Color.Transparent;
            appearance14.ForeColor = System.Drawing.Color.Black;
            this.gridZV.DisplayLayout.Override.SelectedCellAppearance = appearance14;
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance15.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance15.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance15.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridZV.DisplayLayout.Override.SelectedRowAppearance = appearance15;
            this.gridZV.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance16;
            appearance17.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance17.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance17;
            appearance18.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance18.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance18;
            appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance19.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance19;
            appearance20.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance20.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance20.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance20;
            this.gridZV.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.gridZV.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridZV.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridZV.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridZV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridZV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridZV.Location = new System.Drawing.Point(0, 0);
            this.gridZV.Name = "gridZV";
            this.gridZV.Size = new System.Drawing.Size(415, 584);
            this.gridZV.TabIndex = 1;
            this.gridZV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridZV_KeyDown);
            // 
            // zVARCInfoBindingSource1
            // 
            this.zVARCInfoBindingSource1.DataSource = typeof(UAManagement.Fibu.ZV_ARCInfo);
            // 
            // _UVSEPAJournal_Toolbars_Dock_Area_Left
            // 
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 35);
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.Name = "_UVSEPAJournal_Toolbars_Dock_Area_Left";
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 586);
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            this._UVSEPAJournal_Toolbars_Dock_Area_Left.UseAppStyling = false;
            // 
            // _UVSEPAJournal_Toolbars_Dock_Area_Right
            // 
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(781, 35);
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.Name = "_UVSEPAJournal_Toolbars_Dock_Area_Right";
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 586);
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            this._UVSEPAJournal_Toolbars_Dock_Area_Right.UseAppStyling = false;
            // 
            // _UVSEPAJournal_Toolbars_Dock_Area_Top
            // 
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.Name = "_UVSEPAJournal_Toolbars_Dock_Area_Top";
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(781, 35);
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            this._UVSEPAJournal_Toolbars_Dock_Area_Top.UseAppStyling = false;
            // 
            // _UVSEPAJournal_Toolbars_Dock_Area_Bottom
            // 
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 621);
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.Name = "_UVSEPAJournal_Toolbars_Dock_Area_Bottom";
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(781, 0);
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            this._UVSEPAJournal_Toolbars_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // ctrlSelectionMandant1
            // 
            this.ctrlSelectionMandant1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlSelectionMandant1.BackColor = System.Drawing.Color.Transparent;
            this.ctrlSelectionMandant1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSelectionMandant1.Location = new System.Drawing.Point(368, 8);
            this.ctrlSelectionMandant1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.ctrlSelectionMandant1.Name = "ctrlSelectionMandant1";
            this.ctrlSelectionMandant1.Size = new System.Drawing.Size(242, 21);
            this.ctrlSelectionMandant1.TabIndex = 5;
            // 
            // ctrlSEPAErfassung1
            // 
            this.ctrlSEPAErfassung1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlSEPAErfassung1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlSEPAErfassung1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSEPAErfassung1.Location = new System.Drawing.Point(0, 0);
            this.ctrlSEPAErfassung1.Name = "ctrlSEPAErfassung1";
            this.ctrlSEPAErfassung1.Size = new System.Drawing.Size(358, 584);
            this.ctrlSEPAErfassung1.TabIndex = 1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            controlContainerTool1.ControlName = "ctrlSelectionMandant1";
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            controlContainerTool1,
            buttonTool2,
            buttonTool1});
            ultraToolbar1.Settings.ToolSpacing = 10;
            ultraToolbar1.Text = "Toolbar";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingBottom = 5;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingLeft = 5;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingRight = 5;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingTop = 5;
            this.ultraToolbarsManager1.ToolbarSettings.ToolSpacing = 2;
            controlContainerTool2.ControlName = "ctrlSelectionMandant1";
            controlContainerTool2.SharedPropsInternal.Caption = "ControlContainerMandantSelection";
            appearance21.Image = global::Dralalio.Properties.Resources.Refresh_Green16;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonTool3.SharedPropsInternal.Caption = "Aktualisieren [F5]";
            buttonTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool3.SharedPropsInternal.Enabled = false;
            appearance22.Image = global::Dralalio.Properties.Resources.SpreadsheetNumbers32;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool4.SharedPropsInternal.Caption = "Export";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool4.SharedPropsInternal.Enabled = false;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            controlContainerTool2,
            buttonTool3,
            buttonTool4});
            this.ultraToolbarsManager1.UseAppStyling = false;
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick_1);
            // 
            // UVSEPAJournal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.ctrlSelectionMandant1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._UVSEPAJournal_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._UVSEPAJournal_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._UVSEPAJournal_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._UVSEPAJournal_Toolbars_Dock_Area_Top);
            this.Name = "UVSEPAJournal";
            this.Size = new System.Drawing.Size(781, 621);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridZV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zVARCInfoBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zVARCInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
        #endregion
    }
}
