/*
 * Schema and reference-data update steps, each tagged with an UpdateUID GUID and run against the
 * CL1 instance passed in. Most steps choose MSSQL or MySQL syntax from l1.ConnectionContext.DbType
 * and send statements through l1.RunCommandUD with 600 as the last argument, treating a return of
 * -1 as failure. A failure becomes a new Exception whose message carries a GUID. Before that
 * exception is thrown, the failure is written to CLogger and, in most steps, sent through
 * FireStausMessage. The original exception is not attached as an inner exception. The last step
 * opens its own ODBC connection and builds an archive, shelf, folder, group and group right by
 * check-then-insert.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Logging;
using Dralalio.Context;

namespace Dralalio.L1
{
	public partial class CL1_UID_Updater
    {
		#region neue Updates nach UA_3.1.2

		/// <summary>
		/// für WF-Management
		/// </summary>
		[UpdateUID("D7231196-AC64-4215-9A87-B0C68FB836E8")]
        private void AlterTable_WFPOOL_ADD_SYSTEMWORKFLOW(CL1 l1)
		{
			// The empty throws inside this try only jump to the catch, which replaces every
			// failure with one message naming this step's GUID.
			try
			{
				// MSSQL's ADD takes no COLUMN keyword; the else branch sends MySQL syntax with
				// int(11) for every DbType other than MSSQL. DEFAULT 0 lets a NOT NULL column be
				// added to a table that already holds rows.
				if (l1.ConnectionContext.DbType == DBType.MSSQL)
				{
					if (l1.RunCommandUD("ALTER TABLE WFPOOL " +
										"ADD SYSTEM_WORKFLOW int NOT NULL DEFAULT 0 ",
										"Alter Table WFPOOL",
										_sCategory, 600) == -1)
					{
						throw new Exception();
					}
				}
				else
				{
					if (l1.RunCommandUD("ALTER TABLE WFPOOL " +
										"ADD COLUMN SYSTEM_WORKFLOW int(11) NOT NULL DEFAULT 0",
										"Alter Table WFPOOL",
										_sCategory, 600) == -1)
					{
						throw new Exception();
					}
				}
			}
			catch
			{
				// The status category is _sCategory followed directly by the step name, with no
				// separator.
				String message = "Fehler beim Updatevorgang:  D7231196-AC64-4215-9A87-B0C68FB836E8 ";
				l1.FireStausMessage(message, _sCategory + "WFPOOL_ADD_SYSTEMWORKFLOW", false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, message);
				throw new Exception(message);
			}
		}

		/// <summary>
		/// Adds event type 47 to EVENT_ART_DESCRIP; the numeric value is sent as a quoted literal,
		/// like the sibling inserts for 45 and 46.
		/// </summary>
		[UpdateUID("36ABAC9D-2A83-49DB-B04E-8046262EBA53")]
		void UPDATE_EVENT_ART_DESCRIP_Add_Workflow_Deleted(CL1 l1)
		{
			// res starts at 0, so the catch rethrows only when RunCommandUD actually returned -1.
			// Any exception raised while res is not -1 ends the method without an error.
			int res = 0;
			try
			{
				if ((res = l1.RunCommandUD("insert into EVENT_ART_DESCRIP(INTWERT,DESCRIPT) values ('47','Workflow wurde gelöscht')",
							 "Update Table EVENT_ART_DESCRIP",
							 _sCategory, 600)) == -1)
				{
					throw new Exception();
				}
			}
			catch (Exception)
			{
				if (res == -1)
				{
					String message = "Fehler beim Updatevorgang: 36ABAC9D-2A83-49DB-B04E-8046262EBA53 - EVENT_ART_DESCRIP_AddWorkflow_Deleted";
					l1.FireStausMessage(message, _sCategory + " EVENT_ART_DESCRIP", false);
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}


		/// <summary>
		/// für WF-Management
		/// </summary>
		[UpdateUID("DD84C046-1A55-43B8-8CC2-8BF1AD7FD461")]
        private void AlterTable_LIEFERANTEN_ADD_STDWORKFLOW(CL1 l1)
		{
			// The two columns go out as separate statements in this order. A -1 on ENABLE_WFNOTES
			// reaches the catch after the WORKFLOW statement has already been sent.
			try
			{
				if (l1.ConnectionContext.DbType == DBType.MSSQL)
				{
					if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN " +
										"ADD WORKFLOW varchar(255) ",
										"Alter Table LIEFERANTEN",
										_sCategory, 600) == -1)
					{
						throw new Exception();
					}
					// ENABLE_WFNOTES gets DEFAULT 0 so existing LIEFERANTEN rows satisfy NOT NULL.
					if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN " +
										"ADD ENABLE_WFNOTES int NOT NULL DEFAULT 0",
										"Alter Table LIEFERANTEN",
										_sCategory, 600) == -1)
					{
						throw new Exception();
					}
				}
				else
				{
					if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN " +
										"ADD COLUMN WORKFLOW varchar(255)",
										"Alter Table Lieferanten",
										_sCategory, 600) == -1)
					{
						throw new Exception();
					}
					if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN " +
										"ADD COLUMN ENABLE_WFNOTES int(11) NOT NULL DEFAULT 0",
										"Alter Table Lieferanten",
										_sCategory, 600) == -1)
					{
						throw new Exception();
					}
				}
			}
			catch
			{
				// Every failure in either branch ends here, including an exception thrown by
				// RunCommandUD itself, because the catch has no condition.
				String message = "Fehler beim Updatevorgang: DD84C046-1A55-43B8-8CC2-8BF1AD7FD461 ";
				l1.FireStausMessage(message, _sCategory + "LIEFERANTEN_ADD_STDWORKFLOW", false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, message);
				throw new Exception(message);
			}
		}


		/// <summary>
		/// für WF-Management
		/// </summary>
		[UpdateUID("A3610B43-069B-4203-BFEB-50BDC5BAD5FA")]
        private void UPDATE_EVENT_ART_DESCRIP(CL1 l1)
		{
			// Same guard as the type-47 insert: only a -1 from this insert is rethrown.
			int res = 0;
			try
			{
				// Inserts event type 45.
				if ((res = l1.RunCommandUD("insert into EVENT_ART_DESCRIP(INTWERT,DESCRIPT) values ('45','Job wurde gelöscht')",
							 "Update Table EVENT_ART_DESCRIP",
							 _sCategory, 600)) == -1)
				{
					throw new Exception();
				}
			}
			catch (Exception)
			{
				if (res == -1)
				{
					String message = "Fehler beim Updatevorgang: A3610B43-069B-4203-BFEB-50BDC5BAD5FA - EVENT_ART_DESCRIP";
					l1.FireStausMessage(message, _sCategory + " EVENT_ART_DESCRIP", false);
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}
        
        [UpdateUID("A3680B43-069B-4203-BFEB-50BDC5XAD5FA")]
        void UPDATE_EVENT_ART_DESCRIP_STACK_TRANSFER(CL1 l1)
        {
            // Same guard as the other EVENT_ART_DESCRIP inserts.
            int res = 0;
            try
            {
                // Inserts event type 46.
                if ((res = l1.RunCommandUD("insert into EVENT_ART_DESCRIP(INTWERT,DESCRIPT) values ('46','Stapel-Transfer')",
                             "Update Table EVENT_ART_DESCRIP",
                             _sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                if (res == -1)
                {
                    String message = "Fehler beim Updatevorgang: A3680B43-069B-4203-BFEB-50BDC5XAD5FA - EVENT_ART_DESCRIP";
                    l1.FireStausMessage(message, _sCategory + " EVENT_ART_DESCRIP", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, message);
                    throw new Exception(message);
                }
            }
        }

		[UpdateUID("E7D181F2-2673-4197-B7D4-FC458A1F977C")]
        private void Create_SYS_SAMMEL_EMAIL(CL1 l1)
		{
			// There is no try here. If DbType is neither MSSQL nor MYSQL, res stays 0, no
			// statement runs and the step ends without error.
			int res = 0;
			
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
			{
				// The DDL is the MSSQL_SYS_SAMMEL_EMAIL member of the global L1.MSSQL type, sent
				// as one command.
				res = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_SAMMEL_EMAIL,
									  "Create SYS_SAMMEL_EMAIL",
									  _sCategory, 600);
			}
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
			{
				res = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_SAMMEL_EMAIL,
									  "Create SYS_SAMMEL_EMAIL",
									  _sCategory, 600);
			}
			// Only a -1 result is reported; an exception from RunCommandUD passes out of the
			// method unchanged.
			if (res == -1)
			{
				String message = "Fehler beim Updatevorgang: E7D181F2-2673-4197-B7D4-FC458A1F977C - SYS_SAMMEL_EMAIL";
                l1.FireStausMessage(message, _sCategory + "SYS_SAMMEL_EMAIL", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, message);
                throw new Exception(message);
			}
		}

		[UpdateUID("30C8BAAF-C570-4629-BD7B-E6BA51CF8218")]
		void CREATE_SYS_ARC_DOC_DELETED(CL1 l1)
		{
			int res = 0;
			try
			{
				if (l1.ConnectionContext.DbType == DBType.MSSQL)
				{
					// Each object is guarded by a sysobjects lookup on its name and xtype (U
					// table, D default constraint, V view), so a rerun skips what already exists.
					// The DDL is wrapped in exec because CREATE VIEW must start its own batch in
					// T-SQL. The table must exist before the default constraint and the view can
					// refer to it.
					if ((res = l1.RunCommandUD(@"
if not exists (select * from sysobjects where name='SYS_ARC_DOC_DELETED' and xtype='U') exec('
CREATE TABLE SYS_ARC_DOC_DELETED(
UID_THIS varchar(64) NOT NULL,
SYS_DT datetime NOT NULL,
BEN_KUERZEL varchar(12) NULL
CONSTRAINT [PK_SYS_ARC_DOC_DELETED] PRIMARY KEY CLUSTERED 
(
	[UID_THIS] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]');

if not exists (select * from sysobjects where name='DF_SYS_ARC_DOC_DELETED_SYS_DT' and xtype='D')
exec('
ALTER TABLE SYS_ARC_DOC_DELETED ADD  CONSTRAINT [DF_SYS_ARC_DOC_DELETED_SYS_DT]  DEFAULT (getdate()) FOR [SYS_DT]');

if not exists (select * from sysobjects where name='V_SYS_ARC_DOC_WITHOUT_DELETED' and xtype='V')exec('
create view  V_SYS_ARC_DOC_WITHOUT_DELETED as select a.UID_THIS as UID_THIS_VSADWD   from SYS_SUCHTAB a left join SYS_ARC_DOC_DELETED b on (b.UID_THIS = a.UID_THIS)
where b.UID_THIS is NULL')
",
							 "Create Table SYS_ARC_DOC_DELETED",
							 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
				else
				{
					// MySQL folds the SYS_DT default into the column definition, so no separate
					// constraint step is needed. IF NOT EXISTS keeps a rerun from failing.
					if ((res = l1.RunCommandUD(@"
CREATE TABLE IF NOT EXISTS SYS_ARC_DOC_DELETED(
UID_THIS VARCHAR(64) NOT NULL,
SYS_DT TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP,
BEN_KUERZEL varchar(12) NULL,
PRIMARY KEY (UID_THIS),	KEY IDX_SYS_ARC_DOC_DELETED (UID_THIS))
",
							 "Create Table SYS_ARC_DOC_DELETED",
							 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}

					// CREATE OR REPLACE redefines the view on every run. It runs after the table
					// statement because the join refers to that table.
					if ((res = l1.RunCommandUD(@"
create or replace view V_SYS_ARC_DOC_WITHOUT_DELETED as select a.UID_THIS as UID_THIS_VSADWD from SYS_SUCHTAB a left join SYS_ARC_DOC_DELETED b on (b.UID_THIS = a.UID_THIS)
where b.UID_THIS is NULL",
						 "Create Table SYS_ARC_DOC_DELETED",
						 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
			}
			catch (Exception ex)
			{
				// Unlike most steps, this catch sends no status message. It appends ex.Message
				// after a newline; for the empty throws above, that is the default Exception text.
				if (res == -1)
				{
					String message = "Fehler beim Updatevorgang: 30C8BAAF-C570-4629-BD7B-E6BA51CF8218 CREATE_SYS_ARC_DOC_DELETED\n" + ex.Message;
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}

		/// <summary>
		/// für DATEV-Datenschnittstelle/
		/// </summary>
		[UpdateUID("0E2D0210-8363-4A77-A022-E6B6553D7BDB")]
		void UPDATE_KONTEN(CL1 l1)
		{
			// Adds nullable V_ID, so existing KONTEN rows receive NULL.
			int res = 0;
			try
			{
				if (l1.ConnectionContext.DbType == DBType.MSSQL)
				{
					if ((res = l1.RunCommandUD(@"alter table KONTEN Add V_ID varchar(64) NULL",
							 "Alter Table KONTEN",
							 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
				else
				{
					if ((res = l1.RunCommandUD(@"alter table KONTEN Add Column V_ID varchar(64) NULL",
							 "Alter Table KONTEN",
							 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
			}
			catch (Exception ex)
			{
				// Only a -1 result is rethrown with the step's GUID.
				if (res == -1)
				{
					String message = "Fehler beim Updatevorgang: 0E2D0210-8363-4A77-A022-E6B6553D7BDB UPDATE_KONTEN\n" + ex.Message;
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}

		[UpdateUID("E90086D1-117A-45C8-95AE-41C195E82B1B")]
        private void CLEAN_CLASSIFY_DATA(CL1 l1)
		{
			try
			{
				// The deletes have no WHERE clause and remove every row of the three tables. They
				// run in this order and stop at the first -1, so tables after a failing one are
				// left untouched.
				if (l1.RunCommandUD("delete from SYS_KI_CATEGORIES",
									"Klassifikation",
									_sCategory, 600) == -1)
				{
					throw new Exception();
				}
				if (l1.RunCommandUD("delete from SYS_KI_DOMAIN",
									"Klassifikation",
									_sCategory, 600) == -1)
				{
					throw new Exception();
				}
				if (l1.RunCommandUD("delete from SYS_KI_TERMS",
									"Klassifikation",
									_sCategory, 600) == -1)
				{
					throw new Exception();
				}
			}
			catch
			{
				// Any exception in the three deletes leads here. The status category is _sCategory
				// alone.
				String message = "Fehler beim Updatevorgang: E90086D1-117A-45C8-95AE-41C195E82B1B";
				l1.FireStausMessage(message, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.ERROR, message);
				throw new Exception(message);
			}
		}

		/// <summary>
		/// für DATEV-Datenschnittstelle/
		/// </summary>
		[UpdateUID("BF2C0F20-E4BA-4885-86CB-76A956D73F39")]
		void AlterTableLieferanten_BIC(CL1 l1)
		{
			// BIC1 and BIC2 are added one after the other, both nullable. A -1 on BIC2 is reported
			// after BIC1 has already been sent.
			int res = 0;
			try
			{
				if (l1.ConnectionContext.DbType == DBType.MSSQL)
				{
					if ((res = l1.RunCommandUD(@"alter table LIEFERANTEN Add BIC1 varchar(64) NULL",
							 "Alter Table LIEFERNATEN",
							 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
					if ((res = l1.RunCommandUD(@"alter table LIEFERANTEN Add BIC2 varchar(64) NULL",
						 "Alter Table LIEFERNATEN",
						 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
				else
				{
					if ((res = l1.RunCommandUD(@"alter table LIEFERANTEN Add Column BIC1 varchar(64) NULL",
							 "Alter Table LIEFERNATEN",
							 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
					if ((res = l1.RunCommandUD(@"alter table LIEFERANTEN Add Column BIC2 varchar(64) NULL",
						 "Alter Table LIEFERNATEN",
						 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
			}
			catch (Exception ex)
			{
				// The rethrown message carries the GUID with a BIC1_BIC2 suffix and the caught
				// message after a newline.
				if (res == -1)
				{
					String message = "Fehler beim Updatevorgang: BF2C0F20-E4BA-4885-86CB-76A956D73F39-BIC1_BIC2 \n" + ex.Message;
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}

        [UpdateUID("7C8DEF8A-0E26-4B6A-9274-9468F5713BBC")]
        void CreateTable_SYS_KOSTENSTELLEN_460(CL1 l1)
        {
            // Each thrown exception below carries its own German text, which ends up appended to
            // the final message.
            int res = 0;

            try
            {
                string cmd = "";

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    // The existing table is dropped first so the create that follows never meets
                    // an old one. Any rows in SYS_KOSTENSTELLEN are discarded.
                    cmd = @"if exists (select * from sysobjects where name='SYS_KOSTENSTELLEN' and xtype='U') exec(' drop table SYS_KOSTENSTELLEN ')";
                    if ((res = l1.RunCommandUD(cmd, "Delete Table SYS_KOSTENSTELLEN", _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler bei der Entfernung der Table SYS_KOSTENSTELLEN");
                    }

                    // The MSSQL script goes through RemoveGoAndUseStatements before it is sent; GO
                    // is a batch separator of client tools, not a T-SQL statement the server
                    // accepts.
                    if ((res = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_KOSTENSTELLEN_460),
                                               "Create Table SYS_KOSTENSTELLEN_460",
                                               _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler bei dem Anlegen der Table SYS_KOSTENSTELLEN_460");
                    }
                }
                else
                {
                    // MySQL's DROP TABLE IF EXISTS does the same existence check in one statement.
                    cmd = @"drop table if exists SYS_KOSTENSTELLEN";
                    if ((res = l1.RunCommandUD(cmd, "Delete Table SYS_KOSTENSTELLEN", _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler bei der Entfernung der Table SYS_KOSTENSTELLEN");
                    }
                    // The MySQL script is sent as stored, without the GO/USE filtering.
                    if ((res = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_KOSTENSTELLEN_460,
                                               "Create Table SYS_KOSTENSTELLEN_460",
                                               _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler bei dem Anlegen der Table SYS_KOSTENSTELLEN_460");
                    }
                }
            }
            catch (Exception ex)
            {
                // ex.Message follows "SYS_KOSTENSTELLEN_460" directly with no separator. For
                // example, a failed drop gives "...SYS_KOSTENSTELLEN_460Fehler bei der Entfernung
                // der Table SYS_KOSTENSTELLEN".
                if (res == -1)
                {
                    String message = "Fehler beim Updatevorgang:  7C8DEF8A-0E26-4B6A-9274-9468F5713BBC - SYS_KOSTENSTELLEN_460" + ex.Message;
                    l1.FireStausMessage(message, _sCategory + " Kostenstellen", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, message);
                    throw new Exception(message);
                }
            }
        }

		[UpdateUID("DC974E28-484B-46DD-AFD7-0B28D0484D83")]
        void CreateTable_SYS_SCHLAGWOERTER(CL1 l1)
		{
			// If DbType is neither MSSQL nor MYSQL, neither branch runs and the step ends without
			// error.
			int res = 0;

			try
			{
				String cmd;
				if (l1.ConnectionContext.DbType == DBType.MSSQL)
				{
					// The table create has no existence check in either branch.
					cmd = @"create table SYS_SCHLAGWOERTER(
	ID varchar(64) NOT NULL,
	ID_GRUPPE varchar(64) NOT NULL,	
	SCHLAGWORT varchar(255) NULL,	
PRIMARY KEY (ID))";
					if ((res = l1.RunCommandUD(cmd, "Create Table SYS_SCHLAGWOERTER", _sCategory, 600)) == -1)
					{
						throw new Exception("Fehler bei der Erstellung der Table SYS_SCHLAGWOERTER");
					}

					// On MSSQL the index create is guarded by a sys.indexes lookup, and the index
					// is built with page locks off.
					cmd = @"
IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID('SYS_SCHLAGWOERTER') AND name = 'ID_GRUPPE')
CREATE INDEX idx_SYS_SCHLAGWOERTER_ID_GRUPPE ON SYS_SCHLAGWOERTER (ID_GRUPPE) WITH( ALLOW_PAGE_LOCKS=OFF)";
					if ((res = l1.RunCommandUD(cmd, "Create Index", _sCategory, 600)) == -1)
					{
						throw new Exception("Fehler bei der Indexerzeugung (idx_SYS_SCHLAGWOERTER_ID_GRUPPE)");
					}
				}
				else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				{
					cmd = @"create table SYS_SCHLAGWOERTER(
	ID varchar(64) NOT NULL,
	ID_GRUPPE varchar(64) NOT NULL,
	SCHLAGWORT varchar(255) NULL,	
PRIMARY KEY (ID))";
					if ((res = l1.RunCommandUD(cmd, "Create Table SYS_SCHLAGWOERTER", _sCategory, 600)) == -1)
					{
						throw new Exception("Fehler bei der Erstellung der Table SYS_SCHLAGWOERTER");
					}
					// The MySQL index create is sent without a guard.
					cmd = @"CREATE INDEX idx_SYS_SCHLAGWOERTER_ID_GRUPPE ON SYS_SCHLAGWOERTER (ID_GRUPPE)";
					if ((res = l1.RunCommandUD(cmd, "Create Index", _sCategory, 600)) == -1)
					{
						throw new Exception("Fehler bei der Indexerzeugung (idx_SYS_SCHLAGWOERTER_ID_GRUPPE)");
					}
				}
			}
			catch (Exception ex)
			{
				// Only a -1 from one of the four statements is rethrown.
				if (res == -1)
				{
					String message = "Fehler beim Updatevorgang:  DC974E28-484B-46DD-AFD7-0B28D0484D83 - SYS_SCHLAGWOERTER" + ex.Message;
					l1.FireStausMessage(message, _sCategory, false);
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}

		/// <summary>
		/// Den Server_ID-Eintrag sollten wir auch in die Jobs schreiben
		/// </summary>
		[UpdateUID("41423648-125A-4008-95ED-516B1FE5EF99")]
		void AlterTable_SYS_DMS_JOBS_AddServerId(CL1 l1)
		{
			// SERVER_ID is nullable, so existing SYS_DMS_JOBS rows get NULL.
			int res = 0;
			try
			{
				if (l1.ConnectionContext.DbType == DBType.MSSQL)
				{
					if ((res = l1.RunCommandUD(@"alter table SYS_DMS_JOBS Add SERVER_ID varchar(64) NULL",
							 "Alter Table SYS_DMS_JOBS",
							 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
				else
				{
					if ((res = l1.RunCommandUD(@"alter table SYS_DMS_JOBS Add Column SERVER_ID varchar(64) NULL",
						 "Alter Table SYS_DMS_JOBS",
						 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
			}
			catch (Exception ex)
			{
				if (res == -1)
				{
					String message = "Fehler beim Updatevorgang:  41423648-125A-4008-95ED-516B1FE5EF99 - SYS_DMS_JOBS-Server_ID" + ex.Message;
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}

		/// <summary>
		/// Ergänzung für RemoteServerStatus: Tabelle SYS_SERVER LAST_RESPONSE wird benötigt
		/// </summary>
		[UpdateUID("DDFF52AA-C930-45AF-B92A-77BBDECEC124")]
		void AlterTable_SYS_SERVER_AddLastResponse(CL1 l1)
		{
			// LAST_RESPONSE is a nullable datetime, so existing SYS_SERVER rows start with NULL.
			int res = 0;
			try
			{
				if (l1.ConnectionContext.DbType == DBType.MSSQL)
				{
					if ((res = l1.RunCommandUD(@"alter table SYS_SERVER Add LAST_RESPONSE datetime NULL",
							 "Alter Table SYS_SERVER",
							 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
				else
				{
					if ((res = l1.RunCommandUD(@"alter table SYS_SERVER Add Column LAST_RESPONSE datetime NULL",
						 "Alter Table SYS_SERVER",
						 _sCategory, 600)) == -1)
					{
						throw new Exception();
					}
				}
			}
			catch (Exception ex)
			{
				if (res == -1)
				{
					String message = "Fehler beim Updatevorgang:  DDFF52AA-C930-45AF-B92A-77BBDECEC124 - SYS_SERVER-LAST_RESPONSE" + ex.Message;
					CLogger.WriteLogEntry(LogEntryType.ERROR, message);
					throw new Exception(message);
				}
			}
		}

        [UpdateUID("D78A55BF-25F2-429C-B4E9-18C49FF454E5")]
        void Alter_Table_FELDER(CL1 l1)
        {
            // There is no try here; the single statement's -1 result is handled right after the
            // call.
            string cmd = string.Empty;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The NOT NULL column carries default 0 so existing FELDER rows can take it.
                cmd = @"alter table FELDER Add APPENDED_FLAG int NOT NULL default 0";
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                cmd = @"alter table FELDER Add Column APPENDED_FLAG int(11) NOT NULL default 0";
            }

            // An exception raised by RunCommandUD leaves the method unchanged, without the GUID
            // message.
            if (l1.RunCommandUD(cmd, "Add Column APPENDED_FLAG", _sCategory, 600) == -1)
            {
                String message = "Fehler beim Updatevorgang: D78A55BF-25F2-429C-B4E9-18C49FF454E5 - Alter_Table_FELDER";
                l1.FireStausMessage(message, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, message);
                throw new Exception(message);
            }
        }

		[UpdateUID("F88F369F-FD39-423F-9E59-96A8DB141C39")]
        private void Create_SYS_ZUGFERD_XMLS(CL1 l1)
        {
            // Same shape as the SYS_SAMMEL_EMAIL step. An unmatched DbType runs nothing and
            // reports nothing.
            int res = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                res = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_ZUGFERD_XMLS,
                                      "Create SYS_ZUGFERD_XMLS",
                                      _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // The MySQL DDL is read from the member named MYSQL_SYS_ZUGFER_XMLS, as written.
                res = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_ZUGFER_XMLS,
                                      "Create SYS_ZUGFERD_XMLS",
                                      _sCategory, 600);
            }
            if (res == -1)
            {
                String message = "Fehler beim Updatevorgang: F88F369F-FD39-423F-9E59-96A8DB141C39 - SYS_ZUGFERD_XMLS";
                l1.FireStausMessage(message, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, message);
                throw new Exception(message);
            }
        }

		[UpdateUID("0FF556BD-CB49-4599-B13A-77B8467CBE2E")]
        private void Create_SystemOrginaleRechnungen(CL1 l1)
        {
            try
            {
                // This step uses its own OdbcConnection built from UnidesConnectionString instead
                // of RunCommandUD. The using block disposes it, and every lookup and insert below
                // shares it.
                using (OdbcConnection conn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    conn.Open();

                    // "SYSTEM" is formatted into the text as a constant, so this first command has
                    // no parameters.
                    OdbcCommand command = new OdbcCommand(string.Format("select BESCHR, PATH from ARCHIVE where ANAME = '{0}'", "SYSTEM"), conn);

                    using (OdbcDataReader dr = command.ExecuteReader())
                    {
                        // Each object is inserted only when its lookup returns no row, so a rerun
                        // leaves existing rows as they are. The reader is closed before the insert
                        // because the connection is still held by the open reader.
                        if (!dr.Read())
                        {
                            if (!dr.IsClosed) dr.Close();

                            // The same command object is reused. Since the select had no
                            // parameters, the two added here bind in order to the two ? markers,
                            // while PATH is the literal ''.
                            command.CommandText = "insert into ARCHIVE(ANAME, BESCHR, PATH) values (?,?, '')";
                            command.Parameters.AddWithValue("", "SYSTEM");
                            command.Parameters.AddWithValue("", "System");

                            // An insert that affects no rows counts as failure and jumps to the
                            // catch.
                            if (command.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Archiv");
                            }
                        }
                    }

                    // A new command is built for each lookup so parameters from earlier statements
                    // are not carried along.
                    command = new OdbcCommand("", conn);
                    command.CommandText = "select AR from REGALE where AR=?";
                    // Shelf keys are the archive and shelf names joined by a colon: SYSTEM and
                    // ORGINALE give "SYSTEM:ORGINALE".
                    command.Parameters.AddWithValue("", "SYSTEM:ORGINALE");

                    using (OdbcDataReader dr = command.ExecuteReader())
                    {
                        if (!dr.Read())
                        {
                            if (!dr.IsClosed) dr.Close();

                            command = new OdbcCommand("", conn);
                            // ODBC parameters are positional, so the AddWithValue calls must stay
                            // in the order AR, RNAME, ANAME, BESCHR.
                            command.CommandText = "insert into REGALE(AR, RNAME, ANAME, BESCHR, PATH) values (?,?,?,?,'')";
                            command.Parameters.AddWithValue("", "SYSTEM:ORGINALE");
                            command.Parameters.AddWithValue("", "ORGINALE");
                            command.Parameters.AddWithValue("", "SYSTEM");
                            command.Parameters.AddWithValue("", "Orginale");

                            if (command.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Regale");
                            }
                        }
                    }

                    command = new OdbcCommand("", conn);
                    command.CommandText = "select ARO from ORDNER where ARO=?";
                    // Folder keys extend the shelf key with the folder name: SYSTEM:ORGINALE plus
                    // RECHNUNGEN gives "SYSTEM:ORGINALE:RECHNUNGEN".
                    command.Parameters.AddWithValue("", "SYSTEM:ORGINALE:RECHNUNGEN");
                    
                    using (OdbcDataReader dr = command.ExecuteReader())
                    {
                        if (!dr.Read())
                        {
                            if (!dr.IsClosed) dr.Close();

                            command = new OdbcCommand("", conn);

                            // ORDNER gets no PATH value here, unlike ARCHIVE and REGALE.
                            command.CommandText = "insert into ORDNER(ARO, ONAME, RNAME, ANAME, BESCHR) values (?,?,?,?,?)";
                            command.Parameters.AddWithValue("", "SYSTEM:ORGINALE:RECHNUNGEN");
                            command.Parameters.AddWithValue("", "RECHNUNGEN");
                            command.Parameters.AddWithValue("", "ORGINALE");
                            command.Parameters.AddWithValue("", "SYSTEM");
                            command.Parameters.AddWithValue("", "Rechnungen");

                            if (command.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Ordner");
                            }
                        }
                    }

                    // The group is looked up by NAME only; an existing group keeps its description
                    // and RECHTE.
                    command = new OdbcCommand("", conn);
                    command.CommandText = "select NAME from GRUPPE where NAME = ?";
                    command.Parameters.AddWithValue("", "Orginal-Leser");

                    using (OdbcDataReader dr = command.ExecuteReader())
                    {
                        if (!dr.Read())
                        {
                            if (!dr.IsClosed) dr.Close();

                            command = new OdbcCommand("", conn);
                            command.CommandText = "INSERT INTO GRUPPE(NAME, BESCHR, RECHTE) VALUES (?,?,?)";
                            command.Parameters.AddWithValue("", "Orginal-Leser");
                            command.Parameters.AddWithValue("", "Orginal Belege");
                            // A new group gets RECHTE as a string of 255 '0' characters.
                            string rechte = new string('0', 255);
                            command.Parameters.AddWithValue("", rechte);

                            if (command.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Gruppe");
                            }
                        }
                    }

                    command = new OdbcCommand("", conn);
                    // Unlike the lookups above, this step also acts when the row exists: an
                    // existing rights row is overwritten. A rerun therefore always resets the
                    // flags to the values below.
                    command.CommandText = @"select ARO from GRUPPENRECHTE  where NAME = ? and ARO = ?";
                    command.Parameters.AddWithValue("", "Orginal-Leser");
                    command.Parameters.AddWithValue("", "SYSTEM:ORGINALE:RECHNUNGEN");

                    using (OdbcDataReader dr = command.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            if (!dr.IsClosed) dr.Close();

                            command = new OdbcCommand("", conn);
                            // Parameter order is SCHREIBEN, LESEN, LOESCHEN, then the two WHERE
                            // keys NAME and ARO. The values are N, J, N.
                            command.CommandText = @"update GRUPPENRECHTE set SCHREIBEN = ?, LESEN = ?, LOESCHEN = ? where NAME = ? and ARO = ?";
                            command.Parameters.AddWithValue("", "N");
                            command.Parameters.AddWithValue("", "J");
                            command.Parameters.AddWithValue("", "N");
                            command.Parameters.AddWithValue("", "Orginal-Leser");
                            command.Parameters.AddWithValue("", "SYSTEM:ORGINALE:RECHNUNGEN");

                            if (command.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Update GruppenRechte");
                            }
                        }
                        else
                        {
                            // Both branches close the reader before building the next command on
                            // the same connection.
                            if (!dr.IsClosed) dr.Close();

                            command = new OdbcCommand("", conn);
                            // The insert writes the same flag values as the update, with the key
                            // columns first.
                            command.CommandText = @"insert into GRUPPENRECHTE (NAME,ARO, SCHREIBEN,LESEN,LOESCHEN) values (?,?,?,?,?)";
                            command.Parameters.AddWithValue("", "Orginal-Leser");
                            command.Parameters.AddWithValue("", "SYSTEM:ORGINALE:RECHNUNGEN");
                            command.Parameters.AddWithValue("", "N");
                            command.Parameters.AddWithValue("", "J");
                            command.Parameters.AddWithValue("", "N");

                            if (command.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Insert GruppenRechte");
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // The log entry holds only this fixed text. ex.Message reaches only the status
                // event, where it is appended to the category argument.
                String message = "Fehler beim Updatevorgang: 0FF556BD-CB40-4599-B13A-77B8467CBE7E";
                l1.FireStausMessage(message, _sCategory + ex.Message, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, message);
                throw new Exception(message);
            }
        }
		#endregion
	}
}
