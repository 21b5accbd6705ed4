/*
 * Shows the escalation levels of one workflow in a list and lets the user add, edit and delete
 * them through the approve service. Adding and editing go through DlgNeueEskalationsStufe, and
 * deleting calls the service directly. After a successful change the whole level collection for
 * the stored workflow id is fetched again, and lvLevels is rebound to a fresh
 * ObservableCollection. The fields levelcollection and m_elCollection hold the last fetched state
 * shared by all handlers. Any service exception shows the same not-available message and ends the
 * handler.
 */
using System;
using System.Data.Odbc;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Dralalio.ApproveService;
using UAManagement.Server;
using WF4Designer;
using Dralalio.Workflow.Designer.Properties;

namespace Dralalio.Workflow.Designer.Escalation
{
    /// <summary>
    /// Interaktionslogik für DlgStufenUebersicht.xaml
    /// </summary>
    public partial class DlgStufenUebersicht : Window
    {
        private OdbcConnection m_con = null;
        /// <summary>
        /// Holds the levels from the last reload; each handler replaces it with a new collection
        /// rather than changing its items.
        /// </summary>
        private ObservableCollection<Dralalio.ApproveService.Escalationlevel> m_elCollection = null;
        private string m_sWFId = string.Empty;
        /// <summary>
        /// The last result of WFD_EscalationLevelCollection_Get, handed to every
        /// DlgNeueEskalationsStufe; it stays null until a fetch succeeds.
        /// </summary>
        private EscalationLevelCollection levelcollection;
        /// <summary>
        /// The setter only swaps the field; it does not rebind lvLevels.
        /// </summary>
        public ObservableCollection<Dralalio.ApproveService.Escalationlevel> ELevelCollection
        {
            get
            {
                return m_elCollection;
            }
            set
            {
                m_elCollection = value;
            }
        }

        private ServerInfo _serverInfo;
        private IApproveService _uas;

		/// <summary>
		/// Stores the workflow id, connection and server info for the later handlers, then fetches
		/// the levels once.
		/// </summary>
		public DlgStufenUebersicht(string sWfName, string sWFId, OdbcConnection con,  ServerInfo serverInfo)
		{
			m_sWFId = sWFId;
			m_con = con;
			_serverInfo = serverInfo;

			if(WorkflowManager.CheckWorkflowService(_serverInfo))
			{
				_uas		= WorkflowManager.GetApproveService(_serverInfo);
				try
				{
					levelcollection = _uas.WFD_EscalationLevelCollection_Get(sWFId);
				}
				catch (Exception)
				{
					MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					return;
				}
			}

            // levelcollection stays null when the service check fails, so an empty list is used then;
            // only the failed fetch returns early, leaving the dialog without its XAML initialized.
            m_elCollection = levelcollection != null ? new ObservableCollection<Escalationlevel>(levelcollection.Escalationlevels) : new ObservableCollection<Escalationlevel>();

            this.InitializeComponent();

            // With at least one level the first is selected; with none, Delete and Edit are
            // disabled because both act on the selection.
            if (lvLevels.Items.Count > 0)
            {
                lvLevels.SelectedIndex = 0;
            }
            else
            {
                SetStateDelEditButtons(false);
            }

            this.Title = String.Format("{0} Eskalationstufen", sWfName);
        }

        /// <summary>
        /// Opens the level dialog with no existing level. A non-null EscalationLevel after it
        /// closes means a level was created, so the list is then reloaded from the service.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            DlgNeueEskalationsStufe dlg = new DlgNeueEskalationsStufe(null, levelcollection, m_sWFId, m_con,  _serverInfo);
            dlg.Owner = this;
            dlg.ShowDialog();
            if (dlg.EscalationLevel != null)
            {
                lvLevels.SelectedItem = dlg.EscalationLevel;

				if(WorkflowManager.CheckWorkflowService(_serverInfo))
				{
					_uas = WorkflowManager.GetApproveService(_serverInfo);
					try
					{
						levelcollection = _uas.WFD_EscalationLevelCollection_Get(m_sWFId);
					}
					catch (Exception)
					{
						MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}

					// The fresh collection is built from the server's reply, so the list shows the
					// stored state including the new level.
					m_elCollection = new ObservableCollection<Escalationlevel>(levelcollection.Escalationlevels);
					lvLevels.ItemsSource = m_elCollection;
				}
                // Runs even when the service check fails and no reload happens: a created level
                // means the list is not empty, so Delete and Edit are enabled.
                SetStateDelEditButtons(true);
            }
        }

        private void SetStateDelEditButtons(bool bState)
        {
            btnDelete.IsEnabled = bState;
            btnEdit.IsEnabled = bState;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the level dialog on the selected level; nothing happens without a selection.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (lvLevels.SelectedItem != null)
            {
                DlgNeueEskalationsStufe dlg = new DlgNeueEskalationsStufe(lvLevels.SelectedItem as Escalationlevel, levelcollection, m_sWFId, m_con, _serverInfo);
                dlg.Owner = this;
                dlg.ShowDialog();
                // Resets the list order to ascending level number, read through each item's Data.
                lvLevels.Items.SortDescriptions.Clear();
                lvLevels.Items.SortDescriptions.Add(new SortDescription("Data.ESCALATIONLEVEL", ListSortDirection.Ascending));

                // After a confirmed edit the levels are fetched again and the first is selected;
                // after a cancel the existing items are only redrawn.
                if (!dlg.IsCanceled)
                {
					if(WorkflowManager.CheckWorkflowService(_serverInfo))
					{
						_uas = WorkflowManager.GetApproveService(_serverInfo);
						try
						{
							levelcollection = _uas.WFD_EscalationLevelCollection_Get(m_sWFId);
						}
						catch (Exception)
						{
							MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
							return;
						}

						m_elCollection = new ObservableCollection<Escalationlevel>(levelcollection.Escalationlevels);
						lvLevels.ItemsSource = m_elCollection;
						lvLevels.SelectedIndex = 0;
						lvLevels.Items.Refresh();
					}
                }
                else
                {
                    lvLevels.Items.Refresh();
                }
            }

        }

        /// <summary>
        /// Deletes the selected level by passing its Data to the service, then reloads the list.
        /// The first remaining level is selected, or Delete and Edit are disabled when none remain.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
			if (lvLevels.SelectedItem != null)
			{
				if(WorkflowManager.CheckWorkflowService(_serverInfo))
				{
					_uas = WorkflowManager.GetApproveService(_serverInfo);
					Escalationlevel currentlevel = lvLevels.SelectedItem as Escalationlevel;

					try
					{
						_uas.WFD_EscalationLevel_Delete(currentlevel.Data);
					}
					catch (Exception)
					{
						MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}

					// The reload after a successful delete reports a service failure the same way.
					try
					{
						levelcollection = _uas.WFD_EscalationLevelCollection_Get(m_sWFId);
					}
					catch (Exception)
					{
						MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}
					m_elCollection = new ObservableCollection<Escalationlevel>(levelcollection.Escalationlevels);
					lvLevels.ItemsSource = m_elCollection;

					if (lvLevels.Items.Count > 0)
					{
						lvLevels.SelectedIndex = 0;
					}
					else
					{
						SetStateDelEditButtons(false);
					}
				}
			}
        }
    }
}
