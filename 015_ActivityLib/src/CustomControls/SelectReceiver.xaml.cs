/*
 * Lets the user choose one kind of receiver (user list, group list or free e-mail address) and
 * then enter or pick the receiver itself. Picking a type in cbReceiverTyp swaps the input: the
 * multi-select combo ccbReceivers is filled from the approve service, or the free text box is
 * shown instead. The change handlers keep Receiver in step with the visible input. SetData loads
 * stored values back into the control, IsDataSet reports whether the input is complete, and
 * ReceiverTypeChanged tells listeners after each type switch.
 */
using System.Data.Odbc;
using System.Windows;
using System.Windows.Controls;
using ActivityLib.Allgemein;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Server;

namespace ActivityLib.CustomControls
{
    /// <summary>
    /// Interaction logic for SelectReceiver.xaml
    /// </summary>
    public partial class SelectReceiver : UserControl
    {
        /// <summary>
        /// Current receiver type. The selection handler sets it, and so does the public setter. The
        /// setter only stores the value: it neither moves cbReceiverTyp nor rebuilds the inputs.
        /// </summary>
        private UAManagement.Helpers.ReceiverType _receiverTyp = UAManagement.Helpers.ReceiverType.UserList;
        public UAManagement.Helpers.ReceiverType ReceiverTyp
        {
            get { return _receiverTyp; }
            set { _receiverTyp = value; }
        }

        /// <summary>
        /// Receiver text as the change handlers last read it from the visible input. It is cleared
        /// on every type switch.
        /// </summary>
        private string _sReceiver = string.Empty;
        public string Receiver
        {
            get { return _sReceiver; }
            set { _sReceiver = value; }
        }

        /// <summary>
        /// Context, server record and service proxy are fetched once in the constructor; the list
        /// builders reuse _uas on every type switch.
        /// </summary>
        private UAManagement.Context.CBaseSystemContext _bsContext;
        private ServerInfo _srvInfo;
        private Dralalio.ApproveService.IApproveService _uas;

        /// <summary>
        /// Looks up the approve server over a short-lived ODBC connection and keeps only the
        /// service proxy. An exception from Open or the lookup leaves the constructor and the
        /// control is not created.
        /// </summary>
        public SelectReceiver()
        {
            InitializeComponent();
            _bsContext = new UAManagement.Context.CBaseSystemContext();
            OdbcConnection Con;

            Con = new OdbcConnection(_bsContext.ConContext.UnidesConnectionString);
            Con.Open();
            _srvInfo = Server.GetByType(UAManagement.Server.WCFServerType.WCFApproveServer, Con);
            Con.Close();

            _uas = Dralalio.WorkflowManager.GetApproveService(_srvInfo);
        }

        /// <summary>
        /// False when no type is chosen, or when the input for the current type is empty: no
        /// flagged entry for user or group lists, or no text for free e-mail.
        /// </summary>
        public bool IsDataSet
        {
            get
            {
                if (cbReceiverTyp.SelectedIndex == -1)
                    return false;

                switch (_receiverTyp)
                {
                    case ReceiverType.UserList:
                    case ReceiverType.GroupList :
                        // A user or group type is set only by the selection handler, which always
                        // assigns a list, so the cast has a list to work on here.
                        if (string.IsNullOrEmpty(((ObservableSelectableNodeObjectList)ccbReceivers.ItemsSource).GetSelected()))
                            return false;
                        break;
                    case ReceiverType.FreeEMail:
                        if (string.IsNullOrEmpty(txtFreeEmail.Text))
                            return false;
                        break;
                }
                return true;
            }
        }

        #region Events

        /// <summary>
        /// Event ReceiverTypeChanged
        /// </summary>
        public event System.EventHandler<ReceiverTypeChangedEventArgs> ReceiverTypeChanged;

