// Stand-in for the check box images of the UACommonUD resources (Dralalio.UACommonUD.Properties.Resources)
// that DlgPersonenkonten shows in its KI column; the tree holds neither the .resx nor the images, so
// each is a 16x16 check box drawn by WinForms (checked / not checked).
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonUD.Properties
{
    public partial class Resources
    {
        public static Bitmap CheckBoxChecked { get { return CheckBoxImage(ButtonState.Checked); } }
        public static Bitmap CheckBoxUnchecked { get { return CheckBoxImage(ButtonState.Normal); } }

        private static Bitmap CheckBoxImage(ButtonState state)
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
                ControlPaint.DrawCheckBox(g, new Rectangle(1, 1, 14, 14), state | ButtonState.Flat);
            return bmp;
        }
    }
}
