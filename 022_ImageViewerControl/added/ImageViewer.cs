// Own class of ImageViewerControl that the first commit lacks: the image/page viewer control of the
// document viewers (DocumentViewer.DocumentControl derives from it). Written from its callers
// (DocViewerBase/DocViewer, UAAnnDocViewer, UAView). A tab control holds the page view (the
// project's UAGdViewer over the GdPicture stand-in, with a picture tool strip) and the full-text
// tab (the OCR text of the page); documents of several pages get the thumbnail strip of the
// project's UAGdViewerMulti for page navigation. It shows a page scaled by zoom mode (fit width/height/page,
// original size), scrolls, rotates and flips, zooms to a rectangle drawn with the mouse, draws
// highlight rectangles (search hits, booking marks) over the page, runs the image edits of the
// viewer menus (clean-ups, brightness/contrast/gamma, colour reduction, halftone, ...) through the
// GdPicture stand-in, shows bitonal pages as the user prefers and saves the changed page back to
// its file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Dralalio.Common;
using GdPicture;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;

namespace ImageViewerControl
{
    public class ImageViewer : UserControl
    {
        public enum ImageViewerResult { OK, NoImage, Canceled, Failed }

        const string DocTabKey = "DOKUMENT";
        const string FullTextTabKey = "VOLLTEXT";

        protected readonly UltraTabControl tabControl = new UltraTabControl();
        protected readonly ToolStrip pictureToolStrip = new ToolStrip();
        readonly ToolStripButton _btnSave, _btnHelp;
        readonly UltraTab _docTab, _fullTextTab;
        // the project's page view with a thumbnail strip for documents of several pages
        readonly UAGdViewerMulti _multiViewer = new UAGdViewerMulti();
        readonly UAGdViewer _viewer;
        UltraProgressBar _progressbar;
        FindDialog _findDialog;
        bool _tabMovingDisabled;
        UltraTab _dragTab;

        // highlight rectangles in page pixels
        class Highlight { public Rectangle Area; public Color Color; public bool Fill; public string Tag; }
        readonly List<Highlight> _highlights = new List<Highlight>();

        // colour reduction settings (ColorResolution) and how bitonal pages are shown
        enum BitonalView { Normal, ScaleToGray, FavorBlack }
        Color[] _palette = GdPictureImaging.FixedPalette();
        bool _orderedDither;
        BitonalView _bitonalView = BitonalView.ScaleToGray;
        Bitmap _favorBlackView;

        // rectangle drawn with the mouse while the zoom-rectangle tool is active (viewer pixels)
        bool _zoomRectTool, _drawingRect;
        Point _rectStart, _rectEnd;

        /// <summary>OCR text of the page, shown in the full-text tab.</summary>
        public TextBox txtOCRText = new TextBox();

        public event EventHandler<EventArgs> ToolClickImageSlide;
        public event EventHandler<EventArgs> ToolClickNone;
        public event EventHandler<EventArgs> ToolClickZoomMouse;
        public event EventHandler<EventArgs> ToolClickZoomRahmen;
        public event EventHandler<EventArgs> ToolClickSave;
        public event EventHandler<StandardViewFilterChangedEventArgs> ToolClickStandardViewFilterChanged;
        /// <summary>The user moved a tab; the handler stores the new tab order.</summary>
        public event EventHandler<ImageViewerTabMovedEventArgs> OnTabMoved;
        /// <summary>Raised before an edit that changes the page's coordinates (rotate, flip, deskew, crop); Cancel stops it.</summary>
        public event CancelEventHandler BeforeCoordinatesManipulated;

