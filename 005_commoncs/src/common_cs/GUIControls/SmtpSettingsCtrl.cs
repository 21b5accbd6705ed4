/*
 * A WinForms user control that edits SMTP settings (host, port, SSL, sender address,
 * authentication type) and tracks whether they differ from what was loaded. Callers load settings
 * through SettingsInfo or InitializeControl. The setter fills the editors under a loading guard
 * and stores a hash of the loaded object from SMTPSettings.GetMdD5. Each edit rebuilds a settings
 * object from the editors with GetSmtpInfo and compares its hash with the stored one, which
 * enables Save and raises DirtyFlagChanged. Username, password and OAuth values have no editor:
 * they live on _smtpSettingsInfo, the configure dialogs change them, and GetSmtpInfo copies them
 * into every result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using UAManagement.Server;

using UAManagement;
using UAManagement.Context;
using System.Data.Odbc;
using MailKit.Security;

namespace common_cs.GUIControls
{
    public class SmtpSettingsCtrl : UserControl
    {
        /// <summary>
        /// Holds the loaded settings and is the only place the credential and OAuth values are kept
        /// between dialogs. cbAuth_SelectionChanged writes AuthType into it, and the constructor
        /// gives it an instance so handlers work before any load.
        /// </summary>
        SMTPSettingsInfo _smtpSettingsInfo; 
        bool _bIsDirty;
        /// <summary>
        /// While true, ComputeDirtyFlag returns at once, so the setter's own writes to the editors
        /// are not compared against a stale hash.
        /// </summary>
        bool _bLoading;
        /// <summary>
        /// Hash of the settings as last loaded through SettingsInfo, used as the baseline by
        /// ComputeDirtyFlag.
        /// </summary>
        string _sMD5SumVromSetted=string.Empty;
        CBaseSystemContext _baseContext;

        private System.ComponentModel.IContainer components = null;
        private UltraLabel ultraLabel2;
        private UltraComboEditor cbAuth;
        private UltraGroupBox ultraGroupBox1;
        private UltraCheckEditor ucbSSLEnabled;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umePort;
        private UltraLabel ultraLabel5;
        private UltraTextEditor uteSMTPHost;
        private UltraLabel ultraLabel4;
        private UltraButton btnSave;
        private UltraButton btnReset;
        private UltraButton btnSendTestEMail;
        private UltraButton btnConfigure;
        private UltraGroupBox ultraGroupBox2;
        private UltraTextEditor txtAbsenderEMail;
        private UltraLabel ultraLabel1;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMTPSettingsInfo SettingsInfo
        {
            get
            {
                return GetSmtpInfo();
            }
            set
            {
                _smtpSettingsInfo = value;
                if (_smtpSettingsInfo != null)
                {
                    _bLoading = true;
                    uteSMTPHost.Text = _smtpSettingsInfo.SMTPHOST;
                    umePort.Value = _smtpSettingsInfo.SMTPPORT;
                    // Selects the combo item whose DataValue equals the loaded AuthType. If none
                    // matches, the previous selection stays. The selection change runs
                    // cbAuth_SelectionChanged, whose dirty check is skipped because _bLoading is
                    // set.
                    foreach (Infragistics.Win.ValueListItem item in cbAuth.Items)
                    {
                        var _enum= (AUTH_TYPE)item.DataValue;
                        if (_smtpSettingsInfo.AuthType==_enum)
                        {
                            cbAuth.SelectedItem = item;
                            break;
                        }
                    }                    
                    ucbSSLEnabled.Checked = _smtpSettingsInfo.SSLEnabled;
                    // The baseline hash is taken from the passed object, not from the editors, so
                    // it also covers credentials and OAuth fields.
                    _sMD5SumVromSetted = SMTPSettings.GetMdD5(_smtpSettingsInfo);
                    txtAbsenderEMail.Text = _smtpSettingsInfo.SMTPEMAILFROM;
                    // This must follow the text assignments above, because Control_TextChanged
                    // enables Save on every text change, loading included. The dirty event fires
                    // only when the flag actually goes from true to false.
                    btnSave.Enabled = false;
                    _bLoading = false;
                    if (_bIsDirty)
                    {
                        _bIsDirty = false;
                        FireDirtyFlagChanged();
                    }
                }                
            }
        }

        /// <summary>
        /// An empty selection disables Configure and returns without a dirty check. OAuth2 locks
        /// the sender field because btnConfigure_Click fills it from the OAuth credentials.
        /// </summary>
        private void cbAuth_SelectionChanged(object sender, EventArgs e)
        {
            if (cbAuth.SelectedIndex == -1)
            {
                btnConfigure.Enabled = false;
                return;
            }
            AUTH_TYPE authType = (AUTH_TYPE)cbAuth.SelectedItem.DataValue;
            _smtpSettingsInfo.AuthType=authType;
            switch (authType)
            {
                case AUTH_TYPE.NONE:
                    btnConfigure.Enabled = false;
                    txtAbsenderEMail.Enabled = true;                    
                    break;
                case  AUTH_TYPE.OAUTH2:
                    btnConfigure.Enabled = true;
                    txtAbsenderEMail.Enabled = false;
                    break;
                case AUTH_TYPE.AUTH_LOGIN:
                    btnConfigure.Enabled = true;
                    txtAbsenderEMail.Enabled = true; 
                    break;
                default:
                    break;
            }

            ComputeDirtyFlag();
        }

        private void ucbSSLEnabled_CheckedChanged(object sender, EventArgs e)
        {
            ComputeDirtyFlag();
        }

        /// <summary>
        /// Enables Save on any host or sender text change, even when the hash still matches the
        /// loaded one.
        /// </summary>
        private void Control_TextChanged(object sender, EventArgs e)
        {
            ComputeDirtyFlag();
            if(!btnSave.Enabled)
                btnSave.Enabled = true;
        }

        /// <summary>
        /// True once any change has differed from the loaded hash. Loading settings through
        /// SettingsInfo sets it back to false.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return _bIsDirty;
            }
        }

        /// <summary>
        /// Combo items are added after InitializeComponent, so they exist before any load. The port
        /// editor's TextChanged is wired in InitializeComponent instead of here.
        /// </summary>
        public SmtpSettingsCtrl()
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _smtpSettingsInfo = new SMTPSettingsInfo();
            cbAuth.Items.Add(AUTH_TYPE.NONE, "Keine");
            cbAuth.Items.Add(AUTH_TYPE.AUTH_LOGIN, "Benutzer/Passwort");
            cbAuth.Items.Add(AUTH_TYPE.OAUTH2, "OAuth2");


            uteSMTPHost.TextChanged += Control_TextChanged;
            txtAbsenderEMail.TextChanged += Control_TextChanged;
            ucbSSLEnabled.CheckedChanged += ucbSSLEnabled_CheckedChanged;
            cbAuth.SelectionChanged += cbAuth_SelectionChanged;
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Loads the settings first, then keeps the context.
        /// </summary>
        public void InitializeControl(SMTPSettingsInfo info, CBaseSystemContext baseContext)
        {
            this.SettingsInfo = info;
            _baseContext = baseContext;
        }

        /// <summary>
        /// Can only set the flag to true. For example, with host "a" loaded, typing "ab" changes
        /// the hash, enables Save and raises the event with true. Deleting the "b" again matches
        /// the hash and does nothing, so the flag and Save stay on. Only the SettingsInfo setter
        /// clears the flag. The event is raised again on each differing change.
        /// </summary>
        private void ComputeDirtyFlag()
        {
            if (_bLoading)
                return;
            bool bIsDirty = _sMD5SumVromSetted != SMTPSettings.GetMdD5(GetSmtpInfo());
            if (bIsDirty)
            {
                btnSave.Enabled = true;
                _bIsDirty = bIsDirty;
                FireDirtyFlagChanged();
            }
        }

        public event EventHandler<DirtyFlafChangedEvArs> DirtyFlagChanged;

        private void FireDirtyFlagChanged()
        {
            if (DirtyFlagChanged != null)
                DirtyFlagChanged(this, new DirtyFlafChangedEvArs(_bIsDirty));
        }

        /// <summary>
        /// Port mapping: an empty editor (DBNull) gives -1, text that does not parse gives 0, and
        /// "587" gives 587. No auth selection gives NONE.
        /// </summary>
        private SMTPSettingsInfo GetSmtpInfo()
        {
            SMTPSettingsInfo result = new SMTPSettingsInfo();
            result.SMTPHOST = uteSMTPHost.Text;
           if(umePort.Value is DBNull)
                result.SMTPPORT = -1;
           else
            {
                int val = 0;
                if(int.TryParse(umePort.Value.ToString(),out val))
                    result.SMTPPORT = val;
                else
                    result.SMTPPORT = 0;
            }                
            result.SMTPEMAILFROM = txtAbsenderEMail.Text;
            if (cbAuth.SelectedItem == null)
            {
                result.AuthType = AUTH_TYPE.NONE;
            }
            else
            {
                result.AuthType = ((AUTH_TYPE)cbAuth.SelectedItem.DataValue);
            }

            result.SSLEnabled = ucbSSLEnabled.Checked;

            // Values without an editor come from the stored settings, so changes made in the
            // configure dialogs reach the hash and the caller.
            result.SMTPUSERNAME = _smtpSettingsInfo.SMTPUSERNAME;
            result.SMTPPASSWD =_smtpSettingsInfo.SMTPPASSWD;
            result.OAUTH_MAIL_SCOPE =_smtpSettingsInfo.OAUTH_MAIL_SCOPE;
            result.OAUTH_REDIRECT_URI=_smtpSettingsInfo.OAUTH_REDIRECT_URI;
            result.OAUTH_SMTP_CLIENT_ID=_smtpSettingsInfo.OAUTH_SMTP_CLIENT_ID;
            result.OAUTH_SMTP_MAIL_SCOPE=_smtpSettingsInfo.OAUTH_SMTP_MAIL_SCOPE;
            result.OAUTH_SMTP_MSALV3_TOKEN=_smtpSettingsInfo.OAUTH_SMTP_MSALV3_TOKEN;
            result.OAUTH_SMTP_REDIRECT_URI=_smtpSettingsInfo.OAUTH_SMTP_REDIRECT_URI;
            result.OAUTH_SMTP_TENANT_ID=_smtpSettingsInfo.OAUTH_SMTP_TENANT_ID;

            result.SMTPEMAILFROM = txtAbsenderEMail.Text;
            return result;
        }
 
        /// <summary>
        /// The connection context is initialised before the prompt, even if the user answers No.
        /// The editors are cleared only when SMTPSettings.Delete returns true.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            CConnectionContext context = new CConnectionContext();
            context.Init(null, null);
            if (MessageBox.Show("Bitte beachten Sie, dass die SMTP-Einstellungen für Workflow Sammel-EMails, JobServer Benachrichtigungen und Externe-Benutzer-Workflows genutzt werden und ohne diese nicht funktionieren.\n\nMöchten Sie die SMTP-Einstellungen trotzdem zurücksetzen?", "SMTP-Einstellungen",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)== System.Windows.Forms.DialogResult.Yes)
            {
                using (OdbcConnection con = new OdbcConnection(context.UnidesConnectionString))
                {
                    con.Open();
                    if (SMTPSettings.Delete(con))
                    {
                        ResetControls();
                    }
                }
                // Clearing the editors runs Control_TextChanged, which re-enables Save, so Save is
                // disabled here afterwards. The stored hash, dirty flag and credentials are not
                // reset.
                if (btnSave.Enabled)
                {
                    btnSave.Enabled = false;
                }
            }
          
        }
        /// <summary>
        /// Port -1 and SelectedIndex -1 match what GetSmtpInfo reads for empty fields. The cleared
        /// selection also disables Configure through cbAuth_SelectionChanged.
        /// </summary>
        private void ResetControls()
        {
            uteSMTPHost.Text = "";
            umePort.Value = -1;
            ucbSSLEnabled.Checked = false;
            cbAuth.SelectedIndex = -1;
            txtAbsenderEMail.Text = "";
        }

        /// <summary>
        /// Checks run in order and the first failure is shown as a warning. A port below 1 rejects
        /// both -1 (empty) and 0 (unparsable). A username is required only for AUTH_LOGIN. On
        /// success Save is disabled and SaveClicked is raised. Neither the hash nor the dirty flag
        /// is updated.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SMTPSettingsInfo info = GetSmtpInfo();
            try
            {
                if (String.IsNullOrEmpty(info.SMTPHOST))
                    throw new Exception("Ungültige Host Eingabe.");
                if(info.SMTPPORT < 1)
                    throw new Exception("Ungültige Port Eingabe.");              
                if (info.AuthType == AUTH_TYPE.AUTH_LOGIN && string.IsNullOrEmpty(info.SMTPUSERNAME))
                    throw new Exception("Ungültige Benutzername Eingabe.");   
                if (string.IsNullOrEmpty(info.SMTPEMAILFROM))
                    throw new Exception("Ungültige Absender-EMail Eingabe.");             
                if (!Email.IsEmail(info.SMTPEMAILFROM))                    
                    throw new Exception("Absender E-Mail konnte nicht validiert werden.");                    
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,ex.Message, "SMTP Einstellungen speichern", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            btnSave.Enabled = false;

            if (SaveClicked != null)
                SaveClicked(this, new EventArgs());
        }

        public event EventHandler<EventArgs> SaveClicked;

        /// <summary>
        /// Only host and port are checked here, and port 0 passes this test. Save is enabled only
        /// when the dialog closes with OK and reports a successful send.
        /// </summary>
        private void btnSendTestEMail_Click(object sender, EventArgs e)
        {
            string absenderEMail = string.Empty;
            absenderEMail = txtAbsenderEMail.Text;
            var smtpSettingsinfo=GetSmtpInfo();
            if (string.IsNullOrWhiteSpace(smtpSettingsinfo.SMTPHOST) || smtpSettingsinfo.SMTPPORT == -1)
            {
                MessageBox.Show("Bitte füllen Sie die benötigten Felder aus.");
                return;
            }                
            var form = new DlgTestSmtpSettings(smtpSettingsinfo, absenderEMail);
            var result= form.ShowDialog(this);            
            if (result == DialogResult.OK)
            {
                if(form.IsMailSendSuccessfully)
                    btnSave.Enabled = true;
            }
        }

        private void umePort_TextChanged(object sender, EventArgs e)
        {
            ComputeDirtyFlag();
        }

        private void cbAuth_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// AUTH_LOGIN: the dialog starts with the current username and password. On OK they are
        /// written back even if unchanged, but Save is enabled only when the dialog reports a
        /// change. No dirty check runs, so IsDirty is not updated. OAUTH2: the dialog receives the
        /// stored settings object itself. After OK, the OAuth username becomes the sender text,
        /// which also runs Control_TextChanged.
        /// </summary>
        private void btnConfigure_Click(object sender, EventArgs e)
        {
            if (cbAuth.SelectedItem != null)
            {
                var authType = (AUTH_TYPE)cbAuth.SelectedItem.DataValue;
                switch (authType)
                {
                    case AUTH_TYPE.AUTH_LOGIN:
                        DlgSMTPUserPwd userPwdDlg = new DlgSMTPUserPwd(_smtpSettingsInfo.SMTPUSERNAME, _smtpSettingsInfo.SMTPPASSWD);
                        if (userPwdDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            _smtpSettingsInfo.SMTPUSERNAME = userPwdDlg.Username;
                            _smtpSettingsInfo.SMTPPASSWD = userPwdDlg.Pwd;
                            if (userPwdDlg.IsDirty)
                            {
                                btnSave.Enabled = true;
                            }                            
                        }
                        break;

                    case AUTH_TYPE.OAUTH2:
                        MailOAuthDlg smtpOAuthDlg = new MailOAuthDlg(_smtpSettingsInfo,true);
                        if (smtpOAuthDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            var prms = PoppyLib.MailOAuth.CheckOAuth(null,_smtpSettingsInfo,true);
                            txtAbsenderEMail.Text = ((SaslMechanismOAuth2)prms).Credentials.UserName;
                            btnSave.Enabled = true;
                        }
                        break;

                    case AUTH_TYPE.NONE:
                    default:
                        break;
                }
            }           
        }

        /// <summary>
        /// Only warns: focus still leaves the field, and btnSave_Click repeats the check.
        /// </summary>
        private void txtAbsenderEMail_Leave(object sender, EventArgs e)
        {
            if (!Email.IsEmail(txtAbsenderEMail.Text))
            {
                MessageBox.Show("Absender E-Mail konnte nicht validiert werden.","Absender E-Mail",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The port mask "nnnnn" allows up to five digits, read as an integer.
        /// cbAuth.ValueChanged goes to an empty handler; the auth logic hangs on SelectionChanged,
        /// which the constructor attaches.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cbAuth = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtAbsenderEMail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ucbSSLEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.umePort = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.uteSMTPHost = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.btnReset = new Infragistics.Win.Misc.UltraButton();
            this.btnSendTestEMail = new Infragistics.Win.Misc.UltraButton();
            this.btnConfigure = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.cbAuth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAbsenderEMail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucbSSLEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteSMTPHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel2.Location = new System.Drawing.Point(17, 28);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(133, 19);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Authentifizierung :";
            // 
            // cbAuth
            // 
            this.cbAuth.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbAuth.Location = new System.Drawing.Point(152, 26);
            this.cbAuth.Name = "cbAuth";
            this.cbAuth.Size = new System.Drawing.Size(144, 21);
            this.cbAuth.TabIndex = 7;
            this.cbAuth.ValueChanged += new System.EventHandler(this.cbAuth_ValueChanged);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.txtAbsenderEMail);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Controls.Add(this.ucbSSLEnabled);
            this.ultraGroupBox1.Controls.Add(this.umePort);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.uteSMTPHost);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Location = new System.Drawing.Point(4, 4);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(378, 153);
            this.ultraGroupBox1.TabIndex = 15;
            this.ultraGroupBox1.Text = "Serverinformationen";
            // 
            // txtAbsenderEMail
            // 
            this.txtAbsenderEMail.Location = new System.Drawing.Point(143, 111);
            this.txtAbsenderEMail.Name = "txtAbsenderEMail";
            this.txtAbsenderEMail.Size = new System.Drawing.Size(218, 21);
            this.txtAbsenderEMail.TabIndex = 19;
            this.txtAbsenderEMail.Leave += new System.EventHandler(this.txtAbsenderEMail_Leave);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(12, 115);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(134, 18);
            this.ultraLabel1.TabIndex = 18;
            this.ultraLabel1.Text = "Absender-E-Mail :";
            // 
            // ucbSSLEnabled
            // 
            this.ucbSSLEnabled.Location = new System.Drawing.Point(143, 77);
            this.ucbSSLEnabled.Name = "ucbSSLEnabled";
            this.ucbSSLEnabled.Size = new System.Drawing.Size(120, 20);
            this.ucbSSLEnabled.TabIndex = 17;
            this.ucbSSLEnabled.Text = "SSL aktivieren";
            // 
            // umePort
            // 
            this.umePort.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.umePort.InputMask = "nnnnn";
            this.umePort.Location = new System.Drawing.Point(143, 50);
            this.umePort.Name = "umePort";
            this.umePort.NonAutoSizeHeight = 20;
            this.umePort.PromptChar = ' ';
            this.umePort.Size = new System.Drawing.Size(45, 20);
            this.umePort.TabIndex = 16;
            this.umePort.TextChanged += new System.EventHandler(this.umePort_TextChanged);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(12, 50);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(100, 18);
            this.ultraLabel5.TabIndex = 15;
            this.ultraLabel5.Text = "Port :";
            // 
            // uteSMTPHost
            // 
            this.uteSMTPHost.Location = new System.Drawing.Point(143, 22);
            this.uteSMTPHost.Name = "uteSMTPHost";
            this.uteSMTPHost.Size = new System.Drawing.Size(218, 21);
            this.uteSMTPHost.TabIndex = 14;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(12, 26);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(100, 18);
            this.ultraLabel4.TabIndex = 13;
            this.ultraLabel4.Text = "SMTP-Host :";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(298, 308);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(83, 23);
            this.btnSave.TabIndex = 17;
            this.btnSave.Text = "Speichern";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnReset
            // 
            this.btnReset.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnReset.Location = new System.Drawing.Point(209, 308);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(83, 23);
            this.btnReset.TabIndex = 18;
            this.btnReset.Text = "Zurücksetzen";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSendTestEMail
            // 
            this.btnSendTestEMail.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSendTestEMail.Location = new System.Drawing.Point(89, 308);
            this.btnSendTestEMail.Name = "btnSendTestEMail";
            this.btnSendTestEMail.Size = new System.Drawing.Size(114, 23);
            this.btnSendTestEMail.TabIndex = 19;
            this.btnSendTestEMail.Text = "Test E-Mail senden";
            this.btnSendTestEMail.Click += new System.EventHandler(this.btnSendTestEMail_Click);
            // 
            // btnConfigure
            // 
            this.btnConfigure.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnConfigure.Location = new System.Drawing.Point(152, 56);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(144, 23);
            this.btnConfigure.TabIndex = 20;
            this.btnConfigure.Text = "Konfigurieren";
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox2.Controls.Add(this.btnConfigure);
            this.ultraGroupBox2.Controls.Add(this.cbAuth);
            this.ultraGroupBox2.Location = new System.Drawing.Point(4, 163);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(377, 105);
            this.ultraGroupBox2.TabIndex = 21;
            this.ultraGroupBox2.Text = "Anmeldeinformationen";
            // 
            // SmtpSettingsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.btnSendTestEMail);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "SmtpSettingsCtrl";
            this.Size = new System.Drawing.Size(385, 351);
            ((System.ComponentModel.ISupportInitialize)(this.cbAuth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAbsenderEMail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucbSSLEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteSMTPHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Carries the control's dirty state at the moment DirtyFlagChanged is raised.
    /// </summary>
    public class DirtyFlafChangedEvArs : EventArgs
    {
        public bool DirtyFlag { get; set; }

        public DirtyFlafChangedEvArs() { } 
        public DirtyFlafChangedEvArs(bool bDirtyFlag)
        {
            DirtyFlag = bDirtyFlag; 
        }

    }
}
