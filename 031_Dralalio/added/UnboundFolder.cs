// Own code that the tree lacks: Dralalio.UnboundFolder, what UDInstance.CreateUnboundDocFromArc
// returns: a document fetched from the archive together with the unbound folder and the SYSTEM
// stack it was placed in (for analysis outside the user's stacks).
using Dralalio.UACommonUD;

namespace Dralalio
{
    public class UnboundFolder
    {
        public UnboundFolder(CCapUDDocument document, CFolder folder, CStack stack)
        {
            Document = document;
            Folder = folder;
            Stack = stack;
        }

        /// <summary>The fetched document; null when the archive gave none.</summary>
        public CCapUDDocument Document { get; }

        public CFolder Folder { get; }

        public CStack Stack { get; }
    }
}
