/*
 * Writes each document passed to ExpDocument to disk, and optionally merges its pages into one
 * container file. Open fixes the export directory once, asking the user with a folder dialog when
 * none was given. Then, depending on the flags, every page's original file, thumbnail, OCR text
 * and annotation data are copied into the subfolders "Dok", "Thmb", "Text" and "Data". The export
 * type then decides whether the collected page files become a PDF, HTML, RTF or multi-page TIFF
 * (plain or with burned-in annotations), or are only renamed. With structure kept, paths are built
 * from folder and document position, name and Guid; without it, a dictionary kept across calls
 * makes document names unique. GetCustomPdfName reads booking and account data over ODBC to build
 * an alternative invoice file name, and errors collect in sErrorMessage for GetErrorMsg.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Export auf Festplatte
    /// </summary>
    public class CExportFile : CExport
    {
        #region Members

        /// <summary>
        /// If this is empty, Open asks the user and stores the chosen folder here, so every later
        /// document of the same export reuses it without asking again.
        /// </summary>
        private string _strExportDir = string.Empty;      // Export-Verzeichnis

        protected bool _bWithDoc = false;                 // originale Datei (zB JPEG, FAX ect)
        protected bool _bWithTXT = false;                 // OCR-Gescannter Text 
        protected bool _bWithThmb = false;                // Thumbs
        protected bool _bWithAnno = false;                // Anmerkungen
        /// <summary>
        /// True puts files under &lt;dir&gt;\&lt;pos_folder&gt;\&lt;pos_doc&gt;\...; false writes
        /// into the export directory directly and relies on _dicDocNamesWhithDocId for unique
        /// names.
        /// </summary>
        protected bool _bHoldStruct = true;               //herkömmlicher Export oder Bausteinspezifische
        /// <summary>
        /// With PDF or MULTITIFF, true burns the annotations of all collected pages into one
        /// container; with other types, true converts each picture page into its own "_Ann.tif"
        /// file.
        /// </summary>
        protected bool _bAnnoBranding = true;             //eingebrannte Anmerkungen bei PDF und TIFF Export
        private Common.EXPORT_TYPE _type = Common.EXPORT_TYPE.NONE; // Exportform [TIF/PDF/HTML/MultiTIF]

        private CUserContext _userContext = null;

        /// <summary>
        /// Read once in the constructor; together with an invoice target ARO, it replaces the
        /// container file name with the result of GetCustomPdfName.
        /// </summary>
        private bool bCustomPdfNameBySaveOn = false;
        /// <summary>
        /// Maps used document names to the document Guid; it is recreated in Open and only filled
        /// when the folder structure is not kept.
        /// </summary>
        private Dictionary<string, string> _dicDocNamesWhithDocId = null;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// default Konstruktor
        /// </summary>  
		public CExportFile(string sDir, bool bWithDoc, bool bWithTXT, bool bWithThmb, bool bWithAnno, Common.EXPORT_TYPE type, bool bHoldStruct, bool bAnnoBranding, CUserContext userContext)
		{
			// userContext is dereferenced below, so a null context makes construction throw.
			_strExportDir = sDir;
			_bWithDoc = bWithDoc;
			_bWithTXT = bWithTXT;
			_bWithThmb = bWithThmb;
            _bWithAnno = bWithAnno;
            _bHoldStruct = bHoldStruct;
            _bAnnoBranding = bAnnoBranding;
            _type = type;
            _userContext = userContext;
            bCustomPdfNameBySaveOn = userContext.Data.SystemContext.Data.CustomPdfNameBySaveOn;
		}
        #endregion

        protected override bool Open()
        {
            // Starting a fresh dictionary here means name uniqueness only holds within one open
            // export.
            _dicDocNamesWhithDocId = new Dictionary<string, string>();

            // No directory was given, so the user picks one; on cancel the field stays empty.
            if (string.IsNullOrEmpty(_strExportDir))
            {
                System.Windows.Forms.FolderBrowserDialog diag = new System.Windows.Forms.FolderBrowserDialog();
                diag.RootFolder = Environment.SpecialFolder.Desktop;
                diag.ShowNewFolderButton = true;
                if (diag.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _strExportDir = diag.SelectedPath;
                }
            }
            try
            {
                // An empty path makes CreateDirectory throw, so a cancelled dialog ends in false
                // through the catch below.
                if (!System.IO.Directory.Exists(_strExportDir)) System.IO.Directory.CreateDirectory(_strExportDir);
            }
            catch (Exception)
            {
                return false;
            }

            if (string.IsNullOrEmpty(_strExportDir))
            {
                return false;
            }
            else return true;

        }


        /// <summary>
        /// Exportiert ein Dokument
        /// </summary>
        /// <param name="Heftung">zu Exportierendes Dokument</param>
        /// <returns>true bei Erfolg, sonst false</returns>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // Opens lazily with the first document; a failed Open leaves bIsOpen false, so the
            // next document tries again.
            if (!bIsOpen)
            {
                bIsOpen = Open();
            }

            if (!bIsOpen) return false;
            else
            {
                List<string> lDocNames = new List<string>(); // Filenames
                // Only filled for PDF and MULTITIFF; the burn-in branches of the switch below take
                // their pages from here.
                List<common_cs.PAGE_UNION> lAnnoPages = new List<common_cs.PAGE_UNION>();//Annofälle für eingebrannte Annotationen

                (string FolderGuid, string FolderName, string CapUDName) path = (string.Empty, string.Empty, string.Empty);

                // Only set when the structure is not kept; it then names the renamed page files
                // and is the key stored in the dictionary.
                string sDocName = ""; // Docname ohne Extension

                // Marks the first page whose stored file name is an AUFTEILUNG text file, so the
                // NONE case can give it its own name.
                bool bHasAufteilungTXT = false;
                string sAufteilungTxtFileName = "";

                foreach (CPage Doc in Heftung.ItemCollection)
                {
                    common_cs.PAGE_UNION ExpDoc = Doc.GetAs_PAGE_UNION();

                    if (_type == Common.EXPORT_TYPE.PDF || _type == Common.EXPORT_TYPE.MULTITIFF)
                    {
                        lAnnoPages.Add(ExpDoc);
                    }


                    // When the structure is kept, the parent must be a CFolder, as its Pos, Name
                    // and Guid are read directly.
                    CFolder folder = Heftung.Parent as CFolder;

                    if (_bHoldStruct)
                    {
                        // Example: Pos 3, name "Invoices", Guid G gives "0003_Invoices_G", then
                        // invalid file name characters become '_'.
                        path.FolderName = folder.Pos.ToString("0000") + "_" + folder.Name + "_" + folder.Guid;
                        path.FolderName = UAManagement.Helpers.CHelpFunctions.ReplaceInvalidFileNameChars(path.FolderName, '_');

                        path.CapUDName = Heftung.Pos.ToString("0000") + "_" + Heftung.Name + "_" + Heftung.Guid;
                        path.CapUDName = UAManagement.Helpers.CHelpFunctions.ReplaceInvalidFileNameChars(path.CapUDName, '_');

                        // Despite its name, FolderGuid holds the full directory of this document,
                        // which all subfolders below are built from.
                        path.FolderGuid = common_cs.CHelpers.CleanPath(_strExportDir) + Path.DirectorySeparatorChar + path.FolderName + Path.DirectorySeparatorChar + path.CapUDName;
                    }
                    else
                    {
                        // Example: if "Letter" was already exported, the loop tries
                        // "Letter(0001)", "Letter(0002)" and so on until a free name is found; the
                        // dictionary is not changed inside this loop, so every page gets the same
                        // result.
                        path.FolderGuid = _strExportDir;
                        // eindeutigen Dokument namen erstellen ( wenn Dokumente ohne Ordner Struktur exportiert werden, muss der DokumentName eindeutig sein!)
                        sDocName = UAManagement.Helpers.CHelpFunctions.ReplaceInvalidFileNameChars(Heftung.Name, '_');
                        int iCounter = 0;
                        if (_dicDocNamesWhithDocId.ContainsKey(sDocName))
                        {
                            do
                            {
                                iCounter++;
                                sDocName = string.Format("{0}({1})", UAManagement.Helpers.CHelpFunctions.ReplaceInvalidFileNameChars(Heftung.Name, '_'), iCounter.ToString("0000"));
                            } while (_dicDocNamesWhithDocId.ContainsKey(sDocName));
                        }
                    }
                    if (_bWithDoc)
                    {
                        // Page files go into the "Dok" subfolder, which is created on demand.
                        string sExportDir = common_cs.CHelpers.CleanPath(path.FolderGuid) + Path.DirectorySeparatorChar + "Dok";
                        if (!Directory.Exists(sExportDir)) Directory.CreateDirectory(sExportDir);
                        // Without burning, the raw page file is copied and its full path is
                        // collected for merging.
                        if (!_bAnnoBranding)
                        {
                            FileInfo FiExpDoc = Doc.DocFile.GetFile(sExportDir);
                            SetHasAufteilung(ref bHasAufteilungTXT, ref sAufteilungTxtFileName, Doc, FiExpDoc);
                            lDocNames.Add(FiExpDoc.FullName);
                        }

                        if (_bAnnoBranding && _type != Common.EXPORT_TYPE.PDF && _type != Common.EXPORT_TYPE.MULTITIFF)
                        {
                            string sExportFile = Doc.DocFile.Data.DATEINAME;
                            // Without a stored file name, the SYS_ID is used as the file base
                            // name.
                            if (string.IsNullOrEmpty(Doc.DocFile.Data.DATEINAME)) sExportFile = Doc.DocFile.Data.SYS_ID;

                            string sExportPath = Path.Combine(sExportDir, string.Format("{0}_Ann.tif", sExportFile));

                            // Two pages with the same base name yield "scan_Ann.tif", then
                            // "scan_Ann001.tif", "scan_Ann002.tif".
                            int iCounter = 0;
                            while (lDocNames.Contains(sExportPath))
                            {
                                iCounter++;
                                sExportPath = Path.Combine(sExportDir, string.Format("{0}_Ann{1}.tif", sExportFile, iCounter.ToString("000")));
                            }

                            if (common_cs.CHelpers.IsPicture(Doc.DocFile.Data.EXTENSION) && ImageHelperAnnoSupport.Convert(ExpDoc, sExportPath, true, SINGLE_FILE_FORMAT.TIF, _userContext.Data.SystemContext))
                            {
                                lDocNames.Add(sExportPath);
                            }
                            else
                            {
                                FileInfo FiExpDoc = Doc.DocFile.GetFile(sExportDir);
                                lDocNames.Add(FiExpDoc.FullName);
                                SetHasAufteilung(ref bHasAufteilungTXT, ref sAufteilungTxtFileName, Doc, FiExpDoc);
                            }
                        }
                    }

                    // Thumbnails go into "Thmb", created on demand.
                    if (_bWithThmb)
                    {
                        string sThumbPath = common_cs.CHelpers.CleanPath(path.FolderGuid) + Path.DirectorySeparatorChar + "Thmb";
                        if (!Directory.Exists(sThumbPath)) Directory.CreateDirectory(sThumbPath);
                        Doc.ThumbFile.GetFile(sThumbPath);
                    }

                    // OCR text files go into "Text".
                    if (_bWithTXT)
                    {
                        string sTextPath = common_cs.CHelpers.CleanPath(path.FolderGuid) + Path.DirectorySeparatorChar + "Text";
                        if (!Directory.Exists(sTextPath)) Directory.CreateDirectory(sTextPath);
                        Doc.FullTextFile.GetFile(sTextPath);
                    }

                    // Annotation data goes into "Data".
                    if (_bWithAnno)
                    {
                        string sDataPath = common_cs.CHelpers.CleanPath(path.FolderGuid) + Path.DirectorySeparatorChar + "Data";
                        if (!Directory.Exists(sDataPath)) Directory.CreateDirectory(sDataPath);
                        Doc.AnnoFile.GetFile(sDataPath);
                    }

                }

                // PDF names drop the position prefix: Pos 7, name "A", Guid G gives "A_G" for PDF
                // and "0007_A_G" otherwise.
                string sExtTmp = _type == Common.EXPORT_TYPE.PDF ? "" : Heftung.Pos.ToString("0000") + "_";
                string sDocFileNamePath = sExtTmp + UAManagement.Helpers.CHelpFunctions.ReplaceInvalidFileNameChars(Heftung.Name, '_') + "_" + Heftung.Guid;

                // For invoice targets with the setting on, the whole name comes from the booking
                // data and replaces the one built above.
                if (bCustomPdfNameBySaveOn && common_cs.CHelpers.IsRechnung(Heftung.ZielARO))
                {
                    sDocFileNamePath = GetCustomPdfName(Heftung.Guid, Heftung.ZielARO);
                }

                // The container file always lands in the "Dok" folder of this document's path,
                // with the extension added per type below.
                string sDocFilePath = Path.Combine(path.FolderGuid, "Dok", sDocFileNamePath);

                bool bHasExported = true;

                // Alle Dokumente exsistieren? -> Umwandlung
                foreach (string sDocname in lDocNames)
                {
                    // A single missing page file skips every conversion; with the structure kept,
                    // the document directory is then removed below.
                    if (!File.Exists(sDocname))
                    {
                        bHasExported = false;
                        break;
                    }
                }
                if (bHasExported)
                {
                    // Each document gets its own temp directory named by a new Guid, removed again
                    // after the switch.
                    string sTempDir = System.IO.Path.Combine(_userContext.Data.DEF_TMP, System.Guid.NewGuid().ToString());
                    try
                    {
                        System.IO.Directory.CreateDirectory(sTempDir);
                    }
                    catch (Exception)
                    {
                        _sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", sTempDir);
                        return false;
                    }

                    switch (_type)
                    {
                        case Common.EXPORT_TYPE.PDF:
                            if (!_bAnnoBranding)
                            {
                                string sExportFilePath = sDocFilePath + ".pdf";
                                // Paths over 255 characters only add an error message; the page
                                // files are still deleted afterwards.
                                if (sExportFilePath.Length > 255)
                                {
                                    sErrorMessage += Environment.NewLine + Heftung.Name + " [DocId:" + Heftung.Guid + "] Die erlaubte Pfadlänge ist überschritten." + Environment.NewLine;
                                }
                                else
                                {
                                    // The OCR export is tried first; only if it produced no file
                                    // is a searchable PDF built from the TIFF pages with German
                                    // OCR, using resources from the bin "Res\Data" folder.
                                    common_cs.OCR.Export(lDocNames.ToArray(), sExportFilePath, common_cs.OCR.EXPORT_TYPE.PDF);
                                    if (!File.Exists(sExportFilePath))
                                    {
                                        string sResFolder = System.IO.Path.Combine(_userContext.Data.SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
                                        string sAuthor = string.Format("{0} ({1})", _userContext.Data.StrKuerzel, _userContext.Data.StrUserName);

                                        common_cs.PDFHelper.CreateSearchablePDFfromTiff(lDocNames.ToArray(), sExportFilePath,
                                                                                        "deu", sResFolder,
                                                                                        sDocFilePath, // OCR Tiffs brauchen ein File um OCR machen zu können
                                                                                        sAuthor,
                                                                                        sDocFilePath, "", // Title und Subject
                                                                                        sAuthor,
                                                                                        _userContext.Data.SystemContext, Dralalio.Context.CSystemContextData.FileConvertMethodType.OCR);
                                    }
                                }
                                // Page files are deleted once merging has been tried, whether or
                                // not the PDF was created.
                                foreach (string sDocname in lDocNames)
                                {
                                    File.Delete(sDocname);
                                }
                            }
                            else
                            {
                                // With burning, lDocNames is empty for PDF, so the check above
                                // always passed and the pages come from lAnnoPages instead.
                                string sExportFilePath = sDocFilePath + "_Anno.pdf";

                                // brennt nur die Pictures ein, alle anderen Routen auf das absolutes Minimum vorbereiten
                                for (int pageIndex = lAnnoPages.Count - 1; pageIndex >= 0; pageIndex--)
                                {
                                    if (!common_cs.CHelpers.IsPicture(Path.GetExtension(lAnnoPages[pageIndex].fDocFile.strPath)))
                                    {
                                        if (Path.GetExtension(lAnnoPages[pageIndex].fDocFile.strPath).ToUpper() == ".PDF")
                                        {
                                            // Non-picture PDF pages are kept as separate files
                                            // named by their 1-based position, e.g. index 2
                                            // becomes "<name>_Seite0003.pdf".
                                            string fileName = string.Format("{0}_Seite{1}{2}", sDocName, (pageIndex + 1).ToString("0000"), Path.GetExtension(lAnnoPages[pageIndex].fDocFile.strPath));

                                            string strNewFile = System.IO.Path.Combine(path.FolderGuid, "Dok", fileName);
                                            System.IO.File.Move(lAnnoPages[pageIndex].fDocFile.strPath, strNewFile);
                                        }
                                        // Every non-picture page leaves the burn-in list, whether
                                        // or not it was moved.
                                        lAnnoPages.RemoveAt(pageIndex);
                                    }
                                }

                                // With no picture pages left, no "_Anno.pdf" is written and no
                                // error is recorded.
                                if (lAnnoPages.Count > 0 && !ImageHelperAnnoSupport.Convert(lAnnoPages.ToArray(), sExportFilePath, sTempDir, true, CONTAINER_FILE_FORMAT.PDF, _userContext))
                                {
                                    sErrorMessage += Environment.NewLine + Heftung.Name + " [DocId:" + Heftung.Guid + "] PDF mit eingebrannten Anmerkungen konnte nicht erstellt werden." + Environment.NewLine;
                                }
                            }

                            // Recording the name makes later documents with the same name get a
                            // counter suffix.
                            if (!_bHoldStruct) _dicDocNamesWhithDocId.Add(sDocName, Heftung.Guid);
                            break;
                        // HTML works like the plain PDF case but has no fallback converter.
                        case Common.EXPORT_TYPE.HTML:
                            sDocFilePath = sDocFilePath + ".html";
                            if (sDocFilePath.Length > 255)
                            {
                                sErrorMessage += Environment.NewLine + Heftung.Name + " [DocId:" + Heftung.Guid + "] Die erlaubte Pfadlänge ist überschritten." + Environment.NewLine;
                            }
                            else
                            {
                                common_cs.OCR.Export(lDocNames.ToArray(), sDocFilePath, common_cs.OCR.EXPORT_TYPE.HTML);
                            }
                            foreach (string sDocname in lDocNames)
                            {
                                File.Delete(sDocname);
                            }
                            break;
                        // RTF follows the same steps as HTML.
                        case Common.EXPORT_TYPE.RTF:
                            sDocFilePath = sDocFilePath + ".rtf";
                            if (sDocFilePath.Length > 255)
                            {
                                sErrorMessage += Environment.NewLine + Heftung.Name + " [DocId:" + Heftung.Guid + "] Die erlaubte Pfadlänge ist überschritten." + Environment.NewLine;
                            }
                            else
                            {
                                common_cs.OCR.Export(lDocNames.ToArray(), sDocFilePath, common_cs.OCR.EXPORT_TYPE.RTF);
                            }
                            foreach (string sDocname in lDocNames)
                            {
                                File.Delete(sDocname);
                            }
                            break;
                        case Common.EXPORT_TYPE.MULTITIFF:
                            if (!_bAnnoBranding)
                            {
                                // The collected page files are combined into "<name>.tif".
                                sDocFilePath = sDocFilePath + ".tif";
                                common_cs.ImageHelper.ConvertToMultiTiff(lDocNames.ToArray(), sDocFilePath);
                            }
                            else
                            {
                                string sExportFilePath = sDocFilePath + "_Anno.tif";

                                // All collected pages go to the burn-in conversion; a failure only
                                // adds an error message.
                                if (!ImageHelperAnnoSupport.Convert(lAnnoPages.ToArray(), sExportFilePath, sTempDir, true, CONTAINER_FILE_FORMAT.MULTI_TIF, _userContext))
                                {
                                    sErrorMessage += Environment.NewLine + Heftung.Name + " [DocId:" + Heftung.Guid + "] Multi-TIF mit eingebrannten Anmerkungen konnte nicht erstellt werden." + Environment.NewLine;
                                }
                            }

                            break;
                        case Common.EXPORT_TYPE.NONE:
                            // With structure kept, the copied files stay as they are; otherwise
                            // each is renamed within its own folder.
                            if (!_bHoldStruct)
                            {
                                int iPageCounter = 0;
                                foreach (string sDocname in lDocNames)
                                {
                                    iPageCounter++;
                                    // Example: document "Letter" with three files gives
                                    // "Letter_Seite0001.tif", "Letter_Seite0002.tif",
                                    // "Letter_Seite0003.txt".
                                    string sName = string.Format("{0}_Seite{1}{2}", sDocName, iPageCounter.ToString("0000"), Path.GetExtension(sDocname));
                                    // The AUFTEILUNG text file becomes "<name>_Aufteilung.txt"
                                    // instead of a page name, although it still advances the
                                    // counter.
                                    if (bHasAufteilungTXT && sDocname == sAufteilungTxtFileName)
                                    {
                                        sName = string.Format("{0}_Aufteilung{1}", sDocName, Path.GetExtension(sDocname));
                                    }

                                    string sPath = Path.GetDirectoryName(sDocname);
                                    string sNewDocname = Path.Combine(sPath, sName);
                                    System.IO.File.Move(sDocname, sNewDocname);
                                }
                                _dicDocNamesWhithDocId.Add(sDocName, Heftung.Guid);
                            }
                            break;
                    }

                    try
                    {
                        // Failing to remove the temp directory is ignored, so it cannot fail the
                        // export.
                        System.IO.Directory.Delete(sTempDir, true);
                    }
                    catch (Exception)
                    {
                    }
                }
                // A document with a missing page file leaves no partial directory behind when the
                // structure is kept.
                if (!bHasExported && _bHoldStruct)
                {
                    try
                    {
                        System.IO.Directory.Delete(path.FolderGuid, true);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Export abschliessen
                if (!bIsFolderEntry) if (!Close()) return false;


                // Counted as exported even when errors were only appended to sErrorMessage; false
                // is only returned for open, temp-directory or close failures.
                nExportedDocCounter++;
                return true;
            }
        }


        /// <summary>
        /// Builds "&lt;Satzart&gt;_&lt;account name&gt;_&lt;gross&gt;_&lt;HeftID&gt;" from the
        /// document's booking row and the account master data, using one ODBC connection for all
        /// queries.
        /// </summary>
        private string GetCustomPdfName(string sHeftID, string sHeftZielAro)
        {
            string cyCustomPdfName;

            // Stays "0" unless GKONTO holds a number other than -1.
            string sSatzart = "0";
            string sKontoBezeichnung = "";
            string sBruttoBetrag = "";

            using (System.Data.Odbc.OdbcConnection cyConn = new System.Data.Odbc.OdbcConnection(_userContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                cyConn.Open();

                // KTO,SATZART und BRUTTO
                long lkto = -1;                   // ist primär ein KundenKonto 
                // Only the first booking row of the document is read.
                using (System.Data.Odbc.OdbcCommand dbCmd = new System.Data.Odbc.OdbcCommand(@"select KONTO, GKONTO, BRUTTO from SYS_BU_MAIN where HEFT_ID = ?", cyConn))
                {
                    dbCmd.Parameters.AddWithValue("", sHeftID);
                    using (System.Data.Odbc.OdbcDataReader dbReader = dbCmd.ExecuteReader())
                    {
                        if (dbReader.Read())
                        {
                            if (!dbReader.IsDBNull(dbReader.GetOrdinal("KONTO")))
                            {
                                long.TryParse(dbReader["KONTO"].ToString(), out lkto);
                            }

                            if (!dbReader.IsDBNull(dbReader.GetOrdinal("GKONTO")))
                            {
                                long lgkto;
                                if (long.TryParse(dbReader["GKONTO"].ToString(), out lgkto))
                                {
                                    if (lgkto != -1)
                                    {
                                        sSatzart = lgkto.ToString();
                                    }
                                }
                            }
                            if (!dbReader.IsDBNull(dbReader.GetOrdinal("BRUTTO")))
                            {

                                double dBrutto;
                                if (double.TryParse(dbReader["BRUTTO"].ToString(), out dBrutto))
                                {
                                    // The sign is dropped and two decimals kept in the current
                                    // culture, e.g. -119.5 gives "119.50" or "119,50".
                                    sBruttoBetrag = System.Math.Abs(dBrutto).ToString("F2");  // 2 Nachkommastellen
                                }

                            }
                        }
                    }
                }


                // With no usable KONTO, the account name stays empty, giving e.g.
                // "0__119.50_<HeftID>".
                if (lkto != -1)
                {
                    // Image and client numbers come from the target ARO and select the accounting
                    // client for the lookups.
                    common_cs.CHelpers.GetMandantValuesFromAro(sHeftZielAro, out int iBildNr, out int iMandantNr);

                    int iBetrieb = 0;
                    // Only for FIBU1845 is the business unit read from the "Betrieb" index value;
                    // non-numeric or non-positive values keep 0.
                    if (_userContext.Data.SystemContext.Data.Fibu == Dralalio.Context.FIBU.FIBU1845)
                    {
                        using (System.Data.Odbc.OdbcCommand dbCmd = new System.Data.Odbc.OdbcCommand(@"select WERT from SYS_INDEX where HEFT_ID = ? and NAME= 'Betrieb' ", cyConn))
                        {
                            dbCmd.Parameters.AddWithValue("", sHeftID);
                            using (System.Data.Odbc.OdbcDataReader dbReader = dbCmd.ExecuteReader())
                            {
                                if (dbReader.Read())
                                {
                                    int ibetrieb;
                                    if (int.TryParse(dbReader["WERT"].ToString(), out ibetrieb))
                                    {
                                        if (ibetrieb > 0)
                                        {
                                            iBetrieb = ibetrieb;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The account is looked up as a customer account first.
                    UAManagement.Fibu.PersonenKontoInfo persKonto = UAManagement.Fibu.PersonenKonto.GetById(iBildNr, iMandantNr, (int)_userContext.Data.SystemContext.Data.Fibu, iBetrieb, lkto, 2, cyConn, false);  // 2 = KundenKonto

                    if (persKonto != null)
                    {
                        sKontoBezeichnung = persKonto.BEZEICHNUNG;
                    }
                    else
                    {
                        // If no customer account is found, a supplier account is looked up; when
                        // it exists, the client description is used instead of the account's own
                        // name.
                        persKonto = UAManagement.Fibu.PersonenKonto.GetById(iBildNr, iMandantNr, (int)_userContext.Data.SystemContext.Data.Fibu, iBetrieb, lkto, 1, cyConn, false);  // 1 = LieferantenKonto
                        if (persKonto != null)
                        {
                            UAManagement.Fibu.MandantInfo mand = UAManagement.Fibu.Mandant.GetById(iBildNr, iMandantNr, (int)_userContext.Data.SystemContext.Data.Fibu, cyConn);
                            // A client lookup with an error leaves the account name empty.
                            if (mand.Error == null)
                            {
                                sKontoBezeichnung = mand.BESCHR;
                            }

                        }
                    }
                }
                // Das Gesamtpaket custom Pdf Name
                cyCustomPdfName = sSatzart + "_" + UAManagement.Helpers.CHelpFunctions.ReplaceInvalidFileNameChars(sKontoBezeichnung, '_') + "_" + sBruttoBetrag + "_" + sHeftID;
            }

            return cyCustomPdfName;
        }

        /// <summary>
        /// Records only the first AUFTEILUNG file; later matches are ignored because the flag is
        /// already set.
        /// </summary>
        private static void SetHasAufteilung(ref bool bHasAufteilungTXT, ref string sAufteilungTxtFileName, CPage page, FileInfo fi)
        {
            if (!bHasAufteilungTXT)
            {
                // Upper-casing makes the match case-insensitive: "Aufteilung.txt" and
                // "aufteilung(2).TXT" match, "Aufteilung_2.txt" does not.
                if (System.Text.RegularExpressions.Regex.IsMatch(page.DocFile.Data.DATEINAME.ToUpper(), @"^AUFTEILUNG(\(\d+\)){0,1}\.TXT$"))
                {
                    bHasAufteilungTXT = true;
                }
                if (bHasAufteilungTXT) sAufteilungTxtFileName = fi.FullName;
            }
        }

        /// <summary>
        /// Export abschliessen
        /// </summary>
        /// <returns></returns>
        protected override bool Close()
        {
            // Nothing to finish for a file export, so the close step in ExpDocument always
            // succeeds.
            return true;
        }

        /// <summary>
        /// Returns all messages appended during the export, one per failed document.
        /// </summary>
        public string GetErrorMsg()
        {
            return sErrorMessage;
        }
    }
}
