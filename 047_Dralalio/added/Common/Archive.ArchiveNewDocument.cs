// Missing own member: Archive.ArchiveNewDocument(UADocument). Archive.BuildAndArchive.cs casts a
// UDDocument to UADocument to reach it ("the cast selects the UADocument overload"), Archive.DatevImport.cs and
// CWatchArc call it with a plain UADocument. It is the native archiving of Archive.NativeArchiving.cs
// (ArchiveNewDocumentNative): store pages and index fields under one Heftung and archive it.
namespace Dralalio.Common
{
    public partial class Archive
    {
        public ArchiveNewDocumentResult ArchiveNewDocument(UADocument doc)
        {
            return ArchiveNewDocumentNative(doc);
        }
    }
}
