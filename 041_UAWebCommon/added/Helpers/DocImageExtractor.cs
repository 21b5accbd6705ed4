// Stand-in for the document image extractor the web scan/viewer calls (contour detection,
// perspective dewarping and light correction of a photographed page need an image-analysis engine
// this machine lacks). This one takes the page corners the client sent (or the whole image), crops
// to them when dewarping is asked for, masks the surroundings when an overlay is asked for, and
// converts to the requested colour mode with System.Drawing. The tuning values are not used.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using UAWebCommon.DocAccess;

namespace UAWebCommon.Helpers
{
    public class DocImageExtractor
    {
        public ExtractData ExtractDocumentFromImage(Bitmap image, bool bDewarp, IMAGE_COLOR_MODE colorMode, bool bCreateOverlay,
            PointF[] dewarpPoints, double dScale, int iThreshold, double dMarginX, double dMarginY, double dGamma)
        {
            PointF[] corners = dewarpPoints != null && dewarpPoints.Length >= 3
                ? dewarpPoints
                : new[] { new PointF(0, 0), new PointF(image.Width, 0), new PointF(image.Width, image.Height), new PointF(0, image.Height) };
            RectangleF bounds = RectangleF.FromLTRB(corners.Min(p => p.X), corners.Min(p => p.Y), corners.Max(p => p.X), corners.Max(p => p.Y));
            Rectangle area = Rectangle.Intersect(Rectangle.Round(bounds), new Rectangle(0, 0, image.Width, image.Height));
            if (!bDewarp || area.Width <= 0 || area.Height <= 0)
                area = new Rectangle(0, 0, image.Width, image.Height);

            Bitmap result = new Bitmap(area.Width, area.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.Clear(Color.White);
                if (bCreateOverlay)
                {
                    // Only the page polygon is taken over; the surroundings stay white.
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        path.AddPolygon(corners.Select(p => new PointF(p.X - area.X, p.Y - area.Y)).ToArray());
                        g.SetClip(path);
                    }
                }
                g.DrawImage(image, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
            }
            if (colorMode == IMAGE_COLOR_MODE.GRAY || colorMode == IMAGE_COLOR_MODE.BITONAL)
                ToGray(result, colorMode == IMAGE_COLOR_MODE.BITONAL);

            return new ExtractData
            {
                ResultImage = result,
                originRect = corners.SelectMany(p => new[] { p.X, p.Y }).ToArray(),
                curDewarpRect = corners.Select(p => new PointF(p.X - area.X, p.Y - area.Y)).SelectMany(p => new[] { p.X, p.Y }).ToArray(),
                curRect = new float[] { 0, 0, area.Width, 0, area.Width, area.Height, 0, area.Height },
                pos = new float[] { area.X, area.Y }
            };
        }

        private static void ToGray(Bitmap bmp, bool bBitonal)
        {
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            byte[] buf = new byte[data.Stride * bmp.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, buf, 0, buf.Length);
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    int i = y * data.Stride + x * 3;
                    int lum = (buf[i] * 114 + buf[i + 1] * 587 + buf[i + 2] * 299) / 1000;
                    if (bBitonal)
                        lum = lum < 128 ? 0 : 255;
                    buf[i] = buf[i + 1] = buf[i + 2] = (byte)lum;
                }
            }
            System.Runtime.InteropServices.Marshal.Copy(buf, 0, data.Scan0, buf.Length);
            bmp.UnlockBits(data);
        }
    }
}
