/*
 * Applies a series of schema changes to SYS_BU_WK, SYS_BU_WK_ARC, SYS_WARENEINGANG,
 * SYS_WARENEINGANG_ARC, SYS_ORDER and SYS_DMS_JOBS, with one private method per change, each
 * tagged with an UpdateUID attribute holding a GUID. Every method reads the database type from the
 * passed CL1 connection context, sends an MSSQL- or MySQL-specific statement through RunCommandUD,
 * and compares the returned code with CL1.UPUID_RETURN_ERROR. On that code it raises a status
 * message, writes an error log entry and throws an exception with the same text, which names the
 * update's GUID. The first five methods rename columns, the sixth renames SYS_ORDER to SYS_EXT_WE,
 * and the rest add int columns. Besides the CL1 argument, the only shared value is the _sCategory
 * field passed along with every call.
 */
using System;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// SYS_BU_WK_ARC Umbenennung 1 = LIEFERSCHEIN_UID 1.2.29
        /// </summary>
        [UpdateUID("FF22041B-8B05-41B7-B004-6EB3CC66801A")]
        private void AlterTable_SYS_BU_WK_ARC_RenameCol_LIEFERSCHEIN_UID(CL1 l1)
        {
            // iRet starts at 0, so a connection whose DbType is neither MSSQL nor MYSQL runs no
            // statement and reaches the error check with 0; that counts as success unless
            // CL1.UPUID_RETURN_ERROR is itself 0.
            int iRet = 0;

            // On SQL Server, sp_rename with the 'COLUMN' option renames LIEFERSCHEIN_UID to
            // LIEF_HEFT_ID in place and keeps the column's type and data. MySQL's CHANGE COLUMN
            // must restate the full definition, so on that branch the column becomes VARCHAR(64)
            // NULL whatever its type was before.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"EXEC sp_rename 'SYS_BU_WK_ARC.LIEFERSCHEIN_UID','LIEF_HEFT_ID','COLUMN';",
                    "Alter table SYS_BU_WK_ARC", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"ALTER TABLE `SYS_BU_WK_ARC` CHANGE COLUMN `LIEFERSCHEIN_UID` `LIEF_HEFT_ID` VARCHAR(64) NULL;",
                    "Alter table SYS_BU_WK_ARC", _sCategory);

            // Only this exact error code stops the update. Any other value that RunCommandUD
            // returns is taken as success, and the method returns normally.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                // The GUID in the text is the same as the one in the UpdateUID attribute, so a
                // failure in the status line, the log or the exception points back to this method.
                // When copying this pattern, change both together.
                String sErrMsg = "Fehler beim Updatevorgang:  FF22041B-8B05-41B7-B004-6EB3CC66801A - Alter table SYS_BU_WK_ARC";
                // The status message goes out before the log entry and the throw, so listeners on
                // the CL1 instance learn of the failure even if the exception is later caught.
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehllerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK_ARC Umbenennung 2 = DOC_UID 1.2.29
        /// </summary>
        [UpdateUID("F8C5B070-13B8-46B3-A1FF-C86B8340EB11")]
        private void AlterTable_SYS_BU_WK_ARC_RenameCol_DOC_UID(CL1 l1)
        {
            // The structure matches the LIEFERSCHEIN_UID rename: the default 0 stands for "nothing
            // ran" on an unsupported database type.
            int iRet = 0;

            // This renames the second column on the same archive table, DOC_UID to RECH_HEFT_ID.
            // After both renames SYS_BU_WK_ARC holds LIEF_HEFT_ID and RECH_HEFT_ID side by side.
            // The MySQL branch again fixes the type to VARCHAR(64) NULL.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"EXEC sp_rename 'SYS_BU_WK_ARC.DOC_UID','RECH_HEFT_ID','COLUMN';",
                    "Alter table SYS_BU_WK_ARC", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"ALTER TABLE `SYS_BU_WK_ARC` CHANGE COLUMN `DOC_UID` `RECH_HEFT_ID` VARCHAR(64) NULL;",
                    "Alter table SYS_BU_WK_ARC", _sCategory);

            // Nothing in this method undoes earlier updates. If this rename fails, the
            // LIEFERSCHEIN_UID rename that ran before stays applied and only this step throws.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                // The text follows the same pattern as the other updates here, "Fehler beim
                // Updatevorgang:", the GUID, then the table, which makes a failing step easy to
                // find in the log.
                String sErrMsg = "Fehler beim Updatevorgang:  F8C5B070-13B8-46B3-A1FF-C86B8340EB11 - Alter table SYS_BU_WK_ARC";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK Umbenennung 3 = DOC_UID 1.2.29
        /// </summary>
        [UpdateUID("656B2409-ABD5-41EE-B393-226380F13222")]
        private void AlterTable_SYS_BU_WK_RenameCol_DOC_UID(CL1 l1)
        {
            // This is the same shape again, now for the table without the _ARC suffix.
            int iRet = 0;

            // The DOC_UID to RECH_HEFT_ID rename made on SYS_BU_WK_ARC is repeated on SYS_BU_WK,
            // so the two tables end up with the same column name. Any code that reads RECH_HEFT_ID
            // from either table relies on both renames having run.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"EXEC sp_rename 'SYS_BU_WK.DOC_UID','RECH_HEFT_ID','COLUMN';",
                    "Alter table SYS_BU_WK", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"ALTER TABLE `SYS_BU_WK` CHANGE COLUMN `DOC_UID` `RECH_HEFT_ID` VARCHAR(64) NULL;",
                    "Alter table SYS_BU_WK", _sCategory);

            // A failed rename is reported under this update's own GUID, so the log shows whether
            // SYS_BU_WK or SYS_BU_WK_ARC stopped.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang:  656B2409-ABD5-41EE-B393-226380F13222 - Alter table SYS_BU_WK";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_WARENEINGANG Umbenennung 4 = HEFT_UID 1.2.29
        /// </summary>
        [UpdateUID("B12E2825-67F4-4F33-A64D-DE6B22FF02EE")]
        private void AlterTable_SYS_WARENEINGANG_RenameCol_HEFT_UID(CL1 l1)
        {
            // With 0 as the default, an unsupported DbType skips both statements without an error.
            int iRet = 0;

            // HEFT_UID becomes LIEF_HEFT_ID, the same target name the first update gives
            // LIEFERSCHEIN_UID in SYS_BU_WK_ARC. On SQL Server the existing type is kept. On MySQL
            // it is set to VARCHAR(64) NULL.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"EXEC sp_rename 'SYS_WARENEINGANG.HEFT_UID','LIEF_HEFT_ID','COLUMN';",
                    "Alter table SYS_WARENEINGANGE", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"ALTER TABLE `SYS_WARENEINGANG` CHANGE COLUMN `HEFT_UID` `LIEF_HEFT_ID` VARCHAR(64) NULL;",
                    "Alter table SYS_WARENEINGANG", _sCategory);

            // The check is shared by both dialect branches, since each branch only assigns iRet
            // and leaves reporting to this one block.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                // The table named in the text is SYS_WARENEINGANG, whichever branch produced the
                // error code.
                String sErrMsg = "Fehler beim Updatevorgang:  B12E2825-67F4-4F33-A64D-DE6B22FF02EE - Alter table SYS_WARENEINGANG";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehllerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_WARENEINGANG_ARC Umbenennung 5 = HEFT_UID 1.2.29
        /// </summary>
        [UpdateUID("92CA30B4-2D22-445B-A5C1-53574E7A63FA")]
        private void AlterTable_SYS_WARENEINGANG_ARC_RenameCol_HEFT_UID(CL1 l1)
        {
            // This is the archive counterpart of the SYS_WARENEINGANG rename, with the same
            // default and the same control flow.
            int iRet = 0;

            // Running the same HEFT_UID to LIEF_HEFT_ID rename on SYS_WARENEINGANG_ARC keeps the
            // archive's column names in line with SYS_WARENEINGANG.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"EXEC sp_rename 'SYS_WARENEINGANG_ARC.HEFT_UID','LIEF_HEFT_ID','COLUMN';",
                    "Alter table SYS_WARENEINGANG_ARC", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"ALTER TABLE `SYS_WARENEINGANG_ARC` CHANGE COLUMN `HEFT_UID` `LIEF_HEFT_ID` VARCHAR(64) NULL;",
                    "Alter table SYS_WARENEINGANG_ARC", _sCategory);

            // If the column was already renamed, the database rejects the statement because
            // HEFT_UID no longer exists. Whether that comes back as UPUID_RETURN_ERROR, and so
            // throws here, depends only on what RunCommandUD returns.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang:  92CA30B4-2D22-445B-A5C1-53574E7A63FA - Alter table SYS_WARENEINGANG_ARC";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehllerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_ORDER Umbenennung 6 = SYS_EXT_WE 1.3.00
        /// </summary>
        [UpdateUID("BA5C0883-6F51-45EA-8190-9D4EBCCD83E6")]
        private void AlterTable_SYS_ORDER_RENAME_SYS_EXT_WE(CL1 l1)
        {
            // Unlike the other updates, the MySQL path here can run two statements, and iRet ends
            // up holding the result of the last statement that ran.
            int iRet = 0;

            // On SQL Server the whole command comes from the MSSQL_ALTERTABLE_RENAME_SYS_ORDER
            // member of global::L1.MSSQL, so the statement that runs there is defined outside this
            // method, not in the literal text used for MySQL.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(global::L1.MSSQL.MSSQL_ALTERTABLE_RENAME_SYS_ORDER,
                    "Alter table SYS_ORDER RENAME SYS_EXT_WE", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
            {
                // RENAME TABLE moves SYS_ORDER, with its rows, to the name SYS_EXT_WE in one
                // statement.
                iRet = l1.RunCommandUD(@"RENAME TABLE SYS_ORDER TO SYS_EXT_WE;",
                    "Alter table SYS_ORDER RENAME SYS_EXT_WE", _sCategory);

                // The column change addresses the table by its new name, so it runs only when the
                // table rename did not return the error code. If the rename failed, iRet still
                // holds that code and the check below throws without trying the second statement.
                if (iRet != CL1.UPUID_RETURN_ERROR)
                {
                    // This renames ID to EXT_WE_ID as VARCHAR(64) NOT NULL. Unlike the column
                    // renames above, which use NULL, this statement makes the column non-nullable.
                    iRet = l1.RunCommandUD(@"ALTER TABLE `SYS_EXT_WE` CHANGE COLUMN `ID` `EXT_WE_ID` VARCHAR(64) NOT NULL",
                        "Alter table SYS_ORDER RENAME SYS_EXT_WE", _sCategory);
                }
            }

            // One check covers both MySQL statements. For example, if the rename returns success
            // and the column change returns UPUID_RETURN_ERROR, iRet holds the error code and the
            // update throws, while the table already carries the name SYS_EXT_WE.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                // The text names the table rename, not the ID column, even when only the second
                // MySQL statement failed.
                String sErrMsg = "Fehler beim Updatevorgang:  BA5C0883-6F51-45EA-8190-9D4EBCCD83E6 - SYS_ORDER RENAME SYS_EXT_WE";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehllerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_DMS_JOBS 7 = ISPOSTBACKWF hinzufügen 1.3.00
        /// </summary>
        [UpdateUID("9DB16214-F5F0-4D93-B9E0-EB8D74DBEB72")]
        private void AlterTable_SYS_DMS_JOBS_addCol_ISPOSTBACKWF(CL1 l1)
        {
            // The column additions from here on follow one template that differs only in table,
            // column name and GUID.
            int iRet = 0;

            // SQL Server takes ADD without the COLUMN keyword. MySQL uses ADD COLUMN with int(11),
            // where 11 is only a display width and does not change the value range. No default is
            // given, so in MySQL the existing rows of SYS_DMS_JOBS get NULL in ISPOSTBACKWF.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_DMS_JOBS add ISPOSTBACKWF int;",
                    "Alter table SYS_DMS_JOBS add ISPOSTBACKWF", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_DMS_JOBS add column ISPOSTBACKWF int(11);",
                    "Alter table SYS_DMS_JOBS add column ISPOSTBACKWF", _sCategory);

            // Running this a second time would try to add a column that already exists, which the
            // database rejects. Whether that throws here depends only on RunCommandUD returning
            // UPUID_RETURN_ERROR.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                // The text ends in table.column form, here SYS_DMS_JOBS.ISPOSTBACKWF, unlike the
                // rename updates, which name only the table.
                String sErrMsg = "Fehler beim Updatevorgang: 9DB16214-F5F0-4D93-B9E0-EB8D74DBEB72 - SYS_DMS_JOBS.ISPOSTBACKWF";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_WARENEINGANG_ARC 8 = FIBU hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("F951DAF5-10BC-4F99-8182-4178CACC2738")]
        private void AlterTable_SYS_WARENEINGANG_ARC_addCol_FIBU(CL1 l1)
        {
            // FIBU is the first of four int columns (FIBU, MANDNR, KANZLEI, BETRIEBNR) added to
            // SYS_WARENEINGANG_ARC, each as its own update with its own GUID.
            int iRet = 0;

            // The two branches pass different label texts ("add" and "add column"), so the status
            // output shows which dialect ran.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG_ARC add FIBU int;",
                    "Alter table SYS_WARENEINGANG_ARC add FIBU", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG_ARC add column FIBU int(11);",
                    "Alter table SYS_WARENEINGANG_ARC add column FIBU", _sCategory);

            // Because each column has its own update, a failure here throws for FIBU alone.
            // Columns added by updates that already ran stay in place.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: F951DAF5-10BC-4F99-8182-4178CACC2738 - SYS_WARENEINGANG_ARC.FIBU";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_WARENEINGANG_ARC 9 = MANDNR hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("9F868F4C-BAB8-46ED-A1B4-38CABBA607E4")]
        private void AlterTable_SYS_WARENEINGANG_ARC_addCol_MANDNR(CL1 l1)
        {
            // MANDNR repeats the FIBU template on the same archive table.
            int iRet = 0;

            // On MySQL the new int(11) column holds NULL for every existing archive row, since the
            // statement sets no default.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG_ARC add MANDNR int;",
                    "Alter table SYS_WARENEINGANG_ARC add MANDNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG_ARC add column MANDNR int(11);",
                    "Alter table SYS_WARENEINGANG_ARC add column MANDNR", _sCategory);

            // If MANDNR fails to be added, the FIBU column added before it remains; no statement
            // here removes it.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 9F868F4C-BAB8-46ED-A1B4-38CABBA607E4 - SYS_WARENEINGANG_ARC.MANDNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_WARENEINGANG_ARC 10 = KANZLEI hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("DEE758A9-F6D2-4899-8DEF-F4B8ABD75E79")]
        private void AlterTable_SYS_WARENEINGANG_ARC_addCol_KANZLEI(CL1 l1)
        {
            // KANZLEI is the third of the four columns on SYS_WARENEINGANG_ARC.
            int iRet = 0;

            // The SQL Server statement types the column as int, the MySQL one as int(11); both are
            // 4-byte integers, so the same values fit on either database.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG_ARC add KANZLEI int;",
                    "Alter table SYS_WARENEINGANG_ARC add KANZLEI", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG_ARC add column KANZLEI int(11);",
                    "Alter table SYS_WARENEINGANG_ARC add column KANZLEI", _sCategory);

            // The exception message carries the GUID DEE758A9-F6D2-4899-8DEF-F4B8ABD75E79, which
            // is the key for finding this step in the log.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: DEE758A9-F6D2-4899-8DEF-F4B8ABD75E79 - SYS_WARENEINGANG_ARC.KANZLEI";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }

        /// <summary>
        /// SYS_WARENEINGANG_ARC 11 = BETRIEBNR hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("08055E0E-D618-4BD5-9D73-7035D08666EB")]
        private void AlterTable_SYS_WARENEINGANG_ARC_addCol_BETRIEBNR(CL1 l1)
        {
            // BETRIEBNR completes the set of four columns on SYS_WARENEINGANG_ARC.
            int iRet = 0;

            // This is the last of the four additions to this table. After FIBU, MANDNR, KANZLEI
            // and BETRIEBNR have all run, the archive table holds all four int columns.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG_ARC add BETRIEBNR int;",
                    "Alter table SYS_WARENEINGANG_ARC add BETRIEBNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG_ARC add column BETRIEBNR int(11);",
                    "Alter table SYS_WARENEINGANG_ARC add column BETRIEBNR", _sCategory);

            // As in the other updates, an unsupported DbType leaves iRet at 0 and never reaches
            // this block unless the error constant is 0.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 08055E0E-D618-4BD5-9D73-7035D08666EB - SYS_WARENEINGANG_ARC.BETRIEBNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }

        /// <summary>
        /// SYS_WARENEINGANG 12 = FIBU hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("32EBE3BD-5066-4A28-B054-FB5930029690")]
        private void AlterTable_SYS_WARENEINGANG_addCol_FIBU(CL1 l1)
        {
            // The same four columns are now added to SYS_WARENEINGANG, starting with FIBU.
            int iRet = 0;

            // These mirror the four additions on SYS_WARENEINGANG_ARC, so the table and its
            // archive end up with matching FIBU, MANDNR, KANZLEI and BETRIEBNR columns.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG add FIBU int;",
                    "Alter table SYS_WARENEINGANG add FIBU", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG add column FIBU int(11);",
                    "Alter table SYS_WARENEINGANG add column FIBU", _sCategory);

            // A failure is reported as SYS_WARENEINGANG.FIBU, which tells it apart from the
            // archive table's FIBU update with its different GUID.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                // The text has no space between the colon and the GUID, so a log search should
                // match on the GUID alone.
                String sErrMsg = "Fehler beim Updatevorgang:32EBE3BD-5066-4A28-B054-FB5930029690 - SYS_WARENEINGANG.FIBU";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_WARENEINGANG 13 = MANDNR hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("858CB562-3A04-4993-B659-F65DD4404819")]
        private void AlterTable_SYS_WARENEINGANG_addCol_MANDNR(CL1 l1)
        {
            // MANDNR on SYS_WARENEINGANG has the same shape as its archive counterpart.
            int iRet = 0;

            // No default value is given, so the column is filled with NULL for existing MySQL
            // rows.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG add MANDNR int;",
                    "Alter table SYS_WARENEINGANG add MANDNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG add column MANDNR int(11);",
                    "Alter table SYS_WARENEINGANG add column MANDNR", _sCategory);

            // The throw ends this method with the MANDNR column missing. The FIBU update before it
            // keeps its effect.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 858CB562-3A04-4993-B659-F65DD4404819 - SYS_WARENEINGANG.MANDNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }

        /// <summary>
        /// SYS_WARENEINGANG 14 = KANZLEI hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("D57C0294-B82B-4536-8FDD-2CBEBD828885")]
        private void AlterTable_SYS_WARENEINGANG_addCol_KANZLEI(CL1 l1)
        {
            // KANZLEI on SYS_WARENEINGANG follows the same template.
            int iRet = 0;

            // Only the DDL keyword and the int display width differ between the branches. Table
            // and column name are identical in both statements.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG add KANZLEI int;",
                    "Alter table SYS_WARENEINGANG add KANZLEI", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG add column KANZLEI int(11);",
                    "Alter table SYS_WARENEINGANG add column KANZLEI", _sCategory);

            // Only a return value equal to UPUID_RETURN_ERROR counts as failure here.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: D57C0294-B82B-4536-8FDD-2CBEBD828885 - SYS_WARENEINGANG.KANZLEI";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }

        /// <summary>
        /// SYS_WARENEINGANG 15 = BETRIEBNR hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("2415E162-8F65-49DF-BBCF-322ABA2A62FF")]
        private void AlterTable_SYS_WARENEINGANG_addCol_BETRIEBNR(CL1 l1)
        {
            // BETRIEBNR is the last of the four SYS_WARENEINGANG columns.
            int iRet = 0;

            // This completes the matching column set between SYS_WARENEINGANG and
            // SYS_WARENEINGANG_ARC.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG add BETRIEBNR int;",
                    "Alter table SYS_WARENEINGANG add BETRIEBNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_WARENEINGANG add column BETRIEBNR int(11);",
                    "Alter table SYS_WARENEINGANG add column BETRIEBNR", _sCategory);

            // A failure leaves SYS_WARENEINGANG with whichever of the other three columns were
            // already added, and the message names BETRIEBNR.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 2415E162-8F65-49DF-BBCF-322ABA2A62FF - SYS_WARENEINGANG.BETRIEBNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK_ARC 16 = FIBU hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("96426D0D-C43F-4532-B4EB-E60702DC8EB6")]
        private void AlterTable_SYS_BU_WK_ARC_addCol_FIBU(CL1 l1)
        {
            // The four columns are now added to SYS_BU_WK_ARC, the table whose ID columns the
            // first two updates renamed.
            int iRet = 0;

            // FIBU is added as a plain int. As with the other tables, MySQL rows already present
            // get NULL.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK_ARC add FIBU int;",
                    "Alter table SYS_BU_WK_ARC add FIBU", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK_ARC add column FIBU int(11);",
                    "Alter table SYS_BU_WK_ARC add column FIBU", _sCategory);

            // This failure check is independent of the rename updates on the same table. A throw
            // here does not touch the LIEF_HEFT_ID or RECH_HEFT_ID columns.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 96426D0D-C43F-4532-B4EB-E60702DC8EB6 - SYS_BU_WK_ARC.FIBU";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK_ARC 17 = MANDNR hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("A43A339C-4FF2-40A6-B99B-40E29A4E004F")]
        private void AlterTable_SYS_BU_WK_ARC_addCol_MANDNR(CL1 l1)
        {
            // MANDNR on SYS_BU_WK_ARC uses the same default and the same branches.
            int iRet = 0;

            // The column name and type match the MANDNR added to both SYS_WARENEINGANG tables.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK_ARC add MANDNR int;",
                    "Alter table SYS_BU_WK_ARC add MANDNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK_ARC add column MANDNR int(11);",
                    "Alter table SYS_BU_WK_ARC add column MANDNR", _sCategory);

            // The error text contains two spaces before the dash. Only the GUID is a reliable
            // search key.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: A43A339C-4FF2-40A6-B99B-40E29A4E004F  - SYS_BU_WK_ARC.MANDNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK_ARC 18 = KANZLEI hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("68C860A9-EF38-46DE-9C16-CFB713130114")]
        private void AlterTable_SYS_BU_WK_ARC_addCol_KANZLEI(CL1 l1)
        {
            // KANZLEI on SYS_BU_WK_ARC is the third of four.
            int iRet = 0;

            // Both dialects add a nullable-by-default integer in MySQL and an int in SQL Server,
            // with no index or constraint.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK_ARC add KANZLEI int;",
                    "Alter table SYS_BU_WK_ARC add KANZLEI", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK_ARC add column KANZLEI int(11);",
                    "Alter table SYS_BU_WK_ARC add column KANZLEI", _sCategory);

            // If this throws, the later BETRIEBNR update for this table has not been reached by
            // this method; nothing here triggers it.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 68C860A9-EF38-46DE-9C16-CFB713130114 - SYS_BU_WK_ARC.KANZLEI";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK_ARC 19 = BETRIEBNR hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("9942B10E-9E6E-42C2-A4E1-588BDD772E72")]
        private void AlterTable_SYS_BU_WK_ARC_addCol_BETRIEBNR(CL1 l1)
        {
            // BETRIEBNR completes the four columns on SYS_BU_WK_ARC.
            int iRet = 0;

            // After this step SYS_BU_WK_ARC carries FIBU, MANDNR, KANZLEI and BETRIEBNR, like both
            // SYS_WARENEINGANG tables.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK_ARC add BETRIEBNR int;",
                    "Alter table SYS_BU_WK_ARC add BETRIEBNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK_ARC add column BETRIEBNR int(11);",
                    "Alter table SYS_BU_WK_ARC add column BETRIEBNR", _sCategory);

            // The failure path is the same three-step report as everywhere else: status message,
            // log entry, exception.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 9942B10E-9E6E-42C2-A4E1-588BDD772E72 - SYS_BU_WK_ARC.BETRIEBNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK 20 = FIBU hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("571831FA-A8CA-458F-BDF6-78F5CCFC994E")]
        private void AlterTable_SYS_BU_WK_addCol_FIBU(CL1 l1)
        {
            // The same four columns now go onto SYS_BU_WK, starting with FIBU.
            int iRet = 0;

            // This matches the FIBU column just added to SYS_BU_WK_ARC, so the table and its
            // archive share the column.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK add FIBU int;",
                    "Alter table SYS_BU_WK add FIBU", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK add column FIBU int(11);",
                    "Alter table SYS_BU_WK add column FIBU", _sCategory);

            // The text names SYS_BU_WK.FIBU, which keeps it apart from the archive table's FIBU
            // failure.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 571831FA-A8CA-458F-BDF6-78F5CCFC994E - SYS_BU_WK.FIBU";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK 21 = MANDNR hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("58603E6F-1DDB-42FF-BFF8-2B48DAF58FFC")]
        private void AlterTable_SYS_BU_WK_addCol_MANDNR(CL1 l1)
        {
            // MANDNR on SYS_BU_WK has the same template.
            int iRet = 0;

            // Existing MySQL rows receive NULL, since the statement sets no default.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK add MANDNR int;",
                    "Alter table SYS_BU_WK add MANDNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK add column MANDNR int(11);",
                    "Alter table SYS_BU_WK add column MANDNR", _sCategory);

            // The error constant is the only signal checked. An exception thrown inside
            // RunCommandUD would bypass this block entirely.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 58603E6F-1DDB-42FF-BFF8-2B48DAF58FFC  - SYS_BU_WK.MANDNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK 22 = KANZLEI hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("1A0BFD49-2349-4A6D-AF68-043AA3F88F69")]
        private void AlterTable_SYS_BU_WK_addCol_KANZLEI(CL1 l1)
        {
            // KANZLEI on SYS_BU_WK is the third of four.
            int iRet = 0;

            // The label text differs between the branches in the same way as for the other
            // additions.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK add KANZLEI int;",
                    "Alter table SYS_BU_WK add KANZLEI", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK add column KANZLEI int(11);",
                    "Alter table SYS_BU_WK add column KANZLEI", _sCategory);

            // Its GUID, 1A0BFD49-2349-4A6D-AF68-043AA3F88F69, appears in the status line, the log
            // and the exception.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 1A0BFD49-2349-4A6D-AF68-043AA3F88F69 - SYS_BU_WK.KANZLEI";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_BU_WK 23 = BETRIEBNR hinzufügen 1.4.02
        /// </summary>
        [UpdateUID("339176BA-786D-4C19-8BD8-1779C492C171")]
        private void AlterTable_SYS_BU_WK_addCol_BETRIEBNR(CL1 l1)
        {
            // BETRIEBNR is the last of the four SYS_BU_WK columns.
            int iRet = 0;

            // This finishes the column set on SYS_BU_WK, matching SYS_BU_WK_ARC.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK add BETRIEBNR int;",
                    "Alter table SYS_BU_WK add BETRIEBNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_BU_WK add column BETRIEBNR int(11);",
                    "Alter table SYS_BU_WK add column BETRIEBNR", _sCategory);

            // A throw here leaves FIBU, MANDNR and KANZLEI on SYS_BU_WK in place if their updates
            // ran before.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: 339176BA-786D-4C19-8BD8-1779C492C171 - SYS_BU_WK.BETRIEBNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }

        /// <summary>
        /// SYS_ORDER 24 = FIBU hinzufügen 1.6.00
        /// </summary>
        [UpdateUID("AAAE5BB4-3323-4F61-9230-75FDDB2E3F19")]
        private void AlterTable_SYS_ORDER_addCol_FIBU(CL1 l1)
        {
            // Three columns, FIBU, MANDNR and KANZLEI, are added to SYS_ORDER; no BETRIEBNR update
            // for SYS_ORDER is defined here.
            int iRet = 0;

            // The statement names SYS_ORDER, which the table-rename update turns into SYS_EXT_WE
            // on MySQL. Whether this runs against an existing table therefore depends on which of
            // the two runs first.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_ORDER add FIBU int;",
                    "Alter table SYS_ORDER add FIBU", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_ORDER add column FIBU int(11);",
                    "Alter table SYS_ORDER add column FIBU", _sCategory);

            // If SYS_ORDER is not present under that name, the database rejects the ALTER. This
            // throws only if RunCommandUD reports that as UPUID_RETURN_ERROR.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                String sErrMsg = "Fehler beim Updatevorgang: AAAE5BB4-3323-4F61-9230-75FDDB2E3F19 - SYS_ORDER.FIBU";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_ORDER 25 = MANDNR hinzufügen 1.6.00
        /// </summary>
        [UpdateUID("9FEE7FEC-B83B-4535-84F6-78C7BC11B9CA")]
        private void AlterTable_SYS_ORDER_addCol_MANDNR(CL1 l1)
        {
            // MANDNR on SYS_ORDER has the same template and the same dependence on the table still
            // carrying the name SYS_ORDER.
            int iRet = 0;

            // The column type matches the MANDNR columns on the other four tables: int on SQL
            // Server, int(11) on MySQL.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_ORDER add MANDNR int;",
                    "Alter table SYS_ORDER add MANDNR", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_ORDER add column MANDNR int(11);",
                    "Alter table SYS_ORDER add column MANDNR", _sCategory);

            // A failure stops this step alone. The FIBU column added by the previous update stays.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                // The text has two spaces after the colon, so searches should match on the GUID.
                String sErrMsg = "Fehler beim Updatevorgang:  9FEE7FEC-B83B-4535-84F6-78C7BC11B9CA - SYS_ORDER.MANDNR";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
        /// <summary>
        /// SYS_ORDER 26 = KANZLEI hinzufügen 1.6.00
        /// </summary>
        [UpdateUID("D98AE9E2-825D-43A1-8693-2176577FEEF6")]
        private void AlterTable_SYS_ORDER_addCol_KANZLEI(CL1 l1)
        {
            // KANZLEI is the third and last SYS_ORDER column here.
            int iRet = 0;

            // After FIBU, MANDNR and KANZLEI, SYS_ORDER carries three of the four columns the
            // other tables received.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_ORDER add KANZLEI int;",
                    "Alter table SYS_ORDER add KANZLEI", _sCategory);
            else if (l1.ConnectionContext.DbType == Context.DBType.MYSQL)
                iRet = l1.RunCommandUD(@"alter table SYS_ORDER add column KANZLEI int(11);",
                    "Alter table SYS_ORDER add column KANZLEI", _sCategory);

            // Like every update in this class, success is any return value other than the error
            // constant.
            if (iRet == CL1.UPUID_RETURN_ERROR)
            {
                // The GUID is directly followed by the dash with no space, so searches should
                // match on the GUID alone.
                String sErrMsg = "Fehler beim Updatevorgang:  D98AE9E2-825D-43A1-8693-2176577FEEF6- SYS_ORDER.KANZLEI";
                l1.FireStausMessage(sErrMsg, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sErrMsg);
                //Im Fehlerfall abbrechen
                throw new Exception(sErrMsg);
            }
        }
    }
}
