// Stand-in for the resources of the SearchReport assembly (SearchReportCtrl.Properties.Resources):
// the tree holds neither the .resx nor the images, so each image the hit list and the job archive
// ask for is a blank, transparent 13x13 or 16x16 placeholder bitmap, enough for the grids and
// buttons to draw.
using System.Drawing;

namespace SearchReportCtrl.Properties
{
    internal class Resources
    {
        internal Resources()
        {
        }

        private static Bitmap Blank(int size = 16)
        {
            return new Bitmap(size, size);
        }

        internal static Bitmap Run { get { return Blank(); } }
        internal static Bitmap Erfassung { get { return Blank(); } }
        internal static Bitmap Historie { get { return Blank(); } }
        internal static Bitmap ErfassungHistory { get { return Blank(); } }
        internal static Bitmap Security13 { get { return Blank(13); } }
        internal static Bitmap SecurityRO13 { get { return Blank(13); } }
        internal static Bitmap origin13 { get { return Blank(13); } }
        internal static Bitmap chainlink_13xLG_blau { get { return Blank(13); } }
        internal static Bitmap Refresh_Green24 { get { return Blank(24); } }
        internal static Bitmap icon31 { get { return Blank(); } }
    }
}
