// Added for the build: DlgFallart13b, the dialog in which the UD entry masks ask for the case of
// §13b UStG (reverse charge) when a tax key of the 13b list is entered. Its declaring file is not in
// the snapshot; written from its callers: an optional preset, OK/Cancel, and Fallart, the chosen
// case key, which CFallart13b.GetFallart13b maps to the tax case (its table knows the keys 46, 73
// and 84); 0 means no case.
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public class DlgFallart13b : Form
    {
        private static readonly int[] Keys13b = { 46, 73, 84 };
        private readonly ComboBox _cmb = new ComboBox();

        public DlgFallart13b() : this(null)
        {
        }

        public DlgFallart13b(int? nPreset)
        {
            Text = "Fallart §13b UStG";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 90);

            var label = new Label { Text = "Fallart (Kennziffer):", AutoSize = true, Location = new Point(12, 15) };
            _cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmb.Location = new Point(140, 12);
            _cmb.Width = 145;
            _cmb.Items.Add(0);
            foreach (int k in Keys13b)
                _cmb.Items.Add(k);
            _cmb.SelectedItem = nPreset.HasValue && _cmb.Items.Contains(nPreset.Value) ? (object)nPreset.Value : 0;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(129, 52) };
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(210, 52) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { label, _cmb, ok, cancel });
        }

        /// <summary>The chosen case key; 0 for none.</summary>
        public int Fallart
        {
            get { return _cmb.SelectedItem is int ? (int)_cmb.SelectedItem : 0; }
        }
    }
}
