/*
 * Saves one record to the SYS_DMS_INFO2 table through ODBC, updating the row whose U_ID matches
 * and inserting a new row when none does. SysDmsInfo2Info carries the column values, and
 * SysDmsInfo2.WriteEntry turns them into positional command parameters. WriteEntry reports failure
 * through the BoolResult it returns, not by throwing. It uses the caller's connection, opening it
 * when needed and never closing it.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement;
using UAManagement.FENSAREX;

namespace UAManagement.Vorgang
{
    /// <summary>
    /// Stateless holder for the write routine; all of its work is done in the static WriteEntry
    /// method.
    /// </summary>
    public class SysDmsInfo2
    {
        /// <summary>
        /// Upserts newSysDmsInfo keyed on U_ID by first running a SELECT to choose between UPDATE
        /// and INSERT. Any exception thrown while opening, checking or writing is caught and turned
        /// into a false result, so callers must inspect the returned value. For example, a U_ID
        /// already present in the table takes the UPDATE path, and every column except U_ID is
        /// overwritten.
        /// </summary>
        public static BoolResult WriteEntry(SysDmsInfo2Info newSysDmsInfo, OdbcConnection odbcCon)
        {
            // The result is built with true and is set to false only in the catch block below, so
            // reaching the return without an exception means the write ran.
            BoolResult res = new BoolResult(true);
            try
            {
                // The connection is opened only when it is not already open, and it is left open
                // afterwards; closing it remains the caller's job.
                if (odbcCon.State != System.Data.ConnectionState.Open)
                    odbcCon.Open();

                // ODBC placeholders are positional "?" marks, so the parameter name given to
                // AddWithValue is only a label and the order of adds is what binds values.
                OdbcCommand checkExists = new OdbcCommand("SELECT U_ID FROM SYS_DMS_INFO2 WHERE U_ID = ?", odbcCon);

                checkExists.Parameters.AddWithValue("U_ID", newSysDmsInfo.U_ID);


                // ExecuteScalar returns null when the SELECT finds no row, which selects the
                // insert branch; any returned U_ID means the row exists.
                if (checkExists.ExecuteScalar() != null)
                {
                    //Update
                    var strUpdate = new System.Text.StringBuilder();
                    // The SET list has 23 placeholders followed by one in the WHERE clause, 24 in
                    // all, and the parameters added below must follow exactly this order.
                    strUpdate.Append("UPDATE SYS_DMS_INFO2 SET ");
                    strUpdate.Append("MANDANTENNR=?, ");
                    strUpdate.Append("MANDANTNAME=?, ");
                    strUpdate.Append("BETREFF=?, ");
                    strUpdate.Append("EMPFAENGER_ART=?, ");
                    strUpdate.Append("ERSTELLER=?, ");
                    strUpdate.Append("ERSTELLT=?, ");
                    strUpdate.Append("FAELLIG=?, ");
                    strUpdate.Append("AN=?, ");
                    strUpdate.Append("BEARBEITER=?, ");
                    strUpdate.Append("LETZTE_AENDERUNG=?, ");
                    strUpdate.Append("FOLDER_ID=?, ");
                    strUpdate.Append("INFO=?, ");
                    strUpdate.Append("WICHTIGKEIT=?, ");
                    strUpdate.Append("ARO=?, ");
                    strUpdate.Append("FIX=?, ");
                    strUpdate.Append("VERLAUF=?, ");
                    strUpdate.Append("ART=?, ");
                    strUpdate.Append("MODUL=?, ");
                    strUpdate.Append("NEU=?, ");
                    strUpdate.Append("VERSION=?, ");
                    strUpdate.Append("ANSICHT=?, ");
                    strUpdate.Append("KANZLEI=?, ");
                    strUpdate.Append("BETRIEBNR=? ");
                    strUpdate.Append("WHERE U_ID = ?");

                    OdbcCommand cmdUpdate = new OdbcCommand(strUpdate.ToString(), odbcCon);

                    // Null strings are stored as empty strings here, and an unset FAELLIG or
                    // LETZTE_AENDERUNG (DateTime.MinValue) is sent as NULL, as the insert does.
                    cmdUpdate.Parameters.AddWithValue("MANDANTENNR", newSysDmsInfo.MANDANTENNR);
                    cmdUpdate.Parameters.AddWithValue("MANDANTNAME", newSysDmsInfo.MANDANTNAME ?? "");
                    cmdUpdate.Parameters.AddWithValue("BETREFF", newSysDmsInfo.BETREFF ?? "");
                    cmdUpdate.Parameters.AddWithValue("EMPFAENGER_ART", newSysDmsInfo.EMPFAENGER_ART);
                    cmdUpdate.Parameters.AddWithValue("ERSTELLER", newSysDmsInfo.ERSTELLER ?? "");
                    cmdUpdate.Parameters.AddWithValue("ERSTELLT", newSysDmsInfo.ERSTELLT);
                    cmdUpdate.Parameters.AddWithValue("FAELLIG", newSysDmsInfo.FAELLIG != DateTime.MinValue ? (object)newSysDmsInfo.FAELLIG : DBNull.Value);
                    cmdUpdate.Parameters.AddWithValue("AN", newSysDmsInfo.AN ?? "");
                    cmdUpdate.Parameters.AddWithValue("BEARBEITER", newSysDmsInfo.BEARBEITER ?? "");
                    cmdUpdate.Parameters.AddWithValue("LETZTE_AENDERUNG", newSysDmsInfo.LETZTE_AENDERUNG != DateTime.MinValue ? (object)newSysDmsInfo.LETZTE_AENDERUNG : DBNull.Value);
                    cmdUpdate.Parameters.AddWithValue("FOLDER_ID", newSysDmsInfo.FOLDER_ID ?? "");
                    cmdUpdate.Parameters.AddWithValue("INFO", newSysDmsInfo.INFO ?? "");
                    cmdUpdate.Parameters.AddWithValue("WICHTIGKEIT", newSysDmsInfo.WICHTIGKEIT);
                    cmdUpdate.Parameters.AddWithValue("ARO", newSysDmsInfo.ARO ?? "");
                    cmdUpdate.Parameters.AddWithValue("FIX", newSysDmsInfo.FIX ?? "");
                    cmdUpdate.Parameters.AddWithValue("VERLAUF", newSysDmsInfo.VERLAUF ?? "");
                    cmdUpdate.Parameters.AddWithValue("ART", newSysDmsInfo.ART);
                    cmdUpdate.Parameters.AddWithValue("MODUL", newSysDmsInfo.MODUL);
                    cmdUpdate.Parameters.AddWithValue("NEU", newSysDmsInfo.NEU);
                    cmdUpdate.Parameters.AddWithValue("VERSION", newSysDmsInfo.VERSION);
                    cmdUpdate.Parameters.AddWithValue("ANSICHT", newSysDmsInfo.ANSICHT);
                    cmdUpdate.Parameters.AddWithValue("KANZLEI", newSysDmsInfo.KANZLEI);
                    cmdUpdate.Parameters.AddWithValue("BETRIEBNR", newSysDmsInfo.BETRIEBNR);
                    // U_ID is added last because its placeholder sits in the WHERE clause after
                    // all SET placeholders; moving this line would bind the key to a SET column.
                    // Unlike the insert branch, it is passed without converting null to an empty
                    // string.
                    cmdUpdate.Parameters.AddWithValue("U_ID", newSysDmsInfo.U_ID);

                    // The number of affected rows is not checked, so an update that matches
                    // nothing still counts as success.
                    cmdUpdate.ExecuteNonQuery();
                }
                else
                {
                    //Insert
                    var strInsert = new System.Text.StringBuilder();
                    // The column list order fixes the order in which the parameters below must be
                    // added, starting with U_ID.
                    strInsert.Append("INSERT INTO SYS_DMS_INFO2 (");
                    strInsert.Append("U_ID, ");
                    strInsert.Append("MANDANTENNR, ");
                    strInsert.Append("MANDANTNAME, ");
                    strInsert.Append("BETREFF, ");
                    strInsert.Append("EMPFAENGER_ART, ");
                    strInsert.Append("ERSTELLER, ");
                    strInsert.Append("ERSTELLT, ");
                    strInsert.Append("FAELLIG, ");
                    strInsert.Append("AN, ");
                    strInsert.Append("BEARBEITER, ");
                    strInsert.Append("LETZTE_AENDERUNG, ");
                    strInsert.Append("FOLDER_ID, ");
                    strInsert.Append("INFO, ");
                    strInsert.Append("WICHTIGKEIT, ");
                    strInsert.Append("ARO, ");
                    strInsert.Append("FIX, ");
                    strInsert.Append("VERLAUF, ");
                    strInsert.Append("ART, ");
                    strInsert.Append("MODUL, ");
                    strInsert.Append("NEU, ");
                    strInsert.Append("VERSION, ");
                    strInsert.Append("ANSICHT, ");
                    strInsert.Append("KANZLEI, ");
                    strInsert.Append("BETRIEBNR) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)");

                    OdbcCommand cmdInsert = new OdbcCommand(strInsert.ToString(), odbcCon);

                    // A null U_ID is inserted as an empty string, so all records written with a
                    // null key share the key "".
                    cmdInsert.Parameters.AddWithValue("U_ID", newSysDmsInfo.U_ID ?? "");
                    cmdInsert.Parameters.AddWithValue("MANDANTENNR", newSysDmsInfo.MANDANTENNR);
                    cmdInsert.Parameters.AddWithValue("MANDANTNAME", newSysDmsInfo.MANDANTNAME ?? "");
                    cmdInsert.Parameters.AddWithValue("BETREFF", newSysDmsInfo.BETREFF ?? "");
                     cmdInsert.Parameters.AddWithValue("EMPFAENGER_ART", newSysDmsInfo.EMPFAENGER_ART);
                    cmdInsert.Parameters.AddWithValue("ERSTELLER", newSysDmsInfo.ERSTELLER ?? "");
                    cmdInsert.Parameters.AddWithValue("ERSTELLT", newSysDmsInfo.ERSTELLT);

                    // DateTime.MinValue, the default of an unassigned DateTime, is treated as "no
                    // due date" and written as NULL instead of year 1.
                    if (newSysDmsInfo.FAELLIG != DateTime.MinValue)
                    {
                        cmdInsert.Parameters.AddWithValue("FAELLIG", newSysDmsInfo.FAELLIG);
                    }
                    else
                    {
                        cmdInsert.Parameters.AddWithValue("FAELLIG", DBNull.Value);
                    }
                    cmdInsert.Parameters.AddWithValue("AN", newSysDmsInfo.AN ?? "");
                    cmdInsert.Parameters.AddWithValue("BEARBEITER", newSysDmsInfo.BEARBEITER ?? "");
                    // Same rule as for FAELLIG: an unset LETZTE_AENDERUNG becomes NULL in the
                    // table.
                    if (newSysDmsInfo.LETZTE_AENDERUNG != DateTime.MinValue)
                    {
                        cmdInsert.Parameters.AddWithValue("LETZTE_AENDERUNG", newSysDmsInfo.LETZTE_AENDERUNG);
                    }
                    else
                    {
                        cmdInsert.Parameters.AddWithValue("LETZTE_AENDERUNG", DBNull.Value);
                    }
                    cmdInsert.Parameters.AddWithValue("FOLDER_ID", newSysDmsInfo.FOLDER_ID ?? "");
                    cmdInsert.Parameters.AddWithValue("INFO", newSysDmsInfo.INFO ?? "");
                    cmdInsert.Parameters.AddWithValue("WICHTIGKEIT", newSysDmsInfo.WICHTIGKEIT);
                    cmdInsert.Parameters.AddWithValue("ARO", newSysDmsInfo.ARO ?? "");
                    // As in the update branch, a null FIX is stored as an empty string.
                    cmdInsert.Parameters.AddWithValue("FIX", newSysDmsInfo.FIX ?? "");
                    cmdInsert.Parameters.AddWithValue("VERLAUF", newSysDmsInfo.VERLAUF ?? "");
                    cmdInsert.Parameters.AddWithValue("ART", newSysDmsInfo.ART);
                    cmdInsert.Parameters.AddWithValue("MODUL", newSysDmsInfo.MODUL);
                    cmdInsert.Parameters.AddWithValue("NEU", newSysDmsInfo.NEU);
                    cmdInsert.Parameters.AddWithValue("VERSION", newSysDmsInfo.VERSION);
                    cmdInsert.Parameters.AddWithValue("ANSICHT", newSysDmsInfo.ANSICHT);
                    cmdInsert.Parameters.AddWithValue("KANZLEI", newSysDmsInfo.KANZLEI);
                    cmdInsert.Parameters.AddWithValue("BETRIEBNR", newSysDmsInfo.BETRIEBNR);

                    // After the insert the record can be found by the existence check, so a later
                    // call with the same U_ID takes the update branch.
                    cmdInsert.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is stored in the error
                // object rather than just the message.
                res.Error = new CManageError(ex.ToString());
                res.Result = false;
            }

            // On the success path and the failure path alike, the same result object is returned.
            return res;
        }
    }

    /// <summary>
    /// Plain data carrier with one property per SYS_DMS_INFO2 column, read by WriteEntry.
    /// Properties left unset keep their defaults: numbers stay 0 and are written as 0, strings stay
    /// null and are written as empty strings, and dates stay DateTime.MinValue.
    /// </summary>
    public class SysDmsInfo2Info
    {
        public string U_ID { get; set; }
        public int MANDANTENNR { get; set; }
        public string MANDANTNAME { get; set; }
        public string BETREFF { get; set; }
        public int EMPFAENGER_ART { get; set; }
        public string ERSTELLER { get; set; }
        /// <summary>
        /// ERSTELLT has no MinValue check in WriteEntry, so an unset value is sent to the database
        /// as DateTime.MinValue instead of NULL.
        /// </summary>
        public DateTime ERSTELLT { get; set; }
        /// <summary>
        /// Leave at DateTime.MinValue to store NULL; any other value is written as given.
        /// </summary>
        public DateTime FAELLIG { get; set; }
        public string AN { get; set; }
        public string BEARBEITER { get; set; }
        /// <summary>
        /// Like FAELLIG, DateTime.MinValue here means the column is written as NULL.
        /// </summary>
        public DateTime LETZTE_AENDERUNG { get; set; }
        public string FOLDER_ID { get; set; }
        public string INFO { get; set; }
        public int WICHTIGKEIT { get; set; }
        public string ARO { get; set; }
        public string FIX { get; set; }
        public string VERLAUF { get; set; }
        public int ART { get; set; }
        public int MODUL { get; set; }
        public int NEU { get; set; }
        public int VERSION { get; set; }
        public string ANSICHT { get; set; }
        public int KANZLEI { get; set; }
        public int BETRIEBNR { get; set; }
    }
}
