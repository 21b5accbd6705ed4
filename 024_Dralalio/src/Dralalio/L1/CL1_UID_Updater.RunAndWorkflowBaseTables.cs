/*
 * Runs one-time database updates, each tagged with a GUID through UpdateUID, and records each one
 * that finishes in SYS_UPDATETAB so that a later start skips it. RunUIDUpdates opens the UNIDES
 * database and makes sure the tracking table exists through CreateUpdateTable. It then walks
 * _delList in list order: it reads the GUID from each delegate's attribute, asks FuncHasRun
 * whether that GUID is recorded, runs the delegate if not, and inserts a row with the time and the
 * assembly version. The first thrown update, failed check or untagged delegate ends the loop, so
 * later entries wait for the next start. Most update methods act only on SQL Server and report
 * failure by throwing, which RunUIDUpdates catches; a method that returns normally is recorded as
 * done, including one that did nothing because of the database type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Reflection;
using UAManagement.Logging;

using static L1.MSSQL;

namespace Dralalio.L1
{
    /// <summary>
    /// hier können aus einem Programm heraus UID configurierte updates/deltas laufen
    /// </summary>
    public partial class CL1_UID_Updater
    {




        /// <summary>
        /// starten aller vorkonfigurierten Funktionen
        /// </summary>
        public void RunUIDUpdates(CL1 l1)
        {
            // The database is opened once for the whole run, and every update delegate receives
            // the same l1 and works through it; CloseDbUnides at the end is only reached when the
            // method gets past the table check.
            l1.OpenDbUnides();

            // The tracking table must exist before any GUID can be looked up or recorded; if it
            // cannot be created, the method returns before touching _delList.
            if (!CreateUpdateTable(l1))
            {
                CLogger.WriteLogEntry(LogEntryType.ERROR, "SYS_UPDATETAB konnte nicht angelegt werden.");
                return;
            }

            // This connection is handed to FuncHasRun for every lookup; the updates themselves go
            // through l1.
            OdbcConnection conn = l1.GetUnidesConnection();
            
            // iCount is the position of item in _delList, so _delList[iCount] below is the
            // delegate that item holds; it is advanced at the end of each pass and must stay in
            // step with the foreach.
            int iCount = 0;
            // Set by any failure in a pass; once it is true the loop breaks at the bottom of that
            // pass, so it is never true when a new pass starts.
            bool bError = false;
            foreach (var item in _delList)
            {
                string sOutInfo;
                
                // The attribute is read from the delegate's target method with inherit set to
                // false; only the first UpdateUIDAttribute in the array is used.
                object[] lstAttribute = _delList[iCount].Method.GetCustomAttributes(typeof(UpdateUIDAttribute), false);
                if (lstAttribute.Length > 0)
                {
                    string sUID = (lstAttribute[0] as UpdateUIDAttribute).GUID;

                    // sOutInfo is filled by FuncHasRun but not read here. Only NOT_EXIST runs the
                    // delegate and ERROR stops the loop; any other result falls to the default
                    // branch and skips it.
                    FuncHasRunResult iResult = FuncHasRun(sUID, conn, out sOutInfo);

                    switch (iResult)
                    {
                        case FuncHasRunResult.NOT_EXIST:

                            CLogger.WriteLogEntry(LogEntryType.DEBUG, string.Format("Aufruf der Updatefunktion mit GUID:{0}", sUID));

                            try
                            {
                                // Any exception out of the update, such as the one most update
                                // methods throw when RunCommandUD returns -1, is caught here, so
                                // the GUID is not recorded and the loop stops; only a fixed
                                // message is logged.
                                item(l1);
                            }
                            catch (System.Exception ex)
                            {
                                CLogger.WriteLogEntry(LogEntryType.ERROR, string.Format("Datenbankaktualisierung wird abgebrochen."));
                                bError = true;
                            }

                            // bError was false when this pass began, so here it only reflects
                            // whether the call above threw.
                            if (!bError)
                            {
                                // Local time formatted as year-month-day, a literal T, then hours,
                                // minutes and seconds; it is taken after the update has returned.
                                DateTime startTime = DateTime.Now;
                                // The row holds the GUID, the time and the four-part version of
                                // the executing assembly. UPDATE_UID is the table's primary key in
                                // both creation scripts, so each GUID can be stored only once.
                                string sSql = string.Format(@"insert   into  SYS_UPDATETAB (UPDATE_UID,RUN_ON,PROD_VERSION) values ('{0}','{1}' ,'{2}')", sUID, startTime.ToString("yyyy-MM-ddTHH:mm:ss"), Assembly.GetExecutingAssembly().GetName().Version);

                                // The loop goes on whatever this insert returns.
                                l1.RunCommandUD(sSql, "insert into SYS_UPDATETAB", "UPDATELOG");
                            }                           


                            break;
                        // A failed lookup stops the loop, because it cannot be known whether this
                        // update has already run.
                        case FuncHasRunResult.ERROR:
                            CLogger.WriteLogEntry(LogEntryType.ERROR, "Funktionsdurchlauf konnte nicht geprüft werden.");
                            bError = true;
                            break;
                        // Any other result, including EXIST, means nothing is done for this GUID
                        // and the loop moves to the next delegate.
                        default:                            
                            break;

                    }


                }
                else
                {
                    // A delegate without a GUID can be neither checked nor recorded, so it ends
                    // the run and every delegate after it is left for a later start.
                    CLogger.WriteLogEntry(LogEntryType.ERROR, "Delegate-Funktion ohne UpdateUID-Attribute");
                    bError = true;
                }

                // Stopping at the first failure keeps the list order intact: later updates can
                // build on earlier ones. For example, AlterTable_WFDataFields renames the table
                // that Create_WFDataFields creates, and Update_Feldnamen2 looks for the record of
                // Update_Feldnamen.
                if (bError)
                {
                    break;
                }


                // Reached only when the pass had no failure, which is the only case in which
                // another pass follows.
                iCount++;
            }


            // Closes the database opened at the start of the method.
            l1.CloseDbUnides();
        }

        /// <summary>
        /// Creates SYS_UPDATETAB when it is missing and returns false only when RunCommandUD
        /// reports -1. Both supported scripts check for the table first, so calling this on every
        /// start leaves an existing table and its rows as they are.
        /// </summary>
        private bool CreateUpdateTable(CL1 l1)
        {
            string sql = string.Empty;

            // SQL Server and MySQL each get their own statement. Any other database type throws
            // NotImplementedException; RunUIDUpdates does not catch it, so the exception leaves
            // that method before the update loop.
            switch (l1.ConnectionContext.DbType)
            {
                case global::Dralalio.Context.DBType.SQLSERVER:

// The table is created only inside IF NOT EXISTS, looked up in sys.objects as a user table (type
// U). UPDATE_UID is a 64-character fixed-length key, and RUN_ON and PROD_VERSION may be null.
sql = @"
USE [UNIDES]
GO
/****** Object:  Table [dbo].[SYS_UPDATETAB]    Script Date: 01/19/2012 15:44:44 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[SYS_UPDATETAB]') AND type in (N'U'))
BEGIN
CREATE TABLE [dbo].[SYS_UPDATETAB](
	[UPDATE_UID] [nchar](64) NOT NULL,
	[RUN_ON] [datetime] NULL,
	[PROD_VERSION] [nvarchar](15) NULL,
    CONSTRAINT [PK_SYS_UPDATETAB] PRIMARY KEY CLUSTERED 
(
	[UPDATE_UID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]
END
GO";

                    // GO is a batch separator of the SQL Server tools and not a T-SQL statement,
                    // so the script is put through RemoveGoAndUseStatements before it is sent as
                    // one command.
                    sql = CL1.RemoveGoAndUseStatements(sql);

                    break;

                case global::Dralalio.Context.DBType.MYSQL:


                    // MySQL counterpart with the same columns and key; IF NOT EXISTS leaves an
                    // existing table alone.
                    sql = @"
CREATE TABLE IF NOT EXISTS SYS_UPDATETAB (
	UPDATE_UID VARCHAR(64) NOT NULL,
	RUN_ON DATETIME NULL,
	PROD_VERSION VARCHAR(15) NULL,
	PRIMARY KEY (UPDATE_UID)
);";

                    break;

                case global::Dralalio.Context.DBType.ORACLE:
                case global::Dralalio.Context.DBType.DB2:
                case global::Dralalio.Context.DBType.INFORMIX:
                default:
                    // The throw happens before any SQL is sent, so nothing in the database has
                    // changed at this point.
                    throw new NotImplementedException(string.Format("CL1.CreateUpdateTable Anwendungsfall für DBTypen wie ORACLE, DB2, INFORMIX nicht implementiert."));                    
            }


            // RunCommandUD signals failure with -1; any other return counts as success here.
            if (l1.RunCommandUD(sql, "CREATE TABLE SYS_UPDATETAB", "Unides DBUpdate GUIDTable ") == -1)
            {
                return false;
            }

            return true;
        }




        #region Updatefunktionen der Library


        /// <summary>
        /// Creates SYS_DMS_HISTORY from MSSQL_SYS_DMS_HISTORY_Table. Like most update methods
        /// below, it acts only on SQL Server. On failure it sends a status message, logs and
        /// throws, so RunUIDUpdates stops the loop without recording this GUID. For any other
        /// database type it returns without doing anything and is still recorded as done.
        /// </summary>
        [UpdateUID(("34FF5ABB-D8E5-4F76-B69E-C05A0ACE93AB"))]
        void Create_SYS_DMS_HISTORY(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                // The script goes through RemoveGoAndUseStatements for the same reason as the
                // tracking-table script.
                string sSql = CL1.RemoveGoAndUseStatements(MSSQL_SYS_DMS_HISTORY_Table);

                if (l1.RunCommandUD(sSql, "Erstelle SYS_DMS_HISTORY", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 34FF5ABB-D8E5-4F76-B69E-C05A0ACE93AB";
                    // The message text contains this method's GUID, so the failing update can be
                    // identified from the status message and the log.
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }

        }

        /// <summary>
        /// Same pattern as Create_SYS_DMS_HISTORY, for SYS_SUCHMASKE.
        /// </summary>
        [UpdateUID(("48C0103E-F24E-48DF-98E7-6004D1DC438C"))]
        void Create_SYS_SUCHMASKE(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = CL1.RemoveGoAndUseStatements(MSSQL_SYS_SUCHMASKE_Table);

                if (l1.RunCommandUD(sSql, "Erstelle SYS_SUCHMASKE", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 48C0103E-F24E-48DF-98E7-6004D1DC438C";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates WFDataFields; the rename in AlterTable_WFDataFields only works once this table
        /// exists.
        /// </summary>
        [UpdateUID(("75A368E0-8DD9-4FB3-AF78-728FDB79E996"))]
        void Create_WFDataFields(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = CL1.RemoveGoAndUseStatements(MSSQL_WFDataFields_Table);

                if (l1.RunCommandUD(sSql, "Erstelle WFDataFields", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 75A368E0-8DD9-4FB3-AF78-728FDB79E996";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates WFInvitedUser, which the AlterTable_WFInvitedUser methods extend with columns,
        /// addressing the table as WFINVITEDUSER.
        /// </summary>
        [UpdateUID(("90A9DAF3-F407-4C88-9E75-108B2ADF7422"))]
        void Create_WFInvitedUser(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = CL1.RemoveGoAndUseStatements(MSSQL_WFInvitedUser_Table);

                if (l1.RunCommandUD(sSql, "Erstelle WFInvitedUser", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 90A9DAF3-F407-4C88-9E75-108B2ADF7422";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates WFPool; AlterTable_WFPool renames it to WFPOOL.
        /// </summary>
        [UpdateUID(("AE26ECF2-3D4E-42E6-A854-DE318BC657B0"))]
        void Create_WFPool(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = CL1.RemoveGoAndUseStatements(MSSQL_WFPool_Table);

                if (l1.RunCommandUD(sSql, "Erstelle WFPool", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: AE26ECF2-3D4E-42E6-A854-DE318BC657B0";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        /// <summary>
        /// Same pattern, for WFSteps.
        /// </summary>
        [UpdateUID(("656F96F0-000A-477B-B99B-937129D75850"))]
        void Create_WFSteps(CL1 l1)
        {

            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = CL1.RemoveGoAndUseStatements(MSSQL_WFSteps_Table);

                if (l1.RunCommandUD(sSql, "Erstelle WFSteps", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 656F96F0-000A-477B-B99B-937129D75850";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }

        }

        /// <summary>
        /// Creates WFTemplate; AlterTable_WFTemplate renames it to WFTEMPLATE.
        /// </summary>
        [UpdateUID(("31126B47-F824-4A72-A9AB-A174D1A6CB56"))]
        void Create_WFTemplate(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = CL1.RemoveGoAndUseStatements(MSSQL_WFTemplate_Table);

                if (l1.RunCommandUD(sSql, "Erstelle WFTemplate", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 31126B47-F824-4A72-A9AB-A174D1A6CB56";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        /// <summary>
        /// Same pattern for WFTemplateFields, which AlterTable_WFTemplateFields renames later; on
        /// failure it only logs and throws, with no status message.
        /// </summary>
        [UpdateUID(("C6580217-B5C1-448C-A3E4-167A81538495"))]
        void Create_WFTemplateFields(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = CL1.RemoveGoAndUseStatements(MSSQL_WFTemplateFields_Table);

                if (l1.RunCommandUD(sSql, "Erstelle WFTemplateFields", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: C6580217-B5C1-448C-A3E4-167A81538495";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }




        /// <summary>
        /// Changes the type of EXTMETADATA in SYS_DMS_JOBS to xml; if SQL Server rejects the
        /// change, the -1 from RunCommandUD becomes the exception below.
        /// </summary>
        [UpdateUID(("13059E30-8726-478D-AFBB-40336DEFD08E"))]
        void AlterTable_SYS_DMS_JOBS(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = "ALTER TABLE SYS_DMS_JOBS ALTER COLUMN EXTMETADATA xml";

                if (l1.RunCommandUD(sSql, "Alter Table SYS_DMS_JOBS", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 13059E30-8726-478D-AFBB-40336DEFD08E";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        /// <summary>
        /// Adds the nullable NEXTWORKFLOW column. A second run would fail on the existing column,
        /// and the GUID record keeps it from running twice.
        /// </summary>
        [UpdateUID(("C8FD34FC-2373-4B3F-BE41-86791247A14B"))]
        void AlterTable_SYS_DMS_JOBS2(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = "ALTER TABLE SYS_DMS_JOBS ADD NEXTWORKFLOW varchar(255)";

                if (l1.RunCommandUD(sSql, "Alter Table SYS_DMS_JOBS2", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: C8FD34FC-2373-4B3F-BE41-86791247A14B";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }
        
        /// <summary>
        /// sp_rename changes only the letter case of the table name; the renamed table keeps its
        /// data and columns.
        /// </summary>
        [UpdateUID(("E3190ECB-CEFE-49A8-AE88-22A9BD860D6D"))]
        void AlterTable_WFDataFields(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = "EXEC sp_rename 'WFDataFields', 'WFDATAFIELDS';";

                if (l1.RunCommandUD(sSql, "Alter Table WFDataFields", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: E3190ECB-CEFE-49A8-AE88-22A9BD860D6D";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        /// <summary>
        /// Adds the VON column to WFINVITEDUSER; the table is named in upper case here, as in the
        /// other WFINVITEDUSER updates.
        /// </summary>
        [UpdateUID(("70A9AA70-E058-452D-B7BE-B2E69EB0AB72"))]
        void AlterTable_WFInvitedUser(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                // In SQL Server, adding a NOT NULL column needs a default once the table has
                // rows; the rows already there get an empty string.
                string sSql = "ALTER TABLE WFINVITEDUSER Add VON nvarchar(64) NOT NULL DEFAULT '';";

                if (l1.RunCommandUD(sSql, "Alter Table WFInvitedUser", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 70A9AA70-E058-452D-B7BE-B2E69EB0AB72";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }
        
        [UpdateUID(("21CAD451-6159-400D-B7EC-BF4E1779D24F"))]
        void AlterTable_WFInvitedUser2(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                // DOCID is added the same way as VON: NOT NULL with an empty-string default, so
                // that rows already in the table get a value.
                string sSql = "ALTER TABLE WFINVITEDUSER Add DOCID nvarchar(64) NOT NULL DEFAULT '';";

                if (l1.RunCommandUD(sSql, "Alter Table WFInvitedUser", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 21CAD451-6159-400D-B7EC-BF4E1779D24F";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        [UpdateUID(("853AAB12-FD3F-42FB-AEEA-BF1A9198D3FD"))]
        void AlterTable_WFInvitedUser3(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                // Header has no NOT NULL, so existing rows get NULL and no default is needed.
                string sSql = "ALTER TABLE WFINVITEDUSER Add Header nvarchar(64);";

                if (l1.RunCommandUD(sSql, "Alter Table WFInvitedUser", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 853AAB12-FD3F-42FB-AEEA-BF1A9198D3FD";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }
        
        /// <summary>
        /// Stores a template row named KENNTNISNAHME_SEQUENCE in WFGENERATEDEFS; WERT holds an XAML
        /// fragment of a Sequence containing one Kenntnisnahme activity.
        /// </summary>
        [UpdateUID(("C4EF26B9-6555-4E5A-ADA8-40724ADACE7B"))]
        void UpdateTable_WFgenerateDefs(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = "";

                // The fragment contains double quotes but no single quote, so it can sit inside
                // the single-quoted SQL literal built below without escaping.
                string sVal = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\">";
                sVal += "<sap:WorkflowViewStateService.ViewState>";
                sVal += "<scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">";
                sVal += "<x:Boolean x:Key=\"IsExpanded\">True</x:Boolean>";
                sVal += "</scg3:Dictionary>";
                sVal += "</sap:WorkflowViewStateService.ViewState>";
                // The placeholders {0} to {3} are not filled in here. sVal is never passed to
                // string.Format, so the braces are stored literally; for example, Result="[{2}]"
                // reaches the database as it stands.
                sVal += "<a:Kenntnisnahme ApproverId=\"" + "{0}" + "\" DisplayName=\"" + "Kenntnisnahme {1}" + "\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"" + "[{2}]" + "\" StackId=\"" + "{3}" + "\" />";
                sVal += "</Sequence>";

                // UpdateTable_WFgenerateDefs2 later deletes this row by name and writes a new
                // version.
                sSql = "INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('KENNTNISNAHME_SEQUENCE', '" + sVal + "')";

                if (l1.RunCommandUD(sSql, "Insert StandardValues WFGenerateDefs", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 0DC36770-88F8-45C8-81F3-18AEB0C2B301";                    
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }
        
        /// <summary>
        /// Replaces the three template rows KENNTNISNAHME_SEQUENCE, APPROVE_SEQUENCE and
        /// USER_STORE. All three are deleted first and then written anew, so the inserts never meet
        /// a row left from UpdateTable_WFgenerateDefs. If an insert fails after the deletes, the
        /// exception keeps the GUID unrecorded, and the next start repeats the whole method from
        /// the deletes.
        /// </summary>
        [UpdateUID(("B72500D4-C0B5-48B9-B3B1-A27ED2536132"))]
        void UpdateTable_WFgenerateDefs2(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = "";
                string sVal = "";

                // string.Format with no arguments returns the text unchanged.
                sSql = string.Format("DELETE FROM WFGENERATEDEFS WHERE NAME='KENNTNISNAHME_SEQUENCE'");
                if (l1.RunCommandUD(sSql, "Update StandardValues WFGenerateDefs", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: B72500D4-C0B5-48B9-B3B1-A27ED2536132";                    
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }

                sSql = string.Format("DELETE FROM WFGENERATEDEFS WHERE NAME='APPROVE_SEQUENCE'");
                if (l1.RunCommandUD(sSql, "Update StandardValues WFGenerateDefs", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: B72500D4-C0B5-48B9-B3B1-A27ED2536132";                    
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }

                sSql = string.Format("DELETE FROM WFGENERATEDEFS WHERE NAME='USER_STORE'");
                if (l1.RunCommandUD(sSql, "Update StandardValues WFGenerateDefs", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: B72500D4-C0B5-48B9-B3B1-A27ED2536132";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }

                
                // Same Sequence as in UpdateTable_WFgenerateDefs, except that the Kenntnisnahme
                // activity now takes Kuerzel instead of ApproverId.
                sVal = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\">";
                sVal += "<sap:WorkflowViewStateService.ViewState>";
                sVal += "<scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">";
                sVal += "<x:Boolean x:Key=\"IsExpanded\">True</x:Boolean>";
                sVal += "</scg3:Dictionary>";
                sVal += "</sap:WorkflowViewStateService.ViewState>";
                sVal += "<a:Kenntnisnahme Kuerzel=\"" + "{0}" + "\" DisplayName=\"" + "Kenntnisnahme {1}" + "\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"" + "[{2}]" + "\" StackId=\"" + "{3}" + "\" />";
                sVal += "</Sequence>";

                sSql = "INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('KENNTNISNAHME_SEQUENCE', '" + sVal + "')";

                if (l1.RunCommandUD(sSql, "Insert StandardValues WFGenerateDefs", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: B72500D4-C0B5-48B9-B3B1-A27ED2536132";                    
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }

                // Approval template: the same wrapper, with a Freigabe activity and the display
                // name "Genehmigung {1}"; the placeholders again stay literal.
                sVal = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\">";
                sVal += "<sap:WorkflowViewStateService.ViewState>";
                sVal += "<scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">";
                sVal += "<x:Boolean x:Key=\"IsExpanded\">True</x:Boolean>";
                sVal += "</scg3:Dictionary>";
                sVal += "</sap:WorkflowViewStateService.ViewState>";
                sVal += "<a:Freigabe Kuerzel=\"" + "{0}" + "\" DisplayName=\"" + "Genehmigung {1}" + "\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"" + "[{2}]" + "\" StackId=\"" + "{3}" + "\" />";
                sVal += "</Sequence>";

                sSql = "INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('APPROVE_SEQUENCE', '" + sVal + "')";

                if (l1.RunCommandUD(sSql, "Insert StandardValues WFGenerateDefs", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: ";                    
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }

                // USER_STORE is a single BenutzerAblage element without the Sequence wrapper, with
                // {0} for Modul and {1} for Kuerzel left literal.
                sVal = "<a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"" + "{0}" + "\" Kuerzel=\"" + "{1}" + "\" />";

                sSql = "INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('USER_STORE', '" + sVal + "')";

                if (l1.RunCommandUD(sSql, "Insert StandardValues WFGenerateDefs", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: ";                    
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }
        
        /// <summary>
        /// Renames WFPool to WFPOOL; like the other sp_rename updates, it changes only the case of
        /// the name.
        /// </summary>
        [UpdateUID(("5D002ACF-9B31-42D9-B8C3-A0D76A246BB7"))]
        void AlterTable_WFPool(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = "EXEC sp_rename 'WFPool', 'WFPOOL';";

                if (l1.RunCommandUD(sSql, "Alter Table WFInvitedUser", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 5D002ACF-9B31-42D9-B8C3-A0D76A246BB7";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }
        
        /// <summary>
        /// Same rename pattern, from WFTemplate to WFTEMPLATE.
        /// </summary>
        [UpdateUID(("56003C39-0FAD-419B-A8F0-4BF6A3AB6DC7"))]
        void AlterTable_WFTemplate(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = "EXEC sp_rename 'WFTemplate', 'WFTEMPLATE';";

                if (l1.RunCommandUD(sSql, "Alter Table WFTemplate", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 56003C39-0FAD-419B-A8F0-4BF6A3AB6DC7";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }
        
        /// <summary>
        /// Same rename pattern, from WFTemplateFields to WFTEMPLATEFIELDS.
        /// </summary>
        [UpdateUID(("3B45299C-BF03-4D6E-8953-AADCA7D2052C"))]
        void AlterTable_WFTemplateFields(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                string sSql = "EXEC sp_rename 'WFTemplateFields', 'WFTEMPLATEFIELDS';";

                if (l1.RunCommandUD(sSql, "Alter Table WFTemplateFields", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 3B45299C-BF03-4D6E-8953-AADCA7D2052C";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }

        /// <summary>
        /// Kosten-Felder im Suchtab umbenennen
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID(("B90E785B-CBFD-4C0E-B611-8D84A8B5AB5A"))]
        void Update_Feldnamen(CL1 l1)
        {
            // Runs only when the Fibu setting is UNITER and the database is SQL Server; otherwise
            // nothing happens and the GUID is still recorded.
            if (l1.ConnectionContext.Fibu == global::Dralalio.Context.FIBU.UNITER && l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                // Uses its own ODBC connection built from ConnStrUD instead of going through
                // RunCommandUD.
                OdbcConnection cVSN = new OdbcConnection(l1.ConnectionContext.ConnStrUD);
                cVSN.Open();

                // Each statement below runs in its own try with an empty catch, so a failing one,
                // such as a rename whose source is missing, is ignored and the rest still run. The
                // method therefore never throws from these statements, and RunUIDUpdates records
                // it as done.
                OdbcCommand cmd = new OdbcCommand("", cVSN);
                // FELDER and FELDERRECHTE get the same three name changes: Kostenkreis to Kost 1,
                // Kostenstelle to Kost 2, and Kost Wert to Kostenart.
                cmd.CommandText = "UPDATE FELDER SET NAME = 'Kost 1'  WHERE NAME = 'Kostenkreis'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                }

                cmd = new OdbcCommand("", cVSN);
                cmd.CommandText = "UPDATE FELDER SET NAME = 'Kost 2' WHERE NAME = 'Kostenstelle'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                }

                cmd = new OdbcCommand("", cVSN);
                cmd.CommandText = "UPDATE FELDER SET NAME = 'Kostenart'    WHERE NAME = 'Kost Wert'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                }

                cmd = new OdbcCommand("", cVSN);
                // The rights rows are matched on FELD_NAME with the same old names, so both tables
                // end up with the same new names.
                cmd.CommandText = "UPDATE FELDERRECHTE SET FELD_NAME = 'Kost 1'  WHERE FELD_NAME = 'Kostenkreis'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                }

                cmd = new OdbcCommand("", cVSN);
                cmd.CommandText = "UPDATE FELDERRECHTE SET FELD_NAME = 'Kost 2' WHERE FELD_NAME = 'Kostenstelle'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                }

                cmd = new OdbcCommand("", cVSN);
                cmd.CommandText = "UPDATE FELDERRECHTE SET FELD_NAME = 'Kostenart'    WHERE FELD_NAME = 'Kost Wert'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                }

                cmd = new OdbcCommand("", cVSN);
                // With COLUMN as the third argument, sp_rename renames a column of
                // dbo.SYS_SUCHTAB. It fails if the old column is missing or the new name is
                // already taken, and that failure is swallowed like the others.
                cmd.CommandText = "EXEC sp_rename 'dbo.SYS_SUCHTAB.KOSTENKREIS', 'KOST_1', 'COLUMN'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {       
                }
                    
                cmd = new OdbcCommand("", cVSN);
                cmd.CommandText = "EXEC sp_rename 'dbo.SYS_SUCHTAB.KOSTENSTELLE', 'KOST_2', 'COLUMN'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                }

                cmd = new OdbcCommand("", cVSN);
                // KOST_WERT becomes KOSTENART, matching the field-name change to Kostenart above.
                cmd.CommandText = "EXEC sp_rename 'dbo.SYS_SUCHTAB.KOST_WERT', 'KOSTENART', 'COLUMN'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sollteporblem wenn die "KOSTENKREIS, KOSTENSTELLE" im SYS_SUCHTAB vorhanden sind
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID(("AD2AF586-07FF-4346-B274-9A4B8EF504F8"))]
        void Update_Feldnamen2(CL1 l1)
        {
            // Handles SYS_SUCHTAB after Update_Feldnamen when an old cost column and its new name
            // both exist, as when sp_rename could not rename because the target column was already
            // there.
            string sOutStr = string.Empty;
            OdbcConnection conn = l1.GetUnidesConnection();
            int iRet = 0;
            // Works only when FuncHasRun reports the GUID of Update_Feldnamen as EXIST; any other
            // result sets iRet to -1, which is only reported.
            if (this.FuncHasRun("B90E785B-CBFD-4C0E-B611-8D84A8B5AB5A", conn, out sOutStr) == FuncHasRunResult.EXIST)
            {
                if (l1.ConnectionContext.Fibu == global::Dralalio.Context.FIBU.UNITER && l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
                {
                    // Counts the columns of SYS_SUCHTAB whose name is one of the two given. With
                    // KOST_1 and KOSTENKREIS both present the scalar is 2; with only KOST_1 it is
                    // 1, and nothing is copied.
                    string SQL1 = @"select count(*) as RESULT from INFORMATION_SCHEMA.COLUMNS where table_name = 'SYS_SUCHTAB' and (column_name = '{0}' or column_name = '{1}')";
                    OdbcCommand cmd = new OdbcCommand(string.Format(SQL1, "KOST_1", "KOSTENKREIS"), conn);
                    try
                    {
                        object ret = cmd.ExecuteScalar();
                        // ExecuteScalar returns the count as an object, so it is compared through
                        // its string form "2".
                        if (ret != null && ret.ToString() == "2")
                        {
                            //KOSTENKREIS,KOST_1 beide vohanden , dann anpassen
                            iRet = l1.RunCommandUD("UPDATE SYS_SUCHTAB SET KOST_1 = KOSTENKREIS  WHERE KOST_1 is NULL AND KOSTENKREIS is NOT NULL", "UPDATE SYS_SUCHTAB KOST_1 = KOSTENKREIS", _sCategory);
                        }

                        // The copy fills KOST_1 only where it is NULL and KOSTENKREIS has a value:
                        // a row with KOST_1 NULL and KOSTENKREIS 'A' gets 'A', while a row where
                        // KOST_1 already holds 'B' keeps 'B'. The same command object is reused
                        // for the second check.
                        ret = null;
                        // Same check and copy for KOST_2 and KOSTENSTELLE.
                        cmd.CommandText = string.Format(SQL1, "KOST_2", "KOSTENSTELLE");
                        ret = cmd.ExecuteScalar();
                        if (ret != null && ret.ToString() == "2")
                        {
                            //KOSTENSTELLE,KOST_2 beide vohanden , dann anpassen
                            iRet = l1.RunCommandUD("UPDATE SYS_SUCHTAB SET KOST_2 = KOSTENSTELLE  WHERE KOST_2 is NULL AND KOSTENSTELLE is NOT NULL;", "UPDATE SYS_SUCHTAB KOST_2 = KOSTSTELLE", _sCategory);
                        }

                    }
                    catch (System.Exception ex)
                    {
                        // Any exception from the checks or copies becomes -1, so that it is
                        // reported below.
                        iRet = -1;
                    }
                }
            }
            else
            {
                // An unrecorded Update_Feldnamen counts as a failure.
                iRet = -1;
            }


            // Failures are reported through a status message and the log but not thrown, so
            // RunUIDUpdates goes on and records this GUID as done.
            if (iRet == -1)
            {
                string sError = "Fehler beim Updatevorgang: AD2AF586-07FF-4346-B274-9A4B8EF504F8";
                l1.FireStausMessage(sError, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
            }
        }

        /// <summary>
        /// da84 => Fuege Work_id ein
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID(("98674A2B-8220-44D7-8395-5D44310EB6BB"))]
        void Update_SysDMSJobs(CL1 l1)
        {
            // Adds the nullable WF_ID column to SYS_DMS_JOBS on SQL Server; on failure it logs and
            // throws, without a status message.
            if (l1.ConnectionContext.DbType == global::Dralalio.Context.DBType.SQLSERVER)
            {
                // string.Format with no arguments leaves the statement text unchanged.
                if (l1.RunCommandUD(string.Format(@"ALTER TABLE SYS_DMS_JOBS Add WF_ID varchar(64)"), "Update SYS_DMS_JOBS", _sCategory) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 98674A2B-8220-44D7-8395-5D44310EB6BB";                    
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new System.Exception(sError);
                }
            }
        }



        #endregion
    }




}
