using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using common_cs;
using UAManagement;
using Xunit;

namespace Native.Tests
{
    // OCR through Tesseract (native/uaocr.c) as capture and the export call it.
    public class OcrTests : IDisposable
    {
        internal const string Mark = ":::::~~~~~S2D~~~~~:::::";
        readonly string _dir = Path.Combine(Path.GetTempPath(), "ocrtest" + Guid.NewGuid().ToString("N"));

        public OcrTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // A scanned page at 150 dpi: three lines of black text; the drawn box of "4711" comes back
        // in box4711 (pixels).
        internal static string DrawPage(string dir, string name, out RectangleF box4711)
        {
            string file = Path.Combine(dir, name);
            using (var bmp = new Bitmap(1240, 600))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font("DejaVu Sans", 20f))
            {
                bmp.SetResolution(150, 150);
                g.Clear(Color.White);
                g.DrawString("Rechnung Nummer 4711", font, Brushes.Black, 60, 60);
                g.DrawString("Datum 12.03.2024 Betrag 99,50 EUR", font, Brushes.Black, 60, 200);
                g.DrawString("Größe Übergabe", font, Brushes.Black, 60, 340);
                var format = new StringFormat();
                format.SetMeasurableCharacterRanges(new[] { new CharacterRange(16, 4) });
                box4711 = g.MeasureCharacterRanges("Rechnung Nummer 4711", font, new RectangleF(60, 60, 1180, 540), format)[0].GetBounds(g);
                bmp.Save(file, ImageFormat.Png);
            }
            return file;
        }

        [Fact]
        public void CapturedPageComesBackAsTextWithTheBoxesOfItsCharacters()
        {
            RectangleF drawn;
            string page = DrawPage(_dir, "seite.png", out drawn);
            string txt = Path.Combine(_dir, "seite.txt");

            // As CPage.CreateOCRText runs the default mode: P2TA with p2ta.exe from DEF_BIN, which
            // is not there, so the native engine does the work.
            OCR.DoOCR(OCR_Mode.P2TA, page, txt, Path.Combine(_dir, "ocr"), new FileInfo(Path.Combine(_dir, "p2ta.exe")), null, null);

            string all = File.ReadAllText(txt, Encoding.Default);
            Assert.Contains(Mark, all);
            string[] lines = all.Substring(0, all.IndexOf(Mark)).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "Rechnung Nummer 4711", "Datum 12.03.2024 Betrag 99,50 EUR", "Größe Übergabe" }, lines);

            float x, y, w, h;
            Assert.Equal(1, CHelpers.GetRectangleFromText("4711", txt, 0, 0, 0, 0, out x, out y, out w, out h, 0));
            var found = new RectangleF(x * 1240, y * 600, w * 1240, h * 600);
            drawn.Inflate(2, 2);
            Assert.True(drawn.Contains(found), "box of 4711: drawn " + drawn + ", found " + found);
            Assert.True(found.Width > drawn.Width / 2 && found.Height > drawn.Height / 3, "box of 4711: drawn " + drawn + ", found " + found);
        }

        [Fact]
        public void ExportOfADocumentIsASearchablePdfOfAllItsPages()
        {
            RectangleF drawn;
            string[] pages = { DrawPage(_dir, "s1.png", out drawn), DrawPage(_dir, "s2.png", out drawn) };
            string pdf = Path.Combine(_dir, "heftung.pdf");

            OCR.Export(pages, pdf, OCR.EXPORT_TYPE.PDF);

            var p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(2, text.Split('\f').Length - 1);
            Assert.Contains("4711", text.Split('\f')[1]);
        }
    }
}
