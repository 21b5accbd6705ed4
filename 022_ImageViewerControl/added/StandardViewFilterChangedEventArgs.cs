// Own class of ImageViewerControl that the first commit lacks: the arguments of the viewer's
// ToolClickStandardViewFilterChanged event. The user picked another standard view (fit width,
// fit height, whole page, original size) in the viewer's picture tool strip; the document viewers
// store it as their view filter.
using System;
using Dralalio.Common;

namespace ImageViewerControl
{
    public class StandardViewFilterChangedEventArgs : EventArgs
    {
        public StandardView View { get; private set; }

        public StandardViewFilterChangedEventArgs(StandardView view)
        {
            View = view;
        }
    }
}
