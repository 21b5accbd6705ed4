 /*
  * Adds tables, columns and views to the database as a series of update steps, each a private
  * method on CL1_UID_Updater tagged with an UpdateUID GUID and given the CL1 instance that runs
  * the SQL. Most steps choose SQL Server or MySQL syntax from l1.ConnectionContext.DbType, send
  * the DDL through l1.RunCommandUD, and treat a return of -1 as failure. On failure most steps
  * report through l1.FireStausMessage, write an error entry via CLogger and throw an Exception
  * whose text carries a GUID. MySQL column additions go through a helper that checks
  * INFORMATION_SCHEMA on an open ODBC connection, while the ALTER statements themselves still run
  * through RunCommandUD.
  */
 using System;
using System.Linq;

using Dralalio.Context;

using UAManagement.Logging;
using System.Data.Odbc;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Deletes every SYS_ANZEIGEMASKE row whose FELDNAME is 'Status'. The statement is plain
        /// SQL for both engines, so there is no DbType branch. Only a -1 return is reported and
        /// rethrown; any other value counts as success.
        /// </summary>
        [UpdateUID("DB1582E4-6064-4510-96CB-CB412F43967C")]
        private void Update_SYS_ANZEIGEMASKE(CL1 l1)
        {
            int nRetCode = 0;

            nRetCode = l1.RunCommandUD("delete from SYS_ANZEIGEMASKE where FELDNAME = 'Status'", "Update SYS_ANZEIGEMASKE", _sCategory, 600);
            if (nRetCode == -1)
            {
                string sError = "Fehler beim Updatevorgang: DB1582E4-6064-4510-96CB-CB412F43967C " + " - Update SYS_ANZEIGEMASKE";
                l1.FireStausMessage(sError, _sCategory + " Update SYS_ANZEIGEMASKE", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }

        #region Alter Table LINKED_EXTERN_USER_TO_WORKFLOW_ARC add EXT_USERNAME, EXT_EMAIL
        /// <summary>
        /// Adds EXT_USERNAME and EXT_EMAIL, both varchar(255) NOT NULL, to
        /// LINKED_EXTERN_USER_TO_WORKFLOW_ARC. The EXT_EMAIL ALTER runs only after the EXT_USERNAME
        /// ALTER returned something other than -1, so a failure on the first column leaves the
        /// second untouched.
        /// </summary>
        [UpdateUID("11EE8C6E-28F3-4C5C-9249-49CD938DA747")]
        private void AlterTable_LINKED_EXTERN_USER_TO_WORKFLOW_ARC_ADD_EXTUSER_Columns(CL1 l1)
        {
            int nRetCode = 0;
            try
            {
                // SQL Server takes the bare ADD form. The else branch, used for every other
                // DbType, writes ADD COLUMN.
                if (l1.ConnectionContext.DbType == DBType.mssql)
                {
                    // On SQL Server, a NOT NULL column with no default can only be added while the
                    // table has no rows, so on a filled table this statement fails.
                    nRetCode = l1.RunCommandUD("alter table LINKED_EXTERN_USER_TO_WORKFLOW_ARC Add EXT_USERNAME varchar(255) NOT NULL ",
                        "Alter Table LINKED_EXTERN_USER_TO_WORKFLOW_ARC EXT_USERNAME", _sCategory, 600);
                    if (nRetCode == -1)
                    {
                        // The parameterless throw only jumps into the catch below while nRetCode
                        // is -1, which is the condition that catch tests before it builds the real
                        // error.
                        throw new Exception();
                    }
                    nRetCode = l1.RunCommandUD("alter table LINKED_EXTERN_USER_TO_WORKFLOW_ARC Add EXT_EMAIL varchar(255) NOT NULL ",
                        "Alter Table LINKED_EXTERN_USER_TO_WORKFLOW_ARC EXT_EMAIL", _sCategory, 600);
                    if (nRetCode == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    nRetCode = l1.RunCommandUD("alter table LINKED_EXTERN_USER_TO_WORKFLOW_ARC Add Column EXT_USERNAME varchar(255) NOT NULL ",
                        "Alter Table LINKED_EXTERN_USER_TO_WORKFLOW_ARC EXT_USERNAME", _sCategory, 600);
                    if (nRetCode == -1)
                    {
                        throw new Exception();
                    }
                    nRetCode = l1.RunCommandUD("alter table LINKED_EXTERN_USER_TO_WORKFLOW_ARC Add Column EXT_EMAIL varchar(255) NOT NULL ",
                        "Alter Table LINKED_EXTERN_USER_TO_WORKFLOW_ARC EXT_EMAIL", _sCategory, 600);
                    if (nRetCode == -1)
                    {
                        throw new Exception();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a -1 return leads to reporting and rethrow. An exception caught while
                // nRetCode is still 0 or some other value ends here, and the method returns
                // without error.
                if (nRetCode == -1)
                {
                    // ex.Message is the default text of the parameterless Exception thrown above,
                    // placed after a newline following the GUID.
                    string sError = "Fehler beim Updatevorgang:  11EE8C6E-28F3-4C5C-9249-49CD938DA747" + "\n" + ex.Message;
                    l1.FireStausMessage(sError, _sCategory + " LINKED_EXTERN_USER_TO_WORKFLOW_ARC", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }
        #endregion

        #region Alter Table LINKED_EXTERN_USER_TO_WORKFLOW add EXT_USERNAME, EXT_EMAIL
        /// <summary>
        /// Applies the same two-column change as the _ARC step above to
        /// LINKED_EXTERN_USER_TO_WORKFLOW, with the same per-database syntax, the same
        /// stop-after-first-failure order and the same catch rule.
        /// </summary>
        [UpdateUID("DADAC86E-0056-4486-A309-6CBB8D9B3AF4")]
        private void AlterTable_LINKED_EXTERN_USER_TO_WORKFLOW_ADD_EXTUSER_Columns(CL1 l1)
        {
            int nRetCode = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.mssql)
                {
                    nRetCode = l1.RunCommandUD("alter table LINKED_EXTERN_USER_TO_WORKFLOW Add EXT_USERNAME varchar(255) NOT NULL ",
                        "Alter Table LINKED_EXTERN_USER_TO_WORKFLOW EXT_USERNAME", _sCategory, 600);
                    if (nRetCode == -1)
                    {
                        throw new Exception();
                    }
                    nRetCode = l1.RunCommandUD("alter table LINKED_EXTERN_USER_TO_WORKFLOW Add EXT_EMAIL varchar(255) NOT NULL ",
                        "Alter Table LINKED_EXTERN_USER_TO_WORKFLOW EXT_EMAIL", _sCategory, 600);
                    if (nRetCode == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    nRetCode = l1.RunCommandUD("alter table LINKED_EXTERN_USER_TO_WORKFLOW Add Column EXT_USERNAME varchar(255) NOT NULL ",
                        "Alter Table LINKED_EXTERN_USER_TO_WORKFLOW EXT_USERNAME", _sCategory, 600);
                    if (nRetCode == -1)
                    {
                        throw new Exception();
                    }
                    nRetCode = l1.RunCommandUD("alter table LINKED_EXTERN_USER_TO_WORKFLOW Add Column EXT_EMAIL varchar(255) NOT NULL ",
                        "Alter Table LINKED_EXTERN_USER_TO_WORKFLOW EXT_EMAIL", _sCategory, 600);
                    if (nRetCode == -1)
                    {
                        throw new Exception();
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the _ARC step, exceptions caught while nRetCode is not -1 are not
                // rethrown.
                if (nRetCode == -1)
                {
                    string sError = "Fehler beim Updatevorgang:  DADAC86E-0056-4486-A309-6CBB8D9B3AF4" + "\n" + ex.Message;
                    l1.FireStausMessage(sError, _sCategory + " LINKED_EXTERN_USER_TO_WORKFLOW", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }
        #endregion

        #region Create Table ARCHIV_FILE_LINKS
        /// <summary>
        /// Creates ARCHIV_FILE_LINKS from a prepared script constant: the MSSQL class's script for
        /// SQL Server, and the MYSQL class's script for every other DbType. The table layout lives
        /// in those global::L1 constants, not in this method.
        /// </summary>
        [UpdateUID("4E4EDF5A-43C3-4327-9BF4-94C8B1218998")]
        private void CreateTable_ARCHIV_FILE_LINKS(CL1 l1)
        {
            int nRetCode = 0;
            if (l1.ConnectionContext.DbType == DBType.mssql)
            {
                nRetCode = l1.RunCommandUD(global::L1.MSSQL.MSSQL_ARCHIV_FILE_LINKS_Table, "Create ARCHIV_FILE_LINKS",
                    _sCategory, 600);
            }
            else
            {
                nRetCode = l1.RunCommandUD(global::L1.MYSQL.MYSQL_ARCHIV_FILE_LINKS, "Create ARCHIV_FILE_LINKS",
                    _sCategory, 600);
            }
            // There is no try/catch here, so an exception thrown inside RunCommandUD passes
            // straight to the caller without the status message or log entry.
            if (nRetCode == -1)
            {
                string sError = "Fehler beim Updatevorgang: 4E4EDF5A-43C3-4327-9BF4-94C8B1218998 " + " - ARCHIV_FILE_LINKS";
                l1.FireStausMessage(sError, _sCategory + " ARCHIV_FILE_LINKS", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }
        #endregion

        #region Alter Table PUBLISHED_DOCS_ARC
        /// <summary>
        /// Adds nullable HOSTNAME varchar(255) and ISSUED_TIME datetime columns to
        /// SYS_PUBLISHED_DOCS_ARC. Because both columns allow NULL, the ALTERs also work on a table
        /// that already has rows.
        /// </summary>
        [UpdateUID("7773FA55-71E4-4C63-B57D-4E6D76A59CA9")]
        private void Update_PUBLISHED_DOCS_ARC(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.mssql)
                {
                    // The return is compared to -1 directly instead of going through nRetCode. The
                    // thrown message names the column that failed and carries it into the catch.
                    if (l1.RunCommandUD("ALTER TABLE SYS_PUBLISHED_DOCS_ARC ADD  HOSTNAME varchar(255) NULL",
                        "Alter Table SYS_PUBLISHED_DOCS_ARC", _sCategory, 600) == -1)
                    {
                        throw new Exception("Die Spalte Hostname konnte nicht hinzugefügt werden");
                    }
                    if (l1.RunCommandUD("ALTER TABLE SYS_PUBLISHED_DOCS_ARC ADD  ISSUED_TIME datetime NULL",
                        "Alter Table SYS_PUBLISHED_DOCS_ARC", _sCategory, 600) == -1)
                    {
                        throw new Exception("Die Spalte ISSUED_TIME konnte nicht hinzugefügt werden");
                    }
                }
                else
                {
                    // This branch differs only by the ADD COLUMN keyword. If HOSTNAME fails,
                    // ISSUED_TIME is never attempted.
                    if (l1.RunCommandUD("ALTER TABLE SYS_PUBLISHED_DOCS_ARC ADD COLUMN  HOSTNAME varchar(255) NULL",
                        "Alter Table SYS_PUBLISHED_DOCS_ARC", _sCategory, 600) == -1)
                    {
                        throw new Exception("Die Spalte Hostname konnte nicht hinzugefügt werden");
                    }
                    if (l1.RunCommandUD("ALTER TABLE SYS_PUBLISHED_DOCS_ARC ADD COLUMN ISSUED_TIME datetime NULL",
                        "Alter Table SYS_PUBLISHED_DOCS_ARC", _sCategory, 600) == -1)
                    {
                        throw new Exception("Die Spalte ISSUED_TIME konnte nicht hinzugefügt werden");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception lands here, whether from the -1 checks or from RunCommandUD
                // itself. It is rethrown as the GUID plus " - PUBLISHED_DOCS_ARC", a newline and
                // the inner message, so the column name survives in the final text.
                string sError = "Fehler beim Updatevorgang: 7773FA55-71E4-4C63-B57D-4E6D76A59CA9" + " - PUBLISHED_DOCS_ARC" + "\n" + ex.Message;
                l1.FireStausMessage(sError, _sCategory + " PUBLISHED_DOCS_ARC", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }

        }
        #endregion

        #region Create Table SYS_PUBLISHED_DOCS_ARC
        /// <summary>
        /// Creates SYS_PUBLISHED_DOCS_ARC from the script constant matching DbType.
        /// Update_PUBLISHED_DOCS_ARC alters this same table, so that step needs this table in place
        /// when it runs.
        /// </summary>
        [UpdateUID("AEBED174-5AC9-41B0-BBDB-7EE311094196")]
        private void CreateTable_SYS_PUBLISHED_DOCS_ARC(CL1 l1)
        {
            int nRetCode = 0;
            if (l1.ConnectionContext.DbType == DBType.mssql)
            {
                nRetCode = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_PUBLISHED_DOCS_ARC, "Create SYS_PUBLISHED_DOCS_ARC",
                    _sCategory, 600);
            }
            else
            {
                nRetCode = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_PUBLISHED_DOCS_ARC, "Create SYS_PUBLISHED_DOCS_ARC",
                    _sCategory, 600);
            }
            if (nRetCode == -1)
            {
                string sError = "Fehler beim Updatevorgang: " + " AEBED174-5AC9-41B0-BBDB-7EE311094196" + " - SYS_PUBLISHED_DOCS_ARC";
                l1.FireStausMessage(sError, _sCategory + " SYS_PUBLISHED_DOCS_ARC", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }
        #endregion

        #region Create Table LINKED_EXTERN_USER_TO_WORKFLOW_ARC
            /// <summary>
            /// Creates LINKED_EXTERN_USER_TO_WORKFLOW_ARC from a per-database script constant.
            /// AlterTable_LINKED_EXTERN_USER_TO_WORKFLOW_ARC_ADD_EXTUSER_Columns can only succeed
            /// once this table exists.
            /// </summary>
            [UpdateUID("5790A40B-8EE3-47BB-ADCC-43E2B14D54EB")]
            private void CreateTable_LINKED_EXTERN_USER_TO_WORKFLOW_ARC(CL1 l1)
            {
                int nRetCode = 0;
                if (l1.ConnectionContext.DbType == DBType.mssql)
                {
                    nRetCode = l1.RunCommandUD(global::L1.MSSQL.MSSQL_LINKED_EXTERN_USER_TO_WORKFLOW_ARC_Table, "Create LINKED_EXTERN_USER_TO_WORKFLOW_ARC",
                        _sCategory, 600);
                }
                else
                {
                    nRetCode = l1.RunCommandUD(global::L1.MYSQL.MYSQL_LINKED_EXTERN_USER_TO_WORKFLOW_ARC, "Create LINKED_EXTERN_USER_TO_WORKFLOW_ARC",
                        _sCategory, 600);
                }
                if (nRetCode == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + " 5790A40B-8EE3-47BB-ADCC-43E2B14D54EB" + " - LINKED_EXTERN_USER_TO_WORKFLOW_ARC";
                    l1.FireStausMessage(sError, _sCategory + " LINKED_EXTERN_USER_TO_WORKFLOW", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
            #endregion

        #region Create Table LINKED_EXTERN_USER_TO_WORKFLOW
            /// <summary>
            /// Creates LINKED_EXTERN_USER_TO_WORKFLOW, the table that
            /// AlterTable_LINKED_EXTERN_USER_TO_WORKFLOW_ADD_EXTUSER_Columns later extends, using
            /// the script constant matching DbType.
            /// </summary>
            [UpdateUID("9A55A915-197D-4BED-AFA1-7AC2950EE1B9")]
            private void CreateTable_LINKED_EXTERN_USER_TO_WORKFLOW(CL1 l1)
            {
                int nRetCode = 0;
                if (l1.ConnectionContext.DbType == DBType.mssql)
                {
                    nRetCode = l1.RunCommandUD(global::L1.MSSQL.MSSQL_LINKED_EXTERN_USER_TO_WORKFLOW_Table, "Create LINKED_EXTERN_USER_TO_WORKFLOW",
                        _sCategory, 600);
                }
                else
                {
                    nRetCode = l1.RunCommandUD(global::L1.MYSQL.MYSQL_LINKED_EXTERN_USER_TO_WORKFLOW, "Create LINKED_EXTERN_USER_TO_WORKFLOW",
                        _sCategory, 600);
                }
                if (nRetCode == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + " 9A55A915-197D-4BED-AFA1-7AC2950EE1B9" + " - LINKED_EXTERN_USER_TO_WORKFLOW";
                    l1.FireStausMessage(sError, _sCategory + " LINKED_EXTERN_USER_TO_WORKFLOW", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        #endregion

        #region Create Table EXTERN_WORKFLOW_USER
            /// <summary>
            /// Creates EXTERN_WORKFLOW_USER from the matching script constant. A -1 return follows
            /// the same report, log and throw sequence as the other create steps.
            /// </summary>
            [UpdateUID("844F232B-A491-47FF-99C7-C02FB4E921E1")]
            private void CreateTable_EXTERN_WORKFLOW_USER(CL1 l1)
            {
                int nRetCode = 0;
                if (l1.ConnectionContext.DbType == DBType.mssql)
                {
                    nRetCode = l1.RunCommandUD(global::L1.MSSQL.MSSQL_EXTERN_WORKFLOW_USER_Table, "Create EXTERN_WORKFLOW_USER",
                        _sCategory, 600);
                }
                else
                {
                    nRetCode = l1.RunCommandUD(global::L1.MYSQL.MYSQL_EXTERN_WORKFLOW_USER, "Create EXTERN_WORKFLOW_USER",
                        _sCategory, 600);
                }
                if (nRetCode == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + " 844F232B-A491-47FF-99C7-C02FB4E921E6" + " - EXTERN_WORKFLOW_USER";
                    l1.FireStausMessage(sError, _sCategory + " EXTERN_WORKFLOW_USER", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        #endregion

        #region Alter Table WORKFLOW_POOL add HAS_EXTERNUSER

            /// <summary>
            /// Adds HAS_EXTERNUSER as int NOT NULL DEFAULT 0 to WFPOOL. The default lets the NOT
            /// NULL column be added to a table that already holds rows, and those rows get 0.
            /// </summary>
            [UpdateUID("6EE6BB39-1170-4F32-9714-955A74B7E18A")]
            private void AlterTable_WFPOOL_ADD_HAS_EXTERNUSER(CL1 l1)
            {
                int nRetCode = 0;

                if (l1.ConnectionContext.DbType == DBType.mssql)
                {
                    nRetCode = l1.RunCommandUD("alter table WFPOOL add HAS_EXTERNUSER int not null default 0",
                        "Alter Table WFPOOL", _sCategory, 600);
                }
                else if (l1.ConnectionContext.DbType == DBType.mysql)
                {
                    nRetCode = l1.RunCommandUD("alter table WFPOOL add column HAS_EXTERNUSER int not null default 0",
                        "Alter Table WFPOOL", _sCategory, 600);
                }
                // When DbType is neither mssql nor mysql, no statement runs and nRetCode keeps its
                // initial 0. This check then passes, so the step ends with no change and no error.
                if (nRetCode == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "6EE6BB39-1170-4F32-9714-955A74B7E18A" + " - WFPOOL ";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        #endregion

        #region Drop And Insert New View V_JOURNAL_BU_SPLIT
        /// <summary>
        /// Rebuilds V_JOURNAL_BU_SPLIT by dropping it and creating it again, because CREATE VIEW
        /// fails when a view of that name already exists.
        /// </summary>
        [UpdateUID("27FD71E7-ED97-4FE0-9FD3-852A7938B239")]
        private void DropAndInsertNewView_V_JOURNAL_BU_SPLIT(CL1 l1)
        {
            string strCreate = "";

            strCreate = "drop view V_JOURNAL_BU_SPLIT";
            // The drop's return value is ignored, so a database where the view does not exist yet
            // still reaches the CREATE.
            l1.RunCommandUD(strCreate, "DROP VIEW V_JOURNAL_BU_SPLIT", _sCategory, 600);

            // The view selects sbs.UKNR, SYS_STRING_01 to 10 and SYS_DATUM_01 to 05, so CREATE
            // fails unless AlterTables4UKNR_and_StaticAppendedFields has added those columns to
            // SYS_BU_SPLIT. The IS NOT NULL filters turn the LEFT JOINs into required matches on
            // SYS_MAPPEN, SYS_DMS_HEFT and SYS_BU_SPLIT. Splits are reached through sbm.HEFT_ID,
            // so a heft also needs a SYS_BU_MAIN row. Example: a heft with one SYS_BU_MAIN row and
            // three split rows yields three view rows, and a heft with no split rows yields none.
            strCreate = @"
CREATE VIEW V_JOURNAL_BU_SPLIT as 
SELECT SYS_STAPEL.ID AS STAPEL_ID, SYS_MAPPEN.ID AS MAPPEN_ID, SYS_MAPPEN.POS AS MAPPEN_POS,
SYS_DMS_HEFT.ID AS HEFT_ID, SYS_DMS_HEFT.POS AS HEFT_POS, sbs.BU_SPLIT_ID, sbs.SL_BU,
sbs.GKONTO, sbs.GKONTO_BEZ_, sbs.BUTEXT, sbs.KOST1, sbs.KOST_1_BEZ_, sbs.KOST2, sbs.KOST_2_BEZ_,
sbs.KOSTMENGE, sbs.BELEGFELD2,sbs.BRUTTO, sbs.NETTO, sbs.MWST, sbs.BUCHFLAG, sbs.SPLITNR, 
sbs.KST, sbs.KTR, sbs.UKNR,
sbs.SYS_STRING_01,  sbs.SYS_STRING_02,  sbs.SYS_STRING_03, sbs.SYS_STRING_04, sbs.SYS_STRING_05,
sbs.SYS_STRING_06,  sbs.SYS_STRING_07,  sbs.SYS_STRING_08,  sbs.SYS_STRING_09,  sbs.SYS_STRING_10,
sbs.SYS_DATUM_01, sbs.SYS_DATUM_02, sbs.SYS_DATUM_03, sbs.SYS_DATUM_04, sbs.SYS_DATUM_05

FROM SYS_STAPEL LEFT OUTER JOIN
 SYS_MAPPEN ON SYS_STAPEL.ID = SYS_MAPPEN.STAPEL_ID LEFT OUTER JOIN
 SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID LEFT OUTER JOIN
 SYS_BU_MAIN AS sbm ON SYS_DMS_HEFT.ID = sbm.HEFT_ID LEFT OUTER JOIN
 SYS_BU_SPLIT AS sbs ON sbm.HEFT_ID = sbs.HEFT_ID
WHERE (SYS_MAPPEN.ID IS NOT NULL) AND (SYS_DMS_HEFT.ID IS NOT NULL) AND (sbs.BU_SPLIT_ID IS NOT NULL)
";


            // Only the CREATE result is checked. After a successful drop, a failing CREATE leaves
            // the database with no V_JOURNAL_BU_SPLIT at all.
            if (l1.RunCommandUD(strCreate, "CREATE VIEW V_JOURNAL_BU_SPLIT", _sCategory, 600) == -1)
            {
                string sError = "Fehler beim Updatevorgang:" + "DropAndInsertNewView_V_JOURNAL_BU_SPLIT - 27FD71E7-ED97-4FE0-9FD3-852A7938B239";
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }
        #endregion

        #region Drop And Insert New View V_JOURNAL_BU_MAIN
        /// <summary>
        /// Rebuilds V_JOURNAL_BU_MAIN the same drop-then-create way, again ignoring whether the
        /// drop succeeded.
        /// </summary>
        [UpdateUID("2BE52254-5E2F-438F-9924-F2CCB35CCA03")]
        private void DropAndInsertNewView_V_JOURNAL_BU_MAIN(CL1 l1)
        {

            string strCreate = "";

            strCreate = "drop view V_JOURNAL_BU_MAIN";
            l1.RunCommandUD(strCreate, "DROP VIEW V_JOURNAL_BU_MAIN", _sCategory, 600);

            // SYS_BU_MAIN is joined without a null filter, so a heft with no SYS_BU_MAIN row still
            // appears once, with every sbm column NULL. Only matches on SYS_MAPPEN and
            // SYS_DMS_HEFT are required. The sbm UKNR, SYS_STRING and SYS_DATUM columns must
            // already exist on SYS_BU_MAIN.
            strCreate = @"
CREATE VIEW V_JOURNAL_BU_MAIN AS 
SELECT SYS_STAPEL.ID as STAPEL_ID,SYS_MAPPEN.ID as MAPPEN_ID ,SYS_MAPPEN.POS as MAPPEN_POS,
SYS_DMS_HEFT.ID as HEFT_ID,SYS_DMS_HEFT.POS as HEFT_POS ,SYS_DMS_HEFT.NAME as HEFT_NAME,
SYS_DMS_HEFT.STAT_ARC as HEFT_STAT_ARC,SYS_DMS_HEFT.STAT_EXP_FIBU as HEFT_STAT_EXP_FIBU,
SYS_DMS_HEFT.STAT_EXP_DMS as HEFT_STAT_EXP_DMS,SYS_DMS_HEFT.STAT_GESP as HEFT_STAT_GESP,
SYS_DMS_HEFT.READ_ONLY as HEFT_READ_ONLY,SYS_DMS_HEFT.SIGNAL_STATE as HEFT_SIGNAL_STATE,
sbm.BELEGDATUM ,sbm.BRUTTO,sbm.SH, sbm.WKZ, sbm.NETTO, sbm.BELEGFELD1, sbm.KONTO, 
sbm.KONTO_BEZ_, sbm.UST_ID, sbm.FAELLIGKEIT, sbm.SL_BU, sbm.GKONTO, sbm.GKONTO_BEZ_,
sbm.BUTEXT, sbm.KOST1, sbm.KOST_1_BEZ_, sbm.KOST2, sbm.KOST_2_BEZ_,sbm.KOSTMENGE, 
sbm.BELEGFELD2, sbm.MWST, sbm.BELEGART, sbm.SA, sbm.BKZ, sbm.EING_DATUM, sbm.MW1
,sbm.MWST_BETRAG_1, sbm.MW2, sbm.MWST_BETRAG_2, sbm.KST, sbm.KTR, sbm.ZKZ, sbm.N_T
,sbm.SK_PERCENT, sbm.SK_SKONTOABZUG, sbm.SK_T, sbm.RA, sbm.BLZ, sbm.BANKKONTO
,sbm.VERWENDUNGSZWECK, sbm.SK_FRIST, sbm.AUFTR_NR_, sbm.UKNR,
sbm.SYS_STRING_01,  sbm.SYS_STRING_02,  sbm.SYS_STRING_03, sbm.SYS_STRING_04, sbm.SYS_STRING_05,
sbm.SYS_STRING_06,  sbm.SYS_STRING_07,  sbm.SYS_STRING_08,  sbm.SYS_STRING_09,  sbm.SYS_STRING_10,
sbm.SYS_DATUM_01, sbm.SYS_DATUM_02, sbm.SYS_DATUM_03, sbm.SYS_DATUM_04, sbm.SYS_DATUM_05

FROM SYS_STAPEL left join SYS_MAPPEN on SYS_STAPEL.ID = SYS_MAPPEN.STAPEL_ID
    LEFT JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
    left join SYS_BU_MAIN sbm on SYS_DMS_HEFT.ID = sbm.HEFT_ID
WHERE  SYS_MAPPEN.ID is not null and SYS_DMS_HEFT.ID is not null
";

            // The second argument is only the label handed to RunCommandUD; the statement that
            // runs is strCreate.
            if (l1.RunCommandUD(strCreate, "CREATE VIEW V_JOURNAL_BU_MAINL", _sCategory, 600) == -1)
            {
                string sError = "Fehler beim Updatevorgang:" + "DropAndInsertNewView_V_JOURNAL_BU_MAIN - 2BE52254-5E2F-438F-9924-F2CCB35CCA03";
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }

        }
        #endregion

        #region Drop And Insert New View V_SYS_BU_MAIN_SUCHTAB
        /// <summary>
        /// Rebuilds V_SYS_BU_MAIN_SUCHTAB over SYS_SUCHTAB and SYS_BU_MAIN_ARC, dropping the old
        /// view first without checking the drop's result.
        /// </summary>
        [UpdateUID("3DEEFE0C-621B-4062-817C-CD5A29F10F01")]
        private void DropAndInsertNewView_V_SYS_BU_MAIN_SUCHTAB(CL1 l1)
        {
            string strCreate = "";

            strCreate = "drop view V_SYS_BU_MAIN_SUCHTAB";
            l1.RunCommandUD(strCreate, "DROP VIEW V_SYS_BU_MAIN_SUCHTAB", _sCategory, 600);

            // The INNER JOIN on sst.UID_THIS = sbma.HEFT_ID keeps only search rows that have an
            // archived SYS_BU_MAIN_ARC row, with one output row per matching archived row. The
            // selected UKNR, SYS_STRING and SYS_DATUM columns have to exist on SYS_BU_MAIN_ARC.
            strCreate = @"
CREATE VIEW V_SYS_BU_MAIN_SUCHTAB AS
SELECT     sst.UID_THIS, sst.ARO, sst.A_NAME, sst.A_DATUM, sst.A_ZEIT, 
                      sbma.WKZ, sbma.BRUTTO, sbma.NETTO, sbma.SH, 
                      sbma.BELEGFELD1, sbma.BELEGDATUM, sbma.KONTO, sbma.KONTO_BEZ_, sbma.UST_ID, 
                      sbma.FAELLIGKEIT, sbma.SL_BU, sbma.GKONTO, sbma.GKONTO_BEZ_, sbma.BUTEXT, 
                      sbma.KOST1, sbma.KOST_1_BEZ_, sbma.KOST2, sbma.KOST_2_BEZ_, sbma.KOSTMENGE, sbma.BELEGFELD2, 
                      sbma.MWST, sbma.BELEGART, sbma.SA, sbma.BKZ, 
                      sbma.EING_DATUM, sbma.MW1, sbma.MWST_BETRAG_1, sbma.MW2, 
                      sbma.MWST_BETRAG_2, sbma.KST, sbma.KTR, sbma.ZKZ, 
                      sbma.N_T, sbma.SK_PERCENT, sbma.SK_SKONTOABZUG, sbma.SK_T, 
                      sbma.RA, sbma.BLZ, sbma.BANKKONTO, sbma.VERWENDUNGSZWECK, 
                      sbma.SK_FRIST, sbma.AUFTR_NR_, sbma.UKNR, 
                      sbma.SYS_STRING_01,  sbma.SYS_STRING_02,  sbma.SYS_STRING_03, sbma.SYS_STRING_04, sbma.SYS_STRING_05,
                      sbma.SYS_STRING_06,  sbma.SYS_STRING_07,  sbma.SYS_STRING_08,  sbma.SYS_STRING_09,  sbma.SYS_STRING_10,
                      sbma.SYS_DATUM_01, sbma.SYS_DATUM_02, sbma.SYS_DATUM_03, sbma.SYS_DATUM_04, sbma.SYS_DATUM_05
                      
FROM         SYS_SUCHTAB sst INNER JOIN
                      SYS_BU_MAIN_ARC sbma ON sst.UID_THIS = sbma.HEFT_ID;";

            if (l1.RunCommandUD(strCreate, "CREATE VIEW V_SYS_BU_MAIN_SUCHTAB", _sCategory, 600) == -1)
            {
                string sError = "Fehler beim Updatevorgang:" + "DropAndInsertNewView_V_SYS_BU_MAIN_SUCHTAB - 3DEEFE0C-621B-4062-817C-CD5A29F10F01";
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }

        }
        #endregion

        #region Alter Table WF_SPLITS + 4 new Columns
        /// <summary>
        /// Adds UKNR, thirteen varchar(255) columns and five datetime columns to WF_SPLITS. Besides
        /// the ten SYS_STRING columns, the string list also holds GKONTO_BEZ_, KOST_1_BEZ_ and
        /// KOST_2_BEZ_.
        /// </summary>
        [UpdateUID("026504E8-0FA9-4633-818C-C0EAB78EAC17")]
        private void AlterTable_WF_SPLITS_4UKNR_and_StaticAppendedFields(CL1 l1)
        {
            try
            {
                string[] rgStrCols = { "GKONTO_BEZ_", "KOST_1_BEZ_", "KOST_2_BEZ_",
                    "SYS_STRING_01",  "SYS_STRING_02", "SYS_STRING_03", "SYS_STRING_04", "SYS_STRING_05",
                    "SYS_STRING_06", "SYS_STRING_07", "SYS_STRING_08", "SYS_STRING_09", "SYS_STRING_10"};

                string[] rgDateCols = { "SYS_DATUM_01", "SYS_DATUM_02", "SYS_DATUM_03", "SYS_DATUM_04", "SYS_DATUM_05" };

                if (l1.ConnectionContext.DbType == DBType.mssql)
                {
                    // UKNR is passed with -1, which the MySQL helper turns into NOT NULL DEFAULT
                    // '-1'. The SQL Server helpers get no connection argument.
                    AddIntColumnsToTableMsSql(l1, new string[] { "UKNR" }, "WF_SPLITS", -1);
                    AddVarchar255ColumnsToTableMsSql(l1, rgStrCols, "WF_SPLITS");
                    AddDateTimeColumnsToTableMsSql(l1, rgDateCols, "WF_SPLITS");
                }
                else if (l1.ConnectionContext.DbType == DBType.mysql)
                {
                    // For MySQL, one ODBC connection opened from UnidesConnectionString is shared
                    // by all three helpers. The using block closes it once all three return or one
                    // of them throws.
                    using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        con.Open();
                        AddIntColumnsToTableMySql(l1, new string[] { "UKNR" }, con, "WF_SPLITS", -1);
                        AddVarchar255ColumnsToTableMySql(l1, rgStrCols, con, "WF_SPLITS");
                        AddDateTimeColumnsToTableMySql(l1, rgDateCols, con, "WF_SPLITS");
                    }
                }
            }
            catch
            {
                // Any exception from the helpers, including the bare one thrown after a -1 ALTER,
                // is replaced by a message that carries only the GUID. The original exception's
                // message is not kept.
                string sError = "Fehler beim Updatevorgang:  026504E8-0FA9-4633-818C-C0EAB78EAC17 ";
                l1.FireStausMessage(sError, _sCategory + " AlterTable_WF_SPLITS_4UKNR_and_StaticAppendedFields", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }
        #endregion

        #region Alter SmartETK Table SYS_BU_MAIN_ARC SYS_BU_SPLIT_ARC SYS_BU_MAIN_ARC SYS_BU_SPLIT_ARC + 4 new Columns
        /// <summary>
        /// Applies the UKNR, SYS_STRING_01 to 10 and SYS_DATUM_01 to 05 additions to SYS_BU_MAIN,
        /// SYS_BU_SPLIT, SYS_BU_MAIN_ARC and SYS_BU_SPLIT_ARC, which is 16 columns per table. The
        /// journal and search views above select these columns, so they depend on this step.
        /// </summary>
        [UpdateUID("1132CAC2-781C-4FD9-9189-5ADF3ECDECED")]
        private void AlterTables4UKNR_and_StaticAppendedFields(CL1 l1)
        {
            try
            {
                string[] rgStrCols = {
                    "SYS_STRING_01",  "SYS_STRING_02", "SYS_STRING_03", "SYS_STRING_04", "SYS_STRING_05",
                    "SYS_STRING_06", "SYS_STRING_07", "SYS_STRING_08", "SYS_STRING_09", "SYS_STRING_10"};

                string[] rgDateCols = { "SYS_DATUM_01", "SYS_DATUM_02", "SYS_DATUM_03", "SYS_DATUM_04", "SYS_DATUM_05" };
                string[] tables = { "SYS_BU_MAIN", "SYS_BU_SPLIT", "SYS_BU_MAIN_ARC", "SYS_BU_SPLIT_ARC" };
                // Tables are handled in array order. If one table fails, the tables before it keep
                // their new columns and the ones after it are not touched.
                for (int i = 0; i < tables.Length; i++)
                {
                    if (l1.ConnectionContext.DbType == DBType.mssql)
                    {
                        AddIntColumnsToTableMsSql(l1, new string[] { "UKNR" }, tables[i], -1);
                        AddVarchar255ColumnsToTableMsSql(l1, rgStrCols, tables[i]);
                        AddDateTimeColumnsToTableMsSql(l1, rgDateCols, tables[i]);
                    }
                    else if (l1.ConnectionContext.DbType == DBType.mysql)
                    {
                        // Each table gets its own ODBC connection, opened and disposed within one
                        // loop pass, unlike the single shared connection in the WF_SPLITS step.
                        using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                        {
                            con.Open();
                            AddIntColumnsToTableMySql(l1, new string[] { "UKNR" }, con, tables[i], -1);
                            AddVarchar255ColumnsToTableMySql(l1, rgStrCols, con, tables[i]);
                            AddDateTimeColumnsToTableMySql(l1, rgDateCols, con, tables[i]);
                        }
                    }
                }
            }
            catch
            {
                string sError = "Fehler beim Updatevorgang:  1132CAC2-781C-4FD9-9189-5ADF3ECDECED ";
                l1.FireStausMessage(sError, _sCategory + " AlterTables4UKNR_and_StaticAppendedFields", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }
        #endregion

        #region AddCols
        /// <summary>
        /// Adds each named column as int(11) to sTableName on MySQL, unless INFORMATION_SCHEMA
        /// already lists it, so running the step again skips existing columns. The lookup uses the
        /// caller's open connection con, while the ALTER goes through l1.RunCommandUD. A -1 from
        /// the ALTER throws a bare Exception for the caller to catch, and columns added earlier in
        /// the array stay in place.
        /// </summary>
        private void AddIntColumnsToTableMySql(CL1 l1, string[] strColumArr, OdbcConnection con, string sTableName, int? iNulableDefaultValue)
        {
            // Each column gets its own lookup command, which is disposed before that column's
            // ALTER runs.
            for (int i = 0; i < strColumArr.Length; i++)
            {
                bool bFound = false;
                using (OdbcCommand command = new OdbcCommand("", con))
                {
                    // The lookup filters on table and column name within the current database
                    // only, so same-named tables in other databases on the server do not count.
                    command.CommandText = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS where TABLE_SCHEMA = DATABASE() and TABLE_NAME = ? and COLUMN_NAME = ?";
                    // ODBC binds '?' markers by position, so the parameter names are empty and the
                    // order of these two calls must match the query: table name first, then column
                    // name.
                    command.Parameters.AddWithValue("", sTableName);
                    command.Parameters.AddWithValue("", strColumArr[i]);
                    using (OdbcDataReader reader = command.ExecuteReader())
                    {
                        // A single returned row is enough to count the column as present; the
                        // row's contents are never read.
                        if (reader.Read())
                        {
                            bFound = true;
                        }
                        else
                        {
                            bFound = false;
                        }
                    }
                }

                if (!bFound)
                {
                    // With iNulableDefaultValue -1 and column UKNR on WF_SPLITS, the statement
                    // becomes "ALTER TABLE WF_SPLITS ADD COLUMN UKNR int(11) not null default
                    // '-1';". With null, the suffix is empty and the column is added as plain
                    // int(11), which MySQL lets hold NULL.
                    string strNull = iNulableDefaultValue != null ? String.Format("not null default '{0}'", iNulableDefaultValue.Value.ToString()) : "";
                    if (l1.RunCommandUD(String.Format("ALTER TABLE {0} ADD COLUMN {1} int(11) {2};", sTableName,
                        strColumArr[i], strNull), String.Format("Alter Table {0} add column {1}", sTableName, strColumArr[i]),
                        _sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
            }
        }
        #endregion
    }
}