        public ImageViewer()
        {
            txtOCRText.Multiline = true;
            txtOCRText.ReadOnly = true;
            txtOCRText.ScrollBars = ScrollBars.Both;
            txtOCRText.Dock = DockStyle.Fill;

            _viewer = _multiViewer.SinglePageViewer;
            _multiViewer.Dock = DockStyle.Fill;
            _viewer.ZoomMode = ViewerZoomMode.ZoomModeWidthViewer;
            _viewer.UAPaint += Viewer_UAPaint;
            _viewer.MouseDown += Viewer_MouseDown;
            _viewer.MouseMove += Viewer_MouseMove;
            _viewer.MouseUp += Viewer_MouseUp;

            pictureToolStrip.Dock = DockStyle.Top;
            pictureToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _btnSave = AddTool("Speichern", (s, e) => ToolClickSave?.Invoke(this, EventArgs.Empty));
            _btnSave.Visible = false;
            pictureToolStrip.Items.Add(new ToolStripSeparator());
            AddTool("Zeiger", (s, e) => { ToolNone(); ToolClickNone?.Invoke(this, EventArgs.Empty); });
            AddTool("Verschieben", (s, e) => { ToolImageSlide(); ToolClickImageSlide?.Invoke(this, EventArgs.Empty); });
            AddTool("Zoom", (s, e) => { ToolZoom(); ToolClickZoomMouse?.Invoke(this, EventArgs.Empty); });
            AddTool("Zoom-Rahmen", (s, e) => { ToolZoomTo(); ToolClickZoomRahmen?.Invoke(this, EventArgs.Empty); });
            pictureToolStrip.Items.Add(new ToolStripSeparator());
            AddTool("Breite", (s, e) => PickStandardView(StandardView.FITWIDTH));
            AddTool("Höhe", (s, e) => PickStandardView(StandardView.FITHEIGHT));
            AddTool("Seite", (s, e) => PickStandardView(StandardView.STRETCH));
            AddTool("1:1", (s, e) => PickStandardView(StandardView.NORMAL));
            pictureToolStrip.Items.Add(new ToolStripSeparator());
            AddTool("Links drehen", (s, e) => Rot90Left());
            AddTool("Rechts drehen", (s, e) => Rot90Right());
            _btnHelp = AddTool("?", (s, e) => Help.ShowHelp(this, Path.ChangeExtension(Application.ExecutablePath, ".chm")));
            _btnHelp.Visible = false;

            _docTab = tabControl.Tabs.Add(DocTabKey, "Dokument");
            _docTab.TabPage.Controls.Add(_multiViewer);
            _docTab.TabPage.Controls.Add(pictureToolStrip);
            _fullTextTab = tabControl.Tabs.Add(FullTextTabKey, "Volltext");
            _fullTextTab.TabPage.Controls.Add(txtOCRText);
            tabControl.Dock = DockStyle.Fill;
            tabControl.MouseDown += (s, e) => _dragTab = TabAt(e.Location);
            tabControl.MouseUp += (s, e) =>
            {
                UltraTab target = TabAt(e.Location);
                if (_dragTab != null && target != null && target != _dragTab)
                    MoveTab(_dragTab, tabControl.Tabs.IndexOf(target));
                _dragTab = null;
            };
            Controls.Add(tabControl);
        }

        ToolStripButton AddTool(string text, EventHandler click)
        {
            ToolStripButton b = new ToolStripButton(text);
            b.Click += click;
            pictureToolStrip.Items.Add(b);
            return b;
        }

        void PickStandardView(StandardView view)
        {
            ApplyStandardView(view);
            ToolClickStandardViewFilterChanged?.Invoke(this, new StandardViewFilterChangedEventArgs(view));
        }

        /// <summary>Scales the page as the standard view says.</summary>
        protected void ApplyStandardView(StandardView view)
        {
            switch (view)
            {
                case StandardView.FITWIDTH: FitWidth(); break;
                case StandardView.FITHEIGHT: FitHeight(); break;
                case StandardView.FITIFLARGER: FitIfLarger(); break;
                case StandardView.STRETCH: Stretch(); break;
                default: FitNormal(); break;
            }
        }

        #region properties

        /// <summary>The page view (annotations, OCR of areas and key handling attach to it).</summary>
        [Browsable(false)]
        public UAGdViewer Viewer => _viewer;

        /// <summary>Imaging of the page view (scanning through TWAIN, saving scanned pages).</summary>
        [Browsable(false)]
        public GdPictureImaging Imaging1 => _viewer.Imaging;

        [Browsable(false)]
        public FindDialog FindDialog => _findDialog ?? (_findDialog = new FindDialog());

        [Browsable(false)]
        public UltraTab FullTextTab => _fullTextTab;

        public bool FullTextTabVisible { get { return _fullTextTab.Visible; } set { _fullTextTab.Visible = value; } }

