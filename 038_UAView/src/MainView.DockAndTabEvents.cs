/*
 * Handles tab, dock and toolbar events for the tabbed main window, and can re-open the active
 * HeftViewWnd tab as a separately built viewer window. m_loadedDocCompounds links each open
 * document ID to its viewer window: ShowDocViewerExtern re-registers the ID for the new window,
 * and TabClosing removes it when a viewer tab closes. Every dock-pane change saves the dock layout
 * at once through _configMan, and LoadDockManagerFromXML restores it. Resizing the tab groups
 * writes the result list's size into the user context. The search handlers enable the
 * system-fields button by search mode and build a saved query from the current result-list
 * selection.
 */
using DocumentViewer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using common_cs;
using UAManagement.Interfaces;
using Dralalio;
using Dralalio.Context;
using Dralalio.Daten;
using Dralalio.Logging;
using Dralalio.Objects;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using Dralalio.Viewer.Controls.SearchDialogCtrl;
using VAL = Infragistics.Win.ValueList;

namespace UAView
{
    public partial class MainView : Form
    {
        #region ToolCllickEvents zeigen des Bildersliders im aktuell geöffneten Heftungsviewer
        /// <summary>
        /// With bExtern true, the active tab's form is closed and disposed; otherwise e must be a
        /// MdiTabDroppedEventArgs, and its dropped tab's form is closed. Any exception thrown along
        /// the way is caught, and the method then simply returns.
        /// </summary>
        private void ShowDocViewerExtern(bool bExtern, EventArgs e)
        {


            try
            {
                // The old viewer control is captured before its form closes, because StrHeftID and
                // ActiveTool are read from it later. If the active tab is not a HeftViewWnd, the
                // cast yields null, the member access throws, and nothing further happens.
                Dralalio.Viewer.Controls.DocViewerCtrl.DocViewer viewer = (ultraTabbedMdiManager1.ActiveTab.Form as HeftViewWnd).ucHeftungsViewer1;

                Form old = ultraTabbedMdiManager1.ActiveTab.Form;

                if (bExtern)
                {
                    old.Close();
                    old.Dispose();
                }
                else
                {
                    (e as Infragistics.Win.UltraWinTabbedMdi.MdiTabDroppedEventArgs).Tab.Form.Close();
                }

                // Forces a full collection and waits for finalizers, so the closed form's
                // finalizable resources are processed before the replacement window is built.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // The new window takes the document ID as both its title and its m_strDocUID,
                // which MainView_Activated later uses to sync list selections.
                HeftViewWnd newViewer = new HeftViewWnd(true);
                newViewer.Text = viewer.StrHeftID;
                newViewer.m_strDocUID = viewer.StrHeftID;


                // Hands the new viewer the same contexts, tab manager, document dictionary and
                // list windows that the main form holds, so it works on shared state rather than
                // copies of its own.
                newViewer.InitializeExternView(_SystemContext, _UserContext, this, ultraTabbedMdiManager1, m_loadedDocCompounds, searchReportWnd, _JournalWnd, _sepaJournalWnd, _publishedDocsWnd, _WiedervorlagenWnd);

                // Fixed starting bounds of 800 by 530 pixels at the origin.
                newViewer.SetBounds(0, 0, 800, 530);

                newViewer.ucHeftungsViewer1.SetContext(UniarchModul.UAVIEW, _SystemContext, _UserContext);

                // alte Eventhandler entfernen, falls angeclickt wurde, als das Fenster vergrößert war.
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolClickImageSlide -= new EventHandler<EventArgs>(ToolClickImageSlide);
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolClickNone -= new EventHandler<EventArgs>(ToolClickNone);
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolClickZoomMouse -= new EventHandler<EventArgs>(ToolClickZoomMouse);
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolClickZoomRahmen -= new EventHandler<EventArgs>(ToolClickZoomRahmen);
                //hier wichtig rein, da das externe Fenster dann den ToolCLickImageSlide auslösen kann
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolClickImageSlide += new EventHandler<EventArgs>(ToolClickImageSlide);
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolClickNone += new EventHandler<EventArgs>(ToolClickNone);
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolClickZoomMouse += new EventHandler<EventArgs>(ToolClickZoomMouse);
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolClickZoomRahmen += new EventHandler<EventArgs>(ToolClickZoomRahmen);
                //Bildersliders
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ShowPictureToolStrip = true;
                // Speichern der Änderungen im Heftungsviewer sollen dann auch über diesen vorgenommen werden 
                (newViewer.ucHeftungsViewer1.DocView as ImageViewerControl.ImageViewer).ToolSaveVisibility = false;



                //Eintrag im Dictionary muss noch hinzugefügt werden, damit die Heftung nicht noch einmal geöffnet wird
                if (m_loadedDocCompounds.ContainsKey(viewer.StrHeftID))
                {
                    // Replacing the entry keeps the document ID pointing at the live external
                    // window.
                    m_loadedDocCompounds.Remove(viewer.StrHeftID);
                }
                // The old tab's TabClosing may already have removed the entry when its form was
                // closed; the document ID is registered for the live external window either way.
                m_loadedDocCompounds.Add(viewer.StrHeftID, newViewer);

                // The active tool is read from the captured old viewer, so the new window can
                // start in the same mode.
                Dralalio.Common.Tool saveTool = viewer.ActiveTool;

                // Only the none, zoom-box and zoom-by-click tools carry over. Any other tool
                // leaves the new viewer's default tool in place.
                switch (saveTool)
                {
                    case Dralalio.Common.Tool.NONE:
                        newViewer.ucHeftungsViewer1.ActiveTool = Dralalio.Common.Tool.NONE;
                        break;
                    case Dralalio.Common.Tool.ZOOMTO:
                        newViewer.ucHeftungsViewer1.ActiveTool = Dralalio.Common.Tool.ZOOMTO;

                        break;
                    case Dralalio.Common.Tool.ZOOM:
                        newViewer.ucHeftungsViewer1.ActiveTool = Dralalio.Common.Tool.ZOOM;

                        break;
                }

                // The window is shown first, and the document is then loaded into it by its ID.
                newViewer.Show();
                newViewer.ucHeftungsViewer1.ShowDoc(viewer.StrHeftID);

                // Activates the first MDI child whose title contains "Heftung"; the loop stops at
                // the first match and changes nothing if there is none.
                foreach (Form form in ultraTabbedMdiManager1.MdiParent.MdiChildren)
                {
                    if (form.Text.Contains("Heftung"))
                    {
                        ultraTabbedMdiManager1.MdiParent.ActiveControl = form;
                        break;
                    }
                }
                // Hides the annotation pane, then forces an immediate repaint; Invalidate alone
                // would only queue one.
                newViewer.ucHeftungsViewer1.AnnotationWindowVisible = false;
                newViewer.ucHeftungsViewer1.Invalidate();
                newViewer.ucHeftungsViewer1.Refresh();
            }
            catch (Exception) { }
        }


