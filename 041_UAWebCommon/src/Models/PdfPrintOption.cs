/*
 * Three nullable flags, so an unset option stays distinct from false.
 */
namespace UAWebCommon.Models;

public class PdfPrintOption
{
    public bool? pdfPrintAnno;

    public bool? pdfPrintIndex;

    public bool? pdfPrintDMS;
}
