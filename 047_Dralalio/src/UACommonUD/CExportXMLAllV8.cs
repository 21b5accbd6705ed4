/*
 * Builds one XML export file from a batch of captured documents, together with their page,
 * thumbnail, full-text, annotation and original files in an Exportfiles subfolder. Open is called
 * lazily from the first ExpDocument. It reserves a numbered Export.xml with a companion lock file
 * and seeds the shared DsXMLExport8 dataset with its MANDANTEN and BEARBEITER rows. Each
 * ExpDocument call stages its rows in local lists and adds them to the dataset only if every step
 * for that document succeeded. Close writes the dataset with its schema, rolls back the states of
 * the documents in _lExportedDocs if writing fails, and releases the lock file and temporary
 * directory.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using Dralalio.UACommon;
using Dralalio.Common;
using Dralalio.DB;
using common_cs;
using System.IO;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using Dralalio.UACommonUD.Konten;
using UAManagement.Fibu;
using UAManagement;
using Dralalio.Context;
using UAManagement.Wawi;
using UAManagement.Viewer;
using UAManagement.Logging;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Keeps one export open across several ExpDocument calls. Open seeds the dataset and reserves
    /// the files, ExpDocument appends accepted documents and records them in _lExportedDocs, and
    /// Close writes and releases everything. With bIsFolderEntry true, several documents share one
    /// XML; otherwise each document is closed into its own numbered file at once. Set the public
    /// switches before exporting: ExpDocument reads them for every document, and Close chooses its
    /// rollback by the ignore flag as it stands at that moment.
    /// </summary>
    public class CExportXMLAllV8 : CExportDS, IExportXml
    {
        /// <summary>
        /// When true, ExpDocument exports documents whatever their signal light. It ORs in
        /// FIBU_EXPORTED with a "FIBU-Export am" index date instead of DMS_EXPORTED with
        /// "DMS-Export am" and LOCKED, and Close rolls back the FIBU variant on a failed write.
        /// Toggling it between ExpDocument and Close makes the rollback act on the other flag than
        /// the one that was set.
        /// </summary>
        private bool _ignoreSignallightStateOnXMLExport = false;
        public bool IgnoreSignallightStateOnXMLExport
        {
            get { return _ignoreSignallightStateOnXMLExport; }
            set { _ignoreSignallightStateOnXMLExport = value; }
        }

        /// <summary>
        /// When set, each page whose ORGINAL value is not blank also has its original file moved
        /// into Exportfiles\Origins and described by an ART 8 row. ExpDocument clears it for the
        /// DOKLAGE module, and that clear stays in effect for every later call on the same
        /// instance.
        /// </summary>
        protected bool _bExportWithOrigins = false;
        public bool ExportWithOrigins
        {
            get { return _bExportWithOrigins; }
            set { _bExportWithOrigins = value; }
        }

        /// <summary>
        /// Requests extra files with annotations burned in. In the per-page path this is one TIF
        /// per picture page; in the PDF or multi-TIFF path it is one container covering all pages.
        /// It is forced off for the DOKLAGE module. The constructor logs the system setting of the
        /// same name but does not copy it into this field, so only the property or a subclass sets
        /// it.
        /// </summary>
        protected bool _bExportWithAnnoBranding = false;
        public bool ExportWithAnnoBranding
        {
            get { return _bExportWithAnnoBranding; }
            set { _bExportWithAnnoBranding = value; }
        }

        /// <summary>
        /// Full path of the XML file reserved by Open, for example &lt;dir&gt;\Export.xml or
        /// &lt;dir&gt;\Export_0003.xml. It is empty until Open has run, and Close deletes the file
        /// when no DOCUMENTS row was added.
        /// </summary>
        protected string _ExportXmlFileName = "";

        /// <summary>
        /// In Open, this decides whether a placeholder MANDANTEN row is written when the Mandant
        /// lookup returns null. ExpDocument also passes it on to GetLieferantenRows and
        /// MerkeSachKonto.
        /// </summary>
        protected IExternFibu _externFibu = null;

        /// <summary>
        /// Reads and writes the base class's _ExportDir. Open rejects an empty value or c:\ and
        /// stores the CleanPath result back. A value set after Open does not move the reserved XML
        /// file, but later ExpDocument calls build the Exportfiles folder from it.
        /// </summary>
        public string ExportDir
        {
            get { return this._ExportDir; }
            set { this._ExportDir = value; }
        }

        /// <summary>
        /// Path reserved by the most recent Open. It keeps that value after Close, including when
        /// Close deleted the file because no document was added.
        /// </summary>
        public string ExportXmlFileName
        {
            get { return _ExportXmlFileName; }
        }

        /// <summary>
        /// When true, ExpDocument still writes index, booking and goods-receipt rows but skips all
        /// file handling. No FILES rows, no Exportfiles folder and no per-document temporary
        /// directory are created.
        /// </summary>
        private bool _bOnlyXML = false;
        public bool OnlyXML
        {
            get
            {
                return _bOnlyXML;
            }
            set
            {
                _bOnlyXML = value;
            }
        }

        /// <summary>
        /// Controls two steps in ExpDocument, and defaults to true. With it set, documents already
        /// in DMS_EXPORTED or DMS_FIBU_EXPORTED are skipped as done, and each exported document
        /// gets its export state and export date index field written back. With it false, the same
        /// document can be exported again and no export state or date is recorded.
        /// </summary>
        protected bool _bSetDocState = true;

        public bool SetDocState
        {
            get { return _bSetDocState; }
            set { _bSetDocState = value; }
        }
        /// <summary>
        /// Selects the file layout. DEFAULT exports each page file on its own, MULTI_TIFF and PDF
        /// merge all page files into one container, and any other value makes ExpDocument reject
        /// the document. This class only ever assigns DEFAULT, for the DOKLAGE module.
        /// </summary>
        protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;
        /// <summary>
        /// The three contexts come from the constructor. The system context supplies the ODBC
        /// connection string, the logging switch and deep-link settings. The Mandant context
        /// supplies the numbers for every account and Mandant lookup. The user context supplies the
        /// operator's short code, name and temporary folders.
        /// </summary>
        protected CSystemContext _SystemContext = null;
        private CMandantContext _MandantenContext = null;
        private CUserContext _UserContext = null;

        /// <summary>
        /// Limit filled by CExportDS.GetExpFileCountExceedLim in the constructor. Open compares the
        /// number of *.xml files in the export directory against it.
        /// </summary>
        private int _nExpFileCountExceedLim = 0;
        /// <summary>
        /// Per-user temporary directory from CHelpers.GetUIDTempDir, created by Open if missing.
        /// The PDF and multi-TIFF path fetches page files into it, and Close tries to remove it.
        /// </summary>
        protected DirectoryInfo _diTempDir = null;
        /// <summary>
        /// Reset by each Open and set when more than _nExpFileCountExceedLim .xml files sit in the
        /// export directory, counting the one just created. Example with limit 100: 100 files leave
        /// it false, 101 files set it.
        /// </summary>
        private bool _bExpFileCountExceeds = false;
        /// <summary>
        /// Held open from Open to Close so the reserved file name stays taken. Close writes the
        /// dataset into it and then closes it.
        /// </summary>
        private FileStream _fsExporXml = null;
        /// <summary>
        /// Stream on the .lock file next to the XML, opened with DeleteOnClose. The lock file
        /// disappears as soon as this stream is closed, whether in Close or on an Open failure.
        /// </summary>
        private FileStream _fsLockFile = null;
        /// <summary>
        /// DOKLAGE makes ExpDocument fall back to the per-page layout without origins or branding.
        /// The default is BUCH_EXPORT.
        /// </summary>
        internal UniarchModul _modul = UniarchModul.BUCH_EXPORT;
        /// <summary>
        /// Set by the first exported document whose SBA_ARCHIVAR index value names a user other
        /// than the current one. From then on, every document handled by this instance uses that
        /// short code and name as file creator and deep-link issuer, and Close writes them into the
        /// BEARBEITER row.
        /// </summary>
        private bool _bHasSBA_Archivar = false;
        private string _sSBA_ArchivarKuerzel = null;
        private string _sSBA_ArchivarName = null;


        /// <summary>
        /// Stores the contexts and switches, passes sDir to the CExportDS constructor and reads the
        /// file-count limit. Nothing is opened here; Open runs from the first ExpDocument. The
        /// debug entry shows the system settings for origins, branding and out file format, which
        /// are not copied into _bExportWithOrigins, _bExportWithAnnoBranding or _fileOutType here.
        /// </summary>
        public CExportXMLAllV8(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, bool bOnlyXML, bool bSetDocState)
            : base(sDir)
        {
            _SystemContext = systemContext;
            _MandantenContext = mandantenContext;
            _UserContext = userContext;
            _externFibu = extFibu;
            _bOnlyXML = bOnlyXML;
            this._bSetDocState = bSetDocState;
            // The out parameter fills _nExpFileCountExceedLim. Example: with a limit of 0, the
            // first Open already counts its own new XML file, 1 > 0, and sets the exceed flag.
            CExportDS.GetExpFileCountExceedLim(systemContext, out this._nExpFileCountExceedLim);
            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8 Constructor {Environment.NewLine}\tExternFibu: {((_externFibu != null) ? _externFibu.GetType().ToString() : "keine") }\n\tOnlyXML: {bOnlyXML}\n\tSetDocState: {bSetDocState}\n\tExportWithOrigins: {_SystemContext.Data.ExtDMSExportWithOrigins}\n\tExportWithAnnoBranding: {_SystemContext.Data.ExtDmsExportWithAnnoBranding}\n\tExtDmsUDOutFileFormat: {_SystemContext.Data.ExtDmsUDOutFileFormat}");
        }

        /// <summary>
        /// Reports the result of the most recent Open. It is false before the first document has
        /// opened an export.
        /// </summary>
        public bool ExpFileCountExceeds
        {
            get { return _bExpFileCountExceeds; }
        }

        /// <summary>
        /// Documents added to the dataset since the last Open, in export order. Close walks this
        /// list to undo their export states if the XML cannot be written. Open replaces it with an
        /// empty list, so each export starts a fresh rollback set.
        /// </summary>
        protected List<CCapUDDocument> _lExportedDocs = null;
        /// <summary>
        /// Prepares one export file. It validates and creates the export and temporary directories,
        /// picks a free Export.xml name, takes the lock and XML streams, counts the existing XML
        /// files, and seeds the dataset with the MANDANTEN and BEARBEITER rows. The name check,
        /// stream creation and seeding set _sLastErrorMessage before returning false; the directory
        /// checks only log. ExpDocument sets bIsOpen from the result.
        /// </summary>
        protected override bool Open()
        {
            _lExportedDocs = new List<CCapUDDocument>();

            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8::Open");
            // A new dataset replaces any earlier one, so rows from a previous Open are dropped and
            // each export starts empty.
            _Data = new DsXMLExport8();
            if (_Data == null)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 (_Data) == null - [return false]");
                return false;
            }
            // Rejects an empty path and the literal c:\ before cleaning. The comparison is exact
            // and case-sensitive on the raw string.
            if (String.IsNullOrEmpty(_ExportDir) || _ExportDir == @"c:\")
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, "CExportXMLAllV8 (_ExportDir leer oder null) oder c:\\  - [return false]");
                return false;
            }

            // The cleaned path is stored back, so the XML name, the file count and the Exportfiles
            // folder are all built from it.
            _ExportDir = CHelpers.CleanPath(_ExportDir);

            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 erstelle Export-Verzeichnis: " + _ExportDir);

            DirectoryInfo exportDir;
            exportDir = new DirectoryInfo(_ExportDir);

            // DirectoryInfo.Create also creates missing parent directories. A failure ends Open
            // with false but leaves _sLastErrorMessage unchanged.
            if (!exportDir.Exists)
            {
                try
                {
                    exportDir.Create();
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 erstelle Export-Verzeichnis: OK");
                }
                catch (Exception ex)
                {

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, "CExportXMLAllV8 Fehler beim Erstellen des Export-Verzeichnises: " + ex.ToString() + " - [return false]");
                    return false;
                }
            }

            string azTempDir;
            // The user temp directory becomes _diTempDir. The PDF and multi-TIFF path later
            // fetches page files into it, and Close removes it only if it is empty by then.
            azTempDir = CHelpers.GetUIDTempDir(_UserContext);
            _diTempDir = new DirectoryInfo(azTempDir);

            if (!_diTempDir.Exists)
            {
                try
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 Erstelle (GetUIDTempDir): " + azTempDir);
                    _diTempDir.Create();
                }
                catch (Exception ex)
                {

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, "CExportXMLAllV8 Fehler (GetUIDTempDir): " + ex.ToString() + " - [return false]");
                    return false;
                }
            }

            string sExtFileName;
            sExtFileName = "Export";
            // Starts from <dir>\Export.xml with a hard-coded backslash separator between the
            // cleaned directory and the name.
            _ExportXmlFileName = String.Format("{0}\\{1}.xml", _ExportDir, sExtFileName);
            if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 XmlExportFilename: " + _ExportXmlFileName);
            // The exceed flag is reset before counting, so a value from an earlier Open cannot
            // carry over if the count below fails.
            this._bExpFileCountExceeds = false;

            try
            {
                Int32 nCounter;
                nCounter = 0;
                // Probes Export_0001.xml, Export_0002.xml and so on until a name is free. Example:
                // Export.xml and Export_0001.xml exist, so the loop tries 0001, finds it taken,
                // then takes 0002. The format 0000 pads to four digits, and past 9999 the number
                // just grows wider, such as Export_10000.xml.
                while (File.Exists(_ExportXmlFileName))
                {
                    nCounter++;
                    _ExportXmlFileName = String.Format("{0}\\{1}_{2}.xml", _ExportDir, sExtFileName, nCounter.ToString("0000"));
                }

            }
            catch (Exception ex)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, "CExportXMLAllV8 Fehler bei der Existenzprüfung der Xml-Datei " + _ExportXmlFileName + "." + Environment.NewLine + ex.Message + " - [return false]");
                _sLastErrorMessage = String.Format("Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
                return false;
            }

            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "Resultierender DsXMLExport8 XmlExportFilename: " + _ExportXmlFileName);
            try
            {
                // The lock file takes the XML name with a .lock extension, for example
                // Export_0002.lock, and is created before the XML. DeleteOnClose removes it when
                // _fsLockFile closes. The XML stream then stays open until Close.
                _fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, System.IO.FileOptions.DeleteOnClose);
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 Erzeuge lock File: " + _fsLockFile.Name);
                _fsExporXml = File.Create(_ExportXmlFileName);
            }
            catch (Exception ex)
            {
                // If either stream fails, the lock stream is closed, which deletes the lock file,
                // and Open reports the XML file name in _sLastErrorMessage.
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, "CExportXMLAllV8 Fehler beim Erstellen des lock File: " + ex.ToString() + " - [return false]");
                _fsExporXml = null;
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;
                _sLastErrorMessage = String.Format("Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
                return false;
            }

            try
            {
                // Counts top-level *.xml files after the new one exists, so the fresh export
                // counts toward the limit. A failure here is only logged, and the flag stays
                // false.
                int res = Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;
                if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8 Anzahl Dateien im Export-Verzeichnisses: {res}");
                if(res > _nExpFileCountExceedLim)
                    this._bExpFileCountExceeds = true;
            }
            catch (Exception)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, "CExportXMLAllV8 Fehler beim Ermitteln der Dateien im Export-Verzeichnis: " + _ExportDir);
            }

            try
            {
                // Any exception in this block reaches the catch below, which closes and deletes
                // the reserved files so a failed Open leaves no XML behind.
                DsXMLExport8 ds = (DsXMLExport8)_Data;

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 Füllen der Mandantendaten...");
                // Looks up the Mandant by number, Kanzlei and Fibu on its own ODBC connection. The
                // using block closes that connection before the mapping step runs.
                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    var fibuMandant = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr,
                                                                        _MandantenContext.Data.Kanzlei,
                                                                        (int)_SystemContext.Data.Fibu,
                                                                        conn);

                    // A null lookup writes a placeholder row named Gelöschter Mandant with blank
                    // fields, but only when an external Fibu is set. Without one, the MANDANTEN
                    // table stays empty for this export.
                    if (fibuMandant == null)
                    {
                        if (_externFibu != null)
                        {
                            DsXMLExport8.MANDANTENRow mrow = ds.MANDANTEN.NewMANDANTENRow();
                            mrow.MANDANTENNR = _MandantenContext.Data.MandantNr;
                            mrow.KANZLEI = _MandantenContext.Data.Kanzlei;
                            mrow.BETRIEBNR = 0;
                            mrow.BESCHR = "Gelöschter Mandant";
                            mrow.STEUERNR = "";
                            mrow.USTID = "";
                            mrow.BANKKONTO = "";
                            mrow.BANKKONTO2 = "";
                            mrow.BLZ = "";
                            mrow.BLZ2 = "";
                            mrow.IBAN = "";
                            mrow.IBAN2 = "";
                            mrow.FIRMENBEZ = "";
                            mrow.STRASSE = "";
                            mrow.PLZ = 0;
                            mrow.ORT = "";
                            mrow.LAND = "";
                            mrow.TEL1 = "";
                            mrow.TEL2 = "";
                            mrow.FAX = "";
                            mrow.EMAIL = "";
                            mrow.WEB = "";
                            mrow.POSTFACH = "";
                            ds.MANDANTEN.AddMANDANTENRow(mrow);
                        }
                    }
                    else
                    {
                        // A found Mandant is copied field by field, with BETRIEBNR set to 0 as in
                        // the placeholder.
                        DsXMLExport8.MANDANTENRow mrow = ds.MANDANTEN.NewMANDANTENRow();
                        mrow.MANDANTENNR = fibuMandant.MANDANTENNR;
                        mrow.KANZLEI = fibuMandant.KANZLEI;
                        mrow.BETRIEBNR = 0;
                        mrow.BESCHR = fibuMandant.BESCHR;
                        mrow.STEUERNR = fibuMandant.STEUERNR;
                        mrow.USTID = fibuMandant.USTID;
                        mrow.BANKKONTO = fibuMandant.BANKKONTO;
                        mrow.BANKKONTO2 = fibuMandant.BANKKONTO2;
                        mrow.BLZ = fibuMandant.BLZ;
                        mrow.BLZ2 = fibuMandant.BLZ2;
                        mrow.IBAN = fibuMandant.IBAN;
                        mrow.IBAN2 = fibuMandant.IBAN2;
                        mrow.FIRMENBEZ = fibuMandant.FIRMENBEZ;
                        mrow.STRASSE = fibuMandant.STRASSE;
                        // PLZ is stored as a number only when the whole text parses as an int;
                        // otherwise the PLZ column is left unset. The text goes to PLZ_AN in
                        // either case. Example: 12345 fills both columns, while D-12345 fills only
                        // PLZ_AN.
                        int plz;
                        if (int.TryParse(fibuMandant.PLZ, out plz))
                            mrow.PLZ = plz;
                        mrow.ORT = fibuMandant.ORT;
                        mrow.LAND = fibuMandant.LAND;
                        mrow.TEL1 = fibuMandant.TEL1;
                        mrow.TEL2 = fibuMandant.TEL2;
                        mrow.FAX = fibuMandant.FAX;
                        mrow.EMAIL = fibuMandant.EMAIL;
                        mrow.WEB = fibuMandant.WEB;
                        mrow.POSTFACH = fibuMandant.POSTFACH;
                        mrow.PLZ_AN = fibuMandant.PLZ;
                        mrow.LKZ = fibuMandant.LKZ;
                        ds.MANDANTEN.AddMANDANTENRow(mrow);
                    }
                }

                // Runs only after the MANDANTEN row exists. Close later rewrites MANDANT and
                // SYS_ARO index values whenever _mappedMand is set.
                ApplyMapping2Mandant();

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 Füllen der Mandantendaten...OK");

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 Füllen der Bearbeiterdaten...");

                // Creates exactly one BEARBEITER row per Open, stamped in dd.MM.yyyy HH:mm form
                // with the current user. ExpDocument fills BUCHUNGSZEITRAUM only while the table
                // holds this single row, and Close overwrites Rows[0] with the archivar.
                DsXMLExport8.BEARBEITERRow brow = ds.BEARBEITER.NewBEARBEITERRow();
                brow.EXPORTIERT_AM = System.DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                brow.USER = _UserContext.Data.StrKuerzel;
                brow.NAME = _UserContext.Data.StrUserName;
                ds.BEARBEITER.AddBEARBEITERRow(brow);

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, "CExportXMLAllV8 Füllen der Bearbeiterdaten...OK");
            }
            catch (System.Exception ex)
            {
                // On any seeding failure, the XML and lock streams are closed and the reserved XML
                // file is deleted. A failed delete is only logged.
                if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, string.Format("CExportXMLAllV8 Fehler beim ersten Zugriff auf DsXMLExport.{0} Fehler : {1} - [return false]", Environment.NewLine, ex));
                _sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, ex.Message);
                if (_fsExporXml != null)
                    _fsExporXml.Close();
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;
                try
                {
                    File.Delete(_ExportXmlFileName);
                }
                catch (System.Exception exc)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, string.Format("CExportXMLAllV8 Fehler beim Löschen der Export-Datei: {0} {1} Fehler : {2}", Environment.NewLine, _ExportXmlFileName, exc));
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finishes the export file in several steps. It applies the Mandant mapping and the SBA
        /// archivar to the rows already collected, writes the dataset when it holds at least one
        /// document, then closes the streams and removes an empty XML, the lock file and the temp
        /// directory. A write failure appends to _sLastErrorMessage, returns false and undoes the
        /// states ExpDocument set on the documents in _lExportedDocs. Stream and delete errors are
        /// only logged.
        /// </summary>
        protected override bool Close()
        {
            bool res = true;
            // Works on the dataset, _fsExporXml and _fsLockFile left by a successful Open.
            // ExpDocument calls it only after Open returned true.
            DsXMLExport8 ds = (DsXMLExport8)_Data;

            // With a mapped Mandant, every INDEX row named MANDANT (in any case) gets the mapped
            // number, and SYS_ARO values of the form MANDANTEN:...:RECHNUNGEN get it padded to
            // eight digits. Example: mapped number 4711 gives MANDANTEN:00004711:RECHNUNGEN. This
            // runs over all documents at once, so the INDEX rows hold the unmapped values until
            // Close.
            if (_mappedMand != null)
            {
                foreach (DsXMLExport8.INDEXRow row in ds.INDEX.Rows)
                {
                    if (row.NAME.ToUpper() == "MANDANT")
                    {
                        row.WERT = _mappedMand.MandantNr.ToString();
                    }
                    else if (row.NAME.ToUpper() == "SYS_ARO" &&
                             row.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) &&
                             row.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
                    {
                        row.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                    }
                }
            }

            // Replaces the operator in the single BEARBEITER row with the archivar taken from an
            // SBA_ARCHIVAR index field. The file header then names that user instead of the one
            // who ran the export.
            if (_bHasSBA_Archivar)
            {
                DataRow dtrowArbeiter = ds.BEARBEITER.Rows[0];

                DsXMLExport8.BEARBEITERRow dtrowArbeiter8 = dtrowArbeiter as DsXMLExport8.BEARBEITERRow;

                dtrowArbeiter8.USER = _sSBA_ArchivarKuerzel;
                dtrowArbeiter8.NAME = _sSBA_ArchivarName;
            }


            try
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("CExportXMLAllV8::Close{0} Anzahl Heftungen:  {1}", Environment.NewLine, ds.DOCUMENTS.Rows.Count));
                // An export without documents writes nothing; the finally block then deletes the
                // still empty file.
                if (ds.DOCUMENTS.Rows.Count > 0)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::Close{Environment.NewLine}" + $" Schreibe XML:  {_fsExporXml.Name}");
                    // WriteSchema puts the DsXMLExport8 schema ahead of the data, so a reader can
                    // rebuild the typed tables and relations from the file alone.
                    ds.WriteXml(_fsExporXml, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            catch (Exception ex)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, $"CExportXMLAllV8::Close{Environment.NewLine}" + $" Fehler beim Schreiben der XML:  {_fsExporXml}{Environment.NewLine}" + $" Details: {ex}");
                _sLastErrorMessage += ex.Message;
                res = false;
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::Close{Environment.NewLine}" + $" Setze Heftungs-Status : IgnoreSignalLightStateXmlExport: {_ignoreSignallightStateOnXMLExport}");
                // Undoes the state change ExpDocument made, choosing the branch by the same ignore
                // flag. In the FIBU case, FIBU_EXPORTED becomes NOT_EXPORTED and DMS_FIBU_EXPORTED
                // becomes DMS_EXPORTED. In the DMS case, DMS_EXPORTED becomes NOT_EXPORTED and
                // DMS_FIBU_EXPORTED becomes FIBU_EXPORTED. The matching export date field is
                // removed from the stored index.
                if (_lExportedDocs != null)
                {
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
                            // Each document's index is reloaded from the database by GUID rather
                            // than taken from memory, and it is saved only when the date field was
                            // present.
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
                    {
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
            finally
            {
                try
                {

                    // Runs after success and failure alike. The XML stream is closed first,
                    // because the process holds the file open and it cannot be deleted before
                    // that.
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::Close{Environment.NewLine}" + $" Heftungs-Anzahl: {ds.DOCUMENTS.Rows.Count}");
                    _fsExporXml.Close();

                    // With no DOCUMENTS rows, WriteXml was skipped and the file is empty, so it is
                    // removed. Closing _fsLockFile afterwards deletes the lock file through
                    // DeleteOnClose.
                    if (ds.DOCUMENTS.Rows.Count == 0)
                    {
                        if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::Close{Environment.NewLine}" + $" Löschen der Export-Datei: {_ExportXmlFileName}");
                        File.Delete(_ExportXmlFileName);
                    }
                    _fsExporXml = null;
                    _fsLockFile.Close();
                }
                catch (Exception ex)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, $"CExportXMLAllV8::Close{Environment.NewLine}" + $" Löschen der Export-Datei schlug fehl: {ex}");
                }

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::Close{Environment.NewLine}" + $" Löschen des Temporären-Verzeichnises: {_diTempDir.FullName}");
                // DirectoryInfo.Delete without the recursive flag removes only an empty directory.
                // Files still left in _diTempDir make the removal throw, and Close then returns
                // false.
                if (_diTempDir != null)
                {
                    if (Directory.Exists(_diTempDir.FullName))
                    {
                        try
                        {
                            _diTempDir.Delete();
                        }
                        catch (Exception exc)
                        {
                            if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, $"CExportXMLAllV8::Close{Environment.NewLine}" + $" Löschen des Temporären-Verzeichnises schlug fehl: {exc}");
                            res = false;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Exports one Heftung into the open dataset. After the skip checks it resolves the
        /// archivar, opens the export if needed, stages main, split, account, goods-receipt, index
        /// and file rows, and adds them only if bAllowExport is still true at the end; otherwise it
        /// deletes the files it wrote. Skipped documents return true without being counted. When
        /// bIsFolderEntry is false, it closes the export right away. An unknown SBA_ARCHIVAR user
        /// throws out of the method; other failures return false.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            try
            {
                bool bAllowExport = true;

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Exportiere Heftung: {Heftung.Name}");

                // The DOKLAGE module forces the per-page layout and drops origins and branding.
                // These fields stay changed for all later calls on this instance.
                if (_modul == UniarchModul.DOKLAGE)
                {
                    _fileOutType = ExtDmsOutFileType.DEFAULT;
                    _bExportWithOrigins = false;
                    _bExportWithAnnoBranding = false;
                }

                // Whether Main, Split, KONTEN and PERSONENKONTEN rows are built and added for this
                // document depends only on its ZielARO.
                bool bIsRech = CHelpers.IsRechnung(Heftung.ZielARO);

                // With state tracking on, a document that already carries a DMS export state is
                // treated as done. It is reported as success without being counted, rewritten or
                // added again.
                if (_bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Export Status: ( (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)");
                    // shortcut, exported in this session
                    return true;
                }
                else if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" IgnoreSignallightStateOnXMLExport : {IgnoreSignallightStateOnXMLExport}");

                // Unless the signal light is ignored, only GREEN documents are exported. Any other
                // light returns true, so the caller sees success although no row was added.
                if (!IgnoreSignallightStateOnXMLExport)
                {
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (Heftung.GetAsUDDocument().GetDocIndex()) ");

                // The index loaded here supplies the booking data and the INDEX rows. Removing
                // SBA_ARCHIVAR below and adding DEEP_LINK later change what gets exported.
                UDDocIndex idx = Heftung.GetAsUDDocumentExt(true).GetDocIndex();

                // Creator short code and name default to the current user. Once _bHasSBA_Archivar
                // is set, every later document uses the stored archivar and just drops its own
                // SBA_ARCHIVAR field. Otherwise, a non-empty field naming another user is looked
                // up and becomes the archivar for the rest of the session. Example: user AB
                // exports and the first document names CD, so CD and CD's name are used for that
                // document and all following ones.
                string sAggregatAppKuerzel = _UserContext.Data.StrKuerzel;
                string sAggregatBenutzerName = _UserContext.Data.StrUserName;
                if (_bHasSBA_Archivar)
                {
                    sAggregatAppKuerzel = _sSBA_ArchivarKuerzel;
                    sAggregatBenutzerName = _sSBA_ArchivarName;
                    if (idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
                    {
                        idx.IndexFields.Remove("SBA_ARCHIVAR");
                    }
                }
                else
                {
                    if (idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
                    {
                        String sarc = idx.IndexFields["SBA_ARCHIVAR"];
                        if (!String.IsNullOrEmpty(sarc))
                        {
                            sAggregatAppKuerzel = sarc;
                            // A field equal to the current user keeps the defaults and leaves
                            // _bHasSBA_Archivar unset, so a later document can still set a
                            // different archivar.
                            if (sAggregatAppKuerzel != _UserContext.Data.StrKuerzel)
                            {
                                using (OdbcConnection connUAUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    connUAUD.Open();
                                    UAManagement.FENSAREX.UserInfo ui = UAManagement.FENSAREX.User.GetById(sAggregatAppKuerzel, connUAUD);

                                    // An unknown user or a lookup error throws. No catch sits
                                    // between here and the method's finally, so the exception
                                    // leaves ExpDocument before any row for this document is
                                    // staged.
                                    if (ui == null)
                                    {
                                        throw new Exception("Benutzerkürzel '" + sAggregatAppKuerzel + "' aus 'SBA_ARCHIVAR' - Indexeintrag  existiert nicht im System.");
                                    }
                                    if (ui.Error != null)
                                    {
                                        throw new Exception("Fehler beim Zugriff  auf Benutzer mit dem Kürzel '" + sAggregatAppKuerzel + "' aus 'SBA_ARCHIVAR' - Indexeintrag. " + Environment.NewLine + " " + ui.Error.ErrorMsg);
                                    }
                                    sAggregatBenutzerName = ui.NAME;
                                }
                                _sSBA_ArchivarKuerzel = sAggregatAppKuerzel;
                                _sSBA_ArchivarName = sAggregatBenutzerName;
                                _bHasSBA_Archivar = true;
                            }
                        }
                        // The SBA_ARCHIVAR field is removed whether or not it was used, so it is
                        // absent from the exported INDEX rows.
                        idx.IndexFields.Remove("SBA_ARCHIVAR");
                    }                
                }

                // Sentinel for an unset date: BELEGDATUM and FAELLIGKEIT equal to this value are
                // left out of the Main row.
                DateTime cDDate = new DateTime(1900, 1, 1);

                // Open runs on the first document of an export. If it fails, the document is
                // rejected and bIsOpen stays false, so the next call tries to open again.
                if (!bIsOpen)
                    bIsOpen = Open();

                if (!bIsOpen)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" !bIsOpen - [return false]");
                    return false;
                }

                DsXMLExport8 ds = (DsXMLExport8)_Data;

                //Bei FolgeNr 1 die Bearbeiter Row nachpflegen, bzw. die BuPeriode wenn vorhanden, muss nicht neues Mapping beantragt werden....
                if (ds.BEARBEITER.Rows.Count == 1)
                {
                    // While the BEARBEITER table holds only the row from Open, a document whose
                    // folder sits in a BUCH_EXPORT stack copies that stack's StrBuPeriode into
                    // BUCHUNGSZEITRAUM. Each such document overwrites the value, so the last one
                    // in the export wins.
                    if (Heftung.Parent != null)
                    {
                        if (Heftung.Parent is CFolder)
                        {
                            if ((Heftung.Parent as CFolder).Parent != null)
                            {
                                CStack st = ((Heftung.Parent as CFolder).Parent as CStack);

                                if (st.Modul == UniarchModul.BUCH_EXPORT)
                                {
                                    ((DsXMLExport8.BEARBEITERRow)ds.BEARBEITER.Rows[0]).BUCHUNGSZEITRAUM = st.StrBuPeriode;
                                }
                            }
                        }
                    }
                }

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Erstelle neue HeftungsRow");

                // Rows for this document are created detached from their tables and collected in
                // these lists. Only the final block adds them, so a document that fails halfway
                // leaves no partial rows in the dataset. lTempFiles records every file written for
                // the document so the failure branch can delete them.
                DsXMLExport8.DOCUMENTSRow drowDoc = ds.DOCUMENTS.NewDOCUMENTSRow();
                DsXMLExport8.MainRow drowMain = null;
                List<CSachkonto> lSachKonten = new List<CSachkonto>();
                List<DsXMLExport8.SplitRow> lSplits = new List<DsXMLExport8.SplitRow>();
                List<DsXMLExport8.PERSONENKONTENRow> lstPersonenKonten = new List<DsXMLExport8.PERSONENKONTENRow>();
                List<DsXMLExport8.INDEXRow> lstIndex = new List<DsXMLExport8.INDEXRow>();
                List<DsXMLExport8.EXT_INDEXRow> lstExtIndex = new List<DsXMLExport8.EXT_INDEXRow>();
                List<DsXMLExport8.FILESRow> lstFileRows = new List<DsXMLExport8.FILESRow>();
                List<String> lTempFiles = new List<String>();
                List<DsXMLExport8.WARENEINGANGRow> lWareneingang = new List<DsXMLExport8.WARENEINGANGRow>();
                List<DsXMLExport8.WARENEINGANGRow> lWareneingangBuWk = new List<DsXMLExport8.WARENEINGANGRow>();

                // LND_NR is the count of DOCUMENTS rows before this one is added, giving a
                // zero-based running number. Example: with two documents already exported it is 2.
                // Rejected documents are never added, so they use up no number.
                drowDoc.HEFT_ID = idx.DocUID;
                drowDoc.LND_NR = ds.DOCUMENTS.Rows.Count;
                // The connection is declared outside the using block so the finally below can
                // close it as well, including after the early return when TEMP_DIR cannot be
                // created.
                OdbcConnection sqlConnection = null;
                try
                {
                    using (sqlConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" IsRechnung : {bIsRech}");
                        sqlConnection.Open();
                        // Booking rows are built only for invoice targets; delivery notes and
                        // other documents skip straight to the goods-receipt rows.
                        if (bIsRech)
                        {

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fülle Main-Index");
                            #region Fülle Main-Index
                            // One Main row per invoice, linked to the staged DOCUMENTS row. Its
                            // HEFT_ID is the Heftung GUID, while the DOCUMENTS row uses the
                            // index's DocUID.
                            drowMain = ds.Main.NewMainRow();
                            drowMain.UST_ID = idx.Sys_bu_MainRow.UST_ID;
                            drowMain.BELEGFELD_1 = idx.Sys_bu_MainRow.BELEGFELD1;
                            drowMain.BRUTTO = idx.Sys_bu_MainRow.BRUTTO;
                            // Dates equal to the cDDate sentinel stay null in the XML instead of
                            // being written.
                            if (idx.Sys_bu_MainRow.BELEGDATUM != cDDate)
                                drowMain.DATUM = idx.Sys_bu_MainRow.BELEGDATUM;
                            if (idx.Sys_bu_MainRow.FAELLIGKEIT != cDDate)
                                drowMain.FAELLIGKEIT = idx.Sys_bu_MainRow.FAELLIGKEIT;
                            drowMain.HEFT_ID = Heftung.Guid;
                            // A GKONTO of -1 means none is set. Otherwise the contra account and
                            // its UKNR subaccount are recorded for the KONTEN table through
                            // MerkeSachKonto.
                            if (idx.Sys_bu_MainRow.GKONTO != -1)
                            {
                                drowMain.GKONTO = idx.Sys_bu_MainRow.GKONTO;
                                MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.GKONTO, idx.Sys_bu_MainRow.UKNR, lSachKonten);
                            }
                            drowMain.KONTO = idx.Sys_bu_MainRow.KONTO;
                            drowMain.BELEGFELD_2 = idx.Sys_bu_MainRow.BELEGFELD2;
                            drowMain.SLBU = idx.Sys_bu_MainRow.SL_BU;
                            drowMain.KOST_1 = idx.Sys_bu_MainRow.KOST1;
                            drowMain.KOST_2 = idx.Sys_bu_MainRow.KOST2;
                            drowMain.KOSTMENGE = idx.Sys_bu_MainRow.KOSTMENGE;
                            drowMain.BELEGART = idx.Sys_bu_MainRow.BELEGART;
                            drowMain.TEXT = idx.Sys_bu_MainRow.BUTEXT;
                            drowMain.WKZ = idx.Sys_bu_MainRow.WKZ;
                            drowMain.MWST = idx.Sys_bu_MainRow.MWST;
                            drowMain.UKNR = idx.Sys_bu_MainRow.UKNR;
                            drowMain.DOCUMENTSRow = drowDoc;
                            drowMain.NETTO = idx.Sys_bu_MainRow.NETTO;
                            drowMain.MWST_BETRAG_1 = idx.Sys_bu_MainRow.MWST_BETRAG_1;
                            drowMain.SK_PERCENT = idx.Sys_bu_MainRow.SK_PERCENT;
                            drowMain.SK_T = idx.Sys_bu_MainRow.SK_T;
                            drowMain.SK_SKONTOABZUG = idx.Sys_bu_MainRow.SK_SKONTOABZUG;
                            // Typed rows throw on reading a null column, so each optional column
                            // is copied only when the source holds a value; otherwise the target
                            // column stays null.
                            if (!idx.Sys_bu_MainRow.IsSK_FRISTNull())
                                drowMain.SK_FRIST = idx.Sys_bu_MainRow.SK_FRIST;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_01Null())
                                drowMain.SYS_STRING_01 = idx.Sys_bu_MainRow.SYS_STRING_01;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_02Null())
                                drowMain.SYS_STRING_02 = idx.Sys_bu_MainRow.SYS_STRING_02;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_03Null())
                                drowMain.SYS_STRING_03 = idx.Sys_bu_MainRow.SYS_STRING_03;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_04Null())
                                drowMain.SYS_STRING_04 = idx.Sys_bu_MainRow.SYS_STRING_04;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_05Null())
                                drowMain.SYS_STRING_05 = idx.Sys_bu_MainRow.SYS_STRING_05;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_06Null())
                                drowMain.SYS_STRING_06 = idx.Sys_bu_MainRow.SYS_STRING_06;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_07Null())
                                drowMain.SYS_STRING_07 = idx.Sys_bu_MainRow.SYS_STRING_07;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_08Null())
                                drowMain.SYS_STRING_08 = idx.Sys_bu_MainRow.SYS_STRING_08;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_09Null())
                                drowMain.SYS_STRING_09 = idx.Sys_bu_MainRow.SYS_STRING_09;

                            if (!idx.Sys_bu_MainRow.IsSYS_STRING_10Null())
                                drowMain.SYS_STRING_10 = idx.Sys_bu_MainRow.SYS_STRING_10;


                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_01Null())
                                drowMain.SYS_DATUM_01 = idx.Sys_bu_MainRow.SYS_DATUM_01;

                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_02Null())
                                drowMain.SYS_DATUM_02 = idx.Sys_bu_MainRow.SYS_DATUM_02;

                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_03Null())
                                drowMain.SYS_DATUM_03 = idx.Sys_bu_MainRow.SYS_DATUM_03;

                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_04Null())
                                drowMain.SYS_DATUM_04 = idx.Sys_bu_MainRow.SYS_DATUM_04;

                            if (!idx.Sys_bu_MainRow.IsSYS_DATUM_05Null())
                                drowMain.SYS_DATUM_05 = idx.Sys_bu_MainRow.SYS_DATUM_05;


                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fülle Main-Index....OK");
                            #endregion

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fülle Split-Index");
                            #region Fülle Split-Index
                            // Adds one Split row per split booking in the index, each linked to
                            // the staged Main row. Contra accounts are recorded the same way as
                            // for the Main row, skipping -1.
                            foreach (dSBewegungsDaten.SYS_BU_SPLITRow split in idx.Sys_bu_SplitDataTable.Rows)
                            {
                                DsXMLExport8.SplitRow drow = ds.Split.NewSplitRow();

                                drow.BELEGFELD_2 = split.BELEGFELD2;
                                drow.BRUTTO = split.BRUTTO;
                                drow.GKONTO = split.GKONTO;
                                if (split.GKONTO != -1)
                                {
                                    MerkeSachKonto(_externFibu, split.GKONTO, split.UKNR, lSachKonten);
                                }
                                drow.HEFT_ID = Heftung.Guid;
                                drow.MainRow = drowMain;
                                drow.MWST = split.MWST;
                                drow.NETTO = split.NETTO;
                                drow.SLBU = split.SL_BU;
                                drow.KOST_1 = split.KOST1;
                                drow.KOST_2 = split.KOST2;
                                drow.KOSTMENGE = split.KOSTMENGE;
                                drow.SPLITNR = split.SPLITNR;
                                drow.UKNR = split.UKNR;
                                if (!split.IsBUTEXTNull())
                                    drow.TEXT = split.BUTEXT;

                                // A split without its own GUID gets a new one as 32 uppercase hex
                                // characters, so every exported Split row carries a BU_SLPIT_GUID.
                                if (!split.IsBU_SLPIT_GUIDNull())
                                    drow.BU_SLPIT_GUID = split.BU_SLPIT_GUID;
                                else
                                    drow.BU_SLPIT_GUID = System.Guid.NewGuid().ToString("N").ToUpper();


                                if (!split.IsSYS_STRING_01Null())
                                    drow.SYS_STRING_01 = split.SYS_STRING_01;

                                if (!split.IsSYS_STRING_02Null())
                                    drow.SYS_STRING_02 = split.SYS_STRING_02;

                                if (!split.IsSYS_STRING_03Null())
                                    drow.SYS_STRING_03 = split.SYS_STRING_03;

                                if (!split.IsSYS_STRING_04Null())
                                    drow.SYS_STRING_04 = split.SYS_STRING_04;

                                if (!split.IsSYS_STRING_05Null())
                                    drow.SYS_STRING_05 = split.SYS_STRING_05;

                                if (!split.IsSYS_STRING_06Null())
                                    drow.SYS_STRING_06 = split.SYS_STRING_06;

                                if (!split.IsSYS_STRING_07Null())
                                    drow.SYS_STRING_07 = split.SYS_STRING_07;

                                if (!split.IsSYS_STRING_08Null())
                                    drow.SYS_STRING_08 = split.SYS_STRING_08;

                                if (!split.IsSYS_STRING_09Null())
                                    drow.SYS_STRING_09 = split.SYS_STRING_09;

                                if (!split.IsSYS_STRING_10Null())
                                    drow.SYS_STRING_10 = split.SYS_STRING_10;


                                if (!split.IsSYS_DATUM_01Null())
                                    drow.SYS_DATUM_01 = split.SYS_DATUM_01;

                                if (!split.IsSYS_DATUM_02Null())
                                    drow.SYS_DATUM_02 = split.SYS_DATUM_02;

                                if (!split.IsSYS_DATUM_03Null())
                                    drow.SYS_DATUM_03 = split.SYS_DATUM_03;

                                if (!split.IsSYS_DATUM_04Null())
                                    drow.SYS_DATUM_04 = split.SYS_DATUM_04;

                                if (!split.IsSYS_DATUM_05Null())
                                    drow.SYS_DATUM_05 = split.SYS_DATUM_05;

                                if (!split.IsWF_IDNull())
                                    drow.WF_ID = split.WF_ID;
                                if (!split.IsKUERZELNull())
                                    drow.KUERZEL = split.KUERZEL;
                                if (!split.IsERSTELLTNull())
                                    drow.ERSTELLT = split.ERSTELLT;
                                if (!split.IsPOSNull())
                                    drow.POS = split.POS;
                                

                                lSplits.Add(drow);
                            }
                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fülle Split-Index....OK");
                            #endregion

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fülle Personenkonten");
                            #region Fülle Personenkonten

                            // KONTO is first tried as a personal account, for which
                            // GetLieferantenRows returns up to three rows. If none are found and
                            // KONTO is positive, it is recorded as a Sachkonto without subaccount
                            // instead. Example: a KONTO found as a personal account adds its rows
                            // here, while one that is not found is passed to MerkeSachKonto with
                            // -1.
                            DsXMLExport8.PERSONENKONTENRow[] akRows = GetLieferantenRows(_externFibu, ds, idx.Sys_bu_MainRow.KONTO);
                            if (akRows.Length > 0)
                            {
                                lstPersonenKonten.AddRange(akRows);
                            }
                            else if (idx.Sys_bu_MainRow.KONTO > 0)
                            {
                                MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.KONTO, -1, lSachKonten);
                            }


                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fülle Personenkonten.....OK");
                            #endregion
                        }

                        #region Wareneingang
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fülle Wareneingang");
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Lieferschein: {CHelpers.IsLieferschein(Heftung.ZielARO)}");
                        // Rows from the Wareneingang records are added only for delivery-note
                        // targets. Their WE_SCHEIN_NR is this document's Lieferscheinnummer index
                        // field.
                        if (CHelpers.IsLieferschein(Heftung.ZielARO))
                        {
                             WareneingangInfo[] wareneingang = Wareneingang.GetAllByHeftID(Heftung.Guid, sqlConnection);
                             if (wareneingang != null && wareneingang.Length > 0)
                             {
                                 foreach (WareneingangInfo wei in wareneingang)
                                 {
                                     DsXMLExport8.WARENEINGANGRow WarenRow = ds.WARENEINGANG.NewWARENEINGANGRow();
                                     WarenRow.DOCUMENTSRow = drowDoc;
                                     WarenRow.ID_BU_WK = wei.WK_ID;
                                     WarenRow.EINLESE_DATUM = wei.EINLESE_DATUM;
                                     WarenRow.INT_ARTIKEL_NR = wei.INT_ARTIKEL_NR;
                                     WarenRow.INT_ARTIKEL_BEZ = wei.INT_ARTIKEL_BEZ;
                                     WarenRow.MENGE = wei.MENGE;
                                     WarenRow.MENGE_ART = wei.MENGE_ART;
                                     WarenRow.NETTO_PREIS = wei.NETTO_PREIS;
                                     WarenRow.BRUTTO_PREIS = wei.BRUTTO_PREIS;
                                     WarenRow.MWST = wei.MWST;
                                     WarenRow.EAN = wei.EAN;
                                     WarenRow.PZN = wei.PZN;
                                     WarenRow.EXT_ARTIKEL_NR = wei.EXT_ARTIKEL_NR;
                                     WarenRow.EXT_ARTIKEL_BEZ = wei.EXT_ARTIKEL_BEZ;
                                     if (wei.IDENT1 != null)
                                         WarenRow.IDENT1 = wei.IDENT1;
                                     if (wei.IDENT2 != null)
                                         WarenRow.IDENT2 = wei.IDENT2;
                                     if (wei.IDENT3 != null)
                                         WarenRow.IDENT3 = wei.IDENT3;
                                     if (wei.IDENT4 != null)
                                         WarenRow.IDENT4 = wei.IDENT4;
                                     if (wei.IDENT5 != null)
                                         WarenRow.IDENT5 = wei.IDENT5;
                                     if (wei.IDENT6 != null)
                                         WarenRow.IDENT6 = wei.IDENT6;
                                     if (wei.IDENT7 != null)
                                         WarenRow.IDENT7 = wei.IDENT7;
                                     if (wei.IDENT8 != null)
                                         WarenRow.IDENT8 = wei.IDENT8;
                                     if (wei.IDENT9 != null)
                                         WarenRow.IDENT9 = wei.IDENT9;
                                     WarenRow.BESTELL_DATUM = wei.BESTELL_DATUM;
                                     WarenRow.BESTELLER = wei.BESTELLER;
                                     WarenRow.LIEF_HEFT_ID = wei.LIEF_HEFT_ID;
                                     WarenRow.INT_LIEFERANT = wei.INT_LIEFERANT;
                                     WarenRow.EXT_LIEFERANT = wei.EXT_LIEFERANT;
                                     WarenRow.WE_DATUM = wei.WE_DATUM;
                                     if (CHelpers.IsLieferschein(Heftung.ZielARO))
                                         WarenRow.WE_SCHEIN_NR = idx.GetIndexField("Lieferscheinnummer");
                                     else
                                         WarenRow.WE_SCHEIN_NR = "";
                                     lWareneingang.Add(WarenRow);
                                 }
                             }
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Wareneingang....OK");

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" SYS_BU_WK");
                        BuWkInfo[] buwkResult = BuWk.GetByHeftID(Heftung.Guid, sqlConnection);
                        if (buwkResult != null && buwkResult.Length > 0)
                        {
                            foreach (BuWkInfo buwki in buwkResult)
                            {
                                DsXMLExport8.WARENEINGANGRow WarenRow = ds.WARENEINGANG.NewWARENEINGANGRow();
                                WarenRow.DOCUMENTSRow = drowDoc;
                                WarenRow.ID_BU_WK = buwki.ID_BU_WK;
                                WarenRow.EINLESE_DATUM = buwki.EINLESE_DATUM;
                                WarenRow.INT_ARTIKEL_NR = buwki.INT_ARTIKEL_NR;
                                WarenRow.INT_ARTIKEL_BEZ = buwki.INT_ARTIKEL_BEZ;
                                WarenRow.MENGE = buwki.MENGE;
                                WarenRow.MENGE_ART = buwki.MENGE_ART;
                                WarenRow.NETTO_PREIS = buwki.NETTO_PREIS;
                                WarenRow.BRUTTO_PREIS = buwki.BRUTTO_PREIS;
                                WarenRow.MWST = buwki.MWST;
                                WarenRow.EAN = buwki.EAN;
                                WarenRow.PZN = buwki.PZN;
                                WarenRow.EXT_ARTIKEL_NR = buwki.EXT_ARTIKEL_NR;
                                WarenRow.EXT_ARTIKEL_BEZ = buwki.EXT_ARTIKEL_BEZ;
                                if(buwki.IDENT1 != null) 
                                    WarenRow.IDENT1 = buwki.IDENT1;
                                if (buwki.IDENT2 != null)
                                    WarenRow.IDENT2 = buwki.IDENT2;
                                if (buwki.IDENT3 != null)
                                    WarenRow.IDENT3 = buwki.IDENT3;
                                if (buwki.IDENT4 != null)
                                    WarenRow.IDENT4 = buwki.IDENT4;
                                if (buwki.IDENT5 != null)
                                    WarenRow.IDENT5 = buwki.IDENT5;
                                if (buwki.IDENT6 != null)
                                    WarenRow.IDENT6 = buwki.IDENT6;
                                if (buwki.IDENT7 != null)
                                    WarenRow.IDENT7 = buwki.IDENT7;
                                if (buwki.IDENT8 != null)
                                    WarenRow.IDENT8 = buwki.IDENT8;
                                if (buwki.IDENT9 != null)
                                    WarenRow.IDENT9 = buwki.IDENT9;
                                WarenRow.BESTELL_DATUM = buwki.BESTELL_DATUM;
                                WarenRow.BESTELLER = buwki.BESTELLER;
                                WarenRow.LIEF_HEFT_ID = buwki.LIEF_HEFT_ID;
                                WarenRow.INT_LIEFERANT = buwki.INT_LIEFERANT;
                                WarenRow.EXT_LIEFERANT = buwki.EXT_LIEFERANT;
                                WarenRow.WE_DATUM = buwki.WE_DATUM;
                                if (buwki.KORREKTUR_MENGE != null)
                                {
                                    WarenRow.KORREKTUR_MENGE = Convert.ToDouble(buwki.KORREKTUR_MENGE);
                                }
                                if (buwki.KORREKTUR_BRUTTO_PREIS != null)
                                {
                                    WarenRow.KORREKTUR_BRUTTO_PREIS = Convert.ToDouble(buwki.KORREKTUR_BRUTTO_PREIS);
                                }
                                if (buwki.KORREKTUR_NETTO_PREIS != null)
                                {
                                    WarenRow.KORREKTUR_NETTO_PREIS = Convert.ToDouble(buwki.KORREKTUR_NETTO_PREIS);
                                }
                                if (buwki.KORREKTUR_MWST != null)
                                {
                                    WarenRow.KORREKTUR_MWST = Convert.ToDouble(buwki.KORREKTUR_MWST);
                                }
                                WarenRow.MENGE_KORREKTUR_GRUND = buwki.MENGE_KORREKTUR_GRUND;
                                WarenRow.PREIS_KORREKTUR_GRUND = buwki.PREIS_KORREKTUR_GRUND;
                                WarenRow.MENGE_KORREKTUR_TEXT = buwki.MENGE_KORREKTUR_TEXT;
                                WarenRow.PREIS_KORREKTUR_TEXT = buwki.PREIS_KORREKTUR_TEXT;
                                WarenRow.KORREKTUR_MENGE_ART = buwki.KORREKTUR_MENGE_ART;
                                if (buwki.BRUTTO_PREIS_GESAMT != null)
                                {
                                    WarenRow.BRUTTO_PREIS_GESAMT = Convert.ToDouble(buwki.BRUTTO_PREIS_GESAMT);
                                }
                                if (buwki.NETTO_PREIS_GESAMT != null)
                                {
                                    WarenRow.NETTO_PREIS_GESAMT = Convert.ToDouble(buwki.NETTO_PREIS_GESAMT);
                                }
                                if (buwki.KORREKTUR_BRUTTO_PREIS_GESAMT != null)
                                {
                                    WarenRow.KORREKTUR_BRUTTO_PREIS_GESAMT = Convert.ToDouble(buwki.KORREKTUR_BRUTTO_PREIS_GESAMT);
                                }
                                if (buwki.KORREKTUR_NETTO_PREIS_GESAMT != null)
                                {
                                    WarenRow.KORREKTUR_NETTO_PREIS_GESAMT = Convert.ToDouble(buwki.KORREKTUR_NETTO_PREIS_GESAMT);
                                }
                                WarenRow.KONTENVORSCHLAG = buwki.KONTENVORSCHLAG;
                                WarenRow.WE_SCHEIN_NR = buwki.WE_SCHEIN_NR;
                                lWareneingangBuWk.Add(WarenRow);
                            }
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" SYS_BU_WK....OK");
                        #endregion

                        //Belegnummernvergabe, hier die InHeftnummer!
                        if (idx.UpdateBelegNr(_MandantenContext, sqlConnection))
                            idx.SaveToDB(_SystemContext, Heftung.Guid);


                        #region Deep-Links generieren
                        if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Generiere DeepLinks");
                        // Deep links are made only when DeepLinkModeByExport is positive and a web
                        // host URI is configured. The document needs an ArchivID, so unless it was
                        // just archived, an ARCHIVED state is reset and ArchivierenIntern runs
                        // again with message boxes suppressed. A failure appends to
                        // _sLastErrorMessage but does not reject the document.
                        if (_SystemContext.Data.DeepLinkModeByExport > 0 && !String.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
                        {
                            try
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (Heftung.ArchivierenIntern().....");
                                bool tmpHeftVorherigeArchivierung = Heftung.SuppressMessageBox;

                                Heftung.SuppressMessageBox = true;
                                bool bOkDeepLink = true;
                                if (!Heftung.JustAchived)
                                {
                                    if (Heftung.ArchivStatus == ArchivingState.ARCHIVED)
                                        Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;

                                    bOkDeepLink = (Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK);
                                }

                                if (bOkDeepLink)
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                                    {
                                        LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (Heftung.ArchivierenIntern().....OK");
                                        LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Heftung.ArchivId: {Heftung.ArchivID}");
                                    }
                                    if (!String.IsNullOrEmpty(Heftung.ArchivID))
                                    {
                                        // The link is the host followed by /PDV?PID= and a new
                                        // 32-character uppercase publish id. It is saved through
                                        // DeepLinkMng and stored as the DEEP_LINK index field
                                        // before the INDEX rows are built, so it appears in this
                                        // export. Mode 1 issues it to GAST and any other positive
                                        // mode to HAS_ARC_FOLDER_RIGHT, read through the Mandant
                                        // context's system context.
                                        DeepLinkInfo uph = new DeepLinkInfo();
                                        uph.Hostname = _SystemContext.Data.UAWebHostUri;
                                        uph.IssuedFrom = sAggregatAppKuerzel;
                                        if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
                                            uph.IssuedTo = "GAST";
                                        else
                                            uph.IssuedTo = "HAS_ARC_FOLDER_RIGHT";
                                        uph.ValidFrom = DateTime.Now;

                                        uph.DocUID = Heftung.ArchivID;
                                        uph.PublishUID = System.Guid.NewGuid().ToString("N").ToUpper();
                                        uph.Source = DL_DOC_SOURCE.ARCHIVE;
                                        uph.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;
                                        DeepLinkMng.SavePublishDeepLinkToDB(uph, sqlConnection);

                                        string picLink = uph.Hostname + "/PDV?PID=" + uph.PublishUID;

                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + " DeepLink zum Index hinzufügen: " + picLink);
                                        idx.SetIndexField("DEEP_LINK", picLink);
                                    }
                                }
                                else
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (Heftung.ArchivierenIntern().....Schlug fehl");
                                }
                                Heftung.SuppressMessageBox = tmpHeftVorherigeArchivierung;// Voreinstellung von SuppressMessageBox wieder setzen
                            }
                            catch
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Generiere DeepLinks..... Fehler");
                                _sLastErrorMessage += "Der Deep-Link konnte nicht erzeugt werden.";
                            }
                        }
                        #endregion

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Index füllen Anzahl Index-Feldern: {idx.IndexFields.Count}");

                        #region Index füllen
                        // INDEX rows are built after SBA_ARCHIVAR is removed and DEEP_LINK is
                        // added. The export date fields are set only at the end of this method, so
                        // they are not among these rows.
                        foreach (KeyValuePair<string, string> kvp in idx.IndexFields)
                        {
                            DsXMLExport8.INDEXRow drowIndex = ds.INDEX.NewINDEXRow();

                            drowIndex.DOCUMENTSRow = drowDoc;
                            drowIndex.NAME = kvp.Key;
                            drowIndex.WERT = kvp.Value;
                            lstIndex.Add(drowIndex);
                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD {kvp.Key} : {kvp.Value}");

                        }
                        #endregion

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{ Environment.NewLine }" + $" Externen Index laden.");
                        // External index values are loaded by the Heftung GUID from the CAPTURE
                        // source and staged as EXT_INDEX rows.
                        ExternDocIndex extidx = new ExternDocIndex(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid, DOC_SOURCE.CAPTURE);

                        // Die Daten zur Heftung lassen sich genauso wie die Docs anhand
                        // der Heftungs-GUID laden.
                        extidx.Load();
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Externen Index füllen Anzahl Index-Feldern: {idx.IndexFields.Count}");
                        foreach (KeyValuePair<string, string> kvp in extidx.ExternIndex)
                        {
                            DsXMLExport8.EXT_INDEXRow drowIndex = ds.EXT_INDEX.NewEXT_INDEXRow();
                            drowIndex.DOCUMENTSRow = drowDoc;
                            drowIndex.NAME = kvp.Key;
                            drowIndex.WERT = kvp.Value;
                            lstExtIndex.Add(drowIndex);

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD {kvp.Key} : {kvp.Value}");
                        }

                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                        {
                            LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Einstellung OnlyXML: {_bOnlyXML}");
                            LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Dateien füllen ....");
                        }


                        //Nun die dateien...:

                        if (!_bOnlyXML)
                        {
                            // TEMP_DIR is a fresh GUID-named folder under the user's DEF_TMP that
                            // serves only as working folder for the branded container. The files
                            // themselves go to <ExportDir>\Exportfiles, created when needed. If
                            // TEMP_DIR cannot be created, the method returns false at once.
                            string srcFolder = "Exportfiles";
                            string TEMP_DIR = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
                            try
                            {
                                Directory.CreateDirectory(TEMP_DIR);
                            }
                            catch (Exception)
                            {
                                _sLastErrorMessage = String.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", TEMP_DIR);
                                return false;
                            }

                            string dirPath = String.Format(@"{0}\{1}", _ExportDir, srcFolder);
                            Directory.CreateDirectory(dirPath);

                            // Pages with a non-blank ORGINAL value decide whether the Origins
                            // subfolder is needed. origFinalPath stays empty when origins are off
                            // or no page has an original.
                            CPage[] origs = Heftung.ItemCollection.Cast<CPage>().Where(c => !String.IsNullOrWhiteSpace(c.Data.ORGINAL)).ToArray();
                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Anzahl Originale: {origs.Length} - Export mit Originalen: {_bExportWithOrigins}");
                            string origFinalPath = String.Empty;
                            if (origs.Length > 0 && _bExportWithOrigins)
                            {
                                origFinalPath = Path.Combine(_ExportDir,srcFolder,"Origins");
                                if (!Directory.Exists(origFinalPath))
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Erstelle AusgabeVerzeichnis der Originale: {origFinalPath}");
                                    Directory.CreateDirectory(origFinalPath);
                                }
                            }
                            // If the first page's document file has extension XML and
                            // GetXInvoiceType gives a non-zero type, the document is treated as an
                            // XInvoice. It then takes the per-page path even when PDF or
                            // multi-TIFF output is configured, so the XML stays a separate file.
                            bool processXinvoice = false;
                            if (Heftung.ItemCollection.Count > 0)
                            {
                                if ((Heftung.ItemCollection[0] as CPage).DocFile != null)
                                {
                                    if ((Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
                                    {
                                        processXinvoice = CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != 0;
                                    }
                                }
                            }


                            // Per-page path for DEFAULT output, empty documents and XInvoices.
                            // Each page contributes its document file (ART 0) and, when present, a
                            // branded TIF (ART 6), thumbnail (ART 3), full text (ART 1),
                            // annotation (ART 4) and original (ART 8). A break on any failure ends
                            // the page loop with bAllowExport false.
                            if(_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0 || processXinvoice)
                            {
                                if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0)");
                                foreach (CPage page in Heftung.ItemCollection)
                                {
                                    PAGE_UNION union;
                                    union = page.GetAs_PAGE_UNION();

                                    DsXMLExport8.FILESRow drowFiles = ds.FILES.NewFILESRow();

                                    drowFiles.SYS_ID = page.DocFile.Data.SYS_ID;
                                    drowFiles.DOCUMENTSRow = drowDoc;
                                    drowFiles.ART = 0;
                                    drowFiles.MD5 = page.DocFile.Data.MD5;
                                    drowFiles.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                    drowFiles.FILESIZE = page.DocFile.Data.FILESIZE;
                                    drowFiles.ERSTELLER = sAggregatAppKuerzel;
                                    drowFiles.SEITENNR = page.Data.POS;
                                    
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge DocFile hinzu: {page.DocFile.Data.SYS_ID}");
                                    // GetFile places the page file in the Exportfiles folder, and
                                    // it is then renamed to a new uppercase GUID with the same
                                    // extension. Example: scan.tif becomes <dirPath>\<32 hex>.tif.
                                    // File names therefore no longer depend on source names, which
                                    // are shared by all documents in this folder.
                                    FileInfo fiDoc = page.DocFile.GetFile(dirPath);

                                    string ext = fiDoc.Extension;
                                    string guid = System.Guid.NewGuid().ToString("N").ToUpper();

                                    string docfilename = Path.Combine(dirPath, guid + ext);

                                    // FileInfo.MoveTo updates the instance to the new path, so
                                    // FullName below already holds the GUID name.
                                    fiDoc.MoveTo(docfilename);

                                    if (fiDoc != null)
                                    {
                                        drowFiles.DATEINAME = fiDoc.FullName;
                                        lTempFiles.Add(fiDoc.FullName);
                                        lstFileRows.Add(drowFiles);
                                    }
                                    else
                                    {
                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (fiDoc == null) bAllowExport: {bAllowExport}");
                                        bAllowExport = false;
                                        break;
                                    }

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Export mit Annotations: {_bExportWithAnnoBranding}");
                                    // For picture pages with branding on, a TIF with annotations
                                    // burned in is written next to the page file under its own
                                    // GUID. If the conversion fails, the exception reaches the
                                    // outer catch and rejects the whole document.
                                    if (_bExportWithAnnoBranding && CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                                    {
                                        string annoGuid = System.Guid.NewGuid().ToString("N").ToUpper();
                                        string annoBaseName = Path.Combine(dirPath, annoGuid);
                                        string annoFileName = Path.ChangeExtension(annoBaseName, "TIF");
                                        EXPORT_FILE_INFO annoFileInfo;
                                        if (CreateViewExportFile(union, DOK_ART.DOC_ANN_BRANDING_VIEW, annoFileName, SINGLE_FILE_FORMAT.TIF, out annoFileInfo, Heftung.SystemContext))
                                        {
                                            drowFiles = ds.FILES.NewFILESRow();
                                            drowFiles.SYS_ID = annoGuid;
                                            drowFiles.DOCUMENTSRow = drowDoc;
                                            drowFiles.ART = 6;
                                            drowFiles.MD5 = annoFileInfo.MD5;
                                            drowFiles.ERSTELLT = annoFileInfo.ERSTELLT;
                                            drowFiles.FILESIZE = annoFileInfo.FILESIZE;
                                            drowFiles.ERSTELLER = sAggregatAppKuerzel;
                                            drowFiles.SEITENNR = page.Data.POS;
                                            drowFiles.DATEINAME = annoFileName;
                                            lTempFiles.Add(annoFileName);
                                            lstFileRows.Add(drowFiles);
                                        }
                                        else
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + " Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                            throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                        }
                                    }

                                    //thumb ausgeben wenn vorhanden
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Exportiere Thumbs....");
                                    if (page.ThumbFile != null)
                                    {
                                        // A thumbnail is exported only when both its SYS_ID and
                                        // DATEINAME are set. It is moved to a GUID name the same
                                        // way as the page file.
                                        if (!String.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID) && !String.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
                                        {
                                            drowFiles = ds.FILES.NewFILESRow();
                                            drowFiles.SYS_ID = page.ThumbFile.Data.SYS_ID;
                                            drowFiles.DOCUMENTSRow = drowDoc;
                                            drowFiles.ART = 3;
                                            drowFiles.MD5 = page.ThumbFile.Data.MD5;
                                            drowFiles.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
                                            drowFiles.FILESIZE = page.ThumbFile.Data.FILESIZE;
                                            drowFiles.ERSTELLER = sAggregatAppKuerzel;
                                            drowFiles.SEITENNR = page.Data.POS;

                                            FileInfo fiThumb = page.ThumbFile.GetFile(dirPath);

                                            ext = fiThumb.Extension;
                                            guid = System.Guid.NewGuid().ToString("N").ToUpper();

                                            docfilename = Path.Combine(dirPath, guid + ext);

                                            fiThumb.MoveTo(docfilename);

                                            if (fiThumb != null)
                                            {
                                                drowFiles.DATEINAME = fiThumb.FullName;
                                                lTempFiles.Add(fiThumb.FullName);
                                                lstFileRows.Add(drowFiles);
                                            }
                                            else
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (page.ThumbFile == null) bAllowExport: {bAllowExport}");
                                                bAllowExport = false;
                                                break;
                                            }
                                        }
                                    }


                                    //Fulltext holen wenn vorhanden
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Exportiere Volltext....");
                                    if (page.FullTextFile != null)
                                    {
                                        // Full-text files follow the same rule as thumbnails: both
                                        // identifiers must be set, then the file is moved into
                                        // Exportfiles under a GUID name.
                                        if (!String.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID) && !String.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
                                        {
                                            drowFiles = ds.FILES.NewFILESRow();
                                            drowFiles.SYS_ID = page.FullTextFile.Data.SYS_ID;
                                            drowFiles.DOCUMENTSRow = drowDoc;
                                            drowFiles.ART = 1;
                                            drowFiles.MD5 = page.FullTextFile.Data.MD5;
                                            drowFiles.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                                            drowFiles.FILESIZE = page.FullTextFile.Data.FILESIZE;
                                            drowFiles.ERSTELLER = sAggregatAppKuerzel;
                                            drowFiles.SEITENNR = page.Data.POS;

                                            FileInfo fiFult = page.FullTextFile.GetFile(dirPath);

                                            ext = fiFult.Extension;
                                            guid = System.Guid.NewGuid().ToString("N").ToUpper();

                                            docfilename = Path.Combine(dirPath, guid + ext);

                                            fiFult.MoveTo(docfilename);

                                            if (fiFult != null)
                                            {
                                                drowFiles.DATEINAME = fiFult.FullName;
                                                lTempFiles.Add(fiFult.FullName);
                                                lstFileRows.Add(drowFiles);
                                            }
                                            else
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (page.FullTextFile == null) bAllowExport: {bAllowExport}");
                                                bAllowExport = false;
                                                break;
                                            }
                                        }
                                    }

                                    //Annotation holen wenn vorhanden
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Exportiere Anmerkungen....");
                                    if (page.AnnoFile != null)
                                    {
                                        // Annotation files also need SYS_ID and DATEINAME. They
                                        // are exported as separate files whether or not branding
                                        // is on.
                                        if (!String.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID) && !String.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
                                        {
                                            drowFiles = ds.FILES.NewFILESRow();
                                            drowFiles.SYS_ID = page.AnnoFile.Data.SYS_ID;
                                            drowFiles.DOCUMENTSRow = drowDoc;
                                            drowFiles.ART = 4;
                                            drowFiles.MD5 = page.AnnoFile.Data.MD5;
                                            drowFiles.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                                            drowFiles.FILESIZE = page.AnnoFile.Data.FILESIZE;
                                            drowFiles.ERSTELLER = sAggregatAppKuerzel;
                                            drowFiles.SEITENNR = page.Data.POS;

                                            FileInfo fiAnn = page.AnnoFile.GetFile(dirPath);

                                            ext = fiAnn.Extension;
                                            guid = System.Guid.NewGuid().ToString("N").ToUpper();

                                            docfilename = Path.Combine(dirPath, guid + ext);

                                            fiAnn.MoveTo(docfilename);

                                            if (fiAnn != null)
                                            {
                                                drowFiles.DATEINAME = fiAnn.FullName;
                                                lTempFiles.Add(fiAnn.FullName);
                                                lstFileRows.Add(drowFiles);
                                            }
                                            else
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (page.AnnoFile == null) bAllowExport: {bAllowExport}");
                                                bAllowExport = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Exportiere Originale....");
                                    if (_bExportWithOrigins)
                                    {
                                        // The original's path comes from CSysOrigin. The file is
                                        // hashed and then moved, not copied, into
                                        // Exportfiles\Origins under its lowercase 32-character
                                        // SYS_ID, so it leaves its source location. ERSTELLT is
                                        // taken from the page's document file, and the creator is
                                        // a fixed value. If the FileInfo constructor throws on the
                                        // path, the document is rejected.
                                        if (!String.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                        {
                                            CSysOrigin org = new CSysOrigin(null);
                                            string origSrcFile = org.GetOriginFilePath(page.Data.ORGINAL);
                                            FileInfo origFiDoc = null;
                                            try
                                            {
                                                origFiDoc = new FileInfo(origSrcFile);
                                            }
                                            catch(Exception)
                                            {
                                                bAllowExport = false;
                                                break;
                                            }
                                            drowFiles = ds.FILES.NewFILESRow();
                                            drowFiles.SYS_ID = System.Guid.NewGuid().ToString("N");
                                            drowFiles.DOCUMENTSRow = drowDoc;
                                            drowFiles.ART = 8;
                                            drowFiles.MD5 = CHelpers.ComputeHash(origFiDoc.FullName);
                                            drowFiles.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                            drowFiles.FILESIZE = origFiDoc.Length;
                                            drowFiles.ERSTELLER = "SU";
                                            drowFiles.SEITENNR = page.Data.POS;

                                            ext = origFiDoc.Extension;
                                            guid = Guid.NewGuid().ToString("N").ToUpper();

                                            string origTargetFilePath = Path.Combine(origFinalPath, drowFiles.SYS_ID + ext);

                                            origFiDoc.MoveTo(origTargetFilePath);

                                            if (origFiDoc != null)
                                            {
                                                drowFiles.DATEINAME = origFiDoc.FullName;
                                                lTempFiles.Add(origFiDoc.FullName);
                                                lstFileRows.Add(drowFiles);
                                            }
                                            else
                                            {
                                                bAllowExport = false;
                                                break;
                                            }
                                            org.Clean();
                                        }
                                    }
                                }
                            }
                            else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)
                            {

                                // Container path for MULTI_TIFF and PDF. Page files are fetched
                                // into _diTempDir, and their PAGE_UNIONs are collected for the
                                // branded container. Originals are handled as in the per-page
                                // path. A page whose file cannot be fetched rejects the document
                                // before any container is built.
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)");
                                List<PAGE_UNION> PageUnions = new List<PAGE_UNION>();

                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Anzahl Dokumante in der Heftung: {Heftung.ItemCollection.Count}");
                                // Holds one path per page at the page's index. The converters get
                                // them in ItemCollection order, so page order in the merged file
                                // follows the collection.
                                string[] files = new string[Heftung.ItemCollection.Count];
                                for (int i = 0; i < Heftung.ItemCollection.Count; i++)
                                {
                                    CPage page = (Heftung.ItemCollection[i] as CPage);
                                    PAGE_UNION union;
                                    union = page.GetAs_PAGE_UNION();
                                    PageUnions.Add(union);


                                    if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Hole DocFile....");
                                    FileInfo fi = page.DocFile.GetFile(_diTempDir.FullName);
                                    if (fi != null)
                                    {
                                        lTempFiles.Add(fi.FullName);
                                        files[i] = fi.FullName;

                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Export mit Originalen: {_bExportWithOrigins}");
                                        if (_bExportWithOrigins)
                                        {
                                            if (!String.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                            {
                                                CSysOrigin org = new CSysOrigin(null);
                                                string origSrcFile = org.GetOriginFilePath(page.Data.ORGINAL);
                                                FileInfo origFiDoc = null;
                                                try
                                                {
                                                    origFiDoc = new FileInfo(origSrcFile);
                                                }
                                                catch (Exception)
                                                {
                                                    bAllowExport = false;
                                                    break;
                                                }
                                                DsXMLExport8.FILESRow origRow = ds.FILES.NewFILESRow();
                                                origRow.SYS_ID = System.Guid.NewGuid().ToString("N");
                                                origRow.DOCUMENTSRow = drowDoc;
                                                origRow.ART = 8;
                                                origRow.MD5 = CHelpers.ComputeHash(origFiDoc.FullName);
                                                origRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                                origRow.FILESIZE = origFiDoc.Length;
                                                origRow.ERSTELLER = "SU";
                                                origRow.SEITENNR = page.Data.POS;

                                                string origExt = origFiDoc.Extension;
                                                string origGuid = Guid.NewGuid().ToString("N").ToUpper();

                                                string origTargetFilePath = Path.Combine(origFinalPath, origRow.SYS_ID + origExt);

                                                origFiDoc.MoveTo(origTargetFilePath);

                                                if (origFiDoc != null)
                                                {
                                                    origRow.DATEINAME = origFiDoc.FullName;
                                                    lTempFiles.Add(origFiDoc.FullName);
                                                    lstFileRows.Add(origRow);
                                                }
                                                else
                                                {
                                                    bAllowExport = false;
                                                    break;
                                                }
                                                org.Clean();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (fiDoc==null) - bAllowExport: {bAllowExport}");
                                        bAllowExport = false;
                                        break;
                                    }
                                }

                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" bAllowExport: {bAllowExport}");
                                if (bAllowExport)
                                {
                                    // The producer combines creator short code and name, for
                                    // example AB (user name). Path.GetTempFileName creates an
                                    // empty file in the system temp folder that the converter
                                    // writes into. The finally block deletes that file on both
                                    // success and failure.
                                    string producer = string.Format("{0} ({1})", sAggregatAppKuerzel, sAggregatBenutzerName);
                                    string tempFile = Path.GetTempFileName();
                                    bool bCreateMultiSuccess = false;
                                    try
                                    {
                                        string ext = string.Empty;
                                        // ext becomes PDF or TIF here and is used as the extension
                                        // of the copy placed in Exportfiles.
                                        if (_fileOutType == ExtDmsOutFileType.PDF)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Erstelle PDF....");
                                            string configDirectory = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
                                            // The PDF is built from the page files with language
                                            // code deu and the configuration folder
                                            // DEF_BIN\Res\Data, passing the Heftung name, the
                                            // producer and the parent's name.
                                            bCreateMultiSuccess = PDFHelper.CreateSearchablePDFfromTiff(files, tempFile, "deu", configDirectory, Heftung.Name, producer, Heftung.Parent.Name, "", producer, _UserContext.Data.SystemContext);
                                            ext = "PDF";
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Erstelle PDF....{bCreateMultiSuccess}");
                                        }
                                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Erstelle MULTITIFF....");
                                            GdPicture.GdPictureStatus gdPictureStatus = common_cs.ImageHelper.ConvertToMultiTiff(files, tempFile);
                                            
                                            bCreateMultiSuccess = (gdPictureStatus == GdPicture.GdPictureStatus.OK);
                                            ext = "TIF";
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Erstelle MULTITIFF....{bCreateMultiSuccess}");
                                        }
                                        if (bCreateMultiSuccess)
                                        {
                                            lTempFiles.Add(tempFile);
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Temporäre Dateien zum Löschen: {tempFile}");
                                            string id = System.Guid.NewGuid().ToString("N");
                                            // The merged file gets a lowercase 32-character GUID
                                            // as both SYS_ID and file name, for example
                                            // <dirPath>\<id>.PDF. File.Copy overwrites an existing
                                            // file of that name.
                                            string fullPath = Path.Combine(dirPath, id + "." + ext);
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Kopiere Datei: {tempFile} nach {fullPath}");
                                            File.Copy(tempFile, fullPath, true);
                                            FileInfo pdfFile = new FileInfo(fullPath);
                                            if (pdfFile != null)
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Aufräumen....");
                                                // Once the merged file exists, the per-page copies
                                                // in _diTempDir are deleted. A single FILES row (ART
                                                // 0, SEITENNR 1) describes the merged file, with its
                                                // MD5 computed here and ERSTELLT set to its last
                                                // write time.
                                                foreach (string f in files)
                                                {
                                                    if (File.Exists(f))
                                                    {
                                                        try
                                                        {
                                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Lösche : {f}");
                                                            File.Delete(f);
                                                        }
                                                        catch (Exception eDelTempPdf)
                                                        {
                                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fehler beim Löschen von: {f} - Details: {eDelTempPdf}");
                                                        }
                                                    }
                                                }

                                                // Immer nur eine Datei exportieren, die Einzeldateien werden gelöscht
                                                DsXMLExport8.FILESRow drowFiles = ds.FILES.NewFILESRow();
                                                drowFiles.SYS_ID = id;
                                                drowFiles.DOCUMENTSRow = drowDoc;
                                                drowFiles.ART = 0;
                                                drowFiles.MD5 = CHelpers.ComputeHash(pdfFile.FullName);
                                                drowFiles.ERSTELLT = pdfFile.LastWriteTime;
                                                drowFiles.FILESIZE = pdfFile.Length;
                                                drowFiles.ERSTELLER = sAggregatAppKuerzel;
                                                drowFiles.SEITENNR = 1;
                                                drowFiles.DATEINAME = pdfFile.FullName;
                                                lstFileRows.Add(drowFiles);
                                            }
                                            else
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" (bCreateMultiSuccess): false");
                                                bCreateMultiSuccess = false;
                                            }
                                        }
                                    }
                                    catch (Exception expTiffPdfEx)
                                    {
                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fehler (ExpDocument) Details: {expTiffPdfEx}");
                                        // A conversion exception is shown to the user in a message
                                        // box and rejects the document. The temp file is still
                                        // removed in the finally.
                                        MessageBox.Show(expTiffPdfEx.Message);
                                        bCreateMultiSuccess = false;
                                    }
                                    finally
                                    {
                                        try
                                        {
                                            if (File.Exists(tempFile))
                                                File.Delete(tempFile);
                                        }
                                        catch (Exception eDelTempFile)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fehler beim Löschen von: {tempFile} - Details: {eDelTempFile}");
                                        }
                                    }

                                    bAllowExport = bCreateMultiSuccess;
                                }

                                // With branding on, an additional container with annotations
                                // burned in is rendered from the collected PAGE_UNIONs, using
                                // TEMP_DIR as working folder. Its ART comes from the returned file
                                // info. Any failure appends a message naming the Heftung GUID and
                                // rejects the document.
                                if (bAllowExport && _bExportWithAnnoBranding)
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Eingebrannte Anmerkungen...");
                                    CONTAINER_FILE_FORMAT? contFileFormat = null;
                                    try
                                    {
                                        string containerGuid = System.Guid.NewGuid().ToString("N").ToUpper();
                                        string containerFileName = Path.Combine(dirPath, containerGuid);
                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" AusgabeTyp (_fileOutType): {_fileOutType}");
                                        // Container extension and format follow the output type:
                                        // PDF for PDF, TIF for MULTI_TIFF.
                                        if (_fileOutType == ExtDmsOutFileType.PDF)
                                        {
                                            contFileFormat = CONTAINER_FILE_FORMAT.PDF;
                                            containerFileName = Path.ChangeExtension(containerFileName, "PDF");
                                        }
                                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                        {
                                            contFileFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
                                            containerFileName = Path.ChangeExtension(containerFileName, "TIF");
                                        }
                                        if (contFileFormat.HasValue)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" CreateViewExportFile...");
                                            EXPORT_FILE_INFO containerFileInfo;
                                            if (CreateViewExportFile(PageUnions.ToArray(), DOK_ART.DOC_ANN_BRANDING_VIEW, TEMP_DIR, containerFileName, _UserContext, contFileFormat.Value, out containerFileInfo))
                                            {
                                                DsXMLExport8.FILESRow containerRow = ds.FILES.NewFILESRow();
                                                containerRow.SYS_ID = containerGuid;
                                                containerRow.DOCUMENTSRow = drowDoc;
                                                containerRow.ART = (int)containerFileInfo.ART;
                                                containerRow.MD5 = containerFileInfo.MD5;
                                                containerRow.ERSTELLT = containerFileInfo.ERSTELLT;
                                                containerRow.FILESIZE = containerFileInfo.FILESIZE;
                                                containerRow.ERSTELLER = sAggregatAppKuerzel;
                                                containerRow.SEITENNR = 1;
                                                containerRow.DATEINAME = containerFileName;
                                                lTempFiles.Add(containerFileName);
                                                lstFileRows.Add(containerRow);
                                            }
                                            else
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" contFileFormat == null");
                                                throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
                                            }
                                        }
                                    }
                                    catch (Exception containerEx)
                                    {
                                        _sLastErrorMessage += string.Format("{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}", Heftung.Guid, Environment.NewLine, containerEx.Message);
                                        bAllowExport = false;
                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + " " + _sLastErrorMessage);
                                    }
                                }
                            }
                            else
                                bAllowExport = false;

                            //aufräumen...

                            if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + " Aufräumarbeiten....");
                            try
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Lösche: {TEMP_DIR}");
                                // TEMP_DIR is removed recursively after either layout. A failure
                                // only extends _sLastErrorMessage.
                                Directory.Delete(TEMP_DIR, true);
                            }
                            catch (Exception tempDirEx)
                            {
                                _sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", TEMP_DIR, Environment.NewLine, tempDirEx.Message);
                            }
                        }

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Hole Historie Einträge....");
                        // The DMS history for the document's HEFT_ID is stored as text in
                        // DMS_HISTORY. A lookup error leaves the column empty without rejecting
                        // the document.
                        StringResult dmsHistoryTable = GetDMS_AnmerkungenByDocUid(drowDoc.HEFT_ID, _SystemContext, sqlConnection);
                        if (dmsHistoryTable.Error == null)
                        {
                            drowDoc.DMS_HISTORY = dmsHistoryTable.Result;
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Hole Historie Einträge....OK");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the staging steps, such as a failed move, conversion or
                    // account lookup, rejects the document and appends its message. Nothing staged
                    // so far has reached the dataset.
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fehler: {ex}");
                    _sLastErrorMessage += ex.Message;
                    bAllowExport = false;
                }
                finally
                {
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
                if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" bAllowExport: {bAllowExport}");
                if (bAllowExport)
                {
                    // The DOCUMENTS row is added first, so the staged child rows that point at it
                    // find their parent row when they are added.
                    ds.DOCUMENTS.AddDOCUMENTSRow(drowDoc);
                    
                    if (bIsRech)
                    {
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge Main-Row hinzu...");
                        ds.Main.AddMainRow(drowMain);
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge Split-Rows hinzu...");
                        foreach (DsXMLExport8.SplitRow item in lSplits)
                        {
                            ds.Split.AddSplitRow(item);
                        }

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge Sachkonten hinzu...");
                        // Sachkonten are deduplicated across the whole export by KANZLEI,
                        // BETRIEBNR and NR. Subaccount rows are added only together with a new
                        // account row. Example: invoice one records 4400 with UK 1 and invoice two
                        // records 4400 with UK 2; the account is already present for the second,
                        // so only UK 1 reaches UNTERKONTEN.
                        foreach (CSachkonto konto in lSachKonten)
                        {
                            DsXMLExport8.KONTENRow drow = ds.KONTEN.NewKONTENRow();
                            drow.KANZLEI = konto.Kanzlei;
                            drow.BETRIEBNR = konto.BetriebsNr;
                            drow.NR = konto.Nr;
                            drow.BESCHREIBUNG = konto.StrBeschreibung;
                            drow.KST = konto.KST;
                            drow.KTR = konto.KTR;

                            DataRow[] presents = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", drow.KANZLEI, drow.BETRIEBNR, drow.NR));
                            if (presents.Length == 0)
                            {
                                ds.KONTEN.AddKONTENRow(drow);

                                if (konto.Unterkonten != null && konto.Unterkonten.Length > 0)
                                {
                                    foreach (UKNRInfo ukn in konto.Unterkonten)
                                    {
                                        DsXMLExport8.UNTERKONTENRow urow = ds.UNTERKONTEN.NewUNTERKONTENRow();
                                        urow.KONTENRowParent = drow;
                                        urow.KANZLEI = ukn.KANZLEI;
                                        urow.BETRIEBNR = ukn.BETRIEBNR;
                                        urow.SK_NR = ukn.SK_NR;
                                        urow.UKNR = ukn.UKNR;
                                        urow.BESCHREIBUNG = ukn.BEZEICHNUNG;

                                        ds.UNTERKONTEN.AddUNTERKONTENRow(urow);
                                    }
                                }
                            }
                        }

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge Personenkonten hinzu...");
                        // Personal accounts are deduplicated by KANZLEI, BETRIEBNR, NR and SA. A
                        // supplier account used on several invoices therefore appears once per SA
                        // value.
                        foreach (DsXMLExport8.PERSONENKONTENRow pRow in lstPersonenKonten)
                        {
                            DataRow[] presentsPK = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", pRow.KANZLEI, pRow.BETRIEBNR, pRow.NR, pRow.SA));
                            if (presentsPK.Length == 0)
                                ds.PERSONENKONTEN.AddPERSONENKONTENRow(pRow);
                        }
                    }
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge Wareneingang hinzu...");

                    // Goods-receipt rows from both sources are added for any document type,
                    // Wareneingang rows before BuWk rows.
                    foreach (DsXMLExport8.WARENEINGANGRow row in lWareneingang)
                    {
                        ds.WARENEINGANG.AddWARENEINGANGRow(row);
                    }
                    foreach (DsXMLExport8.WARENEINGANGRow row in lWareneingangBuWk)
                    {
                        ds.WARENEINGANG.AddWARENEINGANGRow(row);
                    }

                    if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge Index hinzu...");
                    // INDEX, EXT_INDEX and FILES rows are added for every accepted document,
                    // invoice or not.
                    foreach (DsXMLExport8.INDEXRow ir in lstIndex)
                    {
                        ds.INDEX.AddINDEXRow(ir);
                    }

                    if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge externen Index hinzu...");
                    foreach (DsXMLExport8.EXT_INDEXRow ir in lstExtIndex)
                    {
                        ds.EXT_INDEX.AddEXT_INDEXRow(ir);
                    }

                    if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge Dateien hinzu...");
                    foreach (DsXMLExport8.FILESRow fr in lstFileRows)
                    {
                        ds.FILES.AddFILESRow(fr);
                    }

                    if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Setze DocState: {_bSetDocState}");

                    // With state tracking on, a NONE state is first set to NOT_EXPORTED, then the
                    // export flag is ORed in. That is FIBU_EXPORTED plus a FIBU-Export am date
                    // when the signal light is ignored, otherwise DMS_EXPORTED plus DMS-Export am
                    // and the LOCKED editing state. Dates use yyyy-MM-dd. The index is saved and a
                    // new DocState assigned; Close reverses the state if the XML write fails.
                    if (_bSetDocState)
                    {
                        DocState dsLocal = new DocState();
                        if (Heftung.ExportStatus == ExportingState.NONE)
                            Heftung.ExportStatus = ExportingState.NOT_EXPORTED;
                        if (_ignoreSignallightStateOnXMLExport)
                        {
                            dsLocal.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;
                            idx.SetIndexField("FIBU-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                        }
                        else
                        {
                            dsLocal.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                            idx.SetIndexField("DMS-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                            dsLocal.EditingState = EditingState.LOCKED;
                        }
                        idx.SaveToDB(_SystemContext);
                        Heftung.DocumentState = dsLocal;
                    }
                    
                    if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Füge Heftung zu _lExportedDocs hinzu : {_lExportedDocs.Count}");
                    // The document joins the rollback list whether or not state tracking is on.
                    _lExportedDocs.Add(Heftung);
                }
                else
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Aufräumen....");
                    // A rejected document's files are deleted by path. These are the page,
                    // thumbnail, full-text, annotation and original files moved into Exportfiles,
                    // the page copies in _diTempDir, the branded TIFs and containers, and the
                    // converter temp file. Files already gone are skipped, and delete errors are
                    // only logged.
                    foreach (string fn in lTempFiles)
                    {
                        if (File.Exists(fn))
                        {
                            try
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Lösche: {fn}");
                                File.Delete(fn);
                            }
                            catch (Exception finallyEx)
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" Fehler beim Löschen: {finallyEx}");
                            }
                        }
                    }
                }
                if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $" bIsFolderEntry: {bIsFolderEntry}");
                // When bIsFolderEntry is false, every document gets its own export: bIsOpen is
                // cleared and Close writes and releases the file now, so the next call opens a new
                // numbered XML. A failed Close returns false even though the rows were already
                // added.
                if (!bIsFolderEntry)
                {
                    bIsOpen = false;
                    if (!Close())
                        return false;
                }

                // Only accepted documents count toward nExportedDocCounter, which GetReport shows.
                // Skipped documents returned earlier without counting.
                if (bAllowExport)
                    nExportedDocCounter++;

                if(_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.DEBUG, $"CExportXMLAllV8::ExpDocument{Environment.NewLine}" + $"Rückgabewert (ExpDocument): {bAllowExport} - ExportedDocCounter: {nExportedDocCounter}");
                return bAllowExport;
            }
            finally
            {
                // With export logging on, the whole dataset is serialised into the log at ERROR
                // level after every call, including skips and failures. Any error here, for
                // instance when no dataset exists yet, is swallowed so it cannot replace the
                // method's result or exception.
                try
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                    {
                        DsXMLExport8 dsResult = (DsXMLExport8)_Data;
                        using (StringWriter swResult = new StringWriter())
                        {
                            dsResult.WriteXml(swResult);
                            LogPool.Get(ProductName.USI_DMS_ARCHIV, "").WriteLogEntry(LogEntryType.ERROR, $"CExportXMLAllV8::ExpDocument-Finally{Environment.NewLine}" + $" XML-Result: {Environment.NewLine}" + " " + swResult.ToString());
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Looks up personal account nLiefKontoNr for the current Mandant three times, passing 2, 1
        /// and 0 as the sixth argument in that order. Each result that converts without error
        /// becomes a detached PERSONENKONTEN row. Every failure, including a failed connection
        /// open, just leaves that slot empty, so zero to three rows come back in lookup order.
        /// ExpDocument adds them to the dataset later after deduplication.
        /// </summary>
        private DsXMLExport8.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport8 ds, long nLiefKontoNr)
        {
            List<DsXMLExport8.PERSONENKONTENRow> ret = new List<DsXMLExport8.PERSONENKONTENRow>();
            List<CPersonenkonto> konten = new List<CPersonenkonto>();
            CPersonenkonto pk1 = null;
            CPersonenkonto pk2 = null;
            CPersonenkonto pk3 = null;
            using (OdbcConnection sqlConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                // An open failure is swallowed. The lookups below still run, and any error they
                // raise becomes a null result in their own catch blocks.
                try
                {
                    sqlConnection.Open();
                }
                catch
                {
                    pk1 = null;
                    pk2 = null;
                    pk3 = null;
                }
                try
                {
                    PersonenKontoInfo res = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr,
                                                                                    _MandantenContext.Data.Kanzlei,
                                                                                    (int)_SystemContext.Data.Fibu,
                                                                                    _MandantenContext.Data.GlbBetriebNr,
                                                                                    nLiefKontoNr,
                                                                                    2,
                                                                                    sqlConnection, false);
                    // The lookup result is converted on the same connection. An exception from the
                    // lookup or the conversion leaves pk1 null.
                    pk1= CKonten.ToPersonenKontoInfo(res, sqlConnection);
                }
                catch
                {
                    pk1 = null;
                }
                try
                {
                    PersonenKontoInfo res = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr,
                                                                                    _MandantenContext.Data.Kanzlei,
                                                                                    (int)_SystemContext.Data.Fibu,
                                                                                    _MandantenContext.Data.GlbBetriebNr,
                                                                                    nLiefKontoNr,
                                                                                    1,
                                                                                    sqlConnection, false);
                    pk2 = CKonten.ToPersonenKontoInfo(res, sqlConnection);
                }
                catch
                {
                    pk2 = null;
                }
                try
                {
                    PersonenKontoInfo res2 = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr,
                                                                                    _MandantenContext.Data.Kanzlei,
                                                                                    (int)_SystemContext.Data.Fibu,
                                                                                    _MandantenContext.Data.GlbBetriebNr,
                                                                                    nLiefKontoNr,
                                                                                    0,
                                                                                    sqlConnection, false);
                    pk3 = CKonten.ToPersonenKontoInfo(res2, sqlConnection);

                }
                catch
                {
                    pk3 = null;
                }
            }
            // Null slots are dropped, keeping the 2, 1, 0 order of the lookups.
            if (pk1 != null)
                konten.Add(pk1);
            if (pk2 != null)
                konten.Add(pk2);
            if (pk3 != null)
                konten.Add(pk3);

            // NR is set from the requested number rather than from the returned account, and SA
            // tells the up to three rows apart. KOST_1 and KOST_2 are filled only when the account
            // has a StandardKontierung.
            foreach (CPersonenkonto pkInfo in konten)
            {
                DsXMLExport8.PERSONENKONTENRow PKRow = ds.PERSONENKONTEN.NewPERSONENKONTENRow();
                PKRow.KANZLEI = pkInfo.Kanzlei;
                PKRow.BETRIEBNR = pkInfo.BetriebsNr;
                PKRow.NR = nLiefKontoNr;
                PKRow.SA = (int)pkInfo.SA;
                PKRow.BEZEICHNUNG = pkInfo.Bezeichung;
                PKRow.U_ST_ID = pkInfo.U_ST_ID;
                PKRow.STEUERNR = pkInfo.STEUERNR;
                PKRow.KOSTMENGE = pkInfo.KOST_WERT;
                PKRow.NZT = pkInfo.NZT;
                PKRow.ZKZ = pkInfo.ZKZ;
                PKRow.SP = pkInfo.SP;
                PKRow.ST = pkInfo.ST;
                PKRow.MKZ = pkInfo.MKZ;
                PKRow.BANKKONTO = pkInfo.BANKKONTO;
                PKRow.BLZ = pkInfo.BLZ;
                PKRow.BANKKONTO2 = pkInfo.BANKKONTO2;
                PKRow.BLZ2 = pkInfo.BLZ2;
                PKRow.IBAN = pkInfo.IBAN;
                PKRow.IBAN2 = pkInfo.IBAN2;
                PKRow.STRASSE = pkInfo.Kontakt.Strasse;
                PKRow.PLZ = pkInfo.Kontakt.PLZ;
                PKRow.PLZ_AN = pkInfo.Kontakt.PLZ_AN;
                PKRow.ORT = pkInfo.Kontakt.Ort;
                PKRow.POSTFACH = pkInfo.Kontakt.Postfach;
                PKRow.LAND = pkInfo.Kontakt.Land;
                PKRow.TEL1 = pkInfo.Kontakt.Tel1;
                PKRow.TEL2 = pkInfo.Kontakt.Tel2;
                PKRow.FAX = pkInfo.Kontakt.Fax;
                PKRow.EMAIL = pkInfo.Kontakt.EMail;
                PKRow.KUNDENNR = pkInfo.KundenNr;
                PKRow.FIRMENBEZ = pkInfo.FirmenBez;
                PKRow.MND_NAME = pkInfo.MND_NAME;
                PKRow.MND_STRASSE = pkInfo.MND_STRASSE;
                PKRow.MND_PLZ = pkInfo.MND_PLZ;
                PKRow.MND_PLZ_AN = pkInfo.MND_PLZ_AN;
                PKRow.MND_ORT = pkInfo.MND_ORT;
                PKRow.MND_POSTFACH = pkInfo.MND_POSTFACH;
                PKRow.MND_13B = pkInfo.MND_13B;
                PKRow.MND_RNR_MUSTER = pkInfo.MND_RNR_MUSTER;
                PKRow.MND_EU = pkInfo.MND_EU;
                PKRow.BIC1 = pkInfo.BIC1;
                PKRow.BIC2 = pkInfo.BIC2;
                PKRow.LKZ = pkInfo.LKZ;
                PKRow.MND_LKZ = pkInfo.MND_LKZ;
                if (pkInfo.StandardKontierung != null)
                {
                    PKRow.KOST_1 = pkInfo.StandardKontierung.Kost_1;
		            PKRow.KOST_2 = pkInfo.StandardKontierung.Kost_2;
                }

                ret.Add(PKRow);
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Records Sachkonto nKontoNr in lSachKonten at most once per Nr, Kanzlei and BetriebsNr,
        /// keeping only the subaccounts actually used; -1 means none. Example: account 4400 with
        /// subaccounts 1, 2 and 3 used with UKNR 2 is stored with just subaccount 2. A later call
        /// for 4400 with UKNR 3 adds 3, and a repeat of 2 changes nothing.
        /// </summary>
        private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<CSachkonto> lSachKonten)
        {
            // Zero or negative account numbers are ignored without a database lookup.
            if (nKontoNr > 0)
            {
                CSachkonto sk = null;
                using (OdbcConnection sqlConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    // Open errors are swallowed; any resulting lookup error is caught below and
                    // leaves sk null, so nothing is recorded.
                    try
                    {
                        sqlConnection.Open();
                    }
                    catch
                    {

                    }
                    try
                    {
                        SachKontoInfo ski = UAManagement.Fibu.SachKonto.GetById(_MandantenContext.Data.MandantNr,
                                                                                 _MandantenContext.Data.Kanzlei,
                                                                                 (int)_SystemContext.Data.Fibu,
                                                                                 _MandantenContext.Data.GlbBetriebNr,
                                                                                 nKontoNr,
                                                                                 sqlConnection);
                        // sk is a full copy of the account, including every subaccount, and serves
                        // only to pick the requested one below.
                        sk = new CSachkonto()
                        {
                            Nr = ski.NR,
                            MandNr = ski.MANDNR,
                            Kanzlei = ski.KANZLEI,
                            BetriebsNr = ski.BETRIEBNR,
                            Fibu = ski.FIBU,
                            KST = ski.KST,
                            KTR = ski.KTR,
                            StrBeschreibung = ski.BEZEICHNUNG
                        };
                        if (ski.Unterkonten != null && ski.Unterkonten.Length > 0)
                        {
                            sk.Unterkonten = ski.Unterkonten.ToArray<UKNRInfo>();
                        }
                    }
                    catch
                    {

                    }
                }


                if (sk != null)
                {
                    // Duplicates are found by Nr, Kanzlei and BetriebsNr; MandNr and Fibu are not
                    // compared.
                    CSachkonto exists = lSachKonten.FirstOrDefault(f => f.Nr == sk.Nr && f.Kanzlei == sk.Kanzlei && f.BetriebsNr == sk.BetriebsNr);
                    if (exists == null)
                    {
                        // A new entry is a fresh copy holding either no subaccount or the single
                        // requested one; the full subaccount list from the lookup is not kept.
                        CSachkonto s = new CSachkonto()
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
                        // -1 means no subaccount. A requested UKNR that the account does not list
                        // is dropped without notice.
                        if (nUnterKonto != -1)
                        {
                            if (sk.Unterkonten != null && sk.Unterkonten.Length > 0)
                            {
                                UKNRInfo ukNr = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                                if (ukNr != null)
                                {
                                    UKNRInfo ukNrNew = new UKNRInfo()
                                    {
                                        MANDNR = ukNr.MANDNR,
                                        KANZLEI = ukNr.KANZLEI,
                                        BETRIEBNR = ukNr.BETRIEBNR,
                                        FIBU = ukNr.FIBU,
                                        SK_NR = ukNr.SK_NR,
                                        UKNR = ukNr.UKNR,
                                        BEZEICHNUNG = ukNr.BEZEICHNUNG
                                    };

                                    s.Unterkonten = new UKNRInfo[] { ukNrNew };
                                }
                            }
                        }
                        lSachKonten.Add(s);
                    }
                    else
                    {
                        //fehlt noch die unterkonten?
                        if (nUnterKonto != -1)
                        {
                            // For an account already recorded, the requested subaccount is
                            // appended when the stored entry lists others but not this one. In the
                            // else branch, the entry's subaccounts are replaced by a single copy
                            // of the requested one.
                            if (sk.Unterkonten != null && sk.Unterkonten.Length > 0)
                            {
                                UKNRInfo ukNr = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                                if (ukNr != null)
                                {
                                    if (exists.Unterkonten != null && exists.Unterkonten.Length > 0)
                                    {
                                        //ist das UK dort schon vorhanden?, ansonsten hinzufügen
                                        UKNRInfo ukNrEx = exists.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                                        if (ukNrEx == null)
                                        {
                                            List<UKNRInfo> lUkNr = exists.Unterkonten.ToList();
                                            UKNRInfo ukNrNew = new UKNRInfo()
                                            {
                                                MANDNR = ukNr.MANDNR,
                                                KANZLEI = ukNr.KANZLEI,
                                                BETRIEBNR = ukNr.BETRIEBNR,
                                                FIBU = ukNr.FIBU,
                                                SK_NR = ukNr.SK_NR,
                                                UKNR = ukNr.UKNR,
                                                BEZEICHNUNG = ukNr.BEZEICHNUNG
                                            };
                                            lUkNr.Add(ukNr);
                                            exists.Unterkonten = lUkNr.ToArray();
                                        }
                                    }
                                    else
                                    {
                                        List<UKNRInfo> lUkNr = exists.Unterkonten.ToList();
                                        UKNRInfo ukNrNew = new UKNRInfo()
                                        {
                                            MANDNR = ukNr.MANDNR,
                                            KANZLEI = ukNr.KANZLEI,
                                            BETRIEBNR = ukNr.BETRIEBNR,
                                            FIBU = ukNr.FIBU,
                                            SK_NR = ukNr.SK_NR,
                                            UKNR = ukNr.UKNR,
                                            BEZEICHNUNG = ukNr.BEZEICHNUNG
                                        };
                                        
                                        exists.Unterkonten = new UKNRInfo[] { ukNrNew };
                                    }
                                }
                            }
                        }

                    }


                }
            }
        }

        /// <summary>
        /// Builds the summary line from the base counters. Example: 3 exported out of 5 gives Es
        /// wurden 3 von 5 Heftungen exportiert. Only documents accepted by ExpDocument raise the
        /// first number.
        /// </summary>
        public string GetReport()
        {
            return String.Format("Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter.ToString(), nToExpotedDocCounter.ToString());
        }

        /// <summary>
        /// Renders one page to outFileName in the given single-file format through
        /// ImageHelperAnnoSupport.Convert. The source is the document file for DOC and DOC_CAPTURE,
        /// the thumbnail for both THUMB kinds, and document plus annotation file with annotations
        /// added for DOC_ANN_BRANDING_VIEW. Any other kind returns false without converting.
        /// outFileInfo is filled by BuildExportFileInfo on success, otherwise it stays a default
        /// EXPORT_FILE_INFO.
        /// </summary>
        bool CreateViewExportFile(PAGE_UNION page, DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, CSystemContext sysContext)
        {
            bool result = false;
            outFileInfo = new EXPORT_FILE_INFO();
            bool addAnno = false;
            String origFilePath = "";
            String annoFilePath = "";

            switch (docArt)
            {
                case DOK_ART.DOC_CAPTURE:
                case DOK_ART.DOC:
                    origFilePath = page.fDocFile.strPath;
                    break;
                case DOK_ART.THUMB:
                case DOK_ART.THUMB_800x1200:
                    origFilePath = page.fThumbFile.strPath;
                    break;
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    {
                        origFilePath = page.fDocFile.strPath;
                        annoFilePath = page.fAnnoFile.strPath;
                        addAnno = true;

                    }
                    break;
                default:
                    return false;

            }
            outFileInfo = new EXPORT_FILE_INFO();



            // The assignment inside the condition stores Convert's result, which is also the
            // return value.
            if (result = ImageHelperAnnoSupport.Convert(origFilePath, annoFilePath, outFileName, addAnno, outFileFormat, sysContext))
                outFileInfo = BuildExportFileInfo(outFileName, docArt);

            return result;
        }

        /// <summary>
        /// Renders all pages into one container through the multi-page Convert overload, with
        /// sTmpPath as its working folder. Only DOC and DOC_CAPTURE, without annotations, and
        /// DOC_ANN_BRANDING_VIEW, with annotations, are accepted; other kinds return false. On
        /// success the out info comes from BuildExportFileInfo, and ExpDocument takes the FILES
        /// row's ART from it.
        /// </summary>
        bool CreateViewExportFile(PAGE_UNION[] pages, DOK_ART docArt, string sTmpPath, string outFileName, CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
        {
            bool result = false;
            outFileInfo = new EXPORT_FILE_INFO();
            bool addAnno = false;

            switch (docArt)
            {
                case DOK_ART.DOC_CAPTURE:
                case DOK_ART.DOC:
                     break;
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    {
                        addAnno = true;

                    }
                    break;
                default:
                    return false;

            }
            outFileInfo = new EXPORT_FILE_INFO();



            if (result = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, addAnno, outFileFormat, userContext))
                outFileInfo = BuildExportFileInfo(outFileName, docArt);

            return result;
        }
    }
}
