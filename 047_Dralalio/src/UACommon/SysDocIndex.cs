/*
 * Keeps a document's free-form index as name/value pairs in a dictionary, loaded from and saved to
 * SYS_INDEX rows keyed by HEFT_ID through the SysIndex helpers. Load fills the dictionary, keeping
 * the first value when a name repeats, and takes ParentDocUID from the UID_PARENT entry. Callers
 * read and change entries through GetIndexField, SetIndexField (which normalises known date
 * fields), the info-data methods and the Wiedervorlage helpers. Save or SaveAs then stores them on
 * a connection that is opened if needed. Failures are caught, kept in _LastExceptions and returned
 * as false, while CheckIndex, DB_CopyTo and TransferFromArchive work on the table or archive
 * directly.
 */
using Dralalio.Common;
using Dralalio.UACommon.ExtendedDocIndex;

using System;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;
using UAManagement.Wiedervorlage;
using UAManagement.Fibu;
using common_cs;

namespace Dralalio.UACommon
{
    public class SysDocIndex : IExtendedDocIndex, IDictionaryDocIndex<string>, IInfoData<StringKeyValuePaarInfo[]>, IArchiveTransfer
    {
        /// <summary>
        /// Result of CheckIndex. ERROR covers bad input or a count that cannot be read, and
        /// NO_EXIST means SYS_INDEX has no row for the ID. The two EXIST values depend on a second
        /// count that joins SYS_DMS_HEFT.
        /// </summary>
        public enum IndexCheckRet
        {
            ERROR = 0,
            NO_EXIST = 1,
            EXIST_LINKED = 2,
            EXIST_NO_LINKED = 3

        }
        /// <summary>
        /// Dictionary key used by FolderNameIntern.
        /// </summary>
        public const string AROKEY = "SYS_ARO";
        public const string IDX_RRFMASK_NAME = "ErfassungsMaske";
        public const string IDX_DMS_EXPORT_STAMP = "DMS-Export am";
        public const string IDX_FIBU_EXPORT_STAMP = "FIBU-Export am";
        public const string IDX_WE_CHECKED = "WE_CHECKED";

        /// <summary>
        /// Working copy of the index that GetIndexField, SetIndexField, Save, SaveAs and
        /// GetInfoData all use. Each name holds one value, even when SYS_INDEX stores several rows
        /// with that name.
        /// </summary>
        protected Dictionary<string, string> _IndexDict;
        /// <summary>
        /// Raw rows from the last Load; only Load assigns or reads it.
        /// </summary>
        protected UAManagement.Fibu.SysIndexInfoBase[] _RowCollection;
        protected List<Exception> _LastExceptions;
        /// <summary>
        /// Set from the UID_PARENT entry at the end of each Load, including a failed one, and empty
        /// if that entry is absent. Setting ParentDocUID does not change the dictionary.
        /// </summary>
        private string _parentDocUID;

        // The primary key of the parent Doc
        private const string UID_PARENT = "UID_PARENT";

        /// <summary>
        /// Reading gives an empty string when the SYS_ARO entry is absent. Setting goes through
        /// SetIndexField, which replaces any existing entry.
        /// </summary>
        public string FolderNameIntern
        {
            get { return GetIndexField(AROKEY); }
            internal set { SetIndexField(AROKEY, value); }
        }

        public string ParentDocUID
        {
            get
            { return _parentDocUID; }
            set { _parentDocUID = value; }
        }

        private bool _IsArchived = false;

        public override string DocUID
        {
            get => base.DocUID;
            set
            {
                base.DocUID = value;
            }

        }

        public bool IsArchived
        {
            get { return _IsArchived; }
            set { _IsArchived = value; }
        }

        /// <summary>
        /// Starts with an empty row array, error list and dictionary. Before any Load,
        /// GetIndexField returns empty strings and GetInfoData returns an empty array.
        /// </summary>
        public SysDocIndex(CBaseSystemContext baseSystemContext, string docUID)
            : base(baseSystemContext, docUID)
        {
            _RowCollection = new UAManagement.Fibu.SysIndexInfoBase[0];
            _LastExceptions = new List<Exception>();
            _IndexDict = new Dictionary<string, string>();
        }

