using System;
using System.Collections.Generic;
using System.Drawing;
using WELTADOR;
using common_cs;
using System.Drawing.Printing;
using System.Windows.Forms;
using GdPicture;


namespace Dralalio.UACommonUD.UADocPrinter
{
    /// <summary>
    /// Diese Klasse liefert alle Funktionen zur Kapselung einer Druckjobs für PDF-Druck.
    /// Hierzu gehört das Drucken einer Liste von Seiten in eine PDF-Datei.
    /// </summary>
    public class CPdfPrintJob : CPrintJob
    {
      private string _sPdfFileName;

      /// <summary>
      /// Initialisiert die Klasse und liefert einen Zeiger auf die Instanz.
      /// </summary>
      /// <param name="sPdfFileName">Name der zu erzeugenden PDF-Datei</param>
      public CPdfPrintJob(string sPdfFileName) : base(null)
      {
         _lstPages = new List<IPrintJobItem>();
         _sPdfFileName = sPdfFileName;
      }

      /// <summary>
      /// Fügt der Seitenliste des Druckjobs eine Seite hinzu.
      /// </summary>
      /// <param name="item">Seite vom Typ IDrawablePJItem</param>
      public void Add(IDrawablePJItem item)
      {
          _lstPages.Add(item);
      }

      /// <summary>
      /// Renders every queued item page by page into bitmaps and writes each bitmap as one PDF page
      /// to _sPdfFileName. The loop casts each entry to IDrawablePJItem, so the list may hold only
      /// such items.
      /// </summary>
      public override void Print()
      {
        // Fixed page size used for every page, whatever printer is set.
        RectangleF printArea = new RectangleF(0, 0, 826, 1169);

        GdPictureImaging gdImaging = new GdPictureImaging();
        gdImaging.SetLicenseNumber("YOUR_GDPICTURE_LICENSE_KEY");
        GdPicturePDF pdf = PDFHelper.BeginPdfCreation("Druckansicht", "Beispiel Software AG", "");

        // Alle Anlagen abarbeiten
        foreach (IDrawablePJItem pjItem in _lstPages)
        {
          // Seiten innerhalb einer Anlage abarbeiten
          bool bMorePages = false;
          do
          {
             // Zielbild definieren
             int iRes = 120;  // Zielauflösung für den PDF-Ausdruck
             // Scales from 96 to the 120 target resolution: 120 / 96 = 1.25. The bitmap is
             // therefore 1032 x 1461 pixels, from 826 * 1.25 and 1169 * 1.25, truncated.
             double fVerFactor = ((double)iRes / 96.0);
             double fHorFactor = ((double)iRes / 96.0);
             
             Bitmap pPage = new Bitmap((int)(printArea.Width * fHorFactor), (int)(printArea.Height * fVerFactor));
             pPage.SetResolution((int)iRes, (int)iRes);
             
             // holen wir uns die Zeichenfl?< ?r
             Graphics gphx = Graphics.FromImage(pPage);

             SolidBrush eraser = new SolidBrush(System.Drawing.Color.White);
             gphx.FillRectangle(eraser, 0, 0, pPage.Width, pPage.Height);
             eraser.Dispose();
              
             // holen uns das PrintRect
              const int T30_PRINT_BORDER = 100;
              // A border of 100 on each side gives 100,100,626,969. After scaling this becomes
              // 125,125,782,1211.
              Rectangle printRect = new Rectangle(T30_PRINT_BORDER, T30_PRINT_BORDER, (int)(printArea.Width - 2 * T30_PRINT_BORDER), (int)(printArea.Height - 2 * T30_PRINT_BORDER));
              // Jetzt die Rechtecke in unsere Aufl?ng umrechnen
              Rectangle resizedPrintRect =
                 new Rectangle((int)(printRect.X * fHorFactor), (int)(printRect.Y * fVerFactor), (int)(printRect.Width * fHorFactor), (int)(printRect.Height * fVerFactor));
              Rectangle resizedPageBoundsRect =
                 new Rectangle((int)(printArea.X * fHorFactor), (int)(printArea.Y * fVerFactor), (int)(printArea.Width * fHorFactor), (int)(printArea.Height * fVerFactor));

              // PrintPageEventArgs erstellen
              PrintPageEventArgs args = new PrintPageEventArgs(gphx, resizedPrintRect, resizedPageBoundsRect, null);

              // Seiteninhalt zeichnen
              pjItem.DrawPage(args);
              // Items keep their own page counter, so the same item is called again until it
              // reports no more pages.
              bMorePages = args.HasMorePages;

              // Bild als Page im PDF hinzufügen
              PDFHelper.AddNewPdfPage(pdf, pPage);

              // Graphics Object freigeben
              gphx.Dispose();
              // Disposed only after AddNewPdfPage has taken the bitmap.
              pPage.Dispose();
          } while (bMorePages);
        }
        PDFHelper.EndPdfCreation(pdf, _sPdfFileName);
      }

      public override void Preview()
      {
      }

      /// <summary>
      /// Only drawable items can be rendered into the PDF, so external items are rejected.
      /// </summary>
      public override bool IsPJItemSupported(IPrintJobItem pj)
      {
          return pj is IDrawablePJItem;
      }
    }
}
