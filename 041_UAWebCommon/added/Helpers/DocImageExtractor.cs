// Own class of UAWebCommon that the tree lacks: the document image extractor the web scan/viewer
// calls (WebDocAccess.ExtractDataImage) for a photographed page. It takes the four page corners the
// client sent (without them the whole image is the page), straightens the page with a perspective
// warp from those corners onto an upright rectangle when dewarping is asked for, whites out the
// surroundings when an overlay is asked for, and converts to the requested colour mode: grey with
// the given gamma, or black and white where a pixel is darker than its surroundings by more than
// the given threshold (which evens out uneven light on a photo). dScale scales the straightened
// page; the margins are not used.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using UAWebCommon.DocAccess;

namespace UAWebCommon.Helpers
{
    public class DocImageExtractor
    {
        public ExtractData ExtractDocumentFromImage(Bitmap image, bool bDewarp, IMAGE_COLOR_MODE colorMode, bool bCreateOverlay,
            PointF[] dewarpPoints, double dScale, int iThreshold, double dMarginX, double dMarginY, double dGamma)
        {
            bool bCorners = dewarpPoints != null && dewarpPoints.Length == 4;
            PointF[] corners = bCorners
                ? OrderCorners(dewarpPoints)
                : new[] { new PointF(0, 0), new PointF(image.Width, 0), new PointF(image.Width, image.Height), new PointF(0, image.Height) };

            Bitmap result;
            float[] curDewarpRect;
            float[] pos;
            if (bDewarp && bCorners)
            {
                result = Dewarp(image, corners, dScale > 0 ? dScale : 1d);
                curDewarpRect = new float[] { 0, 0, result.Width, 0, result.Width, result.Height, 0, result.Height };
                pos = new float[] { corners.Min(p => p.X), corners.Min(p => p.Y) };
            }
            else
            {
                result = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.Clear(Color.White);
                    if (bCreateOverlay && bCorners)
                    {
                        // Only the page polygon is taken over; the surroundings stay white.
                        using (GraphicsPath path = new GraphicsPath())
                        {
                            path.AddPolygon(corners);
                            g.SetClip(path);
                        }
                    }
                    g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                }
                curDewarpRect = corners.SelectMany(p => new[] { p.X, p.Y }).ToArray();
                pos = new float[] { 0, 0 };
            }

            if (colorMode == IMAGE_COLOR_MODE.GRAY || colorMode == IMAGE_COLOR_MODE.BITONAL)
                ToGray(result, colorMode == IMAGE_COLOR_MODE.BITONAL, iThreshold, dGamma > 0 ? dGamma : 1d);

            return new ExtractData
            {
                ResultImage = result,
                originRect = (bCorners ? dewarpPoints : corners).SelectMany(p => new[] { p.X, p.Y }).ToArray(),
                curDewarpRect = curDewarpRect,
                curRect = new float[] { 0, 0, result.Width, 0, result.Width, result.Height, 0, result.Height },
                pos = pos
            };
        }

        /// <summary>The corners clockwise on screen, starting with the top left one.</summary>
        private static PointF[] OrderCorners(PointF[] points)
        {
            float cx = points.Average(p => p.X), cy = points.Average(p => p.Y);
            PointF[] clockwise = points.OrderBy(p => Math.Atan2(p.Y - cy, p.X - cx)).ToArray();
            int first = Array.IndexOf(clockwise, clockwise.OrderBy(p => p.X + p.Y).First());
            return Enumerable.Range(0, 4).Select(i => clockwise[(first + i) % 4]).ToArray();
        }

        /// <summary>
        /// The quadrilateral tl, tr, br, bl of the image mapped onto an upright rectangle as wide as
        /// its longer top/bottom edge and as high as its longer left/right edge (times dScale):
        /// each target pixel is sampled bilinearly at the point the projective map of the unit
        /// square onto the quadrilateral gives it.
        /// </summary>
        private static Bitmap Dewarp(Bitmap image, PointF[] q, double dScale)
        {
            int w = Math.Max(1, (int)Math.Round(Math.Max(Dist(q[0], q[1]), Dist(q[3], q[2])) * dScale));
            int h = Math.Max(1, (int)Math.Round(Math.Max(Dist(q[0], q[3]), Dist(q[1], q[2])) * dScale));

            // Projective map (u, v) in [0,1]^2 -> (x, y): x = (a u + b v + c) / (g u + h v + 1), ...
            double x0 = q[0].X, y0 = q[0].Y, x1 = q[1].X, y1 = q[1].Y, x2 = q[2].X, y2 = q[2].Y, x3 = q[3].X, y3 = q[3].Y;
            double dx1 = x1 - x2, dx2 = x3 - x2, dx3 = x0 - x1 + x2 - x3;
            double dy1 = y1 - y2, dy2 = y3 - y2, dy3 = y0 - y1 + y2 - y3;
            double pg = 0, ph = 0;
            double det = dx1 * dy2 - dx2 * dy1;
            if ((Math.Abs(dx3) > 1e-9 || Math.Abs(dy3) > 1e-9) && Math.Abs(det) > 1e-9)
            {
                pg = (dx3 * dy2 - dx2 * dy3) / det;
                ph = (dx1 * dy3 - dx3 * dy1) / det;
            }
            double a = x1 - x0 + pg * x1, b = x3 - x0 + ph * x3, c = x0;
            double d = y1 - y0 + pg * y1, e = y3 - y0 + ph * y3, f = y0;

            int sw = image.Width, sh = image.Height;
            int[] src = ReadArgb(image);
            int[] dst = new int[w * h];
            for (int ty = 0; ty < h; ty++)
            {
                double v = (ty + 0.5) / h;
                for (int tx = 0; tx < w; tx++)
                {
                    double u = (tx + 0.5) / w;
                    double z = pg * u + ph * v + 1;
                    double sx = (a * u + b * v + c) / z - 0.5, sy = (d * u + e * v + f) / z - 0.5;
                    dst[ty * w + tx] = Sample(src, sw, sh, sx, sy);
                }
            }
            return WriteArgb(dst, w, h);
        }

