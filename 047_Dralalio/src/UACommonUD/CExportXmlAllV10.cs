/*
 * Builds one XML export from the typed DataSet DsXMLExport10 and copies or moves page files next
 * to it. ExpDocument is called once per document: it opens the export lazily through Open, gathers
 * all rows for that document in local lists, and adds them to the DataSet only when every step
 * succeeded. Open picks a free Export.xml name, holds a lock file and seeds the MANDANTEN and
 * BEARBEITER rows. Close writes the DataSet with its schema, deletes the file when no document
 * made it in, and reverts document export marks if writing fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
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
using Dralalio.UACommonUD.Konten;


namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Export writer for the DsXMLExport10 layout on top of CExportDS. Members used here but not
	/// declared, such as _Data, _ExportDir, bIsOpen, bIsFolderEntry, _sLastErrorMessage and the
	/// document counters, come from the base. A caller sets the option properties, then calls
	/// ExpDocument per document. When bIsFolderEntry is false, every ExpDocument call also calls
	/// Close, so each document ends up in its own XML file. When it is true, the caller must call
	/// Close after the last document.
	/// </summary>
	public class CExportXMLAllV10 : CExportDS, IExportXml
	{
		/// <summary>
		/// Prefix placed in front of every log line of this class, so entries can be told apart
		/// from other exporters in the shared DRALALIO log.
		/// </summary>
		private string sMsgKlassenName = "CExportXMLAllV10";

		/// <summary>
		/// When true, ExpDocument exports documents whatever their signal light, marks them with
		/// the FIBU_EXPORTED bit and the 'FIBU-Export am' index field, and Close reverts that bit
		/// on failure. When false, only GREEN documents are exported and the DMS_EXPORTED bit, the
		/// 'DMS-Export am' field and a LOCKED editing state are used instead.
		/// </summary>
		private bool _ignoreSignallightStateOnXMLExport = false;
		public bool IgnoreSignallightStateOnXMLExport { get => _ignoreSignallightStateOnXMLExport; set => _ignoreSignallightStateOnXMLExport = value; }
		
		/// <summary>
		/// In this class the flag is read only when ExportChainDokuments builds the
		/// CapIndexCollection for a chained archive document. ExpDocument always queries BuWk rows
		/// regardless of it.
		/// </summary>
		protected bool _bExportWithBuWk = true;
		public bool ExportWithBuWk { get => _bExportWithBuWk; set => _bExportWithBuWk = value; }

		/// <summary>
		/// Like _bExportWithBuWk, this is passed only to the CapIndexCollection built for chained
		/// documents.
		/// </summary>
		protected bool _bExportWithWareneingang = true;
		public bool ExportWithWareneingang { get => _bExportWithWareneingang; set => _bExportWithWareneingang = value; }

		/// <summary>
		/// When true, pages whose ORGINAL field is set also export that original file, with ART 8,
		/// into Exportfiles\Origins. ExpDocument forces it to false for the KRED module before any
		/// file work.
		/// </summary>
		protected bool _bExportWithOrigins = false;
		public bool ExportWithOrigins { get => _bExportWithOrigins; set => _bExportWithOrigins = value; }

		/// <summary>
		/// Controls whether ExpDocument calls DoExportChainDokuments after a successfully committed
		/// document that has a chain.
		/// </summary>
		protected bool _bExportWithChainedDocs = true;
		public bool ExportWithChainedDocs { get => _bExportWithChainedDocs; set => _bExportWithChainedDocs = value; }

		/// <summary>
		/// When true, image pages get an extra TIF, or a MULTI_TIFF/PDF export gets an extra
		/// container file, rendered as DOC_ANN_BRANDING_VIEW. A rendering failure makes the whole
		/// document fail. It is forced to false for KRED.
		/// </summary>
		protected bool _bExportWithAnnoBranding = false;
		public bool ExportWithAnnoBranding { get => _bExportWithAnnoBranding; set => _bExportWithAnnoBranding = value; }

		/// <summary>
		/// Wraps the base field. Open rejects an empty value, cleans the path and creates the
		/// folder, so the value can change after Open.
		/// </summary>
		public string ExportDir { get => _ExportDir; set => _ExportDir = value; }

		/// <summary>
		/// Full path of the XML being written. Open sets it to the first free name, and Close
		/// deletes that file again if no document was added.
		/// </summary>
		protected string _ExportXmlFileName = "";
		public string ExportXmlFileName { get => _ExportXmlFileName; }

		/// <summary>
		/// When Open finds no client record, a placeholder MANDANTEN row is written only if this is
		/// set. Otherwise the export has no MANDANTEN row at all.
		/// </summary>
		protected IExternFibu _externFibu = null;

		/// <summary>
		/// When true, ExpDocument writes index and accounting data only and skips all page files.
		/// ExportChainDokuments then also skips fetching chained documents from the archive and
		/// creating its temp folder.
		/// </summary>
		private bool _bOnlyXML = false;
		public bool OnlyXML { get => _bOnlyXML; set => _bOnlyXML = value; }

		/// <summary>
		/// When true, documents that already carry DMS_EXPORTED or DMS_FIBU_EXPORTED are skipped.
		/// Successfully exported ones get their export state and a date index field written back.
		/// </summary>
		protected bool _bSetDocState = true;
		public bool SetDocState { get => _bSetDocState; set => _bSetDocState = value; }


		/// <summary>
		/// DEFAULT writes one file per page. MULTI_TIFF and PDF merge all pages into one file. Any
		/// other value makes the file step fail, so the document is not exported. It is reset to
		/// DEFAULT for KRED.
		/// </summary>
		protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;

		protected CSystemContext _SystemContext = null;
		private CMandantContext _MandantenContext = null;
		private CUserContext _UserContext = null;

		/// <summary>
		/// Documents committed since the last Open, in order. Close walks this list to strip the
		/// export bit again when writing the XML fails. Open replaces it with an empty list, so a
		/// rollback covers only the file being closed.
		/// </summary>
		protected List<CCapUDDocument> _lExportedDocs = null;

		//BER-2924 OÖ - Umstellungsunterstützung - Min Datum
		DateTime defDateTime = new DateTime(1900, 1, 1);

		/// <summary>
		/// Threshold read once in the constructor. Open compares the number of .xml files in the
		/// export folder against it.
		/// </summary>
		private int _nExpFileCountExceedLim = 0;

		/// <summary>
		/// Archive client created on first use in ExportChainDokuments and reused for all chained
		/// documents of this export. Close drops it.
		/// </summary>
		private Archive _arc = null;

		//BER-3036 (ABV-2199)
		private string _strExpFilesDirName = "Exportfiles";


		/// <summary>
		/// Per-user temp folder ensured in Open. The MULTI_TIFF/PDF path fetches page files into it
		/// before merging. Close deletes it with the non-recursive Delete(), which fails while
		/// files remain. That failure makes Close return false.
		/// </summary>
		protected DirectoryInfo _diTempDir = null;
		/// <summary>
		/// Set by Open when the export folder holds more .xml files than the configured limit. It
		/// is only reported through ExpFileCountExceeds and never stops the export.
		/// </summary>
		private bool _bExpFileCountExceeds = false;

		/// <summary>
		/// Stream for the XML file, created empty in Open and kept open so the name stays taken.
		/// Close writes the DataSet into it and closes it.
		/// </summary>
		private FileStream _fsExporXml = null;
		/// <summary>
		/// Companion lock file opened with DeleteOnClose. The file exists exactly as long as this
		/// stream is open, so closing it in Close or in an Open failure path removes it from disk.
		/// </summary>
		private FileStream _fsLockFile = null;

		/// <summary>
		/// Defaults to FIBU. When set to KRED, ExpDocument switches off origins and branding and
		/// forces per-page output for every document.
		/// </summary>
		internal common_cs.UniarchModul _modul = common_cs.UniarchModul.FIBU;

		/// <summary>
		/// Once any document's SBA_ARCHIVAR index names a user other than the current one, these
		/// three fields hold that user for the rest of the export. Later documents use that user as
		/// file creator and deep-link issuer, and Close writes it into the BEARBEITER row.
		/// </summary>
		private bool _bHasSBA_Archivar = false;
		private string _sSBA_ArchivarKuerzel = null;
		private string _sSBA_ArchivarName = null;

		/// <summary>
		/// Only stores contexts and options and reads the file-count limit. No file or folder is
		/// touched until Open, which ExpDocument calls on demand. Every log call in this class runs
		/// only when LOG_ARC_EXPORT is set in the system context.
		/// </summary>
		public CExportXMLAllV10(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir,
			IExternFibu extFibu, bool bOnlyXML, bool bSetDocState)
			:base(sDir)
		{
			_SystemContext = systemContext;
			_MandantenContext = mandantenContext;
			_UserContext = userContext;
			_externFibu = extFibu;
			_bOnlyXML = bOnlyXML;
			_bSetDocState = bSetDocState;

			// Fills _nExpFileCountExceedLim from the system context through an out parameter.
			CExportDS.GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);

			if (_SystemContext.Data.LOG_ARC_EXPORT)
			{
				UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
					string.Format("{0} Constructor {1}\tExternFibu: {2}\n\tOnlyXML: {3}\n\tSetDocState: {4}\n\tExportWithOrigins: {5}\n\tExportWithAnnoBranding: {6}\n\tExtDmsUDOutFileFormat: {7}",
					sMsgKlassenName, Environment.NewLine, _externFibu != null ? _externFibu.GetType().ToString() : "keine", bOnlyXML,
					bSetDocState, _SystemContext.Data.ExtDMSExportWithOrigins, _SystemContext.Data.ExtDmsExportWithAnnoBranding, _SystemContext.Data.ExtDmsUDOutFileFormat));
			}
		}

		/// <summary>
		/// Meaningful only after Open has run. It is reset to false at the start of each Open.
		/// </summary>
		public bool ExpFileCountExceeds
		{
			get => _bExpFileCountExceeds;
		}

		/// <summary>
		/// Prepares a new export. It creates a fresh DataSet, validates and creates the export
		/// folder and the user temp folder, picks a free XML name, and takes the lock and XML file
		/// handles. Then it counts XML files and fills the MANDANTEN and BEARBEITER rows. Any false
		/// return leaves bIsOpen false in ExpDocument, and that document fails. Early returns
		/// before the file check do not set _sLastErrorMessage.
		/// </summary>
		protected override bool Open()
		{
			bool successOpen = true;

			// Starts an empty rollback list for this file, so Close never reverts documents that
			// went into an earlier file.
			_lExportedDocs = new List<CCapUDDocument>();

			if (_SystemContext.Data.LOG_ARC_EXPORT)
			{
				UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::Open");
			}

			// A new DataSet per Open means each XML file contains only rows added since this Open.
			_Data = new DsXMLExport10();

			if (_Data == null)
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + " (_Data) == null - [return false]");
				}
				return false;
			}

			// The comparison is an exact string match, so only the literal lowercase form is
			// refused here. Other spellings of a drive root pass this check.
			if (string.IsNullOrEmpty(_ExportDir) || _ExportDir == @"c:\")
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
						sMsgKlassenName + " (_ExportDir leer oder null) oder c:\\  - [return false]");
				}
				return false;
			}

			// The cleaned path is written back to _ExportDir. All later names, such as Export.xml
			// and Exportfiles, are built from it with a backslash separator.
			_ExportDir = common_cs.CHelpers.CleanPath(_ExportDir);

			if (_SystemContext.Data.LOG_ARC_EXPORT)
			{
				UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
					sMsgKlassenName + " erstelle Export-Verzeichnis: " + _ExportDir);
			}
			var diExportDir = new DirectoryInfo(_ExportDir);

			if (!diExportDir.Exists)
			{
				try
				{
					diExportDir.Create();

					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + " erstelle Export-Verzeichnis: OK");
					}
				}
				catch (Exception e)
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
							sMsgKlassenName + " Fehler beim Erstellen des Export-Verzeichnises: " + e.ToString() + " - [return false]");
					}
					return false;
				}
			}


			// The folder name comes from the user context, so each user works in their own temp
			// area. It is created when missing, and Close deletes it again.
			string sUserTempDir = common_cs.CHelpers.GetUIDTempDir(_UserContext);

			_diTempDir = new DirectoryInfo(sUserTempDir);
			if (!_diTempDir.Exists)
			{
				try
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + " Erstelle (GetUIDTempDir): " + sUserTempDir);
					}
					_diTempDir.Create();
				}
				catch (Exception e)
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
							sMsgKlassenName + " Fehler (GetUIDTempDir): " + e.ToString() + " - [return false]");
					}
					return false;
				}
			}


			var sFileBaseName = "Export";
			// First candidate is <ExportDir>\Export.xml. The loop below numbers it only when that
			// name is taken.
			_ExportXmlFileName = string.Format(@"{0}\{1}.xml", _ExportDir, sFileBaseName);

			if (_SystemContext.Data.LOG_ARC_EXPORT)
			{
				UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
					sMsgKlassenName + " XmlExportFilename: " + _ExportXmlFileName);
			}

			_bExpFileCountExceeds = false;
			try
			{
				int cnt = 0;
				// Tries numbered names until one is free. For example, if Export.xml and
				// Export_0001.xml exist, the result is Export_0002.xml. The format pads to four
				// digits, and a count above 9999 simply gets five digits.
				while (File.Exists(_ExportXmlFileName))
				{
					cnt = cnt + 1;
					_ExportXmlFileName = _ExportDir + @"\" + sFileBaseName + "_" + cnt.ToString("0000") + ".xml";
				}
			}
			catch (Exception e)
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
						sMsgKlassenName + " Fehler bei der Existenzprüfung der Xml-Datei " + _ExportXmlFileName +
						"." + Environment.NewLine + e.Message + " - [return false]");
				}

				_sLastErrorMessage = string.Format("Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}",
					_ExportXmlFileName, Environment.NewLine, e.Message);
				return false;
			}

			if (_SystemContext.Data.LOG_ARC_EXPORT)
			{
				UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
					"Resultierender " + sMsgKlassenName + " XmlExportFilename: " + _ExportXmlFileName);
			}

			try
			{
				// The lock file takes the XML name with the extension lock, for example
				// Export_0002.lock. It is created before the XML file, so the lock is visible as
				// soon as the XML appears. Because of DeleteOnClose it disappears whenever its
				// stream is closed.
				_fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, FileOptions.DeleteOnClose);

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + " Erzeuge lock File: " + _fsLockFile.Name);
				}

				// File.Create creates or truncates the file and keeps it open, reserving the
				// chosen name until Close writes into it.
				_fsExporXml = File.Create(_ExportXmlFileName);
			}
			catch (Exception e)
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
						sMsgKlassenName + " Fehler beim Erstellen des lock File: " + e.ToString() + " - [return false]");
				}

				// Closing the lock stream here also deletes the lock file from disk because of
				// DeleteOnClose.
				_fsExporXml = null;
				if (_fsLockFile != null) _fsLockFile.Close();
				_fsLockFile = null;
				_sLastErrorMessage = string.Format("Fehler beim Erstellen Xml-Datei {0}.{1}{2}",
					_ExportXmlFileName, Environment.NewLine, e.Message);
				return false;
			}


			//BER-1683 - Warnung - Langsamer Schreibvorgang 18.0
			try
			{
				// The count includes the XML just created above. For example, with a limit of 100,
				// 100 older files plus the new one give 101, and the flag is set. A failure while
				// counting is only logged and does not abort Open.
				int nCount = Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						string.Format("{0} Anzahl Dateien im Export-Verzeichnisses: {1}", sMsgKlassenName, nCount));
				}

				if (nCount > _nExpFileCountExceedLim)
					_bExpFileCountExceeds = true;
			}
			catch (Exception)
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
					sMsgKlassenName + " Fehler beim Ermitteln der Dateien im Export-Verzeichnis: " + _ExportDir);
				}
			}

			// Seeds the two header tables. Any exception here undoes the file handles and deletes
			// the XML, so Open leaves nothing behind except the temp folder.
			try
			{
				DsXMLExport10 ds = (DsXMLExport10)_Data;

				DsXMLExport10.BEARBEITERRow rowB;

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + " Füllen der Mandantendaten..."
					);
				}

				using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					con.Open();

					// Looks up the client by number, office and Fibu type on a dedicated
					// connection that is closed when the using block ends.
					MandantInfo mand = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
						(int)_SystemContext.Data.Fibu, con);
					// No client record found. With an external Fibu, a placeholder row filled with
					// empty values keeps the MANDANTEN table non-empty. Without one, the export
					// has no MANDANTEN row.
					if (mand == null)
					{
						if (_externFibu != null)
						{
							DsXMLExport10.MANDANTENRow rowM = ds.MANDANTEN.NewMANDANTENRow();
							rowM.MANDANTENNR = _MandantenContext.Data.MandantNr;
							rowM.KANZLEI = _MandantenContext.Data.Kanzlei;
							rowM.BETRIEBNR = 0;
							rowM.BESCHR = "Gelöschter Mandant";
							rowM.STEUERNR = "";
							rowM.USTID = "";
							rowM.BANKKONTO = "";
							rowM.BANKKONTO2 = "";
							rowM.BLZ = "";
							rowM.BLZ2 = "";
							rowM.IBAN = "";
							rowM.IBAN2 = "";
							rowM.FIRMENBEZ = "";
							rowM.STRASSE = "";
							rowM.PLZ = 0;
							rowM.ORT = "";
							rowM.LAND = "";
							rowM.TEL1 = "";
							rowM.TEL2 = "";
							rowM.FAX = "";
							rowM.EMAIL = "";
							rowM.WEB = "";
							rowM.POSTFACH = "";
							ds.MANDANTEN.AddMANDANTENRow(rowM);
						}
					}
					else
					{
						DsXMLExport10.MANDANTENRow rowM = ds.MANDANTEN.NewMANDANTENRow();
						rowM.MANDANTENNR = mand.MANDANTENNR;
						rowM.KANZLEI = mand.KANZLEI;
						rowM.BETRIEBNR = 0;
						rowM.BESCHR = mand.BESCHR;
						rowM.STEUERNR = mand.STEUERNR;
						rowM.USTID = mand.USTID;
						rowM.BANKKONTO = mand.BANKKONTO;
						rowM.BANKKONTO2 = mand.BANKKONTO2;
						rowM.BLZ = mand.BLZ;
						rowM.BLZ2 = mand.BLZ2;
						rowM.IBAN = mand.IBAN;
						rowM.IBAN2 = mand.IBAN2;
						rowM.FIRMENBEZ = mand.FIRMENBEZ;
						rowM.STRASSE = mand.STRASSE;
						// PLZ is numeric in the export, but the source value is a string. A value
						// that is not a pure integer is left unassigned in PLZ and survives only
						// as text in PLZ_AN.
						int nPLZ = 0;
						if (int.TryParse(mand.PLZ, out nPLZ))
							rowM.PLZ = nPLZ;
						rowM.ORT = mand.ORT;
						rowM.LAND = mand.LAND;
						rowM.TEL1 = mand.TEL1;
						rowM.TEL2 = mand.TEL2;
						rowM.FAX = mand.FAX;
						rowM.EMAIL = mand.EMAIL;
						rowM.WEB = mand.WEB;
						rowM.POSTFACH = mand.POSTFACH;
						rowM.PLZ_AN = mand.PLZ;
						rowM.LKZ = mand.LKZ;
						ds.MANDANTEN.AddMANDANTENRow(rowM);
					}
				}

				// Runs after the MANDANTEN row exists. Close later uses the inherited _mappedMand
				// to rewrite MANDANT and SYS_ARO index values.
				ApplyMapping2Mandant();


				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + " Füllen der Mandantendaten...OK"
					);
				}

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + " Füllen der Bearbeiterdaten..."
					);
				}

				// Exactly one BEARBEITER row is created per file. ExpDocument and Close both
				// address it as Rows[0], and ExpDocument fills its BUCHUNGSZEITRAUM later. The
				// timestamp is stored as text in dd.MM.yyyy HH:mm form.
				rowB = ds.BEARBEITER.NewBEARBEITERRow();
				rowB.EXPORTIERT_AM = DateTime.Now.ToString(@"dd.MM.yyyy HH:mm");

				rowB.USER = _UserContext.Data.StrKuerzel;
				rowB.NAME = _UserContext.Data.StrUserName;
				ds.BEARBEITER.AddBEARBEITERRow(rowB);

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + " Füllen der Bearbeiterdaten...OK"
					);
				}
			}
			catch (Exception e)
			{
				// The XML is deleted again here, so an Open that fails at this stage leaves no
				// empty export file. Closing the lock stream removes the lock file too.
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
						string.Format("{0} Fehler beim ersten Zugriff auf DsXMLExport.{1} Fehler : {2} - [return false]",
						sMsgKlassenName, Environment.NewLine, e)
					);
				}

				_sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}",
					Environment.NewLine, e.Message);

				if (_fsExporXml != null)
					_fsExporXml.Close();
				if (_fsLockFile != null) _fsLockFile.Close();
				_fsLockFile = null;

				try
				{
					File.Delete(_ExportXmlFileName);
				}
				catch (Exception e1)
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
							string.Format("{0} Fehler beim Löschen der Export-Datei: {1} {2} Fehler : {3}",
							sMsgKlassenName, Environment.NewLine, _ExportXmlFileName, e1)
						);
					}
				}

				successOpen = false;
			}

			return successOpen;
		}

		/// <summary>
		/// Finishes the export. It applies the client mapping to index rows, swaps in the
		/// SBA_ARCHIVAR user, and writes the DataSet if it holds documents. On a write error it
		/// reverts the export marks of all documents in _lExportedDocs. In the finally block it
		/// releases the archive client, closes both files, deletes an empty XML and removes the
		/// user temp folder. It returns false on a write error or when the temp folder cannot be
		/// deleted.
		/// </summary>
		protected override bool Close()
		{
			bool success = true;
			DsXMLExport10 ds = (DsXMLExport10)_Data;

			// Rewrites client references in every INDEX row when the client was mapped. MANDANT
			// gets the mapped number. A SYS_ARO value of the form MANDANTEN:<x>:RECHNUNGEN,
			// compared case-insensitively with the current culture, gets the number padded to
			// eight digits. For example, mapped number 42 gives MANDANTEN:00000042:RECHNUNGEN.
			if (_mappedMand != null)
			{
				foreach (DsXMLExport10.INDEXRow rowI in ds.INDEX.Rows)
				{
					if (rowI.NAME.ToUpper() == "MANDANT")
					{
						rowI.WERT = _mappedMand.MandantNr.ToString();
					}
					else if (rowI.NAME.ToUpper() == "SYS_ARO")
					{
						if (rowI.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) &&
							rowI.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
						{
							rowI.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
						}
					}

				}
			}
			// The SBA user found during ExpDocument replaces the logged-in user in the single
			// BEARBEITER row just before writing.
			if (_bHasSBA_Archivar)
			{
				var rowB = (DsXMLExport10.BEARBEITERRow)ds.BEARBEITER.Rows[0];
				rowB.USER = _sSBA_ArchivarKuerzel;
				rowB.NAME = _sSBA_ArchivarName;
			}

			try
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						string.Format("{0}::Close{1} Anzahl Heftungen:  {2}",
						sMsgKlassenName, Environment.NewLine, ds.DOCUMENTS.Rows.Count));
				}

				// With no committed document nothing is written. The finally block then deletes
				// the still-empty file.
				if (ds.DOCUMENTS.Rows.Count > 0)
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + "::Close" + Environment.NewLine + " Schreibe XML:  " + _fsExporXml.Name);
					}
					// WriteSchema places the XSD of DsXMLExport10 at the top of the file, so a
					// reader can rebuild the typed tables and relations.
					ds.WriteXml(_fsExporXml, XmlWriteMode.WriteSchema);
				}
			}
			catch (Exception exWr)
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
						string.Format("{0}::Close{1} Fehler beim Schreiben der XML:  {2}{3} Details: {4}",
						sMsgKlassenName, Environment.NewLine, _fsExporXml, Environment.NewLine, exWr));
				}

				_sLastErrorMessage += exWr.Message;

				success = false;

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						string.Format("{0}::Close{1} Setze Heftungs-Status : IgnoreSignalLightStateXmlExport: {2}",
						sMsgKlassenName, Environment.NewLine, _ignoreSignallightStateOnXMLExport));
				}

				//Reset Doc-State
				if (_lExportedDocs != null)
				{
					// Reverts the bit that ExpDocument added. With the ignore flag, FIBU_EXPORTED
					// becomes NOT_EXPORTED and DMS_FIBU_EXPORTED becomes DMS_EXPORTED, and the
					// 'FIBU-Export am' index field is removed and saved. Otherwise the DMS bit and
					// 'DMS-Export am' are reverted in the same way. Each document reloads its
					// index from the database before editing it.
					if (_ignoreSignallightStateOnXMLExport)
					{
						foreach (var doc in _lExportedDocs)
						{
							if (doc.ExportStatus == ExportingState.FIBU_EXPORTED)
							{
								doc.ExportStatus = ExportingState.NOT_EXPORTED;
							}
							else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
							{
								doc.ExportStatus = ExportingState.DMS_EXPORTED;
							}

							//BER-2374
							UDDocIndex idx = new UDDocIndex(_SystemContext);
							idx.LoadFromDB(doc.Guid);

							if (idx.IndexFields.ContainsKey("FIBU-Export am"))
							{
								idx.IndexFields.Remove("FIBU-Export am");
								idx.SaveToDB(_SystemContext);
							}
							//BER-2374
						}
					}
					else
					{
						foreach (var doc in _lExportedDocs)
						{
							if (doc.ExportStatus == ExportingState.DMS_EXPORTED)
							{
								doc.ExportStatus = ExportingState.NOT_EXPORTED;
							}
							else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
							{
								doc.ExportStatus = ExportingState.FIBU_EXPORTED;
							}

							//BER-2374
							UDDocIndex idx = new UDDocIndex(_SystemContext);
							idx.LoadFromDB(doc.Guid);

							if (idx.IndexFields.ContainsKey("DMS-Export am"))
							{
								idx.IndexFields.Remove("DMS-Export am");
								idx.SaveToDB(_SystemContext);
							}
							//BER-2374
						}
					}
				}
			}
			finally
			{
				// Releases the archive client so the next export creates a fresh one.
				_arc = null;

				try
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							string.Format("{0}::Close{1} Heftungs-Anzahl: {2}",
							sMsgKlassenName, Environment.NewLine, ds.DOCUMENTS.Rows.Count));
					}

					// The stream must be closed before File.Delete below, because an open handle
					// keeps the file locked on Windows.
					_fsExporXml.Close();

					// Removes the export file when no document row was added, for example when
					// every document was skipped or failed.
					if (ds.DOCUMENTS.Rows.Count == 0)
					{
						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::Close" + Environment.NewLine + " Löschen der Export-Datei: " + _ExportXmlFileName);
						}
						File.Delete(_ExportXmlFileName);
					}


					_fsExporXml = null;
					// Closing the lock stream deletes the lock file through DeleteOnClose, which
					// marks the export as finished for anyone watching the folder.
					_fsLockFile.Close();
				}
				catch (Exception exDel)
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
							string.Format("{0}::Close{1} Löschen der Export-Datei schlug fehl: {2}",
							sMsgKlassenName, Environment.NewLine, exDel)
						);
					}
				}

				//Besonderheit: Windows Server mit Desktop 2008 R2 gibt keinen ID frei
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + "::Close" + Environment.NewLine + " Löschen des Temporären-Verzeichnises: " + _diTempDir.FullName);
				}

				// DirectoryInfo.Delete() without arguments only removes an empty folder. Leftover
				// files make it throw, and Close then returns false.
				if (_diTempDir != null && Directory.Exists(_diTempDir.FullName))
				{
					try
					{
						_diTempDir.Delete();
					}
					catch (Exception exDir)
					{
						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
								string.Format("{0}::Close{1} Löschen des Temporären-Verzeichnises schlug fehl: {2}",
								sMsgKlassenName, Environment.NewLine, exDir)
							);
						}

						success = false;
					}						
				}
			}

			return success;
		}

		/// <summary>
		/// Exports one document. It first decides whether to skip it: documents already marked
		/// exported (when SetDocState is on) or not GREEN (unless the signal light is ignored)
		/// return true without being counted. It resolves the SBA_ARCHIVAR user, opens the export
		/// if needed, and builds all rows in local lists inside one database connection. It commits
		/// the rows only when bAllowExport survives. Then it marks the document, exports its chain,
		/// and closes when not in folder mode. The return value is bAllowExport, or false when Open
		/// or Close fails.
		/// </summary>
		public override bool ExpDocument(CCapUDDocument Heftung)
		{
			bool bAllowExport = true;

			try
			{
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Heftung: " + Heftung.Name);
				}

				// KRED documents always use per-page output without origins or branding. This
				// changes the fields themselves, so the setting stays in force for the rest of
				// this export.
				if (_modul == common_cs.UniarchModul.KRED)
				{
					_fileOutType = ExtDmsOutFileType.DEFAULT;
					_bExportWithOrigins = false;
					_bExportWithAnnoBranding = false;
				}

				// Decides from the target ARO whether the Main, Split and PERSONENKONTEN data is
				// built for this document.
				bool isRechnung = common_cs.CHelpers.IsRechnung(Heftung.ZielARO);

				// Already DMS-exported documents are skipped with true so the caller continues.
				// They are not counted in nExportedDocCounter.
				if (_bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Export Status: ( (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)");
					}
					return true;
				}

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
					string.Format("{0}::ExpDocument{1} IgnoreSignallightStateOnXMLExport : {2}",
					sMsgKlassenName, Environment.NewLine, IgnoreSignallightStateOnXMLExport));
				}


				// Without the ignore flag, only documents with a GREEN signal light are exported.
				// Others return true, uncounted, before Open is even called.
				if (!IgnoreSignallightStateOnXMLExport)
				{
					if (Heftung.SignalLightState != ThumbSLightState.GREEN)
					{
						return true;
					}
				}


				//BER-1786 - [18.0 (B) UA] Archiv - Export DMS Daten - Kanzleinr. in der Belegnr. im Export-XML?
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.GetAsUDDocument().GetDocIndex()) ");
				}

				// The index object is loaded once and edited in memory: SBA_ARCHIVAR removal, a
				// new document number and DEEP_LINK. Its fields are then copied into INDEX rows
				// and saved later, so edits made here reach both the XML and the database.
				UDDocIndex idx = Heftung.GetAsUDDocumentExt(true).GetDocIndex();

				string strArchivar = _UserContext.Data.StrKuerzel;
				string strArchivarName = _UserContext.Data.StrUserName;
				// Once an SBA user is fixed for this export, it is reused. The SBA_ARCHIVAR field
				// is dropped from every later document so it never appears among the INDEX rows.
				if (_bHasSBA_Archivar)
				{
					strArchivar = _sSBA_ArchivarKuerzel;
					strArchivarName = _sSBA_ArchivarName;

					//Index immer löschen
					if (idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
					{
						idx.IndexFields.Remove("SBA_ARCHIVAR");
					}
				}
				else
				{
					// The first document carrying SBA_ARCHIVAR with a user different from the
					// logged-in one switches the whole export to that user, after checking the
					// user exists. A missing or failing user throws. That exception is not caught
					// in this method and reaches the caller. The field is removed even when it
					// names the current user.
					if (idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
					{
						string strUser = idx.IndexFields["SBA_ARCHIVAR"];
						if (!string.IsNullOrEmpty(strUser))
						{
							strArchivar = strUser;

							if (strArchivar != _UserContext.Data.StrKuerzel)
							{
								using (var con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
								{
									con.Open();

									var userFENSAREXInfo = User.GetById(strArchivar, con);
									if (userFENSAREXInfo == null)
									{//user ungültig
										throw new Exception("Benutzerkürzel '" + strArchivar + "' aus 'SBA_ARCHIVAR' - Indexeintrag  existiert nicht im System.");
									}

									if (userFENSAREXInfo.Error != null)
									{//Fehler
										throw new Exception("Fehler beim Zugriff  auf Benutzer mit dem Kürzel '" + strArchivar + "' aus 'SBA_ARCHIVAR' - Indexeintrag. " + Environment.NewLine + " " + userFENSAREXInfo.Error.ErrorMsg);
									}

									strArchivarName = userFENSAREXInfo.NAME;
								}

								_sSBA_ArchivarKuerzel = strArchivar;
								_sSBA_ArchivarName = strArchivarName;
								_bHasSBA_Archivar = true;
							}
						}

						//Index immer löschen
						idx.IndexFields.Remove("SBA_ARCHIVAR");
					}
				}





				// Lazy open: the first exported document creates the file. A document skipped by
				// the checks above never causes an empty export.
				if (!bIsOpen)
					bIsOpen = Open();

				if (!bIsOpen)
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " !bIsOpen - [return false]");
					}
					return false;
				}

				//********************** XML-Export-Datei **********************

				DsXMLExport10 ds = (DsXMLExport10)this._Data;

				// BER-1760 Bearbeiter im XML-Export irrtümlich überschrieben
				if (ds.BEARBEITER.Rows.Count == 1)
				{
					if (Heftung.Parent != null && Heftung.Parent is CFolder)
					{
						CStack stack = null;
						if ((Heftung.Parent as CFolder).Parent != null)
						{
							stack = (Heftung.Parent as CFolder).Parent as CStack;
							if (stack.Modul == common_cs.UniarchModul.FIBU)
								((DsXMLExport10.BEARBEITERRow)ds.BEARBEITER.Rows[0]).BUCHUNGSZEITRAUM = stack.StrBuPeriode;
						}
					}
				}

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle neue HeftungsRow");
				}

				// The document row and all child rows are created detached and kept in local
				// lists. If any step fails, nothing of this document has entered the DataSet, and
				// only the moved files need cleaning up.
				DsXMLExport10.DOCUMENTSRow rowD = ds.DOCUMENTS.NewDOCUMENTSRow();

				DsXMLExport10.MainRow rowMain = null;
				List<CSachkonto> lSachKonten = new List<CSachkonto>();
				List<DsXMLExport10.SplitRow> lSplitRows = new List<DsXMLExport10.SplitRow>();
				List<DsXMLExport10.PERSONENKONTENRow> lPersKontenRows = new List<DsXMLExport10.PERSONENKONTENRow>();
				List<DsXMLExport10.INDEXRow> lIndexRows = new List<DsXMLExport10.INDEXRow>();
				List<DsXMLExport10.EXT_INDEXRow> lExtIndexRows = new List<DsXMLExport10.EXT_INDEXRow>();
				List<DsXMLExport10.FILESRow> lFileRows = new List<DsXMLExport10.FILESRow>();
				List<string> lTmpFiles = new List<string>();
				List<DsXMLExport10.WARENEINGANGRow> lWeRows = new List<DsXMLExport10.WARENEINGANGRow>();
				List<DsXMLExport10.WARENEINGANGRow> lBuWkRows = new List<DsXMLExport10.WARENEINGANGRow>();

				// LND_NR is the count of document rows before this one, so the first document in a
				// file gets 0, the next gets 1. Chained documents added in between also advance
				// it.
				rowD.HEFT_ID = idx.DocUID;
				rowD.LND_NR = ds.DOCUMENTS.Rows.Count;

				// Declared outside the using block so the finally below can close it. The using
				// block disposes it as well.
				OdbcConnection cn = null;
				try
				{
					using (cn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
					{
						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								string.Format("{0}::ExpDocument{1} IsRechnung : {2}",
								sMsgKlassenName, Environment.NewLine, isRechnung));
						}
						cn.Open();

						// Main, Split and person-account data exist only for documents whose
						// target ARO is an invoice.
						if (isRechnung)
						{
							//********************** Main ************************

							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Main-Index");
							}

							rowMain = ds.Main.NewMainRow();

							rowMain.UST_ID = idx.Sys_bu_MainRow.UST_ID;
							rowMain.BELEGFELD_1 = idx.Sys_bu_MainRow.BELEGFELD1;
							rowMain.BRUTTO = idx.Sys_bu_MainRow.BRUTTO;
							//BER-2924 OÖ - Umstellungsunterstützung - Min Datum
							if (idx.Sys_bu_MainRow.BELEGDATUM != defDateTime)
								rowMain.DATUM = idx.Sys_bu_MainRow.BELEGDATUM;
							if (idx.Sys_bu_MainRow.FAELLIGKEIT != defDateTime)//BER-2924 OÖ - Umstellungsunterstützung - Min Datum
								rowMain.FAELLIGKEIT = idx.Sys_bu_MainRow.FAELLIGKEIT;

							rowMain.HEFT_ID = Heftung.Guid;

							// A counter account of -1 means none. Otherwise the ledger account and
							// its sub-account are remembered for the KONTEN and UNTERKONTEN
							// tables.
							if (idx.Sys_bu_MainRow.GKONTO != -1)
							{
								rowMain.GKONTO = idx.Sys_bu_MainRow.GKONTO;
								MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.GKONTO, idx.Sys_bu_MainRow.UKNR, lSachKonten);
							}
							rowMain.KONTO = idx.Sys_bu_MainRow.KONTO;
							rowMain.BELEGFELD_2 = idx.Sys_bu_MainRow.BELEGFELD2;
							rowMain.SLBU = idx.Sys_bu_MainRow.SL_BU;
							rowMain.KOST_1 = idx.Sys_bu_MainRow.KOST1;
							rowMain.KOST_2 = idx.Sys_bu_MainRow.KOST2;
							rowMain.KOSTMENGE = idx.Sys_bu_MainRow.KOSTMENGE;
							rowMain.BELEGART = idx.Sys_bu_MainRow.BELEGART;
							rowMain.TEXT = idx.Sys_bu_MainRow.BUTEXT;
							rowMain.WKZ = idx.Sys_bu_MainRow.WKZ;
							rowMain.MWST = idx.Sys_bu_MainRow.MWST;
							rowMain.UKNR = idx.Sys_bu_MainRow.UKNR;
							rowMain.DOCUMENTSRow = rowD;

							rowMain.NETTO = idx.Sys_bu_MainRow.NETTO;
							rowMain.MWST_BETRAG_1 = idx.Sys_bu_MainRow.MWST_BETRAG_1;
							rowMain.SK_PERCENT = idx.Sys_bu_MainRow.SK_PERCENT;
							rowMain.SK_T = idx.Sys_bu_MainRow.SK_T;
							rowMain.SK_SKONTOABZUG = idx.Sys_bu_MainRow.SK_SKONTOABZUG;
							// Typed DataSet getters throw when the column holds DBNull. Each
							// optional field is therefore tested with its Is...Null method before
							// being copied.
							if (!idx.Sys_bu_MainRow.IsSK_FRISTNull())
								rowMain.SK_FRIST = idx.Sys_bu_MainRow.SK_FRIST;

							if (!idx.Sys_bu_MainRow.IsSYS_STRING_01Null())
								rowMain.SYS_STRING_01 = idx.Sys_bu_MainRow.SYS_STRING_01;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_02Null())
								rowMain.SYS_STRING_02 = idx.Sys_bu_MainRow.SYS_STRING_02;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_03Null())
								rowMain.SYS_STRING_03 = idx.Sys_bu_MainRow.SYS_STRING_03;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_04Null())
								rowMain.SYS_STRING_04 = idx.Sys_bu_MainRow.SYS_STRING_04;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_05Null())
								rowMain.SYS_STRING_05 = idx.Sys_bu_MainRow.SYS_STRING_05;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_06Null())
								rowMain.SYS_STRING_06 = idx.Sys_bu_MainRow.SYS_STRING_06;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_07Null())
								rowMain.SYS_STRING_07 = idx.Sys_bu_MainRow.SYS_STRING_07;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_08Null())
								rowMain.SYS_STRING_08 = idx.Sys_bu_MainRow.SYS_STRING_08;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_09Null())
								rowMain.SYS_STRING_09 = idx.Sys_bu_MainRow.SYS_STRING_09;
							if (!idx.Sys_bu_MainRow.IsSYS_STRING_10Null())
								rowMain.SYS_STRING_10 = idx.Sys_bu_MainRow.SYS_STRING_10;
							if (!idx.Sys_bu_MainRow.IsSYS_DATUM_01Null())
								rowMain.SYS_DATUM_01 = idx.Sys_bu_MainRow.SYS_DATUM_01;
							if (!idx.Sys_bu_MainRow.IsSYS_DATUM_02Null())
								rowMain.SYS_DATUM_02 = idx.Sys_bu_MainRow.SYS_DATUM_02;
							if (!idx.Sys_bu_MainRow.IsSYS_DATUM_03Null())
								rowMain.SYS_DATUM_03 = idx.Sys_bu_MainRow.SYS_DATUM_03;
							if (!idx.Sys_bu_MainRow.IsSYS_DATUM_04Null())
								rowMain.SYS_DATUM_04 = idx.Sys_bu_MainRow.SYS_DATUM_04;
							if (!idx.Sys_bu_MainRow.IsSYS_DATUM_05Null())
								rowMain.SYS_DATUM_05 = idx.Sys_bu_MainRow.SYS_DATUM_05;

							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Main-Index....OK");
							}

							//********************** Split ***********************

							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Split-Index");
							}

							// One Split row per split entry of the index, each linked to the Main
							// row and carrying the same GKONTO handling as Main.
							foreach (dSBewegungsDaten.SYS_BU_SPLITRow item in idx.Sys_bu_SplitDataTable.Rows)
							{
								DsXMLExport10.SplitRow rowSplit = ds.Split.NewSplitRow();

								rowSplit.BELEGFELD_2 = item.BELEGFELD2;
								rowSplit.BRUTTO = item.BRUTTO;
								rowSplit.GKONTO = item.GKONTO;
								if (item.GKONTO != -1)
								{
									MerkeSachKonto(_externFibu, item.GKONTO, item.UKNR, lSachKonten);
								}
								rowSplit.HEFT_ID = Heftung.Guid;
								rowSplit.MainRow = rowMain;
								rowSplit.MWST = item.MWST;
								rowSplit.NETTO = item.NETTO;
								rowSplit.SLBU = item.SL_BU;
								rowSplit.KOST_1 = item.KOST1;
								rowSplit.KOST_2 = item.KOST2;
								rowSplit.KOSTMENGE = item.KOSTMENGE;
								rowSplit.SPLITNR = item.SPLITNR;
								rowSplit.UKNR = item.UKNR;

								if (!item.IsBUTEXTNull())
									rowSplit.TEXT = item.BUTEXT;

								//SYS_STRING_###
								if (!item.IsBU_SLPIT_GUIDNull())
									rowSplit.BU_SLPIT_GUID = item.BU_SLPIT_GUID;
								else
									rowSplit.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

								if (!item.IsSYS_STRING_01Null())
									rowSplit.SYS_STRING_01 = item.SYS_STRING_01;
								if (!item.IsSYS_STRING_02Null())
									rowSplit.SYS_STRING_02 = item.SYS_STRING_02;
								if (!item.IsSYS_STRING_03Null())
									rowSplit.SYS_STRING_03 = item.SYS_STRING_03;
								if (!item.IsSYS_STRING_04Null())
									rowSplit.SYS_STRING_04 = item.SYS_STRING_04;
								if (!item.IsSYS_STRING_05Null())
									rowSplit.SYS_STRING_05 = item.SYS_STRING_05;
								if (!item.IsSYS_STRING_06Null())
									rowSplit.SYS_STRING_06 = item.SYS_STRING_06;
								if (!item.IsSYS_STRING_07Null())
									rowSplit.SYS_STRING_07 = item.SYS_STRING_07;
								if (!item.IsSYS_STRING_08Null())
									rowSplit.SYS_STRING_08 = item.SYS_STRING_08;
								if (!item.IsSYS_STRING_09Null())
									rowSplit.SYS_STRING_09 = item.SYS_STRING_09;
								if (!item.IsSYS_STRING_10Null())
									rowSplit.SYS_STRING_10 = item.SYS_STRING_10;
								if (!item.IsSYS_DATUM_01Null())
									rowSplit.SYS_DATUM_01 = item.SYS_DATUM_01;
								if (!item.IsSYS_DATUM_02Null())
									rowSplit.SYS_DATUM_02 = item.SYS_DATUM_02;
								if (!item.IsSYS_DATUM_03Null())
									rowSplit.SYS_DATUM_03 = item.SYS_DATUM_03;
								if (!item.IsSYS_DATUM_04Null())
									rowSplit.SYS_DATUM_04 = item.SYS_DATUM_04;
								if (!item.IsSYS_DATUM_05Null())
									rowSplit.SYS_DATUM_05 = item.SYS_DATUM_05;

								if (!item.IsWF_IDNull())
									rowSplit.WF_ID = item.WF_ID;
								if (!item.IsKUERZELNull())
									rowSplit.KUERZEL = item.KUERZEL;
								if (!item.IsERSTELLTNull())
									rowSplit.ERSTELLT = item.ERSTELLT;

								if (!item.IsPOSNull())
									rowSplit.POS = item.POS;

								lSplitRows.Add(rowSplit);
							}

							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Split-Index....OK");
							}

							//******************** Personenkonten *********************

							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Personenkonten");
							}
							// Person accounts are looked up for the KONTO number. When none exists
							// and the number is positive, it is remembered as a ledger account
							// instead.
							DsXMLExport10.PERSONENKONTENRow[] rows = GetLieferantenRows(_externFibu, ds, idx.Sys_bu_MainRow.KONTO);
							if (rows.Length > 0)
							{
								lPersKontenRows.AddRange(rows);
							}
							else
							{
								if (idx.Sys_bu_MainRow.KONTO > 0)
									MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.KONTO, -1, lSachKonten);
							}
							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Personenkonten.....OK");
							}
						}

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Wareneingang");
						}
						//******************** SYS_BU_WE *********************
						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								string.Format("{0}::ExpDocument{1} Lieferschein: {2}",
								sMsgKlassenName, Environment.NewLine, common_cs.CHelpers.IsLieferschein(Heftung.ZielARO)));
						}

						// Goods-receipt rows are read only for delivery-note documents, and each
						// one takes the document's Lieferscheinnummer index value as WE_SCHEIN_NR.
						if (common_cs.CHelpers.IsLieferschein(Heftung.ZielARO))
						{
							WareneingangInfo[] weInfos = Wareneingang.GetAllByHeftID(Heftung.Guid, cn);
							if (weInfos != null && weInfos.Length > 0)
							{
								foreach (WareneingangInfo item in weInfos)
								{
									DsXMLExport10.WARENEINGANGRow row = ds.WARENEINGANG.NewWARENEINGANGRow();
									row.DOCUMENTSRow = rowD;

									row.ID_BU_WK = item.WK_ID;
									row.EINLESE_DATUM = item.EINLESE_DATUM;
									row.INT_ARTIKEL_NR = item.INT_ARTIKEL_NR;
									row.INT_ARTIKEL_BEZ = item.INT_ARTIKEL_BEZ;
									row.MENGE = item.MENGE;
									row.MENGE_ART = item.MENGE_ART;
									row.NETTO_PREIS = item.NETTO_PREIS;
									row.BRUTTO_PREIS = item.BRUTTO_PREIS;
									row.MWST = item.MWST;
									row.EAN = item.EAN;
									row.PZN = item.PZN;
									row.EXT_ARTIKEL_NR = item.EXT_ARTIKEL_NR;
									row.EXT_ARTIKEL_BEZ = item.EXT_ARTIKEL_BEZ;
									if (item.IDENT1 != null)
										row.IDENT1 = item.IDENT1;
									if (item.IDENT2 != null)
										row.IDENT2 = item.IDENT2;
									if (item.IDENT3 != null)
										row.IDENT3 = item.IDENT3;
									if (item.IDENT4 != null)
										row.IDENT4 = item.IDENT4;
									if (item.IDENT5 != null)
										row.IDENT5 = item.IDENT5;
									if (item.IDENT6 != null)
										row.IDENT6 = item.IDENT6;
									if (item.IDENT7 != null)
										row.IDENT7 = item.IDENT7;
									if (item.IDENT8 != null)
										row.IDENT8 = item.IDENT8;
									if (item.IDENT9 != null)
										row.IDENT9 = item.IDENT9;
									row.BESTELL_DATUM = item.BESTELL_DATUM;
									row.BESTELLER = item.BESTELLER;
									row.LIEF_HEFT_ID = item.LIEF_HEFT_ID;
									row.INT_LIEFERANT = item.INT_LIEFERANT;
									row.EXT_LIEFERANT = item.EXT_LIEFERANT;
									row.WE_DATUM = item.WE_DATUM;

									if (common_cs.CHelpers.IsLieferschein(Heftung.ZielARO))
										row.WE_SCHEIN_NR = idx.GetIndexField("Lieferscheinnummer");
									else
										row.WE_SCHEIN_NR = "";

									lWeRows.Add(row);
								}
							}
						}

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Wareneingang....OK");
						}

						//******************** SYS_BU_WK *********************

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " SYS_BU_WK");
						}

						// BuWk rows are read for every document type and land in the same
						// WARENEINGANG table as the goods-receipt rows above. Nullable correction
						// and total amounts are copied only when present, converted to double.
						BuWkInfo[] buWkInfos = BuWk.GetByHeftID(Heftung.Guid, cn);

						if (buWkInfos != null && buWkInfos.Length > 0)
						{
							foreach (BuWkInfo item in buWkInfos)
							{
								DsXMLExport10.WARENEINGANGRow row = ds.WARENEINGANG.NewWARENEINGANGRow();
								row.DOCUMENTSRow = rowD;

								row.ID_BU_WK = item.ID_BU_WK;
								row.EINLESE_DATUM = item.EINLESE_DATUM;
								row.INT_ARTIKEL_NR = item.INT_ARTIKEL_NR;
								row.INT_ARTIKEL_BEZ = item.INT_ARTIKEL_BEZ;
								row.MENGE = item.MENGE;
								row.MENGE_ART = item.MENGE_ART;
								row.NETTO_PREIS = item.NETTO_PREIS;
								row.BRUTTO_PREIS = item.BRUTTO_PREIS;
								row.MWST = item.MWST;
								row.EAN = item.EAN;
								row.PZN = item.PZN;
								row.EXT_ARTIKEL_NR = item.EXT_ARTIKEL_NR;
								row.EXT_ARTIKEL_BEZ = item.EXT_ARTIKEL_BEZ;
								if (item.IDENT1 != null)
									row.IDENT1 = item.IDENT1;
								if (item.IDENT2 != null)
									row.IDENT2 = item.IDENT2;
								if (item.IDENT3 != null)
									row.IDENT3 = item.IDENT3;
								if (item.IDENT4 != null)
									row.IDENT4 = item.IDENT4;
								if (item.IDENT5 != null)
									row.IDENT5 = item.IDENT5;
								if (item.IDENT6 != null)
									row.IDENT6 = item.IDENT6;
								if (item.IDENT7 != null)
									row.IDENT7 = item.IDENT7;
								if (item.IDENT8 != null)
									row.IDENT8 = item.IDENT8;
								if (item.IDENT9 != null)
									row.IDENT9 = item.IDENT9;
								row.BESTELL_DATUM = item.BESTELL_DATUM;
								row.BESTELLER = item.BESTELLER;
								row.LIEF_HEFT_ID = item.LIEF_HEFT_ID;
								row.INT_LIEFERANT = item.INT_LIEFERANT;
								row.EXT_LIEFERANT = item.EXT_LIEFERANT;
								row.WE_DATUM = item.WE_DATUM;

								if (item.KORREKTUR_MENGE.HasValue)
								{
									row.KORREKTUR_MENGE = Convert.ToDouble(item.KORREKTUR_MENGE);
								}
								if (item.KORREKTUR_BRUTTO_PREIS.HasValue)
								{
									row.KORREKTUR_BRUTTO_PREIS = Convert.ToDouble(item.KORREKTUR_BRUTTO_PREIS);
								}
								if (item.KORREKTUR_NETTO_PREIS.HasValue)
								{
									row.KORREKTUR_NETTO_PREIS = Convert.ToDouble(item.KORREKTUR_NETTO_PREIS);
								}
								if (item.KORREKTUR_MWST.HasValue)
								{
									row.KORREKTUR_MWST = Convert.ToDouble(item.KORREKTUR_MWST);
								}

								row.MENGE_KORREKTUR_GRUND = item.MENGE_KORREKTUR_GRUND;
								row.PREIS_KORREKTUR_GRUND = item.PREIS_KORREKTUR_GRUND;
								row.MENGE_KORREKTUR_TEXT = item.MENGE_KORREKTUR_TEXT;
								row.PREIS_KORREKTUR_TEXT = item.PREIS_KORREKTUR_TEXT;
								row.KORREKTUR_MENGE_ART = item.KORREKTUR_MENGE_ART;

								if (item.BRUTTO_PREIS_GESAMT.HasValue)
								{
									row.BRUTTO_PREIS_GESAMT = Convert.ToDouble(item.BRUTTO_PREIS_GESAMT);
								}
								if (item.NETTO_PREIS_GESAMT.HasValue)
								{
									row.NETTO_PREIS_GESAMT = Convert.ToDouble(item.NETTO_PREIS_GESAMT);
								}
								if (item.KORREKTUR_BRUTTO_PREIS_GESAMT.HasValue)
								{
									row.KORREKTUR_BRUTTO_PREIS_GESAMT = Convert.ToDouble(item.KORREKTUR_BRUTTO_PREIS_GESAMT);
								}
								if (item.KORREKTUR_NETTO_PREIS_GESAMT.HasValue)
								{
									row.KORREKTUR_NETTO_PREIS_GESAMT = Convert.ToDouble(item.KORREKTUR_NETTO_PREIS_GESAMT);
								}

								row.KONTENVORSCHLAG = item.KONTENVORSCHLAG;
								row.WE_SCHEIN_NR = item.WE_SCHEIN_NR;

								lBuWkRows.Add(row);
							}
						}

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " SYS_BU_WK....OK");
						}

						//BER-3655 UA 5.0
						if (idx.UpdateBelegNr(_MandantenContext, cn))
							idx.SaveToDB(_SystemContext, Heftung.Guid);

						//BER-2762
						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Generiere DeepLinks");
						}

						//BER-2987
						if (_SystemContext.Data.DeepLinkModeByExport > 0 && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
						{
							try
							{
								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....");
								}

								bool bSMB = Heftung.SuppressMessageBox;
								Heftung.SuppressMessageBox = true;

								bool bSuccessArchiveDoc = true;
								if (!Heftung.JustAchived)
								{
									if (Heftung.ArchivStatus == ArchivingState.ARCHIVED)
										Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;

									bSuccessArchiveDoc = Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
								}

								if (bSuccessArchiveDoc)
								{
									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....OK");


										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Heftung.ArchivId: " + Heftung.ArchivID);
									}

									if (!string.IsNullOrEmpty(Heftung.ArchivID))
									{
										//Deep-Link
										var DeepLinkInfo = new DeepLinkInfo();
										DeepLinkInfo.Hostname = _SystemContext.Data.UAWebHostUri;

										DeepLinkInfo.IssuedFrom = strArchivar;
										// Mode 1 issues the link to GAST. Any other positive mode
										// issues it to HAS_ARC_FOLDER_RIGHT.
										if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
											DeepLinkInfo.IssuedTo = "GAST";
										else
											DeepLinkInfo.IssuedTo = "HAS_ARC_FOLDER_RIGHT";
										DeepLinkInfo.ValidFrom = DateTime.Now;
										DeepLinkInfo.DocUID = Heftung.ArchivID;
										DeepLinkInfo.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
										DeepLinkInfo.Source = DL_DOC_SOURCE.ARCHIVE;
										DeepLinkInfo.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;

										//BER-2987
										DeepLinkMng.SavePublishDeepLinkToDB(DeepLinkInfo, cn );
										// The link is the host followed by /PDV?PID= and the new
										// PublishUID, the same key just saved to the database.
										string strDeepLink = DeepLinkInfo.Hostname + @"/PDV?PID=" + DeepLinkInfo.PublishUID;

										if (_SystemContext.Data.LOG_ARC_EXPORT)
										{
											UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " DeepLink zum Index hinzufügen: " + strDeepLink);
										}

										// Set before the INDEX rows are built, so DEEP_LINK is
										// exported. It is also saved with the index when the
										// document state is written.
										idx.SetIndexField("DEEP_LINK", strDeepLink);
									}
								}
								else
								{
									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....Schlug fehl");
									}
								}

								Heftung.SuppressMessageBox = bSMB;
							}
							catch
							{
								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Generiere DeepLinks..... Fehler");
								}

								_sLastErrorMessage += "Der Deep-Link konnte nicht erzeugt werden.";
							}
						}

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								string.Format("{0}::ExpDocument{1} Index füllen Anzahl Index-Feldern: {2}",
								sMsgKlassenName, Environment.NewLine, idx.IndexFields.Count));
						}

						//BER-2855
						foreach (KeyValuePair<string, string> kvp in idx.IndexFields)
						{
							DsXMLExport10.INDEXRow rowI = ds.INDEX.NewINDEXRow();
							rowI.DOCUMENTSRow = rowD;
							rowI.NAME = kvp.Key;
							rowI.WERT = kvp.Value;
							lIndexRows.Add(rowI);

							//add BER-1515 falsches Datum im Archivskontroll-Log
							//BER-2855 in try verlegt
							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD " + kvp.Key + " : " + kvp.Value);
							}
						}

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Externen Index laden.");
						}

						//BER-2855
						ExternDocIndex externIdx = new ExternDocIndex(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid, DOC_SOURCE.CAPTURE);
						externIdx.Load();

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								string.Format("{0}::ExpDocument{1} Externen Index füllen Anzahl Index-Feldern: {2}",
								sMsgKlassenName, Environment.NewLine, idx.IndexFields.Count));
						}

						foreach (KeyValuePair<string, string> kvp in externIdx.ExternIndex)
						{
							DsXMLExport10.EXT_INDEXRow rowI = ds.EXT_INDEX.NewEXT_INDEXRow();
							rowI.DOCUMENTSRow = rowD;
							rowI.NAME = kvp.Key;
							rowI.WERT = kvp.Value;
							lExtIndexRows.Add(rowI);
							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD " + kvp.Key + " : " + kvp.Value);
							}
						}


						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								string.Format("{0}::ExpDocument{1} Einstellung OnlyXML: {2}",
								sMsgKlassenName, Environment.NewLine, _bOnlyXML));

							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Dateien füllen ....");
						}

						if (!_bOnlyXML)
						{
							//BER-1712 - nach Export nicht in Archiv gespeichert
							//BER-2458 - ein temp-Verzeichnis für jeden Dokumentexport
							string strTmpDir = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
							try
							{
								Directory.CreateDirectory(strTmpDir);
							}
							catch (Exception)
							{
								_sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", strTmpDir);
								return false;
							}


							//BER-2019
							//append export file directory
							string strExplFileDirPath = string.Format(@"{0}\{1}", _ExportDir, _strExpFilesDirName);
							// All exported page files go to <ExportDir>\Exportfiles.
							// CreateDirectory does nothing when the folder already exists.
							Directory.CreateDirectory(strExplFileDirPath);

							//Seiten mit Originalen ermitteln
							CPage[] pgArrWithOrigins = (from c in Heftung.ItemCollection.Cast<CPage>()
														where !string.IsNullOrWhiteSpace(c.Data.ORGINAL)
														select c).ToArray();

							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									string.Format("{0}::ExpDocument{1} Anzahl Originale: {2} - Export mit Originalen: {3}",
									sMsgKlassenName, Environment.NewLine, pgArrWithOrigins.Length, _bExportWithOrigins));
							}

							string OriginFilepath = string.Empty;
							// The Origins subfolder is created only when origins are enabled and
							// at least one page has one.
							if (pgArrWithOrigins.Length > 0 && _bExportWithOrigins)
							{
								//BER-2458 - Verzeichnis für Originale anlegen
								OriginFilepath = Path.Combine(_ExportDir, _strExpFilesDirName, "Origins");
								if (!Directory.Exists(OriginFilepath))
								{
									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle AusgabeVerzeichnis der Originale: " + OriginFilepath);
									}

									Directory.CreateDirectory(OriginFilepath);
								}

							}

							//BER-2280
							bool isTempDb = false;
							// If the first page is an XML file recognised as an electronic invoice
							// type, the per-page path is used even when MULTI_TIFF or PDF output
							// is configured.
							if (Heftung.ItemCollection.Count > 0 && (Heftung.ItemCollection[0] as CPage).DocFile != null && (Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
							{
								isTempDb = common_cs.CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != common_cs.CHelpers.XRECHNUNG_TYPE.UNKNOWN;
							}
							// Per-page output is used when the type is DEFAULT, when there are no
							// pages, or for the e-invoice case. For example, PDF output with a
							// recognised XML invoice as first page still exports each page file
							// separately.
							if ((_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0) || isTempDb)
							{
								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0)");

								}

								// For each page, FILES rows are created with ART 0 for the
								// document file, 3 for the thumb, 1 for full text, 4 for
								// annotations, 8 for the original, and the branding DOK_ART value
								// for a rendered TIF. Each row carries the page's POS as SEITENNR
								// and the effective archivist as creator, except origins, which
								// use SU.
								foreach (CPage page in Heftung.ItemCollection)
								{
									//página transfer
									common_cs.PAGE_UNION docSrc = page.GetAs_PAGE_UNION();

									DsXMLExport10.FILESRow rowF = ds.FILES.NewFILESRow();
									rowF.SYS_ID = page.DocFile.Data.SYS_ID;
									rowF.DOCUMENTSRow = rowD;
									rowF.ART = 0;
									rowF.MD5 = page.DocFile.Data.MD5;
									rowF.ERSTELLT = page.DocFile.Data.ERSTELLT;
									rowF.FILESIZE = page.DocFile.Data.FILESIZE;
									rowF.ERSTELLER = strArchivar;
									rowF.SEITENNR = page.Data.POS;


									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge DocFile hinzu: " + page.DocFile.Data.SYS_ID);
									}

									// GetFile places a copy in the Exportfiles folder. MoveTo then
									// renames it to a new uppercase GUID name with the same
									// extension, and FullName reflects the new path afterwards.
									FileInfo fiDoc = page.DocFile.GetFile(strExplFileDirPath);
									string strExt = fiDoc.Extension;
									string strUID = Guid.NewGuid().ToString("N").ToUpper();

									string destFileName = Path.Combine(strExplFileDirPath, strUID + strExt);
									fiDoc.MoveTo(destFileName);

									if (fiDoc != null)
									{
										rowF.DATEINAME = fiDoc.FullName;
										lTmpFiles.Add(fiDoc.FullName);//

										lFileRows.Add(rowF);
									}
									else
									{
										if (_SystemContext.Data.LOG_ARC_EXPORT)
										{
											UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												string.Format("{0}::ExpDocument{1} (fiDoc == null) bAllowExport: {2}",
												sMsgKlassenName, Environment.NewLine, bAllowExport));
										}

										bAllowExport = false;
										break;
									}

									//BER-2280 Annmerkungen aus der Ablage exportieren
									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											string.Format("{0}::ExpDocument{1} Export mit Annotations: {2}",
											sMsgKlassenName, Environment.NewLine, _bExportWithAnnoBranding));
									}

									// Only picture pages are rendered with burned-in annotations
									// as TIF. A failed render throws, which the catch further down
									// turns into a failed document.
									if (_bExportWithAnnoBranding && common_cs.CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
									{
										string strAnnoBrndFileUID = Guid.NewGuid().ToString("N").ToUpper();
										string annoBrndFileNoExt = Path.Combine(strExplFileDirPath, strAnnoBrndFileUID);
										string annoBrndFile = Path.ChangeExtension(annoBrndFileNoExt, "TIF");

										EXPORT_FILE_INFO outFileInfo;
										if (CreateViewExportFile(docSrc, DOK_ART.DOC_ANN_BRANDING_VIEW, annoBrndFile, SINGLE_FILE_FORMAT.TIF, out outFileInfo, Heftung.SystemContext))
										{
											rowF = ds.FILES.NewFILESRow();
											rowF.SYS_ID = strAnnoBrndFileUID;
											rowF.DOCUMENTSRow = rowD;
											rowF.ART = (int)DOK_ART.DOC_ANN_BRANDING_VIEW;
											rowF.MD5 = outFileInfo.MD5;
											rowF.ERSTELLT = outFileInfo.ERSTELLT;
											rowF.FILESIZE = outFileInfo.FILESIZE;
											rowF.ERSTELLER = strArchivar;
											rowF.SEITENNR = page.Data.POS;
											rowF.DATEINAME = annoBrndFile;

											lTmpFiles.Add(annoBrndFile);
											lFileRows.Add(rowF);
										}
										else
										{
											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												sMsgKlassenName + "::ExpDocument" + Environment.NewLine
												+ " Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
											}
											throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
										}
									}

									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Thumbs....");
									}

									// A thumb is exported only when its record has both a SYS_ID
									// and a file name. Missing thumbs are silently skipped.
									if (page.ThumbFile != null && !string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID) &&
										!string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
									{
										rowF = ds.FILES.NewFILESRow();
										rowF.SYS_ID = page.ThumbFile.Data.SYS_ID;
										rowF.DOCUMENTSRow = rowD;
										rowF.ART = 3;
										rowF.MD5 = page.ThumbFile.Data.MD5;
										rowF.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
										rowF.FILESIZE = page.ThumbFile.Data.FILESIZE;
										rowF.ERSTELLER = strArchivar;
										rowF.SEITENNR = page.Data.POS;

										fiDoc = page.ThumbFile.GetFile(strExplFileDirPath);
										strExt = fiDoc.Extension;
										strUID = Guid.NewGuid().ToString("N").ToUpper();
										destFileName = Path.Combine(strExplFileDirPath, strUID + strExt);
										fiDoc.MoveTo(destFileName);

										if (fiDoc != null)
										{
											rowF.DATEINAME = fiDoc.FullName;
											lTmpFiles.Add(fiDoc.FullName);
											lFileRows.Add(rowF);
										}
										else
										{
											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												string.Format("{0}::ExpDocument{1} (page.ThumbFile == null) bAllowExport: {2}",
												sMsgKlassenName, Environment.NewLine, bAllowExport));
											}

											bAllowExport = false;
											break;
										}
									}

									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Volltext....");
									}

									if (page.FullTextFile != null && !string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID)
										&& !string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
									{
										rowF = ds.FILES.NewFILESRow();
										rowF.SYS_ID = page.FullTextFile.Data.SYS_ID;
										rowF.DOCUMENTSRow = rowD;
										rowF.ART = 1;
										rowF.MD5 = page.FullTextFile.Data.MD5;
										rowF.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
										rowF.FILESIZE = page.FullTextFile.Data.FILESIZE;
										rowF.ERSTELLER = strArchivar;
										rowF.SEITENNR = page.Data.POS;

										fiDoc = page.FullTextFile.GetFile(strExplFileDirPath);
										strExt = fiDoc.Extension;
										strUID = Guid.NewGuid().ToString("N").ToUpper();
										destFileName = Path.Combine(strExplFileDirPath, strUID + strExt);
										fiDoc.MoveTo(destFileName);

										if (fiDoc != null)
										{
											rowF.DATEINAME = fiDoc.FullName;
											lTmpFiles.Add(fiDoc.FullName);
											lFileRows.Add(rowF);
										}
										else
										{
											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												string.Format("{0}::ExpDocument{1} (page.FullTextFile == null) bAllowExport: {2}",
												sMsgKlassenName, Environment.NewLine, bAllowExport));
											}

											bAllowExport = false;
											break;
										}
									}

									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Anmerkungen....");
									}

									if (page.AnnoFile != null && !string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID) &&
										!string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
									{
										rowF = ds.FILES.NewFILESRow();
										rowF.SYS_ID = page.AnnoFile.Data.SYS_ID;
										rowF.DOCUMENTSRow = rowD;
										rowF.ART = 4;
										rowF.MD5 = page.AnnoFile.Data.MD5;
										rowF.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
										rowF.FILESIZE = page.AnnoFile.Data.FILESIZE;
										rowF.ERSTELLER = strArchivar;
										rowF.SEITENNR = page.Data.POS;

										fiDoc = page.AnnoFile.GetFile(strExplFileDirPath);
										strExt = fiDoc.Extension;
										strUID = Guid.NewGuid().ToString("N").ToUpper();
										destFileName = Path.Combine(strExplFileDirPath, strUID + strExt);
										fiDoc.MoveTo(destFileName);
										if (fiDoc != null)
										{
											rowF.DATEINAME = fiDoc.FullName;
											lTmpFiles.Add(fiDoc.FullName);
											lFileRows.Add(rowF);
										}
										else
										{
											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													string.Format("{0}::ExpDocument{1} (page.AnnoFile == null) bAllowExport: {2}",
													sMsgKlassenName, Environment.NewLine, bAllowExport));
											}

											bAllowExport = false;
											break;
										}
									}

									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Originale....");
									}

									if (_bExportWithOrigins)
									{
										//BER-2458 - Exportieren der Originals
										if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
										{
											// The original's path is resolved through CSysOrigin.
											// The file is moved, not copied, into Origins under a
											// new lowercase GUID name, with its MD5 computed from
											// the file itself and its creation date taken from the
											// page's document file. Clean is called after each
											// original.
											CSysOrigin bcOrigin = new CSysOrigin(null);
											string strOriginalpath = bcOrigin.GetOriginFilePath(page.Data.ORGINAL);

											FileInfo ofi = null;
											try
											{
												ofi = new FileInfo(strOriginalpath);
											}
											catch (Exception)
											{
												bAllowExport = false;
												break;
											}

											rowF = ds.FILES.NewFILESRow();
											rowF.SYS_ID = Guid.NewGuid().ToString("N");
											rowF.DOCUMENTSRow = rowD;
											rowF.ART = 8; //new doc-art
											rowF.MD5 = common_cs.CHelpers.ComputeHash(ofi.FullName);
											rowF.ERSTELLT = page.DocFile.Data.ERSTELLT;
											rowF.FILESIZE = ofi.Length;
											rowF.ERSTELLER = @"SU";
											rowF.SEITENNR = page.Data.POS;

											strExt = ofi.Extension;
											destFileName = Path.Combine(OriginFilepath, rowF.SYS_ID + strExt);

											ofi.MoveTo(destFileName);
											if (ofi != null)
											{
												rowF.DATEINAME = ofi.FullName;
												lTmpFiles.Add(ofi.FullName);
												lFileRows.Add(rowF);
											}
											else
											{
												bAllowExport = false;
												break;
											}

											//cleanup
											bcOrigin.Clean();
										}
									}
								}
							}
							else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)
							{
								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)");
								}

								List<common_cs.PAGE_UNION> pgUnion = new List<common_cs.PAGE_UNION>();

								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										string.Format("{0}::ExpDocument{1} Anzahl Dokumante in der Heftung: {2}",
										sMsgKlassenName, Environment.NewLine, Heftung.ItemCollection.Count));
								}

								// pageArr keeps page order. Index i holds the temp path of page i,
								// which becomes page i+1 of the merged file.
								string[] pageArr = new string[Heftung.ItemCollection.Count];
								for (int iCount = 0; iCount < Heftung.ItemCollection.Count; iCount++)
								{
									CPage page = Heftung.ItemCollection[iCount] as CPage;
									//página transfer
									common_cs.PAGE_UNION docSrc = page.GetAs_PAGE_UNION();
									pgUnion.Add(docSrc);

									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole DocFile....");
									}

									// Unlike the per-page path, files go to the user temp folder
									// first, because only the merged result is exported.
									FileInfo fiDoc = page.DocFile.GetFile(_diTempDir.FullName);
									if (fiDoc != null)
									{
										lTmpFiles.Add(fiDoc.FullName);
										pageArr[iCount] = fiDoc.FullName;

										//BER-1933 (Ö) Originaldaten ins Export-XML
										if (_SystemContext.Data.LOG_ARC_EXPORT)
										{
											UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												string.Format("{0}::ExpDocument{1} Export mit Originalen: {2}",
												sMsgKlassenName, Environment.NewLine, _bExportWithOrigins));
										}

										if (_bExportWithOrigins)
										{
											//BER-2458 - Exportieren der Originals
											if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
											{
												CSysOrigin bcOrigin = new CSysOrigin(null);
												string strOriginalpath = bcOrigin.GetOriginFilePath(page.Data.ORGINAL);

												FileInfo ofi = null;
												try
												{
													ofi = new FileInfo(strOriginalpath);
												}
												catch (Exception)
												{
													bAllowExport = false;
													break;
												}

												DsXMLExport10.FILESRow rowF = ds.FILES.NewFILESRow();
												rowF.SYS_ID = Guid.NewGuid().ToString("N");
												rowF.DOCUMENTSRow = rowD;
												rowF.ART = 8; //new doc-art
												rowF.MD5 = common_cs.CHelpers.ComputeHash(ofi.FullName);
												rowF.ERSTELLT = page.DocFile.Data.ERSTELLT;
												rowF.FILESIZE = ofi.Length;
												rowF.ERSTELLER = @"SU";
												rowF.SEITENNR = page.Data.POS;

												string strExt = ofi.Extension;
												string destFileName = Path.Combine(OriginFilepath, rowF.SYS_ID + strExt);

												ofi.MoveTo(destFileName);
												if (ofi != null)
												{
													rowF.DATEINAME = ofi.FullName;
													lTmpFiles.Add(ofi.FullName);
													lFileRows.Add(rowF);
												}
												else
												{
													bAllowExport = false;
													break;
												}

												//cleanup
												bcOrigin.Clean();
											}
										}
									}
									else
									{
										if (_SystemContext.Data.LOG_ARC_EXPORT)
										{
											UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												string.Format("{0}::ExpDocument{1} (fiDoc==null) - bAllowExport: {2}",
												sMsgKlassenName, Environment.NewLine, bAllowExport));
										}

										bAllowExport = false;
										// A page whose file cannot be fetched stops the loop and
										// fails the whole document.
										break;
									}
								}

								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										string.Format("{0}::ExpDocument{1} bAllowExport: {2}",
										sMsgKlassenName, Environment.NewLine, bAllowExport));
								}

								if (bAllowExport)
								{
									//BER-2125 Import und Export-MA von ABAs unterscheidbar machen
									string strMultiContOwner = string.Format("{0} ({1})", strArchivar, strArchivarName);

									// GetTempFileName creates a zero-byte file in the system temp
									// folder. The converter writes into it, and the finally block
									// deletes it.
									string tempMultiTiffFile = Path.GetTempFileName();
									bool bCreateMultiSuccess = false;

									try
									{
										string outExt = string.Empty;

										if (_fileOutType == ExtDmsOutFileType.PDF)
										{
											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle PDF....");
											}

											//BER-2713
											string pathData = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");

											// Builds a searchable PDF from the page images with
											// the "deu" language and the data folder Res\Data
											// under the program's bin directory. The document name
											// and folder name go in as metadata.
											bCreateMultiSuccess = common_cs.PDFHelper.CreateSearchablePDFfromTiff(pageArr, tempMultiTiffFile,

												"deu",
												pathData, Heftung.Name,
												strMultiContOwner, Heftung.Parent.Name, "", strMultiContOwner, _UserContext.Data.SystemContext);

											outExt = "PDF";

											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													string.Format("{0}::ExpDocument{1} Erstelle PDF....{2}",
													sMsgKlassenName, Environment.NewLine, bCreateMultiSuccess));
											}
										}
										else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
										{
											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle MULTITIFF....");
											}

											// Merging succeeds only when GdPicture reports OK.
											GdPicture.GdPictureStatus eStatus = common_cs.ImageHelper.ConvertToMultiTiff(pageArr, tempMultiTiffFile);
											bCreateMultiSuccess = eStatus == GdPicture.GdPictureStatus.OK;

											outExt = "TIF";

											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													string.Format("{0}::ExpDocument{1} Erstelle MULTITIFF....{2}",
													sMsgKlassenName, Environment.NewLine, bCreateMultiSuccess));
											}
										}

										if (bCreateMultiSuccess)
										{
											lTmpFiles.Add(tempMultiTiffFile);

											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Temporäre Dateien zum Löschen: " + tempMultiTiffFile);
											}

											string strDocUId = Guid.NewGuid().ToString("N");
											string exportFile = Path.Combine(strExplFileDirPath, strDocUId + "." + outExt);

											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Kopiere Datei: " + tempMultiTiffFile + " nach " + exportFile);
											}

											// The merged file is copied into Exportfiles as
											// <guid>.PDF or <guid>.TIF, overwriting any file of
											// that name.
											File.Copy(tempMultiTiffFile, exportFile, true);

											FileInfo fiTiffMulti = new FileInfo(exportFile);
											if (fiTiffMulti != null)
											{
												if (_SystemContext.Data.LOG_ARC_EXPORT)
												{
													UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
														sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumen....");
												}


												//Dateien löschen
												foreach (string item in pageArr)
												{
													if (File.Exists(item))
													{
														try
														{
															if (_SystemContext.Data.LOG_ARC_EXPORT)
															{
																UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
																	sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche : " + item);
															}

															File.Delete(item);
														}
														catch (Exception exFile)
														{
															if (_SystemContext.Data.LOG_ARC_EXPORT)
															{
																UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
																	string.Format("{0}::ExpDocument{1} Fehler beim Löschen von: {2} - Details: {3}",
																	sMsgKlassenName, Environment.NewLine, item, exFile));
															}
														}
													}
												}

												// The merged file is one FILES row with ART 0 and
												// SEITENNR 1. Its MD5, date and size are read from
												// the exported copy.
												DsXMLExport10.FILESRow rowF = ds.FILES.NewFILESRow();
												rowF.SYS_ID = strDocUId;
												rowF.DOCUMENTSRow = rowD;
												rowF.ART = 0;
												rowF.MD5 = common_cs.CHelpers.ComputeHash(fiTiffMulti.FullName);
												rowF.ERSTELLT = fiTiffMulti.LastWriteTime;
												rowF.FILESIZE = fiTiffMulti.Length;
												rowF.ERSTELLER = strArchivar;
												rowF.SEITENNR = 1;
												rowF.DATEINAME = fiTiffMulti.FullName;

												lFileRows.Add(rowF);
											}
											else
											{
												if (_SystemContext.Data.LOG_ARC_EXPORT)
												{
													UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
														sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (bCreateMultiSuccess): false");
												}

												bCreateMultiSuccess = false;
											}
										}
									}
									catch (Exception eStatus)
									{
										if (_SystemContext.Data.LOG_ARC_EXPORT)
										{
											UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												string.Format("{0}::ExpDocument{1} Fehler (ExpDocument) Details: {2}",
												sMsgKlassenName, Environment.NewLine, eStatus));
										}

										// Shows the error to the user in a message box, so a
										// failure here interrupts unattended runs until
										// acknowledged.
										MessageBox.Show(eStatus.Message);

										bCreateMultiSuccess = false;
									}
									finally
									{
										try
										{
											if (File.Exists(tempMultiTiffFile))
												File.Delete(tempMultiTiffFile);
										}
										catch (Exception exFile)
										{
											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													string.Format("{0}::ExpDocument{1} Fehler beim Löschen von: {2} - Details: {3}",
													sMsgKlassenName, Environment.NewLine, tempMultiTiffFile, exFile));
											}
										}
									}

									// The merge outcome decides the document: a failed PDF or TIFF
									// build means no export.
									bAllowExport = bCreateMultiSuccess;
								}


								// The branded container is rendered from all pages' PAGE_UNION
								// data, using the per-document temp folder as work space. It
								// becomes an extra FILES row whose ART is taken from the result
								// info.
								if (bAllowExport && _bExportWithAnnoBranding)
								{
									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Eingebrannte Anmerkungen...");
									}

									CONTAINER_FILE_FORMAT? contFileFormat = null;

									try
									{
										string strContFileUID = Guid.NewGuid().ToString("N").ToUpper();
										string strContFile = Path.Combine(strExplFileDirPath, strContFileUID);

										if (_SystemContext.Data.LOG_ARC_EXPORT)
										{
											UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												string.Format("{0}::ExpDocument{1} AusgabeTyp (_fileOutType): {2}",
												sMsgKlassenName, Environment.NewLine, _fileOutType));
										}

										if (_fileOutType == ExtDmsOutFileType.PDF)
										{
											contFileFormat = CONTAINER_FILE_FORMAT.PDF;
											strContFile = Path.ChangeExtension(strContFile, "PDF");
										}
										else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
										{
											contFileFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
											strContFile = Path.ChangeExtension(strContFile, "TIF");
										}

										if (contFileFormat.HasValue)
										{
											if (_SystemContext.Data.LOG_ARC_EXPORT)
											{
												UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
													sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " CreateViewExportFile...");
											}

											EXPORT_FILE_INFO outFileInfo;
											if (CreateViewExportFile(pgUnion.ToArray(), DOK_ART.DOC_ANN_BRANDING_VIEW, strTmpDir, strContFile, _UserContext, contFileFormat.Value, out outFileInfo))
											{
												DsXMLExport10.FILESRow rowF = ds.FILES.NewFILESRow();
												rowF.SYS_ID = strContFileUID;
												rowF.DOCUMENTSRow = rowD;
												rowF.ART = (int)outFileInfo.ART;
												rowF.MD5 = outFileInfo.MD5;
												rowF.ERSTELLT = outFileInfo.ERSTELLT;
												rowF.FILESIZE = outFileInfo.FILESIZE;
												rowF.ERSTELLER = strArchivar;
												rowF.SEITENNR = 1;
												rowF.DATEINAME = strContFile;

												lTmpFiles.Add(strContFile);
												lFileRows.Add(rowF);
											}
											else
											{
												if (_SystemContext.Data.LOG_ARC_EXPORT)
												{
													UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
														sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " contFileFormat == null");
												}
												throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
											}
										}
									}
									catch (Exception e)
									{
										_sLastErrorMessage += string.Format("{0}{1}Fehler beim Exportieren einer " +
											"Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'" +
											"{1}{1}Fehler: {2}", Heftung.Guid, Environment.NewLine, e.Message);
										bAllowExport = false;
										if (_SystemContext.Data.LOG_ARC_EXPORT)
										{
											UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
												sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " " + _sLastErrorMessage);
										}
									}

								}
							}
							else
								bAllowExport = false;
								

							//Aufräumen
							//BER-2458
							if (_SystemContext.Data.LOG_ARC_EXPORT)
							{
								UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
									sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumarbeiten....");
							}

							try
							{
								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche: " + strTmpDir);
								}

								// The per-document temp folder is removed with its contents. A
								// failure only appends to _sLastErrorMessage.
								Directory.Delete(strTmpDir, true);
							}
							catch (Exception exd)
							{
								_sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}",
									strTmpDir, Environment.NewLine, exd.Message);
							}
						}


						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....");
						}

						//BER-2462 - Md5-Mismatch UA
						StringResult historyRes = CExportDS.GetDMS_AnmerkungenByDocUid(rowD.HEFT_ID, _SystemContext, cn);
						if (historyRes.Error == null)
						{//DMS-Hitsrory ist nicht für die Fibu!
							rowD.DMS_HISTORY = historyRes.Result;
						}

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....OK");
						}
					}
				}
				catch (Exception e)
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							string.Format("{0}::ExpDocument{1} Fehler: {2}",
							sMsgKlassenName, Environment.NewLine, e));
					}

					_sLastErrorMessage += e.Message;
					bAllowExport = false;
				}
				finally
				{
					if (cn != null)
					{
						cn.Close();
						cn.Dispose();
					}
				}

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						string.Format("{0}::ExpDocument{1} bAllowExport: {2}",
						sMsgKlassenName, Environment.NewLine, bAllowExport));
				}

				// Commit: the DOCUMENTS row is added first so the child rows that reference it
				// attach to a row already in the table. Then Main, Split, accounts, goods rows,
				// INDEX, EXT_INDEX and FILES follow.
				if (bAllowExport)
				{
					ds.DOCUMENTS.AddDOCUMENTSRow(rowD);

					if (isRechnung)
					{
						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Main-Row hinzu...");
						}

						ds.Main.AddMainRow(rowMain);

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Split-Rows hinzu...");
						}

						foreach (DsXMLExport10.SplitRow item in lSplitRows)
						{
							ds.Split.AddSplitRow(item);
						}

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Sachkonten hinzu...");
						}

						foreach (CSachkonto item in lSachKonten)
						{
							DsXMLExport10.KONTENRow rowK = ds.KONTEN.NewKONTENRow();
							rowK.KANZLEI = item.Kanzlei;
							rowK.BETRIEBNR = item.BetriebsNr;
							rowK.NR = item.Nr;
							rowK.BESCHREIBUNG = item.StrBeschreibung;
							rowK.KST = item.KST;
							rowK.KTR = item.KTR;

							//BER-1753 Kreditoren-Export-Fehler
							DataRow[] rowK_found_check = ds.KONTEN.Select(String.Format(@"KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}",
								rowK.KANZLEI, rowK.BETRIEBNR, rowK.NR));

							if (rowK_found_check.Length == 0)
							{
								ds.KONTEN.AddKONTENRow(rowK);

								if (item.Unterkonten != null && item.Unterkonten.Length > 0)
								{
									foreach (UKNRInfo uk in item.Unterkonten)
									{
										DsXMLExport10.UNTERKONTENRow rowUK = ds.UNTERKONTEN.NewUNTERKONTENRow();
										rowUK.KONTENRowParent = rowK;
										rowUK.KANZLEI = uk.KANZLEI;
										rowUK.BETRIEBNR = uk.BETRIEBNR;
										rowUK.SK_NR = uk.SK_NR;
										rowUK.UKNR = uk.UKNR;
										rowUK.BESCHREIBUNG = uk.BEZEICHNUNG;
										ds.UNTERKONTEN.AddUNTERKONTENRow(rowUK);
									}
								}
							}
						}

						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Personenkonten hinzu...");
						}

						foreach (DsXMLExport10.PERSONENKONTENRow item in lPersKontenRows)
						{
							// Person accounts are likewise added once per office, business number,
							// number and SA.
							DataRow[] rows = ds.PERSONENKONTEN.Select(String.Format(@"KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}",
								item.KANZLEI, item.BETRIEBNR, item.NR, item.SA));

							if (rows.Length == 0)
								ds.PERSONENKONTEN.AddPERSONENKONTENRow(item);
						}
					}

					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Wareneingang hinzu...");
					}

					foreach (DsXMLExport10.WARENEINGANGRow item in lWeRows)
					{
						ds.WARENEINGANG.AddWARENEINGANGRow(item);
					}

					foreach (DsXMLExport10.WARENEINGANGRow item in lBuWkRows)
					{
						ds.WARENEINGANG.AddWARENEINGANGRow(item);
					}

					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Index hinzu...");
					}

					foreach (DsXMLExport10.INDEXRow item in lIndexRows)
					{
						ds.INDEX.AddINDEXRow(item);
					}

					//ext_index hinzufügen
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge externen Index hinzu...");
					}

					foreach (DsXMLExport10.EXT_INDEXRow item in lExtIndexRows)
					{
						ds.EXT_INDEX.AddEXT_INDEXRow(item);
					}

					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Dateien hinzu...");
					}

					foreach (DsXMLExport10.FILESRow item in lFileRows)
					{
						ds.FILES.AddFILESRow(item);
					}

					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							string.Format("{0}::ExpDocument{1} Setze DocState: {2}",
							sMsgKlassenName, Environment.NewLine, _bSetDocState));
					}

					//***************** Heftungs-Status setzen *******************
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
						idx.SaveToDB(_SystemContext);
						//BER-2374

						Heftung.DocumentState = docState;
					}

					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							string.Format("{0}::ExpDocument{1} Füge Heftung zu _lExportedDocs hinzu : {2}",
							sMsgKlassenName, Environment.NewLine, _lExportedDocs.Count));
					}

					// Recorded so Close can revert these marks if writing the XML fails.
					_lExportedDocs.Add(Heftung);
				}
				else
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
							sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumen....");
					}

					//temporäre Dateien löschen
					foreach (string item in lTmpFiles)
					{
						if (File.Exists(item))
						{
							try
							{
								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche: " + item);
								}

								File.Delete(item);
							}
							catch (Exception exFile)
							{
								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										string.Format("{0}::ExpDocument{1} Fehler beim Löschen: {2}",
										sMsgKlassenName, Environment.NewLine, exFile));
								}
							}
						}
					}
				}

				//********************************************
				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						string.Format("{0}::ExpDocument{1} bIsFolderEntry: {2}",
						sMsgKlassenName, Environment.NewLine, bIsFolderEntry));
				}

				//BER-2275: Chained Docs
				if (bAllowExport && Heftung.HasChain && _bExportWithChainedDocs)
				{
					var brres = DoExportChainDokuments(Heftung.Guid, idx.GetIndexField("ArchivID"));
					if (!brres)
					{
						if (_SystemContext.Data.LOG_ARC_EXPORT)
						{
							string strMsg = (brres.Error == null ? "" : brres.Error.ErrorMsg);

							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
								strMsg);
						}
					}
				}


				// Per-document mode: each document gets its own XML, written and closed here. A
				// failing Close returns false even though the rows were committed, and the counter
				// is not incremented.
				if (!bIsFolderEntry)
				{
					bIsOpen = false;
					if (!Close())
						return false;
				}

				// Only documents that were actually committed count toward the report. Skipped
				// ones returned true earlier without counting.
				if (bAllowExport)
					nExportedDocCounter = nExportedDocCounter + 1;

				if (_SystemContext.Data.LOG_ARC_EXPORT)
				{
					UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
						string.Format("{0}::ExpDocument{1}Rückgabewert (ExpDocument): {2} - ExportedDocCounter: {3}", 
						sMsgKlassenName, Environment.NewLine, bAllowExport, nExportedDocCounter));
				}


				return bAllowExport;
			}
			finally
			{
				try
				{
					if (_SystemContext.Data.LOG_ARC_EXPORT)
					{
						DsXMLExport10 ds = (DsXMLExport10)_Data;

						using (StringWriter sw1 = new StringWriter())
						{
							ds.WriteXml(sw1);
							UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.ERROR,
								sMsgKlassenName + "::ExpDocument-Finally" + Environment.NewLine + " XML-Result: " + Environment.NewLine + " " + sw1.ToString());
						}
					}

				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Exportiert die mit der Heftung verketteten Archivdokumente
		/// </summary>
		/// <param name="sExportHft_UID">GUID der exportierten Heftung</param>
		/// <param name="sChainDocPREDECESSOR_ID">Archiv-ID der Heftung</param>
		/// <returns></returns>
		internal virtual BoolResult DoExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID)
		{
			return ExportChainDokuments(sExportHft_UID, sExportHft_UID, false);
		}

		/// <summary>
		/// Exportiert die verketteten Archivdokumente zum Vorgänger sChainDocPREDECESSOR_ID
		/// </summary>
		/// <param name="sExportHft_UID">BasiceGuid, die exportiert wird</param>
		/// <param name="sChainDocPREDECESSOR_ID">der Vorgängeralias</param>
		/// <param name="bIsArchiv">wird das Doc schon archiviert</param>
		/// <returns></returns>
		protected UAManagement.BoolResult ExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID, bool bIsArchiv)
		{
			BoolResult bRes = new BoolResult()
			{
				Result = true
			};
			DsXMLExport10 ds = (DsXMLExport10)_Data;

			string strBasisDoc = "Das Link-Ursprunsgdokument GUId:" + sExportHft_UID;

			string fullPath = string.Empty;

			try
			{
				if (!OnlyXML)
				{
					// A unique folder under the system temp path receives archive retrievals. It
					// is deleted with its contents in the finally block, whatever the outcome.
					fullPath = common_cs.CHelpers.CreateUniquePath(Path.GetTempPath());
				}

				// Without a predecessor key no chain can be looked up, so the call fails at once.
				if (string.IsNullOrEmpty(sChainDocPREDECESSOR_ID))
				{
					bRes.Result = false;
					string strMsg = strBasisDoc + ". Die verlinkte Dokumente konnten nicht ermittelt werden. " +
							Environment.NewLine + " PREDECESSOR_ID ist nicht gesetzt.";

					bRes.Error = new CManageError(strMsg);
					return bRes;
				}

				//get all chained documents from DB
				bool bDBErr;
				ChainedDocsChecker.CHAINED_DOC[] chainedDocArr = ChainedDocsChecker.GetChainedDocs(sChainDocPREDECESSOR_ID,
					_SystemContext.Data.DBContext.ConnStrUD, out bDBErr, _SystemContext.Data.CurrentCultureInfo, bIsArchiv);

				// A database error and an empty chain are both reported as failures, with the
				// checker's last error text appended.
				if (bDBErr || chainedDocArr == null || chainedDocArr.Length == 0)
				{
					bRes.Result = false;
					string strMsg = strBasisDoc + ". Die verlinkte Dokumente konnten nicht ermittelt werden. " +
							Environment.NewLine + ChainedDocsChecker.GetLastError();

					bRes.Error = new CManageError(strMsg);
					return bRes;
				}

				if (_arc == null)
					_arc = new Archive(_UserContext);

				using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					con.Open();

					//Auth-Kürzel
					string strAuthUser = _UserContext.Data.StrKuerzel;

					//durchlaufen aller im Archiv verlinkten Dokumente
					foreach (ChainedDocsChecker.CHAINED_DOC linkArcDoc in chainedDocArr)
					{
						bool bSuccessExport = true;
						string sChainedHeftUID = "Im Archiv verlinktes Dokument UID_THIS:" + linkArcDoc.id;

						//nur archivieren, wen nicht im XML
						if (ds.DOCUMENTS.FirstOrDefault(f => f.HEFT_ID == linkArcDoc.id) == null)
						{
							if (!_arc.AuthorizeDocAccess(strAuthUser, linkArcDoc.id))
							{
								string strMsg = "Der Zugriff auf das Archivdokument verweigert. " +
									strBasisDoc + ". " + sChainedHeftUID;

								AddMessageToBoolResult(bRes, strMsg, true);
							}
							else
							{
								using (OdbcConnection konSql = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
								{
									konSql.Open();

									//temporärer Export aller Daten und unarchivierung der Dokumente
									List<string> lTmpExprtFiles = new List<string>();

									DsXMLExport10.DOCUMENTSRow row = ds.DOCUMENTS.NewDOCUMENTSRow();
									List<DsXMLExport10.INDEXRow> rowIC = new List<DsXMLExport10.INDEXRow>();
									List<DsXMLExport10.EXT_INDEXRow> rowExtIC = new List<DsXMLExport10.EXT_INDEXRow>();
									DsXMLExport10.MainRow rowIM = null;
									List<DsXMLExport10.SplitRow> rowIS = new List<DsXMLExport10.SplitRow>();
									List<Dralalio.UACommonUD.Konten.CSachkonto> lCS = new List<Dralalio.UACommonUD.Konten.CSachkonto>();
									List<DsXMLExport10.PERSONENKONTENRow> rowPK = new List<DsXMLExport10.PERSONENKONTENRow>();
									List<DsXMLExport10.FILESRow> rowFiles = new List<DsXMLExport10.FILESRow>();

									// The exported copy gets a new random HEFT_ID instead of the
									// archive id. CHAIN_DOCUMENTS later links the predecessor to
									// this new id.
									row.HEFT_ID = Guid.NewGuid().ToString("N");
									row.LND_NR = ds.DOCUMENTS.Rows.Count;


									//BER-3545 UA-5.0 - Historie / Kommentare verlängerter Chain for Chain
									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Historie Einträge....");
									}

									StringResult historyRes = CExportDS.GetDMS_AnmerkungenByDocUid(linkArcDoc.id, _SystemContext, konSql);

									if (historyRes.Error == null)
									{//DMS-Hitsrory ist nicht für die Fibu!
										row.DMS_HISTORY = historyRes.Result;
									}

									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie ChainedDocs Einträge....OK");
									}

									//BER-3545 UA-5.0 - Historie / Kommentare verlängerter Chain for Chain - Ende

									if (_SystemContext.Data.LOG_ARC_EXPORT)
									{
										UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
											sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Index Einträge....");
									}


									CapIndexCollection idxCol = null;
									try
									{
										idxCol = new CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), linkArcDoc.id, false, _bExportWithBuWk, 
											false, _bExportWithWareneingang, true, true, true, true, false, false, false, false,
											false, false
											);

										// If the archive indexes cannot be transferred, this
										// chained document is skipped with Result false, and the
										// loop moves to the next one.
										if (!idxCol.TransferFromArchive(linkArcDoc.id))
										{
											bRes.Result = false;

											string strMsg = "Laden mindestens einen von externen Indexes aus dem Archiv war nicht erfolgreich. " +
													strBasisDoc + ". " + sChainedHeftUID + ".";

											AddMessageToBoolResult(bRes, strMsg, true);

											continue;
										}

										//IndexEntries generischer Index
										StringKeyValuePaarInfo[] docInfoData = idxCol.DocIndex.GetInfoData();
										foreach (StringKeyValuePaarInfo item in docInfoData)
										{
											DsXMLExport10.INDEXRow rowI = ds.INDEX.NewINDEXRow();
											rowI.DOCUMENTSRow = row;
											rowI.NAME = item.DicKey;
											rowI.WERT = item.DicValue;
											rowIC.Add(rowI);
										}

										//BER-2855
										ICollection<StringKeyValuePaarInfo> infoData = idxCol.ExtDocIndex.GetInfoData();
										foreach (var item in infoData)
										{
											DsXMLExport10.EXT_INDEXRow rowI = ds.EXT_INDEX.NewEXT_INDEXRow();
											rowI.DOCUMENTSRow = row;
											rowI.NAME = item.DicKey;
											rowI.WERT = item.DicValue;
											rowExtIC.Add(rowI);
										}

										//Main - Konto-Index
										StringKeyValuePaarInfo arc = docInfoData.FirstOrDefault(f => f.DicKey.ToUpper() == "SYS_ARO");
										if (arc != null && common_cs.CHelpers.IsRechnung(arc.DicValue))
										{
											SysBuMainInfoBase idxMain = idxCol.FibuMainIndex.GetInfoData();

											rowIM = ds.Main.NewMainRow();


											rowIM.BELEGART = idxMain.BELEGART;
											rowIM.BELEGFELD_1 = idxMain.BELEGFELD1;
											rowIM.BELEGFELD_2 = idxMain.BELEGFELD2;
											rowIM.BRUTTO = idxMain.BRUTTO;
											if (idxMain.BELEGDATUM.HasValue && idxMain.BELEGDATUM.Value != defDateTime)
												rowIM.DATUM = (DateTime)idxMain.BELEGDATUM;
											rowIM.DOCUMENTSRow = row;
											if (idxMain.FAELLIGKEIT.HasValue && idxMain.FAELLIGKEIT.Value != defDateTime)
												rowIM.FAELLIGKEIT = (DateTime)idxMain.FAELLIGKEIT;
											rowIM.UKNR= idxMain.UKNR;
											rowIM.GKONTO = (long)idxMain.GKONTO;

											if (rowIM.GKONTO != -1)
												MerkeSachKonto(_externFibu, rowIM.GKONTO, rowIM.UKNR, lCS);

											// Unlike ExpDocument, a positive KONTO is always
											// remembered as a ledger account here. MerkeSachKonto
											// merges repeated numbers, so a second call for the
											// same account adds no duplicate.
											rowIM.KONTO = (long)idxMain.KONTO;

											if (rowIM.KONTO > 0)
												MerkeSachKonto(_externFibu, rowIM.KONTO, -1, lCS);

											rowIM.KOSTMENGE = idxMain.KOSTMENGE;
											rowIM.KOST_1 = idxMain.KOST1;
											rowIM.KOST_2 = idxMain.KOST2;
											rowIM.MWST = idxMain.MWST;
											rowIM.MWST_BETRAG_1 = idxMain.MWST_BETRAG_1;
											rowIM.NETTO = idxMain.NETTO;
											rowIM.N_T = idxMain.N_T;
											// A missing discount deadline is written as 1900-01-01
											// rather than left unset.
											rowIM.SK_FRIST = (idxMain.SK_FRIST.HasValue ? idxMain.SK_FRIST.Value : new DateTime(1900, 1, 1));
											rowIM.SK_PERCENT = idxMain.SK_PERCENT;
											rowIM.SK_SKONTOABZUG = idxMain.SK_SKONTOABZUG;
											rowIM.SK_T = idxMain.SK_T;
											rowIM.SLBU = idxMain.SL_BU;
											if (idxMain.SYS_DATUM_01.HasValue)
												rowIM.SYS_DATUM_01 = idxMain.SYS_DATUM_01.Value;
											if (idxMain.SYS_DATUM_02.HasValue)
												rowIM.SYS_DATUM_02 = idxMain.SYS_DATUM_02.Value;
											if (idxMain.SYS_DATUM_03.HasValue)
												rowIM.SYS_DATUM_03 = idxMain.SYS_DATUM_03.Value;
											if (idxMain.SYS_DATUM_04.HasValue)
												rowIM.SYS_DATUM_04 = idxMain.SYS_DATUM_04.Value;
											if (idxMain.SYS_DATUM_05.HasValue)
												rowIM.SYS_DATUM_05 = idxMain.SYS_DATUM_05.Value;
											if (idxMain.SYS_STRING_01 != null)
												rowIM.SYS_STRING_01 = idxMain.SYS_STRING_01;
											if (idxMain.SYS_STRING_02 != null)
												rowIM.SYS_STRING_02 = idxMain.SYS_STRING_02;
											if (idxMain.SYS_STRING_03 != null)
												rowIM.SYS_STRING_03 = idxMain.SYS_STRING_03;
											if (idxMain.SYS_STRING_04 != null)
												rowIM.SYS_STRING_04 = idxMain.SYS_STRING_04;
											if (idxMain.SYS_STRING_05 != null)
												rowIM.SYS_STRING_05 = idxMain.SYS_STRING_05;
											if (idxMain.SYS_STRING_06 != null)
												rowIM.SYS_STRING_06 = idxMain.SYS_STRING_06;
											if (idxMain.SYS_STRING_07 != null)
												rowIM.SYS_STRING_07 = idxMain.SYS_STRING_07;
											if (idxMain.SYS_STRING_08 != null)
												rowIM.SYS_STRING_08 = idxMain.SYS_STRING_08;
											if (idxMain.SYS_STRING_09 != null)
												rowIM.SYS_STRING_09 = idxMain.SYS_STRING_09;
											if (idxMain.SYS_STRING_10 != null)
												rowIM.SYS_STRING_10 = idxMain.SYS_STRING_10;
											rowIM.TEXT = idxMain.BUTEXT;
											rowIM.UST_ID = idxMain.UST_ID;
											rowIM.WKZ = idxMain.WKZ;

											if (idxMain.LEISTUNGSDATUM.HasValue && idxMain.LEISTUNGSDATUM.Value != defDateTime)
												rowIM.LEISTUNGSDATUM = idxMain.LEISTUNGSDATUM.Value;


											//BER-2812
											//LIEFERANT
											DsXMLExport10.PERSONENKONTENRow[] rows = GetLieferantenRows(_externFibu, ds, idxMain.KONTO);
											if (rows.Length > 0)
											{
												rowPK.AddRange(rows);
											}
											else
											{
												if (idxMain.KONTO > 0)
													MerkeSachKonto(_externFibu, idxMain.KONTO, -1, lCS);
											}



											//Main - SplitIndex
											SplitInfo[] sInfo = idxCol.FibuSplitIndex.GetInfoData();
											foreach (SplitInfo item in sInfo)
											{
												DsXMLExport10.SplitRow rowS = ds.Split.NewSplitRow();
												rowS.BELEGFELD_2 = item.BELEGFELD2;
												rowS.BRUTTO = item.BRUTTO;
												rowS.GKONTO = item.GKONTO;

												if (item.GKONTO != -1)
												{
													MerkeSachKonto(_externFibu, item.GKONTO, item.UKNR, lCS);
												}

												rowS.HEFT_ID = row.HEFT_ID;
												rowS.MainRow = rowIM;
												rowS.MWST = item.MWST;
												rowS.NETTO = item.NETTO;
												rowS.SLBU = item.SL_BU;
												rowS.KOST_1 = item.KOST1;
												rowS.KOST_2 = item.KOST2;
												rowS.KOSTMENGE = item.KOSTMENGE;
												rowS.SPLITNR = item.SPLITNR;
												rowS.UKNR = item.UKNR;

												if (item.BUTEXT != null)
													rowS.TEXT = item.BUTEXT;

												//SYS_STRING_###
												if (!string.IsNullOrEmpty(item.BU_SLPIT_GUID))
													rowS.BU_SLPIT_GUID = item.BU_SLPIT_GUID;
												else
													rowS.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

												if (item.SYS_STRING_01 != null)
													rowS.SYS_STRING_01 = item.SYS_STRING_01;
												if (item.SYS_STRING_02 != null)
													rowS.SYS_STRING_02 = item.SYS_STRING_02;
												if (item.SYS_STRING_03 != null)
													rowS.SYS_STRING_03 = item.SYS_STRING_03;
												if (item.SYS_STRING_04 != null)
													rowS.SYS_STRING_04 = item.SYS_STRING_04;
												if (item.SYS_STRING_05 != null)
													rowS.SYS_STRING_05 = item.SYS_STRING_05;
												if (item.SYS_STRING_06 != null)
													rowS.SYS_STRING_06 = item.SYS_STRING_06;
												if (item.SYS_STRING_07 != null)
													rowS.SYS_STRING_07 = item.SYS_STRING_07;
												if (item.SYS_STRING_08 != null)
													rowS.SYS_STRING_08 = item.SYS_STRING_08;
												if (item.SYS_STRING_09 != null)
													rowS.SYS_STRING_09 = item.SYS_STRING_09;
												if (item.SYS_STRING_10 != null)
													rowS.SYS_STRING_10 = item.SYS_STRING_10;
												if (item.SYS_DATUM_01.HasValue)
													rowS.SYS_DATUM_01 = item.SYS_DATUM_01.Value;
												if (item.SYS_DATUM_02.HasValue)
													rowS.SYS_DATUM_02 = item.SYS_DATUM_02.Value;
												if (item.SYS_DATUM_03.HasValue)
													rowS.SYS_DATUM_03 = item.SYS_DATUM_03.Value;
												if (item.SYS_DATUM_04.HasValue)
													rowS.SYS_DATUM_04 = item.SYS_DATUM_04.Value;
												if (item.SYS_DATUM_05.HasValue)
													rowS.SYS_DATUM_05 = item.SYS_DATUM_05.Value;

												if (item.WF_ID != null)
													rowS.WF_ID = item.WF_ID;
												if (item.KUERZEL != null)
													rowS.KUERZEL = item.KUERZEL;
												if (item.ERSTELLT.HasValue)
													rowS.ERSTELLT = item.ERSTELLT.Value;
												if (item.LEISTUNGSDATUM.HasValue)
													rowS.LEISTUNGSDATUM = item.LEISTUNGSDATUM.Value;

												rowS.POS = item.POS;

												rowIS.Add(rowS);
											}
										}

										// Files are fetched only when OnlyXML is off. Each
										// retrieval goes to its own unique subfolder, and a null
										// result fails this chained document through the catch
										// below.
										if (!OnlyXML)
										{
											//BER-2570 (Ö) Aufruf Arc zur Dokumentenauslagerung gelanden und gelanden lassen
											string tempOutDir = common_cs.CHelpers.CreateUniquePath(fullPath);
											UADocument uaDoc = _arc.GetDocument(linkArcDoc.id, tempOutDir);

											if (uaDoc == null)
											{
												string strMsg2 = "Das Archivdokument konnte nicht ausgelagert werden.";
												throw new Exception(strMsg2);
											}

											//to export Pages
											int icnt = 0;
											try
											{
												//BER-2392 fehlende Thumbs - 15.12.2021
												List<string> lstThumbso = null;

												// Some archives keep thumbs listed in a thmbidx.dat
												// file next to the first thumb, with one file name
												// per line, read in the system default encoding. The
												// list is loaded once and used below when a page's
												// thumb path does not exist.
												if (uaDoc.DocPages.Count > 0 && uaDoc.DocPages[0].fThumbFile.strPath != null)
												{
													string thmbIdxPath = Path.GetDirectoryName(uaDoc.DocPages[0].fThumbFile.strPath);
													string thmbIdxFile = Path.Combine(thmbIdxPath, "thmbidx.dat");
													if (File.Exists(thmbIdxFile))
													{
														lstThumbso = new List<string>();
														using (StreamReader s = new StreamReader(File.OpenRead(thmbIdxFile), Encoding.Default))
														{
															string si;
															while ((si = s.ReadLine()) != null)
															{
																lstThumbso.Add(si);
															}
														}
													}
												}


												while (icnt < uaDoc.DocPages.Count)
												{
													//Transfer UADocument
													common_cs.PAGE_UNION srcPage = uaDoc.DocPages[icnt];
													int iSeitenNr = icnt + 1;

													// Moves the page file into Exportfiles under a GUID
													// name and records it, so a later failure can delete
													// it again.
													string destDocFile = TransferFileToExpDir(srcPage.fDocFile.strPath);
													lTmpExprtFiles.Add(destDocFile);
													FileInfo fiDestDocFile = new FileInfo(destDocFile);

													//Dokumente && Thmbs && Fulltext
													//Doc
													DsXMLExport10.FILESRow rowFT = ds.FILES.NewFILESRow();
													rowFT.SYS_ID = Guid.NewGuid().ToString("N");
													rowFT.DOCUMENTSRow = row;
													rowFT.ART = 0;
													// MD5 values are taken from the archive metadata,
													// not recomputed from the moved file.
													rowFT.MD5 = srcPage.fDocFile.strHash;
													rowFT.ERSTELLT = fiDestDocFile.CreationTime;
													rowFT.FILESIZE = fiDestDocFile.Length;
													rowFT.ERSTELLER = strAuthUser;
													rowFT.SEITENNR = iSeitenNr;
													rowFT.DATEINAME = fiDestDocFile.FullName;

													rowFiles.Add(rowFT);

													//thumbs
													if (srcPage.fThumbFile.strPath != null)
													{
														string srcThumb = srcPage.fThumbFile.strPath;

														// A missing thumb falls back to the name at the same
														// position in thmbidx.dat. For example, page 3 (icnt
														// 2) uses the third line, resolved in the folder of
														// the original thumb path.
														if (!File.Exists(srcThumb))
														{
															//es existiert ein Index 
															if (lstThumbso != null && icnt < lstThumbso.Count)
															{
																srcThumb = Path.Combine(Path.GetDirectoryName(srcPage.fThumbFile.strPath), lstThumbso[icnt]);
															}
														}

														if (File.Exists(srcThumb))
														{
															string destThumb = TransferFileToExpDir(srcThumb);
															lTmpExprtFiles.Add(destThumb);
															FileInfo fiDestThumb = new FileInfo(destThumb);

															rowFT = ds.FILES.NewFILESRow();
															rowFT.SYS_ID = Guid.NewGuid().ToString("N");
															rowFT.DOCUMENTSRow = row;
															rowFT.ART = 3;
															rowFT.MD5 = srcPage.fThumbFile.strHash;
															rowFT.ERSTELLT = fiDestThumb.CreationTime;
															rowFT.FILESIZE = fiDestThumb.Length;
															rowFT.ERSTELLER = strAuthUser;
															rowFT.SEITENNR = iSeitenNr;
															rowFT.DATEINAME = fiDestThumb.FullName;

															rowFiles.Add(rowFT);
														}
														else
														{
															// A thumb that cannot be found even through the
															// index fails the whole chained document. The
															// message is wrapped with the 1-based page number.
															throw new Exception("Thumb-Datei " + srcPage.fThumbFile.strPath + " konnte nicht gefunden werden.");
														}
													}

													//FullText
													if (srcPage.fFullTextFile.strPath != null)
													{
														string destFull = TransferFileToExpDir(srcPage.fFullTextFile.strPath);
														lTmpExprtFiles.Add(destFull);
														FileInfo fiDestFull = new FileInfo(destFull);

														rowFT = ds.FILES.NewFILESRow();
														rowFT.SYS_ID = Guid.NewGuid().ToString("N");
														rowFT.DOCUMENTSRow = row;
														rowFT.ART = 1;
														rowFT.MD5 = srcPage.fFullTextFile.strHash;
														rowFT.ERSTELLT = fiDestFull.CreationTime;
														rowFT.FILESIZE = fiDestFull.Length;
														rowFT.ERSTELLER = strAuthUser;
														rowFT.SEITENNR = iSeitenNr;
														rowFT.DATEINAME = fiDestFull.FullName;

														rowFiles.Add(rowFT);
													}

													//Anmerkungen
													if (srcPage.fAnnoFile.strPath != null)
													{
														string destAnno = TransferFileToExpDir(srcPage.fAnnoFile.strPath);
														lTmpExprtFiles.Add(destAnno);
														FileInfo fiDestFull = new FileInfo(destAnno);

														rowFT = ds.FILES.NewFILESRow();
														rowFT.SYS_ID = Guid.NewGuid().ToString("N");
														rowFT.DOCUMENTSRow = row;
														rowFT.ART = 4;
														rowFT.MD5 = srcPage.fAnnoFile.strHash;
														rowFT.ERSTELLT = fiDestFull.CreationTime;
														rowFT.FILESIZE = fiDestFull.Length;
														rowFT.ERSTELLER = strAuthUser;
														rowFT.SEITENNR = iSeitenNr;
														rowFT.DATEINAME = fiDestFull.FullName;

														rowFiles.Add(rowFT);
													}

													icnt += 1;
												}
											}
											catch (Exception exp1)
											{
												throw new Exception(String.Format("Das Auslagern von Page {0} war nicht erfolgreich. {1}/t{2}",
													(icnt + 1), Environment.NewLine, exp1.Message));
											}
										}
									}
									catch (Exception exc)
									{
										bRes.Result = false;

										string strMsg = "Fehler beim Exportieren von der Heftung." + strBasisDoc + ". " + sChainedHeftUID + "." +
												Environment.NewLine + exc.ToString();

										AddMessageToBoolResult(bRes, strMsg, true);
										bSuccessExport = false;
									}

									// Commits the chained document in the same shape as
									// ExpDocument, deduplicating KONTEN and PERSONENKONTEN against
									// rows already present.
									if (bSuccessExport)
									{
										//XML aufbauen

										foreach (DsXMLExport10.INDEXRow itemIR in rowIC)
										{
											ds.INDEX.Rows.Add(itemIR);
										}

										if (rowIM != null)
											ds.Main.AddMainRow(rowIM);
										if (rowIS.Count > 0)
										{
											foreach (DsXMLExport10.SplitRow item in rowIS)
											{
												ds.Split.AddSplitRow(item);
											}
										}

										foreach (CSachkonto item in lCS)
										{
											DsXMLExport10.KONTENRow rowK = ds.KONTEN.NewKONTENRow();
											rowK.KANZLEI = item.Kanzlei;
											rowK.BETRIEBNR = item.BetriebsNr;
											rowK.NR = item.Nr;
											rowK.BESCHREIBUNG = item.StrBeschreibung;
											rowK.KST = item.KST;
											rowK.KTR = item.KTR;

											DataRow[] rowK_found_check = ds.KONTEN.Select(string.Format(@"KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}",
												rowK.KANZLEI, rowK.BETRIEBNR, rowK.NR));

											if (rowK_found_check.Length == 0)
											{
												ds.KONTEN.AddKONTENRow(rowK);

												if (item.Unterkonten != null && item.Unterkonten.Length > 0)
												{
													foreach (UKNRInfo uk in item.Unterkonten)
													{
														DsXMLExport10.UNTERKONTENRow rowUK = ds.UNTERKONTEN.NewUNTERKONTENRow();
														rowUK.KONTENRowParent = rowK;
														rowUK.KANZLEI = uk.KANZLEI;
														rowUK.BETRIEBNR = uk.BETRIEBNR;
														rowUK.SK_NR = uk.SK_NR;
														rowUK.UKNR = uk.UKNR;
														rowUK.BESCHREIBUNG = uk.BEZEICHNUNG;
														ds.UNTERKONTEN.AddUNTERKONTENRow(rowUK);
													}
												}
											}
										}

										if (rowFiles.Count > 0)
										{
											foreach (DsXMLExport10.FILESRow item in (rowFiles))
											{
												ds.FILES.AddFILESRow(item);
											}
										}

										foreach (DsXMLExport10.PERSONENKONTENRow item in rowPK)
										{
											DataRow[] rows = ds.PERSONENKONTEN.Select(String.Format(@"KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}",
												item.KANZLEI, item.BETRIEBNR, item.NR, item.SA));

											if (rows.Length == 0)
												ds.PERSONENKONTEN.AddPERSONENKONTENRow(item);
										}

										//CHAIN_DOCUMENTS
										DsXMLExport10.CHAIN_DOCUMENTSRow rowLCh = ds.CHAIN_DOCUMENTS.NewCHAIN_DOCUMENTSRow();
										rowLCh.ERSTELLT = linkArcDoc.erstellt;
										rowLCh.PREDECESSOR = sExportHft_UID;
										rowLCh.SUCCESSOR = row.HEFT_ID;

										ds.CHAIN_DOCUMENTS.AddCHAIN_DOCUMENTSRow(rowLCh);


										//DocumentsRow muss zuletzt hinzugefügt werden
										ds.DOCUMENTS.AddDOCUMENTSRow(row);
									}
									else
									{
										//Aufräumen **********
										//unarchivierten Dokumente löschen ***********
										if (lTmpExprtFiles.Count > 0)
										{
											foreach (string item in lTmpExprtFiles)
											{
												try
												{
													File.Delete(item);
												}
												catch (Exception ex)
												{
													string strMsg2 = "Fehler beim Aufräumen schon ausgelagerten Dateien." + strBasisDoc + ". " + sChainedHeftUID + "." +
																Environment.NewLine + ex.ToString();

													AddMessageToBoolResult(bRes, strMsg2, true);
												}
											}
										}

										continue;
									}
								}
								if (_SystemContext.Data.LOG_ARC_EXPORT)
								{
									UAManagement.Logging.LogPool.Get(ProductName.DRALALIO).WriteLogEntry(LogEntryType.DEBUG,
										sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Index Einträge....OK");
								}//using end

							} //auth der ArchivID
						}
						else
						{//Document schon im XML enthalten, nur Verkettung buchen!
							// The document is already in this export, so only the chain link is
							// recorded, with the archive id as SUCCESSOR.
							DsXMLExport10.CHAIN_DOCUMENTSRow rowCh = ds.CHAIN_DOCUMENTS.NewCHAIN_DOCUMENTSRow();
							rowCh.ERSTELLT = linkArcDoc.erstellt;
							rowCh.PREDECESSOR = sExportHft_UID;
							rowCh.SUCCESSOR = linkArcDoc.id;

							ds.CHAIN_DOCUMENTS.AddCHAIN_DOCUMENTSRow(rowCh);
						}

					}
				}
			}
			catch (Exception e)
			{
				// An unexpected exception replaces the error text gathered so far with its own
				// message.
				bRes.Result = false;
				bRes.Error = new CManageError(e.Message);
			}
			finally
			{
				if (!string.IsNullOrEmpty(fullPath))
				{
					try
					{
						Directory.Delete(fullPath, true);
					}
					catch (Exception e)
					{
						AddMessageToBoolResult(bRes, "Das Löschen von dem temporären Verzeichnissen (" + fullPath + ") war nicht erfolgreich. " + e.Message, true);
					}
				}
			}

			return bRes;
		}

		/// <summary>
		/// Verschiebt die Datei im sToTransferPath nach _ExportDir/Exportfiles/...
		/// </summary>
		/// <param name="sToTransferPath"></param>
		/// <returns></returns>
		private string TransferFileToExpDir(string sToTransferPath)
		{
			//BER-2392
			string fileExt = Path.GetExtension(sToTransferPath);
			string strUID = Guid.NewGuid().ToString("N").ToUpper();
			string destFileName = Path.Combine(_ExportDir, _strExpFilesDirName, strUID + fileExt);

			while (File.Exists(destFileName))
			{
				strUID = Guid.NewGuid().ToString("N").ToUpper();
				destFileName = Path.Combine(_ExportDir, _strExpFilesDirName, strUID + fileExt);
			}

			File.Move(sToTransferPath, destFileName);
			return destFileName;
		}

		/// <summary>
		/// Appends a message to the result's error text without touching Result. With bAsNewLine,
		/// the message gets a trailing newline. If the existing text already ends with one, the
		/// message is appended directly, otherwise after an extra newline. For example, "A\r\n"
		/// plus "B" gives "A\r\nB\r\n".
		/// </summary>
		private void AddMessageToBoolResult(BoolResult res, string sMsg, bool bAsNewLine = false)
		{
			if (bAsNewLine)
			{
				sMsg = sMsg + Environment.NewLine;
			}

			if (res.Error == null)
			{
				res.Error = new CManageError(sMsg);
			}
			else
			{
				if (bAsNewLine && res.Error.ErrorMsg.EndsWith(Environment.NewLine))
				{
					res.Error.ErrorMsg += sMsg;
				}
				else
				{
					res.Error.ErrorMsg = res.Error.ErrorMsg + Environment.NewLine + sMsg;
				}
			}

		}

		//Main - LieferaktenNr die KontoNr gefunden wurde.
		//BER-2812
		private DsXMLExport10.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport10 ds, long nLiefKontoNr)
		{
			List<DsXMLExport10.PERSONENKONTENRow> lPersKontRow_New = new List<DsXMLExport10.PERSONENKONTENRow>();


			List<CPersonenkonto> clist = new List<CPersonenkonto>();
			CPersonenkonto cdebi = null;
			CPersonenkonto ckredi = null;
			CPersonenkonto cgegenkonto = null;

			using (OdbcConnection konSql = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
				try
				{
					konSql.Open();
				}
				catch
				{
					cdebi = null;
					ckredi = null;
					cgegenkonto = null;
				}


				//FIB-80
				try
				{
					PersonenKontoInfo debiPersKontoInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 2, konSql, false);
					if (debiPersKontoInfo != null)
						cdebi = CKonten.ToPersonenKontoInfo(debiPersKontoInfo, konSql);
				}
				catch
				{
					cdebi = null;
				}

				try
				{
					PersonenKontoInfo kredPersKontoInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 1, konSql, false);
					if (kredPersKontoInfo != null)
						ckredi = CKonten.ToPersonenKontoInfo(kredPersKontoInfo, konSql);
				}
				catch
				{
					ckredi = null;
				}

				try
				{
					UAManagement.Fibu.PersonenKontoInfo gegenPersKontoInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 0, konSql, false);
					if (gegenPersKontoInfo != null)
						cgegenkonto = CKonten.ToPersonenKontoInfo(gegenPersKontoInfo, konSql);
				}
				catch
				{
					cgegenkonto = null;
				}
			}


			if (cdebi != null)
				clist.Add(cdebi);

			if (ckredi != null)
				clist.Add(ckredi);

			if (cgegenkonto != null)
				clist.Add(cgegenkonto);


			foreach (CPersonenkonto item in clist)
			{
				DsXMLExport10.PERSONENKONTENRow rowKR = ds.PERSONENKONTEN.NewPERSONENKONTENRow();
				rowKR.KANZLEI = item.Kanzlei;
				rowKR.BETRIEBNR = item.BetriebsNr;
				// NR is the requested number for all kinds, while SA carries the kind found, so
				// rows for the same number differ by SA.
				rowKR.NR = nLiefKontoNr;
				rowKR.SA = (int)item.SA;
				rowKR.BEZEICHNUNG = item.Bezeichung;
				rowKR.U_ST_ID = item.U_ST_ID;
				rowKR.STEUERNR = item.STEUERNR;
				rowKR.KOSTMENGE = item.KOST_WERT;
				rowKR.NZT = item.NZT;
				rowKR.ZKZ = item.ZKZ;
				rowKR.SP = item.SP;
				rowKR.ST = item.ST;
				rowKR.MKZ = item.MKZ;
				rowKR.BANKKONTO = item.BANKKONTO;
				rowKR.BLZ = item.BLZ;
				rowKR.BANKKONTO2 = item.BANKKONTO2;
				rowKR.BLZ2 = item.BLZ2;
				rowKR.IBAN = item.IBAN;
				rowKR.IBAN2 = item.IBAN2;

				rowKR.STRASSE = item.Kontakt.Strasse;
				rowKR.PLZ = item.Kontakt.PLZ;
				rowKR.PLZ_AN = item.Kontakt.PLZ_AN;
				rowKR.ORT = item.Kontakt.Ort;
				rowKR.POSTFACH = item.Kontakt.Postfach;
				rowKR.LAND = item.Kontakt.Land;
				rowKR.TEL1 = item.Kontakt.Tel1;
				rowKR.TEL2 = item.Kontakt.Tel2;
				rowKR.FAX = item.Kontakt.Fax;
				rowKR.EMAIL = item.Kontakt.EMail;

				rowKR.KUNDENNR = item.KundenNr;
				rowKR.FIRMENBEZ = item.FirmenBez;

				rowKR.MND_NAME = item.MND_NAME;
				rowKR.MND_STRASSE = item.MND_STRASSE;
				rowKR.MND_PLZ = item.MND_PLZ;
				rowKR.MND_PLZ_AN = item.MND_PLZ_AN;
				rowKR.MND_ORT = item.MND_ORT;
				rowKR.MND_POSTFACH = item.MND_POSTFACH;
				rowKR.MND_13B = item.MND_13B;
				rowKR.MND_RNR_MUSTER = item.MND_RNR_MUSTER;
				rowKR.MND_EU = item.MND_EU;

				rowKR.BIC1 = item.BIC1;
				rowKR.BIC2 = item.BIC2;
				rowKR.LKZ = item.LKZ;
				rowKR.MND_LKZ = item.MND_LKZ;

				if (item.StandardKontierung != null)
				{
					rowKR.KOST_1 = item.StandardKontierung.Kost_1;
					rowKR.KOST_2 = item.StandardKontierung.Kost_2;
				}

				lPersKontRow_New.Add(rowKR);
			}

			return lPersKontRow_New.ToArray();
		}

		//20 FIB-39
		//BER-2812
		private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<CSachkonto> lSachKonten)
		{
			if (nKontoNr > 0)
			{
				CSachkonto sk = null;

				using (OdbcConnection kon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					try
					{
						kon.Open();
					}
					catch
					{
					}

					try
					{
						SachKontoInfo skinfo = SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, kon);

						sk = new CSachkonto()
						{
							Nr = skinfo.NR,
							MandNr = skinfo.MANDNR,
							Kanzlei = skinfo.KANZLEI,
							BetriebsNr = skinfo.BETRIEBNR,
							Fibu = skinfo.FIBU,
							KST = skinfo.KST,
							KTR = skinfo.KTR,
							StrBeschreibung = skinfo.BEZEICHNUNG
						};

						if (skinfo.Unterkonten != null && skinfo.Unterkonten.Length > 0)
						{
							sk.Unterkonten = skinfo.Unterkonten.ToArray();
						}
					}
					catch
					{
					}
				}

				if (sk != null)
				{
					CSachkonto cfind = lSachKonten.FirstOrDefault(f => f.Nr == sk.Nr && f.Kanzlei == sk.Kanzlei && f.BetriebsNr == sk.BetriebsNr);

					if (cfind == null)
					{
						// A new entry keeps only the sub-account matching nUnterKonto. With -1, it
						// normally keeps none.
						sk.Unterkonten = sk.Unterkonten.Where(f => f.UKNR == nUnterKonto).ToArray();
						lSachKonten.Add(sk);
					}
					else
					{//cfind!=null - sachkonto gefunden
						if (nUnterKonto != -1)
						{
							if (sk.Unterkonten != null && sk.Unterkonten.Length > 0)
							{
								//Unterkonto gefunden
								UKNRInfo skuk = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);

								if (skuk != null)
								{
									//Sachkonto
									if (cfind.Unterkonten != null && cfind.Unterkonten.Length > 0)
									{
										//Unterkonto vorhanden?
										UKNRInfo cfindsk = cfind.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);

										if (cfindsk == null)
										{
											//Hinzufügen
											List<UKNRInfo> lsk = cfind.Unterkonten.ToList();
											lsk.Add(skuk);
											cfind.Unterkonten = lsk.ToArray();
										}
										//vorhanden, nix tun
									}
									else
									{
										UKNRInfo skinner = new UKNRInfo()
										{
											MANDNR = skuk.MANDNR,
											KANZLEI = skuk.KANZLEI,
											BETRIEBNR = skuk.BETRIEBNR,
											FIBU = skuk.FIBU,
											SK_NR = skuk.SK_NR,
											UKNR = skuk.UKNR,
											BEZEICHNUNG = skuk.BEZEICHNUNG
										};

										cfind.Unterkonten = new UKNRInfo[] { skinner };
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reports committed documents against the base's to-export counter, for example "Es wurden
		/// 3 von 5 Heftungen exportiert.".
		/// </summary>
		public string GetReport()
		{
			return string.Format("Es wurden {0} von {1} Heftungen exportiert.",
				this.nExportedDocCounter.ToString(), this.nToExpotedDocCounter.ToString());
		}

		//BER-3655 V4.7 ehf
		private bool CreateViewExportFile(common_cs.PAGE_UNION page, DOK_ART docArt, string outFileName,
			SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, CSystemContext sysContext)
		{
			//BER-2339
			bool bRes = false;
			outFileInfo = new EXPORT_FILE_INFO();

			bool asTwain = false;
			string inFile = "";
			string inAnnotFile = "";

			switch (docArt)
			{
				case DOK_ART.DOC_ERG_VIEW:
				case DOK_ART.DOC_VIEW:
					inFile = page.fDocFile.strPath;
					break;
				case DOK_ART.DOC_THMB_VIEW:
				case DOK_ART.DOC_THMB_VIEW_CLICK:
					inFile = page.fThumbFile.strPath;
					break;
				case DOK_ART.DOC_ANN_BRANDING_VIEW:
					inFile = page.fDocFile.strPath;
					inAnnotFile = page.fAnnoFile.strPath;
					asTwain = true;
					break;
				default:
					return false;
			}

			//BER-2339 - neue Funktion in convertToSingleTiff
			outFileInfo = new EXPORT_FILE_INFO();
			// The assignment inside the condition stores the converter result as the return value.
			// The file info is built only when it succeeded.
			if (bRes = ImageHelperAnnoSupport.Convert(inFile, inAnnotFile, outFileName, asTwain, outFileFormat, sysContext))
				outFileInfo = CExportDS.BuildExportFileInfo(outFileName, docArt);

			return bRes;
		}

		/// <summary>
		/// Renders all pages into one container file of the given format, using sTmpPath as work
		/// folder. Only document and branding views are accepted, and branding sets asTwain. On
		/// success, outFileInfo describes the written file.
		/// </summary>
		private bool CreateViewExportFile(common_cs.PAGE_UNION[] pages, DOK_ART docArt, string sTmpPath, string outFileName,
			CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
		{
			//BER-2339
			bool bRes = false;
			outFileInfo = new EXPORT_FILE_INFO();

			bool asTwain = false;

			switch (docArt)
			{
				case DOK_ART.DOC_ERG_VIEW:
				case DOK_ART.DOC_VIEW:
					break;
				case DOK_ART.DOC_ANN_BRANDING_VIEW:
					asTwain = true;
					break;
				default:
					return false;
			}

			//BER-2339
			outFileInfo = new EXPORT_FILE_INFO();
			if (bRes = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, asTwain, outFileFormat, userContext))
				outFileInfo = CExportDS.BuildExportFileInfo(outFileName, docArt);

			return bRes;
		}
	}
}
