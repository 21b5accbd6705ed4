using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.Odbc;

using common_cs;
using Dralalio.Context;
using Dralalio.UACommonUD.Konten;
using UAManagement;
using Dralalio.Common;
using UAManagement.Fibu;
using UAManagement.Viewer;
using UAManagement.Wawi;

using Dralalio.DB;

// 24.11.2021 Erweiterung WE-Import

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Export lifecycle is Open, then one ExpDocument per document, then Close; members used here
    /// but not declared, such as _Data, _ExportDir, bIsOpen, bIsFolderEntry, _sLastErrorMessage and
    /// the document counters, come from CExportDS.
    /// </summary>
    public class CExportXMLAllV5 : CExportDS, IExportXml
    {
        /// <summary>
        /// Switches the whole run between two modes: when true, ExpDocument skips the green
        /// signal-light check and marks exported documents with FIBU_EXPORTED plus a "FIBU-Export
        /// am" index field; when false it requires green, sets DMS_EXPORTED plus "DMS-Export am"
        /// and locks editing. Close reads the same flag to decide which state to undo.
        /// </summary>
        private bool _ignoreSignallightStateOnXMLExport = false;
        public bool IgnoreSignallightStateOnXMLExport
        {
            get { return _ignoreSignallightStateOnXMLExport; }
            set { _ignoreSignallightStateOnXMLExport = value; }
        }
        /// <summary>
        /// When true, every page that names an origin in page.Data.ORGINAL gets its origin file
        /// moved into Exportfiles\Origins and listed as a DOC_PROTOCOL file row; ExpDocument resets
        /// it to false for the COMSumex module.
        /// </summary>
        protected bool _bExportWithOrigins = false;
        public bool ExportWithOrigins
        {
            get { return _bExportWithOrigins; }
            set { _bExportWithOrigins = value; }
        }
        /// <summary>
        /// When true, annotated branding views are rendered in addition to the plain page files:
        /// one TIF per picture page in the per-file branch, or one PDF or multi-page TIF container
        /// in the merged branch.
        /// </summary>
        protected bool _bExportWithAnnoBranding = false;
        public bool ExportWithAnnoBranding
        {
            get { return _bExportWithAnnoBranding; }
            set { _bExportWithAnnoBranding = value; }
        }
        /// <summary>
        /// Full path of the XML file chosen by Open, for example "&lt;dir&gt;\Export_0003.xml"; it
        /// stays empty until Open runs and is reused by Close to delete the file when no document
        /// was written.
        /// </summary>
        protected string _ExportXmlFileName = "";
        /// <summary>
        /// Exposes the inherited export directory; it has to be set before the first ExpDocument
        /// call, because Open reads and normalises it only once per run.
        /// </summary>
        public string ExportDir { get { return _ExportDir; } set { _ExportDir = value; } }
        public string ExportXmlFileName { get { return _ExportXmlFileName; } }
        /// <summary>
        /// External accounting link; in this class Open only tests it for null to decide whether a
        /// placeholder mandant row is created, and it is otherwise just handed to MerkeSachKonto
        /// and GetLieferantenRows.
        /// </summary>
        protected IExternFibu _externFibu = null;
        /// <summary>
        /// When true, ExpDocument writes rows only and skips the whole page-file block, so no files
        /// appear in Exportfiles and the FILES table stays empty.
        /// </summary>
        private bool _bOnlyXML = false;
        public bool OnlyXML { get { return _bOnlyXML; } set { _bOnlyXML = value; } }
        /// <summary>
        /// When true, documents already carrying DMS_EXPORTED or DMS_FIBU_EXPORTED are skipped, and
        /// each successfully exported document gets a new DocState and an export-date index field
        /// saved to the database.
        /// </summary>
        protected bool _bSetDocState = true;
        public bool SetDocState { get { return _bSetDocState; } set { _bSetDocState = value; } }
        /// <summary>
        /// Chooses how page files are written: DEFAULT copies each page file separately, PDF and
        /// MULTI_TIFF merge all pages into one file, and any other value makes the page export of a
        /// document fail. Within this class only the COMSumex reset assigns it.
        /// </summary>
        protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;

        /// <summary>
        /// Contexts supplied by the caller; the system context provides the ODBC connection string
        /// and settings, the mandant context the client numbers, and the user context the user's
        /// short name, name and temp folders.
        /// </summary>
        protected CSystemContext _SystemContext = null;
        CMandantContext _MandantenContext = null;

        CUserContext _UserContext = null;
        /// <summary>
        /// Documents committed to the DataSet during the current run, in export order; Open
        /// replaces the list each run and Close walks it to undo export states when writing the XML
        /// fails.
        /// </summary>
        protected List<CCapUDDocument> _lExportedDocs = null;
        /// <summary>
        /// Upper bound for the number of *.xml files in the export directory, read once in the
        /// constructor via GetExpFileCountExceedLim and compared in Open.
        /// </summary>
        private int _nExpFileCountExceedLim = 0;
        /// <summary>
        /// Per-user temp directory created by Open; the merged PDF/MULTI_TIFF branch stages page
        /// files in it, and Close tries to delete it at the end of the run.
        /// </summary>
        protected DirectoryInfo _diTempDir = null;
        /// <summary>
        /// Set by Open when the export directory holds more XML files than the limit; it is only
        /// reported through ExpFileCountExceeds and does not stop the export.
        /// </summary>
        private bool _bExpFileCountExceeds = false;
        /// <summary>
        /// Stream of the target XML file, created empty in Open and written and closed in Close.
        /// </summary>
        private FileStream _fsExporXml = null;
        /// <summary>
        /// Stream of the companion .lock file; it is created with DeleteOnClose, so the lock file
        /// exists on disk exactly as long as this stream stays open.
        /// </summary>
        private FileStream _fsLockFile = null;
        /// <summary>
        /// Module the export runs for; FiBu by default, and COMSumex makes ExpDocument force
        /// default file output without origins or branding.
        /// </summary>
        internal UniarchModul _modul = UniarchModul.FiBu;
        /// <summary>
        /// Only stores the contexts and options and reads the file-count limit; no directory, file
        /// or database work happens until Open, which ExpDocument calls on first use. sDir is
        /// handed to the base constructor.
        /// </summary>
        public CExportXMLAllV5(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, bool bOnlyXML, bool bSetDocState) : base(sDir)
        {
            _SystemContext = systemContext;
            _MandantenContext = mandantenContext;
            _UserContext = userContext;
            _externFibu = extFibu;
            _bOnlyXML = bOnlyXML;
            _bSetDocState = bSetDocState;
            GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);
        }
        /// <summary>
        /// True after Open when the export directory held more XML files than the configured limit;
        /// callers can use it as a warning.
        /// </summary>
        public bool ExpFileCountExceeds { get { return _bExpFileCountExceeds; } }

        /// <summary>
        /// Prepares one export run and returns false on failure, setting _sLastErrorMessage for the
        /// file-name, file-creation and DataSet steps. Order matters: directories first, then the
        /// free file name, then lock and XML streams, then the file-count check, and finally the
        /// mandant and editor rows, whose failure undoes the created files.
        /// </summary>
        protected override bool Open()
        {
            // A fresh list per run, so Close only undoes the states of documents committed in this
            // run.
            _lExportedDocs = new List<CCapUDDocument>();
            this._Data = new DsXMLExport5();
            if (this._Data == null) return false;

            // Rejects an empty directory and the exact string c:\ before normalising, so the
            // export never targets that drive root in this spelling; the comparison is
            // case-sensitive and happens before CleanPath.
            if (string.IsNullOrEmpty(_ExportDir) || _ExportDir == @"c:\") return false;

            _ExportDir = CHelpers.CleanPath(_ExportDir);

            // A missing export directory is created; if creation throws, Open returns false
            // without an error message.
            DirectoryInfo diExport = new DirectoryInfo(_ExportDir);
            if(!diExport.Exists)
            {
                try
                {
                    diExport.Create();
                }
                catch (Exception) { return false; }
            }

            // The temp directory is derived from the user context and created if missing; creation
            // failure also returns false without a message.
            string sTempDir = CHelpers.GetUIDTempDir(_UserContext);
            _diTempDir = new DirectoryInfo(sTempDir);
            if(!_diTempDir.Exists)
            {
                try
                {
                    _diTempDir.Create();
                }
                catch (Exception) { return false; }
            }

            string sFileName = "Export";

            // Picks the first free name: Export.xml, then Export_0001.xml, Export_0002.xml and so
            // on with a four-digit counter. Example: if Export.xml and Export_0001.xml exist, the
            // loop stops at i = 2 and chooses Export_0002.xml. Paths are joined with a backslash.
            _ExportXmlFileName = string.Format("{0}\\{1}.xml", _ExportDir, sFileName);
            _bExpFileCountExceeds = false;
            try
            {
                int i = 0;
                while (File.Exists(_ExportXmlFileName))
                {
                    i++;
                    _ExportXmlFileName = string.Format("{0}\\{1}_{2}.xml", _ExportDir, sFileName, i.ToString("0000"));
                }
            }
            catch (Exception xcp)
            {
                _sLastErrorMessage = string.Format(
                    "Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, xcp.Message);
                return false;
                
            }

            try
            {
                // The lock file is created first with a 16-byte buffer and DeleteOnClose, then the
                // XML file; if either creation throws, the catch closes the lock stream so the
                // lock file disappears and Open returns false.
                _fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 0x10, FileOptions.DeleteOnClose);
                _fsExporXml = File.Create(_ExportXmlFileName);
            }
            catch (Exception xcp)
            {
                _fsExporXml = null;
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;
                _sLastErrorMessage = string.Format(
                    "Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, xcp.Message);
                return false;
            }

            try
            {
                // Counts top-level *.xml files after the new file exists, so it is included.
                // Example: with a limit of 10 and ten older exports, the count is 11 and the flag
                // is set. Any exception leaves the flag false.
                int nFileCount = Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;
                if (nFileCount > _nExpFileCountExceedLim)
                    _bExpFileCountExceeds = true;
            }
            catch (Exception) { }

            try
            {
                DsXMLExport5 ds = (DsXMLExport5)_Data;

                // A short-lived connection used only for the mandant lookup; it is closed by the
                // using block before the editor row is added.
                using (OdbcConnection oc = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    oc.Open();

                    // Looks up the mandant by number and Kanzlei for the configured accounting
                    // system, passed as its integer value.
                    UAManagement.Fibu.MandantInfo infoFibuMandant = UAManagement.Fibu.Mandant.GetById(
                        _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, oc);

                    // When the mandant is not found, a placeholder row named "Gelöschter Mandant"
                    // with empty strings and PLZ 0 is added only if an external accounting link
                    // exists; without one the MANDANTEN table stays empty.
                    if (infoFibuMandant == null)
                    {
                        if(_externFibu != null) // Mandantenzuordnung im Fall von DATEV gew.
                        {
                            DsXMLExport5.MANDANTENRow rowMand = ds.MANDANTEN.NewMANDANTENRow();
                            rowMand.MANDANTENNR = _MandantenContext.Data.MandantNr;
                            rowMand.KANZLEI = _MandantenContext.Data.Kanzlei;
                            // BETRIEBNR is written as 0 in both branches, independent of the
                            // mandant data.
                            rowMand.BETRIEBNR = 0;
                            rowMand.BESCHR = "Gelöschter Mandant";

                            // initiale Werte
                            rowMand.STEUERNR = "";
                            rowMand.USTID = "";
                            rowMand.BANKKONTO = "";
                            rowMand.BANKKONTO2 = "";
                            rowMand.BLZ = "";
                            rowMand.BLZ2 = "";
                            rowMand.IBAN = "";
                            rowMand.IBAN2 = "";
                            rowMand.FIRMENBEZ = "";
                            rowMand.STRASSE = "";
                            rowMand.PLZ = 0;
                            rowMand.ORT = "";
                            rowMand.LAND = "";
                            rowMand.TEL1 = "";
                            rowMand.TEL2 = "";
                            rowMand.FAX = "";
                            rowMand.EMAIL = "";
                            rowMand.WEB = "";
                            rowMand.POSTFACH = "";

                            ds.MANDANTEN.AddMANDANTENRow(rowMand);
                        }
                    }
                    else
                    {
                        // Copies the found mandant's identity, tax, bank and address fields one to
                        // one into the single MANDANTEN row.
                        DsXMLExport5.MANDANTENRow rowMand = ds.MANDANTEN.NewMANDANTENRow();
                        rowMand.MANDANTENNR = infoFibuMandant.MANDANTENNR;
                        rowMand.KANZLEI = infoFibuMandant.KANZLEI;
                        rowMand.BETRIEBNR = 0;
                        rowMand.BESCHR = infoFibuMandant.BESCHR;

                        rowMand.STEUERNR = infoFibuMandant.STEUERNR;
                        rowMand.USTID = infoFibuMandant.USTID;
                        rowMand.BANKKONTO = infoFibuMandant.BANKKONTO;
                        rowMand.BANKKONTO2 = infoFibuMandant.BANKKONTO2;
                        rowMand.BLZ = infoFibuMandant.BLZ;
                        rowMand.BLZ2 = infoFibuMandant.BLZ2;
                        rowMand.IBAN = infoFibuMandant.IBAN;
                        rowMand.IBAN2 = infoFibuMandant.IBAN2;
                        rowMand.FIRMENBEZ = infoFibuMandant.FIRMENBEZ;
                        rowMand.STRASSE = infoFibuMandant.STRASSE;
                        // PLZ is stored as an integer: "01234" becomes 1234, and a value that does
                        // not parse, such as "D-01234", leaves the column unassigned.
                        int nOut = 0;
                        if (int.TryParse(infoFibuMandant.PLZ, out nOut))
                            rowMand.PLZ = nOut;
                        rowMand.ORT = infoFibuMandant.ORT;
                        rowMand.LAND = infoFibuMandant.LAND;
                        rowMand.TEL1 = infoFibuMandant.TEL1;
                        rowMand.TEL2 = infoFibuMandant.TEL2;
                        rowMand.FAX = infoFibuMandant.FAX;
                        rowMand.EMAIL = infoFibuMandant.EMAIL;
                        rowMand.WEB = infoFibuMandant.WEB;
                        rowMand.POSTFACH = infoFibuMandant.POSTFACH;

                        ds.MANDANTEN.AddMANDANTENRow(rowMand);
                    }
                }

                // Base-class step called once per run, after the MANDANTEN row has been added and
                // before the editor row.
                ApplyMapping2Mandant();

                // Exactly one BEARBEITER row per run with the export time in dd.MM.yyyy HH:mm
                // format and the user's short name and full name; ExpDocument relies on this
                // single row to store the booking period.
                DsXMLExport5.BEARBEITERRow rowBearbeiter = ds.BEARBEITER.NewBEARBEITERRow();
                rowBearbeiter.EXPORTIERT_AM = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                rowBearbeiter.USER = _UserContext.Data.StrKuerzel;
                rowBearbeiter.NAME = _UserContext.Data.StrUserName;
                ds.BEARBEITER.AddBEARBEITERRow(rowBearbeiter);
            }
            catch(Exception ex)
            {
                // Any failure while filling these rows undoes the file work: the XML stream is
                // closed, the lock stream closed (deleting the lock file) and the empty XML file
                // deleted; the temp directory is left in place.
                _sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", System.Environment.NewLine, ex.Message);

                if (_fsExporXml != null)
                    _fsExporXml.Close();
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;
                try
                {
                    File.Delete(_ExportXmlFileName);
                }
                catch (Exception){}
                return false; 
            }
            return true;
        }

        /// <summary>
        /// Finishes a run and returns false when writing the XML failed or the temp directory could
        /// not be deleted. It first rewrites mandant index values, then writes the XML only if
        /// documents exist, rolls back export states on a write error, and in finally closes both
        /// streams, deletes an unused XML file and removes the temp directory.
        /// </summary>
        protected override bool Close()
        {
            // 11.01.2021 bug fix 428
            bool bOk = true;
            DsXMLExport5 ds = (DsXMLExport5)_Data;
            // With a mapped mandant set, index values of every exported document are rewritten
            // before writing: rows named MANDANT (any case) get the mapped number, and SYS_ARO
            // values of the form MANDANTEN:...:RECHNUNGEN get the number padded to eight digits.
            // Example: mapped number 4711 gives "MANDANTEN:00004711:RECHNUNGEN".
            if (_mappedMand != null)
            {
                foreach (DsXMLExport5.INDEXRow rowIndex in ds.INDEX)
                {
                    if (rowIndex.NAME.ToUpper() == "MANDANT")
                    {
                        rowIndex.WERT = _mappedMand.MandantNr.ToString();
                    }
                    else if (rowIndex.NAME.ToUpper() == "SYS_ARO" && rowIndex.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) && rowIndex.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
                    {
                        rowIndex.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                    }
                }
            }
            try
            {
                // The DataSet is written together with its schema, and only when at least one
                // document row exists; otherwise the file stays empty and is deleted in finally.
                if (ds.DOCUMENTS.Rows.Count > 0)
                {
                    ds.WriteXml(_fsExporXml, XmlWriteMode.WriteSchema);
                }
            }
            catch (Exception xcp)
            {
                _sLastErrorMessage += xcp.Message;
                bOk = false;

                // Rollback on a failed write: each document's export state loses the flag this run
                // added, and the matching export-date field is removed from its index, which is
                // reloaded from the database by GUID and saved only when the field exists.
                if (_lExportedDocs != null)
                {
                    // FIBU mode undoes FIBU_EXPORTED: FIBU_EXPORTED becomes NOT_EXPORTED and
                    // DMS_FIBU_EXPORTED becomes DMS_EXPORTED; other states are left as they are.
                    if (_ignoreSignallightStateOnXMLExport)
                    {
                        foreach (CCapUDDocument doc in _lExportedDocs)
                        {
                            if (doc.ExportStatus == ExportingState.FIBU_EXPORTED)
                            {
                                doc.ExportStatus = ExportingState.NOT_EXPORTED;
                            }
                            else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                            {
                                doc.ExportStatus = ExportingState.DMS_EXPORTED;
                            }
                            UDDocIndex docIx = new UDDocIndex(_SystemContext);
                            docIx.LoadFromDB(doc.Guid);
                            if (docIx.IndexFields.ContainsKey("FIBU-Export am"))
                            {
                                docIx.IndexFields.Remove("FIBU-Export am");
                                docIx.SaveToDB(_SystemContext);
                            }
                        }
                    }
                    else
                    {
                        // DMS mode undoes DMS_EXPORTED: DMS_EXPORTED becomes NOT_EXPORTED and
                        // DMS_FIBU_EXPORTED becomes FIBU_EXPORTED; other states are left as they
                        // are.
                        foreach (CCapUDDocument doc in _lExportedDocs)
                        {
                            if (doc.ExportStatus == ExportingState.DMS_EXPORTED)
                            {
                                doc.ExportStatus = ExportingState.NOT_EXPORTED;
                            }
                            else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                            {
                                doc.ExportStatus = ExportingState.FIBU_EXPORTED;
                            }
                            UDDocIndex docIx = new UDDocIndex(_SystemContext);
                            docIx.LoadFromDB(doc.Guid);
                            if (docIx.IndexFields.ContainsKey("DMS-Export am"))
                            {
                                docIx.IndexFields.Remove("DMS-Export am");
                                docIx.SaveToDB(_SystemContext);
                            }
                        }
                    }
                }
            }
            finally
            {
                try
                {
                    // Closing the stream finishes the file; a run without document rows then
                    // deletes the still empty XML file. Exceptions in this block, including a null
                    // stream when Open never succeeded, are swallowed and do not change the
                    // result.
                    _fsExporXml.Close();

                    if (ds.DOCUMENTS.Rows.Count == 0)
                    {
                        File.Delete(_ExportXmlFileName);
                    }

                    _fsExporXml = null;
                    // Closing the lock stream deletes the .lock file through DeleteOnClose.
                    _fsLockFile.Close();
                }
                catch (Exception) { }

                // DirectoryInfo.Delete() without arguments removes only an empty directory, so
                // leftover files in the temp directory make this throw and Close return false.
                if(_diTempDir != null && Directory.Exists(_diTempDir.FullName))
                {
                    try 
                    {
                        _diTempDir.Delete();
                    }
                    catch (Exception) { bOk = false; }
                }
            }
            return bOk;
        }
       
        /// <summary>
        /// Exports one document and returns false only on failure. Documents filtered out by state
        /// or signal light return true without being counted. Rows are built in local lists and
        /// added to the DataSet only when everything succeeded; on failure the files created for
        /// this document are deleted. Outside a folder entry the run is closed right after the
        /// document.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            bool bOk = true;
            // COMSumex forces default per-file output without origins or branding; since these are
            // fields, the reset also holds for every later document of this exporter.
            if (_modul == UniarchModul.COMSumex)
            {
                _fileOutType = ExtDmsOutFileType.DEFAULT;
                _bExportWithOrigins = false;
                _bExportWithAnnoBranding = false;
            }

            // Only documents whose target ARO counts as an invoice get Main, Split, KONTEN and
            // PERSONENKONTEN rows; all documents get DOCUMENTS, INDEX, FILES and goods-receipt
            // rows.
            bool bIsRechnung = CHelpers.IsRechnung(Heftung.ZielARO);

            // With state handling on, documents already DMS-exported are skipped as success; this
            // check applies in FIBU mode too.
            if (_bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
                return true;

            // Unless the ignore flag is set, only documents with a green signal light are
            // exported; others are skipped as success.
            if (!this.IgnoreSignallightStateOnXMLExport && Heftung.SignalLightState != ThumbSLightState.GREEN)
                return true;

            // The document index is loaded before the run is opened; it supplies the booking data
            // and the index fields copied below.
            UDDocIndex docIndex = Heftung.GetAsUDDocumentExt(true).GetDocIndex();

            // 1900-01-01 marks an unset date in the booking data; dates equal to it are not
            // written, leaving the XML column empty.
            DateTime dtNULL = new DateTime(1900, 1, 1);

            // Lazy open on the first document; when Open fails, bIsOpen stays false and the next
            // call tries Open again.
            if (!base.bIsOpen)
                base.bIsOpen = Open();

            if (!base.bIsOpen)
                return false;

            DsXMLExport5 ds = (DsXMLExport5)this._Data;
            // The booking period is taken from the stack two levels up only when the document sits
            // in a folder whose parent stack belongs to the FiBu module; each such document
            // overwrites the value, so the last one in the run wins.
            if (ds.BEARBEITER.Rows.Count == 1 && Heftung.Parent != null && Heftung.Parent is CFolder)
            {
                CStack curStack = null;
                if ((Heftung.Parent as CFolder).Parent != null)
                {
                    curStack = (Heftung.Parent as CFolder).Parent as CStack;
                    if (curStack.Modul == UniarchModul.FiBu)
                        ((ds.BEARBEITER.Rows[0] as DsXMLExport5.BEARBEITERRow)).BUCHUNGSZEITRAUM = curStack.StrBuPeriode;
                }
            }

            // All rows are created detached and linked to rowDoc; they are added to their tables
            // only in the commit block, so a failed document leaves no partial rows in the XML.
            DsXMLExport5.DOCUMENTSRow rowDoc = ds.DOCUMENTS.NewDOCUMENTSRow();
            DsXMLExport5.MainRow rowMain = null;
            List<CSachkonto> lSachKonten = new List<CSachkonto>();
            List<DsXMLExport5.SplitRow> lSplitRows = new List<DsXMLExport5.SplitRow>();
            List<DsXMLExport5.PERSONENKONTENRow> lPersKontRows = new List<DsXMLExport5.PERSONENKONTENRow>();
            List<DsXMLExport5.INDEXRow> lIndexRows = new List<DsXMLExport5.INDEXRow>();
            List<DsXMLExport5.FILESRow> lFileRows = new List<DsXMLExport5.FILESRow>();
            List<string> lFilesCreatedSoFar = new List<string>();

            List<DsXMLExport5.WARENEINGANGRow> lWEImportRows = new List<DsXMLExport5.WARENEINGANGRow>();
            List<DsXMLExport5.WARENEINGANGRow> lWARENKOrreFileRows = new List<DsXMLExport5.WARENEINGANGRow>();
            
            
            // HEFT_ID of the document row comes from the index's DocUID, while child rows below
            // use Heftung.Guid; the DMS history lookup uses this HEFT_ID.
            rowDoc.HEFT_ID = docIndex.DocUID;
            // Running number equal to the count of documents committed so far: the first exported
            // document gets 0, the second 1; failed documents are never added, so the numbers stay
            // gapless.
            rowDoc.LND_NR = ds.DOCUMENTS.Rows.Count;

            // Declared outside the try so that finally can close and dispose the connection on
            // every path.
            OdbcConnection oc = null;

            try
            {
                
                // One connection serves this document's lookups, deep-link storage and history;
                // MerkeSachKonto and GetLieferantenRows open their own connections.
                using (oc = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    oc.Open();
                    if (bIsRechnung)
                    {
                        // Builds the Main booking row from the index's booking data and links it
                        // to the document row.
                        rowMain = ds.Main.NewMainRow(); // neuer Hauptsatz

                        // DataRow data
                        rowMain.UST_ID = docIndex.Sys_bu_MainRow.UST_ID;
                        rowMain.BELEGFELD_1 = docIndex.Sys_bu_MainRow.BELEGFELD1;
                        rowMain.BRUTTO = docIndex.Sys_bu_MainRow.BRUTTO;
                        // Document and due dates are written only when they differ from the unset
                        // marker.
                        if (docIndex.Sys_bu_MainRow.BELEGDATUM != dtNULL)
                            rowMain.DATUM = docIndex.Sys_bu_MainRow.BELEGDATUM;
                        if (docIndex.Sys_bu_MainRow.FAELLIGKEIT != dtNULL)
                            rowMain.FAELLIGKEIT = docIndex.Sys_bu_MainRow.FAELLIGKEIT;
                        rowMain.HEFT_ID = Heftung.Guid;

                        // GKONTO -1 means no counter account; otherwise the account is noted for
                        // the KONTEN table together with the booking's sub-account number.
                        if (docIndex.Sys_bu_MainRow.GKONTO != -1)
                        {
                            rowMain.GKONTO = docIndex.Sys_bu_MainRow.GKONTO;
                            MerkeSachKonto(_externFibu, docIndex.Sys_bu_MainRow.GKONTO, docIndex.Sys_bu_MainRow.UKNR, lSachKonten);
                        }

                        rowMain.KONTO = docIndex.Sys_bu_MainRow.KONTO;
                        rowMain.BELEGFELD_2 = docIndex.Sys_bu_MainRow.BELEGFELD2;
                        rowMain.SLBU = docIndex.Sys_bu_MainRow.SL_BU;
                        rowMain.KOST_1 = docIndex.Sys_bu_MainRow.KOST1;
                        rowMain.KOST_2 = docIndex.Sys_bu_MainRow.KOST2;
                        rowMain.KOSTMENGE = docIndex.Sys_bu_MainRow.KOSTMENGE;
                        rowMain.BELEGART = docIndex.Sys_bu_MainRow.BELEGART;
                        rowMain.TEXT = docIndex.Sys_bu_MainRow.BUTEXT;
                        rowMain.WKZ = docIndex.Sys_bu_MainRow.WKZ;
                        rowMain.MWST = docIndex.Sys_bu_MainRow.MWST;
                        rowMain.UKNR = docIndex.Sys_bu_MainRow.UKNR;
                        rowMain.DOCUMENTSRow = rowDoc;
                        rowMain.NETTO = docIndex.Sys_bu_MainRow.NETTO;
                        rowMain.MWST_BETRAG_1 = docIndex.Sys_bu_MainRow.MWST_BETRAG_1;
                        rowMain.SK_PERCENT = docIndex.Sys_bu_MainRow.SK_PERCENT;
                        rowMain.SK_T = docIndex.Sys_bu_MainRow.SK_T;
                        rowMain.SK_SKONTOABZUG = docIndex.Sys_bu_MainRow.SK_SKONTOABZUG;
                        // Nullable fields are copied only when set, so unset values stay null in
                        // the XML instead of getting a default.
                        if (!docIndex.Sys_bu_MainRow.IsSK_FRISTNull())
                            rowMain.SK_FRIST = docIndex.Sys_bu_MainRow.SK_FRIST;

                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_01Null()) rowMain.SYS_STRING_01 = docIndex.Sys_bu_MainRow.SYS_STRING_01;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_02Null()) rowMain.SYS_STRING_02 = docIndex.Sys_bu_MainRow.SYS_STRING_02;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_03Null()) rowMain.SYS_STRING_03 = docIndex.Sys_bu_MainRow.SYS_STRING_03;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_04Null()) rowMain.SYS_STRING_04 = docIndex.Sys_bu_MainRow.SYS_STRING_04;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_05Null()) rowMain.SYS_STRING_05 = docIndex.Sys_bu_MainRow.SYS_STRING_05;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_06Null()) rowMain.SYS_STRING_06 = docIndex.Sys_bu_MainRow.SYS_STRING_06;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_07Null()) rowMain.SYS_STRING_07 = docIndex.Sys_bu_MainRow.SYS_STRING_07;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_08Null()) rowMain.SYS_STRING_08 = docIndex.Sys_bu_MainRow.SYS_STRING_08;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_09Null()) rowMain.SYS_STRING_09 = docIndex.Sys_bu_MainRow.SYS_STRING_09;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_10Null()) rowMain.SYS_STRING_10 = docIndex.Sys_bu_MainRow.SYS_STRING_10;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_01Null()) rowMain.SYS_DATUM_01 = docIndex.Sys_bu_MainRow.SYS_DATUM_01;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_02Null()) rowMain.SYS_DATUM_02 = docIndex.Sys_bu_MainRow.SYS_DATUM_02;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_03Null()) rowMain.SYS_DATUM_03 = docIndex.Sys_bu_MainRow.SYS_DATUM_03;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_04Null()) rowMain.SYS_DATUM_04 = docIndex.Sys_bu_MainRow.SYS_DATUM_04;
                        if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_05Null()) rowMain.SYS_DATUM_05 = docIndex.Sys_bu_MainRow.SYS_DATUM_05;

                        // Each split of the booking becomes a Split row linked to the Main row;
                        // every split counter account other than -1 is noted for KONTEN with the
                        // split's sub-account.
                        foreach (dSBewegungsDaten.SYS_BU_SPLITRow rowSplit in docIndex.Sys_bu_SplitDataTable.Rows)
                        {
                            DsXMLExport5.SplitRow rowSplitNew = ds.Split.NewSplitRow();
                            rowSplitNew.BELEGFELD_2 = rowSplit.BELEGFELD2;
                            rowSplitNew.BRUTTO = rowSplit.BRUTTO;
                            rowSplitNew.GKONTO = rowSplit.GKONTO;
                            if (rowSplit.GKONTO != -1)
                            {
                                MerkeSachKonto(_externFibu, rowSplit.GKONTO, rowSplit.UKNR, lSachKonten);
                            }
                            rowSplitNew.HEFT_ID = Heftung.Guid;
                            rowSplitNew.MainRow = rowMain;
                            rowSplitNew.MWST = rowSplit.MWST;
                            rowSplitNew.NETTO = rowSplit.NETTO;
                            rowSplitNew.SLBU = rowSplit.SL_BU;
                            rowSplitNew.KOST_1 = rowSplit.KOST1;
                            rowSplitNew.KOST_2 = rowSplit.KOST2;
                            rowSplitNew.KOSTMENGE = rowSplit.KOSTMENGE;
                            rowSplitNew.SPLITNR = rowSplit.SPLITNR;
                            rowSplitNew.UKNR = rowSplit.UKNR;

                            if (!rowSplit.IsBUTEXTNull()) rowSplitNew.TEXT = rowSplit.BUTEXT;
                            // A split without a GUID gets a new one as 32 uppercase hex characters
                            // without hyphens, so every exported split carries an identifier.
                            if (!rowSplit.IsBU_SLPIT_GUIDNull()) rowSplitNew.BU_SLPIT_GUID = rowSplit.BU_SLPIT_GUID; else rowSplitNew.BU_SLPIT_GUID = System.Guid.NewGuid().ToString("N").ToUpper();
                            if (!rowSplit.IsSYS_STRING_01Null()) rowSplitNew.SYS_STRING_01 = rowSplit.SYS_STRING_01;
                            if (!rowSplit.IsSYS_STRING_02Null()) rowSplitNew.SYS_STRING_02 = rowSplit.SYS_STRING_02;
                            if (!rowSplit.IsSYS_STRING_03Null()) rowSplitNew.SYS_STRING_03 = rowSplit.SYS_STRING_03;
                            if (!rowSplit.IsSYS_STRING_04Null()) rowSplitNew.SYS_STRING_04 = rowSplit.SYS_STRING_04;
                            if (!rowSplit.IsSYS_STRING_05Null()) rowSplitNew.SYS_STRING_05 = rowSplit.SYS_STRING_05;
                            if (!rowSplit.IsSYS_STRING_06Null()) rowSplitNew.SYS_STRING_06 = rowSplit.SYS_STRING_06;
                            if (!rowSplit.IsSYS_STRING_07Null()) rowSplitNew.SYS_STRING_07 = rowSplit.SYS_STRING_07;
                            if (!rowSplit.IsSYS_STRING_08Null()) rowSplitNew.SYS_STRING_08 = rowSplit.SYS_STRING_08;
                            if (!rowSplit.IsSYS_STRING_09Null()) rowSplitNew.SYS_STRING_09 = rowSplit.SYS_STRING_09;
                            if (!rowSplit.IsSYS_STRING_10Null()) rowSplitNew.SYS_STRING_10 = rowSplit.SYS_STRING_10;
                            if (!rowSplit.IsSYS_DATUM_01Null()) rowSplitNew.SYS_DATUM_01 = rowSplit.SYS_DATUM_01;
                            if (!rowSplit.IsSYS_DATUM_02Null()) rowSplitNew.SYS_DATUM_02 = rowSplit.SYS_DATUM_02;
                            if (!rowSplit.IsSYS_DATUM_03Null()) rowSplitNew.SYS_DATUM_03 = rowSplit.SYS_DATUM_03;
                            if (!rowSplit.IsSYS_DATUM_04Null()) rowSplitNew.SYS_DATUM_04 = rowSplit.SYS_DATUM_04;
                            if (!rowSplit.IsSYS_DATUM_05Null()) rowSplitNew.SYS_DATUM_05 = rowSplit.SYS_DATUM_05;

                            lSplitRows.Add(rowSplitNew);
                        }

                        // KONTO is first looked up as a personal account; when none is found and
                        // the number is positive, it is noted as a general ledger account instead,
                        // without sub-account.
                        DsXMLExport5.PERSONENKONTENRow[] rows = this.GetLieferantenRows(_externFibu, ds, docIndex.Sys_bu_MainRow.KONTO);
                        if (rows.Length > 0)
                        {
                            lPersKontRows.AddRange(rows);
                        }
                        else if (docIndex.Sys_bu_MainRow.KONTO > 0)
                        {
                            MerkeSachKonto(_externFibu, docIndex.Sys_bu_MainRow.KONTO, -1, lSachKonten);
                        }
                    }

                    if (CHelpers.IsLieferschein(Heftung.ZielARO))
                    {
                        // WE-Anteil 24.11.2021
                        UAManagement.Wawi.WareneingangInfo[] weRowsImport = Wareneingang.GetAllByHeftID(Heftung.Guid, oc);
                        // For delivery notes, goods-receipt rows imported for this document are
                        // copied; the delivery-note number comes from the index field
                        // "Lieferscheinnummer".
                        if (weRowsImport != null && weRowsImport.Length > 0)
                        {
                            foreach (WareneingangInfo info in weRowsImport)
                            {
                                DsXMLExport5.WARENEINGANGRow wa_import_row = ds.WARENEINGANG.NewWARENEINGANGRow();
                                wa_import_row.DOCUMENTSRow = rowDoc;
                                wa_import_row.ID_BU_WK = info.WK_ID;
                                wa_import_row.EINLESE_DATUM = info.EINLESE_DATUM;
                                wa_import_row.INT_ARTIKEL_NR = info.INT_ARTIKEL_NR;
                                wa_import_row.INT_ARTIKEL_BEZ = info.INT_ARTIKEL_BEZ;
                                wa_import_row.MENGE = info.MENGE;
                                wa_import_row.MENGE_ART = info.MENGE_ART;
                                wa_import_row.NETTO_PREIS = info.NETTO_PREIS;
                                wa_import_row.BRUTTO_PREIS = info.BRUTTO_PREIS;
                                wa_import_row.MWST = info.MWST;
                                wa_import_row.EAN = info.EAN;
                                wa_import_row.PZN = info.PZN;
                                wa_import_row.EXT_ARTIKEL_NR = info.EXT_ARTIKEL_NR;
                                wa_import_row.EXT_ARTIKEL_BEZ = info.EXT_ARTIKEL_BEZ;
                                wa_import_row.BESTELL_DATUM = info.BESTELL_DATUM;
                                wa_import_row.BESTELLER = info.BESTELLER;
                                wa_import_row.LIEF_HEFT_ID = info.LIEF_HEFT_ID;
                                wa_import_row.INT_LIEFERANT = info.INT_LIEFERANT;
                                wa_import_row.EXT_LIEFERANT = info.EXT_LIEFERANT;
                                wa_import_row.WE_DATUM = info.WE_DATUM;
                                wa_import_row.WE_SCHEIN_NR = CHelpers.IsLieferschein(Heftung.ZielARO) ? docIndex.GetIndexField("Lieferscheinnummer") : "";

                                lWEImportRows.Add(wa_import_row);
                            }
                        }
                    }
                    
                    // WE-Korrekturanteil 07.06.2021
                    UAManagement.Wawi.BuWkInfo[] wkRows = UAManagement.Wawi.BuWk.GetByHeftID(Heftung.Guid, oc);
                    // Correction rows are loaded for every document type, not only delivery notes,
                    // and go into the same WARENEINGANG table as the import rows.
                    if (wkRows != null && wkRows.Length > 0)
                    {
                        foreach (BuWkInfo info in wkRows)
                        {
                            DsXMLExport5.WARENEINGANGRow wa_korr_row = ds.WARENEINGANG.NewWARENEINGANGRow();
                            wa_korr_row.DOCUMENTSRow = rowDoc;
                            wa_korr_row.ID_BU_WK = info.ID_BU_WK;
                            wa_korr_row.EINLESE_DATUM = info.EINLESE_DATUM;
                            wa_korr_row.INT_ARTIKEL_NR = info.INT_ARTIKEL_NR;
                            wa_korr_row.INT_ARTIKEL_BEZ = info.INT_ARTIKEL_BEZ;
                            wa_korr_row.MENGE = info.MENGE;
                            wa_korr_row.MENGE_ART = info.MENGE_ART;
                            wa_korr_row.NETTO_PREIS = info.NETTO_PREIS;
                            wa_korr_row.BRUTTO_PREIS = info.BRUTTO_PREIS;
                            wa_korr_row.MWST = info.MWST;
                            wa_korr_row.EAN = info.EAN;
                            wa_korr_row.PZN = info.PZN;
                            wa_korr_row.EXT_ARTIKEL_NR = info.EXT_ARTIKEL_NR;
                            wa_korr_row.EXT_ARTIKEL_BEZ = info.EXT_ARTIKEL_BEZ;
                            wa_korr_row.BESTELL_DATUM = info.BESTELL_DATUM;
                            wa_korr_row.BESTELLER = info.BESTELLER;
                            wa_korr_row.LIEF_HEFT_ID = info.LIEF_HEFT_ID;
                            wa_korr_row.INT_LIEFERANT = info.INT_LIEFERANT;
                            wa_korr_row.EXT_LIEFERANT = info.EXT_LIEFERANT;
                            wa_korr_row.WE_DATUM = info.WE_DATUM;

                            // Correction and total values are optional; each is converted to
                            // double only when present, otherwise the column stays unset.
                            if (info.KORREKTUR_MENGE.HasValue)
                                wa_korr_row.KORREKTUR_MENGE = Convert.ToDouble(info.KORREKTUR_MENGE);
                            if(info.KORREKTUR_BRUTTO_PREIS.HasValue)
                                wa_korr_row.KORREKTUR_BRUTTO_PREIS = Convert.ToDouble(info.KORREKTUR_BRUTTO_PREIS);
                            if(info.KORREKTUR_NETTO_PREIS.HasValue)
                                wa_korr_row.KORREKTUR_NETTO_PREIS = Convert.ToDouble(info.KORREKTUR_NETTO_PREIS);
                            if(info.KORREKTUR_MWST.HasValue)
                                wa_korr_row.KORREKTUR_MWST = Convert.ToDouble(info.KORREKTUR_MWST);

                            wa_korr_row.MENGE_KORREKTUR_GRUND = info.MENGE_KORREKTUR_GRUND;
                            wa_korr_row.PREIS_KORREKTUR_GRUND = info.PREIS_KORREKTUR_GRUND;
                            wa_korr_row.MENGE_KORREKTUR_TEXT = info.MENGE_KORREKTUR_TEXT;
                            wa_korr_row.PREIS_KORREKTUR_TEXT = info.PREIS_KORREKTUR_TEXT;

                            wa_korr_row.KORREKTUR_MENGE_ART = info.KORREKTUR_MENGE_ART;

                            if(info.BRUTTO_PREIS_GESAMT.HasValue)
                                wa_korr_row.BRUTTO_PREIS_GESAMT = Convert.ToDouble(info.BRUTTO_PREIS_GESAMT);
                            if(info.NETTO_PREIS_GESAMT.HasValue)
                               wa_korr_row.NETTO_PREIS_GESAMT = Convert.ToDouble(info.NETTO_PREIS_GESAMT);

                            if(info.KORREKTUR_BRUTTO_PREIS_GESAMT.HasValue)
                                wa_korr_row.KORREKTUR_BRUTTO_PREIS_GESAMT = Convert.ToDouble(info.KORREKTUR_BRUTTO_PREIS_GESAMT);
                            if(info.KORREKTUR_NETTO_PREIS_GESAMT.HasValue)
                               wa_korr_row.KORREKTUR_NETTO_PREIS_GESAMT = Convert.ToDouble(info.KORREKTUR_NETTO_PREIS_GESAMT);

                            wa_korr_row.KONTENVORSCHLAG = info.KONTENVORSCHLAG;

                            wa_korr_row.WE_SCHEIN_NR = info.WE_SCHEIN_NR;

                            lWARENKOrreFileRows.Add(wa_korr_row);
                        }
                    }

                    // 17.07.2014 immer erzeugen! für den Fall einer spätere Umplatzierung
                    if (docIndex.UpdateBelegNr(this._MandantenContext, oc))
                        docIndex.SaveToDB(this._SystemContext, Heftung.Guid);
                    
                    // *********************** DeepLink Admin erwünscht **********************************
                    if (_SystemContext.Data.DeepLinkModeByExport > 0 && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
                    {
                        // Deep links are created only when a deep-link mode above 0 and a web host
                        // are configured. Message boxes are suppressed during the archiving step,
                        // and any exception here only appends a message; the document is still
                        // exported.
                        try
                        {
                            // Beim Stapelexport keine MessageBox
                            bool bUnPathAll = Heftung.SuppressMessageBox;
                            Heftung.SuppressMessageBox = true;
                            // bei AddNewIndexSystemRow (UAC1) wurde noch nicht archiviert, 25.10.2016, im Ablauf war aber der DoScan 'zwingend'
                            bool bArcResultOk = true; 
                            // A document not archived in this session is archived now: an ARCHIVED
                            // state is reset first so ArchivierenIntern runs again, and only an OK
                            // result lets the link be created.
                            if (!Heftung.JustAchived)
                            {
                                if (Heftung.ArchivStatus == ArchivingState.ARCHIVED)
                                    Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;

                                bArcResultOk = Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
                            }

                            if (bArcResultOk)
                            {
                                // A link is issued only when the document has an archive ID, which
                                // becomes the link's DocUID.
                                if (!string.IsNullOrEmpty(Heftung.ArchivID))
                                {
                                    DeepLinkInfo dlInfo = new DeepLinkInfo();
                                    dlInfo.Hostname = _SystemContext.Data.UAWebHostUri;
                                    dlInfo.IssuedFrom = _UserContext.Data.StrKuerzel;
                                    // Mode 1 issues the link to "GAST"; any other positive mode to
                                    // "HAS_ARC_FOLDER_RIGHT".
                                    if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
                                        dlInfo.IssuedTo = "GAST";
                                    else
                                        dlInfo.IssuedTo = "HAS_ARC_FOLDER_RIGHT";
                                    dlInfo.ValidFrom = DateTime.Now;
                                    dlInfo.DocUID = Heftung.ArchivID;
                                    dlInfo.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                                    dlInfo.Source = DL_DOC_SOURCE.ARCHIVE;
                                    dlInfo.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;

                                    DeepLinkMng.SavePublishDeepLinkToDB(dlInfo, oc);
                                    string sDeepLink = dlInfo.Hostname + "/PDV?PID=" + dlInfo.PublishUID;
                                    // The link is stored in the DEEP_LINK index field before the
                                    // index rows are copied below, so it appears in this XML.
                                    docIndex.SetIndexField("DEEP_LINK", sDeepLink);
                                }
                            }
                            else
                            {
                                // A failed archiving step is reported only when archive-export
                                // logging is switched on.
                                if(_SystemContext.Data.LOG_ARC_EXPORT)
                                    _sLastErrorMessage += "CExportXMLAllV5::ExpDocument" + System.Environment.NewLine +
                                        " (Heftung.ArchivierenIntern().....Schlug fehl";
                            }

                            Heftung.SuppressMessageBox = bUnPathAll;
                        }
                        catch
                        {
                            this._sLastErrorMessage += "Der Deep-Link konnte nicht erzeugt werden.";
                        }
                    }

                    // Every index field becomes a NAME/WERT row of this document. The export-date
                    // fields are set only in the commit block after this copy, so they do not
                    // appear in the XML of the current run.
                    foreach (KeyValuePair<string, string> kvp in docIndex.IndexFields)
                    {
                        DsXMLExport5.INDEXRow rowIndex = ds.INDEX.NewINDEXRow();
                        rowIndex.DOCUMENTSRow = rowDoc;
                        rowIndex.NAME = kvp.Key;
                        rowIndex.WERT = kvp.Value;
                        lIndexRows.Add(rowIndex);
                    }

                    // Page files are written unless only XML is requested.
                    if (!_bOnlyXML)
                    {
                        string sFolderName = "Exportfiles";
                        // Per-document scratch folder under the user's DEF_TMP with a random name;
                        // only the branding container uses it, and it is deleted recursively at
                        // the end of this block.
                        string sFolderNameOrigin = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
                        try
                        {
                            Directory.CreateDirectory(sFolderNameOrigin);
                        }
                        catch (Exception)
                        {
                            _sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", sFolderNameOrigin);
                            return false;
                        }
                        // All documents of the run share the Exportfiles folder under the export
                        // directory; each file gets a fresh GUID name so documents cannot
                        // overwrite each other.
                        string sTempFolder = string.Format("{0}\\{1}", _ExportDir, sFolderName);
                        Directory.CreateDirectory(sTempFolder);
                        string sOriginFolder = string.Empty;

                        // The Origins subfolder is created only when origins are requested and at
                        // least one page has an origin entry; the origin code below writes into
                        // it.
                        CPage[] originProtocolPages = Heftung.ItemCollection.Cast<CPage>().Where(c => !string.IsNullOrWhiteSpace(c.Data.ORGINAL)).ToArray();
                        if (originProtocolPages.Length > 0 && _bExportWithOrigins)
                        {
                            sOriginFolder = Path.Combine(_ExportDir, sFolderName, "Origins");
                            if(!Directory.Exists(sOriginFolder))
                            {
                                Directory.CreateDirectory(sOriginFolder);
                            }
                        }
                        
                        // True when the first page's file has an XML extension and GetXInvoiceType
                        // recognises it as an electronic invoice; such documents take the per-file
                        // branch whatever the output type.
                        bool bIsExportMultiPageTiff = false;
                        if (Heftung.ItemCollection.Count > 0 && (Heftung.ItemCollection[0] as CPage).DocFile != null && (Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
                        {
                            bIsExportMultiPageTiff = CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != CHelpers.XRECHNUNG_TYPE.UNKNOWN;
                        }

                        // Per-file branch: used for DEFAULT output, for documents without pages
                        // and for recognised XML invoices. Every page contributes its document
                        // file and, when present, thumbnail, full text, annotation, branding view
                        // and origin.
                        if (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0 || bIsExportMultiPageTiff) // Originalexport
                        {
                            foreach (CPage page in Heftung.ItemCollection)
                            {
                                // The page union is needed only for the branding render of this
                                // page.
                                PAGE_UNION page_union = page.GetAs_PAGE_UNION();

                                DsXMLExport5.FILESRow rowFile = ds.FILES.NewFILESRow();
                                // File rows keep the stored file's SYS_ID, MD5, creation data and
                                // page position; ART holds the DOK_ART value as an integer.
                                rowFile.SYS_ID = page.DocFile.Data.SYS_ID;
                                rowFile.DOCUMENTSRow = rowDoc;
                                rowFile.ART = (int)DOK_ART.DOC_FILE;
                                rowFile.MD5 = page.DocFile.Data.MD5;
                                rowFile.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                rowFile.FILESIZE = page.DocFile.Data.FILESIZE;
                                rowFile.ERSTELLER = page.DocFile.Data.ERSTELLER;
                                rowFile.SEITENNR = page.Data.POS;

                                // GetFile produces the page file in Exportfiles, which is then
                                // renamed to a new uppercase GUID keeping the extension, for
                                // example ".TIF"; DATEINAME holds the full path after the move.
                                FileInfo fi = page.DocFile.GetFile(sTempFolder);

                                string sExtension = fi.Extension;
                                string sDocGuid = Guid.NewGuid().ToString("N").ToUpper();
                                string sDestFile = System.IO.Path.Combine(sTempFolder, sDocGuid + sExtension);

                                fi.MoveTo(sDestFile);
                                
                                if (fi != null)
                                {
                                    rowFile.DATEINAME = fi.FullName;
                                    // Every produced file is tracked so that a failed document can
                                    // delete it again.
                                    lFilesCreatedSoFar.Add(fi.FullName);
                                    lFileRows.Add(rowFile);
                                }
                                else
                                {
                                    bOk = false;
                                    break;
                                }

                                // Branding views are rendered only for picture pages; a failed
                                // render throws, which the outer catch turns into a failed
                                // document whose files are deleted.
                                if (this._bExportWithAnnoBranding && CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                                {
                                    string sSysID = Guid.NewGuid().ToString("N").ToUpper();
                                    string sDestFolder = System.IO.Path.Combine(sTempFolder, sSysID);
                                    // ChangeExtension on the extensionless GUID path appends
                                    // ".TIF", giving "<Exportfiles>\<GUID>.TIF".
                                    string sOutFile = System.IO.Path.ChangeExtension(sDestFolder, "TIF");
                                    EXPORT_FILE_INFO efi;
                                    SINGLE_FILE_FORMAT single = SINGLE_FILE_FORMAT.TIF;
                                    if (CreateViewExportFile(page_union, DOK_ART.DOC_ANN_BRANDING_VIEW, sOutFile, single, out efi, Heftung.SystemContext))
                                    {
                                        rowFile = ds.FILES.NewFILESRow();
                                        rowFile.SYS_ID = sSysID;
                                        rowFile.DOCUMENTSRow = rowDoc;
                                        rowFile.ART = (int)DOK_ART.DOC_ANN_BRANDING_VIEW;
                                        rowFile.MD5 = efi.MD5;
                                        rowFile.ERSTELLT = efi.ERSTELLT;
                                        rowFile.FILESIZE = efi.FILESIZE;
                                        rowFile.ERSTELLER = _UserContext.Data.StrKuerzel;
                                        rowFile.SEITENNR = page.Data.POS;
                                        rowFile.DATEINAME = sOutFile;
                                        lFilesCreatedSoFar.Add(sOutFile);
                                        lFileRows.Add(rowFile);
                                    }
                                    else
                                    {
                                        throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                    }

                                }

                                // Thumbnails are exported only when both SYS_ID and DATEINAME are
                                // set, with the same GUID renaming and tracking as the document
                                // file.
                                if (page.ThumbFile != null && !string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
                                {
                                    rowFile = ds.FILES.NewFILESRow();
                                    rowFile.SYS_ID = page.ThumbFile.Data.SYS_ID;
                                    rowFile.DOCUMENTSRow = rowDoc;
                                    rowFile.ART = (int)DOK_ART.DOC_THUMB;
                                    rowFile.MD5 = page.ThumbFile.Data.MD5;
                                    rowFile.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
                                    rowFile.FILESIZE = page.ThumbFile.Data.FILESIZE;
                                    rowFile.ERSTELLER = page.ThumbFile.Data.ERSTELLER;
                                    rowFile.SEITENNR = page.Data.POS;

                                    FileInfo fi1 = page.ThumbFile.GetFile(sTempFolder);

                                    sExtension = fi1.Extension;
                                    sDocGuid = Guid.NewGuid().ToString("N").ToUpper();
                                    sDestFile = System.IO.Path.Combine(sTempFolder, sDocGuid + sExtension);

                                    fi1.MoveTo(sDestFile);
                                    
                                    if (fi1 != null)
                                    {
                                        rowFile.DATEINAME = fi1.FullName;
                                        lFilesCreatedSoFar.Add(fi1.FullName);
                                        lFileRows.Add(rowFile);
                                    }
                                    else
                                    {
                                        bOk = false;
                                        break;
                                    }
                                }

                                // Full-text files follow the same rule: exported only with SYS_ID
                                // and DATEINAME set, renamed to a GUID and tracked.
                                if (page.FullTextFile != null && !string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
                                {
                                    rowFile = ds.FILES.NewFILESRow();
                                    rowFile.SYS_ID = page.FullTextFile.Data.SYS_ID;
                                    rowFile.DOCUMENTSRow = rowDoc;
                                    rowFile.ART = (int)DOK_ART.DOC_FULLTEXT;
                                    rowFile.MD5 = page.FullTextFile.Data.MD5;
                                    rowFile.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                                    rowFile.FILESIZE = page.FullTextFile.Data.FILESIZE;
                                    rowFile.ERSTELLER = page.FullTextFile.Data.ERSTELLER;
                                    rowFile.SEITENNR = page.Data.POS;
                                    
                                    FileInfo fi2 = page.FullTextFile.GetFile(sTempFolder);

                                    sExtension = fi2.Extension;
                                    sDocGuid = Guid.NewGuid().ToString("N").ToUpper();
                                    sDestFile = System.IO.Path.Combine(sTempFolder, sDocGuid + sExtension);

                                    fi2.MoveTo(sDestFile);

                                    if (fi2 != null)
                                    {
                                        rowFile.DATEINAME = fi2.FullName;
                                        lFilesCreatedSoFar.Add(fi2.FullName);
                                        lFileRows.Add(rowFile);
                                    }
                                    else
                                    {
                                        bOk = false;
                                        break;
                                    }
                                }

                                // Annotation files follow the same rule and are stored with ART
                                // DOC_ANN.
                                if (page.AnnoFile != null && !string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
                                {
                                    rowFile = ds.FILES.NewFILESRow();
                                    rowFile.SYS_ID = page.AnnoFile.Data.SYS_ID;
                                    rowFile.DOCUMENTSRow = rowDoc;
                                    rowFile.ART = (int)DOK_ART.DOC_ANN;
                                    rowFile.MD5 = page.AnnoFile.Data.MD5;
                                    rowFile.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                                    rowFile.FILESIZE = page.AnnoFile.Data.FILESIZE;
                                    rowFile.ERSTELLER = page.AnnoFile.Data.ERSTELLER;
                                    rowFile.SEITENNR = page.Data.POS;

                                    FileInfo fi3 = page.AnnoFile.GetFile(sTempFolder);

                                    sExtension = fi3.Extension;
                                    sDocGuid = Guid.NewGuid().ToString("N").ToUpper();
                                    sDestFile = System.IO.Path.Combine(sTempFolder, sDocGuid + sExtension);

                                    fi3.MoveTo(sDestFile);
                                    
                                    if (fi3 != null)
                                    {
                                        rowFile.DATEINAME = fi3.FullName;
                                        lFilesCreatedSoFar.Add(fi3.FullName);
                                        lFileRows.Add(rowFile);
                                    }
                                    else
                                    {
                                        bOk = false;
                                        break;
                                    }
                                }
                                    // 10.05.2021 jetzt wird zusätzlich das "_bExportWithOrigins" abgefragt, nur dann exportieren
                                    if (_bExportWithOrigins)
                                    {
                                        // The origin path is resolved from page.Data.ORGINAL via
                                        // CSysOrigin; the file is hashed, then moved (not copied)
                                        // into Origins under the row's SYS_ID plus extension, and
                                        // origin.Clean runs afterwards.
                                        if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                        {
                                            CSysOrigin origin = new CSysOrigin(null);
                                            string sFileOrigin = origin.GetOriginFilePath(page.Data.ORGINAL);
                                            System.IO.FileInfo fiOrigin = null;
                                            try
                                            {
                                                fiOrigin = new System.IO.FileInfo(sFileOrigin);
                                            }
                                            catch (System.Exception)
                                            {
                                                bOk = false;
                                                break;
                                            }

                                            rowFile = ds.FILES.NewFILESRow();
                                            // SYS_ID here is a lowercase 32-character hex GUID,
                                            // unlike the uppercase names used for page files, and
                                            // it doubles as the origin file's name.
                                            rowFile.SYS_ID = System.Guid.NewGuid().ToString("N");
                                            rowFile.DOCUMENTSRow = rowDoc;
                                            rowFile.ART = (int)DOK_ART.DOC_PROTOCOL;
                                            rowFile.MD5 = CHelpers.ComputeHash(fiOrigin.FullName);
                                            // Origin rows take their creation time from the page's
                                            // document file and the creator "SU"; size and MD5
                                            // come from the origin file itself.
                                            rowFile.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                            rowFile.FILESIZE = fiOrigin.Length;
                                            rowFile.ERSTELLER = "SU"; // Systemuser
                                            rowFile.SEITENNR = page.Data.POS;

                                            sExtension = fiOrigin.Extension;
                                            string sDocGuid2 = System.Guid.NewGuid().ToString("N").ToUpper();
                                            string sDestFile2 = System.IO.Path.Combine(sOriginFolder, rowFile.SYS_ID + sExtension);
                                            fiOrigin.MoveTo(sDestFile2);
                                            if (fiOrigin != null)
                                            {
                                                rowFile.DATEINAME = fiOrigin.FullName;
                                                lFilesCreatedSoFar.Add(fiOrigin.FullName);
                                                lFileRows.Add(rowFile);
                                            }
                                            else
                                            {
                                                bOk = false;
                                                break;
                                            }
                                            origin.Clean();
                                        }
                                    }

                            } // Ende der Bearbeitung einzelner Dateien
                        }
                        else if (_fileOutType == ExtDmsOutFileType.PDF || _fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                        {
                            // Merged branch: every page file is fetched into the per-user temp
                            // directory, with paths kept in page order in sTiffPages; a page that
                            // cannot be fetched aborts the loop and fails the document.
                            List<PAGE_UNION> lPages = new List<PAGE_UNION>();
                            string[] sTiffPages = new string[Heftung.ItemCollection.Count];
                            for (int i = 0; i < Heftung.ItemCollection.Count; i++)
                            {
                                CPage page = Heftung.ItemCollection[i] as CPage;
                                PAGE_UNION page_union = page.GetAs_PAGE_UNION();
                                lPages.Add(page_union);

                                FileInfo fi = page.DocFile.GetFile(_diTempDir.FullName);
                                if (fi != null)
                                {
                                    lFilesCreatedSoFar.Add(fi.FullName); // 20200522: gegen festplattenüberlauf, so wird alles nach dem Export gelöscht
                                    sTiffPages[i] = fi.FullName;

                                    if (_bExportWithOrigins)
                                    {
                                        if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                        {
                                            CSysOrigin origin = new CSysOrigin(null);
                                            string sFileOrigin = origin.GetOriginFilePath(page.Data.ORGINAL);
                                            System.IO.FileInfo fiOrigin = null;
                                            try
                                            {
                                                fiOrigin = new System.IO.FileInfo(sFileOrigin);
                                            }
                                            catch (System.Exception)
                                            {
                                                bOk = false;
                                                break;
                                            }

                                            DsXMLExport5.FILESRow rowFile = ds.FILES.NewFILESRow();
                                            rowFile.SYS_ID = System.Guid.NewGuid().ToString("N");
                                            rowFile.DOCUMENTSRow = rowDoc;
                                            rowFile.ART = (int)DOK_ART.DOC_PROTOCOL;
                                            rowFile.MD5 = CHelpers.ComputeHash(fiOrigin.FullName);
                                            rowFile.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                            rowFile.FILESIZE = fiOrigin.Length;
                                            rowFile.ERSTELLER = "SU"; // Systemuser
                                            rowFile.SEITENNR = page.Data.POS;

                                            string sExtension = fiOrigin.Extension;
                                            string sDocGuid2 = System.Guid.NewGuid().ToString("N").ToUpper();
                                            string sDestFile2 = System.IO.Path.Combine(sOriginFolder, rowFile.SYS_ID + sExtension);
                                            fiOrigin.MoveTo(sDestFile2);
                                        
                                            if (fiOrigin != null)
                                            {
                                                rowFile.DATEINAME = fiOrigin.FullName;
                                                lFilesCreatedSoFar.Add(fiOrigin.FullName);
                                                lFileRows.Add(rowFile);
                                            }
                                            else
                                            {
                                                bOk = false;
                                                break;
                                            }

                                            origin.Clean();
                                        }
                                    }
                                }
                                else
                                {
                                    bOk = false;
                                    break;
                                }
                            }

                            // Pages are merged only when all were fetched; the created file
                            // replaces the single page files as one FILES row with page number 1.
                            if (bOk)
                            {
                                // Owner string passed to the PDF builder, built as "short name
                                // (full name)".
                                string sDokEigner = string.Format("{0} ({1})", _UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName);

                                // GetTempFileName creates an empty temp file that the converter
                                // fills; the result is copied into Exportfiles and the temp file
                                // is deleted in finally.
                                string spTmpFn = Path.GetTempFileName();
                                bool bPageCreated = false;
                                try
                                {
                                    string sExportFileExtension = string.Empty;
                                    if (_fileOutType == ExtDmsOutFileType.PDF)
                                    {
                                        // PDF output passes the language code "deu" and the
                                        // Res\Data folder under DEF_BIN to PDFHelper, together
                                        // with the document name, owner and parent name.
                                        string digByDataNeeded = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, @"Res\Data");
                                        bPageCreated = PDFHelper.CreateSearchablePDFfromTiff(
                                            sTiffPages, spTmpFn, "deu", digByDataNeeded, Heftung.Name, sDokEigner, Heftung.Parent.Name, "", sDokEigner, _UserContext.Data.SystemContext, null );
                                        sExportFileExtension = "PDF";
                                    }
                                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                    {
                                        // Multi-page TIFF output succeeds only when GdPicture
                                        // reports status OK.
                                        GdPicture.GdPictureStatus status = ImageHelper.ConvertToMultiTiff(sTiffPages, spTmpFn);
                                        bPageCreated = status == GdPicture.GdPictureStatus.OK;
                                        sExportFileExtension = "TIF";
                                    }

                                    if (bPageCreated)
                                    {
                                        lFilesCreatedSoFar.Add(spTmpFn);

                                        string sSysID = Guid.NewGuid().ToString("N"); // 06.09.2018 - nur Dateiname nicht Pfad
                                        string sDestFolder = System.IO.Path.Combine(sTempFolder, sSysID + "." + sExportFileExtension);
                                        // The merged file is copied to "<Exportfiles>\<lowercase
                                        // GUID>.PDF" or ".TIF"; the same GUID becomes the row's
                                        // SYS_ID.
                                        File.Copy(spTmpFn, sDestFolder, true);

                                        FileInfo fiTemp = new FileInfo(sDestFolder);

                                        if (fiTemp != null)
                                        {
                                            // After the copy, the per-page temp files are deleted;
                                            // errors there are ignored.
                                            foreach (string s in sTiffPages)
                                            {
                                                if (File.Exists(s))
                                                {
                                                    try
                                                    {
                                                        File.Delete(s);
                                                    }
                                                    catch (Exception) { }
                                                }
                                            }

                                            DsXMLExport5.FILESRow rowFile = ds.FILES.NewFILESRow();
                                            rowFile.SYS_ID = sSysID;
                                            rowFile.DOCUMENTSRow = rowDoc;
                                            rowFile.ART = ((int)DOK_ART.DOC_FILE);
                                            // MD5 and size are computed from the copied file, and
                                            // the creation time is its last write time.
                                            rowFile.MD5 = CHelpers.ComputeHash(fiTemp.FullName);
                                            rowFile.ERSTELLT = fiTemp.LastWriteTime;
                                            rowFile.FILESIZE = fiTemp.Length;
                                            rowFile.ERSTELLER = _UserContext.Data.StrKuerzel;
                                            rowFile.SEITENNR = 1;
                                            rowFile.DATEINAME = fiTemp.FullName;
                                            lFileRows.Add(rowFile);
                                        }
                                        else
                                            bPageCreated = false;
                                    }

                                }
                                catch (Exception xcp)
                                {
                                    // Any exception shows a message box and marks the merge as
                                    // failed.
                                    System.Windows.Forms.MessageBox.Show(xcp.Message);
                                    bPageCreated = false;
                                }
                                finally
                                {
                                    try
                                    {
                                        if (File.Exists(spTmpFn))
                                            File.Delete(spTmpFn);
                                    }
                                    catch (Exception) { }
                                }

                                // The document's result follows the merge result, so a failed
                                // conversion fails the whole document.
                                bOk = bPageCreated;
                            }

                            // With branding on, one annotated container of all pages is rendered
                            // into Exportfiles using the scratch folder; its ART comes from the
                            // returned file info, and any failure appends a message naming the
                            // document GUID and fails the document.
                            if (bOk && _bExportWithAnnoBranding)
                            {
                                CONTAINER_FILE_FORMAT? containerFormat = null;
                                try
                                {
                                    string sSysID = Guid.NewGuid().ToString("N").ToUpper();
                                    string sDestFolder = System.IO.Path.Combine(sTempFolder, sSysID);
                                    string sOutFileWithExt = sDestFolder;
                                    if (_fileOutType == ExtDmsOutFileType.PDF)
                                    {
                                        containerFormat = CONTAINER_FILE_FORMAT.PDF;
                                        sOutFileWithExt = System.IO.Path.ChangeExtension(sOutFileWithExt, "PDF");
                                    }
                                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                    {
                                        containerFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
                                        sOutFileWithExt = System.IO.Path.ChangeExtension(sOutFileWithExt, "TIF");
                                    }

                                    if (containerFormat.HasValue)
                                    {
                                        EXPORT_FILE_INFO efi;
                                        if (CreateViewExportFile(lPages.ToArray(), DOK_ART.DOC_ANN_BRANDING_VIEW, sFolderNameOrigin, sOutFileWithExt, _UserContext, containerFormat.Value, out efi))
                                        {
                                            DsXMLExport5.FILESRow rowFile = ds.FILES.NewFILESRow();
                                            rowFile.SYS_ID = sSysID;
                                            rowFile.DOCUMENTSRow = rowDoc;
                                            rowFile.ART = (int)efi.ART;
                                            rowFile.MD5 = efi.MD5;
                                            rowFile.ERSTELLT = efi.ERSTELLT;
                                            rowFile.FILESIZE = efi.FILESIZE;
                                            rowFile.ERSTELLER = _UserContext.Data.StrKuerzel;
                                            rowFile.SEITENNR = 1;
                                            rowFile.DATEINAME = sOutFileWithExt;
                                            lFilesCreatedSoFar.Add(sOutFileWithExt);
                                            lFileRows.Add(rowFile);
                                        }
                                        else
                                        {
                                            throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
                                        }
                                    }
                                }
                                catch (Exception xcp)
                                {
                                    this._sLastErrorMessage += string.Format(
                                        "{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}",
                                        Heftung.Guid, System.Environment.NewLine, xcp.Message);
                                    bOk = false;
                                }
                            }
                        }
                        else
                            bOk = false;

                        try
                        {
                            // Deletes the per-document scratch folder with its content; a failure
                            // only appends a message and does not fail the document.
                            Directory.Delete(sFolderNameOrigin, true);
                        }
                        catch (Exception xcp)
                        {
                            _sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", 
                                sFolderNameOrigin, Environment.NewLine, xcp.Message);
                        }


                    } // export v. physischen Seiten
                    // The DMS notes of the document are looked up by HEFT_ID; on error the history
                    // column stays unset.
                    UAManagement.StringResult historyResult = GetDMS_AnmerkungenByDocUid(rowDoc.HEFT_ID, this._SystemContext, oc);
                    if(historyResult.Error == null)
                    {
                        rowDoc.DMS_HISTORY = historyResult.Result;
                    }
                } // using (OdbcConnection oc)..
            }
            catch (Exception xcp)
            {
                // Any exception in the document block appends its message and fails the document;
                // finally closes the connection whichever path was taken.
                _sLastErrorMessage += xcp.Message;
                bOk = false;
            }
            finally
            {
                if (oc != null)
                {
                    oc.Close();
                    oc.Dispose();
                }
            }


            // Commit: the document row is added first, then Main before its splits, so every child
            // finds its parent already in the DataSet.
            if (bOk) {
                ds.DOCUMENTS.AddDOCUMENTSRow(rowDoc);
                
                if(bIsRechnung)
                {
                    ds.Main.AddMainRow(rowMain);
                    foreach (DsXMLExport5.SplitRow rowSplit in lSplitRows)
                    {
                        ds.Split.AddSplitRow(rowSplit);
                    }
                    // Noted ledger accounts become KONTEN rows; duplicates across all documents of
                    // the run are filtered by KANZLEI, BETRIEBNR and NR.
                    foreach (CSachkonto konto in lSachKonten)
                    {
                        DsXMLExport5.KONTENRow rowKonto = ds.KONTEN.NewKONTENRow();
                        rowKonto.KANZLEI = konto.Kanzlei;
                        rowKonto.BETRIEBNR = konto.BetriebsNr;
                        rowKonto.NR = konto.Nr;
                        rowKonto.BESCHREIBUNG = konto.StrBeschreibung;
                        rowKonto.KST = konto.KST;
                        rowKonto.KTR = konto.KTR;
                        // added 05.02.2015, dieser select durfte nicht über die Linq ausgeführt werden
                        System.Data.DataRow[] rows = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", rowKonto.KANZLEI, rowKonto.BETRIEBNR, rowKonto.NR));
                        // Only the first occurrence is inserted together with its sub-accounts.
                        // Example: account 4400 first exported with sub-account 1 keeps only that
                        // sub-account, even if a later document notes 4400 with sub-account 2.
                        if (rows.Length == 0)
                        {
                            ds.KONTEN.AddKONTENRow(rowKonto);
                            if (konto.Unterkonten != null && konto.Unterkonten.Length > 0)
                            {
                                foreach (UAManagement.Fibu.UKNRInfo ukInfo in konto.Unterkonten)
                                {
                                    DsXMLExport5.UNTERKONTENRow rowUKonto = ds.UNTERKONTEN.NewUNTERKONTENRow();
                                    // Sub-account rows are linked to their parent account row so
                                    // they nest under it in the XML.
                                    rowUKonto.KONTENRowParent = rowKonto;
                                    rowUKonto.KANZLEI = ukInfo.KANZLEI;
                                    rowUKonto.BETRIEBNR = ukInfo.BETRIEBNR;
                                    rowUKonto.SK_NR = ukInfo.SK_NR;
                                    rowUKonto.UKNR = ukInfo.UKNR;
                                    rowUKonto.BESCHREIBUNG = ukInfo.BEZEICHNUNG;
                                    ds.UNTERKONTEN.AddUNTERKONTENRow(rowUKonto);
                                }
                            }
                        }
                    }
                    foreach (DsXMLExport5.PERSONENKONTENRow rowPersKonto in lPersKontRows)
                    {
                        // Personal accounts are deduplicated by KANZLEI, BETRIEBNR, NR and SA, so
                        // the same number may appear once per account type.
                        DataRow[] rows = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}",
                            rowPersKonto.KANZLEI, rowPersKonto.BETRIEBNR, rowPersKonto.NR, rowPersKonto.SA));
                        if (rows.Length == 0) // Doppelte Lieferanten eines Stapels werden ausgelassen.
                            ds.PERSONENKONTEN.AddPERSONENKONTENRow(rowPersKonto);
                    }
                }

                // Goods-receipt import rows are added before correction rows; both point to the
                // same document row.
                foreach (DsXMLExport5.WARENEINGANGRow row in lWEImportRows) 
                {
                    ds.WARENEINGANG.AddWARENEINGANGRow(row);
                }
                
                foreach (DsXMLExport5.WARENEINGANGRow row in lWARENKOrreFileRows) 
                {
                    ds.WARENEINGANG.AddWARENEINGANGRow(row);
                }
                
                // Index and file rows are added last, after the booking data.
                foreach (DsXMLExport5.INDEXRow row in lIndexRows)
                {
                    ds.INDEX.AddINDEXRow(row);
                }

                foreach (DsXMLExport5.FILESRow row in lFileRows)
                {
                    ds.FILES.AddFILESRow(row);
                }

                // With state handling on, NONE is first raised to NOT_EXPORTED, then the mode's
                // flag is combined bitwise with the current state and the export date is stored as
                // yyyy-MM-dd.
                if (_bSetDocState)
                {
                    DocState ds1 = new DocState();
                    if (Heftung.ExportStatus == ExportingState.NONE)
                        Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

                    // FIBU mode adds FIBU_EXPORTED and leaves the editing state untouched.
                    if (_ignoreSignallightStateOnXMLExport)
                    {
                        ds1.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;
                        docIndex.SetIndexField("FIBU-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                    }
                    else
                    {
                        // DMS mode adds DMS_EXPORTED and locks the document for editing.
                        ds1.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                        docIndex.SetIndexField("DMS-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                        ds1.EditingState = EditingState.LOCKED;
                    }
                    // The index with the export-date field is saved before the new state is
                    // assigned to the document.
                    docIndex.SaveToDB(_SystemContext);
                    Heftung.DocumentState = ds1;
                }
                // Every committed document is recorded, even when state handling is off, so Close
                // can walk it after a failed write.
                this._lExportedDocs.Add(Heftung);
            }
            else
            {
                // Liste Dateien und lösche diese
                foreach (string file in lFilesCreatedSoFar)
                {
                    // A failed document deletes each file produced for it so far; missing files
                    // are skipped and delete errors ignored.
                    if (File.Exists(file))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception) { }
                    }
                }
            }
            
            // Outside a folder entry each document forms its own run: Close writes the XML now and
            // the next call opens a new file, for example Export_0001.xml. A failed Close returns
            // false before the counter is raised.
            if (!this.bIsFolderEntry)
            {
                base.bIsOpen = false;
                if (!this.Close())
                    return false;
            }

            // Only successfully exported documents raise the counter reported by GetReport.
            if (bOk)
                this.nExportedDocCounter++;
            return (bOk);
        }

        /// <summary>
        /// Looks the account number up as a personal account three times, with type codes 2, 1 and
        /// 0, and returns one PERSONENKONTEN row per account found in that order; an empty array
        /// means none was found. Each lookup fails on its own and just leaves its slot null.
        /// </summary>
        private DsXMLExport5.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport5 ds, long nLiefKontoNr)
        {
            List<DsXMLExport5.PERSONENKONTENRow> lRows = new List<DsXMLExport5.PERSONENKONTENRow>();
            List<CPersonenkonto> konten = new List<CPersonenkonto>();
            CPersonenkonto krdConto = null;
            CPersonenkonto debConto = null;
            CPersonenkonto othConto = null;

            using (OdbcConnection oc = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    // A failed open is swallowed; the lookups below then run on the unopened
                    // connection and fall into their own catch blocks.
                    oc.Open();
                }
                catch
                {
                    krdConto = null;
                    debConto = null;
                    othConto = null;
                }
                try
                {
                    UAManagement.Fibu.PersonenKontoInfo info2 = UAManagement.Fibu.PersonenKonto.GetById(
                    _MandantenContext.Data.MandantNr,
                    _MandantenContext.Data.Kanzlei,
                    (int)_SystemContext.Data.Fibu,
                    _MandantenContext.Data.GlbBetriebNr,
                    nLiefKontoNr,
                    2, oc, false);
                    krdConto = CKonten.ToPersonenKontoInfo(info2, oc);
                }
                catch
                {
                    krdConto = null;
                }
                try
                {

                    UAManagement.Fibu.PersonenKontoInfo info1 = UAManagement.Fibu.PersonenKonto.GetById(
                        _MandantenContext.Data.MandantNr,
                        _MandantenContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu,
                        _MandantenContext.Data.GlbBetriebNr,
                        nLiefKontoNr,
                        1, oc, false);
                    debConto = CKonten.ToPersonenKontoInfo(info1, oc);
                }
                catch
                {
                    debConto = null;
                }
                try
                {
                    UAManagement.Fibu.PersonenKontoInfo info0 = UAManagement.Fibu.PersonenKonto.GetById(
                        _MandantenContext.Data.MandantNr,
                        _MandantenContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu,
                        _MandantenContext.Data.GlbBetriebNr,
                        nLiefKontoNr,
                        0, oc, false);
                    othConto = CKonten.ToPersonenKontoInfo(info0, oc);
                }
                catch
                {
                    othConto = null;
                }
            }
            // Found accounts are collected in the order 2, 1, 0, which fixes the row order in the
            // result.
            if (krdConto != null) konten.Add(krdConto);
            if (debConto != null) konten.Add(debConto);
            if (othConto != null) konten.Add(othConto);

            foreach (CPersonenkonto konto in konten)
            {
                DsXMLExport5.PERSONENKONTENRow row = ds.PERSONENKONTEN.NewPERSONENKONTENRow();

                row.KANZLEI = konto.Kanzlei;
                row.BETRIEBNR = konto.BetriebsNr;
                // NR is the requested account number, not a value read from the found account.
                row.NR = nLiefKontoNr;
                // SA holds the account type as an integer, which is what lets the duplicate check
                // in ExpDocument keep one row per type.
                row.SA = (int)konto.SA;
                row.BEZEICHNUNG = konto.Bezeichung;
                row.U_ST_ID = konto.U_ST_ID;
                row.STEUERNR = konto.STEUERNR;
                row.KOSTMENGE = konto.KOST_WERT;
                row.NZT = konto.NZT;
                row.ZKZ = konto.ZKZ;
                row.SP = konto.SP;
                row.ST = konto.ST;
                row.MKZ = konto.MKZ;
                row.BANKKONTO = konto.BANKKONTO;
                row.BLZ = konto.BLZ;
                row.BANKKONTO2 = konto.BANKKONTO2;
                row.BLZ2 = konto.BLZ2;
                row.IBAN = konto.IBAN;
                row.IBAN2 = konto.IBAN2;
                row.STRASSE = konto.Kontakt.Strasse;
                // TryParse leaves 0 when the postal code does not parse, so "D-12345" becomes 0
                // and "01234" becomes 1234.
                int nOut = 0;
                int.TryParse(konto.Kontakt.PLZ_AN, out nOut);
                row.PLZ = Convert.ToInt32(nOut);
                row.ORT = konto.Kontakt.Ort;
                row.POSTFACH = konto.Kontakt.Postfach;
                row.LAND = konto.Kontakt.Land;
                row.TEL1 = konto.Kontakt.Tel1;
                row.TEL2 = konto.Kontakt.Tel2;
                row.FAX = konto.Kontakt.Fax;
                row.EMAIL = konto.Kontakt.EMail;

                row.KUNDENNR = konto.KundenNr;
                row.FIRMENBEZ = konto.FirmenBez;
                row.MND_NAME = konto.MND_NAME;
                row.MND_STRASSE = konto.MND_STRASSE;
                row.MND_PLZ = UAManagement.Helpers.CHelpFunctions.CovertStrPLZ(konto.MND_PLZ_AN);
                row.MND_ORT = konto.MND_ORT;
                row.MND_POSTFACH = konto.MND_POSTFACH;
                row.MND_13B = konto.MND_13B;
                row.MND_RNR_MUSTER = konto.MND_RNR_MUSTER;
                row.MND_EU = konto.MND_EU;
                row.BIC1 = konto.BIC1;
                row.BIC2 = konto.BIC2;
                // Cost centres are filled only when the account has a standard assignment.
                if (konto.StandardKontierung != null)
                {
                    row.KOST_1 = konto.StandardKontierung.Kost_1;
                    row.KOST_2 = konto.StandardKontierung.Kost_2;
                }
                lRows.Add(row);
            }

            return lRows.ToArray();
        }

        /* ************ Hilfsmethoden ******************* */

        private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<CSachkonto> lSachKonten)
        {
            // Notes a ledger account in lSachKonten for the KONTEN export, deduplicated by number,
            // Kanzlei and BETRIEBNR. Numbers of 0 or below are ignored, and a failed lookup adds
            // nothing. nUnterKonto -1 means no sub-account; otherwise only the matching
            // sub-account is kept, not all of the account's sub-accounts.
            if(!(nKontoNr > 0)) return;

            CSachkonto sKonto = null;

            // Each call opens its own connection; an open failure is swallowed and the lookup then
            // fails into the empty catch, leaving nothing noted.
            using (OdbcConnection oc = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    oc.Open();
                }
                catch
                {
                }

                try
                {
                    // The account is read for the current mandant, Kanzlei, accounting system and
                    // BETRIEBNR; cost centre and cost unit come from here.
                    UAManagement.Fibu.SachKontoInfo info = UAManagement.Fibu.SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu,
                    _MandantenContext.Data.GlbBetriebNr, nKontoNr, oc);
                    sKonto = new CSachkonto
                    {
                        Nr = info.NR,
                        MandNr = info.MANDNR,
                        Kanzlei = info.KANZLEI,
                        BetriebsNr = info.BETRIEBNR,
                        Fibu = info.FIBU,
                        KST = info.KST, // 18.12.2014 -  immer wichtig, aber erst hier, similar: KTR
                        KTR = info.KTR,
                        StrBeschreibung = info.BEZEICHNUNG
                    };

                    // The full sub-account list is kept only temporarily to pick the requested
                    // entry below.
                    if (info.Unterkonten != null && info.Unterkonten.Length > 0)
                    {
                        sKonto.Unterkonten = info.Unterkonten.ToArray();
                    }
                }
                catch
                {
                }
            }

            if (sKonto != null)
            {
                // falls vorhanden
                CSachkonto konto = lSachKonten.FirstOrDefault(f => f.Nr == sKonto.Nr && f.Kanzlei == sKonto.Kanzlei && f.BetriebsNr == sKonto.BetriebsNr);
                // First occurrence: a new entry is added whose sub-account list holds just the
                // requested sub-account, or no list when none was requested or found.
                if (konto == null)
                {
                    CSachkonto key = new CSachkonto
                    {
                        Nr = sKonto.Nr,
                        MandNr = sKonto.MandNr,
                        Kanzlei = sKonto.Kanzlei,
                        BetriebsNr = sKonto.BetriebsNr,
                        Fibu = sKonto.Fibu,
                        KST = sKonto.KST,
                        KTR = sKonto.KTR,
                        StrBeschreibung = sKonto.StrBeschreibung
                    };
                    // Example: noting 4400 with sub-account 3 when 4400 has sub-accounts 1, 2 and
                    // 3 stores 4400 with only sub-account 3.
                    if (nUnterKonto != -1 && sKonto.Unterkonten != null && sKonto.Unterkonten.Length > 0)
                    {
                        UAManagement.Fibu.UKNRInfo info2 = sKonto.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                        if (info2 != null)
                        {
                            UAManagement.Fibu.UKNRInfo info3 = new UAManagement.Fibu.UKNRInfo
                            {
                                MANDNR = info2.MANDNR,
                                KANZLEI = info2.KANZLEI,
                                BETRIEBNR = info2.BETRIEBNR,
                                FIBU = info2.FIBU,
                                SK_NR = info2.SK_NR,
                                UKNR = info2.UKNR,
                                BEZEICHNUNG = info2.BEZEICHNUNG
                            };
                            key.Unterkonten = new UAManagement.Fibu.UKNRInfo[] { info3 };
                        }
                    }
                    lSachKonten.Add(key);
                }
                else
                {
                    if (nUnterKonto != -1 && sKonto.Unterkonten != null && sKonto.Unterkonten.Length > 0)
                    {
                        UAManagement.Fibu.UKNRInfo info4 = sKonto.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                        if (info4 != null)
                        {
                            // When the existing entry already has sub-accounts, the requested one
                            // is appended unless an entry with that UKNR is already there.
                            // Example: 4400 noted with 1, then with 2, then with 1 again ends with
                            // sub-accounts 1 and 2.
                            if (konto.Unterkonten != null && konto.Unterkonten.Length > 0)
                            {
                                UAManagement.Fibu.UKNRInfo info5 = konto.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                                if (info5 == null)
                                {
                                    List<UAManagement.Fibu.UKNRInfo> list = konto.Unterkonten.ToList();
                                    UAManagement.Fibu.UKNRInfo info6 = new UAManagement.Fibu.UKNRInfo
                                    {
                                        MANDNR = info4.MANDNR,
                                        KANZLEI = info4.KANZLEI,
                                        BETRIEBNR = info4.BETRIEBNR,
                                        FIBU = info4.FIBU,
                                        SK_NR = info4.SK_NR,
                                        UKNR = info4.UKNR,
                                        BEZEICHNUNG = info4.BEZEICHNUNG
                                    };
                                    list.Add(info4);
                                    konto.Unterkonten = list.ToArray();
                                }
                            }
                            else
                            {
                                List<UAManagement.Fibu.UKNRInfo> list = konto.Unterkonten.ToList();
                                UAManagement.Fibu.UKNRInfo info7 = new UAManagement.Fibu.UKNRInfo
                                {
                                    MANDNR = info4.MANDNR,
                                    KANZLEI = info4.KANZLEI,
                                    BETRIEBNR = info4.BETRIEBNR,
                                    FIBU = info4.FIBU,
                                    SK_NR = info4.SK_NR,
                                    UKNR = info4.UKNR,
                                    BEZEICHNUNG = info4.BEZEICHNUNG
                                };
                                konto.Unterkonten = new UAManagement.Fibu.UKNRInfo[] { info7 };
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Summary text built from the exported count and the to-export count; both counters are
        /// kept outside this class's code except the increment in ExpDocument.
        /// </summary>
        public string GetReport()
        {
            return string.Format("Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter.ToString(), nToExpotedDocCounter.ToString());
        }

        #region File-Export Methoden
        /// <summary>
        /// Renders one page into a single-file view such as a TIF. The source paths are picked by
        /// DOK_ART: document file, thumbnail, or document plus annotation for the branding view.
        /// Any other kind returns false with default file info; on success the info is built from
        /// the written file.
        /// </summary>
        private bool CreateViewExportFile(PAGE_UNION page, DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, CSystemContext sysContext)
        {
            bool bResult = false;
            outFileInfo = default(EXPORT_FILE_INFO);

            bool bUseAnno = false;
            string sRawFile = "";
            string sAnnonFile = "";
            switch (docArt)
            {
                case DOK_ART.DOC_FILE:
                case DOK_ART.DOC_FILE_DEBUG:
                    sRawFile = page.fDocFile.strPath;
                    break;
                case DOK_ART.DOC_THUMB:
                case DOK_ART.DOC_TEMPORARY:
                    sRawFile = page.fThumbFile.strPath;
                    break;
                // Only the branding view combines the annotation file with the document file.
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    sRawFile = page.fDocFile.strPath;
                    sAnnonFile = page.fAnnoFile.strPath;
                    bUseAnno = true;
                    break;
                default:
                    return false;
            }

            outFileInfo = default(EXPORT_FILE_INFO);
            // The conversion result is kept as the return value; file info is built only when the
            // output file was written.
            if (bResult = ImageHelperAnnoSupport.Convert(sRawFile, sAnnonFile, outFileName, bUseAnno, outFileFormat, sysContext))
                outFileInfo = CExportDS.BuildExportFileInfo(outFileName, docArt);

            return bResult;
        }

        /// <summary>
        /// Renders all pages into one container file (PDF or multi-page TIF), using sTmpPath as
        /// working folder. Only the plain document and branding kinds are accepted, other kinds
        /// return false; on success the info is built from the written file.
        /// </summary>
        private bool CreateViewExportFile(PAGE_UNION[] pages, DOK_ART docArt, string sTmpPath, string outFileName, CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
        {
            bool bResult = false;
            outFileInfo = default(EXPORT_FILE_INFO);

            bool bUseAnno = false;
            switch (docArt)
            {
                case DOK_ART.DOC_FILE:
                case DOK_ART.DOC_FILE_DEBUG:
                    break;
                // The branding kind asks the converter to include annotations; the plain kinds
                // convert the pages without them.
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    bUseAnno = true;
                    break;
                default:
                    return false;
            }

            outFileInfo = default(EXPORT_FILE_INFO);
            if (bResult = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, bUseAnno, outFileFormat, userContext))
                outFileInfo = CExportDS.BuildExportFileInfo(outFileName, docArt);

            return bResult;
        }

        #endregion // File Export Methoden
    }
}
