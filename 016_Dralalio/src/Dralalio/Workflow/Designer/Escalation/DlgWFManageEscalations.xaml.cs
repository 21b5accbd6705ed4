/*
 * Lets the user pick one escalation action from all actions known to the approve service, leaving
 * out those already assigned. The constructor loads every action into wfcAll and removes, by ID,
 * each action found in the assigned list. It then selects the first row and applies the column
 * sorter's default order once the window is loaded. OK stores the selected row in
 * SelectedEscalation, and Cancel closes without setting it. Details opens the designer that
 * matches the action's type.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections;
using System.Windows.Input;
using System.ComponentModel;
using Dralalio.ApproveService;
using UAManagement.Server;
using WF4Designer;
using Dralalio.Workflow.Designer.Properties;

namespace Dralalio.Workflow.Designer.Escalation
{
	public partial class DlgWFManageEscalations : Window
	{
		private OdbcConnection _con = null;
		private ObservableCollection<EscalationAction> wfcAll = null;
		private Types.Escalation.EscalationActionCollection wfcAssigned = null;
		private ServerInfo _serverInfo;
		private IApproveService _uas;
		private GridViewColumnSorter _sorter;

		public ObservableCollection<EscalationAction> AllEscalations
		{
			get
			{
				return wfcAll;
			}
		}

		/// <summary>
		/// Stays null unless OK is pressed while a row is selected; callers read it after the
		/// dialog closes.
		/// </summary>
		public EscalationAction SelectedEscalation;

		public IList<Types.Escalation.EscalationAction> WFEscalations
		{
			get
			{
				return wfcAssigned;
			}
		}

		public DlgWFManageEscalations(string sEscalationLevelId, ObservableCollection<EscalationAction> assigned, OdbcConnection con, ServerInfo serverInfo)
		{
			_serverInfo = serverInfo;

			_con = con;
			// Created before the service call, so it is an empty list rather than null when the
			// service cannot be reached.
			wfcAll = new ObservableCollection<EscalationAction>();

			if(WorkflowManager.CheckWorkflowService(_serverInfo))
			{
				_uas = WorkflowManager.GetApproveService(_serverInfo);

				try
				{
					foreach (EscalationAction escAction in _uas.WFD_Escalations_Get())
					{
						wfcAll.Add(escAction);
					}
				}
				catch (Exception)
				{
					MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					return;
				}
			}


			this.InitializeComponent();

			// Example: the service returns A, B and C, and assigned holds B, so the list shows A
			// and C; assigned IDs not found are ignored.
			foreach (EscalationAction action in assigned)
			{
				// One removal per assigned entry, so if the service listed the same ID twice, one
				// copy stays.
				EscalationAction found = this.FindByID(wfcAll, action.ID);
				if (found != null)
				{
					wfcAll.Remove(found);
				}
			}

			if (lvAllEscalations.Items.Count > 0)
			{
				lvAllEscalations.SelectedIndex = 0;
			}

			// The sorter needs lvAllEscalations, so it is created after InitializeComponent; its
			// default order is applied in Loaded.
			_sorter = new GridViewColumnSorter(lvAllEscalations);
			this.Loaded += new RoutedEventHandler(DlgWFManageEscalations_Loaded);
		}

		void DlgWFManageEscalations_Loaded(object sender, RoutedEventArgs e)
		{
			_sorter.SetDefaultSorting();
		}


		/// <summary>
		/// Linear search that returns the first action whose ID matches exactly (ordinal,
		/// case-sensitive string comparison), or null.
		/// </summary>
		private EscalationAction FindByID(ObservableCollection<EscalationAction> coll, string ID)
		{
			foreach (EscalationAction esca in coll)
			{
				if (esca.ID == ID)
				{
					return esca;
				}
			}
			return null;
		}

		private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
		{
			GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
			// Header clicks are handed to the shared sorter, which decides the column and
			// direction.
			_sorter.SortColumn(headerClicked);
		}

		private void Sort(string[] sortBy, ListSortDirection direction, ListView lv)
		{
			ICollectionView dataView = CollectionViewSource.GetDefaultView(lv.ItemsSource);

			// clear the existing sort order
			dataView.SortDescriptions.Clear();

			// create a new sort order for the sorting that is done when a column is clicked
			foreach (string s in sortBy)
			{
				dataView.SortDescriptions.Add(new SortDescription(s, direction));
			}

			// refresh the view which in turn refresh the grid
			dataView.Refresh();
		}

		private void btnAssign_Click(object sender, RoutedEventArgs e)
		{

		}

		private void btnRelease_Click(object sender, RoutedEventArgs e)
		{

		}

		private void ToggleEnabledStateAssignRelease()
		{
		}

		private void btnDetailsAll_Click(object sender, RoutedEventArgs e)
		{

			if (lvAllEscalations.SelectedItem != null)
			{
				EscalationAction action = (EscalationAction)lvAllEscalations.SelectedItem;
				// Only NOTIFY and FETCHBACK open a dialog; any other type does nothing.
				switch (action.EscalationType)
				{
					case Dralalio.ApproveService.EscalationTypes.NOTIFY:
						// The flag is true here, as in EscalationDesigner's details view, whose
						// edit path passes false.
						DlgEmailDesigner emailDlg = new DlgEmailDesigner(action as NotifyEscalationAction, _con, true, _serverInfo);
						emailDlg.Owner = this;
						emailDlg.ShowDialog();
						break;
					case Dralalio.ApproveService.EscalationTypes.FETCHBACK:

						DlgFetchBackDesigner emailDlg2 = new DlgFetchBackDesigner(action as FetchBackEscalationAction, _con, true, _serverInfo);
						emailDlg2.Owner = this;
						emailDlg2.ShowDialog();
						break;
				}
			}
		}

		private void btnDetailsWF_Click(object sender, RoutedEventArgs e)
		{

		}

		/// <summary>
		/// Details is only usable while a row is selected.
		/// </summary>
		private void lvAllEscalations_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (lvAllEscalations.SelectedItem != null)
			{
				btnDetailsAll.IsEnabled = true;
			}
			else
			{
				btnDetailsAll.IsEnabled = false;
			}
		}

		private void lvWFEscalations_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			if (lvAllEscalations.SelectedItem != null)
			{
				// Without a selection OK still closes, leaving SelectedEscalation as it was.
				this.SelectedEscalation = (EscalationAction)lvAllEscalations.SelectedItem;
			}

			this.Close();
		}

		private void lvAllEscalations_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
		}

		private void lvWFEscalations_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
