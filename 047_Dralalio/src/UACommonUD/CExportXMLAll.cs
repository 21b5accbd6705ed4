/*
 * Exports archived document bundles into one XML file that carries its own schema and, optionally,
 * copies their page files into an Exportfiles folder for a later DMS and Fibu import. ExpDocument
 * calls Open the first time it needs the file. Open picks a free Export*.xml name, holds a
 * companion .lock file and fills the client and operator header rows. ExpDocument builds every row
 * for one bundle in local lists, copies its files, and adds the rows to the shared dataset only
 * when every step succeeded; otherwise it deletes the files it produced. Close writes the dataset,
 * reverts document states if writing fails, and removes the temp directory.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Runtime.InteropServices;
using System.Data;
using System.Linq;
using System.Text;

using System.Windows.Forms;

using UAManagement;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.SystemClasses;
using UAManagement.Viewer;

using common_cs;

using Dralalio.Common;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD
{
  #region ## CExportXMLAll ################################################

  /// <summary>
  /// Klasse für den XML-Export und anschließenden DMS- und Fibu-Import.
  /// Im Gegensatz zu CExportXML wird hier ein mehrteiliges XML Schema erzeugt:
  ///   - Mandant, User
  ///   - Kontierung
  ///   - Indices
  ///   - Dateien (bzw. Dateilinks)
  /// </summary>
  public class CExportXMLAll : CExportDS, IExportXml
  {
    #region ## Properties  ################################################

    /// <summary>
    /// Wird in der Methode <see cref="ExpDocument(CCapUDDocument)"/> der Zustand des zu exportierenden Dokuments (Signallicht) 
    /// ignoriert?
    /// <remarks>
    /// Für die Exportierung in ein anderes synchronisiertes WinUA wird dieser Wert auf <em>true</em> gesetzt.
    /// </remarks>
    /// </summary>
    public bool IgnoreSignallightStateOnXMLExport
    {
      get { return _ignoreSignallightStateOnXMLExport; }
      set { _ignoreSignallightStateOnXMLExport = value;  }
    }
    /// <summary>
    /// When true, ExpDocument uses Fibu bookkeeping instead of DMS bookkeeping. It sets
    /// FIBU_EXPORTED instead of DMS_EXPORTED, stamps 'FIBU-Export am' and leaves the editing state
    /// unlocked. If writing fails, Close reverts the Fibu part of the state.
    /// </summary>
    private bool _ignoreSignallightStateOnXMLExport = false;

    /// <summary>
    /// Wird auch der Origin im Exportvorgang beruecksichtigt
    /// </summary>
    public bool ExportWithOrigins
    {
      get { return _bExportWithOrigins; }
      set { _bExportWithOrigins = value; }
    }
    /// <summary>
    /// Read for each page in ExpDocument. When set, every page with a non-blank ORGINAL field gets
    /// its origin file moved into Exportfiles\Origins and described by an ART 8 row. ExpDocument
    /// forces it to false when _modul is WinSA.
    /// </summary>
    protected bool _bExportWithOrigins = false;
    
    /// <summary>
    /// Wird die View als Branding-Seite mit AnnoValues im Export ausgegeben?
    /// </summary>
    public bool ExportWithAnnoBranding
    {
      get { return _bExportWithAnnoBranding; }
      set { _bExportWithAnnoBranding = value; }
    }
    /// <summary>
    /// When set, picture pages get an extra annotated TIF view in single-page mode, and the whole
    /// bundle gets one container view in PDF or multi-TIFF mode. ExpDocument forces it to false
    /// when _modul is WinSA.
    /// </summary>
    protected bool _bExportWithAnnoBranding = false;

    /// <summary>
    /// Verzeichnis in das exportiert werden soll
    /// </summary>
    public string ExportDir
    {
      // Open refuses a null or empty value and the literal c:\ value. It normalizes any other
      // value through CHelpers.CleanPath and writes the result back here.
      get { return _ExportDir; }
      set { _ExportDir = value; }
    }

    /// <summary>
    /// Name der Export-Xml-Datei. Achtung! Erst nachdem der Export durchgeführt wurde, steht der Wert fest!
    /// </summary>
    public string ExportXmlFileName
    {
      get { return _ExportXmlFileName; }
    }
    /// <summary>
    /// Starts empty and is assigned in Open. It becomes a numbered name such as Export_0003.xml
    /// when Export.xml and earlier numbers already exist in the folder.
    /// </summary>
    protected string _ExportXmlFileName = "";

    /// <summary>
    /// Gibt es eine Schnittstelle zur Fibu? Wenn ja, handelt es sich um eine Instanz einer class, die das Interface
    /// "IExternFibu" implementiert.
    /// </summary>
    protected IExternFibu _externFibu = null;

    /// <summary>
    /// Werden nur die XML-Daten ohne Dateien exportiert?
    /// </summary>
    public bool OnlyXML
    {
      get { return this._bOnlyXML; }
      set { this._bOnlyXML = value; }
    }
    /// <summary>
    /// When true, ExpDocument writes only dataset rows for a bundle and creates no scratch folder,
    /// no Exportfiles folder and no file copies.
    /// </summary>
    private bool _bOnlyXML = false;

    /// <summary>
    /// Bestimmt, ob der Dokumentenstatus eines Dokuments nach einem Export aktualisert wird.
    /// </summary>
    public bool SetDocState
    {
      get { return this._bSetDocState; }
      set { this._bSetDocState = value; }
    }
    /// <summary>
    /// When true, ExpDocument skips bundles already flagged DMS_EXPORTED or DMS_FIBU_EXPORTED.
    /// After a successful bundle it writes the new export state and the date stamp back to the
    /// bundle and its index.
    /// </summary>
    protected bool _bSetDocState = true;


    /// <summary>
    /// Gibt an, wie und in welchem Format DMS Dokumenten-Dateien exportiert werden
    /// </summary>
    protected ExtDmsOutFileType _fileOutType = ExtDmsOutFileType.DEFAULT;

    /// <summary>
    /// Systemkontext als C#-Equivalent zu GlobalVar
    /// </summary>
    protected CSystemContext _SystemContext = null;

    /// <summary>
    /// Mandantenkontext als C#-Equivalent zu Mandantendaten - mit DEF_MD wird das Mand.-Verzeichnis exportiert
    /// </summary>
    protected CMandantContext _MandantenContext = null;

    /// <summary>
    /// Benutzerkontext als C#-Equivalent zu Bearbeiterdaten - mit DEF_DATEN wird das Temp-Verzeichnis exportiert
    /// </summary>
    protected CUserContext _UserContext = null;
    #endregion


    #region ## private, protected Members  ##################################

    /// <summary>
    /// Kollektion der in diesem Exportvorgang exportierten Dokumente.
    /// </summary>
    protected List<CCapUDDocument> _lExportedDocs = null;

    /// <summary>
    /// Threshold loaded in the constructor. Open compares the number of *.xml files in the export
    /// folder with it to set _bExpFileCountExceeds.
    /// </summary>
    private int _nExpFileCountExceedLim = 0;

    /// <summary>
    /// Für den Export erzeugtes Temp-Verzeichnis. Nach Benutzung wird es wieder gelöscht.
    /// </summary>
    protected DirectoryInfo _diTempDir = null;

    /// <summary>
    /// Reset to false and recomputed by each Open, so it describes the most recently opened export
    /// file only.
    /// </summary>
    private bool _bExpFileCountExceeds = false;

    /// <summary>
    /// Stream of the target XML file. Open creates it empty and Close fills it through WriteXml.
    /// Close deletes the file again when no DOCUMENTS row was added.
    /// </summary>
    private FileStream _fsExporXml = null;

    /// <summary>
    /// Opened with FileOptions.DeleteOnClose next to the XML file, under the same name with a .lock
    /// extension. The marker therefore exists only while this stream is open, and it disappears
    /// when Close or an error path in Open closes the stream.
    /// </summary>
    private FileStream _fsLockFile = null;

    /// <summary>
    /// Defaults to WinUA. When set to WinSA, ExpDocument forces default single-page output and
    /// disables origins and branding views on every call.
    /// </summary>
    internal common_cs.UniarchModul _modul = UniarchModul.WinUA;

    #endregion


    #region ## Ctor Methoden  #############################################

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="systemContext"></param>
    /// <param name="mandantenContext"></param>
    /// <param name="userContext"></param>
    /// <param name="sDir"></param>
    /// <param name="extFibu"></param>
    /// <param name="bOnlyXML"></param>
    /// <param name="bSetDocState"></param>
    public CExportXMLAll(Dralalio.Context.CSystemContext systemContext, Dralalio.Context.CMandantContext mandantenContext, Dralalio.Context.CUserContext userContext, 
                         string sDir, IExternFibu extFibu, bool bOnlyXML, bool bSetDocState) : base(sDir)
    {
      // Only stores the contexts and options; apart from reading the file-count limit, no file or
      // database access happens here. The export directory is first checked in Open.
      _SystemContext = systemContext;
      _MandantenContext = mandantenContext;
      _UserContext = userContext;
      _externFibu = extFibu;
      _bOnlyXML = bOnlyXML;
      _bSetDocState = bSetDocState;

      // lade Einstellungen bzw. setze Defaultwerte
      CExportDS.GetExpFileCountExceedLim(systemContext, out this._nExpFileCountExceedLim);
    }

    #endregion


    #region ## private, protected Methoden ##################################

    /// <summary>
    /// Assigns the next voucher number to an index only when three conditions hold: the index has a
    /// SYS_ARO value, that archive has a 'Belegnummer' field, and SYS_H_NR is still empty. It
    /// returns true only in that case. Under the client-wide lock, keyed by client number, office
    /// and company number, the value of AdataBelegnummer is written into both SYS_H_NR and
    /// Belegnummer and BELEGNUMMER is incremented.
    /// </summary>
    protected bool UpdateBelegNr(UADocIndex idx, OdbcConnection con)
    {
      string sys_aro = idx.GetIndexField("SYS_ARO");

      if (!string.IsNullOrEmpty(sys_aro))
      {
        if (UAManagement.BoolResult.ToBool(UAManagement.Archiv.Feld.IsFeldExist(sys_aro, "Belegnummer", con)))
        {
          {
            if (String.IsNullOrEmpty(idx.GetIndexField("SYS_H_NR")))
            {
              // Blockierung der Mandanten-DB
              SystemLock l = new SystemLock(SystemLock.LockTypes.MANDANT_LOCK, string.Format("{0}_{1}_{2}", _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr), _UserContext.Data.StrKuerzel, 5, 150, _SystemContext.Data.DBContext.DbType);
              // WaitForAccess gives up after the five-minute TimeSpan. Any result other than LOCK
              // returns false and leaves the index unchanged.
              if (l.WaitForAccess(new TimeSpan(0, 5, 0), con) != SystemLock.LockResult.LOCK)
                return false;

              idx.SetIndexField("SYS_H_NR", _MandantenContext.Data.AdataBelegnummer.ToString());
              idx.SetIndexField("Belegnummer", _MandantenContext.Data.AdataBelegnummer.ToString());

              _MandantenContext.Data.BELEGNUMMER++; 

              l.ReleaseLock(con);

              return true;
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Gibt an ob die Anzahl der exportierten Dateien im ausgewählten Zielverzeichnis die kritische Schranke
    /// überschreitet.
    /// </summary>
    public bool ExpFileCountExceeds
    {
      // Only meaningful after Open has run; before that it is false.
      get { return _bExpFileCountExceeds; }  
    }

    /// <summary>
    /// Öffnen der zu exportierenden XML-Datei.<br />
    /// 
    /// </summary>
    /// <returns></returns>
    protected override bool Open()
    {
      // Each Open starts a fresh list of exported documents and a fresh dataset, so rows from an
      // earlier export file never reach the next one.
      this._lExportedDocs = new List<CCapUDDocument>();
      this._Data = new DsXMLExport();
      if (_Data == null)
        return false;

      // An empty target or the bare drive root is refused before anything is created on disk.
      // _sLastErrorMessage is not set in this case.
      if (string.IsNullOrEmpty(this._ExportDir) || (this._ExportDir == @"c:\"))
        return false;

      _ExportDir = CHelpers.CleanPath(_ExportDir);

      // A missing export folder is created. If creating it fails, Open returns false with a
      // message that names the folder.
      DirectoryInfo dirinfo = new DirectoryInfo(_ExportDir);
      if (!dirinfo.Exists)
      {
        // Verzeichnis anlegen
        try
        {
          dirinfo.Create();
        }
        catch (Exception)
        {
          this._sLastErrorMessage = string.Format("Der Exportordner '{0}' konnte nicht erstellt werden.", _ExportDir);
          return false;
        }
      }

      // Temp-Verzeichnis ermitteln und bereinigen
      string sTempDirName = CHelpers.GetUIDTempDir(this._UserContext);
      // The per-user temp folder receives page files for PDF or multi-TIFF assembly, and Close
      // removes it again. If it cannot be created, Open returns false without a message.
      _diTempDir = new DirectoryInfo(sTempDirName);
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


      // Die Exportdatei heißt Export.xml und wird ggf. noch um eine Sequenznummer erweitert.
      {
        // Tries Export.xml first, then Export_0001.xml, Export_0002.xml and so on, with a
        // four-digit counter, until a name is free. For example, with Export.xml and
        // Export_0001.xml present the result is Export_0002.xml.
        string sFileName = "Export";
        _ExportXmlFileName = string.Format(@"{0}\{1}.xml", _ExportDir, sFileName);

        _bExpFileCountExceeds = false;
        try
        {
          int nNumber = 0;
          while (File.Exists(_ExportXmlFileName))
          {
            nNumber++;
            _ExportXmlFileName = string.Format(@"{0}\{1}_{2}.xml", _ExportDir, sFileName, nNumber.ToString("0000"));
          }
        }
        catch (Exception ex)
        {
          this._sLastErrorMessage = string.Format("Fehler bei der Existenzprüfung der Xml-Datei {0}.{1}{2}",
                                                 _ExportXmlFileName, Environment.NewLine, ex.Message);
          return false;
        }
      }

      try
      {
        // The lock file is created before the XML file. If either create fails, the lock stream is
        // closed, which deletes the lock file through DeleteOnClose, and the error message names
        // the XML file.
        this._fsLockFile = File.Create(Path.ChangeExtension(_ExportXmlFileName, "lock"), 16, FileOptions.DeleteOnClose);
        this._fsExporXml = File.Create(_ExportXmlFileName);
      }
      catch (Exception ex)
      {
        this._fsExporXml = null;
        if (this._fsLockFile != null) this._fsLockFile.Close();
        this._fsLockFile = null;

        this._sLastErrorMessage = string.Format("Fehler beim Erstellen Xml-Datei {0}.{1}{2}",
                                               _ExportXmlFileName, Environment.NewLine, ex.Message);
        return false;
      }

      try
      {
        // Prüfe Anzahl der Exportierten Dateien im ausgewählten Verzeichnis
        int nFileCount = Directory.GetFiles(_ExportDir, "*.xml", SearchOption.TopDirectoryOnly).Length;
        // The count includes the export file just created, because it already exists on disk. With
        // a limit of 100, the 101st XML file in the folder sets the flag. If the folder cannot be
        // listed, the flag stays false.
        if (nFileCount > _nExpFileCountExceedLim)
          _bExpFileCountExceeds = true;
      }
      catch (Exception)
      {
        // Wenn ein Fehler beim Lesen des Verzeichnises erfolgt ist, so steht fest das es nicht größer als die untere Grenze ist :-)
      }

      try
      {
      // Header rows are added once per opened file: at most one MANDANTEN row and one BEARBEITER
      // row.
      DsXMLExport ds = (DsXMLExport)this._Data;

      // einmalig die Kopfdaten einfügen

      // ## 1. MandantenDaten
      {
        using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
        {
          con.Open();
          // The client is looked up in the UD database by client number, office and Fibu type. If
          // it is missing and an external Fibu interface was supplied, a placeholder row titled
          // 'Gelöschter Mandant' with empty text fields is written. If it is missing and there is
          // no such interface, no MANDANTEN row is written.
          MandantInfo mand = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, con);
          if (mand == null)
          {
            if (_externFibu != null)
            {
              var md = ds.MANDANTEN.NewMANDANTENRow();
              md.MANDANTENNR = _MandantenContext.Data.MandantNr;
              md.KANZLEI = _MandantenContext.Data.Kanzlei;
              md.BETRIEBNR = 0;
              md.BESCHR = "Gelöschter Mandant";
              md.STEUERNR = "";
              md.USTID = "";
              md.BANKKONTO = "";
              md.BANKKONTO2 = "";
              md.BLZ = "";
              md.BLZ2 = "";
              md.IBAN = "";
              md.IBAN2 = "";
              md.FIRMENBEZ = "";
              md.STRASSE = "";
              md.PLZ = 0;
              md.ORT = "";
              md.LAND = "";
              md.TEL1 = "";
              md.TEL2 = "";
              md.FAX = "";
              md.EMAIL = "";
              md.WEB = "";
              md.POSTFACH = "";

              ds.MANDANTEN.AddMANDANTENRow(md);
            }
          }
          else
          {
            // BETRIEBNR is written as 0 here, whatever company number the client context holds.
            var md = ds.MANDANTEN.NewMANDANTENRow();
            md.MANDANTENNR = mand.MANDANTENNR;
            md.KANZLEI = mand.KANZLEI;
            md.BETRIEBNR = 0;
            md.BESCHR = mand.BESCHR;
            md.STEUERNR = mand.STEUERNR;
            md.USTID = mand.USTID;
            md.BANKKONTO = mand.BANKKONTO;
            md.BANKKONTO2 = mand.BANKKONTO2;
            md.BLZ = mand.BLZ;
            md.BLZ2 = mand.BLZ2;
            md.IBAN = mand.IBAN;
            md.IBAN2 = mand.IBAN2;
            md.FIRMENBEZ = mand.FIRMENBEZ;
            md.STRASSE = mand.STRASSE;
            int nPLZ = 0;
            // PLZ is stored as an integer. A postcode that does not parse, for example '8010 A',
            // leaves the column unassigned rather than setting it to 0.
            if (int.TryParse(mand.PLZ, out nPLZ))
              md.PLZ = nPLZ;
            md.ORT = mand.ORT;
            md.LAND = mand.LAND;
            md.TEL1 = mand.TEL1;
            md.TEL2 = mand.TEL2;
            md.FAX = mand.FAX;
            md.EMAIL = mand.EMAIL;
            md.WEB = mand.WEB;
            md.POSTFACH = mand.POSTFACH;

            ds.MANDANTEN.AddMANDANTENRow(md);
          }
        }

        // Prüfen, ob eine Mandantenmigration erfolgt ist.
        // (MandantenNr.,Kanzlei) aus der Mandanten-DB vs.
        // (MandantenNr.,Kanzlei) in den Archiv-Indices
        ApplyMapping2Mandant();   // Einzelner Mandant
                           
        // eine Bearbeiterzeile
        var b = ds.BEARBEITER.NewBEARBEITERRow(); 
        // The operator row records the export time in day.month.year hours:minutes form, together
        // with the user's short name and full name. ExpDocument later fills BUCHUNGSZEITRAUM into
        // this same row.
        b.EXPORTIERT_AM = System.DateTime.Now.ToString("dd.MM.yyyy HH:mm");
        b.USER = _UserContext.Data.StrKuerzel;
        b.NAME = _UserContext.Data.StrUserName;

        ds.BEARBEITER.AddBEARBEITERRow(b);
      }
      }
      catch (Exception ex)
      {
        // Any failure while building the header discards the half-created export. Both streams are
        // closed, which also removes the lock file, and the XML file is deleted while delete
        // errors are ignored.
        this._sLastErrorMessage = string.Format("Fehler beim ersten Zugriff auf DsXMLExport.{0}{1}", Environment.NewLine, ex.Message);

        // Die versuchte Xml-Datei wird gelöscht, falls sie erfolgreich erstellt wurde
        if(_fsExporXml != null)
          _fsExporXml.Close();
        if (this._fsLockFile != null) this._fsLockFile.Close();
        this._fsLockFile = null;
        try
        {
          File.Delete(_ExportXmlFileName);
        }
        catch(Exception)
        {

        }

        return false;
      }

      

      return true;
    }

    /// <summary>
    /// Finalizes one export file. It rewrites client index values when a client mapping was
    /// applied, writes the dataset only if at least one bundle was added, and reverts the export
    /// state of each recorded bundle if writing fails. The streams are closed and the temp folder
    /// is removed whatever happens before. It returns false if writing failed or the temp folder
    /// could not be deleted.
    /// </summary>
    protected override bool Close()
    {
      bool bRet = true;
      DsXMLExport ds = (DsXMLExport)_Data;

      // Wurde Mandanten-Migration/Mapping durchgeführt?
      if (_mappedMand != null)
      {
        // Nachträgliche Korrektur des Mandantenindexfeldes unter Berücksichtigung der Migration
        foreach (var ir in ds.INDEX.Rows)
        {
          // For example, with the mapped client number 42, every MANDANT index value becomes '42'.
          // A SYS_ARO value such as 'mandanten:00000007:rechnungen', matched case-insensitively,
          // becomes 'MANDANTEN:00000042:RECHNUNGEN' with eight zero-padded digits. Other SYS_ARO
          // values are left as they are.
          var idxRow = ir as DsXMLExport.INDEXRow;
          if (idxRow.NAME.ToUpper() == "MANDANT")
          {
            idxRow.WERT = _mappedMand.MandantNr.ToString();
          }
          else if ((idxRow.NAME.ToUpper() == "SYS_ARO") && 
            (idxRow.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo)) &&
            (idxRow.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo)))
          {
            idxRow.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
          }
        }
      }

      try
      {
        try
        {
          // An export with no DOCUMENTS rows writes nothing; the finally block below deletes the
          // empty file.
          if (ds.DOCUMENTS.Rows.Count > 0)
          {
            // WriteSchema writes the dataset's XSD, including its table relations, ahead of the
            // data, so the file describes its own multi-table structure.
            ds.WriteXml(_fsExporXml, System.Data.XmlWriteMode.WriteSchema);
          }
        }
        catch (Exception ex)
        {
          this._sLastErrorMessage += ex.Message;
          bRet = false;

          // alle exportierten Index/Docs im FIBU-Zustand zurücksetzen
          if (_lExportedDocs != null)
          {
            // The rollback mirrors the mode used in ExpDocument. In Fibu mode the Fibu part is
            // removed: FIBU_EXPORTED becomes NOT_EXPORTED, DMS_FIBU_EXPORTED becomes DMS_EXPORTED,
            // and the 'FIBU-Export am' field is deleted. Otherwise the DMS part and 'DMS-Export
            // am' are removed in the same way. Each index is reloaded by GUID and saved only when
            // the field was present.
            if (_ignoreSignallightStateOnXMLExport)
            {
              // FIBU exportiert
              foreach (CCapUDDocument doc in _lExportedDocs)
              {
                if (doc.ExportStatus == ExportingState.FIBU_EXPORTED)
                  doc.ExportStatus = ExportingState.NOT_EXPORTED;
                else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                  doc.ExportStatus = ExportingState.DMS_EXPORTED;

                UDDocIndex docIdx = new UDDocIndex(this._SystemContext);
                docIdx.LoadFromDB(doc.Guid);
                  
                if(docIdx.IndexFields.ContainsKey("FIBU-Export am"))
                {
                  docIdx.IndexFields.Remove("FIBU-Export am");
                  docIdx.SaveToDB(this._SystemContext);
                }
              }
            }
            else
            {
              foreach (var doc in _lExportedDocs)
              {
                if (doc.ExportStatus == ExportingState.DMS_EXPORTED)
                  doc.ExportStatus = ExportingState.NOT_EXPORTED;
                else if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                  doc.ExportStatus = ExportingState.FIBU_EXPORTED;

                UDDocIndex docIdx = new UDDocIndex(this._SystemContext);
                docIdx.LoadFromDB(doc.Guid);

                if (docIdx.IndexFields.ContainsKey("DMS-Export am"))
                {
                  docIdx.IndexFields.Remove("DMS-Export am");
                  docIdx.SaveToDB(this._SystemContext);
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
          // The XML stream is closed before the delete, so the file is no longer held open.
          // Closing the lock stream removes the .lock file because of DeleteOnClose. Errors here
          // are swallowed and do not change the result.
          _fsExporXml.Close();
          if (ds.DOCUMENTS.Rows.Count == 0)
          {
              File.Delete(_ExportXmlFileName);
          }
          _fsExporXml = null;

          _fsLockFile.Close();
        }
        catch (Exception)
        {
            
        }

        // Temp-Verzeichnis löschen
        if (_diTempDir != null)
        {
          // DirectoryInfo.Delete without recursion throws on a non-empty folder, and that case
          // makes Close return false.
          if (Directory.Exists(_diTempDir.FullName))
          {
            try
            {
              _diTempDir.Delete();
            }
            catch (Exception)
            {
              bRet = false;
            }
          }
        }
      }

      return bRet;
    }

    /// <summary>
    /// Exportieren des Dokumentes
    /// </summary>
    /// <param name="Heftung"></param>
    /// <returns></returns>
    public override bool ExpDocument(CCapUDDocument Heftung)
    {
      // Exports one bundle. Skipped bundles return true without touching the export file: those
      // already DMS-exported while states are tracked, and those not green while the signal light
      // counts. Otherwise the export is opened on demand and all rows for the bundle are built in
      // local lists. Those rows are merged into the shared dataset only if bResult is still true
      // at the end, so a failed bundle leaves no partial rows; its copied files are deleted
      // instead.
      bool bResult = true;

      // In the WinSA module the output settings are overwritten on the instance itself, so they
      // also stay at default or false for every later call.
      if (_modul == UniarchModul.WinSA)
      {
        _fileOutType = ExtDmsOutFileType.DEFAULT;
        //Wird auch der Origin im Exportvorgang beruecksichtigt
        _bExportWithOrigins = false;
        //Wird die View als Branding-Seite mit AnnoValues im Export ausgegeben?
        _bExportWithAnnoBranding = false;
      }

      // Decides whether Main, Split, KONTEN and PERSONENKONTEN rows are produced. Other bundles
      // get only DOCUMENTS, INDEX and FILES rows.
      bool bIsRechnung = CHelpers.IsRechnung(Heftung.ZielARO);

      // These early returns happen before Open, so skipped bundles neither create an export file
      // nor add to nExportedDocCounter.
      if ((_bSetDocState == true) && ((Heftung.ExportStatus == ExportingState.DMS_EXPORTED) || (Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)))
        return true;

      if ((this.IgnoreSignallightStateOnXMLExport == false) && (Heftung.SignalLightState != ThumbSLightState.GREEN))
        return true;

      UDDocIndex idx = new UDDocIndex(_SystemContext);
      idx.LoadFromDB(_SystemContext, Heftung.Guid);
      // Datetime ohne Zeit hat folgenden Eintrag: 30.09.1899 02:00:00 daher diese Vergleichszeit
      var dtvergl = new DateTime(1900, 1, 1);


      // Opens the export file when none is open, which happens for the first bundle of a batch, or
      // for every bundle when bIsFolderEntry is false and the previous call closed the file. If
      // Open fails, the method returns false with Open's message in _sLastErrorMessage.
      if (!bIsOpen)
        bIsOpen = Open();

      if (!bIsOpen)
        return false;
      // wir haben richtig gutes Wetter :-) Als Datenbankebene simmt 
      DsXMLExport ds = (DsXMLExport)this._Data;

      // Buchungszeitraum muss im Defaultwerte vorgesetzt werden

      // version 5.1.2 - fehlerbehebung beim einhefteten bei neuen Stack ohne Buchungsperiode
      if (ds.BEARBEITER.Rows.Count == 1 && 
        Heftung.Parent != null && 
        Heftung.Parent is CFolder )
      {
        // The booking period comes from the stack two levels up (bundle, folder, stack), and only
        // from WinUA stacks. Because the single BEARBEITER row is shared by the whole file, each
        // qualifying bundle overwrites it and the last one wins.
        CStack stack = null;
        if ((Heftung.Parent as CFolder).Parent != null)
        {
          stack = (Heftung.Parent as CFolder).Parent as CStack;
          if(stack.Modul == UniarchModul.WinUA)
            (ds.BEARBEITER.Rows[0] as DsXMLExport.BEARBEITERRow).BUCHUNGSZEITRAUM = stack.StrBuPeriode;
        }
      }


      #region ## Erstelle alle Datensätze für diese Heftung  ########################

      // neue Zeile für Datentabelle DOCUMENTS
      DsXMLExport.DOCUMENTSRow documentRow = ds.DOCUMENTS.NewDOCUMENTSRow();

      // neue Zeile für Datentabelle MainView
      DsXMLExport.MainRow mainRow = null; 

      // neue Datensätze um alle Konten dieser Heftung zu füllen
      // Listen
      var lKonten = new List<DsXMLExport.KONTENRow>();
      var lSplits = new List<DsXMLExport.SplitRow>();
      var lPersKonten = new List<DsXMLExport.PERSONENKONTENRow>();
      var lIndizes = new List<DsXMLExport.INDEXRow>();
      var lFiles = new List<DsXMLExport.FILESRow>();
      // Liste der Temporären Dateien die wieder aus dem Export-Verzeichnis gelöscht werden sollen, falls der Export fehl schlug!
      var listTmpFiles_4DeleteAfterFailMath = new List<string>();


      // Heftung zeigt auf idx
      documentRow.HEFT_ID = idx.DocUID;
      // Laufende Nummerierung vor dem Export - = Anzahl der Exportzeilen in DOCUMENTS
      // Die Reihenfolge ist eindeutig.
      documentRow.LND_NR = ds.DOCUMENTS.Rows.Count;

      // One connection is opened per bundle and serves voucher numbering, storing the deep link
      // and looking up the history. The account helpers open their own connections.
      OdbcConnection? con = null;
      try
      {

        using (con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
        {
          con.Open();

          #region ## Main, Split, Kontodaten für Splits  #####################################

          // Daten aus idx einfüllen
          if (bIsRechnung)
          {
            // BELEGDATUM and FAELLIGKEIT are copied only when they differ from 1 January 1900.
            // That exact value leaves DATUM or FAELLIGKEIT unassigned in the row.
            mainRow = ds.Main.NewMainRow();
            mainRow.UST_ID = idx.Sys_bu_MainRow.UST_ID;
            mainRow.BELEGFELD_1 = idx.Sys_bu_MainRow.BELEGFELD1;
            mainRow.BRUTTO = idx.Sys_bu_MainRow.BRUTTO;
            if (idx.Sys_bu_MainRow.BELEGDATUM != dtvergl)
              mainRow.DATUM = idx.Sys_bu_MainRow.BELEGDATUM;
            if (idx.Sys_bu_MainRow.FAELLIGKEIT != dtvergl)
              mainRow.FAELLIGKEIT = idx.Sys_bu_MainRow.FAELLIGKEIT;
            mainRow.HEFT_ID = Heftung.Guid;
            // A GKONTO of -1 means there is no contra account, so the column stays unset and no
            // ledger account is looked up. Otherwise the long value is narrowed to int and its
            // KONTEN row is collected for de-duplication at the end.
            if (idx.Sys_bu_MainRow.GKONTO != -1L)
            {
              mainRow.GKONTO = (int)idx.Sys_bu_MainRow.GKONTO;
              DsXMLExport.KONTENRow kontoRow = GetKonntoRow(_externFibu, ds, idx.Sys_bu_MainRow.GKONTO);
              if (kontoRow != null)
                lKonten.Add(kontoRow);
            }
            // KONTO is cast to int unconditionally, unlike GKONTO.
            mainRow.KONTO = (int)idx.Sys_bu_MainRow.KONTO;
            mainRow.BELEGFELD_2 = idx.Sys_bu_MainRow.BELEGFELD2;
            mainRow.SLBU = idx.Sys_bu_MainRow.SL_BU;
            mainRow.KOST_1 = idx.Sys_bu_MainRow.KOST1;
            mainRow.KOST_2 = idx.Sys_bu_MainRow.KOST2;
            mainRow.KOSTMENGE = idx.Sys_bu_MainRow.KOSTMENGE;
            mainRow.BELEGART = idx.Sys_bu_MainRow.BELEGART;
            mainRow.TEXT = idx.Sys_bu_MainRow.BUTEXT;
            mainRow.WKZ = idx.Sys_bu_MainRow.WKZ;

            // The parent relation is set on rows that are not yet in their tables. They are added
            // together at the end, and only when the whole bundle succeeded.
            mainRow.DOCUMENTSRow = documentRow;

            // Produces one Split row per booking split, each linked to mainRow. Each split's
            // contra account is looked up in the same way as the main one.
            foreach (dSBewegungsDaten.SYS_BU_SPLITRow splitRow in idx.Sys_bu_SplitDataTable.Rows)
            {
              DsXMLExport.SplitRow spRow = ds.Split.NewSplitRow();
              spRow.BELEGFELD_2 = splitRow.BELEGFELD2;
              spRow.BRUTTO = splitRow.BRUTTO;
              spRow.GKONTO = (int)splitRow.GKONTO;
              // Achtung - Wenn GKONTO den Wert -1 hat, so ist das Steuerkonto OHNE Bedeutung
              if (splitRow.GKONTO != -1L)
              {
                DsXMLExport.KONTENRow kRow = GetKonntoRow(_externFibu, ds, splitRow.GKONTO);
                if (kRow != null)
                  lKonten.Add(kRow);
              }
              spRow.HEFT_ID = Heftung.Guid;
              spRow.MainRow = mainRow;
              spRow.MWST = splitRow.MWST;
              spRow.NETTO = splitRow.NETTO;
              spRow.SLBU = splitRow.SL_BU;
              spRow.KOST_1 = splitRow.KOST1;
              spRow.KOST_2 = splitRow.KOST2;
              spRow.KOSTMENGE = splitRow.KOSTMENGE;
              spRow.SPLITNR = splitRow.SPLITNR;
              // BUTEXT can be null in the source table, so TEXT is assigned only when a value
              // exists.
              if (!splitRow.IsBUTEXTNull())
                spRow.TEXT = splitRow.BUTEXT;

              lSplits.Add(spRow);
            }

            // The main account is first resolved as a personal account with SA 2, 1 and 0. Only
            // when none of these exists and KONTO is positive is it looked up as a ledger account.
            // For example, KONTO 70001 with a supplier entry yields PERSONENKONTEN rows, while
            // KONTO 0 with no entry yields nothing.
            DsXMLExport.PERSONENKONTENRow[] aPersKRows = GetLieferantenRows(_externFibu, ds, idx.Sys_bu_MainRow.KONTO);
            if (aPersKRows.Length > 0)
            {
              lPersKonten.AddRange(aPersKRows);
            }
            else
              if (idx.Sys_bu_MainRow.KONTO > 0)
              {
                DsXMLExport.KONTENRow kRow = GetKonntoRow(_externFibu, ds, idx.Sys_bu_MainRow.KONTO);
                if (kRow != null)
                  lKonten.Add(kRow);
              }
          }

          #endregion

          // 5.1.11 - Belegnummer im Idx ermitteln und speichern
          if (idx.UpdateBelegNr(_MandantenContext, con))
          {
            // Voucher numbering runs before the INDEX rows are built, so a newly assigned number
            // is part of the export. The index is saved at once, so the number is stored even if
            // later steps fail.
            idx.SaveToDB(_SystemContext, Heftung.Guid);
          }

            // Deep links are produced only when DeepLinkModeByExport is positive and a web host
            // URI is configured. A failure here only appends a message and does not set bResult to
            // false, so the bundle is still exported without DEEP_LINK.
            if (_SystemContext.Data.DeepLinkModeByExport > 0 &&
                !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri))
            {
              bool bOldSuppress = false;
              try
              {
                // unterdrücken wir das Kinderkram
                bOldSuppress = Heftung.SuppressMessageBox;
                // Message boxes are suppressed while archiving runs, and the previous setting is
                // restored on the normal path.
                Heftung.SuppressMessageBox = true;


                bool bResultArchivieren = true;

                // Unless the bundle was just archived, an ARCHIVED state is reset to NOT_ARCHIVED
                // so that ArchivierenIntern runs again. Only the OK result lets a link be created,
                // and only when an ArchivID exists.
                if (!Heftung.JustAchived)
                {
                  if (Heftung.ArchivStatus == ArchivingState.ARCHIVED)
                    Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;

                  bResultArchivieren = Heftung.ArchivierenIntern() == CCapUDDocument.ArchivierenInternResult.OK;
                }

                if (bResultArchivieren)
                {
                  if (!string.IsNullOrEmpty(Heftung.ArchivID))
                  {
                    var dli = new DeepLinkInfo();
                    dli.Hostname = _SystemContext.Data.UAWebHostUri;
                    dli.IssuedFrom = _UserContext.Data.StrKuerzel;

                    // Mode 1 issues the link to the guest user; any other positive mode requires
                    // archive folder rights.
                    if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
                      dli.IssuedTo = "GAST";
                    else
                      dli.IssuedTo = "HAS_ARC_FOLDER_RIGHT";

                    dli.ValidFrom = DateTime.Now;
                    dli.DocUID = Heftung.ArchivID;
                    dli.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                    dli.Source = DL_DOC_SOURCE.ARCHIVE;
                    dli.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;

                    // DeepLink in die SQL-Datenbank legen
                    DeepLinkMng.SavePublishDeepLinkToDB(dli, con);
                    // The value is the host, then /PDV?PID=, then the publish id, which is a new
                    // GUID written as 32 uppercase hex digits. It is stored in the DEEP_LINK index
                    // field, and the loop below then exports that field.
                    string strHtmlDeepLink = dli.Hostname + "/PDV?PID=" + dli.PublishUID;
                    idx.SetIndexField("DEEP_LINK", strHtmlDeepLink);
                  }
                }
                else
                {
                  if (_SystemContext.Data.LOG_ARC_EXPORT)
                    _sLastErrorMessage = _sLastErrorMessage + "CExportXMLAll::ExpDocument" + Environment.NewLine + @" (Heftung.ArchivierenIntern().....Schlug fehl";
                }

                Heftung.SuppressMessageBox = bOldSuppress;
              }
              catch
              {
                _sLastErrorMessage += "Der Deep-Link konnte nicht erzeugt werden.";
              }
            }

            // Alle Indexe des Dokumentenindex schreiben
            foreach (var kvPair in idx.IndexFields)
            {
              // Every index field becomes one INDEX row named by its key. These rows are built
              // before the export date stamp is added further down, so the stamp is not among this
              // bundle's INDEX rows.
              DsXMLExport.INDEXRow iRow = ds.INDEX.NewINDEXRow();
              iRow.DOCUMENTSRow = documentRow;
              iRow.NAME = kvPair.Key;
              iRow.WERT = kvPair.Value;

              lIndizes.Add(iRow);
            }

            #region Exportieren der Dateien

            if (!_bOnlyXML)
            {
              // Grundverzeichnis für die zu exportierenden Dateien
              string strTempPath = System.IO.Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
              // Each bundle gets its own GUID-named scratch folder under DEF_TMP. The container
              // view conversion uses it, and it is deleted recursively after the file export.
              try
              {
                System.IO.Directory.CreateDirectory(strTempPath);
              }
              catch (Exception)
              {
                _sLastErrorMessage = string.Format("Das Temp-Verzeichnis für die Containerverarbeitung {0} konnte nicht erstellt werden.",
                                                  strTempPath);
                return false;
              }


              // Exportordnerunterverzeichnis für die Export-Dateien
              // wird sich immer 'Exportfiles' nennen.
              string strExportingDirName = "Exportfiles";

              // All exported files land in the shared Exportfiles subfolder of the export
              // directory. They are renamed to GUIDs, so files of different bundles cannot
              // collide.
              string strCompletPath = string.Format(@"{0}\{1}", _ExportDir, strExportingDirName);

              System.IO.Directory.CreateDirectory(strCompletPath);

              

              // neuer Ordner für die zu exportierenden Origins
              // Origindateien werden nur exportiert, wenn die Seiten überhaupt einen Origin haben
              // andernfalls erzeugen wir keinen Origin Ordner!
              CPage[] arrCPagesWithOrigins = Heftung.ItemCollection.Cast<CPage>().Where(c => (!string.IsNullOrWhiteSpace(c.Data.ORGINAL))).ToArray();
              string strOriginPath = string.Empty;
              // The Origins subfolder is created only when the option is on and at least one page
              // has a non-blank ORGINAL value.
              if ((arrCPagesWithOrigins.Length > 0) && _bExportWithOrigins)
              {
                strOriginPath = System.IO.Path.Combine(_ExportDir, strExportingDirName, "Origins");
                if (!Directory.Exists(strOriginPath))
                {
                  System.IO.Directory.CreateDirectory(strOriginPath);
                }
              }

              // 5.1.0 - Prüfung auf XML-Rechnungen
              // Ist die Prüfung positiv, dann handelt es sich um eine XML-Rechnung, die auch bei MULTI_TIFF/PDF
              // seitenweise exportiert wird
              bool typeIt = false;
              // typeIt is set when the first page's document file has the extension XML and
              // CHelpers recognizes an XML invoice type. It forces the page-by-page branch even
              // when PDF or multi-TIFF output is configured, so the XML file is not fed to an
              // image container converter.
              if (Heftung.ItemCollection.Count > 0 && (Heftung.ItemCollection[0] as CPage).DocFile != null
                  && (Heftung.ItemCollection[0] as CPage).DocFile.Data.EXTENSION.ToUpper() == "XML")
              {
                typeIt = CHelpers.GetXInvoiceType((Heftung.ItemCollection[0] as CPage).DocFile.DirectAccess().FullName) != CHelpers.XRECHNUNG_TYPE.UNKNOWN ?
                  true : false;
              }


              // Einzelseiten exportieren
              if ((_fileOutType == ExtDmsOutFileType.DEFAULT) || (Heftung.ItemCollection.Count == 0) || typeIt)
              {
                // alle Seiten direkt in den Export kopieren
                foreach (CPage cp in Heftung.ItemCollection)
                {
                  // Pageunion erzeugen
                  PAGE_UNION cpu = cp.GetAs_PAGE_UNION();

                  // Docfile
                  DsXMLExport.FILESRow fileRow = ds.FILES.NewFILESRow();
                  // For each page, the document file is fetched into Exportfiles and then renamed
                  // to an uppercase GUID with the original extension. FileInfo.MoveTo updates the
                  // instance, so DATEINAME receives the new path, for example
                  // Exportfiles\3F2A…9C.tif. Every produced path is remembered so that it can be
                  // deleted if the bundle fails.
                  fileRow.SYS_ID = cp.DocFile.Data.SYS_ID;
                  fileRow.DOCUMENTSRow = documentRow;
                  fileRow.ART = 00;     // Image-Datei
                  fileRow.MD5 = cp.DocFile.Data.MD5;
                  fileRow.ERSTELLT = cp.DocFile.Data.ERSTELLT;
                  fileRow.FILESIZE = cp.DocFile.Data.FILESIZE;
                  fileRow.ERSTELLER = cp.DocFile.Data.ERSTELLER;
                  fileRow.SEITENNR = cp.Data.POS;

                  FileInfo fi = cp.DocFile.GetFile(strCompletPath);
                  // 07.11.2008 - neuer Dateiname generieren
                  string strExt = fi.Extension;
                  string strNewSaveName = Guid.NewGuid().ToString("N").ToUpper();
                  string strNewSavePath = System.IO.Path.Combine(strCompletPath, strNewSaveName + strExt);

                  fi.MoveTo(strNewSavePath);

                  if (fi != null)
                  {
                    fileRow.DATEINAME = fi.FullName;
                    // wird gelöscht, falls der Exportvorgang fehlschlägt
                    listTmpFiles_4DeleteAfterFailMath.Add(fi.FullName);
                    lFiles.Add(fileRow);
                  }
                  else
                  {
                    // exotischer Abbruch
                    bResult = false;
                    break;
                  }


                  // 5.1.1 - zusätzlich für jedes Image eine *.TIF - View anlegen - nicht bei PDF, einfach bei Thumb_Type<>PDF
                  if (_bExportWithAnnoBranding && CHelpers.IsPicture(cp.DocFile.Data.EXTENSION))
                  {
                    // For picture pages, a TIF view is rendered from the page image together with
                    // its annotation file and saved under a GUID name. Its row uses that GUID as
                    // SYS_ID and takes the conversion's MD5, date and size. A failed conversion
                    // throws, and the outer catch turns that into a failed bundle.
                    string strNameExp = Guid.NewGuid().ToString("N").ToUpper();
                    string strSaveView = System.IO.Path.Combine(strCompletPath, strNameExp);
                    string captureViewFileName = System.IO.Path.ChangeExtension(strSaveView, "TIF");
                    if (CreateViewExportFile(cpu,
                                            DOK_ART.DOC_ANN_BRANDING_VIEW,
                                            captureViewFileName,
                                            SINGLE_FILE_FORMAT.TIF,
                                            out EXPORT_FILE_INFO fi_tmpTifView,
                                            Heftung.SystemContext))
                    {
                      fileRow = ds.FILES.NewFILESRow();
                      fileRow.SYS_ID = strNameExp;
                      fileRow.DOCUMENTSRow = documentRow;
                      fileRow.ART = (int)DOK_ART.DOC_ANN_BRANDING_VIEW;
                      fileRow.MD5 = fi_tmpTifView.MD5;
                      fileRow.ERSTELLT = fi_tmpTifView.ERSTELLT;
                      fileRow.FILESIZE = fi_tmpTifView.FILESIZE;
                      fileRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                      fileRow.SEITENNR = cp.Data.POS;
                      fileRow.DATEINAME = captureViewFileName;
                      listTmpFiles_4DeleteAfterFailMath.Add(captureViewFileName);
                      lFiles.Add(fileRow);
                    }
                    else
                    {
                      throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode für DOK_ART.DOC_ANN_BRANDING_VIEW.");
                    }
                  }


                  // Thumb
                  if ((cp.ThumbFile != null) && (!string.IsNullOrEmpty(cp.ThumbFile.Data.SYS_ID)) &&
                      (!string.IsNullOrEmpty(cp.ThumbFile.Data.DATEINAME)))
                  {
                    // Thumbnail, full-text and annotation files are exported in the same way. Each
                    // is exported only when its file object exists and has both SYS_ID and
                    // DATEINAME, and all of them share the page's SEITENNR.
                    fileRow = ds.FILES.NewFILESRow();
                    fileRow.SYS_ID = cp.ThumbFile.Data.SYS_ID;
                    fileRow.DOCUMENTSRow = documentRow;
                    fileRow.ART = 3;      // Thumb-Datei - immer Tif
                    fileRow.MD5 = cp.ThumbFile.Data.MD5;
                    fileRow.ERSTELLT = cp.ThumbFile.Data.ERSTELLT;
                    fileRow.FILESIZE = cp.ThumbFile.Data.FILESIZE;
                    fileRow.ERSTELLER = cp.ThumbFile.Data.ERSTELLER;
                    fileRow.SEITENNR = cp.Data.POS;

                    FileInfo fiThumb = cp.ThumbFile.GetFile(strCompletPath);
                    // 07.11.2008 - neuer Dateiname generieren
                    strExt = fiThumb.Extension;
                    strNewSaveName = Guid.NewGuid().ToString("N").ToUpper();
                    strNewSavePath = System.IO.Path.Combine(strCompletPath, strNewSaveName + strExt);

                    fiThumb.MoveTo(strNewSavePath);

                    if (fiThumb != null)
                    {
                      fileRow.DATEINAME = fiThumb.FullName;
                      listTmpFiles_4DeleteAfterFailMath.Add(fiThumb.FullName);
                      lFiles.Add(fileRow);
                    }
                    else
                    {
                      // exotischer Abbruch
                      bResult = false;
                      break;
                    }
                  }

                  // FullText
                  // wenn idx.FullText ungleich null und idx.FullText.SYS_ID und idx.FullText.Name nicht leer - und Textfile vorhanden
                  if ((cp.FullTextFile != null) && (!string.IsNullOrEmpty(cp.FullTextFile.Data.SYS_ID)) &&
                      (!string.IsNullOrEmpty(cp.FullTextFile.Data.DATEINAME)))
                  {
                    fileRow = ds.FILES.NewFILESRow();
                    fileRow.SYS_ID = cp.FullTextFile.Data.SYS_ID;
                    fileRow.DOCUMENTSRow = documentRow;
                    fileRow.ART = 1;      //Ocr-Datei
                    fileRow.MD5 = cp.FullTextFile.Data.MD5;
                    fileRow.ERSTELLT = cp.FullTextFile.Data.ERSTELLT;
                    fileRow.FILESIZE = cp.FullTextFile.Data.FILESIZE;
                    fileRow.ERSTELLER = cp.FullTextFile.Data.ERSTELLER;
                    fileRow.SEITENNR = cp.Data.POS;

                    FileInfo fiFullText = cp.FullTextFile.GetFile(strCompletPath);
                    // 07.11.2008 - neuer Dateiname generieren
                    strExt = fiFullText.Extension;
                    strNewSaveName = Guid.NewGuid().ToString("N").ToUpper();
                    strNewSavePath = System.IO.Path.Combine(strCompletPath, strNewSaveName + strExt);

                    fiFullText.MoveTo(strNewSavePath);

                    if (fiFullText != null)
                    {
                      fileRow.DATEINAME = fiFullText.FullName;
                      listTmpFiles_4DeleteAfterFailMath.Add(fiFullText.FullName);
                      lFiles.Add(fileRow);
                    }
                    else
                    {
                      // exotischer Abbruch
                      bResult = false;
                      break;
                    }
                  }

                  // Anno
                  // wenn idx.Anno ungleich null und idx.Anno.SYS_ID und idx.Anno.Name nicht leer
                  if ((cp.AnnoFile != null) && (!string.IsNullOrEmpty(cp.AnnoFile.Data.SYS_ID)) &&
                      (!string.IsNullOrEmpty(cp.AnnoFile.Data.DATEINAME)))
                  {
                    fileRow = ds.FILES.NewFILESRow();
                    fileRow.SYS_ID = cp.AnnoFile.Data.SYS_ID;
                    fileRow.DOCUMENTSRow = documentRow;
                    fileRow.ART = 4;      // Anno-Datei
                    fileRow.MD5 = cp.AnnoFile.Data.MD5;
                    fileRow.ERSTELLT = cp.AnnoFile.Data.ERSTELLT;
                    fileRow.FILESIZE = cp.AnnoFile.Data.FILESIZE;
                    fileRow.ERSTELLER = cp.AnnoFile.Data.ERSTELLER;
                    fileRow.SEITENNR = cp.Data.POS;

                    FileInfo fiAnno = cp.AnnoFile.GetFile(strCompletPath);
                    // 07.11.2008 - neuer Dateiname generieren
                    strExt = fiAnno.Extension;
                    strNewSaveName = Guid.NewGuid().ToString("N").ToUpper();
                    strNewSavePath = System.IO.Path.Combine(strCompletPath, strNewSaveName + strExt);

                    fiAnno.MoveTo(strNewSavePath);

                    if (fiAnno != null)
                    {
                      fileRow.DATEINAME = fiAnno.FullName;
                      listTmpFiles_4DeleteAfterFailMath.Add(fiAnno.FullName);
                      lFiles.Add(fileRow);
                    }
                    else
                    {
                      // exotischer Abbruch
                      bResult = false;
                      break;
                    }
                  }

                  // Origindateien mit exportieren
                  if (_bExportWithOrigins)
                  {
                    // The origin path is resolved through CSysOrigin, then hashed and sized before
                    // the move. The file is then moved, not copied, into the Origins folder under
                    // a new lowercase GUID, which is also the row's SYS_ID. ERSTELLT reuses the
                    // page document's date and ERSTELLER is fixed to 'SU'.
                    if (!string.IsNullOrWhiteSpace(cp.Data.ORGINAL))
                    {
                      CSysOrigin sOrigin = new(null);
                      string strOriginFilePath = sOrigin.GetOriginFilePath(cp.Data.ORGINAL);

                      FileInfo fiOrigin = null;
                      try
                      {
                        fiOrigin = new FileInfo(strOriginFilePath);
                      }
                      catch(Exception)
                      {
                        // exotischer Abbruch
                        bResult = false;
                        break;
                      }

                      fileRow = ds.FILES.NewFILESRow();
                      fileRow.SYS_ID = System.Guid.NewGuid().ToString("N");
                      fileRow.DOCUMENTSRow = documentRow;
                      fileRow.ART = 8;     // Origin-Datei
                      fileRow.MD5 = CHelpers.ComputeHash(fiOrigin.FullName);
                      fileRow.ERSTELLT = cp.DocFile.Data.ERSTELLT;
                      fileRow.FILESIZE = fiOrigin.Length;
                      fileRow.ERSTELLER = "SU";
                      fileRow.SEITENNR = cp.Data.POS;

                      strExt = fiOrigin.Extension;
                      strNewSaveName = Guid.NewGuid().ToString("N").ToUpper();
                      strNewSavePath = System.IO.Path.Combine(strOriginPath, fileRow.SYS_ID + strExt);

                      fiOrigin.MoveTo(strNewSavePath);

                      if (fiOrigin != null)
                      {
                        fileRow.DATEINAME = fiOrigin.FullName;
                        listTmpFiles_4DeleteAfterFailMath.Add(fiOrigin.FullName);
                        lFiles.Add(fileRow);
                      }
                      else
                      {
                        // exotischer Abbruch
                        bResult = false;
                        break;
                      }

                      sOrigin.Clean();
                    }
                  }
                } // end-foreach(CPage cp in aktDoc.ItemCollection)
              }
              // Dateien als Ganzes exportieren
              else if ((_fileOutType == ExtDmsOutFileType.MULTI_TIFF) ||
                       (_fileOutType == ExtDmsOutFileType.PDF))
              {
                // zuerst alle Einzelseiten in das Temp-Verzeichnis holen
                List<PAGE_UNION> page_unions = new();
                // In container mode the page files go to the per-user temp folder first. Their
                // paths are collected in page order in asFileNames for the PDF or multi-TIFF
                // converter, while page_unions feeds the optional branding view. Origins are still
                // exported page by page as separate files. A page without a retrievable file stops
                // the loop and fails the bundle.
                string[] asFileNames = new string[Heftung.ItemCollection.Count];
                for (int nPos = 0; nPos < Heftung.ItemCollection.Count; nPos++)
                {
                  CPage cp = (Heftung.ItemCollection[nPos] as CPage);
                  // Pageunion erzeugen
                  PAGE_UNION cpu = cp.GetAs_PAGE_UNION();
                  page_unions.Add(cpu);
                  FileInfo fi = cp.DocFile.GetFile(_diTempDir.FullName);
                  if (fi != null)
                  {
                    listTmpFiles_4DeleteAfterFailMath.Add(fi.FullName);
                    asFileNames[nPos] = fi.FullName;

                    // Origins
                    if (_bExportWithOrigins)
                    {
                      if (!string.IsNullOrWhiteSpace(cp.Data.ORGINAL))
                      {
                        CSysOrigin sOrigin = new(null);
                        string strOriginFilePath = sOrigin.GetOriginFilePath(cp.Data.ORGINAL);

                        FileInfo fiOrigin = null;
                        try
                        {
                          fiOrigin = new FileInfo(strOriginFilePath);
                        }
                        catch (Exception)
                        {
                          // exotischer Abbruch
                          bResult = false;
                          break;
                        }

                        DsXMLExport.FILESRow fileRow = ds.FILES.NewFILESRow();
                        fileRow.SYS_ID = System.Guid.NewGuid().ToString("N");
                        fileRow.DOCUMENTSRow = documentRow;
                        fileRow.ART = 8;     // Origin-Datei
                        fileRow.MD5 = CHelpers.ComputeHash(fiOrigin.FullName);
                        fileRow.ERSTELLT = cp.DocFile.Data.ERSTELLT;
                        fileRow.FILESIZE = fiOrigin.Length;
                        fileRow.ERSTELLER = "SU";
                        fileRow.SEITENNR = cp.Data.POS;

                        string strExt = fiOrigin.Extension;
                        string strNewSaveName = System.Guid.NewGuid().ToString("N").ToUpper();
                        string strNewSavePath = System.IO.Path.Combine(strOriginPath, fileRow.SYS_ID + strExt);

                        fiOrigin.MoveTo(strNewSavePath);

                        if (fiOrigin != null)
                        {
                          fileRow.DATEINAME = fiOrigin.FullName;
                          // wird gelöscht, falls der Exportvorgang fehlschlägt
                          listTmpFiles_4DeleteAfterFailMath.Add(fiOrigin.FullName);
                          lFiles.Add(fileRow);
                        }
                        else
                        {
                          // exotischer Abbruch
                          bResult = false;
                          break;
                        }

                        sOrigin.Clean();
                      }
                    }
                  }
                  else
                  {
                    // exotischer Abbruch
                    bResult = false;
                    break;
                  }
                } // foreach(CPage cp in aktDoc.ItemCollection)

                if (bResult)
                {
                  // The PDF metadata carries the exporting user as the short name followed by the
                  // full name in parentheses.
                  string strSpeicherOrt = string.Format("{0} ({1})", _UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName);
                  // Path.GetTempFileName creates an empty file up front. The converter writes into
                  // it, and the finally block deletes it in every case.
                  string strTempFileName = System.IO.Path.GetTempFileName();
                  bool ok = false;

                  try
                  {
                    string strExpType = string.Empty;
                    if (_fileOutType == ExtDmsOutFileType.PDF)
                    {
                      {
                        // Parameter zum Erstellen einer OCR-Bearbeitbaren PDF-Datei aus einer Papierrechnung
                        string strOCR_Lang = "deu";                /* The Language of this TIF data */

                        // Evtl. über Registrierung hardcoded anpassen
                        string sBinDir = System.IO.Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");

                        // The searchable PDF is built with OCR using German ('deu') language data
                        // taken from Res\Data under the binary directory.
                        ok = PDFHelper.CreateSearchablePDFfromTiff(asFileNames, strTempFileName, strOCR_Lang, sBinDir,
                                                                   Heftung.Name, strSpeicherOrt, Heftung.Parent.Name, "", strSpeicherOrt, _UserContext.Data.SystemContext);
                        strExpType = "PDF";
                      }
                    }
                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                    {
                      var ret = ImageHelper.ConvertToMultiTiff(asFileNames, strTempFileName);
                      // Multi-TIFF conversion counts as successful only on GdPictureStatus.OK.
                      ok = ret == GdPicture.GdPictureStatus.OK;
                      strExpType = "TIF";

                    }

                    if (ok)
                    {
                      // hinzufügen der Temp-Datei zwecks löschen nach dem Ende der Exportphase von diesem Self
                      listTmpFiles_4DeleteAfterFailMath.Add(strTempFileName);

                      // daraus wird eine Datei im Export mit dem Namen der SYS_ID (temp.tif / temp.pdf)
                      string tmpFileName = Guid.NewGuid().ToString("N");
                      // The result is copied into Exportfiles as a GUID with .PDF or .TIF, and
                      // then the per-page temp files are deleted. A single FILES row with SEITENNR
                      // 1 and ART 0 describes the whole bundle, and its MD5 and date come from the
                      // copy.
                      string newDestFile = System.IO.Path.Combine(strCompletPath, tmpFileName + "." + strExpType);
                      System.IO.File.Copy(strTempFileName, newDestFile, true);

                      FileInfo fi = new FileInfo(newDestFile);
                      if (fi != null)
                      {
                        // Temp-Dateien bereinigen
                        foreach (string tmpName in asFileNames)
                        {
                          if (System.IO.File.Exists(tmpName))
                          {
                            try
                            {
                              System.IO.File.Delete(tmpName);
                            }
                            catch (Exception)
                            {

                            }
                          }
                        }

                        DsXMLExport.FILESRow fileRow = ds.FILES.NewFILESRow();
                        fileRow.SYS_ID = tmpFileName;
                        fileRow.DOCUMENTSRow = documentRow;
                        fileRow.ART = 0;      // Image-Datei
                        fileRow.MD5 = CHelpers.ComputeHash(fi.FullName);
                        // 07.10.2008 - Erstellt muss dem entsprechenden Datum der Datei entsprechen - nicht dem heutigen!
                        fileRow.ERSTELLT = fi.LastWriteTime;
                        fileRow.FILESIZE = fi.Length;
                        fileRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                        fileRow.SEITENNR = 1;   // Exporttiff
                        fileRow.DATEINAME = fi.FullName;

                        lFiles.Add(fileRow);
                      }
                      else
                        ok = false;
                    }
                  }
                  catch (Exception ex)
                  {
                    // A conversion exception shows a message box with the exception text and fails
                    // the bundle.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    ok = false;
                  }
                  finally
                  {
                    try
                    {
                      if (System.IO.File.Exists(strTempFileName))
                        System.IO.File.Delete(strTempFileName);
                    }
                    catch (Exception)
                    {
                    }
                  }

                  bResult = ok;
                }

                // nun erzeugen wir noch das ContainerView auf Wunsch
                if (bResult && _bExportWithAnnoBranding)
                {
                  try
                  {
                    // The container branding view is rendered from all page unions, using
                    // strTempPath as scratch space, and saved under a GUID name with .PDF or .TIF
                    // to match the output type. A failure is logged with the bundle GUID and fails
                    // the bundle.
                    string strExportName = Guid.NewGuid().ToString("N").ToUpper();
                    string strExportCompletPath = System.IO.Path.Combine(strCompletPath, strExportName);
                    string captureViewFileName = null;
                    //Zuerst uns sicher sein das wir eine CONTAINER_FILE_FORMAT Version vorliegen haben
                    CONTAINER_FILE_FORMAT? ret = null;
                    if (_fileOutType == ExtDmsOutFileType.PDF)
                    {
                      ret = CONTAINER_FILE_FORMAT.PDF;
                      captureViewFileName = System.IO.Path.ChangeExtension(strExportCompletPath, "PDF");
                    }
                    else if (_fileOutType == ExtDmsOutFileType.MULTI_TIFF)
                    {
                      ret = CONTAINER_FILE_FORMAT.MULTI_TIF;
                      captureViewFileName = System.IO.Path.ChangeExtension(strExportCompletPath, "TIF");
                    }

                    if (ret.HasValue)
                    {
                      if(CreateViewExportFile(page_unions.ToArray(),
                                              DOK_ART.DOC_ANN_BRANDING_VIEW,
                                              strTempPath,
                                              captureViewFileName,
                                              _UserContext,
                                              ret.Value,
                                              out EXPORT_FILE_INFO fi_tmpContainerView))
                      {
                        DsXMLExport.FILESRow fileRow = ds.FILES.NewFILESRow();
                        fileRow.SYS_ID = strExportName;
                        fileRow.DOCUMENTSRow = documentRow;
                        fileRow.ART = (int)fi_tmpContainerView.ART;
                        fileRow.MD5 = fi_tmpContainerView.MD5;
                        fileRow.ERSTELLT = fi_tmpContainerView.ERSTELLT;
                        fileRow.FILESIZE = fi_tmpContainerView.FILESIZE;
                        fileRow.ERSTELLER = _UserContext.Data.StrKuerzel;
                        fileRow.SEITENNR = 1;   // Exporttiff
                        fileRow.DATEINAME = captureViewFileName;
                        listTmpFiles_4DeleteAfterFailMath.Add(captureViewFileName);
                        lFiles.Add(fileRow);
                      }
                      else
                      {
                        throw new Exception("Fehler beim Aufruf der CreateViewExportFile-Methode!");
                      }
                    }
                  }
                  catch (Exception ex)
                  {
                    _sLastErrorMessage += string.Format("{0}{1}Fehler beim Exportieren einer Containerdatei für die Seite 1 vom Typ 'DOC_ANN_BRANDING_VIEW (DOK_ART.DOC_ANN_BRANDING_VIEW)'{1}{1}Fehler: {2}",
                                                        Heftung.Guid, Environment.NewLine, ex.Message);
                    bResult = false;
                  }
                }
              }
              else
                bResult = false;


              // Temp-Verzeichnis bereinigen
              try
              {
                // The scratch folder is deleted recursively; a failure only adds a message and
                // does not fail the bundle. Any output type other than DEFAULT, MULTI_TIFF or PDF
                // has already set bResult to false above.
                Directory.Delete(strTempPath, true);
              }
              catch (Exception ex)
              {
                _sLastErrorMessage += string.Format("Das Temp-Verzeichnis {0} konnte nicht gelöscht werden.{1}{2}", strTempPath, Environment.NewLine, ex.Message);
              }
            }

            #endregion

            // The DMS remarks history is looked up by the bundle's HEFT_ID and stored only when
            // the lookup reports no error; otherwise DMS_HISTORY stays unset.
            var res = GetDMS_AnmerkungenByDocUid(documentRow.HEFT_ID, _SystemContext, con);
            if (res.Error == null)
            {
              documentRow.DMS_HISTORY = res.Result;
            }
          }

          #endregion
      }
      catch (Exception ex)
      {
        // Any exception during bundle processing, including a thrown branding error, appends its
        // message and marks the bundle as failed. The finally block closes the connection.
        _sLastErrorMessage += ex.Message;
        bResult = false;
      }
      finally
      {
        if (con != null)
        {
          con.Close();
          con.Dispose();
        }
      }

      if (bResult)
      {
        // Alle neuen DatenRows zu der Tabelle hinzufügen
        ds.DOCUMENTS.AddDOCUMENTSRow(documentRow);
        if (bIsRechnung)
        {
          ds.Main.AddMainRow(mainRow);
          foreach (var splitRow in lSplits)
          {
            ds.Split.AddSplitRow(splitRow);
          }
          foreach (var k in lKonten)
          {
            // Accounts are shared across bundles, so a KONTEN row is added only if no row with the
            // same KANZLEI, BETRIEBNR and NR exists yet; two invoices booked against ledger 4400
            // add one row. Personal accounts also compare SA, so SA 2 and SA 1 rows of the same
            // number are both kept.
            var arr = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", k.KANZLEI, k.BETRIEBNR, k.NR));
            if (arr.Length == 0)
              ds.KONTEN.AddKONTENRow(k);
          }
          foreach (var p in lPersKonten)
          {
            var arr = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", p.KANZLEI, p.BETRIEBNR, p.NR, p.SA));
            if (arr.Length == 0)
              ds.PERSONENKONTEN.AddPERSONENKONTENRow(p);
          }
        }

        foreach (var index in lIndizes)
        {
          ds.INDEX.AddINDEXRow(index);
        }
        foreach (var f in lFiles)
        {
          ds.FILES.AddFILESRow(f);
        }

        if (_bSetDocState)
        {
          // Geholt oder schon Vorhanden wir setzen den wert noch mal neu.
          DocState docState = new DocState();

          // NONE is normalized to NOT_EXPORTED before the export flag is OR'ed in. Fibu mode adds
          // FIBU_EXPORTED and the 'FIBU-Export am' stamp. DMS mode adds DMS_EXPORTED, the
          // 'DMS-Export am' stamp in yyyy-MM-dd form, and locks editing. If writing the XML fails,
          // Close reverts the state and removes the stamp.
          if (Heftung.ExportStatus == ExportingState.NONE)
            Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

          if (_ignoreSignallightStateOnXMLExport)
          {
            docState.ExportingState = Heftung.ExportStatus | ExportingState.FIBU_EXPORTED;
            idx.SetIndexField("FIBU-Export am", System.DateTime.Now.ToString("yyyy-MM-dd"));
          }
          else
          {
            docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
            idx.SetIndexField("DMS-Export am", System.DateTime.Now.ToString("yyyy-MM-dd"));
            docState.EditingState = EditingState.LOCKED;
          }
          // Index speichern
          idx.SaveToDB(_SystemContext);

          // In das Exportiert Flag gesetzt
          Heftung.DocumentState = docState;
        }

        // Hier fügen wir den aktuellen Ident zu eine Liste hinzu bei der wir im Fehlerfall zurückmachen müssen
        _lExportedDocs.Add(Heftung);
      }
      else
      {
        // 25.01.2008 - bei allem Misserfolg danach diese temporär aufzuräumen - sonst sind sie im Export-Ordner schon da, im Anschluss wird
        // die Export.xml generiert, die aber nicht mehr sichtbar ist, da FIBU oder DMS einen Fehler hatte.
        foreach (string td in listTmpFiles_4DeleteAfterFailMath)
        {
          // On failure, every file recorded for the bundle is deleted and errors are ignored. This
          // covers renamed page files, views, origins and temp copies, so Exportfiles keeps no
          // files without matching rows.
          if (File.Exists(td))
          {
            try
            {
              File.Delete(td);
            }
            catch (Exception)
            {

            }
          }
        }
      }

      // Shut down
      if (bIsFolderEntry == false)
      {
        // Outside a folder batch each bundle is closed right away, which gives one XML file per
        // bundle. A failing Close returns false even when the bundle itself succeeded, and the
        // success counter is not advanced.
        bIsOpen = false;
        if (Close() == false)
          return false;
      }


      if (bResult)
        nExportedDocCounter++;

      return bResult;
    }

    /// <summary>
    /// Mit Hilfe dieser Methode können Zusatzinformationen aus dem Fibu-System in den Export eingebunden werden.
    /// </summary>
    /// <param name="_externFibu">In der Regel eine Instanz von CFibuAbgleich</param>
    /// <param name="ds">Das Dataset für den XML-Export - Tabelle PERSONENKONTEN</param>
    /// <param name="nLiefKontoNr">Personenkontonummer</param>
    /// <returns>Die Zeilen der gefundenen Personenkonten (SA 2, 1 und 0) für den XML-Export.</returns>
    private DsXMLExport.PERSONENKONTENRow[] GetLieferantenRows(IExternFibu _externFibu, DsXMLExport ds, long nLiefKontoNr)
    {
      // Looks up the personal account number with SA 2, then 1, then 0. Each lookup has its own
      // try, so one failure does not stop the others, and a failed connection open just makes the
      // lookups fail. Rows come back in the same order: a supplier with SA 2 and SA 0 entries
      // yields two rows, and an account with none yields an empty array.
      var lstPkontoRow = new List<DsXMLExport.PERSONENKONTENRow>();

      var lPk = new List<CPersonenkonto>();

      CPersonenkonto i_PK = null;  //SA 2
      CPersonenkonto j_Sa1 = null;  //SA 1
      CPersonenkonto y_Sa0 = null;  //SA 0

      using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
      {
        try
        {
          con.Open();
        }
        catch
        {
          i_PK = null;
          j_Sa1 = null;
          y_Sa0 = null;
        }
        try
        {
          var pkinfo0 = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 2, con, false);
          i_PK = CKonten.ToPersonenKontoInfo(pkinfo0, con);
        }
        catch
        {
          i_PK = null;
        }

        try
        {
          var pkinfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 1, con, false);
          j_Sa1 = CKonten.ToPersonenKontoInfo(pkinfo, con);
        }
        catch
        {
          j_Sa1 = null;
        }

        try
        {
          var pkinfo1 = UAManagement.Fibu.PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nLiefKontoNr, 0, con, false);
          y_Sa0 = CKonten.ToPersonenKontoInfo(pkinfo1, con);
        }
        catch
        {
          y_Sa0 = null;
        }
      }

      if (i_PK != null)
      {
        lPk.Add(i_PK);
      }

      if (j_Sa1 != null)
      {
        lPk.Add(j_Sa1);
      }

      if (y_Sa0 != null)
      {
        lPk.Add(y_Sa0);
      }


      foreach (var pk in lPk)
      {
        // neue Pk-Zeile füllen
        DsXMLExport.PERSONENKONTENRow kRow = ds.PERSONENKONTEN.NewPERSONENKONTENRow();
        kRow.KANZLEI = pk.Kanzlei;
        kRow.BETRIEBNR = pk.BetriebsNr;
        // NR takes the requested number narrowed to int, not a value from the account record.
        kRow.NR = (int)nLiefKontoNr;
        kRow.SA = (int)pk.SA;
        kRow.BEZEICHNUNG = pk.Bezeichung;
        kRow.U_ST_ID = pk.U_ST_ID;
        kRow.STEUERNR = pk.STEUERNR;
        kRow.KOSTMENGE = pk.KOST_WERT;
        kRow.NZT = pk.NZT;
        kRow.ZKZ = pk.ZKZ;
        kRow.SP = pk.SP;
        kRow.ST = pk.ST;
        kRow.MKZ = pk.MKZ;
        kRow.BANKKONTO = pk.BANKKONTO;
        kRow.BLZ = pk.BLZ;
        kRow.BANKKONTO2 = pk.BANKKONTO2;
        kRow.BLZ2 = pk.BLZ2;
        kRow.IBAN = pk.IBAN;
        kRow.IBAN2 = pk.IBAN2;

        kRow.STRASSE = pk.Kontakt.Strasse;
        int nPLZ = 0;
        // An unparsable contact postcode becomes 0, because TryParse sets its out value to 0 on
        // failure.
        int.TryParse(pk.Kontakt.PLZ_AN, out nPLZ);
        kRow.PLZ = nPLZ;
        kRow.ORT = pk.Kontakt.Ort;
        kRow.POSTFACH = pk.Kontakt.Postfach;
        kRow.LAND = pk.Kontakt.Land;
        kRow.TEL1 = pk.Kontakt.Tel1;
        kRow.TEL2 = pk.Kontakt.Tel2;
        kRow.FAX = pk.Kontakt.Fax;
        kRow.EMAIL = pk.Kontakt.EMail;

        kRow.KUNDENNR = pk.KundenNr;
        kRow.FIRMENBEZ = pk.FirmenBez;
        kRow.MND_NAME = pk.MND_NAME;
        kRow.MND_STRASSE = pk.MND_STRASSE;
        kRow.MND_PLZ = CHelpFunctions.CovertStrPLZ(pk.MND_PLZ_AN);
        kRow.MND_ORT = pk.MND_ORT;
        kRow.MND_POSTFACH = pk.MND_POSTFACH;
        kRow.MND_13B = pk.MND_13B;
        kRow.MND_RNR_MUSTER = pk.MND_RNR_MUSTER;
        kRow.MND_EU = pk.MND_EU;

        // Cost centers are copied only when a standard assignment exists; otherwise KOST_1 and
        // KOST_2 stay unassigned.
        if (pk.StandardKontierung != null)
        {
          kRow.KOST_1 = pk.StandardKontierung.Kost_1;
          kRow.KOST_2 = pk.StandardKontierung.Kost_2;
        }

        lstPkontoRow.Add(kRow);
      }

      return lstPkontoRow.ToArray();
    }

    /// <summary>
    /// Gibt eine Kontenzeile für das Sachkonto mit der Nummer <code>nKontoNr</code> zurück.
    /// <br />
    /// Das Sachkonto wird aus der Fibu-Datenbank gelesen.
    /// </summary>
    /// <param name="extFibu"></param>
    /// <param name="ds"></param>
    /// <param name="nKontoNr"></param>
    /// <returns></returns>
    private DsXMLExport.KONTENRow GetKonntoRow(IExternFibu extFibu, DsXMLExport ds, long nKontoNr)
    {
      // Reads the ledger account over its own connection for the current client, office, Fibu type
      // and company. Any exception during open or lookup leaves s_Konto null, and the method then
      // returns null, which the callers skip. The returned row is detached, and ExpDocument adds
      // it only after de-duplication.
      CSachkonto s_Konto = null;
      using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
      {
        try 
        { 
          con.Open(); 
        } 
        catch 
        {

        }

        try
        {
          var skinfo = UAManagement.Fibu.SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, con);
          s_Konto = new CSachkonto()
          {
            Nr = skinfo.NR,
            MandNr = skinfo.MANDNR,
            Kanzlei = skinfo.KANZLEI,
            BetriebsNr = skinfo.BETRIEBNR,
            Fibu = skinfo.FIBU,
            KST = skinfo.KST,
            KTR = skinfo.KTR,
            StrBeschreibung = skinfo.BEZEICHNUNG,
          };
          if ((skinfo.Unterkonten != null) && (skinfo.Unterkonten.Length > 0))
          {
            s_Konto.Unterkonten = skinfo.Unterkonten.ToArray();
          }
        }
        catch
        {

        }
      }

      if (s_Konto != null)
      {
        var kRow = ds.KONTEN.NewKONTENRow();
        kRow.KANZLEI = s_Konto.Kanzlei;
        kRow.BETRIEBNR = s_Konto.BetriebsNr;
        kRow.NR = (int)nKontoNr;
        kRow.BESCHREIBUNG = s_Konto.StrBeschreibung;
        kRow.KST = s_Konto.KST;
        kRow.KTR = s_Konto.KTR;
        return kRow;
      }
      else
        return null;
    }

    public string GetReport()
    {
        // Reports exported bundles against requested bundles, for example 'Es wurden 3 von 5
        // Heftungen exportiert.' when three bundles succeeded out of five counted as requested.
        return string.Format("Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter.ToString(), nToExpotedDocCounter.ToString());
    }

    #endregion

    /// <summary>
    /// Erzeugt eine Exportdatei für eine einzelne Seite
    /// </summary>
    /// <param name="page"></param>
    /// <param name="docArt"></param>
    /// <param name="outFileName"></param>
    /// <param name="outFileFormat"></param>
    /// <param name="outFileInfo"></param>
    /// <param name="sysContext"></param>
    /// <returns></returns>
    private bool CreateViewExportFile(PAGE_UNION page, DOK_ART docArt, string outFileName, SINGLE_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo, CSystemContext sysContext)
    {
      // Picks the source by document kind. Plain and CMIX kinds use the document file, thumbnail
      // kinds use the thumbnail, and the branding view uses the document file plus the annotation
      // file with annotation printing on. Any other kind returns false with a default info. After
      // a successful conversion to outFileName, the info for the caller's FILES row is built from
      // the written file.
      bool bRes = false;
      outFileInfo = default(EXPORT_FILE_INFO);

      // 5.5.2 - forerst DEFAULT auf false!
      bool printAnnos = false;
      string src_FileName = "";
      string ann_FileName = "";

      switch (docArt)
      {
        case DOK_ART.DOC_FILE:
        case DOK_ART.DOC_CMIX_FILE:
          {
            src_FileName = page.fDocFile.strPath;
            break;
          }
        case DOK_ART.DOC_THUMB_FILE:
        case DOK_ART.DOC_THUMB_ANN:
          {
            src_FileName = page.fThumbFile.strPath;
            break;
          }
        case DOK_ART.DOC_ANN_BRANDING_VIEW:
          {
            src_FileName = page.fDocFile.strPath;
            ann_FileName = page.fAnnoFile.strPath;
            printAnnos = true;
            break;
          }
        default:
          {
            // andere Dateiarten werden nicht exportiert
            return false;
          }
      }

      outFileInfo = default(EXPORT_FILE_INFO);

      bRes = ImageHelperAnnoSupport.Convert(src_FileName, ann_FileName, outFileName, printAnnos, outFileFormat, sysContext);

      if (bRes)
        outFileInfo = BuildExportFileInfo(outFileName, docArt);

      return bRes;
    }

    /// <summary>
    /// In this container variant the pages carry their own file paths, so only annotation printing
    /// depends on the kind: it is on for the branding view and off for plain and CMIX kinds, and
    /// other kinds return false. sTmpPath is scratch space for the conversion, and the info is
    /// built from outFileName only after a successful conversion.
    /// </summary>
    private bool CreateViewExportFile(PAGE_UNION[] pages, DOK_ART docArt, string sTmpPath, string outFileName, 
                                      CUserContext userContext, CONTAINER_FILE_FORMAT outFileFormat, out EXPORT_FILE_INFO outFileInfo)
    {
      bool bRes = false;
      outFileInfo = default(EXPORT_FILE_INFO);

      // 5.5.2 - forerst DEFAULT auf false!
      bool printAnnos = false;

      switch (docArt)
      {
        case DOK_ART.DOC_FILE:
        case DOK_ART.DOC_CMIX_FILE:
          break;
        case DOK_ART.DOC_ANN_BRANDING_VIEW:
          printAnnos = true;
          break;
        default:
          // andere Dateiarten werden nicht exportiert
          return false;
      }

      outFileInfo = default(EXPORT_FILE_INFO);
      bRes = ImageHelperAnnoSupport.Convert(pages, outFileName, sTmpPath, printAnnos, outFileFormat, userContext);

      if (bRes)
        outFileInfo = BuildExportFileInfo(outFileName, docArt);

      return bRes;
    }
  }


  #endregion
}
