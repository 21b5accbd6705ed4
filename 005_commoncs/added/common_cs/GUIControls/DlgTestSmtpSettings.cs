// Own code missing from the source: the dialog SmtpSettingsCtrl opens to send a test mail with the
// SMTP settings being edited (written from that caller). The mail goes out through
// UAManagement.Email.StandardSMTPMail (UASmtpClient) with the given settings and sender.
using System;
using System.Drawing;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Email;
using UAManagement.Server;

namespace common_cs.GUIControls
{
    /// <summary>
    /// Asks for a recipient (the sender by default) and sends a test mail. Closes with OK after a
    /// send was tried; IsMailSendSuccessfully tells whether it went out.
    /// </summary>
    public class DlgTestSmtpSettings : Form
    {
        private readonly SMTPSettingsInfo _info;
        private readonly string _sEmailFrom;
        private readonly TextBox txtEmpfaenger = new TextBox();
        private readonly Button btnSend = new Button();
        private readonly Button btnCancel = new Button();

        /// <summary>True once the test mail was handed to the mail server without error.</summary>
        public bool IsMailSendSuccessfully { get; private set; }

        public DlgTestSmtpSettings(SMTPSettingsInfo info, string sEmailFrom)
        {
            _info = info;
            _sEmailFrom = sEmailFrom;

            Text = "Test-E-Mail senden";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 90);
            Font = new Font("Microsoft Sans Serif", 8.25F);

            Label lbl = new Label { Text = "Empfänger:", Location = new Point(10, 15), AutoSize = true };
            txtEmpfaenger.Location = new Point(85, 12);
            txtEmpfaenger.Width = 285;
            txtEmpfaenger.Text = sEmailFrom ?? "";

            btnSend.Text = "Senden";
            btnSend.Location = new Point(214, 52);
            btnSend.Click += btnSend_Click;
            btnCancel.Text = "Abbrechen";
            btnCancel.Location = new Point(295, 52);
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { lbl, txtEmpfaenger, btnSend, btnCancel });
            AcceptButton = btnSend;
            CancelButton = btnCancel;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string sTo = txtEmpfaenger.Text.Trim();
            if (!Email.IsEmail(sTo))
            {
                MessageBox.Show(this, "Bitte geben Sie eine gültige Empfänger-E-Mail ein.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            BoolResult res;
            Cursor = Cursors.WaitCursor;
            try
            {
                res = StandardSMTPMail.Send(sTo, "Test-E-Mail",
                    "Diese E-Mail wurde zum Test der SMTP-Einstellungen (" + _info.SMTPHOST + ":" + _info.SMTPPORT + ") gesendet.",
                    _info, _sEmailFrom);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            IsMailSendSuccessfully = res.Result;
            if (res.Result)
                MessageBox.Show(this, "Die Test-E-Mail wurde erfolgreich gesendet.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(this, "Die Test-E-Mail konnte nicht gesendet werden.\n\n" + (res.Error != null ? res.Error.ErrorMsg : ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.OK;
        }
    }
}
