/*
 * Exports stacked documents as PDF portfolios from the thumbnail control's context menu, and
 * dispatches the page and document radial menus. Each export handler works the same way. In the UD
 * module it first refuses any selection that holds an XRECHNUNG document. It then asks for an
 * output folder and an annotation-branding flag. In UD, it renders each selected document into one
 * PDF inside a GUID-named scratch folder and builds a single portfolio from that folder. In any
 * other module, BuildUCPDFPortfolioFromDocID gathers each document's pages in its own scratch
 * folder and builds one portfolio per document. All paths share the ProgressInfo bars, which the
 * UseProgress1 flag routes between, and they share GetPDFPortfolioName for naming.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Ionic.Zip;

using common_cs;

using UAManagement.SharedBaseClasses;
using UAManagement.Helpers;
using UAManagement.GerneralHelpers;

using Dralalio;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg;
using Dralalio.UACommonDlg.Flat;
using UAManagement.UserDesign;
using UAManagement.Capture;

using Infragistics.Win.UltraWinTree;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, IUAThmbCtrl, IDocumentIDsSelectable
	{
        /// <summary>
        /// Exports every folder of the current stack. In UD the whole stack becomes one portfolio
        /// named after the stack; in other modules every document of every folder becomes its own
        /// portfolio.
        /// </summary>
        private void tsmi_SaveAsPDFPortfolio_Stack_Click(object sender, EventArgs e)
        {
            string sOutputPath = "";
            bool bWithAnnoBranding = false;

            // The e-invoice check runs before the dialog, so a stack containing any XRECHNUNG
            // document cancels without prompting. Hits are collected across all folders so the
            // message shows the total; folders holding 1 and 2 e-invoices report 3.
            List<CCapUDDocument> aERDocs = new List<CCapUDDocument>();
            if (this.Context.Modul == UniarchModul.UD)
            {
                foreach (var item in _stapel.ItemCollection)
                {
                    // Cast<CCapUDDocument> requires every folder item to be a document; any other
                    // item type throws InvalidCastException here.
                    CCapUDDocument[] aThisERDoc = (from c in ((CFolder)item).ItemCollection.Cast<CCapUDDocument>() where c.RG_Art == DocContainerArt.XRECHNUNG select c).ToArray();
                    if (aThisERDoc != null && aThisERDoc.Length > 0)
                    {
                        aERDocs.AddRange(aThisERDoc);
                    }
                }
                if (aERDocs.Count > 0)
                {
                    MessageBox.Show(string.Format("Es befinden sich in der Auswahl {0} E-Rechnungen.\n\r\n\rDer Vorgang wird abgebrochen!.",aERDocs.Count),"PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            // A cancelled dialog returns false and nothing is exported; sOutputPath and
            // bWithAnnoBranding are only meaningful after a true result.
            if (SpawnSaveAsPDFPortfolioDlg(ref sOutputPath, ref bWithAnnoBranding))
            {
                if (this.Context.Modul == UniarchModul.UD)
                {
                    // Sums the documents over all folders to size the second bar; folders with 3
                    // and 4 documents give a maximum of 7.
                    int iDocCount = 0;

                    foreach (CFolder item in _stapel.ItemCollection)
                    {
                        iDocCount += item.ItemCollection.Count;
                    }

                    try
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.BarCount = 2;
                        // The first bar gets one step per folder plus one for the portfolio
                        // itself, so two folders give a maximum of 3.
                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, _stapel.ItemCollection.Count + 1, "Dateien vorbereiten", true);
                        this.Context.SystemContext.Resources.ProgressInfo.Start2(0, iDocCount, "PDF Portfolio");

                        // A fresh GUID in "N" format (32 hex digits, no hyphens) gives this run
                        // its own scratch folder. All per-document PDFs from every folder collect
                        // here, so the portfolio tool sees them together.
                        string sTempDirectory = Path.Combine(this.Context.UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
                        if (!Directory.Exists(sTempDirectory))
                            Directory.CreateDirectory(sTempDirectory);

                        foreach (CFolder item in _stapel.ItemCollection)
                        {
                            string[] aDocIds = (from c in item.ItemCollection.Cast<CCapUDDocument>() select c.Guid).ToArray();

                            // Passing false routes the per-document progress to the second bar,
                            // while the folder step below advances the first bar.
                            BuildUDHeftungPDFFromDocIds(sTempDirectory, bWithAnnoBranding, aDocIds, false);
                            this.Context.SystemContext.Resources.ProgressInfo.Step(-1, item.Name, true);
                        }
                        {
                            // The portfolio file goes straight into the chosen output folder; its
                            // name comes from the stack name.
                            String strTempPDFPortfolioFilename = Path.Combine(sOutputPath, GetPDFPortfolioName(_stapel.Name));
                            {
                                // StartPFCreateExe receives the target file, the scratch folder
                                // with the PDFs, the output folder, the PFCtr executable path, the
                                // fixed argument 5 and AdjustColorType.None. Its return code
                                // drives the result message.
                                UAManagement.CreatePDFPortfolioRetCodes _pCreatePDFPortfolioRetCodes = CHelpers.StartPFCreateExe(strTempPDFPortfolioFilename, sTempDirectory, sOutputPath, base.Context.SystemContext.Data.DirectoryContext.Exe.PFCtr, 5, UAManagement.AdjustColorType.None);
                                this.Context.SystemContext.Resources.ProgressInfo.Step(-1, strTempPDFPortfolioFilename, true);

                                //Temp-Verzeichnis löschen
                                if (Directory.Exists(sTempDirectory))
                                    Directory.Delete(sTempDirectory, true);

                                // Progress stops before the modal result message. The finally
                                // block repeats Stop and Stop2, so the bars also end when an
                                // exception leaves the try early.
                                this.Context.SystemContext.Resources.ProgressInfo.Stop();
                                this.Context.SystemContext.Resources.ProgressInfo.Stop2();

                                SpawnPDFPortfolioResults(strTempPDFPortfolioFilename, _pCreatePDFPortfolioRetCodes);
                            }
                        }
                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                        this.Context.SystemContext.Resources.ProgressInfo.Stop2();
                    }
                }
                else
                {
                    // Attempts and successes are counted separately so the closing message can
                    // report, for example, 4/5.
                    int iSuccessCount = 0;
                    int iPDPHeftungCount = 0;

                    try
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.BarCount = 2;
                        // The first bar has a maximum of 1 and is used up by the single
                        // preparation step just below. BuildUCPDFPortfolioFromDocID then advances
                        // the second bar once per page.
                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, 1, "Dateien vorbereiten", true);
                        this.Context.SystemContext.Resources.ProgressInfo.Start2(0, _stapel.ItemCollection.Count, "PDF Portfolio");

                        this.Context.SystemContext.Resources.ProgressInfo.Step(-1, "Dateien vorbereiten", true);
                        foreach (CFolder item in _stapel.ItemCollection)
                        {
                            foreach (CCapUDDocument doc in item.ItemCollection)
                            {
                                // Every document counts as an attempt, and only those whose
                                // portfolio returns OK count as successes. The message
                                // reports successes over attempts, e.g. 4/5.
                                iPDPHeftungCount++;
                                // Passing false sends page progress to the second bar. Each
                                // document gets its own scratch folder and its own portfolio in
                                // sOutputPath.
                                if (BuildUCPDFPortfolioFromDocID(sOutputPath, bWithAnnoBranding, doc, false))
                                {
                                    iSuccessCount++;
                                }
                            }
                        }

                        MessageBox.Show(string.Format("Es wurden {0}/{1} Heftungen ausgelagert.",iSuccessCount,iPDPHeftungCount), "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                        this.Context.SystemContext.Resources.ProgressInfo.Stop2();
                    }
                }
            }
        }

        /// <summary>
        /// Exports the first entry of m_dicSelectedFolderExtra; First() throws
        /// InvalidOperationException when no folder is selected.
        /// </summary>
        private void tsmi_SaveAsPDFPortfolioFolder_Alone_Click(object sender, EventArgs e)
        {
            string sOutputPath = "";
            bool bWithAnnoBranding = false;

            CFolder _folderSelected = _StackManager.GetFolderFromID(m_dicSelectedFolderExtra.Values.First().Key);

            if (this.Context.Modul == UniarchModul.UD)
            {
                // Same e-invoice guard as the stack export, limited to the one folder and again
                // run before the dialog.
                CCapUDDocument[] aERDocs = (from c in _folderSelected.ItemCollection.Cast<CCapUDDocument>() where c.RG_Art == DocContainerArt.XRECHNUNG select c).ToArray();
                if (aERDocs != null && aERDocs.Length > 0)
                {
                    MessageBox.Show(string.Format("Es befinden sich in der Auswahl {0} E-Rechnungen.\n\r\n\rDer Vorgang wird abgebrochen!.", aERDocs.Count()), "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            if (SpawnSaveAsPDFPortfolioDlg(ref sOutputPath, ref bWithAnnoBranding))
            {
                if (this.Context.Modul == UniarchModul.UD)
                {
                    try
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.BarCount = 2;
                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, 1, "Dateien vorbereiten", true);
                        // The second bar is sized to the folder's document count plus one, e.g. 3
                        // documents give a maximum of 4.
                        this.Context.SystemContext.Resources.ProgressInfo.Start2(0, _folderSelected.ItemCollection.Count + 1, "PDF Portfolio");


                        // The folder's document Guids become the IDs that
                        // BuildUDHeftungPDFFromDocIds resolves again through _StackManager.
                        string[] aDocIds = (from c in _folderSelected.ItemCollection.Cast<CCapUDDocument>() select c.Guid).ToArray();

                        string sTempDirectory = Path.Combine(this.Context.UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
                        if (!Directory.Exists(sTempDirectory))
                            Directory.CreateDirectory(sTempDirectory);

                        // Passing false routes per-document steps to the second bar; each
                        // resulting PDF lands in the scratch folder.
                        BuildUDHeftungPDFFromDocIds(sTempDirectory, bWithAnnoBranding, aDocIds, false);
                        // The portfolio is named after the folder rather than the stack.
                        String strTempPDFPortfolioFilename = Path.Combine(sOutputPath,GetPDFPortfolioName(_folderSelected.Name));
                        UAManagement.CreatePDFPortfolioRetCodes _pCreatePDFPortfolioRetCodes = CHelpers.StartPFCreateExe(strTempPDFPortfolioFilename, sTempDirectory, sOutputPath, base.Context.SystemContext.Data.DirectoryContext.Exe.PFCtr, 5, UAManagement.AdjustColorType.None);

                        this.Context.SystemContext.Resources.ProgressInfo.Step(-1, strTempPDFPortfolioFilename, true);

                        //Temp-Verzeichnis löschen
                        if (Directory.Exists(sTempDirectory))
                            Directory.Delete(sTempDirectory, true);

                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                        this.Context.SystemContext.Resources.ProgressInfo.Stop2();

                        SpawnPDFPortfolioResults(strTempPDFPortfolioFilename, _pCreatePDFPortfolioRetCodes);
                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                        this.Context.SystemContext.Resources.ProgressInfo.Stop2();
                    }
                }
                else
                {
                    // Non-UD branch: one portfolio per document of this folder, counted the same
                    // way as in the stack export.
                    int iSuccessCount = 0;
                    int iPDPHeftungCount = 0;

                    try
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.BarCount = 2;
                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, 1, "Dateien vorbereiten", true);
                        // The second bar is sized to the folder's document count; page steps from
                        // BuildUCPDFPortfolioFromDocID land on it.
                        this.Context.SystemContext.Resources.ProgressInfo.Start2(0, _folderSelected.ItemCollection.Count, "PDF Portfolio");

                        this.Context.SystemContext.Resources.ProgressInfo.Step(-1, "Dateien vorbereiten", true);
                        foreach (CCapUDDocument doc in _folderSelected.ItemCollection)
                        {
                            iPDPHeftungCount++;
                            if (BuildUCPDFPortfolioFromDocID(sOutputPath, bWithAnnoBranding, doc, false))
                            {
                                iSuccessCount++;
                            }
                        }

                        MessageBox.Show(string.Format("Es wurden {0}/{1} Heftungen ausgelagert.", iSuccessCount, iPDPHeftungCount), "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                        this.Context.SystemContext.Resources.ProgressInfo.Stop2();
                    }
                }
            }

        }

        /// <summary>
        /// Builds "&lt;user name&gt;_&lt;extra&gt;_&lt;timestamp&gt;.pdf". The timestamp format
        /// ddMMyyyyHHmmssfff yields 17 digits down to milliseconds. A null, empty or whitespace
        /// extra drops the middle part and its underscore, giving "&lt;user
        /// name&gt;_&lt;timestamp&gt;.pdf". Calls within the same millisecond with the same extra
        /// return equal names; only BuildUCPDFPortfolioFromDocID also passes the result through
        /// GetFreeFileName.
        /// </summary>
        private String GetPDFPortfolioName(String sExtraString)
        {
            if (!String.IsNullOrWhiteSpace(sExtraString))
            {
                // The extra string goes through OnlyASCII before it is used in the file name; the
                // user name is used as stored.
                return base.Context.UserContext.Data.StrUserName + "_" +  common_cs.CHelpers.OnlyASCII( sExtraString,false) + "_" + DateTime.Now.ToString("ddMMyyyyHHmmssfff") + ".pdf";  
            }
            else
            {
                return base.Context.UserContext.Data.StrUserName + "_" + DateTime.Now.ToString("ddMMyyyyHHmmssfff") + ".pdf"; 
            }

        }

        /// <summary>
        /// Exports the selected documents. In UD all of them go into one portfolio; in other
        /// modules only the first selected document is exported.
        /// </summary>
        private void tsmi_SaveAsPDFPortfolioDoc_Alone_Click(object sender, EventArgs e)
        {
            string sOutputPath = "";
            bool bWithAnnoBranding = false;

            // The portfolio name uses only the first selected document; the e-invoice check covers
            // every selected document, as all of them are exported in UD.
            CCapUDDocument _doc = _StackManager.GetDocumentFromID(m_dicSelectedDocumentsExtra.Values.First().Key);
            // Any() calls GetDocumentFromID for every selected key and reads RG_Art directly from
            // the result.
            if (this.Context.Modul == UniarchModul.UD && m_dicSelectedDocumentsExtra.Values.Any(c => _StackManager.GetDocumentFromID(c.Key).RG_Art == DocContainerArt.XRECHNUNG))
            { 
                MessageBox.Show("E-Rechnungen können nicht in ein PDF-Portfolio konvertiert werden.\n\r\n\rDer Vorgang wird abgebrochen!.", "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (SpawnSaveAsPDFPortfolioDlg(ref sOutputPath, ref bWithAnnoBranding))
            {
                if (this.Context.Modul == UniarchModul.UD)
                {
                    try
                    {
                        // A single bar with a maximum of 2 is used. BuildUDHeftungPDFFromDocIds
                        // steps it once per document, and one more step follows after the
                        // portfolio; with one selected document that is exactly 2.
                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, 2, "PDF Portfolio", true);
                        // Uses the tree-node keys as document IDs; every value must be an
                        // UltraTreeNode or Cast throws InvalidCastException.
                        string[] aDocIds = (from c in m_dicSelectedDocumentsExtra.Values.Cast<UltraTreeNode>() select c.Key).ToArray();

                        string sTempDirectory = Path.Combine(this.Context.UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
                        if (!Directory.Exists(sTempDirectory))
                            Directory.CreateDirectory(sTempDirectory);

                        // Passing true keeps per-document progress on the first bar, the only one
                        // started here.
                        BuildUDHeftungPDFFromDocIds(sTempDirectory, bWithAnnoBranding, aDocIds, true);
                        // The portfolio name comes from the first selected document, even when
                        // several are included.
                        String strTempPDFPortfolioFilename = Path.Combine(sOutputPath,GetPDFPortfolioName(_doc.Name));
                        UAManagement.CreatePDFPortfolioRetCodes _pCreatePDFPortfolioRetCodes = CHelpers.StartPFCreateExe(strTempPDFPortfolioFilename, sTempDirectory, sOutputPath, base.Context.SystemContext.Data.DirectoryContext.Exe.PFCtr, 5, UAManagement.AdjustColorType.None);

                        this.Context.SystemContext.Resources.ProgressInfo.Step(-1, strTempPDFPortfolioFilename, true);

                        //Temp-Verzeichnis löschen
                        if (Directory.Exists(sTempDirectory))
                            Directory.Delete(sTempDirectory, true);

                        // Only Stop is needed here because this path never starts the second bar.
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();

                        SpawnPDFPortfolioResults(strTempPDFPortfolioFilename, _pCreatePDFPortfolioRetCodes);
                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                    }
                }
                else
                {
                    int iSuccessCount = 0;
                    // Exactly one document is attempted in this branch, so the count starts at 1
                    // and the check below reduces to success or failure.
                    int iPDPHeftungCount = 1;

                    // The bar is sized to the document's page count; BuildUCPDFPortfolioFromDocID
                    // steps it once per page because UseProgress1 is true.
                    this.Context.SystemContext.Resources.ProgressInfo.Start(0,  _doc.ItemCollection.Count, "PDF Portfolio", true);

                    if (BuildUCPDFPortfolioFromDocID(sOutputPath, bWithAnnoBranding, _doc,true))
                    {
                        iSuccessCount++;
                    }

                    // Because both counts are 1 or 0 here, one of two fixed messages is shown
                    // instead of a ratio.
                    if (iSuccessCount == iPDPHeftungCount)
                    {
                        MessageBox.Show("Die Heftung wurde erfolgreich ausgelagert.", "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Es ist ein Fehler beim Auslagern der Heftung aufgetreten.", "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    this.Context.SystemContext.Resources.ProgressInfo.Stop();

                }
            }
        }

        /// <summary>
        /// Builds one portfolio per document. Each page is converted or moved into a private
        /// scratch folder, and that folder is passed to the portfolio tool. The return value is
        /// true only for OK.
        /// </summary>
        private bool BuildUCPDFPortfolioFromDocID(string sOutputPath, bool bWithAnnoBranding, CCapUDDocument doc, bool UseProgress1 = true)
        {
            // Each call gets its own GUID-named scratch folder, so the pages of different
            // documents never mix in one portfolio.
            string sTempDirectory = Path.Combine(this.Context.UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
            if (!Directory.Exists(sTempDirectory))
                Directory.CreateDirectory(sTempDirectory);

            foreach (CPage item in doc.ItemCollection)
            {
                string strNewUDHeftungFilename = "";

                // Picture pages are converted one by one, except multi-page TIFFs, which
                // IsMultiTIFF detects by reading the actual file. Those, and every non-picture
                // page, take the move branch below.
                if ((common_cs.CHelpers.IsPicture(item.DocFile.Data.EXTENSION)
                &&
                !ImageHelper.IsMultiTIFF(item.DocFile.DirectAccess().FullName)))
                {
                    // Starts at TIF; the branches below set another format for PNG, GIF and
                    // JPG/JPEG only.
                    Dralalio.UACommonUD.SINGLE_FILE_FORMAT _singleFileFormat = Dralalio.UACommonUD.SINGLE_FILE_FORMAT.TIF;
                    // TIF keeps SINGLE_FILE_FORMAT.TIF. Only PNG, GIF and JPG set an explicit
                    // format.
                    if (item.DocFile.Data.EXTENSION.ToUpper() == "TIF")
                    {
                        // Extension checks use ToUpper, so "tif" and "TIF" both match.
                        // GetFreeFileName keeps page files apart when two pages share a stored
                        // name.
                        strNewUDHeftungFilename = Path.Combine(sTempDirectory, UAManagement.Helpers.CHelpFunctions.GetFreeFileName(sTempDirectory, Path.ChangeExtension(item.DocFile.Data.DATEINAME, "tif")));

                    }
                    else if (item.DocFile.Data.EXTENSION.ToUpper() == "PNG")
                    {
                        strNewUDHeftungFilename = Path.Combine(sTempDirectory, UAManagement.Helpers.CHelpFunctions.GetFreeFileName(sTempDirectory, Path.ChangeExtension(item.DocFile.Data.DATEINAME, "png")));
                        _singleFileFormat = Dralalio.UACommonUD.SINGLE_FILE_FORMAT.PNG;
                    }
                    else if( item.DocFile.Data.EXTENSION.ToUpper() == "GIF")
                    {
                        strNewUDHeftungFilename = Path.Combine(sTempDirectory, UAManagement.Helpers.CHelpFunctions.GetFreeFileName(sTempDirectory, Path.ChangeExtension(item.DocFile.Data.DATEINAME, "gif")));
                        _singleFileFormat = Dralalio.UACommonUD.SINGLE_FILE_FORMAT.GIF;
                    }
                    else if (item.DocFile.Data.EXTENSION.ToUpper() == "JPG"
                        || item.DocFile.Data.EXTENSION.ToUpper() == "JPEG")
                    {
                        // JPEG pages are renamed with the jpg extension, so a stored "photo.jpeg"
                        // becomes "photo.jpg" in the scratch folder.
                        strNewUDHeftungFilename = Path.Combine(sTempDirectory, UAManagement.Helpers.CHelpFunctions.GetFreeFileName(sTempDirectory, Path.ChangeExtension(item.DocFile.Data.DATEINAME, "jpg")));
                        _singleFileFormat = Dralalio.UACommonUD.SINGLE_FILE_FORMAT.JPG;
                    }
                    else
                    {
                        // Other pictures (BMP, TIFF, JPE) are copied unchanged by Convert, so
                        // they keep their stored file name.
                        strNewUDHeftungFilename = Path.Combine(sTempDirectory, UAManagement.Helpers.CHelpFunctions.GetFreeFileName(sTempDirectory, item.DocFile.Data.DATEINAME));
                    }

                    // Converts a single page with the chosen format, applying annotations when
                    // bWithAnnoBranding is set. This overload takes the SystemContext, whereas the
                    // multi-page PDF overload takes the UserContext.
                    ImageHelperAnnoSupport.Convert(item.GetAs_PAGE_UNION(), strNewUDHeftungFilename,
                        bWithAnnoBranding, _singleFileFormat, this.Context.SystemContext);

                }
                else
                {
                    // Non-picture and multi-page TIFF pages keep their stored name, made unique
                    // within the scratch folder.
                    strNewUDHeftungFilename = Path.Combine(sTempDirectory, UAManagement.Helpers.CHelpFunctions.GetFreeFileName(sTempDirectory, item.DocFile.Data.DATEINAME));
                    // The file returned by GetFile for the output path is moved, not copied, so it
                    // no longer stays at its previous location afterwards.
                    File.Move( item.DocFile.GetFile(sOutputPath).FullName, Path.Combine(sTempDirectory, strNewUDHeftungFilename));
                }

                // UseProgress1 selects the bar: true steps the first bar, false the second, once
                // per page in both cases.
                if (UseProgress1)
                {
                    this.Context.SystemContext.Resources.ProgressInfo.Step(-1, strNewUDHeftungFilename, true);
                }
                else
                {
                    this.Context.SystemContext.Resources.ProgressInfo.Step2(-1, strNewUDHeftungFilename);
                }
            }

            // The target name comes from the document name through GetPDFPortfolioName, then
            // through GetFreeFileName against the output folder, before being combined with it.
            UAManagement.CreatePDFPortfolioRetCodes _pCreatePDFPortfolioRetCodes = CHelpers.StartPFCreateExe(
                Path.Combine(sOutputPath, UAManagement.Helpers.CHelpFunctions.GetFreeFileName(sOutputPath, GetPDFPortfolioName(doc.Name))),
                sTempDirectory, sOutputPath, base.Context.SystemContext.Data.DirectoryContext.Exe.PFCtr, 5, UAManagement.AdjustColorType.None);
 
            //Temp-Verzeichnis löschen
            if (Directory.Exists(sTempDirectory))
                Directory.Delete(sTempDirectory, true);

            // Only CreatePDFPortfolioRetCodes.OK counts as success; every other code, including
            // any later enum value, gives false.
            if (_pCreatePDFPortfolioRetCodes == UAManagement.CreatePDFPortfolioRetCodes.OK)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Writes one PDF per document ID into sOutputPath, which callers here pass as their
        /// scratch folder. Each PDF keeps the document's page order, and each document gets a
        /// temporary working folder that is deleted afterwards. Returns the path of the last PDF
        /// written, "" when DocIds is empty, or "" when the folder cannot be created; the callers
        /// here ignore the result.
        /// </summary>
        private string BuildUDHeftungPDFFromDocIds(string sOutputPath, bool bWithAnnoBranding, string[] DocIds, bool UseProgress1 = true)
        {
            String strOutpath = "";

            try
            {
                // A failure to create the folder shows the exception details and ends before any
                // document is processed.
                if (!Directory.Exists(sOutputPath))
                    Directory.CreateDirectory(sOutputPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Fehler beim Erstellen des Auslagerungsverzeichnisses.\n\nDetails: {0}", ex), "Auslagerungsverzeichnis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }


            foreach (string strDocId in DocIds)
            {
                // GetDocumentFromID's result is used directly; its Name and ItemCollection are
                // read below.
                CCapUDDocument doc = _StackManager.GetDocumentFromID(strDocId);
                List<PAGE_UNION> aUDHeftungPageOrder = new List<PAGE_UNION>();

                // ChangeExtension replaces or adds the extension: "Rechnung" becomes
                // "Rechnung.pdf" and "a.b" becomes "a.pdf". GetFreeFileName then picks a name that
                // is free in the output folder.
                String strNewUDHeftungFilename = UAManagement.Helpers.CHelpFunctions.GetFreeFileName(sOutputPath, Path.ChangeExtension(doc.Name, "pdf"));

                string sTempDirectory = this.Context.UserContext.Data.DEF_TMP;
                Guid _g = Guid.NewGuid();
                // Each document gets its own GUID-named working folder for Convert, deleted again
                // at the end of the iteration.
                sTempDirectory = Path.Combine(this.Context.UserContext.Data.DEF_TMP, _g.ToString("N"));


                if (!Directory.Exists(sTempDirectory))
                    Directory.CreateDirectory(sTempDirectory);

                // Collecting the pages in collection order fixes the page order of the resulting
                // PDF.
                foreach (CPage item in doc.ItemCollection)
                {
                    aUDHeftungPageOrder.Add(item.GetAs_PAGE_UNION());
                }

                // GetFileName strips any directory part from the free name, so the PDF always
                // lands directly in sOutputPath.
                strOutpath = Path.Combine(sOutputPath,Path.GetFileName(strNewUDHeftungFilename));

                // The multi-page overload writes all pages into one PDF container, using
                // sTempDirectory as its working folder.
                ImageHelperAnnoSupport.Convert(aUDHeftungPageOrder.ToArray(), strOutpath, sTempDirectory, bWithAnnoBranding, Dralalio.UACommonUD.CONTAINER_FILE_FORMAT.PDF, this.Context.UserContext);

                if (UseProgress1)
                {
                    this.Context.SystemContext.Resources.ProgressInfo.Step(-1, strNewUDHeftungFilename, true);
                }
                else
                {
                    this.Context.SystemContext.Resources.ProgressInfo.Step2(-1, strNewUDHeftungFilename);
                }

                //Temp-Verzeichnis löschen
                if (Directory.Exists(sTempDirectory))
                    Directory.Delete(sTempDirectory, true);
            }

            // Only the last document's path survives the loop; earlier PDFs are found through the
            // folder instead.
            return strOutpath;
        }

        /// <summary>
        /// Shows the portfolio dialog, pre-filled with the last path remembered for the current
        /// module. On OK, it returns the chosen folder and branding flag through the ref parameters
        /// and returns true.
        /// </summary>
        private bool SpawnSaveAsPDFPortfolioDlg(ref string sOutputPath, ref bool bWithAnnoBranding)
        {
            String AppDataPath = "";

            // The UC module keeps its own last path; every other module shares the UD setting.
            if(base.Modul==common_cs.UniarchModul.UC)
            {
                AppDataPath = base.Context.UserContext.Data.UC_LAST_PDFPORTFOLIO_PATH;
            }
            else
            {
                AppDataPath = base.Context.UserContext.Data.UD_LAST_PDFPORTFOLIO_PATH;
            }

            DlgSaveAsPDFPortfolio dlg = new DlgSaveAsPDFPortfolio(AppDataPath);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                sOutputPath = dlg.OutputPath;
                bWithAnnoBranding = dlg.WithAnnoBranding;

                // The setting is written only when the path changed. String != is ordinal and
                // case-sensitive, so "C:\X" and "c:\x" count as a change.
                if (sOutputPath != AppDataPath)
                {
                    if (base.Modul == common_cs.UniarchModul.UC)
                    {
                        base.Context.UserContext.Data.UC_LAST_PDFPORTFOLIO_PATH = sOutputPath;
                    }
                    else
                    {
                        base.Context.UserContext.Data.UD_LAST_PDFPORTFOLIO_PATH = sOutputPath;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any return code other than OK is shown by its enum name.
        /// </summary>
        private void SpawnPDFPortfolioResults(String sOutputFilename, UAManagement.CreatePDFPortfolioRetCodes retCode)
        {
            // On success only the file name is shown, not the full output path.
            if (retCode == UAManagement.CreatePDFPortfolioRetCodes.OK)
            {
                MessageBox.Show("PDF-Portfolio \"" + Path.GetFileName(sOutputFilename) + "\" wurde erfolgreich gespeichert.", "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(string.Format("Fehler beim Erstellen des PDF-Portfolio's.\n\nDetails: {0}", retCode.ToString()), "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps the page radial menu's tool keys to page operations. The keys are the menu labels,
        /// so renaming a label in the menu breaks its case here.
        /// </summary>
        private void radialMenuPage_ToolClick(object sender, Infragistics.Win.UltraWinRadialMenu.RadialMenuToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Löschen":
                    {
                        DeleteElementsFromSelected(UAContainerType.Page);
                        break;
                    }
                case "Rechts drehen":
                    {
                        RotateAndSaveByDirection(UAContainerType.Page, RotateDirection.Right);
                        break;
                    }
                case "Links drehen":
                    {
                        RotateAndSaveByDirection(UAContainerType.Page, RotateDirection.Left);
                        break;
                    }
                case "Als Heftung":
                    {
                        StapleDocs(UAContainerType.Page);
                        break;
                    }
                case "An vorherige Heftung":
                    {
                        AppendSelectedToPreviousDoc();
                        break;
                    }
            }
            // The menu hides after every click, including keys that match no case.
            radialMenuPage.Hide();
        }
        /// <summary>
        /// Maps the document radial menu's tool keys to document operations, in the same way as the
        /// page menu, plus a rename.
        /// </summary>
        private void radialMenuDocument_ToolClick(object sender, Infragistics.Win.UltraWinRadialMenu.RadialMenuToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Löschen":
                    {
                        DeleteElementsFromSelected(UAContainerType.Document);
                        break;
                    }
                case "Rechts drehen":
                    {
                        RotateAndSaveByDirection(UAContainerType.Document, RotateDirection.Right);
                        break;
                    }
                case "Links drehen":
                    {
                        RotateAndSaveByDirection(UAContainerType.Document, RotateDirection.Left);
                        break;
                    }
                case "Leerseiten entfernen":
                    {
                        DelEmptyPages(UAContainerType.Document);
                        break;
                    }
                case "Heftung aufheben":
                    {
                        UnstapleDocs();
                        break;
                    }
                case "Aufrichten und speichern":
                    {
                        SeitenAufrichtenUndSpeichern(UAContainerType.Document);
                        break;
                    }
                case "Umbenennen":
                    {
                        // Renaming is offered only when exactly one node is selected and that node
                        // is a document; otherwise the click does nothing but hide the menu.
                        if (ThmbTree.SelectedNodes.Count == 1 && IsDokumentNode(ThmbTree.SelectedNodes[0]))
                        {
                            CCapUDDocument _doc = _StackManager.GetDocumentFromID(ThmbTree.SelectedNodes[0].Key);
                            if (_doc != null)
                            {
                                DlgRenameV2 dlgRename = new DlgRenameV2(_doc.Name);

                                if (dlgRename.ShowDialog() == DialogResult.OK)
                                {
                                    // The new name passes through TruncateString with 63; a null
                                    // or empty result leaves the document unchanged.
                                    var strNewName = CHelpFunctions.TruncateString(dlgRename.GetNewName(), 63);
                                    if (!string.IsNullOrEmpty(strNewName))
                                        EditBusinessElement(ThmbTree.SelectedNodes[0], strNewName);
                                }
                            }
                        }

                        break;
                    }
            }
            // Hidden after every click, whether or not a case ran.
            radialMenuDocument.Hide();

        }
	}
}
