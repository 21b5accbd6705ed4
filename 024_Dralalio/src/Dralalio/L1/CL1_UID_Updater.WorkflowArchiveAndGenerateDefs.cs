/*
 * Schema and seed-data update steps for an MSSQL database, each a private method tagged with an
 * UpdateUID GUID, plus a check of whether the newest step has already been recorded. Each step
 * receives the CL1 instance. It does nothing unless the connection's DbType is MSSQL, and it runs
 * its SQL through RunCommandUD, treating a result of -1 as failure. A failure is logged as an
 * ERROR through CLogger and then thrown as an Exception naming the step's UID, which stops the
 * step. IsDBUpdateInLastVersion reads the UpdateUID of the last entry in _delList via
 * GetLastUpdateFunctionUID and looks that GUID up in SYS_UPDATETAB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dralalio.Context;
using System.Windows.Forms;
using Dralalio;
using System.Xml;
using System.Xml.XPath;
using L1;
using System.Data.Odbc;
using UAManagement.Logging;

namespace Dralalio.L1
{
    /// <summary>
    /// Class for Updating the DBStructure without the need to create a new Setup, or changing an old one (therefore all setups are identical)
    /// </summary>
    public partial class CL1_UID_Updater
    {

        /// <summary>
        /// Seeds SYS_SERVER with two fixed rows, JOBSERVER on localhost port 8001 with ART 1 and
        /// WFSERVER on localhost port 8000 with ART 4, using hard-coded SERVER_IDs and an empty
        /// FINGERABDRUCK. It needs the SYS_SERVER table, which AddSYS_SERVER_Table creates.
        /// </summary>
        [UpdateUID("F17108EB-4FF3-4C9B-A484-E5FCA4DB302F")]
        private void Add_Default_Server(CL1 l1)
        {
            // On any other DbType the method returns without error and without changing anything,
            // and every other step in this class follows the same rule.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // Both INSERTs are sent as one batch in a single RunCommandUD call, so a -1 result
                // reports the batch as a whole and does not say which row failed.
                string SQLCmd = "insert into SYS_SERVER " +
                       " (SERVER_ID, NAME, HOST, PORT, ART, BESCHR, SECURITY,FINGERABDRUCK)\r\nvalues ('46e7d186684b48478f44dee1a74de46d'," +
                       "'JOBSERVER','localhost',8001,1,'L1 Standard JobServer',0,'');\r\n" +
                       "insert into SYS_SERVER " +
                       " (SERVER_ID, NAME, HOST, PORT, ART, BESCHR,SECURITY,FINGERABDRUCK)\r\nvalues ('47c8d7eda2ea4c979af4e30d9defb02a'," +
                       "'WFSERVER','localhost', 8000,4,'L1 Standard WFServer',0,'');";

                // The -1 check is the only failure signal used here. The error text carries the
                // step UID and method name, so the log entry and the thrown Exception can be
                // traced back to this step.
                if (l1.RunCommandUD(SQLCmd, "Insert default Server", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: F17108EB-4FF3-4C9B-A484-E5FCA4DB302F:Add_Default_Server";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates the SYS_SERVER table from the MSSQL_SYS_SERVER_TABLE script resource, after
        /// CL1.RemoveGoAndUseStatements has processed the script so it can go through RunCommandUD
        /// as one command.
        /// </summary>
        [UpdateUID("75304B62-83CE-4CFD-821B-0A591D29AA08")]
        private void AddSYS_SERVER_Table(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The description string is the text passed along with the command for this step,
                // and _sCategory is the category shared by every step in this class.
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_SERVER_TABLE), "Erstelle SYS_SERVER Tabelle", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 75304B62-83CE-4CFD-821B-0A591D29AA08:SYS_SERVER";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates SYS_WF_ARC from the MSSQL_SYS_WF_ARC script resource. On failure it also raises
        /// a status message through FireStausMessage before logging and throwing.
        /// </summary>
        [UpdateUID("696864CF-0D71-40EE-BAE7-E3F17E4E3147")]
        private void Create_SYS_WF_ARC(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_WF_ARC), "Erstelle SYS_WF_ARC", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 696864CF-0D71-40EE-BAE7-E3F17E4E3147";
                    // The false argument is passed as given; the message text is the same one that
                    // is logged and thrown, so the UI status and the log match.
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates SYS_WF_ARC_HISTORY from its script resource, with the same status-message, log
        /// and throw sequence as Create_SYS_WF_ARC.
        /// </summary>
        [UpdateUID("F14DEC94-602B-42B5-AABF-68012E0A67A1")]
        private void Create_SYS_WF_ARC_HISTORY(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_WF_ARC_HISTORY), "Erstelle SYS_WF_ARC_HISTORY", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: F14DEC94-602B-42B5-AABF-68012E0A67A1";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Overwrites the WERT of every WFGENERATEDEFS row named USER_STORE with a BenutzerAblage
        /// fragment that has three placeholders: Modul, Kuerzel and WFStatusCode. It replaces the
        /// two-placeholder Modul/User form that Create_WFGenerateDefs inserts.
        /// </summary>
        [UpdateUID("714577FA-99E8-4458-ACBB-37827735E038")]
        private void UpdateTable_WFgenerateDefs_ChangeUserStore(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {                

                string sUSER_STORE = "<a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"{0}\" Kuerzel=\"{1}\" WFStatusCode=\"{2}\" />";
                // String.Format only expands braces in the format string, not in its arguments.
                // The {0}, {1} and {2} inside sUSER_STORE therefore reach the database literally,
                // for example Modul="{0}", and stay available as placeholders for whatever later
                // formats this value.
                string SQLCmd = String.Format("UPDATE WFGENERATEDEFS SET WERT='{0}' where NAME='USER_STORE' ", sUSER_STORE);

                if (l1.RunCommandUD(SQLCmd, "Update StandardValues WFGenerateDefs", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 714577FA-99E8-4458-ACBB-37827735E038:UpdateTable_WFgenerateDefs_ChangeUserStore";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Adds a nullable int column SOURCEMODUL to SYS_DMS_JOBS; because it allows NULL, existing
        /// rows simply get NULL.
        /// </summary>
        [UpdateUID("29B0127E-822C-4196-9E5E-07CDAD88DD04")]
        private void AlterTable_SYS_DMS_JOBS_AddSourceModul(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // String.Format with no arguments and no braces returns the text unchanged, so
                // this is the plain ALTER statement.
                string SQLCmd = String.Format("ALTER TABLE SYS_DMS_JOBS ADD SOURCEMODUL int NULL");

                if (l1.RunCommandUD(SQLCmd, "Alter Table SYS_DMS_JOBS - SOURCEMODUL", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 29B0127E-822C-4196-9E5E-07CDAD88DD04";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Inserts the SPLIT_INPUT fragment into WFGENERATEDEFS. The fragment is an InputSplit
        /// element whose DisplayName suffix, Kuerzel and StackId are left as the placeholders {0},
        /// {1} and {2}.
        /// </summary>
        [UpdateUID("FD93464B-4D72-4753-A9E0-1B899A7C1A03")]
        private void UpdateTable_WFgenerateDefs3(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {                                
                string sSPLIT_INPUT = "<a:InputSplit  DisplayName=\"Input_Split {0}\" ExecutionTyp=\"PARALELL\" sap:VirtualizedContainerService.HintSize=\"276,129\" Kuerzel=\"{1}\" StackId=\"{2}\"></a:InputSplit>";
                // As with USER_STORE, the placeholders sit in the format argument and are stored
                // as literal text. Nothing checks for an existing SPLIT_INPUT row first, so
                // whether a rerun duplicates it depends on the table's constraints.
                string SQLCmd = String.Format("INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('SPLIT_INPUT', '{0}')", sSPLIT_INPUT);

                if (l1.RunCommandUD(SQLCmd, "Insert StandardValues WFGenerateDefs", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: FD93464B-4D72-4753-A9E0-1B899A7C1A03";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Seeds workflow template data over its own ODBC connection in four guarded stages. It
        /// adds the BLANKTEMPLATE XAML, ensures a field with ART=100 exists, adds a template with a
        /// fixed ID, and links that template to the field. Each stage first checks for an existing
        /// row, so a rerun skips work already done and reuses the existing field ID.
        /// </summary>
        [UpdateUID("75C6BAF0-4E4D-4FD4-B0EA-C613630E51D2")]
        private void UpdateTable_WFgenerateDefs_InsertTemplates(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                #region create template content                
                // Full workflow XAML stored under BLANKTEMPLATE. It is a flowchart whose
                // FlowDecision on resXX leads to a BenutzerAblage with WFStatusCode Genehmigt on
                // the true branch and Abgelehnt on the false branch. These are the same two names
                // that Create_WFAblageStatus inserts into WFABLAGESTATUS.
                string XAML = "<Activity mc:Ignorable=\"sap\" x:Class=\"Start\" xmlns=\"http://schemas.microsoft.com/netfx/2009/xaml/activities\" xmlns:a=\"clr-namespace:ActivityLib;assembly=ActivityLib\" xmlns:av=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:c=\"clr-namespace:common_cs;assembly=common_cs\" xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" xmlns:mv=\"clr-namespace:Microsoft.VisualBasic;assembly=System\" xmlns:mva=\"clr-namespace:Microsoft.VisualBasic.Activities;assembly=System.Activities\" xmlns:s=\"clr-namespace:System;assembly=mscorlib\" xmlns:s1=\"clr-namespace:System;assembly=System\" xmlns:s2=\"clr-namespace:System;assembly=System.Xml\" xmlns:s3=\"clr-namespace:System;assembly=System.Core\" xmlns:s4=\"clr-namespace:System;assembly=System.ServiceModel\" xmlns:s5=\"clr-namespace:System;assembly=System.DirectoryServices.Protocols\" xmlns:s6=\"clr-namespace:System;assembly=System.DirectoryServices\" xmlns:s7=\"clr-namespace:System;assembly=System.Web\" xmlns:s8=\"clr-namespace:System;assembly=System.AddIn\" xmlns:sa=\"clr-namespace:System.Activities;assembly=System.Activities\" xmlns:sad=\"clr-namespace:System.Activities.Debugger;assembly=System.Activities\" xmlns:sap=\"http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation\" xmlns:scg=\"clr-namespace:System.Collections.Generic;assembly=System\" xmlns:scg1=\"clr-namespace:System.Collections.Generic;assembly=System.ServiceModel\" xmlns:scg2=\"clr-namespace:System.Collections.Generic;assembly=System.Core\" xmlns:scg3=\"clr-namespace:System.Collections.Generic;assembly=mscorlib\" xmlns:sd=\"clr-namespace:System.Data;assembly=System.Data\" xmlns:sl=\"clr-namespace:System.Linq;assembly=System.Core\" xmlns:st=\"clr-namespace:System.Text;assembly=mscorlib\" xmlns:t=\"clr-namespace:Types;assembly=Types\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"> \r\n  <x:Members>\r\n    <x:Property Name=\"SystemVar\" Type=\"InArgument(t:CWFData)\" />\r\n  </x:Members>\r\n  <sap:VirtualizedContainerService.HintSize>654,676</sap:VirtualizedContainerService.HintSize>\r\n  <mva:VisualBasic.Settings>Assembly references and imported namespaces for internal implementation</mva:VisualBasic.Settings>\r\n  <Flowchart sap:VirtualizedContainerService.HintSize=\"634,636\">\r\n    <Flowchart.Variables>     \r\n    </Flowchart.Variables>\r\n    <sap:WorkflowViewStateService.ViewState>\r\n      <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n        <x:Boolean x:Key=\"IsExpanded\">False</x:Boolean>\r\n        <av:Point x:Key=\"ShapeLocation\">270,2.5</av:Point>\r\n        <av:Size x:Key=\"ShapeSize\">60,75</av:Size>\r\n        <av:PointCollection x:Key=\"ConnectorLocation\">300,77.5 300,107.5 300,224.5</av:PointCollection>\r\n        <x:Double x:Key=\"Width\">620</x:Double>\r\n      </scg3:Dictionary>\r\n    </sap:WorkflowViewStateService.ViewState>\r\n    <Flowchart.StartNode>\r\n      <FlowStep x:Name=\"__ReferenceID0\">\r\n        <sap:WorkflowViewStateService.ViewState>\r\n          <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n            <av:Point x:Key=\"ShapeLocation\">200,224.5</av:Point>\r\n            <av:Size x:Key=\"ShapeSize\">200,51</av:Size>\r\n            <av:PointCollection x:Key=\"ConnectorLocation\">300,275.5 300,305.5 300,322.5</av:PointCollection>\r\n          </scg3:Dictionary>\r\n        </sap:WorkflowViewStateService.ViewState>\r\n        <Parallel sap:VirtualizedContainerService.HintSize=\"200,51\">         \r\n        </Parallel>\r\n        <FlowStep.Next>\r\n          <FlowDecision x:Name=\"__ReferenceID1\" Condition=\"[resXX]\" sap:VirtualizedContainerService.HintSize=\"60,75\">\r\n            <sap:WorkflowViewStateService.ViewState>\r\n              <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n                <av:Point x:Key=\"ShapeLocation\">270,322.5</av:Point>\r\n                <av:Size x:Key=\"ShapeSize\">60,75</av:Size>\r\n                <av:PointCollection x:Key=\"TrueConnector\">270,360 160,360 160,469</av:PointCollection>\r\n                <av:PointCollection x:Key=\"FalseConnector\">330,360 460,360 460,469</av:PointCollection>\r\n              </scg3:Dictionary>\r\n            </sap:WorkflowViewStateService.ViewState>\r\n            <FlowDecision.True>\r\n              <FlowStep x:Name=\"__ReferenceID2\">\r\n                <sap:WorkflowViewStateService.ViewState>\r\n                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n                    <av:Point x:Key=\"ShapeLocation\">60,469</av:Point>\r\n                    <av:Size x:Key=\"ShapeSize\">200,22</av:Size>\r\n                  </scg3:Dictionary>\r\n                </sap:WorkflowViewStateService.ViewState>\r\n                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"[SystemVar.UC]\" User=\"SU\" WFStatusCode=\"Genehmigt\"/>\r\n              </FlowStep>\r\n            </FlowDecision.True>\r\n            <FlowDecision.False>\r\n              <FlowStep x:Name=\"__ReferenceID3\">\r\n                <sap:WorkflowViewStateService.ViewState>\r\n                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n                    <av:Point x:Key=\"ShapeLocation\">360,469</av:Point>\r\n                    <av:Size x:Key=\"ShapeSize\">200,22</av:Size>\r\n                  </scg3:Dictionary>\r\n                </sap:WorkflowViewStateService.ViewState>\r\n                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"[SystemVar.UC]\" User=\"SU\" WFStatusCode=\"Abgelehnt\"/>\r\n              </FlowStep>\r\n            </FlowDecision.False>\r\n          </FlowDecision>\r\n        </FlowStep.Next>\r\n      </FlowStep>\r\n    </Flowchart.StartNode>\r\n    <x:Reference>__ReferenceID0</x:Reference>\r\n    <x:Reference>__ReferenceID1</x:Reference>\r\n    <x:Reference>__ReferenceID2</x:Reference>\r\n    <x:Reference>__ReferenceID3</x:Reference>\r\n  </Flowchart>\r\n</Activity>";

                // This connection is opened from UnidesConnectionString and used for the reads and
                // parameterised writes below. The BLANKTEMPLATE insert, by contrast, goes through
                // l1.RunCommandUD.
                OdbcConnection conn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
                conn.Open();

                OdbcCommand sqlcmd = new OdbcCommand("select * from WFGENERATEDEFS where NAME='BLANKTEMPLATE'", conn);
                OdbcDataReader dr = sqlcmd.ExecuteReader();
                // Read() returning false means no BLANKTEMPLATE row exists. The reader is closed
                // before the insert so that the connection has no open reader while further
                // commands run.
                if (!dr.Read())
                {
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }

                    // The XAML is embedded into the SQL text by String.Format; its braces are in
                    // the argument, so they are not treated as format items.
                    string SQLCmd = String.Format("INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('BLANKTEMPLATE', '{0}')", XAML);
                    if (l1.RunCommandUD(SQLCmd, "Insert StandardValues WFGenerateDefs", this._sCategory, 600) == -1)
                    {
                        if (dr != null && !dr.IsClosed)
                        {
                            dr.Close();
                        }

                        string sError = "Fehler beim Updatevorgang: 75C6BAF0-4E4D-4FD4-B0EA-C613630E51D2:WFGENERATEDEFS";
                        CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                        throw new Exception(sError);
                    }
                }
                // This closes the reader in the case where BLANKTEMPLATE already existed, because
                // the reader was only closed inside the branch above.
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }

                // Only the first row's SYS_ID is used. If several fields have ART=100, whichever
                // the database returns first becomes sFieldId for the template link.
                sqlcmd = new OdbcCommand("select SYS_ID from WFDATAFIELDS where ART=100", conn);
                dr = sqlcmd.ExecuteReader();
                string sFieldId = string.Empty;
                if (dr.Read())
                {
                    sFieldId = dr["SYS_ID"].ToString();
                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }

                // Workflowfelder erstellen, falls sie noch nicht vorhanden sind
                string sSplitFieldId = System.Guid.NewGuid().ToString("N");

                // An empty sFieldId means no ART=100 field was found. A new SplitErfassung field
                // is then created with the GUID generated above; the "N" format gives 32 hex
                // digits with no hyphens.
                if (string.IsNullOrEmpty(sFieldId))
                {
                    // SplitErfassung
                    sqlcmd.CommandText = "insert into WFDATAFIELDS(SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) values (?,?,?,?,?,?)";
                    // ODBC binds the ? markers by position, so the parameters must be added in
                    // column order. The empty names do not matter, and the trailing comments
                    // record which column each one fills.
                    sqlcmd.Parameters.AddWithValue("", sSplitFieldId); // SYS_ID
                    sqlcmd.Parameters.AddWithValue("", "SplitErfassung"); // NAME
                    sqlcmd.Parameters.AddWithValue("", 100); // ART
                    sqlcmd.Parameters.AddWithValue("", ""); // ARCFIELD
                    sqlcmd.Parameters.AddWithValue("", 2); // FIELDTYPE
                    sqlcmd.Parameters.AddWithValue("", "Split"); // LABEL

                    // The new ID is adopted only if at least one row was inserted. Otherwise the
                    // step throws, and the template link below is never attempted with an empty
                    // field ID.
                    if (sqlcmd.ExecuteNonQuery() > 0)
                    {
                        sFieldId = sSplitFieldId;
                    }
                    else
                    {
                        if (dr != null && !dr.IsClosed)
                        {
                            dr.Close();
                        }

                        string sError = "Fehler beim Updatevorgang: 75C6BAF0-4E4D-4FD4-B0EA-C613630E51D2:WFDATAFIELDS";
                        CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                        throw new Exception(sError);
                    }

                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }
                }

                // The template ID is fixed rather than generated, which is what lets the existence
                // check below recognise a template added by an earlier run.
                string sTemplateId = "2533a0f47943480ea0b6d72f21e01335";

                // Template anlegen
                sqlcmd.Parameters.Clear();
                // Parameters.Clear is needed before each reuse of sqlcmd, because the parameter
                // list would otherwise still hold the previous statement's values and misalign the
                // ? positions.
                sqlcmd.CommandText = "select * from WFTEMPLATE where SYS_ID=?";
                sqlcmd.Parameters.AddWithValue("", sTemplateId);
                dr = sqlcmd.ExecuteReader();
                // If the template row is already present, the insert is skipped. The reader is
                // then closed after this block in either case.
                if (!dr.Read())
                {
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }

                    // Rechnungsprüfung
                    sqlcmd.Parameters.Clear();
                    sqlcmd.CommandText = "insert into WFTEMPLATE(SYS_ID, NAME, DESCRIPTION, XAML) values (?,?,?,?)";
                    sqlcmd.Parameters.AddWithValue("", sTemplateId); // SYS_ID
                    sqlcmd.Parameters.AddWithValue("", "Rechnungsprüfung"); // NAME
                    sqlcmd.Parameters.AddWithValue("", "Rechnungsprüfung-Vorlage"); // DESCRIPTION
                    // The XAML column receives the name Rechnungspruefung.template, not the XAML
                    // text defined above; that text is stored only under BLANKTEMPLATE.
                    sqlcmd.Parameters.AddWithValue("", "Rechnungspruefung.template"); // XAML

                    // Zero affected rows is treated as failure here, while the field insert above
                    // checks for more than zero; in practice both conditions reject an insert that
                    // added nothing.
                    if (sqlcmd.ExecuteNonQuery() == 0)
                    {
                        string sError = "Fehler beim Updatevorgang: 75C6BAF0-4E4D-4FD4-B0EA-C613630E51D2:WFTEMPLATE";
                        CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                        throw new Exception(sError);
                    }
                }
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }

                // Template-Felder verknüpfen
                sqlcmd.Parameters.Clear();
                // The template and field pair is looked up with both IDs. The link is inserted at
                // POS 0 only when that exact pair is missing.
                sqlcmd.CommandText = "select * from WFTEMPLATEFIELDS where TEMPLATE_ID=? AND FIELD_ID=?";
                sqlcmd.Parameters.AddWithValue("", sTemplateId);
                sqlcmd.Parameters.AddWithValue("", sFieldId);
                dr = sqlcmd.ExecuteReader();
                if (!dr.Read())
                {
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }

                    sqlcmd.Parameters.Clear();
                    sqlcmd.CommandText = "insert into WFTEMPLATEFIELDS(TEMPLATE_ID, FIELD_ID, POS) values (?,?,?)";
                    sqlcmd.Parameters.AddWithValue("", sTemplateId); // TEMPLATE_ID
                    sqlcmd.Parameters.AddWithValue("", sFieldId); // FIELD_ID
                    sqlcmd.Parameters.AddWithValue("", 0); // POS

                    if (sqlcmd.ExecuteNonQuery() == 0)
                    {
                        string sError = "Fehler beim Updatevorgang: 75C6BAF0-4E4D-4FD4-B0EA-C613630E51D2:WFTEMPLATEFIELDS";
                        CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                        throw new Exception(sError);
                    }
                }
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }

                // The connection is closed only on this normal path. An exception thrown above
                // leaves the method before this point.
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
                #endregion
            }
        }

        /// <summary>
        /// Creates WFABLAGESTATUS from its script resource and then adds two rows, Genehmigt and
        /// Abgelehnt, both with TYP 1. Each of the three commands fails the step on its own.
        /// </summary>
        [UpdateUID("51FAE2B4-3DBE-4780-852E-441037F1650D")]
        private void Create_WFAblageStatus(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WFAblageStatus), "Erstelle WFAblageStatus", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 51FAE2B4-3DBE-4780-852E-441037F1650D";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

                // The single INSERT still goes through RemoveGoAndUseStatements, like the scripts,
                // before RunCommandUD runs it. Nothing checks for existing rows first.
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements("INSERT INTO WFABLAGESTATUS(NAME, TYP) VALUES('Genehmigt', 1)"), "Defaults WFAblageStatus", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 51FAE2B4-3DBE-4780-852E-441037F1650D";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements("INSERT INTO WFABLAGESTATUS(NAME, TYP) VALUES('Abgelehnt', 1)"), "Defaults WFAblageStatus", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 51FAE2B4-3DBE-4780-852E-441037F1650D";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Adds WFCOMPLETEDSTATUS as varchar(255) to SYS_DMS_JOBS. No NULL or NOT NULL is given, so
        /// the column takes the server's default nullability.
        /// </summary>
        [UpdateUID("86338AC8-25E5-48C5-957E-81EF69D07E85")]
        private void AlterTable_SYS_DMS_JOBS4(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {                
                if (l1.RunCommandUD("ALTER TABLE SYS_DMS_JOBS ADD WFCOMPLETEDSTATUS varchar(255)", "Alter Table SYS_DMS_JOBS4", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 86338AC8-25E5-48C5-957E-81EF69D07E85";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Adds a nullable int column SERVERTYP to SYS_DMS_JOBS. This step's error text also names
        /// the method, unlike the step above.
        /// </summary>
        [UpdateUID("63562A83-E81B-42AC-8994-09F66046A72C")]
        private void AlterTable_SYS_DMS_JOBS3(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (l1.RunCommandUD("ALTER TABLE SYS_DMS_JOBS ADD SERVERTYP int NULL", "Alter Table SYS_DMS_JOBS ADD SERVERTYP", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 63562A83-E81B-42AC-8994-09F66046A72C - AlterTable_SYS_DMS_JOBS3";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates SYS_RECHEINGBUCH from the MSSQL_SYS__RECHEINGBUCH script resource, with status
        /// message, log and throw on failure.
        /// </summary>
        [UpdateUID("E0CF4264-167C-4B58-B1E9-6B50780DABDA")]
        private void Create_SYS_RECHEINGBUCH(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS__RECHEINGBUCH), "Erstelle SYS_RECHEINGBUCH", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: E0CF4264-167C-4B58-B1E9-6B50780DABDA";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates the WFSPLITS table from the WF_SPLITS_TABLE script resource, with the same
        /// failure handling as the other create steps.
        /// </summary>
        [UpdateUID("08D45389-5456-4EEC-9C5A-31DDD90A41D4")]
        private void Create_WFSPLITS(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.WF_SPLITS_TABLE), "Erstelle WFSPLITS", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 08D45389-5456-4EEC-9C5A-31DDD90A41D4";
                    l1.FireStausMessage(sError, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Creates WFGENERATEDEFS and seeds four XAML fragments named VAR, APPROVE_SEQUENCE,
        /// FLOW_DECISION and USER_STORE, each with numbered placeholders. The steps
        /// UpdateTable_WFgenerateDefs3, ChangeUserStore and InsertTemplates add to or change these
        /// rows, so they need this table to exist.
        /// </summary>
        [UpdateUID("0DC36770-88F8-45C8-81F3-18AEB0C2B301")]
        private void Create_WFGenerateDefs(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                if (l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_WFGenerateDefs_Table), "Erstelle WFGenerateDefs", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 0DC36770-88F8-45C8-81F3-18AEB0C2B301";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

                // This INSERT is written out directly without String.Format, so the {0} in the
                // Name attribute is stored as it stands.
                string SQLCmd = "INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('VAR', '<Variable x:TypeArguments=\"x:Boolean\" Name=\"{0}\" />')";
                if (l1.RunCommandUD(SQLCmd, "Insert StandardValues WFGenerateDefs", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 0DC36770-88F8-45C8-81F3-18AEB0C2B301";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

                // Builds an approval Sequence fragment by concatenation with four placeholders:
                // ApproverId {0}, a DisplayName suffix {1}, a Result variable {2} inside brackets,
                // and StackId {3}.
                string sFormat = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\">";
                sFormat += "<sap:WorkflowViewStateService.ViewState>";
                sFormat += "<scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">";
                sFormat += "<x:Boolean x:Key=\"IsExpanded\">True</x:Boolean>";
                sFormat += "</scg3:Dictionary>";
                sFormat += "</sap:WorkflowViewStateService.ViewState>";
                sFormat += "<a:WaitForApproval ApproverId=\"{0}\" DisplayName=\"Genehmigung {1}\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"[{2}]\" StackId=\"{3}\" />";
                sFormat += "</Sequence>";
                // Formatting inserts sFormat as an argument, so its own {0} to {3} stay literal in
                // the stored WERT.
                SQLCmd = String.Format("INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('APPROVE_SEQUENCE', '{0}')", sFormat);
                if (l1.RunCommandUD(SQLCmd, "Insert StandardValues WFGenerateDefs", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 0DC36770-88F8-45C8-81F3-18AEB0C2B301";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

                // The FlowDecision opening tag is stored without a closing tag; the condition
                // placeholder {0} is wrapped in brackets.
                sFormat = "<FlowDecision x:Name=\"__ReferenceID1\" Condition=\"[{0}]\" sap:VirtualizedContainerService.HintSize=\"60,75\">";
                SQLCmd = String.Format("INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('FLOW_DECISION', '{0}')", sFormat);
                if (l1.RunCommandUD(SQLCmd, "Insert StandardValues WFGenerateDefs", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 0DC36770-88F8-45C8-81F3-18AEB0C2B301";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }

                // This is the original USER_STORE form with Modul as [{0}] and User as {1};
                // UpdateTable_WFgenerateDefs_ChangeUserStore later overwrites it.
                sFormat = "<a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"[{0}]\" User=\"{1}\" />";
                SQLCmd = String.Format("INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('USER_STORE', '{0}')", sFormat);
                if (l1.RunCommandUD(SQLCmd, "Insert StandardValues WFGenerateDefs", this._sCategory, 600) == -1)
                {
                    string sError = "Fehler beim Updatevorgang: 0DC36770-88F8-45C8-81F3-18AEB0C2B301";
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sError);
                    throw new Exception(sError);
                }
            }
        }

        /// <summary>
        /// Returns true only if the UpdateUID of the last entry in a new updater's _delList occurs
        /// exactly once in SYS_UPDATETAB. An empty UID, a count of 0 or 2, a null result or any
        /// exception, for example from an unopened connection, all give false. The caller supplies
        /// the connection and still owns it.
        /// </summary>
        public static bool IsDBUpdateInLastVersion(OdbcConnection conn)
        {
            bool isLastVersion = false;
            // A fresh instance is created only to read _delList, as it stands on a new object,
            // through GetLastUpdateFunctionUID.
            CL1_UID_Updater updater = new CL1_UID_Updater();
            string lastupdatefunctionuid = updater.GetLastUpdateFunctionUID();
            if (!string.IsNullOrEmpty(lastupdatefunctionuid))
            {
                OdbcCommand sqlcmd = new OdbcCommand("select count(UPDATE_UID)  from SYS_UPDATETAB WHERE UPDATE_UID=?", conn);
                sqlcmd.Parameters.AddWithValue("", lastupdatefunctionuid);
                object oResult = null;
                try
                {
                    oResult = sqlcmd.ExecuteScalar();
                    // The COUNT result is compared as text, so only the string "1" matches. For
                    // example, a count of 2 gives "2", and the method reports false.
                    if (oResult != null && oResult.ToString() == "1")
                    {
                        isLastVersion = true;
                    }
                }
                catch (Exception)
                { }
            }
            return isLastVersion;
        }

        /// <summary>
        /// Reads the UpdateUID GUID from the method behind the last delegate in _delList, using
        /// reflection. It returns an empty string if the list is empty or that method has no
        /// UpdateUID attribute.
        /// </summary>
        private string GetLastUpdateFunctionUID()
        {
            string lastupdatefunctionuid = string.Empty;
            object[] attrs;
            if (_delList.Count > 0)
            {
                // GetCustomAttributes with false ignores inherited attributes, and only the first
                // UpdateUIDAttribute found is used.
                attrs = _delList[_delList.Count - 1].Method.GetCustomAttributes(typeof(UpdateUIDAttribute), false);
                if (attrs.Length > 0)
                {
                    lastupdatefunctionuid = (attrs[0] as UpdateUIDAttribute).GUID;
                }
            }
            return lastupdatefunctionuid;
        }
    }
}
