// Stand-in for the resources of UAMaskSearch (UAMaskSearch.Properties.Resources): the tree holds
// neither the .resx nor the image, so the delete button's image is a blank, transparent 16x16
// placeholder bitmap, enough for the dialogs to open and draw.
using System.Drawing;

namespace UAMaskSearch.Properties
{
    internal class Resources
    {
        internal Resources()
        {
        }

        internal static Bitmap Delete16x32bit { get { return new Bitmap(16, 16); } }
    }
}
