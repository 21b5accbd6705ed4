/*
 * A window that loads workflows from the approve service, binds them to lvWorkflows and lets the
 * user activate, deactivate, flag, delete, export and import them. wfItems always holds the full
 * list from UpdateItemSource, while ApplyFilterOnView binds a filtered copy built from it, so the
 * list view and wfItems can be different objects. Most actions fetch a fresh _uas through
 * WorkflowManager.GetApproveService before calling the service. After a delete, import or F5
 * refresh the list is reloaded and the filter applied again. The selected item drives
 * SetStateButtons, which decides which buttons are usable.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using UAManagement.Server;
using Dralalio;
using Dralalio.ApproveService;
using Dralalio.Workflow.Designer.ImportExport;
using System.Linq;
using System.Data;
using Ionic.Zip;
using UAManagement.Serializer;
using Microsoft.Win32;
using Dralalio.Workflow.Designer;

namespace Dralalio.Workflow.Designer.WorkflowVerwaltung
{
    using WFPoolItemInfo = Dralalio.ApproveService.WFPoolItemInfo;
    using WFPoolItemInfoExt = Dralalio.ApproveService.WFPoolItemInfoExt;
	/// <summary>
	/// Interaktionslogik für DlgManageWorkflows.xaml
	/// </summary>
	public partial class DlgManageWorkflows : Window
	{
		#region Felder

		/// <summary>
		/// Full unfiltered list from the last reload; ApplyFilterOnView always filters from this,
		/// and Workflows exposes it.
		/// </summary>
		CManageWorkflowEntity wfItems;
		OdbcConnection _con;
		private ServerInfo _serverInfo;
		/// <summary>
		/// Stays null when the constructor's service check fails, but UpdateItemSource assigns it
		/// on every reload anyway.
		/// </summary>
		IApproveService _uas = null;
		/// <summary>
		/// Sent along in the export request and also decides whether per-workflow export problems
		/// stop the export.
		/// </summary>
		bool _bIgnoreErrorsOnExport;

		/// <summary>
		/// Attached to lvWorkflows in the constructor; its default sorting is only applied once the
		/// window has loaded.
		/// </summary>
		WF4Designer.GridViewColumnSorter _sorter = null;

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Returns the full list, not the filtered collection the list view may currently show.
		/// </summary>
		public CManageWorkflowEntity Workflows
		{
			get { return wfItems; }
		}

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Fields are set before InitializeComponent, and the list is loaded after it because
		/// lvWorkflows only exists once the XAML is built.
		/// </summary>
		public DlgManageWorkflows(OdbcConnection con, UAManagement.Server.ServerInfo serverInfo, bool bIgnoreErrorsOnExport)
		{
			_con = con;
			_serverInfo = serverInfo;
			_bIgnoreErrorsOnExport = bIgnoreErrorsOnExport;

			// The service is only fetched when the check succeeds; otherwise _uas stays null until
			// UpdateItemSource runs.
			if (WorkflowManager.CheckWorkflowService(_serverInfo))
			{
				_uas = WorkflowManager.GetApproveService(_serverInfo);
			}

			InitializeComponent();

			// UpdateItemSource returns an empty list on failure, so the window still opens, just
			// with no rows.
			wfItems = new CManageWorkflowEntity(UpdateItemSource().ToArray(), _serverInfo);
			lvWorkflows.ItemsSource = wfItems;

			_sorter = new WF4Designer.GridViewColumnSorter(lvWorkflows);
			// SetStateButtons derives the system-workflow enable state as the inverse of activate,
			// so passing false here enables btnSystemWorkflow; the next line disables it again
			// until a row is selected.
			SetStateButtons(false, false, false, false, false);
			btnSystemWorkflow.IsEnabled = false;
			btnExport.IsEnabled = false;

			// Selecting the first row lets the selection logic replace the all-disabled button
			// states with ones that fit that row.
			if (lvWorkflows.Items.Count > 0)
			{
				lvWorkflows.SelectedIndex = 0;
			}

			txtFilter.Focus();


			btnInaktiv.ToolTip = "Ein deaktivierter Workflow wird in der Auswahlliste nicht angezeigt,\nund kann somit nicht mehr gestartet werden.";
			btnActivate.ToolTip = "Ein aktivierter Workflow wird in der Auswahlliste angezeigt.";
			btnDelete.ToolTip = "Löscht den ausgewählten Workflow.";
			btnExport.ToolTip = "Exportiert den ausgewählten Workflow.";
			btnImport.ToolTip = "Importiert ein Workflowpaket.";
			btnSystemWorkflow.ToolTip = "Kennzeichnet den ausgewählten Workflow als Systemworkflow.\nEin Systemworkflow wird in der Auswahlliste nicht angezeigt,\nund kann somit nicht mehr gestartet werden.";
			btnWEPruefung.ToolTip = "Kennzeichnet den ausgewählten Workflow für die Prüfung des Wareneingangs.\nBeim Genehmigen eines Workflows wird ein Hinweis angezeigt, falls die Zuordnungssumme nicht mit dem Rechnungsbetrag übereinstimmt.";

			// Tooltips must also show on disabled buttons, because they explain when a button can
			// be used.
			btnInaktiv.SetValue(ToolTipService.ShowOnDisabledProperty, true);
			btnActivate.SetValue(ToolTipService.ShowOnDisabledProperty, true);
			btnDelete.SetValue(ToolTipService.ShowOnDisabledProperty, true);
			btnExport.SetValue(ToolTipService.ShowOnDisabledProperty, true);
			btnImport.SetValue(ToolTipService.ShowOnDisabledProperty, true);
			btnSystemWorkflow.SetValue(ToolTipService.ShowOnDisabledProperty, true);

			// Default sorting waits until Loaded, when the list view has been laid out.
			this.Loaded += Window_Loaded;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			_sorter.SetDefaultSorting();
		}

		/// <summary>
		/// Sorts by the clicked column header through the shared sorter.
		/// </summary>
		private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
		{
			var headerName = sender as GridViewColumnHeader;
			_sorter.SortColumn(headerName);
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Gets a fresh service and asks it for all workflows; any exception from that call shows a
		/// warning and yields an empty list instead of propagating.
		/// </summary>
		private List<WFPoolItemInfoExt> UpdateItemSource()
		{
			var result = new List<WFPoolItemInfoExt>();


			_uas = WorkflowManager.GetApproveService(_serverInfo);

			try
			{
				var helper = _uas.WFD_GetAllWorkflows470();
				result.AddRange(helper);
			}
			catch (Exception ex)
			{
				MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
			}

			return result;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Only marks the selected item inactive and writes it back into the bound collection at
		/// its index; nothing is sent to the service here. Then the buttons are recomputed, e.g.
		/// INACTIV true with 0 running instances gives activate on, delete on, deactivate off, and
		/// system/WE buttons off.
		/// </summary>
		private void btnInaktiv_Click(object sender, RoutedEventArgs e)
		{
			var selItem = GetSelectedWorkflowItem();
			var iSelIndex = lvWorkflows.SelectedIndex;
			var tmpItems = (CManageWorkflowEntity)lvWorkflows.ItemsSource;

			if (selItem != null)
			{
				selItem.INACTIV = true;
				tmpItems[iSelIndex] = selItem;
				lvWorkflows.SelectedIndex = iSelIndex;
				SetStateButtons(selItem.INACTIV, (selItem.RUNNING_INSTANCES == 0 && selItem.INACTIV), !selItem.INACTIV, selItem.SYSTEM_WORKFLOW, selItem.WEPruefung);
			}

		}

		/// <summary>
		/// Mirror of btnInaktiv_Click: clears INACTIV locally, so activate and delete turn off and
		/// deactivate, system-workflow and WE buttons turn on.
		/// </summary>
		private void btnActivate_Click(object sender, RoutedEventArgs e)
		{
			var selItem = GetSelectedWorkflowItem();
			var iSelIndex = lvWorkflows.SelectedIndex;
			var tmpItems = (CManageWorkflowEntity)lvWorkflows.ItemsSource;

			if (selItem != null)
			{
				selItem.INACTIV = false;
				tmpItems[iSelIndex] = selItem;
				lvWorkflows.SelectedIndex = iSelIndex;
				SetStateButtons(selItem.INACTIV, (selItem.RUNNING_INSTANCES == 0 && selItem.INACTIV), !selItem.INACTIV, selItem.SYSTEM_WORKFLOW, selItem.WEPruefung);
			}
		}

		/// <summary>
		/// Copies the fields the service calls need into a plain pool item; extended fields such as
		/// RUNNING_INSTANCES, REVISION and WEPruefung are not copied.
		/// </summary>
		private WFPoolItemInfo GetWFPoolItemInfoFromWFPoolItemInfoExt(WFPoolItemInfoExt selItem)
		{
			return new WFPoolItemInfo()
			{
				INACTIV = selItem.INACTIV,
				SYS_ID = selItem.SYS_ID,
				SYSTEM_WORKFLOW = selItem.SYSTEM_WORKFLOW,
				TEMPLATE_ID = selItem.TEMPLATE_ID,
				TEMPLATE_NAME = selItem.TEMPLATE_NAME,
				WFNAME = selItem.WFNAME,
				XAML = selItem.XAML
			};
		}

		/// <summary>
		/// The delete button is only enabled for inactive workflows without running instances, but
		/// that count comes from the last reload.
		/// </summary>
		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			var itemsTmp = (CManageWorkflowEntity)lvWorkflows.ItemsSource;
			var selItem = GetSelectedWorkflowItem();
			if (!WorkflowManager.CheckWorkflowService(_serverInfo))
			{
				MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			_uas = WorkflowManager.GetApproveService(_serverInfo);
			// Asks the server for the current running-instance count instead of trusting the
			// cached list value; if instances are running, the list is reloaded to show the fresh
			// state and the delete is refused.
			var poolTmp = _uas.WFD_GetWorkflow(selItem.SYS_ID);
			if (poolTmp.RUNNING_INSTANCES == 0)
			{
				DeleteWorkflow(selItem);
			}
			else
			{
				wfItems = new CManageWorkflowEntity(UpdateItemSource().ToArray(), _serverInfo);
				lvWorkflows.ItemsSource = wfItems;
				ApplyFilterOnView();
				MessageBox.Show("Der Workflow hat noch laufende Instanzen und kann nicht gelöscht werden.", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);

			}
		}

		/// <summary>
		/// Builds a confirmation text from the version count, running revisions, account
		/// assignments and the standard-workflow flag, then asks the user. It uses either
		/// DlgDeleteWorkflow, offering all versions or only the last, or a plain OK/Cancel box, and
		/// reloads the list after a confirmed delete.
		/// </summary>
		private void DeleteWorkflow(WFPoolItemInfoExt selItem)
		{
			if (selItem != null)
			{
				if (!WorkflowManager.CheckWorkflowService(_serverInfo))
				{
					MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
					return;
				}

				_uas = WorkflowManager.GetApproveService(_serverInfo);

				var bHasRevision = false;

				UAManagement.IntResult versionCount = null;
				versionCount = _uas.WFD_GetVersionCount(selItem.WFNAME);

				string sMessageBoxText = "";
				var hasRunningRevisions = _uas.HasWorkflowRunningRevisions(selItem.WFNAME);
				// bHasRevision is true only when no revision is running, both queries succeeded
				// and more than one version exists. Example: 3 versions and none running selects
				// the "further versions" text; 1 version selects the plain name text.
				if (!hasRunningRevisions.Result && hasRunningRevisions.Error == null &&
					 versionCount != null && versionCount.Result > 1 &&
					 versionCount.Error == null)
				{
					sMessageBoxText = $"Es existieren noch weitere Versionen des Workflows \"{selItem.WFNAME}\".";
					bHasRevision = true;
				}
				else
				{
					sMessageBoxText = $"Workflow \"{selItem.WFNAME}\".";
					bHasRevision = false;
				}

				var sExtentionMessage = "";
				WFPoolItemInfo poolItem = GetWFPoolItemInfoFromWFPoolItemInfoExt(selItem);

				var kontoAssignCount = _uas.WFD_WorkflowPoolItem_GetKontoAssignments(poolItem);
				var imgFlag = MessageBoxImage.Question;
				// Any assignment switches the icon to exclamation, but the assignment note itself
				// is only added when bHasRevision is set or exactly one version exists.
				if (kontoAssignCount.Error == null && kontoAssignCount.Result > 0)
				{
					if (bHasRevision || versionCount.Result == 1)
					{
						// Grammar split: a count of 1 uses the singular account wording, 2 or more
						// the plural.
						if (kontoAssignCount.Result > 1)
						{
							sExtentionMessage = $"Der Workflow ist bei {kontoAssignCount.Result} Konten zugeordnet.";
						}
						else
						{
							sExtentionMessage = $"Der Workflow ist bei {kontoAssignCount.Result} Konto zugeordnet.";
						}
					}

					imgFlag = MessageBoxImage.Exclamation;
				}
				else if (kontoAssignCount.Error != null)
				{
					// A failed assignment query aborts the whole deletion before the user is asked
					// anything.
					MessageBox.Show($"Fehler beim Abfragen der Konto Zuordnungen.\n\nDetails:\n{kontoAssignCount.Error.ErrorMsg}", "Workflow löschen", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					return;
				}

				// The standard-workflow note is appended to the same extension text so both
				// reasons appear under one warning.
				var standardWorkflow = _uas.IsStandardWorkflow(poolItem);
				if (standardWorkflow.Error == null && standardWorkflow.Result)
				{
					if (bHasRevision || versionCount.Result == 1)
					{
						sExtentionMessage += $"\n\tDer Workflow ist ein Standardworkflow.";
					}
				}

				// With several deletable versions the warning says the assignments go when all
				// versions are deleted; with a single version it says they are removed.
				if (bHasRevision || versionCount.Result == 1)
				{
					if ((standardWorkflow.Result || kontoAssignCount.Result > 0) && bHasRevision)
					{
						sMessageBoxText += $"\n\nAchtung :\n\t{sExtentionMessage}\n\nDie Zuordnungen werden beim Löschen aller Versionen entfernt.";
					}
					else if (standardWorkflow.Result || kontoAssignCount.Result > 0)
					{
						if (!bHasRevision)
						{
							sMessageBoxText += $"\n\nAchtung :\n\t{sExtentionMessage}\n\nDie Zuordnungen werden entfernt.";
						}
					}
				}

				// Multi-version case: DlgDeleteWorkflow returns its choice through DeleteOption
				// after the modal dialog closes.
				if (bHasRevision)
				{
					sMessageBoxText += "\n\nWollen Sie mit dem Löschen fortfahren ?";
					DlgDeleteWorkflow dlg = new DlgDeleteWorkflow(sMessageBoxText) { Owner = this };
					dlg.ShowDialog();

					switch (dlg.DeleteOption)
					{
						case DlgDeleteWorkflow.WorkflowDeleteOption.ALL_VERSIONS:
							Dictionary<WFPoolItemInfoExt, string> wfDeleteFailed = new Dictionary<WFPoolItemInfoExt, string>();
							// All revisions are checked for running instances before any is
							// deleted, so one running revision cancels the whole operation and
							// nothing is removed.
							var allRevisions = _uas.GetAllRevisions(selItem.WFNAME);
							var workflowsWithRunningInstances = allRevisions.Where((c) => { return c.RUNNING_INSTANCES > 0; }).ToArray();
							if (workflowsWithRunningInstances.Count() > 0)
							{
								List<string> wfWithRunningInstance = new List<string>();

								foreach (var wfRunning in workflowsWithRunningInstances)
								{
									wfWithRunningInstance.Add($"{wfRunning.WFNAME} - Version {wfRunning.REVISION}");
								}

								MessageBox.Show($"Alle Workflow-Versionen können nicht gelöscht werden.\n\nFolgende Workflows weisen noch laufende Instanzen auf : \n\t{string.Join("\n\t", wfWithRunningInstance.ToArray())}\n\nDer Vorgang wird abgebrochen.", "Workflow löschen", MessageBoxButton.OK, MessageBoxImage.Stop);
								return;
							}
							foreach (var revision in allRevisions)
							{
								var wfPoolItem = GetWFPoolItemInfoFromWFPoolItemInfoExt(revision);
								// Each revision is deleted separately under the current Windows
								// user name; a failure is recorded and the loop goes on with the
								// remaining revisions.
								var deleteSuccessfull = _uas.WFD_WorkflowPoolItem_Delete(Environment.UserName, wfPoolItem);
								if (!deleteSuccessfull.Result)
								{
									// Stores an empty text when the service reports failure
									// without an error object.
									wfDeleteFailed.Add(revision, deleteSuccessfull.Error == null ? "" : deleteSuccessfull.Error.ErrorMsg);
								}
							}

							// All failures are reported together in one message, each with name,
							// version and error text.
							if (wfDeleteFailed.Count > 0)
							{
								string s = "Beim Löschen der folgenden Workflows ist ein Fehler aufgetreten : ";
								foreach (var wfFailItem in wfDeleteFailed)
								{
									s += $"\n\t{wfFailItem.Key.WFNAME} - Version {wfFailItem.Key.REVISION}\n\t\tFehler : {wfFailItem.Value}";
								}
								MessageBox.Show(s, "Workflow löschen", MessageBoxButton.OK, MessageBoxImage.Stop);
							}
							break;
						case DlgDeleteWorkflow.WorkflowDeleteOption.LAST_VERSION:
							DeleteLastVersion(selItem);
							break;
						// Cancel returns before the reload below, so the list stays as it is.
						case DlgDeleteWorkflow.WorkflowDeleteOption.CANCEL:
							return;

					}
				}
				else
				{


					// Single-version (or running-revisions) case: a plain OK/Cancel box using the
					// icon chosen above.
					sMessageBoxText += "\n\nWollen Sie mit dem löschen fortfahren ?";

					// Closing an OKCancel message box counts as Cancel, so dismissing it also
					// leaves without deleting.
					switch (MessageBox.Show(sMessageBoxText, "Workflow löschen", MessageBoxButton.OKCancel, imgFlag))
					{
						case MessageBoxResult.OK:
							DeleteLastVersion(selItem);
							break;
						case MessageBoxResult.Cancel:
							return;


					}
				}

				// Reached only after a confirmed choice; the list is rebuilt from the server and
				// the filter reapplied, which drops the selection, hence the reselect of row 0.
				wfItems = new CManageWorkflowEntity(UpdateItemSource().ToArray(), _serverInfo);
				lvWorkflows.ItemsSource = wfItems;
				ApplyFilterOnView();

				if (lvWorkflows.Items.Count > 0)
				{
					lvWorkflows.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Removes the item from the bound collection, then loads the newest remaining revision of
		/// the same name and updates it on the server with INACTIV false. Always returns true;
		/// callers ignore the result.
		/// </summary>
		private bool DeleteLastVersion(WFPoolItemInfoExt poolItem)
		{
			(lvWorkflows.ItemsSource as CManageWorkflowEntity).Remove(poolItem);
			// When the service returns null, no revision is updated.
			var wfItem = _uas.GetLastRevisionsFromName(poolItem.WFNAME);
			if (wfItem != null)
			{
				WFPoolItemInfo tmpItemInfo = new WFPoolItemInfo();
				tmpItemInfo.INACTIV = false;
				tmpItemInfo.SYS_ID = wfItem.SYS_ID;
				tmpItemInfo.SYSTEM_WORKFLOW = wfItem.SYSTEM_WORKFLOW;
				tmpItemInfo.TEMPLATE_ID = wfItem.TEMPLATE_ID;
				tmpItemInfo.TEMPLATE_NAME = wfItem.TEMPLATE_NAME;
				tmpItemInfo.WFNAME = wfItem.WFNAME;
				tmpItemInfo.XAML = wfItem.XAML;
				_uas.WFD_WorkflowPoolItem_Update(tmpItemInfo);
			}
			return true;
		}

		/// <summary>
		/// System-workflow and WE buttons follow the inverse of activate, so they are only usable
		/// for active workflows; their checked states mirror the item's flags.
		/// </summary>
		private void SetStateButtons(bool bStateActivate, bool bStateDelete, bool bStateInactivate, bool bStateSystemWorkflow, bool bStateWePruefung)
		{
			btnActivate.IsEnabled = bStateActivate;
			btnDelete.IsEnabled = bStateDelete;
			btnInaktiv.IsEnabled = bStateInactivate;
			btnSystemWorkflow.IsEnabled = !btnActivate.IsEnabled;
			btnSystemWorkflow.IsChecked = bStateSystemWorkflow;
			btnWEPruefung.IsEnabled = !btnActivate.IsEnabled;
			btnWEPruefung.IsChecked = bStateWePruefung;
		}

		/// <summary>
		/// Recomputes button states from the selected row; with no selection every state button and
		/// export are disabled.
		/// </summary>
		private void lvWorkflows_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var selItem = GetSelectedWorkflowItem();
			if (selItem != null)
			{
				Console.WriteLine("Selected Item : {0}", selItem.WFNAME);
				SetStateButtons(selItem.INACTIV, (selItem.RUNNING_INSTANCES == 0 && selItem.INACTIV), !selItem.INACTIV, selItem.SYSTEM_WORKFLOW, selItem.WEPruefung);
			}
			else
			{
				SetStateButtons(false, false, false, false, false);
				btnSystemWorkflow.IsEnabled = false;
				btnExport.IsEnabled = false;
			}

			if (selItem != null)
			{
				// Export needs a template id; rows without one count as generated workflows, which
				// the export path also refuses.
				if (string.IsNullOrWhiteSpace(selItem.TEMPLATE_ID))
				{
					btnExport.IsEnabled = false;
				}
				else
				{
					btnExport.IsEnabled = true;
				}
			}


		}

		/// <summary>
		/// Returns null both when nothing is selected and when the selected item is not a
		/// WFPoolItemInfoExt.
		/// </summary>
		private WFPoolItemInfoExt GetSelectedWorkflowItem()
		{
			WFPoolItemInfoExt result = null;

			if (lvWorkflows.SelectedItem != null)
			{
				result = lvWorkflows.SelectedItem as WFPoolItemInfoExt;
			}

			return result;
		}

		/// <summary>
		/// Always filters from wfItems, not from the current view, so narrowing and widening the
		/// filter both work. Matching is a case-insensitive substring test on WFNAME or
		/// TEMPLATE_NAME, e.g. "inv" matches "Invoice". A new collection is bound each time, so
		/// callers must restore the selection.
		/// </summary>
		private void ApplyFilterOnView()
		{
			List<WFPoolItemInfoExt> tmpWorkflows = new List<WFPoolItemInfoExt>();
			CManageWorkflowEntity tmpCollection = null;
			if (string.IsNullOrWhiteSpace(txtFilter.Text))
			{
				tmpWorkflows.AddRange(wfItems);
			}
			else
			{
				tmpWorkflows = wfItems.Where((c) => { return c.WFNAME.ToUpper().Contains(txtFilter.Text.ToUpper()) || c.TEMPLATE_NAME.ToUpper().Contains(txtFilter.Text.ToUpper()); }).ToList();
			}

			tmpCollection = new CManageWorkflowEntity(tmpWorkflows.ToArray(), _serverInfo);
			lvWorkflows.ItemsSource = tmpCollection;

		}

		/// <summary>
		/// F5 reloads and restores the previous index, not the item; if rows were added or removed,
		/// that index can point to another workflow.
		/// </summary>
		private void lvWorkflows_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.F5)
			{
				var iSelIndex = lvWorkflows.SelectedIndex;
				wfItems = new CManageWorkflowEntity(UpdateItemSource().ToArray(), _serverInfo);
				lvWorkflows.ItemsSource = wfItems;
				ApplyFilterOnView();
				lvWorkflows.SelectedIndex = iSelIndex;
				var selItem = GetSelectedWorkflowItem();

				if (selItem != null)
				{
					Console.WriteLine("Selected Item : {0}", selItem.WFNAME);
					SetStateButtons(selItem.INACTIV, (selItem.RUNNING_INSTANCES == 0 && selItem.INACTIV), !selItem.INACTIV, selItem.SYSTEM_WORKFLOW, selItem.WEPruefung);
				}
			}
			else if (e.Key == System.Windows.Input.Key.Delete)
			{
				var itemTmp = (CManageWorkflowEntity)lvWorkflows.ItemsSource;
				var selItem = GetSelectedWorkflowItem();
				// The Delete key uses the same condition that enables the delete button, because
				// keyboard input bypasses the button state.
				if (selItem != null && selItem.INACTIV && selItem.RUNNING_INSTANCES == 0)
				{
					DeleteWorkflow(selItem);
				}
			}
		}

		/// <summary>
		/// The toggle has already flipped IsChecked when Click fires. Both checking and unchecking
		/// are refused while the workflow has account assignments or is a standard workflow, and
		/// any query error or exception stops the action.
		/// </summary>
		private void btnSystemWorkflow_Click(object sender, RoutedEventArgs e)
		{
			if (WorkflowManager.CheckWorkflowService(_serverInfo))
			{
				_uas = WorkflowManager.GetApproveService(_serverInfo);
				var selItem = GetSelectedWorkflowItem();
				WFPoolItemInfo poolItem = GetWFPoolItemInfoFromWFPoolItemInfoExt(selItem);
				try
				{
					var kontoAssignCount = _uas.WFD_WorkflowPoolItem_GetKontoAssignments(poolItem);
					List<string> statiButton = new List<string>();
					if (kontoAssignCount.Error == null && kontoAssignCount.Result > 0)
					{
						if (kontoAssignCount.Result > 1)
						{
							statiButton.Add($"Der Workflow ist bei {kontoAssignCount.Result} Konten zugeordnet.");
						}
						else
						{ 
							statiButton.Add($"Der Workflow ist bei {kontoAssignCount.Result} Konto zugeordnet.");
						}
					}
					else if (kontoAssignCount.Error != null)
					{
						MessageBox.Show($"Fehler beim Abfragen der Konto Zuordnungen.\n\nDetails:\n{kontoAssignCount.Error.ErrorMsg}", "Workflow löschen", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}

					var standardWorkflow = _uas.IsStandardWorkflow(poolItem);

					if (standardWorkflow.Error == null && standardWorkflow.Result)
					{
						statiButton.Add("Workflow ist ein Standard-Workflow");
					}
					else if (standardWorkflow.Error != null)
					{
						MessageBox.Show($"Fehler beim Abfragen der Zuordnungen des Standard-orkflows.\n\nDetails:\n{standardWorkflow.Error.ErrorMsg}", "Workflow löschen", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}

					if (statiButton.Count > 0)
					{
						MessageBox.Show($"Der Workflow kann nicht als System-Workflow gekennzeichnet werden.\n\nDetails :\n\t{string.Join("\n\t", statiButton.ToArray())}", "System-Workflow", MessageBoxButton.OK, MessageBoxImage.Information);
						// Flips the toggle back so its visual state matches the unchanged flag.
						btnSystemWorkflow.IsChecked = !btnSystemWorkflow.IsChecked;
						return;
					}

				}
				catch (Exception ex)
				{
					MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
					return;
				}
			}
			else
			{
				MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}
			// IsChecked is nullable; anything but true is treated as unchecked.
			if (btnSystemWorkflow.IsChecked == true)
			{
				ToggleSystemWorkflow(true);
			}
			else
			{
				ToggleSystemWorkflow(false);
			}
		}

		private void btnSystemWorkflow_Unchecked(object sender, RoutedEventArgs e)
		{
		}

		private void btnSystemWorkflow_Checked(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Sets SYSTEM_WORKFLOW only on the local item, writes it back at the same index and
		/// restores the selection, like the activate/deactivate handlers.
		/// </summary>
		private void ToggleSystemWorkflow(bool bState)
		{
			var selItem = GetSelectedWorkflowItem();
			var iSelIndex = lvWorkflows.SelectedIndex;
			var tmpItems = (CManageWorkflowEntity)lvWorkflows.ItemsSource;

			if (selItem != null)
			{
				selItem.SYSTEM_WORKFLOW = bState;
				tmpItems[iSelIndex] = selItem;
				lvWorkflows.SelectedIndex = iSelIndex;
				SetStateButtons(selItem.INACTIV, (selItem.RUNNING_INSTANCES == 0 && selItem.INACTIV), !selItem.INACTIV, selItem.SYSTEM_WORKFLOW, selItem.WEPruefung);
			}

		}

		/// <summary>
		/// Builds an export request from the selected item and asks the service for a package.
		/// Per-workflow problems stop the export unless errors are to be ignored; otherwise the
		/// package error code decides between saving the stream to a file and showing an error.
		/// </summary>
		private void btnExport_Click(object sender, RoutedEventArgs e)
		{
			var selItem = GetSelectedWorkflowItem();

			if (selItem == null)
			{
				return;
			}

			if (WorkflowManager.CheckWorkflowService(_serverInfo))
			{
				ExportWorkflowPackageRequest request = new ExportWorkflowPackageRequest();
				WFPoolItemInfo poolItem = new WFPoolItemInfo();
				poolItem.INACTIV = selItem.INACTIV;
				poolItem.SYS_ID = selItem.SYS_ID;
				poolItem.SYSTEM_WORKFLOW = selItem.SYSTEM_WORKFLOW;
				poolItem.TEMPLATE_ID = selItem.TEMPLATE_ID;
				poolItem.TEMPLATE_NAME = selItem.TEMPLATE_NAME;
				poolItem.WFNAME = selItem.WFNAME;
				poolItem.XAML = selItem.XAML;
				request.PoolItem = poolItem;

				// Checked after the request is built but before any service call, so generated
				// workflows never reach the server.
				if (string.IsNullOrWhiteSpace(selItem.TEMPLATE_ID))
				{
					MessageBox.Show($"Generierte Workflows können nicht exportiert werden.", "Export", MessageBoxButton.OK, MessageBoxImage.Information);
					return;
				}

				request.bIgnoreErrors = _bIgnoreErrorsOnExport;

				_uas = WorkflowManager.GetApproveService(_serverInfo);
				try
				{
					var packageInfo = _uas.GetWorkflowExportPackage(request);
				var workflowsWithErrors = packageInfo.WorkflowInfo.Where((c) => { return c.EntryTyp != EntryType.Success; }).ToArray();
					// The error list is built from every workflow in the package, including
					// successful ones, so the message shows the whole package.
					if (workflowsWithErrors != null && workflowsWithErrors.Length > 0 && !_bIgnoreErrorsOnExport)
					{
						List<string> s = new List<string>();
						foreach (var workflow in packageInfo.WorkflowInfo)
						{
							s.Add($"{workflow.WorkflowName}\n\t{string.Join("\n\t", workflow.Message)}");
						}

						MessageBox.Show($"Bei folgendem Workflow ist ein Problem aufgetreten :\n\n{string.Join("\n", s.ToArray())}", "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Information);
						return;
					}
					else
					{
					ExportPackageInfoError? iError = packageInfo.Error.PackageInfoError;

					// Assumes the error object always carries a code; NONE means the stream can be
					// saved.
					switch (iError.Value)
					{
						case ExportPackageInfoError.NONE:
							var dlgSave = new Microsoft.Win32.SaveFileDialog();
							dlgSave.DefaultExt = ".uddwf";
							dlgSave.Filter = "Workflow Austauschformat (.uddwf)|*.uddwf";
							var result = dlgSave.ShowDialog(this);

							if (result == true)
							{
								using (FileStream fileStream = new FileStream(dlgSave.FileName, FileMode.Create, FileAccess.Write))
								{
									// Copies in 60 KB blocks (61440 bytes) until Read returns 0,
									// e.g. 150000 bytes arrive as 61440, 61440, 27120 and then 0.
									int bufferSize = 1024 * 60;
									byte[] bytes = new byte[bufferSize];

									while (true)
									{
										int bytesRead = packageInfo.FileByteStream.Read(bytes, 0, bufferSize);
										if (bytesRead == 0)
											break;

										fileStream.Write(bytes, 0, bytesRead);
									}
									fileStream.Close();
								}

								MessageBox.Show($"Workflowpaket \"{dlgSave.FileName}\" wurde erfolgreich gespeichert.", "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Information);

							}
							break;
						case ExportPackageInfoError.COPY_TEMPLATE:
						case ExportPackageInfoError.COPY_WORKFLOW:
						case ExportPackageInfoError.CREATE_TMDIR:
						case ExportPackageInfoError.NO_GROUPS:
						case ExportPackageInfoError.NOT_SUPPORTED:
							iError = packageInfo.Error.PackageInfoError;
							var sError = GetErrorString(iError.Value);
							MessageBox.Show($"Fehler beim erstellen des Workflowpakets.\n\nFehler : {sError}\n\n{packageInfo.Error.ErrorMessage}", "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Stop);
							break;
					}
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
				}
			}
			else
			{ 
				MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}
		}

		/// <summary>
		/// Maps an export error code to a German message; NONE yields an empty string and unlisted
		/// codes yield a generic text.
		/// </summary>
		private string GetErrorString(ExportPackageInfoError exportPackageInfoError)
		{
			string sError = string.Empty;

			switch (exportPackageInfoError)
			{
				case ExportPackageInfoError.COPY_TEMPLATE:
					sError = "Fehler beim Kopieren der Template.";
					break;
				case ExportPackageInfoError.COPY_WORKFLOW:
					sError = "Fehler beim Kopieren des Workflows.";
					break;
				case ExportPackageInfoError.CREATE_TMDIR:
					sError = "Fehler beim Erstellen vom Aufbereitungsordners.";
					break;
				case ExportPackageInfoError.NO_GROUPS:
					sError = "Der zu exportierende Workflow enthält keine Gruppenablagen.";
					break;
				case ExportPackageInfoError.NOT_SUPPORTED:
					sError = "Exportieren von diesem Workflow wird nicht unterstützt.";
					break;
				case ExportPackageInfoError.CREATE_EXPORT_XML:
					sError = "Fehler beim Erstellen der Austausch-XML.";
					break;
				case ExportPackageInfoError.PACKAGE_CREATION:
					sError = "Fehler beim Erstellen des Pakets.";
					break;
				case ExportPackageInfoError.TEMPLATE_DATA:
					sError = "Fehler beim Ermitteln der Templatedaten.";
					break;
				case ExportPackageInfoError.NONE:
					break;
				default:
					sError = "Unbekannter Fehler.";
					break;
			}

			return sError;
		}

		/// <summary>
		/// Unpacks the chosen package into a fresh temp folder, reads its export XML and compares
		/// the contained data template with one of the same name on the server. The user then picks
		/// workflows and a template option, and ImportProgress runs the import with the original
		/// file name before the list is reloaded.
		/// </summary>
		private void btnImport_Click(object sender, RoutedEventArgs e)
		{
			if (!WorkflowManager.CheckWorkflowService(_serverInfo))
			{
				MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			var dlgSave = new Microsoft.Win32.OpenFileDialog();
			dlgSave.DefaultExt = ".uddwf";
			dlgSave.Filter = "Workflow Austauschformat (.uddwf)|*.uddwf";
			var result = dlgSave.ShowDialog(this);

			if (result == true)
			{
				_uas = WorkflowManager.GetApproveService(_serverInfo);
				ImportWorkflowPackageInfo iwpi = new ImportWorkflowPackageInfo();
				iwpi.ImportTemplateOption = ImportWorkflowTemplateOption.NONE;
				FileInfo fileInfo = new FileInfo(dlgSave.FileName);
				// The limit is 1024 * 1024 * 100 = 104857600 bytes and is checked before anything
				// is unpacked.
				if (fileInfo.Length > 1024 * 1024 * 100)
				{
					MessageBox.Show("Die Importdatei darf nicht größer als 100 MB sein.", "Dateigröße", MessageBoxButton.OK, MessageBoxImage.Information);
					// File size greater than 100 MB.
					return;
				}

				string sPath = string.Empty;

			try
			{
				var zip = new ZipFile(dlgSave.FileName);
				// "N" formats the GUID as 32 hex digits without hyphens, giving a new folder name
				// for every import.
				string guidFolder = System.Guid.NewGuid().ToString("N");

				sPath = Path.Combine(Path.GetTempPath(), guidFolder);

				try
				{
					if (!Directory.Exists(sPath))
					{
						Directory.CreateDirectory(sPath);
					}
				}
				catch (Exception)
				{
				}

				try
				{
					// The trailing separator keeps a sibling folder with the same prefix, e.g.
					// ...\abcd next to ...\abc, from passing the StartsWith test below.
					string sBasePath = Path.GetFullPath(sPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
					foreach (ZipEntry entry in zip)
					{
						// Each entry name is resolved against the temp folder before anything is
						// written. A name with ".." or a rooted path resolves outside the base and
						// throws, so ExtractAll is skipped, no entry of that package is extracted
						// and the import stops with the message below.
						string sEntryPath = Path.GetFullPath(Path.Combine(sPath, entry.FileName));
						if (!sEntryPath.StartsWith(sBasePath, StringComparison.OrdinalIgnoreCase))
						{
							throw new ZipException($"Ungültiger Eintrag im Importpaket : {entry.FileName}");
						}
					}

					// Runs only after every entry has passed the check above.
					zip.ExtractAll(sPath);
					zip.Dispose();
				}
				catch (Exception ex) when (!(ex is ZipException))
				{
					// Any other extraction failure is reported like a rejected entry below.
					throw new ZipException(ex.Message, ex);
				}
			}
			catch (ZipException exZip)
			{
				MessageBox.Show($"Es ist ein Fehler beim entpacken des Importpakets aufgetreten.\n\nDetails : {exZip.ToString()}", "Importpaket", MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}

				TemplateContainer containerTmp = null;
				// The package is expected to contain this XML at its root; without it no workflow
				// selection takes place and wfToImport stays empty.
				string sFile = Path.Combine(sPath, "WorkflowExportData.xml");
				string[] wfToImport = new string[] { };
				if (File.Exists(sFile))
				{
					try
					{
						containerTmp = CXmlSerializer.Deserialize<TemplateContainer>(sFile);
					}
					catch (Exception)
					{

					}

					try
					{
						// The temp folder is only needed to read the XML; the import itself uses
						// the original package file name, so the folder is removed right away.
						if (Directory.Exists(sPath))
						{
							Directory.Delete(sPath, true);
						}
					}
					catch (Exception)
					{
					}
					var exists = _uas.WFD_DataTemplateExists(containerTmp.DataTemplate.Name);
					UAManagement.BoolResult bEqual = new UAManagement.BoolResult(false);

					// A template of the same name exists: its fields are loaded and compared, and
					// if they differ BUILD_NEW is preset as the import option.
					if (exists.Result && exists.Error == null)
					{
						var tmpTemplate = _uas.WFD_GetDataTemplates().Where((c) => { return c.Name == containerTmp.DataTemplate.Name; }).FirstOrDefault();

						if (tmpTemplate != null)
						{
							tmpTemplate.DataFields = _uas.WFD_DataTemplate_GetDataFields(tmpTemplate.Guid);
							bEqual = _uas.CompareTemplates(containerTmp.DataTemplate, tmpTemplate);
							if (!bEqual.Result)
							{
								iwpi.ImportTemplateOption = ImportWorkflowTemplateOption.BUILD_NEW;
							}
						}
					}
					else if (exists.Result || exists.Error != null)
					{
						if (exists.Error != null)
						{
							MessageBox.Show($"Es ist ein Fehler beim Abfragen der Template aufgetreten.\nDetails : {exists.Error.ErrorMsg}", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
							return;
						}
					}

					List<WFPoolItemInfo> wfPoolItemInfos = new List<WFPoolItemInfo>();

					foreach (WorkflowContainer req in containerTmp.Workflows)
					{
						Console.WriteLine("WorkflowName : {0}", req.PoolItemInfo.WFNAME);
						wfPoolItemInfos.Add(req.PoolItemInfo);
					}

					// The server proposes an unused template name for the case that a new template
					// must be built.
					var newTemplateName = _uas.GetFreeTemplateName(containerTmp.DataTemplate.Name);

					// The dialog gets the workflows, whether the templates match and the proposed
					// name; its selection and option replace the values set so far, and cancelling
					// aborts the import.
					ImportSelection dlg = new ImportSelection(wfPoolItemInfos.ToArray(), bEqual.Result, newTemplateName);
					dlg.Owner = this;
					result = dlg.ShowDialog();
					if (result == true)
					{
						wfToImport = dlg.SelectedWFIds;
						iwpi.ImportTemplateOption = dlg.ImportTemplateOption;
					}
					else
					{
						return;
					}
				}

				iwpi.FileName = dlgSave.FileName;
				iwpi.Error = new PacketInfo();
				iwpi.WorkflowInfo = new CWorkflowInfo[0];
				iwpi.WorkflowsToImport = wfToImport;

				// The progress dialog runs the import with the service; the details dialog appears
				// only when it returns true.
				ImportProgress dlgImportProgress = new ImportProgress(_uas, dlgSave.FileName, iwpi);
				dlgImportProgress.Owner = this;

				var bResult = dlgImportProgress.ShowDialog();
				if (bResult.Value)
				{
					ImportExportDetails dlgDetails = new ImportExportDetails(dlgImportProgress.ImportWorflowResult);
					dlgDetails.Owner = this;
					dlgDetails.ShowDialog();
				}

				// The list is reloaded after every import attempt that reaches this point,
				// whatever the result.
				wfItems = new CManageWorkflowEntity(UpdateItemSource().ToArray(), _serverInfo);
				lvWorkflows.ItemsSource = wfItems;
				ApplyFilterOnView();
			}
		}

		/// <summary>
		/// Filters on every key release and selects the first match, because rebinding the list
		/// drops the selection.
		/// </summary>
		private void txtFilter_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			ApplyFilterOnView();
			if (lvWorkflows.Items.Count > 0)
			{
				lvWorkflows.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Flips WEPruefung locally only when the service is reachable; unlike the system-workflow
		/// toggle, no assignment or standard-workflow check is made.
		/// </summary>
		private void btnWEPruefung_Click(object sender, RoutedEventArgs e)
		{
			if (WorkflowManager.CheckWorkflowService(_serverInfo))
			{
				_uas = WorkflowManager.GetApproveService(_serverInfo);

				var selItem = GetSelectedWorkflowItem();
				var iSelIndex = lvWorkflows.SelectedIndex;
				var tmpItems = (CManageWorkflowEntity)lvWorkflows.ItemsSource;

				if (selItem != null)
				{
					selItem.WEPruefung = !selItem.WEPruefung;
					tmpItems[iSelIndex] = selItem;
					lvWorkflows.SelectedIndex = iSelIndex;
					SetStateButtons(selItem.INACTIV, (selItem.RUNNING_INSTANCES == 0 && selItem.INACTIV), !selItem.INACTIV, selItem.SYSTEM_WORKFLOW, selItem.WEPruefung);
				}
			}
			else
			{
				MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}
		}
		#endregion
	}
}
