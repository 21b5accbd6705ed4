/*
 * Lets the user create or edit one server entry: name, description, host, port, server type, TLS
 * flag and CN name. The constructor keeps a reference to the caller's ServerInfo, and Load either
 * fills the controls from it or sets defaults. On OK, SetSrvInfo builds a separate candidate
 * object from the controls and validates it with Server.CheckServerInfoWithoutId. Only when that
 * check passes are the values copied into the caller's object, so Cancel or a failed check leaves
 * it unchanged. For a new document server, changing host, port, CN name or TLS disables OK, and a
 * successful test in btnConnectTest_Click enables it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using UADocSrv;
using UAManagement;
using UAManagement.Server;
using Dralalio.UAServiceLib;
using common_cs.GUIControls;
using Dralalio.UACommonUD;
using Dralalio.DB;
using System.IdentityModel.Tokens;
using System.Security.Cryptography;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Dialog für die Bearbeitung von Server, wie Server hinzufügen, bearbeiten usw.
    /// </summary>
    public partial class DlgAddEditServer : Form
    {
        /// <summary>
        /// NEW starts with defaults and the type fixed to the first list entry. EDIT fills every
        /// control from the passed ServerInfo.
        /// </summary>
        public enum DlgAddEditServerMode
        {
            NEW,
            EDIT
        };

        /// <summary>
        /// The caller's object. SetSrvInfo writes to it only after validation succeeds, and its
        /// USRNAME and PASSWD are carried through unchanged because the dialog has no fields for
        /// them.
        /// </summary>
        ServerInfo _srvInfo = null;
        DlgAddEditServerMode _mode = DlgAddEditServerMode.NEW;
        /// <summary>
        /// Created once per dialog instance and passed to the connection-test clients, so every
        /// test run from one dialog uses the same ID.
        /// </summary>
        string _sClientID = string.Empty;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="srvInfo"></param>
        public DlgAddEditServer(DlgAddEditServerMode mode, ref ServerInfo srvInfo)
        {
            _mode = mode;
            _srvInfo = srvInfo;

            InitializeComponent();

            // Set after InitializeComponent so this font replaces whatever the designer code
            // assigned to the form.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                           System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                           ((byte)(0)));

            // Each item's data value is the WCFServerType cast to int. SetSrvInfo and the test
            // handlers cast DataValue back, and Load looks items up by ART. Because this entry is
            // added first, index 0 is the document server.
            uceType.Items.Add((int)WCFServerType.UADocSrv, "DokumentenServer");
            uceType.Items.Add((int)WCFServerType.WCFJobServer, "JobServer");
            uceType.Items.Add((int)WCFServerType.WCFApproveServer, "WorkflowServer");

            // Also runs in NEW mode, so a new entry keeps the type Load selects (index 0). In EDIT
            // mode Load disables the combo regardless of ART.
            if (srvInfo.ART == (int)WCFServerType.UADocSrv || mode == DlgAddEditServerMode.NEW)
            {
                this.uceType.Enabled = false;
            }

            // Format "N" gives 32 hex digits without hyphens, which are then uppercased.
            _sClientID = Guid.NewGuid().ToString("N").ToUpper();
        }

        #region Eventhandler
        /// <summary>
        /// Ereiert wenn die Security geändert wird. Anzeigen der Fingerabdruck oder CN-Name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uCheckEdSecurity_CheckedChanged(object sender, EventArgs e)
        {
            MessageBox.Show("Bitte beachten Sie, dass vorhandene Profile (UAK-Dateien) nach Ändern der TLS Option in Abhängigkeit der weiteren Einstellungen ungültig werden können.",
             "Profile",
             MessageBoxButtons.OK,
             MessageBoxIcon.Exclamation);
            // The CN-name field can be edited only while TLS is checked.
            this.uteFingerAbdruck.Enabled = uCheckEdSecurity.Checked;
            // For a new document server, changing the TLS option invalidates any earlier
            // connection test, so OK stays disabled until btnConnectTest_Click succeeds again.
            if ((int)this.uceType.SelectedItem.DataValue == (int)WCFServerType.UADocSrv && _mode == DlgAddEditServerMode.NEW)
                this.ubtnOk.Enabled = false;

           
        }
        /// <summary>
        /// Ereignis wenn der OK-Button gedrückt wird.
        /// Übernehmen der Eingaben.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ubtnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog. If SetSrvInfo fails, its error box has
            // already been shown and the dialog stays open.
            if (SetSrvInfo())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        #region Methods
        private bool SetSrvInfo()
        {
            bool bRes = false;
            // Maps the TLS check box to an int flag: checked gives 1, unchecked gives 0.
            int validateWithChainTrust=0;
            if (uCheckEdSecurity.Checked == false)
                validateWithChainTrust = 0;
            else
                validateWithChainTrust = 1;

                // A separate candidate object is built so that a failed check leaves _srvInfo
                // untouched.
                ServerInfo si = new ServerInfo()
            {
                NAME = uteName.Text,
                BESCHR = uteBeschr.Text,
                HOST = uteHost.Text,
                PORT = (int)unePort.Value,
                ART = (int)uceType.SelectedItem.DataValue,
                SECURITY = uCheckEdSecurity.Checked,
                FINGERABDRUCK = uteFingerAbdruck.Text,
                ValidateClientWithChainTrust = validateWithChainTrust,
                PASSWD = _srvInfo.PASSWD,
                USRNAME = _srvInfo.USRNAME

            };

            // None means every check passed. Any other value names the first problem found and is
            // turned into a message below.
            UAManagement.Server.Server.CheckServerInfoResult ret = UAManagement.Server.Server.CheckServerInfoWithoutId(si);
            if (ret == Server.CheckServerInfoResult.None)
            {
                // The fields are copied one by one into the caller's existing object rather than
                // replacing it, so the caller's reference sees the edited values.
                _srvInfo.NAME = si.NAME;
                _srvInfo.BESCHR = si.BESCHR;
                _srvInfo.HOST = si.HOST;
                _srvInfo.PORT = si.PORT;
                _srvInfo.ART = si.ART;
                _srvInfo.SECURITY = si.SECURITY;
                _srvInfo.FINGERABDRUCK = si.FINGERABDRUCK;
                _srvInfo.USRNAME = si.USRNAME;
                _srvInfo.PASSWD = si.PASSWD;
                _srvInfo.ValidateClientWithChainTrust = si.ValidateClientWithChainTrust;
                bRes = true;
            }
            else
            {
                string msg = GetMsgStringToCheckResult(ret);
                MessageBox.Show(this, msg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            return bRes;
        }

        /// <summary>
        /// Turns a check result into a German message for the user. None, and any value without a
        /// case here, gives an empty string. It is public static, and both SetSrvInfo and
        /// ubtnConnTest_Click use it.
        /// </summary>
        public static string GetMsgStringToCheckResult(Server.CheckServerInfoResult res)
        {
            string sMsg = "";
            switch (res)
            {
                case Server.CheckServerInfoResult.NameEmpty:
                    sMsg = "Der Name darf nicht leer sein.";
                    break;
                case Server.CheckServerInfoResult.NameTooLong:
                    sMsg = "Der Name darf nicht länger als 255 Zeichen sein.";
                    break;
                case Server.CheckServerInfoResult.BeschreibungTooLong:
                    sMsg = "Die Beschreibung darf nicht länger als 255 Zeichen sein.";
                    break;
                case Server.CheckServerInfoResult.HostEmpty:
                    sMsg = "Der Hostname darf nicht leer sein.";
                    break;
                case Server.CheckServerInfoResult.HostTooLong:
                    sMsg = "Der Hostname darf nicht länger als 255 Zeichen sein.";
                    break;
                case Server.CheckServerInfoResult.PortIllegal:
                    sMsg = "Der Port darf nicht 0 sein.";
                    break;
                case Server.CheckServerInfoResult.ArtNotSelected:
                    sMsg = "Kein Servertyp ausgewählt.";
                    break;
                case Server.CheckServerInfoResult.FingerAbdruckEmpty:
                    sMsg = "Der CN-Name darf nicht leer sein.";
                    break;
                case Server.CheckServerInfoResult.FingerAbdruckTooLong:
                    sMsg = "Der CN-Name darf nicht länger als 255 Zeichen sein.";
                    break;
            }
            return sMsg;
        }
        #endregion

        /// <summary>
        /// Abbrechen-Button gedrückt -> Dialog wird beendet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ubtnCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog without touching _srvInfo.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Ereignis beim "Laden" des Dialogs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgAddEditServer_Load(object sender, EventArgs e)
        {
            switch (_mode)
            {
                case DlgAddEditServerMode.NEW:
                    this.Text = "Server hinzufügen";
                    this.uteName.ReadOnly = false;
                    // Index 0 is the document server because of the order of the Items.Add calls
                    // in the constructor. The default port is 8001.
                    uceType.SelectedIndex = 0;
                    unePort.Value = 8001;
                    break;
                case DlgAddEditServerMode.EDIT:
                    this.Text = "Server bearbeiten";
                    this.uteName.Text = _srvInfo.NAME;
                    this.uteBeschr.Text = _srvInfo.BESCHR;
                    this.uteHost.Text = _srvInfo.HOST;
                    this.unePort.Value = _srvInfo.PORT;
                    // FindByDataValue returns null when ART matches none of the three list
                    // entries. In that case the first entry (document server) is selected instead.
                    ValueListItem vli = uceType.ValueList.FindByDataValue(_srvInfo.ART);
                    if (vli != null)
                        uceType.SelectedItem = vli;
                    else
                        uceType.SelectedIndex = 0;
                    // The server type cannot be changed while editing.
                    this.uceType.Enabled = false;
                    this.uCheckEdSecurity.Checked = _srvInfo.SECURITY;
                    this.uteFingerAbdruck.Text = _srvInfo.FINGERABDRUCK;                    
                    this.uteName.ReadOnly = false;
                    break;
            }
        }
        #region Dokumentenserver Verbindungstest
        /// <summary>
        /// Ereignis bei Klick auf Button Verbindungstest
        /// Test über Funktion CheckConnection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ubtnConnTest_Click(object sender, EventArgs e)
        {
            // Only the connection-related fields are filled here, because CheckSrvConnectionInfo
            // validates just the connection information before the test is attempted.
            ServerInfo si = new ServerInfo()
            {
                NAME = uteName.Text,
                BESCHR = uteBeschr.Text,
                HOST = uteHost.Text,
                PORT = (int)unePort.Value,
                ART = (int)uceType.SelectedItem.DataValue,
                SECURITY = uCheckEdSecurity.Checked,
                FINGERABDRUCK = uteFingerAbdruck.Text
            };
            string cap = "Verbindungstest";

            UAManagement.Server.Server.CheckServerInfoResult chk = UAManagement.Server.Server.CheckSrvConnectionInfo(si);
            if (chk == Server.CheckServerInfoResult.None)
            {
                // The test uses the dialog's client ID. Its Result flag decides whether the
                // success or the failure message is shown.
                if (UAServerManagementBusiness.ServerConnTest(si,_sClientID).Result)
                    MessageBox.Show(this, "Die Verbindung zum Server war erfolgreich.", cap, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(this, "Die Verbindung zum Server war nicht erfolgreich.", cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                string msg = GetMsgStringToCheckResult(chk);
                MessageBox.Show(this, msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Builds a ServerInfo from the current controls and tests the connection with the client
        /// type that matches ART. Each branch sets ret. A type outside the three cases leaves ret
        /// false, which leads to the failure message.
        /// </summary>
        private void btnConnectTest_Click(object sender, EventArgs e)
        {
            ServerInfo si = new ServerInfo()
            {
                NAME = uteName.Text,
                BESCHR = uteBeschr.Text,
                HOST = uteHost.Text,
                PORT = (int)unePort.Value,
                ART = (int)uceType.SelectedItem.DataValue,
                SECURITY = uCheckEdSecurity.Checked,
                FINGERABDRUCK = uteFingerAbdruck.Text,
            };

            try
            {
                bool ret = false;

                switch ((WCFServerType)si.ART)
                {
                    case WCFServerType.WCFJobServer:
                        {
                            // A failure to create the client is reported through exMessage rather
                            // than an exception. A non-blank message ends the test before any
                            // connection attempt.
                            IServiceUA _serviceClient = Dralalio.UACommonUD.UAWCF.GetJobServerClient(si, out string exMessage);

                            if (!string.IsNullOrWhiteSpace(exMessage))
                            {
                                DetailMessageBox.Show(this, "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten.", "Verbindungstest", MessageBoxButtons.OK, MessageBoxIcon.Error, true, exMessage, false, true);
                                return;
                            }

                            try
                            {
                                // Any exception from the test call counts as failure instead of
                                // propagating, so the Disconnect call below still runs.
                                if (_serviceClient != null && _serviceClient.UAConnectTest())
                                    ret = true;
                            }
                            catch (Exception)
                            {
                                ret = false;
                            }

                            UAWCF.Disconnect(_serviceClient);

                            break;
                        }

                    case WCFServerType.WCFApproveServer:
                        {
                            ret = WorkflowManager.CheckWorkflowService(si);

                            break;
                        }

                    case WCFServerType.UADocSrv:
                        {
                            // The using block disposes the client manager once Alive has returned,
                            // whether the test succeeds or not.
                            using (UADocSrvClientManager<IUADocSrv> dcm = new UADocSrvClientManager<IUADocSrv>(si, _sClientID))
                            {
                                if (dcm.Service != null)
                                    ret = dcm.Service.Alive();
                                else
                                    ret = false;
                            }

                            break;
                        }
                }

                // This is the only shown place where OK is enabled again after the document-server
                // change handlers have disabled it.
                if (ret)
                {
                    MessageBox.Show("Die Verbindung war erfolgreich.", "Verbindungstest", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ubtnOk.Enabled = true;
                }
                else
                {
                    DetailMessageBox.Show(this, "Die Verbindung zum Server schlug fehl.", "Verbindungstest", MessageBoxButtons.OK, MessageBoxIcon.Error, true, "Bitte überprüfen Sie ob der Server gestartet ist.", false, true);
                }
            }
            catch (Exception ex)
            {
                DetailMessageBox.Show(this, "Die Verbindung zum Server schlug fehl.", "Verbindungstest", MessageBoxButtons.OK, MessageBoxIcon.Error, true, ex.ToString(), false, true);

                // After an exception, OK is disabled only for document servers. For other types,
                // OK keeps its current state.
                if (si.ART == (int)WCFServerType.UADocSrv)
                    ubtnOk.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// This handler and the two below apply the same rule: for a new document server, any
        /// change to the connection settings disables OK until the next successful test. The null
        /// check covers events raised before any type is selected.
        /// </summary>
        private void uteHost_TextChanged(object sender, EventArgs e)
        {
            if (this.uceType.SelectedItem != null && (int)this.uceType.SelectedItem.DataValue == (int)WCFServerType.UADocSrv && _mode == DlgAddEditServerMode.NEW)
                this.ubtnOk.Enabled = false;
        }

        /// <summary>
        /// Same rule as uteHost_TextChanged, applied when the port changes.
        /// </summary>
        private void unePort_ValueChanged(object sender, EventArgs e)
        {
            if (this.uceType.SelectedItem != null && (int)this.uceType.SelectedItem.DataValue == (int)WCFServerType.UADocSrv && _mode == DlgAddEditServerMode.NEW)
                this.ubtnOk.Enabled = false;
        }

        /// <summary>
        /// Same rule as uteHost_TextChanged, applied when the CN name changes.
        /// </summary>
        private void uteFingerAbdruck_ValueChanged(object sender, EventArgs e)
        {
            if (this.uceType.SelectedItem != null && (int)this.uceType.SelectedItem.DataValue == (int)WCFServerType.UADocSrv && _mode == DlgAddEditServerMode.NEW)
                this.ubtnOk.Enabled = false;
        }
        #endregion
    }
}
