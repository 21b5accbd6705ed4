/*
 * Holds the e-invoice header row for one document in _MainRow and moves it between the database
 * and the archive through SysXRechPositionHeader calls. DB_CopyTo is the one method that writes
 * SQL itself, copying the row inside SYS_XRECH_POSITIONHEADER. Errors are gathered in
 * _LastExceptions rather than thrown where the helpers report them. Load, Save, SaveAs and both
 * transfers clear that list first, but Delete does not, so its errors add to earlier ones. Save,
 * SaveAs and TransferToArchive treat a missing row as nothing to do and return true.
 */
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Context;
using UAManagement.Fibu;
using Dralalio.UACommon.ExtendedDocIndex;

namespace Dralalio.UACommon
{
  /// <summary>
  /// Index für elektronische Rechnung der Klasse EFAKTURA
  /// </summary>
  public class SysXRechPositionHeaderIndex : IExtendedDocIndex,
    IArchiveTransfer,
    IInfoData<SysXRechPositionHeaderInfo>
  {
    #region Properties and fields

    /// <summary>
    /// Filled by Load, TransferFromArchive, the Data setter or SetInfoData; after a failed Load it
    /// can hold the result that carries the error.
    /// </summary>
    protected SysXRechPositionHeaderInfo _MainRow;
    /// <summary>
    /// Created in the constructor, so LastExceptions always has a list to copy.
    /// </summary>
    protected List<CManageError> _LastExceptions;

    /// <summary>
    /// Herausgelesene Daten aus der EFAKTURA-XML-Datei
    /// </summary>
    public SysXRechPositionHeaderInfo Data
    {
      get { return _MainRow; }
      set { _MainRow = value; }
    }

    /// <summary>
    /// Liste der letzten aufgetretenen Exceptions
    /// </summary>
    public CManageError[] LastExceptions
    {
      get
      {
        // Returns a copy, so callers cannot change the internal list.
        return _LastExceptions.ToArray();
      }
    }

    /// <summary>
    /// Set by a successful transfer in either direction, and reset by a failed TransferToArchive.
    /// </summary>
    private bool _IsArchived = false;
    public bool IsArchived
    {
      get { return _IsArchived; }
      set { _IsArchived = value; }
    }
    #endregion

    public SysXRechPositionHeaderIndex(CBaseSystemContext baseSystemContext, string docUID) : base(baseSystemContext, docUID)
    {
      _LastExceptions = new List<CManageError>();
    }

    /// <summary>
    /// Kopiert ausgehend von "docUID" zu "sNewUID" in die selbe Tabelle SYS_XRECH_POSITIONHEADER.
    /// </summary>
    public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
    {
      // Counts the source rows by ID = DocUID, the value the insert below then matches on.
      int iCountRows = 0;
      using (OdbcCommand cmd = new OdbcCommand("select count(ID) from SYS_XRECH_POSITIONHEADER where ID =?", conn))
      {
        cmd.Parameters.AddWithValue("", DocUID);
        object result = cmd.ExecuteScalar();
        if (!int.TryParse(result.ToString(), out iCountRows)) iCountRows = 0;
      }

      bool bSuccess;

      // Copies every listed column and replaces only ID with sNewUID.
      string sSql =
        @"insert into SYS_XRECH_POSITIONHEADER (
                    ID,
                    INVOICETYPECODE,
                    BUYERREFERENCE,
                    INVOICENUMBER,
                    PRECEDINGINVOICEREFERENCE,
                    INVOICEISSUEDATE,
                    INVOICECURRENCYCODE,
                    PURCHASEORDERREFERENCE,
                    PAYMENTDUEDATE,
                    SELLERNAME,
                    BUYERNAME,
                    SUMNETAMOUNTALLLINES,
                    SUMOFALLOWANCESONDOCUMENTLEVEL,
                    SUMOFCHARGESONDOCUMENTLEVEL,
                    TOTALAMOUNTWITHOUTVAT,
                    TOTALVATAMOUNT,
                    TOTALVATAMOUNTINACCOUNTINGCURRENCY,
                    TOTALAMOUNTWITHVAT,
                    PAIDAMOUNT,
                    ROUNDINGAMOUNT,
                    DUEAMOUNT,
                    HASTHIRDPARTYPAYMENT,
                    SELLERVATIDENTIFIER,
                    SELLERTAXREGISTRATIONIDENTIFIER,
                    ACTUALDELIVERYDATE
) select ?,
                    INVOICETYPECODE,
                    BUYERREFERENCE,
                    INVOICENUMBER,
                    PRECEDINGINVOICEREFERENCE,
                    INVOICEISSUEDATE,
                    INVOICECURRENCYCODE,
                    PURCHASEORDERREFERENCE,
                    PAYMENTDUEDATE,
                    SELLERNAME,
                    BUYERNAME,
                    SUMNETAMOUNTALLLINES,
                    SUMOFALLOWANCESONDOCUMENTLEVEL,
                    SUMOFCHARGESONDOCUMENTLEVEL,
                    TOTALAMOUNTWITHOUTVAT,
                    TOTALVATAMOUNT,
                    TOTALVATAMOUNTINACCOUNTINGCURRENCY,
                    TOTALAMOUNTWITHVAT,
                    PAIDAMOUNT,
                    ROUNDINGAMOUNT,
                    DUEAMOUNT,
                    HASTHIRDPARTYPAYMENT,
                    SELLERVATIDENTIFIER,
                    SELLERTAXREGISTRATIONIDENTIFIER,
                    ACTUALDELIVERYDATE
from SYS_XRECH_POSITIONHEADER where ID = ?";
      bSuccess = false;

      try
      {
        using (OdbcCommand cmdSql = new OdbcCommand(sSql, conn))
        {
          cmdSql.Parameters.AddWithValue("", sNewUID);
          cmdSql.Parameters.AddWithValue("", DocUID);
          // Success means the inserted rows equal the counted ones. With no source row, 0 rows are
          // inserted and 0 are expected, so the copy returns true without creating anything.
          bSuccess = (cmdSql.ExecuteNonQuery() == iCountRows);
        }
      }
      catch (System.Exception Ex)
      {
        string tmpErrMsg =
          string.Format("Fehler in {0}.{1}Details:{2}", nameof(DB_CopyTo), System.Environment.NewLine, Ex);
        bSuccess = false;
      }
      return bSuccess;
    }

