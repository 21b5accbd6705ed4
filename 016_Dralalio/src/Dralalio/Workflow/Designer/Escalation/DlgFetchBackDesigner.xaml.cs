/*
 * Implements a WPF dialog that creates or edits a fetch-back escalation. It loads users and groups
 * from the approve service into two combo boxes, and cbxArt switches which of the two boxes is
 * visible. When an existing action is given, the dialog fills in the description, the post-back
 * flag and the receiver. On confirm it sends a create or update call to the service and keeps the
 * action the service returns, which callers read through FetchBackEscalation after a true
 * DialogResult. In read-only mode every input is disabled and the cancel button becomes the only,
 * centred button.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Windows;
using System.Windows.Controls;
using Dralalio.ApproveService;
using Dralalio.Workflow.Designer.Properties;
using UAManagement.Server;
namespace Dralalio.Workflow.Designer.Escalation
{
    /// <summary>
    /// Interaktionslogik für DlgFetchBackDesigner.xaml
    /// </summary>
    public partial class DlgFetchBackDesigner : Window
    {
        OdbcConnection m_con = null;
        /// <summary>
        /// The action being edited; null means a new escalation. After a successful save it is
        /// replaced by the action the service returns.
        /// </summary>
        FetchBackEscalationAction m_fbea = null;
        bool m_bReadOnly = false;
        private ServerInfo _serverInfo;
        /// <summary>
        /// Service proxy, fetched again in SetGroups, SetUserList and btnAdd_Click each time the
        /// service check passes.
        /// </summary>
        IApproveService _uas = null;

        public FetchBackEscalationAction FetchBackEscalation
        {
            get { return m_fbea; }
        }

        /// <summary>
        /// bReadOnly only changes the controls; the stored values are filled in the same way in
        /// both modes.
        /// </summary>
        public DlgFetchBackDesigner(FetchBackEscalationAction fbea, OdbcConnection con, bool bReadOnly, ServerInfo serverInfo)
        {
            m_fbea = fbea;
            m_con = con;
            m_bReadOnly = bReadOnly;
            _serverInfo = serverInfo;

            InitializeComponent();
            // Both lists must be bound before the code below, because the receiver is found by
            // walking cbBenutzer.Items and cbGroups.Items.
            SetGroups();
            SetUserList();

            if (m_fbea != null)
            {
                // Beschreibung:
                txtBeschreibung.Text = m_fbea.Description;
                // Execute On PostBack:
                if (m_fbea.IncludePostBackWorkflows == true)
                    cbxExecuteOnPostBack.IsChecked = true;
                else
                    cbxExecuteOnPostBack.IsChecked = false;
                // ReceiveTyp 0 means a person; every other value, including the 2 that
                // btnAdd_Click writes for groups, takes the group branch.
                if (m_fbea.Data.ReceiveTyp == 0)
                {
                    // Empfänger-Typ Person
                    cbxArt.SelectedIndex = 0;
                    cbBenutzer.Visibility = System.Windows.Visibility.Visible;
                    cbGroups.Visibility = System.Windows.Visibility.Collapsed;
                    // Empfänger Person:
                    foreach (ArchivUser user in cbBenutzer.Items)
                    {
                        // The receiver is matched by its Identity string; if no item matches, the
                        // box stays empty and saving will ask the user to pick one.
                        if (user.Identity.Equals(m_fbea.Data.Receiver))
                        {
                            cbBenutzer.SelectedItem = user;
                            break;
                        }
                    }
                }
                else
                {
                    // Empfänger-Typ Gruppe
                    cbxArt.SelectedIndex = 1;
                    cbBenutzer.Visibility = System.Windows.Visibility.Collapsed;
                    cbGroups.Visibility = System.Windows.Visibility.Visible;
                    // Empfänger Gruppe:
                    foreach (ArchivGroup group in cbGroups.Items)
                    {
                        if (group.Identity.Equals(m_fbea.Data.Receiver))
                        {
                            cbGroups.SelectedItem = group;
                            break;
                        }
                    }
                }

            }
            else
            {
                // A new escalation starts with a person as receiver and the user list shown.
                cbxArt.SelectedIndex = 0;
                cbBenutzer.Visibility = System.Windows.Visibility.Visible;
                cbGroups.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (m_bReadOnly == true)
            {   // im ReadOnly Mode
                this.txtBeschreibung.IsEnabled = false;
                this.cbBenutzer.IsEnabled = false;
                this.cbGroups.IsEnabled = false;
                this.cbxArt.IsEnabled = false;
                this.cbxExecuteOnPostBack.IsEnabled = false;
                // Hidden keeps btnAdd's layout space, so the margin below places the cancel button
                // in the centre on its own.
                this.btnAdd.Visibility = System.Windows.Visibility.Hidden;
                this.btnCancel.Margin = new Thickness(196, 0, 207, 5);
                this.btnCancel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                // Only the caption changes; the click still goes to btnCancel_Click, so a
                // read-only dialog always ends with DialogResult false.
                this.btnCancel.Content = "OK";
                this.btnCancel.Focus();
            }
        }

        /// <summary>
        /// The ComboBoxItem Tag "0" means a person; any other tag shows the group box. The newly
        /// shown box loses its selection, so the user must choose the receiver again after
        /// switching.
        /// </summary>
        private void cbxArt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxArt.SelectedItem != null)
            {
                if ((cbxArt.SelectedItem as ComboBoxItem).Tag.ToString().Equals("0"))
                {
                    cbGroups.Visibility = System.Windows.Visibility.Collapsed;
                    cbBenutzer.Visibility = System.Windows.Visibility.Visible;
                    cbBenutzer.SelectedIndex = -1;
                    return;
                }
                else
                {
                    cbGroups.SelectedIndex = -1;
                    cbBenutzer.Visibility = System.Windows.Visibility.Collapsed;
                    cbGroups.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// When the service check fails, the box is bound to an empty collection. When
        /// GetArchivGroups throws, a warning is shown and the method returns before binding, so
        /// ItemsSource stays unset.
        /// </summary>
        private void SetGroups()
        {
            ObservableCollection<ArchivGroup> groupsCollection = new ObservableCollection<ArchivGroup>();
            if (WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                _uas = WorkflowManager.GetApproveService(_serverInfo);
                try
                {
                    ArchivGroup[] groups = _uas.GetArchivGroups();
                    groupsCollection.Clear();
                    foreach (ArchivGroup group in groups)
                    {
                        groupsCollection.Add(group);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

            }
            // The box shows each group's Name, while its Identity is what gets saved.
            cbGroups.ItemsSource = groupsCollection;
            cbGroups.DataContext = groupsCollection;
            cbGroups.DisplayMemberPath = "Name";
        }

        /// <summary>
        /// Same pattern as SetGroups, for users: a failed check binds an empty list, an exception
        /// leaves the box unbound, and each user is shown by Fullname.
        /// </summary>
        private void SetUserList()
        {
            ObservableCollection<ArchivUser> userCollection = new ObservableCollection<ArchivUser>();
            if (WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                _uas = WorkflowManager.GetApproveService(_serverInfo);
                try
                {
                    ArchivUser[] users = _uas.GetArchivUser();
                    userCollection.Clear();
                    foreach (ArchivUser user in users)
                    {
                        userCollection.Add(user);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            cbBenutzer.ItemsSource = userCollection;
            cbBenutzer.DataContext = userCollection;
            cbBenutzer.DisplayMemberPath = "Fullname";
        }

        /// <summary>
        /// Reads the receiver from whichever box matches cbxArt, checks the service again, and then
        /// creates or updates the action. On any failure it shows a message and the dialog stays
        /// open.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Senden
            FetchBackEscalationData fbed = new FetchBackEscalationData();
            string strReceiver = string.Empty;
            if ((cbxArt.SelectedItem as ComboBoxItem).Tag.ToString().Equals("0"))
            {
                // an Person
                if (cbBenutzer.SelectedItem == null)
                {
                    MessageBox.Show("Bitte wählen Sie einen Benutzer aus", "Benutzer",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // bekommt er eine Nachricht
                fbed.ReceiveTyp = 0;
                strReceiver = (cbBenutzer.SelectedItem as ArchivUser).Identity;
            }
            else
            {
                // an Gruppe
                if (cbGroups.SelectedItem == null)
                {
                    MessageBox.Show("Bitte wählen Sie eine Gruppe aus", "Gruppe",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // geben wir eine Nachricht ab
                fbed.ReceiveTyp = 2;
                strReceiver = (cbGroups.SelectedItem as ArchivGroup).Identity;
            }
            fbed.Receiver = strReceiver;

            if (WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                _uas = WorkflowManager.GetApproveService(_serverInfo);
            }
            else
            {
                MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                // A null m_fbea means the dialog was opened for a new escalation; otherwise the
                // existing ID is updated.
                if (m_fbea == null)
                {   // komplett neue Escalation
                    m_fbea = _uas.WFD_EscalationFetchBack_CreateEx(txtBeschreibung.Text, cbxExecuteOnPostBack.IsChecked.Value, fbed);
                }
                else
                {   // Update existierende 
                    m_fbea = _uas.WFD_EscalationFetchBack_UpdateEx(m_fbea.ID, cbxExecuteOnPostBack.IsChecked.Value, txtBeschreibung.Text, fbed);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // True tells the caller that FetchBackEscalation now holds the saved action.
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

    }
}
