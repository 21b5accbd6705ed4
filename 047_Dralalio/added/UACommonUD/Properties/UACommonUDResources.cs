// Stand-in for the resources of UACommonUD (Dralalio.UACommonUD.Properties.Resources) as far as
// the UACommonDlg files use them (OrderGrid status icons, DlgLockDocument folder icons): the tree
// holds neither the .resx nor the images, so each is a blank, transparent 16x16 (32x32 for the
// 32-pixel icon) placeholder. Partial, so the UACommonUD files can add their own members.
using System.Drawing;

namespace Dralalio.UACommonUD.Properties
{
    public partial class Resources
    {
        public static Bitmap StatusGruen3 { get { return new Bitmap(16, 16); } }
        public static Bitmap StausRot2 { get { return new Bitmap(16, 16); } }
        public static Bitmap StatusBlau3 { get { return new Bitmap(16, 16); } }
        public static Bitmap StatusGelb2 { get { return new Bitmap(16, 16); } }
        public static Bitmap ARC_Liefschein_2 { get { return new Bitmap(16, 16); } }
        public static Bitmap FolderZu32 { get { return new Bitmap(32, 32); } }
        public static Bitmap Cabinet13_2 { get { return new Bitmap(16, 16); } }
    }
}
