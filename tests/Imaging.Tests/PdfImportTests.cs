using System;
using System.Drawing;
using System.IO;
using common_cs;
using UAManagement;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace Imaging.Tests
{
    // PDF import of common_cs (ImageHelper: the file check and the conversion into page images, done
    // with GdPicturePDF when no outside converter is set) on a PDF of two text pages made here.
    public sealed class PdfImportTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "pdfimport" + Guid.NewGuid().ToString("N"));
        readonly string _pdf;

        public PdfImportTests()
        {
            Directory.CreateDirectory(_dir);
            _pdf = Path.Combine(_dir, "rechnung.pdf");
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            builder.AddPage(PageSize.A4).AddText("Rechnung 4711 Seite eins", 28, new PdfPoint(60, 700), font);
            builder.AddPage(PageSize.A4).AddText("Summe 119,00 EUR Seite zwei", 28, new PdfPoint(60, 700), font);
            File.WriteAllBytes(_pdf, builder.Build());
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void PdfOfTwoTextPagesBecomesTwoPageImagesAndKeepsItsText()
        {
            Assert.Equal(FileValidationResult.OK, ImageHelper.GetPDFStatus(_pdf).Result);

            var code = FileConverterReturnCodes.OK;
            var pages = ImageHelper.ConvertPDF(Path.Combine(_dir, "seiten"), _pdf, ImageHelper.TARGET_IMAGE_FORMAT.PNG, null, ref code);

            Assert.Equal(FileConverterReturnCodes.OK, code);
            Assert.Equal(2, pages.Count);
            using (var stream = File.OpenRead(pages[1]))
            using (var page = new Bitmap(stream))
            {
                // A4 rendered at the 300 dpi the import takes for it, text in black on white
                Assert.Equal(2480, page.Width);
                int black = 0;
                for (int y = 400; y < 700; y += 2)
                    for (int x = 200; x < 2400; x += 2)
                        if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                            black++;
                Assert.True(black > 1000, "no text on the page image: " + black);
            }

            using (var pdf = new GdPicture.GdPicturePDF())
            {
                Assert.Equal(GdPicture.GdPictureStatus.OK, pdf.LoadFromFile(_pdf, false));
                Assert.True(pdf.SelectPage(2));
                Assert.Contains("Summe 119,00 EUR Seite zwei", pdf.GetPageText());
            }
        }
    }
}
