/*
 * GdPicture viewer with Windows touch gestures added. Setting EnableTouch takes effect on the next
 * PageDisplayed event. That switches the mouse and zoom settings and attaches a
 * TouchEventsProvider, which WndProc passes window messages to. The provider's gesture events then
 * zoom, pan or rotate the page by quarter turns. A press-and-hold over the page raises
 * OnTouchContext. The viewer also raises UAPaint after its own painting and exposes itself as
 * ViewControl.
 */
namespace common_cs;
using GdPicture;
using System;



using System.Drawing;
using System.Windows.Forms;

public class UAGdViewer : GdViewer, IAnnoSupportableView
{
    private TouchEventsProvider _touchProvider = null;
    /// <summary>
    /// Only stored here; it takes effect when the next page is displayed.
    /// </summary>
    private bool _EnableTouch = false;
    private bool _EnableTouchInternal = false;
    private double _LastRadian = 0;
    public bool EnableTouch { get { return _EnableTouch; } set { _EnableTouch = value; } }
    private bool EnableTouchInternal
    {
        get
        {
            return _EnableTouchInternal;
        }
        set
        {
            // Leaving the value unchanged does nothing, so each new page display does not reset
            // zoom or mouse settings.
            if (_EnableTouchInternal == value) return;
            if (value)
            {
                if (_touchProvider == null)
                {
                    _touchProvider = new TouchEventsProvider();
                    _touchProvider.Touched += _touchProvider_Touched;
                }
                // In touch mode the mouse wheel is off and mouse buttons do no scrolling. Zooming
                // is left to the gesture handler below.
                this.EnableMouseWheel = false;
                this.MouseButtonForMouseMode = MouseButton.ButtonNone;
                this.MouseMode = ViewerMouseMode.MouseUniversalMode;
                this.MouseWheelMode = ViewerMouseWheelMode.MouseWheelZoom;
                this.ZoomCenterAtMousePosition = false;
                this.ZoomMode = ViewerZoomMode.ZoomManual;
                this.ZoomStep = 25;
            }
            else
            {
                if (_touchProvider != null)
                {
                    _touchProvider.Touched -= _touchProvider_Touched;
                    // Without a provider, WndProc passes messages straight to the base viewer.
                    _touchProvider = null;
                }
                this.EnableMouseWheel = true;
                this.MouseButtonForMouseMode = MouseButton.LeftButton;
                this.MouseMode = ViewerMouseMode.MouseScroll;
                this.MouseWheelMode = ViewerMouseWheelMode.MouseWheelNone;
                // Leaving touch mode resets the zoom to 100 %.
                this.Zoom = 1;
                this.ZoomCenterAtMousePosition = false;
                this.ZoomMode = ViewerZoomMode.ZoomManual;
                this.ZoomStep = 25;
            }
            _EnableTouchInternal = value;
        }
    }


    public event EventHandler<TouchEventArgs> OnTouchContext;
    public UAGdViewer()
    {
        this.PageDisplayed += UAGdViewer_PageDisplayed;

    }

    private void UAGdViewer_PageDisplayed()
    {
        EnableTouchInternal = EnableTouch;
    }

    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    protected override void WndProc(ref Message m)
    {
        if (_touchProvider == null)
        {
            base.WndProc(ref m);
            return;
        }
        // The provider sees each message first and the base viewer then handles it as usual. If
        // the provider handled it, the result is set to 1 afterwards, overwriting the result the
        // base viewer set.
        var handled = _touchProvider.ProcessWndProc(this, ref m);
        base.WndProc(ref m);
        if (handled)
        {
            try
            {
                m.Result = (IntPtr)1;
            }
            catch
            {
            }
        }
    }

