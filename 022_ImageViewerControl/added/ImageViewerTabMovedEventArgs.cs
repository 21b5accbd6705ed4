// Own class that the first commit lacks: the arguments of the viewer's OnTabMoved event. The
// document viewers (DocViewer, UAAnnDocViewer) store the new tab order, the keys of the tabs in
// their order, as the user's tab order string (joined with ';').
using System;

namespace ImageViewerControl
{
    public class ImageViewerTabMovedEventArgs : EventArgs
    {
        public string[] TabKeys { get; private set; }

        public ImageViewerTabMovedEventArgs(string[] tabKeys)
        {
            TabKeys = tabKeys ?? new string[0];
        }
    }
}
