/*
 * Single-choice receiver picker: either one archive user from the approve service or a typed free
 * e-mail address. The constructor connects to the approve service, fills the user combo cbxVon and
 * preselects the user-list type. Switching the type in cbReceiverTyp swaps the user combo and the
 * text box. The change handlers copy the chosen user's Identity or the typed address into
 * Receiver. SetData restores a stored value, and IsDataSet checks that the input for the current
 * type is filled.
 */
namespace ActivityLib.CustomControls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Odbc;
    using System.Windows;
    using System.Windows.Controls;

    using Dralalio;
    using Dralalio.ApproveService;

    using UAManagement;
    using UAManagement.Context;
    using UAManagement.Helpers;
    using UAManagement.Server;

    /// <summary>
    /// Interaktionslogik für SelectReceiverSimple.xaml
    /// </summary>
    public partial class SelectReceiverSimple
    {

        /// <summary>
        /// Gets Empfänger typ zum abfragen.
        /// </summary>
        public ReceiverTypeSimple ReceiverTyp
        {
            // Read-only from outside; only the type selection handler changes it.
            get { return _receiverTyp; }
        }

        /// <summary>
        /// Gets empfänger zum abfragen.
        /// </summary>
        public string Receiver
        {
            // Holds a user Identity for UserList, or the typed address for FreeEMail.
            get { return _sReceiver; }
        }

        /// <summary>
        /// Starts as UserList to match the type the constructor selects.
        /// </summary>
        private ReceiverTypeSimple _receiverTyp = ReceiverTypeSimple.UserList;
        private string _sReceiver = string.Empty;

        private CBaseSystemContext _bsContext;
        private ServerInfo _srvInfo;
        private IApproveService _uas;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectReceiverSimple"/> class.
        /// </summary>
        public SelectReceiverSimple()
        {
            InitializeComponent();
            _bsContext = new CBaseSystemContext();
            OdbcConnection Con;

            Con = new OdbcConnection(_bsContext.ConContext.UnidesConnectionString);
            Con.Open();
            _srvInfo = Server.GetByType(WCFServerType.WCFApproveServer, Con);
            Con.Close();

            _uas = WorkflowManager.GetApproveService(_srvInfo);
            SetComboBoxVon();
            // If this selection raises the type handler, it rebuilds the user list a second time.
            cbReceiverTyp.SelectedItem = ReceiverTypeSimple.UserList;
        }

        /// <summary>
        /// SetData
        /// </summary>
        /// <param name="typ">Art des Empfängers</param>
        /// <param name="sVon">Name des Empfängers</param>
        /// <returns>
        /// <see cref="BoolResult" />
        /// </returns>
        public BoolResult SetData(ReceiverTypeSimple typ, string sVon)
        {
            var bRet = new BoolResult();
            cbReceiverTyp.SelectedItem = typ;

            switch (typ)
            {
                case ReceiverTypeSimple.UserList:
                    // cnt counts items from -1 upward, so it equals the index of the match. For
                    // items A, B, C with sVon equal to B's Identity, the loop stops at cnt = 1.
                    var cnt = -1;
                    var bZiel = false;
                    foreach (ArchivUser saU in (System.Collections.IEnumerable)cbxVon.Items)
                    {
                        cnt++;
                        if (saU.Identity.Equals(sVon))
                        {
                            bZiel = true;
                            break;
                        }
                    }
                    // If no Identity matches, the current selection stays as it is. When a match
                    // is selected, cbxVon_SelectionChanged sets Receiver.
                    if (bZiel)
                    {
                        cbxVon.SelectedIndex = cnt;
                    }
                    break;
                case ReceiverTypeSimple.FreeEMail:
                    cbxVon.Visibility = Visibility.Collapsed;
                    
                    txtFreeEmailFrom.Visibility = Visibility.Visible;
                    // Setting the text raises txtFreeEmailFrom_TextChanged, which copies it into
                    // Receiver.
                    txtFreeEmailFrom.Text = sVon;
                    break;
            }

            return bRet;
        }

        /// <summary>
        /// Gibt an, ob alle notwendig Daten festgelegt wurden.
        /// </summary>
        /// <returns>
        /// Gibt an ob alle eingabe felder ausgefüllt sind.
        /// </returns>
        public bool IsDataSet
        {
            get
            {
                if (cbReceiverTyp.SelectedIndex == -1)
                    return false;

                switch (_receiverTyp)
                {
                    case ReceiverTypeSimple.UserList:
                        if (cbxVon.SelectedIndex == -1)
                            return false;
                        break;
                    case ReceiverTypeSimple.FreeEMail:
                        if (string.IsNullOrEmpty(txtFreeEmailFrom.Text))
                            return false;
                        break;
                }
                return true;
            }
        }

        /// <summary>
        /// Setzt die Komponente auf Readonly, sodas alle eingabefähigen Elements nicht mehr editierbar sind.
        /// </summary>
        public void SetReadOnly()
        {
            // Unlike the other receiver control, this keeps no read-only flag; it only disables
            // the three inputs.
            cbxVon.IsEnabled = false;
            txtFreeEmailFrom.IsEnabled = false;
            cbReceiverTyp.IsEnabled = false;
        }

        /// <summary>
        /// Reads the type from cbReceiverTyp, stores it, and rebuilds the matching input.
        /// </summary>
        private void cbxVonEmfangsArt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbReceiverTyp.SelectedItem != null)
            {
                ReceiverTypeSimple enmRcvTyp = (ReceiverTypeSimple)cbReceiverTyp.SelectedItem;
                _receiverTyp = enmRcvTyp;
                switch (enmRcvTyp)
                {
                    case ReceiverTypeSimple.UserList:
                        SetComboBoxVon();
                        break;
                    case ReceiverTypeSimple.FreeEMail:
                        SetComboBoxFromFreeEmail();
                        break;
                }
            }
        }

        /// <summary>
        /// Loads users from the approve service and keeps only those with an e-mail address. If the
        /// service is missing, not alive or throws, the combo is bound to an empty collection.
        /// </summary>
        private void SetComboBoxVon()
        {
            txtFreeEmailFrom.Visibility = Visibility.Hidden;
            cbxVon.Visibility = Visibility.Visible;

            var list = new ObservableCollection<ArchivUser>();
            ObservableCollection<ArchivUser> listFilter;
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
            catch (Exception)
            {
            }

            listFilter = new ObservableCollection<ArchivUser>();
            foreach (ArchivUser item in list)
            {
                if (!string.IsNullOrEmpty(item.EMail))
                {
                    listFilter.Add(item);
                }
            }
            cbxVon.ItemsSource = listFilter;
            // The combo binds to ArchivUser objects directly: it shows Fullname and uses Identity
            // as its selected value.
            cbxVon.DisplayMemberPath = "Fullname";
            cbxVon.SelectedValuePath = "Identity";
        }

        /// <summary>
        /// Clears the user items and the address, so nothing from the user list carries over into
        /// FreeEMail mode.
        /// </summary>
        private void SetComboBoxFromFreeEmail()
        {
            txtFreeEmailFrom.Visibility = Visibility.Visible;
            cbxVon.Visibility = Visibility.Hidden;

            cbxVon.ItemsSource = null;

            txtFreeEmailFrom.Text = "";
        }

        /// <summary>
        /// cbxVon_SelectionChanged
        /// </summary>
        /// <param name="sender">Das Objekt, welches das Event ausgelöst hat</param>
        /// <param name="e">Zusätzliche Informationen</param>
        private void cbxVon_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxVon.SelectedIndex != -1)
            {
                switch (_receiverTyp)
                {
                    case ReceiverTypeSimple.UserList:
                        Console.WriteLine("Selected User : {0}", (cbxVon.SelectedItem as ArchivUser).Identity);
                        _sReceiver = (cbxVon.SelectedItem as ArchivUser).Identity;
                        break;
                    case ReceiverTypeSimple.FreeEMail:
                        Console.WriteLine("Selected User : {0}", txtFreeEmailFrom.Text);
                        _sReceiver = txtFreeEmailFrom.Text;
                        break;
                }
            }
        }

        /// <summary>
        /// txtFreeEmailFrom_TextChanged
        /// </summary>
        /// <param name="sender">Das Objekt, welches das Event ausgelöst hat</param>
        /// <param name="e">Zusätzliche Informationen</param>
        private void txtFreeEmailFrom_TextChanged(object sender, TextChangedEventArgs e)
        {
            _sReceiver = txtFreeEmailFrom.Text;
        }

    }
}
