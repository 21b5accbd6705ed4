// Own dialog (its designer form is not in the tree), written from its caller
// UAServerManagementCtrl.buttonEMail_Click: switches the job server's e-mail notification on
// finished jobs on or off; the caller stores it in CSystemContextData.JOBSERVER_EMAIL_NOTIFICATION.
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public class DlgEMailNotification : Form
    {
        private readonly CheckBox _cbActive = new CheckBox { Text = "E-Mail-Benachrichtigung über beendete Jobs aktivieren" };

        public DlgEMailNotification()
        {
            int y = SimpleDlgLayout.Init(this, "JobServer E-Mail-Benachrichtigung", 400);
            y = SimpleDlgLayout.Row(this, y, null, _cbActive);
            SimpleDlgLayout.Buttons(this, y).DialogResult = DialogResult.OK;
        }

        public bool EMailNotificationIsActive
        {
            get { return _cbActive.Checked; }
            set { _cbActive.Checked = value; }
        }
    }
}
