/*
 * Carries the document UID and page UID of a displayed page to event handlers, as read-only values
 * fixed in the constructor.
 */
using System;

namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
    public class PageDisplayedEventArgs : EventArgs
    {
        string _DocID;
        string _PageUID;

        public PageDisplayedEventArgs(string docUID, string pageUID)
        {
            _DocID = docUID;
            _PageUID = pageUID;
        }

        public string DocID
        {
            get { return _DocID; }
        }

        public string PageUID
        {
            get { return _PageUID; }
        }
    }
}
