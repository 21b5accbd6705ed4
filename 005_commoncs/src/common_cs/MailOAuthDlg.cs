/*
 * Dialog that collects OAuth2 settings for a Microsoft Exchange mail login (application ID, tenant
 * ID, redirect URI and scope) for either a CPop3AccInfo account or an SMTPSettingsInfo object.
 * Each constructor stores one of the two targets plus a mode flag. On Load the text boxes are
 * filled from the target, with public Microsoft defaults where redirect or scope are empty.
 * Authenticate first acquires a token through PoppyLib.MailOAuth, and only when that succeeds
 * writes the field values and token back to the same target and closes with OK. The default
 * buttons only change a text box.
 */
using System;
using System.Windows.Forms;

using UAManagement;
using UAManagement.Email;
using UAManagement.Server;

namespace common_cs {
    public partial class MailOAuthDlg : Form {
        /// <summary>
        /// Target for the account constructor; the settings constructor leaves it null, and Load
        /// and btnSave_Click test it for null to pick which object to read from and write to.
        /// </summary>
        private readonly CPop3AccInfo pop3AccInfo;
        private readonly SMTPSettingsInfo _smtpSettingsInfo;
        /// <summary>
        /// Chooses between the OAUTH_SMTP_* and OAUTH_* members of the account, and whether the
        /// SMTP scope button or the IMAP/POP scope buttons are shown.
        /// </summary>
        private readonly bool smtpMode;

