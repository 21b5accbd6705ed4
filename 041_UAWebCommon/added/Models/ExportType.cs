// Added: the export kinds of the zip downloads (CapDocViewerController.DownloadPagesAsZip and
// DownloadDocumentsAsZip) that Dralalio.Common.EXPORT_TYPE (PDF 1, HTML 2, RTF 4, MULTITIFF 8,
// NONE 16, ORG 32) lacks. The request carries the kind as an int; these two take their own bits
// beside EXPORT_TYPE's. WebDocAccess exports for them the documents' index data and the data
// embedded in the files.
namespace UAWebCommon.Models
{
    public static class ExportType
    {
        public const int Data = 64;
        public const int EmbeddedData = 128;
    }
}
