/*
 * Builds an XML export (DataSet DsXMLExport11, written with its schema) of captured document
 * folders (Heftungen) and their page files for the Mandant and user in the supplied contexts.
 * ExpDocument opens the target lazily through Open. Open creates the export directory, a uniquely
 * numbered Export.xml, a lock file, and the Mandant and Bearbeiter rows. For each document,
 * ExpDocument then stages index, booking, goods-receipt, cost-split and file rows and commits them
 * only when nothing failed. Close writes the DataSet, undoes the document state changes if writing
 * fails, and removes the lock file and temporary directory. Linked archive documents are appended
 * by ExportChainDokuments, and account rows come from GetLieferantenRows and MerkeSachKonto with
 * duplicates filtered out before they are added.
 */
using System;
using System.Collections.Generic;
using Dralalio.DB;
using Dralalio.Common;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data;
using System.IO;
using common_cs;
using System.Drawing.Imaging;
using System.Xml;
using Dralalio.UACommonUD.Konten;
using System.Management;

using UAManagement.Fibu;
using UAManagement.Wawi;
using UAManagement.Helpers;
using Dralalio.UACommon.Kostenstellenaufteilung;
using System.Runtime;
using Dralalio.Context;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Viewer;
using Dralalio.UACommon;
using System.Linq;
using System.Text;
using UAManagement.Logging;

namespace Dralalio.UACommonUD
{
  /// <summary>
  /// Holds per-run state across calls: the DataSet in the base field _Data, the open XML and lock
  /// streams, the list of committed documents, and the SBA archivar override. Instance members are
  /// shared without locking between Open, ExpDocument and Close.
  /// </summary>
  public class CExportXMLAllV11 : CExportDS, IExportXml
  {
    /// <summary>
    /// Prefix of every log line written here. Each log call is guarded by LOG_ARC_EXPORT, so with
    /// that switch off nothing below is logged.
    /// </summary>
    private string sMsgKlassenName = "CExportXMLAllV11";
    /// <summary>
    /// Picks one of two export modes. When true, the green signal-light requirement is dropped and
    /// committed documents get the FIBU_EXPORTED flag and a "FIBU-Export am" index date. When
    /// false, only green documents pass, and they get DMS_EXPORTED, a "DMS-Export am" date and a
    /// locked editing state. Close reads the same flag to decide which flag and date to undo.
    /// </summary>
    private bool _ignoreSignallightStateOnXMLExport = false; // Signalwert wird nicht berücksichtigt

    public bool IgnoreSignallightStateOnXMLExport
    {
      get { return _ignoreSignallightStateOnXMLExport; }
      set { _ignoreSignallightStateOnXMLExport = value; }
    }
    /// <summary>
    /// Only ExportChainDokuments reads this flag; it passes it to the CapIndexCollection loader for
    /// linked archive documents.
    /// </summary>
    protected bool _bExportWithBuWk = true;     // soll das Bu-Wk Teil auch exportiert werden
    public bool ExportWithBuWk
    {
      get { return _bExportWithBuWk; }
      set { _bExportWithBuWk = value; }
    }
    /// <summary>
    /// Only ExportChainDokuments reads this flag; it passes it to the CapIndexCollection loader
    /// together with the Bu-Wk flag.
    /// </summary>
    protected bool _bExportWithWareneingang = true;     // soll der Wareneingang zur Bewegung exportiert werden
    public bool ExportWithWareneingang
    {
      get { return _bExportWithWareneingang; }
      set { _bExportWithWareneingang = value; }
    }
    /// <summary>
    /// When true, pages with a non-blank ORGINAL value also export that original file as an ART 8
    /// row under Exportfiles\Origins. ExpDocument turns this off whenever _modul is Archiv.
    /// </summary>
    protected bool _bExportWithOrigins = false;
    public bool ExportWithOrigins
    {
      get { return _bExportWithOrigins; }
      set { _bExportWithOrigins = value; }
    }
    /// <summary>
    /// Checked after a document has been committed. Only then, and only if the document has a
    /// chain, are its linked archive documents appended through DoExportChainDokuments.
    /// </summary>
    protected bool _bExportWithChainedDocs = true;
    public bool ExportWithChainedDocs
    {
      get { return _bExportWithChainedDocs; }
      set { _bExportWithChainedDocs = value; }
    }

    /// <summary>
    /// When true, pages also get a render with the annotations burned in. In DEFAULT output this is
    /// a TIF per picture page (ART 6); in MULTI_TIFF or PDF output it is one extra container file.
    /// ExpDocument turns this off for the Archiv module.
    /// </summary>
    protected bool _bExportWithAnnoBranding = false;
    public bool ExportWithAnnoBranding
    {
      get { return _bExportWithAnnoBranding; }
      set { _bExportWithAnnoBranding = value; }
    }
    /// <summary>
    /// Exposes the base class field _ExportDir. Open rejects an empty value or the literal c:\ and
    /// replaces the value with the CleanPath result, so reading this property after Open returns
    /// the cleaned path.
    /// </summary>
    public string ExportDir
    {
      get { return _ExportDir; }
      set { _ExportDir = value; }
    }
    /// <summary>
    /// Chosen by Open. It is Export.xml in the export directory, or Export_NNNN.xml when that name
    /// is taken.
    /// </summary>
    protected string _ExportXmlFileName = "";
    public string ExportXmlFileName
    {
      get { return _ExportXmlFileName; }
    }
    /// <summary>
    /// May be null. It is forwarded to the account helpers, and in Open it decides whether an
    /// unknown Mandant still gets a placeholder Mandant row.
    /// </summary>
    protected IExternFibu _externFibu = null;
    private bool _bOnlyXML = false;
    /// <summary>
    /// Hides the base member with the same name. When true, ExpDocument writes no page files and
    /// ExportChainDokuments neither creates a temp folder nor fetches archive files, so the XML
    /// carries index and booking data only.
    /// </summary>
    public new bool OnlyXML
    {
      get { return _bOnlyXML; }
      set { _bOnlyXML = value; }
    }
    /// <summary>
    /// When true, ExpDocument returns early for documents already flagged DMS_EXPORTED or
    /// DMS_FIBU_EXPORTED. Each committed document gets its new export state and export-date index
    /// field saved.
    /// </summary>
    protected bool _bSetDocState = true;
    public bool SetDocState
    {
      get { return _bSetDocState; }
      set { _bSetDocState = value; }
    }
    /// <summary>
    /// Selects the page layout. DEFAULT writes each page file as its own row. MULTI_TIFF and PDF
    /// merge all pages into one file with SEITENNR 1. Any other value makes ExpDocument reject the
    /// document.
    /// </summary>
    protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;
    protected CSystemContext _SystemContext = null;
    private CMandantContext _MandantenContext = null;
    private CUserContext _UserContext = null;
    /// <summary>
    /// Documents committed since the last Open. Close walks this list to reverse their export state
    /// and remove the export-date index when writing the XML throws.
    /// </summary>
    protected List<CCapUDDocument> _lExportedDocs = null;    // Merker für Heftungen die exportiert werden
    /// <summary>
    /// Filled once in the constructor. Open sets _bExpFileCountExceeds when the export directory
    /// holds more *.xml files than this number.
    /// </summary>
    private int _nExpFileCountExceedLim = 0;
    /// <summary>
    /// Created on first use in ExportChainDokuments with the current user context. Close sets it
    /// back to null, so the next run creates a new one.
    /// </summary>
    private Dralalio.Common.Archive _arc = null;
    /// <summary>
    /// Marks an unset date. Booking dates equal to 1 January 1900 are not copied into Main rows and
    /// stay unassigned there.
    /// </summary>
    private DateTime defDateTime = new DateTime(1900, 1, 1);
    /// <summary>
    /// Subfolder of the export directory that receives every page, thumbnail, full-text, annotation
    /// and merged file, e.g. &lt;ExportDir&gt;\Exportfiles.
    /// </summary>
    string _strExpFilesDirName = @"Exportfiles";
    /// <summary>
    /// Per-user temporary directory from GetUIDTempDir, used for page files in MULTI_TIFF and PDF
    /// output. Close removes it with DirectoryInfo.Delete() without recursion, which throws if
    /// anything is left. That failure makes Close return false.
    /// </summary>
    protected DirectoryInfo _diTempDir = null;
    /// <summary>
    /// Reset at the start of each Open and set only by the file-count check. An export over the
    /// limit still goes ahead; callers read ExpFileCountExceeds.
    /// </summary>
    private bool _bExpFileCountExceeds = false;
    /// <summary>
    /// Created empty in Open and kept open through all ExpDocument calls. It receives data only in
    /// Close.
    /// </summary>
    private FileStream _fsExporXml = null;
    /// <summary>
    /// Opened with FileOptions.DeleteOnClose, so the .lock file beside the XML disappears as soon
    /// as this stream is closed, whether in Close or in an Open failure path.
    /// </summary>
    private FileStream _fsLockFile = null;
    /// <summary>
    /// When Archiv, ExpDocument forces DEFAULT output and clears the originals and branding flags
    /// before each document.
    /// </summary>
    internal UniarchModul _modul = UniarchModul.Backup;
    /// <summary>
    /// Set in ExpDocument when a document's SBA_ARCHIVAR index names a user other than the current
    /// one. From then on, every later document uses that user as creator, and Close writes it into
    /// the Bearbeiter row.
    /// </summary>
    private bool _bHasSBA_Archivar = false;
    private string _sSBA_ArchivarKuerzel = null;
    private string _sSBA_ArchivarName = null;

    

    /// <summary>
    /// Only stores contexts and flags and hands sDir to the base constructor. No directory, file or
    /// database work happens here; that waits for the first Open.
    /// </summary>
    public CExportXMLAllV11(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, bool bOnlyXML, bool bSetDocState) : base(sDir)
    {
      _SystemContext = systemContext;
      _MandantenContext = mandantenContext;
      _UserContext = userContext;
      _externFibu = extFibu;
      _bOnlyXML = bOnlyXML;
      _bSetDocState = bSetDocState;

      // The file-count limit is read once per instance, so a changed system setting only applies
      // to exports built afterwards.
      CExportDS.GetExpFileCountExceedLim(systemContext, out _nExpFileCountExceedLim);

      // Logs the effective settings. The originals, branding and output-format values shown come
      // from the system context, not from this instance's own fields.
      if(_SystemContext.Data.LOG_ARC_EXPORT)
        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, 
          string.Format("{0} Constructor {1}\tExternFibu: {2}\n\tOnlyXML: {3}\n\tSetDocState: {4}\n\tExportWithOrigins: {5}\n\tExportWithAnnoBranding: {6}\n\tExtDmsUDOutFileFormat: {7}", 
          sMsgKlassenName, Environment.NewLine, _externFibu!=null?_externFibu.GetType().ToString():"keine", bOnlyXML, bSetDocState, _SystemContext.Data.ExtDMSExportWithOrigins, _SystemContext.Data.ExtDmsExportWithAnnoBranding, _SystemContext.Data.ExtDmsUDOutFileFormat));
    }

    /// <summary>
    /// Result of the last Open's file-count check; false if that check could not list the
    /// directory.
    /// </summary>
    public bool ExpFileCountExceeds
    {
      get { return _bExpFileCountExceeds; }
    }

    /// <summary>
    /// Prepares one export file. It creates the export and temp directories, picks a free XML name,
    /// creates the lock and XML files, checks the file count, and fills the Mandant and Bearbeiter
    /// tables. It returns false on any hard failure, with _sLastErrorMessage set for the file and
    /// table steps. ExpDocument calls it lazily when bIsOpen is false.
    /// </summary>
    protected override bool Open()
    {
      // A new list per Open, so Close only rolls back documents of the file it is closing.
      _lExportedDocs = new List<CCapUDDocument>();
      if (_SystemContext.Data.LOG_ARC_EXPORT)
        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName+"::Open");

