// Missing own dialog: DlgShowExternEditOffer. Before a document that is not a single
// TIF/PDF is edited with its external program, HVExternStarter offers to check it out instead
// (Yes: DlgCheckInOut; No: lock and edit). AskAgain is false once the user ticks "do not ask again";
// the caller stores it in the user settings (ShowDlgExternEditOffer).
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommon
{
    public class DlgShowExternEditOffer : Form
    {
        private readonly CheckBox _chkDontAsk;

        public DlgShowExternEditOffer()
        {
            Text = "Dokument extern bearbeiten";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 150);

            Label lbl = new Label
            {
                Text = "Das Dokument besteht nicht nur aus TIF- oder PDF-Dateien.\n\n"
                     + "Soll es zur Bearbeitung ausgecheckt werden (Check-In/Check-Out), statt es zu sperren und direkt zu öffnen?",
                Location = new Point(12, 12),
                Size = new Size(436, 64)
            };
            _chkDontAsk = new CheckBox { Text = "Nicht mehr nachfragen", Location = new Point(12, 84), AutoSize = true };
            Button btnYes = new Button { Text = "Ja", DialogResult = DialogResult.Yes, Location = new Point(286, 114), Size = new Size(75, 25) };
            Button btnNo = new Button { Text = "Nein", DialogResult = DialogResult.No, Location = new Point(373, 114), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { lbl, _chkDontAsk, btnYes, btnNo });
            AcceptButton = btnYes;
            CancelButton = btnNo;
        }

        /// <summary>True unless the user asked not to be offered this again.</summary>
        public bool AskAgain
        {
            get { return !_chkDontAsk.Checked; }
        }
    }
}
