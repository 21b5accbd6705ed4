/*
 * Applies schema and data updates to tables such as SYS_MAND_KASSE, WF_PFLICHTFELDER,
 * GRUPPENRECHTE, SYS_WF_DECISIONS, SYS_WF_ARC, SYS_BU_SPLIT, SYS_DMS_HEFT, SYS_DMS_JOBS, ERPQUERY
 * and EVENT_LEVEL_DESCRIP. Each update is a private method tagged with an UpdateUID GUID and takes
 * the CL1 instance through which it runs SQL. Most methods branch on l1.ConnectionContext.DbType:
 * MSSQL gets T-SQL or scripts from global::L1.MSSQL, and any other type gets MySQL syntax or
 * scripts from global::L1.MYSQL. Two methods act only when the type is MySql and do nothing
 * otherwise. A -1 from RunCommandUD is treated as failure and becomes a logged exception whose
 * German message carries the method's GUID.
 */
using System;
using System.Data.Odbc;

using System.Linq;
using System.Windows.Forms;
using UAManagement.Logging;

using Dralalio.Context;
using System.Data;


namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        #region Update
        #region 2012
        #region 1
        /// <summary>
        /// Creates SYS_MAND_KASSE from a stored script. Only the non-MSSQL branch drops an existing
        /// table first.
        /// </summary>
        [UpdateUID("371E0DE0-8F92-4868-B8E3-732B4D9A9832")]
        void CreateTable_SYS_MAND_KASSE(CL1 l1)
        {
            // A command returning -1 sets this to -1 and throws, and only then does the catch log,
            // report and rethrow. Any other exception, such as one thrown inside RunCommandUD
            // before it returns, is rethrown as it is without being logged or reported.
            int miResult = 0;
            try
            {
                // Any DbType other than MSSQL falls into the else branch and gets the MySQL
                // scripts, so a new database type would also receive MySQL syntax here.
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_Create_Sys_Mand_Kasse, "Create Table SYS_MAND_KASSE", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    // This drop runs before the create so the create finds no table of that name,
                    // but any rows already in SYS_MAND_KASSE are lost. The create on the next line
                    // runs only if the drop did not return -1.
                    if ((miResult = l1.RunCommandUD("DROP TABLE IF EXISTS SYS_MAND_KASSE", "Delete Table SYS_MAND_KASSE", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_Create_Sys_Mand_Kasse, "Create Table SYS_MAND_KASSE", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 371E0DE0-8F92-4868-B8E3-732B4D9A9831 - Create Table SYS_MAND_KASSE" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
                else
                {
                    throw;
                }
            }
        }
        #endregion
        #endregion
        #region 2013
        #region 1

        /// <summary>
        /// Creates WF_PFLICHTFELDER from the script that matches the database type.
        /// </summary>
        [UpdateUID("B83BF119-571E-439F-8E53-B9B5106532C7")]
        void CreateTable_WF_PFLICHTFELDER(CL1 l1)
        {
            // The catch below reacts only when miResult is -1. Any other exception, for example
            // one thrown inside RunCommandUD, is caught and dropped, and the method returns
            // normally. Most of the methods below follow this same pattern.
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_WF_PFLICHTFELDER_Table, "Create Table WF_PFLICHTFELDER", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_WF_PFLICHTFELDER, "Create Table WF_PFLICHTFELDER", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                // miResult can only be -1 here if one of the checks above threw, because any
                // command returning -1 throws at once.
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: B83BF119-571E-439F-8E53-B9B5106532C7 - Create Table WF_PFLICHTFELDER" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }

        #endregion
        #endregion

        #region 2016
        /// <summary>
        /// Resets the SYSTEM:WORKFLOWS:UNGEBUNDEN right for every group. It runs the same SQL on
        /// both database types, with no DbType branch.
        /// </summary>
        [UpdateUID("789A1D30-7A15-434B-89A8-4285225CFE3D")]
        void UpdateTable_GRUPPENRECHTE_UNGEBUNDEN2(CL1 l1)
        {
            int miResult = 0;
            try
            {
                // Deleting first means a second run does not add the rows twice. If the insert
                // then fails, the right is left removed for all groups.
                if ((miResult = l1.RunCommandUD("delete from GRUPPENRECHTE where ARO='SYSTEM:WORKFLOWS:UNGEBUNDEN';", "Update Table GRUPPENRECHTE", _sCategory, 600)) == -1) { throw new Exception(); }

                // Adds one row per GRUPPE name with LESEN and LOESCHEN set to 'N' and SCHREIBEN
                // set to 'J'. For example, groups A and B give two rows: (A, ARO, N, N, J) and (B,
                // ARO, N, N, J).
                if ((miResult = l1.RunCommandUD(@"insert into GRUPPENRECHTE(NAME, ARO, LESEN,LOESCHEN,SCHREIBEN) 
                                                (
                                                select NAME, 'SYSTEM:WORKFLOWS:UNGEBUNDEN','N','N','J' from GRUPPE
                                                )", "Update Table GRUPPENRECHTE", _sCategory, 600)) == -1) { throw new Exception(); }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    // Unlike most methods here, this error path only logs and throws. It raises no
                    // FireStausMessage.
                    string sError = "Fehler beim Updatevorgang: 789A1D30-7A15-434B-89A8-4285225CFE3D" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    throw new Exception(sError);
                }
            }
        }


        /// <summary>
        /// Creates SYS_BU_MAPPING from the MSSQL or MySQL table script.
        /// </summary>
        [UpdateUID("C74EFAF1-07D9-443C-85E5-B7949DD866A8")]
        void Create_SYS_BU_MAPPING(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_BU_MAPPING_Table, "create table  SYS_BU_MAPPING", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_BU_MAPPING_Table, "create table  SYS_BU_MAPPING", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: C74EFAF1-07D9-443C-85E5-B7949DD866A8 -  create table  SYS_BU_MAPPING" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }


        /// <summary>
        /// Adds ROLE_INFO and ADRESSAT_ART to SYS_WF_DECISIONS, so that table must already exist.
        /// ADRESSAT_ART is nullable with a default of -1. On SQL Server, rows that already exist
        /// get NULL and only later inserts get -1. On MySQL, existing rows are filled with -1.
        /// </summary>
        [UpdateUID("E9DE35FD-C4A9-4C8E-B330-EE36EF4E9763")]
        void AlterTable_SYS_WF_DECISIONS_AddROLE_INFO_ADRESSAT_ART(CL1 l1)
        {
            int miResult = 0;
            try
            {

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    // The two ALTERs run one by one. If the second returns -1, ROLE_INFO stays
                    // added, and a rerun would then fail on this first ALTER because the column
                    // already exists.
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_DECISIONS add ROLE_INFO varchar(64) NULL;", "Alter Table SYS_WF_DECISIONS", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_DECISIONS add ADRESSAT_ART int default -1;", "Alter Table SYS_WF_DECISIONS", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    // MySQL syntax uses "add Column" where the MSSQL branch writes only "add". The
                    // rest of the column definition is the same.
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_DECISIONS add Column ROLE_INFO varchar(64) NULL;", "Alter Table SYS_WF_DECISIONS", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_DECISIONS add Column ADRESSAT_ART int default -1;", "Alter Table SYS_WF_DECISIONS", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: E9DE35FD-C4A9-4C8E-B330-EE36EF4E9763 - Alter Table SYS_WF_DECISIONS_Add ROLE_INFO ADRESSAT_ART  " + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates SYS_WF_DECISIONS and then a composite index on (KUERZEL, WF_INSTANCEID). The
        /// index statement needs the table to exist, so the order matters.
        /// </summary>
        [UpdateUID("CB59D90E-4164-473B-B515-4812F5487F6F")]
        void CreateTable_SYS_WF_DECISIONS(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_WF_DECISIONS_Table, "Alter Table SYS_WF_DECISIONS", _sCategory, 600)) == -1) { throw new Exception(); }
                    // SQL Server gets a separate CREATE INDEX statement.
                    if ((miResult = l1.RunCommandUD("create index IDX_SYS_WF_DECISIONS on SYS_WF_DECISIONS(KUERZEL,WF_INSTANCEID);", "Create index IDX_SYS_WF_DECISIONS", _sCategory, 600)) == -1) { throw new Exception(); }

                }
                else
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_WF_DECISIONS, "Alter Table SYS_WF_DECISIONS", _sCategory, 600)) == -1) { throw new Exception(); }
                    // MySQL adds the same index through ALTER TABLE ... ADD INDEX, under the same
                    // name and on the same columns.
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_DECISIONS add INDEX IDX_SYS_WF_DECISIONS(KUERZEL,WF_INSTANCEID);", "Create index IDX_SYS_WF_DECISIONS", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: CB59D90E-4164-473B-B515-4812F5487F6F - Alter Table SYS_WF_DECISIONS" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }


        /// <summary>
        /// Adds the nullable datetime column ABGEHOLT_AM to SYS_WF_ARC. Rows that already exist get
        /// NULL.
        /// </summary>
        [UpdateUID("B1E15543-F5D5-4CF5-93B3-B649E9EA069F")]
        void AlterTable_SYS_WF_ARC_AddABGEHOLT_AM(CL1 l1)
        {
            int miResult = 0;
            try
            {

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_ARC add ABGEHOLT_AM datetime NULL;", "Alter Table SYS_WF_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_ARC add Column ABGEHOLT_AM datetime NULL;", "Alter Table SYS_WF_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: B1E15543-F5D5-4CF5-93B3-B649E9EA069F - Alter Table SYS_WF_ARC_AddABGEHOLT_AM  " + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }


        /// <summary>
        /// Adds the nullable varchar(64) column ABHOLER to SYS_WF_ARC, using the MSSQL or MySQL
        /// form of ALTER TABLE.
        /// </summary>
        [UpdateUID("BA96A463-6F7E-43C7-8A27-9034AAF02FAF")]
        void AlterTable_SYS_WF_ARC_AddABHOLER(CL1 l1)
        {
            int miResult = 0;
            try
            {

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_ARC add ABHOLER varchar(64) NULL;", "Alter Table SYS_WF_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_ARC add Column ABHOLER varchar(64) NULL;", "Alter Table SYS_WF_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: BA96A463-6F7E-43C7-8A27-9034AAF02FAF - Alter Table SYS_WF_ARC_AddABHOLER  " + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Inserts the two WFABLAGESTATUS rows 'Genehmigt' and 'Abgelehnt', both with TYP 1, but
        /// only on MySql. On any other DbType the method does nothing.
        /// </summary>
        [UpdateUID("D6505D61-1CAD-48CF-89E3-084613E9F091")]
        void Update_MYSQL_WFAblageStatus(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MySql)
            {
                try
                {
                    // A -1 here throws inside the try, so the catch below reports again. One
                    // failure thus gives two status messages and two log entries, and the final
                    // message nests the GUID text.
                    if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements("INSERT INTO WFABLAGESTATUS(NAME, TYP) VALUES('Genehmigt', 1)"), "Defaults WFAblageStatus", _sCategory, 600) == -1)
                    {
                        string sError = "Fehler beim Updatevorgang:  D6505D61-1CAD-48CF-89E3-084613E9F091:MYSQL_WFABLAGESTATUS";
                        l1.FireStausMessage(sError, _sCategory, false);
                        CLogger.WriteLogEntry(LogEntryType.Error, sError);
                        throw new Exception(sError);
                    }
                    // Runs only if the first insert did not return -1. If this one fails,
                    // 'Genehmigt' is already inserted.
                    if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements("INSERT INTO WFABLAGESTATUS(NAME, TYP) VALUES('Abgelehnt', 1)"), "Defaults WFAblageStatus", _sCategory, 600) == -1)
                    {
                        string sError = "Fehler beim Updatevorgang: D6505D61-1CAD-48CF-89E3-084613E9F091:MYSQL_WFABLAGESTATUS";
                        l1.FireStausMessage(sError, _sCategory, false);
                        CLogger.WriteLogEntry(LogEntryType.Error, sError);
                        throw new Exception(sError);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the miResult-guarded methods, this catch handles every exception: it
                    // adds the original message after a newline, adds a suffix to the category,
                    // and throws a new exception.
                    string sError = "Fehler beim Updatevorgang: D6505D61-1CAD-48CF-89E3-084613E9F091\n" + ex.Message;
                    l1.FireStausMessage(sError, _sCategory + " Update WFAblageStatus", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    throw new Exception(sError);
                }
            }
        }


        /// <summary>
        /// Creates GRP_WF from the table script for the current database type.
        /// </summary>
        [UpdateUID("B4C9DC43-1473-4B94-8859-48C4D532CFC7")]
        void Create_GRP_WF(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_GRP_WF_Table, "create table  GRP_WF", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_GRP_WF_Table, "create table  GRP_WF", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: B4C9DC43-1473-4B94-8859-48C4D532CFC7 -  create table  GRP_WF" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }
        /// <summary>
        /// Adds the column BU_SLPIT_GUID to SYS_BU_SPLIT_ARC and indexes it as
        /// IDX_BU_SLPIT_ARC_GUID. The index command runs only after the ALTER succeeds.
        /// </summary>
        [UpdateUID("A4811007-2749-46FD-8942-60A45F7B0DA0")]
        void AlterTable_SYS_BU_SPLIT_ARC_AddBU_SLPIT_GUID(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add BU_SLPIT_GUID varchar(64) NULL;", "Alter Table SYS_BU_SPLIT_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("create index IDX_BU_SLPIT_ARC_GUID on SYS_BU_SPLIT_ARC(BU_SLPIT_GUID);", "Create index IDX_BU_SLPIT_ARC_GUID", _sCategory, 600)) == -1) { throw new Exception(); }

                }
                else
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add Column BU_SLPIT_GUID varchar(64) NULL;", "Alter Table SYS_BU_SPLIT_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add INDEX IDX_BU_SLPIT_ARC_GUID(BU_SLPIT_GUID);", "Create index IDX_BU_SLPIT_ARC_GUID", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang: A4811007-2749-46FD-8942-60A45F7B0DA0 - Alter Table SYS_BU_SPLIT_ARC Add BU_SLPIT_GUID; create index IDX_BU_SLPIT_ARC_GUID" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Fills SYS_BU_SPLIT.BU_SLPIT_GUID with the uppercase hex MD5 of HEFT_ID joined with
        /// BU_SPLIT_ID as text, then indexes the column. The column must already exist, as added by
        /// AlterTable_SYS_BU_SPLIT_AddBU_SLPIT_GUID. For example, HEFT_ID 'H1' and BU_SPLIT_ID 7
        /// hash the text 'H17'. An MD5 is 16 bytes, so the value is 32 hex characters, which fits
        /// the varchar(64) column.
        /// </summary>
        [UpdateUID("FEFCDD3A-61D9-43A6-B60D-96C3C0A55E8D")]
        void Update_SYS_BU_SPLIT_SetBU_SLPIT_GUID(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {

                    string sSQLQuery;

                    // A separate ODBC connection is opened only to read the server version. It is
                    // closed when the using block ends, before RunCommandUD runs the update.
                    using (OdbcConnection cn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        cn.Open();
                        OdbcCommand c = new OdbcCommand("", cn);
                        bool bMD5Exist = true;

                        c.Parameters.Clear();
                        c.CommandText = "SELECT SERVERPROPERTY('productversion')";
                        // Keeps only the major part of the product version: "15.0.2000.5" splits
                        // into "15", "0", ... and gives "15".
                        string sVersion = c.ExecuteScalar().ToString().Split('.').First();

                        int version;
                        // If the major part does not parse as an int, bMD5Exist stays true and the
                        // CONVERT form is used.
                        if (int.TryParse(sVersion, out version))
                        {
                            if (version < 10)
                            {
                                bMD5Exist = false;
                            }
                        }



                        if (bMD5Exist)
                        {
                            // CONVERT with style 2 turns the HashBytes binary into hex text
                            // without the 0x prefix. This form is used when the major version is
                            // 10 or higher.
                            sSQLQuery = @"update SYS_BU_SPLIT set BU_SLPIT_GUID = CONVERT(NVARCHAR(64), HashBytes('MD5', HEFT_ID + CONVERT(NVARCHAR(9),BU_SPLIT_ID)),2);";
                        }
                        else
                        {
                            // For major versions below 10, fn_varbintohexstr returns text that
                            // starts with "0x". SUBSTRING from position 3 drops those two
                            // characters, and UPPER makes the result uppercase like the style-2
                            // branch.
                            sSQLQuery = @"update SYS_BU_SPLIT set BU_SLPIT_GUID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', HEFT_ID + CONVERT(NVARCHAR(9),BU_SPLIT_ID))), 3, 64));";

                        }
                    };

                    // The index is created after the values are written, so it is built over the
                    // filled column.
                    if (l1.RunCommandUD(sSQLQuery, "Update BU_SLPIT_GUID", _sCategory, 600) == -1) { throw new Exception(); }

                    if (l1.RunCommandUD("create index IDX_BU_SLPIT_GUID on SYS_BU_SPLIT(BU_SLPIT_GUID);", "Create index IDX_BU_SLPIT_GUID", _sCategory, 600) == -1) { throw new Exception(); }


                }
                else
                {
                    // MySQL builds the hash with MD5 over CONCAT and makes it uppercase. The next
                    // line then adds the index through ALTER TABLE.
                    if (l1.RunCommandUD(@"update SYS_BU_SPLIT set BU_SLPIT_GUID = UPPER(CAST(MD5(concat(HEFT_ID, CAST(BU_SPLIT_ID as char(9))))as char(64)) );", "Update BU_SLPIT_GUID", _sCategory, 600) == -1) { throw new Exception(); }
                    if (l1.RunCommandUD("alter table SYS_BU_SPLIT ADD INDEX IDX_BU_SLPIT_GUID(BU_SLPIT_GUID);", "Create index IDX_BU_SLPIT_GUID", _sCategory, 600) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                // This catch handles every exception, not only -1 results. Version-query failures
                // are therefore logged, reported and rethrown too.
                string sError = "Fehler beim Updatevorgang: FEFCDD3A-61D9-43A6-B60D-96C3C0A55E8D - Update Table SYS_BU_SPLIT_ Add BU_SLPIT_GUID; create index IDX_BU_SLPIT_GUID" + ex.Message;
                CLogger.WriteLogEntry(LogEntryType.Error, sError);
                l1.FireStausMessage(sError, _sCategory, false);
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Adds the nullable BU_SLPIT_GUID column to SYS_BU_SPLIT, which
        /// Update_SYS_BU_SPLIT_SetBU_SLPIT_GUID writes into.
        /// </summary>
        [UpdateUID("6A9BE31C-422A-451E-8864-6AC008791526")]
        void AlterTable_SYS_BU_SPLIT_AddBU_SLPIT_GUID(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_BU_SPLIT add BU_SLPIT_GUID varchar(64) NULL;", "Alter Table SYS_BU_SPLIT", _sCategory, 600)) == -1) { throw new Exception(); }

                }
                else
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_BU_SPLIT add Column BU_SLPIT_GUID varchar(64) NULL;", "Alter Table SYS_BU_SPLIT", _sCategory, 600)) == -1) { throw new Exception(); }

                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang:  6A9BE31C-422A-451E-8864-6AC008791526B - Alter Table SYS_BU_SPLIT Add BU_SLPIT_GUID" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }


        /// <summary>
        /// Adds WF_BEGIN_ARCHIVID and WF_END_ARCHIVID as nullable varchar(64) columns to
        /// SYS_DMS_HEFT. The second ALTER runs only after the first succeeds.
        /// </summary>
        [UpdateUID("99A9EF74-2E5E-45EC-8E32-731F7ECFCA54")]
        void AlterTable_SYS_DMS_HEFT_AddWF_ARCHIVID_Fields(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_DMS_HEFT Add WF_BEGIN_ARCHIVID varchar(64) NULL", "Alter Table SYS_DMS_HEFT", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_DMS_HEFT Add WF_END_ARCHIVID varchar(64) NULL", "Alter Table SYS_DMS_HEFT", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_DMS_HEFT Add Column WF_BEGIN_ARCHIVID varchar(64) NULL", "Alter Table SYS_DMS_HEFT", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_DMS_HEFT Add Column WF_END_ARCHIVID varchar(64) NULL", "Alter Table SYS_DMS_HEFT", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang:  99A9EF74-2E5E-45EC-8E32-731F7ECFCA54 - SYS_DMS_HEFT_AddWF_ARCHIVID_FieldsD" + ex.Message;
                    // This path calls FireStausMessage before it writes the log entry.
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Adds the same pair of archive-id columns to SYS_WF_ARC. A failure on the second ALTER
        /// leaves WF_BEGIN_ARCHIVID already added.
        /// </summary>
        [UpdateUID("FDB850BD-FDD0-40A9-B447-110B264D9454")]
        void AlterTable_SYS_WF_ARC_AddWF_ARCHIVID_Fields(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_ARC Add WF_BEGIN_ARCHIVID varchar(64) NULL", "Alter Table SYS_WF_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_ARC Add WF_END_ARCHIVID varchar(64) NULL", "Alter Table SYS_WF_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_ARC Add Column WF_BEGIN_ARCHIVID varchar(64) NULL", "Alter Table SYS_WF_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_WF_ARC Add Column WF_END_ARCHIVID varchar(64) NULL", "Alter Table SYS_WF_ARC", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang:  FDB850BD-FDD0-40A9-B447-110B264D9454 - SYS_WF_ARC_AddWF_ARCHIVID_FieldsD" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Adds WF_BEGIN_ARCHIVID and then WF_END_ARCHIVID to SYS_DMS_JOBS, both nullable
        /// varchar(64).
        /// </summary>
        [UpdateUID("103D71FB-FF80-4E82-B55E-88108106257B")]
        void AlterTable_SYS_DMS_JOBS_AddWF_BEGIN_ARCHIVID(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_DMS_JOBS Add WF_BEGIN_ARCHIVID varchar(64) NULL", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_DMS_JOBS Add WF_END_ARCHIVID varchar(64) NULL", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1) { throw new Exception(); }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD("alter table SYS_DMS_JOBS Add Column WF_BEGIN_ARCHIVID varchar(64) NULL", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1) { throw new Exception(); }
                    if ((miResult = l1.RunCommandUD("alter table SYS_DMS_JOBS Add Column WF_END_ARCHIVID varchar(64) NULL", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    string sError = "Fehler beim Updatevorgang:  103D71FB-FF80-4E82-B55E-88108106257B - SYS_DMS_JOBS-WF_*_ARCHIVEID" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    l1.FireStausMessage(sError, _sCategory, false);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates ERPQUERY from the script for the current database type.
        /// </summary>
        [UpdateUID("BD516A0C-9308-43D0-B68E-CE26280C06C6")]
        void Create_ERPQUERY(CL1 l1)
        {
            int miResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_ERPQUERY_Table, "Create ERPQUERY", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if ((miResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_ERPQUERY, "Create ERPQUERY", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
            }
            catch (Exception ex)
            {
                if (miResult == -1)
                {
                    // This message puts the exception text after a newline, and the status
                    // category gets a " Create ERPQUERY" suffix.
                    string sError = "Fehler beim Updatevorgang: BD516A0C-9308-43D0-B68E-CE26280C06C6\n" + ex.Message;
                    l1.FireStausMessage(sError, _sCategory + " Create ERPQUERY", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// On MySql only, rebuilds EVENT_LEVEL_DESCRIP. It copies every row into a new table with
        /// INTWERT as the primary key, drops the old table, and renames the copy into its place. On
        /// any other DbType nothing happens.
        /// </summary>
        [UpdateUID("6100D6B1-C3F0-48C0-9F30-8D228AFE784B")]
        void Convert_EVENT_LEVEL_DESCRIP_Table(CL1 l1)
        {
            // One fixed message serves every failure in this method. None of the caught
            // exception's text is added to it.
            string sError = "Fehler beim Updatevorgang: 6100D6B1-C3F0-48C0-9F30-8D228AFE784B :Convert EVENT_LEVEL_DESCRIP";
            // IF NOT EXISTS reuses a _TMP table left from an earlier run. Rows already in it can
            // then clash with copied rows on the INTWERT key.
            string upsstring = @"  CREATE TABLE IF NOT EXISTS EVENT_LEVEL_DESCRIP_TMP  (
    INTWERT int NOT NULL,
	DESCRIPT varchar(255) NULL,
    PRIMARY KEY (INTWERT)
)";

            if (l1.ConnectionContext.DbType == DBType.MySql)
            {
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(upsstring), "Convert EVENT_LEVEL_DESCRIP", _sCategory, 600) == -1)
                {
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sError);
                    throw new Exception(sError);
                }

                // The copy runs on its own ODBC connection instead of RunCommandUD, because it
                // must read each row and insert it with parameters.
                using (OdbcConnection cn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    cn.Open();
                    OdbcCommand c = new OdbcCommand("", cn);

                    // alten inhalt kopieren
                    c.CommandText = "select * from EVENT_LEVEL_DESCRIP";

                    using (OdbcDataReader dr = c.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // ODBC binds "?" markers by position, so the order of the two
                            // AddWithValue calls below must match INTWERT, DESCRIPT.
                            string ssql = "insert into EVENT_LEVEL_DESCRIP_TMP( INTWERT, DESCRIPT ) values ( ?,? );";

                            try
                            {
                                OdbcCommand cmdInsert = new OdbcCommand(ssql, cn);

                                cmdInsert.Parameters.AddWithValue("", dr["INTWERT"]);
                                cmdInsert.Parameters.AddWithValue("", dr["DESCRIPT"]);

                                // The scalar result is not used; the call only runs the insert.
                                cmdInsert.ExecuteScalar();
                            }
                            catch (Exception)
                            {
                                // Any failed insert stops the copy. A duplicate INTWERT, which the
                                // new primary key rejects, is one example. The old table is kept,
                                // and the partly filled _TMP table stays behind.
                                l1.FireStausMessage(sError, _sCategory + " Insert Entrys", false);
                                CLogger.WriteLogEntry(LogEntryType.Error, sError);
                                throw new Exception(sError);
                            }
                        }
                    }

                    try
                    {
                        // Alte Tabelle löschen
                        OdbcCommand cmd = new OdbcCommand("DROP TABLE EVENT_LEVEL_DESCRIP", cn);
                        // The drop comes after every row has been copied. If it succeeds but the
                        // rename below fails, the data is left only in EVENT_LEVEL_DESCRIP_TMP.
                        cmd.ExecuteNonQuery();

                        // Renaming gives the new table the old name, so code that reads
                        // EVENT_LEVEL_DESCRIP needs no change.
                        cmd = new OdbcCommand("RENAME TABLE EVENT_LEVEL_DESCRIP_TMP TO EVENT_LEVEL_DESCRIP", cn);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        l1.FireStausMessage(sError, _sCategory + " Rename EVENT_LEVEL_DESCRIP_TMP", false);
                        CLogger.WriteLogEntry(LogEntryType.Error, sError);
                        throw new Exception(sError);
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
