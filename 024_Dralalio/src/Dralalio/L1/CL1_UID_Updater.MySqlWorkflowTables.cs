/*
 * Schema and data update steps for the workflow and job tables, each a private method tagged with
 * an UpdateUID attribute whose GUID is repeated in its failure message. Every step takes the CL1
 * instance, checks ConnectionContext.DbType to pick MS SQL or MySQL statements or to skip
 * entirely, and sends SQL through RunCommandUD, treating a return of -1 as failure. On failure a
 * step writes the message through CLogger, most also raise FireStausMessage with false, and then
 * it throws an Exception so the caller sees the step fail. UPDATE_DefServerFromUserPref differs:
 * it opens its own ODBC connection to copy server host and port values from SYS_USER_PREF into
 * SYS_SERVER.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Xml.Serialization;
using UAManagement.Logging;
using Dralalio.Context;
using System.Data.Common;

namespace Dralalio.L1
{
	public partial class CL1_UID_Updater
	{
		/// <summary>
		/// Creates the MySQL workflow and DMS tables from script resources in a fixed order, and
		/// does nothing on any other database type. Each script goes through
		/// CL1.RemoveGoAndUseStatements before it runs. The first script that returns -1 throws, so
		/// the scripts after it are not attempted.
		/// </summary>
		[UpdateUID("0FBA77AA-6C21-4B17-98BB-975A6B67870A")]
		private void Create_MYSQL_WorkflowTables(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL)
			{
				try
				{
					// A return of -1 is treated as failure; any other return value lets the next
					// script run.
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_DMS_HISTORY), "Erstelle MYSQL_SYS_DMS_HISTORY", _sCategory, 600) == -1)
					{
						// The message carries the update GUID and the script name, so the log
						// shows which of the twelve scripts stopped the step.
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_SYS_DMS_HISTORY");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_RECHEINGBUCH), "Erstelle MYSQL_SYS_RECHEINGBUCH", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_SYS_RECHEINGBUCH");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_SUCHMASKE), "Erstelle MYSQL_SYS_SUCHMASKE", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_SYS_SUCHMASKE");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WF_SPLITS), "Erstelle MYSQL_WF_SPLITS", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WF_SPLITS");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFABLAGESTATUS), "Erstelle MYSQL_WFABLAGESTATUS", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WFABLAGESTATUS");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFDATAFIELDS), "Erstelle MYSQL_WFDATAFIELDS", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WFDATAFIELDS");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFGENERATEDEFS), "Erstelle MYSQL_WFGENERATEDEFS", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WFGENERATEDEFS");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFINVITEDUSER), "Erstelle MYSQL_WFINVITEDUSER", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WFINVITEDUSER");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFPOOL), "Erstelle MYSQL_WFPOOL", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WFPOOL");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFSTEPS), "Erstelle MYSQL_WFSTEPS", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WFSTEPS");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFTEMPLATE), "Erstelle MYSQL_WFTEMPLATE", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WFTEMPLATE");
					}
					if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFTEMPLATEFIELDS), "Erstelle MYSQL_WFTEMPLATEFIELDS", _sCategory, 600) == -1)
					{
						throw new Exception("Fehler beim Updatevorgang: 0FBA77AA-6C21-4B17-98BB-975A6B67870A:MYSQL_WFTEMPLATEFIELDS");
					}
				}
				catch (Exception exception)
				{
					// Both the failures thrown above and any other exception raised inside the try
					// end up here, and only the message text is carried on.
					string message = exception.Message;
					// Status is reported with false and then logged before a new Exception with
					// the same message goes up to the caller.
					l1.FireStausMessage(message, _sCategory, false);
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}

		/// <summary>
		/// Backfills LOCKED with 0 where it is NULL. On MS SQL, adding a nullable column with a
		/// default, as AlterTable_WFInvitedUser_Add_LockedFlag does, leaves existing rows NULL
		/// unless WITH VALUES is given.
		/// </summary>
		[UpdateUID("540144EC-5097-4549-8929-34514FFDC385")]
		private void AlterTable_WFInvitedUser_Update_CheckOutFlag(CL1 l1)
		{
			// Both branches send the identical UPDATE and handle failure the same way, so the
			// outcome does not depend on the database type.
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				if (l1.RunCommandUD("Update WFINVITEDUSER set LOCKED=0 where LOCKED is NULL;", "Alter Table WFInvitedUser_Update_LOCKEDFlag", _sCategory, 600) == -1)
				{
					string str = "Fehler beim Updatevorgang: 540144EC-5097-4549-8929-34514FFDC385:Update_LOCKEDFlag";
					l1.FireStausMessage(str, _sCategory, false);
					CLogger.WriteLogEntry(LogEntryType.ERROR, str);
					throw new Exception(str);
				}
			}
			else if (l1.RunCommandUD("Update WFINVITEDUSER set LOCKED=0 where LOCKED is NULL;", "Alter Table WFInvitedUser_Update_LOCKEDFlag", _sCategory, 600) == -1)
			{
				string str1 = "Fehler beim Updatevorgang: 540144EC-5097-4549-8929-34514FFDC385:Update_LOCKEDFlag";
				l1.FireStausMessage(str1, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str1);
				throw new Exception(str1);
			}
		}

		/// <summary>
		/// Adds a nullable EDITOR nvarchar(64) column to WFINVITEDUSER, using the syntax that
		/// matches the database type.
		/// </summary>
		[UpdateUID("C2985141-9A13-44AF-8F37-792C2395600F")]
		private void AlterTable_WFInvitedUser_AddEditor(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				// MS SQL form without the COLUMN keyword; fails if EDITOR already exists, which
				// turns into the exception below.
				if (l1.RunCommandUD("ALTER TABLE WFINVITEDUSER Add EDITOR nvarchar(64);", "Alter Table WFInvitedUser_Add_EDITOR", _sCategory, 600) == -1)
				{
					string str = "Fehler beim Updatevorgang:C2985141-9A13-44AF-8F37-792C2395600F:WFInvitedUser_Add_EDITOR";
					l1.FireStausMessage(str, _sCategory, false);
					CLogger.WriteLogEntry(LogEntryType.ERROR, str);
					throw new Exception(str);
				}
			}
			else if (l1.RunCommandUD("ALTER TABLE WFINVITEDUSER Add Column EDITOR nvarchar(64);", "Alter Table WFInvitedUser_Add_EDITOR", _sCategory, 600) == -1)
			{
				string str1 = "Fehler beim Updatevorgang:C2985141-9A13-44AF-8F37-792C2395600F:WFInvitedUser_Add_EDITOR";
				l1.FireStausMessage(str1, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str1);
				throw new Exception(str1);
			}
		}

		/// <summary>
		/// Adds LOCKED as an int with default 0. Rows inserted later without a value get 0, while
		/// rows already present are left to the NULL backfill step.
		/// </summary>
		[UpdateUID("A5180A6E-58C8-4296-B171-F64C6B13E6F5")]
		private void AlterTable_WFInvitedUser_Add_LockedFlag(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				if (l1.RunCommandUD("ALTER TABLE WFINVITEDUSER Add LOCKED int default 0;", "Alter Table WFInvitedUser_Add_LockedFlag", _sCategory, 600) == -1)
				{
					string str = "Fehler beim Updatevorgang:A5180A6E-58C8-4296-B171-F64C6B13E6F5:Add_LockedFlag";
					l1.FireStausMessage(str, _sCategory, false);
					CLogger.WriteLogEntry(LogEntryType.ERROR, str);
					throw new Exception(str);
				}
			}
			else if (l1.RunCommandUD("ALTER TABLE WFINVITEDUSER Add Column LOCKED int default 0;", "Alter Table WFInvitedUser_Add_LockedFlag", _sCategory, 600) == -1)
			{
				string str1 = "Fehler beim Updatevorgang:A5180A6E-58C8-4296-B171-F64C6B13E6F5:Add_LockedFlag";
				l1.FireStausMessage(str1, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str1);
				throw new Exception(str1);
			}
		}

		/// <summary>
		/// Adds a nullable LOCKEDTIMESTAMP datetime column, with the same MS SQL and ADD COLUMN
		/// split as the other WFINVITEDUSER steps.
		/// </summary>
		[UpdateUID("45938F8B-616D-44B0-AC1B-89AC4C6CFC0D")]
		private void AlterTable_WFInvitedUser_Add_LockedTimeStamp(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				if (l1.RunCommandUD("ALTER TABLE WFINVITEDUSER Add LOCKEDTIMESTAMP datetime;", "Alter Table WFInvitedUser_Add_LOCKEDTIMESTAMP", _sCategory, 600) == -1)
				{
					string str = "Fehler beim Updatevorgang:45938F8B-616D-44B0-AC1B-89AC4C6CFC0D:Add_LOCKEDTIMESTAMP";
					l1.FireStausMessage(str, _sCategory, false);
					CLogger.WriteLogEntry(LogEntryType.ERROR, str);
					throw new Exception(str);
				}
			}
			else if (l1.RunCommandUD("ALTER TABLE WFINVITEDUSER Add Column LOCKEDTIMESTAMP datetime;", "Alter Table WFInvitedUser_Add_LOCKEDTIMESTAMP", _sCategory, 600) == -1)
			{
				string str1 = "Fehler beim Updatevorgang:45938F8B-616D-44B0-AC1B-89AC4C6CFC0D:Add_LOCKEDTIMESTAMP";
				l1.FireStausMessage(str1, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str1);
				throw new Exception(str1);
			}
		}

		/// <summary>
		/// Creates the BEN_FULLNAME view over BENUTZER with a FULLNAME column built as NAME
		/// followed by KUERZEL in parentheses. For example, NAME 'Admin' and KUERZEL 'ADM' give
		/// 'Admin (ADM)'.
		/// </summary>
		[UpdateUID("2DBFA2CD-E443-4C75-AAEE-95ACE44CDF60")]
		private void Create_BEN_FULLNAME_VIEW(CL1 l1)
		{
			// The initial value is always replaced, because one of the two branches below runs.
			string empty = "";
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				// MS SQL joins strings with +, so a NULL NAME or KUERZEL makes FULLNAME NULL under
				// default settings.
				empty = "CREATE VIEW BEN_FULLNAME\r\nAS\r\nSELECT     NAME, KUERZEL, NAME + ' (' + KUERZEL + ')' AS FULLNAME\r\nFROM         BENUTZER";
			}
			else
			{
				// MySQL needs concat here, because + between strings is numeric addition in MySQL.
				empty = "CREATE VIEW BEN_FULLNAME as SELECT\r\nNAME, KUERZEL, concat(NAME, ' (' , KUERZEL , ')' ) AS FULLNAME\r\nFROM BENUTZER";
			}
			// Both dialects share one RunCommandUD call; the step fails if the view already
			// exists.
			if (l1.RunCommandUD(empty, "Create View BEN_FULLNAME ", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: 2DBFA2CD-E443-4C75-AAEE-95ACE44CDF60:BEN_FULLNAME";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Creates SYS_SERVER on MySQL only. The &amp;&amp; short-circuits, so on other types
		/// nothing runs and the method returns without error. Unlike Create_MYSQL_WorkflowTables,
		/// the script is passed as stored, without RemoveGoAndUseStatements.
		/// </summary>
		[UpdateUID("AEAF6018-368A-4683-AB17-672D7D534C53")]
		private void Create_SYS_SERVER_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_SERVER, "Create Table SYS_SERVER ", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: AEAF6018-368A-4683-AB17-672D7D534C53";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Creates SYS_WF_ARC_HISTORY on MySQL from its resource script, with the same
		/// short-circuit guard and unmodified script.
		/// </summary>
		[UpdateUID("937F7D6A-A06F-4A41-82D8-E8F30AA070CB")]
		private void Create_SYS_WF_ARC_HISTORY_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_WF_ARC_HISTORY, "Create Table SYS_WF_ARC_HISTORY ", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: 937F7D6A-A06F-4A41-82D8-E8F30AA070CB";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Creates SYS_WF_ARC on MySQL, in the same way as the history table above.
		/// </summary>
		[UpdateUID("0CF3BD59-7C83-4721-9A52-1C57DC33A40C")]
		private void Create_SYS_WF_ARC_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_WF_ARC, "Create Table SYS_WF_ARC ", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: 0CF3BD59-7C83-4721-9A52-1C57DC33A40C";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Adds a nullable int SOURCEMODUL column to SYS_DMS_JOBS on MySQL; other types skip
		/// silently.
		/// </summary>
		[UpdateUID("92ED9B7C-7ECE-4C71-A51C-BA38CFBCF1B0")]
		private void AlterTable_SYS_DMS_JOBS_AddSOURCEMODULColumn_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD("ALTER TABLE SYS_DMS_JOBS ADD SOURCEMODUL int NULL", "Alter Table SYS_DMS_JOBS add SOURCEMODUL", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: 92ED9B7C-7ECE-4C71-A51C-BA38CFBCF1B0";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Adds WF_ID varchar(64) to SYS_DMS_JOBS on MySQL only.
		/// </summary>
		[UpdateUID("AD1F86C0-5B39-4BED-B90C-F95031914018")]
		private void AlterTable_SYS_DMS_JOBS_AddWF_IDColumn_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD("ALTER TABLE SYS_DMS_JOBS Add WF_ID varchar(64)", "Alter Table SYS_DMS_JOBS add WF_ID", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: AD1F86C0-5B39-4BED-B90C-F95031914018";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Adds WFCOMPLETEDSTATUS varchar(255) to SYS_DMS_JOBS on MySQL only.
		/// </summary>
		[UpdateUID("1E0A124C-D6D6-4973-B111-39BC127D94EB")]
		private void AlterTable_SYS_DMS_JOBS_AddWFCOMPLETEDSTATUSColumn_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD("ALTER TABLE SYS_DMS_JOBS ADD WFCOMPLETEDSTATUS varchar(255)", "Alter Table SYS_DMS_JOBS add WFCOMPLETEDSTATUS", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: 1E0A124C-D6D6-4973-B111-39BC127D94EB";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Adds a nullable int SERVERTYP column to SYS_DMS_JOBS on MySQL only.
		/// </summary>
		[UpdateUID("7D6D5F88-09DD-4AF4-93F6-F945BA83DB66")]
		private void AlterTable_SYS_DMS_JOBS_AddServertypColumn_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD("ALTER TABLE SYS_DMS_JOBS ADD SERVERTYP int NULL", "Alter Table SYS_DMS_JOBS add SERVERTYP", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: 7D6D5F88-09DD-4AF4-93F6-F945BA83DB66";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Adds NEXTWORKFLOW varchar(255) to SYS_DMS_JOBS on MySQL only.
		/// </summary>
		[UpdateUID("F795BE42-1CCF-421A-9085-2212428F1D78")]
		private void AlterTable_SYS_DMS_JOBS_AddNextWorkflowColumn_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD("ALTER TABLE SYS_DMS_JOBS ADD NEXTWORKFLOW varchar(255)", "Alter Table SYS_DMS_JOBS add NEXTWORKFLOW", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: F795BE42-1CCF-421A-9085-2212428F1D78";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// CHANGE COLUMN repeats the name EXTMETADATA, so the column keeps its name while its type
		/// becomes nullable TEXT with default NULL and it moves after SECURITYTOKEN. The statement
		/// fails if either column is missing.
		/// </summary>
		[UpdateUID("FE6A3D39-88DD-41F7-B67F-E3151083D42B")]
		private void AlterTable_SYS_DMS_JOBS_ExtMetaData_ToXML_MYSQL(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MY_SQL && l1.RunCommandUD("ALTER TABLE SYS_DMS_JOBS CHANGE COLUMN EXTMETADATA EXTMETADATA TEXT NULL DEFAULT NULL AFTER SECURITYTOKEN", "Alter Table SYS_DMS_JOBS", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: FE6A3D39-88DD-41F7-B67F-E3151083D42B";
				l1.FireStausMessage(str, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// On MS SQL, reads the job and workflow server name and port from SYS_USER_PREF and writes
		/// them into two fixed SYS_SERVER rows. Other types skip the whole step.
		/// </summary>
		[UpdateUID("823EA8F9-C063-4BB1-B191-347061EDD9CE")]
		private void UPDATE_DefServerFromUserPref(CL1 l1)
		{
			// flag is never changed, so the status message in finally always goes out with true.
			bool flag = true;
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				// Opens its own ODBC connection from UnidesConnectionString instead of going
				// through RunCommandUD, because it must read values back.
				OdbcConnection odbcConnection = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
				// DISTINCT gives one row per distinct WERT and only the first row is read, so when
				// users hold different values, row order decides which one is taken.
				OdbcCommand odbcCommand = new OdbcCommand("select distinct SCHLUESSEL, WERT       \r\n  FROM SYS_USER_PREF\r\n  where SCHLUESSEL = 'UD_WCFServerName'", odbcConnection);
				OdbcDataReader odbcDataReader = null;
				string empty = string.Empty;
				string str = string.Empty;
				string empty1 = string.Empty;
				string str1 = string.Empty;				
				// num serves both ports; each TryParse in the conditions below overwrites it
				// before it is bound.
				int num;
				try
				{
					odbcConnection.Open();
					odbcDataReader = odbcCommand.ExecuteReader();
					if (odbcDataReader.Read())
					{
						empty = odbcDataReader["WERT"].ToString();
					}
					// The reader is closed before the same command runs again, since ADO.NET
					// permits only one open reader per connection.
					odbcDataReader.Close();
					odbcCommand.CommandText = "select distinct SCHLUESSEL, WERT       \r\n  FROM SYS_USER_PREF\r\n  where SCHLUESSEL = 'UD_WCFServerPort'";
					odbcDataReader = odbcCommand.ExecuteReader();
					if (odbcDataReader.Read())
					{
						str = odbcDataReader["WERT"].ToString();
					}
					odbcDataReader.Close();
					odbcCommand.CommandText = "select distinct SCHLUESSEL, WERT       \r\n  FROM SYS_USER_PREF\r\n  where SCHLUESSEL = 'UD_WorkflowServerName'";
					odbcDataReader = odbcCommand.ExecuteReader();
					if (odbcDataReader.Read())
					{
						empty1 = odbcDataReader["WERT"].ToString();
					}
					odbcDataReader.Close();
					odbcCommand.CommandText = "select distinct SCHLUESSEL, WERT       \r\n  FROM SYS_USER_PREF\r\n  where SCHLUESSEL = 'UD_WorkflowServerPort'";
					odbcDataReader = odbcCommand.ExecuteReader();
					if (odbcDataReader.Read())
					{
						str1 = odbcDataReader["WERT"].ToString();
					}
					odbcDataReader.Close();
					// The update runs only when both values are present and the port parses. For
					// example, name 'srv01' with port '8080' sets HOST 'srv01' and PORT 8080,
					// while port 'abc' or an empty name skips the update without an error.
					if (!string.IsNullOrEmpty(empty) && !string.IsNullOrEmpty(str) && int.TryParse(str, out num))
					{
						// ODBC binds ? markers by position and ignores parameter names, so the
						// AddWithValue calls must follow HOST then PORT.
						odbcCommand.Parameters.Clear();
						// If no row has this SERVER_ID, ExecuteNonQuery changes zero rows and no
						// error is raised.
						odbcCommand.CommandText = "update  SYS_SERVER set HOST = ?,PORT = ?, NAME = 'JOBSERVER' where SERVER_ID = '46e7d186684b48478f44dee1a74de46d'";
						odbcCommand.Parameters.AddWithValue("", empty);
						odbcCommand.Parameters.AddWithValue("", num);
						odbcCommand.ExecuteNonQuery();
					}
					// The workflow server update is independent of the job server one; either can
					// happen without the other.
					if (!string.IsNullOrEmpty(empty1) && !string.IsNullOrEmpty(str1) && int.TryParse(str1, out num))
					{
						odbcCommand.Parameters.Clear();
						odbcCommand.CommandText = "update  SYS_SERVER set HOST = ?,PORT = ?, NAME = 'WFSERVER' where SERVER_ID = '47c8d7eda2ea4c979af4e30d9defb02a'";
						odbcCommand.Parameters.AddWithValue("", empty1);
						odbcCommand.Parameters.AddWithValue("", num);
						odbcCommand.ExecuteNonQuery();
					}
				}
				catch (Exception exception)
				{
					// Joins the GUID and the original message on separate lines; unlike other
					// steps, this catch raises no failure status message.
					string message = string.Format("Fehler beim Updatevorgang: 823EA8F9-C063-4BB1-B191-347061EDD9CE:Update SYS_SERVER{0}{1}", Environment.NewLine, exception.Message);
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
				finally
				{
					// Runs on success and on failure, closing the reader first and then the
					// connection; State != 0 means the connection is not ConnectionState.Closed.
					if (odbcDataReader != null && !odbcDataReader.IsClosed)
					{
						odbcDataReader.Close();
					}
					if (odbcConnection != null && odbcConnection.State != 0)
					{
						odbcConnection.Close();
					}
					// Sent from finally, so this status message appears even when the step has
					// just failed.
					l1.FireStausMessage("Ubernehme Server aus SYS_USER_PREF", _sCategory, flag);
				}
			}
		}

		/// <summary>
		/// Deletes every row of WFINVITEDUSER on MS SQL. string.Format with no arguments and no
		/// braces returns the text unchanged. On failure the message is only logged, with no status
		/// message.
		/// </summary>
		[UpdateUID("BF6D870E-3395-4BEF-9350-9D8223439994")]
		private void Clear_WFInvitedUser(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL && l1.RunCommandUD(string.Format("delete from WFINVITEDUSER", new object[0]), "Säubere Eingeladene Benutzer", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: BF6D870E-3395-4BEF-9350-9D8223439994";
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		[UpdateUID("14A7B126-E570-4074-86A2-7A073B7F595C")]
		private void Clear_WFPOOL(CL1 l1)
		{
			// Deletes every row of WFPOOL on MS SQL, with the same log-only failure handling.
			if (l1.ConnectionContext.DbType == DBType.MS_SQL && l1.RunCommandUD(string.Format("delete from WFPOOL", new object[0]), "Säubere Workflow-Pool", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: 14A7B126-E570-4074-86A2-7A073B7F595C";
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Replaces the WERT of the SPLIT_INPUT row in WFGenerateDefs with an InputSplit XAML
		/// template, on MS SQL only.
		/// </summary>
		[UpdateUID("DBD2BA0D-2F05-4636-B17F-C8CE6599D0B5")]
		private void Update_WFGENERATEDDEFS_SET_INPUT_SPLIT(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				string str = "<a:InputSplit  DisplayName=\"Input_Split {0}\" ExecutionTyp=\"Informationsfeld\" sap:VirtualizedContainerService.HintSize=\"276,129\" Kuerzel=\"{1}\"></a:InputSplit>";
				// string.Format does not reinterpret braces inside an argument, so {0} and {1} in
				// the template are stored literally. The template uses only double quotes, so it
				// fits inside the single-quoted SQL literal.
				if (l1.RunCommandUD(string.Format("update WFGenerateDefs set WERT = '{0}' where NAME='SPLIT_INPUT'", str), "Upadet WFGENERATEDDEFS Set SPLIT_INPUT", _sCategory, 600) == -1)
				{
					string str1 = "Fehler beim Updatevorgang: DBD2BA0D-2F05-4636-B17F-C8CE6599D0B5";
					CLogger.WriteLogEntry(LogEntryType.ERROR, str1);
					throw new Exception(str1);
				}
			}
		}

		/// <summary>
		/// Builds a Sequence XAML template around a Freigabe element and stores it as
		/// APPROVE_SEQUENCE on MS SQL. The placeholders {0} for Kuerzel, {1} in DisplayName and {2}
		/// in Result remain in the stored value.
		/// </summary>
		[UpdateUID("92F8AE24-3D41-41C9-BFD4-BABC77F68FAB")]
		private void Update_WFGENERATEDDEFS_SET_APPROVE_SEQUENCE(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				string str = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\">";
				str += "<sap:WorkflowViewStateService.ViewState>";
				str += "<scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">";
				str += "<x:Boolean x:Key=\"IsExpanded\">True</x:Boolean>";
				str += "</scg3:Dictionary>";
				str += "</sap:WorkflowViewStateService.ViewState>";
				str += "<a:Freigabe Kuerzel=\"{0}\" DisplayName=\"Genehmigung {1}\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"[{2}]\"  />";
				str += "</Sequence>";
				// An UPDATE that matches no APPROVE_SEQUENCE row is not treated as failure unless
				// RunCommandUD reports -1.
				if (l1.RunCommandUD(string.Format("update WFGenerateDefs set WERT = '{0}' where NAME='APPROVE_SEQUENCE'", str), "Upadet WFGENERATEDDEFS Set APPROVE_SEQUENCE", _sCategory, 600) == -1)
				{
					string str1 = "Fehler beim Updatevorgang: 92F8AE24-3D41-41C9-BFD4-BABC77F68FAB";
					CLogger.WriteLogEntry(LogEntryType.ERROR, str1);
					throw new Exception(str1);
				}
			}
		}

		/// <summary>
		/// Same Sequence template as APPROVE_SEQUENCE but wrapping a Kenntnisnahme element, stored
		/// under KENNTNISNAHME_SEQUENCE.
		/// </summary>
		[UpdateUID("C9728DD5-2DD1-4B14-82F0-FF46953AAAA2")]
		private void Update_WFGENERATEDDEFS_SET_KENNTNISNAHME_SEQUENCE(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				string str = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\">";
				str += "<sap:WorkflowViewStateService.ViewState>";
				str += "<scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">";
				str += "<x:Boolean x:Key=\"IsExpanded\">True</x:Boolean>";
				str += "</scg3:Dictionary>";
				str += "</sap:WorkflowViewStateService.ViewState>";
				str += "<a:Kenntnisnahme Kuerzel=\"{0}\" DisplayName=\"Kenntnisnahme {1}\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"[{2}]\"  />";
				str += "</Sequence>";
				if (l1.RunCommandUD(string.Format("update WFGenerateDefs set WERT = '{0}' where NAME='KENNTNISNAHME_SEQUENCE'", str), "Upadet WFGENERATEDDEFS Set KENNTNISNAHME_SEQUENCE", _sCategory, 600) == -1)
				{
					string str1 = "Fehler beim Updatevorgang: C9728DD5-2DD1-4B14-82F0-FF46953AAAA2";
					CLogger.WriteLogEntry(LogEntryType.ERROR, str1);
					throw new Exception(str1);
				}
			}
		}

		/// <summary>
		/// Drops the STACKID column from WFINVITEDUSER on MS SQL; the statement fails, and the step
		/// throws, if the column no longer exists.
		/// </summary>
		[UpdateUID("821940A0-3B0E-40F6-9655-2F576B75D3C2")]
		private void AlterTable_WFINVITEDUSER_DROP_Stackid(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL && l1.RunCommandUD("ALTER TABLE WFINVITEDUSER DROP COLUMN STACKID", "WFINVITEDUSER DROP COLUMN STACKID", _sCategory, 600) == -1)
			{
				string str = "Fehler beim Updatevorgang: 821940A0-3B0E-40F6-9655-2F576B75D3C2";
				CLogger.WriteLogEntry(LogEntryType.ERROR, str);
				throw new Exception(str);
			}
		}

		/// <summary>
		/// Drops and recreates WFSTEPS on MS SQL from the MSSQL_WFSTEPS_NEU script, so any rows it
		/// held are lost.
		/// </summary>
		[UpdateUID("879A91E0-0631-4AE2-ADED-11EE647ED43E")]
		private void ReCreate_WFSTEPS(CL1 l1)
		{
			if (l1.ConnectionContext.DbType == DBType.MS_SQL)
			{
				// The DROP result is ignored, so a missing table does not stop the step; only the
				// CREATE below decides success.
				l1.RunCommandUD("DROP TABLE WFSTEPS", "DROP TABLE WFSTEPS", _sCategory, 600);
				// GO and USE statements are stripped from the script before it runs as one
				// command.
				if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WFSTEPS_NEU), "Erstelle WFSTEPS Tabelle", _sCategory, 600) == -1)
				{
					string str = "Fehler beim Updatevorgang: 879A91E0-0631-4AE2-ADED-11EE647ED43E";
					CLogger.WriteLogEntry(LogEntryType.ERROR, str);
					throw new Exception(str);
				}
			}
		}
	}
}
