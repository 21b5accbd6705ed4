/*
 * Exports single documents from the database into a run directory on disk, either as loose files
 * or as one container file per document (PDF, HTML, RTF or multi-page TIFF), optionally with
 * annotations burned into the images. The constructor fixes the run directory and the export
 * options. ExpDocument(string, string) loads the user, document, folder and page records over ODBC
 * and opens the export on first use. It then writes each page's document, thumbnail, full-text and
 * annotation files and finally converts or renames the collected files according to the export
 * type. A name dictionary created in Open lives for the whole run, so flat-layout documents
 * exported later with an already used name get a numbered suffix; errors collect in the inherited
 * message text and come back in a BoolResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using System.Linq;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Capture;
using UAManagement.Helpers;
using UAManagement.Context;
using common_cs;
using Dralalio.Context;
using Dralalio.Common;


namespace Dralalio.UACommonUD
{
    ///////////////////////////////////////////////////////////////////////////////
    public class CExportWebFile : CExport
    {
        //-----------------------------------------------------------------------------
        private string _strExportDir = null;
        /// <summary>
        /// Full path of this run's export folder, fixed in the constructor; the folder itself is
        /// only created by Open.
        /// </summary>
        public string ExportDirectory
        {
            get
            {
                return _strExportDir;
            }
        }

        /// <summary>
        /// User abbreviation from the constructor, used both in the folder name and to look up the
        /// exporting user in ExpDocument.
        /// </summary>
        protected string _sKuerzel = string.Empty;
        protected bool _bWithDoc = false;
        protected bool _bWithTXT = false;
        protected bool _bWithThmb = false;
        protected bool _bWithAnno = false;
        /// <summary>
        /// True puts every document under ExportDirectory\&lt;folder pos&gt;_&lt;folder
        /// name&gt;\&lt;doc pos&gt;_&lt;doc name&gt;; false writes all documents flat into
        /// ExportDirectory and makes the names unique through the dictionary.
        /// </summary>
        protected bool _bHoldStruct = true;
        /// <summary>
        /// When true, images get their annotations burned in, through ImageHelperAnnoSupport,
        /// instead of being copied unchanged.
        /// </summary>
        protected bool _bAnnoBranding = true;
        /// <summary>
        /// Chooses the branch of the final switch in ExpDocument; NONE leaves the page files as
        /// they are, apart from renaming them in the flat layout.
        /// </summary>
        private EXPORT_TYPE _type = EXPORT_TYPE.NONE;
        private CBaseSystemContext _baseContext = null;
        protected bool _bIsOpen = false;
        //-----------------------------------------------------------------------------
        Dictionary<string, string> _dicDocNamesWhithDocId = null;
        //-----------------------------------------------------------------------------
        public CExportWebFile(string sDir, bool bWithDoc, bool bWithTXT, bool bWithThmb, bool bWithAnno, EXPORT_TYPE type, bool bHoldStruct, bool bAnnoBranding, int nMandNr, string sUserKuerzel, CBaseSystemContext baseContext) : base()
        {
            // Example: sDir "C:\Out", nMandNr 42 and user "ABC" give
            // C:\Out\Export_00000042_ABC_<dd.MM.yyyy_hh.mm.ss>; the timestamp uses the 12-hour hh
            // format and contains no AM/PM marker.
            _strExportDir = Path.Combine(sDir, "Export_" + nMandNr.ToString("D8") + "_" + sUserKuerzel + "_" + DateTime.Now.ToString("dd.MM.yyyy_hh.mm.ss"));

            _bWithDoc = bWithDoc;
            _bWithTXT = bWithTXT;
            _bWithThmb = bWithThmb;
            _bWithAnno = bWithAnno;
            _bHoldStruct = bHoldStruct;
            _bAnnoBranding = bAnnoBranding;
            _type = type;
            _baseContext = baseContext;

            _sKuerzel = sUserKuerzel;
        }
        //-----------------------------------------------------------------------------
        protected override bool Open()
        {
            // The name dictionary is recreated here, so the de-duplication of flat-layout names
            // lasts from one Open to the next.
            _dicDocNamesWhithDocId = new Dictionary<string, string>();
            try
            {
                if (!Directory.Exists(_strExportDir)) Directory.CreateDirectory(_strExportDir);
            }
            catch (Exception)
            {
                // When the directory cannot be created, _bIsOpen stays false and the dictionary
                // has already been created.
                return false;
            }

            _bIsOpen = true;
            return _bIsOpen;
        }
        // ----------------------------------------------------------------------------------
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // The overload taking a CCapUDDocument does no export here and always reports failure;
            // exports go through the string-ID overload below.
            return false;
        }

        // ----------------------------------------------------------------------------------
        /// <summary>
        /// Aktuell gilt, dass nur attachments (Docs und Thumbs im 1-fach Style)
        /// exportiert werden können
        /// </summary>
        /// <param name="sDocID"></param>
        /// <returns>gibt true bei erfolg </returns>
        public BoolResult ExpDocument(string sDocID, string jobInstanceID = null)
        {
            // The result starts as success and is only switched to failure by the lookups below or
            // by collected error messages at the end.
            BoolResult br = new BoolResult();
            br.Error = null;
            br.Result = true;

            FolderInfo fi = null;
            CDocumentData capdocinf = null;
            UserInfo uUser = null;


            List<CPage> lstPages = new List<CPage>();

            // All database reads happen inside this using block, so the connection is closed
            // before any file work starts; the user, document and folder found here are needed
            // later for names and PDF metadata.
            using (OdbcConnection con = new OdbcConnection(this._baseContext.ConContext.ConnStrUD))
            {
                con.Open();

                // User
                uUser = User.GetById(_sKuerzel, con);
                if (uUser == null)
                {
                    br.Error = new CManageError("Der Benutzer konnte nicht gefunden werden!");
                    br.Result = false;
                    return br;
                }

                // Heftungs-Info
                capdocinf = Document.GetById(sDocID, con); //heftung holen

                if (capdocinf == null)
                {
                    br.Error = new CManageError("Zu der übergebenen Heftungs-ID (" + sDocID + ") konnte keine Heftung ermittelt werden!");
                    br.Result = false;
                    return br;
                }

                fi = Folder.GetById(capdocinf.MAPPEN_ID, con); //mappe holen
                if (fi == null)
                {
                    br.Error = new CManageError("Zu der übergebenen Mappen-ID (" + capdocinf.MAPPEN_ID + ") konnte keine Mappe ermittelt werden!");
                    br.Result = false;
                    return br;
                }

                // Daten der Attachments
                // Bei der Auswahl des Bildmaterials ist darauf Rücksicht zu nehmen wenn der Auftrag im Zustand "Im Exportmodul geprüft" ist 
                // und der Heftungszustand nicht von einem fehlerfreien Export aus dem Exportmodul stammt... also alles nur ALTE Kapelle-Export Geschichte
                PageInfo[] pagedocs = null;
                // Pages come from the duplicate's ID only when the caller's job ID equals the
                // document's WORKING_JOB_ID and a DUPL_ID exists. Two null IDs also count as
                // equal, so a call without jobInstanceID can take this branch too.
                if ((jobInstanceID == capdocinf.WORKING_JOB_ID) && (!string.IsNullOrEmpty(capdocinf.DUPL_ID)))
                {
                    pagedocs = Page.GetAllByHeftID(capdocinf.DUPL_ID, con); //alle seiten der original Mappe holen
                }
                else
                {
                    pagedocs = Page.GetAllByHeftID(sDocID, con); //alle seiten der  übertragdenen Mappe holen
                }

                // A null page array leaves lstPages empty; the export then writes no files and
                // lstFilesToConvert stays empty.
                if (pagedocs != null)
                {
                    foreach (PageInfo pageinfo in pagedocs)
                    {
                        CPage page = CPage.GetFromId(_baseContext, pageinfo.SYS_ID);
                        lstPages.Add(page);
                    }
                }
            }

            // Open is called here, after the lookups succeeded, so that ExportDirectory and the
            // name dictionary exist before any page file is written.
            if (!bIsOpen)
            {
                bIsOpen = this.Open();
            }

            List<string> lstFilesToConvert = new List<string>();

            List<PAGE_UNION> lstPagesToConvert = new List<PAGE_UNION>();

            string sDirFolder = string.Empty;
            string sFileDocExportName = "";
            string sDossierNamePos = string.Empty;
            string sDocumentPos = string.Empty;
            string sDirDoc = string.Empty;
            bool hasNote = false;
            string sNoteAufteilungTXT = "";

            foreach (CPage page in lstPages)	//foreach aufgabe
            {
                PAGE_UNION uPage = page.GetAs_PAGE_UNION();
                // Only PDF and multi-TIFF exports keep the page objects, because the
                // annotation-branding converters take pages rather than file paths.
                if (_type == EXPORT_TYPE.PDF || _type == EXPORT_TYPE.MULTITIFF)
                {
                    lstPagesToConvert.Add(uPage);
                }

                sDirFolder = _strExportDir;
                if (_bHoldStruct)
                {
                    // Positions are zero-padded to four digits, so folder 3 named "Akten" becomes
                    // "0003_Akten"; invalid file-name characters are replaced by '_'.
                    sDossierNamePos = fi.POS.ToString("0000") + "_" + fi.NAME;
                    sDossierNamePos = CHelpFunctions.ReplaceInvalidFileNameChars(sDossierNamePos, '_');

                    sDocumentPos = capdocinf.POS.ToString("0000") + "_" + capdocinf.NAME;
                    sDocumentPos = CHelpFunctions.ReplaceInvalidFileNameChars(sDocumentPos, '_');

                    sDirFolder = CHelpers.CleanPath(_strExportDir) + @"\" + sDossierNamePos + @"\" + sDocumentPos;
                }
                else
                {
                    sDirFolder = _strExportDir;

                    // In the flat layout the base name is the document name. If a document
                    // exported earlier in this run registered that name, suffixes (0001), (0002),
                    // … are tried until a free one is found, e.g. "Brief" becomes "Brief(0001)".
                    sFileDocExportName = CHelpFunctions.ReplaceInvalidFileNameChars(capdocinf.NAME, '_');
                    int nNr = 0;
                    if (_dicDocNamesWhithDocId.ContainsKey(sFileDocExportName))
                    {
                        do
                        {
                            nNr++;
                            sFileDocExportName = $"{CHelpFunctions.ReplaceInvalidFileNameChars(capdocinf.NAME, '_')}({nNr.ToString("0000")})";
                        } while (_dicDocNamesWhithDocId.ContainsKey(sFileDocExportName));
                    }
                }

                if (_bWithDoc)
                {
                    sDirDoc = CHelpers.CleanPath(sDirFolder) + @"\Dok";
                    if (!Directory.Exists(sDirDoc))
                        Directory.CreateDirectory(sDirDoc);

                    // Without branding, every page's document file is copied as it is into Dok and
                    // queued for conversion or renaming.
                    if (!_bAnnoBranding)
                    {
                        FileInfo fi1 = page.DocFile.GetFile(sDirDoc);
                        SetHasAufteilung(ref hasNote, ref sNoteAufteilungTXT, page, fi1);
                        lstFilesToConvert.Add(fi1.FullName);
                    }

                    // Branding for PDF and multi-TIFF is handled later from lstPagesToConvert, so
                    // in those cases nothing is added to lstFilesToConvert here.
                    if (_bAnnoBranding && _type != EXPORT_TYPE.PDF && _type != EXPORT_TYPE.MULTITIFF)
                    {
                        string sDocFileName = page.DocFile.Data.DATEINAME;
                        if (string.IsNullOrEmpty(page.DocFile.Data.DATEINAME)) sDocFileName = page.DocFile.Data.SYS_ID;
                        // The target name falls back to SYS_ID when the page has no DATEINAME.
                        // Repeated names get _Ann001, _Ann002, … because several pages of one
                        // document can share a DATEINAME.
                        string dstPath = System.IO.Path.Combine(sDirDoc, $"{sDocFileName}_Ann.tif");
                        int nNr = 0;
                        while (lstFilesToConvert.Contains(dstPath))
                        {
                            nNr++;
                            dstPath = System.IO.Path.Combine(sDirDoc, $"{sDocFileName}_Ann{nNr.ToString("000")}.tif");
                        }
                        // Only picture files go through the annotation converter; non-pictures, or
                        // pictures whose conversion fails, are copied unchanged instead.
                        if (CHelpers.IsPicture(page.DocFile.Data.EXTENSION) && ImageHelperAnnoSupport.ConvertBase(uPage, dstPath, true, SINGLE_FILE_FORMAT.TIF, _baseContext))
                        {
                            lstFilesToConvert.Add(dstPath);
                        }
                        else
                        {
                            FileInfo fi2 = page.DocFile.GetFile(sDirDoc);
                            lstFilesToConvert.Add(fi2.FullName);
                            SetHasAufteilung(ref hasNote, ref sNoteAufteilungTXT, page, fi2);
                        }
                    }
                }
                // Thumbnails, full text and annotation data each go into their own subfolder next
                // to Dok; they are not part of any container or renaming step.
                if (_bWithThmb)
                {
                    string sDir = CHelpers.CleanPath(sDirFolder) + @"\Thmb";
                    if (!Directory.Exists(sDir)) Directory.CreateDirectory(sDir);
                    page.ThumbFile.GetFile(sDir); //alle Dateien (Thumbs) am richtigen Ort anlegen
                }
                if (_bWithTXT)
                {
                    string sDir = CHelpers.CleanPath(sDirFolder) + @"\Text";
                    if (!Directory.Exists(sDir)) Directory.CreateDirectory(sDir);
                    page.FullTextFile.GetFile(sDir); //alle Dateien (Volltext) am richtigen Ort anlegen
                }
                if (_bWithAnno)
                {
                    string sDir = CHelpers.CleanPath(sDirFolder) + @"\Data";
                    if (!Directory.Exists(sDir)) Directory.CreateDirectory(sDir);
                    page.AnnoFile.GetFile(sDir); //alle Dateien (Anmerkungen) am richtigen Ort anlegen 
                }
            }

            // Uses sDirFolder as left by the last loop pass; with no pages it keeps its empty
            // start value. The name is <doc pos>_<doc name> inside the Dok folder, without an
            // extension; each export type appends its own.
            string sExportContainerName = sDirFolder + @"\Dok\" + capdocinf.POS.ToString("0000") + "_" + CHelpFunctions.ReplaceInvalidFileNameChars(capdocinf.NAME, '_');

            // bConvert prüft den Pfad und kann schon vorher raus gehen
            bool bConvert = true;
            // The container is only built when every queued file exists on disk; an empty list
            // leaves bConvert true.
            foreach (string sFileName in lstFilesToConvert)
            {
                if (!File.Exists(sFileName))
                {
                    bConvert = false;
                    break;
                }
            }
            if (bConvert)
            {
                // TEMP-Ordner erstellen wenn Container-Files mit Annos erstellt werden sollen

                string sTempJpgPath = CHelpers.CreateUniquePath(Path.GetTempPath());
                try
                {
                    System.IO.Directory.CreateDirectory(sTempJpgPath);
                }
                catch (Exception)
                {
                    br.Error = new CManageError($"Das Temp-Verzeichnis für die Containerverarbeitung {sTempJpgPath} konnte nicht erstellt werden.");
                    br.Result = false;
                    return br;
                }

                switch (_type)
                {
                    case EXPORT_TYPE.PDF:
                        if (!_bAnnoBranding)
                        {
                            string sPdfFileName = sExportContainerName + ".pdf";

                            // Paths over 255 characters are not converted; a message is appended
                            // and the source files are still deleted below.
                            if (sPdfFileName.Length > 255)
                            {
                                this.sErrorMessage += string.Format("{0}DocId:{1} Die erlaubte Pfadlänge ist überschritten. ", Environment.NewLine, capdocinf.ID);
                            }
                            else
                            {
                                // The OCR export is tried first; the searchable-PDF builder runs
                                // only when no PDF file appeared, using German OCR data from
                                // DEF_BIN\Res\Data and the user's abbreviation and name as
                                // metadata.
                                common_cs.OCR.Export(lstFilesToConvert.ToArray(), sPdfFileName, OCR.EXPORT_TYPE.PDF);

                                if (!File.Exists(sPdfFileName))
                                {
                                    string sPathYxFiles = Path.Combine(_baseContext.Dirs.DEF_BIN, "Res", "Data");
                                    string sUserDescription = $"{uUser.KUERZEL} ({uUser.NAME})";
                                    common_cs.PDFHelper.CreateSearchablePDFfromTiffBase(lstFilesToConvert.ToArray(), sPdfFileName,
                                                                                          "deu", sPathYxFiles, sExportContainerName, // oder anderer Pfad..
                                                                                          sUserDescription, sExportContainerName, "",
                                                                                          sUserDescription, _baseContext,
                                                                                          CSystemContextData.FileConvertMethodType.LEADTOOLS);
                                }
                            }

                            // Once the container is written, the single files in Dok are removed,
                            // so only the PDF remains.
                            foreach (string sFileName in lstFilesToConvert)
                            {
                                File.Delete(sFileName);
                            }
                        }
                        else
                        {
                            sExportContainerName = sExportContainerName + "_Anno.pdf";


                            // The list is walked backwards so that RemoveAt does not shift the
                            // indexes still to be visited.
                            for (int i = lstPagesToConvert.Count - 1; i >= 0; i--)
                            {
                                if (!CHelpers.IsPicture(Path.GetExtension(lstPagesToConvert[i].fDocFile.strPath)))
                                {
                                    if (Path.GetExtension(lstPagesToConvert[i].fDocFile.strPath).ToUpper() == ".PDF")
                                    {
                                        string sFilename = $"{sFileDocExportName}_Seite{(i + 1).ToString("0000")}{Path.GetExtension(lstPagesToConvert[i].fDocFile.strPath)}";
                                        string sOriginalDirPath = Path.GetDirectoryName(lstPagesToConvert[i].fDocFile.strPath);

                                        string sMovedPath = Path.Combine(sDirFolder, "Dok", sFilename);

                                        // PDF pages cannot be branded, so they are moved into Dok
                                        // as <base name>_Seite<n>.pdf, with n being the 1-based
                                        // page index (page 3 gives _Seite0003); in the structured
                                        // layout the base name is empty. Other non-picture pages
                                        // are simply dropped.
                                        File.Move(lstPagesToConvert[i].fDocFile.strPath, sMovedPath);
                                    }
                                    lstPagesToConvert.RemoveAt(i);
                                }
                            }

                            // The conversion is skipped when only non-picture pages were present;
                            // a failed conversion adds a message but does not stop the export.
                            if (lstPagesToConvert.Count > 0 && !ImageHelperAnnoSupport.ConvertBase(lstPagesToConvert.ToArray(), uUser.CombinedUserString, sExportContainerName, sTempJpgPath, true, CONTAINER_FILE_FORMAT.PDF, _baseContext))
                            {
                                this.sErrorMessage += string.Format("{0}DocId:{1} PDF mit eingebrannten Anmerkungen konnte nicht erstellt werden.", Environment.NewLine, capdocinf.ID);
                            }

                        }


                        // Registering the base name makes the next document with the same name in
                        // this run take a numbered suffix.
                        if (!_bHoldStruct) _dicDocNamesWhithDocId.Add(sFileDocExportName, capdocinf.ID);

                        break;
                    case EXPORT_TYPE.HTML:

                        // HTML and RTF go through the same OCR export with the same length limit,
                        // and their source files are deleted whether or not the export ran.
                        sExportContainerName = sExportContainerName + ".html";

                        if (sExportContainerName.Length > 255)
                        {
                            this.sErrorMessage += string.Format("{0}DocId:{1} Die erlaubte Pfadlänge ist überschritten. ", Environment.NewLine, capdocinf.ID);
                        }
                        else
                        {
                            common_cs.OCR.Export(lstFilesToConvert.ToArray(), sExportContainerName, OCR.EXPORT_TYPE.HTML);
                        }
                        foreach (string sFileName in lstFilesToConvert)
                        {
                            File.Delete(sFileName);
                        }
                        break;
                    case EXPORT_TYPE.RTF:
                        sExportContainerName = sExportContainerName + ".rtf";

                        if (sExportContainerName.Length > 255)
                        {
                            this.sErrorMessage += string.Format("{0}DocId:{1} Die erlaubte Pfadlänge ist überschritten. ", Environment.NewLine, capdocinf.ID);
                        }
                        else
                        {
                            common_cs.OCR.Export(lstFilesToConvert.ToArray(), sExportContainerName, OCR.EXPORT_TYPE.RTF);
                        }
                        foreach (string sFileName in lstFilesToConvert)
                        {
                            File.Delete(sFileName);
                        }
                        break;
                    case EXPORT_TYPE.MULTITIFF:

                        // The plain multi-TIFF conversion leaves the single source files in Dok;
                        // unlike the other types they are not deleted here.
                        if (!_bAnnoBranding)
                        {
                            sExportContainerName = sExportContainerName + ".tif";
                            common_cs.ImageHelper.ConvertToMultiTiff(lstFilesToConvert.ToArray(), sExportContainerName);
                        }
                        else
                        {
                            // Branded multi-TIFF uses the page objects collected in the loop and
                            // writes <container>_Anno.tif.
                            string sTiffWithAnnosPath = sExportContainerName + @"_Anno.tif";

                            if (!ImageHelperAnnoSupport.ConvertBase(lstPagesToConvert.ToArray(), uUser.CombinedUserString, sTiffWithAnnosPath, sTempJpgPath, true, CONTAINER_FILE_FORMAT.MULTI_TIF, _baseContext))
                            {
                                this.sErrorMessage += string.Format("{0}DocId:{1} Multi-TIF mit eingebrannten Anmerkungen konnte nicht erstellt werden.", Environment.NewLine, capdocinf.ID);
                            }
                        }
                        break;
                    case EXPORT_TYPE.NONE:
                        // In the structured layout the files keep the names GetFile gave them. In
                        // the flat layout each file is renamed in its folder to <base
                        // name>_Seite0001.ext, _Seite0002.ext, … in page order.
                        if (!_bHoldStruct) 
                        {
                            int nNr = 0;
                            foreach (string sFile in lstFilesToConvert)
                            {
                                nNr++;
                                string sFileName = $"{sFileDocExportName}_Seite{nNr.ToString("0000")}{Path.GetExtension(sFile)}";
                                // The distribution text file found by SetHasAufteilung gets a
                                // fixed name instead, e.g. "Brief_Aufteilung.txt", but it still
                                // uses up one page number.
                                if (hasNote && sFile == sNoteAufteilungTXT)
                                {
                                    sFileName = $"{sFileDocExportName}_Aufteilung{Path.GetExtension(sFile)}";
                                }
                                string sPath = Path.GetDirectoryName(sFile);
                                string sDstFileName = Path.Combine(sPath, sFileName);

                                File.Move(sFile, sDstFileName);
                            }
                            
                            // Registers the name only after all renames, so the same document name
                            // exported again gets a numbered suffix.
                            _dicDocNamesWhithDocId.Add(sFileDocExportName, capdocinf.ID);
                        }
                        break;
                }

                // Temp-Ordner mit X-Files löschen
                try
                {
                    // Failures while removing the temporary folder are ignored and do not change
                    // the result.
                    System.IO.Directory.Delete(sTempJpgPath, true);
                }
                catch (Exception )
                {
                }
            }
            // Ablagestruktur rm, falls keine Datei dort ist
            if (!bConvert && _bHoldStruct)
            {
                // When any queued file was missing, this document's folder is removed with
                // everything written into it; errors from the delete are ignored.
                try
                {
                    Directory.Delete(sDirFolder, true);
                }
                catch (Exception)
                {
                    
                }
            }

            // Both checks read inherited message fields; any text appended above during this call
            // turns the result into a failure that carries sErrorMessage.
            if (!string.IsNullOrEmpty(_sLastErrorMessage))
            {
                br.Error = new CManageError(sErrorMessage);
                br.Result = false;
            }

            if (!string.IsNullOrEmpty(sErrorMessage))
            {
                br.Error = new CManageError(sErrorMessage);
                br.Result = false;
            }

            return br;
        }

        /// <summary>
        /// Records the first page whose document name matches the distribution text pattern, so
        /// that the NONE export can give that file its own name. Once the flag is set, later pages
        /// are ignored.
        /// </summary>
        private static void SetHasAufteilung(ref bool bHasAufteilungTXT, ref string sAufteilungTxtFileName, CPage page, FileInfo fi)
        {
            if (!bHasAufteilungTXT)
            {
                // The match ignores case and allows an optional numbered copy suffix:
                // "aufteilung.txt" and "Aufteilung(2).txt" match, while "Aufteilung_2.txt" does
                // not.
                if (Regex.IsMatch((page.DocFile.Data.DATEINAME ?? string.Empty).ToUpper(), @"^AUFTEILUNG(\(\d+\))?\.TXT$"))
                {
                    bHasAufteilungTXT = true;
                }

                // The stored value is the written file's full path, which the rename step compares
                // against the entries of lstFilesToConvert.
                if (bHasAufteilungTXT) sAufteilungTxtFileName = fi.FullName;
            }
        }

        // ----------------------------------------------------------------------------------

        protected override bool Close()
        {
            // Nothing needs releasing when the export ends; files and folders stay on disk.
            return true;
        }

    }
}
