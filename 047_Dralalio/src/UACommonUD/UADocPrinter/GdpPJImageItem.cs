using System;
using System.Drawing.Printing;
using System.Drawing;
using common_cs;
using System.IO;
using Dralalio.UAAnnotations;
using Dralalio.Common;
using UAManagement.Interfaces;
using GdPicture;



namespace Dralalio.UACommonUD.UADocPrinter
{
   /// <summary>
   /// Diese Klasse repräsentiert eine Bilddatei im Dokumenten-Druckjob für Dralalio.
   /// </summary>
   public class GdpPJImageItem : ImagePJ, IDrawablePJItem
   {
     /// <summary>
     /// Passed to the stamp provider factory when annotations are loaded.
     /// </summary>
     private Dralalio.Context.CSystemContext _sysContext = null;

     /// <summary>
     /// Initialisiert die Klasse.
     /// </summary>
     /// <param name="settings">Aktuelle Drucker-Settings</param>
     /// <param name="page">Zu druckende Datei</param>
     public GdpPJImageItem(PrinterSettings settings, PAGE_UNION page, Dralalio.Common.PrintingModus prnModus, IntPtr handle, string sAnnoAutorKuerzel, Dralalio.Context.CSystemContext sysContext)
        : base(settings, page, prnModus, handle, sAnnoAutorKuerzel)
      {
        _sysContext = sysContext;
     }

     /// <summary>
     /// Seite <c>HasMorepages</c> des Print-Auftrages auf FALSE setzen!
     /// </summary>
     /// <param name="args">Aktuelles PrintPageEventArgs</param>
     /// <returns>True = OK; False = Fehler</returns>
     public bool DrawPage(PrintPageEventArgs args)
     {
        // Always prints exactly one page: the whole image, with the annotation overlay when the
        // printing mode asks for it.
        GdPictureImaging gdImaging = new GdPictureImaging();
        gdImaging.SetLicenseNumber("YOUR_GDPICTURE_LICENSE_KEY");
        string sAnnoFileName = _page.fAnnoFile.strPath;

        // laden
        int pdfLoaded = gdImaging.CreateGdPictureImageFromFile(_page.fDocFile.strPath);
        if (pdfLoaded == 0)
           return false;
        Bitmap bitmapOutput;
        bitmapOutput = (Bitmap)gdImaging.GetBitmapFromGdPictureImage(pdfLoaded);

         // Annotationen
        if (CExceptionExtension.IsFlagIncluded(_prnModus, PrintingModus.ANNOTATIONS))
        {
             // If there is no annotation file, or the file is missing, the image prints without an
             // overlay and without an error.
             if (!string.IsNullOrEmpty(sAnnoFileName))
             {
                 FileInfo fileAnno = new FileInfo(sAnnoFileName);
                 if (fileAnno.Exists)
                 {
                     IStampFileProvider stampProvider = StampProviderFactory.CreateStampFileProvider(_sysContext, null);
                     UAAnnoManagement annManager = new UAAnnoManagement(_sAnnoAutorKuerzel, false, stampProvider);
                     annManager.Load(fileAnno.FullName, _handle);

                     System.Drawing.Bitmap annotateBitmap = null;
                     annManager.Manager.DrawLayerToImage(bitmapOutput, ref annotateBitmap);
                     // The annotated copy replaces the original. The original is disposed first,
                     // so only one bitmap is left to dispose at the end.
                     bitmapOutput.Dispose();
                     bitmapOutput = annotateBitmap;
                 }
             }
         }

        // rescale the image that it fits to the page
        ImagePJ.DrawImage(args, bitmapOutput, true);
             
        gdImaging.ReleaseGdPictureImage(pdfLoaded);
        bitmapOutput.Dispose();
        // A single image is one page, so the print loop moves on to the next item.
        args.HasMorePages = false;

        return true;
      }

     /// <summary>
     /// Prüft, ob der derzeit ausgewählte File-Name vom Backlord unterstützt wird.
     /// </summary>
     /// <param name="sFileExtension">Datei-Erweiterung</param>
     /// <returns>TRUE = supported; FALSE = not supported</returns>
     public static bool IsFileTypeSupported(string sFileExtension)
     {
         // Expects a non-null name. Path.GetExtension returns an empty string when there is no
         // extension, and that case is rejected below. ToUpper makes the match case-insensitive.
         string Ext = Path.GetExtension(sFileExtension).ToUpper();
         if (string.IsNullOrEmpty(Ext))
            return false;

         // Substring(1) drops the leading dot. Only the spellings listed match, so ".tiff" is not
         // supported.
         switch (Ext.Substring(1))
         {
           case "JPG":
           case "JPEG":
           case "PNG":
           case "BMP":
           case "XPM":
           case "XBM":
           case "GIF":
           case "TIF":
              return true;
         }
         return false;
     }
   }
}
