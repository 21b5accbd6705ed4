/*
 * Bundles the index records of one captured document (heft), each stored under an IDX_TYPE key,
 * and runs Load, Save, SaveAs, Delete, DB_CopyTo and the archive transfers over all of them. Each
 * bulk call clears LastExceptions, records every failing index with its type name, and keeps
 * going, so one bool reports whether all of them succeeded. The biggest part keeps two records in
 * step: the key-value fields of DocIndex and the typed record of FibuMainIndex, linked through
 * name-mapping dictionaries built in the constructor. Load and Save run that sync on their own,
 * and it can also save DocIndex when it has to correct fields. Static helpers rate required fields
 * as a signal light, write split listings as fixed-width text, and build a collection from a
 * ZUGFeRD XML file.
 */
using System;
using System.Data.Odbc;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using common_cs;
using UAManagement.Capture;
using UAManagement.Fibu;
using Dralalio.Context;
using UAManagement.Helpers;
using UAManagement.Context;
using Dralalio.Common;
using UAManagement;
using UAManagement.Logging;
using System.Linq;
using System.Reflection;
using UAManagement.Archiv;
using UAManagement.Wawi;
using Dralalio.UACommonDlg.Wawi;
using Dralalio.UACommon.Kostenstellenaufteilung;
using Dralalio.UACommonUD;

namespace Dralalio.UACommon.ExtendedDocIndex
{
  public class CapIndexCollection : IExtendedDocIndex
  {
    /// <summary>
    /// Keys for _DocIndexColl. A key holds at most one index, because Dictionary.Add throws on a
    /// duplicate key, so code that adds an index later has to check first that it is missing.
    /// </summary>
    protected enum IDX_TYPE
    {
      STD_INDEX,
      FIBU_MAIN_INDEX,
      FIBU_SPLIT_INDEX,
      EXTERN_INDEX,
      BU_WK_INDEX,
      ZUGFERD_INDEX,
      WARENEINGANG_INDEX,
      WF_STEPS_INDEX,
      SYS_CHAINEDDOCS_INDEX,
      KOSTENSTELLENAUFTEILUNG_INDEX,
      EPCQR_INDEX,
      KOSIT_VALIDATION_INDEX,
      XRECH_POSITION_INDEX,
      XRECH_POSITION_HEADER_INDEX,
    }

    /// <summary>
    /// Holds the indexes chosen in the constructor, plus any added by CreateSplitsFromWaWiOrders.
    /// The bulk loops visit them in dictionary enumeration order, not in enum order.
    /// </summary>
    protected Dictionary<IDX_TYPE, IExtendedDocIndex> _DocIndexColl = new Dictionary<IDX_TYPE, IExtendedDocIndex>();
    /// <summary>
    /// Cleared at the start of each bulk operation and filled by its catch blocks. Each entry wraps
    /// the failing index's type name together with the full text of the original exception.
    /// </summary>
    List<Exception> _LastExceptions = new List<Exception>();

