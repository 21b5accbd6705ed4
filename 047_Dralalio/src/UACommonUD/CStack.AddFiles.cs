/*
 * Imports client files into a stack folder as capture documents and validates the electronic
 * invoices among them. AddFile walks the sorted file list and routes each file: ZUGFeRD PDFs and
 * PDF portfolios go through folder-level import calls, XRechnung XML is checked for core booking
 * data, and every other file becomes a new CCapUDDocument that is filled, saved and added to the
 * folder. Invoice documents collected on the way are passed to HandleCheckERechnung, which runs
 * KoSIT validation and stores the result on each document. AddXRechnung is a narrower import for
 * e-invoices, and DoCheckERechnungKosit runs the validation on demand. Both import methods share
 * the progress object in _SystemContext and restore its ShowProgress flag on exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Helpers;
using Dralalio.UACommon;
using Dralalio.UACommonUD.XRechnung;
using UAServiceDS;

namespace Dralalio.UACommonUD
{
    public partial class CStack : IStackItem
    {
        #region Datei
        /// <summary>
        /// Fügt dem Stack eine Dateien als OriginalDokument hinzu
        /// </summary>
        /// <param name="filenames">Komplette Logische Dateizuordnung; wie es der Client sieht</param>
        /// <param name="mappe">CFolder Objekt; welches den Container darstellt (entspricht dem Array in der Datenbank)</param>
        public bool AddFile(List<string> filenames, CFolder mappe, ref List<string> lstErrors, bool? bShowProgress = default, bool bDeleteSourceFile = false, AdjustColorType? colorType = default)
        {
            // The current ShowProgress flag is saved here so the finally block can restore it; it
            // is only overridden, and only restored, when the caller passes bShowProgress.
            var _ShowProgess = _SystemContext.Resources.ProgressInfo.ShowProgress;
            try
            {
                if (bShowProgress != null)
                    _SystemContext.Resources.ProgressInfo.ShowProgress = bShowProgress.Value;

                // List.Sort reorders the caller's list in place, so files are imported, and
                // documents numbered, in sorted order rather than in the order they were passed.
                filenames.Sort();
                // Processes pending window messages before the long loop starts, so the UI can
                // repaint before the import blocks the thread.
                Application.DoEvents();
                int nCounter = 1;

                var lstErrorFiles = new List<string>();
                var firstDocUID = string.Empty;
                CCapUDDocument doc = null; // Name: OriginalDocument //
                // When OCR may run in parallel (OCR_PARALLEL above 1), per-document OCR is
                // switched off during import and one folder-wide OCR run follows the loop instead;
                // with OCR_PARALLEL = 1 each document keeps the stack's AutoOCR setting.
                bool bAutoOcr = this.AutoOCR;
                if (AutoOCR && _SystemContext.Data.OCR_PARALLEL > 1)
                {
                    bAutoOcr = false; //<--- der Aufruf erfolgt nach allen Seiten
                }
                try
                {
                    mappe.AutoOCR = bAutoOcr;
                    mappe.AutoAnalyse = AutoAnalyse;
                    mappe.SuspressMessage = SuspressMessage;
                    // Starts a batch update on the folder; the matching EndUpdate comes after the
                    // loop and after empty documents have been removed.
                    mappe.BeginUpdate();

                    // Two bars are used: the first counts the input files, the second is started
                    // with Start2 only while the files of a PDF portfolio are being added.
                    _SystemContext.Resources.ProgressInfo.BarCount = 2;
                    _SystemContext.Resources.ProgressInfo.CallingObject = this;
                    // The first bar runs from 0 to the number of input files, so each path through
                    // the loop steps it once per file, including the paths that reject the file.
                    _SystemContext.Resources.ProgressInfo.Start(0, filenames.Count, "Dateien einladen", true);

                    // Collected across the loop: empty documents to remove afterwards, source
                    // files that may be deleted, the dialog choice that carries from one
                    // incomplete XRechnung to the next, the last message shown in that dialog, and
                    // the invoice documents to validate.
                    var lstDocUIDForEmptyDocument = new List<string>();
                    var lstFilesToDelete = new List<string>();
                    var showExternResult = new ShowExternResult(true, false);
                    var sErrorShowOnExtern = "";
                    var lERechungen = new List<CCapUDDocument>();
                    foreach (var filename in filenames)
                    {
                        bool bWithRotation = false;
                        bool bLockDocument = false;

                        // ZUGFeRD and portfolio detection happen only for PDFs in the UA module;
                        // in every other case a PDF falls through to the normal document path
                        // below.
                        if (ImageHelper.IsPDF(filename))
                        {
                            if (Modul == UniarchModul.UA)
                            {
                                // Uses the external ZUGFeRD extractor with its configured timeout
                                // when its path is set and the file exists; otherwise the overload
                                // without an extractor path is used. Either call may return an
                                // error text even when it reports no ZUGFeRD content.
                                var zpath = SystemContext.Data.DirectoryContext.Exe.ZUGFERDEXTRACTOR;
                                var bZugfr = false;
                                string ErrText = "";
                                if (!string.IsNullOrEmpty(zpath) && File.Exists(zpath))
                                {
                                    bZugfr = CZUGFerd.IsZUGFerd(filename, zpath, SystemContext.Data.ZUGFeRD_Extractor_Timeout, out ErrText);
                                }
                                else
                                {
                                    bZugfr = CZUGFerd.IsZUGFerd(filename, out ErrText);
                                }

                                if (bZugfr)
                                {
                                    var sErr = "";

                                    // For ZUGFeRD files the colour mode is the colorType argument
                                    // or, when that is null, the client's import colour type; the
                                    // user-defined black-and-white setting used further down is
                                    // not consulted here.
                                    var cColorType = colorType ?? _MandantContext.Data.GetImportColorType();

                                    // The folder imports the ZUGFeRD PDF itself; the returned
                                    // document is added to the list for KoSIT validation after the
                                    // loop.
                                    var docU = mappe.AddZUGFerdFile(filename, out sErr, false, cColorType);
                                    _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                                    lERechungen.Add(docU);
                                    if (!string.IsNullOrEmpty(sErr)) lstErrorFiles.Add(sErr);
                                    // The newest folder item is taken as the first document when
                                    // none has been recorded yet, so the document just added by
                                    // AddZUGFerdFile becomes the one activated at the end.
                                    if (string.IsNullOrEmpty(firstDocUID))
                                    {
                                        if (mappe.ItemCollection.Count > 0)
                                        {
                                            var d = mappe.ItemCollection[mappe.ItemCollection.Count - 1] as CCapUDDocument;
                                            firstDocUID = d.Guid;
                                        }
                                    }

                                    // ZUGFeRD files are listed for deletion even when
                                    // AddZUGFerdFile reported an error text, and continue skips
                                    // the normal document path.
                                    lstFilesToDelete.Add(filename);
                                    continue;
                                }
                                else
                                {
                                    // The error text from a negative ZUGFeRD check is recorded,
                                    // but the file is still imported further down.
                                    if (!string.IsNullOrEmpty(ErrText)) lstErrorFiles.Add(ErrText);

                                    // Colour mode precedence: the colorType argument wins.
                                    // Otherwise the client setting applies, and when that is UserDefined,
                                    // the user's black-and-white preference for the active module.
                                    // None (colour) is the fallback.
                                    var myCType = AdjustColorType.None;
                                    if (colorType == null)
                                    {
                                        if (_MandantContext.Data.ImportColorType == ImportColorTypes.UserDefined)
                                        {
                                            if (Modul == UniarchModul.UA)
                                            {
                                                if (_UserContext.Data.UD_Convert2BlackAndWhite) myCType = AdjustColorType.Monochrome; else myCType = AdjustColorType.None;
                                            }
                                            else if (Modul == UniarchModul.UC)

                                            {
                                                if (_UserContext.Data.UC_Convert2BlackAndWhite) myCType = AdjustColorType.Monochrome; else myCType = AdjustColorType.None;
                                            }
                                        }
                                        else
                                        {
                                            myCType = _MandantContext.Data.GetImportColorType();
                                        }
                                    }
                                    else
                                    {
                                        myCType = colorType.Value;
                                    }

                                    // A unique temporary directory per PDF: the system temp folder
                                    // plus an upper-case GUID in "N" format, that is 32 hex digits
                                    // without dashes, used as the target for portfolio extraction.
                                    var local_tmpPath = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N").ToUpper());


                                    // Pre-checks the PDF for portfolio content. Nested portfolios
                                    // and password-protected portfolio pages reject the file, and
                                    // it is not listed for deletion, so the source is kept. Any
                                    // result other than IS_PDF_PORTFOLIO falls through and
                                    // imports the PDF as a normal document.
                                    var r = CHelpers.StartPFExtExtractExe4PortFolioCheck(filename, local_tmpPath, _SystemContext.Data.DirectoryContext.Exe.PFExt, 5);
                                    if (r == PFExtReturnCodes.PDF_PORTFOLIO_WITH_EMBEDDED_PDF_PORTFOLIO)
                                    {
                                        // The message is kept in sErrorShowOnExtern as well as in
                                        // the error list, because a later XRechnung dialog in this
                                        // loop shows that text when it is not empty.
                                        sErrorShowOnExtern = Path.GetFileName(filename) + "\n\tDas PDF-Portfolio beinhaltet weitere PDF-Portfolio's.";
                                        lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tDas PDF-Portfolio beinhaltet weitere PDF-Portfolio's.");
                                        // The progress bar is stepped before continue so rejected
                                        // files still count toward the file total.
                                        _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                                        continue;
                                    }
                                    if (r == PFExtReturnCodes.PDF_PORTFOLIO_EMBEDDED_FILE_DECRYPTION_FAILED)
                                    {
                                        sErrorShowOnExtern = Path.GetFileName(filename) + "\n\tDie im PDF-Portfolio vorhandenen PDF's konnten nicht überprüft werden (Passwortschutz).";
                                        lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tDie im PDF-Portfolio vorhandenen PDF's konnten nicht überprüft werden (Passwortschutz).");
                                        _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                                        continue;
                                    }
                                    if (r == PFExtReturnCodes.IS_PDF_PORTFOLIO)
                                    {
                                        var rr = PFExtReturnCodes.OK;
                                        // Extracts the embedded files into the temporary directory
                                        // using the colour mode chosen above; rr receives the
                                        // return code of the extraction.
                                        var pf_arr = CHelpers.StartPFExtExtractExe(filename, local_tmpPath, _SystemContext.Data.DirectoryContext.Exe.PFExt, 5, ref rr, myCType);
                                        // An empty result is only reported; the source file is
                                        // still listed for deletion below and no document is
                                        // created for it.
                                        if (pf_arr.Length == 0)
                                        {
                                            sErrorShowOnExtern = Path.GetFileName(filename) + "\n\tEs konnten keine Dateien aus dem PDF Portfolio extrahiert werden.";
                                            lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tEs konnten keine Dateien aus dem PDF Portfolio extrahiert werden.");
                                        }
                                        else
                                        {
                                            if (Modul == UniarchModul.UA)
                                            {
                                                // In UA only pictures and PDFs from the portfolio
                                                // are imported; an entry such as "data.csv" is
                                                // dropped, while "scan.tif" or "page.pdf" is kept,
                                                // assuming CHelpers.IsPicture accepts "tif".
                                                pf_arr = pf_arr.Where(c => CHelpers.IsPicture(Path.GetExtension(c).Replace(".", "")) || ImageHelper.IsPDF(c)).ToArray();
                                            }
                                            _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                                            _SystemContext.Resources.ProgressInfo.Start2(0, pf_arr.Length, string.Format("Dateien entpacken"));
                                            // Messages are suppressed while each extracted file is
                                            // passed to the folder one at a time, and the second
                                            // bar is stepped per extracted file.
                                            mappe.SuspressMessage = true;
                                            foreach (var s in pf_arr)
                                            {
                                                List<string> fl = new List<string>();
                                                fl.Add(s);
                                                mappe.AddFile(fl, false, colorType);
                                                _SystemContext.Resources.ProgressInfo.Step2(-1, s);
                                            }
                                            mappe.SuspressMessage = false;
                                            mappe.BeginUpdate();
                                            // After a portfolio import the active document is set
                                            // to the folder's first item.
                                            if (mappe.ItemCollection.Count > 0)
                                                firstDocUID = (mappe.ItemCollection[0] as CCapUDDocument).Guid;
                                        }
                                        // The extraction directory and everything in it are
                                        // removed once its files have been imported.
                                        if (Directory.Exists(local_tmpPath))
                                            Directory.Delete(local_tmpPath, true);

                                        lstFilesToDelete.Add(filename);

                                        continue;
                                    }
                                }
                            }
                        }

                        // Documents are created as STANDARD unless the file is recognised below as
                        // an XRechnung.
                        DocContainerArt artEin = DocContainerArt.STANDARD;
                        // Only in UA must XML files be XRechnung. Other modules import XML files
                        // as ordinary documents with artEin STANDARD.
                        if (Modul == UniarchModul.UA && Path.GetExtension(filename).Replace(".", "").ToUpper() == "XML" && CHelpers.bIsXRechnung(filename))
                        {
                            artEin = DocContainerArt.XRECHNUNG;
                            // Checks whether the XRechnung carries the core booking data; an Error
                            // result rejects the file outright, and a false Result means the data
                            // is incomplete.
                            var retBase = XRechnungIdxExtractorBase.HasCoreBookingDataFromFile(filename, _SystemContext.Data.CurrentCultureInfo, _SystemContext.Data.DirectoryContext.DEF_SYNC);
                            if (retBase.Error != null)
                            {
                                sErrorShowOnExtern = retBase.Error?.ErrorMsg ?? "";
                                lstErrorFiles.Add(Path.GetFileName(filename) + "\n\t" + retBase.Error?.ErrorMsg);
                                _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                                continue;
                            }
                            else
                            {
                                // Incomplete core data is accepted only when
                                // AllowE_RechnungWithoutBaseData is set; in that case the file
                                // falls through and becomes an XRECHNUNG document.
                                if (!retBase.Result && !_SystemContext.Data.AllowE_RechnungWithoutBaseData)
                                {
                                    // The dialog shows the last stored message, or a generic "base
                                    // data incomplete" text when none has been set in this loop.
                                    if (string.IsNullOrWhiteSpace(sErrorShowOnExtern))
                                    {
                                        sErrorShowOnExtern = "Basisdaten nicht vollständig!";
                                    }
                                    // Once the user has cancelled the dialog, every further
                                    // incomplete XRechnung in this call is rejected with an error
                                    // entry and no dialog appears.
                                    if (showExternResult.CancelForAllElements)
                                    {
                                        lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tBasisdaten nicht vollständig!");
                                        continue;
                                    }
                                    _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                                    // The dialog only appears when dialog resources are enabled;
                                    // its answer decides whether the invoice is opened in the
                                    // external viewer UAXRVIEWER, not whether it is imported.
                                    if (_SystemContext.Resources.UseDialogResources && !showExternResult.CancelForAllElements)
                                    {
                                        var dlgShowExtern = new DlgERechnungShowExtern(Path.GetFileName(filename), sErrorShowOnExtern);
                                        var _dlgResult = dlgShowExtern.ShowDialog();
                                        // Cancel turns off the external view and stops the dialog
                                        // for the rest of the loop; since Cancel is neither Yes
                                        // nor No, the final else below then runs with ShowExtern
                                        // already false and does nothing more.
                                        if (_dlgResult == System.Windows.Forms.DialogResult.Cancel)
                                        {
                                            showExternResult.ShowExtern = false;
                                            showExternResult.CancelForAllElements = true;
                                            lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tBasisdaten nicht vollständig!");
                                        }
                                        if (_dlgResult == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            // Yes records the choice to view externally and opens
                                            // the file; the error text notes when the external
                                            // viewer could not be started.
                                            showExternResult.ShowExtern = _dlgResult == System.Windows.Forms.DialogResult.Yes;
                                            if (!XRechnungIdxExtractorBase.ShowXRechnungExtern(filename, _SystemContext.Data.DirectoryContext.Exe.UAXRVIEWER))
                                            {
                                                lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tBasisdaten nicht vollständig und die externe Anzeige schlug fehl!");
                                            }
                                            else
                                            {
                                                lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tBasisdaten nicht vollständig!");
                                            }
                                        }
                                        else if (_dlgResult == System.Windows.Forms.DialogResult.No)
                                        {
                                            showExternResult.ShowExtern = _dlgResult == System.Windows.Forms.DialogResult.Yes;
                                            lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tBasisdaten nicht vollständig!");
                                        }
                                        else
                                        {
                                            // For any other dialog result, the choice stored in
                                            // showExternResult by an earlier answer decides
                                            // whether the file is opened externally.
                                            if (showExternResult.ShowExtern)
                                            {
                                                if (!XRechnungIdxExtractorBase.ShowXRechnungExtern(filename, _SystemContext.Data.DirectoryContext.Exe.UAXRVIEWER))
                                                {
                                                    lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tBasisdaten nicht vollständig und die externe Anzeige schlug fehl!");
                                                }
                                                else
                                                {
                                                    lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tBasisdaten nicht vollständig!");
                                                }
                                            }
                                        }
                                    }
                                    // Every XRechnung with incomplete core data ends here when
                                    // incomplete data is not allowed, whatever the dialog answer,
                                    // so no document is created for it.
                                    continue;
                                }
                            }
                        }
                        else if (
                            Modul == UniarchModul.UA && Path.GetExtension(filename).Replace(".", "").ToUpper() == "XML"
                            && !CHelpers.bIsXRechnung(filename))
                        {
                            // In UA an XML file that is not an XRechnung is rejected and counted
                            // on the progress bar; other modules import it as a normal document.
                            lstErrorFiles.Add(Path.GetFileName(filename) + "\n\tKeine E-Rechnung");
                            _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                            continue;
                        }


                        // The new document takes the next position in the folder: with 3 items
                        // already present, its caption and index are built from 4.
                        doc = new CCapUDDocument(null,
                                                CHelpers.BuildDocCaption(_modul, mappe.ItemCollection.Count + 1), this,
                                                _modul, mappe.ItemCollection.Count + 1, ARO, artEin);
                        doc.AutoOCR = bAutoOcr;
                        doc.AutoAnalyse = AutoAnalyse;
                        doc.SuspressMessage = SuspressMessage;
                        if (Modul == UniarchModul.UA)
                        {
                            // In UA the target archive path is based on the firm number when it is
                            // above zero, otherwise on the client number, padded to 8 digits: a
                            // firm number of 42 gives "Kanzlei:00000042:RECHNUNGEN".
                            if (_MandantContext.Data.Kanzlei > 0) doc.ZielARO = "Kanzlei:" + _MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
                            else doc.ZielARO = "MANDANTEN:" + _MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                        }

                        // The first document created or imported in this call is remembered so it
                        // can be made active when no automatic analysis follows.
                        if (string.IsNullOrEmpty(firstDocUID))
                            firstDocUID = doc.Guid;

                        PageChangedEventArgs[] p = new PageChangedEventArgs[filenames.Count];

                        int nPageNr = 1;
                        Application.DoEvents();

                        nCounter++;
                        // Check //
                        nPageNr++;
                        var lstFiles = new List<string>();
                        lstFiles.Add(filename);
                        // The file is added alone to the new document, with the password dialog
                        // for protected files and the caller's colorType, which may be null.
                        if (!doc.AddFile(lstFiles, false, ref lstErrors, _SystemContext.Resources.UAPasswdDialog, colorType: colorType))
                        {
                            // On failure a message is shown and the file is not listed for
                            // deletion, but the document still goes through the steps below.
                            _SystemContext.Resources.MessageBox.Show("Fehler beim Hinzufügen von Dateien.", "Datei hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            if (doc.RG_Art == DocContainerArt.XRECHNUNG)
                            {
                                // After a successful add, an XRechnung document has its data
                                // extracted and its mandatory fields checked before it is saved.
                                var ret = doc.ExtractData4XRechnung();
                                doc.PruefePflichtfelderUD();
                            }
                            lstFilesToDelete.Add(filename);
                        }
                        _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);

                        // Blank-page removal depends on the client setting in UA and on the user
                        // setting in UC; in other modules it stays off.
                        bool bRemove_Filter = false;
                        if (Modul == UniarchModul.UA)
                        {
                            bRemove_Filter = _MandantContext.Data.UD_FILTER_BEIM_EINLADEN;

                        }
                        else if (Modul == UniarchModul.UC)
                        {
                            bRemove_Filter = _UserContext.Data.UC_FILTER_BEIM_EINLADEN;
                        }

                        if (bRemove_Filter)
                            doc.RemoveBlankPages();

                        if (bLockDocument)
                            doc.DocumentState.EditingState = EditingState.LOCKED;

                        if (bWithRotation)
                            doc.SetDocFix(true);

                        // A document left without pages is still saved and added, and its GUID is
                        // recorded so it can be deleted through StackManager after the loop.
                        if (doc.ItemCollection.Count == 0)
                        {
                            doc.SaveToDB();
                            mappe.Add(doc, false);
                            lstDocUIDForEmptyDocument.Add(doc.Guid);
                            nCounter--; //--- bei leeren Dokumenten die Seitenzählung nicht erhöhen ---//
                        }
                        else
                        {
                            doc.SaveToDB();

                            // Documents that are not invoices (ZUGFERD or XRECHNUNG) start with a red
                            // signal light.
                            if (doc.RG_Art != DocContainerArt.XRECHNUNG
                                && doc.RG_Art != DocContainerArt.ZUGFERD)
                                doc.SignalLightState = ThumbSLightState.RED;

                            mappe.Add(doc, false);
                            // Only XRECHNUNG documents from this path are queued for KoSIT
                            // validation; ZUGFeRD documents were queued when they were imported.
                            if (doc.RG_Art == DocContainerArt.XRECHNUNG)
                            {
                                lERechungen.Add(doc);
                            }
                        }

                        // A cancel request is checked only after a file has taken the normal
                        // document path; the flag is reset and the cancel is recorded as
                        // user-initiated before the loop ends.
                        if (_SystemContext.Resources.ProgressInfo.CancelOperation)
                        {
                            _SystemContext.Resources.ProgressInfo.CancelOperation = false;
                            _SystemContext.Resources.ProgressInfo.IsCanceldByUser = true;
                            break;
                        }
                    }
                    // KoSIT validation runs once, after the loop, over all collected invoice
                    // documents and without its own progress bar; validation errors are added to
                    // the same error list.
                    HandleCheckERechnung(lstErrorFiles, lERechungen, false);

                    foreach (var docUID in lstDocUIDForEmptyDocument)
                    {

                        // Empty documents are removed only after the loop, so folder positions
                        // used for captions during the loop stay unchanged.
                        StackManager.DeleteDocumentFromID(docUID);
                    }
                    //--- Die Original Dateien Löschen
                    if (bDeleteSourceFile && lstFilesToDelete.Count > 0)
                    {
                        foreach (var f in lstFilesToDelete)
                        {
                            try
                            {
                                if (File.Exists(f)) File.Delete(f);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    mappe.EndUpdate();
                    _SystemContext.Resources.ProgressInfo.Stop();
                }
                catch (Exception ex)
                {
                    // On an exception the progress display is stopped, the errors collected so far
                    // are handed to the caller and false is returned, so the deferred OCR and
                    // analysis below do not run.
                    _SystemContext.Resources.ProgressInfo.Stop();
                    lstErrors.AddRange(lstErrorFiles.ToArray());
                    MessageBox.Show(string.Format("Fehler beim Hinzufügen der Dateien.\n\nDetails :\n{0}", ex.Message), "Datei hinzuladen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // --- OCR, X-Text wenn nötig ausführen //
                if (AutoOCR && _SystemContext.Data.OCR_PARALLEL > 1)
                {
                    mappe.CreateOCR();

                    mappe.AutoOCR = true;
                    foreach (CCapUDDocument dc in mappe.ItemCollection)
                    {
                        dc.AutoOCR = true;
                    }
                }
                // --- Automatische Analyse ausführen //
                if (AutoAnalyse)
                {
                    if (mappe != null)
                        mappe.Analyse();
                }
                else
                    StackManager.ActiveDocumentUid = firstDocUID;
                // Errors are appended to the caller's list, so entries already in lstErrors,
                // including those added by doc.AddFile, are kept.
                lstErrors.AddRange(lstErrorFiles.ToArray());

                return true;
            }
            finally
            {
                if (bShowProgress != null)
                    _SystemContext.Resources.ProgressInfo.ShowProgress = _ShowProgess;
            }
        }

        /// <summary>
        /// Validates e-invoice documents with KoSIT: for each document the stored invoice XML is
        /// written to a temporary file, the validator is run on it, and the resulting validation
        /// index sets the document's ERP state. Errors are added to lstFilesWithError rather than
        /// thrown.
        /// </summary>
        private void HandleCheckERechnung(List<string> lstFilesWithError, List<CCapUDDocument> lERechungen, bool bWithProgress = false)
        {
            // The current ShowProgress value is kept so it can be restored, which happens only
            // when this method turned on its own progress display.
            var b = _SystemContext.Resources.ProgressInfo.ShowProgress;
            if (lERechungen.Count > 0)
            {
                try
                {
                    // With bWithProgress a separate progress run counts the invoice documents;
                    // AddFile passes false, so its own progress run is left untouched.
                    if (bWithProgress)
                    {
                        _SystemContext.Resources.ProgressInfo.ShowProgress = bWithProgress;
                        _SystemContext.Resources.ProgressInfo.CallingObject = this;
                        _SystemContext.Resources.ProgressInfo.Start(0, lERechungen.Count, "KoSIT prüfung", true);
                    }

                    var syncPath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_SYNC, "XR", "Validate");

                    var validator = new XRValidator(syncPath, _SystemContext.Data.DBContext.ConnStrUD, _SystemContext.Data.DBContext.DbType);

                    var filesToDelete = new List<string>();

                    foreach (var l in lERechungen)
                    {
                        if (bWithProgress)
                        {
                            _SystemContext.Resources.ProgressInfo.Step(-1, l.Name + " (" + l.Guid + ")", true);
                        }
                        // Documents with RG_Art STANDARD are skipped without a message.
                        if (l.RG_Art == DocContainerArt.STANDARD) continue;
                        else
                        {
                            // The invoice XML is read from the document's stored ZUGFeRD index,
                            // looked up by the document GUID.
                            var idx = new ZUGPFeRDIndex(_SystemContext.Data.GetBaseSystemContext(), l.Guid);
                            var xmlFile = false;
                            var xmlFile_path = string.Empty;
                            if (idx.Load())
                            {
                                var info = idx.GetInfoData() as ZUGPFeRDIndexInfo;
                                if (!string.IsNullOrWhiteSpace(info.XMLData))
                                {
                                    // The XML is written to a new temporary ".xml" file named by a
                                    // GUID; a failed write leaves xmlFile false, which is reported
                                    // below.
                                    xmlFile_path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".xml");
                                    try
                                    {
                                        File.WriteAllText(xmlFile_path, info.XMLData);
                                        xmlFile = true;
                                        filesToDelete.Add(xmlFile_path);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            // Without an XML file the document is not validated, and the error
                            // names its GUID.
                            if (!xmlFile) lstFilesWithError.Add("XML-Datei für die KoSIT-Validierung konnte nicht geladen werden. DocUid: " + l.Guid);
                            else
                            {
                                // Runs the KoSIT validator for the document and then reads its
                                // result from the validation index stored under the same GUID;
                                // when that index does not load or holds no info, the document's
                                // ERP state is left unchanged.
                                CHelpers.RunKoSITValidatorC(l.Guid, xmlFile_path, _SystemContext.Data.DirectoryContext.DEF_BIN);
                                var idx2 = new KoSITValidationIndex(_SystemContext.Data.GetBaseSystemContext(), l.Guid);
                                if (idx2.Load())
                                {
                                    var info = idx2.GetInfoData() as KoSITValidationIndexInfo;
                                    if (info != null)
                                    {
                                        l.SetERP_State(info);
                                    }
                                }
                            }
                        }
                    }
                    // Temporary XML files are deleted after all documents have been processed; a
                    // file that cannot be deleted is ignored.
                    foreach (var f in filesToDelete)
                    {
                        try
                        {
                            File.Delete(f);
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
                catch (Exception ex)
                {
                    // An unexpected exception ends validation of the remaining documents and is
                    // reported as one error entry with its message.
                    lstFilesWithError.Add("Ein unerwarteter Fehler bei der Validierung ist aufgetreten." + Environment.NewLine + ex.Message);
                }
                finally
                {
                    if (bWithProgress)
                    {
                        _SystemContext.Resources.ProgressInfo.Stop();
                        _SystemContext.Resources.ProgressInfo.ShowProgress = b;
                    }
                }
            }
        }
        /// <summary>
        /// Runs KoSIT validation for the given documents with its own progress display and returns
        /// every error message as an array, which is empty when all documents were validated.
        /// </summary>
        public void DoCheckERechnungKosit(out string[] strArrFilesWithError, CCapUDDocument[] docArrERechungen)
        {
            var lstFilesWithError = new List<string>();
            HandleCheckERechnung(lstFilesWithError, docArrERechungen.ToList(), true);

            strArrFilesWithError = lstFilesWithError.ToArray();
        }
        /// <summary>
        /// Fügt dem Stack eine E-Rechnung als OriginalDokument hinzu
        /// </summary>
        /// <param name="filenames">Komplette Logische Dateizuordnung; wie es der Client sieht</param>
        /// <param name="mappe">CFolder Objekt; welches den Container darstellt (entspricht dem Array in der Datenbank)</param>
        public bool AddXRechnung(List<string> filenames, CFolder mappe, ref List<string> lstErrors, bool? bShowProgress = default)
        {
            //--- Für die Fortschrittsanzeige ---//
            var ProgessInfoShow = _SystemContext.Resources.ProgressInfo.ShowProgress;
            // Same structure as AddFile, with two differences in routing: files recognised by
            // bIsXRechnung are imported as e-invoices by the folder, and the resulting documents
            // are not queued for KoSIT validation in this method.
            try
            {
                if (bShowProgress != null)
                    _SystemContext.Resources.ProgressInfo.ShowProgress = bShowProgress.Value;

                // Sorts the caller's list in place, as AddFile does.
                filenames.Sort();
                Application.DoEvents();
                int nCounter = 1;

                List<string> lstErrorFiles = new List<string>();
                string firstDocUID = string.Empty;
                CCapUDDocument doc = null; // Name: OriginalDocument //

                bool bAutoOcr = this.AutoOCR;
                // As in AddFile, parallel OCR defers per-document OCR to a single folder-wide run
                // after the loop.
                if (AutoOCR && _SystemContext.Data.OCR_PARALLEL > 1)
                {
                    bAutoOcr = false; //<--- der Aufruf erfolgt nach allen Seiten
                }
                try
                {
                    mappe.AutoOCR = bAutoOcr;
                    mappe.AutoAnalyse = AutoAnalyse;
                    mappe.SuspressMessage = SuspressMessage;
                    mappe.BeginUpdate();

                    _SystemContext.Resources.ProgressInfo.BarCount = 2;
                    _SystemContext.Resources.ProgressInfo.CallingObject = this;
                    _SystemContext.Resources.ProgressInfo.Start(0, filenames.Count, "E-Rechnung einladen", true);

                    var lstDocUIDForEmptyDocument = new List<string>();
                    // The colour mode for e-invoice imports is read once from the configuration
                    // entry for this module, client, firm, user and database, and is used for
                    // every file in the loop.
                    var cTypeFromConfig = UAManagement.Helpers.CHelpFunctions
                            .GetImportColorTypeFromEntry(this.Modul, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _UserContext.Data.StrKuerzel, _SystemContext.Data.DBContext.ConnStrUD);
                    foreach (var filename in filenames)
                    {
                        // A file that bIsXRechnung rejects gets an error entry but is not skipped;
                        // it goes on to the PDF check and normal document creation below.
                        if (!CHelpers.bIsXRechnung(filename))
                        {
                            lstErrorFiles.Add(string.Format("Die Datei '{0}' ist keine E-Rechnung!\n", filename));
                        }
                        else
                        {
                            var sErr = "";
                            // E-invoices are imported by the folder itself, and the newest folder
                            // item becomes the first document when none has been recorded yet.
                            mappe.AddZUGFerdFile(filename, out sErr, false, cTypeFromConfig);
                            _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                            if (!string.IsNullOrEmpty(sErr)) lstErrorFiles.Add(sErr);
                            if (string.IsNullOrEmpty(firstDocUID))
                            {
                                if (mappe.ItemCollection.Count > 0)
                                {
                                    var d = mappe.ItemCollection[mappe.ItemCollection.Count - 1] as CCapUDDocument;
                                    firstDocUID = d.Guid;
                                }
                            }
                            continue;
                        }
                        // Only files that bIsXRechnung rejected reach this point; in UA a PDF
                        // among them can still be imported as ZUGFeRD.
                        if (ImageHelper.IsPDF(filename))
                        {
                            if (Modul == UniarchModul.UA)
                            {
                                var zpath = SystemContext.Data.DirectoryContext.Exe.ZUGFERDEXTRACTOR;
                                var bZugfr = false;
                                string ErrText = "";
                                if (!string.IsNullOrEmpty(zpath) && File.Exists(zpath))
                                {
                                    bZugfr = CZUGFerd.IsZUGFerd(filename, zpath, SystemContext.Data.ZUGFeRD_Extractor_Timeout, out ErrText);
                                }
                                else
                                {
                                    bZugfr = CZUGFerd.IsZUGFerd(filename, out ErrText);
                                }

                                if (bZugfr)
                                {
                                    var sErr = "";
                                    mappe.AddZUGFerdFile(filename, out sErr, false, cTypeFromConfig);
                                    _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);
                                    if (!string.IsNullOrEmpty(sErr)) lstErrorFiles.Add(sErr);
                                    if (string.IsNullOrEmpty(firstDocUID))
                                    {
                                        if (mappe.ItemCollection.Count > 0)
                                        {
                                            var d = mappe.ItemCollection[mappe.ItemCollection.Count - 1] as CCapUDDocument;
                                            firstDocUID = d.Guid;
                                        }
                                    }
                                    continue;

                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(ErrText)) lstErrorFiles.Add(ErrText);
                                }
                            }
                        }

                        // Created without a container type argument; in UA the target archive path
                        // is built from the firm or client number as in AddFile.
                        doc = new CCapUDDocument(null,
                                                CHelpers.BuildDocCaption(_modul, mappe.ItemCollection.Count + 1), this,
                                                _modul, mappe.ItemCollection.Count + 1, ARO);
                        doc.AutoOCR = bAutoOcr;
                        doc.AutoAnalyse = AutoAnalyse;
                        doc.SuspressMessage = SuspressMessage;
                        if (Modul == UniarchModul.UA)
                        {
                            if (_MandantContext.Data.Kanzlei > 0) doc.ZielARO = "Kanzlei:" + _MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
                            else doc.ZielARO = "MANDANTEN:" + _MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                        }

                        if (string.IsNullOrEmpty(firstDocUID))
                            firstDocUID = doc.Guid;

                        PageChangedEventArgs[] p = new PageChangedEventArgs[filenames.Count];

                        int nPageNr = 1;
                        Application.DoEvents();


                        nCounter++;
                        // Check //
                        nPageNr++;

                        var lstFiles = new List<string>();
                        lstFiles.Add(filename);
                        // Unlike AddFile, no colour mode is passed here, and the file is not
                        // listed for deletion on success.
                        if (!doc.AddFile(lstFiles, false, ref lstErrors, _SystemContext.Resources.UAPasswdDialog))
                        {
                            _SystemContext.Resources.MessageBox.Show("Fehler beim Hinzufügen von Dateien.", "Datei hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        _SystemContext.Resources.ProgressInfo.Step(-1, filename, true);

                        bool bRemove_Filter = false;
                        if (Modul == UniarchModul.UA)
                        {
                            bRemove_Filter = _MandantContext.Data.UD_FILTER_BEIM_EINLADEN;

                        }
                        else if (Modul == UniarchModul.UC)
                        {
                            bRemove_Filter = _UserContext.Data.UC_FILTER_BEIM_EINLADEN;
                        }

                        if (bRemove_Filter)
                            doc.RemoveBlankPages();

                        // Empty documents are saved, added and recorded for removal after the
                        // loop; every other document gets a red signal light, whatever its invoice
                        // type.
                        if (doc.ItemCollection.Count == 0)
                        {
                            doc.SaveToDB();
                            mappe.Add(doc, false);
                            lstDocUIDForEmptyDocument.Add(doc.Guid);
                            nCounter--; //--- bei leeren Dokumenten die Seitenzählung nicht erhöhen ---//
                        }
                        else
                        {
                            doc.SaveToDB();

                            doc.SignalLightState = ThumbSLightState.RED;

                            // Das Dokument zum Stack hinzufügen
                            mappe.Add(doc, false);
                        }

                        // The cancel flag is reset and the loop ends, but unlike AddFile the
                        // cancel is not recorded as user-initiated.
                        if (_SystemContext.Resources.ProgressInfo.CancelOperation)
                        {
                            _SystemContext.Resources.ProgressInfo.CancelOperation = false;
                            break;
                        }
                    }
                    foreach (var docUID in lstDocUIDForEmptyDocument)
                    {

                        StackManager.DeleteDocumentFromID(docUID);
                    }

                    mappe.EndUpdate();

                    _SystemContext.Resources.ProgressInfo.Stop();
                }
                catch (Exception ex)
                {
                    _SystemContext.Resources.ProgressInfo.Stop();

                    lstErrors.AddRange(lstErrorFiles.ToArray());
                    MessageBox.Show(string.Format("Fehler beim Hinzufügen der Dateien.\n\nDetails :\n{0}", ex.Message), "Datei hinzuladen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }



                // --- OCR, X-Text wenn nötig ausführen //
                if (AutoOCR && _SystemContext.Data.OCR_PARALLEL > 1)
                {
                    mappe.CreateOCR();

                    mappe.AutoOCR = true;
                    foreach (CCapUDDocument dc in mappe.ItemCollection)
                    {
                        dc.AutoOCR = true;
                    }
                }
                // --- Automatische Analyse ausführen //
                if (AutoAnalyse)
                {
                    if (mappe != null)
                        mappe.Analyse();
                }
                else
                    StackManager.ActiveDocumentUid = firstDocUID;

                lstErrors.AddRange(lstErrorFiles.ToArray());

                return true;
            }
            finally
            {
                if (bShowProgress != null)
                    _SystemContext.Resources.ProgressInfo.ShowProgress = ProgessInfoShow;
            }
        }

        #endregion Datei

        #region Events

        /// <summary>
        /// Forwards a folder change as a CONTENT_CHANGED stack event: while the stack is updating
        /// the folder event is stored through AddFolderChangedEventArgsWithLock, otherwise it is
        /// raised at once; with SuspressMessage set neither happens.
        /// </summary>
        void mappe_FolderModified(object sender, FolderChangedEventArgs e)
        {
            StackChangedEventArgs args2 = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, this.Guid, e);

            if (Updating)
            {
                if (!SuspressMessage)
                {
                    AddFolderChangedEventArgsWithLock(e);
                }
            }
            else
            {
                if (!SuspressMessage) OnStackModified(args2);
            }
        }


        void mappe_DocDeleted(object sender, DocChangedEventArgs e)
        {
        }
        #endregion Events
    }
}
