// Own classes that the first commit lacks: the event arguments of the delegates in
// SearchReportCtrl.Delegates.cs, with the fields their raisers (SearchReport, WiedervorlagenCtrl,
// UAJobArchivCtrl) set and their handlers (UAView MainView) read.
using System;

namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
    /// <summary>A document chosen in a hit list; multiSelect tells whether more rows are selected.</summary>
    public class DocSelectedEventArgs : EventArgs
    {
        public string docUID;
        public bool multiSelect;

        public DocSelectedEventArgs(string docUID, bool multiSelect)
        {
            this.docUID = docUID;
            this.multiSelect = multiSelect;
        }
    }

    /// <summary>Whether the selected documents may be exported to the Unides archive and to Dralalio.</summary>
    public class DocExportStateChangedEventArgs : EventArgs
    {
        public bool unidesExportReady;
        public bool dralaLioExportReady;
    }

    /// <summary>A search has finished with resultCount hits.</summary>
    public class SearchCompletedEventArgs : EventArgs
    {
        public int resultCount;

        public SearchCompletedEventArgs(int resultCount)
        {
            this.resultCount = resultCount;
        }
    }
}
