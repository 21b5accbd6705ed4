// Stand-in for the resource class Resource1 of UAAnnoDocViewerCtrl (Resource1.resx is not in the
// tree): ErrorPage, the page UAAnnDocViewer shows when a page file cannot be fetched, is drawn
// here as a white A4 page (100 dpi) with a short notice.
using System.Drawing;

namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
    internal class Resource1
    {
        internal static Bitmap ErrorPage
        {
            get
            {
                Bitmap page = new Bitmap(827, 1169);
                page.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(page))
                using (Font font = new Font(FontFamily.GenericSansSerif, 24, FontStyle.Bold))
                {
                    g.Clear(Color.White);
                    g.DrawString("Die Seite konnte nicht geladen werden.", font, Brushes.Red, new RectangleF(60, 500, 707, 200));
                }
                return page;
            }
        }
    }
}
