/*
 * Marks archive documents as deleted or restores them through rows in SYS_ARC_DOC_DELETED. It
 * converts between mask field records and extra-field objects, and builds file names that avoid
 * collisions. It adds files as pages to an archive document (new or loaded) through a GUID-named
 * temp directory with OCR, and imports DATEV receipt folders. Each folder's index.txt supplies the
 * mandant and booking data. Pages are added through AddUDDocFile2Arc. Most public methods report
 * failure through a result object or an out error instead of throwing.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using UAManagement.Archiv;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Helpers;
using Dralalio.DB;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using GdPicture;
using common_cs;
using System.Diagnostics.Eventing.Reader;
using Infragistics.Shared;
using System.ServiceModel.Description;
using System.Windows.Forms.Design;
using UAManagement;
using Dralalio.UACommon;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using System.Security.Policy;
using Infragistics.Documents.Excel;
using System.Xml.XPath;
using System.ServiceModel.Activation;
using System.Runtime.ConstrainedExecution;
using Ionic.Zip;
using System.Dynamic;
using static UAManagement.BoolResult;
using Helpers = UAManagement.Helpers;

namespace Dralalio.Common
{
  /// <summary>
  ///  Die Klasse Archive stellt sämtliche Methode zum Anlegen, bearbeiten und löschen
  ///  von Dokumenten bereit. 
  /// </summary>
  public partial class Archive : CapContext, SDKArchiveClient
  {
    /// <summary>
    /// Works in two passes on one connection. First it selects each id and collects those with no
    /// row yet. Then it inserts each collected id with the current user's short code. Returns false
    /// with err set for a null or empty array or any exception, and returns true with err null
    /// otherwise. The inserts run without a transaction, so rows inserted before an exception stay
    /// in place.
    /// </summary>
    public bool MarkDocumentAsDeleted(string[] sUidThis, out CManageError err)
    {
      bool flg = true;
      err = null;

      if (sUidThis == null || sUidThis.Length == 0)
      {
        flg = false; err = new CManageError("Es ist kein DokumentId übergeben worden.");
        return flg;
      }
       
      try
      {
        using (OdbcConnection con = new OdbcConnection (_SystemContext.Data.DBContext.ConnStrUD))
        {
          con.Open();

          string sql_prepare = "select UID_THIS from SYS_ARC_DOC_DELETED where UID_THIS=?";
          OdbcCommand cmd_sel = new OdbcCommand(sql_prepare, con);
          List<string> lstExisting = new List<string>();
          foreach (string s in sUidThis)
          {
            // The same command object is reused for every id, so the previous positional parameter
            // must be removed before the new one is bound to the single ?.
            cmd_sel.Parameters.Clear();

            cmd_sel.Parameters.AddWithValue("", s);

            // The reader is disposed before the next execution, because ADO.NET does not allow a
            // new command to run on the connection while a reader is still open.
            using (OdbcDataReader dr = cmd_sel.ExecuteReader())
            {
              // A returned row means the id is already marked, so it is not inserted again.
              if (dr.Read()) continue;

              lstExisting.Add(s);
            }
          }

          string sql_insert = "insert into SYS_ARC_DOC_DELETED (UID_THIS, BEN_KUERZEL) values (?,?)";
          // The insert statement is only set after every select has finished, so the select loop
          // never sees rows written by this call.
          cmd_sel.CommandText = sql_insert;
          foreach (string s in lstExisting)
          {
            cmd_sel.Parameters.Clear();
            cmd_sel.Parameters.AddWithValue("", s);
            // The second positional value is the short code of the user in _UserContext, stored as
            // BEN_KUERZEL.
            cmd_sel.Parameters.AddWithValue("", _UserContext.Data.StrKuerzel);
            cmd_sel.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        // Any exception, whether from opening the connection, a select or an insert, is reduced to
        // its message in err.
        flg = false;
        err = new CManageError(ex.Message);
      }

      return flg;
    }

    /// <summary>
    /// Mirror of MarkDocumentAsDeleted. It first collects the ids that do have a row, then deletes
    /// those rows. Ids that were never marked are skipped without making the call fail. Null or
    /// empty input returns false with err set. Exceptions return false with their message, and
    /// deletes done before the exception remain.
    /// </summary>
    public bool UnMarkDocumentAsDeleted(string[] sUidThis, out CManageError err)
    {
      bool flg = true;
      err = null;

      if (sUidThis == null || sUidThis.Length == 0)
      {
        flg = false; err = new CManageError("Es ist kein DokumentId übergeben worden.");
        return flg;
      }

      List<string> lstExisting = new List<string>();

      try
      {
        using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
        {
          con.Open();

          string sql_prepare = "select UID_THIS from SYS_ARC_DOC_DELETED where UID_THIS=?";
          OdbcCommand cmd_sel = new OdbcCommand(sql_prepare, con);
          foreach (string s in sUidThis)
          {
            cmd_sel.Parameters.Clear();
            cmd_sel.Parameters.AddWithValue("", s);

            using (OdbcDataReader dr = cmd_sel.ExecuteReader())
            {
              // No row means the id is not marked, so there is nothing to delete for it.
              if (!dr.Read()) continue;

              lstExisting.Add(s);
            }
          }

          string sql_delete = "delete from SYS_ARC_DOC_DELETED where UID_THIS=?";
          cmd_sel.CommandText = sql_delete;
          foreach (string s in lstExisting)
          {
            cmd_sel.Parameters.Clear();
            cmd_sel.Parameters.AddWithValue("", s);
            cmd_sel.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        flg = false;
        err = new CManageError(ex.Message);
      }

      return flg;
    }

    /// <summary>
    /// Maps only ZusatzfeldText, ZusatzfeldMultiLineText and ZusatzfeldDate to a mask element kind,
    /// and returns null for any other type. The bounding rectangle is stored as corner coordinates
    /// (Left, Top, Right, Bottom) in XA, YA, XE, YE. The default value goes in as a string in INFO.
    /// ART and EXT_ART get the same kind.
    /// </summary>
    private FeldInfo ConvertToFieldInfo(ZusatzFeld zf)
    {
      Helpers.enumMaskenElemente art = Helpers.enumMaskenElemente.ZF_STANDARD;
      if (zf is ZusatzfeldText) art = Helpers.enumMaskenElemente.ZF_TEXT;
      else if (zf is ZusatzfeldMultiLineText) art = Helpers.enumMaskenElemente.ZF_LTEXT;
      else if (zf is ZusatzfeldDate) art = Helpers.enumMaskenElemente.ZF_DATUM;
      else return null;

      FeldInfo fi = new FeldInfo();
      // The field is attached to the base folder id of the configured Fibu system.
      fi.ARO = Feld.GetBasisRechnungsordnerID(_SystemContext.Data.Fibu);
      fi.Name = zf.Name;
      fi.XA = zf.Bound.Left;
      fi.YA = zf.Bound.Top;
      fi.XE = zf.Bound.Right;
      fi.YE = zf.Bound.Bottom;
      fi.ART = (int)art;
      fi.INFO = zf.GetDefaultValueAsString();
      fi.TAB = 0;
      fi.BESCHREIBUNG = "";
      fi.DBUSER = "";
      fi.DBPWD = "";
      fi.APPENDED_FLAG = 1;
      fi.EXT_ART = (int)art;
      return fi;
    }

    /// <summary>
    /// Reverse of ConvertToFieldInfo. The corners become a rectangle with width XE-XA and height
    /// YE-YA, e.g. XA=10, XE=110 gives width 100. Any ART value other than text, long text or date
    /// yields a StdZusatzFeld. The default value is restored from INFO after construction.
    /// </summary>
    private Dralalio.UACommon.ZusatzFeld ConvertToZusatzFeldInfo(FeldInfo fi)
    {
      ZusatzFeld zf = null;
      System.Drawing.Rectangle dr = new System.Drawing.Rectangle(fi.XA, fi.YA, fi.XE - fi.XA, fi.YE - fi.YA);
      switch (fi.ART)
      {
        case (int)Helpers.enumMaskenElemente.ZF_TEXT:
          zf = new ZusatzfeldText(fi.Name, dr, ""); break;
        case (int)Helpers.enumMaskenElemente.ZF_LTEXT:
          zf = new ZusatzfeldMultiLineText(fi.Name, dr, ""); break;
        case (int)Helpers.enumMaskenElemente.ZF_DATUM:
          zf = new ZusatzfeldDate(fi.Name, dr); break;
        default:
          zf = new StdZusatzFeld(fi.Name, dr, ""); break;
      }

      zf.SetDefaultValueFromString(fi.INFO);

      return zf;
    }

    /// <summary>
    /// Checks the given path and, while the candidate exists, tries the base name with a
    /// three-digit counter before the extension. Example: C:\a\b.pdf exists, so C:\a\b(000).pdf is
    /// tried, then b(001).pdf. Each candidate is built from the original name, so suffixes do not
    /// stack. A path without a directory part combines with "".
    /// </summary>
    public static string FindUniqueFileNameInDestination(string sDestinationFileName)
    {
      // Wenn Zieldatei existiert, dann die neue Zieldatei erstellen.
      string sNewDstFile = sDestinationFileName;
      bool rep = true;
      int rep_i = 0;
      do
      {
        if (File.Exists(sNewDstFile))
        {
          sNewDstFile = Path.Combine(Path.GetDirectoryName(sDestinationFileName) ?? "", Path.GetFileNameWithoutExtension(sDestinationFileName) + "(" + rep_i.ToString("000") + ")" + Path.GetExtension(sDestinationFileName));
          rep_i++;
        }
        else
        {
          rep = false;
        }
      } while (rep == true);

      return sNewDstFile;
    }

    /// <summary>
    /// Compares only file name parts against SourceNames and recurses with the next index on a
    /// collision. Example: with scan.tif present, index 0 collides, so index 1 yields
    /// scan(001).tif. Suffixes therefore start at 001 here, not 000. With index 0 the name is
    /// returned as passed, possibly with a directory. With a suffix, only the bare file name is
    /// returned.
    /// </summary>
    static public string FindUniqueFileName(string[] SourceNames, string DestinationName, int nStartIndex = 0)
    {
      string sNewDestFileName = DestinationName;
      bool bFound = false;

      if (nStartIndex > 0)
        sNewDestFileName = Path.GetFileNameWithoutExtension(DestinationName) + "(" + (nStartIndex).ToString("000") + ")" + Path.GetExtension(DestinationName);

      foreach (string s in SourceNames)
      {
        if (Path.GetFileName(s) == Path.GetFileName(sNewDestFileName))
        {
          bFound = true; break;
        }
      }

      // Each collision adds one recursion level, so the depth equals the number of consecutive
      // suffixes already taken.
      return bFound ? FindUniqueFileName(SourceNames, DestinationName, ++nStartIndex) : sNewDestFileName;
    }

    public Process EditStaplingWithHVExtern(string docUID)
    {
      // Replace removes every occurrence of Ext_ from the id, not only a leading one, before the
      // external process is started with the user context.
      return HVExternStarter.StartProcess(docUID.Replace("Ext_", ""), _UserContext);
    }

    

    /// <summary>
    /// Loads the existing document into a fresh temp order directory under the user's DEF_TMP. It
    /// copies each file into _ocrin under a name that does not clash with the existing page file
    /// names, and runs OCR into _ocrout. Each file is then added as a page, and the updated
    /// document is archived via ArchiveNewDocument. Here OCR is mandatory: any failed step returns
    /// PAGE_CREATION_ERROR with a null document.
    /// </summary>
    public AddFileResult AddFile2ArcDok(string[] FileNames, string arcDokUID)
    {
      try
      {
        string sTmpOrderPath = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
        string sOCRStoragePath = Path.Combine(sTmpOrderPath, "vt");
        DirectoryInfo diOrder = Directory.CreateDirectory(sTmpOrderPath);

        // GetAsUDDocument receives the order directory, so the document's existing files are
        // placed in the same temp tree that is deleted after archiving.
        UDDocument udDok = GetAsUDDocument(arcDokUID, diOrder.FullName);

        DirectoryInfo diOCR = Directory.CreateDirectory(sOCRStoragePath);
        List<string> lstExistingFilenames = new List<string>();
        // Only file names are kept, because FindUniqueFileName compares bare names.
        foreach (PAGE_UNION pd in udDok.DocPages)
        {
          PAGE_UNION page = pd;
          lstExistingFilenames.Add(Path.GetFileName(page.fDocFile.strName));
        }

        FileInfo fiP2Tcfg = null;
        string OcrDataDir = null;
        // Each OCR mode uses its own engine config and data directory. INTERNAL_P2TB, and any mode not
        // listed, passes neither.
        switch (_SystemContext.Data.OcrMode)
        {
          case OCR_Mode.P2TA: fiP2Tcfg = new FileInfo(_SystemContext.Data.GetBaseSystemContext().Dirs.Exe.P2TA);
            OcrDataDir = null;
            break;
          case OCR_Mode.INTERNAL_P2TB: fiP2Tcfg = null;
            OcrDataDir = null;
            break;
          case OCR_Mode.P2TB: fiP2Tcfg = new FileInfo(_SystemContext.Data.GetBaseSystemContext().Dirs.Exe.P2TB);
            OcrDataDir = _SystemContext.Data.GetBaseSystemContext().Dirs.P2TB_DATA;
            break;
          case OCR_Mode.P2TC: fiP2Tcfg = new FileInfo(_SystemContext.Data.GetBaseSystemContext().Dirs.Exe.P2TC);
            OcrDataDir = _SystemContext.Data.GetBaseSystemContext().Dirs.P2TC_DATA_B;
            break;
          case OCR_Mode.P2TD: fiP2Tcfg = new FileInfo(_SystemContext.Data.GetBaseSystemContext().Dirs.Exe.P2TD);
            OcrDataDir = _SystemContext.Data.GetBaseSystemContext().Dirs.P2TD_DATA;
            break;
        }

        

        foreach (string sFileName in FileNames)
        {
          String sOcrInFile = String.Empty;
          // Uniqueness is checked against the page names collected before the loop. The copy then
          // overwrites any file already at the target path.
          sOcrInFile = Path.Combine(diOrder.FullName, "_ocrin", FindUniqueFileName(lstExistingFilenames.ToArray(), Path.GetFileName(sFileName), 0));

          File.Copy(sFileName, sOcrInFile, true);
          FileInfo fiOcrIn = new FileInfo(sOcrInFile);

          // Without the OCR storage directory or the copied input file, the whole call fails
          // instead of adding a page without text.
          if (diOCR.Exists && fiOcrIn.Exists)
          {
            // A GUID name keeps the text outputs of several input files apart in _ocrout.
            String sOcrOut = Path.Combine(diOrder.FullName, "_ocrout", Guid.NewGuid().ToString("N") + ".txt");

            // Only this method passes the mode-specific engine config and data directory chosen by
            // the switch above.
            OCR.DoOCR(_SystemContext.Data.OcrMode, fiOcrIn.FullName, sOcrOut, diOCR.FullName, fiP2Tcfg, TessDataDir: OcrDataDir);
            FileInfo fiOcrOut = new FileInfo(sOcrOut);
            // The OCR call's result is not inspected; success is judged only by whether the text
            // file was written.
            if (fiOcrOut == null || !fiOcrOut.Exists)
              return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);

            if (!udDok.AddPage(fiOcrIn.FullName, fiOcrOut.FullName, "", "", ""))
            {
              return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
            }
          }
          else
          {
            return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
          }
        }

        // The archive status is passed through unchanged with the document. The temp directory is
        // removed only on this path, after archiving.
        ArchiveNewDocumentResult res = ArchiveNewDocument(udDok);
        diOrder.Delete(true);
        return new AddFileResult(res, udDok);
      }
      catch
      {
        // Any exception, e.g. from creating directories, loading the document or copying, is
        // turned into PAGE_CREATION_ERROR with no document.
        return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
      }
    }

    /// <summary>
    /// Same flow as AddFile2ArcDok, but for a new document built from the given index. OCR is
    /// optional: with bAutoOcr false, pages are added without OCR text. DoOCR is called without
    /// engine config or data directory.
    /// </summary>
    public AddFileResult AddDokFile2Arc(String[] FileNames, UDDocIndex idx, Boolean bAutoOcr)
    {
      try
      {
        string sTmpOrderPath = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
        string sOCRStoragePath = Path.Combine(sTmpOrderPath, "vt");
        DirectoryInfo diOrder = Directory.CreateDirectory(sTmpOrderPath);

        UDDocument udDok = new UDDocument(_SystemContext);
        udDok.SetDocIndex(idx);

        DirectoryInfo diOCR = Directory.CreateDirectory(sOCRStoragePath);
        // Both subdirectories are created up front, so the copy into _ocrin and the OCR output
        // into _ocrout have existing targets.
        Directory.CreateDirectory(Path.Combine(sTmpOrderPath, "_ocrin"));
        Directory.CreateDirectory(Path.Combine(sTmpOrderPath, "_ocrout"));
        List<string> lstExistingFilenames = new List<string>();
        foreach (PAGE_UNION pd in udDok.DocPages)
        {
          PAGE_UNION page = pd;
          lstExistingFilenames.Add(Path.GetFileName(page.fDocFile.strName));
        }

        foreach (string sFileName in FileNames)
        {
          String sOcrInFile = String.Empty;
          sOcrInFile = Path.Combine(diOrder.FullName, "_ocrin", FindUniqueFileName(lstExistingFilenames.ToArray(), Path.GetFileName(sFileName), 0));

          File.Copy(sFileName, sOcrInFile, true);
          FileInfo fiOcrIn = new FileInfo(sOcrInFile);

          if (bAutoOcr && diOCR.Exists && fiOcrIn.Exists)
          {
            String sOcrOut = Path.Combine(diOrder.FullName, "_ocrout", Guid.NewGuid().ToString("N") + ".txt");

            OCR.DoOCR(_SystemContext.Data.OcrMode, fiOcrIn.FullName, sOcrOut, diOCR.FullName);
            FileInfo fiOcrOut = new FileInfo(sOcrOut);
            if (fiOcrOut == null || !fiOcrOut.Exists)
            {
              return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
            }

            if (!udDok.AddPage(fiOcrIn.FullName, fiOcrOut.FullName, "", "", ""))
            {
              return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
            }
          }
          else if (!udDok.AddPage(fiOcrIn.FullName, "", "", "", ""))
          {
            return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
          }
        }

        ArchiveNewDocumentResult res = ArchiveNewDocument(udDok);
        diOrder.Delete(true);
        return new AddFileResult(res, udDok);
      }
      catch
      {
        return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
      }
    }

    /// <summary>
    /// Treats every subdirectory of sSourceDir as one receipt. Each needs an index.txt of
    /// KEY==VALUE lines and consecutively numbered TIFF pages. Per folder it ensures the mandant
    /// exists, sets up the mandant context, assembles booking fields and archives the pages through
    /// AddUDDocFile2Arc. A failing folder sets Status to false, is logged and skipped. The text
    /// report is returned in every case.
    /// </summary>
    public DatevImportResult ImportDatevBelege(string sSourceDir, bool bAutoOCR)
    {
      DatevImportResult res = new DatevImportResult() { Status = true };
      StringBuilder sbReport = new StringBuilder();

      // Archiv laden 
      //*************************************
      sbReport.AppendLine("User: " + (base.UserContext == null ? "Unbekannt" : base.UserContext.Data.UsrInfo.CombinedUserString??"") + " ImportDir: " + (sSourceDir??""));
      try
      {
        if (Directory.Exists(sSourceDir))
        {
          string[] subdirs = Directory.GetDirectories(sSourceDir);
          foreach (string currentdir in subdirs)
          {
            string sCurrentReport = "Beleg aus dem Verzeichnis " + currentdir;
            try
            {
              string sIndexPath = Path.Combine(currentdir, "index.txt");
              if (File.Exists(sIndexPath))
              {
                // Datei einlesen 
                Dictionary<string, string> dicIndex = new Dictionary<string, string>();
                using (StreamReader reader = new StreamReader(sIndexPath))
                { 
                  string line;
                  while ((line = reader.ReadLine()) != null)
                  {
                    Console.WriteLine(line);
                    // The split keeps at most two parts, so a value may itself contain ==.
                    // Example: MANDANT_NR==1234 gives key MANDANT_NR and value 1234. Only the
                    // value is trimmed, and the first occurrence of a key wins. A line without ==
                    // has no second part, and indexing it throws, which fails this folder.
                    string[] splitLine = line.Split(new[] { "==" }, 2, StringSplitOptions.None);
                    if (!dicIndex.ContainsKey(splitLine[0]))
                      dicIndex.Add(splitLine[0], splitLine[1].Trim());
                  }
                }

                // Prüfen, ob Mandant und Kanzlei existieren. 
                if (dicIndex.Count == 0) throw new Exception("Es konnten keine Index-Daten ausgelesen werden. ");
                int nMNR = 0;
                // MANDANT_NR must exist and parse as an integer. The value -1 is then rejected
                // explicitly.
                if (!dicIndex.ContainsKey("MANDANT_NR") || !int.TryParse(dicIndex["MANDANT_NR"], out nMNR))
                {
                  throw new Exception("Mandantennummer konnte nicht bestimmt werden.");
                }
                if (nMNR == -1)
                {
                  throw new Exception("Unzulässige Mandantennummer -1 für den Belegimport.");
                }
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                  con.Open();

                  // Kanzlei and Betrieb numbers are fixed at 0 for every imported receipt.
                  int nFibu = (int)_SystemContext.Data.Fibu, nKNr = 0, nBNr = 0;
                  MandantInfo mInfo = Mandant.GetById(nMNR, nKNr, nFibu, con);
                  if (mInfo == null)
                  {
                    sbReport.AppendLine(String.Format("Es existiert kein Mandant mit dem Nummer {0}.", nMNR));
                    // A missing mandant is created. Its description is taken from MANDANT_BEZ when
                    // present, otherwise the report notes the gap. Then a folder named Rechnungen
                    // is created, and a folder error aborts this receipt.
                    MandantInfo mNew = Mandant.Create(nMNR, nKNr, nFibu, _SystemContext.Data.VALLERA, con, -1);
                    if (dicIndex.ContainsKey("MANDANT_BEZ") && !String.IsNullOrEmpty(dicIndex["MANDANT_BEZ"]))
                    {
                      mNew.BESCHR = dicIndex["MANDANT_BEZ"];
                      if (!Mandant.Update(ref mNew, con))
                      {
                        throw new Exception("Fehler beim Hinzufügen der Mandanteninformationen.");
                      }
                    }
                    else
                    {
                      sbReport.AppendLine(String.Format("Die Mandantbezeichnung für Mandant (Nr.:{0}) wurde nicht übergeben oder leer.", nMNR));
                    }

                    OrdnerInfo oinfo = Ordner.CreateMandantFolder(null, nMNR, nKNr, "Rechnungen", _SystemContext.Data.Fibu, _SystemContext.Data.DBContext.DbType, con);
                    // Info an den Anwender ausgeben falls Ordneranlage fehlschlug
                    if (oinfo.Error != null)
                    {
                      throw new Exception("Der Archiv-Ordner für Mandant '" + mNew.MANDANTENNR + "' konnte nicht angelegt werden!\n\nFehler: " + oinfo.Error.ErrorMsg);
                    }

                    // When enabled, the new mandant is re-read and added to user SU. The KI flag
                    // is set only if that addition succeeded and the second option is enabled.
                    if (_SystemContext.Data.AutoAddNewMandantToSU_Enabled)
                    {
                      MandantInfo mInfoAdded = Mandant.GetById(nMNR, nKNr, (int)_SystemContext.Data.Fibu, con);
                      if (mInfoAdded != null)
                      {
                        if (BoolResult.ToBool(User.AddMandant("SU", nMNR, nKNr, (int)_SystemContext.Data.Fibu, con)))
                        {
                          if (_SystemContext.Data.AutoKIFlagForNewMandantBySU_Enabled)
                          {
                            Mandant.SetKIEnabledForMandantBySUUser(nMNR, nKNr, (int)_SystemContext.Data.Fibu, true, con);
                          }
                        }
                      }
                    }

                  }

                  // && binds tighter than ||. When the context is null, the first operand is true
                  // and the later member accesses are not evaluated. Otherwise the context is
                  // rebuilt if mandant, Kanzlei or Betrieb number differ.
                  if (_MandantContext == null || _MandantContext != null && _MandantContext.Data.MandantNr != nMNR
                                              || _MandantContext.Data.Kanzlei != nKNr || _MandantContext.Data.GlbBetriebNr != nBNr)
                  { 
                    if(_MandantContext == null) _MandantContext = new Dralalio.Context.CMandantContext();
                    String sErrMsgCtxt = String.Format("Das Objekt MandantContext (MNr:{0} KNr:{1} BNr:{2}) konnte nicht initialisiert werden.", nMNR, nKNr, nBNr);

                    try
                    {
                      // A false return is thrown inside the try and is therefore rewrapped by the
                      // catch below like any other exception from BuildDataContext.
                      if (!_MandantContext.BuildDataContext(_SystemContext, _UserContext, nMNR, nKNr, nBNr))
                      {
                        throw new Exception(sErrMsgCtxt);
                      }
                    }
                    catch(Exception ex)
                    {
                      throw new Exception(sErrMsgCtxt + Environment.NewLine + ex.ToString());
                    }
                  }

                  // Attribute initialisieren
                  string sWkz = "EUR", sUmsatz = String.Empty, sBuText = String.Empty, sGegenKonto = String.Empty,
                    sKonto = String.Empty, sKontoBez = String.Empty, sSH = String.Empty, sBelegeFeld1 = String.Empty,
                    sBelegDatum = String.Empty;

                  // BUCHUNGSTEXT from the index wins, because BEMERKUNG and DATEV_INFO only fill a
                  // text that is still empty.
                  if (dicIndex.ContainsKey("BUCHUNGSTEXT") && !String.IsNullOrEmpty(dicIndex["BUCHUNGSTEXT"]))
                    sBuText = dicIndex["BUCHUNGSTEXT"];

                  // Buchungsinfo aus dem Feld BEMERKUNG
                  if (dicIndex.ContainsKey("BEMERKUNG"))
                  {
                    // The Buchungsinfo " prefix and trailing quotes are stripped before matching.
                    string sBemerkung = dicIndex["BEMERKUNG"].Replace("Buchungsinfo \"", "").TrimEnd('"');
                    // Expects these parts in order: Umsatz with a three-letter currency directly
                    // followed by an amount with a decimal comma (e.g. EUR119,00), Gegenkonto of
                    // up to 5 digits, Belegfeld1 in single quotes, Belegdatum as dd.mm.yyyy, and
                    // Konto. An optional Gesch.Partner and Buchungstext may follow. The match is
                    // not anchored. If it fails, the defaults stay without a report entry.
                    System.Text.RegularExpressions.Regex bemRx = new System.Text.RegularExpressions.Regex("(?:Umsatz (?<WKZ>[A-Z]{3})(?<Umsatz>\\d{1,},\\d{2,4})\\s?)(?:Gegenkonto (?<GKonto>\\d{1,5})) (?:Belegfeld1 '(?<Belegfeld1>[^']{0,36})'\\s?)(?:Belegdatum (?<Belegdatum>\\d{2}\\.\\d{2}\\.\\d{4})\\s?)(?:Konto (?<Konto>\\d{1,18})\\s?)(?:Gesch\\.Partner '(?<KontoBez>[^']{1,255})'\\s?){0,1}(?:Buchungstext '(?<BuText>[^']{1,255})'\\s?){0,1}");
                    try
                    {
                      System.Text.RegularExpressions.Match mBem = bemRx.Match(sBemerkung);
                      if (mBem.Success)
                      {
                        sWkz = mBem.Groups["WKZ"].Value;
                        sUmsatz = mBem.Groups["Umsatz"].Value;
                        sGegenKonto = mBem.Groups["GKonto"].Value;
                        sBelegeFeld1 = mBem.Groups["Belegfeld1"].Value;
                        sBelegDatum = mBem.Groups["Belegdatum"].Value;
                        sKonto = mBem.Groups["Konto"].Value;
                        // The optional groups are copied only when they matched, so an absent
                        // partner name leaves sKontoBez empty.
                        if (mBem.Groups["KontoBez"].Success) sKontoBez = mBem.Groups["KontoBez"].Value;
                        if (String.IsNullOrEmpty(sBuText) && mBem.Groups["BuText"].Success) sBuText = mBem.Groups["BuText"].Value;
                      }
                    }
                    catch (Exception exRx)
                    {
                      sbReport.AppendLine("Regex für Feld BEMERKUNG schlug fehl." + Environment.NewLine + exRx.ToString());
                    }
                  }
                  else
                  {
                    sbReport.AppendLine("Das Feld BEMERKUNG wurde nicht gefunden");
                  }

                  // Category: Datev Buchungssatz
                  if (dicIndex.ContainsKey("DATEV_INFO") && !String.IsNullOrEmpty(dicIndex["DATEV_INFO"]))
                  {
                    // Parse Regex 
                    System.Text.RegularExpressions.Regex defRx = new System.Text.RegularExpressions.Regex("(?:(?<Key>[^\"]*) \"(?<Value>[^\"]*)\"\\s?)");
                    // DATEV_INFO holds pairs such as Konto? "1200" BuText "Miete". A trailing ? on
                    // a key is removed before the switch. An empty key makes the last-character
                    // index throw, which fails the folder.
                    foreach (System.Text.RegularExpressions.Match m in defRx.Matches(dicIndex["DATEV_INFO"]))
                    {
                      if (m.Success)
                      {
                        string sKey = m.Groups["Key"].Value;

                        bool bRequired = sKey[sKey.Length - 1] == '?';
                        if (bRequired) {
                          sKey = sKey.TrimEnd('?');
                        }

                        // Each case fills only a still-empty value, so data from BEMERKUNG takes
                        // precedence. Keys not listed are ignored here.
                        switch (sKey) {
                          case "GegenKonto":
                            if (String.IsNullOrEmpty(sGegenKonto)) sGegenKonto = m.Groups["Value"].Value;
                             break;
                          case "Konto":
                            if (String.IsNullOrEmpty(sKonto)) sKonto = m.Groups["Value"].Value;
                            break;
                          case "BuText":
                            if (String.IsNullOrEmpty(sBuText)) sBuText = m.Groups["Value"].Value;
                            break;
                          case "BelegNr":
                            if (String.IsNullOrEmpty(sBelegeFeld1)) sBelegeFeld1 = m.Groups["Value"].Value;
                            break;
                          case "BelegDatum":
                            if (String.IsNullOrEmpty(sBelegDatum)) sBelegDatum = m.Groups["Value"].Value;
                            break;
                          case "BetragBrutto":
                            if (String.IsNullOrEmpty(sUmsatz)) sUmsatz = m.Groups["Value"].Value;
                            break;
                          case "SH":
                            if (String.IsNullOrEmpty(sSH)) sSH = m.Groups["Value"].Value;
                            break;
                        }
                      }
                    }
                  }
                  else
                  {
                    sbReport.AppendLine("Das Feld DATEV_INFO wurde nicht gefunden");
                  }

                  // An SH value of H prefixes a minus sign to the amount text, e.g. 119,00 becomes
                  // -119,00. An empty amount becomes just "-".
                  if (sSH == "H") {
                    sUmsatz = '-' + sUmsatz;
                  }

                  // Payload aus der Indexdatei 
                  // Stapelinfo, Datum, Umsatz, BUText, Bemerkung(BelegNr, Datum)
                  List<StringKeyValuePaarInfo> lstPayloadOfIndex = new List<StringKeyValuePaarInfo>();
                  // The fixed booking keys come first. Konto Bez. is added only when known. Then
                  // every raw index pair is appended, including MANDANT_NR and the unparsed
                  // BEMERKUNG and DATEV_INFO.
                  lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = "Währung", DicValue = sWkz });
                  lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = "Umsatz", DicValue = sUmsatz});
                  lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = "SH", DicValue = sSH});
                  lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = "Belegfeld 1", DicValue = sBelegeFeld1 });
                  lstPayloadOfIndex.Add(new StringKeyValuePaarInfo(){ DicKey = "Datum", DicValue = sBelegDatum });
                  lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = "Text", DicValue = sBuText });
                  lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = "Gegenkonto", DicValue = sGegenKonto });
                  lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = "Konto", DicValue = sKonto });
                  if(!String.IsNullOrEmpty(sKontoBez))
                    lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = "Konto Bez.", DicValue = sKontoBez });
                  
                  foreach (KeyValuePair<string, string> pair in dicIndex)
                  {
                    lstPayloadOfIndex.Add(new StringKeyValuePaarInfo() { DicKey = pair.Key, DicValue = pair.Value });
                  }

                  // Files laden & Prüfen
                  // <nr> _BlankName.tif 000000_BlankName.tif
                  List<string> lstFiles = new List<string>();
                  // Probes 000001_BlankName.tif upward and stops at the first missing number. With
                  // 000001, 000002 and 000004 present, only the first two are archived.
                  for (int i = 1; i<1000000; i++)
                  {
                    string sNr = i.ToString("000000");
                    string sFile = Path.Combine(currentdir, sNr + "_BlankName.tif");
                    try
                    {
                      if (File.Exists(sFile))
                        lstFiles.Add(sFile);
                      else
                        break;
                    }
                    catch (Exception)
                    {
                      throw new Exception("Auf die Datei '" + sFile + "' konnte nicht zugegrieffen werden.");
                    }
                  }

                  // A folder without 000001_BlankName.tif fails as a whole.
                  if (lstFiles.Count > 0)
                  {
                    // Datei indexieren 
                    // _ocrin
                    // _ocrout
                    AddFileResult fRes = AddUDDocFile2Arc(lstFiles.ToArray(), lstPayloadOfIndex.ToArray(), new StringKeyValuePaarInfo[0],
                      null, bAutoOCR, false, OriginStoreOptions.DEFAULT);

                    // Success needs both status OK and a returned document, whose UID is written
                    // to the report.
                    if (fRes.Status == ArchiveNewDocumentResult.OK && fRes.Dok != null)
                    {
                      // OK
                      sbReport.AppendLine("Der Beleg wurde Archiviert UID_THIS:" + fRes.Dok.GetDocIndex().DocUID);
                    }
                    else
                    {
                      throw new Exception("Der Beleg konnte nicht archiviert werden. (Status " + fRes.Status.ToString() + ")");
                    }
                  }
                  else
                  {
                    throw new Exception("Das Verzeichnis enthält keine archivierbaren Dateien.");
                  }



                  }
                }
              else
                throw new Exception("Datei index.txt wurde nicht gefunden.");
            }
            catch (Exception exInner)
            {
              // The folder's failure, with the full exception text, goes to the report. Status
              // becomes false and the loop moves on to the next subdirectory.
              res.Status = false;
              sbReport.AppendLine(sCurrentReport + "  konnte nicht importiert werden. " + Environment.NewLine + exInner.ToString());
              continue;
            }
          }
        }
        else sbReport.AppendLine("Importverzeichnis " + sSourceDir + " existiert nicht oder nicht erreichbar.");

      }
      catch(Exception ex)
      {
        // Errors outside the per-folder handling, e.g. from listing subdirectories, are only
        // appended to the report; Status is not changed here.
        sbReport.AppendLine(ex.ToString());
      }
      
      res.Report = sbReport.ToString();
      return res;
    }
  }
}
