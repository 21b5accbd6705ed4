/*
 * Keeps the split rows of one document in memory and moves them to and from the database through
 * the static Kostenstellenaufteilung helpers. Load replaces the list with the stored rows for
 * DocUID, the row methods change only the list, and Save or SaveAs write the whole list back,
 * replacing what was stored. DB_CopyTo and TransferToArchive work from the database rather than
 * the list, while TransferFromArchive fills the list from the archive table without writing
 * anything.
 */
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement;
using UAManagement.Context;


namespace Dralalio.UACommon.Kostenstellenaufteilung
{
    public class KostenstellenaufteilungCollection : 
                                                     IExtendedDocIndex, 
                                                     ITableDocIndex<KostenstellenaufteilungInfo>,
                                                     IArchiveTransfer,
                                                     IInfoData<KostenstellenaufteilungInfo[]>

    {
        protected string _DocUID;
        private List<KostenstellenaufteilungInfo> _RowCollection;

        public KostenstellenaufteilungCollection(CBaseSystemContext baseSystemContext, string docUID)
            : base(baseSystemContext, docUID)
        {
            _BaseSystemContext = baseSystemContext;
            _DocUID            = docUID;
            _RowCollection     = new List<KostenstellenaufteilungInfo>();
        }

        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
        {
            // Reads the stored rows rather than _RowCollection, so unsaved edits are not copied,
            // and ERSTELLT keeps the stored values because Copy does not restamp.
            List<KostenstellenaufteilungInfo> infoList = Kostenstellenaufteilung.GetByDocUID(DocUID, conn);

            if (infoList == null)
                return false;

            return Kostenstellenaufteilung.Copy(sNewUID, infoList, conn).Result;
        }

        /// <summary>
        /// The in-memory rows are cleared only when the delete succeeded; on failure the list is
        /// left as it was.
        /// </summary>
        public override bool Delete(OdbcConnection conn)
        {
            BoolResult res = Kostenstellenaufteilung.DeleteByDocUID(DocUID, conn);
            if (res.Result)
                ClearRows();
            return res.Result;
        }

        public void DeleteRow(int rowIdx)
        {
            _RowCollection.RemoveAt(rowIdx);
        }

        /// <summary>
        /// Replaces the row at rowIdx; RemoveAt throws for an index outside 0..Count-1 before
        /// anything is inserted.
        /// </summary>
        public void EditRow(KostenstellenaufteilungInfo row, int rowIdx)
        {
            _RowCollection.RemoveAt(rowIdx);
            _RowCollection.Insert(rowIdx, row);
        }

        public KostenstellenaufteilungInfo[] GetInfoData()
        {
            return GetRows();
        }

        public KostenstellenaufteilungInfo GetRow(int rowIdx)
        {
            return _RowCollection.ElementAt(rowIdx);
        }

        public KostenstellenaufteilungInfo[] GetRows()
        {
            // Returns a new array each call, but its elements are the list's own objects, so
            // changing one changes the stored row.
            return _RowCollection.ToArray();
        }

        public void InsertRow(KostenstellenaufteilungInfo row, int rowIdx)
        {
            _RowCollection.Insert(rowIdx, row);
        }

        public override bool Load(OdbcConnection conn)
        {
            // Rows are cleared before reading, so a failed read leaves an empty list and IsLoaded
            // false rather than the old rows.
            ClearRows();
            List<KostenstellenaufteilungInfo> infoList = Kostenstellenaufteilung.GetByDocUID(DocUID, conn);

            if (infoList == null)
            {
                _IsLoaded = false;
            }
            else
            {
                _RowCollection.AddRange(infoList);
                _IsLoaded = true;
            }
            return _IsLoaded;
        }

        public override bool Save(OdbcConnection conn)
        {
            // Restamps ERSTELLT on every written row and may rewrite BU_ID on the list's own
            // objects.
            return Kostenstellenaufteilung.Save(DocUID, _RowCollection, conn).Result;
        }

        public override bool SaveAs(OdbcConnection conn, string sDocUID)
        {
            return Kostenstellenaufteilung.Save(sDocUID, _RowCollection, conn).Result;
        }

        public void SetInfoData(KostenstellenaufteilungInfo[] infoData)
        {
            SetRows(infoData);
        }

        public void SetRows(KostenstellenaufteilungInfo[] rows)
        {
            ClearRows();
            _RowCollection.AddRange(rows);
        }

        public void ClearRows() 
        {
            _RowCollection.Clear();
        }


        public void AddRow(KostenstellenaufteilungInfo row) 
        {
            _RowCollection.Add(row);  
        }

        #region IArchiveTransfer Member

        /// <summary>
        /// Copies the rows stored under DocUID into the archive table under archiveDocUID, keeping
        /// ERSTELLT; the source rows and the in-memory list stay untouched.
        /// </summary>
        public bool TransferToArchive(string archiveDocUID)
        {
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                List<KostenstellenaufteilungInfo> infoList = Kostenstellenaufteilung.GetByDocUID(DocUID, conn);

                if (infoList == null)
                    return false;

                return Kostenstellenaufteilung.SaveToArc(archiveDocUID, infoList, conn).Result;
            }
        }

        public bool TransferFromArchive(string archiveDocUID)
        {
            // The list is cleared before the read, so a failed archive read leaves it empty;
            // IsLoaded is not changed on this path.
            ClearRows();
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                List<KostenstellenaufteilungInfo> infoList = Kostenstellenaufteilung.GetByDocUIDfromArc(archiveDocUID, conn);

                if (infoList == null)
                    return false;

                _RowCollection.AddRange(infoList);
            }
            return true;
        }

        #endregion
    }
}
