/*
 * Collects captured documents (Heftungen) into one typed DsXMLExport9 DataSet and writes it as a
 * single XML file with embedded schema into an export directory, with the page files stored beside
 * it in an Exportfiles subfolder. Open runs lazily on the first ExpDocument call. It creates the
 * directories, picks a free file name, creates a lock file and the XML file, and adds the
 * MANDANTEN and BEARBEITER rows. ExpDocument filters each document and builds its rows in local
 * lists. It adds those rows to the DataSet only if the whole document succeeded, then records the
 * export state and may also pull in chained archive documents through ExportChainDokuments. Close
 * writes or discards the XML, rolls back recorded states if writing fails, and releases the lock
 * file and temp directory. The methods share _Data, the two file streams, _lExportedDocs and the
 * SBA archivar fields, so ExpDocument must not run again after Close until Open has run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Linq;

using System.Xml;

using Microsoft.VisualBasic;

using Dralalio.UACommonUD.Konten;
using Dralalio.Context;
using Dralalio.Common;
using Dralalio.DB;
using UAManagement.Logging;
using UAManagement.Fibu;
using UAManagement.FENSAREX;
using UAManagement.Wawi;
using UAManagement.Viewer;
using UAManagement.Helpers;
using DOK_ART = UAManagement.DOK_ART;

using GdPicture;
using common_cs;

namespace Dralalio.UACommonUD
{
	public class CExportXMLAllV9 : CExportDS, IExportXml
	{
        /// <summary>
        /// Prefix written at the start of every log line from this class. It lets the export's log
        /// entries be filtered out of the shared DLL log.
        /// </summary>
        string sMsgKlassenName = "CExportXMLAllV9";

        /// <summary>
        /// When true, ExpDocument skips the green signal light check. A successful export is then
        /// recorded as a FIBU export (FIBU_EXPORTED flag and the "FIBU-Export am" index field)
        /// instead of a DMS export. Close rolls back the matching flag and field when writing
        /// fails.
        /// </summary>
        private bool _ignoreSignallightStateOnXMLExport = false;
        public bool IgnoreSignallightStateOnXMLExport
		{
			get { return this._ignoreSignallightStateOnXMLExport; }
			set { this._ignoreSignallightStateOnXMLExport = value; }
		}

		/// <summary>
		/// Passed to the CapIndexCollection constructor only when chained archive documents are
		/// loaded in ExportChainDokuments. The main document path does not read it.
		/// </summary>
		protected bool _bExportWithBuWk = true; // Export BuWk in XML?
		public bool ExportWithBuWk
		{
			get { return this._bExportWithBuWk; }
			set { this._bExportWithBuWk = value; }
		}
		
		/// <summary>
		/// Like _bExportWithBuWk, this is read only when the index collection of a chained archive
		/// document is built.
		/// </summary>
		protected bool _bExportWithWareneingang = true; // Export Wareneingang in XML?
		public bool ExportWithWareneingang
		{
			get { return _bExportWithWareneingang; }
			set { _bExportWithWareneingang = value; }
		}
		
		/// <summary>
		/// When true, each page whose ORGINAL reference is not blank also gets its origin file
		/// moved into Exportfiles\Origins as an OORG row. ExpDocument forces it to false for the
		/// UNIARCH_UD module.
		/// </summary>
		protected bool _bExportWithOrigins = false;		// Export Original?
		public bool ExportWithOrigins
		{
			get { return _bExportWithOrigins; }
			set { _bExportWithOrigins = value; }
		}
		
		/// <summary>
		/// Gate for following document chains. After a document is exported successfully and
		/// reports HasChain, its linked archive documents are appended to the same XML.
		/// </summary>
		protected bool _bExportWithChainedDocs = true;                                          // Export verlinkter Dokumente?
		public bool ExportWithChainedDocs
		{
			get { return this._bExportWithChainedDocs; }
			set { this._bExportWithChainedDocs = value; }
		}

		/// <summary>
		/// When true, ExpDocument adds files with annotations burned in. In per-file mode this is
		/// one TIF per picture page. In MULTI_TIFF or PDF mode it is one extra container for the
		/// whole document.
		/// </summary>
		protected bool _bExportWithAnnoBranding = false;                                          // Export Anmerkungen Branding?
		public bool ExportWithAnnoBranding
		{
			get { return this._bExportWithAnnoBranding; }
			set { this._bExportWithAnnoBranding = value; }
		}

		/// <summary>
		/// Wraps the base class field _ExportDir. Open later normalises it with CleanPath and
		/// refuses an empty value or the exact string c:\.
		/// </summary>
		public string ExportDir
		{
			get { return _ExportDir; }
			set { _ExportDir = value; }
		}

		/// <summary>
		/// Full path of the XML file chosen by Open. It is empty until Open has run and is read
		/// again by Close to delete the file when nothing was exported.
		/// </summary>
		protected string _ExportXmlFileName = "";
		public string ExportXmlFileName
		{
			get { return _ExportXmlFileName; }
		}
		
		/// <summary>
		/// Handed to MerkeSachKonto and GetLieferantenRows. In Open, a non-null value decides that
		/// a placeholder client row is written when the client record cannot be found.
		/// </summary>
		protected IExternFibu _externFibu = null;
		
		/// <summary>
		/// When true, ExpDocument writes only the XML and no page files. Chained documents then
		/// create no temp directory and move no files.
		/// </summary>
		public bool OnlyXML
		{
			get { return _bOnlyXML; }
			set { _bOnlyXML = value; }
		}
		
		/// <summary>
		/// Backing field for OnlyXML, set by the constructor.
		/// </summary>
		private bool _bOnlyXML = false;
		
		/// <summary>
		/// When true, documents already marked as DMS exported are skipped. Each successful export
		/// then gets its state, date index field and (for DMS exports) an editing lock.
		/// </summary>
		public bool SetDocState
		{
			get { return _bSetDocState; }
			set { _bSetDocState = value; }
		}
		/// <summary>
		/// Backing field for SetDocState, defaulting to true and overwritten by the constructor.
		/// </summary>
		protected bool _bSetDocState = true;
		
		/// <summary>
		/// Selects the file output of ExpDocument. DEFAULT writes each page's files individually,
		/// while MULTI_TIFF and PDF combine all page documents into one container. ExpDocument
		/// resets it to DEFAULT for the UNIARCH_UD module, and any other value makes the document
		/// fail.
		/// </summary>
		protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;
		
		/// <summary>
		/// System context. It supplies the logging switch LOG_ARC_EXPORT, the ODBC connection
		/// string, FIBU settings and the deep link configuration used throughout the export.
		/// </summary>
		protected CSystemContext _SystemContext = null;
		
		private CMandantContext _MandantenContext = null;
		
		private CUserContext _UserContext = null;
		
		/// <summary>
		/// Documents successfully added since the last Open, in export order. Close walks this list
		/// to undo their export state when the XML cannot be written. Open replaces it with a new
		/// list each time.
		/// </summary>
		protected List<CCapUDDocument> _lExportedDocs = null;

        /// <summary>
        /// Limit read once in the constructor. Open compares it against the number of .xml files in
        /// the export directory to set ExpFileCountExceeds.
        /// </summary>
        private int _nExpFileCountExceedLim = 0;

        /// <summary>
        /// Module of the export. UNIARCH_UD switches off container output, origin files and
        /// annotation branding in ExpDocument. The default is UNIARCH_BU_BERLEG, and the field is
        /// internal so other code in the assembly can set it.
        /// </summary>
        internal UniarchModul _modul = UniarchModul.UNIARCH_BU_BERLEG;

        /// <summary>
        /// Becomes true once a document's SBA_ARCHIVAR index names a user other than the current
        /// one and that user was found in the database. From then on every later document in this
        /// export uses that user as creator, and Close writes the user into the BEARBEITER row.
        /// </summary>
        private bool _bHasSBA_Archivar = false;
        private string _sSBA_ArchivarKuerzel = null;
        private string _sSBA_ArchivarName = null;

        /// <summary>
        /// True when Open counted more .xml files in the export directory than the configured
        /// limit. The count includes the file Open has just created.
        /// </summary>
        public bool ExpFileCountExceeds { get { return _bExpFileCountExceeds; } }

		/// <summary>
		/// Only stores the contexts and flags. Nothing on disk is touched until the first
		/// ExpDocument call opens the export. The base class receives the export directory.
		/// </summary>
		public CExportXMLAllV9( CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, bool bOnlyXML, bool bSetDocState) : base( sDir)
		{
			_SystemContext = systemContext;
			_MandantenContext = mandantenContext;
			_UserContext = userContext;
			_externFibu = extFibu;
			_bOnlyXML = bOnlyXML;
			_bSetDocState = bSetDocState;

            // Reads the file count limit from the system configuration into
            // _nExpFileCountExceedLim. Open uses that value later.
            CExportDS.GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);

            // Logs the effective configuration once per instance. This includes the type of the
            // external FIBU or "keine" when none is set.
            if (this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get(ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0} Constructor {1}\tExternFibu: {2}\n\tOnlyXML: {3}\n\tSetDocState: {4}\n\tExportWithOrigins: {5}\n\tExportWithAnnoBranding: {6}\n\tExtDmsUDOutFileFormat: {7}", this.sMsgKlassenName, Environment.NewLine, (_externFibu == null ? "keine" : _externFibu.GetType().ToString()), bOnlyXML, bSetDocState, _SystemContext.Data.ExtDMSExportWithOrigins, _SystemContext.Data.ExtDmsExportWithAnnoBranding, _SystemContext.Data.ExtDmsUDOutFileFormat), (CAutoMailProperties)null);
		}

		/// <summary>
		/// Stream for the XML file. Open creates it empty, Close writes the DataSet into it and
		/// closes it, and Close deletes the file again when no document was added.
		/// </summary>
		private FileStream _fsExporXml = null;
		/// <summary>
		/// Companion file with the same name and the extension .lock, opened with DeleteOnClose. It
		/// exists on disk only while the export is open and vanishes as soon as the stream is
		/// closed.
		/// </summary>
		private FileStream _fsLockFile = null;

		/// <summary>
		/// Backing field for ExpFileCountExceeds. Open resets it to false before counting.
		/// </summary>
		private bool _bExpFileCountExceeds = false;

		/// <summary>
		/// Prepares one export run. It validates and creates the export and temp directories, finds
		/// a free XML name, creates the lock and XML files, counts existing exports and adds the
		/// MANDANTEN and BEARBEITER rows. Every failure returns false, with a message in
		/// _sLastErrorMessage for most cases. Open is called from ExpDocument whenever bIsOpen is
		/// false.
		/// </summary>
		protected override bool Open()
		{
			// A new list for each run, so the rollback in Close only covers documents exported
			// since this Open.
			_lExportedDocs = new List<CCapUDDocument>();
			
			if ( this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::Open", (CAutoMailProperties) null);
				
			// Each Open starts a fresh DataSet, so rows from an earlier run are never written
			// again.
			_Data = new DsXMLExport9();
			if ( _Data == null)
			{
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " (_Data) == null - [return false]" , (CAutoMailProperties) null);
					
				return false;
			}
			
			// An empty directory and the drive root c:\ are refused. The comparison is exact, so a
			// value such as C:\ in upper case is not caught by it.
			if ( string.IsNullOrEmpty( _ExportDir) || _ExportDir == @"c:\")
			{
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, this.sMsgKlassenName + " (_ExportDir leer oder null) oder c:\\  - [return false]" , (CAutoMailProperties) null);
					
				return false;
			}

            // Normalises the configured path before it is used for the directory, the XML name and
            // the Exportfiles subfolder.
            _ExportDir = common_cs.CHelpers.CleanPath( _ExportDir);
			
			if ( this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " erstelle Export-Verzeichnis: " + _ExportDir, (CAutoMailProperties) null);
			
			// Creates the export directory if it is missing. A failure is logged and ends Open
			// with false before any file is created.
			DirectoryInfo di = new DirectoryInfo( _ExportDir);
			if ( !di.Exists)
			{
				try
				{
					di.Create();
					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " erstelle Export-Verzeichnis: OK", (CAutoMailProperties) null);
				}
				catch ( Exception e)
				{
					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, this.sMsgKlassenName + " Fehler beim Erstellen des Export-Verzeichnises: " + e.ToString() + " - [return false]", (CAutoMailProperties) null);
					
					return false;
				}
			}
			
			// Per-user temp directory. The container branch of ExpDocument writes page documents
			// here, and Close tries to delete it again.
			string sUIDTempDir = common_cs.CHelpers.GetUIDTempDir( _UserContext);
			_diTempDir = new DirectoryInfo( sUIDTempDir);
			
			if ( !_diTempDir.Exists)
			{
				try
				{
					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " Erstelle (GetUIDTempDir): " + sUIDTempDir, (CAutoMailProperties) null);
					
					_diTempDir.Create();
				}
				catch ( Exception e)
				{
					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, this.sMsgKlassenName + " Fehler (GetUIDTempDir): " + e.ToString() + " - [return false]", (CAutoMailProperties) null);
					
					return false;
				}
			}

			
			// Base name of the XML file. Numbered variants are derived from it when a file of that
			// name already exists.
			string sExpFileName = "Export";
			
			// For an export directory of D:\Exp this gives D:\Exp\Export.xml.
			_ExportXmlFileName = string.Format( @"{0}\{1}.xml", _ExportDir, sExpFileName);
			
			if ( this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " XmlExportFilename: " + _ExportXmlFileName, (CAutoMailProperties)null);
			
			// Reset here so a reused instance reports only the count of the current run.
			_bExpFileCountExceeds = false;

            try
			{
				// Tries Export.xml, then Export_0001.xml, Export_0002.xml and so on until a name
				// is free. The counter uses at least four digits, so after 9999 the names simply
				// get longer.
				int nCounter = 0;
				while ( File.Exists( _ExportXmlFileName))
				{
					nCounter++;
					
					_ExportXmlFileName = string.Format( @"{0}\{1}_{2}.xml", _ExportDir, sExpFileName, nCounter.ToString( "0000"));
				}
			}
			catch ( Exception e)
			{
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, this.sMsgKlassenName + " Fehler bei der Existenzprüfung der Xml-Datei " + _ExportXmlFileName + "." + Environment.NewLine + e.Message + " - [return false]", (CAutoMailProperties) null);
				
				_sLastErrorMessage = string.Format( "Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, e.Message);
				return false;
			}
			
			if ( this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, "Resultierender " + this.sMsgKlassenName + " XmlExportFilename: " + _ExportXmlFileName, (CAutoMailProperties) null);

			try
			{
                // The lock file is created before the XML file, so a lock is present for the whole
                // time the XML file exists and is open. For Export_0001.xml it is
                // Export_0001.lock. The 16 is the buffer size in bytes.
                _fsLockFile = File.Create( Path.ChangeExtension( _ExportXmlFileName, @"lock"), 16, FileOptions.DeleteOnClose);

				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " Erzeuge lock File: " + _fsLockFile.Name, (CAutoMailProperties)null);
				
				// The XML file is created empty and stays open until Close. If this or the lock
				// creation throws, the catch below closes the lock stream, which deletes the lock
				// file.
				_fsExporXml = File.Create( _ExportXmlFileName);
			}
			catch( Exception e)
			{
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, this.sMsgKlassenName + " Fehler beim Erstellen des lock File: " + e.ToString() + " - [return false]", (CAutoMailProperties) null);
				
				// Clears both stream fields so that no half-created handle is used later. The lock
				// stream is closed first, which removes the lock file because of DeleteOnClose.
				_fsExporXml = null;
				if (_fsLockFile != null) _fsLockFile.Close();
				_fsLockFile = null;
				
				_sLastErrorMessage = string.Format( "Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, e.Message);
				
				return false;
			}

            try
			{
				// Counts only .xml files directly in the export directory, including the one just
				// created. With a limit of 100 and 100 older files the count is 101 and the flag
				// is set. A failure while counting is only logged and does not stop the export.
				int nExpFileCountInDir = Directory.GetFiles( _ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;

				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0} Anzahl Dateien im Export-Verzeichnisses: {1}", this.sMsgKlassenName, nExpFileCountInDir), (CAutoMailProperties) null);
				
				// Only the flag is set here. The export continues, and callers read
				// ExpFileCountExceeds to react.
				if ( nExpFileCountInDir > _nExpFileCountExceedLim)
					_bExpFileCountExceeds = true;
			}
			catch ( Exception)
			{
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, this.sMsgKlassenName + " Fehler beim Ermitteln der Dateien im Export-Verzeichnis: " + _ExportDir, (CAutoMailProperties) null);
			}
			
			try
			{
				
				// The DataSet was created above as DsXMLExport9, so the cast gives typed access to
				// its tables.
				DsXMLExport9 data = (DsXMLExport9)_Data;

				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " Füllen der Mandantendaten...", (CAutoMailProperties) null);
				
					
				// A short-lived connection used only to read the client master record. It is
				// disposed before the BEARBEITER row is built.
				using ( OdbcConnection objConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					objConn.Open();

					// Looks up the client by number, Kanzlei and FIBU type taken from the
					// contexts.
					MandantInfo mdInfo = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int) _SystemContext.Data.Fibu, objConn);

					// When the client is not found, a placeholder row is written only if an
					// external FIBU is configured. Without one the export has no MANDANTEN row at
					// all.
					if ( mdInfo == null)
					{
                        // ggf. gelöschter Mandant
                        if (_externFibu != null)
                        {
							//erzeuge einen DummyMandanten
							DsXMLExport9.MANDANTENRow MANDANTENRow1 = data.MANDANTEN.NewMANDANTENRow();
							// Placeholder row for a client that could not be found. It keeps the
							// client number and Kanzlei from the context, names itself "Gelöschter
							// Mandant" and fills every other text field with an empty string and
							// the numbers with 0.
							MANDANTENRow1.MANDANTENNR = _MandantenContext.Data.MandantNr;
							MANDANTENRow1.KANZLEI = _MandantenContext.Data.Kanzlei;
							MANDANTENRow1.BETRIEBNR = 0;
							MANDANTENRow1.BESCHR = "Gelöschter Mandant";
							MANDANTENRow1.STEUERNR = "";
							MANDANTENRow1.USTID = "";
							MANDANTENRow1.BANKKONTO = "";
							MANDANTENRow1.BANKKONTO2 = "";
							MANDANTENRow1.BLZ = "";
							MANDANTENRow1.BLZ2 = "";
							MANDANTENRow1.IBAN = "";
							MANDANTENRow1.IBAN2 = "";
							MANDANTENRow1.FIRMENBEZ = "";
							MANDANTENRow1.STRASSE = "";
							MANDANTENRow1.PLZ = 0;
							MANDANTENRow1.ORT = "";
							MANDANTENRow1.LAND = "";
							MANDANTENRow1.TEL1 = "";
							MANDANTENRow1.TEL2 = "";
							MANDANTENRow1.FAX = "";
							MANDANTENRow1.EMAIL = "";
							MANDANTENRow1.WEB = "";
							MANDANTENRow1.POSTFACH = "";

                            data.MANDANTEN.AddMANDANTENRow(MANDANTENRow1);
						}
					}
					else
					{
						// Copies the client master data field by field into a new MANDANTEN row.
						DsXMLExport9.MANDANTENRow MANDANTENRow = data.MANDANTEN.NewMANDANTENRow();

						MANDANTENRow.MANDANTENNR = mdInfo.MANDANTENNR;
						MANDANTENRow.KANZLEI = mdInfo.KANZLEI;
						// BETRIEBNR is always written as 0 here, whatever the client record holds.
						MANDANTENRow.BETRIEBNR = 0;
						MANDANTENRow.BESCHR = mdInfo.BESCHR;
						MANDANTENRow.STEUERNR = mdInfo.STEUERNR;
						MANDANTENRow.USTID = mdInfo.USTID;
						MANDANTENRow.BANKKONTO = mdInfo.BANKKONTO;
						MANDANTENRow.BANKKONTO2 = mdInfo.BANKKONTO2;
						MANDANTENRow.BLZ = mdInfo.BLZ;
						MANDANTENRow.BLZ2 = mdInfo.BLZ2;
						MANDANTENRow.IBAN = mdInfo.IBAN;
						MANDANTENRow.IBAN2 = mdInfo.IBAN2;
						MANDANTENRow.FIRMENBEZ = mdInfo.FIRMENBEZ;
						MANDANTENRow.STRASSE = mdInfo.STRASSE;
                        // The integer PLZ column is set only when the postal code parses as a
                        // whole number. "10115" gives 10115, while "A-1010" leaves the column
                        // unset. PLZ_AN below always keeps the raw text.
                        int iPlz = 0;
                        if (int.TryParse( mdInfo.PLZ, out iPlz))
							MANDANTENRow.PLZ = iPlz;
						MANDANTENRow.ORT = mdInfo.ORT;
						MANDANTENRow.LAND = mdInfo.LAND;
						MANDANTENRow.TEL1 = mdInfo.TEL1;
						MANDANTENRow.TEL2 = mdInfo.TEL2;
						MANDANTENRow.FAX = mdInfo.FAX;
						MANDANTENRow.EMAIL = mdInfo.EMAIL;
						MANDANTENRow.WEB = mdInfo.WEB;
						MANDANTENRow.POSTFACH = mdInfo.POSTFACH;
						// Raw postal code as text, so codes that are not numeric still reach the
						// XML.
						MANDANTENRow.PLZ_AN = mdInfo.PLZ;
						//LKZ 
						MANDANTENRow.LKZ = mdInfo.LKZ;

						data.MANDANTEN.AddMANDANTENRow(MANDANTENRow);
					}

				}

				ApplyMapping2Mandant();

				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " Füllen der Mandantendaten...OK", (CAutoMailProperties) null);
				
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " Füllen der Bearbeiterdaten...", (CAutoMailProperties) null);
				
				// 3. Bearbeiter-Element füllen
				DsXMLExport9.BEARBEITERRow BEARBEITERRow = data.BEARBEITER.NewBEARBEITERRow();

				// Export timestamp in the form day.month.year hours:minutes on a 24-hour clock,
				// taken from the local clock when Open runs.
				BEARBEITERRow.EXPORTIERT_AM = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
				BEARBEITERRow.USER = _UserContext.Data.StrKuerzel;
				BEARBEITERRow.NAME = _UserContext.Data.StrUserName;

				// Exactly one BEARBEITER row is added per run. ExpDocument and Close rely on it
				// being row 0 when they write the booking period and the archivar.
				data.BEARBEITER.AddBEARBEITERRow( BEARBEITERRow);

				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + " Füllen der Bearbeiterdaten...OK", (CAutoMailProperties) null);
			}
			catch ( Exception e)
			{
				// Any failure while filling the client or operator data closes both streams,
				// removes the lock file and tries to delete the empty XML file, so no partial
				// export is left behind.
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, string.Format( "{0} Fehler beim ersten Zugriff auf DsXMLExport.{1} Fehler : {2} - [return false]",this.sMsgKlassenName, Environment.NewLine, e), (CAutoMailProperties) null);
				
				_sLastErrorMessage = string.Format( "Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, e.Message);
				
				// The XML stream is closed before the delete below, because File.Delete cannot
				// remove a file that is still open in this process.
				if ( _fsExporXml != null)
					_fsExporXml.Close();
				if (_fsLockFile != null) _fsLockFile.Close();
				_fsLockFile = null;
					
				// A failed delete is only logged. Open still returns false.
				try
				{
					File.Delete( _ExportXmlFileName);
				}
				catch ( Exception e2)
				{
					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, string.Format( "{0} Fehler beim Löschen der Export-Datei: {1} {2} Fehler : {3}", this.sMsgKlassenName, Environment.NewLine, _ExportXmlFileName, e2), (CAutoMailProperties) null);
				}
                
                return false;
			}

			// The export is open. The caller stores this result in bIsOpen.
			return true;
		}

		/// <summary>
		/// Archive accessor, created on first use in ExportChainDokuments and shared by every
		/// chained document of the run. Close drops it.
		/// </summary>
		private Dralalio.Common.Archive _arc = null;

		/// <summary>
		/// Sentinel date that marks a missing date in the booking index. Dates equal to it are left
		/// out of the Main row.
		/// </summary>
		private DateTime defDateTime = new DateTime(1900, 1, 1);

		/// <summary>
		/// Name of the subfolder below the export directory that receives every exported page,
		/// thumb, full-text, annotation and container file.
		/// </summary>
		private string _strExpFilesDirName = "Exportfiles";
		/// <summary>
		/// Temp directory assigned by Open and deleted again by Close.
		/// </summary>
		protected DirectoryInfo _diTempDir = null;

		/// <summary>
		/// Finishes the run. It applies the client mapping to the index rows and the archivar to
		/// the BEARBEITER row, and writes the XML only when at least one document was added. It
		/// then closes the file and the lock, and deletes the XML when it is empty and the temp
		/// directory when possible. It returns false when the XML could not be written or the temp
		/// directory could not be deleted.
		/// </summary>
		protected override bool Close()
		{
			// Stays true unless writing the XML or deleting the temp directory fails.
			bool bAllowExport = true;

			// The DataSet filled by Open and ExpDocument. Close does not check whether Open
			// succeeded.
			DsXMLExport9 dsXMLExport = (DsXMLExport9)_Data;

			
			//*** Mapping des Index-Feldes  "MANDANT"... wenn vorhanden

			if (_mappedMand != null)
			{
				foreach (DsXMLExport9.INDEXRow indexRow in dsXMLExport.INDEX.Rows)
				{
					// Index field names are compared in upper case, so "Mandant" and "MANDANT" are
					// both rewritten with the mapped client number.
					if (indexRow.NAME.ToUpper() == "MANDANT")
					{
						indexRow.WERT = _mappedMand.MandantNr.ToString();
					}
					else if (indexRow.NAME.ToUpper() == "SYS_ARO" && indexRow.WERT.StartsWith("MANDANTEN:", /*ignore case*/true, _SystemContext.Data.CurrentCultureInfo) && indexRow.WERT.EndsWith( ":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
					{
						// Rewrites an archive target of the form MANDANTEN:…:RECHNUNGEN to the
						// mapped number padded to eight digits. A mapped number of 42 gives
						// "MANDANTEN:00000042:RECHNUNGEN". The prefix and suffix are matched
						// without regard to case, in the configured culture.
						indexRow.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
					}
				}
			}

			// Puts the archivar adopted by ExpDocument into the single operator row, replacing the
			// current user that Open wrote there.
			if (_bHasSBA_Archivar)
			{
				// Relies on Open having added exactly one BEARBEITER row at index 0.
				DsXMLExport9.BEARBEITERRow beaRow = dsXMLExport.BEARBEITER.Rows[0] as DsXMLExport9.BEARBEITERRow;
				beaRow.USER = _sSBA_ArchivarKuerzel;
				beaRow.NAME = _sSBA_ArchivarName;
			}

            // The outer finally always closes the streams and cleans up, whether or not writing
            // succeeded.
            try
            {
                try
                {
                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::Close{1} Anzahl Heftungen:  {2}", this.sMsgKlassenName, Environment.NewLine, dsXMLExport.DOCUMENTS.Rows.Count), (CAutoMailProperties)null);

                    // The XML is written only if at least one document row exists. With zero rows,
                    // the finally below deletes the empty file instead.
                    if (dsXMLExport.DOCUMENTS.Rows.Count > 0)
                    {
                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::Close" + Environment.NewLine + " Schreibe XML:  " + _fsExporXml.Name, (CAutoMailProperties)null);

                        // WriteSchema puts the DataSet schema in front of the data, so the file
                        // can be read back into a DataSet with the same tables and relations.
                        dsXMLExport.WriteXml(_fsExporXml, XmlWriteMode.WriteSchema);
                    }
                }
                catch (Exception e)
                {
                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.ERROR, string.Format("{0}::Close{1} Fehler beim Schreiben der XML:  {2}{3} Details: {4}", this.sMsgKlassenName, Environment.NewLine, _fsExporXml, Environment.NewLine, e), (CAutoMailProperties)null);

                    // Appends rather than replaces, so messages collected during ExpDocument
                    // remain visible to the caller.
                    _sLastErrorMessage += e.Message;
                    bAllowExport = false;

                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::Close{1} Setze Heftungs-Status : IgnoreSignalLightStateXmlExport: {2}", this.sMsgKlassenName, Environment.NewLine, _ignoreSignallightStateOnXMLExport), (CAutoMailProperties)null);

                    // Rolls back the export state of every document recorded since Open, because
                    // the XML that would carry them was not written.
                    if (_lExportedDocs != null)
                    {
                        // With the signal light ignored, the FIBU flag is removed. FIBU_EXPORTED
                        // becomes NOT_EXPORTED and DMS_FIBU_EXPORTED becomes DMS_EXPORTED. Other
                        // states are left unchanged.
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

                                // Reloads the stored index of each document. This removes the
                                // "FIBU-Export am" date that ExpDocument saved, and saves only
                                // when the field is present.
                                UDDocIndex idxU = new UDDocIndex(_SystemContext);
                                idxU.LoadFromDB(doc.Guid);

                                if (idxU.IndexFields.ContainsKey("FIBU-Export am"))
                                {
                                    idxU.IndexFields.Remove("FIBU-Export am");
                                    idxU.SaveToDB(_SystemContext);
                                }
                            }
                        }
                        else
                        {
                            // The DMS counterpart. DMS_EXPORTED becomes NOT_EXPORTED,
                            // DMS_FIBU_EXPORTED becomes FIBU_EXPORTED, and the stored "DMS-Export
                            // am" date is removed.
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

                                // Each document's index is reloaded from the database by its GUID,
                                // so only the stored field is removed, not a value held in memory.
                                UDDocIndex idxU = new UDDocIndex(_SystemContext);
                                idxU.LoadFromDB(doc.Guid);

                                if (idxU.IndexFields.ContainsKey("DMS-Export am"))
                                {
                                    idxU.IndexFields.Remove("DMS-Export am");
                                    idxU.SaveToDB(_SystemContext);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The archive accessor belongs to one run. A later Open and ExpDocument create a
                // new one.
                _arc = null;

                try
                {
                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::Close{1} Heftungs-Anzahl: {2}", this.sMsgKlassenName, Environment.NewLine, dsXMLExport.DOCUMENTS.Rows.Count), (CAutoMailProperties)null);

                    // The XML stream is closed before the delete below, because an open file
                    // cannot be deleted.
                    _fsExporXml.Close();
    
                    // A run with no added document leaves no XML file behind.
                    if (dsXMLExport.DOCUMENTS.Rows.Count == 0)
                    {
                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::Close" + Environment.NewLine + " Löschen der Export-Datei: " + _ExportXmlFileName, (CAutoMailProperties)null);

                        File.Delete(_ExportXmlFileName);
                    }
                    _fsExporXml = null;
    
                    // Closing the lock stream deletes the lock file through DeleteOnClose. This
                    // marks the export as finished for anyone watching the directory. An exception
                    // anywhere in this block is only logged.
                    _fsLockFile.Close();
    
                }
                catch ( Exception e2)
                {
                    if ( this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, string.Format( "{0}::Close{1} Löschen der Export-Datei schlug fehl: {2}", this.sMsgKlassenName, Environment.NewLine, e2.ToString()), (CAutoMailProperties) null);
				}
				
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::Close" + Environment.NewLine + " Löschen des Temporären-Verzeichnises: " + _diTempDir.FullName, (CAutoMailProperties) null);
				
				// DirectoryInfo.Delete without the recursive flag removes only an empty directory.
				// If files remain in the temp directory, the delete throws and Close returns
				// false.
				if ( _diTempDir != null && Directory.Exists( _diTempDir.FullName))
				{
					try
					{
						// Removes the per-user temp directory assigned in Open.
						_diTempDir.Delete();
					}
					catch ( Exception e)
					{
						if ( this._SystemContext.Data.LOG_ARC_EXPORT)
							LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, string.Format( "{0}::Close{1} Löschen des Temporären-Verzeichnises schlug fehl: {2}", this.sMsgKlassenName, Environment.NewLine, e), (CAutoMailProperties) null);

                        // A temp directory that cannot be removed makes Close report failure, even
                        // though the XML may already have been written.
                        bAllowExport = false;
                    }
				}
			}

			// False if writing the XML or removing the temp directory failed, otherwise true.
			return bAllowExport;
		}

        /// <summary>
        /// Exports one document. It skips documents already DMS exported (when states are set) and
        /// documents without a green signal light (unless that check is switched off). It opens the
        /// export lazily, builds the document, index, booking, goods-receipt and file rows in local
        /// lists, and adds them to the DataSet only when everything succeeded. It then records the
        /// export state, follows chained documents, and closes the export right away when the call
        /// is not part of a folder export. Skipped documents return true, failures return false,
        /// and messages collect in _sLastErrorMessage.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // Becomes false as soon as any stage fails. Its final value decides whether the
            // collected rows are added to the DataSet or the written files are deleted.
            bool bAllowExport = true;

            // This try has only a finally, so exceptions not caught inside, such as the SBA
            // archivar checks, leave ExpDocument after the XML has been dumped to the log.
            try
            {
			if ( this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Heftung: " + Heftung.Name, (CAutoMailProperties) null);
			
			// For the UNIARCH_UD module, container output, origin files and annotation branding
			// are switched off for this and all later documents of this instance.
			if ( _modul == UniarchModul.UNIARCH_UD)
			{
				//UD-Export ausschalten
				_fileOutType = ExtDmsOutFileType.DEFAULT;
				_bExportWithOrigins = false;
				_bExportWithAnnoBranding = false;
			}

			// Decided from the document's archive target. It controls whether Main, Split, KONTEN
			// and PERSONENKONTEN rows are built.
			bool bIsRechnung = common_cs.CHelpers.IsRechnung( Heftung.ZielARO);
			
			// With SetDocState on, a document already carrying a DMS export state is skipped and
			// reported as success. It is not counted in nExportedDocCounter and does not open the
			// export.
			if ( this._bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED
				|| Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
			{
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Export Status: ( (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)", (CAutoMailProperties) null);
				
				return true;
			}

			if ( this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} IgnoreSignallightStateOnXMLExport : {2}", this.sMsgKlassenName, Environment.NewLine, this.IgnoreSignallightStateOnXMLExport), (CAutoMailProperties) null);

			// Documents whose signal light is not green are skipped with true. They open nothing
			// and are not counted.
			if ( !this.IgnoreSignallightStateOnXMLExport)
			{
				//Immer müssen die Heftungen mit grüner SL überprüft werden!
				if ( Heftung.SignalLightState != ThumbSLightState.GREEN)
					return true;
			}
				
			if ( this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.GetAsUDDocument().GetDocIndex()) ", (CAutoMailProperties) null);

			// Loads the document's index. Its fields feed the INDEX rows, and it is changed and
			// saved again for the document number, the deep link and the export date.
			UDDocIndex idx = Heftung.GetAsUDDocumentExt( true).GetDocIndex();

			//Defaultbelegung für Exportorchdoc
			string sOrgKuerzel = _UserContext.Data.StrKuerzel;
			// By default the current user is written as creator (ERSTELLER) of every file row.
			string sOrgName = _UserContext.Data.StrUserName;
			
			// Once an archivar was adopted for this run, it is used for every later document. The
			// document's own SBA_ARCHIVAR entry is ignored and only removed, so it never appears
			// in the INDEX rows.
			if ( _bHasSBA_Archivar)
			{
				sOrgKuerzel = _sSBA_ArchivarKuerzel;
				sOrgName = _sSBA_ArchivarName;

				// The SBA_ARCHIVAR entry is taken out of the in-memory index here, so it is
				// missing from the INDEX rows built later.
				if ( idx.IndexFields.ContainsKey( "SBA_ARCHIVAR"))
				{
					idx.IndexFields.Remove( "SBA_ARCHIVAR");
				}
			}
			else
			{
				// Without an adopted archivar, a non-empty SBA_ARCHIVAR entry becomes the creator.
				// With current user AB and SBA_ARCHIVAR CD, CD is looked up and then used for this
				// and all later documents. With SBA_ARCHIVAR AB, nothing is adopted.
				if ( idx.IndexFields.ContainsKey( "SBA_ARCHIVAR"))
				{
					string sArchivar = idx.IndexFields[ "SBA_ARCHIVAR"];

					if ( !string.IsNullOrEmpty( sArchivar))
					{
						sOrgKuerzel = sArchivar;

						// A different user is checked against the user table before it is adopted.
						// The connection exists only for this lookup.
						if ( sOrgKuerzel != _UserContext.Data.StrKuerzel)
						{
							//überprüfen, ob der ausgewählte Archivar verwendet werden kann
							using ( OdbcConnection objConnFENSAREXArc = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD))
							{
								objConnFENSAREXArc.Open();
								// Looks up the archivar by the short code taken from the index.
								UserInfo fensarexInfo =  User.GetById( sOrgKuerzel, objConnFENSAREXArc);

								// An unknown user or a lookup error throws. Because this is before
								// the inner try, the exception leaves ExpDocument and the document
								// is neither exported nor counted.
								if ( fensarexInfo == null)
								{
									throw new Exception( string.Format( @"Benutzerkürzel '{0}' aus 'SBA_ARCHIVAR' - Indexeintrag  existiert nicht im System.", sOrgKuerzel));
								}

								if ( fensarexInfo.Error != null)
								{
									throw new Exception( string.Format( @"Fehler beim Zugriff  auf Benutzer mit dem Kürzel '{0}' aus 'SBA_ARCHIVAR' - Indexeintrag. {1} {2}", sOrgKuerzel, Environment.NewLine, fensarexInfo.Error.ErrorMsg));
								}

								sOrgName = fensarexInfo.NAME;
							}

							// Stores the archivar for the rest of the run. Close uses it for the
							// BEARBEITER row.
							_sSBA_ArchivarKuerzel = sOrgKuerzel;
							_sSBA_ArchivarName = sOrgName;

							_bHasSBA_Archivar = true;
						}
					}

					// The field is removed whether or not it was used, so SBA_ARCHIVAR never
					// reaches the exported index.
					idx.IndexFields.Remove( "SBA_ARCHIVAR");
				}
			}
		
			// The export is opened lazily on the first document that passes the filters. bIsOpen
			// comes from the base class and is reset below after a single-document export.
			if ( !bIsOpen)
				bIsOpen = Open();
				
			// If Open failed, the document is rejected. _sLastErrorMessage holds Open's reason
			// where it set one.
			if ( !bIsOpen)
			{
				if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " !bIsOpen - [return false]", (CAutoMailProperties) null);
					
				return false;
			}

			// Typed view of the DataSet prepared by Open.
			DsXMLExport9 dsXMLExport = (DsXMLExport9)_Data;
			
			//Klasse BEARBEITER belegen
			
			if ( dsXMLExport.BEARBEITER.Rows.Count == 1 
                        && Heftung.Parent != null && Heftung.Parent is CFolder)
			{
				// The booking period is taken only from a folder whose parent stack belongs to the
				// UNIARCH_BU_BERLEG module. Every such document overwrites it, so the last one
				// exported wins.
				DsXMLExport9.BEARBEITERRow beaRow = dsXMLExport.BEARBEITER.Rows[ 0] as DsXMLExport9.BEARBEITERRow;
				CStack stack = null;
				
				// Only a folder that has a parent is followed up to its stack.
				if ( ( Heftung.Parent as CFolder).Parent != null)
			    {
					stack = (Heftung.Parent as CFolder).Parent as CStack;
					if ( stack.Modul == UniarchModul.UNIARCH_BU_BERLEG)
						beaRow.BUCHUNGSZEITRAUM = stack.StrBuPeriode;
			    }
				
			}
			
			if ( this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle neue HeftungsRow", (CAutoMailProperties) null);
			
			// The document row is created but not yet added. It and all rows pointing to it are
			// added at the end only if bAllowExport is still true, so a failed document leaves the
			// DataSet unchanged.
			DsXMLExport9.DOCUMENTSRow docRow = dsXMLExport.DOCUMENTS.NewDOCUMENTSRow();
			
			DsXMLExport9.MainRow mainRow = null;
			
			// Local collections for one document. They are added to the DataSet together in the
			// commit step below, or discarded when the document fails.
			List<CSachkonto> lSachKonten = new List<CSachkonto>();
			
			List<DsXMLExport9.SplitRow> lSplitRows = new List<DsXMLExport9.SplitRow>();
			
			List<DsXMLExport9.PERSONENKONTENRow> lPersonenkonto = new List<DsXMLExport9.PERSONENKONTENRow>();
			
			List<DsXMLExport9.INDEXRow> lIndexRows = new List<DsXMLExport9.INDEXRow>();
			
			List<DsXMLExport9.EXT_INDEXRow> lExtIndexRows = new List<DsXMLExport9.EXT_INDEXRow>();
			
			List<DsXMLExport9.FILESRow> lFileRows = new List<DsXMLExport9.FILESRow>();
			
			// Every file written to disk for this document. They are deleted again when the
			// document fails.
			List<string> lExportedFiles = new List<string>();

            // WARENEINGANG rows from direct goods-receipt assignments (lWareneingang) and from
            // BuWk assignments (lSYS_EXT_WE) are kept apart but committed to the same table.
            List<DsXMLExport9.WARENEINGANGRow> lWareneingang = new List<DsXMLExport9.WARENEINGANGRow>();// Für Direktzuweisung
            List<DsXMLExport9.WARENEINGANGRow> lSYS_EXT_WE = new List<DsXMLExport9.WARENEINGANGRow>();// Für Externe Zuweisung

			// The document row is keyed by the index's DocUID. ExportChainDokuments checks later
			// whether a linked document is already present by looking for its ID in HEFT_ID.
			docRow.HEFT_ID = idx.DocUID;

			// Zero-based running number. The first document of a run gets 0 and the second 1, and
			// chained documents continue the same sequence.
			docRow.LND_NR = dsXMLExport.DOCUMENTS.Rows.Count;
			
			// Declared outside the using so the finally below can close it if an exception leaves
			// the block.
			OdbcConnection objConn = null;
			
			// Exceptions from database access, file handling and branding are caught at the end of
			// this try. They fail only this document.
			try
            {
                // One connection serves the booking, goods-receipt, document number, deep link and
                // history steps of this document.
                using (objConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {

                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} IsRechnung : {2}", this.sMsgKlassenName, Environment.NewLine, bIsRechnung), (CAutoMailProperties)null);

                    objConn.Open();

                    // Booking data is exported only for invoices. Other documents get no Main,
                    // Split, KONTEN or PERSONENKONTEN rows.
                    if (bIsRechnung)
                    {
                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Main-Index", (CAutoMailProperties)null);

                        // The Main row mirrors the document's SYS_BU_MAIN index and is linked to
                        // the document row. It is added to the table only at commit time.
                        mainRow = dsXMLExport.Main.NewMainRow();

                        mainRow.UST_ID = idx.Sys_bu_MainRow.UST_ID;
                        mainRow.BELEGFELD_1 = idx.Sys_bu_MainRow.BELEGFELD1;
                        mainRow.BRUTTO = idx.Sys_bu_MainRow.BRUTTO;

                        // A date equal to the sentinel is treated as missing, and the column is
                        // left unset.
                        if (idx.Sys_bu_MainRow.BELEGDATUM != defDateTime)
                            mainRow.DATUM = idx.Sys_bu_MainRow.BELEGDATUM;

                        if (idx.Sys_bu_MainRow.FAELLIGKEIT != defDateTime)
                            mainRow.FAELLIGKEIT = idx.Sys_bu_MainRow.FAELLIGKEIT;

                        mainRow.HEFT_ID = Heftung.Guid;

                        // A GKONTO of -1 means no contra account. Otherwise the account and its
                        // subaccount are collected for the KONTEN table.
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
                        // Links the Main row to the not yet added document row. The relation
                        // columns are filled from it.
                        mainRow.DOCUMENTSRow = docRow;

                        mainRow.NETTO = idx.Sys_bu_MainRow.NETTO;
                        mainRow.MWST_BETRAG_1 = idx.Sys_bu_MainRow.MWST_BETRAG_1;
                        mainRow.SK_PERCENT = idx.Sys_bu_MainRow.SK_PERCENT;
                        mainRow.SK_T = idx.Sys_bu_MainRow.SK_T;
                        mainRow.SK_SKONTOABZUG = idx.Sys_bu_MainRow.SK_SKONTOABZUG;

                        // The optional columns are copied only when set in the source row. Reading
                        // a null column of a typed row throws, so each one is checked first.
                        if (!idx.Sys_bu_MainRow.IsSK_FRISTNull())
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

                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Main-Index....OK", (CAutoMailProperties)null);

                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Split-Index", (CAutoMailProperties)null);

                        // One Split row per split line of the booking. All of them point to the
                        // same Main row and the document's GUID.
                        foreach (dSBewegungsDaten.SYS_BU_SPLITRow row in idx.Sys_bu_SplitDataTable.Rows)
                        {
                            DsXMLExport9.SplitRow splitRow = dsXMLExport.Split.NewSplitRow();

                            splitRow.BELEGFELD_2 = row.BELEGFELD2;
                            splitRow.BRUTTO = row.BRUTTO;

                            splitRow.GKONTO = row.GKONTO;

                            // Contra accounts of split lines are collected the same way as the
                            // Main row's. Duplicates are merged in MerkeSachKonto.
                            if (row.GKONTO != -1)
                            {
                                MerkeSachKonto(_externFibu, row.GKONTO, row.UKNR, lSachKonten);
                            }

                            splitRow.HEFT_ID = Heftung.Guid;
                            // Links the split to the Main row of this document.
                            splitRow.MainRow = mainRow; //übernehme evtl. verknüpfte Main-Row

                            splitRow.MWST = row.MWST;
                            splitRow.NETTO = row.NETTO;
                            splitRow.SLBU = row.SL_BU;

                            splitRow.KOST_1 = row.KOST1;
                            splitRow.KOST_2 = row.KOST2;
                            splitRow.KOSTMENGE = row.KOSTMENGE;

                            splitRow.SPLITNR = row.SPLITNR;
                            splitRow.UKNR = row.UKNR;

                            if (!row.IsBUTEXTNull())
                            {
                                splitRow.TEXT = row.BUTEXT;
                            }

                            // A split without its own GUID gets a new one, 32 upper-case hex
                            // characters, so every exported split can be identified.
                            if (!row.IsBU_SLPIT_GUIDNull())
                                splitRow.BU_SLPIT_GUID = row.BU_SLPIT_GUID;
                            else
                                splitRow.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

                            if (!row.IsSYS_STRING_01Null())
                                splitRow.SYS_STRING_01 = row.SYS_STRING_01;
                            if (!row.IsSYS_STRING_02Null())
                                splitRow.SYS_STRING_02 = row.SYS_STRING_02;
                            if (!row.IsSYS_STRING_03Null())
                                splitRow.SYS_STRING_03 = row.SYS_STRING_03;
                            if (!row.IsSYS_STRING_04Null())
                                splitRow.SYS_STRING_04 = row.SYS_STRING_04;
                            if (!row.IsSYS_STRING_05Null())
                                splitRow.SYS_STRING_05 = row.SYS_STRING_05;
                            if (!row.IsSYS_STRING_06Null())
                                splitRow.SYS_STRING_06 = row.SYS_STRING_06;
                            if (!row.IsSYS_STRING_07Null())
                                splitRow.SYS_STRING_07 = row.SYS_STRING_07;
                            if (!row.IsSYS_STRING_08Null())
                                splitRow.SYS_STRING_08 = row.SYS_STRING_08;
                            if (!row.IsSYS_STRING_09Null())
                                splitRow.SYS_STRING_09 = row.SYS_STRING_09;
                            if (!row.IsSYS_STRING_10Null())
                                splitRow.SYS_STRING_10 = row.SYS_STRING_10;
                            if (!row.IsSYS_DATUM_01Null())
                                splitRow.SYS_DATUM_01 = row.SYS_DATUM_01;
                            if (!row.IsSYS_DATUM_02Null())
                                splitRow.SYS_DATUM_02 = row.SYS_DATUM_02;
                            if (!row.IsSYS_DATUM_03Null())
                                splitRow.SYS_DATUM_03 = row.SYS_DATUM_03;
                            if (!row.IsSYS_DATUM_04Null())
                                splitRow.SYS_DATUM_04 = row.SYS_DATUM_04;
                            if (!row.IsSYS_DATUM_05Null())
                                splitRow.SYS_DATUM_05 = row.SYS_DATUM_05;
                            if (!row.IsWF_IDNull())
                                splitRow.WF_ID = row.WF_ID;
                            if (!row.IsKUERZELNull())
                                splitRow.KUERZEL = row.KUERZEL;
                            if (!row.IsERSTELLTNull())
                                splitRow.ERSTELLT = row.ERSTELLT;
                            if (!row.IsPOSNull())
                                splitRow.POS = row.POS;

                            // Collected only. The rows are added to the Split table after the
                            // document has passed all stages.
                            lSplitRows.Add(splitRow);
                        }

                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Split-Index....OK", (CAutoMailProperties)null);

                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Personenkonten", (CAutoMailProperties)null);

                        // The booking's KONTO is first looked up as a personal account. Each
                        // account type that exists under that number gives one row.
                        DsXMLExport9.PERSONENKONTENRow[] PersonenKonten2 = GetLieferantenRows(_externFibu, dsXMLExport, idx.Sys_bu_MainRow.KONTO);

                        // If no personal account matches and KONTO is above 0, it is treated as a
                        // ledger account without subaccount and goes to the KONTEN table instead.
                        if ( PersonenKonten2.Length > 0)
                        {
                            lPersonenkonto.AddRange( PersonenKonten2);
                        }
                        else
                        {
                            //Sachkonto der Rechnung mitübertragen
                            if (idx.Sys_bu_MainRow.KONTO > 0)
                                MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.KONTO, -1, lSachKonten);//UKNR wird keines ermittelt 

                        }

                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Personenkonten.....OK", (CAutoMailProperties)null);
                    }

                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Wareneingang", (CAutoMailProperties)null);

                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Lieferschein: {2}", this.sMsgKlassenName, Environment.NewLine, common_cs.CHelpers.IsLieferschein( Heftung.ZielARO)), (CAutoMailProperties)null);

                    // Direct goods-receipt records are read only for delivery-note documents.
                    if ( common_cs.CHelpers.IsLieferschein( Heftung.ZielARO))
                    {
						// All goods-receipt records stored for this document's GUID.
						WareneingangInfo[] weInfos = Wareneingang.GetAllByHeftID(Heftung.Guid, objConn);

						if ( weInfos != null && weInfos.Length > 0)
						{
							foreach( WareneingangInfo weInfo in weInfos)
							{
								DsXMLExport9.WARENEINGANGRow rowWareneingang = dsXMLExport.WARENEINGANG.NewWARENEINGANGRow();
								// Each record becomes a WARENEINGANG row linked to the document
								// row. IDENT1 to IDENT9 are copied only when not null.
								rowWareneingang.DOCUMENTSRow = docRow;

								rowWareneingang.ID_BU_WK = weInfo.WK_ID;
                                rowWareneingang.EINLESE_DATUM = weInfo.EINLESE_DATUM;
								rowWareneingang.INT_ARTIKEL_NR = weInfo.INT_ARTIKEL_NR;
								rowWareneingang.INT_ARTIKEL_BEZ = weInfo.INT_ARTIKEL_BEZ;
								rowWareneingang.MENGE = weInfo.MENGE;
								rowWareneingang.MENGE_ART = weInfo.MENGE_ART;
								rowWareneingang.NETTO_PREIS = weInfo.NETTO_PREIS;
								rowWareneingang.BRUTTO_PREIS = weInfo.BRUTTO_PREIS;
								rowWareneingang.MWST = weInfo.MWST;
								rowWareneingang.EAN = weInfo.EAN;
								rowWareneingang.PZN = weInfo.PZN;
								rowWareneingang.EXT_ARTIKEL_NR = weInfo.EXT_ARTIKEL_NR;
								rowWareneingang.EXT_ARTIKEL_BEZ = weInfo.EXT_ARTIKEL_BEZ;
								if (weInfo.IDENT1 != null)
									rowWareneingang.IDENT1 = weInfo.IDENT1;
								if (weInfo.IDENT2 != null)
									rowWareneingang.IDENT2 = weInfo.IDENT2;
								if (weInfo.IDENT3 != null)
									rowWareneingang.IDENT3 = weInfo.IDENT3;
								if (weInfo.IDENT4 != null)
									rowWareneingang.IDENT4 = weInfo.IDENT4;
								if (weInfo.IDENT5 != null)
									rowWareneingang.IDENT5 = weInfo.IDENT5;
								if (weInfo.IDENT6 != null)
									rowWareneingang.IDENT6 = weInfo.IDENT6;
								if (weInfo.IDENT7 != null)
									rowWareneingang.IDENT7 = weInfo.IDENT7;
								if (weInfo.IDENT8 != null)
									rowWareneingang.IDENT8 = weInfo.IDENT8;
								if (weInfo.IDENT9 != null)
									rowWareneingang.IDENT9 = weInfo.IDENT9;
								rowWareneingang.BESTELL_DATUM = weInfo.BESTELL_DATUM;
								rowWareneingang.BESTELLER = weInfo.BESTELLER;
								rowWareneingang.LIEF_HEFT_ID = weInfo.LIEF_HEFT_ID;
								rowWareneingang.INT_LIEFERANT = weInfo.INT_LIEFERANT;
								rowWareneingang.EXT_LIEFERANT = weInfo.EXT_LIEFERANT;
								rowWareneingang.WE_DATUM = weInfo.WE_DATUM;
								// The delivery note number comes from the document's
								// "Lieferscheinnummer" index field.
								if ( common_cs.CHelpers.IsLieferschein( Heftung.ZielARO))
									rowWareneingang.WE_SCHEIN_NR = idx.GetIndexField( "Lieferscheinnummer");
								else
									rowWareneingang.WE_SCHEIN_NR = string.Empty;
								lWareneingang.Add( rowWareneingang);

							}
						}
					}
					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Wareneingang....OK", (CAutoMailProperties)null);

					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " SYS_BU_WK", (CAutoMailProperties)null);

                    // BuWk assignments are read for every document type, not only for delivery
                    // notes or invoices.
                    BuWkInfo[] buWkInfos = UAManagement.Wawi.BuWk.GetByHeftID( Heftung.Guid, objConn);

					if ( buWkInfos != null && buWkInfos.Length > 0)
					{
						foreach( BuWkInfo buWkInfo in buWkInfos)
						{
							DsXMLExport9.WARENEINGANGRow rowWareneingang = dsXMLExport.WARENEINGANG.NewWARENEINGANGRow();
							rowWareneingang.DOCUMENTSRow = docRow;

							rowWareneingang.ID_BU_WK = buWkInfo.ID_BU_WK;

                            rowWareneingang.EINLESE_DATUM = buWkInfo.EINLESE_DATUM;
							rowWareneingang.INT_ARTIKEL_NR = buWkInfo.INT_ARTIKEL_NR;
							rowWareneingang.INT_ARTIKEL_BEZ = buWkInfo.INT_ARTIKEL_BEZ;
							rowWareneingang.MENGE = buWkInfo.MENGE;
							rowWareneingang.MENGE_ART = buWkInfo.MENGE_ART;
							rowWareneingang.NETTO_PREIS = buWkInfo.NETTO_PREIS;
							rowWareneingang.BRUTTO_PREIS = buWkInfo.BRUTTO_PREIS;
							rowWareneingang.MWST = buWkInfo.MWST;
							rowWareneingang.EAN = buWkInfo.EAN;
							rowWareneingang.PZN = buWkInfo.PZN;
							rowWareneingang.EXT_ARTIKEL_NR = buWkInfo.EXT_ARTIKEL_NR;
							rowWareneingang.EXT_ARTIKEL_BEZ = buWkInfo.EXT_ARTIKEL_BEZ;
							if (buWkInfo.IDENT1 != null)
								rowWareneingang.IDENT1 = buWkInfo.IDENT1;
							if (buWkInfo.IDENT2 != null)
								rowWareneingang.IDENT2 = buWkInfo.IDENT2;
							if (buWkInfo.IDENT3 != null)
								rowWareneingang.IDENT3 = buWkInfo.IDENT3;
							if (buWkInfo.IDENT4 != null)
								rowWareneingang.IDENT4 = buWkInfo.IDENT4;
							if (buWkInfo.IDENT5 != null)
								rowWareneingang.IDENT5 = buWkInfo.IDENT5;
							if (buWkInfo.IDENT6 != null)
								rowWareneingang.IDENT6 = buWkInfo.IDENT6;
							if (buWkInfo.IDENT7 != null)
								rowWareneingang.IDENT7 = buWkInfo.IDENT7;
							if (buWkInfo.IDENT8 != null)
								rowWareneingang.IDENT8 = buWkInfo.IDENT8;
							if (buWkInfo.IDENT9 != null)
								rowWareneingang.IDENT9 = buWkInfo.IDENT9;
							rowWareneingang.BESTELL_DATUM = buWkInfo.BESTELL_DATUM;
							rowWareneingang.BESTELLER = buWkInfo.BESTELLER;
							rowWareneingang.LIEF_HEFT_ID = buWkInfo.LIEF_HEFT_ID;
							rowWareneingang.INT_LIEFERANT = buWkInfo.INT_LIEFERANT;
							rowWareneingang.EXT_LIEFERANT = buWkInfo.EXT_LIEFERANT;
							rowWareneingang.WE_DATUM = buWkInfo.WE_DATUM;

							// The nullable correction and total columns are set only when a value
							// exists. A missing correction therefore stays empty in the XML
							// instead of 0.
							if (buWkInfo.KORREKTUR_MENGE.HasValue)
                            {
                                rowWareneingang.KORREKTUR_MENGE = Convert.ToDouble(buWkInfo.KORREKTUR_MENGE);
                            }
                            if (buWkInfo.KORREKTUR_BRUTTO_PREIS.HasValue)
                            {
                                rowWareneingang.KORREKTUR_BRUTTO_PREIS = Convert.ToDouble(buWkInfo.KORREKTUR_BRUTTO_PREIS);
                            }
                            if (buWkInfo.KORREKTUR_NETTO_PREIS.HasValue)
                            {
                                rowWareneingang.KORREKTUR_NETTO_PREIS = Convert.ToDouble(buWkInfo.KORREKTUR_NETTO_PREIS);
                            }
                            if (buWkInfo.KORREKTUR_MWST.HasValue)
                            {
                                rowWareneingang.KORREKTUR_MWST = Convert.ToDouble(buWkInfo.KORREKTUR_MWST);
                            }
							rowWareneingang.MENGE_KORREKTUR_GRUND = buWkInfo.MENGE_KORREKTUR_GRUND;
							rowWareneingang.PREIS_KORREKTUR_GRUND = buWkInfo.PREIS_KORREKTUR_GRUND;
							rowWareneingang.MENGE_KORREKTUR_TEXT = buWkInfo.MENGE_KORREKTUR_TEXT;
							rowWareneingang.PREIS_KORREKTUR_TEXT = buWkInfo.PREIS_KORREKTUR_TEXT;
							rowWareneingang.KORREKTUR_MENGE_ART = buWkInfo.KORREKTUR_MENGE_ART;

							if (buWkInfo.BRUTTO_PREIS_GESAMT.HasValue)
                            {
                                rowWareneingang.BRUTTO_PREIS_GESAMT = Convert.ToDouble(buWkInfo.BRUTTO_PREIS_GESAMT);
                            }
                            if (buWkInfo.NETTO_PREIS_GESAMT.HasValue)
                            {
                                rowWareneingang.NETTO_PREIS_GESAMT = Convert.ToDouble(buWkInfo.NETTO_PREIS_GESAMT);
                            }
                            if (buWkInfo.KORREKTUR_BRUTTO_PREIS_GESAMT.HasValue)
                            {
                                rowWareneingang.KORREKTUR_BRUTTO_PREIS_GESAMT = Convert.ToDouble(buWkInfo.KORREKTUR_BRUTTO_PREIS_GESAMT);
                            }
                            if (buWkInfo.KORREKTUR_NETTO_PREIS_GESAMT.HasValue)
                            {
                                rowWareneingang.KORREKTUR_NETTO_PREIS_GESAMT = Convert.ToDouble(buWkInfo.KORREKTUR_NETTO_PREIS_GESAMT);
                            }
							rowWareneingang.KONTENVORSCHLAG = buWkInfo.KONTENVORSCHLAG;
							rowWareneingang.WE_SCHEIN_NR = buWkInfo.WE_SCHEIN_NR;
							// Collected separately from the direct goods-receipt rows and
							// committed after them.
							lSYS_EXT_WE.Add( rowWareneingang);
						}
					}

					if (this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " SYS_BU_WK....OK", (CAutoMailProperties)null);

					// The index is saved only when UpdateBelegNr reports a change.
					if ( idx.UpdateBelegNr( _MandantenContext, objConn))
						idx.SaveToDB( _SystemContext, Heftung.Guid);

					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Generiere DeepLinks", (CAutoMailProperties) null);

                    // Deep links are created only when a deep link mode above 0 is configured and
                    // a web host is set.
                    if (_SystemContext.Data.DeepLinkModeByExport > 0 && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
                    {
                        try
                        {
                            if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....", (CAutoMailProperties)null);

                            // Message boxes are suppressed while archiving and the previous
                            // setting is restored afterwards, so an unattended export does not
                            // stop at a dialog.
                            bool bSupresstMessageBox4Archiv = Heftung.SuppressMessageBox;
                            Heftung.SuppressMessageBox = true;

                            bool bAllowArchivCreationIfNecessary = true;
                            // A document not just archived is archived again. An ARCHIVED state is
                            // first reset to NOT_ARCHIVED so ArchivierenIntern runs in full. Only
                            // an OK result allows the link.
                            if ( !Heftung.JustAchived)
                            {
                                //Die Archiv-Autorisierung muss aus dem Archiv entfernt werden, damit sie beim Archivieren
                                //anhand des NEUEN Benutzerkürzels neu aufgebaut werden kann
                                if (Heftung.ArchivStatus == ArchivingState.ARCHIVED)
                                {
                                    Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;
                                }
                                // Only an OK result from ArchivierenIntern lets the deep link be
                                // created.
                                bAllowArchivCreationIfNecessary =  Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
                            }

                            if (bAllowArchivCreationIfNecessary)
                            {
                                if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                {
                                    LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....OK", (CAutoMailProperties)null);
                                    LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Heftung.ArchivId: " + Heftung.ArchivID, (CAutoMailProperties)null);
                                }

                                //DL im DMS festlegen
                                if ( !string.IsNullOrEmpty( Heftung.ArchivID))
                                {
                                    // The link is issued by the export's creator. It is valid from
                                    // now, points at the archived document and is stored under a
                                    // new publish ID.
                                    DeepLinkInfo info = new DeepLinkInfo();
                                    info.Hostname = _SystemContext.Data.UAWebHostUri;
                                    info.IssuedFrom = sOrgKuerzel;
                                    // Mode 1 issues the link to GAST. Every other mode above 0
                                    // issues it to HAS_ARC_FOLDER_RIGHT.
                                    if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1) // free
                                        info.IssuedTo = @"GAST";
                                    else
                                        info.IssuedTo = @"HAS_ARC_FOLDER_RIGHT";
                                    info.ValidFrom = DateTime.Now;
                                    info.DocUID = Heftung.ArchivID;
                                    // The publish ID is a new 32-character upper-case hex GUID. It
                                    // is the only variable part of the link.
                                    info.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                                    info.Source = DL_DOC_SOURCE.ARCHIVE;
                                    info.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;
                                    DeepLinkMng.SavePublishDeepLinkToDB(info, objConn);
                                    // The link is the host URI, then /PDV?PID=, then the publish
                                    // ID.
                                    string sDeepLinkStr = info.Hostname + @"/PDV?PID=" + info.PublishUID;
                                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " DeepLink zum Index hinzufügen: " + sDeepLinkStr, (CAutoMailProperties)null);
                                    // Because the INDEX rows are built afterwards, DEEP_LINK is
                                    // included in the exported index.
                                    idx.SetIndexField("DEEP_LINK", sDeepLinkStr);
                                }
                            }
                            else
                            {
                                if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                    LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....Schlug fehl", (CAutoMailProperties)null);
                            }
                            // Restores the caller's message box setting after archiving.
                            Heftung.SuppressMessageBox = bSupresstMessageBox4Archiv;
                        }
                        catch
                        {
                            if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Generiere DeepLinks..... Fehler", (CAutoMailProperties)null);

                            // A failed deep link only adds a message. The document is still
                            // exported without the DEEP_LINK field.
                            _sLastErrorMessage += @"Der Deep-Link konnte nicht erzeugt werden.";
                        }
                    }

                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Index füllen Anzahl Index-Feldern: {2}" , this.sMsgKlassenName, Environment.NewLine, idx.IndexFields.Count), (CAutoMailProperties) null);
				
                    // One INDEX row per index field as it is now, including DEEP_LINK and without
                    // SBA_ARCHIVAR.
                    foreach (KeyValuePair<string, string> kvp in idx.IndexFields)
                    {
                        DsXMLExport9.INDEXRow indexRow = dsXMLExport.INDEX.NewINDEXRow();
                        indexRow.DOCUMENTSRow = docRow;
                        indexRow.NAME = kvp.Key;
                        indexRow.WERT = kvp.Value;

                        lIndexRows.Add(indexRow);

                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD " + kvp.Key + " : " + kvp.Value, (CAutoMailProperties)null);
                    }

                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Externen Index laden.", (CAutoMailProperties)null);

                    // The external index is loaded from the capture source by the document's GUID
                    // and exported as EXT_INDEX rows.
                    Dralalio.UACommon.ExternDocIndex edIndex = new Dralalio.UACommon.ExternDocIndex(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid, Dralalio.UACommon.DOC_SOURCE.CAPTURE);
                    edIndex.Load();
					
					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Externen Index füllen Anzahl Index-Feldern: {2}" , this.sMsgKlassenName, Environment.NewLine, idx.IndexFields.Count), (CAutoMailProperties) null);

					// The external index adds rows only. It does not change the document index.
					foreach (KeyValuePair<string, string> kvp in edIndex.ExternIndex)
					{
                        DsXMLExport9.EXT_INDEXRow indexRow = dsXMLExport.EXT_INDEX.NewEXT_INDEXRow();
                        indexRow.DOCUMENTSRow = docRow;
                        indexRow.NAME = kvp.Key;
                        indexRow.WERT = kvp.Value;

                        lExtIndexRows.Add(indexRow);

                        if (this._SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD " + kvp.Key + " : " + kvp.Value, (CAutoMailProperties)null);
					}

					if (this._SystemContext.Data.LOG_ARC_EXPORT)
					{
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Einstellung OnlyXML: {2}", this.sMsgKlassenName, Environment.NewLine, _bOnlyXML), (CAutoMailProperties) null);
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Dateien füllen ....", (CAutoMailProperties) null);
					}
					
					// Page files are exported only when OnlyXML is off. Otherwise the XML carries
					// index and booking data without FILES rows.
					if ( !_bOnlyXML)
					{
						// Per-document scratch directory below the user's temp path. The branded
						// container export uses it, and it is deleted recursively when the file
						// stage ends.
						string sDocTempDir = System.IO.Path.Combine( _UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
						
						try
						{
							Directory.CreateDirectory( sDocTempDir);
						}
						catch ( Exception)
						{
							_sLastErrorMessage = string.Format( "Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", sDocTempDir);
							
							// This return happens before the finally blocks below close the
							// connection. The collected rows are not added and no document file
							// has been written yet.
							return false;
						}

						// Every exported file goes into the Exportfiles subfolder. CreateDirectory
						// does nothing if it already exists.
						string sExpFilesDir = string.Format(@"{0}\{1}", _ExportDir, this._strExpFilesDirName);
						Directory.CreateDirectory( sExpFilesDir);

						// Pages that carry an origin reference. They decide whether the Origins
						// subfolder is needed.
						CPage[] AuthorizedAndOriginalCPages = Heftung.ItemCollection.Cast<CPage>().Where(c => !string.IsNullOrWhiteSpace(c.Data.ORGINAL)).ToArray();

						if (this._SystemContext.Data.LOG_ARC_EXPORT)
							LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Anzahl Originale: {2} - Export mit Originalen: {3}", this.sMsgKlassenName, Environment.NewLine, AuthorizedAndOriginalCPages.Length, _bExportWithOrigins), (CAutoMailProperties) null);
				
						string sOrgFielPath = string.Empty;
						// The Origins folder is created only when origins are exported and at
						// least one page has one.
						if ( AuthorizedAndOriginalCPages.Length > 0 && _bExportWithOrigins)
						{
							//Exportverzeichnis Erstellen
							sOrgFielPath = System.IO.Path.Combine( _ExportDir, this._strExpFilesDirName, "Origins");
							
							if ( !Directory.Exists( sOrgFielPath))
							{
								if (this._SystemContext.Data.LOG_ARC_EXPORT)
									LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle AusgabeVerzeichnis der Originale: " + sOrgFielPath, (CAutoMailProperties) null);
									
								Directory.CreateDirectory( sOrgFielPath);
							}
						}
				
						// If the first page's document file is XML and recognised as an electronic
						// invoice, the per-file branch is used even in MULTI_TIFF or PDF mode. The
						// invoice file is then exported as it is instead of being combined.
						bool bCheckFileTypeByContent = false;
						if (Heftung.ItemCollection.Count > 0)
                        {
                            if ((Heftung.ItemCollection[0] as CPage).DocFile != null)
                            {
                                if ((Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
                                {
                                    bCheckFileTypeByContent = common_cs.CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != common_cs.CHelpers.XRECHNUNG_TYPE.UNKNOWN;
                                }
                            }
                        }

                        // Per-file mode applies in DEFAULT mode, for documents without pages, and
                        // for recognised XML invoices. MULTI_TIFF and PDF combine the pages into
                        // one container. Any other output type sets bAllowExport to false and
                        // exports no files.
                        if ((_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0) || bCheckFileTypeByContent)
						{
							if (this._SystemContext.Data.LOG_ARC_EXPORT)
								LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0)", (CAutoMailProperties) null);
							
							// Each page contributes its document file and, if present, its thumb,
							// full text, annotation, branded view and origin. Every row carries
							// the page's POS as SEITENNR.
							foreach (CPage page in Heftung.ItemCollection)
							{
								// Needed only for the burned-in annotation view of this page.
								PAGE_UNION pageUnion = page.GetAs_PAGE_UNION();
								
								// Row for the page's document file, ART DOC, with its stored ID,
								// hash, creation time and size.
								DsXMLExport9.FILESRow fRow = dsXMLExport.FILES.NewFILESRow();

								//Die FileGuids sind NICHT dieselben wie die Seiten-GUIDs
								fRow.SYS_ID = page.DocFile.Data.SYS_ID;
								
								//RelationDOccuments
								fRow.DOCUMENTSRow = docRow;
								
								//FileArt
								fRow.ART = (int) DOK_ART.DOC;
								
								//MD5
								fRow.MD5 = page.DocFile.Data.MD5;

								//Erstelldatum
								fRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
								
								//Filesize
							    fRow.FILESIZE = page.DocFile.Data.FILESIZE;
								
								//Ersteller
								fRow.ERSTELLER = sOrgKuerzel;
								
								// The page number comes from the page's stored position, not from
								// the loop count.
								fRow.SEITENNR = page.Data.POS;

								if ( this._SystemContext.Data.LOG_ARC_EXPORT)
									LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge DocFile hinzu: " + page.DocFile.Data.SYS_ID, (CAutoMailProperties) null);

								// GetFile places the document file in Exportfiles. It is then
								// renamed to a new GUID name with the same extension, so a file
								// scan.tif becomes something like 3F2A…C1.tif.
								FileInfo fiDoc = page.DocFile.GetFile( sExpFilesDir);
								
								string strExt = fiDoc.Extension;
								
								// Upper-case GUID names prevent collisions between documents of
								// the same run.
								string fileName = Guid.NewGuid().ToString("N").ToUpper();
								
								string newPath = System.IO.Path.Combine( sExpFilesDir, fileName + strExt);
								
								// After MoveTo, fiDoc.FullName is the new path, so DATEINAME
								// points to the renamed file.
								fiDoc.MoveTo( newPath);

								if ( fiDoc != null)
								{
									fRow.DATEINAME = fiDoc.FullName;
									lExportedFiles.Add( fiDoc.FullName);
									lFileRows.Add( fRow);
								}
								else
								{
									if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} (fiDoc == null) bAllowExport: {2}", this.sMsgKlassenName, Environment.NewLine, bAllowExport), (CAutoMailProperties) null);
									
									bAllowExport = false;
									break;
								}
								
								if (this._SystemContext.Data.LOG_ARC_EXPORT)
									LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Export mit Annotations: {2}", this.sMsgKlassenName, Environment.NewLine, this._bExportWithAnnoBranding), (CAutoMailProperties) null);
								
								// Burned-in annotations are produced only for picture pages. Other
								// pages get no branded view.
								if ( this._bExportWithAnnoBranding && common_cs.CHelpers.IsPicture( page.DocFile.Data.EXTENSION))
								{
                                    // The random token is both the file name and the SYS_ID of the
                                    // branded view row.
                                    string sCachToken = Guid.NewGuid().ToString("N").ToUpper();
									string sTmpDesAnno = System.IO.Path.Combine( sExpFilesDir, sCachToken);
									
									string sTmpDesBrandedAnno = System.IO.Path.ChangeExtension( sTmpDesAnno, @"TIF");
									
									EXPORT_FILE_INFO brandedAnnoFileInfo;
									
									SINGLE_FILE_FORMAT? singFileFormat = null;
									singFileFormat = SINGLE_FILE_FORMAT.TIF;
									
									// Creates a TIF with the page's annotations burned in. A
									// failure throws and is caught below, so the whole document
									// fails.
									if ( CreateViewExportFile( pageUnion, DOK_ART.DOC_ANN_BRANDING_VIEW, sTmpDesBrandedAnno, singFileFormat.Value, out brandedAnnoFileInfo, Heftung.SystemContext))
                                    {

                                        #region DOC_ANN_BRANDING_VIEW

                                        fRow = dsXMLExport.FILES.NewFILESRow();

										// The branded file has no stored ID of its own, so the
										// cache token serves as SYS_ID.
										fRow.SYS_ID = sCachToken;
										
										//RelationDOccuments
										fRow.DOCUMENTSRow = docRow;
										
										//Attribute
										fRow.ART = (int) DOK_ART.DOC_ANN_BRANDING_VIEW;
										
										//MD5
										fRow.MD5 = brandedAnnoFileInfo.MD5;

										//Erstelldatum
										fRow.ERSTELLT = brandedAnnoFileInfo.ERSTELLT;

										
										//Filesize
										fRow.FILESIZE = brandedAnnoFileInfo.FILESIZE;
										
										//Ersteller
										fRow.ERSTELLER = sOrgKuerzel;
										
										fRow.SEITENNR = page.Data.POS;
										
										fRow.DATEINAME = sTmpDesBrandedAnno;
										
										lExportedFiles.Add( sTmpDesBrandedAnno);
										lFileRows.Add( fRow);

                                        #endregion
      
				                    }
									else
									{
										if (this._SystemContext.Data.LOG_ARC_EXPORT)
											LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.", (CAutoMailProperties) null);

										// Thrown to fail the document. The catch at the end of the
										// database stage sets bAllowExport to false and appends
										// this message.
										throw new Exception( "Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
									}
								}

								if (this._SystemContext.Data.LOG_ARC_EXPORT)
									LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Thumbs....", (CAutoMailProperties) null);
								
								// A thumb is exported only when the page has a thumb file with
								// both an ID and a file name.
								if ( page.ThumbFile != null && !string.IsNullOrEmpty( page.ThumbFile.Data.SYS_ID) && !string.IsNullOrEmpty( page.ThumbFile.Data.DATEINAME))
								{
                                    fRow = dsXMLExport.FILES.NewFILESRow();

                                    #region THUMB

                                    fRow.SYS_ID = page.ThumbFile.Data.SYS_ID;
									
									//RelationDOccuments
									fRow.DOCUMENTSRow = docRow;
									
									//FileArt
									fRow.ART = (int) DOK_ART.THUMB;
									
									//MD5
									fRow.MD5 = page.ThumbFile.Data.MD5;

									//Erstelldatum
									fRow.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
									
									//Filesize
									fRow.FILESIZE = page.ThumbFile.Data.FILESIZE;
									
									//Ersteller
									fRow.ERSTELLER = sOrgKuerzel;
									
									fRow.SEITENNR = page.Data.POS;

									// Same move-and-rename as the document file, with ART THUMB.
									FileInfo fiThumb = page.ThumbFile.GetFile( sExpFilesDir);
									
									strExt = fiThumb.Extension;
									
									fileName = Guid.NewGuid().ToString("N").ToUpper();
									
									newPath = System.IO.Path.Combine( sExpFilesDir, fileName + strExt);
									
									fiThumb.MoveTo( newPath);

									if ( fiThumb != null)
									{
										fRow.DATEINAME = fiThumb.FullName;
										lExportedFiles.Add( fiThumb.FullName);
										lFileRows.Add( fRow);
									}
									else
									{
										if (this._SystemContext.Data.LOG_ARC_EXPORT)
											LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} (page.ThumbFile == null) bAllowExport: {2}", this.sMsgKlassenName, Environment.NewLine, bAllowExport), (CAutoMailProperties) null);
										
										bAllowExport = false;
										break;
									}
									
                                    #endregion
                                }

									if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Volltext....", (CAutoMailProperties) null);
									
                                    #region FULLTXT

                                    // The full text is exported under the same conditions as the
                                    // thumb, with ART TXT.
                                    if ( page.FullTextFile != null && !string.IsNullOrEmpty( page.FullTextFile.Data.SYS_ID) && !string.IsNullOrEmpty( page.FullTextFile.Data.DATEINAME))
									{
										fRow = dsXMLExport.FILES.NewFILESRow();

										// Volltext
										fRow.SYS_ID = page.FullTextFile.Data.SYS_ID;
										
										//RelationDOccuments
										fRow.DOCUMENTSRow = docRow;
										
										//FileArt
										fRow.ART = (int) DOK_ART.TXT;
										
										//MD5
										fRow.MD5 = page.FullTextFile.Data.MD5;

										//Erstelldatum
										fRow.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
										
										//Filesize
									    fRow.FILESIZE = page.FullTextFile.Data.FILESIZE;
										
										//Ersteller
										fRow.ERSTELLER = sOrgKuerzel;
										
										fRow.SEITENNR = page.Data.POS;

										FileInfo fiFullText = page.FullTextFile.GetFile( sExpFilesDir);
										
										strExt = fiFullText.Extension;
									
										fileName = Guid.NewGuid().ToString("N").ToUpper();
									
										newPath = System.IO.Path.Combine( sExpFilesDir, fileName + strExt);
									
										fiFullText.MoveTo( newPath);

										if ( fiFullText != null)
										{
											fRow.DATEINAME = fiFullText.FullName;
											lExportedFiles.Add( fiFullText.FullName);
											lFileRows.Add( fRow);
										}
										else
										{
											if (this._SystemContext.Data.LOG_ARC_EXPORT)
												LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} (page.FullTextFile == null) bAllowExport: {2}", this.sMsgKlassenName, Environment.NewLine, bAllowExport), (CAutoMailProperties) null);
											
											bAllowExport = false;
											break;
										}
									}

                                    #endregion

                         			if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Anmerkungen....", (CAutoMailProperties) null);
									
                                    #region ANNO

                                    // The annotation file is exported under the same conditions,
                                    // with ART ANNO.
                                    if ( page.AnnoFile != null && !string.IsNullOrEmpty( page.AnnoFile.Data.SYS_ID) && !string.IsNullOrEmpty( page.AnnoFile.Data.DATEINAME))
									{
										fRow = dsXMLExport.FILES.NewFILESRow();

										fRow.SYS_ID = page.AnnoFile.Data.SYS_ID;
										
										//RelationDOccuments
										fRow.DOCUMENTSRow = docRow;
										
										//FileArt
										fRow.ART = (int) DOK_ART.ANNO;
										
										//MD5
										fRow.MD5 = page.AnnoFile.Data.MD5;

										//Erstelldatum
										fRow.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
										
										//Filesize
									    fRow.FILESIZE = page.AnnoFile.Data.FILESIZE;
										
										//Ersteller
										fRow.ERSTELLER = sOrgKuerzel;
										
										fRow.SEITENNR = page.Data.POS;


										FileInfo fiAnnotation = page.AnnoFile.GetFile( sExpFilesDir);

										strExt = fiAnnotation.Extension;
									
										fileName = Guid.NewGuid().ToString("N").ToUpper();
									
										newPath = System.IO.Path.Combine( sExpFilesDir, fileName + strExt);
									
										fiAnnotation.MoveTo( newPath);

										if ( fiAnnotation != null)
										{
											fRow.DATEINAME = fiAnnotation.FullName;
											lExportedFiles.Add( fiAnnotation.FullName);
											lFileRows.Add( fRow);
										}
										else
										{
											if (this._SystemContext.Data.LOG_ARC_EXPORT)
												LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} (page.AnnoFile == null) bAllowExport: {2}", this.sMsgKlassenName, Environment.NewLine, bAllowExport), (CAutoMailProperties) null);
											
											bAllowExport = false;
											break;
										}
									}

                                    #endregion
                                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Originale....", (CAutoMailProperties) null);
									
									// Origins are added only when enabled and the page has a
									// non-blank ORGINAL reference.
									if ( _bExportWithOrigins)
									{
                                        #region ORG

                                        if ( !string.IsNullOrWhiteSpace( page.Data.ORGINAL))
										{
											// CSysOrigin resolves the origin reference to a file
											// path. Clean is called once the file has been moved.
											CSysOrigin sysOrg = new CSysOrigin( null);
											
											string sFilePath = sysOrg.GetOriginFilePath( page.Data.ORGINAL);
											
											FileInfo fiOrg =  null;
                                        

											// A path that FileInfo rejects ends the page loop and
											// fails the document.
											try
											{
												fiOrg = new FileInfo( sFilePath);
											}
											catch ( Exception)
											{
												bAllowExport = false;
												break;
											}


											// Origin row with ART OORG. Its ID is a new lower-case
											// GUID, its hash is computed from the file, the
											// creator is always SU, and its creation time is
											// borrowed from the page's document file.
											fRow = dsXMLExport.FILES.NewFILESRow();

											// The SYS_ID also becomes the file name in the Origins
											// folder, so row and file can be matched by name.
											fRow.SYS_ID = System.Guid.NewGuid().ToString("N");
											
											//RelationDOccuments
											fRow.DOCUMENTSRow = docRow;
											
											//FileArt
											fRow.ART = (int) DOK_ART.OORG;
											
											//MD5
											fRow.MD5 = CHelpers.ComputeHash( fiOrg.FullName);

											//Erstelldatum
											fRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
											
											//Filesize
									        fRow.FILESIZE = fiOrg.Length;
											
											//Ersteller
											fRow.ERSTELLER = "SU";
											
											fRow.SEITENNR = page.Data.POS;

											strExt = fiOrg.Extension;
									
											fileName = Guid.NewGuid().ToString("N").ToUpper();
									
											// The origin file is moved, not copied, into
											// Exportfiles\Origins as SYS_ID plus its original
											// extension.
											string sNewPath = System.IO.Path.Combine( sOrgFielPath, fRow.SYS_ID + strExt);
									
											//Exportfile verschieben und Name anpassen
											fiOrg.MoveTo( sNewPath);
											
											if ( fiOrg != null)
											{
												fRow.DATEINAME = fiOrg.FullName;
												lExportedFiles.Add( fiOrg.FullName);
												lFileRows.Add( fRow);
											}
											else
											{
												bAllowExport = false;
												break;
											}

											// Called only after a successful move. An earlier
											// break skips it.
											sysOrg.Clean();
										}
                                        #endregion
                                    }
								} // foreach(CPage page in Heftung.ItemCollection)
							}
							else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)
							{
									// Container mode. Each page's document file is fetched into
									// the temp directory, then all are combined into one PDF or
									// multipage TIFF that becomes a single DOC row.
									if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)", (CAutoMailProperties) null);

									// Kept for the branded container, which needs every page's
									// file set.
									List<common_cs.PAGE_UNION> listPageUnions = new List<common_cs.PAGE_UNION>();
									
									if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Anzahl Dokumante in der Heftung: {2}", this.sMsgKlassenName, Environment.NewLine, Heftung.ItemCollection.Count), (CAutoMailProperties) null);

									// Holds the temp path of each page's document file by page
									// index. The converters read it in page order.
									string[] authorizedArchiveOriginalFileNameCollection = new string[Heftung.ItemCollection.Count];
									for (int iPageCounter = 0; iPageCounter < Heftung.ItemCollection.Count; iPageCounter++)
									{
										CPage page = Heftung.ItemCollection[iPageCounter] as CPage;
										
										common_cs.PAGE_UNION pageUnion = page.GetAs_PAGE_UNION();

										listPageUnions.Add( pageUnion);

										if (this._SystemContext.Data.LOG_ARC_EXPORT)
											LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole DocFile....", (CAutoMailProperties) null);

										// The document file is fetched into the per-user temp
										// directory from Open, not into Exportfiles.
										FileInfo fiDoc = page.DocFile.GetFile( _diTempDir.FullName);

										if ( fiDoc != null)
										{
											lExportedFiles.Add( fiDoc.FullName);
											authorizedArchiveOriginalFileNameCollection[iPageCounter] = fiDoc.FullName;

											if (this._SystemContext.Data.LOG_ARC_EXPORT)
												LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Export mit Originalen: {2}", this.sMsgKlassenName, Environment.NewLine, this._bExportWithOrigins), (CAutoMailProperties) null);

											// In container mode, origin files are still exported
											// per page, the same way as in per-file mode.
											if ( this._bExportWithOrigins)
											{
                                                #region ORG
                                                if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
												{
													CSysOrigin sysOrg = new CSysOrigin( null);
								
													string sFilePath = sysOrg.GetOriginFilePath( page.Data.ORGINAL);
											
													FileInfo fiOrg =  null;
									
													try
													{
														fiOrg = new FileInfo( sFilePath);
													}
													catch ( Exception)
													{
														bAllowExport = false;
														break;
													}

													DsXMLExport9.FILESRow fRow = dsXMLExport.FILES.NewFILESRow();

													fRow.SYS_ID = System.Guid.NewGuid().ToString("N");
											
													//RelationDOccuments
													fRow.DOCUMENTSRow = docRow;
											
													//FileArt
													fRow.ART = (int) DOK_ART.OORG;
											
													//MD5
													fRow.MD5 = CHelpers.ComputeHash( fiOrg.FullName);

													//Erstelldatum
													fRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
											
													//Filesize
													fRow.FILESIZE = fiOrg.Length;
											
													//Ersteller
													fRow.ERSTELLER = "SU";
											
													fRow.SEITENNR = page.Data.POS;
											
													string strExt = fiOrg.Extension;
												
													string fileName = Guid.NewGuid().ToString("N").ToUpper();
									
													string sNewPath = System.IO.Path.Combine( sOrgFielPath, fRow.SYS_ID + strExt);
									
													//Exportfile verschieben und Name anpassen
													fiOrg.MoveTo( sNewPath);
													
													if ( fiOrg != null)
													{
														fRow.DATEINAME = fiOrg.FullName;
														lExportedFiles.Add( fiOrg.FullName);
														lFileRows.Add( fRow);
													}
													else
													{
														bAllowExport = false;
														break;
													}

													sysOrg.Clean();
												}
                                                #endregion
                                            }
										}
										else
										{
											if (this._SystemContext.Data.LOG_ARC_EXPORT)
												LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} (fiDoc==null) - bAllowExport: {2}", this.sMsgKlassenName, Environment.NewLine, bAllowExport), (CAutoMailProperties) null);
											
											// A page without a document file fails the document
											// and ends the page loop.
											bAllowExport =  false;
											break;
										}
									}

									if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} bAllowExport: {2}", this.sMsgKlassenName, Environment.NewLine, bAllowExport), (CAutoMailProperties) null);

									// The container is built only when all page files were
									// fetched.
									if ( bAllowExport)
									{
										// The user text "short code (name)", for example "AB
										// (Name)", is given to the PDF creation.
										string sUser = string.Format( @"{0} ({1})", sOrgKuerzel, sOrgName);
										
										// The container is first written to a temporary file of
										// the system. The finally below always deletes it.
										string sTmpTiffFile = System.IO.Path.GetTempFileName();
										
										bool bCreateMultiSuccess = false;
										
										try
										{
											string extension = string.Empty;
											
											// The PDF is created from the page files with German
											// text recognition ("deu"). The font directory is
											// Res\Data below the program directory, and the
											// document and parent names serve as descriptive text.
											if ( _fileOutType == ExtDmsOutFileType.PDF)
											{
                                                if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                                    LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle PDF....", (CAutoMailProperties)null);

                                                // Fonts for the searchable PDF are read from
                                                // Res\Data below the program directory.
                                                string sFontPath = System.IO.Path.Combine( _SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
												//*** PDF *** erstellen
                                                bCreateMultiSuccess = common_cs.PDFHelper.CreateSearchablePDFfromTiff(authorizedArchiveOriginalFileNameCollection, sTmpTiffFile, "deu", sFontPath, Heftung.Name, sUser, Heftung.Parent.Name, "", sUser, _UserContext.Data.SystemContext);
												
												extension = "PDF";
												
												if (this._SystemContext.Data.LOG_ARC_EXPORT)
													LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Erstelle PDF....{2}", this.sMsgKlassenName, Environment.NewLine, bCreateMultiSuccess), (CAutoMailProperties) null);
											}
											else if ( _fileOutType == ExtDmsOutFileType.MULTI_TIFF)
											{
												if (this._SystemContext.Data.LOG_ARC_EXPORT)
													LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle MULTITIFF....", (CAutoMailProperties) null);

										    	// The multipage TIFF counts as created only when the
										    	// converter returns OK.
										    	GdPicture.GdPictureStatus bResult = common_cs.ImageHelper.ConvertToMultiTiff( authorizedArchiveOriginalFileNameCollection, sTmpTiffFile);
										    	bCreateMultiSuccess = bResult == GdPicture.GdPictureStatus.OK;

												extension = "TIF";

												if (this._SystemContext.Data.LOG_ARC_EXPORT)
													LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Erstelle MULTITIFF....{2}" , this.sMsgKlassenName, Environment.NewLine, bCreateMultiSuccess), (CAutoMailProperties) null);
											}

											// On success, the container is copied into Exportfiles
											// under a new GUID name with the upper-case extension
											// PDF or TIF.
											if ( bCreateMultiSuccess)
											{
												lExportedFiles.Add( sTmpTiffFile);

												if (this._SystemContext.Data.LOG_ARC_EXPORT)
													LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Temporäre Dateien zum Löschen: " + sTmpTiffFile, (CAutoMailProperties) null);
												
												// This GUID is lower case and also serves as the
												// container row's SYS_ID.
												string sFileName = Guid.NewGuid().ToString("N");
												string newPath = System.IO.Path.Combine( sExpFilesDir, sFileName + "." + extension);
												
												if (this._SystemContext.Data.LOG_ARC_EXPORT)
													LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Kopiere Datei: " + sTmpTiffFile + " nach " + newPath, (CAutoMailProperties) null);
	
												// Copied with overwrite. The temporary original is
												// deleted in the finally.
												File.Copy( sTmpTiffFile, newPath, /*überschreiben wenn vorhanden*/true);
												
												FileInfo fiDoc = new FileInfo( newPath);
												
												if ( fiDoc != null)
												{
                                                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumen....", (CAutoMailProperties)null);

                                                    // The per-page temp files are no longer needed once
                                                    // the container exists. A failed delete is only
                                                    // logged.
                                                    foreach (string file in authorizedArchiveOriginalFileNameCollection)
													{
														if (File.Exists(file))
														{
															try
															{
                                                                if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                                                    LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche : " + file, (CAutoMailProperties)null);

                                                                File.Delete(file);
															}
															catch ( Exception e)
															{
																if (this._SystemContext.Data.LOG_ARC_EXPORT)
																	LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Fehler beim Löschen von: {2} - Details: {3}", this.sMsgKlassenName, Environment.NewLine, file, e), (CAutoMailProperties) null);
															}
														}
													}

                                                    // One DOC row for the whole container. Its hash is
                                                    // computed from the copied file, its time is the
                                                    // file's last write time, and SEITENNR is always 1.
                                                    DsXMLExport9.FILESRow fRow = dsXMLExport.FILES.NewFILESRow();

                                                    fRow.SYS_ID = sFileName;
													
													//RelationDOccuments
													fRow.DOCUMENTSRow = docRow;
													
													//FileArt
													fRow.ART = (int) DOK_ART.DOC;
													
													//MD5
													fRow.MD5 = CHelpers.ComputeHash( fiDoc.FullName);

													//Erstelldatum
													fRow.ERSTELLT = fiDoc.LastWriteTime;
													
													//Filesize
													fRow.FILESIZE = fiDoc.Length;
													
													//Ersteller
													fRow.ERSTELLER = sOrgKuerzel;
													
													// The container holds all pages, so it is recorded
													// as page 1.
													fRow.SEITENNR = 1;
													
													fRow.DATEINAME = fiDoc.FullName;
													
													lFileRows.Add( fRow);
												}
												else
												{
													if (this._SystemContext.Data.LOG_ARC_EXPORT)
														LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (bCreateMultiSuccess): false", (CAutoMailProperties) null);

													bCreateMultiSuccess = false;
												}
											}
										}
										catch ( Exception e)
										{
											if (this._SystemContext.Data.LOG_ARC_EXPORT)
												LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Fehler (ExpDocument) Details: {2}", this.sMsgKlassenName, Environment.NewLine, e), (CAutoMailProperties) null);

											// Shows the error in a message box. This happens even
											// in an unattended export.
											MessageBox.Show( e.Message);
											
											bCreateMultiSuccess = false;
										}
										finally
										{
											// Deletes the temporary container whether or not the
											// copy succeeded.
											try
											{
												if ( File.Exists( sTmpTiffFile))
													File.Delete( sTmpTiffFile);
											}
											catch ( Exception e)
											{
												if (this._SystemContext.Data.LOG_ARC_EXPORT)
													LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Fehler beim Löschen von: {2} - Details: {3}", this.sMsgKlassenName, Environment.NewLine, sTmpTiffFile, e), (CAutoMailProperties) null);
											}
										}

										// The container result decides the document's outcome.
										bAllowExport = bCreateMultiSuccess;
									}
									// The branded container is built only after the plain one
									// succeeded, and only when branding is on.
									if ( bAllowExport && _bExportWithAnnoBranding)
									{
										if (this._SystemContext.Data.LOG_ARC_EXPORT)
											LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Eingebrannte Anmerkungen...", (CAutoMailProperties) null);

                                        #region WITH_ANNO
                                        CONTAINER_FILE_FORMAT? contFileFormat = null;
										EXPORT_FILE_INFO brandedContFileInfo;
										
										try
										{
									        // The token names the branded file in Exportfiles and
									        // is its SYS_ID. The extension PDF or TIF is added to
									        // match the output type.
									        string sCachToken = Guid.NewGuid().ToString("N").ToUpper();
										    string sTmpFile = System.IO.Path.Combine( sExpFilesDir, sCachToken);
											
											if (this._SystemContext.Data.LOG_ARC_EXPORT)
												LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} AusgabeTyp (_fileOutType): {2}", this.sMsgKlassenName, Environment.NewLine, _fileOutType), (CAutoMailProperties) null);

											// The branded container uses the same format as the
											// plain one.
											if ( _fileOutType == ExtDmsOutFileType.PDF)
											{
												contFileFormat = CONTAINER_FILE_FORMAT.PDF;
												sTmpFile = System.IO.Path.ChangeExtension( sTmpFile, @"PDF");
											}
											else if ( _fileOutType == ExtDmsOutFileType.MULTI_TIFF)
											{
												contFileFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
												sTmpFile = System.IO.Path.ChangeExtension( sTmpFile, @"TIF");
											}
											
											if ( contFileFormat != null)
											{
												if (this._SystemContext.Data.LOG_ARC_EXPORT)
													LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " CreateViewExportFile...", (CAutoMailProperties) null);

												// Burns the annotations of all pages into one
												// container, using the per-document scratch
												// directory for intermediate files.
												if ( CreateViewExportFile( listPageUnions.ToArray(),
													DOK_ART.DOC_ANN_BRANDING_VIEW, sDocTempDir, 
													sTmpFile, _UserContext, contFileFormat.Value, out brandedContFileInfo))
												{
													#region DOC_ANN_BRANDING_VIEW
													
                                                    // Row for the branded container. ART comes from the
                                                    // returned file info, and SEITENNR is 1.
                                                    DsXMLExport9.FILESRow fRow = dsXMLExport.FILES.NewFILESRow();

													fRow.SYS_ID = sCachToken;
													
													//RelationDOccuments
													fRow.DOCUMENTSRow = docRow;
													
													//FileArt
													fRow.ART = (int) brandedContFileInfo.ART;
													
													//MD5
													fRow.MD5 = brandedContFileInfo.MD5;

													//Erstelldatum
													fRow.ERSTELLT = brandedContFileInfo.ERSTELLT;
													
													//Filesize
													fRow.FILESIZE = brandedContFileInfo.FILESIZE;
													
													//Ersteller
													fRow.ERSTELLER = sOrgKuerzel;
													
													fRow.SEITENNR = 1;
													
													fRow.DATEINAME = sTmpFile;

													lExportedFiles.Add( sTmpFile);
													lFileRows.Add( fRow);
													#endregion
								                }
								                else
								                {
									                if (this._SystemContext.Data.LOG_ARC_EXPORT)
										                LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " contFileFormat == null", (CAutoMailProperties) null);

                                                    throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
								                }
											}
										}
										catch ( Exception e)
										{
											// Any branding error fails the document. The message
											// starts with the document's GUID.
											_sLastErrorMessage += string.Format( "{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}", Heftung.Guid, Environment.NewLine, e.Message);
											
											bAllowExport = false;

											if (this._SystemContext.Data.LOG_ARC_EXPORT)
											    LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " " + _sLastErrorMessage, (CAutoMailProperties) null);
										}
										#endregion
									}
								} // MULTI-TIFF
								else
									bAllowExport = false;

							if (this._SystemContext.Data.LOG_ARC_EXPORT)
								LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumarbeiten....", (CAutoMailProperties) null);

						//Aufräumen
						try
						{
							// The per-document scratch directory is removed recursively in both
							// output modes.
							if (this._SystemContext.Data.LOG_ARC_EXPORT)
								LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche: " + sDocTempDir, (CAutoMailProperties) null);

                            // A failed delete only adds a message. The document outcome does not
                            // change.
                            Directory.Delete(sDocTempDir, true);
                        }
                        catch (Exception e)
                        {
                            // The undeleted directory path is added to the message so it can be
                            // removed later.
                            _sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", sDocTempDir, Environment.NewLine, e.Message);
                        }
                    }

					if (this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....", (CAutoMailProperties) null);

					//Historie
					UAManagement.StringResult resHistorie = GetDMS_AnmerkungenByDocUid( docRow.HEFT_ID, _SystemContext, objConn);
					// Change history. It is stored only when the lookup reports no error,
					// otherwise DMS_HISTORY stays empty.
					if ( resHistorie.Error == null)
					{
						docRow.DMS_HISTORY = resHistorie.Result;
					}
					if (this._SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....OK", (CAutoMailProperties)null);

                }
			}
			catch ( Exception e)
			{
				// Every exception of the database and file stage ends up here. It fails only this
				// document, and the message is appended.
				if (this._SystemContext.Data.LOG_ARC_EXPORT)
				    LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Fehler: {2}", this.sMsgKlassenName, Environment.NewLine, e), (CAutoMailProperties) null);
				
				_sLastErrorMessage += e.Message;

				// The rows collected so far are then discarded, and the files listed in
				// lExportedFiles are deleted below.
				bAllowExport = false;
			}
			finally
			{
           		// Closes the connection in case an exception left the using block early.
           		if ( objConn != null)
				{
					objConn.Close();
				    objConn.Dispose();
				}
			}

			if (this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} bAllowExport: {2}", this.sMsgKlassenName, Environment.NewLine, bAllowExport), (CAutoMailProperties) null);
				
			// Commit step. The document row and all its collected rows are added to the DataSet
			// only now, so a failed document leaves no rows behind.
			if (bAllowExport)
			{
				//Dokumenteneintrag erstellen...
				dsXMLExport.DOCUMENTS.AddDOCUMENTSRow(docRow);

				// Booking rows are added only for invoices, matching how they were collected.
				if ( bIsRechnung)
				{
					if (this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Main-Row hinzu...", (CAutoMailProperties) null);

					// The Main row was linked to the document row when it was built.
					dsXMLExport.Main.AddMainRow(mainRow);

					if (this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Split-Rows hinzu...", (CAutoMailProperties) null);
					
					// Adds the collected split rows, each already pointing to its Main row.
					foreach (DsXMLExport9.SplitRow tmpsplitRow in lSplitRows)
					{
						dsXMLExport.Split.AddSplitRow( tmpsplitRow);
					}

					if (this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Sachkonten hinzu...", (CAutoMailProperties) null);

					// Ledger accounts are shared by all documents of the run. An account already
					// present with the same Kanzlei, BETRIEBNR and NR is not added again.
					foreach( CSachkonto skonto in lSachKonten)
					{
						DsXMLExport9.KONTENRow kontenRow = dsXMLExport.KONTEN.NewKONTENRow();

						kontenRow.KANZLEI = skonto.Kanzlei;
						kontenRow.BETRIEBNR = skonto.BetriebsNr;
						kontenRow.NR = skonto.Nr;
						kontenRow.BESCHREIBUNG = skonto.StrBeschreibung;
						kontenRow.KST = skonto.KST;
						kontenRow.KTR = skonto.KTR;

						// The filter is built from numeric values only, so no quoting is needed.
						DataRow[] tmpRow = dsXMLExport.KONTEN.Select( string.Format( "KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", kontenRow.KANZLEI, kontenRow.BETRIEBNR, kontenRow.NR));
						if ( tmpRow.Length == 0)
						{
							dsXMLExport.KONTEN.AddKONTENRow( kontenRow);

							// Subaccounts are added only together with a new KONTEN row. For an
							// account already exported by an earlier document, subaccounts
							// collected now are not added.
							if ( skonto.Unterkonten != null && skonto.Unterkonten.Length > 0)
							{
								foreach( UKNRInfo infoUK in skonto.Unterkonten)
								{
									DsXMLExport9.UNTERKONTENRow ukRow = dsXMLExport.UNTERKONTEN.NewUNTERKONTENRow();

									ukRow.KONTENRowParent = kontenRow;
									ukRow.KANZLEI = infoUK.KANZLEI;
									ukRow.BETRIEBNR = infoUK.BETRIEBNR;
									ukRow.SK_NR = infoUK.SK_NR;
									ukRow.UKNR = infoUK.UKNR;
									ukRow.BESCHREIBUNG = infoUK.BEZEICHNUNG;
								
									dsXMLExport.UNTERKONTEN.AddUNTERKONTENRow( ukRow);
								}
							}	
						}
					}

					if (this._SystemContext.Data.LOG_ARC_EXPORT)
						LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Personenkonten hinzu...", (CAutoMailProperties) null);
					
					// Personal accounts are deduplicated by Kanzlei, BETRIEBNR, NR and SA. Several
					// account types under the same number therefore stay as separate rows.
					foreach (DsXMLExport9.PERSONENKONTENRow tmpPersonenKonten in lPersonenkonto)
					{
						// Checks the table for an existing row with the same key before adding.
						DataRow[] tmpRow = dsXMLExport.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", tmpPersonenKonten.KANZLEI, tmpPersonenKonten.BETRIEBNR, tmpPersonenKonten.NR, tmpPersonenKonten.SA));
						
						if ( tmpRow.Length == 0)
							dsXMLExport.PERSONENKONTEN.AddPERSONENKONTENRow(tmpPersonenKonten);
					}
				}
				
				// Goods-receipt rows are committed for every document type, direct records first
				// and then BuWk rows.
				if (this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Wareneingang hinzu...", (CAutoMailProperties) null);

				//falls Rows vorhanden sind, werden diese immer hier erzeugt, egal ob WK oder WE
                foreach (DsXMLExport9.WARENEINGANGRow tmpWEWK in lWareneingang)
                {
                    dsXMLExport.WARENEINGANG.AddWARENEINGANGRow(tmpWEWK);
                }

                // BuWk rows follow the direct records in the same WARENEINGANG table.
                foreach (DsXMLExport9.WARENEINGANGRow tmpWEWK in lSYS_EXT_WE)
                {
                    dsXMLExport.WARENEINGANG.AddWARENEINGANGRow(tmpWEWK);
                }

                if (this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Index hinzu...", (CAutoMailProperties) null);

				// Index rows as built from the document index, including DEEP_LINK when created.
				foreach (DsXMLExport9.INDEXRow tmpIndex in lIndexRows)
				{
					dsXMLExport.INDEX.AddINDEXRow(tmpIndex);
				}

				if (this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge externen Index hinzu...", (CAutoMailProperties) null);
				
				foreach (DsXMLExport9.EXT_INDEXRow tmpExtIndex in lExtIndexRows)
				{
					dsXMLExport.EXT_INDEX.AddEXT_INDEXRow( tmpExtIndex);
				}

				
				if (this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Dateien hinzu...", (CAutoMailProperties) null);

				// All file rows in the order they were collected, page by page.
				foreach (DsXMLExport9.FILESRow tmpFile in lFileRows)
				{
					dsXMLExport.FILES.AddFILESRow(tmpFile);
				}

				if (this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Setze DocState: {2}", this.sMsgKlassenName, Environment.NewLine, _bSetDocState), (CAutoMailProperties) null);
				
				// With SetDocState on, the document's state is updated in memory and its stored
				// index gets the export date.
				if ( this._bSetDocState)
				{
					DocState documentState = new DocState();
					
					// NONE is normalised so the OR with an export flag below starts from a defined
					// state.
					if ( Heftung.ExportStatus == ExportingState.NONE)
						Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

					// The new state keeps existing flags and adds FIBU_EXPORTED or DMS_EXPORTED. A
					// document already FIBU exported and now DMS exported therefore carries both
					// flags.
					if ( _ignoreSignallightStateOnXMLExport)
						documentState.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;
					else
						documentState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
					
					// The export date is stored as year-month-day.
					if ( _ignoreSignallightStateOnXMLExport)
						idx.SetIndexField( "FIBU-Export am", DateTime.Now.ToString( "yyyy-MM-dd"));
					else
					{
						idx.SetIndexField( "DMS-Export am", DateTime.Now.ToString( "yyyy-MM-dd"));
						// Only a DMS export locks the document for editing.
						documentState.EditingState = EditingState.LOCKED;
					}

					// Saves the index with the new date field. Close removes it again if the XML
					// cannot be written.
					idx.SaveToDB( _SystemContext);
					Heftung.DocumentState = documentState;
				}
				
				if (this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Füge Heftung zu _lExportedDocs hinzu : {2}", this.sMsgKlassenName, Environment.NewLine, _lExportedDocs.Count), (CAutoMailProperties) null);

				// Recorded for the rollback in Close.
				_lExportedDocs.Add( Heftung);
			}
			else
			{
				if (this._SystemContext.Data.LOG_ARC_EXPORT)
					LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumen....", (CAutoMailProperties) null);
				
				// On failure, every file recorded for this document that still exists is deleted.
				// Errors are only logged.
				foreach (string file in lExportedFiles)
				{
					if (File.Exists(file))
					{
						try
						{
							if (this._SystemContext.Data.LOG_ARC_EXPORT)
								LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche: " + file, (CAutoMailProperties) null);
							
							File.Delete(file);
						}
						catch ( Exception e)
						{
							if (this._SystemContext.Data.LOG_ARC_EXPORT)
								LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} Fehler beim Löschen: {2}", this.sMsgKlassenName, Environment.NewLine, e), (CAutoMailProperties) null);
						}
					}
				}
			}
			
			if (this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1} bIsFolderEntry: {2}", this.sMsgKlassenName, Environment.NewLine, bIsFolderEntry), (CAutoMailProperties) null);

			// Chained documents are followed only after this document succeeded. They start from
			// its ArchivID index field.
			if ( bAllowExport && Heftung.HasChain && _bExportWithChainedDocs)
			{
				//Chained-Documents ermitteln und exportieren....
                UAManagement.BoolResult bRes = DoExportChainDokuments(Heftung.Guid, idx.GetIndexField("ArchivID"));

				// A failed chain export is only logged. The document's own result is not changed.
				if (!UAManagement.BoolResult.ToBool(bRes))
				{
					if (this._SystemContext.Data.LOG_ARC_EXPORT)
					{
						string LogMsg = bRes.Error == null ? "" : bRes.Error.ErrorMsg;
						LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, LogMsg, (CAutoMailProperties)null);
					}
				}
			}
			
			// When the call is not part of a folder export, the run ends with this document. The
			// XML is written and bIsOpen is reset, so the next call opens a new file.
			if ( !bIsFolderEntry)
			{
				// Reset before Close so a failed Close still leads to a new Open on the next call.
				bIsOpen = false;
				if ( !Close())
					return false;
			}
			
			// Counts only successfully added documents. GetReport reports this number.
			if ( bAllowExport)
				nExportedDocCounter++;
				
			if (this._SystemContext.Data.LOG_ARC_EXPORT)
				LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, string.Format( "{0}::ExpDocument{1}Rückgabewert (ExpDocument): {2} - ExportedDocCounter: {3}", this.sMsgKlassenName, Environment.NewLine, bAllowExport, nExportedDocCounter), (CAutoMailProperties) null);
			return bAllowExport;
			}
			finally
			{
				// When logging is on, the whole DataSet is dumped as XML into the log after every
				// document, at error level. Errors while dumping are ignored.
				try
				{
					if ( this._SystemContext.Data.LOG_ARC_EXPORT)
					{
						DsXMLExport9 dsXMLExport = (DsXMLExport9)_Data;
						using ( StringWriter sWriter = new StringWriter())
						{
							// Written without schema, so only the data is logged.
							dsXMLExport.WriteXml( sWriter);
							LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.ERROR, this.sMsgKlassenName + "::ExpDocument-Finally" + Environment.NewLine + " XML-Result: " + Environment.NewLine + " " + sWriter.ToString(), (CAutoMailProperties) null);
						}
					}
				}
				catch ( Exception)
				{}
			} // finally
		}

		/// <summary>
		/// Default entry point for chained documents. It passes the exported document's GUID both
		/// as the origin written into the chain rows and as the key for finding linked documents,
		/// with bIsArchiv false. It is virtual, so derived exports can choose other keys.
		/// </summary>
		internal virtual UAManagement.BoolResult DoExportChainDokuments( string sExportHft_UID, string sChainDocPREDECESSOR_ID)
		{
			// Uses the exported document's GUID as both arguments.
			return ExportChainDokuments( sExportHft_UID, sExportHft_UID, false);
		}

		/// <summary>
		/// Adds the documents linked to one exported document. It finds them with
		/// ChainedDocsChecker and checks archive access for each. For each, it loads index and
		/// booking data from the archive and, unless OnlyXML, moves the page files into
		/// Exportfiles. It adds the rows and a CHAIN_DOCUMENTS row only when that document
		/// succeeded. The result starts true. Messages are gathered with AddMessageToBoolResult,
		/// and some failures set Result to false.
		/// </summary>
		protected UAManagement.BoolResult ExportChainDokuments( string sExportHft_UID, string sChainDocPREDECESSOR_ID, bool bIsArchiv)
		{
			// Result stays true unless a step below sets it to false. A denied access only adds a
			// message.
			UAManagement.BoolResult ret = new UAManagement.BoolResult(){Result = true};
			
			DsXMLExport9 dsXMLExport = (DsXMLExport9)_Data;
			
			// Prefix naming the origin document in every message of this call.
			string strMsgPrefix = @"Das Link-Ursprunsgdokument GUId:" + sExportHft_UID;

			//saveTmp-Verzeichnis basteln wenn nötig
			string sSaveTmpDir = string.Empty;
			
			try
			{
				// With files enabled, a unique temp directory is created for the extracted archive
				// documents. The finally removes it with everything in it.
				if ( !OnlyXML)
				{
					//Zeitweises temp-dir anlegen, das nach der Verarbeitung gelöscht wird
					sSaveTmpDir = CHelpers.CreateUniquePath( Path.GetTempPath());
				}
				
				// Without a predecessor key, the chain cannot be read. This returns false, and the
				// temp directory is still removed by the finally.
				if ( string.IsNullOrEmpty( sChainDocPREDECESSOR_ID))
				{
					ret.Result = false;
					string sMsg = strMsgPrefix + ". Die verlinkte Dokumente konnten nicht ermittelt werden. " + Environment.NewLine + " PREDECESSOR_ID ist nicht gesetzt.";
					ret.Error = new UAManagement.CManageError( sMsg);
					return ret;
				}
				
                bool bMayHaveArchivChained;
                // Reads the linked documents for the key. bMayHaveArchivChained is also treated as
                // failure below.
                ChainedDocsChecker.CHAINED_DOC[] linkDocs = ChainedDocsChecker.GetChainedDocs(sChainDocPREDECESSOR_ID, _SystemContext.Data.DBContext.ConnStrUD, out bMayHaveArchivChained, _SystemContext.Data.CurrentCultureInfo, bIsArchiv);

				// A possible chain inside the archive, a missing result or an empty result all end
				// the call with false and the checker's last error.
				if ( bMayHaveArchivChained || linkDocs == null || linkDocs.Length == 0)
				{
					ret.Result = false;
                    string sMsg = strMsgPrefix + ". Die verlinkte Dokumente konnten nicht ermittelt werden. " + Environment.NewLine + ChainedDocsChecker.GetLastError();
					ret.Error = new UAManagement.CManageError( sMsg);
					return ret;
				}
			
				// The archive accessor is created once per run and reused by later chained
				// documents until Close drops it.
				if ( _arc == null)
					_arc = new Dralalio.Common.Archive( _UserContext);
				
		        // Files moved for the current linked document. They are deleted again if that
		        // document fails.
		        List<string> lTmpMoveFiles = null;
				using ( OdbcConnection objConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					objConn.Open();
					
					// Access checks and file rows use the current user's short code.
					string sWIR = _UserContext.Data.StrKuerzel;
					
					// Each linked document is handled on its own. A failure of one adds a message
					// and continues with the next.
					foreach ( ChainedDocsChecker.CHAINED_DOC linkArcDoc in linkDocs)
					{
						bool bSecAssignOk = true;
						// If the DataSet already has a document row whose HEFT_ID equals the
						// linked document's ID, only a chain row is added in the else branch
						// below.
						string strMsgPrefix2 = "Im Archiv verlinktes Dokument UID_THIS:" + linkArcDoc.id;
						
						// The move list is renewed for every linked document.
						if ( !OnlyXML)
						{
							lTmpMoveFiles = new List<string>();
						}
						
						//Check, ob im Heftungsverzeichnis in der XML bereits vorhanden
						if ( dsXMLExport.DOCUMENTS.FirstOrDefault( f => f.HEFT_ID == linkArcDoc.id) == null)
						{
							// A linked document the user may not open is skipped with a message.
							// Result is not set to false here.
							if ( !_arc.AuthorizeDocAccess( sWIR, linkArcDoc.id))
							{
								string sMsg = "Der Zugriff auf das Archivdokument verweigert. " + strMsgPrefix + ". " + strMsgPrefix2;
								AddMessageToBoolResult( ret, sMsg, true);
								continue;
							}
							else
							{
								// A separate connection for this linked document's history lookup.
								using ( OdbcConnection objConnArc = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
								{
									objConnArc.Open();

									List<string> lFiles = new List<string>();
									
                                    #region Sammeln  Daten
                                    DsXMLExport9.DOCUMENTSRow docsRow = dsXMLExport.DOCUMENTS.NewDOCUMENTSRow();

									List<DsXMLExport9.INDEXRow> lIndexRows = new List<DsXMLExport9.INDEXRow>();
									
									List<DsXMLExport9.EXT_INDEXRow> lExtIndexRows = new List<DsXMLExport9.EXT_INDEXRow>();

                                    DsXMLExport9.MainRow mainRow = null;

									List<DsXMLExport9.SplitRow> lSplitRows = new List<DsXMLExport9.SplitRow>();

									List<CSachkonto> lSachKonten = new List<CSachkonto>();

									List<DsXMLExport9.PERSONENKONTENRow> lPersonenkonto = new List<DsXMLExport9.PERSONENKONTENRow>();

									List<DsXMLExport9.FILESRow> lFileRows = new List<DsXMLExport9.FILESRow>();

                                    // A linked document gets a new random HEFT_ID, not its archive
                                    // ID. The archive ID is exported as the ArchivID index row
                                    // instead.
                                    docsRow.HEFT_ID = System.Guid.NewGuid().ToString("N");
                                    // Continues the running number of the main export.
                                    docsRow.LND_NR = dsXMLExport.DOCUMENTS.Rows.Count;

                                    if (this._SystemContext.Data.LOG_ARC_EXPORT)
                                        LogPool.Get(ProductName.DLL).WriteLogEntry(LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Historie Einträge....", (CAutoMailProperties)null);

                                    // History is looked up by the archive ID and stored only when
                                    // no error is reported.
                                    UAManagement.StringResult resHistorie = GetDMS_AnmerkungenByDocUid(linkArcDoc.id, _SystemContext, objConnArc);
									if ( resHistorie.Error == null)
									{
										docsRow.DMS_HISTORY = resHistorie.Result;
									}

									if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie ChainedDocs Einträge....OK", (CAutoMailProperties) null);

									
									if (this._SystemContext.Data.LOG_ARC_EXPORT)
										LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Index Einträge....", (CAutoMailProperties) null);

                                    Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection collIdx = null;

                                    #endregion

                                    try
									{
                                        #region External Document Index
                                        // Loads the linked document's index, booking,
                                        // goods-receipt and external index data from the archive.
                                        // The BuWk and Wareneingang flags of this instance decide
                                        // whether those parts are included.
                                        collIdx = new Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection(this._SystemContext.Data.GetBaseSystemContext(), linkArcDoc.id, false, this._bExportWithBuWk, false, this._bExportWithWareneingang, true, true, true, true, false, false, false, false, false, false);
										// If any part fails to load, the document is skipped with
										// Result false. No file has been moved at this point.
										if ( !collIdx.TransferFromArchive( linkArcDoc.id))
										{
											ret.Result = false;
											string strMsgPrefix3 = "Laden mindestens einen von externen Indexes aus dem Archiv war nicht erfolgreich. " + strMsgPrefix + ". " + strMsgPrefix2 + ".";
											AddMessageToBoolResult( ret, strMsgPrefix3, true);
											continue;
										}
										#endregion

										#region InternIndex & der Document-Index
										// Internal index entries of the archived document become
										// INDEX rows of the new document row.
										StringKeyValuePaarInfo[] infoIndexE = collIdx.DocIndex.GetInfoData();

										foreach ( StringKeyValuePaarInfo indexInfo in infoIndexE)
										{
                                            DsXMLExport9.INDEXRow indexRow = dsXMLExport.INDEX.NewINDEXRow();
                                            indexRow.DOCUMENTSRow = docsRow;
                                            indexRow.NAME = indexInfo.DicKey;
                                            indexRow.WERT = indexInfo.DicValue;

                                            lIndexRows.Add(indexRow);
                                        }
                                        // An extra ArchivID row keeps the archive ID, because
                                        // HEFT_ID is a new GUID.
                                        DsXMLExport9.INDEXRow lastIndexRow = dsXMLExport.INDEX.NewINDEXRow();
                                        lastIndexRow.DOCUMENTSRow = docsRow;
                                        lastIndexRow.NAME = "ArchivID";
                                        lastIndexRow.WERT = linkArcDoc.id;
                                        lIndexRows.Add(lastIndexRow);
										
                                        // External index entries become EXT_INDEX rows.
                                        StringKeyValuePaarInfo[] infoIndextExtE = collIdx.ExtDocIndex.GetInfoData();

										foreach ( StringKeyValuePaarInfo indexExtInfo in infoIndextExtE)
										{
                                            DsXMLExport9.EXT_INDEXRow indexRow = dsXMLExport.EXT_INDEX.NewEXT_INDEXRow();
                                            indexRow.DOCUMENTSRow = docsRow;
                                            indexRow.NAME = indexExtInfo.DicKey;
                                            indexRow.WERT = indexExtInfo.DicValue;

                                            lExtIndexRows.Add(indexRow);
                                        }
										
										// Whether the linked document is an invoice is read from
										// its SYS_ARO index entry, matched without regard to case.
										StringKeyValuePaarInfo rechnungInfo = infoIndexE.FirstOrDefault( f => f.DicKey.ToUpper() == "SYS_ARO");

										// Booking rows are built only for invoices, as for the
										// main document.
										if ( rechnungInfo != null && common_cs.CHelpers.IsRechnung( rechnungInfo.DicValue))
										{
											SysBuMainInfoBase intMainI = collIdx.FibuMainIndex.GetInfoData();
                                           
											mainRow = dsXMLExport.Main.NewMainRow();

											mainRow.BELEGART = intMainI.BELEGART;
											mainRow.BELEGFELD_1 = intMainI.BELEGFELD1;
											mainRow.BELEGFELD_2 = intMainI.BELEGFELD2;
											mainRow.BRUTTO = intMainI.BRUTTO;

											// Missing dates and the sentinel date leave DATUM and
											// FAELLIGKEIT unset.
											if ( intMainI.BELEGDATUM != null && intMainI.BELEGDATUM.Value != defDateTime)
												mainRow.DATUM = intMainI.BELEGDATUM.Value;
											
											mainRow.DOCUMENTSRow = docsRow;

											if ( intMainI.FAELLIGKEIT != null && intMainI.FAELLIGKEIT.Value != defDateTime)
												mainRow.FAELLIGKEIT = intMainI.FAELLIGKEIT.Value;
											
											mainRow.UKNR = intMainI.UKNR;

											mainRow.GKONTO = intMainI.GKONTO;
											// A GKONTO of -1 means no contra account, as in
											// ExpDocument.
											if ( intMainI.GKONTO != -1)
												MerkeSachKonto( _externFibu, intMainI.GKONTO, intMainI.UKNR, lSachKonten);

											mainRow.KONTO = intMainI.KONTO;

											// KONTO is also collected as a ledger account here,
											// before the personal account lookup. MerkeSachKonto
											// merges repeated calls for the same account.
											if ( intMainI.KONTO > 0)
                                                        MerkeSachKonto(_externFibu /*PersonenKonto wird nicht erkannt*/, intMainI.KONTO, -1, lSachKonten);
                                                                
											mainRow.KOSTMENGE = intMainI.KOSTMENGE;
											mainRow.KOST_1 = intMainI.KOST1;
											mainRow.KOST_2 = intMainI.KOST2;
											mainRow.MWST = intMainI.MWST;
											mainRow.MWST_BETRAG_1 = intMainI.MWST_BETRAG_1;
											mainRow.NETTO = intMainI.NETTO;
											mainRow.N_T = intMainI.N_T;
											// A missing discount deadline is written as the
											// sentinel date instead of being left unset.
											mainRow.SK_FRIST = intMainI.SK_FRIST == null ? new DateTime(1900, 1, 1) : intMainI.SK_FRIST.Value;
											mainRow.SK_PERCENT = intMainI.SK_PERCENT;
											mainRow.SK_SKONTOABZUG = intMainI.SK_SKONTOABZUG;
											mainRow.SK_T = intMainI.SK_T;
											mainRow.SLBU = intMainI.SL_BU;

											if ( intMainI.SYS_DATUM_01 != null)
												mainRow.SYS_DATUM_01 = intMainI.SYS_DATUM_01.Value;
											
											if ( intMainI.SYS_DATUM_02 != null)
												mainRow.SYS_DATUM_02 = intMainI.SYS_DATUM_02.Value;
												
											if ( intMainI.SYS_DATUM_03 != null)
												mainRow.SYS_DATUM_03 = intMainI.SYS_DATUM_03.Value; 
											
											if ( intMainI.SYS_DATUM_04 != null)
												mainRow.SYS_DATUM_04 = intMainI.SYS_DATUM_04.Value;
											
											if ( intMainI.SYS_DATUM_05 != null)
												mainRow.SYS_DATUM_05 = intMainI.SYS_DATUM_05.Value;


											if ( intMainI.SYS_STRING_01 != null)
												mainRow.SYS_STRING_01 = intMainI.SYS_STRING_01;
											
											if ( intMainI.SYS_STRING_02 != null)
												mainRow.SYS_STRING_02 = intMainI.SYS_STRING_02;
											
											if ( intMainI.SYS_STRING_03	!= null)
												mainRow.SYS_STRING_03 = intMainI.SYS_STRING_03;

											if ( intMainI.SYS_STRING_04 != null)
												mainRow.SYS_STRING_04 = intMainI.SYS_STRING_04;
											
											if ( intMainI.SYS_STRING_05 != null)
												mainRow.SYS_STRING_05 = intMainI.SYS_STRING_05;
											
											if ( intMainI.SYS_STRING_06 != null)
												mainRow.SYS_STRING_06 = intMainI.SYS_STRING_06;
											
											if ( intMainI.SYS_STRING_07 != null)
												mainRow.SYS_STRING_07 = intMainI.SYS_STRING_07;
											
											if ( intMainI.SYS_STRING_08 != null)
												mainRow.SYS_STRING_08 = intMainI.SYS_STRING_08;
											
											if ( intMainI.SYS_STRING_09 != null)
												mainRow.SYS_STRING_09 = intMainI.SYS_STRING_09;
											
											if ( intMainI.SYS_STRING_10 != null)
												mainRow.SYS_STRING_10 = intMainI.SYS_STRING_10;
											mainRow.TEXT = intMainI.BUTEXT;

											mainRow.UST_ID = intMainI.UST_ID;

											mainRow.WKZ = intMainI.WKZ;
											
											// Personal accounts for KONTO, looked up the same way
											// as for the main document.
											DsXMLExport9.PERSONENKONTENRow[] PersonenKonten = GetLieferantenRows( _externFibu, dsXMLExport, intMainI.KONTO);
											
											// With no personal account found, KONTO is collected
											// as a ledger account without subaccount.
											if ( PersonenKonten.Length > 0)
											{
												lPersonenkonto.AddRange( PersonenKonten);
											}
											else
				                            {
                                                //Sachkontenstämme der Rechnung mitübertragen (es sei den es sind LiefKontoStämme -> in diesemn Fall greift der obere LiefKto-lookup)
                                                if (intMainI.KONTO > 0)
												    MerkeSachKonto(_externFibu, intMainI.KONTO, -1, lSachKonten);//UKNR wird keines ermittelt 

                                            }
											
											// Split lines of the archived booking become Split
											// rows.
											SplitInfo[] splits =  collIdx.FibuSplitIndex.GetInfoData();
											
											foreach( SplitInfo info in splits)
											{
												DsXMLExport9.SplitRow splitRow = dsXMLExport.Split.NewSplitRow();

												splitRow.BELEGFELD_2 = info.BELEGFELD2;
												splitRow.BRUTTO = info.BRUTTO;

												splitRow.GKONTO = info.GKONTO;
												if ( info.GKONTO != -1)
												{
													MerkeSachKonto(_externFibu, info.GKONTO, info.UKNR, lSachKonten);
												}

												// Splits carry the new random HEFT_ID of the linked
												// document row.
												splitRow.HEFT_ID = docsRow.HEFT_ID;
												splitRow.MainRow = mainRow; //übernehme evtl. verknüpfte Main-Row

												splitRow.MWST = info.MWST;

												splitRow.NETTO = info.NETTO;
												splitRow.SLBU = info.SL_BU;

												splitRow.KOST_1 = info.KOST1;
												splitRow.KOST_2 = info.KOST2;
												splitRow.KOSTMENGE = info.KOSTMENGE;

												splitRow.SPLITNR = info.SPLITNR;
												splitRow.UKNR = info.UKNR;

												if ( info.BUTEXT != null)
												{
													splitRow.TEXT = info.BUTEXT;
												}
												// A split without a GUID gets a new upper-case one.
												if ( !String.IsNullOrEmpty( info.BU_SLPIT_GUID))
                                                                    splitRow.BU_SLPIT_GUID = info.BU_SLPIT_GUID;
                                                                else
                                                                    splitRow.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

                                                                if (info.SYS_STRING_01 != null)
													splitRow.SYS_STRING_01 = info.SYS_STRING_01;
													
												if ( info.SYS_STRING_02 != null)
													splitRow.SYS_STRING_02 = info.SYS_STRING_02;
												
													if ( info.SYS_STRING_03 != null)
													splitRow.SYS_STRING_03 = info.SYS_STRING_03;
												
												if ( info.SYS_STRING_04 != null)
													splitRow.SYS_STRING_04 = info.SYS_STRING_04;
												
												if ( info.SYS_STRING_05 != null)
													splitRow.SYS_STRING_05 = info.SYS_STRING_05;
												
												if ( info.SYS_STRING_06 != null)
													splitRow.SYS_STRING_06 = info.SYS_STRING_06;
												
												if ( info.SYS_STRING_07 != null)
													splitRow.SYS_STRING_07 = info.SYS_STRING_07;
												
												if ( info.SYS_STRING_08 != null)
													splitRow.SYS_STRING_08 = info.SYS_STRING_08;
												
												if ( info.SYS_STRING_09 != null)
													splitRow.SYS_STRING_09 = info.SYS_STRING_09;
												
												if ( info.SYS_STRING_10 != null)
													splitRow.SYS_STRING_10 = info.SYS_STRING_10;
												
												if ( info.SYS_DATUM_01 != null)
													splitRow.SYS_DATUM_01 = info.SYS_DATUM_01.Value;
												
												if ( info.SYS_DATUM_02 != null)
													splitRow.SYS_DATUM_02 = info.SYS_DATUM_02.Value;
												
												if ( info.SYS_DATUM_03 != null)
													splitRow.SYS_DATUM_03 = info.SYS_DATUM_03.Value;
												
												if ( info.SYS_DATUM_04 != null)
													splitRow.SYS_DATUM_04 = info.SYS_DATUM_04.Value;
												
												if ( info.SYS_DATUM_05 != null)
													splitRow.SYS_DATUM_05 = info.SYS_DATUM_05.Value;
												
												if ( info.WF_ID != null)
													splitRow.WF_ID = info.WF_ID;
												
												if ( info.KUERZEL != null)
													splitRow.KUERZEL = info.KUERZEL;
												
												if ( info.ERSTELLT != null)
													splitRow.ERSTELLT = info.ERSTELLT.Value;
												
												splitRow.POS = info.POS;
													
												lSplitRows.Add( splitRow);
											}
										}
										
										// Page files are exported only when OnlyXML is off.
										if ( !OnlyXML)
										{
											// Each linked document is extracted into its own
											// unique subdirectory of the temp directory.
											string sMovePage = CHelpers.CreateUniquePath( sSaveTmpDir);

											//Export-DOCUMENT ausgeben
											UADocument linkDoc = _arc.GetDocument( linkArcDoc.id, sMovePage);

											// A document that cannot be extracted throws. The
											// catch below turns this into a failure of this linked
											// document only.
											if ( linkDoc == null)
											{
						                        string strErr = "Das Archivdokument konnte nicht ausgelagert werden.";
												throw new Exception( strErr);
											}

											int nPageSuccessCount = 0;

											string[] pageOriginalFilePathCollection = null;
											string pageOriginalFileDirectoryPath = null;
											try
											{
												#region DOCUMENT


												// When the first page has a thumb path, the page
												// order of thumbs may be read from the index file
												// thmbidx.dat in that directory. It is used when a
												// thumb is missing under its stored path.
												if ( linkDoc.DocPages.Count > 0 && linkDoc.DocPages[ 0].fThumbFile.strPath != null)
											    {
													//Hole der orginalen Thumbs im Fall das das orig temp-Verz.gelöscht wurde
													pageOriginalFileDirectoryPath = Path.GetDirectoryName( linkDoc.DocPages[ 0].fThumbFile.strPath);
													
													// The index file sits next to the first page's
													// thumb.
													string thumbIndexFilePath = Path.Combine( pageOriginalFileDirectoryPath, "thmbidx.dat");
											
													if ( File.Exists( thumbIndexFilePath))
													{
														pageOriginalFilePathCollection = new string[ linkDoc.DocPages.Count];
														
														// Read with the system default encoding, one file
														// name per line in page order. Lines beyond the page
														// count are ignored.
														using ( StreamReader s = new StreamReader( File.OpenRead( thumbIndexFilePath), Encoding.Default))
														{
															string text = String.Empty;

															int nPageCounter = 0;
															while ( (text = s.ReadLine()) != null)
															{
																// Stops at the page count, so extra lines in the
																// index file cannot overflow the array.
																if ( nPageCounter >= pageOriginalFilePathCollection.Length)
																	break;
																
																pageOriginalFilePathCollection[nPageCounter] = text;
																nPageCounter++;
															}
														}
													}
										       	}
										      	
										      	// The counter doubles as the page index and as the
										      	// number reported when a page fails.
										      	while ( nPageSuccessCount < linkDoc.DocPages.Count)
										      	{
                                                    PAGE_UNION pageU = linkDoc.DocPages[nPageSuccessCount];
                                                    // Page numbers of linked documents are one-based and
                                                    // follow the extraction order.
                                                    int nPosCount = nPageSuccessCount + 1;

											        // The page's document file is moved into Exportfiles
											        // under a new name. Its original location no longer
											        // has the file afterwards.
											        string strNewFilePath = TransferFileToExpDir( pageU.fDocFile.strPath);

                                                    //wichtig für das evtl spätere Löschen im Fehlerfalle
                                                    lTmpMoveFiles.Add(strNewFilePath);

                                                    FileInfo fiDoc = new System.IO.FileInfo(strNewFilePath);

                                                    DsXMLExport9.FILESRow fRow = dsXMLExport.FILES.NewFILESRow();

												    // Each file row gets a new lower-case GUID as
												    // SYS_ID. The hash comes from the archive, and time
												    // and size from the moved file.
												    fRow.SYS_ID = System.Guid.NewGuid().ToString("N");

												    //RelationDOccuments
												    fRow.DOCUMENTSRow = docsRow;
												    //FileArt
												    fRow.ART = (int) DOK_ART.DOC;
												    //MD5
												    fRow.MD5 = pageU.fDocFile.strHash;
												    //Erstelldatum
                                                    fRow.ERSTELLT = fiDoc.CreationTime;
												
												    //Filesize
											        fRow.FILESIZE = fiDoc.Length;
												    //Ersteller
												    fRow.ERSTELLER = sWIR;
												
												    // Page number counted from 1.
												    fRow.SEITENNR = nPosCount;

												    fRow.DATEINAME = fiDoc.FullName;

												    lFileRows.Add( fRow);

												    //THUMB -a
												    if ( pageU.fThumbFile.strPath != null)
												    {
													    string _thumbFilePath = pageU.fThumbFile.strPath;
													
													    // If the stored thumb path does not exist, the file
													    // name for this page from thmbidx.dat is tried in
													    // the same directory.
													    if( !File.Exists( _thumbFilePath))
														    if ( pageOriginalFilePathCollection != null && nPageSuccessCount < pageOriginalFilePathCollection.Length)
															    _thumbFilePath = System.IO.Path.Combine( Path.GetDirectoryName( pageU.fThumbFile.strPath), pageOriginalFilePathCollection[nPageSuccessCount]);
													
													    if ( File.Exists( _thumbFilePath))
													    {
														    // Moves the thumb into Exportfiles and adds a THUMB
														    // row for the same page.
														    string strNewFileTPath = TransferFileToExpDir( _thumbFilePath);

                                                            //wichtig für das evtl spätere Löschen im Fehlerfalle
                                                            lTmpMoveFiles.Add(strNewFileTPath);

                                                            FileInfo fiThumb = new System.IO.FileInfo(strNewFileTPath);
                                                            
                                                            fRow = dsXMLExport.FILES.NewFILESRow();
                                                            
                                                            fRow.SYS_ID = System.Guid.NewGuid().ToString("N");

                                                            //RelationDOccuments
                                                            fRow.DOCUMENTSRow = docsRow;
                                                            
                                                            //Attribute
                                                            fRow.ART = (int)DOK_ART.THUMB;
                                                            //MD5
                                                            fRow.MD5 = pageU.fThumbFile.strHash;
                                                            //Erstelldatum
                                                            fRow.ERSTELLT = fiThumb.CreationTime;

                                                            //Filesize
                                                            fRow.FILESIZE = fiThumb.Length;
                                                            //Ersteller
                                                            fRow.ERSTELLER = sWIR;
															
                                                            fRow.SEITENNR = nPosCount;

                                                            fRow.DATEINAME = fiThumb.FullName;

                                                            lFileRows.Add(fRow);

													    }
                                                        else
                                                        {
                                                            // A thumb path that exists in the page data but
                                                            // cannot be found on disk fails the whole linked
                                                            // document.
                                                            throw new Exception("Thumb-Datei " + pageU.fThumbFile.strPath + " konnte nicht gefunden werden.");
                                                        }
                                                    }

											        //FULLTEXT -b
											        if ( pageU.fFullTextFile.strPath != null)
											        {

                                                        // Full text and annotation files are moved whenever
                                                        // a path is present.
                                                        string strNewFileFTPath = TransferFileToExpDir(pageU.fFullTextFile.strPath);

                                                        //wichtig für das evtl spätere Löschen im Fehlerfalle
                                                        lTmpMoveFiles.Add(strNewFileFTPath);

                                                        FileInfo fiFullText = new System.IO.FileInfo(strNewFileFTPath);

                                                        fRow = dsXMLExport.FILES.NewFILESRow();

										                fRow.SYS_ID = System.Guid.NewGuid().ToString("N");
												
										                //RelationDOccuments
										                fRow.DOCUMENTSRow = docsRow;
												
										                //Attribute
										                fRow.ART = (int) DOK_ART.TXT;
										                //MD5
										                fRow.MD5 = pageU.fFullTextFile.strHash;

										                //Erstelldatum
                                                        fRow.ERSTELLT = fiFullText.CreationTime;
										
										                //Filesize
											            fRow.FILESIZE = fiFullText.Length;
										                //Ersteller
										                fRow.ERSTELLER = sWIR;
										
										                fRow.SEITENNR = nPosCount;

                                                        fRow.DATEINAME = fiFullText.FullName;

                                                        lFileRows.Add(fRow);
											        }

											        //ANNO -c
											        if ( pageU.fAnnoFile.strPath != null)
											        {
                                                        // The annotation file is moved like the others and
                                                        // recorded for cleanup.
                                                        string strNewFileAPath = TransferFileToExpDir( pageU.fAnnoFile.strPath);

                                                        //wichtig für das evtl spätere Löschen im Fehlerfalle
                                                        lTmpMoveFiles.Add(strNewFileAPath);

                                                        FileInfo fiAnnotation = new System.IO.FileInfo(strNewFileAPath);

                                                        fRow = dsXMLExport.FILES.NewFILESRow();

										                fRow.SYS_ID = System.Guid.NewGuid().ToString("N");
												
										                //RelationDOccuments
										                fRow.DOCUMENTSRow = docsRow;
												
										                //Attribute
										                fRow.ART = (int) DOK_ART.ANNO;
										                //MD5
										                fRow.MD5 = pageU.fAnnoFile.strHash;

										                //Erstelldatum
                                                        fRow.ERSTELLT = fiAnnotation.CreationTime;
										
										                //Filesize
											            fRow.FILESIZE = fiAnnotation.Length;
										                //Ersteller
										                fRow.ERSTELLER = sWIR;
										
										                fRow.SEITENNR = nPosCount;

                                                        fRow.DATEINAME = fiAnnotation.FullName;

                                                        lFileRows.Add(fRow);
											        }

                                                    // Counts the pages already done. A later failure
                                                    // reports the page after them.
                                                    nPageSuccessCount++;
												} // while	
												#endregion
											}
											catch ( Exception e)
											{
												// Wraps any page error with the one-based number of
												// the failing page. With two pages done, a failure
												// reports page 3.
												throw new Exception( string.Format( @"Das Auslagern von Page {0} war nicht erfolgreich. {1}/t{2}", (nPageSuccessCount + 1), Environment.NewLine, e.Message));
											}
										}
										#endregion
									}
									catch ( Exception e)
									{
										// The linked document fails. Its collected rows are
										// dropped and its moved files are deleted below.
										ret.Result = false;
										string strMsg = "Fehler beim Exportieren von der Heftung." + strMsgPrefix + ". " + strMsgPrefix2 + "." + Environment.NewLine + e.ToString();
										AddMessageToBoolResult( ret, strMsg, true);
										// Makes the else branch below delete the moved files and
										// go on with the next linked document.
										bSecAssignOk = false;
									}

									//Wenn alles OK ist, dann die Daten übernehmen, da es eine gemeinsame Sachkontenliste gibt
									if ( bSecAssignOk)
									{
										// Commit for a successful linked document. Its index rows
										// are added before its document row, which is added last.
										foreach ( DsXMLExport9.INDEXRow tmpIndex in lIndexRows)
										{
											dsXMLExport.INDEX.Rows.Add( tmpIndex);
										}
                                           
                                        // A Main row exists only for invoices.
                                        if (mainRow != null) 
											dsXMLExport.Main.AddMainRow(mainRow);

										if ( lSplitRows.Count > 0)
										{
											foreach ( DsXMLExport9.SplitRow infoS in lSplitRows)
											{
												dsXMLExport.Split.AddSplitRow( infoS);
											}
										}

										// Ledger accounts are deduplicated against the whole
										// DataSet, as in ExpDocument.
										foreach( CSachkonto skonto in lSachKonten)
										{
											DsXMLExport9.KONTENRow kontenRow = dsXMLExport.KONTEN.NewKONTENRow();

											kontenRow.KANZLEI = skonto.Kanzlei;
											kontenRow.BETRIEBNR = skonto.BetriebsNr;
											kontenRow.NR = skonto.Nr;
											kontenRow.BESCHREIBUNG = skonto.StrBeschreibung;
											kontenRow.KST = skonto.KST;
											kontenRow.KTR = skonto.KTR;

											// The same KANZLEI, BETRIEBNR and NR filter as in
											// ExpDocument.
											DataRow[] tmpRow = dsXMLExport.KONTEN.Select( string.Format( "KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", kontenRow.KANZLEI, kontenRow.BETRIEBNR, kontenRow.NR));
											if ( tmpRow.Length == 0)
											{
												dsXMLExport.KONTEN.AddKONTENRow( kontenRow);

												if ( skonto.Unterkonten != null && skonto.Unterkonten.Length > 0)
												{
													foreach( UKNRInfo infoUK in skonto.Unterkonten)
													{
														DsXMLExport9.UNTERKONTENRow ukRow = dsXMLExport.UNTERKONTEN.NewUNTERKONTENRow();

														ukRow.KONTENRowParent = kontenRow;
														ukRow.KANZLEI = infoUK.KANZLEI;
														ukRow.BETRIEBNR = infoUK.BETRIEBNR;
														ukRow.SK_NR = infoUK.SK_NR;
														ukRow.UKNR = infoUK.UKNR;
														ukRow.BESCHREIBUNG = infoUK.BEZEICHNUNG;
                                                    
                                                        dsXMLExport.UNTERKONTEN.AddUNTERKONTENRow( ukRow);
                                                    }
                                                }	
											}
										}

										//FILES
										if ( lFileRows.Count > 0)
										{
											foreach (DsXMLExport9.FILESRow tmpFile in lFileRows)
											{
												dsXMLExport.FILES.AddFILESRow(tmpFile);
											}
										}

                                        //PersonenKonten
										foreach (DsXMLExport9.PERSONENKONTENRow tmpPersonenKonten in lPersonenkonto)
										{
											// Personal accounts are deduplicated by Kanzlei,
											// BETRIEBNR, NR and SA.
											DataRow[] tmpRow = dsXMLExport.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", tmpPersonenKonten.KANZLEI, tmpPersonenKonten.BETRIEBNR, tmpPersonenKonten.NR, tmpPersonenKonten.SA));
					
											if ( tmpRow.Length == 0)
												dsXMLExport.PERSONENKONTEN.AddPERSONENKONTENRow(tmpPersonenKonten);
										}
									
										//*** Chain-Documents-Kante ergänzen
										DsXMLExport9.CHAIN_DOCUMENTSRow chainRow = dsXMLExport.CHAIN_DOCUMENTS.NewCHAIN_DOCUMENTSRow();

										// The chain row takes its creation time from the chain
										// entry.
										chainRow.ERSTELLT = linkArcDoc.erstellt;
										chainRow.PREDECESSOR = sExportHft_UID;
										// For an exported linked document, the successor is its
										// new HEFT_ID, so the chain row points to a row in the
										// same XML.
										chainRow.SUCCESSOR = docsRow.HEFT_ID;

										dsXMLExport.CHAIN_DOCUMENTS.AddCHAIN_DOCUMENTSRow( chainRow);

										// The document row is added last, after all its child
										// rows.
										dsXMLExport.DOCUMENTS.AddDOCUMENTSRow(docsRow);
									}
									else
									{
										//nach Vollständiger DatenAbholung worst-Case löschen wenn nötig
										if ( lTmpMoveFiles != null && lTmpMoveFiles.Count > 0)
										{
					                        // Moved files of the failed document are deleted one
					                        // by one. Failures only add messages.
					                        foreach ( string fSingleFilePath in lTmpMoveFiles)
					                        {
					                            try
					                            {
					                                File.Delete( fSingleFilePath);
					                            }
					                            catch ( Exception e)
					                            {
							                        string strTempDelProb = "Fehler beim Aufräumen schon ausgelagerten Dateien." + strMsgPrefix + ". " + strMsgPrefix2 + "." + Environment.NewLine + e.ToString();
								                    AddMessageToBoolResult( ret, strTempDelProb, true);
					                            }
					                        }
										}
										
										// Skips the success log and goes on with the next linked
										// document.
										continue;
									}
								}
									
								if (this._SystemContext.Data.LOG_ARC_EXPORT)
									LogPool.Get( ProductName.DLL).WriteLogEntry( LogEntryType.DEBUG, this.sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Index Einträge....OK", (CAutoMailProperties) null);
							}
						}
						else
						{
							//*** Chain-Documents-Kante ergänzen
								DsXMLExport9.CHAIN_DOCUMENTSRow chainRow = dsXMLExport.CHAIN_DOCUMENTS.NewCHAIN_DOCUMENTSRow();
								
								// A linked document already in the XML gets only a chain row.
								chainRow.ERSTELLT = linkArcDoc.erstellt;
								chainRow.PREDECESSOR = sExportHft_UID;
								// Here the successor is the linked document's archive ID, which
								// equals the HEFT_ID of the row already in the DataSet.
								chainRow.SUCCESSOR = linkArcDoc.id;
								
								dsXMLExport.CHAIN_DOCUMENTS.AddCHAIN_DOCUMENTSRow( chainRow);
						}
					}
				}
            }
			catch ( Exception e)
			{
				// An exception outside the per-document handling ends the loop.
				ret.Result = false;
				// Replaces any messages gathered so far with this exception's message.
				ret.Error = new UAManagement.CManageError( e.Message);
			}
			finally
            {
                //Aufräumen
                if (!string.IsNullOrEmpty(sSaveTmpDir))
                {
                    // Removes the temp directory with every extracted file still in it. A failure
                    // adds a message but does not change Result.
                    try
                    {
                        // Recursive delete, because extracted archive files may still be inside.
                        Directory.Delete(sSaveTmpDir, true);
                    }
                    catch ( Exception e)
                    {
                        AddMessageToBoolResult( ret, "Das Löschen von dem temporären Verzeichnissen (" + sSaveTmpDir + ") war nicht erfolgreich. " + e.Message, true);
                    }
                }
            }
            
            // True unless a step set it to false. Error may hold messages even when Result is
            // true.
            return ret;
		}

		/// <summary>
		/// Moves a file into Exportfiles under a new upper-case GUID name with its original
		/// extension, for example a.tif to 9C0E…7B.tif. It returns the new path. The source no
		/// longer exists afterwards.
		/// </summary>
		private string TransferFileToExpDir( string sToTransferPath)
		{
			string strExt = Path.GetExtension( sToTransferPath);
			                        
			// A collision with an existing file is practically impossible, but the loop below
			// draws new GUIDs until the name is free.
			string strGuid = Guid.NewGuid().ToString("N").ToUpper();
			
			string strNewFilePath = System.IO.Path.Combine( _ExportDir, this._strExpFilesDirName, strGuid + strExt);
			
			// Repeats until no file with that name exists.
			while ( System.IO.File.Exists( strNewFilePath))
			{
				strGuid = Guid.NewGuid().ToString("N").ToUpper();
			
				strNewFilePath = System.IO.Path.Combine( _ExportDir, this._strExpFilesDirName, strGuid + strExt);
			}

			// A move, not a copy. It relies on Exportfiles existing, which ExpDocument creates
			// before chained documents are exported with files.
			System.IO.File.Move( sToTransferPath, strNewFilePath);

			return strNewFilePath;
		}

		/// <summary>
		/// Appends a message to the result's error text without changing Result. The first message
		/// creates the error. With bAsNewLine, messages are terminated by a newline: "A" then "B"
		/// gives "A\nB\n". Without it they are separated by one: "A" then "B" gives "A\nB".
		/// </summary>
		private void AddMessageToBoolResult( UAManagement.BoolResult res, string sMsg, bool bAsNewLine = false)
		{
            // The message gets its own trailing newline when bAsNewLine is set.
            if (bAsNewLine)
            {
                sMsg += System.Environment.NewLine;
            }
			// The first message creates the error object, and nothing is joined.
			if ( res.Error == null)
			{
				res.Error = new UAManagement.CManageError( sMsg);
				return;
			}

            // If the previous text already ends with a newline, no further separator is added, so
            // lines are not separated twice.
            if (bAsNewLine && res.Error.ErrorMsg.EndsWith(System.Environment.NewLine))
            {
                res.Error.ErrorMsg += sMsg;
            }
            else
            {
                res.Error.ErrorMsg += System.Environment.NewLine + sMsg;
            }
        }

		/// <summary>
		/// Looks up the given account number as a personal account in the current client's FIBU,
		/// once for each of the type codes 2, 1 and 0. Each hit becomes one PERSONENKONTEN row with
		/// NR set to the requested number. The rows are created from the DataSet but not added to
		/// it. The array is empty when nothing matches, and callers then treat the number as a
		/// ledger account.
		/// </summary>
		private Dralalio.DB.DsXMLExport9.PERSONENKONTENRow[] GetLieferantenRows( IExternFibu _externFibu, Dralalio.DB.DsXMLExport9 ds, long nLiefKontoNr)
		{
			List<DsXMLExport9.PERSONENKONTENRow> lPKonten = new List<DsXMLExport9.PERSONENKONTENRow>();
			
			List<CPersonenkonto> lKonten = new List<CPersonenkonto>();

			CPersonenkonto pk = null;
			CPersonenkonto pk1 = null;
			CPersonenkonto pk2 = null;
			
	    	//**** Hol-Nummer
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
				// A connection failure is swallowed. The lookups below then fail and leave all
				// three results null.
				try
				{
					con.Open();
				}
				catch{
					pk = null; pk1 = null; pk2 = null;
				}
                try
                {
	                // Type code 2 is looked up first. A hit is converted with
	                // CKonten.ToPersonenKontoInfo on the same connection.
	                PersonenKontoInfo infoHol = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 2, con, false);
                    if (infoHol != null)
						pk = CKonten.ToPersonenKontoInfo(infoHol, con);
                }
                catch
                {
                    pk = null;
                }

                try
                {
					
	                // Same lookup with type code 1. A failure only leaves this result null.
	                PersonenKontoInfo infoDeb = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 1, con, false);
                    if (infoDeb != null)
					    pk1 = CKonten.ToPersonenKontoInfo(infoDeb, con);
                }
                catch
                {
                    pk1 = null;
                }

                try
                {
	                // Same lookup with type code 0.
	                PersonenKontoInfo infoKred = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 0, con, false);
                    if (infoKred != null)
					    pk2 = CKonten.ToPersonenKontoInfo(infoKred, con);
                }
                catch
                {
                    pk2 = null;
                }
    		}
    		
    		// The found accounts are kept in the order of their type codes 2, 1, 0.
    		if ( pk != null)
    			lKonten.Add( pk);
    		
    		if ( pk1 != null)
    			lKonten.Add( pk1);
    			
    		if ( pk2 != null)
    			lKonten.Add( pk2);
			
			// Each found account becomes one row. The account type goes into SA, so rows for the
			// same number stay distinct.
			foreach ( CPersonenkonto tKonto in lKonten)
			{
				//neue Konto anlegen...
				DsXMLExport9.PERSONENKONTENRow personRow = ds.PERSONENKONTEN.NewPERSONENKONTENRow();

				personRow.KANZLEI = tKonto.Kanzlei;
				personRow.BETRIEBNR = tKonto.BetriebsNr;
				// NR is always the requested number.
				personRow.NR = nLiefKontoNr;
                personRow.SA = (int)tKonto.SA;
                personRow.BEZEICHNUNG = tKonto.Bezeichung;
				personRow.U_ST_ID = tKonto.U_ST_ID;
				personRow.STEUERNR = tKonto.STEUERNR;
				personRow.KOSTMENGE = tKonto.KOST_WERT;
				personRow.NZT = tKonto.NZT;
				personRow.ZKZ = tKonto.ZKZ;
				personRow.SP = tKonto.SP;
				personRow.ST = tKonto.ST;
				personRow.MKZ = tKonto.MKZ;
				personRow.BANKKONTO = tKonto.BANKKONTO;
				personRow.BLZ = tKonto.BLZ;
				personRow.BANKKONTO2 = tKonto.BANKKONTO2;
				personRow.BLZ2 = tKonto.BLZ2;
				personRow.IBAN = tKonto.IBAN;
				personRow.IBAN2 = tKonto.IBAN2;
				personRow.STRASSE = tKonto.Kontakt.Strasse;
				personRow.PLZ = tKonto.Kontakt.PLZ;
				personRow.PLZ_AN = tKonto.Kontakt.PLZ_AN;
				personRow.ORT = tKonto.Kontakt.Ort;
				personRow.POSTFACH = tKonto.Kontakt.Postfach;
				personRow.LAND = tKonto.Kontakt.Land;
				personRow.TEL1 = tKonto.Kontakt.Tel1;
				personRow.TEL2 = tKonto.Kontakt.Tel2;
				personRow.FAX = tKonto.Kontakt.Fax;
				personRow.EMAIL = tKonto.Kontakt.EMail;
				personRow.KUNDENNR = tKonto.KundenNr;
                personRow.FIRMENBEZ = tKonto.FirmenBez;
                personRow.MND_NAME = tKonto.MND_NAME;
                personRow.MND_STRASSE = tKonto.MND_STRASSE;
                personRow.MND_PLZ = tKonto.MND_PLZ;
                personRow.MND_PLZ_AN = tKonto.MND_PLZ_AN;
				personRow.MND_ORT = tKonto.MND_ORT;
				personRow.MND_POSTFACH = tKonto.MND_POSTFACH;
				personRow.MND_13B = tKonto.MND_13B;
				personRow.MND_RNR_MUSTER = tKonto.MND_RNR_MUSTER;
				personRow.MND_EU = tKonto.MND_EU;
				personRow.BIC1 = tKonto.BIC1;
				personRow.BIC2 = tKonto.BIC2;
				personRow.LKZ = tKonto.LKZ;
				personRow.MND_LKZ = tKonto.MND_LKZ;

				// Default cost centres are copied only when the account has a standard assignment.
				if ( tKonto.StandardKontierung != null)
				{
					personRow.KOST_1 = tKonto.StandardKontierung.Kost_1;
					personRow.KOST_2 = tKonto.StandardKontierung.Kost_2;
				}

				lPKonten.Add( personRow);
			}
				
			// Detached rows. ExpDocument and ExportChainDokuments add them after their own
			// deduplication.
			return lPKonten.ToArray();
		}
		
		/// <summary>
		/// Adds a ledger account, and optionally one of its subaccounts, to the per-document list.
		/// Each account (Nr, Kanzlei, BetriebsNr) appears once, and only subaccounts that were
		/// asked for are attached. For example, calls for account 4400 with subaccount 1 and then 2
		/// give one entry with subaccounts 1 and 2. A subaccount of -1 adds no subaccount. Account
		/// numbers of 0 or less and failed lookups add nothing.
		/// </summary>
		private void MerkeSachKonto( IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<CSachkonto> lSachKonten)
		{
			// Numbers of 0 or less mean no account.
			if ( nKontoNr > 0)
			{
				CSachkonto sKonto = null;

				using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
					// Connection errors are swallowed. The lookup then fails and nothing is added.
					try
					{
						con.Open();
					}
					catch{}
                    try
                    {
						// Reads the account master data of the current client. Any error here is
						// swallowed and leaves sKonto null.
						SachKontoInfo infoSK = SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, con);
						sKonto = new CSachkonto()
						{
							Nr = infoSK.NR,
							MandNr = infoSK.MANDNR,
							Kanzlei = infoSK.KANZLEI,
							BetriebsNr = infoSK.BETRIEBNR,
							Fibu = infoSK.FIBU,
							KST = infoSK.KST,
							KTR = infoSK.KTR,
							StrBeschreibung = infoSK.BEZEICHNUNG
						};

						// All subaccounts from the database are kept for now. Only the requested
						// one is later copied into the list entry.
						if ( infoSK.Unterkonten != null && infoSK.Unterkonten.Length > 0)
						{
							sKonto.Unterkonten = infoSK.Unterkonten.ToArray();
						}
					}
					catch {}
				}
				
				// Nothing is recorded when the lookup failed.
				if ( sKonto != null)
				{
					//SachKonto
					CSachkonto tKonto = lSachKonten.FirstOrDefault( f => f.Nr == sKonto.Nr && f.Kanzlei == sKonto.Kanzlei && f.BetriebsNr == sKonto.BetriebsNr);
					
					// A new account is added as a copy that carries only the requested subaccount,
					// not all subaccounts from the database.
					if ( tKonto == null)
					{
						CSachkonto skontoNew = new CSachkonto()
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
						
						// The subaccount is attached only when one is requested and the database
						// knows it.
						if ( nUnterKonto != -1 && sKonto.Unterkonten != null && sKonto.Unterkonten.Length > 0)
						{
							UAManagement.Fibu.UKNRInfo tUK = sKonto.Unterkonten.FirstOrDefault( f => f.UKNR == nUnterKonto);
							
							if ( tUK != null)
							{
								//Unterkonto mit übergeben....
								UAManagement.Fibu.UKNRInfo ukinfo = new UAManagement.Fibu.UKNRInfo();

                                ukinfo.MANDNR = tUK.MANDNR;
                                ukinfo.KANZLEI = tUK.KANZLEI;
								ukinfo.BETRIEBNR = tUK.BETRIEBNR;
								ukinfo.FIBU = tUK.FIBU;
								ukinfo.SK_NR = tUK.SK_NR;
								ukinfo.UKNR = tUK.UKNR;
                                ukinfo.BEZEICHNUNG  = tUK.BEZEICHNUNG;

								skontoNew.Unterkonten = new UAManagement.Fibu.UKNRInfo[]{ukinfo};
							}
						}
						
						// The list holds one entry per account. Later calls for the same account
						// only add subaccounts.
						lSachKonten.Add( skontoNew);
					}
					else
					{
						// For an account already in the list, a requested subaccount is added
						// unless it is there already.
						if ( nUnterKonto != -1 && sKonto.Unterkonten != null && sKonto.Unterkonten.Length > 0)
						{
							UAManagement.Fibu.UKNRInfo tUK = sKonto.Unterkonten.FirstOrDefault( f => f.UKNR == nUnterKonto);
							
							if ( tUK != null)
							{
								// When the entry already has subaccounts, the new one is appended
								// only if its number is not yet present.
								if ( tKonto.Unterkonten != null && tKonto.Unterkonten.Length > 0)
								{
									UAManagement.Fibu.UKNRInfo ukTemp = tKonto.Unterkonten.FirstOrDefault( f => f.UKNR == nUnterKonto);
									
									// Only an absent subaccount is appended, so repeated calls do
									// not duplicate it.
									if ( ukTemp == null)
									{
									    List<UAManagement.Fibu.UKNRInfo> lUkonten = tKonto.Unterkonten.ToList();
										UAManagement.Fibu.UKNRInfo ukinfo = new UAManagement.Fibu.UKNRInfo();

                                        ukinfo.MANDNR = tUK.MANDNR;
                                        ukinfo.KANZLEI = tUK.KANZLEI;
										ukinfo.BETRIEBNR = tUK.BETRIEBNR;
										ukinfo.FIBU = tUK.FIBU;
										ukinfo.SK_NR = tUK.SK_NR;
										ukinfo.UKNR = tUK.UKNR;
                                        ukinfo.BEZEICHNUNG = tUK.BEZEICHNUNG;

										lUkonten.Add( tUK);

										tKonto.Unterkonten = lUkonten.ToArray();
									}
								}
								else
								{
									// Branch for an entry that has no subaccounts yet.
									List<UAManagement.Fibu.UKNRInfo> lUkonten = tKonto.Unterkonten.ToList();
									UAManagement.Fibu.UKNRInfo ukinfo = new UAManagement.Fibu.UKNRInfo();

                                    ukinfo.MANDNR = tUK.MANDNR;
                                    ukinfo.KANZLEI = tUK.KANZLEI;
									ukinfo.BETRIEBNR = tUK.BETRIEBNR;
									ukinfo.FIBU = tUK.FIBU;
									ukinfo.SK_NR = tUK.SK_NR;
									ukinfo.UKNR = tUK.UKNR;
                                    ukinfo.BEZEICHNUNG = tUK.BEZEICHNUNG;

									tKonto.Unterkonten = new UAManagement.Fibu.UKNRInfo[]{ukinfo};
								}
							}
						}
					}
				}
			}
		}
        /// <summary>
        /// Short summary of the run. With 3 exported and 5 expected documents it reads "Es wurden 3
        /// von 5 Heftungen exportiert.".
        /// </summary>
        public string GetReport()
        {
            // Both counters are kept by the base class, and this class increases only the exported
            // count.
            return string.Format("Es wurden {0} von {1} Heftungen exportiert.", this.nExportedDocCounter.ToString(), this.nToExpotedDocCounter.ToString());
        }

	
		/// <summary>
		/// Erlaubte Quelle:
		/// + Ein einzelnes Auslagerungsdokuments DOK_ART.DOC
		/// + Ein einzelnen Thumbnail DOK_ART.THUMB
		/// + Ein Dokument mit eingebrannten Annotationen DOK_ART.DOC_ANN_BRANDING_VIEW
		/// </summary>
		private bool CreateViewExportFile( PAGE_UNION page, DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, CSystemContext sysContext)
	{
		// Chooses the source files from the document type. DOC and DOC_TEXT use the page's
		// document file, and THUMB and THUMB_TEXT use its thumb. DOC_ANN_BRANDING_VIEW uses the
		// document file together with its annotation file. Any other type returns false without
		// converting. On success the file info describes the written output file. On failure it
		// stays empty.
		bool ret = false;
		outFileInfo = new EXPORT_FILE_INFO();
		bool bAnna = false;

		string sInFilePath = "";
		string sAnnoFilePath = "";

		

		//vorbelegt
		switch ( docArt)
		{
			// Plain document views use the page's document file without annotations.
			case DOK_ART.DOC :
			case DOK_ART.DOC_TEXT :
				sInFilePath = page.fDocFile.strPath;
				break;

			case DOK_ART.THUMB :
			case DOK_ART.THUMB_TEXT :
				sInFilePath = page.fThumbFile.strPath;
				break;

			// The branded view needs both the document and its annotation file, and burns the
			// annotations in.
			case DOK_ART.DOC_ANN_BRANDING_VIEW :
				sInFilePath = page.fDocFile.strPath;
				sAnnoFilePath = page.fAnnoFile.strPath;
				bAnna = true;
				break;

			// Unsupported document types are refused before any file is written.
			default:
				return false;
		}

		outFileInfo = new EXPORT_FILE_INFO();
		
		// Converts into the requested single-file format. The file info is built only when the
		// conversion reports success.
		if ( ret = ImageHelperAnnoSupport.Convert( sInFilePath, sAnnoFilePath, outFileName, bAnna, outFileFormat, sysContext))
			outFileInfo = BuildExportFileInfo( outFileName, docArt);

		// The conversion result. False for unsupported types.
		return ret;
	}

		/// <summary>
		/// Multi-page variant. It combines all given pages into one PDF or multipage TIFF, using
		/// sTmpPath for intermediate files. DOC and DOC_TEXT give a plain container,
		/// DOC_ANN_BRANDING_VIEW one with annotations burned in, and other types return false. The
		/// file info describes the output only on success.
		/// </summary>
		private bool CreateViewExportFile(PAGE_UNION[] pages, DOK_ART docArt, string sTmpPath, string outFileName, CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
		{
			bool ret = false;
			outFileInfo = new EXPORT_FILE_INFO();
			bool bAnna = false;

			//vorbelegt
			switch (docArt)
			{
				// Plain containers convert without annotations.
				case DOK_ART.DOC:
				case DOK_ART.DOC_TEXT:
					break;

				// Annotations are burned into every page of the container.
				case DOK_ART.DOC_ANN_BRANDING_VIEW:
					bAnna = true;
					break;

				default:
					return false;
			}

			outFileInfo = new EXPORT_FILE_INFO();

			// The file info is built from the finished container only when the conversion
			// succeeded.
			if (ret = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, bAnna, outFileFormat, userContext))
				outFileInfo = BuildExportFileInfo(outFileName, docArt);

			// False when the type is not supported or the conversion failed.
			return ret;
		}
	}
}
