// Stand-in helpers for the GdPicture imaging stand-in: pixel access and conversion between
// 32-bit ARGB arrays and 1-bit / 8-bit grey / 32-bit bitmaps, all on System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GdPicture
{
    internal static class Pixels
    {
        public static int[] GetArgb(Bitmap src)
        {
            int w = src.Width, h = src.Height;
            using (Bitmap b = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    g.DrawImage(src, new Rectangle(0, 0, w, h), 0, 0, w, h, GraphicsUnit.Pixel);
                }
                return ReadArgb(b);
            }
        }

        static int[] ReadArgb(Bitmap b)
        {
            int w = b.Width, h = b.Height;
            int[] px = new int[w * h];
            BitmapData d = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int y = 0; y < h; y++)
                    Marshal.Copy(IntPtr.Add(d.Scan0, y * d.Stride), px, y * w, w);
            }
            finally { b.UnlockBits(d); }
            return px;
        }

        public static Bitmap FromArgb(int[] px, int w, int h)
        {
            Bitmap b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            BitmapData d = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int y = 0; y < h; y++)
                    Marshal.Copy(px, y * w, IntPtr.Add(d.Scan0, y * d.Stride), w);
            }
            finally { b.UnlockBits(d); }
            return b;
        }

        public static byte Luma(int argb)
        {
            int r = (argb >> 16) & 0xff, g = (argb >> 8) & 0xff, bl = argb & 0xff;
            return (byte)((r * 299 + g * 587 + bl * 114) / 1000);
        }

        /// <summary>1 bpp bitmap, palette 0 = black, 1 = white.</summary>
        public static Bitmap From1Bpp(bool[] black, int w, int h)
        {
            Bitmap b = new Bitmap(w, h, PixelFormat.Format1bppIndexed);
            ColorPalette pal = b.Palette;
            pal.Entries[0] = Color.Black;
            pal.Entries[1] = Color.White;
            b.Palette = pal;
            BitmapData d = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                byte[] row = new byte[d.Stride];
                for (int y = 0; y < h; y++)
                {
                    Array.Clear(row, 0, row.Length);
                    for (int x = 0; x < w; x++)
                        if (!black[y * w + x]) row[x >> 3] |= (byte)(0x80 >> (x & 7));
                    Marshal.Copy(row, 0, IntPtr.Add(d.Scan0, y * d.Stride), d.Stride);
                }
            }
            finally { b.UnlockBits(d); }
            return b;
        }

        /// <summary>8 bpp indexed bitmap with a grey ramp palette.</summary>
        public static Bitmap From8Gray(byte[] grey, int w, int h)
        {
            Bitmap b = new Bitmap(w, h, PixelFormat.Format8bppIndexed);
            ColorPalette pal = b.Palette;
            for (int i = 0; i < 256; i++) pal.Entries[i] = Color.FromArgb(i, i, i);
            b.Palette = pal;
            BitmapData d = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            try
            {
                for (int y = 0; y < h; y++)
                    Marshal.Copy(grey, y * w, IntPtr.Add(d.Scan0, y * d.Stride), w);
            }
            finally { b.UnlockBits(d); }
            return b;
        }

        public static bool Is1Bpp(Bitmap b) => b.PixelFormat == PixelFormat.Format1bppIndexed;

        public static bool IsGreyPalette(Bitmap b)
        {
            if (b.PixelFormat != PixelFormat.Format8bppIndexed && b.PixelFormat != PixelFormat.Format4bppIndexed) return false;
            foreach (Color c in b.Palette.Entries)
                if (c.R != c.G || c.G != c.B) return false;
            return true;
        }

        /// <summary>Mean grey value of the image (0..255).</summary>
        public static int MeanLuma(int[] px)
        {
            long sum = 0;
            foreach (int p in px) sum += Luma(p);
            return px.Length == 0 ? 128 : (int)(sum / px.Length);
        }

        /// <summary>Otsu threshold of the grey histogram.</summary>
        public static int Otsu(int[] px)
        {
            int[] hist = new int[256];
            foreach (int p in px) hist[Luma(p)]++;
            long total = px.Length, sum = 0;
            for (int i = 0; i < 256; i++) sum += i * (long)hist[i];
            long sumB = 0, wB = 0;
            double best = -1; int thr = 128;
            for (int t = 0; t < 256; t++)
            {
                wB += hist[t];
                if (wB == 0) continue;
                long wF = total - wB;
                if (wF == 0) break;
                sumB += t * (long)hist[t];
                double mB = sumB / (double)wB, mF = (sum - sumB) / (double)wF;
                double between = wB * (double)wF * (mB - mF) * (mB - mF);
                if (between > best) { best = between; thr = t; }
            }
            return thr;
        }

        /// <summary>Copies resolution and tags of src to dst.</summary>
        public static Bitmap Keep(Bitmap src, Bitmap dst)
        {
            // libgdiplus reads no resolution from some files (0 dpi), which SetResolution refuses
            if (src.HorizontalResolution > 0 && src.VerticalResolution > 0)
                dst.SetResolution(src.HorizontalResolution, src.VerticalResolution);
            try { foreach (PropertyItem p in src.PropertyItems) dst.SetPropertyItem(p); } catch (Exception) { }
            return dst;
        }
    }
}
