// Stand-in for the image resources of this assembly (Dralalio.Bririvan.UDInputMaskCtrl.Properties.Resources)
// that the ADATA main mask shows on its booking-text button; the tree holds neither the .resx nor the
// images, so Text16_2 is a 16x16 text symbol (a page with lines) drawn with System.Drawing.
using System.Drawing;

namespace Dralalio.Bririvan.UDInputMaskCtrl.Properties
{
    public partial class Resources
    {
        public static Bitmap Text16_2
        {
            get
            {
                Bitmap bmp = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.FillRectangle(Brushes.White, 2, 1, 12, 14);
                    g.DrawRectangle(Pens.DimGray, 2, 1, 11, 13);
                    for (int y = 4; y <= 12; y += 3)
                        g.DrawLine(Pens.Black, 4, y, 11, y);
                }
                return bmp;
            }
        }
    }
}
