/*
 * Keeps an in-memory list of chained-document rows for one document UID and moves that list
 * between the database and memory through ChainedDocsChecker. Load and TransferFromArchive replace
 * the rows with what is stored for a UID. Save, SaveAs and TransferToArchive delete the stored
 * links for a target UID and then write every row in order. Errors are not thrown to the caller:
 * most methods clear _LastExceptions on entry and add a CManageError when something fails, and the
 * persistence methods also report failure through their bool result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio.UACommon.ExtendedDocIndex;
using System.Data.Odbc;
using UAManagement;
using Dralalio.UACommonUD;
using UAManagement.Context;

namespace Dralalio.UACommon
{
    public class ChainedDocsIndex : IExtendedDocIndex, ITableDocIndex<ChainedDocsChecker.CHAINED_DOC>, IArchiveTransfer, IInfoData<ChainedDocsChecker.CHAINED_DOC[]>
    {
        /// <summary>
        /// Rows in list order; the row-editing methods index into this list, and the save and
        /// transfer methods write it in this order.
        /// </summary>
        protected List<ChainedDocsChecker.CHAINED_DOC> _RowCollection;
        /// <summary>
        /// Errors of the most recent operation, cleared by the row methods and ClearRows but not by
        /// Save, SaveAs, DB_CopyTo or TransferToArchive, which only append.
        /// </summary>
        protected List<CManageError> _LastExceptions;

        public ChainedDocsIndex(CBaseSystemContext baseSystemContext, string docUID)
            : base(baseSystemContext, docUID)
        {
            // The lists are created here so every other method can use them without null checks.
            _RowCollection = new List<ChainedDocsChecker.CHAINED_DOC>();
            _BaseSystemContext = baseSystemContext;

            _LastExceptions = new List<CManageError>();

            DocUID = docUID;
        }

        public void AddRow(ChainedDocsChecker.CHAINED_DOC row)
        {
            _LastExceptions.Clear();

            _RowCollection.Add(row);
        }

        /// <summary>
        /// Empties the rows and the error list, so SetRows, Load, Delete and TransferFromArchive
        /// also discard earlier errors.
        /// </summary>
        public void ClearRows()
        {
            if (_RowCollection.Count > 0)
            {
                _RowCollection.Clear();
            }

            _LastExceptions.Clear();
        }

        /// <summary>
        /// Opens the connection if needed, empties the in-memory rows, then removes the stored link
        /// for DocUID and records the returned error on failure.
        /// </summary>
        public override bool Delete(OdbcConnection conn)
        {
            if (conn.State != System.Data.ConnectionState.Open)
            {
                conn.Open();
            }

            bool retVal = true;

            this.ClearRows();

            BoolResult boolRes = ChainedDocsChecker.DELETE_CHAIN_LINK(this.DocUID, null, conn, false);
            retVal = boolRes.Result;
            if (!retVal)
            {
                _LastExceptions.Add(boolRes.Error);
            }

            return retVal;
        }

        /// <summary>
        /// An index outside 0..Count-1 makes RemoveAt throw; the exception is recorded and the list
        /// stays unchanged.
        /// </summary>
        public void DeleteRow(int rowIdx)
        {
            _LastExceptions.Clear();

            try
            {
                _RowCollection.RemoveAt(rowIdx);
            }
            catch (Exception exc)
            {
                _LastExceptions.Add(new CManageError(exc.ToString()));
            }
        }

        /// <summary>
        /// Replaces the row at rowIdx by removing it and inserting the new row at the same place.
        /// With 3 rows, EditRow(r, 1) leaves r at index 1. If rowIdx is 3, RemoveAt fails first, so
        /// nothing changes and the error is recorded.
        /// </summary>
        public void EditRow(ChainedDocsChecker.CHAINED_DOC row, int rowIdx)
        {
            _LastExceptions.Clear();

            try
            {
                _RowCollection.RemoveAt(rowIdx);
                _RowCollection.Insert(rowIdx, row);
            }
            catch (Exception exc)
            {
                _LastExceptions.Add(new CManageError(exc.ToString()));
            }
        }

        public ChainedDocsChecker.CHAINED_DOC[] GetInfoData()
        {
            return this.GetRows();

        }

        /// <summary>
        /// Returns null, with the error recorded, when rowIdx is outside the list.
        /// </summary>
        public ChainedDocsChecker.CHAINED_DOC GetRow(int rowIdx)
        {
            _LastExceptions.Clear();

            try
            {
                return _RowCollection.ElementAt(rowIdx);
            }
            catch (Exception exc)
            {
                _LastExceptions.Add(new CManageError(exc.ToString()));
                return null;
            }
        }

        /// <summary>
        /// Returns a new array, so changes to it do not reach _RowCollection.
        /// </summary>
        public ChainedDocsChecker.CHAINED_DOC[] GetRows()
        {
            _LastExceptions.Clear();

            try
            {
                return _RowCollection.ToArray();
            }
            catch (Exception exc)
            {
                _LastExceptions.Add(new CManageError(exc.ToString()));
                return null;
            }
        }

        /// <summary>
        /// rowIdx may equal Count, which appends; a larger index is recorded as an error.
        /// </summary>
        public void InsertRow(ChainedDocsChecker.CHAINED_DOC row, int rowIdx)
        {
            _LastExceptions.Clear();

            try
            {
                _RowCollection.Insert(rowIdx, row);
            }
            catch (Exception exc)
            {
                _LastExceptions.Add(new CManageError(exc.ToString()));
            }
        }

        public override bool Load(OdbcConnection conn)
        {
            if (conn.State != System.Data.ConnectionState.Open)
            {
                conn.Open();
            }

            this.ClearRows();

            bool bHasError = false;
            // Passes false as the final flag, where the archive transfer methods pass true.
            ChainedDocsChecker.CHAINED_DOC[] retVal = ChainedDocsChecker.GetChainedDocs(DocUID, conn, out bHasError, this._BaseSystemContext.CurrentCultureInfo, false);

            // Rows are added even when bHasError is set, so a failed load can still leave partial
            // rows.
            _RowCollection.AddRange(retVal);

            if (bHasError)
            {
                // Falls back to a fixed message when the checker reports no error text.
                string sErrVal = ChainedDocsChecker.GetLastError();
                if (string.IsNullOrEmpty(sErrVal))
                {
                    sErrVal = "Unbekannte Fehler beim Laden von Verlinkungen.";
                }
                _LastExceptions.Add(new CManageError(sErrVal));
            }
            
            return !bHasError;
        }

        /// <summary>
        /// Unlike Load and Delete, this does not open the connection itself. If deleting the old
        /// links fails, the error is recorded but the rows are still written and the result can
        /// still be true.
        /// </summary>
        public override bool Save(OdbcConnection conn)
        {
            BoolResult boolRes = ChainedDocsChecker.DELETE_CHAIN_LINKS(this.DocUID, conn, false);
            if (!BoolResult.ToBool(boolRes))
            {
                string sErr = boolRes.Error != null ? boolRes.Error.ToString() : "";
                _LastExceptions.Add(new CManageError("Beim Speichern könnte alte Zustand nicht gelöscht werden. " + sErr));
            }

            bool retVal = true;

            // Stops at the first link that cannot be created. Links written before it remain, so a
            // false result can leave a partial set.
            foreach (ChainedDocsChecker.CHAINED_DOC row in _RowCollection)
            {
                BoolResult boolRes2 = ChainedDocsChecker.CREATE_CHAIN_LINK(this.DocUID, row, conn, false);
                if (!BoolResult.ToBool(boolRes2))
                {
                    string sErr = boolRes2.Error != null ? boolRes2.Error.ToString() : "";
                    _LastExceptions.Add(new CManageError(" " + sErr));
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same steps as Save, but the in-memory rows are written under sDocUID; DocUID itself is
        /// not changed.
        /// </summary>
        public override bool SaveAs(OdbcConnection conn, string sDocUID)
        {
            BoolResult boolRes = ChainedDocsChecker.DELETE_CHAIN_LINKS(sDocUID, conn, false);
            if (!BoolResult.ToBool(boolRes))
            {
                string sErr = boolRes.Error != null ? boolRes.Error.ToString() : "";
                _LastExceptions.Add(new CManageError("Beim Speichern als (HeftID:" + sDocUID + ") könnte alte Zustand nicht gelöscht werden. " + sErr ));
            }

            bool retVal = true;

            foreach (ChainedDocsChecker.CHAINED_DOC row in _RowCollection)
            {
                BoolResult boolRes2 = ChainedDocsChecker.CREATE_CHAIN_LINK(sDocUID, row, conn, false);
                if (!BoolResult.ToBool(boolRes2))
                {
                    string sErr = boolRes2.Error != null ? boolRes2.Error.ToString() : "";
                    _LastExceptions.Add(new CManageError("Fehler beim Speichern als (HeftID: "+sDocUID+") " + sErr));
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Creates the stored links of this document once more under sNewUID (the in-memory rows
        /// are not used). Stops at the first link that cannot be written.
        /// </summary>
        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
        {
            if (conn.State != System.Data.ConnectionState.Open)
            {
                conn.Open();
            }

            bool bHasError = false;
            ChainedDocsChecker.CHAINED_DOC[] links = ChainedDocsChecker.GetChainedDocs(DocUID, conn, out bHasError, this._BaseSystemContext.CurrentCultureInfo, false);
            if (bHasError)
            {
                // Records the checker's last error as it is, with no fallback text, unlike Load.
                _LastExceptions.Add(new CManageError(ChainedDocsChecker.GetLastError()));
                return false;
            }

            foreach (ChainedDocsChecker.CHAINED_DOC link in links)
            {
                BoolResult boolRes = ChainedDocsChecker.CREATE_CHAIN_LINK(sNewUID, link, conn, false);
                if (!BoolResult.ToBool(boolRes))
                {
                    // Uses the error from the result when there is one, otherwise a message naming
                    // the target UID.
                    _LastExceptions.Add(boolRes.Error ?? new CManageError("Fehler beim Kopieren der Verlinkungen (HeftID: " + sNewUID + ")"));
                    return false;
                }
            }

            return true;
        }

        public void SetInfoData(ChainedDocsChecker.CHAINED_DOC[] infoData)
        {
            this.SetRows(infoData);
        }

        /// <summary>
        /// ClearRows runs first, so earlier rows and errors are gone before the new array is added.
        /// </summary>
        public void SetRows(ChainedDocsChecker.CHAINED_DOC[] rows)
        {
            this.ClearRows();
            _RowCollection.AddRange(rows);
        }

        /// <summary>
        /// Uses its own connection from ConnStrUD and disposes it on return. It reads with the
        /// final flag true and otherwise follows Load: the rows are replaced, rows read are kept
        /// even on error, and the empty error text falls back to a fixed message.
        /// </summary>
        public bool TransferFromArchive(string archiveDocUID)
        {
            bool retVal = true;

            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
            conn.Open();

            this.ClearRows();

            bool bHasError = false;
            ChainedDocsChecker.CHAINED_DOC[] res = ChainedDocsChecker.GetChainedDocs(archiveDocUID, conn, out bHasError, this._BaseSystemContext.CurrentCultureInfo, true);

            _RowCollection.AddRange(res);

            if (bHasError)
            {
                string sErrVal = ChainedDocsChecker.GetLastError();
                if (string.IsNullOrEmpty(sErrVal))
                {
                    sErrVal = "Unbekannte Fehler beim Laden von Verlinkungen.";
                }
                _LastExceptions.Add(new CManageError(sErrVal));
            }
            
            retVal = !bHasError;
            return retVal;
            }
        }

        /// <summary>
        /// Writes the in-memory rows under archiveDocUID on its own connection, with the final flag
        /// true in both the delete and create calls. A failed delete is recorded without changing
        /// the result, and the first failed row stops the loop and returns false.
        /// </summary>
        public bool TransferToArchive(string archiveDocUID)
        {
            bool retVal = true;
            
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
            conn.Open();

            BoolResult boolRes = ChainedDocsChecker.DELETE_CHAIN_LINKS(archiveDocUID, conn, true);
            if (!BoolResult.ToBool(boolRes))
            {
                string sErr = boolRes.Error != null ? boolRes.Error.ToString() : "";
                _LastExceptions.Add(new CManageError("Beim Speichern Archiv (ArchivID:" + archiveDocUID + ") könnte alte Zustand nicht gelöscht werden. " + sErr));
            }

            foreach (ChainedDocsChecker.CHAINED_DOC row in _RowCollection)
            {
                BoolResult boolRes2 = ChainedDocsChecker.CREATE_CHAIN_LINK(archiveDocUID, row, conn, true);
                if (!BoolResult.ToBool(boolRes2))
                {
                    string sErr = boolRes2.Error != null ? boolRes2.Error.ToString() : "";
                    _LastExceptions.Add(new CManageError("Fehler beim Speichern in Archiv (ArchivID: " + archiveDocUID + ") " + sErr));
                    retVal = false;
                    break;
                }
            }

            return retVal;
            }
        }
    }
}
