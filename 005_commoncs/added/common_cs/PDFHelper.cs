// Missing own type: common_cs.PDFHelper, with which the exports, the archive and the PDF printing
// of 047 make PDF files from TIFF pages or drawn bitmaps. The PDF is written with GdPicturePDF
// (GdPicture stand-in): one page per image page, at the image's resolution, with title, author,
// subject, keywords and creator as document information. "Searchable" PDFs would carry an OCR text
// layer made with the language data in the given directory; no OCR engine exists on this machine,
// so the PDF holds the page images without text, whatever conversion method is asked for.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Dralalio.Context;
using GdPicture;
using UAManagement.Context;

namespace common_cs
{
    public static class PDFHelper
    {
        /// <summary>
        /// Writes the pages of the image files (every page of a multi-page TIFF; empty entries are
        /// skipped) into the PDF sOutFile. False when no page could be written or saving failed;
        /// a failed file is then deleted, so no partial PDF is left. sLanguage and sDataDir are
        /// the OCR language and its data directory (see the header: no OCR here).
        /// </summary>
        public static bool CreateSearchablePDFfromTiff(string[] sFiles, string sOutFile, string sLanguage, string sDataDir,
            string sTitle, string sAuthor, string sSubject, string sKeywords, string sCreator,
            CSystemContext systemContext, CSystemContextData.FileConvertMethodType? method = null)
        {
            return CreatePdf(sFiles, sOutFile, sTitle, sAuthor, sSubject, sKeywords, sCreator, false);
        }

        /// <summary>CreateSearchablePDFfromTiff for callers that only have the base system context.</summary>
        public static bool CreateSearchablePDFfromTiffBase(string[] sFiles, string sOutFile, string sLanguage, string sDataDir,
            string sTitle, string sAuthor, string sSubject, string sKeywords, string sCreator,
            CBaseSystemContext baseSystemContext, CSystemContextData.FileConvertMethodType? method = null)
        {
            return CreatePdf(sFiles, sOutFile, sTitle, sAuthor, sSubject, sKeywords, sCreator, false);
        }

        /// <summary>
        /// A PDF (PDF/A when bPDFA) from the TIFF files with title, author and subject. The licence
        /// key is handed to the PDF library.
        /// </summary>
        public static bool CreatePDFExt(string[] sTiffFiles, string sPdfFile, string sTitle, string sAuthor, string sSubject, bool bPDFA, string sLicenseKey)
        {
            return CreatePdf(sTiffFiles, sPdfFile, sTitle, sAuthor, sSubject, string.Empty, sAuthor, bPDFA, sLicenseKey);
        }

        /// <summary>Starts a new PDF in memory; pages follow with AddNewPdfPage, EndPdfCreation saves it.</summary>
        public static GdPicturePDF BeginPdfCreation(string sTitle, string sAuthor, string sSubject)
        {
            GdPicturePDF pdf = new GdPicturePDF();
            pdf.NewPDF();
            SetInfo(pdf, sTitle, sAuthor, sSubject, string.Empty, sAuthor);
            return pdf;
        }

        /// <summary>Adds the bitmap as the next page; the caller keeps and disposes the bitmap.</summary>
        public static bool AddNewPdfPage(GdPicturePDF pdf, Bitmap page)
        {
            if (pdf == null || page == null)
                return false;
            GdPictureImaging imaging = new GdPictureImaging();
            int id = imaging.CreateGdPictureImageFromBitmap(page);
            if (id == 0)
                return false;
            try
            {
                return pdf.AddImageFromGdPictureImage(id, false, true) == GdPictureStatus.OK;
            }
            finally
            {
                imaging.ReleaseGdPictureImage(id);
            }
        }

        /// <summary>Saves the PDF to sFile and closes it.</summary>
        public static bool EndPdfCreation(GdPicturePDF pdf, string sFile)
        {
            if (pdf == null)
                return false;
            try
            {
                return pdf.SaveToFile(sFile) == GdPictureStatus.OK;
            }
            finally
            {
                pdf.CloseDocument();
                pdf.Dispose();
            }
        }

        private static void SetInfo(GdPicturePDF pdf, string sTitle, string sAuthor, string sSubject, string sKeywords, string sCreator)
        {
            pdf.SetTitle(sTitle ?? string.Empty);
            pdf.SetAuthor(sAuthor ?? string.Empty);
            pdf.SetSubject(sSubject ?? string.Empty);
            pdf.SetKeywords(sKeywords ?? string.Empty);
            pdf.SetCreator(sCreator ?? string.Empty);
        }

        private static bool CreatePdf(string[] sFiles, string sOutFile, string sTitle, string sAuthor, string sSubject,
            string sKeywords, string sCreator, bool bPDFA, string sLicenseKey = null)
        {
            if (sFiles == null || string.IsNullOrEmpty(sOutFile))
                return false;
            GdPictureImaging imaging = new GdPictureImaging();
            int nPages = 0;
            bool bOk = false;
            using (GdPicturePDF pdf = new GdPicturePDF())
            {
                if (!string.IsNullOrEmpty(sLicenseKey))
                    pdf.SetLicenseNumber(sLicenseKey);
                pdf.NewPDF(bPDFA);
                SetInfo(pdf, sTitle, sAuthor, sSubject, sKeywords, sCreator);
                foreach (string sFile in sFiles)
                {
                    if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile))
                        continue;
                    int id = imaging.CreateGdPictureImageFromFile(sFile);
                    if (id == 0)
                        return false;
                    try
                    {
                        int nCount = Math.Max(1, imaging.TiffGetPageCount(id));
                        for (int i = 1; i <= nCount; i++)
                        {
                            if (nCount > 1)
                                imaging.TiffSelectPage(id, i);
                            if (pdf.AddImageFromGdPictureImage(id, false, true) != GdPictureStatus.OK)
                                return false;
                            nPages++;
                        }
                    }
                    finally
                    {
                        imaging.ReleaseGdPictureImage(id);
                    }
                }
                if (nPages > 0)
                    bOk = pdf.SaveToFile(sOutFile) == GdPictureStatus.OK;
                pdf.CloseDocument();
            }
            if (!bOk && nPages > 0 && File.Exists(sOutFile))
            {
                try { File.Delete(sOutFile); } catch (IOException) { }
            }
            return bOk;
        }
    }
}
