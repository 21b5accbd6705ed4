// Own class that the first commit lacks: the arguments of DocViewer's StaplingState event, the
// state of the stapling shown (e.g. ready after it was archived and loaded again).
using System;
using Dralalio.Common;

namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    public class StaplingStateEventArgs : EventArgs
    {
        public StateStapling State { get; private set; }

        public StaplingStateEventArgs(StateStapling state)
        {
            State = state;
        }
    }
}
