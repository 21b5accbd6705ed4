/*
 * Runs one-time schema and data upgrade steps on a CL1 database connection, one private method per
 * step, each tagged with an UpdateUID GUID and choosing its SQL by ConnectionContext.DbType (MSSQL
 * or MYSQL). Every statement goes through RunCommandUD, and a return of -1 counts as failure: the
 * step then raises a status message, writes an error log entry and throws. The split and booking
 * steps form a chain through FuncHasRun: the SYS_BU_SPLIT data update needs the SYS_BU_SPLIT_ARC
 * alter, which needs the SYS_BU_SPLIT alter, which needs the SYS_BU_MAIN data update. The two data
 * updates back up affected rows, replace rows in SYS_BU_SPLIT or SYS_BU_MAIN with rows from
 * WF_SPLITS or WF_MAIN, and then rename the source table to a _2DEL_L1 name. On MySQL they only
 * accept an empty source table and just rename it.
 */
using System;
using System.Windows.Forms;
using System.Data.Odbc;

using Dralalio.Context;

using UAManagement.Logging;


namespace Dralalio.L1
{
	#region UID_UPDATER Inits

	public partial class CL1_UID_Updater
	{
		#region AlterTable SYS_DMS_HEFT

		/// <summary>
		/// WORKING_JOB_ID in SYS_DMS_HEFT
		/// </summary>
		/// <param name="l1"></param>
		[UpdateUID("4794DB01-F86B-4B5C-8D55-4CA1DC81A3D3")]
		private void AlterTable_AddColumn_SYS_DMS_HEFT_Add_WORKING_JOB_ID(CL1 l1)
		{
			// retVal starts at 0, so for a DbType other than MSSQL or MYSQL no statement runs, the
			// -1 check below does not fire and the step returns without error.
			int retVal = 0;

			if (l1.ConnectionContext.DbType == DBType.MSSQL)
			{
				retVal = l1.RunCommandUD("alter table SYS_DMS_HEFT add WORKING_JOB_ID varchar(64) ;", "Alter Table SYS_DMS_HEFT add WORKING_JOB_ID", _sCategory, 600);
			}

			// T-SQL does not accept the COLUMN keyword after ADD in ALTER TABLE, so the two
			// branches differ only in that word and add the same varchar(64) column.
			if (l1.ConnectionContext.DbType == DBType.MYSQL)
			{
				retVal = l1.RunCommandUD("alter table SYS_DMS_HEFT add column WORKING_JOB_ID varchar(64) ;", "Alter Table SYS_DMS_HEFT add WORKING_JOB_ID", _sCategory, 600);
			}

			// -1 is the only value treated as failure here. The same text goes to the status
			// message, the error log and the exception, and the exception leaves this method.
			if (retVal == -1)
			{
				string s = "Fehler beim Updatevorgang: 4794DB01-F86B-4B5C-8D55-4CA1DC81A3D3 - AlterTable_AddColumn_SYS_DMS_HEFT_Add_WORKING_JOB_ID";
				l1.FireStausMessage(s, _sCategory, false);
				CLogger.WriteLogEntry(LogEntryType.Error, s);
				throw new Exception(s);
			}
		}

        #endregion

        #region AlterTable SYS_MAPEN

