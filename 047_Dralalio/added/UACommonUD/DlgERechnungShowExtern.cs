// DlgERechnungShowExtern: the question the e-invoice import (CStack.AddFiles.cs) asks when an e-invoice's base
// data are incomplete: show it in the external viewer (Yes), don't (No), or stop asking for the rest
// of the import (Cancel). The source uses it but does not declare it; written from that caller.
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonUD
{
    public class DlgERechnungShowExtern : Form
    {
        public DlgERechnungShowExtern(string sFileName, string sError)
        {
            Text = "E-Rechnung";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 190);

            var lbl = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(436, 130),
                Text = string.Format("Die E-Rechnung '{0}' wird nicht eingeladen:{1}{2}{1}{1}Soll die E-Rechnung in der externen Anzeige geöffnet werden?",
                    sFileName, System.Environment.NewLine, string.IsNullOrWhiteSpace(sError) ? "Basisdaten nicht vollständig!" : sError)
            };
            var butYes = new Button { Text = "Ja", DialogResult = DialogResult.Yes, Location = new Point(199, 155) };
            var butNo = new Button { Text = "Nein", DialogResult = DialogResult.No, Location = new Point(280, 155) };
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(361, 155) };
            var tip = new ToolTip();
            tip.SetToolTip(butCancel, "Für alle weiteren E-Rechnungen dieses Imports nicht mehr fragen.");

            Controls.AddRange(new Control[] { lbl, butYes, butNo, butCancel });
            AcceptButton = butYes;
            CancelButton = butCancel;
        }
    }
}
