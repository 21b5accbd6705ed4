// Stand-in for GdPicture.GdPicturePDF. Creating a PDF from images is done here: each
// AddImageFromGdPictureImage adds a page holding the image (bitonal pages as 1-bit Flate
// data, others as JPEG), and SaveToFile writes a plain PDF 1.4 file. Reading is handed on:
// PdfPig (served package) opens the file, counts and measures the pages, tells encryption and
// passwords and extracts the text; poppler's pdftoppm (Debian package poppler-utils) renders a page
// into an image of the given resolution.
// Licence numbers are kept and checked nowhere.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using UglyToad.PdfPig.Exceptions;

namespace GdPicture
{
    public class GdPicturePDF : IDisposable
    {
        class Page
        {
            public float WidthPt, HeightPt;
            public int PixelWidth, PixelHeight;
            public byte[] Data;
            public bool Bitonal;
        }

        readonly List<Page> _pages = new List<Page>();
        readonly Dictionary<string, string> _info = new Dictionary<string, string>();
        bool _open;
        int _current = 1;
        GdPictureStatus _stat = GdPictureStatus.OK;
        string _licenseNumber;

        public bool SetLicenseNumber(string licenseNumber) { _licenseNumber = licenseNumber; return true; }
        public GdPictureStatus GetStat() => _stat;

        public GdPictureStatus NewPDF()
        {
            CloseDocument();
            _info.Clear();
            _open = true;
            _current = 1;
            return _stat = GdPictureStatus.OK;
        }

        public GdPictureStatus NewPDF(bool pdfA) => NewPDF();

        public void SetTitle(string v) { _info["Title"] = v; }
        public void SetAuthor(string v) { _info["Author"] = v; }
        public void SetSubject(string v) { _info["Subject"] = v; }
        public void SetCreator(string v) { _info["Creator"] = v; }
        public void SetProducer(string v) { _info["Producer"] = v; }
        public void SetKeywords(string v) { _info["Keywords"] = v; }

        /// <summary>Adds a page of the image's size (at its resolution) showing the image.</summary>
        public GdPictureStatus AddImageFromGdPictureImage(int imageId, bool imageMask, bool autoAddPage)
        {
            if (!_open) return _stat = GdPictureStatus.WrongState;
            GdPictureImaging.Entry e = GdPictureImaging.Get(imageId);
            if (e == null) return _stat = GdPictureStatus.InvalidParameter;
            try
            {
                Bitmap b = e.Bmp;
                float dx = b.HorizontalResolution > 0 ? b.HorizontalResolution : 96, dy = b.VerticalResolution > 0 ? b.VerticalResolution : 96;
                Page p = new Page { PixelWidth = b.Width, PixelHeight = b.Height, WidthPt = b.Width * 72f / dx, HeightPt = b.Height * 72f / dy };
                if (b.PixelFormat == PixelFormat.Format1bppIndexed)
                {
                    p.Bitonal = true;
                    p.Data = Zlib(OneBitRows(b));
                }
                else
                {
                    using (MemoryStream ms = new MemoryStream())
                    using (Bitmap rgb = new Bitmap(b.Width, b.Height, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics g = Graphics.FromImage(rgb)) { g.Clear(Color.White); g.DrawImage(b, 0, 0, b.Width, b.Height); }
                        ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                        using (EncoderParameters ep = new EncoderParameters(1))
                        {
                            ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
                            rgb.Save(ms, jpeg, ep);
                        }
                        p.Data = ms.ToArray();
                    }
                }
                _pages.Add(p);
                return _stat = GdPictureStatus.OK;
            }
            catch (Exception) { return _stat = GdPictureStatus.GenericError; }
        }

        // rows of 1-bit samples, 1 = white (DeviceGray)
        static byte[] OneBitRows(Bitmap b)
        {
            int w = b.Width, h = b.Height, rowBytes = (w + 7) / 8;
            byte[] o = new byte[rowBytes * h];
            BitmapData d = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            try
            {
                bool invert = b.Palette.Entries.Length > 1 && b.Palette.Entries[0].GetBrightness() > b.Palette.Entries[1].GetBrightness();
                byte[] row = new byte[d.Stride];
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(IntPtr.Add(d.Scan0, y * d.Stride), row, 0, d.Stride);
                    for (int i = 0; i < rowBytes; i++) o[y * rowBytes + i] = invert ? (byte)~row[i] : row[i];
                }
            }
            finally { b.UnlockBits(d); }
            return o;
        }

