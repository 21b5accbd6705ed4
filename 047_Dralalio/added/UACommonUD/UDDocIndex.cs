// UDDocIndex: the index of a capture (UD) document - the index fields of UADocIndex plus its booking
// (SYS_BU_MAIN row) and its splits (SYS_BU_SPLIT rows) as typed rows of dSBewegungsDaten. The source uses
// it but does not declare it; written from its callers. Reading and writing goes through the document's
// CapIndexCollection (SYS_INDEX, SYS_BU_MAIN, SYS_BU_SPLIT and the other capture indexes).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using common_cs;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement.Fibu;

namespace Dralalio.Common
{
    public class UDDocIndex : UADocIndex
    {
        private readonly CSystemContext _systemContext;
        private CapIndexCollection _cap;
        private readonly dSBewegungsDaten.SYS_BU_MAINDataTable _mainTable = new dSBewegungsDaten.SYS_BU_MAINDataTable();
        private dSBewegungsDaten.SYS_BU_MAINRow _mainRow;
        private dSBewegungsDaten.SYS_BU_SPLITDataTable _splitTable = new dSBewegungsDaten.SYS_BU_SPLITDataTable();

        public UDDocIndex(CSystemContext systemContext)
        {
            _systemContext = systemContext;
            _mainRow = _mainTable.NewSYS_BU_MAINRow();
            // the empty booking key a new booking starts with (SysBuMainIndex), read when it is archived
            _mainRow.SL_BU = "";
            _mainTable.AddSYS_BU_MAINRow(_mainRow);
        }

        /// <summary>The booking of the document (one row of SYS_BU_MAIN).</summary>
        public dSBewegungsDaten.SYS_BU_MAINRow Sys_bu_MainRow
        {
            get { return _mainRow; }
        }

        /// <summary>The splits of the booking (rows of SYS_BU_SPLIT).</summary>
        public dSBewegungsDaten.SYS_BU_SPLITDataTable Sys_bu_SplitDataTable
        {
            get { return _splitTable; }
            // The entry masks replace the splits as a whole with the rows of their grid.
            set { _splitTable = value; }
        }

        public bool HasSplit
        {
            get { return _splitTable.Rows.Count > 0; }
        }

        /// <summary>True when the archive aro is an invoice archive.</summary>
        public static bool IsRechnung(string sAro)
        {
            return CHelpers.IsRechnung(sAro);
        }

        #region Load / Save

        /// <summary>Loads the document sDocUID; returns the number of index fields read, -1 when reading failed.</summary>
        public int LoadFromDB(string sDocUID)
        {
            return LoadFromDB(_systemContext, sDocUID);
        }

        public override int LoadFromDB(CSystemContext systemContext, string sDocUID)
        {
            using (var conn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                return LoadFromDB(systemContext, sDocUID, conn);
            }
        }

        /// <summary>Loads index fields, booking and splits of sDocUID; returns the number of index fields, -1 when reading failed.</summary>
        public int LoadFromDB(CSystemContext systemContext, string sDocUID, OdbcConnection conn)
        {
            DocUID = sDocUID;
            _cap = new CapIndexCollection(systemContext.Data.GetBaseSystemContext(), sDocUID, true);
            bool ok = _cap.Load(conn);
            FromSysDocIndex(_cap.DocIndex);
            MainRowFromCap();
            SplitsFromCap();
            return ok ? IndexFields.Count : -1;
        }

        public override bool SaveToDB(CSystemContext systemContext)
        {
            return SaveToDB(systemContext, DocUID);
        }

        /// <summary>
        /// Writes index fields (SYS_INDEX), booking (SYS_BU_MAIN) and splits (SYS_BU_SPLIT) under the
        /// UID sDocUID; the document's other capture indexes are left as they are.
        /// </summary>
        public bool SaveToDB(CSystemContext systemContext, string sDocUID)
        {
            if (!string.IsNullOrEmpty(sDocUID) && sDocUID != DocUID)
            {
                DocUID = sDocUID;
                _cap = null;
            }
            CapIndexCollection cap = GetUpdatedCapCollection();
            using (var conn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                bool ok = cap.DocIndex.Save(conn);
                ok = cap.FibuMainIndex.Save(conn) && ok;
                ok = cap.FibuSplitIndex.Save(conn) && ok;
                return ok;
            }
        }

        /// <summary>Deletes all capture indexes (fields, booking, splits, ...) of the document sDocUID.</summary>
        public static bool Delete(string sDocUID, CSystemContext systemContext, OdbcConnection conn)
        {
            return CapIndexCollection.DeleteAll(sDocUID, systemContext, conn);
        }

        #endregion

        #region CapIndexCollection

        /// <summary>The capture index collection of the document (created once per UID).</summary>
        public CapIndexCollection GetCapCollection()
        {
            if (_cap == null || _cap.DocUID != DocUID)
                _cap = new CapIndexCollection(_systemContext.Data.GetBaseSystemContext(), DocUID, true);
            return _cap;
        }

        /// <summary>The capture index collection with this object's fields, booking and splits put into it.</summary>
        public CapIndexCollection GetUpdatedCapCollection()
        {
            CapIndexCollection cap = GetCapCollection();
            FillSysDocIndex(cap.DocIndex);
            SysBuMainInfoBase main = cap.FibuMainIndex.Data ?? new SysBuMainInfoBase();
            CopyRowToObject(_mainRow, main);
            cap.FibuMainIndex.SetInfoData(main);
            var splits = new List<SplitInfo>();
            foreach (DataRow row in _splitTable.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                var split = new SplitInfo();
                CopyRowToObject(row, split);
                split.HEFT_ID = DocUID;
                splits.Add(split);
            }
            cap.FibuSplitIndex.SetInfoData(splits.ToArray());
            return cap;
        }

