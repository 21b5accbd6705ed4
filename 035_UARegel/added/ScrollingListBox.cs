// Own class that the first commit lacks (UARuleManager's owner-drawn field type list): a list box
// that reports scrolling through the Scrolled event, so that its owner can repaint the items.
using System;
using System.Windows.Forms;

namespace UARegel
{
    public class ScrollingListBox : ListBox
    {
        private const int WM_VSCROLL = 0x115;
        private const int WM_MOUSEWHEEL = 0x20A;

        public event ScrollEventHandler Scrolled;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL)
            {
                var type = (ScrollEventType)((long)m.WParam & 0xFFFF);
                OnScrolled(new ScrollEventArgs(type, TopIndex, ScrollOrientation.VerticalScroll));
            }
            else if (m.Msg == WM_MOUSEWHEEL)
            {
                OnScrolled(new ScrollEventArgs(ScrollEventType.ThumbPosition, TopIndex, ScrollOrientation.VerticalScroll));
            }
        }

        protected virtual void OnScrolled(ScrollEventArgs e)
        {
            Scrolled?.Invoke(this, e);
        }
    }
}
