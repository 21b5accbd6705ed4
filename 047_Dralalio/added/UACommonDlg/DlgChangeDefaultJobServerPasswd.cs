// Own dialog (its designer form is not in the tree), written from its caller
// UAServerManagementCtrl.btnPassword_Click: asks for a new client password of a job server and
// whether client certificates are checked with chain trust. The caller stores the result through
// UAManagement.Server.Server.SetServerClientCredentials.
using System;
using System.Windows.Forms;
using UAManagement.Server;

namespace Dralalio.UACommonDlg
{
    public class DlgChangeDefaultJobServerPasswd : Form
    {
        private readonly CheckBox _cbChange = new CheckBox { Text = "Passwort ändern" };
        private readonly TextBox _tbPasswd = new TextBox { UseSystemPasswordChar = true, Enabled = false };
        private readonly TextBox _tbPasswd2 = new TextBox { UseSystemPasswordChar = true, Enabled = false };
        private readonly CheckBox _cbValidate = new CheckBox { Text = "Client-Zertifikate über die Vertrauenskette prüfen" };

        public DlgChangeDefaultJobServerPasswd(ServerInfo si)
        {
            int y = SimpleDlgLayout.Init(this, "JobServer Passwort" + (si == null ? "" : " - " + si.NAME), 460);
            y = SimpleDlgLayout.Row(this, y, null, _cbChange);
            y = SimpleDlgLayout.Row(this, y, "Neues Passwort:", _tbPasswd);
            y = SimpleDlgLayout.Row(this, y, "Passwort wiederholen:", _tbPasswd2);
            y = SimpleDlgLayout.Row(this, y, null, _cbValidate);
            SimpleDlgLayout.Buttons(this, y).Click += BtnOk_Click;

            _cbValidate.Checked = si != null && si.ValidateClientWithChainTrust == 1;
            _cbChange.CheckedChanged += (s, e) => _tbPasswd.Enabled = _tbPasswd2.Enabled = _cbChange.Checked;
        }

        /// <summary>True when a new password was entered; otherwise the caller clears it.</summary>
        public bool IsChangePasswdEnabled => _cbChange.Checked;

        public string NewPassword => _tbPasswd.Text;

        public bool ValidateClientCert => _cbValidate.Checked;

        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (_cbChange.Checked)
            {
                if (string.IsNullOrWhiteSpace(_tbPasswd.Text))
                {
                    MessageBox.Show(this, "Bitte ein Passwort eingeben.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (_tbPasswd.Text != _tbPasswd2.Text)
                {
                    MessageBox.Show(this, "Die Passwörter stimmen nicht überein.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
