// Missing own types: event data of the OCR text transfer between the document viewer and
// the capture masks (Dralalio.Common.IOcrTransmitter).
using System;
using System.Drawing;

namespace Dralalio.Common
{
    /// <summary>Text (single line and multi line) recognised in a marked image area, optionally
    /// with the image of that area.</summary>
    public class OcrTextReceivedEventArgs : EventArgs
    {
        public OcrTextReceivedEventArgs(string text, string multiLineText)
        {
            Text = text;
            MultiLineText = multiLineText;
        }

        public string Text { get; set; }

        public string MultiLineText { get; set; }

        /// <summary>Image of the marked area; the receiver disposes it after use.</summary>
        public Bitmap Bitmap { get; set; }

        /// <summary>True when the image comes from an e-invoice rendering rather than a scan.</summary>
        public bool BitmapFromERechnung { get; set; }
    }

    /// <summary>A mask field asks the viewer to show the text it holds.</summary>
    public class OcrTextSelectedEventArgs : EventArgs
    {
        public OcrTextSelectedEventArgs(string text, bool highlightText, bool toolTipEnabled)
            : this(text, highlightText, toolTipEnabled, false, null)
        {
        }

        public OcrTextSelectedEventArgs(string text, bool highlightText, bool toolTipEnabled, bool zoomToHighlightedText, string tag)
        {
            Text = text;
            HighlightText = highlightText;
            ToolTipEnabled = toolTipEnabled;
            ZoomToHighlightedText = zoomToHighlightedText;
            Tag = tag;
        }

        public string Text { get; private set; }

        public bool HighlightText { get; private set; }

        public bool ToolTipEnabled { get; private set; }

        public bool ZoomToHighlightedText { get; private set; }

        /// <summary>Tag of the sending control, e.g. the e-invoice element ID.</summary>
        public string Tag { get; private set; }

        /// <summary>Whether the receiver may handle the request on another thread.</summary>
        public bool AllowThreadExecution { get; set; }
    }
}
