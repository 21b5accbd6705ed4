// Own code that the tree lacks: the event argument that BuWkViewDoc raises when the user marks the
// goods receipts of a document as checked or unchecked; passed on by BuWkControllerFat and handled
// by UDInstance (031). Declared in namespace Dralalio, the only namespace all three callers see.
using System;

namespace Dralalio
{
    public class DocWECheckedStateChanged : EventArgs
    {
        public DocWECheckedStateChanged(string docUID, bool weCheckedState)
        {
            DocUID = docUID;
            WECheckedState = weCheckedState;
        }

        /// <summary>The document (binder) whose receipts were marked.</summary>
        public string DocUID { get; private set; }

        /// <summary>True: the receipts count as checked.</summary>
        public bool WECheckedState { get; private set; }
    }
}
