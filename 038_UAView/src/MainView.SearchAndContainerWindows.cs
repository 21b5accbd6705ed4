/*
 * Manages the result list and the tool windows that live as tabbed MDI children of the main form.
 * Standard and mask searches both call InitSechReportWindow, which creates the result window once
 * and places its tab by the configured orientation. They then call UpdateSearchReport, which runs
 * the query and turns the returned code into status text or an error box. WorkflowMonitorWnd,
 * JobArchivViewWnd, SEPAJournalWnd, PublishedDocsWnd and WiedervorlagenWnd each have an On method
 * that creates the window on first use and wires its events, and an OFF method that closes it and
 * clears the field, so the next On builds it anew. Choosing a workflow in the monitor opens or
 * reuses a stapling viewer and moves its tab into a keyed group.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;


using Dralalio.DbMgt;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinDock;

using Dralalio.Context;
using Dralalio.Common.ObjectModel;
using Dralalio.Common.Logging;
using Dralalio.Common;
using Dralalio.Viewer.Controls.SearchDialogCtrl;
using Dralalio.Viewer.Controls.SearchReportCtrl;

using common_cs;
using common_cs.GUIControls;
using WorkflowMonitorCtrl;
using System.Drawing.Drawing2D;


namespace UAView
{
    public partial class MainView : System.Windows.Forms.Form
    {
        #region Methods

        /// <summary>
        /// Handler for a standard search from the search dialog. InitSechReportWindow must run
        /// first because it creates searchReportWnd on the first search. The folder, field name and
        /// field value lists must be set before UpdateSearchReport, which queries with them. The
        /// cursor is reset before the result window is brought to the front.
        /// </summary>
        private void searchDialogCtrl_SearchCreated(object obj, SearchCreatedEventArgs args)
        {
            SetWaitCursor();
            
            InitSechReportWindow();

            // Stores the submitted values in a form field; the report below is given the same
            // list.
            m_slCurSearchIndexFieldValues = args.indexFieldValues;

            // Puts the report in standard mode before its inputs are filled; the mask handler
            // calls SetMaskSearchMode at this point instead.
            searchReportWnd.searchReport.SetStandardSearchMode();

            //getting input values - old only for standard-search/hta
            searchReportWnd.searchReport.SelectedFolderNamesIntern = args.searchedFolderNamesIntern;
            searchReportWnd.searchReport.SelectedFieldNames = args.indexFieldNames;
            searchReportWnd.searchReport.SelectedFieldValues = args.indexFieldValues;


            UpdateSearchReport();

            SetDefaultCursor();

            // Done last so the result list becomes the active child once it has been filled.
            SetSearchRepotWndAsActive();
        }


        /// <summary>
        /// Runs the query in the result control and maps its return value to user feedback. If the
        /// window or control is missing, resultCount stays 0 and no message is shown. When the hit
        /// count equals VIEW_MAXTREFFER, the status bar turns orange-red to show that the list was
        /// cut off; otherwise it reads "Bereit" with its default color.
        /// </summary>
        private void UpdateSearchReport()
        {
            int resultCount = 0;
            if (searchReportWnd != null && searchReportWnd.searchReport != null)
            {
                resultCount = searchReportWnd.searchReport.UpdateSearchReport();
                
                // Uses GetSearchResultCount, not resultCount, which can hold a negative error
                // code. With VIEW_MAXTREFFER at 500 and exactly 500 hits the text reads "Max.
                // Treffer 500"; with 499 hits it reads "Bereit".
                if (searchReportWnd.searchReport.GetSearchResultCount() == _UserContext.Data.VIEW_MAXTREFFER)
                {
                    this.m_StatusBar.Text = string.Format("Ergebnisliste wurde eingeschränkt (Max. Treffer {0})", _UserContext.Data.VIEW_MAXTREFFER);
                    this.m_StatusBar.Appearance.BackColor = Color.OrangeRed;
                }
                else
                {
                    this.m_StatusBar.Text = "Bereit";
                    this.m_StatusBar.Appearance.ResetBackColor();
                }
                
                // The ribbon buttons are read after the query. If "Versionen anzeigen" is
                // unchecked the version report is switched off, and if "Systemfelder anzeigen" is
                // unchecked system fields are hidden, overriding what a caller set before. Only
                // the false case is applied; a checked button leaves the current value unchanged.
                if (((StateButtonTool)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Versionen anzeigen"])).Checked == false)
                {
                    this.searchReportWnd.searchReport.EnableVersionReport = false;
                }
                
                if (((StateButtonTool)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Systemfelder anzeigen"])).Checked==false)
                {
                    this.searchReportWnd.searchReport.ShowSystemFields = false;
                }
            }

            string strMessage = "";

            // Negative return codes fall into two ranges. Values above -22 (-1, -2, -3, -11) are
            // folder, field and format errors; -22 and -33 go to the else branch. For example, -3
            // selects the format error text, while -22 fails this test and selects the
            // MappingFieldDiscription text. Any other value, including 0 or a positive count,
            // leaves strMessage empty, so no box appears.
            if (resultCount > -22)
            {
                if (resultCount == -11) // Unbekannter Fehler
                {
                    strMessage = "Unbekannte Fehler in der Funktion \"GetFieldInfo\",\nüberprüfen Sie bitte die " +
                      "Ordnerbezeichnungen!";
                }
                else if (resultCount == -3)	// Formatfehler in den übergebenen Feldwerten
                {
                    strMessage = "Formatfehler in den übergebenen Feldwerten!";
                }
                else if (resultCount == -2)
                {
                    strMessage = "Die übergebenen Felderbezeichnungen sind ungültig!";
                }
                else if (resultCount == -1)
                {
                    strMessage = "Die übergebenen Ordnerbezeichnungen sind ungültig!";
                }
            }
            else
            {
                if (resultCount == -22)	//	Unbekannte Fehler in MappingFieldsDiscription
                {
                    strMessage = "Unbekannte Fehler in der Funktion \"MappingFieldDiscription\",\nüberprüfen Sie bitte die Felderbezeichnungen!";
                }
                else if (resultCount == -33)
                {
                    strMessage = "Unbekannte Fehler in der Funktion \"BuildSearchFilter\",\nüberprüfen Sie bitte die übergebene Feldwerte!";
                }
            }

            // At most one error box is shown per update, captioned with the application's product
            // name.
            if (!string.IsNullOrEmpty(strMessage))
            {
                MessageBox.Show(strMessage, System.Windows.Forms.Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Prepares the ribbon and the result window before a search. The project search and
        /// version tools are enabled, the archive object is created once, user rights are reloaded
        /// on every call, and the export tool follows archiv.CanExport. The window is created only
        /// on the first call; later calls reuse it and skip the tab placement below.
        /// </summary>
        private void InitSechReportWindow()
        {
            ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools["Projektsuche"]).SharedProps.Enabled = true;
            ((StateButtonTool)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Versionen anzeigen"])).SharedProps.Enabled = true;

            if (archiv == null)
            {
                archiv = new Dralalio.Common.Archive(_SystemContext, _UserContext);
            }
            archiv.GetUserRights();

            ((ButtonTool)ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unicapture"]).SharedProps.Enabled = archiv.CanExport;
            // With HVExternExists and CanEdit the stapling edit options are enabled. With
            // HVExternExists but no edit right, neither method runs and the earlier state stays.
            // Without HVExternExists they are disabled.
            if (HVExternExists)
            {
                if (archiv.CanEdit)
                {
                    EnableStaplingEditOptions();
                }
            }
            else
            {
                DisableStaplingEditOptions();
            }

            // First-time creation. The window is shown before its events are wired and its context
            // is set, so its MDI tab already exists when the loop below searches for the caption
            // "Trefferliste".
            if (searchReportWnd == null)
            {

                searchReportWnd = new SearchReportWnd();
                searchReportWnd.Text = "Trefferliste";
                searchReportWnd.MdiParent = this;
                searchReportWnd.Show();

                // These handlers are attached only when searchReportWnd was null, so each window
                // gets them once.
                searchReportWnd.searchReport.DocSelected += new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventHandler(GlobalEventHandler);
                searchReportWnd.searchReport.SearchCompleted += new Dralalio.Viewer.Controls.SearchReportCtrl.SearchCompletedEventHandler(trefListExt1_SearchCompletedSearchReport);
                searchReportWnd.searchReport.DocExportStateChanged += new Dralalio.Viewer.Controls.SearchReportCtrl.DocExportStateChangedEventHandler(searchReport_ExportButtonStateEv);

                ((UVComponent)searchReportWnd.searchReport).SetContext(UniarchModul.Viewer,
                    _SystemContext, _UserContext);
                
                string strOrientation;
                // GetTabOrientation gives a one-letter code. "I", "M" and "O" are handled below;
                // any other code leaves the tab where Show placed it.
                GetTabOrientation(out strOrientation);
                
                MdiTabGroupsCollection tabGroups = this.ultraTabbedMdiManager1.TabGroups;

                // The outer BeginUpdate/EndUpdate pair suspends tab layout for the whole
                // placement. Cases "M" and "O" open a nested pair and close it within the case.
                ultraTabbedMdiManager1.BeginUpdate();

                foreach (MdiTabGroup tg in tabGroups)
                {
                    // Tabs are walked from last to first because the cases move tabs within the
                    // collection being walked. The found flag ends only this inner loop; the outer
                    // loop goes on with the next group.
                    for (int i = tg.Tabs.Count - 1; i >= 0; i--)
                    {
                        MdiTab mdiTab = tg.Tabs[i];
                        bool found = false;

                        if (mdiTab.Form.Text == "Trefferliste")
                        {
                            switch (strOrientation)
                            {
                                // Case "I": the result tab is placed before the selected tab of
                                // the first group and shares that group.
                                case "I":
                                    mdiTab.Reposition(ultraTabbedMdiManager1.TabGroups[0].SelectedTab, MdiTabPosition.Before);
                                    found = true;
                                    break;

                                // Case "M": stapling entries are laid out vertically and the
                                // result window bounds are read from the ini settings.
                                case "M":
                                    ultraTabbedMdiManager1.BeginUpdate();
                                    docViewerHelper.RepositionStaplingEntrys(Orientation.Vertical);

                                      SetTrefLstBoundsFromIni();

                                      ultraTabbedMdiManager1.EndUpdate();
                                      found = true;
                                      break;
                                // Case "O": horizontal layout. If a JournalWnd child exists, the
                                // result tab is moved to index 0 of the journal's group. Otherwise
                                // the first tab of the first group is split into a new group after
                                // that group, stacked horizontally.
                                case "O":
                                    ultraTabbedMdiManager1.BeginUpdate();
                                    docViewerHelper.RepositionStaplingEntrys(Orientation.Horizontal);

                                    Form heftAnsicht = ultraTabbedMdiManager1.MdiParent.MdiChildren.Cast<Form>().Where(c => c is JournalWnd).FirstOrDefault();
                                    MdiTabGroup tabgroup = null;
                                    MdiTab heftansichttab = null;

                                    if (heftAnsicht != null)
                                    {
                                        tabgroup = docViewerHelper.GetTabGroupFromForm(heftAnsicht);
                                        heftansichttab = docViewerHelper.GetMdiTabFromForm(searchReportWnd);
                                    }
                                    // Both lookups must succeed. Without a journal window both
                                    // stay null and the split path is taken.
                                    if (tabgroup != null && heftansichttab != null)
                                    {
                                        heftansichttab.MoveToGroup(tabgroup, 0);
                                    }
                                    else
                                    {
                                        ultraTabbedMdiManager1.TabGroups[0].Tabs[0].MoveToNewGroup(ultraTabbedMdiManager1.TabGroups[0], RelativePosition.AfterGroup, Orientation.Horizontal);
                                    }

                                    SetTrefLstBoundsFromIni();
                                    ultraTabbedMdiManager1.EndUpdate();
                                    found = true;
                                    break;
                            }
                        }
                        if (found) break;
                    }
                }

                ultraTabbedMdiManager1.EndUpdate();

                // Sized to the main form's outer size and redrawn at once.
                searchReportWnd.Size = new Size(this.Width, this.Height);
                searchReportWnd.Update();

            }
        }


        /// <summary>
        /// Mask search path, following the same sequence as searchDialogCtrl_SearchCreated. The
        /// report is switched to mask mode for the given mask name and owner, and no folder list is
        /// set. ShowSystemFields comes from the event args, but UpdateSearchReport still turns it
        /// off when the ribbon's system field button is unchecked.
        /// </summary>
        private void searchDialogCtrl_MaskSearchCreated(object sender, UAMaskSearch.SearchEventArgs e)
        {
            SetWaitCursor();
            
            InitSechReportWindow();

            searchReportWnd.searchReport.SetMaskSearchMode(e.MaskName, e.MaskOwner);
            searchReportWnd.searchReport.ShowSystemFields = e.ShowSysFields;

            // Names and values are copied into new lists from the entries' keys and values, so the
            // report does not keep the event's collection.
            searchReportWnd.searchReport.SelectedFieldNames = new List<String>(e.SearchEntries.Keys.ToArray());
            searchReportWnd.searchReport.SelectedFieldValues = new List<String>(e.SearchEntries.Values.ToArray());


            UpdateSearchReport();

            SetDefaultCursor();

            SetSearchRepotWndAsActive();
        }


        /// <summary>
        /// Makes the result window the active control of the MDI parent. Each child whose caption
        /// contains "Trefferliste" is assigned in turn, so with several matches the last one in
        /// MdiChildren wins; with none, nothing changes.
        /// </summary>
        private void SetSearchRepotWndAsActive()
        {
            foreach (var child in ultraTabbedMdiManager1.MdiParent.MdiChildren)
            {
                if (child.Text.Contains("Trefferliste"))
                {
                    ultraTabbedMdiManager1.MdiParent.ActiveControl = child;
                }
            }
        }


        /// <summary>
        /// Shows the workflow monitor and creates it on first use. On creation, the search dialog's
        /// workflow search tab is added, with !bOnInit passed to AddOrActivateWorkflowSearchTab.
        /// When bOnInit is true, the result tab is activated again at the end, so the result list
        /// stays in front at startup.
        /// </summary>
        private void WorkflowMonitorContainerOn(bool bOnInit)
        {
            if (_workflowMonitorWnd == null)
            {
                _workflowMonitorWnd = new WorkflowMonitorWnd();
                _workflowMonitorWnd.Name = "WorkflowMonitor";
                _workflowMonitorWnd.MdiParent = this;
                // If initialisation, the search tab call or the subscription throws, the ribbon
                // toggle is unchecked and the error details are shown. The method then returns
                // before Show and before UAShowWorkflowMonitor is set.
                try
                {
                    _workflowMonitorWnd.WorkflowMonitor.InitializeControl(UniarchModul.Viewer, _UserContext);
                    searchDialogCtrl.AddOrActivateWorkflowSearchTab(!bOnInit);
                    _workflowMonitorWnd.WorkflowMonitor.RefreshView += new EventHandler<EventArgs>(WorkflowMonitor_RefreshView);
                }
                catch (Exception e)
                {
                    ((StateButtonTool)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["WorkflowMonitorKey"])).Checked = false;
                    MessageBox.Show(string.Format("Es ist ein Problem bei der Anzeige des WorkflowMonitors aufgetreten.\n\nDetails: {0}", e.ToString()), "WorkflowMonitor",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                // WorkflowSelected is wired only after initialisation succeeded; it leads to
                // WorkflowMonitor_WorkflowSelected, which opens the stapling view.
                _workflowMonitorWnd.WorkflowMonitor.WorkflowSelected += new EventHandler<WorkflowSelectedEventArgs>(WorkflowMonitor_WorkflowSelected);

                _workflowMonitorWnd.Show();
            }

            // Written on every call, including calls where the window already existed.
            _UserContext.Data.UAShowWorkflowMonitor = true;

            if (bOnInit)
            {
                MdiTab mdiTab = docViewerHelper.GetMdiTabFromForm(searchReportWnd);
                if (mdiTab != null)
                {
                    mdiTab.Activate();
                }
            }
        }

        /// <summary>
        /// Forwarded so the search dialog reloads its workflow view when the monitor raises
        /// RefreshView.
        /// </summary>
        private void WorkflowMonitor_RefreshView(object sender, EventArgs e)
        {
            searchDialogCtrl.RefreshWorkflowView();
        }

        /// <summary>
        /// Opens the stapling view for a workflow chosen in the monitor. An existing
        /// WorkflowHeftViewWnd child is reused: it gets the new info as its Tag, is regrouped and
        /// is asked to show the document. Otherwise a new viewer is built for
        /// UniarchModul.Aktenausgabe, shown only if ShowDoc succeeds, and recorded under WF_ID. Tab
        /// layout is suspended throughout, and the finally block resumes it even when a call
        /// throws.
        /// </summary>
        private void WorkflowMonitor_WorkflowSelected(object sender, WorkflowSelectedEventArgs e)
        {
            try
            {
                this.ultraTabbedMdiManager1.BeginUpdate();

                WorkflowHeftViewWnd webImageWorkflowViewer = (WorkflowHeftViewWnd)this.ultraTabbedMdiManager1.MdiParent.MdiChildren.Cast<Form>().Where(c => c is WorkflowHeftViewWnd).FirstOrDefault();

                // The map of loaded compounds is emptied on each selection, before the lookup
                // below reads it.
                m_loadedWorkflowCompounds.Clear();

                if (webImageWorkflowViewer != null)
                {
                    webImageWorkflowViewer.Tag = e.Info;
                    RegroupWorkflowWindow(webImageWorkflowViewer as WorkflowHeftViewWnd);
                    if (webImageWorkflowViewer.Viewer.ShowDoc(e.Info))
                    {
                        webImageWorkflowViewer.Activate();
                    }
                    else
                    {
                        // On failure the reused window is hidden and removed from the MDI parent,
                        // and tab layout is resumed before the modal message box opens.
                        webImageWorkflowViewer.Visible = false;
                        webImageWorkflowViewer.MdiParent = null;
                        this.ultraTabbedMdiManager1.EndUpdate();
                        MessageBox.Show(
                            "Die Heftung konnte nicht ermittelt werden.\n\nAktivieren Sie das \"Automatisches Archivieren bei Workflow Abholung\" im ArchivManager.",
                            "Heftung",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }
                else
                {
                    if (!m_loadedWorkflowCompounds.ContainsKey(e.Info.WF_ID))
                    {
                        // The new viewer receives the monitor window and the tab manager. Its
                        // caption "Workflow Heftung" is what RegroupWorkflowWindow searches for.
                        WorkflowHeftViewWnd webImageWorkflowViewer1 = new WorkflowHeftViewWnd(this._workflowMonitorWnd, this.ultraTabbedMdiManager1);

                        webImageWorkflowViewer1.Text = "Workflow Heftung";
                        webImageWorkflowViewer1.MdiParent = this;
                        webImageWorkflowViewer1.Tag = e.Info;
                        webImageWorkflowViewer1.Viewer.InitializeControl(UniarchModul.Aktenausgabe, _UserContext);
                        if (webImageWorkflowViewer1.Viewer.ShowDoc(e.Info))
                        {
                            webImageWorkflowViewer1.Show();
                            // The first file is selected after Show. Regrouping runs after Show,
                            // once the window has its tab.
                            webImageWorkflowViewer1.Viewer.CurrentDocViewer.SetActiveFile(0);
                            RegroupWorkflowWindow(webImageWorkflowViewer1);
                            m_loadedWorkflowCompounds.Add(e.Info.WF_ID, webImageWorkflowViewer1);
                        }
                        else
                        {
                            // On failure the window is detached from the MDI parent and never
                            // shown; the Activated handler below is attached in both outcomes.
                            webImageWorkflowViewer1.MdiParent = null;
                            MessageBox.Show(
                                "Die Heftung konnte nicht ermittelt werden.\n\nDies kann folgende Gründe haben:\n\t-> Archivieren bei Workflowabholung war zu diesem Zeitpunkt nicht aktiv.\n\t-> Die Leserechte des Benutzers auf Ordnerebene sind nicht gesetzt.",
                                "Heftung",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }

                        webImageWorkflowViewer1.Activated += new EventHandler(WorkflowViewWnd1_Activated);
                    }
                    else
                    {
                        // Reached when WF_ID is already recorded: the MDI child whose Tag is a
                        // WorkflowContainerInfo with the same WF_ID is activated.
                        this.ultraTabbedMdiManager1.MdiParent.MdiChildren.Where(c => (((c.Tag is WorkflowContainerInfo) && ((c.Tag as WorkflowContainerInfo).WF_ID == e.Info.WF_ID)))).FirstOrDefault().Activate();
                    }
                }
            }
            finally
            {
                this.ultraTabbedMdiManager1.EndUpdate();
            }
        }

        /// <summary>
        /// Places the stapling tab. In each group, the last tab captioned "Workflow Heftung" is
        /// moved after the selected tab of the last group; maxIndex is read before the loop, so
        /// three groups give index 2. Then, if GetTabOrientation asks for a separate group and a
        /// group exists, the tab moves into the group keyed "heftgroup". That group is created
        /// after the first group, with the configured orientation, if it does not exist yet.
        /// </summary>
        private void RegroupWorkflowWindow(WorkflowHeftViewWnd WorkflowViewWnd1)
        {
            int maxIndex =this.ultraTabbedMdiManager1.TabGroups.Count - 1;


            
            foreach (MdiTabGroup tg in this.ultraTabbedMdiManager1.TabGroups)
            {
                for (int i = tg.Tabs.Count -1; i >= 0; i--)
                {
                    MdiTab mdiTab = tg.Tabs[i];
                    if (mdiTab.Form.Text == "Workflow Heftung")
                    {
                        mdiTab.Reposition(this.ultraTabbedMdiManager1.TabGroups[maxIndex].SelectedTab, MdiTabPosition.After);
                        break;
                    }
                }
            }

            Orientation orientation;
            bool bMoveToGroup;

            GetTabOrientation(out orientation, out bMoveToGroup);

            if (this.ultraTabbedMdiManager1.TabGroups.Count > 0 & bMoveToGroup)
                {
                    MdiTab _tab = docViewerHelper.GetMdiTabFromForm(WorkflowViewWnd1);


                    MdiTabGroup _group = docViewerHelper.GetGroupFromKey("heftgroup");

                    if (_group != null)
                    {
                        _tab.MoveToGroup(_group);
                    }
                    else
                    {
                        // The resize handler is detached while the group is created and attached
                        // again afterwards, so the split does not run
                        // ultraTabbedMdiManager1_TabGroupResized. The key lets later calls reuse
                        // the group instead of splitting again.
                        ultraTabbedMdiManager1.TabGroupResized -= new MdiTabGroupResizedEventHandler(ultraTabbedMdiManager1_TabGroupResized);
                        _group = _tab.MoveToNewGroup(ultraTabbedMdiManager1.TabGroups[0], RelativePosition.AfterGroup, orientation);
                        _group.Key = "heftgroup";
                        ultraTabbedMdiManager1.TabGroupResized += new MdiTabGroupResizedEventHandler(ultraTabbedMdiManager1_TabGroupResized);

                    }
                }
        }

        private void WorkflowViewWnd1_Activated(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Shows the job list and creates it on first use. DocSelected is wired before SetContext.
        /// If SetContext throws, the ribbon toggle is unchecked, a detail box shows the exception
        /// message, and the method returns without showing the window or setting
        /// UAShowJobArchivCtrl. With bOnInit, the result tab is activated again so it stays in
        /// front at startup.
        /// </summary>
        private void JobArchivContainerOn(bool bOnInit)
        {
            if (_jobArchivViewWnd == null)
            {
                _jobArchivViewWnd = new JobArchivViewWnd();
                _jobArchivViewWnd.Name = "Jobliste";
                _jobArchivViewWnd.MdiParent = this;
                _jobArchivViewWnd.JobArchivCtrl1.DocSelected +=
                    new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventHandler(JobArchivCtrl1_DocSelected);

                try
                {
                    ((UVComponent)_jobArchivViewWnd.JobArchivCtrl1).SetContext(UniarchModul.Viewer,
                        _SystemContext, _UserContext);

                }
                catch (Exception ex)
                {
                    ((StateButtonTool)(this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"]).Groups["Fenster"].Tools["JobArchivCtrlKey"]).Checked = false;
                    DetailMessageBox.Show("Es ist ein Fehler bei der Anzeige der Jobliste aufgetreten.", "Jobliste", MessageBoxButtons.OK, MessageBoxIcon.Warning
                        , true, ex.Message.ToString(), false, true);
                    return;
                }

                _jobArchivViewWnd.Show();
            }

            _UserContext.Data.UAShowJobArchivCtrl = true;

            if (bOnInit)
            {
                MdiTab mdiTab = docViewerHelper.GetMdiTabFromForm(searchReportWnd);
                if (mdiTab != null)
                {
                    mdiTab.Activate();
                }
            }
        }


        /// <summary>
        /// Passes the selection to GlobalEventHandler as new event args with the same document id
        /// and multi-select flag, the same handler the result list's DocSelected uses.
        /// </summary>
        private void JobArchivCtrl1_DocSelected(object sender, Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs args)
        {
            GlobalEventHandler(sender, new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs(args.docUID, args.multiSelect));
        }


        /// <summary>
        /// Closes and releases the job list and removes its handler, so the closed control no
        /// longer calls into the form. The stored flag is cleared only when a window existed.
        /// </summary>
        private void JobArchivContainerOFF()
        {
            if (_jobArchivViewWnd != null)
            {
                _jobArchivViewWnd.Close();

                _jobArchivViewWnd.MdiParent = null;

                _jobArchivViewWnd.JobArchivCtrl1.DocSelected -= JobArchivCtrl1_DocSelected;
                _jobArchivViewWnd = null;

                _UserContext.Data.UAShowJobArchivCtrl = false;
            }
        }


        /// <summary>
        /// Counterpart of WorkflowMonitorContainerOn. It unsubscribes RefreshView, closes and
        /// releases the window, clears UAShowWorkflowMonitor and removes the workflow search tab
        /// from the search dialog. Nothing happens when the monitor is not open.
        /// </summary>
        private void WorkflowMonitorContainerOFF()
        {
            if (_workflowMonitorWnd != null)
            {
                _workflowMonitorWnd.WorkflowMonitor.RefreshView -= new EventHandler<EventArgs>(WorkflowMonitor_RefreshView);

                _workflowMonitorWnd.Close();

                _workflowMonitorWnd.MdiParent = null;
                _workflowMonitorWnd = null;

                _UserContext.Data.UAShowWorkflowMonitor = false;

                searchDialogCtrl.RemoveWorkflowSearchTab();
            }
        }



        /// <summary>
        /// Shows the SEPAJournalWnd, creating it on first use, and routes its DocSelected event to
        /// _sepaJouralCtrl1_DocSelected. The loop below runs on every call, so every open
        /// HeftViewWnd gets the window reference even when the journal already existed. No user
        /// context flag is written here.
        /// </summary>
        private void SEPAJournalContainerOn(bool bOnInit)
        {
            if (_sepaJournalWnd == null)
            {
                _sepaJournalWnd = new SEPAJournalWnd();
                _sepaJournalWnd.Name = "Zahlungsjournal";
                _sepaJournalWnd.MdiParent = this;
                ((UVComponent)_sepaJournalWnd._uvSEPAJournalCtrl1).SetContext(UniarchModul.Viewer,
                    _SystemContext, _UserContext);

                _sepaJournalWnd._uvSEPAJournalCtrl1.DocSelected += _sepaJouralCtrl1_DocSelected;

                _sepaJournalWnd.Show();
            }

            //Wenn die SepaJournalAnsicht angezeigt wird, dann alle HeftViewWnd auffordern die DocView im Tab anzuzeigen
            foreach (HeftViewWnd item in this.ultraTabbedMdiManager1.MdiParent.MdiChildren.Cast<Form>().Where(c => c is HeftViewWnd))
            {
                item.SetSepaJournalWnd(_sepaJournalWnd);

            }


            if (bOnInit)
            {
                MdiTab mdiTab = docViewerHelper.GetMdiTabFromForm(searchReportWnd);
                if (mdiTab != null)
                {
                    mdiTab.Activate();
                }
            }
        }


        /// <summary>
        /// Closes and releases the journal window, so a later SEPAJournalContainerOn builds a new
        /// one. No flag is written.
        /// </summary>
        private void SEPAJournalContainerOFF()
        {
            if (_sepaJournalWnd != null)
            {
                _sepaJournalWnd.Close();

                _sepaJournalWnd.MdiParent = null;
                _sepaJournalWnd = null;
            }
        }


        /// <summary>
        /// Same forwarding as JobArchivCtrl1_DocSelected, for selections in the published documents
        /// list.
        /// </summary>
        private void SearchReportPublishedDocsCtrl_DocSelected(object sender, Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs args)
        {
            GlobalEventHandler(sender, new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs(args.docUID, args.multiSelect));
        }


        /// <summary>
        /// Shows the PublishedDocsWnd and creates it once. SetContext is called on
        /// PublishedDocsCtrl directly, and DocSelected is taken from its SearchReport after a cast
        /// to the SearchReport control. As with the journal, every open HeftViewWnd receives the
        /// window on each call, and no user context flag is stored.
        /// </summary>
        private void PublishedDocsContainerOn(bool bOnInit)
        {
            if (_publishedDocsWnd == null)
            {
                _publishedDocsWnd = new PublishedDocsWnd();
                _publishedDocsWnd.Name = "Dokumentenveröffentlichung";
                _publishedDocsWnd.MdiParent = this;
                _publishedDocsWnd.PublishedDocsCtrl.SetContext(UniarchModul.Viewer,
                    _SystemContext, _UserContext);
                
                ((Dralalio.Viewer.Controls.SearchReportCtrl.SearchReport)_publishedDocsWnd.PublishedDocsCtrl.SearchReport).DocSelected += SearchReportPublishedDocsCtrl_DocSelected;

                _publishedDocsWnd.Show();
            }

            //Wenn die PublishedDocs ansivht angezeigt wird, dann alle HeftViewWnd auffordern die DocView im Tab anzuzeigen
            foreach (HeftViewWnd item in this.ultraTabbedMdiManager1.MdiParent.MdiChildren.Cast<Form>().Where(c => c is HeftViewWnd))
            {
                item.SetPublishedDocsWnd(_publishedDocsWnd);

            }


            if (bOnInit)
            {
                MdiTab mdiTab = docViewerHelper.GetMdiTabFromForm(searchReportWnd);
                if (mdiTab != null)
                {
                    mdiTab.Activate();
                }
            }
        }


        /// <summary>
        /// Closes and releases the published documents window if it is open; nothing else is reset.
        /// </summary>
        private void PublishedDocsContainerOFF()
        {
            if (_publishedDocsWnd != null)
            {
                _publishedDocsWnd.Close();

                _publishedDocsWnd.MdiParent = null;
                _publishedDocsWnd = null;
            }
        }


        /// <summary>
        /// Shows the WiedervorlagenWnd, creating it once. Its selections go through
        /// wiedervorlagenCtrl1_DocSelected, and every open HeftViewWnd receives the window.
        /// UAShowWiedervorlagen is set at the end, after the optional activation of the result tab.
        /// </summary>
        private void WiedervorlagenContainerOn(bool bOnInit)
        {
            if (_WiedervorlagenWnd == null)
            {
                _WiedervorlagenWnd = new WiedervorlagenWnd();
                _WiedervorlagenWnd.Name = "Dokumentenveröffentlichung";
                _WiedervorlagenWnd.MdiParent = this;
                ((UVComponent)_WiedervorlagenWnd.wiedervorlagenCtrl1).SetContext(UniarchModul.Viewer,_SystemContext, _UserContext);

                _WiedervorlagenWnd.wiedervorlagenCtrl1.DocSelected += wiedervorlagenCtrl1_DocSelected;

                _WiedervorlagenWnd.Show();
            }

            foreach (HeftViewWnd item in this.ultraTabbedMdiManager1.MdiParent.MdiChildren.Cast<Form>().Where(c => c is HeftViewWnd))
            {
                item.SetWiedervorlagenWnd(_WiedervorlagenWnd);

            }

            if (bOnInit)
            {
                MdiTab mdiTab = docViewerHelper.GetMdiTabFromForm(searchReportWnd);
                if (mdiTab != null)
                {
                    mdiTab.Activate();
                }
            }

            _UserContext.Data.UAShowWiedervorlagen = true;
        }

        /// <summary>
        /// Forwards selections from the WiedervorlagenWnd list to GlobalEventHandler, like the
        /// other containers.
        /// </summary>
        private void wiedervorlagenCtrl1_DocSelected(object sender, Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs args)
        {
            GlobalEventHandler(sender, new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs(args.docUID, args.multiSelect));
        }


        /// <summary>
        /// Unlike the job list and workflow monitor OFF methods, this one clears
        /// UAShowWiedervorlagen even when no window is open.
        /// </summary>
        private void WiedervorlagenContainerOFF()
        {
            if (_WiedervorlagenWnd != null)
            {
                _WiedervorlagenWnd.Close();

                _WiedervorlagenWnd.MdiParent = null;
                _WiedervorlagenWnd = null;
            }

            _UserContext.Data.UAShowWiedervorlagen = false;
        }
        #endregion

    }
}
