/*
 * Lets the user pick an integer zoom factor on a track bar. The constructors only store the start
 * value and range. Load pushes them into the track bar, and only OK copies the slider back, so
 * Cancel keeps the initial ZoomFactor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.Thmb
{
    public partial class DlgZoomFactor : Form
    {
        private int _nMinValue = 1;
        private int _nMaxValue = 100;
        public DlgZoomFactor()
        {
            InitializeComponent();
            this.ZoomFactor = _nMinValue;
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        }

        public int ZoomFactor { get; internal set; }

        public DlgZoomFactor(int nZoomFactor, int nMinValue, int nMaxValue)
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.ZoomFactor = nZoomFactor;
            _nMinValue = nMinValue;
            _nMaxValue = nMaxValue;
        }

        /// <summary>
        /// Runs after either constructor. TrackBar.Value throws if ZoomFactor lies outside the
        /// stored range.
        /// </summary>
        private void DlgZoomFactor_Load(object sender, EventArgs e)
        {
            trackBar1.Minimum = _nMinValue;
            trackBar1.Maximum = _nMaxValue;
            trackBar1.Value = this.ZoomFactor;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.ZoomFactor = trackBar1.Value;
            // On a modal form this closes the dialog, and ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
