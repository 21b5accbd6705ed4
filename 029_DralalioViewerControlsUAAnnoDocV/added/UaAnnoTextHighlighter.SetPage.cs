// Rest of UaAnnoTextHighlighter (OnScreenTextHighlighter.cs holds the other part) that the first
// commit lacks: SetPage, called by UAAnnDocViewer for every page it shows. The page becomes the
// page the highlights are drawn on. Pages are drawn as images by the DocumentControl here (there is
// no browser view: CefSharp is a stub), so the raster image highlighter marks them.
using Dralalio.UACommonUD;

namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
    public partial class UaAnnoTextHighlighter
    {
        public void SetPage(CPage page)
        {
            _cpage = page;
            _rasterImageTextHighlighter.SetPage(page);
            _chromiumTextHighlighter.SetPage(page);
            _CurPageHighlighter = _rasterImageTextHighlighter;
        }
    }
}
