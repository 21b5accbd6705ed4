// Own code that the tree lacks: the small input dialog for a new system keyword, called by
// DlgSysSchlagwoerter (new DlgSysSchlagwortAdd(), ShowDialog(), Schlagwort).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public class DlgSysSchlagwortAdd : Form
    {
        private readonly TextBox _txtSchlagwort = new TextBox();
        private readonly Button _butOk = new Button();
        private readonly Button _butCancel = new Button();

        public DlgSysSchlagwortAdd()
        {
            Text = "Schlagwort hinzufügen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 90);

            var label = new Label { Text = "Schlagwort:", Location = new Point(12, 15), AutoSize = true };
            _txtSchlagwort.Location = new Point(90, 12);
            _txtSchlagwort.Width = 238;
            _txtSchlagwort.TextChanged += (s, e) => _butOk.Enabled = _txtSchlagwort.Text.Trim().Length > 0;

            _butOk.Text = "OK";
            _butOk.DialogResult = DialogResult.OK;
            _butOk.Location = new Point(172, 52);
            _butOk.Enabled = false;
            _butCancel.Text = "Abbrechen";
            _butCancel.DialogResult = DialogResult.Cancel;
            _butCancel.Location = new Point(253, 52);

            Controls.AddRange(new Control[] { label, _txtSchlagwort, _butOk, _butCancel });
            AcceptButton = _butOk;
            CancelButton = _butCancel;
        }

        /// <summary>The keyword entered, without leading and trailing blanks.</summary>
        public string Schlagwort
        {
            get { return _txtSchlagwort.Text.Trim(); }
        }
    }
}
