// Missing own type: output format of Archive.InvoiceExportAsSingleFile: one multi-page
// TIFF (BuildTif) or otherwise a PDF (BuildPDF).
namespace Dralalio.Common
{
    public enum INV_OUT_FILE_TYPE
    {
        PDF,
        MULTI_TIFF,
    }
}