        private static double Dist(PointF p, PointF q) => Math.Sqrt((p.X - q.X) * (p.X - q.X) + (p.Y - q.Y) * (p.Y - q.Y));

        /// <summary>Bilinear sample; outside the image white.</summary>
        private static int Sample(int[] px, int w, int h, double x, double y)
        {
            int ix = (int)Math.Floor(x), iy = (int)Math.Floor(y);
            double fx = x - ix, fy = y - iy;
            double r = 0, g = 0, bl = 0;
            for (int k = 0; k < 4; k++)
            {
                int xx = ix + (k & 1), yy = iy + (k >> 1);
                double wt = ((k & 1) == 1 ? fx : 1 - fx) * ((k >> 1) == 1 ? fy : 1 - fy);
                int p = xx >= 0 && yy >= 0 && xx < w && yy < h ? px[yy * w + xx] : unchecked((int)0xffffffff);
                r += wt * ((p >> 16) & 0xff);
                g += wt * ((p >> 8) & 0xff);
                bl += wt * (p & 0xff);
            }
            return unchecked((int)0xff000000) | ((int)Math.Round(r) << 16) | ((int)Math.Round(g) << 8) | (int)Math.Round(bl);
        }

        /// <summary>
        /// Grey levels with the gamma applied; for black and white a pixel turns black where it is
        /// darker than the mean of its surroundings (a window of about a sixteenth of the shorter
        /// side) by more than iThreshold grey levels.
        /// </summary>
        private static void ToGray(Bitmap bmp, bool bBitonal, int iThreshold, double dGamma)
        {
            int w = bmp.Width, h = bmp.Height;
            int[] px = ReadArgb(bmp);
            byte[] lum = new byte[px.Length];
            for (int i = 0; i < px.Length; i++)
            {
                int p = px[i];
                double l = (((p >> 16) & 0xff) * 299 + ((p >> 8) & 0xff) * 587 + (p & 0xff) * 114) / 1000.0;
                lum[i] = (byte)Math.Round(255 * Math.Pow(l / 255, 1 / dGamma));
            }
            if (bBitonal)
            {
                long[] sum = new long[(w + 1) * (h + 1)];
                for (int y = 0; y < h; y++)
                {
                    long row = 0;
                    for (int x = 0; x < w; x++)
                    {
                        row += lum[y * w + x];
                        sum[(y + 1) * (w + 1) + x + 1] = sum[y * (w + 1) + x + 1] + row;
                    }
                }
                int r = Math.Max(3, Math.Min(w, h) / 32);
                byte[] bw = new byte[lum.Length];
                for (int y = 0; y < h; y++)
                {
                    int ya = Math.Max(0, y - r), yb = Math.Min(h, y + r + 1);
                    for (int x = 0; x < w; x++)
                    {
                        int xa = Math.Max(0, x - r), xb = Math.Min(w, x + r + 1);
                        long s = sum[yb * (w + 1) + xb] - sum[ya * (w + 1) + xb] - sum[yb * (w + 1) + xa] + sum[ya * (w + 1) + xa];
                        double mean = (double)s / ((yb - ya) * (xb - xa));
                        bw[y * w + x] = lum[y * w + x] < mean - iThreshold ? (byte)0 : (byte)255;
                    }
                }
                lum = bw;
            }
            for (int i = 0; i < px.Length; i++)
                px[i] = unchecked((int)0xff000000) | (lum[i] << 16) | (lum[i] << 8) | lum[i];
            using (Bitmap gray = WriteArgb(px, w, h))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.DrawImage(gray, new Rectangle(0, 0, w, h));
            }
        }

        private static int[] ReadArgb(Bitmap image)
        {
            int w = image.Width, h = image.Height;
            int[] px = new int[w * h];
            using (Bitmap b = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, new Rectangle(0, 0, w, h), 0, 0, w, h, GraphicsUnit.Pixel);
                }
                BitmapData data = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < h; y++)
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), px, y * w, w);
                b.UnlockBits(data);
            }
            return px;
        }

        private static Bitmap WriteArgb(int[] px, int w, int h)
        {
            Bitmap b = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            using (Bitmap argb = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                BitmapData data = argb.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < h; y++)
                    Marshal.Copy(px, y * w, IntPtr.Add(data.Scan0, y * data.Stride), w);
                argb.UnlockBits(data);
                using (Graphics g = Graphics.FromImage(b))
                    g.DrawImage(argb, new Rectangle(0, 0, w, h));
            }
            return b;
        }
    }
}
