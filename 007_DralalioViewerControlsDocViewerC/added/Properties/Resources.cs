// Stand-in for the resources of DocViewerCtrl (Dralalio.Viewer.Controls.DocViewerCtrl.Properties
// .Resources): the tree holds neither the .resx nor its icons. The marks the viewer lays over a
// page thumbnail (anno: the page has annotations, text: it has full text, origin2: it has an
// origin entry) are blank, transparent 16x16 icons, enough for the thumbnails to be drawn.
using System.Drawing;

namespace Dralalio.Viewer.Controls.DocViewerCtrl.Properties
{
    internal class Resources
    {
        internal Resources()
        {
        }

        internal static Icon anno { get { return BlankIcon(); } }
        internal static Icon text { get { return BlankIcon(); } }
        internal static Icon origin2 { get { return BlankIcon(); } }

        private static Icon BlankIcon()
        {
            using (Bitmap b = new Bitmap(16, 16))
                return Icon.FromHandle(b.GetHicon());
        }
    }
}
