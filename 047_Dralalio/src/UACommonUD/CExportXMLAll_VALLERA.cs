/*
 * Exports filed documents into one XML data set, with their page files, thumbnails, full-text and
 * annotation files, and optional originals copied into an export directory. ExpDocument opens the
 * export lazily through Open. Open creates a uniquely numbered XML file, a companion lock file, a
 * temp directory and the client and editor rows. Each document's rows are collected in local lists
 * and added to the shared data set only when every step succeeded; the document's export state is
 * then recorded. Close rewrites client-number index values, writes the data set with its schema
 * and releases the files. If writing fails, Close reverts the export states it recorded.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;

using GdPicture;

using Dralalio.DB;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Konten;

using common_cs;
using UAManagement.Viewer;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Keeps one open XML export at a time: the data set in _Data, the XML and lock file streams,
	/// the temp directory and the list of exported documents all live from Open until Close.
	/// </summary>
	public class CExportXMLAll_VALLERA : CExportDS, IExportXml
	{
        #region Properties

        /// <summary>
        /// When true, ExpDocument also exports documents whose signal light is not green. A
        /// successful export then adds FIBU_EXPORTED and a "FIBU-Export am" index field instead of
        /// DMS_EXPORTED. Close reads the flag to pick which of the two states to revert.
        /// </summary>
        public bool IgnoreSignallightStateOnXMLExport
        {
            get
            {
                return _ignoreSignallightStateOnXMLExport;
            }
            set
            {
                _ignoreSignallightStateOnXMLExport = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the origin files are exported.
        /// </summary>
        public bool ExportWithOrigins
        {
            get
            {
                return _bExportWithOrigins;
            }
            set
            {
                _bExportWithOrigins = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether images with annotation branding are exported.
        /// </summary>
        public bool ExportWithAnnoBranding
        {
            get
            {
                return _bExportWithAnnoBranding;
            }
            set
            {
                _bExportWithAnnoBranding = value;
            }
        }
        /// <summary>
        /// Gets or sets a export directory for xml/files.
        /// </summary>
        public string ExportDir
        {
            get
            {
                return _ExportDir;
            }
            set
            {
                _ExportDir = value;
            }
        }
        /// <summary>
        /// Gets the xml export file name.
        /// </summary>
        public string ExportXmlFileName
        {
            get
            {
                return _ExportXmlFileName;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether only the xml is exported, without files.
        /// </summary>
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
        /// When true, documents already flagged DMS_EXPORTED or DMS_FIBU_EXPORTED are skipped.
        /// Every successful export then gets a new DocState, an export date index field saved to
        /// the database, and an entry in the rollback list.
        /// </summary>
        public bool SetDocState
        {
            get
            {
                return _bSetDocState;
            }

            set
            {
                _bSetDocState = value;
            }
        }

        #endregion Properties

        #region fields

        /// <summary>
        /// Defaults to false, so ExpDocument only exports documents whose signal light is green
        /// until the property is changed.
        /// </summary>
        private bool _ignoreSignallightStateOnXMLExport = false;

        protected bool _bExportWithOrigins = false;
        protected bool _bExportWithAnnoBranding = false;
        protected string _ExportXmlFileName = "";
        /// <summary>
        /// Open uses this only to decide whether a placeholder client row is written when the
        /// client lookup returns nothing.
        /// </summary>
        protected IExternFibu _externFibu = null;

        private   bool _bOnlyXML = false;
        protected bool _bSetDocState = true;

        /// <summary>
        /// Selects the file strategy: DEFAULT copies each page file separately, while PDF and
        /// MULTI_TIFF merge all pages into one container file. Any other value makes the file
        /// export fail for that document.
        /// </summary>
        protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;

        protected Context.CSystemContext         _SystemContext = null;
        private   Context.CMandantContext _MandantenContext = null;
        private   Context.CUserContext    _UserContext = null;

        /// <summary>
        /// Holds the documents successfully added since the last Open. Close walks this list to
        /// undo their export state when the XML cannot be written.
        /// </summary>
        protected List<CCapUDDocument> _lExportedDocs = null;
        /// <summary>
        /// Threshold filled in the constructor from the system context. Open compares it with the
        /// number of .xml files already in the export directory.
        /// </summary>
        private int _nExpFileCountExceedLim = 0;
        /// <summary>
        /// Per-user temp directory from CHelpers.GetUIDTempDir. The container branch stores raw
        /// page files here before merging them, and Close removes the directory.
        /// </summary>
        protected DirectoryInfo _diTempDir = null;
        private bool _bExpFileCountExceeds = false;
        /// <summary>
        /// Stays open from Open until Close, so the XML file exists but is empty while documents
        /// are still being collected.
        /// </summary>
        private FileStream _fsExporXml = null;
        /// <summary>
        /// Created with FileOptions.DeleteOnClose, so the .lock file next to the XML disappears as
        /// soon as the stream is closed, whether by Close or by Open's error handling.
        /// </summary>
        private FileStream _fsLockFile = null;

        /// <summary>
        /// Defaults to BU. When set to Rechn, ExpDocument forces the default file type and turns
        /// off origins and annotation branding on every call.
        /// </summary>
        internal UniarchModul _modul = UniarchModul.BU;
        #endregion fields

        /// <summary>
        /// Initializes a new instance of the <see cref="CExportXMLAll_VALLERA"/> class.
        /// </summary>
        public CExportXMLAll_VALLERA(
            Context.CSystemContext systemContext, 
            Context.CMandantContext mandantenContext, 
            Context.CUserContext userContext,
            string sDir,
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
            // The limit comes back through the out parameter straight into the field, before any
            // export is opened.
            CExportDS.GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);
        }

        #region abstract members impl.

        public bool ExpFileCountExceeds
        {
            get
            {
                return _bExpFileCountExceeds;
            }
        }

        /// <summary>
        /// Opens the export: creates the directories, the xml file and the client and user rows.
        /// </summary>
        protected override bool Open()
        {
            // A fresh list and data set are created on every Open, so a reopen after Close starts
            // from empty tables and an empty rollback list.
            _lExportedDocs = new List<CCapUDDocument>();
            _Data = new DsXMLExportVALLERA();
            if (_Data == null) return false;

            // Rejects an empty directory and the literal "c:\\" drive root. The comparison is an
            // exact string match made before CleanPath runs.
            if (string.IsNullOrEmpty(_ExportDir) || _ExportDir == "c:\\") return false;              
            // The cleaned path is stored back into the field, so the XML name and every later file
            // path are built from it.
            _ExportDir = CHelpers.CleanPath(_ExportDir);
            DirectoryInfo dirInfo = new DirectoryInfo(_ExportDir);
            if (!dirInfo.Exists)
            {
                //Wenn das Verzeichnis nicht existiert wird es angelegt
                try
                {
                    dirInfo.Create();
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

            //Verzeichnis für Containerdatei anlegen
            string sTmpPath = CHelpers.GetUIDTempDir(_UserContext);
            // Only the container branch of ExpDocument writes into this directory. Close tries to
            // delete it at the end.
            _diTempDir = new DirectoryInfo(sTmpPath);
            if(!_diTempDir.Exists)
            {
                //Wenn das Verzeichnis nicht existiert wird es angelegt
                try
                {
                    _diTempDir.Create();
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

            string xmlFileName = @"Export";
            // Starts with the plain name Export.xml in the export directory.
            _ExportXmlFileName = string.Format(@"{0}\{1}.xml", _ExportDir, xmlFileName);
            _bExpFileCountExceeds = false;

            try
            {
                int fileCounter = 0;   //Zähler bei mehrfachem Export (z. B.: Export.xml, Export_0001.xml, Export_0002.xml...)

                // Probes numbered names until one is free. Example: if Export.xml and
                // Export_0001.xml exist, the counter reaches 2 and the file becomes
                // Export_0002.xml. The "0000" format pads the counter to four digits.
                while (File.Exists(_ExportXmlFileName))
                {
                    fileCounter++;
                    _ExportXmlFileName = string.Format(@"{0}\{1}_{2}.xml", _ExportDir, xmlFileName, fileCounter.ToString("0000"));
                }
            }
            catch(System.Exception ex)
            {
                _sLastErrorMessage = string.Format("Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
                return false;
            }

            
            try
            {
                // The lock file uses the XML's base name with a .lock extension and is created
                // before the XML itself. If the XML creation then fails, the catch closes the lock
                // stream so no stray lock remains.
                _fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, FileOptions.DeleteOnClose);
                _fsExporXml = File.Create(_ExportXmlFileName);
            }
            catch(System.Exception ex)
            {
                _fsExporXml = null;
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;
                _sLastErrorMessage = string.Format("Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
                return false;
            }

            try
            {
                // The count includes the XML just created. Example: with a limit of 50, a
                // directory holding 51 .xml files sets the flag. Any error while counting is
                // ignored and leaves the flag false.
                int nFileCount = Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;
                if (nFileCount> _nExpFileCountExceedLim) _bExpFileCountExceeds = true;
            }
            catch (Exception)
            {
            }

            try
            {
                DsXMLExportVALLERA ds = (DsXMLExportVALLERA)_Data;
                
                //Mandantenrow erstellen

                using (OdbcConnection mandConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    mandConn.Open();
                    // Looks up the client record over a short-lived ODBC connection, which the
                    // using block closes before the rest of Open continues.
                    UAManagement.Fibu.MandantInfo row = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, mandConn);
                    if (row == null)
                    {
                        // When the client is not found, a placeholder row with empty fields and
                        // the description "Gelöschter Mandant" is written only if an external Fibu
                        // was supplied. Otherwise the data set has no MANDANTEN row.
                        if (_externFibu != null)
                        {
                            DsXMLExportVALLERA.MANDANTENRow newRow = ds.MANDANTEN.NewMANDANTENRow();

                            newRow.MANDANTENNR = _MandantenContext.Data.MandantNr;
                            newRow.KANZLEI = _MandantenContext.Data.Kanzlei;
                            // BETRIEBNR is written as 0 in both branches, regardless of the source
                            // record.
                            newRow.BETRIEBNR = 0;
                            newRow.BESCHR = "Gelöschter Mandant";
                            newRow.STEUERNR = "";
                            newRow.USTID = "";
                            newRow.BANKKONTO = "";
                            newRow.BANKKONTO2 = "";
                            newRow.BLZ = "";
                            newRow.BLZ2 = "";
                            newRow.IBAN = "";
                            newRow.IBAN2 = "";
                            newRow.FIRMENBEZ = "";
                            newRow.STRASSE = "";
                            newRow.PLZ = 0;
                            newRow.ORT = "";
                            newRow.LAND = "";
                            newRow.TEL1 = "";
                            newRow.TEL2 = "";
                            newRow.FAX = "";
                            newRow.EMAIL = "";
                            newRow.WEB = "";
                            newRow.POSTFACH = "";

                            ds.MANDANTEN.AddMANDANTENRow(newRow);
                        }
                    }
                    else
                    {
                        DsXMLExportVALLERA.MANDANTENRow newRow = ds.MANDANTEN.NewMANDANTENRow();

                        newRow.MANDANTENNR = row.MANDANTENNR;
                        newRow.KANZLEI = row.KANZLEI;
                        newRow.BETRIEBNR = 0;
                        newRow.BESCHR = row.BESCHR;
                        newRow.STEUERNR = row.STEUERNR;
                        newRow.USTID = row.USTID;
                        newRow.BANKKONTO = row.BANKKONTO;
                        newRow.BANKKONTO2 = row.BANKKONTO2;
                        newRow.BLZ = row.BLZ;
                        newRow.BLZ2 = row.BLZ2;
                        newRow.IBAN = row.IBAN;
                        newRow.IBAN2 = row.IBAN2;
                        newRow.FIRMENBEZ = row.FIRMENBEZ;
                        newRow.STRASSE = row.STRASSE;
                        int nPlz = 0;
                        // The postal code is a string in the source. A value that does not parse
                        // as an integer leaves PLZ at the row's default.
                        if (int.TryParse(row.PLZ, out nPlz)) newRow.PLZ = nPlz;
                        newRow.ORT = row.ORT;
                        newRow.LAND = row.LAND;
                        newRow.TEL1 = row.TEL1;
                        newRow.TEL2 = row.TEL2;
                        newRow.FAX = row.FAX;
                        newRow.EMAIL = row.EMAIL;
                        newRow.WEB = row.WEB;
                        newRow.POSTFACH = row.POSTFACH;

                        ds.MANDANTEN.AddMANDANTENRow(newRow);
                    }
                }

                // Runs only after the client row is in the data set.
                ApplyMapping2Mandant();

                // Bearbeiterrow erstellen
                DsXMLExportVALLERA.BEARBEITERRow bRow = ds.BEARBEITER.NewBEARBEITERRow();
                // The timestamp uses the local time in day.month.year hour:minute form.
                bRow.EXPORTIERT_AM   = System.DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                bRow.USER = _UserContext.Data.StrKuerzel;
                bRow.NAME = _UserContext.Data.StrUserName;
                
                ds.BEARBEITER.AddBEARBEITERRow(bRow);
            }
            catch(System.Exception ex)
            {
                _sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, ex.Message);
                // On failure the XML stream is closed and the file deleted. Closing the lock
                // stream removes the .lock file through DeleteOnClose.
                if (_fsExporXml != null) _fsExporXml.Close();
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;

                try
                {
                    File.Delete(_ExportXmlFileName);
                }
                catch (Exception )
                {
                }

                return false;
            }

            return true; // Alles OK
        }

        /// <summary>
        /// Writes the export data into the xml file in the export directory.<br></br>
        /// <br></br>
        /// </summary>
        protected override bool Close()
        {
            bool bRet = true;
            DsXMLExportVALLERA ds = (DsXMLExportVALLERA)_Data;
            // When a mapped client is set, index values are rewritten just before writing. MANDANT
            // values become the mapped number. SYS_ARO values shaped like MANDANTEN:…:RECHNUNGEN
            // get the number padded to eight digits: mapped number 42 yields
            // MANDANTEN:00000042:RECHNUNGEN. The prefix and suffix checks ignore case and use the
            // current culture.
            if(_mappedMand != null)
            {
                foreach(DsXMLExportVALLERA.INDEXRow indexRow in ds.INDEX.Rows)
                {
                    if(indexRow.NAME.ToUpper() == "MANDANT")
                    {
                        indexRow.WERT = _mappedMand.MandantNr.ToString(); 
                    }
                    else if(indexRow.NAME.ToUpper()== "SYS_ARO" && 
                        indexRow.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo)            &&
                        indexRow.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo ))
                    {
                        indexRow.WERT = "MANDANTEN:"  + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                    }
                }
            }

            try
            {
                try
                {
                    //Abschließender Schreibzugriff in Xml
                    if (ds.DOCUMENTS.Rows.Count > 0)
                    {
                        // WriteSchema embeds the XSD in the same file, so a reader can rebuild the
                        // typed tables without a separate schema.
                        ds.WriteXml(_fsExporXml, XmlWriteMode.WriteSchema);
                    }
                }
                catch (Exception ex)
                {
                    // The error text is appended to any earlier message, and the documents
                    // recorded by ExpDocument get their new export flag removed again.
                    _sLastErrorMessage += ex.Message;
                    bRet = false;
                    if (_lExportedDocs != null)
                    {
                        // In the signal-light-ignoring mode only the FIBU part is undone:
                        // FIBU_EXPORTED becomes NOT_EXPORTED and DMS_FIBU_EXPORTED becomes
                        // DMS_EXPORTED. The "FIBU-Export am" index field is also removed from the
                        // stored index.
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

                                // The index is reloaded from the database by document Guid,
                                // because ExpDocument does not keep its in-memory index objects.
                                // It is saved only if the date field was actually present.
                                UDDocIndex docIndex = new UDDocIndex(_SystemContext); 
                                docIndex.LoadFromDB(doc.Guid);
                                if (docIndex.IndexFields.ContainsKey("FIBU-Export am"))
                                {
                                    docIndex.IndexFields.Remove("FIBU-Export am");
                                    docIndex.SaveToDB(_SystemContext);
                                }
                            }
                        }
                        else
                        {
                            // In the normal mode only the DMS part is undone: DMS_EXPORTED becomes
                            // NOT_EXPORTED and DMS_FIBU_EXPORTED becomes FIBU_EXPORTED. The
                            // "DMS-Export am" field is also removed.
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

                                UDDocIndex docIndex = new UDDocIndex(_SystemContext);
                                docIndex.LoadFromDB(doc.Guid);
                                if (docIndex.IndexFields.ContainsKey("DMS-Export am"))
                                {
                                    docIndex.IndexFields.Remove("DMS-Export am");
                                    docIndex.SaveToDB(_SystemContext);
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
                    //Xml-Datei schließen und Lockfile entfernen
                    _fsExporXml.Close();

                    // An export with no document rows leaves no XML file behind.
                    if (ds.DOCUMENTS.Rows.Count == 0)
                    {
                        File.Delete(_ExportXmlFileName);
                    }

                    _fsExporXml = null;

                    // Closing the lock stream deletes the .lock file. Any exception in this block
                    // is swallowed and does not change the result.
                    _fsLockFile.Close();
                }
                catch (System.Exception)
                {
                }

                //Containertemp_ordner löschen
                if (_diTempDir != null && Directory.Exists(_diTempDir.FullName))
                {
                    try
                    {
                        // DirectoryInfo.Delete() without arguments removes only an empty
                        // directory. If files remain, it throws and Close returns false even
                        // though the XML was written.
                        _diTempDir.Delete();
                    }
                    catch (System.Exception)
                    {
                        bRet = false;
                    }
                }
            }
            return bRet; // Alles OK
        }

        /// <summary>
        /// Records a ledger account, plus at most the one requested sub-account, in the
        /// per-document list. Duplicates are merged instead of being added twice. nUnterKonto of -1
        /// means no sub-account is wanted.
        /// </summary>
        private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<CSachkonto> lSachKonten)
        {

            // Account numbers of zero or below are ignored, so callers can pass unset values
            // without checking.
            if (nKontoNr <= 0) return;

            CSachkonto sk = null;
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    // An error while opening the connection is swallowed. Any exception in the
                    // lookup below, including a null result being dereferenced, leaves sk null,
                    // and nothing is added.
                    conn.Open();
                }
                catch
                {
                }

                try
                {
                    UAManagement.Fibu.SachKontoInfo sachKontoInfo = UAManagement.Fibu.SachKonto.GetById(
                        _MandantenContext.Data.MandantNr,
                        _MandantenContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu,
                        _MandantenContext.Data.GlbBetriebNr,
                        nKontoNr,
                        conn);

                    sk = new CSachkonto()
                    {
                        Nr              = sachKontoInfo.NR,
                        MandNr          = sachKontoInfo.MANDNR,
                        Kanzlei         = sachKontoInfo.KANZLEI,
                        BetriebsNr      = sachKontoInfo.BETRIEBNR,
                        Fibu            = sachKontoInfo.FIBU,
                        KST             = sachKontoInfo.KST,
                        KTR             = sachKontoInfo.KTR,
                        StrBeschreibung = sachKontoInfo.BEZEICHNUNG
                    };
                    if (sachKontoInfo.Unterkonten != null && sachKontoInfo.Unterkonten.Length > 0)
                    {
                        // The sub-account array is copied with ToArray, so later merges on the
                        // list entry do not write back into the lookup result.
                        sk.Unterkonten = sachKontoInfo.Unterkonten.ToArray(); ;
                    }
                }
                catch
                {
                }
            }

            if (sk != null)
            {
                // Identity of an account in the list is number, Kanzlei and BetriebsNr. The client
                // number is not part of the key.
                CSachkonto existingSk = lSachKonten.FirstOrDefault<CSachkonto>(f => f.Nr == sk.Nr && f.Kanzlei == sk.Kanzlei && f.BetriebsNr == sk.BetriebsNr);
                if (existingSk == null)
                {
                    // Das gibt es nicht in der Liste
                    CSachkonto newKonto = new CSachkonto()
                    {
                        Nr = sk.Nr,
                        MandNr = sk.MandNr,
                        Kanzlei = sk.Kanzlei,
                        BetriebsNr = sk.BetriebsNr,
                        Fibu = sk.Fibu,
                        KST = sk.KST,
                        KTR = sk.KTR,
                        StrBeschreibung = sk.StrBeschreibung,
                    };

                    // Unterkonto auf den Entity merken
                    if (nUnterKonto != -1 && sk.Unterkonten != null && sk.Unterkonten.Length > 0)
                    {
                        UAManagement.Fibu.UKNRInfo uknr = sk.Unterkonten.FirstOrDefault<UAManagement.Fibu.UKNRInfo>(f => f.UKNR == nUnterKonto);
                        if (uknr != null)
                        {
                            UAManagement.Fibu.UKNRInfo newUknr = new UAManagement.Fibu.UKNRInfo()
                            {
                                MANDNR = uknr.MANDNR,
                                KANZLEI = uknr.KANZLEI,
                                BETRIEBNR = uknr.BETRIEBNR,
                                FIBU = uknr.FIBU,
                                SK_NR = uknr.SK_NR,
                                UKNR = uknr.UKNR,
                                BEZEICHNUNG = uknr.BEZEICHNUNG
                            };

                            newKonto.Unterkonten = new UAManagement.Fibu.UKNRInfo[] { newUknr };
                        }
                    }
                    lSachKonten.Add(newKonto);
                }
                else
                {
                    // Das gibt es schon in der Liste
                    if (nUnterKonto != -1 && sk.Unterkonten != null && sk.Unterkonten.Length > 0)
                    {
                        // Aber wir dürfen evt. noch Unterkonten mergen.
                        UAManagement.Fibu.UKNRInfo uknr = sk.Unterkonten.FirstOrDefault<UAManagement.Fibu.UKNRInfo>(f => f.UKNR == nUnterKonto);
                        if (uknr != null)
                        {
                            if (existingSk.Unterkonten != null && existingSk.Unterkonten.Length > 0)
                            {
                                UAManagement.Fibu.UKNRInfo existingUknr = existingSk.Unterkonten.FirstOrDefault<UAManagement.Fibu.UKNRInfo>(f => f.UKNR == nUnterKonto);
                                // The sub-account is appended only when no entry with the same
                                // UKNR exists yet, so repeated calls for the same pair leave the
                                // array unchanged.
                                if (existingUknr == null)
                                {
                                    var temp = existingSk.Unterkonten.ToList();
                                    UAManagement.Fibu.UKNRInfo newUknr = new UAManagement.Fibu.UKNRInfo()
                                    {
                                        MANDNR = uknr.MANDNR,
                                        KANZLEI = uknr.KANZLEI,
                                        BETRIEBNR = uknr.BETRIEBNR,
                                        FIBU = uknr.FIBU,
                                        SK_NR = uknr.SK_NR,
                                        UKNR = uknr.UKNR,
                                        BEZEICHNUNG = uknr.BEZEICHNUNG
                                    };
                                    temp.Add(uknr);
                                    existingSk.Unterkonten = temp.ToArray();
                                }
                            }
                            else
                            {
                                UAManagement.Fibu.UKNRInfo newUknr = new UAManagement.Fibu.UKNRInfo()
                                {
                                    MANDNR = uknr.MANDNR,
                                    KANZLEI = uknr.KANZLEI,
                                    BETRIEBNR = uknr.BETRIEBNR,
                                    FIBU = uknr.FIBU,
                                    SK_NR = uknr.SK_NR,
                                    UKNR = uknr.UKNR,
                                    BEZEICHNUNG = uknr.BEZEICHNUNG
                                };
                                // An existing entry without sub-accounts gets a single-element
                                // array holding the requested one.
                                existingSk.Unterkonten = new UAManagement.Fibu.UKNRInfo[] { newUknr };
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the personal accounts for one account number under three type codes, 2, 1 and
        /// 0, filling kred, deb and sonst in that order. One FILES-independent row is built per
        /// account found. An empty result tells the caller the number is not a personal account.
        /// </summary>
        private DsXMLExportVALLERA.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExportVALLERA ds, long nLiefKontoNr)
        {
            List<DsXMLExportVALLERA.PERSONENKONTENRow> lPersKonten = new List<DsXMLExportVALLERA.PERSONENKONTENRow>();
            List<CPersonenkonto> aLiefKonten = new List<CPersonenkonto>();
            CPersonenkonto kred = null;
            CPersonenkonto deb = null;
            CPersonenkonto sonst = null;
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                
                try
                {
                    // If opening fails, the three lookups below run anyway. Each has its own
                    // catch, so a failure yields no row for that type instead of aborting the
                    // others.
                    conn.Open();
                }
                catch 
                {
                    kred = null;
                    deb = null;
                    sonst = null;
                }

                try
                {
                    UAManagement.Fibu.PersonenKontoInfo persKtoInfo = UAManagement.Fibu.PersonenKonto.GetById(
                        _MandantenContext.Data.MandantNr,
                        _MandantenContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu,
                        _MandantenContext.Data.GlbBetriebNr,
                        nLiefKontoNr,
                        2,
                        conn,
                        false);      // kein Check nach Deletions

                    kred = CKonten.ToPersonenKontoInfo(persKtoInfo, conn);
                }
                catch
                {
                    kred = null;
                }
                try
                {
                    UAManagement.Fibu.PersonenKontoInfo persKtoInfo = UAManagement.Fibu.PersonenKonto.GetById(
                        _MandantenContext.Data.MandantNr,
                        _MandantenContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu,
                        _MandantenContext.Data.GlbBetriebNr,
                        nLiefKontoNr,
                        1,
                        conn,
                        false);      // kein Check nach Deletions
                    
                    deb = CKonten.ToPersonenKontoInfo(persKtoInfo, conn);
                }
                catch
                {
                    deb = null;
                }
                try
                {
                    UAManagement.Fibu.PersonenKontoInfo persKtoInfo = UAManagement.Fibu.PersonenKonto.GetById(
                        _MandantenContext.Data.MandantNr,
                        _MandantenContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu,
                        _MandantenContext.Data.GlbBetriebNr,
                        nLiefKontoNr,
                        0,
                        conn,
                        false);      // kein Check nach Deletions

                    sonst = CKonten.ToPersonenKontoInfo(persKtoInfo, conn);
                }
                catch 
                {
                    sonst = null;
                }
            }

            // Output order follows kred, deb, sonst, skipping those that were not found.
            if (kred != null) aLiefKonten.Add(kred);
            if (deb  != null) aLiefKonten.Add(deb);
            if (sonst != null) aLiefKonten.Add(sonst);

            foreach (CPersonenkonto pc in aLiefKonten)
            {
                DsXMLExportVALLERA.PERSONENKONTENRow newPersKonto = ds.PERSONENKONTEN.NewPERSONENKONTENRow();

                newPersKonto.KANZLEI    = pc.Kanzlei;
                newPersKonto.BETRIEBNR  = pc.BetriebsNr;
                // NR is set from the requested number rather than from the loaded account.
                newPersKonto.NR         = nLiefKontoNr;
                newPersKonto.SA         = (int)pc.SA;
                newPersKonto.BEZEICHNUNG= pc.Bezeichung;
                newPersKonto.U_ST_ID    = pc.U_ST_ID; 
                newPersKonto.STEUERNR   = pc.STEUERNR;
                newPersKonto.KOSTMENGE  = pc.KOST_WERT;
                newPersKonto.NZT        = pc.NZT;       
                newPersKonto.ZKZ        = pc.ZKZ;        
                newPersKonto.SP         = pc.SP;        
                newPersKonto.ST         = pc.ST;        
                newPersKonto.MKZ        = pc.MKZ;        
                newPersKonto.BANKKONTO  = pc.BANKKONTO; 
                newPersKonto.BLZ        = pc.BLZ;        
                newPersKonto.BANKKONTO2 = pc.BANKKONTO2;
                newPersKonto.BLZ2       = pc.BLZ2;       
                newPersKonto.IBAN       = pc.IBAN;       
                newPersKonto.IBAN2      = pc.IBAN2;      
                newPersKonto.STRASSE    = pc.Kontakt.Strasse;   
                int nPLZ = 0;
                // TryParse sets the out value to 0 on failure, so a non-numeric postal code is
                // exported as 0.
                int.TryParse(pc.Kontakt.PLZ_AN, out nPLZ);
                newPersKonto.PLZ        = nPLZ;        
                newPersKonto.ORT        = pc.Kontakt.Ort;        
                newPersKonto.POSTFACH   = pc.Kontakt.Postfach;  
                newPersKonto.LAND       = pc.Kontakt.Land;       
                newPersKonto.TEL1       = pc.Kontakt.Tel1;       
                newPersKonto.TEL2       = pc.Kontakt.Tel2;       
                newPersKonto.FAX        = pc.Kontakt.Fax;        
                newPersKonto.EMAIL      = pc.Kontakt.EMail;      
                newPersKonto.KUNDENNR   = pc.KundenNr;   
                newPersKonto.FIRMENBEZ  = pc.FirmenBez;  
                newPersKonto.MND_NAME   = pc.MND_NAME;   
                newPersKonto.MND_STRASSE= pc.MND_STRASSE;
                newPersKonto.MND_PLZ    = UAManagement.Helpers.CHelpFunctions.CovertStrPLZ(pc.MND_PLZ_AN);       
                newPersKonto.MND_ORT    = pc.MND_ORT;    
                newPersKonto.MND_POSTFACH=pc.MND_POSTFACH; 
                newPersKonto.MND_13B    =pc.MND_13B;    
                newPersKonto.MND_RNR_MUSTER = pc.MND_RNR_MUSTER;
                newPersKonto.MND_EU     = pc.MND_EU;    
                newPersKonto.BIC1       = pc.BIC1;      
                newPersKonto.BIC2       = pc.BIC2;      
                // The cost centre fields are written only when the account has a standard posting.
                // Otherwise they stay at the row's default.
                if (pc.StandardKontierung != null)
                {
                    newPersKonto.KOST_1 = pc.StandardKontierung.Kost_1;
                }
                if(pc.StandardKontierung != null)
                {
                    newPersKonto.KOST_2 = pc.StandardKontierung.Kost_2;
                }


                lPersKonten.Add(newPersKonto);
            }

            return lPersKonten.ToArray();
        }

        /// <summary>
        /// Reports the counters held by the base class. ExpDocument increments only the
        /// exported-count side, and only for documents that actually succeeded.
        /// </summary>
        public string GetReport()
        {

            return string.Format("Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter.ToString(), nToExpotedDocCounter.ToString());
        }

        /// <summary>
        /// Erzeugt aus Mandanten-, Index- und Buchungsdaten einer Heftung einen xml-Datensatz
        /// und exportiert die zugehörigen Dateien in das Exportverzeichnis.
        /// Erfolgreich exportierte Heftungen werden gemerkt.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            bool bRet = true;

            // The Rechn module overrides the public export options on every call, so setting them
            // has no effect there.
            if (_modul == UniarchModul.Rechn)
            {
                _fileOutType = ExtDmsOutFileType.DEFAULT;
                _bExportWithOrigins = false;
                _bExportWithAnnoBranding = false;
            }

            // Decides whether booking data (Main, Split, ledger and personal accounts) is
            // exported, based on the target archive path of the document.
            bool _bIsRechung = CHelpers.IsRechnung(Heftung.ZielARO);

            // Already exported documents return true without touching the data set or the success
            // counter, so they are reported as neither failed nor exported.
            if (_bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
            {
                return true;
            }

            // Non-green documents are skipped the same way, returning true without being counted.
            if (!IgnoreSignallightStateOnXMLExport)
            {
                if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                {
                    return true;
                }
            }

            UDDocIndex docIndex = Heftung.GetAsUDDocumentExt(true).GetDocIndex();
            
            // A date equal to 1900-01-01 is treated as unset: BELEGDATUM or FAELLIGKEIT with that
            // value leaves the XML column empty.
            DateTime minSQLvalue = new DateTime(1900, 1, 1);

            // The export is opened lazily on the first document. After a single-document export,
            // Close resets bIsOpen, so the next call opens a new numbered XML file.
            if (!bIsOpen)
            {
                bIsOpen = Open();
            }

            if (!bIsOpen)
                return false;
            DsXMLExportVALLERA ds = (DsXMLExportVALLERA)_Data;

            // Bearbeiter Buchungsperiode setzen (der zuletzt exportierte Buchungszeitraum wird im XML abgelegt)
            
            if (ds.BEARBEITER.Rows.Count == 1 && Heftung.Parent != null && Heftung.Parent is CFolder)
            {
                CStack stack = null;
                if ((Heftung.Parent as CFolder).Parent != null)
                {
                    stack = (Heftung.Parent as CFolder).Parent as CStack;
                    if (stack.Modul == UniarchModul.BU)
                        (ds.BEARBEITER.Rows[0] as DsXMLExportVALLERA.BEARBEITERRow).BUCHUNGSZEITRAUM = stack.StrBuPeriode;
                }
            }

            //Documentsrow erstellen

            DsXMLExportVALLERA.DOCUMENTSRow newDocRow           = ds.DOCUMENTS.NewDOCUMENTSRow();
            DsXMLExportVALLERA.MainRow      newMainRechRow      = null;

            List<Konten.CSachkonto>           lSachKonten   = new List<CSachkonto>();
            List<DsXMLExportVALLERA.SplitRow>     lSplitRows    = new List<DsXMLExportVALLERA.SplitRow>();
            List<DsXMLExportVALLERA.PERSONENKONTENRow> lPersKonten   = new List<DsXMLExportVALLERA.PERSONENKONTENRow>();
            List<DsXMLExportVALLERA.INDEXRow>     lIndexRows    = new List<DsXMLExportVALLERA.INDEXRow>();
            List<DsXMLExportVALLERA.FILESRow>     lFilesRows    = new List<DsXMLExportVALLERA.FILESRow>();
            List<string>               lErasableTmpFiles = new List<string>();

            newDocRow.HEFT_ID = docIndex.DocUID;
            // LND_NR is the number of documents added so far. The first document gets 0 and the
            // third gets 2. Failed documents are never added, so the numbering stays gapless.
            newDocRow.LND_NR = ds.DOCUMENTS.Rows.Count;

            OdbcConnection conn = null;
            try
            {
                // One connection serves the whole document: booking number update, deep link and
                // DMS history. The finally block closes it.
                conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

                conn.Open();

                if (_bIsRechung)
                {
                    newMainRechRow = ds.Main.NewMainRow();

                    newMainRechRow.UST_ID                   = docIndex.Sys_bu_MainRow.UST_ID;
                    newMainRechRow.BELEGFELD_1              = docIndex.Sys_bu_MainRow.BELEGFELD1;
                    newMainRechRow.BRUTTO                   = docIndex.Sys_bu_MainRow.BRUTTO;
                    if (docIndex.Sys_bu_MainRow.BELEGDATUM != minSQLvalue)  newMainRechRow.DATUM = docIndex.Sys_bu_MainRow.BELEGDATUM;
                    if (docIndex.Sys_bu_MainRow.FAELLIGKEIT != minSQLvalue) newMainRechRow.FAELLIGKEIT = docIndex.Sys_bu_MainRow.FAELLIGKEIT;
                    newMainRechRow.HEFT_ID                  = Heftung.Guid;
                    // GKonto
                    if (docIndex.Sys_bu_MainRow.GKONTO != -1)
                    {
                        newMainRechRow.GKONTO                   = docIndex.Sys_bu_MainRow.GKONTO;
                        // The header's sub-account number is passed along so the ledger account is
                        // exported together with that sub-account.
                        MerkeSachKonto(_externFibu, docIndex.Sys_bu_MainRow.GKONTO, docIndex.Sys_bu_MainRow.UKNR, lSachKonten);
                    }
                    newMainRechRow.KONTO                    = docIndex.Sys_bu_MainRow.KONTO;
                    newMainRechRow.BELEGFELD_2              = docIndex.Sys_bu_MainRow.BELEGFELD2;
                    newMainRechRow.SLBU                     = docIndex.Sys_bu_MainRow.SL_BU;
                    newMainRechRow.KOST_1                   = docIndex.Sys_bu_MainRow.KOST1;
                    newMainRechRow.KOST_2                   = docIndex.Sys_bu_MainRow.KOST2;
                    newMainRechRow.KOSTMENGE                = docIndex.Sys_bu_MainRow.KOSTMENGE;
                    newMainRechRow.BELEGART                 = docIndex.Sys_bu_MainRow.BELEGART;
                    newMainRechRow.TEXT                     = docIndex.Sys_bu_MainRow.BUTEXT;
                    newMainRechRow.WKZ                      = docIndex.Sys_bu_MainRow.WKZ;
                    newMainRechRow.MWST                     = docIndex.Sys_bu_MainRow.MWST;
                    newMainRechRow.UKNR                     = docIndex.Sys_bu_MainRow.UKNR;
                    newMainRechRow.DOCUMENTSRow             = newDocRow;
                    newMainRechRow.NETTO                    = docIndex.Sys_bu_MainRow.NETTO;
                    newMainRechRow.MWST_BETRAG_1            = docIndex.Sys_bu_MainRow.MWST_BETRAG_1;
                    newMainRechRow.SK_PERCENT               = docIndex.Sys_bu_MainRow.SK_PERCENT;
                    newMainRechRow.SK_T                     = docIndex.Sys_bu_MainRow.SK_T;
                    newMainRechRow.SK_SKONTOABZUG           = docIndex.Sys_bu_MainRow.SK_SKONTOABZUG;
                    if (!docIndex.Sys_bu_MainRow.IsSK_FRISTNull()) newMainRechRow.SK_FRIST          = docIndex.Sys_bu_MainRow.SK_FRIST;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_01Null()) newMainRechRow.SYS_STRING_01 = docIndex.Sys_bu_MainRow.SYS_STRING_01;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_02Null()) newMainRechRow.SYS_STRING_02 = docIndex.Sys_bu_MainRow.SYS_STRING_02;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_03Null()) newMainRechRow.SYS_STRING_03 = docIndex.Sys_bu_MainRow.SYS_STRING_03;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_04Null()) newMainRechRow.SYS_STRING_04 = docIndex.Sys_bu_MainRow.SYS_STRING_04;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_05Null()) newMainRechRow.SYS_STRING_05 = docIndex.Sys_bu_MainRow.SYS_STRING_05;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_06Null()) newMainRechRow.SYS_STRING_06 = docIndex.Sys_bu_MainRow.SYS_STRING_06;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_07Null()) newMainRechRow.SYS_STRING_07 = docIndex.Sys_bu_MainRow.SYS_STRING_07;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_08Null()) newMainRechRow.SYS_STRING_08 = docIndex.Sys_bu_MainRow.SYS_STRING_08;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_09Null()) newMainRechRow.SYS_STRING_09 = docIndex.Sys_bu_MainRow.SYS_STRING_09;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_STRING_10Null()) newMainRechRow.SYS_STRING_10 = docIndex.Sys_bu_MainRow.SYS_STRING_10;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_01Null()) newMainRechRow.SYS_DATUM_01 = docIndex.Sys_bu_MainRow.SYS_DATUM_01;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_02Null()) newMainRechRow.SYS_DATUM_02 = docIndex.Sys_bu_MainRow.SYS_DATUM_02;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_03Null()) newMainRechRow.SYS_DATUM_03 = docIndex.Sys_bu_MainRow.SYS_DATUM_03;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_04Null()) newMainRechRow.SYS_DATUM_04 = docIndex.Sys_bu_MainRow.SYS_DATUM_04;
                    if (!docIndex.Sys_bu_MainRow.IsSYS_DATUM_05Null()) newMainRechRow.SYS_DATUM_05 = docIndex.Sys_bu_MainRow.SYS_DATUM_05;

                    // fill SplitRows
                    foreach (dSBewegungsDaten.SYS_BU_SPLITRow row in docIndex.Sys_bu_SplitDataTable.Rows)
                    {
                        DsXMLExportVALLERA.SplitRow newRow  = ds.Split.NewSplitRow();

                        newRow.BELEGFELD_2  = row.BELEGFELD2;
                        newRow.BRUTTO       = row.BRUTTO;
                        newRow.GKONTO       = row.GKONTO;
                        if(row.GKONTO != -1)
                        {
                            MerkeSachKonto(_externFibu, row.GKONTO, row.UKNR, lSachKonten);
                        }
                        newRow.HEFT_ID      = Heftung.Guid;
                        newRow.MainRow      = newMainRechRow;
                        newRow.MWST         = row.MWST;
                        newRow.NETTO        = row.NETTO;
                        newRow.SLBU         = row.SL_BU;
                        newRow.KOST_1       = row.KOST1;
                        newRow.KOST_2       = row.KOST2;
                        newRow.KOSTMENGE    = row.KOSTMENGE;
                        newRow.SPLITNR      = row.SPLITNR;
                        newRow.UKNR         = row.UKNR;
                        if (!row.IsBUTEXTNull())newRow.TEXT = row.BUTEXT;
                        if (!row.IsBU_SLPIT_GUIDNull()) newRow.BU_SLPIT_GUID = row.BU_SLPIT_GUID;
                        else newRow.BU_SLPIT_GUID = System.Guid.NewGuid().ToString("N").ToUpper(); // für vorher abgelegte Daten, keine GUID
                        if (!row.IsSYS_STRING_01Null()) newRow.SYS_STRING_01 = row.SYS_STRING_01;
                        if (!row.IsSYS_STRING_02Null()) newRow.SYS_STRING_02 = row.SYS_STRING_02;
                        if (!row.IsSYS_STRING_03Null()) newRow.SYS_STRING_03 = row.SYS_STRING_03;
                        if (!row.IsSYS_STRING_04Null()) newRow.SYS_STRING_04 = row.SYS_STRING_04;
                        if (!row.IsSYS_STRING_05Null()) newRow.SYS_STRING_05 = row.SYS_STRING_05;
                        if (!row.IsSYS_STRING_06Null()) newRow.SYS_STRING_06 = row.SYS_STRING_06;
                        if (!row.IsSYS_STRING_07Null()) newRow.SYS_STRING_07 = row.SYS_STRING_07;
                        if (!row.IsSYS_STRING_08Null()) newRow.SYS_STRING_08 = row.SYS_STRING_08;
                        if (!row.IsSYS_STRING_09Null()) newRow.SYS_STRING_09 = row.SYS_STRING_09;
                        if (!row.IsSYS_STRING_10Null()) newRow.SYS_STRING_10 = row.SYS_STRING_10;
                        if (!row.IsSYS_DATUM_01Null()) newRow.SYS_DATUM_01 = row.SYS_DATUM_01;
                        if (!row.IsSYS_DATUM_02Null()) newRow.SYS_DATUM_02 = row.SYS_DATUM_02;
                        if (!row.IsSYS_DATUM_03Null()) newRow.SYS_DATUM_03 = row.SYS_DATUM_03;
                        if (!row.IsSYS_DATUM_04Null()) newRow.SYS_DATUM_04 = row.SYS_DATUM_04;
                        if (!row.IsSYS_DATUM_05Null()) newRow.SYS_DATUM_05 = row.SYS_DATUM_05;

                        lSplitRows.Add(newRow);
                    }

                    // Personenkonten zum Konto ermitteln, sonst als Sachkonto merken
                    DsXMLExportVALLERA.PERSONENKONTENRow[] aLiefRows = GetLieferantenRows(_externFibu, ds, docIndex.Sys_bu_MainRow.KONTO);
                    if (aLiefRows.Length != 0)
                    {
                        lPersKonten.AddRange(aLiefRows);
                    }
                    else if (docIndex.Sys_bu_MainRow.KONTO > 0)
                    {
                        MerkeSachKonto(_externFibu, docIndex.Sys_bu_MainRow.KONTO, -1, lSachKonten);
                    }
                }  
                // Belegnummer aktualisieren
                if (docIndex.UpdateBelegNr(_MandantenContext, conn)) 
                    docIndex.SaveToDB(_SystemContext, Heftung.Guid);

                // build DeepLink
                if (_SystemContext.Data.DeepLinkModeByExport > 0 && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
                {
                    try
                    {
                        bool bSuppressMsgBox = Heftung.SuppressMessageBox;
                        Heftung.SuppressMessageBox = true;
                        bool bArchivRes = true;
                        if (!Heftung.JustAchived)
                        {
                            if (Heftung.ArchivStatus == ArchivingState.ARCHIVED) Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;
                            bArchivRes = Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
                        }

                        if (bArchivRes)
                        {
                            if (!string.IsNullOrEmpty(Heftung.ArchivID))
                            {
                                DeepLinkInfo dplkInfo = new DeepLinkInfo();
                                dplkInfo.Hostname = _SystemContext.Data.UAWebHostUri;
                                dplkInfo.IssuedFrom = _UserContext.Data.StrKuerzel;
                                // Mode 1 publishes the link to the guest identity. Any other
                                // positive mode requires archive folder rights.
                                if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1) dplkInfo.IssuedTo = "GAST";
                                else dplkInfo.IssuedTo = "HAS_ARC_FOLDER_RIGHT";
                                dplkInfo.ValidFrom = DateTime.Now;
                                dplkInfo.DocUID = Heftung.ArchivID;
                                dplkInfo.PublishUID = System.Guid.NewGuid().ToString("N").ToUpper();
                                dplkInfo.Source = DL_DOC_SOURCE.ARCHIVE;
                                dplkInfo.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;
                                UAManagement.Viewer.DeepLinkMng.SavePublishDeepLinkToDB(dplkInfo, conn); // hier ohne Prüfung des Ergebnisses
                                // The link is the host followed by /PDV?PID= and the 32-character
                                // publish UID just saved to the database.
                                string url = dplkInfo.Hostname + "/PDV?PID=" + dplkInfo.PublishUID;

                                // Setting DEEP_LINK before the index loop below puts it into this
                                // document's INDEX rows.
                                docIndex.SetIndexField("DEEP_LINK", url);
                            }
                        }
                        else
                        {
                            if(_SystemContext.Data.LOG_ARC_EXPORT) _sLastErrorMessage += "CExportXMLAll_VALLERA::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....Schlug fehl";
                        }
                        Heftung.SuppressMessageBox = bSuppressMsgBox;
                    }
                    catch
                    {
                        // Any deep link error only appends a message. The document export
                        // continues and does not fail because of it.
                        _sLastErrorMessage += @"Der Deep-Link konnte nicht erzeugt werden.";
                    }
                }

                // UD-Indexwerte-Export vorbereiten
                foreach (KeyValuePair<string, string> indexPair in docIndex.IndexFields)
                {
                    DsXMLExportVALLERA.INDEXRow newRow = ds.INDEX.NewINDEXRow();
                    newRow.DOCUMENTSRow     = newDocRow;
                    newRow.NAME             = indexPair.Key;
                    newRow.WERT             = indexPair.Value;

                    lIndexRows.Add(newRow);
                }

                // FILES vorbereiten
                if (!_bOnlyXML) // Nur XML, keine Orginale
                {
                    // Das Export-Unterverzeichnis je Dokument bekommt den Namen Exportfiles
                    string sUnterverzeichnisJeDokument = "Exportfiles";
                    // Each document gets its own GUID-named temp folder under the user's DEF_TMP.
                    // It is deleted recursively at the end of the file section.
                    string sTmpPath = Path.Combine(_UserContext.Data.DEF_TMP, System.Guid.NewGuid().ToString());

                    #region Ordner für die Containerverarbeitung erstellen

                    try
                    {
                        System.IO.Directory.CreateDirectory(sTmpPath);
                    }
                    catch (Exception)
                    {
                        // Temp-Verzeichnis konnte nicht erstellt werden!
                        _sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", sTmpPath);
                        return false;
                    }

                    #endregion

                    #region Exportverzeichnis pro Heftung erstellen (alle Seiten inkl. Anmerkungen)

                    // All documents share one Exportfiles subfolder. Every file moved there is
                    // renamed to a new GUID, so names from different documents do not collide.
                    string sExportPathHeftung = string.Format(@"{0}\{1}", _ExportDir, sUnterverzeichnisJeDokument);
                    System.IO.Directory.CreateDirectory(sExportPathHeftung);

                    #endregion

                    // ermittle Anzahl von ORIGINAL-Dateien
                    CPage[] pagesWithOrigins = Heftung.ItemCollection.Cast<CPage>().Where(c => !String.IsNullOrWhiteSpace(c.Data.ORGINAL)).ToArray();

                    string originsPath = String.Empty;

                    if (pagesWithOrigins.Length > 0 && _bExportWithOrigins)
                    {
                        #region Export Origins (alle auswählbaren Dateien)

                        // Pfad für alle Originaldokumente erzeugen
                        originsPath = Path.Combine(_ExportDir, sUnterverzeichnisJeDokument, @"Origins");
                        if (!Directory.Exists(originsPath))
                        {
                            Directory.CreateDirectory(originsPath);
                        }

                        #endregion
                    }

                    #region Export der Dokumentdateien

                    bool isCrossIndustryInvoice = false;
                    // If the first page is an XML file that CHelpers recognises as an electronic
                    // invoice, the per-file branch is taken regardless of _fileOutType, so the XML
                    // is passed through unchanged.
                    if (Heftung.ItemCollection.Count > 0 && (Heftung.ItemCollection[0] as CPage).DocFile != null && (Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
                    {
                        isCrossIndustryInvoice = CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != CHelpers.XRECHNUNG_TYPE.UNKNOWN;
                    }

                    if ((_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0) || isCrossIndustryInvoice)
                    {

                        #region Get Binary File from UA8-"File-Base"

                        // One FILES row per stored file. ART 0 is the page document, 1 full text,
                        // 3 thumbnail, 4 annotation data, 8 original, and the branding view uses
                        // its DOK_ART value. SEITENNR carries the page position.
                        foreach (CPage page in Heftung.ItemCollection)
                        {
                            PAGE_UNION page_union = page.GetAs_PAGE_UNION();
                            DsXMLExportVALLERA.FILESRow newRow = ds.FILES.NewFILESRow();

                            newRow.SYS_ID = page.DocFile.Data.SYS_ID;
                            newRow.DOCUMENTSRow = newDocRow;
                            newRow.ART = 0;
                            newRow.MD5 = page.DocFile.Data.MD5;
                            newRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                            newRow.FILESIZE = page.DocFile.Data.FILESIZE;
                            newRow.ERSTELLER = page.DocFile.Data.ERSTELLER;
                            newRow.SEITENNR = page.Data.POS;

                            // GetFile writes the page file into the export folder. It is then
                            // renamed to an uppercase GUID with its original extension, and that
                            // full path goes into DATEINAME.
                            FileInfo fileInfo = page.DocFile.GetFile(sExportPathHeftung);

                            // Datei im Exportverzeichnis eindeutig umbenennen
                            string sFileNameExt = fileInfo.Extension;
                            string sFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                            string sFileNameFullName = Path.Combine(sExportPathHeftung, sFileName + sFileNameExt);
                            fileInfo.MoveTo(sFileNameFullName);
                            if (fileInfo != null)
                            {
                                newRow.DATEINAME = fileInfo.FullName;
                                // Every file placed in the export folder is also listed as
                                // erasable, so a later failure of this document deletes it again.
                                lErasableTmpFiles.Add(fileInfo.FullName);
                                lFilesRows.Add(newRow);
                            }
                            else
                            {
                                bRet = false;
                                break;
                            }

                            #region...Anmerkungs-Image-Export (optional)
                            // An annotation-branded TIF is rendered only for picture pages. A
                            // failed render throws, the outer catch fails the whole document, and
                            // its files are removed.
                            if (_bExportWithAnnoBranding && CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                            {

                                string sAnnoSysId = System.Guid.NewGuid().ToString("N").ToUpper();
                                string sAnnoFileNameFullName = Path.Combine(sExportPathHeftung, sAnnoSysId);
                                string sOutfileName = Path.ChangeExtension(sAnnoFileNameFullName, "TIF");

                                EXPORT_FILE_INFO outFileInfo;
                                SINGLE_FILE_FORMAT? outFileFormat = SINGLE_FILE_FORMAT.TIF;
                                if (CreateViewExportFile(page_union,
                                    UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW,
                                    sOutfileName,
                                    outFileFormat.Value,
                                    out outFileInfo,
                                    Heftung.SystemContext))
                                {
                                    newRow = ds.FILES.NewFILESRow();

                                    newRow.SYS_ID = sAnnoSysId;
                                    newRow.DOCUMENTSRow = newDocRow;
                                    newRow.ART = (int)UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW;
                                    newRow.MD5 = outFileInfo.MD5;
                                    newRow.ERSTELLT = outFileInfo.ERSTELLT;
                                    newRow.FILESIZE = outFileInfo.FILESIZE;
                                    newRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                                    newRow.SEITENNR = page.Data.POS;
                                    newRow.DATEINAME = sOutfileName;
                                    lErasableTmpFiles.Add(sOutfileName);
                                    lFilesRows.Add(newRow);
                                }
                                else
                                {
                                    throw new System.Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                }
                            }
                            #endregion Anmerkungs-Image-Export (optional)

                            // optional, weil vor 8.01 nicht erzeugt
                            if (page.ThumbFile != null
                                && !string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID)
                                && !string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
                            {
                                newRow = ds.FILES.NewFILESRow();

                                newRow.SYS_ID       = page.ThumbFile.Data.SYS_ID;
                                newRow.DOCUMENTSRow = newDocRow;
                                newRow.ART          = 3; // Thumb
                                newRow.MD5          = page.ThumbFile.Data.MD5;
                                newRow.ERSTELLT     = page.ThumbFile.Data.ERSTELLT;
                                newRow.FILESIZE     = page.ThumbFile.Data.FILESIZE;
                                newRow.ERSTELLER    = page.ThumbFile.Data.ERSTELLER;
                                newRow.SEITENNR     = page.Data.POS;

                                fileInfo = page.ThumbFile.GetFile(sExportPathHeftung);

                                sFileNameExt = fileInfo.Extension;
                                sFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                sFileNameFullName = Path.Combine(sExportPathHeftung, sFileName + sFileNameExt);
                                fileInfo.MoveTo(sFileNameFullName);
                                if (fileInfo != null)
                                {
                                    newRow.DATEINAME = fileInfo.FullName;
                                    lErasableTmpFiles.Add(fileInfo.FullName);
                                    lFilesRows.Add(newRow);
                                }
                                else
                                {
                                    bRet = false;
                                    break;
                                }
                            }

                            // optional, weil vor 8.01 nicht erzeugt
                            if (page.FullTextFile != null
                                && !string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID)
                                && !string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
                            {
                                newRow = ds.FILES.NewFILESRow();

                                newRow.SYS_ID = page.FullTextFile.Data.SYS_ID;
                                newRow.DOCUMENTSRow = newDocRow;
                                newRow.ART = 1; // FullText
                                newRow.MD5 = page.FullTextFile.Data.MD5;
                                newRow.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                                newRow.FILESIZE = page.FullTextFile.Data.FILESIZE;
                                newRow.ERSTELLER = page.FullTextFile.Data.ERSTELLER;
                                newRow.SEITENNR = page.Data.POS;
                                fileInfo = page.FullTextFile.GetFile(sExportPathHeftung);

                                sFileNameExt = fileInfo.Extension;
                                sFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                sFileNameFullName = Path.Combine(sExportPathHeftung, sFileName + sFileNameExt);
                                fileInfo.MoveTo(sFileNameFullName);
                                if (fileInfo != null)
                                {
                                    newRow.DATEINAME = fileInfo.FullName;
                                    lErasableTmpFiles.Add(fileInfo.FullName);
                                    lFilesRows.Add(newRow);
                                }
                                else
                                {
                                    bRet = false;
                                    break;
                                }
                            }

                            // optional, weil vor 8.01 nicht erzeugt
                            if (page.AnnoFile != null
                                && !string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID)
                                && !string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
                            {
                                newRow = ds.FILES.NewFILESRow();

                                newRow.SYS_ID = page.AnnoFile.Data.SYS_ID;
                                newRow.DOCUMENTSRow = newDocRow;
                                newRow.ART = 4; // Data
                                newRow.MD5 = page.AnnoFile.Data.MD5;
                                newRow.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                                newRow.FILESIZE = page.AnnoFile.Data.FILESIZE;
                                newRow.ERSTELLER = page.AnnoFile.Data.ERSTELLER;
                                newRow.SEITENNR = page.Data.POS;
                                fileInfo = page.AnnoFile.GetFile(sExportPathHeftung);

                                sFileNameExt = fileInfo.Extension;
                                sFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                sFileNameFullName = Path.Combine(sExportPathHeftung, sFileName + sFileNameExt);
                                fileInfo.MoveTo(sFileNameFullName);
                                if (fileInfo != null)
                                {
                                    newRow.DATEINAME = fileInfo.FullName;
                                    lErasableTmpFiles.Add(fileInfo.FullName);
                                    lFilesRows.Add(newRow);
                                }
                                else
                                {
                                    bRet = false;
                                    break;
                                }
                            }

                            // Originals have no SYS_ID in the database, so a lowercase GUID is
                            // generated and used as the file name in Origins. The MD5 and size are
                            // taken before the file is moved, the creation time comes from the
                            // page's document file, and origin.Clean() runs afterwards.
                            if (_bExportWithOrigins)
                            {
                                // Origin
                                if (!String.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                {
                                    CSysOrigin origin = new CSysOrigin(null);

                                    string originFilePath = origin.GetOriginFilePath(page.Data.ORGINAL);

                                    FileInfo originFileInfo = null;
                                    try
                                    {
                                        originFileInfo = new System.IO.FileInfo(originFilePath);
                                    }
                                    catch (Exception)
                                    {
                                        bRet = false;
                                        break;
                                    }

                                    // Orignale haben IN der DB keine SysIds!!!
                                    newRow = ds.FILES.NewFILESRow();

                                    newRow.SYS_ID        = System.Guid.NewGuid().ToString("N");
                                    newRow.DOCUMENTSRow  = newDocRow;
                                    newRow.ART           = 8;
                                    newRow.MD5           = CHelpers.ComputeHash(originFileInfo.FullName);
                                    newRow.ERSTELLT      = page.DocFile.Data.ERSTELLT;
                                    newRow.FILESIZE      = originFileInfo.Length;
                                    newRow.ERSTELLER     = "SU"; // für Orignale wird hier der System-User eingetragen "SU"
                                    newRow.SEITENNR      = page.Data.POS;

                                    sFileNameExt = originFileInfo.Extension;
                                    sFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                    sFileNameFullName = Path.Combine(originsPath, newRow.SYS_ID + sFileNameExt);
                                    originFileInfo.MoveTo(sFileNameFullName);
                                    if (originFileInfo != null)
                                    {
                                        newRow.DATEINAME = originFileInfo.FullName;
                                        lErasableTmpFiles.Add(originFileInfo.FullName);
                                        lFilesRows.Add(newRow);
                                    }
                                    else
                                    {
                                        bRet = false;
                                        break;
                                    }

                                    // File löschen
                                    origin.Clean();
                                }
                            }
                        }
                        #endregion Get Binary File from UA8 "File-Base"
                    }
                    else if (_fileOutType == ExtDmsOutFileType.PDF || _fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                    {
                        #region Anmerkungen und gedrehte Single-TIFF summenmäßig in ein PDF / multiTIFF wandeln

                        // The container branch collects the raw page files in the per-user temp
                        // directory, indexed by page position, so the merge keeps page order. A
                        // page that cannot be fetched ends the loop with bRet false.
                        List<PAGE_UNION> pages = new List<PAGE_UNION>();

                        string[] lstrImgPaths = new string[Heftung.ItemCollection.Count];
                        for (int i = 0; i < Heftung.ItemCollection.Count; i++)
                        {
                            CPage page = Heftung.ItemCollection[i] as CPage;
                            PAGE_UNION page_union = page.GetAs_PAGE_UNION();

                            // eine Seite in die Seitenliste
                            pages.Add(page_union);

                            #region Rohdatei exportieren

                            FileInfo fileInfo = page.DocFile.GetFile(_diTempDir.FullName);
                            if (fileInfo != null)
                            {
                                lErasableTmpFiles.Add(fileInfo.FullName);
                                lstrImgPaths[i] = fileInfo.FullName;
                            }
                            else
                            {
                                bRet = false;
                                break;
                            }

                            #endregion
                            if (_bExportWithOrigins)
                            {
                                // Origin
                                if (!String.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                {
                                    CSysOrigin origin = new CSysOrigin(null);

                                    string originFilePath = origin.GetOriginFilePath(page.Data.ORGINAL);

                                    FileInfo originFileInfo = null;
                                    try
                                    {
                                        originFileInfo = new System.IO.FileInfo(originFilePath);
                                    }
                                    catch (Exception)
                                    {
                                        bRet = false;
                                        break;
                                    }

                                    DsXMLExportVALLERA.FILESRow newRow = ds.FILES.NewFILESRow();

                                    newRow.SYS_ID        = System.Guid.NewGuid().ToString("N");
                                    newRow.DOCUMENTSRow  = newDocRow;
                                    newRow.ART           = 8;
                                    newRow.MD5           = CHelpers.ComputeHash(originFileInfo.FullName);
                                    newRow.ERSTELLT      = page.DocFile.Data.ERSTELLT;
                                    newRow.FILESIZE      = originFileInfo.Length;
                                    newRow.ERSTELLER     = "SU"; // für Orignale wird hier der System-User eingetragen "SU"
                                    newRow.SEITENNR      = page.Data.POS;
                                    string sFileNameExt = originFileInfo.Extension;
                                    string sFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                    string sFileNameFullName = Path.Combine(originsPath, newRow.SYS_ID + sFileNameExt);
                                    originFileInfo.MoveTo(sFileNameFullName);
                                    if (originFileInfo != null)
                                    {
                                        newRow.DATEINAME = originFileInfo.FullName;
                                        lErasableTmpFiles.Add(originFileInfo.FullName);
                                        lFilesRows.Add(newRow);
                                    }
                                    else
                                    {
                                        bRet = false;
                                        break;
                                    }

                                    // File löschen
                                    origin.Clean();
                                } // if (!String.IsNullOrWhiteSpace(page.Data.ORGINAL))
                            }
                        }

                        if (bRet)
                        {
                            // Autor und Ersteller: Kürzel (Benutzername)
                            string typeStrPDFAuthor = string.Format("{0} ({1})", _UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName);

                            // The merge writes to a system temp file. It is copied into
                            // Exportfiles as GUID.PDF or GUID.TIF and deleted in the finally block
                            // whether the merge succeeded or not.
                            string sOutFile = System.IO.Path.GetTempFileName();

                            bool rendCont = false;

                            try
                            {
                                String sTmpDir = String.Empty;
                                if (_fileOutType == ExtDmsOutFileType.PDF)
                                {
                                    string tmpBinDir = System.IO.Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
                                    // Builds a searchable PDF from the page images using German
                                    // text recognition data from DEF_BIN\Res\Data. The document
                                    // name is the title, the folder name the subject, and "Kürzel
                                    // (UserName)" the author.
                                    rendCont = PDFHelper.CreateSearchablePDFfromTiff(
                                        lstrImgPaths,
                                        sOutFile,
                                        "deu",
                                        tmpBinDir,
                                        Heftung.Name,
                                        typeStrPDFAuthor,
                                        Heftung.Parent.Name,
                                        "",
                                        typeStrPDFAuthor,
                                        _UserContext.Data.SystemContext,
                                        null);
                                    sTmpDir = "PDF";
                                }
                                else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                {
                                    // The multi-page TIFF counts as rendered only when GdPicture
                                    // reports OK.
                                    GdPictureStatus gps = ImageHelper.ConvertToMultiTiff(lstrImgPaths, sOutFile);
                                    rendCont = (gps == GdPictureStatus.OK);
                                    sTmpDir = "TIF";
                                }

                                if (rendCont)
                                {
                                    lErasableTmpFiles.Add(sOutFile);

                                    string containerFileName = System.Guid.NewGuid().ToString("N");

                                    string containerFilePath = Path.Combine(sExportPathHeftung, containerFileName + "." + sTmpDir);

                                    File.Copy(sOutFile, containerFilePath, true);

                                    FileInfo fileInfo = new System.IO.FileInfo(containerFilePath);
                                    if (fileInfo != null)
                                    {
                                        // After the container is in place the raw page files are
                                        // deleted from the temp directory, since the container
                                        // replaces them.
                                        foreach (string imgPath in lstrImgPaths)
                                        {
                                            if (File.Exists(imgPath))
                                            {
                                                try
                                                {
                                                    File.Delete(imgPath); // Temporäre Quelldateien löschen
                                                }
                                                catch (Exception) { }
                                            }
                                        }

                                        // The whole document becomes one FILES row with ART 0,
                                        // page number 1, a freshly computed MD5 and the
                                        // container's last write time as creation date.
                                        DsXMLExportVALLERA.FILESRow newRow = ds.FILES.NewFILESRow();

                                        newRow.SYS_ID = containerFileName;
                                        newRow.DOCUMENTSRow = newDocRow;
                                        newRow.ART = 0; // Normale Dokumentendatei
                                        newRow.MD5 = CHelpers.ComputeHash(fileInfo.FullName);
                                        newRow.ERSTELLT = fileInfo.LastWriteTime;
                                        newRow.FILESIZE = fileInfo.Length;
                                        newRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                                        newRow.SEITENNR = 1; // Container erhält immer die Seitennr 1
                                        newRow.DATEINAME = fileInfo.FullName;

                                        lFilesRows.Add(newRow);
                                    }
                                    else rendCont = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                // An error while rendering is shown to the user in a message box
                                // and leaves rendCont false, so the document fails.
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                                rendCont = false;
                            }
                            finally
                            {
                                try
                                {
                                    if (File.Exists(sOutFile))
                                        File.Delete(sOutFile);
                                }
                                catch (Exception) { }
                            }

                            bRet = rendCont;
                        }

                        if (bRet)
                        {
                            #region Anmerkungen-Image-Export (optional)

                            // The branded version is rendered as a second container of the same
                            // format through the multi-page overload, using the document's own
                            // temp folder. A failure appends a message naming the document Guid
                            // and fails the document.
                            if (_bExportWithAnnoBranding)
                            {
                                CONTAINER_FILE_FORMAT? outFileFormat = null;
                                try
                                {
                                    string containerFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                    string sOutFile = System.IO.Path.Combine(sExportPathHeftung, containerFileName);

                                    if (_fileOutType == ExtDmsOutFileType.PDF)
                                    {
                                        outFileFormat = CONTAINER_FILE_FORMAT.PDF;
                                        sOutFile = System.IO.Path.ChangeExtension(sOutFile, "PDF");
                                    }
                                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                    {
                                        outFileFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
                                        sOutFile = System.IO.Path.ChangeExtension(sOutFile, "TIF");
                                    }

                                    if (outFileFormat != null)
                                    {
                                        EXPORT_FILE_INFO outFileInfo;
                                        if (CreateViewExportFile(pages.ToArray(),
                                            UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW,
                                            sTmpPath,
                                            sOutFile,
                                            _UserContext,
                                            outFileFormat.Value,
                                            out outFileInfo))
                                        {
                                            DsXMLExportVALLERA.FILESRow newRow = ds.FILES.NewFILESRow();

                                            newRow.SYS_ID = containerFileName;
                                            newRow.DOCUMENTSRow = newDocRow;
                                            newRow.ART = (int)outFileInfo.ART;
                                            newRow.MD5 = outFileInfo.MD5;
                                            newRow.ERSTELLT = outFileInfo.ERSTELLT;
                                            newRow.FILESIZE = outFileInfo.FILESIZE;
                                            newRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                                            newRow.SEITENNR = 1; // Container erhält immer die Seitennr 1
                                            newRow.DATEINAME = sOutFile;

                                            lErasableTmpFiles.Add(sOutFile);

                                            lFilesRows.Add(newRow);
                                        }
                                        else
                                        {
                                            throw new System.Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
                                        }
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    _sLastErrorMessage += String.Format("{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}", Heftung.Guid, Environment.NewLine, ex.Message);
                                    bRet = false;
                                }
                            }

                            #endregion
                        }

                        #endregion
                    }
                    else
                    {
                        // Output types other than DEFAULT, PDF and MULTI_TIFF fail the document.
                        bRet = false;
                    }

                    try
                    {
                        // Failure to remove the temp folder only appends a message and does not
                        // fail the document.
                        System.IO.Directory.Delete(sTmpPath, true);
                    }
                    catch (Exception ex)
                    {
                        _sLastErrorMessage += String.Format(@"Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", sTmpPath, Environment.NewLine, ex.Message);
                    }

                    #endregion Export der Dokumentdateien
                }

                #region DMS-Histology
                try
                {
                    // The DMS history is stored on the document row only when the lookup reports
                    // no error. An exception fails the document.
                    UAManagement.StringResult result = GetDMS_AnmerkungenByDocUid(newDocRow.HEFT_ID, _SystemContext, conn);
                    if (result.Error == null)
                    {
                        newDocRow.DMS_HISTORY = result.Result;
                    }
                }
                catch (Exception ex)
                {
                    _sLastErrorMessage += ex.Message;
                    bRet = false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                _sLastErrorMessage += ex.Message;
                bRet = false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            if (bRet)
            {
                // Documentsrow hinzufügen
                ds.DOCUMENTS.AddDOCUMENTSRow(newDocRow);

                // Kompletter Export ohne Fehler erfolgreich!
                // Rechnungs-Exportart..
                if (_bIsRechung)
                {
                    ds.Main.AddMainRow(newMainRechRow);
                    // Rechnungsmain
                    foreach (DsXMLExportVALLERA.SplitRow row in lSplitRows)
                    {
                        ds.Split.AddSplitRow(row);
                    }

                    // Konten
                    foreach (CSachkonto sachKonto in lSachKonten)
                    {
                        DsXMLExportVALLERA.KONTENRow newKontoRow = ds.KONTEN.NewKONTENRow();
                        newKontoRow.KANZLEI = sachKonto.Kanzlei;
                        newKontoRow.BETRIEBNR = sachKonto.BetriebsNr;
                        newKontoRow.NR = sachKonto.Nr;
                        newKontoRow.BESCHREIBUNG = sachKonto.StrBeschreibung;
                        newKontoRow.KST = sachKonto.KST;
                        newKontoRow.KTR = sachKonto.KTR;
                        // Ledger accounts are deduplicated across the whole export by Kanzlei,
                        // BetriebsNr and number. When an account already exists, this document's
                        // sub-accounts for it are not added.
                        DataRow[] aRows = ds.KONTEN.Select(String.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}",
                            newKontoRow.KANZLEI, newKontoRow.BETRIEBNR, newKontoRow.NR));

                        if (aRows.Length == 0)      // Datensatz noch nicht vorhanden, also einfügen
                        {
                            ds.KONTEN.AddKONTENRow(newKontoRow);
                            // Unterkonten 
                            if (sachKonto.Unterkonten != null && sachKonto.Unterkonten.Length > 0)
                            {
                                foreach (UAManagement.Fibu.UKNRInfo uknr in sachKonto.Unterkonten)
                                {
                                    DsXMLExportVALLERA.UNTERKONTENRow newUntKontoRow = ds.UNTERKONTEN.NewUNTERKONTENRow();
                                    newUntKontoRow.KONTENRowParent = newKontoRow;
                                    newUntKontoRow.KANZLEI = uknr.KANZLEI;
                                    newUntKontoRow.BETRIEBNR = uknr.BETRIEBNR;
                                    newUntKontoRow.SK_NR = uknr.SK_NR;
                                    newUntKontoRow.UKNR = uknr.UKNR;
                                    newUntKontoRow.BESCHREIBUNG = uknr.BEZEICHNUNG;

                                    ds.UNTERKONTEN.AddUNTERKONTENRow(newUntKontoRow);
                                }
                            }
                        }
                    }


                    // PersonenKonten
                    foreach (DsXMLExportVALLERA.PERSONENKONTENRow row in lPersKonten)
                    {
                        // Prüfen, obs sowas schon gibt und dann nicht zuzufügen
                        DataRow[] aRows = ds.PERSONENKONTEN.Select(String.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", 
                            row.KANZLEI, 
                            row.BETRIEBNR, 
                            row.NR,
                            row.SA));

                        if (aRows.Length == 0) ds.PERSONENKONTEN.AddPERSONENKONTENRow(row);
                    }
                }
                foreach (DsXMLExportVALLERA.INDEXRow row in lIndexRows)
                {
                    ds.INDEX.AddINDEXRow(row);
                }
                foreach (DsXMLExportVALLERA.FILESRow row in lFilesRows)
                {
                    ds.FILES.AddFILESRow(row);
                }

                
                // Export-Flag setzen und im XML ablegen
                if (_bSetDocState)
                {
                    DocState docState = new DocState();

                    // NONE is first turned into NOT_EXPORTED so that OR-ing in the new flag yields
                    // a defined combination.
                    if (Heftung.ExportStatus == ExportingState.NONE)
                        Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

                    if (_ignoreSignallightStateOnXMLExport)
                    {
                        docState.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;

                        docIndex.SetIndexField("FIBU-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                    }
                    else
                    {
                        // Normal mode adds DMS_EXPORTED and locks editing. The
                        // signal-light-ignoring mode above adds only FIBU_EXPORTED and leaves the
                        // editing state unset. In both modes the date is stored in year-month-day
                        // form.
                        docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                        docIndex.SetIndexField("DMS-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                        docState.EditingState = EditingState.LOCKED;
                    }

                    docIndex.SaveToDB(_SystemContext);
                    Heftung.DocumentState = docState;
                }
                // Dokument merken
                _lExportedDocs.Add(Heftung);
            }
            else
            {
                // A failed document leaves no files behind: everything listed as erasable is
                // deleted, and delete errors are ignored.
                foreach (string fileName in lErasableTmpFiles)
                {
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }

            // Outside a folder export each document is written and closed at once, so each call
            // produces its own XML file. A Close failure returns false even when the document
            // itself succeeded.
            if (!bIsFolderEntry) // Einzelexport: XML sofort schreiben und schließen
            {
                bIsOpen = false;
                if (!Close())
                {
                    return false;
                }
            }

            // Only successful documents are counted. Skipped ones returned earlier and are not
            // counted.
            if (bRet) nExportedDocCounter++;

            return bRet;
        }

        /// <summary>
        /// Renders one page into a single-file format. The DOK_ART picks the source: the document
        /// file for DOC and DOC_ORG, the thumbnail for the thumb variants, and the document plus
        /// the annotation file for the branding view, which is the only case with bDocAndAnno true.
        /// Any other kind returns false with a default outFileInfo.
        /// </summary>
        private bool CreateViewExportFile(PAGE_UNION page, UAManagement.DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, CSystemContext sysContext)
        {
            bool bRet = false;
            outFileInfo = default(EXPORT_FILE_INFO);

            bool bDocAndAnno = false;
            string docFileName = "";
            string annoFileName = "";
            
            switch (docArt)
            {
                case UAManagement.DOK_ART.DOC:
                case UAManagement.DOK_ART.DOC_ORG:
                    docFileName = page.fDocFile.strPath;
                    break;

                case UAManagement.DOK_ART.DOC_THUMB:
                case UAManagement.DOK_ART.DOC_ANN_THUMB_VIEW:
                    docFileName = page.fThumbFile.strPath;
                    break;
                case UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW:
                    docFileName = page.fDocFile.strPath;
                    annoFileName = page.fAnnoFile.strPath;
                    bDocAndAnno = true;
                    break;

                default:
                    return false; // Unzulässig für uns
            }

            outFileInfo = default(EXPORT_FILE_INFO);

            bRet = ImageHelperAnnoSupport.Convert(docFileName, annoFileName, outFileName, bDocAndAnno, outFileFormat, sysContext);
            // File information is built from the written file only after a successful conversion.
            // On failure the caller receives the default value.
            if (bRet) outFileInfo = BuildExportFileInfo(outFileName, docArt);
            return bRet;
        }

        /// <summary>
        /// Renders all pages into one container file. Only DOC, DOC_ORG and the branding view are
        /// accepted, and only the branding view merges annotations. The temp path is passed through
        /// for intermediate files.
        /// </summary>
        private bool CreateViewExportFile(PAGE_UNION[] pages, UAManagement.DOK_ART docArt, string sTmpPath, string outFileName, Dralalio.Context.CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
        {
            bool bRet = false;
            outFileInfo = default(EXPORT_FILE_INFO);

            bool bDocAndAnno = false;

            switch (docArt)
            {
                case UAManagement.DOK_ART.DOC:
                case UAManagement.DOK_ART.DOC_ORG:
                    break;

                case UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW:
                    bDocAndAnno = true;
                    break;

                default:
                    return false; // Unzulässiges für uns
            }

            outFileInfo = default(EXPORT_FILE_INFO);

            bRet = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, bDocAndAnno, outFileFormat, userContext);
            if (bRet) outFileInfo = BuildExportFileInfo(outFileName, docArt);
            return bRet;
        }

        #endregion abstract members impl.
    }
}
