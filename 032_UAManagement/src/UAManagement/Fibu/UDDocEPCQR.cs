/*
 * Stores, reads and copies eleven text lines per document, keyed by HEFT_ID, in either a live
 * table or an archive table chosen by the bArchiv flag. Insert, Update, Delete and Get each open
 * the passed connection when it is not already open and leave it open afterwards. They report
 * failures through BoolResult or CManageError instead of throwing. Insert and Update first build a
 * UDDocEPCQRInfo from the eleven strings and then bind its properties as positional ODBC
 * parameters, so the caller receives the object even when the write fails. UDDocEPCQRInfo holds
 * the lines Z01 to Z11 and can turn a subset of them into a ZahlungsInfo.
 */
using System;
using System.Data.Odbc;
using System.Linq;

namespace UAManagement.Fibu {
    public class UDDocEPCQR {

        /// <summary>
        /// The table names are public static and not readonly, so any code can change them, and
        /// every later call then uses the new name.
        /// </summary>
        public static string TABLENAME = "SYS_EPCQR";
        public static string TABLENAME_ARC = "SYS_EPCQR_ARC";

        /// <summary>
        /// Both tables must share one column layout, since every statement here uses the same
        /// column names whichever table is chosen.
        /// </summary>
        private static string GetTableName(bool bArchiv) {
            return bArchiv ? TABLENAME_ARC : TABLENAME;
        }

        /// <summary>
        /// Adds one row for sHEFT_ID. With a null connection it sets retValue to null and returns a
        /// failed result before touching the database. Existing rows for that id are not checked,
        /// so whether a second row for the same id is accepted depends on the table's constraints.
        /// </summary>
        public static BoolResult Insert(bool bArchiv, string sHEFT_ID, out UDDocEPCQRInfo retValue, OdbcConnection con, string sZ01, string sZ02, string sZ03, string sZ04, string sZ05, string sZ06, string sZ07, string sZ08, string sZ09, string sZ10, string sZ11) {
            if (con == null) {
                retValue = null;
                return new BoolResult() { Result = false, Error = new CManageError() { ErrorMsg = "con Parameter ist null" } };
            }

            // retValue is filled before the connection is opened, so after a failed open or insert
            // the caller still gets the object holding the passed strings.
            retValue = new UDDocEPCQRInfo() {
                Z01 = sZ01,
                Z02 = sZ02,
                Z03 = sZ03,
                Z04 = sZ04,
                Z05 = sZ05,
                Z06 = sZ06,
                Z07 = sZ07,
                Z08 = sZ08,
                Z09 = sZ09,
                Z10 = sZ10,
                Z11 = sZ11
            };

            // ODBC placeholders are positional, so the parameters below must be added in exactly
            // this column order: HEFT_ID first, then Z01 to Z11.
            string strSQL = "insert into " + GetTableName(bArchiv) +
                " (HEFT_ID,Z01,Z02,Z03,Z04,Z05,Z06,Z07,Z08,Z09,Z10,Z11)" +
                " values (?,?,?,?,?,?,?,?,?,?,?,?)"; // 12 Parameter
            try {
                // Only a closed connection is opened here, and this method does not close it, so
                // the caller owns the connection's lifetime.
                if (con.State != System.Data.ConnectionState.Open) {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand(strSQL, con)) {

                    // sHEFT_ID is bound as given, without the null to DBNull mapping used for the
                    // Z columns.
                    cmd.Parameters.AddWithValue("", sHEFT_ID);
                    // A null string is replaced by DBNull.Value so the column is written as SQL
                    // NULL; the same pattern repeats for each Z column.
                    if (retValue.Z01 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z01);

                    if (retValue.Z02 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z02);
                    if (retValue.Z03 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z03);

                    if (retValue.Z04 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z04);
                    if (retValue.Z05 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z05);

                    if (retValue.Z06 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z06);
                    if (retValue.Z07 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z07);

                    if (retValue.Z08 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z08);
                    if (retValue.Z09 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z09);

                    if (retValue.Z10 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z10);
                    if (retValue.Z11 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z11);

                    // The affected row count is ignored; reaching the next line means success.
                    cmd.ExecuteNonQuery();
                }
                return new BoolResult() { Result = true };
            }
            catch (Exception exp) {
                // Any exception, including a failed open, becomes a failed result whose message is
                // the full exception text.
                return new BoolResult() { Result = false, Error = new CManageError() { ErrorMsg = exp.ToString() } };
            }
        }

