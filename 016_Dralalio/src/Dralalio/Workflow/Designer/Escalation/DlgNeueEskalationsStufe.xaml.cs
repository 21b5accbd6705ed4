/*
 * Lets the user create a new escalation level for a workflow or edit an existing one, with a
 * description, a trigger delay in days and hours, and an ordered list of escalation actions. The
 * constructor fills the editors either from the given level or from the workflow service's next
 * level number. It also derives the lower time limit from the neighbouring levels. The day and
 * hour change handlers keep the delay above the previous level and below the next one, while the
 * action buttons change the working list m_ea in place. On OK the values go to the approve service
 * as an add or an edit, and the caller then reads IsCanceled and EscalationLevel.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Windows;
using Dralalio.ApproveService;
using System.Windows.Input;
using UAManagement.Server;


namespace Dralalio.Workflow.Designer.Escalation
{
    /// <summary>
    /// Interaktionslogik für DlgNeueEskalationsStufe.xaml
    /// </summary>
    public partial class DlgNeueEskalationsStufe : Window
    {
        /// <summary>
        /// Starts as true, so closing the window any way other than a successful OK reports the
        /// dialog as canceled.
        /// </summary>
        bool m_bIsCanceled = true;
        string m_sWorkflowId = string.Empty;
        Escalationlevel m_escalationLevel = null;
        EscalationLevelCollection m_elCollection = null;

        /// <summary>
        /// Working list of the level's actions in display order. The add, delete, up and down
        /// buttons change it, and OK sends it to the service as an array. The property returns this
        /// same list object.
        /// </summary>
        List<EscalationAction> m_ea = new List<EscalationAction>();
        public List<EscalationAction> AssignedEscalations
        {
            get { return m_ea; }
        }

        OdbcConnection m_con = null;
        long m_beforeEscalationTicks = 0;
        /// <summary>
        /// Lower bound in TimeSpan ticks for the delay, where zero means no bound. It stays zero
        /// when the first level is added or level 1 is edited.
        /// </summary>
        long m_minimumTicks = 0;

        /// <summary>
        /// Neighbouring levels of the level being edited. Both stay null when a new level is added,
        /// so the range checks in CheckCurrentEscalationTicks only apply in edit mode.
        /// </summary>
        Dralalio.ApproveService.Escalationlevel m_beforeEscalation = null;
        Dralalio.ApproveService.Escalationlevel m_afterEscalation = null;

        #region Workflowkomponenten

        private ServerInfo _serverInfo;
        private IApproveService _uas;
        #endregion

        #region Construction

        /// <summary>
        /// elCollection must list the workflow's levels in order, with level n at index n-1,
        /// because the neighbours are looked up by level number. Its Escalationlevels is read in
        /// both modes.
        /// </summary>
        public DlgNeueEskalationsStufe(Escalationlevel escalationLevel,
                                    EscalationLevelCollection elCollection,
                                    string sWorkflowId,
                                    OdbcConnection con,
                                ServerInfo serverInfo)
        {
            _serverInfo = serverInfo;

            m_sWorkflowId = sWorkflowId;
            m_escalationLevel = escalationLevel;
            m_elCollection = elCollection;
            m_con = con;

            // ToList builds a new list, so adding, removing or reordering here does not touch the
            // level's own collection; the action objects themselves are shared.
            if (m_escalationLevel != null)
                m_ea = m_escalationLevel.AssignedCollection.ToList();

            this.InitializeComponent();

            // A new level after existing ones must start at least one hour after the last level.
            // Example: the last level at 2 days 5 hours gives a minimum of 2 days 6 hours. The day
            // mask then allows 2 to 100, the hour mask 6 to 23, and both editors start at that
            // minimum.
            if (elCollection.Escalationlevels.Count() > 0 && escalationLevel == null)
            {
                // da wir eine neue Stufe eingeben, sollten alle Eingabefelder lokalisiert werden. 
                TimeSpan tsBefore = new TimeSpan(elCollection.Escalationlevels[elCollection.Escalationlevels.Count() - 1].Data.ESCALATIONTICKS);
                m_beforeEscalationTicks = tsBefore.Ticks;
                TimeSpan tsMin = tsBefore.Add(new TimeSpan(1, 0, 0));
                m_minimumTicks = tsMin.Ticks;

                neTage.Mask = "{number:" + tsMin.Days.ToString() + "-100}";
                neStunden.Mask = "{number:" + tsMin.Hours + "-23}";
                neTage.NullText = tsMin.Days.ToString();
                neStunden.NullText = tsMin.Hours.ToString();
                neTage.Value = tsMin.Days;
                neStunden.Value = tsMin.Hours;
            }

            if (m_escalationLevel != null)
            {
                neStufe.Value = m_escalationLevel.Data.ESCALATIONLEVEL;
                this.txtBezeichnung.Text = m_escalationLevel.Data.DESCRIPTION;
                TimeSpan ts1 = new TimeSpan(m_escalationLevel.Data.ESCALATIONTICKS);
                neTage.Value = ts1.Days;
                neStunden.Value = ts1.Hours;

                if (m_escalationLevel.AssignedCollection.Count() > 0)
                {
                    lvAssignedEscalations.SelectedIndex = 0;
                }

                // Example: editing level 3 takes index 1 (level 2) as the previous level and uses
                // its delay as the minimum. Index 3 (level 4) only exists when the collection has
                // more than three entries.
                if (m_escalationLevel.Data.ESCALATIONLEVEL > 1)
                {
                    m_beforeEscalation = elCollection.Escalationlevels[m_escalationLevel.Data.ESCALATIONLEVEL - 2];
                    m_minimumTicks = m_beforeEscalation.Data.ESCALATIONTICKS;
                }

                if (elCollection.Escalationlevels.Count() > m_escalationLevel.Data.ESCALATIONLEVEL)
                    m_afterEscalation = elCollection.Escalationlevels[m_escalationLevel.Data.ESCALATIONLEVEL];

                // The two blocks below only write the neighbours' delays to the console.
                if (m_beforeEscalation != null)
                {
                    TimeSpan tsBefore = new TimeSpan(m_beforeEscalation.Data.ESCALATIONTICKS);
                    Console.WriteLine("Level " + m_beforeEscalation.Data.ESCALATIONLEVEL.ToString() +
                        " : Day : " + tsBefore.Days +
                        " - Hours : " + tsBefore.Hours);
                }

                if (m_afterEscalation != null)
                {
                    TimeSpan tsBefore = new TimeSpan(m_afterEscalation.Data.ESCALATIONTICKS);
                    Console.WriteLine("Level " + m_afterEscalation.Data.ESCALATIONLEVEL.ToString() +
                        " : Day : " + tsBefore.Days +
                        " - Hours : " + tsBefore.Hours);
                }
            }
            else
            {
                // For a new level the number comes from the service. If that call throws, the
                // editor keeps its current value and the dialog stays usable. If the service check
                // fails, adding actions is disabled.
                if (WorkflowManager.CheckWorkflowService(_serverInfo))
                {
                    _uas = WorkflowManager.GetApproveService(_serverInfo);

                    try
                    {
                        neStufe.Value = _uas.WFD_EscalationLevel_GetNextEscalationLevel(sWorkflowId);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE,
                                        "TORDALIO WorkflowServer",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Warning);
                    }
                }
                else
                {

                    MessageBox.Show(Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE,
                                    "TORDALIO WorkflowServer",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                    this.btnAdd.IsEnabled = false;
                }

                // The default description carries the level number, e.g. "Eskalationsstufe 4".
                txtBezeichnung.Text = "Eskalationsstufe " + Convert.ToString(neStufe.Value);
                // A new level starts without actions, so there is nothing to show details for yet.
                btnAssignedProperties.IsEnabled = false;
            }

            // Selecting the first action gives the up/down check below and the details button a
            // target.
            if (lvAssignedEscalations.Items.Count > 0)
            {
                lvAssignedEscalations.SelectedIndex = 0;
            }

            CheckUpDownButtons();
        }
        #endregion

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.m_bIsCanceled = true;
            this.Close();
        }

        /// <summary>
        /// Validates the input, then stores the level through the service. On a service error the
        /// message is shown and the dialog stays open with IsCanceled still true.
        /// </summary>
        void btnOK_Click(object sender, RoutedEventArgs e)
        {
            string error = string.Empty;

            if (string.IsNullOrEmpty(this.txtBezeichnung.Text))
                error = "Bezeichnung der Stufe\n";
            // An empty editor yields DBNull. It is treated as zero and written back so the int
            // casts below work.
            if (neTage.Value == DBNull.Value)
                neTage.Value = 0;
            if (neStunden.Value == DBNull.Value)
                neStunden.Value = 0;

            // Eskalationszeit muss größer Null sein!
            TimeSpan ts = new TimeSpan((int)neTage.Value, (int)neStunden.Value, 0, 0);
            // Example: 0 days 0 hours fails here, while 0 days 1 hour (36,000,000,000 ticks)
            // passes.
            if (ts.TotalHours == 0)
                error += "Eintrittszeitraum\n";

            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show("Bitte ergänzen Sie folgende Eingaben : \n\n" + error, "Fehlende Eingaben", MessageBoxButton.OK);
                return;
            }


            // _uas is fetched again only when the service check succeeds; otherwise the instance
            // held from the constructor, if any, is used.
            if (WorkflowManager.CheckWorkflowService(_serverInfo))
                _uas = WorkflowManager.GetApproveService(_serverInfo);

            if (m_escalationLevel == null)
            {
                // Eintrag Neu
                Dralalio.ApproveService.EscalationlevelData elData = new EscalationlevelData();
                // A fresh id in the "N" format: 32 hexadecimal digits without hyphens.
                elData.ID = Guid.NewGuid().ToString("N");
                elData.DESCRIPTION = txtBezeichnung.Text;
                elData.ESCALATIONLEVEL = (int)neStufe.Value;
                elData.ESCALATIONTICKS = ts.Ticks;
                elData.WFID = m_sWorkflowId;
                try
                {
                    // The level returned by the service replaces the null field, so
                    // EscalationLevel exposes it to the caller after the dialog closes.
                    m_escalationLevel = _uas.WFD_EscalationLevel_Add(elData, m_ea.ToArray());
                }
                catch (Exception)
                {
                    MessageBox.Show(Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE,
                                    "TORDALIO WorkflowServer",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                    return;
                }
            }
            else
            {
                // An edit keeps the id, level number and workflow id of the existing level; only
                // description, delay and actions are sent anew. m_escalationLevel itself is not
                // updated with the new values.
                Dralalio.ApproveService.EscalationlevelData elData = new EscalationlevelData();
                elData.ID = m_escalationLevel.Data.ID;
                elData.DESCRIPTION = txtBezeichnung.Text;
                elData.ESCALATIONLEVEL = m_escalationLevel.Data.ESCALATIONLEVEL;
                elData.ESCALATIONTICKS = ts.Ticks;
                elData.WFID = m_escalationLevel.Data.WFID;
                try
                {
                    _uas.WFD_EscalationLevel_Edit(elData, m_ea.ToArray());
                }
                catch (Exception)
                {
                    MessageBox.Show(Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE,
                                    "TORDALIO WorkflowServer",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                    return;
                }
            }

            this.m_bIsCanceled = false;
            this.Close();
        }

        public Dralalio.ApproveService.Escalationlevel EscalationLevel
        {
            get { return m_escalationLevel; }
            set { m_escalationLevel = value; }
        }

        public bool IsCanceled
        {
            get { return m_bIsCanceled; }
            set { m_bIsCanceled = value; }
        }

        void btnAllProperties_Click(object sender, RoutedEventArgs e)
        {

        }

        void btnAssignedProperties_Click(object sender, RoutedEventArgs e)
        {
            ShowDetails();
        }

        /// <summary>
        /// The manage dialog receives the level id (empty for a new level) and a separate
        /// ObservableCollection built from m_ea. Only its SelectedEscalation is appended here, at
        /// the end of the list.
        /// </summary>
        void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            string id = string.Empty;
            if (m_escalationLevel != null)
                id = m_escalationLevel.Data.ID;
            DlgWFManageEscalations Dlg = new DlgWFManageEscalations(id, new System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.EscalationAction>(m_ea), m_con, _serverInfo);
            Dlg.Owner = this;
            Dlg.ShowDialog();
            if (Dlg.SelectedEscalation != null)
            {
                m_ea.Add(Dlg.SelectedEscalation);
                lvAssignedEscalations.SelectedItem = Dlg.SelectedEscalation;
                lvAssignedEscalations.Items.Refresh();
                btnAssignedProperties.IsEnabled = true;
            }
        }

        /// <summary>
        /// After a removal the selection moves to the first item, or the details button is disabled
        /// when no action remains.
        /// </summary>
        void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (lvAssignedEscalations.SelectedItem != null)
            {
                Dralalio.ApproveService.EscalationAction ea = (Dralalio.ApproveService.EscalationAction)lvAssignedEscalations.SelectedItem;
                // Eintrag entfernen
                m_ea.Remove(ea);
                lvAssignedEscalations.Items.Refresh();

                if (lvAssignedEscalations.Items.Count > 0)
                    lvAssignedEscalations.SelectedIndex = 0;
                else
                    btnAssignedProperties.IsEnabled = false;
            }
        }

        /// <summary>
        /// Moves the selected action one place up by swapping it with its predecessor. Example:
        /// with [A, B, C] and B selected at index 1, A and B swap to give [B, A, C]. Items are read
        /// from the list view and written by index into m_ea, so both must hold the same order.
        /// </summary>
        void btnUp_Click(object sender, RoutedEventArgs e)
        {
            if (lvAssignedEscalations.SelectedItem != null)
            {
                // Let's do a swap in the ref lists, but first check if the first item was selected -> no id lower than this id exists -> so we canoot swap
                if (lvAssignedEscalations.SelectedIndex != 0)
                {
                    int nextIndex = lvAssignedEscalations.SelectedIndex - 1;
                    Dralalio.ApproveService.EscalationAction eaNext = lvAssignedEscalations.Items[nextIndex] as Dralalio.ApproveService.EscalationAction;
                    Dralalio.ApproveService.EscalationAction ea = lvAssignedEscalations.Items[lvAssignedEscalations.SelectedIndex] as Dralalio.ApproveService.EscalationAction;

                    #region Replace
                    // IndexOf returns the first position holding that object, which is nextIndex
                    // itself unless the same action object also appears earlier in the list.
                    int i1 = m_ea.IndexOf(m_ea[nextIndex]);
                    int i2 = m_ea.IndexOf(m_ea[lvAssignedEscalations.SelectedIndex]);

                    m_ea[i1] = ea;
                    m_ea[i2] = eaNext;
                    #endregion
                }
                lvAssignedEscalations.Items.Refresh();
                CheckUpDownButtons();
            }
        }

        /// <summary>
        /// Mirror of btnUp_Click: swaps the selected action with the one after it, and skips the
        /// swap when the last item is selected.
        /// </summary>
        void btnDown_Click(object sender, RoutedEventArgs e)
        {
            if (lvAssignedEscalations.SelectedItem != null)
            {
                // Let's do a swap in the ref lists, but first check if the last item was selected -> no id lower than this id exists -> so we cannot swap
                if (lvAssignedEscalations.SelectedIndex + 1 != lvAssignedEscalations.Items.Count)
                {
                    int nextIndex = lvAssignedEscalations.SelectedIndex + 1;
                    Dralalio.ApproveService.EscalationAction eaNext = lvAssignedEscalations.Items[lvAssignedEscalations.SelectedIndex + 1] as Dralalio.ApproveService.EscalationAction;
                    Dralalio.ApproveService.EscalationAction ea = lvAssignedEscalations.Items[lvAssignedEscalations.SelectedIndex] as Dralalio.ApproveService.EscalationAction;

                    #region Replace

                    int i1 = m_ea.IndexOf(m_ea[nextIndex]);
                    int i2 = m_ea.IndexOf(m_ea[lvAssignedEscalations.SelectedIndex]);

                    m_ea[i1] = ea;
                    m_ea[i2] = eaNext;
                    #endregion
                }
                lvAssignedEscalations.Items.Refresh();
                CheckUpDownButtons();
            }
        }

        /// <summary>
        /// Enables up only when an item below the first is selected, and down only when the
        /// selected item is not the last. Example: three items at index 0 give up off and down on;
        /// index 2 gives up on and down off; a single item at index 0 gives both off. With no
        /// selection (index -1) the last check turns both off, even where the earlier checks
        /// enabled them.
        /// </summary>
        void CheckUpDownButtons()
        {
            if (lvAssignedEscalations.SelectedIndex == 0)
            {
                btnUp.IsEnabled = false;
                btnDown.IsEnabled = false;
            }
            else
            {
                btnUp.IsEnabled = true;
            }

            if (lvAssignedEscalations.SelectedIndex + 1 == lvAssignedEscalations.Items.Count)
                btnDown.IsEnabled = false;
            else
                btnDown.IsEnabled = true;

            if (lvAssignedEscalations.SelectedIndex == -1)
            {
                btnUp.IsEnabled = false;
                btnDown.IsEnabled = false;
            }

        }


        void lvAssignedEscalations_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CheckUpDownButtons();

        }

        void lvAssignedEscalations_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShowDetails();
        }

        /// <summary>
        /// Opens the designer that matches the action's type and passes it the action object held
        /// in m_ea. Types other than NOTIFY and FETCHBACK open nothing.
        /// </summary>
        void ShowDetails()
        {
            if (lvAssignedEscalations.SelectedItem != null)
            {
                Dralalio.ApproveService.EscalationAction ea = (Dralalio.ApproveService.EscalationAction)lvAssignedEscalations.SelectedItem;
                switch (ea.EscalationType)
                {
                    case EscalationTypes.NOTIFY:
                        DlgEmailDesigner Dlg1 = new DlgEmailDesigner(ea as NotifyEscalationAction, m_con, true, _serverInfo);
                        Dlg1.Owner = this;
                        Dlg1.ShowDialog();
                        break;
                    case EscalationTypes.FETCHBACK:
                        DlgFetchBackDesigner Dlg2 = new DlgFetchBackDesigner(ea as FetchBackEscalationAction, m_con, true, _serverInfo);
                        Dlg2.Owner = this;
                        Dlg2.ShowDialog();
                        break;

                }
            }
        }

        /// <summary>
        /// Runs when the day value changes. Once the range check passes, it adjusts the hour floor.
        /// If the entered delay is above the minimum, any hour is allowed; otherwise the hours are
        /// raised to the minimum's hours. Example: with a minimum of 2 days 6 hours, 3 days 0 hours
        /// allows 0 to 23, while 2 days 3 hours sets the hour mask to 6-23 and the hours to 6.
        /// </summary>
        void neTage_TextChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            // The null checks cover editors that are not assigned yet, and the DBNull checks cover
            // an empty editor.
            if (neTage != null && neStunden != null && neTage.Value != DBNull.Value && neStunden.Value != DBNull.Value)
            {
                if (CheckCurrentEscalationTicks() == false)
                    return;

                if (m_minimumTicks > 0)
                {
                    TimeSpan ts1 = new TimeSpan(m_minimumTicks);

                    TimeSpan ts2 = new TimeSpan((int)neTage.Value, (int)neStunden.Value, 0, 0);
                    if (ts2.Ticks > ts1.Ticks)
                    {
                        neStunden.Mask = "{number:" + 0 + "-23}";
                        return;
                    }
                    TimeSpan ts = new TimeSpan(m_minimumTicks);
                    neStunden.Mask = "{number:" + ts.Hours + "-23}";
                    neStunden.Value = ts.Hours;
                }
            }
        }

        /// <summary>
        /// Returns false and resets both editors to the edited level's stored delay when the entry
        /// is not strictly between the previous and the next level. DBNull or null values are set
        /// to zero and accepted without a range check.
        /// </summary>
        private bool CheckCurrentEscalationTicks()
        {
            // prüft, ob die eingetragenen zeit werte größer als die letzte Stufe und kleiner als die spätere Stufe ist
            if (neTage.Value == DBNull.Value || neStunden.Value == DBNull.Value)
            {
                if (neTage.Value == DBNull.Value)
                    neTage.Value = 0;
                if (neStunden.Value == DBNull.Value)
                    neStunden.Value = 0;
                return true;

            }


            if (neStunden.Value == null || neTage.Value == null)
            {
                if (neTage.Value == null)
                    neTage.Value = 0;
                if (neStunden.Value == null)
                    neStunden.Value = 0;
                return true;
            }


            TimeSpan ts = new TimeSpan((int)neTage.Value, (int)neStunden.Value, 0, 0);

            // m_escalationLevel is non-null here, because the neighbour fields are only set in
            // edit mode. Example: with the previous level at 1 day and the next at 3 days, 1 day 0
            // hours is rejected as equal, 2 days 5 hours is accepted, and 3 days 0 hours is
            // rejected by the next check.
            if (m_beforeEscalation != null && ts.Ticks <= m_beforeEscalation.Data.ESCALATIONTICKS)
            {

                Console.WriteLine("Eingestellter Wert kleiner als Before");
                MessageBox.Show("Der Eskalationzeitpunkt darf nicht vor dem Zeitpunkt der Eskalationsstufe " + m_beforeEscalation.Data.ESCALATIONLEVEL + " liegen",
                                "Zeitraum", MessageBoxButton.OK);
                TimeSpan ts1 = new TimeSpan(m_escalationLevel.Data.ESCALATIONTICKS);
                neTage.Value = ts1.Days;
                neStunden.Value = ts1.Hours;

                return false;
            }

            if (m_afterEscalation != null && ts.Ticks >= m_afterEscalation.Data.ESCALATIONTICKS)
            {
                Console.WriteLine("Eingestellter Wert größer als After");
                MessageBox.Show("Der Eskalationzeitpunkt darf nicht nach dem Zeitpunkt der Eskalationsstufe " + m_afterEscalation.Data.ESCALATIONLEVEL + " liegen",
                                "Zeitraum", MessageBoxButton.OK);
                TimeSpan ts1 = new TimeSpan(m_escalationLevel.Data.ESCALATIONTICKS);
                neTage.Value = ts1.Days;
                neStunden.Value = ts1.Hours;


                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks the editor's validation error as handled. When a new level follows existing ones,
        /// it explains that the day value fell below the floor derived from the last level.
        /// </summary>
        void neTage_EditModeValidationError(object sender, Infragistics.Windows.Editors.Events.EditModeValidationErrorEventArgs e)
        {
            e.Handled = true;
            if (m_elCollection.Escalationlevels.Count() > 0 && m_escalationLevel == null)
            {
                Dralalio.ApproveService.Escalationlevel oLevel = m_elCollection.Escalationlevels[m_elCollection.Escalationlevels.Count() - 1];
                MessageBox.Show("Der Eskalationzeitpunkt darf nicht vor dem Zeitpunkt der Eskalationsstufe " + oLevel.Data.ESCALATIONLEVEL + " liegen",
                                "Zeitraum", MessageBoxButton.OK);

            }
        }

        /// <summary>
        /// Only the range check runs here; its result is not needed, because a rejected value has
        /// already been reset inside the check.
        /// </summary>
        void neStunden_TextChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            CheckCurrentEscalationTicks();
        }
    }

}
