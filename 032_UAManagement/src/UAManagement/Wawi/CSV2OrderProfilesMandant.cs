/*
 * Reads and writes the per-client rows of SYS_CSV2ORDER_PROFILES_MANDANT over an ODBC connection
 * the caller supplies. Each row ties a client number, KANZLEI and FIBU to a profile in
 * SYS_CSV2ORDER_PROFILES, along with a watch directory, import type, watcher timeout and file
 * filter. All members are static and keep no state. The three list queries join the profile table
 * to get its name, and all three use SetCSV2OrderProfilesMandantInfoPropsFromReader to turn each
 * row into a CSV2OrderProfilesMandantInfo. Most methods open the connection if it is not open, and
 * none of them closes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using UAManagement.Serializer;
using UAManagement.Helpers;
using System.Xml.Serialization;
using Dralalio.Context;

namespace UAManagement.Wawi
{
    public class CSV2OrderProfilesMandant
    {
        /// <summary>
        /// Removes every profile assignment of one client under one KANZLEI and FIBU, casting the
        /// FIBU enum to int to match the column. On failure the returned message carries
        /// ex.ToString(), which includes the stack trace, while the other methods here keep only
        /// ex.Message.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            try
            {
                // ODBC binds '?' placeholders by position and ignores parameter names, so the
                // AddWithValue calls in every method must follow the placeholder order of their
                // SQL.
                OdbcCommand cmd = new OdbcCommand("delete FROM SYS_CSV2ORDER_PROFILES_MANDANT WHERE MANDANTENNR =? AND KANZLEI =? AND FIBU =?", con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", (int)fibu);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Löschen der CSV2Order Mandanten Profile.\nDetails: " + ex.ToString());
            }

            return new BoolResult(true, null);
        }

        /// <summary>
        /// Tells whether any assignment for this FIBU already uses sWatchDir by counting matching
        /// rows. Every exception, including a failure to open the connection, is swallowed and
        /// gives false, so false means either unused or not checkable.
        /// </summary>
        public static bool CheckWatchDirUsage(string sWatchDir, int nFibu, OdbcConnection odbcCon)
        {
            bool bLW = false;
            try
            {
                if (odbcCon.State != ConnectionState.Open)
                {
                    odbcCon.Open();
                }

                OdbcCommand cmdOdbc = new OdbcCommand("SELECT COUNT(*) FROM SYS_CSV2ORDER_PROFILES_MANDANT WHERE FIBU=? AND WATCH_DIR=?", odbcCon);
                cmdOdbc.Parameters.AddWithValue("FIBU", nFibu);
                cmdOdbc.Parameters.AddWithValue("WATCH_DIR", sWatchDir);

                object result = cmdOdbc.ExecuteScalar();
                if (result != null)
                {
                    int count = 0;
                    // The scalar is parsed through its string form, so any numeric type the driver
                    // returns for COUNT(*) works. For example, a count of 2 becomes "2", parses to
                    // 2 and sets true, while 0 or an unparsable value leaves false.
                    if (int.TryParse(result.ToString(), out count))
                    {
                        if (count > 0)
                        {
                            bLW = true;
                        }
                    }
                }
            }
            catch
            {
            }

            return bLW;
        }

        /// <summary>
        /// Opening the connection is inside the try, so any failure returns the list as built so
        /// far, which may be empty or partly filled. Callers cannot tell an error apart from having
        /// no matches.
        /// </summary>
        public static List<CSV2OrderProfilesMandantInfo> GetAllByProfileID(string sProfileID, int nFibu, OdbcConnection odbcCon)
        {
            List<CSV2OrderProfilesMandantInfo> lstCSV2OrderProfilesMandant = new List<CSV2OrderProfilesMandantInfo>();

            try
            {
                if (odbcCon.State != ConnectionState.Open)
                {
                    odbcCon.Open();
                }

                OdbcCommand cmdOdbc = new OdbcCommand("SELECT PM.*, P.PROFILENAME FROM SYS_CSV2ORDER_PROFILES_MANDANT AS PM INNER JOIN SYS_CSV2ORDER_PROFILES AS P ON PM.CSV2ORDER_PROFILE_ID = P.ID WHERE P.ID=? AND PM.FIBU=?", odbcCon);

                cmdOdbc.Parameters.AddWithValue("ID", sProfileID);
                cmdOdbc.Parameters.AddWithValue("FIBU", nFibu);
                using (OdbcDataReader odbcReader = cmdOdbc.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        CSV2OrderProfilesMandantInfo csv2OrderProfilesMandantInfo = new CSV2OrderProfilesMandantInfo();
                        SetCSV2OrderProfilesMandantInfoPropsFromReader(odbcReader, csv2OrderProfilesMandantInfo);

                        lstCSV2OrderProfilesMandant.Add(csv2OrderProfilesMandantInfo);
                    }
                }
            }
            catch
            {
                return lstCSV2OrderProfilesMandant;
            }

            return lstCSV2OrderProfilesMandant;
        }

        /// <summary>
        /// Inserts one assignment with the ID already set on profilesMandantInfo, since no ID is
        /// generated here. An open failure throws because it happens before the try, while an
        /// insert failure such as a duplicate key comes back as Result false with the exception
        /// message.
        /// </summary>
        public static BoolResult WriteToDB(CSV2OrderProfilesMandantInfo profilesMandantInfo, OdbcConnection odbcCon)
        {
            BoolResult boolRes = new BoolResult(true, string.Empty);

            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                OdbcCommand cmdOdbc = new OdbcCommand("INSERT INTO SYS_CSV2ORDER_PROFILES_MANDANT (ID, MANDANTENNR, KANZLEI, FIBU, CSV2ORDER_PROFILE_ID, WATCH_DIR, IMPORT_TYPE, WATCHER_TIMEOUT, FILE_FILTER) VALUES (?,?,?,?,?,?,?,?,?)", odbcCon);

                cmdOdbc.Parameters.AddWithValue("ID", profilesMandantInfo.ID);
                cmdOdbc.Parameters.AddWithValue("MANDANTENNR", profilesMandantInfo.MANDANTENNR);
                cmdOdbc.Parameters.AddWithValue("KANZLEI", profilesMandantInfo.KANZLEI);
                cmdOdbc.Parameters.AddWithValue("FIBU", profilesMandantInfo.FIBU);
                cmdOdbc.Parameters.AddWithValue("CSV2ORDER_PROFILE_ID", profilesMandantInfo.CSV2ORDER_PROFILE_ID);
                cmdOdbc.Parameters.AddWithValue("WATCH_DIR", profilesMandantInfo.WATCH_DIR);
                cmdOdbc.Parameters.AddWithValue("IMPORT_TYPE", profilesMandantInfo.IMPORT_TYPE);
                cmdOdbc.Parameters.AddWithValue("WATCHER_TIMEOUT", profilesMandantInfo.WATCHER_TIMEOUT);
                cmdOdbc.Parameters.AddWithValue("FILE_FILTER", profilesMandantInfo.FILE_FILTER);

                cmdOdbc.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                boolRes.Result = false;
                boolRes.Error = new CManageError(ex.Message.ToString());
            }

            return boolRes;
        }

        /// <summary>
        /// Overwrites every column of the row whose ID matches. The affected-row count is not
        /// checked, so an ID with no row still reports success.
        /// </summary>
        public static BoolResult Update(CSV2OrderProfilesMandantInfo profilesMandantInfo, OdbcConnection odbcCon)
        {
            BoolResult boolRes = new BoolResult(true, string.Empty);

            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                OdbcCommand cmdOdbc = new OdbcCommand("UPDATE SYS_CSV2ORDER_PROFILES_MANDANT SET MANDANTENNR=?, KANZLEI=?, FIBU=?, CSV2ORDER_PROFILE_ID=?, WATCH_DIR=?, IMPORT_TYPE=?, WATCHER_TIMEOUT=?, FILE_FILTER=? WHERE ID=?", odbcCon);

                cmdOdbc.Parameters.AddWithValue("MANDANTENNR", profilesMandantInfo.MANDANTENNR);
                cmdOdbc.Parameters.AddWithValue("KANZLEI", profilesMandantInfo.KANZLEI);
                cmdOdbc.Parameters.AddWithValue("FIBU", profilesMandantInfo.FIBU);
                cmdOdbc.Parameters.AddWithValue("CSV2ORDER_PROFILE_ID", profilesMandantInfo.CSV2ORDER_PROFILE_ID);
                cmdOdbc.Parameters.AddWithValue("WATCH_DIR", profilesMandantInfo.WATCH_DIR);
                cmdOdbc.Parameters.AddWithValue("IMPORT_TYPE", profilesMandantInfo.IMPORT_TYPE);
                cmdOdbc.Parameters.AddWithValue("WATCHER_TIMEOUT", profilesMandantInfo.WATCHER_TIMEOUT);
                cmdOdbc.Parameters.AddWithValue("FILE_FILTER", profilesMandantInfo.FILE_FILTER);
                // ID is bound last because its placeholder in the WHERE clause comes after the
                // eight SET placeholders. Moving it would shift the values into the wrong columns.
                cmdOdbc.Parameters.AddWithValue("ID", profilesMandantInfo.ID);

                cmdOdbc.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                boolRes.Result = false;
                boolRes.Error = new CManageError(ex.Message.ToString());
            }

            return boolRes;
        }

        /// <summary>
        /// Lists all assignments of one FIBU across every client. Unlike GetAllByProfileID, an open
        /// failure throws, while a query or read failure returns the rows gathered so far.
        /// </summary>
        public static List<CSV2OrderProfilesMandantInfo> GetAllByFibu(int nFibu, OdbcConnection odbcCon)
        {
            List<CSV2OrderProfilesMandantInfo> lstCSV2OrderProfilesMandant = new List<CSV2OrderProfilesMandantInfo>();

            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                OdbcCommand cmdOdbc = new OdbcCommand("SELECT PM.*, P.PROFILENAME FROM SYS_CSV2ORDER_PROFILES_MANDANT AS PM INNER JOIN SYS_CSV2ORDER_PROFILES AS P ON PM.CSV2ORDER_PROFILE_ID = P.ID WHERE FIBU=?", odbcCon);

                cmdOdbc.Parameters.AddWithValue("FIBU", nFibu);
                using (OdbcDataReader odbcReader = cmdOdbc.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        CSV2OrderProfilesMandantInfo csv2OrderProfilesMandantInfo = new CSV2OrderProfilesMandantInfo();
                        SetCSV2OrderProfilesMandantInfoPropsFromReader(odbcReader, csv2OrderProfilesMandantInfo);

                        lstCSV2OrderProfilesMandant.Add(csv2OrderProfilesMandantInfo);
                    }
                }
            }
            catch
            {
                return lstCSV2OrderProfilesMandant;
            }

            return lstCSV2OrderProfilesMandant;
        }

        /// <summary>
        /// Lists one client's assignments for a given KANZLEI and FIBU, with the same error
        /// behaviour as GetAllByFibu.
        /// </summary>
        public static List<CSV2OrderProfilesMandantInfo> GetAllByMandant(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection con)
        {
            List<CSV2OrderProfilesMandantInfo> lstCSV2OrderProfilesMandant = new List<CSV2OrderProfilesMandantInfo>();

            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }

            try
            {
                OdbcCommand cmdOdbc = new OdbcCommand("SELECT PM.*, P.PROFILENAME FROM SYS_CSV2ORDER_PROFILES_MANDANT AS PM INNER JOIN SYS_CSV2ORDER_PROFILES AS P ON PM.CSV2ORDER_PROFILE_ID = P.ID WHERE FIBU=? and MANDANTENNR=? and KANZLEI=?", con);

                cmdOdbc.Parameters.AddWithValue("FIBU", nFibu);
                cmdOdbc.Parameters.AddWithValue("MANDANTENNR", nMandNr);
                cmdOdbc.Parameters.AddWithValue("KANZLEI", nKanzlei);

                using (OdbcDataReader odbcReader = cmdOdbc.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        CSV2OrderProfilesMandantInfo csv2OrderProfilesMandantInfo = new CSV2OrderProfilesMandantInfo();
                        SetCSV2OrderProfilesMandantInfoPropsFromReader(odbcReader, csv2OrderProfilesMandantInfo);

                        lstCSV2OrderProfilesMandant.Add(csv2OrderProfilesMandantInfo);
                    }
                }
            }
            catch
            {
                return lstCSV2OrderProfilesMandant;
            }

            return lstCSV2OrderProfilesMandant;
        }

        /// <summary>
        /// This method does not open the connection, so the caller must pass an open one. On a
        /// closed connection ExecuteNonQuery throws, and that is caught and returned as a failed
        /// BoolResult.
        /// </summary>
        public static BoolResult Delete(string sID, OdbcConnection odbcCon)
        {
            BoolResult boolRes = new BoolResult(true, string.Empty);

            try
            {
                OdbcCommand cmdOdbc = new OdbcCommand("DELETE FROM SYS_CSV2ORDER_PROFILES_MANDANT WHERE ID=?", odbcCon);

                cmdOdbc.Parameters.AddWithValue("ID", sID);
                cmdOdbc.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                boolRes.Result = false;
                boolRes.Error = new CManageError(ex.Message.ToString());
            }

            return boolRes;
        }

        /// <summary>
        /// Copies the reader's current row into usedInfo. The row must include a PROFILENAME
        /// column, which is why the queries select P.PROFILENAME beside PM.*. NULLs become
        /// defaults: IMPORT_TYPE 1000, WATCHER_TIMEOUT 1, and empty strings for FILE_FILTER and
        /// WATCH_DIR. KANZLEI, MANDANTENNR and FIBU are unboxed straight to int, so a NULL or
        /// non-Int32 value throws InvalidCastException, which the list methods catch and turn into
        /// a truncated list.
        /// </summary>
        public static void SetCSV2OrderProfilesMandantInfoPropsFromReader(OdbcDataReader usedReader, CSV2OrderProfilesMandantInfo usedInfo)
        {
            // ToString on DBNull gives an empty string, so NULL IDs do not throw.
            usedInfo.ID = usedReader["ID"].ToString();
            usedInfo.CSV2ORDER_PROFILE_ID = usedReader["CSV2ORDER_PROFILE_ID"].ToString();
            usedInfo.CSV2ORDER_PROFILENAME = usedReader["PROFILENAME"].ToString();
            usedInfo.IMPORT_TYPE = usedReader["IMPORT_TYPE"] == DBNull.Value ? 1000 : (int)usedReader["IMPORT_TYPE"];
            usedInfo.KANZLEI = (int)usedReader["KANZLEI"];
            usedInfo.MANDANTENNR = (int)usedReader["MANDANTENNR"];
            usedInfo.FIBU = (int)usedReader["FIBU"];
            usedInfo.FILE_FILTER = usedReader["FILE_FILTER"] == DBNull.Value ? "" : usedReader["FILE_FILTER"].ToString();
            usedInfo.WATCHER_TIMEOUT = usedReader["WATCHER_TIMEOUT"] == DBNull.Value ? 1 : (int)usedReader["WATCHER_TIMEOUT"];
            usedInfo.WATCH_DIR = usedReader["WATCH_DIR"] == DBNull.Value ? "" : usedReader["WATCH_DIR"].ToString();
        }
    }
}
