using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using UAWebCommon.DocAccess;
using UAWebCommon.Helpers;
using Xunit;

namespace OwnCode.Tests
{
    public class DocImageExtractorTests
    {
        // A photographed page: a white 400x600 page with a black bar along its top edge and one
        // along its left edge, seen at an angle (rotated, in perspective) on a dark table.
        static Bitmap Photo(out PointF[] corners)
        {
            corners = new[] { new PointF(180, 60), new PointF(560, 140), new PointF(470, 700), new PointF(90, 610) };
            Bitmap photo = new Bitmap(700, 800);
            using (Bitmap page = new Bitmap(400, 600))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Black, 40, 30, 320, 30);
                    g.FillRectangle(Brushes.Black, 40, 100, 20, 460);
                }
                using (Graphics g = Graphics.FromImage(photo))
                {
                    g.Clear(Color.FromArgb(60, 50, 40));
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    // the perspective is made of two triangles, each an affine map of half the page
                    DrawTriangle(g, page, new[] { new PointF(0, 0), new PointF(400, 0), new PointF(0, 600) }, new[] { corners[0], corners[1], corners[3] });
                    DrawTriangle(g, page, new[] { new PointF(400, 600), new PointF(0, 600), new PointF(400, 0) }, new[] { corners[2], corners[3], corners[1] });
                }
            }
            return photo;
        }

        static void DrawTriangle(Graphics g, Bitmap page, PointF[] src, PointF[] dst)
        {
            using (GraphicsPath clip = new GraphicsPath())
            {
                clip.AddPolygon(dst);
                g.SetClip(clip);
                // affine map src triangle -> dst triangle
                float ax = src[1].X - src[0].X, ay = src[1].Y - src[0].Y, bx = src[2].X - src[0].X, by = src[2].Y - src[0].Y;
                float cx = dst[1].X - dst[0].X, cy = dst[1].Y - dst[0].Y, dx = dst[2].X - dst[0].X, dy = dst[2].Y - dst[0].Y;
                float det = ax * by - ay * bx;
                float m11 = (cx * by - dx * ay) / det, m21 = (dx * ax - cx * bx) / det;
                float m12 = (cy * by - dy * ay) / det, m22 = (dy * ax - cy * bx) / det;
                float ox = dst[0].X - m11 * src[0].X - m21 * src[0].Y, oy = dst[0].Y - m12 * src[0].X - m22 * src[0].Y;
                g.Transform = new Matrix(m11, m12, m21, m22, ox, oy);
                g.DrawImage(page, 0, 0, 400, 600);
                g.ResetTransform();
                g.ResetClip();
            }
        }

        static bool Dark(Bitmap b, int x, int y) => b.GetPixel(x, y).GetBrightness() < 0.3f;

        // The web scan straightens a page photographed at an angle to the corners the client sends.
        [Fact]
        public void ExtractorStraightensAPagePhotographedAtAnAngle()
        {
            PointF[] corners;
            using (Bitmap photo = Photo(out corners))
            {
                float[] rect = { corners[0].X, corners[0].Y, corners[1].X, corners[1].Y, corners[2].X, corners[2].Y, corners[3].X, corners[3].Y };
                ExtractData data = new WebDocAccess(null).ExtractDataImage(photo, rect, false, true, IMAGE_COLOR_MODE.GRAY);
                Bitmap page = data.ResultImage;

                // upright, about the page's size, proportions kept
                Assert.InRange(page.Width, 380, 420);
                Assert.InRange(page.Height, 560, 620);
                double sx = page.Width / 400.0, sy = page.Height / 600.0;
                // the top bar runs level along the top, the left bar straight down the left side
                foreach (int x in new[] { 60, 200, 340 })
                    Assert.True(Dark(page, (int)(x * sx), (int)(45 * sy)), "top bar at x " + x);
                foreach (int y in new[] { 120, 330, 540 })
                    Assert.True(Dark(page, (int)(50 * sx), (int)(y * sy)), "left bar at y " + y);
                // above the top bar, right of the left bar and in the corners: white page, no table
                foreach (Point p in new[] { new Point(200, 12), new Point(200, 85), new Point(90, 330), new Point(8, 8), new Point(392, 8), new Point(392, 592), new Point(8, 592) })
                    Assert.False(Dark(page, (int)(p.X * sx), (int)(p.Y * sy)), "page white at " + p);
            }
        }

        // Black and white uses the caller's threshold: a line only slightly darker than the paper
        // stays white at threshold 30 and turns black at threshold 5.
        [Fact]
        public void BitonalUsesTheThresholdTheCallerPasses()
        {
            using (Bitmap page = new Bitmap(200, 200))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.FromArgb(230, 230, 230));
                    g.FillRectangle(new SolidBrush(Color.FromArgb(215, 215, 215)), 98, 80, 4, 40);
                    g.FillRectangle(Brushes.Black, 20, 20, 10, 10);
                }
                DocImageExtractor x = new DocImageExtractor();
                Bitmap strict = x.ExtractDocumentFromImage(page, false, IMAGE_COLOR_MODE.BITONAL, false, null, 1, 30, 10, 10, 1).ResultImage;
                Bitmap loose = x.ExtractDocumentFromImage(page, false, IMAGE_COLOR_MODE.BITONAL, false, null, 1, 5, 10, 10, 1).ResultImage;
                Assert.True(Dark(strict, 25, 25));
                Assert.False(Dark(strict, 100, 100));
                Assert.True(Dark(loose, 100, 100));
                Assert.False(Dark(loose, 150, 150));
            }
        }

        // A PDF page of the web viewer that cannot be rebuilt from its file (no longer in the page
        // folder) and has no thumbnail: the conversion keeps the page as it is instead of failing.
        [Fact]
        public void PdfPageThatCannotBeRebuiltAndHasNoThumbnailIsKept()
        {
            PAGE_UNION_EXT pu = new PAGE_UNION_EXT { POS = 1 };
            pu.page.fDocFile.strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            PAGE_UNION_EXT kept = DocPageConverter.ConvertPdfBasedToPnGBased(pu, null, 1).Single();
            Assert.Equal(pu.page.fDocFile.strPath, kept.page.fDocFile.strPath);
        }
    }
}