      _Data = new DsXMLExport11();
      if (_Data == null)
      {
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " (_Data) == null - [return false]");
        return false;
      }

      // Checked before CleanPath runs, so an empty path or the literal c:\ aborts before any
      // directory is touched.
      if (string.IsNullOrEmpty(_ExportDir) || _ExportDir == @"c:\")
      {
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, sMsgKlassenName + @" (_ExportDir leer oder null) oder c:\  - [return false]");
        return false;
      }

      // From here on all paths, including the XML, lock and Exportfiles paths, are built from the
      // cleaned value.
      _ExportDir = CHelpers.CleanPath(_ExportDir);

      if (_SystemContext.Data.LOG_ARC_EXPORT)
        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " erstelle Export-Verzeichnis: " + _ExportDir);
      // erstelle Export-Verz
      DirectoryInfo di = new DirectoryInfo(_ExportDir);
      // A missing export directory is created. When creation throws, Open returns false without
      // setting _sLastErrorMessage.
      if (!di.Exists)
      {
        try
        {
          di.Create();
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " erstelle Export-Verzeichnis: OK");
        }
        catch (Exception ex)
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, sMsgKlassenName + " Fehler beim Erstellen des Export-Verzeichnises: " + ex.ToString() + " - [return false]");
          return false;
        }
      }
      // The per-user temp directory must exist before MULTI_TIFF or PDF exports fetch pages into
      // it; its creation fails the whole Open.
      var sTempPath = CHelpers.GetUIDTempDir(_UserContext);
      _diTempDir = new DirectoryInfo(sTempPath);
      if (!_diTempDir.Exists)
      {
        try
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " Erstelle (GetUIDTempDir): " + sTempPath);
          _diTempDir.Create();
        }
        catch (Exception ex)
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, sMsgKlassenName + " Fehler (GetUIDTempDir): " + ex.ToString() + " - [return false]");
          return false;
        }
      }

      // The base name is fixed. Uniqueness comes only from the numeric suffix loop below.
      string sFileName = @"Export" ;
      _ExportXmlFileName = string.Format("{0}\\{1}.xml", _ExportDir, sFileName);
      if (_SystemContext.Data.LOG_ARC_EXPORT)
        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " XmlExportFilename: " + _ExportXmlFileName);

      _bExpFileCountExceeds = false;
      try
      {
        int count = 0;
        // Tries Export.xml first, then Export_0001.xml, Export_0002.xml and so on with a
        // four-digit suffix. Example: if Export.xml and Export_0001.xml exist, the loop runs twice
        // and settles on Export_0002.xml.
        while (File.Exists(_ExportXmlFileName))
        {
          ++count;
          _ExportXmlFileName = string.Format("{0}\\{1}_{2}.xml", _ExportDir, sFileName, count.ToString("0000"));
        }
      }
      catch(Exception ex)
      {
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, sMsgKlassenName + " Fehler bei der Existenzprüfung der Xml-Datei " + _ExportXmlFileName + "." + Environment.NewLine + ex.Message + " - [return false]");
        _sLastErrorMessage = string.Format("Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
        return false;
      }
								
      if (_SystemContext.Data.LOG_ARC_EXPORT)
        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, "Resultierender " + sMsgKlassenName + " XmlExportFilename: " + _ExportXmlFileName);

      // The lock file is created before the XML so that it already exists while the XML is being
      // created. If either Create throws, the lock stream is closed, which deletes it through
      // DeleteOnClose, and Open fails.
      try
      {
        // Erstellen lock-File
        _fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, FileOptions.DeleteOnClose);
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " Erzeuge lock File: " + _fsLockFile.Name);

        _fsExporXml = File.Create(_ExportXmlFileName);
      }
      catch (Exception ex)
      {
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, sMsgKlassenName + " Fehler beim Erstellen des lock File: " + ex.ToString() + " - [return false]");
        _fsExporXml = null;
        if (_fsLockFile != null) _fsLockFile.Close();
        _fsLockFile = null;

        _sLastErrorMessage = string.Format("Fehler beim Erstellen Xml-Datei {0}.{1}{2}", _ExportXmlFileName, Environment.NewLine, ex.Message);
        return false;
      }

      // Exportverzeichnis auf Anzahl von xml-Dateien prüfen
      try
      {
        // The count includes the XML just created. Example: with a limit of 100 and 100 older XML
        // files, the count is 101, so the flag is set. A listing failure is only logged and leaves
        // the flag false.
        int nFilesInExportDirCount = Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;

        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0} Anzahl Dateien im Export-Verzeichnisses: {1}", sMsgKlassenName, nFilesInExportDirCount));

        if (nFilesInExportDirCount > _nExpFileCountExceedLim)
          _bExpFileCountExceeds = true;
      }
      catch (Exception)
      {
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, sMsgKlassenName + " Fehler beim Ermitteln der Dateien im Export-Verzeichnis: " + _ExportDir);
      }

      // Füllen der Tabellen
      try
      {
        // Table filling uses the DataSet created above. Any exception here undoes the file setup
        // in the catch below.
        DsXMLExport11 ds = (DsXMLExport11)_Data;

        #region Mandanten
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " Füllen der Mandantendaten...");
        // The connection is scoped to the Mandant lookup and closed by the using block.
        using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
        {
          conn.Open();
          MandantInfo mand = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, conn);
          // An unknown Mandant gets a placeholder row "Gelöschter Mandant" with empty fields, but
          // only when an external Fibu is present. Without one, the MANDANTEN table stays empty.
          if (mand == null)
          {
            if (_externFibu != null)
            {
              DsXMLExport11.MANDANTENRow mRow = ds.MANDANTEN.NewMANDANTENRow();
              mRow.MANDANTENNR = _MandantenContext.Data.MandantNr;
              mRow.KANZLEI = _MandantenContext.Data.Kanzlei;
              mRow.BETRIEBNR = 0;
              mRow.BESCHR = "Gelöschter Mandant";
              mRow.STEUERNR = "";
              mRow.USTID = "";
              mRow.BANKKONTO = "";
              mRow.BANKKONTO2 = "";
              mRow.BLZ = "";
              mRow.BLZ2 = "";
              mRow.IBAN = "";
              mRow.IBAN2 = "";
              mRow.FIRMENBEZ = "";
              mRow.STRASSE = "";
              mRow.PLZ = 0;
              mRow.ORT = "";
              mRow.LAND = "";
              mRow.TEL1 = "";
              mRow.TEL2 = "";
              mRow.FAX = "";
              mRow.EMAIL = "";
              mRow.WEB = "";
              mRow.POSTFACH = "";
              ds.MANDANTEN.AddMANDANTENRow(mRow);
            }
          }
          else
          {
            DsXMLExport11.MANDANTENRow mRow = ds.MANDANTEN.NewMANDANTENRow();
            mRow.MANDANTENNR = mand.MANDANTENNR;
            mRow.KANZLEI = mand.KANZLEI;
            mRow.BETRIEBNR = 0;
            mRow.BESCHR = mand.BESCHR;
            mRow.STEUERNR = mand.STEUERNR;
            mRow.USTID = mand.USTID;
            mRow.BANKKONTO = mand.BANKKONTO;
            mRow.BANKKONTO2 = mand.BANKKONTO2;
            mRow.BLZ = mand.BLZ;
            mRow.BLZ2 = mand.BLZ2;
            mRow.IBAN = mand.IBAN;
            mRow.IBAN2 = mand.IBAN2;
            mRow.FIRMENBEZ = mand.FIRMENBEZ;
            mRow.STRASSE = mand.STRASSE;
            // PLZ is numeric in the export, so a non-numeric postcode leaves PLZ unassigned. The
            // original text always goes to PLZ_AN; e.g. "A-1010" fails TryParse and appears only
            // in PLZ_AN.
            int nPLZ = 0;
            if (int.TryParse(mand.PLZ, out nPLZ))
              mRow.PLZ = nPLZ;
            mRow.ORT = mand.ORT;
            mRow.LAND = mand.LAND;
            mRow.TEL1 = mand.TEL1;
            mRow.TEL2 = mand.TEL2;
            mRow.FAX = mand.FAX;
            mRow.EMAIL = mand.EMAIL;
            mRow.WEB = mand.WEB;
            mRow.POSTFACH = mand.POSTFACH;
            mRow.PLZ_AN = mand.PLZ;
            mRow.LKZ = mand.LKZ;

            ds.MANDANTEN.AddMANDANTENRow(mRow);
          }
        }
        ApplyMapping2Mandant();
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " Füllen der Mandantendaten...OK");
        #endregion

        #region Bearbeiter
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " Füllen der Bearbeiterdaten...");
        // The Bearbeiter table holds exactly one row. ExpDocument tests Rows.Count == 1 and Close
        // overwrites Rows[0], so adding rows elsewhere breaks both.
        DsXMLExport11.BEARBEITERRow bRow = ds.BEARBEITER.NewBEARBEITERRow();
        // Export time as local text in the pattern dd.MM.yyyy HH:mm, not a DateTime column.
        bRow.EXPORTIERT_AM = System.DateTime.Now.ToString("dd.MM.yyyy HH:mm");
        bRow.USER = _UserContext.Data.StrKuerzel;
        bRow.NAME = _UserContext.Data.StrUserName;
        ds.BEARBEITER.AddBEARBEITERRow(bRow);
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + " Füllen der Bearbeiterdaten...OK");
        #endregion
      }
      catch(Exception ex)
      {
        // Failure after the files exist: both streams are closed, which removes the lock file, and
        // the empty XML is deleted. A failed delete is only logged, and Open still returns false.
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, string.Format("{0} Fehler beim ersten Zugriff auf DsXMLExport.{1} Fehler : {2} - [return false]", sMsgKlassenName, Environment.NewLine, ex));
        _sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, ex.Message);
        if(_fsExporXml != null)
          _fsExporXml.Close();
        if (_fsLockFile != null) _fsLockFile.Close();
        _fsLockFile = null;
        try
        {
          File.Delete(_ExportXmlFileName);
        }
        catch (Exception ex1)
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, string.Format("{0} Fehler beim Löschen der Export-Datei: {1} {2} Fehler : {3}", sMsgKlassenName, Environment.NewLine, _ExportXmlFileName, ex1));
        }
        return false;
      }
      // On success both streams stay open for the whole run; only Close or a later failure
      // releases them.
      return true;
    }

    /// <summary>
    /// Finishes one export file. It applies the Mandant mapping to index rows, applies the archivar
    /// override, and writes the XML with schema only when at least one document row exists. If
    /// writing throws, it undoes the document state changes. It always closes the streams and
    /// removes the temp directory. It returns false on a write error or when the temp directory
    /// cannot be deleted.
    /// </summary>
    protected override bool Close()
    {
      bool bRetvalue = true;
      DsXMLExport11 ds = (DsXMLExport11)_Data;
      // When a mapped Mandant is set, every MANDANT index value becomes its number. SYS_ARO values
      // of the form MANDANTEN:...:RECHNUNGEN get the number zero-padded to eight digits; e.g.
      // Mandant 42 gives MANDANTEN:00000042:RECHNUNGEN. Prefix and suffix are matched
      // case-insensitively with the current culture.
      if(_mappedMand != null)
      {
        foreach (DsXMLExport11.INDEXRow indexRow in ds.INDEX)
        {
          if(indexRow.NAME.ToUpper() == "MANDANT")
          {
            indexRow.WERT = _mappedMand.MandantNr.ToString();
          }
          else if(indexRow.NAME.ToUpper() == "SYS_ARO" && indexRow.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) && indexRow.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
          {
            indexRow.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
          }
        }
      }

      // A different archivar found in any document replaces the current user in the single
      // Bearbeiter row before writing.
      if(_bHasSBA_Archivar)
      {
        DsXMLExport11.BEARBEITERRow bRow = ds.BEARBEITER.Rows[0] as DsXMLExport11.BEARBEITERRow;
        bRow.USER = _sSBA_ArchivarKuerzel;
        bRow.NAME = _sSBA_ArchivarName;
      }

      try
      {
        try
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::Close{1} Anzahl Heftungen:  {2}", sMsgKlassenName, Environment.NewLine, ds.DOCUMENTS.Rows.Count));
          // A run that committed no document writes nothing. The finally block below then deletes
          // the empty XML file.
          if (ds.DOCUMENTS.Rows.Count > 0)
          {
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::Close" + Environment.NewLine + " Schreibe XML:  " + _fsExporXml.Name);
            // WriteSchema embeds the DataSet schema in front of the data, so a reader can rebuild
            // the tables without the typed DataSet.
            ds.WriteXml(_fsExporXml, XmlWriteMode.WriteSchema);
          }
        }
        catch (Exception ex)
        {
          // Schreibfehler
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, string.Format("{0}::Close{1} Fehler beim Schreiben der XML:  {2}{3} Details: {4}", sMsgKlassenName, Environment.NewLine, _fsExporXml, Environment.NewLine, ex));
          // A write failure appends to any earlier message instead of replacing it, so messages
          // from ExpDocument calls are kept.
          _sLastErrorMessage += ex.Message;
          bRetvalue = false;

          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::Close{1} Setze Heftungs-Status : IgnoreSignalLightStateXmlExport: {2}", sMsgKlassenName, Environment.NewLine, _ignoreSignallightStateOnXMLExport));

          if (_lExportedDocs != null)
          {
            // In FIBU mode, the FIBU part of each committed document's state is removed:
            // FIBU_EXPORTED goes back to NOT_EXPORTED and DMS_FIBU_EXPORTED to DMS_EXPORTED. Its
            // "FIBU-Export am" index entry is deleted and saved. Other states are left as they
            // are.
            if (_ignoreSignallightStateOnXMLExport)
            {
              foreach (CCapUDDocument _doc in _lExportedDocs)
              {
                if (_doc.ExportStatus == ExportingState.FIBU_EXPORTED)
                {
                  _doc.ExportStatus = ExportingState.NOT_EXPORTED;
                }
                else if (_doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                {
                  _doc.ExportStatus = ExportingState.DMS_EXPORTED;
                }
                // das Export-Datum aus dem Index entfernen
                Dralalio.Common.UDDocIndex udIdx = new Dralalio.Common.UDDocIndex(_SystemContext);
                udIdx.LoadFromDB(_doc.Guid);
                if (udIdx.IndexFields.ContainsKey("FIBU-Export am"))
                {
                  udIdx.IndexFields.Remove("FIBU-Export am");
                  udIdx.SaveToDB(_SystemContext);
                }
              }
            }
            else
            {
              // In DMS mode, the DMS part is removed: DMS_EXPORTED goes back to NOT_EXPORTED and
              // DMS_FIBU_EXPORTED to FIBU_EXPORTED. The "DMS-Export am" index entry is dropped.
              // The editing lock set in ExpDocument is not touched here.
              foreach (CCapUDDocument _doc in _lExportedDocs)
              {
                if (_doc.ExportStatus == ExportingState.DMS_EXPORTED)
                {
                  _doc.ExportStatus = ExportingState.NOT_EXPORTED;
                }
                else if (_doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                {
                  _doc.ExportStatus = ExportingState.FIBU_EXPORTED;
                }
                // das Export-Datum aus dem Index entfernen
                Dralalio.Common.UDDocIndex udIdx = new Dralalio.Common.UDDocIndex(_SystemContext);
                udIdx.LoadFromDB(_doc.Guid);
                if (udIdx.IndexFields.ContainsKey("DMS-Export am"))
                {
                  udIdx.IndexFields.Remove("DMS-Export am");
                  udIdx.SaveToDB(_SystemContext);
                }
              }
            }
          }

        }
      }
      finally
      {
        // Dropping the archive object means the next ExportChainDokuments call creates a new one.
        _arc = null;
        try
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::Close{1} Heftungs-Anzahl: {2}", sMsgKlassenName, Environment.NewLine, ds.DOCUMENTS.Rows.Count));
          // The XML stream is closed before the delete check because the file cannot be deleted
          // while this instance still holds it open.
          _fsExporXml.Close();
          if (ds.DOCUMENTS.Rows.Count == 0)
          {
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::Close" + Environment.NewLine + " Löschen der Export-Datei: " + _ExportXmlFileName);
            File.Delete(_ExportXmlFileName);
          }
          _fsExporXml = null;
          // Closing the lock stream deletes the .lock file through DeleteOnClose. If anything
          // earlier in this try throws, this line is skipped and the lock file stays until the
          // stream is finalized.
          _fsLockFile.Close();
        }
        catch (Exception ex)
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, string.Format("{0}::Close{1} Löschen der Export-Datei schlug fehl: {2}", sMsgKlassenName, Environment.NewLine, ex));
        }
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::Close" + Environment.NewLine + " Löschen des Temporären-Verzeichnises: " + _diTempDir.FullName);
        // DirectoryInfo.Delete() without arguments only removes an empty directory. Leftover page
        // files make it throw, and Close then returns false.
        if (_diTempDir != null && Directory.Exists(_diTempDir.FullName))
        {
          try
          {
            _diTempDir.Delete();
          }
          catch (Exception ex)
          {
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, string.Format("{0}::Close{1} Löschen des Temporären-Verzeichnises schlug fehl: {2}", sMsgKlassenName, Environment.NewLine, ex));
            bRetvalue = false;
          }
        }
      }
      return bRetvalue;
    }

    /// <summary>
    /// Exports one Heftung. It filters by state and signal light, resolves the archivar, and opens
    /// the export if needed. It then stages all rows in local lists and adds them to the DataSet
    /// only when bAllowExport is still true, so a failed document leaves no partial rows. It
    /// returns true for filtered documents, bAllowExport otherwise, and false when Open or a
    /// closing Close fails.
    /// </summary>
    public override bool ExpDocument(CCapUDDocument Heftung)
    {
      try
      {
        bool bAllowExport = true;

        if (_SystemContext.Data.LOG_ARC_EXPORT)LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" +  Environment.NewLine + " Exportiere Heftung: " + Heftung.Name);

        // Archive exports always use single page files without originals or burned-in annotations.
        // These fields stay changed for later calls on this instance.
        if (_modul == UniarchModul.Archiv)
        {
          _fileOutType = ExtDmsOutFileType.DEFAULT;
          _bExportWithOrigins = false;
          _bExportWithAnnoBranding = false;
        }

        // Invoice detection by target ARO decides whether Main, Split and account rows are built.
        bool isInvoice = CHelpers.IsRechnung(Heftung.ZielARO);

        // Already DMS-exported documents are skipped but reported as success. They add no row and
        // do not increase nExportedDocCounter.
        if (_bSetDocState &&
          (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Export Status: ( (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)");
          return true;
        }

        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} IgnoreSignallightStateOnXMLExport : {2}", sMsgKlassenName, Environment.NewLine, IgnoreSignallightStateOnXMLExport));
        if(!IgnoreSignallightStateOnXMLExport)
        {
          // Outside FIBU mode only green documents are exported. Any other state returns true
          // without touching the export file.
          if (Heftung.SignalLightState != ThumbSLightState.GREEN) { return true; };
        }

        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.GetAsUDDocument().GetDocIndex()) ");
        // The index object loaded here is modified below (SBA_ARCHIVAR removal, deep link, export
        // date) and saved only on certain paths.
        Dralalio.Common.UDDocIndex idx = Heftung.GetAsUDDocumentExt(true).GetDocIndex();

        string sKuerzel = _UserContext.Data.StrKuerzel;
        string sUserName = _UserContext.Data.StrUserName;

        // Once an archivar is known from an earlier document, it applies here too, and this
        // document's own SBA_ARCHIVAR entry is dropped without being read.
        if (_bHasSBA_Archivar)
        {
          sKuerzel = _sSBA_ArchivarKuerzel;
          sUserName = _sSBA_ArchivarName;

          if(idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
          {
            idx.IndexFields.Remove("SBA_ARCHIVAR");
          }
        }
        else
        {
          // The SBA_ARCHIVAR field never reaches the exported index. A non-empty value naming
          // another user switches the creator for this and every later document.
          if(idx.IndexFields.ContainsKey("SBA_ARCHIVAR"))
          {
            string sValue = idx.IndexFields["SBA_ARCHIVAR"];
            if(!string.IsNullOrEmpty(sValue))
            {
              sKuerzel = sValue;
              if(sKuerzel != _UserContext.Data.StrKuerzel)
              {
                // der Benutzer muss geprüft werden
                using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                  conn.Open();
                  // A different user must exist in the user table. A missing user or a lookup
                  // error throws here, outside the inner try/catch, so the exception leaves
                  // ExpDocument; the finally block only logs the DataSet.
                  UAManagement.FENSAREX.UserInfo userInfo = UAManagement.FENSAREX.User.GetById(sKuerzel, conn);
                  if(userInfo == null)
                  {
                    throw new Exception("Benutzerkürzel '" + sKuerzel + "' aus 'SBA_ARCHIVAR' - Indexeintrag  existiert nicht im System.");
                  }
                  if(userInfo.Error != null)
                  {
                    throw new Exception("Fehler beim Zugriff  auf Benutzer mit dem Kürzel '" + sKuerzel + "' aus 'SBA_ARCHIVAR' - Indexeintrag. " + Environment.NewLine + " " + userInfo.Error.ErrorMsg);
                  }
                  sUserName = userInfo.NAME;
                }
                _sSBA_ArchivarKuerzel = sKuerzel;
                _sSBA_ArchivarName = sUserName;
                _bHasSBA_Archivar = true;
              }
            }
            idx.IndexFields.Remove("SBA_ARCHIVAR");
          }
        }

        // The export file is opened on the first document that passes the filters, so a run where
        // every document is filtered creates no file at all.
        if (!bIsOpen)
          bIsOpen = Open();
        if (!bIsOpen)
        {
          if(_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " !bIsOpen - [return false]");
          return false;
        }
        
        DsXMLExport11 ds = (DsXMLExport11)_Data;
        
        // With exactly one Bearbeiter row and a parent folder whose parent is a Backup stack, the
        // stack's booking period is stored in BUCHUNGSZEITRAUM. Each later document in such a
        // folder overwrites it with its own stack's value.
        if (ds.BEARBEITER.Rows.Count == 1 && Heftung.Parent != null && Heftung.Parent is CFolder)
        {
          CStack pStack = null;
          if ((Heftung.Parent as CFolder).Parent != null)
          {
            pStack = (Heftung.Parent as CFolder).Parent as CStack;
            if(pStack.Modul == UniarchModul.Backup)
              ((ds.BEARBEITER.Rows[0] as DsXMLExport11.BEARBEITERRow)).BUCHUNGSZEITRAUM = pStack.StrBuPeriode;
          }
        }

        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle neue HeftungsRow");
        // Rows are created with New...Row, which does not attach them to their tables. The lists
        // below hold them until the commit step at the end decides whether they are added or
        // discarded.
        DsXMLExport11.DOCUMENTSRow docRow = ds.DOCUMENTS.NewDOCUMENTSRow();
        DsXMLExport11.MainRow MainRow = null;
        List<CSachkonto> lSachKonten = new List<CSachkonto>();
        List<DsXMLExport11.SplitRow> lSplitRows = new List<DsXMLExport11.SplitRow>();
        List<DsXMLExport11.PERSONENKONTENRow> lPersonenkontenRows = new List<DsXMLExport11.PERSONENKONTENRow>();
        List<DsXMLExport11.INDEXRow> lIndexRows = new List<DsXMLExport11.INDEXRow>();
        List<DsXMLExport11.EXT_INDEXRow> lExtIndexRows = new List<DsXMLExport11.EXT_INDEXRow>();
        List<DsXMLExport11.FILESRow> lFileRows = new List<DsXMLExport11.FILESRow>();
        List<string> lilCleanedDirs = new List<string>();
        List<DsXMLExport11.WARENEINGANGRow> lWareneingangRows = new List<DsXMLExport11.WARENEINGANGRow>();
        List<DsXMLExport11.WARENEINGANGRow> lBuWkRows = new List<DsXMLExport11.WARENEINGANGRow>();
        DsXMLExport11.EPCQR_INDEXRow EpcQrIdxRow = null;
        List<DsXMLExport11.KOSTENSTELLENAUFTEILUNGENRow> lKostAufteilungRows = new List<DsXMLExport11.KOSTENSTELLENAUFTEILUNGENRow>();

        // HEFT_ID is the document UID from the index, not the Heftung Guid used for Main and Split
        // rows.
        docRow.HEFT_ID = idx.DocUID;
        // Zero-based running number: the first document gets 0 because the row count is read
        // before this row is added.
        docRow.LND_NR = ds.DOCUMENTS.Rows.Count;
        #region Index
        // One connection serves all lookups for this document. It is closed in the finally block
        // even when a step throws.
        OdbcConnection connDms = null;
        try
        {
          using (connDms = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
          {
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} IsRechnung : {2}", sMsgKlassenName, Environment.NewLine, isInvoice));
            connDms.Open();
            #region Main-Splits
            // Main and Split rows are built only for invoices. For other documents MainRow stays
            // null, which the commit step relies on.
            if (isInvoice)
            {
              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Main-Index");
              MainRow = ds.Main.NewMainRow();
              MainRow.UST_ID = idx.Sys_bu_MainRow.UST_ID;
              MainRow.BELEGFELD_1 = idx.Sys_bu_MainRow.BELEGFELD1;
              MainRow.BRUTTO = idx.Sys_bu_MainRow.BRUTTO;
              // Dates equal to the 1900 sentinel are left unassigned, so they do not appear as
              // real dates in the XML.
              if (idx.Sys_bu_MainRow.BELEGDATUM != defDateTime)
                MainRow.DATUM = idx.Sys_bu_MainRow.BELEGDATUM;
              if (idx.Sys_bu_MainRow.FAELLIGKEIT != defDateTime)
                MainRow.FAELLIGKEIT = idx.Sys_bu_MainRow.FAELLIGKEIT;
              MainRow.HEFT_ID = Heftung.Guid;
              // GKONTO -1 means no contra account. Any other value is also collected as a
              // general-ledger account (Sachkonto), together with its sub-account number, for the
              // KONTEN table.
              if (idx.Sys_bu_MainRow.GKONTO != -1)
              {
                MainRow.GKONTO = idx.Sys_bu_MainRow.GKONTO;
                MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.GKONTO, idx.Sys_bu_MainRow.UKNR, lSachKonten);
              }
              MainRow.KONTO = idx.Sys_bu_MainRow.KONTO;
              MainRow.BELEGFELD_2 = idx.Sys_bu_MainRow.BELEGFELD2;
              MainRow.SLBU = idx.Sys_bu_MainRow.SL_BU;
              MainRow.KOST_1 = idx.Sys_bu_MainRow.KOST1;
              MainRow.KOST_2 = idx.Sys_bu_MainRow.KOST2;
              MainRow.KOSTMENGE = idx.Sys_bu_MainRow.KOSTMENGE;
              MainRow.BELEGART = idx.Sys_bu_MainRow.BELEGART;
              MainRow.TEXT = idx.Sys_bu_MainRow.BUTEXT;
              MainRow.WKZ = idx.Sys_bu_MainRow.WKZ;
              MainRow.MWST = idx.Sys_bu_MainRow.MWST;
              MainRow.UKNR = idx.Sys_bu_MainRow.UKNR;
              MainRow.DOCUMENTSRow = docRow;
              MainRow.NETTO = idx.Sys_bu_MainRow.NETTO;
              MainRow.MWST_BETRAG_1 = idx.Sys_bu_MainRow.MWST_BETRAG_1;
              MainRow.SK_PERCENT = idx.Sys_bu_MainRow.SK_PERCENT;
              MainRow.SK_T = idx.Sys_bu_MainRow.SK_T;
              MainRow.SK_SKONTOABZUG = idx.Sys_bu_MainRow.SK_SKONTOABZUG;
              // The optional fields are copied only when set, so unset source values stay
              // unassigned in the export row instead of failing on a DBNull read.
              if (!idx.Sys_bu_MainRow.IsSK_FRISTNull())
                MainRow.SK_FRIST = idx.Sys_bu_MainRow.SK_FRIST;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_01Null())
                MainRow.SYS_STRING_01 = idx.Sys_bu_MainRow.SYS_STRING_01;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_02Null())
                MainRow.SYS_STRING_02 = idx.Sys_bu_MainRow.SYS_STRING_02;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_03Null())
                MainRow.SYS_STRING_03 = idx.Sys_bu_MainRow.SYS_STRING_03;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_04Null())
                MainRow.SYS_STRING_04 = idx.Sys_bu_MainRow.SYS_STRING_04;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_05Null())
                MainRow.SYS_STRING_05 = idx.Sys_bu_MainRow.SYS_STRING_05;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_06Null())
                MainRow.SYS_STRING_06 = idx.Sys_bu_MainRow.SYS_STRING_06;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_07Null())
                MainRow.SYS_STRING_07 = idx.Sys_bu_MainRow.SYS_STRING_07;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_08Null())
                MainRow.SYS_STRING_08 = idx.Sys_bu_MainRow.SYS_STRING_08;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_09Null())
                MainRow.SYS_STRING_09 = idx.Sys_bu_MainRow.SYS_STRING_09;
              if (!idx.Sys_bu_MainRow.IsSYS_STRING_10Null())
                MainRow.SYS_STRING_10 = idx.Sys_bu_MainRow.SYS_STRING_10;
              if (!idx.Sys_bu_MainRow.IsSYS_DATUM_01Null())
                MainRow.SYS_DATUM_01 = idx.Sys_bu_MainRow.SYS_DATUM_01;
              if (!idx.Sys_bu_MainRow.IsSYS_DATUM_02Null())
                MainRow.SYS_DATUM_02 = idx.Sys_bu_MainRow.SYS_DATUM_02;
              if (!idx.Sys_bu_MainRow.IsSYS_DATUM_03Null())
                MainRow.SYS_DATUM_03 = idx.Sys_bu_MainRow.SYS_DATUM_03;
              if (!idx.Sys_bu_MainRow.IsSYS_DATUM_04Null())
                MainRow.SYS_DATUM_04 = idx.Sys_bu_MainRow.SYS_DATUM_04;
              if (!idx.Sys_bu_MainRow.IsSYS_DATUM_05Null())
                MainRow.SYS_DATUM_05 = idx.Sys_bu_MainRow.SYS_DATUM_05;
              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Main-Index....OK");

              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Split-Index");
              // Each split row is linked to the staged MainRow, which also joins it to this
              // document.
              foreach (Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow splitRow in idx.Sys_bu_SplitDataTable.Rows)
              {
                DsXMLExport11.SplitRow SplitRow = ds.Split.NewSplitRow();

                SplitRow.BELEGFELD_2 = splitRow.BELEGFELD2;
                SplitRow.BRUTTO = splitRow.BRUTTO;
                SplitRow.GKONTO = splitRow.GKONTO;
                if (splitRow.GKONTO != -1)
                {
                  MerkeSachKonto(_externFibu, splitRow.GKONTO, splitRow.UKNR, lSachKonten);
                }
                SplitRow.HEFT_ID = Heftung.Guid;
                SplitRow.MainRow = MainRow;
                SplitRow.MWST = splitRow.MWST;
                SplitRow.NETTO = splitRow.NETTO;
                SplitRow.SLBU = splitRow.SL_BU;
                SplitRow.KOST_1 = splitRow.KOST1;
                SplitRow.KOST_2 = splitRow.KOST2;
                SplitRow.KOSTMENGE = splitRow.KOSTMENGE;
                SplitRow.SPLITNR = splitRow.SPLITNR;
                SplitRow.UKNR = splitRow.UKNR;
                if (!splitRow.IsBUTEXTNull())
                  SplitRow.TEXT = splitRow.BUTEXT;
                // Splits without a stored GUID get a new one in uppercase 32-digit hex form, so
                // every exported split carries an identifier. A generated value changes from one
                // export to the next.
                if (!splitRow.IsBU_SLPIT_GUIDNull())
                  SplitRow.BU_SLPIT_GUID = splitRow.BU_SLPIT_GUID;
                else
                  SplitRow.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

                if (!splitRow.IsSYS_STRING_01Null())
                  SplitRow.SYS_STRING_01 = splitRow.SYS_STRING_01;
                if (!splitRow.IsSYS_STRING_02Null())
                  SplitRow.SYS_STRING_02 = splitRow.SYS_STRING_02;
                if (!splitRow.IsSYS_STRING_03Null())
                  SplitRow.SYS_STRING_03 = splitRow.SYS_STRING_03;
                if (!splitRow.IsSYS_STRING_04Null())
                  SplitRow.SYS_STRING_04 = splitRow.SYS_STRING_04;
                if (!splitRow.IsSYS_STRING_05Null())
                  SplitRow.SYS_STRING_05 = splitRow.SYS_STRING_05;
                if (!splitRow.IsSYS_STRING_06Null())
                  SplitRow.SYS_STRING_06 = splitRow.SYS_STRING_06;
                if (!splitRow.IsSYS_STRING_07Null())
                  SplitRow.SYS_STRING_07 = splitRow.SYS_STRING_07;
                if (!splitRow.IsSYS_STRING_08Null())
                  SplitRow.SYS_STRING_08 = splitRow.SYS_STRING_08;
                if (!splitRow.IsSYS_STRING_09Null())
                  SplitRow.SYS_STRING_09 = splitRow.SYS_STRING_09;
                if (!splitRow.IsSYS_STRING_10Null())
                  SplitRow.SYS_STRING_10 = splitRow.SYS_STRING_10;
                if (!splitRow.IsSYS_DATUM_01Null())
                  SplitRow.SYS_DATUM_01 = splitRow.SYS_DATUM_01;
                if (!splitRow.IsSYS_DATUM_02Null())
                  SplitRow.SYS_DATUM_02 = splitRow.SYS_DATUM_02;
                if (!splitRow.IsSYS_DATUM_03Null())
                  SplitRow.SYS_DATUM_03 = splitRow.SYS_DATUM_03;
                if (!splitRow.IsSYS_DATUM_04Null())
                  SplitRow.SYS_DATUM_04 = splitRow.SYS_DATUM_04;
                if (!splitRow.IsSYS_DATUM_05Null())
                  SplitRow.SYS_DATUM_05 = splitRow.SYS_DATUM_05;
                if (!splitRow.IsWF_IDNull())
                  SplitRow.WF_ID = splitRow.WF_ID;
                if (!splitRow.IsKUERZELNull())
                  SplitRow.KUERZEL = splitRow.KUERZEL;
                if (!splitRow.IsERSTELLTNull())
                  SplitRow.ERSTELLT = splitRow.ERSTELLT;
                if (!splitRow.IsPOSNull())
                  SplitRow.POS = splitRow.POS;

                lSplitRows.Add(SplitRow);
              }
              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Split-Index....OK");

              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Personenkonten");
              // KONTO is first looked up as a personal account (Personenkonto). Only when no
              // personal account row is found is a positive KONTO treated as a Sachkonto.
              DsXMLExport11.PERSONENKONTENRow[] rows = GetLieferantenRows(_externFibu, ds, idx.Sys_bu_MainRow.KONTO);
              if (rows.Length > 0)
              {
                lPersonenkontenRows.AddRange(rows);
              }
              else
              {
                if (idx.Sys_bu_MainRow.KONTO > 0)
                  MerkeSachKonto(_externFibu, idx.Sys_bu_MainRow.KONTO, -1, lSachKonten);
              }
              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Personenkonten.....OK");
            }
            #endregion

            #region Wareneingang
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fülle Wareneingang");
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Lieferschein: {2}", sMsgKlassenName, Environment.NewLine, CHelpers.IsLieferschein(Heftung.ZielARO)));
            // Goods receipts are read only for delivery notes. Each one gets the document's
            // "Lieferscheinnummer" index value as WE_SCHEIN_NR.
            if (CHelpers.IsLieferschein(Heftung.ZielARO))
            {
              WareneingangInfo[] Wareneingang = UAManagement.Wawi.Wareneingang.GetAllByHeftID(Heftung.Guid, connDms);
              if (Wareneingang != null && Wareneingang.Length > 0)
              {
                foreach (WareneingangInfo we in Wareneingang)
                {
                  DsXMLExport11.WARENEINGANGRow row = ds.WARENEINGANG.NewWARENEINGANGRow();
                  row.DOCUMENTSRow = docRow;
                  row.ID_BU_WK = we.WK_ID;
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
                  // Null IDENT values are skipped so those columns stay unassigned instead of
                  // being set to null.
                  if(we.IDENT1 != null)
                    row.IDENT1 = we.IDENT1;
                  if(we.IDENT2 != null)
                    row.IDENT2 = we.IDENT2;
                  if(we.IDENT3 != null)
                    row.IDENT3 = we.IDENT3;
                  if(we.IDENT4 != null)
                    row.IDENT4 = we.IDENT4;
                  if(we.IDENT5 != null)
                    row.IDENT5 = we.IDENT5;
                  if(we.IDENT6 != null)
                    row.IDENT6 = we.IDENT6;
                  if(we.IDENT7 != null)
                    row.IDENT7 = we.IDENT7;
                  if(we.IDENT8 != null)
                    row.IDENT8 = we.IDENT8;
                  if(we.IDENT9 != null)
                    row.IDENT9 = we.IDENT9;
                  row.BESTELL_DATUM = we.BESTELL_DATUM;
                  row.BESTELLER = we.BESTELLER;
                  row.LIEF_HEFT_ID = we.LIEF_HEFT_ID;
                  row.INT_LIEFERANT = we.INT_LIEFERANT;
                  row.EXT_LIEFERANT = we.EXT_LIEFERANT;
                  row.WE_DATUM = we.WE_DATUM;
                  if (CHelpers.IsLieferschein(Heftung.ZielARO))
                    row.WE_SCHEIN_NR = idx.GetIndexField("Lieferscheinnummer");
                  else
                    row.WE_SCHEIN_NR = "";
                  lWareneingangRows.Add(row);
                }
              }
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Wareneingang....OK");
            #endregion

            #region Wk
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " SYS_BU_WK");

            // Bu-Wk rows go into the same WARENEINGANG table as goods receipts and are read for
            // every document, not only delivery notes. Their own WE_SCHEIN_NR is kept.
            BuWkInfo[] WKs = UAManagement.Wawi.BuWk.GetByHeftID(Heftung.Guid, connDms);
            if (WKs != null && WKs.Length > 0)
            {
              foreach (BuWkInfo wk in WKs)
              {
                DsXMLExport11.WARENEINGANGRow row = ds.WARENEINGANG.NewWARENEINGANGRow();
                row.DOCUMENTSRow = docRow;
                row.ID_BU_WK = wk.ID_BU_WK;
                row.EINLESE_DATUM = wk.EINLESE_DATUM;
                row.INT_ARTIKEL_NR = wk.INT_ARTIKEL_NR;
                row.INT_ARTIKEL_BEZ = wk.INT_ARTIKEL_BEZ;
                row.MENGE = wk.MENGE;
                row.MENGE_ART = wk.MENGE_ART;
                row.NETTO_PREIS = wk.NETTO_PREIS;
                row.BRUTTO_PREIS = wk.BRUTTO_PREIS;
                row.MWST = wk.MWST;
                row.EAN = wk.EAN;
                row.PZN = wk.PZN;
                row.EXT_ARTIKEL_NR = wk.EXT_ARTIKEL_NR;
                row.EXT_ARTIKEL_BEZ = wk.EXT_ARTIKEL_BEZ;

                if(wk.IDENT1 != null)
                  row.IDENT1 = wk.IDENT1;
                if(wk.IDENT2 != null)
                  row.IDENT2 = wk.IDENT2;
                if(wk.IDENT3 != null)
                  row.IDENT3 = wk.IDENT3;
                if(wk.IDENT4 != null)
                  row.IDENT4 = wk.IDENT4;
                if(wk.IDENT5 != null)
                  row.IDENT5 = wk.IDENT5;
                if(wk.IDENT6 != null)
                  row.IDENT6 = wk.IDENT6;
                if(wk.IDENT7 != null)
                  row.IDENT7 = wk.IDENT7;
                if(wk.IDENT8 != null)
                  row.IDENT8 = wk.IDENT8;
                if(wk.IDENT9 != null)
                  row.IDENT9 = wk.IDENT9;

                row.BESTELL_DATUM = wk.BESTELL_DATUM;
                row.BESTELLER = wk.BESTELLER;
                row.LIEF_HEFT_ID = wk.LIEF_HEFT_ID;
                row.INT_LIEFERANT = wk.INT_LIEFERANT;
                row.EXT_LIEFERANT = wk.EXT_LIEFERANT;
                row.WE_DATUM = wk.WE_DATUM;
                // Nullable corrections and totals are converted to double and set only when
                // present.
                if (wk.KORREKTUR_MENGE.HasValue)
                {
                  row.KORREKTUR_MENGE = Convert.ToDouble(wk.KORREKTUR_MENGE);
                }
                if (wk.KORREKTUR_BRUTTO_PREIS.HasValue)
                {
                  row.KORREKTUR_BRUTTO_PREIS = Convert.ToDouble(wk.KORREKTUR_BRUTTO_PREIS);
                }
                if (wk.KORREKTUR_NETTO_PREIS.HasValue)
                {
                  row.KORREKTUR_NETTO_PREIS = Convert.ToDouble(wk.KORREKTUR_NETTO_PREIS);
                }
                if (wk.KORREKTUR_MWST.HasValue)
                {
                  row.KORREKTUR_MWST = Convert.ToDouble(wk.KORREKTUR_MWST);
                }
                row.MENGE_KORREKTUR_GRUND = wk.MENGE_KORREKTUR_GRUND;
                row.PREIS_KORREKTUR_GRUND = wk.PREIS_KORREKTUR_GRUND;
                row.MENGE_KORREKTUR_TEXT = wk.MENGE_KORREKTUR_TEXT;
                row.PREIS_KORREKTUR_TEXT = wk.PREIS_KORREKTUR_TEXT;
                row.KORREKTUR_MENGE_ART = wk.KORREKTUR_MENGE_ART;
                if (wk.BRUTTO_PREIS_GESAMT.HasValue)
                {
                  row.BRUTTO_PREIS_GESAMT = Convert.ToDouble(wk.BRUTTO_PREIS_GESAMT);
                }
                if (wk.NETTO_PREIS_GESAMT.HasValue)
                {
                  row.NETTO_PREIS_GESAMT = Convert.ToDouble(wk.NETTO_PREIS_GESAMT);
                }
                if (wk.KORREKTUR_BRUTTO_PREIS_GESAMT.HasValue)
                {
                  row.KORREKTUR_BRUTTO_PREIS_GESAMT = Convert.ToDouble(wk.KORREKTUR_BRUTTO_PREIS_GESAMT);
                }
                if (wk.KORREKTUR_NETTO_PREIS_GESAMT.HasValue)
                {
                  row.KORREKTUR_NETTO_PREIS_GESAMT = Convert.ToDouble(wk.KORREKTUR_NETTO_PREIS_GESAMT);
                }
                row.KONTENVORSCHLAG = wk.KONTENVORSCHLAG;
                row.WE_SCHEIN_NR = wk.WE_SCHEIN_NR;

                lBuWkRows.Add(row);
              }
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " SYS_BU_WK....OK");
            #endregion

            // The document number is updated and saved first, so the index rows built further down
            // carry the updated value.
            if (idx.UpdateBelegNr(_MandantenContext, connDms))
              idx.SaveToDB(_SystemContext, Heftung.Guid);

            #region Deeplinks
            //Deep-Link...
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Generiere DeepLinks");
            // Deep links are built only when a mode above 0 and a web host are configured. A
            // failure only appends a note to _sLastErrorMessage and the export goes on without
            // DEEP_LINK.
            if (_SystemContext.Data.DeepLinkModeByExport > 0 && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
            {
              //Aufbau des Deeplinks: Hostname/PDV?PID=XYZ, XYZ ist eine PublishUID.
              try
              {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....");
                // Message boxes are suppressed during internal archiving so an export cannot stop
                // on a dialog. The previous setting is put back afterwards.
                bool bSuppressMessageBox = Heftung.SuppressMessageBox;
                Heftung.SuppressMessageBox = true;
                bool bExportResultOkay = true;
                // A document not archived in this session is archived again. An ARCHIVED state is
                // reset first so that ArchivierenIntern runs instead of treating the document as
                // done.
                if (!Heftung.JustAchived)
                {
                  if (Heftung.ArchivStatus == ArchivingState.ARCHIVED)
                    Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;
                  bExportResultOkay = Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
                }
                if(bExportResultOkay)
                {
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                  {
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....OK");
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Heftung.ArchivId: " + Heftung.ArchivID);
                  }
                  if (!string.IsNullOrEmpty(Heftung.ArchivID))
                  {
                    DeepLinkInfo deepLinkInfo = new DeepLinkInfo();
                    deepLinkInfo.Hostname = _SystemContext.Data.UAWebHostUri;
                    deepLinkInfo.IssuedFrom = sKuerzel;
                    // Mode 1 publishes the link to GAST. Any other positive mode limits it to
                    // users with the archive folder right. The mode is read from the Mandant's
                    // system context.
                    if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
                      deepLinkInfo.IssuedTo = "GAST";
                    else
                      deepLinkInfo.IssuedTo = "HAS_ARC_FOLDER_RIGHT";
                    deepLinkInfo.ValidFrom = DateTime.Now;
                    deepLinkInfo.DocUID = Heftung.ArchivID;
                    deepLinkInfo.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                    deepLinkInfo.Source = DL_DOC_SOURCE.ARCHIVE;
                    deepLinkInfo.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;
                    DeepLinkMng.SavePublishDeepLinkToDB(deepLinkInfo, connDms);
                    // The link has the form host/PDV?PID=<PublishUID>. It is stored as DEEP_LINK
                    // before the index rows are built, so it is exported with them.
                    string deeplink = deepLinkInfo.Hostname + "/PDV?PID=" + deepLinkInfo.PublishUID;
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                      LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " DeepLink zum Index hinzufügen: " + deeplink);
                    idx.SetIndexField("DEEP_LINK", deeplink);
                  }
                }
                else
                {
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (Heftung.ArchivierenIntern().....Schlug fehl");
                }
                Heftung.SuppressMessageBox = bSuppressMessageBox;
              }
              catch
              {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Generiere DeepLinks..... Fehler");
                _sLastErrorMessage += "Der Deep-Link konnte nicht erzeugt werden.";
              }
            }
            #endregion

            #region Index
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Index füllen Anzahl Index-Feldern: {2}", sMsgKlassenName, Environment.NewLine, idx.IndexFields.Count));
            // Every index field becomes a NAME/WERT row, including DEEP_LINK but not SBA_ARCHIVAR,
            // which was removed above.
            foreach (KeyValuePair<string, string> kvp in idx.IndexFields)
            {
              DsXMLExport11.INDEXRow row = ds.INDEX.NewINDEXRow();
              row.DOCUMENTSRow = docRow;
              row.NAME = kvp.Key;
              row.WERT = kvp.Value;
              lIndexRows.Add(row);
              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD " + kvp.Key + " : " + kvp.Value);
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Externen Index laden.");
            // The external index is loaded by the Heftung Guid with CAPTURE as source and exported
            // as separate EXT_INDEX rows.
            Dralalio.UACommon.ExternDocIndex extIdx = new ExternDocIndex(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid, Dralalio.UACommon.DOC_SOURCE.CAPTURE);
            extIdx.Load();
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Externen Index füllen Anzahl Index-Feldern: {2}", sMsgKlassenName, Environment.NewLine, idx.IndexFields.Count));
            foreach (KeyValuePair<string, string> kvp in extIdx.ExternIndex)
            {
              DsXMLExport11.EXT_INDEXRow row = ds.EXT_INDEX.NewEXT_INDEXRow();
              row.DOCUMENTSRow = docRow;
              row.NAME = kvp.Key;
              row.WERT = kvp.Value;
              lExtIndexRows.Add(row);
              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " foreach (KeyValuePair<string, string> kvp in idx.IndexFields) ADD " + kvp.Key + " : " + kvp.Value);
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " ECPQR Index laden.");
            UDDocEPCQRIndex EpcQrIndex = new UDDocEPCQRIndex(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid);
            // At most one EPCQR row per document, and only when the load succeeds and returns
            // data.
            if (EpcQrIndex.Load())
            {
              UDDocEPCQRInfo row = EpcQrIndex.GetInfoData();
              if (row != null)
              {
                EpcQrIdxRow = ds.EPCQR_INDEX.NewEPCQR_INDEXRow();
                EpcQrIdxRow.DOCUMENTSRow = docRow;
                EpcQrIdxRow.Z01 = row.Z01;
                EpcQrIdxRow.Z02 = row.Z02;
                EpcQrIdxRow.Z03 = row.Z03;
                EpcQrIdxRow.Z04 = row.Z04;
                EpcQrIdxRow.Z05 = row.Z05;
                EpcQrIdxRow.Z06 = row.Z06;
                EpcQrIdxRow.Z07 = row.Z07;
                EpcQrIdxRow.Z08 = row.Z08;
                EpcQrIdxRow.Z09 = row.Z09;
                EpcQrIdxRow.Z10 = row.Z10;
                EpcQrIdxRow.Z11 = row.Z11;
              }
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " KostenstellenAufteilung Index laden.");
            KostenstellenaufteilungCollection KostCollection = new KostenstellenaufteilungCollection(_SystemContext.Data.GetBaseSystemContext(), Heftung.Guid);
            // A failed load is only logged; the document is still exported without cost-split
            // rows.
            if(KostCollection.Load())
            {
              foreach(KostenstellenaufteilungInfo info in KostCollection.GetInfoData())
              {
                DsXMLExport11.KOSTENSTELLENAUFTEILUNGENRow row = ds.KOSTENSTELLENAUFTEILUNGEN.NewKOSTENSTELLENAUFTEILUNGENRow();
                row.DOCUMENTSRow = docRow;
                row.BU_ID_ART = info.BU_ID_ART;
                row.BU_ID = info.BU_ID;
                row.KOST_ART = info.KOST_ART;
                row.KOST_NR = info.KOST_NR;
                row.KOST_BEZ = info.KOST_BEZ;
                row.BETRAG = info.BETRAG;
                row.PROZENT = info.PROZENT;
                row.MENGE = info.MENGE;
                row.KUERZEL = info.KUERZEL;
                row.ERSTELLT = info.ERSTELLT;

                lKostAufteilungRows.Add(row);
              }
            }
            else
            {
              if(_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " KostenstellenAufteilung Index wurde nicht geladen.");
            }
            #endregion

            if (_SystemContext.Data.LOG_ARC_EXPORT)
            {
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Einstellung OnlyXML: {2}", sMsgKlassenName, Environment.NewLine, _bOnlyXML));
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Dateien füllen ....");
            }
            if (!_bOnlyXML)
            {
              // A fresh GUID folder under the user's DEF_TMP. It serves as scratch space for
              // container conversion and is deleted recursively at the end of this block. If it
              // cannot be created, the method returns false before the files step.
              string sTempPath = System.IO.Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
              try
              {
                System.IO.Directory.CreateDirectory(sTempPath);
              }
              catch (Exception)
              {
                _sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.", sTempPath);
                return false;
              }
              // Page files go to Exportfiles under the export directory; CreateDirectory does
              // nothing if it already exists.
              string sExportFilesDir = string.Format(@"{0}\{1}", _ExportDir, _strExpFilesDirName);
              Directory.CreateDirectory(sExportFilesDir);

              // Originals are pages with a non-blank ORGINAL value. The Origins folder is created
              // only if such pages exist and originals are enabled.
              CPage[] DocsWithOrigins = Heftung.ItemCollection.Cast<CPage>().Where(c => !string.IsNullOrWhiteSpace(c.Data.ORGINAL)).ToArray();
              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Anzahl Originale: {2} - Export mit Originalen: {3}", sMsgKlassenName, Environment.NewLine, DocsWithOrigins.Length, _bExportWithOrigins));
              string OriginsPath = string.Empty;
              if (DocsWithOrigins.Length > 0 && _bExportWithOrigins)
              {
                OriginsPath = Path.Combine(_ExportDir, _strExpFilesDirName, "Origins");
                if (!Directory.Exists(OriginsPath))
                {
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle AusgabeVerzeichnis der Originale: " + OriginsPath);
                  Directory.CreateDirectory(OriginsPath);
                }
              }
              // When the first page is an XML file that GetXInvoiceType recognizes as an
              // e-invoice, the document is exported page by page even if MULTI_TIFF or PDF is
              // configured, so the XML is not merged into an image file.
              bool bIsXInvoice = false; // prüfen ob das 1. Dokument eine xRechnung ist
              if (Heftung.ItemCollection.Count > 0 && (Heftung.ItemCollection[0] as CPage).DocFile != null && (Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
              {
                bIsXInvoice = CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != CHelpers.XRECHNUNG_TYPE.UNKNOWN;
              }

              // DEFAULT output, an empty document or an e-invoice takes the per-page path.
              // MULTI_TIFF and PDF take the merge path. Any other output type rejects the
              // document.
              if (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0 || bIsXInvoice)
              {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.DEFAULT || Heftung.ItemCollection.Count == 0)");
                foreach (CPage page in Heftung.ItemCollection)
                {
                  common_cs.PAGE_UNION pageUnion = page.GetAs_PAGE_UNION();
                  DsXMLExport11.FILESRow row = ds.FILES.NewFILESRow();

                  row.SYS_ID = page.DocFile.Data.SYS_ID;
                  row.DOCUMENTSRow = docRow;
                  // ART tells the file kind in FILES: 0 here for the page document, 3 for
                  // thumbnails, 1 for full text, 4 for annotations, 6 for the branded render and 8
                  // for originals, as the blocks below set them.
                  row.ART = 0;
                  row.MD5 = page.DocFile.Data.MD5;
                  row.ERSTELLT = page.DocFile.Data.ERSTELLT;
                  row.FILESIZE = page.DocFile.Data.FILESIZE;
                  row.ERSTELLER = sKuerzel;
                  row.SEITENNR = page.Data.POS;

                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge DocFile hinzu: " + page.DocFile.Data.SYS_ID);
                  // The file is fetched straight into Exportfiles and then renamed to a new
                  // uppercase GUID with its original extension, so names from different documents
                  // cannot clash.
                  FileInfo fiDoc = page.DocFile.GetFile(sExportFilesDir);
                  string sFileExtension = fiDoc.Extension;
                  string sGuid = Guid.NewGuid().ToString("N").ToUpper();
                  string sNewFileName = Path.Combine(sExportFilesDir, sGuid + sFileExtension);
                  // FileInfo.MoveTo updates the object's FullName to the new path, so DATEINAME
                  // below records the GUID name. Each moved path is also recorded for deletion if
                  // the document is finally rejected.
                  fiDoc.MoveTo(sNewFileName);

                  if (fiDoc != null)
                  {
                    row.DATEINAME = fiDoc.FullName;
                    lilCleanedDirs.Add(fiDoc.FullName);
                    lFileRows.Add(row);
                  }
                  else
                  {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                      LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} (fiDoc == null) bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));
                    bAllowExport = false;
                    break;
                  }

                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Export mit Annotations: {2}", sMsgKlassenName, Environment.NewLine, _bExportWithAnnoBranding));
                  // Only picture pages get a branded TIF with annotations burned in. A failed
                  // render throws and, through the outer catch, rejects the whole document.
                  if (_bExportWithAnnoBranding && CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                  {
                    string sFileId = Guid.NewGuid().ToString("N").ToUpper();
                    string sOutPathName = Path.Combine(sExportFilesDir, sFileId);
                    string sOutFile = Path.ChangeExtension(sOutPathName, SINGLE_FILE_FORMAT.TIF.ToString());
                    SINGLE_FILE_FORMAT? fileFormat =  SINGLE_FILE_FORMAT.TIF;
                    if (CreateViewExportFile(pageUnion, DOK_ART.DOC_ANN_BRANDING_VIEW, sOutFile, fileFormat.Value, out EXPORT_FILE_INFO info, Heftung.SystemContext))
                    {
                      row = ds.FILES.NewFILESRow();

                      row.SYS_ID = sFileId;
                      row.DOCUMENTSRow = docRow;
                      row.ART = 6;
                      row.MD5 = info.MD5;
                      row.ERSTELLT = info.ERSTELLT;
                      row.FILESIZE = info.FILESIZE;
                      row.ERSTELLER = sKuerzel;
                      row.SEITENNR = page.Data.POS;
                      row.DATEINAME = sOutFile;

                      lilCleanedDirs.Add(sOutFile);
                      lFileRows.Add(row);
                    }
                    else
                    {
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                      throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                    }
                  }
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Thumbs....");
                  // Thumbnail, full-text and annotation files are exported only when the page has
                  // them with both SYS_ID and DATEINAME filled.
                  if (page.ThumbFile != null && (!string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID)) && (!string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME)))
                  {
                    row = ds.FILES.NewFILESRow();

                    row.SYS_ID = page.ThumbFile.Data.SYS_ID;
                    row.DOCUMENTSRow = docRow;
                    row.ART = 3;
                    row.MD5 = page.ThumbFile.Data.MD5;
                    row.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
                    row.FILESIZE = page.ThumbFile.Data.FILESIZE;
                    row.ERSTELLER = sKuerzel;
                    row.SEITENNR = page.Data.POS;
                    FileInfo fiThmb = page.ThumbFile.GetFile(sExportFilesDir);
                    sFileExtension = fiThmb.Extension;
                    sGuid = Guid.NewGuid().ToString("N").ToUpper();
                    sNewFileName = Path.Combine(sExportFilesDir, sGuid + sFileExtension);
                    fiThmb.MoveTo(sNewFileName);

                    if (fiThmb != null)
                    {
                      row.DATEINAME = fiThmb.FullName;
                      lilCleanedDirs.Add(fiThmb.FullName);
                      lFileRows.Add(row);
                    }
                    else
                    {
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} (page.ThumbFile == null) bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));
                      bAllowExport = false;
                      break;
                    }
                  }
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Volltext....");
                  if (page.FullTextFile != null && (!string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID)) && (!string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME)))
                  {
                    row = ds.FILES.NewFILESRow();

                    row.SYS_ID = page.FullTextFile.Data.SYS_ID;
                    row.DOCUMENTSRow = docRow;
                    row.ART = 1;
                    row.MD5 = page.FullTextFile.Data.MD5;
                    row.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                    row.FILESIZE = page.FullTextFile.Data.FILESIZE;
                    row.ERSTELLER = sKuerzel;
                    row.SEITENNR = page.Data.POS;
                    FileInfo fiFulltext = page.FullTextFile.GetFile(sExportFilesDir);
                    sFileExtension = fiFulltext.Extension;
                    sGuid = Guid.NewGuid().ToString("N").ToUpper();
                    sNewFileName = Path.Combine(sExportFilesDir, sGuid + sFileExtension);
                    fiFulltext.MoveTo(sNewFileName);

                    if (fiFulltext != null)
                    {
                      row.DATEINAME = fiFulltext.FullName;
                      lilCleanedDirs.Add(fiFulltext.FullName);
                      lFileRows.Add(row);
                    }
                    else
                    {
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} (page.FullTextFile == null) bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));
                      bAllowExport = false;
                      break;
                    }

                  }
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Anmerkungen....");
                  if (page.AnnoFile != null && (!string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID)) && (!string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME)))
                  {
                    row = ds.FILES.NewFILESRow();

                    row.SYS_ID = page.AnnoFile.Data.SYS_ID;
                    row.DOCUMENTSRow = docRow;
                    row.ART = 4;
                    row.MD5 = page.AnnoFile.Data.MD5;
                    row.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                    row.FILESIZE = page.AnnoFile.Data.FILESIZE;
                    row.ERSTELLER = sKuerzel;
                    row.SEITENNR = page.Data.POS;
                    FileInfo fiAnno = page.AnnoFile.GetFile(sExportFilesDir);
                    sFileExtension = fiAnno.Extension;
                    sGuid = Guid.NewGuid().ToString("N").ToUpper();
                    sNewFileName = Path.Combine(sExportFilesDir, sGuid + sFileExtension);
                    fiAnno.MoveTo(sNewFileName);

                    if (fiAnno != null)
                    {
                      row.DATEINAME = fiAnno.FullName;
                      lilCleanedDirs.Add(fiAnno.FullName);
                      lFileRows.Add(row);
                    }
                    else
                    {
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} (page.AnnoFile == null) bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));
                      bAllowExport = false;
                      break;
                    }
                  }
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Exportiere Originale....");
                  // Originals are moved into the Origins folder under the row's SYS_ID name. Their
                  // MD5 is computed from the file itself, creator is "SU", and the creation time
                  // is taken from the page's document file.
                  if (_bExportWithOrigins)
                  {
                    if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                    {
                      // CSysOrigin resolves the stored ORGINAL value to a file path. Its Clean
                      // call after the move releases whatever it prepared.
                      CSysOrigin Origin = new CSysOrigin(null);
                      string sOriginName = Origin.GetOriginFilePath(page.Data.ORGINAL);
                      FileInfo OriginFile = null;
                      try
                      {
                        OriginFile = new FileInfo(sOriginName);
                      }
                      catch (Exception)
                      {

                        bAllowExport = false;
                        break;
                      }
                      row = ds.FILES.NewFILESRow();

                      row.SYS_ID = Guid.NewGuid().ToString("N");
                      row.DOCUMENTSRow = docRow;
                      row.ART = 8;
                      row.MD5 = CHelpers.ComputeHash(OriginFile.FullName);
                      row.ERSTELLT = page.DocFile.Data.ERSTELLT;
                      row.FILESIZE = OriginFile.Length;
                      row.ERSTELLER = "SU";
                      row.SEITENNR = page.Data.POS;
                      sFileExtension = OriginFile.Extension;
                      sGuid = Guid.NewGuid().ToString("N").ToUpper();
                      sNewFileName = Path.Combine(OriginsPath, row.SYS_ID + sFileExtension);
                      OriginFile.MoveTo(sNewFileName);

                      if (OriginFile != null)
                      {
                        row.DATEINAME = OriginFile.FullName;
                        lilCleanedDirs.Add(OriginFile.FullName);
                        lFileRows.Add(row);
                      }
                      else
                      {
                        bAllowExport = false;
                        break;
                      }
                      Origin.Clean();
                    }
                  }
                }
              }
              else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)
              {
                // Merge path: each page's document file is fetched into the per-user temp
                // directory, and its path goes into TiffArray at the page's index, so the merged
                // file keeps page order.
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (_fileOutType == ExtDmsOutFileType.MULTI_TIFF || _fileOutType == ExtDmsOutFileType.PDF)");
                List<common_cs.PAGE_UNION> Pages = new List<common_cs.PAGE_UNION>();
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Anzahl Dokumante in der Heftung: {2}", sMsgKlassenName, Environment.NewLine, Heftung.ItemCollection.Count));
                string[] TiffArray = new string[Heftung.ItemCollection.Count];
                for (int i = 0; i < Heftung.ItemCollection.Count; ++i)
                {
                  CPage page = Heftung.ItemCollection[i] as CPage;
                  common_cs.PAGE_UNION pageUnion = page.GetAs_PAGE_UNION();
                  Pages.Add(pageUnion);
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole DocFile....");
                  // A page whose file cannot be fetched stops the loop and rejects the document.
                  FileInfo fiDoc = page.DocFile.GetFile(_diTempDir.FullName);
                  if (fiDoc != null)
                  {
                    lilCleanedDirs.Add(fiDoc.FullName);
                    TiffArray[i] = fiDoc.FullName;

                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                      LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Export mit Originalen: {2}", sMsgKlassenName, Environment.NewLine, _bExportWithOrigins));
                    if (_bExportWithOrigins)
                    {
                      if (!string.IsNullOrWhiteSpace(page.Data.ORGINAL))
                      {
                        CSysOrigin Origin = new CSysOrigin(null);
                        string sOriginName = Origin.GetOriginFilePath(page.Data.ORGINAL);
                        FileInfo OriginFile = null;
                        try
                        {
                          OriginFile = new FileInfo(sOriginName);
                        }
                        catch (Exception)
                        {

                          bAllowExport = false;
                          break;
                        }
                        DsXMLExport11.FILESRow row = ds.FILES.NewFILESRow();

                        row.SYS_ID = Guid.NewGuid().ToString("N");
                        row.DOCUMENTSRow = docRow;
                        row.ART = 8;
                        row.MD5 = CHelpers.ComputeHash(OriginFile.FullName);
                        row.ERSTELLT = page.DocFile.Data.ERSTELLT;
                        row.FILESIZE = OriginFile.Length;
                        row.ERSTELLER = "SU";
                        row.SEITENNR = page.Data.POS;
                        string sFileExtension = OriginFile.Extension;
                        string sGuid = Guid.NewGuid().ToString("N").ToUpper();
                        string sNewFileName = Path.Combine(OriginsPath, row.SYS_ID + sFileExtension);
                        OriginFile.MoveTo(sNewFileName);

                        if (OriginFile != null)
                        {
                          row.DATEINAME = OriginFile.FullName;
                          lilCleanedDirs.Add(OriginFile.FullName);
                          lFileRows.Add(row);
                        }
                        else
                        {
                          bAllowExport = false;
                          break;
                        }
                        Origin.Clean();
                      }
                    }
                  }
                  else
                  {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                      LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} (fiDoc==null) - bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));
                    bAllowExport = false;
                    break;
                  }
                }
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));
                // Merging runs only if every page was fetched. Its result decides bAllowExport, so
                // a failed conversion also rejects the document.
                if (bAllowExport)
                {
                  // Author metadata has the form "kuerzel (name)", using the archivar override
                  // when one is active.
                  string sAuthor = string.Format("{0} ({1})", sKuerzel, sUserName);
                  // GetTempFileName creates an empty temporary file. The converters write into it,
                  // and the finally block deletes it whatever happens.
                  string sMultipageTifPath = System.IO.Path.GetTempFileName();
                  bool bCreateMultiSuccess = false;
                  try
                  {
                    string sFiletype = string.Empty;
                    if (_fileOutType == ExtDmsOutFileType.PDF)
                    {
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle PDF....");
                      // A searchable PDF is built with language code deu and the data folder
                      // Res\Data under DEF_BIN. The document and parent folder names go in as
                      // metadata.
                      string sTessData = System.IO.Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
                      bCreateMultiSuccess = PDFHelper.CreateSearchablePDFfromTiff(TiffArray, sMultipageTifPath, "deu", sTessData, Heftung.Name, sAuthor, Heftung.Parent.Name, "", sAuthor, _UserContext.Data.SystemContext);
                      sFiletype = "PDF";
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Erstelle PDF....{2}", sMsgKlassenName, Environment.NewLine, bCreateMultiSuccess));
                    }
                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                    {
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Erstelle MULTITIFF....");
                      // GdPicture reports a status; only OK counts as success.
                      GdPicture.GdPictureStatus status = ImageHelper.ConvertToMultiTiff(TiffArray, sMultipageTifPath);
                      bCreateMultiSuccess = (status == GdPicture.GdPictureStatus.OK);
                      sFiletype = "TIF";
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Erstelle MULTITIFF....{2}", sMsgKlassenName, Environment.NewLine, bCreateMultiSuccess));
                    }

                    if (bCreateMultiSuccess)
                    {
                      lilCleanedDirs.Add(sMultipageTifPath);

                      string sFileId = Guid.NewGuid().ToString("N");
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Temporäre Dateien zum Löschen: " + sMultipageTifPath);
                      // The merged file is copied into Exportfiles under a lowercase GUID with
                      // extension PDF or TIF, overwriting any file of that name.
                      string sOutPathName = Path.Combine(sExportFilesDir, sFileId + "." + sFiletype);
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Kopiere Datei: " + sMultipageTifPath + " nach " + sOutPathName);
                      File.Copy(sMultipageTifPath, sOutPathName, true);
                      FileInfo fiOut = new FileInfo(sOutPathName);

                      if (fiOut != null)
                      {
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumen....");
                        DsXMLExport11.FILESRow fileRow;
                        // After a successful merge the single page files are no longer needed and
                        // are deleted. Failures are only logged.
                        foreach (string file in TiffArray)
                        {
                          if (File.Exists(file))
                          {
                            try
                            {
                              if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche : " + file);
                              File.Delete(file);
                            }
                            catch (Exception ex)
                            {
                              if (_SystemContext.Data.LOG_ARC_EXPORT)
                                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Fehler beim Löschen von: {2} - Details: {3}", sMsgKlassenName, Environment.NewLine, file, ex));
                            }
                          }
                        }
                        fileRow = ds.FILES.NewFILESRow();
                        fileRow.SYS_ID = sFileId;
                        fileRow.DOCUMENTSRow = docRow;
                        fileRow.ART = 0;
                        fileRow.MD5 = CHelpers.ComputeHash(fiOut.FullName);
                        fileRow.ERSTELLT = fiOut.LastWriteTime;
                        fileRow.FILESIZE = fiOut.Length;
                        fileRow.ERSTELLER = sKuerzel;
                        // The merged file is one row with SEITENNR 1. MD5 and ERSTELLT are taken
                        // from the copied file itself.
                        fileRow.SEITENNR = 1;
                        fileRow.DATEINAME = fiOut.FullName;
                        lFileRows.Add(fileRow);
                      }
                      else
                      {
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " (bCreateMultiSuccess): false");
                        bCreateMultiSuccess = false;
                      }
                    }
                  }
                  catch (Exception ex)
                  {
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                      LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Fehler (ExpDocument) Details: {2}", sMsgKlassenName, Environment.NewLine, ex));
                    // A conversion exception also opens a message box with the text, which blocks
                    // until dismissed when run interactively.
                    MessageBox.Show(ex.Message);
                    bCreateMultiSuccess = false;
                  }
                  finally
                  {
                    try
                    {
                      if (File.Exists(sMultipageTifPath))
                        File.Delete(sMultipageTifPath);
                    }
                    catch (Exception ex)
                    {
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Fehler beim Löschen von: {2} - Details: {3}", sMsgKlassenName, Environment.NewLine, sMultipageTifPath, ex));
                    }
                  }
                  // Without a successful merge the document is rejected even when every page was
                  // fetched.
                  bAllowExport = bCreateMultiSuccess;
                }
                // For containers the branded version is one extra file in the same format.
                // sTempPath is passed in as the scratch folder for the conversion.
                if (((bAllowExport) && (_bExportWithAnnoBranding)))
                {
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Eingebrannte Anmerkungen...");
                  CONTAINER_FILE_FORMAT? contFileFormat;
                  contFileFormat = null;
                  try
                  {
                    string sFileId = Guid.NewGuid().ToString("N").ToUpper();
                    string sOutPathName = Path.Combine(sExportFilesDir, sFileId);

                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                      LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} AusgabeTyp (_fileOutType): {2}", sMsgKlassenName, Environment.NewLine, _fileOutType));

                    // Only PDF and MULTI_TIFF map to a container format. The extension is added to
                    // the GUID name, e.g. <GUID>.PDF.
                    if (_fileOutType == ExtDmsOutFileType.PDF)
                    {
                      contFileFormat = CONTAINER_FILE_FORMAT.PDF;
                      sOutPathName = Path.ChangeExtension(sOutPathName, "PDF");
                    }
                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                    {
                      contFileFormat = CONTAINER_FILE_FORMAT.MULTI_TIF;
                      sOutPathName = Path.ChangeExtension(sOutPathName, "TIF");
                    }
                    if (contFileFormat.HasValue)
                    {
                      if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " CreateViewExportFile...");
                      // The row's ART comes from the file info returned by the conversion, not
                      // from a fixed code. A false result throws, and the catch below rejects the
                      // document and records the Heftung Guid in the message.
                      if (CreateViewExportFile(Pages.ToArray(), DOK_ART.DOC_ANN_BRANDING_VIEW, sTempPath, sOutPathName, _UserContext, contFileFormat.Value, out EXPORT_FILE_INFO info))
                      {

                        DsXMLExport11.FILESRow fileRow = ds.FILES.NewFILESRow();
                        fileRow.SYS_ID = sFileId;
                        fileRow.DOCUMENTSRow = docRow;
                        fileRow.ART = (int)info.ART;
                        fileRow.MD5 = info.MD5;
                        fileRow.ERSTELLT = info.ERSTELLT;
                        fileRow.FILESIZE = info.FILESIZE;
                        fileRow.ERSTELLER = sKuerzel;
                        fileRow.SEITENNR = 1;
                        fileRow.DATEINAME = sOutPathName;
                        lilCleanedDirs.Add(sOutPathName);
                        lFileRows.Add(fileRow);
                      }
                      else
                      {
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " contFileFormat == null");
                        throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
                      }
                    }
                  }
                  catch (Exception ex)
                  {
                    _sLastErrorMessage += string.Format("{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}",
                      Heftung.Guid, Environment.NewLine, ex.Message);
                    bAllowExport = false;
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                      LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " " + _sLastErrorMessage);
                  }
                }
              }
              else
                bAllowExport = false;

              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumarbeiten....");
              try
              {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche: " + sTempPath);
                // The scratch folder is deleted recursively. A failure is only added to
                // _sLastErrorMessage and does not reject the document.
                System.IO.Directory.Delete(sTempPath, true);
              }
              catch (Exception ex1)
              {
                _sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", sTempPath, Environment.NewLine, ex1.Message);
              }
            }

            #region DmsHistory

            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....");
            // The DMS history is looked up by HEFT_ID and stored on the document row. On error the
            // column is simply left unset.
            var historyInfos = GetDMS_AnmerkungenByDocUid(docRow.HEFT_ID
                                                  , _SystemContext
                                                  , connDms);
            if (historyInfos.Error == null)
            {
              docRow.DMS_HISTORY = historyInfos.Result;
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT) LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie Einträge....OK");
            #endregion
          }
        }
        catch (Exception ex)
        {
          // Any exception in the index or files steps rejects the document. Rows staged so far are
          // dropped and their files are deleted further down.
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Fehler: {2}", sMsgKlassenName, Environment.NewLine, ex));
          _sLastErrorMessage += ex.Message;
          bAllowExport = false;
        }
        finally
        {
          // connDms is the variable from the using block, so this extra Close and Dispose runs on
          // an object already disposed when the using block ended normally.
          if (connDms != null)
          {
            connDms.Close();
            connDms.Dispose();
          }
        }
        #endregion
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} bAllowExport: {2}", sMsgKlassenName, Environment.NewLine, bAllowExport));
        // Commit step: the document row is added first, then its dependent rows, so every staged
        // row links to a row that is already in the DataSet.
        if (bAllowExport)
        {
          ds.DOCUMENTS.AddDOCUMENTSRow(docRow);

          #region Buchungen
          if (isInvoice)
          {
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Main-Row hinzu...");
            // MainRow is not null here because it was built in the same invoice branch.
            ds.Main.AddMainRow(MainRow);
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Split-Rows hinzu...");
            foreach (DsXMLExport11.SplitRow row in lSplitRows)
            {
              ds.Split.AddSplitRow(row);
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Sachkonten hinzu...");
            foreach (CSachkonto kto in lSachKonten)
            {
              DsXMLExport11.KONTENRow ktoRow = ds.KONTEN.NewKONTENRow();
              ktoRow.KANZLEI = kto.Kanzlei;
              ktoRow.BETRIEBNR = kto.BetriebsNr;
              ktoRow.NR = kto.Nr;
              ktoRow.BESCHREIBUNG = kto.StrBeschreibung;
              ktoRow.KST = kto.KST;
              ktoRow.KTR = kto.KTR;

              // A Sachkonto is added only if no row with the same KANZLEI, BETRIEBNR and NR
              // exists. Its sub-accounts are added only together with a new account, so a
              // sub-account for an account exported earlier in the run is not added again.
              DataRow[] _tempRows = ds.KONTEN.Select(String.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", ktoRow.KANZLEI, ktoRow.BETRIEBNR, ktoRow.NR));
              if (_tempRows.Length == 0)
              {
                ds.KONTEN.AddKONTENRow(ktoRow);
                if (kto.Unterkonten != null && kto.Unterkonten.Length > 0)
                {
                  foreach (var ukto in kto.Unterkonten)
                  {
                    DsXMLExport11.UNTERKONTENRow unkontRow = ds.UNTERKONTEN.NewUNTERKONTENRow();
                    unkontRow.KONTENRowParent = ktoRow;
                    unkontRow.KANZLEI = ukto.KANZLEI;
                    unkontRow.BETRIEBNR = ukto.BETRIEBNR;
                    unkontRow.SK_NR = ukto.SK_NR;
                    unkontRow.UKNR = ukto.UKNR;
                    unkontRow.BESCHREIBUNG = ukto.BEZEICHNUNG;
                    ds.UNTERKONTEN.AddUNTERKONTENRow(unkontRow);
                  }
                }
              }
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Personenkonten hinzu...");
            foreach (DsXMLExport11.PERSONENKONTENRow pktRow in lPersonenkontenRows)
            {
              // Personal accounts are deduplicated by KANZLEI, BETRIEBNR, NR and SA, so the up to
              // three rows per account number can all stay.
              DataRow[] _tempRows = ds.PERSONENKONTEN.Select(String.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", pktRow.KANZLEI, pktRow.BETRIEBNR, pktRow.NR, pktRow.SA));
              if (_tempRows.Length == 0)
                ds.PERSONENKONTEN.AddPERSONENKONTENRow(pktRow);
            }
          }
          #endregion

          #region Wareneingang
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Wareneingang hinzu...");
          // Goods receipts and Bu-Wk lines are added in that order to the same WARENEINGANG table.
          foreach (DsXMLExport11.WARENEINGANGRow row in lWareneingangRows)
          {
            ds.WARENEINGANG.AddWARENEINGANGRow(row);
          }
          foreach (DsXMLExport11.WARENEINGANGRow row in lBuWkRows)
          {
            ds.WARENEINGANG.AddWARENEINGANGRow(row);
          }
          #endregion

          #region Index
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Index hinzu...");
          foreach (DsXMLExport11.INDEXRow row in lIndexRows)
          {
            ds.INDEX.AddINDEXRow(row);
          }
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge externen Index hinzu...");
          foreach (DsXMLExport11.EXT_INDEXRow row in lExtIndexRows)
          {
            ds.EXT_INDEX.AddEXT_INDEXRow(row);
          }
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge EPCQR Index hinzu...");
          if (EpcQrIdxRow != null)
            ds.EPCQR_INDEX.AddEPCQR_INDEXRow(EpcQrIdxRow);

          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge KostenstellenAufteilungen hinzu...");
          foreach(DsXMLExport11.KOSTENSTELLENAUFTEILUNGENRow row in lKostAufteilungRows)
          {
            ds.KOSTENSTELLENAUFTEILUNGEN.AddKOSTENSTELLENAUFTEILUNGENRow(row);
          }
          #endregion

          #region Dateien
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Füge Dateien hinzu...");
          foreach (DsXMLExport11.FILESRow row in lFileRows)
          {
            ds.FILES.AddFILESRow(row);
          }
          #endregion

          #region DocState
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Setze DocState: {2}", sMsgKlassenName, Environment.NewLine, _bSetDocState));
          if (_bSetDocState)
          {
            DocState state = new DocState();

            // NONE is first turned into NOT_EXPORTED so that OR-ing a flag below produces a proper
            // combined state.
            if(Heftung.ExportStatus == ExportingState.NONE)
              Heftung.ExportStatus = ExportingState.NOT_EXPORTED;
            // FIBU mode adds the FIBU flag and a "FIBU-Export am" date in yyyy-MM-dd form. DMS
            // mode adds the DMS flag and "DMS-Export am", and also locks the document for editing.
            if(_ignoreSignallightStateOnXMLExport)
            {
              state.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;
              idx.SetIndexField("FIBU-Export am", System.DateTime.Now.ToString("yyyy-MM-dd"));
            }
            else
            {
              state.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
              idx.SetIndexField("DMS-Export am", System.DateTime.Now.ToString("yyyy-MM-dd"));
              state.EditingState = EditingState.LOCKED;
            }
            // The index is saved before the new state is assigned, so the date field is stored
            // even if the state assignment throws.
            idx.SaveToDB(_SystemContext);
            Heftung.DocumentState = state;
          }
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Füge Heftung zu _lExportedDocs hinzu : {2}", sMsgKlassenName, Environment.NewLine, _lExportedDocs.Count));
          // Tracked for the rollback in Close. A document is added only after its rows and state
          // were committed.
          _lExportedDocs.Add(Heftung);
          #endregion
        }
        else
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
            LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Aufräumen....");
          // On rejection every file recorded for this document is deleted: copied pages, renders,
          // originals and the merged output. Delete errors are only logged.
          foreach (string file in lilCleanedDirs)
          {
            if (File.Exists(file))
            {
              try
              {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Lösche: " + file);
                File.Delete(file);
              }
              catch (Exception ex)
              {
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                  LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} Fehler beim Löschen: {2}", sMsgKlassenName, Environment.NewLine, ex));
              }
            }
          }
        }
        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1} bIsFolderEntry: {2}", sMsgKlassenName, Environment.NewLine, bIsFolderEntry));
        // Chain export runs only after a committed document. Its failure is only logged and does
        // not change this method's return value.
        if (bAllowExport && Heftung.HasChain && _bExportWithChainedDocs)
        {
          UAManagement.BoolResult exportResult = DoExportChainDokuments(Heftung.Guid, idx.GetIndexField("ArchivID"));
          if(!UAManagement.BoolResult.ToBool(exportResult))
          {
            if (_SystemContext.Data.LOG_ARC_EXPORT)
            {
              string sErrMsg = exportResult.Error == null ? "" : exportResult.Error.ErrorMsg;
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sErrMsg);
            }
          }
        }
        // Outside a folder run each document gets its own file: the export is closed right away,
        // and bIsOpen is reset so the next call opens a new Export_NNNN.xml.
        if (!bIsFolderEntry)
        {
          bIsOpen = false;
          if (!Close())
            return false;
        }

        // Only committed documents are counted for GetReport. Filtered or rejected ones are not.
        if (bAllowExport)
          ++nExportedDocCounter;

        if (_SystemContext.Data.LOG_ARC_EXPORT)
          LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, string.Format("{0}::ExpDocument{1}Rückgabewert (ExpDocument): {2} - ExportedDocCounter: {3}", sMsgKlassenName, Environment.NewLine, bAllowExport, nExportedDocCounter));
        return bAllowExport;
      }
      finally
      {
        try
        {
          if (_SystemContext.Data.LOG_ARC_EXPORT)
          {
            // With logging on, the whole DataSet is serialized to the log as a WARN entry after
            // every document, whatever the outcome. Logging errors are ignored.
            DsXMLExport11 ds = (DsXMLExport11)_Data;
            using (StringWriter sw = new StringWriter())
            {
              ds.WriteXml(sw);
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.WARN, sMsgKlassenName + "::ExpDocument-Finally" + Environment.NewLine + " XML-Result: " + Environment.NewLine + " " + sw.ToString());
            }
          }
        }
        catch (Exception)
        {

        }
      }

    }

    /// <summary>
    /// Hook for derived classes; this version exports the chain with bIsArchiv false.
    /// </summary>
    internal virtual UAManagement.BoolResult DoExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID)
    {
      return ExportChainDokuments(sExportHft_UID, sExportHft_UID, false);
    }

    /// <summary>
    /// Appends the archive documents linked to one exported document as extra DOCUMENTS rows, each
    /// joined to it by a CHAIN_DOCUMENTS row. A failed linked document is skipped and its message
    /// collected. The BoolResult is false when the chain cannot be read, when a document's archive
    /// index cannot be transferred or a document fails to export, or on an unexpected exception.
    /// </summary>
    protected UAManagement.BoolResult ExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID, bool bIsArchiv)
    {
      UAManagement.BoolResult bRetValue = new UAManagement.BoolResult() { Result = true };
      DsXMLExport11 ds = (DsXMLExport11)_Data;

      string msgStartAssign = "Das Link-Ursprunsgdokument GUId:" + sExportHft_UID;
      string sTempPath = string.Empty;
      try
      {
        if (!OnlyXML)
        {
          // Archive documents are fetched into a unique folder under the system temp path. The
          // finally block deletes it recursively; with OnlyXML nothing is fetched and no folder is
          // created.
          sTempPath = CHelpers.CreateUniquePath(Path.GetTempPath()); // zum temporären Auslagern von mit verlinkte Archivdokumente
        }

        // Without a predecessor ID the chain cannot be resolved. This returns right away with an
        // error and nothing added.
        if (string.IsNullOrEmpty(sChainDocPREDECESSOR_ID))
        {
          bRetValue.Result = false;
          string m = msgStartAssign + ". Die verlinkte Dokumente konnten nicht ermittelt werden. " + Environment.NewLine + " PREDECESSOR_ID ist nicht gesetzt.";
          bRetValue.Error = new UAManagement.CManageError(m);
          return bRetValue;
        }
        bool bSuccess = false;
        ChainedDocsChecker.CHAINED_DOC[] linkedDocs = ChainedDocsChecker.GetChainedDocs(sChainDocPREDECESSOR_ID, _SystemContext.Data.DBContext.ConnStrUD, out bSuccess, _SystemContext.Data.CurrentCultureInfo, bIsArchiv);

        if (!(!bSuccess && linkedDocs != null) || linkedDocs.Length == 0)
        {
          bRetValue.Result = false;
          string m = msgStartAssign + ". Die verlinkte Dokumente konnten nicht ermittelt werden. " + Environment.NewLine + ChainedDocsChecker.GetLastError();
          bRetValue.Error = new UAManagement.CManageError(m);
          return bRetValue;
        }

        if (_arc == null)
          _arc = new Dralalio.Common.Archive(_UserContext);

        List<string> lFilestoClean = null;
        using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
        {
          conn.Open();
          string sKuerzel = _UserContext.Data.StrKuerzel;
          foreach (ChainedDocsChecker.CHAINED_DOC linkArcDoc in linkedDocs)
          {
            bool addBack = true;
            string msg = "Im Archiv verlinktes Dokument UID_THIS:" + linkArcDoc.id;
            if (!_bOnlyXML)
            {
              lFilestoClean = new List<string>();
            }

            // A linked document whose HEFT_ID is already in DOCUMENTS is not exported again. It
            // only gets a chain row whose SUCCESSOR is the archive id itself.
            if (ds.DOCUMENTS.FirstOrDefault(f => f.HEFT_ID == linkArcDoc.id) != null)
            {
              DsXMLExport11.CHAIN_DOCUMENTSRow chExisting = ds.CHAIN_DOCUMENTS.NewCHAIN_DOCUMENTSRow();
              chExisting.ERSTELLT = linkArcDoc.erstellt;
              chExisting.PREDECESSOR = sExportHft_UID;
              chExisting.SUCCESSOR = linkArcDoc.id;
              ds.CHAIN_DOCUMENTS.AddCHAIN_DOCUMENTSRow(chExisting);
              continue;
            }
            // prüfen ob der Benutzer ein Zugriffsrecht hat
            if (!_arc.AuthorizeDocAccess(sKuerzel, linkArcDoc.id))
            {
              // A denied access only adds a message and skips the document. Unlike the other
              // per-document failures, it leaves Result true.
              string msgDetails = "Der Zugriff auf das Archivdokument verweigert. " + msgStartAssign + ". " + msg;
              AddMessageToBoolResult(bRetValue, msgDetails, true);
              continue;
            }

            using (var connDms = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
              connDms.Open();
              List<string> lstTempFiles = new List<string>();

              #region DOCUMENTS
              DsXMLExport11.DOCUMENTSRow docRow = ds.DOCUMENTS.NewDOCUMENTSRow();
              List<Dralalio.DB.DsXMLExport11.INDEXRow> lIndexRows = new List<DsXMLExport11.INDEXRow>();
              List<Dralalio.DB.DsXMLExport11.EXT_INDEXRow> lExtIndexRows = new List<DsXMLExport11.EXT_INDEXRow>();
              DsXMLExport11.MainRow MainRow = null;
              List<DsXMLExport11.SplitRow> lSplitRows = new List<DsXMLExport11.SplitRow>();
              List<Konten.CSachkonto> lSachKonten = new List<CSachkonto>();
              List<DsXMLExport11.PERSONENKONTENRow> lPersonenkontenRows = new List<DsXMLExport11.PERSONENKONTENRow>();
              List<DsXMLExport11.FILESRow> lFileRows = new List<DsXMLExport11.FILESRow>();

              // Linked documents get a new random HEFT_ID. The archive id is carried only in the
              // ArchivID index row added below and as SUCCESSOR in the duplicate check above.
              docRow.HEFT_ID = Guid.NewGuid().ToString("N");
              docRow.LND_NR = ds.DOCUMENTS.Rows.Count;

              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Historie Einträge....");
              var historyInfos = GetDMS_AnmerkungenByDocUid(linkArcDoc.id
                                                    , _SystemContext
                                                    , connDms);
              if (historyInfos.Error == null)
              {
                docRow.DMS_HISTORY = historyInfos.Result;
              }
              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole Historie ChainedDocs Einträge....OK");

              if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Index Einträge....");
              #region Index
              Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection idxLinked = null;
              try
              {
                // The index for the linked document is read from the archive. The Bu-Wk and
                // goods-receipt flags of this instance are passed in.
                idxLinked = new Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), linkArcDoc.id, false, _bExportWithBuWk, false, _bExportWithWareneingang, true, true, true, true, false, false, false, false, false, false);
                // If any index part fails to transfer, Result becomes false and the document is
                // skipped. Nothing has been staged in the DataSet yet.
                if (!idxLinked.TransferFromArchive(linkArcDoc.id))
                {
                  bRetValue.Result = false;
                  string msgDetails = "Laden mindestens einen von externen Indexes aus dem Archiv war nicht erfolgreich. " + msgStartAssign + ". " + msg + ".";
                  AddMessageToBoolResult(bRetValue, msgDetails, true);
                  continue;
                }
                StringKeyValuePaarInfo[] infos = idxLinked.DocIndex.GetInfoData();
                foreach (var kvp in infos)
                {
                  DsXMLExport11.INDEXRow row = ds.INDEX.NewINDEXRow();
                  row.DOCUMENTSRow = docRow;
                  row.NAME = kvp.DicKey;
                  row.WERT = kvp.DicValue;
                  lIndexRows.Add(row);
                }
                // ArchivID is appended after the transferred fields, so the XML links the new
                // HEFT_ID to its archive source.
                DsXMLExport11.INDEXRow archIdRow = ds.INDEX.NewINDEXRow();
                archIdRow.DOCUMENTSRow = docRow;
                archIdRow.NAME = "ArchivID";
                archIdRow.WERT = linkArcDoc.id;
                lIndexRows.Add(archIdRow);
                var extInfo = idxLinked.ExtDocIndex.GetInfoData();
                foreach (var kvp in extInfo)
                {
                  DsXMLExport11.EXT_INDEXRow row = ds.EXT_INDEX.NewEXT_INDEXRow();
                  row.DOCUMENTSRow = docRow;
                  row.NAME = kvp.DicKey;
                  row.WERT = kvp.DicValue;
                  lExtIndexRows.Add(row);
                }

                // Invoice detection here uses the SYS_ARO index value matched case-insensitively,
                // because no Heftung object exists for an archive document.
                StringKeyValuePaarInfo sysAroKvp = infos.FirstOrDefault(f => f.DicKey.ToUpper() == "SYS_ARO");
                if (sysAroKvp != null && CHelpers.IsRechnung(sysAroKvp.DicValue))
                {
                  var sysMainInfo = idxLinked.FibuMainIndex.GetInfoData();
                  MainRow = ds.Main.NewMainRow();
                  MainRow.BELEGART = sysMainInfo.BELEGART;
                  MainRow.BELEGFELD_1 = sysMainInfo.BELEGFELD1;
                  MainRow.BELEGFELD_2 = sysMainInfo.BELEGFELD2;
                  MainRow.BRUTTO = sysMainInfo.BRUTTO;
                  // Nullable archive dates are copied only when set and not equal to the 1900
                  // sentinel.
                  if (sysMainInfo.BELEGDATUM.HasValue && sysMainInfo.BELEGDATUM.Value != defDateTime)
                    MainRow.DATUM = sysMainInfo.BELEGDATUM.Value;
                  MainRow.DOCUMENTSRow = docRow;
                  if (sysMainInfo.FAELLIGKEIT.HasValue && sysMainInfo.FAELLIGKEIT.Value != defDateTime)
                    MainRow.FAELLIGKEIT = sysMainInfo.FAELLIGKEIT.Value;
                  MainRow.UKNR = sysMainInfo.UKNR;
                  MainRow.GKONTO = sysMainInfo.GKONTO;
                  if (MainRow.GKONTO != -1)
                    MerkeSachKonto(_externFibu, MainRow.GKONTO, MainRow.UKNR, lSachKonten);
                  MainRow.KONTO = sysMainInfo.KONTO;
                  if (MainRow.KONTO > 0)
                    MerkeSachKonto(_externFibu, MainRow.KONTO, -1, lSachKonten);
                  MainRow.KOSTMENGE = sysMainInfo.KOSTMENGE;
                  MainRow.KOST_1 = sysMainInfo.KOST1;
                  MainRow.KOST_2 = sysMainInfo.KOST2;
                  MainRow.MWST = sysMainInfo.MWST;
                  MainRow.MWST_BETRAG_1 = sysMainInfo.MWST_BETRAG_1;
                  MainRow.NETTO = sysMainInfo.NETTO;
                  MainRow.N_T = sysMainInfo.N_T;
                  // SK_FRIST is always written; a missing value becomes 1 January 1900.
                  MainRow.SK_FRIST = sysMainInfo.SK_FRIST.HasValue ? sysMainInfo.SK_FRIST.Value : new DateTime(1900, 1, 1);
                  MainRow.SK_PERCENT = sysMainInfo.SK_PERCENT;
                  MainRow.SK_SKONTOABZUG = sysMainInfo.SK_SKONTOABZUG;
                  MainRow.SK_T = sysMainInfo.SK_T;
                  MainRow.SLBU = sysMainInfo.SL_BU;
                  if (sysMainInfo.SYS_DATUM_01.HasValue)
                    MainRow.SYS_DATUM_01 = sysMainInfo.SYS_DATUM_01.Value;
                  if (sysMainInfo.SYS_DATUM_02.HasValue)
                    MainRow.SYS_DATUM_02 = sysMainInfo.SYS_DATUM_02.Value;
                  if (sysMainInfo.SYS_DATUM_03.HasValue)
                    MainRow.SYS_DATUM_03 = sysMainInfo.SYS_DATUM_03.Value;
                  if (sysMainInfo.SYS_DATUM_04.HasValue)
                    MainRow.SYS_DATUM_04 = sysMainInfo.SYS_DATUM_04.Value;
                  if (sysMainInfo.SYS_DATUM_05.HasValue)
                    MainRow.SYS_DATUM_05 = sysMainInfo.SYS_DATUM_05.Value;
                  if (sysMainInfo.SYS_STRING_01 != null)
                    MainRow.SYS_STRING_01 = sysMainInfo.SYS_STRING_01;
                  if (sysMainInfo.SYS_STRING_02 != null)
                    MainRow.SYS_STRING_02 = sysMainInfo.SYS_STRING_02;
                  if (sysMainInfo.SYS_STRING_03 != null)
                    MainRow.SYS_STRING_03 = sysMainInfo.SYS_STRING_03;
                  if (sysMainInfo.SYS_STRING_04 != null)
                    MainRow.SYS_STRING_04 = sysMainInfo.SYS_STRING_04;
                  if (sysMainInfo.SYS_STRING_05 != null)
                    MainRow.SYS_STRING_05 = sysMainInfo.SYS_STRING_05;
                  if (sysMainInfo.SYS_STRING_06 != null)
                    MainRow.SYS_STRING_06 = sysMainInfo.SYS_STRING_06;
                  if (sysMainInfo.SYS_STRING_07 != null)
                    MainRow.SYS_STRING_07 = sysMainInfo.SYS_STRING_07;
                  if (sysMainInfo.SYS_STRING_08 != null)
                    MainRow.SYS_STRING_08 = sysMainInfo.SYS_STRING_08;
                  if (sysMainInfo.SYS_STRING_09 != null)
                    MainRow.SYS_STRING_09 = sysMainInfo.SYS_STRING_09;
                  if (sysMainInfo.SYS_STRING_10 != null)
                    MainRow.SYS_STRING_10 = sysMainInfo.SYS_STRING_10;
                  MainRow.TEXT = sysMainInfo.BUTEXT;
                  MainRow.UST_ID = sysMainInfo.UST_ID;
                  MainRow.WKZ = sysMainInfo.WKZ;
                  if (sysMainInfo.LEISTUNGSDATUM.HasValue && sysMainInfo.LEISTUNGSDATUM.Value != defDateTime)
                    MainRow.LEISTUNGSDATUM = sysMainInfo.LEISTUNGSDATUM.Value;
                  // As for captured documents, KONTO becomes a Sachkonto only when no personal
                  // account matches and it is positive.
                  DsXMLExport11.PERSONENKONTENRow[] ol = GetLieferantenRows(_externFibu, ds, sysMainInfo.KONTO);
                  if (ol.Length != 0)
                  {
                    lPersonenkontenRows.AddRange(ol);
                  }
                  else if (sysMainInfo.KONTO > 0)
                  {
                    MerkeSachKonto(_externFibu, sysMainInfo.KONTO, -1, lSachKonten);
                  }
                  var sysSplits = idxLinked.FibuSplitIndex.GetInfoData();
                  foreach (var split in sysSplits)
                  {
                    DsXMLExport11.SplitRow SplitRow = ds.Split.NewSplitRow();

                    SplitRow.BELEGFELD_2 = split.BELEGFELD2;
                    SplitRow.BRUTTO = split.BRUTTO;
                    SplitRow.GKONTO = split.GKONTO;
                    if (SplitRow.GKONTO != -1)
                    {
                      MerkeSachKonto(_externFibu, split.GKONTO, split.UKNR, lSachKonten);
                    }
                    // Split rows take the generated HEFT_ID of the linked document.
                    SplitRow.HEFT_ID = docRow.HEFT_ID;
                    SplitRow.MainRow = MainRow;
                    SplitRow.MWST = split.MWST;
                    SplitRow.NETTO = split.NETTO;
                    SplitRow.SLBU = split.SL_BU;
                    SplitRow.KOST_1 = split.KOST1;
                    SplitRow.KOST_2 = split.KOST2;
                    SplitRow.KOSTMENGE = split.KOSTMENGE;
                    SplitRow.SPLITNR = split.SPLITNR;
                    SplitRow.UKNR = split.UKNR;
                    if (split.BUTEXT != null)
                      SplitRow.TEXT = split.BUTEXT;

                    // Missing split GUIDs are generated in uppercase 32-digit hex form.
                    if (!string.IsNullOrEmpty(split.BU_SLPIT_GUID))
                      SplitRow.BU_SLPIT_GUID = split.BU_SLPIT_GUID;
                    else
                      SplitRow.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();
                    if (split.SYS_STRING_01 != null)
                      SplitRow.SYS_STRING_01 = split.SYS_STRING_01;
                    if (split.SYS_STRING_02 != null)
                      SplitRow.SYS_STRING_02 = split.SYS_STRING_02;
                    if (split.SYS_STRING_03 != null)
                      SplitRow.SYS_STRING_03 = split.SYS_STRING_03;
                    if (split.SYS_STRING_04 != null)
                      SplitRow.SYS_STRING_04 = split.SYS_STRING_04;
                    if (split.SYS_STRING_05 != null)
                      SplitRow.SYS_STRING_05 = split.SYS_STRING_05;
                    if (split.SYS_STRING_06 != null)
                      SplitRow.SYS_STRING_06 = split.SYS_STRING_06;
                    if (split.SYS_STRING_07 != null)
                      SplitRow.SYS_STRING_07 = split.SYS_STRING_07;
                    if (split.SYS_STRING_08 != null)
                      SplitRow.SYS_STRING_08 = split.SYS_STRING_08;
                    if (split.SYS_STRING_09 != null)
                      SplitRow.SYS_STRING_09 = split.SYS_STRING_09;
                    if (split.SYS_STRING_10 != null)
                      SplitRow.SYS_STRING_10 = split.SYS_STRING_10;
                    if (split.SYS_DATUM_01.HasValue)
                      SplitRow.SYS_DATUM_01 = split.SYS_DATUM_01.Value;
                    if (split.SYS_DATUM_02.HasValue)
                      SplitRow.SYS_DATUM_02 = split.SYS_DATUM_02.Value;
                    if (split.SYS_DATUM_03.HasValue)
                      SplitRow.SYS_DATUM_03 = split.SYS_DATUM_03.Value;
                    if (split.SYS_DATUM_04.HasValue)
                      SplitRow.SYS_DATUM_04 = split.SYS_DATUM_04.Value;
                    if (split.SYS_DATUM_05.HasValue)
                      SplitRow.SYS_DATUM_05 = split.SYS_DATUM_05.Value;
                    if (split.WF_ID != null)
                      SplitRow.WF_ID = split.WF_ID;
                    if (split.KUERZEL != null)
                      SplitRow.KUERZEL = split.KUERZEL;
                    if (split.ERSTELLT.HasValue)
                      SplitRow.ERSTELLT = split.ERSTELLT.Value;
                    if (split.LEISTUNGSDATUM.HasValue)
                      SplitRow.LEISTUNGSDATUM = split.LEISTUNGSDATUM.Value;
                    SplitRow.POS = split.POS;
                    lSplitRows.Add(SplitRow);
                  }
                }
                string tmpFileToClean = null;
                if (!OnlyXML)
                {
                  // Each archive document gets its own unique subfolder of the temp path, so files
                  // of different documents do not overwrite each other.
                  string archdocDir = CHelpers.CreateUniquePath(sTempPath);


                  // A null result throws, and the outer catch rejects this document alone.
                  Dralalio.Common.UADocument archDoc = _arc.GetDocument(linkArcDoc.id, archdocDir);
                  if (archDoc == null)
                  {
                    string sMsg = "Das Archivdokument konnte nicht ausgelagert werden.";
                    throw new Exception(sMsg);
                  }
                  int nCurP = 0;
                  try
                  {
                    List<String> thumbFileNames = null;
                    // Thumbnails may be stored under other names. When the first page's thumbnail
                    // folder holds thmbidx.dat, its lines (read with the system default encoding)
                    // give a fallback file name for each page by index.
                    if (archDoc.DocPages.Count > 0 && archDoc.DocPages[0].fThumbFile.strPath != null)
                    {
                      string sDirThumbs = Path.GetDirectoryName(archDoc.DocPages[0].fThumbFile.strPath);
                      string fileinDir = Path.Combine(sDirThumbs, "thmbidx.dat");
                      if (File.Exists(fileinDir))
                      {
                        thumbFileNames = new List<string>();
                        using (var sr = new StreamReader(
                          File.OpenRead(fileinDir),
                          Encoding.Default))
                        {
                          string line;
                          while ((line = sr.ReadLine()) != null)
                          {
                            thumbFileNames.Add(line);
                          }
                        }
                      }
                    }

                    // Pages are numbered from 1 in SEITENNR. Each present file is moved into
                    // Exportfiles and recorded for cleanup in case the document fails.
                    while (nCurP < archDoc.DocPages.Count)
                    {
                      PAGE_UNION pu = archDoc.DocPages[nCurP];
                      int nPage = nCurP + 1;
                      // The document file is moved, not copied, out of the temp folder into
                      // Exportfiles under a unique GUID name.
                      tmpFileToClean = TransferFileToExpDir(pu.fDocFile.strPath);
                      lFilestoClean.Add(tmpFileToClean);
                      FileInfo fileInf = new FileInfo(tmpFileToClean);

                      DsXMLExport11.FILESRow fileRow = ds.FILES.NewFILESRow();
                      fileRow.SYS_ID = Guid.NewGuid().ToString("N");
                      fileRow.DOCUMENTSRow = docRow;
                      fileRow.ART = 0;
                      fileRow.MD5 = pu.fDocFile.strHash;
                      fileRow.ERSTELLT = fileInf.CreationTime;
                      fileRow.FILESIZE = fileInf.Length;
                      fileRow.ERSTELLER = sKuerzel;
                      fileRow.SEITENNR = nPage;
                      fileRow.DATEINAME = fileInf.FullName;
                      lFileRows.Add(fileRow);
                      if (pu.fThumbFile.strPath != null)
                      {
                        string thumbFileName = pu.fThumbFile.strPath;
                        // If the thumbnail path does not exist, the thmbidx.dat line with the same
                        // index is tried in the same folder. Example: page 3 (nCurP 2) uses the
                        // third line. A thumbnail found under neither name is left out without
                        // error.
                        if (!File.Exists(thumbFileName) && thumbFileNames != null && nCurP < thumbFileNames.Count)
                        {
                          thumbFileName = Path.Combine(Path.GetDirectoryName(pu.fThumbFile.strPath), thumbFileNames[nCurP]);
                        }
                        if (File.Exists(thumbFileName))
                        {
                          string sIFileINexp = TransferFileToExpDir(thumbFileName);
                          lFilestoClean.Add(sIFileINexp);
                          FileInfo iFileInf = new FileInfo(sIFileINexp);

                          fileRow = ds.FILES.NewFILESRow();
                          fileRow.SYS_ID = Guid.NewGuid().ToString("N");
                          fileRow.DOCUMENTSRow = docRow;
                          fileRow.ART = 3;
                          fileRow.MD5 = pu.fThumbFile.strHash;
                          fileRow.ERSTELLT = iFileInf.CreationTime;
                          fileRow.FILESIZE = iFileInf.Length;
                          fileRow.ERSTELLER = sKuerzel;
                          fileRow.SEITENNR = nPage;
                          fileRow.DATEINAME = iFileInf.FullName;
                          lFileRows.Add(fileRow);
                        }
                      }
                      if (pu.fFullTextFile.strPath != null)
                      {
                        tmpFileToClean = TransferFileToExpDir(pu.fFullTextFile.strPath);
                        lFilestoClean.Add(tmpFileToClean);
                        FileInfo fullTextFileInf = new FileInfo(tmpFileToClean);

                        fileRow = ds.FILES.NewFILESRow();
                        fileRow.SYS_ID = Guid.NewGuid().ToString("N");
                        fileRow.DOCUMENTSRow = docRow;
                        fileRow.ART = 1;
                        fileRow.MD5 = pu.fFullTextFile.strHash;
                        fileRow.ERSTELLT = fullTextFileInf.CreationTime;
                        fileRow.FILESIZE = fullTextFileInf.Length;
                        fileRow.ERSTELLER = sKuerzel;
                        fileRow.SEITENNR = nPage;
                        fileRow.DATEINAME = fullTextFileInf.FullName;
                        lFileRows.Add(fileRow);
                      }

                      if (pu.fAnnoFile.strPath != null)
                      {
                        tmpFileToClean = TransferFileToExpDir(pu.fAnnoFile.strPath);
                        lFilestoClean.Add(tmpFileToClean);
                        FileInfo annofInf = new FileInfo(tmpFileToClean);

                        fileRow = ds.FILES.NewFILESRow();
                        fileRow.SYS_ID = Guid.NewGuid().ToString("N");
                        fileRow.DOCUMENTSRow = docRow;
                        fileRow.ART = 4;
                        fileRow.MD5 = pu.fAnnoFile.strHash;
                        fileRow.ERSTELLT = annofInf.CreationTime;
                        fileRow.FILESIZE = annofInf.Length;
                        fileRow.ERSTELLER = sKuerzel;
                        fileRow.SEITENNR = nPage;
                        fileRow.DATEINAME = annofInf.FullName;
                        lFileRows.Add(fileRow);
                      }
                      ++nCurP;
                    }
                  }
                  catch (Exception ex)
                  {
                    // Page failures are rethrown with the 1-based page number so the message shows
                    // where the transfer stopped.
                    throw new Exception(string.Format("Das Auslagern von Page {0} war nicht erfolgreich. {1}/t{2}", nCurP + 1, Environment.NewLine, ex.Message));
                  }
                }
              }
              #endregion //Index
              catch (Exception ee)
              {
                // Any failure in the index or file steps keeps the staged rows out of the DataSet.
                // The else branch below then deletes the files already moved.
                bRetValue.Result = false;
                string msgDetails = "Fehler beim Exportieren von der Heftung." + msgStartAssign + ". " + msg + "." + Environment.NewLine + ee.ToString();
                AddMessageToBoolResult(bRetValue, msgDetails, true);
                addBack = false;
              }
              finally
              {

              }
              // Commit for one linked document: dependent rows are added, accounts are
              // deduplicated as in ExpDocument, then the chain row and finally the document row.
              if (addBack)
              {
                foreach (var mir in lIndexRows)
                  ds.INDEX.Rows.Add(mir);
                if (MainRow != null)
                  ds.Main.AddMainRow(MainRow);

                if (lSplitRows.Count > 0)
                {
                  foreach (var row in lSplitRows)
                  {
                    ds.Split.AddSplitRow(row);
                  }
                }
                foreach (CSachkonto kto in lSachKonten)
                {
                  DsXMLExport11.KONTENRow ktoRow = ds.KONTEN.NewKONTENRow();
                  ktoRow.KANZLEI = kto.Kanzlei;
                  ktoRow.BETRIEBNR = kto.BetriebsNr;
                  ktoRow.NR = kto.Nr;
                  ktoRow.BESCHREIBUNG = kto.StrBeschreibung;
                  ktoRow.KST = kto.KST;
                  ktoRow.KTR = kto.KTR;

                  // Same deduplication key as in ExpDocument, so an account already exported by
                  // the main document is not repeated.
                  DataRow[] _tempRows = ds.KONTEN.Select(String.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", ktoRow.KANZLEI, ktoRow.BETRIEBNR, ktoRow.NR));
                  if (_tempRows.Length == 0)
                  {
                    ds.KONTEN.AddKONTENRow(ktoRow);
                    if (kto.Unterkonten != null && kto.Unterkonten.Length > 0)
                    {
                      foreach (var ukto in kto.Unterkonten)
                      {
                        DsXMLExport11.UNTERKONTENRow unkontRow = ds.UNTERKONTEN.NewUNTERKONTENRow();
                        unkontRow.KONTENRowParent = ktoRow;
                        unkontRow.KANZLEI = ukto.KANZLEI;
                        unkontRow.BETRIEBNR = ukto.BETRIEBNR;
                        unkontRow.SK_NR = ukto.SK_NR;
                        unkontRow.UKNR = ukto.UKNR;
                        unkontRow.BESCHREIBUNG = ukto.BEZEICHNUNG;
                        ds.UNTERKONTEN.AddUNTERKONTENRow(unkontRow);
                      }
                    }
                  }
                }
                if (lFileRows.Count > 0)
                {
                  foreach (var fRow in lFileRows)
                  {
                    ds.FILES.AddFILESRow(fRow);
                  }
                }

                foreach (DsXMLExport11.PERSONENKONTENRow pktRow in lPersonenkontenRows)
                {
                  DataRow[] _tempRows = ds.PERSONENKONTEN.Select(String.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", pktRow.KANZLEI, pktRow.BETRIEBNR, pktRow.NR, pktRow.SA));
                  if (_tempRows.Length == 0)
                    ds.PERSONENKONTEN.AddPERSONENKONTENRow(pktRow);
                }
                // The chain row links the exported document's UID as PREDECESSOR to the new
                // HEFT_ID as SUCCESSOR, with the creation time reported by the chain lookup.
                DsXMLExport11.CHAIN_DOCUMENTSRow chDoc = ds.CHAIN_DOCUMENTS.NewCHAIN_DOCUMENTSRow();
                chDoc.ERSTELLT = linkArcDoc.erstellt;
                chDoc.PREDECESSOR = sExportHft_UID;
                chDoc.SUCCESSOR = docRow.HEFT_ID;
                ds.CHAIN_DOCUMENTS.AddCHAIN_DOCUMENTSRow(chDoc);

                ds.DOCUMENTS.AddDOCUMENTSRow(docRow);
              }
              else
              {
                // Cleanup of moved files. A failed delete is recorded in the result and the loop
                // goes on with the next file.
                if (lFilestoClean != null && lFilestoClean.Count > 0)
                {
                  foreach (string fname in lFilestoClean)
                  {
                    try
                    {
                      File.Delete(fname);
                    }
                    catch (Exception ex)
                    {
                      string msgDetails = "Fehler beim Aufräumen schon ausgelagerten Dateien." + msgStartAssign + ". " + msg + "." + Environment.NewLine + ex.ToString();
                      AddMessageToBoolResult(bRetValue, msgDetails, true);
                      continue;
                    }
                  }
                }
                continue;
              }
              #endregion
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
              LogPool.Get(ProductName.UAServer, "").WriteLogEntry(LogEntryType.DEBUG, sMsgKlassenName + "::ExpDocument" + Environment.NewLine + " Hole ChainedDocs Index Einträge....OK");
          }
        }
      }
      catch (Exception ex)
      {
        // An unexpected exception replaces the collected messages with its own text, because Error
        // is overwritten rather than appended.
        bRetValue.Result = false;
        bRetValue.Error = new UAManagement.CManageError(ex.Message);
      }
      finally
      {
        #region try... finally
        // Runs on every exit path, including the early returns above, but only if a temp folder
        // was created.
        if (!string.IsNullOrEmpty(sTempPath))
        {
          try
          {
            System.IO.Directory.Delete(sTempPath, true);
          }
          catch (Exception ex)
          {
            AddMessageToBoolResult(bRetValue, "Das Löschen von dem temporären Verzeichnissen (" + sTempPath + ") war nicht erfolgreich. " + ex.Message, true);
          }
        }
        #endregion
      }
      return bRetValue;
    }

    /// <summary>
    /// Moves a file into Exportfiles under an uppercase GUID name that keeps the extension, and
    /// returns the new path. The source file no longer exists at the old path afterwards.
    /// </summary>
    private string TransferFileToExpDir(string sToTransferPath)
    {
      string sFileExtension = Path.GetExtension(sToTransferPath);
      string sGuid = Guid.NewGuid().ToString("N").ToUpper();
      string sNewFileName = Path.Combine(_ExportDir, _strExpFilesDirName, sGuid + sFileExtension);
      // A new GUID is drawn until the name is free, so an existing file is never overwritten.
      while (File.Exists(sNewFileName))
      {
        sGuid = Guid.NewGuid().ToString("N").ToUpper();
        sNewFileName = Path.Combine(_ExportDir, _strExpFilesDirName, sGuid + sFileExtension);
      }
      // File.Move throws if the source is missing. Callers catch this as a failure of the whole
      // linked document.
      File.Move(sToTransferPath, sNewFileName);
      return sNewFileName;
    }

    /// <summary>
    /// Appends a message to a BoolResult without touching Result. It creates Error on first use and
    /// otherwise appends, adding a line break only when the previous text does not already end with
    /// one.
    /// </summary>
    private void AddMessageToBoolResult(UAManagement.BoolResult res, string sMsg, bool bAsNewLine = false)
    {
      if(bAsNewLine)
      {
        sMsg += Environment.NewLine;
      }
      if (res.Error == null)
      {
        res.Error = new UAManagement.CManageError(sMsg);
      }
      else
      {
        // Example with bAsNewLine true: a first "A" is stored as "A" plus a newline. A following
        // "B" then becomes "A\nB\n" with no blank line between them, because the existing text
        // already ends with a newline.
        if (bAsNewLine && res.Error.ErrorMsg.EndsWith(Environment.NewLine))
        {
          res.Error.ErrorMsg += sMsg;
        }
        else
        {
          res.Error.ErrorMsg += Environment.NewLine + sMsg;
        }
      }
    }

    /// <summary>
    /// Looks up the given account number as a personal account in three variants, selected by the
    /// type argument 2, 1 and 0. It returns one PERSONENKONTEN row per variant found (0 to 3) in
    /// that order. The rows are not added to the table; the caller deduplicates and adds them.
    /// </summary>
    private DsXMLExport11.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport11 ds, long nLiefKontoNr)
    {
      List<Dralalio.DB.DsXMLExport11.PERSONENKONTENRow> lRows = new List<DsXMLExport11.PERSONENKONTENRow>();
      List<CPersonenkonto> lPkts = new List<CPersonenkonto>();

      Dralalio.UACommonUD.Konten.CPersonenkonto pktZu = null;
      Dralalio.UACommonUD.Konten.CPersonenkonto pktAb = null;
      Dralalio.UACommonUD.Konten.CPersonenkonto pktSk = null;
      using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
      {
        #region pktZu
        // A failed Open is swallowed. The lookups below then fail on the closed connection, their
        // catches leave every variant null, and the result is an empty array.
        try
        {
          conn.Open();
        }
        catch
        {
          pktZu = null;
          pktAb = null;
          pktSk = null;
        }
        try
        {
          // Each lookup has its own catch, so a failing variant drops out without affecting the
          // others.
          PersonenKontoInfo pktZuInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu,
            _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 2, conn, false);
          if (pktZuInfo != null)
            pktZu = Dralalio.UACommonUD.Konten.CKonten.ToPersonenKontoInfo(pktZuInfo, conn);
        }
        catch
        {
          pktZu = null;
        }
        try
        {
          PersonenKontoInfo pktByInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu,
            _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 1, conn, false);
          if (pktByInfo != null)
            pktAb = Dralalio.UACommonUD.Konten.CKonten.ToPersonenKontoInfo(pktByInfo, conn);
        }
        catch
        {
          pktAb = null;
        }
        try
        {
          PersonenKontoInfo pktSkInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu,
            _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 0, conn, false);
          if (pktSkInfo != null)
            pktSk = Dralalio.UACommonUD.Konten.CKonten.ToPersonenKontoInfo(pktSkInfo, conn);
        }
        catch
        {
          pktSk = null;
        }
        #endregion
      }

      if (pktZu != null)
        lPkts.Add(pktZu);
      if (pktAb != null)
        lPkts.Add(pktAb);
      if (pktSk != null)
        lPkts.Add(pktSk);

      foreach (Dralalio.UACommonUD.Konten.CPersonenkonto pkto in lPkts)
      {
        DsXMLExport11.PERSONENKONTENRow row = ds.PERSONENKONTEN.NewPERSONENKONTENRow();
        row.KANZLEI = pkto.Kanzlei;
        row.BETRIEBNR = pkto.BetriebsNr;
        // NR is the requested number, not a value read from the account, so all returned rows
        // share it and differ in SA.
        row.NR = nLiefKontoNr;
        row.SA = (int)pkto.SA;
        row.BEZEICHNUNG = pkto.Bezeichung;
        row.U_ST_ID = pkto.U_ST_ID;
        row.STEUERNR = pkto.STEUERNR;
        row.KOSTMENGE = pkto.KOST_WERT;
        row.NZT = pkto.NZT;
        row.ZKZ = pkto.ZKZ;
        row.SP = pkto.SP;
        row.ST = pkto.ST;
        row.MKZ = pkto.MKZ;
        row.BANKKONTO = pkto.BANKKONTO;
        row.BLZ = pkto.BLZ;
        row.BANKKONTO2 = pkto.BANKKONTO2;
        row.BLZ2 = pkto.BLZ2;
        row.IBAN = pkto.IBAN;
        row.IBAN2 = pkto.IBAN2;
        row.STRASSE = pkto.Kontakt.Strasse;
        row.PLZ = pkto.Kontakt.PLZ;
        row.PLZ_AN = pkto.Kontakt.PLZ_AN;
        row.ORT = pkto.Kontakt.Ort;
        row.POSTFACH = pkto.Kontakt.Postfach;
        row.LAND = pkto.Kontakt.Land;
        row.TEL1 = pkto.Kontakt.Tel1;
        row.TEL2 = pkto.Kontakt.Tel2;
        row.FAX = pkto.Kontakt.Fax;
        row.EMAIL = pkto.Kontakt.EMail;
        row.KUNDENNR = pkto.KundenNr;
        row.FIRMENBEZ = pkto.FirmenBez;
        row.MND_NAME = pkto.MND_NAME;
        row.MND_STRASSE = pkto.MND_STRASSE;
        row.MND_PLZ = pkto.MND_PLZ;
        row.MND_PLZ_AN = pkto.MND_PLZ_AN;
        row.MND_ORT = pkto.MND_ORT;
        row.MND_POSTFACH = pkto.MND_POSTFACH;
        row.MND_13B = pkto.MND_13B;
        row.MND_RNR_MUSTER = pkto.MND_RNR_MUSTER;
        row.MND_EU = pkto.MND_EU;
        row.BIC1 = pkto.BIC1;
        row.BIC2 = pkto.BIC2;
        row.LKZ = pkto.LKZ;
        row.MND_LKZ = pkto.MND_LKZ;

        // KOST_1 and KOST_2 are filled only when the account has a standard posting
        // (StandardKontierung).
        if (pkto.StandardKontierung != null)
        {
          row.KOST_1 = pkto.StandardKontierung.Kost_1;
          row.KOST_2 = pkto.StandardKontierung.Kost_2;
        }
        lRows.Add(row);
      }

      return lRows.ToArray();
    }

    /// <summary>
    /// Collects a general-ledger account (Sachkonto) for later export into the caller's list. If
    /// the account is already in the list, only the requested sub-account is merged into it. Lookup
    /// errors are swallowed, so the account is simply not collected. nUnterKonto -1 means no
    /// sub-account.
    /// </summary>
    private void MerkeSachKonto(IExternFibu extFibu, long nKontoNr, int nUnterKonto, List<Dralalio.UACommonUD.Konten.CSachkonto> lSachKonten)
    {
      // Zero or negative numbers mean no account and are ignored without a database call.
      if (nKontoNr <= 0)
        return;

      Dralalio.UACommonUD.Konten.CSachkonto toAdd = null;
      using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
      {
        try
        {
          conn.Open();
        }
        catch { }
        try
        {
          // If the lookup returns null, the property access below throws, the empty catch swallows
          // it, and toAdd stays null, so nothing is collected.
          UAManagement.Fibu.SachKontoInfo inf = UAManagement.Fibu.SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu,
            _MandantenContext.Data.GlbBetriebNr, nKontoNr, conn);
          toAdd = new CSachkonto()
          {
            Nr = inf.NR,
            MandNr = inf.MANDNR,
            Kanzlei = inf.KANZLEI,
            BetriebsNr = inf.BETRIEBNR,
            Fibu = inf.FIBU,
            KST = inf.KST,
            KTR = inf.KTR,
            StrBeschreibung = inf.BEZEICHNUNG
          };

          if (inf.Unterkonten != null && inf.Unterkonten.Length > 0)
          {
            toAdd.Unterkonten = inf.Unterkonten.ToArray();
          }
        }
        catch { }
      }
      // The list is deduplicated by Nr, Kanzlei and BetriebsNr.
      if (toAdd != null)
      {
        Konten.CSachkonto finded = lSachKonten.FirstOrDefault(f => f.Nr == toAdd.Nr && f.Kanzlei == toAdd.Kanzlei && f.BetriebsNr == toAdd.BetriebsNr);
        if (finded == null)
        {
          Konten.CSachkonto liToAdd = new CSachkonto()
          {
            Nr = toAdd.Nr,
            MandNr = toAdd.MandNr,
            Kanzlei = toAdd.Kanzlei,
            BetriebsNr = toAdd.BetriebsNr,
            Fibu = toAdd.Fibu,
            KST = toAdd.KST,
            KTR = toAdd.KTR,
            StrBeschreibung = toAdd.StrBeschreibung
          };
          // A new entry carries at most the one requested sub-account, not all sub-accounts of the
          // account. Example: account 4400 with sub-accounts 1, 2 and 3, requested with 2, is
          // stored with sub-account 2 only.
          if (nUnterKonto != -1 && toAdd.Unterkonten != null && toAdd.Unterkonten.Length > 0)
          {
            var ukon = toAdd.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
            if (ukon != null)
            {
              var uknr = new UAManagement.Fibu.UKNRInfo()
              {
                MANDNR = ukon.MANDNR,
                KANZLEI = ukon.KANZLEI,
                BETRIEBNR = ukon.BETRIEBNR,
                FIBU = ukon.FIBU,
                SK_NR = ukon.SK_NR,
                UKNR = ukon.UKNR,
                BEZEICHNUNG = ukon.BEZEICHNUNG
              };
              liToAdd.Unterkonten = new UAManagement.Fibu.UKNRInfo[] { uknr };
            }
          }
          lSachKonten.Add(liToAdd);
        }
        else
        {
          // For an account already in the list, the requested sub-account is added only when it
          // exists in the lookup result.
          if (nUnterKonto != -1 && toAdd.Unterkonten != null && toAdd.Unterkonten.Length > 0)
          {
            var ukon = toAdd.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
            if (ukon != null)
            {
              if (finded.Unterkonten != null && finded.Unterkonten.Length > 0)
              {
                var chekcUkon = finded.Unterkonten.FirstOrDefault(f => f.UKNR == nUnterKonto);
                if (chekcUkon == null)
                {
                  List<UAManagement.Fibu.UKNRInfo> uks = finded.Unterkonten.ToList();
                  var uknr = new UAManagement.Fibu.UKNRInfo()
                  {
                    MANDNR = ukon.MANDNR,
                    KANZLEI = ukon.KANZLEI,
                    BETRIEBNR = ukon.BETRIEBNR,
                    FIBU = ukon.FIBU,
                    SK_NR = ukon.SK_NR,
                    UKNR = ukon.UKNR,
                    BEZEICHNUNG = ukon.BEZEICHNUNG
                  };
                  uks.Add(ukon);
                  finded.Unterkonten = uks.ToArray();
                }
              }
              else
              {
                List<UAManagement.Fibu.UKNRInfo> uks = finded.Unterkonten.ToList();
                var uknr = new UAManagement.Fibu.UKNRInfo()
                {
                  MANDNR = ukon.MANDNR,
                  KANZLEI = ukon.KANZLEI,
                  BETRIEBNR = ukon.BETRIEBNR,
                  FIBU = ukon.FIBU,
                  SK_NR = ukon.SK_NR,
                  UKNR = ukon.UKNR,
                  BEZEICHNUNG = ukon.BEZEICHNUNG
                };
                finded.Unterkonten = new UAManagement.Fibu.UKNRInfo[] { uknr };
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Reports committed documents against the total counter kept outside this class, e.g. "Es
    /// wurden 3 von 5 Heftungen exportiert."
    /// </summary>
    public string GetReport()
    {
      return string.Format("Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter.ToString(), nToExpotedDocCounter.ToString());
    }

    /// <summary>
    /// Renders one page to a single file. DOC and DOC_VIEW use the document file, THUMB and
    /// THUMB_VIEW the thumbnail, and DOC_ANN_BRANDING_VIEW the document plus its annotation file
    /// with branding on. Any other kind returns false without converting. File info is built only
    /// after a successful conversion.
    /// </summary>
    private bool CreateViewExportFile(PAGE_UNION page, UAManagement.DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, Dralalio.Context.CSystemContext sysContext)
    {
      bool bRetValue = false;
      outFileInfo = default(EXPORT_FILE_INFO);

      bool bBrandingView = false;
      string sDocInPath = "";
      string sAnnoInPath = "";

      switch (docArt)
      {
        case UAManagement.DOK_ART.DOC:
        case UAManagement.DOK_ART.DOC_VIEW:
          sDocInPath = page.fDocFile.strPath;
          break;
        case UAManagement.DOK_ART.THUMB:
        case UAManagement.DOK_ART.THUMB_VIEW:
          sDocInPath = page.fThumbFile.strPath;
          break;
        case UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW:
          sDocInPath = page.fDocFile.strPath;
          // Only the branding view passes an annotation path; the other kinds convert with an
          // empty annotation path.
          sAnnoInPath = page.fAnnoFile.strPath;
          bBrandingView = true;
          break;
        default:
          return false;
      }

      outFileInfo = default(EXPORT_FILE_INFO);
      // outFileInfo stays at its default when the conversion fails, so callers must check the
      // return value before using it.
      bRetValue = ImageHelperAnnoSupport.Convert(sDocInPath, sAnnoInPath, outFileName, bBrandingView, outFileFormat, sysContext);
      if (bRetValue)
        outFileInfo = BuildExportFileInfo(outFileName, docArt);

      return bRetValue;
    }

    /// <summary>
    /// Renders several pages into one container file (PDF or multi-page TIF) using sTmpPath as
    /// scratch space. Only DOC, DOC_VIEW and DOC_ANN_BRANDING_VIEW are accepted, and only the
    /// branding view burns in annotations.
    /// </summary>
    private bool CreateViewExportFile(
      PAGE_UNION[] pages
      , UAManagement.DOK_ART docArt
      , string sTmpPath
      , string outFileName
      , Dralalio.Context.CUserContext userContext
      , CONTAINER_FILE_FORMAT outFileFormat
      , out EXPORT_FILE_INFO outFileInfo)
    {
      bool bRetValue = false;
      outFileInfo = default(EXPORT_FILE_INFO);

      bool bBrandingView = false;

      // Thumbnail kinds are not valid for containers and return false here.
      switch (docArt)
      {
        case UAManagement.DOK_ART.DOC:
        case UAManagement.DOK_ART.DOC_VIEW:
          break;
        case UAManagement.DOK_ART.DOC_ANN_BRANDING_VIEW:
          bBrandingView = true;
          break;
        default:
          return false;
      }

      outFileInfo = default(EXPORT_FILE_INFO);
      // File info is built only on success; on failure outFileInfo keeps its default value.
      bRetValue = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, bBrandingView, outFileFormat, userContext);

      if (bRetValue)
        outFileInfo = BuildExportFileInfo(outFileName, docArt);

      return bRetValue;
    }
  }
}
