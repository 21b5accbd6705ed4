// Own code that the tree lacks: the event argument of UVSEPAJournal.DocSelected (the archive id of
// the payment's document; MainView in 038 opens it). Member names as the callers use them.
using System;

namespace Dralalio.UACommonDlg.SEPA
{
    public class SEPAJournalDocSelectedEventArgs : EventArgs
    {
        public SEPAJournalDocSelectedEventArgs(string docUID, bool multiSelect)
        {
            this.docUID = docUID;
            this.multiSelect = multiSelect;
        }

        /// <summary>The selected document (archive id).</summary>
        public string docUID { get; private set; }

        /// <summary>True when the selection adds to other selected documents.</summary>
        public bool multiSelect { get; private set; }
    }
}
