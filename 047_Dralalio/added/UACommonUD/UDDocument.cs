// UDDocument: a capture (UD) document as a UADocument whose index is a UDDocIndex (index fields with
// booking and splits). The source uses it but does not declare it; written from its callers
// (Archive.Convert2UDDocument / ArchiveNewDocument, CUDD2).
using Dralalio.Context;
using Dralalio.UACommon;

namespace Dralalio.Common
{
    public class UDDocument : UADocument
    {
        private readonly CSystemContext _systemContext;

        public UDDocument(CSystemContext systemContext)
        {
            _systemContext = systemContext;
            UDDocIndex index = GetDocIndex();
            _ExternDocIndex = new ExternDocIndex(systemContext.Data.GetBaseSystemContext(), index.DocUID, DOC_SOURCE.CAPTURE);
        }

        /// <summary>
        /// The document's index; when none is set yet, or a plain UADocIndex was set, a UDDocIndex is
        /// made (with the set index's values, else with a new DocUID).
        /// </summary>
        public new UDDocIndex GetDocIndex()
        {
            UDDocIndex udIndex = _DocIndex as UDDocIndex;
            if (udIndex != null)
                return udIndex;

            udIndex = new UDDocIndex(_systemContext);
            UADocIndex set = _DocIndex as UADocIndex;
            if (set != null)
            {
                udIndex.DocUID = set.DocUID;
                udIndex.FolderNameIntern = set.FolderNameIntern;
                udIndex.ParentDocUID = set.ParentDocUID;
                udIndex.IndexFields = set.IndexFields;
            }
            else
            {
                udIndex.SetNewDocUID();
            }
            _DocIndex = udIndex;
            return udIndex;
        }
    }
}
