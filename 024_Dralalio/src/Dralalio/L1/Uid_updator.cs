/*
 * Holds one-off database schema update steps, each a private method tagged with an UpdateUID GUID
 * that adds columns, indexes, tables or a view. Every step reads l1.ConnectionContext.DbType and
 * sends SQL through l1.RunCommandUD, with one form for SQL Server and another for every other
 * type, which the other branches write in MySQL syntax. A result of -1 is treated as failure: most
 * steps then report the step's GUID through FireStausMessage, log it as Fatal and throw a new
 * Exception, while two steps only log a warning or stay silent. FuncHasRun counts SYS_UPDATETAB
 * rows for a GUID, and DBTableWhithNameExist asks the catalog whether a user table exists. The
 * steps share only the l1 argument and the _sCategory field, which every status call and
 * RunCommandUD call passes along.
 */
using System;
using System.Xml.XPath;
using System.Data;
using System.Data.Odbc;
using Dralalio.Context;
using L1;

namespace Dralalio.L1

{
    
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Adds the nullable T_CLASS column to SYS_KI_TERMS and then indexes it. The index must
        /// come second because it names T_CLASS, and an ADD failure stops the method before the
        /// index is tried. SQL Server takes "ADD" without the COLUMN keyword, while the other
        /// branch spells out "ADD COLUMN". The CREATE INDEX text is the same in both branches.
        /// </summary>
        [UpdateUID("E4AC4210-E4C9-42DA-AFBE-EB313BB232CA")]
        private void AlterTable_SYS_KI_TERMS(CL1 l1)
        {
            // A -1 from RunCommandUD throws a bare Exception only so that control reaches the
            // shared catch block below. That block handles thrown errors and -1 results the same
            // way.
            try
            {
                // Updatecode
                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_KI_TERMS ADD T_CLASS varchar(255) NULL",
                        "Alter Table LIEFERANTEN", this._sCategory, 600) == -1)
                        throw new Exception();

