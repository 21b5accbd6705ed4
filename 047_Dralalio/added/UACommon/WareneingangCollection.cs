// Missing own type: the goods-receipt lines (SYS_WARENEINGANG, archive copy
// SYS_WARENEINGANG_ARC) of one document as an extended document index of CapIndexCollection
// (IDX_TYPE.WARENEINGANG_INDEX). Storage is done by UAManagement.Wawi.Wareneingang; the shape
// follows the sibling WawiOrderCollection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Context;
using UAManagement.Wawi;
using Dralalio.UACommon.ExtendedDocIndex;

namespace Dralalio.UACommon
{
    public class WareneingangCollection : IExtendedDocIndex, IArchiveTransfer, IInfoData<WareneingangInfo[]>
    {
        private readonly List<WareneingangInfo> _RowCollection = new List<WareneingangInfo>();

        public WareneingangCollection(CBaseSystemContext baseSystemContext, string docUID)
            : base(baseSystemContext, docUID)
        {
        }

        public WareneingangInfo[] GetInfoData()
        {
            return _RowCollection.ToArray();
        }

        public void SetInfoData(WareneingangInfo[] infoData)
        {
            _RowCollection.Clear();
            if (infoData != null)
                _RowCollection.AddRange(infoData);
        }

        public override bool Load(OdbcConnection conn)
        {
            _RowCollection.Clear();
            try
            {
                _RowCollection.AddRange(Wareneingang.GetAllByHeftID(DocUID, conn));
                _IsLoaded = true;
            }
            catch (Exception)
            {
                _IsLoaded = false;
            }
            return _IsLoaded;
        }

        /// <summary>Writes every line under this document; a failing line does not stop the
        /// others, the result is false if any failed.</summary>
        public override bool Save(OdbcConnection conn)
        {
            return SaveRows(_RowCollection, DocUID, false, conn);
        }

        /// <summary>Writes copies of the lines (new line IDs) under sDocUID; the collection keeps
        /// its own document and lines.</summary>
        public override bool SaveAs(OdbcConnection conn, string sDocUID)
        {
            return SaveRows(_RowCollection, sDocUID, true, conn);
        }

        public override bool Delete(OdbcConnection conn)
        {
            BoolResult res = Wareneingang.DeleteByDocUID(DocUID, conn);
            if (res.Result)
                _RowCollection.Clear();
            return res.Result;
        }

        /// <summary>Copies the stored lines of this document to sNewUID with new line IDs.</summary>
        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
        {
            try
            {
                return SaveRows(Wareneingang.GetAllByHeftID(DocUID, conn), sNewUID, true, conn);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool TransferToArchive(string archiveDocUID)
        {
            bool result = true;
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                foreach (WareneingangInfo row in _RowCollection)
                {
                    if (!Wareneingang.SaveToArc(row, archiveDocUID, conn))
                        result = false;
                }
            }
            return result;
        }

        public bool TransferFromArchive(string archiveDocUID)
        {
            bool result = true;
            _RowCollection.Clear();
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                _RowCollection.AddRange(Wareneingang.LoadFromArc(archiveDocUID, conn, ref result));
            }
            return result;
        }

        // Wareneingang.Save keys a line by WK_ID and files it under its LIEF_HEFT_ID, so both are
        // set on the line for the write; a copy gets a new WK_ID and the line keeps its own
        // values afterwards.
        private static bool SaveRows(IEnumerable<WareneingangInfo> rows, string sDocUID, bool asCopy, OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();

            bool result = true;
            foreach (WareneingangInfo row in rows)
            {
                string oldId = row.WK_ID;
                string oldHeft = row.LIEF_HEFT_ID;
                if (asCopy || string.IsNullOrEmpty(row.WK_ID))
                    row.WK_ID = Guid.NewGuid().ToString("N").ToUpper();
                row.LIEF_HEFT_ID = sDocUID;
                if (!Wareneingang.Save(row, sDocUID, conn).Result)
                    result = false;
                if (asCopy)
                {
                    row.WK_ID = oldId;
                    row.LIEF_HEFT_ID = oldHeft;
                }
            }
            return result;
        }
    }
}
