/*
 * Each method tagged with an UpdateUID attribute is one database update step that takes a CL1
 * instance and changes schema or seed data, choosing MsSQL or MySQL SQL from
 * l1.ConnectionContext.DbType. Many steps send SQL through l1.RunCommandUD and treat a return of
 * -1 as failure, while others open their own OdbcConnection from UnidesConnectionString when they
 * need query results or bound parameters. A failing step usually reports through FireStausMessage,
 * writes an ERROR log entry and throws a new Exception whose message names its UID, so the caller
 * sees only that text. Two private helpers add missing varchar(255) columns, one per dialect, and
 * are shared by the SYS_BU_MAIN/SYS_BU_SPLIT steps and their _ARC counterparts. Several steps
 * check for existing rows or columns first, so running them again adds only what is missing.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using UAManagement.Logging;
using Dralalio.Context;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Adds DEEP_LINK_ID to SYS_LOGIN_LOGS and then rebuilds V_LOGIN_LOGS so the view exposes
        /// the new column. The view is dropped before it is created because CREATE VIEW fails when
        /// a view of that name already exists.
        /// </summary>
        [UpdateUID("A29D8FAF-22DE-4C28-8BDA-62ECA137BB8F")]
        private void AlterTable_LoginLogs(CL1 l1)
        {
            try
            {
                // MsSQL's ALTER TABLE ... ADD takes no COLUMN keyword, while the other branch uses
                // ADD COLUMN, so the statement text depends on DbType.
                if (l1.ConnectionContext.DbType == DBType.MsSQL)
                    l1.RunCommandUD(@"ALTER TABLE SYS_LOGIN_LOGS ADD DEEP_LINK_ID varchar(256) ", "Alter Table SYS_LOGIN_LOGS", _sCategory, 600);
                else
                    l1.RunCommandUD(@"ALTER TABLE SYS_LOGIN_LOGS ADD COLUMN DEEP_LINK_ID varchar(256)", "Alter Table SYS_LOGIN_LOGS", _sCategory, 600);

                // The return value of the drop is not checked, so this call does not decide
                // success; only the CREATE result further down does.
                l1.RunCommandUD("drop view V_LOGIN_LOGS", "Drop View V_LOGIN_LOGS", _sCategory, 600);

                // The view left-joins the log to the two description tables on INTWERT and to
                // BENUTZER on the user abbreviation. Because the joins are left joins, log rows
                // with no matching description or user still appear, with NULL in those columns.
                string cmdText =
@"
CREATE VIEW V_LOGIN_LOGS as SELECT 
       SERVER_TIME
      ,CLIENT_TIME
      ,EVENT_ART_DESCRIP.DESCRIPT as ACTIVITY
      ,USER_ID
      ,BENUTZER.NAME 
      ,BENUTZER.WIN_KTO_NAME
      ,CLIENT
      ,EVENT_MODUL_DESCRIP.DESCRIPT as MODUL
      ,INFO
      ,DEEP_LINK_ID
  FROM SYS_LOGIN_LOGS
  left join 
  EVENT_MODUL_DESCRIP
  on INTWERT=MODUL_ID
  left join EVENT_ART_DESCRIP
  on EVENT_ART_DESCRIP.INTWERT=SYS_LOGIN_LOGS.ART_ID 
  left join BENUTZER ON SYS_LOGIN_LOGS.USER_ID = BENUTZER.KUERZEL";

                // A -1 from the CREATE is turned into an exception, so it reaches the catch below
                // and gets the same reporting as an error thrown inside RunCommandUD.
                if (l1.RunCommandUD(cmdText, "Create View V_LOGIN_LOGS", _sCategory, 600) == -1)
                    throw new Exception();

            }
            catch
            {
                // Every failure in the try ends here. The new exception carries only this fixed
                // text, not the cause.
                string sMessage = "Fehler beim Updatevorgang: A29D8FAF-22DE-4C28-8BDA-62ECA137BB8F ";

                l1.FireStausMessage(sMessage, _sCategory + " MANDANTEN_ADD_BELEGNUMMER", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Builds a three-level path top-down: the SYSTEM row in ARCHIVE, the SYSTEM:WORKFLOWS row
        /// in REGALE and the SYSTEM:WORKFLOWS:UNGEBUNDEN row in ORDNER. Each level is inserted only
        /// when its select returns no row, so a rerun leaves existing rows untouched. The ORDNER
        /// row repeats the REGALE and ARCHIVE names in RNAME and ANAME.
        /// </summary>
        [UpdateUID("CFFFFB30-04B8-4370-B9C4-EF0B940B1FA3")]
        private void Create_SystemWorkflowsUngebunden(CL1 l1)
        {

            try
            {
                // The using block closes this connection on every exit, including the exceptions
                // thrown below.
                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    con.Open();
                    // The archive name is formatted into the SQL as a fixed literal, so this
                    // command starts with no parameters and can take the two insert parameters
                    // next.
                    OdbcCommand cmd = new OdbcCommand(string.Format("select BESCHR, PATH from ARCHIVE where ANAME = '{0}'", "SYSTEM"), con);

                    using (OdbcDataReader r = cmd.ExecuteReader())
                    {
                        if (!r.Read())
                        {
                            // The reader must be closed before the same command executes again,
                            // because an OdbcCommand refuses to run while its own data reader is
                            // still open.
                            if (!r.IsClosed)
                                r.Close();
                            // ODBC binds ? placeholders by position, so the empty parameter names
                            // do not matter. The order of the AddWithValue calls must match the
                            // order of the placeholders.
                            cmd.CommandText = "insert into ARCHIVE(ANAME, BESCHR, PATH) values (?,?, '')";
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "System");
                            int iRes = cmd.ExecuteNonQuery();
                            // Zero affected rows counts as failure. The exception text " Create
                            // Archiv" reaches the status category through ex.Message in the catch.
                            if (iRes == 0)
                                throw new Exception(" Create Archiv");
                        }
                    }

                    // A fresh command is used because the old one may still hold the two insert
                    // parameters, which would not match the single placeholder of the next query.
                    cmd = new OdbcCommand("", con);

                    cmd.CommandText = "select AR from REGALE where AR=?";
                    // The REGALE key AR joins the archive name and the REGALE name with a colon,
                    // and the ORDNER key below extends it by one more level.
                    cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS");

                    using (OdbcDataReader r = cmd.ExecuteReader())
                    {
                        if (!r.Read())
                        {
                            if (!r.IsClosed)
                                r.Close();
                            // A new command again, because cmd still holds the select parameter
                            // and the insert needs four parameters of its own.
                            cmd = new OdbcCommand("", con);
                            cmd.CommandText = "insert into REGALE(AR, RNAME, ANAME, BESCHR, PATH) values (?,?,?,?,'')";
                            cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "Workflows");
                            int iRes = cmd.ExecuteNonQuery();
                            if (iRes == 0)
                                throw new Exception(" Create Regale");
                        }
                    }
                    cmd = new OdbcCommand("", con);

                    cmd.CommandText = "select ARO from ORDNER where ARO=?";
                    cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS:UNGEBUNDEN");

                    using (OdbcDataReader r = cmd.ExecuteReader())
                    {
                        if (!r.Read())
                        {
                            if (!r.IsClosed)
                                r.Close();
                            cmd = new OdbcCommand("", con);

                            // The five values follow the column order: full key, ORDNER name,
                            // REGALE name, archive name, description.
                            cmd.CommandText = "insert into ORDNER(ARO, ONAME, RNAME, ANAME, BESCHR) values (?,?,?,?,?)";
                            cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS:UNGEBUNDEN");
                            cmd.Parameters.AddWithValue("", "UNGEBUNDEN");
                            cmd.Parameters.AddWithValue("", "WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "Ungebunden");

                            int iRes = cmd.ExecuteNonQuery();
                            if (iRes == 0)
                                throw new Exception(" Create Ordner");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sMessage = "Fehler beim Updatevorgang: CFFFFB30-04B8-4370-B9C4-EF0B940B1FA3";
                // Unlike most steps, this one appends the caught message to the category. For
                // example, a REGALE insert that affected no rows yields _sCategory followed by "
                // Create Regale".
                l1.FireStausMessage(sMessage, _sCategory + ex.Message, false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }


        /// <summary>
        /// Creates SYS_LOCK from a dialect-specific script constant in L1.MSSQL or L1.MYSQL, passed
        /// through CL1.RemoveGoAndUseStatements first. A thrown exception and a -1 return are
        /// handled in two separate places with the same message, and both end in a thrown
        /// exception.
        /// </summary>
        [UpdateUID("F030D118-434C-4860-9941-8665593E1D56")]
        private void Create_SYS_LOCK(CL1 l1)
        {
            int iErg0 = 0;
            try
            {
                // Any DbType other than MsSQL takes the MySQL script. The source label is the
                // fixed text "Unides Update 470" rather than _sCategory.
                if (l1.ConnectionContext.DbType == DBType.MsSQL)
                    iErg0 = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_LOCKS_Table), "Create SYS_LOCK", "Unides Update 470", 600);
                else
                    iErg0 = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_LOCKS), "Create SYS_LOCK", "Unides Update 470", 600);
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: F030D118-434C-4860-9941-8665593E1D56 - Create SYS_LOCK ";
                l1.FireStausMessage(sMessage, _sCategory + " SYS_LOCKS ", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }

            // This check is reached only when RunCommandUD returned without throwing, and -1 is
            // its failure value.
            if (iErg0 == -1)
            {

                string sMessage = "Fehler beim Updatevorgang: F030D118-434C-4860-9941-8665593E1D56 - Create SYS_LOCK ";
                l1.FireStausMessage(sMessage, _sCategory + " Create SYS_LOCK ", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }

        }


        /// <summary>
        /// Adds the NOT NULL column BELEGNUMMER with default 0 to MANDANTEN, then copies SKTOLEN
        /// into it. MySQL needs the COLUMN keyword and uses int(11), while MsSQL uses plain int.
        /// </summary>
        [UpdateUID("D00ED53F-C49A-43CA-895B-92F3E963FFC0")]
        private void AlterTable_MANDANTEN_ADD_BELEGNUMMER(CL1 l1)
        {
            int iErg0 = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MsSQL)
                    iErg0 = l1.RunCommandUD(@"ALTER TABLE MANDANTEN ADD BELEGNUMMER int NOT NULL DEFAULT 0 ", "Alter Table MANDANTEN", _sCategory, 600);
                else
                    iErg0 = l1.RunCommandUD(@"ALTER TABLE MANDANTEN ADD COLUMN BELEGNUMMER int(11) NOT NULL DEFAULT 0", "Alter Table MANDANTEN", _sCategory, 600);
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: D00ED53F-C49A-43CA-895B-92F3E963FFC0 ";

                l1.FireStausMessage(sMessage, _sCategory + " MANDANTEN_ADD_BELEGNUMMER", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }

            // The copy runs only when the ALTER returned 0; any other result ends the method
            // without the copy.
            if (iErg0 == 0)
            {
                // The update has no WHERE clause, so each MANDANTEN row takes its own SKTOLEN; for
                // example, a row with SKTOLEN 5 ends with BELEGNUMMER 5. This call sits outside
                // the try, so an exception from it propagates without the status message and the
                // log entry, and only a -1 is reported.
                iErg0 = l1.RunCommandUD("update MANDANTEN set BELEGNUMMER = SKTOLEN", "Update Table MANDANTEN", _sCategory, 600);
                if (iErg0 == -1)
                {
                    string sMessage = "Fehler beim Updatevorgang: D00ED53F-C49A-43CA-895B-92F3E963FFC0 ";

                    l1.FireStausMessage(sMessage, _sCategory + " Update MANDANTEN Table", false);
                    UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                    throw new Exception(sMessage);
                }
            }
        }

        /// <summary>
        /// Adds LFR_NR_EQ_KTO_NR as a NOT NULL int defaulting to 0, so existing MANDANTEN rows read
        /// 0 afterwards. Unlike the BELEGNUMMER step, no values are copied. A -1 result is reported
        /// after the try block.
        /// </summary>
        [UpdateUID("E1021968-84AE-414B-B622-1D5B5768D997")]
        private void AlterTable_MANDANTEN_ADD_LFR_NR_EQ_KTO_NR(CL1 l1)
        {
            int iErg0 = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MsSQL)
                    iErg0 = l1.RunCommandUD(@"ALTER TABLE MANDANTEN ADD LFR_NR_EQ_KTO_NR int NOT NULL DEFAULT 0 ", "Alter Table MANDANTEN", _sCategory, 600);
                else
                    iErg0 = l1.RunCommandUD(@"ALTER TABLE MANDANTEN ADD COLUMN LFR_NR_EQ_KTO_NR int(11) NOT NULL DEFAULT 0", "Alter Table MANDANTEN", _sCategory, 600);
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: E1021968-84AE-414B-B622-1D5B5768D997 ";

                l1.FireStausMessage(sMessage, _sCategory + " AlterTable_MANDANTEN_ADD_LFR_NR_EQ_KTO_NR", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }

            if (iErg0 == -1)
            {
                string sMessage = "Fehler beim Updatevorgang: E1021968-84AE-414B-B622-1D5B5768D997 ";

                l1.FireStausMessage(sMessage, _sCategory + " Update MANDANTEN Table", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Ensures the SYSTEM archive exists and has a REGALE row ERFASSUNG keyed SYSTEM:ERFASSUNG.
        /// An archive count of 0 inserts the archive and then the REGALE row if it is absent. A
        /// count of 1 only checks the REGALE row. Any other count, or a result that does not parse
        /// as int, does nothing.
        /// </summary>
        [UpdateUID("09CD3F91-7784-43F0-B322-3A2461F732D8")]
        private void CreateErfassungsregal(CL1 l1)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    con.Open();
                    // The COUNT(*) result comes back as an object whose type depends on the
                    // driver, so it is parsed from its string form rather than cast.
                    var cmd = new OdbcCommand("select COUNT(*) from ARCHIVE where ANAME = 'SYSTEM'", con);
                    var result = cmd.ExecuteScalar();
                    int iCount = 0;

                    if (result != null && int.TryParse(result.ToString(), out iCount))
                    {
                        // Example: a fresh database gives iCount 0, so the archive row is
                        // inserted, the REGALE count then gives 0 and the ERFASSUNG row follows. A
                        // second run sees 1, then 1, and inserts nothing.
                        if (iCount == 0)
                        {
                            cmd.CommandText = "insert into ARCHIVE (ANAME, BESCHR, PATH) values ('SYSTEM','System','')";
                            // Affected-row counts of these inserts are not checked; only
                            // exceptions reach the catch.
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "select COUNT(*) from REGALE where RNAME = 'ERFASSUNG' and ANAME = 'SYSTEM';";
                            result = cmd.ExecuteScalar();

                            // iCount is reused for the REGALE count. The short-circuit && lets the
                            // insert run only when the count parsed and is 0.
                            if (result != null && int.TryParse(result.ToString(), out iCount) && iCount == 0)
                            {
                                cmd.CommandText = "insert into REGALE (AR, RNAME, ANAME, BESCHR, PATH) values ('SYSTEM:ERFASSUNG','ERFASSUNG','SYSTEM','Erfassung','')";
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else if (iCount == 1)
                        {
                            // The archive already exists once, so only the REGALE row is checked,
                            // using the same query and insert as the branch above.
                            cmd.CommandText = "select COUNT(*) from REGALE where RNAME = 'ERFASSUNG' and ANAME = 'SYSTEM';";
                            result = cmd.ExecuteScalar();

                            if (result != null && int.TryParse(result.ToString(), out iCount) && iCount == 0)
                            {
                                cmd.CommandText = "insert into REGALE (AR, RNAME, ANAME, BESCHR, PATH) values ('SYSTEM:ERFASSUNG','ERFASSUNG','SYSTEM','Erfassung','')";
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sMessage = "Fehler beim Updatevorgang: 09CD3F91-7784-43F0-B322-3A2461F732D8 - CreateErfassungsregal";
                l1.FireStausMessage(sMessage, _sCategory + " CreateErfassungsregal", false);
                // This step also logs the caught exception's message on a new line after the fixed
                // text, while the rethrown exception still carries only the fixed text.
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, string.Format("{0}{1}{2}", sMessage, Environment.NewLine, ex.Message.ToString()));
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Adds indexes on GRUPPENRECHTE.NAME and GRUPPENRECHTE.ARO. MsSQL gets two CREATE INDEX
        /// statements, run one after another on one command, while the MySQL branch adds both
        /// indexes in a single ALTER TABLE.
        /// </summary>
        [UpdateUID("AE166BA2-26CD-4E33-9C7E-A2C151A3C5C6")]
        private void Create_Index_GRUPPENRECHTE(CL1 l1)
        {
            // Any exception, for instance from an index name that already exists, is discarded by
            // the empty catch below. This step therefore never reports a failure, and the update
            // run carries on.
            try
            {
                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    con.Open();

                    if (l1.ConnectionContext.DbType == DBType.MsSQL)
                    {
                        OdbcCommand cmd = new OdbcCommand("create index IDX_GRUPPENRECHTE_NAME \r\n    on GRUPPENRECHTE (NAME);", con);
                        // If the first index fails, the exception skips the second one.
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "create index IDX_GRUPPENRECHTE_ARO \r\n    on GRUPPENRECHTE (ARO);";
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        OdbcCommand cmd = new OdbcCommand(
@"ALTER TABLE GRUPPENRECHTE
	ADD INDEX IDX_GRUPPENRECHTE_NAME (NAME),
	ADD INDEX IDX_GRUPPENRECHTE_ARO (ARO);", con);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Renames the group 'Orginal-Leser' to 'Original-Leser' in GRUPPE.NAME, GRPBEN.GRPNAME and
        /// GRUPPENRECHTE.NAME, and also sets the GRUPPE description. There is no try block: a -1
        /// from any update is reported and stops the later ones, while earlier updates stay
        /// applied. When no row has the old name, the updates match nothing, so a rerun changes
        /// nothing.
        /// </summary>
        [UpdateUID("63C41D28-007A-4304-9286-61BCC9DA719F")]
        private void Update_ORGINAL_LESER_GRUPPE(CL1 l1)
        {
            if ((l1.RunCommandUD("update GRUPPE set NAME ='Original-Leser', BESCHR = 'Original Belege' where NAME='Orginal-Leser'", "Update GRUPPE", _sCategory, 600)) == -1)
            {
                string sMessage = "Fehler beim Updatevorgang: 63C41D28-007A-4304-9286-61BCC9DA719F - Update GRUPPE";
                l1.FireStausMessage(sMessage, _sCategory + " Update GRUPPE", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }

            if ((l1.RunCommandUD("update GRPBEN set GRPNAME ='Original-Leser' where GRPNAME='Orginal-Leser'", "Update GRPBEN", _sCategory, 600)) == -1)
            {
                string sMessage = "Fehler beim Updatevorgang: 63C41D28-007A-4304-9286-61BCC9DA719F - Update GRPBEN";
                l1.FireStausMessage(sMessage, _sCategory + " Update GRPBEN", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }


            if ((l1.RunCommandUD("update GRUPPENRECHTE set NAME ='Original-Leser' where NAME='Orginal-Leser'", "Update GRUPPENRECHTE", _sCategory, 600)) == -1)
            {
                string sMessage = "Fehler beim Updatevorgang: 63C41D28-007A-4304-9286-61BCC9DA719F - Update GRUPPENRECHTE";
                l1.FireStausMessage(sMessage, _sCategory + " Update GRUPPENRECHTE", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Only the BESCHR of the REGALE row keyed 'SYSTEM:ORGINALE' changes; the key AR itself is
        /// not renamed.
        /// </summary>
        [UpdateUID("74764436-0758-466C-BD2F-F237BB9B41B1")]
        private void Update_REGALE_SysOriginal_Description(CL1 l1)
        {
            if (l1.RunCommandUD("update REGALE set BESCHR = 'Originale' where AR='SYSTEM:ORGINALE'", "Update REGALE SYSTEM:ORGINAL Beschreibung", _sCategory, 600) == -1)
            {
                string sMessage = "Fehler beim Updatevorgang:  74764436-0758-466C-BD2F-F237BB9B41B1 - SYSTEM:ORGINAL Beschreibung";
                l1.FireStausMessage(sMessage, _sCategory + "REGALE Beschreibung ORGINAL", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Creates SYS_TRACKING_RECORDS in the UADMS database, and only for MsSQL. For any other
        /// type, iErg0 stays 0 and the step ends without doing anything. The UADMS connection is
        /// opened before the script runs through RunCommandUADMS and closed after it.
        /// </summary>
        [UpdateUID("BC13FCD4-1679-43E1-AE7E-D53D370C3F96")]
        private void Create_SYS_TRACKING_RECORDS(CL1 l1)
        {
            int iErg0 = 0;
            if (l1.ConnectionContext.DbType == DBType.MsSQL)
            {
                l1.OpenDbUADMS();
                iErg0 = l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_UADMS_SYS_TRACKING_RECORDS), "Create SYS_TRACKING_RECORDS", "UADMS Update 470", 600);
                l1.CloseDbUADMS();
            }

            if (iErg0 == -1)
            {
                string sMessage = "Fehler beim Updatevorgang: BC13FCD4-1679-43E1-AE7E-D53D370C3F96  - SYS_TRACKING_RECORDS";

                l1.FireStausMessage(sMessage, _sCategory + " SYS_TRACKING_RECORDS", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Same pattern as the previous step for SYS_TRACKING_RECORDS_VALUES; each table has its
        /// own UID.
        /// </summary>
        [UpdateUID("6E5EDDC6-9779-48D7-A79D-EA85F78C5DBF")]
        private void Create_SYS_TRACKING_RECORD_VALUES(CL1 l1)
        {
            int iErg0 = 0;
            if (l1.ConnectionContext.DbType == DBType.MsSQL)
            {
                l1.OpenDbUADMS();
                iErg0 = l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_UADMS_SYS_TRACKING_RECORDS_VALUES), "Create SYS_TRACKING_RECORDS_VALUES", "UADMS Update 470", 600);
                l1.CloseDbUADMS();
            }

            if (iErg0 == -1)
            {
                string sMessage = "Fehler beim Updatevorgang:  6E5EDDC6-9779-48D7-A79D-EA85F78C5DBF - SYS_TRACKING_RECORDS_VALUES";
                l1.FireStausMessage(sMessage, _sCategory + " SYS_TRACKING_RECORDS_VALUES", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Creates SYS_ZUGFERD_FIELD_SETTINGS from the script constant for the current dialect. A
        /// DbType that is neither MsSQL nor MySQL leaves iErg0 at 0, so nothing runs. The script
        /// goes to RunCommandUD unchanged, without the RemoveGoAndUseStatements pass used for
        /// SYS_LOCK.
        /// </summary>
        [UpdateUID("F9963386-7082-4187-AD22-B92B415DEADE")]
        private void Create_SYS_ZUGFeRD_Field_Settings(CL1 l1)
        {
            int iErg0 = 0;
            if (l1.ConnectionContext.DbType == DBType.MsSQL)
            {
                iErg0 = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_ZUGFERD_FIELD_SETTINGS_Table, "Create SYS_ZUGFERD_FIELD_SETTINGS", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MySQL)
            {
                iErg0 = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_ZUGFERD_FIELD_SETTINGS, "Create SYS_ZUGFERD_FIELD_SETTINGS", _sCategory, 600);
            }

            if (iErg0 == -1)
            {
                string sMessage = "Fehler beim Updatevorgang: F9963386-7082-4187-AD22-B92B415DEADE - SYS_ZUGFERD_FIELD_SETTINGS";
                l1.FireStausMessage(sMessage, _sCategory + "SYS_ZUGFERD_SETTINGS", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Same shape as the field settings step, creating SYS_ZUGFERD_SETTINGS from its own pair
        /// of script constants.
        /// </summary>
        [UpdateUID("6EE4E4DE-6B12-4D1D-A972-E0A90C63DD79")]
        private void Create_SYS_ZUGFeRD_Settings(CL1 l1)
        {
            int iErg0 = 0;
            if (l1.ConnectionContext.DbType == DBType.MsSQL)
            {
                iErg0 = l1.RunCommandUD(global::L1.MSSQL.MSSQL_ZUGFeRDSettings_Table, "Create SYS_ZUGFERD_SETTINGS", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MySQL)
            {
                iErg0 = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_ZUGFERD_SETTINGS, "Create SYS_ZUGFERD_SETTINGS", _sCategory, 600);
            }

            if (iErg0 == -1)
            {
                string sMessage = "Fehler beim Updatevorgang: 6EE4E4DE-6B12-4D1D-A972-E0A90C63DD75 - SYS_ZUGFERD_SETTINGS";
                l1.FireStausMessage(sMessage, _sCategory + "SYS_ZUGFERD_SETTINGS", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Adds the varchar(255) columns KONTO_BEZ_, GKONTO_BEZ_, KOST_1_BEZ_ and KOST_2_BEZ_ to
        /// SYS_BU_MAIN, and only the last three (splitStrings) to SYS_BU_SPLIT. Both helpers skip
        /// columns that already exist, so a partly applied earlier run is completed instead of
        /// failing on a duplicate column.
        /// </summary>
        [UpdateUID("{729BAA38-B1AC-4C4F-A42C-65159B0CF04B}")]
        private void AlterTable_SYS_BU_MAIN_SPLIT(CL1 l1)
        {
            try
            {
                string[] KontoStrings = { "KONTO_BEZ_", "GKONTO_BEZ_", "KOST_1_BEZ_", "KOST_2_BEZ_" };
                string[] tableStrings = { "SYS_BU_MAIN", "SYS_BU_SPLIT" };
                string[] splitStrings = { "GKONTO_BEZ_", "KOST_1_BEZ_", "KOST_2_BEZ_" };


                // A DbType other than MsSQL or MySQL adds no columns and raises no error.
                if (l1.ConnectionContext.DbType == DBType.MsSQL)
                {
                    AddVarchar255ColumnsToTableMsSql(l1, KontoStrings, tableStrings[0]);
                    AddVarchar255ColumnsToTableMsSql(l1, splitStrings, tableStrings[1]);
                }
                else if (l1.ConnectionContext.DbType == DBType.MySQL)
                {
                    // The MySQL helper needs an open connection for its existence queries. One
                    // connection serves both tables and is closed by the using block.
                    using (OdbcConnection myConnection = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        myConnection.Open();
                        AddVarchar255ColumnsToTableMySql(l1, KontoStrings, myConnection, tableStrings[0]);
                        AddVarchar255ColumnsToTableMySql(l1, splitStrings, myConnection, tableStrings[1]);
                    }
                }
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang:  {729BAA38-B1AC-4C4F-A42C-65159B0CF04B} ";
                l1.FireStausMessage(sMessage, _sCategory + "AlterTable SYS_BU_MAIN_ARC SYS_BU_SPLIT_ARC", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Inserts four SYS_ARC_FELDER rows whose UID and CAPTION hold the same text, all with ART
        /// 4 and SYSTEM 3. MsSQL receives four INSERT statements in one batch, while MySQL gets one
        /// multi-row INSERT. Other DbType values insert nothing.
        /// </summary>
        [UpdateUID("B5FA44AE-8B95-4827-8B13-2D94D9AEDF91")]
        private void Insert_SYS_ARC_FELDER(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MsSQL)
                {
                    // A -1 is turned into an exception so it reaches the catch and gets the step's
                    // reporting.
                    if (l1.RunCommandUD(@"insert into SYS_ARC_FELDER (UID,CAPTION,ART,SYSTEM) values ('Konto Bez.','Konto Bez.',4 ,3 );
insert into SYS_ARC_FELDER (UID,CAPTION,ART,SYSTEM) values ('GKonto Bez.','GKonto Bez.',4 ,3 );
insert into SYS_ARC_FELDER (UID,CAPTION,ART,SYSTEM) values ('Kost 1 Bez.','Kost 1 Bez.',4 ,3 );
insert into SYS_ARC_FELDER (UID,CAPTION,ART,SYSTEM) values ('Kost 2 Bez.','Kost 2 Bez.',4 ,3 );
", "Insert in Table SYS_ARC_FELDER", _sCategory, 600) == -1)
                        throw new Exception();
                }
                else if (l1.ConnectionContext.DbType == DBType.MySQL)
                {
                    if (l1.RunCommandUD(@"insert into SYS_ARC_FELDER (UID,CAPTION,ART,SYSTEM) values 
('Konto Bez.','Konto Bez.',4 ,3 ),
('GKonto Bez.','GKonto Bez.',4 ,3 ),
('Kost 1 Bez.','Kost 1 Bez.',4 ,3 ),
('Kost 2 Bez.','Kost 2 Bez.',4 ,3 );", "Insert in Table SYS_ARC_FELDER", _sCategory, 600) == -1)
                        throw new Exception();
                }
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang:  B5FA44AE-8B95-4827-8B13-2D94D9AEDF91 ";
                l1.FireStausMessage(sMessage, _sCategory + "Insert_SYS_ARC_FELDER", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Deletes any SYS_ARC_FELDER row with UID 'Fälligkeit' and inserts it again with ART 14
        /// and SYSTEM 3, so however many such rows existed, one remains after success. Both
        /// statements are the same for every dialect, so there is no DbType branch.
        /// </summary>
        [UpdateUID("8567CA3D-64BE-4F65-BEE8-600CAA65A5A9")]
        private void Insert_SYS_ARC_FELDER2(CL1 l1)
        {
            try
            {
                // A -1 from the delete throws before the insert, so the insert never runs on top
                // of rows that were not removed.
                if (l1.RunCommandUD(@"
delete from SYS_ARC_FELDER where UID='Fälligkeit'
", "Delete from Table SYS_ARC_FELDER", _sCategory, 600) == -1)
                    throw new Exception();

                if (l1.RunCommandUD(@"
insert into SYS_ARC_FELDER (UID,CAPTION,ART,SYSTEM) values ('Fälligkeit','Fälligkeit',14 ,3 );
", "Insert in Table SYS_ARC_FELDER", _sCategory, 600) == -1)
                    throw new Exception();
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang:  8567CA3D-64BE-4F65-BEE8-600CAA65A5A9 ";
                l1.FireStausMessage(sMessage, _sCategory + "Insert_SYS_ARC_FELDER2", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }

        /// <summary>
        /// Adds each named column as varchar(255) to sTableName unless INFORMATION_SCHEMA.COLUMNS
        /// already lists it for that table name. The check and the ALTER, run through exec of a
        /// string, form one T-SQL batch per column. Table and column names are formatted straight
        /// into both parts. The first -1 throws and leaves the columns added earlier in the loop in
        /// place.
        /// </summary>
        private void AddVarchar255ColumnsToTableMsSql(CL1 l1, string[] strColumArr, string sTableName)
        {
            for (int i = 0; i < strColumArr.Length; i++)
            {
                // Example: for SYS_BU_SPLIT with GKONTO_BEZ_ already present, the first batch does
                // nothing, and the next two add KOST_1_BEZ_ and KOST_2_BEZ_.
                string command = string.Format(
@"if not exists (SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
WHERE TABLE_NAME = '{0}' 
AND  COLUMN_NAME = '{1}') 
exec ('alter table {0} add {1} varchar(255)');", sTableName, strColumArr[i]);

                if (l1.RunCommandUD(command, string.Format("Alter Table {0} add {1}", sTableName, strColumArr[i]), _sCategory, 600) == -1)
                    throw new Exception();
            }
        }
        /// <summary>
        /// This is the MySQL form of the same check. The existence query runs on the caller's open
        /// connection, while the ALTER goes through RunCommandUD. The match is on table and column
        /// name within the connection's current database.
        /// </summary>
        private void AddVarchar255ColumnsToTableMySql(CL1 l1, string[] strColumArr, OdbcConnection con, string sTableName)
        {
            for (int i = 0; i < strColumArr.Length; i++)
            {
                // The flag is reset for each column, so a column found earlier never carries over
                // to the next name.
                bool bColumExists = false;
                using (OdbcCommand colum = new OdbcCommand("", con))
                {
                    // DATABASE() limits the match to the current schema. The table and column
                    // names are bound to the two ? placeholders in that order.
                    colum.CommandText = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS where TABLE_SCHEMA = DATABASE() and TABLE_NAME = ? and COLUMN_NAME = ?";
                    colum.Parameters.AddWithValue("", sTableName);
                    colum.Parameters.AddWithValue("", strColumArr[i]);
                    using (OdbcDataReader r = colum.ExecuteReader())
                    {
                        // Any returned row means the column exists; the row's contents are not
                        // read.
                        if (r.Read())
                        {
                            bColumExists = true;
                        }
                        else
                        {
                            bColumExists = false;
                        }
                    }
                }

                // The && short-circuits, so RunCommandUD runs only for a missing column. A -1
                // throws at the first failed ALTER and leaves earlier additions in place.
                if (!bColumExists && l1.RunCommandUD(string.Format(
                    "ALTER TABLE {0} ADD COLUMN {1} VARCHAR(255)", sTableName, strColumArr[i]),
                    string.Format("Alter Table {0} add column {1}", sTableName, strColumArr[i]), _sCategory, 600) == -1)
                    throw new Exception();
            }
        }


        /// <summary>
        /// Same column additions as AlterTable_SYS_BU_MAIN_SPLIT, applied to SYS_BU_MAIN_ARC with
        /// four columns and to SYS_BU_SPLIT_ARC with three, using the same helpers and the same
        /// skipping of existing columns.
        /// </summary>
        [UpdateUID("1BDFD719-F5AA-402B-B856-F33FD8547BF5")]
        private void AlterTable_SYS_BU_MAIN_SPLIT_ARC(CL1 l1)
        {
            try
            {
                string[] KontoStrings = { "KONTO_BEZ_", "GKONTO_BEZ_", "KOST_1_BEZ_", "KOST_2_BEZ_" };
                string[] tableStrings = { "SYS_BU_MAIN_ARC", "SYS_BU_SPLIT_ARC" };
                string[] splitStrings = { "GKONTO_BEZ_", "KOST_1_BEZ_", "KOST_2_BEZ_" };


                if (l1.ConnectionContext.DbType == DBType.MsSQL)
                {
                    AddVarchar255ColumnsToTableMsSql(l1, KontoStrings, tableStrings[0]);
                    AddVarchar255ColumnsToTableMsSql(l1, splitStrings, tableStrings[1]);
                }
                else if (l1.ConnectionContext.DbType == DBType.MySQL)
                {
                    using (OdbcConnection myConnection = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        myConnection.Open();
                        AddVarchar255ColumnsToTableMySql(l1, KontoStrings, myConnection, tableStrings[0]);
                        AddVarchar255ColumnsToTableMySql(l1, splitStrings, myConnection, tableStrings[1]);
                    }
                }
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang:  1BDFD719-F5AA-402B-B856-F33FD8547BF5 ";
                l1.FireStausMessage(sMessage, _sCategory + "AlterTable SYS_BU_MAIN_ARC SYS_BU_SPLIT_ARC", false);
                UAManagement.Logging.CLogger.WriteLogEntry(LogEntryType.ERROR, sMessage);
                throw new Exception(sMessage);
            }
        }
    }
}
