using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio.Context;
using System.IO;
using common_cs;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Converts archived pages into single image files or into multi-page TIFF and searchable PDF
    /// containers, optionally drawing the annotation layer into the pixels.
    /// </summary>
    public class ImageHelperAnnoSupport
    {
        #region

        /// <summary>
        /// Ändere den Bildtyp einer Seite.
        /// Optional auch Brandung
        /// </summary>
        /// <param name="strOutFileName"></param>
        /// <param name="fileFormat"></param>
        /// <returns></returns>
        public static bool ConvertBase(PAGE_UNION page, string sOutFileName, bool bAnnotationBranding, SINGLE_FILE_FORMAT outFormat, UAManagement.Context.CBaseSystemContext baseSystemContext)
        {
            return ConvertBase(page.fDocFile.strPath, page.fAnnoFile.strPath, sOutFileName, bAnnotationBranding, outFormat, baseSystemContext);
        }


        /// <summary>
        /// Ändert den Bildtyp einer Seite.
        /// Optional auch Brandung.
        /// Benötigt keine ctx
        /// </summary>
        /// <param name="page"></param>
        /// <param name="bAnnotationBranding"></param>
        /// <param name="outFormat"></param>
        /// <param name="baseSystemContext"></param>
        /// <returns></returns>
        public static bool ConvertBase(string sDocImagePath, string sAnnPath, string sOutFileName, bool bAnnotationBranding, SINGLE_FILE_FORMAT outFormat, UAManagement.Context.CBaseSystemContext baseSystemContext)
        {
            // The copy shortcut applies only when nothing is drawn in. With branding and an
            // annotation file the page is always re-rendered.
            if (!bAnnotationBranding || String.IsNullOrEmpty(sAnnPath))
            {
                //kein Annotation Bild!

                string sInExt = System.IO.Path.GetExtension(sDocImagePath).Replace(".", "").ToUpper();

                // The extension is compared in upper case without the dot, so '.tif' and '.TIF'
                // both match, while '.tiff' gives 'TIFF' and goes through re-encoding.
                if ((sInExt == "TIF" && outFormat == SINGLE_FILE_FORMAT.TIF) ||
                    (sInExt == "PNG" && outFormat == SINGLE_FILE_FORMAT.PNG))
                {
                    //soll wieder tif sein -> einfach kopieren
                    //soll png sein und ist png -> kopieren
                    if(sDocImagePath == sOutFileName)
                        return true; //das ist nix zu tun! So muss auch nicht mehr geprüft werden, ob das freie Konstrukt vorhanden ist.

                    // File.Copy without overwrite throws if the target exists. The same-path check
                    // above keeps a file from being copied onto itself.
                    System.IO.File.Copy(sDocImagePath, sOutFileName);

                    return true;
                }
            }


            //Pfad zur Bilddatei in ein GdPict laden - sicher zu gehen
            GdPicture.GdPictureImaging img = new GdPicture.GdPictureImaging();
            img.SetLicenseNumber("GDPICTURE-LICENSE-KEY");
            int id = img.CreateGdPictureImageFromFile(sDocImagePath);

            if (bAnnotationBranding)
            {
                //bandern? Dann muss Doc mit Anno in ein .NET Graphics gerendert werden
                System.Drawing.Bitmap bmp = img.GetBitmapFromGdPictureImage(id);


                //zeichen
                System.Drawing.Bitmap bmpBranded = null;

                // With an annotation file the layer is drawn over the page into bmpBranded.
                // Without one the page is only redrawn into a 24-bit RGB bitmap.
                if (!String.IsNullOrEmpty(sAnnPath))
                {
                    //alte Mimik: Anno mitbranden, falls vorhanden

                    UAManagement.Interfaces.IStampFileProvider pProv = UAAnnotations.StampProviderFactory.CreateStampFileProvider(baseSystemContext, null);

                    UAAnnotations.UAAnnoManagement manager = new UAAnnotations.UAAnnoManagement("", false, pProv);
                    manager.Load(sAnnPath, IntPtr.Zero);
                    manager.Manager.DrawLayerToImage(bmp, ref bmpBranded);
                }
                else
                {
                    //Grafik ohne Stempel künstlich im 24bit (PixelFormat.Format24bppRgb) erzeugen
                    //für PDF notwendig, da im evtl TIF/PNG Indexiert ist (Format 8bbpRGB)
                    bmpBranded = new System.Drawing.Bitmap(bmp.Width, bmp.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmpBranded);
                    g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                    g.Dispose();
                }


                //Branding-Grafik in ein GDPict laden!!! muss wegen der Auflösung sein
                int idB = img.CreateGdPictureImageFromBitmap(bmpBranded);
                // The resolution is taken from the original image so the saved file keeps the
                // scan's DPI rather than that of the intermediate bitmap.
                img.SetHorizontalResolution(idB, img.GetHorizontalResolution(id));
                img.SetVerticalResolution(idB, img.GetVerticalResolution(id));


                bmp.Dispose();
                // The original image and both bitmaps are released here. From now on id refers to
                // the branded image, which the release after saving frees.
                img.ReleaseGdPictureImage(id);

                bmpBranded.Dispose();

                //gebandertes idB ist die neue ID
                id = idB;
            }


            bool bResult;

            switch (outFormat)
            {
                case SINGLE_FILE_FORMAT.TIF:
                    {
                        // Bilevel images use CCITT Group 4, all others LZW.
                        bResult = (img.SaveAsTIFF(id, sOutFileName, img.GetBitDepth(id) == 1 ? GdPicture.TiffCompression.TiffCompressionCCITT4 : GdPicture.TiffCompression.TiffCompressionLZW) == GdPicture.GdPictureStatus.OK);
                        break;
                    }
                case SINGLE_FILE_FORMAT.PNG:
                    {
                        bResult = (img.SaveAsPNG(id, sOutFileName) == GdPicture.GdPictureStatus.OK);
                        break;
                    }
                default:
                    return false;
            }

            img.ReleaseGdPictureImage(id);

            return bResult;
        }



        /// <summary>
        /// Gibt die Seiten im gewünschten Containerformat. Sehr simple.
        /// Optional auch mit Branding.
        /// Bentötigt keine Context.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="sOutFileName"></param>
        /// <param name="bAnnotationBranding"></param>
        /// <param name="outFormat"></param>
        /// <param name="baseSystemContext"></param>
        /// <returns></returns>
        public static bool ConvertBase(common_cs.PAGE_UNION[] pages, string sCombinedUserString, string sOutFileName, string sTmpFolderPath, bool bAnnotationBranding, CONTAINER_FILE_FORMAT outFormat, UAManagement.Context.CBaseSystemContext baseSystemContext)
        {
            // A null or empty page list returns false and creates no file.
            if (pages == null || pages.Length == 0)
                return false;

            List<string> tmps = new List<string>();

            try
            {
                //Doc & Anno Seiten müssen einzeln gebrandet in ein tmpPfad als tif abgelegt werden!

                foreach (common_cs.PAGE_UNION page in pages)
                {
                    //Einzelseiten Brandung TMP!

                    //TMP-Datei-Pfad bestimmen
                    string sTmpFilePath = System.IO.Path.Combine(sTmpFolderPath, System.IO.Path.GetRandomFileName());
                    // The random name keeps the page's own extension, e.g. 'x3k1q0ab.png' for a
                    // PNG page, although the content is always requested as TIF.
                    sTmpFilePath = System.IO.Path.ChangeExtension(sTmpFilePath, System.IO.Path.GetExtension(page.fDocFile.strPath));


                    //Einzelseite bei Bedarf mandanten tmp-Datei brandet (die in den eben festgelegten Pfad kommt)
                    //Wenn fehlschlag, dann wieder leerer eintrag!
                    //Synchrone Dateien.
                    if (!ConvertBase(page, sTmpFilePath, bAnnotationBranding, SINGLE_FILE_FORMAT.TIF, baseSystemContext))
                        return false;

                    // A temp path is recorded only after its page converted, and the first failure
                    // returns false. The finally block still deletes the pages written so far.
                    tmps.Add(sTmpFilePath);
                }


                switch (outFormat)
                {
                    case CONTAINER_FILE_FORMAT.MULTI_TIF:
                        // Temp files are passed in page order, which becomes the page order of the
                        // container.
                        return (common_cs.ImageHelper.ConvertToMultiTiff(tmps.ToArray(), sOutFileName) == GdPicture.GdPictureStatus.OK);
                    case CONTAINER_FILE_FORMAT.PDF:
                        // 'deu' is the three-letter code for German. The Res\Data folder under
                        // DEF_BIN is passed along with it.
                        return common_cs.PDFHelper.CreateSearchablePDFfromTiffBase(tmps.ToArray(), sOutFileName, "deu", System.IO.Path.Combine(baseSystemContext.Dirs.DEF_BIN, "Res", "Data"), "", sCombinedUserString, "", "", sCombinedUserString, baseSystemContext);
                    default:
                        return false;
                }
            }
            finally
            {
                //tmps löschen!
                foreach (string tmpFileName in tmps)
                {
                    try
                    {
                        // Delete errors are ignored so that a locked temp file cannot replace the
                        // result being returned.
                        System.IO.File.Delete(tmpFileName);
                    }
                    catch { }
                }
            }
        }


        #endregion



        /// <summary>
        /// Ändert den Bildtyp einer Seite.
        /// Optional mit Brandung
        /// </summary>
        /// <param name="strOutFileName"></param>
        /// <param name="fileFormat"></param>
        /// <returns></returns>
        public static bool Convert(string sDocImagePath, string sAnnPath, string sOutFileName, bool bAnnotationBranding, SINGLE_FILE_FORMAT outFormat, CSystemContext systemContext)
        {
            string sInExt = System.IO.Path.GetExtension(sDocImagePath).Replace(".", "").ToUpper();

            // Only these image extensions are converted. Any other file, e.g. a PDF, is copied
            // unchanged and reported as success regardless of outFormat and branding.
            switch (sInExt)
            {
                case "TIF":
                case "PNG":
                case "GIF":
                case "JPG":
                case "JPEG":
                    //Bilder, die wir brauchen!
                    break;
                default:
                    System.IO.File.Copy(sDocImagePath, sOutFileName);
                    return true;
            }



            // Unlike ConvertBase, GIF requested as TIF and JPG or JPEG requested as PNG are also
            // copied byte for byte, so the output keeps its original encoding.
            if (!bAnnotationBranding || String.IsNullOrEmpty(sAnnPath))
            {
                //kein Annotation Bild! ABer auch gleiches Format?!

                if ((sInExt == "TIF" && outFormat == SINGLE_FILE_FORMAT.TIF) ||
                    (sInExt == "PNG" && outFormat == SINGLE_FILE_FORMAT.PNG) ||
                    (sInExt == "GIF" && outFormat == SINGLE_FILE_FORMAT.TIF) ||
                    (sInExt == "JPG" && outFormat == SINGLE_FILE_FORMAT.PNG) ||
                    (sInExt == "JPEG" && outFormat == SINGLE_FILE_FORMAT.PNG))
                {
                    //soll wieder tif sein -> einfach kopieren
                    //soll png sein und ist png -> kopieren

                    if (sDocImagePath == sOutFileName)
                        return true; //das ist nix zu tun! So muss auch nicht mehr geprüft werden, ob das freie Konstrukt vorhanden ist.

                    // This throws if sOutFileName already exists, since File.Copy is called
                    // without overwrite.
                    System.IO.File.Copy(sDocImagePath, sOutFileName);

                    return true;
                }
            }


            //Pfad zur Bilddatei in ein GdPict laden - sicher zu gehen
            GdPicture.GdPictureImaging img = new GdPicture.GdPictureImaging();
            img.SetLicenseNumber("GDPICTURE-LICENSE-KEY");
            int id = img.CreateGdPictureImageFromFile(sDocImagePath);


            if (bAnnotationBranding)
            {
                //bandern? Dann muss Doc mit Anno in ein .NET Graphics gerendert werden
                System.Drawing.Bitmap bmp = img.GetBitmapFromGdPictureImage(id);


                //zeichen
                System.Drawing.Bitmap bmpBranded = null;

                if (!String.IsNullOrEmpty(sAnnPath))
                {
                    //alte Mimik: Anno mitbranden, falls vorhanden

                    UAManagement.Interfaces.IStampFileProvider pProv = UAAnnotations.StampProviderFactory.CreateStampFileProvider(systemContext, null);

                    UAAnnotations.UAAnnoManagement manager = new UAAnnotations.UAAnnoManagement("", false, pProv);
                    manager.Load(sAnnPath, IntPtr.Zero);
                    manager.Manager.DrawLayerToImage(bmp, ref bmpBranded);
                }
                else
                {
                    //Grafik ohne Stempel künstlich im 24bit (PixelFormat.Format24bppRgb) erzeugen
                    //für PDF notwendig, da im evtl TIF/PNG Indexiert ist (Format 8bbpRGB)
                    bmpBranded = new System.Drawing.Bitmap(bmp.Width, bmp.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmpBranded);
                    g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                    g.Dispose();
                }



                //Branding-Grafik in ein GDPict laden!!! muss wegen der Auflösung sein
                int idB = img.CreateGdPictureImageFromBitmap(bmpBranded);
                img.SetHorizontalResolution(idB, img.GetHorizontalResolution(id));
                img.SetVerticalResolution(idB, img.GetVerticalResolution(id));

                bmp.Dispose();
                img.ReleaseGdPictureImage(id);

                bmpBranded.Dispose();

                //gebandertes idB ist die neue ID
                id = idB;
            }


            bool bResult;

            // Unlike ConvertBase, this method also writes GIF and JPEG.
            switch (outFormat)
            {
                case SINGLE_FILE_FORMAT.TIF:
                    //auf tif normalisieren!
                    bResult = (img.SaveAsTIFF(id, sOutFileName, img.GetBitDepth(id) == 1 ? GdPicture.TiffCompression.TiffCompressionCCITT4 : GdPicture.TiffCompression.TiffCompressionLZW) == GdPicture.GdPictureStatus.OK);
                    break;
                case SINGLE_FILE_FORMAT.PNG:
                    bResult = (img.SaveAsPNG(id, sOutFileName) == GdPicture.GdPictureStatus.OK);
                    break;
                case SINGLE_FILE_FORMAT.GIF:
                    bResult = (img.SaveAsGIF(id, sOutFileName) == GdPicture.GdPictureStatus.OK);
                    break;
                case SINGLE_FILE_FORMAT.JPG:
                    bResult = (img.SaveAsJPEG(id, sOutFileName) == GdPicture.GdPictureStatus.OK);
                    break;
                default:
                    return false;
            }

            img.ReleaseGdPictureImage(id);

            return bResult;
        }



        /// <summary>
        /// Gibt das Image im gewünschten Format. Sehr simple.
        /// Mit Branding.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="sOutFileName"></param>
        /// <param name="bAnnotationBranding"></param>
        /// <param name="outFormat"></param>
        /// <param name="sysContext"></param>
        /// <returns></returns>
        public static bool Convert(common_cs.PAGE_UNION page, string sOutFileName, bool bAnnotationBranding, SINGLE_FILE_FORMAT outFormat, CSystemContext sysContext)
        {
            return Convert(page.fDocFile.strPath, page.fAnnoFile.strPath, sOutFileName, bAnnotationBranding, outFormat, sysContext);
        }



        /// <summary>
        /// Gibt die Seiten im gewünschten Containerformat. Sehr simple.
        /// Mit Branding.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="sOutFileName"></param>
        /// <param name="bAnnotationBranding"></param>
        /// <param name="outFormat"></param>
        /// <param name="sysContext"></param>
        /// <returns></returns>
        public static bool Convert(common_cs.PAGE_UNION[] pages, string sOutFileName, string sTmpFolderPath, bool bAnnotationBranding, CONTAINER_FILE_FORMAT outFormat, CUserContext userContext)
        {
            // A null or empty page list returns false and creates no file.
            if (pages == null || pages.Length == 0)
                return false;

            List<string> tmps = new List<string>();

            try
            {
                //Doc & Anno Seiten müssen einzeln gebrandet in ein tmpPfad als tif abgelegt werden!

                foreach (common_cs.PAGE_UNION page in pages)
                {
                    //Einzelseiten Brandung TMP!

                    //TMP-Datei-Pfad bestimmen
                    string sTmpFilePath = System.IO.Path.Combine(sTmpFolderPath, System.IO.Path.GetRandomFileName());
                    sTmpFilePath = System.IO.Path.ChangeExtension(sTmpFilePath, System.IO.Path.GetExtension(page.fDocFile.strPath));



                    //Einzelseite bei Bedarf mandanten tmp-Datei brandet (die in den eben festgelegten Pfad kommt)
                    //Wenn fehlschlag, dann wieder leerer eintrag!
                    //Synchrone Dateien.
                    if (!Convert(page, sTmpFilePath, bAnnotationBranding, SINGLE_FILE_FORMAT.TIF, userContext.Data.SystemContext))
                        return false;


                    // A temp path is recorded only after its page converted, so the finally block
                    // deletes exactly the files that were written.
                    tmps.Add(sTmpFilePath);
                }


                switch (outFormat)
                {
                    case CONTAINER_FILE_FORMAT.MULTI_TIF:
                        return (common_cs.ImageHelper.ConvertToMultiTiff(tmps.ToArray(), sOutFileName) == GdPicture.GdPictureStatus.OK);
                    case CONTAINER_FILE_FORMAT.PDF:

                        string sCombinedUserString = userContext.Data.GetCombinedUserString();


                        // These are the same PDF arguments as in ConvertBase, but resolved from
                        // the user context.
                        return common_cs.PDFHelper.CreateSearchablePDFfromTiff(tmps.ToArray(), sOutFileName, "deu", System.IO.Path.Combine(userContext.Data.SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data"), "", sCombinedUserString, "", "", sCombinedUserString, userContext.Data.SystemContext);
                    default:
                        return false;
                }
            }
            finally
            {
                //tmps löschen!
                foreach (string tmpFileName in tmps)
                {
                    try
                    {
                        System.IO.File.Delete(tmpFileName);
                    }
                    catch { }
                }
            }
        }
    }
}