        public override bool Delete(OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open) { conn.Open(); }

            bool ret = true;
            _LastExceptions.Clear();

            try
            {
                // Removes the SYS_INDEX rows for DocUID; the in-memory dictionary is left as it
                // is.
                UAManagement.Fibu.SysIndex.DeleteByHeft(DocUID, conn);
            }
            catch (Exception ex)
            {
                ret = false;
                _LastExceptions.Add(ex);
            }

            return ret;
        }

        public override bool Load(OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open) { conn.Open(); }

            bool ret = true;
            _LastExceptions.Clear();

            try
            {
                // Cleared before reading. If the read fails, the dictionary is empty or partly
                // filled and _IsLoaded becomes false.
                _IndexDict.Clear();

                _RowCollection = UAManagement.Fibu.SysIndex.GetAllByHeftID(DocUID, conn);

                // The first row for a NAME wins and later rows with the same NAME are skipped,
                // although _RowCollection still holds them.
                foreach (var sr in _RowCollection)
                {
                    // There are definitely doubles in _IndexDict (eg. WE_CHECKED)
                    if (!_IndexDict.ContainsKey(sr.NAME)) _IndexDict.Add(sr.NAME, sr.WERT);
                }
            }
            catch (Exception ex)
            {
                ret = false;
                _LastExceptions.Add(ex);
            }

            // Runs even when the read failed, using whatever the dictionary holds at that point.
            _parentDocUID = GetIndexField(UID_PARENT);

            _IsLoaded = ret;

