// Stand-in for the GdPicture.GdPictureImaging members for the page corrections and colour conversions the
// document viewer's image menu calls (ImageViewer): brightness, contrast, gamma, histogram
// equalisation, shear, colour reduction to a palette (with or without ordered dithering), 12/16-bit
// colour depth, halftone, intensity detection, removal of punched holes and of inverted (white on
// black) text. Plain pixel operations on System.Drawing; the page keeps its kind (bitonal, grey,
// colour) unless the operation changes it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GdPicture
{
    public partial class GdPictureImaging
    {
        // Each colour channel through a table of 256 values.
        GdPictureStatus MapChannels(int id, byte[] lut)
        {
            return Map(id, p => (p & unchecked((int)0xff000000)) | (lut[(p >> 16) & 0xff] << 16) | (lut[(p >> 8) & 0xff] << 8) | lut[p & 0xff]);
        }

        static byte Clamp(double v) => (byte)Math.Max(0, Math.Min(255, Math.Round(v)));

        /// <summary>Brightens (positive) or darkens (negative) by BrightnessPct percent of the full range (-100..100).</summary>
        public GdPictureStatus SetBrightness(int id, int brightnessPct)
        {
            byte[] lut = new byte[256];
            for (int i = 0; i < 256; i++) lut[i] = Clamp(i + 255.0 * brightnessPct / 100);
            return MapChannels(id, lut);
        }

        /// <summary>Spreads (positive) or narrows (negative) the values around the middle grey by ContrastPct percent (-100..100).</summary>
        public GdPictureStatus SetContrast(int id, int contrastPct)
        {
            double f = Math.Max(0, 100 + contrastPct) / 100.0;
            byte[] lut = new byte[256];
            for (int i = 0; i < 256; i++) lut[i] = Clamp((i - 127.5) * f + 127.5);
            return MapChannels(id, lut);
        }

        /// <summary>Gamma correction; GammaFactor in hundredths (100 leaves the page, 200 brightens the middle tones like gamma 2).</summary>
        public GdPictureStatus SetGammaCorrection(int id, int gammaFactor)
        {
            if (gammaFactor <= 0) return Stat(GdPictureStatus.InvalidParameter);
            double e = 100.0 / gammaFactor;
            byte[] lut = new byte[256];
            for (int i = 0; i < 256; i++) lut[i] = Clamp(255 * Math.Pow(i / 255.0, e));
            return MapChannels(id, lut);
        }

        /// <summary>Spreads the grey values evenly over the full range (by the cumulative histogram of the brightness).</summary>
        public GdPictureStatus FxHistogramEqualize(int id)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            int[] px = Pixels.GetArgb(e.Bmp);
            long[] cdf = new long[256];
            foreach (int p in px) cdf[Pixels.Luma(p)]++;
            for (int i = 1; i < 256; i++) cdf[i] += cdf[i - 1];
            long min = 0;
            for (int i = 0; i < 256 && min == 0; i++) min = cdf[i];
            byte[] lut = new byte[256];
            for (int i = 0; i < 256; i++)
                lut[i] = px.Length == min ? (byte)i : Clamp(255.0 * (cdf[i] - min) / (px.Length - min));
            return MapChannels(id, lut);
        }

        /// <summary>Shears the page horizontally by the angle (degrees): each row moves by its height times tan(angle); the canvas grows, new area is white.</summary>
        public GdPictureStatus Shear(int id, float angle)
        {
            double t = Math.Tan(angle * Math.PI / 180);
            return Apply(id, b =>
            {
                int w = b.Width, h = b.Height, extra = (int)Math.Ceiling(Math.Abs(t) * h);
                Bitmap r = new Bitmap(w + extra, h, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(r))
                {
                    g.Clear(Color.White);
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    g.Transform = new System.Drawing.Drawing2D.Matrix(1, 0, (float)t, 1, t < 0 ? extra : 0, 0);
                    g.DrawImage(b, 0, 0, w, h);
                }
                return Restore(b, Pixels.Keep(b, r));
            });
        }

        /// <summary>The 256-colour palette of 8 red, 8 green and 4 blue steps.</summary>
        public static Color[] FixedPalette()
        {
            Color[] pal = new Color[256];
            for (int i = 0; i < 256; i++) pal[i] = Color.FromArgb((i >> 5) * 255 / 7, ((i >> 2) & 7) * 255 / 7, (i & 3) * 255 / 3);
            return pal;
        }

        /// <summary>The 216-colour web (Netscape) palette: 6 steps (0, 51, ..., 255) per channel.</summary>
        public static Color[] NetscapePalette()
        {
            Color[] pal = new Color[216];
            for (int i = 0; i < 216; i++) pal[i] = Color.FromArgb(i / 36 * 51, i / 6 % 6 * 51, i % 6 * 51);
            return pal;
        }

        static readonly int[,] Bayer4 = { { 0, 8, 2, 10 }, { 12, 4, 14, 6 }, { 3, 11, 1, 9 }, { 15, 7, 13, 5 } };

        /// <summary>
        /// Reduces the page to an 8-bit page of the palette's colours: each pixel takes the nearest
        /// colour; with orderedDither a 4x4 Bayer pattern is added first, which spreads the error.
        /// </summary>
        public GdPictureStatus ConvertToPalette(int id, Color[] palette, bool orderedDither)
        {
            if (palette == null || palette.Length == 0 || palette.Length > 256) return Stat(GdPictureStatus.InvalidParameter);
            double spread = orderedDither ? 255.0 / Math.Max(1, Math.Round(Math.Pow(palette.Length, 1 / 3.0)) - 1) : 0;
            return Apply(id, b =>
            {
                int w = b.Width, h = b.Height;
                int[] px = Pixels.GetArgb(b);
                byte[] idx = new byte[px.Length];
                Dictionary<int, byte> cache = new Dictionary<int, byte>();
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        int p = px[y * w + x];
                        double d = orderedDither ? (Bayer4[y & 3, x & 3] / 16.0 - 0.5) * spread : 0;
                        int r = Clamp(((p >> 16) & 0xff) + d), g = Clamp(((p >> 8) & 0xff) + d), bl = Clamp((p & 0xff) + d);
                        int key = (r << 16) | (g << 8) | bl;
                        byte best;
                        if (!cache.TryGetValue(key, out best))
                        {
                            int bestDist = int.MaxValue;
                            for (int k = 0; k < palette.Length; k++)
                            {
                                int dr = palette[k].R - r, dg = palette[k].G - g, db = palette[k].B - bl;
                                int dist = dr * dr + dg * dg + db * db;
                                if (dist < bestDist) { bestDist = dist; best = (byte)k; }
                            }
                            cache[key] = best;
                        }
                        idx[y * w + x] = best;
                    }
                Bitmap o = new Bitmap(w, h, PixelFormat.Format8bppIndexed);
                ColorPalette pal = o.Palette;
                for (int i = 0; i < pal.Entries.Length; i++) pal.Entries[i] = i < palette.Length ? palette[i] : Color.Black;
                o.Palette = pal;
                BitmapData data = o.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
                try
                {
                    for (int y = 0; y < h; y++)
                        Marshal.Copy(idx, y * w, IntPtr.Add(data.Scan0, y * data.Stride), w);
                }
                finally { o.UnlockBits(data); }
                return Pixels.Keep(b, o);
            });
        }

        /// <summary>12-bit colour: 4 bits (16 steps) per channel.</summary>
        public GdPictureStatus ConvertTo12BppRGB(int id)
        {
            return Map(id, p => unchecked((int)0xff000000) | (Step((p >> 16) & 0xff, 4) << 16) | (Step((p >> 8) & 0xff, 4) << 8) | Step(p & 0xff, 4));
        }

        /// <summary>16-bit colour (RGB 5-6-5): 32 steps of red and blue, 64 of green.</summary>
        public GdPictureStatus ConvertTo16BppRGB565(int id)
        {
            return Map(id, p => unchecked((int)0xff000000) | (Step((p >> 16) & 0xff, 5) << 16) | (Step((p >> 8) & 0xff, 6) << 8) | Step(p & 0xff, 5));
        }

        // The value reduced to the given number of bits and spread over 0..255 again.
        static int Step(int v, int bits)
        {
            int max = (1 << bits) - 1;
            return (int)Math.Round(Math.Round(v * max / 255.0) * 255.0 / max);
        }

        static readonly int[,] Halftone4 = { { 12, 5, 6, 13 }, { 4, 0, 1, 7 }, { 11, 3, 2, 8 }, { 15, 10, 9, 14 } };

        /// <summary>Halftone: a bitonal page whose 4x4 clustered dots grow with the darkness of the original.</summary>
        public GdPictureStatus FxHalftone(int id)
        {
            return Apply(id, b =>
            {
                int w = b.Width, h = b.Height;
                int[] px = Pixels.GetArgb(b);
                bool[] bl = new bool[px.Length];
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                        bl[y * w + x] = Pixels.Luma(px[y * w + x]) < (Halftone4[y & 3, x & 3] + 0.5) * 16;
                return Pixels.Keep(b, Pixels.From1Bpp(bl, w, h));
            });
        }

        /// <summary>Intensity detection: pixels whose brightness lies in low..high become black, all others white.</summary>
        public GdPictureStatus FxIntensityDetect(int id, int low, int high)
        {
            return Map(id, p =>
            {
                int l = Pixels.Luma(p);
                return l >= low && l <= high ? unchecked((int)0xff000000) : unchecked((int)0xffffffff);
            });
        }

        // Connected dark areas (4-neighbourhood) of a dark-pixel mask: bounding box, pixel count, pixels.
        class Blob { public int Left = int.MaxValue, Top = int.MaxValue, Right, Bottom, Count; public List<int> Pixels = new List<int>(); }

        static List<Blob> Blobs(bool[] dark, int w, int h)
        {
            List<Blob> blobs = new List<Blob>();
            bool[] seen = new bool[dark.Length];
            Stack<int> stack = new Stack<int>();
            for (int start = 0; start < dark.Length; start++)
            {
                if (!dark[start] || seen[start]) continue;
                Blob blob = new Blob();
                seen[start] = true;
                stack.Push(start);
                while (stack.Count > 0)
                {
                    int i = stack.Pop(), x = i % w, y = i / w;
                    blob.Pixels.Add(i);
                    blob.Count++;
                    blob.Left = Math.Min(blob.Left, x); blob.Right = Math.Max(blob.Right, x);
                    blob.Top = Math.Min(blob.Top, y); blob.Bottom = Math.Max(blob.Bottom, y);
                    if (x > 0 && dark[i - 1] && !seen[i - 1]) { seen[i - 1] = true; stack.Push(i - 1); }
                    if (x < w - 1 && dark[i + 1] && !seen[i + 1]) { seen[i + 1] = true; stack.Push(i + 1); }
                    if (y > 0 && dark[i - w] && !seen[i - w]) { seen[i - w] = true; stack.Push(i - w); }
                    if (y < h - 1 && dark[i + w] && !seen[i + w]) { seen[i + w] = true; stack.Push(i + w); }
                }
                blobs.Add(blob);
            }
            return blobs;
        }

        /// <summary>
        /// Removes punched holes: round dark spots (width and height 1.5 to 8 % of the shorter page
        /// side, nearly as wide as high, filling about a circle's share of their box) lying in the
        /// outer eighth of the page are painted white.
        /// </summary>
        public GdPictureStatus RemoveHolePunch(int id)
        {
            return Apply(id, b =>
            {
                int w = b.Width, h = b.Height, side = Math.Min(w, h);
                int[] px = Pixels.GetArgb(b);
                bool[] dark = new bool[px.Length];
                for (int i = 0; i < px.Length; i++) dark[i] = Pixels.Luma(px[i]) < 128;
                int mx = w / 8, my = h / 8;
                foreach (Blob blob in Blobs(dark, w, h))
                {
                    int bw = blob.Right - blob.Left + 1, bh = blob.Bottom - blob.Top + 1;
                    bool size = bw >= side * 0.015 && bw <= side * 0.08 && bh >= side * 0.015 && bh <= side * 0.08;
                    bool round = bw <= bh * 1.3 && bh <= bw * 1.3;
                    double fill = blob.Count / (double)(bw * bh);
                    bool margin = blob.Right < mx || blob.Left >= w - mx || blob.Bottom < my || blob.Top >= h - my;
                    if (size && round && fill > 0.6 && fill < 0.95 && margin)
                        foreach (int i in blob.Pixels) px[i] = unchecked((int)0xffffffff);
                }
                return Restore(b, Pixels.Keep(b, Pixels.FromArgb(px, w, h)));
            });
        }

        /// <summary>
        /// Turns inverted text (white letters on black) into black on white: dark areas larger than a
        /// letter (over 3 % of the shorter page side each way) that are mostly dark (over 60 % of
        /// their box) are inverted within their box.
        /// </summary>
        public GdPictureStatus FxRemoveInvertedText(int id)
        {
            return Apply(id, b =>
            {
                int w = b.Width, h = b.Height, side = Math.Min(w, h);
                int[] px = Pixels.GetArgb(b);
                bool[] dark = new bool[px.Length];
                for (int i = 0; i < px.Length; i++) dark[i] = Pixels.Luma(px[i]) < 128;
                foreach (Blob blob in Blobs(dark, w, h))
                {
                    int bw = blob.Right - blob.Left + 1, bh = blob.Bottom - blob.Top + 1;
                    if (bw <= side * 0.03 || bh <= side * 0.03 || blob.Count <= 0.6 * bw * bh)
                        continue;
                    for (int y = blob.Top; y <= blob.Bottom; y++)
                        for (int x = blob.Left; x <= blob.Right; x++)
                        {
                            int p = px[y * w + x];
                            px[y * w + x] = (p & unchecked((int)0xff000000)) | (~p & 0xffffff);
                        }
                }
                return Restore(b, Pixels.Keep(b, Pixels.FromArgb(px, w, h)));
            });
        }
    }
}
