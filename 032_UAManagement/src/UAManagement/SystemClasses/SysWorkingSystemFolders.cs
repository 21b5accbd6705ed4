using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.SystemClasses
{
    /// <summary>
    /// Action of UAWIN on specific table SYS_WORKING_SYSTEM_FOLDERS in UADML responsible for:
    /// - keep track of the system working folders, actually storing their ids.
    /// </summary>
    public class SysWorkingSystemFolders
    {
        #region Public Methods
        /// <summary>
        /// Saves a SysWorkingSystemFolder information into SYS_WORKING_SYSTEM_FOLDERS UADML table.
        /// </summary>
        /// <param name="sFolderId">Id of the Working System Folder to register.</param>
        /// <param name="con">Database connection to use for operations.</param>
        /// <returns>An class containing a boolean flag about the success of the operation and an error object to explain what happened in case of failure.</returns>
        public static BoolResult Create(string sFolderId, OdbcConnection con)
        {
            //initializes the result object.
            BoolResult bResult = new BoolResult(true, (string)null);

            //opens the database connection if it's closed.
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            //build the command text.
            OdbcCommand cmd = new OdbcCommand("", con);
            // ODBC binds parameters by position, not by name, so the order of the AddWithValue
            // calls must match the order of the question marks.
            cmd.CommandText = "insert into SYS_WORKING_SYSTEM_FOLDERS(FOLDER_ID, ERSTELLT) values (?,?)";
            cmd.Parameters.AddWithValue("", sFolderId);
            // The creation time is taken on this machine in local time, not from the database
            // clock; GetByLowerThan compares against this value.
            cmd.Parameters.AddWithValue("", DateTime.Now);

            try
            {
                // Exceptions from the database are caught and turned into the result object, so
                // callers must check Result instead of relying on an exception.
                int iRows = cmd.ExecuteNonQuery();
                // A zero row count is reported as a failure even though no exception was raised.
                if (iRows == 0)
                {
                    bResult.Result = false;
                    bResult.Error = new CManageError("Es konnte kein Datensatz in die Tabelle SYS_WORKING_SYSTEM_FOLDERS eingefügt werden."); //no records added.
                }
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                // The whole exception, including its stack trace, goes into the error text through
                // its ToString output.
                bResult.Error = new CManageError(string.Format("Fehler beim Hinzufügen des Datensatzes in die SYS_WORKING_SYSTEM_FOLDERS. Details: {0}", ex));
            }

            return bResult;
        }

        /// <summary>
        /// Deletes a SysWorkingSystemFolder information into SYS_WORKING_SYSTEM_FOLDERS UADML table.
        /// </summary>
        /// <param name="sFolderId">Id of the working system folder to remove from the database</param>
        /// <param name="con">Database connection to use for operations.</param>
        /// <returns>An class containing a boolean flag about the success of the operation and an error object to explain what happened in case of failure.</returns>
        public static BoolResult Delete(string sFolderId, OdbcConnection con)
        {
            //initializes the result object.
            BoolResult bResult = new BoolResult(true, (string)null);

            //opens the database connection if it's closed.
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            //build the command text.
            OdbcCommand cmd = new OdbcCommand("", con);
            // Every row with this FOLDER_ID is removed if the id occurs more than once.
            cmd.CommandText = "delete from SYS_WORKING_SYSTEM_FOLDERS where FOLDER_ID=?";
            cmd.Parameters.AddWithValue("", sFolderId);

            try
            {
                int iRows = cmd.ExecuteNonQuery();
                // Deleting an id that has no record counts as a failure, so a caller that deletes
                // twice gets an error on the second call.
                if (iRows == 0)
                {
                    bResult.Result = false;
                    bResult.Error = new CManageError("Es konnte kein Datensatz in die Tabelle SYS_WORKING_SYSTEM_FOLDERS gelöscht werden."); //no records deleted.
                }
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(string.Format("Fehler beim Löschen des Datensatzes in die SYS_WORKING_SYSTEM_FOLDERS. Details: {0}", ex));
            }

            return bResult;
        }

        /// <summary>
        /// Loads all working system folders (on the basis of their id) having been created lower than the given date time value.
        /// </summary>
        /// <param name="dtLowerThanDateTime">Date time to use as term of comparison before making database select.</param>
        /// <param name="con">Database connection to use for operation.</param>
        /// <returns>An object containing a list of SysWorkingSystemFolderInfo objects if retrieval went fine, an error object if some failure occurred.</returns>
        public static SysWorkingSystemFolderInfos GetByLowerThan(DateTime dtLowerThanDateTime, OdbcConnection con)
        {
            //initializes the result.
            SysWorkingSystemFolderInfos oResultShell = new SysWorkingSystemFolderInfos();
            List<SysWorkingSystemFolderInfo> oResultData = new List<SysWorkingSystemFolderInfo>();

            //opens the database connection if it's closed.
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            //build the command
            OdbcCommand cmd = new OdbcCommand("", con);
            // The comparison is strict: a folder created exactly at dtLowerThanDateTime is not
            // returned. ERSTELLT holds local time from DateTime.Now in Create, so the cutoff
            // passed here must also be local time.
            cmd.CommandText = "select * from SYS_WORKING_SYSTEM_FOLDERS where ERSTELLT < ?";
            cmd.Parameters.AddWithValue("", dtLowerThanDateTime);

            try
            {
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // An empty match leaves an empty array, not an error.
                        oResultData.Add(new SysWorkingSystemFolderInfo
                        {
                            sFOLDER_ID = reader["FOLDER_ID"].ToString(),
                            dtERSTELLT = (DateTime)reader["ERSTELLT"]
                        });
                    }
                }

                // Result is set only after all rows were read, so on failure it keeps its initial
                // value and only Error is filled.
                oResultShell.Result = oResultData.ToArray();
            }
            catch (Exception ex)
            {
                oResultShell.Error = new CManageError(string.Format("Fehler beim Ermitteln der Datensätze aus der SYS_WORKING_SYSTEM_FOLDERS (GetByLowerThan) Tabelle. Details: {0}", ex));
            }

            return oResultShell;
        }
        #endregion
    }
}
