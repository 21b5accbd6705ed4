/*
 * Schema and seed-data update steps for a database, each a method that takes a CL1 instance and
 * carries an UpdateUID attribute with its own GUID. Each step picks SQL for the connection's
 * DbType, MsSQL or MySQL, and runs the statements in order through RunCommandUD, skipping the rest
 * once one returns -1. On -1 it raises a status message, writes an error log entry and throws,
 * using the shared _sCategory field throughout. The GUID is repeated in each failure text, so a
 * logged error can be traced to its step.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using UAManagement.Logging;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Adds the nullable float columns KORREKTUR_NETTO_PREIS and KORREKTUR_MWST to
        /// SYS_BU_WK_ARC, then renames KORREKTUR_PREIS to KORREKTUR_BRUTTO_PREIS, so the existing
        /// column must be present for the last statement to succeed.
        /// </summary>
        [UpdateUID("EF183291-1905-4DA0-AFEF-1DE18D515BFD")]
        void AlterTable_SYS_BU_WK_ARC_addCols_CorrectionNettoMWST(CL1 l1)
        {
            // Starting at 0 means a DbType that is neither MsSQL nor MySQL runs no SQL and passes
            // the final check without throwing.
            int iRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MsSQL)
            {
                // SQL Server syntax adds a column with "add" alone, without the "column" keyword
                // that the MySQL branch uses.
                iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add KORREKTUR_NETTO_PREIS float;", "Alter Table SYS_BU_WK_ARC", _sCategory);
                // Each statement runs only if the previous one did not return -1, and iRetVal
                // keeps the last result; if the first add returns -1, the second add and the
                // rename are skipped and the -1 reaches the throw below.
                if (iRetVal != -1) iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add KORREKTUR_MWST float;", "Alter Table SYS_BU_WK_ARC", _sCategory);
                // sp_rename takes the old name qualified by its table, the new name unqualified,
                // and 'COLUMN' as the object type.
                if (iRetVal != -1) iRetVal = l1.RunCommandUD("EXEC sp_rename 'SYS_BU_WK_ARC.KORREKTUR_PREIS','KORREKTUR_BRUTTO_PREIS','COLUMN';", "Alter table SYS_BU_WK_ARC", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
            {
                iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column KORREKTUR_NETTO_PREIS float;", "Alter Table SYS_BU_WK_ARC", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column KORREKTUR_MWST float;", "Alter Table SYS_BU_WK_ARC", _sCategory);
                // MySQL's CHANGE COLUMN must restate the column definition, so the renamed column
                // becomes a nullable float whatever its earlier definition was.
                if (iRetVal != -1) iRetVal = l1.RunCommandUD("ALTER TABLE `SYS_BU_WK_ARC` CHANGE COLUMN `KORREKTUR_PREIS` `KORREKTUR_BRUTTO_PREIS` float NULL;", "Alter table SYS_BU_WK_ARC", _sCategory);
            }
            // Only -1 counts as failure; 0 or any other return value is treated as success.
            if (-1 == iRetVal)
            {
                string sMessage = "Fehler beim Updatevorgang: EF183291-1905-4DA0-AFEF-1DE18D515BFD - SYS_BU_WK_ARC - CorrectionNettoMWST";
                // The status message is raised and the error logged before the exception, so both
                // happen even if the caller catches it.
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Same three changes as the archive step above, applied to SYS_BU_WK: two new float
        /// columns, then the rename of KORREKTUR_PREIS to KORREKTUR_BRUTTO_PREIS.
        /// </summary>
        [UpdateUID("DA636B73-8394-48F0-8725-EA65E5727577")]
        void AlterTable_SYS_BU_WK_addColl_CorrectionNettoMWST(CL1 l1)
        {
            int iRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MsSQL)
            {
                iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add KORREKTUR_NETTO_PREIS float;", "Alter Table SYS_BU_WK", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add KORREKTUR_MWST float;", "Alter Table SYS_BU_WK", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD("EXEC sp_rename 'SYS_BU_WK.KORREKTUR_PREIS','KORREKTUR_BRUTTO_PREIS','COLUMN';", "Alter table SYS_BU_WK", _sCategory);
                
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
            {
                iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add column KORREKTUR_NETTO_PREIS float;", "Alter Table SYS_BU_WK", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add column KORREKTUR_MWST float;", "Alter Table SYS_BU_WK", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD("ALTER TABLE `SYS_BU_WK` CHANGE COLUMN `KORREKTUR_PREIS` `KORREKTUR_BRUTTO_PREIS` float NULL;", "Alter table SYS_BU_WK", _sCategory);
            }
            // A failure in either branch leaves any statements that already succeeded in place,
            // since this method does not undo them.
            if (-1 == iRetVal)
            {
                string sMessage = "Fehler beim Updatevorgang: DA636B73-8394-48F0-8725-EA65E5727577 - SYS_BU_WK - CorrectionNettoMWST";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }
        





        /// <summary>
        /// Inserts sixteen field-mapping rows for the profile 'STD_PROFILE_UC_WE' into
        /// SYS_CSV2ORDER_FIELDIDX, each pairing an INT_FIELDTYPE number and internal field name
        /// with an external column index and name.
        /// </summary>
        [UpdateUID("D7279F1B-EFF7-4354-8B94-E7EFB7C96077")]
        void Insert_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_UC_WE(CL1 l1)
        {
            int iRetVal = 0;
            // The INSERT text is the same for both databases, so one branch serves both; other
            // DbTypes insert nothing and do not throw.
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MsSQL ||
                l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
            {
                // ID is a fresh GUID in "N" format (32 hex digits, no hyphens), so rerunning the
                // step adds new rows with new IDs rather than conflicting on ID; INT_FIELD_NAME
                // and EXT_FIELD_NAME are identical in every row.
                iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 5,  'INT_ARTIKEL_NR', 10, 'INT_ARTIKEL_NR')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE INT_ARTIKEL_NR", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 6,  'INT_ARTIKEL_BEZ', 11, 'INT_ARTIKEL_BEZ')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE INT_ARTIKEL_BEZ", _sCategory);
                // For the types 5 through 15 the external index is the type plus 5, as here with
                // type 7 mapped to index 12.
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 7,  'MENGE', 12, 'MENGE')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE MENGE", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 8,  'MENGE_ART', 13, 'MENGE_ART')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE MENGE_ART", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 9,  'NETTO_PREIS', 14, 'NETTO_PREIS')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE NETTO_PREIS", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 10, 'BRUTTO_PREIS', 15, 'BRUTTO_PREIS')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE BRUTTO_PREIS", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 11, 'MWST', 16, 'MWST')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE MWST", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 12, 'EAN', 17, 'EAN')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE EAN", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 13, 'PZN', 18, 'PZN')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE PZN", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 14, 'EXT_ARTIKEL_NR', 19, 'EXT_ARTIKEL_NR')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE EXT_ARTIKEL_NR", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 15, 'EXT_ARTIKEL_BEZ', 20, 'EXT_ARTIKEL_BEZ')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE EXT_ARTIKEL_BEZ", _sCategory);
                // The later types keep the same offset of 5 with a gap in the numbering: 25→30,
                // 26→31, 30→35 and 31→36.
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 25, 'BESTELL_DATUM', 30, 'BESTELL_DATUM')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE BESTELL_DATUM", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 26, 'BESTELLER', 31, 'BESTELLER')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE BESTELLER", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 30, 'INT_LIEFERANT', 35, 'INT_LIEFERANT')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE INT_LIEFERANT", _sCategory);
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 31, 'EXT_LIEFERANT', 36, 'EXT_LIEFERANT')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE EXT_LIEFERANT", _sCategory);
                // WE_DATUM does not follow the offset: type 37 maps to external index 4.
                if (iRetVal != -1) iRetVal = l1.RunCommandUD(@"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 37,  'WE_DATUM', 4, 'WE_DATUM')", "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE WE_DATUM", _sCategory);
            }
            // A -1 partway through leaves the rows inserted before it in the table; only the
            // statements after it are skipped.
            if (-1 == iRetVal)
            {
                // The message names the table and profile as well as the GUID, matching the
                // pattern of the other steps.
                string sMessage = "Fehler beim Updatevorgang: D7279F1B-EFF7-4354-8B94-E7EFB7C96077 - SYS_CSV2ORDER_FIELDIDX - Set default values for STD_PROFILE_UC_WE";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        
        // ########################################################### RELEASE ***5.0.3.0*** ###########################################################


        [UpdateUID("6CEEFEAD-63B9-46E3-A618-880115B24300")]
        void AlterTable_SYS_UEDIRS_addCol_AutoImport(CL1 l1)
        {
            int iRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MsSQL)
            {
                // Declaring the column not null with default 0 lets the statement run on a table
                // that already has rows, each of which receives 0.
                iRetVal = l1.RunCommandUD(@"alter table SYS_UEDIRS add AUTOIMPORT int not null default 0", "Alter Table SYS_UEDIRS", _sCategory);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
            {
                // MySQL spells the type int(11) and needs the explicit "column" keyword; the
                // default of 0 is the same as in the SQL Server branch.
                iRetVal = l1.RunCommandUD(@"alter table SYS_UEDIRS add column AUTOIMPORT int(11) not null default 0;", "Alter Table SYS_UEDIRS", _sCategory);
            }

            // As in the other steps, only a -1 from the one statement triggers the error path; an
            // unsupported DbType leaves iRetVal at 0.
            if (-1 == iRetVal)
            {
                string sMessage = "Fehler beim Updatevorgang: 6CEEFEAD-63B9-46E3-A618-880115B24300 - SYS_UEDIRS - Add Coll AUTOIMPORT";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }
    }
}
