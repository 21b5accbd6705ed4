using System;
using System.Drawing.Printing;
using WELTADOR;
using System.IO;
using System.Drawing.Drawing2D;
using common_cs;
using System.Drawing;
using Dralalio.UAAnnotations;
using UAManagement.Interfaces;
using Dralalio;

namespace Dralalio.UACommonUD.UADocPrinter
{
   /// <summary>
   /// Diese Klasse realisiert ein Anlagen-Item für den Print-Job. 
   /// Die interne Zeichenlogik iht nur für Bildateien (PDF) ausgelegt.
   /// </summary>
   public class GdpPJPdfItem : ImagePJ, IDrawablePJItem
   {
      /// <summary>
      /// Kept open between calls so that one loaded document serves all of its pages.
      /// </summary>
      private GdPicture.GdPicturePDF _oGdPicturePDF;
      private GdPicture.GdPictureImaging _gdImaging;

      /// <summary>
      /// Zählt die aktuelle Seite
      /// </summary>
      protected int _iCurPageIndex = 1;

      /// <summary>
      /// Initialisiert die Klasse.
      /// </summary>
      /// <param name="settings">Aktuelle Drucker-Settings</param>
      /// <param name="page">Zu druckende Datei</param>
      public GdpPJPdfItem(PrinterSettings settings, PAGE_UNION page, Dralalio.Common.PrintingModus prnModus, System.IntPtr handle, string sAnnoAutorKuerzel)
         : base(settings, page, prnModus, handle, sAnnoAutorKuerzel)
      {
      }

      /// <summary>
      /// Seite <c>HasMorepages</c> des Print-Auftrages auf FALSE setzen!
      /// </summary>
      /// <param name="args">Aktuelles PrintPageEventArgs</param>
      /// <returns>True = OK; False = Fehler</returns>
      public virtual bool DrawPage(PrintPageEventArgs args)
      {
        // Prints the page file itself. Subclasses pass a different PDF to the overload.
        string sPdfFilePath = _page.fDocFile.strPath;
        return DrawPage(args, sPdfFilePath);
      }

      /// <summary>
      /// Each call draws one page. _iCurPageIndex is 1-based and is 1 only before the first page,
      /// so the document is loaded then and reused afterwards. Returns false only when loading
      /// fails.
      /// </summary>
      protected bool DrawPage(PrintPageEventArgs args, string sPdfFilePath)
      {
         // laden
         if (_iCurPageIndex == 1)
         {
             _gdImaging = new GdPicture.GdPictureImaging();

             _oGdPicturePDF = new GdPicture.GdPicturePDF();
             _oGdPicturePDF.SetLicenseNumber("YOUR_GDPICTURE_LICENSE_KEY");

             if (_oGdPicturePDF.LoadFromFile(sPdfFilePath, true) != GdPicture.GdPictureStatus.OK)
             {
                args.HasMorePages = false;
                return false;
             };
         }

         // For a three-page file, after page 1 the index is 2 and more pages follow. After page 3
         // it is 4 > 3, which ends the item. A page that cannot be selected also ends it.
         if (_oGdPicturePDF.SelectPage(_iCurPageIndex))
         {
            // Rendered at 300 dpi, then scaled to fit by DrawImage.
            int iPageImage = _oGdPicturePDF.RenderPageToGdPictureImage(300, true);
            Bitmap bitmapOutput = _gdImaging.GetBitmapFromGdPictureImage(iPageImage);
             
            ImagePJ.DrawImage(args, bitmapOutput, true);
            _gdImaging.ReleaseGdPictureImage(iPageImage);
            bitmapOutput.Dispose();

            // nächste Seite
            args.HasMorePages = (++_iCurPageIndex <= _oGdPicturePDF.GetPageCount());
         }
         else
         {
            args.HasMorePages = false;
         }

         // After the last page or a failed selection, the document is closed and the index reset
         // to 1. The same item can then be printed again from the start.
         if (!args.HasMorePages)
         {
             _oGdPicturePDF.CloseDocument();
             _oGdPicturePDF = null;
             _gdImaging = null;
             // Pending finalizers run to completion here, before the next item starts.
             GC.Collect();
             GC.WaitForPendingFinalizers();

             _iCurPageIndex = 1;
         }
        
         return true;
      }

      /// <summary>
      /// Prüft, ob der derzeit ausgewählte File-Name vom Backlord unterstützt wird.
      /// </summary>
      /// <param name="sFileExtension">Datei-Erweiterung</param>
      /// <returns>TRUE = supported; FALSE = not supported</returns>
      public static bool IsFileTypeSupported(string sFileExtension)
      {
         string Ext = Path.GetExtension(sFileExtension).ToUpper();
         if (string.IsNullOrEmpty(Ext))
            return false;

         switch (Ext.Substring(1))
         {
           case "PDF":
              return true;
         }
         return false;
      }
  }
}
