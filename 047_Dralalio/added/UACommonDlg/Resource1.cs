// Stand-in for the resource class Resource1 of UACommonDlg (Resource1.resx is not in the tree):
// icon19, the small symbol DlgVorgangsBase shows beside each group and user of its recipient list,
// is a blank, transparent 16x16 placeholder bitmap.
using System.Drawing;

namespace Dralalio.UACommonDlg
{
    internal class Resource1
    {
        internal static Bitmap icon19
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
