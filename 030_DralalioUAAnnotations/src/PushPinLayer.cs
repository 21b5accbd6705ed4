/*
 * Adds a pin image above a text note that the user can click to collapse or expand the note body.
 * Apply builds the pin square in origin coordinates from the base layer's bounds, and Transform
 * copies it into screen coordinates, so Apply must run before Transform for the pin to follow the
 * layer. Draw, hit testing and hover all read the screen path. The hover flag set during mouse
 * moves picks which of the two images is drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dralalio.UAAnnotations.Properties;

namespace Dralalio.UAAnnotations
{
  public class PushPinLayer : TextLayer
  {
    #region Properties
    private Image _ImageStandard;
    public Image ImageStandard
    {
      get { return _ImageStandard; }
      set { _ImageStandard = value; }
    }

    private Image _ImageHover;
    public Image ImageHover
    {
      get { return _ImageHover; }
      set { _ImageHover = value; }
    }

    private bool _Hover;
    protected Image Image
    {
      get 
      {
        // The hover flag is set only by ctrl_MouseMove, while the pointer is over the pin and
        // outside the note body.
        if (_Hover) return _ImageHover;
        return _ImageStandard; 
      }
    }

    private bool _CollapsedNote = false;
    public bool CollapsedNote
    {
      get { return _CollapsedNote; }
      // Invalidates so the next paint shows or hides the note body, since Draw skips the base
      // drawing while collapsed.
      set { _CollapsedNote = value;  Invalidate(); }
    }

    private bool _AllowUserInteraction;
    protected bool AllowUserInteraction
    {
      get { return _AllowUserInteraction; }
      set { _AllowUserInteraction = value; }
    }
    #endregion

    #region Grafic
    protected GraphicsPath _pathPushPinOrigin = new GraphicsPath();
    protected GraphicsPath _pathPushPinScreen = new GraphicsPath();
    #endregion

    public PushPinLayer(LayerManager manager, Rectangle rect, string text): base(manager, rect, text)
    {
      Initialize();
    }

    public PushPinLayer(string text) : base(text)
    {
      Initialize();
    }

    private void Initialize()
    {
      _ImageStandard = Resources.Pin256;
      _ImageHover = Resources.Pin256Hover;
      this.AllowUserInteraction = true;
    }

    public override void Draw(Graphics g)
    {
      // In print-to-image mode the note body is drawn even when collapsed, and the pin is drawn in
      // every case.
      if (!_CollapsedNote || Manager.PrintToImageMode)
        base.Draw (g);

      g.DrawImage(Image, _pathPushPinScreen.GetBounds().X, _pathPushPinScreen.GetBounds().Y, _pathPushPinScreen.GetBounds().Width, _pathPushPinScreen.GetBounds().Height);
    }

    public override void Apply()
    {
      base.Apply();
      _pathPushPinOrigin.Reset();
      // Pin is a 100 by 100 square in origin coordinates, placed 90 units above the layer top. Its
      // X is left + width / 2 - 50, so for X 200 and width 100 the pin starts at X 200.
      RectangleF PinRect = new RectangleF(PathLayerOrigin.GetBounds().X + PathLayerOrigin.GetBounds().Width / 2 - 50, PathLayerOrigin.GetBounds().Y - 90, 100, 100);
      _pathPushPinOrigin.AddRectangle(PinRect);
    }

    public override void Transform()
    {
      base.Transform();

      // Works on a clone so the origin path is kept as the starting point for the next transform.
      _pathPushPinScreen = (GraphicsPath)_pathPushPinOrigin.Clone();
      _Redraw = true;
      Transform(ref _pathPushPinScreen);
    }

    public override void ctrl_MouseDown(object sender, MouseEventArgs e)
    {
      // The pin toggles only when the click misses the note body or the layer is hidden, so clicks
      // inside the note still reach the base handler.
      if ( !base.Contains(e.Location) || !Visible )
      {
        if (_pathPushPinScreen.IsVisible(e.Location) && this.AllowUserInteraction)
        {
          this.CollapsedNote = !this.CollapsedNote;
          Manager.CtrlCursor = Cursors.Default;
          this.DisableTextMode();
          return;
        }
      }
      base.ctrl_MouseDown(sender, e);
    }
    public override bool Contains(Point pt)
    {
      // The pin counts as part of the layer for hit tests, in addition to the base area.
      if (_pathPushPinScreen.IsVisible(pt) && this.AllowUserInteraction)
      {
        return true;
      }
      return base.Contains(pt);
    }
    public override void ctrl_MouseMove(object sender, MouseEventArgs e)
    {
      // Uses the same test as ctrl_MouseDown, so the hover image shows only where a click would
      // toggle, and Invalidate runs only when the flag changes.
      if ( (!base.Contains(e.Location) || !Visible) && _pathPushPinScreen.IsVisible(e.Location) && this.AllowUserInteraction )
      {
        if (!_Hover)
        {
          _Hover = true;
          Invalidate();
        }
      }
      else if (_Hover)
      {
        _Hover = false;
        Invalidate();
      }
      base.ctrl_MouseMove(sender, e);
    }
  }
}
