/*
 * Builds and starts the main MDI window. The constructor stores the system and user contexts and
 * may show a splash image. It creates the search-results child window, wires search, export and
 * workflow events, and sets ribbon tools from the user's settings. Form1_Load then restores window
 * geometry, reads archive rights, sets every menu state, loads the dock layout and closes the
 * splash. It then opens the journal, published-documents, resubmission, workflow and job-archive
 * panels according to user flags and group membership. Shown writes the assembly version to the
 * database, and FormClosing saves the dock layout under the same file name that Load reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using System.IO;

using Dralalio;
using Dralalio.Context;
using common_cs;
using common_cs.Reporter;
using Dralalio.Misc;
using Dralalio.DocLayoutOverview;
using System.Data.Odbc;
using System.Text;
using WorkflowMonitorCtrl;
using Dralalio.Dokumentanelyse;
using UAView.Properties;
using Dralalio.UACommonDlg;
using common_cs.GlobalValues;
using UAManagement;
using UAManagement.Logging;
using UAManagement.SystemClasses;
namespace UAView
{
    public partial class MainView : Form
    {
		#region Fields

        private bool m_ShowSplashScreen = true;
        /// <summary>
        /// File name suffix for a dock layout configuration; it is combined with the user's
        /// abbreviation (StrKuerzel) to give a per-user file, e.g. "ABC" gives "ABC_DMua.config".
        /// </summary>
        private string _DockManagerConfigUA = "_DMua.config";
        private string _DockManagerConfigDV = "_DMuadv.config";
        /// <summary>
        /// One Form per string key; as a Dictionary it cannot hold two entries under the same key.
        /// </summary>
        private Dictionary<string, Form> m_loadedDocCompounds = new Dictionary<string, Form>();
        private Dictionary<string, Form> m_loadedWorkflowCompounds = new Dictionary<string, Form>();

		#endregion

        public List<string> SelectedAros
        {
            // Reads and writes pass straight through to SelectedArosPrv, so both names always see
            // the same list.
            get { return SelectedArosPrv; }
            set { SelectedArosPrv = value; }
        }

        private void TraceAction()
        {
        }

		// Konstruktor
        public MainView(CSystemContext systemContext, CUserContext userContext)
        {
            // The contexts are stored first because every later step reads them: the splash path,
            // the user's abbreviation for log text and config names, and the stored view settings.
            _SystemContext = systemContext;
            _UserContext = userContext;

            if (CReport.bLogging)
            {
                this.TraceAction();
            }

            // The splash image is looked up in the default data directory of the system context.
            string strSplashFile = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_DATA, "splash.png");

           
            // The splash appears only if the image file exists and the command line has no "user"
            // argument; a start with a user argument skips it even when splash.png is present.
            if (System.IO.File.Exists(strSplashFile))
            {
                common_cs.CmdLineArgs.CmdArguments args = new common_cs.CmdLineArgs.CmdArguments(System.Environment.GetCommandLineArgs());
                
                if ((args["user"] == null))
                {
                    SplashScreen.ShowSplashScreen(new FileInfo(strSplashFile));    
                }
            }
            

            // The designer-created controls used below (toolbars manager, dock manager, search
            // dialog, tabbed MDI manager) exist only after this call, so no control access may
            // move above it.
            InitializeComponent();

            this.Shown += MainView_Shown;
            this.FormClosing += this.MainView_FormClosing;

            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("Initialize (SearchReportWnd) for {0}", _UserContext.Data.StrKuerzel));
            }

            // Suchen Ergebnisse Fenster starten

            searchReportWnd = new SearchReportWnd();
            // This title is also the marker that trefListExt1_SearchCompletedSearchReport searches
            // for among the MDI children to append the hit count; changing the text here breaks
            // that update.
            searchReportWnd.Text = "Trefferliste";
            // Making it an MDI child puts it under ultraTabbedMdiManager1, where Form1_Load later
            // finds its tab with TabFromForm and activates it.
            searchReportWnd.MdiParent = this;
            searchReportWnd.Show();

            searchReportWnd.searchReport.DocSelected += GlobalEventHandler;
                        
            // Export state changes from the result list drive the enabled state of the export
            // ribbon buttons in searchReport_ExportButtonStateEv.
            searchReportWnd.searchReport.DocExportStateChanged += searchReport_ExportButtonStateEv;

            this.searchReportWnd.searchReport.SetContext(UniarchModul.UNIVIEW,_SystemContext, _UserContext);

            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("searchDialogCtrl.StartComponent for {0}", _UserContext.Data.StrKuerzel));
            }

            searchDialogCtrl.SetContext(UniarchModul.UNIVIEW,_SystemContext, _UserContext);

            ultraDockManager1.UseDefaultContextMenus = false;
            CHelpers.SetInfragisticsCtrlGermanLanguage();
            StringBuilder sb = new StringBuilder(256);

            // The "always open a new stapling window" toggle starts in the state saved in the user
            // settings; InitializeChecked sets the check without raising the tool's click logic.
            bool bShowHeftungDocsInExtraWindow = this._UserContext.Data.UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN;
            
            var BtnImmerNeuesHeftungFenster =
                (StateButtonTool)this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Immer neues Heftungs-Fenster"];
            
            BtnImmerNeuesHeftungFenster.InitializeChecked(bShowHeftungDocsInExtraWindow);

            this.ultraToolbarsManager1.Ribbon.ApplicationMenuButtonImage = Resources.loguvb.ToBitmap();

            // Temporary stapling folders are cleared only when
            // CHelpers.CheckMultipleInstances("UAView") returns false.
            if (!CHelpers.CheckMultipleInstances("UAView"))
            {
                ClearStaplingFolders();
            }

            var cbMaxTreffer =
                (ComboBoxTool)ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Max. Treffer"];

            // Later changes to the max-hits combo go to UAView_ToolValueChanged; the initial
            // selection below is set after this handler is attached.
            cbMaxTreffer.ToolValueChanged += new ToolEventHandler(UAView_ToolValueChanged);
            Infragistics.Win.UltraWinToolbars.ComboBoxTool cmbToolMaxTreffer =
                (Infragistics.Win.UltraWinToolbars.ComboBoxTool)
                    ((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase) (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"]
                        .Groups["Fenster"].Tools))["Max. Treffer"];
            // The stored maximum is matched against the combo's value list as text, e.g. 500 found
            // at index 2 selects index 2. If the value is not in the list, FindString gives -1 and
            // the user setting is reset to 1000. The second lookup still uses iValue, the number
            // read before the reset.
            int iValue = _UserContext.Data.VIEW_MAXTREFFER;
            int iComboBoxIndex = cmbToolMaxTreffer.ValueList.FindString(iValue.ToString());
            if (iComboBoxIndex == -1)
            {
                _UserContext.Data.VIEW_MAXTREFFER = 1000;
            }
            iComboBoxIndex = cmbToolMaxTreffer.ValueList.FindString(iValue.ToString());
            cmbToolMaxTreffer.SelectedIndex = iComboBoxIndex;

            // Each finished search updates the result window's title with the hit count.
            this.searchReportWnd.searchReport.SearchCompleted += trefListExt1_SearchCompletedSearchReport;

            try
            {
                // Any failure to load the user's style file is swallowed, so a missing or invalid
                // style leaves the default look and does not stop startup.
                Infragistics.Win.AppStyling.StyleManager.Load(_UserContext.Data.VIEW_UASTYLE);
            }
            catch (Exception)
            {
            }

            ToolBarHelper = new common_cs.Toolbar.ToolbarHelper();
            // Merges the per-user toolbar layout into the ribbon; for the abbreviation "ABC" the
            // file name passed is "\ABC_TBMua.config".
            ToolBarHelper.MergeToolbarManager(this._SystemContext,ultraToolbarsManager1,
                "\\" + this._UserContext.Data.StrKuerzel + "_TBMua.config");

            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("Initialize (DocViewerHelper)"));
            }
            docViewerHelper = new DocViewerHelper(ultraTabbedMdiManager1);

            // HVExternExists decides whether the three stapling edit buttons start enabled or
            // disabled.
            if (HVExternExists)
            {
                EnableStaplingEditOptions();
            }
            else
            {
                this.DisableStaplingEditOptions();
            }

            // Produces a caption such as "Benutzer  : <combined user string> - Uniview " with two
            // spaces after "Benutzer".
            this.Text = string.Format("Benutzer  : {0} - {1} ", _UserContext.Data.GetCombinedUserString(), "Uniview");
            
            this.m_StatusBar.Text = "Bereit";

            this.searchDialogCtrl.WorkflowSearchResults += this.SearchDialogCtrl_WorkflowSearchResults;
            this.searchDialogCtrl.WorkflowHandleAction += this.SearchDialogCtrl_WorkflowHandleAction;
        }

        private void SetSEPAJournalActive()
        {
            // Every MDI child whose title contains "Zahlungsjournal" becomes the active control in
            // turn, so with several matches the last one wins; with none, the active control is
            // unchanged.
            foreach (Form form in ultraTabbedMdiManager1.MdiParent.MdiChildren)
            {
                if (form.Text.Contains("Zahlungsjournal"))
                {
                    ultraTabbedMdiManager1.MdiParent.ActiveControl = form;
                }
            }
        }

        private void SetPublishedDocsActive()
        {
            // Works like SetSEPAJournalActive but matches titles containing
            // "Dokumentenveröffentlichung".
            foreach (Form form in ultraTabbedMdiManager1.MdiParent.MdiChildren)
            {
                if (form.Text.Contains("Dokumentenveröffentlichung"))
                {
                    ultraTabbedMdiManager1.MdiParent.ActiveControl = form;
                }
            }
        }

        private void SearchDialogCtrl_WorkflowSearchResults(object sender, SearchResultsEventArgs e)
        {
            // Results are handed to the workflow monitor before its tab is activated, so the tab
            // shows the new data when it comes to the front; the result sub-tab is then selected.
            this._workflowMonitorWnd.WorkflowMonitor.SetSearchResults(e.Results, e.SearchType);
            this.SetTabActiv(this._workflowMonitorWnd.WorkflowMonitor);
            this._workflowMonitorWnd.WorkflowMonitor.SetActivResultTab();
        }

        private void SearchDialogCtrl_WorkflowHandleAction(object sender, HandleActionEventArgs e)
        {
            // Only brings the workflow monitor tab forward; the action arguments are not read
            // here.
            SetTabActiv(this._workflowMonitorWnd.WorkflowMonitor);
        }

        /// <summary>
        /// event vor  form closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainView_FormClosing(object sender, FormClosingEventArgs e)
         {
             // Uses the same file name, abbreviation plus DockManagerConfigUA, that Form1_Load
             // passes to LoadDockManagerFromXML, so the layout saved here is the one restored at
             // the next start.
             this.SaveDockManagerAsXML(this._UserContext.Data.StrKuerzel + this.DockManagerConfigUA);
         }

        private void MainView_Shown(object sender, EventArgs e)
        {
            // Skipped in the designer, where no database connection exists; at run time the
            // connection is disposed by the using block even if the update throws.
            if (!this.DesignMode)
            {
                // Assembly Version in DB speichern
                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // Writes this assembly's version for the UA module. A returned error is only
                    // logged, and the window stays open.
                    var updateInfo = SysModulVersion.InsertOrUpdate(UniarchModulInternal.UA,
                        this.GetType().Assembly.GetName().Version, this._SystemContext.Data.DBContext.DbType,
                        conn);
                    if (updateInfo.Error != null)
                    {
                        LogPool.Get(UAManagement.Logging.ProductName.UAView, "").WriteLogEntry(LogEntryType.Error,
                            "Fehler beim Aktualisieren des Modulversion-Strings in der Datenbank.", null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns INT_WERT of the first SYSPARA_ row named UA_SHOWSPLASHSCREEN, or 0 when no such
        /// row exists; both paths close the connection and reader before returning.
        /// </summary>
        private int GetSYSPARA_SplashScreenValue()
        {
            OdbcConnection globalDBConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            globalDBConnection = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                globalDBConnection.Open();
            }
            catch (Exception)
            {
                MessageBox.Show("Fehler beim öffnen der Datenbank.", "Datenbank");
            }
            OdbcDataReader rdr2 = null;
            OdbcCommand cmd2 = new OdbcCommand("SELECT * FROM SYSPARA_ WHERE NAME='UA_SHOWSPLASHSCREEN'",
                globalDBConnection);


            rdr2 = cmd2.ExecuteReader();
            if (rdr2.Read())
            {
                // This is an unboxing cast, so it succeeds only when the column value is a boxed
                // int; another numeric type raises InvalidCastException.
                int iResult = (int)rdr2["INT_WERT"];
                globalDBConnection.Close();
                rdr2.Close();

                return iResult;
            }
            else
            {
                globalDBConnection.Close();
                rdr2.Close();
                return 0;
            }
        }

        /// <summary>
        /// Enables the three stapling buttons in the "Datei"/"Bearbeiten" group. When Form1_Load
        /// runs later, it disables "Heftung bearbeiten" and "Dokument extern bearbeiten" again, so
        /// after startup only "Neue Heftung" keeps the state set here.
        /// </summary>
        private void EnableStaplingEditOptions ()
        {
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraButtonTool;
            ultraButtonTool = (Infragistics.Win.UltraWinToolbars.ButtonTool)((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))["Heftung bearbeiten"];
            ultraButtonTool.SharedProps.Enabled = true;
            ultraButtonTool = (Infragistics.Win.UltraWinToolbars.ButtonTool)((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))["Dokument extern bearbeiten"];
            ultraButtonTool.SharedProps.Enabled = true;
            ultraButtonTool = (Infragistics.Win.UltraWinToolbars.ButtonTool)((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))["Neue Heftung"];
            ultraButtonTool.SharedProps.Enabled = true;
        }


        /// <summary>
        /// Mirror of EnableStaplingEditOptions: the same three buttons are disabled.
        /// </summary>
        private void DisableStaplingEditOptions()
        {
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraButtonTool;
            ultraButtonTool =
                (ButtonTool)
                    ((ToolsCollectionBase)
                        (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))["Heftung bearbeiten"];
            ultraButtonTool.SharedProps.Enabled = false;
            ultraButtonTool =
                (ButtonTool)
                    ((ToolsCollectionBase)
                        (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))[
                            "Dokument extern bearbeiten"];
            ultraButtonTool.SharedProps.Enabled = false;
            ultraButtonTool =
                (ButtonTool)
                    ((ToolsCollectionBase)
                        (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))["Neue Heftung"];
            ultraButtonTool.SharedProps.Enabled = false;
        }

        #region Eventhandler suchreport, uv

        void searchReport_ExportButtonStateEv(object obj, Dralalio.Viewer.Controls.SearchReportCtrl.DocExportStateChangedEventArgs args)
        {
            // When archiv.CanExport is false, no export button is touched and they keep their
            // previous state; archiv is assigned in Form1_Load.
            if (archiv.CanExport)
            {
                bool bExportUnides = true;
                bool bExportArch = true;
                // For FIBU.ASSOTEC the event arguments are ignored: Unides export is always off
                // and archive export always on. Otherwise both flags come from the result list's
                // readiness values.
                if (_SystemContext.Data.Fibu == FIBU.ASSOTEC)
                {
                    bExportUnides = false;
                    bExportArch = true;
                }
                else
                {
                    bExportUnides = args.unidesExportReady;
                    bExportArch = args.dralaLioExportReady;
                }

                ButtonTool BTNM_UnidesExp =
                    (ButtonTool)
                        ((ToolsCollectionBase)
                            (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools))["UnidesExp"];

                BTNM_UnidesExp.SharedProps.Enabled = bExportUnides;

                ButtonTool BTNM_UnidesFullExport =
                    (ButtonTool)
                        ((ToolsCollectionBase)
                            (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools))[
                                "Unides Austauschdatei"];

                // Both Unides buttons share one flag, so they are always enabled or disabled
                // together.
                BTNM_UnidesFullExport.SharedProps.Enabled = bExportUnides;

                ButtonTool BTNM_UArchFullExp =
                    (ButtonTool)
                        ((ToolsCollectionBase)
                            (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools))[
                                "Archiv Austauschdatei"];
                BTNM_UArchFullExp.SharedProps.Enabled = bExportArch;

                ButtonTool BTNM_UniVUAWorkerForward =
                    (ButtonTool)
                        ((ToolsCollectionBase)
                            (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools))[
                                "Austauschdatei inkl. Struktur"];
                // Within this branch the export including structure is always disabled, whatever
                // the arguments say.
                BTNM_UniVUAWorkerForward.SharedProps.Enabled = false;
            }
        }

        #endregion

        #region Methoden

        private void GetTabOrientation(out string strTabOrientation)
        {
            string strVIEW_TREFFER = _UserContext.Data.VIEW_TREFFER;

            // A stored "R" is treated as "O", so for example "R" yields "O" while "M" or "I" pass
            // through unchanged.
            if (strVIEW_TREFFER.ToString().Equals("R"))
            {
                strVIEW_TREFFER = strVIEW_TREFFER.Replace("R", "O");
            }

            strTabOrientation = strVIEW_TREFFER;
        }

        private string GetTabOrientation(out Orientation oTabGroups , out bool bReGroup)
        {
            // Defaults (horizontal, regroup) remain for any value not listed. "M" gives vertical,
            // "O" horizontal, and "I" turns regrouping off but keeps horizontal. Anything else,
            // including an untranslated "R", returns an empty string.
            oTabGroups = Orientation.Horizontal;
            bReGroup = true;
            string strVIEW_TREFFER = _UserContext.Data.VIEW_TREFFER;
            switch (strVIEW_TREFFER)
            {
                    case "M":
                    oTabGroups = Orientation.Vertical;
                    return "M";
                case "O":
                    oTabGroups = Orientation.Horizontal;
                    oTabGroups = Orientation.Horizontal;
                    return "O";

                case "I":
                    bReGroup = false;
                    return "I";
            }
            return "";
        }

        private void SetMenuTabOrientation()
        {
            StringBuilder sb = new StringBuilder(256);
            string strVIEW_TREFFER = _UserContext.Data.VIEW_TREFFER;

            // As in the string overload, "R" is mapped to "O" before the switch, so both values
            // check "Horizontale Anzeige".
            if (strVIEW_TREFFER.ToString().Equals("R"))
            {
                strVIEW_TREFFER = strVIEW_TREFFER.Replace("R", "O");
            }

            // Each case checks exactly one of the three layout buttons and clears the other two. A
            // value outside "M", "O" and "I" leaves all three as they were.
            switch (strVIEW_TREFFER)
            {
                case "M":
                    var BtnHorzDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Horizontale Anzeige"];
                    BtnHorzDocOut.InitializeChecked(false);
                    var BtnFloatingDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Überlappende Anzeige"];
                    BtnFloatingDocOut.InitializeChecked(false);
                    var BtnVertDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Vertikale Anzeige"];
                    BtnVertDocOut.InitializeChecked(true);
                    break;
                case "O":
                    BtnFloatingDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Überlappende Anzeige"];
                    BtnFloatingDocOut.InitializeChecked(false);
                    BtnVertDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Vertikale Anzeige"];
                    BtnVertDocOut.InitializeChecked(false);
                    BtnHorzDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Horizontale Anzeige"];
                    BtnHorzDocOut.InitializeChecked(true);


                    break;
                case "I":

                    BtnHorzDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Horizontale Anzeige"];
                    BtnHorzDocOut.InitializeChecked(false);
                    BtnVertDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Vertikale Anzeige"];
                    BtnVertDocOut.InitializeChecked(false);
                    BtnFloatingDocOut =
                        (StateButtonTool)
                            ((ToolsCollectionBase)
                                (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))[
                                    "Überlappende Anzeige"];
                    BtnFloatingDocOut.InitializeChecked(true);
                    break;
            }
        }

        #endregion


        #region event handling

        /// <summary>
        /// Set count of results in tab search report
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void trefListExt1_SearchCompletedSearchReport(object sender, Dralalio.Viewer.Controls.SearchReportCtrl.SearchCompletedEventArgs arg)
        {

            // Durch alle geöffneten Fenster durch (Nur den searchreport suchen)
            foreach (Form form in ultraTabbedMdiManager1.MdiParent.MdiChildren)
            {
                // Matching by containment lets the title be rewritten after every search, e.g.
                // "Trefferliste (12)" becomes "Trefferliste (37)" for 37 hits. Any other child
                // whose title contains the word would be renamed as well.
                if (form.Text.Contains("Trefferliste"))
                {
                    form.Text = "Trefferliste (" + arg.resultCount.ToString() + ")"; ;
                }
            }
        }

        private void ClearStaplingFolders()
        {
            // The folder is DEF_TMP plus "\ARCVIEW\" plus the user's abbreviation; if it does not
            // exist, nothing happens.
            DirectoryInfo dirInfoAll = new DirectoryInfo(this._UserContext.Data.DEF_TMP + "\\ARCVIEW\\" + this._UserContext.Data.StrKuerzel);

            if (dirInfoAll.Exists)
            {
                foreach (DirectoryInfo dInfo in dirInfoAll.GetDirectories())
                {
                    // The test is on the full path, so only subfolders whose path contains "Ext_"
                    // anywhere survive; every other subfolder is deleted with all its contents.
                    if (!dInfo.FullName.Contains(@"Ext_"))
                    {
                        // A failure on one folder, such as a locked file, is swallowed, and the
                        // loop goes on with the next folder.
                        try
                        {
                            dInfo.Delete(true);
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }



        #endregion

        /// <summary>
        /// Lade Fenstergrösse und Positionen 
        /// Lade Views im jeweiligen Fenster
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
           
            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("Action : ReadApplicationXml({0}",
                    this._UserContext.Data.StrKuerzel + "_App.config"));
            }

            common_cs.CmdLineArgs.CmdArguments args = new common_cs.CmdLineArgs.CmdArguments(System.Environment.GetCommandLineArgs());

            // A "WndSettings" command-line argument overrides the stored geometry; without it,
            // sizes and positions come from the user's saved settings for the UNIVIEW module.
            if ((args["WndSettings"] != null))
            {
                UAApplication.LoadSizesAndPositions3(this, args["WndSettings"]);
            }
            else
            {
                UAApplication.LoadSizesAndPositions2(this, UniarchModul.UNIVIEW, _UserContext);
            }

            // Relies on searchReportWnd having been created and made an MDI child in the
            // constructor; the result list tab is brought to the front first.
            MdiTab mdiTabSrch = this.ultraTabbedMdiManager1.TabFromForm(searchReportWnd);

            mdiTabSrch.Activate();
            mdiTabSrch.Show();

            // set menu state options to user setting
            if (CReport.bLogging)
            {
                CReport.ReportStatus("Action : SetMenuOptions");
            }

            // The archive object and its user rights must exist before the menu setup below and
            // before searchReport_ExportButtonStateEv reads archiv.CanExport.
            archiv = new Dralalio.Common.Archive(_SystemContext, _UserContext);
            archiv.GetUserRights();

            
            this.SetMenuToolTips();
            this.SetMenuTabOrientation();
            this.SetMenuStandardDocStyle();
            this.SetMenuSystemFieldValue();
            this.SetMenuFilterPicture();
            this.SetMenuShowVersion();
            this.SetMenuSearchLastRevision();
            this.SetMenuHighlight();
            this.SetMenuZoomMode();
            this.SetMenuShowMarkedAsDeleted();
            this.SetMenuShowMasksearch();
            this.DisableExportMenuFunctions();
            SetEnableStateByQuickstartButtons();

            EnableSaveAsSendAsMenuButtons();

            // For FIBU.ASSOTEC, UUD import is switched off after the general menu setup, so it
            // overrides whatever that setup chose.
            if(_SystemContext.Data.Fibu==FIBU.ASSOTEC) 
                SetUUDImportActiv(false);


            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("Action : LoadDockManagerFromXML({0})",
                    this._UserContext.Data.StrKuerzel + this.DockManagerConfigUA));
            }

            // The config provider and the layout load use the same per-user file name that
            // MainView_FormClosing saves to.
            _configMan = CHelpers.CreateConfigFileProvider(_SystemContext, _UserContext.Data.StrKuerzel + this.DockManagerConfigUA);

            this.LoadDockManagerFromXML(_UserContext.Data.StrKuerzel + this.DockManagerConfigUA);

            // Splashscreen schliessen
            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("Action : common_cs.SplashScreen.CloseForm()"));
            }

            // The splash is closed only after the layout is loaded, so it stays up during the
            // slower startup work.
            if (this.ShowSplashScreen)
            {
                SplashScreen.CloseForm();
            }

            // The two stapling edit buttons start disabled regardless of HVExternExists,
            // overriding the constructor's EnableStaplingEditOptions for these two.
            ButtonTool ultraButtonTool = (ButtonTool) ((ToolsCollectionBase) (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))["Heftung bearbeiten"];
            ultraButtonTool.SharedProps.Enabled = false;
            ultraButtonTool = (ButtonTool) ((ToolsCollectionBase) (this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))["Dokument extern bearbeiten"];
            ultraButtonTool.SharedProps.Enabled = false;


            // Each panel below follows the same pattern: the ribbon toggle is checked from the
            // user flag, and the panel is opened only when that flag is true.
            bool bJournal = _UserContext.Data.UAShowJournal;
            var BtnJournal = (StateButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))["JournalKey"];
            BtnJournal.InitializeChecked(bJournal);
              
            if (bJournal)
            {
                JournalContainerOn(true);
            }

            // The SEPA journal exists only for OEM RALTAVIA. For every other OEM its button is
            // removed from the group, so it cannot be toggled.
            if (this._SystemContext.Data.OEM == OEM_TYPE.RALTAVIA)
            {
                bool bSEPAJournal = _UserContext.Data.UAShowSEPAJournal;
                var BtnSEPAJournal = (StateButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))["SEPAJournalKey"];
                BtnSEPAJournal.InitializeChecked(bSEPAJournal);
                if (bSEPAJournal)
                {
                    SEPAJournalContainerOn(true);
                }
            }
            else
            {
                ((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools)).Remove(((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))["SEPAJournalKey"]);
            }

            bool bPublishedDocs = _UserContext.Data.UAShowPublishedDocs;
            var BtnPublishedDocs = (StateButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))["Dokumentenveröffentlichung"];
            BtnPublishedDocs.InitializeChecked(bPublishedDocs);
            if (bPublishedDocs)
            {
                PublishedDocsContainerOn(true);
            }

            bool bWiedervorlage = _UserContext.Data.UAShowWiedervorlagen;
            var BtnWiedervorlagen = (StateButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))["Wiedervorlagen"];
            BtnWiedervorlagen.InitializeChecked(bWiedervorlage);
            if (bWiedervorlage)
            {
                WiedervorlagenContainerOn(true);
            }


            bool bWorkflowMonitor = _UserContext.Data.UAShowWorkflowMonitor;
            var BtnWorkflowMonitor = (StateButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))["WorkflowMonitorKey"];
            BtnWorkflowMonitor.InitializeChecked(bWorkflowMonitor);
            if (bWorkflowMonitor) WorkflowMonitorContainerOn(true);

             
            using (var globalDBConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {

               
                globalDBConnection.Open();
                // Membership of the user in the group "Archivierte Jobs" is checked over a
                // connection that the using block disposes. Non-members get the job archive panel
                // switched off and its button disabled; members see it according to their saved
                // flag.
                if (!UAManagement.FENSAREX.Gruppe.IsUserInGroup(_UserContext.Data.StrKuerzel, "Archivierte Jobs", globalDBConnection).Result)
                {
                    JobArchivContainerOFF();

                    //menu button off
                    BtnJournal = (StateButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))["JobArchivCtrlKey"];
                    BtnJournal.SharedProps.Enabled = false;
                }
                else
                {
                    bool bJobArchiv = _UserContext.Data.UAShowJobArchivCtrl;
                    var BtnJobArchiv = (StateButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools))["JobArchivCtrlKey"];
                    BtnJobArchiv.InitializeChecked(bJobArchiv);
                    if (bJobArchiv)
                    {
                        JobArchivContainerOn(true);
                    }
                }
            }
        }

        private void SetMenuShowMasksearch()
        {
            StateButtonTool BtnShowMasksearch = (StateButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Einstellungen"].Groups["Benutzer"].Tools))["KeyShowMaskSearch"];
            // Mask search visibility and its checkbox always follow UV_ShowMaskSearchTab together,
            // so they cannot start out of step.
            if (_UserContext.Data.UV_ShowMaskSearchTab)
            {
                this.searchDialogCtrl.SetMaskSearchVisibility(true);
                BtnShowMasksearch.InitializeChecked(true);
            }
            else
            {

                this.searchDialogCtrl.SetMaskSearchVisibility(false);
                BtnShowMasksearch.InitializeChecked(false);
            }
        }


        /// <summary>
        /// shows the document checkout overview dialog
        /// </summary>
        public void ShowDlgCheckOutOverview()
        {
            DlgCheckOutOverview dlgCheckOutOverview = new DlgCheckOutOverview();
            // Data is loaded before the dialog opens, and ShowDialog blocks until the user closes
            // it.
            dlgCheckOutOverview.LoadData(UniarchModul.UNIVIEW, this._SystemContext, this._UserContext);
            dlgCheckOutOverview.ShowDialog();
        }

        /// <summary>
        /// deactivate some user rights for the quick search
        /// </summary>
        private void DisableSearchFunction()
        {
            ButtonTool BtnSearch = (ButtonTool)((ToolsCollectionBase)(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools))["Suchen"];
            // Only disables the quick-search button; nothing in this method enables it again.
            BtnSearch.SharedProps.Enabled = false;
        }
    }
}