        /// <summary>
        /// Overwrites all eleven Z columns of every row whose HEFT_ID matches, writing null inputs
        /// as NULL. When no row matches, nothing changes and the method still returns true, because
        /// the affected count is not checked.
        /// </summary>
        public static BoolResult Update(bool bArchiv, string sHEFT_ID, out UDDocEPCQRInfo retValue, OdbcConnection con,
            string sZ01, string sZ02, string sZ03, string sZ04, string sZ05,
            string sZ06, string sZ07, string sZ08, string sZ09, string sZ10, string sZ11) {

            if (con == null) {
                retValue = null;
                return new BoolResult() { Result = false, Error = new CManageError() { ErrorMsg = "con Parameter ist null" } };
            }

            retValue = new UDDocEPCQRInfo() {
                Z01 = sZ01,
                Z02 = sZ02,
                Z03 = sZ03,
                Z04 = sZ04,
                Z05 = sZ05,
                Z06 = sZ06,
                Z07 = sZ07,
                Z08 = sZ08,
                Z09 = sZ09,
                Z10 = sZ10,
                Z11 = sZ11
            };

            // Here the Z values come first and HEFT_ID last, matching the placeholders of the set
            // list followed by the one in the where clause.
            string strSQL = "update " + GetTableName(bArchiv) +
                " set Z01 =?,Z02 =?,Z03 =?,Z04 =?,Z05 =?,Z06 =?,Z07 =?,Z08 =?,Z09 =?,Z10 =?,Z11 =? where HEFT_ID =?"; // 12 Parameter
            try {
                if (con.State != System.Data.ConnectionState.Open) {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand(strSQL, con)) {
                    if (retValue.Z01 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z01);

                    if (retValue.Z02 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z02);
                    if (retValue.Z03 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z03);

                    if (retValue.Z04 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z04);
                    if (retValue.Z05 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z05);

                    if (retValue.Z06 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z06);
                    if (retValue.Z07 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z07);

                    if (retValue.Z08 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z08);
                    if (retValue.Z09 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z09);

                    if (retValue.Z10 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z10);
                    if (retValue.Z11 == null)
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", retValue.Z11);

                    // The id must be added after Z11 because it fills the twelfth placeholder, the
                    // one in the where clause.
                    cmd.Parameters.AddWithValue("", sHEFT_ID);

                    cmd.ExecuteNonQuery();
                }
                return new BoolResult() { Result = true };
            }
            catch (Exception exp) {
                return new BoolResult() { Result = false, Error = new CManageError() { ErrorMsg = exp.ToString() } };
            }
        }

        /// <summary>
        /// Removes all rows with this HEFT_ID from the chosen table. Deleting an id that has no
        /// rows still returns true.
        /// </summary>
        public static BoolResult Delete(bool bArchiv,string sHEFT_ID, OdbcConnection con) {
            if (con == null) {
                return new BoolResult() { Result = false, Error = new CManageError() { ErrorMsg = "con Parameter ist null" } };
            }

            string strSQL = "delete from " + GetTableName(bArchiv) + " where HEFT_ID =?";
            try {
                if (con.State != System.Data.ConnectionState.Open) {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand(strSQL, con)) {

                    cmd.Parameters.AddWithValue("", sHEFT_ID);
                    
                    cmd.ExecuteNonQuery();
                }
                return new BoolResult() { Result = true };
            }
            catch (Exception exp) {
                return new BoolResult() { Result = false, Error = new CManageError() { ErrorMsg = exp.ToString() } };
            }
        }

