/*
 * Hosts document compound viewers ("Heftung" windows) as tabbed MDI children and routes
 * document-selection events to them. GlobalEventHandler takes a document UID and does one of three
 * things: reactivates the tab or window already mapped to it in m_loadedDocCompounds, reuses the
 * single remaining HeftViewWnd, or builds a new one. It then repositions and, if asked, regroups
 * the tab, and reactivates the list window that raised the event. The tool-click handlers keep the
 * ribbon's "Datei/Tools" state buttons mutually exclusive. The Set...Active methods find an MDI
 * child by a substring of its caption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinToolbars;
using ImageViewerControl;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using Dralalio.Viewer.Controls.SearchReportCtrl;
using SearchReportCtrl;
using WorkflowMonitorCtrl;
using common_cs;
using common_cs.Toolbar;
using UAManagement.Interfaces;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg.SEPA;

namespace UAView
{
	/// <summary>
	/// DokumentenViewer<br/>
	/// </summary>
	public partial class MainView : Form
	{
		private Archive archiv;

		/// <summary>
		/// Used to find the MdiTab hosting a form and a tab group by its key during regrouping.
		/// </summary>
		private DocViewerHelper docViewerHelper;

		private bool m_ZoomMode;

		private ToolbarHelper tbHelper;

		/// <summary>
		/// Search values passed with m_EnableHighlight to ShowDoc when a new compound window opens,
		/// so hits can be highlighted.
		/// </summary>
		private List<string> m_slCurSearchIndexFieldValues;

		private bool m_EnableHighlight;

		/// <summary>
		/// Last compound window shown by GlobalEventHandler; the regrouping step moves this
		/// window's tab.
		/// </summary>
		private HeftViewWnd CurrentHeftWnd;

		private List<string> SelectedArosPrv;

		/// <summary>
		/// Handed with the journal, published-docs and follow-up windows to each new HeftViewWnd
		/// through InitializeExternView.
		/// </summary>
		private SearchReportWnd searchReportWnd;

		private CSystemContext _SystemContext;

		private CUserContext _UserContext;

		private JournalWnd _JournalWnd;
        private SEPAJournalWnd _sepaJournalWnd;
        private PublishedDocsWnd _publishedDocsWnd;

		private WiedervorlagenWnd _WiedervorlagenWnd;

		private WorkflowMonitorWnd _workflowMonitorWnd;

		private JobArchivViewWnd _jobArchivViewWnd;

		private IGMenuItem FreeFloatingMenuItem;

		private IGMenuItem CloseRiderGroupMenuItem;

		private IUserConfigProvider _configMan;

		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager ultraTabbedMdiManager1;
		private Infragistics.Win.UltraWinDock.AutoHideControl _MainViewAutoHideControl;
		private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainViewUnpinnedTabAreaTop;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainViewUnpinnedTabAreaBottom;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainViewUnpinnedTabAreaLeft;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainViewUnpinnedTabAreaRight;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar m_StatusBar;
		private Dralalio.Viewer.Controls.SearchDialogCtrl.UaSearchClassicAndMaskCtrl searchDialogCtrl;
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar ultraProgressBar1;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Top;

		public bool ZoomMode
		{
			get
			{
				return this.m_ZoomMode;
			}
			set
			{
				this.m_ZoomMode = value;
			}
		}

		public bool ShowSplashScreen
		{
			get
			{
				return this.m_ShowSplashScreen;
			}
			set
			{
				this.m_ShowSplashScreen = value;
			}
		}

		public ToolbarHelper ToolBarHelper
		{
			get
			{
				return this.tbHelper;
			}
			set
			{
				this.tbHelper = value;
			}
		}

		public string DockManagerConfigUA
		{
			get
			{
				return this._DockManagerConfigUA;
			}
		}

		public string DockManagerConfigDV
		{
			get
			{
				return this._DockManagerConfigDV;
			}
			set
			{
				this._DockManagerConfigDV = value;
			}
		}

		/// <summary>
		/// Checks on each read whether the file at the configured UNIHVE executable path exists on
		/// disk.
		/// </summary>
		public bool HVExternExists
		{
			get
			{
				FileInfo fileInfo = new FileInfo(this._SystemContext.Data.DirectoryContext.Exe.UNIHVE);
				return fileInfo.Exists;
			}
		}

		/// <summary>
		/// Brings a detached, non-tabbed compound window to the front; the handle is passed as a
		/// 32-bit int.
		/// </summary>
		[DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
		private static extern int SetForegroundWindow(int hWnd);

		private void GlobalEventHandler(object obj, DocSelectedEventArgs args)
		{
			try
			{
				// Paired with EndUpdate in the finally block, so the tab manager ends its update
				// on every early return and on exceptions.
				this.ultraTabbedMdiManager1.BeginUpdate();
				// A null or empty UID skips all work; only the begin/end update pair runs.
				if (!(args.docUID == null | args.docUID == ""))
				{
					if (this.m_loadedDocCompounds.ContainsKey(args.docUID))
					{
						MdiTab mdiTab = this.ultraTabbedMdiManager1.TabFromForm(this.m_loadedDocCompounds[args.docUID]);
						// With this user option set and a tab found, the tab is selected and the
						// method returns. With it set but no tab (a free-floating window), control
						// falls through to the window-restore code below. With it unset, the
						// method always returns inside the else branch.
						bool uVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN = this._UserContext.Data.UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN;
						Orientation orientation;
						bool flag;
						this.GetTabOrientation(out orientation, out flag);
						if (uVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN)
						{
							if (mdiTab != null)
							{
								if (this.ultraTabbedMdiManager1.TabGroups[0].Tabs.Contains(mdiTab))
								{
									this.ultraTabbedMdiManager1.TabGroups[0].SelectedTab = mdiTab;
								}
								// A second tab group is only touched after checking that it
								// exists; orientation "I" skips the second group and the
								// activation of the sender.
								if (this.GetTabOrientation(out orientation, out flag) != "I")
								{
									if (this.ultraTabbedMdiManager1.TabGroups.Count > 1 && this.ultraTabbedMdiManager1.TabGroups[1].Tabs.Contains(mdiTab))
									{
										this.ultraTabbedMdiManager1.TabGroups[1].SelectedTab = mdiTab;
									}
									this.SetTabActiv(obj);
								}
								return;
							}
						}
						else
						{
							if (this.GetTabOrientation(out orientation, out flag) == "I" && this.ultraTabbedMdiManager1.TabGroups[0].Tabs.Contains(mdiTab))
							{
								this.ultraTabbedMdiManager1.TabGroups[0].SelectedTab = mdiTab;
							}
							if (this.ultraTabbedMdiManager1.TabGroups.Count > 1 && this.ultraTabbedMdiManager1.TabGroups[1].Tabs.Contains(mdiTab))
							{
								this.ultraTabbedMdiManager1.TabGroups[1].SelectedTab = mdiTab;
							}
							this.SetTabActiv(obj);
							return;
						}
						// Reached only for a mapped form without a tab. A live form is restored
						// from minimized and raised; a disposed one is dropped from the map so a
						// fresh window is loaded below.
						Form form;
						if (this.m_loadedDocCompounds.TryGetValue(args.docUID, out form) && !form.IsDisposed)
						{
							if (form.WindowState == FormWindowState.Minimized)
							{
								form.WindowState = FormWindowState.Normal;
							}
							MainView.SetForegroundWindow(form.Handle.ToInt32());
							return;
						}
						this.m_loadedDocCompounds.Remove(args.docUID);
					}
					// This ribbon state button decides between reusing one compound window and
					// always opening a new one.
					bool @checked = (this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Immer neues Heftungs-Fenster"] as StateButtonTool).Checked;
					HeftViewWnd heftViewWnd = null;
					// Reuse path. The map is cleared because the single reused window will show
					// only this document.
					if (!@checked && !args.multiSelect)
					{
						this.m_loadedDocCompounds.Clear();
						Form form2 = null;
						// Closes surplus "Heftung" windows until one remains and keeps that one.
						// Example: three HeftViewWnd children captioned "Heftung": the first two
						// are closed (count 3→2→1), and the third is kept because the count is
						// then 1.
						int heftWindowCount = this.ultraTabbedMdiManager1.MdiParent.MdiChildren.Cast<Form>().Where((Form c) => c is HeftViewWnd).Count<Form>();
						if (heftWindowCount > 0)
						{
							foreach (Form form3 in this.ultraTabbedMdiManager1.MdiParent.MdiChildren)
							{
								if (form3.Text.Equals("Heftung"))
								{
									if (heftWindowCount == 1)
									{
										heftViewWnd = (HeftViewWnd)form3;
										form2 = form3;
										break;
									}
									form3.Close();
									heftWindowCount--;
								}
							}
						}
						// Picks the first remaining HeftViewWnd by type. The map entry, however,
						// stores form2, the window matched by caption above.
						Form form4 = this.ultraTabbedMdiManager1.MdiParent.MdiChildren.Where((Form c) => c is HeftViewWnd).FirstOrDefault<Form>();
						heftViewWnd = ((form4 != null) ? ((HeftViewWnd)form4) : null);
						if (form4 != null)
						{
							this.m_loadedDocCompounds.Add(args.docUID, form2);
							heftViewWnd.ucHeftungsViewer1.DockManagerConfig = this._DockManagerConfigDV;
							heftViewWnd.SkipSearchReportActivation = true;
							heftViewWnd.SkipSearchReportActivation = false;
							heftViewWnd.ucHeftungsViewer1.AnnotationWindowVisible = false;
							this.CurrentHeftWnd = heftViewWnd;
							heftViewWnd.m_strDocUID = args.docUID;
							// UAViewSTD values 1, 2 and 3 choose stretch, fit-width and
							// fit-height; any other value leaves the viewer's current filter.
							int uAViewSTD = this._UserContext.Data.UAViewSTD;
							switch (uAViewSTD)
							{
							case 1:
								heftViewWnd.ucHeftungsViewer1.StandardViewFilter = StandardView.STRETCH;
								break;
							case 2:
								heftViewWnd.ucHeftungsViewer1.StandardViewFilter = StandardView.FITWIDTH;
								break;
							case 3:
								heftViewWnd.ucHeftungsViewer1.StandardViewFilter = StandardView.FITHEIGHT;
								break;
							}
							heftViewWnd.Show();
							// The previously shown compound is unloaded before the new document is
							// loaded into the reused viewer.
							heftViewWnd.ucHeftungsViewer1.UnloadUVDocCompoundViewer();
							heftViewWnd.ucHeftungsViewer1.ShowDoc(args.docUID);
							// The tab is found through the map entry just added, then selected in
							// whichever of the first two groups holds it.
							MdiTab mdiTab2 = this.ultraTabbedMdiManager1.TabFromForm(this.m_loadedDocCompounds[args.docUID]);
							if (mdiTab2 != null)
							{
								if (this.ultraTabbedMdiManager1.TabGroups[0].Tabs.Contains(mdiTab2))
								{
									this.ultraTabbedMdiManager1.TabGroups[0].SelectedTab = mdiTab2;
								}
								else if (this.ultraTabbedMdiManager1.TabGroups[1].Tabs.Contains(mdiTab2))
								{
									this.ultraTabbedMdiManager1.TabGroups[1].SelectedTab = mdiTab2;
								}
							}
						}
					}
					// Gives every tab its own close button before any new window is added.
					this.ultraTabbedMdiManager1.TabGroupSettings.CloseButtonLocation = TabCloseButtonLocation.Tab;
					// A new window is built when the always-new button is checked, the selection
					// is multi-select, or no reusable window was found.
					if (@checked || args.multiSelect || heftViewWnd == null)
					{
						HeftViewWnd heftViewWnd2 = new HeftViewWnd(false);
						heftViewWnd2.Text = "Heftung";
						heftViewWnd2.MdiParent = this;
						heftViewWnd2.m_strDocUID = args.docUID;
						heftViewWnd2.InitializeExternView(this._SystemContext, this._UserContext, this, this.ultraTabbedMdiManager1, this.m_loadedDocCompounds, this.searchReportWnd, this._JournalWnd, this._sepaJournalWnd, this._publishedDocsWnd, this._WiedervorlagenWnd);
						heftViewWnd2.ucHeftungsViewer1.DockManagerConfig = this._DockManagerConfigDV;
						heftViewWnd2.ucHeftungsViewer1.SetContext(UniarchModul.UniarchModul_District, this._SystemContext, this._UserContext);
						// Handlers are detached before being attached, so each one is subscribed
						// only once.
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolClickImageSlide -= new EventHandler<EventArgs>(this.ToolClickImageSlide);
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolClickNone -= new EventHandler<EventArgs>(this.ToolClickNone);
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolClickZoomMouse -= new EventHandler<EventArgs>(this.ToolClickZoomMouse);
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolClickZoomRahmen -= new EventHandler<EventArgs>(this.ToolClickZoomRahmen);
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolClickImageSlide += new EventHandler<EventArgs>(this.ToolClickImageSlide);
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolClickNone += new EventHandler<EventArgs>(this.ToolClickNone);
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolClickZoomMouse += new EventHandler<EventArgs>(this.ToolClickZoomMouse);
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolClickZoomRahmen += new EventHandler<EventArgs>(this.ToolClickZoomRahmen);
						heftViewWnd2.ucHeftungsViewer1.DocView.ShowPictureToolStrip = true;
						heftViewWnd2.ucHeftungsViewer1.DocView.ToolSaveVisibility = false;
						// The viewer reports progress through this form's shared status-bar
						// progress bar.
						heftViewWnd2.ucHeftungsViewer1.ProgressBar = this.ultraProgressBar1;
						this.CurrentHeftWnd = heftViewWnd2;
						// Registered in the map before loading, so later selections of the same
						// UID find this window.
						this.m_loadedDocCompounds.Add(args.docUID, heftViewWnd2);
						// The dock layout file name is a backslash, the user's StrKuerzel and the
						// configured dock manager config, concatenated.
						heftViewWnd2.ucHeftungsViewer1.LoadDockManagerFromXML("\\" + this._UserContext.Data.StrKuerzel + heftViewWnd2.ucHeftungsViewer1.DockManagerConfig);
						heftViewWnd2.SkipSearchReportActivation = true;
						heftViewWnd2.SkipSearchReportActivation = false;
						int uAViewSTD = this._UserContext.Data.UAViewSTD;
						switch (uAViewSTD)
						{
						case 1:
							heftViewWnd2.ucHeftungsViewer1.StandardViewFilter = StandardView.STRETCH;
							break;
						case 2:
							heftViewWnd2.ucHeftungsViewer1.StandardViewFilter = StandardView.FITWIDTH;
							break;
						case 3:
							heftViewWnd2.ucHeftungsViewer1.StandardViewFilter = StandardView.FITHEIGHT;
							break;
						}
						heftViewWnd2.Show();
						heftViewWnd2.ucHeftungsViewer1.EnableHighlight = this.m_EnableHighlight;
						heftViewWnd2.ucHeftungsViewer1.ShowDoc(args.docUID, this.m_slCurSearchIndexFieldValues);
						heftViewWnd2.ucHeftungsViewer1.AnnotationWindowVisible = false;
						heftViewWnd2.ucHeftungsViewer1.Invalidate();
						heftViewWnd2.ucHeftungsViewer1.Refresh();
						// If the viewer reports that the compound is already open,
						// CheckMultipleInstances("UAView") decides the outcome. When it returns
						// false, the flag is reset and the document is shown again without search
						// values. When it returns true, the new window is closed and disposed, a
						// message is shown, and the method returns; the finally block still ends
						// the update.
						if (heftViewWnd2.ucHeftungsViewer1.AlreadyExists)
						{
							if (!CHelpers.CheckMultipleInstances("UAView"))
							{
								heftViewWnd2.ucHeftungsViewer1.AlreadyExists = false;
								heftViewWnd2.ucHeftungsViewer1.ShowDoc(args.docUID);
							}
							else
							{
								heftViewWnd2.Close();
								if (!heftViewWnd2.IsDisposed)
								{
									heftViewWnd2.Dispose();
								}
								MessageBox.Show("Diese Heftung befindet sich schon in der Anzeige.", "Heftung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return;
							}
						}
						// The ribbon's current tool is applied to the new viewer. The checks run
						// in order, so if several buttons were checked, "Zoom Mausklick" would
						// win.
						if ((this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).Checked)
						{
							heftViewWnd2.ucHeftungsViewer1.ActiveTool = Tool.IMAGESLIDE;
						}
						if ((this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).Checked)
						{
							heftViewWnd2.ucHeftungsViewer1.ActiveTool = Tool.ZOOMTO;
						}
						if ((this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).Checked)
						{
							heftViewWnd2.ucHeftungsViewer1.ActiveTool = Tool.ZOOM;
						}
					}
					// For each group, scans tabs from the end and moves only the last "Heftung"
					// tab next to the selected tab of the last group.
					int lastGroupIndex = this.ultraTabbedMdiManager1.TabGroups.Count - 1;
					foreach (MdiTabGroup current in this.ultraTabbedMdiManager1.TabGroups)
					{
						for (int i = current.Tabs.Count - 1; i >= 0; i--)
						{
							MdiTab mdiTab3 = current.Tabs[i];
							if (mdiTab3.Form.Text == "Heftung")
							{
								mdiTab3.Reposition(this.ultraTabbedMdiManager1.TabGroups[lastGroupIndex].SelectedTab, MdiTabPosition.Next);
								break;
							}
						}
					}
					Orientation orientation2;
					bool regroup;
					// Only the regroup flag is used here. The tab moves into the group keyed
					// "heftgroup" if it exists; otherwise a new group is split off after the first
					// and given that key.
					this.GetTabOrientation(out orientation2, out regroup);
					if (this.ultraTabbedMdiManager1.TabGroups.Count > 0 && regroup)
					{
						MdiTab mdiTabFromForm = this.docViewerHelper.GetMdiTabFromForm(this.CurrentHeftWnd);
						MdiTabGroup groupFromKey = this.docViewerHelper.GetGroupFromKey("heftgroup");
						if (groupFromKey != null)
						{
							mdiTabFromForm.MoveToGroup(groupFromKey);
						}
						else
						{
							// TabGroupResized is detached while the new group is created, so its
							// handler does not run for this programmatic split, and is reattached
							// afterwards.
							this.ultraTabbedMdiManager1.TabGroupResized -= new MdiTabGroupResizedEventHandler(this.ultraTabbedMdiManager1_TabGroupResized);
							MdiTabGroup mdiTabGroup = mdiTabFromForm.MoveToNewGroup(this.ultraTabbedMdiManager1.TabGroups[0], RelativePosition.After, orientation2);
							mdiTabGroup.Key = "heftgroup";
							this.ultraTabbedMdiManager1.TabGroupResized += new MdiTabGroupResizedEventHandler(this.ultraTabbedMdiManager1_TabGroupResized);
						}
					}
					// Applies the stored result-list bounds, then gives focus back to the list
					// window that raised the selection.
					this.SetTrefLstBoundsFromIni();
					this.SetTabActiv(obj);
				}
			}
			finally
			{
				this.ultraTabbedMdiManager1.EndUpdate();
			}
		}

		/// <summary>
		/// Checks only "Zoom Rahmen" and unchecks the other three tool buttons; nothing runs in the
		/// designer.
		/// </summary>
		private void ToolClickZoomRahmen(object sender, EventArgs e)
		{
			if (!base.DesignMode)
			{
				(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).Checked = false;
				(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).Checked = false;
				(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).Checked = false;
				(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).Checked = true;
			}
		}

		/// <summary>
		/// Checks only "Zoom Mausklick" and unchecks the other three tool buttons; nothing runs in
		/// the designer.
		/// </summary>
		private void ToolClickZoomMouse(object sender, EventArgs e)
		{
			if (!base.DesignMode)
			{
				(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).Checked = false;
				(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).Checked = false;
				(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).Checked = false;
				(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).Checked = true;
			}
		}

		/// <summary>
		/// Unchecks the three active tools; the "ToolNone" button itself is left unchanged, and
		/// there is no designer check.
		/// </summary>
		private void ToolClickNone(object sender, EventArgs e)
		{
			(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).Checked = false;
			(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).Checked = false;
			(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).Checked = false;
		}

		/// <summary>
		/// Checks only "Bild schieben" and unchecks the other three tool buttons.
		/// </summary>
		protected void ToolClickImageSlide(object sender, EventArgs e)
		{
			(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).Checked = false;
			(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).Checked = false;
			(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).Checked = false;
			(this.ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).Checked = true;
		}

		/// <summary>
		/// Maps the event sender's control type to the list window to reactivate. Any other
		/// non-null sender falls back to the result list. A null sender or orientation "I" does
		/// nothing; the first matching type returns.
		/// </summary>
		private void SetTabActiv(object obj)
		{
			Orientation orientation;
			bool flag;
			if (obj != null && !(this.GetTabOrientation(out orientation, out flag) == "I"))
			{
                if (obj is UAJournalCtrl)
                {
                    this.SetJornalActive();
                    return;
                }

                if (obj is UVSEPAJournal)
                {
                    this.SetSEPAJournalActive();
                    return;
                }

                if (obj is SearchReportPublishedDocsGrid)
                {
                    this.SetPublishedDocsActive();
                    return;
                }

                if (obj is WiedervorlagenCtrl)
				{
					this.SetWiedervorlagenActive();
					return;
				}
				if (obj is UAJobArchivCtrl)
				{
					this.SetJobArchivViewActive();
					return;
				}
				if (obj is CtrlWorkflowMonitor)
				{
					this.SetWorkflowViewActive();
					return;
				}
				this.SetTrefLstActive();
			}
		}

		/// <summary>
		/// Every MDI child whose caption contains "Trefferliste" is made active in turn, so with
		/// several matches the last one in MdiChildren order ends up active.
		/// </summary>
		private void SetTrefLstActive()
		{
			foreach (Form form in this.ultraTabbedMdiManager1.MdiParent.MdiChildren)
			{
				if (form.Text.Contains("Trefferliste"))
				{
					this.ultraTabbedMdiManager1.MdiParent.ActiveControl = form;
				}
			}
		}

		/// <summary>
		/// Activates children whose caption contains "Wiedervorlagen"; with several matches the
		/// last one wins.
		/// </summary>
		private void SetWiedervorlagenActive()
		{
			foreach (Form form in this.ultraTabbedMdiManager1.MdiParent.MdiChildren)
			{
				if (form.Text.Contains("Wiedervorlagen"))
				{
					this.ultraTabbedMdiManager1.MdiParent.ActiveControl = form;
				}
			}
		}

		/// <summary>
		/// Activates children whose caption contains "Jobliste"; with several matches the last one
		/// wins.
		/// </summary>
		private void SetJobArchivViewActive()
		{
			foreach (Form form in this.ultraTabbedMdiManager1.MdiParent.MdiChildren)
			{
				if (form.Text.Contains("Jobliste"))
				{
					this.ultraTabbedMdiManager1.MdiParent.ActiveControl = form;
				}
			}
		}

		/// <summary>
		/// Activates children whose caption contains "WorkflowMonitor"; with several matches the
		/// last one wins.
		/// </summary>
		private void SetWorkflowViewActive()
		{
			foreach (Form form in this.ultraTabbedMdiManager1.MdiParent.MdiChildren)
			{
				if (form.Text.Contains("WorkflowMonitor"))
				{
					this.ultraTabbedMdiManager1.MdiParent.ActiveControl = form;
				}
			}
		}

		/// <summary>
		/// Any caption containing "Journal" matches, and with several matches the last one in
		/// MdiChildren order ends up active.
		/// </summary>
		private void SetJornalActive()
		{
			foreach (Form form in this.ultraTabbedMdiManager1.MdiParent.MdiChildren)
			{
				if (form.Text.Contains("Journal"))
				{
					this.ultraTabbedMdiManager1.MdiParent.ActiveControl = form;
				}
			}
		}
	}
}
