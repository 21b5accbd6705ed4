// Own code that the tree lacks: the option dialog of the e-invoice check, called by UDInstance
// (new DlgERechnungValidateOptions(bool), ShowDialog(), AllowE_RechnungWithoutBaseData); the caller
// keeps the value in the system settings.
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg.E_Rechnung
{
    public class DlgERechnungValidateOptions : Form
    {
        private readonly CheckBox _chkAllowWithoutBaseData = new CheckBox();

        public DlgERechnungValidateOptions(bool bAllowE_RechnungWithoutBaseData)
        {
            Text = "E-Rechnung Prüfoptionen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 96);

            _chkAllowWithoutBaseData.Text = "E-Rechnungen ohne vollständige Stammdaten zulassen";
            _chkAllowWithoutBaseData.Location = new Point(12, 16);
            _chkAllowWithoutBaseData.AutoSize = true;
            _chkAllowWithoutBaseData.Checked = bAllowE_RechnungWithoutBaseData;

            var butOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(210, 58) };
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(291, 58) };
            Controls.AddRange(new Control[] { _chkAllowWithoutBaseData, butOk, butCancel });
            AcceptButton = butOk;
            CancelButton = butCancel;
        }

        /// <summary>Whether e-invoices whose base data are incomplete are accepted.</summary>
        public bool AllowE_RechnungWithoutBaseData
        {
            get { return _chkAllowWithoutBaseData.Checked; }
        }
    }
}