        #endregion

        /// <summary>
        /// Chooses per drop action whether a drop is accepted and whether TabDropped is subscribed.
        /// A vertical split is allowed, a NotAllowed target detaches the handler, move and default
        /// targets show a hand cursor and attach it, and a horizontal split changes nothing.
        /// </summary>
        private void ultraTabbedMdiManager1_TabDragOver_1(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabDragOverEventArgs e)
        {
            switch (e.DropAction)
            {
                case Infragistics.Win.UltraWinTabbedMdi.MdiTabDropAction.CreateNewVertTabGroup:
                    e.AllowDrop = true;
                    break;
                case Infragistics.Win.UltraWinTabbedMdi.MdiTabDropAction.NotAllowed:
                    ultraTabbedMdiManager1.TabDropped -= new Infragistics.Win.UltraWinTabbedMdi.MdiTabDroppedEventHandler(this.ultraTabbedMdiManager1_TabDropped_1);
                    break;
                case Infragistics.Win.UltraWinTabbedMdi.MdiTabDropAction.DefaultAction:
                case Infragistics.Win.UltraWinTabbedMdi.MdiTabDropAction.MoveToTabGroup:

                    e.DragCursor = Cursors.Hand;
                    ultraTabbedMdiManager1.TabDropped += new Infragistics.Win.UltraWinTabbedMdi.MdiTabDroppedEventHandler(this.ultraTabbedMdiManager1_TabDropped_1);
                    break;
                case Infragistics.Win.UltraWinTabbedMdi.MdiTabDropAction.CreateNewHorzTabGroup:

                    break;
                default:
                    ultraTabbedMdiManager1.TabDropped += new Infragistics.Win.UltraWinTabbedMdi.MdiTabDroppedEventHandler(this.ultraTabbedMdiManager1_TabDropped_1);
                    break;
            }
        }
        #region TabbedMdiEvents

        private void ultraTabbedMdiManager1_TabDropped_1(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabDroppedEventArgs e)
        {
        }


