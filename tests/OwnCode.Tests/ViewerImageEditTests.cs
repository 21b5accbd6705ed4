using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GdPicture;
using ImageViewerControl;
using Xunit;

namespace OwnCode.Tests
{
    public class ViewerImageEditTests
    {
        // The page shown in the viewer after an edit.
        static Bitmap Page(ImageViewer viewer) => viewer.Imaging1.GetBitmapFromGdPictureImage(viewer.Viewer.GetNativeImage());

        // Loads a page drawn by draw into a viewer on a form, runs the edit and gives the page back.
        static Bitmap Edited(int w, int h, Action<Graphics> draw, Action<ImageViewer> edit)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    draw(g);
                }
                b.Save(file, ImageFormat.Png);
            }
            try
            {
                using (Form form = new Form())
                {
                    ImageViewer viewer = new ImageViewer { Dock = DockStyle.Fill };
                    form.Controls.Add(viewer);
                    form.Show();
                    viewer.LoadFile(file);
                    edit(viewer);
                    Assert.True(viewer.IsDirty);
                    return Page(viewer);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        // grey columns 100 (left half) and 200 (right half)
        static void TwoGreys(Graphics g)
        {
            g.FillRectangle(new SolidBrush(Color.FromArgb(100, 100, 100)), 0, 0, 50, 20);
            g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), 50, 0, 50, 20);
        }

        static int Grey(Bitmap b, int x, int y) => b.GetPixel(x, y).R;

        // Brightness, contrast, gamma and histogram equalisation change the grey values as named.
        [Fact]
        public void ValueEditsChangeTheGreyValuesAsNamed()
        {
            Bitmap brighter = Edited(100, 20, TwoGreys, v => v.Brightness(20));
            Assert.Equal(151, Grey(brighter, 10, 10));
            Assert.Equal(251, Grey(brighter, 90, 10));

            Bitmap contrast = Edited(100, 20, TwoGreys, v => v.Contrast(50));
            Assert.Equal(86, Grey(contrast, 10, 10));
            Assert.Equal(236, Grey(contrast, 90, 10));

            Bitmap gamma = Edited(100, 20, TwoGreys, v => v.Gamma(200));
            Assert.Equal(160, Grey(gamma, 10, 10));
            Assert.Equal(226, Grey(gamma, 90, 10));

            Bitmap equalized = Edited(100, 20, TwoGreys, v => v.HistrogrammEqualize());
            Assert.Equal(0, Grey(equalized, 10, 10));
            Assert.Equal(255, Grey(equalized, 90, 10));
        }

        // Colour depth: the colour reduction takes the chosen palette (web palette: steps of 51),
        // 12-bit colour has 16 steps per channel, the halftone is black and white.
        [Fact]
        public void ColourDepthEditsReduceTheColours()
        {
            Action<Graphics> colours = g =>
            {
                for (int x = 0; x < 100; x++)
                    g.FillRectangle(new SolidBrush(Color.FromArgb(x * 2, 255 - x * 2, 90 + x)), x, 0, 1, 20);
            };
            Bitmap web = Edited(100, 20, colours, v => { v.SetPaletteNetscape(); v.ColorResolution(); });
            Assert.Equal(PixelFormat.Format8bppIndexed, web.PixelFormat);
            Assert.All(Enumerable.Range(0, 100).Select(x => web.GetPixel(x, 10)), c => Assert.True(c.R % 51 == 0 && c.G % 51 == 0 && c.B % 51 == 0, c.ToString()));
            Assert.True(Enumerable.Range(0, 100).Select(x => web.GetPixel(x, 10)).Distinct().Count() > 3);

            Bitmap twelve = Edited(100, 20, colours, v => v.Convert12Bit());
            Assert.All(Enumerable.Range(0, 100).Select(x => twelve.GetPixel(x, 10)), c => Assert.True(c.R % 17 == 0 && c.G % 17 == 0 && c.B % 17 == 0, c.ToString()));

            Bitmap halftone = Edited(64, 64, g => g.FillRectangle(new SolidBrush(Color.FromArgb(128, 128, 128)), 0, 0, 64, 64), v => v.PrefHalftone());
            Assert.Equal(PixelFormat.Format1bppIndexed, halftone.PixelFormat);
            int black = Enumerable.Range(0, 64 * 64).Count(i => halftone.GetPixel(i % 64, i / 64).R == 0);
            Assert.InRange(black, 64 * 64 * 4 / 10, 64 * 64 * 6 / 10);
        }

        // Clean-ups: punched holes at the edge go, the text block stays; white text on a black bar
        // becomes black text on white.
        [Fact]
        public void CleanUpsRemoveHolesAndInvertWhiteOnBlackText()
        {
            Bitmap punched = Edited(600, 800, g =>
            {
                g.FillEllipse(Brushes.Black, 15, 200, 30, 30);
                g.FillEllipse(Brushes.Black, 15, 570, 30, 30);
                g.FillRectangle(Brushes.Black, 200, 300, 30, 30);
            }, v => v.HolePunch());
            Assert.Equal(255, Grey(punched, 30, 215));
            Assert.Equal(255, Grey(punched, 30, 585));
            Assert.Equal(0, Grey(punched, 215, 315));

            Bitmap inverted = Edited(600, 800, g =>
            {
                g.FillRectangle(Brushes.Black, 100, 100, 300, 60);
                g.FillRectangle(Brushes.White, 120, 120, 100, 8);
            }, v => v.InvertedText());
            Assert.Equal(255, Grey(inverted, 110, 110));
            Assert.Equal(0, Grey(inverted, 150, 124));
            Assert.Equal(255, Grey(inverted, 500, 500));
        }
    }
}