                    if (l1.RunCommandUD("CREATE INDEX SYS_KI_TERMS_CLASS_INDEX ON SYS_KI_TERMS (T_CLASS)", "Alter Table LIEFERANTEN", this._sCategory, 600) == -1)
                        throw new Exception();
                }
                else
                {
                    // This branch runs for every DbType other than SQL Server, not just MySQL, so
                    // any other database gets this syntax too.
                    if (l1.RunCommandUD("ALTER TABLE SYS_KI_TERMS ADD COLUMN T_CLASS varchar(255) NULL",
                        "Alter Table Lieferanten", this._sCategory, 600) == -1)
                        throw new Exception();

                    if (l1.RunCommandUD("CREATE INDEX SYS_KI_TERMS_CLASS_INDEX ON SYS_KI_TERMS (T_CLASS)", "Alter Table LIEFERANTEN", this._sCategory, 600) == -1)
                        throw new Exception();

                }
            }
            catch
            {
                // The bare catch drops the original exception, so the rethrown message holds only
                // this step's GUID. The status message is fired before the Fatal log entry, and
                // the new Exception passes the failure on to whatever invoked the step.
                string sMsg = "Fehler beim Updatevorgang: E4AC4210-E4C9-42DA-AFBE-EB313BB232CA ";
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Adds a nullable ARO varchar(62) column to SYS_STAPEL. The method uses the same
        /// two-branch syntax split and the same report-and-rethrow failure handling as the step
        /// above.
        /// </summary>
        [UpdateUID("9079AAE7-D821-4D70-849C-57175D521FA2")]
        private void AlterTable_SYS_STAPEL(CL1 l1)
        {
            try
            {
                // Updatecode

                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_STAPEL ADD ARO varchar(62) NULL",
                        "Alter Table SYS_STAPEL", this._sCategory, 600) == -1)
                        throw new Exception();

                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_STAPEL ADD COLUMN ARO varchar(62) NULL",
                        "Alter Table SYS_STAPEL", this._sCategory, 600) == -1)
                        throw new Exception();

                }
            }
            catch
            {
                string sMsg = "Fehler beim Updatevorgang: 9079AAE7-D821-4D70-849C-57175D521FA2 ";
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }
        //2F9DE048-FEDB-42C2-9EC3-35B7D21DE6F4
        [UpdateUID("2F9DE048-FEDB-42C2-9EC3-35B7D21DE6F4")]
        private void AlterTable_SYS_MAPPEN(CL1 l1)
        {
            // Adds the same nullable ARO varchar(62) column, this time to SYS_MAPPEN. The
            // description text passed to RunCommandUD still reads "Alter Table SYS_STAPEL".
            try
            {
                // Updatecode
                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_MAPPEN ADD ARO varchar(62) NULL",
                        "Alter Table SYS_STAPEL", this._sCategory, 600) == -1)
                        throw new Exception();

                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_MAPPEN ADD COLUMN ARO varchar(62) NULL",
                        "Alter Table SYS_STAPEL", this._sCategory, 600) == -1)
                        throw new Exception();

                }
            }
            catch
            {
                string sMsg = "Fehler beim Updatevorgang: 2F9DE048-FEDB-42C2-9EC3-35B7D21DE6F4 ";
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Adds a FULLTEXT index on SYS_SUCHTAB.VOLLTEXT, but only when DbType is MySQL. For every
        /// other type the method does nothing and returns normally.
        /// </summary>
        [UpdateUID("475DF7F4-CCEB-49E2-904A-EC90B2AF1A5F")]
        private void Create_FULLTEXT_IDX(CL1 l1)
        {
            try
            {
                // Updatecode
                if (l1.ConnectionContext.DbType == DBType.DBTYPE_MYSQL)
                {
                    // This step bypasses RunCommandUD and opens its own OdbcConnection from
                    // UnidesConnectionString. The using block closes that connection even when
                    // ExecuteNonQuery throws.
                    using (OdbcConnection conn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        conn.Open();
                        OdbcCommand objCommand = new OdbcCommand("ALTER TABLE SYS_SUCHTAB  ADD FULLTEXT INDEX IDX_VOLLTEXT (VOLLTEXT)", conn);
                        objCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an index that already exists, is logged only as a Warning
                // with the full exception text and is not rethrown. No status message is fired, so
                // the step returns normally.
                string sMsg = "Warnung: 475DF7F4 - CCEB - 49E2 - 904A - EC90B2AF1A5F " + ex.ToString();
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, sMsg);
            }
        }

        // 9DA5816D-2CDD-40D6-A525-47C5AC47E748
        [UpdateUID("9DA5816D-2CDD-40D6-A525-47C5AC47E748")]
        private void Create_UAVIEW_JOIN_INDEX(CL1 l1)
        {
            // Creates four indexes, three on SYS_SUCHTAB and one on SYS_DMS_HEFT. Each failed
            // index is logged as a Warning, and the remaining indexes are still tried.
            try
            {
                // Updatecode
                string sIndCmd;
                // The SQL Server forms add WITH (ALLOW_PAGE_LOCKS=OFF) to each index. The other
                // branch uses "USING BTREE" on the two-column index and plain CREATE INDEX for the
                // rest.
                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    sIndCmd = @"CREATE INDEX idx_SYS_SUCHTAB_A_DATUM_A_ZEIT ON SYS_SUCHTAB (A_DATUM, A_ZEIT) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    // A -1 here does not throw. Only an exception raised inside RunCommandUD
                    // itself reaches the Fatal catch below, which would skip any indexes not yet
                    // created.
                    if (l1.RunCommandUD(sIndCmd, "Create Index", this._sCategory, 1800) == -1)
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, "Fehler bei der Indexerstellung (idx_SYS_SUCHTAB_A_DATUM_A_ZEIT)");

                    sIndCmd = @"CREATE INDEX idx_SYS_SUCHTAB_ARO ON SYS_SUCHTAB (ARO) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    if (l1.RunCommandUD(sIndCmd, "Create Index", this._sCategory, 1800) == -1)
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, "Fehler bei der Indexerstellung (idx_SYS_SUCHTAB_ARO)");

                    sIndCmd = @"CREATE INDEX idx_SYS_SUCHTAB_UID_BASE ON SYS_SUCHTAB (UID_BASE) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    if (l1.RunCommandUD(sIndCmd, "Create Index", this._sCategory, 1800) == -1)
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, "Fehler bei der Indexerstellung (idx_SYS_SUCHTAB_UID_BASE)");

                    sIndCmd = @"CREATE INDEX idx_SYS_DMS_HEFT_ARCHIVID ON SYS_DMS_HEFT (ARCHIVID) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    if (l1.RunCommandUD(sIndCmd, "Create Index", this._sCategory, 1800) == -1)
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, "Fehler bei der Indexerstellung (idx_SYS_DMS_HEFT_ARCHIVID)");

                }
                else
                {
                    sIndCmd = @"CREATE INDEX idx_SYS_SUCHTAB_A_DATUM_A_ZEIT USING BTREE ON SYS_SUCHTAB (A_DATUM, A_ZEIT)";
                    if (l1.RunCommandUD(sIndCmd, "Create Index", this._sCategory, 1800) == -1)
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, "Fehler bei der Indexerstellung (idx_SYS_SUCHTAB_A_DATUM_A_ZEIT)");

                    sIndCmd = @"CREATE INDEX idx_SYS_SUCHTAB_ARO ON SYS_SUCHTAB (ARO)";
                    if (l1.RunCommandUD(sIndCmd, "Create Index", this._sCategory, 1800) == -1)
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, "Fehler bei der Indexerstellung (idx_SYS_SUCHTAB_ARO)");

                    sIndCmd = @"CREATE INDEX idx_SYS_SUCHTAB_UID_BASE ON SYS_SUCHTAB (UID_BASE)";
                    if (l1.RunCommandUD(sIndCmd, "Create Index", this._sCategory, 1800) == -1)
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, "Fehler bei der Indexerstellung (idx_SYS_SUCHTAB_UID_BASE)");

                    sIndCmd = @"CREATE INDEX idx_SYS_DMS_HEFT_ARCHIVID ON SYS_DMS_HEFT (ARCHIVID)";
                    if (l1.RunCommandUD(sIndCmd, "Create Index", this._sCategory, 1800) == -1)
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Warning, "Fehler bei der Indexerstellung (idx_SYS_DMS_HEFT_ARCHIVID)");

                }
            }
            catch
            {
                // The catch is reached only by exceptions thrown by RunCommandUD, never by -1
                // results. It reports and rethrows with this step's GUID.
                string sMsg = "Fehler beim Updatevorgang: 9DA5816D-2CDD-40D6-A525-47C5AC47E748 ";
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }

        }

        // 529BAA7E-152C-4462-8C61-50ADFFE49664
        [UpdateUID("529BAA7E-152C-4462-8C61-50ADFFE49664")]
        private void AlterTable_FELDER_ADD_EXT_ART(CL1 l1)
        {
            // Adds EXT_ART as a NOT NULL int with DEFAULT 0, then copies ART into it for every row
            // of FELDER. The DEFAULT lets the column be added to a table that already holds rows.
            try
            {
                // Updatecode

                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE FELDER ADD EXT_ART int NOT NULL DEFAULT 0",
                        "Alter Table FELDER", this._sCategory, 600) == -1)
                        throw new Exception();

                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE FELDER ADD COLUMN EXT_ART int NOT NULL DEFAULT 0",
                        "Alter Table FELDER", this._sCategory, 600) == -1)
                        throw new Exception();

                }

                // This UPDATE is shared by both branches. It must run after the column exists, so
                // a failed ALTER throws before reaching it.
                if (l1.RunCommandUD("update FELDER set EXT_ART=ART",
                    "UPDATE Table FELDER", this._sCategory, 600) == -1)
                    throw new Exception();
            }
            catch
            {
                string sMsg = "Fehler beim Updatevorgang: 529BAA7E-152C-4462-8C61-50ADFFE49664";
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Sets a default on LIEFERANTEN.ASK_USER_IF_EMPTY_VORSCHLAG. On SQL Server it adds the
        /// named constraint with DEFAULT 1, and in the other branch it uses ALTER COLUMN ... SET
        /// DEFAULT 0.
        /// </summary>
        [UpdateUID("9B010DD3-C8A9-4728-9D24-164243D8CD2B")]
        private void AlterTable_LIEFERANTEN_ASK_USER_IF_EMPTY_DEFAULT(CL1 l1)
        {
            try
            {
                // Updatecode

                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN ADD CONSTRAINT DF_LIEFERANTEN_ASK_USER_IF_EMPTY_VORSCHLAG DEFAULT 1 FOR ASK_USER_IF_EMPTY_VORSCHLAG",
                        "Alter Table LIEFERANTEN", this._sCategory, 600) == -1)
                        throw new Exception();

                }
                else
                {
                    // Unlike the other steps, the empty catch below swallows every failure,
                    // including -1 results. This step never reports, logs or rethrows anything.
                    if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN ALTER COLUMN ASK_USER_IF_EMPTY_VORSCHLAG SET DEFAULT 0",
                        "Alter Table LIEFERANTEN", this._sCategory, 600) == -1)
                        throw new Exception();

                }
            }
            catch
            {
                // keine Fehlermeldung
            }

        }

        /// <summary>
        /// Adds HAS_ORIGIN as a NOT NULL int with DEFAULT 0 to SYS_SUCHTAB, then fills it from
        /// SYS_ORIGINS. The inner join means only SYS_SUCHTAB rows whose UID_THIS matches a
        /// CHILD_ID are updated, and all other rows keep the default 0.
        /// </summary>
        [UpdateUID("ACFD5D91-45A0-4176-A49A-C438EF6829EE")]
        private void AlterTable_SYS_SUCHTAB_ADD_HAS_ORIGIN(CL1 l1)
        {
            try
            {
                // Updatecode

                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_SUCHTAB ADD HAS_ORIGIN int NOT NULL DEFAULT 0",
                        "Alter Table FELDER", this._sCategory, 600) == -1)
                        throw new Exception("Fehler beim Anlegen der Spalte 'HAS_ORIGIN'!");

                    // SQL Server form: UPDATE ... SET ... FROM with the join after SET. The thrown
                    // messages name the failing part, and the catch below keeps them through
                    // ex.Message.
                    if (l1.RunCommandUD(@"
update SYS_SUCHTAB 
SET SYS_SUCHTAB.HAS_ORIGIN=CASE SYS_ORIGINS.ORIGIN_ID WHEN NULL THEN 0 ELSE 1 END 
from SYS_SUCHTAB 
inner join SYS_ORIGINS on SYS_SUCHTAB.UID_THIS=SYS_ORIGINS.CHILD_ID",
                        "Alter Table SYS_SUCHTAB", this._sCategory, 600) == -1)
                        throw new Exception("Fehler bei der Wertzuweisung der Spalte 'HAS_ORIGIN'");
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_SUCHTAB ADD COLUMN HAS_ORIGIN int NOT NULL DEFAULT 0",
                        "Alter Table FELDER", this._sCategory, 600) == -1)
                        throw new Exception();

                    // MySQL-style multi-table UPDATE, where the join comes before SET. The column
                    // ALTER in this branch throws a bare Exception, so its failure carries only
                    // the default exception text.
                    if (l1.RunCommandUD(@"
update SYS_SUCHTAB 
inner join SYS_ORIGINS on SYS_SUCHTAB.UID_THIS=SYS_ORIGINS.CHILD_ID
SET SYS_SUCHTAB.HAS_ORIGIN=CASE SYS_ORIGINS.ORIGIN_ID WHEN NULL THEN 0 ELSE 1 END",
                        "Alter Table SYS_SUCHTAB", this._sCategory, 600) == -1)
                        throw new Exception("Fehler bei der Wertzuweisung der Spalte 'HAS_ORIGIN'");
                }
            }
            catch (Exception ex)
            {
                // Unlike the bare catches, this one keeps ex.Message after two newlines. The
                // status line and log entry therefore show both the GUID and the failing part.
                string sMsg = "Fehler beim Updatevorgang: ACFD5D91-45A0-4176-A49A-C438EF6829EE\n\n" + ex.Message;
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }


        /// <summary>
        /// Counts the SYS_UPDATETAB rows whose UPDATE_UID equals the given GUID. It returns ERROR
        /// with sMessage set when the query throws, EXIST when the count is exactly 1, and
        /// NOT_EXIST otherwise. A count of 0 and a count of 2 both give NOT_EXIST. The connection
        /// is opened here if it is not already open and is left open for the caller. Exceptions
        /// from conn.Open are not caught and propagate.
        /// </summary>
        private FuncHasRunResult FuncHasRun(string sFunctoionGUID, OdbcConnection conn, out string sMessage)
        {
            // The out parameter is cleared first so that it is always assigned, and it stays empty
            // on both non-error results.
            sMessage = "";

            // Setze bei Bedarf Datenbankverbindung
            if (conn.State != ConnectionState.Open)
                conn.Open();

            //-
            OdbcCommand objCommand = new OdbcCommand("Select count(*) from SYS_UPDATETAB where UPDATE_UID = ?", conn);
            // A null GUID is sent as an empty string. The ODBC driver binds "?" placeholders by
            // position, so the parameter name has no effect.
            objCommand.Parameters.AddWithValue("@UPDATE_UID", sFunctoionGUID ?? string.Empty);

            Object objScalar = null;
            try
            {
                // Only ExecuteScalar sits inside the try. A failing query becomes ERROR with the
                // driver's message, not an exception.
                objScalar = objCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                sMessage = ex.Message;
                return FuncHasRunResult.ERROR;
            }
            // wenn vorhanden?
            if ((objScalar != null) && (objScalar.ToString() == "1"))
            {
                return FuncHasRunResult.EXIST;
            }
            else
            {
                return FuncHasRunResult.NOT_EXIST;
            }

        }

        /// <summary>
        /// Reports whether a user table with the given name exists, by counting catalog rows. For
        /// SQL Server it reads sysobjects with type 'U', and for MySQL it reads
        /// information_schema.tables within the connection's current database. Unlike FuncHasRun,
        /// this method neither opens nor catches, so conn must already be open and query errors
        /// propagate.
        /// </summary>
        public static bool DBTableWhithNameExist(string TableName, OdbcConnection conn, DBType dbType)
        {
            bool bRetVal = false;
            string sSQL = string.Empty;
            OdbcCommand objCommand = new OdbcCommand();

            switch(dbType)
            {
                case DBType.DBTYPE_SQLSERVER:
                    sSQL = "select count(*) from sysobjects where type = 'U' and name = ?";
                    // ODBC binds the "?" markers by position. For example, "SYS_JOB_DEF" becomes
                    // the single name value here.
                    objCommand.Parameters.AddWithValue("@name", TableName ?? string.Empty);
                    break;
                case DBType.DBTYPE_MYSQL:
                    // The two parameters must be added in schema-then-table order to match the
                    // markers. conn.Database supplies the schema, and a null becomes an empty
                    // string.
                    sSQL = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = ? AND table_name = ?";
                    objCommand.Parameters.AddWithValue("@schema", conn.Database ?? string.Empty);
                    objCommand.Parameters.AddWithValue("@table", TableName ?? string.Empty);
                    break;
                default:
                    // Any DbType other than SQL Server or MySQL throws before the command runs.
                    throw new NotImplementedException(string.Format("CL1.DBTableWhithNameExist Anwendungsfall für DBTypen wie ORACLE, DB2, INFORMIX nicht implementiert."));
            }

            objCommand.CommandText = sSQL;
            objCommand.Connection = conn;
            // Only a count of exactly "1" returns true. A count of 0, or a null scalar, leaves the
            // result false.
            Object objScalar = objCommand.ExecuteScalar();
            // wenn vorhanden?
            if ((objScalar != null) && (objScalar.ToString() == "1"))
            {
                bRetVal = true;
            }

            return bRetVal;
        }

        //0C5A9FC2-A9B5-4D2F-9DB7-0F10326FCF0D
        [UpdateUID("0C5A9FC2-A9B5-4D2F-9DB7-0F10326FCF0D")]
        private void CreateTable_EXT_DOC_INDEX(CL1 l1)
        {
            // Creates SYS_EXT_DOC_INDEX from a stored script, with MSSQL.MSSQL_SYS_EXT_DOC_INDEX
            // for SQL Server and MYSQL.MYSQL_SYS_EXT_DOC_INDEX for every other type. The failure
            // message and the status category both name the table.
            try
            {
                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    // Only the SQL Server script is passed through CL1.RemoveGoAndUseStatements
                    // before it is run. The MySQL script is run unchanged.
                    if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_EXT_DOC_INDEX),
                            "Create SYS_EXT_DOC_INDEX", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_EXT_DOC_INDEX-Tabelle!");
                    }
                }
                else
                {
                    if (l1.RunCommandUD(MYSQL.MYSQL_SYS_EXT_DOC_INDEX,
                            "Create SYS_EXT_DOC_INDEX", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_EXT_DOC_INDEX-Tabelle!");
                    }
                }
            }
            catch (Exception ex)
            {
                // The table name is appended to both the message and the category, and ex.Message
                // carries the thrown text into the status line and log.
                string sMsg = "Fehler beim Updatevorgang: 0C5A9FC2-A9B5-4D2F-9DB7-0F10326FCF0D - SYS_EXT_DOC_INDEX\n" + ex.Message;
                l1.FireStausMessage(sMsg, this._sCategory+ " SYS_EXT_DOC_INDEX", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }

        //D1367375-0E29-420F-A498-7239AB4A05C9
        [UpdateUID("D1367375-0E29-420F-A498-7239AB4A05C9")]
        private void CreateTable_ERF_MASKEN(CL1 l1)
        {
            // Runs five stored create scripts in a fixed order: SYS_ERF_MASKEN, its FELDER and
            // ORDNER tables, SYS_EXT_ART_INFO, then SYS_ERF_FELDER. The first -1 stops the
            // sequence, so tables from earlier scripts remain while later ones are never
            // attempted.
            try
            {
                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    // Unlike the SYS_EXT_DOC_INDEX and PUBLISHED_DOCS steps, these SQL Server
                    // scripts are run without RemoveGoAndUseStatements.
                    if (l1.RunCommandUD(MSSQL.MSSQL_SYS_ERF_MASKEN,
                            "Create SYS_ERF_MASKEN", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_ERF_MASKEN-Tabelle!");
                    }

                    if (l1.RunCommandUD(MSSQL.MSSQL_SYS_ERF_MASKEN_FELDER,
                            "Create SYS_ERF_MASKEN_FELDER", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_ERF_MASKEN_FELDER-Tabelle!");
                    }


                    if (l1.RunCommandUD(MSSQL.MSSQL_SYS_ERF_MASKEN_ORDNER,
                            "Create SYS_ERF_MASKEN_ORDNER", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_ERF_MASKEN_ORDNER-Tabelle!");
                    }

                    if (l1.RunCommandUD(MSSQL.MSSQL_SYS_EXT_ART_INFO,
                            "Create SYS_EXT_ART_INFO", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_EXT_ART_INFO-Tabelle!");
                    }

                    if (l1.RunCommandUD(MSSQL.MSSQL_SYS_ERF_FELDER,
                            "Create SYS_ERF_FELDER", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_ERF_FELDER-Tabelle!");
                    }
                }
                else
                {
                    if (l1.RunCommandUD(MYSQL.MYSQL_SYS_ERF_MASKEN,
                            "Create SYS_ERF_MASKEN", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_ERF_MASKEN-Tabelle!");
                    }

                    if (l1.RunCommandUD(MYSQL.MYSQL_SYS_ERF_MASKEN_FELDER,
                            "Create SYS_ERF_MASKEN_FELDER", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_ERF_MASKEN_FELDER-Tabelle!");
                    }


                    if (l1.RunCommandUD(MYSQL.MYSQL_SYS_ERF_MASKEN_ORDNER,
                            "Create SYS_ERF_MASKEN_ORDNER", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_ERF_MASKEN_ORDNER-Tabelle!");
                    }

                    if (l1.RunCommandUD(MYSQL.MYSQL_SYS_EXT_ART_INFO,
                            "Create SYS_EXT_ART_INFO", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_EXT_ART_INFO-Tabelle!");
                    }

                    if (l1.RunCommandUD(MYSQL.MYSQL_SYS_ERF_FELDER,
                            "Create SYS_ERF_FELDER", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der SYS_ERF_FELDER-Tabelle!");
                    }
                }
            }
            catch (Exception ex)
            {
                // The message appends the specific thrown text, so it names which of the five
                // tables failed.
                string sMsg = "Fehler beim Updatevorgang: D1367375-0E29-420F-A498-7239AB4A05C9 - SYS_ERF_MASKEN\n" + ex.Message;
                l1.FireStausMessage(sMsg, this._sCategory + " SYS_ERF_MASKEN", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }

        //A39E0066-233A-4144-AD2F-C46B6E410EEA
        [UpdateUID("A39E0066-233A-4144-AD2F-C46B6E410EEA")]
        private void CreateTable_PUBLISHED_DOCS(CL1 l1)
        {
            // Creates SYS_PUBLISHED_DOCS from a stored script per database type. On SQL Server the
            // script is first passed through RemoveGoAndUseStatements.
            try
            {
                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MSSQL.MSSQL_PUBLISHED_DOCS),
                            "Create SYS_PUBLISHED_DOCS", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der PUBLISHED_DOCS-Tabelle!");
                    }
                }
                else
                {
                    if (l1.RunCommandUD(MYSQL.MYSQL_PUBLISHED_DOCS,
                            "Create SYS_PUBLISHED_DOCS", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Fehler beim Erstellen der PUBLISHED_DOCS-Tabelle!");
                    }
                }
            }
            catch (Exception ex)
            {
                string sMsg = "Fehler beim Updatevorgang: A39E0066-233A-4144-AD2F-C46B6E410EEA - PUBLISHED_DOCS\n" + ex.Message;
                l1.FireStausMessage(sMsg, this._sCategory + " PUBLISHED_DOCS", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }

        //404B72E9-9CD4-4EEA-92A4-5E59136015EC
        [UpdateUID("404B72E9-9CD4-4EEA-92A4-5E59136015EC")]
        private void Update_PUBLISHED_DOCS(CL1 l1)
        {
            // Adds the nullable HOSTNAME and ISSUED_TIME columns to SYS_PUBLISHED_DOCS, then
            // creates the V_SYS_PUBLISHED_DOCS view. The view selects both new columns, so it must
            // be created after them. A failed column add throws before the view is tried.
            try
            {
                string sSQL;

                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    // SQL Server uses ADD without COLUMN, and the else branch uses ADD COLUMN.
                    // Each column has its own message so that the log names which one failed.
                    sSQL = @"ALTER TABLE SYS_PUBLISHED_DOCS ADD  HOSTNAME varchar(255) NULL";
                    if (l1.RunCommandUD(sSQL,
                            "Alter Table SYS_PUBLISHED_DOCS", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Die Spalte Hostname konnte nicht hinzugefügt werden");
                    }

                    sSQL = @"ALTER TABLE SYS_PUBLISHED_DOCS ADD  ISSUED_TIME datetime NULL";
                    if (l1.RunCommandUD(sSQL,
                            "Alter Table SYS_PUBLISHED_DOCS", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Die Spalte ISSUED_TIME konnte nicht hinzugefügt werden");
                    }
                }
                else //MySQL
                {
                    sSQL = @"ALTER TABLE SYS_PUBLISHED_DOCS ADD COLUMN  HOSTNAME varchar(255) NULL";
                    if (l1.RunCommandUD(sSQL,
                            "Alter Table SYS_PUBLISHED_DOCS", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Die Spalte Hostname konnte nicht hinzugefügt werden");
                    }

                    sSQL = @"ALTER TABLE SYS_PUBLISHED_DOCS ADD COLUMN ISSUED_TIME datetime NULL";
                    if (l1.RunCommandUD(sSQL,
                            "Alter Table SYS_PUBLISHED_DOCS", this._sCategory, 600) == -1)
                    {
                        throw new Exception("Die Spalte ISSUED_TIME konnte nicht hinzugefügt werden");
                    }
                }

                //Erstellen der View
                sSQL = @"
create view V_SYS_PUBLISHED_DOCS as
select
      SYS_PUBLISHED_DOCS.UID as LINK_ID
      ,DOC_UID
      ,DOC_SOURCE
      ,ISSUE_TYPE
      ,ISSUED_FROM
      ,BEN_I_FROM.NAME as ISSUED_FROM_NAME
      ,ISSUED_TO
      ,BEN_I_TO.NAME as ISSUED_TO_NAME
      ,VALID_FROM
      ,VALID_TO
      ,ISSUED_TIME
      ,HOSTNAME
from SYS_PUBLISHED_DOCS left join BENUTZER as BEN_I_FROM
on (SYS_PUBLISHED_DOCS.ISSUED_FROM=BEN_I_FROM.KUERZEL)
left join BENUTZER as BEN_I_TO
on (SYS_PUBLISHED_DOCS.ISSUED_TO=BEN_I_TO.KUERZEL)
";
                // One view statement is shared by both database types. The two left joins to
                // BENUTZER on KUERZEL keep documents whose issuer or recipient has no BENUTZER
                // row, and those name columns come back NULL.
                if (l1.RunCommandUD(sSQL, "Create View V_SYS_PUBLISHED_DOCS", this._sCategory, 600) == -1)
                {
                    throw new Exception("Die View V_SYS_PUBLISHED_DOCS konnte nicht hinzugefügt werden");
                }
            }
            catch (Exception ex)
            {
                string sMsg = "Fehler beim Updatevorgang: 404B72E9-9CD4-4EEA-92A4-5E59136015EC - PUBLISHED_DOCS\n" + ex.Message;
                l1.FireStausMessage(sMsg, this._sCategory + " PUBLISHED_DOCS", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }

        //30278085-04D9-4DF0-BC0E-C040C5A1F6C6
        [UpdateUID("30278085-04D9-4DF0-BC0E-C040C5A1F6C6")]
        private void CreateTable_AlterExtArtInfo(CL1 l1)
        {
            // Adds a nullable POS int column to SYS_EXT_ART_INFO, with the same two-branch syntax
            // and report-and-rethrow handling as the other column steps.
            try
            {
                // Updatecode

                if (l1.ConnectionContext.DbType == DBType.DBTYPE_SQLSERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_EXT_ART_INFO ADD POS int NULL",
                        "Alter Table SYS_EXT_ART_INFO", this._sCategory, 600) == -1)
                        throw new Exception();
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_EXT_ART_INFO ADD COLUMN POS int NULL",
                        "Alter Table SYS_EXT_ART_INFO", this._sCategory, 600) == -1)
                        throw new Exception();
                }
            }
            catch
            {
                string sMsg = "Fehler beim Updatevorgang:  30278085-04D9-4DF0-BC0E-C040C5A1F6C6";
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }
        }

        //7ECBA6B9-C804-4802-AEFF-982FDBF68F90
        [UpdateUID("7ECBA6B9-C804-4802-AEFF-982FDBF68F90")]
        private void CreateTable_SYS_JOB_DEF(CL1 l1)
        {
            try
            {
                // Updatecode
                string sSQL = "CREATE TABLE SYS_JOB_DEF (" +
                              "ID varchar(50) NOT NULL, ABSENDER_KUERZEL varchar(50) NULL, ABSENDER_FULLNAME varchar(250) NULL," +
                              "ABLEGEN_ART int NULL, ABLEGEN_NAME varchar(250) NULL, JOB_ART int NULL, JOB_MAND_NR int NULL, JOB_MAND_NAME varchar(250) NULL," +
                              "JOB_NAME varchar(250) NULL, ABLEGEN_KUERZEL varchar(50) NULL, JOB_KANZLEI int NOT NULL, JOB_FIBU int NOT NULL," +
                              "JOB_BETRIEBNR int NOT NULL, PRIMARY KEY(ID))";
 
                // Creates SYS_JOB_DEF with ID as primary key using one statement for every
                // database type. A -1 throws a bare Exception, so ex.Message in the catch holds
                // only the default exception text.
                if (l1.RunCommandUD(sSQL, "CREATE TABLE SYS_JOB_DEF", this._sCategory, 600) == -1)
                    throw new Exception();
            }
            catch (Exception ex)
            {
                string sMsg = "Fehler beim Updatevorgang: 7ECBA6B9-C804-4802-AEFF-982FDBF68F90 \n" + ex.Message;
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }

        }

        //07F2A8CB-23BA-4A8F-BFB2-43A44EFFAD8B
        [UpdateUID("07F2A8CB-23BA-4A8F-BFB2-43A44EFFAD8B")]
        private void CreateTable_SYS_POP3_ACCOUNTS(CL1 l1)
        {
            try
            {
                // Updatecode
                string sSQL = "CREATE TABLE SYS_POP3_ACCOUNTS (" +
                              "ID varchar(50) NOT NULL, BESCHREIBUNG varchar(255) NULL, NAME varchar(255) NOT NULL," +
                              "PORT int NULL, IS_SSL int NULL, USER_NAME varchar(255) NULL, USER_PASSWD varchar(255) NULL, IS_IMAP int NOT NULL," +
                              "IMAP_FOLDER varchar(255) NULL, PRIMARY KEY(ID))";

                // Creates SYS_POP3_ACCOUNTS with ID as primary key, using the same single
                // statement for all database types. The IS_SSL and IS_IMAP flags are stored as int
                // columns.
                if (l1.RunCommandUD(sSQL, "CREATE TABLE SYS_POP3_ACCOUNTS", this._sCategory, 600) == -1)
                    throw new Exception();
            }
            catch (Exception ex)
            {
                string sMsg = "Fehler beim Updatevorgang: 07F2A8CB-23BA-4A8F-BFB2-43A44EFFAD8B \n" + ex.Message;
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }

        }

        //A66FAF43-92DE-491A-A7FA-3EDF403152D4
        [UpdateUID("A66FAF43-92DE-491A-A7FA-3EDF403152D4")]
        private void CreateTable_SYS_POP3_MAIL_MAPPING(CL1 l1)
        {
            try
            {
                // Updatecode
                string sSQL = "CREATE TABLE SYS_POP3_MAIL_MAPPING (" +
                              "ID varchar(50) NOT NULL, ID_POP3_POLLING varchar(50) NOT NULL, EMAIL varchar(255) NOT NULL," +
                              "JOB_MAND_NR int NOT NULL, JOB_MAND_NAME varchar(250) NOT NULL, TIME_STAMP datetime NOT NULL, JOB_KANZLEI int NOT NULL," +
                              "JOB_FIBU int NOT NULL, JOB_BETRIEBNR int NOT NULL, PRIMARY KEY(ID))";

                // Creates SYS_POP3_MAIL_MAPPING with ID as primary key, using one statement for
                // all database types. Every column is NOT NULL, including TIME_STAMP.
                if (l1.RunCommandUD(sSQL, "CREATE TABLE SYS_POP3_MAIL_MAPPING", this._sCategory, 600) == -1)
                    throw new Exception();
            }
            catch (Exception ex)
            {
                string sMsg = "Fehler beim Updatevorgang: A66FAF43-92DE-491A-A7FA-3EDF403152D4 \n" + ex.Message;
                l1.FireStausMessage(sMsg, this._sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Fatal, sMsg);
                throw new Exception(sMsg);
            }

        }

    }


    
}
