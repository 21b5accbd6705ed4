// Own code missing from the source: the annotation layer that shows a picture (stamps, free-hand
// drawings, overlay images, and the base of ControlLayer). Written from its callers in this
// assembly (AnnotationCustomStamp, AnnotationFreeDraw, ControlLayer, UAAnnoManagement) and 041
// (UAAnnoJSONConverter): it holds a bitmap or a vector source (IVectorSrcImage, e.g. an SVG stamp),
// draws it into the layer's bounds at the current zoom, and keeps the stamp's resource string in
// ImagePath.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using UAManagement.Interfaces;

namespace Dralalio.UAAnnotations
{
    public class ImageLayer : AutorLayer
    {
        private Image _Image;
        private IVectorSrcImage _VectorSrc;
        private Image _Rendered;

        public ImageLayer()
        {
            InitImageLayer();
        }

        public ImageLayer(Image img) : this()
        {
            _Image = img;
        }

        public ImageLayer(IVectorSrcImage vectorSrc) : this()
        {
            _VectorSrc = vectorSrc;
        }

        public ImageLayer(LayerManager manager, Rectangle bounds, Image img) : base(manager, bounds)
        {
            InitImageLayer();
            _Image = img;
        }

        public ImageLayer(LayerManager manager, Rectangle bounds, IVectorSrcImage vectorSrc) : base(manager, bounds)
        {
            InitImageLayer();
            _VectorSrc = vectorSrc;
        }

        /// <summary>The picture shows itself: no background fill and no shadow.</summary>
        private void InitImageLayer()
        {
            _VisibleBackground = false;
            _VisibleShadow = false;
        }

        /// <summary>The picture (for a vector source: its rendering at the layer's size).</summary>
        public Image Image
        {
            get
            {
                if (_Image == null && _VectorSrc != null)
                    _Image = _VectorSrc.RenderImage(Bounds.Width > 1 && Bounds.Height > 1 ? Bounds.Size : (Size?)null);
                return _Image;
            }
            set
            {
                _Image = value;
                _VectorSrc = null;
                DropRendered();
                _Redraw = true;
            }
        }

        /// <summary>Resource string of the stamp the picture comes from (file, DB or SVG resource).</summary>
        public string ImagePath { get; set; }

        /// <summary>Vector source of the picture, or null for a plain bitmap.</summary>
        public IVectorSrcImage VectorSrcImage
        {
            get { return _VectorSrc; }
        }

        /// <summary>A new image of the picture at the given size; a vector source is rendered
        /// anew at that size. The caller disposes it.</summary>
        public Image GetImage(Size size)
        {
            if (size.Width <= 0 || size.Height <= 0)
                return null;
            if (_VectorSrc != null)
                return _VectorSrc.RenderImage(size);
            Image img = Image;
            if (img == null)
                return null;
            Bitmap bmp = new Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, new Rectangle(Point.Empty, size));
            }
            return bmp;
        }

        public override void OnScaleChaged()
        {
            DropRendered();
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            RectangleF r = PathLayerScreen.GetBounds();
            if (r.Width < 1 || r.Height < 1 || r.Width > 8000 || r.Height > 8000)
                return;
            Image img;
            if (_VectorSrc != null)
            {
                // Vector sources are rendered at the size on screen, so they stay sharp at any zoom.
                Size sz = Size.Round(r.Size);
                if (_Rendered == null || _Rendered.Size != sz)
                {
                    DropRendered();
                    _Rendered = _VectorSrc.RenderImage(sz);
                }
                img = _Rendered;
            }
            else
            {
                img = _Image;
            }
            if (img == null)
                return;
            InterpolationMode old = g.InterpolationMode;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            if (Alpha < 255)
            {
                using (var attr = new System.Drawing.Imaging.ImageAttributes())
                {
                    var cm = new System.Drawing.Imaging.ColorMatrix { Matrix33 = Alpha / 255f };
                    attr.SetColorMatrix(cm);
                    g.DrawImage(img, Rectangle.Round(r), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);
                }
            }
            else
            {
                g.DrawImage(img, r);
            }
            g.InterpolationMode = old;
        }

        private void DropRendered()
        {
            if (_Rendered != null)
            {
                _Rendered.Dispose();
                _Rendered = null;
            }
        }

        public override void Dispose()
        {
            DropRendered();
            base.Dispose();
        }
    }
}