        public MailOAuthDlg(CPop3AccInfo pop3AccInfo, bool smtpMode) : base() {
            this.pop3AccInfo = pop3AccInfo;
            this.smtpMode = smtpMode;
            InitializeComponent();
            // Assigned after InitializeComponent, so it replaces the font the designer code left
            // on the form.
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        public MailOAuthDlg(SMTPSettingsInfo smtpSettingsInfo, bool smtpMode) {
            _smtpSettingsInfo = smtpSettingsInfo;
            this.smtpMode = smtpMode;
            InitializeComponent();
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        private void MailOAuthDlg_Load(object sender, EventArgs e) {
            if (smtpMode) {
                btnImapDefault.Visible = false;
                btnPopDefault.Visible = false;
                btnSmtpDefault.Visible = true;

                // The account object takes precedence whenever it is set.
                if (pop3AccInfo != null) {
                    txtAppID.Text = pop3AccInfo.OAUTH_SMTP_CLIENT_ID;
                    txtTenantID.Text = pop3AccInfo.OAUTH_SMTP_TENANT_ID;
                    txtRedirectUri.Text = string.IsNullOrEmpty(pop3AccInfo.OAUTH_SMTP_REDIRECT_URI) ? "https://login.microsoftonline.com/common/oauth2/nativeclient" : pop3AccInfo.OAUTH_SMTP_REDIRECT_URI;
                    txtMailScope.Text = string.IsNullOrEmpty(pop3AccInfo.OAUTH_SMTP_MAIL_SCOPE) ? "https://outlook.office.com/SMTP.Send" : pop3AccInfo.OAUTH_SMTP_MAIL_SCOPE;
                } else {
                    txtAppID.Text = _smtpSettingsInfo.OAUTH_SMTP_CLIENT_ID;
                    txtTenantID.Text = _smtpSettingsInfo.OAUTH_SMTP_TENANT_ID;
                    txtRedirectUri.Text = string.IsNullOrEmpty(_smtpSettingsInfo.OAUTH_SMTP_REDIRECT_URI) ? "https://login.microsoftonline.com/common/oauth2/nativeclient" : _smtpSettingsInfo.OAUTH_SMTP_REDIRECT_URI;
                    txtMailScope.Text = string.IsNullOrEmpty(_smtpSettingsInfo.OAUTH_SMTP_MAIL_SCOPE) ? "https://outlook.office.com/SMTP.Send" : _smtpSettingsInfo.OAUTH_SMTP_MAIL_SCOPE;
                    // The text boxes already hold the previous values, so these two assignments
                    // change only the settings object, before any authentication, and they stay in
                    // effect even if the dialog is then cancelled.
                    _smtpSettingsInfo.OAUTH_SMTP_REDIRECT_URI = "https://login.microsoftonline.com/common/oauth2/nativeclient";
                    _smtpSettingsInfo.OAUTH_SMTP_MAIL_SCOPE = "https://outlook.office.com/SMTP.Send";
                }
            } else {
                btnImapDefault.Visible = true;
                btnPopDefault.Visible = true;
                btnSmtpDefault.Visible = false;

                if (pop3AccInfo != null) {
                    txtAppID.Text = pop3AccInfo.OAUTH_CLIENT_ID;
                    txtTenantID.Text = pop3AccInfo.OAUTH_TENANT_ID;
                    txtRedirectUri.Text = string.IsNullOrEmpty(pop3AccInfo.OAUTH_REDIRECT_URI) ? "https://login.microsoftonline.com/common/oauth2/nativeclient" : pop3AccInfo.OAUTH_REDIRECT_URI;
                    txtMailScope.Text = string.IsNullOrEmpty(pop3AccInfo.OAUTH_MAIL_SCOPE) ? "https://outlook.office.com/IMAP.AccessAsUser.All" : pop3AccInfo.OAUTH_MAIL_SCOPE;
                } else {
                    // Client and tenant ID come from the OAUTH_SMTP_* members here, while redirect
                    // and scope come from the OAUTH_* members.
                    txtAppID.Text = _smtpSettingsInfo.OAUTH_SMTP_CLIENT_ID;
                    txtTenantID.Text = _smtpSettingsInfo.OAUTH_SMTP_TENANT_ID;
                    txtRedirectUri.Text = string.IsNullOrEmpty(_smtpSettingsInfo.OAUTH_REDIRECT_URI) ? "https://login.microsoftonline.com/common/oauth2/nativeclient" : _smtpSettingsInfo.OAUTH_REDIRECT_URI;
                    txtMailScope.Text = string.IsNullOrEmpty(_smtpSettingsInfo.OAUTH_MAIL_SCOPE) ? "https://outlook.office.com/IMAP.AccessAsUser.All" : _smtpSettingsInfo.OAUTH_MAIL_SCOPE;
                }
            }
        }

        /// <summary>
        /// Declared async void because it is an event handler; the await resumes on the UI thread,
        /// so the later text box reads and the DialogResult assignment run on that thread.
        /// </summary>
        private async void btnSave_Click(object sender, EventArgs e) {
            // IsNullOrEmpty rejects only null or "", so a field containing just spaces passes this
            // check.
            if (string.IsNullOrEmpty(txtAppID.Text) || string.IsNullOrEmpty(txtTenantID.Text) || string.IsNullOrEmpty(txtRedirectUri.Text) || string.IsNullOrEmpty(txtMailScope.Text)) {
                MessageBox.Show("Es müssen alle Felder gefüllt werden.", "OAuth2 mit Exchange konfigurieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Constructor order is redirect URI, scope, application ID, tenant ID, unlike the
            // order of the text boxes.
            PoppyLib.MailOAuth clsMailOAuth = new PoppyLib.MailOAuth(txtRedirectUri.Text, txtMailScope.Text, txtAppID.Text, txtTenantID.Text);
            BoolResult result = await clsMailOAuth.AcquireToken();

            // On failure nothing is written back and the dialog stays open, so the user can
            // correct the fields and retry.
            if (result.Result) {
                if (smtpMode) {
                    if (pop3AccInfo != null) {
                        pop3AccInfo.OAUTH_SMTP_CLIENT_ID = txtAppID.Text;
                        pop3AccInfo.OAUTH_SMTP_TENANT_ID = txtTenantID.Text;
                        pop3AccInfo.OAUTH_SMTP_REDIRECT_URI = txtRedirectUri.Text;
                        pop3AccInfo.OAUTH_SMTP_MAIL_SCOPE = txtMailScope.Text;
                        // The token is stored together with the settings it was acquired with, so
                        // both stay consistent.
                        pop3AccInfo.OAUTH_SMTP_MSALV3_TOKEN = clsMailOAuth.MsalV3Token;
                    } else {
                        _smtpSettingsInfo.OAUTH_SMTP_CLIENT_ID = txtAppID.Text;
                        _smtpSettingsInfo.OAUTH_SMTP_TENANT_ID = txtTenantID.Text;
                        _smtpSettingsInfo.OAUTH_SMTP_REDIRECT_URI = txtRedirectUri.Text;
                        _smtpSettingsInfo.OAUTH_SMTP_MAIL_SCOPE = txtMailScope.Text;
                        _smtpSettingsInfo.OAUTH_SMTP_MSALV3_TOKEN = clsMailOAuth.MsalV3Token;
                    }
                } else {
                    if (pop3AccInfo != null) {
                        pop3AccInfo.OAUTH_CLIENT_ID = txtAppID.Text;
                        pop3AccInfo.OAUTH_TENANT_ID = txtTenantID.Text;
                        pop3AccInfo.OAUTH_REDIRECT_URI = txtRedirectUri.Text;
                        pop3AccInfo.OAUTH_MAIL_SCOPE = txtMailScope.Text;
                        pop3AccInfo.OAUTH_MSALV3_TOKEN = clsMailOAuth.MsalV3Token;
                    } else {
                        // In this branch the settings object is written to its OAUTH_SMTP_*
                        // members as well, matching the SMTP-mode branch above.
                        _smtpSettingsInfo.OAUTH_SMTP_CLIENT_ID = txtAppID.Text;
                        _smtpSettingsInfo.OAUTH_SMTP_TENANT_ID = txtTenantID.Text;
                        _smtpSettingsInfo.OAUTH_SMTP_REDIRECT_URI = txtRedirectUri.Text;
                        _smtpSettingsInfo.OAUTH_SMTP_MAIL_SCOPE = txtMailScope.Text;
                        _smtpSettingsInfo.OAUTH_SMTP_MSALV3_TOKEN = clsMailOAuth.MsalV3Token;
                    }
                }

                // Setting DialogResult on a form shown with ShowDialog closes it and hands OK back
                // to the caller.
                DialogResult = DialogResult.OK;
            } else {
                // The error text comes from the failed BoolResult returned by AcquireToken.
                MessageBox.Show(result.Error.ErrorMsg, "OAuth Token", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The default buttons only replace the text box value; nothing reaches the target object
        /// until authentication succeeds.
        /// </summary>
        private void btnImapDefault_Click(object sender, EventArgs e) {
            txtMailScope.Text = "https://outlook.office.com/IMAP.AccessAsUser.All";
        }

        private void btnPopDefault_Click(object sender, EventArgs e) {
            txtMailScope.Text = "https://outlook.office.com/POP.AccessAsUser.All";
        }

        private void btnDefaultRedirect_Click(object sender, EventArgs e) {
            txtRedirectUri.Text = "https://login.microsoftonline.com/common/oauth2/nativeclient";
        }

        private void btnSmtpDefault_Click(object sender, EventArgs e) {
            txtMailScope.Text = "https://outlook.office.com/SMTP.Send";
        }
    }
}
