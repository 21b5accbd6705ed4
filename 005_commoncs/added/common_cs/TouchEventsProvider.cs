// Own code missing from the source: the touch-gesture source of UAGdViewer (TouchEventsProvider)
// and its event data (TouchEventArgs, also read by 029's annotation viewer). Written from those
// callers and the gesture enums beside them (TOUCH_EVENTS, GESTURE_FLAG): the provider reads the
// Windows gesture messages (WM_GESTURE, GetGestureInfo in user32) a control receives and reports
// them as zoom factor, pan offset, rotation angle or press-and-hold point. Where the system sends
// no gesture messages (Mono on Linux) no event is raised.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace common_cs
{
    /// <summary>One gesture step.</summary>
    public class TouchEventArgs : EventArgs
    {
        /// <summary>Kind of gesture.</summary>
        public TOUCH_EVENTS Type { get; set; }

        /// <summary>Begin, inertia or end of the gesture.</summary>
        public GESTURE_FLAG Flag { get; set; }

        /// <summary>Zoom and press-and-hold: the point in client coordinates; pan: the movement
        /// since the last step.</summary>
        public Point Position { get; set; }

        /// <summary>Zoom: factor since the last step (1 at the begin).</summary>
        public double Zoom { get; set; }

        /// <summary>Rotate: angle in radians since the begin of the gesture.</summary>
        public double Radian { get; set; }
    }

    /// <summary>Turns the gesture messages of a control into Touched events; the control passes
    /// each message through ProcessWndProc.</summary>
    public class TouchEventsProvider
    {
        private const int WM_GESTURENOTIFY = 0x011A;
        private const int WM_GESTURE = 0x0119;
        private const int GC_ALLGESTURES = 0x00000001;

        [StructLayout(LayoutKind.Sequential)]
        private struct GESTURECONFIG
        {
            public int dwID;
            public int dwWant;
            public int dwBlock;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct GESTUREINFO
        {
            public int cbSize;
            public int dwFlags;
            public int dwID;
            public IntPtr hwndTarget;
            public short x;
            public short y;
            public int dwInstanceID;
            public int dwSequenceID;
            public long ullArguments;
            public int cbExtraArgs;
        }

        [DllImport("user32", SetLastError = true)]
        private static extern bool SetGestureConfig(IntPtr hWnd, int dwReserved, int cIDs, ref GESTURECONFIG pGestureConfig, int cbSize);

        [DllImport("user32", SetLastError = true)]
        private static extern bool GetGestureInfo(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo);

        /// <summary>Raised for each gesture step.</summary>
        public event EventHandler<TouchEventArgs> Touched;

        private Point _lastPoint;
        private long _lastArgument;

        /// <summary>Handles a gesture message of the control; true when it was reported.</summary>
        public bool ProcessWndProc(Control control, ref Message m)
        {
            if (m.Msg == WM_GESTURENOTIFY)
            {
                // Ask for every gesture, rotation included (Windows leaves it out by default).
                GESTURECONFIG cfg = new GESTURECONFIG { dwID = 0, dwWant = GC_ALLGESTURES, dwBlock = 0 };
                SetGestureConfig(control.Handle, 0, 1, ref cfg, Marshal.SizeOf(typeof(GESTURECONFIG)));
                return false;
            }
            if (m.Msg != WM_GESTURE)
                return false;

            GESTUREINFO gi = new GESTUREINFO();
            gi.cbSize = Marshal.SizeOf(typeof(GESTUREINFO));
            if (!GetGestureInfo(m.LParam, ref gi))
                return false;

            TouchEventArgs e = new TouchEventArgs
            {
                Type = (TOUCH_EVENTS)gi.dwID,
                Flag = (GESTURE_FLAG)(gi.dwFlags & 7),
                Zoom = 1
            };
            Point pt = control.PointToClient(new Point(gi.x, gi.y));
            bool begin = (gi.dwFlags & (int)GESTURE_FLAG.GF_BEGIN) != 0;
            switch (e.Type)
            {
                case TOUCH_EVENTS.GID_ZOOM:
                    // The argument is the distance between the two fingers.
                    if (!begin && _lastArgument > 0)
                        e.Zoom = (double)gi.ullArguments / _lastArgument;
                    _lastArgument = gi.ullArguments;
                    e.Position = pt;
                    break;
                case TOUCH_EVENTS.GID_PAN:
                    e.Position = begin ? Point.Empty : new Point(pt.X - _lastPoint.X, pt.Y - _lastPoint.Y);
                    break;
                case TOUCH_EVENTS.GID_ROTATE:
                    // The low 16 bits carry the angle, mapped from -2pi..2pi onto 0..65535.
                    e.Radian = (gi.ullArguments & 0xFFFF) / 65535.0 * 4.0 * Math.PI - 2.0 * Math.PI;
                    e.Position = pt;
                    break;
                case TOUCH_EVENTS.GID_PRESSANDHOLD:
                case TOUCH_EVENTS.GID_TWOFINGERTAP:
                case TOUCH_EVENTS.GID_PRESSANDTAP:
                    e.Position = pt;
                    break;
                default:
                    // GID_BEGIN / GID_END go on to the default handling.
                    return false;
            }
            _lastPoint = pt;

            EventHandler<TouchEventArgs> h = Touched;
            if (h != null)
                h(this, e);
            return true;
        }
    }
}
