// Added for the build: the Mandant value editor of DlgSearchMaskEdit. It shows the Mandant
// selection of Dralalio (CtrlSelectionMandant, set up for a search mask) with the given value
// preselected; the value is the Mandant number as text.
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.Controls;

namespace UAMaskSearch
{
    public class DlgSearchValueMandant : Form
    {
        private readonly CtrlSelectionMandant _ctrlMandant = new CtrlSelectionMandant();
        private string _sValue;

        public DlgSearchValueMandant(string sUserKuerzel, string sConnectionString, FIBU fibu, string sValue)
        {
            _sValue = sValue;
            Text = "Mandant";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 76);

            _ctrlMandant.SetBounds(9, 9, 282, 24);
            Button btnClear = new Button { Text = "X", Bounds = new Rectangle(297, 9, 24, 23) };
            btnClear.Click += (s, e) => _ctrlMandant.ClearValue();
            Button btnOk = new Button { Text = "OK", Bounds = new Rectangle(165, 44, 75, 23) };
            btnOk.Click += BtnOk_Click;
            Button btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(246, 44, 75, 23) };
            Controls.AddRange(new Control[] { _ctrlMandant, btnClear, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            _ctrlMandant.InitializeControl(sConnectionString, sUserKuerzel, fibu);
            int nMandNr;
            if (int.TryParse(sValue, out nMandNr))
                _ctrlMandant.SetComboBoxSelectedValue(nMandNr, 0);
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            _sValue = _ctrlMandant.GetSelectedMandNrAsString();
            DialogResult = DialogResult.OK;
        }

        /// <summary>The Mandant number taken with OK ("" when none is chosen); the value passed in when cancelled.</summary>
        public string GetValue()
        {
            return _sValue;
        }
    }
}