            return ret;
        }

        public override bool Save(OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open) { conn.Open(); }

            bool ret = true;
            _LastExceptions.Clear();

            try
            {
                // Passes the dictionary, not _RowCollection, so the stored data reflects edits
                // made through SetIndexField or SetInfoData.
                UAManagement.Fibu.SysIndex.SaveToDB(_IndexDict, DocUID, conn);
            }
            catch (Exception ex)
            {
                ret = false;
                _LastExceptions.Add(ex);
            }

            return ret;
        }

        public override bool SaveAs(OdbcConnection conn, string sDocUID)
        {
            if (conn.State != ConnectionState.Open) { conn.Open(); }

            bool ret = true;
            _LastExceptions.Clear();

            try
            {
                // Writes under sDocUID without changing DocUID, so later calls still use the
                // original ID.
                UAManagement.Fibu.SysIndex.SaveToDB(_IndexDict, sDocUID, conn);
            }
            catch (Exception ex)
            {
                ret = false;
                _LastExceptions.Add(ex);
            }

            return ret;
        }

        public string GetIndexField(string fieldName)
        {
            string ret = "";
            bool valExisting = true;
            // A missing key gives string.Empty. A null fieldName makes TryGetValue throw
            // ArgumentNullException.
            valExisting = _IndexDict.TryGetValue(fieldName, out ret);

            if (valExisting)
            {
                return ret;
            }
            else
            {
                return string.Empty;
            }
        }

        public void SetIndexField(string fieldName, string fieldValue)
        {
            // Removing and then adding replaces any existing value, and removing a key that is not
            // present does nothing.
            _IndexDict.Remove(fieldName);

            // The switch compares the upper-cased name, so "Datum" and "DATUM" are both
            // normalised. They stay separate keys, though, because the dictionary uses the default
            // case-sensitive comparer.
            switch (fieldName.ToUpper())
            {
                case "DATUM":
                case "FÄLLIGKEIT":
                case "EINGANGSDATUM":
                case "LIEFDATUM":
                case "EING.DATUM":
                case "SK-FRIST":
                case "BELEGDATUM":
                case "SYS_DATUM_01":
                case "SYS_DATUM_02":
                case "SYS_DATUM_03":
                case "SYS_DATUM_04":
                case "SYS_DATUM_05":
                    // Only the listed date fields pass through CHelpers.NormDate; all other values
                    // are stored exactly as given.
                    fieldValue = CHelpers.NormDate(fieldValue);
                    break;
                default:
                    break;
            }

            _IndexDict.Add(fieldName, fieldValue);
        }

        public StringKeyValuePaarInfo[] GetInfoData()
        {
            List<StringKeyValuePaarInfo> lst = new List<StringKeyValuePaarInfo>();

            // An empty dictionary gives an empty array, never null.
            if (_IndexDict.Count != 0)
            {
                foreach (var kvp in _IndexDict)
                {
                    lst.Add(new StringKeyValuePaarInfo() { DicKey = kvp.Key, DicValue = kvp.Value });
                }
            }
            return lst.ToArray();
        }

        public Dictionary<string, string> GetInfoDataAsDic()
        {
            // Returns a copy, so changes to the returned dictionary do not reach _IndexDict.
            return new Dictionary<string, string>(this._IndexDict);
        }

        public void SetInfoDataExt(StringKeyValuePaarInfo[] infoData, bool bHoldOldIndex = false)
        {
            // With bHoldOldIndex true, incoming pairs overwrite matching keys and other keys stay.
            // Example: {A=1,B=2} merged with {B=3} gives {A=1,B=3}. With false, the clear runs
            // before the null check, so a null infoData throws after the old entries are gone.
            if (!bHoldOldIndex)
            {
                _IndexDict.Clear();
            }

            if (infoData == null) throw new NullReferenceException("infoData is null.");

            foreach (var i in infoData)
            {
                if (_IndexDict.ContainsKey(i.DicKey))
                {
                    _IndexDict[i.DicKey] = i.DicValue;
                }
                else
                {
                    _IndexDict.Add(i.DicKey, i.DicValue);
                }
            }
        }

        public void SetInfoData(StringKeyValuePaarInfo[] infoData)
        {
            // Always replaces the whole index. A DicKey that appears twice in infoData makes
            // Dictionary.Add throw ArgumentException, and only the pairs added before it remain.
            _IndexDict.Clear();

            if (infoData == null) throw new NullReferenceException("infoData is null.");

            foreach (var i in infoData)
            {
                if (_IndexDict.ContainsKey(i.DicKey))
                {
                }
                _IndexDict.Add(i.DicKey, i.DicValue);
            }
        }

        public static IndexCheckRet CheckIndex(string sHEFT_ID, OdbcConnection con)
        {
            IndexCheckRet eRet = IndexCheckRet.ERROR;

            // Returns ERROR without querying when the ID is null or empty or there is no
            // connection. Otherwise the connection is opened if needed and left open.
            if (string.IsNullOrEmpty(sHEFT_ID) || con == null)
            {
                return eRet;
            }

            string sql = "SELECT count(HEFT_ID) from SYS_INDEX where HEFT_ID =?";

            OdbcCommand cmd = new OdbcCommand(sql, con);
            // The single parameter bound here is reused for the second query, which also takes the
            // ID as its only placeholder.
            cmd.Parameters.AddWithValue("", sHEFT_ID);

            try
            {
                if (!(con.State == ConnectionState.Open)) con.Open();

                object o = cmd.ExecuteScalar();
                int i = -1;
                if (o != null && int.TryParse(o.ToString(), out i))
                {
                    // Only a positive count leads to the linkage query; a count of 0 gives
                    // NO_EXIST.
                    if (i > 0)  // index exists!
                    {

                        //  test whether linked by table SysDmsHeft
                        cmd.CommandText = "select count(si.HEFT_ID) from SYS_INDEX si right join SYS_DMS_HEFT h on (si.HEFT_ID = h.ID) where HEFT_ID = ?";

                        o = cmd.ExecuteScalar();
                        i = -1;

                        if (o != null && int.TryParse(o.ToString(), out i))
                        {
                            // At least one counted row means EXIST_LINKED; zero means
                            // EXIST_NO_LINKED.
                            if (i > 0)
                                eRet = IndexCheckRet.EXIST_LINKED;

                            else
                                eRet = IndexCheckRet.EXIST_NO_LINKED;

                        }
                        else
                            throw new Exception();


                    }
                    else
                        eRet = IndexCheckRet.NO_EXIST;
                }
                else
                    throw new Exception();
            }
            catch (Exception)
            {
                // Every failure becomes ERROR, including the exceptions thrown when a count cannot
                // be parsed.
                eRet = IndexCheckRet.ERROR;
            }

            return eRet;
        }

        public SysWiedervorlageInfos GetWiedervorlageInfos()
        {
            // Without a WIEDERVORLAGEN entry the result is a new empty SysWiedervorlageInfos, not
            // null.
            SysWiedervorlageInfos ret = new SysWiedervorlageInfos();

            if (_IndexDict.ContainsKey("WIEDERVORLAGEN"))
            {
                ret = SysWiedervorlage.GetFromXml(_IndexDict["WIEDERVORLAGEN"]);
            }

            return ret;
        }

        public void SetWiedervorlageInfos(SysWiedervorlageInfos infos)
        {
            StringResult r = SysWiedervorlage.GetXML(infos);
            // The XML is stored only when GetXML reports no error; otherwise the existing entry is
            // kept. The indexer adds the key or replaces its value.
            if (r.Error == null)
            {
                _IndexDict["WIEDERVORLAGEN"] = r.Result;
            }
        }
        /// <summary>
        /// Clones this Indexdata-Object to a new Object with new HeftID
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="sNewUID"></param>
        /// <returns></returns>
        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
        {
            //valid fields are HEFT_ID and NAME and WERT in SYS_INDEX
            int iCount = 0;

            // This count is used both to skip the copy and to check the insert result.
            using (var valCmd = new OdbcCommand("select count(HEFT_ID) from SYS_INDEX where HEFT_ID =?", conn))
            {
                valCmd.Parameters.AddWithValue("", DocUID);

                object o = valCmd.ExecuteScalar();
                if (!int.TryParse(o.ToString(), out iCount)) iCount = 0;
            }

            // Returns success without touching the table when the source has no index rows.
            if (iCount == 0) return true;   //no index =>no copy. return

            // The new ID is written into the SQL as a quoted literal with single quotes doubled,
            // so a'b becomes 'a''b', and a null ID becomes ''.
            string sql1 = "insert into SYS_INDEX (HEFT_ID, NAME,WERT) select '" + (sNewUID ?? string.Empty).Replace("'", "''") + "',NAME,WERT from SYS_INDEX where HEFT_ID = ?";
            bool bRet = false;
            try
            {
                using (var clCmd = new OdbcCommand(sql1, conn))
                {
                    clCmd.Parameters.AddWithValue("", DocUID);
                    // Example: 5 source rows require the insert to report 5 affected rows.
                    bRet = clCmd.ExecuteNonQuery() == iCount;
                    if (bRet)
                    {
                        // Eintrag, dass das Dokument geklont wurde, ergaenzen
                        clCmd.CommandText = "insert into SYS_INDEX (HEFT_ID, NAME, WERT) values  (?,?,?)";
                        // Cleared so the three new placeholders bind in order: HEFT_ID gets the
                        // new ID, NAME gets the source DocUID and WERT gets the marker text. This
                        // marker row is added only after a complete copy and is not part of the
                        // row check.
                        clCmd.Parameters.Clear();
                        clCmd.Parameters.AddWithValue("", sNewUID);
                        clCmd.Parameters.AddWithValue("", DocUID);
                        clCmd.Parameters.AddWithValue("", "TORDALIO_HEFT_CLONE4");
                        clCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                string sMessage = @"Fehler in SysDocIndex.DB_CopyTo." + Environment.NewLine + ex.ToString();
                // Any database error gives false, and nothing is added to _LastExceptions.
                bRet = false;
            }

            return bRet;
        }

        public bool TransferToArchive(string archiveDocUID)
        {
            // Reports success without writing anything to the archive.
            return true;
        }

        public bool TransferFromArchive(string archiveDocUID)
        {
            _LastExceptions.Clear();
            bool ret = true;

            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();

                try
                {
                    // Reads the archived index for archiveDocUID, passing an empty second
                    // argument.
                    UADocIndex t = Archive.GetIdx(archiveDocUID, "", conn);
                    if (t != null)
                    {
                        // Takes the IndexFields dictionary object itself, so later edits through
                        // this object change that same dictionary.
                        _IndexDict = t.IndexFields;
                        _IsLoaded = true;
                        _IsArchived = true;
                    }
                    else return false;
                }
                catch (Exception ex)
                {
                    ret = false;
                    _LastExceptions.Add(ex);
                }
            }
            return ret;
        }
    }
}
