/*
 * Handles every click on the main window's ribbon and toolbar tools and dispatches on the tool's
 * key string. A first switch handles window-wide actions. These include toggling dock containers,
 * persisting view preferences into _UserContext.Data, exports and imports, launching other modules
 * or processes, help, and dialogs. A second switch then runs for the same click, but only when the
 * active MDI tab is a "Heftung" window. It applies viewer commands to that tab's DocViewer:
 * sending, printing, image tools, edits, rotation, view filters and bitonal rendering. Mutually
 * exclusive button groups are kept consistent by unchecking the siblings with InitializeChecked
 * inside BeginUpdate/EndUpdate.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

using common_cs;

using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinDataSource;

using Dralalio.Common;
using Dralalio.Common.Comps;
using Dralalio.Common.ControlsUtils;
using Dralalio.Common.Dlg;
using Dralalio.Common.SearchControl;
using Dralalio.Common.Search.Composite;
using Dralalio.Common.StapleManager;
using Dralalio.UACommon.Dlgs;
using Dralalio.UANotes;
using Dralalio.UAUserInput;
using Dralalio.UACommon;
using Dralalio.UACommonDlg;
using Dralalio.UAJournal;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using Dralalio.Viewer.Controls.DocSendCtrl;
using Dralalio.Viewer.Controls.SearchReportCtrl;
using Dralalio.Viewer.Controls.SearchReportCtrl.Dialogs;
using Dralalio.Viewer.Controls;

using UAManagement;
using UAManagement.Archiv;
using UAManagement.Dlg;
using UAManagement.Helpers;
using UAManagement.Interfaces;



using UV;

using UAStyleBrowse;
using UAStyleBrowserExample;
using NDESK.DependencyLookup;

namespace UAView
{
    public partial class MainView : System.Windows.Forms.Form
    {
		/// <summary>
		/// Every click runs through both switches in turn, so a key matched in the first switch
		/// still reaches the second one. Only a return, as in the "Reset Panes" failure path, skips
		/// the second switch.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{	
			StringBuilder strbMessage = new StringBuilder(256); 
		
			#region Key(e.Tool)
			// Keys are compared against literal tool keys, so renaming a tool in the ribbon
			// designer silently disconnects it from its case here.
			switch(e.Tool.Key)
			{
				// The checked state is written to the user's settings and takes effect only on the
				// next search, which the message box tells the user; current results are left as
				// they are.
				case("ShowDocsMarkedAsDeleted"):
				{
					if((e.Tool as StateButtonTool).Checked)
					{
						_UserContext.Data.ShowFibuDeleted = true;
						MessageBox.Show("Bei der nächsten Suche werden in der Fibu als gelöscht markierte Dokumente angezeigt.", "Trefferliste", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						_UserContext.Data.ShowFibuDeleted = false;
						MessageBox.Show("Bei der nächsten Suche werden in der Fibu als gelöscht markierte Dokumente nicht berücksichtigt." , "Trefferliste", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
					break;
				case("JournalKey"):
				{
					// The same checked value both opens or closes the journal container and is
					// stored in UAShowJournal, so the saved setting always mirrors the button.
					bool blnActive = (e.Tool as StateButtonTool).Checked;

					if(blnActive)
					{
                        JournalContainerOn(false);
					}
					else
					{
						JournalContainerOFF();
					}
					// The preference is persisted after the container call, so a throwing
					// JournalContainerOn leaves the old value stored.
					_UserContext.Data.UAShowJournal = blnActive;
				}
					break;
				case("SEPAJournalKey"):
				{
					bool blnActive = (e.Tool as StateButtonTool).Checked;

					if(blnActive)
					{
						// Mirrors the journal case for the SEPA journal, storing the button state
						// in UAShowSEPAJournal.
						SEPAJournalContainerOn(false);
					}
					else
					{
						SEPAJournalContainerOFF();
					}
					_UserContext.Data.UAShowSEPAJournal = blnActive;
				}
					break;
				// Unlike the journal cases, the workflow monitor and job archive toggles only open
				// or close their containers and write nothing to _UserContext.
				case("WorkflowMonitorKey"):
					if((e.Tool as StateButtonTool).Checked)
					{
						WorkflowMonitorContainerOn(false);
					}
					else
					{
						WorkflowMonitorContainerOFF();
					}
					break;
				case("JobArchivCtrlKey"):
					if((e.Tool as StateButtonTool).Checked)
					{
						JobArchivContainerOn(false);
					}
					else
					{
						JobArchivContainerOFF();
					}
					break;
				case ("Suchbereich anzeigen"):
					// This reads the button through the ribbon path Ansicht_/Fenster instead of
					// e.Tool, so the tool must exist under exactly that tab and group or the
					// lookup fails.
					if((ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Suchbereich anzeigen"] as StateButtonTool).Checked)
					{
						_UserContext.Data.UV_HIGHLIGHT = true;
						EnableHighlight(true);
					}
					else
					{
						_UserContext.Data.UV_HIGHLIGHT = false;
						EnableHighlight(false);
					}
					break;
				case "WindowHelp":
				{
					// GetHelpSection returns one string that must contain at least two
					// ';'-separated parts. The first part is passed as the help file and the
					// second as a further argument, and fewer parts make strHelp[1] throw.
					string[] strHelp = CHelpers.GetHelpSection(UniarchModul.UAVIEW, _SystemContext.Data.OEM, _SystemContext.Data.Fibu).Split(';');
					CHelpers.getHelpFromHelpFile(strHelp[0], "WILLKOMMENUA", this, strHelp[1], _SystemContext.Data.DirectoryContext.UnidesIniPath);
				}
					break;
				case "Startlogo anzeigen":
					if((e.Tool as StateButtonTool).Checked)
					{
					}
					break;
				#region fff
				// These export and import entries delegate entirely to helper methods of this form
				// and need no state from the click event.
				case "Archiv Austauschdatei":
					export2UAUdd();
					break;
				case "Unicapture":
					export2UC();
					break;
				case "UnidesExp":
					Export2UD();
					break;
				case "Unides Austauschdatei":
                    Export2UD_UDD();
					break;
				case "von Austauschdatei importieren":
					importFromUDD();
					break;
				case "Suchen":
					searchDialogCtrl.CreateSearch();
					break;
				case "Projektsuche":
				{
					// The search report window is created lazily once and reused. Its event
					// handlers and context are attached only at creation, so repeated clicks never
					// subscribe them twice.
					if(this.searchReportWnd == null)
					{
						this.searchReportWnd = new SearchReportWnd();
						this.searchReportWnd.Text = "Trefferliste";
						this.searchReportWnd.MdiParent = this;
						this.searchReportWnd.Show();
//						Add Eventhandling to TrefLst if there are some;
						this.searchReportWnd.searchReport.DocSelected +=  new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventHandler(GlobalEventHandler);
						this.searchReportWnd.searchReport.SearchCompleted +=  new Dralalio.Viewer.Controls.SearchReportCtrl.SearchCompletedEventHandler(trefListExt1_SearchCompletedSearchReport);
						this.searchReportWnd.searchReport.DocExportStateChanged +=  new Dralalio.Viewer.Controls.SearchReportCtrl.DocExportStateChangedEventHandler(searchReport_ExportButtonStateEv);
						// SetContext must run before the first SearchProjectDocuments call below,
						// because the report needs the module, system and user context to search.
						this.searchReportWnd.searchReport.SetContext(UniarchModul.UAVIEW, this._SystemContext, this._UserContext);
					}
					// Runs on every click, whether the window was just created or already existed.
					this.searchReportWnd.searchReport.SearchProjectDocuments();
				}
					break;
				case "Info":
				{
					Dralalio.Common.Dlg.Copyright infoCopy = new Dralalio.Common.Dlg.Copyright(this._SystemContext, UniarchModul.UAVIEW);
					infoCopy.ShowDialog(this);
				}
					break;
				// The setting is stored as a letter code in VIEW_SYSFLD and pushed to every open
				// consumer: the search report if it exists, the search dialog, and the journal
				// control if both its window and control exist.
				case("Systemfelder anzeigen"):
					if((ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Systemfelder anzeigen"] as StateButtonTool).Checked)
					{
						_UserContext.Data.VIEW_SYSFLD = "E";
						if(searchReportWnd != null)
						{
							searchReportWnd.searchReport.ShowSystemFields = true;
						}
						searchDialogCtrl.ShowSystemFields = true;

						// The journal window and its inner control are each null-checked because
						// either may not have been created yet.
						if(this._JournalWnd != null && this._JournalWnd._uaJouralCtrl1 != null)
							this._JournalWnd._uaJouralCtrl1.ShowSystemFields = true;
					}
					else
					{
						_UserContext.Data.VIEW_SYSFLD = "A";
						if(searchReportWnd != null)
						{
							searchReportWnd.searchReport.ShowSystemFields = false;
						}
						searchDialogCtrl.ShowSystemFields = false;

						if(this._JournalWnd != null && this._JournalWnd._uaJouralCtrl1 != null)
							this._JournalWnd._uaJouralCtrl1.ShowSystemFields = false;
					}
					break;
				case("Versionen anzeigen"):
					// The version report flag is applied to an existing report window immediately
					// and persisted in VIEW_SHOWVERSIONS, so a report window created later is not
					// set here.
					if((e.Tool as StateButtonTool).Checked)
					{
						if(this.searchReportWnd != null)
							this.searchReportWnd.searchReport.EnableVersionReport = true;
						_UserContext.Data.VIEW_SHOWVERSIONS = true;
					}
					else
					{
						if(this.searchReportWnd != null)
							this.searchReportWnd.searchReport.EnableVersionReport = false;
						_UserContext.Data.VIEW_SHOWVERSIONS = false;
					}
					break;
				case "Fuzzy in Volltextdateien suchen":
					break;
				case "Alle Versionen anzeigen":
					AlleVersionenAnzeigen(e);
					break;
				case "Heftung_auschecken":
					ShowDlgCheckOutOverview();
					break;
				case "Dokument extern bearbeiten":
					OnDocExternEdit();
					break;
				case "Vertikale Anzeige":
					#region
				{
					// The three layout buttons (vertical, horizontal, overlapping) act as one
					// exclusive group. Only a checked button changes anything, and unchecking the
					// active one leaves the layout as it was.
					this.ultraToolbarsManager1.BeginUpdate();

					if((ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Vertikale Anzeige"] as StateButtonTool).Checked)
					{
						// The chosen layout is persisted as a one-letter code in VIEW_TREFFER. The
						// siblings are unchecked with InitializeChecked, which sets the state
						// without raising their own click events, so this handler is not
						// re-entered.
						_UserContext.Data.VIEW_TREFFER = "M";
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Horizontale Anzeige"] as StateButtonTool).InitializeChecked(false);
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Überlappende Anzeige"] as StateButtonTool).InitializeChecked(false);
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Vertikale Anzeige"] as StateButtonTool).InitializeChecked(true);

						// Stapling windows are rearranged for the new orientation before the
						// result list bounds are restored from the ini settings.
						docViewerHelper.RepositionStaplingEntrys(Orientation.Vertical);
						this.SetTrefLstBoundsFromIni();
					}
					this.ultraToolbarsManager1.EndUpdate();
				}
				#endregion
					break;
				case "Horizontale Anzeige":
					#region
				{
					// Same exclusive-group logic as the vertical case, storing a different letter
					// and repositioning horizontally.
					this.ultraToolbarsManager1.BeginUpdate();

					if((ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Horizontale Anzeige"] as StateButtonTool).Checked)
					{
						_UserContext.Data.VIEW_TREFFER = "O";
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Vertikale Anzeige"] as StateButtonTool).InitializeChecked(false);
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Überlappende Anzeige"] as StateButtonTool).InitializeChecked(false);
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Horizontale Anzeige"] as StateButtonTool).InitializeChecked(true);
						docViewerHelper.RepositionStaplingEntrys(Orientation.Horizontal);
						this.SetTrefLstBoundsFromIni();
					}
					this.ultraToolbarsManager1.EndUpdate();
				}
				#endregion
					break;
				case "Überlappende Anzeige":
					#region
				{
					this.ultraToolbarsManager1.BeginUpdate();
					// The overlapping layout does not call RepositionStaplingEntrys. Instead it
					// gathers every "Heftung" and "Workflow Heftung" tab into the first tab group.
					if((ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Überlappende Anzeige"] as StateButtonTool).Checked)
					{
						_UserContext.Data.VIEW_TREFFER = "I";
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Vertikale Anzeige"] as StateButtonTool).InitializeChecked(false);
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Horizontale Anzeige"] as StateButtonTool).InitializeChecked(false);
						(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Überlappende Anzeige"] as StateButtonTool).InitializeChecked(true);

						// TabGroups is copied into an ArrayList first because moving tabs can
						// change the live group collection, which would break enumeration over it.
						foreach(MdiTabGroup group in new System.Collections.ArrayList(this.ultraTabbedMdiManager1.TabGroups))
						{
							// Tabs are walked from the last index down because MoveToGroup removes
							// the tab from this group. For example, with 3 tabs, moving index 2
							// then 1 then 0 never shifts an index that is still to be visited.
							for(int i = group .Tabs.Count - 1; i >= 0; i--)
							{
								MdiTab tab = group.Tabs[i ];
								if(tab.Form.Text == "Heftung" || tab.Form.Text == "Workflow Heftung" )
								{
									tab.MoveToGroup(this.ultraTabbedMdiManager1.TabGroups[0]);
								}
							}
						}
					}
					this.ultraToolbarsManager1.EndUpdate();
				}
				#endregion
					break;
				case "Externer Datenträger":
					ExtArchiv();
					break;
				case "Unicapture Extras":
					StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNICAP);
					break;
				case "Dokumentenerfassung":
					// The window's location, client size and maximized state are captured and
					// handed to the quick starter so the started module gets this window's
					// placement.
					Point loc = this.Location;
					Point point = new Point(loc.X, loc.Y);
					Size size = new Size(ClientSize.Width, ClientSize.Height);
					var isMaximized = WindowState == FormWindowState.Maximized;
					UAModulQuickstarter.StartUnicapture(this._UserContext, point, size, isMaximized);

					break;
				case "Rechnungsverarbeitung":
					// Same placement capture as the document capture case, passed to the invoice
					// processing starter instead.
					Point locUnides = this.Location;
					Point pointUnides = new Point(locUnides.X, locUnides.Y);
					Size sizeUnides = new Size(ClientSize.Width, ClientSize.Height);
					bool isMaximizedUnides = WindowState == FormWindowState.Maximized;
					UAModulQuickstarter.StartUnides(this._UserContext, pointUnides, sizeUnides, isMaximizedUnides);
					break;
				case "Unides":
					// These entries start external executables whose paths come from the system
					// directory context.
					StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNIDES);
					break;
				case "Archiv Manager":
					StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNIAM);
					break;
				case "Benutzer Manager":
					StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNIBM);
					break;
				case "Excel":
					MessageBox.Show("Excel TrefLst");
					break;
				case "TrefLstSpeichern":
					MessageBox.Show("TrefLst speichern");
					break;
				case "Passwort ändern":
					DlgChangePwd dlgPasswd = new DlgChangePwd(_UserContext);
					dlgPasswd.ShowDialog();
					break;
				case "KeyShowMaskSearch":
					// The mask search tab visibility is read from the ribbon path
					// Einstellungen/Benutzer, persisted in UV_ShowMaskSearchTab and applied to the
					// search dialog immediately.
					bool blnActiveMaskSearch = (ultraToolbarsManager1.Ribbon.Tabs["Einstellungen"].Groups["Benutzer"].Tools["KeyShowMaskSearch"] as StateButtonTool).Checked ;
					if(blnActiveMaskSearch)
					{
						this._UserContext.Data.UV_ShowMaskSearchTab =  true;
						this.searchDialogCtrl.SetMaskSearchVisibility(true);
					}
					else
					{
						this._UserContext.Data.UV_ShowMaskSearchTab =  false;
						this.searchDialogCtrl.SetMaskSearchVisibility(false);
					}
					break;
				case "Hilfe_":
				{
					// Same help lookup as "WindowHelp", opening the welcome topic.
					string[] strHelp = CHelpers.GetHelpSection(UniarchModul.UAVIEW, _SystemContext.Data.OEM, _SystemContext.Data.Fibu).Split(';');
					CHelpers.getHelpFromHelpFile(strHelp[0], "WILLKOMMENUA", this, strHelp[1], _SystemContext.Data.DirectoryContext.UnidesIniPath);
				}
					break;
				case "Tutorial_":
				{
					string[] strHelp = CHelpers.GetHelpSection(UniarchModul.UAVIEW, _SystemContext.Data.OEM, _SystemContext.Data.Fibu).Split(';');
					// Uses the same help file resolution but passes a different topic name, and
					// the next case does the same for the topic list.
					CHelpers.getHelpFromHelpFile(strHelp[0], "TUTORIAL", this, strHelp[1], _SystemContext.Data.DirectoryContext.UnidesIniPath);
				}
					break;
				case "Hilfethemen":
				{
					string[] strHelp = CHelpers.GetHelpSection(UniarchModul.UAVIEW, _SystemContext.Data.OEM, _SystemContext.Data.Fibu).Split(';');
					CHelpers.getHelpFromHelpFile(strHelp[0], "THEMEN", this, strHelp[1], _SystemContext.Data.DirectoryContext.UnidesIniPath);
				}
					break;
				case "Beenden":
                    this.Close();
					break;
				case "LoadStyle":
				{
					// The wait cursor covers creating the style browser. The default cursor is
					// restored only after the modal dialog closes, because ShowDialog blocks until
					// then.
					SetWaitCursor();
					UAStyleEx frmStyle = new UAStyleEx(UniarchModul.UAVIEW, _SystemContext, _UserContext, "styles");

					// Both handlers are attached before ShowDialog so style changes and saves made
					// inside the dialog reach this form while it is open.
					frmStyle.Browser.DocViewerStyleChanged+=new UAStyleBrowse.UAStyleBrowser.BrowserStyleChanged(Browser_DocViewerStyleChanged);
					frmStyle.Browser.SaveStyle +=new UAStyleBrowse.UAStyleBrowser.BrowserSaveStyle(Browser_SaveStyle);
				    frmStyle.ShowDialog(this);
					SetDefaultCursor();
				}
					break;
				case "Alle Heftungen schließen":
					// MdiChildren returns an array, so closing children inside the loop does not
					// alter the sequence being iterated. Only children whose caption is exactly
					// "Heftung" are closed.
					Form[] mdiChilds = ultraTabbedMdiManager1.MdiParent.MdiChildren;

					for(int i=0; i < mdiChilds.Length; i++)
					{
						Form child = mdiChilds[i ];
						if(child.Text.Equals("Heftung"))
						{
							child.Close();
						}
					}
					break;
				case "Felder anzeigen":
				{	

					foreach(Infragistics.Win.UltraWinDock.DockAreaPane dPane in ultraDockManager1.DockAreas)
					{
					}

				}
					break;
				case "Abfrage anzeigen":
					foreach(Infragistics.Win.UltraWinDock.DockAreaPane dPane in ultraDockManager1.DockAreas)
					{
					}
					break;
				case "PrintOptions":
					// This reads the user's print filter settings through a static call on the
					// options dialog class. The send options case below instead builds the dialog
					// itself.
					DlgPrintOptionss.GetUserPrintFilterSettings (this._UserContext , UniarchModul.UAVIEW, false, true);
					break;
				case "Versenden_Optionen":
				{
					// The print options dialog is reused for sending, with the annotation and DMS
					// checkboxes hidden and the index checkbox preloaded from
					// UVVersendungsOptionenIndexDaten.
					DlgPrintOptionss frmDlgPrinterOptions = new DlgPrintOptionss(_UserContext, UniarchModul.UAVIEW, true, false);
					frmDlgPrinterOptions.cbAnnotations.Visible = false;
					frmDlgPrinterOptions.cbDMS.Visible = false;
					frmDlgPrinterOptions.Text = "Versandoptionen";
					frmDlgPrinterOptions.cbIndex.Checked = _UserContext.Data.UVVersendungsOptionenIndexDaten;
					// Any result other than OK breaks out of the switch before the value is saved,
					// so cancelling keeps the previous setting.
					if(frmDlgPrinterOptions.ShowDialog(this) !=  DialogResult.OK)
						break;
					this._UserContext.Data.UVVersendungsOptionenIndexDaten = frmDlgPrinterOptions.cbIndex.Checked;
				}
					break;
				case "Immer neues Heftungs-Fenster":
				{
					// The button state is copied straight into the user's window options with no
					// other side effect.
					bool bIsChecked = (ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Immer neues Heftungs-Fenster"] as StateButtonTool).Checked;
					_UserContext.Data.UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN = bIsChecked;
				}
					break;
				case "Heftung bearbeiten":
					OnHeftungBearbeiten();
					break;
				case "Neue Heftung":
				{
					// The user's short name and password are joined with ';' and encrypted, and
					// the result is passed as the --user argument to the stapling editor process.
					Blowfish _bf = new Blowfish("<blowfish-key>");
					string strTempCrypted =string.Empty;

					//benutzer-kürzel muss gecoded werden, da mit sonderzeichen nicht
					//gestartet werden kann
					string strUser = _UserContext.Data.StrKuerzel + ";" + _UserContext.Data.StrPasswd;
					strTempCrypted = _bf.Encrypt(strUser);

					// The wait cursor is reset right after Process.Start, which returns once the
					// process is launched. It covers only the start-up call, not the editor's
					// lifetime.
					this.Cursor = Cursors.WaitCursor;
					// The command line has the form --user="<encrypted>" --edit=true
					// --unidesini="<ini path>", with the user value and ini path quoted.
					System.Diagnostics.Process.Start(_SystemContext.Data.DirectoryContext.Exe.UNIHVE, 
						string.Format("--user=\"{0}\" --edit={1} --unidesini=\"{2}\"", strTempCrypted, "true", _SystemContext.Data.DirectoryContext.UnidesIniPath));

					this.Cursor = Cursors.Default;
				}
					break;
				case "Reset Panes":
					// Restores the default pane layout in two steps. The main dock manager loads
					// defaultDMv.config, then each open stapling window loads defaultDM.config.
					string StrFormSettingsPath = "defaultDMv.config";

					IUserConfigProvider provider =  CHelpers.CreateConfigFileProvider(this._SystemContext, StrFormSettingsPath);

					
					//Panes im Docking Manager
					#region Panels Acc. to Config
					try
					{
						// Empty config data skips loading, so the dock layout stays unchanged when
						// the default file has no content.
						byte[] configData = provider.Load();
						if (configData.Length > 0)
							using (MemoryStream stream = new MemoryStream(configData))
							{
								this.ultraDockManager1.LoadFromXML(stream);
								provider.Save(stream);
							}
					}
					catch (Exception)
					{
						// Any failure while loading returns from the whole handler, so the
						// stapling windows are not reset and the second switch is not run for this
						// click.
						return;
					}
					#endregion

					// The same variable is reused to name the stapling viewers' default config,
					// which each viewer loads by name.
					StrFormSettingsPath = "defaultDM.config";

					// Only tabs whose form caption is exactly "Heftung" are reset. Captions such
					// as "Workflow Heftung" are skipped.
					foreach(MdiTabGroup group in this.ultraTabbedMdiManager1.TabGroups)
					{
						for(int i = group .Tabs.Count - 1; i >= 0; i--)
						{
							MdiTab tab = group.Tabs[i ];
							if(tab.Form.Text == "Heftung" )
							{
								(tab.Form as HeftViewWnd).ucHeftungsViewer1.LoadDockManagerFromXML(StrFormSettingsPath);
							}
						}
					}
					break;
				case "Dokumentenveröffentlichung":
				{
					// Like the journal case, this opens or closes the published documents
					// container and persists the button state in UAShowPublishedDocs.
					bool blnActive = (e.Tool as StateButtonTool).Checked;

					if(blnActive)
					{
						PublishedDocsContainerOn(false);
					}
					else
					{
						PublishedDocsContainerOFF();
					}
					_UserContext.Data.UAShowPublishedDocs = blnActive;
				}
					break;
				case "Wiedervorlagen":
					// The follow-up container is toggled without persisting the state.
					if((e.Tool as StateButtonTool).Checked)
					{
						WiedervorlagenContainerOn(false);
					}
					else
					{
						WiedervorlagenContainerOFF();
					}
					break;
				#endregion
				case "Versenden":
					// Sending and saving operate on the search report's stapling and silently do
					// nothing if no report window or control exists.
					if(this.searchReportWnd!= null)
					{
						if(this.searchReportWnd.searchReport != null)
						{
                            this.searchReportWnd.searchReport.SendStaplingAsEMail();
						}
					}
					break;
				case "Speichern unter":
					if(this.searchReportWnd!= null)
					{
						if(this.searchReportWnd.searchReport != null)
						{
							this.searchReportWnd.searchReport.SaveStaplingAs();
						}
					}
					break;
				case "Standardfelder":
				{
					// The current standard field setting is passed into the dialog. It is only
					// replaced and announced when OK was pressed and the chosen value differs.
					UV_SYSFIELDS flds = this._UserContext.Data.UVStandardFieldSettings;
					DlgUV_SysFieldsSettings frmFields = new DlgUV_SysFieldsSettings(flds);
					if(frmFields.ShowDialog() == DialogResult.OK)
					{
						UV_SYSFIELDS newFlds = frmFields.GetSettings();
						if(flds != newFlds)
						{
							//im Viewer ist die Darstellung nur beim 
							//erneuten Suchen möglich (da bei der ersten
							//Darstellung immer alle anzuzeigen sind)
							string strText = "Die übernommene Einstellung wird erst bei dem erneuten Suchen wirksam.";
							// When the old setting was UV_SYSFIELDS.All, the user is warned
							// instead that a new search may return no hits.
							if(flds == UV_SYSFIELDS.All)
								strText = "Die Einstellung wird bei der erneuten Suche unter Umständen keine Treffer liefern.";
							// The new value is stored before the message is shown, and the message
							// says it applies only from the next search.
							this._UserContext.Data.UVStandardFieldSettings = newFlds;
							MessageBox.Show(strText, this.Text, 
								MessageBoxButtons.OK, MessageBoxIcon.Information);
						}					
					}
					break;
				}
			}
			#endregion

			#region HeftungsfensterOperationen:
			// The second dispatch only runs when a tab is active and its form caption is exactly
			// "Heftung". The form is then cast directly to HeftViewWnd to reach its viewer.
			if (!(ultraTabbedMdiManager1.ActiveTab == null))
			{
				if (ultraTabbedMdiManager1.ActiveTab.Form.Text == "Heftung")
				{
					Dralalio.Viewer.Controls.DocViewerCtrl.DocViewer curDocViewer = ((HeftViewWnd)ultraTabbedMdiManager1.ActiveTab.Form).ucHeftungsViewer1;

					

					// The key is matched a second time here, so viewer commands act on the
					// currently active stapling tab and on no other.
					switch (e.Tool.Key)
					{
						case "Im Volltext suchen":
							// The find dialog is shown only when the full text tab is visible,
							// after selecting that tab so the search applies to it.
							if (curDocViewer.FullTextTabVisible)
							{
								curDocViewer.FullTextTab.Selected = true;
								curDocViewer.FindDialog.ShowDialog();
							}
							break;
						case "Heftung senden (PDF)":

							// The window is blocked for the whole PDF export and unblocked in
							// finally, so it is released even on failure. Exceptions from the
							// export are caught and dropped.
							this.BlockAll();
							try
							{
								// The wait dialog lives for the duration of the using block and is
								// disposed as soon as SendStaplingAsPDF returns or throws.
								using (DlgFuzzyWait.ShowAsyncWhileNotCancelled("Erstelle PDF aus Heftung"))
								{
									curDocViewer.SendStaplingAsPDF();
								}
							}
							catch (Exception)
							{
							}
							finally
							{
								this.UnBlockAll();
							}
							break;
						case "Heftung senden (Zip)":
							//	Zip der Heftung versenden
							curDocViewer.ProgressBar = this.ultraProgressBar1;
							// Unlike the PDF case there is no catch, so an exception from zipping
							// propagates after UnBlockAll has run.
							this.BlockAll();
							try
							{
								curDocViewer.SendStaplingAsZip(false, false);
							}
							finally
							{
								this.UnBlockAll();
							}

							break;
						case "Heftung schließen":
							//	Heftungsfenster schließen
							if (ultraTabbedMdiManager1.ActiveTab.Form.Text == "Heftung")
							{
								// The caption check is repeated before closing the active stapling
								// window.
								ultraTabbedMdiManager1.ActiveTab.Form.Close();
							}
							break;
						case "Zentrieren bei Zoom":
						{
							// The button state maps directly onto the viewer's ZoomMode.
							if((e.Tool as StateButtonTool).Checked)
							{
								curDocViewer.ZoomMode = true;
							}
							else
							{
								curDocViewer.ZoomMode = false;
							}
						}
							break;
						#region Print
						case "Heftung senden":
							//Heftung wird per mail einzeln verschickt
							bool bIndex = false;
							// Both flags are fixed to false here, so this send path never includes
							// index data or annotations regardless of the user's options.
							bool bAnnotations = false;
							try
							{
								this.BlockAll();
								curDocViewer.SendStapling(bIndex, bAnnotations);
							}
							finally
							{
								this.UnBlockAll();
							}
							break;
						case "Dokument senden":
							//Heftung wird per mail einzeln verschickt
							curDocViewer.SendDocument();
							break;
						case "Heftungsprint":
								StringBuilder strbFehlerMessage = new StringBuilder(256);
								// The print option values are read from the user settings before
								// the checks below.
								bool blnIndex = _UserContext.Data.UVDruckOptionenIndexdaten;
								bool blnAnnotations = _UserContext.Data.UVDruckOptionenBemerkungen;
								bool blnDMSData = _UserContext.Data.UVDruckOptionenDMSDaten;

								// An empty StrHeftID is treated as no loaded stapling. This break
								// leaves the switch without printing.
								if(curDocViewer.StrHeftID.Equals(""))
								{
									break;
								}

								curDocViewer.PrintStapling2();
							break;
						case "Dokumentprint":
							//	einzelnes Dokument drucken
							curDocViewer.PrintDocument();
							break;
						#endregion
						#region Tools
						case "ToolNone":
						{
							// The pointer tools form an exclusive group. Checking ToolNone clears
							// the active viewer tool and unchecks the slide and both zoom tools.
							this.ultraToolbarsManager1.BeginUpdate();

							if((ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).Checked)
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.NONE;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).InitializeChecked(false);
							}

							this.ultraToolbarsManager1.EndUpdate();
						}
							break;
						case "Lupe":
						{
							this.ultraToolbarsManager1.BeginUpdate();

							// Checking the magnifier unchecks every other pointer tool. Unchecking
							// it falls back to NONE and re-checks ToolNone, so one tool button
							// always shows as active.
							if((ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Lupe"] as StateButtonTool).Checked)
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.MAGNIFYGLASS;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Lupe"] as StateButtonTool).InitializeChecked(true);
							}
							else
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.NONE;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).InitializeChecked(true);
							}

							this.ultraToolbarsManager1.EndUpdate();
						}
							break;
						case "Bild schieben":
						{
							this.ultraToolbarsManager1.BeginUpdate();
							// Same pattern as the magnifier for image sliding. Unchecking it
							// returns to NONE with ToolNone checked.
							if((ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).Checked)
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.IMAGESLIDE;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).InitializeChecked(true);
                            }
							else
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.NONE;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).InitializeChecked(true);
							}
							this.ultraToolbarsManager1.EndUpdate();
						}
							break;
						case "Zoom Rahmen":
						{
							// Frame zoom follows the same exclusive pattern, here without a
							// BeginUpdate/EndUpdate pair around the button changes.
							if((ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).Checked)
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.ZOOMTO;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).InitializeChecked(true);
							}
							else
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.NONE;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).InitializeChecked(true);
							}

						}
							break;
						case "Zoom Mausklick":
						{
							// Click zoom follows the same exclusive pattern, falling back to NONE
							// and ToolNone when unchecked.
							if((ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).Checked)
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.ZOOM;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Bild schieben"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Rahmen"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["Zoom Mausklick"] as StateButtonTool).InitializeChecked(true);
							}
							else
							{
								curDocViewer.ActiveTool = Dralalio.Common.Tool.NONE;
								(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools["ToolNone"] as StateButtonTool).InitializeChecked(true);
							}
						}
							break;
						case "Annotations":
							break;
						case "PanelFenster":
							break;
						case "Zuletzt verwendete Dokumente":
							// The recent documents list passes the selected list item's key to
							// ShowDoc, which uses it to pick the document.
							curDocViewer.ShowDoc((e.ListToolItem as ListToolItem).Key.ToString());
							break;
						#endregion
						#region Edit
						case "Linien entfernen":
							//Linien im Dokument entfernen
							curDocViewer.LineRemove();
							break;
						case "Punkte entfernen":
							//Störfilter anwenden
							curDocViewer.DotRemove();
							break;
						case "Ränder entfernen":
							//	Ränderentfernung
							curDocViewer.BorderRemove();
							break;
						case "Heftlochung entfernen":
							//Heftlochung entfernen
							curDocViewer.HolePunch();
							break;
						case "Text invertieren":
							//	Text invertieren
							curDocViewer.InvertedText();
							break;
						#endregion
						#region Rotation
						case "Horizontal Spiegeln":
							//horizontal spiegeln
							curDocViewer.FlipHorizontal();
							break;
						case "Vertical Spiegeln":
							//vertikal spiegeln
							curDocViewer.FlipVertikal();
							break;
						case "Drehen 90°":
							//Dokument 90° nach links rotieren
							curDocViewer.Rot90Left();
							break;
						case "Drehen 90° rechts":
							//Dokument 90° nach rechts rotieren
							curDocViewer.Rot90Right();
							break;
						case "Drehen 180°":
							//Dokument 180° rotieren
							curDocViewer.Rot180();
							break;
						case "Drehen 270°":
							//Dokument 270° rotieren
							curDocViewer.Rot270();
							break;
						case "Strecken auf Fenstergröße":
							//	strecken auf Fenstergröße
							curDocViewer.Stretch();
							break;
						case("Alles zeigen"):
						{
							// "Alles zeigen", "Volle Breite" and "Volle Höhe" form the exclusive
							// default view group. Each checked choice stores a code in UAViewSTD,
							// sets the active viewer's filter and pushes the same standard to all
							// compound viewers through docViewerHelper.
							StateButtonTool stateButton = (ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Alles zeigen"] as StateButtonTool);
							this.ultraToolbarsManager1.BeginUpdate();
							if(stateButton.Checked)
							{
								// UAViewSTD is first set to 1, and after the filter is applied to
								// all viewers it is overwritten with 5, so 5 is the value left
								// stored.
								_UserContext.Data.UAViewSTD = 1;
								curDocViewer.StandardViewFilter = StandardView.STRETCH;
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Volle Breite"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Volle Höhe"] as StateButtonTool).InitializeChecked(false);
								stateButton.InitializeChecked(true);
								this.docViewerHelper.SetAllCompoundToFilterStandard(StandardView.STRETCH);
								curDocViewer.StandardViewFilter = StandardView.STRETCH;
								_UserContext.Data.UAViewSTD = 5;
							}
							this.ultraToolbarsManager1.EndUpdate();
						}
							break;
						case("Volle Breite"):
						{
							// Volle Breite stores 2 in UAViewSTD and applies FITWIDTH to the
							// active viewer and to all compound viewers.
							StateButtonTool stateButton = (ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Volle Breite"] as StateButtonTool);
							this.ultraToolbarsManager1.BeginUpdate();
							if(stateButton.Checked)
							{
								_UserContext.Data.UAViewSTD = 2;
								curDocViewer.StandardViewFilter = StandardView.FITWIDTH;
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Alles Zeigen"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Volle Höhe"] as StateButtonTool).InitializeChecked(false);
								stateButton.InitializeChecked(true);
								this.docViewerHelper.SetAllCompoundToFilterStandard(StandardView.FITWIDTH);
							}
							this.ultraToolbarsManager1.EndUpdate();
						}
							break;
						case("Volle Höhe"):
						{
							// Volle Höhe stores 3 and applies FITHEIGHT in the same way.
							StateButtonTool stateButton = (ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Volle Höhe"] as StateButtonTool);
							this.ultraToolbarsManager1.BeginUpdate();
							if(stateButton.Checked)
							{
								_UserContext.Data.UAViewSTD = 3;
								curDocViewer.StandardViewFilter = StandardView.FITHEIGHT;
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Volle Breite"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Alles Zeigen"] as StateButtonTool).InitializeChecked(false);
								stateButton.InitializeChecked(true);
								this.docViewerHelper.SetAllCompoundToFilterStandard(StandardView.FITHEIGHT);
							}
							this.ultraToolbarsManager1.EndUpdate();
						}
							break;
						case "Beliebiger Winkel":
							// These image operations delegate to the viewer's own commands and
							// need no parameters from the click.
							curDocViewer.Rotate();
							break;
						case "Scheren":
							curDocViewer.ImageShear();
							break;
						case "Entzerren":
						{
							// Deskewing runs under the wait cursor, which is restored once the
							// viewer call returns.
							SetWaitCursor();
							curDocViewer.DeskewExtendend();
							
							SetDefaultCursor();
						}
							break;
						case "Glätten":
							curDocViewer.Smooth();
							break;
						case "Autotrim":
							curDocViewer.AutoTrim();
							break;
						case "Größe ändern":
							curDocViewer.ResizeImage();
							break;
						case "Normal":
							// "Normal" sets StandardViewFilter, while the window, height and width
							// entries below set ViewFilter instead, so they change the current
							// view rather than the default view.
							curDocViewer.StandardViewFilter = StandardView.NORMAL;
							break;
						case "Fenstergröße":
							curDocViewer.ViewFilter = StandardView.STRETCH;
							break;
						case "Höhe":
							curDocViewer.ViewFilter = StandardView.FITHEIGHT;
							break;
						case "Breite":
							curDocViewer.ViewFilter = StandardView.FITWIDTH;
							break;
						case "Speichern":
							// Saves the file currently shown in the active viewer.
							curDocViewer.SaveCurrentFile();
							break;
						#endregion
						#region Bitonale Darstellung
						case "BitonalNormal":
							//Darstellung Normal
							if((ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalNormal"] as StateButtonTool).Checked)
							{
								//Filterung auf die originale Version zum erzeugen
								curDocViewer.BitonalFilter = Dralalio.Common.Bitonal.NORMAL;
								// The bitonal buttons form an exclusive group whose choice is
								// stored in UAViewBITONAL. NORMAL stores 1, BLACK stores 2 and
								// GRAYSCALE stores 3, and each choice is applied to the active
								// viewer and to all compound viewers.
								_UserContext.Data.UAViewBITONAL = 1;
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalGraustufen"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalSchwarz"] as StateButtonTool).InitializeChecked(false);
								this.docViewerHelper.SetAllCompoundBitonalFilter(Bitonal.NORMAL);
							}
							break;
						case "BitonalGraustufen":
							//Darstellung in Graustufen
							if((ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalGraustufen"] as StateButtonTool).Checked)
							{
								//Filterung auf Graustufen zum anzeigen
								curDocViewer.BitonalFilter = Dralalio.Common.Bitonal.GRAYSCALE;
								// Grayscale stores 3 and unchecks the normal and black buttons.
								_UserContext.Data.UAViewBITONAL = 3;
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalNormal"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalSchwarz"] as StateButtonTool).InitializeChecked(false);
								this.docViewerHelper.SetAllCompoundBitonalFilter(Bitonal.GRAYSCALE);
							}
							break;
						case "BitonalSchwarz":
							//Darstellung in schwarz-weiß
							if((ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalSchwarz"] as StateButtonTool).Checked)
							{
								//Filterung auf Bitonal zum anzeigen
								curDocViewer.BitonalFilter = Dralalio.Common.Bitonal.BLACK;
								// Black-and-white stores 2 and unchecks the other two buttons.
								_UserContext.Data.UAViewBITONAL = 2;
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalNormal"] as StateButtonTool).InitializeChecked(false);
								(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools["BitonalGraustufen"] as StateButtonTool).InitializeChecked(false);
							}
							// This call sits outside the Checked test, so BLACK is applied to all
							// compound viewers on every click of this button, whether it was
							// checked or unchecked.
							this.docViewerHelper.SetAllCompoundBitonalFilter(Bitonal.BLACK);
							break;
						case "PaletteFixed":
							//Farbpalette für Graustufenvisualisierung Fix setzen
							curDocViewer.SetPaletteFixed();
							break;
						case "PaletteNetscape":
							//Farbpalette für Graustufenvisualisierung Netscape setzen
							curDocViewer.SetPaletteNetscape();
							break;
						#endregion
					}
				}
			}
			#endregion

		}
	}
}
