/*
 * Keeps a list of annotation layers drawn over a view control, routes the view's mouse events to
 * them, tracks which are selected, paints them and renders them into bitmaps. The constructor that
 * takes a view hooks its paint and mouse events. The parameterless constructor starts in
 * print-to-image mode, where page size, zoom and document offset come from the manager's own
 * fields instead of the view. Mouse down picks one path in order: context menu, start creating a
 * layer queued by AddNewLayer, multi-selection handling, or forwarding to every layer. Mouse move
 * and mouse up follow the same modes, and a hidden DragHandleLayer frames several selected layers
 * and passes its drag state to each of them.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;


namespace Dralalio.UAAnnotations
{
    public class LayerManager
    {
       /// <summary>
       /// View the manager is attached to; the geometry properties read from it unless
       /// PrintToImageMode is on.
       /// </summary>
       private common_cs.IAnnoSupportableView _Control;
       public common_cs.IAnnoSupportableView Control
       {
           get { return _Control; }
           set { _Control = value;}
       }
       public delegate void LayerCreatedEventHandler(object sender, Layer item);
       /// <summary>
       /// Raised at the end of EndLayerCreationMode with the newly created layer as the item.
       /// </summary>
       public event LayerCreatedEventHandler LayerCreated;

       /// <summary>
       /// Relays the LayerSelectionChanged event of every layer added through AddLayer, with that
       /// layer as sender.
       /// </summary>
       public event EventHandler<EventArgs> LayerSelectionChanged;
       
       /// <summary>
       /// List order is z-order: later entries paint on top, and hit tests walk from the end, so
       /// the topmost layer is found first.
       /// </summary>
       private List<Layer> _Notes = new List<Layer>();

       /// <summary>
       /// The setter swaps in a list as it is; layers in it do not get the Manager, DesignMode and
       /// event wiring that AddLayer applies.
       /// </summary>
       public List<Layer> Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
       /// <summary>
       /// Kept in step with the layers' Selected flags by the mouse handlers, Select, Unselect and
       /// the RemoveLayer overloads.
       /// </summary>
       private List<Layer> _SelectedNotes =new List<Layer>();

       public List<Layer> SelectedNotes
       {
           get { return _SelectedNotes; }
           set { _SelectedNotes = value; }
       }
       /// <summary>
       /// When true the page geometry properties return the stored fields and the view's paint
       /// handler returns at once; DrawLayerToImage turns it on for the length of one render.
       /// </summary>
       private bool _PrintToImageMode;
       public bool PrintToImageMode
       {
           get { return _PrintToImageMode; }
           set { _PrintToImageMode = value; }
       }
       /// <summary>
       /// Holds a capture of the visible view area only while layers paint, or the source bitmap
       /// during DrawLayerToImage; outside those times it is normally null.
       /// </summary>
       private Bitmap _GraphicsBitmap = null;

       public Bitmap GraphicsBitmap
       {
           get { return _GraphicsBitmap; }
       }
       private int _GridSize;
       public int GridSize
       {
           get { return _GridSize; }
           set { _GridSize = value; }
       }
       private bool _bEnableGrid;
       public bool EnableGrid
       {
           get { return _bEnableGrid; }
           set { _bEnableGrid = value; }
       }

       /// <summary>
       /// When true the first selected layer is painted after all others, so it shows on top
       /// without changing its list position.
       /// </summary>
       private bool _bSelectedLayerToForeground;
       public bool SelectedLayerToForeground
       {
           get { return _bSelectedLayerToForeground; }
           set { _bSelectedLayerToForeground = value; }
       }
        #region Propertys um mit UAControl UND PrintToImageMode zu funktionieren

       /// <summary>
       /// Page width in document pixels: the stored value in print-to-image mode, otherwise the
       /// view's value.
       /// </summary>
       private int _PageWidth = 0;
       public int PageWidth
       {
           get 
           {
               if (PrintToImageMode)
               {
                   return _PageWidth;
               }
               return this.Control.PageWidth;
           }
           set { _PageWidth = value; }
       }

       /// <summary>
       /// Snaps both coordinates independently to the grid.
       /// </summary>
       public Point TransformToGrid(Point p)
       {
           return new Point(TransformToGrid(p.X), TransformToGrid(p.Y));
       }

       /// <summary>
       /// Snaps down by integer division: n = 47 with GridSize 10 gives 4 * 10 = 40; negative
       /// values truncate toward zero, so -47 gives -40. GridSize must not be zero.
       /// </summary>
       public int TransformToGrid(int n)
       {
           int abc = n / GridSize;
           int rc = abc * GridSize;
           return rc;
       }

       private int _PageHeight = 0;
       public int PageHeight
       {
           get 
           {
               if (PrintToImageMode)
               {
                   return _PageHeight;
               }
               return this.Control.PageHeight;
           }
           set { _PageHeight = value; }
       }

       /// <summary>
       /// Zoom factor from the view, or the stored value (1 during DrawLayerToImage) in
       /// print-to-image mode.
       /// </summary>
       private double _Zoom;
       public double Zoom
       {
           get 
           {
               if (PrintToImageMode)
               {
                   return _Zoom;
               }
               return Control.Zoom;
           }
           set { _Zoom = value; }
       }
       private int _DocumentPosX;
       /// <summary>
       /// Screen x of the document's left edge; in print-to-image mode it holds the negated clip x
       /// so layers shift into the target image.
       /// </summary>
       public int DocumentPosX
       {
           get 
           {
               if (PrintToImageMode)
               {
                   return _DocumentPosX;
               }
               return this.Control.GetDocumentLeft();
           }
           set { _DocumentPosX = value; }
       }

       private int _DocumentPosY;
       public int DocumentPosY
       {
           get 
           {
               if (PrintToImageMode)
               {
                   return _DocumentPosY;
               }
               return this.Control.GetDocumentTop();
           }
           set { _DocumentPosY = value; }
       }
       

       /// <summary>
       /// Reads and writes the cursor of the view's control, so it needs a view to be attached.
       /// </summary>
       public Cursor CtrlCursor
       {
           get { return this.Control.ViewControl.Cursor; }
           set { this.Control.ViewControl.Cursor = value; }
       }

       /// <summary>
       /// Checked on right mouse down; when false a right click falls through to the other
       /// mouse-down paths.
       /// </summary>
       private bool _ContextMenueEnabled = true;
       public bool ContextMenueEnabled
       {
           get { return _ContextMenueEnabled; }
           set { _ContextMenueEnabled = value; }
       }
        /// <summary>
        /// Does nothing when no view is attached, so layers can ask for a repaint in print-to-image
        /// mode.
        /// </summary>
        public void Invalidate()
        {
            if (this.Control != null)
            {
                this.Control.ViewControl.Invalidate();
            }
        }

        /// <summary>
        /// Hosts a child control, such as an editor, directly on the view control.
        /// </summary>
        public void AddControl(System.Windows.Forms.Control ctrl)
        {
            this.Control.ViewControl.Controls.Add(ctrl);
        }

        public void RemoveControl(System.Windows.Forms.Control ctrl)
        {
            this.Control.ViewControl.Controls.Remove(ctrl);
        }
        #endregion

       
       private bool _MultiSelectionMode;
       /// <summary>
       /// True switches the frame layer to custom cursor mode and shows a crosshair; false restores
       /// the frame's stored cursor. Expansion follows the value, but the mode flag itself is only
       /// set here, and DisableMultiSelectMode clears it.
       /// </summary>
       public bool MultiSelectionMode
       {
           get { return _MultiSelectionMode; }
           set
           {
               if (value)
               {
                   _MangerLayer.CustomCurserMode = true;
                   CtrlCursor = Cursors.Cross;
               }
               else
               {
                   _MangerLayer.CustomCurserMode = false;
                   CtrlCursor = _MangerLayer._CursorLayer;
               }

               _AllowExpandSelection = value;
               if (value)
               {
                   _MultiSelectionMode = true;
               }
           }
       }
       /// <summary>
       /// When true, clicking a layer toggles it in or out of the selection; when false, clicking
       /// an unselected layer leaves multi-selection.
       /// </summary>
       private bool _AllowExpandSelection;
       /// <summary>
       /// Frame layer drawn around several selected layers; it is not in Notes and is painted after
       /// every layer.
       /// </summary>
       private DragHandleLayer _MangerLayer;

        protected System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
        

        /// <summary>
        /// Leaves multi-selection and clears the whole selection. The foreach casts each selected
        /// layer to DragHandleLayer.
        /// </summary>
        private void DisableMultiSelectMode()
        {
            _MultiSelectionMode = false;
            foreach (DragHandleLayer item in SelectedNotes)
            {
                item.CustomCurserMode = false;
            }
           _MangerLayer.Selected = false;
           Unselect();
        }

        /// <summary>
        /// Attaches the layer to this manager, copies the current DesignMode and appends it, so it
        /// paints on top.
        /// </summary>
        public void AddLayer(Layer item)
        {
            item.Manager = this;
            item.DesignMode = this.DesignMode;
            item.LayerSelectionChanged += new EventHandler<EventArgs>(item_LayerSelectionChanged);
            this._Notes.Add(item);
        }

        void item_LayerSelectionChanged(object sender, EventArgs e)
        {
            if (this.LayerSelectionChanged != null)
            {
                LayerSelectionChanged(sender, e);
            }
        }
        /// <summary>
        /// Sets Control first because every later step subscribes to or reads the view.
        /// </summary>
        public LayerManager(common_cs.IAnnoSupportableView ctrl)
        {
            PrintToImageMode = false;
            Control = ctrl;
            Control.UAPaint += new EventHandler<PaintEventArgs>(Control_UAPaint_Base);
            
            Control.ViewControl.MouseDown += new MouseEventHandler(Control_MouseDown);
            Control.ViewControl.MouseMove += new MouseEventHandler(Control_MouseMove);
            Control.ViewControl.MouseUp += new MouseEventHandler(Control_MouseUp);
            Control.ViewControl.MouseDoubleClick += new MouseEventHandler(Control_MouseDoubleClick);

          

            // The frame starts hidden with a translucent blue fill; its selection handler shows it
            // only while it is selected.
            _MangerLayer = new DragHandleLayer();
            _MangerLayer.Manager = this;
            
                _MangerLayer.VisibleBackground = true;
                _MangerLayer.BackgroundColor = Color.FromArgb(35, Color.Blue);
                _MangerLayer.VisibleShadow = false;
                _MangerLayer.VisibleDragHandle = true;
                _MangerLayer.DesignMode = true;
                _MangerLayer.BorderColor = Color.Blue;
                _MangerLayer.VisibleLayer = false;
                _MangerLayer.LayerSelectionChanged += new EventHandler<EventArgs>(_MangerLayer_LayerSelectionChanged);
            // Must run after the frame is created, since the setter uses the frame and sets the
            // view cursor from it.
            MultiSelectionMode = false;
            ContextMenueEnabled = true;
            BuildContextMenue();

          
           

        }

        void _MangerLayer_LayerSelectionChanged(object sender, EventArgs e)
        {
            // Keeps the frame visible exactly while it is selected.
            _MangerLayer.Visible = _MangerLayer.Selected;
        }

        #region ContextMenu


        protected ToolStripMenuItem _DeleteItem = new ToolStripMenuItem("Löschen");
        protected ToolStripMenuItem _SelectAllItem = new ToolStripMenuItem("Alles markieren");

        protected ToolStripMenuItem _ToFrontItem = new ToolStripMenuItem("Nach Vorne");
        protected ToolStripMenuItem _ToBackItem = new ToolStripMenuItem("Nach Hinten");
        protected ToolStripMenuItem _LayerPropertyItem = new ToolStripMenuItem("Eigenschaften...");

        /// <summary>
        /// Builds the right-click menu. The properties item has no click handler; its submenu is
        /// refilled for the clicked layer by BuildProperty.
        /// </summary>
        protected virtual void BuildContextMenue()
        {
            _ContextMenuStrip = new ContextMenuStrip();
            
            _ContextMenuStrip.Items.Add(_DeleteItem);
            _ContextMenuStrip.Items.Add(new ToolStripSeparator());
            _ContextMenuStrip.Items.Add(_ToFrontItem);
            _ContextMenuStrip.Items.Add(_ToBackItem);
            _ContextMenuStrip.Items.Add(new ToolStripSeparator());
            _ContextMenuStrip.Items.Add(_LayerPropertyItem);

            this._DeleteItem.Click += new EventHandler(_DeleteItem_Click);
            this._ToFrontItem.Click += new EventHandler(SelectedLayerToFront);
            this._ToBackItem.Click += new EventHandler(SelectedLayerToBack);
        }

        /// <summary>
        /// Print-to-image only: no view, no context menu and no frame layer, so Unselect returns
        /// early and view-based members are not usable.
        /// </summary>
        public LayerManager()
        {
            PrintToImageMode = true;
        }
        #endregion

        private void Control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!_Visible)
            {
                return;
            }

            // Forwarded only while the manager is visible.
            AllDoubleClick(sender, e);
        }

        /// <summary>
        /// Walks from topmost to bottom and passes the double click to every visible layer, not
        /// just the one under the pointer.
        /// </summary>
        private void AllDoubleClick(object sender, MouseEventArgs e)
        {
            
            for (int i = _Notes.Count - 1; i >= 0; i--)
            {
                Layer item = _Notes[i];
                if (item.Visible)
                {
                    item._Control_MouseDoubleClick(sender, e);
                }
            }
            
        }

        /// <summary>
        /// While creating, the release finishes the new layer; with two or more layers in
        /// multi-selection only the frame gets it, and the selected layers follow through the
        /// copied drag state.
        /// </summary>
        public virtual void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_Visible)
            {
                return;
            }

            if (_LayerCreationMode)
            {
                EndLayerCreationMode(sender, e);
            }
            else if (_MultiSelectionMode && this.SelectedNotes.Count > 1)
            {
                _MangerLayer.ctrl_MouseUp(sender, e);
            }
            else
            {
                AllMouseUp(sender, e);
            }
        }

        /// <summary>
        /// Every layer gets the release, topmost first, so any layer in a drag can end it.
        /// </summary>
        private void AllMouseUp(object sender, MouseEventArgs e)
        {
           
            for (int i = _Notes.Count - 1; i >= 0; i--)
            {
                _Notes[i].ctrl_MouseUp(sender, e);
            }
        }

        /// <summary>
        /// Completes the drag of the new layer, then enforces at least 20 pixels on each side: a 5
        /// x 30 drag becomes 20 x 30. On any exception the pending layer is dropped without adding
        /// it or raising LayerCreated.
        /// </summary>
        protected virtual void EndLayerCreationMode(object sender, MouseEventArgs e)
        {
            try
            {
                _NewLayer.ctrl_MouseUp(sender, e);
                _LayerCreationMode = false;
                _NewLayer.MinSize = 20;
                if (_NewLayer.Bounds.Width < _NewLayer.MinSize)
                {
                    _NewLayer.Bounds = new Rectangle(_NewLayer.Bounds.X, _NewLayer.Bounds.Y, _NewLayer.MinSize, _NewLayer.Bounds.Height);
                }
                if (_NewLayer.Bounds.Height < _NewLayer.MinSize)
                {
                    _NewLayer.Bounds = new Rectangle(_NewLayer.Bounds.X, _NewLayer.Bounds.Y, _NewLayer.Bounds.Width, _NewLayer.MinSize);
                }
            }
            catch (Exception)
            {
                _NewLayer = null;
                _LayerCreationMode = false;
                return;

            }
            // The new layer is appended, so it lands on top, and is added to the selection.
            Notes.Add(_NewLayer);
            _SelectedNotes.Add(_NewLayer);
            // _NewLayer is cleared before LayerCreated fires, so a later mouse down does not start
            // creation again unless AddNewLayer is called.
            Layer newLayer = _NewLayer;
            _NewLayer = null;
            // A new text layer goes straight into text entry.
            if (newLayer is TextLayer)
            {
                (newLayer as TextLayer).EnableTextMode();
            }
           
            if (LayerCreated != null)  
            {
                LayerCreated(this, newLayer);
            }
        }

        /// <summary>
        /// Uses the same mode order as mouse up; in creation mode the move is ignored until
        /// creation has a layer.
        /// </summary>
        protected virtual void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_Visible)
            {
                return;
            }

            if ( _LayerCreationMode)
            {
                if (_NewLayer == null)
                {
                    return;
                }
                 _NewLayer.ctrl_MouseMove(sender, e);
            }
            else if (_MultiSelectionMode && this.SelectedNotes.Count>1)
            {
                TransformLikeSelectionLayer(sender, e);
            }
            else
            {
                AllMouseMove(sender, e);
            }
        }

        /// <summary>
        /// Every layer sees the move, topmost first, so hover cursors and drags can update.
        /// </summary>
        private void AllMouseMove(object sender, MouseEventArgs e)
        {
            for (int i = _Notes.Count - 1; i >= 0; i--)
            {
                _Notes[i].ctrl_MouseMove(sender, e);
            }
        }

        /// <summary>
        /// The frame handles the move first so its Moving, DragDirection and DraggingMode reflect
        /// this move; those values are then copied to each selected layer before it gets the same
        /// event, so all of them move or resize alike. The foreach casts each selected layer to
        /// DragHandleLayer.
        /// </summary>
        private void TransformLikeSelectionLayer(object sender, MouseEventArgs e)
        {
            _MangerLayer.ctrl_MouseMove(sender, e);
            foreach (DragHandleLayer item in SelectedNotes)
            {
                item.Moving = this._MangerLayer.Moving;
                item.CustomCurserMode = true;
                item.DragDirection = this._MangerLayer.DragDirection;
                item.DraggingMode = this._MangerLayer.DraggingMode;
                item.ctrl_MouseMove(sender, e);
            }
        }

        /// <summary>
        /// Order matters: a right click with the menu enabled always wins, a queued new layer comes
        /// before any selection logic, and the default path forwards to all layers.
        /// </summary>
        public virtual void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (!_Visible)
            {
                return;
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Right && ContextMenueEnabled)
            {

                ShowContextMenue(e);
            }
            else if (_NewLayer != null)
            {
                BeginLayerCreationMode(sender, e);
            }
            else if (_MultiSelectionMode)
            {
                MultiSelectMouseDown(sender, e);
            }
            else
            {
                AllMouseDown(sender, e);
            }
        }

 
        /// <summary>
        /// Opens only over the topmost layer under the pointer, and only if it is in design mode
        /// and visible; that layer becomes the single selection before the menu is shown at the
        /// screen position.
        /// </summary>
        protected virtual void ShowContextMenue(MouseEventArgs e)
        {

            Layer item = GetClickedLayer(e.Location);
            if (item ==null)
            {
                return;
            }
            if (!item.DesignMode || !item.Visible)
            {
                return;
            }
            Select(item);
            BuildProperty(item);
            this._ContextMenuStrip.Show(this.Control.ViewControl.PointToScreen(e.Location));
               
        }

        /// <summary>
        /// Clears the properties submenu, lets the layer fill it through GetMenue, and enables the
        /// item only when the layer added entries. Removing and adding it again keeps it as the
        /// last menu entry.
        /// </summary>
        protected virtual void    BuildProperty (Layer item)
        {
            this._ContextMenuStrip.Items.Remove(_LayerPropertyItem);
            _LayerPropertyItem.DropDown.Items.Clear();

            item.GetMenue(ref _LayerPropertyItem);
            if (_LayerPropertyItem.DropDown.Items.Count > 0)
            {
                _LayerPropertyItem.Enabled = true;
            }
            else
            {
                _LayerPropertyItem.Enabled = false;
            }
            
            this._ContextMenuStrip.Items.Add(_LayerPropertyItem);
        }
        /// <summary>
        /// Converts a view pixel to a fraction of the page. Example: point (250,150), document at
        /// (50,50), zoom 2 gives page pixel (100,50); on a 400 x 200 page the result is (0.25,
        /// 0.25). Points outside the page return (0,0).
        /// </summary>
        public PointF GetDocPositionFromViewportPoint(Point point)
        {
            float fZoom = (float)(Zoom);
            Point docTL = new Point(this.DocumentPosX, this.DocumentPosY);

            Point zoompoint = new Point((int)((point.X - docTL.X) / fZoom), (int)((point.Y - docTL.Y) / fZoom));

            if (zoompoint.X < 0 || zoompoint.X > PageWidth || zoompoint.Y < 0 || zoompoint.Y > PageHeight)
            {
                return new PointF();
            }

            return new PointF((zoompoint.X * 1.0f /  PageWidth), (zoompoint.Y * 1.0f /PageHeight));
        }

        /// <summary>
        /// Only the topmost layer containing the point gets the real event. Every other layer gets
        /// a copy at short.MinValue coordinates, so it sees a press outside itself, and is removed
        /// from the selection. A hidden layer under the point still gets the real event, but it
        /// does not stop lower layers, because bContains takes its Visible value.
        /// </summary>
        private void AllMouseDown(object sender, MouseEventArgs e)
        {
            bool bContains = false;
            
            MouseEventArgs eSelf = new MouseEventArgs(e.Button, e.Clicks, short.MinValue, short.MinValue, 0);
            for (int i = _Notes.Count - 1; i >= 0; i--)
            {
                Layer item = _Notes[i];
                if (item.Contains(e.Location) && !bContains)
                {
                    item.ctrl_MouseDown(sender, e);
                    if (item.Selected && !SelectedNotes.Contains(item))
                    {
                        SelectedNotes.Add(item);
                    }
                    bContains = item.Visible;
                }
                else 
                {
                    item.ctrl_MouseDown(sender, eSelf);
                    SelectedNotes.Remove(item);
                }

                
            }
        }
        /// <summary>
        /// If the layer refuses the start location, it stays queued and creation mode is not
        /// entered. Otherwise it starts a south-east resize drag from the press point with a
        /// minimum size of 1, so moving the mouse grows it; EndLayerCreationMode then raises the
        /// minimum to 20.
        /// </summary>
        protected virtual void BeginLayerCreationMode(object sender, MouseEventArgs e)
        {
            _NewLayer.Manager = this;

            if (!_NewLayer.SetNewLayerLocation(e.Location))
            {
                return;
            }
            _LayerCreationMode = true ;
            _NewLayer.Transform();
            _NewLayer.DesignMode = true;
            _NewLayer.ctrl_MouseDown(sender, e);
            _NewLayer.Selected = true;

            _NewLayer.CustomCurserMode = false;
            _NewLayer.DragDirection = DragHandleLayer.Direction.SE;
            _NewLayer.DraggingMode = true;
            _NewLayer.Moving = false;
            _NewLayer.MinSize = 1;

        }




        /// <summary>
        /// Toggles the clicked layer in or out of the selection while expansion is allowed. Without
        /// expansion, a click on an unselected layer leaves multi-selection and treats the press as
        /// a normal single click.
        /// </summary>
        private void MultiSelectMouseDown(object sender, MouseEventArgs e)
        {
            
            Layer item = GetClickedLayer(e.Location);
            bool bHasItem = item != null;
            bool bSelectedItem = (item != null && _SelectedNotes.Contains(item));

            if (bHasItem)
            {
                if (bSelectedItem) // Selected Item
                {
                    if (_AllowExpandSelection)
                    {
                        this._SelectedNotes.Remove(item);
                        item.Selected = false;
                        item.CustomCurserMode = false;
                    }
                }
                else // Unselected Item
                {
                    if (_AllowExpandSelection)
                    {
                        this._SelectedNotes.Add(item);
                        item.Selected = true;
                        item.CustomCurserMode = true;
                    }
                    else
                    {
                        DisableMultiSelectMode();
                        item.ctrl_MouseDown(sender, e);
                        this._SelectedNotes.Add(item);
                        return;
                    }
                }
            }
            else 
            {
                // A click on empty space outside the frame ends multi-selection; a click inside
                // the frame keeps it so the frame can be dragged.
                if (!_MangerLayer.Contains(e.Location))
                {
                    DisableMultiSelectMode();
                    return;
                }
            }
            // With one layer left, it acts as a normal single selection and the frame is hidden.
            // With more, the frame is rebuilt around them, and with none nothing more happens.
            if (_SelectedNotes.Count == 1)
            {
                this._SelectedNotes[0].ctrl_MouseDown(sender, e);
                this._SelectedNotes[0].CustomCurserMode = false;


                this._SelectedNotes[0].Selected = true;
                _MangerLayer.Selected = false;

                CtrlCursor = System.Windows.Forms.Cursors.Default;
            }
            else if (_SelectedNotes.Count > 0)
            {
                ShowSelectionCrop(sender, e);
            }
            
        }

        /// <summary>
        /// Returns the topmost layer containing the point, whether visible or not, or null when
        /// none does.
        /// </summary>
        public Layer GetClickedLayer(Point p)
        {
            Layer item = null;
            for (int i = _Notes.Count - 1; i >= 0; i--)
            {
                Layer ltef = _Notes[i];
                if (ltef.Contains(p))
                {
                    item = ltef;
                    break;
                }
               
            }
            return item ;
        }

        /// <summary>
        /// Grows the first layer's rectangle to the union of all selected layers. Example:
        /// (100,100) 50 x 50 and (80,120) 40 x 60: deltaX 20 moves min x to 80 and width to 70,
        /// then deltaYH 120 + 60 - 100 - 50 = 30 makes height 80, covering (80,100)-(150,180).
        /// </summary>
        private void ShowSelectionCrop(object sender, MouseEventArgs e)
        {
            Layer item;
            
            Point minPoint = _SelectedNotes[0].LocationLayer;
            Rectangle rec = _SelectedNotes[0].Bounds;
            for (int i = 0; i < _SelectedNotes.Count; i++)
            {
                item = _SelectedNotes[i];

                int deltaX = minPoint.X - item.LocationLayer.X;
                int deltaY = minPoint.Y - item.LocationLayer.Y;
                if (deltaX > 0)
                {
                    minPoint.X -= deltaX;
                    rec.Width += deltaX;
                }
                if (deltaY > 0)
                {
                    minPoint.Y -= deltaY;
                    rec.Height += deltaY;
                }
                int deltaXW = item.LocationLayer.X + item.Bounds.Width - minPoint.X - rec.Width;
                int deltaYH = item.LocationLayer.Y + item.Bounds.Height - minPoint.Y - rec.Height;
                if (deltaXW > 0)
                {
                    rec.Width += deltaXW;
                }
                if (deltaYH > 0)
                {
                    rec.Height += deltaYH;
                }
                // Each selected layer gets the press and stays selected, so it can follow the
                // frame's drag on later moves.
                item.ctrl_MouseDown(sender, e);
                item.Selected = true;
            }

            // Pads the frame by 30 pixels on every side, clamped at the page's top-left corner and
            // at its width and height.
            minPoint.X -= 30;

            minPoint.Y -= 30;
            if (minPoint.X < 0)
            {
                minPoint.X = 0;
            }
            if (minPoint.Y < 0)
            {
                minPoint.Y = 0;
            }

            rec.Width += 60;
            rec.Height += 60;
            if (rec.Width + minPoint.X > PageWidth)
            {
                rec.Width = PageWidth - minPoint.X;
            }
            if (rec.Height + minPoint.Y > PageHeight)
            {
                rec.Height = PageHeight - minPoint.Y;
            }

            // The frame is positioned, transformed and given the press, so the same mouse down
            // starts its drag.
            _MangerLayer.UpdateScreenState();

            _MangerLayer.LocationLayer = minPoint;
            _MangerLayer.Bounds = rec;
            _MangerLayer.Transform();
            _MangerLayer.ctrl_MouseDown(sender, e);

            _MangerLayer.Selected = true;
           
            Invalidate();
        }

        /// <summary>
        /// When true, each paint captures the visible area into GraphicsBitmap before the layers
        /// paint.
        /// </summary>
        private bool _OriginalBackgroundMode = true;

        public bool OriginalBackgroundMode
        {
          get { return _OriginalBackgroundMode; }
          set { _OriginalBackgroundMode = value; }
        }
        
        /// <summary>
        /// Does nothing in print-to-image mode. Otherwise it captures the visible area only when
        /// both sides are between 2 and 3999 pixels; a failed capture leaves null. The capture is
        /// disposed after the layers paint, so it lives for one paint only.
        /// </summary>
        private void Control_UAPaint_Base(object sender, PaintEventArgs e)
        {
            if (_PrintToImageMode)
            {
                return;
            }

            if (_OriginalBackgroundMode)
            {
                Rectangle visibleSource = Rectangle.Round(e.Graphics.VisibleClipBounds);

                if (visibleSource.Height > 1 && visibleSource.Width > 1 && visibleSource.Height < 4000 && visibleSource.Width < 4000)
                {
                    try
                    {
                        _GraphicsBitmap = HighlightLayer.GetImageFromRect(e.Graphics, ref visibleSource);
                    }
                    catch (Exception)
                    {
                        _GraphicsBitmap = null;
                    }
                }
                else
                {
                    _GraphicsBitmap = null;
                }
            }
   
            this.Control_UAPaint(sender, e);

            if (_OriginalBackgroundMode && _GraphicsBitmap != null)
            {
                _GraphicsBitmap.Dispose();
                _GraphicsBitmap = null;
            }
        }

        /// <summary>
        /// Paints layers in list order. Find returns only the first selected layer, so with
        /// foregrounding on just that one is deferred to the top.
        /// </summary>
        protected virtual void Control_UAPaint(object sender, PaintEventArgs e)
        {
            if (!_Visible)
            {
                return;
            }

            Layer itemSelectected = _Notes.Find(delegate (Layer l)
            {
                return l.Selected;
            });
            
            foreach (Layer item in _Notes)
            {
                if (!this._bSelectedLayerToForeground || item != itemSelectected)
                {
                    item.OnPaint(e);
                }
            }
            // The layer being created is drawn above the others, below only a foregrounded
            // selected layer and the frame.
            if (this._LayerCreationMode)
            {
                _NewLayer.OnPaint(e);
            }
            if (this._bSelectedLayerToForeground && itemSelectected != null)
            {
                itemSelectected.OnPaint(e);
            }
            _MangerLayer.OnPaint(e);

        }

        #region LayerChange

        /// <summary>
        /// Moves rather than swaps: the item is taken out and inserted at newIndex. [A,B,C,D]
        /// moving 0 to 2 gives [B,C,A,D]. Any index out of range makes it a no-op.
        /// </summary>
        public void SwapLayer(int oldIndex, int newIndex)
        {
            if (oldIndex < 0 || oldIndex >= this._Notes.Count || newIndex < 0 || newIndex >= this._Notes.Count)
            {
                return;
            }

            Layer tmpItem = this._Notes[oldIndex];
            _Notes.Remove(tmpItem);
            _Notes.Insert(newIndex, tmpItem);
                
        }

        /// <summary>
        /// Moves oldItem to newItem's position; a layer not in the list gives index -1, which the
        /// range check turns into a no-op.
        /// </summary>
        public void SwapLayer(Layer oldItem, Layer newItem)
        {
            int oldIndex = this._Notes.IndexOf(oldItem);
            int newIndex = this._Notes.IndexOf(newItem);

            this.SwapLayer(oldIndex, newIndex);
        }
        #endregion

        
        /// <summary>
        /// Queues a layer; the next mouse down that is not an enabled right click starts its
        /// creation drag.
        /// </summary>
        public void AddNewLayer(DragHandleLayer layer)
        {
            _NewLayer = layer;
            if (this.Control?.ViewControl?.Cursor != null)
            {
                this.CtrlCursor = System.Windows.Forms.Cursors.Cross;
            }
        }

        /// <summary>
        /// Layer queued or being created; it is not in Notes until EndLayerCreationMode succeeds.
        /// </summary>
        protected DragHandleLayer _NewLayer;
        /// <summary>
        /// True only between BeginLayerCreationMode and the matching mouse up, or until
        /// AbortLayerCreation.
        /// </summary>
        protected bool _LayerCreationMode;
        

        /// <summary>
        /// Takes the layer out of the selection only if it reports Selected. Unlike the list
        /// overload it neither clears Selected nor disposes the layer. The frame is hidden once
        /// nothing is selected.
        /// </summary>
        public void RemoveLayer(Layer layerList)
        {
                if (layerList.Selected)
                {
                   _SelectedNotes.Remove(layerList);
                    
                }
                _Notes.Remove(layerList);
            
             if (_SelectedNotes.Count == 0 && _MangerLayer != null)
             {
                _MangerLayer.Selected = false;
             }
                Invalidate();
            
        }
        /// <summary>
        /// Removes the first layer whose LayerGUID matches; returns false for null or empty input
        /// or when no match is found.
        /// </summary>
        public bool RemoveLayer(string sLayerUID)
        {
            if (String.IsNullOrEmpty(sLayerUID))
            {
                return false;
            }
            foreach (Layer item in this.Notes)
            {
                if (item.LayerGUID == sLayerUID)
                {
                    RemoveLayer(item);
                    return true;
                }
            }
            return false;

        }
        /// <summary>
        /// Keine Löschung
        /// </summary>
        /// <param name="sLayerUID"></param>
        /// <returns></returns>
        public Layer GetLayer(string sLayerUID)
        {
            if (String.IsNullOrEmpty(sLayerUID))
            {
                return null;
            }
            // The first match in list order wins.
            foreach (Layer item in this.Notes)
            {
                if (item.LayerGUID == sLayerUID)
                {
                    return item;
                }
            }
            return null;

        }

        /// <summary>
        /// Iterates over a copy, so SelectedNotes itself can be passed, as the delete menu item
        /// does, while its items are removed. A layer is disposed only when it has a BackUpImage.
        /// </summary>
        public void RemoveLayer(List<Layer> layerList)
        {
            foreach (Layer item in layerList.ToArray())
            {
                if (item.Selected)
                {
                    item.Selected = false;

                }
                this._SelectedNotes.Remove(item);
                this._Notes.Remove(item);
                if (item.BackUpImage != null)
                {
                    item.Dispose();
                }
            }
            if (this._SelectedNotes.Count == 0 &&this._MangerLayer !=null)
            {
                _MangerLayer.Selected = false;

            }
            this.Invalidate();
        }

        /// <summary>
        /// Clears the frame, each selected layer's flags and the list, then resets the cursor; it
        /// returns early when there is no frame, as with the parameterless constructor.
        /// </summary>
        public void Unselect()
        {
            if (_MangerLayer == null)
            {
                return;
            }
            _MangerLayer.Selected = false;
            foreach (Layer item in SelectedNotes)
            {
                item.Selected = false;
                item.CustomCurserMode = false;
            }
            SelectedNotes.Clear();
            CtrlCursor = Cursors.Default;
        }
        /// <summary>
        /// Makes the layer the only selection; a layer not in Notes is ignored and leaves the
        /// current selection untouched.
        /// </summary>
        public void Select(Layer item)
        {
            if (_Notes.Contains(item))
            {
                Unselect();
                if (!SelectedNotes.Contains(item))
                {
                     SelectedNotes.Add(item);
                }
               
                item.Selected = true;
            }
            
        }

        /// <summary>
        /// Switches to print-to-image mode so layers read page size, zoom 1 and a document offset
        /// from the stored fields. Example: clip (100,50,200,80) gives DocumentPosX -100, a 200 x
        /// 80 target and that source region copied to (0,0) before the layers paint over it.
        /// clipArea must have a value; target is replaced with a new bitmap the caller owns.
        /// </summary>
        public void DrawLayerToImage(Bitmap source, ref  Bitmap target, Rectangle? clipArea, Layer[] layers, System.Drawing.Imaging.PixelFormat targetPixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb)
        {

            Graphics targetGrpAll = null;
            try
            {
                PrintToImageMode = true;
               
                _GraphicsBitmap = source;
                PageHeight = source.Height;
                PageWidth = source.Width;
                Zoom = 1f;
                DocumentPosX = -clipArea.Value.X;
                DocumentPosY = -clipArea.Value.Y;
                target = new Bitmap(clipArea.Value.Width, clipArea.Value.Height, targetPixelFormat);
                targetGrpAll = Graphics.FromImage(target);
                targetGrpAll.DrawImage(source, new Rectangle(0, 0, clipArea.Value.Width, clipArea.Value.Height), clipArea.Value, GraphicsUnit.Pixel);
                PaintEventArgs ee = new PaintEventArgs(targetGrpAll, clipArea.Value);
                foreach (Layer item in layers)
                {
                    item.OnPaint(ee);
                }
            }
            finally
            {
                if (targetGrpAll != null)

                {
                    targetGrpAll.Dispose();

                }

                PrintToImageMode = false;
            }
        }

        /// <summary>
        /// Renders every layer over the whole source at its full size.
        /// </summary>
        public void DrawLayerToImage(Bitmap source, ref Bitmap target)
        {
            Rectangle clipArea = new Rectangle(0, 0, source.Width, source.Height);
            Layer[] layers = this._Notes.ToArray();
            this.DrawLayerToImage(source, ref target, clipArea, layers, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        }

        /// <summary>
        /// Crops to the layer's rectangle but paints every layer, so overlapping annotations appear
        /// in the result.
        /// </summary>
        public Bitmap GetImageFromLayer(Bitmap source, Layer layer)
        {
            Bitmap target = null;
            Rectangle clipArea = new Rectangle(layer.LocationLayer.X, layer.LocationLayer.Y, layer.Bounds.Width, layer.Bounds.Height);
            Layer[] layers = this._Notes.ToArray();
            this.DrawLayerToImage(source, ref target, clipArea, layers, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            return target;
        }




        /// <summary>
        /// Renders only this layer onto a new 32-bit ARGB canvas the size of the layer; the
        /// temporary canvas is disposed and the rendered bitmap is returned.
        /// </summary>
        public Bitmap GetImageFromLayer(Layer layer)
        {
            Bitmap source = new Bitmap(layer.Bounds.Width, layer.Bounds.Height,
                                       System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Rectangle clipArea = new Rectangle(layer.LocationLayer.X, layer.LocationLayer.Y, layer.Bounds.Width, layer.Bounds.Height);


            Layer[] layers = new Layer[]
                                 {
                                     layer
                                 };
            Bitmap target = null;
            this.DrawLayerToImage(source, ref target, clipArea, layers, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            source.Dispose();
            return target;
        }

       
        /// <summary>
        /// Moves the first selected layer just below the nearest lower layer that overlaps it.
        /// Example: [A,B,C], C selected and overlapping only A, gives [C,A,B]. With no overlap the
        /// order stays the same. At least one layer must be selected, and the selection is always
        /// cleared.
        /// </summary>
        public void SelectedLayerToBack(object sender, EventArgs e)
        {
            Layer item = this.SelectedNotes[0];
            int selectedIndex = _Notes.IndexOf(item);
            int toIndex = -1;
            for (int i = (selectedIndex - 1); i >= 0; i--)
            {
                if (_Notes[i].Rectangle.IntersectsWith(_Notes[selectedIndex].Rectangle))
                {
                    toIndex = (i);
                    break;
                }
            }
            if (toIndex >= 0)
            {
                SwapLayer(selectedIndex, toIndex);
                Invalidate();
            }
            Unselect();
        }
        /// <summary>
        /// Moves the first selected layer to the index of the nearest higher overlapping layer,
        /// which places it just above that layer: [A,B,C], A selected and overlapping C, gives
        /// [B,C,A].
        /// </summary>
        public void SelectedLayerToFront(object sender, EventArgs e)
        {
            Layer item = this.SelectedNotes[0];
            int selectedIndex = _Notes.IndexOf(item);
            int toIndex = -1;
            for (int i = (selectedIndex + 1); i < _Notes.Count; i++)
            {
                if (_Notes[i].Rectangle.IntersectsWith(_Notes[selectedIndex].Rectangle))
                {
                    toIndex = (i);
                    break;
                }
            }
            if (toIndex > 0)
            {
                SwapLayer(selectedIndex, toIndex);

                Invalidate();
            }
            Unselect();
        }

        /// <summary>
        /// Deletes every selected layer, not only the clicked one.
        /// </summary>
        protected virtual void _DeleteItem_Click(object sender, EventArgs e)
        {
            RemoveLayer(SelectedNotes);
        }

        private bool _Visible = true;
        /// <summary>
        /// While false, all mouse handlers and layer painting return early; the setter repaints at
        /// once.
        /// </summary>
        public bool Visible
        {
            get 
            {
                return _Visible; 
            }
            set 
            { 
                _Visible = value;
                if (this.Control != null)
                {
                    this.Control.ViewControl.Invalidate();
                }
            }
        }

        /// <summary>
        /// if true, then can change and add layer, if false the manager runs in preview mode
        /// </summary>
        private bool _DesignMode;
        /// <summary>
        /// The setter pushes the value to existing layers; AddLayer copies it to later ones.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                return _DesignMode;

            }
            set
            {
                foreach (Layer layer in this._Notes)
                {
                    layer.DesignMode = value;
                }
                _DesignMode = value;

            }
        }

        /// <summary>
        /// Drops a queued or half-created layer without adding it.
        /// </summary>
        public void AbortLayerCreation()
        {
            _NewLayer = null;
            _LayerCreationMode = false;
            CtrlCursor = Cursors.Default;
        }

        
        /// <summary>
        /// Returns the layer whose top edge is lowest on the page; on ties the earliest in the list
        /// wins, and an empty list gives null.
        /// </summary>
        public Layer GetBottomLayer()
        {
            Layer bottom = null;
            foreach (Layer item in Notes)
            {
                if (bottom != null)
                {
                    if (item.LocationLayer.Y <= bottom.LocationLayer.Y)
                    {
                        continue;
                    }
                }
                bottom = item;
            }
            return bottom;
        }

       

        /// <summary>
        /// Shifts every selected layer's position and size by the deltas, e.g. width 100 with
        /// deltaWidth -10 becomes 90; SetNewLayerShape applies the result, then the view repaints.
        /// </summary>
        public void TransformSelectedLayers(int deltaX, int deltaY, int deltaWidth, int deltaHeight)
        {
            foreach (Layer layer in this.SelectedNotes)
            {
                Size newsize = new Size(layer.Bounds.Width + deltaWidth, layer.Bounds.Height + deltaHeight);
                Point newpoint = new Point(layer.LocationLayer.X + deltaX, layer.LocationLayer.Y + deltaY);
                layer.SetNewLayerShape(newpoint, newsize);
            }
            this.Invalidate();
        }
    }
}
