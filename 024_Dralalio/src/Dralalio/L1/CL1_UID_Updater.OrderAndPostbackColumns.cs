/*
 * Schema update steps for the CL1 database layer, one private method per step, each marked with an
 * UpdateUID attribute whose identifier is repeated in that step's error message. Every method
 * reads l1.ConnectionContext.DbType, picks an MSSQL or a MySQL statement (inline DDL or a text
 * member of global::L1.MSSQL or global::L1.MYSQL), and runs it through l1.RunCommandUD with a
 * description, the shared _sCategory and the argument 600. A return of -1 counts as failure: the
 * step sends a status message through l1.FireStausMessage, writes an error log entry through
 * CLogger, and throws an Exception carrying the same text. Two shapes are used: a plain if/else-if
 * that runs nothing for other database types, and a try/catch form whose else branch runs the
 * MySQL text for every type that is not MSSQL.
 */
namespace Dralalio.L1 {

	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Dralalio.Context;
	using UAManagement.Logging;

	public partial class CL1_UID_Updater
	{
		/// <summary>
		/// Spalte BETRIEBNR hinzufügen SYS_ORDER
		/// </summary>
		[UpdateUID("99CB4C1A-BF11-4C25-AB6F-03604432E007")]
		private void AlterTable_SYS_ORDER_addCol_BETRIEBNR(CL1 l1) {
			// Starts at 0 so that when DbType is neither MSSQL nor MYSQL, no command runs, the -1
			// check below stays false and the step returns without error.
			int iRetVal = 0;

			// MSSQL takes "add BETRIEBNR int", while MySQL takes "add column" with the display
			// width int(11). Both add a nullable integer column, so existing rows hold NULL in it.
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add BETRIEBNR int;", "Alter table SYS_ORDER add BETRIEBNR", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add column BETRIEBNR int(11);", "Alter table SYS_ORDER add column BETRIEBNR", _sCategory, 600);

