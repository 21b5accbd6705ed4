/*
 * Adds schema changes and seed rows for the CSV-to-order import tables and the booking tables.
 * Each change is one private method tagged with an UpdateUID GUID that takes the CL1 object l1.
 * Each method reads l1.ConnectionContext.DbType and runs SQL written for SQL Server or for MySql
 * through l1.RunCommandUD, passing the statement, a title, this._sCategory and 600. Statements
 * within a method run in sequence, and a later one runs only while the previous result is not -1.
 * A final result of -1 is reported through l1.FireStausMessage, written to CLogger as an error and
 * thrown as an Exception whose text carries the method's GUID.
 */
using UAManagement.Server;
using UAManagement.Logging;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Dralalio.L1
{
	#region "CL1_UID_Updater"

	public partial class CL1_UID_Updater
	{

		#region "ALTER TABLES"

		#region "SYS_CSV2ORDER_FIELDIDX"

		/// <summary>
		/// Seeds the field mapping rows for the profile 'STD_PROFILE' in SYS_CSV2ORDER_FIELDIDX.
		/// Each INSERT links one INT_FIELD_NAME and its INT_FIELDTYPE number to an EXT_FIELD_IDX
		/// and an EXT_FIELD_NAME label. The SQL Server and MySql branches run the same statements
		/// in the same order, because the INSERT syntax is the same for both.
		/// </summary>
		[UpdateUID("5364282D-D926-4D05-B4B7-827BB99375BA")]
		private void AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES(CL1 l1)
		{
			// Starts at 0, so a database type other than SQLServer or MySql runs no statement and
			// leaves the method without reaching the throw at the end.
			int lRetVal = 0;
			if (l1.ConnectionContext.DbType == Context.DBType.SQLServer)
			{
				// The ID is a new GUID in format "N" (32 hex digits, no hyphens) joined into the
				// SQL text, so each run produces fresh IDs; this method does not check for rows
				// already present. Read against the column list, this row is ID_CSV2ORDER
				// 'STD_PROFILE', INT_FIELDTYPE 38, INT_FIELD_NAME 'WE_SCHEIN_NR', EXT_FIELD_IDX 12
				// and EXT_FIELD_NAME 'Lieferscheinnummer'.
				lRetVal = l1.RunCommandUD(
								"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 38, 'WE_SCHEIN_NR', 12,	'Lieferscheinnummer')",
								"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				// Every later insert is guarded by the result of the one before it, so the first
				// -1 stops the chain. Trace: if the third insert returns -1, every later condition
				// is false, lRetVal keeps -1 and the check after the branch throws. This method
				// does nothing to remove the rows already inserted.
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 25,	'BESTELL_DATUM', 3,	'Bestelldatum')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 30,	'INT_LIEFERANT', 10, 'interner Kreditor')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 5,	'INT_ARTIKEL_NR', 1, 'Artikelnummer intern')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 15,	'EXT_ARTIKEL_BEZ', 2, 'externe Artikelbezeichnung')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 6, 'INT_ARTIKEL_BEZ', 2, 'Artikelbezeichnung intern')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 10,	'BRUTTO_PREIS',	20,	'Brutto Preis')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 13,	'PZN', 7, 'PZN')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 9,	'NETTO_PREIS', 19, 'Netto Preis')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					// EXT_FIELD_IDX 10 is also given to 'INT_LIEFERANT' above, so within this seed
					// set one external index can map to more than one internal field.
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 31,	'EXT_LIEFERANT', 10, 'externer Lieferant')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 12,	'EAN', 6, 'EAN')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 6,	'INT_ARTIKEL_BEZ', 2, 'Artikelbezeichnung intern')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 8,	'MENGE_ART', 16, 'Einheit')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 37,	'WE_DATUM',	14,	'Wareneingangsdatum')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 14,	'EXT_ARTIKEL_NR', 11, 'externe Artikelnummer')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 11,	'MWST',	18,	'MWST-Satz')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					// When all earlier inserts succeeded, the result of this last insert is the
					// only value the failure check below sees.
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 7,	'MENGE', 4,	'Menge')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
			}
			else if (l1.ConnectionContext.DbType == Context.DBType.MySql)
			{
				// MySql branch: the statements, values and order repeat the SQL Server branch. A
				// change to the seed rows has to be made in both branches to keep the two
				// databases alike.
				lRetVal = l1.RunCommandUD(
								"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 38, 'WE_SCHEIN_NR', 12,	'Lieferscheinnummer')",
								"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				// Same guard chain as in the SQL Server branch: once a call returns -1, all the
				// remaining inserts are skipped.
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 25,	'BESTELL_DATUM', 3,	'Bestelldatum')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 30,	'INT_LIEFERANT', 10, 'interner Kreditor')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 5,	'INT_ARTIKEL_NR', 1, 'Artikelnummer intern')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 15,	'EXT_ARTIKEL_BEZ', 2, 'externe Artikelbezeichnung')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 6, 'INT_ARTIKEL_BEZ', 2, 'Artikelbezeichnung intern')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 10,	'BRUTTO_PREIS',	20,	'Brutto Preis')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 13,	'PZN', 7, 'PZN')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 9,	'NETTO_PREIS', 19, 'Netto Preis')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 31,	'EXT_LIEFERANT', 10, 'externer Lieferant')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 12,	'EAN', 6, 'EAN')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 6,	'INT_ARTIKEL_BEZ', 2, 'Artikelbezeichnung intern')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 8,	'MENGE_ART', 16, 'Einheit')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 37,	'WE_DATUM',	14,	'Wareneingangsdatum')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 14,	'EXT_ARTIKEL_NR', 11, 'externe Artikelnummer')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 11,	'MWST',	18,	'MWST-Satz')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 7,	'MENGE', 4,	'Menge')",
									"Alter Table SYS_CSV2ORDER_FIELDIDX", this._sCategory, 600);
				}
			}
			// Only -1 counts as failure; any other result, including 0 from an unmatched database
			// type, passes. A failure is handled in three steps in this order: a status message
			// through l1, an error entry in CLogger, then an Exception with the same text, which
			// ends the method and goes to the caller.
			if (lRetVal == -1)
			{
				// The text carries the same GUID as the UpdateUID attribute above, so a logged
				// failure can be matched to this method.
				string sMessage = "Fehler beim Updatevorgang: 5364282D-D926-4D05-B4B7-827BB99375BA - SYS_CSV2ORDER_FIELDIDX - Set default values";
				l1.FireStausMessage(sMessage, this._sCategory, false);
				CLogger.WriteLogEntry((LogEntryType.Fehler), sMessage);
				throw new Exception(sMessage);
			}
		}

		/// <summary>
		/// Adds one mapping row for the profile 'STD_PROFILE_UC_WE': INT_FIELDTYPE 28,
		/// INT_FIELD_NAME 'LIEF_HEFT_ID', EXT_FIELD_IDX 33 and EXT_FIELD_NAME 'LIEF_HEFT_ID'. The
		/// ID is again a fresh GUID in format "N".
		/// </summary>
		[UpdateUID("9174D35D-2B3B-4573-B62B-853FC5D4C983")]
		private void AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_2(CL1 l1)
		{
			int lRetVal = 0;
			// Only SQL Server has a branch here. On MySql or any other type no row is inserted,
			// lRetVal stays 0 and the method returns without an error.
			if (l1.ConnectionContext.DbType == Context.DBType.SQLServer)
			{
				lRetVal = l1.RunCommandUD(
								"INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE_UC_WE', 28,  'LIEF_HEFT_ID', 33, 'LIEF_HEFT_ID')",
								 "Alter Table SYS_CSV2ORDER_FIELDIDX for STD_PROFILE_UC_WE INT_ARTIKEL_NR", this._sCategory, 600);
			}
			// Only one statement can run, so this is true only when that single insert returned
			// -1.
			if (lRetVal == -1)
			{
				string sMessage = "Fehler beim Updatevorgang: 9174D35D-2B3B-4573-B62B-853FC5D4C983 - SYS_CSV2ORDER_FIELDIDX - Set default values";
				l1.FireStausMessage(sMessage, this._sCategory, false);
				CLogger.WriteLogEntry((LogEntryType.Fehler), sMessage);
				throw new Exception(sMessage);
			}
		}
		#endregion


		#region "SYS_STAPEL"

		/// <summary>
		/// Adds the 64-bit integer column PK_NR to SYS_STAPEL. The statement sets no default, so it
		/// does not fill existing rows with a value.
		/// </summary>
		[UpdateUID("BFEDAA04-B3FE-4BDA-9BC8-B1D3F48A7779")]
		private void AlterTable_SYS_STAPEL_addCol_PK_NR(CL1 l1)
		{
			int lRetVal = 0;
			if (l1.ConnectionContext.DbType == Context.DBType.SQLServer)
			{
				// SQL Server syntax: ADD without the COLUMN keyword, with type bigint.
				lRetVal = l1.RunCommandUD(
								"alter table SYS_STAPEL add PK_NR bigint",
								"Alter Table SYS_STAPEL", this._sCategory, 600);
			}
			else if (l1.ConnectionContext.DbType == Context.DBType.MySql)
			{
				// MySql syntax: ADD COLUMN with BIGINT(20). The (20) is only a display width, and
				// the column still holds a 64-bit integer.
				lRetVal = l1.RunCommandUD(
								"alter table SYS_STAPEL add column PK_NR BIGINT(20);",
								"Alter Table SYS_STAPEL", this._sCategory, 600);
			}
			// Each branch runs a single statement, so that one result alone decides the failure.
			if (lRetVal == -1)
			{
				string sMessage = "Fehler beim Updatevorgang: BFEDAA04-B3FE-4BDA-9BC8-B1D3F48A7779 - SYS_STAPEL - Add Coll PK_NR";
				l1.FireStausMessage(sMessage, this._sCategory, false);
				CLogger.WriteLogEntry((LogEntryType.Fehler), sMessage);
				throw new Exception(sMessage);
			}
		}

		#endregion

        #region "SYS_BU_WK_ARC"

        /// <summary>
        /// Adds two varchar(255) text columns, MENGE_KORREKTUR_TEXT and PREIS_KORREKTUR_TEXT, to
        /// SYS_BU_WK_ARC, with one ALTER per column.
        /// </summary>
        [UpdateUID("5389F3FC-31ED-466D-BFC9-0390924D093F")]
		private void AlterTable_SYS_BU_WK_ARC_addCols_CorrectionText(CL1 l1)
		{
			int lRetVal = 0;
			if (l1.ConnectionContext.DbType == Context.DBType.SQLServer)
			{
				lRetVal = l1.RunCommandUD(
								"alter table SYS_BU_WK_ARC add MENGE_KORREKTUR_TEXT varchar(255);",
								"Alter Table SYS_BU_WK_ARC", this._sCategory, 600);
				// The second column is added only if the first ALTER did not return -1. If the
				// second ALTER fails, the first column is already in place, so running the first
				// statement again would find that column present.
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_BU_WK_ARC add PREIS_KORREKTUR_TEXT varchar(255);",
									"Alter Table SYS_BU_WK_ARC", this._sCategory, 600);
				}
			}
			else if (l1.ConnectionContext.DbType == Context.DBType.MySql)
			{
				lRetVal = l1.RunCommandUD(
								"alter table SYS_BU_WK_ARC add column MENGE_KORREKTUR_TEXT varchar(255);",
								"Alter Table SYS_BU_WK_ARC", this._sCategory, 600);
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_BU_WK_ARC add column PREIS_KORREKTUR_TEXT varchar(255);",
									"Alter Table SYS_BU_WK_ARC", this._sCategory, 600);
				}
			}
			// A -1 here means either the second ALTER failed, or the first one failed and the
			// second was skipped.
			if (lRetVal == -1)
			{
				string sMessage = "Fehler beim Updatevorgang: 5389F3FC-31ED-466D-BFC9-0390924D093F - SYS_BU_WK_ARC - Add Coll CORRECTION_TEXT";
				l1.FireStausMessage(sMessage, this._sCategory, false);
				CLogger.WriteLogEntry((LogEntryType.Fehler), sMessage);
				throw new Exception(sMessage);
			}
		}

        #endregion

        #region "SYS_BU_WK"

        /// <summary>
        /// Adds to SYS_BU_WK the same two correction text columns that the method above adds to
        /// SYS_BU_WK_ARC.
        /// </summary>
        [UpdateUID("6E261F1D-A530-4872-A6D5-B5BE2CB0945F")]
		private void AlterTable_SYS_BU_WK_addColl_CorrectionText(CL1 l1)
		{
			int lRetVal = 0;
			if (l1.ConnectionContext.DbType == Context.DBType.SQLServer)
			{
				lRetVal = l1.RunCommandUD(
								"alter table SYS_BU_WK add PREIS_KORREKTUR_TEXT varchar(255);",
								"Alter Table SYS_BU_WK", this._sCategory, 600);
				// The SQL Server branch adds PREIS_KORREKTUR_TEXT first, while the MySql branch
				// adds MENGE_KORREKTUR_TEXT first. If the second statement fails, which column is
				// left behind therefore depends on the database type.
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_BU_WK add MENGE_KORREKTUR_TEXT varchar(255);",
									"Alter Table SYS_BU_WK", this._sCategory, 600);
				}
			}
			else if (l1.ConnectionContext.DbType == Context.DBType.MySql)
			{
				lRetVal = l1.RunCommandUD(
								"alter table SYS_BU_WK add column MENGE_KORREKTUR_TEXT varchar(255);",
								"Alter Table SYS_BU_WK", this._sCategory, 600);
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_BU_WK add column PREIS_KORREKTUR_TEXT varchar(255);",
									"Alter Table SYS_BU_WK", this._sCategory, 600);
				}
			}
			if (lRetVal == -1)
			{
				string sMessage = "Fehler beim Updatevorgang: 6E261F1D-A530-4872-A6D5-B5BE2CB0945F - SYS_BU_WK - Add Coll CORRECTION_TEXT";
				l1.FireStausMessage(sMessage, this._sCategory, false);
				CLogger.WriteLogEntry((LogEntryType.Fehler), sMessage);
				throw new Exception(sMessage);
			}
		}

        #endregion

        #region "SYS_CSV2ORDER_PROFILES"

        /// <summary>
        /// Adds four int columns to SYS_CSV2ORDER_PROFILES, one ALTER per column, in the order
        /// MANDNR, KANZLEI, FIBU, BETRIEBNR.
        /// </summary>
        [UpdateUID("C4F21FB1-2A37-44AB-8133-05180283DF0D")]
		private void AlterTable_SYS_CSV2ORDER_PROFILES_addCols_MandData(CL1 l1)
		{
			int lRetVal = 0;
			if (l1.ConnectionContext.DbType == Context.DBType.SQLServer)
			{
				lRetVal = l1.RunCommandUD(
								"alter table SYS_CSV2ORDER_PROFILES add MANDNR int;",
								"Alter Table SYS_CSV2ORDER_PROFILES", this._sCategory, 600);
				// Each column is added only if the previous ALTER did not return -1. A failure at
				// FIBU, for example, leaves MANDNR and KANZLEI added and skips BETRIEBNR before
				// the throw below.
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_CSV2ORDER_PROFILES add KANZLEI int;",
									"Alter Table SYS_CSV2ORDER_PROFILES", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_CSV2ORDER_PROFILES add FIBU int;",
									"Alter Table SYS_CSV2ORDER_PROFILES", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_CSV2ORDER_PROFILES add BETRIEBNR int;",
									"Alter Table SYS_CSV2ORDER_PROFILES", this._sCategory, 600);
				}
			}
			else if (l1.ConnectionContext.DbType == Context.DBType.MySql)
			{
				// MySql form of the same four ALTERs, using ADD COLUMN, in the same order as the
				// SQL Server branch.
				lRetVal = l1.RunCommandUD(
								"alter table SYS_CSV2ORDER_PROFILES add column MANDNR int;",
								"Alter Table SYS_CSV2ORDER_PROFILES", this._sCategory, 600);
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_CSV2ORDER_PROFILES add column KANZLEI int;",
									"Alter Table SYS_CSV2ORDER_PROFILES", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_CSV2ORDER_PROFILES add column FIBU int;",
									"Alter Table SYS_CSV2ORDER_PROFILES", this._sCategory, 600);
				}
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_CSV2ORDER_PROFILES add column BETRIEBNR int;",
									"Alter Table SYS_CSV2ORDER_PROFILES", this._sCategory, 600);
				}
			}
			// Whichever of the four ALTERs returned -1, the result stays -1 through the skipped
			// steps and reaches this check.
			if (lRetVal == -1)
			{
				string sMessage = "Fehler beim Updatevorgang: C4F21FB1-2A37-44AB-8133-05180283DF0D - SYS_CSV2ORDER_PROFILES - Add Colls MandData";
				l1.FireStausMessage(sMessage, this._sCategory, false);
				CLogger.WriteLogEntry((LogEntryType.Fehler), sMessage);
				throw new Exception(sMessage);
			}
		}

        #endregion

        #region "SYS_SERVER"
		
        /// <summary>
        /// Widens SYS_SERVER.PASSWD to varchar(2000). Unlike the other methods, it changes an
        /// existing column instead of adding one.
        /// </summary>
        [UpdateUID("B0AE3300-99B0-429A-8E81-69236EFD36D8")]
		private void AlterTable_SYS_SERVER_Change_PASSWD_Width(CL1 l1)
		{
			int lRetVal = 0;
			if (l1.ConnectionContext.DbType == Context.DBType.SQLServer)
			{
				// SQL Server uses ALTER COLUMN with the new type.
				lRetVal = l1.RunCommandUD(
								"alter table SYS_SERVER alter column PASSWD varchar(2000)",
								"Alter table SYS_BU_WK add MENGE_KORREKTUR_TYPE", this._sCategory, 600);
			}
			else if (l1.ConnectionContext.DbType == Context.DBType.MySql)
			{
				// MySql uses MODIFY, which restates the whole column definition. Any attribute,
				// such as NOT NULL or a default, that is not written into this statement is not
				// kept on the column.
				lRetVal = l1.RunCommandUD(
								" ALTER TABLE SYS_SERVER MODIFY PASSWD varchar(2000)",
								"Alter table SYS_BU_WK add column MENGE_KORREKTUR_TYPE", this._sCategory, 600);
			}
			// Each branch runs one statement, so its single result decides whether the method
			// throws.
			if (lRetVal == -1)
			{
				string sMessage = "Fehler beim Updatevorgang: B0AE3300-99B0-429A-8E81-69236EFD36D8 - SYS_SERVER - Change PASSWD Width";
				l1.FireStausMessage(sMessage, this._sCategory, false);
				CLogger.WriteLogEntry((LogEntryType.Fehler), sMessage);
				throw new Exception(sMessage);
			}
		}

        #endregion

        #region "SYS_BU_WK"

        /// <summary>
        /// Adds the int columns MENGE_KORREKTUR_TYPE and PREIS_KORREKTUR_TYPE to SYS_BU_WK, next to
        /// the text columns added by the SYS_BU_WK method above. Here both branches add them in the
        /// same order, MENGE first.
        /// </summary>
        [UpdateUID("AFAE1281-BBA5-4D1F-A7B9-FDFE36F84827")]
		private void AlterTable_SYS_BU_WK_addCols_CORRECTION_TYPE(CL1 l1)
		{
			int lRetVal = 0;
			if (l1.ConnectionContext.DbType == Context.DBType.SQLServer)
			{
				lRetVal = l1.RunCommandUD(
								"alter table SYS_BU_WK add MENGE_KORREKTUR_TYPE int;",
								"Alter table SYS_BU_WK add MENGE_KORREKTUR_TYPE", this._sCategory, 600);
				// PREIS_KORREKTUR_TYPE is added only if the first ALTER did not return -1;
				// otherwise lRetVal keeps -1 and the check below throws.
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_BU_WK add PREIS_KORREKTUR_TYPE int;",
									"Alter table SYS_BU_WK add PREIS_KORREKTUR_TYPE", this._sCategory, 600);
				}
			}
			else if (l1.ConnectionContext.DbType == Context.DBType.MySql)
			{
				lRetVal = l1.RunCommandUD(
								"alter table SYS_BU_WK add column MENGE_KORREKTUR_TYPE int;",
								"Alter table SYS_BU_WK add column MENGE_KORREKTUR_TYPE", this._sCategory, 600);
				if (lRetVal != -1)
				{
					lRetVal = l1.RunCommandUD(
									"alter table SYS_BU_WK add column PREIS_KORREKTUR_TYPE int;",
									"Alter table SYS_BU_WK add column PREIS_KORREKTUR_TYPE", this._sCategory, 600);
				}
			}
			if (lRetVal == -1)
			{
				string sMessage = "Fehler beim Updatevorgang: AFAE1281-BBA5-4D1F-A7B9-FDFE36F84827 - SYS_BU_WK_ARC - CORRECTION_TYPE";
				l1.FireStausMessage(sMessage, this._sCategory, false);
				CLogger.WriteLogEntry((LogEntryType.Fehler), sMessage);
				throw new Exception(sMessage);
			}
		}

        #endregion
		
        #endregion
	}

	#endregion
}
