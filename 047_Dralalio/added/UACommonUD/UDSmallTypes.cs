// Small data and event argument classes of Dralalio.UACommonUD that the source uses but does not declare;
// written from their callers.
using System;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Password pair of the DATEV export dialogs (entry and repetition).
    /// </summary>
    public class CPWD
    {
        public CPWD()
        {
            PWD = string.Empty;
            PWD2 = string.Empty;
        }

        public string PWD { get; set; }
        public string PWD2 { get; set; }
    }

    /// <summary>
    /// A document chosen in a journal list; multiSelect when it was added to a selection.
    /// </summary>
    public class JournalDocSelectedEventArgs : EventArgs
    {
        public JournalDocSelectedEventArgs(string sDocUID, bool bMultiSelect)
        {
            docUID = sDocUID;
            multiSelect = bMultiSelect;
        }

        public string docUID;
        public bool multiSelect;
    }

    /// <summary>
    /// The journal's booking/split filter changed; SQLFilter is the condition to add to the query.
    /// </summary>
    public class JournalMainSplitFilterChangedArgs : EventArgs
    {
        public JournalMainSplitFilterChangedArgs(string sSQLFilter)
        {
            SQLFilter = sSQLFilter ?? string.Empty;
        }

        public string SQLFilter { get; private set; }
    }
}