        public string DokumentTabName { get { return _docTab.Text; } set { _docTab.Text = value; } }

        public bool ShowPictureToolStrip { get { return pictureToolStrip.Visible; } set { pictureToolStrip.Visible = value; } }

        public bool ToolSaveVisibility { get { return _btnSave.Visible; } set { _btnSave.Visible = value; } }

        /// <summary>There is no separate overview (pan) window; the flag is kept.</summary>
        public bool PanWindowVisible { get; set; }

        public bool ViewerVisible { get { return _multiViewer.Visible; } set { _multiViewer.Visible = value; } }

        /// <summary>The file shown holds several pages (they are listed as thumbnails beside the page).</summary>
        [Browsable(false)]
        public bool IsContainerDocument => _multiViewer.IsContainerDocument;

        public bool EnableTouch { get { return _viewer.EnableTouch; } set { _viewer.EnableTouch = value; } }

        /// <summary>Progress bar shown below the view while long work runs.</summary>
        [Browsable(false)]
        public UltraProgressBar Progressbar
        {
            get { return _progressbar; }
            set
            {
                if (_progressbar != null && Controls.Contains(_progressbar))
                    Controls.Remove(_progressbar);
                _progressbar = value;
                if (_progressbar != null)
                {
                    _progressbar.Dock = DockStyle.Bottom;
                    Controls.Add(_progressbar);
                }
            }
        }

        public bool IsProgressBarPresent() => _progressbar != null;

        /// <summary>An edited page is saved at once.</summary>
        public bool AutoSave { get; set; }
        public bool Zoom { get; set; }
        public bool ZoomMode { get; set; }
        public bool bZoom { get; set; }

        /// <summary>The file shown (full path).</summary>
        public string Filename { get; set; }
        public string CurrentFilename { get; set; } = "";
        /// <summary>Extension of the file shown, upper case without dot (e.g. "TIF").</summary>
        public string Ext { get; set; }
        /// <summary>Extensions (upper case) opened with the program Windows assigns instead of being shown.</summary>
        public List<string> ExternExtensionList { get; set; } = new List<string>();

        /// <summary>The page was edited and not yet saved.</summary>
        [Browsable(false)]
        public bool IsDirty { get; protected set; }

        #endregion

        #region load, save

        public virtual void LoadFile(string fileName)
        {
            UnloadDocument();
            Filename = fileName;
            CurrentFilename = fileName ?? "";
            Ext = string.IsNullOrEmpty(fileName) ? null : Path.GetExtension(fileName).TrimStart('.').ToUpperInvariant();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return;
            if (Ext != null && ExternExtensionList != null && ExternExtensionList.Contains(Ext))
            {
                System.Diagnostics.Process.Start(fileName);
                return;
            }
            if (_viewer.DisplayFromFile(fileName) != GdPictureStatus.OK && IsTextExt(Ext))
            {
                txtOCRText.Text = File.ReadAllText(fileName, System.Text.Encoding.Default);
                _fullTextTab.Selected = true;
                return;
            }
            _docTab.Selected = true;
            ApplyBitonalView();
        }

        static bool IsTextExt(string ext) =>
            new[] { "TXT", "CPP", "H", "CS", "VB", "XML", "HTM", "HTML", "XSD", "CSV" }.Contains(ext);

        /// <summary>Shows the empty start page.</summary>
        public void LoadDefaultStartBmp()
        {
            UnloadDocument();
            using (Bitmap start = new Bitmap(850, 1100))
            {
                using (Graphics g = Graphics.FromImage(start))
                    g.Clear(Color.White);
                _viewer.DisplayFromBitmap(start);
            }
        }

        public void UnloadDocument()
        {
            _highlights.Clear();
            _viewer.CloseDocument();
            Filename = null;
            CurrentFilename = "";
            Ext = null;
            IsDirty = false;
        }

        /// <summary>Lets go of the file shown (the view keeps no lock on it).</summary>
        public void ReleaseFile()
        {
            _viewer.CloseDocument();
        }

        public bool IsPictureLoaded() => _viewer.IsDocumentLoaded;

        /// <summary>Writes the page shown back to its file.</summary>
        public void SaveFile()
        {
            if (!string.IsNullOrEmpty(Filename))
                SaveFileAs(Filename);
        }

