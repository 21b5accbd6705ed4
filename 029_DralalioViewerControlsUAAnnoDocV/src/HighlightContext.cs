using System.Drawing;

namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
    /// <summary>
    /// One highlight request stored until its page is shown, then passed unchanged to the page
    /// highlighter by RedrawAllHighlights.
    /// </summary>
    public class HighlightContext
    {
        private Rectangle _rHighlightArea;
        private bool _bHighlightSelectionColor;
        private bool _bHighlightZoomIn;

        #region Attributes

        /// <summary>
        /// Parameter f√ºr highlight (falls gesetzt wird gleich highlighted).
        /// </summary>
        public Rectangle HighlightArea
        {
            // A default Rectangle is empty (0,0,0,0); nothing here rejects that.
            get => _rHighlightArea;
            set => _rHighlightArea = value;
        }

        /// <summary>
        /// Parameter f√ºr highlight color (true = Selection color => Blue)
        /// </summary>
        public bool HighlightSelectionColor
        {
            get => _bHighlightSelectionColor;
            set => _bHighlightSelectionColor = value;
        }

        /// <summary>
        /// Parameter bestimmt ob auf ein highlight gezoomed werden soll.
        /// </summary>
        public bool HighlightZoomIn
        {
            get => _bHighlightZoomIn;
            set => _bHighlightZoomIn = value;
        }

        /// <summary>
        /// Passed to the browser highlighter as a single search term; null or empty becomes an
        /// empty term list.
        /// </summary>
        public string Tag { get; set; }

        #endregion Attributes

        public HighlightContext()
        {
        }
    }
}
