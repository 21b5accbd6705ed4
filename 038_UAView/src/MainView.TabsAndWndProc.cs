/*
 * Manages the main viewer form's ribbon tool state and tab events, plus two operations started
 * from outside the normal UI. The tab handlers check the active MDI form's caption to decide
 * whether the compound viewer tools are enabled or disabled, and copy the ribbon's state buttons
 * into the viewer's active tool. WndProc listens for one custom window message. For it, WndProc
 * reads a search definition file named by the message's WParam, resolves it to a folder list
 * through the database and hands it to the search dialog, retrying on a timer if that fails.
 * ExtArchiv fills per-user database tables with the selected and all hit UIDs, then starts an
 * external export program with the two counts.
 */
using System;
using System.Data;
using System.Data.Odbc;

using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using Dralalio.Common;
using Dralalio.Context;

using UAManagement.User;

using common_cs;

using Infragistics.Win;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;

#region Viewer
using UAViewerCtrl.Help.Finder;
using UAView;
using ViewModes = UAViewerCtrl.ViewModes;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using Dralalio.Viewer.Common;
using Dralalio.Viewer.Controls.PageSelectCtrl;
using Dralalio.Viewer.Controls.WorkflowMonitorCtrl;
using Dralalio.Viewer.Controls.SearchDialogCtrl;

using UAStyleBrowserExample;
#endregion




