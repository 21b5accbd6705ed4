// Own class that the first commit lacks (DocViewer.ArchiveNewDocument): the small window shown,
// without a close box, while a stapling is archived as PDF. The archiving runs on the caller's
// thread, so the window is drawn at once when it is shown; the caller closes it when done.
using System.Windows.Forms;
using common_cs;

namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    public class DlgWaitForFinished : DlgBusyAction
    {
        public DlgWaitForFinished() : base("Die Heftung wird als PDF archiviert...", -1, false, true)
        {
        }

        public new void Show(IWin32Window owner)
        {
            base.Show(owner);
            Refresh();
        }
    }
}
