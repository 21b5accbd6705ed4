/*
 * Builds one XML export package out of documents (CCapUDDocument, called Heftung in the code).
 * Each document becomes rows of the typed DataSet DsXMLExport12, and its page, thumbnail,
 * full-text, annotation and origin files go into an Exportfiles folder below the export directory.
 * Open prepares the directories, a lock file, the target XML stream and the client and user rows.
 * ExpDocument opens lazily on the first document, collects one document's rows in local lists, and
 * adds them to the DataSet only when every step has succeeded. Close writes the DataSet with its
 * schema, deletes an empty result and releases the lock and temp directory. ExportChainDokuments
 * adds linked archive documents, MerkeSachKonto and GetLieferantenRows supply account rows, and
 * the exported-document list and the SBA_ARCHIVAR override are shared by all of these calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using common_cs;
using GdPicture;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.Viewer;
using UAManagement.Wawi;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommon.Kostenstellenaufteilung;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Export target for IExportXml on top of CExportDS. _Data holds the DsXMLExport12 being
    /// filled, bIsOpen tells whether Open has run, bIsFolderEntry decides whether each document
    /// closes the export itself, and _sLastErrorMessage gathers user-facing error text. A caller
    /// sets the properties below before the first ExpDocument call, because that call opens the
    /// export and then reads the flags document by document.
    /// </summary>
    public class CExportXMLAllV12 : CExportDS, IExportXml
    {
        /// <summary>
        /// Prefix put in front of every log line this class writes, so the log shows which export
        /// class produced an entry.
        /// </summary>
        private string sMsgKlassenName = "CExportXMLAllV12";



		/// <summary>
		/// Switches between two export modes. When false, ExpDocument exports only documents whose
		/// signal light is GREEN, then marks them DMS_EXPORTED, writes "DMS-Export am" and locks
		/// editing. When true, the signal light is not checked, the state gains FIBU_EXPORTED and
		/// "FIBU-Export am" is written instead. Close uses the same flag to decide which of the two
		/// it takes back after a failed XML write.
		/// </summary>
		public bool IgnoreSignallightStateOnXMLExport
		{
			get
			{
				return this._ignoreSignallightStateOnXMLExport;
			}
			set
			{
				this._ignoreSignallightStateOnXMLExport = value;
			}
		}

		/// <summary>
		/// Read when chained archive documents are exported: it is one of the flags passed to the
		/// CapIndexCollection constructor there, next to ExportWithWareneingang. Changing it
		/// between documents affects only chain exports made after the change.
		/// </summary>
		public bool ExportWithBuWk
		{
			get
			{
				return this._bExportWithBuWk;
			}
			set
			{
				this._bExportWithBuWk = value;
			}
		}

		/// <summary>
		/// Second flag passed to CapIndexCollection for chained archive documents; see
		/// ExportWithBuWk for when it is read.
		/// </summary>
		public bool ExportWithWareneingang
		{
			get
			{
				return this._bExportWithWareneingang;
			}
			set
			{
				this._bExportWithWareneingang = value;
			}
		}

		/// <summary>
		/// When true, every page whose ORGINAL reference is set also has its origin file moved into
		/// Exportfiles\Origins and listed as a FILES row of art ORIGIN. ExpDocument overwrites the
		/// field with false whenever _modul is CAP, so after that it stays false for the following
		/// documents as well.
		/// </summary>
		public bool ExportWithOrigins
		{
			get
			{
                return this._bExportWithOrigins;
            }
			set
			{
                this._bExportWithOrigins = value;
            }
		}

		/// <summary>
		/// Defaults to true. After a document with HasChain has been exported successfully,
		/// ExpDocument calls DoExportChainDokuments only when this is set.
		/// </summary>
		public bool ExportWithChainedDocs
		{
			get
			{
				return this._bExportWithChainedDocs;
			}
			set
			{
				this._bExportWithChainedDocs = value;
			}
		}

		/// <summary>
		/// When true, picture pages, or the combined PDF or TIFF, get an extra file with
		/// annotations burned in, made by CreateViewExportFile. ExpDocument turns it off for the
		/// CAP module.
		/// </summary>
		public bool ExportWithAnnoBranding
		{
			get
			{
				return this._bExportWithAnnoBranding;
			}
			set
			{
				this._bExportWithAnnoBranding = value;
			}
		}

		/// <summary>
		/// Target directory of the export. Open rejects an empty value or the literal c:\,
		/// normalises the rest with CHelpers.CleanPath, creates the folder if needed and places the
		/// XML file directly inside it.
		/// </summary>
		public string ExportDir
		{
			get
			{
				return this._ExportDir;
			}
			set
			{
				this._ExportDir = value;
			}
		}
        /// <summary>
        /// Read-only. It is set by Open once a free name has been found, for example Export.xml or
        /// Export_0003.xml, and it keeps that value after Close.
        /// </summary>
        public string ExportXmlFileName
        {
            get
            {
                return this._ExportXmlFileName;
            }

        }
		/// <summary>
		/// When true, no page files are fetched, moved or combined: documents contribute only their
		/// index, booking and account rows. Chained archive documents then skip the file transfer
		/// and the temp directory as well.
		/// </summary>
		public bool OnlyXML
		{
			get
			{
				return this._bOnlyXML;
			}
			set
			{
				this._bOnlyXML = value;
			}
		}
		/// <summary>
		/// When true, documents already in state DMS_EXPORTED or DMS_FIBU_EXPORTED are skipped.
		/// Each successful export then updates the document state and writes the export date into
		/// its index. When false, documents are exported again and their state is left untouched.
		/// </summary>
		public bool SetDocState
		{
			get
			{
				return this._bSetDocState ;
			}
			set
			{
				this._bSetDocState  = value;
			}
		}


        
		/// <summary>
		/// Default for the mode switch described at IgnoreSignallightStateOnXMLExport: signal-light
		/// checking is on unless a caller changes it.
		/// </summary>
		private bool _ignoreSignallightStateOnXMLExport = false;
		protected bool _bExportWithBuWk = true;
		protected bool _bExportWithWareneingang = true;
		protected bool _bExportWithOrigins = false;
		protected bool _bExportWithChainedDocs = true;
		protected bool _bExportWithAnnoBranding = false;
		/// <summary>
		/// Full path of the XML file. It stays empty until Open has chosen a name that did not
		/// exist at the moment of the check.
		/// </summary>
		protected string _ExportXmlFileName = "";
		/// <summary>
		/// Optional external accounting link. When it is null and the client cannot be found, Open
		/// adds no MANDANTEN row at all. It is also handed to MerkeSachKonto and GetLieferantenRows
		/// as a parameter.
		/// </summary>
		protected IExternFibu _externFibu = null;
		private bool _bOnlyXML = false;
        protected bool _bSetDocState = true;
		/// <summary>
		/// Chooses between one file per page (DEFAULT) and one combined PDF or multi-page TIFF per
		/// document. ExpDocument resets it to DEFAULT for the CAP module, and a recognised
		/// XRechnung XML first page also sends a document down the per-page path.
		/// </summary>
		protected ExtDmsOutFileType _fileOutType  = ExtDmsOutFileType.DEFAULT;
		protected CSystemContext _SystemContext = null;
		private CMandantContext _MandantenContext = null;
		private CUserContext _UserContext = null;
		/// <summary>
		/// Documents whose state ExpDocument has changed, in export order. Close walks this list to
		/// take the export marks back when writing the XML fails. Open replaces it with a new,
		/// empty list each time it runs.
		/// </summary>
		protected List<CCapUDDocument> _lExportedDocs = null;
		
		/// <summary>
		/// Limit filled by the constructor through CExportDS.GetExpFileCountExceedLim. Open
		/// compares the number of .xml files in the export directory with it to set
		/// ExpFileCountExceeds.
		/// </summary>
		private int _nExpFileCountExceedLim = 0;
		/// <summary>
		/// Archive access object, created on the first chain export that needs it and reused for
		/// all later chained documents. Close sets it back to null.
		/// </summary>
		private Archive _arc = null;
		/// <summary>
		/// Placeholder date that stands for "no date": Main rows do not copy a BELEGDATUM,
		/// FAELLIGKEIT or LEISTUNGSDATUM equal to it, so the XML field stays empty.
		/// </summary>
		private DateTime defDateTime = new DateTime(1900, 1, 1);
		/// <summary>
		/// Name of the subfolder below the export directory. Every moved or generated page,
		/// thumbnail, full text, annotation, origin and container file ends up there.
		/// </summary>
		private string _strExpFilesDirName = "Exportfiles";
        /// <summary>
        /// Per-user temp directory from CHelpers.GetUIDTempDir. Combined PDF or TIFF output fetches
        /// its page files into it, and Close tries to delete it.
        /// </summary>
        protected DirectoryInfo _diTempDir = null;
        /// <summary>
        /// Result of the file-count check made in Open. It is reset to false at each Open before
        /// the count is taken.
        /// </summary>
        private bool _bExpFileCountExceeds = false;
		/// <summary>
		/// Opened by Open and held until Close. The XML stream receives the DataSet only in Close.
		/// The .lock file beside it was created with DeleteOnClose, so it exists exactly as long as
		/// _fsLockFile stays open.
		/// </summary>
		private FileStream _fsExporXml = null;
		private FileStream _fsLockFile = null;
		
		/// <summary>
		/// Module the export runs for. When it equals UniarchModul.CAP, ExpDocument forces DEFAULT
		/// output and turns off origins and annotation branding before each document.
		/// </summary>
		internal UniarchModul _modul = default(UniarchModul);
        /// <summary>
        /// Set by the first document whose SBA_ARCHIVAR index entry names a user other than the
        /// current one. From then on that user's short name and name replace the exporting user in
        /// BEARBEITER, in FILES.ERSTELLER and in deep links for the rest of this instance.
        /// </summary>
        private bool _bHasSBA_Archivar = false;
        private string _sSBA_ArchivarKuerzel = null;
        private string _sSBA_ArchivarName = null;


        #region Startup
        /// <summary>
        /// Stores the contexts and options but opens nothing: the directories, lock file and XML
        /// stream are created by Open on the first ExpDocument call. sDir goes to the CExportDS
        /// base constructor, and bOnlyXML and bSetDocState preset the matching properties.
        /// </summary>
        public CExportXMLAllV12(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, bool bOnlyXML, bool bSetDocState) : base(sDir)
		{

			_SystemContext = systemContext;
			_MandantenContext = mandantenContext;
			_UserContext = userContext;
			_externFibu = extFibu;
			_bOnlyXML = bOnlyXML;
            _bSetDocState = bSetDocState;
            // Reads the configured file-count limit into _nExpFileCountExceedLim through an out
            // parameter; Open later compares the number of .xml files against it.
            CExportDS.GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);

            // The origin, branding and output-format settings of the system context appear here
            // only in the log; the matching fields keep their defaults until a caller sets the
            // properties.
            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0} Constructor {1}\tExternFibu: {2}\n\tOnlyXML: {3}\n\tSetDocState: {4}\n\tExportWithOrigins: {5}\n\tExportWithAnnoBranding: {6}\n\tExtDmsUDOutFileFormat: {7}", sMsgKlassenName, Environment.NewLine, (_externFibu != null) ?_externFibu.GetType().ToString() : "keine", bOnlyXML, bSetDocState, _SystemContext.Data.ExtDMSExportWithOrigins, _SystemContext.Data.ExtDmsExportWithAnnoBranding, _SystemContext.Data.ExtDmsUDOutFileFormat));

        }
        #endregion

        #region CexportDS
        /// <summary>
        /// Becomes true in Open when the export directory holds more .xml files than the configured
        /// limit, counting the file just created. For example, with a limit of 100 and 101 files it
        /// is true. Nothing in this class stops exporting because of it.
        /// </summary>
        public bool ExpFileCountExceeds
        {
            get{ return _bExpFileCountExceeds; }
        }
        /// <summary>
        /// Prepares one export run, in this order: the DataSet, the export directory, the user temp
        /// directory, a free XML name, the lock and XML streams, the file-count check, then the
        /// MANDANTEN and BEARBEITER rows. Each failure logs and returns false. Failures after the
        /// streams exist also close them and delete the XML, so no half-opened export is left
        /// behind.
        /// </summary>
        protected override bool Open()
		{

			// A fresh list per run, so Close takes back only documents from this run.
			this._lExportedDocs = new List<CCapUDDocument>();

			if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName +"::Open");

			// Every later cast of _Data to DsXMLExport12 relies on this assignment.
			_Data = new DsXMLExport12();
			if (_Data == null)
			{

				if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " (_Data) == null - [return false]");

				return false;
			}

			// Refuses to export into no directory at all or straight into the drive root spelled
			// c:\, before anything is created on disk.
			if (string.IsNullOrEmpty(_ExportDir) || _ExportDir == @"c:\")
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, sMsgKlassenName + " (_ExportDir leer oder null) oder c:\\  - [return false]");

				return false;
			}

			// The cleaned path is stored back into _ExportDir, so the XML name, Exportfiles and
			// Origins are all built from the normalised form.
			_ExportDir = CHelpers.CleanPath(_ExportDir);

            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " erstelle Export-Verzeichnis: " + _ExportDir);
            // A missing export directory is created here; a failure to create it ends Open with
            // false and no XML file exists yet.
            DirectoryInfo diExportDir = new DirectoryInfo(_ExportDir);
			bool bPathExists = diExportDir.Exists;
			if(!bPathExists)
			{
				try
				{
					diExportDir.Create();
					if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " erstelle Export-Verzeichnis: OK");
				}
				catch (Exception ex)
				{
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, sMsgKlassenName + " Fehler beim Erstellen des Export-Verzeichnises: " + ex.ToString() + " - [return false]");
					return false;
				}
			}											   



			// The temp directory is tied to the user context. If it already exists it is reused as
			// it is.
			string sTempDir = CHelpers.GetUIDTempDir(_UserContext);
            _diTempDir = new DirectoryInfo(sTempDir);
            if (!_diTempDir.Exists)
            {
                try
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " Erstelle (GetUIDTempDir): " + sTempDir);
                    _diTempDir.Create();
                }
                catch (Exception ex)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, sMsgKlassenName + " Fehler (GetUIDTempDir): " + ex.ToString() + " - [return false]");
                    return false;
                }
            }

            // Picks the first free name. If Export.xml exists, Export_0001.xml is tried, then
            // Export_0002.xml and so on. The index is padded to four digits, and beyond 9999 it
            // just grows longer.
            string sFilename = "Export";
            _ExportXmlFileName = String.Format(@"{0}\{1}.xml", _ExportDir, sFilename);

            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " XmlExportFilename: " + _ExportXmlFileName);

            // Reset before each new count, so a value from an earlier run does not carry over.
            _bExpFileCountExceeds = false;
            try
            {
                int nAppendIndex = 0;
                // The check and the later File.Create are separate steps, so the name is free only
                // as of this loop.
                while (File.Exists(_ExportXmlFileName))
                {
                    nAppendIndex++;
                    _ExportXmlFileName = String.Format(@"{0}\{1}_{2}.xml", _ExportDir, sFilename, nAppendIndex.ToString("0000"));
                }
            } 
            catch(Exception ex)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, sMsgKlassenName +" Fehler bei der Existenzprüfung der Xml-Datei " + _ExportXmlFileName + "." + Environment.NewLine + ex.Message + " - [return false]");

                _sLastErrorMessage = string.Format("Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
				return false;
			}

            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, "Resultierender " + sMsgKlassenName + " XmlExportFilename: " + _ExportXmlFileName);

            try
            {
                // The lock file takes the XML name with the extension lock, for example
                // Export_0002.lock, and is created before the XML file. Its 16-byte buffer is
                // irrelevant because nothing is written to it. DeleteOnClose removes it when the
                // stream is closed in Close or in the error paths below.
                _fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, FileOptions.DeleteOnClose);
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " Erzeuge lock File: " + _fsLockFile.Name);
                // File.Create would overwrite an existing file; the loop above chose a name that
                // did not exist, so normally a new empty file is created and held open until Close
                // writes it.
                _fsExporXml   = File.Create(_ExportXmlFileName);
            }
            catch(Exception ex)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, sMsgKlassenName + " Fehler beim Erstellen des lock File: " + ex.ToString() + " - [return false]");

                // If the XML file could not be created, the lock stream is closed, which deletes
                // the lock file, and both fields are cleared.
                _fsExporXml = null;
                if (_fsLockFile != null) _fsLockFile.Close();
                _fsLockFile = null;

                _sLastErrorMessage = string.Format("Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
                return false;
            }

            try
            {
                // The count includes the XML file just created, so the limit is compared with the
                // directory as it stands during this run. A failed count is only logged and leaves
                // ExpFileCountExceeds false.
                int nNoOfFiles = Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0} Anzahl Dateien im Export-Verzeichnisses: {1}", sMsgKlassenName, nNoOfFiles));
                if (nNoOfFiles > _nExpFileCountExceedLim)
                    _bExpFileCountExceeds = true;
            }
            catch(Exception)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, sMsgKlassenName + " Fehler beim Ermitteln der Dateien im Export-Verzeichnis: " + _ExportDir);

            }

            try
			{
                // Everything from here on fills the DataSet. Any exception undoes the streams and
                // the XML file in the catch below.
                DsXMLExport12 ds = (DsXMLExport12)this._Data;
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " Füllen der Mandantendaten...");

                // A short-lived connection used only to look up the client by number, office and
                // the configured Fibu type.
                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    MandantInfo mandant = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, conn);

                    // When the client is not found, a placeholder row with empty strings and zero
                    // numbers is added, but only if an external Fibu is attached; without one the
                    // MANDANTEN table stays empty.
                    if (mandant == null)
                    {
                        if (_externFibu != null)
                        {
                            DsXMLExport12.MANDANTENRow mandRow = ds.MANDANTEN.NewMANDANTENRow();
                            mandRow.MANDANTENNR = _MandantenContext.Data.MandantNr;
                            mandRow.KANZLEI = _MandantenContext.Data.Kanzlei;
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
                            mandRow.LKZ = "";
                            ds.MANDANTEN.AddMANDANTENRow(mandRow);
                        }
                        
                    }
                    else
                    {
                        // Copies the client master data. BETRIEBNR is set to 0 here regardless of
                        // the client record.
                        DsXMLExport12.MANDANTENRow mandRow = ds.MANDANTEN.NewMANDANTENRow();
						mandRow.MANDANTENNR = mandant.MANDANTENNR;
						mandRow.KANZLEI = mandant.KANZLEI;
						mandRow.BETRIEBNR = 0;
						mandRow.BESCHR = mandant.BESCHR;
						mandRow.STEUERNR = mandant.STEUERNR;
						mandRow.USTID = mandant.USTID;
						mandRow.BANKKONTO = mandant.BANKKONTO;
						mandRow.BANKKONTO2 = mandant.BANKKONTO2;
						mandRow.BLZ = mandant.BLZ;
						mandRow.BLZ2 = mandant.BLZ2;
						mandRow.IBAN = mandant.IBAN;
						mandRow.IBAN2 = mandant.IBAN2;
						mandRow.FIRMENBEZ = mandant.FIRMENBEZ;
						mandRow.STRASSE = mandant.STRASSE;
						// PLZ is numeric in the export, so a postcode like "01234" becomes 1234,
						// and a non-numeric one such as "A-1010" leaves PLZ unset. PLZ_AN below
						// always carries the raw text, so no information is lost.
						int nResult = 0;
						if(int.TryParse(mandant.PLZ, out nResult))
							mandRow.PLZ = nResult;
						mandRow.ORT = mandant.ORT;
						mandRow.LAND = mandant.LAND;
						mandRow.TEL1 = mandant.TEL1;
						mandRow.TEL2 = mandant.TEL2;
						mandRow.FAX = mandant.FAX;
						mandRow.EMAIL = mandant.EMAIL;
						mandRow.WEB = mandant.WEB;
						mandRow.POSTFACH = mandant.POSTFACH;
						mandRow.PLZ_AN = mandant.PLZ;
						mandRow.LKZ = mandant.LKZ;
                        mandRow.W_IDNR = mandant.W_IDNR;
                        ds.MANDANTEN.AddMANDANTENRow(mandRow);
					}
                }

                // Runs only after the MANDANTEN row is in the DataSet. Close later reads
                // _mappedMand to rewrite MANDANT and SYS_ARO index values.
                ApplyMapping2Mandant();

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " Füllen der Mandantendaten...OK");
                
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " Füllen der Bearbeiterdaten...");
                
                // Exactly one BEARBEITER row per export. ExpDocument tests for Rows.Count == 1
                // before setting BUCHUNGSZEITRAUM, and Close addresses it as Rows[0].
                DsXMLExport12.BEARBEITERRow bearbeiter = ds.BEARBEITER.NewBEARBEITERRow();

				// The export time is the local time at Open, formatted day.month.year
				// hours:minutes, and not the time of each document.
				bearbeiter.EXPORTIERT_AM = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
				bearbeiter.USER = _UserContext.Data.StrKuerzel;
				bearbeiter.NAME = _UserContext.Data.StrUserName;
				ds.BEARBEITER.AddBEARBEITERRow(bearbeiter);
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + " Füllen der Bearbeiterdaten...OK");
            }
            catch (Exception ex)
			{
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, string.Format("{0} Fehler beim ersten Zugriff auf DsXMLExport.{1} Fehler : {2} - [return false]", sMsgKlassenName, Environment.NewLine, ex));


                _sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, ex.Message);
				if (this._fsExporXml != null)
					this._fsExporXml.Close();
				if (_fsLockFile != null) _fsLockFile.Close();
				_fsLockFile = null;
				try
				{
					File.Delete(_ExportXmlFileName);
				}
				catch (Exception ex1)
				{
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR,  string.Format("{0} Fehler beim Löschen der Export-Datei: {1} {2} Fehler : {3}", sMsgKlassenName, Environment.NewLine, _ExportXmlFileName, ex1));
				}
				return false;
			}

			return true;
		}
	    /// <summary>
	    /// Ends a run. It rewrites client references if a client mapping exists, puts the SBA user
	    /// into BEARBEITER, writes the XML when there are documents, and on a write failure takes
	    /// back the export marks. It then closes the streams, deletes an empty XML, and tries to
	    /// remove the temp directory. The return value is false when the write fails or the temp
	    /// directory cannot be deleted.
	    /// </summary>
	    protected override bool Close()
		{

            bool bResult = true;
			DsXMLExport12 ds = (DsXMLExport12)this._Data;

            // Index values were collected with the original client number. When _mappedMand is
            // set, every MANDANT row gets the mapped number, and a SYS_ARO value of the form
            // MANDANTEN:...:RECHNUNGEN is rebuilt around it.
            if (_mappedMand != null)
            {
                foreach (DsXMLExport12.INDEXRow row in ds.INDEX.Rows)
                {
                    // Name matching is case-insensitive through ToUpper; the prefix and suffix
                    // test on SYS_ARO ignores case under the configured culture.
                    if (row.NAME.ToUpper() == "MANDANT")
                    {
                        row.WERT = _mappedMand.MandantNr.ToString();
                    }
                    else if (row.NAME.ToUpper() == "SYS_ARO" && row.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) && row.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
                    {
                        // The number is padded to eight digits: mapped client 42 gives
                        // "MANDANTEN:00000042:RECHNUNGEN".
                        row.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                    }
                }
            }

            // Once any document named an SBA user, the whole export is signed with that user
            // instead of the one set in Open.
            if (_bHasSBA_Archivar)
            {
                DsXMLExport12.BEARBEITERRow bearbeiter = ds.BEARBEITER.Rows[0] as DsXMLExport12.BEARBEITERRow;
                bearbeiter.USER = _sSBA_ArchivarKuerzel;
                bearbeiter.NAME = _sSBA_ArchivarName;
            }

			try
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::Close{1} Anzahl Heftungen:  {2}", sMsgKlassenName, Environment.NewLine, ds.DOCUMENTS.Rows.Count));

                // An export without documents writes nothing; the finally below then deletes the
                // empty file.
                if (ds.DOCUMENTS.Rows.Count > 0)
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::Close" + Environment.NewLine + " Schreibe XML:  " + _fsExporXml.Name);

                    // WriteSchema puts the DataSet's XSD at the top of the file, so a reader can
                    // rebuild all tables and relations from the XML alone.
                    ds.WriteXml(_fsExporXml,System.Data.XmlWriteMode.WriteSchema);
                }
			}
            catch (Exception ex)
            {
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, string.Format("{0}::Close{1} Fehler beim Schreiben der XML:  {2}{3} Details: {4}", sMsgKlassenName, Environment.NewLine, _fsExporXml, Environment.NewLine, ex));
                this._sLastErrorMessage += ex.Message;
                bResult = false;

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::Close{1} Setze Heftungs-Status : IgnoreSignalLightStateXmlExport: {2}", sMsgKlassenName, Environment.NewLine, _ignoreSignallightStateOnXMLExport));

				if (this._lExportedDocs != null)
				{
					// FIBU mode: FIBU_EXPORTED goes back to NOT_EXPORTED and DMS_FIBU_EXPORTED to
					// DMS_EXPORTED, so only the FIBU part of the mark is removed. Other states
					// stay as they are.
					if (_ignoreSignallightStateOnXMLExport)
					{
                        foreach (CCapUDDocument thumb in _lExportedDocs)
						{
                            if (thumb.ExportStatus == ExportingState.FIBU_EXPORTED)
                            {
                                thumb.ExportStatus = ExportingState.NOT_EXPORTED;
                            }
                            else if (thumb.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                            {
                                thumb.ExportStatus = ExportingState.DMS_EXPORTED;
                            }

                            // The index is reloaded from the database, because ExpDocument saved
                            // it there with the date. It is saved again only when the date key was
                            // actually present.
                            UDDocIndex docIndex = new UDDocIndex(_SystemContext);
                            docIndex.LoadFromDB(thumb.Guid);
                            if (docIndex.IndexFields.ContainsKey("FIBU-Export am"))
                            {
                                docIndex.IndexFields.Remove("FIBU-Export am");
                                docIndex.SaveToDB(_SystemContext);
                            }
						}
					}
                    else
                    {
                        // DMS mode, the mirror image: DMS_EXPORTED goes back to NOT_EXPORTED,
                        // DMS_FIBU_EXPORTED to FIBU_EXPORTED, and "DMS-Export am" is removed from
                        // the stored index.
                        foreach (CCapUDDocument thumb in _lExportedDocs)
						{
                            if (thumb.ExportStatus == ExportingState.DMS_EXPORTED)
                            {
                                thumb.ExportStatus = ExportingState.NOT_EXPORTED;
                            }
                            else if (thumb.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                            {
                                thumb.ExportStatus = ExportingState.FIBU_EXPORTED;
                            }

                            UDDocIndex docIndex = new UDDocIndex(_SystemContext);
                            docIndex.LoadFromDB(thumb.Guid);
                            if (docIndex.IndexFields.ContainsKey("DMS-Export am"))
                            {
                                docIndex.IndexFields.Remove("DMS-Export am");
                                docIndex.SaveToDB(_SystemContext);
                            }
						}
					}
				}
			}
			finally
			{
                _arc = null;
				try
				{

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::Close{1} Heftungs-Anzahl: {2}", sMsgKlassenName, Environment.NewLine, ds.DOCUMENTS.Rows.Count));
					// Closing the XML stream flushes what WriteXml produced; after this the file
					// is complete on disk.
					this._fsExporXml.Close();

					// An empty export leaves no XML file behind.
					if(ds.DOCUMENTS.Rows.Count == 0)
					{
						if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName +"::Close" + Environment.NewLine + " Löschen der Export-Datei: " + _ExportXmlFileName);
						File.Delete(_ExportXmlFileName);
					}
                    this._fsExporXml = null;
                    // Closing the lock stream makes DeleteOnClose remove the .lock file, so the
                    // XML is no longer shown as locked. An exception in this block, for example
                    // from the delete, is only logged.
                    this._fsLockFile.Close();
				}
				catch (Exception ex)
				{
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, string.Format("{0}::Close{1} Löschen der Export-Datei schlug fehl: {2}", sMsgKlassenName, Environment.NewLine, ex));
				}
				if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::Close" + Environment.NewLine + " Löschen des Temporären-Verzeichnises: " + _diTempDir.FullName);
                // DirectoryInfo.Delete without recursion throws for a directory that still holds
                // files. That turns the result of Close to false without stopping anything else.
                if (_diTempDir != null && Directory.Exists(_diTempDir.FullName))
                {
                    try
                    {
                        _diTempDir.Delete();
                    }
                    catch (Exception _ex)
                    {
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, string.Format("{0}::Close{1} Löschen des Temporären-Verzeichnises schlug fehl: {2}", sMsgKlassenName, Environment.NewLine, _ex));
                        bResult = false;
                    }
                }
            }

            return bResult;
        }
        #endregion

        #region ExportDocument
        /// <summary>
        /// Exportiert eine Heftung.
        /// </summary>
        /// <param name="Heftung">Zu exportierende Heftung</param>
        /// <returns>true wenn Export erfolgreich</returns>
        public override bool ExpDocument(CCapUDDocument Heftung)
		{

			// The try has only a finally, which dumps the DataSet to the log. Exceptions not
			// caught by the inner blocks, such as an unknown SBA_ARCHIVAR user, leave ExpDocument
			// and reach the caller.
			try
			{
                bool bAllowExport = true;
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Heftung: " + Heftung.Name);

                // For the CAP module the output is forced to one file per page without origins or
                // branding. The fields are overwritten, so the change lasts for later documents
                // too.
                if (_modul == UniarchModul.CAP)
                {
                    _fileOutType = ExtDmsOutFileType.DEFAULT;
                    _bExportWithOrigins = false;
                    _bExportWithAnnoBranding = false;
                }

                // Decides once whether this is an invoice by its target archive object; invoices
                // get Main, Split and account rows, other documents only index, goods-receipt and
                // file data.
                bool bIsRechnung = CHelpers.IsRechnung(Heftung.ZielARO);

                // With SetDocState on, a document already carrying a DMS export mark is skipped
                // but reported as success. It is not counted in nExportedDocCounter and the export
                // is not opened for it.
                if (_bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
                {
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Export Status: ( (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)");

                    return true;
                }

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} IgnoreSignallightStateOnXMLExport : {2}", sMsgKlassenName, Environment.NewLine, this.IgnoreSignallightStateOnXMLExport));

				// In DMS mode a document whose signal light is not GREEN is skipped in the same
				// silent way: true is returned and nothing is added or counted.
				if (!this.IgnoreSignallightStateOnXMLExport)
				{
					if (Heftung.SignalLightState != ThumbSLightState.GREEN)
					{

						return true;
					}
				}

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.GetAsUDDocument().GetDocIndex()) ");


				// Loads the document index once. Later steps modify this idx, adding DEEP_LINK,
				// the export date or a new invoice number, and copy it into INDEX rows.
				Dralalio.Common.UDDocIndex idx = Heftung.GetAsUDDocumentExt(true).GetDocIndex();

                // The exporting user defaults to the logged-in user and may be replaced by the
                // SBA_ARCHIVAR user below.
                string sExportUser = _UserContext.Data.StrKuerzel;
                string sExportUserName = _UserContext.Data.StrUserName;

                // After an SBA user has been fixed, each later document is signed with that user.
                // Its own SBA_ARCHIVAR entry is removed so it does not appear among the exported
                // index fields.
                if (_bHasSBA_Archivar)
                {
                    sExportUser = _sSBA_ArchivarKuerzel;
                    sExportUserName = _sSBA_ArchivarName;
                    if (idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
                    {
                        idx.IndexFields.Remove("SBA_ARCHIVAR");
                    }

                }
                else
                {
                    // The first document with a non-empty SBA_ARCHIVAR entry naming another user
                    // fixes that user for the whole export. An entry equal to the current user, or
                    // an empty one, only removes the key.
                    if (idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
                    {
                        string sSBA_ArchivarKuerzel = idx.IndexFields["SBA_ARCHIVAR"];
                        if (!string.IsNullOrEmpty(sSBA_ArchivarKuerzel))
                        {
                            sExportUser = sSBA_ArchivarKuerzel;
                            if (sExportUser != _UserContext.Data.StrKuerzel)
                            {
                                // A separate connection is opened just to resolve the user's full
                                // name from the short name found in the index.
                                using (OdbcConnection userConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    userConn.Open();
                                    UserInfo ui = User.GetById(sExportUser, userConn);

                                    if (ui == null)
                                    {
                                        // Neither exception is caught inside ExpDocument. The
                                        // export is not yet open for a first document, and the
                                        // caller receives the exception.
                                        throw new Exception("Benutzerkürzel '" + sExportUser + "' aus 'SBA_ARCHIVAR' - Indexeintrag  existiert nicht im System.");
                                    }

                                    if (ui.Error != null)
                                    {
                                        throw new Exception("Fehler beim Zugriff  auf Benutzer mit dem Kürzel '" + sExportUser + "' aus 'SBA_ARCHIVAR' - Indexeintrag. "+ Environment.NewLine + " " + ui.Error.ErrorMsg);
                                    }

                                    sExportUserName = ui.NAME;
                                }

                                // Kept in fields so later documents and Close use the same user;
                                // for example an entry "AB" makes BEARBEITER.USER "AB" at the end.
                                _sSBA_ArchivarKuerzel = sExportUser;
                                _sSBA_ArchivarName = sExportUserName;
                                _bHasSBA_Archivar = true;

                            }
                        }
                        // Removed in every case where the key exists, so SBA_ARCHIVAR never ends
                        // up as an INDEX row.
                        idx.IndexFields.Remove("SBA_ARCHIVAR");
                    }
                }

                // Lazy opening. The first exported document opens the export, and after a Close in
                // the non-folder case the next document opens a new one.
                if (!this.bIsOpen)
                    this.bIsOpen = this.Open();

				if (!this.bIsOpen)
				{
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " !bIsOpen - [return false]");

					return false;
				}

				// The typed view of _Data. Rows created below stay detached until the commit step
				// after the processing block.
				DsXMLExport12 ds = (DsXMLExport12)this._Data;

				//B-16105734
                //Neu ab 4.9.6.1:
                //BUCHUNGSZEITRAUM wird für ein von Dralalio automatisch erzeugten Stapel auch mit ZBUCHUNGSZEITRAUM gefüllt (conv_sys_bu).

                if (ds.BEARBEITER.Rows.Count == 1 && Heftung.Parent != null && (Heftung.Parent as CFolder) != null)
				{
					CStack csParentStack = null;
					//Ebene Stack
					if ((Heftung.Parent as CFolder).Parent != null)
					{
						// The folder's parent is treated as a CStack; only stacks of module FIBU
						// change BUCHUNGSZEITRAUM.
						csParentStack = (Heftung.Parent as CFolder).Parent as CStack;

						if (csParentStack.Modul == UniarchModul.FIBU)
                        {
                            (ds.BEARBEITER.Rows[0] as DsXMLExport12.BEARBEITERRow).BUCHUNGSZEITRAUM = csParentStack.StrBuPeriode;
                        }
					}
				}

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle neue HeftungsRow");

				// Rows are created with New...Row but only added to the tables at the commit step
				// when bAllowExport is still true. A failure at any point therefore leaves no
				// partial rows of this document in the DataSet.
				DsXMLExport12.DOCUMENTSRow heftung = ds.DOCUMENTS.NewDOCUMENTSRow();
				DsXMLExport12.MainRow mainRow = null;
				List<CSachkonto> lSachKonten = new List<CSachkonto>();
				List<DsXMLExport12.SplitRow> lSplitRows = new List<DsXMLExport12.SplitRow>();
				List<DsXMLExport12.PERSONENKONTENRow> lPafkRows = new List<DsXMLExport12.PERSONENKONTENRow>();
				List<DsXMLExport12.INDEXRow> lIndexRows = new List<DsXMLExport12.INDEXRow>();
                List<DsXMLExport12.EXT_INDEXRow> lExtIndexRows = new List<DsXMLExport12.EXT_INDEXRow>();
                List<DsXMLExport12.FILESRow> lFileRows = new List<DsXMLExport12.FILESRow>();

                // Every file moved or created for this document is recorded here, so the failure
                // branch can delete them again.
                List<string> lExpFilePaths = new List<string>();

				List<DsXMLExport12.WARENEINGANGRow> lWarenEingangRows = new List<DsXMLExport12.WARENEINGANGRow>();
				List<DsXMLExport12.WARENEINGANGRow> lBuWkRows = new List<DsXMLExport12.WARENEINGANGRow>();
				DsXMLExport12.EPCQR_INDEXRow epcqrRow = null;
                List<DsXMLExport12.KOSTENSTELLENAUFTEILUNGENRow> lKostenstellenauftelungRows = new List<DsXMLExport12.KOSTENSTELLENAUFTEILUNGENRow>();

				// HEFT_ID is the document's index UID. LND_NR is the number of documents already
				// committed, so the first document gets 0, the third gets 2.
				heftung.HEFT_ID = idx.DocUID;
				heftung.LND_NR = ds.DOCUMENTS.Rows.Count;
                
                // Declared outside the using so the finally further down can close it after an
                // exception as well.
                OdbcConnection conn = null;
				try
				{

					using (conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
					{
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} IsRechnung : {2}", sMsgKlassenName, Environment.NewLine, bIsRechnung));

                        conn.Open();
                        #region Main 

                        // The Main row carries the invoice header taken from the booking data
                        // attached to the index.
                        if (bIsRechnung)
						{

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Main-Index");

							mainRow = ds.Main.NewMainRow();

                            mainRow.UST_ID = idx.Sys_bu_MainRow.UST_ID;

                            mainRow.BELEGFELD_1 = idx.Sys_bu_MainRow.BELEGFELD1;

                            mainRow.BRUTTO = idx.Sys_bu_MainRow.BRUTTO;

                            // The placeholder date means "no date", so DATUM and FAELLIGKEIT
                            // remain DBNull in the XML instead of showing the placeholder year.
                            if (idx.Sys_bu_MainRow.BELEGDATUM != this.defDateTime)
                                mainRow.DATUM = idx.Sys_bu_MainRow.BELEGDATUM;

                            if (idx.Sys_bu_MainRow.FAELLIGKEIT != this.defDateTime)
                                mainRow.FAELLIGKEIT = idx.Sys_bu_MainRow.FAELLIGKEIT;

                            mainRow.HEFT_ID = Heftung.Guid;

                            // A GKONTO of -1 means no contra account. Any other value is copied
                            // and remembered with its sub-account, so KONTEN and UNTERKONTEN rows
                            // can be written at commit.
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
							// Links the Main row to the still detached DOCUMENTS row; the relation
							// is in place before either row enters its table.
							mainRow.DOCUMENTSRow = heftung;

							mainRow.NETTO = idx.Sys_bu_MainRow.NETTO;
							mainRow.MWST_BETRAG_1 = idx.Sys_bu_MainRow.MWST_BETRAG_1;

							mainRow.SK_PERCENT = idx.Sys_bu_MainRow.SK_PERCENT;
							mainRow.SK_T = idx.Sys_bu_MainRow.SK_T;
							mainRow.SK_SKONTOABZUG = idx.Sys_bu_MainRow.SK_SKONTOABZUG;

                            // Typed DataSet getters throw on DBNull, so each optional source
                            // column is tested with its Is...Null method first and an unset value
                            // stays DBNull in the export.
                            if (!idx.Sys_bu_MainRow.IsSK_FRISTNull ())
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

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName +"::ExpDocument" + Environment.NewLine + " Fülle Main-Index....OK");


                            #endregion


                            #region Split 

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Split-Index");

                            // One Split row per booking split. Each is tied to the Main row and
                            // the document GUID, and split contra accounts are remembered the same
                            // way as the main one.
                            foreach (dSBewegungsDaten.SYS_BU_SPLITRow spl in idx.Sys_bu_SplitDataTable.Rows)
							{
								DsXMLExport12.SplitRow newRow = ds.Split.NewSplitRow();
								newRow.BELEGFELD_2 = spl.BELEGFELD2;
								newRow.BRUTTO = spl.BRUTTO;
								newRow.GKONTO = spl.GKONTO;
								if (spl.GKONTO != -1)
								{
									MerkeSachKonto(_externFibu, spl.GKONTO, spl.UKNR, lSachKonten);
								}
								newRow.HEFT_ID = Heftung.Guid;
								newRow.MainRow = mainRow;
								newRow.MWST = spl.MWST;
								newRow.NETTO = spl.NETTO;
								newRow.SLBU = spl.SL_BU;
								newRow.KOST_1 = spl.KOST1;
								newRow.KOST_2 = spl.KOST2;
								newRow.KOSTMENGE = spl.KOSTMENGE;
								newRow.SPLITNR = spl.SPLITNR;
								newRow.UKNR = spl.UKNR;
								if (!spl.IsBUTEXTNull())
									newRow.TEXT = spl.BUTEXT;
								// A split without BU_SLPIT_GUID gets a new GUID in upper-case
								// 32-digit form without dashes, so every exported split has an
								// identifier.
								if (!spl.IsBU_SLPIT_GUIDNull())
									newRow.BU_SLPIT_GUID = spl.BU_SLPIT_GUID;
								else
									newRow.BU_SLPIT_GUID = System.Guid.NewGuid().ToString("N").ToUpper();
                                
								if (!spl.IsSYS_STRING_01Null())
									newRow.SYS_STRING_01 = spl.SYS_STRING_01;
								if (!spl.IsSYS_STRING_02Null())
									newRow.SYS_STRING_02 = spl.SYS_STRING_02;
								if (!spl.IsSYS_STRING_03Null())
									newRow.SYS_STRING_03 = spl.SYS_STRING_03;
								if (!spl.IsSYS_STRING_04Null())
									newRow.SYS_STRING_04 = spl.SYS_STRING_04;
								if (!spl.IsSYS_STRING_05Null())
									newRow.SYS_STRING_05 = spl.SYS_STRING_05;
								if (!spl.IsSYS_STRING_06Null())
									newRow.SYS_STRING_06 = spl.SYS_STRING_06;
								if (!spl.IsSYS_STRING_07Null())
									newRow.SYS_STRING_07 = spl.SYS_STRING_07;
								if (!spl.IsSYS_STRING_08Null())
									newRow.SYS_STRING_08 = spl.SYS_STRING_08;
								if (!spl.IsSYS_STRING_09Null())
									newRow.SYS_STRING_09 = spl.SYS_STRING_09;
								if (!spl.IsSYS_STRING_10Null())
									newRow.SYS_STRING_10 = spl.SYS_STRING_10;

								if (!spl.IsSYS_DATUM_01Null())
									newRow.SYS_DATUM_01 = spl.SYS_DATUM_01;
								if (!spl.IsSYS_DATUM_02Null())
									newRow.SYS_DATUM_02 = spl.SYS_DATUM_02;
								if (!spl.IsSYS_DATUM_03Null())
									newRow.SYS_DATUM_03 = spl.SYS_DATUM_03;
								if (!spl.IsSYS_DATUM_04Null())
									newRow.SYS_DATUM_04 = spl.SYS_DATUM_04;
								if (!spl.IsSYS_DATUM_05Null())
									newRow.SYS_DATUM_05 = spl.SYS_DATUM_05;

								if (!spl.IsWF_IDNull())
									newRow.WF_ID = spl.WF_ID;
								if (!spl.IsKUERZELNull())
									newRow.KUERZEL = spl.KUERZEL;
								if (!spl.IsERSTELLTNull())
									newRow.ERSTELLT = spl.ERSTELLT;
								if (!spl.IsPOSNull())
									newRow.POS = spl.POS;

                                lSplitRows.Add(newRow);
                            }

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Split-Index....OK");

                            #endregion


                            #region PersonenKonto 

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Personenkonten");
							// The booking account is first looked up as a personal account. If one
							// or more matches are found they become PERSONENKONTEN rows; otherwise
							// a positive KONTO is remembered as a general ledger account instead.
							DsXMLExport12.PERSONENKONTENRow[] rows = GetLieferantenRows(_externFibu, ds, idx.Sys_bu_MainRow.KONTO);
							if (rows.Length > 0)
							{
								lPafkRows.AddRange(rows);
							}
							else
							{
								if (idx.Sys_bu_MainRow.KONTO > 0)
								{
									MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.KONTO, -1, lSachKonten);
								}
							}
                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Personenkonten.....OK");

                            #endregion

                        }

                        #region Wareneingang
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Wareneingang");

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} Lieferschein: {2}", sMsgKlassenName, Environment.NewLine, CHelpers.IsLieferschein(Heftung.ZielARO)));

						// Goods-receipt rows from the Wawi tables are read only for delivery
						// notes. Each becomes a WARENEINGANG row whose WE_SCHEIN_NR comes from the
						// index field "Lieferscheinnummer".
						if (CHelpers.IsLieferschein(Heftung.ZielARO))
						{
							WareneingangInfo[] waWes = Wareneingang.GetAllByHeftID(Heftung.Guid, conn);

							if (waWes != null)
							{
								if (waWes.Length > 0)

									foreach (WareneingangInfo waWe in waWes)
									{
										DsXMLExport12.WARENEINGANGRow wNewRow = ds.WARENEINGANG.NewWARENEINGANGRow();
										wNewRow.DOCUMENTSRow = heftung;
										wNewRow.ID_BU_WK = waWe.WK_ID;

										wNewRow.EINLESE_DATUM = waWe.EINLESE_DATUM;
										wNewRow.INT_ARTIKEL_NR = waWe.INT_ARTIKEL_NR;
										wNewRow.INT_ARTIKEL_BEZ = waWe.INT_ARTIKEL_BEZ;
										wNewRow.MENGE = waWe.MENGE;
										wNewRow.MENGE_ART = waWe.MENGE_ART;
										wNewRow.NETTO_PREIS = waWe.NETTO_PREIS;
										wNewRow.BRUTTO_PREIS = waWe.BRUTTO_PREIS;
										wNewRow.MWST = waWe.MWST;
										wNewRow.EAN = waWe.EAN;
										wNewRow.PZN = waWe.PZN;
										wNewRow.EXT_ARTIKEL_NR = waWe.EXT_ARTIKEL_NR;
										wNewRow.EXT_ARTIKEL_BEZ = waWe.EXT_ARTIKEL_BEZ;
										// The IDENT columns are copied only when not null, so
										// missing identifiers stay DBNull rather than becoming
										// empty strings.
										if (waWe.IDENT1 != null)
											wNewRow.IDENT1 = waWe.IDENT1;
										if (waWe.IDENT2 != null)
											wNewRow.IDENT2 = waWe.IDENT2;
										if (waWe.IDENT3 != null)
											wNewRow.IDENT3 = waWe.IDENT3;
										if (waWe.IDENT4 != null)
											wNewRow.IDENT4 = waWe.IDENT4;
										if (waWe.IDENT5 != null)
											wNewRow.IDENT5 = waWe.IDENT5;
										if (waWe.IDENT6 != null)
											wNewRow.IDENT6 = waWe.IDENT6;
										if (waWe.IDENT7 != null)
											wNewRow.IDENT7 = waWe.IDENT7;
										if (waWe.IDENT8 != null)
											wNewRow.IDENT8 = waWe.IDENT8;
										if (waWe.IDENT9 != null)
											wNewRow.IDENT9 = waWe.IDENT9;
										wNewRow.BESTELL_DATUM = waWe.BESTELL_DATUM;
										wNewRow.BESTELLER = waWe.BESTELLER;

										wNewRow.LIEF_HEFT_ID = waWe.LIEF_HEFT_ID;
										wNewRow.INT_LIEFERANT = waWe.INT_LIEFERANT;
										wNewRow.EXT_LIEFERANT = waWe.EXT_LIEFERANT;
										wNewRow.WE_DATUM = waWe.WE_DATUM;
										if (CHelpers.IsLieferschein(Heftung.ZielARO))
											wNewRow.WE_SCHEIN_NR = idx.GetIndexField("Lieferscheinnummer");
										else
											wNewRow.WE_SCHEIN_NR = "";

										lWarenEingangRows.Add(wNewRow);
									}
							}

						}

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Wareneingang....OK");
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " SYS_BU_WK");

						// BuWk rows are read for every document type and go into the same
						// WARENEINGANG table as the rows above. In addition they carry correction
						// values, totals, reasons and an account suggestion.
						BuWkInfo[] buWks = BuWk.GetByHeftID(Heftung.Guid, conn);
						if (buWks != null)
						{

							if (buWks.Length > 0)
								foreach (BuWkInfo buWk in buWks)
								{
									DsXMLExport12.WARENEINGANGRow buNewRow = ds.WARENEINGANG.NewWARENEINGANGRow();
									buNewRow.DOCUMENTSRow = heftung;
									buNewRow.ID_BU_WK = buWk.ID_BU_WK;

									buNewRow.EINLESE_DATUM = buWk.EINLESE_DATUM;
									buNewRow.INT_ARTIKEL_NR = buWk.INT_ARTIKEL_NR;
									buNewRow.INT_ARTIKEL_BEZ = buWk.INT_ARTIKEL_BEZ;
									buNewRow.MENGE = buWk.MENGE;
									buNewRow.MENGE_ART = buWk.MENGE_ART;
									buNewRow.NETTO_PREIS = buWk.NETTO_PREIS;
									buNewRow.BRUTTO_PREIS = buWk.BRUTTO_PREIS;
									buNewRow.MWST = buWk.MWST;
									buNewRow.EAN = buWk.EAN;
									buNewRow.PZN = buWk.PZN;
									buNewRow.EXT_ARTIKEL_NR = buWk.EXT_ARTIKEL_NR;
									buNewRow.EXT_ARTIKEL_BEZ = buWk.EXT_ARTIKEL_BEZ;
									if (buWk.IDENT1 != null)
										buNewRow.IDENT1 = buWk.IDENT1;
									if (buWk.IDENT2 != null)
										buNewRow.IDENT2 = buWk.IDENT2;
									if (buWk.IDENT3 != null)
										buNewRow.IDENT3 = buWk.IDENT3;
									if (buWk.IDENT4 != null)
										buNewRow.IDENT4 = buWk.IDENT4;
									if (buWk.IDENT5 != null)
										buNewRow.IDENT5 = buWk.IDENT5;
									if (buWk.IDENT6 != null)
										buNewRow.IDENT6 = buWk.IDENT6;
									if (buWk.IDENT7 != null)
										buNewRow.IDENT7 = buWk.IDENT7;
									if (buWk.IDENT8 != null)
										buNewRow.IDENT8 = buWk.IDENT8;
									if (buWk.IDENT9 != null)
										buNewRow.IDENT9 = buWk.IDENT9;
									buNewRow.BESTELL_DATUM = buWk.BESTELL_DATUM;
									buNewRow.BESTELLER = buWk.BESTELLER;

									buNewRow.LIEF_HEFT_ID = buWk.LIEF_HEFT_ID;

									buNewRow.INT_LIEFERANT = buWk.INT_LIEFERANT;
									buNewRow.EXT_LIEFERANT = buWk.EXT_LIEFERANT;
									buNewRow.WE_DATUM = buWk.WE_DATUM;
									// The correction and total columns are nullable in the source.
									// They are set only when a value exists and are converted to
									// double for the DataSet column.
									if (buWk.KORREKTUR_MENGE.HasValue)
									{
										buNewRow.KORREKTUR_MENGE = Convert.ToDouble(buWk.KORREKTUR_MENGE);
									}
									if (buWk.KORREKTUR_BRUTTO_PREIS.HasValue)
									{
										buNewRow.KORREKTUR_BRUTTO_PREIS = Convert.ToDouble(buWk.KORREKTUR_BRUTTO_PREIS);
									}
									if (buWk.KORREKTUR_NETTO_PREIS.HasValue)
									{
										buNewRow.KORREKTUR_NETTO_PREIS = Convert.ToDouble(buWk.KORREKTUR_NETTO_PREIS);
									}
									if (buWk.KORREKTUR_MWST.HasValue)
									{
										buNewRow.KORREKTUR_MWST = Convert.ToDouble(buWk.KORREKTUR_MWST);
									}
									buNewRow.MENGE_KORREKTUR_GRUND = buWk.MENGE_KORREKTUR_GRUND;
									buNewRow.PREIS_KORREKTUR_GRUND = buWk.PREIS_KORREKTUR_GRUND;
									buNewRow.MENGE_KORREKTUR_TEXT = buWk.MENGE_KORREKTUR_TEXT;
									buNewRow.PREIS_KORREKTUR_TEXT = buWk.PREIS_KORREKTUR_TEXT;

									buNewRow.KORREKTUR_MENGE_ART = buWk.KORREKTUR_MENGE_ART;


									if (buWk.BRUTTO_PREIS_GESAMT.HasValue)
									{
										buNewRow.BRUTTO_PREIS_GESAMT = Convert.ToDouble(buWk.BRUTTO_PREIS_GESAMT);
									}
									if (buWk.NETTO_PREIS_GESAMT.HasValue)
									{
										buNewRow.NETTO_PREIS_GESAMT = Convert.ToDouble(buWk.NETTO_PREIS_GESAMT);
									}
									if (buWk.KORREKTUR_BRUTTO_PREIS_GESAMT.HasValue)
									{
										buNewRow.KORREKTUR_BRUTTO_PREIS_GESAMT = Convert.ToDouble(buWk.KORREKTUR_BRUTTO_PREIS_GESAMT);
									}
									if (buWk.KORREKTUR_NETTO_PREIS_GESAMT.HasValue)
									{
										buNewRow.KORREKTUR_NETTO_PREIS_GESAMT = Convert.ToDouble(buWk.KORREKTUR_NETTO_PREIS_GESAMT);
									}
									buNewRow.KONTENVORSCHLAG = buWk.KONTENVORSCHLAG;
									buNewRow.WE_SCHEIN_NR = buWk.WE_SCHEIN_NR;
									lBuWkRows.Add(buNewRow);
								}
						}
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " SYS_BU_WK....OK");

                        #endregion


                        #region Eindeutige RNR generieren und im DMS ändern
                        //B-16105734
                        if (idx.UpdateBelegNr(_MandantenContext, conn))
							idx.SaveToDB(_SystemContext, Heftung.Guid);

                        #endregion


                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Generiere DeepLinks");

                        // Deep links are made only when DeepLinkModeByExport is above zero and a
                        // web host is configured. The document has to be archived for the link to
                        // refer to its ArchivID.
                        if (_SystemContext.Data.DeepLinkModeByExport > 0 && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
                        {
                            try
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....");

                                // Message boxes are suppressed while the document is archived, and
                                // the previous setting is restored afterwards on the normal path.
                                bool bSuppressedMsgBox = Heftung.SuppressMessageBox;
                                Heftung.SuppressMessageBox = true;
                                bool bArchivingIsPositive = true;
                                // If the document was not archived in this run, an ARCHIVED status
                                // is first set to NOT_ARCHIVED, then ArchivierenIntern is called.
                                // Only an OK result counts as success.
                                if (!Heftung.JustAchived)
                                {
                                    if (Heftung.ArchivStatus == ArchivingState.ARCHIVED)
                                        Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;

                                    bArchivingIsPositive = Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
                                }

                                if (bArchivingIsPositive)
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) 
                                    { 
                                        LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....OK"); 
                                        LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Heftung.ArchivId: " + Heftung.ArchivID); 
                                    }

                                    if (!string.IsNullOrEmpty(Heftung.ArchivID))
                                    {
                                        DeepLinkInfo dlInfo = new DeepLinkInfo();
                                        dlInfo.Hostname = _SystemContext.Data.UAWebHostUri;
                                        dlInfo.IssuedFrom = sExportUser;

                                        // The mode is read through the client context's system
                                        // context, whereas the gate above reads _SystemContext.
                                        // Mode 1 issues the link to "GAST", any other positive
                                        // mode to "HAS_ARC_FOLDER_RIGHT".
                                        if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
                                            dlInfo.IssuedTo = "GAST";
                                        else
                                            dlInfo.IssuedTo = "HAS_ARC_FOLDER_RIGHT";

                                        dlInfo.ValidFrom = DateTime.Now;
                                        dlInfo.DocUID = Heftung.ArchivID;
                                        dlInfo.PublishUID = System.Guid.NewGuid().ToString("N").ToUpper();
                                        dlInfo.Source = DL_DOC_SOURCE.ARCHIVE;
                                        dlInfo.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;
                                        DeepLinkMng.SavePublishDeepLinkToDB(dlInfo, conn);
                                        // The link is the host followed by /PDV?PID= and the new
                                        // publish UID. It is stored in the database and added to
                                        // idx as DEEP_LINK before the index rows are copied, so it
                                        // is exported with them.
                                        string sValue = dlInfo.Hostname + "/PDV?PID=" + dlInfo.PublishUID;
                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " DeepLink zum Index hinzufügen: " + sValue);
                                        idx.SetIndexField("DEEP_LINK", sValue);
                                    }
                                }
                                else
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....Schlug fehl");
                                }

                                Heftung.SuppressMessageBox = bSuppressedMsgBox;
                            }
                            catch
                            {
                                // A deep-link failure is swallowed here: the document is still
                                // exported, and only the error text grows by a note.
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Generiere DeepLinks..... Fehler");
                                this._sLastErrorMessage += "Der Deep-Link konnte nicht erzeugt werden.";
                            }
                        }


                        #region Standard-Index- Start 
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Index füllen Anzahl Index-Feldern: {2}", sMsgKlassenName, Environment.NewLine, idx.IndexFields.Count));
                        // One INDEX row per index field, in dictionary order, including fields
                        // added or changed above, such as DEEP_LINK or an updated receipt number.
                        foreach (KeyValuePair<string, string> kvp in idx.IndexFields)
						{
							DsXMLExport12.INDEXRow newRow = ds.INDEX.NewINDEXRow();
							newRow.DOCUMENTSRow = heftung;
							newRow.NAME = kvp.Key;
							newRow.WERT = kvp.Value;
							lIndexRows.Add(newRow);
                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD " + kvp.Key + " : " + kvp.Value);
                        }

                        #endregion


                        #region Exterer Index: Start 
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Externen Index laden.");

                        // The external index is loaded from the capture side for this document
                        // GUID, and each entry becomes an EXT_INDEX row.
                        Dralalio.UACommon.ExternDocIndex extIdx = new Dralalio.UACommon.ExternDocIndex(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid, DOC_SOURCE.CAPTURE);
                        extIdx.Load();

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Externen Index füllen Anzahl Index-Feldern: {2}", sMsgKlassenName, Environment.NewLine, idx.IndexFields.Count));

                        foreach (KeyValuePair<string, string> kvp in extIdx.ExternIndex)
                        {
                            DsXMLExport12.EXT_INDEXRow newRow = ds.EXT_INDEX.NewEXT_INDEXRow();
                            newRow.DOCUMENTSRow = heftung;
                            newRow.NAME = kvp.Key;
                            newRow.WERT = kvp.Value;
                            lExtIndexRows.Add(newRow);
                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD " + kvp.Key + " : " + kvp.Value);
                        }
                        #endregion

                        #region EPC-QR-Idx 
               
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " ECPQR Index laden.");
                        // At most one EPCQR_INDEX row per document. It is created only when the QR
                        // index loads and returns data, and its eleven fields are copied one to
                        // one.
                        UDDocEPCQRIndex epcqIdx = new UDDocEPCQRIndex(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid);
                        if (epcqIdx.Load())
						{
							UDDocEPCQRInfo epcqInfo = epcqIdx.GetInfoData();
							if(epcqInfo != null)
							{
								epcqrRow = ds.EPCQR_INDEX.NewEPCQR_INDEXRow();
	
								epcqrRow.DOCUMENTSRow = heftung;
								epcqrRow.Z01 = epcqInfo.Z01;
								epcqrRow.Z02 = epcqInfo.Z02;
								epcqrRow.Z03 = epcqInfo.Z03;
								epcqrRow.Z04 = epcqInfo.Z04;
								epcqrRow.Z05 = epcqInfo.Z05;
								epcqrRow.Z06 = epcqInfo.Z06;
								epcqrRow.Z07 = epcqInfo.Z07;
								epcqrRow.Z08 = epcqInfo.Z08;
								epcqrRow.Z09 = epcqInfo.Z09;
								epcqrRow.Z10 = epcqInfo.Z10;
                                epcqrRow.Z11 = epcqInfo.Z11;
                            }
                        }
						
                        #endregion

                        #region Kostenstelle: Start 

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " KostenstellenAufteilung Index laden.");

                        // One KOSTENSTELLENAUFTEILUNGEN row per stored cost-centre split. When
                        // loading fails this is only logged and the document is still exported
                        // without them.
                        var kostenstellenIndex = new KostenstellenaufteilungCollection(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid);
						if (kostenstellenIndex.Load())
						{
							foreach(KostenstellenaufteilungInfo kostenstellenInfo in kostenstellenIndex.GetInfoData())
							{
								DsXMLExport12.KOSTENSTELLENAUFTEILUNGENRow kostenstellenRow = ds.KOSTENSTELLENAUFTEILUNGEN.NewKOSTENSTELLENAUFTEILUNGENRow();
								kostenstellenRow.DOCUMENTSRow = heftung;
								kostenstellenRow.BU_ID_ART = kostenstellenInfo.BU_ID_ART;
								kostenstellenRow.BU_ID = kostenstellenInfo.BU_ID;
								kostenstellenRow.KOST_ART = kostenstellenInfo.KOST_ART;
								kostenstellenRow.KOST_NR = kostenstellenInfo.KOST_NR;
								kostenstellenRow.KOST_BEZ = kostenstellenInfo.KOST_BEZ;
								kostenstellenRow.BETRAG = kostenstellenInfo.BETRAG;
								kostenstellenRow.PROZENT = kostenstellenInfo.PROZENT;
								kostenstellenRow.MENGE = kostenstellenInfo.MENGE;
								kostenstellenRow.KUERZEL = kostenstellenInfo.KUERZEL;
								kostenstellenRow.ERSTELLT = kostenstellenInfo.ERSTELLT;
				
								lKostenstellenauftelungRows.Add(kostenstellenRow); 

							}							
						}
                        else
                        {
                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " KostenstellenAufteilung Index wurde nicht geladen.");

                        }
                        #endregion


                        #region Export Container/Pages

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} Einstellung OnlyXML: {2}", sMsgKlassenName, Environment.NewLine, _bOnlyXML));
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Dateien füllen ....");

                        // The file part runs only when OnlyXML is off; otherwise lFileRows stays
                        // empty and the document goes out with its index data alone.
                        if (!_bOnlyXML)
                        {

                            // Scratch directory for building container files with burned
                            // annotations; it is removed at the end of the file part.
                            string tmpPathCont = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
                            try
                            {
                                // If it cannot be created, ExpDocument returns false at once,
                                // before any file has been moved. The collected rows are dropped,
                                // and the export stays open for the next document.
                                Directory.CreateDirectory(tmpPathCont);
                            }
                            catch (Exception)
                            {
                                this._sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", tmpPathCont);
                                return false;
                            }

                            // Exportfiles is created on demand; Directory.CreateDirectory does
                            // nothing if it already exists.
                            string sSubDir = string.Format("{0}\\{1}", _ExportDir, _strExpFilesDirName);
                            Directory.CreateDirectory(sSubDir);

                            // Pages with an ORGINAL reference. The count decides whether the
                            // Origins subfolder is needed.
                            CPage[] exportedOrigins = Heftung.ItemCollection.Cast<CPage>().Where(c => !string.IsNullOrWhiteSpace(c.Data.ORGINAL)).ToArray();
                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} Anzahl Originale: {2} - Export mit Originalen: {3}", sMsgKlassenName, Environment.NewLine, exportedOrigins.Length, _bExportWithOrigins));

                            string sExportOriginalsPath = string.Empty;

                            // The Origins path stays empty unless origins are exported and at
                            // least one page has one.
                            if (exportedOrigins.Length > 0 && _bExportWithOrigins)
                            {
                                sExportOriginalsPath = Path.Combine(_ExportDir, _strExpFilesDirName, "Origins");
                                if (!Directory.Exists(sExportOriginalsPath))
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle AusgabeVerzeichnis der Originale: " + sExportOriginalsPath);
                                    Directory.CreateDirectory(sExportOriginalsPath);
                                }
                            }

                            // If the first page is an XML file that CHelpers recognises as an
                            // XRechnung type, the document takes the per-page path even when PDF
                            // or TIFF output is configured. The XML is then exported as it is
                            // instead of being rendered into a combined file.
                            bool bIsXInvoiceXml = false;
                            if (Heftung.ItemCollection.Count > 0 && (Heftung.ItemCollection[0] as CPage).DocFile != null)
                            {
                                if ((Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
                                {
                                    bIsXInvoiceXml = (CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != CHelpers.XRECHNUNG_TYPE.UNKNOWN);
                                }
                            }

                            // Per-page output is used for DEFAULT, for documents without pages,
                            // which then add no FILES rows, and for recognised XRechnung XML. A
                            // configured type other than PDF or MULTI_TIFF reaching the final else
                            // makes the document fail.
                            if ((_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0) | bIsXInvoiceXml)
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0)");

                                foreach (CPage page in Heftung.ItemCollection)
                                {
                                    // The PAGE_UNION view is needed only for the annotation
                                    // branding step below.
                                    PAGE_UNION pUnion = page.GetAs_PAGE_UNION();

                                    DsXMLExport12.FILESRow newRow = ds.FILES.NewFILESRow();
                                    newRow.SYS_ID = page.DocFile.Data.SYS_ID;
                                    newRow.DOCUMENTSRow = heftung;
                                    newRow.ART = (int)DOK_ART.DOC;
                                    newRow.MD5 = page.DocFile.Data.MD5;
                                    newRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                    newRow.FILESIZE = page.DocFile.Data.FILESIZE;
                                    newRow.ERSTELLER = sExportUser;
                                    newRow.SEITENNR = page.Data.POS;

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge DocFile hinzu: " + page.DocFile.Data.SYS_ID);

                                    // The page file is fetched into Exportfiles and then renamed
                                    // to an upper-case GUID with its original extension, for
                                    // example page.tif becoming a 32-digit GUID name ending in
                                    // .tif. This keeps names unique across documents.
                                    FileInfo docFileInfo = page.DocFile.GetFile(sSubDir);

                                    string sDocFileExtension = docFileInfo.Extension;
                                    string sDocFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                    string sDocFilePath = Path.Combine(sSubDir, sDocFileName + sDocFileExtension);

                                    docFileInfo.MoveTo(sDocFilePath);
                                    if (docFileInfo != null)
                                    {
                                        newRow.DATEINAME = docFileInfo.FullName;
                                        lExpFilePaths.Add(docFileInfo.FullName);
                                        lFileRows.Add(newRow);
                                    }
                                    else
                                    {

                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} (fiDoc == null) bAllowExport: {2}", sMsgKlassenName,Environment.NewLine, bAllowExport));

                                        bAllowExport = false;
                                        break;
                                    }

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Export mit Annotations: {2}", sMsgKlassenName, Environment.NewLine, _bExportWithAnnoBranding));

                                    // Burned annotations apply only to picture pages. The result
                                    // is an extra TIF named by a GUID that also serves as its
                                    // SYS_ID. A failure throws, which fails the whole document
                                    // through the catch below.
                                    if (_bExportWithAnnoBranding && CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                                    {
                                        string sFilename = System.Guid.NewGuid().ToString("N").ToUpper();
                                        string sFile = Path.Combine(sSubDir, sFilename);
                                        string sTargetFile = Path.ChangeExtension(sFile, "TIF");

                                        EXPORT_FILE_INFO fileInfo;
                                        SINGLE_FILE_FORMAT? outFormat = SINGLE_FILE_FORMAT.TIF;
                                        if (this.CreateViewExportFile(pUnion, DOK_ART.DOC_ANN_BRANDING_VIEW, sTargetFile, outFormat.Value, out fileInfo, Heftung.SystemContext))
                                        {
                                            newRow = ds.FILES.NewFILESRow();
                                            newRow.SYS_ID = sFilename;
                                            newRow.DOCUMENTSRow = heftung;
                                            newRow.ART = (int)DOK_ART.DOC_ANN_BRANDING_VIEW;
                                            newRow.MD5 = fileInfo.MD5;
                                            newRow.ERSTELLT = fileInfo.ERSTELLT;
                                            newRow.FILESIZE = fileInfo.FILESIZE;
                                            newRow.ERSTELLER = sExportUser;
                                            newRow.SEITENNR = page.Data.POS;
                                            newRow.DATEINAME = sTargetFile;
                                            lExpFilePaths.Add(sTargetFile);

                                            lFileRows.Add(newRow);
                                        }
                                        else
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                            throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                        }
                                    }

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Thumbs....");

                                    // A thumbnail is exported only when the page has one with a
                                    // SYS_ID and a file name; otherwise the page simply has no
                                    // THUMB row. Full text and annotation files below follow the
                                    // same rule.
                                    if (page.ThumbFile != null && !string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
                                    {
                                        newRow = ds.FILES.NewFILESRow();
                                        newRow.SYS_ID = page.ThumbFile.Data.SYS_ID;
                                        newRow.DOCUMENTSRow = heftung;
                                        newRow.ART = (int)DOK_ART.THUMB;
                                        newRow.MD5 = page.ThumbFile.Data.MD5;
                                        newRow.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
                                        newRow.FILESIZE = page.ThumbFile.Data.FILESIZE;
                                        newRow.ERSTELLER = sExportUser;
                                        newRow.SEITENNR = page.Data.POS;

                                        FileInfo thumbFileInfo = page.ThumbFile.GetFile(sSubDir);

                                        sDocFileExtension = thumbFileInfo.Extension;
                                        sDocFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                        sDocFilePath = Path.Combine(sSubDir, sDocFileName + sDocFileExtension);

                                        thumbFileInfo.MoveTo(sDocFilePath);
                                        if (thumbFileInfo != null)
                                        {
                                            newRow.DATEINAME = thumbFileInfo.FullName;
                                            lExpFilePaths.Add(thumbFileInfo.FullName);
                                            lFileRows.Add(newRow);
                                        }
                                        else
                                        {

                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} (page.ThumbFile == null) bAllowExport: {2}", sMsgKlassenName,Environment.NewLine, bAllowExport));

                                            bAllowExport = false;
                                            break;
                                        }
                                    }

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Volltext....");

                                    if (page.FullTextFile != null && !string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
                                    {
                                        newRow = ds.FILES.NewFILESRow();
                                        newRow.SYS_ID = page.FullTextFile.Data.SYS_ID;
                                        newRow.DOCUMENTSRow = heftung;
                                        newRow.ART = (int)DOK_ART.FULLTEXT;
                                        newRow.MD5 = page.FullTextFile.Data.MD5;
                                        newRow.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                                        newRow.FILESIZE = page.FullTextFile.Data.FILESIZE;
                                        newRow.ERSTELLER = sExportUser;
                                        newRow.SEITENNR = page.Data.POS;

                                        FileInfo fullTextFileInfo = page.FullTextFile.GetFile(sSubDir);

                                        sDocFileExtension = fullTextFileInfo.Extension;
                                        sDocFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                        sDocFilePath = Path.Combine(sSubDir, sDocFileName + sDocFileExtension);

                                        fullTextFileInfo.MoveTo(sDocFilePath);
                                        if (fullTextFileInfo != null)
                                        {
                                            newRow.DATEINAME = fullTextFileInfo.FullName;
                                            lExpFilePaths.Add(fullTextFileInfo.FullName);
                                            lFileRows.Add(newRow);
                                        }
                                        else
                                        {

                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} (page.FullTextFile == null) bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));

                                            bAllowExport = false;
                                            break;
                                        }
                                    }

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Anmerkungen....");

                                    if (page.AnnoFile != null && !string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
                                    {
                                        newRow = ds.FILES.NewFILESRow();
                                        newRow.SYS_ID = page.AnnoFile.Data.SYS_ID;
                                        newRow.DOCUMENTSRow = heftung;
                                        newRow.ART = (int)DOK_ART.ANNO;
                                        newRow.MD5 = page.AnnoFile.Data.MD5;
                                        newRow.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                                        newRow.FILESIZE = page.AnnoFile.Data.FILESIZE;
                                        newRow.ERSTELLER = sExportUser;
                                        newRow.SEITENNR = page.Data.POS;

                                        FileInfo annoFileInfo = page.AnnoFile.GetFile(sSubDir);

                                        sDocFileExtension = annoFileInfo.Extension;
                                        sDocFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                        sDocFilePath = Path.Combine(sSubDir, sDocFileName + sDocFileExtension);

                                        annoFileInfo.MoveTo(sDocFilePath);
                                        if (annoFileInfo != null)
                                        {
                                            newRow.DATEINAME = annoFileInfo.FullName;
                                            lExpFilePaths.Add(annoFileInfo.FullName);
                                            lFileRows.Add(newRow);
                                        }
                                        else
                                        {

                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} (page.AnnoFile == null) bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));

                                            bAllowExport = false;
                                            break;
                                        }
                                    }

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Originale....");

                                    // Origin files are resolved through CSysOrigin from the page's
                                    // ORGINAL reference and moved, not copied, into the Origins
                                    // folder. They are named by their new lower-case SYS_ID and
                                    // listed with ERSTELLER "SU" and the creation time of the page
                                    // file.
                                    if (_bExportWithOrigins)
                                    {
                                        if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                        {

                                            // The FileInfo constructor only rejects malformed
                                            // paths. A missing origin file surfaces at the latest
                                            // when Length is read, and that exception fails the
                                            // document in the catch below.
                                            var fileServiceFileClient = new CSysOrigin(null);
                                            string originalFilePath = fileServiceFileClient.GetOriginFilePath(page.Data.ORGINAL);

                                            FileInfo originFileInfo = null;

                                            try
                                            {
                                                originFileInfo = new FileInfo(originalFilePath);
                                            }
                                            catch (Exception)
                                            {
                                                bAllowExport = false;
                                                break;
                                            }

                                            newRow = ds.FILES.NewFILESRow();
                                            newRow.SYS_ID = System.Guid.NewGuid().ToString("N");
                                            newRow.DOCUMENTSRow = heftung;
                                            newRow.ART = (int)DOK_ART.ORIGIN;
                                            // The hash is computed from the origin file before it
                                            // is moved; the move does not change the content.
                                            newRow.MD5 = CHelpers.ComputeHash(originFileInfo.FullName);
                                            newRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                            newRow.FILESIZE = originFileInfo.Length;
                                            newRow.ERSTELLER = "SU";
                                            newRow.SEITENNR = page.Data.POS;

                                            sDocFileExtension = originFileInfo.Extension;
                                            sDocFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                            sDocFilePath = Path.Combine(sExportOriginalsPath, newRow.SYS_ID + sDocFileExtension);

                                            originFileInfo.MoveTo(sDocFilePath);
                                            if (originFileInfo != null)
                                            {
                                                newRow.DATEINAME = originFileInfo.FullName;
                                                lExpFilePaths.Add(originFileInfo.FullName);
                                                lFileRows.Add(newRow);
                                            }
                                            else
                                            {
                                                bAllowExport = false;
                                                break;
                                            }
                                            // Clean is called after the move of each origin file;
                                            // when the loop leaves through break, it is not
                                            // reached for that page.
                                            fileServiceFileClient.Clean();

                                        }
                                    }

                                }
                            }
                            else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)");


                                // Combined output: the pages are collected in order, their files
                                // are fetched into the user temp directory, and afterwards all of
                                // them are merged into one PDF or multi-page TIFF.
                                List<PAGE_UNION> tPages = new List<PAGE_UNION>();
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} Anzahl Dokumante in der Heftung: {2}", sMsgKlassenName, Environment.NewLine, Heftung.ItemCollection.Count));

                                //DateiPfade der Heftung gesammelt für Multitiff-Erstellung
                                string[] arFiles = new string[Heftung.ItemCollection.Count];


                                // arFiles keeps page order by index, so the combined file has the
                                // pages in ItemCollection order; a page without a file stops the
                                // loop and fails the document.
                                for (int pgNr = 0; pgNr < Heftung.ItemCollection.Count; pgNr++)
                                {
                                    CPage page = Heftung.ItemCollection[pgNr] as CPage;

                                    PAGE_UNION pUnion = page.GetAs_PAGE_UNION();
                                    tPages.Add(pUnion);

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole DocFile....");

                                    // The page files go to the temp directory, not Exportfiles,
                                    // because only the combined result is exported. They are
                                    // listed in lExpFilePaths so a failed document deletes them
                                    // too.
                                    FileInfo fiDoc = page.DocFile.GetFile(_diTempDir.FullName);
                                    if (fiDoc != null)
                                    {
                                        lExpFilePaths.Add(fiDoc.FullName);
                                        arFiles[pgNr] = fiDoc.FullName;

                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} Export mit Originalen: {2}", sMsgKlassenName, Environment.NewLine, _bExportWithOrigins));

                                        // Origins are handled as in the per-page path: each origin
                                        // is moved into Origins and listed as its own ORIGIN row
                                        // beside the combined file.
                                        if (_bExportWithOrigins)
                                        {

                                            if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                            {

                                                var fileServiceFileClient = new CSysOrigin(null);
                                                string originalFilePath = fileServiceFileClient.GetOriginFilePath(page.Data.ORGINAL);

                                                FileInfo docFileInfo = null;

                                                try
                                                {
                                                    docFileInfo = new FileInfo(originalFilePath);
                                                }
                                                catch (Exception)
                                                {
                                                    bAllowExport = false;
                                                    break;
                                                }

                                                DsXMLExport12.FILESRow newRow = ds.FILES.NewFILESRow();
                                                newRow.SYS_ID = System.Guid.NewGuid().ToString("N");
                                                newRow.DOCUMENTSRow = heftung;
                                                newRow.ART = (int)DOK_ART.ORIGIN;
                                                newRow.MD5 = CHelpers.ComputeHash(docFileInfo.FullName);
                                                newRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                                newRow.FILESIZE = docFileInfo.Length;
                                                newRow.ERSTELLER = "SU";
                                                newRow.SEITENNR = page.Data.POS;

                                                string sDocFileExtension = docFileInfo.Extension;
                                                string sDocFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                                                string sDocFilePath = Path.Combine(sExportOriginalsPath, newRow.SYS_ID + sDocFileExtension);

                                                docFileInfo.MoveTo(sDocFilePath);
                                                if (docFileInfo != null)
                                                {
                                                    newRow.DATEINAME = docFileInfo.FullName;
                                                    lExpFilePaths.Add(docFileInfo.FullName);
                                                    lFileRows.Add(newRow);
                                                }
                                                else
                                                {
                                                    bAllowExport = false;
                                                    break;
                                                }

                                                fileServiceFileClient.Clean();
                                            }

                                        }

                                    }
                                    else
                                    {

                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} (fiDoc==null) - bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));

                                        bAllowExport = false;
                                        break;//wenn Datei nicht besorgt werden konnte
                                    }
                                }

                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));
                                if (bAllowExport)
                                {

                                    // Author text for the PDF, for example "XY (N)" for short name
                                    // XY and name N, using the SBA user if one is set.
                                    string sName = String.Format("{0} ({1})", sExportUser, sExportUserName);
                                    // Path.GetTempFileName creates an empty .tmp file in the
                                    // system temp folder. The converter writes into it, the result
                                    // is copied to Exportfiles, and the finally below deletes it.
                                    string sTempFile = Path.GetTempFileName();
                                    bool bCreateMultiSuccess = false;
                                    try
                                    {
                                        string sExt = string.Empty;
                                        if (_fileOutType == ExtDmsOutFileType.PDF)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle PDF....");

                                            string resourcePath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");

                                            // The PDF is made from the fetched page files with the
                                            // fixed language code "deu" and the Res\Data folder
                                            // below DEF_BIN as resource path. The document name,
                                            // the author text and the parent's name are passed
                                            // along.
                                            bCreateMultiSuccess = PDFHelper.CreateSearchablePDFfromTiff(arFiles, sTempFile, "deu", resourcePath, Heftung.Name, sName, Heftung.Parent.Name, string.Empty, sName, _UserContext.Data.SystemContext);
                                            sExt = "PDF";

                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Erstelle PDF....{2}", sMsgKlassenName, Environment.NewLine, bCreateMultiSuccess));
                                        }    
                                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle MULTITIFF....");


                                            // The TIFF conversion counts as successful only when
                                            // GdPicture returns GdPictureStatus.OK.
                                            GdPictureStatus eRes = ImageHelper.ConvertToMultiTiff(arFiles, sTempFile);
                                            bCreateMultiSuccess = (eRes == GdPictureStatus.OK);
                                            sExt = "TIF";

                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Erstelle MULTITIFF....{2}", sMsgKlassenName, Environment.NewLine, bCreateMultiSuccess));

                                        }
                                        if (bCreateMultiSuccess)
                                        {
                                            lExpFilePaths.Add(sTempFile);

                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine +" Temporäre Dateien zum Löschen: " + sTempFile );

                                            //DocFile wird erstellt und in Datenfeldkollektion eingefügt
                                            string sSysId = System.Guid.NewGuid().ToString("N");
                                            // The combined file gets a lower-case GUID as SYS_ID
                                            // and name, with the upper-case extension chosen
                                            // above, for example a 32-digit name ending in .PDF.
                                            string sToPath = Path.Combine(sSubDir, sSysId + "." + sExt);

                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Kopiere Datei: " + sTempFile + " nach " + sToPath);

                                            // Copied, not moved; the finally below deletes the temp
                                            // file. The target name is a fresh GUID, so the
                                            // overwrite flag only matters for an identical name.
                                            File.Copy(sTempFile, sToPath, true);


                                            FileInfo docFileInfo = new FileInfo(sToPath);
                                            if (docFileInfo != null)
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumen....");

                                                // With the combined file in place the single page
                                                // files are no longer needed; each is deleted, and a
                                                // failed delete is only logged.
                                                foreach (string sPath in arFiles)
                                                {
                                                    if (File.Exists(sPath))
                                                    {
                                                        try
                                                        {
                                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche : " + sPath);
                                                            File.Delete(sPath);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Fehler beim Löschen von: {2} - Details: {3}", sMsgKlassenName, Environment.NewLine, sPath, ex));
                                                        }
                                                    }
                                                }
                                                DsXMLExport12.FILESRow newRow = ds.FILES.NewFILESRow();
                                                newRow.SYS_ID = sSysId;
                                                newRow.DOCUMENTSRow = heftung;
                                                newRow.ART = (int)DOK_ART.DOC;
                                                // The combined file is listed as one DOC row on page
                                                // 1, with a hash computed from the copy and its last
                                                // write time as creation time.
                                                newRow.MD5 = CHelpers.ComputeHash(docFileInfo.FullName);
                                                newRow.ERSTELLT = docFileInfo.LastWriteTime;
                                                newRow.FILESIZE = docFileInfo.Length;
                                                newRow.ERSTELLER = sExportUser;
                                                newRow.SEITENNR = 1;
                                                newRow.DATEINAME = docFileInfo.FullName;
                                                lFileRows.Add(newRow);

                                            }
                                            else
                                            {

                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (bCreateMultiSuccess): false");

                                                bCreateMultiSuccess = false;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any exception from building or copying the combined file
                                        // shows its message in a message box and marks the
                                        // combination as failed.
                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Fehler (ExpDocument) Details: {2}", sMsgKlassenName, Environment.NewLine, ex));

                                        MessageBox.Show(ex.Message);
                                        bCreateMultiSuccess = false;
                                    }
                                    finally
                                    {
                                        // The temp file is deleted in every case, whether the
                                        // combination worked or not.
                                        try
                                        {
                                            if (File.Exists(sTempFile))
                                                File.Delete(sTempFile);
                                        }
                                        catch (Exception ex)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Fehler beim Löschen von: {2} - Details: {3}", sMsgKlassenName, Environment.NewLine, sTempFile, ex));
                                        }
                                    }

                                    // The document's export now depends on the combined file: a
                                    // failed PDF or TIFF makes the document fail, and the cleanup
                                    // branch deletes the collected files.
                                    bAllowExport = bCreateMultiSuccess;


                                }

                                // After a successful combined file, an optional second container
                                // with burned annotations is built from all pages, in the same
                                // format as the main output.
                                if (bAllowExport && _bExportWithAnnoBranding)
                                {
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Eingebrannte Anmerkungen...");

                                    CONTAINER_FILE_FORMAT? contFileFormat = default(CONTAINER_FILE_FORMAT?);
                                    try
                                    {
                                        string sFilename = System.Guid.NewGuid().ToString("N").ToUpper();
                                        string sFile = Path.Combine(sSubDir, sFilename);

                                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                                            LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION,
                                                String.Format("{0}::ExpDocument{1} AusgabeTyp (_fileOutType): {2}", 
                                                sMsgKlassenName, Environment.NewLine, _fileOutType));

                                        // Maps the output type to the container format and
                                        // extension: PDF gives .PDF, MULTI_TIFF gives .TIF.
                                        if (_fileOutType == ExtDmsOutFileType.PDF)
                                        {
                                            contFileFormat = CONTAINER_FILE_FORMAT.PDF;
                                            sFile = Path.ChangeExtension(sFile, "PDF");

                                        }
                                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                        {
                                            contFileFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
                                            sFile = Path.ChangeExtension(sFile, "TIF");
                                        }

                                        if (contFileFormat.HasValue)
                                        {
                                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " CreateViewExportFile...");

                                            EXPORT_FILE_INFO fileInfo = new EXPORT_FILE_INFO();
                                            // Builds the container in tmpPathCont and writes it to
                                            // sFile in Exportfiles; on success the row takes its
                                            // ART, hash, date and size from the returned file
                                            // info.
                                            if (this.CreateViewExportFile(tPages.ToArray(), DOK_ART.DOC_ANN_BRANDING_VIEW, tmpPathCont, sFile, this._UserContext, contFileFormat.Value, out fileInfo))
                                            {
                                                DsXMLExport12.FILESRow newRow = ds.FILES.NewFILESRow();
                                                newRow.SYS_ID = sFilename;
                                                newRow.DOCUMENTSRow = heftung;
                                                newRow.ART = (int)fileInfo.ART;
                                                newRow.MD5 = fileInfo.MD5;
                                                newRow.ERSTELLT = fileInfo.ERSTELLT;
                                                newRow.FILESIZE = fileInfo.FILESIZE;
                                                newRow.ERSTELLER = sExportUser;
                                                newRow.SEITENNR = 1;
                                                newRow.DATEINAME = sFile;
                                                lExpFilePaths.Add(sFile);
                                                lFileRows.Add(newRow);

                                            }
                                            else
                                            {
                                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " contFileFormat == null");
                                                throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Unlike other errors here, this one is caught locally:
                                        // the message names the document GUID and the document
                                        // fails without leaving ExpDocument.
                                        this._sLastErrorMessage += string.Format("{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}", Heftung.Guid, Environment.NewLine, ex.Message);
                                        bAllowExport = false;
                                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " " + _sLastErrorMessage);
                                    }
                                }
                            }
                            else
                                bAllowExport = false;

                            #region Temppfade aufräumen

                            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumarbeiten....");

                            try
                            {
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche: " + tmpPathCont);

                                // The scratch directory is deleted with its contents. A failure
                                // only adds a note to the error text.
                                Directory.Delete(tmpPathCont, true);
                            }
                            catch (Exception ex)
                            {
                                _sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", tmpPathCont, Environment.NewLine, ex.Message);
                            }

                            #endregion
                        }
                        #endregion


                        #region Historie

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....");

                        // The DMS history is read by the document UID and stored on the DOCUMENTS
                        // row; if the lookup reports an error, DMS_HISTORY simply stays empty.
                        StringResult result = GetDMS_AnmerkungenByDocUid(heftung.HEFT_ID, _SystemContext, conn);
                        if (result.Error == null)
                        {
                            heftung.DMS_HISTORY = result.Result;
                        }
                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....OK");

                        #endregion

                    }


                }
                catch (Exception ex)
				{
                    // Any exception from the database or file steps lands here: the document is
                    // marked as not exportable, and the cleanup branch below deletes its files.
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Fehler: {2}", sMsgKlassenName, Environment.NewLine, ex));

                    this._sLastErrorMessage += ex.Message;
					bAllowExport = false;
                }
				finally
				{
					// Runs after the using block, which has already disposed the connection on
					// every path; conn is non-null once the using has started.
					if (conn != null)
					{
						conn.Close();
						conn.Dispose();
					}
				}
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));

                // Commit step: only now do the collected rows enter their tables, with the
                // DOCUMENTS row first and its dependent rows after it.
                if (bAllowExport)
				{
					ds.DOCUMENTS.AddDOCUMENTSRow(heftung);
					
					if(bIsRechnung)
					{
						if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Main-Row hinzu...");

						ds.Main.AddMainRow(mainRow);

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Split-Rows hinzu...");

                        foreach (DsXMLExport12.SplitRow spl in lSplitRows)
						{
							ds.Split.AddSplitRow(spl);
						}

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Sachkonten hinzu...");
						// Remembered general ledger accounts become KONTEN rows unless a row with
						// the same office, business number and account number already exists.
						// Sub-accounts are written only together with the first KONTEN row of an
						// account.
						foreach (CSachkonto sk in lSachKonten)
						{
							DsXMLExport12.KONTENRow newRow = ds.KONTEN.NewKONTENRow();
							newRow.KANZLEI = sk.Kanzlei;
							newRow.BETRIEBNR = sk.BetriebsNr;
							newRow.NR = sk.Nr;
							newRow.BESCHREIBUNG = sk.StrBeschreibung;
							newRow.KST = sk.KST;
							newRow.KTR = sk.KTR;
							// The filter is built from numbers, for example KANZLEI 1, BETRIEBNR
							// 0, NR 4400 gives "KANZLEI = 1 AND BETRIEBNR = 0 AND NR = 4400".
							DataRow[] ar2 = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", newRow.KANZLEI, newRow.BETRIEBNR, newRow.NR));
							if(ar2.Length == 0)
							{
								ds.KONTEN.AddKONTENRow(newRow);
								if (sk.Unterkonten != null && sk.Unterkonten.Length > 0)
								{ 
									foreach (UKNRInfo unterKto in sk.Unterkonten)
									{
										DsXMLExport12.UNTERKONTENRow newUkRow = ds.UNTERKONTEN.NewUNTERKONTENRow();
                                        newUkRow.KONTENRowParent = newRow;
										newUkRow.KANZLEI = unterKto.KANZLEI;
										newUkRow.BETRIEBNR = unterKto.BETRIEBNR;
										newUkRow.SK_NR = unterKto.SK_NR;
										newUkRow.UKNR = unterKto.UKNR;
										newUkRow.BESCHREIBUNG = unterKto.BEZEICHNUNG;
										ds.UNTERKONTEN.AddUNTERKONTENRow(newUkRow);
									}
								}
							}
						}

                        if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Personenkonten hinzu...");
						// Personal accounts are de-duplicated by office, business number, account
						// number and SA, so the same supplier used by several documents appears
						// once.
						foreach (DsXMLExport12.PERSONENKONTENRow pafkrow in lPafkRows)
						{
							DataRow[] ar2 = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", pafkrow.KANZLEI, pafkrow.BETRIEBNR, pafkrow.NR, pafkrow.SA));
							if(ar2.Length == 0)
								ds.PERSONENKONTEN.AddPERSONENKONTENRow(pafkrow);
						}
					}

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Wareneingang hinzu...");

                    // Wawi goods receipts come first, then the BuWk rows, both in the WARENEINGANG
                    // table.
                    foreach (DsXMLExport12.WARENEINGANGRow wNew in lWarenEingangRows)
					{
						ds.WARENEINGANG.AddWARENEINGANGRow(wNew);
					}
					foreach (DsXMLExport12.WARENEINGANGRow buNew in lBuWkRows)
					{
						ds.WARENEINGANG.AddWARENEINGANGRow(buNew);
					}
                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Index hinzu...");

                    foreach (DsXMLExport12.INDEXRow newRow in lIndexRows)
					{
						ds.INDEX.AddINDEXRow(newRow);
					}

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge externen Index hinzu...");
                    foreach (DsXMLExport12.EXT_INDEXRow newRow in lExtIndexRows)
                    {
                        ds.EXT_INDEX.AddEXT_INDEXRow(newRow);
                    }

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge EPCQR Index hinzu...");
                    if (epcqrRow != null)
						ds.EPCQR_INDEX.AddEPCQR_INDEXRow(epcqrRow);

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge KostenstellenAufteilungen hinzu...");
                    foreach (DsXMLExport12.KOSTENSTELLENAUFTEILUNGENRow kostenstellenRow in lKostenstellenauftelungRows)
					{
						ds.KOSTENSTELLENAUFTEILUNGEN.AddKOSTENSTELLENAUFTEILUNGENRow(kostenstellenRow);
					}

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Dateien hinzu...");
                    foreach (DsXMLExport12.FILESRow newRow in lFileRows)
					{
						ds.FILES.AddFILESRow(newRow);
					}

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Setze DocState: {2}", sMsgKlassenName,Environment.NewLine, _bSetDocState));

                    // With SetDocState on, the document's state gains an export mark, the date is
                    // written into its index in the form year-month-day, and the index is saved.
                    if (_bSetDocState)
                    {
                        DocState docState = new DocState();

                        // A document without any state is first set to NOT_EXPORTED, so the
                        // combination below starts from a defined value.
                        if (Heftung.ExportStatus == ExportingState.NONE)
                            Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

                        // FIBU mode adds FIBU_EXPORTED and "FIBU-Export am" and leaves editing
                        // alone. DMS mode adds DMS_EXPORTED and "DMS-Export am" and locks the
                        // document against editing.
                        if (this.IgnoreSignallightStateOnXMLExport)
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
                        // The index is saved before the new state is assigned; Close reloads this
                        // saved index if it must remove the date again.
                        idx.SaveToDB(_SystemContext);
                        Heftung.DocumentState = docState;

                    }

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Füge Heftung zu _lExportedDocs hinzu : {2}", sMsgKlassenName, Environment.NewLine, this._lExportedDocs.Count));

                    // Recorded for a possible rollback in Close; only documents whose rows were
                    // committed are listed.
                    this._lExportedDocs.Add(Heftung);
				}
				else
				{
                    #region Temp-Dateien löschen 

                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumen....");

                    // Failure branch: every file moved or created for this document is deleted
                    // again. Files that were moved, not copied, do not return to where they came
                    // from.
                    foreach (string s in lExpFilePaths)
					{
						if (File.Exists(s))
						{
							try
							{
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche: " + s);
                                File.Delete(s);
							}
							catch (Exception ex)
							{
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1} Fehler beim Löschen: {2}", sMsgKlassenName, Environment.NewLine, ex));

                            }
						}
					}
                    #endregion
                }
                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, String.Format("{0}::ExpDocument{1} bIsFolderEntry: {2}", sMsgKlassenName, Environment.NewLine, bIsFolderEntry));

                // Chained documents are followed only after this document was exported, it has a
                // chain, and ExportWithChainedDocs is on. A failure there is only logged and does
                // not change the return value.
                if (bAllowExport && Heftung.HasChain)
				{
                    if (_bExportWithChainedDocs)
                    {
                        BoolResult res = DoExportChainDokuments(Heftung.Guid, idx.GetIndexField("ArchivID"));
                        if (!res)
						{
                            if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								string strMsg = (res.Error == null) ? "" : res.Error.ErrorMsg;
								LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, strMsg);
                            }
						}
					}
                }
                

                // Outside a folder run each document closes the export right away, so each one
                // gets its own XML file. A failing Close makes the call return false and the
                // document is not counted.
                if (!this.bIsFolderEntry)
                {
                    this.bIsOpen = false;
                    if (!Close())
                    {
                        return false;
                    }
                }
                
                // Counts successful documents for GetReport; the skipped ones returned earlier are
                // not included.
                if (bAllowExport)
					nExportedDocCounter++;

                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, string.Format("{0}::ExpDocument{1}Rückgabewert (ExpDocument): {2} - ExportedDocCounter: {3}", sMsgKlassenName, Environment.NewLine, bAllowExport, this.nExportedDocCounter));
               
                return bAllowExport;
			}
			finally
			{
				// When export logging is on, the whole DataSet is written to the log as XML after
				// every call, at error level. Any exception here, for example with no DataSet yet,
				// is swallowed.
				try
				{
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                    {
                        DsXMLExport12 ds = (DsXMLExport12)this._Data;

                        using (StringWriter sw = new StringWriter())
                        {
                            ds.WriteXml(sw);
                            LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.ERROR, sMsgKlassenName + "::ExpDocument-Finally" + Environment.NewLine + " XML-Result: " + Environment.NewLine + " " + sw.ToString());

                        }
                    }
				}
				catch (Exception) { }
			}
		}

        /// <summary>
        /// Looks up chained documents using the exported document's own GUID as search key and as
        /// predecessor, with bIsArchiv false. Being internal virtual, a derived class can pass
        /// another key, such as the ArchivID handed in by ExpDocument.
        /// </summary>
        internal virtual BoolResult DoExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID    )
        {
            return ExportChainDokuments(sExportHft_UID, sExportHft_UID, false);
        }
        /// <summary>
        /// Adds documents linked to the exported one. Each new chained document becomes a DOCUMENTS
        /// row with a new GUID, its archive index, optional booking data and, unless OnlyXML, its
        /// moved files, plus a CHAIN_DOCUMENTS row. Per-document failures are collected in the
        /// returned BoolResult and do not stop the loop.
        /// </summary>
        protected BoolResult ExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID, bool bIsArchiv)
        {
            BoolResult res = new BoolResult() { Result = true };
            DsXMLExport12 ds = (DsXMLExport12)this._Data;

            // This local string, not the instance field of the same name, prefixes each message;
            // the method reports only through the returned BoolResult.
            string _sLastErrorMessage = "Das Link-Ursprunsgdokument GUId:" + sExportHft_UID;
            string sTmpDir = string.Empty;

            try
            {
                // A temp directory is needed only when archive files are fetched, and the finally
                // deletes it when it was set.
                if (!this.OnlyXML)
                    sTmpDir = CHelpers.CreateUniquePath(Path.GetTempPath());
 
                // Without a predecessor ID no chain can be looked up, so the method returns a
                // failed result before touching the archive.
                if (string.IsNullOrEmpty(sChainDocPREDECESSOR_ID))
                {
                    res.Result = false;

                    string sMessage = _sLastErrorMessage + ". Die verlinkte Dokumente konnten nicht ermittelt werden. " + Environment.NewLine + " PREDECESSOR_ID ist nicht gesetzt.";
                    res.Error = new CManageError(sMessage);
                    return res;
                }
                bool bFIBUChainedDocs = false;

                // Returns the chained documents for the predecessor. If the checker reports FIBU
                // chained documents, or finds none, the method fails with the checker's last
                // error.
                ChainedDocsChecker.CHAINED_DOC[] chajnedDocs = ChainedDocsChecker.GetChainedDocs(sChainDocPREDECESSOR_ID, _SystemContext.Data.DBContext.ConnStrUD, out bFIBUChainedDocs, _SystemContext.Data.CurrentCultureInfo, bIsArchiv);
                if (bFIBUChainedDocs || chajnedDocs == null || chajnedDocs.Length == 0)
                {
                    res.Result = false;
                    string sMessage = _sLastErrorMessage + ". Die verlinkte Dokumente konnten nicht ermittelt werden. " + Environment.NewLine +  ChainedDocsChecker.GetLastError();
                    res.Error = new CManageError(sMessage);
                    return res;
                }

				#region ChainedDocs auslesen und exportieren

                //Archivobjekt laden (wenn nicht schon geladen)
                if (this._arc == null)
                    this._arc = new Archive(this._UserContext);

                List<string> lExpFilePaths = null;
                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    // Chained documents are exported as the logged-in user; access checks and
                    // ERSTELLER use this short name, not the SBA user.
                    string sExportUser = this._UserContext.Data.StrKuerzel;
                    foreach (ChainedDocsChecker.CHAINED_DOC linkArcDoc in chajnedDocs)
                    {
                        bool bPositive = true;
                        string _sLastErrorMessageSubScop = "Im Archiv verlinktes Dokument UID_THIS:" + linkArcDoc.id;

                        if (!_bOnlyXML)
                        {
                            //Liste der auszulagernden Dateien vorbereiten
                            lExpFilePaths = new List<string>();
                        }

                        //Heftung ist schon im Export?
                        if (ds.DOCUMENTS.FirstOrDefault(f => f.HEFT_ID == linkArcDoc.id) == null)
                        {
                            //Darf der Exporteur auf das ChainedDoc zugreifen?
                            if (!_arc.AuthorizeDocAccess(sExportUser, linkArcDoc.id))
                            {
                                // Access denial only appends a message; Result is left unchanged
                                // and the loop goes on with the next chained document.
                                string sErrorMsg = "Der Zugriff auf das Archivdokument verweigert. " + _sLastErrorMessage + ". " + _sLastErrorMessageSubScop;
                                AddMessageToBoolResult(res, sErrorMsg, true);
                                
                            }
                            else
                            {
                                // Each chained document uses its own connection, which is disposed
                                // when the document is finished or skipped.
                                using (OdbcConnection connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    connection.Open();

                                    List<string> lAllExtWeFiles = new List<string>();
                                    // The rows for this chained document are collected in local
                                    // lists, as in ExpDocument, and enter the DataSet only if
                                    // bPositive stays true.
                                    DsXMLExport12.DOCUMENTSRow heftung = ds.DOCUMENTS.NewDOCUMENTSRow();

                                    List<DsXMLExport12.INDEXRow> lIndexRows = new List<DsXMLExport12.INDEXRow>();
                                    var lExtIndexRows = new List<DsXMLExport12.EXT_INDEXRow>();
                                    DsXMLExport12.MainRow mainRow = null;
                                    List<DsXMLExport12.SplitRow> lSplitRows = new List<DsXMLExport12.SplitRow>();
                                    List<CSachkonto> lSachKonten = new List<CSachkonto>();
                                    List<DsXMLExport12.PERSONENKONTENRow> lPafkRows = new List<DsXMLExport12.PERSONENKONTENRow>();
                                    List<DsXMLExport12.FILESRow> lFileRows = new List<DsXMLExport12.FILESRow>();

                                    // The chained document gets a fresh GUID as HEFT_ID, not its
                                    // archive id; the archive id is exported as the ArchivID index
                                    // row instead.
                                    heftung.HEFT_ID = System.Guid.NewGuid().ToString("N");
                                    heftung.LND_NR = ds.DOCUMENTS.Rows.Count;

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Historie Einträge....");

                                    // History is read by the archive id of the chained document.
                                    StringResult result = GetDMS_AnmerkungenByDocUid(linkArcDoc.id, _SystemContext, connection);
                                    if (result.Error == null)
                                    {
                                        heftung.DMS_HISTORY = result.Result;
                                    }

                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie ChainedDocs Einträge....OK");


                                    #region ChainedDoc-Index lesen
                                    if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Index Einträge....");

                                    CapIndexCollection indexContainer = null;
									try
									{
										// The index container is built for the archive id.
										// ExportWithBuWk and ExportWithWareneingang are among its
										// constructor flags, and TransferFromArchive then fills
										// it.
										indexContainer = new CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), linkArcDoc.id, false,
											this._bExportWithBuWk, false, this._bExportWithWareneingang, 
											true, true, true, true, false, false, false, false, false, false);
                                        // If the archive index cannot be transferred, this chained
                                        // document is skipped with a failed result. No files have
                                        // been moved yet, and the local rows are dropped.
                                        if (!indexContainer.TransferFromArchive(linkArcDoc.id))
                                        {
                                            res.Result = false;
                                            string sMessage = "Laden mindestens einen von externen Indexes aus dem Archiv war nicht erfolgreich. " + _sLastErrorMessage + ". " + _sLastErrorMessageSubScop + ".";
                                            AddMessageToBoolResult(res, sMessage, true);
                                            continue;   //mit der nächsten Heftung fortfahren. 
                                        }

                                        // Each archive index pair becomes an INDEX row of the new
                                        // document.
                                        StringKeyValuePaarInfo[] docIndexInfo = indexContainer.DocIndex.GetInfoData();
										foreach (StringKeyValuePaarInfo kvp in docIndexInfo)
										{
											DsXMLExport12.INDEXRow newRow = ds.INDEX.NewINDEXRow();
											newRow.DOCUMENTSRow = heftung;
											newRow.NAME = kvp.DicKey;
											newRow.WERT = kvp.DicValue;
											lIndexRows.Add(newRow);
										}

                                        // The ArchivID row links the exported copy back to its
                                        // archive document, since HEFT_ID is a new GUID.
                                        var arcRow = ds.INDEX.NewINDEXRow();
                                        arcRow.DOCUMENTSRow = heftung;
                                        arcRow.NAME = "ArchivID";
                                        arcRow.WERT = linkArcDoc.id;
                                        lIndexRows.Add(arcRow);

                                        foreach (var kvp in indexContainer.ExtDocIndex.GetInfoData())
                                        {
                                            var extRow = ds.EXT_INDEX.NewEXT_INDEXRow();
                                            extRow.DOCUMENTSRow = heftung;
                                            extRow.NAME = kvp.DicKey;
                                            extRow.WERT = kvp.DicValue;
                                            lExtIndexRows.Add(extRow);
                                        }

                                        // Booking data is exported only when the archive index
                                        // names an invoice target in SYS_ARO, matched
                                        // case-insensitively by key.
                                        var sysAROIndexIndex = docIndexInfo.FirstOrDefault(f => f.DicKey.ToUpper() == "SYS_ARO");
										if (sysAROIndexIndex != null && CHelpers.IsRechnung(sysAROIndexIndex.DicValue))
										{
											SysBuMainInfoBase mainInfo    = indexContainer.FibuMainIndex.GetInfoData();
											mainRow                       = ds.Main.NewMainRow();
											mainRow.BELEGART              = mainInfo.BELEGART;
											mainRow.BELEGFELD_1           = mainInfo.BELEGFELD1;
											mainRow.BELEGFELD_2           = mainInfo.BELEGFELD2;
											mainRow.BRUTTO                = mainInfo.BRUTTO;
											// The archive side uses nullable dates: a missing date
											// or the placeholder leaves the column unset, as in
											// ExpDocument.
											if (mainInfo.BELEGDATUM.HasValue && mainInfo.BELEGDATUM.Value != this.defDateTime)
												mainRow.DATUM             = mainInfo.BELEGDATUM.Value;
											mainRow.DOCUMENTSRow          = heftung;
											if (mainInfo.FAELLIGKEIT.HasValue && mainInfo.FAELLIGKEIT.Value != this.defDateTime)
												mainRow.FAELLIGKEIT       = mainInfo.FAELLIGKEIT.Value;
											mainRow.UKNR                  = mainInfo.UKNR;
											mainRow.GKONTO                = mainInfo.GKONTO;
											// Contra account and booking account are remembered
											// for KONTEN. MerkeSachKonto ignores an account
											// already in the list, so the repeated call further
											// down for KONTO does not add a second entry.
											if (mainInfo.GKONTO != -1)
												this.MerkeSachKonto(_externFibu, mainInfo.GKONTO, mainInfo.UKNR, lSachKonten);
											mainRow.KONTO                 = mainInfo.KONTO;
											if (mainInfo.KONTO > 0)
												this.MerkeSachKonto(_externFibu, mainInfo.KONTO, -1, lSachKonten);
											mainRow.KOSTMENGE             = mainInfo.KOSTMENGE;
											mainRow.KOST_1                = mainInfo.KOST1;
											mainRow.KOST_2                = mainInfo.KOST2;
											mainRow.MWST                  = mainInfo.MWST;
											mainRow.MWST_BETRAG_1         = mainInfo.MWST_BETRAG_1;
											mainRow.NETTO                 = mainInfo.NETTO;
											mainRow.N_T                   = mainInfo.N_T;
											// Unlike ExpDocument, a missing discount deadline is
											// exported as the placeholder date here rather than
											// left empty.
											mainRow.SK_FRIST              = mainInfo.SK_FRIST.HasValue ? mainInfo.SK_FRIST.Value : new DateTime(1900, 1, 1);
											mainRow.SK_PERCENT            = mainInfo.SK_PERCENT;
											mainRow.SK_SKONTOABZUG        = mainInfo.SK_SKONTOABZUG;
											mainRow.SK_T                  = mainInfo.SK_T;
											mainRow.SLBU                  = mainInfo.SL_BU;
											if (mainInfo.SYS_DATUM_01.HasValue)
												mainRow.SYS_DATUM_01 = mainInfo.SYS_DATUM_01.Value;
											if (mainInfo.SYS_DATUM_02.HasValue)
												mainRow.SYS_DATUM_02 = mainInfo.SYS_DATUM_02.Value;
											if (mainInfo.SYS_DATUM_03.HasValue)
												mainRow.SYS_DATUM_03 = mainInfo.SYS_DATUM_03.Value;
											if (mainInfo.SYS_DATUM_04.HasValue)
												mainRow.SYS_DATUM_04 = mainInfo.SYS_DATUM_04.Value;
											if (mainInfo.SYS_DATUM_05.HasValue)
												mainRow.SYS_DATUM_05 = mainInfo.SYS_DATUM_05.Value;
											if (mainInfo.SYS_STRING_01 != null)
												mainRow.SYS_STRING_01 = mainInfo.SYS_STRING_01;
											if (mainInfo.SYS_STRING_02 != null)
												mainRow.SYS_STRING_02 = mainInfo.SYS_STRING_02;
											if (mainInfo.SYS_STRING_03 != null)
												mainRow.SYS_STRING_03 = mainInfo.SYS_STRING_03;
											if (mainInfo.SYS_STRING_04 != null)
												mainRow.SYS_STRING_04 = mainInfo.SYS_STRING_04;
											if (mainInfo.SYS_STRING_05 != null)
												mainRow.SYS_STRING_05 = mainInfo.SYS_STRING_05;
											if (mainInfo.SYS_STRING_06 != null)
												mainRow.SYS_STRING_06 = mainInfo.SYS_STRING_06;
											if (mainInfo.SYS_STRING_07 != null)
												mainRow.SYS_STRING_07 = mainInfo.SYS_STRING_07;
											if (mainInfo.SYS_STRING_08 != null)
												mainRow.SYS_STRING_08 = mainInfo.SYS_STRING_08;
											if (mainInfo.SYS_STRING_09 != null)
												mainRow.SYS_STRING_09 = mainInfo.SYS_STRING_09;
											if (mainInfo.SYS_STRING_10 != null)
												mainRow.SYS_STRING_10 = mainInfo.SYS_STRING_10;
											mainRow.TEXT                  = mainInfo.BUTEXT;
											mainRow.UST_ID                = mainInfo.UST_ID;
											mainRow.WKZ                   = mainInfo.WKZ;
											if (mainInfo.LEISTUNGSDATUM.HasValue && mainInfo.LEISTUNGSDATUM.Value != this.defDateTime)
												mainRow.LEISTUNGSDATUM    = mainInfo.LEISTUNGSDATUM.Value;
											// Same supplier-or-ledger rule as in ExpDocument:
											// personal account rows if found, otherwise the
											// positive KONTO as a ledger account.
											DsXMLExport12.PERSONENKONTENRow[] rows = this.GetLieferantenRows(_externFibu, ds, mainInfo.KONTO);
											if (rows.Length > 0)
											{
												lPafkRows.AddRange(rows);
											}
											else if (mainInfo.KONTO > 0)
											{
												this.MerkeSachKonto(_externFibu, mainInfo.KONTO, -1, lSachKonten);
											}

                                            // Split rows from the archive are attached to this
                                            // Main row and to the new HEFT_ID. A missing split
                                            // GUID is generated as in ExpDocument, and
                                            // LEISTUNGSDATUM is copied as well.
                                            var siIndexInfo = indexContainer.FibuSplitIndex.GetInfoData();
                                            foreach (SplitInfo spl in siIndexInfo)
											{
												DsXMLExport12.SplitRow newRow = ds.Split.NewSplitRow();
												newRow.BELEGFELD_2 = spl.BELEGFELD2;
												newRow.BRUTTO = spl.BRUTTO;
												newRow.GKONTO = spl.GKONTO;
												if (spl.GKONTO != -1)
												{
													MerkeSachKonto(_externFibu, spl.GKONTO, spl.UKNR, lSachKonten);
												}
												newRow.HEFT_ID = heftung.HEFT_ID;
												newRow.MainRow = mainRow;
												newRow.MWST = spl.MWST;
												newRow.NETTO = spl.NETTO;
												newRow.SLBU = spl.SL_BU;
												newRow.KOST_1 = spl.KOST1;
												newRow.KOST_2 = spl.KOST2;
												newRow.KOSTMENGE = spl.KOSTMENGE;
												newRow.SPLITNR = spl.SPLITNR;
												newRow.UKNR = spl.UKNR;
												if (spl.BUTEXT != null)
													newRow.TEXT = spl.BUTEXT;
												if (!string.IsNullOrEmpty(spl.BU_SLPIT_GUID))
													newRow.BU_SLPIT_GUID = spl.BU_SLPIT_GUID;
												else
													newRow.BU_SLPIT_GUID = System.Guid.NewGuid().ToString("N").ToUpper();
												if (spl.SYS_STRING_01 != null)
													newRow.SYS_STRING_01 = spl.SYS_STRING_01;
												if (spl.SYS_STRING_02 != null)
													newRow.SYS_STRING_02 = spl.SYS_STRING_02;
												if (spl.SYS_STRING_03 != null)
													newRow.SYS_STRING_03 = spl.SYS_STRING_03;
												if (spl.SYS_STRING_04 != null)
													newRow.SYS_STRING_04 = spl.SYS_STRING_04;
												if (spl.SYS_STRING_05 != null)
													newRow.SYS_STRING_05 = spl.SYS_STRING_05;
												if (spl.SYS_STRING_06 != null)
													newRow.SYS_STRING_06 = spl.SYS_STRING_06;
												if (spl.SYS_STRING_07 != null)
													newRow.SYS_STRING_07 = spl.SYS_STRING_07;
												if (spl.SYS_STRING_08 != null)
													newRow.SYS_STRING_08 = spl.SYS_STRING_08;
												if (spl.SYS_STRING_09 != null)
													newRow.SYS_STRING_09 = spl.SYS_STRING_09;
												if (spl.SYS_STRING_10 != null)
													newRow.SYS_STRING_10 = spl.SYS_STRING_10;
												if (spl.SYS_DATUM_01.HasValue)
													newRow.SYS_DATUM_01 = spl.SYS_DATUM_01.Value;
												if (spl.SYS_DATUM_02.HasValue)
													newRow.SYS_DATUM_02 = spl.SYS_DATUM_02.Value;
												if (spl.SYS_DATUM_03.HasValue)
													newRow.SYS_DATUM_03 = spl.SYS_DATUM_03.Value;
												if (spl.SYS_DATUM_04.HasValue)
													newRow.SYS_DATUM_04 = spl.SYS_DATUM_04.Value;
												if (spl.SYS_DATUM_05.HasValue)
													newRow.SYS_DATUM_05 = spl.SYS_DATUM_05.Value;
												if (spl.WF_ID != null)
													newRow.WF_ID = spl.WF_ID;
												if (spl.KUERZEL != null)
													newRow.KUERZEL = spl.KUERZEL;
												if (spl.ERSTELLT.HasValue)
													newRow.ERSTELLT = spl.ERSTELLT.Value;
												if (spl.LEISTUNGSDATUM.HasValue)
													newRow.LEISTUNGSDATUM = spl.LEISTUNGSDATUM.Value;
												newRow.POS = spl.POS;
												lSplitRows.Add(newRow);
											}
										}
										// Files are fetched only when OnlyXML is off; the archive
										// document is written into its own unique folder below the
										// temp directory.
										if (!OnlyXML)
										{
											string sUADocTmpDir = CHelpers.CreateUniquePath(sTmpDir);
											// A null result means the archive document could not
											// be fetched; the exception fails this chained
											// document and triggers the cleanup of already moved
											// files.
											UADocument importDoc = _arc.GetDocument(linkArcDoc.id, sUADocTmpDir);
											if (importDoc == null)
                                            {
                                                string sMessage = "Das Archivdokument konnte nicht ausgelagert werden.";
                                                throw new Exception(sMessage);
                                            }
											int nPageCounter = 0;
											try
											{
                                                //Sonderlocke: Achtung, hier muss in die ThumbDatei geschaut werden, da vom Servler (Archiv) auf dem File-Server die thumbidx.dat nicht aufbebaut wird und die Namen der Thumbdateien von den ursprünglichen Namen abweichen.
                                                List<string> lines = null;
                                                if (importDoc.DocPages.Count > 0 && importDoc.DocPages[0].fThumbFile.strPath != null)
                                                {
                                                    //Ort des ursprünglichen Thumbnail-Containers
                                                    string sThumbPath = Path.GetDirectoryName(importDoc.DocPages[0].fThumbFile.strPath);

                                                    //Name der Index-Datei
                                                    string sCopyFromIdx = Path.Combine(sThumbPath, "thmbidx.dat");
                                                    if (File.Exists(sCopyFromIdx))
                                                    {
                                                        lines = new List<string>();
                                                        // The thumbnail index is read with the system's
                                                        // default ANSI encoding, one file name per line,
                                                        // where line n belongs to page n+1.
                                                        using (StreamReader reader = new StreamReader(File.OpenRead(sCopyFromIdx), Encoding.Default))
                                                        {
                                                            string line;
                                                            while ((line = reader.ReadLine()) != null)
                                                            {
                                                                lines.Add(line);
                                                            }
                                                        }
                                                    }
                                                }

                                               // Each page's document file is moved into
                                               // Exportfiles, followed by thumbnail, full text and
                                               // annotation when the archive copy has them. Every
                                               // moved path is recorded for cleanup.
                                               while (nPageCounter < importDoc.DocPages.Count)
												{
                                                    PAGE_UNION page = importDoc.DocPages[nPageCounter];
													int nSeitenNr = nPageCounter + 1;
													// TransferFileToExpDir moves the file, so the copy
													// in the temp folder is gone afterwards and only the
													// Exportfiles copy remains.
													string sDocFilePath = this.TransferFileToExpDir(page.fDocFile.strPath);
													lAllExtWeFiles.Add(sDocFilePath);
													FileInfo docFileInfo = new FileInfo(sDocFilePath);
													DsXMLExport12.FILESRow newRow = ds.FILES.NewFILESRow();
													newRow.SYS_ID = System.Guid.NewGuid().ToString("N");
													newRow.DOCUMENTSRow = heftung;
													// ART is written as a literal number for each file
													// kind here (0 for the page file, 3, 1 and 4 below),
													// not through DOK_ART members as in ExpDocument.
													newRow.ART = 0;
													// The hash is taken from the archive's stored hash
													// instead of being recomputed from the moved file.
													newRow.MD5 = page.fDocFile.strHash;
													newRow.ERSTELLT = docFileInfo.CreationTime;
													newRow.FILESIZE = docFileInfo.Length;
													newRow.ERSTELLER = sExportUser;
													newRow.SEITENNR = nSeitenNr;
													newRow.DATEINAME = docFileInfo.FullName;
													lFileRows.Add(newRow);
													if (page.fThumbFile.strPath != null)
													{
                                                        //Original-Name
                                                        string sThumbFilePath = page.fThumbFile.strPath;
														// When the thumbnail is not under its original name,
														// the name from the index file is used. Page 3
														// (nPageCounter 2) then looks for the name on the
														// third line of thmbidx.dat in the same folder.
														if (!File.Exists(sThumbFilePath) && lines != null && nPageCounter < lines.Count)
														{
                                                            //Indexierter Name
                                                            sThumbFilePath = Path.Combine(Path.GetDirectoryName(page.fThumbFile.strPath), lines[nPageCounter]);
														}

														if (File.Exists(sThumbFilePath))
														{
															sDocFilePath = this.TransferFileToExpDir(sThumbFilePath);
															lAllExtWeFiles.Add(sDocFilePath);
															docFileInfo = new FileInfo(sDocFilePath);
															newRow = ds.FILES.NewFILESRow();
															newRow.SYS_ID = System.Guid.NewGuid().ToString("N");
															newRow.DOCUMENTSRow = heftung;
															newRow.ART = 3;
															newRow.MD5 = page.fThumbFile.strHash;
															newRow.ERSTELLT = docFileInfo.CreationTime;
															newRow.FILESIZE = docFileInfo.Length;
															newRow.ERSTELLER = sExportUser;
															newRow.SEITENNR = nSeitenNr;
															newRow.DATEINAME = docFileInfo.FullName;
															lFileRows.Add(newRow);
														}
													}

													if (page.fFullTextFile.strPath != null)
													{
														sDocFilePath = this.TransferFileToExpDir(page.fFullTextFile.strPath);
														lAllExtWeFiles.Add(sDocFilePath);
														docFileInfo = new FileInfo(sDocFilePath);
														newRow = ds.FILES.NewFILESRow();
														newRow.SYS_ID = System.Guid.NewGuid().ToString("N");
														newRow.DOCUMENTSRow = heftung;
														newRow.ART = 1;
														newRow.MD5 = page.fFullTextFile.strHash;
														newRow.ERSTELLT = docFileInfo.CreationTime;
														newRow.FILESIZE = docFileInfo.Length;
														newRow.ERSTELLER = sExportUser;
														newRow.SEITENNR = nSeitenNr;
														newRow.DATEINAME = docFileInfo.FullName;
														lFileRows.Add(newRow);
													}
													if (page.fAnnoFile.strPath != null)
													{
														sDocFilePath = this.TransferFileToExpDir(page.fAnnoFile.strPath);
														lAllExtWeFiles.Add(sDocFilePath);
														docFileInfo = new FileInfo(sDocFilePath);
														newRow = ds.FILES.NewFILESRow();
														newRow.SYS_ID = System.Guid.NewGuid().ToString("N");
														newRow.DOCUMENTSRow = heftung;
														newRow.ART = 4;
														newRow.MD5 = page.fAnnoFile.strHash;
														newRow.ERSTELLT = docFileInfo.CreationTime;
														newRow.FILESIZE = docFileInfo.Length;
														newRow.ERSTELLER = sExportUser;
														newRow.SEITENNR = nSeitenNr;
														newRow.DATEINAME = docFileInfo.FullName;
														lFileRows.Add(newRow);
													}
													nPageCounter++;
												}
											}
											catch (Exception ex)
											{
												// The page number in the message is one-based. The
												// exception goes to the catch below, which fails
												// this chained document.
												throw new Exception(string.Format("Das Auslagern von Page {0} war nicht erfolgreich. {1}/t{2}", nPageCounter + 1, Environment.NewLine, ex.Message));
											}
										}
									}
									catch (Exception ex)
                                    {
                                        // Any failure of this chained document is recorded in the
                                        // result, and the files moved so far are deleted in the
                                        // else branch below.
                                        res.Result = false;
                                        string sMessage = "Fehler beim Exportieren von der Heftung." + _sLastErrorMessage + ". " + _sLastErrorMessageSubScop + "." + Environment.NewLine + ex.ToString();
                                        AddMessageToBoolResult(res, sMessage, true);
                                        bPositive = false;
									}

									// Commit for the chained document: INDEX, Main, Split, KONTEN,
									// FILES and PERSONENKONTEN rows enter the DataSet, then the
									// chain link and the DOCUMENTS row itself.
									if (bPositive)
									{
										foreach (DsXMLExport12.INDEXRow newRow in lIndexRows)
										{
											ds.INDEX.Rows.Add(newRow);
										}

                                        if (mainRow != null) 
                                            ds.Main.AddMainRow(mainRow);
										if (lSplitRows.Count > 0)
										{
											foreach (DsXMLExport12.SplitRow spl in lSplitRows)
											{
												ds.Split.AddSplitRow(spl);
											}
										}
										foreach (CSachkonto sk in lSachKonten)
										{
											DsXMLExport12.KONTENRow newRow = ds.KONTEN.NewKONTENRow();
											newRow.KANZLEI      = sk.Kanzlei;
											newRow.BETRIEBNR    = sk.BetriebsNr;
											newRow.NR           = sk.Nr;
											newRow.BESCHREIBUNG = sk.StrBeschreibung;
											newRow.KST          = sk.KST;
											newRow.KTR          = sk.KTR;
											// Same duplicate check as in ExpDocument: an account
											// already present keeps its sub-accounts, and new ones
											// from this document are not added.
											DataRow[] ar2 = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}",
                                                                                                            newRow.KANZLEI, 
                                                                                                            newRow.BETRIEBNR, 
                                                                                                            newRow.NR));
											if(ar2.Length == 0)
											{
												ds.KONTEN.AddKONTENRow(newRow);
												if (sk.Unterkonten != null && sk.Unterkonten.Length > 0)
												{
													foreach (UKNRInfo unterKto in sk.Unterkonten)
													{
														DsXMLExport12.UNTERKONTENRow newUkRow = ds.UNTERKONTEN.NewUNTERKONTENRow();
														newUkRow.KONTENRowParent = newRow;
														newUkRow.KANZLEI = unterKto.KANZLEI;
														newUkRow.BETRIEBNR = unterKto.BETRIEBNR;
														newUkRow.SK_NR = unterKto.SK_NR;
														newUkRow.UKNR = unterKto.UKNR;
														newUkRow.BESCHREIBUNG = unterKto.BEZEICHNUNG;
														ds.UNTERKONTEN.AddUNTERKONTENRow(newUkRow);
													}
												}
											}
										}
										if (lFileRows.Count > 0)
										{
											foreach (DsXMLExport12.FILESRow newRow in lFileRows)
											{
												ds.FILES.AddFILESRow(newRow);
											}
										}
										foreach (DsXMLExport12.PERSONENKONTENRow pafkrow in lPafkRows)
										{
											DataRow[] ar2 = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}",
                                                                                                                                        pafkrow.KANZLEI, 
                                                                                                                                        pafkrow.BETRIEBNR, 
                                                                                                                                        pafkrow.NR, 
                                                                                                                                        pafkrow.SA));
											if(ar2.Length == 0)
												ds.PERSONENKONTEN.AddPERSONENKONTENRow(pafkrow);
										}

										// The link row names the exported document as PREDECESSOR
										// and the new HEFT_ID as SUCCESSOR, with the chain entry's
										// creation time.
										DsXMLExport12.CHAIN_DOCUMENTSRow chRow = ds.CHAIN_DOCUMENTS.NewCHAIN_DOCUMENTSRow();
										chRow.ERSTELLT = linkArcDoc.erstellt;
										chRow.PREDECESSOR = sExportHft_UID;
										chRow.SUCCESSOR = heftung.HEFT_ID;
										ds.CHAIN_DOCUMENTS.AddCHAIN_DOCUMENTSRow(chRow);
										ds.DOCUMENTS.AddDOCUMENTSRow(heftung);
									}
									else
									{
                                        //bei Fehler: Die schon exportierte Dateien wieder löschen
										if (lAllExtWeFiles.Count > 0)
										{
											// Deletes every file this chained document moved into
											// Exportfiles; a delete failure adds a message but
											// does not stop the cleanup.
											foreach (string sExportFilePath in lAllExtWeFiles)
											{
												try
												{
													File.Delete(sExportFilePath);
												}
												catch (Exception ex)
												{
                                                    string sMessage = "Fehler beim Aufräumen schon ausgelagerten Dateien." + _sLastErrorMessage + ". " + _sLastErrorMessageSubScop + "." + Environment.NewLine + ex.ToString();
                                                    AddMessageToBoolResult(res, sMessage, true);
                                                }
                                            }
										}
                                        continue;
									}
                                }
                                if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.Server).WriteLogEntry(LogEntryType.INFORMATION, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Index Einträge....OK");

                            }
                            #endregion

                        }
                        else 
                        {
                            // Reached when DOCUMENTS already holds a row whose HEFT_ID equals the
                            // chained archive id: only the link is recorded, with that id as
                            // SUCCESSOR, and no second copy is exported.
                            DsXMLExport12.CHAIN_DOCUMENTSRow chRow = ds.CHAIN_DOCUMENTS.NewCHAIN_DOCUMENTSRow();
                            chRow.ERSTELLT = linkArcDoc.erstellt;
                            chRow.PREDECESSOR = sExportHft_UID;
                            chRow.SUCCESSOR = linkArcDoc.id;
                            ds.CHAIN_DOCUMENTS.AddCHAIN_DOCUMENTSRow(chRow);


                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception outside the per-document handling fails the whole chain export and
                // replaces any messages gathered so far with this one.
                res.Result = false;
                res.Error = new CManageError(ex.Message);
            }
            finally 
            { 
                //wenn Export-Dateien gespeichert wurden.
                if (!string.IsNullOrEmpty(sTmpDir))
                {
                    // The temp directory is removed with all unpacked archive documents; a failure
                    // is appended to the result as a message.
                    try
					{
                        Directory.Delete(sTmpDir, true);
						
                    }
                    catch (Exception ex)
					{
                        string ssMsg = "Das Löschen von dem temporären Verzeichnissen (" + sTmpDir + ") war nicht erfolgreich. " + ex.Message;

                        AddMessageToBoolResult(res, ssMsg, true);
                    }
                }

            }
            return res;
		}

        /// <summary>
        /// Moves a file into Exportfiles under an upper-case GUID name that keeps the original
        /// extension, for example x\page1.tif becoming a 32-digit GUID name ending in .tif. It
        /// relies on the Exportfiles folder that ExpDocument creates before it calls the chain
        /// export.
        /// </summary>
        private string TransferFileToExpDir(string sToTransferPath)
        {
            string sFileExtension = Path.GetExtension(sToTransferPath);
            string sFileName = System.Guid.NewGuid().ToString("N").ToUpper();
            string sFilePath = Path.Combine(_ExportDir, _strExpFilesDirName, sFileName + sFileExtension);
            // A new GUID is drawn until the name is free, so an existing export file is not
            // overwritten.
            while (File.Exists(sFilePath))
            {
                sFileName = System.Guid.NewGuid().ToString("N").ToUpper();
                sFilePath = Path.Combine(_ExportDir, _strExpFilesDirName, sFileName + sFileExtension);
            }
            // File.Move removes the source; a failure throws to the caller, which fails the
            // chained document.
            File.Move(sToTransferPath, sFilePath);
            return sFilePath;
        }
        /// <summary>
        /// Appends a message to the result's error without touching Result. With bAsNewLine the
        /// message ends in a line break. For example "A" then "B", both with bAsNewLine, give "A",
        /// line break, "B", line break; without the flag they give "A", line break, "B".
        /// </summary>
        private void AddMessageToBoolResult(BoolResult res, string sMsg, bool bAsNewLine = false)
        {
            if (bAsNewLine)
            {
                sMsg += Environment.NewLine ;
            }

            // The first message creates the error object; later ones are appended to its text.
            if (res.Error == null)
            {
                res.Error = new CManageError(sMsg);
            }
            else
            {
                // If the existing text already ends with a line break, no extra one is inserted,
                // avoiding blank lines between messages.
                if (bAsNewLine && res.Error.ErrorMsg.EndsWith(Environment.NewLine))
                    res.Error.ErrorMsg += sMsg;
                else
                    res.Error.ErrorMsg += Environment.NewLine + sMsg;
            }
        }

        /// <summary>
        /// Looks up a booking account number as a personal account three times, with the numeric
        /// type arguments 2, 1 and 0. Each match becomes a PERSONENKONTEN row, in that order. An
        /// empty array tells the caller to treat the number as a general ledger account.
        /// </summary>
        private DsXMLExport12.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport12 ds, long nLiefKontoNr)
		{
			List<DsXMLExport12.PERSONENKONTENRow> rows = new List<DsXMLExport12.PERSONENKONTENRow>();
            List<CPersonenkonto> pKonten = new List<CPersonenkonto>();
			CPersonenkonto conto1 = null;
			CPersonenkonto conto2 = null;
			CPersonenkonto conto3 = null;
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
				// A failed Open is ignored; the lookups below then run, and each exception leaves
				// its account null.
				try
				{
					conn.Open();
				}
				catch
				{
					conto1 = null;
					conto2 = null;
					conto3 = null;
				}
				try
				{
					// Each lookup is wrapped separately, so a failing one does not prevent the
					// others.
					PersonenKontoInfo lInfo1 = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 2, conn, false);
					if (lInfo1 != null)
                        conto1 = CKonten.ToPersonenKontoInfo(lInfo1, conn);
				}
				catch
				{
					conto1 = null;
				}
				try
				{
					PersonenKontoInfo lInfo2 = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 1, conn, false);
					if (lInfo2 != null)
                        conto2 = CKonten.ToPersonenKontoInfo(lInfo2, conn);
				}
				catch
				{
					conto2 = null;
				}
				try
				{
					PersonenKontoInfo lInfo3 = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 0, conn, false);
					if (lInfo3 != null)
                        conto3 = CKonten.ToPersonenKontoInfo(lInfo3, conn);
				}
				catch
				{
					conto3 = null;
				}
			}
			// Only found accounts are turned into rows; with none found the result is an empty
			// array, not null.
			if (conto1 != null)
                pKonten.Add(conto1);
			if (conto2 != null)
                pKonten.Add(conto2);
			if (conto3 != null)
                pKonten.Add(conto3);
			foreach (CPersonenkonto pafk in pKonten)
			{
				DsXMLExport12.PERSONENKONTENRow newRow = ds.PERSONENKONTEN.NewPERSONENKONTENRow();
				newRow.KANZLEI = pafk.Kanzlei;
				newRow.BETRIEBNR = pafk.BetriebsNr;
				// NR is the number that was searched for. SA comes from the account and is part of
				// the duplicate key used at commit.
				newRow.NR = nLiefKontoNr;
				newRow.SA = (int)pafk.SA;
				newRow.BEZEICHNUNG = pafk.Bezeichung;
				newRow.U_ST_ID = pafk.U_ST_ID;
				newRow.STEUERNR = pafk.STEUERNR;
				newRow.KOSTMENGE = pafk.KOST_WERT;
				newRow.NZT = pafk.NZT;
				newRow.ZKZ = pafk.ZKZ;
				newRow.SP = pafk.SP;
				newRow.ST = pafk.ST;
				newRow.MKZ = pafk.MKZ;
				newRow.BANKKONTO = pafk.BANKKONTO;
				newRow.BLZ = pafk.BLZ;
				newRow.BANKKONTO2 = pafk.BANKKONTO2;
				newRow.BLZ2 = pafk.BLZ2;
				newRow.IBAN = pafk.IBAN;
				newRow.IBAN2 = pafk.IBAN2;
				newRow.STRASSE = pafk.Kontakt.Strasse;
				newRow.PLZ = pafk.Kontakt.PLZ;
				newRow.PLZ_AN = pafk.Kontakt.PLZ_AN;
				newRow.ORT = pafk.Kontakt.Ort;
				newRow.POSTFACH = pafk.Kontakt.Postfach;
				newRow.LAND = pafk.Kontakt.Land;
				newRow.TEL1 = pafk.Kontakt.Tel1;
				newRow.TEL2 = pafk.Kontakt.Tel2;
				newRow.FAX = pafk.Kontakt.Fax;
				newRow.EMAIL = pafk.Kontakt.EMail;
				newRow.KUNDENNR = pafk.KundenNr;
				newRow.FIRMENBEZ = pafk.FirmenBez;
				newRow.MND_NAME = pafk.MND_NAME;
				newRow.MND_STRASSE = pafk.MND_STRASSE;
				newRow.MND_PLZ = pafk.MND_PLZ;
				newRow.MND_PLZ_AN = pafk.MND_PLZ_AN;
				newRow.MND_ORT = pafk.MND_ORT;
				newRow.MND_POSTFACH = pafk.MND_POSTFACH;
				newRow.MND_13B = pafk.MND_13B;
				newRow.MND_RNR_MUSTER = pafk.MND_RNR_MUSTER;
				newRow.MND_EU = pafk.MND_EU;
				newRow.BIC1 = pafk.BIC1;
				newRow.BIC2 = pafk.BIC2;
				newRow.LKZ = pafk.LKZ;
				newRow.MND_LKZ = pafk.MND_LKZ;
				newRow.W_IDNR = pafk.W_IDNR;
                // Default cost centres are exported only when the account has a standard
                // allocation; otherwise KOST_1 and KOST_2 stay empty.
                if (pafk.StandardKontierung != null)
                {
                    newRow.KOST_1 = pafk.StandardKontierung.Kost_1;
                    newRow.KOST_2 = pafk.StandardKontierung.Kost_2;
                }
                rows.Add(newRow);
			}
			return rows.ToArray();
		}

		/// <summary>
		/// Remembers a general ledger account, optionally with one sub-account, in lSachKonten for
		/// later KONTEN and UNTERKONTEN rows. A number of zero or less is ignored, and any lookup
		/// failure leaves the list unchanged.
		/// </summary>
		private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<CSachkonto> lSachKonten)
		{
			if (nKontoNr <= 0L)
				return;
            CSachkonto sk = null;
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
				// An exception from Open is swallowed; the lookup below then fails or not, and
				// either way only a successful lookup adds anything.
				try
				{
					conn.Open();
				}
				catch
				{
				}
				try
				{
					// If no account is found, skInfo is null and reading its fields throws; the
					// empty catch then leaves sk null and nothing is remembered.
					SachKontoInfo skInfo = SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, conn);
					sk = new CSachkonto()
					{
						Nr = skInfo.NR,
						MandNr = skInfo.MANDNR,
						Kanzlei = skInfo.KANZLEI,
						BetriebsNr = skInfo.BETRIEBNR,
						Fibu = skInfo.FIBU,
						KST = skInfo.KST,
						KTR = skInfo.KTR,
						StrBeschreibung = skInfo.BEZEICHNUNG,
					};
                    // All sub-accounts of the account are kept for now; only the requested one is
                    // copied below.
                    if (skInfo.Unterkonten != null && skInfo.Unterkonten.Length > 0)
                    {
                        sk.Unterkonten = skInfo.Unterkonten.ToArray();
                    }
                }
                catch
				{
				}
			}
			if (sk != null)
			{
                // An account is identified by number, office and business number.
                CSachkonto skExist = lSachKonten.FirstOrDefault(f => f.Nr == sk.Nr && f.Kanzlei == sk.Kanzlei && f.BetriebsNr == sk.BetriebsNr);
				if(skExist == null)
				{
					CSachkonto skInsert = new CSachkonto()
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
					// A new entry copies only the requested sub-account. Account 4400 with
					// sub-accounts 1, 2 and 3, requested with 2, is stored with sub-account 2
					// alone; with -1 it is stored without sub-accounts.
					if(nUnterKonto != -1 && sk.Unterkonten != null && sk.Unterkonten.Length > 0)
					{
						UKNRInfo unterKto = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
						if (unterKto != null)
						{
							UKNRInfo neu = new UKNRInfo()
							{
								MANDNR = unterKto.MANDNR,
								KANZLEI = unterKto.KANZLEI,
								BETRIEBNR = unterKto.BETRIEBNR,
								FIBU = unterKto.FIBU,
								SK_NR = unterKto.SK_NR,
								UKNR = unterKto.UKNR,
								BEZEICHNUNG = unterKto.BEZEICHNUNG
							};
							skInsert.Unterkonten = new UKNRInfo[] { neu };
						}
					}
                    lSachKonten.Add(skInsert);
				}
				else
				{
					// For an account already in the list, the requested sub-account is added if
					// that account has it and the entry does not list it yet.
					if (nUnterKonto != -1 && sk.Unterkonten != null && sk.Unterkonten.Length > 0)
					{
						UKNRInfo unterKto = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
						if (unterKto != null)
						{
							if (skExist.Unterkonten != null && skExist.Unterkonten.Length > 0)
							{
                                UKNRInfo unterKtoExist = skExist.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
								if(unterKtoExist == null)
								{
                                    List<UKNRInfo> ukTemp = skExist.Unterkonten.ToList();
                                    UKNRInfo neu = new UKNRInfo()
                                    {
                                        MANDNR = unterKto.MANDNR,
                                        KANZLEI = unterKto.KANZLEI,
                                        BETRIEBNR = unterKto.BETRIEBNR,
                                        FIBU = unterKto.FIBU,
                                        SK_NR = unterKto.SK_NR,
                                        UKNR = unterKto.UKNR,
                                        BEZEICHNUNG = unterKto.BEZEICHNUNG
                                    };
                                    ukTemp.Add(unterKto);
                                    skExist.Unterkonten = ukTemp.ToArray();
                                }
							}
							else
							{
                                List<UKNRInfo> ukTemp = skExist.Unterkonten.ToList();
                                UKNRInfo neu = new UKNRInfo()
                                {
                                    MANDNR = unterKto.MANDNR,
                                    KANZLEI = unterKto.KANZLEI,
                                    BETRIEBNR = unterKto.BETRIEBNR,
                                    FIBU = unterKto.FIBU,
                                    SK_NR = unterKto.SK_NR,
                                    UKNR = unterKto.UKNR,
                                    BEZEICHNUNG = unterKto.BEZEICHNUNG
                                };
                                skExist.Unterkonten = new UKNRInfo[] { neu };
                            }
						}
					}
				}
			}
		}

		/// <summary>
		/// Reports how many documents were exported out of how many were to be exported, for
		/// example "Es wurden 3 von 5 Heftungen exportiert."
		/// </summary>
		public string GetReport()
		{
            return string.Format("Es wurden {0} von {1} Heftungen exportiert.", this.nExportedDocCounter.ToString(), this.nToExpotedDocCounter.ToString());
        }
        #endregion

        #region private Functiions

        /// <summary>
        /// Renders one page into outFileName in the given single-file format. The document type
        /// picks the source: page file or thumbnail, or page file plus annotation file with burning
        /// for DOC_ANN_BRANDING_VIEW. Any other type returns false without writing anything.
        /// </summary>
        private bool CreateViewExportFile(PAGE_UNION page, DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, CSystemContext sysContext)
        {
            bool bRetVal = false;
            outFileInfo = new EXPORT_FILE_INFO();

            bool bAnnoBrinding = false;

            string sSourcePath = "";
            string sAnnoSourcePath = "";

            #region Pfade ermitteln

            // Only DOC_ANN_BRANDING_VIEW reads the annotation path; for the other types it stays
            // empty and burning stays off.
            switch (docArt)
            {
                case DOK_ART.DOC:
                case DOK_ART.DOC_VIEW:
                    sSourcePath = page.fDocFile.strPath;
                    break;
                case DOK_ART.THUMB:
                case DOK_ART.THUMB_VIEW:
                    sSourcePath = page.fThumbFile.strPath;
                    break;
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    sAnnoSourcePath = page.fAnnoFile.strPath;
                    bAnnoBrinding = true;
                    sSourcePath = page.fDocFile.strPath;
                    break;
                default:
                    return false;
            }

            #endregion

            #region Anmerkungen einbrennen

            outFileInfo = new EXPORT_FILE_INFO();

            // The result decides success; only a successful conversion fills outFileInfo through
            // BuildExportFileInfo, otherwise it keeps the empty structure.
            if (bRetVal = ImageHelperAnnoSupport.Convert(sSourcePath, sAnnoSourcePath, outFileName, bAnnoBrinding, outFileFormat, sysContext)) outFileInfo = CExportDS.BuildExportFileInfo(outFileName, docArt);
            return bRetVal;

            #endregion
        }

        /// <summary>
        /// Combines all pages into one container file in the given format, using sTmpPath as
        /// scratch space. Burning is on only for DOC_ANN_BRANDING_VIEW; DOC and DOC_VIEW convert
        /// without it, and other types return false.
        /// </summary>
        private bool CreateViewExportFile(PAGE_UNION[] pages, DOK_ART docArt, string sTmpPath, string outFileName, CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
        {
            bool bRetVal = false;
            outFileInfo = new EXPORT_FILE_INFO();

            bool bAnnoBrinding = false;

            #region Pfade ermitteln

            // No source paths are chosen here; the converter reads them from the PAGE_UNION
            // entries.
            switch (docArt)
            {
                case DOK_ART.DOC:
                case DOK_ART.DOC_VIEW:
                    break;
                case DOK_ART.DOC_ANN_BRANDING_VIEW:
                    bAnnoBrinding = true;
                    break;
                default:
                    return false;
            }

            #endregion

            #region Anmerkungen einbrennen

            outFileInfo = new EXPORT_FILE_INFO();

            // On success the file info is built from the written file and the requested document
            // type, which ExpDocument copies into the FILES row.
            if (bRetVal = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, bAnnoBrinding, outFileFormat, userContext)) outFileInfo = CExportDS.BuildExportFileInfo(outFileName, docArt);
            return bRetVal;

            #endregion
        }



        #endregion


	}
}
