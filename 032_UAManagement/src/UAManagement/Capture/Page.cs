/*
 * Reads and writes rows of SYS_DMS_PAGES through an ODBC connection the caller supplies, mapping
 * each row to a PageInfo. The queries select by HEFT_ID or by SYS_ID, or find pages whose HEFT_ID
 * matches no SYS_DMS_HEFT row, while Create, Modify, ModifyForCapDiag and Delete each run one
 * statement. None of these methods opens the connection, so callers must pass one that is already
 * open. Parameters are positional '?' placeholders whose names are ignored, so the order of
 * AddWithValue calls must match the placeholder order.
 */
using UAManagement.Capture;
using System.Data.Odbc;
using System.Collections.Generic;

namespace UAManagement.Capture
{
    public class Page
    {
        /// <summary>
        /// Returns every page of the given HEFT_ID as an array sorted by POS; an unknown HEFT_ID
        /// yields an empty array, not null.
        /// </summary>
        public static PageInfo[] GetAllByHeftID(string HEFT_ID, OdbcConnection odbcCon)
        {
            var result = new List<PageInfo>();
            OdbcCommand cmd = new OdbcCommand($"SELECT * FROM SYS_DMS_PAGES WHERE HEFT_ID = ? ORDER BY POS", odbcCon);
            cmd.Parameters.AddWithValue("", HEFT_ID);
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // POS is unboxed with (int), so the column must arrive as a 32-bit integer; a
                    // DBNull or a wider type throws InvalidCastException and aborts the whole
                    // read.
                    result.Add(new PageInfo
                    {
                        SYS_ID = reader["SYS_ID"].ToString(),
                        HEFT_ID = reader["HEFT_ID"].ToString(),
                        ORGINAL = reader["ORGINAL"].ToString(),
                        POS = (int)reader["POS"]
                    });
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Runs the same ordered query but reads only the first row, so the result is the page with
        /// the lowest POS, or null when the HEFT_ID has no pages.
        /// </summary>
        public static PageInfo GetFirstPageByHeftID(string HEFT_ID, OdbcConnection odbcCon)
        {
            PageInfo pageInfo = null;
            OdbcCommand cmd = new OdbcCommand($"SELECT * FROM SYS_DMS_PAGES WHERE HEFT_ID = ? ORDER BY POS", odbcCon);
            cmd.Parameters.AddWithValue("", HEFT_ID);
            using (var reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    pageInfo = new PageInfo
                    {
                        SYS_ID = reader["SYS_ID"].ToString(),
                        HEFT_ID = reader["HEFT_ID"].ToString(),
                        ORGINAL = reader["ORGINAL"].ToString(),
                        POS = (int)reader["POS"]
                    };
                }
            }

            return pageInfo;
        }

        /// <summary>
        /// Finds the row by sOldSysId and writes all four columns from _Page, SYS_ID included, so
        /// the key can change, e.g. from sOldSysId "A" to _Page.SYS_ID "B". Returns _Page as
        /// passed, whether or not a row matched.
        /// </summary>
        public static PageInfo ModifyForCapDiag(PageInfo _Page, OdbcConnection odbcCon, string sOldSysId)
        {
            try
            {
                OdbcCommand cmd = new OdbcCommand("UPDATE SYS_DMS_PAGES SET HEFT_ID = ?, ORGINAL = ?, POS= ?, SYS_ID = ? WHERE SYS_ID = ?", odbcCon);
                cmd.Parameters.AddWithValue("", _Page.HEFT_ID);
                cmd.Parameters.AddWithValue("", _Page.ORGINAL);
                cmd.Parameters.AddWithValue("", _Page.POS);
                cmd.Parameters.AddWithValue("", _Page.SYS_ID);
                cmd.Parameters.AddWithValue("", sOldSysId);
                int c = cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                throw;
            }
            return _Page;

        }
        /// <summary>
        /// The LEFT JOIN keeps every page, and SDH.ID IS NULL keeps only those whose HEFT_ID found
        /// no SYS_DMS_HEFT row.
        /// </summary>
        public static PageInfo[] GetAll_ErrorOnly(OdbcConnection odbcCon)
        {
            var result = new List<PageInfo>();
            OdbcCommand cmd = new OdbcCommand($"SELECT SDP.*, SDH.ID FROM SYS_DMS_PAGES AS SDP LEFT JOIN SYS_DMS_HEFT AS SDH ON SDP.HEFT_ID = SDH.ID WHERE SDH.ID IS NULL", odbcCon);
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add(new PageInfo
                    {
                        SYS_ID = reader["SYS_ID"].ToString(),
                        HEFT_ID = reader["HEFT_ID"].ToString(),
                        ORGINAL = reader["ORGINAL"].ToString(),
                        POS = (int)reader["POS"]
                    });
                }
            }

