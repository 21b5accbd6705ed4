// Own class that the first commit lacks (namespace ErfassungControlUltra, used by DocViewer only):
// the pane of the document viewer that holds the index-field capture control (ErfassungCtrlUltra)
// of the stapling shown. The viewer reaches the capture control through Erfassung.
using System.Windows.Forms;

namespace ErfassungControlUltra
{
    public class ErfassungsControlUltraContainer : UserControl
    {
        public ErfassungCtrlUltra Erfassung { get; } = new ErfassungCtrlUltra();

        public ErfassungsControlUltraContainer()
        {
            Erfassung.Dock = DockStyle.Fill;
            Controls.Add(Erfassung);
        }

        /// <summary>
        /// Whether the KoSIT tab (validation report of an e-invoice) is wanted. No caller hands in
        /// a report, so the pane shows the capture control only and keeps the flag.
        /// </summary>
        public bool KoSITTabVisible { get; private set; }

        public void SetKoSITTabVisibility(bool visible)
        {
            KoSITTabVisible = visible;
        }
    }
}