        public void SaveFileAs(string path)
        {
            int id = _viewer.GetNativeImage();
            if (id == 0 || string.IsNullOrEmpty(path))
                return;
            GdPictureImaging img = _viewer.Imaging;
            switch (Path.GetExtension(path).ToUpperInvariant())
            {
                case ".TIF":
                case ".TIFF": img.SaveAsTIFF(id, path, TiffCompression.TiffCompressionAUTO); break;
                case ".JPG":
                case ".JPEG": img.SaveAsJPEG(id, path); break;
                case ".PNG": img.SaveAsPNG(id, path); break;
                case ".GIF": img.SaveAsGIF(id, path); break;
                default: img.SaveAsBMP(id, path); break;
            }
            if (path == Filename)
                IsDirty = false;
        }

        #endregion

        #region zoom and tools

        public void FitWidth() => _viewer.ZoomMode = ViewerZoomMode.ZoomModeWidthViewer;
        public void FitHeight() => _viewer.ZoomMode = ViewerZoomMode.ZoomModeHeightViewer;
        /// <summary>Whole page in the view.</summary>
        public void Stretch() => _viewer.ZoomMode = ViewerZoomMode.ZoomModeFitToViewer;
        public void FitNormal() => _viewer.ZoomMode = ViewerZoomMode.ZoomMode100;

        /// <summary>Whole page when it is larger than the view, else original size.</summary>
        public void FitIfLarger()
        {
            Size c = _viewer.ClientSize;
            bool larger = _viewer.PageWidth > c.Width || _viewer.PageHeight > c.Height;
            _viewer.ZoomMode = larger ? ViewerZoomMode.ZoomModeFitToViewer : ViewerZoomMode.ZoomMode100;
        }

        /// <summary>Zooms to the page rectangle (pixels) with a margin (fraction of its size) around it.</summary>
        public void ZoomToRectangle(int x, int y, int w, int h, double margin)
        {
            int mx = (int)(w * margin), my = (int)(h * margin);
            _viewer.ZoomArea(Math.Max(0, x - mx), Math.Max(0, y - my), w + 2 * mx, h + 2 * my);
        }

        public void ToolNone() { SetMouseMode(ViewerMouseMode.MouseModeDefault); }
        public void ToolImageSlide() { SetMouseMode(ViewerMouseMode.MouseModePan); }
        public void ToolZoom() { _viewer.ZoomIn(); }
        /// <summary>The next rectangle drawn with the mouse is zoomed to.</summary>
        public void ToolZoomTo() { SetMouseMode(ViewerMouseMode.MouseModeAreaZooming); _zoomRectTool = true; }
        public void ToolMagnifyGlass() { SetMouseMode(ViewerMouseMode.MouseModeMagnifier); }
        /// <summary>The mouse wheel scrolls the page instead of zooming.</summary>
        public void DisableZoomOnMouseWheel() { _viewer.MouseWheelMode = ViewerMouseWheelMode.MouseWheelModeVerticalScroll; }
        /// <summary>The mouse wheel zooms the page (the default).</summary>
        public void ToolMouseWhellZoom() { _viewer.MouseWheelMode = ViewerMouseWheelMode.MouseWheelModeZoom; }
        /// <summary>Original size (scale 1:1).</summary>
        public void ToolScale() { FitNormal(); }
        /// <summary>There is no separate overview window: switches to moving the page with the mouse.</summary>
        public void PanWindow() { ToolImageSlide(); }

        void SetMouseMode(ViewerMouseMode mode)
        {
            _zoomRectTool = false;
            _viewer.MouseMode = mode;
        }

        public void BeginUpdateRasterImageViewer() { _viewer.LockViewer = true; }
        public void EndUpdateRasterImageViewer() { _viewer.LockViewer = false; _viewer.Redraw(); }

        void Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            if (_zoomRectTool && e.Button == MouseButtons.Left && _viewer.IsDocumentLoaded)
            {
                _drawingRect = true;
                _rectStart = _rectEnd = e.Location;
            }
        }

