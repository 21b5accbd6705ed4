// Own classes that the first commit lacks: UAAnnDocViewer's off-screen Chromium helpers, an
// off-screen browser working in the viewer's temp folder, a text seeker and an image extractor
// of documents rendered in it (e-invoices). CefSharp is a stub on this machine, so there is no
// browser to render in: the classes hold what they are built from and nothing calls more of them.
namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
    public class UAChromiumOffscreenViewer
    {
        public string TempDir { get; private set; }

        public UAChromiumOffscreenViewer(string tempDir)
        {
            TempDir = tempDir;
        }
    }

    public class ChromiumDocTextSeeker
    {
        public UAChromiumOffscreenViewer Viewer { get; private set; }

        public ChromiumDocTextSeeker(UAChromiumOffscreenViewer viewer)
        {
            Viewer = viewer;
        }
    }

    public class ChromiumDocImageExtractor
    {
        public UAChromiumOffscreenViewer Viewer { get; private set; }

        public ChromiumDocImageExtractor(UAChromiumOffscreenViewer viewer)
        {
            Viewer = viewer;
        }
    }
}
