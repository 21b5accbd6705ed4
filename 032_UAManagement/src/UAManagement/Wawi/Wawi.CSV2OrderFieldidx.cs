/*
 * Reads and writes SYS_CSV2ORDER_FIELDIDX rows, which map an internal field type to an external
 * column index, name and default value for one profile (ID_CSV2ORDER). GetAllByID_CSV2ORDER builds
 * a column-name-to-index lookup by numbering the SYS_EXT_WE columns and looking up each number's
 * mapping. GetAllByProfileID returns the raw rows, and WriteToDB replaces one row by its ID. Every
 * method opens the passed connection if it is not open and leaves it open for the caller. Failures
 * come back as null, false or a BoolResult holding the exception message. Exceptions still escape
 * where Open is called before the try block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;

namespace UAManagement.Wawi
{
    public class CSV2OrderFieldidx
    {
        /// <summary>
        /// Returns a map from each SYS_EXT_WE column name to its external index for the given
        /// profile, with -1 where no index is stored. Example: columns A, B, C get INT_FIELDTYPE 0,
        /// 1, 2; if only type 1 has EXT_FIELD_IDX 4, the result is {A: -1, B: 4, C: -1}. Any
        /// exception gives null instead of a partial map, for example a repeated column name or an
        /// EXT_FIELD_IDX not boxed as int.
        /// </summary>
        public static Dictionary<string, int> GetAllByID_CSV2ORDER(string sID_CSV2ORDER, OdbcConnection odbcCon)
        {
            Dictionary<string, int> dicReturn = new Dictionary<string, int>();
            Dictionary<int, string> dicIntFieldtypeIdx = new Dictionary<int, string>();
            // The column's position in this result is used as INT_FIELDTYPE, so the columns are
            // read in the table's own column order.
            String sGetColNames = @"SELECT column_name from INFORMATION_SCHEMA.COLUMNS WHERE table_name = 'SYS_EXT_WE' ORDER BY ORDINAL_POSITION";
            String sGetExtFieldIdx = @"SELECT EXT_FIELD_IDX FROM SYS_CSV2ORDER_FIELDIDX WHERE ID_CSV2ORDER = ? AND INT_FIELDTYPE = ?";
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();
            try
            {
                using (OdbcCommand comm = new OdbcCommand(sGetColNames, odbcCon))
                {
                    int nCnt = 0;
                    using (OdbcDataReader read = comm.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            dicIntFieldtypeIdx.Add(nCnt, read["column_name"].ToString());
                            nCnt++;
                        }

                        // One scalar query runs per column. If a profile has several rows for the
                        // same type, ExecuteScalar yields the first row's value.
                        foreach (KeyValuePair<int, string> KVP in dicIntFieldtypeIdx)
                        {
                            using (OdbcCommand commIdx = new OdbcCommand(sGetExtFieldIdx, odbcCon))
                            {
                                commIdx.Parameters.AddWithValue("ID_CSV2ORDER", sID_CSV2ORDER);
                                commIdx.Parameters.AddWithValue("INT_FIELDTYPE", KVP.Key);
                                var x = commIdx.ExecuteScalar();
                                // A mapping row whose EXT_FIELD_IDX is null returns DBNull here
                                // and is treated like a missing row.
                                if (x != null && x != DBNull.Value)
                                    dicReturn.Add(KVP.Value, (int)x);
                                else
                                    dicReturn.Add(KVP.Value, -1);

                            }
                        }
                    }
                }


            }
            catch
            {
                return null;
            }

            return dicReturn;
        }
        /// <summary>
        /// Removes every mapping row of one profile. A profile with no rows still reports success;
        /// errors return in the BoolResult with the exception message.
        /// </summary>
        public static BoolResult DeleteByProfileID(string sUsedProfileID, OdbcConnection odbcCon)
        {
            BoolResult bRet = new BoolResult(true, string.Empty);
            try
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();

                using (OdbcCommand comm = new OdbcCommand(@"DELETE FROM SYS_CSV2ORDER_FIELDIDX WHERE ID_CSV2ORDER = ?", odbcCon))
                {
                    comm.Parameters.AddWithValue("ID_CSV2ORDER", sUsedProfileID);
                    comm.ExecuteNonQuery();

                }
            }
            catch (Exception ex)
            {
                bRet.Result = false;
                bRet.Error = new CManageError(ex.Message.ToString());
            }
            return bRet;
        }
        /// <summary>
        /// Deletes rows one at a time by their own ID. The statements are not grouped, so an error
        /// stops the loop and rows deleted before it stay deleted. An empty array returns success
        /// without touching the database.
        /// </summary>
        public static BoolResult DeleteByIDs(string[] arrsUsedIDs, OdbcConnection odbcCon)
        {
            BoolResult bRet = new BoolResult(true, string.Empty);
            try
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();
                foreach (string sID in arrsUsedIDs)
                {
                    using (OdbcCommand comm = new OdbcCommand(@"DELETE FROM SYS_CSV2ORDER_FIELDIDX WHERE ID = ?", odbcCon))
                    {
                        comm.Parameters.AddWithValue("ID", sID);
                        comm.ExecuteNonQuery();

                    }
                }

            }
            catch (Exception ex)
            {
                bRet.Result = false;
                bRet.Error = new CManageError(ex.Message.ToString());
            }
            return bRet;
        }

        /// <summary>
        /// Returns all mapping rows of a profile ordered by INT_FIELDTYPE. Null numeric columns are
        /// read as 0 and null text columns as an empty string. An empty array means no rows; null
        /// means the query or a cast failed.
        /// </summary>
        public static CSV2OrderFieldidxInfo[] GetAllByProfileID(string sID_CSV2ORDER, OdbcConnection odbcCon)
        {
            List<CSV2OrderFieldidxInfo> lstReturn = new List<CSV2OrderFieldidxInfo>();
            String sSqlCommandText = @"SELECT ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME, STD_VALUE FROM SYS_CSV2ORDER_FIELDIDX WHERE ID_CSV2ORDER = ? ORDER BY INT_FIELDTYPE ASC";
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();
            try
            {
                using (OdbcCommand comm = new OdbcCommand(sSqlCommandText, odbcCon))
                {
                    comm.Parameters.AddWithValue("ID_CSV2ORDER", sID_CSV2ORDER);
                    using (OdbcDataReader read = comm.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            lstReturn.Add(new CSV2OrderFieldidxInfo()
                            {
                                ID = read["ID"].ToString(),
                                ID_CSV2ORDER = read["ID_CSV2ORDER"].ToString(),
                                INT_FIELDTYPE = read["INT_FIELDTYPE"] == DBNull.Value ? 0 : (int)read["INT_FIELDTYPE"],
                                INT_FIELD_NAME = read["INT_FIELD_NAME"] == DBNull.Value ? "" : read["INT_FIELD_NAME"].ToString(),
                                EXT_FIELD_IDX = read["EXT_FIELD_IDX"] == DBNull.Value ? 0 : (int)read["EXT_FIELD_IDX"],
                                EXT_FIELD_NAME = read["EXT_FIELD_NAME"] == DBNull.Value ? "" : read["EXT_FIELD_NAME"].ToString(),
                                STD_VALUE = read["STD_VALUE"] == DBNull.Value ? "" : read["STD_VALUE"].ToString()
                            });
                        }
                    }
                }
            }
            catch
            {
                return null;
            }

            return lstReturn.ToArray();
        }

        /// <summary>
        /// Removes one field type's mapping for a profile. It returns true even when no row
        /// matched, and false only when an exception occurred.
        /// </summary>
        public static bool DeleteByProfileIdandIntFieldType(string ID_CSV2ORDER, int IntFieldType, OdbcConnection odbcCon)
        {
            try
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();

                using (OdbcCommand comm = new OdbcCommand(@"DELETE FROM SYS_CSV2ORDER_FIELDIDX WHERE ID_CSV2ORDER = ? AND INT_FIELDTYPE = ?", odbcCon))
                {
                    // ODBC binds ? placeholders by position, so empty parameter names work as long
                    // as the Add order matches the SQL.
                    comm.Parameters.AddWithValue("", ID_CSV2ORDER);
                    comm.Parameters.AddWithValue("", IntFieldType);
                    comm.ExecuteNonQuery();

                    return true;
                }
            }

            catch (Exception)
            {

                return false;
            }

        }

        /// <summary>
        /// Stores a mapping row by deleting any row with the same ID and then inserting the
        /// object's values, so it serves as both insert and overwrite. The two statements run
        /// separately: if the insert throws, the delete has already taken effect and false is
        /// returned.
        /// </summary>
        public static bool WriteToDB(CSV2OrderFieldidxInfo _NewIdxInfo, OdbcConnection odbcCon)
        {
            bool bIstOK = true;
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();
            try
            {
                using (OdbcCommand comm = new OdbcCommand("DELETE FROM SYS_CSV2ORDER_FIELDIDX WHERE ID=?", odbcCon))
                {
                    comm.Parameters.AddWithValue("ID", _NewIdxInfo.ID);
                    comm.ExecuteNonQuery();
                }

                // STD_VALUE is part of the insert, so a default value present on the object is
                // stored.
                using (OdbcCommand comm = new OdbcCommand("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME, STD_VALUE) VALUES (?,?,?,?,?,?,?)", odbcCon))
                {
                    comm.Parameters.AddWithValue("ID", _NewIdxInfo.ID);
                    comm.Parameters.AddWithValue("ID_CSV2ORDER", _NewIdxInfo.ID_CSV2ORDER);
                    comm.Parameters.AddWithValue("INT_FIELDTYPE", _NewIdxInfo.INT_FIELDTYPE);
                    comm.Parameters.AddWithValue("INT_FIELD_NAME", _NewIdxInfo.INT_FIELD_NAME);
                    comm.Parameters.AddWithValue("EXT_FIELD_IDX", _NewIdxInfo.EXT_FIELD_IDX);
                    comm.Parameters.AddWithValue("EXT_FIELD_NAME", _NewIdxInfo.EXT_FIELD_NAME);
                    // A null default value is sent as DBNull.Value, so SQL NULL is stored.
                    comm.Parameters.AddWithValue("STD_VALUE", (object)_NewIdxInfo.STD_VALUE ?? DBNull.Value);
                    comm.ExecuteNonQuery();
                }
            }
            catch
            {
                bIstOK = false;
            }

            return bIstOK;
        }


    }
}
