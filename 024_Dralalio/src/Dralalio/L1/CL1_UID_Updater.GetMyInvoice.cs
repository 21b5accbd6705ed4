/*
 * Adds or alters database tables and columns, one private method per step, each tagged with an
 * UpdateUID GUID and handed a CL1 that carries the connection context and runs statements. Each
 * step picks dialect-specific SQL from ConnectionContext.DbType (MSSQL or MYSQL) and runs it
 * through RunCommandUD, passing the shared _sCategory. A return of -1 counts as failure. On
 * failure the step reports it, writes an error log entry and throws. Steps with two statements run
 * the second only when the first did not return -1. One step reads and updates rows over its own
 * ODBC connection instead of RunCommandUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement.Logging;
using Dralalio.Context;
using System.Data.SqlClient;

using System.Data;
using System.Data.Odbc;
using System.Diagnostics.Eventing.Reader;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {

        #region UpdateTables

        /// <summary>
        /// Adds COMP_ID as a non-null int with default 0; because the column is NOT NULL with a
        /// default, both MSSQL and MySQL fill existing rows with 0 as part of the ALTER.
        /// </summary>
        [UpdateUID("09812BE3-6B79-43C5-881D-C5F1835B0685")]
        private void AlterTable_SYS_GETMYINVOICE_DOWNLOADED_ADD_COMP_ID(CL1 l1)
        {
            // iRes starts at 0, so for a DbType that is neither MSSQL nor MYSQL no statement runs,
            // the check below passes and the method returns without error.
            int iRes = 0;
            // The branches differ only in dialect: MSSQL uses ADD with plain int, MySQL uses ADD
            // COLUMN with int(11) and a trailing semicolon.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE SYS_GETMYINVOICE_DOWNLOADED ADD COMP_ID int not null DEFAULT 0  ", "Alter Table SYS_GETMYINVOICE_DOWNLOADED Add Column COMP_ID", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE SYS_GETMYINVOICE_DOWNLOADED ADD COLUMN COMP_ID int(11) not null DEFAULT 0;", "Alter Table SYS_GETMYINVOICE_DOWNLOADED Add Column COMP_ID", _sCategory);

            // Only -1 counts as failure; 0 or any other return lets the method finish normally.
            if (iRes == -1)
            {
                // The message carries the same GUID as the attribute above, so a log entry can be
                // matched to the step that failed.
                var msg = "Fehler beim Updatevorgang: 09812BE3-6B79-43C5-881D-C5F1835B0685 - Alter Table SYS_GETMYINVOICE_DOWNLOADED Add Column COMP_ID";
                // Failure is reported in a fixed order: status message through l1, then the error
                // log, then the exception that ends the method.
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }

        }

        /// <summary>
        /// Same pattern as the DOWNLOADED step, applied to SYS_GETMYINVOICE_UPLOADED; existing rows
        /// receive COMP_ID 0.
        /// </summary>
        [UpdateUID("F8567C5B-1E27-490F-8950-DEAED5A4F2E9")]
        private void AlterTable_SYS_GETMYINVOICE_UPLOADED_ADD_COMP_ID(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE SYS_GETMYINVOICE_UPLOADED ADD COMP_ID int not null DEFAULT 0  ", "Alter Table SYS_GETMYINVOICE_UPLOADED Add Column COMP_ID", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE SYS_GETMYINVOICE_UPLOADED ADD COLUMN COMP_ID int(11) not null DEFAULT 0;", "Alter Table SYS_GETMYINVOICE_UPLOADED Add Column COMP_ID", _sCategory);

            // A return of -1 from the single ALTER leads to the report-and-throw path below.
            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: F8567C5B-1E27-490F-8950-DEAED5A4F2E9 - Alter Table SYS_GETMYINVOICE_UPLOADED Add Column COMP_ID";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }

        }


        /// <summary>
        /// Adds IST_NUMBER to SYS_SUCHMASKE as a non-null int with default 0, so existing rows read
        /// 0 afterwards.
        /// </summary>
        [UpdateUID("919FC1CA-0A74-4DB1-890E-0403B92F2240")]
        private void Alter_Table_SYS_SUCHMASKE_Add_IST_NUMBER(CL1 l1)
        {

            //SYS_SUCHMASKE IST_NUMBER
            int iRes = 0;
            // string.Format with no arguments returns the text unchanged; the else branch below
            // covers every DbType other than MSSQL, not only MYSQL.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD(string.Format("ALTER TABLE SYS_SUCHMASKE ADD IST_NUMBER INT NOT NULL DEFAULT 0;"), "Alter IST_NUMBER", this._sCategory);
                 
            else
                iRes = l1.RunCommandUD(string.Format("ALTER TABLE SYS_SUCHMASKE ADD COLUMN IST_NUMBER INT(11) NOT NULL DEFAULT 0;"), "Alter Table IST_NUMBER", this._sCategory);

            // This failure path writes the log entry and throws but sends no status message
            // through l1.
            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 919FC1CA-0A74-4DB1-890E-0403B92F2240 :SYS_SUCHMASKE::IST_NUMBER";
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }

        }




        /// <summary>
        /// Creates SYS_GMI_MANDANT_COMPANIES from a stored script rather than inline SQL.
        /// </summary>
        [UpdateUID("D2D3A7D1-ADA3-4DF7-A184-00294F60EE47")]
        private void Create_SYS_GMI_MANDANT_COMPANIES(CL1 l1)
        {

            int iRes = 0;
            // The script text comes from the dialect's resource class under global::L1 and passes
            // through CL1.RemoveGoAndUseStatements before RunCommandUD executes it.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_GMI_MANDANT_COMPANIES), "Create Table SYS_GMI_MANDANT_COMPANIES", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_GMI_MANDANT_COMPANIES), "Create Table SYS_GMI_MANDANT_COMPANIES", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: D2D3A7D1-ADA3-4DF7-A184-00294F60EE47 - Create_SYS_GMI_MANDANT_COMPANIES";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }

        }

        /// <summary>
        /// Creates the downloaded-invoice table from the dialect's stored script; the resource name
        /// is spelled MYIVOICE while the log text says MYINVOICE.
        /// </summary>
        [UpdateUID("96E139A5-7E00-453D-9119-6B4D33A02B6B")]
        private void Create_SYS_GET_MYINVOICE_DOWNLOADED(CL1 l1)
        {
            int iRes = 0;
            // MSSQL and MYSQL each use their own script; other DbType values run nothing and leave
            // iRes at 0.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_GETMYIVOICE_DOWNLOADED), "Create Table SYS_GET_MYINVOICE_DOWNLOADED", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_GETMYIVOICE_DOWNLOADED), "Create Table SYS_GET_MYINVOICE_DOWNLOADED", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 96E139A5-7E00-453D-9119-6B4D33A02B6B - Create_SYS_GET_MYINVOICE_DOWNLOADED";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }


        /// <summary>
        /// Creates the uploaded-invoice table the same way as the downloaded one, from its own pair
        /// of stored scripts.
        /// </summary>
        [UpdateUID("5617F53A-EE41-4159-83A8-AF951D1BFEB0")]
        private void Create_SYS_GET_MYINVOICE_UPLOADED(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_GETMYIVOICE_UPLOADED), "Create Table SYS_GET_MYINVOICE_UPLOADED", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_GETMYIVOICE_UPLOADED), "Create Table SYS_GET_MYINVOICE_UPLOADED", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 5617F53A-EE41-4159-83A8-AF951D1BFEB0 - Create_SYS_GET_MYINVOICE_UPLOADED";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }



        /// <summary>
        /// Adds GMI_UID to SYS_DMS_HEFT as a non-null int defaulting to 0, so every existing row
        /// reads 0.
        /// </summary>
        [UpdateUID("20F6A71E-4802-4058-B491-EF6DA9400249")]
        private void AlterTable_SYS_DMS_HEFT_Add_GMI_UID(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE SYS_DMS_HEFT ADD GMI_UID int not null DEFAULT 0  ", "Alter Table SYS_DMS_HEFT Add Column GMI_UID", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE SYS_DMS_HEFT ADD COLUMN GMI_UID int(11) not null DEFAULT 0;", "Alter Table SYS_DMS_HEFT Add Column GMI_UID", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 20F6A71E-4802-4058-B491-EF6DA9400249 - Alter Table SYS_DMS_HEFT Add Column GMI_UID";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }


        /// <summary>
        /// Changes GMI_API_KEY on MANDANTEN to VARCHAR(255); the column must already exist, as
        /// added with length 64 by AlterTable_MANDANTEN_Add_GMI_API_KEY.
        /// </summary>
        [UpdateUID("F2402474-32B0-4350-95E3-C6067C13169A")]
        private void AlterTable_MANDANTEN_Change_GMI_API_KEY(CL1 l1)
        {
            int iRes = 0;
            // MSSQL redefines the column with ALTER COLUMN; MySQL's CHANGE names the column twice,
            // old name then new name, here identical.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD("ALTER TABLE MANDANTEN ALTER COLUMN GMI_API_KEY VARCHAR (255);", "Alter Table MANDANTEN Change Column GMI_API_KEY", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE MANDANTEN CHANGE GMI_API_KEY GMI_API_KEY VARCHAR (255);;", "Alter Table MANDANTEN Change Column GMI_API_KEY", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: F2402474-32B0-4350-95E3-C6067C13169A - Alter Table MANDANTEN Change Column GMI_API_KEY";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }




        /// <summary>
        /// Adds GMI_API_KEY to MANDANTEN as a nullable VARCHAR(64) with default ''.
        /// </summary>
        [UpdateUID("B80407CB-112C-47CF-8C6B-095A8E06BD7F")]
        private void AlterTable_MANDANTEN_Add_GMI_API_KEY(CL1 l1)
        {
            int iRes = 0;
            // On MSSQL a default on a new nullable column applies only to rows inserted later, so
            // existing rows would hold NULL without the update below.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD("ALTER TABLE MANDANTEN ADD GMI_API_KEY VARCHAR(64) DEFAULT ''", "Alter Table MANDANTEN Add Column GMI_API_KEY", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE MANDANTEN ADD COLUMN GMI_API_KEY VARCHAR(64) DEFAULT '';", "Alter Table MANDANTEN Add Column GMI_API_KEY", _sCategory);

            // The update runs only when the ALTER did not return -1, and its result overwrites
            // iRes, so a failure in either statement reaches the throw.
            if (iRes != -1)
            {
                // Sets GMI_API_KEY to '' on every MANDANTEN row, so no existing row keeps NULL.
                iRes = l1.RunCommandUD("update MANDANTEN set GMI_API_KEY=''", "Alter Table MANDANTEN  set GMI_API_KEY=''", _sCategory);
            }

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: B80407CB-112C-47CF-8C6B-095A8E06BD7F - Alter Table MANDANTEN Add Column GMI_API_KEY";
                l1.FireStausMessage(msg, _sCategory,false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }



        /// <summary>
        /// Adds GMI_WORKFLOW to MANDANTEN as a nullable VARCHAR(255) with default '', then blanks
        /// it on every row exactly as the GMI_API_KEY step does.
        /// </summary>
        [UpdateUID("BA7CEAD9-EC93-4158-8C56-A9F5580B0C2E")]
        private void AlterTable_MANDANTEN_Add_GMI_WORKFLOW(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE MANDANTEN ADD GMI_WORKFLOW VARCHAR(255) DEFAULT ''", "Alter Table MANDANTEN Add Column GMI_WORKFLOW", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE MANDANTEN ADD COLUMN GMI_WORKFLOW VARCHAR(255) DEFAULT '';", "Alter Table MANDANTEN Add Column GMI_WORKFLOW", _sCategory);

            if (iRes != -1)
            {
                // Runs only after a successful ALTER; a -1 here also triggers the throw below.
                iRes = l1.RunCommandUD("update MANDANTEN set GMI_WORKFLOW=''", "Alter Table MANDANTEN  set GMI_WORKFLOW=''", _sCategory);
            }

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: BA7CEAD9-EC93-4158-8C56-A9F5580B0C2E - Alter Table MANDANTEN Add Column GMI_WORKFLOW";
                l1.FireStausMessage(msg, _sCategory,false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }



        /// <summary>
        /// Adds GMI_API_KEY to BENUTZER as a nullable VARCHAR(64) with default ''. No follow-up
        /// update runs, so on MSSQL existing rows keep NULL.
        /// </summary>
        [UpdateUID("AE1783D7-03AB-4FC1-BD83-772AA4A7CD0B")]
        private void AlterTable_BENUTZER_Add_GMI_API_KEY(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD("ALTER TABLE BENUTZER ADD GMI_API_KEY VARCHAR(64) DEFAULT ''", "Alter Table BENUTZER Add Column GMI_API_KEY", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE BENUTZER ADD COLUMN GMI_API_KEY VARCHAR(64) DEFAULT '';", "Alter Table BENUTZER Add Column GMI_API_KEY", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: AE1783D7-03AB-4FC1-BD83-772AA4A7CD0B - Alter Table BENUTZER Add Column GMI_API_KEY";
                l1.FireStausMessage(msg, _sCategory,false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }







        #region v5 Commits 15.12.2023


        /// <summary>
        /// Replaces the primary key of SYS_SAMMEL_EMAIL with the composite key (WF_INSTANCEID, AN,
        /// ERSTELLT).
        /// </summary>
        [UpdateUID("536CBF53-F8E8-4C30-9493-5DEE61896FDA")]
        private void AlterTable_SYS_SAMMELMAIL_UpdatePK(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // MSSQL reuses the constraint name PK_SYS_SAMMEL_EMAIL, so the old constraint must
                // be dropped before the new one can be added.
                iRes = l1.RunCommandUD("ALTER TABLE SYS_SAMMEL_EMAIL DROP CONSTRAINT PK_SYS_SAMMEL_EMAIL", "Alter Table SYS_SAMMEL_EMAIL drop PK", _sCategory);

                // The add runs only when the drop did not return -1; if the add fails, the drop
                // has already run.
                if (iRes != -1)
                    iRes = l1.RunCommandUD("ALTER TABLE SYS_SAMMEL_EMAIL ADD CONSTRAINT PK_SYS_SAMMEL_EMAIL PRIMARY KEY NONCLUSTERED (WF_INSTANCEID, AN, ERSTELLT);", "Alter Table SYS_SAMMEL_EMAIL add PK", _sCategory);

            }

            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"ALTER TABLE SYS_SAMMEL_EMAIL DROP PRIMARY KEY, ADD PRIMARY KEY(WF_INSTANCEID, AN, ERSTELLT); ", "Alter Table SYS_SAMMEL_EMAIL change PK", _sCategory);

            // On MySQL the drop and add happen in one ALTER, so iRes there reflects both parts at
            // once.
            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 536CBF53-F8E8-4C30-9493-5DEE61896FDA - Alter Table SYS_SAMMEL_EMAIL change PK";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }


        /// <summary>
        /// Adds the nullable int IS_ESCALATION_MAIL to SYS_SAMMEL_EMAIL and then sets it to 0 on
        /// all rows, so existing rows read 0 rather than NULL.
        /// </summary>
        [UpdateUID("4E11165B-D19C-4E96-BD70-11F3FC5445EB")]
        private void AlterTable_SYS_SAMMELMAIL_AddColumn_IS_ESCALATION_MAIL(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iRes = l1.RunCommandUD("alter table SYS_SAMMEL_EMAIL add IS_ESCALATION_MAIL int default 0", "Alter Table SYS_SAMMEL_EMAIL add IS_ESCALATION_MAIL", _sCategory);

                // Chained update for MSSQL; its -1 also leads to the throw.
                if (iRes != -1)
                    iRes = l1.RunCommandUD("update SYS_SAMMEL_EMAIL set IS_ESCALATION_MAIL=0", "Alter Table SYS_SAMMEL_EMAIL add IS_ESCALATION_MAIL", _sCategory);

            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                iRes = l1.RunCommandUD($"alter table SYS_SAMMEL_EMAIL add column IS_ESCALATION_MAIL int(11) default 0;", "Alter Table SYS_SAMMEL_EMAIL add IS_ESCALATION_MAIL", _sCategory);

                // MySQL gets the same follow-up update; it runs only when the ALTER did not fail.
                if (iRes != -1)
                    iRes = l1.RunCommandUD("update SYS_SAMMEL_EMAIL set IS_ESCALATION_MAIL=0", "Alter Table SYS_SAMMEL_EMAIL add IS_ESCALATION_MAIL", _sCategory);
            }

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 4E11165B-D19C-4E96-BD70-11F3FC5445EB - Alter Table SYS_SAMMEL_EMAIL AddColumn IS_ESCALATION_MAIL";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }



        /// <summary>
        /// Adds the nullable int EXECUTE_AS_SAMMELMAIL to WFNOTIFY_ESCALATION with default 0.
        /// </summary>
        [UpdateUID("21781B98-55C4-4325-8095-C4D6FB2305B9")]
        private void AlterTable_WFNOTIFY_ESCALATION_AddColumn_EXECUTE_AS_SAMMELMAIL(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iRes = l1.RunCommandUD($"alter table WFNOTIFY_ESCALATION add EXECUTE_AS_SAMMELMAIL int default 0", "Alter Table WFNOTIFY_ESCALATION add EXECUTE_AS_SAMMELMAIL", _sCategory);

                // Only the MSSQL branch follows with an update setting existing rows to 0; the
                // MySQL branch runs the ALTER alone.
                if (iRes != -1)
                    iRes = l1.RunCommandUD("update WFNOTIFY_ESCALATION set EXECUTE_AS_SAMMELMAIL=0", "Alter Table WFNOTIFY_ESCALATION add EXECUTE_AS_SAMMELMAIL", _sCategory);

            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"alter table WFNOTIFY_ESCALATION add column EXECUTE_AS_SAMMELMAIL int(11) default 0;", "Alter Table WFNOTIFY_ESCALATION add EXECUTE_AS_SAMMELMAIL", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 21781B98-55C4-4325-8095-C4D6FB2305B9 - Alter Table WFNOTIFY_ESCALATION AddColumn EXECUTE_AS_SAMMELMAIL";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }



        /// <summary>
        /// Adds the nullable int TRYCOUNT to SYS_DMS_JOBS with default 0.
        /// </summary>
        [UpdateUID("1FC40D01-FD8C-4FC3-984C-6ED8881A1EDD")]
        private void AlterTable_SYS_DMS_JOBS_AddTryCount(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iRes = l1.RunCommandUD($"alter table SYS_DMS_JOBS add TRYCOUNT int default 0", "Alter Table SYS_DMS_JOBS add TRYCOUNT", _sCategory);

                // The return of this update is not assigned to iRes, so only the ALTER's result
                // decides whether the method throws.
                if (iRes != -1)
                    l1.RunCommandUD("update SYS_DMS_JOBS set TRYCOUNT=0", "update TRYCOUNT", _sCategory);

            }

            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"alter table SYS_DMS_JOBS add column TRYCOUNT int default 0;", "Alter Table SYS_DMS_JOBS add TRYCOUNT", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 1FC40D01-FD8C-4FC3-984C-6ED8881A1EDD - Alter Table SYS_DMS_JOBS add TRYCOUNT";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }


        /// <summary>
        /// Adds a nullable datetime TRYCOUNT_TIMESTAMP with no default; existing rows hold NULL.
        /// </summary>
        [UpdateUID("4BFABF57-D8A4-4537-9023-B78F5DFAF23B")]
        private void AlterTable_SYS_DMS_JOBS_AddTryCountTimeStamp(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD($"alter table SYS_DMS_JOBS add TRYCOUNT_TIMESTAMP datetime", "Alter Table SYS_DMS_JOBS add TRYCOUNT_TIMESTAMP", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"alter table SYS_DMS_JOBS add column TRYCOUNT_TIMESTAMP datetime;", "Alter Table SYS_DMS_JOBS add TRYCOUNT_TIMESTAMP", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 4BFABF57-D8A4-4537-9023-B78F5DFAF23B - Alter Table SYS_DMS_JOBS add TRYCOUNT_TIMESTAMP";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }




        #endregion v 5.0.3




        /// <summary>
        /// Copies each client's alternative number from SYS_MAND_PREF into
        /// MANDANTEN.DATEV_UO_INTERN_MANDNR, using its own ODBC connection instead of RunCommandUD.
        /// </summary>
        [UpdateUID("1CFBE43D-4A13-4D14-8417-4FDD70F17E8C")]
        private void UpdateTable_MANDANTEN_Column_DATEV_UO_INTERN_MANDNR(CL1 l1)
        {
            int iRes = 0;

            // Rows with a NULL WERT or WERT '-1' are excluded in SQL, so only set values are read.
            string sSelect = "select MANDANT, KANZLEI, WERT from SYS_MAND_PREF where SCHLUESSEL = 'DTV_UO_Alternative_MandNumber' and WERT is not null and WERT <> '-1' ";

            // Any exception from opening, reading or updating is caught below and turned into iRes
            // = -1. No transaction is opened, so updates already run before an exception remain.
            try
            {
                using (var con = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
                {
                    con.Open();
                    // Rows are buffered as [MANDANT, KANZLEI, WERT] so the reader can be closed
                    // before the same command is reused for updates.
                    List<int[]> MandantenList = new List<int[]>();
                    using (var cmd = new OdbcCommand(sSelect, con))
                    {
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A row is kept only if all three fields parse as int; for example
                                // MANDANT "12", KANZLEI "3", WERT "abc" is skipped silently.
                                int[] iArr = new int[3];
                                if (int.TryParse(reader["MANDANT"].ToString(), out int mandant))
                                {
                                    iArr[0] = mandant;
                                    if (int.TryParse(reader["KANZLEI"].ToString(), out int kanzlei))
                                    {
                                        iArr[1] = kanzlei;
                                        if (int.TryParse(reader["WERT"].ToString(), out int datevMandNr))
                                        {
                                            iArr[2] = datevMandNr;
                                            MandantenList.Add(iArr);
                                        }
                                    }
                                }

                            }
                        }

                        // Runs after the reader's using block has disposed it; with no buffered
                        // rows nothing is updated and the method succeeds.
                        if (MandantenList.Count > 0)
                        {
                            foreach (int[] item in MandantenList)
                            {
                                // The values are parsed ints, so the text holds only numbers; e.g.
                                // [12, 3, 4711] gives set DATEV_UO_INTERN_MANDNR = 4711 where
                                // MANDANTENNR = 12 and KANZLEI = 3 and FIBU = 0.
                                cmd.CommandText = $"update MANDANTEN set DATEV_UO_INTERN_MANDNR = {item[2]} where MANDANTENNR = {item[0]} and KANZLEI = {item[1]} and FIBU = 0";
                                cmd.ExecuteNonQuery();
                            }
                        }


                    }
                }

            }
            catch (Exception)
            {
                // The caught exception itself is discarded; only the fixed message below is logged
                // and thrown.
                iRes = -1;
            }

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 3BFAABEF-AEAD-4A15-995E-E1131CB2283C - Update Table MANDANTEN Column DATEV_UO_INTERN_MANDNR";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }


        /// <summary>
        /// Adds the nullable int DATEV_UO_INTERN_MANDNR to MANDANTEN with default 0; the copy step
        /// above writes into this column, so the column must exist first.
        /// </summary>
        [UpdateUID("B2169972-39FB-424A-BE08-A485E7D925F6")]
        private void AlterTable_MANDANTEN_Add_DATEV_UO_INTERN_MANDNR(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD("alter table MANDANTEN add DATEV_UO_INTERN_MANDNR int default 0", "Alter Table MANDANTEN add DATEV_UO_INTERN_MANDNR", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"alter table MANDANTEN add column DATEV_UO_INTERN_MANDNR int default 0;", "Alter Table MANDANTEN add DATEV_UO_INTERN_MANDNR", _sCategory);


            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 38503415-6443-4CE7-97C7-D9EA9411AD2A - Alter Table MANDANTEN_Add_DATEV_UO_INTERN_MANDNR";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }


        #region gcCmd Neu

        /// <summary>
        /// Archives chain-document rows, then deletes chain rows whose predecessor has no
        /// SYS_DMS_HEFT entry.
        /// </summary>
        [UpdateUID("3BFAABEF-AEAD-4A15-995E-E1131CB2283C")]
        private void UpdateTable_SYS_CHAIN_DOCUMENTS_ARC(CL1 l1)
        {
            // Copies every SYS_CHAIN_DOCUMENTS row whose PREDECESSOR matches a
            // SYS_SUCHTAB.UID_THIS into SYS_CHAIN_DOCUMENTS_ARC; despite the name, it is used for
            // MySQL too.
            string sMssqlInsert = "insert into SYS_CHAIN_DOCUMENTS_ARC (PREDECESSOR, SUCCESSOR, ERSTELLT, ERSTELLER)" +
                "\r\nselect scd.PREDECESSOR, scd.SUCCESSOR, scd.ERSTELLT, scd.ERSTELLER from SYS_CHAIN_DOCUMENTS scd inner join " +
                "SYS_SUCHTAB sst on (scd.PREDECESSOR = sst.UID_THIS)";

            // The left join with ID IS NULL selects predecessors with no SYS_DMS_HEFT row;
            // wrapping that select in the derived table c lets MySQL accept a subquery on the
            // table being deleted from.
            string sMssqlDelete = "delete from SYS_CHAIN_DOCUMENTS where PREDECESSOR in " +
                "\r\n(SELECT *  FROM  (select distinct PREDECESSOR from SYS_CHAIN_DOCUMENTS left join SYS_DMS_HEFT " +
                "\r\non SYS_DMS_HEFT.ID = SYS_CHAIN_DOCUMENTS.PREDECESSOR where SYS_DMS_HEFT.ID is NULL) AS c)";

            int iRes = 0;
            // Both dialects share the same SQL; any other DbType runs nothing and leaves iRes at
            // 0.
            if (l1.ConnectionContext.DbType == DBType.MSSQL || l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                iRes = l1.RunCommandUD(sMssqlInsert, "insert into SYS_CHAIN_DOCUMENTS_ARC", _sCategory);
                // The delete runs only after the insert did not return -1, so rows are copied to
                // the archive before any are removed.
                if (iRes != -1)
                    iRes = l1.RunCommandUD(sMssqlDelete, "delete from SYS_CHAIN_DOCUMENTS", _sCategory);
            }

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 3BFAABEF-AEAD-4A15-995E-E1131CB2283C - Update Table SYS_CHAIN_DOCUMENTS_ARC";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }



        /// <summary>
        /// Creates SYS_CHAIN_DOCUMENTS_ARC from the dialect's stored script; the archiving step
        /// inserts into this table and needs it to exist.
        /// </summary>
        [UpdateUID("D3D9185B-5F09-4243-9DF3-A9B282F33F63")]
        private void CreateTable_SYS_CHAIN_DOCUMENTS_ARC(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_CHAIN_DOCUMENTS_ARC), "Create Table SYS_CHAIN_DOCUMENTS_ARC", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_CHAIN_DOCUMENTS_ARC), "Create Table SYS_CHAIN_DOCUMENTS_ARC", _sCategory);

            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: D3D9185B-5F09-4243-9DF3-A9B282F33F63 - Create Table SYS_CHAIN_DOCUMENTS_ARC";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }


        /// <summary>
        /// Adds the nullable int IS_NOTIFICATION_MAIL to SYS_SAMMEL_EMAIL with default 0. No
        /// follow-up update runs, so on MSSQL existing rows hold NULL.
        /// </summary>
        [UpdateUID("38503415-6443-4CE7-97C7-D9EA9411AD2A")]
        private void AlterTable_SYS_SAMMEL_EMAIL_Add_IS_NOTIFICATION_MAIL(CL1 l1)
        {
            int iRes = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
                iRes = l1.RunCommandUD("alter table SYS_SAMMEL_EMAIL add IS_NOTIFICATION_MAIL int default 0", "Alter Table SYS_SAMMEL_EMAIL add IS_NOTIFICATION_MAIL", _sCategory);
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                iRes = l1.RunCommandUD($"alter table SYS_SAMMEL_EMAIL add column IS_NOTIFICATION_MAIL int default 0;", "Alter Table SYS_SAMMEL_EMAIL add IS_NOTIFICATION_MAIL", _sCategory);


            if (iRes == -1)
            {
                var msg = "Fehler beim Updatevorgang: 38503415-6443-4CE7-97C7-D9EA9411AD2A - Alter Table SYS_SAMMEL_EMAIL add IS_NOTIFICATION_MAIL";
                l1.FireStausMessage(msg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, msg);
                throw new Exception(msg);
            }
        }


        #endregion gcCmd Neu


        #endregion
    }
}