			// Only the exact value -1 counts as failure. The untouched initial 0, or any other
			// value returned by RunCommandUD, lets the step finish normally.
			if (iRetVal == -1) {
				// The message names both the UpdateUID and the affected column, so a failed run
				// can be matched to the attribute of this method.
				string sMsg = "Fehler beim Updatevorgang: 99CB4C1A-BF11-4C25-AB6F-03604432E007 - SYS_ORDER.BETRIEBNR";
				// The status message goes out before the log entry and the throw, so it is sent
				// even though the exception then ends the method.
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				// The failure leaves the step as a plain Exception whose only content is the
				// message text built above.
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Spalte PROCESSED_BY_WFSERVER hinzufügen SYS_ORDER
		/// </summary>
		[UpdateUID("ABBF0B23-85F5-4BEA-887A-EA86E1722A95")]
		private void AlterTable_SYS_ORDER_addCol_PROCESSED_BY_WFSERVER(CL1 l1) {
			// Follows the same pattern as the BETRIEBNR step: nothing runs for other database
			// types, and only -1 leads to the error path.
			int iRetVal = 0;

			// Adds the nullable integer column PROCESSED_BY_WFSERVER. The MySQL form again needs
			// the keyword column and int(11).
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add PROCESSED_BY_WFSERVER int;", "Alter table SYS_ORDER add PROCESSED_BY_WFSERVER", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add column PROCESSED_BY_WFSERVER int(11);", "Alter table SYS_ORDER add column PROCESSED_BY_WFSERVER", _sCategory, 600);

			// The error text carries this step's UpdateUID and the column
			// SYS_ORDER.PROCESSED_BY_WFSERVER. The exception stops the step after the status
			// message and the log entry.
			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: ABBF0B23-85F5-4BEA-887A-EA86E1722A95 - SYS_ORDER.PROCESSED_BY_WFSERVER";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Creates SYS_WARENEINGANG_ARC from a ready-made statement text. global:: is needed
		/// because, inside namespace Dralalio.L1, a bare L1 would resolve to Dralalio.L1 rather
		/// than to the root-level L1.MSSQL and L1.MYSQL holding the texts.
		/// </summary>
		[UpdateUID("CBCE0BED-531E-442A-B59A-5319504B565F")]
		private void Create_SYS_WARENEINGANG_ARC(CL1 l1) {
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_WARENEINGANG_ARC, "Create SYS_WARENEINGANG_ARC", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_WARENEINGANG_ARC, "Create SYS_WARENEINGANG_ARC", _sCategory, 600);

			// A -1 from RunCommandUD stops the step with an exception naming the table. Any other
			// result, including the 0 kept when neither dialect matched, counts as done.
			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: CBCE0BED-531E-442A-B59A-5319504B565F - create SYS_WARENEINGANG_ARC";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Creates SYS_WARENEINGANG from the dialect-specific texts in global::L1.MSSQL and
		/// global::L1.MYSQL, with the same -1 failure handling as the archive table step above.
		/// </summary>
		[UpdateUID("B4C1F1E2-2421-4267-9B0A-94508ABCA300")]
		private void Create_SYS_WARENEINGANG(CL1 l1) {
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_WARENEINGANG, "Create SYS_WARENEINGANG", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_WARENEINGANG, "Create SYS_WARENEINGANG", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: B4C1F1E2-2421-4267-9B0A-94508ABCA300 - SYS_WARENEINGANG";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Spalte EXT_LIEFERANT von SYS_BU_WK_ARC hinzufügen
		/// </summary>
		[UpdateUID("F2901D87-1188-4580-88B1-8CAFC930212C")]
		private void AlterTable_SYS_BU_WK_ARC_addCol_EXT_LIEFERANT(CL1 l1) {
			// EXT_LIEFERANT is added as varchar(255) on both dialects. It is nullable, so existing
			// archive rows get NULL.
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add EXT_LIEFERANT varchar(255);", "Alter table SYS_BU_WK_ARC add EXT_LIEFERANT", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column EXT_LIEFERANT varchar(255);", "Alter table SYS_BU_WK_ARC add column EXT_LIEFERANT", _sCategory, 600);

			// The failure path matches the SYS_ORDER steps, but the message names only the table
			// SYS_BU_WK_ARC. The UID is therefore what tells the several column steps on this
			// table apart.
			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: F2901D87-1188-4580-88B1-8CAFC930212C - SYS_BU_WK_ARC";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Spalte INT_LIEFERANT SYS_BU_WK_ARC hinzufügen
		/// </summary>
		[UpdateUID("484F2242-2E71-403D-A905-6B740339FD5A")]
		private void AlterTable_SYS_BU_WK_ARC_addCol_INT_LIEFERANT(CL1 l1) {
			// Unlike the text column, INT_LIEFERANT is bigint NOT NULL. The DEFAULT 0 lets the
			// statement succeed on a table that already has rows, because each existing row is
			// filled with 0.
			int iRetVal = 0;

			// MySQL accepts the doubled spaces in "bigint  not null  default 0", and the column
			// definition matches the MSSQL one.
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add INT_LIEFERANT bigint not null default 0;", "Alter table SYS_BU_WK_ARC add INT_LIEFERANT", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column INT_LIEFERANT bigint  not null  default 0;", "Alter table SYS_BU_WK_ARC add column INT_LIEFERANT", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: 484F2242-2E71-403D-A905-6B740339FD5A - SYS_BU_WK_ARC";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Spalte LIEFERSCHEIN_UID SYS_BU_WK_ARC hinzufügen
		/// </summary>
		[UpdateUID("EBC4F4DC-E74D-40CD-B525-771E45DF2E19")]
		private void AlterTable_SYS_BU_WK_ARC_addCol_HEFT_UID(CL1 l1) {
			// The statement adds LIEFERSCHEIN_UID as a nullable varchar(64). The MSSQL and MySQL
			// texts differ only by the keyword column.
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add LIEFERSCHEIN_UID varchar(64);", "Alter table SYS_BU_WK_ARC add column LIEFERSCHEIN_UID", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column LIEFERSCHEIN_UID varchar(64);", "Alter table SYS_BU_WK_ARC add column LIEFERSCHEIN_UID", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: EBC4F4DC-E74D-40CD-B525-771E45DF2E19 - SYS_BU_WK_ARC";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// SYS_BU_WK_ARC.MENGE auf Float ändern
		/// </summary>
		[UpdateUID("EA4B3D67-9341-41D4-83F7-1023D218EC4D")]
		private void AlterTable_SYS_BU_WK_ARC(CL1 l1) {
			// This step changes the type of an existing column, MENGE, rather than adding one, so
			// the database converts the values already stored to float.
			int iRetVal = 0;

			// MSSQL changes a column type with ALTER COLUMN and MySQL with MODIFY. With MODIFY,
			// the column takes exactly the definition written here, float.
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC alter column MENGE float", "Alter table SYS_BU_WK_ARC alter column MENGE", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK_ARC modify MENGE float", "Alter table SYS_BU_WK_ARC modify MENGE", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: EA4B3D67-9341-41D4-83F7-1023D218EC4D - SYS_BU_WK_ARC";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Spalte EXT_LIEFERANT von SYS_BU_WK hinzufügen
		/// </summary>
		[UpdateUID("5CEE15A6-2E8B-43B1-BEF8-B231A0621710")]
		private void AlterTable_SYS_BU_WK_addCol_EXT_LIEFERANT(CL1 l1) {
			// Applies the same EXT_LIEFERANT varchar(255) change to SYS_BU_WK under its own
			// UpdateUID, so this table and its archive table get matching definitions.
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add EXT_LIEFERANT varchar(255);", "Alter table SYS_BU_WK add EXT_LIEFERANT", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add column EXT_LIEFERANT varchar(255);", "Alter table SYS_BU_WK add column EXT_LIEFERANT", _sCategory, 600);

			// As on the archive table, the message names only SYS_BU_WK, so the UID distinguishes
			// the column steps on this table.
			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: 5CEE15A6-2E8B-43B1-BEF8-B231A0621710 - SYS_BU_WK";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Spalte INT_LIEFERANT SYS_BU_WK hinzufügen
		/// </summary>
		[UpdateUID("F1E549D3-2513-4AF8-B82F-0C27351CB798")]
		private void AlterTable_SYS_BU_WK_addCol_INT_LIEFERANT(CL1 l1) {
			// NOT NULL with DEFAULT 0 fills existing SYS_BU_WK rows with 0, giving the same
			// definition as INT_LIEFERANT on the archive table.
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add INT_LIEFERANT bigint not null default 0;", "Alter table SYS_BU_WK add INT_LIEFERANT", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add column INT_LIEFERANT bigint  not null  default 0;", "Alter table SYS_BU_WK add column INT_LIEFERANT", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: F1E549D3-2513-4AF8-B82F-0C27351CB798 - SYS_BU_WK";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Spalte LIEFERSCHEIN_UID SYS_BU_WK hinzufügen
		/// </summary>
		[UpdateUID("15CCB989-999B-41D0-8B19-47EBD20D69B7")]
		private void AlterTable_SYS_BU_WK_addCol_HEFT_UID(CL1 l1) {
			// Adds LIEFERSCHEIN_UID as a nullable varchar(64), as was done for SYS_BU_WK_ARC.
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add LIEFERSCHEIN_UID varchar(64);", "Alter table SYS_BU_WK add column LIEFERSCHEIN_UID", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK add column LIEFERSCHEIN_UID varchar(64);", "Alter table SYS_BU_WK add column LIEFERSCHEIN_UID", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: 15CCB989-999B-41D0-8B19-47EBD20D69B7 - SYS_BU_WK";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// SYS_BU_WK.MENGE auf Float ändern
		/// </summary>
		[UpdateUID("4A47DDDF-6D44-42DF-B4F5-95970F4B5189")]
		private void AlterTable_SYS_BU_WK(CL1 l1) {
			// Converts SYS_BU_WK.MENGE to float using each dialect's own keyword: ALTER COLUMN on
			// MSSQL and MODIFY on MySQL.
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK alter column MENGE float", "Alter table SYS_BU_WK alter column MENGE", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_BU_WK modify MENGE float", "Alter table SYS_BU_WK modify MENGE", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: 4A47DDDF-6D44-42DF-B4F5-95970F4B5189 - SYS_BU_WK";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Adds the nullable column POSTBACK_TIGGERKEY varchar(255) to SYS_DMS_JOBS using the
		/// try/catch form. A -1 result is turned into an exception inside the try and reported from
		/// the catch.
		/// </summary>
		[UpdateUID("8AE85F9D-A7CB-4932-A131-EEA5259DF7FE")]
		private void AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACK_TIGGERKEY(CL1 l1) {
			// Holds the RunCommandUD result so the catch can tell a -1 result apart from an
			// exception raised by RunCommandUD itself, which leaves this value at 0.
			int iRetVal = 0;

			// There are only two branches here: MSSQL, or the MySQL text for every other DbType.
			// Unlike the plain form, some statement therefore always runs.
			try {
				if (l1.ConnectionContext.DbType == DBType.MSSQL) {
					// The assignment inside the condition stores the result before comparing it.
					// The parameterless throw then jumps straight into the catch below with
					// iRetVal at -1.
					if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add POSTBACK_TIGGERKEY varchar(255)", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
						throw new Exception();
				}
				else if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add Column POSTBACK_TIGGERKEY varchar(255);", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
					throw new Exception();
			}
			catch (Exception e) {
				// With iRetVal at -1, the error is logged, reported and rethrown. Otherwise the
				// caught exception came from RunCommandUD itself, iRetVal is still 0, and the
				// catch ends so the method returns normally.
				if (iRetVal == -1) {
					// e.Message of the parameterless Exception is the framework's default text for
					// System.Exception, appended after the column name.
					string sMsg = "Fehler beim Updatevorgang:  8AE85F9D-A7CB-4932-A131-EEA5259DF7FE - Alter Table SYS_DMS_JOBS Add POSTBACK_TRIGGERKEY  " + e.Message;
					// In this form the log entry is written before the status message, the reverse
					// of the order in the plain form.
					CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
					l1.FireStausMessage(sMsg, _sCategory, false);
					// The new Exception holds only the message string; the caught exception is not
					// attached as an inner exception.
					throw new Exception(sMsg);
				}
			}
		}

		/// <summary>
		/// Adds POSTBACK_TRIGGERTYPE to SYS_DMS_JOBS as a nullable integer, using the same
		/// try/catch form as the previous step.
		/// </summary>
		[UpdateUID("9905C033-3D59-4DAF-B278-EB1304B03A79")]
		private void AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACK_TIGGERTYPE(CL1 l1) {
			int iRetVal = 0;

			try {
				// MSSQL gets a plain int. The else branch below adds int(11) with the keyword
				// Column for any other database type.
				if (l1.ConnectionContext.DbType == DBType.MSSQL) {
					if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add POSTBACK_TRIGGERTYPE int", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
						throw new Exception();
				}
				else if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add Column POSTBACK_TRIGGERTYPE int(11);", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
					throw new Exception();
			}
			catch (Exception e) {
				// An exception thrown by RunCommandUD itself leaves iRetVal at 0 and is dropped
				// here. Only -1 produces the logged and rethrown error.
				if (iRetVal == -1) {
					string sMsg = "Fehler beim Updatevorgang:  9905C033-3D59-4DAF-B278-EB1304B03A79 - Alter Table SYS_DMS_JOBS Add POSTBACK_TRIGGERTYPE  " + e.Message;
					CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
					l1.FireStausMessage(sMsg, _sCategory, false);
					throw new Exception(sMsg);
				}
			}
		}

		/// <summary>
		/// Adds POSTBACK_REASON to SYS_DMS_JOBS as a nullable varchar(1000), following the
		/// try/catch form.
		/// </summary>
		[UpdateUID("88D88AF4-B6BF-459E-8964-9A4726C86D40")]
		private void AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACK_REASON(CL1 l1) {
			int iRetVal = 0;

			try {
				if (l1.ConnectionContext.DbType == DBType.MSSQL) {
					if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add POSTBACK_REASON varchar(1000)", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
						throw new Exception();
				}
				else if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add Column POSTBACK_REASON varchar(1000);", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
					throw new Exception();
			}
			catch (Exception e) {
				if (iRetVal == -1) {
					string sMsg = "Fehler beim Updatevorgang: 88D88AF4-B6BF-459E-8964-9A4726C86D40  - Alter Table SYS_DMS_JOBS Add POSTBACK_REASON  " + e.Message;
					CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
					l1.FireStausMessage(sMsg, _sCategory, false);
					throw new Exception(sMsg);
				}
			}
		}

		/// <summary>
		/// Adds POSTBACK_TIMESTAMP as datetime with NULL written out explicitly, so existing job
		/// rows hold no timestamp after the change.
		/// </summary>
		[UpdateUID("B956B0D3-D64F-4DB1-B0C1-FBBBC234EDF9")]
		private void AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACK_TIMESTAMP(CL1 l1) {
			int iRetVal = 0;

			try {
				if (l1.ConnectionContext.DbType == DBType.MSSQL) {
					if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add POSTBACK_TIMESTAMP datetime NULL", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
						throw new Exception();
				}
				else if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add Column POSTBACK_TIMESTAMP datetime NULL;", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
					throw new Exception();
			}
			catch (Exception e) {
				if (iRetVal == -1) {
					string sMsg = "Fehler beim Updatevorgang: B956B0D3-D64F-4DB1-B0C1-FBBBC234EDF9 - Alter Table SYS_DMS_JOBS Add POSTBACK_TIMESTAMP  " + e.Message;
					CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
					l1.FireStausMessage(sMsg, _sCategory, false);
					throw new Exception(sMsg);
				}
			}
		}

		/// <summary>
		/// Adds POSTBACKTYPE as a nullable integer. The error message spells it PostBackType, while
		/// the column created is the one named in the statement text.
		/// </summary>
		[UpdateUID("FF5EA582-D600-418D-9193-1676D2655823")]
		private void AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACKTYPE(CL1 l1) {
			int iRetVal = 0;

			try {
				if (l1.ConnectionContext.DbType == DBType.MSSQL) {
					if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add POSTBACKTYPE int", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
						throw new Exception();
				}
				else if ((iRetVal = l1.RunCommandUD("alter table SYS_DMS_JOBS add Column POSTBACKTYPE int(11);", "Alter Table SYS_DMS_JOBS", _sCategory, 600)) == -1)
					throw new Exception();
			}
			catch (Exception e) {
				if (iRetVal == -1) {
					string sMsg = "Fehler beim Updatevorgang: FF5EA582-D600-418D-9193-1676D2655823 - Alter Table SYS_DMS_JOBS Add PostBackType  " + e.Message;
					CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
					l1.FireStausMessage(sMsg, _sCategory, false);
					throw new Exception(sMsg);
				}
			}
		}

		/// <summary>
		/// The four SYS_ORDER column steps and the MENGE step below use UpdateUID strings that
		/// share one prefix and differ only at the end. Each string appears verbatim in its own
		/// error message.
		/// </summary>
		[UpdateUID("CC336FF7-8136-46CD-8FE4-F7C0008B297A5")]
		private void AlterTable_SYS_ORDER_addCol_EXT_LIEFERANT(CL1 l1) {
			int iRetVal = 0;

			// Adds EXT_LIEFERANT varchar(255) to SYS_ORDER, the same definition used for SYS_BU_WK
			// and SYS_BU_WK_ARC.
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add EXT_LIEFERANT varchar(255);", "Alter table SYS_ORDER add EXT_LIEFERANT", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add column EXT_LIEFERANT varchar(255);", "Alter table SYS_ORDER add column EXT_LIEFERANT", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: CC336FF7-8136-46CD-8FE4-F7C0008B297A5 - SYS_ORDER";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}

		}

		[UpdateUID("CC336FF7-8136-46CD-8FE4-F7C0008B297A4")]
		private void AlterTable_SYS_ORDER_addCol_INT_LIEFERANT(CL1 l1) {
			int iRetVal = 0;

			// bigint NOT NULL DEFAULT 0 gives existing orders the value 0, so the NOT NULL
			// constraint holds from the start.
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add INT_LIEFERANT bigint not null default 0;", "Alter table SYS_ORDER add INT_LIEFERANT", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add column INT_LIEFERANT bigint  not null  default 0;", "Alter table SYS_ORDER add column INT_LIEFERANT", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: CC336FF7-8136-46CD-8FE4-F7C0008B297A4 - SYS_ORDER";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		[UpdateUID("CC336FF7-8136-46CD-8FE4-F7C0008B297A3")]
		private void AlterTable_SYS_ORDER_addCol_PARENT_UID(CL1 l1) {
			int iRetVal = 0;

			// PARENT_UID is a nullable varchar(64), the same width as the LIEFERSCHEIN_UID and
			// HEFT_UID columns.
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add PARENT_UID varchar(64);", "Alter table SYS_ORDER add PARENT_UID", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add column PARENT_UID varchar(64);", "Alter table SYS_ORDER add column PARENT_UID", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: CC336FF7-8136-46CD-8FE4-F7C0008B297A3 - SYS_ORDER";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		[UpdateUID("CC336FF7-8136-46CD-8FE4-F7C0008B297A2")]
		private void AlterTable_SYS_ORDER_addCol_HEFT_UID(CL1 l1) {
			int iRetVal = 0;

			// Adds a nullable HEFT_UID varchar(64) column to SYS_ORDER. Only the description
			// strings mention the keyword column for MSSQL; the statement itself does not use it.
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add HEFT_UID varchar(64);", "Alter table SYS_ORDER add column HEFT_UID", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER add column HEFT_UID varchar(64);", "Alter table SYS_ORDER add column HEFT_UID", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: CC336FF7-8136-46CD-8FE4-F7C0008B297A2 - SYS_ORDER";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}

		}

		/// <summary>
		/// SYS_ORDER.MENGE auf Float ändern
		/// </summary>
		[UpdateUID("CC336FF7-8136-46CD-8FE4-F7C0008B297A")]
		private void AlterTable_SYS_ORDER(CL1 l1) {
			// Converts MENGE on SYS_ORDER to float, using ALTER COLUMN on MSSQL and MODIFY on
			// MySQL. The database converts existing values.
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER alter column MENGE float", "Alter table SYS_ORDER alter column MENGE", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("alter table SYS_ORDER modify MENGE float", "Alter table SYS_ORDER modify MENGE", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: CC336FF7-8136-46CD-8FE4-F7C0008B297A - SYS_ORDER";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Creates WF_MAIN from the statement texts held in global::L1.MSSQL and global::L1.MYSQL.
		/// For other database types nothing runs and the step ends without error.
		/// </summary>
		[UpdateUID("0AE5DDD7-8ABC-4688-AF0F-4945F59FE8CD")]
		private void Create_WF_MAIN(CL1 l1) {
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD(global::L1.MSSQL.MSSQL_WF_MAIN, "Create WF_MAIN", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD(global::L1.MYSQL.MYSQL_WF_MAIN, "Create WF_MAIN", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: 0AE5DDD7-8ABC-4688-AF0F-4945F59FE8CD - WF_MAIN";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}

		}

		/// <summary>
		/// DF_VALUE Länge auf 2000 ändern
		/// </summary>
		[UpdateUID("FE938388-AF0D-4CF1-AD1A-C9975DAF3703")]
		private void AlterTable_WFSTEPS_MODIFY_DF_VALUE(CL1 l1) {
			int iRetVal = 0;

			// Sets DF_VALUE to varchar(2000). MSSQL restates the type with ALTER COLUMN and MySQL
			// with MODIFY, each with only the type given.
			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD("ALTER TABLE WFSTEPS ALTER COLUMN DF_VALUE VARCHAR(2000)", "AlterTable WFSTEPS MODIFY DF_VALUE", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD("ALTER TABLE WFSTEPS MODIFY DF_VALUE varchar(2000);", "AlterTable WFSTEPS MODIFY DF_VALUE", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: FE938388-AF0D-4CF1-AD1A-C9975DAF3703 - AlterTable WFSTEPS MODIFY DF_VALUE";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}

		}

		/// <summary>
		/// Tabelle ZugPferd anlegen
		/// </summary>
		[UpdateUID("D9BD8C5C-0223-4CA8-B4C7-9B08D91673C2")]
		private void Create_SYS_ZUGFERD_XMLS_ARC(CL1 l1) {
			// Creates SYS_ZUGFERD_XMLS_ARC from the members MSSQL_SYS_ZUGPFERD_XMLS_ARC and
			// MYSQL_SYS_ZUGPFERD_XMLS_ARC, with the usual -1 failure handling.
			int iRetVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
				iRetVal = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_ZUGPFERD_XMLS_ARC, "Create SYS_ZUGFERD_XMLS_ARC", _sCategory, 600);
			else if (l1.ConnectionContext.DbType == DBType.MYSQL)
				iRetVal = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_ZUGPFERD_XMLS_ARC, "Create SYS_ZUGFERD_XMLS_ARC", _sCategory, 600);

			if (iRetVal == -1) {
				string sMsg = "Fehler beim Updatevorgang: D9BD8C5C-0223-4CA8-B4C7-9B08D91673C2 - SYS_ZUGFERD_XMLS_ARC";
				l1.FireStausMessage(sMsg, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
				throw new Exception(sMsg);
			}
		}

		/// <summary>
		/// Runs the MSSQL_CREATEALTER_SYS_BU_WK_ARC or MYSQL_CREATEALTER_SYS_BU_WK_ARC text in the
		/// try/catch form, so any non-MSSQL database type gets the MySQL text.
		/// </summary>
		[UpdateUID("A28A2374-2C28-44DA-90BB-758FF6F2C8AC")]
		private void CreateAlterTable_SYS_BU_WK_ARC(CL1 l1) {
			// As in the SYS_DMS_JOBS steps, a value of 0 here after an exception means
			// RunCommandUD threw rather than returned -1, and such an exception is not passed on.
			int iRetVal = 0;

			try {
				if (l1.ConnectionContext.DbType == DBType.MSSQL) {
					if ((iRetVal = l1.RunCommandUD(global::L1.MSSQL.MSSQL_CREATEALTER_SYS_BU_WK_ARC, "Create Alter Table SYS_BU_WK_ARC", _sCategory, 600)) == -1)
						throw new Exception();
				}
				else if ((iRetVal = l1.RunCommandUD(global::L1.MYSQL.MYSQL_CREATEALTER_SYS_BU_WK_ARC, "Create Alter Table SYS_BU_WK_ARC", _sCategory, 600)) == -1)
					throw new Exception();
			}
			catch (Exception e) {
				if (iRetVal == -1) {
					// This message puts e.Message on a new line after the UpdateUID instead of
					// naming the table.
					string sMsg = "Fehler beim Updatevorgang:  A28A2374-2C28-44DA-90BB-758FF6F2C8AC\n" + e.Message;
					CLogger.WriteLogEntry(LogEntryType.Error, sMsg);
					l1.FireStausMessage(sMsg, _sCategory, false);
					throw new Exception(sMsg);
				}
			}
		}
	}
}
