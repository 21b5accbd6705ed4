/*
 * Prints a web or text file by first converting it to a temporary PDF with Chromium and then
 * letting the PDF base class draw that PDF page by page. XML files are first transformed to HTML.
 * The conversion runs only when the inherited page counter is 1, so later pages of the same run
 * reuse the PDF. The base class resets the counter after the last page, and this item deletes the
 * temporary PDF at that point or when a page fails.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WELTADOR;
using common_cs;
using System.Drawing.Printing;
using Dralalio.Context;

namespace Dralalio.UACommonUD.UADocPrinter
{
    public class ChromiumPrintItem : GdpPJPdfItem
    {
        private CSystemContext _sysContext;
        private string _PdfFilePath;

        /// <summary>
        /// Initialisiert die Klasse.
        /// </summary>
        /// <param name="settings">Aktuelle Drucker-Settings</param>
        /// <param name="page">Zu druckende Datei</param>
        public ChromiumPrintItem(PrinterSettings settings, PAGE_UNION page, Dralalio.Common.PrintingModus prnModus, 
            System.IntPtr handle, string sAnnoAutorKuerzel, CSystemContext sysContext) : base(settings, page, prnModus, handle, sAnnoAutorKuerzel)
        { 
            _sysContext = sysContext;
        }

        /// <summary>
        /// Seite <c>HasMorepages</c> des Print-Auftrages auf FALSE setzen!
        /// </summary>
        /// <param name="args">Aktuelles PrintPageEventArgs</param>
        /// <returns>True = OK; False = Fehler</returns>
        public override bool DrawPage(PrintPageEventArgs args)
        {
          
          //Nur einmal durchführen
          if (_iCurPageIndex == 1) 
          { 
            
            //temporäre Pdf-Datei erstellen
            _PdfFilePath = Path.GetTempFileName();

            string sXr2HTMLTrasformedFile = "";

            try
            {
              // Seiten Inhalt 
              string sFileToBePrinted = _page.fDocFile.strPath?.ToUpper();

              // The path was upper-cased, so this matches .xml in any letter case. If the
              // transform returns an empty result, the original XML is converted as it is.
              if (!String.IsNullOrEmpty(sFileToBePrinted) && Path.GetExtension(sFileToBePrinted) == ".XML")
              {
                  string sXSLTFilePath = _sysContext.Data.DirectoryContext.DEF_SYNC + @"\XR";
                  sXr2HTMLTrasformedFile = Dralalio.UACommonUD.XMLConverter.XR2HTML.Transform(sFileToBePrinted, sXSLTFilePath, null);
                  if (!string.IsNullOrEmpty(sXr2HTMLTrasformedFile))
                  {
                      sFileToBePrinted = sXr2HTMLTrasformedFile;
                  }
              }

              //Umrechnung mit Chromium
              if (!CHelpers.ConvertWebFileToPdf(sFileToBePrinted, _PdfFilePath, _sysContext, 60000) ||
                  !File.Exists(_PdfFilePath))

              //Fehler in Umrechnung
              {
                  // Conversion failed, so this item ends without drawing a page and reports
                  // failure to the caller.
                  args.HasMorePages = false;
                  return false;
              }
            }
            finally
            {
              try
              {
                // The finally block removes only the intermediate HTML file. Errors during this
                // cleanup are ignored so they cannot replace the conversion outcome.
                if (!string.IsNullOrEmpty(sXr2HTMLTrasformedFile) && File.Exists(sXr2HTMLTrasformedFile)) File.Delete(sXr2HTMLTrasformedFile);
              }
              catch { }
            }
          }

          bool bResult = false;
          bool bError = false;
          try 
          {
            // The base method loads the PDF when the counter is 1 and draws the current page.
            // After the last page it resets the counter to 1, which triggers a fresh conversion on
            // the next run.
            bResult = base.DrawPage(args, _PdfFilePath);

            // This is true on the last page as well as on failure or cancel. If bResult is true
            // and there are no more pages, the whole expression is true, so the temporary PDF is
            // deleted once the final page has been drawn.
            bError = !(bResult && args.HasMorePages) || args.Cancel;
          }
          catch
          {
             bError = true;
          }

          if (bError)
          {
            //temporäre Datei löschen im Fehlerfall
            try 
            {
              if (File.Exists(_PdfFilePath)) File.Delete(_PdfFilePath);
            }
            catch { }
          }

          return bResult;
        }

        /// <summary>
        /// Prüft, ob der derzeit ausgewählte File-Name vom Backlord unterstützt wird.
        /// </summary>
        /// <param name="sFileExtension">Datei-Erweiterung</param>
        /// <returns>TRUE = supported; FALSE = not supported</returns>
        public static bool IsFileTypeSupported(string sFileExtension)
        {
          // For example, "a.Html" gives ".HTML", and Substring(1) drops the dot to match "HTML". A
          // name with no extension returns false before Substring is reached.
          string Ext = Path.GetExtension(sFileExtension).ToUpper();
          if (string.IsNullOrEmpty(Ext))
             return false;

          switch (Ext.Substring(1))
          {
            case "TXT":
            case "CPP":
            case "H":
            case "CS":
            case "VB":
            case "XML":
            case "HTM":
            case "HTML":
            case "XSD":
            case "VSD":
               return true;
          }
          return false;
        }
    }
}
