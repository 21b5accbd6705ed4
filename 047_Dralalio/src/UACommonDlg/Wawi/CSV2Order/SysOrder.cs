/*
 * Reads and writes rows of the SYS_ORDER table over an ODBC connection supplied by the caller,
 * mapping each row to and from a SysOrderInfo. CreateEntryDB inserts a row. Update rewrites every
 * column of the row matched by ID. Delete removes a row by ID. GetAll selects rows, optionally
 * filtered on ORIGIN, and builds each object through SetOrderInfoPropsFromReader. The methods
 * share no state; each opens the connection itself if it is not already open and leaves it open
 * afterwards, so closing it is the caller's job.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Helpers;

namespace Dralalio.UACommonDlg.Wawi.CSV2Order
{
    /// <summary>
    /// Stateless static helpers; every method works only on the connection and values passed to it,
    /// so calls can come in any order.
    /// </summary>
    public class SysOrder
    {
        /// <summary>
        /// Inserts one SYS_ORDER row built from all 22 properties of usedSysOrder. Any exception,
        /// including a failed Open, is caught and turned into a false BoolResult carrying the
        /// exception message.
        /// </summary>
        public static BoolResult CreateEntryDB(SysOrderInfo usedSysOrder, OdbcConnection odbcCon)
        {
            // Starts as success; only the catch block below switches it to failure.
            BoolResult result = new BoolResult(true, String.Empty);
            try
            {
                // Opens the connection only when needed, so a caller can run several calls on one
                // already open connection.
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // The 22 question marks are positional ODBC placeholders, one per listed column,
                // filled strictly in the order the parameters are added below.
                string sqlStr = @"INSERT INTO SYS_ORDER (ID,
                                                               BESTELL_DATUM,
                                                               BESTELLER,
                                                               MENGE,
                                                               MENGE_ART,
                                                               PREIS_NETTO,
                                                               MWST,
                                                               PREIS_BRUTTO,
                                                               INT_ARTIKEL_NR,
                                                               INT_ARTIKEL_BEZ,
                                                               EXT_ARTIKEL_NR,
                                                               EXT_ARTIKEL_BEZ,
                                                               EAN,
                                                               PZN,
                                                               FIRMEN_ID,
                                                               ANGEBOT_HEFT_ID,   
                                                               ERLEDIGT,
                                                               MANDNR,
                                                               BETRIEBNR,
                                                               KANZLEI,
                                                               FIBU,
                                                               ORIGIN
                                                               ) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                OdbcCommand odbcCmd = new OdbcCommand(sqlStr, odbcCon);
                // ODBC binds parameters by position, not by the name given here, so adding,
                // removing or reordering a column means changing both the column list and this
                // sequence the same way.
                odbcCmd.Parameters.AddWithValue("ID", usedSysOrder.ID);
                // A missing order date is stored as a real database NULL, while missing text
                // properties below are stored as empty strings, so NULL and "" mean different
                // things in this table.
                odbcCmd.Parameters.AddWithValue("BESTELL_DATUM", (usedSysOrder.BESTELL_DATUM == null) ? DBNull.Value : (object)usedSysOrder.BESTELL_DATUM);
                odbcCmd.Parameters.AddWithValue("BESTELLER", (usedSysOrder.BESTELLER == null) ? "" : usedSysOrder.BESTELLER);
                odbcCmd.Parameters.AddWithValue("MENGE", usedSysOrder.MENGE);
                odbcCmd.Parameters.AddWithValue("MENGE_ART", (usedSysOrder.MENGE_ART == null) ? "" : usedSysOrder.MENGE_ART);
                odbcCmd.Parameters.AddWithValue("PREIS_NETTO", usedSysOrder.PREIS_NETTO);
                odbcCmd.Parameters.AddWithValue("MWST", usedSysOrder.MWST);
                odbcCmd.Parameters.AddWithValue("PREIS_BRUTTO", usedSysOrder.PREIS_BRUTTO);
                odbcCmd.Parameters.AddWithValue("INT_ARTIKEL_NR", (usedSysOrder.INT_ARTIKEL_NR == null) ? "" : usedSysOrder.INT_ARTIKEL_NR);
                odbcCmd.Parameters.AddWithValue("INT_ARTIKEL_BEZ", (usedSysOrder.INT_ARTIKEL_BEZ == null) ? "" : usedSysOrder.INT_ARTIKEL_BEZ);
                odbcCmd.Parameters.AddWithValue("EXT_ARTIKEL_NR", (usedSysOrder.EXT_ARTIKEL_NR == null) ? "" : usedSysOrder.EXT_ARTIKEL_NR);
                odbcCmd.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", (usedSysOrder.EXT_ARTIKEL_BEZ == null) ? "" : usedSysOrder.EXT_ARTIKEL_BEZ);
                odbcCmd.Parameters.AddWithValue("EAN", (usedSysOrder.EAN == null) ? "" : usedSysOrder.EAN);
                odbcCmd.Parameters.AddWithValue("PZN", (usedSysOrder.PZN == null) ? "" : usedSysOrder.PZN);
                odbcCmd.Parameters.AddWithValue("FIRMEN_ID", (usedSysOrder.FIRMEN_ID == null) ? "" : usedSysOrder.FIRMEN_ID);
                odbcCmd.Parameters.AddWithValue("ANGEBOT_HEFT_ID", (usedSysOrder.ANGEBOT_HEFT_ID == null) ? "" : usedSysOrder.ANGEBOT_HEFT_ID);
                odbcCmd.Parameters.AddWithValue("ERLEDIGT", usedSysOrder.ERLEDIGT);
                odbcCmd.Parameters.AddWithValue("MANDNR", usedSysOrder.MANDNR);
                odbcCmd.Parameters.AddWithValue("BETRIEBNR", usedSysOrder.BETRIEBNR);
                odbcCmd.Parameters.AddWithValue("KANZLEI", usedSysOrder.KANZLEI);
                odbcCmd.Parameters.AddWithValue("FIBU", usedSysOrder.FIBU);
                odbcCmd.Parameters.AddWithValue("ORIGIN", (usedSysOrder.ORIGIN == null) ? "" : usedSysOrder.ORIGIN);
                // The affected-row count is discarded; success means only that no exception was
                // raised.
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; the exception itself and its type are not
                // returned.
                result.Error = new CManageError(ex.Message);
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Overwrites every column of the row whose ID equals usedSysOrder.ID with the object's
        /// current values, not just the changed ones. Errors are reported the same way as in
        /// CreateEntryDB.
        /// </summary>
        public static BoolResult Update(SysOrderInfo usedSysOrder, OdbcConnection odbcCon)
        {
            BoolResult result = new BoolResult(true, String.Empty);
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // 21 SET placeholders plus the one in WHERE give 22 positional parameters, and the
                // ID comes last.
                string sqlStr = @"UPDATE SYS_ORDER SET BESTELL_DATUM=?,
                                                             BESTELLER=?,
                                                             MENGE=?,
                                                             MENGE_ART=?,
                                                             PREIS_NETTO=?,
                                                             MWST=?,
                                                             PREIS_BRUTTO=?,
                                                             INT_ARTIKEL_NR=?,
                                                             INT_ARTIKEL_BEZ=?,
                                                             EXT_ARTIKEL_NR=?,
                                                             EXT_ARTIKEL_BEZ=?,
                                                             EAN=?,
                                                             PZN=?,
                                                             FIRMEN_ID=?,
                                                             ANGEBOT_HEFT_ID=?,   
                                                             ERLEDIGT=?,
                                                             MANDNR=?,
                                                             BETRIEBNR=?,
                                                             KANZLEI=?,
                                                             FIBU=?,
                                                             ORIGIN=?
                                                             WHERE ID=?";
                OdbcCommand odbcCmd = new OdbcCommand(sqlStr, odbcCon);
                // Same null handling as the insert: a null date becomes NULL, a null string
                // becomes "". An object filled from a row whose date was NULL holds
                // DateTime.MinValue rather than null, so this line writes that value back.
                odbcCmd.Parameters.AddWithValue("BESTELL_DATUM", (usedSysOrder.BESTELL_DATUM == null) ? DBNull.Value : (object)usedSysOrder.BESTELL_DATUM);
                odbcCmd.Parameters.AddWithValue("BESTELLER", (usedSysOrder.BESTELLER == null) ? "" : usedSysOrder.BESTELLER);
                odbcCmd.Parameters.AddWithValue("MENGE", usedSysOrder.MENGE);
                odbcCmd.Parameters.AddWithValue("MENGE_ART", (usedSysOrder.MENGE_ART == null) ? "" : usedSysOrder.MENGE_ART);
                odbcCmd.Parameters.AddWithValue("PREIS_NETTO", usedSysOrder.PREIS_NETTO);
                odbcCmd.Parameters.AddWithValue("MWST", usedSysOrder.MWST);
                odbcCmd.Parameters.AddWithValue("PREIS_BRUTTO", usedSysOrder.PREIS_BRUTTO);
                odbcCmd.Parameters.AddWithValue("INT_ARTIKEL_NR", (usedSysOrder.INT_ARTIKEL_NR == null) ? "" : usedSysOrder.INT_ARTIKEL_NR);
                odbcCmd.Parameters.AddWithValue("INT_ARTIKEL_BEZ", (usedSysOrder.INT_ARTIKEL_BEZ == null) ? "" : usedSysOrder.INT_ARTIKEL_BEZ);
                odbcCmd.Parameters.AddWithValue("EXT_ARTIKEL_NR", (usedSysOrder.EXT_ARTIKEL_NR == null) ? "" : usedSysOrder.EXT_ARTIKEL_NR);
                odbcCmd.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", (usedSysOrder.EXT_ARTIKEL_BEZ == null) ? "" : usedSysOrder.EXT_ARTIKEL_BEZ);
                odbcCmd.Parameters.AddWithValue("EAN", (usedSysOrder.EAN == null) ? "" : usedSysOrder.EAN);
                odbcCmd.Parameters.AddWithValue("PZN", (usedSysOrder.PZN == null) ? "" : usedSysOrder.PZN);
                odbcCmd.Parameters.AddWithValue("FIRMEN_ID", (usedSysOrder.FIRMEN_ID == null) ? "" : usedSysOrder.FIRMEN_ID);
                odbcCmd.Parameters.AddWithValue("ANGEBOT_HEFT_ID", (usedSysOrder.ANGEBOT_HEFT_ID == null) ? "" : usedSysOrder.ANGEBOT_HEFT_ID);
                odbcCmd.Parameters.AddWithValue("ERLEDIGT", usedSysOrder.ERLEDIGT);
                odbcCmd.Parameters.AddWithValue("MANDNR", usedSysOrder.MANDNR);
                odbcCmd.Parameters.AddWithValue("BETRIEBNR", usedSysOrder.BETRIEBNR);
                odbcCmd.Parameters.AddWithValue("KANZLEI", usedSysOrder.KANZLEI);
                odbcCmd.Parameters.AddWithValue("FIBU", usedSysOrder.FIBU);
                odbcCmd.Parameters.AddWithValue("ORIGIN", (usedSysOrder.ORIGIN == null) ? "" : usedSysOrder.ORIGIN);
                // Added last because WHERE ID=? is the final placeholder; moving it earlier would
                // shift every value into the wrong column.
                odbcCmd.Parameters.AddWithValue("ID", usedSysOrder.ID);
                // If no row has this ID, nothing is changed and the result still reports success.
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns every SYS_ORDER row, or only those whose ORIGIN contains sFilter, as new
        /// SysOrderInfo objects. It returns an empty list when no row matches and null when the
        /// query or reading fails.
        /// </summary>
        public static List<SysOrderInfo> GetAll(OdbcConnection odbcCon, string sFilter = "")
        {
            List<SysOrderInfo> lstOrderInfo = new List<SysOrderInfo>();

            // This Open sits outside the try block, so an exception from it reaches the caller
            // instead of producing a null result.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            try
            {
                string sqlStr = string.Empty;
                // A null, empty or whitespace-only filter selects every row.
                if (String.IsNullOrWhiteSpace(sFilter))
                {
                    sqlStr = "SELECT * FROM SYS_ORDER";
                }
                else
                {
                    sqlStr = "SELECT * FROM SYS_ORDER WHERE ORIGIN LIKE ?";
                }
                OdbcCommand odbcCmd = new OdbcCommand(sqlStr, odbcCon);
                if (!String.IsNullOrWhiteSpace(sFilter))
                {
                    // Wraps the filter for a substring match: "csv" becomes "%csv%" and matches an
                    // ORIGIN of "import_csv_1". Any % or _ typed into sFilter also acts as a LIKE
                    // wildcard.
                    odbcCmd.Parameters.AddWithValue("ORIGIN", "%" + sFilter + "%");
                }
                // The using block disposes the reader even when mapping a row throws, before the
                // catch below runs.
                using (OdbcDataReader Reader = odbcCmd.ExecuteReader())
                {
                    while (Reader.Read())
                    {
                        SysOrderInfo orderInfo = new SysOrderInfo();
                        // Relies on SELECT * returning every column the mapper reads by name; a
                        // missing column throws and makes the whole call return null.
                        SetOrderInfoPropsFromReader(Reader, orderInfo);
                        lstOrderInfo.Add(orderInfo);
                    }
                }
            }
            catch
            {
                // Any failure discards rows already read, and the exception details are lost, so
                // callers must check for null separately from an empty list.
                return null;
            }

            return lstOrderInfo;
        }

        /// <summary>
        /// Removes the row with the given ID. A missing ID deletes nothing and still reports
        /// success, because the row count from ExecuteNonQuery is ignored.
        /// </summary>
        public static BoolResult Delete(string sOrderID, OdbcConnection odbcCon)
        {
            BoolResult result = new BoolResult(true, String.Empty);
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                string sqlStr = @"DELETE FROM SYS_ORDER WHERE ID=?";
                OdbcCommand odbcCmd = new OdbcCommand(sqlStr, odbcCon);
                // The ID is sent as a parameter, never joined into the SQL text.
                odbcCmd.Parameters.AddWithValue("ID", sOrderID);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Copies the reader's current row into usedOrderInfo, overwriting all 22 properties. The
        /// caller must already have called Read() and got true. Columns are looked up by name, so
        /// the order of columns in the result set does not matter.
        /// </summary>
        public static void SetOrderInfoPropsFromReader(OdbcDataReader usedReader, SysOrderInfo usedOrderInfo)
        {
            // ID is not checked for DBNull; converting DBNull to a string gives "".
            usedOrderInfo.ID = usedReader["ID"].ToString();
            // A NULL text column becomes string.Empty, so no string property is null after
            // mapping.
            usedOrderInfo.BESTELLER = usedReader["BESTELLER"] == DBNull.Value ? string.Empty : usedReader["BESTELLER"].ToString();
            // A NULL date becomes DateTime.MinValue; a non-null value goes through
            // ConvertDBValueSafe with that same MinValue passed as its fallback.
            usedOrderInfo.BESTELL_DATUM = usedReader["BESTELL_DATUM"] == DBNull.Value ? DateTime.MinValue : CDbFunctions.ConvertDBValueSafe<DateTime>(usedReader["BESTELL_DATUM"], DateTime.MinValue);
            // NULL numbers become 0, so a stored NULL and a stored 0 cannot be told apart after
            // reading.
            usedOrderInfo.MENGE = usedReader["MENGE"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<double>(usedReader["MENGE"], 0);
            usedOrderInfo.MENGE_ART = usedReader["MENGE_ART"] == DBNull.Value ? string.Empty : usedReader["MENGE_ART"].ToString();
            usedOrderInfo.PREIS_NETTO = usedReader["PREIS_NETTO"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<double>(usedReader["PREIS_NETTO"], 0);
            usedOrderInfo.MWST = usedReader["MWST"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<double>(usedReader["MWST"], 0);
            usedOrderInfo.PREIS_BRUTTO = usedReader["PREIS_BRUTTO"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<double>(usedReader["PREIS_BRUTTO"], 0);
            usedOrderInfo.EAN = usedReader["EAN"] == DBNull.Value ? string.Empty : usedReader["EAN"].ToString();
            usedOrderInfo.PZN = usedReader["PZN"] == DBNull.Value ? string.Empty : usedReader["PZN"].ToString();
            usedOrderInfo.EXT_ARTIKEL_BEZ = usedReader["EXT_ARTIKEL_BEZ"] == DBNull.Value ? string.Empty : usedReader["EXT_ARTIKEL_BEZ"].ToString();
            usedOrderInfo.EXT_ARTIKEL_NR = usedReader["EXT_ARTIKEL_NR"] == DBNull.Value ? string.Empty : usedReader["EXT_ARTIKEL_NR"].ToString();
            usedOrderInfo.INT_ARTIKEL_BEZ = usedReader["INT_ARTIKEL_BEZ"] == DBNull.Value ? string.Empty : usedReader["INT_ARTIKEL_BEZ"].ToString();
            usedOrderInfo.INT_ARTIKEL_NR = usedReader["INT_ARTIKEL_NR"] == DBNull.Value ? string.Empty : usedReader["INT_ARTIKEL_NR"].ToString();
            usedOrderInfo.FIRMEN_ID = usedReader["FIRMEN_ID"] == DBNull.Value ? string.Empty : usedReader["FIRMEN_ID"].ToString();
            usedOrderInfo.ANGEBOT_HEFT_ID = usedReader["ANGEBOT_HEFT_ID"] == DBNull.Value ? string.Empty : usedReader["ANGEBOT_HEFT_ID"].ToString();
            // The integer columns follow the same pattern: 0 for NULL, otherwise
            // ConvertDBValueSafe<int> with 0 as its fallback.
            usedOrderInfo.ERLEDIGT = usedReader["ERLEDIGT"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<int>(usedReader["ERLEDIGT"], 0);
            usedOrderInfo.MANDNR = usedReader["MANDNR"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<int>(usedReader["MANDNR"], 0);
            usedOrderInfo.FIBU = usedReader["FIBU"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<int>(usedReader["FIBU"], 0);
            usedOrderInfo.KANZLEI = usedReader["KANZLEI"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<int>(usedReader["KANZLEI"], 0);
            usedOrderInfo.BETRIEBNR = usedReader["BETRIEBNR"] == DBNull.Value ? 0 : CDbFunctions.ConvertDBValueSafe<int>(usedReader["BETRIEBNR"], 0);
            // Unlike the other text columns, ORIGIN goes through ConvertDBValueSafe<string> rather
            // than ToString, with string.Empty as both the NULL result and the fallback.
            usedOrderInfo.ORIGIN = usedReader["ORIGIN"] == DBNull.Value ? string.Empty : CDbFunctions.ConvertDBValueSafe<string>(usedReader["ORIGIN"], string.Empty);
        }
    }
}