    /// <summary>
    /// Loeschen des von betroffenen Index aus der DB
    /// </summary>
    public override bool Delete(OdbcConnection conn)
    {
      // The connection is opened here if needed, so callers may pass a closed one.
      if (conn.State != System.Data.ConnectionState.Open)
      {
        conn.Open();
      }
      bool bIsOk = true;
      // Deletes by DocUID; a failure adds its error to the list without clearing older entries.
      BoolResult result = SysXRechPositionHeader.DeleteByHeftID(DocUID, conn);
      if (result.Result == false)
      {
        bIsOk = false;
        _LastExceptions.Add(result.Error);
      }

      return bIsOk;
    }

    public override bool Load(OdbcConnection conn)
    {
      _LastExceptions.Clear();
      if (conn.State != System.Data.ConnectionState.Open)
      {
        conn.Open();
      }

      try
      {
        // The returned object carries its own Error; if it is set, the method returns false and
        // the object stays in _MainRow. A null return throws when Error is read, and that
        // exception is caught below.
        _MainRow = SysXRechPositionHeader.GetByHeftID(DocUID, conn);  
        if (_MainRow.Error != null)
        {
          _LastExceptions.Add(_MainRow.Error);
          return false;
        }
      }
      catch (System.Exception E)
      {
        // Only the exception message is kept.
        _LastExceptions.Add(new CManageError() { ErrorMsg = E.Message });
        return false;
      }

      _IsLoaded = true;
      return true;
    }

    public override bool Save(OdbcConnection conn)
    {
      _LastExceptions.Clear();
      if (conn.State != System.Data.ConnectionState.Open)
      {
        conn.Open();
      }
      // The connection is opened even when there is nothing to save.
      if(_MainRow == null)
        return true;
      bool bIsOk = true;

      // Saved under DocUID, whatever ID the row itself holds.
      BoolResult result = SysXRechPositionHeader.SaveToDB(_MainRow, DocUID, conn);

      if (result.Result == false)
      {
        bIsOk = false;
        _LastExceptions.Add(result.Error);
      }

      return bIsOk;
    }

    public override bool SaveAs(OdbcConnection conn, string sDocUID)
    {
      _LastExceptions.Clear();
      if (conn.State != System.Data.ConnectionState.Open)
      {
        conn.Open();
      }
      bool bIsOk = true;
      if (_MainRow == null)
        return true;
      // Saved under sDocUID; DocUID of this index is left unchanged.
      BoolResult result = SysXRechPositionHeader.SaveToDB(_MainRow, sDocUID, conn);

      if (result.Result == false)
      {
        bIsOk = false;
        _LastExceptions.Add(result.Error);
      }

      return bIsOk;
    }

    #region IInfoData Implementation

    public SysXRechPositionHeaderInfo GetInfoData()
    {
      return _MainRow;
    }

    public void SetInfoData(SysXRechPositionHeaderInfo infoData)
    {
      _MainRow = infoData;
    }

    #endregion


    public bool TransferFromArchive(string archiveDocUID)
    {
      _LastExceptions.Clear();
      bool bIsOk = true;

      // Opens its own connection from ConnStrUD; exceptions from opening or reading are not caught
      // here.
      using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
      {
        conn.Open();
        _MainRow = SysXRechPositionHeader.GetFromArc(archiveDocUID, conn);
        // A null result is the only failure signal, recorded with a generic message.
        if (_MainRow == null)
        {
          bIsOk = false;
          _LastExceptions.Add(new CManageError("Fehler beim Laden des Index aus dem Archiv."));
        }
        else
        {
          _IsLoaded = true;
          _IsArchived = true;
        }
      }
      return bIsOk;
    }

    public bool TransferToArchive(string archiveDocUID)
    {
      _LastExceptions.Clear();
      // A missing row or a blank ID means nothing to archive, which counts as success.
      if (_MainRow == null || string.IsNullOrWhiteSpace(_MainRow.ID))
      {
        return true;
      }
      bool bIsOk = true;

      BoolResult result = new BoolResult(true, string.Empty);

      if (_MainRow == null)
        return true;

      using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
      {
        conn.Open();
        result = SysXRechPositionHeader.SaveToArc(_MainRow, archiveDocUID, conn);
        // Set before the result is checked and reset on failure, so it is true only after a
        // successful save to the archive.
        _IsArchived = true;
        if (result.Result == false)
        {
          _LastExceptions.Add(result.Error);
          bIsOk = false;
          _IsArchived = false;
        }
      }

      return bIsOk;
    }
  }
}
