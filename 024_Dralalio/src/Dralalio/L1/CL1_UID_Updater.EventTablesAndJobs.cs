/*
 * Schema and data migration steps for the event, display-mask, job and archive tables, each a
 * private method tagged with an UpdateUID GUID that takes a CL1 supplying the database type,
 * connection string, command runner and status reporting. The convert steps run only on MySQL:
 * each creates a _TMP twin of a table, copies every row into it over ODBC, then drops the source
 * and renames the twin to the source name. The rename, alter and create steps either skip SQL
 * Server or pick SQL Server or MySQL syntax by DbType. The last two steps insert, when missing,
 * the archive SYSTEM, shelf SYSTEM:JOBS and folder SYSTEM:JOBS:ARCHIVIERT, and the group
 * Archivierte Jobs with read-only rights on that folder. Reported failures go to FireStausMessage
 * and CLogger with the step's GUID and are raised as a new Exception carrying that text.
 */
using System;
using System.Data;
using System.Data.Common; 
using UAManagement.Logging;
using Dralalio.Context;
 
namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {

        #region DbMigration ( private )


        /// <summary>
        /// Rebuilds EVENT_MODUL_DESCRIP on MySQL only; for any other DbType the method returns
        /// without touching the database. The GUID in the attribute is repeated in sErrorOnCreating
        /// so a logged failure names this step.
        /// </summary>
        [UpdateUID("D1977738-A49D-4E6B-8425-38F8A32099E5")]
        private void Convert_EVENT_MODUL_DESCRIP_Table(CL1 l1)
        {

            // One message serves every failure in this method; where it failed shows only in the
            // category suffix passed to FireStausMessage.
            var sErrorOnCreating = "Fehler beim Updatevorgang: D1977738-A49D-4E6B-8425-38F8A32099E5 :Convert EVENT_MODUL_DESCRIP";
            // IF NOT EXISTS lets creation succeed when a TMP table already exists; such a table is
            // reused as it stands, with any rows already in it.
            string sTmpTable = @"  CREATE TABLE IF NOT EXISTS EVENT_MODUL_DESCRIP_TMP  (
    INTWERT int NOT NULL,
	DESCRIPT varchar(255) NULL,
    PRIMARY KEY (INTWERT)
)";


            if (l1.ConnectionContext.DbType == DBType.mysql)
            {
                // RunCommandUD signals failure by returning -1, after the DDL has passed through
                // RemoveGoAndUseStatements; on -1 the step stops before any data is copied.
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(sTmpTable), "Convert EVENT_MODUL_DESCRIP", _sCategory) == -1)
                {
                    l1.FireStausMessage(sErrorOnCreating, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }



                // Daten übernehmen:


                using (var conn = new System.Data.Odbc.OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    // The copy runs on its own ODBC connection opened from UnidesConnectionString;
                    // the using block closes it on every exit, the throws below included.
                    conn.Open();
                    System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand("", conn);
                    command.CommandText = "select * from EVENT_MODUL_DESCRIP";

                    // Rows are inserted on the same connection while this reader is still walking
                    // the source table.
                    using (System.Data.Odbc.OdbcDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {

                            // ODBC binds ? markers by position, so the empty parameter names are
                            // ignored and the AddWithValue order must match the column list:
                            // INTWERT first, DESCRIPT second.
                            string sInsertCommand = @"insert into EVENT_MODUL_DESCRIP_TMP( INTWERT, DESCRIPT ) values ( ?,? );";

                            try
                            {
                                var cmd = new System.Data.Odbc.OdbcCommand(sInsertCommand, conn);
                                // Values are passed as read, so a NULL DESCRIPT arrives as DBNull
                                // and is written as NULL into the nullable TMP column.
                                cmd.Parameters.AddWithValue("", dataReader["INTWERT"]);
                                cmd.Parameters.AddWithValue("", dataReader["DESCRIPT"]);
                                // ExecuteScalar only runs the insert here; its result is
                                // discarded.
                                cmd.ExecuteScalar();
                            }
                            catch (Exception)
                            {

                                // The first failing row aborts the copy; the source table has not
                                // been dropped yet, and rows copied so far stay in the TMP table.
                                l1.FireStausMessage(sErrorOnCreating, _sCategory + " Insert Entrys", false);
                                CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                                throw new Exception(sErrorOnCreating);
                            }
                        }
                    }

                    try
                    {
                        // Drop and rename run only after every row was copied, as two separate
                        // statements: if the drop succeeds and the rename fails, the data exists
                        // only under the TMP name.
                        var cmd = new System.Data.Odbc.OdbcCommand("DROP TABLE EVENT_MODUL_DESCRIP", conn);
                        cmd.ExecuteNonQuery();
                        cmd = new System.Data.Odbc.OdbcCommand("RENAME TABLE EVENT_MODUL_DESCRIP_TMP TO EVENT_MODUL_DESCRIP", conn);
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception)
                    {

                        l1.FireStausMessage(sErrorOnCreating, _sCategory + " Rename EVENT_MODUL_DESCRIP_TMP", false);
                        CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                        throw new Exception(sErrorOnCreating);
                    }
                }
            }
        }


               
        /// <summary>
        /// Same create, copy, drop, rename sequence as Convert_EVENT_MODUL_DESCRIP_Table, applied
        /// to EVENT_ART_DESCRIP with the same two-column layout; it also does nothing unless DbType
        /// is mysql.
        /// </summary>
        [UpdateUID("1A7D2BFC-AD5B-44A5-8665-0640B5402FF5")]
        private void Convert_EVENT_ART_DESCRIP_Table(CL1 l1)
        {

            var sErrorOnCreating = "Fehler beim Updatevorgang: 1A7D2BFC-AD5B-44A5-8665-0640B5402FF5 :Convert EVENT_ART_DESCRIP";
            string sTmpTable = @"  CREATE TABLE IF NOT EXISTS EVENT_ART_DESCRIP_TMP  (
    INTWERT int NOT NULL,
	DESCRIPT varchar(255) NULL,
    PRIMARY KEY (INTWERT)
)";


            if (l1.ConnectionContext.DbType == DBType.mysql)
            {
                // A -1 from creating the TMP table ends the step before the source table is read.
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(sTmpTable), "Convert EVENT_ART_DESCRIP", _sCategory) == -1)
                {
                    l1.FireStausMessage(sErrorOnCreating, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }



                // Daten übernehmen:


                using (var conn = new System.Data.Odbc.OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    conn.Open();
                    System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand("", conn);
                    command.CommandText = "select * from EVENT_ART_DESCRIP";

                    using (System.Data.Odbc.OdbcDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {

                            // Positional binding again: INTWERT must be added before DESCRIPT.
                            string sInsertCommand = @"insert into EVENT_ART_DESCRIP_TMP( INTWERT, DESCRIPT ) values ( ?,? );";

                            try
                            {
                                var cmd = new System.Data.Odbc.OdbcCommand(sInsertCommand, conn);
                                cmd.Parameters.AddWithValue("", dataReader["INTWERT"]);
                                cmd.Parameters.AddWithValue("", dataReader["DESCRIPT"]);
                                cmd.ExecuteScalar();
                            }
                            catch (Exception)
                            {

                                // Any insert error aborts the step while EVENT_ART_DESCRIP is
                                // still intact.
                                l1.FireStausMessage(sErrorOnCreating, _sCategory + " Insert Entrys", false);
                                CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                                throw new Exception(sErrorOnCreating);
                            }
                        }
                    }

                    try
                    {
                        // The source is dropped only after the reader has been disposed and every
                        // row copied; the rename then gives the copy the old name.
                        var cmd = new System.Data.Odbc.OdbcCommand("DROP TABLE  EVENT_ART_DESCRIP", conn);
                        cmd.ExecuteNonQuery();
                        cmd = new System.Data.Odbc.OdbcCommand("RENAME TABLE EVENT_ART_DESCRIP_TMP TO EVENT_ART_DESCRIP", conn);
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception)
                    {

                        l1.FireStausMessage(sErrorOnCreating, _sCategory + " Rename EVENT_ART_DESCRIP_TMP", false);
                        CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                        throw new Exception(sErrorOnCreating);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds EVENTS2 on MySQL in the same create, copy, drop, rename order, here with
        /// fifteen columns keyed by GU_ID.
        /// </summary>
        [UpdateUID("9301527A-43ED-42E6-88CB-9772469CA1D4")]
        private void Convert_EVENTS2_Table(CL1 l1)
        {

            var sErrorOnCreating = "Fehler beim Updatevorgang: 9301527A-43ED-42E6-88CB-9772469CA1D4 :Convert EVENTS2";
            // The column defaults (zero USR_DT, MODUL_ID 9, ART_ID -1, EVENTLEVEL_ID 16) apply
            // only when an insert omits a column, and the insert below always names all fifteen.
            string sTmpTable = @"  CREATE TABLE IF NOT EXISTS EVENTS2_TMP  (
	GU_ID VARCHAR(64) NOT NULL,
	SYS_DT TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP,
	USR_DT TIMESTAMP NOT NULL DEFAULT '0000-00-00 00:00:00',
	BEN_KUERZEL VARCHAR(12) ,
	BEN_NAME VARCHAR(255) ,
	WIN_USRNAME VARCHAR(255) ,
	ASSEMBLYNAME VARCHAR(255) ,
	MODUL_ID INT(11) NULL DEFAULT '9',
	ART_ID INT(11) NULL DEFAULT '-1',
	EVENTLEVEL_ID INT(11) NULL DEFAULT '16',
	EVENTDATA VARCHAR(255) ,
	INFO1 VARCHAR(255) ,
	INFO2 VARCHAR(255) ,
	INFO3 INT(11) NULL DEFAULT NULL,
	INFO4 INT(11) NULL DEFAULT NULL,
	PRIMARY KEY (GU_ID),
	KEY IDX_EVENTS2 (GU_ID)
)";


            if (l1.ConnectionContext.DbType == DBType.mysql)
            {
                // Creation failure is detected only by RunCommandUD returning -1.
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(sTmpTable), "Convert EVENTS2", _sCategory) == -1)
                {
                    l1.FireStausMessage(sErrorOnCreating, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }



                // Daten übernehmen:


                using (var conn = new System.Data.Odbc.OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    conn.Open();
                    System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand("", conn);
                    // select * returns the source columns; each one is then read by name, so a
                    // source without any of the fifteen names makes the indexer throw and the step
                    // abort.
                    command.CommandText = "select * from EVENTS2";

                    using (System.Data.Odbc.OdbcDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {

                            // Fifteen columns and fifteen ? markers; the parameters below must be
                            // added in exactly this column order, since ODBC binds them by
                            // position.
                            string sInsertCommand = @"insert into EVENTS2_TMP( GU_ID,SYS_DT,USR_DT,BEN_KUERZEL,BEN_NAME,WIN_USRNAME,ASSEMBLYNAME,
MODUL_ID,ART_ID,EVENTLEVEL_ID,EVENTDATA,INFO1,INFO2,INFO3,INFO4) values ( ?,?,?,?,?,?,?,?,?,?,?,?,?,?,?);";

                            try
                            {
                                var cmd = new System.Data.Odbc.OdbcCommand(sInsertCommand, conn);
                                // Each value is passed as the reader returned it, so types and
                                // NULLs come straight from the source row.
                                cmd.Parameters.AddWithValue("", dataReader["GU_ID"]);
                                cmd.Parameters.AddWithValue("", dataReader["SYS_DT"]);
                                cmd.Parameters.AddWithValue("", dataReader["USR_DT"]);
                                cmd.Parameters.AddWithValue("", dataReader["BEN_KUERZEL"]);
                                cmd.Parameters.AddWithValue("", dataReader["BEN_NAME"]);
                                cmd.Parameters.AddWithValue("", dataReader["WIN_USRNAME"]);
                                cmd.Parameters.AddWithValue("", dataReader["ASSEMBLYNAME"]);
                                cmd.Parameters.AddWithValue("", dataReader["MODUL_ID"]);
                                cmd.Parameters.AddWithValue("", dataReader["ART_ID"]);
                                cmd.Parameters.AddWithValue("", dataReader["EVENTLEVEL_ID"]);

                                cmd.Parameters.AddWithValue("", dataReader["EVENTDATA"]);
                                cmd.Parameters.AddWithValue("", dataReader["INFO1"]);
                                cmd.Parameters.AddWithValue("", dataReader["INFO2"]);
                                cmd.Parameters.AddWithValue("", dataReader["INFO3"]);
                                cmd.Parameters.AddWithValue("", dataReader["INFO4"]);

                                cmd.ExecuteScalar();
                            }
                            catch (Exception)
                            {

                                // A single failing row stops the whole conversion; EVENTS2 is left
                                // as it was.
                                l1.FireStausMessage(sErrorOnCreating, _sCategory + " Insert Entrys", false);
                                CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                                throw new Exception(sErrorOnCreating);
                            }
                        }
                    }

                    try
                    {
                        // Only reached after the reader loop finished without an error.
                        var cmd = new System.Data.Odbc.OdbcCommand("DROP TABLE  EVENTS2", conn);
                        cmd.ExecuteNonQuery();
                        cmd = new System.Data.Odbc.OdbcCommand("RENAME TABLE EVENTS2_TMP TO EVENTS2", conn);
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception)
                    {

                        // Reported with the Rename suffix whether the drop or the rename failed.
                        l1.FireStausMessage(sErrorOnCreating, _sCategory + " Rename EVENTS2_TMP", false);
                        CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                        throw new Exception(sErrorOnCreating);
                    }
                }
            }
        }


       




        /// <summary>
        /// Rebuilds SYS_ANZEIGEMASKE as SYS_ANZEIGEMASKE_TMP on MySQL; unlike the event conversions
        /// it converts each value before copying it.
        /// </summary>
        [UpdateUID("BFFD66C7-3988-4CEF-964F-F27C5E2D1743")]
        private void Convert_ANZEIGEMASK_Table(CL1 l1)
        {

            var sErrorOnCreating = "Fehler beim Updatevorgang: BFFD66C7-3988-4CEF-964F-F27C5E2D1743 :Convert ANZEIGEMASK";
            // The composite key over MASKNAME, KUERZEL and FELDNAME means a source row repeating
            // an earlier combination makes its insert fail and aborts the step.
            string sTmpTable = @"CREATE TABLE IF NOT EXISTS SYS_ANZEIGEMASKE_TMP (
	MASKNAME VARCHAR(255) NOT NULL,
	KUERZEL VARCHAR(64) NOT NULL,	
	FELDNAME VARCHAR(64) NOT NULL,
	POS INT(11) NULL DEFAULT NULL,
	PRIMARY KEY (MASKNAME, KUERZEL, FELDNAME)
)";

            if (l1.ConnectionContext.DbType == DBType.mysql)
            {
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(sTmpTable), "Convert ANZEIGEMASK", _sCategory) == -1)
                {
                    l1.FireStausMessage(sErrorOnCreating, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }


                // Daten übernehmen:

                using (var conn = new System.Data.Odbc.OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    conn.Open();
                    System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand("", conn);
                    command.CommandText = "select * from SYS_ANZEIGEMASKE";

                    using (System.Data.Odbc.OdbcDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // POS goes through its string form: "12" gives 12, while DBNull, whose
                            // ToString is empty, or any text that is not an integer leaves iPos at
                            // 0, so a NULL position becomes 0 in the copy.
                            int iPos = 0;
                            int.TryParse(dataReader["POS"].ToString(), out iPos);

                            string sInsertCommand = "insert into SYS_ANZEIGEMASKE_TMP(MASKNAME,KUERZEL,FELDNAME,POS) values (?,?,?,?)";
                            try
                            {
                                var cmd = new System.Data.Odbc.OdbcCommand(sInsertCommand, conn);
                                // ToString turns a DBNull key part into an empty string, which the
                                // NOT NULL columns of the TMP table accept.
                                cmd.Parameters.AddWithValue("", dataReader["MASKNAME"].ToString());
                                cmd.Parameters.AddWithValue("", dataReader["KUERZEL"].ToString());
                                cmd.Parameters.AddWithValue("", dataReader["FELDNAME"].ToString());
                                // POS is passed as the parsed int, never as the raw reader value.
                                cmd.Parameters.AddWithValue("", iPos);
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                                // The first row that cannot be inserted ends the step with
                                // SYS_ANZEIGEMASKE untouched.
                                l1.FireStausMessage(sErrorOnCreating, _sCategory + " Insert Entry", false);
                                CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                                throw new Exception(sErrorOnCreating);
                            }
                        }
                    }

                    try
                    {
                        // Drop and rename of the source; a failure here is reported under the
                        // plain category without a suffix.
                        var cmd = new System.Data.Odbc.OdbcCommand("DROP TABLE  SYS_ANZEIGEMASKE", conn);
                        cmd.ExecuteNonQuery();
                        cmd = new System.Data.Odbc.OdbcCommand("RENAME TABLE SYS_ANZEIGEMASKE_TMP TO SYS_ANZEIGEMASKE", conn);
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception)
                    {
                        l1.FireStausMessage(sErrorOnCreating, _sCategory, false);
                        CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                        throw new Exception(sErrorOnCreating);
                    }
                }
            }
        }




        /// <summary>
        /// Brings the table to the name EXTERN_WORKFLOW_USER on every database except SQL Server by
        /// going through the intermediate name EXTERN_WORKFLOW_USER1, so each of the two renames
        /// changes more than letter case.
        /// </summary>
        [UpdateUID("{1C2A3E55-8F30-4493-AEA0-5AAB53215E8E}")]
        private void AlterTable_EXTERN_WORKFLOW_USER_Rename(CL1 l1)
        {
            if (l1.ConnectionContext.DbType != DBType.sqlserver)
            {
                // keine Fehlerauswertung!
                l1.RunCommandUD("RENAME TABLE extern_workflow_user TO EXTERN_WORKFLOW_USER1", "RENAME TABLE extern_workflow_user in MYSQL", _sCategory);
                // Success rests on this second rename alone: a -1 here is reported and thrown,
                // whatever the first rename returned.
                if (l1.RunCommandUD("RENAME TABLE EXTERN_WORKFLOW_USER1 TO EXTERN_WORKFLOW_USER", "RENAME TABLE EXTERN_WORKFLOW_USER1 in MYSQL", _sCategory) == -1)
                {
                    // The braces around the GUID are kept as written in the attribute.
                    var sErrorOnCreating = "Fehler beim Updatevorgang:  {1C2A3E55-8F30-4493-AEA0-5AAB53215E8E} - RENAME TABLE";
                    l1.FireStausMessage(sErrorOnCreating, _sCategory + " RENAME TABLE extern_workflow_user in MYSQL", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);

                }
            }
        }



        /// <summary>
        /// Same two-step rename for sys_uknr, through SYS_UKNR1 to SYS_UKNR, skipped on SQL Server.
        /// </summary>
        [UpdateUID("2BA4F0DE-3A19-4B21-BD23-7EE32E0DBDDC")]
        private void AlterTable_SYS_UKNR_Rename(CL1 l1)
        {
            if (l1.ConnectionContext.DbType != DBType.sqlserver)
            {
                // keine Fehlerauswertung!
                l1.RunCommandUD("RENAME TABLE sys_uknr TO SYS_UKNR1", "RENAME TABLE sys_uknr in MYSQL", _sCategory);
                // Only the rename of the intermediate name is checked; its -1 raises the error.
                if (l1.RunCommandUD("RENAME TABLE SYS_UKNR1 TO SYS_UKNR", "RENAME TABLE SYS_UKNR1 in MYSQL", _sCategory) == -1)
                {
                    var sErrorOnCreating = "Fehler beim Updatevorgang:  2BA4F0DE-3A19-4B21-BD23-7EE32E0DBDDC - RENAME TABLE";
                    l1.FireStausMessage(sErrorOnCreating, _sCategory + " RENAME TABLE sys_uknr in MYSQL", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);

                }
            }
        }

        /// <summary>
        /// Same two-step rename for sys_sammel_email, through SYS_SAMMEL_EMAIL1 to
        /// SYS_SAMMEL_EMAIL, skipped on SQL Server.
        /// </summary>
        [UpdateUID("268C1281-DF95-4BDC-8C11-C7A1A2CEF28F")]
        private void AlterTable_SYS_SAMMEL_EMAIL_Rename(CL1 l1)
        {
            if (l1.ConnectionContext.DbType != DBType.sqlserver)
            {
                // keine Fehlerauswertung!
                l1.RunCommandUD("RENAME TABLE sys_sammel_email TO SYS_SAMMEL_EMAIL1", "RENAME TABLE sys_sammel_email in MYSQL", _sCategory);
                // A -1 from this final rename is the only failure reported.
                if (l1.RunCommandUD("RENAME TABLE SYS_SAMMEL_EMAIL1 TO SYS_SAMMEL_EMAIL", "RENAME TABLE SYS_SAMMEL_EMAIL1 in MYSQL", _sCategory) == -1)
                {
                    var sErrorOnCreating = "Fehler beim Updatevorgang:  268C1281-DF95-4BDC-8C11-C7A1A2CEF28F - RENAME TABLE";
                    l1.FireStausMessage(sErrorOnCreating, _sCategory + " RENAME TABLE sys_sammel_email in MYSQL", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);

                }
            }
        }


        /// <summary>
        /// Adds a nullable int column MANDNR to ARCHIV_FILE_LINKS, so existing rows get NULL in it.
        /// </summary>
        [UpdateUID("AE0465DD-63DA-4E97-862D-F5DB1B94CBF8")]
        private void AlterTable_ARCHIV_FILE_LINKS_Add_MANDNR(CL1 l1)
        {
            var _iCreateResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.sqlserver)
                {
                    // SQL Server takes ADD followed by the column definition; the other branch
                    // uses the ADD COLUMN form.
                    if (l1.RunCommandUD("ALTER TABLE ARCHIV_FILE_LINKS ADD MANDNR int NULL", "Alter Table ARCHIV_FILE_LINKS", _sCategory) == -1)
                        throw new Exception();
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE ARCHIV_FILE_LINKS ADD COLUMN MANDNR int NULL", "Alter Table ARCHIV_FILE_LINKS", _sCategory) == -1)
                        throw new Exception();
                }

            }
            catch (Exception ex)
            {
                if (_iCreateResult == -1)
                {
                    var sErrorOnCreating = "Fehler beim Updatevorgang:  AE0465DD-63DA-4E97-862D-F5DB1B94CBF8\n" + ex.Message;
                    l1.FireStausMessage(sErrorOnCreating, _sCategory + " Alter Table ARCHIV_FILE_LINKS  Add MandNr", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }
            }

        }

        /// <summary>
        /// Adds a nullable varchar(255) column StatusMessage to SYS_JOBS, with the same SQL Server
        /// versus ADD COLUMN split as the MANDNR step.
        /// </summary>
        [UpdateUID("B2D28FFD-F01F-447B-BC15-E87094D8076E")]
        private void AlterTable_SYS_JOBS_Add_StatusMessage(CL1 l1)
        {
            var _iCreateResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.sqlserver)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_JOBS ADD StatusMessage varchar(255) NULL", "Alter Table SYS_JOBS", _sCategory) == -1)
                        throw new Exception();
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_JOBS ADD COLUMN StatusMessage varchar(255) NULL", "Alter Table SYS_JOBS", _sCategory) == -1)
                        throw new Exception();
                }

            }
            catch (Exception ex)
            {
                if (_iCreateResult == -1)
                {
                    var sErrorOnCreating = "Fehler beim Updatevorgang:  B2D28FFD-F01F-447B-BC15-E87094D8076E\n" + ex.Message;
                    l1.FireStausMessage(sErrorOnCreating, _sCategory + " Alter Table SYS_JOBS", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }
            }

        }




        /// <summary>
        /// Creates SYS_JOBS_ARCHIV_ACTIVITY_HEFT from a stored DDL text, choosing the MSSQL or
        /// MYSQL definition by DbType.
        /// </summary>
        [UpdateUID("B1F023A1-C541-48EB-8113-795E829D57EA")]
        private void Create_SYS_JOBS_ARCHIV_ACTIVITY_HEFT(CL1 l1)
        {
            // Holds the RunCommandUD result; the catch reports and rethrows only when it is -1, so
            // an exception thrown inside RunCommandUD, with the value still 0, ends the step
            // without an error.
            var _iCreateResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.sqlserver)
                {
                    // The assignment inside the condition stores the result before the -1 test so
                    // the catch can read it.
                    if ((_iCreateResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_JOBS_ARCHIV_ACTIVITY_HEFT_Table, "Create SYS_JOBS_ARCHIV_ACTIVITY_HEFT", _sCategory)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((_iCreateResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_JOBS_ARCHIV_ACTIVITY_HEFT, "Create SYS_JOBS_ARCHIV_ACTIVITY_HEFT", _sCategory)) == -1)
                        throw new Exception();
                }

            }
            catch (Exception ex)
            {
                // On -1 the bare Exception thrown above has reached here; its default message is
                // appended after a newline to the GUID text.
                if (_iCreateResult == -1)
                {
                    var sErrorOnCreating = "Fehler beim Updatevorgang:  B1F023A1-C541-48EB-8113-795E829D57EA\n" + ex.Message;
                    l1.FireStausMessage(sErrorOnCreating, _sCategory + " Create SYS_JOBS_ARCHIV_ACTIVITY_HEFT", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }
            }

        }


        /// <summary>
        /// Creates SYS_JOBS_ARCHIV_ACTIVITY the same way, from the MSSQL or MYSQL stored
        /// definition.
        /// </summary>
        [UpdateUID("11D87D11-0173-48A8-905B-44E4E720CD18")]
        private void Create_SYS_JOBS_ARCHIV_ACTIVITY(CL1 l1)
        {
            var _iCreateResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.sqlserver)
                {
                    // Result captured for the catch before the -1 check.
                    if ((_iCreateResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_JOBS_ARCHIV_ACTIVITY_Table, "Create SYS_JOBS_ARCHIV_ACTIVITY", _sCategory)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((_iCreateResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_JOBS_ARCHIV_ACTIVITY, "Create SYS_JOBS_ARCHIV_ACTIVITY", _sCategory)) == -1)
                        throw new Exception();
                }

            }
            catch (Exception ex)
            {
                if (_iCreateResult == -1)
                {
                    var sErrorOnCreating = "Fehler beim Updatevorgang:  11D87D11-0173-48A8-905B-44E4E720CD18\n" + ex.Message;
                    l1.FireStausMessage(sErrorOnCreating, _sCategory + " Create SYS_JOBS_ARCHIV_ACTIVITY", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }
            }

        }


        /// <summary>
        /// Creates SYS_JOBS the same way; the StatusMessage column step above alters this table.
        /// </summary>
        [UpdateUID("EAA197A8-E9AE-4A14-9EAF-150AB2E7281C")]
        private void Create_SYS_JOBS(CL1 l1)
        {
            var _iCreateResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.sqlserver)
                {
                    // Result captured for the catch before the -1 check.
                    if ((_iCreateResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_JOBS_Table, "Create SYS_JOBS", _sCategory)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((_iCreateResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_JOBS, "Create SYS_JOBS", _sCategory)) == -1)
                        throw new Exception();
                }

            }
            catch (Exception ex)
            {
                if (_iCreateResult == -1)
                {
                    var sErrorOnCreating = "Fehler beim Updatevorgang:  EAA197A8-E9AE-4A14-9EAF-150AB2E7281C\n" + ex.Message;
                    l1.FireStausMessage(sErrorOnCreating, _sCategory + " Create_SYS_JOBS", false);
                    CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                    throw new Exception(sErrorOnCreating);
                }
            }

        }


        /// <summary>
        /// Ensures the group Archivierte Jobs exists and holds rights SCHREIBEN N, LESEN J,
        /// LOESCHEN N on the folder key SYSTEM:JOBS:ARCHIVIERT; it runs on every DbType and can be
        /// repeated, since the group is inserted only when missing and an existing rights row is
        /// updated instead of duplicated.
        /// </summary>
        [UpdateUID("BDBCE80F-6A8B-45F1-B48B-5C370FEB2F2C")]
        private void Create_GroupSystemJobsArchiviert(CL1 l1)
        {
            try
            {
                using (var conn = new System.Data.Odbc.OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    conn.Open();
                    var command = new System.Data.Odbc.OdbcCommand("", conn);
                    // Group lookup by name with a ? parameter; any returned row counts as the
                    // group existing.
                    command.CommandText = "select NAME from GRUPPE where NAME = ?";
                    command.Parameters.AddWithValue("", "Archivierte Jobs");

                    using (var dataReader = command.ExecuteReader())
                    {
                        if (!dataReader.Read())
                        {
                            // The reader is closed before the next command runs on the same
                            // connection, so no result set is open during the insert.
                            if (!dataReader.IsClosed) dataReader.Close();

                            command = new System.Data.Odbc.OdbcCommand("", conn);
                            command.CommandText = "INSERT INTO GRUPPE(NAME, BESCHR, RECHTE) VALUES (?,?,?)";
                            command.Parameters.AddWithValue("", "Archivierte Jobs");
                            command.Parameters.AddWithValue("", "Ablage für Archivierte Jobs");

                            // A new group gets RECHTE as 255 '0' characters; an existing group
                            // keeps its RECHTE as they are.
                            string rechte = new string('0', 255);
                            command.Parameters.AddWithValue("", rechte);
                            // An insert reporting 0 affected rows becomes an exception whose short
                            // text reaches FireStausMessage through the catch below.
                            if (command.ExecuteNonQuery() == 0) throw new Exception(" Create Gruppe");
                        }
                    }
                    //-----------------------------------
                    command = new System.Data.Odbc.OdbcCommand("", conn);
                    // The rights row keyed by group NAME and ARO is looked up whether or not the
                    // group was just created.
                    command.CommandText = "select ARO from GRUPPENRECHTE  where NAME = ? and ARO = ?";
                    command.Parameters.AddWithValue("", "Archivierte Jobs");
                    command.Parameters.AddWithValue("", "SYSTEM:JOBS:ARCHIVIERT");
                    using (var dataReader = command.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            if (!dataReader.IsClosed) dataReader.Close();
                            command = new System.Data.Odbc.OdbcCommand("", conn);
                            // An existing rights row is overwritten with the same N, J, N values
                            // the insert branch writes, so both paths end in the same state.
                            command.CommandText = "update GRUPPENRECHTE set SCHREIBEN = ?, LESEN = ?, LOESCHEN = ? where NAME = ? and ARO = ?";
                            command.Parameters.AddWithValue("", "N");
                            command.Parameters.AddWithValue("", "J");
                            command.Parameters.AddWithValue("", "N");
                            command.Parameters.AddWithValue("", "Archivierte Jobs");
                            command.Parameters.AddWithValue("", "SYSTEM:JOBS:ARCHIVIERT");
                            if (command.ExecuteNonQuery() == 0) throw new Exception(" Update GruppenRechte");
                        }
                        else
                        {
                            if (!dataReader.IsClosed) dataReader.Close();
                            command = new System.Data.Odbc.OdbcCommand("", conn);
                            // Parameter order follows the column list: NAME, ARO, then SCHREIBEN,
                            // LESEN, LOESCHEN.
                            command.CommandText = "insert into GRUPPENRECHTE (NAME,ARO, SCHREIBEN,LESEN,LOESCHEN) values (?,?,?,?,?)";
                            command.Parameters.AddWithValue("", "Archivierte Jobs");
                            command.Parameters.AddWithValue("", "SYSTEM:JOBS:ARCHIVIERT");
                            command.Parameters.AddWithValue("", "N");
                            command.Parameters.AddWithValue("", "J");
                            command.Parameters.AddWithValue("", "N");
                            if (command.ExecuteNonQuery() == 0) throw new Exception(" Insert GruppenRechte");

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the step ends here, including the short texts thrown above:
                // that text is appended to the category for FireStausMessage, the log entry holds
                // only the GUID message, and the original exception is replaced by a new one.
                var sErrorOnCreating = "Fehler beim Updatevorgang: BDBCE80F-6A8B-45F1-B48B-5C370FEB2F2C";
                l1.FireStausMessage(sErrorOnCreating, _sCategory + " " + ex.Message, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                throw new Exception(sErrorOnCreating);
            }

        }

        /// <summary>
        /// Creates, if missing, the three levels for archived jobs in parent-first order: archive
        /// SYSTEM, REGALE row SYSTEM:JOBS with RNAME JOBS under ANAME SYSTEM, and ORDNER row
        /// SYSTEM:JOBS:ARCHIVIERT with ONAME ARCHIVIERT. The compound keys join the level names
        /// with colons, for example SYSTEM, JOBS and ARCHIVIERT give SYSTEM:JOBS:ARCHIVIERT.
        /// </summary>
        [UpdateUID("6E613910-2B0E-43B3-AC5E-96B0EF151A34")]
        private void Create_SystemJobsArchiviert(CL1 l1)
        {
            try
            {
                using (var conn = new System.Data.Odbc.OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    conn.Open();
                    // The archive name is a constant formatted into the SQL text; the later
                    // lookups use ? parameters instead.
                    var command = new System.Data.Odbc.OdbcCommand(string.Format("select BESCHR, PATH from ARCHIVE where ANAME = '{0}'", "SYSTEM"), conn);

                    using (var dataReader = command.ExecuteReader())
                    {
                        if (!dataReader.Read())
                        {
                            if (!dataReader.IsClosed) dataReader.Close();

                            // The same command object is reused for the insert: it had no
                            // parameters before, so the two added here line up with the two ?
                            // markers, and PATH is written as an empty string literal.
                            command.CommandText = "insert into ARCHIVE(ANAME, BESCHR, PATH) values (?,?, '')";
                            command.Parameters.AddWithValue("", "SYSTEM");
                            command.Parameters.AddWithValue("", "System");
                            if (command.ExecuteNonQuery() == 0) throw new Exception(" Create Archiv");
                        }
                    }

                    command = new System.Data.Odbc.OdbcCommand("", conn);
                    // The shelf is looked up by its compound key AR only.
                    command.CommandText = "select AR from REGALE where AR=?";
                    command.Parameters.AddWithValue("", "SYSTEM:JOBS");
                    using (var dataReader = command.ExecuteReader())
                    {
                        if (!dataReader.Read())
                        {
                            if (!dataReader.IsClosed) dataReader.Close();

                            command = new System.Data.Odbc.OdbcCommand("", conn);
                            // AR, RNAME, ANAME, BESCHR bind in this order; PATH is again a literal
                            // empty string.
                            command.CommandText = "insert into REGALE(AR, RNAME, ANAME, BESCHR, PATH) values (?,?,?,?,'')";
                            command.Parameters.AddWithValue("", "SYSTEM:JOBS");
                            command.Parameters.AddWithValue("", "JOBS");
                            command.Parameters.AddWithValue("", "SYSTEM");
                            command.Parameters.AddWithValue("", "Jobs");
                            if (command.ExecuteNonQuery() == 0) throw new Exception(" Create Regale");
                        }
                    }

                    command = new System.Data.Odbc.OdbcCommand("", conn);
                    // The folder is looked up by its full key, the same ARO that
                    // Create_GroupSystemJobsArchiviert grants rights on.
                    command.CommandText = "select ARO from ORDNER where ARO=?";
                    command.Parameters.AddWithValue("", "SYSTEM:JOBS:ARCHIVIERT");
                    using (var dataReader = command.ExecuteReader())
                    {
                        if (!dataReader.Read())
                        {
                            if (!dataReader.IsClosed) dataReader.Close();

                            command = new System.Data.Odbc.OdbcCommand("", conn);
                            // Parameters follow ARO, ONAME, RNAME, ANAME, BESCHR; BESCHR is the
                            // same text as the group name used for the rights.
                            command.CommandText = "insert into ORDNER(ARO, ONAME, RNAME, ANAME, BESCHR) values (?,?,?,?,?)";
                            command.Parameters.AddWithValue("", "SYSTEM:JOBS:ARCHIVIERT");
                            command.Parameters.AddWithValue("", "ARCHIVIERT");
                            command.Parameters.AddWithValue("", "JOBS");
                            command.Parameters.AddWithValue("", "SYSTEM");
                            command.Parameters.AddWithValue("", "Archivierte Jobs");
                            if (command.ExecuteNonQuery() == 0) throw new Exception(" Create Ordner");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // _sCategory and ex.Message are joined without a space here, unlike in
                // Create_GroupSystemJobsArchiviert; the original exception is dropped after being
                // reported.
                var sErrorOnCreating = "Fehler beim Updatevorgang: 6E613910-2B0E-43B3-AC5E-96B0EF151A34";
                l1.FireStausMessage(sErrorOnCreating, _sCategory + ex.Message, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sErrorOnCreating);
                throw new Exception(sErrorOnCreating);
            }

        }


        #endregion  // DbMigration
    }
}  // namespace
