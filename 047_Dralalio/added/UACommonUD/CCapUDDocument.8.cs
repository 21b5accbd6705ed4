// Rest of the partial class CCapUDDocument: the constructor without position that CStack uses; written from that call.
using common_cs;

namespace Dralalio.UACommonUD
{
    public partial class CCapUDDocument
    {
        /// <summary>
        /// A new document placed after the parent's items.
        /// </summary>
        public CCapUDDocument(string guid, string name, IStackItem parent, UniarchModul modul)
            : this(guid, name, parent, modul, parent != null ? parent.ItemCollection.Count + 1 : 1)
        {
        }
    }
}