        /// <summary>
        /// OnReceiverTypeChanged
        /// </summary>
        /// <param name="sender">Das Objekt, welches das Event ausgelöst hat</param>
        /// <param name="args">Zusätzliche Informationen</param>
        protected void OnReceiverTypeChanged(object sender, ReceiverTypeChangedEventArgs args)
        {
            // With no subscribers the event is null, so it is raised only when someone listens.
            if (ReceiverTypeChanged != null)
                ReceiverTypeChanged(sender, args);
        }
        #endregion

        /// <summary>
        /// Runs on every change of cbReceiverTyp. It stores the type, rebuilds the matching input,
        /// clears Receiver, and raises ReceiverTypeChanged last, so listeners see the new input
        /// already in place.
        /// </summary>
        private void cbReceiverTyp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbReceiverTyp.SelectedItem != null)
            {
                // The combo's items are ReceiverType values themselves, so the selected item casts
                // straight to the enum.
                ReceiverType enmRcvTyp = (ReceiverType)cbReceiverTyp.SelectedItem;
                _receiverTyp = enmRcvTyp;
                switch (enmRcvTyp)
                {
                    case ReceiverType.UserList:
                        SetComboBoxAnUserList();
                        break;
                    case ReceiverType.GroupList :
                        SetComboBoxAnGroupList();
                        break;
                    case ReceiverType.FreeEMail:
                        SetComboBoxAnFreeEmail();
                        break;
                }

                _sReceiver = string.Empty;


                OnReceiverTypeChanged(this, new ReceiverTypeChangedEventArgs(enmRcvTyp));
            }

        }

        /// <summary>
        /// Hides the list, shows the text box and empties both, so no receiver from the previous
        /// type is kept.
        /// </summary>
        private void SetComboBoxAnFreeEmail()
        {
            ccbReceivers.Visibility = System.Windows.Visibility.Hidden;
            txtFreeEmail.Visibility = System.Windows.Visibility.Visible;

            
            ccbReceivers.ItemsSource = null;
            // Emptying a non-empty text box raises txtFreeEmail_TextChanged, which sets Receiver
            // to empty as well.
            txtFreeEmail.Text = "";
        }

        /// <summary>
        /// Fills the combo with all archive groups from the approve service.
        /// </summary>
        private void SetComboBoxAnGroupList()
        {
            ccbReceivers.Visibility = System.Windows.Visibility.Visible;
            txtFreeEmail.Visibility = System.Windows.Visibility.Hidden;
            ccbReceivers.ItemsSource = null;

            System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivGroup> list = new System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivGroup>();
            ObservableSelectableNodeObjectList listFilter = new ObservableSelectableNodeObjectList();
            
            try
            {
                // If the service is missing, not alive or throws, the list stays empty and the
                // combo gets an empty source.
                if (_uas != null && _uas.IsAlive())
                {
                    foreach (var item in _uas.GetArchivGroups())
                    {
                        list.Add(item);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            foreach (Dralalio.ApproveService.ArchivGroup item in list)
            {
                // The group name serves both as display text and as identifier, so SetData matches
                // stored values against group names.
                listFilter.Add(new SelectableNodeObject( item.Name , item.Name ));
            }
            ccbReceivers.ItemsSource = listFilter;
            ccbReceivers.DataContext = listFilter;
        }

        /// <summary>
        /// Fills the combo with archive users from the approve service. Users without an e-mail
        /// address are skipped, and two fixed entries are added at the end.
        /// </summary>
        private void SetComboBoxAnUserList()
        {
            ccbReceivers.Visibility = System.Windows.Visibility.Visible;
            txtFreeEmail.Visibility = System.Windows.Visibility.Hidden;

            System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivUser> list = new System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivUser>();
            ObservableSelectableNodeObjectList listFilter = new ObservableSelectableNodeObjectList();
            
            try
            {
                if (_uas != null && _uas.IsAlive())
                {
                    foreach (var item in _uas.GetArchivUser())
                    {
                        list.Add(item);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            foreach (Dralalio.ApproveService.ArchivUser item in list)
            {
                if (!string.IsNullOrEmpty(item.EMail))
                {
                    // The user is shown by full name but selected and stored by Identity.
                    listFilter.Add(new SelectableNodeObject(item.Fullname, item.Identity));
                }
            }
            // These two entries are added even when the service returns nothing, so the list is
            // never empty. Their identifiers are the plain strings ABSENDER and
            // BETEILIGTE_PERSONEN.
            listFilter.Add(new SelectableNodeObject("[Workflow Ersteller]", "ABSENDER"));
            listFilter.Add(new SelectableNodeObject("[Benutzer mit offenen Anfragen]", "BETEILIGTE_PERSONEN"));
            ccbReceivers.ItemsSource = listFilter;
            ccbReceivers.DataContext = listFilter;
        }

        

        /// <summary>
        /// Receiver mirrors the free e-mail text on every keystroke.
        /// </summary>
        private void txtFreeEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            _sReceiver = txtFreeEmail.Text;
        }

        /// <summary>
        /// Receiver becomes whatever the list reports as selected. The check skips the moment when
        /// ItemsSource has been set to null.
        /// </summary>
        private void ccbReceivers_CurrentTextChanged(object sender, RoutedEventArgs e)
        {
            if ((sender as ComboBox).ItemsSource != null)
            {
                _sReceiver = (((ObservableSelectableNodeObjectList)(sender as ComboBox).ItemsSource).GetSelected());

            }
        }

        /// <summary>
        /// ReadOnly zum Setzen und Abfragen des aktuellen Zustands.
        /// </summary>
        /// <value>The read only.</value>
        public bool ReadOnly
        {
            // Setting this only stores the flag; SetReadOnly also disables the inputs.
            get { return _bReadOnly; }
            set { _bReadOnly = value; }
        }

        /// <summary>
        /// Setzt die Komponente auf Readonly, sodas alle eingabefähigen Elements nicht mehr editierbar sind.
        /// <see cref="ReadOnly"/>
        /// </summary>
        public void SetReadOnly()
        {
            // Sets the flag and disables all three inputs, the type combo included, so the type
            // can no longer change either.
            _bReadOnly = true;
            ccbReceivers.IsEnabled = false;
            txtFreeEmail.IsEnabled = false;
            cbReceiverTyp.IsEnabled = false;
        }

        private bool _bReadOnly;

        /// <summary>
        /// Restores a stored selection. The type is selected first, and an empty sVon stops right
        /// after that.
        /// </summary>
        public BoolResult SetData(UAManagement.Helpers.ReceiverType typ , string sVon)
        {
            var bRet = new BoolResult();
            // If the type differs from the current one, this raises the selection handler, which
            // rebuilds ccbReceivers before the identifiers below are matched.
            cbReceiverTyp.SelectedItem = typ;

            if (string.IsNullOrEmpty(sVon))
                return bRet;

            switch (typ)
            {
                case UAManagement.Helpers.ReceiverType.UserList:
                case UAManagement.Helpers.ReceiverType.GroupList :
                    // sVon holds identifiers separated by semicolons. For "ABSENDER;12", the entry
                    // ABSENDER and the entry whose Identifier is "12" are flagged; identifiers not
                    // in the list are ignored.
                    foreach(string sG in sVon.Split(';'))
                    {
                        foreach (SelectableNodeObject sgO in (ObservableSelectableNodeObjectList)ccbReceivers.ItemsSource)
                        {
                            if(sgO.Identifier.Equals(sG))
                            {
                                sgO.IsSelected = true;
                            }
                        }
                    }
                    // Called once, after every flag is set.
                    ccbReceivers.SetText();
                    break;
                case ReceiverType.FreeEMail :
                    // Uses Collapsed here, where SetComboBoxAnFreeEmail uses Hidden. Setting the
                    // text raises txtFreeEmail_TextChanged, which fills Receiver.
                    ccbReceivers.Visibility = Visibility.Collapsed;
                    txtFreeEmail.Visibility = Visibility.Visible;
                    txtFreeEmail.Text = sVon;
                    break;
            }

            // The BoolResult is created fresh and returned without changes on every path.
            return bRet;
        }
    }
}
