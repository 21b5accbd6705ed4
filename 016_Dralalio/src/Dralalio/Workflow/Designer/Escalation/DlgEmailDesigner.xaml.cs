/*
 * Edits an escalation email notification in a WPF dialog and saves it through the approve service.
 * The constructor loads the server's standard SMTP settings. It then fills the sender, recipient,
 * CC, text and SMTP fields from the passed NotifyEscalationAction, or uses defaults when none is
 * passed. Event handlers keep the form consistent: the standard-SMTP checkbox folds the custom
 * SMTP panel in and out, the auth type enables the credential fields, and the recipient type shows
 * or hides grpSV. On OK the inputs are checked and packed into a NotifyEscalationData, then sent
 * as a create when no action was given or as an update otherwise. The action the server returns is
 * exposed through NotifyEscalation.
 */
using System;
using System.Data.Odbc;
using System.Windows;
using System.Windows.Controls;
using Dralalio.ApproveService;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Server;
using ActivityLib.CustomControls;


namespace Dralalio.Workflow.Designer.Escalation
{
    /// <summary>
    /// Interaction logic for DlgEmailDesigner.xaml
    /// </summary>
    public partial class DlgEmailDesigner : Window
    {
        #region attributes
        /// <summary>
        /// The action being edited, or null for a new one. btnOK_Click replaces it with the action
        /// the server returns, so after a successful OK it holds the saved version.
        /// </summary>
        private NotifyEscalationAction _nea;
        private bool _bStandardSMTPExists;
        private OdbcConnection _con;
        private ServerInfo _serverInfo = null;
        IApproveService _uas;
        /// <summary>
        /// Standard SMTP settings read from the server, or null when the call failed. A null value
        /// blocks cbUseStandardSMTP_Checked from keeping the standard-SMTP option.
        /// </summary>
        SMTPSettingsInfo smtpInfo = null;
        #endregion

