// Stand-in for two more images of the UACommonDlg resources (used by Common/Dlg/Copyright.cs):
// the tree holds neither the .resx nor the images, so these are blank placeholder bitmaps.
using System.Drawing;

namespace Dralalio.UACommonDlg.Properties
{
    public partial class Resources
    {
        public static Bitmap UD_IconImage_png { get { return new Bitmap(64, 64); } }
        public static Bitmap uc30t { get { return new Bitmap(64, 64); } }
    }
}
