/*
 * Reads and writes the rows of SYS_KOSTENSTELLENAUFTEILUNG and its _ARC table, keyed by HEFT_ID,
 * as KostenstellenaufteilungInfo objects. The public entry points differ only in which table they
 * target and whether ERSTELLT is restamped, and they funnel into the private GetByDocUID and Save
 * helpers. The caller owns the connection; every method except UpdateSplitBU_SPLIT_GUID opens it
 * if needed and leaves it open. Write methods report failure through a BoolResult carrying the
 * exception text instead of throwing, while reads return null on any error.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement;


namespace Dralalio.UACommon.Kostenstellenaufteilung
{
    public class Kostenstellenaufteilung
    {
        public static BoolResult DeleteByDocUID(string docUID, OdbcConnection conn)
        {
            // The open sits outside the try, so a connection that fails to open throws instead of
            // yielding a false BoolResult.
            if (conn.State != System.Data.ConnectionState.Open)
                conn.Open();
            // Starts as success and only a caught exception flips Result to false, so deleting a
            // UID that has no rows still succeeds.
            BoolResult result = new BoolResult(true);
            try
            {
                string sql = "DELETE FROM SYS_KOSTENSTELLENAUFTEILUNG WHERE HEFT_ID = ?";
                using (OdbcCommand cmd = new OdbcCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("", docUID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.ToString());
                result.Result = false;
            }
            return result;
        }

        public static List<KostenstellenaufteilungInfo> GetByDocUID(string docUID, OdbcConnection conn)
        {
            return GetByDocUID("SYS_KOSTENSTELLENAUFTEILUNG", docUID, conn);
        }

        public static List<KostenstellenaufteilungInfo> GetByDocUIDfromArc(string docUID, OdbcConnection conn)
        {
            return GetByDocUID("SYS_KOSTENSTELLENAUFTEILUNG_ARC", docUID, conn);
        }

        public static BoolResult Save(string docUID, List<KostenstellenaufteilungInfo> infoList, OdbcConnection conn)
        {
            // Save restamps ERSTELLT with the current time on every row; Copy and SaveToArc pass
            // newDate false and keep the ERSTELLT values already in the objects.
            return Save("SYS_KOSTENSTELLENAUFTEILUNG", true, docUID, infoList, conn);
        }

        public static BoolResult Copy(string docUID, List<KostenstellenaufteilungInfo> infoList, OdbcConnection conn)
        {
            return Save("SYS_KOSTENSTELLENAUFTEILUNG", false, docUID, infoList, conn);
        }

        public static BoolResult SaveToArc(string docUID, List<KostenstellenaufteilungInfo> infoList, OdbcConnection conn)
        {
            return Save("SYS_KOSTENSTELLENAUFTEILUNG_ARC", false, docUID, infoList, conn);
        }

        /// <summary>
        /// Returns an empty list when no rows match and null when anything throws, so callers check
        /// for null, not emptiness. KOST_BEZ and MENGE map a database null to null. The other
        /// string columns turn it into an empty string through ToString, while the Convert calls on
        /// numeric and date columns throw on it and so lead to null.
        /// </summary>
        private static List<KostenstellenaufteilungInfo> GetByDocUID(string table, string docUID, OdbcConnection conn)
        {
            if (conn.State != System.Data.ConnectionState.Open)
                conn.Open();

            try
            {
                List<KostenstellenaufteilungInfo> infoList = new List<KostenstellenaufteilungInfo>();

                using (OdbcCommand cmd = new OdbcCommand("SELECT * FROM " + table + " WHERE HEFT_ID = ?", conn))
                {
                    cmd.Parameters.AddWithValue("", docUID);
                    using (OdbcDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            infoList.Add(
                                new KostenstellenaufteilungInfo()
                                {
                                    HEFT_ID = dr["HEFT_ID"].ToString(),
                                    BU_ID_ART = Convert.ToInt32(dr["BU_ID_ART"]),
                                    BU_ID = dr["BU_ID"].ToString(),
                                    KOST_ART = Convert.ToInt32(dr["KOST_ART"]),
                                    KOST_NR = dr["KOST_NR"].ToString(),
                                    KOST_BEZ = dr["KOST_BEZ"] == DBNull.Value ? null : dr["KOST_BEZ"].ToString(),
                                    BETRAG = Convert.ToDouble(dr["BETRAG"]),
                                    PROZENT = Convert.ToDouble(dr["PROZENT"]),
                                    MENGE = dr["MENGE"] == DBNull.Value ? null : dr["MENGE"].ToString(),
                                    KUERZEL = dr["KUERZEL"].ToString(),
                                    ERSTELLT = Convert.ToDateTime(dr["ERSTELLT"])
                                });
                        }
                    }
                }

                return infoList;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces every row of the table for docUID: it first deletes all rows with that HEFT_ID,
        /// then inserts one row per list entry with HEFT_ID taken from docUID, whatever
        /// info.HEFT_ID holds. The delete and each insert run as separate commands, so if an insert
        /// throws, the delete and earlier inserts stay applied and the result is false. An empty
        /// list just clears the document's rows.
        /// </summary>
        private static BoolResult Save(string table, bool newDate, string docUID, List<KostenstellenaufteilungInfo> infoList, OdbcConnection conn)
        {
            if (conn.State != System.Data.ConnectionState.Open)
                conn.Open();

            BoolResult result = new BoolResult(true);
            try
            {
                string sql = "DELETE FROM " + table + " WHERE HEFT_ID = ?";
                using (OdbcCommand cmd = new OdbcCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("", docUID);
                    cmd.ExecuteNonQuery();
                }

                foreach (KostenstellenaufteilungInfo info in infoList)
                {
                    // Rows with BU_ID_ART 1 or 2 get BU_ID overwritten with docUID on the caller's
                    // own objects, so after a save to a new UID the passed rows carry that UID
                    // too; other BU_ID_ART values keep their BU_ID.
                    if (info.BU_ID_ART == 1 || info.BU_ID_ART == 2)
                    {
                        info.BU_ID = docUID;
                    }

                    sql = @"
                        INSERT INTO " + table + @" (HEFT_ID, BU_ID_ART, BU_ID, KOST_ART, KOST_NR, KOST_BEZ, BETRAG, PROZENT, MENGE, KUERZEL, ERSTELLT)
                        VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)
                    ";

                    using (OdbcCommand cmd = new OdbcCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("", docUID);
                        cmd.Parameters.AddWithValue("", info.BU_ID_ART);
                        cmd.Parameters.AddWithValue("", info.BU_ID);
                        cmd.Parameters.AddWithValue("", info.KOST_ART);
                        cmd.Parameters.AddWithValue("", info.KOST_NR);
                        // KOST_BEZ and MENGE send DBNull when null, matching how the read side
                        // maps them back; other strings are passed as they are.
                        cmd.Parameters.AddWithValue("", info.KOST_BEZ ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("", info.BETRAG);
                        cmd.Parameters.AddWithValue("", info.PROZENT);
                        cmd.Parameters.AddWithValue("", info.MENGE ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("", info.KUERZEL);
                        cmd.Parameters.AddWithValue("", newDate ? DateTime.Now : info.ERSTELLT);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Zum Aktualisieren des BU_ID nach Commit einer Upzeichnung (da beim Modus+ und eospace der SPLIT GUID erst geneweriert wird)
        /// </summary>
        public static BoolResult UpdateSplitBU_SPLIT_GUID(string sOldBU_SPLIT_GUID, string sNewBU_SPLIT_GUID, OdbcConnection con)
        {
            // Changes matching BU_ID values in the current table only, not the _ARC table, and
            // expects the connection to be open already; matching no rows still counts as success.
            var retVal = new BoolResult(true, "");
            try
            {
                OdbcCommand com = new OdbcCommand("", con);
                com.CommandText = "update SYS_KOSTENSTELLENAUFTEILUNG set BU_ID =? where BU_ID=?";
                com.Parameters.AddWithValue("", sNewBU_SPLIT_GUID);
                com.Parameters.AddWithValue("", sOldBU_SPLIT_GUID);
                int count = com.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                retVal.Result = false;
                retVal.Error = new CManageError(string.Format("Fehler beim Aktualisieren der KOSTENSTELLENAUFTEILUNG.BU_ID. Details: {0}", ex));
            }
            return retVal;
        }

    }
}
