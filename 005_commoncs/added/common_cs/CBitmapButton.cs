// Own code missing from the source: the small flat image button that DockManagerButtonDrawFilter
// puts into a pane's title bar (help button), with its tool tip. Written from that caller.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace common_cs
{
    /// <summary>
    /// Flat button without border that shows its Image (or, without one, a help mark "?") and a
    /// tool tip.
    /// </summary>
    public class CBitmapButton : Button
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private string _toolTipText;

        public CBitmapButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            TabStop = false;
            Cursor = Cursors.Hand;
        }

        /// <summary>Text of the tool tip shown while the mouse rests on the button.</summary>
        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;
                _toolTip.SetToolTip(this, value);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Image != null)
                return;
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, Height * 0.6f), FontStyle.Bold, GraphicsUnit.Pixel))
            {
                TextRenderer.DrawText(e.Graphics, "?", font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
