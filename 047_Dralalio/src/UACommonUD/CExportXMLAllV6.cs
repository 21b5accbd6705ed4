/*
 * Exports archived documents into one XML file per export run, and copies or moves each document's
 * files into an "Exportfiles" folder beside it. Open builds a fresh typed dataset, picks an unused
 * Export.xml name, holds a matching lock file open and adds one client row and one exporting-user
 * row. ExpDocument opens on demand and collects each document's rows in local lists. It adds them
 * to the shared dataset only when every step succeeded, then updates the document's export state.
 * Close rewrites client references in the index rows, writes the dataset with its schema, resets
 * the states of the collected documents if writing fails, and removes the export file if no
 * document went in. When the export is not a folder entry, ExpDocument calls Close itself after
 * each document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data.Odbc;
using System.Xml;
using System.Windows.Forms;

using common_cs;

using Dralalio.DB;
using Dralalio.DB.TableAdapters;
using Dralalio.Context;
using Dralalio.Common;

using UAManagement;
using UAManagement.Helpers;
using UAManagement.Viewer;
using UAManagement.Wawi;



namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Keeps all export state in instance fields: the dataset in _Data, the two open streams and
	/// the list of exported documents. One instance therefore serves one open/export/close cycle at
	/// a time and is not meant for parallel calls.
	/// </summary>
	public class CExportXMLAllV6 : CExportDS, IExportXml
	{
        /// <summary>
        /// Selects one of two export modes. When true, ExpDocument ignores the traffic-light state
        /// and marks documents FIBU_EXPORTED with a "FIBU-Export am" index field. When false, only
        /// GREEN documents are exported; they are marked DMS_EXPORTED, locked and given "DMS-Export
        /// am". Close's rollback uses the same flag to choose which state to undo.
        /// </summary>
        private bool _ignoreSignallightStateOnXMLExport = false;
		/// <summary>
		/// When true, each page's original file is moved into Exportfiles\Origins and gets an ORIG
		/// row. ExpDocument forces it to false whenever the module is WAWI.
		/// </summary>
		protected bool		_bExportWithOrigins			= false; 
		/// <summary>
		/// When true, annotated and branded renderings are produced: one TIF per picture page in
		/// per-page mode, or one container for all pages in MULTI_TIFF/PDF mode. ExpDocument forces
		/// it to false for the WAWI module.
		/// </summary>
		protected bool		_bExportWithAnnoBranding	= false; 
		/// <summary>
		/// Empty until Open runs; Open then sets it to the full path of the XML file it created,
		/// and Close deletes that path when no document was exported.
		/// </summary>
		protected string	_ExportXmlFileName			= "";
        public bool IgnoreSignallightStateOnXMLExport
        {
            get { return _ignoreSignallightStateOnXMLExport; }
            set { _ignoreSignallightStateOnXMLExport = value; }
        }

        public bool ExportWithOrigins
        {
            get { return _bExportWithOrigins; }
            set { _bExportWithOrigins = value; }
        }

        public bool ExportWithAnnoBranding
        {
            get { return _bExportWithAnnoBranding; }
            set { _bExportWithAnnoBranding = value; }
        }

        /// <summary>
        /// Must be set before the first ExpDocument call, because Open reads it. Open rejects an
        /// empty value or exactly "c:\\", and replaces the value with its cleaned form.
        /// </summary>
        public string ExportDir
        {
            get { return _ExportDir; }
            set { _ExportDir = value; }
        }
		
		/// <summary>
		/// Only meaningful after Open; gives the numbered name if Export.xml was already taken.
		/// </summary>
		public string ExportXmlFileName
		{
			get{return _ExportXmlFileName;}
		}

		/// <summary>
		/// Passed on to MerkeSachKonto and GetLieferantenRows. In Open, a non-null value is the
		/// condition for adding a placeholder client row when the client lookup finds nothing.
		/// </summary>
		protected IExternFibu _externFibu = null;

		/// <summary>
		/// When true, ExpDocument writes only the dataset rows (booking, goods receipt, index,
		/// history) and moves no files into the export folder.
		/// </summary>
		private bool _bOnlyXML = false;

		public bool OnlyXML
		{
			get{return _bOnlyXML;}
			set{_bOnlyXML = value;}
		}

		/// <summary>
		/// When true, documents already DMS_EXPORTED or DMS_FIBU_EXPORTED are skipped. Each
		/// successful export also writes a new DocState and export-date index field to the
		/// database.
		/// </summary>
		protected bool _bSetDocState = true;

		public bool SetDocState
		{
			get{return _bSetDocState;}
			set{_bSetDocState = value;}
		}

		/// <summary>
		/// Controls how page files are exported. DEFAULT moves each page file on its own;
		/// MULTI_TIFF and PDF merge all pages into one container file. Any other value fails the
		/// document. ExpDocument resets it to DEFAULT for the WAWI module.
		/// </summary>
		protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;

		protected CSystemContext _SystemContext = null;
		private CMandantContext _MandantenContext = null;
		private CUserContext _UserContext = null;

		/// <summary>
		/// Recreated on every Open. It collects each document that was committed to the dataset, so
		/// that Close can undo their export states if the XML cannot be written.
		/// </summary>
		protected List<CCapUDDocument> _lExportedDocs = null;

        /// <summary>
        /// Filled once by the constructor; Open compares it with the number of .xml files in the
        /// export directory.
        /// </summary>
        private int _nExpFileCountExceedLim = 0;
        /// <summary>
        /// Per-user temporary directory created by Open. In MULTI_TIFF/PDF mode it receives the
        /// single-page images before they are merged. Close tries to delete it.
        /// </summary>
        protected DirectoryInfo _diTempDir = null;
        /// <summary>
        /// Reset to false at each Open and only ever set to true there, so it describes the most
        /// recently opened export file.
        /// </summary>
        private bool _bExpFileCountExceeds = false;

		/// <summary>
		/// Stores the contexts and options, and reads the file-count limit once. The export
		/// directory passes to the base constructor. bOnlyXML and bSetDocState set the same fields
		/// as the OnlyXML and SetDocState properties.
		/// </summary>
		public CExportXMLAllV6( CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, bool bOnlyXML, bool bSetDocState  ) : base ( sDir )
		{
			_SystemContext      = systemContext;
			_MandantenContext   = mandantenContext;
			_UserContext	    = userContext;
			_externFibu		    = extFibu;
			_bOnlyXML		    = bOnlyXML;
			_bSetDocState	    = bSetDocState;
            GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);
		}

        /// <summary>
        /// True when, right after Open created the new file, the top-level .xml files in the export
        /// directory outnumber the limit. The count includes the new file: with a limit of 10, ten
        /// old files plus the new one give 11 &gt; 10, so the flag is set.
        /// </summary>
        public bool ExpFileCountExceeds
        {
            get 
            {
                return _bExpFileCountExceeds;
            }
        }

		/// <summary>
		/// Stays open from Open to Close so the XML can be written in one go at the end. Close
		/// releases it and sets it back to null.
		/// </summary>
		private FileStream _fsExporXml = null;
		/// <summary>
		/// Created with DeleteOnClose, so the ".lock" file next to the export file exists only
		/// while this stream is open. Close removes it by closing the stream.
		/// </summary>
		private FileStream _fsLockFile = null;

		/// <summary>
		/// Prepares one export file and the dataset that all later ExpDocument calls fill. It
		/// returns false with no export file left behind when the directory is invalid or cannot be
		/// created, the temp directory fails, or the file cannot be created. It also returns false
		/// when the first dataset fill throws; in that case it closes both streams and deletes the
		/// new file. A folder-creation failure sets no _sLastErrorMessage.
		/// </summary>
		protected override bool Open()
		{
			_lExportedDocs = new List<CCapUDDocument>();

			// Each Open discards the previous dataset, so rows from an earlier export run never
			// reach the new file.
			_Data=new DsXMLExport6();
			if(_Data==null) return false;

			// Refuses to export into an unset directory or straight into the drive root "c:\\".
			// Only that exact spelling is caught, before the path is cleaned.
			if(string.IsNullOrEmpty(_ExportDir)||_ExportDir=="c:\\") return false;

			_ExportDir = CHelpers.CleanPath(_ExportDir);
			DirectoryInfo diExport = new DirectoryInfo(_ExportDir);
			if(!diExport.Exists)
			{
				try
				{
					diExport.Create();
				}
				catch(Exception exc)
				{
					return false;
				}
			}

			// The temp directory is required even in per-page mode; Open fails if it cannot be
			// created.
			string sTmpDir = CHelpers.GetUIDTempDir(_UserContext);
            _diTempDir = new DirectoryInfo(sTmpDir);
            if (!_diTempDir.Exists)
			{
				try
				{
                    _diTempDir.Create();
				}
				catch(Exception exc)
				{
					return false;
				}
			}

			string sExport ="Export";
			// The name is built with a backslash, so the export directory is expected as a Windows
			// path without a trailing separator.
			_ExportXmlFileName = string.Format("{0}\\{1}.xml", _ExportDir, sExport);

            _bExpFileCountExceeds = false;
			try
			{
				int i=0;
                // Probes numbered names until one is free. If Export.xml and Export_0001.xml
                // exist, the loop stops at Export_0002.xml. The four-digit format only pads, so
                // after 9999 the names simply grow longer.
                while (System.IO.File.Exists(_ExportXmlFileName))
				{					
					i++;
                    _ExportXmlFileName = string.Format("{0}\\{1}_{2}.xml", _ExportDir, sExport, i.ToString("0000"));
				}
			}
			catch(Exception exc)
			{
				_sLastErrorMessage = string.Format("Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, exc.Message);
				return false;
			}

			try
			{
                // The lock file is created first, with a 16-byte buffer, so it already exists when
                // the XML file appears. If the XML file cannot be created, the catch below closes
                // the lock stream, which deletes it again.
                _fsLockFile = System.IO.File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, FileOptions.DeleteOnClose);
                _fsExporXml = System.IO.File.Create(_ExportXmlFileName);
			}
			catch(Exception exc)
			{
				_fsExporXml = null;
				if (_fsLockFile != null) _fsLockFile.Close();
				_fsLockFile = null;
				_sLastErrorMessage = string.Format("Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, exc.Message);
				return false;
			}

            try
            {
                // Counts every .xml file directly in the export directory, including the one just
                // created and files not made by this class.
                int dirFilesCount = System.IO.Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;
                if (dirFilesCount > _nExpFileCountExceedLim)
                    _bExpFileCountExceeds = true;
            }
            catch (Exception exc)
            { 
                
            }

			try
			{
				DsXMLExport6 ds=(DsXMLExport6) _Data;			

                //Bearebeiterdaten
                DsXMLExport6.BEARBEITERRow bear;
                //Mandantendaten
				using (OdbcConnection clientConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					clientConn.Open();
						
					UAManagement.Fibu.MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, clientConn);
					// When the client is not found and an external Fibu is set, a row with the
					// context's client number and office and blank values is added instead.
					// Without an external Fibu, no client row is written at all.
					if(mandInfo == null)
					{
						if(_externFibu != null)
						{
							DsXMLExport6.MANDANTENRow mand=ds.MANDANTEN.NewMANDANTENRow();
							mand.MANDANTENNR=_MandantenContext.Data.MandantNr;
							mand.KANZLEI=_MandantenContext.Data.Kanzlei;
							mand.BETRIEBNR = 0;
							mand.BESCHR="Gelöschter Mandant";
							mand.STEUERNR="";
							mand.USTID="";
							mand.BANKKONTO="";
							mand.BANKKONTO2="";
							mand.BLZ="";
							mand.BLZ2="";
							mand.IBAN="";
							mand.IBAN2="";
							mand.FIRMENBEZ="";
							mand.STRASSE="";
							mand.PLZ=0;
							mand.ORT="";
							mand.LAND="";
							mand.TEL1="";
							mand.TEL2="";
							mand.FAX="";
							mand.EMAIL="";
							mand.WEB="";
							mand.POSTFACH="";

							ds.MANDANTEN.AddMANDANTENRow(mand);
						}
					}
					else
					{
						DsXMLExport6.MANDANTENRow mand=ds.MANDANTEN.NewMANDANTENRow();
						mand.MANDANTENNR    = mandInfo.MANDANTENNR;
						mand.KANZLEI        = mandInfo.KANZLEI;
						// BETRIEBNR is always 0 here, no matter what the lookup returned.
						mand.BETRIEBNR		= 0;
						mand.BESCHR			= mandInfo.BESCHR;
                        mand.STEUERNR		= mandInfo.STEUERNR;
                        mand.USTID          = mandInfo.USTID;
                        mand.BANKKONTO      = mandInfo.BANKKONTO;
                        mand.BANKKONTO2     = mandInfo.BANKKONTO2;
                        mand.BLZ            = mandInfo.BLZ;
                        mand.BLZ2           = mandInfo.BLZ2;
                        mand.IBAN           = mandInfo.IBAN;
                        mand.IBAN2          = mandInfo.IBAN2;
                        mand.FIRMENBEZ      = mandInfo.FIRMENBEZ;
                        mand.STRASSE        = mandInfo.STRASSE;
                        int nPLZ=0;
                        // The postal code is stored only if the whole text parses as an integer.
                        // "12345" becomes 12345; a value with letters or a country prefix leaves
                        // the column unset.
                        if(Int32.TryParse(mandInfo.PLZ, out nPLZ))mand.PLZ			= nPLZ;
                        mand.ORT            = mandInfo.ORT;
                        mand.LAND           = mandInfo.LAND;
                        mand.TEL1           = mandInfo.TEL1;
                        mand.TEL2           = mandInfo.TEL2;
                        mand.FAX            = mandInfo.FAX;
                        mand.EMAIL          = mandInfo.EMAIL;
                        mand.WEB            = mandInfo.WEB;
                        mand.POSTFACH       = mandInfo.POSTFACH;

						ds.MANDANTEN.AddMANDANTENRow(mand);
					}
				}
				
				// Runs only after the client row is in the dataset. Close later reads _mappedMand
				// to rewrite client references in the index rows.
				this.ApplyMapping2Mandant();

				// Exactly one user row is added per export. ExpDocument checks for that single row
				// before writing the booking period into it.
				bear = ds.BEARBEITER.NewBEARBEITERRow();
				// The export time is stored as text in the form day.month.year hours:minutes,
				// using local time.
				bear.EXPORTIERT_AM = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
				bear.USER = _UserContext.Data.StrKuerzel;
				bear.NAME = _UserContext.Data.StrUserName;
				ds.BEARBEITER.AddBEARBEITERRow(bear);
				
			}
			catch(Exception exc)
			{
				// Any failure while filling the first rows aborts the whole Open. Both streams are
				// closed and the new XML file is deleted, so no empty export file remains. A
				// failure to delete it is ignored.
				_sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, exc.Message);
				if (_fsExporXml != null) _fsExporXml.Close();
				if (_fsLockFile != null) _fsLockFile.Close();
				_fsLockFile = null;
				try
				{
					System.IO.File.Delete(_ExportXmlFileName);
				}
				catch(Exception exc2)
				{
				}
				
				return false;
			}
			return true;
		}
		/// <summary>
		/// Finishes the export started by Open. It returns false only when writing the XML fails or
		/// the temp directory cannot be deleted. The streams are closed in every case, and the file
		/// is deleted when no document row exists.
		/// </summary>
		protected override bool Close()
		{
			bool bRes=true;
			DsXMLExport6 ds=(DsXMLExport6) _Data;			

			// Index aufarbeiten
			if(_mappedMand!=null)
			{
				foreach(DsXMLExport6.INDEXRow dr in ds.INDEX.Rows)
				{
					if(dr.NAME.ToUpper()=="MANDANT")
					{
						dr.WERT=_mappedMand.MandantNr.ToString();
					}
                    else if (dr.NAME.ToUpper() == "SYS_ARO" && 
                             dr.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) && 
                             dr.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
                    {
                        dr.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                    }
				}
			}

			try
			{
                // An export in which every document was skipped or failed writes nothing; the
                // finally block then deletes the empty file.
                if (ds.DOCUMENTS.Rows.Count > 0)
                {
                    // WriteSchema puts the dataset schema in front of the data, so a reader can
                    // rebuild the typed tables and their relations from the file alone.
                    ds.WriteXml(_fsExporXml, System.Data.XmlWriteMode.WriteSchema);
                }
			}
			catch(Exception exc)
			{
				// A write failure undoes what ExpDocument recorded for each committed document. It
				// resets the in-memory export status and removes the export-date index field from
				// the database.
				_sLastErrorMessage+=exc.Message;
				bRes=false;
				// Heftungen wieder zurück auf NOT_EXPORTED setzen
				if(_lExportedDocs!=null)
				{
                    // Undoes the Fibu-mode marking. FIBU_EXPORTED goes back to NOT_EXPORTED,
                    // DMS_FIBU_EXPORTED to DMS_EXPORTED, and the "FIBU-Export am" field is deleted
                    // from the index stored for the document's Guid.
                    if (_ignoreSignallightStateOnXMLExport)
                    {

                        foreach (CCapUDDocument doc in _lExportedDocs)
                        {
                            {
                                if (doc.ExportStatus == ExportingState.FIBU_EXPORTED)
                                {
                                    doc.ExportStatus = ExportingState.NOT_EXPORTED;
                                }
                                else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                                {
                                    doc.ExportStatus = ExportingState.DMS_EXPORTED;
                                }

                                UDDocIndex docIndex = new UDDocIndex(_SystemContext);
                                docIndex.LoadFromDB(doc.Guid);
                                if (docIndex.IndexFields.ContainsKey("FIBU-Export am"))
                                {
                                    docIndex.IndexFields.Remove("FIBU-Export am");
                                    docIndex.SaveToDB(_SystemContext);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Undoes the DMS-mode marking. DMS_EXPORTED goes back to NOT_EXPORTED,
                        // DMS_FIBU_EXPORTED to FIBU_EXPORTED, and "DMS-Export am" is removed. The
                        // LOCKED editing state set during export is not reset here.
                        foreach (CCapUDDocument doc in _lExportedDocs)
                        {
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
				// Errors in this block are ignored. If closing the XML stream throws, the delete
				// and the lock-file close further down are skipped.
				try
				{
					_fsExporXml.Close();
                    if (ds.DOCUMENTS.Rows.Count == 0)
                    {
                        System.IO.File.Delete(_ExportXmlFileName);
                    }
					_fsExporXml = null;

                    // Closing the lock stream deletes the lock file, because it was created with
                    // DeleteOnClose.
                    _fsLockFile.Close();
				}
				catch(Exception ex)
				{
				}

                // The directory is deleted without the recursive flag, so it must be empty. If
                // page images or other files remain in it, Delete throws and Close returns false
                // even though the XML was written.
                if (_diTempDir != null && Directory.Exists(_diTempDir.FullName))
				{
					try
					{
                        _diTempDir.Delete();
					}
					catch(Exception exc)
					{
						bRes=false;
					}
				}
			}

			return bRes;
		}

        /// <summary>
        /// Defaults to the Fibu module. For WAWI, ExpDocument turns off origins and anno branding
        /// and forces per-page output on every call.
        /// </summary>
        internal common_cs.UniarchModul _modul = common_cs.UniarchModul.MODUL_FIBU;

		/// <summary>
		/// Exports one document into the open dataset and returns true also when the document is
		/// skipped by the state or traffic-light checks. All new rows are first built detached and
		/// kept in local lists. Only if file handling and lookups succeed are they added to the
		/// tables, so a failed document leaves no partial rows. Files already moved into the export
		/// folder are then deleted. Success increments nExportedDocCounter.
		/// </summary>
		public override bool ExpDocument(CCapUDDocument Heftung)
		{
			bool bRes	 = true;
			
			// The WAWI override writes to the instance fields, so it also holds for every later
			// document exported by this instance.
			if(_modul == common_cs.UniarchModul.MODUL_WAWI)
			{
				_fileOutType = ExtDmsOutFileType.DEFAULT;
				_bExportWithOrigins= false;
				_bExportWithAnnoBranding = false;
			}

			bool bIsRe = CHelpers.IsRechnung(Heftung.ZielARO);
			
			// With SetDocState on, documents already marked DMS_EXPORTED or DMS_FIBU_EXPORTED
			// count as done. The method returns true without opening the export or touching the
			// counter.
			if(_bSetDocState && (Heftung.ExportStatus==ExportingState.DMS_EXPORTED||Heftung.ExportStatus==ExportingState.DMS_FIBU_EXPORTED))
				return true;

            if (!IgnoreSignallightStateOnXMLExport)
            { 
                // In DMS mode, any traffic-light state other than GREEN skips the document in the
                // same silent way.
                if (Heftung.SignalLightState != ThumbSLightState.GREEN)
				    return true;
            }

            // The index is loaded before Open, so an Open failure leaves it loaded but unused.
            UDDocIndex docIndex = Heftung.GetAsUDDocumentExt(true).GetDocIndex();

			// Lazy open: the first exported document creates the file, so a run in which every
			// document is skipped creates no export file.
			if(!bIsOpen)
				bIsOpen = Open();
			if(!bIsOpen) 
				return false;

			// January 1, 1900 marks an empty date in the booking data. BELEGDATUM and FAELLIGKEIT
			// are copied only when they differ from it, so an empty date stays unset in the Main
			// row.
			DateTime kw80 = new DateTime(1900, 1, 1);

			DsXMLExport6 ds=(DsXMLExport6) _Data;
			//Wenn bearbetier drin: Buchungszeitraum setzen
			if(ds.BEARBEITER.Rows.Count==1&&Heftung.Parent!=null&&Heftung.Parent is CFolder)
			{
				CStack st = null;
				
				if(((CFolder)Heftung.Parent).Parent != null)
				{
					st = ((CFolder)Heftung.Parent).Parent as CStack;
					if (st.Modul == common_cs.UniarchModul.MODUL_FIBU) ((DsXMLExport6.BEARBEITERRow)ds.BEARBEITER.Rows[0]).BUCHUNGSZEITRAUM = st.StrBuPeriode;
				}
			}
			// The document row is created here but added only after everything succeeded. LND_NR
			// is the current row count, so the first committed document gets 0 and the next 1.
			// Skipped or failed documents leave no gap.
			DsXMLExport6.DOCUMENTSRow doc = ds.DOCUMENTS.NewDOCUMENTSRow();
			doc.HEFT_ID = docIndex.DocUID;
			doc.LND_NR = ds.DOCUMENTS.Rows.Count;
			DsXMLExport6.MainRow main = null;
			// These lists keep the detached rows until the commit step; on failure they are
			// dropped, and lTempFiles drives the deletion of files already placed.
			List<Dralalio.UACommonUD.Konten.CSachkonto> lSachKonten = new List<Dralalio.UACommonUD.Konten.CSachkonto>();
			List<DsXMLExport6.SplitRow> lSplits = new List<DsXMLExport6.SplitRow>();
			List<DsXMLExport6.PERSONENKONTENRow> lPKonten = new List<DsXMLExport6.PERSONENKONTENRow>();
			List<DsXMLExport6.INDEXRow> lIndex = new List<DsXMLExport6.INDEXRow>();
			List<DsXMLExport6.FILESRow> lFiles= new List<DsXMLExport6.FILESRow>();
			List<string> lTempFiles= new List<string>();
			List<DsXMLExport6.WARENEINGANGRow> lWarenEingang = new List<DsXMLExport6.WARENEINGANGRow>();
			List<DsXMLExport6.WARENEINGANGRow> lgewerteterWarenEingang = new List<DsXMLExport6.WARENEINGANGRow>();

			OdbcConnection conn = null;
			try
			{
                // The using block disposes this connection; the finally block further down closes
                // and disposes it again, which does no harm.
                using (conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					conn.Open();

					// Only invoices get booking data: one Main row, its Split rows and the related
					// account rows. Other documents carry index, files and goods receipt only.
					if(bIsRe)
					{
						main = ds.Main.NewMainRow();

                        main.UST_ID                             = docIndex.Sys_bu_MainRow.UST_ID;
                        main.BELEGFELD_1                        = docIndex.Sys_bu_MainRow.BELEGFELD1;
                        main.BRUTTO                             = docIndex.Sys_bu_MainRow.BRUTTO;
                        if(docIndex.Sys_bu_MainRow.BELEGDATUM!=kw80)
                            main.DATUM                          = docIndex.Sys_bu_MainRow.BELEGDATUM;
                        if(docIndex.Sys_bu_MainRow.FAELLIGKEIT!=kw80)
                            main.FAELLIGKEIT                    = docIndex.Sys_bu_MainRow.FAELLIGKEIT;
                        main.HEFT_ID                            = Heftung.Guid;
                        // A GKONTO of -1 means no contra account. Only real accounts are copied to
                        // Main and remembered for the KONTEN table, together with the Main row's
                        // subaccount number.
                        if (docIndex.Sys_bu_MainRow.GKONTO != -1 )
                        {
                            main.GKONTO                         = docIndex.Sys_bu_MainRow.GKONTO;
                            MerkeSachKonto(_externFibu, docIndex.Sys_bu_MainRow.GKONTO, docIndex.Sys_bu_MainRow.UKNR, lSachKonten);
                        }
                        main.KONTO                              = docIndex.Sys_bu_MainRow.KONTO;
                        main.BELEGFELD_2                        = docIndex.Sys_bu_MainRow.BELEGFELD2;
                        main.SLBU                               = docIndex.Sys_bu_MainRow.SL_BU;
                        main.KOST_1                             = docIndex.Sys_bu_MainRow.KOST1;
                        main.KOST_2                             = docIndex.Sys_bu_MainRow.KOST2;  
                        main.KOSTMENGE                          = docIndex.Sys_bu_MainRow.KOSTMENGE;    
                        main.BELEGART                           = docIndex.Sys_bu_MainRow.BELEGART;
                        main.TEXT                               = docIndex.Sys_bu_MainRow.BUTEXT;
                        main.WKZ                                = docIndex.Sys_bu_MainRow.WKZ;
                        main.MWST                               = docIndex.Sys_bu_MainRow.MWST;
                        main.UKNR                               = docIndex.Sys_bu_MainRow.UKNR;
                        main.DOCUMENTSRow                       = doc;
                        main.NETTO                              = docIndex.Sys_bu_MainRow.NETTO;
                        main.MWST_BETRAG_1                      = docIndex.Sys_bu_MainRow.MWST_BETRAG_1;
                        main.SK_PERCENT                         = docIndex.Sys_bu_MainRow.SK_PERCENT;
                        main.SK_T                               = docIndex.Sys_bu_MainRow.SK_T;
                        main.SK_SKONTOABZUG                     = docIndex.Sys_bu_MainRow.SK_SKONTOABZUG;
                        // The optional discount deadline and SYS_* fields are copied only when
                        // set, because reading a null column of a typed row throws.
                        if(!docIndex.Sys_bu_MainRow.IsSK_FRISTNull())
                            main.SK_FRIST                       = docIndex.Sys_bu_MainRow.SK_FRIST;
						//SYS
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_01Null())main.SYS_STRING_01 = docIndex.Sys_bu_MainRow.SYS_STRING_01;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_02Null())main.SYS_STRING_02 = docIndex.Sys_bu_MainRow.SYS_STRING_02;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_03Null())main.SYS_STRING_03 = docIndex.Sys_bu_MainRow.SYS_STRING_03;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_04Null())main.SYS_STRING_04 = docIndex.Sys_bu_MainRow.SYS_STRING_04;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_05Null())main.SYS_STRING_05 = docIndex.Sys_bu_MainRow.SYS_STRING_05;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_06Null())main.SYS_STRING_06 = docIndex.Sys_bu_MainRow.SYS_STRING_06;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_07Null())main.SYS_STRING_07 = docIndex.Sys_bu_MainRow.SYS_STRING_07;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_08Null())main.SYS_STRING_08 = docIndex.Sys_bu_MainRow.SYS_STRING_08;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_09Null())main.SYS_STRING_09 = docIndex.Sys_bu_MainRow.SYS_STRING_09;
						if(!docIndex.Sys_bu_MainRow.IsSYS_STRING_10Null())main.SYS_STRING_10 = docIndex.Sys_bu_MainRow.SYS_STRING_10;

						if(!docIndex.Sys_bu_MainRow.IsSYS_DATUM_01Null())main.SYS_DATUM_01 = docIndex.Sys_bu_MainRow.SYS_DATUM_01;
						if(!docIndex.Sys_bu_MainRow.IsSYS_DATUM_02Null())main.SYS_DATUM_02 = docIndex.Sys_bu_MainRow.SYS_DATUM_02;
						if(!docIndex.Sys_bu_MainRow.IsSYS_DATUM_03Null())main.SYS_DATUM_03 = docIndex.Sys_bu_MainRow.SYS_DATUM_03;
						if(!docIndex.Sys_bu_MainRow.IsSYS_DATUM_04Null())main.SYS_DATUM_04 = docIndex.Sys_bu_MainRow.SYS_DATUM_04;
						if(!docIndex.Sys_bu_MainRow.IsSYS_DATUM_05Null())main.SYS_DATUM_05 = docIndex.Sys_bu_MainRow.SYS_DATUM_05;

                        // Each stored split becomes one Split row tied to the Main row. Contra
                        // accounts other than -1 are remembered together with that split's
                        // subaccount, so one account can collect several subaccounts.
                        foreach (dSBewegungsDaten.SYS_BU_SPLITRow srow in docIndex.Sys_bu_SplitDataTable.Rows)
                        {
                            DsXMLExport6.SplitRow split = ds.Split.NewSplitRow(); 
                            split.BELEGFELD_2   = srow.BELEGFELD2;
                            split.BRUTTO        = srow.BRUTTO;
                            split.GKONTO        = srow.GKONTO;
                            if (srow.GKONTO != -1)
                            {
                                MerkeSachKonto(_externFibu, srow.GKONTO, srow.UKNR, lSachKonten);
                            }
                            split.HEFT_ID       = Heftung.Guid;
                            split.MainRow       = main;
                            split.MWST          = srow.MWST;
                            split.NETTO         = srow.NETTO;
                            split.SLBU          = srow.SL_BU;
                            split.KOST_1        = srow.KOST1;
                            split.KOST_2        = srow.KOST2;
                            split.KOSTMENGE     = srow.KOSTMENGE;
                            split.SPLITNR       = srow.SPLITNR;
                            split.UKNR          = srow.UKNR;
                            if(!srow.IsBUTEXTNull())
                                split.TEXT      = srow.BUTEXT;
                            // A split without a stored GUID gets a fresh one: 32 upper-case hex
                            // digits without dashes.
                            if (!srow.IsBU_SLPIT_GUIDNull())
                                split.BU_SLPIT_GUID = srow.BU_SLPIT_GUID;
                            else
                                split.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();
							//SYS
							if(!srow.IsSYS_STRING_01Null())split.SYS_STRING_01 = srow.SYS_STRING_01;
							if(!srow.IsSYS_STRING_02Null())split.SYS_STRING_02 = srow.SYS_STRING_02;
							if(!srow.IsSYS_STRING_03Null())split.SYS_STRING_03 = srow.SYS_STRING_03;
							if(!srow.IsSYS_STRING_04Null())split.SYS_STRING_04 = srow.SYS_STRING_04;
							if(!srow.IsSYS_STRING_05Null())split.SYS_STRING_05 = srow.SYS_STRING_05;
							if(!srow.IsSYS_STRING_06Null())split.SYS_STRING_06 = srow.SYS_STRING_06;
							if(!srow.IsSYS_STRING_07Null())split.SYS_STRING_07 = srow.SYS_STRING_07;
							if(!srow.IsSYS_STRING_08Null())split.SYS_STRING_08 = srow.SYS_STRING_08;
							if(!srow.IsSYS_STRING_09Null())split.SYS_STRING_09 = srow.SYS_STRING_09;
							if(!srow.IsSYS_STRING_10Null())split.SYS_STRING_10 = srow.SYS_STRING_10;

							if(!srow.IsSYS_DATUM_01Null())split.SYS_DATUM_01 = srow.SYS_DATUM_01;
							if(!srow.IsSYS_DATUM_02Null())split.SYS_DATUM_02 = srow.SYS_DATUM_02;
							if(!srow.IsSYS_DATUM_03Null())split.SYS_DATUM_03 = srow.SYS_DATUM_03;
							if(!srow.IsSYS_DATUM_04Null())split.SYS_DATUM_04 = srow.SYS_DATUM_04;
							if(!srow.IsSYS_DATUM_05Null())split.SYS_DATUM_05 = srow.SYS_DATUM_05;

                            lSplits.Add(split);
                        }

						// Looks up the supplier account under up to three types. If none is found,
						// a positive KONTO is treated as a general-ledger account and remembered
						// without a subaccount.
						DsXMLExport6.PERSONENKONTENRow[] pesk = this.GetLieferantenRows(_externFibu, ds, docIndex.Sys_bu_MainRow.KONTO);
					
						if(pesk.Length>0)
						{
							lPKonten.AddRange(pesk);
						}
						else
						{
							if (docIndex.Sys_bu_MainRow.KONTO > 0) 
                                MerkeSachKonto(_externFibu, docIndex.Sys_bu_MainRow.KONTO, -1, lSachKonten);
						}
					}
					//Warenwirtschaft
					if(CHelpers.IsLieferschein(Heftung.ZielARO))
					{						
						var weInfos = UAManagement.Wawi.Wareneingang.GetAllByHeftID(Heftung.Guid, conn);
						if(weInfos!=null && weInfos.Length > 0)
						{
							foreach(var we in weInfos)
							{
								DsXMLExport6.WARENEINGANGRow row = ds.WARENEINGANG.NewWARENEINGANGRow();
								row.DOCUMENTSRow				= doc;
								row.ID_BU_WK					= we.WK_ID;

								row.EINLESE_DATUM	            = we.EINLESE_DATUM;
								row.INT_ARTIKEL_NR	            = we.INT_ARTIKEL_NR;
								row.INT_ARTIKEL_BEZ	            = we.INT_ARTIKEL_BEZ;
								row.MENGE			            = we.MENGE;
								row.MENGE_ART		            = we.MENGE_ART;
								row.NETTO_PREIS		            = we.NETTO_PREIS;
								row.BRUTTO_PREIS	            = we.BRUTTO_PREIS;
								row.MWST			            = we.MWST;
								row.EAN				            = we.EAN;
								row.PZN				            = we.PZN;
								row.EXT_ARTIKEL_NR	            =  we.EXT_ARTIKEL_NR;
								row.EXT_ARTIKEL_BEZ	            =  we.EXT_ARTIKEL_BEZ;
								if(we.IDENT1!=null)	row.IDENT1	=  we.IDENT1;
								if(we.IDENT2!=null)	row.IDENT2	=  we.IDENT2;
								if(we.IDENT3!=null)	row.IDENT3	=  we.IDENT3;
								if(we.IDENT4!=null)	row.IDENT4	=  we.IDENT4;
								if(we.IDENT5!=null)	row.IDENT5	=  we.IDENT5;
								if(we.IDENT6!=null)	row.IDENT6	=  we.IDENT6;
								if(we.IDENT7!=null)	row.IDENT7	=  we.IDENT7;
								if(we.IDENT8!=null)	row.IDENT8	=  we.IDENT8;
								if(we.IDENT9!=null)	row.IDENT9	=  we.IDENT9;
								row.BESTELL_DATUM	            = we.BESTELL_DATUM;
								row.BESTELLER		            = we.BESTELLER;

								row.LIEF_HEFT_ID                = we.LIEF_HEFT_ID;
								row.INT_LIEFERANT	            = we.INT_LIEFERANT;
								row.EXT_LIEFERANT	            = we.EXT_LIEFERANT;
								row.WE_DATUM		            = we.WE_DATUM;

								if(CHelpers.IsLieferschein(Heftung.ZielARO))
									row.WE_SCHEIN_NR			= docIndex.GetIndexField("Lieferscheinnummer");
								else
									row.WE_SCHEIN_NR = "";

								lWarenEingang.Add(row);
							}
						}
					}
                    // Valued goods-receipt entries are read for every document type, not only
                    // delivery notes. Nullable correction and total values are converted to double
                    // only when present; otherwise the column stays unset.
                    BuWkInfo[] buWkInfos = BuWk.GetByHeftID(Heftung.Guid, conn);
                    if (buWkInfos != null && buWkInfos.Length > 0)
                    {
                        foreach (var we in buWkInfos)
                        {
                            DsXMLExport6.WARENEINGANGRow row = ds.WARENEINGANG.NewWARENEINGANGRow();
                            row.DOCUMENTSRow = doc;
                            row.ID_BU_WK = we.ID_BU_WK;

                            row.EINLESE_DATUM = we.EINLESE_DATUM;
                            row.INT_ARTIKEL_NR = we.INT_ARTIKEL_NR;
                            row.INT_ARTIKEL_BEZ = we.INT_ARTIKEL_BEZ;
                            row.MENGE = we.MENGE;
                            row.MENGE_ART = we.MENGE_ART;
                            row.NETTO_PREIS = we.NETTO_PREIS;
                            row.BRUTTO_PREIS = we.BRUTTO_PREIS;
                            row.MWST = we.MWST;
                            row.EAN = we.EAN;
                            row.PZN = we.PZN;
                            row.EXT_ARTIKEL_NR = we.EXT_ARTIKEL_NR;
                            row.EXT_ARTIKEL_BEZ = we.EXT_ARTIKEL_BEZ;
                            if (we.IDENT1 != null) row.IDENT1 = we.IDENT1;
                            if (we.IDENT2 != null) row.IDENT2 = we.IDENT2;
                            if (we.IDENT3 != null) row.IDENT3 = we.IDENT3;
                            if (we.IDENT4 != null) row.IDENT4 = we.IDENT4;
                            if (we.IDENT5 != null) row.IDENT5 = we.IDENT5;
                            if (we.IDENT6 != null) row.IDENT6 = we.IDENT6;
                            if (we.IDENT7 != null) row.IDENT7 = we.IDENT7;
                            if (we.IDENT8 != null) row.IDENT8 = we.IDENT8;
                            if (we.IDENT9 != null) row.IDENT9 = we.IDENT9;
                            row.BESTELL_DATUM = we.BESTELL_DATUM;
                            row.BESTELLER = we.BESTELLER;

                            row.LIEF_HEFT_ID = we.LIEF_HEFT_ID;
                            row.INT_LIEFERANT = we.INT_LIEFERANT;
                            row.EXT_LIEFERANT = we.EXT_LIEFERANT;
                            row.WE_DATUM = we.WE_DATUM;

                            if (we.KORREKTUR_MENGE.HasValue)
                            {
                                row.KORREKTUR_MENGE             = Convert.ToDouble(we.KORREKTUR_MENGE);
                            }

                            if (we.KORREKTUR_BRUTTO_PREIS.HasValue)
                            {
                                row.KORREKTUR_BRUTTO_PREIS      = Convert.ToDouble(we.KORREKTUR_BRUTTO_PREIS);
                            }
                            
                            if (we.KORREKTUR_NETTO_PREIS.HasValue)
                            {
                                row.KORREKTUR_NETTO_PREIS       = Convert.ToDouble(we.KORREKTUR_NETTO_PREIS);
                            }
                            
                            if (we.KORREKTUR_MWST.HasValue)
                            {
                                row.KORREKTUR_MWST              = Convert.ToDouble(we.KORREKTUR_MWST);                            
                            }

                            row.MENGE_KORREKTUR_GRUND           = we.MENGE_KORREKTUR_GRUND;
                            row.PREIS_KORREKTUR_GRUND           = we.PREIS_KORREKTUR_GRUND;
                            row.MENGE_KORREKTUR_TEXT            = we.MENGE_KORREKTUR_TEXT;
                            row.PREIS_KORREKTUR_TEXT            = we.PREIS_KORREKTUR_TEXT;
                            row.KORREKTUR_MENGE_ART             = we.KORREKTUR_MENGE_ART;

                            if (we.BRUTTO_PREIS_GESAMT.HasValue)
                            {
                                row.BRUTTO_PREIS_GESAMT = Convert.ToDouble(we.BRUTTO_PREIS_GESAMT);
                            }

                            if (we.NETTO_PREIS_GESAMT.HasValue)
                            {
                                row.NETTO_PREIS_GESAMT = Convert.ToDouble(we.NETTO_PREIS_GESAMT);
                            }
                            if (we.KORREKTUR_BRUTTO_PREIS_GESAMT.HasValue)
                            {
                                row.KORREKTUR_BRUTTO_PREIS_GESAMT = Convert.ToDouble(we.KORREKTUR_BRUTTO_PREIS_GESAMT);
                            }
                            if (we.KORREKTUR_NETTO_PREIS_GESAMT.HasValue)
                            {
                                row.KORREKTUR_NETTO_PREIS_GESAMT = Convert.ToDouble(we.KORREKTUR_NETTO_PREIS_GESAMT);
                            }
                            row.KONTENVORSCHLAG = we.KONTENVORSCHLAG;
                            // Unlike the plain goods-receipt rows, these take the delivery note
                            // number from the stored entry rather than from the index.
                            row.WE_SCHEIN_NR = we.WE_SCHEIN_NR;

                            lgewerteterWarenEingang.Add(row);
                        }
                    }

					//Update Belegnummer
					if(docIndex.UpdateBelegNr(_MandantenContext, conn))
						docIndex.SaveToDB(_SystemContext, Heftung.Guid);

					/********************************************/
					//Neu: DeepLinks nachpflegen
					if(_SystemContext.Data.DeepLinkModeByExport > 0 && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
					{
						try
						{
							bool oldSM = Heftung.SuppressMessageBox;
							Heftung.SuppressMessageBox = true;
							bool archRes = true;
							if(!Heftung.JustAchived)
							{
								if(Heftung.ArchivStatus == ArchivingState.ARCHIVED)
									Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;
								// dann Archiv-API als Batch verwenden
								archRes = Heftung.ArchivierenIntern()== CCapUDDocument.ArchivierenInternResult.OK;
							}

							if(archRes)
							{
								if(!string.IsNullOrEmpty(Heftung.ArchivID))
								{
									DeepLinkInfo dlInfo = new DeepLinkInfo();
									dlInfo.Hostname = _SystemContext.Data.UAWebHostUri;
									dlInfo.IssuedFrom = _UserContext.Data.StrKuerzel;
									// Mode 1 issues the link to the guest user; any other positive
									// mode requires the folder right. Each link gets a new publish
									// ID of 32 upper-case hex digits.
									if(_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
										dlInfo.IssuedTo = "GAST";
									else
										dlInfo.IssuedTo = "HAS_ARC_FOLDER_RIGHT";
									dlInfo.ValidFrom = DateTime.Now;
									dlInfo.DocUID = Heftung.ArchivID;
									dlInfo.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
									dlInfo.Source = DL_DOC_SOURCE.ARCHIVE;
									dlInfo.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;

								    DeepLinkMng.SavePublishDeepLinkToDB(dlInfo,conn);
				
									// The link is host plus "/PDV?PID=" plus the publish ID. It is
									// set as DEEP_LINK in the index before the index rows are
									// copied below, so it appears in this export.
									string deepLink = dlInfo.Hostname + "/PDV?PID=" + dlInfo.PublishUID;
									docIndex.SetIndexField("DEEP_LINK", deepLink);
								}
							}
							else
							{
								if(_SystemContext.Data.LOG_ARC_EXPORT)
									_sLastErrorMessage = _sLastErrorMessage + "CExportXMLAllV6::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....Schlug fehl";
							}
							Heftung.SuppressMessageBox = oldSM;
						}
						catch
						{
							// A deep-link failure only appends to the message and does not fail
							// the document.
							_sLastErrorMessage = _sLastErrorMessage + "Der Deep-Link konnte nicht erzeugt werden.";
						}
					}

					// Every index field becomes one INDEX row, including updates made above. The
					// "FIBU-Export am" or "DMS-Export am" field set at commit time is not part of
					// them, because it is written after this copy.
					foreach(KeyValuePair<string, string> kvp in docIndex.IndexFields)
					{
						DsXMLExport6.INDEXRow row = ds.INDEX.NewINDEXRow();
						row.DOCUMENTSRow = doc;
						row.NAME = kvp.Key;
						row.WERT = kvp.Value;
						lIndex.Add(row);
					}

                    // File export is skipped entirely in XML-only mode, so such documents have no
                    // FILES rows.
                    if (!_bOnlyXML)
                    {
                        /********************************************/
                        //DateienHeftung
                        /********************************************/
                        string sExportFilesSubDir = "Exportfiles";
                        // Each document gets its own temp directory with a GUID name under the
                        // user's temp root. Only the container anno-branding conversion uses it,
                        // and it is deleted recursively at the end. If it cannot be created, the
                        // method returns false at once; the connection is still closed by finally,
                        // but Close and the counter are skipped.
                        string sTmpDir = System.IO.Path.Combine(_UserContext.Data.DEF_TMP, System.Guid.NewGuid().ToString());
                        try
                        {
                            System.IO.Directory.CreateDirectory(sTmpDir);
                        }
                        catch (System.Exception)
                        {
                            _sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", sTmpDir);
                            return false;
                        }
                            

                        // All exported files of the run share one Exportfiles folder next to the
                        // XML file; CreateDirectory does nothing when it already exists.
                        string sExpSubFilesDir=string.Format("{0}\\{1}", _ExportDir, sExportFilesSubDir);
                        Directory.CreateDirectory(sExpSubFilesDir);
                        // Pages with an original are counted only to decide whether the Origins
                        // subfolder must exist.
                        CPage[] origPages=Heftung.ItemCollection.Cast<CPage>().Where(c=>!string.IsNullOrWhiteSpace(c.Data.ORGINAL)).ToArray();
                        string sExpOrigFilesDir=string.Empty;
                        if(origPages.Length>0&&_bExportWithOrigins)
                        {
                            sExpOrigFilesDir = System.IO.Path.Combine(_ExportDir, sExportFilesSubDir, "Origins");
                            if(!System.IO.Directory.Exists(sExpOrigFilesDir))
                            {
                                System.IO.Directory.CreateDirectory(sExpOrigFilesDir);
                            }
                        }

                        // When the first page is an XML file that GetXInvoiceType recognises as an
                        // e-invoice, per-page export is used whatever _fileOutType says. That
                        // keeps the XML file in its own format instead of converting it into a
                        // container.
                        bool bExportPDFAsIs = false;
                        if(Heftung.ItemCollection.Count > 0 && (Heftung.ItemCollection[0] as CPage).DocFile != null && (Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML" )
                        {
                            bExportPDFAsIs = CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != CHelpers.XRECHNUNG_TYPE.UNKNOWN;
                        }

                        // Per-page mode, also used for documents without pages. Each page can
                        // yield up to five FILES rows: document, branded view, thumbnail, full
                        // text, annotations, plus the original if enabled. All of them carry the
                        // page position as SEITENNR.
                        if (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0 || bExportPDFAsIs)
                        {
                            foreach (CPage page in Heftung.ItemCollection)
                            {
                                common_cs.PAGE_UNION pageUnion = page.GetAs_PAGE_UNION();

                                DsXMLExport6.FILESRow row = ds.FILES.NewFILESRow();
                                row.SYS_ID = page.DocFile.Data.SYS_ID;
                                row.DOCUMENTSRow = doc;
                                row.ART = (int)DOK_ART.DOC;
                                row.MD5 = page.DocFile.Data.MD5;
                                row.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                row.FILESIZE = page.DocFile.Data.FILESIZE;
                                row.ERSTELLER = page.DocFile.Data.ERSTELLER;
                                row.SEITENNR = page.Data.POS;

                                // GetFile places the page file in the export folder, and MoveTo
                                // then renames it to an upper-case GUID with the old extension.
                                // FullName reflects the new path after the move, and DATEINAME
                                // records that path.
                                FileInfo fi = page.DocFile.GetFile(sExpSubFilesDir);
                                string sExtension = fi.Extension;
                                string sNewFilename = Guid.NewGuid().ToString("N").ToUpper();
                                string npath = Path.Combine(sExpSubFilesDir, sNewFilename + sExtension);
                                fi.MoveTo(npath);
                                if(fi!=null) 
                                {
                                    row.DATEINAME = fi.FullName;
                                    // Every placed file is listed so it can be deleted again if
                                    // the document fails later.
                                    lTempFiles.Add(fi.FullName);
                                    lFiles.Add(row);
                                }
                                else 
                                {
                                    bRes=false; 
                                    break;;
                                }

                                //AnnotatedBranded-File
                                if (_bExportWithAnnoBranding && CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                                {
                                    string sFilename = Guid.NewGuid().ToString("N").ToUpper();
                                    string sTmpFile = System.IO.Path.Combine(sExpSubFilesDir, sFilename);
                                    string sTmpFileTIFF = Path.ChangeExtension(sTmpFile, "TIF");

                                    EXPORT_FILE_INFO fileInfo;
                                    SINGLE_FILE_FORMAT? outFileFormat = SINGLE_FILE_FORMAT.TIF;

                                    if (CreateViewExportFile(pageUnion, DOK_ART.DOC_ANN_BRANDING_VIEW, sTmpFileTIFF, outFileFormat.Value, out fileInfo, Heftung.SystemContext))
                                    {
                                        row = ds.FILES.NewFILESRow();
                                        row.SYS_ID = sFilename;
                                        row.DOCUMENTSRow = doc;
                                        row.ART = (int)DOK_ART.DOC_ANN_BRANDING_VIEW;
                                        row.MD5 = fileInfo.MD5;
                                        row.ERSTELLT = fileInfo.ERSTELLT;
                                        row.FILESIZE = fileInfo.FILESIZE;
                                        row.ERSTELLER = _UserContext.Data.StrKuerzel;
                                        row.SEITENNR = page.Data.POS;
                                        row.DATEINAME = sTmpFileTIFF;
                                        lTempFiles.Add(sTmpFileTIFF);
                                        lFiles.Add(row);
                                    }
                                    else
                                    {
                                        throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                                    }
                                }
                                //Bild-Daten
                                if (page.ThumbFile != null && !string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
                                {
                                    row = ds.FILES.NewFILESRow();
                                    row.SYS_ID = page.ThumbFile.Data.SYS_ID;
                                    row.DOCUMENTSRow = doc;
                                    row.ART = (int)DOK_ART.THUMB;
                                    row.MD5 = page.ThumbFile.Data.MD5;
                                    row.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
                                    row.FILESIZE = page.ThumbFile.Data.FILESIZE;
                                    row.ERSTELLER = page.ThumbFile.Data.ERSTELLER;
                                    row.SEITENNR = page.Data.POS;
                                    fi = page.ThumbFile.GetFile(sExpSubFilesDir);
                                    sExtension = fi.Extension;
                                    sNewFilename = Guid.NewGuid().ToString("N").ToUpper();
                                    npath = Path.Combine(sExpSubFilesDir, sNewFilename + sExtension);
                                    fi.MoveTo(npath);
                                    if(fi!=null) 
                                    {
                                        row.DATEINAME = fi.FullName;
                                        lTempFiles.Add(fi.FullName);
                                        lFiles.Add(row);
                                    }
                                    else
                                    {
                                        bRes=false; 
                                        break;
                                    }
                                }
                                //Volltext
                                if (page.FullTextFile != null && !string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
                                {
                                    row = ds.FILES.NewFILESRow();
                                    row.SYS_ID = page.FullTextFile.Data.SYS_ID;
                                    row.DOCUMENTSRow = doc;
                                    row.ART = (int)DOK_ART.FULLTEXT;
                                    row.MD5 = page.FullTextFile.Data.MD5;
                                    row.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                                    row.FILESIZE = page.FullTextFile.Data.FILESIZE;
                                    row.ERSTELLER = page.FullTextFile.Data.ERSTELLER;
                                    row.SEITENNR = page.Data.POS;
                                    fi = page.FullTextFile.GetFile(sExpSubFilesDir);
                                    sExtension = fi.Extension;
                                    sNewFilename = Guid.NewGuid().ToString("N").ToUpper();
                                    npath = Path.Combine(sExpSubFilesDir, sNewFilename + sExtension);
                                    fi.MoveTo(npath);
                                    if(fi!=null) 
                                    {
                                        row.DATEINAME = fi.FullName;
                                        lTempFiles.Add(fi.FullName);
                                        lFiles.Add(row);
                                    }
                                    else 
                                    {
                                        bRes=false; 
                                        break;
                                    }
                                }
                                //Anno-Daten
                                if (page.AnnoFile != null && !string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
                                {
                                    row = ds.FILES.NewFILESRow();
                                    row.SYS_ID = page.AnnoFile.Data.SYS_ID;
                                    row.DOCUMENTSRow = doc;
                                    row.ART = (int)DOK_ART.ANNO;
                                    row.MD5 = page.AnnoFile.Data.MD5;
                                    row.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                                    row.FILESIZE = page.AnnoFile.Data.FILESIZE;
                                    row.ERSTELLER = page.AnnoFile.Data.ERSTELLER;
                                    row.SEITENNR = page.Data.POS;
                                    fi = page.AnnoFile.GetFile(sExpSubFilesDir);
                                    sExtension = fi.Extension;
                                    sNewFilename = Guid.NewGuid().ToString("N").ToUpper();
                                    npath = Path.Combine(sExpSubFilesDir, sNewFilename + sExtension);
                                    fi.MoveTo(npath);
                                    if(fi!=null) 
                                    {
                                        row.DATEINAME = fi.FullName;
                                        lTempFiles.Add(fi.FullName);
                                        lFiles.Add(row);
                                    }
                                    else 
                                    {
                                        bRes=false; 
                                        break;
                                    }
                                }
                                //Origins
                                if(_bExportWithOrigins)
                                {
                                    if(!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                    {
                                        CSysOrigin sysOrigin = new CSysOrigin(null);
                                        string origFile = sysOrigin.GetOriginFilePath(page.Data.ORGINAL);
                                        FileInfo fiOrigin = null;
                                        try
                                        {
                                            fiOrigin = new FileInfo(origFile);
                                        }
                                        catch(Exception exc)
                                        {
                                            bRes=false; 
                                            break;
                                        }
								
                                        row = ds.FILES.NewFILESRow();
                                        row.SYS_ID = Guid.NewGuid().ToString("N");
                                        row.DOCUMENTSRow = doc;
                                        row.ART = (int)DOK_ART.ORIG;
                                        row.MD5 = CHelpers.ComputeHash(fiOrigin.FullName);
                                        row.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                        row.FILESIZE = fiOrigin.Length;
                                        row.ERSTELLER = "SU";
                                        row.SEITENNR = page.Data.POS;
                                        sExtension = fiOrigin.Extension;
                                        sNewFilename = Guid.NewGuid().ToString("N").ToUpper();
                                        npath = Path.Combine(sExpOrigFilesDir, row.SYS_ID + sExtension);
                                        fiOrigin.MoveTo(npath);
                                        if(fiOrigin!=null) 
                                        {
                                            row.DATEINAME = fiOrigin.FullName;
                                            lTempFiles.Add(fiOrigin.FullName);
                                            lFiles.Add(row);
                                        }
                                        else 
                                        {
                                            bRes=false; 
                                            break;
                                        }

                                        sysOrigin.Clean();
                                    }
                                }
                            }
                        }
                        else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)
                        {
                            List<common_cs.PAGE_UNION> tiffPages = new List<common_cs.PAGE_UNION>();
                            string[] tiffFilePages = new string[Heftung.ItemCollection.Count];
                            for (int i = 0; i < Heftung.ItemCollection.Count; i++)
                            {
                                CPage page = Heftung.ItemCollection[i] as CPage;
                                common_cs.PAGE_UNION pageUnion = page.GetAs_PAGE_UNION();
                                tiffPages.Add(pageUnion);

                                FileInfo fiImage = page.DocFile.GetFile(_diTempDir.FullName);
                                if (fiImage != null)
                                {
                                    lTempFiles.Add(fiImage.FullName);
                                    tiffFilePages[i] = fiImage.FullName;

                                    if (_bExportWithOrigins)
                                    {
                                        if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                                        {
                                            CSysOrigin sysOrigin = new CSysOrigin(null);
                                            string origFile = sysOrigin.GetOriginFilePath(page.Data.ORGINAL);
                                            FileInfo fiOrigin = null;
                                            try
                                            {
                                                fiOrigin = new FileInfo(origFile);
                                            }
                                            catch (Exception exc)
                                            {
                                                bRes = false;
                                                break;
                                            }

                                            DsXMLExport6.FILESRow row = ds.FILES.NewFILESRow();
                                            row.SYS_ID = Guid.NewGuid().ToString("N");
                                            row.DOCUMENTSRow = doc;
                                            row.ART = (int)DOK_ART.ORIG;
                                            row.MD5 = CHelpers.ComputeHash(fiOrigin.FullName);
                                            row.ERSTELLT = page.DocFile.Data.ERSTELLT;
                                            row.FILESIZE = fiOrigin.Length;
                                            row.ERSTELLER = "SU";
                                            row.SEITENNR = page.Data.POS;

                                            string sExtension = fiOrigin.Extension;
                                            string sNewFilename = Guid.NewGuid().ToString("N").ToUpper();
                                            string npath = Path.Combine(sExpOrigFilesDir, row.SYS_ID + sExtension);
                                            fiOrigin.MoveTo(npath);

                                            if (fiOrigin != null)
                                            {
                                                row.DATEINAME = fiOrigin.FullName;
                                                lTempFiles.Add(fiOrigin.FullName);
                                                lFiles.Add(row);
                                            }
                                            else
                                            {
                                                bRes = false;
                                                break;
                                            }

                                            sysOrigin.Clean();
                                        }
                                    }
                                }
                                else
                                {
                                    bRes = false;
                                    break;
                                }
                            }

                            // Only runs when all pages were fetched. The user string (short name
                            // and full name in parentheses) is passed to the PDF creator twice.
                            if (bRes)
                            {
                                string filePath = string.Format("{0} ({1})", _UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName);

                                // GetTempFileName creates an empty file that the converter then
                                // overwrites. It is tracked in lTempFiles and deleted once its
                                // copy exists.
                                string tifFile = System.IO.Path.GetTempFileName();
                                lTempFiles.Add(tifFile);
                                bool bRet = false;
                                try
                                {
                                    string sExt = string.Empty;

                                    // PDF output runs OCR with the German language code and the
                                    // resources under DEF_BIN\Res\Data. It also passes the
                                    // document name and the parent folder name.
                                    if (_fileOutType == ExtDmsOutFileType.PDF)
                                    {
                                        string ocrExeDir = System.IO.Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
                                        bRet = common_cs.PDFHelper.CreateSearchablePDFfromTiff(
                                            tiffFilePages,
                                            tifFile,
                                            "deu",
                                            ocrExeDir,
                                            Heftung.Name,
                                            filePath,
                                            Heftung.Parent.Name,
                                            "",
                                            filePath,
                                            _UserContext.Data.SystemContext,
                                            null);
                                        sExt = "PDF";
                                    }
                                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                    {
                                        // Multi-TIFF output counts as successful only when the
                                        // conversion returns GdPictureStatus.OK.
                                        GdPicture.GdPictureStatus tiffStatus = common_cs.ImageHelper.ConvertToMultiTiff(tiffFilePages, tifFile);
                                        bRet = (tiffStatus == GdPicture.GdPictureStatus.OK);
                                        sExt = "TIF";
                                    }

                                    if (bRet)
                                    {
                                        // The finished container is copied into Exportfiles under
                                        // a lowercase GUID with the PDF or TIF extension, and the
                                        // temp file is then deleted. It is not added to
                                        // lTempFiles.
                                        string sFilename = Guid.NewGuid().ToString("N");
                                        string tmpFile = System.IO.Path.Combine(sExpSubFilesDir, sFilename + "." + sExt);
                                        System.IO.File.Copy(tifFile, tmpFile, true);
                                        try
                                        {
                                            System.IO.File.Delete(tifFile);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        FileInfo fiTiff = new FileInfo(tmpFile);
                                        if (fiTiff != null)
                                        {
                                            //Einzelne TIFF-Files löschen
                                            foreach(String tiffFile in tiffFilePages)
                                            {
                                                if(System.IO.File.Exists(tiffFile))
                                                {
                                                    try
                                                    {
                                                        System.IO.File.Delete(tiffFile );
                                                    }
                                                    catch(Exception exc)
                                                    {
                                                    }
                                                }
                                            }

                                            // The container gets a single DOC row with SEITENNR 1.
                                            // Its MD5, time and size are read from the copied
                                            // file, not from the page data.
                                            DsXMLExport6.FILESRow row = ds.FILES.NewFILESRow();
                                            row.SYS_ID = sFilename;
                                            row.DOCUMENTSRow = doc;
                                            row.ART = (int)DOK_ART.DOC;
                                            row.MD5 = CHelpers.ComputeHash(fiTiff.FullName);
                                            row.ERSTELLT = fiTiff.LastWriteTime;
                                            row.FILESIZE = fiTiff.Length;
                                            row.ERSTELLER = _UserContext.Data.StrKuerzel;
                                            row.SEITENNR = 1;
                                            row.DATEINAME = fiTiff.FullName;
                                            lFiles.Add(row);
                                        }
                                        else
                                            bRet = false;
                                    }
                                }
                                catch (Exception exc)
                                {
                                    // In container mode a conversion error is shown to the user in
                                    // a message box as well as failing the document.
                                    System.Windows.Forms.MessageBox.Show(exc.Message);
                                    bRet = false;
                                }

                                bRes = bRet;
                            }


                            //Annotated und Branded Seite 1 (zusätzlich zu Originaldokumentenformat (siehe Code drüber)
                            if (bRes && _bExportWithAnnoBranding)
                            {
                                CONTAINER_FILE_FORMAT? outFileFormat = null;

                                try
                                {
                                    string sFilename = Guid.NewGuid().ToString("N").ToUpper();
                                    string sTmpFile = System.IO.Path.Combine(sExpSubFilesDir, sFilename);

                                    if (_fileOutType == ExtDmsOutFileType.PDF)
                                    {
                                        outFileFormat = CONTAINER_FILE_FORMAT.PDF;
                                        sTmpFile = Path.ChangeExtension(sTmpFile, "PDF");
                                    }
                                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                                    {
                                        outFileFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
                                        sTmpFile = Path.ChangeExtension(sTmpFile, "TIF");
                                    }

                                    if (outFileFormat.HasValue)
                                    {
                                        EXPORT_FILE_INFO fileInfo;
                                        if (CreateViewExportFile(tiffPages.ToArray(), DOK_ART.DOC_ANN_BRANDING_VIEW, sTmpDir, sTmpFile, _UserContext, outFileFormat.Value, out fileInfo))
                                        {
                                            DsXMLExport6.FILESRow row = ds.FILES.NewFILESRow();
                                            row.SYS_ID = sFilename;
                                            row.DOCUMENTSRow = doc;
                                            row.ART = (int)fileInfo.ART;
                                            row.MD5 = fileInfo.MD5;
                                            row.ERSTELLT = fileInfo.ERSTELLT;
                                            row.FILESIZE = fileInfo.FILESIZE;
                                            row.ERSTELLER = _UserContext.Data.StrKuerzel;
                                            row.SEITENNR = 1;
                                            row.DATEINAME = sTmpFile;
                                            lTempFiles.Add(sTmpFile);
                                            lFiles.Add(row);
                                        }
                                        else
                                        {
                                            throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    _sLastErrorMessage += string.Format("{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}", Heftung.Guid, Environment.NewLine, exc.Message);
                                    bRes = false;
                                }
                            }
                        }
                        else
                            bRes=false;

                        //Temp-Verz. des UIDs löschen
                        try
                        {
                            // The per-document temp directory is deleted recursively; a failure is
                            // only recorded in the message.
                            System.IO.Directory.Delete(sTmpDir, true);
                        }
                        catch (Exception exc)
                        {
                            _sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", sTmpDir, Environment.NewLine, exc.Message);
                        }
                    }
					/********************************************/
					//DMS Historie lesen
					/********************************************/
					var history = GetDMS_AnmerkungenByDocUid(doc.HEFT_ID, _SystemContext, conn);
					if(history.Error==null)
					{
						doc.DMS_HISTORY=history.Result;
					}
				}
			}
			catch (Exception exc)
			{
				_sLastErrorMessage+=exc.Message;
				bRes=false;
			}
			finally 
			{ 
				if (conn != null)
				{
					conn.Close();
					conn.Dispose();
				}
			}
			
			// The document row is added before its child rows; the children already point to it
			// through their DOCUMENTSRow reference.
			if(bRes)
			{
                //Heftung und Index nur hinzufügen, wenn bisher kein Fehler aufgetreten ist!
				ds.DOCUMENTS.AddDOCUMENTSRow(doc);

                if (bIsRe)
                {
                    ds.Main.AddMainRow(main);

                    foreach (DsXMLExport6.SplitRow split in lSplits)
                    {
                        ds.Split.AddSplitRow(split);
                    }

                    // Accounts are added once per office, business number and account number
                    // across the whole export. Subaccounts are written only together with a newly
                    // added account. Subaccounts remembered for an account already in the table
                    // from an earlier document are not added.
                    foreach (Dralalio.UACommonUD.Konten.CSachkonto kto in lSachKonten)
                    {
                        DsXMLExport6.KONTENRow kRow = ds.KONTEN.NewKONTENRow();
                        kRow.KANZLEI = kto.Kanzlei;
                        kRow.BETRIEBNR = kto.BetriebsNr;
                        kRow.NR = kto.Nr;
                        kRow.BESCHREIBUNG = kto.StrBeschreibung;
                        kRow.KST = kto.KST;
                        kRow.KTR = kto.KTR;
                        // The filter is built from numeric values, so it works as long as these
                        // three columns hold numbers.
                        System.Data.DataRow[] rows = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", kRow.KANZLEI, kRow.BETRIEBNR, kRow.NR));
                        if (rows.Length == 0)
                        {
                            ds.KONTEN.AddKONTENRow(kRow);
                            if (kto.Unterkonten != null && kto.Unterkonten.Length > 0)
                            {
                                foreach (var uk in kto.Unterkonten)
                                {
                                    DsXMLExport6.UNTERKONTENRow ukRow = ds.UNTERKONTEN.NewUNTERKONTENRow();
                                    ukRow.KONTENRowParent = kRow;
                                    ukRow.KANZLEI = uk.KANZLEI;
                                    ukRow.BETRIEBNR = uk.BETRIEBNR;
                                    ukRow.SK_NR = uk.SK_NR;
                                    ukRow.UKNR = uk.UKNR;
                                    ukRow.BESCHREIBUNG = uk.BEZEICHNUNG;
                                    ds.UNTERKONTEN.AddUNTERKONTENRow(ukRow);
                                }
                            }
                        }
                    }

                    foreach (DsXMLExport6.PERSONENKONTENRow pRow in lPKonten)
                    {
                        // Person accounts are deduplicated by office, business number, number and
                        // SA, so the same supplier under a different SA gets its own row.
                        System.Data.DataRow[] rows = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", pRow.KANZLEI, pRow.BETRIEBNR, pRow.NR, pRow.SA));
                        if (rows.Length == 0)
                            ds.PERSONENKONTEN.AddPERSONENKONTENRow(pRow);
                    }
                }

                // Plain and valued goods-receipt rows go into the same table; nothing in the row
                // itself shows which source it came from.
                foreach (DsXMLExport6.WARENEINGANGRow pRow in lWarenEingang)
                {
                    ds.WARENEINGANG.AddWARENEINGANGRow(pRow);
                }

                foreach (DsXMLExport6.WARENEINGANGRow pRow in lgewerteterWarenEingang)
                {
                    ds.WARENEINGANG.AddWARENEINGANGRow(pRow);
                }

				foreach(DsXMLExport6.INDEXRow row in lIndex)
				{
					ds.INDEX.AddINDEXRow(row);
				}

				foreach(DsXMLExport6.FILESRow row in lFiles)
				{
					ds.FILES.AddFILESRow(row);
				}

                if (_bSetDocState)
                {
				    DocState state = new DocState();
				    // NONE is first turned into NOT_EXPORTED so that the flag below is combined
				    // with a defined base state.
				    if(Heftung.ExportStatus==ExportingState.NONE)
					    Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

                    // Fibu mode adds FIBU_EXPORTED and stores the date in "FIBU-Export am". DMS
                    // mode adds DMS_EXPORTED, stores "DMS-Export am" and also locks the document
                    // against editing. The date is written as year-month-day, and the index is
                    // saved before the state is assigned.
                    if (_ignoreSignallightStateOnXMLExport)
                    {
                        state.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;
                        docIndex.SetIndexField("FIBU-Export am", System.DateTime.Now.ToString("yyyy-MM-dd"));
                    }
                    else
                    {
                        state.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                        docIndex.SetIndexField("DMS-Export am", System.DateTime.Now.ToString("yyyy-MM-dd"));
                        state.EditingState = EditingState.LOCKED;
                    }
                    docIndex.SaveToDB(_SystemContext);
                    Heftung.DocumentState = state;
                }

                // Only committed documents are listed, so Close's rollback touches exactly the
                // documents that ended up in the dataset.
                _lExportedDocs.Add(Heftung);
			}
			else
			{
				//bei Fehler: alle temporären Dateien wieder löschen
				foreach(string sFile in lTempFiles)
				{
					if(System.IO.File.Exists(sFile))
					{
						try
						{
							System.IO.File.Delete(sFile);
						}
						catch(Exception exc)
						{
						}
					}
				}
			}
			
			// Outside a folder export, every document is closed at once. It gets its own XML file,
			// and the next call opens a new one with the next free name. A failed Close turns the
			// result into false.
			if(!bIsFolderEntry)
			{
			bIsOpen = false;
			if(!Close()) 
			{
				bRes=false;
			}
			}

			// Only successful documents are counted; skipped documents returned earlier and are
			// not counted either way.
			if(bRes)nExportedDocCounter++;
			return bRes;
		}

        /// <summary>
        /// Builds detached PERSONENKONTEN rows for the supplier account number by querying it with
        /// type arguments 2, 1 and 0. Rows follow that order and are added only for lookups that
        /// succeeded. Every row's NR is the requested number, not the one returned. The caller adds
        /// the rows and removes duplicates.
        /// </summary>
        private DsXMLExport6.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport6 ds, long nLiefKontoNr)
		{
            
            var newKtos = new List<DsXMLExport6.PERSONENKONTENRow>();

            List<Dralalio.UACommonUD.Konten.CPersonenkonto> konten = new List<UACommonUD.Konten.CPersonenkonto>();

			Dralalio.UACommonUD.Konten.CPersonenkonto personenKontoLieferant		= null;
			Dralalio.UACommonUD.Konten.CPersonenkonto personenKontoHauptbuch		= null;
			Dralalio.UACommonUD.Konten.CPersonenkonto personenKontonEingangsrechnung = null;

            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
				// A failed open is swallowed; the lookups below then run on the unopened
				// connection, and any exception they raise leaves that account null.
				try
				{
					conn.Open();
				}
				catch
				{
					personenKontoLieferant=null;
					personenKontoHauptbuch=null;
					personenKontonEingangsrechnung=null;
				}

				try
				{
					UAManagement.Fibu.PersonenKontoInfo pkInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
						(int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 2, conn, false);

					personenKontoLieferant			= Dralalio.UACommonUD.Konten.CKonten.ToPersonenKontoInfo(pkInfo, conn);
				}
				catch
				{
					personenKontoLieferant			= null;
				}

				try
				{
					UAManagement.Fibu.PersonenKontoInfo pkInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
						(int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 1, conn, false);

					personenKontoHauptbuch			= Dralalio.UACommonUD.Konten.CKonten.ToPersonenKontoInfo(pkInfo, conn);
				}
				catch
				{
					personenKontoHauptbuch			= null;
				}

				try
				{
					UAManagement.Fibu.PersonenKontoInfo pkInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
						(int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 0, conn, false);
					personenKontonEingangsrechnung	= Dralalio.UACommonUD.Konten.CKonten.ToPersonenKontoInfo(pkInfo, conn);
				}
				catch
				{
					personenKontonEingangsrechnung	= null;
				}
			}
						
			if(personenKontoLieferant!=null)				konten.Add(personenKontoLieferant);
			if(personenKontoHauptbuch!=null)				konten.Add(personenKontoHauptbuch);
			if(personenKontonEingangsrechnung!=null)		konten.Add(personenKontonEingangsrechnung);

			foreach(Dralalio.UACommonUD.Konten.CPersonenkonto kto in konten)
			{
				DsXMLExport6.PERSONENKONTENRow pkRow = ds.PERSONENKONTEN.NewPERSONENKONTENRow();
				pkRow.KANZLEI				= kto.Kanzlei;
				pkRow.BETRIEBNR				= kto.BetriebsNr;
				pkRow.NR					= nLiefKontoNr;
				pkRow.SA					= (int)kto.SA;
				pkRow.BEZEICHNUNG			= kto.Bezeichung;
				pkRow.U_ST_ID				= kto.U_ST_ID;
				pkRow.STEUERNR				= kto.STEUERNR;
				pkRow.KOSTMENGE				= kto.KOST_WERT;
				pkRow.NZT					= kto.NZT;
				pkRow.ZKZ					= kto.ZKZ;
				pkRow.SP					= kto.SP;
				pkRow.ST					= kto.ST;
				pkRow.MKZ					= kto.MKZ;
				pkRow.BANKKONTO				= kto.BANKKONTO;
				pkRow.BLZ					= kto.BLZ;
				pkRow.BANKKONTO2			= kto.BANKKONTO2;
				pkRow.BLZ2					= kto.BLZ2;
				pkRow.IBAN					= kto.IBAN;
				pkRow.IBAN2					= kto.IBAN2;
            	
				pkRow.STRASSE				= kto.Kontakt.Strasse;
				// A postal code that is not a whole number is written as 0.
				int plz=0;
				Int32.TryParse(kto.Kontakt.PLZ_AN, out plz);
				pkRow.PLZ					= plz;
				pkRow.ORT					= kto.Kontakt.Ort;
				pkRow.POSTFACH				= kto.Kontakt.Postfach;
				pkRow.LAND					= kto.Kontakt.Land;
				pkRow.TEL1					= kto.Kontakt.Tel1;
				pkRow.TEL2					= kto.Kontakt.Tel2;
				pkRow.FAX					= kto.Kontakt.Fax;
				pkRow.EMAIL					= kto.Kontakt.EMail;
				pkRow.KUNDENNR				= kto.KundenNr;
				pkRow.FIRMENBEZ				= kto.FirmenBez;
				pkRow.MND_NAME				= kto.MND_NAME;
				pkRow.MND_STRASSE			= kto.MND_STRASSE;
				pkRow.MND_PLZ				= CHelpFunctions.CovertStrPLZ(kto.MND_PLZ_AN);
				pkRow.MND_ORT				= kto.MND_ORT;
				pkRow.MND_POSTFACH			= kto.MND_POSTFACH;
				pkRow.MND_13B				= kto.MND_13B;
				pkRow.MND_RNR_MUSTER		= kto.MND_RNR_MUSTER;
				pkRow.MND_EU				= kto.MND_EU;
				pkRow.BIC1					= kto.BIC1;
				pkRow.BIC2					= kto.BIC2;
				//Std-Kostenstelle
				if(kto.StandardKontierung!=null)
				{
					pkRow.KOST_1			= kto.StandardKontierung.Kost_1;
					pkRow.KOST_2			= kto.StandardKontierung.Kost_2;
				}
            
				newKtos.Add(pkRow);
			}
                	
			return newKtos.ToArray();
		}


        /// <summary>
        /// Adds a general-ledger account to the list, at most once per number, office and business
        /// number. It keeps only the subaccounts actually used. Example: account 4400 with
        /// subaccount 1, then 4400 with subaccount 2, gives one entry carrying subaccounts 1 and 2.
        /// Numbers of zero or below, and accounts whose lookup fails, are skipped.
        /// </summary>
        private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<Dralalio.UACommonUD.Konten.CSachkonto> lSachKonten)
        {
            if (nKontoNr <= 0)
                return;

            Dralalio.UACommonUD.Konten.CSachkonto sk = null;
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    // A failed open is swallowed; the lookup then throws, and its catch leaves sk
                    // null, so nothing is remembered.
                    conn.Open();
                }
                catch
                {
                }

                try
                {
                    UAManagement.Fibu.SachKontoInfo skInfo = UAManagement.Fibu.SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, 
                        (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, conn);

                    // The lookup result is copied into a CSachkonto together with all of its
                    // subaccounts; the list below receives a further copy.
                    sk = new Dralalio.UACommonUD.Konten.CSachkonto()
                    {
                        Nr = skInfo.NR, 
                        MandNr = skInfo.MANDNR, 
                        Kanzlei = skInfo.KANZLEI, 
                        BetriebsNr = skInfo.BETRIEBNR, 
                        Fibu = skInfo.FIBU, 
                        KST = skInfo.KST, 
                        KTR = skInfo.KTR, 
                        StrBeschreibung = skInfo.BEZEICHNUNG
                    };

                    if (skInfo.Unterkonten != null && skInfo.Unterkonten.Length > 0)
                    {
                        sk.Unterkonten = skInfo.Unterkonten.ToArray();
                    }
                    
                }
                catch
                {
                }
            }

			if(sk != null)
			{
				Dralalio.UACommonUD.Konten.CSachkonto sachKonto = (lSachKonten.FirstOrDefault(f => f.Nr == sk.Nr && f.Kanzlei == sk.Kanzlei && f.BetriebsNr == sk.BetriebsNr));
                if (sachKonto == null)
                {
                    Dralalio.UACommonUD.Konten.CSachkonto skMem = new Dralalio.UACommonUD.Konten.CSachkonto()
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

                    // A subaccount number of -1 means none; then only the account itself is
                    // remembered. A number the account does not have is ignored the same way.
                    if (nUnterKonto != -1 && sk.Unterkonten != null && sk.Unterkonten.Length > 0)
                    {
                        var uk = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                        if (uk != null)
                        {
                            UAManagement.Fibu.UKNRInfo memUk = new UAManagement.Fibu.UKNRInfo()
                            {
                                MANDNR = uk.MANDNR, 
                                KANZLEI = uk.KANZLEI, 
                                BETRIEBNR = uk.BETRIEBNR, 
                                FIBU = uk.FIBU, 
                                SK_NR = uk.SK_NR, 
                                UKNR = uk.UKNR, 
                                BEZEICHNUNG = uk.BEZEICHNUNG
                            };
                            skMem.Unterkonten = new UAManagement.Fibu.UKNRInfo[] { memUk};
                        }
                    }
                    lSachKonten.Add(skMem);
                }
                else
                {
                    if (nUnterKonto != -1 && sk.Unterkonten != null && sk.Unterkonten.Length > 0)
                    {
                        var uk = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                        if (uk != null)
                        {
                            // An existing entry gets the subaccount appended only if that number
                            // is not yet in its list, so repeated bookings on the same subaccount
                            // add nothing.
                            if (sachKonto.Unterkonten != null && sachKonto.Unterkonten.Length > 0)
                            {
                                var kt = sachKonto.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                                if (kt == null)
                                {
                                    var ktList = sachKonto.Unterkonten.ToList();
                                    UAManagement.Fibu.UKNRInfo memUk = new UAManagement.Fibu.UKNRInfo()
                                    {
                                        MANDNR = uk.MANDNR, 
                                        KANZLEI = uk.KANZLEI, 
                                        BETRIEBNR = uk.BETRIEBNR, 
                                        FIBU = uk.FIBU, 
                                        SK_NR = uk.SK_NR, 
                                        UKNR = uk.UKNR, 
                                        BEZEICHNUNG = uk.BEZEICHNUNG
                                    };
                                    ktList.Add(uk);
                                    sachKonto.Unterkonten = ktList.ToArray();
                                }
                            }
                            else 
                            {
                                var ktList = sachKonto.Unterkonten.ToList();
                                UAManagement.Fibu.UKNRInfo memUk = new UAManagement.Fibu.UKNRInfo()
                                {
                                    MANDNR = uk.MANDNR, 
                                    KANZLEI = uk.KANZLEI, 
                                    BETRIEBNR = uk.BETRIEBNR, 
                                    FIBU = uk.FIBU, 
                                    SK_NR = uk.SK_NR, 
                                    UKNR = uk.UKNR, 
                                    BEZEICHNUNG = uk.BEZEICHNUNG
                                };
                                // An existing entry without subaccounts gets an array holding just
                                // the requested one.
                                sachKonto.Unterkonten = new UAManagement.Fibu.UKNRInfo[] { memUk};
                            }
                        }
                    }
                }
			}
        }


		/// <summary>
		/// Reports exported versus planned documents. Only the first counter is changed in this
		/// class (in ExpDocument); the second is read as it stands.
		/// </summary>
		public string GetReport()
		{			
			return string.Format("Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter.ToString(), nToExpotedDocCounter.ToString());
		}


        /// <summary>
        /// Renders one page into a single file of the given format. Documents and thumbnails are
        /// converted from their own file; the branded view combines the document file with its
        /// annotation file. Any other kind returns false and leaves an empty file info. On success
        /// the info is built from the written output file.
        /// </summary>
        private bool CreateViewExportFile(
            common_cs.PAGE_UNION page, 
            UAManagement.DOK_ART docArt,
            string outFileName,
            SINGLE_FILE_FORMAT outFileFormat,
            out EXPORT_FILE_INFO outFileInfo,
            Dralalio.Context.CSystemContext sysContext)
        {
            bool bRes = false;
            outFileInfo = new EXPORT_FILE_INFO();

            bool bAnno = false;
            string file = "", annoFile = "";

            switch (docArt)
            {
                case UAManagement.DOK_ART.DOC:
                case UAManagement.DOK_ART.DOC_INTERN:
                    file = page.fDocFile.strPath;
                    break;
                case UAManagement.DOK_ART.THUMB:
                case UAManagement.DOK_ART.THUMB_INTERN:
                    file = page.fThumbFile.strPath;
                    break;
                case UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW:
                    file = page.fDocFile.strPath;
                    annoFile = page.fAnnoFile.strPath;
                    bAnno = true;
                    break;
                default:
                    return false;
            }

            outFileInfo = new EXPORT_FILE_INFO();
            // The assignment inside the condition keeps the converter's result as the return
            // value, so the info is filled only when the conversion succeeded.
            if (bRes = ImageHelperAnnoSupport.Convert(file, annoFile, outFileName, bAnno, outFileFormat, sysContext))
                outFileInfo = BuildExportFileInfo(outFileName, docArt); 

            return bRes;
       }


        /// <summary>
        /// Renders several pages into one container file, using the given temp path for the
        /// conversion. Plain document kinds convert without annotations and the branded view with
        /// them; any other kind returns false. On success the file info is built from the output
        /// file.
        /// </summary>
        private bool CreateViewExportFile(
            common_cs.PAGE_UNION[] pages,
            UAManagement.DOK_ART docArt,
            string sTmpPath,
            string outFileName,
            Dralalio.Context.CUserContext userContext,
            CONTAINER_FILE_FORMAT outFileFormat,
            out EXPORT_FILE_INFO outFileInfo)
        {
            bool bRes = false;
            outFileInfo = new EXPORT_FILE_INFO();

            bool bAnno = false;
            switch (docArt)
            {
                case UAManagement.DOK_ART.DOC:
                case UAManagement.DOK_ART.DOC_INTERN:
                    break;
                case UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW:
                    bAnno = true;
                    break;
                default:
                    return false;
            }

            outFileInfo = new EXPORT_FILE_INFO();
            if (bRes = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, bAnno, outFileFormat, userContext))
                outFileInfo = BuildExportFileInfo(outFileName, docArt);

            return bRes;
        }

	}
}
