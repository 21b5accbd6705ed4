/*
 * Holds one SYS_BU_MAIN row for the document identified by DocUID and moves it between the
 * in-memory SysBuMainInfoBase object, the live table and an archive through the SysBuMain helpers.
 * Load, Save, SaveAs and Delete work on a connection the caller passes in and open it if needed.
 * The Transfer methods open and close their own connection built from the context's ConnStrUD
 * string. Each operation returns a bool and adds its failures to a shared error list that
 * LastExceptions exposes. GetHashStringFromData fingerprints the current row, and DB_CopyTo copies
 * the stored row to a new ID entirely in SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

using Dralalio.Common;
using Dralalio.UACommon.ExtendedDocIndex;

using UAManagement;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Serializer;

namespace Dralalio.UACommon
{
    /// <summary>
    /// Data, GetInfoData and SetInfoData all read or replace the same _MainRow field, so a row set
    /// through one of them is what the others return and what Save writes.
    /// </summary>
    public class SysBuMainIndex : IExtendedDocIndex, IArchiveTransfer, IInfoData<SysBuMainInfoBase>
    {
        /// <summary>
        /// Can become null after Load or a TransferFromArchive call finds no row. Callers then get
        /// null from Data and GetInfoData, and GetHashStringFromData returns an empty string.
        /// </summary>
        protected SysBuMainInfoBase _MainRow;
        /// <summary>
        /// Load, Save, SaveAs and the four Transfer methods clear this list on entry. Delete only
        /// appends to it, so a Delete error stays in the list until one of those clearing calls
        /// runs.
        /// </summary>
        protected List<CManageError> _LastExceptions;

        /// <summary>
        /// Becomes true after a successful archive transfer in either direction. TransferToArchive
        /// sets it back to false when the archive write fails.
        /// </summary>
        private bool _IsArchived = false;

        public SysBuMainInfoBase Data
        {
            get { return _MainRow; }
            set { _MainRow = value; }
        }

        public CManageError[] LastExceptions
        {
            // ToArray returns a new array, so later clearing or appending does not change an array
            // a caller already holds.
            get { return _LastExceptions.ToArray(); }
        }

        public bool IsArchived
        {
            get { return _IsArchived; }
            set { _IsArchived = value; }
        }

        /// <summary>
        /// Starts with an empty error list and a fresh row, so Data is not null before the first
        /// Load. InitDefaultData can replace this row with explicit default values.
        /// </summary>
        public SysBuMainIndex(CBaseSystemContext baseSystemContext, string docUID)
            : base(baseSystemContext, docUID)
        {
            _LastExceptions = new List<CManageError>();
            _MainRow = new SysBuMainInfoBase();
        }

        public override bool Delete(OdbcConnection conn)
        {
            // The connection is opened only if it is not already open, and it is left open
            // afterwards. Closing it stays the caller's job, and Load, Save and SaveAs follow the
            // same rule.
            if (conn.State != ConnectionState.Open) { conn.Open(); }
            bool ret = true;
            // Deletes the rows for this object's DocUID. A false Result adds the helper's error to
            // the list and makes the method return false.
            var brRet = SysBuMain.DeleteByHeftID(DocUID, conn);
            if (!brRet.Result)
            {
                ret = false;
                _LastExceptions.Add(brRet.Error);
            }
            return ret;
        }

        public override bool Load(OdbcConnection conn)
        {
            _LastExceptions.Clear();
            if (conn.State != ConnectionState.Open) { conn.Open(); }
            bool ret = true;
            // Returns null when SYS_BU_MAIN has no row for DocUID, which leads to the
            // document-table check below.
            _MainRow = SysBuMain.GetByHeftID(DocUID, conn);

            if (_MainRow == null)
            {

                // probably Classic data import
                bool isClassicImport = false;
                using (var valCmd = new OdbcCommand("select ZIELARO from SYS_DMS_HEFT where ID =?", conn))
                {
                    valCmd.Parameters.AddWithValue("", DocUID);
                    using (var reader = valCmd.ExecuteReader())
                    {
                        // True as soon as SYS_DMS_HEFT has any row with ID = DocUID; the ZIELARO
                        // value itself is never read.
                        isClassicImport = reader.Read();
                    }
                }

                // Only a missing document record counts as an error. A document that exists
                // without a SYS_BU_MAIN row makes Load return true, with _MainRow null and
                // _IsLoaded unchanged.
                if (!isClassicImport)
                {
                    ret = false;
                    _LastExceptions.Add(new CManageError("Fehler beim Laden des Index."));
                }
            }
            else
            {
                _IsLoaded = true;
            }
            return ret;
        }

        public override bool Save(OdbcConnection conn)
        {
            _LastExceptions.Clear();
            if (conn.State != ConnectionState.Open) { conn.Open(); }
            bool ret = true;
            // The Result from SaveToDB alone decides the return value; its Error is added to the
            // list when the write fails.
            var brRet = SysBuMain.SaveToDB(_MainRow, DocUID, conn);
            if (!brRet.Result)
            {
                ret = false;
                _LastExceptions.Add(brRet.Error);
            }
            return ret;
        }

        public override bool SaveAs(OdbcConnection conn, string sDocUID)
        {
            _LastExceptions.Clear();
            if (conn.State != ConnectionState.Open) { conn.Open(); }
            bool ret = true;
            // Writes the current row under sDocUID. This object's DocUID is not changed, so later
            // Save, Load or Delete calls still use the original ID.
            var brRet = SysBuMain.SaveToDB(_MainRow, sDocUID, conn);
            if (!brRet.Result)
            {
                ret = false;
                _LastExceptions.Add(brRet.Error);
            }
            return ret;
        }

        public bool TransferFromArchive(string archiveDocUID)
        {
            _LastExceptions.Clear();
            bool ret = true;
            // Each Transfer method opens its own connection from ConnStrUD and closes it before
            // returning. The caller's connections are not involved.
            OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD);
            conn.Open();

            // Reads the archived row stored under archiveDocUID, not DocUID. A null result
            // replaces the previous _MainRow with null even though the method then reports
            // failure.
            _MainRow = SysBuMain.GetFromArc(archiveDocUID, conn);

            if (_MainRow == null)
            {
                ret = false;
                _LastExceptions.Add(new CManageError("Fehler beim Laden des Index aus dem Archiv."));
            }
            else
            {
                _IsLoaded = true;
                _IsArchived = true;
            }

            conn.Close();
            conn.Dispose();
            return ret;
        }

        public bool TransferToArchive(string archiveDocUID)
        {
            _LastExceptions.Clear();
            bool ret = true;
            BoolResult brRet = new BoolResult(true, string.Empty);
            OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD);
            conn.Open();

            // Writes the current row to the archive under archiveDocUID.
            brRet = SysBuMain.SaveToArc(_MainRow, archiveDocUID, conn);

            // Set before the result is checked and cleared below on failure, so after the method
            // returns IsArchived matches whether SaveToArc succeeded.
            _IsArchived = true;

            if (!brRet.Result)
            {
                _LastExceptions.Add(brRet.Error);
                ret = false;
                _IsArchived = false;
            }

            conn.Close();
            conn.Dispose();
            return ret;
        }


        public bool TransferFromArchive()
        {
            _LastExceptions.Clear();
            bool ret = true;
            OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD);
            conn.Open();

            // Works like the overload that takes an ID, but reads the archive under this object's
            // DocUID.
            _MainRow = SysBuMain.GetFromArc(DocUID, conn);

            if (_MainRow == null)
            {
                ret = false;
                _LastExceptions.Add(new CManageError("Fehler beim Laden des Index."));
            }
            else
            {
                _IsLoaded = true;
                _IsArchived = true;
            }

            conn.Close();
            conn.Dispose();
            return ret;
        }

        public bool TransferToArchive()
        {
            _LastExceptions.Clear();
            bool ret = true;
            BoolResult brRet = new BoolResult(true, string.Empty);
            OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD);
            conn.Open();

            // Works like the overload that takes an ID, but writes to the archive under this
            // object's DocUID.
            brRet = SysBuMain.SaveToArc(_MainRow, DocUID, conn);

            _IsArchived = true;

            if (!brRet.Result)
            {
                _LastExceptions.Add(brRet.Error);
                ret = false;
                _IsArchived = false;
            }

            conn.Close();
            conn.Dispose();
            return ret;
        }

        public SysBuMainInfoBase GetInfoData()
        {
            return _MainRow;
        }

        public void SetInfoData(SysBuMainInfoBase infoData)
        {
            _MainRow = infoData;
        }
        /// <summary>
        /// Serialises the row to XML, turns the text into bytes with Encoding.Default and hashes
        /// them. A null row and a failed serialisation both give an empty string, so the result
        /// alone cannot tell these cases apart.
        /// </summary>
        public string GetHashStringFromData()
        {
            // Serialise SysBuMainInfoBase and return Hash
            string hashstring = "";
            if (_MainRow != null)
            {
                string sXml = "";
                if (CXmlSerializer.Serialise(_MainRow, out sXml))
                {
                    // The bytes depend on the machine's default encoding, so text with non-ASCII
                    // characters can hash differently on machines whose defaults differ.
                    Byte[] XmlByteOut = System.Text.Encoding.Default.GetBytes(sXml);
                    hashstring = common_cs.CHelpers.ComputeHash(XmlByteOut);
                }
            }
            return hashstring;
        }

        internal void InitDefaultData()
        {
            // Every string is set to empty, every number to 0 and every date to 1900-01-01. KONTO
            // and UKNR are the exceptions at -1, and RG_ART is null.
            _MainRow = new SysBuMainInfoBase()
            {
                WKZ = "",
                BRUTTO = 0,
                NETTO = 0,
                SH = "",
                BELEGFELD1 = "",
                BELEGDATUM = new DateTime(1900, 1, 1),
                KONTO = -1,
                UST_ID = "",
                FAELLIGKEIT = new DateTime(1900, 1, 1),
                SL_BU = "",
                GKONTO = 0,
                BUTEXT = "",
                KOST1 = "",
                KOST2 = "",
                KOSTMENGE = "",
                BELEGFELD2 = "",
                MWST = 0,
                BELEGART = 0,
                SA = 0,
                BKZ = 0,
                EING_DATUM = new DateTime(1900, 1, 1),
                MW1 = 0,
                MWST_BETRAG_1 = 0,
                MW2 = 0,
                MWST_BETRAG_2 = 0,
                KST = "",
                KTR = "",
                ZKZ = 0,
                N_T = 0,
                SK_PERCENT = 0,
                SK_SKONTOABZUG = 0,
                SK_T = 0,
                RA = 0,
                BLZ = "",
                BANKKONTO = "",
                VERWENDUNGSZWECK = "",
                SK_FRIST = new DateTime(1900, 1, 1),
                AUFTR_NR_ = "",
                KONTO_BEZ_ = "",
                GKONTO_BEZ_ = "",
                KOST_1_BEZ_ = "",
                KOST_2_BEZ_ = "",
                UKNR = -1,
                SYS_STRING_01 = "",
                SYS_STRING_02 = "",
                SYS_STRING_03 = "",
                SYS_STRING_04 = "",
                SYS_STRING_05 = "",
                SYS_STRING_06 = "",
                SYS_STRING_07 = "",
                SYS_STRING_08 = "",
                SYS_STRING_09 = "",
                SYS_STRING_10 = "",
                SYS_DATUM_01 = new DateTime(1900, 1, 1),
                SYS_DATUM_02 = new DateTime(1900, 1, 1),
                SYS_DATUM_03 = new DateTime(1900, 1, 1),
                SYS_DATUM_04 = new DateTime(1900, 1, 1),
                SYS_DATUM_05 = new DateTime(1900, 1, 1),
                LEISTUNGSDATUM = new DateTime(1900, 1, 1),
                RG_ART = null
            };
        }

        /// <summary>
        /// Clones this Indexdata-Object to a new Object with new HeftID
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="sNewUID"></param>
        /// <returns></returns>
        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
        {
            // Counts the source rows first, and the insert must affect exactly that many rows to
            // count as success. Example: 1 source row needs an insert result of 1; with no source
            // rows 0 rows are copied and 0 == 0 gives true.
            int iCount = 0;

            using (var valCmd = new OdbcCommand("select count(HEFT_ID) from SYS_BU_MAIN where HEFT_ID =?", conn))
            {
                valCmd.Parameters.AddWithValue("", DocUID);

                object o = valCmd.ExecuteScalar();
                // A count result that does not parse as an integer is treated as 0.
                if (!int.TryParse(o.ToString(), out iCount)) iCount = 0;
            }

            bool bRet = false;
            // Both column lists must keep the same order.
            // The new UID goes in as a literal with single quotes doubled, and null
            // becomes an empty string; the source ID stays a parameter.
            string sql1 = @"insert into SYS_BU_MAIN (
HEFT_ID
,WKZ
,BRUTTO
,NETTO
,SH
,BELEGFELD1
,BELEGDATUM
,KONTO
,UST_ID
,FAELLIGKEIT
,SL_BU
,GKONTO
,BUTEXT
,KOST1
,KOST2
,KOSTMENGE
,BELEGFELD2
,MWST
,BELEGART
,SA
,BKZ
,EING_DATUM
,MW1
,MWST_BETRAG_1
,MW2
,MWST_BETRAG_2
,KST
,KTR
,ZKZ
,N_T
,SK_PERCENT
,SK_SKONTOABZUG
,SK_T
,RA
,BLZ
,BANKKONTO
,VERWENDUNGSZWECK
,SK_FRIST
,AUFTR_NR_
,KONTO_BEZ_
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
,RG_ART
,LEISTUNGSDATUM
) select '" + (sNewUID ?? string.Empty).Replace("'", "''") + @"'
,WKZ
,BRUTTO
,NETTO
,SH
,BELEGFELD1
,BELEGDATUM
,KONTO
,UST_ID
,FAELLIGKEIT
,SL_BU
,GKONTO
,BUTEXT
,KOST1
,KOST2
,KOSTMENGE
,BELEGFELD2
,MWST
,BELEGART
,SA
,BKZ
,EING_DATUM
,MW1
,MWST_BETRAG_1
,MW2
,MWST_BETRAG_2
,KST
,KTR
,ZKZ
,N_T
,SK_PERCENT
,SK_SKONTOABZUG
,SK_T
,RA
,BLZ
,BANKKONTO
,VERWENDUNGSZWECK
,SK_FRIST
,AUFTR_NR_
,KONTO_BEZ_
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
,RG_ART
,LEISTUNGSDATUM
from SYS_BU_MAIN where HEFT_ID = ?";
            try
            {

                using (var clCmd = new OdbcCommand(sql1, conn))
                {
                    // Only the source ID is bound here; the new ID is already part of the SQL
                    // text.
                    clCmd.Parameters.AddWithValue("", DocUID);
                    // Success means the number of inserted rows equals the count taken above.
                    bRet = clCmd.ExecuteNonQuery() == iCount;
                }
            }
            catch (Exception ex)
            {
                string sMessage = @"Fehler in SysBuMainIndex.DB_CopyTo." + Environment.NewLine + ex.ToString();
                // Any database error gives false. Nothing is added to _LastExceptions here, so the
                // caller gets only the bool.
                bRet = false;
            }

            return bRet;
        }
    }
}