namespace UAView
{
    /// <summary>
    /// Dralalio-Viewer
    /// </summary>
    public partial class MainView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Turns on every tool in the viewer-related ribbon groups, then sets the print, export and
        /// search tools from the user's rights. The tab handlers call DisableHftViewerMenuOptions
        /// instead whenever the active form isn't the compound view.
        /// </summary>
        private void EnableHftViewerMenuOptions()
        {
            #region "Enable Hft-/DocViewer Functions"

            // BeginUpdate defers ribbon repainting until EndUpdate at the end, so the many
            // property changes below appear as a single update.
            ultraToolbarsManager1.BeginUpdate();
            #region "Datei" tab
            #region "Tools" group
            // Each group is enabled as a whole, so a tool later added to one of these groups is
            // enabled here too without further code.
            foreach (ToolBase tool in ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools)
            {
                tool.SharedProps.Enabled = true;
            }
            #endregion
            #endregion

            #region "Ansicht" tab
            #region "Anpassen" Gruppe
            foreach (ToolBase tool in ultraToolbarsManager1.Ribbon.Tabs["Ansicht"].Groups["Anpassen"].Tools)
            {
                tool.SharedProps.Enabled = true;
            }
            #endregion
            #region "Bild" Gruppe
            foreach (ToolBase tool in ultraToolbarsManager1.Ribbon.Tabs["Ansicht"].Groups["Bild"].Tools)
            {
                tool.SharedProps.Enabled = true;
            }
            #endregion
            #endregion

            #region "Ansicht_" tab
            #region "Standard auswählen" Gruppe
            foreach (ToolBase tool in ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools)
            {
                tool.SharedProps.Enabled = true;
            }
            #endregion
            #region "BitonalesFiltern" Gruppe
            foreach (ToolBase tool in ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools)
            {
                tool.SharedProps.Enabled = true;
            }
            #endregion
            #region "Palette" Gruppe Tools
            foreach (ToolBase tool in ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Palette"].Tools)
            {
                tool.SharedProps.Enabled = true;
            }
            #endregion
            #endregion

            #region "Rights"
            // Rights are reloaded before CanPrint, CanExport and CanSendAsEMail are read, so
            // rights changed since the last tab switch take effect.
            archiv.GetUserRights();
            // The two print items are only made visible here. When printing isn't allowed, this
            // method leaves their visibility as it was.
            if (archiv.CanPrint)
            {
                ((ButtonTool)((PopupMenuTool)ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools["DruckenGalleryTool"]).Tools["Dokumentprint"]).SharedProps.Visible = true;
                ((ButtonTool)((PopupMenuTool)ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools["DruckenGalleryTool"]).Tools["Heftungsprint"]).SharedProps.Visible = true;
            }

            bool blnSendAsEMail = archiv.CanSendAsEMail;

            ((ButtonTool)((RibbonGroup)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"]).Tools["Projektsuche"]).SharedProps.Enabled = true;

            // Example: with CanExport true and a Fibu other than BriraVio, all four export tools
            // below are usable. With BriraVio, only "Externer Datenträger" and "Unicapture" follow
            // the right.
            bool canExport = archiv.CanExport;
            // With the BriraVio Fibu, both Bririvan exports stay disabled whatever the export
            // right says.
            if (this._SystemContext.Data.Fibu == FIBU.BriraVio)
            {
                ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unides Austauschdatei"]).SharedProps.Enabled = false;
                ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["UnidesExp"]).SharedProps.Enabled = false;
            }
            else
            {
                ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unides Austauschdatei"]).SharedProps.Enabled = canExport;
                ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["UnidesExp"]).SharedProps.Enabled = canExport;
            }

            ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Externer Datenträger"]).SharedProps.Visible = canExport;
            ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unicapture"]).SharedProps.Enabled = canExport;
            #endregion

            // Ends the batch begun by BeginUpdate, so the ribbon repaints once with all the
            // changes above.
            ultraToolbarsManager1.EndUpdate();
            #endregion
        }

        /// <summary>
        /// Runs when a tab is selected. The caption "Heftung" marks a compound view window, whose
        /// form is cast to HeftViewWnd to reach its DocViewer.
        /// </summary>
        private void ultraTabbedMdiManager1_TabSelected(object sender, MdiTabEventArgs e)
        {
            if (ultraTabbedMdiManager1.ActiveTab.Form.Text == "Heftung")
            {
                DocViewer viewer = ((HeftViewWnd)ultraTabbedMdiManager1.ActiveTab.Form).ucHeftungsViewer1;
                #region "Check and set Tools based on current selection"
                // The four checks run in order without else, so if several state buttons were
                // checked, the last checked one wins. If none is checked, the viewer keeps its
                // current tool.
                if (((StateButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"]).Checked)
                {
                    viewer.ActiveTool = Tool.IMAGESLIDE;
                }
                if (((StateButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"]).Checked)
                {
                    viewer.ActiveTool = Tool.ZOOMTO;
                }
                if (((StateButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"]).Checked)
                {
                    viewer.ActiveTool = Tool.ZOOM;
                }
                if (((StateButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"]).Checked)
                {
                    viewer.ActiveTool = Tool.NONE;
                }
                #endregion
            }
            
            // Any tab whose caption isn't exactly "Heftung" disables the viewer menu options,
            // including the hit list.
            if (ultraTabbedMdiManager1.ActiveTab.Form.Text != "Heftung")
            {
                DisableHftViewerMenuOptions();
            }
            else
            {
                DocViewer viewer = ((HeftViewWnd)ultraTabbedMdiManager1.ActiveTab.Form).ucHeftungsViewer1;
                EnableHftViewerMenuOptions();
            }
        }

        /// <summary>
        /// After a tab closes, ActiveTab may be null when no tabs remain. In that case the viewer
        /// options are left unchanged.
        /// </summary>
        private void ultraTabbedMdiManager1_TabClosed(object sender, MdiTabEventArgs e)
        {
            if (ultraTabbedMdiManager1.ActiveTab != null)
            {
                // Unlike the selection handlers, this test is a substring match on "Trefferliste",
                // and any other remaining form enables the viewer options.
                if (ultraTabbedMdiManager1.ActiveTab.Form.Text.Contains("Trefferliste"))
                {
                    DisableHftViewerMenuOptions();
                }
                else
                {
                    EnableHftViewerMenuOptions();
                }
            }

            // TabFromForm returns null once the hit list window has no tab, and then the tools
            // that act on hits are disabled. While the hit list still has a tab, they are left as
            // they are.
            if (ultraTabbedMdiManager1.TabFromForm(searchReportWnd) != null)
            {
                System.Console.WriteLine("___Trefferliste existiert___");
            }
            else
            {
                ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools["Heftung bearbeiten"]).SharedProps.Enabled = false;
                ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools["Dokument extern bearbeiten"]).SharedProps.Enabled = false;
                ((StateButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Versionen anzeigen"]).SharedProps.Enabled = false;

                ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unicapture"]).SharedProps.Enabled = false;
            }
        }

        #region WndProc
        /// <summary>
        /// Intercepts message number 11234 before passing messages to the base class. Every other
        /// message goes straight to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            #region Export einer Suchabfrage für Batchullr
            if (msg.Msg == 11234)
            {
                
                try
                {
                    // The WParam value names the request file in the temporary directory: WParam
                    // 42 gives DEF_TMP + "\42.afr".
                    Mac mac1 = new Mac(this._SystemContext.Data.DirectoryContext.DEF_TMP + "\\" + msg.WParam.ToString() + ".afr");
                    mac1.read();
                    List<string> listStrFieldName = new List<string>();
                    List<string> listStrFieldValue = new List<string>();

                    // Field names and values go into two parallel lists that share an index, in
                    // the order the dictionary enumerates them.
                    foreach (System.Collections.Generic.KeyValuePair<string, string> fieldVal in mac1.DictionaryFieldValue)
                    {
                        listStrFieldName.Add(fieldVal.Key);
                        listStrFieldValue.Add(fieldVal.Value);
                    }

                    bool uid = false;
                    // The connection is only needed to resolve folders. It is disposed at the end
                    // of the using block, before the search is handed on.
                    using (OdbcConnection pCon = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                    {
                        pCon.Open();

                        // Only SIMPLE mode rebuilds SearchedFolders. In any other mode, the
                        // folders held by mac1 after read() are passed on unchanged.
                        switch (mac1.EnumModus)
                        {
                            case MacModus.SIMPLE:
                                // SIMPLE mode starts from an empty folder list, so with no fields
                                // the search goes on with zero folders.
                                mac1.SearchedFolders.Clear();

                                if (listStrFieldName.Count != 0)
                                {
                                    // Only the first field name and value are used to find
                                    // folders. The comparison ignores case, so "uid" and
                                    // "Volltext" match too.
                                    switch (listStrFieldName[0].ToString().ToUpper())
                                    {
                                        case "UID":
                                            // The field is renamed to UID_THIS in the list that is
                                            // passed on. The uid flag later skips the Lsr.writeLSR
                                            // call.
                                            listStrFieldName[0] = "UID_THIS";
                                            mac1.SearchedFolders.Add(CHelpers.GetARO2UIDThis(listStrFieldValue[0].ToString(), "SU", pCon));
                                            uid = true;
                                            break;
                                        case "VOLLTEXT":
                                            List<string> templiste = CHelpers.GetAROs2Volltext(listStrFieldValue[0].ToString(), this._UserContext.Data.StrKuerzel, _SystemContext.Data.DBContext.DbType, pCon);
                                            // An empty full-text result shows a message and
                                            // returns from WndProc. Neither the search hand-off
                                            // nor base.WndProc then runs for this message.
                                            if (templiste.Count > 0)
                                            {
                                                mac1.SearchedFolders = templiste;
                                            }
                                            else
                                            {
                                                MessageBox.Show(this, string.Format("Der Begriff \"{0}\" ist in Dralalio nicht aufzufinden.", listStrFieldValue[0].ToString()), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                return;
                                            }
                                            break;
                                        default:
                                            mac1.SearchedFolders = CHelpers.GetAROs2FieldName(listStrFieldName[0].ToString(), listStrFieldValue[0].ToString(), this._UserContext.Data.StrKuerzel, pCon);
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }



                    // The folder list goes through Lsr.writeLSR only for non-UID searches that
                    // found at least one folder.
                    if ((uid == false) && (mac1.SearchedFolders.Count > 0))
                    {
                        Lsr.writeLSR(this._UserContext.Data.StrKuerzel, this._SystemContext, mac1.SearchedFolders);
                    }

                    // The args carry the possibly renamed field names, e.g. UID_THIS instead of
                    // UID.
                    SearchCreatedEventArgs args = new SearchCreatedEventArgs(mac1.SearchedFolders, listStrFieldName, listStrFieldValue);
                    // This makes up to 20 attempts to hand the search to the dialog. A failure is
                    // logged and the next attempt runs 5 s later from a timer, so at worst about 100 s
                    // pass before giving up. After 20 failures there is only the log, with no
                    // message to the user.
                    for (int i = 0; i < 20; i++)
                    {
                        try
                        {
                            this.searchDialogCtrl.SetSearchedIndexFromExtern(args);
                            this.On_SearchCreated(args);


                            // Setting i to 20 ends the loop after the first success. On failure,
                            // the break below also leaves the loop, so the loop body runs once and
                            // any further attempts come from the timer.
                            if (i >= 0)
                            {
                                i = 20;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is only logged. It doesn't reach the outer catch, so
                            // no error box appears for a failed hand-off.
                            UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ManagementCtrl).WriteLogEntry(UAManagement.Logging.LogEntryType.Error, ex.ToString());

                            // The window keeps processing messages while waiting for the next attempt.
                            ScheduleExternSearchRetry(args, i + 1);
                            break;
                        }
                    }
                }
                catch (Exception vex)
                {
                    // Errors from reading the file, opening the connection or resolving folders
                    // land here and show an error box. The message is still passed to base.WndProc
                    // afterwards.
                    MessageBox.Show("Fehler beim Exportieren der Suchabfrage.\n\n" + vex.Message.ToString(), "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            #endregion

            base.WndProc(ref msg);
        }
        #endregion


        /// <summary>
        /// Calls the search dialog's SearchCreated handler directly with this form as sender, as if
        /// the dialog had raised the event.
        /// </summary>
        private void On_SearchCreated(SearchCreatedEventArgs args)
        {
            this.searchDialogCtrl_SearchCreated(this, args);
        }

        /// <summary>
        /// WndProc passes attempt 1 for the first timer run, and each failure schedules attempt +
        /// 1. Timer runs therefore cover attempts 1 to 19, and the call with 20 returns without
        /// starting a timer.
        /// </summary>
        private void ScheduleExternSearchRetry(SearchCreatedEventArgs args, int attempt)
        {
            if (attempt >= 20)
            {
                return;
            }
            // A Windows Forms timer raises Tick on the UI thread, so the retry touches the
            // controls from the thread that owns them.
            System.Windows.Forms.Timer retryTimer = new System.Windows.Forms.Timer();
            retryTimer.Interval = 5000;
            retryTimer.Tick += delegate(object sender, EventArgs e)
            {
                // The timer is stopped and disposed on its first tick, so each timer fires once. A
                // further retry uses a fresh timer.
                retryTimer.Stop();
                retryTimer.Dispose();
                // If the form was closed during the wait, the retry chain ends here without
                // another attempt.
                if (this.IsDisposed)
                {
                    return;
                }
                try
                {
                    this.searchDialogCtrl.SetSearchedIndexFromExtern(args);
                    this.On_SearchCreated(args);
                }
                catch (Exception ex)
                {
                    UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ManagementCtrl).WriteLogEntry(UAManagement.Logging.LogEntryType.Error, ex.ToString());
                    ScheduleExternSearchRetry(args, attempt + 1);
                }
            };
            retryTimer.Start();
        }

        /// <summary>
        /// Applies the same enable/disable rule as the second half of the selection handler,
        /// without touching the viewer's active tool.
        /// </summary>
        private void ultraTabbedMdiManager1_TabActivated(object sender, MdiTabEventArgs e)
        {
            if (ultraTabbedMdiManager1.ActiveTab.Form.Text == "Heftung")
            {
                DocViewer viewer = ((HeftViewWnd)ultraTabbedMdiManager1.ActiveTab.Form).ucHeftungsViewer1;
                EnableHftViewerMenuOptions();
            }
            else
            {
                DisableHftViewerMenuOptions();
            }
        }

        #region Cursor
        private void SetWaitCursor()
        {
            this.Cursor = Cursors.WaitCursor;
        }

        private void SetDefaultCursor()
        {
            this.Cursor = Cursors.Default;
        }
        #endregion


        /// <summary>
        /// Only stores the user option that compound views open in a separate window. No window is
        /// opened or moved here.
        /// </summary>
        public void EnableCompoundNewWindow()
        {
            this._UserContext.Data.UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN = true;
        }

        public void DisableCompoundNewWindow()
        {
            this._UserContext.Data.UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN = false;
        }

        #region Ext Archiv
        /// <summary>
        /// Fills database tables with the hit list's selected UIDs and all its UIDs, then starts
        /// the external archive export program. The program gets the user and the two counts on its
        /// command line.
        /// </summary>
        public void ExtArchiv()
        {
            // Character 27 (ESC) is the field separator in the process arguments built below.
            char Ch = Convert.ToChar(27);
            string strAppPath = this._SystemContext.Data.DirectoryContext.Exe.ARCEXP;
            string strArgs = strAppPath + " " + this._UserContext.Data.StrKuerzel + Ch + this._UserContext.Data.StrUserName + Ch;
            string strUser = this._UserContext.Data.StrKuerzel;

            OdbcConnection pConUD = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
            if (pConUD != null)
            {
                if (pConUD.State != System.Data.ConnectionState.Open)
                {
                    pConUD.Open();
                }
            }
            else
            {
                pConUD = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
                pConUD.Open();
            }

            try
            {
                // Old per-user tables are dropped first. Each DROP has its own empty catch, so a
                // table that doesn't exist yet doesn't stop the export.
                OdbcCommand pCmd = new OdbcCommand("DROP TABLE SYS_CD_AUSG_" + this._UserContext.Data.StrKuerzel, pConUD);
                try { pCmd.ExecuteScalar(); }
                catch { }


                try { pCmd.CommandText = ("DROP TABLE SYS_CD_AUSG_" + this._UserContext.Data.StrKuerzel + "_SEL"); ; pCmd.ExecuteScalar(); }
                catch { }

                try { pCmd.CommandText = ("DROP TABLE SYS_CD_AUSG_" + this._UserContext.Data.StrKuerzel + "_ALL"); ; pCmd.ExecuteScalar(); }
                catch { }

                List<string> listUID_Selected = null;
                int _iCountUID_Selected = 0;

                // The _SEL table receives the rows for the selected hits and the _ALL table those
                // for all hits, each copied from SYS_SUCHTAB by UID.
                pCmd.CommandText = "CREATE TABLE SYS_CD_AUSG_" + this._UserContext.Data.StrKuerzel + "_SEL(UID_THIS VARCHAR(32) NOT NULL, ARO VARCHAR(64));";
                pCmd.ExecuteScalar();

                if (this.searchReportWnd.searchReport.SelectedUID != null)
                {
                    listUID_Selected = this.searchReportWnd.searchReport.SelectedUID;
                    foreach (string strUID in listUID_Selected)
                    {
                        pCmd.CommandText = ("INSERT INTO SYS_CD_AUSG_" + this._UserContext.Data.StrKuerzel + "_SEL (UID_THIS, ARO) SELECT UID_THIS, ARO FROM SYS_SUCHTAB WHERE UID_THIS = ?");
                        // One parameterized INSERT runs per UID. Parameters.Clear after each run
                        // keeps the single "?" bound to just the current UID.
                        pCmd.Parameters.AddWithValue("@UID_THIS", strUID);
                        pCmd.ExecuteScalar();
                        pCmd.Parameters.Clear();
                    }
                    // The count passed on is the number of UIDs in the list, not the number of
                    // rows inserted. A UID without a SYS_SUCHTAB row still counts.
                    _iCountUID_Selected = listUID_Selected.Count;
                }

                pCmd.CommandText = "CREATE TABLE SYS_CD_AUSG_" + this._UserContext.Data.StrKuerzel + "_ALL(UID_THIS VARCHAR(32) NOT NULL, ARO VARCHAR(64));";
                pCmd.ExecuteScalar();

                List<string> listUID_All = null;
                int _iCountUID_All = 0;
                if (this.searchReportWnd.searchReport.AllUID != null)
                {
                    listUID_All = this.searchReportWnd.searchReport.AllUID;
                    foreach (string strUID in listUID_All)
                    {
                        pCmd.CommandText = ("INSERT INTO SYS_CD_AUSG_" + this._UserContext.Data.StrKuerzel + "_ALL (UID_THIS, ARO) SELECT UID_THIS, ARO FROM SYS_SUCHTAB WHERE UID_THIS = ?");
                        pCmd.Parameters.AddWithValue("@UID_THIS", strUID);
                        pCmd.ExecuteScalar();
                        pCmd.Parameters.Clear();
                    }
                    _iCountUID_All = listUID_All.Count;
                }

                try
                {
                    
                    System.Diagnostics.Process pProcess = new System.Diagnostics.Process();
                    pProcess.StartInfo.FileName = strAppPath.ToString();
                    // Example: user abbreviation AB, user name N, 3 selected hits and 10 total
                    // hits give the fields AB, N, an empty field, 3 and 10, joined by ESC
                    // characters.
                    pProcess.StartInfo.Arguments = this._UserContext.Data.StrKuerzel + Ch + this._UserContext.Data.StrUserName + Ch + Ch + _iCountUID_Selected.ToString() + Ch + _iCountUID_All.ToString();
                    pProcess.StartInfo.CreateNoWindow = true;

                    if (pProcess.StartInfo.Arguments != "")
                    {
                        // The process is started without waiting for it, and the tables stay in
                        // the database after this method returns.
                        pProcess.Start();
                    }
                }
                catch (Exception ex)
                {
                    // A failure to start the program gets its own message. Errors while building
                    // the tables go to the outer catch instead.
                    MessageBox.Show("Fehler beim Starten des Exportprogramms.\n\n" + ex.Message.ToString(), "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Export in das externe Archiv.\n\n" + ex.Message.ToString(), "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The connection is disposed whether the export succeeded or not.
                pConUD.Dispose();
            }
        }
        #endregion


        /// <summary>
        /// For compound view tabs, two extra items are appended at the end of the tab context menu.
        /// They are created once on first use, and the same instances are added each time the menu
        /// opens.
        /// </summary>
        private void ultraTabbedMdiManager1_InitializeContextMenu(object sender, MdiTabContextMenuEventArgs e)
        {
            if (this.ultraTabbedMdiManager1.ActiveTab.Form.Text == "Heftung")
            {
                if (this.CloseRiderGroupMenuItem == null)
                {
                    this.CloseRiderGroupMenuItem = new IGMenuItem("Reitergruppe schließen");
                    this.CloseRiderGroupMenuItem.Click += new EventHandler(this.CloseRiderGroupMenuItem_Click);
                    this.CloseRiderGroupMenuItem.Image = 0; //image to display close glyph
                }
                e.ContextMenu.MenuItems.Add(e.ContextMenu.MenuItems.Count, this.CloseRiderGroupMenuItem);

                if (this.FreeFloatingMenuItem == null)
                {
                    this.FreeFloatingMenuItem = new IGMenuItem("Heftung frei schwebend");
                    this.FreeFloatingMenuItem.Click += new EventHandler(this.FreeFloatingMenuItem_Click);
                    this.FreeFloatingMenuItem.Image = 0; //image to display close glyph
                }
                e.ContextMenu.MenuItems.Add(e.ContextMenu.MenuItems.Count, this.FreeFloatingMenuItem);
            }

            // Show the Close item and hide the items that create new tab groups,
            // based on the MenuType of each item.
            foreach (MenuItem menuItem in e.ContextMenu.MenuItems)
            {
                MdiTabMenuItems menuType = e.GetMenuType(menuItem);
                switch (menuType)
                {
                    case MdiTabMenuItems.Close:
                        menuItem.Visible = true;
                        break;
                    case MdiTabMenuItems.NewHorizontalGroup:
                    case MdiTabMenuItems.NewVerticalGroup:
                        menuItem.Visible = false;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Closes the form of every tab in the group that holds the active tab. The loop sits
        /// inside BeginUpdate/EndUpdate, so the tab manager redraws once.
        /// </summary>
        private void CloseRiderGroupMenuItem_Click(object sender, System.EventArgs e)
        {
            ultraTabbedMdiManager1.BeginUpdate();

            foreach (MdiTab tabToClose in ultraTabbedMdiManager1.TabGroups[ultraTabbedMdiManager1.ActiveTab.TabGroup.Index].Tabs.All)
            {
                tabToClose.Form.Close();
            }

            ultraTabbedMdiManager1.EndUpdate();
        }

        /// <summary>
        /// Passes true and the click event args straight to ShowDocViewerExtern.
        /// </summary>
        private void FreeFloatingMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowDocViewerExtern(true, e);
        }
    }
}
