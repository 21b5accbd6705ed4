/*
 * Exports archived documents (Heftung objects) into one XML file per export run. Each file is
 * built as a DsXMLExport7 typed DataSet and written together with its schema, optionally next to
 * the page, thumbnail, full-text, annotation and origin files placed in an Exportfiles folder.
 * Open prepares the directory, a free Export.xml name, a lock file and the client and user header
 * rows. ExpDocument opens lazily, collects every row for one document in local lists, and adds
 * them to the tables only if all steps succeeded. Close writes the XML, or deletes an empty file,
 * releases the lock and removes the temp directory. When bIsFolderEntry is false, ExpDocument
 * closes after each document, so every accepted document ends up in its own file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Data.Odbc;

using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Konten;

using UAManagement;
using UAManagement.Fibu;
using UAManagement.FENSAREX;
using UAManagement.Viewer;
using UAManagement.Wawi;

using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;

using common_cs;

using UAManagement.Logging;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Holds the state of one export file at a time, from Open to Close: the dataset, the two open
    /// streams, the list of documents whose state was changed, and an archivist remembered from
    /// SBA_ARCHIVAR entries. Because Open and Close are protected, callers drive everything through
    /// ExpDocument, which opens on first use. The properties below change how ExpDocument filters
    /// and marks documents. They should be set before the first ExpDocument call, since each
    /// document reads them as it is exported.
    /// </summary>
    public class CExportXMLAllV7 : CExportDS, IExportXml
    {
        #region Eigenschaften

        /// <summary>
        /// When false, ExpDocument skips documents whose signal light is not GREEN. Exported
        /// documents then get DMS_EXPORTED, a "DMS-Export am" index date and the LOCKED editing
        /// state. When true, every light state is accepted, and FIBU_EXPORTED plus a "FIBU-Export
        /// am" date are set instead, without locking. Close reads the same flag to decide which of
        /// the two marks to undo if writing the XML fails. It should therefore not change between
        /// ExpDocument and Close.
        /// </summary>
        public bool IgnoreSignallightStateOnXMLExport
        {
            get { return _ignoreSignallightStateOnXMLExport; }
            set { _ignoreSignallightStateOnXMLExport = value; }
        }

        /// <summary>
        /// When true, every page with a non-blank ORGINAL reference also gets its origin file moved
        /// into Exportfiles\Origins, listed as a DOC_ELECTRONIC_ORIGIN row. ExpDocument forces this
        /// off for the DMS module. The constructor does not set it, so it stays false unless a
        /// caller assigns it.
        /// </summary>
        public bool ExportWithOrigins
        {
            get { return _bExportWithOrigins; }
            set { _bExportWithOrigins = value; }
        }

        /// <summary>
        /// When true, annotations are burned into an extra export file. In the per-page layout this
        /// happens only for image pages, as one TIF per page. In the combined PDF or TIFF layout it
        /// is one container for the whole document. Forced off for the DMS module, and false unless
        /// a caller sets it.
        /// </summary>
        public bool ExportWithAnnoBranding
        {
            get { return _bExportWithAnnoBranding; }
            set { _bExportWithAnnoBranding = value; }
        }

        /// <summary>
        /// Target directory. Open rejects null, empty or exactly c:\, and stores the CleanPath
        /// result back here. ExpDocument also builds the shared Exportfiles subfolder from this
        /// value for every document, so it must not change while a file is open.
        /// </summary>
        public string ExportDir
        {
            get { return _ExportDir; }
            set { _ExportDir = value; }
        }

        /// <summary>
        /// Full path chosen by the most recent Open, for example &lt;ExportDir&gt;\Export_0002.xml.
        /// It is empty before the first Open. After a Close that found no accepted documents, it
        /// names a file that has already been deleted.
        /// </summary>
        public string ExportXmlFileName
        {
            get { return _ExportXmlFileName; }
        }

        /// <summary>
        /// When true, ExpDocument skips the whole file section. No Exportfiles folder is created,
        /// no FILES rows are added, and neither a per-document work folder nor any copying is used.
        /// Only the dataset rows describe the document.
        /// </summary>
        public bool OnlyXML
        {
            get { return _bOnlyXML; }
            set { _bOnlyXML = value; }
        }

        /// <summary>
        /// When true, documents already carrying DMS_EXPORTED or DMS_FIBU_EXPORTED are skipped as
        /// done. Accepted documents get a new DocState and an export date saved in their index.
        /// When false, neither the skip nor any state or date change happens, so the same document
        /// can be exported again.
        /// </summary>
        public bool SetDocState
        {
            get { return _bSetDocState; }
            set { _bSetDocState = value; }
        }
        #endregion
        #region Felder
        private bool _ignoreSignallightStateOnXMLExport = false;
        protected bool _bExportWithOrigins = false;
        protected bool _bExportWithAnnoBranding = false;
        protected string _ExportXmlFileName = "";
        /// <summary>
        /// External accounting link passed in by the caller. Open checks it when the client record
        /// is missing: a placeholder MANDANTEN row is written only if this is non-null. It is also
        /// handed to the account helpers.
        /// </summary>
        protected IExternFibu _externFibu = null;
        private bool _bOnlyXML = false;
        protected bool _bSetDocState = true;
        /// <summary>
        /// Chooses the file layout in ExpDocument. DEFAULT exports each page's files one by one.
        /// MULTI_TIFF and PDF merge all pages into one file. Any other value rejects the document.
        /// ExpDocument resets it to DEFAULT for the DMS module, and XML e-invoices take the
        /// per-page layout whatever it says.
        /// </summary>
        protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;
        protected CSystemContext _SystemContext = null;
        private CMandantContext _MandantenContext = null;
        private CUserContext _UserContext = null;
        /// <summary>
        /// Documents whose export was accepted in the current file. Open creates a new list for
        /// each file. Close walks it to take back export marks and index dates when writing the XML
        /// fails.
        /// </summary>
        protected List<CCapUDDocument> _lExportedDocs = null;
        /// <summary>
        /// Limit read once in the constructor. Open compares the number of .xml files in the export
        /// directory against it, after creating its own file.
        /// </summary>
        private int _nExpFileCountExceedLim = 0;
        /// <summary>
        /// Per-user temp directory from CHelpers.GetUIDTempDir, created by Open if missing. The
        /// combined PDF/TIFF layout fetches page files into it before merging. Close tries to
        /// delete it, which only works once it is empty.
        /// </summary>
        protected DirectoryInfo _diTempDir = null;
        private bool _bExpFileCountExceeds = false;
        /// <summary>
        /// Stream on the XML file. Open creates the file empty and holds it open so the chosen name
        /// stays taken. Close writes the dataset into it and then closes it.
        /// </summary>
        private FileStream _fsExporXml = null;
        /// <summary>
        /// Lock file beside the XML with the same base name, for example Export_0001.lock for
        /// Export_0001.xml. It is created with FileOptions.DeleteOnClose, so closing this stream
        /// removes the file. It therefore exists exactly while a file is open.
        /// </summary>
        private FileStream _fsLockFile = null;
        /// <summary>
        /// Defaults to UAD. When set to DMS, each ExpDocument call turns off origins and branding
        /// and forces the DEFAULT per-page layout.
        /// </summary>
        internal UniarchModul _modul = UniarchModul.UAD;
        /// <summary>
        /// Set once a document's SBA_ARCHIVAR entry names a user other than the current one. From
        /// then on, every later document of this instance uses _sSBA_ArchivarKuerzel and
        /// _sSBA_ArchivarName as its user. Close also writes them into the BEARBEITER header row.
        /// Nothing in this class resets them.
        /// </summary>
        private bool _bHasSBA_Archivar = false;
        private string _sSBA_ArchivarKuerzel = null;
        private string _sSBA_ArchivarName = null;
        #endregion

        #region Konstruktor

        /// <summary>
        /// Stores the contexts, the external Fibu link and the two flags; sDir goes to the base
        /// constructor. The system settings for origins, branding and output format are only
        /// written to the debug log here. The matching fields keep their defaults until the
        /// properties are set.
        /// </summary>
        public CExportXMLAllV7(CSystemContext systemContext,
                               CMandantContext mandantenContext,
                               CUserContext userContext,
                               String sDir,
                               IExternFibu extFibu,
                               bool bOnlyXML,
                               bool bSetDocState)
            : base(sDir)
        {
            _SystemContext = systemContext;
            _MandantenContext = mandantenContext;
            _UserContext = userContext;

            _externFibu = extFibu;
            _bOnlyXML = bOnlyXML;
            _bSetDocState = bSetDocState;
            // Fetches the file-count limit once. It stays fixed for the life of this instance,
            // even across several Open calls.
            CExportDS.GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);
            // All logging in this class is guarded by LOG_ARC_EXPORT. With that setting off, none
            // of these messages and none of the full dataset dumps in ExpDocument's finally block
            // are produced.
            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, string.Format("DsXMLExport7 Constructor {0}\tExternFibu: {1}\n\tOnlyXML: {2}\n\tSetDocState: {3}\n\tExportWithOrigins: {4}\n\tExportWithAnnoBranding: {5}\n\tExtDmsUDOutFileFormat: {6}", 
                                                                                                        Environment.NewLine,
                                                                                                        _externFibu != null ? _externFibu.GetType().ToString() : "keine",
                                                                                                        bOnlyXML,
                                                                                                        bSetDocState,
                                                                                                        _SystemContext.Data.ExtDMSExportWithOrigins,
                                                                                                        _SystemContext.Data.ExtDmsExportWithAnnoBranding,
                                                                                                        _SystemContext.Data.ExtDmsUDOutFileFormat));
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Result of the latest Open's file count. Open resets it to false before counting, so it
        /// reflects only the export file opened last and stays false if counting fails.
        /// </summary>
        public bool ExpFileCountExceeds
        {
            get { return _bExpFileCountExceeds; }
        }
        #endregion

        #region Interface IExportDS-Implementierung

        /// <summary>
        /// Prepares one export file and returns false on any failure. The order is: check and
        /// create the directories, pick a free name, create the lock and XML streams, then fill
        /// MANDANTEN and BEARBEITER. A failure in the last stage closes both streams and deletes
        /// the XML again, so no empty file with a lock is left behind. ExpDocument calls it when
        /// bIsOpen is false and stores the result in bIsOpen.
        /// </summary>
        protected override bool Open()
        {
            // A new list per file, so a failed write in Close only touches documents that went
            // into this file.
            _lExportedDocs = new List<CCapUDDocument>();
            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool
                .Get(ProductName.ClientServerService)
                .WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV7::Open");

            // Each Open starts a new dataset, so rows from a previously closed file never reach
            // the next one.
            _Data = new DsXMLExport7();
            if (_Data == null)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7 (_Data) == null - [return false]");
                return false;
            }


            // The check uses the raw value before CleanPath, as an exact case-sensitive comparison
            // with c:\. The directory and temp-directory failures return false without setting
            // _sLastErrorMessage.
            if (String.IsNullOrEmpty(_ExportDir) || _ExportDir == @"c:\")
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.WARNING, "DsXMLExport7 (_ExportDir leer oder null) oder c:\\  - [return false]");
                return false;
            }
            // The cleaned path is written back into the field, so the file name below and
            // ExpDocument's Exportfiles path are built from the cleaned form.
            _ExportDir = CHelpers.CleanPath(_ExportDir);
            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool
                .Get(ProductName.ClientServerService)
                .WriteLogEntry(LogEntryType.DEBUG, @"DsXMLExport7 erstelle Export-Verzeichnis: " + _ExportDir);
            
            // A missing export directory is created here. If creation throws, the exception is
            // logged and Open fails before any file is touched.
            DirectoryInfo diExport = new DirectoryInfo(_ExportDir);
            if (diExport.Exists == false)
            {
                try
                {
                    diExport.Create();
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, @"DsXMLExport7 erstelle Export-Verzeichnis: OK");
                }
                catch (Exception ex)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.WARNING, @"DsXMLExport7 Fehler beim Erstellen des Export-Verzeichnises: " + ex.ToString() + @" - [return false]");
                    return false;
                }
            }

            //Temp
            string tempPath = CHelpers.GetUIDTempDir(_UserContext);
            // The temp directory must exist for the combined PDF/TIFF layout. If creating it
            // throws, Open fails here, before any export file or lock exists.
            _diTempDir = new DirectoryInfo(tempPath);
            if (_diTempDir.Exists == false)
            {
                try
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7 Erstelle (GetUIDTempDir): " + tempPath);

                    _diTempDir.Create();
                }
                catch (Exception ex)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.WARNING, "DsXMLExport7 Fehler (GetUIDTempDir): " + ex.ToString() + @" - [return false]");
                    return false;
                }
            }

            // Tries Export.xml first, then Export_0001.xml, Export_0002.xml and so on until a name
            // is free. With Export.xml and Export_0001.xml present, runner reaches 2 and the
            // result is Export_0002.xml. The "0000" format pads to four digits but does not cap,
            // so runner 10000 gives Export_10000.xml.
            string xmlfileBaseName = "Export";
            _ExportXmlFileName = string.Format(@"{0}\{1}.xml", _ExportDir, xmlfileBaseName);
            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool
                .Get(ProductName.ClientServerService)
                .WriteLogEntry(LogEntryType.DEBUG, @"DsXMLExport7 XmlExportFilename: " + _ExportXmlFileName);
            // Reset before the count below, so a value from a previous file does not carry over if
            // counting fails this time.
            _bExpFileCountExceeds = false;
            try
            {
                int runner = 0;
                while(File.Exists(_ExportXmlFileName))
                {
                    runner++;
                    _ExportXmlFileName = string.Format(@"{0}\{1}_{2}.xml", 
                                                        _ExportDir, 
                                                        xmlfileBaseName, 
                                                        runner.ToString("0000"));
                }
            }
            catch(Exception error)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.WARNING, "DsXMLExport7 Fehler bei der Existenzprüfung der Xml-Datei "+_ExportXmlFileName+"." + Environment.NewLine + error.Message + @" - [return false]");
                _sLastErrorMessage = string.Format("Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, error.Message);
                return false;
            }
            
            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool
                .Get(ProductName.ClientServerService)
                .WriteLogEntry(LogEntryType.DEBUG, @"Resultierender DsXMLExport7 XmlExportFilename: " + _ExportXmlFileName);

            try
            {
                // The lock file is created before the XML file, with a 16-byte buffer and
                // DeleteOnClose. If creating either file throws, the lock stream is closed, which
                // deletes the lock file, and Open returns false with the path and reason in
                // _sLastErrorMessage.
                _fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, FileOptions.DeleteOnClose);
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7 Erzeuge lock File: " + _fsLockFile.Name);
                // File.Create makes the chosen file at once and keeps it open. A second export
                // into the same directory therefore sees the name as taken and moves on to the
                // next number.
                _fsExporXml = File.Create(_ExportXmlFileName);
            }
            catch (Exception ex)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.WARNING, "DsXMLExport7 Fehler beim Erstellen des lock File: " + ex.ToString() + @" - [return false]");
                _fsExporXml = null;
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;
                _sLastErrorMessage = string.Format("Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
                return false;
            }

            try
            {
                // Counts .xml files in the top directory only, after the new file was created, so
                // the new file counts too. With a limit of 100 and 100 older files the count is
                // 101, and ExpFileCountExceeds becomes true. A failure here is only logged and
                // Open goes on.
                int nCountFile = Directory.GetFiles(_ExportDir, @"*.xml", SearchOption.TopDirectoryOnly).Length;
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7 Anzahl Dateien im Export-Verzeichnisses: {0}", nCountFile));
                if (nCountFile > _nExpFileCountExceedLim)
                    _bExpFileCountExceeds = true;
            }
            catch (Exception)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.WARNING, @"DsXMLExport7 Fehler beim Ermitteln der Dateien im Export-Verzeichnis: " + _ExportDir);
            }

            try
            {

                DsXMLExport7 ds = ((DsXMLExport7)_Data);
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7 Füllen der Mandantendaten...");

                // A short-lived UD connection used only for the client lookup by number, Kanzlei
                // and Fibu type. It is closed again before ApplyMapping2Mandant runs.
                using (OdbcConnection connUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    connUD.Open();

                    MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetById(
                        _MandantenContext.Data.MandantNr,
                        _MandantenContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu,
                        connUD);
                    // Client not found. With an external Fibu, a placeholder row named "Gelöschter
                    // Mandant" is written, using the context's number and Kanzlei, empty strings
                    // and zero numbers. Without one, MANDANTEN stays empty and Open still
                    // succeeds.
                    if (mandInfo == null)
                    {
                        if (_externFibu != null)
                        {
                            DsXMLExport7.MANDANTENRow mandantenRow = ds.MANDANTEN.NewMANDANTENRow();
                            mandantenRow.MANDANTENNR = _MandantenContext.Data.MandantNr;
                            mandantenRow.KANZLEI = _MandantenContext.Data.Kanzlei;
                            mandantenRow.BETRIEBNR = 0;
                            mandantenRow.BESCHR = "Gelöschter Mandant";
                            mandantenRow.STEUERNR = "";
                            mandantenRow.USTID = "";
                            mandantenRow.BANKKONTO = "";
                            mandantenRow.BANKKONTO2 = "";
                            mandantenRow.BLZ = "";
                            mandantenRow.BLZ2 = "";
                            mandantenRow.IBAN = "";
                            mandantenRow.IBAN2 = "";
                            mandantenRow.FIRMENBEZ = "";
                            mandantenRow.STRASSE = "";
                            mandantenRow.PLZ = 0;
                            mandantenRow.ORT = "";
                            mandantenRow.LAND = "";
                            mandantenRow.TEL1 = "";
                            mandantenRow.TEL2 = "";
                            mandantenRow.FAX = "";
                            mandantenRow.EMAIL = "";
                            mandantenRow.WEB = "";
                            mandantenRow.POSTFACH = "";
                            ds.MANDANTEN.AddMANDANTENRow(mandantenRow);
                        }
                    }
                    else
                    {
                        // Copies the client record field by field into a single MANDANTEN row.
                        // BETRIEBNR is always written as 0, whatever the record holds.
                        DsXMLExport7.MANDANTENRow mandantenRow = ds.MANDANTEN.NewMANDANTENRow();
                        mandantenRow.MANDANTENNR = mandInfo.MANDANTENNR;
                        mandantenRow.KANZLEI = mandInfo.KANZLEI;
                        mandantenRow.BETRIEBNR = 0;
                        mandantenRow.BESCHR = mandInfo.BESCHR;
                        mandantenRow.STEUERNR = mandInfo.STEUERNR;
                        mandantenRow.USTID = mandInfo.USTID;
                        mandantenRow.BANKKONTO = mandInfo.BANKKONTO;
                        mandantenRow.BANKKONTO2 = mandInfo.BANKKONTO2;
                        mandantenRow.BLZ = mandInfo.BLZ;
                        mandantenRow.BLZ2 = mandInfo.BLZ2;
                        mandantenRow.IBAN = mandInfo.IBAN;
                        mandantenRow.IBAN2 = mandInfo.IBAN2;
                        mandantenRow.FIRMENBEZ = mandInfo.FIRMENBEZ;
                        mandantenRow.STRASSE = mandInfo.STRASSE;
                        // PLZ is a string in the record but numeric in the dataset. The numeric
                        // column is set only when the text parses as an int: "80331" becomes
                        // 80331, while a value with letters leaves it unset. The raw text always
                        // goes to PLZ_AN.
                        int plz = 0;
                        if (int.TryParse(mandInfo.PLZ, out plz))
                            mandantenRow.PLZ = plz;
                        mandantenRow.ORT = mandInfo.ORT;
                        mandantenRow.LAND = mandInfo.LAND;
                        mandantenRow.TEL1 = mandInfo.TEL1;
                        mandantenRow.TEL2 = mandInfo.TEL2;
                        mandantenRow.FAX = mandInfo.FAX;
                        mandantenRow.EMAIL = mandInfo.EMAIL;
                        mandantenRow.WEB = mandInfo.WEB;
                        mandantenRow.POSTFACH = mandInfo.POSTFACH;
                        mandantenRow.PLZ_AN = mandInfo.PLZ;
                        mandantenRow.LKZ = mandInfo.LKZ;
                        ds.MANDANTEN.AddMANDANTENRow(mandantenRow);
                    }
                }

                // Runs once the MANDANTEN row exists and the connection used for the lookup has
                // been closed.
                ApplyMapping2Mandant();

                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, @"DsXMLExport7 Füllen der Mandantendaten...OK");
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, @"DsXMLExport7 Füllen der Bearbeiterdaten...");
                // Exactly one BEARBEITER row per file, holding the export time as dd.MM.yyyy HH:mm
                // and the current user's code and name. ExpDocument may later set BUCHUNGSZEITRAUM
                // on it. Close may replace USER and NAME with a remembered archivist. Both rely on
                // it being row 0.
                DsXMLExport7.BEARBEITERRow benutzerRow = ds.BEARBEITER.NewBEARBEITERRow();
                benutzerRow.EXPORTIERT_AM = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                benutzerRow.USER = _UserContext.Data.StrKuerzel;
                benutzerRow.NAME = _UserContext.Data.StrUserName;
                ds.BEARBEITER.AddBEARBEITERRow(benutzerRow);

                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, @"DsXMLExport7 Füllen der Bearbeiterdaten...OK");

            }
            catch (Exception ex)
            {
                // Any failure while filling the header rows undoes the file. Both streams are
                // closed, the lock file disappears through DeleteOnClose, and the XML file is
                // deleted. A failing delete is only logged, and Open returns false.
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.WARNING, string.Format(@"DsXMLExport7 Fehler beim ersten Zugriff auf DsXMLExport.{0} Fehler : {1} - [return false]",Environment.NewLine, ex));
                _sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, ex.Message);
                if (_fsExporXml != null)
                    _fsExporXml.Close();
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;
                try
                {
                    File.Delete(_ExportXmlFileName);
                }
                catch (Exception e)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.WARNING, string.Format(@"DsXMLExport7 Fehler beim Löschen der Export-Datei: {0} {1} Fehler : {2}",Environment.NewLine, _ExportXmlFileName, e));
                }

                return false;

            }

            return true;
        }

        /// <summary>
        /// Finishes the current file in three stages: fix-ups on INDEX and BEARBEITER rows, the
        /// write, and cleanup in a finally block. Returns false when the write failed or the temp
        /// directory could not be deleted. A failure to close or delete the XML file or the lock is
        /// only logged. ExpDocument calls it after each document unless bIsFolderEntry is set.
        /// </summary>
        protected override bool Close()
        {
            bool bSuccess = true;

            DsXMLExport7 ds = ((DsXMLExport7)_Data);

            // When _mappedMand is set, client numbers in INDEX rows are replaced. MANDANT gets the
            // number. A SYS_ARO value of the form MANDANTEN:...:RECHNUNGEN, with prefix and suffix
            // compared case-insensitively in the current culture, is rebuilt with the number
            // padded to eight digits. Number 42 gives MANDANTEN:00000042:RECHNUNGEN.
            if (_mappedMand != null)
            {
                foreach (DsXMLExport7.INDEXRow indexRow in ds.INDEX.Rows)
                {
                    if (indexRow.NAME.ToUpper() == "MANDANT")
                        indexRow.WERT = _mappedMand.MandantNr.ToString();
                    // Falls der Index-Eintrag SYS_ARO gesetzt ist und der entsprechende Urzeln der des MandantNr Parameters im AroCollector ist, muss der ARO-Pfad aktualisiert werden
                    else if (indexRow.NAME.ToUpper() == "SYS_ARO" && indexRow.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) && indexRow.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
                    {
                        indexRow.WERT = @"MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + @":RECHNUNGEN";
                    }
                }
            }

            // The archivist remembered from a SBA_ARCHIVAR entry replaces the current user in the
            // single header row that Open wrote at index 0.
            if (_bHasSBA_Archivar)
            {
                DsXMLExport7.BEARBEITERRow benutzerRow = ds.BEARBEITER.Rows[0] as DsXMLExport7.BEARBEITERRow;
                benutzerRow.USER = _sSBA_ArchivarKuerzel;
                benutzerRow.NAME = _sSBA_ArchivarName;
            }

            try
            {
                try
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::Close{0} Anzahl Heftungen:  {1}", Environment.NewLine, ds.DOCUMENTS.Rows.Count));
                    // Nothing is written when no document was accepted; the finally block then
                    // deletes the empty file. WriteSchema puts the dataset schema inline ahead of
                    // the data, so the file can be read back without a separate schema.
                    if (ds.DOCUMENTS.Rows.Count > 0)
                    {
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::Close" + Environment.NewLine + " Schreibe XML:  " + _fsExporXml.Name);
                        ds.WriteXml(_fsExporXml, XmlWriteMode.WriteSchema);
                    }
                }
                catch (Exception ex)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.WARNING, "DsXMLExport7::Close" + Environment.NewLine + " Fehler beim Schreiben der XML:  " + _fsExporXml + Environment.NewLine+" Details: "+ex);
                    _sLastErrorMessage += ex.Message;
                    bSuccess = false;
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, string.Format("DsXMLExport7::Close{0} Setze Heftungs-Status : IgnoreSignalLightStateXmlExport: {1}", Environment.NewLine, _ignoreSignallightStateOnXMLExport));
                    // The write failed, so documents accepted into this file get this run's mark
                    // taken back. Each one's index is reloaded by Guid and the export date is
                    // removed. This mirrors ExpDocument: with the light ignored, FIBU_EXPORTED
                    // returns to NOT_EXPORTED and DMS_FIBU_EXPORTED to DMS_EXPORTED. Otherwise
                    // DMS_EXPORTED returns to NOT_EXPORTED and DMS_FIBU_EXPORTED to FIBU_EXPORTED.
                    if (_lExportedDocs != null)
                    {
                        if (_ignoreSignallightStateOnXMLExport)
                        { //Export auch ohne Signallampengrün -> Heftung ungültig
                            foreach (CCapUDDocument doc in _lExportedDocs)
                            {
                                if (doc.ExportStatus == ExportingState.FIBU_EXPORTED)
                                    doc.ExportStatus = ExportingState.NOT_EXPORTED;
                                else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                                    doc.ExportStatus = ExportingState.DMS_EXPORTED;

                                // The index is loaded fresh from the database by Guid and saved
                                // back only if the date field was present, so documents without it
                                // cause no write.
                                UDDocIndex idx = new UDDocIndex(_SystemContext);
                                idx.LoadFromDB(doc.Guid);
                                if (idx.IndexFields.ContainsKey("FIBU-Export am"))
                                {
                                    idx.IndexFields.Remove("FIBU-Export am");
                                    idx.SaveToDB(_SystemContext);
                                }
                            }
                        }
                        else
                        {//Export nur Grün
                            foreach (CCapUDDocument doc in _lExportedDocs)
                            {
                                if (doc.ExportStatus == ExportingState.DMS_EXPORTED)
                                    doc.ExportStatus = ExportingState.NOT_EXPORTED;
                                else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                                    doc.ExportStatus = ExportingState.FIBU_EXPORTED;

                                UDDocIndex idx = new UDDocIndex(_SystemContext);
                                idx.LoadFromDB(doc.Guid);
                                if (idx.IndexFields.ContainsKey("DMS-Export am"))
                                {
                                    idx.IndexFields.Remove("DMS-Export am");
                                    idx.SaveToDB(_SystemContext);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                try
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::Close{0} Heftungs-Anzahl: {1}", Environment.NewLine, ds.DOCUMENTS.Rows.Count));
                    // The XML stream is closed before any delete, so the file is no longer held
                    // open. With zero document rows the file created by Open is removed, and only
                    // files that hold data remain.
                    _fsExporXml.Close();
                    if (ds.DOCUMENTS.Rows.Count == 0)
                    {
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::Close"+Environment.NewLine+" Löschen der Export-Datei: " + _ExportXmlFileName);
                        File.Delete(_ExportXmlFileName);
                    }
                    _fsExporXml = null;
                    // Closing the lock stream deletes the .lock file through DeleteOnClose. This
                    // marks the export file as finished for anyone watching the directory.
                    _fsLockFile.Close();
                }
                catch (Exception ex)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.WARNING, String.Format(@"DsXMLExport7::Close{0} Löschen der Export-Datei schlug fehl: {1}", Environment.NewLine, ex));
                }
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::Close" + Environment.NewLine + " Löschen des Temporären-Verzeichnises: " + _diTempDir.FullName);

                // DirectoryInfo.Delete without arguments removes only an empty directory. A
                // non-empty or locked one throws, which is logged and makes Close return false
                // even though the XML was written.
                if (_diTempDir != null && Directory.Exists(_diTempDir.FullName))
                {
                    try
                    {
                        _diTempDir.Delete();
                    }
                    catch (Exception ex)
                    {
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.WARNING, String.Format(@"DsXMLExport7::Close{0} Löschen des Temporären-Verzeichnises schlug fehl: {1}", Environment.NewLine, ex));
                        bSuccess = false;
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Adds one document to the open export file and returns whether it was accepted. Skipped
        /// documents return true without touching the dataset or the counter. All rows are first
        /// collected in local lists. Only when bAllowExport survives every step are they added to
        /// the tables, the document state set and the document recorded. Otherwise the files
        /// already placed in the export folder are deleted. Exceptions before the inner try
        /// propagate to the caller. The outer finally only logs.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            try
            {
                bool bAllowExport = true;

                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Exportiere Heftung: " + Heftung.Name);

                // For the DMS module these switches are reset on every call, so property values
                // set by the caller do not apply to DMS documents.
                if (_modul == UniarchModul.DMS)
                {
                    _fileOutType = ExtDmsOutFileType.DEFAULT;
                    _bExportWithOrigins = false;
                    _bExportWithAnnoBranding = false;
                }
                // Invoices get Main, Split, KONTEN and PERSONENKONTEN rows. Other documents only
                // get index, file, goods and history data, and mainRow stays null for them.
                bool bIsRechnung = CHelpers.IsRechnung(Heftung.ZielARO);

                // With SetDocState on, a document already carrying either DMS mark counts as done.
                // It returns true, so it is neither reported as a failure nor counted, and Open is
                // not triggered by it.
                if (_bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Export Status: ( (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)");
                    return true; //wurde schon exportiert;
                }
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} IgnoreSignallightStateOnXMLExport : {1}", 
                                                                       Environment.NewLine,
                                                                       IgnoreSignallightStateOnXMLExport));

                // Returns true without exporting, so a non-green document is not reported as a
                // failure and not counted. This check also comes before Open, so a run of only
                // non-green documents creates no file.
                if (IgnoreSignallightStateOnXMLExport == false &&
                    Heftung.SignalLightState != ThumbSLightState.GREEN)
                    return true; //muss grün sein

                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " (Heftung.GetAsUDDocument().GetDocIndex()) ");
                // The index is loaded once here and edited in memory. SBA_ARCHIVAR is removed and
                // DEEP_LINK may be added. It is saved back by the booking-number update and the
                // final state step, so edits made here reach the database only through those
                // saves.
                UDDocIndex idx = Heftung.GetAsUDDocumentExt(true).GetDocIndex();
                string sUser = _UserContext.Data.StrKuerzel;
                string sUserName = _UserContext.Data.StrUserName;

                #region Kürzel aus Indexeintrag
                // If an archivist is already remembered, it is used for every document and this
                // document's own SBA_ARCHIVAR entry is just dropped. Otherwise a non-empty entry
                // becomes the user code. When it differs from the current user, the name is looked
                // up and both are remembered for the rest of the run.
                if (_bHasSBA_Archivar)
                {
                    sUser = _sSBA_ArchivarKuerzel;
                    sUserName = _sSBA_ArchivarName;
                    if (idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
                    {
                        idx.IndexFields.Remove("SBA_ARCHIVAR");
                    }
                }
                else 
                {
                    if (idx.IndexFields.ContainsKey("SBA_ARCHIVAR") == true)
                    {
                        string sSBA_ArchivarKuerzel = idx.IndexFields["SBA_ARCHIVAR"];
                        if (!string.IsNullOrEmpty(sSBA_ArchivarKuerzel))
                        {
                            sUser = sSBA_ArchivarKuerzel;
                            // An unknown code or a lookup error throws here. This happens before
                            // the inner try, so the exception leaves ExpDocument and reaches the
                            // caller, with only the logging finally running.
                            if (sUser != _UserContext.Data.StrKuerzel)
                            {
                                //Name zum Kürzel holen
                                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    conn.Open();
                                    UserInfo ui = User.GetById(sUser, conn);
                                    if(ui == null )
                                        throw new Exception(@"Benutzerkürzel '" + sUser + @"' aus 'SBA_ARCHIVAR' - Indexeintrag  existiert nicht im System.");
                                    if(ui.Error != null)
                                        throw new Exception(@"Fehler beim Zugriff  auf Benutzer mit dem Kürzel '" + sUser + @"' aus 'SBA_ARCHIVAR' - Indexeintrag. " + Environment.NewLine + @" " + ui.Error.ErrorMsg);
                                    sUserName = ui.NAME;
                                }
                                _sSBA_ArchivarKuerzel = sUser;
                                _sSBA_ArchivarName = sUserName;
                                _bHasSBA_Archivar = true;
                            }
                        }
                        // The entry is removed even when empty, so SBA_ARCHIVAR never appears
                        // among the exported INDEX rows.
                        idx.IndexFields.Remove("SBA_ARCHIVAR");
                    }
                }
                #endregion

                // 1900-01-01 marks an empty date in the booking index. A BELEGDATUM or FAELLIGKEIT
                // equal to it leaves DATUM or FAELLIGKEIT unset in the Main row.
                DateTime dt0 = new DateTime(1900, 1, 1);

                // Open runs only after the skip checks, so calls that only skip documents create
                // no file. If Open fails, the document is rejected with false. bIsOpen stays
                // false, so the next call tries Open again and picks a new name.
                if (!bIsOpen)
                    bIsOpen = this.Open();

                if (!bIsOpen)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " !bIsOpen - [return false]");
                    return false;
                }

                DsXMLExport7 ds = ((DsXMLExport7)_Data);

                // Prüfen ob eine Rechungsperiode angegeben ist und das Flag setzen, falls gerecht
                if (ds.BEARBEITER.Rows.Count == 1 && Heftung.Parent != null && Heftung.Parent is CFolder)
                {
                    // With a header row present and the document in a folder whose parent stack
                    // belongs to the UAD module, that stack's booking period goes into the header
                    // row. It is written directly into the table, so it stays even if this
                    // document is later rejected, and a later document from another stack
                    // overwrites it.
                    CStack parentStack = null;
                    if ((Heftung.Parent as CFolder).Parent != null)
                    {
                        parentStack = (Heftung.Parent as CFolder).Parent as CStack;
                        if (parentStack.Modul == UniarchModul.UAD)
                            (ds.BEARBEITER.Rows[0] as DsXMLExport7.BEARBEITERRow).BUCHUNGSZEITRAUM = parentStack.StrBuPeriode;
                    }
                }

                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Erstelle neue HeftungsRow");

                // The document row is created detached. Child rows point at it right away, but it
                // is added to DOCUMENTS only at the end when the export is accepted.
                DsXMLExport7.DOCUMENTSRow heftung = ds.DOCUMENTS.NewDOCUMENTSRow();

                DsXMLExport7.MainRow mainRow = null;
                List<Konten.CSachkonto> lSachKonten = new List<Dralalio.UACommonUD.Konten.CSachkonto>();
                // Staging lists for this document's rows. Nothing reaches the dataset tables
                // before the bAllowExport decision, so a failure part-way through leaves the
                // tables unchanged. lTmpFiles2Delete collects every file placed on disk, so a
                // rejection can remove them again.
                List<DsXMLExport7.SplitRow> lSplitRows = new List<DsXMLExport7.SplitRow>();
                List<DsXMLExport7.PERSONENKONTENRow> lPersonenKonten = new List<DsXMLExport7.PERSONENKONTENRow>();
                List<DsXMLExport7.INDEXRow> lIndexRows = new List<DsXMLExport7.INDEXRow>();
                List<DsXMLExport7.FILESRow> lFileRows = new List<DsXMLExport7.FILESRow>();
                List<string> lTmpFiles2Delete = new List<string>();
                List<DsXMLExport7.WARENEINGANGRow> lWarenEingangRows = new List<DsXMLExport7.WARENEINGANGRow>();
                List<DsXMLExport7.WARENEINGANGRow> lBuWkRows = new List<DsXMLExport7.WARENEINGANGRow>();

                // LND_NR is the number of documents accepted into this file before this one. The
                // first accepted document gets 0 and the next gets 1. Rejected documents never
                // reach DOCUMENTS and so use up no number.
                heftung.HEFT_ID = idx.DocUID;
                heftung.LND_NR = ds.DOCUMENTS.Rows.Count;

                OdbcConnection tConn = null;
                try
                {
                    // One connection serves the goods, booking-number, deep-link and history
                    // steps; the account helpers open their own. Any exception inside is caught
                    // below, appended to _sLastErrorMessage, and rejects the document. The finally
                    // closes the connection.
                    using (tConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} IsRechnung : {1}", Environment.NewLine, bIsRechnung));

                        tConn.Open();

                        if (bIsRechnung)
                        {
                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Fülle Main-Index");
                            #region Füllen Main-Index

                            // The Main row carries the invoice's booking data from the index's
                            // SYS_BU main row and is linked to this document's row.
                            mainRow = ds.Main.NewMainRow();
                            mainRow.UST_ID = idx.Sys_bu_MainRow.UST_ID;
                            mainRow.BELEGFELD_1 = idx.Sys_bu_MainRow.BELEGFELD1;
                            mainRow.BRUTTO = idx.Sys_bu_MainRow.BRUTTO;
                            if (idx.Sys_bu_MainRow.BELEGDATUM != dt0)
                                mainRow.DATUM = idx.Sys_bu_MainRow.BELEGDATUM;
                            if (idx.Sys_bu_MainRow.FAELLIGKEIT != dt0)
                                mainRow.FAELLIGKEIT = idx.Sys_bu_MainRow.FAELLIGKEIT;

                            mainRow.HEFT_ID = Heftung.Guid;
                            // GKONTO -1 means no contra account. In that case the column stays
                            // unset and no KONTEN entry is collected.
                            if (idx.Sys_bu_MainRow.GKONTO != -1)
                            {
                                mainRow.GKONTO = idx.Sys_bu_MainRow.GKONTO;
                                MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.GKONTO, idx.Sys_bu_MainRow.UKNR, lSachKonten);
                            }
                            mainRow.KONTO = idx.Sys_bu_MainRow.KONTO;
                            mainRow.BELEGFELD_2 = idx.Sys_bu_MainRow.BELEGFELD2;
                            mainRow.SLBU = idx.Sys_bu_MainRow.SL_BU;
                            mainRow.KOST_1 = idx.Sys_bu_MainRow.KOST1;
                            mainRow.KOST_2 = idx.Sys_bu_MainRow.KOST2;
                            mainRow.KOSTMENGE = idx.Sys_bu_MainRow.KOSTMENGE;
                            mainRow.BELEGART = idx.Sys_bu_MainRow.BELEGART;
                            mainRow.TEXT = idx.Sys_bu_MainRow.BUTEXT;
                            mainRow.WKZ = idx.Sys_bu_MainRow.WKZ;
                            mainRow.MWST = idx.Sys_bu_MainRow.MWST;
                            mainRow.UKNR = idx.Sys_bu_MainRow.UKNR;
                            mainRow.DOCUMENTSRow = heftung;
                            mainRow.NETTO = idx.Sys_bu_MainRow.NETTO;
                            mainRow.MWST_BETRAG_1 = idx.Sys_bu_MainRow.MWST_BETRAG_1;
                            mainRow.SK_PERCENT = idx.Sys_bu_MainRow.SK_PERCENT;
                            mainRow.SK_T = idx.Sys_bu_MainRow.SK_T;
                            mainRow.SK_SKONTOABZUG = idx.Sys_bu_MainRow.SK_SKONTOABZUG;
                            // SK_FRIST and the SYS_ fields are copied only when not DBNull.
                            // Reading a null typed column would throw, and leaving them out keeps
                            // the target columns null.
                            if(!idx.Sys_bu_MainRow.IsSK_FRISTNull())
                                mainRow.SK_FRIST = idx.Sys_bu_MainRow.SK_FRIST;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_01Null())
                                mainRow.SYS_STRING_01 = idx.Sys_bu_MainRow.SYS_STRING_01;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_02Null())
                                mainRow.SYS_STRING_02 = idx.Sys_bu_MainRow.SYS_STRING_02;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_03Null())
                                mainRow.SYS_STRING_03 = idx.Sys_bu_MainRow.SYS_STRING_03;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_04Null())
                                mainRow.SYS_STRING_04 = idx.Sys_bu_MainRow.SYS_STRING_04;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_05Null())
                                mainRow.SYS_STRING_05 = idx.Sys_bu_MainRow.SYS_STRING_05;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_06Null())
                                mainRow.SYS_STRING_06 = idx.Sys_bu_MainRow.SYS_STRING_06;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_07Null())
                                mainRow.SYS_STRING_07 = idx.Sys_bu_MainRow.SYS_STRING_07;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_08Null())
                                mainRow.SYS_STRING_08 = idx.Sys_bu_MainRow.SYS_STRING_08;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_09Null())
                                mainRow.SYS_STRING_09 = idx.Sys_bu_MainRow.SYS_STRING_09;
                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_10Null())
                                mainRow.SYS_STRING_10 = idx.Sys_bu_MainRow.SYS_STRING_10;
                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_01Null())
                                mainRow.SYS_DATUM_01 = idx.Sys_bu_MainRow.SYS_DATUM_01;
                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_02Null())
                                mainRow.SYS_DATUM_02 = idx.Sys_bu_MainRow.SYS_DATUM_02;
                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_03Null())
                                mainRow.SYS_DATUM_03 = idx.Sys_bu_MainRow.SYS_DATUM_03;
                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_04Null())
                                mainRow.SYS_DATUM_04 = idx.Sys_bu_MainRow.SYS_DATUM_04;
                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_05Null())
                                mainRow.SYS_DATUM_05 = idx.Sys_bu_MainRow.SYS_DATUM_05;

                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Fülle Main-Index....OK");
                            #endregion

                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Fülle Split-Index");
                            #region Füllen Split-Index
                            // One Split row for each split row of the index. Each is linked to
                            // this document's Main row and collects its contra account, with its
                            // sub-account number, for KONTEN.
                            foreach (Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow sysBuSplitRow in idx.Sys_bu_SplitDataTable.Rows)
                            {
                                DsXMLExport7.SplitRow splitRow = ds.Split.NewSplitRow();
                                splitRow.BELEGFELD_2 = sysBuSplitRow.BELEGFELD2;
                                splitRow.BRUTTO = sysBuSplitRow.BRUTTO;
                                splitRow.GKONTO = sysBuSplitRow.GKONTO;
                                if (sysBuSplitRow.GKONTO != -1)
                                {
                                    MerkeSachKonto(_externFibu, sysBuSplitRow.GKONTO, sysBuSplitRow.UKNR, lSachKonten);
                                }
                                splitRow.HEFT_ID = Heftung.Guid;
                                splitRow.MainRow = mainRow;
                                splitRow.MWST = sysBuSplitRow.MWST;
                                splitRow.NETTO = sysBuSplitRow.NETTO;
                                splitRow.SLBU = sysBuSplitRow.SL_BU;
                                splitRow.KOST_1 = sysBuSplitRow.KOST1;
                                splitRow.KOST_2 = sysBuSplitRow.KOST2;
                                splitRow.KOSTMENGE = sysBuSplitRow.KOSTMENGE;
                                splitRow.SPLITNR = sysBuSplitRow.SPLITNR;
                                splitRow.UKNR = sysBuSplitRow.UKNR;
                                if (!sysBuSplitRow.IsBUTEXTNull())
                                    splitRow.TEXT = sysBuSplitRow.BUTEXT;

                                // A split without a GUID gets a new one in 32 upper-case hex
                                // digits (format N), so every exported split has an ID. The new
                                // value exists only in the export and is not saved back to the
                                // index.
                                if(!sysBuSplitRow.IsBU_SLPIT_GUIDNull())
                                    splitRow.BU_SLPIT_GUID = sysBuSplitRow.BU_SLPIT_GUID;
                                else
                                    splitRow.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

                                if (!sysBuSplitRow.IsSYS_STRING_01Null())
                                    splitRow.SYS_STRING_01 = sysBuSplitRow.SYS_STRING_01;
                                if (!sysBuSplitRow.IsSYS_STRING_02Null())
                                    splitRow.SYS_STRING_02 = sysBuSplitRow.SYS_STRING_02;
                                if (!sysBuSplitRow.IsSYS_STRING_03Null())
                                    splitRow.SYS_STRING_03 = sysBuSplitRow.SYS_STRING_03;
                                if (!sysBuSplitRow.IsSYS_STRING_04Null())
                                    splitRow.SYS_STRING_04 = sysBuSplitRow.SYS_STRING_04;
                                if (!sysBuSplitRow.IsSYS_STRING_05Null())
                                    splitRow.SYS_STRING_05 = sysBuSplitRow.SYS_STRING_05;
                                if (!sysBuSplitRow.IsSYS_STRING_06Null())
                                    splitRow.SYS_STRING_06 = sysBuSplitRow.SYS_STRING_06;
                                if (!sysBuSplitRow.IsSYS_STRING_07Null())
                                    splitRow.SYS_STRING_07 = sysBuSplitRow.SYS_STRING_07;
                                if (!sysBuSplitRow.IsSYS_STRING_08Null())
                                    splitRow.SYS_STRING_08 = sysBuSplitRow.SYS_STRING_08;
                                if (!sysBuSplitRow.IsSYS_STRING_09Null())
                                    splitRow.SYS_STRING_09 = sysBuSplitRow.SYS_STRING_09;
                                if (!sysBuSplitRow.IsSYS_STRING_10Null())
                                    splitRow.SYS_STRING_10 = sysBuSplitRow.SYS_STRING_10;
                                if (!sysBuSplitRow.IsSYS_DATUM_01Null())
                                    splitRow.SYS_DATUM_01 = sysBuSplitRow.SYS_DATUM_01;
                                if (!sysBuSplitRow.IsSYS_DATUM_02Null())
                                    splitRow.SYS_DATUM_02 = sysBuSplitRow.SYS_DATUM_02;
                                if (!sysBuSplitRow.IsSYS_DATUM_03Null())
                                    splitRow.SYS_DATUM_03 = sysBuSplitRow.SYS_DATUM_03;
                                if (!sysBuSplitRow.IsSYS_DATUM_04Null())
                                    splitRow.SYS_DATUM_04 = sysBuSplitRow.SYS_DATUM_04;
                                if (!sysBuSplitRow.IsSYS_DATUM_05Null())
                                    splitRow.SYS_DATUM_05 = sysBuSplitRow.SYS_DATUM_05;
                                lSplitRows.Add(splitRow);
                            }
                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Fülle Split-Index....OK");
                            #endregion

                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Fülle Personenkonten");
                            #region Füllen Personenkonten
                            // Looks up the invoice's KONTO as a personal account. If none of the
                            // three lookups finds it, a positive KONTO is collected as a general
                            // ledger account instead, without a sub-account. A KONTO of 0 or below
                            // then adds nothing.
                            DsXMLExport7.PERSONENKONTENRow[] rows = GetLieferantenRows(_externFibu, ds, idx.Sys_bu_MainRow.KONTO);
                            if (rows.Length > 0)
                            {
                                lPersonenKonten.AddRange(rows);
                            }
                            else if (idx.Sys_bu_MainRow.KONTO > 0)
                            {
                                MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.KONTO, -1, lSachKonten);
                            }
                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Fülle Personenkonten.....OK");
                            #endregion
                        }

                        #region Füllen WarenEingang
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Fülle Wareneingang");

                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Lieferschein: {1}", Environment.NewLine, CHelpers.IsLieferschein(Heftung.ZielARO)));


                        // Only delivery-note documents take goods-receipt rows from Wareneingang.
                        // Each row gets the document's Lieferscheinnummer index value as
                        // WE_SCHEIN_NR.
                        if (CHelpers.IsLieferschein(Heftung.ZielARO))
                        {
                            // A null or empty result adds no rows and is not an error.
                            WareneingangInfo[] wkInfos = Wareneingang.GetAllByHeftID(Heftung.Guid, tConn);
                            if (wkInfos != null && wkInfos.Length > 0)
                            {
                                foreach (WareneingangInfo wkInfo in wkInfos)
                                {
                                    DsXMLExport7.WARENEINGANGRow wkRow = ds.WARENEINGANG.NewWARENEINGANGRow();
                                    wkRow.DOCUMENTSRow = heftung;

                                    wkRow.ID_BU_WK = wkInfo.WK_ID;
                                    wkRow.EINLESE_DATUM = wkInfo.EINLESE_DATUM;
                                    wkRow.INT_ARTIKEL_NR = wkInfo.INT_ARTIKEL_NR;
                                    wkRow.INT_ARTIKEL_BEZ = wkInfo.INT_ARTIKEL_BEZ;
                                    wkRow.MENGE = wkInfo.MENGE;
                                    wkRow.MENGE_ART = wkInfo.MENGE_ART;
                                    wkRow.NETTO_PREIS = wkInfo.NETTO_PREIS;
                                    wkRow.BRUTTO_PREIS = wkInfo.BRUTTO_PREIS;
                                    wkRow.MWST = wkInfo.MWST;
                                    wkRow.EAN = wkInfo.EAN;
                                    wkRow.PZN = wkInfo.PZN;
                                    wkRow.EXT_ARTIKEL_NR = wkInfo.EXT_ARTIKEL_NR;
                                    wkRow.EXT_ARTIKEL_BEZ = wkInfo.EXT_ARTIKEL_BEZ;
                                    if (wkInfo.IDENT1 != null) wkRow.IDENT1 = wkInfo.IDENT1;
                                    if (wkInfo.IDENT2 != null) wkRow.IDENT2 = wkInfo.IDENT2;
                                    if (wkInfo.IDENT3 != null) wkRow.IDENT3 = wkInfo.IDENT3;
                                    if (wkInfo.IDENT4 != null) wkRow.IDENT4 = wkInfo.IDENT4;
                                    if (wkInfo.IDENT5 != null) wkRow.IDENT5 = wkInfo.IDENT5;
                                    if (wkInfo.IDENT6 != null) wkRow.IDENT6 = wkInfo.IDENT6;
                                    if (wkInfo.IDENT7 != null) wkRow.IDENT7 = wkInfo.IDENT7;
                                    if (wkInfo.IDENT8 != null) wkRow.IDENT8 = wkInfo.IDENT8;
                                    if (wkInfo.IDENT9 != null) wkRow.IDENT9 = wkInfo.IDENT9;
                                    wkRow.BESTELL_DATUM = wkInfo.BESTELL_DATUM;
                                    wkRow.BESTELLER = wkInfo.BESTELLER;
                                    wkRow.LIEF_HEFT_ID = wkInfo.LIEF_HEFT_ID;
                                    wkRow.INT_LIEFERANT = wkInfo.INT_LIEFERANT;
                                    wkRow.EXT_LIEFERANT = wkInfo.EXT_LIEFERANT;
                                    wkRow.WE_DATUM = wkInfo.WE_DATUM;
                                    if (CHelpers.IsLieferschein(Heftung.ZielARO))
                                        wkRow.WE_SCHEIN_NR = idx.GetIndexField("Lieferscheinnummer");
                                    else
                                        wkRow.WE_SCHEIN_NR = "";

                                    lWarenEingangRows.Add(wkRow);
                                }
                            }
                        }

                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Wareneingang....OK");
                        #endregion

                        #region Füllen WarenAusgang

                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " SYS_BU_WK");
                        // SYS_BU_WK rows go into the same WARENEINGANG table for every document
                        // type, after any goods-receipt rows. Their correction amounts and totals
                        // are converted to double only when present, and WE_SCHEIN_NR comes from
                        // the record itself.
                        BuWkInfo[] wkInfos2 = BuWk.GetByHeftID(Heftung.Guid, tConn);
                        if (wkInfos2 != null && wkInfos2.Length > 0)
                        {
                            foreach (BuWkInfo wkInfo in wkInfos2)
                            {
                                DsXMLExport7.WARENEINGANGRow wkRow = ds.WARENEINGANG.NewWARENEINGANGRow();
                                wkRow.DOCUMENTSRow = heftung;

                                wkRow.ID_BU_WK = wkInfo.ID_BU_WK;
                                wkRow.EINLESE_DATUM = wkInfo.EINLESE_DATUM;
                                wkRow.INT_ARTIKEL_NR = wkInfo.INT_ARTIKEL_NR;
                                wkRow.INT_ARTIKEL_BEZ = wkInfo.INT_ARTIKEL_BEZ;
                                wkRow.MENGE = wkInfo.MENGE;
                                wkRow.MENGE_ART = wkInfo.MENGE_ART;
                                wkRow.NETTO_PREIS = wkInfo.NETTO_PREIS;
                                wkRow.BRUTTO_PREIS = wkInfo.BRUTTO_PREIS;
                                wkRow.MWST = wkInfo.MWST;
                                wkRow.EAN = wkInfo.EAN;
                                wkRow.PZN = wkInfo.PZN;
                                wkRow.EXT_ARTIKEL_NR = wkInfo.EXT_ARTIKEL_NR;
                                wkRow.EXT_ARTIKEL_BEZ = wkInfo.EXT_ARTIKEL_BEZ;
                                if (wkInfo.IDENT1 != null) wkRow.IDENT1 = wkInfo.IDENT1;
                                if (wkInfo.IDENT2 != null) wkRow.IDENT2 = wkInfo.IDENT2;
                                if (wkInfo.IDENT3 != null) wkRow.IDENT3 = wkInfo.IDENT3;
                                if (wkInfo.IDENT4 != null) wkRow.IDENT4 = wkInfo.IDENT4;
                                if (wkInfo.IDENT5 != null) wkRow.IDENT5 = wkInfo.IDENT5;
                                if (wkInfo.IDENT6 != null) wkRow.IDENT6 = wkInfo.IDENT6;
                                if (wkInfo.IDENT7 != null) wkRow.IDENT7 = wkInfo.IDENT7;
                                if (wkInfo.IDENT8 != null) wkRow.IDENT8 = wkInfo.IDENT8;
                                if (wkInfo.IDENT9 != null) wkRow.IDENT9 = wkInfo.IDENT9;
                                wkRow.BESTELL_DATUM = wkInfo.BESTELL_DATUM;
                                wkRow.BESTELLER = wkInfo.BESTELLER;
                                wkRow.LIEF_HEFT_ID = wkInfo.LIEF_HEFT_ID;
                                wkRow.INT_LIEFERANT = wkInfo.INT_LIEFERANT;
                                wkRow.EXT_LIEFERANT = wkInfo.EXT_LIEFERANT;
                                wkRow.WE_DATUM = wkInfo.WE_DATUM;

                                if (wkInfo.KORREKTUR_MENGE.HasValue)
                                {
                                    wkRow.KORREKTUR_MENGE = Convert.ToDouble(wkInfo.KORREKTUR_MENGE);
                                }
                                if (wkInfo.KORREKTUR_BRUTTO_PREIS.HasValue)
                                {
                                    wkRow.KORREKTUR_BRUTTO_PREIS = Convert.ToDouble(wkInfo.KORREKTUR_BRUTTO_PREIS);
                                }
                                if(wkInfo.KORREKTUR_NETTO_PREIS.HasValue)
                                {
                                    wkRow.KORREKTUR_NETTO_PREIS = Convert.ToDouble(wkInfo.KORREKTUR_NETTO_PREIS);
                                }
                                if (wkInfo.KORREKTUR_MWST.HasValue)
                                {
                                    wkRow.KORREKTUR_MWST = Convert.ToDouble(wkInfo.KORREKTUR_MWST);
                                }
                                wkRow.MENGE_KORREKTUR_GRUND = wkInfo.MENGE_KORREKTUR_GRUND;
                                wkRow.PREIS_KORREKTUR_GRUND = wkInfo.PREIS_KORREKTUR_GRUND;
                                wkRow.MENGE_KORREKTUR_TEXT = wkInfo.MENGE_KORREKTUR_TEXT;
                                wkRow.PREIS_KORREKTUR_TEXT = wkInfo.PREIS_KORREKTUR_TEXT;
                                wkRow.KORREKTUR_MENGE_ART = wkInfo.KORREKTUR_MENGE_ART;
                                if (wkInfo.BRUTTO_PREIS_GESAMT.HasValue)
                                {
                                    wkRow.BRUTTO_PREIS_GESAMT = Convert.ToDouble(wkInfo.BRUTTO_PREIS_GESAMT);
                                }
                                if(wkInfo.NETTO_PREIS_GESAMT.HasValue)
                                {
                                    wkRow.NETTO_PREIS_GESAMT = Convert.ToDouble(wkInfo.NETTO_PREIS_GESAMT);
                                }
                                if (wkInfo.KORREKTUR_BRUTTO_PREIS_GESAMT.HasValue)
                                {
                                    wkRow.KORREKTUR_BRUTTO_PREIS_GESAMT = Convert.ToDouble(wkInfo.KORREKTUR_BRUTTO_PREIS_GESAMT);
                                }
                                if(wkInfo.KORREKTUR_NETTO_PREIS_GESAMT.HasValue)
                                {
                                    wkRow.KORREKTUR_NETTO_PREIS_GESAMT = Convert.ToDouble(wkInfo.KORREKTUR_NETTO_PREIS_GESAMT);
                                }
                                wkRow.KONTENVORSCHLAG = wkInfo.KONTENVORSCHLAG;
                                wkRow.WE_SCHEIN_NR = wkInfo.WE_SCHEIN_NR;

                                lBuWkRows.Add(wkRow);
                            }
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " SYS_BU_WK....OK");

                        #endregion

                        #region Belegnummer aktualisieren
                        // The index is saved only when UpdateBelegNr reports a change. This save
                        // happens before the document is accepted, so it stays even if the export
                        // fails later.
                        if (idx.UpdateBelegNr(_MandantenContext, tConn))
                            idx.SaveToDB(_SystemContext, Heftung.Guid);
                        #endregion

                        #region Generieren des Deep-Links
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Generiere DeepLinks");
                        // Requires DeepLinkModeByExport above 0 and a web host. A document not
                        // just archived is archived again first, with message boxes suppressed; a
                        // status of ARCHIVED is reset so ArchivierenIntern runs. Any exception
                        // here only appends a note to _sLastErrorMessage, and the document is
                        // still exported without a link.
                        if (_SystemContext.Data.DeepLinkModeByExport > 0 && string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri) == false)
                        {
                            try
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....");
                                // The caller's SuppressMessageBox setting is kept here and
                                // restored after a normal run, so archiving raises no dialogs
                                // during the export.
                                bool suppressResult = Heftung.SuppressMessageBox;
                                Heftung.SuppressMessageBox = true;
                                bool bSuccess = true;
                                if(Heftung.JustAchived == false)
                                {
                                    if (Heftung.ArchivStatus == ArchivingState.ARCHIVED) Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;
                                    bSuccess = Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
                                }
                                if (bSuccess)
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    {
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....OK");
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Heftung.ArchivId: " + Heftung.ArchivID);
                                    }
                                    if (!string.IsNullOrEmpty(Heftung.ArchivID))
                                    {
                                        DeepLinkInfo deepLink = new DeepLinkInfo();
                                        deepLink.Hostname = _SystemContext.Data.UAWebHostUri;
                                        deepLink.IssuedFrom = sUser;
                                        // Mode 1 issues the link to GAST; any other positive mode
                                        // issues it to HAS_ARC_FOLDER_RIGHT. Both get the current
                                        // user code as issuer and the archive ID as the document.
                                        if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
                                            deepLink.IssuedTo = "GAST";
                                        else
                                            deepLink.IssuedTo = "HAS_ARC_FOLDER_RIGHT";
                                        deepLink.ValidFrom = DateTime.Now;
                                        deepLink.DocUID = Heftung.ArchivID;
                                        deepLink.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                                        deepLink.Source = DL_DOC_SOURCE.ARCHIVE;
                                        deepLink.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;
                                        DeepLinkMng.SavePublishDeepLinkToDB(deepLink, tConn);
                                        // The link is the host followed by /PDV?PID= and the
                                        // 32-hex publish ID. It is saved to the database before it
                                        // is added to the index.
                                        string sDeepLink = deepLink.Hostname + "/PDV?PID=" + deepLink.PublishUID;
                                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                                            LogPool
                                            .Get(ProductName.ClientServerService)
                                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " DeepLink zum Index hinzufügen: " + sDeepLink);
                                        // Set before the INDEX rows are built, so the link is part
                                        // of the exported index. It is also saved to the database
                                        // by the final state step.
                                        idx.SetIndexField("DEEP_LINK", sDeepLink);
                                    }
                                }
                                else
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....Schlug fehl");
                                }
                                Heftung.SuppressMessageBox = suppressResult;
                            }
                            catch
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Generiere DeepLinks..... Fehler");
                                _sLastErrorMessage += "Der Deep-Link konnte nicht erzeugt werden.";
                            }
                        }
                        #endregion

                        #region Index einfügen
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Index füllen Anzahl Index-Feldern: {1}", Environment.NewLine, idx.IndexFields.Count));
                        // Index rows are built after SBA_ARCHIVAR was removed and DEEP_LINK added,
                        // but before the export date is set at the end. So this file does not
                        // contain the date written by the current run.
                        foreach (KeyValuePair<string, string> kvp in idx.IndexFields)
                        {
                            DsXMLExport7.INDEXRow indexRow = ds.INDEX.NewINDEXRow();
                            indexRow.DOCUMENTSRow = heftung;
                            indexRow.NAME = kvp.Key;
                            indexRow.WERT = kvp.Value;
                            lIndexRows.Add(indexRow);
                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD "+kvp.Key+" : "+kvp.Value);
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                        {
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Einstellung OnlyXML: {1}", Environment.NewLine, _bOnlyXML));

                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Dateien füllen ....");
                        }

                        #endregion

                        #region Dateien füllen
                        // File section. The files are placed in the shared export folder
                        // immediately, while their FILES rows wait in lFileRows until the document
                        // is accepted.
                        if (!_bOnlyXML)
                        {
                            string sOutDir = "Exportfiles";
                            // A per-document GUID folder under the user's DEF_TMP, used as work
                            // space by the combined branding conversion. It is deleted with its
                            // contents at the end of this section. If it cannot be created, the
                            // method returns false at once, which skips the cleanup, state and
                            // Close steps below.
                            string sExpTempDir = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
                            try
                            {
                                Directory.CreateDirectory(sExpTempDir);
                            }
                            catch (Exception)
                            {
                                _sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", sExpTempDir);
                                return false;                                
                            }

                            // All exported files go flat into <ExportDir>\Exportfiles under GUID
                            // names. The folder is shared by every document and every file written
                            // into this directory.
                            string expOutDataDir = string.Format(@"{0}\{1}", _ExportDir, sOutDir);
                            Directory.CreateDirectory(expOutDataDir);

                            // Pages that carry an ORGINAL reference. The Origins subfolder is
                            // created only when at least one exists and origins are enabled.
                            CPage[] arrPagesWithOrigin = Heftung.ItemCollection.Cast<CPage>().Where(c => string.IsNullOrWhiteSpace(c.Data.ORGINAL) == false).ToArray();
                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Anzahl Originale: {1} - Export mit Originalen: {2}", Environment.NewLine, arrPagesWithOrigin.Length, _bExportWithOrigins));


                            string strOriginOutDataDir = string.Empty;
                            if (arrPagesWithOrigin.Length > 0 && _bExportWithOrigins)
                            {
                                strOriginOutDataDir = Path.Combine(_ExportDir, sOutDir, "Origins");
                                if (Directory.Exists(strOriginOutDataDir) == false)
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Erstelle AusgabeVerzeichnis der Originale: " + strOriginOutDataDir);
                                    
                                    Directory.CreateDirectory(strOriginOutDataDir);
                                }
                            }

                            // A document whose first page is an .xml file recognised by
                            // GetXInvoiceType counts as an e-invoice. It always takes the per-page
                            // layout, whatever _fileOutType says.
                            bool isXCloudDoc = false;
                            if (Heftung.ItemCollection.Count > 0 && 
                                (Heftung.ItemCollection[0] as CPage).DocFile != null &&
                                (Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
                            {
                                isXCloudDoc = CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != CHelpers.XRECHNUNG_TYPE.UNKNOWN;
                            }

                            // Per-page layout for DEFAULT output, documents without pages and
                            // e-invoices. MULTI_TIFF and PDF take the combined branch below. Any
                            // other output type rejects the document.
                            if (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0 || isXCloudDoc)
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0)");
                                // Each page yields a FILES row for its document file, plus
                                // optional rows for a branding image, thumbnail, full text,
                                // annotation and origin, all with SEITENNR from the page position.
                                // ART as assigned here: 0 page file, 3 thumbnail, 1 full text, 4
                                // annotation, and DOK_ART values for branding and origin.
                                foreach (CPage page in Heftung.ItemCollection)
                                {
                                    PAGE_UNION union = page.GetAs_PAGE_UNION();

                                    #region page.DocFile befüllen
                                    DsXMLExport7.FILESRow fileRow = ds.FILES.NewFILESRow();
                                    fileRow.SYS_ID = page.DocFile.Data.SYS_ID;
                                    fileRow.DOCUMENTSRow = heftung;
                                    fileRow.ART = 0;
                                    fileRow.MD5 = page.DocFile.Data.MD5;
                                    fileRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                    fileRow.FILESIZE = page.DocFile.Data.FILESIZE;
                                    fileRow.ERSTELLER = sUser;
                                    fileRow.SEITENNR = page.Data.POS;

                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Füge DocFile hinzu: " + page.DocFile.Data.SYS_ID);

                                    // GetFile writes the stored file into the export folder. It is
                                    // then renamed to a fresh 32-hex GUID with the same extension,
                                    // so names never clash between documents or files, and
                                    // DATEINAME holds the final full path after the move.
                                    FileInfo fiDoc = page.DocFile.GetFile(expOutDataDir);
                                    string sNewSubExt = fiDoc.Extension;
                                    string sNewName = Guid.NewGuid().ToString("N").ToUpper();
                                    string sNewPath = Path.Combine(expOutDataDir, sNewName + sNewSubExt);
                                    fiDoc.MoveTo(sNewPath);
                                    if (fiDoc != null)
                                    {
                                        fileRow.DATEINAME = fiDoc.FullName;
                                        // Also listed for deletion, so a later rejection of this
                                        // document removes the copy from the export folder again.
                                        lTmpFiles2Delete.Add(fiDoc.FullName);
                                        lFileRows.Add(fileRow);
                                    }
                                    else
                                    {
                                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                                            LogPool
                                            .Get(ProductName.ClientServerService)
                                            .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} (fiDoc == null) bAllowExport: {1}", Environment.NewLine, bAllowExport));
                                        bAllowExport = false;
                                        break;
                                    }
                                    #endregion
                                    
                                    #region page.DocFile (export WithAnno) befüllen
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Export mit Annotations: {1}", Environment.NewLine, _bExportWithAnnoBranding));

                                    // Only for image extensions. A TIF with annotations burned in
                                    // is created from the page's document and annotation files and
                                    // listed as an extra FILES row named by a new GUID. A
                                    // conversion failure throws, which rejects the whole document
                                    // through the catch of the inner try.
                                    if (_bExportWithAnnoBranding && CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                                    {
                                        string newId = Guid.NewGuid().ToString("N").ToUpper();
                                        string strContainerFile = Path.Combine(expOutDataDir, newId);
                                        string strContainerFileTIFF = Path.ChangeExtension(strContainerFile, "TIF");
                                        EXPORT_FILE_INFO contFileInfo;
                                        SINGLE_FILE_FORMAT? contFileFormat = SINGLE_FILE_FORMAT.TIF;
                                        if (CreateViewExportFile(union, DOK_ART.DOC_ANN_BRANDING_VIEW, strContainerFileTIFF, contFileFormat.Value, out contFileInfo, Heftung.SystemContext))
                                        {
                                            fileRow = ds.FILES.NewFILESRow();
                                            fileRow.SYS_ID = newId;
                                            fileRow.DOCUMENTSRow = heftung;
                                            fileRow.ART = (int)DOK_ART.DOC_ANN_BRANDING_VIEW;
                                            fileRow.MD5 = contFileInfo.MD5;
                                            fileRow.ERSTELLT = contFileInfo.ERSTELLT;
                                            fileRow.FILESIZE = contFileInfo.FILESIZE;
                                            fileRow.ERSTELLER = sUser;
                                            fileRow.SEITENNR = page.Data.POS;
                                            fileRow.DATEINAME = strContainerFileTIFF;
                                            lTmpFiles2Delete.Add(strContainerFileTIFF);
                                            lFileRows.Add(fileRow);
                                        }
                                        else
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                            throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                        }
                                    }
                                    #endregion

                                    #region page.ThumbFile befüllen
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Exportiere Thumbs....");
                                    // A thumbnail row is written only when the page has a
                                    // thumbnail record with both SYS_ID and DATEINAME. Pages
                                    // without one simply get no ART 3 row.
                                    if (page.ThumbFile != null && !string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
                                    {
                                        fileRow = ds.FILES.NewFILESRow();
                                        fileRow.SYS_ID = page.ThumbFile.Data.SYS_ID;
                                        fileRow.DOCUMENTSRow = heftung;
                                        fileRow.ART = 3;
                                        fileRow.MD5 = page.ThumbFile.Data.MD5;
                                        fileRow.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
                                        fileRow.FILESIZE = page.ThumbFile.Data.FILESIZE;
                                        fileRow.ERSTELLER = sUser;
                                        fileRow.SEITENNR = page.Data.POS;

                                        FileInfo fiThumb = page.ThumbFile.GetFile(expOutDataDir);
                                        sNewSubExt = fiThumb.Extension;
                                        sNewName = Guid.NewGuid().ToString("N").ToUpper();
                                        sNewPath = Path.Combine(expOutDataDir, sNewName + sNewSubExt);
                                        fiThumb.MoveTo(sNewPath);

                                        if (fiThumb != null)
                                        {
                                            fileRow.DATEINAME = fiThumb.FullName;
                                            lTmpFiles2Delete.Add(fiThumb.FullName);
                                            lFileRows.Add(fileRow);
                                        }
                                        else
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} (page.ThumbFile == null) bAllowExport: {1}", Environment.NewLine, bAllowExport));
                                            bAllowExport = false;
                                            break;
                                        }
                                    }
                                    #endregion

                                    #region page.FullTextFile befüllen
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Exportiere Volltext....");
                                    // Same rule as for thumbnails: a full-text row needs a record
                                    // with SYS_ID and DATEINAME. Its file is renamed to a GUID in
                                    // the export folder in the same way.
                                    if (page.FullTextFile != null && !string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
                                    {
                                        fileRow = ds.FILES.NewFILESRow();
                                        fileRow.SYS_ID = page.FullTextFile.Data.SYS_ID;
                                        fileRow.DOCUMENTSRow = heftung;
                                        fileRow.ART = 1;
                                        fileRow.MD5 = page.FullTextFile.Data.MD5;
                                        fileRow.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                                        fileRow.FILESIZE = page.FullTextFile.Data.FILESIZE;
                                        fileRow.ERSTELLER = sUser;
                                        fileRow.SEITENNR = page.Data.POS;

                                        FileInfo fiThumb = page.FullTextFile.GetFile(expOutDataDir);
                                        sNewSubExt = fiThumb.Extension;
                                        sNewName = Guid.NewGuid().ToString("N").ToUpper();
                                        sNewPath = Path.Combine(expOutDataDir, sNewName + sNewSubExt);
                                        fiThumb.MoveTo(sNewPath);

                                        if (fiThumb != null)
                                        {
                                            fileRow.DATEINAME = fiThumb.FullName;
                                            lTmpFiles2Delete.Add(fiThumb.FullName);
                                            lFileRows.Add(fileRow);
                                        }
                                        else
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} (page.FullTextFile == null) bAllowExport: {1}", Environment.NewLine, bAllowExport));
                                            bAllowExport = false;
                                            break;
                                        }
                                    }
                                    #endregion

                                    #region page.AnnoFile befüllen
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Exportiere Anmerkungen....");
                                    // Annotation files follow the same rule and are exported as
                                    // their own ART 4 rows, separate from the branding image.
                                    if (page.AnnoFile != null && !string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
                                    {
                                        fileRow = ds.FILES.NewFILESRow();
                                        fileRow.SYS_ID = page.AnnoFile.Data.SYS_ID;
                                        fileRow.DOCUMENTSRow = heftung;
                                        fileRow.ART = 4;
                                        fileRow.MD5 = page.AnnoFile.Data.MD5;
                                        fileRow.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                                        fileRow.FILESIZE = page.AnnoFile.Data.FILESIZE;
                                        fileRow.ERSTELLER = sUser;
                                        fileRow.SEITENNR = page.Data.POS;

                                        FileInfo fiAnno = page.AnnoFile.GetFile(expOutDataDir);
                                        sNewSubExt = fiAnno.Extension;
                                        sNewName = Guid.NewGuid().ToString("N").ToUpper();
                                        sNewPath = Path.Combine(expOutDataDir, sNewName + sNewSubExt);
                                        fiAnno.MoveTo(sNewPath);
                                        if (fiAnno != null)
                                        {
                                            fileRow.DATEINAME = fiAnno.FullName;
                                            lTmpFiles2Delete.Add(fiAnno.FullName);
                                            lFileRows.Add(fileRow);
                                        }
                                        else
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} (page.AnnoFile == null) bAllowExport: {1}", Environment.NewLine, bAllowExport));
                                            bAllowExport = false;
                                            break;
                                        }
                                    }
                                    #endregion
                                    #region Original befüllen
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Exportiere Originale....");
                                    // The origin path comes from CSysOrigin. The file is hashed,
                                    // then moved into Exportfiles\Origins and named after the
                                    // row's lower-case SYS_ID plus its extension. The row records
                                    // the file's own length, the page file's creation time, and
                                    // "SU" as creator.
                                    if(_bExportWithOrigins)
                                    {
                                        if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                        {
                                            CSysOrigin o = new CSysOrigin(null);

                                            string strPath = o.GetOriginFilePath(page.Data.ORGINAL);

                                            FileInfo fi = null;
                                            try
                                            {
                                                fi = new FileInfo(strPath);
                                            }
                                            catch(Exception)
                                            {
                                                bAllowExport = false;
                                                // A path that FileInfo rejects ends the page loop
                                                // and rejects the document. Files already placed for
                                                // earlier pages are removed by the rejection
                                                // cleanup.
                                                break;
                                            }

                                            fileRow = ds.FILES.NewFILESRow();
                                            fileRow.SYS_ID = Guid.NewGuid().ToString("N");
                                            fileRow.DOCUMENTSRow = heftung;
                                            fileRow.ART = (int)DOK_ART.DOC_ELECTRONIC_ORIGIN;
                                            fileRow.MD5 = CHelpers.ComputeHash(fi.FullName);
                                            fileRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                            fileRow.FILESIZE = fi.Length;
                                            fileRow.ERSTELLER = "SU"; //"SYSTEM USER"
                                            fileRow.SEITENNR = page.Data.POS;
                                            
                                            sNewSubExt = fi.Extension;
                                            sNewName = Guid.NewGuid().ToString("N").ToUpper();
                                            sNewPath = Path.Combine(strOriginOutDataDir, fileRow.SYS_ID + sNewSubExt);
                                            fi.MoveTo(sNewPath);

                                            if (fi != null)
                                            {
                                                fileRow.DATEINAME = fi.FullName;
                                                lTmpFiles2Delete.Add(fi.FullName);
                                                lFileRows.Add(fileRow);
                                            }
                                            else
                                            {
                                                bAllowExport = false;
                                                break;
                                            }

                                            o.Clean();
                                        }
                                    }
                                    #endregion
                                }
                            }
                            else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)
                            {
                                // Combined layout. Every page's document file is fetched into
                                // _diTempDir in page order. The page unions are kept for the
                                // branding step. A page without a file ends the loop and rejects
                                // the document.
                                if(_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)");
                                List<PAGE_UNION> pages = new List<common_cs.PAGE_UNION>();

                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Anzahl Dokumante in der Heftung: {1}", Environment.NewLine, Heftung.ItemCollection.Count));
                                // One slot per page, filled by position, so the merged file keeps
                                // page order. For example, the third page's file sits at index 2.
                                string[] foundFiles = new string[Heftung.ItemCollection.Count];
                                
                                for(int i = 0; i < Heftung.ItemCollection.Count; i++) 
                                {
                                    CPage page = Heftung.ItemCollection[i] as CPage;
                                    PAGE_UNION union = page.GetAs_PAGE_UNION();
                                    pages.Add(union);

                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Hole DocFile....");
                                    
                                    FileInfo fiDoc = page.DocFile.GetFile(_diTempDir.FullName);
                                    if (fiDoc != null)
                                    {
                                        lTmpFiles2Delete.Add(fiDoc.FullName);
                                        foundFiles[i] = fiDoc.FullName;
                                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                                            LogPool
                                            .Get(ProductName.ClientServerService)
                                            .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Export mit Originalen: {1}", Environment.NewLine, _bExportWithOrigins));

                                        // Origins are handled as in the per-page layout: moved
                                        // into Exportfiles\Origins with their own FILES rows,
                                        // while the page files themselves are merged below.
                                        if (_bExportWithOrigins)
                                        {
                                            if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                            {
                                                CSysOrigin o = new CSysOrigin(null);

                                                string strPath = o.GetOriginFilePath(page.Data.ORGINAL);

                                                FileInfo fi = null;
                                                try
                                                {
                                                    fi = new FileInfo(strPath);
                                                }
                                                catch (Exception)
                                                {
                                                    bAllowExport = false;
                                                    break;
                                                }

                                                DsXMLExport7.FILESRow fileRow = ds.FILES.NewFILESRow();
                                                fileRow.SYS_ID = Guid.NewGuid().ToString("N");
                                                fileRow.DOCUMENTSRow = heftung;
                                                fileRow.ART = (int)DOK_ART.DOC_ELECTRONIC_ORIGIN;
                                                fileRow.MD5 = CHelpers.ComputeHash(fi.FullName);
                                                fileRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                                fileRow.FILESIZE = fi.Length;
                                                fileRow.ERSTELLER = "SU"; //"SYSTEM USER"
                                                fileRow.SEITENNR = page.Data.POS;

                                                string sNewSubExt = fi.Extension;
                                                string sNewName = Guid.NewGuid().ToString("N").ToUpper();
                                                string sNewPath = Path.Combine(strOriginOutDataDir, fileRow.SYS_ID + sNewSubExt);
                                                fi.MoveTo(sNewPath);

                                                if (fi != null)
                                                {
                                                    fileRow.DATEINAME = fi.FullName;
                                                    lTmpFiles2Delete.Add(fi.FullName);
                                                    lFileRows.Add(fileRow);
                                                }
                                                else
                                                {
                                                    bAllowExport = false;
                                                    break;
                                                }

                                                o.Clean();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                                            LogPool
                                            .Get(ProductName.ClientServerService)
                                            .WriteLogEntry(LogEntryType.DEBUG, string.Format("DsXMLExport7::ExpDocument{0} (fiDoc==null) - bAllowExport: {1}", Environment.NewLine, bAllowExport));

                                        bAllowExport = false;
                                        break;
                                    }
                                }

                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, string.Format("DsXMLExport7::ExpDocument{0} bAllowExport: {1}", Environment.NewLine, bAllowExport));

                                // Merges the fetched pages. PDF uses CreateSearchablePDFfromTiff
                                // with the language argument "deu" and resources from
                                // DEF_BIN\Res\Data. MULTI_TIFF uses ConvertToMultiTiff and
                                // succeeds on GdPictureStatus.OK. The merge outcome becomes
                                // bAllowExport.
                                if (bAllowExport)
                                {
                                    string userName = string.Format("{0} ({1})", sUser, sUserName);
                                    // GetTempFileName creates an empty temp file that serves as
                                    // the merge target. The finally below deletes it whatever
                                    // happens.
                                    string tmp = Path.GetTempFileName();
                                    bool bCreateMultiSuccess = false;
                                    try
                                    {
                                        string strSubExtension = string.Empty;
                                        if (_fileOutType == ExtDmsOutFileType.PDF)
                                        {
                                            if(_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Erstelle PDF....");
                                            String modulePath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, @"Res", @"Data");
                                            bCreateMultiSuccess = PDFHelper.CreateSearchablePDFfromTiff(foundFiles, tmp, "deu", modulePath, Heftung.Name, userName, Heftung.Parent.Name, "", userName, _UserContext.Data.SystemContext);
                                            strSubExtension = "PDF";

                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} Erstelle PDF....{1}", Environment.NewLine, bCreateMultiSuccess));
                                        }
                                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Erstelle MULTITIFF....");
                                            GdPicture.GdPictureStatus m = ImageHelper.ConvertToMultiTiff(foundFiles, tmp);
                                            bCreateMultiSuccess = m == GdPicture.GdPictureStatus.OK;
                                            strSubExtension = "TIF";
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Erstelle MULTITIFF....{1}", Environment.NewLine, bCreateMultiSuccess));
                                        }
                                        if (bCreateMultiSuccess)
                                        {
                                            lTmpFiles2Delete.Add(tmp);
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Temporäre Dateien zum Löschen: " + tmp);
                                            string newId = Guid.NewGuid().ToString("N");
                                            string newPath = Path.Combine(expOutDataDir, newId + "." + strSubExtension);
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Kopiere Datei: " + tmp + " nach " + newPath);
                                            // The merged temp file is copied to
                                            // Exportfiles\<guid>.PDF or .TIF, overwriting any file
                                            // of that name. One FILES row with ART 0 and SEITENNR
                                            // 1 then stands for the whole document.
                                            File.Copy(tmp, newPath, true);
                                            FileInfo fiComb = new FileInfo(newPath);
                                            if (fiComb != null)
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                    LogPool
                                                    .Get(ProductName.ClientServerService)
                                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Aufräumen....");

                                                
                                                #region Löschen der einzelnen Tiffs(foundFiles)
                                                // The single-page files fetched into _diTempDir are
                                                // deleted once the merge is copied. Failures are
                                                // only logged and do not reject the document.
                                                foreach (string s in foundFiles)
                                                {
                                                    if (File.Exists(s))
                                                    {
                                                        try
                                                        {
                                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                                LogPool
                                                                .Get(ProductName.ClientServerService)
                                                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Lösche : " + s);
                                                            File.Delete(s);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                                LogPool
                                                                .Get(ProductName.ClientServerService)
                                                                .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} Fehler beim Löschen von: {1} - Details: {2}", Environment.NewLine, s, ex));
                                                        }
                                                    }
                                                }
                                                #endregion

                                                DsXMLExport7.FILESRow contRow = ds.FILES.NewFILESRow();
                                                contRow.SYS_ID = newId;
                                                contRow.DOCUMENTSRow = heftung;
                                                contRow.ART = 0;
                                                contRow.MD5 = CHelpers.ComputeHash(fiComb.FullName);
                                                contRow.ERSTELLT = fiComb.LastWriteTime;
                                                contRow.FILESIZE = fiComb.Length;
                                                contRow.ERSTELLER = sUser;
                                                contRow.SEITENNR = 1;
                                                contRow.DATEINAME = fiComb.FullName;
                                                lFileRows.Add(contRow);
                                            }
                                            else
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                    LogPool
                                                    .Get(ProductName.ClientServerService)
                                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " (bCreateMultiSuccess): false");
                                                bCreateMultiSuccess = false;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                                            LogPool
                                            .Get(ProductName.ClientServerService)
                                            .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} Fehler (ExpDocument) Details: {1}", Environment.NewLine, ex));
                                        System.Windows.Forms.MessageBox.Show(ex.Message);
                                        bCreateMultiSuccess = false;
                                    }
                                    finally
                                    {
                                        try
                                        {
                                            if (File.Exists(tmp))
                                                File.Delete(tmp);
                                        }
                                        catch (Exception ex)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} Fehler beim Löschen von: {1} - Details: {2}", Environment.NewLine, tmp, ex));
                                        }
                                    }
                                    bAllowExport = bCreateMultiSuccess;
                                }
                                #region Export with branding (stamping anno into a multitiff)
                                // After a successful merge, a second container of the same format
                                // is built from all pages with annotations burned in, using the
                                // per-document work folder. Its row takes ART from the returned
                                // info and SEITENNR 1. A failure appends a message naming the
                                // document Guid and rejects the document.
                                if (bAllowExport && _bExportWithAnnoBranding)
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool
                                        .Get(ProductName.ClientServerService)
                                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Eingebrannte Anmerkungen...");

                                    CONTAINER_FILE_FORMAT? contFileFormat = null;
                                    
                                    try
                                    {
                                        //Gesamte Datei als ExportAusgabedatei
                                        string newId = Guid.NewGuid().ToString("N").ToUpper();
                                        string strContainerFile = Path.Combine(expOutDataDir, newId);
                                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                                            LogPool
                                            .Get(ProductName.ClientServerService)
                                            .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} AusgabeTyp (_fileOutType): {1}", Environment.NewLine, _fileOutType));

                                        if (_fileOutType == ExtDmsOutFileType.PDF)
                                        {
                                            contFileFormat = CONTAINER_FILE_FORMAT.PDF;
                                            strContainerFile = Path.ChangeExtension(strContainerFile, @"PDF");
                                        }
                                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                        {
                                            contFileFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
                                            strContainerFile = Path.ChangeExtension(strContainerFile, @"TIF");
                                        }

                                        if (contFileFormat.HasValue)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                LogPool
                                                .Get(ProductName.ClientServerService)
                                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " CreateViewExportFile...");
                                            EXPORT_FILE_INFO contFileInfo;
                                            if (CreateViewExportFile(pages.ToArray(), DOK_ART.DOC_ANN_BRANDING_VIEW, sExpTempDir, strContainerFile, _UserContext, contFileFormat.Value, out contFileInfo))
                                            {
                                                DsXMLExport7.FILESRow fileRow = ds.FILES.NewFILESRow();
                                                fileRow.SYS_ID = newId;
                                                fileRow.DOCUMENTSRow = heftung;
                                                fileRow.ART = (int)contFileInfo.ART;
                                                fileRow.MD5 = contFileInfo.MD5;
                                                fileRow.ERSTELLT = contFileInfo.ERSTELLT;
                                                fileRow.FILESIZE = contFileInfo.FILESIZE;
                                                fileRow.ERSTELLER = sUser;
                                                fileRow.SEITENNR = 1;
                                                fileRow.DATEINAME = strContainerFile;
                                                lTmpFiles2Delete.Add(strContainerFile);
                                                lFileRows.Add(fileRow);
                                            }
                                            else
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                                    LogPool
                                                    .Get(ProductName.ClientServerService)
                                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " contFileFormat == null");
                                                throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        _sLastErrorMessage += string.Format("{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}", Heftung.Guid, Environment.NewLine, ex.Message);
                                        bAllowExport = false;
                                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                                            LogPool
                                            .Get(ProductName.ClientServerService)
                                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " " + _sLastErrorMessage);
                                    }
                                }
                                #endregion

                            }
                            else 
                                bAllowExport = false;

                            if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool
                                .Get(ProductName.ClientServerService)
                                .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Aufräumarbeiten....");

                            try
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Lösche: " + sExpTempDir);
                                // Recursive delete of the per-document work folder. A failure only
                                // adds to _sLastErrorMessage and does not reject the document.
                                Directory.Delete(sExpTempDir, true);
                            }
                            catch (Exception ex)
                            {
                                _sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", sExpTempDir, Environment.NewLine, ex.Message);
                            }
                        }
                        #endregion

                        #region Historie einfügen
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....");
                        // DMS_HISTORY receives the history text looked up for this document ID. If
                        // the lookup reports an error, the column stays unset and the export goes
                        // on.
                        StringResult res = GetDMS_AnmerkungenByDocUid(heftung.HEFT_ID, _SystemContext, tConn);
                        if (res.Error == null)
                        {
                            heftung.DMS_HISTORY = res.Result;
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....OK");
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the steps above rejects the document. The message is
                    // added to _sLastErrorMessage, and cleanup of placed files follows in the
                    // rejection branch.
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} Fehler: {1}", Environment.NewLine, ex));
                    _sLastErrorMessage += ex.Message;
                    bAllowExport = false;
                }
                finally
                {
                    if (tConn != null)
                    {
                        tConn.Close();
                        tConn.Dispose();
                    }
                }

                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} bAllowExport: {1}", Environment.NewLine, bAllowExport));
                // Adds the staged rows with parents first: DOCUMENTS, then for invoices Main,
                // Split, KONTEN with UNTERKONTEN and PERSONENKONTEN, then goods, INDEX and FILES
                // rows. Child rows therefore only reach their tables after the rows they point to.
                if (bAllowExport)
                {
                    ds.DOCUMENTS.AddDOCUMENTSRow(heftung);
                    if (bIsRechnung)
                    {
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Füge Main-Row hinzu...");
                        ds.Main.AddMainRow(mainRow);

                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Füge Split-Rows hinzu...");
                        foreach (DsXMLExport7.SplitRow splitRow in lSplitRows)
                        {
                            ds.Split.AddSplitRow(splitRow);
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Füge Sachkonten hinzu...");
                        foreach (Dralalio.UACommonUD.Konten.CSachkonto sachkonto in lSachKonten)
                        {
                            DsXMLExport7.KONTENRow kontoRow = ds.KONTEN.NewKONTENRow();
                            kontoRow.KANZLEI = sachkonto.Kanzlei;
                            kontoRow.BETRIEBNR = sachkonto.BetriebsNr;
                            kontoRow.NR = sachkonto.Nr;
                            kontoRow.BESCHREIBUNG = sachkonto.StrBeschreibung;
                            kontoRow.KST = sachkonto.KST;
                            kontoRow.KTR = sachkonto.KTR;

                            // An account already in KONTEN from an earlier document of this file,
                            // with the same KANZLEI, BETRIEBNR and NR, is not added again.
                            // Sub-accounts are added only together with a newly added account.
                            DataRow[] kontoRows = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", kontoRow.KANZLEI, kontoRow.BETRIEBNR, kontoRow.NR));
                            if(kontoRows.Length == 0)
                            {
                                ds.KONTEN.AddKONTENRow(kontoRow);

                                if (sachkonto.Unterkonten != null && sachkonto.Unterkonten.Length > 0)
                                {
                                    foreach(UKNRInfo uknrInfo in sachkonto.Unterkonten)
                                    {
                                        DsXMLExport7.UNTERKONTENRow ukRow = ds.UNTERKONTEN.NewUNTERKONTENRow();
                                        ukRow.KONTENRowParent = kontoRow;
                                        ukRow.KANZLEI = uknrInfo.KANZLEI;
                                        ukRow.BETRIEBNR = uknrInfo.BETRIEBNR;
                                        ukRow.SK_NR = uknrInfo.SK_NR;
                                        ukRow.UKNR = uknrInfo.UKNR;
                                        ukRow.BESCHREIBUNG = uknrInfo.BEZEICHNUNG;
                                        ds.UNTERKONTEN.AddUNTERKONTENRow(ukRow);
                                    }
                                }
                            }
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Füge Personenkonten hinzu...");
                        foreach (DsXMLExport7.PERSONENKONTENRow personKontoRow in lPersonenKonten)
                        {
                            // Personal accounts are kept unique across documents of this file by
                            // KANZLEI, BETRIEBNR, NR and SA. The same supplier on ten invoices
                            // yields one row per account type.
                            DataRow[] personKontenRows = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", personKontoRow.KANZLEI, personKontoRow.BETRIEBNR, personKontoRow.NR, personKontoRow.SA));
                            if(personKontenRows.Length == 0)
                                ds.PERSONENKONTEN.AddPERSONENKONTENRow(personKontoRow);
                        }
                    }
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Füge Wareneingang hinzu...");
                    foreach (DsXMLExport7.WARENEINGANGRow wkRow in lWarenEingangRows)
                    {
                        ds.WARENEINGANG.AddWARENEINGANGRow(wkRow);
                    }
                    foreach (DsXMLExport7.WARENEINGANGRow wkRow in lBuWkRows)
                    {
                        ds.WARENEINGANG.AddWARENEINGANGRow(wkRow);
                    }
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Füge Index hinzu...");
                    foreach (DsXMLExport7.INDEXRow indexRow in lIndexRows)
                    {
                        ds.INDEX.AddINDEXRow(indexRow);
                    }
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Füge Dateien hinzu...");
                    foreach (DsXMLExport7.FILESRow fileRow in lFileRows)
                    {
                        ds.FILES.AddFILESRow(fileRow);
                    }

                    #region Setzen des DocState
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Setze DocState: {1}", Environment.NewLine, _bSetDocState));
                    // NONE is first turned into NOT_EXPORTED, then this run's mark is ORed in.
                    // With the light ignored, that means FIBU_EXPORTED and a "FIBU-Export am" date
                    // in yyyy-MM-dd. Otherwise it means DMS_EXPORTED, a "DMS-Export am" date and
                    // LOCKED editing. Close undoes these marks if the XML write fails.
                    if (_bSetDocState)
                    {
                        DocState docState = new DocState();
                        if (Heftung.ExportStatus == ExportingState.NONE) 
                            Heftung.ExportStatus = ExportingState.NOT_EXPORTED;
                        if (_ignoreSignallightStateOnXMLExport)
                        {
                            docState.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;
                            idx.SetIndexField("FIBU-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                        }
                        else
                        {
                            docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                            idx.SetIndexField("DMS-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                            docState.EditingState = EditingState.LOCKED;
                        }
                        //Sichern des Index
                        idx.SaveToDB(_SystemContext);
                        // The index, with the new date and any DEEP_LINK, is saved before the
                        // document state is assigned.
                        Heftung.DocumentState = docState;
                    }
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, String.Format(@"DsXMLExport7::ExpDocument{0} Füge Heftung zu _lExportedDocs hinzu : {1}", Environment.NewLine, _lExportedDocs.Count));
                    // Recorded whether or not SetDocState is on. Close walks this list if writing
                    // the XML fails.
                    _lExportedDocs.Add(Heftung);
                    #endregion
                }
                else
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool
                        .Get(ProductName.ClientServerService)
                        .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Aufräumen....");
                    // Rejected document: every file this call placed in the export or temp folders
                    // is deleted. Failures are logged only, so a leftover file may remain without
                    // a FILES row.
                    foreach (string s in lTmpFiles2Delete)
                    {
                        if (File.Exists(s))
                        {
                            try
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, "DsXMLExport7::ExpDocument" + Environment.NewLine + " Lösche: " + s);
                                File.Delete(s);
                            }
                            catch (Exception ex)
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool
                                    .Get(ProductName.ClientServerService)
                                    .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} Fehler beim Löschen: {1}", Environment.NewLine, ex));
                            }
                        }
                    }

                }
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0} bIsFolderEntry: {1}", Environment.NewLine, bIsFolderEntry));

                // Without a folder entry, each document is closed into its own file right away.
                // bIsOpen is cleared first, so the next document runs Open again and gets the next
                // free name. If Close fails, the method returns false and the counter is not
                // raised.
                if (!bIsFolderEntry)
                {
                    bIsOpen = false;
                    if (!Close())
                        return false;
                }


                // Only accepted documents are counted. GetReport shows this number against
                // nToExpotedDocCounter.
                if (bAllowExport)
                    nExportedDocCounter++;

                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool
                    .Get(ProductName.ClientServerService)
                    .WriteLogEntry(LogEntryType.DEBUG, string.Format(@"DsXMLExport7::ExpDocument{0}Rückgabewert (ExpDocument): {1} - ExportedDocCounter: {2}", 
                                                    Environment.NewLine,
                                                    bAllowExport,
                                                    nExportedDocCounter));

                return bAllowExport;
            }
            finally
            {
                // With logging on, the whole dataset is serialized to the log after every call,
                // whatever the outcome. Any error while doing so is swallowed, so logging never
                // changes the result.
                try
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                    {
                        DsXMLExport7 ds = (DsXMLExport7)_Data;
                        using (StringWriter sw = new StringWriter())
                        {
                            ds.WriteXml(sw);
                            LogPool
                            .Get(ProductName.ClientServerService)
                            .WriteLogEntry(LogEntryType.WARNING, @"DsXMLExport7::ExpDocument-Finally" + Environment.NewLine + @" XML-Result: " + Environment.NewLine + @" " + sw.ToString());
                        }
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Looks nLiefKontoNr up as a personal account three times, under the Kreditoren (2),
        /// Debitoren (1) and Sammelkonto (0) regions. Returns one PERSONENKONTEN row per lookup
        /// that finds an account, in that order. Rows are created but not added; ExpDocument adds
        /// them after its duplicate check. A failed connection or lookup just yields no row, so the
        /// result may be empty.
        /// </summary>
        private DsXMLExport7.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport7 ds, long nLiefKontoNr)
        {
            List<DsXMLExport7.PERSONENKONTENRow> lPersonenKontenRow = new List<DsXMLExport7.PERSONENKONTENRow>();

            List<CPersonenkonto> al = new List<CPersonenkonto>();

            CPersonenkonto kre = null, deb = null, sam = null;

            #region Personendaten
            // If the connection does not open, the lookups below throw, and each catch leaves its
            // account null.
            using (OdbcConnection connUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    connUD.Open();
                }
                catch
                {
                    kre = null; deb = null; sam = null;
                }

                #region Kreditoren
                try
                {
                    PersonenKontoInfo pkInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 2, connUD, false);
                    kre = CKonten.ToPersonenKontoInfo(pkInfo, connUD);
                }
                catch
                {
                    kre = null;
                }
                #endregion

                #region Debitoren
                try
                {
                    PersonenKontoInfo pkInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 1, connUD, false);
                    deb = CKonten.ToPersonenKontoInfo(pkInfo, connUD);
                }
                catch
                {
                    deb = null;
                }
                #endregion

                #region Sammelkonto
                try
                {
                    PersonenKontoInfo pkInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 0, connUD, false);
                    sam = CKonten.ToPersonenKontoInfo(pkInfo, connUD);
                }
                catch
                {
                    sam = null;
                }
                #endregion
            }

            // Only found accounts are kept. An account known as both creditor and debitor gives
            // two rows with the same NR but different SA.
            if (kre != null)
                al.Add(kre);
            if (deb != null)
                al.Add(deb);
            if (sam != null)
                al.Add(sam);

            foreach (CPersonenkonto pinfo in al)
            {
                DsXMLExport7.PERSONENKONTENRow pkRow = ds.PERSONENKONTEN.NewPERSONENKONTENRow();
                pkRow.KANZLEI = pinfo.Kanzlei;
                pkRow.BETRIEBNR = pinfo.BetriebsNr;
                // NR is the queried number, while KANZLEI, BETRIEBNR and SA come from the account
                // found. SA is the key that separates the rows in ExpDocument's duplicate check.
                pkRow.NR = nLiefKontoNr;
                pkRow.SA = (int)pinfo.SA;
                pkRow.BEZEICHNUNG = pinfo.Bezeichung;
                pkRow.U_ST_ID = pinfo.U_ST_ID;
                pkRow.STEUERNR = pinfo.STEUERNR;
                pkRow.KOSTMENGE = pinfo.KOST_WERT;
                pkRow.NZT = pinfo.NZT;
                pkRow.ZKZ = pinfo.ZKZ;
                pkRow.SP = pinfo.SP;
                pkRow.ST = pinfo.ST;
                pkRow.MKZ = pinfo.MKZ;
                pkRow.BANKKONTO = pinfo.BANKKONTO;
                pkRow.BLZ = pinfo.BLZ;
                pkRow.BANKKONTO2 = pinfo.BANKKONTO2;
                pkRow.BLZ2 = pinfo.BLZ2;
                pkRow.IBAN = pinfo.IBAN;
                pkRow.IBAN2 = pinfo.IBAN2;
                pkRow.STRASSE = pinfo.Kontakt.Strasse;
                pkRow.PLZ = pinfo.Kontakt.PLZ;
                pkRow.PLZ_AN = pinfo.Kontakt.PLZ_AN;
                pkRow.ORT = pinfo.Kontakt.Ort;
                pkRow.POSTFACH = pinfo.Kontakt.Postfach;
                pkRow.LAND = pinfo.Kontakt.Land;
                pkRow.TEL1 = pinfo.Kontakt.Tel1;
                pkRow.TEL2 = pinfo.Kontakt.Tel2;
                pkRow.FAX = pinfo.Kontakt.Fax;
                pkRow.EMAIL = pinfo.Kontakt.EMail;
                pkRow.KUNDENNR = pinfo.KundenNr;
                pkRow.FIRMENBEZ = pinfo.FirmenBez;
                pkRow.MND_NAME = pinfo.MND_NAME;
                pkRow.MND_STRASSE = pinfo.MND_STRASSE;
                pkRow.MND_PLZ = pinfo.MND_PLZ;
                pkRow.MND_PLZ_AN = pinfo.MND_PLZ_AN;
                pkRow.MND_ORT = pinfo.MND_ORT;
                pkRow.MND_POSTFACH = pinfo.MND_POSTFACH;
                pkRow.MND_13B = pinfo.MND_13B;
                pkRow.MND_RNR_MUSTER = pinfo.MND_RNR_MUSTER;
                pkRow.MND_EU = pinfo.MND_EU;
                pkRow.BIC1 = pinfo.BIC1;
                pkRow.BIC2 = pinfo.BIC2;
                pkRow.LKZ = pinfo.LKZ;
                pkRow.MND_LKZ = pinfo.MND_LKZ;
                // Without a standard posting rule, KOST_1 and KOST_2 stay unset.
                if (pinfo.StandardKontierung != null)
                {
                    pkRow.KOST_1 = pinfo.StandardKontierung.Kost_1;
                    pkRow.KOST_2 = pinfo.StandardKontierung.Kost_2;
                }

                lPersonenKontenRow.Add(pkRow);
            }
            #endregion

            return lPersonenKontenRow.ToArray();
        }

        /// <summary>
        /// Collects general ledger account nKontoNr in lSachKonten for the KONTEN output, merging
        /// duplicates by Nr, Kanzlei and BetriebsNr. Numbers 0 or below are ignored. A failing
        /// connection or lookup leaves sk null and adds nothing. nUnterKonto -1 means no
        /// sub-account.
        /// </summary>
        private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<Konten.CSachkonto> lSachKonten)
        {
            if (nKontoNr <= 0)
                return;

            CSachkonto sk = null;
            using(OdbcConnection connUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    connUD.Open();
                }
                catch
                {
                }
                try
                {
                    // The lookup uses the context's client, Kanzlei, Fibu type and GlbBetriebNr,
                    // and takes over all of the account's sub-accounts in sk so the requested one
                    // can be picked below.
                    SachKontoInfo info = SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, connUD);
                    sk = new CSachkonto()
                    {
                        Nr = info.NR,
                        MandNr = info.MANDNR,
                        Kanzlei = info.KANZLEI,
                        BetriebsNr = info.BETRIEBNR,
                        Fibu = info.FIBU,
                        KST = info.KST,
                        KTR = info.KTR,
                        StrBeschreibung = info.BEZEICHNUNG
                    };
                    if (info.Unterkonten != null && info.Unterkonten.Length > 0)
                    {
                        sk.Unterkonten = info.Unterkonten.ToArray();
                    }
                }
                catch
                {
                }
            }
            if (sk != null)
            {
                // Existing entries are matched by Nr, Kanzlei and BetriebsNr. For example, account
                // 4400 collected once with sub-account 1 and again with sub-account 2 ends as one
                // entry holding both sub-accounts.
                CSachkonto du = lSachKonten.FirstOrDefault(f => f.Nr == sk.Nr && f.Kanzlei == sk.Kanzlei && f.BetriebsNr == sk.BetriebsNr);
                if (du == null)
                {
                    CSachkonto neu = new CSachkonto()
                    {                        
                        Nr = sk.Nr,
                        MandNr = sk.MandNr,
                        Kanzlei = sk.Kanzlei,
                        BetriebsNr = sk.BetriebsNr,
                        Fibu = sk.Fibu,
                        KST = sk.KST,
                        KTR = sk.KTR,
                        StrBeschreibung = sk.StrBeschreibung
                        
                    };

                    // A new entry carries at most the one requested sub-account, and only if the
                    // account really has it. Other sub-accounts of the account are not exported.
                    if (nUnterKonto != -1)
                    {
                        if (sk.Unterkonten != null && sk.Unterkonten.Length > 0)
                        {
                            UKNRInfo ukInfo = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                            if(ukInfo != null)
                            {
                                UKNRInfo info = new UKNRInfo()
                                {
                                    MANDNR = ukInfo.MANDNR,
                                    KANZLEI = ukInfo.KANZLEI,
                                    BETRIEBNR = ukInfo.BETRIEBNR,
                                    FIBU = ukInfo.FIBU,
                                    SK_NR = ukInfo.SK_NR,
                                    UKNR = ukInfo.UKNR,
                                    BEZEICHNUNG = ukInfo.BEZEICHNUNG
                                };
                                neu.Unterkonten = new UKNRInfo[] { info };
                            }
                        }
                    }
                    lSachKonten.Add(neu);
                }
                else
                {
                    // For an existing entry, the requested sub-account is appended only if the
                    // account has it and the entry does not list it yet. An entry without
                    // sub-accounts gets a one-element array.
                    if (nUnterKonto != -1)
                    {
                        if (sk.Unterkonten != null && sk.Unterkonten.Length > 0)
                        {
                            UKNRInfo ukInfo = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                            if (ukInfo != null)
                            {
                                #region Prüfen ob im Ziel-Konto der UKNR schon vorhanden ist
                                if (du.Unterkonten != null && du.Unterkonten.Length > 0)
                                {
                                    UKNRInfo ukvorhanden = du.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                                    if (ukvorhanden == null)
                                    {//Hinzufügen
                                        List<UKNRInfo> ids = du.Unterkonten.ToList();
                                        UKNRInfo info = new UKNRInfo()
                                        {
                                            MANDNR = ukInfo.MANDNR,
                                            KANZLEI = ukInfo.KANZLEI,
                                            BETRIEBNR = ukInfo.BETRIEBNR,
                                            FIBU = ukInfo.FIBU,
                                            SK_NR = ukInfo.SK_NR,
                                            UKNR = ukInfo.UKNR,
                                            BEZEICHNUNG = ukInfo.BEZEICHNUNG
                                        };
                                        ids.Add(ukInfo);
                                        du.Unterkonten = ids.ToArray();
                                    }
                                }
                                else
                                {
                                    UKNRInfo info = new UKNRInfo()
                                    {
                                        MANDNR = ukInfo.MANDNR,
                                        KANZLEI = ukInfo.KANZLEI,
                                        BETRIEBNR = ukInfo.BETRIEBNR,
                                        FIBU = ukInfo.FIBU,
                                        SK_NR = ukInfo.SK_NR,
                                        UKNR = ukInfo.UKNR,
                                        BEZEICHNUNG = ukInfo.BEZEICHNUNG
                                    };
                                    du.Unterkonten = new UKNRInfo[] { info };
                                }
                                #endregion
                            }
                        }
                    }

                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the summary text "Es wurden X von Y Heftungen exportiert.", with X from
        /// nExportedDocCounter and Y from nToExpotedDocCounter.
        /// </summary>
        public string GetReport()
        {
            return string.Format("Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter.ToString(), nToExpotedDocCounter.ToString());
        }

        #region Private Methods
        /// <summary>
        /// Renders one page into outFileName. DOC_ELECTRONIC_VIEW and DOC_PRINT use the page's
        /// document file, the two thumbnail kinds use the thumbnail file, and DOC_ANN_BRANDING_VIEW
        /// uses the document file with its annotation file burned in. Any other DOK_ART returns
        /// false without output. On success outFileInfo is filled by CExportDS.BuildExportFileInfo;
        /// otherwise it stays empty.
        /// </summary>
        private bool CreateViewExportFile(PAGE_UNION page, DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, CSystemContext sysContext)
        {
            bool bSuccess = false;
            outFileInfo = new EXPORT_FILE_INFO();
            //Hole DocFile bzw. Thumb
            bool bAnno = false;
            string inFileNameClear = "";
            string inFileNameAnno = "";
            switch (docArt)
            {
                case DOK_ART.DOC_ELECTRONIC_VIEW:
                case DOK_ART.DOC_PRINT:
                    inFileNameClear = page.fDocFile.strPath;
                    break;
                case DOK_ART.DOC_THUMBNAIL_24:
                case DOK_ART.DOC_THUMBNAIL_96:
                    inFileNameClear = page.fThumbFile.strPath;
                    break;
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    inFileNameClear = page.fDocFile.strPath;
                    inFileNameAnno = page.fAnnoFile.strPath;
                    bAnno = true;
                    break;
                default:
                    return false;
            }

            outFileInfo = new EXPORT_FILE_INFO();
            // The Convert result is both stored and tested. Only a successful conversion fills
            // outFileInfo, whose MD5, ERSTELLT and FILESIZE ExpDocument then copies into a FILES
            // row.
            if (bSuccess = ImageHelperAnnoSupport.Convert(inFileNameClear, inFileNameAnno, outFileName, bAnno, outFileFormat, sysContext))
                outFileInfo = CExportDS.BuildExportFileInfo(outFileName, docArt);
            return bSuccess;
        }

        /// <summary>
        /// Combined version of the conversion. It writes all pages into one PDF or multi-page TIFF
        /// at outFileName, using sTmpPath as work space. DOC_ELECTRONIC_VIEW and DOC_PRINT convert
        /// without annotations, DOC_ANN_BRANDING_VIEW burns them in, and every other DOK_ART
        /// returns false with an empty outFileInfo.
        /// </summary>
        private bool CreateViewExportFile(PAGE_UNION[] pages, DOK_ART docArt, string sTmpPath, string outFileName, CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
        {
            bool bSuccess = false;
            outFileInfo = new EXPORT_FILE_INFO();
            bool bAnno = false;
            switch (docArt)
            {
                case DOK_ART.DOC_ELECTRONIC_VIEW:
                case DOK_ART.DOC_PRINT:
                    break;
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    bAnno = true;
                    break;
                default:
                    return false;
            }

            outFileInfo = new EXPORT_FILE_INFO();
            // Only a successful conversion fills outFileInfo. Its ART value is what ExpDocument
            // writes into the container's FILES row.
            if (bSuccess = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, bAnno, outFileFormat, userContext))
                outFileInfo = CExportDS.BuildExportFileInfo(outFileName, docArt);
            return bSuccess;
        }
        #endregion
    }
}