        /// <summary>
        /// WORKING_JOB_ID in SYS_MAPEN
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("FC6E4851-A003-42EA-A5F8-86D067B2B1A2")]
        private void AlterTable_AddColumn_SYS_MAPEN_Add_WORKING_JOB_ID(CL1 l1)
        {
            // Same pattern as the SYS_DMS_HEFT step. The statements below act on the table named
            // SYS_MAPPEN, while the descriptions passed alongside them read SYS_MAPEN.
            int retVal = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // MSSQL form without the COLUMN keyword; see the MySQL branch below for the other
                // syntax.
                retVal = l1.RunCommandUD("alter table SYS_MAPPEN add WORKING_JOB_ID varchar(64) ;", "Alter Table SYS_MAPEN add WORKING_JOB_ID", _sCategory, 600);
            }

            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                retVal = l1.RunCommandUD("alter table SYS_MAPPEN add column WORKING_JOB_ID varchar(64) ;", "Alter Table SYS_MAPEN add WORKING_JOB_ID", _sCategory, 600);
            }

            // On -1 the step is reported and aborted exactly as in the SYS_DMS_HEFT step.
            if (retVal == -1)
            {
                string s = "Fehler beim Updatevorgang: FC6E4851-A003-42EA-A5F8-86D067B2B1A2 - AlterTable_AddColumn_SYS_MAPEN_Add_WORKING_JOB_ID";
                l1.FireStausMessage(s, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, s);
                throw new Exception(s);
            }
        }

        #endregion

        #region AlterTable WF-Prozess

        #region AlterTable MANDANTEN

        /// <summary>
        /// Neue Spalte KI_ENABLED in der MANDANTEN-Tabelle
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("A7A2E005-4270-4036-847F-8BFFB07854C1")]
        private void AlterTable_AddColumn_MANDANTEN_Add_KI_ENABLED(CL1 l1)
        {
            int retVal = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The new flag defaults to 0 for MANDANTEN rows, unlike the LIEFERANTEN step
                // below, which uses 1.
                retVal = l1.RunCommandUD("alter table MANDANTEN add KI_ENABLED int default 0;", "Alter Table MANDANTEN add KI_ENABLED", _sCategory, 600);
            }

            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // int(11) is the MySQL spelling of the same integer column; the default value 0
                // matches the MSSQL branch.
                retVal = l1.RunCommandUD("alter table MANDANTEN add column KI_ENABLED int(11) default 0;", "Alter Table MANDANTEN add KI_ENABLED", _sCategory, 600);
            }

            if (retVal == -1)
            {
                string s = "Fehler beim Updatevorgang: A7A2E005-4270-4036-847F-8BFFB07854C1 - AlterTable_AddColumn_MANDANTEN_Add_KI_ENABLED";
                l1.FireStausMessage(s, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, s);
                throw new Exception(s);
            }
        }

        #endregion

        #region AlterTable LIEFERANTEN

        /// <summary>
        /// Neue Spalte KI_ENABLED in der LIEFERANTEN-Tabelle
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("F4832307-BF4B-4D50-90BB-3167E65A9F99")]
        private void AlterTable_AddColumn_LIEFERANTEN_Add_KI_ENABLED(CL1 l1)
        {
            int retVal = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // Default 1 here, so LIEFERANTEN rows get the opposite default to MANDANTEN rows.
                retVal = l1.RunCommandUD("alter table LIEFERANTEN add KI_ENABLED int default 1;", "Alter Table LIEFERANTEN add KI_ENABLED", _sCategory, 600);
            }

            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                retVal = l1.RunCommandUD("alter table LIEFERANTEN add column KI_ENABLED int(11) default 1;", "Alter Table LIEFERANTEN add KI_ENABLED", _sCategory, 600);
            }

            // Same failure handling as the other single-statement steps: status message, error log
            // entry, exception.
            if (retVal == -1)
            {
                string s = "Fehler beim Updatevorgang: F4832307-BF4B-4D50-90BB-3167E65A9F99 - AlterTable_AddColumn_LIEFERANTEN_Add_KI_ENABLED";
                l1.FireStausMessage(s, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, s);
                throw new Exception(s);
            }
        }

        #endregion

        #endregion

        #region kein AlterTable WF-Prozess

        #region Create SYS_KI_TAGS

        /// <summary>
        /// Create Table SYS_KI_TAGS
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("E558EB3C-A110-4502-AAE7-C9597C570717")]
        private void CreateTable_SYS_KI_TAGS(CL1 l1)
        {
            // Unlike the ALTER steps, the SQL here is a whole CREATE script rather than an inline
            // string.
            int retVal = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The script text comes from global::L1.MSSQL for this database type and passes
                // through CL1.RemoveGoAndUseStatements before RunCommandUD runs it.
                retVal = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_KI_TAGS), "Create table SYS_KI_TAGS", _sCategory, 600);
            }

            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // The MySQL script is a separate member, global::L1.MYSQL.MYSQL_SYS_KI_TAGS,
                // handled the same way.
                retVal = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_KI_TAGS), "Create table SYS_KI_TAGS", _sCategory, 600);
            }

            if (retVal == -1)
            {
                string s = "Fehler beim Updatevorgang: 0E256EC6-CE62-425C-A768-FEA53A776307 - CreateTable_SYS_KI_TAGS";
                l1.FireStausMessage(s, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, s);
                throw new Exception(s);
            }
        }

        #endregion

        #region SPLIT

        #region DataUpdate SYS_BU_SPLIT aus WF_SPLITS

        /// <param name="l1"></param>
        [UpdateUID("63658625-BC57-4AA6-99CD-F0CA8456F288")]
        private void DataUpdate_SYS_BU_SPLIT_from_WF_Splits(CL1 l1)
        {
            // iErrorCodes records which stage failed, from 1 for the precondition check to 6 for
            // the final rename, and is appended to the logged and thrown message.
            int retVal = 0;
            int iErrorCodes = 0;
            string exDummy = "";

            // The step may only run after the step with UID 56DB9B84-C3FC-4C47-86C8-F26994E947B6
            // (AlterTable_SYS_BU_SPLIT_ARC below) is recorded as run. NOT_EXIST and ERROR both
            // block it with code 1, ERROR also logs the text returned in exDummy, and any other
            // result lets it go on.
            switch (FuncHasRun("56DB9B84-C3FC-4C47-86C8-F26994E947B6", l1.GetUnidesConnection(), out exDummy))
            {
                case FuncHasRunResult.NOT_EXIST:
                    retVal = -1;
                    iErrorCodes = 1;
                    break;
                case FuncHasRunResult.ERROR:
                    retVal = -1;
                    iErrorCodes = 1;
                    CLogger.WriteLogEntry(LogEntryType.Error, exDummy);
                    break;
                default:
                    break;
            }
            // backup
            if (retVal != -1)
            {
	            // MSSQL only: copies the SYS_BU_SPLIT rows that are about to be replaced. SELECT
	            // INTO creates SYS_BU_SPLIT_BACKUP_L1 itself, so it fails with code 2 if that
	            // table already exists.
	            if (l1.ConnectionContext.DbType == DBType.MSSQL)
	                retVal = l1.RunCommandUD("select  * into SYS_BU_SPLIT_BACKUP_L1 from SYS_BU_SPLIT where HEFT_ID in (select distinct HEFT_ID from WF_SPLITS);"
		                , "DataUpdate_SYS_BU_SPLIT_from_WF_Splits Backup von SYS_BU_SPLIT", _sCategory, 600);

                // delte table WF_SPLITS
                if (retVal == -1)
                {
                    iErrorCodes = 2;
                }
                else if (l1.ConnectionContext.DbType == DBType.MYSQL)
                {
	                // MySQL gets no backup or migration of split rows. A separate ODBC connection
	                // counts the rows in WF_SPLITS instead.
	                using (var dest = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
	                {
		                dest.Open();
		                object oDummy = (new OdbcCommand("Select count(*) from WF_SPLITS",dest)).ExecuteScalar();
		                int iDummy = 0;
		                // If the count cannot be parsed as an int, retVal is left unchanged and
		                // the rename below still runs.
		                if (int.TryParse(oDummy.ToString(), out iDummy))
		                {
			                // For example, a count of 3 sets -1 and code 3 and ends in the
			                // exception below, while a count of 0 leads to the rename.
			                if (iDummy > 0)
			                {
				                retVal = -1;
			                }
		                }
		                if (retVal == -1)
		                {
			                iErrorCodes = 3;
		                }
	                }
	                if (retVal != -1)
	                {
		                // After the rename the method returns at once. The delete, insert and
		                // error report below are therefore reached only on MSSQL.
		                retVal = l1.RunCommandUD("RENAME TABLE WF_SPLITS TO WF_SPLITS_2DEL_L1;", "Alter table WF_SPLITS RENAME WF_SPLITS_2DEL_L1", _sCategory, 600);
		                return;
	                }
                }
            }

            // alte Gruppe löschen
            // Insert zugehöriger Group
            if (retVal != -1)
            {
                // Runs after the backup so the removed rows survive in SYS_BU_SPLIT_BACKUP_L1. It
                // runs before the insert so each HEFT_ID in WF_SPLITS ends up with only the rows
                // copied from WF_SPLITS, not old plus new.
                retVal = l1.RunCommandUD(@"delete 
from SYS_BU_SPLIT
where HEFT_ID in (
select distinct HEFT_ID from WF_SPLITS);", "DataUpdate_SYS_BU_SPLIT_from_WF_Splits Delete old entitys in SYS_BU_SPLIT", _sCategory, 600);

                if (retVal == -1)
                {
                    iErrorCodes = 4;
                }
            }

            if (retVal != -1)
            {
                // Columns are matched by position. WF_SPLITS.SPLIT_ID lands in BU_SLPIT_GUID and
                // every other column keeps its name. WF_ID, KUERZEL, ERSTELLT and POS are the
                // columns that AlterTable_SYS_BU_SPLIT adds, which the FuncHasRun chain requires
                // to have run first.
                retVal = l1.RunCommandUD(@"insert into SYS_BU_SPLIT (
HEFT_ID
,SL_BU			
,GKONTO			
,BUTEXT			
,KOST1			
,KOST2			
,KOSTMENGE		
,BELEGFELD2		
,BRUTTO			
,NETTO			
,MWST			
,BUCHFLAG		
,KST			
,KTR			
,GKONTO_BEZ_	
,KOST_1_BEZ_	
,KOST_2_BEZ_	
,UKNR
,SYS_STRING_01
,SYS_STRING_02
,SYS_STRING_03
,SYS_STRING_04
,SYS_STRING_05
,SYS_STRING_06
,SYS_STRING_07
,SYS_STRING_08
,SYS_STRING_09
,SYS_STRING_10
,SYS_DATUM_01
,SYS_DATUM_02
,SYS_DATUM_03
,SYS_DATUM_04
,SYS_DATUM_05
,BU_SLPIT_GUID
,WF_ID	
,KUERZEL	
,ERSTELLT
,POS
) select  HEFT_ID
,SL_BU			
,GKONTO			
,BUTEXT			
,KOST1			
,KOST2			
,KOSTMENGE		
,BELEGFELD2		
,BRUTTO			
,NETTO			
,MWST			
,BUCHFLAG		
,KST			
,KTR			
,GKONTO_BEZ_	
,KOST_1_BEZ_	
,KOST_2_BEZ_	
,UKNR
,SYS_STRING_01	
,SYS_STRING_02	
,SYS_STRING_03	
,SYS_STRING_04	
,SYS_STRING_05	
,SYS_STRING_06	
,SYS_STRING_07	
,SYS_STRING_08	
,SYS_STRING_09	
,SYS_STRING_10	
,SYS_DATUM_01	
,SYS_DATUM_02	
,SYS_DATUM_03	
,SYS_DATUM_04	
,SYS_DATUM_05
,SPLIT_ID
,WF_ID	
,KUERZEL	
,ERSTELLT
,POS		

from WF_SPLITS", "DataUpdate_SYS_BU_SPLIT_from_WF_Splits insert entitys from WF_Splits", _sCategory, 600);

                // Code 5 marks a failed insert, which happens after the old rows were already
                // deleted.
                if (retVal == -1)
                {
                    iErrorCodes = 5;
                }
            }

            // delte table WF_SPLITS
            if (retVal != -1)
            {
	            // The rename comes last because both the delete and the insert above read
	            // WF_SPLITS. Renaming to WF_SPLITS_2DEL_L1 keeps its data instead of dropping it.
	            if (l1.ConnectionContext.DbType == DBType.MSSQL)
	            {
		            retVal = l1.RunCommandUD("exec sp_rename 'WF_SPLITS', 'WF_SPLITS_2DEL_L1';", "Exec sp_rename WF_SPLITS RENAME WF_SPLITS_2DEL_L1", _sCategory, 600);

		            if (retVal == -1)
		            {
			            iErrorCodes = 6;
		            }
	            }
            }

            // The status message gets the base text. The log entry and the exception also get the
            // stage code, for example "...aufnehmen", a new line, then "Interne FehlerNr.: 5" when
            // the insert failed.
            if (retVal == -1)
            {
                string s = "Fehler beim Updatevorgang: 63658625-BC57-4AA6-99CD-F0CA8456F288 - DataUpdate_SYS_BU_SPLIT_from_WF_Splits  aufnehmen";
                l1.FireStausMessage(s, _sCategory, false);
                if (iErrorCodes > 0)
                {
                    s = string.Format("{0}{1}Interne FehlerNr.: {2}", s, System.Environment.NewLine, iErrorCodes.ToString());
                }
                CLogger.WriteLogEntry(LogEntryType.Error, s);
                throw new Exception(s);
            }
        }

        #endregion

        #region AlterTable SYS_BU_SPLIT_ARC

        //	 * ALTER TABELLE um die Spalten WF_ID, KUERZEL, ERSTELLT, POS ergänzen
        /// <param name="l1"></param>
        [UpdateUID("56DB9B84-C3FC-4C47-86C8-F26994E947B6")]
        private void AlterTable_SYS_BU_SPLIT_ARC(CL1 l1)
        {
            // Same stage-code scheme as the split data update: 1 for the precondition check, 2 to
            // 5 for the four columns in order.
            int retVal = 0;
            int iErrorCodes = 0;
            string exDummy = "";

            // Requires the step with UID 38B24252-021D-4D18-8B58-041B8E4A7A3B,
            // AlterTable_SYS_BU_SPLIT below, with the same NOT_EXIST and ERROR handling.
            switch (FuncHasRun("38B24252-021D-4D18-8B58-041B8E4A7A3B", l1.GetUnidesConnection(), out exDummy))
            {
                case FuncHasRunResult.NOT_EXIST:
                    retVal = -1;
                    iErrorCodes = 1;
                    break;
                case FuncHasRunResult.ERROR:
                    retVal = -1;
                    iErrorCodes = 1;
                    CLogger.WriteLogEntry(LogEntryType.Error, exDummy);
                    break;
                default:
                    break;
            }

            // Each ALTER runs only while every earlier one succeeded. For example, if KUERZEL
            // fails, code 3 is kept and ERSTELLT and POS are not attempted.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add WF_ID varchar(64) default '';", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen WF_ID", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 2;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add KUERZEL varchar(20) default '';", "AlterTable_SYS_BU_SPLIT_ARC WF-Spalten aufnehmen KUERZEL", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 3;
                    }
                }

                if (retVal != -1)
                {
                    // '1900-01-01' is the default date for ERSTELLT in both database branches.
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add ERSTELLT datetime default '1900-01-01';", "AlterTable_SYS_BU_SPLIT_ARC WF-Spalten aufnehmen ERSTELLT", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 4;
                    }
                }

                if (retVal != -1)
                {
                    // T-SQL writes the negative default as (-1); the MySQL branch uses -1 with
                    // int(11).
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add POS int default (-1);", "AlterTable_SYS_BU_SPLIT_ARC WF-Spalten aufnehmen", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 5;
                    }
                }
            }

            // Mirrors the MSSQL branch with the COLUMN keyword and MySQL types, and uses the same
            // codes 2 to 5.
            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add column WF_ID varchar(64) default '';", "AlterTable_SYS_BU_SPLIT_ARC WF-Spalten aufnehmen WF_ID", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 2;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add column KUERZEL varchar(20) default '';", "AlterTable_SYS_BU_SPLIT_ARC WF-Spalten aufnehmen KUERZEL", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 3;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add column ERSTELLT datetime default '1900-01-01';", "AlterTable_SYS_BU_SPLIT_ARC WF-Spalten aufnehmen ERSTELLT", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 4;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT_ARC add column POS int(11) default -1;", "AlterTable_SYS_BU_SPLIT_ARC WF-Spalten aufnehmen", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 5;
                    }
                }
            }

            // Reported as in the split data update, with the stage code appended for the log and
            // the exception only.
            if (retVal == -1)
            {
                string s = "Fehler beim Updatevorgang: 56DB9B84-C3FC-4C47-86C8-F26994E947B6 - AlterTable_SYS_BU_SPLIT_ARC WF-Spalten aufnehmen";
                l1.FireStausMessage(s, _sCategory, false);
                if (iErrorCodes > 0)
                {
                    s = string.Format("{0}{1}Interne FehlerNr.: {2}", s, System.Environment.NewLine, iErrorCodes.ToString());
                }
                CLogger.WriteLogEntry(LogEntryType.Error, s);
                throw new Exception(s);
            }
        }

        #endregion

        #region AlterTable SYS_BU_SPLIT

        //	 * ALTER TABELLE um die Spalten WF_ID, KUERZEL, ERSTELLT, POS ergänzen
        /// <param name="l1"></param>
        [UpdateUID("38B24252-021D-4D18-8B58-041B8E4A7A3B")]
        private void AlterTable_SYS_BU_SPLIT(CL1 l1)
        {
            // Stages: 1 for the precondition check, 2 to 5 for the four columns, 6 for the unique
            // constraint.
            int retVal = 0;
            int iErrorCodes = 0;
            string exDummy = "";

            // Requires the step with UID AE166B5D-943D-4CD1-B501-611F8AF72EE2,
            // DataUpdate_SYS_BU_MAIN_from_WF_MAIN below, which is the head of this chain.
            switch (FuncHasRun("AE166B5D-943D-4CD1-B501-611F8AF72EE2", l1.GetUnidesConnection(), out exDummy))
            {
                case FuncHasRunResult.NOT_EXIST:
                    retVal = -1;
                    iErrorCodes = 1;
                    break;
                case FuncHasRunResult.ERROR:
                    retVal = -1;
                    iErrorCodes = 1;
                    CLogger.WriteLogEntry(LogEntryType.Error, exDummy);
                    break;
                default:
                    break;
            }

            // The four columns match those added to SYS_BU_SPLIT_ARC, with the same types and
            // defaults.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add WF_ID varchar(64) default '';", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen WF_ID", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 2;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add KUERZEL varchar(20) default '';", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen KUERZEL", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 3;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add ERSTELLT datetime default '1900-01-01';", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen ERSTELLT", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 4;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add POS int default (-1);", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 5;
                    }
                }

                if (retVal != -1)
                {
                    // Added only after the four new columns exist, because it names them. It fails
                    // with code 6 if existing rows already repeat the same combination of all six
                    // columns.
                    retVal = l1.RunCommandUD("ALTER TABLE SYS_BU_SPLIT ADD CONSTRAINT UNIQUE_SYS_BU_SPLIT_WF UNIQUE(BU_SPLIT_ID, BU_SLPIT_GUID, WF_ID, KUERZEL, ERSTELLT, POS);",
                        "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen ADD CONSTRAINT UNIQUE_SYS_BU_SPLIT_WF", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 6;
                    }
                }
            }

            // The MySQL branch adds the same columns and codes, then declares the constraint with
            // MySQL's ADD UNIQUE name(columns) form.
            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add column WF_ID varchar(64) default '';", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen WF_ID", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 2;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add column KUERZEL varchar(20) default '';", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen KUERZEL", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 3;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add column ERSTELLT datetime default '1900-01-01';", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen ERSTELLT", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 4;
                    }
                }

                if (retVal != -1)
                {
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add column POS int(11) default -1;", "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 5;
                    }
                }

                if (retVal != -1)
                {
                    // MySQL form of the UNIQUE_SYS_BU_SPLIT_WF constraint over the same six
                    // columns.
                    retVal = l1.RunCommandUD("alter table SYS_BU_SPLIT add  UNIQUE UNIQUE_SYS_BU_SPLIT_WF(BU_SPLIT_ID, BU_SLPIT_GUID, WF_ID, KUERZEL, ERSTELLT, POS);",
                        "AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen ADD CONSTRAINT UNIQUE_SYS_BU_SPLIT_WF", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 6;
                    }
                }
            }


            // Failure report as in the other split steps; the appended code tells which of the six
            // stages failed.
            if (retVal == -1)
            {
                string s = "Fehler beim Updatevorgang: 38B24252-021D-4D18-8B58-041B8E4A7A3B - AlterTable_SYS_BU_SPLIT WF-Spalten aufnehmen";
                l1.FireStausMessage(s, _sCategory, false);
                if (iErrorCodes > 0)
                {
                    s = string.Format("{0}{1}Interne FehlerNr.: {2}", s, System.Environment.NewLine, iErrorCodes.ToString());
                }
                CLogger.WriteLogEntry(LogEntryType.Error, s);
                throw new Exception(s);
            }
        }

        #endregion

        #endregion

        #region BU

        #region DataUpdate SYS_BU_MAIN aus WF_MAIN

        /// <summary>
        /// DataUpdate SYS_BU_MAIN aus WF_MAIN
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("AE166B5D-943D-4CD1-B501-611F8AF72EE2")]
        private void DataUpdate_SYS_BU_MAIN_from_WF_MAIN(CL1 l1)
        {
            // No FuncHasRun check here: this step is the start of the chain the split steps depend
            // on. Codes 1 to 9 mark the stages below.
            int retVal = 0;
            // The de-DE culture is passed on to FillHeftIndexFromSys_BU_Main for every WF_MAIN
            // row.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("de-DE");
            int iErrorCodes = 0;
            // This connection serves the MySQL count and the WF_MAIN reader only. It is closed
            // before the delete, insert and rename, which go through RunCommandUD.
            using (var dest = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
            {
                dest.Open();
	            if (l1.ConnectionContext.DbType == DBType.MSSQL)
	            {
		            // MSSQL only: SELECT INTO creates SYS_INDEX_BACKUP_L1 from the SYS_INDEX rows
		            // whose HEFT_ID appears in WF_MAIN; code 1 on failure.
		            retVal = l1.RunCommandUD("select  * into SYS_INDEX_BACKUP_L1 from SYS_INDEX where HEFT_ID in (select distinct HEFT_ID from WF_MAIN);"
		                , "DataUpdate_SYS_BU_MAIN_from_WF_MAIN Backup von SYS_INDEX_BACKUP_L1", _sCategory, 600);
		            if (retVal == -1)
		            {
			            iErrorCodes = 1;
		            }
	            }

	            if (l1.ConnectionContext.DbType == DBType.MYSQL)
	            {
		            // On MySQL a non-empty WF_MAIN is refused with code 2. For example, 12 rows
		            // leads to the exception at the end, while 0 rows leads to the rename.
		            using (OdbcCommand selCmd = new OdbcCommand("Select count(*) from WF_MAIN", dest))
		            {
			            string strDummy = selCmd.ExecuteScalar().ToString();
			            int iDummy = 0;
			            if (int.TryParse(strDummy, out iDummy))
			            {
				            if (iDummy > 0)
				            {
					            retVal = -1;
					            iErrorCodes = 2;
				            }
			            }
		            }

		            if (retVal != -1)
		            {
			            // On MySQL the method ends here after the rename, so the steps below run
			            // only on MSSQL.
			            retVal = l1.RunCommandUD("RENAME TABLE WF_MAIN TO WF_MAIN_2DEL_L1;", "Alter table WF_MAIN RENAME WF_MAIN_2DEL_L1", _sCategory, 600);
			            if (retVal == -1)
			            {
				            iErrorCodes = 3;
			            }
			            return;
		            }
	            }

	            // backup
	            if (retVal != -1)
	            {
		            // The second backup runs only if the SYS_INDEX backup succeeded. Like the
		            // first, it creates its table with SELECT INTO; code 4 on failure.
		            if (l1.ConnectionContext.DbType == DBType.MSSQL)
		            {
			            retVal = l1.RunCommandUD("select  * into SYS_BU_MAIN_BACKUP_L1 from SYS_BU_MAIN where HEFT_ID in (select distinct HEFT_ID from WF_MAIN);"
				            , "DataUpdate_SYS_BU_MAIN_from_WF_MAIN Backup von SYS_BU_MAIN", _sCategory, 600);
			            if (retVal == -1)
			            {
				            iErrorCodes = 4;
			            }
		            }
	            }

	            // Insert new Main
	            if (retVal != -1)
	            {
		            // Reads every WF_MAIN row on the open connection and hands each row to
		            // FillHeftIndexFromSys_BU_Main together with the connection string and the
		            // culture.
		            using (OdbcCommand selCmd = new OdbcCommand("select * from WF_MAIN", dest))
		            {
			            using (OdbcDataReader reader = selCmd.ExecuteReader())
			            {
				            while (reader.Read())
				            {
					            try
					            {
						            // Fülle die Einträge in die SYS_INDEX und SYS_BU_MAIN Tabellen
						            FillHeftIndexFromSys_BU_Main(reader, l1.ConnectionContext.UnidesConnectionString, ci);
					            }
					            catch (Exception)
					            {
						            // The original exception is rethrown, so the method leaves
						            // through the using blocks and the summary report at the end
						            // is not reached for this stage.
						            retVal = -1;
						            iErrorCodes = 5;
						            throw;
					            }
				            }
			            }
		            }
	            }
            }

            // alte Gruppe löschen
            // Insert zugehöriger Group
            if (retVal != -1)
            {
                // Removes the SYS_BU_MAIN rows for every HEFT_ID in WF_MAIN, after their backup,
                // so the insert below replaces them rather than adding duplicates; code 7 on
                // failure.
                retVal = l1.RunCommandUD(@"delete 
from SYS_BU_MAIN
where HEFT_ID in (
select distinct HEFT_ID from WF_MAIN);", "DataUpdate_SYS_BU_MAIN_from_WF_MAIN Delete old entitys in SYS_BU_MAIN", _sCategory, 600);

                if (retVal == -1)
                {
                    iErrorCodes = 7;
                }
            }

            if (retVal != -1)
            {
                // Copies every WF_MAIN row into SYS_BU_MAIN with identical column names in the
                // same order; code 8 on failure.
                retVal = l1.RunCommandUD(@"INSERT INTO SYS_BU_MAIN
           (HEFT_ID
           ,WKZ
           ,BRUTTO
           ,NETTO
           ,SH
           ,BELEGFELD1
           ,BELEGDATUM
           ,KONTO
           ,UST_ID
           ,FAELLIGKEIT
           ,SL_BU
           ,GKONTO
           ,BUTEXT
           ,KOST1
           ,KOST2
           ,KOSTMENGE
           ,BELEGFELD2
           ,MWST
           ,BELEGART
           ,SA
           ,BKZ
           ,EING_DATUM
           ,MW1
           ,MWST_BETRAG_1
           ,MW2
           ,MWST_BETRAG_2
           ,KST
           ,KTR
           ,ZKZ
           ,N_T
           ,SK_PERCENT
           ,SK_SKONTOABZUG
           ,SK_T
           ,RA
           ,BLZ
           ,BANKKONTO
           ,VERWENDUNGSZWECK
           ,SK_FRIST
           ,AUFTR_NR_
           ,KONTO_BEZ_
           ,GKONTO_BEZ_
           ,KOST_1_BEZ_
           ,KOST_2_BEZ_
           ,UKNR
           ,SYS_STRING_01
           ,SYS_STRING_02
           ,SYS_STRING_03
           ,SYS_STRING_04
           ,SYS_STRING_05
           ,SYS_STRING_06
           ,SYS_STRING_07
           ,SYS_STRING_08
           ,SYS_STRING_09
           ,SYS_STRING_10
           ,SYS_DATUM_01
           ,SYS_DATUM_02
           ,SYS_DATUM_03
           ,SYS_DATUM_04
           ,SYS_DATUM_05)
SELECT 

HEFT_ID
           ,WKZ
           ,BRUTTO
           ,NETTO
           ,SH
           ,BELEGFELD1
           ,BELEGDATUM
           ,KONTO
           ,UST_ID
           ,FAELLIGKEIT
           ,SL_BU
           ,GKONTO
           ,BUTEXT
           ,KOST1
           ,KOST2
           ,KOSTMENGE
           ,BELEGFELD2
           ,MWST
           ,BELEGART
           ,SA
           ,BKZ
           ,EING_DATUM
           ,MW1
           ,MWST_BETRAG_1
           ,MW2
           ,MWST_BETRAG_2
           ,KST
           ,KTR
           ,ZKZ
           ,N_T
           ,SK_PERCENT
           ,SK_SKONTOABZUG
           ,SK_T
           ,RA
           ,BLZ
           ,BANKKONTO
           ,VERWENDUNGSZWECK
           ,SK_FRIST
           ,AUFTR_NR_
           ,KONTO_BEZ_
           ,GKONTO_BEZ_
           ,KOST_1_BEZ_
           ,KOST_2_BEZ_
           ,UKNR
           ,SYS_STRING_01
           ,SYS_STRING_02
           ,SYS_STRING_03
           ,SYS_STRING_04
           ,SYS_STRING_05
           ,SYS_STRING_06
           ,SYS_STRING_07
           ,SYS_STRING_08
           ,SYS_STRING_09
           ,SYS_STRING_10
           ,SYS_DATUM_01
           ,SYS_DATUM_02
           ,SYS_DATUM_03
           ,SYS_DATUM_04
           ,SYS_DATUM_05
           FROM WF_MAIN", "", _sCategory, 600);

                if (retVal == -1)
                {
                    iErrorCodes = 8;
                }
            }

            // delte table WF_MAIN
            if (retVal != -1)
            {
                // Rename last, since the delete and insert above read WF_MAIN. WF_MAIN_2DEL_L1
                // keeps the old rows; code 9 on failure.
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    retVal = l1.RunCommandUD("exec sp_rename 'WF_MAIN', 'WF_MAIN_2DEL_L1';", "Exec sp_rename WF_MAIN RENAME WF_MAIN_2DEL_L1", _sCategory, 600);

                    if (retVal == -1)
                    {
                        iErrorCodes = 9;
                    }
                }
            }

            // Same report as the other chained steps; the appended code identifies the stage, for
            // example 8 for a failed insert.
            if (retVal == -1)
            {
                string s = "Fehler beim Updatevorgang: AE166B5D-943D-4CD1-B501-611F8AF72EE2 - DataUpdate_SYS_BU_MAIN_from_WF_MAIN aufnehmen";
                l1.FireStausMessage(s, _sCategory, false);
                if (iErrorCodes > 0)
                {
                    s = string.Format("{0}{1}Interne FehlerNr.: {2}", s, System.Environment.NewLine, iErrorCodes.ToString());
                }
                CLogger.WriteLogEntry(LogEntryType.Error, s);
                throw new Exception(s);
            }
        }

        #endregion

        #endregion

        #endregion
	}

	#endregion
}
