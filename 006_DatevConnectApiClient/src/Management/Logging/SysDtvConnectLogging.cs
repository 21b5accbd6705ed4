/*
 * Reads and writes rows of the SYS_DTV_CONNECT_LOGGING table over a caller-supplied ODBC
 * connection. Each method opens the connection if it is not already open and does not close it
 * afterwards. Rows are keyed by the Mandant, Kanzlei and Fibu numbers, with message and request
 * types stored as the integer values of their enums. Exceptions are swallowed: the write and
 * delete methods signal failure with false, and the read method returns whatever rows it had
 * collected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;

namespace DatevConnectApiClient.Management.Logging
{
    /// <summary>
    /// DATEV Logging
    /// </summary>
    public class SysDtvConnectLogging
    {
        /// <summary>
        /// SYS Eintrag speichern, Schreiben von Log Einträgen in die Datenbank
        /// </summary>
        public static bool WriteEntries(string[] arrErrMsg, DtvConnectMessageTypes messageType, DtvConnectRequestTypes requestType, int nFibu, int nMandNr, int nKanzlei, OdbcConnection odbcCon)
        {
            try
            {
                // Opens the connection only when needed, and it stays open for the caller after
                // the method returns.
                if (odbcCon.State != ConnectionState.Open)
                {
                    odbcCon.Open();
                }

                // ODBC binds ? placeholders by position, not by name. The AddWithValue calls below
                // must therefore follow the column order of this list exactly.
                string strSQL = "INSERT INTO SYS_DTV_CONNECT_LOGGING " +
"(ID, MANDANTENNR, KANZLEI, FIBU, MESSAGE_TYPE, REQUEST_TYPE, TIMESTAMP, MESSAGE) VALUES (?,?,?,?,?,?,?,?)";

                OdbcCommand cmd = new OdbcCommand();
                cmd.CommandText = strSQL;
                cmd.Connection = odbcCon;

                foreach (string errMsg in arrErrMsg)
                {
                    // The command object is reused for every message, so the previous message's
                    // eight parameters must be removed first.
                    cmd.Parameters.Clear();
                    // The "N" format gives a new 32-digit hex GUID with no hyphens as the row ID.
                    cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N"));
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", (int)messageType);
                    cmd.Parameters.AddWithValue("", (int)requestType);
                    // The timestamp is the local time of the machine running this code.
                    cmd.Parameters.AddWithValue("", DateTime.Now);
                    cmd.Parameters.AddWithValue("", errMsg);

                    // Each message is a separate INSERT with no transaction. If one fails, the
                    // rows already inserted remain and the method returns false.
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// SYS Eintrag löschen
        /// </summary>
        public static bool ClearLogEntries(int nMandNr, int nFibu, int nKanzlei, OdbcConnection odbcCon)
        {
            try
            {
                if (odbcCon.State != ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // The filter has no message or request type, so every entry for this Mandant, Fibu
                // and Kanzlei is deleted.
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_DTV_CONNECT_LOGGING WHERE MANDANTENNR=? AND FIBU=? AND KANZLEI=?", odbcCon);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.ExecuteNonQuery();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Einträge per REQUEST_TYPE holen und einfaches Array zurückgeben
        /// </summary>
        public static SysDtvConnectLoggingInfo[] GetActLogEntries(DtvConnectMessageTypes messageType, DtvConnectRequestTypes requestType, int nFibu, int nMandNr, int nKanzlei, OdbcConnection odbcCon)
        {
            List<SysDtvConnectLoggingInfo> allEntries = new List<SysDtvConnectLoggingInfo>();
            try
            {
                if (odbcCon.State != ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // The parameters below follow this placeholder order: Mandant, Fibu, Kanzlei,
                // request type, then message type.
                OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_DTV_CONNECT_LOGGING WHERE MANDANTENNR=? AND FIBU=? AND KANZLEI=? AND REQUEST_TYPE=? AND MESSAGE_TYPE=?", odbcCon);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", (int)requestType);
                cmd.Parameters.AddWithValue("", (int)messageType);

                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // DBNull columns map to "", 0 or 1900-01-01. The (int) casts need the
                        // driver to return Int32 values, otherwise an InvalidCastException ends
                        // the read. TIMESTAMP is parsed from its string form using the current
                        // culture.
                        allEntries.Add(
                            new SysDtvConnectLoggingInfo()
                            {
                                ID = reader["ID"] == DBNull.Value ? "" : reader["ID"].ToString(),
                                FIBU = reader["FIBU"] == DBNull.Value ? 0 : (int)reader["FIBU"],
                                KANZLEI = reader["KANZLEI"] == DBNull.Value ? 0 : (int)reader["KANZLEI"],
                                MANDANTENNR = reader["MANDANTENNR"] == DBNull.Value ? 0 : (int)reader["MANDANTENNR"],
                                MESSAGE = reader["MESSAGE"] == DBNull.Value ? "" : reader["MESSAGE"].ToString(),
                                MESSAGE_TYPE = reader["MESSAGE_TYPE"] == DBNull.Value ? 0 : (int)reader["MESSAGE_TYPE"],
                                REQUEST_TYPE = reader["REQUEST_TYPE"] == DBNull.Value ? 0 : (int)reader["REQUEST_TYPE"],
                                TIMESTAMP = reader["TIMESTAMP"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(reader["TIMESTAMP"].ToString())
                            }
                            );
                    }
                }

                return allEntries.ToArray();
            }
            catch
            {
                // Entries read before an exception are still returned, so a failure partway
                // through the read yields a partial array.
                return allEntries.ToArray();
            }
        }
    }

    /// <summary>
    /// Holds one row of SYS_DTV_CONNECT_LOGGING. MESSAGE_TYPE and REQUEST_TYPE hold the integer
    /// values of the DtvConnectMessageTypes and DtvConnectRequestTypes enums.
    /// </summary>
    public class SysDtvConnectLoggingInfo
    {
        public string ID { get; set; }
        public int MANDANTENNR { get; set; }
        public int KANZLEI { get; set; }
        public int FIBU { get; set; }
        public int MESSAGE_TYPE { get; set; }
        public int REQUEST_TYPE { get; set; }
        public DateTime TIMESTAMP { get; set; }
        public string MESSAGE { get; set; }
    }
}
