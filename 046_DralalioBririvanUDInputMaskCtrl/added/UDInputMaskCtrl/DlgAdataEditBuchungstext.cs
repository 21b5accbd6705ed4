// Added for the build: DlgAdataEditBuchungstext, the dialog in which the ADATA main mask edits its
// booking text. Its declaring file is not in the snapshot; written from its caller: it takes the
// combined text, shows the booking text and the three additional texts in four boxes (split and
// joined with CAdataFuncEx.GetBUTextValues / GetCombinedBUText, 27 characters each) and returns the
// combined text with GetTextValue.
using System.Drawing;
using System.Windows.Forms;
using Dralalio.UACommonUD.Adata;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public class DlgAdataEditBuchungstext : Form
    {
        private const int PartLen = 27;
        private readonly TextBox[] _parts = new TextBox[4];

        public DlgAdataEditBuchungstext(string sBUText)
        {
            Text = "Buchungstext bearbeiten";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 170);

            string sBU, s1, s2, s3;
            CAdataFuncEx.GetBUTextValues(sBUText, out sBU, out s1, out s2, out s3);
            string[] values = { sBU, s1, s2, s3 };
            string[] labels = { "Buchungstext:", "Zusatztext 1:", "Zusatztext 2:", "Zusatztext 3:" };
            for (int i = 0; i < 4; i++)
            {
                Controls.Add(new Label { Text = labels[i], AutoSize = true, Location = new Point(12, 15 + i * 28) });
                _parts[i] = new TextBox { Location = new Point(110, 12 + i * 28), Width = 235, MaxLength = i < 3 ? PartLen : 32767, Text = (values[i] ?? "").Trim() };
                Controls.Add(_parts[i]);
            }

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(189, 132) };
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(270, 132) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(ok);
            Controls.Add(cancel);
        }

        /// <summary>The edited booking text, combined from the four parts.</summary>
        public string GetTextValue()
        {
            return CAdataFuncEx.GetCombinedBUText(_parts[0].Text, _parts[1].Text, _parts[2].Text, _parts[3].Text);
        }
    }
}
