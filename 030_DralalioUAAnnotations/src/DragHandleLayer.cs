/*
 * Adds resize handles to a layer and resizes it by dragging them. When the layer is in design mode
 * and selected, Draw paints a dashed border with eight grab handles, or in touch mode a thick blue
 * dashed border and a 50x50 image at the bottom-right corner. GetCursorAtPosition hit-tests the
 * pointer against those areas and stores the result in _Direction and _CursorDragHandle. On mouse
 * down over a handle, BeginDragging records the pointer. Each mouse move then calls Dragging,
 * which turns the pointer delta into new bounds through CalcNewBound, applies size limits, and
 * moves the layer. Mouse up calls EndDragging, which ends the drag and restores full opacity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using UAManagement.Interfaces;
using Dralalio.UAAnnotations.Properties;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Resize behaviour sits on top of BackgroundLayer's own select, move and draw handling; every
    /// mouse override here falls back to the base handler when no resize is in progress.
    /// </summary>
    public class DragHandleLayer : BackgroundLayer
    {

        /// <summary>
        /// Used for the size of the drawn handle squares and for the hit margin in
        /// ContainsDragHandle; GetCursorAtPosition uses the literals 7 and 3 instead, so its hit
        /// areas do not follow this constant.
        /// </summary>
        private const int DRAG_HANDLE_SIZE = 7;

        #region DragHandle
        /// <summary>
        /// Compass position of the handle being hovered or dragged; None means the pointer is not
        /// over any handle.
        /// </summary>
        public enum Direction
        {
            NW,
            N,
            NE,
            W,
            E,
            SW,
            S,
            SE,
            None
        }

        /// <summary>
        /// new Direction() is the enum's zero value, NW, so the field reads NW until the first hit
        /// test overwrites it.
        /// </summary>
        private Direction _Direction = new Direction();

        public Direction DragDirection
        {
            get { return _Direction; }
            set { _Direction = value; }
        }

        private Cursor _CursorDragHandle;

        public Cursor CursorDragHandle
        {
            get { return _CursorDragHandle; }
            set { _CursorDragHandle = value; }
        }

        public bool _VisibleDragHandle = true;

        private bool _TouchDragMode = false;

        Image _TouchDragHandleImage = null;
        /// <summary>
        /// Setting this to true loads the touch handle image on first use; the image is kept when
        /// touch mode is switched off again.
        /// </summary>
        public bool TouchDragMode
        {
            get { return _TouchDragMode; }
            set
            {
                if (value && _TouchDragHandleImage == null)
                {
                    _TouchDragHandleImage = Resources.drag3_50x50;
                }
                _TouchDragMode = value;
            }
        }

        private bool _KeepRatio = false;

        /// <summary>
        /// While set, GetCursorAtPosition maps every handle to SE, and Dragging scales width and
        /// height together.
        /// </summary>
        public bool KeepRatio
        {
            get { return _KeepRatio; }
            set { _KeepRatio = value; }
        }

        /// <summary>
        /// True between BeginDragging and EndDragging; while it is set, mouse moves resize the
        /// layer instead of reaching the base handler.
        /// </summary>
        private bool _Dragging = false;

        public bool DraggingMode
        {
            get { return _Dragging; }
            set { _Dragging = value; }
        }

        private Color _BorderColor;

        public Color BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; }
        }

        private int _MinSize;

        public bool VisibleDragHandle
        {
            get { return _VisibleDragHandle; }
            set { _VisibleDragHandle = value; }
        }

        public virtual int MinSize
        {
            get { return _MinSize; }
            set { _MinSize = value; }
        }

        #endregion

        #region ExtendedImageHandler
        /// <summary>
        /// The int.MinValue and int.MaxValue defaults mean no limit. These four limits are checked
        /// only when cross dragging is off.
        /// </summary>
        private int _MinWidth = int.MinValue;
        private int _MinHeight = int.MinValue;
        private int _MaxWidth = int.MaxValue;
        private int _MaxHeight = int.MaxValue;

        public virtual int MinWidth { get { return _MinWidth; } set { _MinWidth = value; } }
        public virtual int MinHeight { get { return _MinHeight; } set { _MinHeight = value; } }
        public virtual int MaxWidth { get { return _MaxWidth; } set { _MaxWidth = value; } }
        public virtual int MaxHeight { get { return _MaxHeight; } set { _MaxHeight = value; } }

        #endregion

        //FOR ExtendedImageHandler and FileHandler and DrawHandler (Touch-Support)
        protected bool _SelectedDragHandle;
        /// <summary>
        /// When true, shrinking a side below MinSize flips the drag direction so the resize
        /// continues from the opposite edge instead of stopping.
        /// </summary>
        private bool _CrossDraggingSupport;
        private GraphicsPath _pathDragHandleScreen = new GraphicsPath();
        private GraphicsPath _pathDragHandleOrigin = new GraphicsPath();
        public DragHandleLayer(LayerManager manager, Rectangle bounds) : base(manager, bounds)
        {
            Initialize();

        }
        public DragHandleLayer(System.Windows.Forms.UserControl ctrl, Rectangle bounds) : base(ctrl, bounds)
        {
            Initialize();
        }
        public DragHandleLayer()
        {
            Initialize();
        }

        /// <summary>
        /// Design mode starts off, so every mouse override ignores input until the base design-mode
        /// flag is set by other code.
        /// </summary>
        private void Initialize()
        {
            _DesignMode = false;
            _Dragging = false;
            // Default lower bound of 20 on either side, enforced in both branches of Dragging.
            _MinSize = 20;
            BorderColor = Color.Black;
        }

        /// <summary>
        /// Keeps _SelectedDragHandle in step with the base selection, so handles appear and
        /// disappear with the selection.
        /// </summary>
        protected override void SetSelect(bool value)
        {
            base.SetSelect(value);
            _SelectedDragHandle = value;
        }

        /// <summary>
        /// Mouse-up during a resize goes to Layer_MouseUp after the drag ends, not to the base
        /// mouse-up handler.
        /// </summary>
        public override void ctrl_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_DesignMode || !Selected) return;

            if (_Dragging)
            {
                EndDragging();
                this.Layer_MouseUp(sender, e);
            }
            else
            {
                base.ctrl_MouseUp(sender, e);
            }
        }

        /// <summary>
        /// Running the hit test updates _Direction as a side effect; a resize in progress does not
        /// reach this method from ctrl_MouseMove, so the direction stays fixed for the whole drag.
        /// </summary>
        public override void UpdateCursor(MouseEventArgs e)
        {
            if (_CustomCurserMode)
                return;

            Direction lastDirection = _Direction;
            TracingMouseCursor(e);
            if (_Direction != Direction.None
                && this.Selected)
            {
                Manager.CtrlCursor = _CursorDragHandle;
            }
            else
            {
                // Falls back to the default cursor only when the pointer has just left a handle,
                // then lets the base class pick its own cursor.
                if (lastDirection != Direction.None)
                {
                    Manager.CtrlCursor = _DefaultCursor;
                }
                base.UpdateCursor(e);
            }
        }

        /// <summary>
        /// During a drag every move goes to Dragging, and the base move logic is skipped.
        /// </summary>
        public override void ctrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_DesignMode || !Selected || !Visible) return;

            if (_Dragging)
            {
                Dragging(e);
            }
            else
            {
                base.ctrl_MouseMove(sender, e);
            }
        }

        /// <summary>
        /// _SelectedDragHandle is read only after the base handler has run. A drag starts only if
        /// the pointer is over a handle at the moment of the press.
        /// </summary>
        public override void ctrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (!_DesignMode || !Visible) return;

            base.ctrl_MouseDown(sender, e);

            if (_SelectedDragHandle)
            {
                UpdateCursor(e);
                if (_Direction != Direction.None)
                {
                    // Clearing Moving makes the press resize the layer rather than move it.
                    Moving = false;
                    BeginDragging(e);
                }
            }
        }

        /// <summary>
        /// The border is drawn after the base content, so the handles appear on top of the layer.
        /// </summary>
        public override void Draw(Graphics g)
        {
            base.Draw(g);

            if (_DesignMode && _SelectedDragHandle && VisibleDragHandle)
            {
                DrawControlBorder(g);
            }
        }

        /// <summary>
        /// Both styles are measured from the screen-space path bounds. Normal mode example: bounds
        /// X=100, Y=50, W=40, H=20 put the NW handle at (93,43), the N handle at (117,43), the E
        /// handle at (140,57) and the SE handle at (140,70), each 7x7.
        /// </summary>
        private void DrawControlBorder(Graphics g)
        {
            Rectangle rect;

            if (_TouchDragMode)
            {
                // The touch border sits 5 px outside the bounds and is drawn with 5 px dashed
                // lines on every side.
                rect = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X - 3 - 2, (int)PathLayerScreen.GetBounds().Y - 3 - 2),
                new Size((int)PathLayerScreen.GetBounds().Width + 7 + 4, (int)PathLayerScreen.GetBounds().Height + 7 + 4));

                Color buleColor = Color.FromArgb(255, 51, 147, 223);
                ControlPaint.DrawBorder(g, rect, buleColor, 5, ButtonBorderStyle.Dashed,
                 buleColor, 5, ButtonBorderStyle.Dashed,
                 buleColor, 5, ButtonBorderStyle.Dashed,
                 buleColor, 5, ButtonBorderStyle.Dashed);

                // The image is drawn 3 px beyond the bottom-right corner, while
                // GetCursorAtPosition and ContainsDragHandle test a 50x50 square that starts
                // exactly at that corner.
                g.DrawImage(_TouchDragHandleImage,
                    (int)PathLayerScreen.GetBounds().Right + 3,
                    (int)PathLayerScreen.GetBounds().Bottom + 3, 50, 50);
            }
            else
            {
                // The dashed frame starts 3 px left of and above the bounds and is 7 px larger, so
                // it runs between the handle squares.
                rect = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X - 3, (int)PathLayerScreen.GetBounds().Y - 3),
                new Size((int)PathLayerScreen.GetBounds().Width + 7, (int)PathLayerScreen.GetBounds().Height + 7));

                Rectangle c_NW = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X - 7, (int)PathLayerScreen.GetBounds().Y - 7), new Size(DRAG_HANDLE_SIZE, DRAG_HANDLE_SIZE));
                Rectangle c_N_ = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X + (int)PathLayerScreen.GetBounds().Width / 2 - 3, (int)PathLayerScreen.GetBounds().Y - 7), new Size(DRAG_HANDLE_SIZE, DRAG_HANDLE_SIZE));
                Rectangle c_NE = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X + (int)PathLayerScreen.GetBounds().Width, (int)PathLayerScreen.GetBounds().Y - 7), new Size(DRAG_HANDLE_SIZE, DRAG_HANDLE_SIZE));
                Rectangle c__W = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X - 7, (int)PathLayerScreen.GetBounds().Y + (int)PathLayerScreen.GetBounds().Height / 2 - 3), new Size(DRAG_HANDLE_SIZE, DRAG_HANDLE_SIZE));
                Rectangle c__E = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X + (int)PathLayerScreen.GetBounds().Width, (int)PathLayerScreen.GetBounds().Y + (int)PathLayerScreen.GetBounds().Height / 2 - 3), new Size(DRAG_HANDLE_SIZE, DRAG_HANDLE_SIZE));
                Rectangle c_SW = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X - 7, (int)PathLayerScreen.GetBounds().Y + (int)PathLayerScreen.GetBounds().Height), new Size(DRAG_HANDLE_SIZE, DRAG_HANDLE_SIZE));
                Rectangle c_S_ = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X + (int)PathLayerScreen.GetBounds().Width / 2 - 3, (int)PathLayerScreen.GetBounds().Y + (int)PathLayerScreen.GetBounds().Height), new Size(DRAG_HANDLE_SIZE, DRAG_HANDLE_SIZE));
                Rectangle c_SE = new Rectangle(new Point((int)PathLayerScreen.GetBounds().X + (int)PathLayerScreen.GetBounds().Width, (int)PathLayerScreen.GetBounds().Y + (int)PathLayerScreen.GetBounds().Height), new Size(DRAG_HANDLE_SIZE, DRAG_HANDLE_SIZE));

                ControlPaint.DrawBorder(g, rect, Color.FromArgb(120, BorderColor), ButtonBorderStyle.Dashed);

                ControlPaint.DrawGrabHandle(g, c_NW, true, true);
                ControlPaint.DrawGrabHandle(g, c_N_, true, true);
                ControlPaint.DrawGrabHandle(g, c_NE, true, true);
                ControlPaint.DrawGrabHandle(g, c__W, true, true);
                ControlPaint.DrawGrabHandle(g, c__E, true, true);
                ControlPaint.DrawGrabHandle(g, c_SW, true, true);
                ControlPaint.DrawGrabHandle(g, c_S_, true, true);
                ControlPaint.DrawGrabHandle(g, c_SE, true, true);
            }
        }

        /// <summary>
        /// Writes its result through the ref parameters. The checks run in a fixed order (NW, SE,
        /// N, S, W, E, NE, SW) and the first match wins, which decides the handle where areas
        /// overlap on very small layers.
        /// </summary>
        private void GetCursorAtPosition(Point pos, ref Direction direct, ref Cursor cursor)
        {
            RectangleF rect = PathLayerScreen.GetBounds();

            if (_TouchDragMode)
            {
                // In touch mode only the 50x50 square at the bottom-right corner counts as a
                // handle, and it always means SE.
                rect = new RectangleF(rect.Right, rect.Bottom, 50, 50);
                if (rect.Contains(pos))
                {
                    direct = Direction.SE;
                    cursor = Cursors.SizeNWSE;
                }
                else
                {
                    direct = Direction.None;
                    cursor = _DefaultCursor;
                }
                return;
            }

            //NW
            if (pos.X >= rect.X - 7 && pos.X <= rect.X
                && pos.Y >= rect.Y - 7 && pos.Y <= rect.Y)
            {
                direct = Direction.NW;
                cursor = Cursors.SizeNWSE;
            }
            //SE
            else if (pos.X >= rect.X + rect.Width && pos.X <= rect.X + rect.Width + 7
                && pos.Y >= rect.Y + rect.Height && pos.Y <= rect.Y + rect.Height + 7)
            {
                direct = Direction.SE;
                cursor = Cursors.SizeNWSE;
            }
            //N
            else if (pos.X >= rect.X + rect.Width / 2 - 3 && pos.X <= rect.X + rect.Width / 2 + 3
                && pos.Y >= rect.Y - 7 && pos.Y <= rect.Y)
            {
                direct = Direction.N;
                cursor = Cursors.SizeNS;
            }
            //S
            else if (pos.X >= rect.X + rect.Width / 2 - 3 && pos.X <= rect.X + rect.Width / 2 + 3
                && pos.Y >= rect.Y + rect.Height && pos.Y <= rect.Y + rect.Height + 7)
            {
                direct = Direction.S;
                cursor = Cursors.SizeNS;
            }
            //W
            else if (pos.X >= rect.X - 7 && pos.X <= rect.X
                && pos.Y >= rect.Y + rect.Height / 2 - 3 && pos.Y <= rect.Y + rect.Height / 2 + 3)
            {
                direct = Direction.W;
                cursor = Cursors.SizeWE;
            }
            //E
            else if (pos.X >= rect.X + rect.Width && pos.X <= rect.X + rect.Width + 7
                && pos.Y >= rect.Y + rect.Height / 2 - 3 && pos.Y <= rect.Y + rect.Height / 2 + 3)
            {
                direct = Direction.E;
                cursor = Cursors.SizeWE;
            }
            //NE
            else if (pos.X >= rect.X + rect.Width && pos.X <= rect.X + rect.Width + 7
                && pos.Y >= rect.Y - 7 && pos.Y <= rect.Y)
            {
                direct = Direction.NE;
                cursor = Cursors.SizeNESW;
            }
            //SW
            else if (pos.X >= rect.X - 7 && pos.X <= rect.X + 7
                && pos.Y >= rect.Y + rect.Height - 7 && pos.Y <= rect.Y + rect.Height + 7)
            {
                direct = Direction.SW;
                cursor = Cursors.SizeNESW;
            }
            else
            {
                direct = Direction.None;
                cursor = _DefaultCursor;
            }

            // With KeepRatio set, any hit handle is treated as SE, so proportional resizing always
            // grows or shrinks from the bottom-right corner.
            if (direct != Direction.None && _KeepRatio)
            {
                direct = Direction.SE;
                cursor = Cursors.SizeNWSE;
            }
        }

        /// <summary>
        /// Stores the hit-test result for the current pointer into _Direction and
        /// _CursorDragHandle.
        /// </summary>
        public void TracingMouseCursor(MouseEventArgs e)
        {
            Point pt = e.Location;
            RectangleF rect = PathLayerScreen.GetBounds();

            if (_Direction == Direction.None)
            {
                GetCursorAtPosition(pt, ref _Direction, ref _CursorDragHandle);
            }
            else
            {
                GetCursorAtPosition(pt, ref _Direction, ref _CursorDragHandle);
            }
        }

        /// <summary>
        /// Sets the reference point that Dragging measures each delta from.
        /// </summary>
        public void BeginDragging(MouseEventArgs e)
        {
            _Dragging = true;

            _LastMouseLocation = e.Location;
        }

        /// <summary>
        /// Deltas are in layer units: screen movement divided by Scale. _LastMouseLocation is
        /// advanced at the end of every call, so each call handles only the movement since the
        /// previous one.
        /// </summary>
        public void Dragging(MouseEventArgs e)
        {
            Point locationLayer_New;
            Size newSize;
            int deltaX = Convert.ToInt32((e.X - _LastMouseLocation.X) / this.Scale);
            int deltaY = Convert.ToInt32((e.Y - _LastMouseLocation.Y) / this.Scale);

            //check for equal sign of delta x and delta y
            if (_KeepRatio == true)
            {
                // A zero delta counts as positive. With opposite signs (for example dx=+5, dy=-3)
                // the move is dropped, but the reference point still advances so the ignored
                // movement does not pile up.
                int sK = Math.Sign(deltaX == 0 ? 1 : deltaX);
                int sY = Math.Sign(deltaY == 0 ? 1 : deltaY);

                if (sK != sY)
                {
                    _LastMouseLocation = e.Location;
                    return;
                }
                // Scales both sides by the length of the mouse move relative to the current
                // diagonal. For dx=3, dy=4 on a 60x80 layer, sf=5/100=0.05, giving dx=3 and dy=4.
                // The int casts truncate, so dx=dy=1 on the same layer gives dx=0 and dy=1.
                double bsx = Math.Sqrt(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2));
                double bsy = Math.Sqrt(Math.Pow(this.Bounds.Width, 2) + Math.Pow(this.Bounds.Height, 2));
                double sf = (bsx / bsy) * sK;

                deltaX = (int)(this.Bounds.Width * sf);
                deltaY = (int)(this.Bounds.Height * sf);
            }

            // Alpha drops to 100 for the length of the drag; EndDragging sets it back to 255.
            Alpha = 100;
            CalcNewBound(deltaX, deltaY, out locationLayer_New, out newSize);
            
            if (this._CrossDraggingSupport)
            {
                // The flip is only considered when the area would shrink. yk marks a width below
                // MinSize and is passed as the Y-axis collision flag.
                if (this.Bounds.Width * this.Bounds.Height > newSize.Width * newSize.Height)
                {
                    bool yk = newSize.Width < MinSize;
                    bool ye = newSize.Height < MinSize;

                    if (yk | ye)
                    {
                        OnAxisiCollision(yk);
                        // Recomputes from the same deltas under the flipped direction. Example: an
                        // E drag with width 25 and dx=-10 gives width 15, which is below 20, so
                        // the direction flips to W; the recomputed bounds then move X by -10 and
                        // set width to 35.
                        CalcNewBound(deltaX, deltaY, out locationLayer_New, out newSize); //Calc New Bound for Axis-Collided Situation
                    }
                }
            }
            else
            {
                // Any violation of the min or max width and height keeps the current size and
                // location for this step instead of clamping.
                if (newSize.Height < _MinHeight ||
                    newSize.Width < _MinWidth ||
                    newSize.Height > _MaxHeight ||
                    newSize.Width > _MaxWidth)
                {
                    newSize.Height = this.Bounds.Height;
                    newSize.Width = this.Bounds.Width;
                    locationLayer_New = this.LocationLayer;
                }
                // A side below MinSize also leaves the current size and location unchanged, so the
                // layer stops shrinking at that point.
                if (newSize.Height < _MinSize)
                {
                    newSize.Height = this._MinSize;
                    newSize.Height = this.Bounds.Height;
                    newSize.Width = this._MinSize;
                    newSize.Width = this.Bounds.Width;
                    locationLayer_New = this.LocationLayer;
                }
                else if (newSize.Width < _MinSize)
                {
                    newSize.Width = this._MinSize;
                    newSize.Width = this.Bounds.Width;
                    newSize.Height = this._MinSize;
                    newSize.Height = this.Bounds.Height;
                    locationLayer_New = this.LocationLayer;
                }
            }

            ValidateBounds(ref locationLayer_New, ref newSize, _KeepRatio);

            // Invalidating before and after the change repaints both the old area and the new one.
            this.Invalidate();

            // Bounds carries only the size at origin (0,0); the position is held in LocationLayer.
            this.Bounds = new Rectangle(0, 0, newSize.Width, newSize.Height);
            // The location is moved only if Bounds took newSize unchanged, so the origin does not
            // shift when the applied size differs from the requested one.
            if (new Size(this.Bounds.Width, this.Bounds.Height) == newSize)
            {
                this.LocationLayer = locationLayer_New;
            }

            Transform();
            this.Invalidate();

            _LastMouseLocation = e.Location;
        }

        /// <summary>
        /// West and north handles move the origin by the delta and shrink the size by the same
        /// amount, so the opposite edge stays put. NW with dx=5, dy=-2 from (10,10) and size 50x40
        /// gives (15,8) and 45x42. Direction None yields a zero size at (0,0).
        /// </summary>
        private void CalcNewBound(int deltaX, int deltaY, out Point newLocation, out Size newSize)
        {
            if (_Direction == Direction.NW)
            {
                newLocation = new Point(LocationLayer.X + deltaX, LocationLayer.Y + deltaY);
                newSize = new Size(Bounds.Width - deltaX, Bounds.Height - deltaY);
            }
            else if (_Direction == Direction.SE)
            {
                newLocation = new Point(LocationLayer.X, LocationLayer.Y);
                newSize = new Size(Bounds.Width + deltaX, Bounds.Height + deltaY);
            }
            else if (_Direction == Direction.N)
            {
                newLocation = new Point(LocationLayer.X, LocationLayer.Y + deltaY);
                newSize = new Size(Bounds.Width, Bounds.Height - deltaY);
            }
            else if (_Direction == Direction.S)
            {
                newLocation = new Point(LocationLayer.X, LocationLayer.Y);
                newSize = new Size(Bounds.Width, Bounds.Height + deltaY);
            }
            else if (_Direction == Direction.W)
            {
                newLocation = new Point(LocationLayer.X + deltaX, LocationLayer.Y);
                newSize = new Size(Bounds.Width - deltaX, Bounds.Height);
            }
            else if (_Direction == Direction.E)
            {
                newLocation = new Point(LocationLayer.X, LocationLayer.Y);
                newSize = new Size(Bounds.Width + deltaX, Bounds.Height);
            }
            else if (_Direction == Direction.SW)
            {
                newLocation = new Point(LocationLayer.X + deltaX, LocationLayer.Y);
                newSize = new Size(Bounds.Width - deltaX, Bounds.Height + deltaY);
            }
            else if (_Direction == Direction.NE)
            {
                newLocation = new Point(LocationLayer.X, LocationLayer.Y + deltaY);
                newSize = new Size(Bounds.Width + deltaX, Bounds.Height - deltaY);
            }
            else
            {
                newLocation = new Point(0, 0);
                newSize = new Size(0, 0);
            }
        }

        /// <summary>
        /// Edge directions flip to the opposite edge whatever the flag says. For corners, a true
        /// flag flips the east/west part (NW becomes NE) and false flips the north/south part (NW
        /// becomes SW).
        /// </summary>
        protected virtual void OnAxisiCollision(bool bYAxisCollision)
        {
            switch (_Direction)
            {
                case Direction.E:
                    _Direction = Direction.W;
                    break;

                case Direction.W:
                    _Direction = Direction.E;
                    break;

                case Direction.N:
                    _Direction = Direction.S;
                    break;

                case Direction.S:
                    _Direction = Direction.N;
                    break;

                case Direction.NW:
                    if (bYAxisCollision)
                        _Direction = Direction.NE;
                    else
                        _Direction = Direction.SW;
                    break;

                case Direction.NE:
                    if (bYAxisCollision)
                        _Direction = Direction.NW;
                    else
                        _Direction = Direction.SE;
                    break;

                case Direction.SE:
                    if (bYAxisCollision)
                        _Direction = Direction.SW;
                    else
                        _Direction = Direction.NE;
                    break;

                case Direction.SW:
                    if (bYAxisCollision)
                        _Direction = Direction.SE;
                    else
                        _Direction = Direction.NW;
                    break;
            }
        }

        /// <summary>
        /// Inflates the base clip rectangle by 9 px on each side so repaints cover the handles and
        /// border drawn outside the bounds; a 100x50 clip becomes 118x68.
        /// </summary>
        protected override void CalcClipRectangle()
        {
            base.CalcClipRectangle();
            //Fuer Touch Objects 
            const int delta = 9;
            _ClipRectangle.X -= delta;
            _ClipRectangle.Y -= delta;
            _ClipRectangle.Width += delta * 2;
            _ClipRectangle.Height += delta * 2;
        }


        /// <summary>
        /// Hit testing for the layer goes through the handle-aware test, so presses on handles
        /// outside the bounds still reach this layer.
        /// </summary>
        public override bool Contains(Point pt)
        {
            return this.ContainsDragHandle(pt);
        }

        /// <summary>
        /// The extra areas count only while the layer is selected: in touch mode the bounds plus
        /// the 50x50 corner square, otherwise the bounds grown by 7 px on each side. An unselected
        /// layer uses the base test.
        /// </summary>
        public bool ContainsDragHandle(Point pt)
        {
            if (Selected)
            {
                if (_TouchDragMode)
                {
                    RectangleF rect = PathLayerScreen.GetBounds();
                    if (rect.Contains(pt))
                    {
                        return true;
                    }
                    else
                    {
                        rect = new RectangleF(rect.Right, rect.Bottom, 50, 50);
                        return rect.Contains(pt);
                    }
                }
                else
                {
                    RectangleF extRect = PathLayerScreen.GetBounds();
                    const int delta = DRAG_HANDLE_SIZE;
                    extRect.X -= delta;
                    extRect.Y -= delta;
                    extRect.Width += delta * 2;
                    extRect.Height += delta * 2;
                    return extRect.Contains(pt);
                }
            }
            return base.Contains(pt);
        }

        /// <summary>
        /// Clears the drag state and restores full opacity, then repaints.
        /// </summary>
        public void EndDragging()
        {
            _Dragging = false;
            this.Alpha = 255;
            Invalidate();
        }

        #region NEW

        public bool CrossDraggingSupport
        {
            get { return _CrossDraggingSupport; }
            set { _CrossDraggingSupport = value; }
        }

        #endregion
    }
}