        /// <summary>
        /// When the active tab's title is exactly "Heftung", the result list, journal and
        /// Wiedervorlagen windows select that viewer's document UID. Any of them that is null or
        /// disposed is skipped.
        /// </summary>
        private void MainView_Activated(object sender, EventArgs e)
        {
            if (ultraTabbedMdiManager1.ActiveTab != null)
            {
                if (ultraTabbedMdiManager1.ActiveTab.Form.Text == "Heftung")
                {
                    if (searchReportWnd != null && !searchReportWnd.IsDisposed)
                    {
                        searchReportWnd.searchReport.ActivateSelectedUID((ultraTabbedMdiManager1.ActiveTab.Form as HeftViewWnd).m_strDocUID);
                    }

                    if (_JournalWnd != null && !_JournalWnd.IsDisposed)
                    {
                        _JournalWnd._uaJouralCtrl1.ActivateSelectedUID((ultraTabbedMdiManager1.ActiveTab.Form as HeftViewWnd).m_strDocUID);
                    }
                    if (_WiedervorlagenWnd != null && !_WiedervorlagenWnd.IsDisposed)
                    {
                        _WiedervorlagenWnd.wiedervorlagenCtrl1.ActivateSelectedUID((ultraTabbedMdiManager1.ActiveTab.Form as HeftViewWnd).m_strDocUID);
                    }
                }
            }
        }
        private void ultraTabbedMdiManager1_TabDisplayed(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabEventArgs e)
        {
            // If the tab holds one of the fixed list windows, then hide the close 
            // button and disallow closing.

            if (e.Tab.Form is JournalWnd ||
                e.Tab.Form is SearchReportWnd ||
                e.Tab.Form is SEPAJournalWnd ||
                e.Tab.Form is PublishedDocsWnd ||
                e.Tab.Form is WiedervorlagenWnd ||
                e.Tab.Form is WorkflowMonitorWnd ||
                e.Tab.Form is JobArchivViewWnd)

            {
                e.Tab.Settings.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
                e.Tab.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
                // Dragging is limited to the tab's own group, so these list windows can't be moved
                // into a new or different tab group.
                e.Tab.Settings.AllowDrag = Infragistics.Win.UltraWinTabbedMdi.MdiTabDragStyle.WithinTabGroup;
            }
        }

      
      


        /// <summary>
        /// Keeps shared state in step with the tab being closed. Viewer tabs lose their dictionary
        /// entry and save their layout, and the result list tab releases the export menu and its
        /// window reference.
        /// </summary>
        private void ultraTabbedMdiManager1_TabClosing(object sender, Infragistics.Win.UltraWinTabbedMdi.CancelableMdiTabEventArgs e)
        {
            if (e.Tab.Form is JournalWnd)
            {
                if (e.Tab.SettingsResolved.TabCloseAction == Infragistics.Win.UltraWinTabbedMdi.MdiTabCloseAction.CloseForm)
                {
                }
            }
            if (e.Tab.Form is SEPAJournalWnd)
            {
                if (e.Tab.SettingsResolved.TabCloseAction == Infragistics.Win.UltraWinTabbedMdi.MdiTabCloseAction.CloseForm)
                {
                }
            }
            if (e.Tab.Form is PublishedDocsWnd)
            {
                if (e.Tab.SettingsResolved.TabCloseAction == Infragistics.Win.UltraWinTabbedMdi.MdiTabCloseAction.CloseForm)
                {
                }
            }

            // Removing the document ID lets the same document be opened again later; removing an
            // ID that is not present returns false and does not throw.
            if (e.Tab.Form is HeftViewWnd)
            {
                //Wird der Tab geschlossen wird auch der Eintrag aus dem Dictionary gelöscht
                m_loadedDocCompounds.Remove((e.Tab.Form as HeftViewWnd).ucHeftungsViewer1.StrHeftID);

                (e.Tab.Form as HeftViewWnd).ucHeftungsViewer1.SaveDockManagerAsXML(_UserContext.Data.StrKuerzel + (e.Tab.Form as HeftViewWnd).ucHeftungsViewer1.DockManagerConfig);

            }

            if (e.Tab.Form is WorkflowHeftViewWnd)
            {
                // Workflow viewers are tracked in their own dictionary, keyed by workflow ID, not
                // by document ID.
                m_loadedWorkflowCompounds.Remove((e.Tab.Form as WorkflowHeftViewWnd).Viewer.Info.WF_ID);
            }

            if (e.Tab.Form.Text.Contains("Trefferliste"))
            {
                // searchReportWnd is set to null so that other handlers, which check it for null,
                // stop using the closed result list.
                DisableExportMenuFunctions();
                this.searchReportWnd = null;
            }
        }