        static byte[] Zlib(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ms.WriteByte(0x78); ms.WriteByte(0x9C);
                using (DeflateStream z = new DeflateStream(ms, CompressionMode.Compress, true)) z.Write(data, 0, data.Length);
                uint a = 1, bsum = 0;
                foreach (byte x in data) { a = (a + x) % 65521; bsum = (bsum + a) % 65521; }
                uint adler = (bsum << 16) | a;
                ms.WriteByte((byte)(adler >> 24)); ms.WriteByte((byte)(adler >> 16)); ms.WriteByte((byte)(adler >> 8)); ms.WriteByte((byte)adler);
                return ms.ToArray();
            }
        }

        public GdPictureStatus SaveToFile(string path)
        {
            if (!_open) return _stat = GdPictureStatus.WrongState;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    WritePdf(ms);
                    File.WriteAllBytes(path, ms.ToArray());
                }
                return _stat = GdPictureStatus.OK;
            }
            catch (Exception) { return _stat = GdPictureStatus.GenericError; }
        }

        public GdPictureStatus SaveToFile(string path, bool packDocument) => SaveToFile(path);

        public GdPictureStatus SaveToStream(Stream stream)
        {
            if (!_open) return _stat = GdPictureStatus.WrongState;
            try { WritePdf(stream); return _stat = GdPictureStatus.OK; }
            catch (Exception) { return _stat = GdPictureStatus.GenericError; }
        }

        void WritePdf(Stream s)
        {
            List<long> offsets = new List<long>();
            Action<string> w = t => { byte[] b = Encoding.GetEncoding(1252).GetBytes(t); s.Write(b, 0, b.Length); };
            long start = s.Position;
            Action<int> obj = n => { while (offsets.Count < n) offsets.Add(0); offsets[n - 1] = s.Position - start; w(n + " 0 obj\n"); };
            Func<float, string> f = v => v.ToString("0.###", CultureInfo.InvariantCulture);
            int n0 = 4; // 1 catalog, 2 pages, 3 info; per page: page, content, image
            w("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
            obj(1); w("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < _pages.Count; i++) kids.Append(n0 + 3 * i).Append(" 0 R ");
            obj(2); w("<< /Type /Pages /Kids [" + kids + "] /Count " + _pages.Count + " >>\nendobj\n");
            StringBuilder info = new StringBuilder("<< /Producer (" + Esc("GdPicture stand-in") + ")");
            foreach (KeyValuePair<string, string> kv in _info) if (kv.Key != "Producer") info.Append(" /" + kv.Key + " (" + Esc(kv.Value ?? "") + ")");
            info.Append(" /CreationDate (D:" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ") >>");
            obj(3); w(info + "\nendobj\n");
            for (int i = 0; i < _pages.Count; i++)
            {
                Page p = _pages[i];
                int pn = n0 + 3 * i;
                obj(pn);
                w("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + f(p.WidthPt) + " " + f(p.HeightPt) + "] /Resources << /XObject << /Im0 " + (pn + 2) + " 0 R >> >> /Contents " + (pn + 1) + " 0 R >>\nendobj\n");
                string content = "q " + f(p.WidthPt) + " 0 0 " + f(p.HeightPt) + " 0 0 cm /Im0 Do Q\n";
                obj(pn + 1); w("<< /Length " + content.Length + " >>\nstream\n" + content + "endstream\nendobj\n");
                obj(pn + 2);
                w("<< /Type /XObject /Subtype /Image /Width " + p.PixelWidth + " /Height " + p.PixelHeight +
                  (p.Bitonal ? " /ColorSpace /DeviceGray /BitsPerComponent 1 /Filter /FlateDecode" : " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode") +
                  " /Length " + p.Data.Length + " >>\nstream\n");
                s.Write(p.Data, 0, p.Data.Length);
                w("\nendstream\nendobj\n");
            }
            long xref = s.Position - start;
            w("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets) w(o.ToString("0000000000", CultureInfo.InvariantCulture) + " 00000 n \n");
            w("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R /Info 3 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
        }

        static string Esc(string t)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in t)
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else if (c < 32 || c > 255) sb.Append('?');
                else sb.Append(c);
            }
            return sb.ToString();
        }

        // ---------------------------------------------------------------- reading (PdfPig, pdftoppm)

        byte[] _file;              // the loaded PDF
        string _renderFile;        // its copy for pdftoppm (made at the first rendering)
        string _password = "";
        PdfDocument _doc;          // null while the password is missing
        bool _encrypted;

        /// <summary>
        /// Opens a PDF. One that needs a password loads too, reports IsEncrypted and has its pages
        /// after SetPassword.
        /// </summary>
        public GdPictureStatus LoadFromFile(string path, bool loadInMemory)
        {
            CloseDocument();
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return _stat = GdPictureStatus.FileNotFound;
            try { _file = File.ReadAllBytes(path); }
            catch (Exception) { return _stat = GdPictureStatus.AccessDenied; }
            return _stat = Open();
        }

        public GdPictureStatus LoadFromStream(Stream stream)
        {
            CloseDocument();
            if (stream == null) return _stat = GdPictureStatus.InvalidParameter;
            using (MemoryStream ms = new MemoryStream()) { stream.CopyTo(ms); _file = ms.ToArray(); }
            return _stat = Open();
        }

        GdPictureStatus Open()
        {
            try
            {
                _doc = PdfDocument.Open(_file, new ParsingOptions { Password = _password });
                _encrypted = _doc.IsEncrypted;
            }
            catch (PdfDocumentEncryptedException) { _encrypted = true; }
            catch (Exception) { _file = null; return GdPictureStatus.GenericError; }
            _current = 1;
            return GdPictureStatus.OK;
        }

        public int GetPageCount() => _doc != null ? _doc.NumberOfPages : _file != null ? 0 : _pages.Count;

        public bool SelectPage(int page)
        {
            if (page < 1 || page > GetPageCount()) { _stat = GdPictureStatus.InvalidParameter; return false; }
            _current = page;
            _stat = GdPictureStatus.OK;
            return true;
        }

        public int GetCurrentPage() => _current;
        public float GetPageWidth() => _doc != null ? (float)_doc.GetPage(_current).Width : _current >= 1 && _current <= _pages.Count ? _pages[_current - 1].WidthPt : 0;
        public float GetPageHeight() => _doc != null ? (float)_doc.GetPage(_current).Height : _current >= 1 && _current <= _pages.Count ? _pages[_current - 1].HeightPt : 0;

        /// <summary>
        /// The selected page as a new image of <paramref name="dpi"/> (rendered by pdftoppm), or 0.
        /// Release it with GdPictureImaging.ReleaseGdPictureImage.
        /// </summary>
        public int RenderPageToGdPictureImage(float dpi, bool renderFormFields)
        {
            if (_doc == null) { _stat = GdPictureStatus.WrongState; return 0; }
            string png = Path.Combine(Path.GetTempPath(), "gdpdf" + Guid.NewGuid().ToString("N"));
            try
            {
                if (_renderFile == null)
                {
                    _renderFile = Path.Combine(Path.GetTempPath(), "gdpdf" + Guid.NewGuid().ToString("N") + ".pdf");
                    File.WriteAllBytes(_renderFile, _file);
                }
                string res = Math.Max(1, (int)Math.Round(dpi)).ToString(CultureInfo.InvariantCulture);
                var psi = new ProcessStartInfo("pdftoppm")
                {
                    Arguments = "-png -singlefile -r " + res + " -f " + _current + " -l " + _current + (renderFormFields ? "" : " -hide-annotations") +
                                (_password.Length > 0 ? " -opw " + Quote(_password) + " -upw " + Quote(_password) : "") + " " + Quote(_renderFile) + " " + Quote(png),
                    UseShellExecute = false, CreateNoWindow = true, RedirectStandardError = true
                };
                using (Process p = Process.Start(psi))
                {
                    p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0) { _stat = GdPictureStatus.GenericError; return 0; }
                }
                Bitmap page;
                using (Image img = Image.FromFile(png + ".png")) page = GdPictureImaging.Detach(img);
                page.SetResolution(dpi, dpi);
                int id = new GdPictureImaging().AddBitmap(page, DocumentFormat.DocumentFormatPDF);
                _stat = GdPictureStatus.OK;
                return id;
            }
            catch (Exception) { _stat = GdPictureStatus.GenericError; return 0; }
            finally { try { File.Delete(png + ".png"); } catch (Exception) { } }
        }

        static string Quote(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        /// <summary>The text of the selected page in content order ("" when none).</summary>
        public string GetPageText()
        {
            if (_doc == null) { _stat = GdPictureStatus.WrongState; return ""; }
            try
            {
                string text = ContentOrderTextExtractor.GetText(_doc.GetPage(_current));
                _stat = GdPictureStatus.OK;
                return text;
            }
            catch (Exception) { _stat = GdPictureStatus.GenericError; return ""; }
        }

        public bool IsEncrypted() => _encrypted;

        /// <summary>Opens the loaded PDF again with <paramref name="password"/>; OK when it opens with it.</summary>
        public GdPictureStatus SetPassword(string password)
        {
            if (_file == null) return _stat = GdPictureStatus.WrongState;
            try
            {
                PdfDocument doc = PdfDocument.Open(_file, new ParsingOptions { Password = password ?? "" });
                if (_doc != null) _doc.Dispose();
                _doc = doc;
                _password = password ?? "";
                return _stat = GdPictureStatus.OK;
            }
            catch (Exception) { return _stat = GdPictureStatus.InvalidParameter; }
        }

        public GdPictureStatus CloseDocument()
        {
            _pages.Clear();
            if (_doc != null) _doc.Dispose();
            _doc = null;
            _file = null;
            if (_renderFile != null) { try { File.Delete(_renderFile); } catch (Exception) { } }
            _renderFile = null;
            _password = "";
            _encrypted = false;
            _open = false;
            return _stat = GdPictureStatus.OK;
        }

        public void Dispose() { CloseDocument(); }
    }
}
