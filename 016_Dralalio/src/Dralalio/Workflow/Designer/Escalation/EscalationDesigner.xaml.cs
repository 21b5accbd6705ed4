/*
 * Lists all escalation actions known to the approve service and lets the user create, edit, view
 * and delete them. The constructor opens an ODBC connection from the given string and fetches the
 * actions. That open connection and the server info are then passed to every sub-dialog. Edit and
 * Details open DlgEmailDesigner for NOTIFY actions and DlgFetchBackDesigner for FETCHBACK actions,
 * passing false from Edit and true from Details. After a create, edit or delete the actions are
 * fetched again and lvEscalations is rebound to the new array. The selection handler disables
 * Delete for any action whose IsUsed flag is set.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using Dralalio.ApproveService;
using UAManagement.Server;
using WF4Designer;
using Dralalio.Workflow.Designer.Properties;

namespace Dralalio.Workflow.Designer.Escalation
{
    /// <summary>
    /// Interaktionslogik für EscalationDesigner.xaml
    /// </summary>
    public partial class EscalationDesigner : Window
    {
        private OdbcConnection _con = null;

        /// <summary>
        /// The array from the last successful fetch; null if none has succeeded.
        /// </summary>
        public EscalationAction[] Escalations
        {
            get { return _esActions; }
        }

        private string _sConnstrUD = string.Empty;

        private EscalationAction[] _esActions = null;
		private ServerInfo _serverInfo;
		private IApproveService _uas;
		private GridViewColumnSorter _sorter;

        /// <summary>
        /// A null or empty connection string throws before the window is built. When the service
        /// check or the fetch fails, only a message is shown: construction goes on with _esActions
        /// null.
        /// </summary>
        public EscalationDesigner(string sConnstrUD, ServerInfo serverInfo)
        {
            _sConnstrUD = sConnstrUD;
			_serverInfo = serverInfo;

            if (string.IsNullOrEmpty(_sConnstrUD))
            {
                throw new Exception("Der Datenbankverbindungs-String muss angegeben werden.");
            }
            else
            {
                _con = new OdbcConnection(_sConnstrUD);
                _con.Open();

				if(WorkflowManager.CheckWorkflowService(_serverInfo))
				{
					_uas = WorkflowManager.GetApproveService(_serverInfo);
					try
					{
						_esActions = _uas.WFD_Escalations_Get();
					}
					catch (Exception)
					{
						MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					}
				}
				else
				{
					MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				}

                this.InitializeComponent();
                // Clears sorting on the items, then sorts the default view of the bound source by
                // type and, within a type, by description.
                lvEscalations.Items.SortDescriptions.Clear();
                this.Sort(new string[] { "EscalationType", "Description" }, ListSortDirection.Ascending);
                this.lvEscalations.Focus();
                // With items present the first is selected and all edit buttons are enabled; with
                // none, Delete, Edit and Details are disabled.
                if (lvEscalations.Items.Count > 0)
                {
                    SetStateEditButtons(true);
                    lvEscalations.SelectedIndex = 0;
                }
                else
                {
                    SetStateEditButtons(false);
                }
				// Created after InitializeComponent because the sorter needs lvEscalations; its
				// default sorting is applied once the window has loaded.
				_sorter = new GridViewColumnSorter(lvEscalations);
				this.Loaded += new RoutedEventHandler(EscalationDesigner_Loaded);
            }
        }

		void EscalationDesigner_Loaded(object sender, RoutedEventArgs e)
		{
			this._sorter.SetDefaultSorting();
		}

		/// <summary>
		/// Passes the clicked column header to the sorter, which sorts the list by that column.
		/// </summary>
		private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
		{
			GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
			this._sorter.SortColumn(headerClicked);
		}


        private void SetStateEditButtons(bool bState)
        {
            btnDelete.IsEnabled = bState;
            btnEdit.IsEnabled = bState;
            btnDetails.IsEnabled = bState;
        }

        /// <summary>
        /// Hides this window while DlgNeueEskalation is open; the final ShowDialog shows it modally
        /// again.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            DlgNeueEskalation dlg = new DlgNeueEskalation(_con, _serverInfo );
            dlg.Owner = this;
            dlg.ShowDialog();

            // A non-null Escalation means one was created, so the list is no longer empty and the
            // edit buttons are enabled before the reload.
            if (dlg.Escalation != null)
            {
                SetStateEditButtons(true);

				if(WorkflowManager.CheckWorkflowService(_serverInfo))
				{
					_uas = WorkflowManager.GetApproveService(_serverInfo);
					try
					{
						_esActions = _uas.WFD_Escalations_Get();
					}
					catch (Exception)
					{
						MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}

					lvEscalations.ItemsSource = _esActions;
				}
            }
            this.ShowDialog();
        }

        /// <summary>
        /// Opens the editor that matches the selected action's type; any other type opens no
        /// dialog, but the list is still reloaded.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (lvEscalations.SelectedItem != null)
            {
                EscalationAction action = (EscalationAction)lvEscalations.SelectedItem;
                switch (action.EscalationType)
                {
                    case Dralalio.ApproveService.EscalationTypes.NOTIFY:
                        DlgEmailDesigner emailDlg = new DlgEmailDesigner(action as NotifyEscalationAction, _con, false, _serverInfo );
                        emailDlg.Owner = this;
                        emailDlg.ShowDialog();
                        break;
                    case Dralalio.ApproveService.EscalationTypes.FETCHBACK:
                        DlgFetchBackDesigner emailDlg2 = new DlgFetchBackDesigner(action as FetchBackEscalationAction, _con, false, _serverInfo );
                        emailDlg2.Owner = this;
                        emailDlg2.ShowDialog();
                        break;
                }

				if(WorkflowManager.CheckWorkflowService(_serverInfo))
				{
					_uas = WorkflowManager.GetApproveService(_serverInfo);
					try
					{
						_esActions = _uas.WFD_Escalations_Get();
					}
					catch (Exception)
					{
						MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}

					lvEscalations.ItemsSource = _esActions;
				}
				else
				{
					MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					return;
				}
										
                // The reload bound a new array, whose default view carries no sort descriptions,
                // so type-then-description order is applied again.
                this.Sort(new string[] { "EscalationType", "Description" }, ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Each name becomes the next sort key in array order. For example, {"EscalationType",
        /// "Description"} orders by type first and breaks ties by description. It does nothing
        /// while no items source is set.
        /// </summary>
        private void Sort(string[] sortBy, ListSortDirection direction)
        {
            if (lvEscalations.ItemsSource != null)
            {
                ICollectionView dataView = CollectionViewSource.GetDefaultView(
                    lvEscalations.ItemsSource );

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
        }

		/// <summary>
		/// Asks the service to delete the selected action by its ID and type. A false Result shows
		/// a warning and leaves the list unchanged; a true Result reloads the actions.
		/// </summary>
		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			if (lvEscalations.SelectedItem != null)
			{
				EscalationAction action = (EscalationAction)lvEscalations.SelectedItem;
				if(WorkflowManager.CheckWorkflowService(_serverInfo))
				{
					_uas = WorkflowManager.GetApproveService(_serverInfo);

					// One try covers both the delete and the reload, so an exception in either
					// shows the not-available message and skips the button update below.
					try
					{
						if (!_uas.WFD_Escalation_Delete(action.ID, action.EscalationType).Result)
						{
							MessageBox.Show("Fehler beim Löschen der Eskalation.", "Eskalation", MessageBoxButton.OK, MessageBoxImage.Warning);
						}
						else
						{
							_esActions = _uas.WFD_Escalations_Get();
							lvEscalations.ItemsSource = _esActions;
						}
					}
					catch (Exception)
					{
						MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}
				}

				// Selecting the first item after a delete keeps Delete and Edit working on a valid
				// item. The buttons are enabled first, so the selection handler can then disable
				// Delete for an escalation in use.
				if (lvEscalations.Items.Count > 0)
				{
					SetStateEditButtons(true);
					lvEscalations.SelectedIndex = 0;
				}
				else
				{
					SetStateEditButtons(false);
				}
			}
		}



        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnDetails_Click(object sender, RoutedEventArgs e)
        {
            ShowDetailsCurrentItem();
        }

        /// <summary>
        /// Shows the selected action in the same editors as Edit but passes true. It does not
        /// reload the list afterwards.
        /// </summary>
        private void ShowDetailsCurrentItem()
        {
            if (lvEscalations.SelectedItem != null)
            {
                EscalationAction action = (EscalationAction)lvEscalations.SelectedItem;
                switch (action.EscalationType)
                {
                    case Dralalio.ApproveService.EscalationTypes.NOTIFY:
                        DlgEmailDesigner emailDlg = new DlgEmailDesigner(action as NotifyEscalationAction, _con, true, _serverInfo );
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

        /// <summary>
        /// A double-click opens the details of the selected action, the same as the Details button.
        /// </summary>
        private void lvEscalations_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShowDetailsCurrentItem();
        }

        /// <summary>
        /// Enables Delete only for actions not in use. With no selection the buttons keep their
        /// current state.
        /// </summary>
        private void lvEscalations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvEscalations.SelectedItem != null)
            {
                if (((EscalationAction)lvEscalations.SelectedItem).IsUsed)
                {
                    btnDelete.IsEnabled = false;
                }
                else
                {
                    btnDelete.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Closes the shared ODBC connection, but only while it is open.
        /// </summary>
        private void emailDesignerWindow_Closed(object sender, EventArgs e)
        {
            if (_con.State == ConnectionState.Open)
            {
                _con.Close();
            }
        }

        private void lvEscalations_KeyUp(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Return opens the details; marking the key handled stops the event from going further.
        /// </summary>
        private void lvEscalations_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                ShowDetailsCurrentItem();
            }
        }
    }
}
