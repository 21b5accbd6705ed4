// Part of CStackManager for the thumbnail control (037 UAThmbCtrl.DatevConnectAndJobServer "An vorhergehende Heftung
// anhängen"): selected pages of one document are moved to the end of the document in front of it
// in the same folder; a document left without pages is deleted.
using System.Collections.Generic;
using System.Linq;
using UAManagement;

namespace Dralalio.UACommonUD
{
    public partial class CStackManager
    {
        /// <summary>True when the pages can be appended to the previous document (see the out overload).</summary>
        public bool CheckPageSelection4AppendDocPagesToPreviousDoc(string[] arrPageIds)
        {
            CCapUDDocument target, source;
            CPage[] pages;
            return BoolResult.ToBool(CheckPageSelection4AppendDocPagesToPreviousDoc(arrPageIds, out target, out source, out pages));
        }

        /// <summary>
        /// Checks that all pages belong to one document (source) and that a document lies in front
        /// of it in its folder (target). On success gives both documents and the pages in their
        /// order within the source.
        /// </summary>
        public BoolResult CheckPageSelection4AppendDocPagesToPreviousDoc(string[] arrPageIds, out CCapUDDocument target, out CCapUDDocument source, out CPage[] pages)
        {
            target = null;
            source = null;
            pages = null;
            if (arrPageIds == null || arrPageIds.Length == 0)
                return new BoolResult(false, "Es ist keine Seite ausgewählt.");

            var selected = new List<CPage>();
            foreach (string sId in arrPageIds)
            {
                CPage page = GetPageFromID(sId);
                if (page == null)
                    return new BoolResult(false, "Seite nicht gefunden: " + sId);
                selected.Add(page);
            }

            string sDocId = selected[0].Data.HEFT_ID;
            if (selected.Any(p => p.Data.HEFT_ID != sDocId))
                return new BoolResult(false, "Die Seiten gehören zu verschiedenen Heftungen.");

            source = GetDocumentFromID(sDocId);
            CFolder folder = source == null ? null : source.Parent as CFolder;
            if (folder == null)
                return new BoolResult(false, "Die Heftung der Seiten wurde nicht gefunden.");

            int index = folder.ItemCollection.IndexOf(source);
            target = index > 0 ? folder.ItemCollection[index - 1] as CCapUDDocument : null;
            if (target == null)
            {
                source = null;
                return new BoolResult(false, "Vor der Heftung liegt keine Heftung in der Mappe.");
            }

            pages = selected.OrderBy(p => p.Data.POS).ToArray();
            return new BoolResult(true);
        }

        /// <summary>
        /// Moves the pages to the end of target; source is deleted when no page is left in it.
        /// </summary>
        public BoolResult AppendDocPagesToPreviousDoc(CCapUDDocument target, CCapUDDocument source, CPage[] pages)
        {
            if (target == null || source == null || pages == null || pages.Length == 0)
                return new BoolResult(false, "Keine Seiten zum Anhängen.");

            if (!Move(pages.Select(p => p.Data.SYS_ID).ToArray(), target.Guid, 0))
                return new BoolResult(false, "Die Seiten konnten nicht verschoben werden.");

            if (source.ItemCollection.Count == 0 && !DeleteDocumentFromID(source.Guid))
                return new BoolResult(false, "Die leere Quellheftung konnte nicht gelöscht werden.");

            ActiveDocumentUid = target.Guid;
            return new BoolResult(true);
        }
    }
}
