/*
 * Represents a rectangular annotation layer that a LayerManager hosts and paints over a document
 * view. Geometry is held twice. Apply builds fill and border paths in layer units from Bounds and
 * the pen width. Transform copies them into screen paths through a matrix of scale, rotation and
 * offset. Setters for Bounds, Scale, Rotation and both locations only raise _Redraw, so the work
 * waits for the next OnPaint, which pulls zoom and document offset from the manager, then
 * transforms, then draws. Once wired to a control, the ctrl_ mouse handlers select the layer on
 * press, drag it while _Moving with optional grid snapping and page clamping, and end the drag on
 * release. Hit testing reads the screen paths, so it reflects the last Transform.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UAManagement;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Layer ist die Basisklasse für alle zeichenfähigen Ebenen
    /// </summary>
    public class Layer : IDisposable
    {
        /// <summary>
        /// Exposed through AnnoType; no logic in this class reads it.
        /// </summary>
        private UAManagement.Interfaces.ANNENUM _AnnoType = UAManagement.Interfaces.ANNENUM.GANZESBLATT;
        private bool _IsPersistent = false;
        /// <summary>
        /// Stays -1 and the GUID stays empty until a caller assigns them.
        /// </summary>
        private int _LayerID = -1;
        private string _LayerGUID = "";
        /// <summary>
        /// Owned by the layer: Dispose releases whatever image is held at that moment.
        /// </summary>
        private System.Drawing.Image _BackUpImage;
        /// <summary>
        /// Apply reads this; only ROUNDED_CORNER changes the geometry, and any other value gives
        /// plain rectangles.
        /// </summary>
        private BorderStyle _BorderStyle = BorderStyle.DEFALUT;

        #region protected member

        /// <summary>
        /// GraphicsPath für den Rahmen, bezogen auf das Document
        /// </summary>
        protected GraphicsPath _borderLayerOrigin = new GraphicsPath();
        /// <summary>
        /// GraphicsPath für den Rahmen, bezogen auf den Viewport
        /// </summary>
        protected GraphicsPath _borderLayerScreen = new GraphicsPath();
        /// <summary>
        /// GraphicsPath für die Ebene, bezogen auf das Document
        /// </summary>
        protected GraphicsPath _pathLayerOrigin = new GraphicsPath();
        /// <summary>
        /// GraphicsPath für die Ebene, bezogen auf den Viewport
        /// </summary>
        protected GraphicsPath _pathLayerScreen = new GraphicsPath();
        /// <summary>
        /// Pen zu Zeichnung der Ebene
        /// </summary>
        protected Pen _PenLayer;
        /// <summary>
        /// True, wenn die Ebene neu gezeichnet werden muss.
        /// </summary>
        protected bool _Redraw;
        /// <summary>
        /// Default Cursor
        /// </summary>
        protected Cursor _DefaultCursor = Cursors.Default;
        /// <summary>
        /// Größe der kleinst möglichen Ebene
        /// </summary>
        private Size _LayerMinSize = Size.Empty;
        /// <summary>
        /// Größe der größtmöglichen Ebene
        /// </summary>
        private Size _LayerMaxSize = Size.Empty;
        /// <summary>
        /// Rechteck zur Optimierung der Darstellung.
        /// </summary>
        protected RectangleF _ClipRectangle = new RectangleF();
        /// <summary>
        /// Drehwinkel der Ebene
        /// </summary>
        private float _Rotation;
        /// <summary>
        /// Skalierungsfaktor der Ebene
        /// </summary>
        private float _Scale;
        /// <summary>
        /// Das Rechteck der Ebene
        /// </summary>
        private Rectangle _Bounds;
        /// <summary>
        /// True, falls sich die Bounds seit dem letzten mal geändert haben.
        /// </summary>
        private bool _BoundChanged = true;
        /// <summary>
        /// Position der Ebene bezogen auf das Document.
        /// </summary>
        private Point _LocationDoc;
        /// <summary>
        /// Position der Ebene bezogen auf die Ebene, in welcher die anderen Ebenen eingebettet sind.
        /// </summary>
        private Point _LocationLayer;
        /// <summary>
        /// True, falls die Ebene aufgewählt ist.
        /// </summary>
        private bool _SelectedLayer = false;
        /// <summary>
        /// True, falls die Ebene ein eigene Cursor besitzt.
        /// </summary>
        protected bool _CustomCurserMode = false;
        /// <summary>
        /// Letzte Cursor Position für die Berechnung von Bewegung.
        /// </summary>
        protected Point _LastMouseLocation = new Point();
        /// <summary>
        /// Letzte Grid Position für die Berechnung von Bewegung.
        /// </summary>
        protected Point _LastMouseLocationGrid = new Point();
        /// <summary>
        /// Der LayerManager
        /// </summary>
        private LayerManager _Manager;
        /// <summary>
        /// True falls die Ebene gerade bewegt wird.
        /// </summary>
        private bool _Moving = false;
        /// <summary>
        /// Gates mouse interaction in ctrl_MouseDown and ctrl_MouseMove; Initialize sets it to true
        /// through SetDesignMode.
        /// </summary>
        protected bool _DesignMode = false;
        #endregion

        #region public member
        public UAManagement.Interfaces.ANNENUM AnnoType
        {
            get { return _AnnoType; }
            set
            {
                _AnnoType = value;
            }
        }
        /// <summary>
        /// Gibt an, ob die Ebene persistent ist.
        /// </summary>
        public bool IsPersistent
        {
            get { return _IsPersistent; }
            set
            {
                _IsPersistent = value;
            }
        }

        public int LayerID
        { get { return _LayerID; } set { _LayerID = value; } }

       
        public string LayerGUID { get { return _LayerGUID; } set { _LayerGUID = value; } }

        /// <summary>
        /// Liefert das Sicherungsimage der Annotation
        /// </summary>
        public Image BackUpImage
        {
            // Assigning a new image does not release the previous one; Dispose only releases the
            // image held when it runs.
            get { return _BackUpImage; }
            set
            {
                _BackUpImage = value;
            }
        }
        
        /// <summary>
        /// Changing the style sets no redraw flag, so the new shape appears only when Apply next
        /// runs, which Transform does only after Bounds change.
        /// </summary>
        public BorderStyle BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                _BorderStyle = value;
            }
        }
        /// <summary>
        /// Der PEN zu Zeichnung der Ebene
        /// </summary>
        public Pen PenLayer
        {
            // Apply insets the paths by this pen's Width, and Transform replaces the pen's
            // transform with the layer matrix, so the stroke scales with zoom.
            set
            {
                _PenLayer = value;
            }
            get
            {
                return _PenLayer;
            }
        }
        /// <summary>
        /// GraphicsPath für den Kontainer, bezogen auf das Document
        /// </summary>
        public GraphicsPath PathLayerOrigin { get { return _pathLayerOrigin; } }
        /// <summary>
        /// GraphicsPath für die die Ebene, bezogen auf den Viewport
        /// </summary>
        public GraphicsPath PathLayerScreen { get { return _pathLayerScreen; } }
        /// <summary>
        /// Die Größe der Ebene.
        /// </summary>
        public Rectangle Rectangle
        {
            // Takes the position from LocationLayer and only the size from Bounds, e.g.
            // LocationLayer (10,20) with Bounds (0,0,50,30) gives (10,20,50,30).
            get { return new Rectangle(LocationLayer.X, this.LocationLayer.Y, Bounds.Width, Bounds.Height); }
        }
        /// <summary>
        /// Transparenz der Ebene
        /// </summary>
        public int Alpha
        {
            get { return _Alpha; }
            set
            {
                // SetAlpha runs before _Alpha is stored, so an override can still read the
                // previous value from the field.
                SetAlpha(value);
                _Alpha = value;
            }
        }

        protected virtual void SetAlpha(int value)
        {
            // Keeps the RGB and replaces only the alpha; Color.FromArgb throws ArgumentException
            // for values outside 0..255.
            _PenLayer.Color = Color.FromArgb(value, _PenLayer.Color);
        }

        /// <summary>
        /// Only controls whether Draw strokes the border; unlike Visible it does not invalidate.
        /// </summary>
        public bool VisibleLayer
        {
            get { return _VisibleLayer; }
            set { _VisibleLayer = value; }
        }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                // Invalidate calls Manager.Invalidate, so this setter throws
                // NullReferenceException while Manager is null.
                _Visible = value;
                SetVisible(value);
                Invalidate();
            }
        }
        /// <summary>
        /// Liefert die minimale Größe der Ebene.
        /// </summary>
        public Size LayerMinSize
        {
            // Size.Empty means no lower limit in ValidateBounds.
            get { return this._LayerMinSize; }
            set { this._LayerMinSize = value; }
        }
        /// <summary>
        /// Liefert die maximale Größe der Ebene.
        /// </summary>
        public Size LayerMaxSize
        {
            // Size.Empty means no upper limit in ValidateBounds.
            get { return this._LayerMaxSize; }
            set { this._LayerMaxSize = value; }
        }

        #endregion public member
        #region events
        /// <summary>
        /// Raised at the end of each Transform that actually rebuilt the screen paths.
        /// </summary>
        public event LayerTransformedEventHandler LayerTransformed;
        public event LayerSelectedEventHandler LayerSelected;
        public event EventHandler<EventArgs> LayerSelectionChanged;
        public event LayerMouseDoubleClickEventHandler LayerMouseDoubleClick;
        public event LayerMouseUpEventHandler LayerMouseUp;
        public event LayerLocationLayerChangedEventHandler LayerLocationLayerChanged;
        /// <summary>
        /// Raised from the Bounds setter with the new bounds, only when the value changed.
        /// </summary>
        public event LayerBoundsChangedEventHandler LayerBoundsChanged;

        #endregion events
        #region methods

        public virtual void Invalidate()
        {
            // Uses the screen path from the last Transform, so after a move the clip rectangle can
            // lag until the next paint rebuilds it.
            this.CalcClipRectangle();
            this.Manager.Invalidate();
        }

        protected virtual void CalcClipRectangle()
        {
            // An empty path yields an empty rectangle here.
            _ClipRectangle = this._pathLayerScreen.GetBounds();
        }

        /// <summary>
        /// Builds a 1x1 layer with no manager; Manager must be assigned before Invalidate,
        /// PageWidth, PageHeight or OnPaint are used.
        /// </summary>
        public Layer()
        {
            Rectangle bounds = new Rectangle(0, 0, 1, 1);
            Initialize(bounds);
        }

        public Layer(LayerManager manager, Rectangle bounds)
        {
            bounds = Initialize(manager, bounds);
        }

        /// <summary>
        /// The manager learns of the layer before Manager is stored. Being virtual and called from
        /// a constructor, a derived override runs before the derived constructor body. The bounds
        /// come back unchanged.
        /// </summary>
        public virtual Rectangle Initialize(LayerManager manager, Rectangle bounds)
        {
            manager.AddLayer(this);
            this.Manager = manager;
            Initialize(bounds);
            return bounds;
        }

        /// <summary>
        /// Leaves Manager null, like the parameterless constructor.
        /// </summary>
        public Layer(UserControl ctrl, Rectangle bounds)
        {
            Initialize(bounds);
        }

        protected void Initialize(Rectangle bounds)
        {
            // During construction no handlers are attached yet, so LayerBoundsChanged has no
            // listeners here.
            this.Bounds = bounds;
            // A 1-pixel black pen with alpha 100; Alpha keeps reporting 255 because _Alpha is not
            // touched.
            _PenLayer = new Pen(Color.FromArgb(100,0,0,0), 1.0f);
            // The position goes to LocationLayer while Bounds keep their own X and Y, which
            // Rectangle and Apply ignore.
            this.LocationLayer = new Point(bounds.X, bounds.Y);
            this.LocationDoc = new Point(0, 0);
            // _Scale starts at 0, so this always counts as a change and calls the virtual
            // OnScaleChaged during construction.
            this.Scale = 1.0f;
            // Goes through the virtual SetDesignMode, so overrides run during construction as
            // well.
            this.DesignMode = true;
        }

        /// <summary>
        /// Releases only the backup image; the pen and the paths are left to the garbage collector.
        /// </summary>
        public virtual void Dispose()
        {
            if (_BackUpImage != null)
            {
                _BackUpImage.Dispose();
                _BackUpImage = null;
            }
        }

        /// <summary>
        /// Hook for subclasses, called from the Visible setter before Invalidate.
        /// </summary>
        protected virtual void SetVisible(bool value)
        {
        }
        #region Control
        
        #region public properties

        

        /// <summary>
        /// Der Drehwinkel für die Ebene
        /// </summary>
        public float Rotation
        {
            get { return this._Rotation; }
            set
            {
                // Sets _Redraw but not _BoundChanged, so Transform rebuilds only the matrix and
                // reuses the existing layer paths.
                if (this._Rotation != value)
                {
                    this._Rotation = value;
                    this._Redraw = true;
                }
            }
        }

        /// <summary>
        /// Starts fully opaque; ctrl_MouseMove drops it to 100 during a drag, and mouse up or
        /// deselecting restores 255.
        /// </summary>
        private int _Alpha = 255;
        protected bool _VisibleLayer = true;
        protected bool _Visible = true;
        /// <summary>
        /// Public field holding the cursor that UpdateCursor last pushed to the manager.
        /// </summary>
        public Cursor _CursorLayer = Cursors.Default;
        /// <summary>
        /// Der Skalierungsfaktor für die Ebene
        /// </summary>
        public float Scale {
            get { return this._Scale; }
            set
            {
                // Only a real change flags a redraw and calls OnScaleChaged, so UpdateScreenState
                // on every paint costs nothing at a steady zoom.
                if (this._Scale != value)
                {
                    this._Scale = value;
                    this._Redraw = true;
                    OnScaleChaged();
                }
            }
        }

        /// <summary>
        /// Hook for subclasses, called after the new scale is stored.
        /// </summary>
        public virtual void OnScaleChaged()
        {
        }

        /// <summary>
        /// Die Bounds für die Ebene
        /// </summary>
        public Rectangle Bounds
        {
            get { return this._Bounds; }
            set
            {
                if (this._Bounds != value)
                {
                    this._Bounds = value;
                    // This flag alone makes Transform rerun Apply; location, scale or rotation
                    // changes reuse the existing layer paths.
                    this._BoundChanged = true;
                    this._Redraw = true;
                    if (LayerBoundsChanged != null)
                    {
                        LayerBoundsChanged(this, this._Bounds);
                    }
                }
            }
        }

        public Point LocationDoc
        {
            // Screen-pixel offset of the document; Transform adds it unscaled.
            get { return _LocationDoc; }
            set
            {
                if (_LocationDoc != value)
                {
                    _LocationDoc = value;
                    _Redraw = true;
                }
            }
        }

        /// <summary>
        /// Die Position der Layer bezogen auf die Drawing Fläche
        /// </summary>
        public Point LocationLayer
        {
            // Layer position in page units; Transform multiplies it by Scale before adding
            // LocationDoc.
            get { return _LocationLayer; }
            set
            {
                if (_LocationLayer != value)
                {
                    _LocationLayer = value;
                    _Redraw = true;
                    if (LayerLocationLayerChanged != null) LayerLocationLayerChanged(this, this._LocationLayer);
                }
            }
        }

        /// <summary>
        /// True falls die Ebene aufgewählt ist.
        /// </summary>
        public bool Selected
        {
            get { return this._SelectedLayer; }
            set
            {
                // Raises LayerSelected only when selecting; & evaluates both operands, which here
                // has the same result as &&.
                if (LayerSelected != null & value)
                {
                    LayerSelected();
                }

                // No change check guards this setter, so setting the same value again still raises
                // both events and invalidates.
                SetSelect(value);

                if (LayerSelectionChanged != null)
                {
                    LayerSelectionChanged(this, new EventArgs());
                }
                this.Invalidate();
                if (!value)
                {
                    // Dropping the selection restores full opacity, which covers a drag that
                    // lowered Alpha and ended without mouse up.
                    this.Alpha = 255;
                }
            }
        }

        protected virtual void SetSelect(bool value)
        {
            this._SelectedLayer = value;
        }
        /// <summary>
        /// True falls die Ebene ihren eigenen Cursor besitzt.
        /// </summary>
        public bool CustomCurserMode
        {
            get { return this._CustomCurserMode; }
            set { this._CustomCurserMode = value; }
        }
        /// <summary>
        /// Liefert den assozierten Manager.
        /// </summary>
        public LayerManager Manager
        {
            get { return this._Manager; }
            set { this._Manager = value; }
        }
        /// <summary>
        /// Liefert oder setzt die Breite der Einbettenden Ebenen.
        /// </summary>
        public int PageWidth
        {
            // Page size in layer units, held by the manager and shared by every layer; it bounds
            // dragging, ValidateBounds and SetNewLayerLocation.
            get { return Manager.PageWidth; }
            set { Manager.PageWidth = value; }
        }
        /// <summary>
        /// Liefert oder setzt die Höhe der Einbettenden Ebenen.
        /// </summary>
        public int PageHeight
        {
            get { return Manager.PageHeight; }
            set { Manager.PageHeight = value; }
        }
        /// <summary>
        /// Liefert oder setzt den Bewegungszustand
        /// </summary>
        public bool Moving
        {
            get { return this._Moving; }
            set { this._Moving = value; }
        }
        /// <summary>
        /// Liefert oder setzt den DesignMode
        /// </summary>
        public bool DesignMode
        {
            get { return _DesignMode; }
            set { SetDesignMode(value); }
        }

        /// <summary>
        /// Virtual so subclasses can react; the base only stores the value.
        /// </summary>
        public virtual void SetDesignMode(bool value)
        {
            _DesignMode = value;
        }

        #endregion public properties

        #region protected methods
        /// <summary>
        /// Die Methode zeichnet im übergebenen Graphics mit einem PEN ein angegebenes
        /// RoundedRectangle.
        /// </summary>
        /// <param name="graphics">Das Graphics in welchen gezeichnet werden soll</param>
        /// <param name="pen">Der Stift welcher verwendet wird.</param>
        /// <param name="bounds">Die Bounds des Rechtecks.</param>
        /// <param name="cornerRadius">Der Verrundungsradius in Pixel.</param>
        public static void DrawRoundedRectangle(Graphics graphics, Pen pen, Rectangle bounds, int cornerRadius)
        {
            // Throws for a null graphics or pen; the temporary path is disposed by the using
            // block.
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }
            if (pen == null)
            {
                throw new ArgumentNullException("pen");
            }

            using (GraphicsPath path = RoundedRect(bounds, cornerRadius))
            {
                graphics.DrawPath(pen, path);
            }
        }
        /// <summary>
        /// Die Methode erzeugt ein RoundedRectangle GraphicsPath mit den übergebenen  Bounds und
        /// dem angegebenen Radius.
        /// </summary>
        /// <param name="bounds">Die Bounds für die Konstruktion.</param>
        /// <param name="radius">Der Verrundungsradius in Pixel.</param>
        public static GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            // Example: bounds (0,0,100,60) with radius 10 gives a 20x20 arc square placed in turn
            // at (0,0), (80,0), (80,40) and (0,40).
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // A zero radius adds no arcs and falls back to a plain rectangle. The caller owns and
            // must dispose the returned path.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            // Consecutive arcs in one figure are joined by straight lines, which form the top,
            // right and bottom edges.
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            // Closing the figure adds the left edge back to the start of the first arc.
            path.CloseFigure();
            return path;
        }
        /// <summary>
        /// Die Methode zeichnet mit den übergeben Werten ein RoundedRectangle.
        /// </summary>
        /// <param name="graphics">Das Graphics in welchen gezeichnet werden soll</param>
        /// <param name="brush">Die Brush welche zur Zeichnung verwendet werden soll.</param>
        /// <param name="bounds">Die Bounds in welchen das Rechteck gezeichnet werden soll.</param>
        /// <param name="cornerRadius">Der Verrundungsradius in Pixel.</param>
        public static void FillRoundedRectangle(Graphics graphics, Brush brush, Rectangle bounds, int cornerRadius)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }
            if (brush == null)
            {
                throw new ArgumentNullException("brush");
            }

            // Throws for a null graphics or brush; the path lives only for the fill.
            using (GraphicsPath path = RoundedRect(bounds, cornerRadius))
            {
                graphics.FillPath(brush, path);
            }
        }

        #endregion protected methods
        #region top layer
        /// <summary>
        /// Shared by all layers; a 4-pixel pen lets Hit accept points within about 2 pixels on
        /// either side of the outline.
        /// </summary>
        private static Pen _HitTestPen = new Pen(Brushes.Black, 4f);
        #endregion top layer
        #region EventHandler

        public delegate void LayerTransformedEventHandler();
        public delegate void LayerSelectedEventHandler();
        public delegate void LayerBoundsChangedEventHandler(object sender, Rectangle rect);
        public delegate void LayerLocationLayerChangedEventHandler(object sender, Point p);
        public delegate void LayerMouseDoubleClickEventHandler(object sender, MouseEventArgs e);
        public delegate void LayerMouseUpEventHandler(object sender, MouseEventArgs e);

        public virtual void _Control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RectangleF r = _pathLayerScreen.GetBounds();

            // Uses the virtual Contains, so subclasses can widen the area that accepts double
            // clicks.
            if (this.Contains(e.Location) == true)
            {
                this.Layer_MouseDoubleClick(sender, e);
            }
        }

        public virtual void Layer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (LayerMouseDoubleClick != null)
            {
                // Passes on the original sender, not this layer.
                LayerMouseDoubleClick(sender, e);
            }
        }


        #endregion EventHandler
        #endregion
        #endregion methods
        #region new Methods

        public bool SetNewLayerShape(Point newLocation, Size newSize)
        {
            Point location2 = newLocation;
            Size size2 = newSize;
            // Validation is done on copies with keepRatio off; if any value would change, the
            // request is rejected and the layer keeps its shape. Example: PageWidth 500, X 450,
            // width 100 shrinks to width 50, so false is returned.
            ValidateBounds(ref location2, ref size2, false);

            if (!(location2.Equals(newLocation) && size2.Equals(newSize)))
            {
                return false;
            }

            // Bounds always sit at (0,0); the position lives only in LocationLayer.
            Bounds = new Rectangle(0, 0, newSize.Width, newSize.Height);

            if (new Size(Bounds.Width, Bounds.Height) == newSize)
            {
                // LocationLayer changes after Bounds, so LayerBoundsChanged handlers still see the
                // old location.
                this.LocationLayer = newLocation;
            }
            return true;
        }

        protected void ValidateBounds(ref Point newLocation, ref Size newSize, Boolean keepRatio)
        {
            // Kept so keepRatio can tell whether any clamp changed the size.
            Size oldSize = newSize;

            // Clamping happens in order min size, max size, then page edges, so the page limits
            // win over LayerMinSize.
            if (!this.LayerMinSize.IsEmpty)
            {
                if (newSize.Height < this.LayerMinSize.Height)
                {
                    newSize.Height = this.LayerMinSize.Height;
                }

                if (newSize.Width < this.LayerMinSize.Width)
                {
                    newSize.Width = this.LayerMinSize.Width;
                }
            }

            if (!this.LayerMaxSize.IsEmpty)
            {
                if (newSize.Height > this.LayerMaxSize.Height)
                {
                    newSize.Height = this.LayerMaxSize.Height;
                }
                if (newSize.Width > this.LayerMaxSize.Width)
                {
                    newSize.Width = this.LayerMaxSize.Width;
                }
            }

            // A negative X snaps to 0 and discards the requested width in favour of the current
            // Bounds width.
            if (newLocation.X < 0)
            {
                newLocation.X = 0;
                newSize.Width = this.Bounds.Width;
            }
            else if (newLocation.X + newSize.Width > this.PageWidth)
            {
                // Shrinks the width so the right edge meets the page, e.g. PageWidth 500, X 420,
                // width 100 gives width 80.
                newSize.Width = Convert.ToInt32(this.PageWidth - newLocation.X);
            }

            if (newLocation.Y < 0)
            {
                newLocation.Y = 0;
                newSize.Height = this.Bounds.Height;
            }
            else if (newLocation.Y + newSize.Height > this.PageHeight)
            {
                newSize.Height = Convert.ToInt32(this.PageHeight - newLocation.Y);
            }

            // If any clamp changed the size, the whole size reverts to the current Bounds size
            // rather than being scaled proportionally.
            if (keepRatio)
            {
                if ((oldSize.Width - newSize.Width != 0) || (oldSize.Height - newSize.Height != 0))
                {
                    // keep the initial ratio
                    newSize = this.Bounds.Size;
                }
            }
        }

        #endregion New Methods
        #region Newer Methods

        public void _Control_Rotation(RotateFlipType Rotation)
        {
        }

        public virtual void UpdateCursor(MouseEventArgs e)
        {

            // Tests the fill path only, so the move cursor appears exactly where ctrl_MouseDown
            // would start a drag.
            if ((this.ContainsLayer(e.Location) == true))
            {
                // The manager's cursor is only assigned on a change, not on every mouse move.
                if (this._CursorLayer != Cursors.SizeAll)
                {
                    this._DefaultCursor = Cursors.Default;
                    this._CursorLayer = Cursors.SizeAll;
                    this.Manager.CtrlCursor = this._CursorLayer;
                    return;
                }
            }
            else
            {
                // Compares against _DefaultCursor but always assigns Cursors.Default.
                if (this._CursorLayer != this._DefaultCursor)
                {
                    this._CursorLayer = Cursors.Default;
                    this.Manager.CtrlCursor = this._CursorLayer;
                }
            }
        }

        public virtual void ctrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (DesignMode == false) return;
            if (this.Selected == false) return;
            if (this.Visible == false) return;

            // The cursor is updated even when no drag is in progress.
            UpdateCursor(e);
            Point mouseLocation = e.Location;

            if (this._Moving == true)
            {
                // Drawn translucent while dragging; ctrl_MouseUp restores 255.
                this.Alpha = 100;
                // Layer-unit size of the fill path, which is Bounds inset by the pen width, used
                // below to keep the layer inside the page.
                RectangleF r = this._pathLayerOrigin.GetBounds();
                Point newPoint = this._LocationLayer;

                if (this.Manager.EnableGrid == true)
                {
                    int X, Y;
                    // Screen delta from the grid anchor turned into page units, e.g. Scale 2,
                    // anchor 100, e.X 130 gives X = 15.
                    X = Convert.ToInt32(((e.X) - this._LastMouseLocationGrid.X) / this._Scale);
                    Y = Convert.ToInt32(((e.Y) - this._LastMouseLocationGrid.Y) / this._Scale);
                    
                    // A negative delta gets GridSize-1 added before the point goes to the
                    // manager's TransformToGrid.
                    int offX = X < 0 ? Manager.GridSize-1 : 0;
                    int offY = Y < 0 ? Manager.GridSize-1 : 0;

                    Point p = this.Manager.TransformToGrid(new Point(newPoint.X + X+offX, newPoint.Y + Y+offY));

                    int iX = p.X;
                    int iY = p.Y;

                    // The anchor moves only on an axis whose snapped position changed, so small
                    // motions add up until they cross a grid step.
                    if (iX != newPoint.X)
                    {
                        newPoint.X = iX;
                        this._LastMouseLocationGrid.X = e.X;
                    }
                    if (iY != newPoint.Y)
                    {
                        newPoint.Y = iY;
                        this._LastMouseLocationGrid.Y = e.Y;
                    }
                }
                else
                {
                    // Convert.ToInt32 rounds half to even: at Scale 2 a 1-pixel move gives 0.5,
                    // which rounds to 0, so the layer stays put and the anchor below does not
                    // advance.
                    int dX = Convert.ToInt32(((e.X) - this._LastMouseLocation.X) / this._Scale);
                    int dY = Convert.ToInt32(((e.Y) - this._LastMouseLocation.Y) / this._Scale);
                    newPoint.X += dX;
                    newPoint.Y += dY;
                    // The part of the mouse offset that has not moved the layer yet is kept for the next step.
                    mouseLocation = new Point(this._LastMouseLocation.X + Convert.ToInt32(dX * this._Scale), this._LastMouseLocation.Y + Convert.ToInt32(dY * this._Scale));
                }
                // Right and bottom edges are clamped first, then left and top, so a layer wider
                // than the page ends up at 0.
                if ((newPoint.X + r.Width) > this.PageWidth)
                {
                    newPoint.X = Convert.ToInt32(this.PageWidth - r.Width);
                }
                if (newPoint.X < 0) { newPoint.X = 0; }

                if ((newPoint.Y + r.Height) > this.PageHeight)
                { 
                    newPoint.Y = Convert.ToInt32(this.PageHeight - r.Height);
                }

                if (newPoint.Y < 0) { newPoint.Y = 0; }

                // Raises LayerLocationLayerChanged when the position really changed.
                this.LocationLayer = newPoint;
                this._Redraw = true;
                this.Invalidate();
            }
            else
            {
                // Without a drag, the grid anchor follows the pointer so the next drag measures
                // from where it begins.
                this._LastMouseLocationGrid = e.Location;
            }
            this._LastMouseLocation = mouseLocation;
        }

        public virtual void ctrl_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any drag whether or not DesignMode is on.
            this._Moving = false;
            

            // Uses the Alpha setter, which needs _PenLayer to exist.
            this.Alpha = 255;
            this.Invalidate();
            // Forwards only releases inside the virtual Contains area.
            if (this.Contains(e.Location) == true)
            {
                this.Layer_MouseUp(sender, e);
            }
        }

        public virtual void Layer_MouseUp(object sender, MouseEventArgs e)
        {
            if (LayerMouseUp != null)
            {
                LayerMouseUp(sender, e);
            }
        }

        public virtual void ctrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (_DesignMode == false) return;
            if (Visible == false) return;

            RectangleF r = _pathLayerScreen.GetBounds();
            // Contains may be wider than the fill path in subclasses; such a click selects without
            // starting a drag.
            if (this.Contains(e.Location) == true && DesignMode == true)
            {
                if (ContainsLayer(e.Location) == true)
                {
                    _Moving = true;
                }
                
                Selected = true;
            }
            else
            {
                // Every click outside the layer deselects it and raises the selection events.
                Selected = false;
            }
            // Both anchors start at the press point, so the first move measures from there.
            _LastMouseLocation = e.Location;
            _LastMouseLocationGrid = e.Location;
        }

        public virtual void OnPaint(PaintEventArgs e)
        {
            // Zoom values outside (0, 3] skip painting entirely, including the screen path update.
            if (Manager.Zoom <= 0 || Manager.Zoom > 3)
            {
                return;
            }
            this.UpdateScreenState();

            // Runs even for an invisible layer, so the hit-test paths still follow zoom and
            // scrolling.
            this.Transform();

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            
            if (_Visible == true)
            {
                this.Draw(e.Graphics);
            }
        }



        public bool Hit(Point pt)
        {
            // Tests the outline with the 4-pixel pen rather than the area inside.
            return _pathLayerScreen.IsOutlineVisible(pt, _HitTestPen);
        }

        public virtual bool Contains(Point pt)
        {
            // Virtual so subclasses can widen the clickable area; the base equals ContainsLayer.
            return ContainsLayer(pt);
        }

        public bool ContainsLayer(Point pt)
        {
            // Tests the filled interior of the screen path from the last Transform.
            return _pathLayerScreen.IsVisible(pt);
        }
        /// <summary>
        /// Wendet Drehung und Skalierung auf die Linien für die Zeichnung an.
        /// </summary>
        public virtual void Apply()
        {
            this._pathLayerOrigin = new GraphicsPath();
            // The fill path is inset by the full pen width on every side, e.g. Bounds 100x60 with
            // pen 1 gives (1,1,98,58).
            Rectangle bds = new Rectangle((int)this._PenLayer.Width, (int)this._PenLayer.Width, (int)(this._Bounds.Width - this._PenLayer.Width * 2), (int)(this._Bounds.Height - this._PenLayer.Width * 2));

            //
            // Zeichne das Rechteck für die Ebene, bezogen auf das Document. Nie angezeigt nur intern verwendet.
            this._borderLayerOrigin= new GraphicsPath();

            // The border is inset by half the pen width with integer division, so pen 1 gives
            // (0,0,99,59).
            Rectangle bds2 = new Rectangle((int)this._PenLayer.Width/2, (int)this._PenLayer.Width / 2, (int)(this._Bounds.Width - this._PenLayer.Width), (int)(this._Bounds.Height - this._PenLayer.Width));
            //
            // Zeichne das Rechteck für den Border, bezogen auf das Document. Nie angezeigt nur intern verwendet.
            //
            if (this._BorderStyle == BorderStyle.ROUNDED_CORNER)
            {
                // Both paths share one radius from the border's smaller side: a third of it,
                // capped at 100 and at least 1, e.g. 59 gives 19.
                int minPixel=Math.Min(bds2.Height, bds2.Width);
                this._borderLayerOrigin.AddPath(RoundedRect(bds2, Math.Max(Math.Min(100, minPixel / 3), 1)), false);
                this._pathLayerOrigin.AddPath(RoundedRect(bds, Math.Max(Math.Min(100, minPixel / 3), 1)), false);
            }
            else
            {
                this._borderLayerOrigin.AddRectangle(bds2);
                this._pathLayerOrigin.AddRectangle(bds);
            }
        }
        /// <summary>
        /// Bringt den Path in die Transformation und zeichnet diesen neu.
        /// </summary>
        public virtual void Transform()
        {
            // Skips all work while nothing has changed since the last Transform.
            if (!this._Redraw) return;
            if (this._BoundChanged) this.Apply();

            // A new matrix each time; the pen gets the same matrix so its stroke width scales with
            // zoom.
            Matrix mat = new Matrix();
            this.Transform(mat);
            // The screen paths are fresh clones, so the layer-unit paths are never changed by the
            // transform.
            this._pathLayerScreen = (GraphicsPath)this._pathLayerOrigin.Clone();
            this._pathLayerScreen.Transform(mat);
            this._PenLayer.ResetTransform();
            this._PenLayer.MultiplyTransform(mat);
            this._borderLayerScreen = (GraphicsPath)this._borderLayerOrigin.Clone();
            this._borderLayerScreen.Transform(mat);
            
            this._Redraw = false;
            this._BoundChanged = false;
            if (this.LayerTransformed != null) LayerTransformed();
        }
        /// <summary>
        /// Applies the layer's current matrix to any path, for geometry kept outside the built-in
        /// paths.
        /// </summary>
        public virtual void Transform(ref GraphicsPath path)
        {
            Matrix mat = new Matrix();
            this.Transform(mat);
            path.Transform(mat);
        }
        public virtual void Transform(Matrix mat)
        {
            // All steps use Append, so a point is scaled, then rotated, then moved.
            Zoom(this._Scale, mat);
            Rotate(this._Rotation, mat);
            // Example: Scale 2, LocationDoc (30,40), LocationLayer (10,5) gives an offset of
            // (50,50); with no rotation, path point (100,0) lands at (250,50).
            int x = Convert.ToInt32(this._LocationDoc.X + this._LocationLayer.X * this._Scale);
            int y = Convert.ToInt32(this._LocationDoc.Y + this._LocationLayer.Y * this._Scale);
            Move(x, y, mat);
        }

        protected virtual void Move(int deltaX, int deltaY, Matrix mat)
        {
            mat.Translate(deltaX, deltaY, MatrixOrder.Append);
        }

        protected virtual void Zoom(float faktor, Matrix mat)
        {
            // Writes the field directly, so no redraw flag and no OnScaleChaged are raised.
            this._Scale = faktor;
            mat.Scale(faktor, faktor, MatrixOrder.Append);
        }

        protected virtual void Rotate(float angle, Matrix mat)
        {
            this._Rotation = angle;
            Point point = new Point();
            point.X = Convert.ToInt32(0);
            point.Y = Convert.ToInt32(0);
            // C# remainder keeps the sign: 370 becomes 10, while -30 stays -30.
            angle = angle % 360;
            // Rotation is about the layer's own origin, before the offset is applied.
            mat.RotateAt(angle, point, MatrixOrder.Append);
        }

        #endregion Newer Methods
        #region New Newer Methods

        public bool SetNewLayerLocation(Point newClientPoint)
        {
            // Scale and LocationDoc are refreshed even if the point is rejected below.
            Scale = (float)Manager.Zoom;
            this.LocationDoc = new Point(Manager.DocumentPosX, Manager.DocumentPosY);

            // Example: Zoom 2, document offset (30,40), client point (130,140) gives (50,50). The
            // int cast truncates toward zero, so a point just left of or above the document still
            // yields 0.
            Point p = new Point((int)((newClientPoint.X - this.LocationDoc.X) / this.Scale),
                                     (int)((newClientPoint.Y - this.LocationDoc.Y) / this.Scale));

            // Both page edges themselves are accepted as positions.
            if (p.X < 0 || p.X > this.PageWidth || p.Y < 0 || p.Y > this.PageHeight)
            {
                return false;
            }

            this.LocationLayer = p;
            return true;
        }

        public virtual void Draw(Graphics g)
        {
            if (this.VisibleLayer == true)
            {
                // Strokes the border path, not the fill path; with VisibleLayer false nothing is
                // drawn.
                g.DrawPath(_PenLayer, this._borderLayerScreen);
            }
        }

        public void UpdateScreenState()
        {
            // The setters flag a redraw only on a real change, so calling this on every paint is
            // cheap.
            this.Scale = (float)Manager.Zoom;
            this.LocationDoc = new Point(this.Manager.DocumentPosX, this.Manager.DocumentPosY);
        }

        #endregion New Newer Methods

        /// <summary>
        /// Hook for subclasses to fill a context menu entry; the base adds nothing.
        /// </summary>
        public virtual void GetMenue(ref ToolStripMenuItem item)
        {
        }
    }
}