        /// <summary>
        /// Reads the row for sHEFT_ID. When there is none it returns null and leaves error null, so
        /// callers must check both the return value and error.
        /// </summary>
        public static UDDocEPCQRInfo Get(bool bArchiv, string sHEFT_ID, OdbcConnection con, out CManageError error) {
            error = null;
            UDDocEPCQRInfo retVal = null;

            if (con == null) {
                error = new CManageError() { ErrorMsg = "con Parameter ist null" };
                return retVal;
            }

            // Only the Z columns are selected, so the returned object does not carry the id.
            string strSQL = "select Z01,Z02,Z03,Z04,Z05,Z06,Z07,Z08,Z09,Z10,Z11" +
                " from " + GetTableName(bArchiv) + " where HEFT_ID =?";
            try {
                if (con.State != System.Data.ConnectionState.Open) {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand(strSQL, con)) {

                    cmd.Parameters.AddWithValue("", sHEFT_ID);

                    using (OdbcDataReader reader = cmd.ExecuteReader()) {
                        // If several rows share the id, only the first one the reader delivers is
                        // used.
                        if (reader.Read()) {
                            retVal = new UDDocEPCQRInfo();

                            // A NULL column leaves the property null, and any other value is
                            // turned into a string with ToString; the same check repeats for every
                            // column.
                            if (!reader.IsDBNull(reader.GetOrdinal("Z01"))) {
                                retVal.Z01 = reader["Z01"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z02"))) {
                                retVal.Z02 = reader["Z02"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z03"))) {
                                retVal.Z03 = reader["Z03"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z04"))) {
                                retVal.Z04 = reader["Z04"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z05"))) {
                                retVal.Z05 = reader["Z05"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z06"))) {
                                retVal.Z06 = reader["Z06"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z07"))) {
                                retVal.Z07 = reader["Z07"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z08"))) {
                                retVal.Z08 = reader["Z08"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z09"))) {
                                retVal.Z09 = reader["Z09"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z10"))) {
                                retVal.Z10 = reader["Z10"].ToString();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("Z11"))) {
                                retVal.Z11 = reader["Z11"].ToString();
                            }
                        }
                    }
                }
                return retVal;
            }
            catch (Exception exp) {
                // If the exception happens after retVal was created, the partly filled object is
                // returned together with the error.
                error = new CManageError() {
                    ErrorMsg = exp.ToString(),
                };
                return retVal;
            }
        }

        /// <summary>
        /// Copies the QR lines of the source document to the target document within the same table.
        /// No row is written when the source has no QR lines in the table. Unlike the other
        /// methods, a null connection is not caught here and open or count failures escape as
        /// exceptions.
        /// </summary>
        public static BoolResult DB_CopyTo(bool bArchiv, string sQulleID, string sZielId, OdbcConnection conn) {
            int iAnzahl = 0;
            BoolResult retVal = new BoolResult() { Result = true };

            if (conn.State != System.Data.ConnectionState.Open) {
                conn.Open();
            }

            string strSQL;
            // The count comes from the QR table of the source document, and it also serves as
            // the number of rows the insert is expected to copy.
            using (OdbcCommand cmd = new OdbcCommand("select count(HEFT_ID) from " + GetTableName(bArchiv) + " where HEFT_ID =?", conn)) {
                // The count scalar is converted through its string form, so any numeric type the
                // driver returns is accepted. Text that does not parse as an int counts as zero.
                cmd.Parameters.AddWithValue("", sQulleID);
                if (!int.TryParse(cmd.ExecuteScalar().ToString(), out iAnzahl)) {
                    iAnzahl = 0;
                }
            }
            // No source rows means there is nothing to copy, which counts as success.
            if (iAnzahl == 0) {
                return retVal;
            }

            // The target id is placed into the SQL text as a literal with each single quote
            // doubled, so A'B becomes 'A''B', and a null target becomes an empty string. The
            // source id stays a parameter.
            strSQL = "insert into " + GetTableName(bArchiv) + " (\r\n" +
                "HEFT_ID, Z01, Z02, Z03, Z04, Z05, Z06, Z07, Z08, Z09, Z10, Z11\r\n" +
                ") select '" + (sZielId ?? "").Replace("'", "''") + "',Z01, Z02, Z03, Z04, Z05, Z06, Z07, Z08, Z09, Z10, Z11\r\n" +
                "from " + GetTableName(bArchiv) + " where HEFT_ID = ?";

            // From here on the result counts as a failure unless the copied row count matches the
            // source count. Copying 2 rows against a count of 1, or 0 rows against 1, both return
            // false.
            retVal.Result = false;
            try {
                using (OdbcCommand cmdInsert = new OdbcCommand(strSQL, conn)) {
                    cmdInsert.Parameters.AddWithValue("", sQulleID);
                    // Example: with three source rows the count is 3, and the insert copies those
                    // three rows with HEFT_ID replaced by the target id, so the result is true.
                    retVal.Result = (cmdInsert.ExecuteNonQuery() == iAnzahl);
                }
            }
            catch (Exception exp) {
                string strDebug = "Fehler in ExternDocIndex.DB_CopyTo." + Environment.NewLine + exp.ToString();
                // The exception text is not attached to the result, so callers see only false
                // without an error message.
                retVal.Result = false;
            }
            return retVal;
        }
    }

    public class UDDocEPCQRInfo {
        /// <summary>
        /// Takes the eleven lines by position, from index 0 for Z01 up to index 10 for Z11. A null
        /// array leaves every property null. A non-null array needs at least eleven elements,
        /// otherwise the indexer throws IndexOutOfRangeException; extra elements are ignored.
        /// </summary>
        public UDDocEPCQRInfo(string[] epcCodeLines) {
            Z01 = epcCodeLines?[0];
            Z02 = epcCodeLines?[1];
            Z03 = epcCodeLines?[2];
            Z04 = epcCodeLines?[3];
            Z05 = epcCodeLines?[4];
            Z06 = epcCodeLines?[5];
            Z07 = epcCodeLines?[6];
            Z08 = epcCodeLines?[7];
            Z09 = epcCodeLines?[8];
            Z10 = epcCodeLines?[9];
            Z11 = epcCodeLines?[10];
        }

        /// <summary>
        /// Leaves every line null; Get, Insert and Update then fill the properties one by one.
        /// </summary>
        public UDDocEPCQRInfo() { }

        public string Z01 { get; set; }
        public string Z02 { get; set; }
        public string Z03 { get; set; }
        public string Z04 { get; set; }
        public string Z05 { get; set; }
        public string Z06 { get; set; }
        public string Z07 { get; set; }
        public string Z08 { get; set; }
        public string Z09 { get; set; }
        public string Z10 { get; set; }
        public string Z11 { get; set; }

        /// <summary>
        /// Copies Z05, Z06, Z07, Z08, Z10 and Z11 into the payment fields as plain strings without
        /// parsing, so the amount stays text exactly as stored. Z01 to Z04 and Z09 are not carried
        /// over.
        /// </summary>
        public ZahlungsInfo GetZahlungsInfo() {
            var retVal = new ZahlungsInfo() {
                BIC = Z05,
                Empfaengername = Z06,
                IBAN = Z07,
                ZahlungsBetrag = Z08,
                Verwendungszweck = Z10,
                HinweisAnBenutzer = Z11
            };

            return retVal;
        }
    }
}
