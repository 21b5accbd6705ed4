/*
 * Runs schema and data update steps for the escalation, workflow and event tables. Each step is a
 * private method of the partial updater class that takes a CL1 and carries an UpdateUID GUID. Most
 * steps choose their SQL by l1.ConnectionContext.DbType, run it through l1.RunCommandUD and treat
 * a return of -1 as failure; several act only on MSSQL and silently do nothing elsewhere. On
 * failure a step builds an error text that usually holds its GUID, reports it through
 * FireStausMessage (the three WFGENERATEDEFS inserts skip this) and CLogger, and throws an
 * Exception with that text. Two steps open ODBC connections to query directly: one creates the
 * event tables and view, the other deletes default server rows only when every checked field
 * matches.
 */
using System;
using System.Collections.Generic;
using Dralalio.Context; 
using System.Data;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Logging;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Adds INACTIV to WFPOOL with default 0, so existing rows get a value for the NOT NULL
        /// column; MSSQL takes the plain ADD form, the other branch the ADD COLUMN form.
        /// </summary>
        [UpdateUID("F38E364B-4B36-4527-A038-F571257FB2BB")]
        private void AlterTable_WFPOOL_ADD_Inactiv(CL1 l1)
        {
            // The empty throw on -1 only routes control into the catch below, which replaces it
            // with the GUID message; any exception RunCommandUD raises itself is replaced the same
            // way and its own text is lost.
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    int changes = l1.RunCommandUD("ALTER TABLE WFPOOL ADD INACTIV int NOT NULL DEFAULT 0", "Alter Table WFPOOL", _sCategory, 600);
                    if (changes == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    int changes = l1.RunCommandUD("ALTER TABLE WFPOOL ADD COLUMN INACTIV int NOT NULL DEFAULT 0", "Alter Table WFPOOL", _sCategory, 600);
                    if (changes == -1)
                    {
                        throw new Exception();
                    }

                }
            }
            catch
            {
                string sError = "Fehler beim Updatevorgang: " + "F38E364B-4B36-4527-A038-F571257FB2BB";
                // The failure is shown as a status message and logged before a new exception
                // carries the same text on to the caller.
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }

        }

        /// <summary>
        /// Adds TRANSITIV to SYS_BENUTZER_STELLVERTRETER; only the MSSQL statement carries DEFAULT
        /// 0, which fills existing rows with 0.
        /// </summary>
        [UpdateUID("BDF45251-DF4A-4D91-9E79-01A4B1650E23")]
        private void AlterTable_SYS_BENUTZER_STELLVERTRETER(CL1 l1)
        {
            
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    int changes = l1.RunCommandUD("ALTER TABLE SYS_BENUTZER_STELLVERTRETER ADD TRANSITIV INT NOT NULL DEFAULT 0", "Alter Table SYS_BENUTZER_STELLVERTRETER", _sCategory, 600);
                    if (changes == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    int changes = l1.RunCommandUD("ALTER TABLE SYS_BENUTZER_STELLVERTRETER ADD COLUMN TRANSITIV INT NOT NULL", "Alter Table SYS_BENUTZER_STELLVERTRETER", _sCategory, 600);
                    if (changes == -1)
                    {
                        throw new Exception();
                    }

                }
            }
            catch
            {
                string sError = "Fehler beim Updatevorgang: " + "BDF45251-DF4A-4D91-9E79-01A4B1650E23";
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }


        }

        /// <summary>
        /// Creates SYS_BENUTZER_STELLVERTRETER from a stored script chosen per database type,
        /// passed through CL1.RemoveGoAndUseStatements before RunCommandUD; both branches fail with
        /// the same message and table suffix.
        /// </summary>
        [UpdateUID("20259DF9-2D2D-414F-B71C-3B4A7ABCA1A6")]
        private void CreateTable_SYS_BENUTZER_STELLVERTRETER(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_BENUTZER_STELLVERTRETER), "Create Table SYS_BENUTZER_STELLVERTRETER ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "20259DF9-2D2D-414F-B71C-3B4A7ABCA1A6" + "-Create SYS_BENUTZER_STELLVERTRETER";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
            else
            {
                int changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_BENUTZER_STELLVERTRETER), "Create Table SYS_BENUTZER_STELLVERTRETER ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "20259DF9-2D2D-414F-B71C-3B4A7ABCA1A6" + "-Create SYS_BENUTZER_STELLVERTRETER";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }

        }

        /// <summary>
        /// MSSQL only: on other database types the method returns without creating WFEscalations
        /// and without any error.
        /// </summary>
        [UpdateUID("A6826908-D2E5-411F-AEC1-6B26234CFBBF")]
        private void CreateWFEscalations(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WFEscalations), "Create Table WFEscalations ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "A6826908-D2E5-411F-AEC1-6B26234CFBBF";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
        }

        /// <summary>
        /// Drops ESCALATIONTICKS from WFESCALATIONS on MSSQL only; other database types are left
        /// unchanged.
        /// </summary>
        [UpdateUID("E1C2481E-7005-4AE4-BB01-FDD602F730FC")]
        private void AlterTableWFEscalations(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD("ALTER TABLE WFESCALATIONS DROP COLUMN ESCALATIONTICKS", "Alter Table WFEscalations ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "E1C2481E-7005-4AE4-BB01-FDD602F730FC"+"-AlterTableWFEscalations";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
        }

        /// <summary>
        /// Changes SMTPPASSWD to nvarchar(MAX) on MSSQL only, so stored values are no longer
        /// bounded by a fixed length.
        /// </summary>
        [UpdateUID("0F6A7062-C96E-4E04-A5E2-6DCEA07061E7")]
        private void AlterTableWFNotify_Escalation(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD("ALTER TABLE WFNOTIFY_ESCALATION ALTER COLUMN SMTPPASSWD nvarchar(MAX)", "Alter Table WFNotify_Escalation ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "0F6A7062-C96E-4E04-A5E2-6DCEA07061E7" + "-AlterTableWFNotify_Escalation";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
        }

        /// <summary>
        /// MSSQL-only creation of WFNOTIFY_ESCALATION from its stored script; the failure text
        /// holds only the GUID, with no step suffix.
        /// </summary>
        [UpdateUID("B974A5D8-70A0-4B0D-BEB3-FF482C31846A")]
        private void CreateWFNotifyEscalation(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WFNOTIFY_ESCALATION), "Create Table WFNOTIFY_ESCALATION ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "B974A5D8-70A0-4B0D-BEB3-FF482C31846A";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
        }
        /// <summary>
        /// MSSQL-only creation of the used-escalations table; on other database types the step is a
        /// no-op.
        /// </summary>
        [UpdateUID("B9711F19-3587-4BE4-8872-C98FD365A0A7")]
        private void CreateWFUsedEscalation(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WF_USED_ESCALATIONS), "Create Table WFUSED_ESCALATIONS ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "B9711F19-3587-4BE4-8872-C98FD365A0A7"+"-CreateWFUsedEscalation";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
        }
   

        /// <summary>
        /// Same MSSQL-only script pattern for WFESCALATIONLEVELS.
        /// </summary>
        [UpdateUID("EC93E0D6-C306-4360-AFFF-147350B402C4")]
        private void CreateWFEscalationLevels(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WFESCALATIONLEVELS), "Create Table WFESCALATIONLEVELS ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "EC93E0D6-C306-4360-AFFF-147350B402C4" + "-CreateWFEscalationLevels";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
        }
        /// <summary>
        /// Same MSSQL-only script pattern for WFEXECUTED_ESCALATIONS.
        /// </summary>
        [UpdateUID("E83DFB61-B586-42E9-BA52-20AC9CA7090C")]
        private void CreateWFExecuted_Escalations(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WFEXECUTED_ESCALATIONS), "Create Table WFEXECUTED_ESCALATIONS ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "E83DFB61-B586-42E9-BA52-20AC9CA7090C"+"- CreateWFExecuted_Escalations";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
        }

        /// <summary>
        /// Same MSSQL-only script pattern for WFFETCHBACK_ESCALATION.
        /// </summary>
        [UpdateUID("4EE68EEA-84E6-493F-94CC-A88E88E40617")]
        private void CreateWFFetchBack_Escalations(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                int changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WFFETCHBACK_ESCALATION), "Create TableWFFETCHBACK_ESCALATION ", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "4EE68EEA-84E6-493F-94CC-A88E88E40617"+"-CreateWFFetchBack_Escalations";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

            }
        }
    
        [UpdateUID("612E1FA8-A78A-4903-987F-D9841F8F17F6")] 
        private void Create_ANZEIGEMASK_Table(CL1 l1)
        {
            // The error text is built up front so both database branches share one failure path
            // below.
            string sError = "Fehler beim Updatevorgang: " + "612E1FA8-A78A-4903-987F-D9841F8F17F6" +":Erstelle ANZEIGEMASK";
            // Starts at 0, but both branches overwrite it, so the -1 check always sees the real
            // result.
            int changes = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_ANZEIGEMASK_Table), "Erstelle ANZEIGEMASK", _sCategory, 600);
            }
            else
            {
                changes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_ANZEIGEMASK_Table), "Erstelle ANZEIGEMASK", _sCategory, 600);
            }
            if (changes == -1)
            {
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Builds the event schema in dependency order: the three description tables through
        /// CDBEventLogger on myConnection, then EVENTS2 and the V_EVENTS view through RunCommandUD.
        /// The view must come last because it joins EVENTS2 with all three description tables; any
        /// failed step throws and skips the rest.
        /// </summary>
        [UpdateUID("ECAA4E06-1B84-40F8-A19E-272CF6C59BD6")]
        private void Create_EventTablesAndView(CL1 l1)
        {
            OdbcConnection myConnection = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);

            try
            {
                // sError lives inside the try, so the catch can only use the exception message;
                // failures from Open or other calls reach it without this prefix.
                string sError = "Fehler beim Updatevorgang: " + "ECAA4E06-1B84-40F8-A19E-272CF6C59BD6"+":Create_EventTablesAndView";
                myConnection.Open();
               

                // Each CDBEventLogger call returns null on success and a CManageError otherwise;
                // the error object's text is appended on a new line after sError.
                CManageError err = CDBEventLogger.CreateEventArtDescriptionTabele(myConnection, l1.ConnectionContext.DbType);
                if (err != null)
                {
                    throw new Exception(string.Format("{0}{1}{2}", sError, Environment.NewLine, err));
                }

                err = CDBEventLogger.CreateEventModulDescriptionTabele(myConnection, l1.ConnectionContext.DbType);
                if (err != null)
                {
                    throw new Exception(string.Format("{0}{1}{2}", sError, Environment.NewLine, err));
                }

                err = CDBEventLogger.CreateEventLevelDescriptionTabele(myConnection, l1.ConnectionContext.DbType);
                if (err != null)
                {
                    throw new Exception(string.Format("{0}{1}{2}", sError, Environment.NewLine, err));
                }

                string sCmd = "";
                
                // MSSQL: defaults are added as named constraints after CREATE TABLE; SYS_DT and
                // USR_DT default to the current date, MODUL_ID, ART_ID and EVENTLEVEL_ID to 9, -1
                // and 16.
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                     sCmd =
@"
CREATE TABLE EVENTS2(
	GU_ID varchar(64) NOT NULL,
	SYS_DT datetime NOT NULL,
	USR_DT datetime NOT NULL,
	BEN_KUERZEL varchar(12) NULL,
	BEN_NAME varchar(255) NULL,
	WIN_USRNAME varchar(255) NULL,
	ASSEMBLYNAME varchar(255) NULL,
	MODUL_ID int NULL,
	ART_ID int NULL,
	EVENTLEVEL_ID int NULL,
	EVENTDATA varchar(255) NULL,
	INFO1 varchar(255) NULL,
	INFO2 varchar(255) NULL,
	INFO3 int NULL,
	INFO4 int NULL,
 CONSTRAINT [PK_EVENTS2] PRIMARY KEY CLUSTERED 
(
	[GU_ID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY];
ALTER TABLE [dbo].[EVENTS2] ADD  CONSTRAINT [DF_EVENTS2_SYS_DT]  DEFAULT (getdate()) FOR [SYS_DT];
ALTER TABLE [dbo].[EVENTS2] ADD  CONSTRAINT [DF_EVENTS2_USR_DT]  DEFAULT (getdate()) FOR [USR_DT];
ALTER TABLE [dbo].[EVENTS2] ADD  CONSTRAINT [DF_EVENTS2_MODUL_ID]  DEFAULT ((9)) FOR [MODUL_ID];
ALTER TABLE [dbo].[EVENTS2] ADD  CONSTRAINT [DF_EVENTS2_ART_ID]  DEFAULT ((-1)) FOR [ART_ID];
ALTER TABLE [dbo].[EVENTS2] ADD  CONSTRAINT [DF_EVENTS2_EVENTLEVEL_ID]  DEFAULT ((16)) FOR [EVENTLEVEL_ID];
";
                }
                else
                {
                    // Non-MSSQL branch: the same defaults are inline, the table uses the MyISAM
                    // engine and has an extra index on GU_ID beside the primary key.
                    sCmd =
    @"
CREATE TABLE EVENTS2 (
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
)
ENGINE=MyISAM;";


                }
                int changes = l1.RunCommandUD(sCmd, "Create_EventTablesAndView", _sCategory, 600);

                if (changes == -1)
                {
                    throw new Exception(string.Format("{0}{1}{2}", sError, Environment.NewLine, "Create Table EVENTS2"));
                }
            
                // The view text is shared by both database types. Its INNER JOINs drop any event
                // whose level, art or module ID has no matching INTWERT row; e.g. a row with the
                // default ART_ID -1 appears only if EVENT_ART_DESCRIP holds INTWERT -1.
                sCmd =
@"
CREATE VIEW V_EVENTS AS SELECT     EVENTS2.GU_ID, EVENTS2.SYS_DT, EVENTS2.USR_DT, EVENTS2.BEN_KUERZEL, EVENTS2.BEN_NAME, EVENTS2.WIN_USRNAME, 
                      EVENTS2.ASSEMBLYNAME, EVENT_MODUL_DESCRIP.DESCRIPT AS MODUL, EVENT_ART_DESCRIP.DESCRIPT AS ART, 
                      EVENT_LEVEL_DESCRIP.DESCRIPT AS EVENTLEVEL, EVENTS2.EVENTDATA, EVENTS2.INFO1, EVENTS2.INFO2, EVENTS2.INFO3, 
                      EVENTS2.INFO4
FROM        EVENTS2 
INNER JOIN  EVENT_LEVEL_DESCRIP ON (EVENT_LEVEL_DESCRIP.INTWERT = EVENTS2.EVENTLEVEL_ID)
INNER JOIN EVENT_ART_DESCRIP ON (EVENT_ART_DESCRIP.INTWERT = EVENTS2.ART_ID)
INNER JOIN EVENT_MODUL_DESCRIP ON (EVENTS2.MODUL_ID = EVENT_MODUL_DESCRIP.INTWERT) ;
";

         
            // Reuses the changes variable declared for the EVENTS2 step.
            changes = l1.RunCommandUD(sCmd, "Create_EventTablesAndView", _sCategory, 600);

                if (changes == -1)
                {
                    throw new Exception(string.Format("{0}{1}{2}", sError, Environment.NewLine, "Create Table EVENTS2"));
                }
            
            }
            catch (Exception e)
            {
                // Messages thrown inside the try already start with sError, so no prefix is added
                // here before reporting and rethrowing.
                string sError = e.Message;
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Adds INAKTIV to GRUPPE with default 0; the non-MSSQL form uses ADD COLUMN and int(11).
        /// </summary>
        [UpdateUID("0BD7710F-5AF1-43E8-A9D2-6DFDC970FF55")]
        private void Alter_Table_GRUPPE_Add_INAKTIV(CL1 l1)
        {
            int changes = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                changes = l1.RunCommandUD("alter table GRUPPE Add INAKTIV int NOT NULL default 0", "Alter Table GRUPPE_Add_INAKTIV", _sCategory, 600);
            }
            else
            {
                changes = l1.RunCommandUD("alter table GRUPPE Add Column INAKTIV int(11) NOT NULL default 0", "Alter Table GRUPPE_Add_INAKTIV", _sCategory, 600);
            }

            if (changes == -1)
            {
                string sError = "Fehler beim Updatevorgang: " + "0BD7710F-5AF1-43E8-A9D2-6DFDC970FF55"+":GRUPPE_Add_INAKTIV";
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
        }

        [UpdateUID("8A0AAD35-DE7A-4EBB-8A35-0BC06D7FE596")]
        private void Delete_Default_Server(CL1 l1)
        {
            //Durch diesen Code soll sichergestellt werden das die Defaultserver jobserver und wfserver die
            //von alten systemen importiert worden sind aus den systemen entfernt werden.
            string jobServerID =    "46e7d186684b48478f44dee1a74de46d";
            string wfServerID =     "47c8d7eda2ea4c979af4e30d9defb02a";

            // A count query runs first, so the reader and the deletes run only when at least one
            // of the two IDs is present.
            string sCmd = string.Format("select count(*) from SYS_SERVER where SERVER_ID = '{0}' or  SERVER_ID = '{1}'", jobServerID, wfServerID);

            OdbcConnection myConnection = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
            OdbcCommand cmd = new OdbcCommand(sCmd, myConnection);
            OdbcDataReader reader = null;

            try
            {
                List<string> ids = new List<string>();
                myConnection.Open();
              
                // The scalar must be non-null and parse as an int; anything else throws, and the
                // catch turns it into the GUID error.
                object resultObj = cmd.ExecuteScalar();
                int resultValue = -1;

                int Ergebniss = 0;
                if (resultObj != null && Int32.TryParse(resultObj.ToString(), out Ergebniss))
                {
                    resultValue = Ergebniss;
                }
                else
                {
                    throw new Exception("Unerwartete Ergebniss aus cmd.ExecuteScalar()");
                }

                if (resultValue > 0)
                {
                    // ART is selected but never compared, so it has no effect on whether a row is
                    // deleted.
                    cmd.CommandText = string.Format("select SERVER_ID, NAME, HOST, PORT, ART, BESCHR, SECURITY,FINGERABDRUCK from SYS_SERVER where SERVER_ID = '{0}' or  SERVER_ID = '{1}'", jobServerID, wfServerID);
                    reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // Values are compared through ToString, so a NULL column (DBNull) reads as
                        // an empty string and passes the FINGERABDRUCK check; HOST is upper-cased
                        // and matches in any case, every other field must match exactly, e.g. an
                        // int PORT of 8001 gives "8001".
                        if (reader["SERVER_ID"].ToString() == jobServerID)
                        {
                            if (reader["NAME"].ToString() == "JOBSERVER" &&
                                reader["HOST"].ToString().ToUpper() == "LOCALHOST" &&
                                reader["PORT"].ToString() == "8001" &&
                                reader["BESCHR"].ToString() == "L1 Standard JobServer" &&
                                reader["SECURITY"].ToString() == "0" &&
                                reader["FINGERABDRUCK"].ToString() == string.Empty)
                            {
                                ids.Add(jobServerID);
                            }
                        }
                        else if (reader["SERVER_ID"].ToString() == wfServerID)
                        {
                            // The workflow server row is accepted under either of two names; the
                            // remaining checks follow the job server pattern with its own port and
                            // description.
                            if (reader["NAME"].ToString() == "WFSERVER" || reader["NAME"].ToString() == "WFSERVICE")
                            {
                                if (reader["HOST"].ToString().ToUpper() == "LOCALHOST" &&
                                    reader["PORT"].ToString() == "8000" &&
                                    reader["BESCHR"].ToString() == "L1 Standard WFServer" &&
                                    reader["SECURITY"].ToString() == "0" &&
                                    reader["FINGERABDRUCK"].ToString() == string.Empty)
                                {
                                    ids.Add(wfServerID);
                                }
                            }
                        }
                    }

                    // The reader is closed before the deletes because they reuse the same command
                    // and connection.
                    reader.Close();

                    // Each collected ID gets its own DELETE; a row that differs in any checked
                    // field was never added and stays in SYS_SERVER.
                    foreach (string id in ids)
                    {
                        cmd.CommandText = string.Format("delete from SYS_SERVER where SERVER_ID = '{0}'", id);
                        cmd.ExecuteNonQuery();
                    }
                }


            }
            catch (Exception e)
            {
                // The caught message follows the GUID on a new line.
                string sError = string.Format("Fehler beim Updatevorgang: {0} {1}{2}", "8A0AAD35-DE7A-4EBB-8A35-0BC06D7FE596", Environment.NewLine, e.Message);
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                throw new Exception(sError);
            }
            finally
            {
                // Runs on success and failure alike; the checks cover a reader that was never
                // created and a connection that never opened.
                if ((reader != null) && !reader.IsClosed)
                {
                    reader.Close();
                }

                if ((myConnection != null) && (myConnection.State != ConnectionState.Closed))
                {
                    myConnection.Close();
                }
            }
        }
        /// <summary>
        /// MSSQL only: inserts the GROUP_APPROVE template row into WFGENERATEDEFS; a failure is
        /// logged and thrown but not sent as a status message.
        /// </summary>
        [UpdateUID("D8EE83AD-1AF7-49A6-960F-E15524852CF2")]
        private void Insert_WFGenratedDefs_GroupApprove(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {

                // sWert is passed to string.Format as an argument, not as the format, so its own
                // {0}, {1} and {2} are stored literally. Any single quote added to this markup
                // would end the SQL string literal it is placed in.
                string sWert = @"<Sequence sap:VirtualizedContainerService.HintSize=""222,146""><sap:WorkflowViewStateService.ViewState><scg3:Dictionary x:TypeArguments=""x:String, x:Object""><x:Boolean x:Key=""IsExpanded"">True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState><a:GruppenFreigabe Gruppe=""{0}"" DisplayName=""Gruppen-Freigabe {1}""  sap:VirtualizedContainerService.HintSize=""276,74"" Result=""[{2}]"" /></Sequence>";

                int changes = l1.RunCommandUD(string.Format("INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('GROUP_APPROVE', '{0}')", sWert), "Insert StandardValues WFGenerateDefs", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "D8EE83AD-1AF7-49A6-960F-E15524852CF2";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Same insert pattern for GROUP_KENNTNISNAHME, with a different activity element and hint
        /// size.
        /// </summary>
        [UpdateUID("76B89E57-C2E2-44B6-8712-B7C4FD754993")]
        private void Insert_WFGenratedDefs_GROUP_KENNTNISNAHME(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {

                string sWert = @"<Sequence sap:VirtualizedContainerService.HintSize=""222,146""><sap:WorkflowViewStateService.ViewState><scg3:Dictionary x:TypeArguments=""x:String, x:Object""><x:Boolean x:Key=""IsExpanded"">True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState><a:GruppenKenntnisnahme Gruppe=""{0}"" DisplayName=""Gruppen-Kenntnisnahme {1}""  sap:VirtualizedContainerService.HintSize=""200,51"" Result=""[{2}]"" /></Sequence>";

                int changes = l1.RunCommandUD(string.Format("INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('GROUP_KENNTNISNAHME', '{0}')", sWert), "Insert StandardValues WFGenerateDefs", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "76B89E57-C2E2-44B6-8712-B7C4FD754993";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        [UpdateUID("6BF70E7C-9EF5-416B-B6C1-847B7C674A75")]
        private void Insert_WFGenratedDefs_GROUP_SPLIT_INPUT(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {

                // Unlike the other two templates this is a single element without the Sequence
                // wrapper; its {0} and {1} are likewise stored literally.
                string sWert = @"<a:GroupInputSplit Gruppe=""{0}"" DisplayName=""Gruppen Belegkostenerfassung {1}"" ExecutionTyp=""Informationsfeld""  sap:VirtualizedContainerService.HintSize=""244,51"" />";

                int changes = l1.RunCommandUD(string.Format("INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('GROUP_SPLIT_INPUT', '{0}')", sWert), "Insert StandardValues WFGenerateDefs", _sCategory, 600);

                if (changes == -1)
                {
                    string sError = "Fehler beim Updatevorgang: " + "6BF70E7C-9EF5-416B-B6C1-847B7C674A75";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Renames the field 'Kost Wert' to 'Kostenart' in FELDER and FELDERRECHTE and aligns the
        /// SYS_SUCHTAB column; it runs only for MSSQL with Fibu FIBU_SDF and otherwise does
        /// nothing.
        /// </summary>
        [UpdateUID("F9D1DD30-16CC-4EA1-B2BB-7F9DDBDA1F41")]
        private void Update_FeldWacKostMenge(CL1 l1)
        {
            string sSetUpdateUID = "F9D1DD30-16CC-4EA1-B2BB-7F9DDBDA1F41";
            // The {0} slot is filled with the current step text in sCmd, so each failure names the
            // step it happened in.
            string sError = "Fehler beim Updatevorgang: " + sSetUpdateUID +":{0}";
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL && l1.ConnectionContext.Fibu == FIBU.FIBU_SDF)
                {
                    string sCmd  = "Feldumbenennung 'Kost Wert' in 'Kostenart' in FELDER";
                    // Only rows still named 'Kost Wert' match, so a second run changes nothing.
                    int changes = l1.RunCommandUD("UPDATE FELDER SET NAME = 'Kostenart'" 
                                                +"    WHERE NAME = 'Kost Wert'", 
                    sCmd, 
                    _sCategory, 600);
                    if (changes == -1)
                    {
                        throw new Exception(string.Format(sError, sCmd));
                    }

                    sCmd = "Feldumbenennung 'Kost Wert' in 'Kostenart' in FELDERRECHTE";
                    changes = l1.RunCommandUD("UPDATE FELDERRECHTE SET FELD_NAME = 'Kostenart'" 
                                             +"    WHERE FELD_NAME = 'Kost Wert'",
                    sCmd, 
                    _sCategory, 600);

                    if (changes == -1)
                    {
                        throw new Exception(string.Format(sError, sCmd));
                    }
                    sCmd = "SYS_SUCHTAB Spaltenumbenennung 'KOST_WERT' in 'KOSTENART'";
                    // Counts which of KOST_WERT and KOSTENART exist on SYS_SUCHTAB: 1 means
                    // exactly one of them, 2 means both, and 0 leads to no action.
                    string sWhere = "select count(*) as RESULT from INFORMATION_SCHEMA.COLUMNS where table_name = 'SYS_SUCHTAB' and (column_name = '{0}' or column_name = '{1}')"; 
                    OdbcConnection ucon = l1.GetUnidesConnection();
                    OdbcCommand cmd = new OdbcCommand(string.Format(sWhere, "KOST_WERT", "KOSTENART"), ucon);
                   
                    try
                    {
                        object resultObj = cmd.ExecuteScalar();

                        // With a count of 1 a second query tells which column exists; only
                        // KOST_WERT is renamed, and if KOSTENART alone exists the column is
                        // already in its final state.
                        if ((resultObj != null) && (resultObj.ToString() == "1"))
                        {
                            sWhere = "select count(*) as RESULT from INFORMATION_SCHEMA.COLUMNS where table_name = 'SYS_SUCHTAB' and column_name = '{0}' ";
                            cmd.CommandText = string.Format(sWhere, "KOST_WERT");
                            resultObj = cmd.ExecuteScalar();
                            if ((resultObj != null) && (resultObj.ToString() == "1"))
                            {
                                // sp_rename is the SQL Server rename procedure; the 'COLUMN'
                                // argument makes it rename the column rather than an object.
                                cmd.CommandText = "EXEC sp_rename 'dbo.SYS_SUCHTAB.KOST_WERT', 'KOSTENART', 'COLUMN'";
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else if ((resultObj != null) && (resultObj.ToString() == "2"))
                        {
                            // When both columns exist, values are copied only into empty KOSTENART
                            // cells, so existing KOSTENART data is never overwritten and KOST_WERT
                            // itself is kept.
                            cmd.CommandText = "UPDATE SYS_SUCHTAB SET KOSTENART = KOST_WERT" 
                      +"  WHERE KOSTENART is NULL AND KOST_WERT is NOT NULL";
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        // Appends the database error to the step text so the outer catch reports
                        // both.
                        sCmd = string.Format("{0}{1}Error:'{2}'", sCmd, Environment.NewLine, e.Message);
                        throw new Exception(string.Format(sError, sCmd));
                    }
               
                    
                }
            }
            catch (Exception e)
            {
                // Inner throws already carry sError with the step text, so the message is passed
                // on unchanged after the status message and log entry.
                string sError2 = e.Message;
                l1.FireStausMessage(sError2, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError2);
                throw new Exception(sError2);
            }
        }
    }
}
