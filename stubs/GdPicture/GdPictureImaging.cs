// Stand-in for GdPicture.GdPictureImaging: images are held as System.Drawing bitmaps under
// integer ids (one bitmap per page for multi-page TIFF/GIF; 0 is never a valid id). Loading,
// page selection, rotation, scaling, cropping, bitonal/grey conversion, simple filters,
// tags, saving (BMP, JPEG, PNG, GIF, TIFF incl. multi-page, XPM) and printing are done with
// System.Drawing. The TWAIN part is in GdPictureImaging.Twain.cs (no scanner here).
// Licence numbers are kept and checked nowhere.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace GdPicture
{
    public partial class GdPictureImaging : IDisposable
    {
        internal class Entry
        {
            public List<Bitmap> Pages = new List<Bitmap>();
            public int Current;
            public DocumentFormat Format;
            public Bitmap Bmp { get { return Pages[Current]; } set { Pages[Current] = value; } }
            // multi-page file being written (TiffSaveAsMultiPageFile / TiffAddToMultiPageFile)
            public string MultiPath;
            public TiffCompression MultiCompression;
            public List<Bitmap> MultiPages;
        }

        static int s_nextId;
        static readonly object s_lock = new object();
        // Ids are valid across instances (a PDF page rendered by GdPicturePDF is used by any
        // GdPictureImaging); each instance releases the ids it created on Dispose.
        static readonly Dictionary<int, Entry> s_images = new Dictionary<int, Entry>();
        readonly HashSet<int> _owned = new HashSet<int>();
        GdPictureStatus _stat = GdPictureStatus.OK;
        string _licenseNumber;
        bool _tiffMultiPageForWrite, _gifMultiFrameForWrite;

        public GdPictureImaging()
        {
        }

        public bool SetLicenseNumber(string licenseNumber)
        {
            _licenseNumber = licenseNumber;
            return true;
        }

        public GdPictureStatus GetStat() => _stat;

        GdPictureStatus Stat(GdPictureStatus s) { _stat = s; return s; }

        internal static Entry Get(int id)
        {
            Entry e;
            lock (s_lock) return s_images.TryGetValue(id, out e) ? e : null;
        }

        internal int Add(Entry e)
        {
            int id;
            lock (s_lock) { id = ++s_nextId; s_images[id] = e; }
            _owned.Add(id);
            _stat = GdPictureStatus.OK;
            return id;
        }

        internal int AddBitmap(Bitmap b, DocumentFormat fmt)
        {
            Entry e = new Entry { Format = fmt };
            e.Pages.Add(b);
            return Add(e);
        }

        GdPictureStatus Apply(int id, Func<Bitmap, Bitmap> f)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            try
            {
                Bitmap old = e.Bmp;
                Bitmap nb = f(old);
                if (nb != null && !ReferenceEquals(nb, old)) { e.Bmp = nb; old.Dispose(); }
                return Stat(GdPictureStatus.OK);
            }
            catch (OutOfMemoryException) { return Stat(GdPictureStatus.OutOfMemory); }
            catch (Exception) { return Stat(GdPictureStatus.GenericError); }
        }

        // ---------------------------------------------------------------- create / release

        public int CreateGdPictureImageFromFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) { _stat = GdPictureStatus.FileNotFound; return 0; }
            try { return FromBytes(File.ReadAllBytes(filePath)); }
            catch (Exception) { _stat = GdPictureStatus.GenericError; return 0; }
        }

        public int CreateGdPictureImageFromByteArray(byte[] data)
        {
            if (data == null || data.Length == 0) { _stat = GdPictureStatus.InvalidParameter; return 0; }
            try { return FromBytes(data); }
            catch (Exception) { _stat = GdPictureStatus.GenericError; return 0; }
        }

        public int CreateGdPictureImageFromStream(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream()) { stream.CopyTo(ms); return CreateGdPictureImageFromByteArray(ms.ToArray()); }
        }

        int FromBytes(byte[] data)
        {
            Entry e = new Entry();
            using (MemoryStream ms = new MemoryStream(data))
            using (Image img = Image.FromStream(ms))
            {
                e.Format = FormatOf(img.RawFormat);
                FrameDimension dim = img.FrameDimensionsList.Length > 0 ? new FrameDimension(img.FrameDimensionsList[0]) : FrameDimension.Page;
                int n = 1;
                try { n = Math.Max(1, img.GetFrameCount(dim)); } catch (Exception) { }
                for (int i = 0; i < n; i++)
                {
                    if (n > 1) img.SelectActiveFrame(dim, i);
                    e.Pages.Add(Detach(img));
                }
            }
            if (e.Pages.Count == 0) { _stat = GdPictureStatus.UnknownImageFormat; return 0; }
            return Add(e);
        }

        /// <summary>Independent copy of the active frame, same pixel format, resolution and tags.</summary>
        internal static Bitmap Detach(Image img)
        {
            Bitmap src = img as Bitmap ?? new Bitmap(img);
            Bitmap b;
            try { b = src.Clone(new Rectangle(0, 0, src.Width, src.Height), src.PixelFormat); }
            catch (Exception) { b = new Bitmap(src); }
            return Pixels.Keep(src, b);
        }

        public int CreateGdPictureImageFromBitmap(Bitmap bitmap)
        {
            if (bitmap == null) { _stat = GdPictureStatus.InvalidParameter; return 0; }
            return AddBitmap(Detach(bitmap), DocumentFormat.DocumentFormatBMP);
        }

        public int CreateGdPictureImageFromHBitmap(IntPtr hBitmap)
        {
            try
            {
                using (Bitmap b = Image.FromHbitmap(hBitmap))
                    return AddBitmap(Detach(b), DocumentFormat.DocumentFormatBMP);
            }
            catch (Exception) { _stat = GdPictureStatus.NotImplemented; return 0; }
        }

        public int CreateClonedGdPictureImage(int id)
        {
            Entry e = Get(id);
            if (e == null) { _stat = GdPictureStatus.InvalidParameter; return 0; }
            Entry c = new Entry { Format = e.Format, Current = e.Current };
            foreach (Bitmap b in e.Pages) c.Pages.Add(Detach(b));
            return Add(c);
        }

        public GdPictureStatus ReleaseGdPictureImage(int id)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            foreach (Bitmap b in e.Pages) b.Dispose();
            if (e.MultiPages != null) foreach (Bitmap b in e.MultiPages) if (!e.Pages.Contains(b)) b.Dispose();
            lock (s_lock) s_images.Remove(id);
            _owned.Remove(id);
            return Stat(GdPictureStatus.OK);
        }

        public void Dispose()
        {
            foreach (int id in _owned.ToList()) ReleaseGdPictureImage(id);
        }

        /// <summary>A copy of the current page as a System.Drawing bitmap (the caller owns it).</summary>
        public Bitmap GetBitmapFromGdPictureImage(int id)
        {
            Entry e = Get(id);
            if (e == null) { _stat = GdPictureStatus.InvalidParameter; return null; }
            _stat = GdPictureStatus.OK;
            return Detach(e.Bmp);
        }

        // ---------------------------------------------------------------- information

        public int GetWidth(int id) { Entry e = Get(id); return e == null ? 0 : e.Bmp.Width; }
        public int GetHeight(int id) { Entry e = Get(id); return e == null ? 0 : e.Bmp.Height; }
        public float GetHorizontalResolution(int id) { Entry e = Get(id); return e == null ? 0 : e.Bmp.HorizontalResolution; }
        public float GetVerticalResolution(int id) { Entry e = Get(id); return e == null ? 0 : e.Bmp.VerticalResolution; }

        public GdPictureStatus SetHorizontalResolution(int id, float dpi)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            e.Bmp.SetResolution(dpi, e.Bmp.VerticalResolution);
            return Stat(GdPictureStatus.OK);
        }

        public GdPictureStatus SetVerticalResolution(int id, float dpi)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            e.Bmp.SetResolution(e.Bmp.HorizontalResolution, dpi);
            return Stat(GdPictureStatus.OK);
        }

        public DocumentFormat GetImageFormat(int id) { Entry e = Get(id); return e == null ? DocumentFormat.DocumentFormatUNKNOWN : e.Format; }

        public int GetBitDepth(int id) { Entry e = Get(id); return e == null ? 0 : Image.GetPixelFormatSize(e.Bmp.PixelFormat); }

        public bool IsBitonal(int id)
        {
            Entry e = Get(id);
            if (e == null) return false;
            if (Pixels.Is1Bpp(e.Bmp)) return true;
            foreach (int p in Pixels.GetArgb(e.Bmp))
            {
                int c = p & 0xffffff;
                if (c != 0 && c != 0xffffff) return false;
            }
            return true;
        }

        public bool IsGrayscale(int id)
        {
            Entry e = Get(id);
            if (e == null) return false;
            if (Pixels.Is1Bpp(e.Bmp) || Pixels.IsGreyPalette(e.Bmp)) return true;
            foreach (int p in Pixels.GetArgb(e.Bmp))
            {
                int r = (p >> 16) & 0xff, g = (p >> 8) & 0xff, b = p & 0xff;
                if (r != g || g != b) return false;
            }
            return true;
        }

        internal static DocumentFormat FormatOf(ImageFormat f)
        {
            if (f.Guid == ImageFormat.Tiff.Guid) return DocumentFormat.DocumentFormatTIFF;
            if (f.Guid == ImageFormat.Jpeg.Guid) return DocumentFormat.DocumentFormatJPEG;
            if (f.Guid == ImageFormat.Png.Guid) return DocumentFormat.DocumentFormatPNG;
            if (f.Guid == ImageFormat.Gif.Guid) return DocumentFormat.DocumentFormatGIF;
            if (f.Guid == ImageFormat.Bmp.Guid || f.Guid == ImageFormat.MemoryBmp.Guid) return DocumentFormat.DocumentFormatBMP;
            if (f.Guid == ImageFormat.Icon.Guid) return DocumentFormat.DocumentFormatICO;
            if (f.Guid == ImageFormat.Emf.Guid) return DocumentFormat.DocumentFormatEMF;
            if (f.Guid == ImageFormat.Wmf.Guid) return DocumentFormat.DocumentFormatWMF;
            return DocumentFormat.DocumentFormatUNKNOWN;
        }

        // ---------------------------------------------------------------- pages

        public int TiffGetPageCount(int id) { Entry e = Get(id); return e == null ? 0 : e.Pages.Count; }
        public int GetPageCount(int id) => TiffGetPageCount(id);
        public bool TiffIsMultiPage(int id) => TiffGetPageCount(id) > 1;

        /// <summary>Selects a page (1-based); later operations and saves work on that page.</summary>
        public GdPictureStatus TiffSelectPage(int id, int page)
        {
            Entry e = Get(id);
            if (e == null || page < 1 || page > e.Pages.Count) return Stat(GdPictureStatus.InvalidParameter);
            e.Current = page - 1;
            return Stat(GdPictureStatus.OK);
        }

        public GdPictureStatus SelectPage(int id, int page) => TiffSelectPage(id, page);

        public void TiffOpenMultiPageForWrite(bool value) { _tiffMultiPageForWrite = value; }
        public void GifOpenMultiFrameForWrite(bool value) { _gifMultiFrameForWrite = value; }

        // ---------------------------------------------------------------- geometry

        public GdPictureStatus Rotate(int id, RotateFlipType rotation)
        {
            return Apply(id, b => { b.RotateFlip(rotation); return b; });
        }

        /// <summary>Rotates by any angle (degrees, clockwise); the canvas grows to hold the result, new area is white.</summary>
        public GdPictureStatus RotateAngle(int id, float angle)
        {
            float a = ((angle % 360) + 360) % 360;
            if (a == 0) return Stat(Get(id) == null ? GdPictureStatus.InvalidParameter : GdPictureStatus.OK);
            if (a == 90) return Rotate(id, RotateFlipType.Rotate90FlipNone);
            if (a == 180) return Rotate(id, RotateFlipType.Rotate180FlipNone);
            if (a == 270) return Rotate(id, RotateFlipType.Rotate270FlipNone);
            return Apply(id, b => RotateFree(b, a, true));
        }

        internal static Bitmap RotateFree(Bitmap b, float angle, bool grow)
        {
            double rad = angle * Math.PI / 180;
            double c = Math.Abs(Math.Cos(rad)), s = Math.Abs(Math.Sin(rad));
            int w = grow ? (int)Math.Ceiling(b.Width * c + b.Height * s) : b.Width;
            int h = grow ? (int)Math.Ceiling(b.Width * s + b.Height * c) : b.Height;
            Bitmap r = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(r))
            {
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                g.TranslateTransform(w / 2f, h / 2f);
                g.RotateTransform(angle);
                g.DrawImage(b, -b.Width / 2f, -b.Height / 2f, b.Width, b.Height);
            }
            Pixels.Keep(b, r);
            return Restore(b, r);
        }

        /// <summary>Brings a 32-bit result back to the source's bitonal / grey kind.</summary>
        internal static Bitmap Restore(Bitmap src, Bitmap result)
        {
            if (Pixels.Is1Bpp(src))
            {
                int[] px = Pixels.GetArgb(result);
                bool[] bl = new bool[px.Length];
                for (int i = 0; i < px.Length; i++) bl[i] = Pixels.Luma(px[i]) < 128;
                Bitmap o = Pixels.Keep(result, Pixels.From1Bpp(bl, result.Width, result.Height));
                result.Dispose();
                return o;
            }
            if (Pixels.IsGreyPalette(src))
            {
                int[] px = Pixels.GetArgb(result);
                byte[] gr = new byte[px.Length];
                for (int i = 0; i < px.Length; i++) gr[i] = Pixels.Luma(px[i]);
                Bitmap o = Pixels.Keep(result, Pixels.From8Gray(gr, result.Width, result.Height));
                result.Dispose();
                return o;
            }
            return result;
        }

        public GdPictureStatus Resize(int id, int newWidth, int newHeight, InterpolationMode mode)
        {
            if (newWidth <= 0 || newHeight <= 0) return Stat(GdPictureStatus.InvalidParameter);
            return Apply(id, b =>
            {
                Bitmap r = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(r))
                {
                    g.InterpolationMode = mode;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.DrawImage(b, new Rectangle(0, 0, newWidth, newHeight), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel);
                }
                Pixels.Keep(b, r);
                // keep the physical size: resolution follows the scale
                r.SetResolution(b.HorizontalResolution * newWidth / b.Width, b.VerticalResolution * newHeight / b.Height);
                return Restore(b, r);
            });
        }

        public GdPictureStatus Crop(int id, int left, int top, int width, int height)
        {
            return Apply(id, b =>
            {
                Rectangle rc = Rectangle.Intersect(new Rectangle(left, top, width, height), new Rectangle(0, 0, b.Width, b.Height));
                if (rc.Width <= 0 || rc.Height <= 0) throw new ArgumentException();
                return Pixels.Keep(b, b.Clone(rc, b.PixelFormat));
            });
        }

        public GdPictureStatus CropBlackBorders(int id) => CropBorders(id, true);
        public GdPictureStatus CropWhiteBorders(int id) => CropBorders(id, false);

        /// <summary>Removes outer rows/columns that are (almost) all dark or all light.</summary>
        GdPictureStatus CropBorders(int id, bool black)
        {
            return Apply(id, b =>
            {
                int w = b.Width, h = b.Height;
                int[] px = Pixels.GetArgb(b);
                Func<int, bool> border = p => black ? Pixels.Luma(p) < 64 : Pixels.Luma(p) > 192;
                Func<int, int, int, int, bool> lineIsBorder = (x0, y0, dx, dy) =>
                {
                    int n = dx != 0 ? w : h, ok = 0;
                    for (int i = 0, x = x0, y = y0; i < n; i++, x += dx, y += dy) if (border(px[y * w + x])) ok++;
                    return ok >= n * 0.98;
                };
                int top = 0, bottom = h - 1, left = 0, right = w - 1;
                while (top < bottom && lineIsBorder(0, top, 1, 0)) top++;
                while (bottom > top && lineIsBorder(0, bottom, 1, 0)) bottom--;
                while (left < right && lineIsBorder(left, 0, 0, 1)) left++;
                while (right > left && lineIsBorder(right, 0, 0, 1)) right--;
                if (top == 0 && left == 0 && bottom == h - 1 && right == w - 1) return b;
                return Pixels.Keep(b, b.Clone(new Rectangle(left, top, right - left + 1, bottom - top + 1), b.PixelFormat));
            });
        }

        /// <summary>Estimates the skew (within ±10°) from the variance of row projections of dark pixels and rotates it out.</summary>
        public GdPictureStatus AutoDeskew(int id)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            float angle = SkewAngle(e.Bmp);
            if (Math.Abs(angle) < 0.1f) return Stat(GdPictureStatus.OK);
            return Apply(id, b => RotateFree(b, -angle, false));
        }

        public float GetSkewAngle(int id)
        {
            Entry e = Get(id);
            return e == null ? 0 : SkewAngle(e.Bmp);
        }

        static float SkewAngle(Bitmap b)
        {
            // work on a copy at most 1000 px wide
            double scale = Math.Min(1.0, 1000.0 / Math.Max(b.Width, b.Height));
            int w = Math.Max(1, (int)(b.Width * scale)), h = Math.Max(1, (int)(b.Height * scale));
            int[] px;
            using (Bitmap s = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(s)) { g.Clear(Color.White); g.DrawImage(b, 0, 0, w, h); }
                px = Pixels.GetArgb(s);
            }
            int thr = Math.Min(160, Pixels.Otsu(px));
            List<int> xs = new List<int>(), ys = new List<int>();
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    if (Pixels.Luma(px[y * w + x]) < thr) { xs.Add(x); ys.Add(y); }
            if (xs.Count < 50) return 0;
            Func<double, double> score = deg =>
            {
                double t = Math.Tan(deg * Math.PI / 180);
                int off = (int)Math.Ceiling(Math.Abs(t) * w) + 1;
                int[] rows = new int[h + 2 * off];
                for (int i = 0; i < xs.Count; i++)
                {
                    int r = (int)Math.Round(ys[i] - xs[i] * t) + off;
                    if (r >= 0 && r < rows.Length) rows[r]++;
                }
                double sum = 0;
                foreach (int c in rows) sum += (double)c * c;
                return sum;
            };
            double best = 0, bestScore = score(0);
            for (double d = -10; d <= 10.001; d += 0.5)
            {
                double sc = score(d);
                if (sc > bestScore) { bestScore = sc; best = d; }
            }
            double fine = best;
            for (double d = best - 0.5; d <= best + 0.5001; d += 0.1)
            {
                double sc = score(d);
                if (sc > bestScore) { bestScore = sc; fine = d; }
            }
            return (float)fine;
        }

        // ---------------------------------------------------------------- colour

        public GdPictureStatus ConvertTo1Bpp(int id, int threshold)
        {
            return Apply(id, b =>
            {
                int[] px = Pixels.GetArgb(b);
                bool[] bl = new bool[px.Length];
                for (int i = 0; i < px.Length; i++) bl[i] = Pixels.Luma(px[i]) < threshold;
                return Pixels.Keep(b, Pixels.From1Bpp(bl, b.Width, b.Height));
            });
        }

        public GdPictureStatus ConvertTo1Bpp(int id) => ConvertTo1Bpp(id, 128);

        /// <summary>Bitonal reduction: Threshold uses 128, HybridThreshold the Otsu threshold of the page.</summary>
        public GdPictureStatus FxBlackNWhite(int id, BitonalReduction mode)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            if (Pixels.Is1Bpp(e.Bmp)) return Stat(GdPictureStatus.OK);
            int thr = mode == BitonalReduction.Threshold ? 128 : Pixels.Otsu(Pixels.GetArgb(e.Bmp));
            return ConvertTo1Bpp(id, thr);
        }

        public GdPictureStatus ConvertTo8BppGrayScale(int id)
        {
            return Apply(id, b =>
            {
                int[] px = Pixels.GetArgb(b);
                byte[] g = new byte[px.Length];
                for (int i = 0; i < px.Length; i++) g[i] = Pixels.Luma(px[i]);
                return Pixels.Keep(b, Pixels.From8Gray(g, b.Width, b.Height));
            });
        }

        public GdPictureStatus ConvertTo32BppARGB(int id)
        {
            return Apply(id, b => Pixels.Keep(b, Pixels.FromArgb(Pixels.GetArgb(b), b.Width, b.Height)));
        }

        public GdPictureStatus FxGrayscale(int id)
        {
            return Map(id, p => { int l = Pixels.Luma(p); return (p & unchecked((int)0xff000000)) | (l << 16) | (l << 8) | l; });
        }

        public GdPictureStatus FxNegative(int id)
        {
            return Map(id, p => (p & unchecked((int)0xff000000)) | (~p & 0xffffff));
        }

        GdPictureStatus Map(int id, Func<int, int> f)
        {
            return Apply(id, b =>
            {
                int[] px = Pixels.GetArgb(b);
                for (int i = 0; i < px.Length; i++) px[i] = f(px[i]);
                return Restore(b, Pixels.Keep(b, Pixels.FromArgb(px, b.Width, b.Height)));
            });
        }

        /// <summary>3x3 box smoothing.</summary>
        public GdPictureStatus FxSmooth(int id)
        {
            return Apply(id, b =>
            {
                int w = b.Width, h = b.Height;
                int[] px = Pixels.GetArgb(b), o = new int[px.Length];
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        int r = 0, g = 0, bl = 0, n = 0;
                        for (int dy = -1; dy <= 1; dy++)
                            for (int dx = -1; dx <= 1; dx++)
                            {
                                int xx = x + dx, yy = y + dy;
                                if (xx < 0 || yy < 0 || xx >= w || yy >= h) continue;
                                int p = px[yy * w + xx];
                                r += (p >> 16) & 0xff; g += (p >> 8) & 0xff; bl += p & 0xff; n++;
                            }
                        o[y * w + x] = unchecked((int)0xff000000) | (r / n << 16) | (g / n << 8) | (bl / n);
                    }
                return Restore(b, Pixels.Keep(b, Pixels.FromArgb(o, w, h)));
            });
        }

        /// <summary>On a bitonal page: removes black specks that fit into 2x2 pixels and touch no other black pixel.</summary>
        public GdPictureStatus FxBitonalRemoveIsolatedDots2x2(int id)
        {
            return Bitonal(id, (bl, w, h) =>
            {
                bool[] o = (bool[])bl.Clone();
                for (int y = 0; y < h - 1; y++)
                    for (int x = 0; x < w - 1; x++)
                    {
                        bool any = bl[y * w + x] || bl[y * w + x + 1] || bl[(y + 1) * w + x] || bl[(y + 1) * w + x + 1];
                        if (!any) continue;
                        bool ring = false;
                        for (int yy = y - 1; yy <= y + 2 && !ring; yy++)
                            for (int xx = x - 1; xx <= x + 2; xx++)
                            {
                                if (yy >= y && yy <= y + 1 && xx >= x && xx <= x + 1) continue;
                                if (xx >= 0 && yy >= 0 && xx < w && yy < h && bl[yy * w + xx]) { ring = true; break; }
                            }
                        if (!ring) { o[y * w + x] = o[y * w + x + 1] = o[(y + 1) * w + x] = o[(y + 1) * w + x + 1] = false; }
                    }
                return o;
            });
        }

        /// <summary>On a bitonal page: removes straight horizontal and vertical black runs longer than a quarter of the page side.</summary>
        public GdPictureStatus FxBitonaRemoveLinesV3(int id)
        {
            return Bitonal(id, (bl, w, h) =>
            {
                bool[] o = (bool[])bl.Clone();
                int minH = Math.Max(20, w / 4), minV = Math.Max(20, h / 4);
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w;)
                    {
                        if (!bl[y * w + x]) { x++; continue; }
                        int s = x;
                        while (x < w && bl[y * w + x]) x++;
                        if (x - s >= minH) for (int i = s; i < x; i++) o[y * w + i] = false;
                    }
                for (int x = 0; x < w; x++)
                    for (int y = 0; y < h;)
                    {
                        if (!bl[y * w + x]) { y++; continue; }
                        int s = y;
                        while (y < h && bl[y * w + x]) y++;
                        if (y - s >= minV) for (int i = s; i < y; i++) o[i * w + x] = false;
                    }
                return o;
            });
        }

        GdPictureStatus Bitonal(int id, Func<bool[], int, int, bool[]> f)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            if (!Pixels.Is1Bpp(e.Bmp)) return Stat(GdPictureStatus.WrongState);
            return Apply(id, b =>
            {
                int[] px = Pixels.GetArgb(b);
                bool[] bl = new bool[px.Length];
                for (int i = 0; i < px.Length; i++) bl[i] = Pixels.Luma(px[i]) < 128;
                return Pixels.Keep(b, Pixels.From1Bpp(f(bl, b.Width, b.Height), b.Width, b.Height));
            });
        }

        // ---------------------------------------------------------------- drawing / thumbnails

        public GdPictureStatus DrawGdPictureImage(int id, Graphics g, Rectangle dest, InterpolationMode mode)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            g.InterpolationMode = mode;
            g.DrawImage(e.Bmp, dest);
            return Stat(GdPictureStatus.OK);
        }

        public int CreateThumbnail(int id, int width, int height)
        {
            Entry e = Get(id);
            if (e == null || width <= 0 || height <= 0) { _stat = GdPictureStatus.InvalidParameter; return 0; }
            return AddBitmap(Thumbnail(e.Bmp, width, height, Color.White), DocumentFormat.DocumentFormatBMP);
        }

        internal static Bitmap Thumbnail(Image src, int width, int height, Color back)
        {
            Bitmap t = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(t))
            {
                g.Clear(back);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                float s = Math.Min(width / (float)src.Width, height / (float)src.Height);
                float w = src.Width * s, h = src.Height * s;
                g.DrawImage(src, (width - w) / 2, (height - h) / 2, w, h);
            }
            return t;
        }
    }
}
