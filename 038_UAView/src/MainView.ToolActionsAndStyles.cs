/*
 * Tool and ribbon actions of the main archive window: handlers start external editing or
 * check-in/check-out for the first selected hit, switch the search between latest and all
 * revisions, export the selected documents through a profile loaded over ODBC, import exchange
 * files, and report the results in dialogs. Other routines size the hit-list tab group from stored
 * user settings, enable or disable ribbon tools by fixed tab, group and tool keys, and reload dock
 * layouts when the viewer style changes. All of them share the search report window, the user and
 * system contexts, and the Infragistics toolbar, tabbed MDI and dock managers. The ribbon keys
 * used here must match the loaded toolbar layout for these lookups to resolve. On close, the
 * toolbar layout and the window bounds are written back.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dralalio;
using Dralalio.AppFramework;
using Dralalio.Archive.ReportLogic;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UAClasses;
using Dralalio.UACommon;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.ArcExportUDD2;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDock;

using UAStyleBrowse;
using common_cs;
using UAManagement;
using DocumentViewer;
using SearchReportCtrl;

#endregion


namespace UAView
{
	public partial class MainView : System.Windows.Forms.Form
	{
		#region Constructors

        #region ctro

        /// <summary>
        /// Startet die externe Bearbeitung der ersten selektierten Heftung
        /// </summary>
        private void OnHeftungBearbeiten()
        {
            // The wait cursor covers locking and launching the external editor; only the first
            // selected UID is passed, so any further selections are ignored.
            Cursor = Cursors.WaitCursor;

            // HVExternStarter receives just the first selected UID and the user context; what is
            // locked and started is decided inside it.
            HVExternStarter.LockAndStartHVExtern(searchReportWnd.searchReport.FirstSelectedUID, _UserContext);

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Öffnet den Check-In/Check-Out Dialog für das erste selektierte Dokument
        /// </summary>
        private void OnDocExternEdit()
        {
            DlgCheckInOut dlgCheckInOut = new DlgCheckInOut();

            // The dialog is shown only when LoadData returns true for the first selected UID; on
            // false this method shows nothing.
            if (dlgCheckInOut.LoadData(searchReportWnd.searchReport.FirstSelectedUID, _SystemContext, _UserContext))
            {
                dlgCheckInOut.ShowDialog();
            }
        }

        /// <summary>
        /// Schaltet die Suche zwischen allen Revisionen und der letzten Revision um
        /// </summary>
        private void AlleVersionenAnzeigen(ToolClickEventArgs e)
        {
            // The Checked state after the click decides the mode, and the cast requires the
            // clicked tool to be a StateButtonTool. When checked, SearchLastRevisionDocs and the
            // user setting VIEWER_SEARCH_LAST_REVISION are both set to true; when unchecked, both
            // are set to false.
            if ((e.Tool as StateButtonTool).Checked)
            {
                // The search report window may not exist yet, but the user setting below is
                // written either way.
                if (searchReportWnd != null && searchReportWnd.searchReport != null)
                {
                    searchReportWnd.searchReport.SearchLastRevisionDocs = true;
                }

                _UserContext.Data.VIEWER_SEARCH_LAST_REVISION = true;

                MessageBox.Show("Bei der nächsten Suche werden alle Revisionen angezeigt.", "Trefferliste", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The early return keeps the unchecked branch below from running after the checked
                // one.
                return;
            }

            _UserContext.Data.VIEWER_SEARCH_LAST_REVISION = false;

            if (searchReportWnd != null && searchReportWnd.searchReport != null)
            {
                searchReportWnd.searchReport.SearchLastRevisionDocs = false;
            }

            MessageBox.Show("Bei der nächsten Suche wird jeweils die letzte Revision angezeigt.", "Trefferliste", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Export2UD and export2UC delegate entirely to the search report, which works on its own
        /// current selection.
        /// </summary>
        private void Export2UD()
        {
            searchReportWnd.searchReport.ExportSelectedDocs2UD();
        }

        private void export2UC()
        {
            searchReportWnd.searchReport.ExportSelectedDocs2UC();
        }

        /// <summary>
        /// Export der Dralalio-Dokumente in das neue UDD Exportformat
        /// </summary>
        private void Export2UD_UDD()
        {
            // The wait cursor stays on across the dialog and the export, and it is reset on each
            // early return and at the end.
            Cursor = Cursors.WaitCursor;

            // Nothing is exported unless the search report reports a successful registration; in
            // that case the method returns without any message.
            if (!searchReportWnd.searchReport.SuccessfullRegistered)
            {
                Cursor = Cursors.Default;
                return;
            }

            // hohle Liste der selected Dokumente
            List<string> listSelDocUID = searchReportWnd.searchReport.SelectedUID;

            // GetMandNr2SelDocs derives one client number for the whole selection from the UD
            // database; the same list later becomes the array of documents to export.
            int MandNr = CHelpers.GetMandNr2SelDocs(listSelDocUID, _SystemContext.Data.DBContext.ConnStrUD);

            // Any negative value aborts the export, and that same negative code is handed to
            // GetMandNr2SelDocsErrorReport.
            if (MandNr < 0)
            {
                // Dokument auf mehrere Mandanten aufgeteilt:
                CHelpers.GetMandNr2SelDocsErrorReport(MandNr);
                Cursor = Cursors.Default;
                return;
            }

            string errMsg = "";

            // The dialog is primed with the Fibu number, the client number, the user name and the
            // UD connection string; after OK, its ProfilName and StrUDDDistinationDir drive the
            // export.
            DlgExportUD dlgExportSetting = new DlgExportUD(_UserContext);
            dlgExportSetting.Fibu = (int)_SystemContext.Data.Fibu;
            dlgExportSetting.MandNr = MandNr;
            dlgExportSetting.UserDescription = _UserContext.Data.StrUserName;
            dlgExportSetting.StrDSN = _SystemContext.Data.DBContext.ConnStrUD;

            if (dlgExportSetting.ShowDialog() == DialogResult.OK)
            {
                // This default instance is replaced by the result of GetByPKey, and a null result
                // is handled below as a case of its own.
                ArcExportUDSettings profil = new ArcExportUDSettings();

                CManageError mgError = null;

                // A reported error (out mgError) and an exception while opening or reading both
                // end up in mgError, so the checks below treat them alike. The connection lives
                // only for the profile lookup.
                try
                {
                    using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();

                        profil = XMLExport_Setting_Profile.GetByPKey(dlgExportSetting.ProfilName, conn, out mgError);
                    }
                }
                catch (Exception ex)
                {
                    mgError = new CManageError(string.Format("Fehler beim Laden von Exportprofil '{0}'.", dlgExportSetting.ProfilName), ex);
                }

                // The error is checked before the null profile, so the export runs only when a
                // profile was loaded without error.
                if (mgError != null)
                {
                    MessageBox.Show(this, mgError.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (profil == null)
                {
                    MessageBox.Show(this, "Das Profil konnte nicht geladen werden. Exportvorgang wurde abgebrochen", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    string[] exportDocUID = listSelDocUID.ToArray();

                    string sExportVersion = string.Format("{0} Export Austauschdatei", Application.ProductName);

                    // The exporter gets the configured temp directory, and both handlers are
                    // attached before ExportDocuments so the exception handler can decide, per
                    // failure, whether the export continues.
                    ArcUDDocExporterCapture exporter = new ArcUDDocExporterCapture(_UserContext, _SystemContext.Data.DirectoryContext.DEF_TMP);
                    exporter.DocExportExceptionOccurs += new EventHandler<DocExportExceptionOccursArgs>(exporter_DocExportExceptionOccurs);
                    exporter.ProgressChanged += new EventHandler<ExportProgressArgs>(exporter_ProgressChanged);


                    // Unlike export2UAUdd, this call passes a fourth argument of false; the
                    // returned result feeds the report dialog.
                    ArcExportResult res =  exporter.ExportDocuments(exportDocUID, dlgExportSetting.StrUDDDistinationDir, profil, false);
                            

                    StringBuilder errorLog = new StringBuilder();


                    // Meldung mit Exportreport und Option aerververzeichnis oeffnen anzeigen
                    DlgExportReport dlgPreview = new DlgExportReport(dlgExportSetting.StrUDDDistinationDir, profil, exportDocUID.Length, res);
                    // The report dialog receives the target directory, the profile, the number of
                    // requested documents and the exporter's result.
                    dlgPreview.ShowDialog();
                }
            }
            else
            {
                // Cancelling the settings dialog exports nothing and shows an information message
                // owned by this form.
                errMsg = "Vorgang wurde abgebrochen.\nKein Dokument exportiert.";

                MessageBox.Show(this, errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Progress notifications are received, but the handler body is empty, so they have no
        /// visible effect.
        /// </summary>
        void exporter_ProgressChanged(object sender, ExportProgressArgs e)
        {
          }

        void exporter_DocExportExceptionOccurs(object sender, DocExportExceptionOccursArgs e)
        {
            // When ArcUDD_ExportCancelByErr is false, Cancel is forced to false and the export
            // continues after a failed document; when it is true, Cancel is left as the exporter
            // set it.
            if (!_SystemContext.Data.ArcUDD_ExportCancelByErr)
            {
                // Weitermachen trotz Fehler
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Export der Dralalio-Dokumente in das neue UDD-Dralalio Exportformat
        /// </summary>
        private void export2UAUdd()
        {
            // This follows the same sequence as Export2UD_UDD, but the dialog is built for the
            // Archive module, no client number is checked or set, and ExportDocuments is called
            // with three arguments.
            Cursor = Cursors.WaitCursor;

            if (!searchReportWnd.searchReport.SuccessfullRegistered)
            {
                Cursor = Cursors.Default;
                return;
            }

            // hohle Liste der selected Dokumente
            List<string> listSelDocUID = searchReportWnd.searchReport.SelectedUID;

            DlgExportUD dlgExportSetting = new DlgExportUD(UniarchModul.Archive, _UserContext);
            dlgExportSetting.Fibu = (int)_SystemContext.Data.Fibu;
            dlgExportSetting.UserDescription = _UserContext.Data.StrUserName;
            dlgExportSetting.StrDSN = _SystemContext.Data.DBContext.ConnStrUD;

            if (dlgExportSetting.ShowDialog() == DialogResult.OK)
            {
                ArcExportUDSettings profil = new ArcExportUDSettings();

                CManageError mgError = null;

                try
                {
                    using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();

                        profil = XMLExport_Setting_Profile.GetByPKey(dlgExportSetting.ProfilName, conn, out mgError);
                    }
                }
                catch (Exception ex)
                {
                    mgError = new CManageError(string.Format("Fehler beim Laden von Exportprofil '{0}'.", dlgExportSetting.ProfilName), ex);
                }


                if (mgError != null)
                {
                    MessageBox.Show(this, mgError.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (profil == null)
                {
                    MessageBox.Show(this, "Das Profil konnte nicht geladen werden. Exportvorgang wurde abgebrochen", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {

                    string[] exportDocUID = listSelDocUID.ToArray();

                    string sExportVersion = string.Format("{0} Export Austauschdatei", Application.ProductName);

                    ArcUDDocExporterCapture exporter = new ArcUDDocExporterCapture(_UserContext, _SystemContext.Data.DirectoryContext.DEF_TMP);
                    exporter.DocExportExceptionOccurs += new EventHandler<DocExportExceptionOccursArgs>(exporter_DocExportExceptionOccurs);
                    exporter.ProgressChanged += new EventHandler<ExportProgressArgs>(exporter_ProgressChanged);


                    // This is the three-argument overload; the result goes straight into the
                    // report dialog below.
                    ArcExportResult res = exporter.ExportDocuments(exportDocUID, dlgExportSetting.StrUDDDistinationDir, profil);


                    StringBuilder errorLog = new StringBuilder();


                    // Meldung mit Exportreport und Option aerververzeichnis oeffnen anzeigen
                    DlgExportReport dlgPreview = new DlgExportReport(dlgExportSetting.StrUDDDistinationDir, profil, exportDocUID.Length, res);
                    dlgPreview.ShowDialog();
                }
            }
            else
            {
                // This cancel message has no owner window, unlike the one in Export2UD_UDD.
                MessageBox.Show("Vorgang wurde abgebrochen.\nKein Dokument exportiert.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            Cursor = Cursors.Default;

        }

        /*****************************************************
           * importiert eine UDD / Exportzipdatei in das UA neu
        * *************************************************/
        private void importFromUDD()
        {
            // The filter offers .udd3 and .udd2 files, and the chosen path goes directly to the
            // import.
            OpenFileDialog dlgFileImportUDD = new OpenFileDialog();
            dlgFileImportUDD.Filter = "UDD3-Dateien| *.udd3"
              + @"|UDD2-Dateien| *.udd2"
              ;
            if (dlgFileImportUDD.ShowDialog() == DialogResult.OK)
            {
                string logMsg = "";
                string msg = "";


                // The value passed as isArchivrevision is the negation of the system setting
                // UDDInmportRevisionFree.
                bool isArchivrevision = (!_SystemContext.Data.UDDInmportRevisionFree);


                // uid_map is replaced by the mapping the import returns through its out parameter.
                Dictionary<string, string> uid_map = new Dictionary<string, string>();

                // A return value greater than zero counts as success, and the import message is
                // shown unchanged; zero or a negative value takes the failure branch.
                if (CUDD2.ImportExchangeFileInUa_Ext(_SystemContext, _UserContext, dlgFileImportUDD.FileName, out msg, out uid_map, isArchivrevision) > 0)
                {
                    logMsg = msg;
                }
                else
                {
                    string[] zeilen = Regex.Split(msg, Environment.NewLine);

                    logMsg = "Der Import ist fehlgeschlagen!";

                    if (zeilen.Length > 20)
                    {
                        StringBuilder sbPreview = new StringBuilder();

                        for (int i = 0; i < 20; i++)
                        {
                            sbPreview.AppendLine(zeilen[i]);
                        }

                        sbPreview.AppendLine("...");

                        logMsg = string.Format("{0}{1}{2}", logMsg, Environment.NewLine, sbPreview.ToString());


                    }
                    else
                    {
                        logMsg = string.Format("{0}{1}{2}", logMsg, Environment.NewLine, msg);
                    }




                }

                // Success and failure share one message box with the Information icon.
                MessageBox.Show(logMsg, "UDD Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        #region DialogBoxen

        /// <summary>
        /// Applies the stored hit-list size to the tab group holding searchReportWnd, depending on
        /// the orientation code from GetTabOrientation: "O" uses the stored height and "M" the
        /// stored width. Null or any other code changes nothing.
        /// </summary>
        public void SetTrefLstBoundsFromIni()
        {
            // Holen die konfigurierte Option zum 'Ausrichtung der Trefferliste'

            string strTabGroupLocation = string.Empty;
            GetTabOrientation(out strTabGroupLocation);

            int nSize = 0;             // von der konfigurierte Größe (WIDTH)

            if (strTabGroupLocation != null)
            {
                switch (strTabGroupLocation)
                {
                    case "O":  // "OBEN"
                        // A stored height of 0 falls back to DEFAULT_TREFLST_HEIGHT, while any
                        // other value, for example 250, is used as it is.
                        nSize = _UserContext.Data.UA_TRF_VIEW_TREFLSTHEIGHT;

                        Console.WriteLine("__Config gespeicherte Größe  (HEIGHT) : " + nSize);

                        // TabFromForm gives null when the search window is not hosted in a tab,
                        // and then no extent is set.
                        MdiTab tabView = ultraTabbedMdiManager1.TabFromForm(searchReportWnd);


                        if (tabView != null)
                        {
                            // das ist die Fenstergroesse selbst bestimmen
                            if (nSize == 0)
                                nSize = DEFAULT_TREFLST_HEIGHT;


                            // den passenden tabGruppen auswählen
                            tabView.TabGroup.Extent = nSize;


                        }
                        break;


                    case "M":
                        // The "M" case needs at least one tab group, whose Extent is read as the
                        // total before the hit list takes its share.
                        if (ultraTabbedMdiManager1.TabGroups.Count > 0)
                        {
                            int tabHeight = ultraTabbedMdiManager1.TabGroups[0].Extent;

                            // Höhe der TrefferListe = Fenster Größe- gesp. Docviewer Größe
                            nSize = _UserContext.Data.UA_TRF_VIEW_TREFLSTWIDTH;

                            // A stored -1 takes the whole current extent of the first group, 0
                            // later becomes DEFAULT_TREFLST_WIDTH, and any other value is used
                            // directly.
                            if (nSize == -1)
                                nSize = tabHeight;

                            Console.WriteLine("__Config gespeicherte Größe (WIDTH) : " + nSize);

                            tabView = ultraTabbedMdiManager1.TabFromForm(searchReportWnd);


                            if (tabView != null)
                            {
                                // das ist die Fenstergroesse selbst bestimmen
                                if (nSize == 0)
                                    nSize = DEFAULT_TREFLST_WIDTH;

                                // den passenden tabGruppen auswählen
                                tabView.TabGroup.Extent = nSize;

                                // tabHeight ends up as what remains for the document viewer: a
                                // first-group extent of 800 with a stored width of 300 leaves 500.
                                // The value is only written to the console.
                                tabHeight -= nSize;


                            }


                            Console.WriteLine("___Größe für den DocViewer : " + tabHeight);

                        }

                        break;
                }
            }
        }


        /// <summary>
        /// Starts strPath through a Process with CreateNoWindow set. Any exception, such as a
        /// missing file, is shown in a message box together with the path instead of being passed
        /// on.
        /// </summary>
        private static void StartProcess(string strPath)
        {
            try
            {
                System.Diagnostics.Process prc = new System.Diagnostics.Process();
                prc.StartInfo.FileName = strPath;
                prc.StartInfo.CreateNoWindow = true;

                if (prc.StartInfo.Arguments != null)
                {
                    prc.Start();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString() + "\n" + strPath.ToString());
            }
        }
        #endregion


        /// <summary>
        /// Disabling the whole toolbars manager blocks every ribbon tool at once; UnBlockAll
        /// reverses this, so the two calls belong in pairs.
        /// </summary>
        private void BlockAll()
        {
            ultraToolbarsManager1.Enabled = false;
        }


       private void UnBlockAll()
        {
            
            ultraToolbarsManager1.Enabled = true;

        }

     

        private void MainView_FormClosed(object sender, FormClosedEventArgs e)
        {
            
            // The file name is built from the user's StrKuerzel plus _TBMua.config, so each user
            // gets a separate toolbar layout.
            ToolBarHelper.SaveToolBarManagerAsXml(_SystemContext, ultraToolbarsManager1, _UserContext.Data.StrKuerzel + "_TBMua.config",true);

            // Formgröße und -Position speichern
            // normale Größe
            if (WindowState == FormWindowState.Normal || WindowState == FormWindowState.Maximized)
            {
                bool maximized = false;

                if (WindowState == FormWindowState.Maximized)
                    maximized = true;

                UAApplication.SaveSizesAndPositions2(this, UniarchModul.Archive, _UserContext, maximized);
            }

        }
        #endregion

        

        #endregion

        #region Methods

        #region toolbar-methods

        /// <summary>
        /// Disables every tool in six fixed ribbon groups and hides the document and stapling print
        /// entries of the print gallery. BeginUpdate and EndUpdate wrap all changes, and each key,
        /// including the tab "Ansicht_", must exist in the loaded layout.
        /// </summary>
        private void DisableHftViewerMenuOptions()
        {
            ultraToolbarsManager1.BeginUpdate();

            foreach (ToolBase t in ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools)
            {
                t.SharedProps.Enabled = false;
            }

            foreach (ToolBase t in ultraToolbarsManager1.Ribbon.Tabs["Ansicht"].Groups["Anpassen"].Tools)
            {
                t.SharedProps.Enabled = false;
            }

            foreach (ToolBase t in ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools)
            {
                t.SharedProps.Enabled = false;
            }





            foreach (ToolBase t in ultraToolbarsManager1.Ribbon.Tabs["Ansicht"].Groups["Bild"].Tools)
            {
                t.SharedProps.Enabled = false;
            }

            foreach (ToolBase t in ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools)
            {
                t.SharedProps.Enabled = false;
            }

            foreach (ToolBase t in ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Palette"].Tools)
            {
                t.SharedProps.Enabled = false;
            }



            ((ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools["DruckenGalleryTool"] as PopupGalleryTool).Tools["Dokumentprint"] as ButtonTool).SharedProps.Visible = false;

            ((ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools["DruckenGalleryTool"] as PopupGalleryTool).Tools["Heftungsprint"] as ButtonTool).SharedProps.Visible = false;

            ultraToolbarsManager1.EndUpdate();
        }

        /// <summary>
        /// Disables the send button in the application menu and "Speichern unter" in the export
        /// group; EnableSaveAsSendAsMenuButtons sets them again from permissions.
        /// </summary>
        private void DisableSaveAsSendAsMenuButtons()
        {
            (ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools["Versenden"] as ButtonTool).SharedProps.Enabled = false;
            ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Speichern unter"].SharedProps.Enabled = false;
        }

        private void EnableSaveAsSendAsMenuButtons()
        {
            // Each button follows its own permission on archiv: CanSendAsEMail for sending and
            // CanExport for saving.
            bool emailallowed = archiv.CanSendAsEMail;
            (ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools["Versenden"] as ButtonTool).SharedProps.Enabled = emailallowed;

            bool exportallowed = archiv.CanExport;
            ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Speichern unter"].SharedProps.Enabled = exportallowed;
        }

        #endregion

        #region StyleBrowser_Functions

        /// <summary>
        /// Both Browser_SaveStyle overloads have empty bodies, so calling either one saves nothing.
        /// </summary>
        private void Browser_SaveStyle(string strStyleFile) { }


         /// <summary>
         /// Stores the flag in m_EnableHighlight and pushes it to every open HeftViewWnd in all tab
         /// groups, matched by runtime type name; other tabbed forms are left untouched.
         /// </summary>
         void EnableHighlight(bool enable)
        {
            m_EnableHighlight = enable;
          
            foreach (MdiTabGroup mdiTabGroup in ultraTabbedMdiManager1.TabGroups)
            {
                foreach (MdiTab mdiTab in mdiTabGroup.Tabs)
                {
                    if (mdiTab.Form.GetType().Name.Equals("HeftViewWnd"))
                    {
                        ((mdiTab.Form as HeftViewWnd).ucHeftungsViewer1 as DocViewerBase).EnableHighlight = enable;
                        
                    }
                }
            }
        }

        private void Browser_SaveStyle() { }

        // ######################################################
        // Prüft, ob das aktuelle Fenster, ein DMV list
        private Form MenuPrintCheck()
        {
            // Returns the HeftViewWnd to print from: the active tab's form if it is one, otherwise
            // the selected tab of the second group, or null if neither qualifies. ActiveTab, and
            // TabGroups[1].SelectedTab when a second group exists, must be non-null here.
            Form activeForm = ultraTabbedMdiManager1.ActiveTab.Form;

            Console.WriteLine("___SelectedForm.GetType().Name : " + activeForm.GetType().Name);

            Form activateForm2 = null;

            // wenn  grouppe 2  vorhanden ist, dann hole das selektierte tab
            if (ultraTabbedMdiManager1.TabGroups.Count > 1)
            {
                activateForm2 = (ultraTabbedMdiManager1.TabGroups[1].SelectedTab.Form);

                Console.WriteLine("SelectedFormGroup2.GetType().Name : " + activateForm2.GetType().Name);
            }


            // überprüfen den Fall, wenn man sich in der eine Gruppe hier ist
            if (activeForm.GetType().Name.Equals(typeof(HeftViewWnd).Name))
            {
                EnableHftViewerMenuOptions();

                return activeForm;
            }

            // überprüfen den Fall, wenn man sich in der zweiten Gruppe hier ist
            if (ultraTabbedMdiManager1.TabGroups.Count > 1 && activateForm2.GetType().Name.Equals(typeof(HeftViewWnd).Name))
            {
                EnableHftViewerMenuOptions();

                return activateForm2;
            }

            return null;
        }


        // Stellt die Selektion im Menu entsprechend der hat derzeit angewändeten Style ein
        private void Browser_DocViewerStyleChanged(StyleOption style)
        {
            // Chooses the two config names by style: DEFAULT uses shared default files and CUSTOM
            // uses files built from StrKuerzel. For any other value, both names stay null.
            string strKonfWw = null;
            string strKonfEb = null;

            switch (style)
            {
                case StyleOption.DEFAULT:
                    strKonfWw = "defaultDMdv.config";
                    strKonfEb = "defaultDMv.config";
                    break;


                case StyleOption.CUSTOM:
                    strKonfWw = _UserContext.Data.StrKuerzel + "_DMdv.config";
                    strKonfEb = _UserContext.Data.StrKuerzel + DockManagerConfigUA;
                    break;
            }


            // Each MDI child titled "Heftung" reloads its viewer dock layout from the first name.
            // Errors are swallowed per child, so one failing window does not stop the others.
            foreach (Form frm in ultraTabbedMdiManager1.MdiParent.MdiChildren)
            {
                try
                {
                    // Unter mdi müssen sich immer nach Postion und Gröse neue einstellen
                    if (frm.Text.Equals("Heftung"))
                    {
                        (((HeftViewWnd)frm).ucHeftungsViewer1 as DocViewerBase).LoadDockManagerFromXML(strKonfWw);
                    }
                }
                catch (Exception)
                {
                }
            }


            // Konfiguration laden
            string strPath = Path.DirectorySeparatorChar + strKonfEb;
            // The second name, prefixed with the directory separator, is read through the config
            // file provider, and its bytes are loaded into ultraDockManager1; any failure while
            // loading is ignored.
            var _configFileProvider = CHelpers.CreateConfigFileProvider(_SystemContext, strPath);

            try
            {
                using (var memStream = new MemoryStream(_configFileProvider.Load()))
                {
                    ultraDockManager1.LoadFromXML(memStream);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
        #endregion

    }
}
//====================================================================================
// eof. 
