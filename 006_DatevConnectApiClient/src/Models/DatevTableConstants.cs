/*
 * Reads and writes SYS_DTV_COMPANY rows over an ODBC connection supplied by the caller.
 * DatevCompanyInfo is the in-memory row, and DatevCompany provides static methods to read all
 * rows, delete one or all, upsert one, or insert a new one. Every public method opens the
 * connection if it is not already open and then leaves it open, so the caller decides when to
 * close it. The SQL uses positional ? markers, so the order of AddWithValue calls must match the
 * order of the markers in each statement. Write methods report failure through a BoolResult, while
 * GetAll lets exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Row holder for one SYS_DTV_COMPANY record. The numeric columns are non-nullable ints, so
    /// GetDataFromReader turns database NULLs into -1 or 0 instead of null.
    /// </summary>
    public class DatevCompanyInfo
    {
        /// <summary>
        /// Lookup value for Write and DeleteEntry, which match rows on it; GetAll leaves it null
        /// when the column is NULL.
        /// </summary>
        public string DATEV_COMPANY_ID { get; set; }
        public int DATEV_COMPANY_NR { get; set; }
        public string DATEV_COMPANY_NAME { get; set; }
        /// <summary>
        /// The six-argument Create sets this to the company number, and the seven-argument Create
        /// sets it from its own parameter.
        /// </summary>
        public int DATEV_CLIENT_NR { get; set; }
        public int DATEV_SKTOLEN { get; set; }
    }

    /// <summary>
    /// Static helpers with no cached state, so each call issues its own SQL against the connection
    /// it receives.
    /// </summary>
    public class DatevCompany
    {
        #region Accessories

        /// <summary>
        /// Liefert alle Datev Companies, die initialisiert sind.
        /// </summary>
        /// <param name="odbcCon"></param>
        /// <returns>Lifert die Einträge</returns>
        public static DatevCompanyInfo[] GetAll(OdbcConnection odbcCon)
        {
            // An empty table yields an empty array, not null.
            List<DatevCompanyInfo> datevCompanyInfo = new List<DatevCompanyInfo>();
            // The open happens before the try, so a failure to open throws straight to the caller.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            try
            {
                // Column order in SELECT * does not matter because GetDataFromReader reads by
                // column name. There is no ORDER BY, so the row order is whatever the database
                // returns.
                OdbcCommand odbcCommand = new OdbcCommand("SELECT * FROM SYS_DTV_COMPANY", odbcCon);
                // The using block disposes the reader when the loop finishes or throws.
                using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        DatevCompanyInfo newDatevCompanyInfo = new DatevCompanyInfo();
                        // Each row gets a fresh DatevCompanyInfo, so the returned objects share no
                        // state.
                        GetDataFromReader(newDatevCompanyInfo, odbcReader);
                        datevCompanyInfo.Add(newDatevCompanyInfo);
                    }
                }
                // The array is built only after every row has been read. An error in any row, such
                // as a failed cast, leaves the caller with no partial result.
                return datevCompanyInfo.ToArray();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lösche den Datev Company Eintrag
        /// </summary>
        /// <param name="sDatevCompanyID">DatevCompany ID</param>
        /// <param name="odbcCon">Eine gültige Connection zum SYS_DTV_COMPANY</param>
        /// <returns></returns>
        public static BoolResult DeleteEntry(string sDatevCompanyID, OdbcConnection odbcCon)
        {
            // Result starts as true with no error and is changed only in the catch block, so the
            // caller sees a failure only when the open or the command throws.
            BoolResult result = new BoolResult();
            result.Result = true;
            result.Error = null;
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // An ID that matches no row makes ExecuteNonQuery affect zero rows without
                // throwing, so that case still returns success.
                OdbcCommand odbcCommand = new OdbcCommand("DELETE FROM SYS_DTV_COMPANY WHERE DATEV_COMPANY_ID=?", odbcCon);
                odbcCommand.Parameters.AddWithValue("", sDatevCompanyID);
                odbcCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is stored in the error object,
                // and the exception is not rethrown.
                result.Error = new CManageError(ex.ToString());
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Löscht alle Datev Company Einträge
        /// </summary>
        /// <param name="odbcCon"></param>
        /// <returns></returns>
        public static BoolResult DeleteAll(OdbcConnection odbcCon)
        {
            // Same result rule as DeleteEntry: only an exception turns Result false.
            BoolResult result = new BoolResult();
            result.Error = null;
            result.Result = true;
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // With no WHERE clause, every company row is removed in one statement.
                OdbcCommand odbcCommand = new OdbcCommand("DELETE FROM SYS_DTV_COMPANY", odbcCon);
                odbcCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.ToString());
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Überschreibt den Eintrag für Datevcompanie
        /// </summary>
        /// <param name="newCompanyInfo">Neue Daten für den Eintrag</param>
        /// <param name="odbcCon">Eine gültige Connection zur SYS_DTV_COMPANY</param>
        /// <returns>Result wie man es kennt</returns>
        public static BoolResult Write(DatevCompanyInfo newCompanyInfo, OdbcConnection odbcCon)
        {
            BoolResult result = new BoolResult();
            result.Result = true;
            result.Error = null;
            try
            {
                // Here the open sits inside the try, so a failed open is reported through the
                // result instead of thrown.
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // First step of the upsert: look for a row with the same ID. ExecuteScalar returns
                // null when no row matches, which leads to the insert branch; a matching row
                // returns its ID and leads to the update branch.
                OdbcCommand odbcCommand = new OdbcCommand("SELECT DATEV_COMPANY_ID FROM SYS_DTV_COMPANY WHERE DATEV_COMPANY_ID=?", odbcCon);
                odbcCommand.Parameters.AddWithValue("", newCompanyInfo.DATEV_COMPANY_ID);
                object value = odbcCommand.ExecuteScalar();
                if (value != null)
                {
                    string sDatevCompanyID = value.ToString();
                    // Eintrag vorhanden -> Überschreiben

                    // Update
                    OdbcCommand cmdUpdate = new OdbcCommand("UPDATE SYS_DTV_COMPANY SET DATEV_COMPANY_NR=?, DATEV_COMPANY_NAME=?, DATEV_CLIENT_NR=?, DATEV_SKTOLEN=? WHERE DATEV_COMPANY_ID=?", odbcCon);
                    // Parameters follow the ? order in the UPDATE: the four SET values first, then
                    // the ID for the WHERE. Moving the ID earlier would write it into
                    // DATEV_COMPANY_NR and match on the wrong value.
                    cmdUpdate.Parameters.AddWithValue("", newCompanyInfo.DATEV_COMPANY_NR);
                    cmdUpdate.Parameters.AddWithValue("", newCompanyInfo.DATEV_COMPANY_NAME);
                    cmdUpdate.Parameters.AddWithValue("", newCompanyInfo.DATEV_CLIENT_NR);
                    cmdUpdate.Parameters.AddWithValue("", newCompanyInfo.DATEV_SKTOLEN);
                    // Where gültig
                    cmdUpdate.Parameters.AddWithValue("", newCompanyInfo.DATEV_COMPANY_ID);
                    cmdUpdate.ExecuteNonQuery();
                }
                else
                {
                    // Eintrag nicht vorhanden, wird angelegt.
                    OdbcCommand odbcCmdInsert = new OdbcCommand("INSERT INTO SYS_DTV_COMPANY (DATEV_COMPANY_ID, DATEV_COMPANY_NR, DATEV_COMPANY_NAME, DATEV_CLIENT_NR, DATEV_SKTOLEN) VALUES (?,?,?,?,?)", odbcCon);
                    // Values follow the INSERT column list, with the ID first and DATEV_SKTOLEN
                    // last.
                    odbcCmdInsert.Parameters.AddWithValue("", newCompanyInfo.DATEV_COMPANY_ID);
                    odbcCmdInsert.Parameters.AddWithValue("", newCompanyInfo.DATEV_COMPANY_NR);
                    odbcCmdInsert.Parameters.AddWithValue("", newCompanyInfo.DATEV_COMPANY_NAME);
                    odbcCmdInsert.Parameters.AddWithValue("", newCompanyInfo.DATEV_CLIENT_NR);
                    odbcCmdInsert.Parameters.AddWithValue("", newCompanyInfo.DATEV_SKTOLEN);
                    odbcCmdInsert.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // Any failure in the lookup, update or insert ends up here. The method returns
                // false without telling the caller which branch ran.
                result.Error = new CManageError(e.ToString());
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Erstellen eines Datevcompanyeintrages
        /// </summary>
        /// <param name="sDatevCompanyID">ID DatevCompany</param>
        /// <param name="nDatevCompanyNr">Die Datev Company Nummer</param>
        /// <param name="sCompanyName">Wie soll im USER-Wizard die Company  genannt werden (evtl. benutzerdefiniert)</param>
        /// <param name="nSkTolen">Die ermittelte Anzahl Stellen des Sachkontenrahmens in der Datev Company</param>
        /// <param name="odbcCon">Eine gültige Connection zur SYS_DTV_COMPANY</param>
        /// <param name="datevCompanyInfo">Ausgabeparameter, der den neuen Eintrag liefert, falls erfolgreich</param>
        /// <returns>Lifert &lt; 0 bei Fehler</returns>
        public static BoolResult Create(string sDatevCompanyID, int nDatevCompanyNr, string sCompanyName, int nSkTolen, OdbcConnection odbcCon, out DatevCompanyInfo datevCompanyInfo)
        {
            // The out object is filled before any database work, so the caller receives it even
            // when the insert fails and must check Result before assuming the row exists.
            datevCompanyInfo = new DatevCompanyInfo();
            datevCompanyInfo.DATEV_COMPANY_ID = sDatevCompanyID;
            datevCompanyInfo.DATEV_COMPANY_NR = nDatevCompanyNr;
            datevCompanyInfo.DATEV_COMPANY_NAME = sCompanyName;
            datevCompanyInfo.DATEV_SKTOLEN = nSkTolen;
            // Die Datev Client Nr entspricht der Datev Company Nr
            datevCompanyInfo.DATEV_CLIENT_NR = nDatevCompanyNr;

            // Unlike Write, the open is outside the try, so a failed open throws to the caller
            // instead of returning a false Result.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            BoolResult result = new BoolResult();
            result.Error = null;
            result.Result = true;
            try
            {
                // Plain INSERT with no existence check. If a row with this ID is already present,
                // the database's reaction decides the outcome, and any exception it raises becomes
                // a false Result; Write handles a row that may already exist.
                OdbcCommand odbcCmd = new OdbcCommand("INSERT INTO SYS_DTV_COMPANY (DATEV_COMPANY_ID, DATEV_COMPANY_NR, DATEV_COMPANY_NAME, DATEV_CLIENT_NR, DATEV_SKTOLEN)" + " VALUES (?, ?, ?, ?, ?)", odbcCon);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_COMPANY_ID);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_COMPANY_NR);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_COMPANY_NAME);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_CLIENT_NR);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_SKTOLEN);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // The error text comes from the exception, and the already-filled out object is
                // still returned alongside the false Result.
                result.Error = new CManageError(e.ToString());
                result.Result = false;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Erstellen eines Datevcompanyeintrages.
        /// </summary>
        /// <param name="sDatevCompanyID">ID DatevCompany</param>
        /// <param name="nDatevCompanyNr">Die Datev Company Nummer</param>
        /// <param name="sDatevCompanyName">Wie soll im USER-Wizard die Company  genannt werden (evtl. benutzerdefiniert)</param>
        /// <param name="nDatevMandantenNr">Datev-Mandanten Nr</param>
        /// <param name="nSkTolen">Die ermittelte Anzahl Stellen des Sachkontenrahmens in der Datev Company</param>
        /// <param name="odbcCon">Eine gültige Connection zur SYS_DTV_COMPANY</param>
        /// <param name="datevCompanyInfo">Ausgabeparameter, der den neuen Eintrag liefert, falls erfolgreich</param>
        /// <returns>Lifert &lt; 0 bei Fehler</returns>
        public static BoolResult Create(string sDatevCompanyID, int nDatevCompanyNr, string sDatevCompanyName, int nDatevMandantenNr, int nSkTolen, OdbcConnection odbcCon, out DatevCompanyInfo datevCompanyInfo)
        {
            // The fourth argument here is the client number, while in the six-argument Create the
            // fourth is DATEV_SKTOLEN. For example, Create(id, 10, name, 4, con, out i) stores
            // SKTOLEN 4 and client 10, but Create(id, 10, name, 4, 6, con, out i) stores client 4
            // and SKTOLEN 6.
            datevCompanyInfo = new DatevCompanyInfo();
            datevCompanyInfo.DATEV_COMPANY_ID = sDatevCompanyID;
            datevCompanyInfo.DATEV_COMPANY_NR = nDatevCompanyNr;
            datevCompanyInfo.DATEV_COMPANY_NAME = sDatevCompanyName;
            datevCompanyInfo.DATEV_SKTOLEN = nSkTolen;
            datevCompanyInfo.DATEV_CLIENT_NR = nDatevMandantenNr;

            // As in the other Create, a failed open throws rather than producing a false Result.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            BoolResult result = new BoolResult();
            result.Error = null;
            result.Result = true;
            try
            {
                OdbcCommand odbcCmd = new OdbcCommand("INSERT INTO SYS_DTV_COMPANY (DATEV_COMPANY_ID, DATEV_COMPANY_NR, DATEV_COMPANY_NAME, DATEV_CLIENT_NR, DATEV_SKTOLEN)" + " VALUES (?, ?, ?, ?, ?)", odbcCon);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_COMPANY_ID);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_COMPANY_NR);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_COMPANY_NAME);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_CLIENT_NR);
                odbcCmd.Parameters.AddWithValue("", datevCompanyInfo.DATEV_SKTOLEN);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                result.Error = new CManageError(e.ToString());
                result.Result = false;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Copies one reader row into the given object by column name. A NULL becomes null for text
        /// columns and a fixed fallback number for int columns.
        /// </summary>
        private static void GetDataFromReader(DatevCompanyInfo newDatevCompanyInfo, OdbcDataReader odbcReader)
        {
            // A non-NULL value goes through ToString, so any column type still yields a string.
            newDatevCompanyInfo.DATEV_COMPANY_ID = odbcReader["DATEV_COMPANY_ID"] == DBNull.Value ? null : odbcReader["DATEV_COMPANY_ID"].ToString();
            // The (int) cast unboxes, so it works only when the driver returns the column as
            // Int32; a value of another numeric type throws InvalidCastException. NULL maps to -1.
            newDatevCompanyInfo.DATEV_COMPANY_NR = odbcReader["DATEV_COMPANY_NR"] == DBNull.Value ? -1 : (int)odbcReader["DATEV_COMPANY_NR"];
            newDatevCompanyInfo.DATEV_COMPANY_NAME = odbcReader["DATEV_COMPANY_NAME"] == DBNull.Value ? null : odbcReader["DATEV_COMPANY_NAME"].ToString();
            // DATEV_SKTOLEN maps NULL to 0, not -1, so a missing value reads the same as a stored
            // zero.
            newDatevCompanyInfo.DATEV_SKTOLEN = odbcReader["DATEV_SKTOLEN"] == DBNull.Value ? 0 : (int)odbcReader["DATEV_SKTOLEN"];
            // The client number uses the same -1 fallback and Int32-only cast as DATEV_COMPANY_NR.
            newDatevCompanyInfo.DATEV_CLIENT_NR = odbcReader["DATEV_CLIENT_NR"] == DBNull.Value ? -1 : (int)odbcReader["DATEV_CLIENT_NR"];
        }
        #endregion Accessories
    }
}
