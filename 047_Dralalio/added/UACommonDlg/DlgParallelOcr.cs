// Own code that the tree lacks: the settings dialog for the number of OCR processes that run side
// by side (OCR_PARALLEL of the system settings), called by UDInstance (new DlgParallelOcr(n),
// ShowDialog(), nParOcr); the caller stores the value and writes it to the start info file.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public class DlgParallelOcr : Form
    {
        private readonly NumericUpDown _nudParallel = new NumericUpDown();

        public DlgParallelOcr(int nParOcr)
        {
            Text = "Parallele Texterkennung";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 100);

            var label = new Label
            {
                Text = "Anzahl paralleler OCR-Prozesse:",
                Location = new Point(12, 18),
                AutoSize = true
            };
            _nudParallel.Location = new Point(220, 15);
            _nudParallel.Width = 86;
            _nudParallel.Minimum = 1;
            _nudParallel.Maximum = Math.Max(Environment.ProcessorCount, nParOcr);
            _nudParallel.Value = Math.Max(1, nParOcr);

            var butOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 62) };
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(231, 62) };
            Controls.AddRange(new Control[] { label, _nudParallel, butOk, butCancel });
            AcceptButton = butOk;
            CancelButton = butCancel;
        }

        /// <summary>The number of OCR processes chosen (at least 1).</summary>
        public int nParOcr
        {
            get { return (int)_nudParallel.Value; }
        }
    }
}