        #region construktor
        public DlgEmailDesigner(NotifyEscalationAction nea, OdbcConnection con, bool bReadOnly, ServerInfo serverInfo)
        {
            InitializeComponent();

            if (nea != null)
            {
                _nea = nea;
            }

            _con = con;
            _serverInfo = serverInfo;

            // A failed fetch only shows a warning. The dialog still opens with smtpInfo left null,
            // so only custom SMTP settings can be chosen.
            IApproveService uas = WorkflowManager.GetApproveService(_serverInfo);
            try
            {
                smtpInfo = uas.GetSMTPSettingsInfo();

            }
            catch
            {
                MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            
            if (nea != null)
            {
                _bStandardSMTPExists = nea.Data.UseStandardSMTP;
                cbUseStandardSMTP.IsChecked = nea.Data.UseStandardSMTP;
                cbxExecuteOnPostBack.IsChecked = nea.IncludePostBackWorkflows;
            }
            else
            {
                if (_con.State == System.Data.ConnectionState.Closed)
                {
                    _con.Open();
                }
                // A new action defaults to also running on post-back workflows.
                cbxExecuteOnPostBack.IsChecked = true;
                con.Close();

                // A new action starts on standard SMTP only when the server returned settings for
                // it.
                if (smtpInfo == null)
                { _bStandardSMTPExists = false; }
                else { _bStandardSMTPExists = true; }
                cbUseStandardSMTP.IsChecked = _bStandardSMTPExists;
            }

            if (_nea != null)
            {
                // The stored receiver types and values of the existing action are pushed into the
                // three receiver controls.
                selectReceiverVon.SetData(this._nea.Data.FromReceiveTyp, this._nea.Data.From);
                selectReceiverAn.SetData(this._nea.Data.ToReceiveTyp, this._nea.Data.To);
                selectReceiverCC.SetData(this._nea.Data.CCReceiveTyp, this._nea.Data.CC);

                txtBetreff.Text = _nea.Data.Subject;
                txtNachricht.Text = _nea.Data.Message;
                txtName.Text = _nea.Description;
                cbxAddWorkflowFelder.IsChecked = _nea.Data.IncludeWFData;
                cbUseStandardSMTP.IsChecked = _nea.Data.UseStandardSMTP;

                if (_nea.Data.SMTPSettingInfo != null)
                {
                    txtSMTPHost.Text = _nea.Data.SMTPSettingInfo.SMTPHOST;
                    txtBenutzer.Text = _nea.Data.SMTPSettingInfo.SMTPUSERNAME;
                    txtPasswd.Password = _nea.Data.SMTPSettingInfo.SMTPPASSWD;
                    cbSLLEnabled.IsChecked = _nea.Data.SMTPSettingInfo.SSLEnabled;

                    // The stored type is restored into the combo box, which raises
                    // cbAUTH_TYPE_SelectionChanged and enables or disables user and password.
                    cbAUTH_TYPE.SelectedItem = _nea.Data.SMTPSettingInfo.AuthType;
                    nePort.Value = _nea.Data.SMTPSettingInfo.SMTPPORT;
                }
                else
                {
                    // Without stored SMTP settings the combo box starts on the first AUTH_TYPE
                    // value, as for a new action.
                    this.cbAUTH_TYPE.SelectedIndex = 0;
                }


                // grpSV is only meaningful for an email recipient. The stored addressing type maps
                // back to the checkboxes: Forward checks cbRedirect, Copy checks cbSVCopy, and
                // Redirect clears both.
                if (_nea.Data.ToReceiveTyp == ReceiverType.Email)
                { 
                    this.grpSV.Visibility = Visibility.Visible;

                    switch (_nea.Data.TO_AdressingType)
                    {
                        case Dralalio.ApproveService.EmailAdressingFormatAdressingTypes.Redirect:
                            cbSVCopy.IsChecked = false;
                            cbRedirect.IsChecked = false;
                            break;
                        case Dralalio.ApproveService.EmailAdressingFormatAdressingTypes.Forward:
                            cbRedirect.IsChecked = true;
                            break;
                        case Dralalio.ApproveService.EmailAdressingFormatAdressingTypes.Copy:
                            cbSVCopy.IsChecked = true;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    this.grpSV.Visibility = Visibility.Collapsed;
                }
                   
               // The OK button is relabelled so the dialog reads as an edit of an existing action.
               this.btnOK.Content = "Bearbeiten";
            }
            else
            {
                // A new action starts with the first auth type selected. btnOK_Click casts
                // SelectedItem to AUTH_TYPE, so a selection must exist.
                this.cbAUTH_TYPE.SelectedIndex = 0;
                this.grpSV.Visibility = Visibility.Collapsed;
            }

            // Read-only mode is applied after the fields are filled, so stored values stay visible
            // but cannot be changed.
            if (bReadOnly)
            {
                SetReadOnlyControl();
            }

            // The handler is attached last. Any ReceiverTypeChanged raised by the SetData calls
            // above fires before the handler is attached, so it cannot reset the checkboxes
            // restored from the stored addressing type.
            this.selectReceiverAn.ReceiverTypeChanged += selectReceiverAn_ReceiverTypeChanged;
        }

        #endregion

        #region helpers
        /// <summary>
        /// Shows grpSV only for an email recipient. For User and Fix both addressing checkboxes are
        /// cleared, so btnOK_Click does not read stale choices. Any other type, such as NONE, hides
        /// the group without clearing them.
        /// </summary>
        void selectReceiverAn_ReceiverTypeChanged(object sender, ActivityLib.CustomControls.ReceiverTypeChangedEventArgs e)
        {
            // Hidden keeps the group's layout space, while the constructor uses Collapsed, which
            // frees it.
            Visibility grpSVVisibility = Visibility.Hidden;
            switch (e.ReceiverTyp)
            {
                case ReceiverType.Email:
                    grpSVVisibility = Visibility.Visible;
                    break;
                case ReceiverType.User:
                    cbRedirect.IsChecked = false;
                    cbSVCopy.IsChecked = false;
                    break;
                case ReceiverType.Fix:
                    cbRedirect.IsChecked = false;
                    cbSVCopy.IsChecked = false;
                    break;
                default:
                    break;
            }

            grpSV.Visibility = grpSVVisibility;

        }
                
        /// <summary>
        /// SetzeControls auf ReadOnly
        /// </summary>
        private void SetReadOnlyControl()
        {
            selectReceiverAn.SetReadOnly();
            selectReceiverCC.SetReadOnly();
            selectReceiverVon.SetReadOnly();

            txtBetreff.IsEnabled = false;
            cbUseStandardSMTP.IsEnabled = false;
            txtSMTPHost.IsEnabled = false;
            txtBenutzer.IsEnabled = false;
            txtPasswd.IsEnabled = false;
            cbSLLEnabled.IsEnabled = false;
            cbAUTH_TYPE.IsEnabled = false;
            txtNachricht.IsReadOnly = true;
            txtName.IsEnabled = false;
            cbxAddWorkflowFelder.IsEnabled = false;
            // btnOK is disabled and hidden, and btnCancel becomes the only way out, relabelled
            // "OK". It still runs btnCancel_Click, so a read-only dialog always ends with
            // DialogResult false.
            btnOK.IsEnabled = false;
            nePort.IsEnabled = false;
            grpSV.IsEnabled = false;
            cbxExecuteOnPostBack.IsEnabled = false;
            this.Title = "Benachrichtigung Details";
            btnOK.Visibility = Visibility.Hidden;
            btnCancel.Margin = new Thickness(221, 0, 232, 19);
            btnCancel.HorizontalAlignment = HorizontalAlignment.Center;
            btnCancel.Content = "OK";
            btnCancel.Focus();
        }
        #endregion       

        #region events
        /// <summary>
        /// Folds in the custom SMTP panel. When no standard settings exist, the panel is folded in
        /// first and the checkbox is then unchecked. Unchecking raises Unchecked, whose expand call
        /// restores the height, so the collapse and expand size changes stay paired.
        /// </summary>
        private void cbUseStandardSMTP_Checked(object sender, RoutedEventArgs e)
        {
            if (smtpInfo == null)
            {
                this.SetCollapsedMarginNachrichtPart();
                MessageBox.Show("Es existieren keine Standard SMTP-Einstellungen.\nBitte richten Sie einen Standard SMTP ein.", "Standrad SMTP-Einstellungen");
                cbUseStandardSMTP.IsChecked = false;

                return;
            }
            this.SetCollapsedMarginNachrichtPart();
        }

        private void cbUseStandardSMTP_Unchecked(object sender, RoutedEventArgs e)
        {
            this.SetExpandedMarginNachrichtPart();
        }

        /// <summary>
        /// Checks the inputs, builds a NotifyEscalationData from the form and saves it on the
        /// server. The dialog closes only after the server call succeeds; every failure returns
        /// early and leaves the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Each missing field adds a newline-prefixed label. For example, an empty subject and
            // name give "\nBetreff der Benachrichtigung\nBeschreibung der Eskalation", and a
            // non-empty result stops the save.
            string sResult = string.Empty;
           
            if (!selectReceiverVon.IsDataSet)
            {
                sResult += "\nAbsenderdaten";
            }
            
            Console.WriteLine("Von Typ : {0} - Value : {1}", selectReceiverVon.ReceiverTyp, selectReceiverVon.Receiver);

            if (!selectReceiverAn.IsDataSet)
            {
                sResult += "\nEmpf\x00e4nger";
            }

            Console.WriteLine("An Typ : {0} - Value : {1}", selectReceiverAn.ReceiverTyp, selectReceiverAn.Receiver);

            // Prüfung ob Pflichtfelder ausgefüllt worden sind
            if (string.IsNullOrEmpty(txtBetreff.Text))
            {
                sResult += "\nBetreff der Benachrichtigung";
            }
            // An empty message text is allowed when workflow fields are added, since the mail then
            // still has content.
            if (string.IsNullOrEmpty(txtNachricht.Text))
            {
                if (!cbxAddWorkflowFelder.IsChecked.Value)
                {
                    sResult += "\nText der Benachrichtigung";
                }
            }
            if (string.IsNullOrEmpty(txtName.Text))
            {
                sResult += "\nBeschreibung der Eskalation";
            }
            if (!string.IsNullOrEmpty(sResult))
            {
                MessageBox.Show(this, string.Format("Bitte erg\x00e4nzen Sie folgende Eingaben :\n{0}", sResult), "Fehlende Eingaben");
                return;
            }


            NotifyEscalationData ned = new NotifyEscalationData();

            ned.Subject = this.txtBetreff.Text;

            ned.Message = this.txtNachricht.Text;

            // An unset CC is stored as type NONE with an empty value, and the control is reset to
            // match.
            if (this.selectReceiverCC.IsDataSet)
            {
                Console.WriteLine("CC Typ : {0} - Value : {1}", selectReceiverCC.ReceiverTyp, selectReceiverCC.Receiver);
                ned.CCReceiveTyp = this.selectReceiverCC.ReceiverTyp;
                ned.CC = this.selectReceiverCC.Receiver;
            }
            else
            {
                ned.CCReceiveTyp = ReceiverType.NONE;
                ned.CC = "";
                this.selectReceiverCC.SetData(ReceiverType.NONE, "");
            }

            ned.FromReceiveTyp = this.selectReceiverVon.ReceiverTyp;
            ned.From = this.selectReceiverVon.Receiver;
            ned.ToReceiveTyp = this.selectReceiverAn.ReceiverTyp;
            ned.To = this.selectReceiverAn.Receiver;

            // Custom SMTP settings are checked and copied into a new SMTPSettingsInfo only when
            // standard SMTP is off. With standard SMTP on, SMTPSettingInfo is not assigned.
            if (this.cbUseStandardSMTP.IsChecked.Value)
            {
                ned.UseStandardSMTP = true;
            }
            else
            {
                ned.UseStandardSMTP = false;
                if (!this.CheckCustomSMTPData())
                {
                    MessageBox.Show(this, "Bitte erg\x00e4nzen Sie die SMTP Zugangsdaten.", "SMTP Zugangsdaten");
                    return;
                }
                ned.SMTPSettingInfo = new SMTPSettingsInfo();
                ned.SMTPSettingInfo.SSLEnabled = this.cbSLLEnabled.IsChecked.Value;
                ned.SMTPSettingInfo.SMTPHOST = this.txtSMTPHost.Text;
                ned.SMTPSettingInfo.SMTPPASSWD = this.txtPasswd.Password;
                ned.SMTPSettingInfo.SMTPPORT = (int)this.nePort.Value;
                ned.SMTPSettingInfo.SMTPUSERNAME = this.txtBenutzer.Text;
                ned.SMTPSettingInfo.AuthType = (AUTH_TYPE)this.cbAUTH_TYPE.SelectedItem;
            }

            ned.IncludeWFData = this.cbxAddWorkflowFelder.IsChecked.Value;

            // Inverse of the mapping in the constructor. For an email recipient, cbRedirect gives
            // Forward and cbSVCopy gives Copy. When neither is checked, TO_AdressingType is not
            // assigned here. User and Fix recipients always get Redirect.
            switch (selectReceiverAn.ReceiverTyp)
            {
                case ReceiverType.Email:
                    if (cbRedirect.IsChecked.Value)
                    {
                        ned.TO_AdressingType = Dralalio.ApproveService.EmailAdressingFormatAdressingTypes.Forward;
                    }
                    else if (cbSVCopy.IsChecked.Value)
                    {
                        ned.TO_AdressingType = Dralalio.ApproveService.EmailAdressingFormatAdressingTypes.Copy;
                    }
                    break;
                case ReceiverType.User:
                case ReceiverType.Fix:
                    ned.TO_AdressingType = Dralalio.ApproveService.EmailAdressingFormatAdressingTypes.Redirect;
                    break;
                default:
                    break;
            }

            // A new action is created and an existing one is updated by its ID. Both paths first
            // check that the workflow service is reachable, and both warn and keep the dialog open
            // when the check or the call fails.
            if (_nea == null)
            {
                if (WorkflowManager.CheckWorkflowService(this._serverInfo))
                {
                    _uas = WorkflowManager.GetApproveService(_serverInfo);
                    try
                    {
                        _nea = _uas.WFD_EscalationNotify_CreateEx(txtName.Text, this.cbxExecuteOnPostBack.IsChecked.Value, ned);

                    }
                    catch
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
            }
            else
            {
                if (WorkflowManager.CheckWorkflowService(this._serverInfo))
                {
                    _uas = WorkflowManager.GetApproveService(_serverInfo);
                    try
                    {
                        _nea = _uas.WFD_EscalationNotify_UpdateEx(_nea.ID, txtName.Text, this.cbxExecuteOnPostBack.IsChecked.Value, ned);

                    }
                    catch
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
            }
            // Setting DialogResult requires the window to have been shown with ShowDialog.
            DialogResult = true;
            this.Close();
        }
        /// <summary>
        /// Prüft die SMTP Daten für den Benachrichtigungsversand ob alle notwendigen Felder ausgefüllt wurden
        /// als notwendige Felder gelten :
        /// Bei Benutzung von Standard SMTP Einstellungen entfällt die Prüfung
        /// SMTP : Host
        /// SMTP :  Benutzername & Passwort (wenn AuthType User Name)
        /// </summary>
        /// <returns></returns>
        private bool CheckCustomSMTPData()
        {
            if (string.IsNullOrEmpty(this.txtSMTPHost.Text))
            {
                return false;
            }

            if (!cbUseStandardSMTP.IsChecked.Value)
            {
                var authType = (AUTH_TYPE)this.cbAUTH_TYPE.SelectedItem;
                switch (authType)
                {
                    case AUTH_TYPE.NONE:
                        break;
                    case AUTH_TYPE.AUTH_LOGIN:
                        if (string.IsNullOrEmpty(this.txtBenutzer.Text) || string.IsNullOrEmpty(this.txtPasswd.Password))
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Also serves as the closing button of the read-only mode.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();            
        }

        /// <summary>
        /// Setzt den Margin der SMTP Settings Eigenschaften der Nachrichtenelemente auf "aufgeklappt"
        /// </summary>
        private void SetExpandedMarginNachrichtPart()
        {
            expGrid.Visibility = Visibility.Visible;
            txtNachricht.Margin = new Thickness(131, 400, 0, 0);
            lblNachricht.Margin = new Thickness(25, 400, 0, 0);
            cbxAddWorkflowFelder.Margin = new Thickness(132, 520, 0, 0);

            lblName.Margin = new Thickness(10, 586, 0, 0);
            txtName.Margin = new Thickness(131, 589, 0, 0);

            rootGrid.Height += expGrid.Height;
            this.Height += 210;
        }

        /// <summary>
        /// Setzt den Margin der SMTP Settings Eigenschaften der Nachrichtenelemente auf "zugeklappt"
        /// </summary>
        private void SetCollapsedMarginNachrichtPart()
        {
            expGrid.Visibility = Visibility.Collapsed;
            lblNachricht.Margin = new Thickness(25, 186, 0, 0);
            txtNachricht.Margin = new Thickness(131, 191, 0, 0);
            cbxAddWorkflowFelder.Margin = new Thickness(131, 310, 0, 0);
            lblName.Margin = new Thickness(10, 367, 0, 0);
            txtName.Margin = new Thickness(131, 367, 0, 0);
            rootGrid.Height -= expGrid.Height;

            this.Height -= 210;
        }

        /// <summary>
        /// The null check covers a selection change that clears the selection. NONE and any
        /// AUTH_TYPE other than AUTH_LOGIN leave bValue false and disable both credential fields.
        /// Only AUTH_LOGIN enables them, matching the fields that CheckCustomSMTPData requires.
        /// </summary>
        private void cbAUTH_TYPE_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbAUTH_TYPE.SelectedItem != null)
            {
                var authType = (AUTH_TYPE)cbAUTH_TYPE.SelectedItem;
                bool bValue = false;
                switch (authType)
                {
                    case AUTH_TYPE.NONE:
                        bValue = false;
                        break;
                    case AUTH_TYPE.AUTH_LOGIN:
                        bValue = true;
                        break;
                    default:
                        break;
                }
                this.txtBenutzer.IsEnabled = bValue;
                this.txtPasswd.IsEnabled = bValue;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Together with cbSVCopy_Checked, this keeps at most one of the two addressing checkboxes
        /// checked.
        /// </summary>
        private void cbRedirect_Checked(object sender, RoutedEventArgs e)
        {
            this.cbSVCopy.IsChecked = false;
        }

        private void cbSVCopy_Checked(object sender, RoutedEventArgs e)
        {
            this.cbRedirect.IsChecked = false;
        }
        #endregion

        #region properties
        /// <summary>
        /// After a successful OK, returns the action the server returned. After cancel, returns the
        /// action passed to the constructor, which is null for a new one.
        /// </summary>
        public NotifyEscalationAction NotifyEscalation
        {
            get
            {
                return _nea;
            }
        }
        #endregion
    }
}
