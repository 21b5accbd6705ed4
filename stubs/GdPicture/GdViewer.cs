// Stand-in for GdPicture.GdViewer, the document viewer control: a WinForms control that shows
// the pages of an image document (any format System.Drawing reads, multi-page TIFF included)
// with zoom, scrolling, rotation and mouse panning/wheel zoom. A PDF document is shown as its
// pages rendered at 150 dpi through GdPicturePDF.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace GdPicture
{
    public delegate void PageDisplayedEventHandler();
    public delegate void AfterDocumentChangeEventHandler();
    public delegate void DocumentClosedEventHandler();
    public delegate void BeforeDocumentChangeEventHandler();

    [ToolboxItem(true)]
    public class GdViewer : UserControl
    {
        readonly GdPictureImaging _imaging = new GdPictureImaging();
        int _image;          // own image id (0 = no document)
        bool _ownImage;
        double _zoom = 1;
        ViewerZoomMode _zoomMode = ViewerZoomMode.ZoomMode100;
        Point _dragStart, _scrollStart;
        bool _dragging;
        bool _lock;

        public event PageDisplayedEventHandler PageDisplayed;
        public event AfterDocumentChangeEventHandler AfterDocumentChange;
        public event DocumentClosedEventHandler DocumentClosed;
        public event BeforeDocumentChangeEventHandler BeforeDocumentChange;

        public GdViewer()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            AutoScroll = true;
        }

        // ------------------------------------------------------------ designer properties (kept)
        public bool AllowDropFile { get; set; }
        public bool AnimateGIF { get; set; }
        public bool ContinuousViewMode { get; set; }
        public DisplayQuality DisplayQuality { get; set; } = DisplayQuality.DisplayQualityBicubicHQ;
        public bool DisplayQualityAuto { get; set; }
        public ViewerDocumentAlignment DocumentAlignment { get; set; } = ViewerDocumentAlignment.DocumentAlignmentMiddleCenter;
        public ViewerDocumentPosition DocumentPosition { get; set; } = ViewerDocumentPosition.DocumentPositionMiddleCenter;
        public bool EnabledProgressBar { get; set; }
        public bool EnableMenu { get; set; }
        public bool EnableMouseWheel { get; set; } = true;
        public bool ForceScrollBars { get; set; }
        public bool ForceTemporaryModeForImage { get; set; }
        public bool ForceTemporaryModeForPDF { get; set; }
        public float Gamma { get; set; } = 1f;
        public bool HQAnnotationRendering { get; set; }
        public bool IgnoreDocumentResolution { get; set; }
        public bool KeepDocumentPosition { get; set; }
        public int MagnifierHeight { get; set; }
        public int MagnifierWidth { get; set; }
        public float MagnifierZoomX { get; set; }
        public float MagnifierZoomY { get; set; }
        public MouseButton MouseButtonForMouseMode { get; set; } = MouseButton.MouseButtonLeft;
        public ViewerMouseMode MouseMode { get; set; } = ViewerMouseMode.MouseModePan;
        public ViewerMouseWheelMode MouseWheelMode { get; set; } = ViewerMouseWheelMode.MouseWheelModeZoom;
        public bool OptimizeDrawingSpeed { get; set; }
        public bool PdfDisplayFormField { get; set; }
        public bool PdfEnableLinks { get; set; }
        public bool PDFShowDialogForPassword { get; set; }
        public Color RectBorderColor { get; set; } = Color.Black;
        public int RectBorderSize { get; set; } = 1;
        public bool RectIsEditable { get; set; }
        public bool RegionsAreEditable { get; set; }
        public bool ScrollBars { get { return AutoScroll; } set { AutoScroll = value; } }
        public short ScrollLargeChange { get; set; } = 50;
        public short ScrollSmallChange { get; set; } = 1;
        public bool SilentMode { get; set; }
        public bool ZoomCenterAtMousePosition { get; set; }
        public int ZoomStep { get; set; } = 25;

        /// <summary>While true the viewer does not repaint.</summary>
        public bool LockViewer
        {
            get { return _lock; }
            set { _lock = value; if (!value) Invalidate(); }
        }

        // ------------------------------------------------------------ document

        public GdPictureImaging Imaging => _imaging;

        /// <summary>Id of the displayed image (0 when none).</summary>
        public int GetNativeImage() => _image;

        public int PageCount => _image == 0 ? 0 : _imaging.TiffGetPageCount(_image);
        public int CurrentPage { get; private set; }
        public bool IsDocumentLoaded => _image != 0;
        public string FileName { get; private set; } = "";

        public int PageWidth => _image == 0 ? 0 : _imaging.GetWidth(_image);
        public int PageHeight => _image == 0 ? 0 : _imaging.GetHeight(_image);
        public float HorizontalResolution => _image == 0 ? 0 : _imaging.GetHorizontalResolution(_image);
        public float VerticalResolution => _image == 0 ? 0 : _imaging.GetVerticalResolution(_image);

        public GdPictureStatus DisplayFromFile(string path)
        {
            GdPictureStatus status = GdPictureStatus.OK;
            int id = string.Equals(Path.GetExtension(path), ".pdf", StringComparison.OrdinalIgnoreCase)
                ? PdfPages(path, out status) : _imaging.CreateGdPictureImageFromFile(path);
            if (id == 0) { CloseDocument(); return status != GdPictureStatus.OK ? status : _imaging.GetStat(); }
            Show(id, true);
            FileName = path;
            return GdPictureStatus.OK;
        }

        /// <summary>The pages of a PDF as one multi-page image (0 when it does not open or render).</summary>
        int PdfPages(string path, out GdPictureStatus status)
        {
            using (GdPicturePDF pdf = new GdPicturePDF())
            {
                status = pdf.LoadFromFile(path, false);
                if (status != GdPictureStatus.OK) return 0;
                if (pdf.GetPageCount() == 0) { status = pdf.IsEncrypted() ? GdPictureStatus.AccessDenied : GdPictureStatus.GenericError; return 0; }
                GdPictureImaging.Entry e = new GdPictureImaging.Entry { Format = DocumentFormat.DocumentFormatPDF };
                for (int i = 1; i <= pdf.GetPageCount(); i++)
                {
                    pdf.SelectPage(i);
                    int page = pdf.RenderPageToGdPictureImage(150, true);
                    if (page == 0) { foreach (Bitmap b in e.Pages) b.Dispose(); status = pdf.GetStat(); return 0; }
                    e.Pages.Add(_imaging.GetBitmapFromGdPictureImage(page));
                    _imaging.ReleaseGdPictureImage(page);
                }
                return _imaging.Add(e);
            }
        }

        public GdPictureStatus DisplayFromByteArray(byte[] data)
        {
            int id = _imaging.CreateGdPictureImageFromByteArray(data);
            if (id == 0) { CloseDocument(); return _imaging.GetStat(); }
            Show(id, true);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus DisplayFromStream(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream()) { stream.CopyTo(ms); return DisplayFromByteArray(ms.ToArray()); }
        }

        /// <summary>Shows an image that belongs to the caller (it is not released by the viewer).</summary>
        public GdPictureStatus DisplayFromGdPictureImage(int imageId)
        {
            if (GdPictureImaging.Get(imageId) == null) return GdPictureStatus.InvalidParameter;
            Show(imageId, false);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus DisplayFromBitmap(Bitmap bitmap)
        {
            int id = _imaging.CreateGdPictureImageFromBitmap(bitmap);
            if (id == 0) return _imaging.GetStat();
            Show(id, true);
            return GdPictureStatus.OK;
        }

        void Show(int id, bool own)
        {
            BeforeDocumentChange?.Invoke();
            ReleaseImage();
            _image = id;
            _ownImage = own;
            CurrentPage = 1;
            _imaging.TiffSelectPage(id, 1);
            ApplyZoomMode();
            AfterDocumentChange?.Invoke();
            PageDisplayed?.Invoke();
        }

        void ReleaseImage()
        {
            if (_image != 0 && _ownImage) _imaging.ReleaseGdPictureImage(_image);
            _image = 0;
            FileName = "";
        }

        public void CloseDocument()
        {
            bool had = _image != 0;
            ReleaseImage();
            CurrentPage = 0;
            AutoScrollMinSize = Size.Empty;
            Invalidate();
            if (had) DocumentClosed?.Invoke();
        }

        public GdPictureStatus DisplayPage(int page)
        {
            if (_image == 0) return GdPictureStatus.WrongState;
            GdPictureStatus s = _imaging.TiffSelectPage(_image, page);
            if (s != GdPictureStatus.OK) return s;
            CurrentPage = page;
            ApplyZoomMode();
            PageDisplayed?.Invoke();
            return s;
        }

        public GdPictureStatus DisplayFirstPage() => DisplayPage(1);
        public GdPictureStatus DisplayLastPage() => DisplayPage(PageCount);
        public GdPictureStatus DisplayNextPage() => DisplayPage(CurrentPage + 1);
        public GdPictureStatus DisplayPreviousPage() => DisplayPage(CurrentPage - 1);

        /// <summary>Copy of the displayed page (null when none).</summary>
        public Bitmap GetDisplayedBitmap() => _image == 0 ? null : _imaging.GetBitmapFromGdPictureImage(_image);

        // ------------------------------------------------------------ zoom and scrolling

        public double Zoom
        {
            get { return _zoom; }
            set
            {
                if (value <= 0) return;
                _zoom = value;
                UpdateScroll();
            }
        }

        public ViewerZoomMode ZoomMode
        {
            get { return _zoomMode; }
            set { _zoomMode = value; ApplyZoomMode(); }
        }

        void ApplyZoomMode()
        {
            if (_image != 0)
            {
                int w = PageWidth, h = PageHeight;
                Size c = ClientSize;
                switch (_zoomMode)
                {
                    case ViewerZoomMode.ZoomMode100: _zoom = 1; break;
                    case ViewerZoomMode.ZoomModeFitToViewer: if (w > 0 && h > 0) _zoom = Math.Min(c.Width / (double)w, c.Height / (double)h); break;
                    case ViewerZoomMode.ZoomModeWidthViewer: if (w > 0) _zoom = c.Width / (double)w; break;
                    case ViewerZoomMode.ZoomModeHeightViewer: if (h > 0) _zoom = c.Height / (double)h; break;
                }
                if (_zoom <= 0) _zoom = 1;
            }
            UpdateScroll();
        }

        public void ZoomIn() { _zoomMode = ViewerZoomMode.ZoomModeCustom; Zoom = _zoom * (1 + ZoomStep / 100.0); }
        public void ZoomOut() { _zoomMode = ViewerZoomMode.ZoomModeCustom; Zoom = _zoom / (1 + ZoomStep / 100.0); }

        /// <summary>Zooms so that the document rectangle (pixels) fills the viewer.</summary>
        public void ZoomArea(int left, int top, int width, int height)
        {
            if (width <= 0 || height <= 0) return;
            Size c = ClientSize;
            _zoom = Math.Min(c.Width / (double)width, c.Height / (double)height);
            UpdateScroll();
            SetHScrollBarPosition((int)(left * _zoom));
            SetVScrollBarPosition((int)(top * _zoom));
        }

        void UpdateScroll()
        {
            AutoScrollMinSize = _image == 0 ? Size.Empty : new Size((int)(PageWidth * _zoom), (int)(PageHeight * _zoom));
            Invalidate();
        }

        public int GetHScrollBarPosition() => -AutoScrollPosition.X;
        public int GetVScrollBarPosition() => -AutoScrollPosition.Y;
        public int GetHScrollBarMaxPosition() => Math.Max(0, AutoScrollMinSize.Width - ClientSize.Width);
        public int GetVScrollBarMaxPosition() => Math.Max(0, AutoScrollMinSize.Height - ClientSize.Height);
        public void SetHScrollBarPosition(int x) { AutoScrollPosition = new Point(Math.Max(0, x), GetVScrollBarPosition()); Invalidate(); }
        public void SetVScrollBarPosition(int y) { AutoScrollPosition = new Point(GetHScrollBarPosition(), Math.Max(0, y)); Invalidate(); }

        /// <summary>Area of the viewer where the page is drawn.</summary>
        Rectangle PageRect()
        {
            int w = (int)(PageWidth * _zoom), h = (int)(PageHeight * _zoom);
            Size c = ClientSize;
            bool center = DocumentAlignment == ViewerDocumentAlignment.DocumentAlignmentMiddleCenter;
            int x = center && w < c.Width ? (c.Width - w) / 2 : AutoScrollPosition.X;
            int y = center && h < c.Height ? (c.Height - h) / 2 : AutoScrollPosition.Y;
            return new Rectangle(x, y, w, h);
        }

        /// <summary>Left edge of the page in viewer coordinates.</summary>
        public int GetDocumentLeft() => PageRect().X;

        /// <summary>Top edge of the page in viewer coordinates.</summary>
        public int GetDocumentTop() => PageRect().Y;

        public void CoordViewerToDocument(int viewerX, int viewerY, ref int docX, ref int docY)
        {
            Rectangle r = PageRect();
            docX = (int)((viewerX - r.X) / _zoom);
            docY = (int)((viewerY - r.Y) / _zoom);
        }

        public void CoordDocumentToViewer(int docX, int docY, ref int viewerX, ref int viewerY)
        {
            Rectangle r = PageRect();
            viewerX = (int)(docX * _zoom) + r.X;
            viewerY = (int)(docY * _zoom) + r.Y;
        }

        /// <summary>Rotates the displayed page.</summary>
        public GdPictureStatus Rotate(RotateFlipType rotation)
        {
            if (_image == 0) return GdPictureStatus.WrongState;
            GdPictureStatus s = _imaging.Rotate(_image, rotation);
            UpdateScroll();
            return s;
        }

        public void Redraw()
        {
            if (!_lock) { Invalidate(); Update(); }
        }

        public void Clear() { CloseDocument(); }

        // ------------------------------------------------------------ painting and mouse

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_lock) return;
            e.Graphics.Clear(BackColor);
            GdPictureImaging.Entry en = _image == 0 ? null : GdPictureImaging.Get(_image);
            if (en != null)
            {
                e.Graphics.InterpolationMode = DisplayQuality == DisplayQuality.DisplayQualityLow ? InterpolationMode.NearestNeighbor : InterpolationMode.HighQualityBicubic;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.DrawImage(en.Bmp, PageRect());
            }
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_zoomMode != ViewerZoomMode.ZoomMode100 && _zoomMode != ViewerZoomMode.ZoomModeCustom) ApplyZoomMode();
        }

        bool IsModeButton(MouseButtons b)
        {
            switch (MouseButtonForMouseMode)
            {
                case MouseButton.MouseButtonLeft: return b == MouseButtons.Left;
                case MouseButton.MouseButtonRight: return b == MouseButtons.Right;
                case MouseButton.MouseButtonMiddle: return b == MouseButtons.Middle;
                default: return false;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (IsModeButton(e.Button) && (MouseMode == ViewerMouseMode.MouseModePan || MouseMode == ViewerMouseMode.MouseModeUniversal))
            {
                _dragging = true;
                _dragStart = e.Location;
                _scrollStart = new Point(GetHScrollBarPosition(), GetVScrollBarPosition());
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_dragging) return;
            AutoScrollPosition = new Point(_scrollStart.X - (e.X - _dragStart.X), _scrollStart.Y - (e.Y - _dragStart.Y));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!EnableMouseWheel) return;
            if (MouseWheelMode == ViewerMouseWheelMode.MouseWheelModeZoom && _image != 0)
            {
                if (e.Delta > 0) ZoomIn(); else ZoomOut();
                return;
            }
            if (MouseWheelMode == ViewerMouseWheelMode.MouseWheelModeVerticalScroll) base.OnMouseWheel(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { ReleaseImage(); _imaging.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
