/*
 * Code-behind for a workflow designer that edits a mail-sending activity, keeping named template
 * controls in step with the activity's model properties (To, CC, From, Passwd, EMailGrouped). When
 * loaded in expanded view, it looks up the controls in the content template, finds the approval
 * server through an ODBC lookup, and asks that service for SMTP defaults and a system email. It
 * then rebuilds the recipient and sender pickers for the stored receiver types and marks the
 * stored values. After that, text-changed handlers write To and CC back, and the password box
 * stores an encrypted Passwd. Selection and checkbox handlers switch pickers, move the message
 * area, and tie the collector email to the standard SMTP host and the sender fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using Infragistics.Windows.Editors;
using System.Collections.ObjectModel;
using Dralalio.ApproveService;
using System.Activities.Presentation.Model;
using UAServerCom = UAManagement.Server;
using Types;
using System.Collections.ObjectModel;
using Types;
using Dralalio;
using System.Activities.Presentation;
using UAManagement.Context;
using UAManagement.Server;
using UAManagement;
using UAManagement.Helpers;
using System.Data.Odbc;
using UAManagement.Base.ServiceFactory;

namespace ActivityLib.Allgemein
{
    // Interaction logic for EmailDesignerExt.xaml
    public partial class EmailDesignerExt
    {
        /// <summary>
        /// Set at the start of Loaded, even when not expanded; the selection-changed handlers need
        /// both this flag and ShowExpanded, so selections raised while the template is still being
        /// built are ignored.
        /// </summary>
        bool _bIsLoaded = false;
        /// <summary>
        /// To picker for ARCHIVGROUP; its items use the group name as both label and identifier.
        /// </summary>
        ComboBoxExt.ComboWithCheckboxes cbxAn;
        ComboBox cbxVon;
        ComboBox cbxVonEmfangsArt;
        /// <summary>
        /// To picker for ARCHIVUSER; it holds users that have an email, plus a final "[Workflow
        /// Ersteller]" entry whose identifier is ABSENDER.
        /// </summary>
        ComboBoxExt.ComboWithCheckboxes cbxAnUser;
        /// <summary>
        /// CC pickers for users and groups; both CurrentTextChanged events are routed to one
        /// handler that writes CC.
        /// </summary>
        ComboBoxExt.ComboWithCheckboxes cbxCCUser;
        ComboBoxExt.ComboWithCheckboxes cbxCCGroup;

        CheckBox cbUseStandardSMTPHost;
        /// <summary>
        /// Collector-email checkbox; while it is checked, the sender fields are locked and the
        /// standard SMTP host is forced on.
        /// </summary>
        CheckBox cbxSammelEmail;
        ComboBox cbxEmfangsArt;
        ComboBox cbxCCEmfangsArt;
        PasswordBox passwordBox1;
        TextBox txtFreeEmail;
        TextBox txtFreeEmailFrom;
        TextBox txtFreeEmailCC;

        /// <summary>
        /// Grid with the custom SMTP settings; its Height is added to or removed from rootGrid when
        /// it is shown or collapsed.
        /// </summary>
        Grid expGrid;
        Grid rootGrid;
        TextBox txtNachricht;
        Label lblNachricht;
        ComboBox cbxAuthType;
        CheckBox cbxAddInfoFelder;

        TextBox txtBenutzer;
        TextBox txtSMTPHost;
        XamNumericEditor XamNumericInput1;
        CheckBox cbxEnableSSL;
        CheckBox cbUmleiten;
        CheckBox cbKopieSV;
        GroupBox grpSTV;
        /// <summary>
        /// Used only to get the connection string for the approval server lookup in Loaded.
        /// </summary>
        CBaseSystemContext _bsContext;
        /// <summary>
        /// Server record passed to WorkflowManager.GetApproveService, both here and each time a
        /// user list is rebuilt.
        /// </summary>
        ServerInfo _srvInfo;
        IApproveService _uas;
        /// <summary>
        /// Taken from the designer's service container; it supplies every user and group list.
        /// </summary>
        DralalioMemberManager _mm;
        /// <summary>
        /// True when the approval service returned SMTP settings; it is one of the two conditions
        /// for enabling the collector email.
        /// </summary>
        bool _bCanUseMailCollector;

        public EmailDesignerExt()
        {
            this.InitializeComponent();
            // The named controls live in the content template, so they can only be looked up once
            // the control has loaded.
            this.Loaded += new RoutedEventHandler(EmailDesignerExt_Loaded);
        }

        /// <summary>
        /// Each time the designer switches to expanded view, ExpandState is reset to false;
        /// switching back leaves it unchanged.
        /// </summary>
        protected override void OnShowExpandedChanged(bool newValue)
        {
            if (newValue)
            {
                ExpandState = false;
            }
        }

        /// <summary>
        /// Does all setup in a fixed order: finds the controls, contacts the service, lays out SMTP
        /// and auth, restores stored recipients and sender, wires handlers, then settles the
        /// collector-email state.
        /// </summary>
        void EmailDesignerExt_Loaded(object sender, RoutedEventArgs e)
        {
            _bIsLoaded = true;
            object oTo = null;
            object oCC = null;
            object oFrom = null;

            // Only the expanded template has these controls; in collapsed view nothing below runs
            // and every control field stays null.
            if (ShowExpanded)
            {
                ContentPresenter presenter = MainContentPresenter;

                // FindName with the presenter resolves names inside that template instance; a
                // missing name gives null through the as cast.
                cbxAn = presenter.ContentTemplate.FindName("cbxAn", presenter) as ComboBoxExt.ComboWithCheckboxes;
                cbUseStandardSMTPHost = presenter.ContentTemplate.FindName("cbUseStandardSMTPHost", presenter) as CheckBox;
                cbxSammelEmail = presenter.ContentTemplate.FindName("cbxSammelEmail", presenter) as CheckBox;
                cbxEmfangsArt = presenter.ContentTemplate.FindName("cbxEmfangsArt", presenter) as ComboBox;
                cbxCCEmfangsArt = presenter.ContentTemplate.FindName("cbxCCEmfangsArt", presenter) as ComboBox;
                cbxAnUser = presenter.ContentTemplate.FindName("cbxAnUser", presenter) as ComboBoxExt.ComboWithCheckboxes;
                cbxCCUser = presenter.ContentTemplate.FindName("cbxCCUser", presenter) as ComboBoxExt.ComboWithCheckboxes;
                cbxCCGroup = presenter.ContentTemplate.FindName("cbxCCGroup", presenter) as ComboBoxExt.ComboWithCheckboxes;
                passwordBox1 = presenter.ContentTemplate.FindName("passwordBox1", presenter) as PasswordBox;

                cbxVon = presenter.ContentTemplate.FindName("cbxVon", presenter) as ComboBox;
                cbxVonEmfangsArt = presenter.ContentTemplate.FindName("cbxVonEmfangsArt", presenter) as ComboBox;
                txtFreeEmailFrom = presenter.ContentTemplate.FindName("txtFreeEmailFrom", presenter) as TextBox;
                txtFreeEmail = presenter.ContentTemplate.FindName("txtFreeEmail", presenter) as TextBox;
                txtFreeEmailCC = presenter.ContentTemplate.FindName("txtFreeEmailCC", presenter) as TextBox;

                expGrid = presenter.ContentTemplate.FindName("expGrid", presenter) as Grid;
                txtNachricht = presenter.ContentTemplate.FindName("txtNachricht", presenter) as TextBox;
                lblNachricht = presenter.ContentTemplate.FindName("lblNachricht", presenter) as Label;
                cbxAddInfoFelder = presenter.ContentTemplate.FindName("cbxAddInfoFelder", presenter) as CheckBox;
                rootGrid = presenter.ContentTemplate.FindName("rootGrid", presenter) as Grid;
                cbxAuthType = presenter.ContentTemplate.FindName("cbxAuthType", presenter) as ComboBox;
                txtBenutzer = presenter.ContentTemplate.FindName("txtBenutzer", presenter) as TextBox;
                txtSMTPHost = presenter.ContentTemplate.FindName("txtSMTPHost", presenter) as TextBox;
                XamNumericInput1 = presenter.ContentTemplate.FindName("XamNumericInput1", presenter) as XamNumericEditor;
                cbxEnableSSL = presenter.ContentTemplate.FindName("cbxEnableSSL", presenter) as CheckBox;
                cbUmleiten = presenter.ContentTemplate.FindName("cbUmleiten", presenter) as CheckBox;
                // The template names this control cbKopieSTV, not the field's name.
                cbKopieSV = presenter.ContentTemplate.FindName("cbKopieSTV", presenter) as CheckBox;
                grpSTV = presenter.ContentTemplate.FindName("grpSTV", presenter) as GroupBox;
                // The ODBC connection is open only for the approval-server lookup and is closed
                // right after.
                _bsContext = new CBaseSystemContext(null, null);
                OdbcConnection c = new OdbcConnection(_bsContext.ConContext.BririvanConnectionString);
                c.Open();
                _srvInfo = Server.GetByType(WCFServerType.WCFApproveServer, c);
                c.Close();
                _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                _uas = WorkflowManager.GetApproveService(_srvInfo);
                SMTPSettingsInfo smtContext;
                smtContext = null;
                // A missing service and a service with no SMTP settings both lead to the same
                // result: the standard host option is disabled.
                if (_uas != null)
                {
                    smtContext = _uas.GetSMTPSettingsInfo();
                }
                if (smtContext != null)
                {
                    _bCanUseMailCollector = true;
                    cbUseStandardSMTPHost.IsEnabled = true;
                }
                else
                {
                    _bCanUseMailCollector = false;
                    cbUseStandardSMTPHost.IsEnabled = false;
                }
                // Checked loads the defaults and collapses the custom SMTP grid; unchecked shows
                // the grid and moves the message area below it.
                if (cbUseStandardSMTPHost.IsChecked.Value)
                {
                    SetStandardSMTPHost();
                }
                else
                {
                    SetExpandedMarginNachrichtPart();
                }
                // With NONE, EnableAuthFields clears user and password; SetPasswdFromWFToView
                // below still fills the box from the stored value afterwards.
                if (((AUTH_TYPE)cbxAuthType.SelectedItem) == AUTH_TYPE.NONE)
                {
                    EnableAuthFields(false);
                }
                else
                {
                    EnableAuthFields(true);
                }

                // Stored To, CC and From are read before the pickers are rebuilt; a null Value
                // means the property was never set.
                if (this.ModelItem.Properties["To"].Value != null)
                {
                    oTo = this.ModelItem.Properties["To"].Value.GetCurrentValue();
                }

                if (this.ModelItem.Properties["CC"].Value != null)
                {
                    oCC = this.ModelItem.Properties["CC"].Value.GetCurrentValue();
                }

                if (this.ModelItem.Properties["From"].Value != null)
                {
                    oFrom = this.ModelItem.Properties["From"].Value.GetCurrentValue();
                }
                SetPasswdFromWFToView();

                // Each receiver type first builds its list, then marks the stored entries. In the
                // FREE_EMAIL case the setup clears the text box, so the stored text is assigned
                // after it.
                if (cbxEmfangsArt.SelectedItem != null)
                {
                    switch ((ReceiverType)cbxEmfangsArt.SelectedItem)
                    {
                        case ReceiverType.ARCHIVUSER:
                            SetComboBoxAnUserList();
                            SetSelected(oTo, cbxAnUser);
                            break;

                        case ReceiverType.ARCHIVGROUP:
                            SetComboBoxAnGroupList();
                            SetSelected(oTo, cbxAn);
                            break;

                        case ReceiverType.FREE_EMAIL:
                            SetComboBoxAnFreeEmail();
                            if (oTo != null)
                            {
                                txtFreeEmail.Text = oTo.ToString();
                            }
                            break;
                    }
                }

                // Same pattern as for To, but for CC; the stored semicolon-separated value is
                // marked in the user or group picker.
                if (cbxCCEmfangsArt.SelectedItem != null)
                {
                    switch ((ReceiverType)cbxCCEmfangsArt.SelectedItem)
                    {
                        case ReceiverType.ARCHIVUSER:
                            SetComboBoxCCUserList();
                            SetSelected(oCC, cbxCCUser);
                            break;

                        case ReceiverType.ARCHIVGROUP:
                            SetComboBoxCCGroupList();
                            SetSelected(oCC, cbxCCGroup);
                            break;

                        case ReceiverType.FREE_EMAIL:
                            SetComboBoxCCFreeEmail();
                            if (oCC != null)
                            {
                                txtFreeEmailCC.Text = oCC.ToString();
                            }
                            break;
                    }
                }

                if (cbxVonEmfangsArt.SelectedItem != null)
                {
                    switch ((ReceiverTypeSimple)cbxVonEmfangsArt.SelectedItem)
                    {
                        case ReceiverTypeSimple.USER:
                            SetComboBoxVon();
                            // The stored From is matched against each user's Identity; with no
                            // match, SelectedIndex -1 leaves the sender empty.
                            foreach (ArchivUser ArchUser in cbxVon.Items)
                            {
                                if (ArchUser.Identity.Equals(oFrom))
                                {
                                    cbxVon.SelectedValue = ArchUser.Identity;
                                    break;
                                }
                            }
                            if (cbxVon.SelectedValue == null)
                            {
                                cbxVon.SelectedIndex = -1;
                            }
                            break;

                        case ReceiverTypeSimple.FREE_EMAIL:
                            SetComboBoxFromFreeEmail();
                            if (oFrom != null)
                            {
                                txtFreeEmailFrom.Text = oFrom.ToString();
                            }
                            break;
                    }
                }

                // Handlers are attached after the stored values are marked; from then on, each
                // change in a picker rewrites To or CC from the list's selected items.
                cbxAnUser.CurrentTextChanged += new System.Windows.RoutedEventHandler(cbxAnUser_CurrentTextChanged);
                cbxAn.CurrentTextChanged += new System.Windows.RoutedEventHandler(cbxAn_CurrentTextChanged);
                cbxCCUser.CurrentTextChanged += new System.Windows.RoutedEventHandler(cbxCCUser_CurrentTextChanged);
                cbxCCGroup.CurrentTextChanged += new System.Windows.RoutedEventHandler(cbxCCUser_CurrentTextChanged);

                // A collector sender needs a reachable service that reports a system email.
                bool bEnableCollectorVon;
                bEnableCollectorVon = false;
                if (_uas == null || _uas.GetSystemEmail() == null)
                {
                    bEnableCollectorVon = false;
                }
                else
                {
                    bEnableCollectorVon = true;
                }
                cbxSammelEmail.SetValue(ToolTipService.ShowOnDisabledProperty, true);
                // Four cases: both conditions missing, only the system email missing, only the
                // SMTP settings missing, or both present. Only the last enables the checkbox, and
                // the tooltip names what is missing. Example: settings present but no system email
                // goes to the second case, which disables the collector and leaves the sender
                // editable.
                if (!_bCanUseMailCollector && !bEnableCollectorVon)
                {
                    cbxSammelEmail.ToolTip = "Standard SMTP-Host und eingetragener Emailadresse von SU erfoderlich";
                    cbxSammelEmail.IsEnabled = false;
                }
                else if (!bEnableCollectorVon)
                {
                    cbxSammelEmail.ToolTip = "Eingetragene Emailadresse von SU erfoderlich";
                    cbxSammelEmail.IsEnabled = false;
                    SetVonEnabled(true);
                }
                else if (!_bCanUseMailCollector)
                {
                    cbxSammelEmail.ToolTip = "Standard SMTP-Host erfoderlich";
                    cbxSammelEmail.IsEnabled = false;
                }
                else
                {
                    cbxSammelEmail.IsEnabled = true;
                    cbUseStandardSMTPHost.IsEnabled = true;
                }

                // The current check state decides whether the sender fields and the standard host
                // toggle are locked; this runs before the stored EMailGrouped value is checked
                // below.
                if (cbxSammelEmail.IsChecked.Value)
                {
                    cbUseStandardSMTPHost.IsEnabled = false;
                    SetVonEnabled(false);
                }
                else
                {
                    cbUseStandardSMTPHost.IsEnabled = true;
                    SetVonEnabled(true);
                }

                // The stored value is parsed from its text; anything that is not "True"/"False"
                // counts as false. A stored true without both conditions is reported and
                // unchecked, and that fires the Unchecked handler, which unlocks the sender
                // fields.
                if (this.ModelItem.Properties["EMailGrouped"].Value != null)
                {
                    object oEmailGrouped = this.ModelItem.Properties["EMailGrouped"].Value.GetCurrentValue();
                    bool bEmailGrouped = false;
                    bool.TryParse(oEmailGrouped.ToString(), out bEmailGrouped);
                    if (bEmailGrouped)
                    {
                        if (!bEnableCollectorVon || !_bCanUseMailCollector)
                        {
                            MessageBox.Show("Die Einstellung als Sammel-Email wurde entfernt, da die Voraussetzungen nicht erfüllt sind.", "Sammel-Email", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            cbxSammelEmail.IsChecked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables all three sender controls together.
        /// </summary>
        private void SetVonEnabled(bool bState)
        {
            cbxVon.IsEnabled = bState;
            txtFreeEmailFrom.IsEnabled = bState;
            cbxVonEmfangsArt.IsEnabled = bState;
        }

        /// <summary>
        /// Returns false when the host is blank, or, for AUTH_LOGIN, when the user name or the
        /// stored (encrypted) Passwd is blank. It checks the model value, not the password box, so
        /// a password only counts once PasswordChanged has written it.
        /// </summary>
        private bool CheckSmtpEntry()
            {
            if(String.IsNullOrWhiteSpace(txtSMTPHost.Text))
                {
                return false;
                }
            if(((AUTH_TYPE)cbxAuthType.SelectedItem) == AUTH_TYPE.AUTH_LOGIN)
                {
                if(String.IsNullOrWhiteSpace(txtBenutzer.Text))
                    {
                    return false;
                    }
                if(ModelItem.Properties["Passwd"] != null)
                    {
                    if(String.IsNullOrWhiteSpace(ModelItem.Properties["Passwd"].Value.GetCurrentValue().ToString()))
                        {
                        return false;
                        }        
                    }
                }   
            return true;
            }
        
        /// <summary>
        /// Collapses the custom grid first, then gets the defaults from
        /// WFServerBase.GetServiceClient rather than from the service cached in Loaded. If no
        /// defaults exist, it restores the expanded layout and unchecks both the standard host and
        /// the collector.
        /// </summary>
        private void SetStandardSMTPHost()
        {
            SetCollapsedMarginNachrichtPart();
            IApproveService approveService = WFServerBase.GetServiceClient();
            SMTPSettingsInfo StdSMTP;
            StdSMTP = null;
            if (approveService != null)
            {
                StdSMTP = approveService.GetSMTPSettingsInfo();
            }
            if (StdSMTP != null)
            {
                // Setting the password fires PasswordChanged, which stores it encrypted. Setting
                // the auth type afterwards fires its selection handler, so a NONE default clears
                // the user and password just copied.
                txtBenutzer.Text = StdSMTP.SMTPUSERNAME;
                passwordBox1.Password = StdSMTP.SMTPPASSWD;
                txtSMTPHost.Text = StdSMTP.SMTPHOST;
                XamNumericInput1.Value = StdSMTP.SMTPPORT;
                cbxAuthType.SelectedItem = StdSMTP.AuthType;
                cbxEnableSSL.IsChecked = StdSMTP.SSLEnabled;
                _bCanUseMailCollector = true;
            }
            else
            {
                MessageBox.Show("In der Verwaltung sind keine Standardwerte hinterlegt.", "Standard SMTP-Host Einstellungen", MessageBoxButton.OK);
                SetExpandedMarginNachrichtPart();
                cbUseStandardSMTPHost.IsChecked = false;
                cbxSammelEmail.IsChecked = false;
                _bCanUseMailCollector = false;
            }
        }

        /// <summary>
        /// Handles both CC pickers; it does nothing until the sender's list is built. It writes the
        /// list's selected identifiers to CC.
        /// </summary>
        void cbxCCUser_CurrentTextChanged(object sender, RoutedEventArgs e)
        {
            if ((sender as ComboBox).ItemsSource != null && this.ModelItem.Properties["CC"] != null)
            {
                string s = ((ObservableSelectableNodeObjectList)(sender as ComboBox).ItemsSource).GetSelected();
                this.ModelItem.Properties["CC"].SetValue(s);
            }
        }

        /// <summary>
        /// Shows the stored Passwd decrypted; an empty stored value gives an empty box. Assigning
        /// the box fires PasswordChanged, which encrypts it again and stores it back.
        /// </summary>
        private void SetPasswdFromWFToView()
        {
            if (this.ModelItem.Properties["Passwd"].Value != null)
            {
                string sRawPasswd = this.ModelItem.Properties["Passwd"].Value.GetCurrentValue().ToString();
                string str = string.Empty;
                if ((sRawPasswd != null) && !string.IsNullOrEmpty(sRawPasswd))
                {
                    // Must use the same key as passwordBox1_PasswordChanged, or stored passwords
                    // will not decrypt.
                    Blowfish blowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                    str = blowfish.Decrypt(sRawPasswd);
                }
                this.passwordBox1.Password = str;
            }
        }

        /// <summary>
        /// Splits the stored value on ';' and selects the first item whose Identifier equals each
        /// part; parts with no match are ignored. Split does not trim, so in "a; b" the part " b"
        /// matches nothing. SetText then refreshes the shown text.
        /// </summary>
        private void SetSelected(object oTo, ActivityLib.ComboBoxExt.ComboWithCheckboxes cbx)
        {
            if (oTo != null)
            {
                string[] arrTo = oTo.ToString().Split(new char[] { ';' });
                foreach (string sTo in arrTo)
                {
                    // The caller must have already set ItemsSource to an
                    // ObservableSelectableNodeObjectList, as the load path does just before each
                    // call.
                    IEnumerable<SelectableNodeObject> SNO = (cbx.ItemsSource as ObservableSelectableNodeObjectList).Cast<SelectableNodeObject>().Where(c => c.Identifier.Equals(sTo));
                    if (SNO != null)
                    {
                        if (SNO.Count() > 0)
                        {
                            SNO.First<SelectableNodeObject>().IsSelected = true;
                        }
                    }
                }
                cbx.SetText();
            }
        }

        /// <summary>
        /// Writes the group picker's selection to To, but only while its list is set; the user and
        /// free-email setups clear that list.
        /// </summary>
        void cbxAn_CurrentTextChanged(object sender, RoutedEventArgs e)
        {
            if ((sender as ComboBox).ItemsSource != null && this.ModelItem.Properties["To"] != null)
            {
                string s = ((ObservableSelectableNodeObjectList)(sender as ComboBox).ItemsSource).GetSelected();
                this.ModelItem.Properties["To"].SetValue(s);
            }
        }

        /// <summary>
        /// Writes the selected identifiers of the sending CC picker to CC, with the same null-list
        /// guard as the other handlers.
        /// </summary>
        void cbxCC_CurrentTextChanged(object sender, RoutedEventArgs e)
        {
            if ((sender as ComboBox).ItemsSource != null && this.ModelItem.Properties["CC"] != null)
            {
                string s = ((ObservableSelectableNodeObjectList)(sender as ComboBox).ItemsSource).GetSelected();
                this.ModelItem.Properties["CC"].SetValue(s);
            }
        }

        /// <summary>
        /// Shows the user combo and hides the free-text box. Users load only while the cached
        /// service responds, and any failure leaves the list empty. Unlike the To lists, users are
        /// not filtered by email and no ABSENDER entry is added.
        /// </summary>
        private void SetComboBoxVon()
        {
            txtFreeEmailFrom.Visibility = Visibility.Hidden;
            cbxVon.Visibility = Visibility.Visible;
            ObservableCollection<ArchivUser> ArchUserList = new ObservableCollection<ArchivUser>();
            try
            {
                if (_uas != null && _uas.IsAlive())
                {
                    foreach (ArchivUser item in _mm.GetUserList())
                    {
                        ArchUserList.Add(item);
                    }
                }
            }
            catch (System.Exception ex)
            { }
            cbxVon.ItemsSource = ArchUserList;
            cbxVon.DisplayMemberPath = "Fullname";
            cbxVon.SelectedValuePath = "Identity";
        }

        /// <summary>
        /// Works like SetSelected, but always on cbxCCUser.
        /// </summary>
        private void SetSelectedCC(object oCC)
        {
            if (oCC != null)
            {
                string[] arrCC = oCC.ToString().Split(new char[] { ';' });
                foreach (string sTo in arrCC)
                {
                    IEnumerable<SelectableNodeObject> SNO = (cbxCCUser.ItemsSource as ObservableSelectableNodeObjectList).Cast<SelectableNodeObject>().Where(c => c.Identifier.Equals(sTo));
                    if (SNO != null)
                    {
                        if (SNO.Count() > 0)
                        {
                            SNO.First<SelectableNodeObject>().IsSelected = true;
                        }
                    }
                }
                cbxCCUser.SetText();
            }
        }

        /// <summary>
        /// Builds the CC user list from users with an email, without changing visibility and
        /// without the ABSENDER entry.
        /// </summary>
        private void SetComboBoxCC()
        {
            ObservableCollection<ArchivUser> ArchUserList = new ObservableCollection<ArchivUser>();
            try
            {
                if (_uas != null && _uas.IsAlive())
                {
                    foreach (ArchivUser item in _mm.GetUserList())
                    {
                        ArchUserList.Add(item);
                    }
                }
            }
            catch (System.Exception ex)
            { }
            ObservableSelectableNodeObjectList anSelUser = new ObservableSelectableNodeObjectList();
            foreach (ArchivUser user in ArchUserList)
            {
                if (!String.IsNullOrEmpty(user.EMail))
                {
                    anSelUser.Add(new SelectableNodeObject(user.Fullname, user.Identity));
                }
            }
            cbxCCUser.ItemsSource = anSelUser;
            cbxCCUser.DataContext = anSelUser;
        }

        /// <summary>
        /// Writes the user picker's selection to To while its list is set.
        /// </summary>
        void cbxAnUser_CurrentTextChanged(object sender, RoutedEventArgs e)
        {
            if ((sender as ComboBox).ItemsSource != null && this.ModelItem.Properties["To"] != null)
            {
                string s = ((ObservableSelectableNodeObjectList)(sender as ComboBox).ItemsSource).GetSelected();
                this.ModelItem.Properties["To"].SetValue(s);
            }
        }

        /// <summary>
        /// Switches To to the user picker and shows grpSTV, whose redirect and copy options apply
        /// only to user recipients. The service is fetched again through _srvInfo; if it is
        /// unreachable, or loading fails, only the ABSENDER entry remains.
        /// </summary>
        private void SetComboBoxAnUserList()
        {
            cbxAnUser.Visibility = Visibility.Visible;
            cbxAn.Visibility = Visibility.Hidden;
            txtFreeEmail.Visibility = Visibility.Hidden;
            grpSTV.Visibility = Visibility.Visible;
            // Clearing the group list stops cbxAn's text handler from writing To while it is
            // hidden.
            cbxAn.ItemsSource = null;
            ObservableCollection<ArchivUser> ArchUserList = new ObservableCollection<ArchivUser>();
            IApproveService approveService = WorkflowManager.GetApproveService(_srvInfo);
            try
            {
                if (approveService != null && approveService.IsAlive())
                {
                    foreach (ArchivUser item in _mm.GetUserList())
                    {
                        ArchUserList.Add(item);
                    }
                }
            }
            catch (System.Exception ex)
            { }
            ObservableSelectableNodeObjectList anSelUser = new ObservableSelectableNodeObjectList();
            foreach (ArchivUser user in ArchUserList)
            {
                if (!String.IsNullOrEmpty(user.EMail))
                {
                    anSelUser.Add(new SelectableNodeObject(user.Fullname, user.Identity));
                }
            }
            // Appended last, so a stored "ABSENDER" part in To selects this entry.
            anSelUser.Add(new SelectableNodeObject("[Workflow Ersteller]", "ABSENDER"));
            cbxAnUser.ItemsSource = anSelUser;
            cbxAnUser.DataContext = anSelUser;
        }

        /// <summary>
        /// Same as the To user list, but for CC; it hides the other CC controls and leaves
        /// cbxCCGroup's list in place.
        /// </summary>
        private void SetComboBoxCCUserList()
        {
            cbxCCUser.Visibility = Visibility.Visible;
            cbxCCGroup.Visibility = Visibility.Hidden;
            txtFreeEmailCC.Visibility = Visibility.Hidden;
            ObservableCollection<ArchivUser> ArchUserList = new ObservableCollection<ArchivUser>();
            IApproveService approveService = WorkflowManager.GetApproveService(_srvInfo);
            try
            {
                if (approveService != null && approveService.IsAlive())
                {
                    foreach (ArchivUser item in _mm.GetUserList())
                    {
                        ArchUserList.Add(item);
                    }
                }
            }
            catch (System.Exception ex)
            { }
            ObservableSelectableNodeObjectList anSelUser = new ObservableSelectableNodeObjectList();
            foreach (ArchivUser user in ArchUserList)
            {
                if (!String.IsNullOrEmpty(user.EMail))
                {
                    anSelUser.Add(new SelectableNodeObject(user.Fullname, user.Identity));
                }
            }
            anSelUser.Add(new SelectableNodeObject("[Workflow Ersteller]", "ABSENDER"));
            cbxCCUser.ItemsSource = anSelUser;
            cbxCCUser.DataContext = anSelUser;
        }

        /// <summary>
        /// Switches To to the group picker. It hides grpSTV and unchecks redirect and copy, since
        /// those apply only to users, and clears the user list so its handler stops writing To.
        /// </summary>
        private void SetComboBoxAnGroupList()
        {
            cbxAnUser.Visibility = Visibility.Hidden;
            cbxAn.Visibility = Visibility.Visible;
            txtFreeEmail.Visibility = Visibility.Hidden;
            cbUmleiten.IsChecked = false;
            cbKopieSV.IsChecked = false;
            grpSTV.Visibility = Visibility.Hidden;
            cbxAnUser.ItemsSource = null;
            ObservableCollection<ArchivGroup> ArchGroupList = new ObservableCollection<ArchivGroup>();
            try
            {
                if (_uas != null && _uas.IsAlive())
                {
                    IEnumerable<ArchivGroup> groups = _mm.GetGroups();
                    foreach (ArchivGroup aGroup in groups)
                    {
                        ArchGroupList.Add(aGroup);
                    }
                }
            }
            catch (System.Exception ex)
            {}
            ObservableSelectableNodeObjectList anSelGroup = new ObservableSelectableNodeObjectList();
            foreach (ArchivGroup group in ArchGroupList)
            {
                anSelGroup.Add(new SelectableNodeObject(group.Name, group.Name));
            }
            cbxAn.ItemsSource = anSelGroup;
            cbxAn.DataContext = anSelGroup;
        }

        /// <summary>
        /// Shows only the free-text box and clears both lists and the text; anyone restoring stored
        /// text must assign it after this call.
        /// </summary>
        private void SetComboBoxAnFreeEmail()
        {
            cbxAnUser.Visibility = Visibility.Hidden;
            cbxAn.Visibility = Visibility.Hidden;
            txtFreeEmail.Visibility = Visibility.Visible;
            grpSTV.Visibility = Visibility.Hidden;
            cbUmleiten.IsChecked = false;
            cbKopieSV.IsChecked = false;
            cbxAn.ItemsSource = null;
            cbxAnUser.ItemsSource = null;
            txtFreeEmail.Text = "";
        }

        /// <summary>
        /// Attaches this designer to SendMailExt and hides every listed property from the property
        /// grid except To, so the rest are edited only through this designer.
        /// </summary>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type activityType = typeof(SendMailExt);

            builder.AddCustomAttributes(activityType, new DesignerAttribute(typeof(EmailDesignerExt)));

            builder.AddCustomAttributes(activityType, activityType.GetProperty("To"), new BrowsableAttribute(true));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("From"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Subject"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("CC"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("SmtpHost"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Port"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("EnableInfoFields"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Body"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Username"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Passwd"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("EnableSSL"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Authentifizierung"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("ReceiverTyp"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("ReceiverTypCC"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("ReceiverTypFrom"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("SVCopy"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Redirect"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(activityType, activityType.GetProperty("EnableStandardSMTPHost"), new BrowsableAttribute(false));
        }

        /// <summary>
        /// Loads the SMTP defaults and collapses the custom settings grid.
        /// </summary>
        private void cbUseStandardSMTPHost_Checked(object sender, RoutedEventArgs e)
        {
            SetStandardSMTPHost();
        }

        /// <summary>
        /// Shows the custom SMTP grid again.
        /// </summary>
        private void cbUseStandardSMTPHost_Unchecked(object sender, RoutedEventArgs e)
        {
            SetExpandedMarginNachrichtPart();
        }

        /// <summary>
        /// Shows the custom grid and moves the message label, text box and info-fields checkbox
        /// down by 190 units compared with the collapsed layout (for example, text top 198 becomes
        /// 388), then grows rootGrid by expGrid.Height. Each call adds height, so it must alternate
        /// with the collapsed version.
        /// </summary>
        private void SetExpandedMarginNachrichtPart()
        {
            if (expGrid != null)
            {
                expGrid.Visibility = Visibility.Visible;
                txtNachricht.Height = 146;
                txtNachricht.Margin = new Thickness(146, 388, 0, 0);
                lblNachricht.Margin = new Thickness(12, 386, 0, 0);
                cbxAddInfoFelder.Margin = new Thickness(148, 539, 0, 0);
                rootGrid.Height += expGrid.Height;
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// Reverse of the expanded layout: it hides the grid, moves the message area up, and
        /// shrinks rootGrid by expGrid.Height.
        /// </summary>
        private void SetCollapsedMarginNachrichtPart()
        {
            expGrid.Visibility = Visibility.Collapsed;
            lblNachricht.Margin = new Thickness(14, 196, 0, 0);
            txtNachricht.Height = 146;
            txtNachricht.Margin = new Thickness(146, 198, 0, 0);
            cbxAddInfoFelder.Margin = new Thickness(150, 349, 0, 0);
            rootGrid.Height -= expGrid.Height;
            this.InvalidateVisual();
        }

        private void cbxAddInfoFelder_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void cbxAddInfoFelder_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Collapsing the expander checks the standard host, whose Checked handler loads the
        /// defaults.
        /// </summary>
        private void SMTPHostExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            cbUseStandardSMTPHost.IsChecked = true;
        }

        /// <summary>
        /// Rebuilds the To picker for the new type but does not restore a stored value; To in the
        /// model keeps its old value until a picker's text changes. NONE leaves the current picker
        /// as it is.
        /// </summary>
        private void cbxEmfangsArt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ShowExpanded && _bIsLoaded)
            {
                switch ((ReceiverType)cbxEmfangsArt.SelectedItem)
                {
                    case ReceiverType.ARCHIVUSER:
                        SetComboBoxAnUserList();
                        break;
                    case ReceiverType.ARCHIVGROUP:
                        SetComboBoxAnGroupList();
                        break;
                    case ReceiverType.FREE_EMAIL:
                        SetComboBoxAnFreeEmail();
                        break;

                    case ReceiverType.NONE:
                        break;
                }
            }
        }

        /// <summary>
        /// NONE disables and clears the credentials, AUTH_LOGIN enables them, and any other value
        /// leaves them as they are.
        /// </summary>
        private void cbxAuthType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ShowExpanded && _bIsLoaded)
            {
                AUTH_TYPE auth_type = (AUTH_TYPE)cbxAuthType.SelectedItem;
                if (this.ModelItem.Properties["Authentifizierung"].Value != null)
                {
                    this.ModelItem.Properties["Authentifizierung"].Value.GetCurrentValue();
                }

                switch (auth_type)
                {
                    case AUTH_TYPE.NONE:
                        EnableAuthFields(false);
                        break;

                    case AUTH_TYPE.AUTH_LOGIN:
                        EnableAuthFields(true);
                        break;
                }
            }
        }

        /// <summary>
        /// Disabling also clears the user name and password; clearing the password fires
        /// PasswordChanged, which stores an empty Passwd.
        /// </summary>
        private void EnableAuthFields(bool bFlag)
        {
            txtBenutzer.IsEnabled = bFlag;
            passwordBox1.IsEnabled = bFlag;

            if (!bFlag)
            {
                txtBenutzer.Text = "";
                passwordBox1.Password = "";
            }
        }

        /// <summary>
        /// Encrypts a non-empty password and stores it in Passwd; an empty box stores an empty
        /// string, which CheckSmtpEntry treats as missing.
        /// </summary>
        private void passwordBox1_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.ModelItem.Properties["Passwd"] != null)
            {
                string str3 = string.Empty;
                Blowfish blowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                if (!string.IsNullOrEmpty(passwordBox1.Password))
                {
                    str3 = blowfish.Encrypt(passwordBox1.Password);
                }
                this.ModelItem.Properties["Passwd"].SetValue(str3);
            }
        }

        /// <summary>
        /// Same switch as for To, but for the CC picker; NONE leaves the CC controls unchanged.
        /// </summary>
        private void cbxCCEmfangsArt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ShowExpanded && _bIsLoaded)
            {
                switch ((ReceiverType)cbxCCEmfangsArt.SelectedItem)
                {
                    case ReceiverType.ARCHIVUSER:
                        SetComboBoxCCUserList();
                        break;
                    case ReceiverType.ARCHIVGROUP:
                        SetComboBoxCCGroupList();
                        break;
                    case ReceiverType.FREE_EMAIL:
                        SetComboBoxCCFreeEmail();
                        break;

                    case ReceiverType.NONE:
                        break;
                }
            }
        }

        /// <summary>
        /// Shows only the CC free-text box and clears both CC lists and the text.
        /// </summary>
        private void SetComboBoxCCFreeEmail()
        {
            txtFreeEmailCC.Visibility = Visibility.Visible;
            cbxCCUser.Visibility = Visibility.Hidden;
            cbxCCGroup.Visibility = Visibility.Hidden;
            cbxCCUser.ItemsSource = null;
            cbxCCGroup.ItemsSource = null;
            txtFreeEmailCC.Text = "";
        }

        /// <summary>
        /// Shows the group CC picker; group names are both label and identifier. A service failure
        /// leaves the list empty.
        /// </summary>
        private void SetComboBoxCCGroupList()
        {
            cbxCCGroup.Visibility = Visibility.Visible;
            cbxCCUser.Visibility = Visibility.Hidden;
            txtFreeEmailCC.Visibility = Visibility.Hidden;
            ObservableCollection<ArchivGroup> ArchGroupList = new ObservableCollection<ArchivGroup>();
            try
            {
                if (_uas != null && _uas.IsAlive())
                {
                    IEnumerable<ArchivGroup> groups = _mm.GetGroups();
                    foreach (ArchivGroup aGroup in groups)
                    {
                        ArchGroupList.Add(aGroup);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
            ObservableSelectableNodeObjectList anSelGroup = new ObservableSelectableNodeObjectList();
            foreach (ArchivGroup group in ArchGroupList)
            {
                anSelGroup.Add(new SelectableNodeObject(group.Name, group.Name));
            }
            cbxCCGroup.ItemsSource = anSelGroup;
            cbxCCGroup.DataContext = anSelGroup;
        }

        /// <summary>
        /// The sender has only two kinds: a user from the list, or a free email address.
        /// </summary>
        private void cbxVonEmfangsArt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ShowExpanded && _bIsLoaded)
            {
                switch ((ReceiverTypeSimple)cbxVonEmfangsArt.SelectedItem)
                {
                    case ReceiverTypeSimple.USER:
                        SetComboBoxVon();
                        break;

                    case ReceiverTypeSimple.FREE_EMAIL:
                        SetComboBoxFromFreeEmail();
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the sender text box, clears the user list and empties the text.
        /// </summary>
        private void SetComboBoxFromFreeEmail()
        {
            txtFreeEmailFrom.Visibility = Visibility.Visible;
            cbxVon.Visibility = Visibility.Hidden;
            cbxVon.ItemsSource = null;
            txtFreeEmailFrom.Text = "";
        }

        /// <summary>
        /// Redirect and copy exclude each other: checking one unchecks the other, and both may be
        /// off.
        /// </summary>
        private void cbUmleiten_Checked(object sender, RoutedEventArgs e)
        {
            cbKopieSV.IsChecked = false;
        }

        private void cbKopieSTV_Checked(object sender, RoutedEventArgs e)
        {
            cbUmleiten.IsChecked = false;
        }

        /// <summary>
        /// Locks the sender and turns on the standard host, whose Checked handler loads the
        /// defaults, then locks that toggle. If no defaults exist, SetStandardSMTPHost unchecks
        /// this box again from inside this handler.
        /// </summary>
        private void cbxSammelEmail_Checked(object sender, RoutedEventArgs e)
        {
            cbxVon.IsEnabled = false;
            txtFreeEmailFrom.IsEnabled = false;
            cbxVonEmfangsArt.IsEnabled = false;
            if (!cbUseStandardSMTPHost.IsChecked.Value)
            {
                cbUseStandardSMTPHost.IsChecked = true;
            }
            cbUseStandardSMTPHost.IsEnabled = false;
        }

        /// <summary>
        /// Unlocks the sender controls and the standard host toggle; the host stays checked.
        /// </summary>
        private void cbxSammelEmail_Unchecked(object sender, RoutedEventArgs e)
        {
            cbxVon.IsEnabled = true;
            txtFreeEmailFrom.IsEnabled = true;
            cbxVonEmfangsArt.IsEnabled = true;
            cbUseStandardSMTPHost.IsEnabled = true;
        }
    }
}
