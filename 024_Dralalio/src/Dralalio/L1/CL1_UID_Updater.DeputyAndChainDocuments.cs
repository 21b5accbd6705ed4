/*
 * Schema and data migration steps, each tagged with an UpdateUID attribute, that add tables and
 * columns, set initial column values, seed SYSPARA_ rows, run embedded SQL scripts and encrypt
 * workflow definition files for the database and data folder described by l1.ConnectionContext.
 * Most steps branch on ConnectionContext.DbType to send MSSQL or MySQL dialect through
 * l1.RunCommandUD and treat a return of -1 as failure. On failure they report the message through
 * FireStausMessage, write an error log entry and throw, so the caller sees an exception. The
 * _sCategory field is the only shared state; it is passed to every RunCommandUD and status call.
 * Several GRUPPE value updates filter on GROUPTYPE, which one step re-adds and another drops, so
 * the order the steps run in decides which of those updates can match rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Data.Odbc;
using System.Data;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Creates WFESCALATIONS for MySQL only; for any other DbType the method does nothing and
        /// returns without error. The DDL is passed through RemoveGoAndUseStatements before it is
        /// executed.
        /// </summary>
        [UpdateUID("504775FC-5261-4C29-92B6-F881162EB335")]
        private void CreateWFEscalationsMYSQL(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                // The MySQL table already contains EXECUTE_ON_STATE_FINISHED, which is why the
                // later step that adds that column does nothing for MySQL.
                var result = l1.RunCommandUD(CL1.RemoveGoAndUseStatements("CREATE TABLE WFESCALATIONS(\r\n\r\n    ID nvarchar(64) NOT NULL PRIMARY KEY,\r\n    ESCALATIONTYP int NOT NULL,\r\n    DESCRIPTION nvarchar(255) NOT NULL,\r\n    INCLUDE_POSTBACKWF int NULL,\r\n    EXECUTE_ON_STATE_FINISHED int NULL\r\n )"),
                                "Create Table WFEscalations ", _sCategory);
                
                // A result of -1 from RunCommandUD is the failure signal here and in every step
                // below that checks a result.
                if (result == -1)
                {
                    string Message = "Fehler beim Updatevorgang: 504775FC-5261-4C29-92B6-F881162EB335";
                    l1.FireStausMessage(Message, _sCategory, false);
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                    // Throwing after the status message and the log entry is what lets the caller
                    // see that this update failed.
                    throw new Exception(Message);
                }
            }
        }

        /// <summary>
        /// Adds CAN_WORK_AS_DEPUTY to BENUTZER, default 1, and then sets every existing row to 1.
        /// </summary>
        [UpdateUID("96B8FDCE-DADD-4EEC-8826-5A43D8C6CAB8")]
        private void AlterTable_Benutzer_Add_CAN_WORK_AS_DEPUTY(CL1 l1)
        {
            // Starting at 0 means a DbType that is neither MSSQL nor MySQL skips the ALTER and
            // counts as success.
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("alter table BENUTZER add CAN_WORK_AS_DEPUTY int default 1", "Alter Table BENUTZER add CAN_WORK_AS_DEPUTY", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("alter table BENUTZER add column CAN_WORK_AS_DEPUTY int(11) default 1;", "Alter Table BENUTZER add CAN_WORK_AS_DEPUTY", _sCategory);
            }

            // Runs whatever the ALTER returned, and its own result is ignored. On MSSQL, adding a
            // nullable column with a default leaves existing rows NULL unless WITH VALUES is
            // given, so this statement fills them explicitly.
            l1.RunCommandUD("update BENUTZER set CAN_WORK_AS_DEPUTY= 1", "Alter Table BENUTZER update CAN_WORK_AS_DEPUTY", _sCategory);
            // Only the ALTER's result decides failure; a failing backfill alone never throws.
            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 96B8FDCE-DADD-4EEC-8826-5A43D8C6CAB8 - Alter Table BENUTZER add CAN_WORK_AS_DEPUTY";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }


        /// <summary>
        /// Adds CAN_WORK_AS_DEPUTY to GRUPPE and derives its value from GROUPTYPE instead of
        /// setting every row to the same value.
        /// </summary>
        [UpdateUID("4DC12B3A-FAF9-459E-B093-054F72AAC548")]
        private void AlterTable_Gruppe_Add_CAN_WORK_AS_DEPUTY(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("alter table GRUPPE add CAN_WORK_AS_DEPUTY int default 1", "Alter Table BENUTZER add CAN_WORK_AS_DEPUTY", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("alter table GRUPPE add column CAN_WORK_AS_DEPUTY int(11) default 1;", "Alter Table GRUPPE add CAN_WORK_AS_DEPUTY", _sCategory);
            }

            // GROUPTYPE 1 rows get 1 and GROUPTYPE 2 rows get 0. Rows with any other GROUPTYPE, or
            // NULL, keep what the ALTER left them.
            l1.RunCommandUD("update GRUPPE set CAN_WORK_AS_DEPUTY= 1 where GROUPTYPE=1", "Alter Table GRUPPE update CAN_WORK_AS_DEPUTY", _sCategory);
            // Neither backfill result is checked, so a missing GROUPTYPE column does not make this
            // step fail.
            l1.RunCommandUD("update GRUPPE set CAN_WORK_AS_DEPUTY= 0 where GROUPTYPE=2", "Alter Table GRUPPE update CAN_WORK_AS_DEPUTY", _sCategory);
            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 4DC12B3A-FAF9-459E-B093-054F72AAC548 - Alter Table GRUPPE add CAN_WORK_AS_DEPUTY";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Adds GROUPTYPE back to GRUPPE and classifies the groups. The ALTER result is not
        /// captured; only the final UPDATE decides failure.
        /// </summary>
        [UpdateUID("34D9F7FC-5FA2-4E44-A3F9-BDEA6F27CAD8")]
        private void AlterTable_GRUPPE_ReAddGROUPTYPE(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                l1.RunCommandUD("ALTER TABLE GRUPPE add GROUPTYPE int default 1;", "Alter Table GRUPPE add GROUPTYPE", _sCategory);
                
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                l1.RunCommandUD("ALTER TABLE GRUPPE add Column GROUPTYPE int(11) default 1;", "Alter Table GRUPPE add GROUPTYPE", _sCategory);
            }

            // Sets every group to 1 first. This must come before the next statement, or the
            // blanket update would overwrite the 2s it sets.
            l1.RunCommandUD("UPDATE GRUPPE set GROUPTYPE=1;", "Alter Table GRUPPE add GROUPTYPE", _sCategory);
            // Marks three groups by exact name as type 2. For example, a group named 'Archivierte
            // Jobs' ends at 2, while 'Auto_Anlage' stays at 1.
            var result = l1.RunCommandUD("UPDATE GRUPPE set GROUPTYPE=2 where NAME='Original-Leser' OR NAME='Archivierte Jobs' OR NAME='WF-Archivrecherche';", "Alter Table GRUPPE add GROUPTYPE", _sCategory);
            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 34D9F7FC-5FA2-4E44-A3F9-BDEA6F27CAD8 - GROUPTYPE";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Drops GROUPTYPE from GRUPPE with the same statement for both dialects. Any later
        /// statement that names GROUPTYPE then needs the re-add step to have run after this one.
        /// </summary>
        [UpdateUID("E1A4F293-5A4E-4A76-AB2F-78142B4E315A")]
        private void AlterTable_GRUPPE_DropColumn_GROUPTYPE(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("ALTER TABLE GRUPPE drop Column GROUPTYPE;", "Alter Table GRUPPE add GROUPTYPE", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("ALTER TABLE GRUPPE drop Column GROUPTYPE;", "Alter Table GRUPPE add GROUPTYPE", _sCategory);
            }

            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: E1A4F293-5A4E-4A76-AB2F-78142B4E315A - Alter Table Gruppe drop GROUPTYPE";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Adds CAN_RECEIVE_REDIRECT to BENUTZER, default 1, with the same shape as the deputy
        /// step: an unchecked backfill to 1 for all rows, and failure decided by the ALTER alone.
        /// </summary>
        [UpdateUID("6F9B65DB-BB94-4346-A6DB-D4B15D033DA7")]
        private void AlterTable_BENUTZER_AddColumn_CAN_RECEIVE_REDIRECT(CL1 l1)
        {
            
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("alter table BENUTZER add CAN_RECEIVE_REDIRECT int default 1", "Alter Table BENUTZER add CAN_RECEIVE_REDIRECT", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("alter table BENUTZER add column CAN_RECEIVE_REDIRECT int(11) default 1;", "Alter Table BENUTZER add CAN_RECEIVE_REDIRECT", _sCategory);
            }

            // Explicit backfill, because on MSSQL the new nullable column would otherwise be NULL
            // on existing rows.
            l1.RunCommandUD("update BENUTZER set CAN_RECEIVE_REDIRECT=1", "Alter Table BENUTZER update CAN_RECEIVE_REDIRECT", _sCategory);
            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 6F9B65DB-BB94-4346-A6DB-D4B15D033DA7 - Alter Table BENUTZER add CAN_RECEIVE_REDIRECT";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Adds CAN_RECEIVE_REDIRECT to GRUPPE and sets it from GROUPTYPE and the group name
        /// through three ordered updates.
        /// </summary>
        [UpdateUID("CE5BA09F-FF50-47D8-9CAF-60934D840008")]
        private void AlterTable_Gruppe_Add_CAN_RECEIVE_REDIRECT(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("alter table GRUPPE add CAN_RECEIVE_REDIRECT int default 1", "Alter Table BENUTZER add CAN_RECEIVE_REDIRECT", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("alter table GRUPPE add column CAN_RECEIVE_REDIRECT int(11) default 1;", "Alter Table GRUPPE add CAN_RECEIVE_REDIRECT", _sCategory);
            }

            // Type 2 groups get 0 first. The next statement can still raise 'Auto_Anlage' to 1,
            // because its name clause has no GROUPTYPE condition.
            l1.RunCommandUD("update GRUPPE set CAN_RECEIVE_REDIRECT= 0 where GROUPTYPE=2", "Alter Table GRUPPE update CAN_RECEIVE_REDIRECT", _sCategory);
            // In LIKE, '_' matches any single character, so 'Auto_%' matches any name that starts
            // with 'Auto' followed by at least one more character. A plain group such as
            // 'Buchhaltung' with GROUPTYPE 1 gets 1. A row with NULL GROUPTYPE fails 'GROUPTYPE <>
            // 2' (the comparison is unknown) and is skipped unless it is named 'Auto_Anlage'.
            l1.RunCommandUD("update GRUPPE set CAN_RECEIVE_REDIRECT = 1 where(NAME = 'Auto_Anlage') OR(NAME not like 'Auto_%' AND NAME <> 'Auto_Anlage' AND GROUPTYPE <> 2)", "Alter Table GRUPPE update CAN_RECEIVE_REDIRECT", _sCategory);
            // Other 'Auto…' groups that are not type 2 get 0. For example, 'Auto_Scan' with
            // GROUPTYPE 1 ends at 0, while a type 2 'Original-Leser' keeps the 0 from the first
            // update.
            l1.RunCommandUD("update GRUPPE set CAN_RECEIVE_REDIRECT = 0 where(NAME <> 'Auto_Anlage' AND NAME  like 'Auto_%' AND GROUPTYPE <> 2)", "Alter Table GRUPPE update CAN_RECEIVE_REDIRECT", _sCategory);
            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: CE5BA09F-FF50-47D8-9CAF-60934D840008 - Alter Table GRUPPE add CAN_RECEIVE_REDIRECT";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }


        /// <summary>
        /// Passes every .xoml file in two folders under DEF_DATA/WF through TripleDESFileCrypt. The
        /// step never throws: per-file errors are logged as warnings, and folder errors are
        /// ignored.
        /// </summary>
        [UpdateUID("07C2584F-8A13-4480-B6BD-1608950066B5")]
        private void CryptXOMLFiles(CL1 l1)
        {
            // One crypt instance serves both folders.
            var tdes = new global::L1.TripleDESFileCrypt("KEY_HERE", "IV_HERE_");
            var sWfDef_Root = Path.Combine(l1.ConnectionContext.DEF_DATA, "WF", "Rechnungswesen");

            try
            {
                // GetFiles only looks at the top level of the folder. An exception from it, such
                // as a missing folder, lands in the outer catch and skips only this folder.
                foreach (string xomlFile in Directory.GetFiles(sWfDef_Root, "*.xoml"))
                {
                    try
                    {
                        // The IsEncrypted check lets the step run again without touching files it
                        // has already processed.
                        if (!tdes.IsEncrypted(xomlFile))
                        {
                            // The file content is read through the crypt object and then written
                            // back to the same path through it.
                            string xml = tdes.ReadFromFile(xomlFile);
                            tdes.WriteToFile(xml, xomlFile);
                        }
                    }
                    catch (Exception ex2)
                    {
                        // Catching per file means one bad file is logged with its path and the
                        // loop goes on with the rest.
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.WarningMessage, "Xoml: " + xomlFile + "\nDetails: " + ex2.ToString());
                    }
                }
            }
            catch (Exception)
            {
                // nop - das verzeichnis gib es nicht
            }

            // The second folder is handled the same way and independently, so a missing
            // Rechnungswesen folder does not stop Allgemein from being processed.
            var sWfDef_Common = Path.Combine(l1.ConnectionContext.DEF_DATA, "WF", "Allgemein");

            try
            {
                foreach (string xomlFile in Directory.GetFiles(sWfDef_Common, "*.xoml"))
                {
                    try
                    {
                        if (!tdes.IsEncrypted(xomlFile))
                        {
                            string xml = tdes.ReadFromFile(xomlFile);
                            tdes.WriteToFile(xml, xomlFile);
                        }
                    }
                    catch (Exception ex2)
                    {
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.WarningMessage, "Xoml: " + xomlFile + "\nDetails: " + ex2.ToString());
                    }
                }
            }
            catch (Exception)
            {
                // nop - das verzeichnis gib es nicht
            }

        }

        /// <summary>
        /// Adds EXECUTE_ON_STATE_FINISHED to WFESCALATIONS on MSSQL only; the MySQL table is
        /// created with that column already.
        /// </summary>
        [UpdateUID("2791A628-E2C9-4A14-BE37-390D11582ABD")]
        private void AlterTable_WFESCALATIONS_AddColumn_EXECUTE_ON_STATE_FINISHED(CL1 l1)
        {

            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("alter table WFESCALATIONS add EXECUTE_ON_STATE_FINISHED int default 0", "Alter Table WFESCALATIONS add EXECUTE_ON_STATE_FINISHED", _sCategory);
                // The backfill runs only if the ALTER succeeded. Its own result is then checked
                // too, so a failing update also throws.
                if (result != -1)
                {
                    // Sets existing rows to 0, since the new nullable column would otherwise be
                    // NULL on them.
                    result = l1.RunCommandUD("update WFESCALATIONS set EXECUTE_ON_STATE_FINISHED=0", "Alter Table WFESCALATIONS add EXECUTE_ON_STATE_FINISHED", _sCategory);
                }
                
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                // nothing for MySQL
            }

            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 2791A628-E2C9-4A14-BE37-390D11582ABD - Alter Table WFESCALATIONS AddColumn EXECUTE_ON_STATE_FINISHED";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Creates SYS_ARC_DELETED_DOCS_LOG from DDL text held in the MSSQL and MYSQL classes,
        /// cleaned by RemoveGoAndUseStatements.
        /// </summary>
        [UpdateUID("C26E7E00-8A1B-4123-8C45-6B0DACA87579")]
        private void CreateTable_SYS_ARC_DELETED_DOCS_LOG(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {                
                result = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_ARC_DELETED_DOCS_LOG), "Create Table SYS_ARC_DELETED_DOCSSYS_ARC_DELETED_DOCS_LOG", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_ARC_DELETED_DOCS_LOG), "Create Table SYS_ARC_DELETED_DOCS_LOG", _sCategory);
            }

            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: C26E7E00-8A1B-4123-8C45-6B0DACA87579 - Create Table SYS_ARC_DELETED_DOCS_LOG";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Adds a nullable ERSTELLER column with no default and no backfill, so existing rows stay
        /// NULL.
        /// </summary>
        [UpdateUID("7053C404-7039-4575-964C-223883E9C236")]
        private void AlterTable_AddColumn_SYS_CHAIN_DOCUMENTS_Add_ERSTELLER(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("alter table SYS_CHAIN_DOCUMENTS add ERSTELLER varchar(64)", "Alter Table SYS_CHAIN_DOCUMENTS add ERSTELLER", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("alter table SYS_CHAIN_DOCUMENTS add column ERSTELLER varchar(64);", "Alter Table SYS_CHAIN_DOCUMENTS add ERSTELLER", _sCategory);
            }

            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 7053C404-7039-4575-964C-223883E9C236 - Alter Table SYS_CHAIN_DOCUMENTS add ERSTELLER";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Adds a nullable INFO column to SYS_MAPPEN with no default; existing rows stay NULL.
        /// </summary>
        [UpdateUID("F11AFD50-9EAE-45BD-8C64-6946E2BEAF25")]
        private void AlterTable_AddColumn_SYS_MAPPEN_Add_INFO(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("ALTER TABLE SYS_MAPPEN add INFO varchar(255)", "Alter Table SYS_MAPPEN add INFO", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("ALTER TABLE SYS_MAPPEN add column INFO varchar(255);", "Alter Table SYS_MAPPEN add INFO", _sCategory);
            }

            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: F11AFD50-9EAE-45BD-8C64-6946E2BEAF25 - Alter Table SYS_MAPPEN add INFO";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Upserts SYSPARA_ rows, one per dictionary entry, keyed by NAME and storing CHAR_WERT,
        /// over its own ODBC connection instead of RunCommandUD.
        /// </summary>
        [UpdateUID("0AE8333F-5C97-4392-9FC9-B1E498483A69")]
        private void INSERT_UPDATE_SYSPARA_CapExtJobFunctionDefNames_WebExportXml(CL1 l1)
        {
            // Works as a failure flag: the catch sets it to -1, and the shared error path below
            // reads it.
            var ex = 0;
            try
            {
                // Maps NAME to CHAR_WERT; adding entries here makes the loop upsert them as well.
                var names = new Dictionary<string, string>()
                {
                    { "THUMB_JobName_XML_Export_UD",     "WEB_XML_Export" },
                };

                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
                {
                    con.Open();

                    // ODBC binds '?' placeholders by position, so the empty parameter names don't
                    // matter, only the order of the AddWithValue calls.
                    string stmt = "select NAME, CHAR_WERT from SYSPARA_ where NAME =?";

                    using (OdbcCommand cmd = new OdbcCommand(stmt, con))
                    {
                        foreach (var kp in names)
                        {
                            // The command object is reused for every entry and statement, so its
                            // parameters are cleared before each new statement.
                            cmd.Parameters.Clear();

                            cmd.CommandText = stmt;
                            cmd.Parameters.AddWithValue("", kp.Key);

                            bool bFound = false;

                            // The reader is disposed before the same command runs the next
                            // statement on the same connection.
                            using (OdbcDataReader dr = cmd.ExecuteReader())
                            {
                                // Read returns true if at least one row has this NAME; duplicate
                                // rows still mean found, and the update then changes all of them.
                                bFound = dr.Read();
                            }

                            cmd.Parameters.Clear();

                            if (bFound)
                            {
                                cmd.CommandText = "update SYSPARA_ set CHAR_WERT =? where NAME =?";
                                // Value first, then key, to match the order of the two
                                // placeholders in the update.
                                cmd.Parameters.AddWithValue("", kp.Value);
                                cmd.Parameters.AddWithValue("", kp.Key);
                            }
                            else
                            {
                                cmd.CommandText = "insert into SYSPARA_ (NAME, CHAR_WERT) values(?,?)";
                                // Key first, then value, to match the column order in the insert.
                                cmd.Parameters.AddWithValue("", kp.Key);
                                cmd.Parameters.AddWithValue("", kp.Value);
                            }
                            cmd.ExecuteNonQuery();

                        }

                    }
                }
            }
            catch (Exception)
            {
                // Any exception, whether from the connection, the select or the write, becomes the
                // same failure message; the exception details are not logged.
                ex = -1;
            }



            if (ex == -1)
            {
                string Message = "Fehler beim Updatevorgang: 0AE8333F-5C97-4392-9FC9-B1E498483A69 - insert/update SYSPARA_ - CapExtJobFunctionDefNames_WebExportXml";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Same upsert as the web export step, for the THUMB_JobName_AddFiles_UD entry.
        /// </summary>
        [UpdateUID("39356513-6B31-4EE3-B3D3-075C3F94C991")]
        private void INSERT_UPDATE_SYSPARA_CapExtJobFunctionDefNames_AddFiles(CL1 l1)
        {
            var ex = 0;
            try
            {
                var names = new Dictionary<string, string>()
                {
                    { "THUMB_JobName_AddFiles_UD",     "Datei hinzuladen [Farbe]" },
                };

                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
                {
                    con.Open();

                    string stmt = "select NAME, CHAR_WERT from SYSPARA_ where NAME =?";

                    using (OdbcCommand cmd = new OdbcCommand(stmt, con))
                    {
                        foreach (var kp in names)
                        {
                            cmd.Parameters.Clear();

                            cmd.CommandText = stmt;
                            cmd.Parameters.AddWithValue("", kp.Key);

                            bool bFound = false;

                            using (OdbcDataReader dr = cmd.ExecuteReader())
                            {
                                bFound = dr.Read();
                            }

                            cmd.Parameters.Clear();

                            if (bFound)
                            {
                                cmd.CommandText = "update SYSPARA_ set CHAR_WERT =? where NAME =?";
                                cmd.Parameters.AddWithValue("", kp.Value);
                                cmd.Parameters.AddWithValue("", kp.Key);
                            }
                            else
                            {
                                cmd.CommandText = "insert into SYSPARA_ (NAME, CHAR_WERT) values(?,?)";
                                cmd.Parameters.AddWithValue("", kp.Key);
                                cmd.Parameters.AddWithValue("", kp.Value);
                            }
                            cmd.ExecuteNonQuery();

                        }

                    }
                }
            }
            catch (Exception)
            {
                ex = -1;
            }



            if (ex == -1)
            {
                string Message = "Fehler beim Updatevorgang: 39356513-6B31-4EE3-B3D3-075C3F94C991 - insert/update SYSPARA_ - CapExtJobFunctionDefNames_AddFiles";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Runs an embedded SQL script line by line on its own connection. There is no DbType
        /// check, so the same script runs whatever the database type.
        /// </summary>
        [UpdateUID("6D0EB672-6986-410D-B18E-8E00E203D3A5")]
        private void BuildErfMaskenGarlaTix_UpdateMissingFields(CL1 l1)
        {
            
            // SingleOrDefault returns null if no resource name ends with this suffix, and throws
            // if more than one does.
            string sUpdateSqlRes = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(x => x.EndsWith("MSSQL_SYS_ERF_FELDER_SPLIT_Update.sql")).SingleOrDefault();
            
            using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
            {
                con.Open();
                using (Stream reader = GetStreamFromRessource(sUpdateSqlRes))
                {
                    using (StreamReader sr = new StreamReader(reader))
                    {
                        while (!sr.EndOfStream)
                        {
                            // Each non-blank line is treated as one complete statement, so a
                            // statement spread over several lines would be sent in pieces.
                            string sStmt = sr.ReadLine();
                            if (!String.IsNullOrWhiteSpace(sStmt))
                            {
                                OdbcCommand cmd = new OdbcCommand(sStmt, con);
                                try
                                {
                                    // Statement errors are swallowed, so failing lines never fail
                                    // the step. Only errors while opening the connection or the
                                    // resource stream propagate.
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception)
                                { }
                            }
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Same line-by-line runner as the previous step, for the SYS_ERF_MASKEN field script.
        /// Statement errors are ignored here as well.
        /// </summary>
        [UpdateUID("F5036E5C-D596-4E15-AF34-94E1197D5315")]
        private void BuildErfMaskenGarlaTix_AddMissingFields(CL1 l1)
        {

            string sUpdateSqlRes = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(x => x.EndsWith("MSSQL_SYS_ERF_MASKEN_UPDATE_Fields.sql")).SingleOrDefault();

            using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
            {
                con.Open();
                using (Stream reader = GetStreamFromRessource(sUpdateSqlRes))
                {
                    using (StreamReader sr = new StreamReader(reader))
                    {
                        while (!sr.EndOfStream)
                        {
                            string sStmt = sr.ReadLine();
                            if (!String.IsNullOrWhiteSpace(sStmt))
                            {
                                OdbcCommand cmd = new OdbcCommand(sStmt, con);
                                try
                                {
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception)
                                { }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates SYS_CHAIN_DOCUMENTS from dialect-specific DDL text, cleaned by
        /// RemoveGoAndUseStatements.
        /// </summary>
        [UpdateUID("34746273-3F27-4472-9697-709AB969F32A")]
        private void CreateTable_SYS_CHAIN_DOCUMENTS(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_CHAIN_DOCUMENTS), "Create Table SYS_CHAIN_DOCUMENTS", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_CHAIN_DOCUMENTS), "Create Table SYS_CHAIN_DOCUMENTS", _sCategory);
            }

            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 34746273-3F27-4472-9697-709AB969F32A - Create Table SYS_CHAIN_DOCUMENTS";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Adds ERROR_FLAG to SYS_MAPPEN. On MSSQL the column is NOT NULL DEFAULT 0, which fills
        /// existing rows with 0; on MySQL it is nullable with default 0.
        /// </summary>
        [UpdateUID("8DF21E49-8312-4B33-B4EF-9AF0070558C3")]
        private void AlterTable_AddColumn_SYS_MAPPEN_Add_ERROR_FLAG(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("ALTER TABLE SYS_MAPPEN add ERROR_FLAG INT NOT NULL DEFAULT 0", "Alter Table SYS_MAPPEN add ERROR_FLAG", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("ALTER TABLE SYS_MAPPEN add column ERROR_FLAG int(11) default 0;", "Alter Table SYS_MAPPEN add ERROR_FLAG", _sCategory);
            }

            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 8DF21E49-8312-4B33-B4EF-9AF0070558C3 - Alter Table SYS_MAPPEN add ERROR_FLAG";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Adds UNSEEN_BY_USER, WORKING_JOB_ID and CONTENT_STATE to SYS_DOWNLOADABLE_CONTENTS.
        /// MSSQL adds all three in one statement.
        /// </summary>
        [UpdateUID("55B95E4C-FB38-4CCD-9EF3-AC99AA4766B6")]
        private void AlterTable_SYS_DOWNLOADABLE_CONTENTS_add_UNSEEN_BY_USER(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("ALTER TABLE SYS_DOWNLOADABLE_CONTENTS add UNSEEN_BY_USER INT DEFAULT 0, WORKING_JOB_ID VARCHAR(64), CONTENT_STATE INT DEFAULT 0 ;", "Alter Table SYS_DOWNLOADABLE_CONTENTS add UNSEEN_BY_USER", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                // MySQL adds the columns one at a time, each only if the previous one succeeded. A
                // failure partway leaves the earlier columns in place while the step throws.
                result = l1.RunCommandUD("ALTER TABLE SYS_DOWNLOADABLE_CONTENTS add column UNSEEN_BY_USER INT default 0", "Alter Table SYS_DOWNLOADABLE_CONTENTS add UNSEEN_BY_USER", _sCategory);
                if (result != -1 )
                    result = l1.RunCommandUD("ALTER TABLE SYS_DOWNLOADABLE_CONTENTS add column WORKING_JOB_ID VARCHAR(64)", "Alter Table SYS_DOWNLOADABLE_CONTENTS add UNSEEN_BY_USER", _sCategory);
                if (result != -1)
                    result = l1.RunCommandUD("ALTER TABLE SYS_DOWNLOADABLE_CONTENTS add column CONTENT_STATE INT DEFAULT 0;", "Alter Table SYS_DOWNLOADABLE_CONTENTS add UNSEEN_BY_USER", _sCategory);
            }

            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 55B95E4C-FB38-4CCD-9EF3-AC99AA4766B6 - AlterTable_SYS_DOWNLOADABLE_CONTENTS_add_UNSEEN_BY_USER";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }


        /// <summary>
        /// Adds DUPL_ID with an empty-string default. On MSSQL existing rows stay NULL, because the
        /// column is nullable and WITH VALUES is not given.
        /// </summary>
        [UpdateUID("914F7BEB-2404-4125-A72B-A716BDEC2528")]
        private void AlterTable_SYS_DMS_HEFT_Add_DUPL_ID(CL1 l1)
        {
            var result = 0;

            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                result = l1.RunCommandUD("ALTER TABLE SYS_DMS_HEFT add DUPL_ID VARCHAR(64) DEFAULT '';", "Alter Table SYS_DMS_HEFT add DUPL_ID", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Context.DBType.MySQL)
            {
                result = l1.RunCommandUD("ALTER TABLE SYS_DMS_HEFT add column DUPL_ID VARCHAR(64) default'';", "Alter Table SYS_DMS_HEFT add DUPL_ID", _sCategory);
            }


            if (result == -1)
            {
                string Message = "Fehler beim Updatevorgang: 914F7BEB-2404-4125-A72B-A716BDEC2528 - AlterTable_SYS_DMS_HEFT_Add_DUPL_ID";
                l1.FireStausMessage(Message, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ErrorMessage, Message);
                throw new Exception(Message);
            }
        }
    }
}
