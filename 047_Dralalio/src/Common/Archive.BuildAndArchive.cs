/*
 * Turns an archive document's page files into one PDF or one multi-page TIFF in the user's temp
 * directory, and archives a UDDocument, optionally followed by a learning step and a deep link.
 * BuildPDF picks one of three routes from the page file extensions, ignoring the generated split
 * file "Aufteilung.txt", and names its PDFs from the shared counter _UserContext.Data.PDF_LAST.
 * ArchiveNewDocumentWithDeepLink calls ArchiveNewDocument, which goes through
 * ArchiveNewDocumentExt. That method adds the split page and cost fields, hands the document to
 * the UADocument overload, and then decides whether to learn. Learning is gated by global, client
 * and supplier settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Logging;
using UAManagement.Viewer;
using UAServiceDS;
using Dralalio.Context;
using Dralalio.UACommon;
using FLC = UAManagement.Logging.FirstChanceExceptionLogger;
using LC = UAManagement.Logging.LOG_ID;
using static common_cs.CHelpers;
using common_cs;
using GdPicture;

namespace Dralalio.Common
{

    public partial class Archive : CapContext, SDKArchiveClient
    {
        #region Client API
        /// <summary>
        /// Builds a PDF-File from the given Docuemnt
        /// </summary>
        /// <param name="doc"></param>
        /// <returns>returns NULL if build fails</returns>
        public string BuildPDF(UADocument doc)
        {
            // Without a successful registration the method returns null instead of throwing, the
            // same as a failed build.
            if (SuccessfullRegistered == false)
                return null;

            // hasPDF is set only when exactly one non-split page remains and its extension is PDF
            // in any case; for pages a.pdf and Aufteilung.txt the endings are ["pdf"], so hasPDF
            // becomes true.
            bool hasPDF = false;
            bool needLeadtools = false;
            if (doc.DocPages.Count > 0)
            {
                string[] pageEndings = doc.DocPages.Where(c => Path.GetFileName(c.fDocFile.strPath) != "Aufteilung.txt")
                    .Select(c => Path.GetExtension(c.fDocFile.strPath).Replace(".", "")).ToArray();
                if (pageEndings.Length == 1 && pageEndings[0].ToUpper() == "PDF")
                    hasPDF = true;

                // needLeadtools is true when every non-split page is TIF, TIFF, DWTIF or DWTIFF,
                // compared case-insensitively; ["tif","TIFF"] leaves nonTiffs empty, so it becomes
                // true. With no pages at all, both flags stay false and the third route is taken.
                string[] nonTiffs = pageEndings.Where(c => c.ToUpper() != "TIF" && c.ToUpper() != "TIFF" && c.ToUpper() != "DWTIF" && c.ToUpper() != "DWTIFF").ToArray();
                if (nonTiffs.Length == 0)
                    needLeadtools = true;
            }

            #region Create fusioned PDF
            string sPDFfile = string.Empty;
            if (hasPDF)
            {
                // PDF_LAST is pre-incremented before formatting, so with Kürzel "AB" and PDF_LAST
                // 41 the file becomes <DEF_TMP>\ABPD00042.pdf and the counter stays at 42.
                sPDFfile = string.Format("{0}\\{1}PD{2}.pdf",
                    _UserContext.Data.DEF_TMP,
                    _UserContext.Data.StrKuerzel,
                    (++_UserContext.Data.PDF_LAST).ToString("00000"));

                // File.Copy without overwrite throws if a file of that name already exists in
                // DEF_TMP.
                System.IO.File.Copy(doc.DocPages[0].fDocFile.strPath, sPDFfile);
                return sPDFfile;
            }
            else
            {
                if (needLeadtools)
                {
                    // The Heftung handle collects every page, including any split file, plus
                    // UID_BASE and all index fields, and then arcToPDF is called on it.
                    Int64 handleHeftung = arcCreateHeftung2(doc.GetDocIndex().FolderNameIntern, doc.GetDocIndex().GetIndexField("A_NAME"));
                    foreach (var page in doc.DocPages)
                        arcAddPage(handleHeftung, page.fDocFile.strPath, null, null, null);
                    arcAddFieldInfo(handleHeftung, "UID_BASE", doc.GetDocIndex().DocUID);
                    foreach (KeyValuePair<string, string> kv in doc.GetDocIndex().IndexFields)
                        arcAddFieldInfo(handleHeftung, kv.Key.ToString(), kv.Value.ToString());
                    arcToPDF(handleHeftung);
                    // Both names are built from PDF_LAST without incrementing it in this method;
                    // the PDF is the expected output, and the .txt with the same stem is deleted
                    // once the handle is released.
                    sPDFfile = string.Format("{0}\\{1}PD{2}.pdf",
                        _UserContext.Data.DEF_TMP,
                        _UserContext.Data.StrKuerzel,
                        _UserContext.Data.PDF_LAST.ToString("00000"));
                    string indexTextFile = string.Format("{0}\\{1}PD{2}.txt",
                        _UserContext.Data.DEF_TMP,
                        _UserContext.Data.StrKuerzel,
                        _UserContext.Data.PDF_LAST.ToString("00000"));
                    arcReleaseHeftung(handleHeftung);
                    if (System.IO.File.Exists(indexTextFile))
                        System.IO.File.Delete(indexTextFile);
                    // If no PDF exists at the expected path, a searchable PDF is built from the
                    // TIFF pages through GdPicture, with OCR language "deu" and resource data
                    // under DEF_BIN\Res\Data.
                    if (!System.IO.File.Exists(sPDFfile)) {
                        var fileLst = new List<string>();
                        foreach (var page in doc.DocPages)
                            if (Path.GetFileName(page.fDocFile.strPath) != "Aufteilung.txt")
                                fileLst.Add(page.fDocFile.strPath);

                        // The author string has the form "Kürzel (user name)" and is passed in two
                        // author-like argument positions.
                        string autor =
                            $"{_UserContext.Data.StrKuerzel} ({_UserContext.Data.StrUserName})";
                        if (!PDFHelper.CreateSearchablePDFfromTiff(fileLst.ToArray(), sPDFfile, "deu",
                                System.IO.Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data"),
                                _UserContext.Data.PDF_LAST.ToString("00000"), autor,
                                _UserContext.Data.PDF_LAST.ToString("00000"), "", autor, _UserContext.Data.SystemContext,
                                CSystemContextData.FileConvertMethodType.GdPicture))
                        {
                            // do not return a file!
                            return null;
                        }
                    }
                    return sPDFfile;
                }
                else
                {
                    // Mixed formats are copied into a fresh folder named by a 32-hex-digit GUID,
                    // so concurrent builds do not share a folder.
                    string txfolder = System.IO.Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
                    try
                    {
                        if (!System.IO.Directory.Exists(txfolder))
                            System.IO.Directory.CreateDirectory(txfolder);
                        foreach (var item in doc.DocPages)
                        {
                            if (Path.GetFileName(item.fDocFile.strPath) == "Aufteilung.txt")
                                continue;
                            // Pages are copied by file name only; two pages with the same name
                            // make File.Copy throw, and the catch below turns that into null.
                            System.IO.File.Copy(item.fDocFile.strPath, System.IO.Path.Combine(txfolder, Path.GetFileName(item.fDocFile.strPath)));

                        }

                        sPDFfile = string.Format("{0}\\{1}PD{2}.pdf",
                            _UserContext.Data.DEF_TMP,
                            _UserContext.Data.StrKuerzel,
                            (++_UserContext.Data.PDF_LAST).ToString("00000"));
                        // The external portfolio executable gets the target path, the source
                        // folder, the output directory, 5 and monochrome colour; any return code
                        // other than OK yields null.
                        CreatePDFPortfolioRetCodes retStart = StartPFCreateExe(sPDFfile, txfolder, System.IO.Path.GetDirectoryName(sPDFfile), _SystemContext.Data.DirectoryContext.Exe.PFCtr, 5, AdjustColorType.Monochrome);
                        if (retStart != CreatePDFPortfolioRetCodes.OK)
                            return null;


                    }
                    catch (Exception)
                    {
                        // Any exception yields null, and the finally block still removes the temp
                        // folder.
                        return null;
                    }
                    finally
                    {
                        // The temp folder is removed recursively on success, on a null return and
                        // on an exception alike.
                        if (System.IO.Directory.Exists(txfolder))
                            System.IO.Directory.Delete(txfolder, true);
                    }
                }



            }
            #endregion
            // Only the portfolio route reaches this line, after the executable reported OK.
            return sPDFfile;

        }

        public StringResult BuildTif(UADocument doc)
        {
            // A null outDir makes the TIFF land in DEF_TMP.
            return BuildTif(doc, null);
        }
        public StringResult BuildTif(UADocument doc, string? outDir)
        {
            // Failures are reported as a StringResult with a null path and a message instead of an
            // exception.
            if (SuccessfullRegistered == false)
                return new StringResult(null, "Bitte melden Sie sich zuerst an der Archiv-Instanz an!");

            string sTifFile;
            // The output is named Kürzel plus a 32-hex-digit GUID, so repeated calls never
            // collide.
            if (string.IsNullOrEmpty(outDir))
                sTifFile = string.Format("{0}\\{1}{2}.tif", _UserContext.Data.DEF_TMP, _UserContext.Data.StrKuerzel, Guid.NewGuid().ToString("N"));
            else
                sTifFile = string.Format("{0}\\{1}{2}.tif", outDir, _UserContext.Data.StrKuerzel, Guid.NewGuid().ToString("N"));
            // The list is declared outside the try block so that the finally block can delete
            // every PDF conversion folder, even after a failure.
            List<string> pdfTmpDirs = new List<string>();
            try
            {
                List<string> bitmaps = new List<string>();

                var files  = doc.DocPages.Select(x => x.fDocFile.strPath);
                foreach (string strPath in files)
                {
                    // Each PDF page file is rasterised to monochrome images in its own temp
                    // folder, and its pages are appended in order; a conversion code other than OK
                    // aborts the whole build.
                    if (ImageHelper.IsPDF(strPath))
                    {
                        var txfolder = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
                        pdfTmpDirs.Add(txfolder);
                        Directory.CreateDirectory(txfolder);
                        FileConverterReturnCodes retCode =FileConverterReturnCodes.OK; 
                        var pages = ImageHelper.ConvertPDF(txfolder, strPath, ref retCode, AdjustColorType.Monochrome);
                        if(retCode != FileConverterReturnCodes.OK)
                           throw new Exception("Es gab ein Problem bei der Konvertierung eines PDFs: " + retCode);
                        bitmaps.AddRange(pages);

                    }
                    else if(IsPicture(Path.GetExtension(strPath))) {
                        // Other files are used as they are when IsPicture accepts their extension;
                        // any other file, such as a split text page, is skipped.
                        bitmaps.Add(strPath);
                    }
                }
                // The multi-page TIFF keeps the order of the bitmaps list, which follows the page
                // order.
                var retv = ImageHelper.ConvertToMultiTiff(bitmaps.ToArray(), sTifFile);
                if (retv != GdPictureStatus.OK)
                    throw new Exception("Es gab ein Problem bei der Konvertierung in ein MultiTiff: " + retv);

                return new (sTifFile, null);
            }
            catch (Exception ex)
            {
                // The exception message becomes the error text, and the path is null.
                return new(null, ex.Message);
            }
            finally {
                // Each deletion is wrapped in its own try block, so one folder that cannot be
                // deleted neither stops the others nor replaces the result.
                foreach(string tmpFld in pdfTmpDirs) {
                    try {
                        Directory.Delete(tmpFld, true);
                    }catch { }
                }
            }
        }

        /// <summary>
        /// Archiviert ein UDDocument mit allen für die Archivierung relevanten Daten
        /// </summary>
        /// <param name="doc"></param>
        /// <returns>Ergebnis der Archivierung</returns>
        public ArchiveNewDocumentResult ArchiveNewDocumentWithDeepLink(UDDocument doc, out string sDeepLink)
        {
            // The out parameter is set first, so it is empty on every path that fails before the
            // link is built.
            sDeepLink = string.Empty;
            // Archiving runs first, and the deep link is created whatever result it returned.
            ArchiveNewDocumentResult ret = ArchiveNewDocument(doc);
            try
            {
                DeepLinkInfo dlinfo = new DeepLinkInfo();
                dlinfo.IssuedFrom = _UserContext.Data.StrKuerzel;
                dlinfo.IssuedTo = "";
                dlinfo.ValidFrom = DateTime.Now;
                dlinfo.DocUID = doc.GetDocIndex().DocUID;
                // PublishUID is an uppercase 32-hex-digit GUID and becomes the PID query value of
                // the link.
                dlinfo.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                dlinfo.Source = DL_DOC_SOURCE.ARCHIVE;
                dlinfo.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;

                using (OdbcConnection odbcCon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    odbcCon.Open();
                    DeepLinkMng.SavePublishDeepLinkToDB(dlinfo, odbcCon);
                }
                // Hostname is not assigned in this method; the link uses whatever dlinfo holds
                // after it has been saved.
                sDeepLink = dlinfo.Hostname + "/PDV?PID=" + dlinfo.PublishUID;

            }
            catch (Exception)
            {
                // Any exception in the deep-link step replaces the archiving result with
                // UNKNOWN_ERROR, even when the archiving itself succeeded.
                ret = ArchiveNewDocumentResult.UNKNOWN_ERROR;
            }
            return ret;
        }
        [HandleProcessCorruptedStateExceptions]
        public ArchiveNewDocumentResult ArchiveNewDocument(UDDocument doc)
        {
            // Learning stays possible here; the two public entry points differ only in this flag.
            return ArchiveNewDocumentExt(doc, false);
        }
        [HandleProcessCorruptedStateExceptions]
        public ArchiveNewDocumentResult ArchiveNewDocumentWithoutKILearning(UDDocument doc)
        {
            return ArchiveNewDocumentExt(doc, true);
        }
        [HandleProcessCorruptedStateExceptions]
        private ArchiveNewDocumentResult ArchiveNewDocumentExt(UDDocument doc, bool bAlwaysDisabledKI)
        {
            // In Kanzlei mode with Kanzlei above 0, the target folder must start with "Kanzlei:"
            // or "KANZLEI:", only these two casings; otherwise a message is shown and nothing is
            // archived.
            if (MandantContext.Data.KanzleiModus && MandantContext.Data.Kanzlei > 0)
            {
                string DocIndex = doc.GetDocIndex().FolderNameIntern;
                if (!DocIndex.StartsWith("Kanzlei:") && !DocIndex.StartsWith("KANZLEI:"))
                {
                    _SystemContext.Resources.MessageBox.Show("Betriebsmodus stimmt nicht mit dem Zielarchiv überein!", "Archivieren", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return ArchiveNewDocumentResult.ARO_MODUS_MISMATCH;
                }
            }

            string sTmpPath = string.Empty;
            // When split rows exist, Aufteilung.txt is written to a GUID temp folder and appended
            // as an extra page; the PDF and TIFF builders recognise it by that name and skip it.
            if (doc.GetDocIndex().Sys_bu_SplitDataTable.Rows.Count > 0)
            {
                var mconfig = _SystemContext.Data.GetStaticCustomMaskConfig();
                sTmpPath = System.IO.Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
                if (!System.IO.Directory.Exists(sTmpPath))
                    System.IO.Directory.CreateDirectory(sTmpPath);

                string sSplitFile = System.IO.Path.Combine(sTmpPath, "Aufteilung.txt");
                doc.GetDocIndex().CreateAufteilungsText(sSplitFile, mconfig);

                common_cs.PAGE_UNION pu = new common_cs.PAGE_UNION();
                pu.fDocFile.strPath = sSplitFile;
                pu.fDocFile.strName = System.IO.Path.GetFileName(sSplitFile);
                pu.fFullTextFile.strPath = sSplitFile;
                pu.fFullTextFile.strName = System.IO.Path.GetFileName(sSplitFile);
                // The split page has no thumbnail, so all thumbnail fields are empty strings.
                pu.fThumbFile.strHash = "";
                pu.fThumbFile.strName = "";
                pu.fThumbFile.strPath = "";

                doc.AddPage(pu);
            }

            UDDocIndex dc = doc.GetDocIndex();
            // The cost fields "Kost 1", "Kost 2" and "Kost Wert" and SL_BU from the main row are
            // copied into named index fields before archiving, so that they are stored with the
            // document.
            dc.SetIndexField("Kostenkreis", doc.GetDocIndex().GetIndexField("Kost 1"));
            dc.SetIndexField("Kostenstelle", doc.GetDocIndex().GetIndexField("Kost 2"));
            dc.SetIndexField("Kostenart", doc.GetDocIndex().GetIndexField("Kost Wert"));
            dc.SetIndexField("SL", doc.GetDocIndex().Sys_bu_MainRow.SL_BU);

            // The cast makes the call go to the UADocument overload; its result is what this
            // method returns, whatever happens during learning.
            ArchiveNewDocumentResult ret_val = ArchiveNewDocument((UADocument)doc);

            try
            {
                // Learning defaults to true; a non-empty SA allows it only if the value parses to
                // 0 or 2, so "2" learns while "1" or "x" does not.
                bool bLearnKI = true;

                // Nach der Archivierung checken, ob der Lernvorgang in die KI überwunden werden soll.
                string strStatusOP_wert = dc.GetIndexField("SA");

                if (!string.IsNullOrEmpty(strStatusOP_wert)) {
                    long lStatusOP_wert;
                    bLearnKI = long.TryParse(strStatusOP_wert, out lStatusOP_wert) 
                        && (lStatusOP_wert == 2L || lStatusOP_wert == 0L);
                }

                // With the global switch off, the client's KI_Enabled decides; with it on,
                // learning is enabled unless the client's KI_Disabled_Global is set.
                bool bIsLearnKI_enabled = _SystemContext.Data.KI_EnabledGlobal;
                if (!bIsLearnKI_enabled)
                    bIsLearnKI_enabled = base.MandantContext.Data.KI_Enabled;
                else
                    bIsLearnKI_enabled = base.MandantContext.Data.KI_Disabled_Global == false; // Einstellung aus der Datenbank "0" = nicht deaktiviert, also dann auf true setzen um weitere Bediungen zu prüfen


                long lLieferantenKonto = 0L;
                // Because of short-circuit evaluation, Konto is parsed only when learning is
                // enabled, and a non-numeric Konto skips the whole block.
                if (bIsLearnKI_enabled && long.TryParse(dc.GetIndexField("Konto"), out lLieferantenKonto) && bLearnKI)
                {
                    // Nach der Archivierung check in der Tabelle LIEFERANTEN, ob  
                    // die Einstellung, das der Lernvorgang nicht überwunden werden soll
                    // auf 2, "Offene Posten" gestellt ist.
                    using (OdbcConnection conn = new(base.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        // ODBC parameters are positional, so the AddWithValue calls must stay in
                        // the order MANDNR, KANZLEI, FIBU, BETRIEBNR, NR.
                        string strQuery = "select KI_ENABLED from LIEFERANTEN where MANDNR = ? and KANZLEI =? and FIBU = ? and BETRIEBNR = ? and NR = ? and (SA = 2 or SA = 0) ";

                        using (OdbcCommand cmd = new(strQuery, conn))
                        {
                            cmd.Parameters.AddWithValue("", base.MandantContext.Data.MandantNr);
                            cmd.Parameters.AddWithValue("", base.MandantContext.Data.Kanzlei);
                            cmd.Parameters.AddWithValue("", (int)base.SystemContext.Data.Fibu);
                            cmd.Parameters.AddWithValue("", base.MandantContext.Data.GlbBetriebNr);
                            cmd.Parameters.AddWithValue("", lLieferantenKonto);

                            using (OdbcDataReader dtLieferanten = cmd.ExecuteReader())
                            {
                                // With a row, learning is disabled only when KI_ENABLED is
                                // non-null and equals "0"; with no row, because the supplier is
                                // missing or its SA is neither 0 nor 2, learning is disabled.
                                if (dtLieferanten.Read())
                                {
                                    if (!dtLieferanten.IsDBNull(0) && (dtLieferanten["KI_ENABLED"].ToString() == "0"))
                                    {
                                        bIsLearnKI_enabled = false;
                                    }
                                    else
                                        bIsLearnKI_enabled = true;
                                }
                                else
                                    bIsLearnKI_enabled = false;
                            }

                        }
                    }




                    if (FLC.IncludePerformance) FLC.Log(LC.REPORT_USE_OF_SERIAL_CHECK_METHODS);
                    // bAlwaysDisabledKI suppresses learning even when it is enabled;
                    // IF_LEARN_AS_PROCESS chooses the process variant, which also takes the ini
                    // path, and the two calls take 2 at different argument positions.
                    if (bIsLearnKI_enabled && !bAlwaysDisabledKI)
                        if (_SystemContext.Data.IF_LEARN_AS_PROCESS)
                            IFLearnExt(base.SystemContext.Data.DirectoryContext.BririvanIniPath, dc.DocUID, base.MandantContext.Data.MandantNr, lLieferantenKonto, (int)base.SystemContext.Data.Fibu, 2, base.MandantContext.Data.Kanzlei, base.MandantContext.Data.GlbBetriebNr);
                        else
                            IFLearn(dc.DocUID, base.MandantContext.Data.MandantNr, lLieferantenKonto, (int)base.SystemContext.Data.Fibu, base.MandantContext.Data.Kanzlei, base.MandantContext.Data.GlbBetriebNr, 2);
                    if (FLC.IncludePerformance) FLC.Log(LC.REPORT_USE_OF_SERIAL_CHECK_METHODS_FINISHED);
                }
            }
            catch (Exception ex)
            {
                // Learning errors are only shown to the user; ret_val keeps the archiving result.
                _SystemContext.Resources.MessageBox.Show(ex.ToString(), "Archivieren", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The split-file folder exists only when split rows were present and is removed
                // here, whatever the outcome.
                if (!string.IsNullOrWhiteSpace(sTmpPath) && Directory.Exists(sTmpPath))
                {
                    Directory.Delete(sTmpPath, true);
                }
            }
            return ret_val;
        }

        public UDDocument? GetAsUDDocument(string docUID, string docPagesDestination) {
            // The cleaned path is used for the fetch, while Convert2UDDocument receives the
            // destination exactly as passed; a document that is not found gives null.
            UADocument doc = GetDocument(docUID, CleanPath(docPagesDestination));
            if(doc == null) return null;
            return Convert2UDDocument(docPagesDestination,doc,true);
        }

        #endregion

    }
}
