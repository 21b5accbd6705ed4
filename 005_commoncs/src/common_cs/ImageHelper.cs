/*
 * Converts and inspects scanned images and PDFs with the GdPicture library. It splits multi-page
 * TIFFs and PDFs into one file per page, reduces color to grayscale or bitonal, merges files,
 * applies edit operations and undoes orientation tags. Most methods create their own
 * GdPictureImaging or GdPicturePDF object, register the license key, load a file into an integer
 * image handle, change and save it, then release the handle, so no image state survives between
 * calls. PDFs are rendered here or by an external converter program, after trying stored passwords
 * and optionally asking the user. Color detection and portfolio checks start external programs
 * whose paths come from the application's ini file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using GdPicture;
using UAManagement;
using UAManagement.Fibu;
using System.Data.Odbc;
using System.Windows.Forms;
using UAManagement.Helpers;
using Dralalio.Context;
namespace common_cs
{
    /// <summary>
    /// Apart from the two drawing methods, every member is static and the class keeps no mutable
    /// fields, so calls do not depend on each other or on their order.
    /// </summary>
    public class ImageHelper
    {
        /// <summary>
        /// Registered before each GdPicture object is used, either per imaging object through
        /// SetLicenseNumber or through LicenseManager.RegisterKEY on the PDF paths.
        /// </summary>
        private const string LicenseKeyGdPicture = "YOUR-GDPICTURE-LICENSE-KEY";

        /// <summary>
        /// Chooses the page files written by ConvertMultiTiff and ConvertPDF: TIFF gives a .tif
        /// saved with CCITT Group 4 compression and PNG gives a .png; the external converter exe
        /// receives the choice as well.
        /// </summary>
        public enum TARGET_IMAGE_FORMAT
        {
            TIFF,
            PNG
        }

        /// <param name="basicImage"> diese wird überschrieben</param>
        public void PaintOverlayImage(Image basicImage, Image toOverlay, PaintProps pp)
        {
            using (Graphics gr = Graphics.FromImage(basicImage))
            {
                Rectangle imRect;
                // Places the overlay at its natural size in the chosen corner of basicImage, which
                // is drawn on in place; any other PaintProps value falls back to the top left.
                // Example: an 800x600 base with a 100x50 overlay and BottomRight gives the
                // rectangle (700, 550, 100, 50).
                switch (pp)
                {
                    case PaintProps.TopLeft:
                        imRect = new Rectangle(0, 0, toOverlay.Width, toOverlay.Height);
                        break;
                    case PaintProps.TopRight:
                        imRect = new Rectangle(basicImage.Width - toOverlay.Width, 0, toOverlay.Width, toOverlay.Height);
                        break;
                    case PaintProps.BottomLeft:
                        imRect = new Rectangle(0, basicImage.Height - toOverlay.Height, toOverlay.Width, toOverlay.Height);
                        break;
                    case PaintProps.BottomRight:
                        imRect = new Rectangle(basicImage.Width - toOverlay.Width, basicImage.Height - toOverlay.Height, toOverlay.Width, toOverlay.Height);
                        break;
                    default:
                        imRect = new Rectangle(0, 0, toOverlay.Width, toOverlay.Height);
                        break;
                }

                try
                {
                    gr.DrawImage(toOverlay, imRect, new Rectangle(0, 0, toOverlay.Width, toOverlay.Height), GraphicsUnit.Pixel);
                }
                catch (Exception ex)
                {
                    throw (ex);
                }
            }
        }


        /// <summary>
        /// Draws a border with the given pen directly into the bitmap. Width - 1 and Height - 1 are
        /// used because a GDI+ rectangle outline covers one pixel more than its size, so on a 40x60
        /// image the edges land on columns 0 and 39 and rows 0 and 59.
        /// </summary>
        public void PaintThumbFrame(Image myBMP, Pen p)
        {
            Graphics gr = Graphics.FromImage(myBMP);
            gr.DrawRectangle(p, 0, 0, myBMP.Width - 1, myBMP.Height - 1);
            gr.Dispose();

        }

        /// <summary>
        /// Convenience overload without progress reporting; it passes a null progress object, which
        /// the main overload checks before each progress call.
        /// </summary>
        public static List<String> ConvertMultiTiff(String strDestinationPath, String strMultiTiffFilename, AdjustColorType colorType = AdjustColorType.None)
        {
            return ConvertMultiTiff(strDestinationPath, strMultiTiffFilename, null, colorType);
        }

        /// <summary>
        /// Fixes the output format to TIFF and forwards to the overload that takes
        /// TARGET_IMAGE_FORMAT.
        /// </summary>
        public static List<String> ConvertMultiTiff(String strDestinationPath, String strMultiTiffFilename, IUAProgressInfo pi, AdjustColorType colorType = AdjustColorType.None)
        {
            return ConvertMultiTiff(strDestinationPath, strMultiTiffFilename, TARGET_IMAGE_FORMAT.TIFF, pi, colorType);
        }

        /// <summary>
        /// Saves the handle in the format named by the extension, which may come with or without a
        /// dot and in any case. TIF uses CCITT Group 4 and JPG or JPEG quality 85. Any other
        /// extension, TIFF spelled with two F included, writes nothing and still returns OK.
        /// </summary>
        internal static GdPictureStatus SaveByExtension(GdPictureImaging Imaging1, int n_CurrentImage, string sDestFile, string sExt)
        {
            switch (sExt.Replace(".", "").ToUpper())
            {
                case "TIF":
                    return Imaging1.SaveAsTIFF(n_CurrentImage, sDestFile, TiffCompression.TiffCompressionCCITT4);
                case "JPG":
                case "JPEG":
                    return Imaging1.SaveAsJPEG(n_CurrentImage, sDestFile, 85);
                case "PNG":
                    return Imaging1.SaveAsPNG(n_CurrentImage, sDestFile);
                case "BMP":
                    return Imaging1.SaveAsBMP(n_CurrentImage, sDestFile);
                case "XPM":
                    return Imaging1.SaveAsXPM(n_CurrentImage, sDestFile);
                case "GIF":
                    return Imaging1.SaveAsGIF(n_CurrentImage, sDestFile);
                default:
                    return GdPictureStatus.OK;

            }
        }

        /// <summary>
        /// Writes sInPath to sOutPath with the requested color reduction and keeps the input's file
        /// format, because SaveByExtension picks the writer from the input's extension. Returns
        /// true only when the last recorded status is OK; any exception, for instance from
        /// File.Copy, yields false.
        /// </summary>
        public static bool AdjustColorTypeOnPicture(String sInPath, String sOutPath, AdjustColorType adjustColorType)
        {
            GdPictureStatus eGDStatus = GdPictureStatus.OK;
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sInPath);
                switch (adjustColorType)
                {

                    case AdjustColorType.None:
                        // None writes no pixels: the input is copied only when the output does not
                        // exist yet, so an existing output file stays as it is even though Copy is
                        // told to overwrite.
                        if (!File.Exists(sOutPath))
                        {
                            File.Copy(sInPath, sOutPath, true);
                        }
                        eGDStatus = GdPictureStatus.OK;
                        break;
                    case AdjustColorType.Grayscale:
                        if (Imaging1.IsGrayscale(n_CurrentImage))
                        {
                            if (!File.Exists(sOutPath))
                            {
                                File.Copy(sInPath, sOutPath, true);
                            }
                            eGDStatus = GdPictureStatus.OK;
                        }
                        else
                        {
                            // Only a non-grayscale image is converted and saved again; an image
                            // that is already grayscale follows the same copy rule as None.
                            Imaging1.ConvertTo8BppGrayScale(n_CurrentImage);
                            eGDStatus = SaveByExtension(Imaging1, n_CurrentImage, sOutPath, Path.GetExtension(sInPath).Replace(".", "").ToUpper());
                        }
                        break;
                    case AdjustColorType.Monochrome:
                        // Monochrome saves only when the image is not already bitonal; for a
                        // bitonal input nothing is written to sOutPath and the method still
                        // returns true.
                        if (!Imaging1.IsBitonal(n_CurrentImage))
                        {
                            Imaging1.FxBlackNWhite(n_CurrentImage, BitonalReduction.HybridThreshold);
                            eGDStatus = SaveByExtension(Imaging1, n_CurrentImage, sOutPath, Path.GetExtension(sInPath).Replace(".", "").ToUpper());
                        }

                        break;

                }

                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            catch
            {
                eGDStatus = GdPictureStatus.Aborted;
            }
            return (eGDStatus == GdPictureStatus.OK);
        }

        /// <summary>
        /// Counterpart of AdjustColorTypeOnPicture that writes TIFF whenever pixels change, limits
        /// very large scans in size and raises low resolutions to 300 dpi in the converting cases.
        /// For None and for already-grayscale input it overwrites sOutPath with a copy unless the
        /// two paths are equal.
        /// </summary>
        public static bool AdjustColorTypeOnTiff(String sInPath, String sOutPath, AdjustColorType adjustColorType)
        {
            GdPictureStatus eGDStatus = GdPictureStatus.OK;
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sInPath);

                int nWidth = Imaging1.GetWidth(n_CurrentImage);
                int nHeight = Imaging1.GetHeight(n_CurrentImage);
                // Scans more than 6000 pixels wide or high are resized from their original width
                // and height and end at half of both before any color step; an 8000x5000 page
                // becomes 4000x2500.
                if ((nWidth > 6000) || (nHeight > 6000))
                {
                    if ((nWidth > 12000) || (nHeight > 12000))
                        Imaging1.Resize(n_CurrentImage, nWidth / 4, nHeight / 4, System.Drawing.Drawing2D.InterpolationMode.Bilinear);

                    if ((nWidth > 6000) || (nHeight > 6000))
                        Imaging1.Resize(n_CurrentImage, nWidth / 2, nHeight / 2, System.Drawing.Drawing2D.InterpolationMode.Bilinear);
                }

                switch (adjustColorType)
                {

                    case AdjustColorType.None:
                        // None and the already-grayscale case copy the file byte for byte,
                        // so the resize above is not written out; a copy onto itself is skipped.
                        if (sInPath != sOutPath)
                        {
                            File.Copy(sInPath, sOutPath, true);
                        }

                        eGDStatus = GdPictureStatus.OK;
                        break;
                    case AdjustColorType.Grayscale:
                        if (Imaging1.IsGrayscale(n_CurrentImage))
                        {
                            if (sInPath != sOutPath)
                            {
                                File.Copy(sInPath, sOutPath, true);
                            }
                            eGDStatus = GdPictureStatus.OK;
                        }
                        else
                        {
                            Imaging1.ConvertTo8BppGrayScale(n_CurrentImage);
                            float resV = Imaging1.GetVerticalResolution(n_CurrentImage);
                            float resH = Imaging1.GetHorizontalResolution(n_CurrentImage);
                            // If either axis is at 150 dpi or less, both axes are set to 300 dpi
                            // before saving, so a 96x96 or 200x150 image is tagged 300x300 while a
                            // 200x200 image keeps its values.
                            if ((resV <= 150) || (resH <= 150))
                            {
                                Imaging1.SetVerticalResolution(n_CurrentImage, 300f);
                                Imaging1.SetHorizontalResolution(n_CurrentImage, 300f);
                            }
                            eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                        }
                        break;
                    case AdjustColorType.Monochrome:
                        {
                            // Monochrome always runs the bitonal reduction, even on an image that
                            // is already bitonal, and always saves as TIFF, without the copy
                            // shortcut of the other cases.
                            Imaging1.FxBlackNWhite(n_CurrentImage, BitonalReduction.HybridThreshold);
                            float resV = Imaging1.GetVerticalResolution(n_CurrentImage);
                            float resH = Imaging1.GetHorizontalResolution(n_CurrentImage);
                            if ((resV <= 150) || (resH <= 150))
                            {
                                Imaging1.SetVerticalResolution(n_CurrentImage, 300f);
                                Imaging1.SetHorizontalResolution(n_CurrentImage, 300f);
                            }
                            eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                        }
                        break;



                }

                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            catch
            {
                // Any exception, for example from File.Copy, makes the method return false.
                eGDStatus = GdPictureStatus.Aborted;
            }
            return (eGDStatus == GdPictureStatus.OK);
        }

        /// <summary>
        /// Die Pages werden in Tiff gewandelt
        /// </summary>
        public static List<String> ConvertMultiTiff(String strDestinationPath, String strMultiTiffFilename, TARGET_IMAGE_FORMAT targetImageFormat, IUAProgressInfo pi, AdjustColorType colorType = AdjustColorType.None)
        {
            // Works in two passes. The first selects each page of the source TIFF and saves it as
            // its own file. The second reopens every file that was created, applies colorType and
            // saves it again under the same name. Only files that exist after saving are returned,
            // in page order; a page whose file is missing is skipped and gets no color step.
            List<string> lstRet = new List<string>();

            GdPictureImaging Imaging1 = new GdPictureImaging();

            Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
            int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(strMultiTiffFilename);
            Imaging1.TiffOpenMultiPageForWrite(true);
            Imaging1.GifOpenMultiFrameForWrite(true);
            // The destination folder is created on demand, missing parent folders included, as
            // Directory.CreateDirectory does.
            if (!Directory.Exists(strDestinationPath))
            {
                Directory.CreateDirectory(strDestinationPath);
            }

            int iPageCount = Imaging1.TiffGetPageCount(n_CurrentImage);
            // Progress runs from 0 to the page count, with one Step2 call per page that passes -1
            // and the file name just written, followed by Stop2 after the loop.
            if (pi != null)
            {
                pi.Start2(0, iPageCount, "Multitiff verarbeiten");

            }
            // TIFF pages are numbered from 1, so the loop runs from 1 to iPageCount inclusive.
            for (int idx = 1; idx <= iPageCount; idx++)
            {
                Imaging1.TiffSelectPage(n_CurrentImage, idx);
                // Page files are named after the source without its extension plus a three-digit
                // page number, so page 7 of scan.tif becomes scan007.tif; page 1000 and above
                // simply get more digits.
                string stroutfileName = strDestinationPath + "\\" + Path.GetFileNameWithoutExtension(strMultiTiffFilename) + idx.ToString("000");
                switch (targetImageFormat)
                {
                    case TARGET_IMAGE_FORMAT.TIFF:
                        stroutfileName = stroutfileName + ".tif";
                        Imaging1.SaveAsTIFF(n_CurrentImage, stroutfileName, TiffCompression.TiffCompressionCCITT4);
                        break;
                    case TARGET_IMAGE_FORMAT.PNG:
                        stroutfileName = stroutfileName + ".png";
                        Imaging1.SaveAsPNG(n_CurrentImage, stroutfileName);
                        break;
                }

                if ((new FileInfo(stroutfileName)).Exists)
                {
                    lstRet.Add(stroutfileName);
                }
                if (pi != null)
                {
                    pi.Step2(-1, stroutfileName);
                }
            }
            if (pi != null)
                pi.Stop2();
            Imaging1.ReleaseGdPictureImage(n_CurrentImage);

            // The second pass uses a fresh imaging object and loads each page file separately, so
            // the color change is applied to the single-page file and replaces it in place; with
            // None the file is still loaded and saved again.
            Imaging1 = new GdPictureImaging();
            Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
            foreach (var file in lstRet)
            {
                n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(file);

                switch (colorType)
                {
                    case AdjustColorType.Grayscale:
                        Imaging1.ConvertTo8BppGrayScale(n_CurrentImage);
                        break;

                    case AdjustColorType.Monochrome:
                        Imaging1.FxBlackNWhite(n_CurrentImage, BitonalReduction.HybridThreshold);
                        break;

                    case AdjustColorType.None:
                        break;
                }

                switch (targetImageFormat)
                {
                    case TARGET_IMAGE_FORMAT.TIFF:
                        Imaging1.SaveAsTIFF(n_CurrentImage, file, TiffCompression.TiffCompressionCCITT4);

                        break;
                    case TARGET_IMAGE_FORMAT.PNG:
                        Imaging1.SaveAsPNG(n_CurrentImage, file);
                        break;
                }

                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }

            return lstRet;
        }

        /// <summary>
        /// Pdf in TIFF umwandeln
        /// Returns List of filenames
        /// </summary>
        /// <param name="strPDFFilename"> Filename of pdffile to convert</param>
        public static List<String> ConvertPDF(String strDestinationPath, String strPDFFilename, ref FileConverterReturnCodes fileConverterReturnCode, AdjustColorType colorType = AdjustColorType.Monochrome)
        {
            // Passes no converter exe, so the GdPicture renderer is used, and converts all pages
            // to TIFF.
            return ConvertPDF(strDestinationPath, strPDFFilename, TARGET_IMAGE_FORMAT.TIFF, null, null, ref fileConverterReturnCode, 5, 1, int.MaxValue, false, colorType);
        }
        public static List<String> ConvertPDF(String strDestinationPath, String strPDFFilename, string sFileConverterExe,
           int nTimeoutInMinutes, bool bAllowAskUserPwd, ref FileConverterReturnCodes fileConverterReturnCode, AdjustColorType colorType = AdjustColorType.Monochrome)
        {
            // Forwards with a caller-chosen converter exe and timeout; when the exe path is empty
            // or the file is missing, the main overload falls back to GdPicture.
            return ConvertPDF(strDestinationPath, strPDFFilename, TARGET_IMAGE_FORMAT.TIFF, null, sFileConverterExe, ref fileConverterReturnCode, nTimeoutInMinutes, 1, int.MaxValue, bAllowAskUserPwd, colorType);
        }
        public static List<String> ConvertPDF(String strDestinationPath, String strPDFFilename, string sFileConverterExe,
          int nTimeoutInMinutes,  ref FileConverterReturnCodes fileConverterReturnCode, AdjustColorType colorType = AdjustColorType.Monochrome)
        {
            // Same as the overload above, with asking the user for a password turned off.
            return ConvertPDF(strDestinationPath, strPDFFilename, TARGET_IMAGE_FORMAT.TIFF, null, sFileConverterExe, ref fileConverterReturnCode, nTimeoutInMinutes, 1, int.MaxValue, false, colorType);
        }

        /// <summary>
        /// Asks the external color detector which AdjustColorType fits sFile and returns Monochrome
        /// when the detector program is not found. Each run gets a new GUID-named folder under the
        /// system temp path, which is passed as --tmpdir and deleted recursively afterwards
        /// together with the password file.
        /// </summary>
        public static AdjustColorType GetAutoColorTypeFromFile(string sFile, ref int nRetCode, int nTimeoutInMinutes)
        {
            AdjustColorType eRet = AdjustColorType.Monochrome;
            
            // The detector's path is read from the application's ini file through Exes; if no file
            // exists at that path, no process is started and nothing is written to disk.
            Dralalio.Context.Exes AppExes = new Dralalio.Context.Exes(CHelpFunctions.GetBririvanIniPath());
            if (File.Exists(AppExes.UAColorDetector))
            {
                
                //Temp-Folder anlegen
                string sTemp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                if (!Directory.Exists(sTemp))
                {
                    Directory.CreateDirectory(sTemp);
                }
                string sArgs = string.Format(@"--file=""{0}"" --tmpdir=""{1}"" ", sFile, sTemp);

                // Path.GetTempFileName already returns a full path and creates an empty file, and
                // Path.Combine returns a rooted second argument unchanged, so sPwdFile is that new
                // temp file; it exists even for non-PDF input and is deleted at the end.
                string sPwdFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
                // Only PDFs get the password list: every stored password is written one per line
                // to the temp file, and the argument string is rebuilt with the file's path added
                // as --pdfpwdfile.
                if (Path.GetExtension(sFile).Replace(".", "").ToUpper() == "PDF")
                {
                    CConnectionContext ctxt = new CConnectionContext();
                    ctxt.Init(null, null);
    
                    using (StreamWriter sw = new StreamWriter(sPwdFile))
                    {
                        
                        // An ODBC connection on the same ConnStrUD string stays open while the
                        // passwords are read; PdfPasswd receives the connection string, not this
                        // connection object.
                        using (OdbcConnection conn = new OdbcConnection(ctxt.ConnStrUD))
                        {
                            conn.Open();
                            PdfPasswd pwd = new PdfPasswd(ctxt.ConnStrUD);
                            foreach (FilePasswdInfo item in pwd.GetPasswordsInfos())
                            {
                                sw.WriteLine(item.PWD);
                            }
                        }
                    }
                    sArgs = string.Format(@"--file=""{0}"" --tmpdir=""{1}"" --pdfpwdfile=""{2}""", sFile, sTemp, sPwdFile);

                }
                Process p = new Process();
                p.StartInfo.FileName = AppExes.UAColorDetector;
                p.StartInfo.Arguments = sArgs;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                if (p.StartInfo.Arguments != null)
                {
                    p.Start();
                }
                // The timeout is given in minutes, so 5 becomes 300000 milliseconds for
                // WaitForExit.
                int iTimeOut = 60000 * nTimeoutInMinutes;
                // ExitCode is read only when the process ended within the timeout; a process still
                // running is killed below and keeps the default.
                if (p.WaitForExit(iTimeOut) && p.ExitCode >= 0)
                {
                    // The detector's exit code is cast directly to AdjustColorType, so its codes
                    // must match the numeric values of that enum. A negative code keeps the
                    // default Monochrome.
                    eRet = (AdjustColorType)p.ExitCode;
                }
                // A detector still running after the timeout is killed and awaited before the temp
                // folder and password file are deleted below.
                if (!p.HasExited)
                {
                    p.Kill();
                    p.WaitForExit();
                }
                if (Directory.Exists(sTemp))
                {
                    Directory.Delete(sTemp, recursive: true);
                }
                if (File.Exists(sPwdFile))
                {
                    File.Delete(sPwdFile);
                }
            }
            return eRet;
        }

        /// <summary>
        /// Pdf in TIFF umwandeln
        /// Returns List of filenames
        /// </summary>
        /// <param name="strPDFFilename"> Filename of pdffile to convert</param>
        public static List<String> ConvertPDF(String strDestinationPath, String strPDFFilename, string sFileConverterExe, ref FileConverterReturnCodes fileConverterReturnCode, bool bAllowAskUserPwd = false, AdjustColorType colorType = AdjustColorType.Monochrome)
        {
            // Writes TIFF with the fixed five-minute converter timeout and converts all pages.
            return ConvertPDF(strDestinationPath, strPDFFilename, TARGET_IMAGE_FORMAT.TIFF, null, sFileConverterExe, ref fileConverterReturnCode, 5, 1, int.MaxValue, bAllowAskUserPwd, colorType);
        }

        /// <summary>
        ///  Pdf in TIFF umwandeln
        /// Returns List of filenames
        /// Die Anzahl der konvertierten Seiten ist nicht begrenzt
        /// </summary>
        /// <param name="pi"> IProgressinfo muss Threadsave sein.</param>
        /// <param name="bAllowAskUserPwd"> Wenn true wird UAPasswordInput geöffnet wenn die pdf-Datei geschützt ist.</param>
        public static List<String> ConvertPDF(String strDestinationPath, String strPDFFilename, TARGET_IMAGE_FORMAT targetImageFormat, IUAProgressInfo pi, ref FileConverterReturnCodes fileConverterReturnCode, bool bAllowAskUserPwd = false, AdjustColorType colorType = AdjustColorType.Monochrome)
        {
            // Lets the caller choose TIFF or PNG and pass a progress object, but always renders
            // with GdPicture because no converter exe is given.
            return ConvertPDF(strDestinationPath, strPDFFilename, targetImageFormat, pi, null, ref fileConverterReturnCode, 5, 1, int.MaxValue, bAllowAskUserPwd, colorType);
        }
        /// <summary>
        /// Eine pdf wird in Bilder gewandelt, mit der Exe sFileConverterExe oder, falls diese fehlt, mit gdPicture.net.
        /// Jede Seite einzeln.
        /// Die Bilder werden im strDestinationPath abgelegt.
        /// Ein Rückgabecode in fileConverterReturnCode wird gesetzt.
        /// </summary>
        /// <param name="bAllowAskUserPwd"> Wenn true wird UAPasswordInput geöffnet wenn die pdf-Datei geschützt ist.Wenn die Exe das Passwort nicht kennt</param>
        public static List<String> ConvertPDF(String strDestinationPath, String strPDFFilename, TARGET_IMAGE_FORMAT targetImageFormat, IUAProgressInfo pi, string sFileConverterExe, ref FileConverterReturnCodes fileConverterReturnCode, int nTimeoutInMinutes = 5, int iPageFromIdx = 1, int iPageToIdx = Int32.MaxValue, bool bAllowAskUserPwd = false, AdjustColorType colorType = AdjustColorType.Monochrome)
        {
            List<string> lstRet = new List<string>();
            // The return code starts as OK and changes only at the password failure exit of the
            // GdPicture path or through the converter exe's exit code.
            fileConverterReturnCode = FileConverterReturnCodes.OK;
            if (!Directory.Exists(strDestinationPath))
            {
                Directory.CreateDirectory(strDestinationPath);
            }

            // The GdPicture renderer is used when no converter path is given or no file exists at
            // that path; otherwise all work is done by the exe branch below.
            bool bUseGDPicturePDF = string.IsNullOrWhiteSpace(sFileConverterExe) || !File.Exists(sFileConverterExe);
            if (bUseGDPicturePDF)
            {
                LicenseManager lm = new LicenseManager();
                lm.RegisterKEY(LicenseKeyGdPicture);

                GdPicture.GdPictureImaging Imaging1 = new GdPictureImaging();
                GdPicture.GdPicturePDF pdf = new GdPicture.GdPicturePDF();
                // The PDF is loaded once. Passwords are first tested against the file name through
                // PdfPasswd.TrySetPassword, and only the one that works is applied to this loaded
                // document.
                pdf.LoadFromFile(strPDFFilename, false);
                string sValidPwd = string.Empty;
                bool bPwdOK = false;
                if (pdf.IsEncrypted())
                {
                    CConnectionContext ctxt = new CConnectionContext();
                    ctxt.Init(null, null);
                    
                    // Stored passwords come from the database behind UnidesConnectionString and
                    // are tried in list order; the first one that PdfPasswd accepts is kept.
                    var lstPasswd = new PdfPasswd(ctxt.UnidesConnectionString).GetPasswords();
                    foreach (var item in lstPasswd)
                    {
                        bPwdOK = PdfPasswd.TrySetPassword(strPDFFilename, item);
                        if (bPwdOK)
                        {
                            sValidPwd = item;
                            break;
                        }
                    }

                    if (!bPwdOK)
                    {
                        if (bAllowAskUserPwd)
                        {
                            UAPasswordInput uapin = new UAPasswordInput();
                            // The dialog repeats until a password works or the user cancels. A
                            // wrong entry shows an error box and reopens the dialog; a correct one
                            // is also registered as a temporary password through
                            // PdfPasswd.AddTemporaryPasswd.
                            do
                            {
                                uapin.SetFilename(Path.GetFileName(strPDFFilename));
                                if (uapin.ShowDialog() == DialogResult.OK)
                                {
                                    bPwdOK = PdfPasswd.TrySetPassword(strPDFFilename, uapin.Pwd);
                                    if (bPwdOK)
                                    {
                                        sValidPwd = uapin.Pwd;
                                        PdfPasswd.AddTemporaryPasswd(sValidPwd);
                                    }
                                    else
                                    {
                                        MessageBox.Show("Das Kennwort ist falsch. Versuchen Sie es noch einmal.", "Kennwort", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    // Cancelling sets bPwdOK only to leave the loop; sValidPwd
                                    // stays empty, so no password is applied below.
                                    bPwdOK = true;
                                    Console.WriteLine("=> Passwort schlug fehl.");
                                }
                            } while (bPwdOK == false);
                        }
                    }
                }
                // A password that was found is applied to the loaded document before pages are
                // rendered; for an unencrypted file nothing is applied.
                if(bPwdOK && !string.IsNullOrWhiteSpace(sValidPwd))
                {
                    pdf.SetPassword(sValidPwd);
                }
                // Reached when the file is encrypted, no stored password matched and asking the
                // user was not allowed: the document is closed and an empty list is returned with
                // the code -5.
                if ((!bPwdOK) && (pdf.IsEncrypted()))
                {
                    Console.WriteLine("=> Passwort schlug fehl.");
                    fileConverterReturnCode = (FileConverterReturnCodes)(-5);
                    pdf.CloseDocument();
                    pdf = null;
                    return lstRet;
                }
                // Datei konvertieren
                if (pi != null)
                    pi.Start2(0, pdf.GetPageCount(), "PDF verarbeiten");
                // Pages are 1-based. iEnd clamps the upper bound to the page count, so the default
                // Int32.MaxValue converts through the last page, and an iPageFromIdx above iEnd
                // gives an empty list.
                int iEnd = System.Math.Min(pdf.GetPageCount(), iPageToIdx);
                for (int idx = iPageFromIdx; idx <= iEnd; idx++)
                {
                    pdf.SelectPage(idx);
                    // The render resolution is 238080 divided by the page height, rounded to the
                    // nearest hundred by adding 50, truncating and integer-dividing, then clamped
                    // to 96 to 300. For a height of 842: 282.8 + 50 gives 332, then 300. For a
                    // height of 1190 it gives 250, then 200. For a height of 5000 it gives 97,
                    // then 0, which is raised to 96.
                    float fResolution = (int)(238080d / pdf.GetPageHeight() + 50d) / 100 * 100;
                    fResolution = Math.Min((float)300, Math.Max(96, fResolution));
                    int imageId = pdf.RenderPageToGdPictureImage(fResolution, true);
                    // Page files use the source name plus the unpadded page number, so page 12 of
                    // report.pdf becomes report12.tif, unlike the zero-padded names of
                    // ConvertMultiTiff.
                    string stroutfileName = CHelpers.CleanPath(strDestinationPath) + "\\" + Path.GetFileNameWithoutExtension(strPDFFilename) + idx.ToString();
                    // Monochrome is the default color type, so a PDF page is reduced to bitonal
                    // unless the caller asks for something else.
                    switch(colorType)
                    {
                        case AdjustColorType.Grayscale:
                            Imaging1.ConvertTo8BppGrayScale(imageId);
                            break;

                        case AdjustColorType.Monochrome:
                            Imaging1.FxBlackNWhite(imageId, BitonalReduction.HybridThreshold);
                            break;

                        case AdjustColorType.None:
                            break;
                            
                    }
                    switch (targetImageFormat)
                    {
                        case TARGET_IMAGE_FORMAT.TIFF:
                            stroutfileName = stroutfileName + ".tif";
                            Imaging1.SaveAsTIFF(imageId, stroutfileName, TiffCompression.TiffCompressionCCITT4);


                            break;
                        case TARGET_IMAGE_FORMAT.PNG:
                            stroutfileName = stroutfileName + ".png";
                            Imaging1.SaveAsPNG(imageId, stroutfileName);
                            break;
                    }
                    // Only pages whose output file exists afterwards are returned; each rendered
                    // image handle is released right after saving, before the next page is
                    // rendered.
                    if ((new FileInfo(stroutfileName)).Exists)
                    {
                        lstRet.Add(stroutfileName);
                    }
                    Imaging1.ReleaseGdPictureImage(imageId);
                    if (pi != null)
                    {
                        pi.Step2(-1, stroutfileName);
                    }

                }
                if (pi != null)
                    pi.Stop2();
                Imaging1.Dispose();
                Imaging1 = null;
                pdf.CloseDocument();
                pdf = null;
            }
            else
            {
                // Passwortabhängiges Prüfen
                string sPwd = string.Empty;
                // In the exe branch a password is resolved only when user input is allowed. The
                // exe is first asked whether the file needs a user password, and the dialog is
                // shown only for the code _Err_Enc_Only_Valid_PW.
                if (bAllowAskUserPwd)
                {
                    int nRetCode = CHelpers.StartPDFExtractExe4EncryptionCheck(strPDFFilename, strDestinationPath, sFileConverterExe, nTimeoutInMinutes);
                    if (nRetCode > 0 && nRetCode == (int)FileConverterReturnCodes._Err_Enc_Only_Valid_PW)
                    {
                        /* User passwort needed*/
                        bool bHasNoPwd = false;
                        if (bAllowAskUserPwd)
                        {
                            UAPasswordInput uapin = new UAPasswordInput();
                            do
                            {
                                if (uapin.ShowDialog() == DialogResult.OK)
                                {
                                    /* open dialog input confirmed - Pwd can be empty*/
                                    int iret = CHelpers.StartPDFExtractExe4TrySetPassword(strPDFFilename, strDestinationPath, sFileConverterExe, nTimeoutInMinutes, uapin.Pwd);
                                    // A positive result from the exe's password trial counts as
                                    // success: the password is kept for the extraction call and
                                    // registered as temporary. Any other result reopens the
                                    // dialog, and cancelling leaves sPwd empty.
                                    if(iret > 0)
                                    {
                                        sPwd = uapin.Pwd;
                                        PdfPasswd.AddTemporaryPasswd(sPwd);
                                        bHasNoPwd = true;
                                    }
                                }
                                else
                                {
                                    bHasNoPwd = true;
                                }
                            } while (!bHasNoPwd);
                        }
                    }
                }
                // Files already in the destination are recorded before the exe runs, so that only
                // files it adds can be returned afterwards.
                System.Collections.Generic.List<string> lstOldFiles = new System.Collections.Generic.List<string>(Directory.GetFiles(strDestinationPath));
                int nRetCode2 = CHelpers.StartPDFExtractExe(strPDFFilename, strDestinationPath, sFileConverterExe, targetImageFormat, nTimeoutInMinutes, sPwd, colorType);
                // The exe's exit code is cast straight to FileConverterReturnCodes, so both must
                // use the same numbers.
                fileConverterReturnCode = (FileConverterReturnCodes)nRetCode2;

                DirectoryInfo dir = new DirectoryInfo(strDestinationPath);
                // New files are those whose full path was not in the earlier listing, sorted by
                // creation time; a file that the exe wrote over an existing name is therefore not
                // returned.
                List<FileInfo> fileList = new List<FileInfo>(dir.GetFiles());
                //Alte Elemente entfernen
                lstRet.AddRange(
                    fileList.Where(f => !lstOldFiles.Contains(f.FullName))
                    .OrderBy(f => f.CreationTime).Select(fi => fi.FullName));
            }
           // Both branches end with a full garbage collection and wait for finalizers before the
           // list is returned.
           GC.Collect();
            GC.WaitForPendingFinalizers();
            
            return lstRet;
        }

        /// <summary>
        /// True only for a .tif or .tiff name whose file has more than one page; the DWTIF
        /// extensions accepted by IsTiffExtension are not counted here.
        /// </summary>
        public static bool IsMultiTIFF(string strMultiTIFFFilename)
        {
            string sExt = Path.GetExtension(strMultiTIFFFilename).Replace(".", "").ToUpper();
            if (sExt == "TIF" || sExt == "TIFF")
            {
                if (CHelpers.TiffPages(strMultiTIFFFilename) > 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same test, but it also reports the page count; nPageCount stays 0 for names that are not
        /// .tif or .tiff.
        /// </summary>
        public static bool IsMultiTIFF(string strMultiTIFFFilename, out int nPageCount)
        {
           nPageCount = 0;
  
            string sExt = Path.GetExtension(strMultiTIFFFilename).Replace(".", "").ToUpper();
            if (sExt == "TIF" || sExt == "TIFF")
            {
                nPageCount = CHelpers.TiffPages(strMultiTIFFFilename);
                if (nPageCount > 1)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Checks the extension only, without regard to case, covering TIF, TIFF, DWTIF and DWTIFF;
        /// the file itself is not opened.
        /// </summary>
        public static bool IsTiffExtension(string sFeileName)
        {
            string sExt = Path.GetExtension(sFeileName).Replace(".", "").ToUpper();
            return (sExt == "TIF" || sExt == "TIFF" || sExt == "DWTIF" || sExt == "DWTIFF");

        }

        public static bool IsPDF(string strPDFFilename)
        {
            if (Path.GetExtension(strPDFFilename).Replace(".", "").ToUpper() == "PDF")
                return true;
            return false;
        }

        /// <summary>
        /// Picture extensions, as judged by CHelpers.IsPicture, get a thumbnail from the file
        /// itself requested with 40 and 60; every other extension gets the type icon from
        /// CHelpers.GetMimeThmbUA.
        /// </summary>
        public static Image GetThumbFromExtension(FileInfo docfile)
        {
            CHelpers ch = new CHelpers();
            Image img;
            if (CHelpers.IsPicture(docfile.Extension))
            {
                ch.GetThumb(docfile.FullName, 40, 60, out img, true);
            }
            else
            {
                img = CHelpers.GetMimeThmbUA(docfile.Extension);
            }
            return img;
        }

        /// <summary>
        /// Merges the files in array order into one multi-page TIFF with CCITT Group 4 compression
        /// and returns the GdPicture status unchanged; exceptions are not caught here.
        /// </summary>
        public static GdPictureStatus ConvertToMultiTiff(string[] arFileList, string strFullOutFilename)
        {
            GdPictureImaging Imaging1 = new GdPictureImaging();
            Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
            return Imaging1.TiffMergeFiles(arFileList, strFullOutFilename, TiffCompression.TiffCompressionCCITT4);
        }
        /// <summary>
        /// Always writes a TIFF to sOutPath, None included, so the size reduction of scans over
        /// 6000 pixels is saved in every case. Grayscale converts and raises resolutions only for
        /// images that are not yet grayscale; Monochrome always reduces and raises resolutions as
        /// AdjustColorTypeOnTiff does.
        /// </summary>
        public static bool Convert2TiffWithColorAdjust(string sInPath, string sOutPath, AdjustColorType adjustColorType)
        {
            GdPictureStatus eGDStatus = GdPictureStatus.OK;
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sInPath);

                int nWidth = Imaging1.GetWidth(n_CurrentImage);
                int nHeight = Imaging1.GetHeight(n_CurrentImage);
                if ((nWidth > 6000) || (nHeight > 6000))
                {
                    if ((nWidth > 12000) || (nHeight > 12000))
                        Imaging1.Resize(n_CurrentImage, nWidth / 4, nHeight / 4, System.Drawing.Drawing2D.InterpolationMode.Bilinear);

                    if ((nWidth > 6000) || (nHeight > 6000))
                        Imaging1.Resize(n_CurrentImage, nWidth / 2, nHeight / 2, System.Drawing.Drawing2D.InterpolationMode.Bilinear);
                }

                switch (adjustColorType)
                {

                    case AdjustColorType.None:

                        eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                        break;
                    case AdjustColorType.Grayscale:
                        if (Imaging1.IsGrayscale(n_CurrentImage))
                        {
                            eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                        }
                        else
                        {
                            Imaging1.ConvertTo8BppGrayScale(n_CurrentImage);
                            float resV = Imaging1.GetVerticalResolution(n_CurrentImage);
                            float resH = Imaging1.GetHorizontalResolution(n_CurrentImage);
                            if ((resV <= 150) || (resH <= 150))
                            {
                                Imaging1.SetVerticalResolution(n_CurrentImage, 300f);
                                Imaging1.SetHorizontalResolution(n_CurrentImage, 300f);
                            }
                            eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                        }
                        break;
                    case AdjustColorType.Monochrome:
                        {
                            Imaging1.FxBlackNWhite(n_CurrentImage, BitonalReduction.HybridThreshold);
                            float resV = Imaging1.GetVerticalResolution(n_CurrentImage);
                            float resH = Imaging1.GetHorizontalResolution(n_CurrentImage);
                            if ((resV <= 150) || (resH <= 150))
                            {
                                Imaging1.SetVerticalResolution(n_CurrentImage, 300f);
                                Imaging1.SetHorizontalResolution(n_CurrentImage, 300f);
                            }
                            eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                        }
                        break;



                }

                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            catch
            {
                eGDStatus = GdPictureStatus.Aborted;
            }
            return (eGDStatus == GdPictureStatus.OK);
        }


        /// <summary>
        /// When ConvertTo1Bpp is true, the default, the same hybrid-threshold bitonal reduction as
        /// in the Monochrome cases is applied; when it is false, the pixels are saved unchanged as
        /// TIFF. False is returned on an exception or a save status other than OK.
        /// </summary>
        public static bool Convert2TIFF(string sInPath, string sOutPath, bool ConvertTo1Bpp = true)
        {
            GdPictureStatus eGDStatus = GdPictureStatus.OK;
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sInPath);
                if (ConvertTo1Bpp)
                {
                    Imaging1.FxBlackNWhite(n_CurrentImage, BitonalReduction.HybridThreshold);
                }
                eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            catch
            {
                eGDStatus = GdPictureStatus.Aborted;
            }
            return (eGDStatus == GdPictureStatus.OK);
        }
        /// <summary>
        /// Reduces to one bit per pixel with the fixed value 254 passed to ConvertTo1Bpp, instead
        /// of the hybrid reduction used elsewhere, then saves as a CCITT Group 4 TIFF.
        /// </summary>
        public static bool Convert2BitonalHThreshTIFF(string sInPath, string sOutPath)
        {
            GdPictureStatus eGDStatus = GdPictureStatus.OK;
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sInPath);
                Imaging1.ConvertTo1Bpp(n_CurrentImage, 254);
                eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            catch
            {
                eGDStatus = GdPictureStatus.Aborted;
            }
            return (eGDStatus == GdPictureStatus.OK);
        }
        /// <summary>
        /// Always converts to 8-bit grayscale, without the already-grayscale check or the
        /// resolution change of the color-adjust methods, and saves as TIFF.
        /// </summary>
        public static bool Convert2Grayscale2TIFF(string sInPath, string sOutPath)
        {
            GdPictureStatus eGDStatus = GdPictureStatus.OK;
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sInPath);
                Imaging1.ConvertTo8BppGrayScale(n_CurrentImage);
                eGDStatus = Imaging1.SaveAsTIFF(n_CurrentImage, sOutPath, TiffCompression.TiffCompressionCCITT4);
                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            catch
            {
                eGDStatus = GdPictureStatus.Aborted;
            }
            return (eGDStatus == GdPictureStatus.OK);
        }
        /// <summary>
        /// Converts the bytearray to a png and saves it in sFilePath.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="sFilePath"></param>
        public static FileInfo Convert2Png(Byte[] bytes, string sFilePath)
        {


            // Decodes any image that GdPicture can read from the byte array and writes it as PNG;
            // null is returned only when an exception is thrown.
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromByteArray(bytes);

                Imaging1.SaveAsPNG(n_CurrentImage, sFilePath);
                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
                Imaging1.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return new FileInfo(sFilePath);
           }
            catch (System.Exception )
            {
            }
            return null;
        }

        /// <summary>
        /// Rotates by the angle passed to RotateAngle and saves the result as PNG at sFilePath; any
        /// exception gives null.
        /// </summary>
        public static FileInfo RotateImage(float angle, Byte[] bytes, String sFilePath)
        {
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromByteArray(bytes);
                Imaging1.RotateAngle(n_CurrentImage, angle);
                Imaging1.SaveAsPNG(n_CurrentImage, sFilePath);
                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
                return new FileInfo(sFilePath);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Applies the named operations to one loaded image in array order, so the order of the
        /// stack matters: rotating then cropping differs from cropping then rotating. Names not
        /// listed in the switch, including listed names written in another case, are ignored.
        /// </summary>
        public static byte[] RenderImageOperation(FileInfo image, string[] operationStack, DocumentFormat df)
        {
            GdPicture.GdPictureImaging Imaging1 = new GdPictureImaging();
            Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
            int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(image.FullName);
            foreach (string func in operationStack)
            {
                switch (func)
                {
                    case "DrehenLinks":
                        Imaging1.RotateAngle(n_CurrentImage, -90);
                        break;

                    case "DrehenRechts":
                        Imaging1.RotateAngle(n_CurrentImage, 90);
                        break;
                    case "horizontalspiegeln":
                        Imaging1.Rotate(n_CurrentImage, RotateFlipType.RotateNoneFlipX);
                        break;
                    case "vertikalspiegeln":
                        Imaging1.Rotate(n_CurrentImage, RotateFlipType.Rotate180FlipX);
                        break;
                    case "autotrim":
                        Imaging1.AutoDeskew(n_CurrentImage);
                        break;
                    case "glätten":
                        Imaging1.FxSmooth(n_CurrentImage);
                        break;
                    case "linienentfernen":
                        Imaging1.CropBlackBorders(n_CurrentImage);
                        break;
                    case "punkteentfernen":
                        Imaging1.FxBitonalRemoveIsolatedDots2x2(n_CurrentImage);
                        break;
                    case "ränderentfernen":
                        Imaging1.CropWhiteBorders(n_CurrentImage);
                        break;
                    case "textinvertieren":
                        Imaging1.FxNegative(n_CurrentImage);
                        break;

                    case "bitonalgraustufen":
                        Imaging1.FxGrayscale(n_CurrentImage);
                        break;
                    default:
                        break;

                }
            }

            byte[] bytes = null;
            int length = 0;

            // The result is written to a byte array in the requested DocumentFormat; the source
            // file is not changed.
            Imaging1.SaveAsByteArray(n_CurrentImage, ref bytes, ref length, df, 0);

            Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            return bytes;
        }



        /// <summary>
        /// These extension checks ignore case and the leading dot and never open the file; a name
        /// without an extension returns false.
        /// </summary>
        public static bool IsJPG(string filename)
        {
            string sExt = Path.GetExtension(filename).Replace(".", "").ToUpper();
            if (sExt == "JPEG" || sExt == "JPG")
                return true;
            return false;
        }
        public static bool IsPNG(string filename)
        {
            if (Path.GetExtension(filename).Replace(".", "").ToUpper() == "PNG")
                return true;
            return false;
        }
        public static bool IsBMP(string filename)
        {
            if (Path.GetExtension(filename).Replace(".", "").ToUpper() == "BMP")
                return true;
            return false;
        }
        public static bool IsGIF(string filename)
        {
            if (Path.GetExtension(filename).Replace(".", "").ToUpper() == "GIF")
                return true;
            return false;
        }

        /// <summary>
        /// Only the first tag named Orientation is looked at. A trimmed value of 1, or no such tag,
        /// gives false; any other value, including one that is not a number, gives true.
        /// </summary>
        public static bool IsOrientationDiffrent(GdPicture.GdPictureImaging Imaging1, int m_CurrentImage)
        {

            bool bIsIncorrectOrientation = false;


            for (int i = 0; i < Imaging1.TagCount(m_CurrentImage); i++)
            {

                if (Imaging1.TagGetName(m_CurrentImage, i).Equals("Orientation"))
                {
                    if (Imaging1.TagGetValueString(m_CurrentImage, i).Trim() == "1")
                    {
                        break;
                    }

                    bIsIncorrectOrientation = true;

                    break;
                }

            }

            return bIsIncorrectOrientation;

        }
        
        /// <summary>
        /// Only PDF names are checked. The test runs the PFExt program from the ini file with a new
        /// GUID-named temp folder as output and 5 as its last argument. Without that program, the
        /// default code NO_PDF_PORTFOLIO makes the result false.
        /// </summary>
        public static bool IsPDFPortfolio(string filename)
        {
            if (Path.GetExtension(filename).Replace(".", "").ToUpper() != "PDF")
                return false;
            Dralalio.Context.Exes AppExes = new Dralalio.Context.Exes(CHelpFunctions.GetBririvanIniPath());
            PFExtReturnCodes eRet = PFExtReturnCodes.NO_PDF_PORTFOLIO;
            if (File.Exists(AppExes.PFExt))
            {
                

                string sOutputPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N").ToUpper());
                eRet = CHelpers.StartPFExtExtractExe4PortFolioCheck(filename, sOutputPath, AppExes.PFExt, 5);
            }
            // Both portfolio codes count as a portfolio, including one whose embedded files could not
            // be decrypted.
            return (eRet == PFExtReturnCodes.IS_PDF_PORTFOLIO || eRet == PFExtReturnCodes.PDF_PORTFOLIO_EMBEDDED_FILE_DECRYPTION_FAILED);
        }

        /// <summary>
        /// File-based form of the tag check: only the listed image extensions are loaded, all
        /// others return false without the file being opened, and the decision rule is the same as
        /// in the handle-based overload.
        /// </summary>
        public static bool IsOrientationDiffrent(String filename)
        {

            bool bIsIncorrectOrientation = false;
            string sExt = Path.GetExtension(filename).Replace(".", "").ToUpper();
            switch (sExt)
            {
                case "TIF":
                case "TIFF":
                case "DWTIF":
                case "DWTIFF":
                case "JPG":
                case "JPEG":
                case "BMP":
                case "PNG":
                    GdPictureImaging Imaging1 = new GdPictureImaging();
                    Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                    int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(filename);
                    for (int i = 0; i < Imaging1.TagCount(n_CurrentImage); i++)
                    {
                        if (Imaging1.TagGetName(n_CurrentImage, i).Equals("Orientation"))
                        {
                            if (Imaging1.TagGetValueString(n_CurrentImage, i).Trim() == "1")
                            {
                                break;
                            }
                            bIsIncorrectOrientation = true;
                            break;
                        }
                    }
                    Imaging1.ReleaseGdPictureImage(n_CurrentImage);
                    break;


            }

            return bIsIncorrectOrientation;

        }



        /// <summary>
        /// Returns the raw value string of the first Orientation tag, or an empty string when there
        /// is none, which OrientationToFlipType maps to no rotation.
        /// </summary>
        static string GetTagOrientationValue(GdPicture.GdPictureImaging Imaging1, int m_CurrentImage)
        {
            string sOrientation = "";

            for (int i = 0; i < Imaging1.TagCount(m_CurrentImage); i++)
            {
                if (Imaging1.TagGetName(m_CurrentImage, i).Equals("Orientation"))
                {
                    sOrientation = Imaging1.TagGetValueString(m_CurrentImage, i);
                    break;
                }
            }
            return sOrientation;
        }

        /// <summary>
        /// Returns null when no Orientation tag exists, otherwise the first tag's value string and
        /// type, so callers can tell a missing tag from a tag whose value is 1.
        /// </summary>
        public static TagTypeInfo GetTagTypeInfoOrientation(GdPictureImaging Imaging1, int m_CurrentImage)
        {
            TagTypeInfo tagType = null;
            for (int i = 0; i < Imaging1.TagCount(m_CurrentImage); i++)
            {
                if (Imaging1.TagGetName(m_CurrentImage, i).Equals("Orientation"))
                {
                    string value = Imaging1.TagGetValueString(m_CurrentImage, i);
                    GdPicture.TagType tagTyp = Imaging1.TagGetType(m_CurrentImage, i);
                    tagType = new TagTypeInfo() { TagTyp = tagTyp, TagValue = value };
                    break;
                }
            }
            return tagType;
        }



        /// <summary>
        /// Type of the first Orientation tag, or EX_TYPE_UNDEFINED when there is none;
        /// SetTagOrientationToDefault writes the new value with this type.
        /// </summary>
        static GdPicture.TagType GetOrientationTagType(GdPictureImaging Imaging1, int m_CurrentImage)
        {
            GdPicture.TagType tagType = TagType.EX_TYPE_UNDEFINED;
            for (int i = 0; i < Imaging1.TagCount(m_CurrentImage); i++)
            {
                if (Imaging1.TagGetName(m_CurrentImage, i).Equals("Orientation"))
                {
                    tagType = Imaging1.TagGetType(m_CurrentImage, i);
                    break;
                }
            }
            return tagType;
        }



        /// <summary>
        /// Turns the orientation tag into real pixel orientation: the image is rotated or flipped
        /// as the tag demands, the tag is set to 1 so it no longer asks for a turn, and the file is
        /// overwritten as a CCITT Group 4 TIFF. Files without an Orientation tag are not rewritten,
        /// and every path that does not throw returns true.
        /// </summary>
        public static bool ResetOrientationTagToDefaultAndFlip(String sFullName)
        {
            GdPictureImaging Imaging1 = new GdPictureImaging();
            Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
            if (!ImageHelper.IsMultiTIFF(sFullName))
            {
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sFullName);
                TagTypeInfo tagInfo = GetTagTypeInfoOrientation(Imaging1, n_CurrentImage);
                if (tagInfo != null)
                {
                    RotateFlipType eFlip = OrientationToFlipType(tagInfo.TagValue);
                    Imaging1.Rotate(n_CurrentImage, eFlip);
                    SetTagOrientationToDefault(n_CurrentImage, Imaging1);
                    Imaging1.SaveAsTIFF(n_CurrentImage, sFullName, TiffCompression.TiffCompressionCCITT4);
                }
                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            else //Multitiff
            {
                // For a multi-page TIFF, every page that can be selected is handled in turn on the
                // same handle, and the file is saved once at the end, only if at least one page
                // had the tag.
                bool bChange = false;
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sFullName);
                int iPageCount = Imaging1.TiffGetPageCount(n_CurrentImage);
                for (int i = 1; i <= iPageCount; i++)
                {
                    if (Imaging1.TiffSelectPage(n_CurrentImage, i) == GdPictureStatus.OK)
                    {
                        TagTypeInfo tagInfo = GetTagTypeInfoOrientation(Imaging1, n_CurrentImage);
                        if (tagInfo != null)
                        {
                            RotateFlipType eFlip = OrientationToFlipType(tagInfo.TagValue);
                            Imaging1.Rotate(n_CurrentImage, eFlip);
                            SetTagOrientationToDefault(n_CurrentImage, Imaging1);
                            bChange = true;
                        }
                    }
                }
                if (bChange)
                    Imaging1.SaveAsTIFF(n_CurrentImage, sFullName, TiffCompression.TiffCompressionCCITT4);
                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            return true;
        }
        public static bool RotateOrientationToDefault(String sFullName)
        {
            GdPictureImaging Imaging1 = new GdPictureImaging();
            Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
            int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sFullName);
            RotateFlipType eFlip = OrientationToFlipType(GetTagOrientationValue(Imaging1, n_CurrentImage).Trim());
            Imaging1.Rotate(n_CurrentImage, eFlip);
            Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            return true;
        }

        /// <summary>
        /// Turns the caller's image handle upright in memory according to its Orientation tag; the
        /// tag itself is left unchanged, and saving is up to the caller.
        /// </summary>
        public static bool RotateOrientationToDefault(GdPictureImaging Imaging1,int m_CurrentImage)
        {
            RotateFlipType eFlip = OrientationToFlipType(GetTagOrientationValue(Imaging1, m_CurrentImage).Trim());
            Imaging1.Rotate(m_CurrentImage, eFlip);
            return true;
        }
        /// <summary>
        /// Writes 1 into the Orientation tag using the type of the existing tag; if GdPicture
        /// throws, false is returned instead.
        /// </summary>
        private static bool SetTagOrientationToDefault(int m_CurrentImage, GdPictureImaging Imaging1)
        {

            try
            {
                GdPicture.TagType tt = GetOrientationTagType(Imaging1, m_CurrentImage);

                Imaging1.TagSetValueString(m_CurrentImage, Tags.TagOrientation, tt, "1");
            }
            catch (System.Exception )
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Maps the TIFF/EXIF orientation values 1 to 8 to the System.Drawing rotation that turns
        /// the stored image upright; for example, 6 maps to a 90-degree clockwise turn. Text that
        /// does not parse leaves nOrientation at 0, which, like any value outside 1 to 8, means no
        /// change.
        /// </summary>
        static RotateFlipType OrientationToFlipType(string orientation)
        {
            int nOrientation;
            Int32.TryParse(orientation, out nOrientation);
            switch (nOrientation)
            {

                case 1:
                    return System.Drawing.RotateFlipType.RotateNoneFlipNone;
                case 2:
                    return System.Drawing.RotateFlipType.RotateNoneFlipX;//horizontal spiegeln
                case 3:
                    return System.Drawing.RotateFlipType.Rotate180FlipNone;
                case 4:
                    return System.Drawing.RotateFlipType.Rotate180FlipX;//vertikal spiegeln
                case 5:
                    return System.Drawing.RotateFlipType.Rotate90FlipX;
                case 6:
                    return System.Drawing.RotateFlipType.Rotate90FlipNone;//nach rechts
                case 7:
                    return System.Drawing.RotateFlipType.Rotate270FlipX;
                case 8:
                    return System.Drawing.RotateFlipType.Rotate270FlipNone;
                default: return System.Drawing.RotateFlipType.RotateNoneFlipNone;//keine Änderung
            }
        }


        /// <summary>
        /// An image counts as loadable when GdPicture reports OK right after creating it from the
        /// file; an exception also counts as not loadable.
        /// </summary>
        public static Boolean IsGDPictureLoadableImage(string sFileName)
        {
            bool bRet = true;
            try
            {
                GdPictureImaging Imaging1 = new GdPictureImaging();
                Imaging1.SetLicenseNumber(LicenseKeyGdPicture);
                int n_CurrentImage = Imaging1.CreateGdPictureImageFromFile(sFileName);
                bRet = (Imaging1.GetStat() == GdPictureStatus.OK);
                Imaging1.ReleaseGdPictureImage(n_CurrentImage);
            }
            catch (Exception)
            {
                bRet = false;
            }
            
            return bRet;
        }

        /// <summary>
        /// Classifies a PDF as NoFileSize, OpenFailed, Encrypted or OK; only the exception path
        /// also fills ret.Error with the exception text.
        /// </summary>
        public static ResultAt<FileValidationResult> GetPDFStatus(string sPDFFilename)
        {
            ResultAt<FileValidationResult> ret = new ResultAt<FileValidationResult>();
            try
            {

                FileInfo fi = new FileInfo(sPDFFilename);
                // An empty file is reported as having no size before the PDF library is called; a
                // missing file throws here and ends up as OpenFailed.
                if (fi.Length == 0)
                {
                    ret.Result = FileValidationResult.NoFileSize;
                    return ret;
                }
                LicenseManager lm = new LicenseManager();
                lm.RegisterKEY(LicenseKeyGdPicture);
                GdPicture.GdPicturePDF pdf = new GdPicture.GdPicturePDF();
                // A load status other than OK returns OpenFailed at once; encryption is checked
                // only on a document that loaded.
                if (pdf.LoadFromFile(sPDFFilename, false) != GdPictureStatus.OK)
                {
                    ret.Result = FileValidationResult.OpenFailed;
                    return ret;
                }
                if (pdf.IsEncrypted())
                {
                    ret.Result = FileValidationResult.Encrypted;
                }
                else
                {
                    ret.Result = FileValidationResult.OK;
                }
                pdf.CloseDocument();
            }
            catch (Exception ex)
            {
                ret.Error = new UAManagement.CManageError(ex.ToString());
                ret.Result = FileValidationResult.OpenFailed;
            }
            return ret;
        }
    }
}