        /// <summary>Takes the booking values over from the index fields into Sys_bu_MainRow.</summary>
        public void Refresh_SYS_BU_MAIN_Row()
        {
            CapIndexCollection cap = GetUpdatedCapCollection();
            cap.UpdateSysBuMainIndexFromSysIndex(false, false);
            MainRowFromCap();
        }

        /// <summary>Gross amount of the booking that the splits do not cover yet.</summary>
        public double GetRestBrutto()
        {
            CapIndexCollection cap = GetUpdatedCapCollection();
            return CapIndexCollection.GetRestBrutto(cap.FibuMainIndex, cap.FibuSplitIndex, _systemContext.Data.Fibu);
        }

        /// <summary>Writes the split listing of the document into the text file sFileName.</summary>
        public bool CreateAufteilungsText(string sFileName, UAManagement.Archiv.FieldInputMaskConfig mconfig)
        {
            CapIndexCollection cap = GetUpdatedCapCollection();
            bool bAdata = _systemContext.Data.Fibu == FIBU.ADAV9;
            using (var sw = new StreamWriter(sFileName, false, System.Text.Encoding.Default))
            {
                return CapIndexCollection.CreateAufteilungsText(sw, cap, bAdata, 0, _systemContext.Data.Fibu, mconfig);
            }
        }

        private void MainRowFromCap()
        {
            _mainTable.Clear();
            _mainRow = _mainTable.NewSYS_BU_MAINRow();
            if (_cap != null && _cap.FibuMainIndex != null && _cap.FibuMainIndex.Data != null)
                CopyObjectToRow(_cap.FibuMainIndex.Data, _mainRow);
            _mainRow["HEFT_ID"] = DocUID ?? string.Empty;
            _mainTable.AddSYS_BU_MAINRow(_mainRow);
        }

        private void SplitsFromCap()
        {
            _splitTable.Clear();
            if (_cap == null || _cap.FibuSplitIndex == null) return;
            foreach (SplitInfo split in _cap.FibuSplitIndex.GetInfoData() ?? new SplitInfo[0])
            {
                DataRow row = _splitTable.NewRow();
                CopyObjectToRow(split, row);
                _splitTable.Rows.Add(row);
            }
        }

        #endregion

        #region Booking number

        /// <summary>
        /// Gives the document the client's next voucher number when its archive has a field
        /// "Belegnummer" and SYS_H_NR is still empty (under the client's lock, waiting at most five
        /// minutes). Returns true when a number was given.
        /// </summary>
        public bool UpdateBelegNr(CMandantContext mandantContext, OdbcConnection con)
        {
            string sys_aro = GetIndexField("SYS_ARO");
            if (string.IsNullOrEmpty(sys_aro)) return false;
            if (!UAManagement.BoolResult.ToBool(UAManagement.Archiv.Feld.IsFeldExist(sys_aro, "Belegnummer", con))) return false;
            if (!string.IsNullOrEmpty(GetIndexField("SYS_H_NR"))) return false;

            // The client-wide lock keeps two workstations from taking the same number.
            var sysLock = new UAManagement.SystemClasses.SystemLock(UAManagement.SystemClasses.SystemLock.LockTypes.MANDANT_LOCK,
                string.Format("{0}_{1}_{2}", mandantContext.Data.MandantNr, mandantContext.Data.Kanzlei, mandantContext.Data.GlbBetriebNr),
                mandantContext.Data.UserContext.Data.StrKuerzel, 5, 150, mandantContext.Data.SystemContext.Data.DBContext.DbType);
            if (sysLock.WaitForAccess(new TimeSpan(0, 5, 0), con) != UAManagement.SystemClasses.SystemLock.LockResult.LOCK)
                return false;
            SetIndexField("SYS_H_NR", mandantContext.Data.AdataBelegnummer.ToString());
            SetIndexField("Belegnummer", mandantContext.Data.AdataBelegnummer.ToString());
            mandantContext.Data.BELEGNUMMER++;
            sysLock.ReleaseLock(con);
            return true;
        }

        #endregion

        #region Copy by column name

        private static void CopyObjectToRow(object source, DataRow row)
        {
            foreach (PropertyInfo p in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0 || !row.Table.Columns.Contains(p.Name)) continue;
                DataColumn col = row.Table.Columns[p.Name];
                object value = p.GetValue(source, null);
                if (value == null)
                {
                    row[col] = DBNull.Value;
                    continue;
                }
                try
                {
                    row[col] = col.DataType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, col.DataType);
                }
                catch (Exception)
                {
                    row[col] = DBNull.Value;
                }
            }
        }

        private static void CopyRowToObject(DataRow row, object target)
        {
            foreach (PropertyInfo p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanWrite || p.GetIndexParameters().Length > 0 || !row.Table.Columns.Contains(p.Name)) continue;
                object value = row[p.Name];
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (value == null || value == DBNull.Value)
                {
                    if (!p.PropertyType.IsValueType || Nullable.GetUnderlyingType(p.PropertyType) != null)
                        p.SetValue(target, null, null);
                    continue;
                }
                try
                {
                    p.SetValue(target, t.IsInstanceOfType(value) ? value : Convert.ChangeType(value, t), null);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion
    }
}