    /// <summary>
    /// Every typed accessor follows one pattern: a dictionary lookup, then an "as" cast. It returns
    /// null when the index was not requested in the constructor and also when the stored object has
    /// another type, so callers must check for null first.
    /// </summary>
    public SysDocIndex DocIndex
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.STD_INDEX, out IExtendedDocIndex idx))
          return idx as SysDocIndex;
        return null;
      }
    }

    /// <summary>
    /// Created by withMainIndex or allIdx. Load, Save, SaveAs and both archive transfers handle
    /// this index apart from the others, because it mirrors fields kept in DocIndex.
    /// </summary>
    public SysBuMainIndex FibuMainIndex
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.FIBU_MAIN_INDEX, out IExtendedDocIndex idx))
          return idx as SysBuMainIndex;
        return null;
      }
    }

    /// <summary>
    /// Created by withSplitIndex or allIdx. CreateSplitsFromWaWiOrders also adds it on demand, so
    /// it can become non-null after construction.
    /// </summary>
    public UDDocSplitCollection FibuSplitIndex
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.FIBU_SPLIT_INDEX, out IExtendedDocIndex idx))
          return idx as UDDocSplitCollection;
        return null;
      }
    }

    public ExternDocIndex ExtDocIndex
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.EXTERN_INDEX, out IExtendedDocIndex idx))
          return idx as ExternDocIndex;
        return null;
      }
    }

    public ChainedDocsIndex ChainedDocs
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.SYS_CHAINEDDOCS_INDEX, out IExtendedDocIndex idx))
          return idx as ChainedDocsIndex;
        return null;
      }
    }

    /// <summary>
    /// Created by withBuWkIdx or allIdx. Like the split index, CreateSplitsFromWaWiOrders adds it
    /// on demand when it is missing.
    /// </summary>
    public WawiOrderCollection WawiOrders
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.BU_WK_INDEX, out IExtendedDocIndex idx))
          return idx as WawiOrderCollection;
        return null;
      }
    }

    public WareneingangCollection WareneingangIndex
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.WARENEINGANG_INDEX, out IExtendedDocIndex idx))
          return idx as WareneingangCollection;
        return null;
      }
    }

    public ZUGPFeRDIndex ZUGFeRD
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.ZUGFERD_INDEX, out IExtendedDocIndex idx))
          return idx as ZUGPFeRDIndex;
        return null;
      }
    }

    public KoSITValidationIndex KoSITValidation
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.KOSIT_VALIDATION_INDEX, out IExtendedDocIndex idx))
          return idx as KoSITValidationIndex;
        return null;
      }
    }

    public InvoicePositionDataCollection XRechPositionIndex
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.XRECH_POSITION_INDEX, out IExtendedDocIndex idx))
          return idx as InvoicePositionDataCollection;
        return null;
      }
    }

    public SysXRechPositionHeaderIndex XRechPositionHeaderIndex
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.XRECH_POSITION_HEADER_INDEX, out IExtendedDocIndex idx))
          return idx as SysXRechPositionHeaderIndex;
        return null;
      }
    }

    public KostenstellenaufteilungCollection KostenstellenaufteilungIndex
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.KOSTENSTELLENAUFTEILUNG_INDEX, out IExtendedDocIndex idx))
          return idx as KostenstellenaufteilungCollection;
        return null;
      }
    }

    public UDDocEPCQRIndex UDDocECPQRIdx
    {
      get
      {
        if (_DocIndexColl.TryGetValue(IDX_TYPE.EPCQR_INDEX, out IExtendedDocIndex idx))
          return idx as UDDocEPCQRIndex;
        return null;
      }
    }

    /// <summary>
    /// Returns the live list, not a copy. The next bulk call on this object clears the entries a
    /// caller may still be reading.
    /// </summary>
    public List<Exception> LastExceptions { get { return this._LastExceptions; } }

    public bool SetWFField(string DataFieldId, string value)
    {
      return false;
    }
    public Dictionary<string, string> GetWFFields()
    {
      return null;
    }

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens. The assignment goes through the DocUID
    /// setter, which passes the new value on to every index held at that moment.
    /// </summary>
    public string SetNewDocUID()
    {
      this.DocUID = Guid.NewGuid().ToString("N");
      return this.DocUID;
    }

    /// <summary>
    /// Each flag is ORed with allIdx, so allIdx = true creates all thirteen indexes whatever the
    /// other flags say. All of them get the same context and docUID. The ORs use the
    /// non-short-circuit operator, which gives the same result for plain bools.
    /// </summary>
    public CapIndexCollection(CBaseSystemContext baseSystemContext, string docUID, bool allIdx = false, bool withBuWkIdx = false,
      bool withZugferdIdx = false, bool withWareneingangIndex = false, bool withExternIdx = false, bool withSysDocIdx = false, bool withMainIndex = false,
      bool withSplitIndex = false, bool withSysChainedDocs = false, bool withKostenstellenaufteilungIndex = false, bool withECPQRIndex = false, 
      bool withKoSITValidationIndex = false, bool withXRechPositionIndex = false, bool withXRechPositionHeaderIndex = false)
      : base(baseSystemContext, docUID)
    {
      // Kept so that later code can create missing indexes, open UD connections and read the
      // culture and fibu kind without being passed the context again.
      _BaseSystemContext = baseSystemContext;

      if (allIdx | withBuWkIdx) this._DocIndexColl.Add(IDX_TYPE.BU_WK_INDEX, new WawiOrderCollection(baseSystemContext, docUID));
      if (allIdx | withExternIdx) this._DocIndexColl.Add(IDX_TYPE.EXTERN_INDEX, new ExternDocIndex(baseSystemContext, docUID, DOC_SOURCE.CAPTURE));
      if (allIdx | withZugferdIdx) this._DocIndexColl.Add(IDX_TYPE.ZUGFERD_INDEX, new ZUGPFeRDIndex(baseSystemContext, docUID));
      if (allIdx | withWareneingangIndex) this._DocIndexColl.Add(IDX_TYPE.WARENEINGANG_INDEX, new WareneingangCollection(baseSystemContext, docUID));
      if (allIdx | withMainIndex) this._DocIndexColl.Add(IDX_TYPE.FIBU_MAIN_INDEX, new SysBuMainIndex(baseSystemContext, docUID));
      if (allIdx | withSplitIndex) this._DocIndexColl.Add(IDX_TYPE.FIBU_SPLIT_INDEX, new UDDocSplitCollection(baseSystemContext, docUID));
      if (allIdx | withSysDocIdx) this._DocIndexColl.Add(IDX_TYPE.STD_INDEX, new SysDocIndex(baseSystemContext, docUID));
      if (allIdx | withSysChainedDocs) this._DocIndexColl.Add(IDX_TYPE.SYS_CHAINEDDOCS_INDEX, new ChainedDocsIndex(baseSystemContext, docUID));
      if (allIdx | withKostenstellenaufteilungIndex) this._DocIndexColl.Add(IDX_TYPE.KOSTENSTELLENAUFTEILUNG_INDEX, new KostenstellenaufteilungCollection(baseSystemContext, docUID));
      if (allIdx | withECPQRIndex) this._DocIndexColl.Add(IDX_TYPE.EPCQR_INDEX, new UDDocEPCQRIndex(baseSystemContext, docUID));
      if (allIdx | withKoSITValidationIndex) this._DocIndexColl.Add(IDX_TYPE.KOSIT_VALIDATION_INDEX, new KoSITValidationIndex(baseSystemContext, docUID));
      if (allIdx | withXRechPositionIndex) _DocIndexColl.Add(IDX_TYPE.XRECH_POSITION_INDEX, new InvoicePositionDataCollection(baseSystemContext, docUID));
      if (allIdx | withXRechPositionHeaderIndex) _DocIndexColl.Add(IDX_TYPE.XRECH_POSITION_HEADER_INDEX, new SysXRechPositionHeaderIndex(baseSystemContext, docUID));

      // Fills the four mapping dictionaries from the fibu kind and its extension.
      // UpdateSysBuMainIndexFromSysIndex and UpdateSysIndexFromSysBuMainIndex4Fibu index into the
      // main pair directly, so those methods depend on this call having run.
      Dralalio.Context.CSystemContextData.initZuordnungDictionary(baseSystemContext.ConContext.Fibu, baseSystemContext.ConContext.FibuExtension, out _dicDBColIndexZuordnungMain, out _dicIndexDBColZuordnungMain,
                                                                    out _dicDBColIndexZuordnungSplit, out _dicIndexDBColZuordnungSplit);
    }

    /// <summary>
    /// ToArray takes a snapshot of the values. An index added to the dictionary while a caller's
    /// foreach runs therefore cannot break that enumeration.
    /// </summary>
    protected IExtendedDocIndex[] GetDocIndexCollection()
    {
      return this._DocIndexColl.Values.ToArray();
    }

    /// <summary>
    /// Only indexes that implement IArchiveTransfer move. Each failure or exception sets the result
    /// to false but does not stop the loop. Calling the static overload passes this the loaded
    /// collection; calling it directly works on whatever is in memory.
    /// </summary>
    public bool TransferToArchive(string archiveDocUID)
    {
      // The performance log entries wrap only the loop, and only when IncludePerformance is on.
      if (FirstChanceExceptionLogger.IncludePerformance)
        FirstChanceExceptionLogger.Log(LOG_ID.LOG_MEASURE_TO_IDX_ARCH_TRANS_START);

      _LastExceptions.Clear();
      bool bRes = true;

      foreach (var idx in GetDocIndexCollection())
      {
        try
        {
          if (idx is IArchiveTransfer)
          {
            // The main record goes to the archive only when Ordner.IsRechnung accepts the SYS_ARO
            // field of DocIndex. If DocIndex is missing at this point, the NullReferenceException
            // lands in the catch below and is recorded for this index.
            if (idx is SysBuMainIndex)
            {
              bool billGkonto = Ordner.IsRechnung(this.DocIndex.GetIndexField("SYS_ARO"));
              if (billGkonto == false)
                continue;
            }
            if (!(idx as IArchiveTransfer).TransferToArchive(archiveDocUID))
              bRes = false;
          }
        }
        catch (Exception ex)
        {
          _LastExceptions.Add(new Exception(string.Format("{0}: {1}", idx.GetType().ToString(), ex.ToString())));
          bRes = false;
        }
      }

      if (FirstChanceExceptionLogger.IncludePerformance)
        FirstChanceExceptionLogger.Log(LOG_ID.LOG_MEASURE_TO_IDX_ARCH_TRANS_END);

      return bRes;
    }

    /// <summary>
    /// DocIndex has to come back first, because its SYS_ARO value decides whether the main record
    /// is read at all. If that first transfer fails, no other index is touched. If DocIndex is
    /// null, the exception is not caught here and goes to the caller.
    /// </summary>
    public bool TransferFromArchive(string archiveDocUID)
    {
      _LastExceptions.Clear();
      bool bRes = true;

      if (this.DocIndex.TransferFromArchive(archiveDocUID))
      {
        bool isInvoice = Ordner.IsRechnung(this.DocIndex.GetIndexField("SYS_ARO"));
        // Starts as isInvoice and becomes false only when reading the main record from the archive
        // fails. If isInvoice holds but no main index exists, it stays true and the call after the
        // loop throws because FibuMainIndex is null.
        bool bSucFromMainIndex = isInvoice;
        foreach (var idx in GetDocIndexCollection())
        {

          // DocIndex was already read before the loop, so it is skipped here.
          if (idx is SysDocIndex)
            continue;

          try
          {
            if (idx is IArchiveTransfer)
            {
              if (idx is SysBuMainIndex)
              {
                if (isInvoice)
                {
                  // If the archive has no usable main record, it is rebuilt from the restored
                  // DocIndex fields, with neither record saved, and written back to the archive.
                  // This failure alone does not set the overall result to false.
                  if (!(idx as SysBuMainIndex).TransferFromArchive(archiveDocUID))
                  {
                    bSucFromMainIndex = false;
                    if (UpdateSysBuMainIndexFromSysIndex(false, false))
                      (idx as SysBuMainIndex).TransferToArchive();
                  }
                }
              }
              else
              {
                if (!(idx as IArchiveTransfer).TransferFromArchive(archiveDocUID))
                  bRes = false;
              }
            }
          }
          catch (Exception ex)
          {
            _LastExceptions.Add(new Exception(string.Format("{0}: {1}", idx.GetType().ToString(), ex.ToString())));
            bRes = false;
          }
        }
        // The main record came from the archive, so DocIndex fields that are still missing are
        // filled from it. Existing values are kept, and nothing is saved at this point.
        if (isInvoice && bSucFromMainIndex)
        {
          this.UpdateSysIndexFromSysBuMainIndex4Fibu(false);
        }
      }
      else
      {
        bRes = false;
      }
      return bRes;
    }

    /// <summary>
    /// _IsLoaded is set to true first and reset on any failure. After a failed index the loop still
    /// loads the rest, and LastExceptions gets entries only for indexes that threw, not for ones
    /// that merely returned false.
    /// </summary>
    public override bool Load(OdbcConnection conn)
    {
      _LastExceptions.Clear();
      bool bRes = true;

      _IsLoaded = true;

      foreach (var idx in GetDocIndexCollection())
      {
        try
        {
          if (idx.Load(conn) == false)
          {
            bRes = false;
            _IsLoaded = false;
          }
        }
        catch (Exception ex)
        {
          _LastExceptions.Add(new Exception(string.Format("{0}: {1}", idx.GetType().ToString(), ex.ToString())));
          bRes = false;
          _IsLoaded = false;
        }
      }

      // The sync runs only after a fully successful load, so the main record is never rebuilt from
      // a partly loaded DocIndex.
      if (bRes) //nur update, wenn im SysIndex alle Daten vorhanden sind
      {
        if (this.DocIndex != null && this.FibuMainIndex != null)
        {
          // InitDefaultData gives a missing main record values, so the hash and the sync below
          // have something to work on.
          if (this.FibuMainIndex.Data == null)
          {
            this.FibuMainIndex.InitDefaultData();
          }
          // Comparing the hashes before and after the sync avoids a database write on every load.
          // For example, if the DocIndex field mapped to BRUTTO reads "12" while the stored record
          // holds 10, the hashes differ and the main record is saved. The sync itself may still
          // save DocIndex when it corrected fields.
          string currentSysIndexHash = this.FibuMainIndex.GetHashStringFromData();
          this.UpdateSysBuMainIndexFromSysIndex(false, false);
          string newSysIndexHash = this.FibuMainIndex.GetHashStringFromData();
          if (currentSysIndexHash != newSysIndexHash)
          {
            this.FibuMainIndex.Save();
          }
        }
      }

      return bRes;
    }

    /// <summary>
    /// For folders that CHelpers.IsRechnung accepts, the main record is rebuilt from DocIndex
    /// first, so both stored records carry the same values. That sync runs outside the try block,
    /// so its exceptions reach the caller. It can also save DocIndex by itself before the loop
    /// saves it again.
    /// </summary>
    public override bool Save(OdbcConnection conn)
    {
      _LastExceptions.Clear();
      bool bRes = true;

      if (this.DocIndex != null && CHelpers.IsRechnung(this.DocIndex.FolderNameIntern) && this.FibuMainIndex != null)
      {
        this.UpdateSysBuMainIndexFromSysIndex(false, false);
      }

      foreach (var idx in GetDocIndexCollection())
      {
        try
        {
          if (idx.Save(conn) == false)
            bRes = false;
        }
        catch (Exception ex)
        {
          _LastExceptions.Add(new Exception(string.Format("{0}: {1}", idx.GetType().ToString(), ex.ToString())));
          bRes = false;
        }
      }
      return bRes;
    }

    /// <summary>
    /// Same rebuild-then-save order as Save, but each index is written under docUID. This object's
    /// own DocUID and those of its indexes are left unchanged.
    /// </summary>
    public override bool SaveAs(OdbcConnection conn, string docUID)
    {
      _LastExceptions.Clear();
      bool bRes = true;

      if (this.DocIndex != null && CHelpers.IsRechnung(this.DocIndex.FolderNameIntern) && this.FibuMainIndex != null)
      {
        this.UpdateSysBuMainIndexFromSysIndex(false, false);
      }

      foreach (var idx in GetDocIndexCollection())
      {
        try
        {
          if (idx.SaveAs(conn, docUID) == false)
            bRes = false;
        }
        catch (Exception ex)
        {
          _LastExceptions.Add(new Exception(string.Format("{0}: {1}", idx.GetType().ToString(), ex.ToString())));
          bRes = false;
        }
      }
      return bRes;
    }

    /// <summary>
    /// Deletes through every held index without syncing first. The result is false as soon as any
    /// index returns false or throws.
    /// </summary>
    public override bool Delete(OdbcConnection conn)
    {
      _LastExceptions.Clear();
      bool bRes = true;

      foreach (var idx in GetDocIndexCollection())
      {
        try
        {
          if (idx.Delete(conn) == false)
            bRes = false;
        }
        catch (Exception ex)
        {
          _LastExceptions.Add(new Exception(string.Format("{0}: {1}", idx.GetType().ToString(), ex.ToString())));
          bRes = false;
        }
      }
      return bRes;
    }

    /// <summary>
    /// Builds a collection with all indexes for capDocUID, loads it with the parameterless Load,
    /// then restores it from archivUID. When asked, the first recorded exception is shown with a
    /// German error box. If an index failed by returning false, LastExceptions can be empty, and
    /// the message then has no description part.
    /// </summary>
    public static bool TransferFromArchive(string capDocUID, string archivUID, Dralalio.Context.CSystemContext systemContext, bool printErrorToSystemContext = false)
    {
      List<Exception> exList = null;
      bool bRes = true;

      CapIndexCollection idx = new CapIndexCollection(systemContext.Data.GetBaseSystemContext(), capDocUID, true);
      if (idx.Load())
      {
        if (!idx.TransferFromArchive(archivUID))
        {
          exList = idx.LastExceptions;
          bRes = false;
        }
      }
      else
      {
        exList = idx.LastExceptions;
        bRes = false;
      }
      // The non-short-circuit & has the same effect here as && on two bools.
      if (!bRes & printErrorToSystemContext)
      {
        string strError = "Fehler beim Archivieren der Indexdaten!";
        if (exList != null && exList.Count > 0)
          strError += "\nBeschreibung:\n" + exList.First().ToString();

        systemContext.Resources.MessageBox.ShowError(strError, "Index-Transfer");
      }
      return bRes;
    }

    /// <summary>
    /// Mirror of the static TransferFromArchive, using the same load-then-transfer order and the
    /// same error text. The error box title and message are identical in both directions.
    /// </summary>
    public static bool TransferToArchive(string capDocUID, string archivUID, Dralalio.Context.CSystemContext systemContext, bool printErrorToSystemContext = false)
    {
      List<Exception> exList = null;
      bool bRes = true;

      CapIndexCollection idx = new CapIndexCollection(systemContext.Data.GetBaseSystemContext(), capDocUID, true);
      if (idx.Load())
      {
        if (!idx.TransferToArchive(archivUID))
        {
          exList = idx.LastExceptions;
          bRes = false;
        }
      }
      else
      {
        exList = idx.LastExceptions;
        bRes = false;
      }
      if (!bRes & printErrorToSystemContext)
      {
        string strError = "Fehler beim Archivieren der Indexdaten!";
        if (exList != null && exList.Count > 0)
          strError += "\nBeschreibung:\n" + exList.First().ToString();
        systemContext.Resources.MessageBox.ShowError(strError, "Index-Transfer");
      }
      return bRes;
    }

    /// <summary>
    /// All indexes are created but not loaded before Delete runs, so the deletion relies only on
    /// the document UID passed to each index.
    /// </summary>
    public static bool DeleteAll(string capDocUID, Dralalio.Context.CSystemContext systemContext)
    {
      CapIndexCollection idx = new CapIndexCollection(systemContext.Data.GetBaseSystemContext(), capDocUID, true);
      return idx.Delete();
    }

    /// <summary>
    /// Same as the overload above, but runs on the caller's connection.
    /// </summary>
    public static bool DeleteAll(string capDocUID, Dralalio.Context.CSystemContext systemContext, OdbcConnection conn)
    {
      CapIndexCollection idx = new CapIndexCollection(systemContext.Data.GetBaseSystemContext(), capDocUID, true);
      return idx.Delete(conn);
    }

    /// <summary>
    /// Same again, for callers that have only a CBaseSystemContext and a connection.
    /// </summary>
    public static bool DeleteAll(string capDocUID, CBaseSystemContext baseSystemContext, OdbcConnection conn)
    {
      CapIndexCollection idx = new CapIndexCollection(baseSystemContext, capDocUID, true);
      return idx.Delete(conn);
    }

    /// <summary>
    /// The setter passes the value to every index held now. An index added later, as in
    /// CreateSplitsFromWaWiOrders, gets this DocUID when it is created.
    /// </summary>
    public override string DocUID
    {
      get => base.DocUID;
      set
      {
        base.DocUID = value;
        foreach (var idx in GetDocIndexCollection())
        {
          idx.DocUID = value;
        }
      }
    }

    /// <summary>
    /// Copies the main record into DocIndex under fixed field names through
    /// FillIndexFromSys_BU_Main. Fields for null string values are removed, and the others are
    /// overwritten. Any exception while filling gives false and leaves DocIndex unchanged. Saving
    /// happens only when bSave is set and the fill succeeded.
    /// </summary>
    public bool UpdateSysIndexFromSysBuMainIndex(bool bSave)
    {
      bool bRes = true;

      if (this.DocIndex == null)
      {
        throw new Exception("DocIndex ist NULL.");
      }

      if (this.FibuMainIndex == null)
        throw new Exception("FibuMainIndex ist NULL.");

      // GetDictionary returns null for null info data. The fill then fails on the dictionary,
      // unless the main record is also null, in which case it does nothing.
      var dicIndexFields = GetDictionary(this.DocIndex.GetInfoData());
      try
      {
        FillIndexFromSys_BU_Main(this.FibuMainIndex.Data, dicIndexFields, _BaseSystemContext.CurrentCultureInfo);
      }
      catch (Exception)
      {
        bRes = false;
      }

      if (bRes)
      {
        this.DocIndex.SetInfoData(GetStrKVP_Arr(dicIndexFields));
      }
      if (bRes & bSave)
      {
        bRes = this.DocIndex.Save();
      }
      return bRes;
    }

    /// <summary>
    /// Unlike UpdateSysIndexFromSysBuMainIndex, this only adds fields that DocIndex lacks, named
    /// through the mapping dictionary, and never overwrites what is there. A failure gives false
    /// and leaves DocIndex unchanged.
    /// </summary>
    public bool UpdateSysIndexFromSysBuMainIndex4Fibu(bool bSave)
    {
      bool bRes = true;

      if (this.DocIndex == null)
      {
        throw new Exception("DocIndex ist NULL.");
      }

      if (this.FibuMainIndex == null)
        throw new Exception("FibuMainIndex ist NULL.");

      var dicIndexFields = GetDictionary(this.DocIndex.GetInfoData());
      try
      {
        CompleteIndexFromSys_BU_Main(this.FibuMainIndex.Data, dicIndexFields, _BaseSystemContext.CurrentCultureInfo, _BaseSystemContext.ConContext.Fibu, _dicIndexDBColZuordnungMain, _dicDBColIndexZuordnungMain);
      }
      catch (Exception)
      {
        bRes = false;
      }

      if (bRes)
      {
        this.DocIndex.SetInfoData(GetStrKVP_Arr(dicIndexFields));
      }
      if (bRes & bSave)
      {
        bRes = this.DocIndex.Save();
      }
      return bRes;
    }

    /// <summary>
    /// Maps a main-record property name such as "BRUTTO" to the name of the DocIndex field that
    /// holds it. Filled in the constructor.
    /// </summary>
    Dictionary<string, string> _dicDBColIndexZuordnungMain;
    /// <summary>
    /// Reverse of the map above: DocIndex field name to property name.
    /// </summary>
    Dictionary<string, string> _dicIndexDBColZuordnungMain;
    /// <summary>
    /// The split pair is filled by the same constructor call as the main pair.
    /// </summary>
    Dictionary<string, string> _dicDBColIndexZuordnungSplit;
    Dictionary<string, string> _dicIndexDBColZuordnungSplit;

    /// <summary>
    /// Rebuilds every main-record property from DocIndex through _dicDBColIndexZuordnungMain. When
    /// no mapping or no field exists, it writes a fixed empty value: "" for text, 0 for numbers, -1
    /// for KONTO, GKONTO and UKNR, and 1900-01-01 for dates. Some branches also correct DocIndex
    /// and set bDirtyIndex, which saves DocIndex even when bSysIndexSave is false. With the default
    /// arguments, both records are saved.
    /// </summary>
    public bool UpdateSysBuMainIndexFromSysIndex(bool bSysBuMainSave = true, bool bSysIndexSave = true)
    {
      bool bRes = true;
      // Set when this method changes the DocIndex dictionary in a way that must be stored. It
      // forces the DocIndex save near the end.
      bool bDirtyIndex = false;

      if (this.DocIndex == null)
      {
        throw new Exception("DocIndex ist NULL.");
      }

      if (this.FibuMainIndex == null)
        throw new Exception("FibuMainIndex ist NULL.");

      // A missing main record is replaced by an empty one, so the property assignments below have
      // a target.
      if (this.FibuMainIndex.Data == null)
      {
        this.FibuMainIndex.Data = new SysBuMainInfoBase();
      };

      SysBuMainInfoBase sysBuMain = this.FibuMainIndex.Data;
      // Tracks the property being processed. The wrapping exception at the end names it, which
      // points to the field that failed.
      string strCurrDBKey = "";
      double dTmp = 0;
      int nTmp = 0;
      long lTmp = 0;

      try
      {
        // Every number and date below is parsed with the thread's current culture. For example,
        // "1.234,56" reads as 1234.56 under de-DE but not under en-US, and a value that does not
        // parse becomes the empty default.
        Dictionary<string, string> dictionary = GetDictionary(this.DocIndex.GetInfoData());

        // WKZ
        strCurrDBKey = "WKZ";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.WKZ = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.WKZ = "";
        }

        // BRUTTO
        strCurrDBKey = "BRUTTO";

        // SH is only looked at when BRUTTO is mapped and present. When BRUTTO is missing, SH keeps
        // whatever value the record already had.
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (double.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out dTmp))
          {
            sysBuMain.BRUTTO = dTmp;
          }
          else
            sysBuMain.BRUTTO = 0;

          //sh
          strCurrDBKey = "SH";
          if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
          {
            sysBuMain.SH = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
          }
          else
          {
            // Derives SH from the sign of BRUTTO. For example, BRUTTO -50 or 0 gives "H", and
            // BRUTTO 120 gives "S". The result is stored under the literal key "SH" and marks
            // DocIndex dirty.
            sysBuMain.SH = (sysBuMain.BRUTTO <= 0) ? "H" : "S";
            dictionary["SH"] = sysBuMain.SH;
            bDirtyIndex = true;
          }
        }
        else
        {
          sysBuMain.BRUTTO = 0;
        }

        // NETTO
        strCurrDBKey = "NETTO";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (double.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out dTmp))
          {
            sysBuMain.NETTO = dTmp;
          }
          else
            sysBuMain.NETTO = 0;
        }
        else
        {
          sysBuMain.NETTO = 0;
        }

        // BELEGFELD1
        strCurrDBKey = "BELEGFELD1";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.BELEGFELD1 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.BELEGFELD1 = "";
        }

        // BELEGDATUM
        strCurrDBKey = "BELEGDATUM";

        // Convert.ToDateTime throws on text it cannot read, so the try block turns an unreadable
        // date into the 1900-01-01 placeholder instead of aborting the whole sync.
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.BELEGDATUM = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.BELEGDATUM = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.BELEGDATUM = new DateTime(1900, 1, 1);
        }


        //Konto
        strCurrDBKey = "KONTO";
        // A KONTO field that does not parse as a long gives -1. When KONTO is mapped but missing
        // from DocIndex and a field literally named KONTO_BEZ_ is present, the field mapped from
        // KONTO_BEZ_ is blanked and DocIndex is marked dirty.
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey))
        {
          if (dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
          {
            if (long.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out lTmp))
              sysBuMain.KONTO = lTmp;
            else
              sysBuMain.KONTO = -1;
          }
          else
          {
            sysBuMain.KONTO = -1;
            if (dictionary.ContainsKey("KONTO_BEZ_"))
            {
              bDirtyIndex = true;
              dictionary[_dicDBColIndexZuordnungMain["KONTO_BEZ_"]] = "";
            }
          }
        }
        else
          sysBuMain.KONTO = -1;

        //KONTO_BEZ_
        strCurrDBKey = "KONTO_BEZ_";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.KONTO_BEZ_ = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.KONTO_BEZ_ = "";
        }


        //UST-ID
        strCurrDBKey = "UST_ID";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.UST_ID = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.UST_ID = "";
        }

        //Fälligkeit
        strCurrDBKey = "FAELLIGKEIT";
        // DateTime.TryParse already avoids exceptions on bad text, and any text it rejects falls
        // back to 1900-01-01, like the other date fields.
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            if (DateTime.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out DateTime dateTmp))
              sysBuMain.FAELLIGKEIT = dateTmp;
            else
              sysBuMain.FAELLIGKEIT = new DateTime(1900, 1, 1);
          }
          catch (Exception)
          {
            sysBuMain.FAELLIGKEIT = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.FAELLIGKEIT = new DateTime(1900, 1, 1);
        }

        //SL_BU
        strCurrDBKey = "SL_BU";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SL_BU = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SL_BU = "";
        }

        //GKONTO
        strCurrDBKey = "GKONTO";
        // GKONTO has three cases: a mapped field named GEGENKONTO (compared case-insensitively),
        // which may carry a UKNR part; any other mapped field, which must parse as a long; and a
        // mapped field missing from DocIndex, which clears UKNR and the label field as well.
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey))
        {
          if (dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
          {
            if (_dicDBColIndexZuordnungMain[strCurrDBKey].ToUpper() == "GEGENKONTO")
            {
              long lGkonto = -1;
              int nUknr = -1;
              string strGkontoOrg = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];

              // Splits the stored text into an account and a UKNR. For example, if SplitGKonto
              // yields 4711 and 2 from the text, the field becomes "4711" and the UKNR field
              // becomes "2", or it is added with "2" when absent, because 2 > 0.
              CHelpers.SplitGKonto(strGkontoOrg, out lGkonto, out nUknr);
              if (strGkontoOrg != lGkonto.ToString())
              {
                sysBuMain.GKONTO = lGkonto;
                dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]] = lGkonto.ToString();
                if (_dicDBColIndexZuordnungMain.ContainsKey("UKNR"))
                {
                  if (dictionary.ContainsKey(_dicDBColIndexZuordnungMain["UKNR"]))
                    dictionary[_dicDBColIndexZuordnungMain["UKNR"]] = nUknr.ToString();
                  else
                  {
                    if (nUknr > 0)
                    {
                      dictionary.Add(_dicDBColIndexZuordnungMain["UKNR"], nUknr.ToString());
                    }
                  }
                }

                // A non-positive account from the split blanks both the Gegenkonto field and its
                // label field. DocIndex is marked dirty only when the stored text actually
                // changed.
                if (!(lGkonto > 0))
                {
                  dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]] = "";
                  if (_dicDBColIndexZuordnungMain.ContainsKey("GKONTO_BEZ_"))
                  {
                    if (dictionary.ContainsKey(_dicDBColIndexZuordnungMain["GKONTO_BEZ_"]))
                      dictionary[_dicDBColIndexZuordnungMain["GKONTO_BEZ_"]] = "";
                  }
                }
                if (strGkontoOrg != dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]])
                  bDirtyIndex = true;
              }
              else
              {
                sysBuMain.GKONTO = lGkonto;
              }
            }
            else
            {
              if (long.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out lTmp))
                sysBuMain.GKONTO = lTmp;
              else
              {
                // Text that does not parse is removed from DocIndex by blanking it, so the next
                // sync does not meet it again.
                sysBuMain.GKONTO = -1;
                dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]] = "";
                bDirtyIndex = true;
              }
            }
          }
          else
          {
            sysBuMain.GKONTO = -1;
            if (_dicDBColIndexZuordnungMain.ContainsKey("UKNR"))
            {
              if (dictionary.ContainsKey(_dicDBColIndexZuordnungMain["UKNR"]))
              {
                // Writing "-1" here marks the entry for the UKNR step below, which removes the
                // field. So a missing Gegenkonto ends with no UKNR field in DocIndex.
                dictionary[_dicDBColIndexZuordnungMain["UKNR"]] = "-1";
                bDirtyIndex = true;
              }
            }
            if (_dicDBColIndexZuordnungMain.ContainsKey("GKONTO_BEZ_"))
            {
              if (dictionary.ContainsKey(_dicDBColIndexZuordnungMain["GKONTO_BEZ_"]))
              {
                dictionary[_dicDBColIndexZuordnungMain["GKONTO_BEZ_"]] = "";
                bDirtyIndex = true;
              }
            }
          }
        }
        else
        {
          sysBuMain.GKONTO = -1;
        }

        //UKNR
        strCurrDBKey = "UKNR";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          var val = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
          // An empty value or "-1" removes the UKNR field from DocIndex and sets UKNR to -1. The
          // removal marks DocIndex dirty.
          if (string.IsNullOrEmpty(val) || val == "-1") //Eintrag löschen
          {
            bDirtyIndex = true;
            dictionary.Remove(_dicDBColIndexZuordnungMain[strCurrDBKey]);
            sysBuMain.UKNR = -1;
          }
          else
          {
            if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
            {
              sysBuMain.UKNR = nTmp;
            }
            else
              sysBuMain.UKNR = -1;
          }
        }
        else
        {
          sysBuMain.UKNR = -1;
        }

        //GKONTO_BEZ_
        strCurrDBKey = "GKONTO_BEZ_";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.GKONTO_BEZ_ = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.GKONTO_BEZ_ = "";
        }

        //BUTEXT
        strCurrDBKey = "BUTEXT";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.BUTEXT = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.BUTEXT = "";
        }

        //KOST1
        strCurrDBKey = "KOST1";
        // When KOST1 is mapped and present, its value is copied, and an empty value also blanks
        // the mapped KOST_1_BEZ_ field without marking DocIndex dirty. When it is mapped but
        // missing, KOST1 keeps its old value, and only an unmapped KOST1 is reset to "".
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey))
        {
          if (dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
          {
            sysBuMain.KOST1 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
            if (sysBuMain.KOST1 == "" && _dicDBColIndexZuordnungMain.ContainsKey("KOST_1_BEZ_"))
            {
              dictionary[_dicDBColIndexZuordnungMain["KOST_1_BEZ_"]] = "";
            }
          }
        }
        else
        {
          sysBuMain.KOST1 = "";
        }

        //KOST_1_BEZ_
        strCurrDBKey = "KOST_1_BEZ_";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.KOST_1_BEZ_ = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.KOST_1_BEZ_ = "";
        }

        //KOST2
        strCurrDBKey = "KOST2";
        // Same rules as KOST1: an empty value blanks the mapped label field without marking
        // DocIndex dirty, and a mapped but missing field keeps the old KOST2 value.
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey))
        {
          if (dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
          {
            sysBuMain.KOST2 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
            if (sysBuMain.KOST2 == "" && _dicDBColIndexZuordnungMain.ContainsKey("KOST_2_BEZ_"))
            {
              dictionary[_dicDBColIndexZuordnungMain["KOST_2_BEZ_"]] = "";
            }
          }
        }
        else
        {
          sysBuMain.KOST2 = "";
        }

        //KOST_2_BEZ_
        strCurrDBKey = "KOST_2_BEZ_";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.KOST_2_BEZ_ = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.KOST_2_BEZ_ = "";
        }

        //KOSTMENGE
        strCurrDBKey = "KOSTMENGE";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.KOSTMENGE = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.KOSTMENGE = "";
        }

        //BELEGFELD2
        strCurrDBKey = "BELEGFELD2";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.BELEGFELD2 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.BELEGFELD2 = "";
        }

        // MWST
        strCurrDBKey = "MWST";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (double.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out dTmp))
          {
            sysBuMain.MWST = dTmp;
          }
          else
            sysBuMain.MWST = 0;
        }
        else
        {
          sysBuMain.MWST = 0;
        }
        // BELEGART
        strCurrDBKey = "BELEGART";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.BELEGART = nTmp;
          }
          else
            sysBuMain.BELEGART = 0;
        }
        else
        {
          sysBuMain.BELEGART = 0;
        }

        // SA
        strCurrDBKey = "SA";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.SA = nTmp;
          }
          else
            sysBuMain.SA = 0;
        }
        else
        {
          sysBuMain.SA = 0;
        }

        // BKZ
        strCurrDBKey = "BKZ";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.BKZ = nTmp;
          }
          else
            sysBuMain.BKZ = 0;
        }
        else
        {
          sysBuMain.BKZ = 0;
        }

        // EING_DATUM
        strCurrDBKey = "EING_DATUM";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.EING_DATUM = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.EING_DATUM = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.EING_DATUM = new DateTime(1900, 1, 1);
        }
        // MW1
        strCurrDBKey = "MW1";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.MW1 = nTmp;
          }
          else
            sysBuMain.MW1 = 0;
        }
        else
        {
          sysBuMain.MW1 = 0;
        }

        // MWST_BETRAG_1
        strCurrDBKey = "MWST_BETRAG_1";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (double.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out dTmp))
          {
            sysBuMain.MWST_BETRAG_1 = dTmp;
          }
          else
            sysBuMain.MWST_BETRAG_1 = 0;
        }
        else
        {
          sysBuMain.MWST_BETRAG_1 = 0;
        }

        // MW2
        strCurrDBKey = "MW2";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.MW2 = nTmp;
          }
          else
            sysBuMain.MW2 = 0;
        }
        else
        {
          sysBuMain.MW2 = 0;
        }

        // MWST_BETRAG_2
        strCurrDBKey = "MWST_BETRAG_2";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (double.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out dTmp))
          {
            sysBuMain.MWST_BETRAG_2 = dTmp;
          }
          else
            sysBuMain.MWST_BETRAG_2 = 0;
        }
        else
        {
          sysBuMain.MWST_BETRAG_2 = 0;
        }

        // KOSTENSTELLE
        strCurrDBKey = "KST";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.KST = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.KST = "";
        }

        // KOSTENTRAEGER
        strCurrDBKey = "KTR";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.KTR = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.KTR = "";
        }

        // ZKZ
        strCurrDBKey = "ZKZ";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.ZKZ = nTmp;
          }
          else
            sysBuMain.ZKZ = 0;
        }
        else
        {
          sysBuMain.ZKZ = 0;
        }


        // N_T
        strCurrDBKey = "N_T";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.N_T = nTmp;
          }
          else
            sysBuMain.N_T = 0;
        }
        else
        {
          sysBuMain.N_T = 0;
        }

        // SK_PERCENT
        strCurrDBKey = "SK_PERCENT";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (double.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out dTmp))
          {
            sysBuMain.SK_PERCENT = dTmp;
          }
          else
            sysBuMain.SK_PERCENT = 0;
        }
        else
        {
          sysBuMain.SK_PERCENT = 0;
        }

        // SK_SKONTOABZUG
        strCurrDBKey = "SK_SKONTOABZUG";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (double.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out dTmp))
          {
            sysBuMain.SK_SKONTOABZUG = dTmp;
          }
          else
            sysBuMain.SK_SKONTOABZUG = 0;
        }
        else
        {
          sysBuMain.SK_SKONTOABZUG = 0;
        }

        // SK_T
        strCurrDBKey = "SK_T";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.SK_T = nTmp;
          }
          else
            sysBuMain.SK_T = 0;
        }
        else
        {
          sysBuMain.SK_T = 0;
        }

        // RA
        strCurrDBKey = "RA";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          if (int.TryParse(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]], out nTmp))
          {
            sysBuMain.RA = nTmp;
          }
          else
            sysBuMain.RA = 0;
        }
        else
        {
          sysBuMain.RA = 0;
        }

        // BLZ
        strCurrDBKey = "BLZ";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.BLZ = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.BLZ = "";
        }

        // BANKKONTO
        strCurrDBKey = "BANKKONTO";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.BANKKONTO = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.BANKKONTO = "";
        }

        // VERWENDUNGSZWECK
        strCurrDBKey = "VERWENDUNGSZWECK";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.VERWENDUNGSZWECK = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.VERWENDUNGSZWECK = "";
        }

        // SK_FRIST
        strCurrDBKey = "SK_FRIST";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.SK_FRIST = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.SK_FRIST = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.SK_FRIST = new DateTime(1900, 1, 1);
        }

        // AUFTR_NR_
        strCurrDBKey = "AUFTR_NR_";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.AUFTR_NR_ = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.AUFTR_NR_ = "";
        }

        // SYS_STRING_01
        strCurrDBKey = "SYS_STRING_01";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_01 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_01 = "";
        }

        // SYS_STRING_02
        strCurrDBKey = "SYS_STRING_02";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_02 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_02 = "";
        }

        // SYS_STRING_03
        strCurrDBKey = "SYS_STRING_03";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_03 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_03 = "";
        }

        // SYS_STRING_04
        strCurrDBKey = "SYS_STRING_04";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_04 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_04 = "";
        }

        // SYS_STRING_05
        strCurrDBKey = "SYS_STRING_05";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_05 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_05 = "";
        }

        // SYS_STRING_06
        strCurrDBKey = "SYS_STRING_06";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_06 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_06 = "";
        }

        // SYS_STRING_07
        strCurrDBKey = "SYS_STRING_07";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_07 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_07 = "";
        }

        // SYS_STRING_08
        strCurrDBKey = "SYS_STRING_08";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_08 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_08 = "";
        }

        // SYS_STRING_09
        strCurrDBKey = "SYS_STRING_09";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_09 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_09 = "";
        }

        // SYS_STRING_10
        strCurrDBKey = "SYS_STRING_10";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          sysBuMain.SYS_STRING_10 = dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]];
        }
        else
        {
          sysBuMain.SYS_STRING_10 = "";
        }

        // SYS_DATUM_01
        strCurrDBKey = "SYS_DATUM_01";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.SYS_DATUM_01 = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.SYS_DATUM_01 = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.SYS_DATUM_01 = new DateTime(1900, 1, 1);
        }

        // SYS_DATUM_02
        strCurrDBKey = "SYS_DATUM_02";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.SYS_DATUM_02 = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.SYS_DATUM_02 = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.SYS_DATUM_02 = new DateTime(1900, 1, 1);
        }

        // SYS_DATUM_03
        strCurrDBKey = "SYS_DATUM_03";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.SYS_DATUM_03 = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.SYS_DATUM_03 = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.SYS_DATUM_03 = new DateTime(1900, 1, 1);
        }

        // SYS_DATUM_04
        strCurrDBKey = "SYS_DATUM_04";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.SYS_DATUM_04 = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.SYS_DATUM_04 = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.SYS_DATUM_04 = new DateTime(1900, 1, 1);
        }

        // SYS_DATUM_05
        strCurrDBKey = "SYS_DATUM_05";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.SYS_DATUM_05 = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.SYS_DATUM_05 = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.SYS_DATUM_05 = new DateTime(1900, 1, 1);
        }

        // LEISTUNGSDATUM
        strCurrDBKey = "LEISTUNGSDATUM";
        if (_dicDBColIndexZuordnungMain.ContainsKey(strCurrDBKey) && dictionary.ContainsKey(_dicDBColIndexZuordnungMain[strCurrDBKey]))
        {
          try
          {
            sysBuMain.LEISTUNGSDATUM = Convert.ToDateTime(dictionary[_dicDBColIndexZuordnungMain[strCurrDBKey]]);
          }
          catch (Exception)
          {
            sysBuMain.LEISTUNGSDATUM = new DateTime(1900, 1, 1);
          }
        }
        else
        {
          sysBuMain.LEISTUNGSDATUM = new DateTime(1900, 1, 1);
        }

        // RG_ART
        using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
        {
          conn.Open();
          using (OdbcCommand cmd = new OdbcCommand("select RG_ART from SYS_DMS_HEFT where ID =?", conn))
          {
            // The ODBC "?" placeholder is positional, so the parameter name given here is ignored.
            cmd.Parameters.AddWithValue("", DocUID);
            using (var dr = cmd.ExecuteReader())
            {
              if (dr.Read() && !dr.IsDBNull(dr.GetOrdinal("RG_ART")))
              {
                if(int.TryParse(dr["RG_ART"].ToString(), out int nRgArt))
                  sysBuMain.RG_ART = nRgArt;
              }
            }
          }
        }

        if (bRes)
        {
          this.FibuMainIndex.SetInfoData(sysBuMain);
        }
        // DocIndex is saved when this method corrected it or when the caller asked for it. Its
        // Save result becomes the return value, and the main record is saved only if that
        // succeeded. The main record's own Save result is not returned.
        if (bRes && (bDirtyIndex|| bSysIndexSave))
        {
          this.DocIndex.SetInfoData(GetStrKVP_Arr(dictionary));
          bRes = this.DocIndex.Save();
        }
        if (bRes & bSysBuMainSave)
        {
          this.FibuMainIndex.Save();
        }
      }
      catch (Exception ex)
      {
        // Any failure, including one from the database read or the saves, is rethrown with the
        // German message naming strCurrDBKey, and the original exception is kept as the inner
        // exception.
        throw new Exception(string.Format("Es ein Fehler beim Aktualisieren der MainIndex-Daten (PropertyKey '{0}')",strCurrDBKey), ex);
      }
      return bRes;
    }

    /// <summary>
    /// Creates the order and split indexes when missing and loads both from the database, which
    /// discards unsaved split changes in memory. It fails when no order rows are linked, then
    /// appends the splits built by BuildSplits and saves only the split index. An empty split set
    /// gives success without saving, and exceptions come back as a false BoolResult with the
    /// exception text.
    /// </summary>
    public BoolResult CreateSplitsFromWaWiOrders(string sWF_ID, string sKuerzel, bool bOverwriteExistingSplits, int nMandNr, int nBetriebNr, int nKanzlei, int nFibu)
    {
      BoolResult resDel = new BoolResult(true, string.Empty);
      try
      {
        if (this.WawiOrders == null)
          this._DocIndexColl.Add(IDX_TYPE.BU_WK_INDEX, new WawiOrderCollection(_BaseSystemContext, this.DocUID));

        if (this.FibuSplitIndex == null)
          this._DocIndexColl.Add(IDX_TYPE.FIBU_SPLIT_INDEX, new UDDocSplitCollection(_BaseSystemContext, this.DocUID));

        this.WawiOrders.Load();
        this.FibuSplitIndex.Load();

        if (this.WawiOrders.GetRows().Length == 0)
          return new BoolResult(false, "Der Heftung sind keine Wareneingänge zugeordnet!");

        SplitInfo[] arrSplit;
        var resBuild = this.WawiOrders.BuildSplits(nMandNr, nKanzlei, nBetriebNr, nFibu, sKuerzel, sWF_ID, out arrSplit);

        if (!resBuild.Result)
          return resBuild;

        if (arrSplit != null && arrSplit.Length > 0)
        {
          // Overwriting removes only the old splits whose KUERZEL equals sKuerzel. Splits from
          // other KUERZEL values are added back before the new ones. Without overwrite, the new
          // splits are appended to all existing rows.
          if (bOverwriteExistingSplits)
          {
            var oldSplits = this.FibuSplitIndex.GetRows();
            this.FibuSplitIndex.ClearRows();

            foreach (var oldSplit in oldSplits)
            {
              if (oldSplit.KUERZEL != sKuerzel)
              {
                this.FibuSplitIndex.AddRow(oldSplit);
              }
            }
          }

          foreach (var split in arrSplit)
          {
            this.FibuSplitIndex.AddRow(split);
          }

          var resSave = this.FibuSplitIndex.Save();
          if (!resSave)
          {
            return new BoolResult(false, "Fehler beim Speichern der Splits.");
          }
        }
        return resDel;
      }
      catch (Exception ex)
      {
        return new BoolResult(false, ex.ToString());
      }
    }

    /// <summary>
    /// A null input gives null, not an empty dictionary. For duplicate keys the indexer assignment
    /// keeps the last value.
    /// </summary>
    public static Dictionary<string, string> GetDictionary(StringKeyValuePaarInfo[] kvpArr)
    {
      if (kvpArr == null)
        return null;
      Dictionary<string, string> dic = new Dictionary<string, string>();
      foreach (var kvp in kvpArr)
      {
        dic[kvp.DicKey] = kvp.DicValue;
      }
      return dic;
    }

    /// <summary>
    /// Reverse of GetDictionary: null stays null, and the array follows the dictionary's
    /// enumeration order.
    /// </summary>
    public static StringKeyValuePaarInfo[] GetStrKVP_Arr(Dictionary<string, string> dic)
    {
      if (dic == null)
        return null;
      List<StringKeyValuePaarInfo> ret = new List<StringKeyValuePaarInfo>();
      foreach (var kvp in dic)
      {
        ret.Add(new StringKeyValuePaarInfo() { DicKey = kvp.Key, DicValue = kvp.Value });
      }
      return ret.ToArray();
    }

    /// <summary>
    /// Writes the main record into DocIndex under fixed field names, often two aliases per value. A
    /// null string removes the alias fields, while numbers are always written. A null record leaves
    /// indexFields untouched.
    /// </summary>
    public static void FillIndexFromSys_BU_Main(SysBuMainInfoBase SysBuMain, Dictionary<string, string> indexFields, CultureInfo ci)
    {
      if (SysBuMain != null)
      {
        if (SysBuMain.WKZ == null)
        {
          indexFields.Remove("Währung");
          indexFields.Remove("WKZ");
        }
        else
        {
          indexFields["Währung"] = SysBuMain.WKZ;
          indexFields["WKZ"] = SysBuMain.WKZ;
        }

        // Amounts use "F02" in the given culture. For example, BRUTTO 1234.5 with de-DE gives
        // "1234,50", stored under both "Umsatz" and "Brutto".
        indexFields["Umsatz"] = SysBuMain.BRUTTO.ToString("F02", ci);
        indexFields["Brutto"] = indexFields["Umsatz"];
        indexFields["Netto"] = SysBuMain.NETTO.ToString("F02", ci);

        if (SysBuMain.SH == null)
          indexFields.Remove("SH");
        else
          indexFields["SH"] = SysBuMain.SH;

        if (SysBuMain.BELEGFELD1 == null)
        {
          indexFields.Remove("Belegfeld 1");
          indexFields.Remove("Belegfeld1");
        }
        else
        {
          indexFields["Belegfeld 1"] = SysBuMain.BELEGFELD1;
          indexFields["Belegfeld1"] = SysBuMain.BELEGFELD1;
        }


        if (SysBuMain.BELEGDATUM == null)
        {
          indexFields.Remove("Datum");
          indexFields.Remove("Belegdatum");
        }
        else
        {
          // Dates use the fixed "yyyy-MM-dd" pattern, whatever the culture passed in.
          indexFields["Datum"] = SysBuMain.BELEGDATUM.Value.ToString("yyyy-MM-dd");
          indexFields["Belegdatum"] = indexFields["Datum"];
        }

        // KONTO is always written, so an unset account shows as "-1".
        indexFields["Konto"] = SysBuMain.KONTO.ToString();

        if (SysBuMain.UST_ID == null)
        {
          indexFields.Remove("U.St.Id");
        }
        else
        {
          indexFields["U.St.Id"] = SysBuMain.UST_ID;
        }
        if (SysBuMain.FAELLIGKEIT == null)
        {
          indexFields.Remove("Fälligkeit");
        }
        else
        {
          // The 1900-01-01 placeholder, or anything earlier, leaves an existing Fälligkeit field
          // as it is. It is neither overwritten nor removed.
          if (SysBuMain.FAELLIGKEIT.Value > new DateTime(1900, 1, 1))
            indexFields["Fälligkeit"] = SysBuMain.FAELLIGKEIT.Value.ToString("yyyy-MM-dd");
        }


        indexFields["Gegenkonto"] = SysBuMain.GKONTO.ToString();
        indexFields["G-Konto"] = indexFields["Gegenkonto"];

        if (SysBuMain.GKONTO_BEZ_ == null)
          indexFields.Remove("GKonto Bez.");
        else
          indexFields["GKonto Bez."] = SysBuMain.GKONTO_BEZ_;

        // -1 means no UKNR, so the field is removed. Any other value, including 0, is written.
        if (SysBuMain.UKNR == -1)
        {
          indexFields.Remove("UKNR");
        }
        else
          indexFields["UKNR"] = SysBuMain.UKNR.ToString();

        if (SysBuMain.BUTEXT == null)
        {
          indexFields.Remove("Text");
          indexFields.Remove("Buchungstext");
        }
        else
        {
          indexFields["Text"] = SysBuMain.BUTEXT;
          indexFields["Buchungstext"] = SysBuMain.BUTEXT;
        }

        if (SysBuMain.KOST1 == null)
        {
          indexFields.Remove("Kost 1");
        }
        else
          indexFields["Kost 1"] = SysBuMain.KOST1;

        if (SysBuMain.KOST_1_BEZ_ == null)
        {
          indexFields.Remove("Kost 1 Bez.");
        }
        else
          indexFields["Kost 1 Bez."] = SysBuMain.KOST_1_BEZ_;

        if (SysBuMain.KOST2 == null)
        {
          indexFields.Remove("Kost 2");
        }
        else
          indexFields["Kost 2"] = SysBuMain.KOST2;

        if (SysBuMain.KOST_2_BEZ_ == null)
        {
          indexFields.Remove("Kost 2 Bez.");
        }
        else
          indexFields["Kost 2 Bez."] = SysBuMain.KOST_2_BEZ_;


        if (SysBuMain.KOSTMENGE == null)
        {
          indexFields.Remove("Kost Wert");
        }
        else
          indexFields["Kost Wert"] = SysBuMain.KOSTMENGE;

        if (SysBuMain.BELEGFELD2 == null)
        {
          indexFields.Remove("Belegfeld 2");
          indexFields.Remove("Beleg/2");
        }
        else
        {
          indexFields["Belegfeld 2"] = SysBuMain.BELEGFELD2;
          indexFields["Beleg/2"] = SysBuMain.BELEGFELD2;
        }


        indexFields["MWST"] = SysBuMain.MWST.ToString("F01", ci);
        // MWST_INT is the rate times ten with the fraction cut off. For example, 19.0 gives "190",
        // 7.0 gives "70", and 16.5 gives "165".
        indexFields["MWST_INT"] = ((int)Math.Truncate(SysBuMain.MWST * 10)).ToString();
        indexFields["Belegart"] = SysBuMain.BELEGART.ToString();

        if (SysBuMain.SL_BU == null)
          indexFields.Remove("BU");
        else
          indexFields["BU"] = SysBuMain.SL_BU;

        indexFields["SA"] = SysBuMain.SA.ToString();
        indexFields["BKZ"] = SysBuMain.BKZ.ToString();

        if (SysBuMain.EING_DATUM == null)
        {
          indexFields.Remove("Eing.Datum");
        }
        else
          indexFields["Eing.Datum"] = SysBuMain.EING_DATUM.Value.ToString("yyyy-MM-dd");

        indexFields["Mw1"] = SysBuMain.MW1.ToString();
        indexFields["MwSt-Betrag 1"] = SysBuMain.MWST_BETRAG_1.ToString("F02", ci);

        indexFields["Mw2"] = SysBuMain.MW2.ToString();
        indexFields["MwSt-Betrag 2"] = SysBuMain.MWST_BETRAG_2.ToString("F02", ci);

        if (SysBuMain.KST == null)
        {
          indexFields.Remove("KST");
        }
        else
        {
          indexFields["KST"] = SysBuMain.KST;
        }

        if (SysBuMain.KTR == null)
        {
          indexFields.Remove("KTR");
        }
        else
        {
          indexFields["KTR"] = SysBuMain.KTR;
        }

        indexFields["ZKZ"] = SysBuMain.ZKZ.ToString();
        indexFields["N-T"] = SysBuMain.N_T.ToString();
        indexFields["Sk-%"] = SysBuMain.SK_PERCENT.ToString("F02", ci);
        indexFields["Skontoabzug"] = SysBuMain.SK_SKONTOABZUG.ToString("F02", ci);
        indexFields["SK_T"] = SysBuMain.SK_T.ToString();
        indexFields["RA"] = SysBuMain.RA.ToString();

        if (SysBuMain.BLZ == null)
          indexFields.Remove("BLZ");
        else
          indexFields["BLZ"] = SysBuMain.BLZ;

        if (SysBuMain.BANKKONTO == null)
          indexFields.Remove("Bankkonto");
        else
          indexFields["Bankkonto"] = SysBuMain.BANKKONTO;

        if (SysBuMain.VERWENDUNGSZWECK == null)
          indexFields.Remove("Verwendungszweck");
        else
          indexFields["Verwendungszweck"] = SysBuMain.VERWENDUNGSZWECK;

        if (SysBuMain.SK_FRIST == null)
          indexFields.Remove("Sk-Frist");
        else
          indexFields["Sk-Frist"] = SysBuMain.SK_FRIST.Value.ToString("yyyy-MM-dd");

        if (SysBuMain.AUFTR_NR_ == null)
          indexFields.Remove("Auftr.Nr.");
        else
          indexFields["Auftr.Nr."] = SysBuMain.AUFTR_NR_;

        if (SysBuMain.SYS_STRING_01 == null)
          indexFields.Remove("SYS_STRING_01");
        else
          indexFields["SYS_STRING_01"] = SysBuMain.SYS_STRING_01;

        if (SysBuMain.SYS_STRING_02 == null)
          indexFields.Remove("SYS_STRING_02");
        else
          indexFields["SYS_STRING_02"] = SysBuMain.SYS_STRING_02;

        if (SysBuMain.SYS_STRING_03 == null)
          indexFields.Remove("SYS_STRING_03");
        else
          indexFields["SYS_STRING_03"] = SysBuMain.SYS_STRING_03;

        if (SysBuMain.SYS_STRING_04 == null)
          indexFields.Remove("SYS_STRING_04");
        else
          indexFields["SYS_STRING_04"] = SysBuMain.SYS_STRING_04;

        if (SysBuMain.SYS_STRING_05 == null)
          indexFields.Remove("SYS_STRING_05");
        else
          indexFields["SYS_STRING_05"] = SysBuMain.SYS_STRING_05;

        if (SysBuMain.SYS_STRING_06 == null)
          indexFields.Remove("SYS_STRING_06");
        else
          indexFields["SYS_STRING_06"] = SysBuMain.SYS_STRING_06;

        if (SysBuMain.SYS_STRING_07 == null)
          indexFields.Remove("SYS_STRING_07");
        else
          indexFields["SYS_STRING_07"] = SysBuMain.SYS_STRING_07;

        if (SysBuMain.SYS_STRING_08 == null)
          indexFields.Remove("SYS_STRING_08");
        else
          indexFields["SYS_STRING_08"] = SysBuMain.SYS_STRING_08;

        if (SysBuMain.SYS_STRING_09 == null)
          indexFields.Remove("SYS_STRING_09");
        else
          indexFields["SYS_STRING_09"] = SysBuMain.SYS_STRING_09;

        if (SysBuMain.SYS_STRING_10 == null)
          indexFields.Remove("SYS_STRING_10");
        else
          indexFields["SYS_STRING_10"] = SysBuMain.SYS_STRING_10;

        if (SysBuMain.SYS_DATUM_01 == null)
          indexFields.Remove("SYS_DATUM_01");
        else
          indexFields["SYS_DATUM_01"] = SysBuMain.SYS_DATUM_01.Value.ToString("yyyy-MM-dd");

        if (SysBuMain.SYS_DATUM_02 == null)
          indexFields.Remove("SYS_DATUM_02");
        else
          indexFields["SYS_DATUM_02"] = SysBuMain.SYS_DATUM_02.Value.ToString("yyyy-MM-dd");

        if (SysBuMain.SYS_DATUM_03 == null)
          indexFields.Remove("SYS_DATUM_03");
        else
          indexFields["SYS_DATUM_03"] = SysBuMain.SYS_DATUM_03.Value.ToString("yyyy-MM-dd");

        if (SysBuMain.SYS_DATUM_04 == null)
          indexFields.Remove("SYS_DATUM_04");
        else
          indexFields["SYS_DATUM_04"] = SysBuMain.SYS_DATUM_04.Value.ToString("yyyy-MM-dd");

        if (SysBuMain.SYS_DATUM_05 == null)
          indexFields.Remove("SYS_DATUM_05");
        else
          indexFields["SYS_DATUM_05"] = SysBuMain.SYS_DATUM_05.Value.ToString("yyyy-MM-dd");

        if (SysBuMain.LEISTUNGSDATUM == null)
          indexFields.Remove("Leistungsdatum");
        else
          indexFields["Leistungsdatum"] = SysBuMain.LEISTUNGSDATUM.Value.ToString("yyyy-MM-dd");
      }
    }

    /// <summary>
    /// Uses reflection over the public properties of SysBuMainInfoBase. A property is copied only
    /// when it has a mapping and the mapped DocIndex field is absent, so existing fields are never
    /// overwritten. Only string, int, double and DateTime? properties are handled; properties of
    /// other types are not copied in this loop.
    /// </summary>
    public static void CompleteIndexFromSys_BU_Main(SysBuMainInfoBase SysBuMain, Dictionary<string, string> indexFields, CultureInfo ci, FIBU fibu, Dictionary<string, string> dicIndexDBColZuordnungMain, Dictionary<string, string> dicDBColIndexZuordnungMain)
    {
      var infoBase = typeof(SysBuMainInfoBase).GetProperties().ToList();

      if (SysBuMain != null)
      {
        foreach (PropertyInfo p in infoBase)
        {
          string propName = p.Name;

          //Prüfe, ob eine Zuordnung existiert und das Indexfeld noch fehlt
          if (dicDBColIndexZuordnungMain.ContainsKey(propName)
            && !indexFields.ContainsKey(dicDBColIndexZuordnungMain[propName]))
          {
            object obj = p.GetValue(SysBuMain);
            if (obj != null)
            {
              if (p.PropertyType == typeof(string))
              {
                string val = (string)obj;
                if (!string.IsNullOrEmpty(val))
                {
                  indexFields[dicDBColIndexZuordnungMain[propName]] = val;
                }
              }
              else
              if (p.PropertyType == typeof(int))
              {
                int val = (int)obj;
                // Only positive ints count as set. UKNR is the one exception: any value other than
                // -1 is copied too, so a UKNR of 0 is written.
                if (val > 0)
                  indexFields[dicDBColIndexZuordnungMain[propName]] = val.ToString();
                else
                if (propName == "UKNR" && val != -1)
                  indexFields[dicDBColIndexZuordnungMain[propName]] = val.ToString();
              }
              else
              if (p.PropertyType == typeof(double))
              {
                double val = (double)obj;
                if (val != 0)
                  indexFields[dicDBColIndexZuordnungMain[propName]] = val.ToString("F02");
              }
              else
              if (p.PropertyType == typeof(DateTime?))
              {
                DateTime? val = (DateTime?)obj;
                // The 1900-01-01 placeholder written by the sync counts as no date and is not
                // copied.
                if (val!=null && val.HasValue &&val.Value != new DateTime(1900, 1, 1))
                  indexFields[dicDBColIndexZuordnungMain[propName]] = val.Value.ToString("yyyy-MM-dd");
              }
            }
          }
        }

        // For the fibu kind tested here, Gegenkonto and Konto are also added under these literal
        // names when absent, even with the -1 value meaning unset.
        if (fibu == FIBU.DATEV)
        {
          if (!indexFields.ContainsKey("Gegenkonto"))
            indexFields.Add("Gegenkonto", SysBuMain.GKONTO.ToString());

          if (!indexFields.ContainsKey("Konto"))
            indexFields.Add("Konto", SysBuMain.KONTO.ToString());
        }
      }
    }


    /// <summary>
    /// Subtracts the unprocessed splits (BUCHFLAG.UNVERARBEITET) from the main total: BRUTTO in
    /// general, NETTO for the fibu kind tested here. For example, a main BRUTTO of 119.00 with
    /// unprocessed splits of 100.00 and 19.00 gives 0. Processed splits are not counted.
    /// </summary>
    public static double GetRestBrutto(SysBuMainIndex sysBuMain, UDDocSplitCollection splitCol, FIBU fibu)
    {
      double restBrutto = 0;
      double dSum = 0;
      if (fibu != FIBU.DATEV)
      {
        foreach (var p in splitCol.GetInfoData())
        {
          if (p.BUCHFLAG == BUCHFLAG.UNVERARBEITET)
            dSum += p.BRUTTO;
        }
        restBrutto = sysBuMain.GetInfoData().BRUTTO - dSum;
      }
      else
      {
        foreach (var p in splitCol.GetInfoData())
          if (p.BUCHFLAG == BUCHFLAG.UNVERARBEITET)
            dSum += p.NETTO;
        restBrutto = sysBuMain.GetInfoData().NETTO - dSum;
      }
      return restBrutto;
    }

    /// <summary>
    /// Loads the heft's document data and the "UDPFLICHT_" required-field settings on a short-lived
    /// connection, then passes them to the overload below, which opens its own connection.
    /// </summary>
    public static int PruefePflichtfelderUD(string sHeftId, CBaseSystemContext baseSystemContext, int nMandantNr, int nKanzleiNr, int nBetriebNr, out DocState outDocstate)
    {
      CDocumentData heftung = null;
      CUDFeldContext pflichtfelder = null;
      using (OdbcConnection conn = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
      {
        conn.Open();
        heftung = UAManagement.Capture.Document.GetDocumentData(sHeftId, conn);
        if (pflichtfelder == null)
          pflichtfelder = new CUDFeldContext("UDPFLICHT_", nMandantNr, nKanzleiNr, baseSystemContext, conn);
      }
      return PruefePflichtfelderUD(heftung, baseSystemContext, pflichtfelder, nMandantNr, nKanzleiNr, nBetriebNr, out outDocstate);
    }

    /// <summary>
    /// Return codes: -1 when data is null or DocIndex has no fields, -2 when pages are required but
    /// not all have text, -3 when an account lookup fails (outDocstate null), and 1 otherwise, with
    /// the signal light and SEPA state in outDocstate. The connection is disposed in finally on
    /// every path.
    /// </summary>
    public static int PruefePflichtfelderUD(CDocumentData data, CBaseSystemContext baseSystemContext, CUDFeldContext pflichtFelder, int nMandantNr, int nKanzleiNr, int nBetriebNr, out DocState outDocstate)
    {
      outDocstate = null;
      bool bAllPagesOcr, bGotPages;
      OdbcConnection conn = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
      
      try
      {
        conn.Open();
        if (data == null)
          return -1;

        string sHeftId = data.ID;

        // The return value (at least one page exists and no page lacks an ART 1 entry) goes into
        // bGotPages. The out value (the page query returned at least one row) goes into
        // bAllPagesOcr.
        bGotPages = HasAllPagesOcr(sHeftId, conn, out bAllPagesOcr);

        Dictionary<string, string> mandatoryValues = pflichtFelder.GetPublicDicEnabledItems();
        Dictionary<string, string> setValues = new Dictionary<string, string>();
        Dictionary<string, string> dirtyValues = new Dictionary<string, string>();
        dirtyValues.Clear();
        setValues.Clear();

        // Loads only the order, goods-receipt, extern, sys-doc, main and split indexes, which is
        // what the checks below read. The Load result is not checked.
        CapIndexCollection idx = new CapIndexCollection(baseSystemContext, sHeftId,
         false, //allIdx
         true, //withBuWkIdx
         false, //withZugferdIdx
         true, //withWareneingangIndex
         true, //withExternIdx
         true, //withSysDocIdx
         true, //withMainIndex
         true, //withSplitIndex
         false, false, false, false, false, false);

        idx.Load();
        var dicIdxFileds = idx.DocIndex.GetInfoData();

        DocState docstate = DocState.GetFromCDocumentData(data);
        if (pflichtFelder.WITH_PAGES && !bAllPagesOcr)
        {
          docstate.SignalLightState = ThumbSLightState.RED;
          outDocstate = docstate;
          return -2;
        }
        var indexValues = GetDictionary(dicIdxFileds);

        //WE_CHECKED validieren: wenn nicht OK, Bruttobetrag mit den verknüpften Wareneingängen abgleichen
        if (indexValues.ContainsKey("WE_CHECKED") && indexValues["WE_CHECKED"] != "OK" || !indexValues.ContainsKey("WE_CHECKED"))
        {
          if (mandatoryValues.ContainsKey("WE_CHECKED"))
          {
            double dPosSum = 0;
            dPosSum = BuWk.GetTotalPriceOfLinkedWeByHeftID(sHeftId, conn);
            // The check passes within 0.02. For example, BRUTTO -119.00 against linked receipts of
            // 119.01 gives "OK", while 118.90 blanks the field. The new value goes only into
            // DocIndex in memory; this method does not save it.
            double dDiff = Math.Abs(idx.FibuMainIndex.Data.BRUTTO) - dPosSum;
            if (Math.Abs(dDiff) > 0.02)
            {
              idx.DocIndex.SetIndexField("WE_CHECKED", "");
              indexValues["WE_CHECKED"] = "";
            }
            else
            {
              idx.DocIndex.SetIndexField("WE_CHECKED", "OK");
              indexValues["WE_CHECKED"] = "OK";
            }
          }
        }


        //Check-Sonderschalter für Kassenbelege ind DATEV
        bool bKassenBelege = false;
        string sBelegfeld1 = "Text";
        // When this mandant preference is on and IsKassenNummer reports true for either account,
        // "Belegfeld 1" stops being required and "Text" becomes required. If either lookup returns
        // an error, the method gives -3 at once.
        var getBoolRes = MandPref.GetPrefKeyBoolValueByMandant(conn, "DTV_XML_ONLINE_PF_ON", nMandantNr, nKanzleiNr, false);
        if (getBoolRes)
        {
          BoolResult resKonto1 = SachKonto.IsKassenNummer(idx.FibuMainIndex.Data.GKONTO, nMandantNr, nKanzleiNr, (int)baseSystemContext.ConContext.Fibu, nBetriebNr, baseSystemContext.ConContext.ConnStrUD);
          BoolResult resKonto2 = SachKonto.IsKassenNummer(idx.FibuMainIndex.Data.KONTO, nMandantNr, nKanzleiNr, (int)baseSystemContext.ConContext.Fibu, nBetriebNr, baseSystemContext.ConContext.ConnStrUD);
          if (resKonto1.Error == null && resKonto2.Error == null)
          {
            if (resKonto1.Result || resKonto2.Result)
            {
              bKassenBelege = true;
              mandatoryValues.Remove("Belegfeld 1");
              if (!mandatoryValues.ContainsKey(sBelegfeld1))
                mandatoryValues.Add(sBelegfeld1, "UDPFLICHT_" + "TEXT");
            }
          }
          else
          {
            outDocstate = null;
            return -3;
          }
        }

        bool bRemovedKost1 = false, bRemovedKost2 = false, bRemovedKostWert = false, bRemovedTextSplitt = false, bRemovedKST = false, bRemovedKTR = false;

        SplitInfo[] fibuSplitCol = idx.FibuSplitIndex.GetInfoData();
        bool bHasSplits = (fibuSplitCol != null && fibuSplitCol.Length > 0);

        // Double.MinValue is only a placeholder. It is read only when splits exist, and by then
        // GetRestBrutto has replaced it.
        double dRestBrutto = Double.MinValue;

        // With splits present, the BU and Gegenkonto header fields are no longer required. Umsatz
        // is also dropped when the splits use up the main amount within 0.02. The cost fields are
        // dropped here, and the flags record them so that every split is checked for them later.
        if (bHasSplits)
        {
          //wenn restBrutto 0 ist sind die Splits einheitlich und keine Kostenstellendtails müssen angegeben werden
          mandatoryValues.Remove("BU");
          mandatoryValues.Remove("Gegenkonto");
          dRestBrutto = GetRestBrutto(idx.FibuMainIndex, idx.FibuSplitIndex, baseSystemContext.ConContext.Fibu);
          if (Math.Abs(dRestBrutto) < 0.02)
            mandatoryValues.Remove("Umsatz");

          if (mandatoryValues.ContainsKey("Kost 1"))
          {
            bRemovedKost1 = true;
            mandatoryValues.Remove("Kost 1");
          }
          if (mandatoryValues.ContainsKey("Kost 2"))
          {
            bRemovedKost2 = true;
            mandatoryValues.Remove("Kost 2");
          }
          if (mandatoryValues.ContainsKey("Kost Wert"))
          {
            bRemovedKostWert = true;
            mandatoryValues.Remove("Kost Wert");
          }
          if (bKassenBelege && mandatoryValues.ContainsKey("Text"))
          {
            bRemovedTextSplitt = true;
            mandatoryValues.Remove("Text");
          }
          if (baseSystemContext.ConContext.Fibu == FIBU.DATEV)
          {
            if (mandatoryValues.ContainsKey("KST"))
            {
              bRemovedKST = true;
              mandatoryValues.Remove("KST");
            }
            if (mandatoryValues.ContainsKey("KTR"))
            {
              bRemovedKTR = true;
              mandatoryValues.Remove("KTR");
            }
          }
        }

        if (indexValues.Count == 0)
        {
          docstate.SignalLightState = ThumbSLightState.RED;
          outDocstate = docstate;
          return -1;
        }


        //alle MandValues durchgehen, die in den indexValues vorhanden sind und nicht 0 / null sind
        //als gesetzt ansehen
        foreach (var item in mandatoryValues)
        {
          if (indexValues.ContainsKey(item.Key))
          {
            if (!string.IsNullOrEmpty(indexValues[item.Key]))
              setValues.Add(item.Key, indexValues[item.Key]);
          }
        }


        //alle indexValues durchgehen......
        foreach (var item in indexValues)
        {
          if (item.Key.Equals("UID_DOC") || item.Key.Equals("UID_THIS"))
            continue;

          if (item.Key.Equals("INIDATEI"))
            continue;

          if (item.Key.Equals("LIEFDATUM"))
            continue;

          if (item.Key.Equals("SH"))
            continue;

          if (item.Key == "WKZ" || item.Key == "Währung")
            continue;

          if (item.Key == "IBAN")
            continue;

          if (!string.IsNullOrEmpty(item.Value))
            dirtyValues.Add(item.Key, item.Value);
        }

        bool bMatch = true;

        if (bHasSplits)
        {
          // Splits must use up the main amount within 0.02. With the preference on and a main
          // BRUTTO of 0, the system parameter read below must be at least 6. In that case each
          // split must then have a non-zero BRUTTO.
          if (Math.Abs(dRestBrutto) > 0.02)
            bMatch = false;

          bool bMatchZerlegung = false;
          if (bMatch && getBoolRes)
          {
            //bei Zerlegung muss HeftungBetrag oder Brutto ungleich Null sein
            if (idx.FibuMainIndex.Data.BRUTTO == 0)
            {
              int nDatevExtVersion = CBaseContext.LoadSysPara("DATEV_UO_Version", 6, conn);
              if (nDatevExtVersion < 6)
              {
                bMatch = false;
              }
              else
                bMatchZerlegung = true;
            }
          }

          // One loop checks every moved field: the first split missing a required value makes
          // bMatch false and ends the loop.
          if (bMatch && (bRemovedKost1 || bRemovedKost2 || bRemovedKostWert || bRemovedTextSplitt || bRemovedKST || bRemovedKTR || bMatchZerlegung))
          {
            foreach (var split in fibuSplitCol)
            {
              if (bMatchZerlegung && split.BRUTTO == 0)
              {
                bMatch = false;
                break;
              }
              if (bRemovedKost1 && string.IsNullOrEmpty(split.KOST1))
              {
                bMatch = false;
                break;
              }
              if (bRemovedKost2 && string.IsNullOrEmpty(split.KOST2))
              {
                bMatch = false;
                break;
              }
              if (bRemovedKostWert && string.IsNullOrEmpty(split.KOSTMENGE))
              {
                bMatch = false;
                break;
              }
              if (bRemovedTextSplitt && string.IsNullOrEmpty(split.BUTEXT))
              {
                bMatch = false;
                break;
              }
              if (bRemovedKST && string.IsNullOrEmpty(split.KST))
              {
                bMatch = false;
                break;
              }
              if (bRemovedKTR && string.IsNullOrEmpty(split.KTR))
              {
                bMatch = false;
                break;
              }
            }
          }
        }

        // Example: with five required fields, all five set and split rest 0.00, the result is
        // GREEN. With three of five set, it is YELLOW when bGotPages holds and RED otherwise. With
        // nothing filled at all, it is RED.
        if (mandatoryValues.Count == setValues.Count && bMatch)
        {
          //vollständig = grün
          docstate.SignalLightState = ThumbSLightState.GREEN;
        }
        else if (setValues.Count == 0 && dirtyValues.Count == 0)
        {
          //nichts ausgefüllt = rot
          docstate.SignalLightState = ThumbSLightState.RED;
        }
        else
        {
          //wenn alle Seiten per OCR oder manuelle Eingabe belegt sind, dann gelb, sonst rot
          if (bGotPages)
          {
            docstate.SignalLightState = ThumbSLightState.YELLOW;
          }
          else
          {
            docstate.SignalLightState = ThumbSLightState.RED;
          }
        }

        // EXPORTED and NO_SEPA_ALLOWED are final. Any other state is recomputed each time, so an
        // earlier EXPORT_READY drops back to POSSIBLE when one of the eight fields is missing or
        // blank.
        if (docstate.SepaState != SEPA_State.EXPORTED && docstate.SepaState != SEPA_State.NO_SEPA_ALLOWED)
        {
          if (indexValues.ContainsKey("Zahler Kontoname") &&
              indexValues.ContainsKey("Zahler IBAN") &&
              indexValues.ContainsKey("Zahler BIC") &&
              indexValues.ContainsKey("Verwendungszweck") &&
              indexValues.ContainsKey("Empf. Name") &&
              indexValues.ContainsKey("Empf. IBAN") &&
              indexValues.ContainsKey("Empf. BIC") &&
              indexValues.ContainsKey("Zahlungsbetrag"))
          {
            if (!string.IsNullOrWhiteSpace(indexValues["Zahler Kontoname"]) &&
                !string.IsNullOrWhiteSpace(indexValues["Zahler IBAN"]) &&
                !string.IsNullOrWhiteSpace(indexValues["Zahler BIC"]) &&
                !string.IsNullOrWhiteSpace(indexValues["Verwendungszweck"]) &&
                !string.IsNullOrWhiteSpace(indexValues["Empf. Name"]) &&
                !string.IsNullOrWhiteSpace(indexValues["Empf. IBAN"]) &&
                !string.IsNullOrWhiteSpace(indexValues["Empf. BIC"]) &&
                !string.IsNullOrWhiteSpace(indexValues["Zahlungsbetrag"]))
            {
              docstate.SepaState = SEPA_State.EXPORT_READY;
            }
            else
            {
              docstate.SepaState = SEPA_State.POSSIBLE;
            }
          }
          else
          {
            docstate.SepaState = SEPA_State.POSSIBLE;
          }
        }

        outDocstate = docstate;
      }
      finally
      {
        if (conn != null)
          conn.Dispose();
      }
      return 1;
    }

    /// <summary>
    /// Returns true only when the heft has at least one page and every page has an ART 1 row in
    /// SYS_DMS_DOC. A heft without pages gives false, with the out flag also false.
    /// </summary>
    private static bool HasAllPagesOcr(string sHeftId, OdbcConnection con, out bool bMin1PageDocExist)
    {
      bMin1PageDocExist = false;
      bool bCounterIsBigerZero = false;

      using (OdbcCommand cmd = new OdbcCommand(@"select * from SYS_DMS_DOC right join  SYS_DMS_PAGES on SYS_DMS_PAGES.SYS_ID= SYS_DMS_DOC.PAGE_ID
where SYS_DMS_PAGES.HEFT_ID = ?", con))
      {
        cmd.Parameters.AddWithValue("", sHeftId);
        using (var dr = cmd.ExecuteReader())
        {
          // The right join keeps pages that have no doc row, so any page of the heft makes this
          // true.
          bMin1PageDocExist = dr.Read(); //mindestens ein Page-Doc muss existieren
        }

        if (bMin1PageDocExist)
        {
          // ODBC parameters are positional, so the old value is removed and the heft id is added
          // again for the second query.
          cmd.Parameters.Clear();
          cmd.CommandText =  @"select SYS_DMS_PAGES.SYS_ID as NO_TEXT_COUNT from SYS_DMS_PAGES 
                                     LEFT JOIN SYS_DMS_DOC ON SYS_DMS_PAGES.SYS_ID = SYS_DMS_DOC.PAGE_ID and SYS_DMS_DOC.ART = 1
                                    WHERE SYS_DMS_PAGES.HEFT_ID = ? and SYS_DMS_DOC.ART is null";
          cmd.Parameters.AddWithValue("", sHeftId);
          using (var dr = cmd.ExecuteReader())
          {
            // The left join with "ART is null" lists pages that lack an ART 1 row. Getting no rows
            // is the success case.
            if (!dr.Read()) //mit diesem select dürfen eigentlich keine Ergebnisse exisiteren
              bCounterIsBigerZero = true;
          }
        }
      }
      return bCounterIsBigerZero;
    }

    public static int PruefePflichtfelderUC(string sHeftId, CBaseSystemContext baseSystemContext, out ThumbSLightState sinalLightState)
    {
      // The sixth flag is withSysDocIdx, so only DocIndex is created, which is all the
      // folder-field check reads. A failed load gives NONE and 0.
      CapIndexCollection capIndex = new CapIndexCollection(baseSystemContext, sHeftId, false, false, false, false, false, true);
      if (!capIndex.Load())
      {
        sinalLightState = ThumbSLightState.NONE;
        return 0;
      }
      return PruefePflichtfelderUC(capIndex, baseSystemContext, out sinalLightState);
    }

    public static int PruefePflichtfelderUC(string sHeftId, CBaseSystemContext baseSystemContext, out DocState outDocstate)
    {
      // Same as the overload above, but a failed load returns a fresh DocState set to NONE.
      CapIndexCollection capIndex = new CapIndexCollection(baseSystemContext, sHeftId, false, false, false, false, false, true);
      if (!capIndex.Load())
      {
        outDocstate = new DocState();
        outDocstate.SignalLightState = ThumbSLightState.NONE;
        return 0;
      }
      return PruefePflichtfelderUC(capIndex, baseSystemContext, out outDocstate);
    }

    /// <summary>
    /// Runs the DocState overload and passes on only its signal light.
    /// </summary>
    public static int PruefePflichtfelderUC(CapIndexCollection capIndex, CBaseSystemContext baseSystemContext, out ThumbSLightState sinalLightState)
    {
      sinalLightState = ThumbSLightState.NONE;
      int nRes;
      DocState docState;
      nRes = PruefePflichtfelderUC(capIndex, baseSystemContext, out docState);
      sinalLightState = docState.SignalLightState;
      return nRes;
    }

    /// <summary>
    /// When a folder name is set, each field that folder marks as required must be filled: date
    /// types need a date that parses and is not 1900-01-01, and other types need non-empty text.
    /// The first miss gives YELLOW, and all filled gives GREEN. Without a folder, the page test
    /// decides between YELLOW and RED. Any exception gives NONE and 0.
    /// </summary>
    public static int PruefePflichtfelderUC(CapIndexCollection capIndex, CBaseSystemContext baseSystemContext, out DocState outDocstate)
    {
      string sHeftId = capIndex.DocUID;
      int nres = 1;
      outDocstate = new DocState();
      DocState docstate = null;
      try
      {
        string conStrUD = baseSystemContext.ConContext.ConnStrUD;
        using (OdbcConnection conn = new OdbcConnection(conStrUD))
        {
          conn.Open();
          string folderName = capIndex.DocIndex.FolderNameIntern;
          CDocumentData heftung = Document.GetDocumentData(sHeftId, conn);
          docstate = DocState.GetFromCDocumentData(heftung);
          if (!string.IsNullOrEmpty(folderName))
          {
            List<Feldbeschreibung> folderFieldsDescr = UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.GetFildsDescriptionListSorted(folderName, conStrUD);
            bool bAllMandatoryFilled = true;
            foreach (Feldbeschreibung fbt in folderFieldsDescr)
            {
              if (fbt.bPflichtFeld)
              {
                string strVal = capIndex.DocIndex.GetIndexField(fbt.ExternName);
                #region ISDataType / strVal fill check
                if (fbt.Art == ARO_DataType.Ext_Typ_Datum || fbt.Art == ARO_DataType.Ext_Typ_DatumZeit || fbt.Art == ARO_DataType.Ext_Typ_UFormDatum)
                {
                  DateTime dtEmtpty = new DateTime(1900, 1, 1);
                  DateTime dt;
                  if (DateTime.TryParse(strVal, out dt))
                  {
                    if (dt == dtEmtpty)
                    {
                      bAllMandatoryFilled = false;
                      break;
                    }
                  }
                  else
                  {
                    bAllMandatoryFilled = false;
                    break;
                  }
                }
                else
                {
                  if (string.IsNullOrEmpty(strVal))
                  {
                    bAllMandatoryFilled = false;
                    break;
                  }
                }
                #endregion
              }
            }
            if (bAllMandatoryFilled)
            {
              docstate.SignalLightState = ThumbSLightState.GREEN; ;
            }
            else
            {
              docstate.SignalLightState = ThumbSLightState.YELLOW;
            }
          }
          else //kein Ordner
          {
            bool bMin1PageDocExist;
            bool bAllPagesOcr =  HasAllPagesOcr(sHeftId, conn, out bMin1PageDocExist);
            if (bAllPagesOcr)
            {
              docstate.SignalLightState = ThumbSLightState.YELLOW;
            }
            else
            {
              docstate.SignalLightState = ThumbSLightState.RED;
            }
          }
        }

      }
      catch (Exception)
      {
        // If the exception came before the state was read from the document, the fresh DocState
        // made at the start is returned instead.
        if (docstate == null)
          docstate = outDocstate;
        docstate.SignalLightState = ThumbSLightState.NONE;
        nres = 0;
      }
      outDocstate = docstate;
      return nres;
    }

    /// <summary>
    /// Opens con when it is not open and leaves it open. Returns the WERT of the first SYS_ARO row
    /// for the heft, or "" when there is none.
    /// </summary>
    public static string GetZielARO(string sHeftId, OdbcConnection con)
    {
      if (con.State != System.Data.ConnectionState.Open)
        con.Open();

      string sql = "select WERT from SYS_INDEX where NAME = ? and HEFT_ID = ?";
      using (OdbcCommand cmd = new OdbcCommand(sql, con))
      {
        cmd.Parameters.AddWithValue("", "SYS_ARO");
        cmd.Parameters.AddWithValue("", sHeftId);
        using (OdbcDataReader dr = cmd.ExecuteReader())
        {
          if (dr.Read())
          {
            return dr["WERT"].ToString();
          }
          return "";
        }
      }
    }

    /*********************************************************************/
    public static bool CreateAufteilungsText(StreamWriter sw, CapIndexCollection idx, bool bAdata, int nHeftungAllData,
        FIBU fibu, FieldInputMaskConfig staticCustomMaskConf) // ************** Aufteilung written to File
    {
      string headerRow1 = "      WKZ      | S/H  |   G-Konto   |    Beleg 1    |  Kost 1   |  Kost Wert   |      Steuersatz      |  Text  ";
      string headerRow2 = "     Umsatz    |  BU  |    Konto    |    Beleg 2    |  Kost 2   |    Datum     |       U.St.Id        |        ";
      string sl = "     Umsatz    |  SL  |    Konto    |    Beleg 2    |  Kost 2   |    Datum     |       U.St.Id        |        ";
      string headerRow12 = "      WKZ      | S/H  |   G-Konto   |    Beleg 1    |  Kost 1   |  Kostenart   |      Steuersatz      |  Text  ";
      string headerRow22 = "     Umsatz    |  SL  |    Konto    |    Beleg 2    |  Kost 2   |    Datum     |       U.St.Id        |        ";
      string dashline = "-----------------------------------------------------------------------------------------------------------------------------------";
      string binestrich = "===================================================================================================================================";


      CultureInfo ci = new CultureInfo("de-DE");

      //Anpassung der MaskRows 1+2 auf die gerade aktuelle Konfiguration
      if (staticCustomMaskConf != null && staticCustomMaskConf.Fields.Length > 0)
      {
        BuildCustomMaskHeaderRows(staticCustomMaskConf, out headerRow1, out headerRow2);
      }

      bool bRes = true;
      if (nHeftungAllData == 1 || nHeftungAllData == 0)
      {
        char[] s14 = new char[150];
        char[] kst = new char[150];
        bool bIsDatevWithNettoBuchungen = false;
        switch (fibu)
        {
          case FIBU.DATEV:
            bRes = CreateAufteilungsTextAadata(idx, sw, ci);
            bIsDatevWithNettoBuchungen = true;
            break;
          case FIBU.NUX:
            sw.WriteLine(binestrich);
            sw.WriteLine();
            sw.WriteLine(headerRow12);
            sw.WriteLine();
            sw.WriteLine(headerRow22);
            sw.WriteLine();
            break;
          case FIBU.RM:
            sw.WriteLine(binestrich);
            sw.WriteLine();
            sw.WriteLine(headerRow1);
            sw.WriteLine();
            sw.WriteLine(sl);
            sw.WriteLine();
            break;
          case FIBU.PCO:
          case FIBU.AMADEI:
          case FIBU.SAGE:
          case FIBU.WINFIBU:
            sw.WriteLine(binestrich);
            sw.WriteLine();
            sw.WriteLine(headerRow1);
            sw.WriteLine();
            sw.WriteLine(headerRow2);
            sw.WriteLine();
            break;
        }
        if (bIsDatevWithNettoBuchungen == false)
        {
          sw.WriteLine(binestrich);
          sw.WriteLine();
          foreach (var p in idx.FibuSplitIndex.GetRows())
          {
            string betr = string.Empty;
            string s = string.Empty;
            string s2 = string.Empty;
            string s3 = string.Empty;
            // The sign rule flips between the two modes. For example, NETTO -50 with bAdata gives
            // "S", while BRUTTO -50 without it gives "H". The amount is written without a sign.
            if (bAdata)
            {
              betr = System.Math.Abs(p.NETTO).ToString("F02", ci);
              s2 = p.KST;
              s3 = p.KTR;
              if (p.NETTO < 0)
                s = "S";
              else
                s = "H";
            }
            else
            {
              betr = System.Math.Abs(p.BRUTTO).ToString("F02", ci);
              s2 = p.KOST1;
              s3 = p.KOST2;
              if (p.BRUTTO < 0)
                s = "H";
              else
                s = "S";
            }

            // In bAdata mode an empty SL_BU becomes "00". This changes the split object, not just
            // the printed text.
            if (bAdata)
            {
              if (p.SL_BU.Length == 0)
                p.SL_BU = "00";
            }

            int len;

            // Both 150-character lines are reset to spaces for each split, so text from the
            // previous row cannot show through.
            for (int i = 0; i < s14.Length; i++) s14[i] = (char)32;
            for (int i = 0; i < kst.Length; i++) kst[i] = (char)32;

            #region zeilen 1+2

            // Centers the value in the first 15 columns starting at (15 - len) / 2. For example,
            // "EUR" starts at 6 and "1234,50" at 4.
            len = idx.FibuMainIndex.Data.WKZ.Length;
            idx.FibuMainIndex.Data.WKZ.CopyTo(0, s14, (15 - len) / 2, len);

            len = betr.Length;
            betr.CopyTo(0, kst, (15 - len) / 2, len);

            len = s.Length;
            s.CopyTo(0, s14, 18, len);

            len = p.SL_BU.Length;
            p.SL_BU.CopyTo(0, kst, 18, len);

            // A UKNR of 0 or more is printed after the Gegenkonto with a dot. For example, 4711
            // and 2 give "4711.2".
            if (p.UKNR < 0)
            {
              len = p.GKONTO.ToString().Length;
              p.GKONTO.ToString().CopyTo(0, s14, 24, len);
            }
            else
            {
              string dGkntKonto = p.GKONTO.ToString() + "." + p.UKNR.ToString();
              len = dGkntKonto.Length;
              dGkntKonto.ToString().CopyTo(0, s14, 24, len);
            }

            len = idx.FibuMainIndex.Data.KONTO.ToString().Length;
            // Substring(Math.Min(40, 0), ...) is Substring(0, ...), so each value is cut to at
            // most 40 characters. The last column starts at 104, so 104 + 40 = 144 still fits in
            // the 150 characters.
            idx.FibuMainIndex.Data.KONTO.ToString().Substring(Math.Min(40, 0), Math.Min(40, len)).CopyTo(0, kst, 24, Math.Min(40, len));

            len = idx.FibuMainIndex.Data.BELEGFELD1.ToString().Length;
            idx.FibuMainIndex.Data.BELEGFELD1.ToString().Substring(Math.Min(40, 0), Math.Min(40, len)).CopyTo(0, s14, 38, Math.Min(40, len));

            len = p.BELEGFELD2.ToString().Length;
            p.BELEGFELD2.ToString().Substring(Math.Min(40, 0), Math.Min(40, len)).CopyTo(0, kst, 38, Math.Min(40, len));

            len = p.KOST1.Length;
            p.KOST1.ToString().Substring(Math.Min(40, 0), Math.Min(40, len)).CopyTo(0, s14, 54, Math.Min(40, len));

            len = p.KOST2.Length;
            p.KOST2.ToString().Substring(Math.Min(40, 0), Math.Min(40, len)).CopyTo(0, kst, 54, Math.Min(40, len));

            len = p.KOSTMENGE.Length;
            p.KOSTMENGE.ToString().Substring(Math.Min(40, 0), Math.Min(40, len)).CopyTo(0, s14, 66, Math.Min(40, len));

            var bdtmStr = "";
            if (idx.FibuMainIndex.Data.BELEGDATUM != null && idx.FibuMainIndex.Data.BELEGDATUM.HasValue)
            {
              bdtmStr = idx.FibuMainIndex.Data.BELEGDATUM.Value.ToString("dd.MM.yyyy", ci);
              len = bdtmStr.Length;
              bdtmStr.ToString().Substring(Math.Min(40, 0), Math.Min(40, len)).CopyTo(0, kst, 66, Math.Min(40, len));
            }

            var buStr = idx.FibuMainIndex.Data.MWST.ToString("F01", ci);
            len = buStr.Length;
            buStr.ToString().CopyTo(0, s14, 81, len);

            len = idx.FibuMainIndex.Data.UST_ID.ToString().Length;
            idx.FibuMainIndex.Data.UST_ID.ToString().Substring(Math.Min(40, 0), Math.Min(40, len)).CopyTo(0, kst, 81, Math.Min(40, len));

            len = p.BUTEXT.ToString().Length;
            p.BUTEXT.ToString().Substring(Math.Min(40, 0), Math.Min(40, Math.Min(40, len))).CopyTo(0, kst, 104, Math.Min(40, len));

            // The separators are written after the values, so they overwrite any value text that
            // ran into a separator position.
            s14[15] = (char)'|';
            s14[22] = (char)'|';
            s14[36] = (char)'|';
            s14[52] = (char)'|';
            s14[64] = (char)'|';
            s14[79] = (char)'|';
            s14[102] = (char)'|';

            kst[15] = (char)'|';
            kst[22] = (char)'|';
            kst[36] = (char)'|';
            kst[52] = (char)'|';
            kst[64] = (char)'|';
            kst[79] = (char)'|';
            kst[102] = (char)'|';

            // WriteLine with a char array writes all 150 characters, including the trailing
            // spaces.
            sw.WriteLine(s14);
            sw.WriteLine();
            sw.WriteLine(kst);
            sw.WriteLine();
            sw.WriteLine(dashline);
            sw.WriteLine();
            #endregion
          }
        }
      }
      return bRes;
    }

    /// <summary>
    /// The variant used for the fibu kind tested in CreateAufteilungsText. It prints two
    /// 200-character lines per split: the main-record fields repeat on each split, while Netto, MW,
    /// KST, KTR, GKONTO and the text come from the split. It always returns true.
    /// </summary>
    private static bool CreateAufteilungsTextAadata(CapIndexCollection idx, StreamWriter sw, CultureInfo ci)
    {
      var s1 = " SA  |  Konto   | Belegdatum | MW  |       Netto            | WKZ |      KST      |    NT      |  SK-Prozent |   SK-NT    |       RA        |      BLZ       | Verwendungszweck                         ";
      var s2 = " BKZ |  GKonto  | Eing.Datum |     |      Beleg/2           | ZKZ |      KTR      | Fälligkeit |  SK-Abzug   |  SK-Frist  | Auftraggsnummer |   Bank-Konto   |   Buchungstext                           ";
      var dashline = "--------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------";
      var binestrich = "========================================================================================================================================================================================================";
      char[] zeile1 = new char[200];
      char[] zeile2 = new char[200];

      sw.WriteLine(binestrich);
      sw.WriteLine();
      sw.WriteLine(s1);
      sw.WriteLine();
      sw.WriteLine(s2);
      sw.WriteLine();
      sw.WriteLine(binestrich);
      sw.WriteLine();

      foreach (var p in idx.FibuSplitIndex.GetRows())
      {
        for (int i = 0; i < zeile1.Length; i++) zeile1[i] = (char)32;
        for (int i = 0; i < zeile2.Length; i++) zeile2[i] = (char)32;


        #region zeilen 1+2
        int len;
        len = idx.FibuMainIndex.Data.SA.ToString().Length;
        // SA and BKZ are centered in the first 5 columns. For example, SA 1 starts at (5 - 1) / 2
        // = 2.
        idx.FibuMainIndex.Data.SA.ToString().CopyTo(0, zeile1, (5 - len) / 2, len);
        len = idx.FibuMainIndex.Data.BKZ.ToString().Length;
        idx.FibuMainIndex.Data.BKZ.ToString().CopyTo(0, zeile2, (5 - len) / 2, len);
        // Holds the column separator positions. Each value starts two characters to the right of
        // its separator (start = 2) and is cut to 40 characters (maxl).
        int[] pos = new int[] { 0, 5, 16, 29, 35, 60, 66, 82, 95, 109, 122, 140, 157 };

        int maxl = 40;
        int start = 2;
        len = idx.FibuMainIndex.Data.KONTO.ToString().Length;
        idx.FibuMainIndex.Data.KONTO.ToString().Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[1] + start, Math.Min(maxl, len));

        len = p.GKONTO.ToString().Length;
        p.GKONTO.ToString().Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[1] + start, Math.Min(maxl, len));

        var dtStr = "";
        if (idx.FibuMainIndex.Data.BELEGDATUM != null && idx.FibuMainIndex.Data.BELEGDATUM.HasValue)
        {
          dtStr = idx.FibuMainIndex.Data.BELEGDATUM.Value.ToString("dd.MM.yyyy", ci);
          len = dtStr.Length;
          dtStr.ToString().Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[2] + start, Math.Min(maxl, len));
        }

        dtStr = "";
        if (idx.FibuMainIndex.Data.EING_DATUM != null && idx.FibuMainIndex.Data.EING_DATUM.HasValue)
        {
          dtStr = idx.FibuMainIndex.Data.EING_DATUM.Value.ToString("dd.MM.yyyy", ci);
          len = dtStr.Length;
          dtStr.ToString().Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[2] + start, Math.Min(maxl, len));
        }

        // The "00" format pads the rate to two digits. For example, 7 gives "07" and 19 gives
        // "19".
        len = p.MWST.ToString("00").Length;
        p.MWST.ToString("00").Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[3] + start, Math.Min(maxl, len));

        len = p.NETTO.ToString("F02", ci).Length;
        p.NETTO.ToString("F02", ci).Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[4] + start, Math.Min(maxl, len));
        len = idx.FibuMainIndex.Data.BELEGFELD2.Length;
        idx.FibuMainIndex.Data.BELEGFELD2.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[4] + start, Math.Min(maxl, len));

        len = idx.FibuMainIndex.Data.WKZ.Length;
        idx.FibuMainIndex.Data.WKZ.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[5] + start, Math.Min(maxl, len));
        len = idx.FibuMainIndex.Data.ZKZ.ToString().Length;
        idx.FibuMainIndex.Data.ZKZ.ToString().Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[5] + start, Math.Min(maxl, len));

        len = p.KST.Length;
        p.KST.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[6] + start, Math.Min(maxl, len));

        len = p.KTR.Length;
        p.KTR.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[6] + start, Math.Min(maxl, len));

        len = idx.FibuMainIndex.Data.N_T.ToString().Length;
        idx.FibuMainIndex.Data.N_T.ToString().Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[7] + start, Math.Min(maxl, len));

        dtStr = "";
        if (idx.FibuMainIndex.Data.FAELLIGKEIT != null && idx.FibuMainIndex.Data.FAELLIGKEIT.HasValue)
        {
          dtStr = idx.FibuMainIndex.Data.FAELLIGKEIT.Value.ToString("dd.MM.yyyy", ci);
          len = dtStr.Length;
          dtStr.ToString().Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[7] + start, Math.Min(maxl, len));
        }

        var s16 = idx.FibuMainIndex.Data.SK_PERCENT.ToString("F02", ci);
        len = s16.Length;
        s16.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[8] + start, Math.Min(maxl, len));

        s16 = idx.FibuMainIndex.Data.SK_SKONTOABZUG.ToString("F02", ci);
        len = s16.Length;
        s16.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[8] + start, Math.Min(maxl, len));

        s16 = idx.FibuMainIndex.Data.SK_T.ToString();
        len = s16.Length;
        s16.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[9] + start, Math.Min(maxl, len));

        dtStr = "";
        if (idx.FibuMainIndex.Data.SK_FRIST != null && idx.FibuMainIndex.Data.SK_FRIST.HasValue)
        {
          dtStr = idx.FibuMainIndex.Data.SK_FRIST.Value.ToString("dd.MM.yyyy", ci);
          len = dtStr.Length;
          dtStr.ToString().Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[9] + start, Math.Min(maxl, len));
        }

        s16 = idx.FibuMainIndex.Data.RA.ToString();
        len = s16.Length;
        s16.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[10] + start, Math.Min(maxl, len));

        len = idx.FibuMainIndex.Data.AUFTR_NR_.Length;
        idx.FibuMainIndex.Data.AUFTR_NR_.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[10] + start, Math.Min(maxl, len));

        len = idx.FibuMainIndex.Data.BLZ.Length;
        idx.FibuMainIndex.Data.BLZ.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[11] + start, Math.Min(maxl, len));
        len = idx.FibuMainIndex.Data.BANKKONTO.Length;
        idx.FibuMainIndex.Data.BANKKONTO.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[11] + start, Math.Min(maxl, len));

        len = idx.FibuMainIndex.Data.VERWENDUNGSZWECK.Length;
        idx.FibuMainIndex.Data.VERWENDUNGSZWECK.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile2, pos[12] + start, Math.Min(maxl, len));
        len = p.BUTEXT.Length;
        p.BUTEXT.Substring(Math.Min(maxl, 0), Math.Min(maxl, len)).CopyTo(0, zeile1, pos[12] + start, Math.Min(maxl, len));


        // Starting at 1 leaves position 0 without a bar, so the centered SA and BKZ values are not
        // overwritten there.
        for (int i = 1; i < pos.Length; i++)
        {
          var idxPos = pos[i];
          zeile1[idxPos] = (char)'|';
          zeile2[idxPos] = (char)'|';
        }

        sw.WriteLine(zeile1);
        sw.WriteLine();
        sw.WriteLine(zeile2);
        sw.WriteLine();
        sw.WriteLine(dashline);
        sw.WriteLine();
        #endregion
      }

      return true;
    }

    /// <summary>
    /// Erzeugt die 1. u. 2. Maskenzeile für die Ausgabe des Heftungs-Textfiles in Abhängigkeit der Konfiguration.
    /// </summary>
    /// <param name="staticCustomMaskConf"></param>
    /// <param name="MaskRow1"></param>
    /// <param name="MaskRow2"></param>
    private static void BuildCustomMaskHeaderRows(FieldInputMaskConfig staticCustomMaskConf, out string MaskRow1, out string MaskRow2)
    {
      string liWkz = "WKZ";
      string liShKz = "S/H";
      string liGKontoKz = "G-Konto";
      string liBeleg1Kz = "Beleg 1";
      string liKost1Kz = "Kost 1";
      string liKostWertKz = "Kost Wert";
      string liMwstKz = "MWSt";
      string liTxtKz = "Text";
      string rmUmsatzKz = "Umsatz";
      string rmBuKz = "BU";
      string rmSlKontoKz = "Konto";
      string rmBeleg2Kz = "Beleg 2";
      string rmKost2Kz = "Kost 2";
      string rmDatKz = "Datum";
      string rmIdKz = "U.St.Id";

      foreach (var fElement in staticCustomMaskConf.Fields)
      {
        switch (fElement.Name)
        {
          case "Belegfeld 1":
            liBeleg1Kz = fElement.Label;
            break;
          case "Währung Splitt":
            liWkz = fElement.Label;
            break;
          case "Umsatz Splitt":
            rmUmsatzKz = fElement.Label;
            break;
          case "SH Splitt":
            liShKz = fElement.Label;
            break;
          case "BU Splitt":
            rmBuKz = fElement.Label;
            break;
          case "Gegenkonto Splitt":
            liGKontoKz = fElement.Label;
            break;
          case "Datum":
            rmDatKz = fElement.Label;
            break;
          case "Konto":
            rmSlKontoKz = fElement.Label;
            break;
          case "Text Splitt":
            liTxtKz = fElement.Label;
            break;
          case "U.St.Id":
            rmIdKz = fElement.Label;
            break;
          case "Kost 1 Splitt":
            liKost1Kz = fElement.Label;
            break;
          case "Kost 2 Splitt":
            rmKost2Kz = fElement.Label;
            break;
          case "Kost Wert Splitt":
            liKostWertKz = fElement.Label;
            break;
          case "Belegfeld 2 Splitt":
            rmBeleg2Kz = fElement.Label;
            break;
          case "MWST Splitt":
            liMwstKz = fElement.Label;
            break;
          case "Fälligkeit Splitt":
            break;
        }
      }

      var bufferStr = "|        ";

      liWkz = CreateHeaderColumnHeader(16, liWkz).Substring(1); //1. Columns-byte wird  (immer) innerhalb eines Abschnittes überischrieben
      liShKz = CreateHeaderColumnHeader(7, liShKz);
      liGKontoKz = CreateHeaderColumnHeader(14, liGKontoKz);
      liBeleg1Kz = CreateHeaderColumnHeader(16, liBeleg1Kz);
      liKost1Kz = CreateHeaderColumnHeader(12, liKost1Kz);
      liKostWertKz = CreateHeaderColumnHeader(15, liKostWertKz);
      liMwstKz = CreateHeaderColumnHeader(23, liMwstKz);
      liTxtKz = CreateHeaderColumnHeader(9, liTxtKz);

      rmUmsatzKz = CreateHeaderColumnHeader(16, rmUmsatzKz).Substring(1);  //1. Columns-byte wird  (immer) innerhalb eines Abschnittes überischrieben
      rmBuKz = CreateHeaderColumnHeader(7, rmBuKz);
      rmSlKontoKz = CreateHeaderColumnHeader(14, rmSlKontoKz);
      rmBeleg2Kz = CreateHeaderColumnHeader(16, rmBeleg2Kz);
      rmKost2Kz = CreateHeaderColumnHeader(12, rmKost2Kz);
      rmDatKz = CreateHeaderColumnHeader(15, rmDatKz);
      rmIdKz = CreateHeaderColumnHeader(23, rmIdKz);
      bufferStr = CreateHeaderColumnHeader(9, "");

      //Output
      MaskRow1 = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}",liWkz, liShKz, liGKontoKz,liBeleg1Kz,liKost1Kz, liKostWertKz,liMwstKz,liTxtKz);
      MaskRow2 = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", rmUmsatzKz, rmBuKz, rmSlKontoKz, rmBeleg2Kz, rmKost2Kz, rmDatKz, rmIdKz, bufferStr);
    }

    /// <summary>
    /// Erzeugt einen Header fester Länge mit Text mittig
    /// </summary>
    /// <param name="nLen">ganze Länge inkl. Delimiter (2 x)</param>
    /// <param name="sText"> Text</param>
    /// <returns></returns>
    private static string CreateHeaderColumnHeader(int nLen, string sText)
    {
      string sRet = "";

      if (nLen <= 1)
        return sRet;

      // Empty text gives a blank column of full width. This is how the filler column at the end of
      // the second row is built.
      if (string.IsNullOrEmpty(sText))
        return string.Format("|{0}", new string(' ', nLen - 1));

      int res = Math.Abs(nLen) - 1 - sText.Length;

      if (res < 0)
      {
        // res is negative here, so sText.Length + res equals nLen - 1, the room left after the
        // bar.
        sRet = string.Format("|{0}", sText.Substring(0, sText.Length + res));
      }
      else
      {
        char[] ba = (string.Format("|{0}", new string(' ', nLen - 1))).ToArray();
        var startIdx = ((nLen - 1) / 2) - (sText.Length / 2) + ((nLen - 1) % 2 - (sText.Length % 2));
        sText.CopyTo(0, ba, startIdx + 1, sText.Length);
        sRet = new string(ba);

      }
      return sRet;
    }


    /// <summary>
    /// Copies every index's rows to sNewUID on the caller's connection. The DocUID of this object
    /// stays unchanged.
    /// </summary>
    public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
    {
      _LastExceptions.Clear();
      bool bRes = true;
      foreach (var idx in GetDocIndexCollection())
      {
        try
        {
          if (idx.DB_CopyTo(conn, sNewUID) == false)
            bRes = false;
        }
        catch (Exception ex)
        {
          _LastExceptions.Add(new Exception(string.Format("{0}: {1}", idx.GetType().ToString(), ex.ToString())));
          bRes = false;
        }
      }
      return bRes;
    }

    /// <summary>
    /// Validates the path and throws ArgumentException when it is blank or the file does not exist.
    /// It reads the file as UTF-8 and stores it with a fresh ID and the file name. ExtractData
    /// fills the main, split and doc-index records, which are copied in and saved whatever result
    /// ExtractData returns. A save exception sets result to false with a German message.
    /// </summary>
    public static CapIndexCollection CreateFromZUGFeRD_XML(CBaseSystemContext baseSystemContext, string docUID, string sZUGFerdXml, int nMandNr, int nKanzlei, int nBetriebNr, out BoolResult result, bool bSplitSupport = true)
    {
      var idx = new CapIndexCollection(baseSystemContext, docUID, true);

      if (string.IsNullOrWhiteSpace(sZUGFerdXml))
        throw new ArgumentException("Parameter ZUGFerdXml darf nicht null oder string.Empty sein.");

      if (!File.Exists(sZUGFerdXml))
        throw new ArgumentException("Parameter ZUGFerdXml : Datei existiert nicht.");

      using (OdbcConnection conn = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
      {
        conn.Open();
        string data = File.ReadAllText(sZUGFerdXml, Encoding.UTF8);
        idx.ZUGFeRD.SetInfoData(new ZUGPFeRDIndexInfo() { ID = Guid.NewGuid().ToString("N"), XMLFilename = Path.GetFileName(sZUGFerdXml), XMLData = data });
        SysBuMainIndex sysBuMainData = new SysBuMainIndex(baseSystemContext, docUID);
        UDDocSplitCollection splitData = new UDDocSplitCollection(baseSystemContext, docUID);
        SysDocIndex sysDocData = new SysDocIndex(baseSystemContext, docUID);
        // The out arguments replace the three objects created just before this call.
        result = idx.ZUGFeRD.ExtractData(nMandNr, nKanzlei, nBetriebNr, out sysBuMainData, out splitData, out sysDocData, conn, bSplitSupport);
        idx.FibuMainIndex.SetInfoData(sysBuMainData.GetInfoData());
        idx.FibuSplitIndex.SetInfoData(splitData.GetInfoData());
        idx.DocIndex.SetInfoData(sysDocData.GetInfoData());
        try
        {
          idx.Save();
        }
        catch (Exception)
        {
          result.Result = false;
          result.Error = new CManageError("ZUGFeRD: Fehler beim Speichen der Indexdaten");
        }
      }

      return idx;
    }
  }
}