    private void _touchProvider_Touched(object sender, TouchEventArgs e)
    {
        switch (e.Type)
        {
            case TOUCH_EVENTS.GID_ZOOM:
                {
                    // The begin frame is skipped. Each later frame applies e.Zoom as a factor on
                    // the current zoom.
                    if (e.Flag != GESTURE_FLAG.GF_BEGIN)
                    {
                        // LockViewer stays on while zoom or scroll values change, and the view is
                        // redrawn once at the end.
                        LockViewer = true;

                        int imgX = 0;
                        int imgY = 0;
                        base.CoordViewerToDocument(e.Position.X, e.Position.Y, ref imgX, ref imgY);

                        int imgX2 = 0;
                        int imgY2 = 0;
                        base.CoordViewerToDocument(0, 0, ref imgX2, ref imgY2);

                        int imgX3 = 0;
                        int imgY3 = 0;
                        // Maps the bottom-right corner of the client area, inset by 17 pixels, to
                        // document coordinates.
                        base.CoordViewerToDocument(this.ClientSize.Width - 17, this.ClientSize.Height - 17, ref imgX3, ref imgY3);

                        // If that corner lies past the page edge, the page does not fill the view,
                        // and the zoom is simply multiplied. Otherwise ZoomArea picks an area that
                        // keeps the touched document point under the finger.
                        if (PageWidth < imgX3 || PageHeight < imgY3)
                        {
                            Zoom *= e.Zoom;
                        }
                        else
                        {
                            ZoomMode = ViewerZoomMode.ZoomArea;

                            // Example: imgX=500, touch X=100, Zoom=1, e.Zoom=2 gives
                            // X=500-100/2=450. After zooming to 2, screen x 100 shows document x
                            // 450+100/2=500 again.
                            int X = imgX - (int)((double)e.Position.X / (base.Zoom * e.Zoom));
                            int Y = imgY - (int)((double)e.Position.Y / (base.Zoom * e.Zoom));

                            base.ZoomArea(X, Y, (int)((this.ClientSize.Width - 17) / (base.Zoom * e.Zoom)), (int)((this.ClientSize.Height - 17) / (base.Zoom * e.Zoom)));
                        }

                        LockViewer = false;
                        Redraw();
                    }
                }
                break;
            case TOUCH_EVENTS.GID_PAN:
                {
                    if (e.Flag != GESTURE_FLAG.GF_BEGIN)
                    {
                        LockViewer = true;
                        int hPos = GetHScrollBarPosition();
                        int vPos = GetVScrollBarPosition();

                        // The pan gesture's position is subtracted from the scroll positions, so
                        // the page moves with the finger.
                        SetHScrollBarPosition(hPos - e.Position.X);
                        SetVScrollBarPosition(vPos - e.Position.Y);
                        LockViewer = false;
                        Redraw();
                    }
                }
                break;
            case TOUCH_EVENTS.GID_ROTATE:
                {
                    if (e.Flag == GESTURE_FLAG.GF_BEGIN)
                    {
                        _LastRadian = 0;
                    }
                    else
                    {
                        LockViewer = true;
                        // The rotation must move more than 0.4 rad past the last turn. Example:
                        // going from 0 to -0.5 rotates by 90; the next turn then needs a value
                        // below -0.9. Moving in the positive direction rotates by 270 instead.
                        if (e.Radian - _LastRadian < -0.4)
                        {
                            //Rotate90
                            Rotate(RotateFlipType.Rotate90FlipNone);
                            _LastRadian = e.Radian;
                        }
                        else if (e.Radian - _LastRadian > 0.4)
                        {
                            //Rotate270
                            Rotate(RotateFlipType.Rotate270FlipNone);
                            _LastRadian = e.Radian;
                        }
                        LockViewer = false;
                        Redraw();
                    }
                }
                break;
            case TOUCH_EVENTS.GID_PRESSANDHOLD:
                // Nothing happens unless a handler is attached.
                if (OnTouchContext != null)
                {
                    int imgX = 0;
                    int imgY = 0;
                    base.CoordViewerToDocument(e.Position.X, e.Position.Y, ref imgX, ref imgY);
                    // Only the right and bottom page edges are checked. The event's position is
                    // rewritten to screen coordinates before the handler runs.
                    if (imgX < this.PageWidth && imgY < this.PageHeight)
                    {
                        e.Position = PointToScreen(e.Position);
                        OnTouchContext.Invoke(this, e);
                    }
                }
                break;
            default:
                break;
        }
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
        base.OnPaint(e);
        // Raised after the base painting, so handlers draw on top of the page.
        if (UAPaint != null)
            UAPaint.Invoke(this, e);
    }
    public event EventHandler<PaintEventArgs> UAPaint;

    #region interface bindings
    /// <summary>
    /// Satisfies IAnnoSupportableView by returning the viewer itself as the control.
    /// </summary>
    public Control ViewControl => this;
    #endregion interface bindings
}
