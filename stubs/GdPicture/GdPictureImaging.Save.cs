// Stand-in for the saving, TIFF multi-page, tag and printing members of GdPicture.GdPictureImaging,
// done with System.Drawing encoders and System.Drawing.Printing. Save* writes the selected page.
// CCITT3/CCITT4/RLE compression applies to bitonal pages only; other pages are written with LZW.
// Where the runtime's TIFF encoder fails (Mono), TiffWriter writes uncompressed TIFF.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Encoder = System.Drawing.Imaging.Encoder;

namespace GdPicture
{
    public partial class GdPictureImaging
    {
        static ImageCodecInfo Codec(ImageFormat f) => ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == f.Guid);

        GdPictureStatus Save(int id, string path, Action<Bitmap, Stream> write)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    write(e.Bmp, ms);
                    File.WriteAllBytes(path, ms.ToArray());
                }
                return Stat(GdPictureStatus.OK);
            }
            catch (UnauthorizedAccessException) { return Stat(GdPictureStatus.AccessDenied); }
            catch (DirectoryNotFoundException) { return Stat(GdPictureStatus.FileNotFound); }
            catch (Exception) { return Stat(GdPictureStatus.GenericError); }
        }

        public GdPictureStatus SaveAsBMP(int id, string path) => Save(id, path, (b, s) => b.Save(s, ImageFormat.Bmp));
        public GdPictureStatus SaveAsPNG(int id, string path) => Save(id, path, (b, s) => b.Save(s, ImageFormat.Png));
        public GdPictureStatus SaveAsGIF(int id, string path) => Save(id, path, (b, s) => b.Save(s, ImageFormat.Gif));
        public GdPictureStatus SaveAsJPEG(int id, string path) => SaveAsJPEG(id, path, 75);
        public GdPictureStatus SaveAsJPEG(int id, string path, int quality) => Save(id, path, (b, s) => WriteJpeg(b, s, quality));
        public GdPictureStatus SaveAsTIFF(int id, string path, TiffCompression compression) => Save(id, path, (b, s) => WriteTiff(new[] { b }, s, compression));
        public GdPictureStatus SaveAsXPM(int id, string path) => Save(id, path, WriteXpm);

        public GdPictureStatus SaveAsByteArray(int id, ref byte[] data, ref int length, DocumentFormat format, int encoderParameter)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Encode(e.Bmp, ms, format, encoderParameter);
                    data = ms.ToArray();
                    length = data.Length;
                }
                return Stat(GdPictureStatus.OK);
            }
            catch (NotSupportedException) { return Stat(GdPictureStatus.NotImplemented); }
            catch (Exception) { return Stat(GdPictureStatus.GenericError); }
        }

        public GdPictureStatus SaveAsStream(int id, Stream stream, DocumentFormat format, int encoderParameter)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            try { Encode(e.Bmp, stream, format, encoderParameter); return Stat(GdPictureStatus.OK); }
            catch (NotSupportedException) { return Stat(GdPictureStatus.NotImplemented); }
            catch (Exception) { return Stat(GdPictureStatus.GenericError); }
        }

        /// <summary>encoderParameter: JPEG quality (0 = 75) or TIFF compression (0 = automatic).</summary>
        static void Encode(Bitmap b, Stream s, DocumentFormat f, int p)
        {
            switch (f)
            {
                case DocumentFormat.DocumentFormatBMP: b.Save(s, ImageFormat.Bmp); break;
                case DocumentFormat.DocumentFormatPNG: b.Save(s, ImageFormat.Png); break;
                case DocumentFormat.DocumentFormatGIF: b.Save(s, ImageFormat.Gif); break;
                case DocumentFormat.DocumentFormatJPEG: WriteJpeg(b, s, p <= 0 ? 75 : p); break;
                case DocumentFormat.DocumentFormatTIFF:
                    WriteTiff(new[] { b }, s, p > 0 ? (TiffCompression)p : TiffCompression.TiffCompressionAUTO); break;
                case DocumentFormat.DocumentFormatXPM: WriteXpm(b, s); break;
                default: throw new NotSupportedException();
            }
        }

        static void WriteJpeg(Bitmap b, Stream s, int quality)
        {
            using (EncoderParameters ep = new EncoderParameters(1))
            {
                ep.Param[0] = new EncoderParameter(Encoder.Quality, (long)Math.Max(0, Math.Min(100, quality)));
                if (b.PixelFormat == PixelFormat.Format1bppIndexed || (b.PixelFormat & PixelFormat.Indexed) != 0)
                    using (Bitmap c = new Bitmap(b)) { c.SetResolution(b.HorizontalResolution, b.VerticalResolution); c.Save(s, Codec(ImageFormat.Jpeg), ep); }
                else
                    b.Save(s, Codec(ImageFormat.Jpeg), ep);
            }
        }

        static EncoderValue TiffValue(Bitmap b, TiffCompression c)
        {
            bool bitonal = b.PixelFormat == PixelFormat.Format1bppIndexed;
            switch (c)
            {
                case TiffCompression.TiffCompressionNONE: return EncoderValue.CompressionNone;
                case TiffCompression.TiffCompressionCCITT3: return bitonal ? EncoderValue.CompressionCCITT3 : EncoderValue.CompressionLZW;
                case TiffCompression.TiffCompressionCCITT4: return bitonal ? EncoderValue.CompressionCCITT4 : EncoderValue.CompressionLZW;
                case TiffCompression.TiffCompressionRLE: return bitonal ? EncoderValue.CompressionRle : EncoderValue.CompressionLZW;
                case TiffCompression.TiffCompressionAUTO: return bitonal ? EncoderValue.CompressionCCITT4 : EncoderValue.CompressionLZW;
                default: return EncoderValue.CompressionLZW;
            }
        }

        /// <summary>Writes one or more pages as a (multi-page) TIFF.</summary>
        internal static void WriteTiff(IList<Bitmap> pages, Stream s, TiffCompression c)
        {
            long pos = s.Position;
            try { WriteTiffGdi(pages, s, c); }
            catch (NotImplementedException)
            {
                // the runtime's encoder cannot do it (Mono): plain uncompressed TIFF instead
                s.SetLength(pos);
                s.Position = pos;
                TiffWriter.Write(pages, s);
            }
        }

        static void WriteTiffGdi(IList<Bitmap> pages, Stream s, TiffCompression c)
        {
            ImageCodecInfo tiff = Codec(ImageFormat.Tiff);
            Bitmap first = pages[0];
            using (EncoderParameters ep = new EncoderParameters(pages.Count > 1 ? 2 : 1))
            {
                ep.Param[0] = new EncoderParameter(Encoder.Compression, (long)TiffValue(first, c));
                if (pages.Count > 1) ep.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                first.Save(s, tiff, ep);
            }
            for (int i = 1; i < pages.Count; i++)
            {
                using (EncoderParameters ep = new EncoderParameters(2))
                {
                    ep.Param[0] = new EncoderParameter(Encoder.Compression, (long)TiffValue(pages[i], c));
                    ep.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
                    first.SaveAdd(pages[i], ep);
                }
            }
            if (pages.Count > 1)
                using (EncoderParameters ep = new EncoderParameters(1))
                {
                    ep.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
                    first.SaveAdd(ep);
                }
        }

        /// <summary>X PixMap (XPM3) text image.</summary>
        static void WriteXpm(Bitmap b, Stream s)
        {
            int w = b.Width, h = b.Height;
            int[] px = Pixels.GetArgb(b);
            List<int> colours = px.Select(p => p & 0xffffff).Distinct().ToList();
            const string alphabet = " .XoO+@#$%&*=-;:>,<1234567890qwertyuipasdfghjklzxcvbnmMNBVCZASDFGHJKLPIUYTREWQ!~^/()_`'][{}|";
            int cpp = 1;
            for (long n = alphabet.Length; n < colours.Count; n *= alphabet.Length) cpp++;
            Dictionary<int, string> code = new Dictionary<int, string>();
            for (int i = 0; i < colours.Count; i++)
            {
                StringBuilder c = new StringBuilder();
                for (int k = 0, v = i; k < cpp; k++, v /= alphabet.Length) c.Append(alphabet[v % alphabet.Length]);
                code[colours[i]] = c.ToString();
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("/* XPM */\nstatic char * image[] = {\n");
            sb.AppendFormat(CultureInfo.InvariantCulture, "\"{0} {1} {2} {3}\",\n", w, h, colours.Count, cpp);
            foreach (int c in colours) sb.AppendFormat("\"{0}\tc #{1:X6}\",\n", code[c], c);
            for (int y = 0; y < h; y++)
            {
                sb.Append('"');
                for (int x = 0; x < w; x++) sb.Append(code[px[y * w + x] & 0xffffff]);
                sb.Append(y == h - 1 ? "\"};\n" : "\",\n");
            }
            byte[] bytes = Encoding.ASCII.GetBytes(sb.ToString());
            s.Write(bytes, 0, bytes.Length);
        }

        // ---------------------------------------------------------------- multi-page TIFF

        /// <summary>Starts a multi-page TIFF file with the image as first page; the file is complete after every call.</summary>
        public GdPictureStatus TiffSaveAsMultiPageFile(int id, string path, TiffCompression compression)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            e.MultiPath = path;
            e.MultiCompression = compression;
            e.MultiPages = new List<Bitmap> { e.Bmp };
            return WriteMulti(e);
        }

        /// <summary>Appends the page of addedId to the multi-page file started on multiId.</summary>
        public GdPictureStatus TiffAddToMultiPageFile(int multiId, int addedId)
        {
            Entry m = Get(multiId), a = Get(addedId);
            if (m == null || a == null || m.MultiPages == null) return Stat(GdPictureStatus.InvalidParameter);
            m.MultiPages.Add(Detach(a.Bmp));
            return WriteMulti(m);
        }

        public GdPictureStatus TiffCloseMultiPageFile(int multiId)
        {
            Entry m = Get(multiId);
            if (m == null || m.MultiPages == null) return Stat(GdPictureStatus.InvalidParameter);
            foreach (Bitmap b in m.MultiPages) if (!m.Pages.Contains(b)) b.Dispose();
            m.MultiPages = null;
            return Stat(GdPictureStatus.OK);
        }

        GdPictureStatus WriteMulti(Entry e)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    WriteTiff(e.MultiPages, ms, e.MultiCompression);
                    File.WriteAllBytes(e.MultiPath, ms.ToArray());
                }
                return Stat(GdPictureStatus.OK);
            }
            catch (Exception) { return Stat(GdPictureStatus.GenericError); }
        }

        /// <summary>Writes all pages of all files, in order, into one multi-page TIFF.</summary>
        public GdPictureStatus TiffMergeFiles(string[] files, string destination, TiffCompression compression)
        {
            List<int> ids = new List<int>();
            try
            {
                List<Bitmap> pages = new List<Bitmap>();
                foreach (string f in files)
                {
                    int id = CreateGdPictureImageFromFile(f);
                    if (id == 0) return Stat(_stat == GdPictureStatus.OK ? GdPictureStatus.GenericError : _stat);
                    ids.Add(id);
                    pages.AddRange(Get(id).Pages);
                }
                if (pages.Count == 0) return Stat(GdPictureStatus.InvalidParameter);
                using (MemoryStream ms = new MemoryStream())
                {
                    WriteTiff(pages, ms, compression);
                    File.WriteAllBytes(destination, ms.ToArray());
                }
                return Stat(GdPictureStatus.OK);
            }
            catch (Exception) { return Stat(GdPictureStatus.GenericError); }
            finally
            {
                GdPictureStatus keep = _stat;
                foreach (int id in ids) ReleaseGdPictureImage(id);
                _stat = keep;
            }
        }

        // ---------------------------------------------------------------- tags

        static readonly Dictionary<int, string> s_tagNames = new Dictionary<int, string>
        {
            { 0x00FE, "NewSubfileType" }, { 0x0100, "ImageWidth" }, { 0x0101, "ImageLength" }, { 0x0102, "BitsPerSample" },
            { 0x0103, "Compression" }, { 0x0106, "PhotometricInterpretation" }, { 0x010D, "DocumentName" },
            { 0x010E, "ImageDescription" }, { 0x010F, "Make" }, { 0x0110, "Model" }, { 0x0111, "StripOffsets" },
            { 0x0112, "Orientation" }, { 0x0115, "SamplesPerPixel" }, { 0x0116, "RowsPerStrip" }, { 0x0117, "StripByteCounts" },
            { 0x011A, "XResolution" }, { 0x011B, "YResolution" }, { 0x011C, "PlanarConfiguration" }, { 0x0124, "T4Options" },
            { 0x0125, "T6Options" }, { 0x0128, "ResolutionUnit" }, { 0x0129, "PageNumber" }, { 0x0131, "Software" },
            { 0x0132, "DateTime" }, { 0x013B, "Artist" }, { 0x013C, "HostComputer" }, { 0x0140, "ColorMap" },
            { 0x8298, "Copyright" }, { 0x8769, "ExifIFD" }, { 0x9003, "DateTimeOriginal" }
        };

        List<PropertyItem> TagList(int id)
        {
            Entry e = Get(id);
            if (e == null) return new List<PropertyItem>();
            try { return e.Bmp.PropertyItems.ToList(); } catch (Exception) { return new List<PropertyItem>(); }
        }

        public int TagCount(int id) => TagList(id).Count;

        /// <summary>Tag by 1-based index.</summary>
        PropertyItem TagAt(int id, int index)
        {
            List<PropertyItem> l = TagList(id);
            return index >= 1 && index <= l.Count ? l[index - 1] : null;
        }

        public Tags TagGetID(int id, int index) { PropertyItem p = TagAt(id, index); return p == null ? 0 : (Tags)p.Id; }

        public string TagGetName(int id, int index)
        {
            PropertyItem p = TagAt(id, index);
            if (p == null) return "";
            string n;
            return s_tagNames.TryGetValue(p.Id, out n) ? n : "Tag" + p.Id.ToString(CultureInfo.InvariantCulture);
        }

        public TagType TagGetType(int id, int index)
        {
            PropertyItem p = TagAt(id, index);
            return p == null ? TagType.EX_TYPE_UNDEFINED : (TagType)p.Type;
        }

        public int TagGetLength(int id, int index) { PropertyItem p = TagAt(id, index); return p == null ? 0 : p.Len; }

        public string TagGetValueString(int id, int index)
        {
            PropertyItem p = TagAt(id, index);
            if (p == null || p.Value == null) return "";
            byte[] v = p.Value;
            List<string> parts = new List<string>();
            switch ((TagType)p.Type)
            {
                case TagType.EX_TYPE_ASCII: return Encoding.ASCII.GetString(v).TrimEnd('\0');
                case TagType.EX_TYPE_SHORT: for (int i = 0; i + 1 < v.Length; i += 2) parts.Add(BitConverter.ToUInt16(v, i).ToString(CultureInfo.InvariantCulture)); break;
                case TagType.EX_TYPE_LONG: for (int i = 0; i + 3 < v.Length; i += 4) parts.Add(BitConverter.ToUInt32(v, i).ToString(CultureInfo.InvariantCulture)); break;
                case TagType.EX_TYPE_SLONG: for (int i = 0; i + 3 < v.Length; i += 4) parts.Add(BitConverter.ToInt32(v, i).ToString(CultureInfo.InvariantCulture)); break;
                case TagType.EX_TYPE_RATIONAL: for (int i = 0; i + 7 < v.Length; i += 8) parts.Add(BitConverter.ToUInt32(v, i) + "/" + BitConverter.ToUInt32(v, i + 4)); break;
                case TagType.EX_TYPE_SRATIONAL: for (int i = 0; i + 7 < v.Length; i += 8) parts.Add(BitConverter.ToInt32(v, i) + "/" + BitConverter.ToInt32(v, i + 4)); break;
                default: foreach (byte x in v) parts.Add(x.ToString(CultureInfo.InvariantCulture)); break;
            }
            return string.Join(" ", parts);
        }

        /// <summary>Sets a tag of the current page from its text form (numbers separated by blanks for numeric types).</summary>
        public GdPictureStatus TagSetValueString(int id, Tags tag, TagType type, string value)
        {
            Entry e = Get(id);
            if (e == null) return Stat(GdPictureStatus.InvalidParameter);
            try
            {
                byte[] data;
                string[] nums = (value ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                switch (type)
                {
                    case TagType.EX_TYPE_ASCII: data = Encoding.ASCII.GetBytes((value ?? "") + "\0"); break;
                    case TagType.EX_TYPE_SHORT: data = nums.SelectMany(n => BitConverter.GetBytes(ushort.Parse(n, CultureInfo.InvariantCulture))).ToArray(); break;
                    case TagType.EX_TYPE_LONG: data = nums.SelectMany(n => BitConverter.GetBytes(uint.Parse(n, CultureInfo.InvariantCulture))).ToArray(); break;
                    case TagType.EX_TYPE_SLONG: data = nums.SelectMany(n => BitConverter.GetBytes(int.Parse(n, CultureInfo.InvariantCulture))).ToArray(); break;
                    default: data = nums.Select(n => byte.Parse(n, CultureInfo.InvariantCulture)).ToArray(); break;
                }
                PropertyItem p = e.Bmp.PropertyItems.FirstOrDefault() ?? (PropertyItem)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(PropertyItem));
                p.Id = (int)tag;
                p.Type = (short)type;
                p.Value = data;
                p.Len = data.Length;
                e.Bmp.SetPropertyItem(p);
                return Stat(GdPictureStatus.OK);
            }
            catch (Exception) { return Stat(GdPictureStatus.PropertyNotSupported); }
        }

        // ---------------------------------------------------------------- printing

        string _printer;
        PrintAlignment _printAlignment = PrintAlignment.PrintAlignmentCentered;
        bool _printAutoRotation;
        PrinterColorMode _printColor = PrinterColorMode.PrinterModeColor;
        short _printCopies = 1;
        Duplex _printDuplex = Duplex.Default;
        int _printFrom, _printTo;
        PrinterOrientation _printOrientation = PrinterOrientation.PrinterOrientationPortrait;
        PrintQuality _printQuality = PrintQuality.PrintQualityHigh;
        int _printPaperRawKind;

        public bool PrintSetActivePrinter(string printerName)
        {
            _printer = printerName;
            try { return new PrinterSettings { PrinterName = printerName }.IsValid; } catch (Exception) { return false; }
        }

        public string PrintGetActivePrinter() => _printer ?? new PrinterSettings().PrinterName;
        public void PrintSetAlignment(PrintAlignment alignment) { _printAlignment = alignment; }
        public void PrintSetAutoRotation(bool autoRotation) { _printAutoRotation = autoRotation; }
        public void PrintSetColorMode(PrinterColorMode mode) { _printColor = mode; }
        public void PrintSetCopies(int copies) { _printCopies = (short)Math.Max(1, copies); }
        public void PrintSetDuplexMode(Duplex duplex) { _printDuplex = duplex; }
        public void PrintSetFromToPage(int from, int to) { _printFrom = from; _printTo = to; }
        public void PrintSetOrientation(PrinterOrientation orientation) { _printOrientation = orientation; }
        public void PrintSetQuality(PrintQuality quality) { _printQuality = quality; }
        public void PrintSetStdPaperSize(int paperRawKind) { _printPaperRawKind = paperRawKind; }

        /// <summary>Prints the current page, scaled to fit the printable area, on the active printer.</summary>
        public bool PrintFit(int id)
        {
            Entry e = Get(id);
            if (e == null) { _stat = GdPictureStatus.InvalidParameter; return false; }
            try
            {
                using (PrintDocument doc = new PrintDocument())
                {
                    if (!string.IsNullOrEmpty(_printer)) doc.PrinterSettings.PrinterName = _printer;
                    if (!doc.PrinterSettings.IsValid) { _stat = GdPictureStatus.GenericError; return false; }
                    doc.PrinterSettings.Copies = _printCopies;
                    if (doc.PrinterSettings.CanDuplex) doc.PrinterSettings.Duplex = _printDuplex;
                    Bitmap bmp = e.Bmp;
                    bool landscape = _printOrientation == PrinterOrientation.PrinterOrientationLandscape;
                    if (_printAutoRotation) landscape = bmp.Width > bmp.Height;
                    doc.DefaultPageSettings.Landscape = landscape;
                    doc.DefaultPageSettings.Color = _printColor == PrinterColorMode.PrinterModeColor;
                    if (_printPaperRawKind > 0)
                        foreach (PaperSize ps in doc.PrinterSettings.PaperSizes)
                            if (ps.RawKind == _printPaperRawKind) { doc.DefaultPageSettings.PaperSize = ps; break; }
                    doc.PrintPage += (s, a) =>
                    {
                        Rectangle m = a.MarginBounds;
                        RectangleF area = a.PageSettings.PrintableArea;
                        RectangleF r = new RectangleF(0, 0, landscape ? area.Height : area.Width, landscape ? area.Width : area.Height);
                        float sc = Math.Min(r.Width / bmp.Width, r.Height / bmp.Height);
                        float w = bmp.Width * sc, h = bmp.Height * sc;
                        float x = _printAlignment == PrintAlignment.PrintAlignmentCentered ? (r.Width - w) / 2 : 0;
                        float y = _printAlignment == PrintAlignment.PrintAlignmentCentered ? (r.Height - h) / 2 : 0;
                        a.Graphics.DrawImage(bmp, x, y, w, h);
                        a.HasMorePages = false;
                    };
                    doc.Print();
                }
                _stat = GdPictureStatus.OK;
                return true;
            }
            catch (Exception) { _stat = GdPictureStatus.GenericError; return false; }
        }
    }
}
