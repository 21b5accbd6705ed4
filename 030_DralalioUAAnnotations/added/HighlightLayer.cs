// Own code missing from the source: the highlight (marker) layer. Written from its callers in
// this assembly (AnnotationHighlight, LayerManager, UAAnnoManagement) and in 035 (RuleDesigner),
// 041 (UAAnnoJSONConverter, WebDocAccess) and 047 (UACommonUD's OCR selection): a text layer (041
// keeps the web highlight's text, font and text colour in it) drawn as a translucent area in
// HighlightColor over the document, and GetImageFromRect, with which LayerManager captures
// what is drawn so far under a paint (through GDI on Windows; elsewhere it throws and the manager
// goes on without the capture).
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Dralalio.UAAnnotations
{
    public class HighlightLayer : TextLayer
    {
        /// <summary>Opacity of the marker colour, so the document stays readable under it.</summary>
        private const int MarkerAlpha = 96;

        private Color _HighlightColor = Color.Yellow;

        public HighlightLayer() : base("")
        {
            InitHighlight();
        }

        public HighlightLayer(LayerManager manager, Rectangle bounds) : base(manager, bounds, "")
        {
            InitHighlight();
        }

        private void InitHighlight()
        {
            _VisibleBackground = false;
            _VisibleShadow = false;
        }

        /// <summary>Marker colour.</summary>
        public Color HighlightColor
        {
            get { return _HighlightColor; }
            set
            {
                _HighlightColor = value;
                _Redraw = true;
            }
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            int a = Math.Min(MarkerAlpha, Alpha) * _HighlightColor.A / 255;
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(a, _HighlightColor)))
                g.FillPath(brush, PathLayerScreen);
        }

        [DllImport("gdi32")]
        private static extern bool BitBlt(IntPtr hdcDest, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, int rop);

        private const int SRCCOPY = 0x00CC0020;

        /// <summary>Copies what is drawn in g within rect (cut to g's visible area, which rect then
        /// holds) into a new bitmap.</summary>
        public static Bitmap GetImageFromRect(Graphics g, ref Rectangle rect)
        {
            rect.Intersect(Rectangle.Round(g.VisibleClipBounds));
            if (rect.Width <= 0 || rect.Height <= 0)
                throw new ArgumentException("Leerer Bereich.", "rect");

            Bitmap bmp = new Bitmap(rect.Width, rect.Height);
            IntPtr hdcSrc = g.GetHdc();
            try
            {
                using (Graphics gb = Graphics.FromImage(bmp))
                {
                    IntPtr hdcDest = gb.GetHdc();
                    try
                    {
                        if (!BitBlt(hdcDest, 0, 0, rect.Width, rect.Height, hdcSrc, rect.X, rect.Y, SRCCOPY))
                            throw new InvalidOperationException("BitBlt fehlgeschlagen.");
                    }
                    finally
                    {
                        gb.ReleaseHdc(hdcDest);
                    }
                }
            }
            catch
            {
                bmp.Dispose();
                throw;
            }
            finally
            {
                g.ReleaseHdc(hdcSrc);
            }
            return bmp;
        }
    }
}
