/*
 * Exports documents (Heftungen) into a single XML file described by a typed DataSet, and puts
 * their page files into an Exportfiles subfolder of the export directory. ExpDocument handles one
 * document per call. On first use it calls Open, which picks an unused Export.xml name, creates a
 * delete-on-close lock file and the XML stream, and fills the MANDANTEN and BEARBEITER tables.
 * ExpDocument then builds document, booking, split, account, index and file rows in local lists,
 * and adds them to the DataSet only when every step for that document succeeded; otherwise it
 * deletes the files it produced. Close adjusts mandant values in the INDEX rows when a mapping is
 * set, writes the DataSet with its schema if any document row exists, and on a write failure
 * reverts the export state of the documents it recorded. GetLieferantenRows and MerkeSachKonto
 * look up person and ledger accounts over their own ODBC connections and gather them without
 * duplicates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;

using Dralalio.Context;
using Dralalio.Common;
using UAManagement;
using UAManagement.Fibu;
using Dralalio.DB;
using System.Linq;
using Dralalio.UACommonUD.Konten;
using UAManagement.Viewer;
using common_cs;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// One instance collects many documents into one XML file between an Open and the next Close;
    /// the inherited bIsOpen and bIsFolderEntry flags decide when a new file is started and when it
    /// is written.
    /// </summary>
    public class CExportXMLAllV3 : CExportDS, IExportXml
    {
        /// <summary>
        /// When true, ExpDocument exports documents whatever their signal light, marks them FIBU
        /// exported with a "FIBU-Export am" index date, and does not lock them. When false, only
        /// GREEN documents are exported, they are marked DMS exported and locked. Close uses the
        /// same flag to decide which state and which date field to revert.
        /// </summary>
        private bool _ignoreSignallightStateOnXMLExport = false;
        /// <summary>
        /// Der Parameter bestimmt, ob nur als bisher nicht exportierte Dokumente gekennzeichnete Dokumente exportiert werden 
        /// , oder auch bereits exportierte beim erneuten Export berücksichtigt werden sollen.
        /// </summary>
        public bool IgnoreSignallightStateOnXMLExport
        {
            get { return _ignoreSignallightStateOnXMLExport; }
            set { _ignoreSignallightStateOnXMLExport = value; }
        }
        /// <summary>
        /// When set, the origin file of each page that has one is moved into Exportfiles\Origins
        /// and gets a DMS_ORIGIN file row. ExpDocument clears it for the GAST module.
        /// </summary>
        protected bool _bExportWithOrigins = false;
        /// <summary>
        /// Der Parameter bestimmt, ob die vorliegende Originaldatei zusätzlich zur Dokumentdatei exportiert werden soll.
        /// </summary>
        public bool ExportWithOrigins
        {
            get { return _bExportWithOrigins; }
            set { _bExportWithOrigins = value; }
        }
        /// <summary>
        /// When set, annotations are rendered into an extra view file (a TIF per picture page, or
        /// one container file in merged mode). ExpDocument clears it for the GAST module.
        /// </summary>
        protected bool _bExportWithAnnoBranding = false;
        /// <summary>
        /// Der Parameter bestimmt, ob die bestehenden Anmerkungen zusätzlich als Bildanmerkungen im exportierten Tiff-Dokument bzw. im als Tiff exportierten Dokument exportiert werden soll.
        /// Ist der Parameter gesetzt, werden die Anmerkungen nicht als CPage-Objekt gesondert exportiert.
        /// </summary>
        public bool ExportWithAnnoBranding
        {
            get { return _bExportWithAnnoBranding; }
            set { _bExportWithAnnoBranding = value; }
        }
        /// <summary>
        /// Verzeichnis, in das exportiert wird. Wird auch für Xml-Json-Struktur auf CData und CJsonV3 gesetzt.
        /// </summary>
        public string ExportDir
        {
            // Open turns this into a cleaned path, rejects it when empty or exactly c:\, and
            // creates the directory if it is missing.
            get { return _ExportDir; }
            set { _ExportDir = value; }
        }
        /// <summary>
        /// Filled by Open with the full path of the XML file chosen for this export. It starts as
        /// Export.xml and gets a four-digit suffix when that name is taken.
        /// </summary>
        protected string _ExportXmlFileName = "";
        /// <summary>
        /// Einvollständiger Dateiname der exportieren Xml-Datei mit Export-Verzeichnis.
        /// </summary>
        public string ExportXmlFileName
        {
            get { return _ExportXmlFileName; }
        }
        /// <summary>
        /// In Open, a mandant that cannot be found in the database still gets a placeholder
        /// MANDANTEN row only when this is not null.
        /// </summary>
        protected IExternFibu _externFibu = null;
        /// <summary>
        /// When true, ExpDocument skips the whole file section, so the XML holds only document,
        /// booking, index and history data and no FILES rows.
        /// </summary>
        private bool _bOnlyXML = false;
        /// <summary>
        /// Der Parameter bestimmt, dass nur die XML-Datei exportiert wird, beinhaltet nur Beschreibungsdaten 
        /// und Dateien, die nicht archiviert werden (Diese sind i.d.R. Dateien mit rein elektronischen Steuerdaten im 
        /// Xml-Format, die direkt an die Finanzverwaltung übertragen werden).
        /// </summary>
        public bool OnlyXML
        {
            get { return _bOnlyXML; }
            set { _bOnlyXML = value; }
        }
        /// <summary>
        /// When true, documents whose state already includes DMS export are skipped, and each
        /// successful document gets a new DocumentState plus an export-date index field saved to
        /// the database.
        /// </summary>
        protected bool _bSetDocState = true;
        /// <summary>
        /// Stellen sie das Flag auf false, wenn der exportiert Docstate nicht gesetzt wird.
        /// </summary>
        public bool SetDocState
        {
            get { return _bSetDocState; }
            set { _bSetDocState = value; }
        }
        /// <summary>
        /// DEFAULT exports every page file on its own; PDF and MULTI_TIFF merge all pages into one
        /// file. ExpDocument fails a document that has pages when this holds any other value. For
        /// the GAST module it is reset to DEFAULT.
        /// </summary>
        protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;

        protected CSystemContext _SystemContext = null;
        private CMandantContext _MandantenContext = null;
        private CUserContext _UserContext = null;

        /// <summary>
        /// Recreated by every Open. It receives each document that was fully added to the DataSet,
        /// so Close can revert their export states when writing the XML fails.
        /// </summary>
        protected List<CCapUDDocument> _lExportedDocs = null;

        //Anzahl Benutzungsaufrufe TIF- bzw. PDF-Datei
        private int _nExpFileCountExceedLim = 0;

        /// <summary>
        /// The user's temp directory, created in Open. Merged PDF/TIFF mode writes the single page
        /// files there before merging them. Close deletes it without recursion, and a failed delete
        /// turns Close's result false.
        /// </summary>
        protected DirectoryInfo _diTempDir = null;

        /// <summary>
        /// Set by Open when the export directory holds more *.xml files than the limit read in the
        /// constructor. For example, with a limit of 50 and 51 XML files (the new one included) it
        /// becomes true.
        /// </summary>
        private bool _bExpFileCountExceeds = false;

        /// <summary>
        /// Created in Open, written and closed in Close. ExpDocument never writes to it directly.
        /// </summary>
        private FileStream _fsExporXml = null;
        /// <summary>
        /// Opened with DeleteOnClose, so the .lock file next to the XML file exists on disk only
        /// while this stream is open.
        /// </summary>
        private FileStream _fsLockFile = null;

        /// <summary>
        /// When this equals UniarchModul.GAST, ExpDocument forces DEFAULT output and turns off
        /// origin and annotation export before doing anything else.
        /// </summary>
        internal UniarchModul _modul = default(UniarchModul);

        /// <summary>
        /// Only stores contexts and options, and reads the export-file count limit into
        /// _nExpFileCountExceedLim. No file or directory is touched here; Open runs on the first
        /// ExpDocument call.
        /// </summary>
        public CExportXMLAllV3(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, bool bOnlyXML
            , bool bSetDocState) : base(sDir)
        {
            _SystemContext = systemContext;
            _MandantenContext = mandantenContext;
            _UserContext = userContext;

            _externFibu = extFibu;

            _bOnlyXML = bOnlyXML;
            _bSetDocState = bSetDocState;

            CExportDS.GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);
        }

        /// <summary>
        /// Reflects only the latest Open; it is false before the first Open and whenever the count
        /// could not be read.
        /// </summary>
        public bool ExpFileCountExceeds { get { return _bExpFileCountExceeds; } }

        /// <summary>
        /// Factory for the export DataSet, so a derived class can supply its own DsXMLExport3. Open
        /// fails when it returns null.
        /// </summary>
        protected virtual DsXMLExport3 NewDataSet() { return new DsXMLExport3(); }

        /// <summary>
        /// Prepares a new export file. It resets the document list and DataSet, ensures the export
        /// and temp directories exist, reserves a free file name, creates the lock and XML streams,
        /// and writes the mandant and editor rows. Any failure returns false. Directory problems
        /// return without a message; file and database problems set _sLastErrorMessage.
        /// </summary>
        protected override bool Open()
        {
            // Liste der zu exportierenden Heftungen löschen
            _lExportedDocs = new List<CCapUDDocument>();
            // Dataset-Objekt erzeugen, das die Beschreibung des XML-Dokuments beinhaltet
            _Data = NewDataSet();
            // falscher Ordner übergeben
            if (_Data == null) return false;
            // An empty path or exactly c:\ is refused before any directory is created or any
            // stream is opened.
            if (string.IsNullOrEmpty(_ExportDir) || _ExportDir == @"c:\") return false;

            // The cleaned path is stored back, so the file name, the Exportfiles folder and the
            // file count below all use it.
            _ExportDir = common_cs.CHelpers.CleanPath(_ExportDir);

            // In diesen Ordner exportieren
            DirectoryInfo dirInfo = new DirectoryInfo(_ExportDir);

            // wenn dieser nicht existiert, erzeugen
            if (!dirInfo.Exists)
            {
                try
                {
                    dirInfo.Create();
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Temp-Ordner des Benutzers holen
            string sTemp = common_cs.CHelpers.GetUIDTempDir(_UserContext);
            // ggfl. anlegen
            _diTempDir = new DirectoryInfo(sTemp);
            // The temp directory must exist because merged PDF/TIFF exports fetch the page files
            // into it.
            if (!_diTempDir.Exists)
            {
                try
                {
                    _diTempDir.Create();
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Base name of the XML file; the lock file shares it with the extension changed to
            // lock.
            string sFileName = "Export";

            // Start candidate, e.g. D:\Exp\Export.xml when the export directory is D:\Exp.
            _ExportXmlFileName = string.Format(@"{0}\{1}.xml", _ExportDir, sFileName);

            // Reset on every Open so the flag reflects only the file count seen by this export.
            _bExpFileCountExceeds = false;
            //Prüfung auf nicht existente Exportdatei

            try
            {
                int i = 0;
                // Counts up until a name is free. If Export.xml and Export_0001.xml both exist, i
                // becomes 2 and the file is Export_0002.xml. The format 0000 keeps four digits up
                // to 9999.
                while (File.Exists(_ExportXmlFileName))
                {
                    i++;
                    _ExportXmlFileName = string.Format(@"{0}\{1}_{2}.xml", _ExportDir, sFileName, i.ToString("0000"));
                }
            }
            catch (Exception exp)
            {
                // Reports the name being checked when the existence test throws, and the export
                // does not start.
                _sLastErrorMessage = string.Format(@"Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, exp.Message);
                return false;
            }

            // Exportdatei öffnen
            try
            {
                // The lock file is created before the XML file with a 16-byte buffer. Because of
                // DeleteOnClose, closing it later also removes it, so no separate delete is
                // needed.
                _fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, FileOptions.DeleteOnClose);
                _fsExporXml = File.Create(_ExportXmlFileName);
            }
            catch (Exception exp)
            {
                // If either create fails, the lock stream is closed (and so deleted) and both
                // fields are reset, leaving no stream open.
                _fsExporXml = null;
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;
                _sLastErrorMessage =
                    String.Format(@"Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, exp.Message);
                return false;
            }

            //Anzahl der vorhandenen Exportdateien
            try
            {
                string[] sFiles;
                // Only top-level *.xml files count, and the count includes the XML file just
                // created.
                sFiles = Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly);

                int i = sFiles.Length;

                // Strictly greater: with the limit 50, exactly 50 files leave the flag false.
                if (i > _nExpFileCountExceedLim) _bExpFileCountExceeds = true;
            }
            catch (Exception)
            {
            }

            try
            {
                // Zugriff auf den Xml-Export-Dataset
                DsXMLExport3 ds = (DsXMLExport3)_Data;

                //verbindung zur Datenbank holen und Mandanten-Infos holen
                using (OdbcConnection myConnectionUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    // Opened only for the mandant lookup; the using block closes it before the
                    // editor row is written.
                    myConnectionUD.Open();

                    // Looks up the mandant by number, Kanzlei and the configured Fibu type.
                    MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, myConnectionUD);

                    // With no database record, a placeholder row is written only when an external
                    // Fibu is set. Without one, MANDANTEN stays empty for this export.
                    if (mandInfo == null)
                    {
                        if (_externFibu != null)
                        {
                            DsXMLExport3.MANDANTENRow mandRow = ds.MANDANTEN.NewMANDANTENRow();

                            mandRow.MANDANTENNR = _MandantenContext.Data.MandantNr;
                            mandRow.KANZLEI = _MandantenContext.Data.Kanzlei;
                            // BETRIEBNR is written as 0 in both branches, and PLZ here is numeric
                            // zero while the text fields are empty strings.
                            mandRow.BETRIEBNR = 0;
                            mandRow.BESCHR = "Gelöschter Mandant";
                            mandRow.STEUERNR = "";
                            mandRow.USTID = "";
                            mandRow.BANKKONTO = "";
                            mandRow.BANKKONTO2 = "";
                            mandRow.BLZ = "";
                            mandRow.BLZ2 = "";
                            mandRow.IBAN = "";
                            mandRow.IBAN2 = "";
                            mandRow.FIRMENBEZ = "";
                            mandRow.STRASSE = "";
                            mandRow.PLZ = 0;
                            mandRow.ORT = "";
                            mandRow.LAND = "";
                            mandRow.TEL1 = "";
                            mandRow.TEL2 = "";
                            mandRow.FAX = "";
                            mandRow.EMAIL = "";
                            mandRow.WEB = "";
                            mandRow.POSTFACH = "";

                            ds.MANDANTEN.AddMANDANTENRow(mandRow);
                        }
                    }
                    else
                    {
                        // A found mandant is copied field by field into the single MANDANTEN row
                        // of this export.
                        DsXMLExport3.MANDANTENRow mandRow = ds.MANDANTEN.NewMANDANTENRow();

                        mandRow.MANDANTENNR = mandInfo.MANDANTENNR;
                        mandRow.KANZLEI = mandInfo.KANZLEI;
                        mandRow.BETRIEBNR = 0;
                        mandRow.BESCHR = mandInfo.BESCHR;
                        mandRow.STEUERNR = mandInfo.STEUERNR;
                        mandRow.USTID = mandInfo.USTID;
                        mandRow.BANKKONTO = mandInfo.BANKKONTO;
                        mandRow.BANKKONTO2 = mandInfo.BANKKONTO2;
                        mandRow.BLZ = mandInfo.BLZ;
                        mandRow.BLZ2 = mandInfo.BLZ2;
                        mandRow.IBAN = mandInfo.IBAN;
                        mandRow.IBAN2 = mandInfo.IBAN2;
                        mandRow.FIRMENBEZ = mandInfo.FIRMENBEZ;
                        mandRow.STRASSE = mandInfo.STRASSE;

                        // The postal code is stored as text in MandantInfo but as a number in the
                        // row. "12345" becomes 12345; a value that does not parse, such as
                        // "D-12345", leaves PLZ unassigned in the row.
                        int iPLZ = 0;

                        if (int.TryParse(mandInfo.PLZ, out iPLZ)) mandRow.PLZ = iPLZ;

                        mandRow.ORT = mandInfo.ORT;
                        mandRow.LAND = mandInfo.LAND;
                        mandRow.TEL1 = mandInfo.TEL1;
                        mandRow.TEL2 = mandInfo.TEL2;
                        mandRow.FAX = mandInfo.FAX;
                        mandRow.EMAIL = mandInfo.EMAIL;
                        mandRow.WEB = mandInfo.WEB;
                        mandRow.POSTFACH = mandInfo.POSTFACH;
                        ds.MANDANTEN.AddMANDANTENRow(mandRow);
                    }
                }

                // Called after the MANDANTEN row is in the DataSet; Close later reads _mappedMand
                // to rewrite mandant values in the INDEX rows.
                ApplyMapping2Mandant();

                // Bearbeiter
                DsXMLExport3.BEARBEITERRow bearbRow = ds.BEARBEITER.NewBEARBEITERRow();

                // Local time with minutes, e.g. 05.03.2024 14:07 for that moment. Written once per
                // export file, not per document.
                bearbRow.EXPORTIERT_AM = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                // The user short name goes to USER and the full name to NAME. ExpDocument may
                // later add the booking period to this same row.
                bearbRow.USER = _UserContext.Data.StrKuerzel;
                bearbRow.NAME = _UserContext.Data.StrUserName;
                ds.BEARBEITER.AddBEARBEITERRow(bearbRow);
            }
            catch (Exception exp)
            {
                // Any failure while filling the DataSet closes both streams. The lock file
                // disappears through DeleteOnClose, and the freshly created XML file is deleted so
                // no empty export remains.
                _sLastErrorMessage = string.Format(@"Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, exp.Message);
                if (_fsExporXml != null) _fsExporXml.Close();
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;

                // Exportdatei wieder löschen, wenn leer.
                try
                {
                    File.Delete(_ExportXmlFileName);
                }
                catch (Exception)
                {
                }

                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Finishes the export file. It writes the collected DataSet with its schema when it
        /// contains documents, reverts document states if writing fails, closes the XML and lock
        /// streams, deletes an empty XML file and removes the temp directory. Returns false when
        /// writing or the temp-directory delete fails.
        /// </summary>
        protected override bool Close()
        {
            bool bRes = true;
            // The DataSet created in Open; Close assumes Open succeeded before it.
            DsXMLExport3 ds = (DsXMLExport3)_Data;
            // Bei Steuerdaten müssen mandanten-Informationen im Index angepasst werden

            if (_mappedMand != null)
            {
                // Runs only when a mandant mapping exists, and rewrites the index values already
                // collected for every document in this file.
                foreach (DsXMLExport3.INDEXRow indexRow in ds.INDEX.Rows)
                {

                    // The name match ignores case, so "Mandant" and "MANDANT" are both replaced
                    // with the mapped mandant number.
                    if (indexRow.NAME.ToUpper() == "MANDANT")
                    {
                        indexRow.WERT = _mappedMand.MandantNr.ToString();

                    }
                    else if (indexRow.NAME.ToUpper() == "SYS_ARO" && indexRow.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) && indexRow.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
                    {
                        // Only values of the form MANDANTEN:...:RECHNUNGEN (case-insensitive) are
                        // rebuilt, with the mapped number padded to eight digits: mandant 1234
                        // gives MANDANTEN:00001234:RECHNUNGEN.
                        indexRow.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                    }


                }
            }

            try
            {
                try
                {
                    // With zero document rows nothing is written, and the finally block below
                    // deletes the empty file.
                    if (ds.DOCUMENTS.Rows.Count > 0)
                    {
                        // Xml-Datei schreiben
                        ds.WriteXml(_fsExporXml, XmlWriteMode.WriteSchema);
                    }
                }
                catch (Exception exp)
                {
                    // The write error is appended to any earlier messages, not replacing them.
                    _sLastErrorMessage += exp.Message;
                    bRes = false;

                    // Status einer Heftung/eines Dokument wieder zurücksetzen
                    if (_lExportedDocs != null)
                    {
                        // The rollback mirrors how ExpDocument marked the documents: FIBU mode
                        // reverts only the FIBU part, DMS mode only the DMS part.
                        if (_ignoreSignallightStateOnXMLExport)
                        {
                            // wenn beim Fibu-Export der Signalisierungs-Status ignoriert wird, wird nur der Fibu-Status zurückgesetzt und das Fibu-Exportdatum aus dem Index des Dokumentes entfernt
                            foreach (CCapUDDocument heftung in _lExportedDocs)
                            {
                                // FIBU_EXPORTED goes back to NOT_EXPORTED and DMS_FIBU_EXPORTED
                                // back to DMS_EXPORTED. Any other state is left as it is.
                                if (heftung.ExportStatus == ExportingState.FIBU_EXPORTED)
                                {
                                    heftung.ExportStatus = ExportingState.NOT_EXPORTED;
                                }
                                else if (heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                                {
                                    heftung.ExportStatus = ExportingState.DMS_EXPORTED;
                                }
                                // Exportdatum aus Index des Dokumentes löschen
                                UDDocIndex udDocIndex = new UDDocIndex(_SystemContext);

                                // The index is reloaded from the database because ExpDocument
                                // already saved the export date there.
                                udDocIndex.LoadFromDB(heftung.Guid);

                                // The index is saved again only when the date field was actually
                                // present.
                                if (udDocIndex.IndexFields.ContainsKey("FIBU-Export am"))
                                {
                                    udDocIndex.IndexFields.Remove("FIBU-Export am");
                                    udDocIndex.SaveToDB(_SystemContext);
                                }
                            }

                        }
                        else
                        {
                            // andernfalls wird nur der DMS-Status zurückgesetzt und das DMS-Exportdatum aus dem Index des Dokumentes entfernt
                            foreach (CCapUDDocument heftung in _lExportedDocs)
                            {
                                // DMS_EXPORTED goes back to NOT_EXPORTED and DMS_FIBU_EXPORTED
                                // back to FIBU_EXPORTED, leaving any FIBU marking in place.
                                if (heftung.ExportStatus == ExportingState.DMS_EXPORTED)
                                {
                                    heftung.ExportStatus = ExportingState.NOT_EXPORTED;
                                }
                                else if (heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                                {
                                    heftung.ExportStatus = ExportingState.FIBU_EXPORTED;
                                }
                                // Exportdatum aus Index des Dokumentes löschen
                                UDDocIndex udDocIndex = new UDDocIndex(_SystemContext);

                                udDocIndex.LoadFromDB(heftung.Guid);

                                // Removes the DMS export date written by ExpDocument; the edit
                                // lock set by ExpDocument is not reverted here.
                                if (udDocIndex.IndexFields.ContainsKey("DMS-Export am"))
                                {
                                    udDocIndex.IndexFields.Remove("DMS-Export am");
                                    udDocIndex.SaveToDB(_SystemContext);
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
                    // Runs in finally, so the XML stream is closed whether writing succeeded,
                    // failed or was skipped.
                    _fsExporXml.Close();

                    // Exportdatei wieder löschen, wenn leer.
                    if (ds.DOCUMENTS.Rows.Count == 0)
                    {
                        // An export that added no documents leaves no XML file behind.
                        File.Delete(_ExportXmlFileName);
                    }

                    _fsExporXml = null;

                    // Closing the lock stream deletes the .lock file. Errors in this block are
                    // ignored, so Close's result does not depend on them.
                    _fsLockFile.Close();
                }
                catch (Exception)
                {
                }

                // ggfl. angelegtes Tempverzeichnis löschen
                if (_diTempDir != null && Directory.Exists(_diTempDir.FullName))
                {
                    try
                    {
                        // Delete without recursion works only on an empty directory; if leftover
                        // files remain, the exception sets the result to false.
                        _diTempDir.Delete();
                    }
                    catch(Exception)
                    {
                        bRes = false;
                    }
                }
            }
            // False if the XML could not be written or the temp directory could not be removed.
            return bRes;
        } // Close

        /// <summary>
        /// ExpDocument
        /// </summary>
        /// <param name="Heftung"></param>
        /// <returns></returns>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // Adds one document to the export. It returns true without exporting when the document
            // is skipped by state or signal light. Otherwise it opens the export file if needed,
            // builds all rows in local lists and commits them only if bRes stays true, then
            // updates the document state. When the document does not belong to a folder run, it
            // closes the export right away, so the XML holds just this document.
            bool bRes = true;

            // The GAST module always gets per-page default export with no origins and no
            // annotation branding, whatever the caller set.
            if (_modul == UniarchModul.GAST)
            {
                _fileOutType = ExtDmsOutFileType.DEFAULT;
                _bExportWithOrigins = false;
                _bExportWithAnnoBranding = false;
            }

            // Only documents whose target ARO counts as an invoice get Main, Split and account
            // rows.
            bool bisStapel = common_cs.CHelpers.IsRechnung(Heftung.ZielARO);    // Ist die Heftung ein Belegrecher-Stapel?

            // With state updates on, a document whose state includes DMS export is skipped with
            // true. This check holds in FIBU mode too, and the export counter is not increased for
            // it.
            if (_bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
            {
                // wenn Flag ExportStatus nicht zurückgesetzt werden darf, Datensatze nicht exportieren
                // Dadurch werden Beleginformationen und Dateien zum Dokument nicht exportiert, da diese bereits bei einem anderen Export exportiert worden sind.
                bRes = true;
            }
            else
            {
                // Unless the signal light is ignored, any non-GREEN document returns true before
                // the export file is even opened.
                if (!IgnoreSignallightStateOnXMLExport)
                {
                    // nur Dokumente exportieren, die nicht bereits als exportiert gekennzeichnet sind
                    if (!(Heftung.SignalLightState == ThumbSLightState.GREEN))
                    {
                        return true;
                    }
                }
                // UDDocIndex holen
                UDDocIndex index = Heftung.GetAsUDDocumentExt(true).GetDocIndex();

                // 1900-01-01 marks an unset date in the booking row; such dates are left out of
                // the Main row instead of being exported.
                DateTime dtMinusOne = new DateTime(1900, 01, 01);

                // Falls nicht mehr vorhanden, Exportdatei anlegen
                if (!bIsOpen) bIsOpen = this.Open();
                // Without an open export the document cannot be written and the call fails.
                if (!bIsOpen) return false;

                // Zugriff auf den Xml-Export-Dataset
                DsXMLExport3 ds = (DsXMLExport3)_Data;

                // Verantwortlichen Bearbeiter mit der Buchungsperiode aus der übergebenen Heftung/ diesem Ordner füllen.
                if (ds.BEARBEITER.Rows.Count == 1 && Heftung.Parent != null && Heftung.Parent is CFolder)
                {
                    // Fills BUCHUNGSZEITRAUM only while there is exactly one editor row and the
                    // document sits in a folder whose parent is a CStack.
                    CStack stack = null;

                    if ((Heftung.Parent as CFolder).Parent != null)
                    {
                        stack = (Heftung.Parent as CFolder).Parent as CStack;

                        // Only stacks of the BELEGEREDV module supply a booking period; each later
                        // document of such a stack overwrites the value in the same row.
                        if (stack.Modul == UniarchModul.BELEGEREDV)
                        {
                            (ds.BEARBEITER.Rows[0] as DsXMLExport3.BEARBEITERRow).BUCHUNGSZEITRAUM = stack.StrBuPeriode;
                        }
                    }
                }

                // Dokumenten-Row anlegen
                DsXMLExport3.DOCUMENTSRow docRow = ds.DOCUMENTS.NewDOCUMENTSRow();
                // These lists hold detached rows and accounts until the end, so a failure part way
                // through leaves the DataSet untouched.
                DsXMLExport3.MainRow mainRow = null;
                List<CSachkonto> lSachkonten = new List<CSachkonto>();
                List<DsXMLExport3.SplitRow> lSplitRows = new List<DsXMLExport3.SplitRow>();
                List<DsXMLExport3.PERSONENKONTENRow> lPersonenKontenRow = new List<DsXMLExport3.PERSONENKONTENRow>();
                // Liste der INDEX-Datensaetze merken, um ggfl. noch Erweiterungen vorzunehmen
                List<DsXMLExport3.INDEXRow> lIndexRows = new List<DsXMLExport3.INDEXRow>();
                // Liste der FILES-Datensaetze für ggfl. Erweiterungen
                List<DsXMLExport3.FILESRow> lFileRows = new List<DsXMLExport3.FILESRow>();
                // Exportierte Files
                List<string> exportedFiles = new List<string>();

                // Heft-ID einfügen
                docRow.HEFT_ID = index.DocUID;
                // Running number taken from the count of documents already committed: the first
                // exported document gets 0, the second 1. Failed documents are never added, so the
                // numbers stay gapless.
                docRow.LND_NR = ds.DOCUMENTS.Rows.Count;

                //Verbindung zur users-Datenbank vorbereiten
                OdbcConnection myConnectionUD = null;

                // Errors anywhere in the following block fail only this document; the finally
                // below closes the connection.
                try
                {
                    // Eine Belegverarbeitung?
                    using (myConnectionUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        // One connection serves the receipt-number update, deep-link storage and
                        // the DMS history lookup.
                        myConnectionUD.Open();

                        // Booking data exists only for invoice stacks; other documents export just
                        // index and file rows.
                        if (bisStapel)
                        {
                            //Informationen aus sys_bu_main-Datensatz hinzufügen
                            mainRow = ds.Main.NewMainRow();
                            // Copies the main booking record from the document index into the Main
                            // row.
                            mainRow.UST_ID = index.Sys_bu_MainRow.UST_ID;
                            mainRow.BELEGFELD_1 = index.Sys_bu_MainRow.BELEGFELD1;
                            mainRow.BRUTTO = index.Sys_bu_MainRow.BRUTTO;

                            // Each date is set only when it differs from the 1900-01-01 marker, so
                            // a missing date leaves the column unassigned.
                            if (index.Sys_bu_MainRow.BELEGDATUM != dtMinusOne) mainRow.DATUM = index.Sys_bu_MainRow.BELEGDATUM;
                            if (index.Sys_bu_MainRow.FAELLIGKEIT != dtMinusOne) mainRow.FAELLIGKEIT = index.Sys_bu_MainRow.FAELLIGKEIT;

                            mainRow.HEFT_ID = Heftung.Guid;

                            // Gegenkonto holen
                            if (index.Sys_bu_MainRow.GKONTO != -1)
                            {
                                // A GKONTO of -1 means no contra account: neither the column nor
                                // an account record is added then.
                                mainRow.GKONTO = (int)index.Sys_bu_MainRow.GKONTO;
                                //Sachkonten merken
                                MerkeSachKonto(_externFibu, index.Sys_bu_MainRow.GKONTO, index.Sys_bu_MainRow.UKNR, lSachkonten);
                            }

                            // KONTO is narrowed to int for the row, while the account lookups
                            // below use the long value.
                            mainRow.KONTO = (int)index.Sys_bu_MainRow.KONTO; ;
                            mainRow.BELEGFELD_2 = index.Sys_bu_MainRow.BELEGFELD2;
                            mainRow.SLBU = index.Sys_bu_MainRow.SL_BU;
                            mainRow.KOST_1 = index.Sys_bu_MainRow.KOST1;
                            mainRow.KOST_2 = index.Sys_bu_MainRow.KOST2;
                            mainRow.KOSTMENGE = index.Sys_bu_MainRow.KOSTMENGE;
                            mainRow.BELEGART = index.Sys_bu_MainRow.BELEGART;
                            mainRow.TEXT = index.Sys_bu_MainRow.BUTEXT;
                            mainRow.WKZ = index.Sys_bu_MainRow.WKZ;
                            mainRow.MWST = index.Sys_bu_MainRow.MWST;
                            mainRow.UKNR = index.Sys_bu_MainRow.UKNR;

                            // Links the Main row to the still-detached document row through the
                            // DataSet relation.
                            mainRow.DOCUMENTSRow = docRow;

                            // Splitsätze holen und als XML-Rows aufbereiten
                            foreach (dSBewegungsDaten.SYS_BU_SPLITRow splitRow in index.Sys_bu_SplitDataTable.Rows)
                            {
                                // Each booking split becomes a Split row tied to the same document
                                // Guid and the Main row.
                                DsXMLExport3.SplitRow split = ds.Split.NewSplitRow();

                                split.BELEGFELD_2 = splitRow.BELEGFELD2;
                                split.BRUTTO = splitRow.BRUTTO;

                                // Gegenkonto holen
                                split.GKONTO = (int)splitRow.GKONTO;
                                // The split's GKONTO is copied even when it is -1, but only real
                                // accounts are looked up and remembered.
                                if (splitRow.GKONTO != -1)
                                {
                                    //Sachkonten merken
                                    MerkeSachKonto(_externFibu, splitRow.GKONTO, splitRow.UKNR, lSachkonten);
                                }

                                split.HEFT_ID = Heftung.Guid;
                                split.MainRow = mainRow;
                                split.MWST = splitRow.MWST;
                                split.NETTO = splitRow.NETTO;
                                split.SLBU = splitRow.SL_BU;
                                split.KOST_1 = splitRow.KOST1;
                                split.KOST_2 = splitRow.KOST2;
                                split.KOSTMENGE = splitRow.KOSTMENGE;
                                split.SPLITNR = splitRow.SPLITNR;
                                split.UKNR = splitRow.UKNR;
                                // BUTEXT can be null in the source table, and the accessor would
                                // throw then, so TEXT stays unset.
                                if (!splitRow.IsBUTEXTNull()) split.TEXT = splitRow.BUTEXT;

                                // Kept in the list and added only after the whole document
                                // succeeded.
                                lSplitRows.Add(split);
                            }

                            // Personenkonten merken
                            DsXMLExport3.PERSONENKONTENRow[] lieferantenRows = GetLieferantenRows(_externFibu, ds, index.Sys_bu_MainRow.KONTO);

                            // If KONTO resolves to one or more person accounts, those rows are
                            // kept. Otherwise a positive KONTO is treated as a ledger account and
                            // remembered without a sub-account.
                            if (lieferantenRows.Length > 0)
                            {
                                lPersonenKontenRow.AddRange(lieferantenRows);
                            }
                            else
                            {
                                // vorhandene Sachkonten könnten sonst überschrieben werden!
                                if (index.Sys_bu_MainRow.KONTO > 0)
                                {
                                    // Sachkonten merken
                                    MerkeSachKonto(_externFibu, index.Sys_bu_MainRow.KONTO, -1, lSachkonten);
                                }
                            }
                        }

                        // When the receipt number changed, the index is saved under the document
                        // Guid before the index rows below copy it.
                        if (index.UpdateBelegNr(_MandantenContext, myConnectionUD)) index.SaveToDB(_SystemContext, Heftung.Guid);

                        // Deep links are created only when a link mode above zero and a web host
                        // are configured.
                        if (_SystemContext.Data.DeepLinkModeByExport > 0 && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
                        {
                            try
                            {
                                // Message boxes are suppressed during internal archiving and the
                                // old setting is restored afterwards.
                                bool suppressToMuch = Heftung.SuppressMessageBox;

                                Heftung.SuppressMessageBox = true;
                                bool archived = true;
                                // A document not archived in this session is archived again; a
                                // status of ARCHIVED is first reset to NOT_ARCHIVED for that.
                                if (!Heftung.JustAchived)
                                {
                                    if (Heftung.ArchivStatus == ArchivingState.ARCHIVED) Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;

                                    // Archiving counts as done only for the OK result; any other
                                    // result skips the deep link.
                                    archived = Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
                                }
                                if (archived)
                                {
                                    // Without an archive ID there is nothing to link to, so no
                                    // deep link and no DEEP_LINK field are created.
                                    if (!string.IsNullOrEmpty(Heftung.ArchivID))
                                    {
                                        DeepLinkInfo dlInfo = new DeepLinkInfo();

                                        dlInfo.Hostname = _SystemContext.Data.UAWebHostUri;
                                        dlInfo.IssuedFrom = _UserContext.Data.StrKuerzel;

                                        // Link mode 1 issues the link to GAST; any other positive
                                        // mode issues it to HAS_ARC_FOLDER_RIGHT.
                                        if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
                                            dlInfo.IssuedTo = "GAST";
                                        else
                                            dlInfo.IssuedTo = "HAS_ARC_FOLDER_RIGHT";

                                        dlInfo.ValidFrom = DateTime.Now;
                                        dlInfo.DocUID = Heftung.ArchivID;
                                        // A fresh 32-character upper-case hex ID identifies this
                                        // published link, and the stored record and the URL both
                                        // use it.
                                        dlInfo.PublishUID = System.Guid.NewGuid().ToString("N").ToUpper();
                                        dlInfo.Source = DL_DOC_SOURCE.ARCHIVE;
                                        dlInfo.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;

                                        // The link is stored in the database before it is put into
                                        // the index.
                                        DeepLinkMng.SavePublishDeepLinkToDB(dlInfo, myConnectionUD);
                                        // erzeugten Deep-Link in Export einhängen

                                        string sDeepLink = dlInfo.Hostname + "/PDV?PID=" + dlInfo.PublishUID;
                                        // The URL is host + /PDV?PID= + publish ID. It is set in
                                        // the index before the INDEX rows are built, so the XML
                                        // contains it.
                                        index.SetIndexField("DEEP_LINK", sDeepLink);
                                    }
                                }
                                else
                                {
                                    // A failed archiving run adds a note to the error message only
                                    // when archive-export logging is on; the document still
                                    // exports.
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) _sLastErrorMessage += @"CExportXMLAllV3::ExpDocument"+Environment.NewLine +" (Heftung.ArchivierenIntern()....."+"Schlug fehl";
                                        
                                }
                                Heftung.SuppressMessageBox = suppressToMuch;
                            }
                            catch
                            {
                                // Any deep-link error only adds a message; the document export
                                // continues.
                                _sLastErrorMessage += @"Der Deep-Link konnte nicht erzeugt werden.";
                            }
                        }

                        // Indexfelder aufbereiten
                        foreach (KeyValuePair<string, string> keyValue in index.IndexFields)
                        {
                            // Each index field becomes one INDEX row. These are built after the
                            // receipt number and deep link are updated, but before the export date
                            // is set further down, so the date does not appear in this XML.
                            DsXMLExport3.INDEXRow indexRow = ds.INDEX.NewINDEXRow();

                            indexRow.DOCUMENTSRow = docRow;
                            indexRow.NAME = keyValue.Key;
                            indexRow.WERT = keyValue.Value;

                            lIndexRows.Add(indexRow);
                        }

                        // nur XML und Dateien ausfiltern, die nicht archiviert werden
                        if (!_bOnlyXML)
                        {
                            // Exportdirectory erstellen
                            string sFilesDir = "Exportfiles";

                            // Container temp-Directory
                            string sContTempDir = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
                            // A unique folder under the user's temp path serves as work space for
                            // container rendering; if it cannot be created the document fails at
                            // once.
                            try
                            {
                                Directory.CreateDirectory(sContTempDir);
                            }
                            catch (Exception)
                            {
                                _sLastErrorMessage = string.Format(@"Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.",
                                    sContTempDir);
                                bRes = false;
                                return bRes;
                            }

                            // All exported files go into ExportDir\Exportfiles, shared by every
                            // document of this export; CreateDirectory does nothing if it already
                            // exists.
                            string sExpFilesDir = string.Format(@"{0}\{1}", _ExportDir, sFilesDir);
                            Directory.CreateDirectory(sExpFilesDir);

                            // Pages with an origin reference; this is only used to decide whether
                            // the Origins folder is needed.
                            CPage[] pages = Heftung.ItemCollection.Cast<CPage>().Where(c => !string.IsNullOrWhiteSpace(c.Data.ORGINAL)).ToArray();
                            string originDirPath = string.Empty;
                            // Exportfiles\Origins is created only when origin export is on and at
                            // least one page has an origin.
                            if (pages.Length > 0 && _bExportWithOrigins)
                            {
                                originDirPath = Path.Combine(_ExportDir, sFilesDir,"Origins");
                                if(!Directory.Exists(originDirPath))
                                {
                                    Directory.CreateDirectory(originDirPath);
                                }
                            }
                            // When the first page's file has the XML extension and is recognised
                            // as an electronic invoice, the per-page path below is taken even if
                            // PDF or MULTI_TIFF output was chosen.
                            bool bIsXMLInvoice = false;
                            //prüfung ob erste Seite der Heftung einem XML-Rechnung vom Type Factur-X, XSLT, UBL oder CII ist.
                            if (Heftung.ItemCollection.Count > 0 && ((CPage)Heftung.ItemCollection[0]).DocFile != null && ((CPage)Heftung.ItemCollection[0]).DocFile.Data.EXTENSION.ToUpper() == "XML")
                            {
                                // Reads the file's full path and compares the detected invoice
                                // type with UNKNOWN.
                                bIsXMLInvoice = CHelpers.GetXInvoiceType(((CPage)Heftung.ItemCollection[0]).DocFile.DirectAccess().FullName) != CHelpers.XRECHNUNG_TYPE.UNKNOWN ? true : false;
                            }

                            // Per-page export runs for DEFAULT output, for a document without
                            // pages (producing no FILES rows), or for an XML invoice.
                            if ((_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0) | bIsXMLInvoice)
                            {
                                // For every page: the document file, then optional branding,
                                // thumbnail, full-text, annotation and origin files, each with its
                                // own FILES row carrying the page position.
                                foreach (CPage page in Heftung.ItemCollection)
                                {
                                    // The page data in PAGE_UNION form is needed only for
                                    // annotation rendering.
                                    PAGE_UNION pu = page.GetAs_PAGE_UNION();

                                    // Files-Row anlegen
                                    DsXMLExport3.FILESRow fileRow = ds.FILES.NewFILESRow();

                                    // Winz-Docfilerow zufügen
                                    fileRow.SYS_ID = page.DocFile.Data.SYS_ID;

                                    fileRow.DOCUMENTSRow = docRow;
                                    fileRow.ART = (int)DOK_ART.DOC;
                                    fileRow.MD5 = page.DocFile.Data.MD5;
                                    fileRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                    fileRow.FILESIZE = page.DocFile.Data.FILESIZE;
                                    fileRow.ERSTELLER = page.DocFile.Data.ERSTELLER;
                                    fileRow.SEITENNR = page.Data.POS;

                                    // Datei exportieren
                                    FileInfo fileInfo = page.DocFile.GetFile(sExpFilesDir);

                                    string ext = fileInfo.Extension;
                                    string hashFileName = Guid.NewGuid().ToString("N").ToUpper();
                                    string destPath = Path.Combine(sExpFilesDir, hashFileName + ext);

                                    // MoveTo updates the FileInfo to the new path, so FullName
                                    // below is the renamed file.
                                    fileInfo.MoveTo(destPath);

                                    if (fileInfo != null)
                                    {
                                        // Merken, welche Dateien für den Export-Lock angelegt wurden
                                        fileRow.DATEINAME = fileInfo.FullName;

                                        // Every produced file goes into exportedFiles, so the
                                        // failure path can delete it again.
                                        exportedFiles.Add(fileInfo.FullName);

                                        lFileRows.Add(fileRow);
                                    }
                                    else
                                    {
                                        // A missing file fails the document and leaves the page
                                        // loop.
                                        bRes = false;
                                        break;
                                    }

                                    // ggfl. bildbasierte Anmerkungen rendern und exportieren
                                    if (_bExportWithAnnoBranding && CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                                    {
                                        // Annotation branding is rendered only for picture pages;
                                        // the result is a TIF named by a new GUID that also serves
                                        // as its SYS_ID.
                                        string renderGuid = Guid.NewGuid().ToString("N").ToUpper();
                                        string renderFile = Path.Combine(sExpFilesDir, renderGuid);

                                        // Annotationsrendering erfordert immer Tif-Ausgabe
                                        renderFile = Path.ChangeExtension(renderFile, "TIF");

                                        EXPORT_FILE_INFO outFileInfo;

                                        // Rendering in gewünschtem Format mit Annotationen
                                        if (CreateViewExportFile(pu, DOK_ART.DOC_ANN_BRANDING_VIEW, renderFile, SINGLE_FILE_FORMAT.TIF, out outFileInfo, Heftung.SystemContext))
                                        {
                                            // Files-Row anlegen
                                            fileRow = ds.FILES.NewFILESRow();

                                            // Winz-Docfilerow zufügen
                                            fileRow.SYS_ID = renderGuid;

                                            fileRow.DOCUMENTSRow = docRow;
                                            // The branded view is a separate FILES row of type
                                            // DOC_ANN_BRANDING_VIEW with the same page number as
                                            // the page it was rendered from.
                                            fileRow.ART = (int)DOK_ART.DOC_ANN_BRANDING_VIEW;
                                            fileRow.MD5 = outFileInfo.MD5;
                                            fileRow.ERSTELLT = outFileInfo.ERSTELLT;
                                            fileRow.FILESIZE = outFileInfo.FILESIZE;
                                            fileRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                                            fileRow.SEITENNR = page.Data.POS;
                                            fileRow.DATEINAME = renderFile;

                                            // Dateiname für Export-Lock anlegen
                                            exportedFiles.Add(renderFile);

                                            // Store in dataset
                                            lFileRows.Add(fileRow);
                                        }
                                        else
                                        {
                                            // A rendering failure throws. The outer catch fails
                                            // the document, and the cleanup path deletes files
                                            // already produced.
                                            throw new Exception(@"Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                        }
                                    }
                                    // A thumbnail is exported only when its file record has both a
                                    // SYS_ID and a stored file name.
                                    if (page.ThumbFile != null && !string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
                                    {
                                        // Exportiert Separatordateien nach Exportverzeichnis
                                        fileRow = ds.FILES.NewFILESRow();

                                        fileRow.SYS_ID = page.ThumbFile.Data.SYS_ID;

                                        fileRow.DOCUMENTSRow = docRow;
                                        fileRow.ART = (int)DOK_ART.SVR_THU;
                                        fileRow.MD5 = page.ThumbFile.Data.MD5;
                                        fileRow.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
                                        fileRow.FILESIZE = page.ThumbFile.Data.FILESIZE;
                                        fileRow.ERSTELLER = page.ThumbFile.Data.ERSTELLER;
                                        fileRow.SEITENNR = page.Data.POS;

                                        // Datei exportieren
                                        FileInfo thumbFileInfo = page.ThumbFile.GetFile(sExpFilesDir);

                                        ext = thumbFileInfo.Extension;
                                        hashFileName = Guid.NewGuid().ToString("N").ToUpper();
                                        destPath = Path.Combine(sExpFilesDir, hashFileName + ext);

                                        // Renamed to a new GUID like the document file, so its
                                        // name tells nothing about the page.
                                        thumbFileInfo.MoveTo(destPath);

                                        if (thumbFileInfo != null)
                                        {
                                            // Merken, welche Dateien für den Export-Lock angelegt wurden
                                            fileRow.DATEINAME = thumbFileInfo.FullName;
                                            exportedFiles.Add(thumbFileInfo.FullName);

                                            lFileRows.Add(fileRow);
                                        }
                                        else
                                        {
                                            bRes = false;
                                            break;
                                        }
                                    }
                                    // Full-text files follow the same rules as thumbnails and get
                                    // type SVR_TXT.
                                    if (page.FullTextFile != null && !string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
                                    {
                                        // Exportiert Volltextdateien nach Exportverzeichnis
                                        fileRow = ds.FILES.NewFILESRow();

                                        fileRow.SYS_ID = page.FullTextFile.Data.SYS_ID;

                                        fileRow.DOCUMENTSRow = docRow;
                                        fileRow.ART = (int)DOK_ART.SVR_TXT;
                                        fileRow.MD5 = page.FullTextFile.Data.MD5;
                                        fileRow.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                                        fileRow.FILESIZE = page.FullTextFile.Data.FILESIZE;
                                        fileRow.ERSTELLER = page.FullTextFile.Data.ERSTELLER;
                                        fileRow.SEITENNR = page.Data.POS;

                                        // Datei exportieren
                                        FileInfo fullTextFileInfo = page.FullTextFile.GetFile(sExpFilesDir);

                                        ext = fullTextFileInfo.Extension;
                                        hashFileName = Guid.NewGuid().ToString("N").ToUpper();
                                        destPath = Path.Combine(sExpFilesDir, hashFileName + ext);

                                        fullTextFileInfo.MoveTo(destPath);

                                        if (fullTextFileInfo != null)
                                        {
                                            // Merken, welche Dateien für den Export-Lock angelegt wurden
                                            fileRow.DATEINAME = fullTextFileInfo.FullName;
                                            exportedFiles.Add(fullTextFileInfo.FullName);

                                            lFileRows.Add(fileRow);
                                        }
                                        else
                                        {
                                            bRes = false;
                                            break;
                                        }
                                    }
                                    // Annotation files follow the same rules and get type
                                    // DMS_ANNOTATION.
                                    if (page.AnnoFile != null && !string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
                                    {
                                        // Exportiert Anmerkungsdateien nach Exportverzeichnis
                                        fileRow = ds.FILES.NewFILESRow();

                                        fileRow.SYS_ID = page.AnnoFile.Data.SYS_ID;

                                        fileRow.DOCUMENTSRow = docRow;
                                        fileRow.ART = (int)DOK_ART.DMS_ANNOTATION;
                                        fileRow.MD5 = page.AnnoFile.Data.MD5;
                                        fileRow.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                                        fileRow.FILESIZE = page.AnnoFile.Data.FILESIZE;
                                        fileRow.ERSTELLER = page.AnnoFile.Data.ERSTELLER;
                                        fileRow.SEITENNR = page.Data.POS;

                                        // Datei exportieren
                                        FileInfo annoFileInfo = page.AnnoFile.GetFile(sExpFilesDir);

                                        ext = annoFileInfo.Extension;
                                        hashFileName = Guid.NewGuid().ToString("N").ToUpper();
                                        destPath = Path.Combine(sExpFilesDir, hashFileName + ext);

                                        annoFileInfo.MoveTo(destPath);

                                        if (annoFileInfo != null)
                                        {
                                            // Merken, welche Dateien für den Export-Lock angelegt wurden
                                            fileRow.DATEINAME = annoFileInfo.FullName;
                                            exportedFiles.Add(annoFileInfo.FullName);

                                            lFileRows.Add(fileRow);
                                        }
                                        else
                                        {
                                            bRes = false;
                                            break;
                                        }
                                    }
                                    if(_bExportWithOrigins)
                                    {
                                        // Only pages with an origin reference contribute an origin
                                        // file.
                                        if(!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                        {
                                            // CSysOrigin resolves the reference to a file path;
                                            // Clean is called after the file has been handled.
                                            CSysOrigin sysOriginDir = new CSysOrigin(null);
                                            string originFilePath = sysOriginDir.GetOriginFilePath(page.Data.ORGINAL);
                                            FileInfo originFileInfo = null;
                                            try
                                            {
                                                // An invalid path throws here and fails the document
                                                // before any row is built.
                                                originFileInfo = new FileInfo(originFilePath);
                                            }
                                            catch (Exception)
                                            {
                                                bRes = false;
                                                break;
                                            }

                                            // Files-Row anlegen
                                            fileRow = ds.FILES.NewFILESRow();

                                            // The new lower-case GUID is both the row's SYS_ID and
                                            // the file name in Origins, e.g.
                                            // Origins\3f2a...e1.msg.
                                            fileRow.SYS_ID = System.Guid.NewGuid().ToString("N");

                                            fileRow.DOCUMENTSRow = docRow;
                                            fileRow.ART = (int)DOK_ART.DMS_ORIGIN;
                                            // Hash and size come from the origin file before it is
                                            // moved, while the creation time is taken from the
                                            // page's document file.
                                            fileRow.MD5 = CHelpers.ComputeHash(originFileInfo.FullName);
                                            fileRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                            fileRow.FILESIZE = originFileInfo.Length;
                                            fileRow.ERSTELLER = "SU";
                                            fileRow.SEITENNR = page.Data.POS;
                                            
                                            // Datei exportieren
                                            ext = originFileInfo.Extension;
                                            hashFileName = Guid.NewGuid().ToString("N").ToUpper();
                                            destPath = Path.Combine(originDirPath, fileRow.SYS_ID + ext);

                                            // The origin file is moved, not copied, from its
                                            // resolved location into the Origins folder.
                                            originFileInfo.MoveTo(destPath);

                                            if (originFileInfo != null)
                                            {
                                                // Merken, welche Dateien für den Export-Lock angelegt wurden
                                                fileRow.DATEINAME = originFileInfo.FullName;

                                                exportedFiles.Add(originFileInfo.FullName);

                                                lFileRows.Add(fileRow);
                                            }
                                            else
                                            {
                                                bRes = false;
                                                break;
                                            }
                                            // Runs only after a successful move; the break paths
                                            // above leave the loop before reaching it.
                                            sysOriginDir.Clean();
                                        }
                                        
                                        
                                    }
                                } // foreach Page
                            } // PDF oder Multi-Tiff
                            else if (_fileOutType == ExtDmsOutFileType.PDF || _fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                            {
                                // Erzeuge Dateiname
                                List<PAGE_UNION> lPages = new List<PAGE_UNION>();
                                // One slot per page, indexed like ItemCollection, so the merged
                                // file keeps the page order.
                                string[] sTifsToMerge = new string[Heftung.ItemCollection.Count];

                                for (int pi = 0; pi < Heftung.ItemCollection.Count; pi++)
                                {
                                    // Pages are processed in collection order, and each PAGE_UNION
                                    // is kept for annotation rendering.
                                    CPage page = Heftung.ItemCollection[pi] as CPage;

                                    PAGE_UNION pu = page.GetAs_PAGE_UNION();

                                    lPages.Add(pu);

                                    // In merge mode the page files go to the user's temp
                                    // directory, not to Exportfiles, because only the merged
                                    // result is exported.
                                    FileInfo fileInfo = page.DocFile.GetFile(_diTempDir.FullName);

                                    if (fileInfo != null)
                                    {
                                        // Temp page files are tracked too, so a failed document
                                        // removes them.
                                        exportedFiles.Add(fileInfo.FullName);
                                        sTifsToMerge[pi] = fileInfo.FullName;

                                        // Origins are exported per page here as well, each with
                                        // its own DMS_ORIGIN row, while the pages themselves are
                                        // merged.
                                        if (_bExportWithOrigins)
                                        {
                                            if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                            {
                                                CSysOrigin sysOriginDir = new CSysOrigin(null);
                                                string originFilePath = sysOriginDir.GetOriginFilePath(page.Data.ORGINAL);
                                                FileInfo originFileInfo = null;
                                                try
                                                {
                                                    originFileInfo = new FileInfo(originFilePath);
                                                }
                                                catch (Exception)
                                                {
                                                    bRes = false;
                                                    // A bad origin path fails the document and stops the
                                                    // page loop.
                                                    break;
                                                }

                                                // Files-Row anlegen
                                                DsXMLExport3.FILESRow originFileRow = ds.FILES.NewFILESRow();

                                                originFileRow.SYS_ID = System.Guid.NewGuid().ToString("N");

                                                originFileRow.DOCUMENTSRow = docRow;
                                                originFileRow.ART = (int)DOK_ART.DMS_ORIGIN;
                                                originFileRow.MD5 = CHelpers.ComputeHash(originFileInfo.FullName);
                                                originFileRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                                originFileRow.FILESIZE = originFileInfo.Length;
                                                originFileRow.ERSTELLER = "SU";
                                                originFileRow.SEITENNR = page.Data.POS;

                                                // Datei exportieren
                                                string ext = originFileInfo.Extension;
                                                string hashFileName = Guid.NewGuid().ToString("N").ToUpper();
                                                string destPath = Path.Combine(originDirPath, originFileRow.SYS_ID + ext);

                                                originFileInfo.MoveTo(destPath);

                                                if (originFileInfo != null)
                                                {
                                                    // Merken, welche Dateien für den Export-Lock angelegt wurden
                                                    originFileRow.DATEINAME = originFileInfo.FullName;

                                                    exportedFiles.Add(originFileInfo.FullName);

                                                    lFileRows.Add(originFileRow);
                                                }
                                                else
                                                {
                                                    bRes = false;
                                                    break;
                                                }
                                                sysOriginDir.Clean();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A page file that cannot be fetched fails the document
                                        // and stops the page loop.
                                        bRes = false;
                                        break;
                                    }
                                }
                                // Merging starts only when every page file was fetched.
                                if (bRes)
                                {
                                    // Short name plus full name, e.g. "ab (Anna Beispiel)", passed
                                    // as author data to the PDF creation.
                                    string user = string.Format("{0} ({1})", _UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName);
                                    // GetTempFileName creates an empty file at once; the merge
                                    // writes into it and the finally block removes it.
                                    string tmpFile = System.IO.Path.GetTempFileName();
                                    bool bRes2 = false;

                                    try
                                    {
                                        string piFileExt = string.Empty;

                                        if (_fileOutType == ExtDmsOutFileType.PDF)
                                        {
                                            // durchsuchbare PDF aus den Einzelseiten erzeugen
                                            string sDefaultLanguage = "deu";
                                            // OCR for the searchable PDF uses the language "deu"
                                            // and the data folder DEF_BIN\Res\Data.
                                            string pdfBoxContDataConfDir = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");

                                            // Builds one searchable PDF from the page images, with
                                            // the document name, the parent's name and the user as
                                            // metadata.
                                            bRes2 = common_cs.PDFHelper.CreateSearchablePDFfromTiff(sTifsToMerge, tmpFile, sDefaultLanguage, pdfBoxContDataConfDir, Heftung.Name, user, Heftung.Parent.Name, "", user, _UserContext.Data.SystemContext);
                                            piFileExt = "PDF";
                                        }
                                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                        {
                                            // Merges the page images into one multi-page TIFF;
                                            // only the OK status counts as success.
                                            GdPicture.GdPictureStatus status = ImageHelper.ConvertToMultiTiff(sTifsToMerge, tmpFile);

                                            bRes2 = (status == GdPicture.GdPictureStatus.OK);
                                            piFileExt = "TIF";
                                        }

                                        if (bRes2)
                                        {
                                            // The temp file is also tracked, though the finally
                                            // block below deletes it in any case.
                                            exportedFiles.Add(tmpFile);

                                            string guid = Guid.NewGuid().ToString("N");
                                            // The merged file is named by a new lower-case GUID
                                            // with PDF or TIF as extension, and that GUID becomes
                                            // its SYS_ID.
                                            string[] sSplFile = { Path.Combine(sExpFilesDir, guid + "." + piFileExt) };

                                            // Copied with overwrite into Exportfiles; the temp
                                            // source is removed in the finally block.
                                            System.IO.File.Copy(tmpFile, sSplFile[0], true);

                                            FileInfo fileInfo = new FileInfo(sSplFile[0]);

                                            if (fileInfo != null)
                                            {
                                                // Temporäre Einzel-Tifs löschen
                                                foreach (string s in sTifsToMerge)
                                                {
                                                    if (File.Exists(s))
                                                    {
                                                        try
                                                        {
                                                            File.Delete(s);
                                                        }
                                                        catch(Exception)
                                                        {

                                                        }
                                                    }
                                                }

                                                DsXMLExport3.FILESRow fileRow = ds.FILES.NewFILESRow();

                                                fileRow.SYS_ID = guid;

                                                fileRow.DOCUMENTSRow = docRow;
                                                // The whole document becomes one DOC row with page
                                                // number 1, and hash, size and time are read from
                                                // the copied file.
                                                fileRow.ART = (int)DOK_ART.DOC;
                                                fileRow.MD5 = CHelpers.ComputeHash(fileInfo.FullName);
                                                fileRow.ERSTELLT = fileInfo.LastWriteTime;
                                                fileRow.FILESIZE = fileInfo.Length;
                                                fileRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                                                fileRow.SEITENNR = 1;
                                                fileRow.DATEINAME = fileInfo.FullName;

                                                lFileRows.Add(fileRow);
                                            }
                                            else
                                                bRes2 = false;
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        // A merge exception shows a message box to the user, so
                                        // this path needs an interactive session, and the document
                                        // fails.
                                        MessageBox.Show(exp.Message);
                                        bRes2 = false;
                                    }
                                    finally
                                    {
                                        try
                                        {
                                            if (File.Exists(tmpFile))
                                                File.Delete(tmpFile);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                    // The merge result decides whether the document continues.
                                    bRes = bRes2;
                                }

                                // Anmerkungen als Bildanmerkungen in Tif exportieren!!
                                if (bRes && _bExportWithAnnoBranding)
                                {
                                    // Stays null unless the output type is PDF or MULTI_TIFF, and
                                    // then no branding file is made.
                                    CONTAINER_FILE_FORMAT? format = null;

                                    try
                                    {
                                        string renderGuid = Guid.NewGuid().ToString("N").ToUpper();
                                        string renderFile = Path.Combine(sExpFilesDir, renderGuid);

                                        if (_fileOutType == ExtDmsOutFileType.PDF)
                                        {
                                            format = CONTAINER_FILE_FORMAT.PDF;
                                            renderFile = Path.ChangeExtension(renderFile, "PDF");
                                        }
                                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                        {
                                            format = CONTAINER_FILE_FORMAT.MULTI_TIF;
                                            renderFile = Path.ChangeExtension(renderFile, "TIF");
                                        }

                                        if (format.HasValue)
                                        {
                                            EXPORT_FILE_INFO outFileInfo;

                                            // Renders all pages with their annotations into one
                                            // container file, using the per-document temp folder
                                            // for intermediate files.
                                            if (CreateViewExportFile(lPages.ToArray(), DOK_ART.DOC_ANN_BRANDING_VIEW, sContTempDir, renderFile, _UserContext, format.Value, out outFileInfo))
                                            {
                                                // Files-Row anlegen
                                                DsXMLExport3.FILESRow fileRow = ds.FILES.NewFILESRow();

                                                // Winz-Docfilerow zufügen
                                                fileRow.SYS_ID = renderGuid;

                                                fileRow.DOCUMENTSRow = docRow;
                                                // The row type comes from the render result, and the
                                                // page number is 1 because the file covers the whole
                                                // document.
                                                fileRow.ART = (int)outFileInfo.ART;
                                                fileRow.MD5 = outFileInfo.MD5;
                                                fileRow.ERSTELLT = outFileInfo.ERSTELLT;
                                                fileRow.FILESIZE = outFileInfo.FILESIZE;
                                                fileRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                                                fileRow.SEITENNR = 1;
                                                fileRow.DATEINAME = renderFile;

                                                // Merken, damit beim Abbruch des Exports DAteien gelöscht werden
                                                exportedFiles.Add(renderFile);

                                                lFileRows.Add(fileRow);
                                            }
                                            else
                                            {
                                                // Caught just below, where the message names the
                                                // document Guid and the document fails.
                                                throw new Exception(@"Fehler beim Aufruf der CreateViewExportFile-Methode!");
                                            }
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        _sLastErrorMessage +=
                                            string.Format(@"{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}",
                                            Heftung.Guid, Environment.NewLine, exp.Message);

                                        bRes = false;
                                    }
                                }
                            }
                            else
                            {
                                // weder Einzeldateien exportieren noch mergen ist noch nicht unterstützt !
                                bRes = false;
                            }

                            // The container temp folder is removed with its contents whatever the
                            // outcome; a failure only adds a message.
                            try
                            {
                                // ggfl. angelegtes Tempverzeichnis wieder löschen
                                Directory.Delete(sContTempDir, true);
                            }
                            catch (Exception exp)
                            {
                                _sLastErrorMessage +=
                                    string.Format(@"Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", sContTempDir, Environment.NewLine, exp.Message);
                            }
                        } // if (!_bOnlyXML)

                        // Das Dokument mit prinzipieller Import-DMS-Anmerkung exportieren
                        StringResult sRes = CExportDS.GetDMS_AnmerkungenByDocUid(docRow.HEFT_ID, _SystemContext, myConnectionUD);

                        // The DMS annotation history is attached when it can be read; on error
                        // DMS_HISTORY stays unset and the document still exports.
                        if (sRes.Error == null)
                        {
                            docRow.DMS_HISTORY = sRes.Result;
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Any exception in the block fails the document, and the files it produced are
                    // deleted below.
                    _sLastErrorMessage += exp.Message;

                    bRes = false;
                }
                finally
                {
                    // The connection is closed in every outcome of the block above.
                    if (myConnectionUD != null)
                    {
                        myConnectionUD.Close();
                        myConnectionUD.Dispose();
                    }
                }

                // Commit: the document row is added first, so the Main, Split, INDEX and FILES
                // rows that point to it can then be added.
                if (bRes)
                {
                    // Infos der Daten, die für diese Heftung gültig sind anfügen
                    ds.DOCUMENTS.AddDOCUMENTSRow(docRow);

                    if (bisStapel)
                    {
                        // Booking rows are added only for invoice stacks, where mainRow was built.
                        ds.Main.AddMainRow(mainRow);

                        foreach (DsXMLExport3.SplitRow splitRow in lSplitRows)
                        {
                            ds.Split.AddSplitRow(splitRow);
                        }

                        // Sachkonten anfügen, wenn nicht bereits vorhanden
                        foreach (CSachkonto sachkonto in lSachkonten)
                        {
                            // Each remembered ledger account becomes a KONTEN row unless this
                            // export already has one.
                            DsXMLExport3.KONTENRow kontoRow = ds.KONTEN.NewKONTENRow();

                            kontoRow.KANZLEI = sachkonto.Kanzlei;
                            kontoRow.BETRIEBNR = sachkonto.BetriebsNr;
                            kontoRow.NR = (int)sachkonto.Nr;
                            kontoRow.BESCHREIBUNG = sachkonto.StrBeschreibung;
                            kontoRow.KST = sachkonto.KST;
                            kontoRow.KTR = sachkonto.KTR;

                            // Accounts are unique per KANZLEI, BETRIEBNR and NR across the whole
                            // file. An account already added by an earlier document is skipped,
                            // and so are its sub-accounts from this document.
                            DataRow[] foundRows = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", kontoRow.KANZLEI, kontoRow.BETRIEBNR, kontoRow.NR));

                            if (foundRows.Length == 0)
                            {
                                // Sub-accounts are added only together with a newly added account.
                                ds.KONTEN.AddKONTENRow(kontoRow);

                                // Unterkonten anfügen, wenn nicht bereits vorhanden, wird sowieso nur eines oder keines der zugehörigen UKeonten übergeben
                                if (sachkonto.Unterkonten != null)
                                {
                                    if (sachkonto.Unterkonten.Length > 0)
                                    {
                                        foreach (UKNRInfo ukNr in sachkonto.Unterkonten)
                                        {
                                            DsXMLExport3.UNTERKONTENRow ukNrRow = ds.UNTERKONTEN.NewUNTERKONTENRow();

                                            // Links the sub-account to its parent account row
                                            // through the DataSet relation.
                                            ukNrRow.KONTENRowParent = kontoRow;

                                            ukNrRow.KANZLEI = ukNr.KANZLEI;
                                            ukNrRow.BETRIEBNR = ukNr.BETRIEBNR;
                                            ukNrRow.SK_NR = (int)ukNr.SK_NR;
                                            ukNrRow.UKNR = ukNr.UKNR;
                                            ukNrRow.BESCHREIBUNG = ukNr.BEZEICHNUNG;

                                            ds.UNTERKONTEN.AddUNTERKONTENRow(ukNrRow);
                                        }
                                    }
                                }
                            }
                        }

                        // Personenkonten anfügen, wenn nicht bereits vorhanden
                        foreach (DsXMLExport3.PERSONENKONTENRow persKontenRowToCheck in lPersonenKontenRow)
                        {
                            // Person accounts are matched on KANZLEI, BETRIEBNR, NR and SA, so the
                            // same number with different SA values gives separate rows.
                            DataRow[] foundRows = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}",
                                persKontenRowToCheck.KANZLEI, persKontenRowToCheck.BETRIEBNR, persKontenRowToCheck.NR, persKontenRowToCheck.SA));
                            if (foundRows.Length == 0) ds.PERSONENKONTEN.AddPERSONENKONTENRow(persKontenRowToCheck);
                        }
                    }

                    // Index rows are added only now, after the document row exists.
                    foreach (DsXMLExport3.INDEXRow indexRow in lIndexRows)
                    {
                        ds.INDEX.AddINDEXRow(indexRow);
                    }

                    // File rows are added last; from here on the XML references the exported
                    // files.
                    foreach (DsXMLExport3.FILESRow fileRow in lFileRows)
                    {
                        ds.FILES.AddFILESRow(fileRow);
                    }

                    // State changes happen only after the rows are committed, and only when state
                    // updates are enabled.
                    if (_bSetDocState)
                    {
                        DocState newState = new DocState();

                        // falls kein Wert gesetzt ist, Flag zurücksetzen
                        if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

                        if (_ignoreSignallightStateOnXMLExport)
                        {
                            // FIBU mode adds the FIBU_EXPORTED flag to the current state, records
                            // the date as yyyy-MM-dd (e.g. 2024-03-05) and does not lock the
                            // document.
                            newState.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;
                            // Fibu-Exportdatum im UDDocIndex eintragen
                            index.SetIndexField("FIBU-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                        }
                        else
                        {
                            // DMS mode adds the DMS_EXPORTED flag, records the DMS export date and
                            // also sets the editing state to LOCKED.
                            newState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                            // DMS-Exportdatum im UDDocIndex eintragen
                            index.SetIndexField("DMS-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                            // auf locked setzen
                            newState.EditingState = EditingState.LOCKED;     
                        }

                        // Saves the date field, and a deep link if one was created, to the
                        // database; Close removes the date again if writing the XML fails.
                        index.SaveToDB(_SystemContext);

                        // The new state is applied in one assignment after the index is saved.
                        Heftung.DocumentState = newState;
                    }

                    // Hinweisen, dass diese Heftung exportiert worden ist
                    _lExportedDocs.Add(Heftung);
                }
                else
                {
                    // falls nicht, für eventuelle Zwischenschritte exportierte Dateien wieder löschen
                    foreach (string file in exportedFiles)
                    {
                        // On failure, every file this document produced is deleted. Its rows were
                        // never added, so the XML does not reference them.
                        if (File.Exists(file))
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                // Outside a folder run each document is its own export: bIsOpen is reset and Close
                // writes the XML at once.
                if (!bIsFolderEntry)
                {
                    bIsOpen = false;
                    // A failing Close makes the call return false even though the document rows
                    // were built, and the counter is not increased.
                    if (!this.Close()) return false;
                }

                // Counts only successful documents that reached this point; skipped documents
                // returned earlier.
                if (bRes) nExportedDocCounter++;
            }
            // Skipped documents also return true, so true does not always mean a document was
            // written.
            return bRes;
        } // ExpDocument

        #region Export-Man-Data-Set

        /// <summary>
        /// Looks up the person account for nLiefKontoNr three times, passing 2, 1 and 0 as the
        /// lookup argument, and turns every found account into a detached PERSONENKONTEN row.
        /// Lookups that throw are dropped, so the array can be empty, and ExpDocument then treats
        /// the number as a ledger account.
        /// </summary>
        private DsXMLExport3.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport3 ds, long nLiefKontoNr)
        {
            //Liste der Rückgabe-Zeilen
            List<DsXMLExport3.PERSONENKONTENRow> persKontenRows = new List<DsXMLExport3.PERSONENKONTENRow>();

            List<CPersonenkonto> lPersKontos = new List<CPersonenkonto>();
            CPersonenkonto persKontoSA = null;
            CPersonenkonto persKontoSAASA = null;
            CPersonenkonto persKontoSAASE = null;

            using (OdbcConnection myConnectionUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    // An open failure is swallowed; each lookup that then throws simply yields
                    // null.
                    myConnectionUD.Open();
                }
                catch
                {
                    persKontoSA = null;
                    persKontoSAASA = null;
                    persKontoSAASE = null;
                }

                try
                {
                    // Each lookup runs in its own try, so one failing variant does not stop the
                    // others.
                    PersonenKontoInfo persKontoInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 2, myConnectionUD, false);

                    persKontoSA = CKonten.ToPersonenKontoInfo(persKontoInfo, myConnectionUD);
                }
                catch
                {
                    persKontoSA = null;
                }

                try
                {
                    PersonenKontoInfo persKontoInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 1, myConnectionUD, false);

                    persKontoSAASA = CKonten.ToPersonenKontoInfo(persKontoInfo, myConnectionUD);
                }
                catch
                {
                    persKontoSAASA = null;
                }

                try
                {
                    PersonenKontoInfo persKontoInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 0, myConnectionUD, false);

                    persKontoSAASE = CKonten.ToPersonenKontoInfo(persKontoInfo, myConnectionUD);
                }
                catch
                {
                    persKontoSAASE = null;
                }
            }

            // Results are kept in lookup order (2, 1, 0), skipping the ones that are null.
            if (persKontoSA != null) lPersKontos.Add(persKontoSA);
            if (persKontoSAASA != null) lPersKontos.Add(persKontoSAASA);
            if (persKontoSAASE != null) lPersKontos.Add(persKontoSAASE);

            foreach (CPersonenkonto persKonto in lPersKontos)
            {
                // Rows are created from the given DataSet but not added here; ExpDocument adds
                // them after checking for duplicates.
                DsXMLExport3.PERSONENKONTENRow row = ds.PERSONENKONTEN.NewPERSONENKONTENRow();

                row.KANZLEI = persKonto.Kanzlei;
                row.BETRIEBNR = persKonto.BetriebsNr;
                // NR is the requested number narrowed to int, while SA comes from the found
                // account and tells the variants apart.
                row.NR = (int)nLiefKontoNr;
                row.SA = (int)persKonto.SA;
                row.BEZEICHNUNG = persKonto.Bezeichung;
                row.U_ST_ID = persKonto.U_ST_ID;
                row.STEUERNR = persKonto.STEUERNR;
                row.KOSTMENGE = persKonto.KOST_WERT;
                row.NZT = persKonto.NZT;
                row.ZKZ = persKonto.ZKZ;
                row.SP = persKonto.SP;
                row.ST = persKonto.ST;
                row.MKZ = persKonto.MKZ;
                row.BANKKONTO = persKonto.BANKKONTO;
                row.BLZ = persKonto.BLZ;
                row.BANKKONTO2 = persKonto.BANKKONTO2;
                row.BLZ2 = persKonto.BLZ2;
                row.IBAN = persKonto.IBAN;
                row.IBAN2 = persKonto.IBAN2;
                row.STRASSE = persKonto.Kontakt.Strasse;
                int iPLZ = 0;
                // A postal code that does not parse as int is written as 0.
                int.TryParse(persKonto.Kontakt.PLZ_AN, out iPLZ);
                row.PLZ = iPLZ;
                row.ORT = persKonto.Kontakt.Ort;
                row.POSTFACH = persKonto.Kontakt.Postfach;
                row.LAND = persKonto.Kontakt.Land;
                row.TEL1 = persKonto.Kontakt.Tel1;
                row.TEL2 = persKonto.Kontakt.Tel2;
                row.FAX = persKonto.Kontakt.Fax;
                row.EMAIL = persKonto.Kontakt.EMail;
                row.KUNDENNR = persKonto.KundenNr;
                row.FIRMENBEZ = persKonto.FirmenBez;
                row.MND_NAME = persKonto.MND_NAME;
                row.MND_STRASSE = persKonto.MND_STRASSE;
                // The mandant postal code goes through a separate helper instead of int.TryParse.
                row.MND_PLZ = UAManagement.Helpers.CHelpFunctions.CovertStrPLZ(persKonto.MND_PLZ_AN);
                row.MND_ORT = persKonto.MND_ORT;
                row.MND_POSTFACH = persKonto.MND_POSTFACH;
                row.MND_13B = persKonto.MND_13B;
                row.MND_RNR_MUSTER = persKonto.MND_RNR_MUSTER;
                row.MND_EU = persKonto.MND_EU;
                row.BIC1 = persKonto.BIC1;
                row.BIC2 = persKonto.BIC2;

                // Cost centres are filled only when the account has a standard assignment;
                // otherwise KOST_1 and KOST_2 stay unset.
                if (persKonto.StandardKontierung != null)
                {
                    row.KOST_1 = persKonto.StandardKontierung.Kost_1;
                    row.KOST_2 = persKonto.StandardKontierung.Kost_2;
                }

                persKontenRows.Add(row);
            }

            return persKontenRows.ToArray();
        }
        /// <summary>
        /// Adds the ledger account nKontoNr to lSachKonten at most once, per Nr, Kanzlei and
        /// BetriebsNr, keeping only the sub-account nUnterKonto. Passing -1 as nUnterKonto means no
        /// sub-account.
        /// </summary>
        private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, long nUnterKonto, List<CSachkonto> lSachKonten)
        {
            // Zero and negative numbers, such as the -1 marker for no contra account, are ignored.
            if (nKontoNr <= 0) return;

            CSachkonto sachkonto = null;

            using (OdbcConnection myConnectionUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    // An open failure is ignored; the lookup below then fails and nothing is
                    // remembered.
                    myConnectionUD.Open();
                }
                catch
                {
                }

                // Sachkonten-Daten merken
                try
                {
                    // Any lookup or conversion error leaves sachkonto null, so the account is
                    // silently skipped.
                    SachKontoInfo sachKontoInfo = SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, myConnectionUD);

                    sachkonto = new CSachkonto
                    {
                        Nr = sachKontoInfo.NR,
                        MandNr = sachKontoInfo.MANDNR,
                        Kanzlei = sachKontoInfo.KANZLEI,
                        BetriebsNr = sachKontoInfo.BETRIEBNR,
                        Fibu = sachKontoInfo.FIBU,
                        KST = sachKontoInfo.KST,
                        KTR = sachKontoInfo.KTR,
                        StrBeschreibung = sachKontoInfo.BEZEICHNUNG
                    };
                    if (sachKontoInfo.Unterkonten != null && sachKontoInfo.Unterkonten.Length > 0)
                    {
                        // The full sub-account list is copied into a new array; the filter to one
                        // sub-account follows below.
                        sachkonto.Unterkonten = sachKontoInfo.Unterkonten.ToArray();
                    }
                }
                catch
                {
                }
            }

            // Sachkonto merken, wenn noch nicht vorhanden
            if (sachkonto != null)
            {
                // Accounts are identified by number, Kanzlei and BetriebsNr, the same key
                // ExpDocument later uses against the KONTEN table.
                CSachkonto vorhandenerSachKonto = lSachKonten.FirstOrDefault(f => f.Nr == sachkonto.Nr && f.Kanzlei == sachkonto.Kanzlei && f.BetriebsNr == sachkonto.BetriebsNr);

                // wirklich noch nicht vorhanden ?
                if (vorhandenerSachKonto == null)
                {
                    // A new entry starts with no sub-accounts, and at most the requested one is
                    // attached.
                    CSachkonto tmpSachkonto = new CSachkonto
                    {
                        Nr = sachkonto.Nr,
                        MandNr = sachkonto.MandNr,
                        Kanzlei = sachkonto.Kanzlei,
                        BetriebsNr = sachkonto.BetriebsNr,
                        Fibu = sachkonto.Fibu,
                        KST = sachkonto.KST,
                        KTR = sachkonto.KTR,
                        StrBeschreibung = sachkonto.StrBeschreibung
                    };

                    // Unterkonto 'merken', falls übergeben
                    if (nUnterKonto != -1 && sachkonto.Unterkonten != null && sachkonto.Unterkonten.Length > 0)
                    {
                        // existiert das zum Konto gehörende Unterkonto ?
                        UKNRInfo uknRInfo = sachkonto.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);

                        // An nUnterKonto that the account does not have is ignored, and the
                        // account is kept without sub-accounts.
                        if (uknRInfo != null)
                        {
                            UKNRInfo subUknRInfo = new UKNRInfo
                            {
                                MANDNR = uknRInfo.MANDNR,
                                KANZLEI = uknRInfo.KANZLEI,
                                BETRIEBNR = uknRInfo.BETRIEBNR,
                                FIBU = uknRInfo.FIBU,
                                SK_NR = uknRInfo.SK_NR,
                                UKNR = uknRInfo.UKNR,
                                BEZEICHNUNG = uknRInfo.BEZEICHNUNG
                            };
                            // Holds exactly one sub-account, a field-by-field copy of the matching
                            // entry.
                            tmpSachkonto.Unterkonten = new UKNRInfo[] { subUknRInfo };
                        }
                    }
                    // Only accounts not yet in the list are appended.
                    lSachKonten.Add(tmpSachkonto);
                }
                else
                {
                    // Unterkonto 'mehrfach' merken, falls übergeben
                    if (nUnterKonto != -1 && sachkonto.Unterkonten != null && sachkonto.Unterkonten.Length > 0)
                    {
                        // existiert das zum Konto gehörende Unterkonto ?
                        UKNRInfo uknRInfo = sachkonto.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);

                        // For an account already in the list, a requested sub-account that exists
                        // is merged into its sub-account array.
                        if (uknRInfo != null)
                        {
                            if (vorhandenerSachKonto.Unterkonten != null && vorhandenerSachKonto.Unterkonten.Length > 0)
                            {
                                UKNRInfo vorhandenerUKN = vorhandenerSachKonto.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);

                                // Added only if missing: an entry holding UKNR 1 that is called
                                // with UKNR 2 ends up holding 1 and 2, and a second call with 2
                                // changes nothing.
                                if (vorhandenerUKN == null)
                                {
                                    // zwischenspeicher
                                    List<UKNRInfo> lUKnRInfo = vorhandenerSachKonto.Unterkonten.ToList();

                                    UKNRInfo newUKNRInfo = new UKNRInfo
                                    {
                                        MANDNR = uknRInfo.MANDNR,
                                        KANZLEI = uknRInfo.KANZLEI,
                                        BETRIEBNR = uknRInfo.BETRIEBNR,
                                        FIBU = uknRInfo.FIBU,
                                        SK_NR = uknRInfo.SK_NR,
                                        UKNR = uknRInfo.UKNR,
                                        BEZEICHNUNG = uknRInfo.BEZEICHNUNG
                                    };

                                    lUKnRInfo.Add(uknRInfo);

                                    // The array is rebuilt from the list because arrays cannot
                                    // grow.
                                    vorhandenerSachKonto.Unterkonten = lUKnRInfo.ToArray();
                                }
                            }
                            else
                            {
                                // zwischenspeicher
                                List<UKNRInfo> lUKnRInfo = vorhandenerSachKonto.Unterkonten.ToList();

                                UKNRInfo newUKNRInfo = new UKNRInfo
                                {
                                    MANDNR = uknRInfo.MANDNR,
                                    KANZLEI = uknRInfo.KANZLEI,
                                    BETRIEBNR = uknRInfo.BETRIEBNR,
                                    FIBU = uknRInfo.FIBU,
                                    SK_NR = uknRInfo.SK_NR,
                                    UKNR = uknRInfo.UKNR,
                                    BEZEICHNUNG = uknRInfo.BEZEICHNUNG
                                };

                                // Assigns a one-element array, so the existing entry then holds
                                // just this sub-account.
                                vorhandenerSachKonto.Unterkonten = new UKNRInfo[] { newUKNRInfo };
                            }
                        }
                    }
                }
            }
        }
        #endregion // Export-Man-Data-Set

        /// <summary>
        /// Summarises the run, e.g. "Es wurden 3 von 5 Heftungen exportiert." The first number
        /// counts only documents that succeeded in ExpDocument.
        /// </summary>
        public string GetReport()
        {
            return string.Format(@"Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter.ToString(), nToExpotedDocCounter.ToString());
        }

        /// <summary>
        /// Erstellt eine Ansichtsdatei in einem festgelegten Format aus einer CPage-Objekt - Datei (PDF oder Tif) und mögl. Anmerkungsdatei
        /// </summary>
        /// <param name="docArt">Der Seitenart-Enumaration</param>
        /// <param name="outFileName">Name der Zieldatei, in welche die extrahierte bzw. gerenderte Ansicht geschrieben werden soll</param>
        /// <param name="outFileFormat">das Zielformat TIF oder PDF</param>
        /// <returns>true wenn erfolgreich, false wenn beim Extrahieren bzw. Rendern ein Fehler aufgetreten ist</returns>
        private bool CreateViewExportFile(PAGE_UNION page, DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, Dralalio.Context.CSystemContext sysContext)
        {
            // Chooses the input files by document type. DOC and FAM use the page file, SVR_THU and
            // DMS_NOTE the thumbnail, and DOC_ANN_BRANDING_VIEW the page file plus its annotation
            // file with rendering on. Any other type returns false before converting. On success,
            // outFileInfo is built from the written file.
            bool bRes = false;
            outFileInfo = new EXPORT_FILE_INFO();

            bool bNeedsRendering = false;
            string inDocFile = "";
            string inAnnoFile = "";

            switch (docArt)
            {
                case DOK_ART.DOC:
                case DOK_ART.FAM:
                    inDocFile = page.fDocFile.strPath;
                    break;
                case DOK_ART.SVR_THU:
                case DOK_ART.DMS_NOTE:
                    inDocFile = page.fThumbFile.strPath;
                    break;
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    inDocFile = page.fDocFile.strPath;
                    inAnnoFile = page.fAnnoFile.strPath;
                    bNeedsRendering = true;
                    break;
                default:
                    return false;
            }

            outFileInfo = new EXPORT_FILE_INFO();

            // Konvertieren in Zielformat, ev. annotationen rendern
            if (bRes = ImageHelperAnnoSupport.Convert(inDocFile, inAnnoFile, outFileName, bNeedsRendering, outFileFormat, sysContext))
                outFileInfo = BuildExportFileInfo(outFileName, docArt);

            // False when the type is unsupported or the conversion failed; outFileInfo then holds
            // a fresh empty instance.
            return bRes;
        }

        /// <summary>
        /// Erstellt eine renderte Ansichtsdatei als CONTAINER_FILE_FORMAT.MULTI_TIF aus einem PDF-Containerfile oder einzelnen TIF-Bilddateien und der zugehörigen Anmerkungsdateien
        /// </summary>
        /// <param name="docArt">Der Seitenart-Enumarator (DOK_ART)</param>
        /// <param name="pages">ein Array wechselnder-Art-verreinigter Seiten der Containerdatei </param>
        /// <param name="sTmpPath">Verzeichnis, in dem temporäre Einzeldateien erzeugt und wieder gelöscht werden</param>
        /// <param name="outFileName">Dateiname der erzeungen Multi-TIF-Zieldatei mit Dateinendung TIF</param>
        /// <param name="outFileInfo">enthält grundlegende Informationen zur erzeugten Ansichtsdatei</param>
        /// <returns>true, wenn erfolgreich, false sonst</returns>
        private bool CreateViewExportFile(PAGE_UNION[] pages, DOK_ART docArt, string sTmpPath, string outFileName, CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
        {
            // Container form for merged output: all pages are converted into one file of the
            // chosen container format. Rendering is on only for DOC_ANN_BRANDING_VIEW, DOC and FAM
            // convert without it, and any other type returns false.
            bool bRes = false;
            outFileInfo = new EXPORT_FILE_INFO();

            bool bNeedsRendering = false;
           
            switch (docArt)
            {
                case DOK_ART.DOC:
                case DOK_ART.FAM:
                    break;
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    bNeedsRendering = true;
                    break;
                default:
                    return false;
            }

            outFileInfo = new EXPORT_FILE_INFO();

            // Konvertieren in Zielformat, ev. annotationen rendern
            if (bRes = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, bNeedsRendering, outFileFormat, userContext))
                outFileInfo = BuildExportFileInfo(outFileName, docArt);

            // True only when the conversion succeeded, and then outFileInfo describes the written
            // file, including its type.
            return bRes;
        }
    }
}
