/*
 * Applies one-time schema and data updates to the application database, with one private method
 * per step. Each step carries an UpdateUID attribute whose GUID is repeated in that step's error
 * text. Every step picks its SQL by the connection's DbType, sends it through RunCommandUD on the
 * passed CL1 and treats a return of -1 as failure. Within a step, statements run in sequence, and
 * each later statement is skipped once an earlier one has returned -1. On failure a step writes an
 * error log entry and throws; all but the inner insert check in the last step also raise a status
 * message first.
 */
using UAManagement.Logging;
using System;
using System.Data.Odbc;
using Dralalio.Context;


namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Seeds SYS_CSV2ORDER_PROFILES with two profile rows, STD_PROFILE and STD_PROFILE_UC_WE.
        /// Both database branches send the same INSERTs, differing only in whitespace, and the
        /// second row is tried only when the first did not return -1.
        /// </summary>
        [UpdateUID("27FED938-E6A5-4876-99D0-BA4342FDBFBD")]
        private void AlterTable_SYS_CSV2ORDER_PROFILES_INSERT_STD(CL1 l1)
        {
            // Starts at 0 so that only an explicit -1 from RunCommandUD counts as failure.
            int errorCount = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                errorCount = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_PROFILES (ID, PROFILENAME) VALUES ('STD_PROFILE', 'Profil 1')", "Alter Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                // Stops the chain: once a statement returns -1, later statements are skipped and
                // the -1 survives to the check below.
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_PROFILES (ID, PROFILENAME) VALUES ('STD_PROFILE_UC_WE', 'Profil 2 (UC Wareneingang)')", "Alter Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
            }
            else
            {
                errorCount = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_PROFILES (ID, PROFILENAME) VALUES ('STD_PROFILE', 'Profil 1')", "Alter Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_PROFILES(ID, PROFILENAME) VALUES('STD_PROFILE_UC_WE', 'Profil 2 (UC Wareneingang)')", "Alter Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);

            }

            // A -1 from either insert ends here with a status message, an error log entry and an
            // exception carrying the step GUID, so the step cannot be taken as completed.
            if (errorCount == -1)
            {
                string exText = "Fehler beim Updatevorgang: 27FED938-E6A5-4876-99D0-BA4342FDBFBD - Alter Table SYS_CSV2ORDER_PROFILES ";
                l1.FireStausMessage(exText, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                throw new Exception(exText);
            }
        }

        /// <summary>
        /// Drops FILE_FILTER, WATCH_DIR, IMPORT_TYPE and WATCHER_TIMEOUT from
        /// SYS_CSV2ORDER_PROFILES in that order, stopping at the first statement that returns -1.
        /// </summary>
        [UpdateUID("1FA92CA7-8285-4790-BFC6-1DD51DB93DCF")]
        private void AlterTable_SYS_CSV2ORDER_PROFILES_Move_Colls(CL1 l1)
        {
            int errorCount = 0;

            // The MSSQL branch uses the DROP COLUMN keyword, while the else branch uses the
            // shorter DROP form that MySQL accepts; every DbType other than MSSQL lands in the
            // else branch.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                errorCount = l1.RunCommandUD(@"ALTER TABLE SYS_CSV2ORDER_PROFILES DROP COLUMN FILE_FILTER", "Alter Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD(@"ALTER TABLE SYS_CSV2ORDER_PROFILES DROP COLUMN WATCH_DIR", "Alter Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD(@"ALTER TABLE SYS_CSV2ORDER_PROFILES DROP COLUMN IMPORT_TYPE", "Alter Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD(@"ALTER TABLE SYS_CSV2ORDER_PROFILES DROP COLUMN WATCHER_TIMEOUT", "Alter Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
            }
            else
            {
                errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP FILE_FILTER", "Alter Table SYS_CSV2ORDER_PROFILES_MANDANT", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP WATCH_DIR", "Alter Table SYS_CSV2ORDER_PROFILES_MANDANT", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP IMPORT_TYPE", "Alter Table SYS_CSV2ORDER_PROFILES_MANDANT", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP WATCHER_TIMEOUT", "Alter Table SYS_CSV2ORDER_PROFILES_MANDANT", _sCategory, 600);


            }

            // Any of the four drops returning -1 reaches this block; drops that ran before the
            // failing one were already sent as separate commands.
            if (errorCount == -1)
            {
                string exText = "Fehler beim Updatevorgang: 1FA92CA7-8285-4790-BFC6-1DD51DB93DCF - Alter Table SYS_CSV2ORDER_PROFILES ";
                l1.FireStausMessage(exText, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                throw new Exception(exText);
            }
        }

        /// <summary>
        /// MySQL only: adds an index named JOB_ID on the JOB_ID column of SYS_JOBS_ARCHIV_ACTIVITY.
        /// For any other DbType, errorCount stays 0 and the step ends without running SQL.
        /// </summary>
        [UpdateUID("54547BE5-B9FA-447E-92DB-7926A3616CC9")]
        private void AlterTable_SYS_JOBS_ARCHIV_ACTIVITY_MYSQL_AddIndex(CL1 l1)
        {
            int errorCount = 0;

            if (l1.ConnectionContext.DbType == DBType.MySQL)
            {
                errorCount = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(@"ALTER TABLE SYS_JOBS_ARCHIV_ACTIVITY ADD INDEX JOB_ID (JOB_ID);"), "Alter Table SYS_JOBS_ARCHIV_ACTIVITY Add Index", _sCategory, 600);
            }

            if (errorCount == -1)
            {
                string exText = "Fehler beim Updatevorgang: 54547BE5-B9FA-447E-92DB-7926A3616CC9 - Alter Table SYS_JOBS_ARCHIV_ACTIVITY ";
                l1.FireStausMessage(exText, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                throw new Exception(exText);
            }
        }

        /// <summary>
        /// Drops MANDNR, KANZLEI, BETRIEBNR and FIBU from SYS_CSV2ORDER_PROFILES, using the same
        /// stop-on-first-failure chain and per-database DROP syntax as the column step above.
        /// </summary>
        [UpdateUID("1324E905-EDB1-4820-9866-27ECC1377BAC")]
        private void AlterTable_CSV2ORDER_PROFILES_DelColls_MAND(CL1 l1)
        {
            int errorCount = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP COLUMN MANDNR", "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP COLUMN KANZLEI", "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP COLUMN BETRIEBNR", "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP COLUMN FIBU", "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);

            }
            else
            {
                errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP MANDNR", "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP KANZLEI", "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP BETRIEBNR", "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);
                if (errorCount != -1)
                    errorCount = l1.RunCommandUD("ALTER TABLE SYS_CSV2ORDER_PROFILES DROP FIBU", "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600);

            }

            if (errorCount == -1)
            {
                // Unlike the earlier steps, this one writes the log entry before raising the
                // status message, and its text ends with a line break.
                string exText = "Fehler beim Updatevorgang: 1324E905-EDB1-4820-9866-27ECC1377BAC - AlterTable_CSV2ORDER_PROFILES_DelColls_MAND - SYS_CSV2ORDER_PROFILES \n";
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                l1.FireStausMessage(exText, _sCategory, false);
                throw new Exception(exText);
            }
        }

        /// <summary>
        /// Runs a single SQL text that fills SYS_CSV2ORDER_PROFILES_MANDANT. It takes the text from
        /// global::L1.MSSQL for MSSQL and from global::L1.MYSQL for every other DbType.
        /// </summary>
        [UpdateUID("C5218065-E6EC-45A6-9354-7ABF8E192E6F")]
        private void AlterTable_FillMandRelationTable_fromCSV2Order_PROFILES(CL1 l1)
        {
            int errorCount = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                errorCount = l1.RunCommandUD(global::L1.MSSQL.MSSQL_Fill_SYS_CSV2ORDER_PROFILES_MANDANT, "Alter Table SYS_CSV2ORDER_PROFILES_MANDANT", _sCategory, 600);
            }
            else
            {
                errorCount = l1.RunCommandUD(global::L1.MYSQL.MYSQL_Fill_SYS_CSV2ORDER_PROFILES_MANDANT, "Alter Table SYS_CSV2ORDER_PROFILES_MANDANT", _sCategory, 600);
            }

            if (errorCount == -1)
            {
                string exText = "Fehler beim Updatevorgang: C5218065-E6EC-45A6-9354-7ABF8E192E6F - Fülle Tabelle - SYS_CSV2ORDER_PROFILES_MANDANT \n";
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                l1.FireStausMessage(exText, _sCategory, false);
                throw new Exception(exText);
            }
        }

        /// <summary>
        /// Creates SYS_CSV2ORDER_PROFILES_MANDANT from a single per-database SQL text; a -1 is
        /// logged, reported with the GUID and thrown as an exception.
        /// </summary>
        [UpdateUID("35FBABA0-9064-4B5F-9EBF-34CB08E1E9D9")]
        private void Create_SYS_CSV2ORDER_PROFILES_MANDANT(CL1 l1)
        {
            int errorCount = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                errorCount = l1.RunCommandUD(global::L1.MSSQL.MSSQL_Create_Table_SYS_CSV2ORDER_PROFILES_MANDANT, "Create Table SYS_CSV2ORDER_PROFILES_MANDANT", _sCategory, 600);
            }
            else
            {
                errorCount = l1.RunCommandUD(global::L1.MYSQL.MYSQL_Create_Table_SYS_CSV2ORDER_PROFILES_MANDANT, "Create Table SYS_CSV2ORDER_PROFILES_MANDANT", _sCategory, 600);
            }

            if (errorCount == -1)
            {
                string exText = "Fehler beim Updatevorgang: 35FBABA0-9064-4B5F-9EBF-34CB08E1E9D9 - Erstelle Tabelle - SYS_CSV2ORDER_PROFILES_MANDANT \n";
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                l1.FireStausMessage(exText, _sCategory, false);
                throw new Exception(exText);
            }
        }

        /// <summary>
        /// MySQL only: passes the WF_INVITED_ALIASES create script through
        /// CL1.RemoveGoAndUseStatements before running it. Other DbTypes skip the step, with
        /// errorCount left at 0.
        /// </summary>
        [UpdateUID("8847185F-B1BF-482B-BEE2-ED2646FA3006")]
        private void CreateTable_WF_INVITED_USER_ALIAS_MYSQL(CL1 l1)
        {
            int errorCount = 0;

            if (l1.ConnectionContext.DbType == DBType.MySQL)
            {
                errorCount = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_CreateTable_WF_INVITED_ALIASES), "Erstelle WFInvitedUserAlias", _sCategory, 600);
            }

            if (errorCount == -1)
            {
                var exText = "Fehler beim Updatevorgang: 8847185F-B1BF-482B-BEE2-ED2646FA3006 - WFPOOL - Erstelle WFInvitedUserAlias";
                l1.FireStausMessage(exText, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                throw new Exception(exText);
            }
        }

        /// <summary>
        /// Adds MODUL_ABLAGEN to WFPOOL as a non-null int defaulting to 0. MSSQL and MySQL each get
        /// their own syntax, and any other DbType matches neither branch and runs nothing.
        /// </summary>
        [UpdateUID("1AA18A79-0C9B-4E1A-99C4-ACDA09772393")]
        private void AlterTable_WFPOOL_AddColumn_MODUL_ABLAGEN(CL1 l1)
        {
            int errorCount = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                errorCount = l1.RunCommandUD(@"alter table WFPOOL add MODUL_ABLAGEN int not null default 0;", "Alter Table WFPOOL add MODUL_ABLAGEN", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MySQL)
            {
                errorCount = l1.RunCommandUD(@"alter table WFPOOL add column MODUL_ABLAGEN int(11) not null default 0;", "Alter Table WFPOOL add MODUL_ABLAGEN", _sCategory, 600);
            }

            if (errorCount == -1)
            {
                var exText = "Fehler beim Updatevorgang: 1AA18A79-0C9B-4E1A-99C4-ACDA09772393 - WFPOOL - Alter Table WFPOOL add MODUL_ABLAGEN";
                l1.FireStausMessage(exText, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                throw new Exception(exText);
            }
        }

        /// <summary>
        /// MySQL only: inserts a WFTEMPLATE row with a fixed SYS_ID unless a row with that SYS_ID
        /// already exists, so running the step again adds no duplicate. It bypasses RunCommandUD
        /// and opens its own ODBC connection from UnidesConnectionString.
        /// </summary>
        [UpdateUID("039CD752-4DCD-456C-8784-47B8864E623E")]
        private void Insert_RechnungspruefungTemplate_MYSQL(CL1 l1)
        {
            int errorCount = 0;
            if (l1.ConnectionContext.DbType == DBType.MySQL)
            {

                var sysid = "2533a0f47943480ea0b6d72f21e01335";
                var conn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
                conn.Open();
                var cmd = new OdbcCommand("", conn);

                // ODBC parameters are positional, so each ? is filled by the parameters in the
                // order they are added and the empty names play no part in matching.
                cmd.CommandText = "select * from WFTEMPLATE where SYS_ID=?";
                cmd.Parameters.AddWithValue("", sysid);
                var odbcReader = cmd.ExecuteReader();
                // Reading no row means the template is missing; when a row already exists, control
                // skips straight to closing the reader.
                if (!odbcReader.Read())
                {
                    // The reader must be closed before the same command and connection run the
                    // insert, because ADO.NET refuses a second command while a data reader is open
                    // on the connection.
                    if (odbcReader != null && !odbcReader.IsClosed)
                        odbcReader.Close();

                    // Clears the lookup parameter so the four insert values bind to the four
                    // placeholders in order: SYS_ID, NAME, DESCRIPTION, XAML.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "insert into WFTEMPLATE(SYS_ID, NAME, DESCRIPTION, XAML) values (?,?,?,?)";
                    cmd.Parameters.AddWithValue("", sysid);
                    cmd.Parameters.AddWithValue("", "Rechnungsprüfung");
                    cmd.Parameters.AddWithValue("", "Rechnungsprüfung-Vorlage");
                    cmd.Parameters.AddWithValue("", "Rechnungspruefung.template");

                    // ExecuteNonQuery returns the affected row count, so 0 means the row was not
                    // written. That case is logged and thrown here without a status message.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        var exText = "Fehler beim Updatevorgang: 039CD752-4DCD-456C-8784-47B8864E623E";
                        CLogger.WriteLogEntry(LogEntryType.Error, exText);
                        throw new Exception(exText);
                    }
                }

                // Closes the reader on the path where the row already existed. On the insert path
                // it is already closed, and the IsClosed check skips a second Close.
                if (odbcReader != null && !odbcReader.IsClosed)
                    odbcReader.Close();
            }


            if (errorCount == -1)
            {
                var exText = "Fehler beim Updatevorgang: 039CD752-4DCD-456C-8784-47B8864E623E";
                l1.FireStausMessage(exText, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, exText);
                throw new Exception(exText);
            }
        }
    }
}
