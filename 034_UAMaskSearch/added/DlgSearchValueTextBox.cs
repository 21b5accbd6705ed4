// Added for the build: the free-text value editor of DlgSearchMaskEdit, for fields without a
// special editor: the field's label as caption, one text box, OK / Cancel / clear.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UAMaskSearch
{
    public class DlgSearchValueTextBox : Form
    {
        private readonly TextBox _txtValue = new TextBox();
        private string _sValue;

        public DlgSearchValueTextBox(string sCaption, string sValue)
        {
            _sValue = sValue;
            Text = sCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 76);

            _txtValue.Text = sValue ?? "";
            _txtValue.SetBounds(9, 10, 282, 21);
            Button btnClear = new Button { Text = "X", Bounds = new Rectangle(297, 9, 24, 23) };
            btnClear.Click += (s, e) => _txtValue.Text = "";
            Button btnOk = new Button { Text = "OK", Bounds = new Rectangle(165, 44, 75, 23) };
            btnOk.Click += BtnOk_Click;
            Button btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(246, 44, 75, 23) };
            Controls.AddRange(new Control[] { _txtValue, btnClear, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            _sValue = _txtValue.Text;
            DialogResult = DialogResult.OK;
        }

        /// <summary>The text taken with OK; the value passed in when the dialog was cancelled.</summary>
        public string GetValue()
        {
            return _sValue;
        }
    }
}