            return result.ToArray();
        }
        /// <summary>
        /// Matches the argument against SYS_ID, whatever the parameter name says; with no match it
        /// returns a new PageInfo with null strings and POS 0, not null.
        /// </summary>
        public static PageInfo GetById(string HEFT_ID, OdbcConnection odbcCon)
        {
            var result = new PageInfo();
            OdbcCommand cmd = new OdbcCommand($"SELECT * FROM SYS_DMS_PAGES WHERE SYS_ID = ?", odbcCon);
            cmd.Parameters.AddWithValue("", HEFT_ID);
            using (var reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    result.SYS_ID = reader["SYS_ID"].ToString();
                    result.HEFT_ID = reader["HEFT_ID"].ToString();
                    result.ORGINAL = reader["ORGINAL"].ToString();
                    result.POS = (int)reader["POS"];
                }
            }

            return result;
        }
        /// <summary>
        /// Rewrites HEFT_ID, POS and ORGINAL of the row with this SYS_ID, so unlike
        /// ModifyForCapDiag it cannot change SYS_ID. It returns modifiedInfo whatever the
        /// affected-row count, including 0.
        /// </summary>
        public static PageInfo Modify(PageInfo modifiedInfo, OdbcConnection odbcCon)
        {
            PageInfo info = modifiedInfo;
            try
            {
                OdbcCommand cmd = new OdbcCommand("UPDATE SYS_DMS_PAGES SET HEFT_ID = ?, POS = ?, ORGINAL = ? WHERE SYS_ID=?", odbcCon);
                cmd.Parameters.AddWithValue("", modifiedInfo.HEFT_ID);
                cmd.Parameters.AddWithValue("", modifiedInfo.POS);
                cmd.Parameters.AddWithValue("", modifiedInfo.ORGINAL);
                cmd.Parameters.AddWithValue("", modifiedInfo.SYS_ID);
                int c = cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                throw;
            }
            return info;

        }
        /// <summary>
        /// Inserts one row from the four PageInfo values and returns the same object; any database
        /// error propagates to the caller.
        /// </summary>
        public static PageInfo Create(PageInfo _Page, OdbcConnection odbcCon)
        {
            try
            {
                OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_DMS_PAGES (SYS_ID, HEFT_ID, POS, ORGINAL) VALUES (?,?,?,?)",odbcCon);
                cmd.Parameters.AddWithValue("", _Page.SYS_ID);
                cmd.Parameters.AddWithValue("", _Page.HEFT_ID);
                cmd.Parameters.AddWithValue("", _Page.POS);
                cmd.Parameters.AddWithValue("", _Page.ORGINAL);
                int c = cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                throw;
            }
            return _Page;
        }
        /// <summary>
        /// Deletes by SYS_ID and returns true whenever the statement executes, even if no row
        /// matched. It returns false only when executing throws.
        /// </summary>
        public static bool Delete(PageInfo _Page, OdbcConnection odbcCon)
        {
            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_DMS_PAGES WHERE SYS_ID = ?", odbcCon);
                cmd.Parameters.AddWithValue("", _Page.SYS_ID);
                int c = cmd.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
