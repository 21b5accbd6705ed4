/*
 * Runs MySQL-only update steps on a CL1 connection, each in a private method tagged with an
 * UpdateUID GUID. One step seeds the WFGENERATEDEFS table with eleven named rows of Windows
 * Workflow Foundation XAML text. These range from single elements with {0}-style markers up to two
 * whole flowchart activities. The other five steps create tracking, archive-tracking and
 * invited-user tables from stored MySQL scripts over the UADMS connection. Every step first checks
 * that the connection's DbType is MYSQL and otherwise does nothing; a command returning -1 makes
 * the step send a status message, log an error and throw, so the first failing command ends the
 * step.
 */
using System;
using System.Collections.Generic;
using UAManagement.Logging;
using System.Windows.Forms;
using System.Reflection;
using System.Data.Sql;
using Dralalio.Context;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {

        #region UID

        /// <summary>
        /// Inserts the workflow generation definitions, one INSERT per NAME, in a fixed order. The
        /// first insert that returns -1 is reported and thrown, so the inserts after it do not run.
        /// The stored WERT strings keep their {0}, {1} and {2} markers literally, because no value
        /// in this method goes through String.Format; only the error text does. Each fragment is
        /// spliced between the single quotes of the VALUES clause, so it must not contain a single
        /// quote, which would end the SQL literal early.
        /// </summary>
        [UpdateUID("47D77395-44D0-4CBD-8D94-FA0D955B9C5E")]
        private void Create_WFGenerateDefs_MYSQL(CL1 l1)
        {
            // Reused for every row in turn: for the first row it holds a whole INSERT statement,
            // and for every later row only the XAML value that the call wraps into the INSERT.
            string sSQLCommand;
            // Holds the return of the latest RunCommandUD call and is overwritten by each insert,
            // so each check sees only its own insert's result.
            int result = 0;

            // On any other database type the method returns without touching WFGENERATEDEFS and
            // without reaching any of the error checks.
            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // Row VAR holds a Boolean workflow Variable element whose Name is left as {0}. It
                // is the only row whose INSERT is written out whole rather than built inside the
                // call.
                sSQLCommand = "INSERT INTO WFGENERATEDEFS(NAME, WERT) VALUES('VAR', '<Variable x:TypeArguments=\"x: Boolean\" Name=\"{0}\" />')";
                // The description text is the same for all eleven inserts, and the trailing 600 is
                // passed unchanged to every command call in this file.
                result = l1.RunCommandUD(sSQLCommand, "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                // Only -1 counts as failure; any other return, including 0, passes and the next
                // row is tried.
                if (result == -1)
                {
                    // The message is built from the fixed update GUID, so every check in this
                    // method produces the same text whichever insert failed.
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    // The same text goes first to the status message under _sCategory, then to the
                    // error log, and finally into the exception.
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    // Throwing ends the method here, so none of the rows that follow are inserted
                    // in this run.
                    throw new System.Exception(sMessage);
                }
                
                
                // Row USER_STORE holds a single a:BenutzerAblage element with Modul, Kuerzel and
                // WFStatusCode as {0}, {1} and {2}. Filled with String.Format and "M", "AB" and
                // "Genehmigt", it would read Modul="M" Kuerzel="AB" WFStatusCode="Genehmigt". The
                // a: and sap: prefixes are not declared in the fragment, so it is only well-formed
                // XAML inside a root that declares them, as the template rows below do.
                sSQLCommand = "<a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"{0}\" Kuerzel=\"{1}\" WFStatusCode=\"{2}\" />";
                // Here the fragment becomes the second value of the INSERT. Every later row
                // repeats this pattern, and only the NAME literal changes.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('USER_STORE', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                // Same -1 check and failure path as for VAR.
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }
                // Row SPLIT_INPUT holds an a:InputSplit element with {0} after "Input_Split " in
                // its DisplayName and {1} as Kuerzel. For {0}="2" the DisplayName reads
                // "Input_Split 2"; ExecutionTyp is fixed as Informationsfeld.
                sSQLCommand = "<a:InputSplit  DisplayName=\"Input_Split {0}\" ExecutionTyp=\"Informationsfeld\" sap:VirtualizedContainerService.HintSize=\"276,129\" Kuerzel=\"{1}\"></a:InputSplit>";
                // Same splice as for USER_STORE, stored under SPLIT_INPUT.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('SPLIT_INPUT', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                // A -1 here stops the method before RECHTEMPLATE and every later row.
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }

                // Row RECHTEMPLATE holds a whole Activity document of class Start. Its root
                // declares every prefix the fragments in this method use, and x:Members declares
                // two input arguments: SystemVar of t:CWFData and SplitErfassung of t:SplitField.
                // The Flowchart starts at a FlowStep holding an empty Parallel, then reaches a
                // FlowDecision on [resXX]. Its True branch runs a BenutzerAblage with WFStatusCode
                // Genehmigt and its False branch one with Abgelehnt, both taking Modul from
                // [SystemVar.UC]. The closing x:Reference list repeats the four __ReferenceID
                // names, so a renamed x:Name must be renamed there too.
                sSQLCommand = "<Activity mc:Ignorable=\"sap\" x:Class=\"Start\" xmlns=\"http://schemas.microsoft.com/netfx/2009/xaml/activities\" " +
                                "xmlns:a=\"clr-namespace:ActivityLib;assembly=ActivityLib\" " +
                                "xmlns:av=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" " +
                                "xmlns:c=\"clr-namespace:common_cs;assembly=common_cs\" " +
                                "xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" " +
                                "xmlns:mv=\"clr-namespace:Microsoft.VisualBasic;assembly=System\" " +
                                "xmlns:mva=\"clr-namespace:Microsoft.VisualBasic.Activities;assembly=System.Activities\" " +
                                "xmlns:s=\"clr-namespace:System;assembly=mscorlib\" " +
                                "xmlns:s1=\"clr-namespace:System;assembly=System\" " +
                                "xmlns:s2=\"clr-namespace:System;assembly=System.Xml\" " +
                                "xmlns:s3=\"clr-namespace:System;assembly=System.Core\" " +
                                "xmlns:s4=\"clr-namespace:System;assembly=System.ServiceModel\" " +
                                "xmlns:s5=\"clr-namespace:System;assembly=System.DirectoryServices.Protocols\" " +
                                "xmlns:s6=\"clr-namespace:System;assembly=System.DirectoryServices\" " +
                                "xmlns:s7=\"clr-namespace:System;assembly=System.Web\" " +
                                "xmlns:s8=\"clr-namespace:System;assembly=System.AddIn\" " +
                                "xmlns:sa=\"clr-namespace:System.Activities;assembly=System.Activities\" " +
                                "xmlns:sad=\"clr-namespace:System.Activities.Debugger;assembly=System.Activities\" " +
                                "xmlns:sap=\"http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation\" " +
                                "xmlns:scg=\"clr-namespace:System.Collections.Generic;assembly=System\" " +
                                "xmlns:scg1=\"clr-namespace:System.Collections.Generic;assembly=System.ServiceModel\" " +
                                "xmlns:scg2=\"clr-namespace:System.Collections.Generic;assembly=System.Core\" " +
                                "xmlns:scg3=\"clr-namespace:System.Collections.Generic;assembly=mscorlib\" " +
                                "xmlns:sd=\"clr-namespace:System.Data;assembly=System.Data\" " +
                                "xmlns:sl=\"clr-namespace:System.Linq;assembly=System.Core\" " +
                                "xmlns:st=\"clr-namespace:System.Text;assembly=mscorlib\" " +
                                "xmlns:t=\"clr-namespace:Types;assembly=Types\" " +
                                "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"> \r\n" +
                                "  <x:Members>\r\n" +
                                "    <x:Property Name=\"SystemVar\" Type=\"InArgument(t:CWFData)\" />\r\n" +
                                "    <x:Property Name=\"SplitErfassung\" Type=\"InArgument(t:SplitField)\" />\r\n" +
                                "  </x:Members>\r\n" +
                                "  <sap:VirtualizedContainerService.HintSize>654,676</sap:VirtualizedContainerService.HintSize>\r\n" +
                                "  <mva:VisualBasic.Settings>Assembly references and imported namespaces for internal implementation</mva:VisualBasic.Settings>\r\n" +
                                "  <Flowchart sap:VirtualizedContainerService.HintSize=\"634,636\" >\r\n" +
                                "    <Flowchart.Variables>     \r\n" +
                                "    </Flowchart.Variables>\r\n" +
                                "    <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "      <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n" +
                                "        <x:Boolean x:Key=\"IsExpanded\" > False</x:Boolean>\r\n" +
                                "        <av:Point x:Key=\"ShapeLocation\" > 270,2.5</av:Point>\r\n" +
                                "        <av:Size x:Key=\"ShapeSize\" > 60,75</av:Size>\r\n" +
                                "        <av:PointCollection x:Key=\"ConnectorLocation\" > 300,77.5 300,107.5 300,224.5</av:PointCollection>\r\n" +
                                "        <x:Double x:Key=\"Width\" > 620</x:Double>\r\n" +
                                "      </scg3:Dictionary>\r\n" +
                                "    </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "    <Flowchart.StartNode>\r\n" +
                                "      <FlowStep x:Name=\"__ReferenceID0\" >\r\n" +
                                "        <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "          <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n" +
                                "            <av:Point x:Key=\"ShapeLocation\" > 200,224.5</av:Point>\r\n" +
                                "            <av:Size x:Key=\"ShapeSize\" > 200,51</av:Size>\r\n" +
                                "            <av:PointCollection x:Key=\"ConnectorLocation\" > 300,275.5 300,305.5 300,322.5</av:PointCollection>\r\n" +
                                "          </scg3:Dictionary>\r\n" +
                                "        </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "        <Parallel sap:VirtualizedContainerService.HintSize=\"200,51\" >         \r\n" +
                                "        </Parallel>\r\n" +
                                "        <FlowStep.Next>\r\n" +
                                "          <FlowDecision x:Name=\"__ReferenceID1\" Condition =\"[resXX]\" sap:VirtualizedContainerService.HintSize=\"60,75\" >\r\n" +
                                "            <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "              <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n" +
                                "                <av:Point x:Key=\"ShapeLocation\" > 270,322.5</av:Point>\r\n" +
                                "                <av:Size x:Key=\"ShapeSize\" > 60,75</av:Size>\r\n" +
                                "                <av:PointCollection x:Key=\"TrueConnector\" > 270,360 160,360 160,469</av:PointCollection>\r\n" +
                                "                <av:PointCollection x:Key=\"FalseConnector\" > 330,360 460,360 460,469</av:PointCollection>\r\n" +
                                "              </scg3:Dictionary>\r\n" +
                                "            </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "            <FlowDecision.True>\r\n" +
                                "              <FlowStep x:Name=\"__ReferenceID2\" >\r\n" +
                                "                <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n" +
                                "                    <av:Point x:Key=\"ShapeLocation\" > 60,469</av:Point>\r\n" +
                                "                    <av:Size x:Key=\"ShapeSize\" > 200,22</av:Size>\r\n" +
                                "                  </scg3:Dictionary>\r\n" +
                                "                </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul =\"[SystemVar.UC]\" User =\"SU\" WFStatusCode =\"Genehmigt\" />\r\n" +
                                "              </FlowStep>\r\n" +
                                "            </FlowDecision.True>\r\n" +
                                "            <FlowDecision.False>\r\n" +
                                "              <FlowStep x:Name=\"__ReferenceID3\" >\r\n" +
                                "                <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n" +
                                "                    <av:Point x:Key=\"ShapeLocation\" > 360,469</av:Point>\r\n" +
                                "                    <av:Size x:Key=\"ShapeSize\" > 200,22</av:Size>\r\n" +
                                "                  </scg3:Dictionary>\r\n" +
                                "                </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul =\"[SystemVar.UC]\" User =\"SU\" WFStatusCode =\"Abgelehnt\" />\r\n" +
                                "              </FlowStep>\r\n" +
                                "            </FlowDecision.False>\r\n" +
                                "          </FlowDecision>\r\n" +
                                "        </FlowStep.Next>\r\n" +
                                "      </FlowStep>\r\n" +
                                "    </Flowchart.StartNode>\r\n" +
                                "    <x:Reference>__ReferenceID0</x:Reference>\r\n" +
                                "    <x:Reference>__ReferenceID1</x:Reference>\r\n" +
                                "    <x:Reference>__ReferenceID2</x:Reference>\r\n" +
                                "    <x:Reference>__ReferenceID3</x:Reference>\r\n" +
                                "  </Flowchart>\r\n" +
                                "</Activity>";

                // Stored under RECHTEMPLATE. The CR LF pairs written into the string are kept, so
                // the row holds a multi-line document, while the HintSize, ShapeLocation and
                // connector values only carry designer layout.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('RECHTEMPLATE', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                // Same -1 check; the single-line fragments after this row are only tried when the
                // template insert passed.
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }

                // Row KENNTNISNAHME_SEQUENCE holds an expanded Sequence around one
                // a:Kenntnisnahme. {0} is Kuerzel, {1} follows "Kenntnisnahme " in DisplayName,
                // and {2} sits inside the brackets of Result, which makes it a workflow
                // expression. With "AB", "1" and "res1" it would read Kuerzel="AB"
                // DisplayName="Kenntnisnahme 1" Result="[res1]". The IsExpanded entry only sets
                // the designer's view state.
                sSQLCommand = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\"><sap:WorkflowViewStateService.ViewState><scg3:Dictionary x:TypeArguments=\"x: String, x: Object\"><x:Boolean x:Key=\"IsExpanded\">True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState>" +
                                "<a:Kenntnisnahme Kuerzel=\"{0}\" DisplayName=\"Kenntnisnahme {1}\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"[{2}]\" /></Sequence>";
                
                // Stored under KENNTNISNAHME_SEQUENCE through the same splice.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('KENNTNISNAHME_SEQUENCE', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                // Same -1 check and failure path.
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }
                // Row GROUP_SPLIT_INPUT is the group form of SPLIT_INPUT: an a:GroupInputSplit
                // taking Gruppe as {0} and {1} at the end of its DisplayName. The element is
                // self-closing, so the value stands on its own as one element.
                sSQLCommand = "<a:GroupInputSplit Gruppe=\"{0}\" DisplayName=\"Gruppen Belegkostenerfassung {1}\" ExecutionTyp=\"Informationsfeld\"  sap:VirtualizedContainerService.HintSize=\"244,51\" />";
                // Same splice, stored under GROUP_SPLIT_INPUT.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('GROUP_SPLIT_INPUT', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }

                // Row GROUP_KENNTNISNAHME uses the same Sequence wrapper as
                // KENNTNISNAHME_SEQUENCE. The inner a:GruppenKenntnisnahme takes Gruppe as {0}
                // instead of Kuerzel, while {1} and {2} keep their roles as DisplayName suffix and
                // Result expression.
                sSQLCommand = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\"><sap:WorkflowViewStateService.ViewState><scg3:Dictionary x:TypeArguments=\"x: String, x: Object\"><x:Boolean x:Key=\"IsExpanded\">True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState>" +
                                "<a:GruppenKenntnisnahme Gruppe=\"{0}\" DisplayName=\"Gruppen - Kenntnisnahme {1}\"  sap:VirtualizedContainerService.HintSize=\"200,51\" Result =\"[{2}]\" /></Sequence>";

                // Same splice, stored under GROUP_KENNTNISNAHME.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('GROUP_KENNTNISNAHME', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }

                // Row GROUP_APPROVE wraps an a:GruppenFreigabe in the same Sequence, with Gruppe
                // as {0}, {1} after "Gruppen - Freigabe " and {2} as the Result expression. For
                // {1}="3" the DisplayName reads "Gruppen - Freigabe 3".
                sSQLCommand = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\" ><sap:WorkflowViewStateService.ViewState>" +
                                "<scg3:Dictionary x:TypeArguments=\"x: String, x: Object\" ><x:Boolean x:Key=\"IsExpanded\" > True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState>" +
                                "<a:GruppenFreigabe Gruppe=\"{0}\" DisplayName =\"Gruppen - Freigabe {1}\"  sap:VirtualizedContainerService.HintSize=\"276,74\" Result =\"[{2}]\" />" +
                                "</Sequence>";

                // Same splice, stored under GROUP_APPROVE.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('GROUP_APPROVE', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }

                // Row FLOW_DECISION holds only the opening FlowDecision tag, with {0} as the
                // bracketed Condition and the fixed x:Name __ReferenceID1, the name the
                // FlowDecision in both template rows carries. The value has no closing tag and
                // ends in a space.
                sSQLCommand = "<FlowDecision x:Name=\"__ReferenceID1\" Condition=\"[{0}]\" sap:VirtualizedContainerService.HintSize=\"60,75\" > ";

                // Same splice, stored under FLOW_DECISION.
                result = l1.RunCommandUD("INSERT INTO " +
                                       "WFGENERATEDEFS(NAME, WERT) VALUES('FLOW_DECISION', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                // A -1 here stops the method before BLANKTEMPLATE and APPROVE_SEQUENCE.
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }

                // Stored under BLANKTEMPLATE. It has the same flowchart layout as RECHTEMPLATE,
                // but declares only SystemVar and has no SplitErfassung property. Unlike
                // RECHTEMPLATE, its attributes have no spaces around the equals signs.
                sSQLCommand = "<Activity mc:Ignorable=\"sap\" x:Class=\"Start\" xmlns=\"http://schemas.microsoft.com/netfx/2009/xaml/activities\" " +
                                
                                "xmlns:a=\"clr-namespace:ActivityLib;assembly=ActivityLib\" " +
                                "xmlns:av=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" " +
                                "xmlns:c=\"clr-namespace:common_cs;assembly=common_cs\" " +
                                "xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" " +
                                "xmlns:mv=\"clr-namespace:Microsoft.VisualBasic;assembly=System\" " +
                                "xmlns:mva=\"clr-namespace:Microsoft.VisualBasic.Activities;assembly=System.Activities\" " +
                                "xmlns:s=\"clr-namespace:System;assembly=mscorlib\" " +
                                "xmlns:s1=\"clr-namespace:System;assembly=System\" " +
                                "xmlns:s2=\"clr-namespace:System;assembly=System.Xml\" " +
                                "xmlns:s3=\"clr-namespace:System;assembly=System.Core\" " +
                                "xmlns:s4=\"clr-namespace:System;assembly=System.ServiceModel\" " +
                                "xmlns:s5=\"clr-namespace:System;assembly=System.DirectoryServices.Protocols\" " +
                                "xmlns:s6=\"clr-namespace:System;assembly=System.DirectoryServices\" " +
                                "xmlns:s7=\"clr-namespace:System;assembly=System.Web\" " +
                                "xmlns:s8=\"clr-namespace:System;assembly=System.AddIn\" " +
                                "xmlns:sa=\"clr-namespace:System.Activities;assembly=System.Activities\" " +
                                "xmlns:sad=\"clr-namespace:System.Activities.Debugger;assembly=System.Activities\" " +
                                "xmlns:sap=\"http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation\" " +
                                "xmlns:scg=\"clr-namespace:System.Collections.Generic;assembly=System\" " +
                                "xmlns:scg1=\"clr-namespace:System.Collections.Generic;assembly=System.ServiceModel\" " +
                                "xmlns:scg2=\"clr-namespace:System.Collections.Generic;assembly=System.Core\" " +
                                "xmlns:scg3=\"clr-namespace:System.Collections.Generic;assembly=mscorlib\" " +
                                "xmlns:sd=\"clr-namespace:System.Data;assembly=System.Data\" " +
                                "xmlns:sl=\"clr-namespace:System.Linq;assembly=System.Core\" " +
                                "xmlns:st=\"clr-namespace:System.Text;assembly=mscorlib\" " +
                                "xmlns:t=\"clr-namespace:Types;assembly=Types\" " +
                                "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"> \r\n" +
                                "  <x:Members>\r\n" +
                                "    <x:Property Name=\"SystemVar\" Type=\"InArgument(t:CWFData)\" />\r\n" +
                                "  </x:Members>\r\n" +
                                "  <sap:VirtualizedContainerService.HintSize>654,676</sap:VirtualizedContainerService.HintSize>\r\n" +
                                "  <mva:VisualBasic.Settings>Assembly references and imported namespaces for internal implementation</mva:VisualBasic.Settings>\r\n" +
                                "  <Flowchart sap:VirtualizedContainerService.HintSize=\"634,636\">\r\n" +
                                "    <Flowchart.Variables>     \r\n" +
                                "    </Flowchart.Variables>\r\n" +
                                "    <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "      <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n" +
                                "        <x:Boolean x:Key=\"IsExpanded\">False</x:Boolean>\r\n" +
                                "        <av:Point x:Key=\"ShapeLocation\">270,2.5</av:Point>\r\n" +
                                "        <av:Size x:Key=\"ShapeSize\">60,75</av:Size>\r\n" +
                                "        <av:PointCollection x:Key=\"ConnectorLocation\">300,77.5 300,107.5 300,224.5</av:PointCollection>\r\n" +
                                "        <x:Double x:Key=\"Width\">620</x:Double>\r\n" +
                                "      </scg3:Dictionary>\r\n" +
                                "    </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "    <Flowchart.StartNode>\r\n" +
                                "      <FlowStep x:Name=\"__ReferenceID0\">\r\n" +
                                "        <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "          <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n" +
                                "            <av:Point x:Key=\"ShapeLocation\">200,224.5</av:Point>\r\n" +
                                "            <av:Size x:Key=\"ShapeSize\">200,51</av:Size>\r\n" +
                                "            <av:PointCollection x:Key=\"ConnectorLocation\">300,275.5 300,305.5 300,322.5</av:PointCollection>\r\n" +
                                "          </scg3:Dictionary>\r\n" +
                                "        </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "        <Parallel sap:VirtualizedContainerService.HintSize=\"200,51\">         \r\n" +
                                "        </Parallel>\r\n" +
                                "        <FlowStep.Next>\r\n" +
                                "          <FlowDecision x:Name=\"__ReferenceID1\" Condition=\"[resXX]\" sap:VirtualizedContainerService.HintSize=\"60,75\">\r\n" +
                                "            <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "              <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n" +
                                "                <av:Point x:Key=\"ShapeLocation\">270,322.5</av:Point>\r\n" +
                                "                <av:Size x:Key=\"ShapeSize\">60,75</av:Size>\r\n" +
                                "                <av:PointCollection x:Key=\"TrueConnector\">270,360 160,360 160,469</av:PointCollection>\r\n" +
                                "                <av:PointCollection x:Key=\"FalseConnector\">330,360 460,360 460,469</av:PointCollection>\r\n" +
                                "              </scg3:Dictionary>\r\n" +
                                "            </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "            <FlowDecision.True>\r\n" +
                                "              <FlowStep x:Name=\"__ReferenceID2\">\r\n" +
                                "                <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n" +
                                "                    <av:Point x:Key=\"ShapeLocation\">60,469</av:Point>\r\n" +
                                "                    <av:Size x:Key=\"ShapeSize\">200,22</av:Size>\r\n" +
                                "                  </scg3:Dictionary>\r\n" +
                                "                </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"[SystemVar.UC]\" User=\"SU\" WFStatusCode=\"Genehmigt\"/>\r\n" +
                                "              </FlowStep>\r\n" +
                                "            </FlowDecision.True>\r\n" +
                                "            <FlowDecision.False>\r\n" +
                                "              <FlowStep x:Name=\"__ReferenceID3\">\r\n" +
                                "                <sap:WorkflowViewStateService.ViewState>\r\n" +
                                "                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n" +
                                "                    <av:Point x:Key=\"ShapeLocation\">360,469</av:Point>\r\n" +
                                "                    <av:Size x:Key=\"ShapeSize\">200,22</av:Size>\r\n" +
                                "                  </scg3:Dictionary>\r\n" +
                                "                </sap:WorkflowViewStateService.ViewState>\r\n" +
                                "                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"[SystemVar.UC]\" User=\"SU\" WFStatusCode=\"Abgelehnt\"/>\r\n" +
                                "              </FlowStep>\r\n" +
                                "            </FlowDecision.False>\r\n" +
                                "          </FlowDecision>\r\n" +
                                "        </FlowStep.Next>\r\n" +
                                "      </FlowStep>\r\n" +
                                "    </Flowchart.StartNode>\r\n" +
                                "    <x:Reference>__ReferenceID0</x:Reference>\r\n" +
                                "    <x:Reference>__ReferenceID1</x:Reference>\r\n" +
                                "    <x:Reference>__ReferenceID2</x:Reference>\r\n" +
                                "    <x:Reference>__ReferenceID3</x:Reference>\r\n" +
                                "  </Flowchart>\r\n" +
                                "</Activity>";

                // Same splice, stored under BLANKTEMPLATE; its CR LF pairs are kept as in
                // RECHTEMPLATE.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('BLANKTEMPLATE', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                // Same -1 check and failure path.
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }

                
                // Row APPROVE_SEQUENCE holds an expanded Sequence around one a:Freigabe, with {0}
                // as Kuerzel, {1} after "Genehmigung " in DisplayName and {2} as the Result
                // expression. It is the Kuerzel-based counterpart of GROUP_APPROVE, which keys on
                // Gruppe.
                sSQLCommand = "<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\">" +
                                    "<sap:WorkflowViewStateService.ViewState>" +
                                        "<scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">" +
                                            "<x:Boolean x:Key=\"IsExpanded\">True</x:Boolean>" +
                                        "</scg3:Dictionary>" +
                                    "</sap:WorkflowViewStateService.ViewState>" +
                                    "<a:Freigabe " +
                                        "Kuerzel=\"{0}\" " +
                                        "DisplayName=\"Genehmigung {1}\" " +
                                        "sap:VirtualizedContainerService.HintSize=\"200,22\" " +
                                        "Result=\"[{2}]\"  />" +
                               "</Sequence>";

                // Last insert of the method; when it returns anything but -1 the method ends
                // normally.
                result = l1.RunCommandUD("INSERT INTO " +
                                        "WFGENERATEDEFS(NAME, WERT) VALUES('APPROVE_SEQUENCE', '" + sSQLCommand + "')", "Insert StandardValues WFGenerateDefs", _sCategory, 600);
                // Same -1 check as every insert before it.
                if (result == -1)
                {
                    String sMessage = String.Format("Fehler beim Updatevorgang: {0}", "47D77395-44D0-4CBD-8D94-FA0D955B9C5E");
                    l1.FireStausMessage(sMessage, _sCategory, false);
                    CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                    throw new System.Exception(sMessage);
                }

            }
        }

        /// <summary>
        /// Creates the SYS_TRACKING_RECORDS table from the stored script
        /// MYSQL_UADMS_CreateTable_SYS_TRACKING_RECORDS over the UADMS connection. Every table step
        /// below has the same shape: open the UADMS connection, pass the script through
        /// CL1.RemoveGoAndUseStatements, run it, close the connection, and treat a -1 result as
        /// failure.
        /// </summary>
        [UpdateUID("C5C988B6-2EA0-4960-952B-39196D7CD59C")]
        private void CreateTable_SYS_TRACKING_RECORDS_MYSQL(CL1 l1)
        {
            // Starts at 0 so that on a non-MySQL connection, where nothing runs, the -1 check
            // after the block is skipped and the method returns quietly.
            int iResult = 0;

            // Only MySQL connections open the UADMS connection and run the script.
            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // Open must come before RunCommandUADMS and Close after it. The WFGENERATEDEFS
                // inserts, by contrast, call RunCommandUD with no open or close in this file.
                l1.OpenDbUADMS();
                // The second and third arguments are a description and the "UADMS Update 470"
                // label, where the inserts above pass _sCategory instead; 600 matches the inserts.
                iResult = l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_UADMS_CreateTable_SYS_TRACKING_RECORDS), "Create SYS_TRACKING_RECORDS", "UADMS Update 470",600);
                // Runs after RunCommandUADMS returns, whatever its result, so the connection is
                // closed before the -1 check can throw.
                l1.CloseDbUADMS();
            }

            // The check sits outside the MySQL block, so it only fires on a value that
            // RunCommandUADMS actually returned.
            if (iResult == -1)
            {
                // The message adds the table name after the GUID, so unlike the inserts it tells
                // which table step failed.
                String sMessage = String.Format("Fehler beim Updatevorgang: {0} - SYS_TRACKING_RECORDS - Create Table SYS_TRACKING_RECORDS", "C5C988B6-2EA0-4960-952B-39196D7CD59C");
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                throw new System.Exception(sMessage);
            }
        }

        /// <summary>
        /// Creates SYS_TRACKING_RECORD_VALUES in the same open–run–close shape, from the script
        /// MYSQL_UADMS_CreateTable_SYS_TRACKING_RECORD_VALUES, with its own GUID and table name in
        /// the error text.
        /// </summary>
        [UpdateUID("57A420DD-E45A-4EE0-914F-CB949BE2F545")]
        private void CreateTable_SYS_TRACKING_RECORD_VALUES_MYSQL(CL1 l1)
        {
            // Same 0 start as in the step above, so a non-MySQL run never reaches the throw.
            int iResult = 0;

            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // Open, run and close in that order, as in SYS_TRACKING_RECORDS.
                l1.OpenDbUADMS();
                iResult = l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_UADMS_CreateTable_SYS_TRACKING_RECORD_VALUES), "Create SYS_TRACKING_RECORD_VALUES", "UADMS Update 470", 600);
                l1.CloseDbUADMS();
            }

            // The failure path is reached only after the connection has been closed.
            if (iResult == -1)
            {
                String sMessage = String.Format("Fehler beim Updatevorgang: {0} - SYS_TRACKING_RECORD_VALUES - Create Table SYS_TRACKING_RECORD_VALUES", "57A420DD-E45A-4EE0-914F-CB949BE2F545");
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                throw new System.Exception(sMessage);
            }
        }

        /// <summary>
        /// Creates SYS_ARC_TRACKING_RECORDS from MYSQL_UADMS_CreateTable_SYS_ARC_TRACKING_RECORDS
        /// in the same open–run–close shape. Only the script, the description text and the GUID in
        /// the error message differ from the other table steps.
        /// </summary>
        [UpdateUID("84D84302-805C-4A53-A2D5-A6D13FE999CF")]
        private void CreateTable_SYS_ARC_TRACKING_RECORDS_MYSQL(CL1 l1)
        {
            // Zero means no script was run; only -1 from the run counts as failure.
            int iResult = 0;

            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                l1.OpenDbUADMS();
                // The script goes through CL1.RemoveGoAndUseStatements before it runs, as in every
                // table step.
                iResult = l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_UADMS_CreateTable_SYS_ARC_TRACKING_RECORDS), "Create Table SYS_ARC_TRACKING_RECORDS MYSQL", "UADMS Update 470",600);
                l1.CloseDbUADMS();
            }

            // Same failure path: status message under _sCategory, error log, then the exception
            // ends the step.
            if (iResult == -1)
            {
                String sMessage = String.Format("Fehler beim Updatevorgang: {0} - SYS_ARC_TRACKING_RECORDS - Create Table SYS_ARC_TRACKING_RECORDS", "84D84302-805C-4A53-A2D5-A6D13FE999CF");
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                throw new System.Exception(sMessage);
            }
        }

        /// <summary>
        /// Creates SYS_ARC_TRACKING_RECORD_VALUES from
        /// MYSQL_UADMS_CreateTable_SYS_ARC_TRACKING_RECORD_VALUES, with the same connection
        /// handling and -1 failure path as the other table steps.
        /// </summary>
        [UpdateUID("70447DED-9B7B-49D1-B59A-8E9501F22A20")]
        private void CreateTable_SYS_ARC_TRACKING_RECORD_VALUES_MYSQL(CL1 l1)
        {
            // Stays 0 unless the MySQL branch runs the script.
            int iResult = 0;

            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                l1.OpenDbUADMS();
                // Same order of calls: script through CL1.RemoveGoAndUseStatements, then
                // RunCommandUADMS with the "UADMS Update 470" label and 600.
                iResult = l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_UADMS_CreateTable_SYS_ARC_TRACKING_RECORD_VALUES), "Create SYS_ARC_TRACKING_RECORD_VALUES NYSQL", "UADMS Update 470", 600);
                l1.CloseDbUADMS();
            }

            // Reached after CloseDbUADMS, so a throw here leaves no UADMS connection opened by
            // this method.
            if (iResult == -1)
            {
                String sMessage = String.Format("Fehler beim Updatevorgang: {0} - SYS_ARC_TRACKING_RECORD_VALUES - Create Table SYS_ARC_TRACKING_RECORD_VALUES", "70447DED-9B7B-49D1-B59A-8E9501F22A20");
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                throw new System.Exception(sMessage);
            }
        }

        /// <summary>
        /// Creates WF_INVITED_USER from the script MYSQL_WFINVITEDUSER, again opening and closing
        /// the UADMS connection around the single command and throwing on -1.
        /// </summary>
        [UpdateUID("B7BE932D-728E-4E8B-AF36-8B2D2499E34D")]
        private void CreateTable_WF_INVITED_USER_MYSQL(CL1 l1)
        {
            // Zero keeps the check below from firing when the database is not MySQL.
            int iResult = 0;

            if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                l1.OpenDbUADMS();
                // The script name does not follow the CreateTable naming of the other table steps,
                // but it is passed through CL1.RemoveGoAndUseStatements in the same way.
                iResult = l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_WFINVITEDUSER), "Create WF_INVITED_USER", "UADMS Update 470", 600);
                l1.CloseDbUADMS();
            }

            // Only a -1 from the run triggers the status message, log entry and exception.
            if (iResult == -1)
            {
                // The message names the WF_INVITED_USER table after the GUID, matching the pattern
                // of the tracking table steps.
                String sMessage = String.Format("Fehler beim Updatevorgang: {0} - WF_INVITED_USER - Create Table WF_INVITED_USER", "B7BE932D-728E-4E8B-AF36-8B2D2499E34D");
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, sMessage);
                throw new System.Exception(sMessage);
            }


        }

        #endregion

    }
}
