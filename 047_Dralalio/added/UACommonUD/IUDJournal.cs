// Own code that the tree lacks: what UDInstance (031) needs from a journal of the UD module
// (UDSEPAJournal, the general UD journal): the document the user selects in it, and the way to
// tell it about a selection made elsewhere.
using System;

namespace Dralalio.UACommonUD
{
    public interface IUDJournal
    {
        /// <summary>Raised when the user selects a document in the journal.</summary>
        event EventHandler<DocumentSelectedEventArgs> DocumentSelected;

        /// <summary>A document was selected elsewhere; the journal follows.</summary>
        void OnDocumentSelected(object sender, DocumentSelectedEventArgs args);
    }
}