        void Viewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_drawingRect)
                return;
            _rectEnd = e.Location;
            _viewer.Invalidate();
        }

        void Viewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_drawingRect)
                return;
            _drawingRect = false;
            Rectangle r = ViewerRect();
            _viewer.Invalidate();
            if (r.Width < 4 || r.Height < 4)
                return;
            int x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            _viewer.CoordViewerToDocument(r.Left, r.Top, ref x1, ref y1);
            _viewer.CoordViewerToDocument(r.Right, r.Bottom, ref x2, ref y2);
            _viewer.ZoomArea(x1, y1, x2 - x1, y2 - y1);
        }

        Rectangle ViewerRect() => Rectangle.FromLTRB(Math.Min(_rectStart.X, _rectEnd.X), Math.Min(_rectStart.Y, _rectEnd.Y),
            Math.Max(_rectStart.X, _rectEnd.X), Math.Max(_rectStart.Y, _rectEnd.Y));

        #endregion

        #region highlights

        /// <summary>Marks a page rectangle (pixels x, y, width, height); fill paints it see-through, else only its frame. tag groups marks for DeleteHighlightAreas.</summary>
        public void HighlightArea(int x, int y, int w, int h, Color color, bool fill, string tag = null)
        {
            _highlights.Add(new Highlight { Area = new Rectangle(x, y, w, h), Color = color, Fill = fill, Tag = tag });
            _viewer.Invalidate();
        }

        /// <summary>Removes the marks with the tag, all marks when tag is null.</summary>
        public void DeleteHighlightAreas(string tag = null)
        {
            _highlights.RemoveAll(h => tag == null || h.Tag == tag);
            _viewer.Invalidate();
        }

        void Viewer_UAPaint(object sender, PaintEventArgs e)
        {
            if (_viewer.IsDocumentLoaded)
            {
                int px1 = 0, py1 = 0, px2 = 0, py2 = 0;
                _viewer.CoordDocumentToViewer(0, 0, ref px1, ref py1);
                _viewer.CoordDocumentToViewer(_viewer.PageWidth, _viewer.PageHeight, ref px2, ref py2);
                Rectangle pageRect = Rectangle.FromLTRB(px1, py1, px2, py2);
                Bitmap favorBlack = FavorBlackView(pageRect);
                if (favorBlack != null)
                    e.Graphics.DrawImageUnscaled(favorBlack, pageRect.Location);
                foreach (Highlight h in _highlights)
                {
                    int x1 = 0, y1 = 0, x2 = 0, y2 = 0;
                    _viewer.CoordDocumentToViewer(h.Area.Left, h.Area.Top, ref x1, ref y1);
                    _viewer.CoordDocumentToViewer(h.Area.Right, h.Area.Bottom, ref x2, ref y2);
                    Rectangle r = Rectangle.FromLTRB(x1, y1, x2, y2);
                    if (h.Fill)
                        using (Brush b = new SolidBrush(Color.FromArgb(90, h.Color)))
                            e.Graphics.FillRectangle(b, r);
                    else
                        using (Pen p = new Pen(h.Color, 2))
                            e.Graphics.DrawRectangle(p, r);
                }
            }
            if (_drawingRect)
                using (Pen p = new Pen(Color.Blue) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                    e.Graphics.DrawRectangle(p, ViewerRect());
        }

        #endregion

        #region page edits

        bool MayChangeCoordinates()
        {
            if (!_viewer.IsDocumentLoaded)
                return false;
            CancelEventArgs e = new CancelEventArgs();
            BeforeCoordinatesManipulated?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>Applies an edit of the GdPicture stand-in to the page shown; the page counts as edited when it succeeded.</summary>
        ImageViewerResult Edit(Func<GdPictureImaging, int, GdPictureStatus> edit, bool changesCoordinates)
        {
            if (!_viewer.IsDocumentLoaded)
                return ImageViewerResult.NoImage;
            if (changesCoordinates && !MayChangeCoordinates())
                return ImageViewerResult.Canceled;
            if (edit(_viewer.Imaging, _viewer.GetNativeImage()) != GdPictureStatus.OK)
                return ImageViewerResult.Failed;
            _highlights.Clear();
            ApplyBitonalView();
            _viewer.ZoomMode = _viewer.ZoomMode;  // new page size: scale and scroll again
            _viewer.Redraw();
            IsDirty = true;
            if (AutoSave)
                SaveFile();
            return ImageViewerResult.OK;
        }

        public ImageViewerResult Rotate(RotateFlipType flipType) => Edit((img, id) => img.Rotate(id, flipType), true);
        public void Rotate() { Rot90Right(); }
        public void Rot90Right() { Rotate(RotateFlipType.Rotate90FlipNone); }
        public void Rot90Left() { Rotate(RotateFlipType.Rotate270FlipNone); }
        public void Rot180() { Rotate(RotateFlipType.Rotate180FlipNone); }
        public void Rot270() { Rotate(RotateFlipType.Rotate270FlipNone); }
        public void FlipHorizontal() { Rotate(RotateFlipType.RotateNoneFlipX); }
        public void FlipVertikal() { Rotate(RotateFlipType.RotateNoneFlipY); }
        public void Deskew() { Edit((img, id) => img.AutoDeskew(id), true); }
        public void DeskewExtendend() { Deskew(); }
        /// <summary>Cuts off the white margins.</summary>
        public void AutoTrim() { Edit((img, id) => img.CropWhiteBorders(id), true); }
        /// <summary>Cuts off the black scan borders.</summary>
        public void BorderRemove() { Edit((img, id) => img.CropBlackBorders(id), true); }
        public void Invert() { Edit((img, id) => img.FxNegative(id), false); }
        public void Smooth() { Edit((img, id) => img.FxSmooth(id), false); }
        public void DotRemove() { Edit((img, id) => img.FxBitonalRemoveIsolatedDots2x2(id), false); }
        public void LineRemove() { Edit((img, id) => img.FxBitonaRemoveLinesV3(id), false); }
        public void Convert8Bit() { Edit((img, id) => img.ConvertTo8BppGrayScale(id), false); }

        /// <summary>Halves the page size.</summary>
        public new void Resize()
        {
            Edit((img, id) => img.Resize(id, Math.Max(1, img.GetWidth(id) / 2), Math.Max(1, img.GetHeight(id) / 2),
                System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic), true);
        }

        /// <summary>Spreads the grey values of the page evenly over the full range.</summary>
        public void HistrogrammEqualize() { Edit((img, id) => img.FxHistogramEqualize(id), false); }

        /// <summary>Shears the page horizontally by an angle the user enters.</summary>
        public void ImageShear()
        {
            int[] v = AskValues("Scheren", new[] { "Winkel (Grad)" }, -45, 45, new[] { 10 });
            if (v != null)
                ImageShear(v[0]);
        }

        public ImageViewerResult ImageShear(float angle) => Edit((img, id) => img.Shear(id, angle), true);

        /// <summary>Turns white text on black areas into black text on white.</summary>
        public void InvertedText() { Edit((img, id) => img.FxRemoveInvertedText(id), false); }

        /// <summary>Removes punched holes at the page edges.</summary>
        public void HolePunch() { Edit((img, id) => img.RemoveHolePunch(id), false); }

        /// <summary>The colour reduction (ColorResolution) dithers with an ordered pattern.</summary>
        public void SetDitheringOrdered() { _orderedDither = true; }

        /// <summary>The colour reduction uses the fixed 256-colour palette.</summary>
        public void SetPaletteFixed() { _palette = GdPictureImaging.FixedPalette(); }

        /// <summary>The colour reduction uses the 216-colour web (Netscape) palette.</summary>
        public void SetPaletteNetscape() { _palette = GdPictureImaging.NetscapePalette(); }

        /// <summary>Makes the page a bitonal halftone.</summary>
        public void PrefHalftone() { Edit((img, id) => img.FxHalftone(id), false); }

        /// <summary>Bitonal pages are shown pixel by pixel when scaled.</summary>
        public void PrefBitnormal() { SetBitonalView(BitonalView.Normal); }

        /// <summary>Bitonal pages are shown in grey when scaled down, so thin lines stay visible as grey.</summary>
        public void PrefBitScaleGray() { SetBitonalView(BitonalView.ScaleToGray); }

        /// <summary>Bitonal pages keep every black pixel when scaled down.</summary>
        public void PrefBitfavor() { SetBitonalView(BitonalView.FavorBlack); }

        /// <summary>Reduces the page to the chosen palette (SetPaletteFixed/SetPaletteNetscape), dithered as chosen.</summary>
        public void ColorResolution() { Edit((img, id) => img.ConvertToPalette(id, _palette, _orderedDither), false); }

        /// <summary>Brightens or darkens the page by a percentage the user enters.</summary>
        public void Brightness()
        {
            int[] v = AskValues("Helligkeit", new[] { "Helligkeit (%)" }, -100, 100, new[] { 20 });
            if (v != null)
                Brightness(v[0]);
        }

        public ImageViewerResult Brightness(int percent) => Edit((img, id) => img.SetBrightness(id, percent), false);

        /// <summary>Gamma correction with a value the user enters (hundredths: 100 leaves the page).</summary>
        public void Gamma()
        {
            int[] v = AskValues("Gamma", new[] { "Gamma (1/100)" }, 10, 500, new[] { 150 });
            if (v != null)
                Gamma(v[0]);
        }

        public ImageViewerResult Gamma(int gammaHundredths) => Edit((img, id) => img.SetGammaCorrection(id, gammaHundredths), false);

        /// <summary>Raises or lowers the contrast by a percentage the user enters.</summary>
        public void Contrast()
        {
            int[] v = AskValues("Kontrast", new[] { "Kontrast (%)" }, -100, 100, new[] { 20 });
            if (v != null)
                Contrast(v[0]);
        }

        public ImageViewerResult Contrast(int percent) => Edit((img, id) => img.SetContrast(id, percent), false);

        /// <summary>12-bit colour (16 steps per channel).</summary>
        public void Convert12Bit() { Edit((img, id) => img.ConvertTo12BppRGB(id), false); }

        /// <summary>16-bit colour (RGB 5-6-5).</summary>
        public void Convert16Bit() { Edit((img, id) => img.ConvertTo16BppRGB565(id), false); }

        /// <summary>Marks the pixels of a brightness range the user enters black, all others white.</summary>
        public void IntensityDetect()
        {
            int[] v = AskValues("Intensität erkennen", new[] { "von", "bis" }, 0, 255, new[] { 0, 127 });
            if (v != null)
                IntensityDetect(v[0], v[1]);
        }

        public ImageViewerResult IntensityDetect(int low, int high) => Edit((img, id) => img.FxIntensityDetect(id, low, high), false);

        /// <summary>A small dialog with one number field per label; null when cancelled.</summary>
        int[] AskValues(string title, string[] labels, int min, int max, int[] defaults)
        {
            using (Form dlg = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(260, 40 + 30 * labels.Length) })
            {
                NumericUpDown[] fields = new NumericUpDown[labels.Length];
                for (int i = 0; i < labels.Length; i++)
                {
                    dlg.Controls.Add(new Label { Text = labels[i], Location = new Point(10, 12 + 30 * i), AutoSize = true });
                    fields[i] = new NumericUpDown { Minimum = min, Maximum = max, Value = defaults[i], Location = new Point(130, 10 + 30 * i), Width = 110 };
                    dlg.Controls.Add(fields[i]);
                }
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(80, 10 + 30 * labels.Length) };
                Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(165, 10 + 30 * labels.Length) };
                dlg.Controls.Add(ok);
                dlg.Controls.Add(cancel);
                dlg.AcceptButton = ok;
                dlg.CancelButton = cancel;
                return dlg.ShowDialog(this) == DialogResult.OK ? fields.Select(f => (int)f.Value).ToArray() : null;
            }
        }

        void SetBitonalView(BitonalView view)
        {
            _bitonalView = view;
            ApplyBitonalView();
        }

        /// <summary>Shows a bitonal page as the bitonal preference says (pixel by pixel, or smoothed to grey).</summary>
        void ApplyBitonalView()
        {
            bool bitonal = _viewer.IsDocumentLoaded && _viewer.Imaging.GetBitDepth(_viewer.GetNativeImage()) == 1;
            _viewer.DisplayQuality = bitonal && _bitonalView != BitonalView.ScaleToGray ? DisplayQuality.DisplayQualityLow : DisplayQuality.DisplayQualityBicubicHQ;
            _favorBlackView?.Dispose();
            _favorBlackView = null;
            _viewer.Invalidate();
        }

        /// <summary>
        /// The bitonal page scaled down to the view so that a view pixel is black when any page pixel
        /// it covers is black (the "favour black" preference); null when it does not apply.
        /// </summary>
        Bitmap FavorBlackView(Rectangle pageRect)
        {
            int id = _viewer.GetNativeImage();
            int pw = _viewer.PageWidth, ph = _viewer.PageHeight;
            if (_bitonalView != BitonalView.FavorBlack || id == 0 || pageRect.Width <= 0 || pageRect.Height <= 0
                || pageRect.Width >= pw || _viewer.Imaging.GetBitDepth(id) != 1)
                return null;
            if (_favorBlackView != null && _favorBlackView.Size == pageRect.Size)
                return _favorBlackView;
            _favorBlackView?.Dispose();
            int tw = pageRect.Width, th = pageRect.Height;
            bool[] black = new bool[tw * th];
            using (Bitmap page = new Bitmap(pw, ph, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(page))
                    _viewer.Imaging.DrawGdPictureImage(id, g, new Rectangle(0, 0, pw, ph), System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor);
                System.Drawing.Imaging.BitmapData d = page.LockBits(new Rectangle(0, 0, pw, ph), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                int[] row = new int[pw];
                for (int y = 0; y < ph; y++)
                {
                    System.Runtime.InteropServices.Marshal.Copy(IntPtr.Add(d.Scan0, y * d.Stride), row, 0, pw);
                    int ty = Math.Min(th - 1, (int)((long)y * th / ph));
                    for (int x = 0; x < pw; x++)
                        if ((row[x] & 0xff) < 128)
                            black[ty * tw + Math.Min(tw - 1, (int)((long)x * tw / pw))] = true;
                }
                page.UnlockBits(d);
            }
            _favorBlackView = new Bitmap(tw, th);
            using (Graphics g = Graphics.FromImage(_favorBlackView))
                g.Clear(Color.White);
            for (int i = 0; i < black.Length; i++)
                if (black[i])
                    _favorBlackView.SetPixel(i % tw, i / tw, Color.Black);
            return _favorBlackView;
        }

        #endregion

        #region tabs, help

        /// <summary>Shows the help button of the tool strip.</summary>
        public void SetHelpVisibility(bool visible) { _btnHelp.Visible = visible; }

        /// <summary>The tabs keep their order.</summary>
        public void DisableTabMoving() { _tabMovingDisabled = true; }

        /// <summary>Orders the tabs by their keys joined with ';' (as stored by the OnTabMoved handlers); unknown keys are skipped.</summary>
        public void OrderTabsByTabOrderString(string tabOrder)
        {
            if (string.IsNullOrWhiteSpace(tabOrder))
                return;
            List<UltraTab> ordered = tabOrder.Split(';')
                .Select(k => tabControl.Tabs.FirstOrDefault(t => t.Key == k.Trim()))
                .Where(t => t != null).Distinct().ToList();
            ordered.AddRange(tabControl.Tabs.Where(t => !ordered.Contains(t)).ToList());
            if (ordered.SequenceEqual(tabControl.Tabs))
                return;
            UltraTab selected = tabControl.SelectedTab;
            tabControl.BeginUpdate();
            foreach (UltraTab t in ordered.ToList())
                tabControl.Tabs.Remove(t);
            foreach (UltraTab t in ordered)
                tabControl.Tabs.Add(t);
            tabControl.EndUpdate();
            if (selected != null)
                selected.Selected = true;
        }

        UltraTab TabAt(Point p)
        {
            for (int i = 0; i < tabControl.TabPages.Count; i++)
                if (tabControl.GetTabRect(i).Contains(p))
                    return (tabControl.TabPages[i] as UltraTabPageControl)?.Tab;
            return null;
        }

        /// <summary>Moves a tab (dragged onto another tab's header) to that place and reports the new order.</summary>
        void MoveTab(UltraTab tab, int newIndex)
        {
            if (_tabMovingDisabled || tab == null)
                return;
            tabControl.Tabs.Remove(tab);
            tabControl.Tabs.Insert(Math.Min(newIndex, tabControl.Tabs.Count), tab);
            OnTabMoved?.Invoke(this, new ImageViewerTabMovedEventArgs(tabControl.Tabs.Select(t => t.Key).ToArray()));
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _findDialog?.Dispose();
                _favorBlackView?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
