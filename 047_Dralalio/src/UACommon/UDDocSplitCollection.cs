/*
 * Holds a document's cost split rows (SplitInfo) in an ordered in-memory list and syncs them with
 * the SYS_BU_SPLIT table and its archive through UDDocSplit. The row methods change only the list.
 * Load, Save, SaveAs, Delete and the archive transfers move the whole list, and a save first
 * deletes all rows stored under the target document ID. Most methods clear _LastExceptions on
 * entry, directly or through ClearRows, and append an error when a step fails, so LastExceptions
 * should be read right after the call in question. Each row's HEFT_ID is kept equal to the
 * document ID by the DocUID setter and by Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Context;
using Dralalio.Common;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.Context;
using Dralalio.UACommon.Kostenstellenaufteilung;
using System.Data;

namespace Dralalio.UACommon
{
    public class UDDocSplitCollection :  IExtendedDocIndex, ITableDocIndex<SplitInfo>, IArchiveTransfer, IInfoData<SplitInfo[]>
    {
        /// <summary>
        /// Rows in display order; the index-based row methods address positions in this list.
        /// </summary>
        protected List<SplitInfo> _RowCollection;

        /// <summary>
        /// Errors from the most recent operation only, because most methods clear it first.
        /// </summary>
        protected List<CManageError> _LastExceptions;
        /// <summary>
        /// Returns a copy, so callers cannot change the stored error list.
        /// </summary>
        public CManageError[] LastExceptions
        {
            get
            {
                return _LastExceptions.ToArray();
            }
        }

        #region IArchiveTransfer-Member
        public bool IsArchived
        {
            get
            {
                return _IsArchived;
            }
        }

        #endregion

        protected bool _IsArchived = false;

        /// <summary>
        /// The setter rewrites HEFT_ID on every row to the new ID, so rows follow the document when
        /// its ID changes; rows that already match are skipped.
        /// </summary>
        public override string DocUID
        {
            get
            {
                return base.DocUID;
            }
            set
            {
                base.DocUID = value;
                if (_RowCollection != null && _RowCollection.Count > 0)
                {
                    foreach (var split in _RowCollection)
                    {
                        if (split.HEFT_ID != base.DocUID)
                        {
                            split.HEFT_ID = base.DocUID;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The list is created before DocUID is assigned, so the setter finds an empty list and has
        /// no rows to rewrite.
        /// </summary>
        public UDDocSplitCollection(UAManagement.Context.CBaseSystemContext baseSystemContext, string docUID)
            : base(baseSystemContext, docUID)
        {
            this._RowCollection = new List<SplitInfo>();
            this._BaseSystemContext = baseSystemContext;

            this._LastExceptions = new List<CManageError>();
            this.DocUID = docUID;
        }


        #region ITableDocIndex-Member

        /// <summary>
        /// A blank BU_SLPIT_GUID gets a new GUID as 32 uppercase hex digits. A null row throws here
        /// because it is read before it is added.
        /// </summary>
        public void AddRow(SplitInfo row)
        {
            this._LastExceptions.Clear();
            if (string.IsNullOrWhiteSpace(row.BU_SLPIT_GUID))
                row.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();
            this._RowCollection.Add(row);
        }

        public void ClearRows()
        {
            if (this._RowCollection.Count > 0)
            {
                this._RowCollection.Clear();
            }
            this._LastExceptions.Clear();
        }

        /// <summary>
        /// Opens conn if needed and leaves it open. The in-memory list is emptied before the
        /// database delete, so it stays empty even when that delete fails.
        /// </summary>
        public override bool Delete(OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            BoolResult deleteSplit;
            bool bRet = true;

            this.ClearRows();

            deleteSplit = UDDocSplit.DeleteByHeftID(this.DocUID, conn);
            bRet = deleteSplit.Result;
            if (!bRet)
            {
                this._LastExceptions.Add(deleteSplit.Error);
            }
            return bRet;
        }

        /// <summary>
        /// An out-of-range index is caught and recorded in LastExceptions instead of being thrown,
        /// and the list stays unchanged.
        /// </summary>
        public void DeleteRow(int rowIdx)
        {
            _LastExceptions.Clear();
            try
            {
                this._RowCollection.RemoveAt(rowIdx);
            }
            catch (Exception ex)
            {
                _LastExceptions.Add(new CManageError(ex.ToString()));
            }
        }

        /// <summary>
        /// Replaces the row by removing and inserting at the same index. If rowIdx equals Count,
        /// RemoveAt throws before the insert, so the list is left as it was.
        /// </summary>
        public void EditRow(SplitInfo row, int rowIdx)
        {
            this._LastExceptions.Clear();
            try
            {
                this._RowCollection.RemoveAt(rowIdx);
                this._RowCollection.Insert(rowIdx, row);
            }
            catch (Exception ex)
            {
                _LastExceptions.Add(new CManageError(ex.ToString()));
            }
        }

        /// <summary>
        /// Returns null for an invalid index, with the error recorded.
        /// </summary>
        public SplitInfo GetRow(int rowIdx)
        {
            this._LastExceptions.Clear();
            try
            {
                return this._RowCollection.ElementAt(rowIdx);
            }
            catch (Exception ex)
            {
                _LastExceptions.Add(new CManageError(ex.ToString()));
                return null;
            }
        }

        /// <summary>
        /// Returns an array copy of the rows; changing the array does not change the list, but the
        /// SplitInfo objects themselves are shared.
        /// </summary>
        public SplitInfo[] GetRows()
        {
            this._LastExceptions.Clear();
            try
            {
                return this._RowCollection.ToArray();
            }
            catch (Exception ex)
            {
                _LastExceptions.Add(new CManageError(ex.ToString()));
                return null;
            }
        }

        /// <summary>
        /// rowIdx may equal Count, which appends; anything larger is recorded as an error.
        /// </summary>
        public void InsertRow(SplitInfo row, int rowIdx)
        {
            _LastExceptions.Clear();
            try
            {
                this._RowCollection.Insert(rowIdx, row);
            }
            catch (Exception ex)
            {
                _LastExceptions.Add(new CManageError(ex.ToString()));
            }
        }

        /// <summary>
        /// Replaces the list with the live-table rows for DocUID; GetSplitsByHeftID reports its
        /// outcome through the ref success value. IsArchived is reset to false because the rows now
        /// come from the live table.
        /// </summary>
        public override bool Load(OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            BoolResult success = new BoolResult(true, string.Empty);
            this.ClearRows();
            this._RowCollection.AddRange(UDDocSplit.GetSplitsByHeftID(this.DocUID, ref success, conn));
            this._IsLoaded = success.Result;
            this._IsArchived = false;
            if (!success.Result)
            {
                this._LastExceptions.Add(success.Error);
            }

            return success.Result;
        }

        /// <summary>
        /// Fills missing GUIDs, here in lowercase, unlike AddRow's uppercase, and aligns HEFT_ID
        /// before writing. The result of the preceding delete is ignored; only SaveToDB's result is
        /// returned. The last argument to SaveToDB is true whenever the Fibu setting is not
        /// UAC_NONE_UA.
        /// </summary>
        public override bool Save(OdbcConnection conn)
        {
            _LastExceptions.Clear();
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            foreach (var item in _RowCollection)
            {
                if (string.IsNullOrEmpty(item.BU_SLPIT_GUID))
                    item.BU_SLPIT_GUID = Guid.NewGuid().ToString("N");
                if (item.HEFT_ID != this.DocUID)
                {
                    item.HEFT_ID = this.DocUID;
                }
            }

            BoolResult deleteSplit, saveSplit;

            deleteSplit = UDDocSplit.DeleteByHeftID(this.DocUID, conn);

            saveSplit = UDDocSplit.SaveToDB(this._RowCollection.ToArray(), conn, this._BaseSystemContext.ConContext.Fibu != FIBU.UAC_NONE_UA);

            if (!saveSplit.Result)
            {
                this._LastExceptions.Add(saveSplit.Error);
            }

            return saveSplit.Result;
        }

        /// <summary>
        /// Gives every row a new GUID and the HEFT_ID sDocUID. These are changes to the in-memory
        /// rows themselves, so afterwards they carry sDocUID while DocUID keeps the old value. When
        /// KostAufteilungArt is non-zero, the old and new GUID go to UpdateSplitBU_SPLIT_GUID
        /// before the row takes the new one. Rows are saved only if the delete succeeded and the
        /// list is not empty, so an empty list just clears the target's rows.
        /// </summary>
        public override bool SaveAs(OdbcConnection conn, string sDocUID)
        {
            _LastExceptions.Clear();
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            foreach (var item in _RowCollection)
            {
                string strNewSplitGUID = System.Guid.NewGuid().ToString("N").ToUpper();
                if(_BaseSystemContext.KostAufteilungArt != 0 && !string.IsNullOrEmpty(item.BU_SLPIT_GUID))
                {
                    Kostenstellenaufteilung.Kostenstellenaufteilung.UpdateSplitBU_SPLIT_GUID(item.BU_SLPIT_GUID, strNewSplitGUID, conn);
                }
                item.BU_SLPIT_GUID = strNewSplitGUID;                
                
                item.HEFT_ID = sDocUID;
            }

            BoolResult deleteSplit, saveSplit;
            bool bRet;

            deleteSplit = UDDocSplit.DeleteByHeftID(sDocUID, conn);

            bRet = deleteSplit.Result;
            if (!deleteSplit.Result)
            {
                this._LastExceptions.Add(deleteSplit.Error);
            }


            if (bRet && this._RowCollection.Count > 0)
            {
                saveSplit = UDDocSplit.SaveToDB(this._RowCollection.ToArray(), conn, this._BaseSystemContext.ConContext.Fibu != FIBU.UAC_NONE_UA);
                bRet = saveSplit.Result;

                if (!saveSplit.Result)
                {
                    this._LastExceptions.Add(saveSplit.Error);
                }
            }

            return bRet;
        }


        /// <summary>
        /// Replaces the rows and clears errors; a null array makes AddRange throw.
        /// </summary>
        public void SetRows(SplitInfo[] rows)
        {
            this.ClearRows();
            this._RowCollection.AddRange(rows);
        }


        /// <summary>
        /// Replaces the list with the archived rows of archiveDocUID and catches read errors.
        /// IsArchived is set to true even when the read failed, while IsLoaded reflects success.
        /// </summary>
        public bool TransferFromArchive(string archiveDocUID)
        {
            bool bRet = true;
            
            OdbcConnection conn = new OdbcConnection(this._BaseSystemContext.ConContext.ConnStrUD);
            conn.Open();
            try
            {
                this.ClearRows();
                this._RowCollection.AddRange(UDDocSplit.ReadFromArc(archiveDocUID, conn));
            }
            catch (Exception ex)
            {
                this._LastExceptions.Add(new CManageError(ex.ToString()));
                bRet = false;
            }
            
            this._IsLoaded = bRet;
            this._IsArchived = true;

            conn.Close();
            conn.Dispose();
            return bRet;
        }

        /// <summary>
        /// Writes the current rows to the archive under archiveDocUID; exceptions from Open or
        /// SaveToArc are not caught here.
        /// </summary>
        public bool TransferToArchive(string archiveDocUID)
        {
            this._LastExceptions.Clear();
            OdbcConnection conn = new OdbcConnection(this._BaseSystemContext.ConContext.ConnStrUD);
            BoolResult bRet = new BoolResult(true, string.Empty);
            conn.Open();
            bRet = UDDocSplit.SaveToArc(this._RowCollection.ToArray(), archiveDocUID, conn, this._BaseSystemContext.ConContext.Fibu != FIBU.UAC_NONE_UA);

            if (!bRet.Result)
            {
                this._LastExceptions.Add(bRet.Error);
            }

            this._IsArchived = bRet.Result;

            conn.Close();
            conn.Dispose();
            return bRet.Result;
        }

        /// <summary>
        /// Same as the overload above, but reads the archive rows stored under this collection's
        /// own DocUID.
        /// </summary>
        public bool TransferFromArchive()
        {
            bool bRet = true;

            OdbcConnection conn = new OdbcConnection(this._BaseSystemContext.ConContext.ConnStrUD);
            conn.Open();
            try
            {
                this.ClearRows();
                this._RowCollection.AddRange(UDDocSplit.ReadFromArc(this.DocUID, conn));
            }
            catch (Exception ex)
            {
                this._LastExceptions.Add(new CManageError(ex.ToString()));
                bRet = false;
            }

            this._IsLoaded = bRet;
            this._IsArchived = true;

            conn.Close();
            conn.Dispose();
            return bRet;
        }

        /// <summary>
        /// Same as the overload above, but archives under this collection's own DocUID.
        /// </summary>
        public bool TransferToArchive()
        {
            this._LastExceptions.Clear();
            OdbcConnection conn = new OdbcConnection(this._BaseSystemContext.ConContext.ConnStrUD);
            BoolResult bRet = new BoolResult(true, string.Empty);
            conn.Open();
            bRet = UDDocSplit.SaveToArc(this._RowCollection.ToArray(), this.DocUID, conn, this._BaseSystemContext.ConContext.Fibu != FIBU.UAC_NONE_UA);

            if (!bRet.Result)
            {
                this._LastExceptions.Add(bRet.Error);
            }

            this._IsArchived = bRet.Result;

            conn.Close();
            conn.Dispose();
            return bRet.Result;
        }

        #endregion

        #region IInfoData-Member

        /// <summary>
        /// Delegates to GetRows, which also clears LastExceptions.
        /// </summary>
        public SplitInfo[] GetInfoData()
        {
            return GetRows();
        }

        public void SetInfoData(SplitInfo[] infoData)
        {
            this.SetRows(infoData);
        }

        #endregion

        /// <summary>
        /// Copies the rows inside the database with one INSERT ... SELECT. It first counts the
        /// source rows and returns true immediately when there are none. Success requires the
        /// affected-row count to equal that count: with 3 source rows, the insert must report 3.
        /// Exceptions are caught and give false.
        /// </summary>
        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
        {
            int iCount = 0;
            using (OdbcCommand cmd = new OdbcCommand("select count(HEFT_ID) from SYS_BU_SPLIT where HEFT_ID =?", conn))
            {
                cmd.Parameters.AddWithValue("", this.DocUID);
                object res = cmd.ExecuteScalar();
                if (!int.TryParse(res.ToString(), out iCount))
                    iCount = 0;
            }

            if (iCount == 0)
                return true;


            // Spliced into the select list as SQL text instead of being bound as a parameter, so
            // the database itself produces the BU_SLPIT_GUID value for the copied rows.
            string sGUID = this._BaseSystemContext.GetSqlGuidGenerator();
            string sSqlInsert = @" insert into SYS_BU_SPLIT (
HEFT_ID
,SL_BU
,GKONTO
,BUTEXT
,KOST1
,KOST2
,KOSTMENGE
,BELEGFELD2
,BRUTTO
,NETTO
,MWST
,BUCHFLAG
,SPLITNR
,KST
,KTR
,GKONTO_BEZ_
,KOST_1_BEZ_
,KOST_2_BEZ_
,UKNR
,SYS_STRING_01
,SYS_STRING_02
,SYS_STRING_03
,SYS_STRING_04
,SYS_STRING_05
,SYS_STRING_06
,SYS_STRING_07
,SYS_STRING_08
,SYS_STRING_09
,SYS_STRING_10
,SYS_DATUM_01
,SYS_DATUM_02
,SYS_DATUM_03
,SYS_DATUM_04
,SYS_DATUM_05
,BU_SLPIT_GUID
,WF_ID
,KUERZEL
,ERSTELLT
,POS)

select 
?
,SL_BU
,GKONTO
,BUTEXT
,KOST1
,KOST2
,KOSTMENGE
,BELEGFELD2
,BRUTTO
,NETTO
,MWST
,BUCHFLAG
,SPLITNR
,KST
,KTR
,GKONTO_BEZ_
,KOST_1_BEZ_
,KOST_2_BEZ_
,UKNR
,SYS_STRING_01
,SYS_STRING_02
,SYS_STRING_03
,SYS_STRING_04
,SYS_STRING_05
,SYS_STRING_06
,SYS_STRING_07
,SYS_STRING_08
,SYS_STRING_09
,SYS_STRING_10
,SYS_DATUM_01
,SYS_DATUM_02
,SYS_DATUM_03
,SYS_DATUM_04
,SYS_DATUM_05
," + sGUID + @"
,WF_ID
,KUERZEL
,ERSTELLT
,POS
from SYS_BU_SPLIT 
where HEFT_ID = ?
";
            bool bResult = false;
            try
            {
                using (OdbcCommand cmd = new OdbcCommand(sSqlInsert, conn))
                {
                    // The parameters follow the order of the two placeholders: first the new
                    // HEFT_ID in the select list, then the source ID in the where clause.
                    cmd.Parameters.AddWithValue("", sNewUID);
                    cmd.Parameters.AddWithValue("", this.DocUID);
                    bResult = cmd.ExecuteNonQuery() == iCount;                    
                }
            }
            catch (Exception ex)
            {
                string strErr = "Fehler in UDDocSplitCollection.DB_CopyTo." + Environment.NewLine + ex.ToString();
                bResult = false;
            }

            return bResult;
            
        }
    }
}
