// Stand-in for the resources of UACommonDlg (Dralalio.UACommonDlg.Properties.Resources): the tree
// holds neither the .resx nor the images, so each image the code asks for is a blank, transparent
// 16x16 placeholder bitmap, enough for the dialogs and grids to open and draw.
using System.Drawing;

namespace Dralalio.UACommonDlg.Properties
{
    public partial class Resources
    {
        internal Resources()
        {
        }

        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        public static Bitmap StatusGruen3 { get { return Blank(); } }
        public static Bitmap StausRot2 { get { return Blank(); } }
        public static Bitmap StatusBlau3 { get { return Blank(); } }
        public static Bitmap ARC_Liefschein_2 { get { return Blank(); } }
        public static Bitmap StatusSepaGelb { get { return Blank(); } }
        public static Bitmap StatusSepaGruen { get { return Blank(); } }
        public static Bitmap StatusSepaBlau { get { return Blank(); } }
        public static Bitmap StatusSepaRot { get { return Blank(); } }
    }
}
