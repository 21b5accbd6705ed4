/*
 * Stores and looks up records of downloadable content in the SYS_DOWNLOADABLE_CONTENTS table over
 * an ODBC connection the caller supplies, and manages the folder on disk that holds each item's
 * files. CreateDownloadableContentFolder makes a folder with a GUID name under the common
 * application data folder. DeleteFullEntry passes FOLDER_REFERENCE_ID to
 * GetDownloadableContentFolderPath, so that folder name is the key that updates, lookups and
 * deletes use. Every reader maps rows through BuildInfoFromReader, which turns database nulls into
 * empty strings and zeros. Most methods report failure as a BoolResult with Result false and a
 * CManageError holding the exception text; the count methods let exceptions through, and the
 * lookups return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.ServiceModel.Configuration;

namespace UAManagement.DownloadableContent
{
    /// <summary>
    /// All members are static and keep no state. Each call works on the connection it is given, and
    /// no method closes that connection, so the caller owns its lifetime.
    /// </summary>
    public class DownloadableContentLib
    {
        /// <summary>
        /// retrieves data on downloadable content for a given working job id
        /// </summary>
        /// <param name="sWorkingJobID">the working job id</param>
        /// <param name="odbcCon">the connection to the database with the archive table</param>
        /// <param name="downloadableContentInfo">the downloadable content for the working job id</param>
        /// <returns>true: success / false error occured</returns>
        public static BoolResult GetDownloadableContentEntryByJob(string sWorkingJobID, System.Data.Odbc.OdbcConnection odbcCon, out DownloadableContentInfo downloadableContentInfo)
        {
            // The object is created before the try block, so the out value is never null, even
            // after an error or when no row matches; in the no-match case it keeps its default
            // values.
            downloadableContentInfo = new DownloadableContentInfo();

            BoolResult br = new BoolResult { Error = null, Result = true };
            try
            {
                // The connection is opened only if it is not already open, and it is left open
                // afterwards.
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("SELECT * FROM SYS_DOWNLOADABLE_CONTENTS WHERE WORKING_JOB_ID=?", odbcCon);
                // OdbcCommand binds "?" markers by position, so the parameter name here is only a
                // label; the order of the Add calls is what counts.
                cmd.Parameters.AddWithValue("JOB_ID", sWorkingJobID);
                using (System.Data.Odbc.OdbcDataReader odbcReader = cmd.ExecuteReader())
                {
                    // Every row overwrites the same object, so when several rows share one working
                    // job id the last row read wins.
                    while (odbcReader.Read())
                    {
                        BuildInfoFromReader(odbcReader, downloadableContentInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message includes the job id and the full exception text; the out object may
                // already hold values from rows read before the failure.
                br.Error = new CManageError("Unerwarteter Fehler beim Abrufen der verfügbaren Downloads für den Job mit der ID '" + sWorkingJobID + "':\n\n" + ex.ToString());
                br.Result = false;
            }
            return br;
        }
        /// <summary>
        /// updates the content entry
        /// </summary>
        /// <param name="newInfo">entry</param>
        /// <returns>BoolResult</returns>
        public static BoolResult UpdateEntry(DownloadableContentInfo newInfo, System.Data.Odbc.OdbcConnection odbcCon)
        {
            BoolResult br = new BoolResult { Error = null, Result = true };
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // The Add calls below must follow the order of the "?" markers, which is why
                // FOLDER_REFERENCE_ID, the key in the WHERE clause, is added last. If no row has
                // that reference id, zero rows change and Result still stays true.
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("UPDATE SYS_DOWNLOADABLE_CONTENTS SET RECEIVER_ID=?, MANDNR=?, FIBU=?, KANZLEI=?, BETRIEBNR=?, JOB_SERVER_ID=?, DOWNLOAD_NAME=?, CONTENT_TYPE=?, CONTENT_SYSTEM=?, TIME_STAMP=?, UNSEEN_BY_USER=?, CONTENT_STATE=?, WORKING_JOB_ID=? WHERE FOLDER_REFERENCE_ID=?", odbcCon);
                // Null, empty and whitespace-only values are all stored as an empty string; for
                // example "  " is written as "".
                cmd.Parameters.AddWithValue("RECEIVER_ID", string.IsNullOrWhiteSpace(newInfo.RECEIVER_ID) ? "" : newInfo.RECEIVER_ID);
                cmd.Parameters.AddWithValue("MANDNR", newInfo.MANDNR);
                cmd.Parameters.AddWithValue("FIBU", newInfo.FIBU);
                cmd.Parameters.AddWithValue("KANZLEI", newInfo.KANZLEI);
                cmd.Parameters.AddWithValue("BETRIEBNR", newInfo.BETRIEBNR);
                // A blank job server id is stored as "", which is exactly what the
                // WithoutJobServer queries match with JOB_SERVER_ID=''.
                cmd.Parameters.AddWithValue("JOB_SERVER_ID", string.IsNullOrWhiteSpace(newInfo.JOB_SERVER_ID) ? "" : newInfo.JOB_SERVER_ID);
                cmd.Parameters.AddWithValue("DOWNLOAD_NAME", string.IsNullOrWhiteSpace(newInfo.DOWNLOAD_NAME) ? "" : newInfo.DOWNLOAD_NAME);
                cmd.Parameters.AddWithValue("CONTENT_TYPE", newInfo.CONTENT_TYPE);
                cmd.Parameters.AddWithValue("CONTENT_SYSTEM", newInfo.CONTENT_SYSTEM);
                // The timestamp is passed as it is; this method has no 1900 lower bound like the
                // one in WriteEntry.
                cmd.Parameters.AddWithValue("TIME_STAMP", newInfo.TIME_STAMP);
                cmd.Parameters.AddWithValue("UNSEEN_BY_USER", newInfo.UNSEEN_BY_USER);
                cmd.Parameters.AddWithValue("CONTENT_STATE", newInfo.CONTENT_STATE);
                cmd.Parameters.AddWithValue("WORKING_JOB_ID", string.IsNullOrWhiteSpace(newInfo.WORKING_JOB_ID) ? "" : newInfo.WORKING_JOB_ID);
                cmd.Parameters.AddWithValue("FOLDER_REFERENCE_ID", newInfo.FOLDER_REFERENCE_ID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError(ex.ToString());
            }
            return br;
        }
        /// <summary>
        /// entry in the database
        /// </summary>
        /// <param name="newInfo">information of the download</param>
        /// <param name="odbcCon">connection to the data base with the table for all download goes</param>
        /// <returns>BoolResult</returns>
        public static BoolResult WriteEntry(DownloadableContentInfo newInfo, System.Data.Odbc.OdbcConnection odbcCon)
        {
            BoolResult br = new BoolResult { Error = null, Result = true };
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // The fourteen markers follow the column list, so the Add calls below must keep
                // that same order.
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("INSERT INTO SYS_DOWNLOADABLE_CONTENTS (FOLDER_REFERENCE_ID, RECEIVER_ID, MANDNR, FIBU, KANZLEI, BETRIEBNR, JOB_SERVER_ID, DOWNLOAD_NAME, CONTENT_TYPE, CONTENT_SYSTEM, TIME_STAMP, UNSEEN_BY_USER, CONTENT_STATE, WORKING_JOB_ID) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)", odbcCon);
                // A blank reference id is still inserted, stored as an empty string.
                cmd.Parameters.AddWithValue("FOLDER_REFERENCE_ID", string.IsNullOrWhiteSpace(newInfo.FOLDER_REFERENCE_ID) ? "" : newInfo.FOLDER_REFERENCE_ID);
                cmd.Parameters.AddWithValue("RECEIVER_ID", string.IsNullOrWhiteSpace(newInfo.RECEIVER_ID) ? "" : newInfo.RECEIVER_ID);
                cmd.Parameters.AddWithValue("MANDNR", newInfo.MANDNR);
                cmd.Parameters.AddWithValue("FIBU", newInfo.FIBU);
                cmd.Parameters.AddWithValue("KANZLEI", newInfo.KANZLEI);
                cmd.Parameters.AddWithValue("BETRIEBNR", newInfo.BETRIEBNR);
                cmd.Parameters.AddWithValue("JOB_SERVER_ID", string.IsNullOrWhiteSpace(newInfo.JOB_SERVER_ID) ? "" : newInfo.JOB_SERVER_ID);
                cmd.Parameters.AddWithValue("DOWNLOAD_NAME", string.IsNullOrWhiteSpace(newInfo.DOWNLOAD_NAME) ? "" : newInfo.DOWNLOAD_NAME);
                cmd.Parameters.AddWithValue("CONTENT_TYPE", newInfo.CONTENT_TYPE);
                cmd.Parameters.AddWithValue("CONTENT_SYSTEM", newInfo.CONTENT_SYSTEM);
                // Timestamps before 1 January 1900 are raised to that date before binding. For
                // example DateTime.MinValue (year 1) becomes 1900-01-01. The new value is written
                // back into the caller's object, so the caller sees the adjusted timestamp after
                // the call.
                DateTime minValue = new DateTime(1900, 1, 1);
                if (newInfo.TIME_STAMP < new DateTime(1900, 1, 1))
                {
                    newInfo.TIME_STAMP = minValue;
                }
                cmd.Parameters.AddWithValue("TIME_STAMP", newInfo.TIME_STAMP);
                cmd.Parameters.AddWithValue("UNSEEN_BY_USER", newInfo.UNSEEN_BY_USER);
                cmd.Parameters.AddWithValue("CONTENT_STATE", newInfo.CONTENT_STATE);
                cmd.Parameters.AddWithValue("WORKING_JOB_ID", string.IsNullOrWhiteSpace(newInfo.WORKING_JOB_ID) ? "" : newInfo.WORKING_JOB_ID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError(ex.ToString());
            }
            return br;
        }
        /// <summary>
        /// retrieves the list of all content for the receiver
        /// </summary>
        /// <param name="sReceiver">receiver kuerzel</param>
        /// <param name="downloadableContentInfos">the data</param>
        /// <returns>boolresult</returns>
        public static BoolResult GetAllForReceiver(string sReceiver, out List<DownloadableContentInfo> downloadableContentInfos, System.Data.Odbc.OdbcConnection odbcConnection)
        {
            BoolResult br = new BoolResult { Result = true, Error = null };
            downloadableContentInfos = new List<DownloadableContentInfo>();
            try
            {
                if (odbcConnection.State != System.Data.ConnectionState.Open)
                {
                    odbcConnection.Open();
                }
                // Only RECEIVER_ID filters the rows, so entries with and without a job server id
                // are both returned.
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand(@"SELECT SDC.* FROM SYS_DOWNLOADABLE_CONTENTS AS SDC
                                        /*INNER JOIN MANDANTENRECHTE AS MR ON MR.MANDANT = SDC.MANDNR AND MR.KUERZEL = SDC.RECEIVER_ID AND MR.FIBU = SDC.FIBU AND MR.KANZLEI = SDC.KANZLEI*/
                                        WHERE RECEIVER_ID = ?", odbcConnection);
                cmd.Parameters.AddWithValue("RECEIVER_ID", sReceiver);
                using (System.Data.Odbc.OdbcDataReader odbcReader = cmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        DownloadableContentInfo newInfo = new DownloadableContentInfo();
                        BuildInfoFromReader(odbcReader, newInfo);
                        // Each row gets its own object; none are shared between list entries.
                        downloadableContentInfos.Add(newInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the list may already hold the rows read before the error, so callers
                // should check Result before using it.
                br.Error = new CManageError("Unerwarteter Fehler beim Abrufen der verfügbaren Downloads für Benutzer '" + sReceiver + "':\n\n" + ex.ToString());
                br.Result = false;
                return br;
            }
            return br;
        }
        /// <summary>
        /// retrieves the list of all content for the receiver without job sever
        /// </summary>
        /// <param name="sReceiver">receiver kuerzel</param>
        /// <param name="downloadableContentInfos">the data</param>
        /// <returns>boolresult</returns>
        public static BoolResult GetAllForReceiverWithoutJobServer(string sReceiver, out List<DownloadableContentInfo> downloadableContentInfos, System.Data.Odbc.OdbcConnection odbcConnection)
        {
            BoolResult br = new BoolResult { Result = true, Error = null };
            downloadableContentInfos = new List<DownloadableContentInfo>();
            try
            {
                if (odbcConnection.State != System.Data.ConnectionState.Open)
                {
                    odbcConnection.Open();
                }
                // Only rows whose JOB_SERVER_ID is the empty string match. A database NULL does
                // not equal '' and is excluded, while a blank id written by WriteEntry or
                // UpdateEntry is stored as "" and is included.
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand(@"SELECT SDC.* FROM SYS_DOWNLOADABLE_CONTENTS AS SDC
                                        WHERE RECEIVER_ID = ? AND JOB_SERVER_ID = ''", odbcConnection);
                cmd.Parameters.AddWithValue("RECEIVER_ID", sReceiver);
                using (System.Data.Odbc.OdbcDataReader odbcReader = cmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        DownloadableContentInfo newInfo = new DownloadableContentInfo();
                        BuildInfoFromReader(odbcReader, newInfo);
                        downloadableContentInfos.Add(newInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                br.Error = new CManageError("Unerwarteter Fehler beim Abrufen der verfügbaren Downloads für Benutzer '" + sReceiver + "':\n\n" + ex.ToString());
                br.Result = false;
                return br;
            }
            return br;
        }
        /// <summary>
        /// returns the amount of unseen Downloads for a given user
        /// </summary>
        /// <param name="sUserKuerzel">the kuerzel of the user</param>
        /// <param name="odbcConnection"></param>
        /// <returns>int - amount of unseen downloads</returns>
        public static int GetAmountUnseenDownloadablesWithoutJobServer(string sUserKuerzel, System.Data.Odbc.OdbcConnection odbcConnection)
        {
            int iRval = 0;

            // There is no try/catch in this method, so a failure to open or query throws to the
            // caller instead of returning 0.
            if (odbcConnection.State != System.Data.ConnectionState.Open)
            {
                odbcConnection.Open();
            }

            // Counts rows for this receiver that have the unseen flag set to 1 and an empty job
            // server id.
            System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("SELECT COUNT(FOLDER_REFERENCE_ID) FROM SYS_DOWNLOADABLE_CONTENTS WHERE RECEIVER_ID=? AND UNSEEN_BY_USER=1 AND JOB_SERVER_ID=''", odbcConnection);
            cmd.Parameters.AddWithValue("USER", sUserKuerzel);
            object oResult = cmd.ExecuteScalar();
            // COUNT returns 0 when nothing matches, so the null check covers only a missing
            // result. Convert.ToInt32 accepts whichever integer type the driver returns.
            if (oResult != null)
            {
                iRval = Convert.ToInt32(oResult);
            }
            return iRval;
        }
        /// <summary>
        /// returns the amount of  Downloads for a given user
        /// </summary>
        /// <param name="sUserKuerzel">the kuerzel of the user</param>
        /// <param name="odbcConnection"></param>
        /// <returns>int - amount of unseen downloads</returns>
        public static int GetAmountDownloadablesWihtoutJobServer(string sUserKuerzel, System.Data.Odbc.OdbcConnection odbcConnection)
        {
            int iRval = 0;

            if (odbcConnection.State != System.Data.ConnectionState.Open)
            {
                odbcConnection.Open();
            }

            // This is the same query as the unseen count without the UNSEEN_BY_USER filter, so the
            // result is always at least the unseen count for the same user.
            System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("SELECT COUNT(FOLDER_REFERENCE_ID) FROM SYS_DOWNLOADABLE_CONTENTS WHERE RECEIVER_ID=? AND JOB_SERVER_ID=''", odbcConnection);
            cmd.Parameters.AddWithValue("USER", sUserKuerzel);
            object oResult = cmd.ExecuteScalar();
            if (oResult != null)
            {
                iRval = Convert.ToInt32(oResult);
            }
            return iRval;
        }
        /// <summary>
        /// private method to build the info from an open reader
        /// </summary>
        /// <param name="odbcReader">the reader</param>
        /// <param name="newInfo">DownloadableContentInfo</param>
        private static void BuildInfoFromReader(System.Data.Odbc.OdbcDataReader odbcReader, DownloadableContentInfo newInfo)
        {
            // Each text column that is NULL becomes "", so callers can test the fields with
            // IsNullOrWhiteSpace instead of checking for null.
            newInfo.FOLDER_REFERENCE_ID = odbcReader["FOLDER_REFERENCE_ID"] == DBNull.Value ? "" : odbcReader["FOLDER_REFERENCE_ID"].ToString();
            newInfo.RECEIVER_ID = odbcReader["RECEIVER_ID"] == DBNull.Value ? "" : odbcReader["RECEIVER_ID"].ToString();
            // Each integer column that is NULL becomes 0; any other value is unboxed directly with
            // an int cast.
            newInfo.MANDNR = odbcReader["MANDNR"] == DBNull.Value ? 0 : (int)odbcReader["MANDNR"];
            newInfo.FIBU = odbcReader["FIBU"] == DBNull.Value ? 0 : (int)odbcReader["FIBU"];
            newInfo.KANZLEI = odbcReader["KANZLEI"] == DBNull.Value ? 0 : (int)odbcReader["KANZLEI"];
            newInfo.BETRIEBNR = odbcReader["BETRIEBNR"] == DBNull.Value ? 0 : (int)odbcReader["BETRIEBNR"];
            newInfo.DOWNLOAD_NAME = odbcReader["DOWNLOAD_NAME"] == DBNull.Value ? "" : odbcReader["DOWNLOAD_NAME"].ToString();
            newInfo.JOB_SERVER_ID = odbcReader["JOB_SERVER_ID"] == DBNull.Value ? "" : odbcReader["JOB_SERVER_ID"].ToString();
            // The timestamp is read through its string form and parsed back with
            // DateTime.TryParse. Both ToString and TryParse follow the current culture.
            string sTime = odbcReader["TIME_STAMP"] == DBNull.Value ? "" : odbcReader["TIME_STAMP"].ToString();
            DateTime minValue = new DateTime(1900, 1, 1);
            DateTime.TryParse(sTime, out minValue);
            newInfo.TIME_STAMP = minValue;
            // A NULL enum column becomes the enum member with value 0. The cast does not check
            // that the number is a defined member.
            newInfo.CONTENT_TYPE = (DownloadableContentType)(odbcReader["CONTENT_TYPE"] == DBNull.Value ? 0 : (int)odbcReader["CONTENT_TYPE"]);
            newInfo.CONTENT_SYSTEM = (DownloadableContentSystem)(odbcReader["CONTENT_SYSTEM"] == DBNull.Value ? 0 : (int)odbcReader["CONTENT_SYSTEM"]);
            newInfo.CONTENT_STATE = (DownloadableContentState)(odbcReader["CONTENT_STATE"] == DBNull.Value ? 0 : (int)odbcReader["CONTENT_STATE"]);
            // 1 means unseen, which is what the count queries and CheckUnseenForUser test for;
            // ResetUnseenFlagsForUser sets it to 0.
            newInfo.UNSEEN_BY_USER = odbcReader["UNSEEN_BY_USER"] == DBNull.Value ? 0 : (int)odbcReader["UNSEEN_BY_USER"];
            newInfo.WORKING_JOB_ID = odbcReader["WORKING_JOB_ID"] == DBNull.Value ? "" : odbcReader["WORKING_JOB_ID"].ToString();
        }
        /// <summary>
        /// checks if for the given user there are unseen downloadable contents
        /// </summary>
        /// <param name="sUser">kuerzel</param>
        /// <returns>true if there is a flag for this user</returns>
        public static bool CheckUnseenForUser(string sUser, System.Data.Odbc.OdbcConnection odbcCon)
        {
            // Any failure yields false, so a caller cannot tell an error apart from a user who has
            // no unseen content.
            bool rval = false;
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // Unlike GetAmountUnseenDownloadablesWithoutJobServer, this query does not filter
                // on JOB_SERVER_ID, so rows that have a job server are counted too.
                System.Data.Odbc.OdbcCommand odbcCmd = new System.Data.Odbc.OdbcCommand("SELECT COUNT(FOLDER_REFERENCE_ID) FROM SYS_DOWNLOADABLE_CONTENTS WHERE UNSEEN_BY_USER=1 AND RECEIVER_ID=?", odbcCon);
                // A null or whitespace user is queried as "", which matches only rows whose
                // receiver is stored as an empty string.
                odbcCmd.Parameters.AddWithValue("RECEIVER_ID", string.IsNullOrWhiteSpace(sUser) ? "" : sUser);
                object oAmount = odbcCmd.ExecuteScalar();
                if (oAmount != null)
                {
                    // The method returns here directly when a count was read; any exception raised
                    // inside the try block leads to false instead.
                    return (int)oAmount > 0;
                }
            }
            catch
            {
                rval = false;
            }
            return rval;
        }
        /// <summary>
        /// resets the flags for unseen content for the given user
        /// </summary>
        /// <param name="sKuerzel">user kuerzel</param>
        /// <returns></returns>
        public static BoolResult ResetUnseenFlagsForUser(string sKuerzel, System.Data.Odbc.OdbcConnection odbcCon)
        {
            BoolResult br = new BoolResult { Result = true, Error = null };
            try
            {
                // This method does not open the connection, so the caller must pass one that is
                // already open. The flag is cleared on every row of the receiver, whether or not
                // the row has a job server.
                System.Data.Odbc.OdbcCommand odbcCmd = new System.Data.Odbc.OdbcCommand("UPDATE SYS_DOWNLOADABLE_CONTENTS SET UNSEEN_BY_USER=0 WHERE RECEIVER_ID=?", odbcCon);
                // The empty parameter name is harmless, since the "?" marker is bound by position.
                odbcCmd.Parameters.AddWithValue("", sKuerzel);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError("Unerwarteter Fehler beim Löschen des Downloads:\n\n" + ex.ToString());
                return br;
            }
            return br;
        }
        /// <summary>
        /// deletes the reference and all other data completely
        /// </summary>
        /// <param name="infoToDelete">the info of the download (must have a valid FOLDER_REFERENCE_ID)</param>
        /// <param name="odbcCon">the connection to the archive db (must be open)</param>
        /// <returns>boolresult</returns>
        public static BoolResult DeleteFullEntry(DownloadableContentInfo infoToDelete, string sUser, System.Data.Odbc.OdbcConnection odbcCon)
        {
            BoolResult br = new BoolResult { Result = true, Error = null };
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // The reference id is the folder name. An empty id would make Path.Combine return
                // the DownloadableContent root itself, which usually exists, so the blank check on
                // the next line keeps that root from being deleted.
                string sFolderPath = GetDownloadableContentFolderPath(infoToDelete.FOLDER_REFERENCE_ID);
                // When the folder does not exist, neither the files nor the database row are
                // touched, and the result stays true.
                if (sFolderPath != null && !string.IsNullOrWhiteSpace(infoToDelete.FOLDER_REFERENCE_ID))
                {
                    // The folder is deleted recursively before the row. If the folder delete
                    // throws, the row remains. If the database delete fails, the folder is already
                    // gone and the returned result carries the database error.
                    Directory.Delete(sFolderPath, true);
                    // DeleteFromDB also requires RECEIVER_ID to equal sUser. With a different
                    // user, zero rows are deleted, yet the folder is already removed and Result is
                    // true.
                    br = DeleteFromDB(infoToDelete.FOLDER_REFERENCE_ID, sUser, odbcCon);
                }
            }
            catch (Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError("Unerwarteter Fehler beim Löschen des Downloads:\n\n" + ex.ToString());
                return br;
            }
            return br;
        }
        /// <summary>
        /// retrieves the entry with a given working job id
        /// </summary>
        /// <param name="sWorkingJobID">the working job id</param>
        /// <param name="odbcCon">the connection</param>
        /// <returns>null == not found</returns>
        public static DownloadableContentInfo GetEntryByWorkingJobID(string sWorkingJobID, System.Data.Odbc.OdbcConnection odbcCon)
        {
            // The object is prefilled so that, when the query matches nothing, the blank check
            // below can report not found.
            DownloadableContentInfo newInfo = new DownloadableContentInfo();
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("SELECT * FROM SYS_DOWNLOADABLE_CONTENTS WHERE WORKING_JOB_ID=?", odbcCon);
                cmd.Parameters.AddWithValue("ID", sWorkingJobID);
                using (System.Data.Odbc.OdbcDataReader odbcReader = cmd.ExecuteReader())
                {
                    // With several rows for the same job id, the last row read overwrites the
                    // earlier ones.
                    while (odbcReader.Read())
                    {
                        BuildInfoFromReader(odbcReader, newInfo);
                    }
                }
            }
            catch
            {
                newInfo = null;
            }
            // A failed query or an object that no row filled (its FOLDER_REFERENCE_ID is blank)
            // both produce null.
            if (newInfo == null || string.IsNullOrWhiteSpace(newInfo.FOLDER_REFERENCE_ID))
            {
                return null;
            }
            return newInfo;
        }
        /// <summary>
        /// retrieves the entry with a given reference id
        /// </summary>
        /// <param name="sFolderReferenceID">the reference id</param>
        /// <param name="odbcCon">the connection</param>
        /// <returns>null it not found</returns>
        public static DownloadableContentInfo GetEntryByReferenceID(string sFolderReferenceID, System.Data.Odbc.OdbcConnection odbcCon)
        {
            // There is no blank check after the query, so when no row matches, the object that no
            // row filled is returned; null comes back only when an exception occurred.
            DownloadableContentInfo newInfo = new DownloadableContentInfo();
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("SELECT * FROM SYS_DOWNLOADABLE_CONTENTS WHERE FOLDER_REFERENCE_ID=?", odbcCon);
                cmd.Parameters.AddWithValue("ID", sFolderReferenceID);
                using (System.Data.Odbc.OdbcDataReader odbcReader = cmd.ExecuteReader())
                {
                    // FOLDER_REFERENCE_ID is the key used for updates and deletes, but if several
                    // rows share it, the last row read is returned.
                    while (odbcReader.Read())
                    {
                        BuildInfoFromReader(odbcReader, newInfo);
                    }
                }
            }
            catch
            {
                newInfo = null;
            }
            return newInfo;
        }
        /// <summary>
        /// deletes the entry from the sys table
        /// </summary>
        /// <param name="sFolderRefID">the reference id</param>
        /// <param name="odbcCon">the connection</param>
        /// <returns>BoolResult</returns>
        public static BoolResult DeleteFromDB(string sFolderRefID, string sUser, System.Data.Odbc.OdbcConnection odbcCon)
        {
            BoolResult br = new BoolResult { Result = true, Error = null };

            // The connection is opened outside the try block, so a failure to open throws instead
            // of coming back as a BoolResult.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            try
            {
                // A row is removed only when both the reference id and the receiver match. Zero
                // matching rows is not treated as an error.
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("DELETE FROM SYS_DOWNLOADABLE_CONTENTS WHERE FOLDER_REFERENCE_ID = ? AND RECEIVER_ID=?", odbcCon);
                // Both parameters have empty names; their order alone maps them to the two "?"
                // markers.
                cmd.Parameters.AddWithValue("", sFolderRefID);
                cmd.Parameters.AddWithValue("", sUser);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                br.Error = new CManageError(ex.ToString());
                br.Result = false;
            }
            return br;
        }
        /// <summary>
        /// Erzeugt einen neuen Content-Ordner für eine Unique-ID und gibt den kompletten Pfad zurück (plus die Ordner-GUID ohne Mindestst als out-parameter).
        /// </summary>
        /// <param name="sGuidSubstring"></param>
        /// <returns></returns>
        public static string CreateDownloadableContentFolder(out string sGuidSubstring)
        {
            // The "N" format gives 32 hex digits with no hyphens, which are then upper-cased. This
            // string is the folder name and the value that identifies the content later.
            sGuidSubstring = Guid.NewGuid().ToString("N").ToUpper();

            string sRootDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // The subfolder chain here must stay the same as the one in
            // GetDownloadableContentFolderPath; otherwise folders created here could not be found
            // or deleted.
            string sFullDataDirectory = Path.Combine(sRootDir, "TORDALIO", "Dralalio", "DownloadableContent", sGuidSubstring);

            // If a folder with this GUID already exists, both the returned path and the out value
            // are null, so callers must handle null.
            if (!Directory.Exists(sFullDataDirectory))
            {
                // CreateDirectory also creates any missing parent folders in the chain.
                Directory.CreateDirectory(sFullDataDirectory);

                return sFullDataDirectory;
            }
            else
            {
                sGuidSubstring = null;
                return null;
            }
        }
        /// <summary>
        /// Gibt zu einer Guid des Content-Ordner den vollen Pfad zurück
        /// </summary>
        /// <param name="sGuidContentFolder"></param>
        /// <returns></returns>
        public static string GetDownloadableContentFolderPath(string sGuidContentFolder)
        {
            string sRootDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // A null folder id makes Path.Combine throw ArgumentNullException. An empty id is
            // skipped by Path.Combine, so the path becomes the DownloadableContent root.
            string sFullDataDirectory = Path.Combine(sRootDir, "TORDALIO", "Dralalio", "DownloadableContent", sGuidContentFolder);
            // The method returns null when the folder is missing; DeleteFullEntry relies on that
            // null to skip both deletions.
            if (Directory.Exists(sFullDataDirectory))
            {
                return sFullDataDirectory;
            }
            return null;
        }
    }
}
