/*
 * Runs a series of database update steps against tables whose names start with SYS_. The steps
 * drop eight correction columns from SYS_WARENEINGANG and SYS_WARENEINGANG_ARC, add total-price,
 * correction-type, delete-flag, field-name and WE_SCHEIN_NR columns to several tables, and seed a
 * parameter row and field-mapping rows. Each step is a private method that receives the CL1
 * instance, picks SQL by l1.ConnectionContext.DbType and sends it through RunCommandUD. Where a
 * step issues several statements, they are chained so that a result of -1 skips every statement
 * after it. A final -1 is reported as a status message, a warning log entry and an exception. A
 * DbType that a step does not handle leaves its result at 0, so that step changes nothing and
 * raises no error.
 */
using System;
using System.Linq;
using UAManagement.Logging;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        #region Update v5.0.3

        /// <summary>
        /// Drops the quantity and price correction columns from SYS_WARENEINGANG_ARC, but only on
        /// SQL Server. On any other DbType nRetVal stays 0, so no statement runs and the method
        /// returns without an error.
        /// </summary>
        [UpdateUID("045D47B5-DDDF-4184-9454-6A5EE6E99ABC")]
        private void AlterTable_AddColumn_SYS_WARENEINANG_ARC_drop_Colls_CorrectionValues(CL1 l1)
        {
            // Zero means nothing has failed yet. Only a RunCommandUD result of -1 counts as
            // failure, so any other return value lets the chain go on.
            int nRetVal = 0;
            // Only SQL Server gets these drops. sys.columns and OBJECT_ID belong to the SQL Server
            // catalog, so the statements could not run unchanged on MySQL.
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                // The IF EXISTS test on sys.columns makes the server skip a column that is already
                // gone instead of raising an error. This lets the whole step run again on a partly
                // updated table without failing on columns it already removed.
                nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'KORREKTUR_MENGE' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG_ARC')) BEGIN ALTER TABLE SYS_WARENEINGANG_ARC DROP COLUMN KORREKTUR_MENGE END;",
                                  "Alter Table SYS_WARENEINGANG_ARC drop column KORREKTUR_MENGE", _sCategory, 600);

                // Each later drop runs only while no earlier call has returned -1. After the first
                // -1, every remaining if is skipped and nRetVal keeps -1 for the check below.
                // Example: if the KORREKTUR_PREIS drop returns -1, the five drops after it never
                // run, and the two columns dropped before it stay dropped.
                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'MENGE_KORREKTUR_GRUND' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG_ARC')) BEGIN alter table SYS_WARENEINGANG_ARC drop column MENGE_KORREKTUR_GRUND END;",
                                  "Alter Table SYS_WARENEINGANG_ARC drop column MENGE_KORREKTUR_GRUND", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'KORREKTUR_PREIS' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG_ARC')) BEGIN alter table SYS_WARENEINGANG_ARC drop column KORREKTUR_PREIS END;",
                                  "Alter Table SYS_WARENEINGANG_ARC drop column KORREKTUR_PREIS", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'PREIS_KORREKTUR_GRUND' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG_ARC')) BEGIN alter table SYS_WARENEINGANG_ARC drop column PREIS_KORREKTUR_GRUND END;",
                                  "Alter Table SYS_WARENEINGANG_ARC drop column PREIS_KORREKTUR_GRUND", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'MENGE_KORREKTUR_TEXT' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG_ARC')) BEGIN alter table SYS_WARENEINGANG_ARC drop column MENGE_KORREKTUR_TEXT END;",
                                  "Alter Table SYS_WARENEINGANG_ARC drop column MENGE_KORREKTUR_TEXT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'PREIS_KORREKTUR_TEXT' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG_ARC')) BEGIN alter table SYS_WARENEINGANG_ARC drop column PREIS_KORREKTUR_TEXT END;",
                                  "Alter Table SYS_WARENEINGANG_ARC drop column PREIS_KORREKTUR_TEXT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'MENGE_KORREKTUR_TYPE' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG_ARC')) BEGIN alter table SYS_WARENEINGANG_ARC drop column MENGE_KORREKTUR_TYPE END;",
                                  "Alter Table SYS_WARENEINGANG_ARC drop column MENGE_KORREKTUR_TYPE", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'PREIS_KORREKTUR_TYPE' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG_ARC')) BEGIN alter table SYS_WARENEINGANG_ARC drop column PREIS_KORREKTUR_TYPE END;",
                                  "Alter Table SYS_WARENEINGANG_ARC drop column PREIS_KORREKTUR_TYPE", _sCategory, 600);
            }

            // Failure is reported in three ways, in this order: a status message through l1, a
            // warning log entry, and then an exception with the same text. The exception keeps the
            // caller from continuing past this step.
            if (nRetVal == -1)
            {
                // The text carries the same UUID as the attribute, so a logged failure points to
                // exactly this step.
                string sMsg = "Fehler beim Updatevorgang: 045D47B5-DDDF-4184-9454-6A5EE6E99ABC - SYS_WARENEINGANG_ARC - Alter Table SYS_WARENEINGANG_ARC drop Colls Korrektur-Werte";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Issues the same eight guarded drops as the archive step above, here against
        /// SYS_WARENEINGANG itself. It again acts only on SQL Server, so a MySQL connection leaves
        /// the table untouched and reports no error.
        /// </summary>
        [UpdateUID("65D15876-45B7-4B1E-86AD-4D554309D448")]
        private void AlterTable_AddColumn_SYS_WARENEINANG_drop_Colls_CorrectionValues(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                // The ALTER sits inside BEGIN ... END under the IF EXISTS guard, and the same
                // existence test is repeated for each of the eight columns.
                nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'KORREKTUR_MENGE' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG')) BEGIN ALTER TABLE SYS_WARENEINGANG DROP COLUMN KORREKTUR_MENGE END;",
                                  "Alter Table SYS_WARENEINGANG drop column KORREKTUR_MENGE", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'MENGE_KORREKTUR_GRUND' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG')) BEGIN alter table SYS_WARENEINGANG drop column MENGE_KORREKTUR_GRUND END;",
                                  "Alter Table SYS_WARENEINGANG drop column MENGE_KORREKTUR_GRUND", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'KORREKTUR_PREIS' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG')) BEGIN alter table SYS_WARENEINGANG drop column KORREKTUR_PREIS END;",
                                  "Alter Table SYS_WARENEINGANG drop column KORREKTUR_PREIS", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'PREIS_KORREKTUR_GRUND' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG')) BEGIN alter table SYS_WARENEINGANG drop column PREIS_KORREKTUR_GRUND END;",
                                  "Alter Table SYS_WARENEINGANG drop column PREIS_KORREKTUR_GRUND", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'MENGE_KORREKTUR_TEXT' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG')) BEGIN alter table SYS_WARENEINGANG drop column MENGE_KORREKTUR_TEXT END;",
                                  "Alter Table SYS_WARENEINGANG drop column MENGE_KORREKTUR_TEXT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'PREIS_KORREKTUR_TEXT' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG')) BEGIN alter table SYS_WARENEINGANG drop column PREIS_KORREKTUR_TEXT END;",
                                  "Alter Table SYS_WARENEINGANG drop column PREIS_KORREKTUR_TEXT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'MENGE_KORREKTUR_TYPE' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG')) BEGIN alter table SYS_WARENEINGANG drop column MENGE_KORREKTUR_TYPE END;",
                                  "Alter Table SYS_WARENEINGANG drop column MENGE_KORREKTUR_TYPE", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'PREIS_KORREKTUR_TYPE' AND OBJECT_ID = OBJECT_ID(N'SYS_WARENEINGANG')) BEGIN alter table SYS_WARENEINGANG drop column PREIS_KORREKTUR_TYPE END;",
                                  "Alter Table SYS_WARENEINGANG drop column PREIS_KORREKTUR_TYPE", _sCategory, 600);

             }

            // Only a -1 from the last call that actually ran can reach this point, because the
            // chain stops assigning nRetVal after the first -1.
            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 65D15876-45B7-4B1E-86AD-4D554309D448 - SYS_WARENEINGANG - Alter Table SYS_WARENEINGANG drop Colls Korrektur-Werte";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Adds four float total-price columns to SYS_BU_WK_ARC. The SQL is written separately for
        /// each DbType because the T-SQL ALTER TABLE ADD form takes no COLUMN keyword, while MySQL
        /// accepts one. Unlike the drop steps, there is no existence check. So whether a rerun on a
        /// table that already has these columns counts as failure depends on what RunCommandUD
        /// returns for the database error.
        /// </summary>
        [UpdateUID("59142984-5173-41D8-9FFA-DFD046A0F8BE")]
        private void AlterTable_AddColumn_SYS_BU_WK_ARC_add_Colls_GESAMT_PREISE(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                // The columns are added without a default, so existing rows hold NULL in all four
                // totals.
                nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add NETTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK_ARC add NETTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add BRUTTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK_ARC add BRUTTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add KORREKTUR_NETTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK_ARC add KORREKTUR_NETTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add KORREKTUR_BRUTTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK_ARC add KORREKTUR_BRUTTO_PREIS_GESAMT", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL)
            {
                // Only the first MySQL statement writes "add column"; the rest use plain "add".
                // COLUMN is optional in MySQL, so both forms add the column the same way.
                nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column NETTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK_ARC add NETTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add BRUTTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK_ARC add BRUTTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add KORREKTUR_NETTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK_ARC add KORREKTUR_NETTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add KORREKTUR_BRUTTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK_ARC add KORREKTUR_BRUTTO_PREIS_GESAMT", _sCategory, 600);
            }

            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 59142984-5173-41D8-9FFA-DFD046A0F8BE - SYS_BU_WK_ARC - Alter Table SYS_BU_WK_ARC add Colls Gesamt-Preise";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Mirrors the SYS_BU_WK_ARC step for the live SYS_BU_WK table, adding the same four
        /// columns in the same order. The chain stops at the first -1. Example: a failure on
        /// BRUTTO_PREIS_GESAMT leaves NETTO_PREIS_GESAMT added and both correction totals missing.
        /// </summary>
        [UpdateUID("4EFC2C1E-1739-4847-A100-0E7F0125BAE7")]
        private void AlterTable_AddColumn_SYS_BU_WK_add_Colls_GESAMT_PREISE(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add NETTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK add NETTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add BRUTTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK add BRUTTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add KORREKTUR_NETTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK add KORREKTUR_NETTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add KORREKTUR_BRUTTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK add KORREKTUR_BRUTTO_PREIS_GESAMT", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL)
            {
                nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add column NETTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK add NETTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add BRUTTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK add BRUTTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add KORREKTUR_NETTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK add KORREKTUR_NETTO_PREIS_GESAMT", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add KORREKTUR_BRUTTO_PREIS_GESAMT float;",
                                  "Alter Table SYS_BU_WK add KORREKTUR_BRUTTO_PREIS_GESAMT", _sCategory, 600);
            }

            // Reached with -1 only on SQL Server or MySQL. Other DbTypes leave nRetVal at 0 and
            // skip this block.
            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 4EFC2C1E-1739-4847-A100-0E7F0125BAE7 - SYS_BU_WK - Alter Table SYS_BU_WK add Colls Gesamt-Preise";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Adds a single varchar(255) column, so there is no chain here. nRetVal is 0 for a DbType
        /// other than SQL Server or MySQL, and otherwise holds the result of the one call.
        /// </summary>
        [UpdateUID("4E0B27FD-0990-43B2-B923-F9468ECBDA3F")]
        private void AlterTable_AddColumn_SYS_BU_WK_ARC_add_KORREKTUR_MENGE_ART(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add KORREKTUR_MENGE_ART varchar(255);",
                                  "Alter Table SYS_BU_WK_ARC add KORREKTUR_MENGE_ART", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL)
            {
                nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column KORREKTUR_MENGE_ART varchar(255);",
                                  "Alter Table SYS_BU_WK_ARC add KORREKTUR_MENGE_ART", _sCategory, 600);
            }

            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 4E0B27FD-0990-43B2-B923-F9468ECBDA3F - SYS_BU_WK_ARC - Alter Table SYS_BU_WK_ARC add KORREKTUR_MENGE_ART";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Makes the same single-column change as the step above, this time on SYS_BU_WK, so the
        /// live and archive tables both get KORREKTUR_MENGE_ART.
        /// </summary>
        [UpdateUID("F9C60609-8752-40DD-8FD2-9529DA773B61")]
        private void AlterTable_AddColumn_SYS_BU_WK_add_KORREKTUR_MENGE_ART(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add KORREKTUR_MENGE_ART varchar(255);",
                                  "Alter Table SYS_BU_WK add KORREKTUR_MENGE_ART", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL)
            {
                nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add column KORREKTUR_MENGE_ART varchar(255);",
                                  "Alter Table SYS_BU_WK add KORREKTUR_MENGE_ART", _sCategory, 600);
            }

            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: F9C60609-8752-40DD-8FD2-9529DA773B61 - SYS_BU_WK - Alter Table SYS_BU_WK add KORREKTUR_MENGE_ART";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Adds DELETE_FLAG as an int with default 0. The SQL Server form writes default(0) and the
        /// MySQL form writes default 0. Both give 0 to rows inserted later without a value for the
        /// column.
        /// </summary>
        [UpdateUID("80935A28-29BB-4FEA-AE84-8D6EB84A327F")]
        private void AlterTable_AddColumn_SYS_EXT_WE_add_DELETE_FLAG(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                // On SQL Server, adding a nullable column with a default leaves existing rows NULL
                // unless WITH VALUES is given. MySQL fills existing rows with the default. So on
                // older rows, DELETE_FLAG can read NULL on SQL Server and 0 on MySQL.
                nRetVal = l1.RunCommandUD("alter table SYS_EXT_WE add DELETE_FLAG int default(0);",
                                  "Alter Table SYS_EXT_WE add DELETE_FLAG", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL)
            {
                nRetVal = l1.RunCommandUD("alter table SYS_EXT_WE add column DELETE_FLAG int default 0;",
                                  "Alter Table SYS_EXT_WE add DELETE_FLAG", _sCategory, 600);
            }

            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 80935A28-29BB-4FEA-AE84-8D6EB84A327F - SYS_EXT_WE - Alter Table SYS_EXT_WE add DELETE_FLAG";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Adds INT_FIELD_NAME to SYS_CSV2ORDER_FIELDIDX. The FA73038E step further down writes
        /// this column in its insert, so that insert needs a table that already has it.
        /// </summary>
        [UpdateUID("C99497B4-4F66-45FA-83FE-B6B417429EBB")]
        private void AlterTable_AddColumn_SYS_CSV2ORDER_FIELDIDX_add_INT_FIELD_NAME(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                nRetVal = l1.RunCommandUD("alter table SYS_CSV2ORDER_FIELDIDX add INT_FIELD_NAME varchar(255);",
                                  "Alter Table SYS_CSV2ORDER_FIELDIDX add INT_FIELD_NAME", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL)
            {
                nRetVal = l1.RunCommandUD("alter table SYS_CSV2ORDER_FIELDIDX add column INT_FIELD_NAME varchar(255);",
                                  "Alter Table SYS_CSV2ORDER_FIELDIDX add INT_FIELD_NAME", _sCategory, 600);
            }

            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: C99497B4-4F66-45FA-83FE-B6B417429EBB - SYS_CSV2ORDER_FIELDIDX - Alter Table SYS_CSV2ORDER_FIELDIDX add INT_FIELD_NAME";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Seeds the SYSPARA_ parameter INTERVAL_WE_POSTBACK_WF with INT_WERT 120, using insert and
        /// then update. The UPDATE runs only when the INSERT returns -1, so if the insert fails,
        /// any existing rows with that NAME are set to 120 instead.
        /// </summary>
        [UpdateUID("7DD91625-AB00-4511-ABAB-579162F2CC78")]
        private void Insert_STDValues_Postback_WE_Timer(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                // Here a -1 from the INSERT is not final: it triggers the UPDATE, whose result
                // replaces nRetVal. Trace: the INSERT returns -1, the UPDATE returns 1, nRetVal
                // becomes 1 and no exception is thrown. Only if both calls return -1 does the step
                // fail.
                nRetVal = l1.RunCommandUD("INSERT INTO SYSPARA_(NAME, INT_WERT) VALUES ('INTERVAL_WE_POSTBACK_WF', 120)", "INSERT TABLE SYSPARA_", _sCategory, 600);
                if (nRetVal == -1)
                    nRetVal = l1.RunCommandUD("UPDATE SYSPARA_ SET INT_WERT = 120 WHERE NAME = 'INTERVAL_WE_POSTBACK_WF'", "UPDATE TABLE SYSPARA_", _sCategory, 600);
            }
            // This is a separate if rather than an else if. DbType holds one value, though, so at
            // most one of the two identical blocks runs.
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL)
            {
                nRetVal = l1.RunCommandUD("INSERT INTO SYSPARA_(NAME, INT_WERT) VALUES ('INTERVAL_WE_POSTBACK_WF', 120)", "INSERT TABLE SYSPARA_", _sCategory, 600);
                if (nRetVal == -1)
                    nRetVal = l1.RunCommandUD("UPDATE SYSPARA_ SET INT_WERT = 120 WHERE NAME = 'INTERVAL_WE_POSTBACK_WF'", "UPDATE TABLE SYSPARA_", _sCategory, 600);
            }

            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 7DD91625-AB00-4511-ABAB-579162F2CC78 - INTERVAL_WE_POSTBACK_WF - Set default values for INTERVAL_WE_POSTBACK_WF";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Replaces one field mapping of profile STD_PROFILE_UC_WE for field type 37. It deletes
        /// the row at external index 4, then inserts a row that maps type 37 to internal name
        /// WE_DATUM and external column LIEFERDATUM at index 0. SQL Server and MySQL run the same
        /// text.
        /// </summary>
        [UpdateUID("FA73038E-1606-45B6-8766-9112F9A8EEBB")]
        private void Insert_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_UC_WE_3(CL1 l1)
        {
            int nRetVal = 0;
            if ((l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) || (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL))
            {
                nRetVal = l1.RunCommandUD("delete from SYS_CSV2ORDER_FIELDIDX where ID_CSV2ORDER = 'STD_PROFILE_UC_WE' and INT_FIELDTYPE = 37 and EXT_FIELD_IDX = 4 ",
                                    "Delete Entry Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);

                // Guid.NewGuid().ToString("N") gives 32 hex digits without hyphens, a new ID on
                // every call. The insert runs only if the delete did not return -1. The delete
                // matches only EXT_FIELD_IDX 4, so it never matches a row that this insert wrote
                // at index 0.
                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 37,	'WE_DATUM',	0,	'LIEFERDATUM')",
                                    "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
            }

            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: FA73038E-1606-45B6-8766-9112F9A8EEBB - SYS_CSV2ORDER_FIELDIDX - Set default values for STD_PROFILE_UC_WE";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Adds two type-38 mappings without deleting anything first. STD_PROFILE gets
        /// LIEFERANTEN_REFERENZ at external index 12, and STD_PROFILE_UC_WE gets WE_SCHEIN_NR at
        /// index 1. INT_FIELD_NAME is not in the column list, so these rows take whatever the
        /// database default for that column is.
        /// </summary>
        [UpdateUID("36612B29-E6B9-47D5-9346-5D212F1A3016")]
        private void Insert_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_WE_Import(CL1 l1)
        {
            int nRetVal = 0;
            if ((l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) || (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL))
            {
                nRetVal = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 38,  12, 'LIEFERANTEN_REFERENZ')",
                                    "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE LIEFERANTEN_REFERENZ", _sCategory, 600);

                // Runs only if the first insert did not return -1. If the STD_PROFILE insert
                // fails, STD_PROFILE_UC_WE gets no row and the step throws.
                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 38,  1, 'WE_SCHEIN_NR')",
                                    "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE WE_SCHEIN_NR", _sCategory, 600);
            }

            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 36612B29-E6B9-47D5-9346-5D212F1A3016 - SYS_CSV2ORDER_FIELDIDX - Set default values for STD_PROFILES";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        /// <summary>
        /// Adds WE_SCHEIN_NR as varchar(255) to five tables in a fixed order: SYS_EXT_WE,
        /// SYS_BU_WK, SYS_BU_WK_ARC, SYS_WARENEINGANG and then SYS_WARENEINGANG_ARC. The MySQL
        /// branch repeats the same order using "add column".
        /// </summary>
        [UpdateUID("2607C2DA-BB33-4CD8-99DE-475BE9891CF4")]
        private void AlterTable_WE_Tables_addColumn_WE_SCHEIN_NR(CL1 l1)
        {
            int nRetVal = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer) // MSSQLServer
            {
                nRetVal = l1.RunCommandUD("alter table SYS_EXT_WE add WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_EXT_WE add WE_SCHEIN_NR", _sCategory, 600);

                // Each further table is altered only while no earlier call has returned -1. Tables
                // altered before a failure keep their new column, because nothing here reverses
                // them. Example: a -1 on SYS_BU_WK_ARC leaves the column on SYS_EXT_WE and
                // SYS_BU_WK only.
                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_BU_WK add WE_SCHEIN_NR", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_BU_WK_ARC add WE_SCHEIN_NR", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_WARENEINGANG add WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_WARENEINGANG add WE_SCHEIN_NR", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_WARENEINGANG_ARC add WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_WARENEINGANG add WE_SCHEIN_NR", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MYSQL)
            {
                nRetVal = l1.RunCommandUD("alter table SYS_EXT_WE add column WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_EXT_WE add WE_SCHEIN_NR", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK add column WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_BU_WK add WE_SCHEIN_NR", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_BU_WK_ARC add WE_SCHEIN_NR", _sCategory, 600);


                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_WARENEINGANG add column WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_WARENEINGANG add WE_SCHEIN_NR", _sCategory, 600);

                if (nRetVal != -1)
                    nRetVal = l1.RunCommandUD("alter table SYS_WARENEINGANG_ARC add column WE_SCHEIN_NR varchar(255);",
                                  "Alter Table SYS_WARENEINGANG add WE_SCHEIN_NR", _sCategory, 600);
            }

            // The message names the step rather than a single table, because the -1 may have come
            // from any of the five ALTERs.
            if (nRetVal == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 2607C2DA-BB33-4CD8-99DE-475BE9891CF4 - WE_Tables_addColumn_WE_SCHEIN_NR";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Warning, sMsg);
                throw new Exception(sMsg);
            }
        }

        #endregion
    }
}