        /// <summary>
        /// The stored layout bytes come from _configMan, not from a file. Layout is suspended
        /// during the load and resumed in finally, even when loading throws.
        /// </summary>
        public void LoadDockManagerFromXML(string strStylistFile)
        {
         
            try
            {
                ultraDockManager1.SuspendLayout();

                var data = this._configMan.Load();
                // An empty byte array means nothing is stored yet, so the current layout is left
                // as it is. Any load error is swallowed by the catch below.
                if (data.Length > 0)
                {
                    using (var ms = new MemoryStream(data))
                        ultraDockManager1.LoadFromXML(ms);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                ultraDockManager1.ResumeLayout();

            }

            // Both styles are set after the load, so they apply whatever the stored layout
            // contains.
            ultraDockManager1.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.ExplorerBar;

            ultraDockManager1.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.SolidWithOutline;
        }

        public void SaveDockManagerAsXML(string strStyleListFile)
        {
            try
            {
                // The layout is serialized into memory and the stream is passed to
                // _configMan.Save. Any failure is swallowed, so a layout that can't be saved
                // leaves the previous one stored.
                using (var ms = new MemoryStream())
                {
                    ultraDockManager1.SaveAsXML(ms);
                    this._configMan.Save(ms);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Event, welches aufgerufen wird, wenn das Andockfenster geschlossen wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraDockManager1_AfterDockChange(object sender, Infragistics.Win.UltraWinDock.PaneEventArgs e)
        {
            // Each dock change saves at once, under the user's short code plus
            // DockManagerConfigUA.
            SaveDockManagerAsXML(_UserContext.Data.StrKuerzel + DockManagerConfigUA);
        }

        /// <summary>
        /// Event, welches aufgerufen wird, wenn das Andockfenster ein/ausgeblendet wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraDockManager1_AfterToggleDockState(object sender, Infragistics.Win.UltraWinDock.PaneEventArgs e)
        {
            SaveDockManagerAsXML(_UserContext.Data.StrKuerzel + DockManagerConfigUA);
        }

        /// <summary>
        /// Event, welches aufgerufen wird, wenn der Knopf im Andockfenster gedrückt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraDockManager1_AfterPaneButtonClick(object sender, Infragistics.Win.UltraWinDock.PaneButtonEventArgs e)
        {
            SaveDockManagerAsXML(_UserContext.Data.StrKuerzel + DockManagerConfigUA);
        }

        /// <summary>
        /// Event, welches aufgerufen wird, wenn das Andock- und Suchfenster in der Größe verändert wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchDialogCtrl_SizeChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Event, welches aufgerufen wird, wenn die Fenstergröße der TabGruppen verändert wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraTabbedMdiManager1_TabGroupResized(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabGroupResizedEventArgs e)
        {

            // GetTabOrientation yields "M" or "O", and these select whether the result list's
            // group extent is stored as its width or its height. Nothing is stored unless exactly
            // two tab groups exist and the tab manager is not inside an update batch. For example,
            // with "M", two groups and an extent of 420, UA_TRF_VIEW_TREFLSTWIDTH becomes 420.
            string orientation = string.Empty;
            GetTabOrientation(out orientation);
            // Looks up the tab that holds the result list. When no tab is found for it, nothing is
            // stored.
            Infragistics.Win.UltraWinTabbedMdi.MdiTab tab =
               ultraTabbedMdiManager1.TabFromForm(searchReportWnd);

            if (tab != null)
            {
                if (orientation != null)
                {
                    if (orientation == "M")
                    {
                        if (ultraTabbedMdiManager1.TabGroups.Count == 2)
                        {
                            if (!ultraTabbedMdiManager1.IsUpdating)
                            {
                                _UserContext.Data.UA_TRF_VIEW_TREFLSTWIDTH = tab.TabGroup.Extent;
                                Console.WriteLine("TREFLSTWIDTH : " + tab.TabGroup.Extent.ToString());
                            }
                        }
                        
                    }

                    else if (orientation == "O")
                    {
                        if (ultraTabbedMdiManager1.TabGroups.Count == 2)
                        {
                            if (!ultraTabbedMdiManager1.IsUpdating)
                            {
                                _UserContext.Data.UA_TRF_VIEW_TREFLSTHEIGHT = tab.TabGroup.Extent;
                                Console.WriteLine(
                                    "TREFLSTHEIGHT : " + tab.TabGroup.Extent.ToString());
                            }
                        }
                       
                    }
                }
            }
        }

        #endregion

        #region Toolbarmanager Events


        /// <summary>
        /// Event, welches aufgerufen wird, wenn nicht wichtige ToolbarEintrage wie Zurücksetzen oder "Zu Symbolleiste hinzufügen" ausgelöst wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
        {
            // For a tool whose instance visibility is explicitly False, the quick-access
            // add/remove entry is removed from the dropdown. Tools that are visible, or whose
            // visibility is Default, keep it.
            if (e.Tool.InstanceProps.Visible == Infragistics.Win.DefaultableBoolean.False)
            {
                Console.WriteLine("Werte werden gesetzt");
                e.ShowQuickAccessToolbarAddRemoveMenuItem = false;
            }
        }



        #endregion

        private void ultraTabbedMdiManager1_TabGroupResizing(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabGroupResizingEventArgs e)
        {
        }

        private void MainView_ResizeEnd(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks the selected tab of every tab group, and a later match overwrites an earlier one,
        /// so the result is the selected HeftViewWnd in the last group that has one, or null. The
        /// match is on the exact type name, so a subclass with another name is not found.
        /// </summary>
        private HeftViewWnd GetCurrentHeftung()
        {
            HeftViewWnd wnd = null;

            foreach (Infragistics.Win.UltraWinTabbedMdi.MdiTabGroup group in this.ultraTabbedMdiManager1.TabGroups)
            {
                if (group.SelectedTab.Form.GetType().Name.Equals("HeftViewWnd"))
                {
                    wnd = (HeftViewWnd)group.SelectedTab.Form;
                }
            }
            return wnd;
        }
        private void searchDialogCtrl_SearchModeChanged(object sender, UaSearchClassicAndMaskCtrl.SearchModeEventArgs e)
        {
            // The system-fields toggle is located by its ribbon tab, group and tool keys.
            Infragistics.Win.UltraWinToolbars.StateButtonTool button = ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Systemfelder anzeigen"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            switch (e.Mode)
            {
                // Results that contain only activities allow system fields; if the toggle is
                // already checked, they are shown in the open result list at once.
                case UaSearchClassicAndMaskCtrl.SearchMode.OnlyActivityResults:
                    {
                        button.SharedProps.Enabled = true;
                        if (button.Checked)
                        {
                            if (this.searchReportWnd != null) { this.searchReportWnd.searchReport.ShowSystemFields = true; }
                        }
                        break;
                    }
                case UaSearchClassicAndMaskCtrl.SearchMode.TerminationResults:
                    {
                        // Termination results disable the toggle. ShowSystemFields is not reset
                        // here, and any other mode leaves the button as it is.
                        button.SharedProps.Enabled = false;
                        break;
                    }
            }

        }

        /// <summary>
        /// msg starts as the success text and is replaced only on the failure paths below.
        /// </summary>
        private void searchDialogCtrl_SaveSearch(object sender, EventArgs e)
        {
            string msg = "Abfrage wurde erfolgreich gespeichert.";

            if (e is Mac)
            {
                Mac mac = e as Mac;
                if (searchReportWnd != null && searchReportWnd.searchReport != null)
                {
                    // Field names and values are paired by position. For example, names ["A","B"]
                    // and values ["1","2"] add A→1 and B→2, so the value list needs at least as
                    // many entries as the name list.
                    mac.SearchedFolders = searchReportWnd.searchReport.SelectedFolderNamesIntern;
                    int i = 0;
                    foreach (string key in searchReportWnd.searchReport.SelectedFieldNames)
                    {
                        mac.DictionaryFieldValue.Add(key, searchReportWnd.searchReport.SelectedFieldValues[i]);
                        i++;
                    }
                    // After a successful save, the query list in the search dialog is reloaded so
                    // the new query appears.
                    if (mac.save())
                    {
                        searchDialogCtrl.LoadQuerys();
                    }
                    else
                    {
                        msg = "Abfrage konnte nicht gespeichert werden";
                    }
                }
                else
                {
                    msg = "Abfrage konnte nicht gespeichert werden";
                }
            }

            MessageBox.Show(this, msg, "Abfrage speichern", MessageBoxButtons.OK);

        }

        /// <summary>
        /// Disposes the designer components only when called with disposing true, and always passes
        /// the call on to the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
